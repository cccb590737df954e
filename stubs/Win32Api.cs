// Stand-in for the Windows API declarations of Win32Api (kernel32 LoadLibrary/FreeLibrary, user32
// LoadString/SendMessage, shlwapi SHLoadIndirectString, uxtheme SetWindowTheme). There are no
// Windows modules or resource strings here: loading fails and lookups find nothing; window and
// theme calls do nothing.
using System;
using System.Text;

internal static class Win32Api
{
    /// <summary>LoadLibrary: no Windows modules here.</summary>
    public static IntPtr LoadLibrary(string fileName) { return IntPtr.Zero; }

    /// <summary>FreeLibrary.</summary>
    public static bool FreeLibrary(IntPtr module) { return module != IntPtr.Zero; }

    /// <summary>LoadString: no string resources here, so nothing is copied.</summary>
    public static int LoadString(IntPtr module, uint id, StringBuilder buffer, int size)
    {
        buffer.Length = 0;
        return 0;
    }

    /// <summary>SHLoadIndirectString: no resources here, so it fails (E_FAIL).</summary>
    public static int SHLoadIndirectString(string source, StringBuilder buffer, int size, IntPtr reserved)
    {
        return unchecked((int)0x80004005);
    }

    /// <summary>SendMessage: no window messages here.</summary>
    public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam) { return IntPtr.Zero; }

    /// <summary>SetWindowTheme: no themes here; reports success (S_OK).</summary>
    public static int SetWindowTheme(IntPtr hWnd, string subAppName, string subIdList) { return 0; }
}
