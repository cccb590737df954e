// Stand-in for the Windows API declarations of NativeInterop (kernel32 CopyMemory/MoveFileEx,
// shell32 SHFileOperation, user32 GetIconInfo/SendMessage, uxtheme SetWindowTheme, gdi32
// DeleteObject). Memory and file calls do the real work in managed code; window and theme
// calls do nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

internal static class NativeInterop
{
    /// <summary>ICONINFO: hbmMask is the mask bitmap, hbmColor the colour bitmap.</summary>
    public struct NativeBitmapHandles
    {
        public bool fIcon;
        public int xHotspot;
        public int yHotspot;
        public IntPtr hbmMask;
        public IntPtr hbmColor;
    }

    /// <summary>MoveFileEx flags.</summary>
    [Flags]
    public enum ShellOptions
    {
        ReplaceExisting = 1,
        CopyAllowed = 2,
        DelayUntilReboot = 4,
        WriteThrough = 8
    }

    /// <summary>SHFILEOPSTRUCT: hwnd owner, wFunc function (3 = delete), pFrom source list, pTo
    /// target, fFlags flags, fAnyOperationsAborted set when an operation was aborted,
    /// hNameMappings name mappings, lpszProgressTitle progress title.</summary>
    public struct ShellFileOperation
    {
        public IntPtr hwnd;
        public uint wFunc;
        public IntPtr pFrom;
        public IntPtr pTo;
        public ushort fFlags;
        public int fAnyOperationsAborted;
        public IntPtr hNameMappings;
        public string lpszProgressTitle;
    }

    public static void CopyMemory(IntPtr destination, IntPtr source, uint length)
    {
        byte[] bytes = new byte[length];
        Marshal.Copy(source, bytes, 0, (int)length);
        Marshal.Copy(bytes, 0, destination, (int)length);
    }

    /// <summary>GetIconInfo: no icon handles here, so it fails and the caller uses Cursor.Size.</summary>
    public static bool GetIconInfo(IntPtr icon, ref NativeBitmapHandles info) { return false; }

    /// <summary>MoveFileEx: a move or delete at the next reboot cannot be scheduled here, so it
    /// fails; any other move is done at once.</summary>
    public static bool MoveFileEx(string source, string destination, ShellOptions options)
    {
        if ((options & ShellOptions.DelayUntilReboot) != 0)
            return false;
        try
        {
            if (destination == null)
                File.Delete(source);
            else
            {
                if ((options & ShellOptions.ReplaceExisting) != 0 && File.Exists(destination))
                    File.Delete(destination);
                File.Move(source, destination);
            }
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>SHFileOperation: deletes (function 3) the files and folders of the
    /// null-separated source list; 0 means success.</summary>
    public static int SHFileOperation(ref ShellFileOperation operation)
    {
        if (operation.wFunc != 3 || operation.pFrom == IntPtr.Zero)
            return 0x78;
        List<string> paths = new List<string>();
        for (int offset = 0; ; )
        {
            string path = Marshal.PtrToStringUni(new IntPtr(operation.pFrom.ToInt64() + offset));
            if (string.IsNullOrEmpty(path))
                break;
            paths.Add(path);
            offset += (path.Length + 1) * 2;
        }
        foreach (string path in paths)
        {
            try
            {
                if (Directory.Exists(path))
                    Directory.Delete(path, true);
                else if (File.Exists(path))
                    File.Delete(path);
                else
                    return 2;
            }
            catch
            {
                return 5;
            }
        }
        return 0;
    }

    /// <summary>SendMessage: no window messages here.</summary>
    public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam) { return IntPtr.Zero; }

    /// <summary>SetWindowTheme: no themes here; reports success (S_OK).</summary>
    public static int SetWindowTheme(IntPtr hWnd, string subAppName, string subIdList) { return 0; }

    /// <summary>DeleteObject.</summary>
    public static bool DeleteObject(IntPtr handle) { return handle != IntPtr.Zero; }
}
