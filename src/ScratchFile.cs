using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;

// A registry backup file. ComponentRegistrar writes one through RegistryBackup (BackupKey /
// BackupValue of each key or value before it is deleted, GetFileName, Dispose), SavedItemsView
// restores it here through RestoreFrom; both are this one class (the writer's members join it;
// new ScratchFile(true, null) restores, new RegistryBackup(false, null) starts a new file).
// The file lies in StartupPath\Boxes\<location>\; a registry-only backup is listed by its own name,
// one taken together with files is moved into the file backup folder as "<folder>_MainFolder.dat".
// It is XML, one Key element per key (a parent before its subkeys, each with its full path):
//   <RegistryBackup>
//     <Key Hive="CurrentUser" View="Registry64" Path="Software\A\B">
//       <Value Name="x" Kind="DWord">5</Value>
//     </Key>
//   </RegistryBackup>
// Hive, View and Kind are Microsoft.Win32 RegistryHive, RegistryView and RegistryValueKind names.
// Value text: String/ExpandString as is, DWord/QWord as the signed decimal number
// RegistryKey.GetValue gives, MultiString one <String> child per
// string, any other kind base64. A backed-up single value is a Key element with that one value.
public sealed class ScratchFile : IDisposable
{
    // false starts a new backup file (named by fileName, or by the time when it is null); the
    // writing side uses both.
    private readonly bool restoreOnly;

    private readonly string fileName;

    public ScratchFile(bool restoreOnly, string fileName)
    {
        this.restoreOnly = restoreOnly;
        this.fileName = fileName;
    }

    /// <summary>
    /// Writes every key and value of the backup file back into the registry.
    /// </summary>
    public void RestoreFrom(string file)
    {
        XDocument backupFile;
        using (System.IO.Stream stream = System.IO.File.OpenRead(file))
        {
            backupFile = XDocument.Load(stream);
        }
        foreach (XElement key in backupFile.Root.Elements("Key"))
        {
            RegistryHive hive = (RegistryHive)Enum.Parse(typeof(RegistryHive), (string)key.Attribute("Hive"));
            RegistryView view = (RegistryView)Enum.Parse(typeof(RegistryView), (string)key.Attribute("View"));
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, view))
            using (RegistryKey target = baseKey.CreateSubKey((string)key.Attribute("Path")))
            {
                foreach (XElement value in key.Elements("Value"))
                {
                    RegistryValueKind kind = (RegistryValueKind)Enum.Parse(typeof(RegistryValueKind), (string)value.Attribute("Kind"));
                    target.SetValue((string)value.Attribute("Name"), ToData(value, kind), kind);
                }
            }
        }
    }

    private static object ToData(XElement value, RegistryValueKind kind)
    {
        switch (kind)
        {
            case RegistryValueKind.String:
            case RegistryValueKind.ExpandString:
                return value.Value;
            case RegistryValueKind.DWord:
                return int.Parse(value.Value);
            case RegistryValueKind.QWord:
                return long.Parse(value.Value);
            case RegistryValueKind.MultiString:
                return value.Elements("String").Select(s => s.Value).ToArray();
            default:
                return Convert.FromBase64String(value.Value);
        }
    }

    // The writing side (ComponentRegistrar's RegistryBackup): the keys and values backed up so far.
    private XDocument backup;

    private string backupName;

    /// <summary>
    /// The backup file's name below the backup folder prefix: the time stamp, the separator the
    /// caller cuts the file backup folder's name at, and "MainFolder.dat". A stamp whose file or
    /// folder is already there is moved on by a second.
    /// </summary>
    public string GetFileName()
    {
        string prefix = System.Windows.Forms.Application.StartupPath + StringResolver.Resolve(-730716715);
        string name = StringResolver.Resolve(-730713243) + "MainFolder.dat";
        for (DateTime stamp = DateTime.Now; (backupName = backupName ?? fileName) == null; stamp = stamp.AddSeconds(1))
        {
            string folder = stamp.ToString("yyyyMMdd HHmmss");
            if (!System.IO.File.Exists(prefix + folder + name) && !System.IO.Directory.Exists(prefix + folder))
            {
                backupName = folder + name;
            }
        }
        return backupName;
    }

    /// <summary>
    /// Records the item's key with its values and every key below it, in the item's view.
    /// </summary>
    public void BackupKey(RegistryItem item)
    {
        Backup(item, null);
    }

    /// <summary>
    /// Records the item's one value, as a key element holding only that value.
    /// </summary>
    public void BackupValue(RegistryItem item)
    {
        Backup(item, item.GetValueName());
    }

    private void Backup(RegistryItem item, string valueName)
    {
        RegistryView view = item.GetArchitecture() == RegistryAccessor.RegistryArchitecture.x86 ? RegistryView.Registry32 : RegistryView.Registry64;
        using (RegistryKey baseKey = RegistryKey.OpenBaseKey((RegistryHive)item.GetRoot(), view))
        using (RegistryKey key = baseKey.OpenSubKey(item.GetKeyPath()))
        {
            if (key != null)
            {
                AddKey(key, (RegistryHive)item.GetRoot(), view, item.GetKeyPath(), valueName);
            }
        }
    }

    private void AddKey(RegistryKey key, RegistryHive hive, RegistryView view, string path, string valueName)
    {
        XElement element = new XElement("Key", new XAttribute("Hive", hive), new XAttribute("View", view), new XAttribute("Path", path));
        foreach (string name in valueName == null ? key.GetValueNames() : new[] { valueName })
        {
            RegistryValueKind kind = key.GetValueKind(name);
            object data = key.GetValue(name, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
            XElement value = new XElement("Value", new XAttribute("Name", name), new XAttribute("Kind", kind));
            if (kind == RegistryValueKind.String || kind == RegistryValueKind.ExpandString || kind == RegistryValueKind.DWord || kind == RegistryValueKind.QWord)
            {
                value.Value = Convert.ToString(data);
            }
            else if (kind == RegistryValueKind.MultiString)
            {
                value.Add(((string[])data).Select(s => new XElement("String", s)));
            }
            else
            {
                value.Value = Convert.ToBase64String(data as byte[] ?? new byte[0]);
            }
            element.Add(value);
        }
        if (backup == null)
        {
            backup = new XDocument(new XElement("RegistryBackup"));
        }
        backup.Root.Add(element);
        if (valueName == null)
        {
            foreach (string name in key.GetSubKeyNames())
            {
                using (RegistryKey subKey = key.OpenSubKey(name))
                {
                    AddKey(subKey, hive, view, path + "\\" + name, null);
                }
            }
        }
    }

    /// <summary>
    /// A backup that recorded something is saved to StartupPath + the backup folder prefix +
    /// GetFileName(); restoring writes nothing.
    /// </summary>
    public void Dispose()
    {
        if (!restoreOnly && backup != null)
        {
            string path = System.Windows.Forms.Application.StartupPath + StringResolver.Resolve(-730716715) + GetFileName();
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            backup.Save(path);
        }
    }
}
