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
    private volatile bool removing;

    public ImagePanel(MainForm owner) : base(owner)
    {
        Watcher = new ConfigFileWatcher(this);
        EntryList.KeyDown += OnEntryListKeyDown;
    }

    public override bool IsBusy
    {
        get { return removing || Watcher.HasChanges(); }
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

    private void OnEntryListKeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Delete && EntryList.SelectedItems.Count > 0)
            RemoveSelected();
    }

    /// <summary>
    /// Removes the selected entries from the storage folder through ComponentRegistrar on the tab's
    /// worker, shows what it removed (with the error icon when a step failed), and rescans.
    /// </summary>
    public System.Threading.Tasks.Task RemoveSelected()
    {
        List<ComponentEntry> entries = new List<ComponentEntry>();
        foreach (ListViewItem item in EntryList.SelectedItems)
            entries.Add(new ComponentEntry((ScanResult)item.Tag));
        string folder = Watcher.Repository.GetStoragePath();
        removing = true;
        return AppState.TaskFactory.StartNew(() =>
        {
            ComponentRegistrar registrar = new ComponentRegistrar(entries, folder);
            bool failed = registrar.Execute();
            removing = false;
            Watcher.Repository.Refresh();
            string title = AppState.Language.GetText(StringResolver.Resolve(-730713598), StringResolver.Resolve(-730714439));
            try
            {
                Host.BeginInvoke(new Action(() => new MessageDialog(title, title, registrar.GetReport(), MessageDialog.DialogButtons.OK,
                    failed ? MessageDialog.DialogIcon.Error : MessageDialog.DialogIcon.Information, AppState.ReverseIcons, null).ShowDialog(Host)));
            }
            catch
            {
            }
        });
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
