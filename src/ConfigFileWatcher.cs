using System;
using System.IO;
using System.Threading;

/// <summary>
/// Watches the repository's storage folder and that folder's parent, and refreshes the repository
/// on the background task factory whenever a watched entry changes.
/// </summary>
public sealed class ConfigFileWatcher {

    public ProfileRepository Repository;
    private FileSystemWatcher profileWatcher;
    private FileSystemWatcher parentWatcher;
    private readonly object watchLock;
    private readonly object refreshLock;
    private bool watching;

    public ConfigFileWatcher(ImagePanel owner) {
        this.Repository = new ProfileRepository(ref owner);

        this.profileWatcher = new FileSystemWatcher();
        // The storage path may be unavailable here. The failure is swallowed and StartWatching
        // assigns the path again.
        try {
            this.profileWatcher.Path = this.Repository.GetStoragePath();
        } catch {
        }
        this.profileWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite;
        this.profileWatcher.Filter = StringResolver.Resolve(-730710979);
        this.profileWatcher.IncludeSubdirectories = true;
        this.profileWatcher.Changed += new FileSystemEventHandler(this.OnFileSystemChanged);
        this.profileWatcher.Created += new FileSystemEventHandler(this.OnFileSystemChanged);
        this.profileWatcher.Deleted += new FileSystemEventHandler(this.OnFileSystemChanged);
        // Events stay off until StartWatching has refreshed the repository and set a valid path.
        this.profileWatcher.EnableRaisingEvents = false;

        this.parentWatcher = new FileSystemWatcher();
        try {
            // The parent path is the storage path cut at the last resolved separator. If the
            // separator is absent, LastIndexOf returns -1 and Substring throws, which leaves the
            // path unset.
            this.parentWatcher.Path = this.Repository.GetStoragePath().Substring(0, this.Repository.GetStoragePath().LastIndexOf(StringResolver.Resolve(-730713384)));
        } catch {
        }
        this.parentWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite;
        this.parentWatcher.Filter = StringResolver.Resolve(-730710303);
        // Only the parent's direct entries are watched.
        this.parentWatcher.IncludeSubdirectories = false;
        this.parentWatcher.Changed += new FileSystemEventHandler(this.OnFileSystemChanged);
        this.parentWatcher.Created += new FileSystemEventHandler(this.OnFileSystemChanged);
        this.parentWatcher.Deleted += new FileSystemEventHandler(this.OnFileSystemChanged);
        this.parentWatcher.EnableRaisingEvents = false;

        this.watchLock = new Object();
        this.refreshLock = new Object();
        this.watching = false;
    }

    public bool HasChanges() {
        return this.Repository.HasPendingChanges();
    }

    public bool IsWatching() {
        return this.watching;
    }

    public void SetWatching(bool value) {
        this.watching = value;
    }

    public void StartWatching() {
        lock (this.watchLock) {
            // Cleared first so that watching is true only if the refresh, the path assignment and
            // enabling events all succeeded.
            this.SetWatching(false);
            try {
                this.Repository.Refresh();
                try {
                    this.profileWatcher.Path = this.Repository.GetStoragePath();
                    this.profileWatcher.EnableRaisingEvents = true;
                    this.SetWatching(true);
                } catch {
                }
            } catch {
            }

            // The parent watcher starts only once the profile watcher is running.
            if (this.IsWatching()) {
                try {
                    this.parentWatcher.Path = this.Repository.GetStoragePath().Substring(0, this.Repository.GetStoragePath().LastIndexOf(StringResolver.Resolve(-730713384)));
                    this.parentWatcher.EnableRaisingEvents = true;
                } catch {
                }
            }
        }
    }

    public void StopWatching() {
        lock (this.watchLock) {
            try {
                this.profileWatcher.EnableRaisingEvents = false;
            } catch {
            }
            try {
                this.parentWatcher.EnableRaisingEvents = false;
            } catch {
            }

            this.SetWatching(false);
        }
    }

    public void Flush() {
        // Blocks the caller until the repository reports no pending changes, then refreshes in the
        // background.
        do {
        } while (this.Repository.HasPendingChanges());
        AppState.TaskFactory.StartNew(() => {
            // refreshLock serializes Flush refreshes only with each other. Watcher-triggered
            // refreshes use watchLock.
            lock (this.refreshLock) {
                try {
                    this.Repository.Refresh();

                } catch {
                }
            }
        });
    }

    private void OnFileSystemChanged(Object sender, FileSystemEventArgs e) {
        // Delay handling this update a little
        Thread.Sleep(100);
        // Each event queues its own refresh, so a burst of events gives one refresh per event.
        // watchLock keeps them from overlapping with StartWatching and StopWatching.
        AppState.TaskFactory.StartNew(() => {
            lock (this.watchLock) {
                this.Repository.Refresh();
            }
        });
    }
}
