using System;
using System.Diagnostics;
using System.IO;

// The programs' forms share one WinForms driver under Mono: run the tests one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Paths and process runs shared by the tests.
internal static class TestSupport
{
    public static readonly string Root = FindRoot();

    private static string FindRoot()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Sources.props")))
            dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
        return dir;
    }

    public static string ProgramExe(string name) =>
        Path.Combine(Root, "programs", name, "bin", "Debug", name + ".exe");

    public static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "t" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    // Runs an exe under Mono as its users start it; returns the exit code.
    public static int RunMono(string exe, string args, string tmpDir, int timeoutMs = 60000)
    {
        var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + args) { UseShellExecute = false };
        psi.EnvironmentVariables["TMPDIR"] = tmpDir;
        psi.EnvironmentVariables["MONO_IOMAP"] = "all";
        using (var p = Process.Start(psi))
        {
            if (!p.WaitForExit(timeoutMs)) { p.Kill(); throw new TimeoutException(exe); }
            return p.ExitCode;
        }
    }

    public static string WaitForFile(string path, int timeoutMs = 20000)
    {
        var sw = Stopwatch.StartNew();
        while (sw.ElapsedMilliseconds < timeoutMs)
        {
            if (File.Exists(path))
            {
                try { return File.ReadAllText(path); } catch (IOException) { }
            }
            System.Threading.Thread.Sleep(100);
        }
        throw new FileNotFoundException(path);
    }

    // Pumps the window messages until done holds (15 s at most), then asserts it.
    public static void WaitFor(Func<bool> done)
    {
        var sw = Stopwatch.StartNew();
        while (!done() && sw.ElapsedMilliseconds < 15000)
        {
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
        Xunit.Assert.True(done());
    }

    // The entries the main window's tab lists (0 first, 1 second), as its report export reads them.
    public static System.Collections.Generic.List<ScanResult> Entries(int tab) =>
        (System.Collections.Generic.List<ScanResult>)MainForm.CollectStateSnapshots()[tab];
}
