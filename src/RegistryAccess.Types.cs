/// <summary>
/// The enums of RegistryAccess. Their values equal those of Microsoft.Win32.RegistryView and
/// RegistryValueKind, which the casts in RegistryAccess rely on.
/// </summary>
public partial class RegistryAccess
{
	public enum RegistryViewKind
	{
		Default = 0,
		Wow64Key64 = 256,
		Wow64Key32 = 512
	}

	public enum RegistryValueType
	{
		Unknown = 0,
		String = 1,
		ExpandString = 2,
		Binary = 3,
		DWord = 4,
		MultiString = 7,
		QWord = 11,
		None = -1
	}
}
