using System.Diagnostics;
using System.IO;

/// <summary>
/// File attributes and version information.
/// </summary>
public static class FileAttributeHelper {
    /// <summary>
    /// The company name in the file's version information.
    /// </summary>
    public static string GetCompanyName(string path) {
        return FileVersionInfo.GetVersionInfo(path).CompanyName;
    }

    /// <summary>
    /// Clears the read-only, hidden and system attributes, so the file can be deleted.
    /// </summary>
    public static void ClearBlockingAttributes(string path) {
        try {
            File.SetAttributes(path, File.GetAttributes(path) & ~(FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System));
        } catch {
        }
    }
}
