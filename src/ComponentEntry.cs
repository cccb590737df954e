/// <summary>
/// One removal request for ComponentRegistrar, built by a main-window tab from a selected entry. The
/// category picks the phase (main entries, registry values, shared entries); the entry type picks
/// how a main entry is removed. Path is the file or folder, name is the label used in the report
/// and for matching a list item, text is the config section text, and the registry item names the
/// key or value of a registry entry.
/// </summary>
public sealed class ComponentEntry
{
	public enum Category
	{
		Main,

		RegistryValue,

		Shared
	}

	public enum EntryType
	{
		RegistryKey,

		Folder,

		File,

		SharedLibrary,

		ConfigSection,

		ConfigListEntry
	}

	private Category category;

	private EntryType entryType;

	private string name;

	private string path;

	private string text;

	private string subType;

	private RegistryItem registryItem;

	/// <summary>
	/// The request for an entry a tab lists. Its type names the entry type, or the RegistryValue
	/// category for a registry value, which the entry's name then names. Its registry text is the
	/// hive name and the key path ("HKEY_CURRENT_USER\Software\..."), its description the config text.
	/// </summary>
	public ComponentEntry(ScanResult entry)
	{
		category = entry.GetItemType() == Category.RegistryValue.ToString() ? Category.RegistryValue : Category.Main;
		entryType = category == Category.Main ? (EntryType)System.Enum.Parse(typeof(EntryType), entry.GetItemType()) : EntryType.RegistryKey;
		name = entry.getName();
		path = entry.GetItemPath();
		text = entry.GetItemDescription();
		subType = string.Empty;
		string registry = entry.GetItemRegistry();
		if (registry.Length > 0)
		{
			int separator = registry.IndexOf('\\');
			registryItem = new RegistryItem((RegistryAccessor.RegistryHive)System.Enum.Parse(typeof(RegistryAccessor.RegistryHive), registry.Substring(0, separator)), registry.Substring(separator + 1),
				name, category == Category.RegistryValue ? RegistryItemKind.Value : RegistryItemKind.Key);
		}
	}

	public Category GetCategory()
	{
		return category;
	}

	public EntryType GetEntryType()
	{
		return entryType;
	}

	public string GetName()
	{
		return name;
	}

	public string GetPath()
	{
		return path;
	}

	public string GetText()
	{
		return text;
	}

	public string GetSubType()
	{
		return subType;
	}

	public RegistryItem GetRegistryItem()
	{
		return registryItem;
	}
}

public enum RegistryItemKind
{
	Key,

	Value
}

/// <summary>
/// A registry key or value to remove. ComponentRegistrar sets the view before each backup, so the
/// registry backup records which view the data came from.
/// </summary>
public sealed class RegistryItem
{
	private RegistryAccessor.RegistryHive root;

	private string keyPath;

	private string valueName;

	private RegistryItemKind itemKind;

	private RegistryAccessor.RegistryArchitecture architecture;

	public RegistryItem(RegistryAccessor.RegistryHive root, string keyPath, string valueName, RegistryItemKind itemKind)
	{
		this.root = root;
		this.keyPath = keyPath;
		this.valueName = valueName;
		this.itemKind = itemKind;
		architecture = RegistryAccessor.RegistryArchitecture.x64;
	}

	public RegistryAccessor.RegistryHive GetRoot()
	{
		return root;
	}

	public string GetKeyPath()
	{
		return keyPath;
	}

	public string GetValueName()
	{
		return valueName;
	}

	public RegistryItemKind GetItemKind()
	{
		return itemKind;
	}

	public void SetArchitecture(RegistryAccessor.RegistryArchitecture architecture)
	{
		this.architecture = architecture;
	}

	public RegistryAccessor.RegistryArchitecture GetArchitecture()
	{
		return architecture;
	}
}

public sealed partial class ComponentRegistrar
{
	/// <summary>
	/// The localized lines of what was removed, for the tab to show.
	/// </summary>
	public string GetReport()
	{
		return report;
	}

	/// <summary>
	/// What EditConfigFile does with the block it finds: remove one item of it, or the whole block.
	/// </summary>
	private enum EditMode
	{
		None,

		RemoveItem,

		RemoveSection
	}
}
