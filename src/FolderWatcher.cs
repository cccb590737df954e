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
    private readonly object OperationLockObject1;

    /// <summary>
    /// An object to lock the scans started by file changes between threads
    /// </summary>
    private readonly object OperationLockObject2;

    /// <summary>
    /// Indicates whether the watcher is active
    /// </summary>
    private bool TempWatchingLocked;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="temp0">the panel that shows the entries</param>
    public FolderWatcher(BrowserPanel temp0)
    {
        // The panel is passed by ref only to match the TaskScanner constructor.
        Scanner = new TaskScanner(ref temp0);

        OperationLockObject1 = new object();
        OperationLockObject2 = new object();

        TempWatchingLocked = false;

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
        return TempWatchingLocked;
    }

    /// <summary>
    /// Sets whether the watcher is active
    /// </summary>
    /// <param name="state">active state</param>
    public void SetActive(bool state)
    {
        TempWatchingLocked = state;
    }

    /// <summary>
    /// Start Watching
    /// </summary>
    public void Start()
    {
        lock (OperationLockObject1)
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

            // The first scan runs while still holding OperationLockObject1, so Stop waits until it
            // has finished.
            Scanner.RunScan();
        }
    }

    /// <summary>
    /// Stop Watching
    /// </summary>
    public void Stop()
    {
        lock (OperationLockObject1)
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
        RefreshState ob = new RefreshState();
        ob.owner = this;
        // Busy-waits on the scanning flag, using a full CPU core until the scan ends.
        do
        {
        } while (Scanner.IsScanning());

        ob.gate = new object();
        lock (ob.gate)
        {
            AppBase.RefreshTasks.StartNew(new Action(ob.Run));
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
        AppBase.ChangeTasks.StartNew(new Action(LockActionRestore));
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
    private void LockActionRestore()
    {
        // Scans started by changes run one after another; RunScan also takes its own lock.
        lock (OperationLockObject2)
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
