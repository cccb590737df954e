/*
 * Tree view that swallows one window message before the base control sees it. Once its handle
 * exists, it sends an extended style and, on NT 6 or later outside the designer, sets a window
 * theme.
 */
using System;
using System.Windows.Forms;

public sealed class NoDoubleClickTreeView : TreeView
{
    readonly int setExtendedStyleMessage = 0x112C;
    readonly int doubleBufferStyle = 4;
    public NoDoubleClickTreeView()
    {
    }
    protected override void WndProc(ref Message m)
    {
        // This message gets a zero result and returns early, so TreeView's own handling never
        // runs.
        if (m.Msg == 0x0203)
        {
            m.Result = IntPtr.Zero;
            return;
        }
        base.WndProc(ref m);
    }
    protected override void OnHandleCreated(EventArgs e)
    {
        Win32Api.SendMessage(Handle, setExtendedStyleMessage, (IntPtr)doubleBufferStyle, (IntPtr)doubleBufferStyle);
        base.OnHandleCreated(e);
        if (!DesignMode && Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
        {
            Win32Api.SetWindowTheme(Handle, TextLookup.aav(-1440957923), null);
        }
    }
}
