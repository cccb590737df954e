using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// The main window (MainForm) behind the install check of its base window: it is built the
// way Main does after its start guard, and loads the way Main_Form_Load does after ApplyWindowStyle
// (whose first step is the check). Its data are registry keys and storage-folder entries made under
// the code's token names while the window is up.
public class MainWindowTests : IDisposable
{
    static readonly string Dir = Application.StartupPath;
    static readonly string RunKey = StringResolver.Resolve(-730693639);
    static readonly string SettingsFile = Path.Combine(Dir, StringLookup.Get(2001212567));
    static readonly string LangFile = Dir + StringResolver.Get(-730715741);
    static readonly string LinksFile = Dir + StringResolver.Get(-730715726);
    static readonly string InstallKey = StringLookup.Get(2001213045);
    static readonly string SearchPath = Environment.GetEnvironmentVariable("PATH");
    const string Section = "__n36ce50187cd18637086a1642";

    MainForm form;
    Thread splash;
    System.Windows.Forms.Timer answer;

    public void Dispose()
    {
        if (answer != null)
            answer.Dispose();
        if (form != null)
            form.Dispose();
        Registry.CurrentUser.DeleteSubKeyTree(RunKey, false);
        Registry.CurrentUser.DeleteSubKeyTree(InstallKey, false);
        Environment.SetEnvironmentVariable("PATH", SearchPath);
        if (form != null && Directory.Exists(MainForm.ImagePanelInstance.Watcher.Repository.GetStoragePath()))
            Directory.Delete(MainForm.ImagePanelInstance.Watcher.Repository.GetStoragePath(), true);
        foreach (string file in new[] { SettingsFile, LangFile, LinksFile })
            File.Delete(file);
        if (Directory.Exists(AppState.ThemePath))
            Directory.Delete(AppState.ThemePath, true);
    }

    static object Call(object target, string name, params object[] args)
    {
        Type type = target as Type ?? target.GetType();
        MethodInfo method = null;
        for (; method == null; type = type.BaseType)
            method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        return method.Invoke(target is Type ? null : target, args);
    }

    static T Get<T>(object target, string name)
    {
        return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    static void WriteTheme(string lines)
    {
        Directory.CreateDirectory(AppState.ThemePath);
        File.WriteAllText(AppState.ThemePath + "/AAbout", "[" + Section + "]\n" + lines);
    }

    // Programs on PATH under these names that record their name and arguments, a line each run.
    static string Recorder(params string[] names)
    {
        string dir = TestSupport.NewFolder(), record = Path.Combine(dir, "record");
        foreach (string name in names)
        {
            File.WriteAllText(Path.Combine(dir, name), "#!/bin/sh\necho \"$(basename \"$0\") $@\" >> " + record + "\n");
            Process.Start("chmod", "+x " + Path.Combine(dir, name)).WaitForExit();
        }
        Environment.SetEnvironmentVariable("PATH", dir + ":" + Environment.GetEnvironmentVariable("PATH"));
        return record;
    }

    // Clicks OK in each message dialog that opens, until the test ends, and keeps its texts.
    internal List<string> AnswerDialogs()
    {
        List<string> shown = new List<string>();
        answer = new System.Windows.Forms.Timer { Interval = 100 };
        answer.Tick += (s, e) =>
        {
            foreach (MessageDialog open in Application.OpenForms.OfType<MessageDialog>().Where(d => d.DialogResult == DialogResult.None).ToArray())
            {
                lock (shown)
                    shown.Add(string.Join("|", open.Controls.OfType<Label>().Select(l => l.Text)));
                open.DialogResult = DialogResult.OK;
            }
        };
        answer.Start();
        return shown;
    }

    // Main after StartupGate.Check: globals, theme store, the splash on its own thread, the window.
    internal void Build()
    {
        Call(typeof(MainForm), "LoadGlobals");
        AppState.Config = new SettingsStore(AppState.ThemePath);
        MainForm.SplashForm = null;
        splash = new Thread(() => Call(typeof(MainForm), "work_CreateSplashWindow"));
        splash.Start();
        form = new MainForm();
        Assert.NotEqual(IntPtr.Zero, form.Handle);
    }

    // Main_Form_Load after ApplyWindowStyle; done when both tabs have reported their stage.
    internal void Load()
    {
        foreach (string step in new[] { "LoadTexts", "ConfigureDrawing", "Main_Form_PositionsUpdate" })
            Call(form, step);
        new Thread(() => Call(form, "LoadImagePanelData")).Start();
        MainForm.PreviewPanelInstance.LoadData();
        TestSupport.WaitFor(() => !splash.IsAlive);
    }

    // Started as its users start it: the install check's dialog shows, a second copy started
    // meanwhile ends at the start guard, and after OK the first ends.
    [Fact]
    public void StartShowsTheInstallCheckOnceAndEndsAfterOk()
    {
        string dir = TestSupport.DriverFolder("MainForm"), driver = Path.Combine(dir, "driver.exe"), report = Path.Combine(dir, "report.txt");
        File.WriteAllText(Path.Combine(dir, "hold"), "");
        using (Process first = TestSupport.StartMono(driver, "start MainForm", dir))
        {
            try
            {
                TestSupport.WaitFor(() => File.Exists(report) && TestSupport.Report(report)["open"].Any());
                Assert.Equal(0, TestSupport.RunMono(driver, "start MainForm second.txt", dir));
                Assert.Equal("returned=main", File.ReadAllText(Path.Combine(dir, "second.txt")).Trim());
                File.Delete(Path.Combine(dir, "hold"));
                Assert.True(first.WaitForExit(20000));
                Assert.Equal(new[] { "MessageDialog|" + StringLookup.Get(2001212905) }, TestSupport.Report(report)["open"]);
                Assert.Empty(TestSupport.Report(report)["returned"]);
            }
            finally
            {
                if (!first.HasExited)
                    first.Kill();
            }
        }
    }

    [Fact]
    public void StartLoadsTheGlobalsAndBuildsTheTabs()
    {
        File.WriteAllText(LangFile, "[" + StringResolver.Get(-730715745) + "]\n" + StringResolver.Get(-730715763) + "=dark\n");
        Build();
        Load();
        Assert.Equal(Dir + StringResolver.Get(-730715537) + "dark", AppState.ThemePath);
        Assert.Equal(StringResolver.Get(-730715595), AppState.HelpFile);
        Assert.Same(MainForm.PreviewPanelInstance, Get<Panel>(form, "panelMain").Controls[0]);
        Assert.Same(MainForm.ImagePanelInstance, Get<Panel>(form, "panelGhosts").Controls[0]);
        Assert.Null(MainForm.VideoPanelInstance);
        Assert.Equal(2, MainForm.CollectStateSnapshots().Count);
    }

    [Fact]
    public void BaseWindowFillsItsToolbarsAndRunsTheLicenceCheck()
    {
        File.WriteAllText(LangFile, "[" + StringLookup.Get(2001213361) + "]\n" + StringLookup.Get(2001213238) + "=" + DateTime.Now.AddHours(-1) + "\n");
        Build();
        WriteTheme(StringLookup.Get(2001214536) + "=10,20,30\n");
        AppState.Config = new SettingsStore(AppState.ThemePath);
        Load();
        Call(form, "ApplyToolTips");
        Call(form, "ApplyColors");
        ToolStripItem[] buttons = form.TitleBarToolStrip.Items.Cast<ToolStripItem>().Concat(form.CompanionToolStrip.Items.Cast<ToolStripItem>()).ToArray();
        Assert.Equal(8, buttons.Length);
        Assert.All(buttons, b => Assert.NotEmpty(b.ToolTipText));
        Assert.Equal(StringLookup.Get(2001212803), form.HomepageButton.ToolTipText);
        Assert.Equal(StringLookup.Get(2001212862), form.ConfigButton.ToolTipText);
        Assert.Equal(Color.FromArgb(10, 20, 30), form.CompanionToolStrip.BackColor);
        TestSupport.WaitFor(() => AppState.CurrentLicenseState == LicenseManager.LicenseState.NotLicensed);

        // The folder button starts the companion program beside the exe with the program's name.
        string companion = Dir + StringLookup.Get(2001213167), given = TestSupport.NewFolder() + "/args";
        File.WriteAllText(companion, "#!/bin/sh\necho \"$@\" > " + given + ".tmp && mv " + given + ".tmp " + given + "\n");
        Process.Start("chmod", "+x " + companion).WaitForExit();
        try
        {
            form.FolderButton.PerformClick();
            Assert.Equal(StringLookup.Get(2001214762) + Path.GetFileNameWithoutExtension(Application.ExecutablePath), TestSupport.WaitForFile(given).Trim());
        }
        finally
        {
            File.Delete(companion);
        }

        // Website, Homepage and Support start their link from the links INI, here through the
        // fallback program since Mono starts no link; About starts the update page when the
        // install value is in the registry, else shows its message.
        File.WriteAllText(LinksFile, "[" + StringLookup.Get(2001213196) + "]\n" + StringLookup.Get(2001213056) + "=http://w\n"
            + StringLookup.Get(2001213114) + "=http://h\n" + StringLookup.Get(2001213075) + "=http://s\n" + StringLookup.Get(2001212968) + "=page\n");
        string page = StringLookup.Get(2001212966) + "page" + StringLookup.Get(2001212988) + Application.ProductVersion + (Environment.Is64BitOperatingSystem ? StringLookup.Get(2001213001) : "");
        string record = Recorder(StringLookup.Get(2001214488), page);
        List<string> shown = AnswerDialogs();
        form.WebsiteButton.PerformClick();
        form.HomepageButton.PerformClick();
        form.SupportButton.PerformClick();
        form.AboutButton.PerformClick();
        Assert.Contains(StringLookup.Get(2001213026), Assert.Single(shown));
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(InstallKey))
            key.SetValue(string.Empty, "installed");
        form.AboutButton.PerformClick();
        TestSupport.WaitFor(() => File.Exists(record) && File.ReadAllLines(record).Length == 4);
        string fallback = StringLookup.Get(2001214488) + " ";
        Assert.Equal(new[] { page, fallback + "http://h", fallback + "http://s", fallback + "http://w" }, File.ReadAllLines(record).Select(l => l.Trim()).OrderBy(l => l));
        Assert.Single(shown);
    }

    // After loading: the warning under the marker settings, then the weekly link started (here
    // through the fallback program) and its date written; the same day it is not started again.
    [Fact]
    public void PostLoadWarnsAndStartsTheWeeklyLinkOnceADay()
    {
        string marker = StringLookup.Get(2001213284);
        File.WriteAllText(LangFile, "[" + StringLookup.Get(2001213361) + "]\n" + StringLookup.Get(2001213315) + "=" + marker + "\n" + StringLookup.Get(2001213290) + "=" + marker + "\n");
        File.WriteAllText(LinksFile, "[" + StringLookup.Get(2001213196) + "]\n" + StringLookup.Get(2001213201) + "=http://weekly/{0}\n");
        string record = Recorder(StringLookup.Get(2001214488));
        List<string> shown = AnswerDialogs();
        Build();
        Load();
        TestSupport.WaitFor(() => File.Exists(record) && !string.IsNullOrEmpty(AppState.LangFile.Read(StringLookup.Get(2001213361), StringLookup.Get(2001213238))));
        Assert.Equal(StringLookup.Get(2001214488) + " http://weekly/" + AppState.HelpFile, File.ReadAllText(record).Trim());

        Call(form, "PostLoadWork");
        Thread.Sleep(1000);
        Assert.Single(File.ReadAllLines(record));
        Assert.Equal(2, shown.Count(t => t.Contains(StringLookup.Get(2001213223))));
    }

    [Fact]
    public void SplashShowsTheStatusAndClosesWhenTheStagesAreCounted()
    {
        Build();
        TestSupport.WaitFor(() => MainForm.SplashForm.Controls[1].Text == StringResolver.Get(-730715927));
        Assert.True(form.UseWaitCursor);
        Load();
        Assert.True(MainForm.SplashForm.IsDisposed);
        Assert.False(form.UseWaitCursor);
    }

    [Fact]
    public void TabsTakeTheThemeTextsAndSwitchAndABusyTabHoldsTheClose()
    {
        string icon = Dir + StringResolver.Get(-730715535) + StringLookup.Get(2001214832) + StringResolver.Get(-730717295);
        using (Bitmap image = new Bitmap(16, 16))
            image.Save(icon, System.Drawing.Imaging.ImageFormat.Png);
        Build();
        File.Delete(icon);
        WriteTheme("ColorWindowBore=#112233\nColorBackGround=#445566\n");
        AppState.Config = new SettingsStore(AppState.ThemePath);
        Load();
        Button main = Get<Button>(form, "butMain"), ghosts = Get<Button>(form, "butGhosts");
        Assert.Equal(ColorTranslator.FromHtml("#112233"), Get<Panel>(form, "panelMain").BackColor);
        Assert.Equal(StringResolver.Get(-730714442), main.Text);
        Assert.Equal(StringResolver.Get(-730714439), ghosts.Text);
        Assert.NotNull(main.Image);
        Assert.Null(ghosts.Image);

        Call(form, "Main_Form_GhostButton_Click", ghosts, EventArgs.Empty);
        Assert.Equal(ColorTranslator.FromHtml("#112233"), ghosts.BackColor);
        Assert.Equal(ColorTranslator.FromHtml("#445566"), main.BackColor);

        MainForm.ImagePanelInstance.Watcher.Repository.SetPendingChanges(true);
        System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 200 };
        answer.Tick += (s, e) =>
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().OfType<ErrorDialog>().ToArray())
                open.DialogResult = DialogResult.Cancel;
        };
        answer.Start();
        FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
        Call(form, "Main_Form_OnClosing", form, closing);
        answer.Stop();
        MainForm.ImagePanelInstance.Watcher.Repository.SetPendingChanges(false);
        Assert.True(closing.Cancel);
    }

    [Fact]
    public void FirstTabListsAndFollowsTheWatchedRegistryKey()
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RunKey))
        {
            key.SetValue("tok1", "one");
            Build();
            Load();
            Assert.Contains(TestSupport.Entries(0), e => e.getName() == "tok1" && e.GetItemPath() == "one");
            // The registry keys open through the notification stand-in (Windows' registry handles).
            Func<int> openKeys = () => ((System.Collections.ICollection)typeof(NativeMethods).GetField("openKeys", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Count;
            Thread.Sleep(500);
            int open = openKeys();

            key.SetValue("tok2", "two");
            TestSupport.WaitFor(() => TestSupport.Entries(0).Any(e => e.getName() == "tok2"));
            key.SetValue("tok1", "uno");
            TestSupport.WaitFor(() => TestSupport.Entries(0).Any(e => e.getName() == "tok1" && e.GetItemPath() == "uno"));
            key.DeleteValue("tok2");
            TestSupport.WaitFor(() => !TestSupport.Entries(0).Any(e => e.getName() == "tok2"));
            Assert.Equal(1, TestSupport.Entries(0).Count(e => e.getName() == "tok1"));
            Assert.Equal(TestSupport.Entries(0).Count, MainForm.PreviewPanelInstance.EntryList.Items.Count);
            // Each pass reopens the watched keys and closes those of the pass before.
            TestSupport.WaitFor(() => openKeys() <= open);
        }
    }

    [Fact]
    public void SecondTabListsAndFollowsTheStorageFolder()
    {
        Build();
        string storage = MainForm.ImagePanelInstance.Watcher.Repository.GetStoragePath();
        string watched = StringResolver.Resolve(-730710979);
        Directory.CreateDirectory(Path.Combine(storage, "p1"));
        File.WriteAllText(Path.Combine(storage, "p1", watched), "first\n");
        Load();
        TestSupport.WaitFor(() => TestSupport.Entries(1).Any(e => e.getName() == "p1" && e.GetItemDescription() == "first"));

        Directory.CreateDirectory(Path.Combine(storage, "p2"));
        Thread.Sleep(500);
        File.WriteAllText(Path.Combine(storage, "p2", watched), "other\n");
        TestSupport.WaitFor(() => TestSupport.Entries(1).Any(e => e.getName() == "p2"));
        File.WriteAllText(Path.Combine(storage, "p1", watched), "second\n");
        TestSupport.WaitFor(() => TestSupport.Entries(1).Any(e => e.getName() == "p1" && e.GetItemDescription() == "second"));
        Directory.Delete(Path.Combine(storage, "p2"), true);
        TestSupport.WaitFor(() => TestSupport.Entries(1).Count == 1);
    }

    [Fact]
    public void SettingsFileChangeReloadsBothTabs()
    {
        File.WriteAllText(SettingsFile, "[a]\n");
        Build();
        Load();
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RunKey))
            key.SetValue("tok3", "three");
        string storage = MainForm.ImagePanelInstance.Watcher.Repository.GetStoragePath();
        Directory.CreateDirectory(Path.Combine(storage, "p3"));
        File.WriteAllText(Path.Combine(storage, "p3", StringResolver.Resolve(-730710979)), "x\n");
        Thread.Sleep(1000);
        Application.DoEvents();
        Assert.Empty(TestSupport.Entries(0).Concat(TestSupport.Entries(1)));

        File.AppendAllText(SettingsFile, "b=1\n");
        TestSupport.WaitFor(() => TestSupport.Entries(0).Any(e => e.getName() == "tok3") && TestSupport.Entries(1).Any(e => e.getName() == "p3"));
    }
}
