// Stand-in for the Windows API kernel32/shlwapi/user32/uxtheme/gdi32 declarations of NativeMethods. The INI, file and disk calls do the
// real work in managed code (ProfileApi); window and theme calls do nothing.
using System;
using System.Text;

internal partial class NativeMethods
{
    protected NativeMethods() { }

    public static int GetPrivateProfileString(string section, string key, string def, StringBuilder buffer, int size, string file)
    {
        return ProfileApi.Get(section, key, def, buffer, size, file);
    }

    /// <summary>A 0 section lists the section names.</summary>
    public static int GetPrivateProfileString(int section, string key, string def, byte[] buffer, int size, string file)
    {
        return ProfileApi.Get(null, key, def, buffer, size, file);
    }

    /// <summary>A 0 key lists the key names of the section.</summary>
    public static int GetPrivateProfileString(string section, int key, string def, byte[] buffer, int size, string file)
    {
        return ProfileApi.Get(section, null, def, buffer, size, file);
    }

    public static int WritePrivateProfileString(string section, string key, string value, string file)
    {
        return ProfileApi.Write(section, key, value, file);
    }

    /// <summary>A 0 value removes the key.</summary>
    public static int WritePrivateProfileString(string section, string key, int value, string file)
    {
        return ProfileApi.Write(section, key, null, file);
    }

    /// <summary>A 0 key removes the section.</summary>
    public static int WritePrivateProfileString(string section, int key, string value, string file)
    {
        return ProfileApi.Write(section, null, value, file);
    }

    public static int GetDiskFreeSpace(string root, out uint sectorsPerCluster, out uint bytesPerSector, out uint freeClusters, out uint totalClusters)
    {
        return ProfileApi.GetDiskFreeSpace(root, out sectorsPerCluster, out bytesPerSector, out freeClusters, out totalClusters);
    }

    public static uint GetCompressedFileSize(string path, out uint high)
    {
        return ProfileApi.GetCompressedFileSize(path, out high);
    }

    public static bool PathFileExists(string path)
    {
        return ProfileApi.PathFileExists(path);
    }

    public static uint SearchPath(string folder, string fileName, string extension, uint size, StringBuilder buffer, string filePart)
    {
        return ProfileApi.SearchPath(folder, fileName, extension, size, buffer);
    }

    /// <summary>No WOW64 file-system redirection here.</summary>
    public static bool Wow64DisableWow64FsRedirection(ref IntPtr oldValue) { return true; }

    public static bool Wow64RevertWow64FsRedirection(IntPtr oldValue) { return true; }

    /// <summary>ICONINFO (GetIconInfo): hbmMask is the mask bitmap, hbmColor the colour bitmap.</summary>
    public struct IconInfo
    {
        public bool fIcon;
        public int xHotspot;
        public int yHotspot;
        public IntPtr hbmMask;
        public IntPtr hbmColor;
    }

    /// <summary>GetIconInfo: no icon handles here, so it fails and the caller uses Cursor.Size.</summary>
    public static bool GetIconInfo(IntPtr icon, ref IconInfo info) { return false; }

    /// <summary>SendMessage: no window messages here.</summary>
    public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam) { return IntPtr.Zero; }

    /// <summary>SetWindowTheme: no themes here; reports success (S_OK).</summary>
    public static int SetWindowTheme(IntPtr hWnd, string subAppName, string subIdList) { return 0; }

    /// <summary>DeleteObject.</summary>
    public static bool DeleteObject(IntPtr handle) { return handle != IntPtr.Zero; }
}
