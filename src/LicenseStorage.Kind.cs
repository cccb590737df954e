public static partial class LicenseStorage
	{
	/// <summary>
	/// The edition stored as the integer text of the fourth line. 0 is what Load gives when there
	/// is no licence file, so it means no licence.
	/// </summary>
	public enum LicenseKind
		{
		None,
		Personal,
		Standard,
		Professional,
		Enterprise
		}
	}
