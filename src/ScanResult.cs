using System.Collections.Generic;

/// <summary>
/// One entry that a tab lists: what kind it is, its name, the path or data it points at, a
/// description and the registry key it was found under. Two entries are equal when all of these
/// are; they are the same entry (GetKey) when kind, registry key and name match.
/// </summary>
public class ScanResult
{
    private readonly string type;
    private readonly string name;
    private readonly string path;
    private readonly string description;
    private readonly string registry;

    public ScanResult(string type, string name, string path, string description, string registry)
    {
        this.type = type ?? string.Empty;
        this.name = name ?? string.Empty;
        this.path = path ?? string.Empty;
        this.description = description ?? string.Empty;
        this.registry = registry ?? string.Empty;
    }

    public string GetItemType() { return type; }
    public string getName() { return name; }
    public string GetItemPath() { return path; }
    public string GetItemDescription() { return description; }
    public string GetItemRegistry() { return registry; }

    /// <summary>The MD5 of the file the entry points at; empty when it is no readable file.</summary>
    public string GetItemHash()
    {
        try { return System.IO.File.Exists(path) ? FileChecker.GetMD5Hash(path) : string.Empty; }
        catch { return string.Empty; }
    }

    public string GetKey()
    {
        return type + "\n" + registry + "\n" + name;
    }

    public override bool Equals(object obj)
    {
        ScanResult other = obj as ScanResult;
        return other != null && GetKey() == other.GetKey() && path == other.path && description == other.description;
    }

    public override int GetHashCode()
    {
        return GetKey().GetHashCode() ^ path.GetHashCode() ^ description.GetHashCode();
    }

    /// <summary>
    /// The changes from one scan to the next: entries of <paramref name="current"/> that are new or
    /// changed (with the entry they replace, or null), and entries of <paramref name="previous"/>
    /// that are gone.
    /// </summary>
    public static void Compare(List<ScanResult> previous, List<ScanResult> current, List<KeyValuePair<ScanResult, ScanResult>> addedOrChanged, List<ScanResult> removed)
    {
        Dictionary<string, ScanResult> byKey = new Dictionary<string, ScanResult>();
        foreach (ScanResult entry in previous)
            byKey[entry.GetKey()] = entry;
        foreach (ScanResult entry in current)
        {
            ScanResult old;
            if (byKey.TryGetValue(entry.GetKey(), out old))
            {
                byKey.Remove(entry.GetKey());
                if (!old.Equals(entry))
                    addedOrChanged.Add(new KeyValuePair<ScanResult, ScanResult>(entry, old));
            }
            else
            {
                addedOrChanged.Add(new KeyValuePair<ScanResult, ScanResult>(entry, null));
            }
        }
        removed.AddRange(byKey.Values);
    }
}
