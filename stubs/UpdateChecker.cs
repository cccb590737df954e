// Stand-in for the update and licence status service that the base window (002 AppBase) asks on
// its background thread. It is the licence service of 005 under AppBase's names (stubs/
// LicenseManager.cs), so like it it always answers that this copy is not licensed. The states map
// one to one, as the two twin checks use them: Current = Licensed, Disabled = Extended,
// Available = Expired.

/// <summary>
/// One shared checker; Status is the service's answer.
/// </summary>
public sealed class UpdateChecker
{
	public enum UpdateStatus
	{
		NotLicensed = (int)LicenseManager.LicenseState.NotLicensed,
		Current = (int)LicenseManager.LicenseState.Licensed,
		Disabled = (int)LicenseManager.LicenseState.Extended,
		Available = (int)LicenseManager.LicenseState.Expired
	}

	private static readonly UpdateChecker instance = new UpdateChecker();

	public static UpdateChecker GetInstance()
	{
		return instance;
	}

	public UpdateStatus Status
	{
		get { return (UpdateStatus)LicenseManager.Validate().State; }
	}
}
