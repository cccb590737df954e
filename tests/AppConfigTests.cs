using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// AppConfig's jobs. Its executable check stays in force, so the tests build the window the way its
// constructor does, behind that check, on real data under the program folder: two groups, a folder
// backup (with its registry file) and a registry package, a record whose backup is gone, and the
// core database that checkpoints copy.
public class AppConfigTests : IDisposable
{
    private static readonly string Dir = Application.StartupPath;
    private static readonly string Boxes = Path.Combine(Dir, "Boxes");
    private static readonly string Index = Path.Combine(Boxes, "History.xml");
    private static readonly string Theme = Dir + TextLookup.Get(-1440964469);
    private static readonly string Launcher = Dir + TextLookup.Get(-1440964163);
    private readonly string origin = TestSupport.NewFolder();
    private readonly List<Form> dialogs = new List<Form>();
    private AppConfig form;

    public AppConfigTests()
    {
        Dispose();
        foreach (string group in new[] { "G1", "G2" })
        {
            Directory.CreateDirectory(Path.Combine(Dir, "Groups", group));
            File.WriteAllText(Path.Combine(Dir, "Groups", group, "group.xml"), "<Group Name=\"Group " + group + "\"/>");
            Directory.CreateDirectory(Path.Combine(Boxes, group));
        }
        string folder = Path.Combine(Boxes, "G1", "20261201 101010");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "1.dat"), "file text");
        File.WriteAllText(Path.Combine(folder, "Backup.BAA"), "type_Directory\t\t" + origin + "/sub\ntype_Normal\t1.dat\t" + origin + "/sub/a.txt\n");
        File.WriteAllText(folder + "/20261201 101010_MainFolder.dat", Registry("Folder", "v", "String", "text"));
        File.WriteAllText(Path.Combine(Boxes, "G2", "20261202 111111.dat"), Registry("Package", "n", "DWord", "7"));
        File.WriteAllText(Index, "<History>" + Record(1, "type_Directory", "G1", "20261201 101010") + Record(2, "type_Zip_Package", "G2", "20261202 111111.dat") + Record(3, "type_Directory", "G2", "20261203 121212") + "</History>");
        Directory.CreateDirectory(Theme);
        File.WriteAllText(Theme + "/AAbout", "[__n36ce50187cd18637086a1642]\n-1440961503=10,20,30\n-1440964153=200,200,200\n");
        Directory.CreateDirectory(Path.Combine(Dir, "Languages"));
        File.WriteAllText(Path.Combine(Dir, "Languages", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName + ".ini"), "[-1440961059]\n-1440964323=Saved items\n");
        using (Bitmap image = new Bitmap(16, 16))
            image.Save(Theme + TextLookup.Get(-1440961224) + "magnify");
    }

    public void Dispose()
    {
        form?.Dispose();
        foreach (string dir in new[] { Boxes, Path.Combine(Dir, "Groups"), Path.Combine(Dir, "Checkpoints"), Path.Combine(Dir, "Languages"), Theme })
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        foreach (string file in new[] { Theme + TextLookup.Get(-1440961224) + "magnify", Launcher, Launcher + ".args" })
            File.Delete(file);
        Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\H5Test", false);
    }

    private static string Record(int id, string kind, string location, string file) =>
        $"<Record Id=\"{id}\" Kind=\"{kind}\" Location=\"{location}\" FileName=\"{file}\" Section=\"Sec\" Label=\"Item{{0}}\" Order=\"{id}\" Date=\"Date{id}\">report</Record>";

    private static string Registry(string key, string name, string kind, string data) =>
        $"<RegistryBackup><Key Hive=\"CurrentUser\" View=\"Default\" Path=\"Software\\H5Test\\{key}\"><Value Name=\"{name}\" Kind=\"{kind}\">{data}</Value></Key></RegistryBackup>";

    // The constructor's steps, less VerifyExecutable.
    private AppConfig Open()
    {
        form = (AppConfig)FormatterServices.GetUninitializedObject(typeof(AppConfig));
        typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(form, null);
        Call(form, "InitializeComponent");
        WindowHandleHelper.RegisterInstance("AppConfig");
        Call(form, "InitializeSettings");
        Bootstrapper.Initialize();
        Call(form, "SetWindowSize");
        ControlHelper.Apply(form);
        foreach (string step in new[] { "ApplyTheme", "ApplyTexts", "LoadImages", "ArrangeControls", "CreateViews" })
            Call(form, step);
        form.Show();
        Application.DoEvents();
        return form;
    }

    private static T Get<T>(object owner, string field) =>
        (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

    private static void Call(object owner, string method) =>
        owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(owner, null);

    // Runs the step, answering each dialog it opens with its first button.
    private void Confirmed(object owner, string method, params object[] args)
    {
        using (Timer timer = new Timer { Interval = 100 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f is MessageDialog || f is PropertiesDialog).ToList())
                {
                    dialogs.Add(open);
                    ((Button)open.AcceptButton).PerformClick();
                }
            };
            timer.Start();
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(owner, args);
        }
    }

    private ListView Select(object view, string list, string text)
    {
        ListView items = Get<ListView>(view, list);
        items.Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true;
        return items;
    }

    private static string[] Records() =>
        System.Xml.Linq.XDocument.Load(Index).Root.Elements().Select(r => (string)r.Attribute("Id")).ToArray();

    // Started as its users start it: the executable check's dialog shows and the process ends after OK.
    [Fact]
    public void StartShowsTheIntegrityErrorAndEndsAfterOk()
    {
        string dir = TestSupport.DriverFolder("AppConfig");
        int code = TestSupport.RunMono(Path.Combine(dir, "driver.exe"), "start AppConfig", dir);
        ILookup<string, string> report = TestSupport.Report(Path.Combine(dir, "report.txt"));
        Assert.Equal(new[] { "InputDialog|" + TextLookup.Get(-1440964201) }, report["open"]);
        Assert.Empty(report["returned"]);
        Assert.NotEqual(0, code);
    }

    [Fact]
    public void WindowTakesSettingsAndSwitchesTabs()
    {
        Open();
        Assert.Equal("Saved items", form.Text);
        Panel saved = Get<Panel>(form, "savedItemsPanel"), checkpoints = Get<Panel>(form, "checkpointsPanel");
        Assert.Equal(Color.FromArgb(10, 20, 30), saved.BackColor);
        Assert.True(saved.Visible && !checkpoints.Visible);
        Get<Button>(form, "checkpointsButton").PerformClick();
        Assert.True(checkpoints.Visible && !saved.Visible);
        Get<Button>(form, "savedItemsButton").PerformClick();
        Assert.True(saved.Visible && !checkpoints.Visible);
        File.WriteAllText(Launcher, "#!/bin/sh\necho \"$@\" > \"$0.tmp\" && mv \"$0.tmp\" \"$0.args\"\n");
        System.Diagnostics.Process.Start("chmod", "+x \"" + Launcher + "\"").WaitForExit();
        Get<ToolStrip>(form, "toolStrip").Items[0].PerformClick();
        Assert.Equal(TextLookup.Get(-1440961182) + Path.GetFileNameWithoutExtension(Application.ExecutablePath), TestSupport.WaitForFile(Launcher + ".args").Trim());
    }

    [Fact]
    public void SavedItemsListByGroupPruneAndRefresh()
    {
        ListView list = Get<ListView>(Get<SavedItemsView>(Open(), "savedItemsView"), "MainListView");
        Assert.Equal(new[] { "Item2", "Item1" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
        Assert.Equal(new[] { "Group G2", "Group G1" }, list.Items.Cast<ListViewItem>().Select(i => i.Group.Header));
        Assert.Equal(new DateTime(2026, 12, 1, 10, 10, 10).ToString(), list.Items[1].SubItems[1].Text);
        Assert.Equal(new[] { "1", "2" }, Records());
        Directory.CreateDirectory(Path.Combine(Boxes, "G2", "20261204 131313"));
        File.WriteAllText(Index, File.ReadAllText(Index).Replace("</History>", Record(4, "type_Directory", "G2", "20261204 131313") + "</History>"));
        Get<ToolStripButton>(Get<SavedItemsView>(form, "savedItemsView"), "toolStripButtonClean").PerformClick();
        Assert.Equal("Item4", list.Items[0].Text);
    }

    [Fact]
    public void SavedItemsRestoreBothKinds()
    {
        SavedItemsView view = Get<SavedItemsView>(Open(), "savedItemsView");
        Select(view, "MainListView", "Item1");
        Call(view, "RestoreSelectedItem");
        Assert.Equal("file text", File.ReadAllText(origin + "/sub/a.txt"));
        Assert.Equal("text", Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\H5Test\Folder", "v", null));
        Assert.False(Directory.Exists(Path.Combine(Boxes, "G1", "20261201 101010")));
        Select(view, "MainListView", "Item2");
        Call(view, "RestoreSelectedItem");
        Assert.Equal(7, Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\H5Test\Package", "n", null));
        Assert.False(File.Exists(Path.Combine(Boxes, "G2", "20261202 111111.dat")));
        Assert.Empty(Records());
        Assert.Equal(0, Get<ListView>(view, "MainListView").Items.Count);
    }

    // A file that cannot be copied back keeps the backup and its record.
    [Fact]
    public void SavedItemsRestoreKeepsABackupNotAllCopied()
    {
        SavedItemsView view = Get<SavedItemsView>(Open(), "savedItemsView");
        Directory.CreateDirectory(origin + "/sub");
        File.WriteAllText(origin + "/sub/a.txt", "newer text");
        Select(view, "MainListView", "Item1");
        Call(view, "RestoreSelectedItem");
        Assert.Equal("newer text", File.ReadAllText(origin + "/sub/a.txt"));
        Assert.True(File.Exists(Path.Combine(Boxes, "G1", "20261201 101010", "1.dat")));
        Assert.Equal(new[] { "1", "2" }, Records());
    }

    [Fact]
    public void SavedItemsInfoThenDeleteAfterConfirmation()
    {
        SavedItemsView view = Get<SavedItemsView>(Open(), "savedItemsView");
        Select(view, "MainListView", "Item2");
        Confirmed(view, "ShowInfoWindow");
        ListView rows = Get<ListView>(dialogs.Single(), "listViewInfoView");
        Assert.Equal(AppConfig.ConfigurationKey + "Date2", rows.Items[1].Text);
        Confirmed(view, "DeleteSelectedItems");
        Assert.False(File.Exists(Path.Combine(Boxes, "G2", "20261202 111111.dat")));
        Assert.Equal(new[] { "1" }, Records());
        Assert.Equal("Item1", Get<ListView>(view, "MainListView").Items.Cast<ListViewItem>().Single().Text);
    }

    [Fact]
    public void CheckpointsAddRestoreDelete()
    {
        CheckpointBrowserControl view = Get<CheckpointBrowserControl>(Open(), "checkpointBrowser");
        Get<Button>(form, "checkpointsButton").PerformClick();
        ListView list = Get<ListView>(view, "lv");
        Assert.Empty(list.Items);
        string kept = File.ReadAllText(Index);
        Call(view, "tsbAdd_Click");
        Assert.Equal(2, list.Items.Count);
        File.WriteAllText(Index, "<History/>");
        list.Items[1].Selected = true;
        Confirmed(view, "tsmiRestore_Click");
        Assert.Equal(kept, File.ReadAllText(Index));
        list.Items[1].Selected = true;
        Confirmed(view, "tsmiDelete_Click");
        Assert.Single(list.Items);
    }

    // Enter restores the selected checkpoint, the Delete key deletes it.
    [Fact]
    public void CheckpointKeysRestoreAndDelete()
    {
        CheckpointBrowserControl view = Get<CheckpointBrowserControl>(Open(), "checkpointBrowser");
        Get<Button>(form, "checkpointsButton").PerformClick();
        ListView list = Get<ListView>(view, "lv");
        string kept = File.ReadAllText(Index);
        Call(view, "tsbAdd_Click");
        File.WriteAllText(Index, "<History/>");
        list.Items[1].Selected = true;
        Confirmed(list, "OnKeyPress", new KeyPressEventArgs('\r'));
        Assert.Equal(kept, File.ReadAllText(Index));
        Assert.Equal(2, list.Items.Count);
        list.Items[1].Selected = true;
        Confirmed(list, "OnKeyDown", new KeyEventArgs(Keys.Delete));
        Assert.Single(list.Items);
    }
}
