using System;
using System.Collections.Generic;
using Microsoft.Win32;

/// <summary>
/// The main window's first tab: the entries found under the registry keys that its
/// RegistryWatcher watches, kept up to date while the window is open.
/// </summary>
public sealed class ConfigOptions : ScanListPanel
{
    private readonly RegistryWatcher watcher;

    public ConfigOptions(MainForm owner) : base(owner)
    {
        watcher = new RegistryWatcher(this);
    }

    public override bool IsBusy
    {
        get { return IsRemoving || watcher.HasPendingChanges(); }
    }

    public override void LoadData()
    {
        try
        {
            watcher.Start();
        }
        catch
        {
        }
        ReportStage(new MainForm.AppStateHandler(Host.OnProgressUpdated), new ProgressEventArgs());
    }

    public override void ReloadData()
    {
        watcher.ProcessPending();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            watcher.Dispose();
        base.Dispose(disposing);
    }
}

/// <summary>
/// The first tab's data source: one entry per value and per sub-key of the keys RegistryWatcher
/// watches (one key under HKCR, two under HKLM and HKCU; the 64-bit view on a 64-bit system, the
/// 32-bit view always).
/// </summary>
public sealed class RegistryContext : EntryScanner
{
    public RegistryContext(ref ConfigOptions options) : base(options)
    {
    }

    protected override List<ScanResult> Collect()
    {
        List<ScanResult> found = new List<ScanResult>();
        List<RegistryView> views = new List<RegistryView>();
        if (Environment.Is64BitOperatingSystem)
            views.Add(RegistryView.Registry64);
        views.Add(RegistryView.Registry32);
        foreach (RegistryView view in views)
        {
            Read(RegistryHive.ClassesRoot, view, StringResolver.Resolve(-730700635), found);
            foreach (string path in new string[] { StringResolver.Resolve(-730693639), StringResolver.Resolve(-730694658) })
            {
                Read(RegistryHive.LocalMachine, view, path, found);
                Read(RegistryHive.CurrentUser, view, path, found);
            }
        }
        return found;
    }

    private static void Read(RegistryHive hive, RegistryView view, string path, List<ScanResult> found)
    {
        try
        {
            using (RegistryKey root = RegistryKey.OpenBaseKey(hive, view))
            using (RegistryKey key = root.OpenSubKey(path))
            {
                if (key == null)
                    return;
                foreach (string name in key.GetValueNames())
                    found.Add(new RegistryEntry(key.Name, name, Convert.ToString(key.GetValue(name)), ComponentEntry.Category.RegistryValue.ToString()));
                foreach (string name in key.GetSubKeyNames())
                {
                    using (RegistryKey sub = key.OpenSubKey(name))
                        found.Add(new RegistryEntry(key.Name + "\\" + name, name, sub == null ? null : Convert.ToString(sub.GetValue(string.Empty)), nameof(RegistryKey)));
                }
            }
        }
        catch
        {
        }
    }
}

/// <summary>
/// A value or sub-key found under a watched registry key, as ComponentEntry reads it: a value of
/// the RegistryValue kind under the key that holds it, a sub-key of the RegistryKey kind under its
/// own path.
/// </summary>
public sealed class RegistryEntry : ScanResult
{
    public RegistryEntry(string keyName, string name, string data, string kind) : base(kind, name, data, string.Empty, keyName)
    {
    }
}

public sealed partial class RegistryWatcher
{
    private sealed partial class WatchNotification
    {
        /// <summary>A watched key changed: rescan.</summary>
        public void Notify()
        {
            lock (lockObject)
            {
                owner.Store.Refresh();
            }
        }
    }
}
