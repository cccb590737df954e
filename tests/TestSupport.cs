using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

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

    // Starts an exe under Mono as its users start it.
    public static Process StartMono(string exe, string args, string tmpDir)
    {
        var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + args) { UseShellExecute = false };
        psi.EnvironmentVariables["TMPDIR"] = tmpDir;
        psi.EnvironmentVariables["MONO_IOMAP"] = "all";
        return Process.Start(psi);
    }

    // Runs an exe under Mono as its users start it; returns the exit code.
    public static int RunMono(string exe, string args, string tmpDir, int timeoutMs = 60000)
    {
        using (var p = StartMono(exe, args, tmpDir))
        {
            if (!p.WaitForExit(timeoutMs)) { p.Kill(); throw new TimeoutException(exe); }
            return p.ExitCode;
        }
    }

    public static void Mcs(string src, string exe)
    {
        var psi = new ProcessStartInfo("mcs", "-nologo -r:System.Windows.Forms.dll -r:System.Drawing.dll \"-out:" + exe + "\" \"" + src + "\"") { UseShellExecute = false };
        using (var p = Process.Start(psi)) { p.WaitForExit(); Xunit.Assert.Equal(0, p.ExitCode); }
    }

    // A new folder with the program's build output and the driver (tests/ProgramDriver.cs.txt).
    public static string DriverFolder(string program)
    {
        string dir = NewFolder();
        Mcs(Path.Combine(Root, "tests", "ProgramDriver.cs.txt"), Path.Combine(dir, "driver.exe"));
        foreach (string file in Directory.GetFiles(Path.GetDirectoryName(ProgramExe(program))))
            File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
        return dir;
    }

    // The driver's report lines as key=value pairs; it may still be writing them.
    public static ILookup<string, string> Report(string file)
    {
        using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            return reader.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split(new[] { '=' }, 2)).ToLookup(p => p[0], p => p[1]);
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
