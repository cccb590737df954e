// Stand-in for the Windows advapi32 registry-notification API of NativeMethods (RegOpenKeyEx,
// RegNotifyChangeKeyValue, RegCloseKey). It works on the registry Microsoft.Win32 offers here: a
// handle names a hive, a view and a key path; a notification compares the key's contents (sub-keys,
// values, and with watchSubtree all below) every quarter second and sets the caller's event once
// when they differ, as the real call does.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

internal partial class NativeMethods
{
    [Flags]
    public enum RegNotifyFilter
    {
        ChangeName = 1,
        ChangeAttributes = 2,
        ChangeLastSet = 4,
        ChangeSecurity = 8
    }

    public static readonly IntPtr HKeyClassesRoot = new IntPtr(unchecked((int)0x80000000));
    public static readonly IntPtr HKeyCurrentUser = new IntPtr(unchecked((int)0x80000001));
    public static readonly IntPtr HKeyLocalMachine = new IntPtr(unchecked((int)0x80000002));

    public const int StandardRightsRead = 0x20000;
    public const int KeyQueryValue = 0x1;
    public const int KeyEnumerateSubKeys = 0x8;
    public const int KeyNotify = 0x10;
    public const int KeyWow64_64Key = 0x100;
    public const int KeyWow64_32Key = 0x200;

    private sealed class OpenKey
    {
        public RegistryHive Hive;
        public RegistryView View;
        public string Path;
    }

    private sealed class Watch
    {
        public IntPtr Key;
        public bool Subtree;
        public IntPtr Event;
        public string Contents;
    }

    private static readonly Dictionary<IntPtr, OpenKey> openKeys = new Dictionary<IntPtr, OpenKey>();
    private static readonly List<Watch> watches = new List<Watch>();
    private static int lastHandle = 0x1000;
    private static Thread poller;

    public static int RegOpenKeyEx(IntPtr hKey, string subKey, int options, int samDesired, out IntPtr result)
    {
        result = IntPtr.Zero;
        OpenKey key = new OpenKey { Path = subKey };
        if (hKey == HKeyClassesRoot) key.Hive = RegistryHive.ClassesRoot;
        else if (hKey == HKeyCurrentUser) key.Hive = RegistryHive.CurrentUser;
        else if (hKey == HKeyLocalMachine) key.Hive = RegistryHive.LocalMachine;
        else return 6; // ERROR_INVALID_HANDLE
        key.View = (samDesired & KeyWow64_32Key) != 0 ? RegistryView.Registry32 : (samDesired & KeyWow64_64Key) != 0 ? RegistryView.Registry64 : RegistryView.Default;
        if (ReadContents(key, false) == null)
            return 2; // ERROR_FILE_NOT_FOUND
        lock (openKeys)
        {
            result = new IntPtr(Interlocked.Increment(ref lastHandle));
            openKeys[result] = key;
        }
        return 0;
    }

    public static int RegNotifyChangeKeyValue(IntPtr hKey, bool watchSubtree, RegNotifyFilter notifyFilter, IntPtr hEvent, bool asynchronous)
    {
        OpenKey key;
        lock (openKeys)
        {
            if (!openKeys.TryGetValue(hKey, out key))
                return 6;
            watches.Add(new Watch { Key = hKey, Subtree = watchSubtree, Event = hEvent, Contents = ReadContents(key, watchSubtree) });
            if (poller == null)
            {
                poller = new Thread(Poll) { IsBackground = true };
                poller.Start();
            }
        }
        return 0;
    }

    public static int RegCloseKey(IntPtr hKey)
    {
        lock (openKeys)
        {
            return openKeys.Remove(hKey) ? 0 : 6;
        }
    }

    private static void Poll()
    {
        while (true)
        {
            Thread.Sleep(250);
            List<Watch> pending;
            lock (openKeys)
            {
                watches.RemoveAll(w => !openKeys.ContainsKey(w.Key));
                pending = new List<Watch>(watches);
            }
            foreach (Watch watch in pending)
            {
                OpenKey key;
                lock (openKeys)
                {
                    if (!openKeys.TryGetValue(watch.Key, out key))
                        continue;
                }
                if (ReadContents(key, watch.Subtree) == watch.Contents)
                    continue;
                lock (openKeys)
                {
                    watches.Remove(watch);
                }
                try
                {
                    using (EventWaitHandle signal = new EventWaitHandle(false, EventResetMode.AutoReset))
                    {
                        signal.SafeWaitHandle = new SafeWaitHandle(watch.Event, false);
                        signal.Set();
                    }
                }
                catch
                {
                }
            }
        }
    }

    /// <summary>The key's sub-key names and values as text, or null when the key is missing.</summary>
    private static string ReadContents(OpenKey key, bool subtree)
    {
        try
        {
            using (RegistryKey root = RegistryKey.OpenBaseKey(key.Hive, key.View))
            using (RegistryKey opened = root.OpenSubKey(key.Path))
            {
                if (opened == null)
                    return null;
                StringBuilder text = new StringBuilder();
                Describe(opened, subtree, text);
                return text.ToString();
            }
        }
        catch
        {
            return null;
        }
    }

    private static void Describe(RegistryKey key, bool subtree, StringBuilder text)
    {
        foreach (string name in key.GetValueNames())
            text.Append(name).Append('=').Append(Convert.ToString(key.GetValue(name))).Append('\n');
        foreach (string name in key.GetSubKeyNames())
        {
            text.Append('[').Append(name).Append("]\n");
            if (!subtree)
                continue;
            using (RegistryKey sub = key.OpenSubKey(name))
            {
                if (sub != null)
                    Describe(sub, true, text);
            }
        }
    }
}
