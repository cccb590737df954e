/// <summary>
/// The enums of RegistryAccessor. Their values equal those of Microsoft.Win32.RegistryView and
/// RegistryValueKind, which the casts in RegistryAccessor rely on.
/// </summary>
public sealed partial class RegistryAccessor
{
	public enum RegistryViewMode
	{
		Default = 0,
		x64 = 256,
		x86 = 512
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

	// The view under the name ComponentRegistrar uses, with the calls it makes.
	public enum RegistryArchitecture
	{
		x64 = 256,
		x86 = 512
	}

	public bool KeyExists(RegistryHive iHKeyBase, string iSubKey, RegistryArchitecture iArchitecture) { return KeyExists(iHKeyBase, iSubKey, (RegistryViewMode)iArchitecture); }

	public void DeleteKey(RegistryHive iHKeyBase, string iSubKey, RegistryArchitecture iArchitecture) { DeleteKey(iHKeyBase, iSubKey, (RegistryViewMode)iArchitecture); }

	public bool ValueExists(RegistryHive iHKeyBase, string iSubKey, string iValueName, RegistryArchitecture iArchitecture) { return ValueExists(iHKeyBase, iSubKey, iValueName, (RegistryViewMode)iArchitecture); }

	public void DeleteValue(RegistryHive iHKeyBase, string iSubKey, string iValueName, RegistryArchitecture iArchitecture) { DeleteValue(iHKeyBase, iSubKey, iValueName, (RegistryViewMode)iArchitecture); }
}
