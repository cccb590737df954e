using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// The start guard of the main window: only one copy of the program runs at a time. The copy that
/// starts first holds an OS lock on a file named after the program in the temp folder until it
/// ends; a second copy cannot take it.
/// </summary>
public static class StartupGate
{
    private static FileStream instance;

    public static bool Check()
    {
        try
        {
            instance = new FileStream(Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            instance.Lock(0, 1);
            return true;
        }
        catch (IOException)
        {
            return false;
        }
    }
}

/// <summary>
/// Per-program registration and window handling by handle or title.
/// </summary>
public static class WindowHandleHelper
{
    /// <summary>The name the running program registered under.</summary>
    public static string InstanceName;

    public static void RegisterInstance(string exeName)
    {
        InstanceName = exeName;
    }

    /// <summary>Brings the window with this handle to the front.</summary>
    public static void ForceForeground(IntPtr handle)
    {
        Form form = Control.FromHandle(handle) as Form;
        if (form != null)
            form.Activate();
    }

    /// <summary>Closes this program's open windows that carry the title.</summary>
    public static void CloseWindow(string windowName)
    {
        foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
        {
            if (form.Text == windowName)
                form.BeginInvoke(new Action(form.Close));
        }
    }
}

/// <summary>
/// Window-wide switches: the two-phase "window ready" style and the program's registration.
/// </summary>
public static partial class WindowHelper
{
    /// <summary>
    /// While a window is being built (ready false) it shows the wait cursor; once it is ready the
    /// normal cursor comes back.
    /// </summary>
    public static void ApplyTheme(Form form, bool ready = false)
    {
        form.UseWaitCursor = !ready;
    }

    public static void RegisterApplication(string exeName)
    {
        WindowHandleHelper.RegisterInstance(exeName);
    }

    public static void ForceForeground(IntPtr handle)
    {
        WindowHandleHelper.ForceForeground(handle);
    }

    /// <summary>Replaces every occurrence, ignoring case (ComponentRegistrar matches its markers so).</summary>
    public static string ReplaceText(string text, string oldText, string newText)
    {
        return MachineKeyProvider.ReplaceText(text, oldText, newText);
    }
}

/// <summary>
/// Names of files: the product title of a program, the base name of a path.
/// </summary>
public static class PathHelper
{
    /// <summary>The product name in the file's version information, else its name without extension.</summary>
    public static string GetFileTitle(string file)
    {
        try
        {
            string product = FileVersionInfo.GetVersionInfo(file).ProductName;
            if (!string.IsNullOrEmpty(product))
                return product;
        }
        catch
        {
        }
        return GetBaseName(file);
    }

    public static string GetBaseName(string file)
    {
        return Path.GetFileNameWithoutExtension(file);
    }

    public static bool IsDirectory(string path)
    {
        return PathChecks.IsDirectory(path);
    }
}

/// <summary>
/// The background colour behind the composed tab icon.
/// </summary>
public static class ColorProvider
{
    /// <summary>The theme's main background colour when asked for and set, else the highlight colour.</summary>
    public static Color GetColor(bool fromTheme)
    {
        string value = fromTheme && AppState.Config != null ? AppState.Config.ReadValue("ColorMainBackGround") : string.Empty;
        return string.IsNullOrEmpty(value) ? SystemColors.Highlight : AppState.Config.ConvertFromHTML(value);
    }
}

/// <summary>
/// Start-up work of the base window: the theme folder it reads from exists. BaseWindowBuilt is set
/// once the base window is built, so its thread has set up the fonts.
/// </summary>
public static class StartupHelper
{
    public static readonly System.Threading.ManualResetEvent BaseWindowBuilt = new System.Threading.ManualResetEvent(false);

    public static void Initialize()
    {
        if (!string.IsNullOrEmpty(AppState.ThemePath) && !Directory.Exists(AppState.ThemePath))
            Directory.CreateDirectory(AppState.ThemePath);
        BaseWindowBuilt.Set();
    }
}
