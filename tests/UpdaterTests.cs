using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Xunit;

// The updater (AppSettings) against the stand-in update server (stubs/UpdateServer). Started
// as its users start it, it ends at its company-name checks; the jobs behind them run in the test
// host tests/AppSettingsHost, which builds the same dialog without the checks. The settings files,
// the work folder and the started program sit beside the host's folder under the names the
// hidden-string tokens give them.
public class UpdaterTests
{
    private const string TwoUpdates =
        "<update Tipo='-2132070879' Nombre='Caller' Version='2.0.0'/><update Tipo='-2132072714' Subtitulo='x' Version='2.0.1'/>";

    private static string Bin(string project) => Path.Combine(TestSupport.Root, project, "bin", "Debug");

    private static readonly string Installer = Path.Combine(Bin("stubs/UpdateInstaller"), "UpdateInstaller.exe");

    [Fact]
    public void StartedByHandEndsAtTheCallerCheck()
    {
        string dir = TestSupport.NewFolder();
        string app = Copy(Bin("programs/AppSettings"), Path.Combine(dir, "app"));
        File.Copy(Installer, app + "-2132073235");
        // 137: the check kills the process (SIGKILL) before the dialog exists.
        Assert.Equal(137, Run(dir, Path.Combine(app, "AppSettings.exe"), Installer, out string output));
        Assert.False(File.Exists(app + "-2132072851"));
        Assert.False(File.Exists(Path.Combine(dir, "installer.log")));
    }

    [Fact]
    public void ContextReadsSettingsThemeAndTexts()
    {
        using (Site site = new Site(null))
        {
            File.WriteAllText(site.App + "-2132072851", "[-2132072958]\n-2132072944=Blue\n[-2132070978]\n-2132073023=-2132072983\n");
            string theme = site.App + "-2132072910Blue";
            Directory.CreateDirectory(theme);
            File.WriteAllText(Path.Combine(theme, "AAbout"), "[__n36ce50187cd18637086a1642]\n-2132073753=10,20,30\n-2132073979=#0000ff\n");
            site.Run("context");
            Assert.Equal("back: " + Color.FromArgb(10, 20, 30).ToArgb() + " list left edge: " + Color.Blue.ToArgb()
                + "\ntitle: -2132072637 autoupdate: True\n", site.Output);
        }
    }

    // Updates found: the list, the licence's program for the unregistered edition, no check time.
    // None: the dialog closes. Unreachable server: the error message, the check time, the program.
    // Closing deletes the work folder, and the process ends.
    [Theory]
    [InlineData(TwoUpdates, "item: -2132072818|2.0.1\nitem: Caller|2.0.0\n", false, true)]
    [InlineData("", "", false, false)]
    [InlineData(null, "dialog: -2132072637|-2132074008|-2132072801\n", true, true)]
    public void ChecksForUpdates(string updates, string output, bool checkTimeWritten, bool programStarted)
    {
        using (Site site = new Site(updates))
        {
            Directory.CreateDirectory(site.App + "-2132071303");
            File.WriteAllText(Path.Combine(site.App + "-2132071303", "old.part"), "x");
            Assert.Equal(0, site.Run("ok"));
            Assert.False(Directory.Exists(site.App + "-2132071303"));
            Assert.Equal(output, site.Output);
            Assert.Equal(checkTimeWritten, File.Exists(site.App + "-2132072851") && File.ReadAllText(site.App + "-2132072851").Contains("-2132072786="));
            if (programStarted)
                Assert.Equal("app-2132073235 -2132073225", TestSupport.WaitForFile(Path.Combine(site.Dir, "installer.log")).Trim());
            else
                Assert.False(File.Exists(Path.Combine(site.Dir, "installer.log")));
        }
    }

    [Fact]
    public void UpdateDownloadsAndStartsTheInstaller()
    {
        using (Site site = new Site(TwoUpdates))
        {
            Assert.Equal(0, site.Run("update"));
            Assert.EndsWith("dialog: -2132072637|-2132074008|-2132072882\n", site.Output);
            Assert.Contains("-2132072786=", File.ReadAllText(site.App + "-2132072851"));
            Assert.Equal("UpdateInstaller.exe", TestSupport.WaitForFile(Path.Combine(site.App, "installer.log")).Trim());
        }
    }

    /// <summary>
    /// A copy of the test host, its caller named Caller, and the update address in its second
    /// settings file: the stand-in server over a manifest with the given updates, or, for null,
    /// a closed port of this machine.
    /// </summary>
    private sealed class Site : IDisposable
    {
        public readonly string Dir = TestSupport.NewFolder();
        public readonly string App;
        public string Output;
        private readonly Process server;

        public Site(string updates)
        {
            App = Copy(Bin("tests/AppSettingsHost"), Path.Combine(Dir, "app"));
            File.Copy(Installer, App + "-2132073235");
            string address = "http://127.0.0.1:1/";
            if (updates != null)
            {
                string folder = Path.Combine(Dir, "site");
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "Caller.xml"), "<updates installer='UpdateInstaller.exe'>" + updates + "</updates>");
                File.Copy(Installer, Path.Combine(folder, "UpdateInstaller.exe"));
                server = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Bin("stubs/UpdateServer"), "UpdateServer.exe") + "\" \"" + folder + "\"")
                    { UseShellExecute = false, RedirectStandardOutput = true });
                address = server.StandardOutput.ReadLine();
            }
            File.WriteAllText(App + "-2132072847", "[Update]\nAddress=" + address + "\n");
        }

        public int Run(string step) => UpdaterTests.Run(Dir, Path.Combine(App, "AppSettingsHost.exe"), step + " Caller", out Output);

        public void Dispose()
        {
            if (server == null)
                return;
            server.Kill();
            server.Dispose();
        }
    }

    private static int Run(string dir, string exe, string args, out string output)
    {
        var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + args) { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = dir };
        psi.EnvironmentVariables["MONO_IOMAP"] = "all";
        using (Process p = Process.Start(psi))
        {
            var read = p.StandardOutput.ReadToEndAsync();
            if (!p.WaitForExit(60000)) { p.Kill(); throw new TimeoutException(exe); }
            output = read.Result;
            return p.ExitCode;
        }
    }

    private static string Copy(string from, string to)
    {
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string target = to + file.Substring(from.Length);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        return to;
    }
}
