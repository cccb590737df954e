using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

/// <summary>
/// The program's registration, memory clean-up and the processes that hold a file.
/// </summary>
public static class ProcessHelper {
    /// <summary>
    /// Registers the running program under its exe name.
    /// </summary>
    public static void Initialize(string appName) {
        WindowHandleHelper.RegisterInstance(appName);
    }

    /// <summary>
    /// Collects garbage and waits for the finalizers.
    /// </summary>
    public static void CollectGarbage() {
        GC.Collect();
        GC.WaitForPendingFinalizers();
    }

    /// <summary>
    /// The programs (full paths) whose running process was started from the file or has it loaded
    /// as a module; empty when none or when they cannot be read.
    /// </summary>
    public static List<string> FindHoldingPrograms(string path) {
        List<string> programs = new List<string>();
        foreach (Process process in FindHolders(path)) {
            try {
                if (!programs.Contains(process.MainModule.FileName)) {
                    programs.Add(process.MainModule.FileName);
                }
            } catch {
            }
        }
        return programs;
    }

    /// <summary>
    /// Stops the processes that hold the file (a close request first, then a kill after three
    /// seconds) and returns their programs, so RestartPrograms can start them again.
    /// </summary>
    public static List<string> StopHoldingProcesses(string path) {
        List<string> programs = FindHoldingPrograms(path);
        foreach (Process process in FindHolders(path)) {
            try {
                if (!process.CloseMainWindow() || !process.WaitForExit(3000)) {
                    process.Kill();
                }
            } catch {
            }
        }
        return programs;
    }

    /// <summary>
    /// Starts the listed programs again; with wait set, waits until each is ready for input.
    /// </summary>
    public static void RestartPrograms(List<string> programs, bool wait) {
        foreach (string program in programs) {
            try {
                Process process = Process.Start(program);
                if (wait && process != null) {
                    process.WaitForInputIdle(5000);
                }
            } catch {
            }
        }
    }

    private static List<Process> FindHolders(string path) {
        List<Process> holders = new List<Process>();
        string fullPath;
        try {
            fullPath = Path.GetFullPath(path);
        } catch {
            return holders;
        }
        foreach (Process process in Process.GetProcesses()) {
            try {
                if (process.Id == Process.GetCurrentProcess().Id) {
                    continue;
                }
                foreach (ProcessModule module in process.Modules) {
                    if (string.Equals(module.FileName, fullPath, StringComparison.OrdinalIgnoreCase)) {
                        holders.Add(process);
                        break;
                    }
                }
            } catch {
            }
        }
        return holders;
    }
}
