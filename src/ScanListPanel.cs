using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// What the main window's tabs share: a list of the entries their data source finds, kept up to
/// date by the source's rescans, a copy of them for the export, the one loading stage each tab
/// reports to the window when its first load ends, and the Delete key that removes the selected
/// entries.
/// </summary>
public abstract class ScanListPanel : UserControl
{
    protected readonly MainForm Host;
    public readonly ListView EntryList;
    private readonly List<ScanResult> entries = new List<ScanResult>();
    private volatile bool removing;

    protected ScanListPanel(MainForm owner)
    {
        Host = owner;
        EntryList = new ListView();
        EntryList.Dock = DockStyle.Fill;
        EntryList.View = View.Details;
        EntryList.HeaderStyle = ColumnHeaderStyle.None;
        EntryList.FullRowSelect = true;
        EntryList.HideSelection = false;
        EntryList.BorderStyle = BorderStyle.None;
        EntryList.Columns.Add(string.Empty, 200);
        EntryList.Columns.Add(string.Empty, 300);
        EntryList.Columns.Add(string.Empty, 200);
        Controls.Add(EntryList);
        EntryList.KeyDown += OnEntryListKeyDown;
    }

    /// <summary>Starts the data source and its watcher; reports one stage to the window.</summary>
    public abstract void LoadData();

    /// <summary>Rescans; called from the settings-file watcher's thread.</summary>
    public abstract void ReloadData();

    public abstract bool IsBusy { get; }

    /// <summary>True while the tab removes its selected entries.</summary>
    protected bool IsRemoving
    {
        get { return removing; }
    }

    /// <summary>The folder whose config file ComponentRegistrar edits for the tab's config entries.</summary>
    protected virtual string ConfigFolder
    {
        get { return string.Empty; }
    }

    private void OnEntryListKeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Delete && EntryList.SelectedItems.Count > 0)
            RemoveSelected();
    }

    /// <summary>
    /// Removes the selected entries through ComponentRegistrar on the tabs' worker, rescans, and
    /// shows what it removed (with the error icon when a step failed).
    /// </summary>
    public System.Threading.Tasks.Task RemoveSelected()
    {
        List<ComponentEntry> removals = new List<ComponentEntry>();
        foreach (ListViewItem item in EntryList.SelectedItems)
            removals.Add(new ComponentEntry((ScanResult)item.Tag));
        string folder = ConfigFolder;
        removing = true;
        return AppState.TaskFactory.StartNew(() =>
        {
            ComponentRegistrar registrar = new ComponentRegistrar(removals, folder);
            bool failed = registrar.Execute();
            removing = false;
            ReloadData();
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

    /// <summary>A copy of the listed entries, a List&lt;ScanResult&gt;.</summary>
    public object GetSnapshot()
    {
        lock (entries)
        {
            return new List<ScanResult>(entries);
        }
    }

    /// <summary>Reports this tab's loading stage to the window, on the window's thread.</summary>
    protected void ReportStage(Delegate handler, EventArgs args)
    {
        try
        {
            Host.BeginInvoke(handler, this, args);
        }
        catch
        {
        }
    }

    /// <summary>Hands a scan's changes to the list, on the window's thread once it has one.</summary>
    internal void PostChanges(List<KeyValuePair<ScanResult, ScanResult>> addedOrChanged, List<ScanResult> removed)
    {
        Action apply = () => ApplyChanges(addedOrChanged, removed);
        if (Host.IsHandleCreated)
            Host.BeginInvoke(apply);
        else
            apply();
    }

    private void ApplyChanges(List<KeyValuePair<ScanResult, ScanResult>> addedOrChanged, List<ScanResult> removed)
    {
        lock (entries)
        {
            foreach (ScanResult entry in removed)
            {
                entries.Remove(entry);
                ListViewItem item = Find(entry);
                if (item != null)
                    EntryList.Items.Remove(item);
            }
            foreach (KeyValuePair<ScanResult, ScanResult> change in addedOrChanged)
            {
                ScanResult entry = change.Key;
                ListViewItem item = change.Value == null ? null : Find(change.Value);
                if (change.Value != null)
                    entries.Remove(change.Value);
                if (item == null)
                {
                    item = EntryList.Items.Add(entry.getName());
                    item.SubItems.Add(entry.GetItemPath());
                    item.SubItems.Add(entry.GetItemDescription());
                }
                else
                {
                    item.SubItems[1].Text = entry.GetItemPath();
                    item.SubItems[2].Text = entry.GetItemDescription();
                }
                item.Tag = entry;
                item.ToolTipText = entry.GetItemRegistry();
                entries.Add(entry);
            }
        }
    }

    private ListViewItem Find(ScanResult entry)
    {
        foreach (ListViewItem item in EntryList.Items)
        {
            if (entry.Equals(item.Tag))
                return item;
        }
        return null;
    }
}

/// <summary>
/// A tab's data source: Refresh collects the entries afresh, under a lock, and hands the panel only
/// what changed since the previous scan. HasPendingChanges is true while a scan runs.
/// </summary>
public abstract class EntryScanner
{
    private readonly ScanListPanel panel;
    private readonly object scanLock = new object();
    private List<ScanResult> previous = new List<ScanResult>();
    private volatile bool pending;

    protected EntryScanner(ScanListPanel panel)
    {
        this.panel = panel;
    }

    public bool HasPendingChanges()
    {
        return pending;
    }

    public void SetPendingChanges(bool value)
    {
        pending = value;
    }

    protected abstract List<ScanResult> Collect();

    public void Refresh()
    {
        lock (scanLock)
        {
            SetPendingChanges(true);
            try
            {
                List<ScanResult> current = new List<ScanResult>();
                foreach (ScanResult entry in Collect())
                {
                    if (!current.Contains(entry))
                        current.Add(entry);
                }
                List<KeyValuePair<ScanResult, ScanResult>> addedOrChanged = new List<KeyValuePair<ScanResult, ScanResult>>();
                List<ScanResult> removed = new List<ScanResult>();
                ScanResult.Compare(previous, current, addedOrChanged, removed);
                previous = current;
                if (addedOrChanged.Count > 0 || removed.Count > 0)
                    panel.PostChanges(addedOrChanged, removed);
            }
            finally
            {
                SetPendingChanges(false);
            }
        }
    }
}
