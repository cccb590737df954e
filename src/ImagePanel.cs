using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// The main window's second tab: the entries found under the storage folder that its
/// ConfigFileWatcher watches, kept up to date while the window is open.
/// </summary>
public sealed class ImagePanel : ScanListPanel
{
    public readonly ConfigFileWatcher Watcher;

    public ImagePanel(MainForm owner) : base(owner)
    {
        Watcher = new ConfigFileWatcher(this);
    }

    public override bool IsBusy
    {
        get { return IsRemoving || Watcher.HasChanges(); }
    }

    protected override string ConfigFolder
    {
        get { return Watcher.Repository.GetStoragePath(); }
    }

    public override void LoadData()
    {
        try
        {
            Watcher.StartWatching();
        }
        catch
        {
        }
        ReportStage(new MainForm.AppEventHandler(Host.OnStatusUpdated), new StatusEventArgs());
    }

    public override void ReloadData()
    {
        Watcher.Flush();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            Watcher.StopWatching();
        base.Dispose(disposing);
    }
}

/// <summary>
/// The second tab's data source. The storage folder lies beside the program's folder, joined to it
/// by the code's path separator and named after the program; each profile folder below it that
/// holds the watched file is one entry: the profile's name, the file, and the file's first line.
/// </summary>
public sealed class ProfileRepository : EntryScanner
{
    public ProfileRepository(ref ImagePanel panel) : base(panel)
    {
    }

    public string GetStoragePath()
    {
        return Application.StartupPath + StringResolver.Resolve(-730713384) + Path.GetFileNameWithoutExtension(Application.ExecutablePath);
    }

    protected override List<ScanResult> Collect()
    {
        List<ScanResult> found = new List<ScanResult>();
        string root = GetStoragePath();
        if (!Directory.Exists(root))
            return found;
        foreach (string file in Directory.GetFiles(root, StringResolver.Resolve(-730710979), SearchOption.AllDirectories))
        {
            string firstLine = string.Empty;
            try
            {
                using (StreamReader reader = new StreamReader(file))
                    firstLine = reader.ReadLine() ?? string.Empty;
            }
            catch
            {
            }
            found.Add(new ScanResult(nameof(File), Path.GetFileName(Path.GetDirectoryName(file)), file, firstLine, string.Empty));
        }
        return found;
    }
}
