using System;
using System.Text.RegularExpressions;

/// <summary>
/// Machine key of the licence file and the path text helpers (FilePathResolver and FileLocator
/// use them).
/// </summary>
public static class MachineKeyProvider {
    /// <summary>
    /// The key the licence file is encrypted with: bound to this machine by its name, so a licence
    /// file copied from another machine does not decrypt.
    /// </summary>
    public static string pk() {
        return Environment.MachineName;
    }

    /// <summary>
    /// Expands the environment variables in a path, e.g. "%windir%\a.exe".
    /// </summary>
    public static string ExpandPath(string path) {
        return Environment.ExpandEnvironmentVariables(path);
    }

    /// <summary>
    /// Replaces every occurrence of oldText, ignoring case, so a test with ToLower().Contains
    /// before the call always finds what it replaces.
    /// </summary>
    public static string ReplaceText(string text, string oldText, string newText) {
        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(oldText)) {
            return text;
        }
        return Regex.Replace(text, Regex.Escape(oldText), (newText ?? string.Empty).Replace("$", "$$"), RegexOptions.IgnoreCase);
    }

    // The names AppSettings, LoadingOverlay and BannerHelper give the helpers of ControlHelper:
    // the common look, hide/show while built.
    public static void SetStyleForm(System.Windows.Forms.Form form) { ControlHelper.Apply(form); }
    public static void SetStyleForm(System.Windows.Forms.Form form, bool visible) { ControlHelper.SetWindowVisibilityLock(form, visible); }
}
