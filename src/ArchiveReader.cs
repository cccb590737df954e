using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

// A file backup folder (StartupPath\Boxes\<location>\<stamp>) and its index <folder>\Backup.BAA.
// ComponentRegistrar fills it through FileBackup(folder).Copy(pairs), SavedItemsView reads
// it here to copy everything back; both are this one class (the writer's members join it). The
// index is UTF-8 text, one entry a line, in the order a restore must follow (a folder before
// what it holds), fields separated by a tab:
//   type_Directory<TAB><TAB><original folder path>
//   type_Normal<TAB><stored name><TAB><original file path>
// The stored name is the copy's file name inside the backup folder (unique there, e.g. "3.dat").
public sealed class ArchiveReader
{
    private readonly string folder;

    private StreamReader index;

    public ArchiveReader(string folder)
    {
        this.folder = folder;
    }

    /// <summary>
    /// The entries the filter accepts (all when it is null), in index order.
    /// </summary>
    public List<ArchiveEntry> GetEntries(Predicate<ArchiveEntry> filter)
    {
        List<ArchiveEntry> entries = new List<ArchiveEntry>();
        // Opened here, so the writing side can name a folder that does not exist yet.
        index = new StreamReader(folder + "\\Backup.BAA", Encoding.UTF8);
        string line;
        while ((line = index.ReadLine()) != null)
        {
            string[] fields = line.Split('\t');
            if (fields.Length == 3)
            {
                ArchiveEntry entry = new ArchiveEntry((EntryKinds.EntryKind)Enum.Parse(typeof(EntryKinds.EntryKind), fields[0]), fields[1], fields[2]);
                if (filter == null || filter(entry))
                {
                    entries.Add(entry);
                }
            }
        }
        return entries;
    }

    public void Close()
    {
        index.Close();
    }

    /// <summary>
    /// The writing side (ComponentRegistrar's FileBackup): moves each pair's file or folder
    /// (source, backup folder) into the backup folder as numbered copies and appends their lines
    /// to the index, a folder's own line before those of what it holds. The originals are deleted
    /// once copied. The result is false when any pair failed.
    /// </summary>
    public bool Copy(List<object> pairs)
    {
        bool copied = true;
        foreach (List<object> pair in pairs)
        {
            try
            {
                string source = (string)pair[0];
                string target = (string)pair[1];
                Directory.CreateDirectory(target);
                List<string> lines = new List<string>();
                if (Directory.Exists(source))
                {
                    AddFolder(source, target, lines);
                    File.AppendAllLines(folder + "\\Backup.BAA", lines, Encoding.UTF8);
                    Directory.Delete(source, true);
                }
                else
                {
                    lines.Add(Store(source, target));
                    File.AppendAllLines(folder + "\\Backup.BAA", lines, Encoding.UTF8);
                    File.Delete(source);
                }
            }
            catch
            {
                copied = false;
            }
        }
        return copied;
    }

    private static void AddFolder(string source, string target, List<string> lines)
    {
        lines.Add(EntryKinds.EntryKind.type_Directory + "\t\t" + source);
        foreach (string file in Directory.GetFiles(source))
        {
            lines.Add(Store(file, target));
        }
        foreach (string subFolder in Directory.GetDirectories(source))
        {
            AddFolder(subFolder, target, lines);
        }
    }

    private static string Store(string source, string target)
    {
        int number = Directory.GetFiles(target).Length;
        while (File.Exists(Path.Combine(target, number + ".dat")))
        {
            number++;
        }
        File.Copy(source, Path.Combine(target, number + ".dat"));
        return EntryKinds.EntryKind.type_Normal + "\t" + number + ".dat\t" + source;
    }
}

/// <summary>
/// One line of a backup folder's index.
/// </summary>
public sealed class ArchiveEntry
{
    private readonly EntryKinds.EntryKind kind;

    private readonly string name;

    private readonly string path;

    public ArchiveEntry(EntryKinds.EntryKind kind, string name, string path)
    {
        this.kind = kind;
        this.name = name;
        this.path = path;
    }

    public EntryKinds.EntryKind GetEntryType() { return kind; }

    /// <summary>The copy's name inside the backup folder.</summary>
    public string getName() { return name; }

    /// <summary>The original path the entry is restored to.</summary>
    public string getOriginalPath() { return path; }
}
