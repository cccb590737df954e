using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// The screens that no menu opens: the report export on a running main window (built behind its
// install check the way MainWindowTests does), and the settings page on AppConfig's statics.
public class RemainingScreensTests : IDisposable
{
    // The first tab's second watched key, which no other test uses.
    static readonly string RunKey = StringResolver.Resolve(-730694658);
    MainForm form;
    string storage;

    public void Dispose()
    {
        if (form == null)
            return;
        form.Dispose();
        Registry.CurrentUser.DeleteSubKeyTree(RunKey, false);
        if (storage != null && Directory.Exists(storage))
            Directory.Delete(storage, true);
        if (AppState.ThemePath != null && Directory.Exists(AppState.ThemePath))
            Directory.Delete(AppState.ThemePath, true);
    }

    static void Call(object target, string name, params object[] args)
    {
        Type type = target as Type ?? target.GetType();
        type.GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null)
            .Invoke(target is Type ? null : target, args);
    }

    [Fact]
    public void ReportExportWritesTheListsOfTheRunningTabs()
    {
        // Main after its start guard, then Main_Form_Load's loading of the two tabs.
        Call(typeof(MainForm), "LoadGlobals");
        AppState.Config = new SettingsStore(AppState.ThemePath);
        MainForm.SplashForm = null;
        Thread splash = new Thread(() => Call(typeof(MainForm), "work_CreateSplashWindow"));
        splash.Start();
        form = new MainForm();
        Assert.NotEqual(IntPtr.Zero, form.Handle);
        storage = MainForm.ImagePanelInstance.Watcher.Repository.GetStoragePath();
        string profile = Path.Combine(storage, "rp", StringResolver.Resolve(-730710979));
        Directory.CreateDirectory(Path.GetDirectoryName(profile));
        File.WriteAllText(profile, "desc\n");
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RunKey))
            key.SetValue("rep", profile);
        new Thread(() => Call(form, "LoadImagePanelData")).Start();
        MainForm.PreviewPanelInstance.LoadData();
        TestSupport.WaitFor(() => !splash.IsAlive && TestSupport.Entries(1).Count > 0);

        // The Save button's step after the user picked the file.
        string report = Path.Combine(TestSupport.NewFolder(), "report.txt");
        using (ReportExportForm export = new ReportExportForm())
        {
            // A save into a missing folder fails; the user's second try writes the report once.
            Assert.ThrowsAny<Exception>(() => Call(export, "SaveReport", Path.Combine(report, "none.txt")));
            Call(export, "SaveReport", report);
        }
        string text = File.ReadAllText(report);
        Assert.Equal(text.IndexOf("@Title_Export_Info_Date_Time"), text.LastIndexOf("@Title_Export_Info_Date_Time"));
        Assert.Contains("@Title_Export_Script_Path: " + profile + "\r\n\t@Title_Export_Script_Hash: " + FileChecker.GetMD5Hash(profile), text);
        Assert.Contains("@Title_Export_Desktop_Opt, 1 items found", text);
        Assert.Contains("@Title_Export_Script_Registry: \r\n\t@Title_Export_Script_Description: desc", text);
        Assert.DoesNotContain("@Title_Export_Script_Opt", text);
    }

    [Fact]
    public void BaseWindowSettingsTellWhichKeysExist()
    {
        // AppBase's settings file; asking for a key or section leaves the file as it was.
        string ini = Path.Combine(TestSupport.NewFolder(), "AAinit.ini");
        File.WriteAllText(ini, "[Source]\r\nBrowser=iexplore.exe\r\n");
        FileStore settings = new FileStore(ini);
        Assert.True(settings.SectionExists("Source"));
        Assert.True(settings.KeyExists("Source", "Browser"));
        Assert.False(settings.KeyExists("Source", "WorkingDirectory"));
        Assert.False(settings.SectionExists("Links"));
        Assert.Equal("iexplore.exe", settings.ReadValue("Source", "Browser"));
    }

    [Fact]
    public void SettingsPageSavesAChangedOption()
    {
        // The settings file, texts and theme that AppConfig's InitializeSettings sets up.
        string dir = TestSupport.NewFolder(), ini = Path.Combine(dir, "settings.ini");
        AppConfig.SettingsFile = new IniFile(ini);
        AppConfig.Localizer = new Localizer();
        AppConfig.ThemeReader = new SettingsStore(dir);
        string option = StringTable.Get(-365102900);
        using (SettingsPanel panel = new SettingsPanel())
        {
            CheckBox first = (CheckBox)panel.Controls[option];
            Assert.True(first.Checked);
            // A lone minus sign typed into the limit box counts as no entry.
            NumericUpDown limit = (NumericUpDown)panel.Controls[StringTable.Get(-365102707)];
            limit.Controls.OfType<TextBox>().First().Text = "-";
            Call(limit, "OnKeyUp", new KeyEventArgs(Keys.OemMinus));
            Assert.Equal(1, limit.Value);
            first.Checked = false;
            panel.SaveSettings();
        }
        Assert.Equal(StringTable.Get(-365112715), new IniFile(ini).ReadValue(StringTable.Get(-365103973), StringTable.Get(-365102951)));
        using (SettingsPanel panel = new SettingsPanel())
            Assert.False(((CheckBox)panel.Controls[option]).Checked);
    }
}
