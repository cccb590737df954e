using System;
using System.Collections.Generic;
using System.Management;
using System.Runtime.InteropServices;

/// <summary>
/// Scans the entries reported by WMI and changes their start configuration
/// </summary>
public sealed partial class InstalledProgramScanner
{
    /// <summary>
    /// The panel on which the delegates are invoked on the UI thread
    /// </summary>
    private GalleryPanel Panel;

    /// <summary>
    /// Delegate that reports the start of a scan to the UI thread
    /// </summary>
    private GalleryPanel.ScanStartedHandler ScanStarted;

    /// <summary>
    /// Delegate that adds an entry on the UI thread
    /// </summary>
    private GalleryPanel.AddItemHandler AddItem;

    /// <summary>
    /// Delegate that updates an entry on the UI thread
    /// </summary>
    private GalleryPanel.UpdateItemHandler UpdateItem;

    /// <summary>
    /// Delegate that removes an entry on the UI thread
    /// </summary>
    private GalleryPanel.RemoveItemHandler RemoveItem;

    /// <summary>
    /// Delegate that reports the end of a scan to the UI thread
    /// </summary>
    private GalleryPanel.ScanEndedHandler ScanEnded;

    /// <summary>
    /// A boolean to indicate whether a scan is running
    /// </summary>
    private bool Scanning;

    private static List<ScanResult> Entries;

    private static List<ScanResult> EntriesOld;

    private RegistryAccess OwnRegistryFunctions;

    private readonly object OperationLockObjectOthers;

    private readonly object LockReadingProgress;

    private bool SearchAutorunEntry;

    private string startupLocation;

    private string startupLocationComplete;

    private string startupLocationUsers;

    private string applicationLocation;

    /// <summary>
    /// Constructor of the InstalledProgramScanner class.
    /// </summary>
    /// <param name="panel">the panel that shows the entries</param>
    public InstalledProgramScanner(ref GalleryPanel panel)
    {
        Panel = panel;
        ScanStarted = new GalleryPanel.ScanStartedHandler(panel.OnScanStarted);
        AddItem = new GalleryPanel.AddItemHandler(panel.OnAddItem);
        UpdateItem = new GalleryPanel.UpdateItemHandler(panel.OnUpdateItem);
        RemoveItem = new GalleryPanel.RemoveItemHandler(panel.OnRemoveItem);
        ScanEnded = new GalleryPanel.ScanEndedHandler(panel.OnScanEnded);

        Scanning = false;

        // Entries and EntriesOld are static, so every instance shares them and constructing
        // another scanner empties the lists of all instances.
        Entries = new List<ScanResult>();
        EntriesOld = new List<ScanResult>();

        OwnRegistryFunctions = new RegistryAccess();

        OperationLockObjectOthers = new object();
        LockReadingProgress = new object();

        // The four locations are read once here; AddEntry compares RelativePath against
        // these exact strings, so a later change in the shell registry is only seen by a new
        // instance.
        startupLocation = AppBase.ShellRegistry.GetValue(ResourceStrings.Get(-795839140), ResourceStrings.Get(-795845894));
        startupLocationComplete = AppBase.ShellRegistry.GetValue(ResourceStrings.Get(-795839140), ResourceStrings.Get(-795845911));
        startupLocationUsers = AppBase.ShellRegistry.GetValue(ResourceStrings.Get(-795839140), ResourceStrings.Get(-795845992));
        applicationLocation = AppBase.ShellRegistry.GetValue(ResourceStrings.Get(-795839140), ResourceStrings.Get(-795840939));
    }

    /// <summary>
    /// Indicates whether a scan is running
    /// </summary>
    /// <returns>true if a scan is running</returns>
    public bool IsScanning()
    {
        return Scanning;
    }

    /// <summary>
    /// Sets whether a scan is running
    /// </summary>
    /// <param name="state">state</param>
    public void SetScanning(bool state)
    {
        Scanning = state;
    }

    /// <summary>
    /// Scans all entries and reports the differences with the previous scan
    /// </summary>
    /// <returns>true if entries changed since the previous scan</returns>
    public bool RunScan()
    {
        // Only one RunScan at a time per instance; a second caller blocks here until the running
        // scan has finished and the lists are rotated.
        lock (OperationLockObjectOthers)
        {
            bool foundEntries = false;

            TaskMessage message = new TaskMessage();
            // Invoke is synchronous, so the panel has handled the start of the scan before any
            // item is queued with BeginInvoke.
            Panel.Invoke(ScanStarted, new object[] { this, message });

            Scanning = true;

            // Entries is filled from scratch on every scan; EntriesOld keeps the previous result
            // for the comparison.
            Entries.Clear();

            try
            {
                string UsesRegistry = AppBase.ShellText.ReadSetting(ResourceStrings.Get(-795837663), ResourceStrings.Get(-795845961));
                // An empty or missing setting counts the same as the matching value and turns the
                // extra search off.
                if (string.IsNullOrEmpty(UsesRegistry) || UsesRegistry.ToLower() == ResourceStrings.Get(-795840580))
                {
                    SearchAutorunEntry = false;
                }
                else
                {
                    SearchAutorunEntry = true;
                }

                QueryEntries();

                // On the first scan EntriesOld is empty, so items were already sent to the panel
                // one by one in AddEntry and no comparison is made.
                if (EntriesOld.Count > 0)
                {
                    // Compare all entries from the previous scan against all entries from this scan, pass results to the GUI
                    foundEntries = CompareEntries();
                }

                // EntriesOld is refilled with copies of the references in Entries, not the same
                // list object, because Entries.Clear on the next scan would otherwise empty it
                // too.
                EntriesOld.Clear();
                foreach (ScanResult Entry in Entries)
                {
                    EntriesOld.Add(Entry);
                }
            }
            catch
            {
                // ignored
            }

            Scanning = false;

            // ScanEnded is sent with Invoke after the adds and updates were queued with
            // BeginInvoke, so it reaches the UI thread after them.
            Panel.Invoke(ScanEnded, new object[] { this, message });

            return foundEntries;
        }
    }

    /// <summary>
    /// Invokes a WMI method on the object found for the given path
    /// </summary>
    /// <param name="oSelected">the path of the object</param>
    /// <returns>true on succes</returns>
    public bool TryInvokeOnPath(string oSelected)
    {
        bool Succeeded = false;

        try
        {
            // The WMI path is built from a format string with the name inserted; a name with
            // characters special to WMI paths changes the path.
            using (ManagementObject SelectedObject = new ManagementObject(new ManagementPath(string.Format(ResourceStrings.Get(-795845971), oSelected))))
            {
                // The method result counts as success only when its return value is zero; any
                // other code or an exception gives false.
                if (Convert.ToInt32(SelectedObject.InvokeMethod(ResourceStrings.Get(-795847346), null, null)[ResourceStrings.Get(-795845318)]) == 0)
                {
                    Succeeded = true;
                }
            }
        }
        catch
        {
            // ignored
        }

        return Succeeded;
    }

    /// <summary>
    /// Disables an entry
    /// </summary>
    /// <param name="oSelected">the entry to disable</param>
    /// <returns>true on succes</returns>
    public bool TryRemoveEntry(ScanResult oSelected)
    {
        bool Succeeded = false;

        try
        {
            // The item name is the part of the first detection string after the last separator;
            // with no separator LastIndexOf gives -1 and the whole string is used.
            string ItemName = oSelected.GetAutorunEntryDetectionMethods()[0].GetDetectionString().Substring(oSelected.GetAutorunEntryDetectionMethods()[0].GetDetectionString().LastIndexOf(ResourceStrings.Get(-795837533)) + 1);
            // If opening fails the handles are zero; the native calls then fail and the result
            // stays false.
            IntPtr ManagerHandle = OpenManagerHandle();
            IntPtr EntryHandle = OpenEntry(ItemName, ManagerHandle);

            // Only the result of clearing the flag decides success; the outcome of setting the
            // mode to Disabled is not checked.
            Succeeded = TrySetEnabled(EntryHandle, false);
            TryApplyMode(EntryHandle, ScanMode.Disabled);

            if (Succeeded)
            {
                InvokeAfterRemove(ItemName);
            }
        }
        catch
        {
            // ignored
        }

        return Succeeded;
    }

    /// <summary>
    /// Changes the start mode of an entry
    /// </summary>
    /// <param name="oSelected">the entry to change</param>
    /// <param name="mode">the new start mode</param>
    /// <returns>true on succes</returns>
    public bool TryRemoveEntryWithMode(ScanResult oSelected, ScanMode mode)
    {
        bool Succeeded = false;

        try
        {
            string ItemName = oSelected.GetAutorunEntryDetectionMethods()[0].GetDetectionString().Substring(oSelected.GetAutorunEntryDetectionMethods()[0].GetDetectionString().LastIndexOf(ResourceStrings.Get(-795837533)) + 1);

            // For AutomaticDelayed the mode is set to Automatic and the flag is set to true; the
            // mode result decides success here, unlike the other branch.
            if (mode == ScanMode.AutomaticDelayed)
            {
                IntPtr ManagerHandle = OpenManagerHandle();
                IntPtr EntryHandle = OpenEntry(ItemName, ManagerHandle);
                Succeeded = TryApplyMode(EntryHandle, ScanMode.Automatic);
                TrySetEnabled(EntryHandle, true);
            }
            else
            {
                IntPtr ManagerHandle = OpenManagerHandle();
                IntPtr EntryHandle = OpenEntry(ItemName, ManagerHandle);
                // In this branch the flag is cleared first and its result decides success; the
                // mode result is ignored.
                Succeeded = TrySetEnabled(EntryHandle, false);
                TryApplyMode(EntryHandle, mode);
            }

            if (Succeeded)
            {
                InvokeAfterModeChange(ItemName);
            }
        }
        catch
        {
            // ignored
        }

        return Succeeded;
    }

    /// <summary>
    /// Queries all entries through WMI
    /// </summary>
    private void QueryEntries()
    {
        // The searcher is only disposed when enumeration finishes without throwing.
        ManagementObjectSearcher ManagementSearcher = new ManagementObjectSearcher(new SelectQuery(ResourceStrings.Get(-795847311)));

        foreach (ManagementObject ManagementSearcherObject in ManagementSearcher.Get())
        {
            AddEntry(ManagementSearcherObject);
        }

        ManagementSearcher.Dispose();
    }

    /// <summary>
    /// Adds an item to the entries list
    /// </summary>
    /// <param name="wmiObject">the ManagementObject object to get data from</param>
    private void AddEntry(ManagementObject wmiObject)
    {
        try
        {
            string ItemFile, RelativePath, ItemDescription, ItemPath;
            RegistryValue registryValue;
            string StartProduct;
            string ItemValue = string.Empty;
            string StartMode, registryPath, extraStartValue;
            string ItemFilePath = string.Empty;
            ItemFile = string.Empty;
            bool IsRemovable;
            List<string> PathParts;
            ScanResult item;
            List<RegistryValue> RegistryValues;
            string ItemExtension;
            TaskMessage message;
            string RegistrySource = string.Empty;
            ItemDescription = string.Empty;
            ItemPath = string.Empty;
            RelativePath = string.Empty;
            IsRemovable = true;
            RegistryValues = new List<RegistryValue>();

            // The name value is read outside the inner try blocks, so a missing property ends this
            // entry through the outer catch.
            ItemValue = wmiObject.GetPropertyValue(ResourceStrings.Get(-795847393)).ToString();

            // Parse the start mode
            try
            {
                StartMode = wmiObject.GetPropertyValue(ResourceStrings.Get(-795847423)).ToString();
                if (!string.IsNullOrEmpty(StartMode))
                {
                    // The checks are not exclusive; when none match, RelativePath stays empty and
                    // the entry stays removable.
                    if (StartMode.ToLower() == ResourceStrings.Get(-795840939))
                    {
                        RelativePath = applicationLocation;
                        IsRemovable = false;
                    }
                    if (StartMode.ToLower() == ResourceStrings.Get(-795847375))
                    {
                        RelativePath = startupLocation;
                    }
                    if (StartMode.ToLower() == ResourceStrings.Get(-795847386))
                    {
                        RelativePath = startupLocationUsers;
                    }
                }
                else
                {
                    // An empty value is treated like the application location and marks the entry
                    // as not removable.
                    RelativePath = applicationLocation;
                    IsRemovable = false;
                }
            }
            catch
            {
                // ignored
            }

            // Parse Description
            try
            {
                ItemDescription = wmiObject.GetPropertyValue(ResourceStrings.Get(-795845140)).ToString();
            }
            catch
            {
                // ignored
            }

            // Get Registry data
            try
            {
                StartProduct = wmiObject.GetPropertyValue(ResourceStrings.Get(-795844327)).ToString();

                registryPath = string.Empty;
                extraStartValue = string.Empty;

                registryValue = new RegistryValue();
                registryValue.AddProperty(RegistryValue.ValueKind.Key);
                registryValue.AddProperty(ResourceStrings.Get(-795847383) + StartProduct);
                registryValue.AddProperty(RegistryAccess.RegistryHive.HKEY_LOCAL_MACHINE);

                // On a 64-bit system the 64-bit registry view is read, otherwise the 32-bit one;
                // the view is also recorded in registryValue.
                if (Environment.Is64BitOperatingSystem)
                {
                    registryPath = (string)OwnRegistryFunctions.GetRegistryValue(RegistryAccess.RegistryHive.HKEY_LOCAL_MACHINE, ResourceStrings.Get(-795847383) + StartProduct + ResourceStrings.Get(-795847184), ResourceStrings.Get(-795847186), RegistryAccess.RegistryView.Registry64);

                    registryValue.AddProperty(RegistryAccess.RegistryView.Registry64);

                    // The extra start value is only read for entries in startupLocation, so only
                    // those can be moved to startupLocationComplete below.
                    if (RelativePath == startupLocation)
                    {
                        extraStartValue = Convert.ToString(OwnRegistryFunctions.GetRegistryValue(RegistryAccess.RegistryHive.HKEY_LOCAL_MACHINE, ResourceStrings.Get(-795847383) + StartProduct, ResourceStrings.Get(-795847267), RegistryAccess.RegistryView.Registry64));
                    }
                }
                else
                {
                    registryPath = (string)OwnRegistryFunctions.GetRegistryValue(RegistryAccess.RegistryHive.HKEY_LOCAL_MACHINE, ResourceStrings.Get(-795847383) + StartProduct + ResourceStrings.Get(-795847184), ResourceStrings.Get(-795847186), RegistryAccess.RegistryView.Registry32);

                    if (RelativePath == startupLocation)
                    {
                        extraStartValue = Convert.ToString(OwnRegistryFunctions.GetRegistryValue(RegistryAccess.RegistryHive.HKEY_LOCAL_MACHINE, ResourceStrings.Get(-795847383) + StartProduct, ResourceStrings.Get(-795847267), RegistryAccess.RegistryView.Registry32));
                    }

                    registryValue.AddProperty(RegistryAccess.RegistryView.Registry32);
                }

                // A path from the registry takes priority; only when it is empty is the WMI
                // property used.
                if (!string.IsNullOrEmpty(registryPath))
                {
                    ItemPath = registryPath;
                }
                else
                {
                    ItemPath = wmiObject.GetPropertyValue(ResourceStrings.Get(-795847242)).ToString();
                }

                if (!string.IsNullOrEmpty(extraStartValue) && extraStartValue == ResourceStrings.Get(-795838274))
                {
                    RelativePath = startupLocationComplete;
                }

                // registryValue is only added if all reads above succeeded; a failure leaves
                // RegistryValues empty.
                RegistryValues.Add(registryValue);
            }
            catch
            {
                // ignored
            }

            ItemFile = ItemPath;
            // When the path splits into parts, the last part is used as the file; otherwise the
            // whole path is kept.
            PathParts = FileHelper.GetFileInformationFromString(ItemPath, false);
            if (PathParts.Count > 0)
            {
                ItemFile = PathParts[PathParts.Count - 1];
            }

            ItemExtension = NameHelper.GetFileExtensionString(ItemFile);
            if (!string.IsNullOrEmpty(ItemExtension))
            {
                ItemFilePath = ItemExtension;
            }

            // With the extra search off, matching entries whose file or path lies under the
            // Windows folder are skipped and never reported.
            if (!SearchAutorunEntry && ItemFilePath.ToLower().StartsWith(ResourceStrings.Get(-795847257)) && !string.IsNullOrEmpty(ItemFile))
            {
                if (ItemFile.ToLower().Contains(Environment.GetFolderPath(Environment.SpecialFolder.Windows).ToLower())
                    || ItemPath.ToLower().Contains(Environment.GetFolderPath(Environment.SpecialFolder.Windows).ToLower()))
                {
                    return;
                }
            }

            // The description is replaced by the file name when it is empty or is contained in the
            // name value.
            if (string.IsNullOrEmpty(ItemDescription) || (!string.IsNullOrEmpty(ItemDescription) && ItemValue.ToLower().Contains(ItemDescription.ToLower()) && !string.IsNullOrEmpty(ItemFile)))
            {
                ItemDescription = NameHelper.GetFileNameFromString(ItemFile);
            }

            item = new ScanResult(ItemValue, ItemFilePath, ItemFile, RegistrySource, ItemDescription, ItemPath, RelativePath, IsRemovable, RegistryValues);

            // Duplicates are found with List.Contains, so they depend on how ScanResult defines
            // equality.
            if (!AutorunEntryAlreadyReported(item) && !string.IsNullOrEmpty(ItemValue))
            {
                lock (LockReadingProgress)
                {
                    Entries.Add(item);
                }

                // Add to the gui
                if (EntriesOld.Count == 0)
                {
                    message = new TaskMessage();
                    message.StoreHashData(item);
                    Panel.BeginInvoke(AddItem, new object[] { this, message });
                }
            }
        }
        catch
        {
            // ignored
        }
    }

    /// <summary>
    /// True or false, depending is the entry has already been reported
    /// </summary>
    /// <param name="oEntry">the entry to check</param>
    /// <returns>true if already reported</returns>
    private bool AutorunEntryAlreadyReported(ScanResult oEntry)
    {
        return Entries.Contains(oEntry);
    }

    /// <summary>
    /// Compares the entries of this scan with those of the previous scan and passes the results to the GUI
    /// </summary>
    private bool CompareEntries()
    {
        int I;
        bool EntriesChanged = false;

        if (EntriesOld.Count > 0)
        {
            List<ScanResult> AppearedEntries = new List<ScanResult>();
            List<ScanResult> GoneEntries = new List<ScanResult>();

            // AppearedEntries holds entries new in this scan and GoneEntries those gone since the last
            // one.
            foreach (ScanResult NewEntry in Entries)
            {
                if (!EntriesOld.Contains(NewEntry))
                {
                    AppearedEntries.Add(NewEntry);
                }
            }

            foreach (ScanResult OldEntry in EntriesOld)
            {
                if (!Entries.Contains(OldEntry))
                {
                    GoneEntries.Add(OldEntry);
                }
            }

            List<ScanResult> ChangedEntries = new List<ScanResult>();
            List<ScanResult> AddedEntries = new List<ScanResult>();
            List<ScanResult> RemovedEntries = new List<ScanResult>();

            List<string> FullPaths = new List<string>();

            // An entry that is new by equality but has the same first detection string as a gone
            // entry counts as changed; its previous full path is kept in FullPaths at the same
            // index as in ChangedEntries.
            foreach (ScanResult appeared in AppearedEntries)
            {
                bool HasMatch = false;
                foreach (ScanResult gone in GoneEntries)
                {
                    if (appeared.GetAutorunEntryDetectionMethods()[0].GetDetectionString() == gone.GetAutorunEntryDetectionMethods()[0].GetDetectionString())
                    {
                        FullPaths.Add(gone.GetPropertyItemFullPath());
                        HasMatch = true;
                        break;
                    }
                }
                if (HasMatch)
                {
                    ChangedEntries.Add(appeared);
                }
                else
                {
                    AddedEntries.Add(appeared);
                }
            }

            // A gone entry without a new entry of the same detection string is reported as
            // removed.
            foreach (ScanResult gone in GoneEntries)
            {
                bool HasMatch = false;
                foreach (ScanResult appeared in AppearedEntries)
                {
                    if (appeared.GetAutorunEntryDetectionMethods()[0].GetDetectionString() == gone.GetAutorunEntryDetectionMethods()[0].GetDetectionString())
                    {
                        HasMatch = true;
                        break;
                    }
                }
                if (!HasMatch)
                {
                    RemovedEntries.Add(gone);
                }
            }

            for (I = 0; I < ChangedEntries.Count; I++)
            {
                ScanResult tempItem = ChangedEntries[I];

                TaskMessage message = new TaskMessage();
                message.StoreHashData(tempItem);
                message.StoreHashData(FullPaths[I]);
                Panel.BeginInvoke(UpdateItem, new object[] { this, message });

                EntriesChanged = true;
            }

            foreach (ScanResult oReported in AddedEntries)//notify new ones
            {
                TaskMessage message = new TaskMessage();
                message.StoreHashData(oReported);
                Panel.BeginInvoke(AddItem, new object[] { this, message });

                EntriesChanged = true;
            }

            foreach (ScanResult oReported in RemovedEntries)//notify ghost ones
            {
                // The removed entry is passed alone, not with sender and message as in the other
                // calls.
                Panel.BeginInvoke(RemoveItem, new object[] { oReported });
                EntriesChanged = true;
            }
        }
        return EntriesChanged;
    }

    /// <summary>
    /// Invokes a WMI method on the object with the given name after its start mode was changed
    /// </summary>
    /// <param name="fileName">the name of the object</param>
    private void InvokeAfterModeChange(string fileName)
    {
        try
        {
            using (ManagementObject ManagementObject = new ManagementObject(new ManagementPath(string.Format(ResourceStrings.Get(-795845971), fileName))))
            {
                ManagementObject.InvokeMethod(ResourceStrings.Get(-795847594), null, null);
            }
        }
        catch
        {
            // ignored
        }
    }

    /// <summary>
    /// Invokes a WMI method on the object with the given name after it was disabled
    /// </summary>
    /// <param name="fileName">the name of the object</param>
    private void InvokeAfterRemove(string fileName)
    {
        try
        {
            using (ManagementObject ManagementObject = new ManagementObject(new ManagementPath(string.Format(ResourceStrings.Get(-795845971), fileName))))
            {
                ManagementObject.InvokeMethod(ResourceStrings.Get(-795847613), null, null);
            }
        }
        catch
        {
            // ignored
        }
    }

    /// <summary>
    /// Opens the entry with the given name
    /// </summary>
    /// <param name="fileName">the name of the entry</param>
    /// <param name="managerHandle">the handle returned by OpenManagerHandle</param>
    /// <returns>the handle of the entry, or zero on failure</returns>
    public static IntPtr OpenEntry(string fileName, IntPtr managerHandle)
    {
        try
        {
            // The handle is opened with both query and change access, since both the flag and the
            // mode are written through it.
            return NativeMethods.Call(managerHandle, fileName, NativeMethods.QueryAccess | NativeMethods.ChangeAccess);
        }
        catch
        {
            // ignored
        }

        return IntPtr.Zero;
    }

    /// <summary>
    /// Opens the manager handle
    /// </summary>
    /// <returns>the handle, or zero on failure</returns>
    public static IntPtr OpenManagerHandle()
    {
        try
        {
            return NativeMethods.Call((string)null, (string)null, NativeMethods.ManagerAccess);
        }
        catch
        {
            // ignored
        }

        return IntPtr.Zero;
    }

    /// <summary>
    /// Sets the start mode of an entry
    /// </summary>
    /// <param name="handle">the handle of the entry</param>
    /// <param name="mode">the start mode</param>
    /// <returns>true on succes</returns>
    public static bool TryApplyMode(IntPtr handle, ScanMode mode)
    {
        try
        {
            return NativeMethods.Call(handle, NativeMethods.NoChange, (uint)mode, NativeMethods.NoChange, (string)null, (string)null, IntPtr.Zero, (char[])null, (string)null, (string)null, (string)null);
        }
        catch
        {
            // ignored
        }

        return false;
    }

    /// <summary>
    /// Sets the flag of an entry
    /// </summary>
    /// <param name="handle">the handle of the entry</param>
    /// <param name="enabled">the new value of the flag</param>
    /// <returns>true on succes</returns>
    public static bool TrySetEnabled(IntPtr handle, bool enabled)
    {
        try
        {
            NativeFlag Flag = default(NativeFlag);
            Flag.Enabled = enabled;
            // The unmanaged buffer is freed only when the native call returns; an exception before
            // that skips FreeHGlobal.
            IntPtr FlagPointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NativeFlag)));
            Marshal.StructureToPtr(Flag, FlagPointer, true);
            bool result = NativeMethods.Call(handle, NativeMethods.DelayedStartInfo, FlagPointer);
            Marshal.FreeHGlobal(FlagPointer);
            return result;
        }
        catch
        {
            // ignored
        }

        return false;
    }

    /// <summary>
    /// Releases the lists of entries
    /// </summary>
    public void ReleaseLists()
    {
        // After this call the static lists are null and a following scan throws inside its try, so
        // it reports no entries.
        Entries = null;
        EntriesOld = null;
    }
}
