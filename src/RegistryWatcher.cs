using System;
using System.Collections.Generic;
using System.Threading;

public sealed partial class RegistryWatcher:  IDisposable {

    public RegistryContext Store;
    private static List<RegistryEntry> currentEntries;
    private static List<RegistryEntry> previousEntries;
    private readonly object syncLock;
    private readonly object stateLock;
    private Thread listenerThread;
    private RegistryAccessor registry;
    private NativeMethods.RegNotifyFilter notifyFilter = NativeMethods.RegNotifyFilter.ChangeName | NativeMethods.RegNotifyFilter.ChangeAttributes | NativeMethods.RegNotifyFilter.ChangeLastSet | NativeMethods.RegNotifyFilter.ChangeSecurity;
    private ManualResetEvent stopEvent = new ManualResetEvent(false);
    private bool disposed;
    private bool running;

    public RegistryWatcher(ConfigOptions options) {
        this.Store = new RegistryContext(ref options);
        this.registry = new RegistryAccessor();
        this.syncLock = new Object();
        this.stateLock = new Object();
        this.disposed = false;
        this.running = false;

        RegistryWatcher.currentEntries = new List<RegistryEntry>();
        RegistryWatcher.previousEntries = new List<RegistryEntry>();
    }

    public bool HasPendingChanges() {
        return this.Store.HasPendingChanges();
    }

    public bool IsRunning() {
        return this.running;
    }

    public void SetRunning(bool value) {
        this.running = value;
    }

    public void Start() {
        if (this.disposed) {
            throw new ObjectDisposedException(null, StringResolver.Resolve(-730718438));
        }
        lock (this.syncLock) {
            this.SetRunning(true);
            this.Store.Refresh();
            this.stopEvent.Reset();

            // Let's launch the listening thread
            this.listenerThread = new Thread(new ThreadStart(this.ListenerThreadProc));
            this.listenerThread.IsBackground = true;
            this.listenerThread.Start();
        }
    }

    public void Stop() {
        if (this.disposed) {
            throw new ObjectDisposedException(null, StringResolver.Resolve(-730718438));
        }
        lock (this.syncLock) {
            Thread thread = this.listenerThread;
            if (!(thread == null)) {
                this.stopEvent.Set();
                thread.Join();
            }
        }
    }

    public void ProcessPending() {
        Object gate = new Object();
        do {
        } while (this.Store.HasPendingChanges());
        lock (gate) {
            AppState.TaskFactory.StartNew(() => {
                lock (gate) {
                    try {
                        this.Store.Refresh();
                    } catch {
                    }
                }
            });
        }
    }

    private void ListenerThreadProc() {
        try {
            this.MonitorKeys();
        } catch {
        }
        this.listenerThread = null;
    }

    private void MonitorKeys() {

        // ************************************************************
        // This routine takes care of monitoring registry keys 
        // ************************************************************

        AutoResetEvent changedEvent;
        WatchNotification notification;
        bool[] opened64, opened86;
        bool changed = false;
        IntPtr classesRoot64, machine64, user64, machineSecond64, userSecond64, classesRoot86, machine86, user86, machineSecond86, userSecond86;

        // ************************************************************
        // Preliminaries
        // ************************************************************
        changedEvent = null;
        opened64 = new bool[10];
        opened86 = new bool[10];
        classesRoot64 = IntPtr.Zero;
        machine64 = IntPtr.Zero;
        user64 = IntPtr.Zero;
        machineSecond64 = IntPtr.Zero;
        userSecond64 = IntPtr.Zero;
        classesRoot86 = IntPtr.Zero;
        machine86 = IntPtr.Zero;
        user86 = IntPtr.Zero;
        machineSecond86 = IntPtr.Zero;
        userSecond86 = IntPtr.Zero;
        try {

            // Create the object which contains the callback
            notification = new WatchNotification();
            notification.owner = this;
            notification.lockObject = new Object();

            // ************************************************************
            // *** MAIN LOOP
            // ************************************************************
            while (!this.stopEvent.WaitOne(0, true)) {
                // ************************************************************
                // Open the keys to be monitored
                // ************************************************************
                if (Environment.Is64BitOperatingSystem) {
                    // HKCR, x64
                    try {
                        if (this.registry.KeyExists(RegistryAccessor.RegistryHive.HKEY_CLASSES_ROOT, StringResolver.Resolve(-730700635), RegistryAccessor.RegistryViewMode.x64)) {
                            opened64[0] = true;
                            if (!classesRoot64.Equals(IntPtr.Zero)) {
                                NativeMethods.RegCloseKey(classesRoot64);
                            }
                            NativeMethods.RegOpenKeyEx(NativeMethods.HKeyClassesRoot, StringResolver.Resolve(-730700635), 0, NativeMethods.StandardRightsRead | NativeMethods.KeyNotify | NativeMethods.KeyQueryValue | NativeMethods.KeyEnumerateSubKeys | NativeMethods.KeyWow64_64Key, out classesRoot64);
                        }
                    } catch {
                    }

                    // HKLM, x64
                    try {
                        if (this.registry.KeyExists(RegistryAccessor.RegistryHive.HKEY_LOCAL_MACHINE, StringResolver.Resolve(-730693639), RegistryAccessor.RegistryViewMode.x64)) {
                            opened64[1] = true;
                            if (!machine64.Equals(IntPtr.Zero)) {
                                NativeMethods.RegCloseKey(machine64);
                            }
                            NativeMethods.RegOpenKeyEx(NativeMethods.HKeyLocalMachine, StringResolver.Resolve(-730693639), 0, NativeMethods.StandardRightsRead | NativeMethods.KeyNotify | NativeMethods.KeyQueryValue | NativeMethods.KeyEnumerateSubKeys | NativeMethods.KeyWow64_64Key, out machine64);
                        }
                    } catch {
                    }

                    // HKCU, x64
                    try {
                        if (this.registry.KeyExists(RegistryAccessor.RegistryHive.HKEY_CURRENT_USER, StringResolver.Resolve(-730693639), RegistryAccessor.RegistryViewMode.x64)) {
                            opened64[2] = true;
                            if (!user64.Equals(IntPtr.Zero)) {
                                NativeMethods.RegCloseKey(user64);
                            }
                            NativeMethods.RegOpenKeyEx(NativeMethods.HKeyCurrentUser, StringResolver.Resolve(-730693639), 0, NativeMethods.StandardRightsRead | NativeMethods.KeyNotify | NativeMethods.KeyQueryValue | NativeMethods.KeyEnumerateSubKeys | NativeMethods.KeyWow64_64Key, out user64);
                        }
                    } catch {
                    }

                    // HKLM, second key, x64
                    try {
                        if (this.registry.KeyExists(RegistryAccessor.RegistryHive.HKEY_LOCAL_MACHINE, StringResolver.Resolve(-730694658), RegistryAccessor.RegistryViewMode.x64)) {
                            opened64[3] = true;
                            if (!machineSecond64.Equals(IntPtr.Zero)) {
                                NativeMethods.RegCloseKey(machineSecond64);
                            }
                            NativeMethods.RegOpenKeyEx(NativeMethods.HKeyLocalMachine, StringResolver.Resolve(-730694658), 0, NativeMethods.StandardRightsRead | NativeMethods.KeyNotify | NativeMethods.KeyQueryValue | NativeMethods.KeyEnumerateSubKeys | NativeMethods.KeyWow64_64Key, out machineSecond64);
                        }
                    } catch {
                    }

                    // HKCU, second key, x64
                    try {
                        if (this.registry.KeyExists(RegistryAccessor.RegistryHive.HKEY_CURRENT_USER, StringResolver.Resolve(-730694658), RegistryAccessor.RegistryViewMode.x64)) {
                            opened64[4] = true;
                            if (!userSecond64.Equals(IntPtr.Zero)) {
                                NativeMethods.RegCloseKey(userSecond64);
                            }
                            NativeMethods.RegOpenKeyEx(NativeMethods.HKeyCurrentUser, StringResolver.Resolve(-730694658), 0, NativeMethods.StandardRightsRead | NativeMethods.KeyNotify | NativeMethods.KeyQueryValue | NativeMethods.KeyEnumerateSubKeys | NativeMethods.KeyWow64_64Key, out userSecond64);
                        }
                    } catch {
                    }
                }

                // HKCR, x86
                try {
                    if (this.registry.KeyExists(RegistryAccessor.RegistryHive.HKEY_CLASSES_ROOT, StringResolver.Resolve(-730700635), RegistryAccessor.RegistryViewMode.x86)) {
                        opened86[0] = true;
                        if (!classesRoot86.Equals(IntPtr.Zero)) {
                            NativeMethods.RegCloseKey(classesRoot86);
                        }
                        NativeMethods.RegOpenKeyEx(NativeMethods.HKeyClassesRoot, StringResolver.Resolve(-730700635), 0, NativeMethods.StandardRightsRead | NativeMethods.KeyNotify | NativeMethods.KeyQueryValue | NativeMethods.KeyEnumerateSubKeys | NativeMethods.KeyWow64_32Key, out classesRoot86);
                    }
                } catch {
                }

                // HKLM, x86
                try {
                    if (this.registry.KeyExists(RegistryAccessor.RegistryHive.HKEY_LOCAL_MACHINE, StringResolver.Resolve(-730693639), RegistryAccessor.RegistryViewMode.x86)) {
                        opened86[1] = true;
                        if (!machine86.Equals(IntPtr.Zero)) {
                            NativeMethods.RegCloseKey(machine86);
                        }
                        NativeMethods.RegOpenKeyEx(NativeMethods.HKeyLocalMachine, StringResolver.Resolve(-730693639), 0, NativeMethods.StandardRightsRead | NativeMethods.KeyNotify | NativeMethods.KeyQueryValue | NativeMethods.KeyEnumerateSubKeys | NativeMethods.KeyWow64_32Key, out machine86);
                    }
                } catch {
                }

                // HKCU, x86
                try {
                    if (this.registry.KeyExists(RegistryAccessor.RegistryHive.HKEY_CURRENT_USER, StringResolver.Resolve(-730693639), RegistryAccessor.RegistryViewMode.x86)) {
                        opened86[2] = true;
                        if (!user86.Equals(IntPtr.Zero)) {
                            NativeMethods.RegCloseKey(user86);
                        }
                        NativeMethods.RegOpenKeyEx(NativeMethods.HKeyCurrentUser, StringResolver.Resolve(-730693639), 0, NativeMethods.StandardRightsRead | NativeMethods.KeyNotify | NativeMethods.KeyQueryValue | NativeMethods.KeyEnumerateSubKeys | NativeMethods.KeyWow64_32Key, out user86);
                    }
                } catch {
                }

                // HKLM, second key, x86
                try {
                    if (this.registry.KeyExists(RegistryAccessor.RegistryHive.HKEY_LOCAL_MACHINE, StringResolver.Resolve(-730694658), RegistryAccessor.RegistryViewMode.x86)) {
                        opened86[3] = true;
                        if (!machineSecond86.Equals(IntPtr.Zero)) {
                            NativeMethods.RegCloseKey(machineSecond86);
                        }
                        NativeMethods.RegOpenKeyEx(NativeMethods.HKeyLocalMachine, StringResolver.Resolve(-730694658), 0, NativeMethods.StandardRightsRead | NativeMethods.KeyNotify | NativeMethods.KeyQueryValue | NativeMethods.KeyEnumerateSubKeys | NativeMethods.KeyWow64_32Key, out machineSecond86);
                    }
                } catch {
                }

                // HKCU, second key, x86
                try {
                    if (this.registry.KeyExists(RegistryAccessor.RegistryHive.HKEY_CURRENT_USER, StringResolver.Resolve(-730694658), RegistryAccessor.RegistryViewMode.x86)) {
                        opened86[4] = true;
                        if (!userSecond86.Equals(IntPtr.Zero)) {
                            NativeMethods.RegCloseKey(userSecond86);
                        }
                        NativeMethods.RegOpenKeyEx(NativeMethods.HKeyCurrentUser, StringResolver.Resolve(-730694658), 0, NativeMethods.StandardRightsRead | NativeMethods.KeyNotify | NativeMethods.KeyQueryValue | NativeMethods.KeyEnumerateSubKeys | NativeMethods.KeyWow64_32Key, out userSecond86);
                    }
                } catch {
                }

                // ************************************************************
                // Wait all monitors to report changes
                // ************************************************************
                if (changedEvent != null) {
                    changedEvent.Dispose();
                }
                changedEvent = new AutoResetEvent(false);
                WaitHandle[] waitHandles = new WaitHandle[]{
                changedEvent,
                this.stopEvent
            };

                // ************************************************************
                // Register monitors to the system events
                // ************************************************************
                if (Environment.Is64BitOperatingSystem) {
                    // HKCR, x64
                    try {
                        if (opened64[0]) {
                            try {
                                NativeMethods.RegNotifyChangeKeyValue(classesRoot64, true, this.notifyFilter, changedEvent.SafeWaitHandle.DangerousGetHandle(), true);
                            } catch {
                            }
                        }

                        // HKLM, x64
                        if (opened64[1]) {
                            try {
                                NativeMethods.RegNotifyChangeKeyValue(machine64, true, this.notifyFilter, changedEvent.SafeWaitHandle.DangerousGetHandle(), true);
                            } catch {
                            }
                        }

                        // HKCU, x64
                        if (opened64[2]) {
                            try {
                                NativeMethods.RegNotifyChangeKeyValue(user64, true, this.notifyFilter, changedEvent.SafeWaitHandle.DangerousGetHandle(), true);
                            } catch {
                            }
                        }

                        // HKLM, second key, x64
                        if (opened64[3]) {
                            try {
                                NativeMethods.RegNotifyChangeKeyValue(machineSecond64, true, this.notifyFilter, changedEvent.SafeWaitHandle.DangerousGetHandle(), true);
                            } catch {
                            }
                        }

                        // HKCU, second key, x64
                        if (opened64[4]) {
                            try {
                                NativeMethods.RegNotifyChangeKeyValue(userSecond64, true, this.notifyFilter, changedEvent.SafeWaitHandle.DangerousGetHandle(), true);
                            } catch {
                            }
                        }
                    } catch {
                    }
                }

                // HKCR, x86
                try {
                    if (opened86[0]) {
                        try {
                            NativeMethods.RegNotifyChangeKeyValue(classesRoot86, true, this.notifyFilter, changedEvent.SafeWaitHandle.DangerousGetHandle(), true);
                        } catch {
                        }
                    }

                    // HKLM, x86
                    if (opened86[1]) {
                        try {
                            NativeMethods.RegNotifyChangeKeyValue(machine86, true, this.notifyFilter, changedEvent.SafeWaitHandle.DangerousGetHandle(), true);
                        } catch {
                        }
                    }

                    // HKCU, x86
                    if (opened86[2]) {
                        try {
                            NativeMethods.RegNotifyChangeKeyValue(user86, true, this.notifyFilter, changedEvent.SafeWaitHandle.DangerousGetHandle(), true);
                        } catch {
                        }
                    }

                    // HKLM, second key, x86
                    if (opened86[3]) {
                        try {
                            NativeMethods.RegNotifyChangeKeyValue(machineSecond86, true, this.notifyFilter, changedEvent.SafeWaitHandle.DangerousGetHandle(), true);
                        } catch {
                        }
                    }

                    // HKCU, second key, x86
                    if (opened86[4]) {
                        try {
                            NativeMethods.RegNotifyChangeKeyValue(userSecond86, true, this.notifyFilter, changedEvent.SafeWaitHandle.DangerousGetHandle(), true);
                        } catch {
                        }
                    }
                } catch {
                }

                // **********************************************************
                // HERE WE FIRE THE *CHANGED* EVENT
                // **********************************************************
                // Only now that the monitors are registered again, so a change made while the
                // tab rescans is reported too.
                if (changed) {
                    changed = false;
                    AppState.TaskFactory.StartNew(notification.callback ?? (notification.callback = new Action(notification.Notify)));
                }

                // ************************************************************
                // Wait for any key to be changed, or this thread to be stopped
                // ************************************************************
                try {
                    if (WaitHandle.WaitAny(waitHandles) == 0) {
                        // Delay reporting the event by around 100 milliseconds 
                        // 
                        Thread.Sleep(100);
                        changed = true;
                    }
                } catch {
                }
            }
        } finally {

            // ************************************************************
            // Close the monitors to the system events
            // ************************************************************
            if (Environment.Is64BitOperatingSystem) {
                if (!classesRoot64.Equals(IntPtr.Zero)) {
                    NativeMethods.RegCloseKey(classesRoot64);
                }
                if (!machine64.Equals(IntPtr.Zero)) {
                    NativeMethods.RegCloseKey(machine64);
                }
                if (!user64.Equals(IntPtr.Zero)) {
                    NativeMethods.RegCloseKey(user64);
                }
                if (!machineSecond64.Equals(IntPtr.Zero)) {
                    NativeMethods.RegCloseKey(machineSecond64);
                }
                if (!userSecond64.Equals(IntPtr.Zero)) {
                    NativeMethods.RegCloseKey(userSecond64);
                }
            }
            if (!classesRoot86.Equals(IntPtr.Zero)) {
                NativeMethods.RegCloseKey(classesRoot86);
            }
            if (!machine86.Equals(IntPtr.Zero)) {
                NativeMethods.RegCloseKey(machine86);
            }
            if (!user86.Equals(IntPtr.Zero)) {
                NativeMethods.RegCloseKey(user86);
            }
            if (!machineSecond86.Equals(IntPtr.Zero)) {
                NativeMethods.RegCloseKey(machineSecond86);
            }
            if (!userSecond86.Equals(IntPtr.Zero)) {
                NativeMethods.RegCloseKey(userSecond86);
            }
            if (changedEvent != null) {
                changedEvent.Dispose();
            }
        }
    }

    public void Dispose() {
        this.Stop();
        this.disposed = true;
        GC.SuppressFinalize(this);
    }

    private sealed partial class WatchNotification {

        public object lockObject;
        public RegistryWatcher owner;
        public Action callback;

        public WatchNotification() {
        }
    }
}
