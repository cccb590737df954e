using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

public static class FileDeleter {
    /// <summary>
    /// A count of zero proceeds only when FindHoldingPrograms returns an empty list, and then the process lookup is
    /// skipped. A positive count deletes directly. A negative count or any exception gives false.
    /// </summary>
    public static bool Delete(string path, int count) {
        try {
            if (count == 0 && ProcessHelper.FindHoldingPrograms(path).Count == count) {
                return Delete(path, false, false, true, null);
            }
            if (count > 0) {
                return Delete(path, false, false, false, null);
            }
        } catch {
        }
        return false;
    }

    /// <summary>
    /// Each fallback runs at most once. The access fix runs on the first
    /// UnauthorizedAccessException, and the process lookup runs on the first other error. A missing
    /// file counts as deleted.
    /// </summary>
    public static bool Delete(string path, bool report, bool retried, bool processesHandled, List<string> processes) {
        try {
            File.Delete(path);
            return true;
        } catch (UnauthorizedAccessException) {
            if (!retried) {
                // This keeps everything before the last fixed separator. A path without one makes
                // Substring throw out of this catch.
                PermissionFixer.GrantFullControl(path.Substring(0, path.LastIndexOf(ResourceStrings.yv(-2132071077))));
                FileAttributeHelper.ClearBlockingAttributes(path);
                return Delete(path, report, true, processesHandled, processes);
            }
        } catch (FileNotFoundException) {
            return true;
        } catch {
            if (!processesHandled) {
                processes = ProcessHelper.StopHoldingProcesses(path);
                if (processes.Count > 0) {
                    return Delete(path, report, retried, true, processes);
                }
            }
        }
        // RestartPrograms receives the list only after the second attempt, and only when processes were found.
        if (processesHandled && processes.Count > 0) {
            ProcessHelper.RestartPrograms(processes, false);
        }
        // A report is written only when no retry was taken, for example an IOException where StopHoldingProcesses
        // finds no processes.
        if (report && !retried && !processesHandled) {
            ErrorReporter reporter = new ErrorReporter();
            reporter.Report(Path.GetFileNameWithoutExtension(Application.ExecutablePath), false, CommandBuilder.Severity.Error, CommandBuilder.Category.FileSystem, path, string.Empty);
            reporter.Dispose();
        }
        return false;
    }

    /// <summary>
    /// A missing folder counts as deleted. Access errors get one GrantFullControl pass before a single retry.
    /// </summary>
    public static bool Delete(string path, bool report, bool retried) {
        try {
            Directory.Delete(path, true);
            return true;
        } catch (UnauthorizedAccessException) {
            if (!retried) {
                PermissionFixer.GrantFullControl(path);
                return Delete(path, report, true);
            }
        } catch (DirectoryNotFoundException) {
            return true;
        } catch {
        }
        if (report && !retried) {
            ErrorReporter reporter = new ErrorReporter();
            reporter.Report(Path.GetFileNameWithoutExtension(Application.ExecutablePath), false, CommandBuilder.Severity.Warning, CommandBuilder.Category.FileSystem, path, string.Empty);
            reporter.Dispose();
        }
        return false;
    }

    /// <summary>
    /// Subfolders are listed before the files are deleted. File and subfolder failures are ignored,
    /// and only the final removal decides the result. A missing folder returns false here.
    /// </summary>
    public static bool Delete(string path, bool report) {
        try {
            string[] directories = Directory.GetDirectories(path);
            foreach (string file in Directory.GetFiles(path)) {
                Delete(file, report, false, false, null);
            }
            foreach (string directory in directories) {
                Delete(directory, report);
            }
            return Delete(path, report, false);
        } catch {
        }
        return false;
    }

    public static bool Delete(string[] paths) {
        bool success = true;
        try {
            for (int index = 0; index < paths.Length; index++) {
                // Null or empty entries are skipped. One failure marks the result false, but the
                // remaining paths are still tried.
                if (!string.IsNullOrEmpty(paths[index]) && !Delete(paths[index], false)) {
                    success = false;
                }
            }
        } catch {
        }
        return success;
    }

    public static void Delete(string source, string destination) {
        NativeInterop.MoveFileEx(source, destination, NativeInterop.ShellOptions.DelayUntilReboot);
    }

    public static void Delete(string path) {
        NativeInterop.MoveFileEx(path, null, NativeInterop.ShellOptions.DelayUntilReboot);
    }

    /// <summary>
    /// Success needs both a zero return and fAnyOperationsAborted still zero afterwards.
    /// </summary>
    public static bool DeleteWithShell(nint ownerHandle, List<string> paths) {
        try {
            NativeInterop.ShellFileOperation operation = default(NativeInterop.ShellFileOperation);
            operation.hwnd = ownerHandle;
            operation.wFunc = 3u;
            operation.pFrom = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(BuildFileList(paths.ToArray()));
            operation.pTo = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(string.Empty);
            operation.fFlags = 24641;
            operation.lpszProgressTitle = string.Empty;
            operation.fAnyOperationsAborted = 0;
            operation.hNameMappings = System.IntPtr.Zero;
            int result = NativeInterop.SHFileOperation(ref operation);
            // The two lists were copied to native memory above; free them once the call is done.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(operation.pFrom);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(operation.pTo);
            if (result == 0 && operation.fAnyOperationsAborted == 0) {
                return true;
            }
        } catch {
        }
        return false;
    }

    /// <summary>
    /// Each path is followed by a fixed separator and an extra '\0' closes the list, so ["a","b"]
    /// gives a, separator, b, separator, '\0'. A null array gives an empty string with no
    /// terminator.
    /// </summary>
    private static string BuildFileList(string[] paths) {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        if (paths == null) {
            return string.Empty;
        }
        for (int index = 0; index < paths.Length; index++) {
            builder.Append(paths[index] + ResourceStrings.yv(-2132071353));
        }
        builder.Append('\0');
        return builder.ToString();
    }
}
