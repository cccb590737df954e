using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

/// <summary>
/// Gives the current user back the right to change a folder before a retried delete.
/// </summary>
public static class PermissionFixer {
    /// <summary>
    /// At start: the program's folder, where the updater keeps its settings and stages its
    /// downloads, gets the same fix.
    /// </summary>
    public static void Run() {
        GrantFullControl(System.Windows.Forms.Application.StartupPath);
    }

    /// <summary>
    /// Clears the folder's read-only attribute and grants the current user full control over it
    /// and everything below it. Failures are ignored; the retried delete reports them.
    /// </summary>
    public static void GrantFullControl(string folder) {
        try {
            DirectoryInfo info = new DirectoryInfo(folder);
            info.Attributes &= ~FileAttributes.ReadOnly;
            DirectorySecurity security = info.GetAccessControl();
            security.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().Name, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
            info.SetAccessControl(security);
        } catch {
        }
    }
}
