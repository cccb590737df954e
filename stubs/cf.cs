// Stand-in for the Windows API declarations of cf (kernel32 LoadLibrary/FreeLibrary, user32
// LoadString/SendMessage, shlwapi SHLoadIndirectString, uxtheme SetWindowTheme). There are no
// Windows modules or resource strings here: loading fails and lookups find nothing; window and
// theme calls do nothing.
using System;
using System.Text;

internal static class cf
{
    /// <summary>LoadLibrary: no Windows modules here.</summary>
    public static IntPtr afc(string fileName) { return IntPtr.Zero; }

    /// <summary>FreeLibrary.</summary>
    public static bool tw(IntPtr module) { return module != IntPtr.Zero; }

    /// <summary>LoadString: no string resources here, so nothing is copied.</summary>
    public static int ts(IntPtr module, uint id, StringBuilder buffer, int size)
    {
        buffer.Length = 0;
        return 0;
    }

    /// <summary>SHLoadIndirectString: no resources here, so it fails (E_FAIL).</summary>
    public static int ts(string source, StringBuilder buffer, int size, IntPtr reserved)
    {
        return unchecked((int)0x80004005);
    }

    /// <summary>SendMessage: no window messages here.</summary>
    public static IntPtr ts(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam) { return IntPtr.Zero; }

    /// <summary>SetWindowTheme: no themes here; reports success (S_OK).</summary>
    public static int ts(IntPtr hWnd, string subAppName, string subIdList) { return 0; }
}
