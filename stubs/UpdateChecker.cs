// Stand-in for the update and licence status service that the base window (002 AppBase) asks on
// its background thread. No such service is reachable here; like every licence stand-in it
// always answers that this copy is not licensed.

/// <summary>
/// One shared checker; Status is the service's answer.
/// </summary>
public sealed class UpdateChecker
{
	public enum UpdateStatus
	{
		Current,
		Available,
		Disabled,
		NotLicensed
	}

	private static readonly UpdateChecker instance = new UpdateChecker();

	public static UpdateChecker GetInstance()
	{
		return instance;
	}

	public UpdateStatus Status
	{
		get { return UpdateStatus.NotLicensed; }
	}
}
