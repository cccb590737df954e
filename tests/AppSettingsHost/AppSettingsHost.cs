// Test host of the updater dialog (tests/UpdaterTests.cs). The dialog's constructor checks the
// company name of its own exe and of the calling program, and ends the process when they differ:
// this host builds the same dialog behind those checks, doing the constructor's steps without
// them, and then runs it as Main does. Usage: AppSettingsHost STEP QUERY, where QUERY is the
// caller's name that ReadCommandLine would take from its path, and STEP says what the user does
// once the list is shown: "ok" presses OK, "update" presses the update button. Every message box
// is answered with OK and printed as "dialog: title|header|text"; the list is printed as
// "item: text|version". After a "context" step the host prints the built context and ends.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;

internal static class AppSettingsHost
{
    private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

    [STAThread]
    private static void Main(string[] args)
    {
        AppSettings form = Build(args[1]);
        if (args[0] == "context")
        {
            BorderColorLabel list = (BorderColorLabel)typeof(AppSettings).GetField("_pnlList", Any).GetValue(form);
            Console.WriteLine("back: " + form.BackColor.ToArgb() + " list left edge: " + list.GetLeftColor().ToArgb());
            Console.WriteLine("title: " + form.Text + " autoupdate: " + AppSettings.IsAutoUpdate);
            return;
        }
        bool acted = false;
        Timer user = new Timer { Interval = 200 };
        user.Tick += delegate
        {
            foreach (Form open in Application.OpenForms)
            {
                if (open is MessageDialog dialog && dialog.Visible)
                {
                    List<string> texts = new List<string> { dialog.Text };
                    foreach (Control control in dialog.Controls)
                        if (control is Label)
                            texts.Add(control.Text);
                    Console.WriteLine("dialog: " + string.Join("|", texts));
                    dialog.DialogResult = DialogResult.OK;
                    return;
                }
            }
            Button restore = (Button)typeof(AppSettings).GetField("_btnRestore", Any).GetValue(form);
            ListView list = (ListView)typeof(AppSettings).GetField("_lv", Any).GetValue(form);
            if (acted || list.Items.Count == 0 || !restore.Enabled)
                return;
            acted = true;
            foreach (ListViewItem item in list.Items)
                Console.WriteLine("item: " + item.Text + "|" + item.SubItems[1].Text);
            ((Button)typeof(AppSettings).GetField(args[0] == "update" ? "_btnRestore" : "_btnOk", Any).GetValue(form)).PerformClick();
        };
        user.Start();
        Application.Run(form);
    }

    /// <summary>
    /// The constructor's steps in its order, less ReadCommandLine's and VerifyExecutable's checks.
    /// </summary>
    private static AppSettings Build(string query)
    {
        Application.EnableVisualStyles();
        AppSettings form = (AppSettings)FormatterServices.GetUninitializedObject(typeof(AppSettings));
        typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(form, null);
        Call(form, "InitializeComponent");
        ProcessHelper.Initialize(Path.GetFileNameWithoutExtension(Application.ExecutablePath));
        // InitContext up to ReadCommandLine.
        Control.CheckForIllegalCrossThreadCalls = false;
        AppSettings.Translator = new Translator();
        AppSettings.SettingsStore = new IniFile(Application.StartupPath + ResourceStrings.Get(-2132072851));
        AppSettings.LegacySettings = new IniFile(Application.StartupPath + ResourceStrings.Get(-2132072847));
        AppSettings.LoadedBitmaps = new List<Bitmap>();
        AppSettings.IconSize = SystemFonts.MessageBoxFont.Height * 2;
        AppSettings.ImageCache = new ImageCache(AppSettings.IconSize);
        AppSettings.IsRightToLeft = AppSettings.Translator.IsLoaded();
        string theme = AppSettings.SettingsStore.Read(ResourceStrings.Get(-2132072958), ResourceStrings.Get(-2132072944));
        AppSettings.ThemeFolder = Application.StartupPath + (string.IsNullOrEmpty(theme) ? ResourceStrings.Get(-2132072916) : ResourceStrings.Get(-2132072910) + theme);
        AppSettings.ThemeSettings = new SettingsStore(AppSettings.ThemeFolder);
        AppSettings.IsAutoUpdate = AppSettings.SettingsStore.Read(ResourceStrings.Get(-2132070978), ResourceStrings.Get(-2132073023)).ToLower() == ResourceStrings.Get(-2132072983);
        // ReadCommandLine past its check, then the rest of InitContext.
        AppSettings.IsStandalone = false;
        typeof(AppSettings).GetField("_query", Any).SetValue(form, query);
        typeof(AppSettings).GetField("updateFiles", Any).SetValue(form, new List<UpdateResponseData>());
        AppSettings.Updater = new UpdateService(form, query);
        AppSettings.Telemetry = new Telemetry();
        PermissionFixer.Run();
        MachineKeyProvider.SetStyleForm(form);
        Call(form, "ApplyStyleToControls");
        Call(form, "ApplyLanguageToControls");
        Call(form, "AjustControls");
        Call(form, "InitializeLanguage");
        MachineKeyProvider.SetStyleForm(form, false);
        return form;
    }

    private static void Call(AppSettings form, string method)
    {
        typeof(AppSettings).GetMethod(method, Any).Invoke(form, null);
    }
}
