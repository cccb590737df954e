/*
 * Lists the tasks registered with the Windows Task Scheduler as ScanResult entries for a
 * BrowserPanel, and lets the caller delete, enable or disable them. RunScan walks the scheduler's
 * folders depth first, and getTaskDefinition turns each task into a ScanResult, using
 * retrieveReferenceScheduledTask for the program path and retrieveExecutionTimeScheduledTask for a
 * localized schedule text. The first scan sends each result to the panel as it is found. Each
 * later scan compares its results with the saved snapshot in searchDeletedScheduledTasks and sends
 * only additions, replacements and removals. The two result lists are static and shared by all
 * instances, and a lock keeps scans from overlapping. The constructor also starts a background
 * thread that walks the folder tree under the root path.
 */
using System;
using System.IO;
using System.Threading;
using System.Management;
using System.Collections.Generic;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;

public sealed class TaskScanner
{

    /// <summary>
    /// Receives every notification: the scanner passes one of the delegate fields below to the
    /// panel's Invoke or BeginInvoke.
    /// </summary>
    private BrowserPanel browserPanel;

    /// <summary>
    /// Bound to panel.AddItem in the constructor and invoked once at the start of each RunScan,
    /// with the scanner and an empty TaskMessage.
    /// </summary>
    private BrowserPanel.AddItemHandler scan_started;

    /// <summary>
    /// Bound to panel.UpdateItem and sent with a message holding one ScanResult. It is used for
    /// every task found during a first scan, and on later scans for tasks that appeared with no
    /// vanished task sharing their possible path.
    /// </summary>
    private BrowserPanel.UpdateItemHandler taskAddTaskToList;

    /// <summary>
    /// Bound to panel.RemoveItem. It is used when a newly seen task shares its possible path with
    /// one that vanished, and its message carries the new ScanResult followed by the old task's
    /// name.
    /// </summary>
    private BrowserPanel.RemoveItemHandler task_replaced;

    /// <summary>
    /// Bound to the same panel.RemoveItem, but it is invoked with only the vanished ScanResult as
    /// its argument.
    /// </summary>
    private BrowserPanel.DeleteItemHandler task_deleted;

    /// <summary>
    /// Bound to panel.CompleteScan. It is invoked at the end of every RunScan, after is_scanning is
    /// cleared, including scans whose body threw.
    /// </summary>
    private BrowserPanel.ScanCompletedHandler scan_completed;

    /// <summary>
    /// Results of the scan in progress. The field is static, so all instances share it, and every
    /// constructor call replaces it with a new empty list.
    /// </summary>
    private static List<ScanResult> lstCommonStartupPrograms;

    /// <summary>
    /// Snapshot of the previous scan's results, which the next scan compares against to find
    /// changes. While it is empty, getTaskDefinition sends each result to the panel straight away
    /// instead.
    /// </summary>
    private static List<ScanResult> lstStartupProgramsTemp;

    /// <summary>
    /// Set and cleared by RunScan itself and readable through IsScanning. SetScanning can overwrite
    /// it from outside, and no lock guards it.
    /// </summary>
    private bool is_scanning;

    /// <summary>
    /// Used only by retrieveReferenceScheduledTask, to resolve COM-handler actions to a file path.
    /// </summary>
    private RegistryAccess registry;

    /// <summary>
    /// Held for the whole of RunScan, so a second caller waits until the first scan has finished
    /// with the shared lists.
    /// </summary>
    private readonly object lock_search_executiontasks;

    /// <summary>
    /// Taken only around the add to lstCommonStartupPrograms in getTaskDefinition.
    /// </summary>
    private readonly object lock_processinvoker_executiontasks;

    /// <summary>
    /// Root prefix set once in the constructor. getTaskDefinition prepends it to each task's
    /// scheduler path to form the ScanResult path, and RemoveTask, DisableTask and EnableTask strip
    /// it again to get the scheduler path back.
    /// </summary>
    private string systempath;

    /// <summary>
    /// Set from the OS version text in the constructor. It picks the root folder, turns off the
    /// folder skip in searchScheduledTasks, and changes which file RemoveTask deletes.
    /// </summary>
    private bool is_windows_Xp;

    /// <summary>
    /// Refreshed from settings at the start of each RunScan. When it is false on a non-XP system,
    /// one folder, matched by name, is skipped together with everything below it.
    /// </summary>
    private bool bisValidatableExternalPath;

    /// <summary>
    /// Refreshed at the start of each RunScan. When true, results are named by the task's full
    /// scheduler path instead of its bare name, so tasks with the same name in different folders
    /// stay distinct.
    /// </summary>
    private bool bisPossibleSearchInLostPrograms;

    /// <summary>
    /// Returned as the whole schedule text whenever a task has more than one trigger.
    /// </summary>
    private string aa_taskincludemultiexecutions;

    /// <summary>
    /// The trigger labels are read from settings in the constructor. The event-style ones, such as
    /// this one, are used as they are, with no formatting.
    /// </summary>
    private string aa_taskregisteronuserlogon;

    private string aa_taskregisteronstartupsystem;

    private string aa_taskregisteronevent;

    private string aa_taskregisteronstartupwindows;

    private string aa_taskregisteronsystemidle;

    private string aa_taskregisteronsessionchange;

    /// <summary>
    /// Format string: {0} receives the start boundary's short time.
    /// </summary>
    private string aa_taskregistereveryday;

    /// <summary>
    /// Format string: {0} receives the start time and {1} the day interval as text.
    /// </summary>
    private string aa_taskregistereveryxday;

    /// <summary>
    /// Format string: {0} receives the start time and {1} the joined day labels.
    /// </summary>
    private string aa_taskregistereveryweek;

    /// <summary>
    /// Format string: {0} start time, {1} joined day labels, {2} week interval.
    /// </summary>
    private string aa_taskregistereveryxweek;

    /// <summary>
    /// Format string: {0} receives the short time and {1} the short date of the trigger's start
    /// boundary.
    /// </summary>
    private string aa_taskregisteronspecifyonedatetime;

    /// <summary>
    /// Format string: {0} start time, {1} joined days of the month.
    /// </summary>
    private string aa_taskregistereverymonthindays;

    /// <summary>
    /// Format string: {0} start time, {1} joined days of the month, {2} joined month labels.
    /// </summary>
    private string aa_taskregistereverymonthindaysandmonths;

    /// <summary>
    /// Format string: {0} joined week labels, {1} joined day labels, {2} joined month labels. The
    /// start time is not passed to it.
    /// </summary>
    private string aa_taskregistereveryxweekdayinmonthwithmonths;

    /// <summary>
    /// Format string: {0} joined week labels, {1} joined day labels, with no start time.
    /// </summary>
    private string aa_taskregistereveryxweekdayinmonth;

    /// <summary>
    /// Day and month names are lowercased as they load, so every joined list built from them is
    /// lowercase.
    /// </summary>
    private string aa_monday;

    private string aa_tuesday;

    private string aa_wednesday;

    private string aa_thursday;

    private string aa_friday;

    private string aa_saturday;

    private string aa_sunday;

    private string aa_january;

    private string aa_february;

    private string aa_march;

    private string aa_april;

    private string aa_may;

    private string aa_june;

    private string aa_july;

    private string aa_august;

    private string aa_september;

    private string aa_october;

    private string aa_november;

    private string aa_december;

    /// <summary>
    /// Week-of-month labels for MonthlyDOW triggers, added in this order: first to fourth week,
    /// then the last week.
    /// </summary>
    private string aa_oneweek;

    private string aa_twoweek;

    private string aa_threeweek;

    private string aa_fourweek;

    private string aa_lastweek;


    /// <summary>
    /// Binds the panel's handlers, replaces the shared lists, picks the root folder, starts the
    /// background folder walk and loads the display labels. The walk thread reads only systempath,
    /// which is why it is started after systempath has been assigned and why the labels can load
    /// while it runs.
    /// </summary>
    public TaskScanner(ref BrowserPanel panel)

    {
        browserPanel = panel;
        scan_started = new BrowserPanel.AddItemHandler(panel.AddItem);
        // The delegates are built once here, and the later BeginInvoke calls reuse them instead of
        // creating a new delegate each time.
        taskAddTaskToList = new BrowserPanel.UpdateItemHandler(panel.UpdateItem);
        task_replaced = new BrowserPanel.RemoveItemHandler(panel.RemoveItem);
        // Shares the RemoveItem method with task_replaced but through a different delegate
        // type. The removal path passes one argument, while the replacement path passes the sender
        // and a message.
        task_deleted = new BrowserPanel.DeleteItemHandler(panel.RemoveItem);
        scan_completed = new BrowserPanel.ScanCompletedHandler(panel.CompleteScan);
        is_scanning = false;
        // Both lists are static. Constructing any TaskScanner throws away the results and the
        // snapshot of every other instance, so the next RunScan on any of them behaves like a
        // first scan.
        lstCommonStartupPrograms = new List<ScanResult>();
        lstStartupProgramsTemp = new List<ScanResult>();
        registry = new RegistryAccess();
        lock_search_executiontasks = new object();
        lock_processinvoker_executiontasks = new object();
        // The lowercased OS version text is checked for one token. A match selects XP mode with
        // the Windows folder as the root; otherwise the System folder is used. Both roots get the
        // same suffix appended.
        if ((StringHelper.GetOsVersion().ToLower().Contains(ResourceStrings.GetString(-795843146))))
        {
            is_windows_Xp = true;
            systempath = (Environment.GetFolderPath(Environment.SpecialFolder.Windows) + ResourceStrings.GetString(-795848806));
        }
        else
        {
            is_windows_Xp = false;
            systempath = (Environment.GetFolderPath(Environment.SpecialFolder.System) + ResourceStrings.GetString(-795848806));
        }
        (new Thread(new ThreadStart(threadPreSearch))
        {
            IsBackground = true,
            Priority = ThreadPriority.Highest
        }).Start();
        // Every trigger label comes from one settings section. The day, month and week names below
        // come from a second section and are lowercased as they load.
        aa_taskincludemultiexecutions = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795837663), ResourceStrings.GetString(-795848819));
        aa_taskregisteronuserlogon = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795837663), ResourceStrings.GetString(-795848784));
        aa_taskregisteronstartupsystem = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795837663), ResourceStrings.GetString(-795848797));
        aa_taskregisteronevent = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795837663), ResourceStrings.GetString(-795849130));
        aa_taskregisteronstartupwindows = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795837663), ResourceStrings.GetString(-795849127));
        aa_taskregisteronsystemidle = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795837663), ResourceStrings.GetString(-795849140));
        aa_taskregisteronsessionchange = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795837663), ResourceStrings.GetString(-795849089));
        aa_taskregistereveryday = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795837663), ResourceStrings.GetString(-795849118));
        aa_taskregistereveryxday = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795837663), ResourceStrings.GetString(-795849195));
        aa_taskregistereveryweek = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795837663), ResourceStrings.GetString(-795849192));
        aa_taskregistereveryxweek = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795837663), ResourceStrings.GetString(-795849206));
        aa_taskregisteronspecifyonedatetime = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795837663), ResourceStrings.GetString(-795849156));
        aa_taskregistereverymonthindays = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795837663), ResourceStrings.GetString(-795849170));
        aa_taskregistereverymonthindaysandmonths = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795837663), ResourceStrings.GetString(-795849008));
        aa_taskregistereveryxweekdayinmonthwithmonths = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795837663), ResourceStrings.GetString(-795849022));
        aa_taskregistereveryxweekdayinmonth = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795837663), ResourceStrings.GetString(-795848972));
        // Day names are matched in retrieveExecutionTimeScheduledTask in the fixed order Monday to
        // Sunday, whatever order the trigger stores them in.
        aa_monday = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795849065)).ToLower();
        aa_tuesday = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795849060)).ToLower();
        aa_wednesday = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795849087)).ToLower();
        aa_thursday = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795849034)).ToLower();
        aa_friday = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795849029)).ToLower();
        aa_saturday = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795849056)).ToLower();
        aa_sunday = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795850411)).ToLower();
        // Month names are appended in calendar order, from January to December.
        aa_january = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795850406)).ToLower();
        aa_february = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795850417)).ToLower();
        aa_march = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795850380)).ToLower();
        aa_april = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795850375)).ToLower();
        aa_may = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795850386)).ToLower();
        aa_june = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795850477)).ToLower();
        aa_july = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795850472)).ToLower();
        aa_august = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795850483)).ToLower();
        aa_september = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795850446)).ToLower();
        aa_october = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795850457)).ToLower();
        aa_november = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795850453)).ToLower();
        aa_december = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795850273)).ToLower();
        // Used only for MonthlyDOW triggers. When the trigger carries the shared all-weeks token,
        // all five week labels are joined in this order.
        aa_oneweek = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795850301)).ToLower();
        aa_twoweek = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795850296)).ToLower();
        aa_threeweek = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795850243)).ToLower();
        aa_fourweek = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795850270)).ToLower();
        aa_lastweek = AppBase.ShellRegistry.GetValue(ResourceStrings.GetString(-795848986), ResourceStrings.GetString(-795850345)).ToLower();
    }

    /// <summary>
    /// Reports the flag that RunScan sets for the length of a scan, or whatever SetScanning last
    /// stored.
    /// </summary>
    public bool IsScanning()

    {
        return is_scanning;
    }

    /// <summary>
    /// Overwrites the scan flag directly. RunScan still sets and clears it itself, so a value
    /// stored during a scan lasts only until that scan ends.
    /// </summary>
    public void SetScanning(bool status)
    {
        is_scanning = status;
    }

    /// <summary>
    /// Returns the root prefix that the constructor built and that is prepended to every ScanResult
    /// path.
    /// </summary>
    public string GetRootPath()

    {
        return systempath;
    }

    /// <summary>
    /// Runs one full scan and returns true only when, compared with the previous scan, at least one
    /// task was added, replaced or removed. A first scan returns false because nothing is compared,
    /// though every result is still streamed to the panel. The panel's completion handler is called
    /// even when the scan fails part way.
    /// </summary>
    public bool RunScan()

    {
        // Serializes scans. The lists are static, so two instances scanning at once also meet on
        // this lock only if they share it, which they don't, because each instance owns its own
        // lock object.
        lock (lock_search_executiontasks)

        {

            bool bchanged = false;

            // The same empty message is passed to both the start and the completion handler.
            TaskMessage message = new TaskMessage();
            browserPanel.Invoke(scan_started, this, message);

            // Cleared before the scan, so each scan starts from an empty result list and the
            // snapshot in lstStartupProgramsTemp is what it gets compared with.
            is_scanning = true;
            lstCommonStartupPrograms.Clear();

            try
            {
                // A setting that is empty, or equal in lowercase to one fixed value, turns the
                // flag off, and any other text turns it on. For example, a missing setting gives
                // false.
                string externalPathSetting = AppBase.ShellText.GetValue(ResourceStrings.GetString(-795837663), ResourceStrings.GetString(-795850340));
                if (string.IsNullOrEmpty(externalPathSetting) || externalPathSetting.ToLower() == ResourceStrings.GetString(-795840580))
                {
                    bisValidatableExternalPath = false;
                }
                else
                {
                    bisValidatableExternalPath = true;
                }

                // The same empty-or-fixed-value rule decides whether results are named by full
                // task path.
                string lostProgramsSetting = AppBase.ShellText.GetValue(ResourceStrings.GetString(-795837663), ResourceStrings.GetString(-795850315));
                if (string.IsNullOrEmpty(lostProgramsSetting) || lostProgramsSetting.ToLower() == ResourceStrings.GetString(-795840580))
                {
                    bisPossibleSearchInLostPrograms = false;
                }
                else
                {
                    bisPossibleSearchInLostPrograms = true;
                }

                // The TaskService is disposed once the walk ends. Every ScanResult holds only
                // strings and flags copied out of the tasks, not the Task objects.
                using (TaskService ts = new TaskService())

                {

                    TaskFolder tsfolder = ts.RootFolder;
                    searchScheduledTasks(tsfolder);
                }

                // There is nothing to compare on the first scan, or after a scan that found no
                // tasks, so the diff is skipped and bchanged stays false.
                if (lstStartupProgramsTemp.Count > 0)
                {
                    bchanged = searchDeletedScheduledTasks();
                }

                // The new results become the snapshot for the next scan. If any step above throws,
                // these lines are skipped and the old snapshot stays, so the next scan compares
                // against the older results again.
                lstStartupProgramsTemp.Clear();

                foreach (ScanResult startupProgram in lstCommonStartupPrograms)
                {
                    lstStartupProgramsTemp.Add(startupProgram);
                }
            }
            catch
            {
            }

            // Reached both after success and after a swallowed exception, so the panel always sees
            // the scan finish once it has seen it start.
            is_scanning = false;
            browserPanel.Invoke(scan_completed, this, message);

            return bchanged;
        }
    }

    /// <summary>
    /// Deletes the scheduled task and then a file tied to it, returning the file deletion's result.
    /// startuppath is expected in the form getTaskDefinition builds, systempath followed by the
    /// task's scheduler path. Errors from the scheduler are not caught here and reach the caller.
    /// </summary>
    public bool RemoveTask(string startuppath)

    {
        // Strips the root prefix plus one separator token to recover the task name as the root
        // folder sees it.
        string taskPath = startuppath.Replace(systempath + ResourceStrings.GetString(-795837533), string.Empty);

        using (TaskService ts = new TaskService())
        {
            // The second argument asks the library to raise an error when no task has that name,
            // in which case no file is deleted.
            ts.RootFolder.DeleteTask(taskPath, true);

        }

        // In XP mode the deleted file is startuppath with a fixed extension appended. Otherwise it
        // is startuppath itself.
        if (is_windows_Xp)
        {
            return ProgramLauncher.DeleteFile(string.Concat(startuppath, ResourceStrings.GetString(-795850335)), false, false, false, null);

        }

        return ProgramLauncher.DeleteFile(startuppath, false, false, false, null);
    }

    /// <summary>
    /// Disables the named task and returns true only if it was enabled before. A missing task, a
    /// task that is already disabled, or any error returns false, with no exception reaching the
    /// caller.
    /// </summary>
    public bool DisableTask(string taskname)

    {

        bool bchanged = false;
        try
        {

            using (TaskService ts = new TaskService())
            {

                // The root prefix is removed with StringHelper.ReplaceToken to recover the
                // scheduler path. RemoveTask strips the prefix plus a separator instead.
                Task task = ts.GetTask(StringHelper.ReplaceToken(taskname, systempath, string.Empty));
                if (task != null && task.Enabled)
                {

                    task.Enabled = false;
                    bchanged = true;
                }
            }

        }
        catch
        {
        }

        return bchanged;
    }

    /// <summary>
    /// Mirror of DisableTask: returns true only if the task existed and was disabled before. Every
    /// error is swallowed and reported as false.
    /// </summary>
    public bool EnableTask(string taskname)

    {

        bool bchanged = false;
        try
        {

            using (TaskService ts = new TaskService())
            {

                Task task = ts.GetTask(StringHelper.ReplaceToken(taskname, systempath, string.Empty));
                if (task != null && !task.Enabled)
                {

                    task.Enabled = true;
                    bchanged = true;
                }
            }

        }
        catch
        {
        }

        return bchanged;
    }
    /// <summary>
    /// Depth first: a folder's own tasks are read before its subfolders are visited, so parent
    /// tasks come before child tasks in the result list and in the first-scan stream.
    /// </summary>
    private void searchScheduledTasks(TaskFolder tsfolder)

    {

        try
        {

            // The skip applies only outside XP mode and only while the external-path setting is
            // off. A skipped folder's tasks and subfolders are never read.
            if (!is_windows_Xp && !bisValidatableExternalPath)
            {
                // The folder's ToString text is lowercased and compared with one fixed name, so
                // the check compares whole names, not prefixes.
                if (tsfolder.ToString().ToLower() == ResourceStrings.GetString(-795850666))
                {
                    return;
                }
            }

            getInstalledTasksInFolder(tsfolder);

            TaskFolderCollection tsfoldercollection = tsfolder.SubFolders;

            // A failure while enumerating subfolders stops the remaining siblings at this level,
            // but tasks already read from this folder stay in the results.
            if (tsfoldercollection.Count > 0)
            {
                try
                {
                    foreach (TaskFolder tsfoldersub in tsfoldercollection)
                    {
                        searchScheduledTasks(tsfoldersub);
                    }
                }
                catch
                {
                }
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Hands each task in the folder to getTaskDefinition. That method catches its own errors, so
    /// an exception here ends the rest of this folder's enumeration but not the wider walk.
    /// </summary>
    private void getInstalledTasksInFolder(TaskFolder tsfolder)

    {

        try
        {

            foreach (Task task in tsfolder.Tasks)
            {

                getTaskDefinition(task);
            }

        }
        catch
        {
        }
    }
    /// <summary>
    /// Works out the program behind a task from its first action only, and returns an empty string
    /// when there is no action, the action is neither a COM handler nor an executable, or anything
    /// throws. For an executable action the action's text is returned unchanged.
    /// </summary>
    private string retrieveReferenceScheduledTask(ref Task task)

    {

        string target_path = string.Empty;

        try
        {

            if (task.Definition.Actions.Count > 0)
            {

                // Any further actions are ignored. A task that runs three programs is listed under
                // the first one.
                Microsoft.Win32.TaskScheduler.Action taskaction = task.Definition.Actions[0];

                if (taskaction.ActionType == TaskActionType.ComHandler)
                {

                    string taskactioncomhandler = ((ComHandlerAction)taskaction).ClassId.ToString();
                    // If the class id text already contains the marker token, no registry lookup
                    // happens and the result stays empty. Otherwise the id is wrapped between the
                    // marker and a closing token to form the key name.
                    if (!string.IsNullOrEmpty(taskactioncomhandler) && !taskactioncomhandler.Contains(ResourceStrings.GetString(-795850675)))
                    {

                        taskactioncomhandler = ResourceStrings.GetString(-795850675) + taskactioncomhandler + ResourceStrings.GetString(-795842330);

                        // On a 64-bit OS the 64-bit registry view is tried first and the 32-bit
                        // view is the fallback. On a 32-bit OS only the 32-bit view is read. The
                        // same order is repeated for each of the three lookups below.
                        if (Environment.Is64BitOperatingSystem)

                        {

                            // First attempt: the default (empty-name) value under a subkey of the
                            // class key.
                            target_path = (string)registry.GetValue(RegistryAccess.RegistryHive.HKEY_CLASSES_ROOT, ResourceStrings.GetString(-795850635) + taskactioncomhandler + ResourceStrings.GetString(-795850632), string.Empty, RegistryAccess.RegistryView.REGSAM_WOW6432KEY64);

                        }

                        if (string.IsNullOrEmpty(target_path))

                        {

                            target_path = (string)registry.GetValue(RegistryAccess.RegistryHive.HKEY_CLASSES_ROOT, ResourceStrings.GetString(-795850635) + taskactioncomhandler + ResourceStrings.GetString(-795850632), string.Empty, RegistryAccess.RegistryView.REGSAM_WOW6432KEY32);

                        }

                        // Fallback chain: read a named value from the class key to get a second
                        // key name, then read a named value under a second root to get a machine
                        // key name, then read the path from a named value under
                        // HKEY_LOCAL_MACHINE. Each step runs only if the previous one produced
                        // text.
                        if (string.IsNullOrEmpty(target_path))

                        {

                            string secondKeyName = string.Empty;

                            if (Environment.Is64BitOperatingSystem)

                            {

                                secondKeyName = (string)registry.GetValue(RegistryAccess.RegistryHive.HKEY_CLASSES_ROOT, ResourceStrings.GetString(-795850635) + taskactioncomhandler, ResourceStrings.GetString(-795850734), RegistryAccess.RegistryView.REGSAM_WOW6432KEY64);

                            }

                            if (string.IsNullOrEmpty(secondKeyName))

                            {

                                secondKeyName = (string)registry.GetValue(RegistryAccess.RegistryHive.HKEY_CLASSES_ROOT, ResourceStrings.GetString(-795850635) + taskactioncomhandler, ResourceStrings.GetString(-795850734), RegistryAccess.RegistryView.REGSAM_WOW6432KEY32);

                            }

                            if (!string.IsNullOrEmpty(secondKeyName))

                            {

                                string machineKeyName = string.Empty;

                                if (Environment.Is64BitOperatingSystem)

                                {

                                    machineKeyName = (string)registry.GetValue(RegistryAccess.RegistryHive.HKEY_CLASSES_ROOT, ResourceStrings.GetString(-795850746) + secondKeyName, ResourceStrings.GetString(-795850743), RegistryAccess.RegistryView.REGSAM_WOW6432KEY64);

                                }

                                if (string.IsNullOrEmpty(machineKeyName))

                                {

                                    machineKeyName = (string)registry.GetValue(RegistryAccess.RegistryHive.HKEY_CLASSES_ROOT, ResourceStrings.GetString(-795850746) + secondKeyName, ResourceStrings.GetString(-795850743), RegistryAccess.RegistryView.REGSAM_WOW6432KEY32);

                                }

                                if (!string.IsNullOrEmpty(machineKeyName))

                                {

                                    if (Environment.Is64BitOperatingSystem)

                                    {

                                        target_path = (string)registry.GetValue(RegistryAccess.RegistryHive.HKEY_LOCAL_MACHINE, ResourceStrings.GetString(-795847383) + machineKeyName, ResourceStrings.GetString(-795850714), RegistryAccess.RegistryView.REGSAM_WOW6432KEY64);

                                    }

                                    if (string.IsNullOrEmpty(target_path))

                                    {

                                        target_path = (string)registry.GetValue(RegistryAccess.RegistryHive.HKEY_LOCAL_MACHINE, ResourceStrings.GetString(-795847383) + machineKeyName, ResourceStrings.GetString(-795850714), RegistryAccess.RegistryView.REGSAM_WOW6432KEY32);

                                    }

                                }

                            }

                        }

                    }

                }

                else if (taskaction.ActionType == TaskActionType.Execute)

                {

                    target_path = taskaction.ToString();

                }

            }

        }
        catch
        {
        }

        return target_path;
    }
    /// <summary>
    /// Builds a localized description of when the task runs. More than one trigger gives the
    /// multi-execution label, no trigger gives an empty string, and one trigger is described by its
    /// type. An error gives whatever text was already built, which is empty, because each case
    /// assigns scheduleText only in its last step.
    /// </summary>
    private string retrieveExecutionTimeScheduledTask(ref Task task)

    {

        // Declared once for the whole switch and reset by each case that uses them, so nothing
        // carries over from one trigger type to another.
        string dayLabels, dowDayLabels, lstMonthsOfYear, datesOfMonth;

        string scheduleText = string.Empty;

        try
        {

            // Trigger details are ignored here: two daily triggers produce the same label as a
            // boot trigger plus a logon trigger.
            if (task.Definition.Triggers.Count > 1)

            {
                return aa_taskincludemultiexecutions;
            }
            if (task.Definition.Triggers.Count == 1)
            {

                Trigger trigger = task.Definition.Triggers[0];
                // Trigger types not listed, such as those falling to the default branch, leave the
                // text empty.
                switch (trigger.TriggerType)
                {

                    case TaskTriggerType.Boot:
                        {
                            scheduleText = aa_taskregisteronstartupsystem;
                            break;
                        }

                    case TaskTriggerType.Logon:
                        {
                            scheduleText = aa_taskregisteronuserlogon;
                            break;
                        }

                    case TaskTriggerType.Idle:
                        {
                            scheduleText = aa_taskregisteronsystemidle;
                            break;
                        }

                    // Event and custom triggers share one label.
                    case TaskTriggerType.Event:
                    case TaskTriggerType.Custom:
                        {
                            scheduleText = aa_taskregisteronevent;
                            break;
                        }

                    case TaskTriggerType.Registration:
                        {
                            scheduleText = aa_taskregisteronstartupwindows;
                            break;
                        }

                    case TaskTriggerType.SessionStateChange:
                        {
                            scheduleText = aa_taskregisteronsessionchange;
                            break;
                        }

                    case TaskTriggerType.Time:
                        {
                            // Both parts come from the start boundary and use the current
                            // culture's short time and date formats.
                            scheduleText = string.Format(aa_taskregisteronspecifyonedatetime, trigger.StartBoundary.ToShortTimeString(), trigger.StartBoundary.ToShortDateString());
                            break;
                        }

                    case TaskTriggerType.Daily:
                        {

                            DailyTrigger specializeTrigger = (DailyTrigger)trigger;

                            // The day interval is compared as text with one fixed value. On a
                            // match only the time is passed; otherwise the interval is passed too.
                            // For example, an interval of 3 that doesn't match gives the
                            // every-x-days label with {1} set to "3".
                            if (specializeTrigger.DaysInterval.ToString() == ResourceStrings.GetString(-795838274))
                            {

                                scheduleText = string.Format(aa_taskregistereveryday, specializeTrigger.StartBoundary.ToShortTimeString());
                            }

                            else

                            {

                                scheduleText = string.Format(aa_taskregistereveryxday, specializeTrigger.StartBoundary.ToShortTimeString(), specializeTrigger.DaysInterval.ToString());
                            }

                            break;
                        }

                    case TaskTriggerType.Weekly:
                        {

                            WeeklyTrigger specializeTrigger = (WeeklyTrigger)trigger;
                            dayLabels = string.Empty;

                            // Each day check lowercases the DaysOfWeek flag text and looks for one
                            // token in it. On a hit it appends that day's label, joined by the
                            // separator token. If the Monday and Friday checks hit, dayLabels goes
                            // from empty to aa_monday, then to aa_monday plus the separator plus
                            // aa_friday.
                            if (specializeTrigger.DaysOfWeek.ToString().ToLower().Contains(ResourceStrings.GetString(-795850538)))

                            {

                                if (string.IsNullOrEmpty(dayLabels))
                                {
                                    dayLabels = aa_monday;

                                }
                                else
                                {
                                    dayLabels = dayLabels + ResourceStrings.GetString(-795837525) + aa_monday;
                                }

                            }

                            if (specializeTrigger.DaysOfWeek.ToString().ToLower().Contains(ResourceStrings.GetString(-795850535)))

                            {

                                if (string.IsNullOrEmpty(dayLabels))
                                {
                                    dayLabels = aa_tuesday;

                                }
                                else
                                {
                                    dayLabels = dayLabels + ResourceStrings.GetString(-795837525) + aa_tuesday;
                                }

                            }

                            if (specializeTrigger.DaysOfWeek.ToString().ToLower().Contains(ResourceStrings.GetString(-795850549)))

                            {

                                if (string.IsNullOrEmpty(dayLabels))
                                {
                                    dayLabels = aa_wednesday;

                                }
                                else
                                {
                                    dayLabels = dayLabels + ResourceStrings.GetString(-795837525) + aa_wednesday;
                                }

                            }

                            if (specializeTrigger.DaysOfWeek.ToString().ToLower().Contains(ResourceStrings.GetString(-795850501)))

                            {

                                if (string.IsNullOrEmpty(dayLabels))
                                {
                                    dayLabels = aa_thursday;

                                }
                                else
                                {
                                    dayLabels = dayLabels + ResourceStrings.GetString(-795837525) + aa_thursday;
                                }

                            }

                            if (specializeTrigger.DaysOfWeek.ToString().ToLower().Contains(ResourceStrings.GetString(-795850516)))
                            {

                                if (string.IsNullOrEmpty(dayLabels))
                                {
                                    dayLabels = aa_friday;

                                }
                                else
                                {
                                    dayLabels = dayLabels + ResourceStrings.GetString(-795837525) + aa_friday;
                                }

                            }

                            if (specializeTrigger.DaysOfWeek.ToString().ToLower().Contains(ResourceStrings.GetString(-795850593)))

                            {

                                if (string.IsNullOrEmpty(dayLabels))
                                {
                                    dayLabels = aa_saturday;

                                }
                                else
                                {
                                    dayLabels = dayLabels + ResourceStrings.GetString(-795837525) + aa_saturday;
                                }

                            }

                            if (specializeTrigger.DaysOfWeek.ToString().ToLower().Contains(ResourceStrings.GetString(-795850624)))

                            {

                                if (string.IsNullOrEmpty(dayLabels))
                                {
                                    dayLabels = aa_sunday;

                                }
                                else
                                {
                                    dayLabels = dayLabels + ResourceStrings.GetString(-795837525) + aa_sunday;
                                }

                            }

                            // The week interval uses the same fixed-value text comparison as the
                            // daily interval, choosing between the every-week and every-x-weeks
                            // formats.
                            if (specializeTrigger.WeeksInterval.ToString() == ResourceStrings.GetString(-795838274))

                            {

                                scheduleText = string.Format(aa_taskregistereveryweek, specializeTrigger.StartBoundary.ToShortTimeString(), dayLabels);

                            }

                            else

                            {

                              scheduleText = string.Format(aa_taskregistereveryxweek, specializeTrigger.StartBoundary.ToShortTimeString(), dayLabels, specializeTrigger.WeeksInterval.ToString());
                            }

                            break;
                        }

                    case TaskTriggerType.Monthly:
                        {

                            MonthlyTrigger specializeTrigger = (MonthlyTrigger)trigger;
                            // The month list is built only when the months text differs from one
                            // fixed value. When it matches, the format without months is used and
                            // the list is never read.
                            string monthsOfYear = specializeTrigger.MonthsOfYear.ToString();
                            lstMonthsOfYear = string.Empty;
                            datesOfMonth = string.Empty;

                            if (monthsOfYear.ToLower() != ResourceStrings.GetString(-795850573))

                            {

                                // Months are checked in calendar order and joined with the same
                                // separator as the days, so the output order follows the calendar
                                // and not the flag text.
                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795850589)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))

                                    {
                                        lstMonthsOfYear = aa_january;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_january;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849899)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))

                                    {
                                        lstMonthsOfYear = aa_february;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_february;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849914)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))

                                    {
                                        lstMonthsOfYear = aa_march;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_march;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849910)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))

                                    {
                                        lstMonthsOfYear = aa_april;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_april;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849858)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))

                                    {
                                        lstMonthsOfYear = aa_may;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_may;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849884)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))

                                    {
                                        lstMonthsOfYear = aa_june;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_june;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849879)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))

                                    {
                                        lstMonthsOfYear = aa_july;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_july;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849954)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))

                                    {
                                        lstMonthsOfYear = aa_august;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_august;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849983)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))

                                    {
                                        lstMonthsOfYear = aa_september;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_september;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849935)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))

                                    {
                                        lstMonthsOfYear = aa_october;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_october;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849949)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))

                                    {
                                        lstMonthsOfYear = aa_november;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_november;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849772)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))

                                    {
                                        lstMonthsOfYear = aa_december;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_december;
                                    }

                                }

                            }
                            // Days of the month are joined in the order the trigger returns them.
                            // For example, 1 and 15 give "1", then "1" plus the separator plus
                            // "15". With no days the text stays empty.
                            foreach (int dayOfMonth in specializeTrigger.DaysOfMonth)

                            {

                                if (string.IsNullOrEmpty(datesOfMonth))
                                {
                                    datesOfMonth = dayOfMonth.ToString();

                                }

                                else
                                {
                                    datesOfMonth = datesOfMonth + ResourceStrings.GetString(-795837525) + dayOfMonth.ToString();
                                }

                            }

                            // The same fixed-value test as above picks the format, so the months
                            // argument is supplied only when a month list was built.
                            if (monthsOfYear.ToLower() == ResourceStrings.GetString(-795850573))

                            {

                                scheduleText = string.Format(aa_taskregistereverymonthindays, specializeTrigger.StartBoundary.ToShortTimeString(), datesOfMonth);
                            }

                            else

                            {

                                scheduleText = string.Format(aa_taskregistereverymonthindaysandmonths, specializeTrigger.StartBoundary.ToShortTimeString(), datesOfMonth, lstMonthsOfYear);
                            }

                            break;
                        }

                    case TaskTriggerType.MonthlyDOW:
                        {

                            MonthlyDOWTrigger specializeTrigger = (MonthlyDOWTrigger)trigger;

                            string weeksOfMonth = specializeTrigger.WeeksOfMonth.ToString();
                            datesOfMonth = string.Empty;

                            // Each week label is added when its own token or the shared token
                            // appears. When the shared token is present, all five labels are
                            // joined, first to fourth and then last.
                            if (weeksOfMonth.ToLower().Contains(ResourceStrings.GetString(-795849787)) ||

                            weeksOfMonth.ToLower().Contains(ResourceStrings.GetString(-795849739)))

                            {

                                if (string.IsNullOrEmpty(datesOfMonth))
                                {
                                    datesOfMonth = aa_oneweek;
                                }
                                else
                                {
                                    datesOfMonth = datesOfMonth + ResourceStrings.GetString(-795837525) + aa_oneweek;
                                }

                            }

                            if (weeksOfMonth.ToLower().Contains(ResourceStrings.GetString(-795849754)) ||

                            weeksOfMonth.ToLower().Contains(ResourceStrings.GetString(-795849739)))

                            {

                                if (string.IsNullOrEmpty(datesOfMonth))
                                {
                                    datesOfMonth = aa_twoweek;

                                }

                                else
                                {
                                    datesOfMonth = datesOfMonth + ResourceStrings.GetString(-795837525) + aa_twoweek;
                                }

                            }

                            if (weeksOfMonth.ToLower().Contains(ResourceStrings.GetString(-795849835)) ||

                            weeksOfMonth.ToLower().Contains(ResourceStrings.GetString(-795849739)))

                            {

                                if (string.IsNullOrEmpty(datesOfMonth))
                                {
                                    datesOfMonth = aa_threeweek;

                                }

                                else
                                {
                                    datesOfMonth = datesOfMonth + ResourceStrings.GetString(-795837525) + aa_threeweek;
                                }

                            }

                            if (weeksOfMonth.ToLower().Contains(ResourceStrings.GetString(-795849851)) ||

                            weeksOfMonth.ToLower().Contains(ResourceStrings.GetString(-795849739)))

                            {

                                if (string.IsNullOrEmpty(datesOfMonth))
                                {
                                    datesOfMonth = aa_fourweek;

                                }
                                else
                                {
                                    datesOfMonth = datesOfMonth + ResourceStrings.GetString(-795837525) + aa_fourweek;
                                }

                            }

                            if (weeksOfMonth.ToLower().Contains(ResourceStrings.GetString(-795849802)) ||

                            weeksOfMonth.ToLower().Contains(ResourceStrings.GetString(-795849739)))

                            {

                                if (string.IsNullOrEmpty(datesOfMonth))
                                {
                                    datesOfMonth = aa_lastweek;

                                }

                                else
                                {
                                    datesOfMonth = datesOfMonth + ResourceStrings.GetString(-795837525) + aa_lastweek;
                                }

                            }

                            // Day labels are built the same way as for weekly triggers, but into a
                            // separate variable.
                            DaysOfTheWeek daysOfWeek = specializeTrigger.DaysOfWeek;
                            string lstDaysofweek = daysOfWeek.ToString();
                            dowDayLabels = string.Empty;

                            if (lstDaysofweek.ToLower().Contains(ResourceStrings.GetString(-795850538)))

                            {

                                if (string.IsNullOrEmpty(dowDayLabels))
                                {
                                    dowDayLabels = aa_monday;

                                }
                                else
                                {
                                    dowDayLabels = dowDayLabels + ResourceStrings.GetString(-795837525) + aa_monday;
                                }

                            }

                            if (lstDaysofweek.ToLower().Contains(ResourceStrings.GetString(-795850535)))

                            {

                                if (string.IsNullOrEmpty(dowDayLabels))
                                {
                                    dowDayLabels = aa_tuesday;

                                }
                                else
                                {
                                    dowDayLabels = dowDayLabels + ResourceStrings.GetString(-795837525) + aa_tuesday;
                                }

                            }

                            if (lstDaysofweek.ToLower().Contains(ResourceStrings.GetString(-795850549)))

                            {

                                if (string.IsNullOrEmpty(dowDayLabels))
                                {
                                    dowDayLabels = aa_wednesday;

                                }

                                else
                                {
                                    dowDayLabels = dowDayLabels + ResourceStrings.GetString(-795837525) + aa_wednesday;
                                }

                            }

                            if (lstDaysofweek.ToLower().Contains(ResourceStrings.GetString(-795850501)))

                            {

                                if (string.IsNullOrEmpty(dowDayLabels))
                                {
                                    dowDayLabels = aa_thursday;

                                }

                                else
                                {
                                    dowDayLabels = dowDayLabels + ResourceStrings.GetString(-795837525) + aa_thursday;
                                }

                            }

                            if (lstDaysofweek.ToLower().Contains(ResourceStrings.GetString(-795850516)))

                            {

                                if (string.IsNullOrEmpty(dowDayLabels))
                                {
                                    dowDayLabels = aa_friday;

                                }

                                else
                                {
                                    dowDayLabels = dowDayLabels + ResourceStrings.GetString(-795837525) + aa_friday;
                                }

                            }

                            if (lstDaysofweek.ToLower().Contains(ResourceStrings.GetString(-795850593)))

                            {

                                if (string.IsNullOrEmpty(dowDayLabels))
                                {
                                    dowDayLabels = aa_saturday;
                                }
                                else
                                {
                                    dowDayLabels = dowDayLabels + ResourceStrings.GetString(-795837525) + aa_saturday;
                                }

                            }

                            if (lstDaysofweek.ToLower().Contains(ResourceStrings.GetString(-795850624)))

                            {

                                if (string.IsNullOrEmpty(dowDayLabels))
                                {
                                    dowDayLabels = aa_sunday;

                                }

                                else
                                {
                                    dowDayLabels = dowDayLabels + ResourceStrings.GetString(-795837525) + aa_sunday;
                                }

                            }

                            // The month list and format choice follow the same fixed-value rule as
                            // the Monthly case, and neither format receives a start time.
                            string monthsOfYear = specializeTrigger.MonthsOfYear.ToString();
                            lstMonthsOfYear = string.Empty;

                            if (monthsOfYear.ToLower() != ResourceStrings.GetString(-795850573))

                            {

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795850589)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))
                                    {
                                        lstMonthsOfYear = aa_january;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_january;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849899)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))
                                    {
                                        lstMonthsOfYear = aa_february;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_february;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849914)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))
                                    {
                                        lstMonthsOfYear = aa_march;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_march;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849910)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))
                                    {
                                        lstMonthsOfYear = aa_april;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_april;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849858)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))
                                    {
                                        lstMonthsOfYear = aa_may;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_may;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849884)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))
                                    {
                                        lstMonthsOfYear = aa_june;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_june;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849879)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))
                                    {
                                        lstMonthsOfYear = aa_july;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_july;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849954)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))
                                    {
                                        lstMonthsOfYear = aa_august;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_august;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849983)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))
                                    {
                                        lstMonthsOfYear = aa_september;

                                    }

                                    else { lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_september; }
                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849935)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))
                                    {
                                        lstMonthsOfYear = aa_october;

                                    }

                                    else { lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_october; }
                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849949)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))
                                    {
                                        lstMonthsOfYear = aa_november;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_november;
                                    }

                                }

                                if (monthsOfYear.ToLower().Contains(ResourceStrings.GetString(-795849772)))

                                {

                                    if (string.IsNullOrEmpty(lstMonthsOfYear))
                                    {
                                        lstMonthsOfYear = aa_december;

                                    }

                                    else
                                    {
                                        lstMonthsOfYear = lstMonthsOfYear + ResourceStrings.GetString(-795837525) + aa_december;
                                    }

                                }

                            }

                            if (monthsOfYear.ToLower() == ResourceStrings.GetString(-795850573))

                            {

                                scheduleText = string.Format(aa_taskregistereveryxweekdayinmonth, datesOfMonth,
                                    dowDayLabels);
                            }

                            else

                            {

                                scheduleText = string.Format(aa_taskregistereveryxweekdayinmonthwithmonths, datesOfMonth, dowDayLabels, lstMonthsOfYear);
                            }

                            break;
                        }

                    default:
                        {
                            break;
                        }

                }

                return scheduleText;
            }

            return scheduleText;

        }

        catch
        {
        }

        return scheduleText;

    }
    /// <summary>
    /// Turns one scheduler task into a ScanResult and records it, skipping tasks whose name comes
    /// out empty or that are already in the result list. On the first scan each new result is also
    /// sent to the panel straight away. Any exception drops just this task.
    /// </summary>
    private void getTaskDefinition(Task task)

    {

        try

        {

            string task_description, possible_path = string.Empty;

            string task_name = string.Empty;

            string path = string.Empty;

            task_description = string.Empty;

            string description = string.Empty;

            string target_path = string.Empty;

            string execution_time = string.Empty;

            bool enabled = true;

            // By default a task is named by its bare name; with the lost-programs setting on, its
            // full scheduler path is used instead.
            if (!bisPossibleSearchInLostPrograms)

            {

                task_name = task.Name;
            }

            else

            {

                task_name = task.Path;
            }

            // The author is a fallback description, replaced below when the resolved file has its
            // own description.
            description = task.Definition.RegistrationInfo.Author;

            // This path is what RemoveTask, DisableTask and EnableTask later strip systempath
            // from.
            path = systempath + task.Path;

            target_path = retrieveReferenceScheduledTask(ref task);

            execution_time = retrieveExecutionTimeScheduledTask(ref task);

            enabled = task.Enabled;
            task_description = task.Definition.RegistrationInfo.Description;

            // Descriptions starting with a fixed prefix are treated as carrying a program
            // reference. Every occurrence of one token is removed, repeating until none is left,
            // then the first three characters and one trailing token are dropped. If fewer than
            // three characters remain, Substring throws and the task is dropped.
            if (!string.IsNullOrEmpty(task_description) && task_description.StartsWith(ResourceStrings.GetString(-795849817)))

            {

                while (task_description.Contains(ResourceStrings.GetString(-795841171)))

                {

                    task_description = task_description.Replace(ResourceStrings.GetString(-795841171), string.Empty);
                }

                task_description = task_description.Substring(3);

                if (task_description.EndsWith(ResourceStrings.GetString(-795842172)))
                {

                    task_description = task_description.Substring(0, task_description.Length - 1);
                }

                // The cleaned description is used as the program reference only when the task's
                // action gave none.
                if (string.IsNullOrEmpty(target_path))

                {

                    target_path = task_description;
                }

                task_description = TaskText.RemoveQuotes(task_description);

            }

            // When several candidate paths come back, the last one is used. With none,
            // possible_path stays empty, and the file description and signing lookups get an empty
            // path.
            List<string> lstPossiblePaths = FileHelper.GetPossiblePaths(target_path, false);

            if (lstPossiblePaths.Count > 0)

            {

                possible_path = lstPossiblePaths[lstPossiblePaths.Count - 1];

            }

            string file_description = NameHelper.GetFileDescription(possible_path);

            if (!string.IsNullOrEmpty(file_description))

            {

                description = file_description;

            }

            // The operators group as A or (B and C and D). The description is replaced by the
            // signing status when it is empty, or when it appears inside the task name ignoring
            // case and a file path was found. For example, name "Updater Task" with description
            // "updater" and a found path gets the signing status.
            if (string.IsNullOrEmpty(task_description) || !string.IsNullOrEmpty(task_description) &&

            task_name.ToLower().Contains(task_description.ToLower()) &&

            !string.IsNullOrEmpty(possible_path))

            {

                task_description = NameHelper.GetSigningStatus(possible_path);
            }

            ScanResult startupProgram = new ScanResult(task_name, description, possible_path, path,
                task_description, target_path, execution_time, enabled);

            // Duplicates are judged by List.Contains, so a duplicate is whatever equality
            // ScanResult defines.
            if (!existsInCache(startupProgram) && !string.IsNullOrEmpty(task_name))

            {

                lock (lock_processinvoker_executiontasks)

                {

                    lstCommonStartupPrograms.Add(startupProgram);

                }

                // Only while there is no snapshot, meaning a first scan or one after nothing was
                // found, is each result streamed to the panel here. Later scans report changes
                // only through searchDeletedScheduledTasks.
                if (lstStartupProgramsTemp.Count == 0)

                {

                    TaskMessage message = new TaskMessage();

                    message.addObject(startupProgram);
                    browserPanel.BeginInvoke(taskAddTaskToList, this, message);
                }

            }

        }

        catch
        {
        }

    }
    /// <summary>
    /// Checks the current scan's list only, not the previous snapshot.
    /// </summary>
    private bool existsInCache(ScanResult startupProgram)

    {

        return lstCommonStartupPrograms.Contains(startupProgram);
    }
    /// <summary>
    /// Compares the current results with the previous snapshot and sends the panel one notification
    /// per change, returning true if any were sent. Tasks that appeared and vanished with the same
    /// possible path count as replacements; the rest are plain additions or removals.
    /// </summary>
    private bool searchDeletedScheduledTasks()

    {

        bool bchanged = false;

        // Repeats RunScan's check, so with no snapshot nothing is compared and false is returned.
        if (lstStartupProgramsTemp.Count > 0)

        {

            List<ScanResult> lstAppeared = new List<ScanResult>();
            List<ScanResult> lstVanished = new List<ScanResult>();

            // Appeared means in this scan but not the snapshot, and vanished means the reverse,
            // both decided by List.Contains.
            foreach (ScanResult startupProgram in lstCommonStartupPrograms)

            {
                if (!lstStartupProgramsTemp.Contains(startupProgram))

                {
                    lstAppeared.Add(startupProgram);
                }

            }

            foreach (ScanResult startupProgram in lstStartupProgramsTemp)

            {
                if (!lstCommonStartupPrograms.Contains(startupProgram))

                {

                    lstVanished.Add(startupProgram);
                }

            }

            List<ScanResult> lstReplaced = new List<ScanResult>();
            List<ScanResult> lstAdded = new List<ScanResult>();
            List<ScanResult> lstRemoved = new List<ScanResult>();
            List<string> lstRemovedTasksNames = new List<string>();

            // Pairing compares possible paths with string equality, which is case-sensitive. Each
            // appeared task records the name of the first vanished task with the same path. The
            // name is appended only when a pair is found, so lstRemovedTasksNames[i] always
            // belongs to lstReplaced[i].
            foreach (ScanResult startupProgram in lstAppeared)

            {

                bool bpaired = false;

                foreach (ScanResult startupProgram_ in lstVanished)

                {

                    if (startupProgram.getPossiblePath() == startupProgram_.getPossiblePath())

                    {
                        lstRemovedTasksNames.Add(startupProgram_.getName());
                        bpaired = true;
                        break;
                    }

                }

                if (bpaired)

                {

                    lstReplaced.Add(startupProgram);
                }

                else

                {

                    lstAdded.Add(startupProgram);
                }

            }

            // A vanished task counts as removed only if no appeared task shares its path. One
            // vanished task can pair with several appeared tasks and is then never reported as
            // removed.
            foreach (ScanResult startupProgram in lstVanished)

            {

                bool bpaired = false;

                foreach (ScanResult startupProgram_ in lstAppeared)

                {

                    if (startupProgram_.getPossiblePath() == startupProgram.getPossiblePath())

                    {
                        bpaired = true;
                        break;
                    }

                }

                if (!bpaired)

                {

                    lstRemoved.Add(startupProgram);
                }

            }

            // Example: the snapshot holds B at path p2 and the scan finds C at p2 instead, so C is
            // sent as a replacement with B's name. Had C been at p3, C would be sent as added and
            // B as removed.
            for (int count = 0; count < lstReplaced.Count; count++)

            {

                ScanResult startupProgram = lstReplaced[count];

                TaskMessage message = new TaskMessage();

                message.addObject(startupProgram);

                message.addObject(lstRemovedTasksNames[count]);

                browserPanel.BeginInvoke(task_replaced, this, message);

                bchanged = true;

            }

            foreach (ScanResult startupProgram in lstAdded)

            {

                TaskMessage message = new TaskMessage();

                message.addObject(startupProgram);

                browserPanel.BeginInvoke(taskAddTaskToList, this, message);

                bchanged = true;

            }

            foreach (ScanResult startupProgram in lstRemoved)

            {

                // Removals pass only the ScanResult, not the scanner and a message, matching the
                // one-argument delegate type.
                browserPanel.BeginInvoke(task_deleted, startupProgram);

                bchanged = true;

            }

        }

        return bchanged;

    }
    /// <summary>
    /// Ensures the folder exists, then walks all matching subfolders in parallel through
    /// walkSubfolder, each of which recurses back into this method. A folder
    /// that cannot be read is skipped, and the walk goes on with the others.
    /// </summary>
    private void walkFolder(string path)
    {
        // Only the root can be missing here, because subfolders come from a directory listing. A
        // missing root is created before it is listed.
        if (!DirectoryHelper.DirectoryExists(path))
        {
            DirectoryHelper.CreateDirectory(path);
        }

        try
        {
            // Lists only the immediate subfolders that match one fixed search pattern, then
            // handles each on the thread pool. Each one recurses through walkSubfolder, so deeper
            // levels also run in parallel. Nothing from the walk is stored.
            System.Threading.Tasks.Parallel.ForEach<string>(Directory.GetDirectories(path, ResourceStrings.GetString(-795839148), SearchOption.TopDirectoryOnly), walkSubfolder);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Sets both static lists to null for every instance. Only the constructor assigns new lists
    /// again.
    /// </summary>
    public void Reset()
    {
        lstCommonStartupPrograms = null;
        lstStartupProgramsTemp = null;

    }


    /// <summary>
    /// Entry point of the background thread the constructor starts; it walks the tree under the
    /// root path once and then ends.
    /// </summary>
    private void threadPreSearch()

    {

        walkFolder(systempath);
    }
    /// <summary>
    /// Matches the single-string-argument signature that Parallel.ForEach expects, and sends each
    /// subfolder back into walkFolder.
    /// </summary>
    private void walkSubfolder(string locPath)

    {

        walkFolder(locPath);
    }

}
