using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

// The backup index ("DatabaseFile"): one record per backup that a removal left under
// StartupPath\Boxes. ComponentRegistrar writes the records through HistoryLogger.AddRecord,
// SavedItemsView lists and prunes them here; both are this one class (the writer's members
// join it). The file is StartupPath\Boxes\History.xml:
//   <History>
//     <Record Id="1" Kind="type_Directory" Location="MainForm" FileName="20261214 034500"
//             Section="..." Label="..." Order="2" Date="2026-12-14 03:45:00">report</Record>
//   </History>
// Id: unique, the next one is the highest + 1. Kind: an EntryKinds.EntryKind name; a file backup
// (HistoryRecord.BackupKind.Files) is a type_Directory folder, a registry-only backup
// (BackupKind.Registry) a type_Zip_Package file. Location: the writer's exe name without extension;
// FileName: the backup folder or file in StartupPath\Boxes\<Location>\ (its name starts with the
// "yyyyMMdd HHmmss" stamp the list shows as the date). Section/Label: the language section and the
// key of the format text for the list ({0} = Order, the number of removed items). Date: when the
// record was written. The element text is the removal report. Records are kept oldest first.
public sealed class ItemRepository
{
    private readonly string databaseFile;

    public ItemRepository()
    {
        databaseFile = Application.StartupPath + "\\Boxes\\History.xml";
    }

    /// <summary>
    /// The records of one location, or of all when location is null, oldest first. A missing or
    /// unreadable index gives an empty list.
    /// </summary>
    public List<BackupEntry> getBackupEntries(string location)
    {
        List<BackupEntry> entries = new List<BackupEntry>();
        foreach (XElement record in Load().Root.Elements("Record"))
        {
            BackupEntry entry = new BackupEntry(record);
            if (location == null || entry.getLocation() == location)
            {
                entries.Add(entry);
            }
        }
        return entries;
    }

    public void deleteBoxItem(int id)
    {
        XDocument document = Load();
        document.Root.Elements("Record").Where(r => (int)r.Attribute("Id") == id).Remove();
        document.Save(databaseFile);
    }

    /// <summary>
    /// The writing side (ComponentRegistrar's HistoryLogger): adds the record of a backup that a
    /// removal left behind.
    /// </summary>
    public void AddRecord(string location, HistoryRecord.BackupKind kind, string fileName, string section, string label, string order, string report)
    {
        XDocument document = Load();
        int id = document.Root.Elements("Record").Select(r => (int)r.Attribute("Id")).DefaultIfEmpty(0).Max() + 1;
        EntryKinds.EntryKind entryKind = kind == HistoryRecord.BackupKind.Files ? EntryKinds.EntryKind.type_Directory : EntryKinds.EntryKind.type_Zip_Package;
        document.Root.Add(new XElement("Record", new XAttribute("Id", id), new XAttribute("Kind", entryKind), new XAttribute("Location", location),
            new XAttribute("FileName", fileName), new XAttribute("Section", section), new XAttribute("Label", label), new XAttribute("Order", order),
            new XAttribute("Date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), report));
        Directory.CreateDirectory(Path.GetDirectoryName(databaseFile));
        document.Save(databaseFile);
    }

    private XDocument Load()
    {
        try
        {
            using (Stream stream = File.OpenRead(databaseFile))
            {
                return XDocument.Load(stream);
            }
        }
        catch (Exception)
        {
            return new XDocument(new XElement("History"));
        }
    }
}

/// <summary>
/// One record of the backup index.
/// </summary>
public sealed class BackupEntry
{
    private readonly XElement record;

    public BackupEntry(XElement record)
    {
        this.record = record;
    }

    public int getID() { return (int)record.Attribute("Id"); }

    public EntryKinds.EntryKind getDataType() { return (EntryKinds.EntryKind)Enum.Parse(typeof(EntryKinds.EntryKind), (string)record.Attribute("Kind")); }

    public string getLocation() { return (string)record.Attribute("Location"); }

    public string getFileName() { return (string)record.Attribute("FileName"); }

    public string getLocalizationSection() { return (string)record.Attribute("Section"); }

    public string getDataTypeLocalizationString() { return (string)record.Attribute("Label"); }

    public object getOrder() { return (string)record.Attribute("Order"); }

    public string getFileCreateDate() { return (string)record.Attribute("Date"); }
}

public static class EntryKinds
{
    /// <summary>
    /// A backup or archive entry: a registry package file, a folder, or a plain file.
    /// </summary>
    public enum EntryKind
    {
        type_Zip_Package,
        type_Directory,
        type_Normal
    }
}

public static class HistoryRecord
{
    /// <summary>
    /// What a removal's backup holds: files (a folder) or registry data only (a file).
    /// </summary>
    public enum BackupKind
    {
        Files,
        Registry
    }
}
