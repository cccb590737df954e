using System;
using System.IO;
using System.Threading;

/// <summary>
/// Watches a folder and starts a new scan when its files change
/// </summary>
public sealed partial class FolderWatcher : IDisposable
{
    public TaskScanner Scanner;

    /// <summary>
    /// The file system watcher object
    /// </summary>
    private readonly FileSystemWatcher FileSystemWatcher;

    /// <summary>
    /// An object to lock starting and stopping the watcher between threads
    /// </summary>
    private readonly object StartStopLock;

    /// <summary>
    /// An object to lock the scans started by file changes between threads
    /// </summary>
    private readonly object ScanLock;

    /// <summary>
    /// Indicates whether the watcher is active
    /// </summary>
    private bool Watching;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="panel">the panel that shows the entries</param>
    public FolderWatcher(BrowserPanel panel)
    {
        // The panel is passed by ref only to match the TaskScanner constructor.
        Scanner = new TaskScanner(ref panel);

        StartStopLock = new object();
        ScanLock = new object();

        Watching = false;

        FileSystemWatcher = new FileSystemWatcher();

        try
        {
            // If the root path cannot be set, the watcher keeps no path and enabling raising
            // events in Start fails and is caught.
            FileSystemWatcher.Path = Scanner.GetRootPath();
        }
        catch
        {
            // ignored
        }

        FileSystemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.CreationTime;
        FileSystemWatcher.Filter = ResourceStrings.Get(-795839148);
        FileSystemWatcher.IncludeSubdirectories = true;
        FileSystemWatcher.Changed += OnFileSystemWatcherOnChanged;
        FileSystemWatcher.Created += OnFileSystemWatcherOnChanged;
        FileSystemWatcher.Deleted += OnFileSystemWatcherOnChanged;
        // Events stay off until Start, so no change triggers a scan before the first full scan.
        FileSystemWatcher.EnableRaisingEvents = false;
    }

    /// <summary>
    /// Indicates whether a scan is running
    /// </summary>
    /// <returns>true if a scan is running</returns>
    public bool HasPendingChanges()
    {
        return Scanner.IsScanning();
    }

    /// <summary>
    /// Indicates whether the watcher is active
    /// </summary>
    /// <returns>true if active</returns>
    public bool IsActive()
    {
        return Watching;
    }

    /// <summary>
    /// Sets whether the watcher is active
    /// </summary>
    /// <param name="state">active state</param>
    public void SetActive(bool state)
    {
        Watching = state;
    }

    /// <summary>
    /// Start Watching
    /// </summary>
    public void Start()
    {
        lock (StartStopLock)
        {
            SetActive(true);

            try
            {
                FileSystemWatcher.EnableRaisingEvents = true;
            }
            catch
            {
                // ignored
            }

            // The first scan runs while still holding StartStopLock, so Stop waits until it
            // has finished.
            Scanner.RunScan();
        }
    }

    /// <summary>
    /// Stop Watching
    /// </summary>
    public void Stop()
    {
        lock (StartStopLock)
        {
            try
            {
                FileSystemWatcher.EnableRaisingEvents = false;
            }
            catch
            {
                // ignored
            }

            SetActive(false);
        }
    }

    /// <summary>
    /// Waits until the running scan has ended and starts a refresh
    /// </summary>
    public void WaitAndRefresh()
    {
        RefreshState state = new RefreshState();
        state.owner = this;
        // Busy-waits on the scanning flag, using a full CPU core until the scan ends.
        do
        {
        } while (Scanner.IsScanning());

        state.gate = new object();
        lock (state.gate)
        {
            AppBase.RefreshTasks.StartNew(new Action(state.Run));
        }
    }

    /// <summary>
    /// Indicate a file changed, which starts a new scan.
    /// </summary>
    /// <param name="sender">the FileSystemWatcher object</param>
    /// <param name="e">FileSystemWatcher Arguments</param>
    private void OnFileSystemWatcherOnChanged(object sender, FileSystemEventArgs e)
    {
        // The short pause lets a burst of writes settle before a scan is queued; each event still
        // queues its own scan.
        Thread.Sleep(100);
        AppBase.ChangeTasks.StartNew(new Action(ScanOnChange));
    }

    /// <summary>
    /// Suppresses finalization
    /// </summary>
    public void Dispose()
    {
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Scan on file changes
    /// </summary>
    private void ScanOnChange()
    {
        // Scans started by changes run one after another; RunScan also takes its own lock.
        lock (ScanLock)
        {
            Scanner.RunScan();
        }
    }

    /// <summary>
    /// Holds the data for a refresh
    /// </summary>
    private sealed partial class RefreshState
    {
        public object gate;

        public FolderWatcher owner;
    }
}
