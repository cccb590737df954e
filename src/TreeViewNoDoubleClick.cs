/*
 * TreeView that swallows one window message and, once its handle exists, sets the extended style
 * in doubleBufferStyle and, outside design mode on Windows NT 6 or later, a window theme.
 */
using System;
using System.Windows.Forms;

public sealed class TreeViewNoDoubleClick : TreeView {
    private readonly int setExtendedStyleMessage = 4396;

    private readonly int doubleBufferStyle = 4;

    public TreeViewNoDoubleClick() {
    }

    protected override void WndProc(ref Message message) {
        // Message 515 gets a zero result and returns before base.WndProc, so the TreeView never
        // handles it.
        if (message.Msg == 515) {
            message.Result = IntPtr.Zero;
            return;
        }
        base.WndProc(ref message);
    }

    protected override void OnHandleCreated(EventArgs e) {
        NativeInterop.SendMessage(this.Handle, setExtendedStyleMessage, (IntPtr)doubleBufferStyle, (IntPtr)doubleBufferStyle);
        base.OnHandleCreated(e);
        if (!this.DesignMode && Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6) {
            NativeInterop.SetWindowTheme(this.Handle, ResourceStrings.yv(-2132066490), null);
        }
    }

}
