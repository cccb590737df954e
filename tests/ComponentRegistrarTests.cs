using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// The main window's tabs remove their selected entries on the Delete key through ComponentRegistrar,
// with and without backups; AppConfig's readers (ItemRepository, ArchiveReader, ScratchFile) list
// the backup and bring everything back, the way its saved-items tab restores.
public class ComponentRegistrarTests
{
    private static string R(int id) => StringResolver.Resolve(id);

    // The config text: a list holding the section's item, the section itself, and a list of two.
    private static readonly string ConfigText =
        R(-730716775) + "keep" + R(-730713434) + R(-730717047) + "Alpha" + R(-730716591) + R(-730716562)
        + R(-730711341) + "Alpha body" + R(-730711421) + R(-730716784)
        + R(-730716625) + "one" + R(-730711684) + "two" + R(-730711684) + R(-730716422);

    private static readonly string ConfigAfter =
        R(-730716775) + "keep" + R(-730716562) + R(-730716625) + "one" + R(-730711684) + R(-730716422);

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TabRemovesEachKindAndAppConfigRestoresIt(bool backups)
    {
        string dir = TestSupport.NewFolder();
        string keyPath = "Software\\" + R(-730716704) + Guid.NewGuid().ToString("N");
        string hkcu = "HKEY_CURRENT_USER\\" + keyPath;
        ItemRepository history = new ItemRepository();
        List<int> records = history.getBackupEntries(null).Select(r => r.getID()).ToList();
        ImagePanel panel = NewPanel(backups);
        string config = panel.Watcher.Repository.GetStoragePath() + R(-730711480);
        try
        {
            File.WriteAllText(config, ConfigText);
            File.WriteAllText(Path.Combine(dir, "f.txt"), "F");
            Directory.CreateDirectory(Path.Combine(dir, "d", "sub"));
            File.WriteAllText(Path.Combine(dir, "d", "sub", "g.txt"), "G");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath + "\\k\\sub"))
                key.SetValue("s", "S");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath + "\\v"))
            {
                key.SetValue("n", 5, RegistryValueKind.DWord);
                key.SetValue("kept", "K");
            }

            Select(panel, new ScanResult("File", "f.txt", Path.Combine(dir, "f.txt"), "", ""));
            Select(panel, new ScanResult("Folder", "d", Path.Combine(dir, "d"), "", ""));
            Select(panel, new ScanResult("RegistryKey", "k", "", "", hkcu + "\\k"));
            Select(panel, new ScanResult("RegistryValue", "n", "", "", hkcu + "\\v"));
            Select(panel, new ScanResult("ConfigSection", "Alpha", "", "Alpha", ""));
            Select(panel, new ScanResult("ConfigListEntry", "two", "", "", ""));
            PressDelete(panel.EntryList);
            TestSupport.WaitFor(() => !panel.IsBusy);

            Assert.False(File.Exists(Path.Combine(dir, "f.txt")));
            Assert.False(Directory.Exists(Path.Combine(dir, "d")));
            Assert.Null(Registry.CurrentUser.OpenSubKey(keyPath + "\\k"));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath + "\\v"))
                Assert.Equal(new[] { "kept" }, key.GetValueNames());
            Assert.Equal(ConfigAfter, File.ReadAllText(config));

            List<BackupEntry> added = history.getBackupEntries(null).Where(r => !records.Contains(r.getID())).ToList();
            if (!backups)
            {
                Assert.Empty(added);
                return;
            }
            // One record for all six, pointing at the file backup folder that also holds the registry file.
            BackupEntry record = Assert.Single(added);
            Assert.Equal(EntryKinds.EntryKind.type_Directory, record.getDataType());
            Assert.Equal("6", record.getOrder());
            string folder = Application.StartupPath + R(-730716715) + record.getFileName();
            ArchiveReader reader = new ArchiveReader(folder);
            foreach (ArchiveEntry item in reader.GetEntries(null))
            {
                if (item.GetEntryType() == EntryKinds.EntryKind.type_Directory)
                    Directory.CreateDirectory(item.getOriginalPath());
                else
                    File.Copy(Path.Combine(folder, item.getName()), item.getOriginalPath());
            }
            reader.Close();
            string registryFile = folder + R(-730713384) + record.getFileName() + R(-730713243) + "MainFolder.dat";
            new ScratchFile(true, null).RestoreFrom(registryFile);

            Assert.Equal("F", File.ReadAllText(Path.Combine(dir, "f.txt")));
            Assert.Equal("G", File.ReadAllText(Path.Combine(dir, "d", "sub", "g.txt")));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath + "\\k\\sub"))
                Assert.Equal("S", key.GetValue("s"));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath + "\\v"))
                Assert.Equal(5, key.GetValue("n"));
        }
        finally
        {
            DropNewRecords(history, records);
            Registry.CurrentUser.DeleteSubKeyTree(keyPath, false);
            Directory.Delete(dir, true);
            File.Delete(config);
        }
    }

    // The first tab of the main window, built and loaded as Main does behind the install check:
    // Delete removes exactly the selected value and sub-key of a watched key, records a registry
    // package, shows what it removed and rescans; the package's file brings both back.
    [Fact]
    public void RegistryTabRemovesTheSelectedValueAndSubKey()
    {
        string runKey = R(-730693639);
        ItemRepository history = new ItemRepository();
        List<int> records = history.getBackupEntries(null).Select(r => r.getID()).ToList();
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(runKey))
        {
            key.SetValue("v1", "one");
            key.SetValue("kept", "K");
            using (RegistryKey sub = key.CreateSubKey("k1"))
                sub.SetValue("s", "S");
        }
        using (MainWindowTests window = new MainWindowTests())
        {
            try
            {
                window.Build();
                window.Load();
                ListView list = MainForm.PreviewPanelInstance.EntryList;
                TestSupport.WaitFor(() => list.Items.Count == 3);
                Assert.NotEqual(IntPtr.Zero, list.Handle);
                foreach (ListViewItem item in list.Items)
                    item.Selected = item.Text != "kept";
                List<string> shown = window.AnswerDialogs();
                PressDelete(list);
                TestSupport.WaitFor(() => shown.Count == 1 && list.Items.Count == 1);

                Assert.Contains("k1", shown[0]);
                Assert.Contains("v1", shown[0]);
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(runKey))
                {
                    Assert.Equal(new[] { "kept" }, key.GetValueNames());
                    Assert.Empty(key.GetSubKeyNames());
                }
                BackupEntry record = Assert.Single(history.getBackupEntries(null), r => !records.Contains(r.getID()));
                Assert.Equal(EntryKinds.EntryKind.type_Zip_Package, record.getDataType());
                Assert.Equal("2", record.getOrder());
                new ScratchFile(true, null).RestoreFrom(Application.StartupPath + R(-730716715) + record.getFileName());
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(runKey))
                {
                    Assert.Equal("one", key.GetValue("v1"));
                    using (RegistryKey sub = key.OpenSubKey("k1"))
                        Assert.Equal("S", sub.GetValue("s"));
                }
            }
            finally
            {
                DropNewRecords(history, records);
            }
        }
    }

    // A registry value found in neither view is an error, also after one that was removed.
    [Fact]
    public void MissingRegistryValueIsAnError()
    {
        string keyPath = "Software\\" + R(-730716704) + Guid.NewGuid().ToString("N");
        ItemRepository history = new ItemRepository();
        List<int> records = history.getBackupEntries(null).Select(r => r.getID()).ToList();
        NewPanel(true);
        try
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
                key.SetValue("a", "A");
            var entries = new List<ComponentEntry>
            {
                new ComponentEntry(new ScanResult("RegistryValue", "a", "", "", "HKEY_CURRENT_USER\\" + keyPath)),
                new ComponentEntry(new ScanResult("RegistryValue", "b", "", "", "HKEY_CURRENT_USER\\" + keyPath)),
            };
            Assert.True(new ComponentRegistrar(entries, TestSupport.NewFolder()).Execute());
        }
        finally
        {
            DropNewRecords(history, records);
            Registry.CurrentUser.DeleteSubKeyTree(keyPath, false);
        }
    }

    // The Delete key as the tab's list receives it.
    private static void PressDelete(ListView list)
    {
        typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(list, new object[] { new KeyEventArgs(Keys.Delete) });
    }

    // Drops the records a test added, with their backup folder or file.
    private static void DropNewRecords(ItemRepository history, List<int> records)
    {
        foreach (BackupEntry record in history.getBackupEntries(null).Where(r => !records.Contains(r.getID())))
        {
            string path = Application.StartupPath + R(-730716715) + record.getFileName();
            if (Directory.Exists(path))
                Directory.Delete(path, true);
            File.Delete(path);
            File.Delete(path + R(-730713384) + record.getFileName() + R(-730713243) + "MainFolder.dat");
            history.deleteBoxItem(record.getID());
        }
    }

    // The tab as the main window sets it up: texts, the settings INI with the backup switch, the worker.
    private static ImagePanel NewPanel(bool backups)
    {
        AppState.EnvInfo = new EnvironmentInfo();
        AppState.LangFile = new IniFile(Path.Combine(TestSupport.NewFolder(), "s.ini"));
        AppState.LangFile.WriteValue(R(-730716704), R(-730713598), backups ? "" : R(-730713086));
        AppState.BackgroundTaskFactory = new TaskFactory();
        ImagePanel panel = new ImagePanel(null);
        panel.CreateControl();
        return panel;
    }

    private static void Select(ImagePanel panel, ScanResult entry)
    {
        panel.EntryList.Items.Add(new ListViewItem(entry.getName()) { Tag = entry }).Selected = true;
    }
}
