using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

/// <summary>
/// Checkpoints of the program's core database file, the backup index that ItemRepository keeps.
/// Each checkpoint is a copy StartupPath\Checkpoints\&lt;id&gt;.bak listed in
/// StartupPath\Checkpoints\Checkpoints.xml (&lt;Checkpoint Id Comment Date/&gt;, oldest first).
/// Every operation ends with BackUpFinished: the first checkpoint with kind Checkpoint (the view
/// then adds the next one), everything else with kind Optimized (the view then reloads).
/// </summary>
public sealed class CheckpointStore
{
    public enum BackupType
    {
        Checkpoint
    }

    public event EventHandler<CheckpointEventArgs> BackUpFinished;

    private readonly string folder = Application.StartupPath + "\\Checkpoints";

    public static string GetCoreDbPath()
    {
        return Application.StartupPath + "\\Boxes\\History.xml";
    }

    /// <summary>
    /// The file whose icon the checkpoints tab shows: the core database, or "" while there is
    /// none, which hides the tab.
    /// </summary>
    public static string GetIconPath()
    {
        return File.Exists(GetCoreDbPath()) ? GetCoreDbPath() : string.Empty;
    }

    public bool CheckpointExists()
    {
        return Load().Root.Elements("Checkpoint").Any();
    }

    public List<CheckpointItem> GetCheckpoint()
    {
        return Load().Root.Elements("Checkpoint").Select(c => new CheckpointItem((int)c.Attribute("Id"), (string)c.Attribute("Comment"), (string)c.Attribute("Date"))).ToList();
    }

    /// <summary>
    /// The first checkpoint: the core database as it is now.
    /// </summary>
    public void SetCheckpoint(bool initial)
    {
        Finish(CheckpointEventArgs.CheckpointEventKind.Checkpoint, () => Add(AppConfig.Localizer.GetString("Added", "CheckpointAdded")));
    }

    public void SetCheckpoint(string comment, BackupType type)
    {
        Finish(CheckpointEventArgs.CheckpointEventKind.Optimized, () => Add(comment));
    }

    /// <summary>
    /// Restores checkpoint id over the core database.
    /// </summary>
    public void SetCheckpoint(int id)
    {
        Finish(CheckpointEventArgs.CheckpointEventKind.Optimized, () => File.Copy(folder + "\\" + id + ".bak", GetCoreDbPath(), true));
    }

    public void DeleteBackUp(int id)
    {
        Finish(CheckpointEventArgs.CheckpointEventKind.Optimized, () =>
        {
            XDocument index = Load();
            index.Root.Elements("Checkpoint").Where(c => (int)c.Attribute("Id") == id).Remove();
            index.Save(folder + "\\Checkpoints.xml");
            File.Delete(folder + "\\" + id + ".bak");
        });
    }

    private void Add(string comment)
    {
        XDocument index = Load();
        int id = index.Root.Elements("Checkpoint").Select(c => (int)c.Attribute("Id")).DefaultIfEmpty(0).Max() + 1;
        Directory.CreateDirectory(folder);
        File.Copy(GetCoreDbPath(), folder + "\\" + id + ".bak", true);
        index.Root.Add(new XElement("Checkpoint", new XAttribute("Id", id), new XAttribute("Comment", comment), new XAttribute("Date", DateTime.Now.ToString())));
        index.Save(folder + "\\Checkpoints.xml");
    }

    private void Finish(CheckpointEventArgs.CheckpointEventKind kind, Action operation)
    {
        bool result = true;
        try
        {
            operation();
        }
        catch (Exception)
        {
            result = false;
        }
        BackUpFinished?.Invoke(this, new CheckpointEventArgs(result, kind));
    }

    private XDocument Load()
    {
        try
        {
            using (Stream stream = File.OpenRead(folder + "\\Checkpoints.xml"))
            {
                return XDocument.Load(stream);
            }
        }
        catch (Exception)
        {
            return new XDocument(new XElement("Checkpoints"));
        }
    }
}

public sealed class CheckpointItem
{
    public CheckpointItem(int id, string comment, string date)
    {
        CheckpointId = id;
        CheckpointComment = comment;
        BackupDate = date;
    }

    public int CheckpointId { get; }

    public string CheckpointComment { get; }

    public string BackupDate { get; }
}

public sealed class CheckpointEventArgs : EventArgs
{
    public enum CheckpointEventKind
    {
        Optimized,
        Checkpoint
    }

    public CheckpointEventArgs(bool result, CheckpointEventKind kind)
    {
        Result = result;
        BackUpType = kind;
    }

    public bool Result { get; }

    public CheckpointEventKind BackUpType { get; }
}
