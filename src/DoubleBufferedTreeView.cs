using System;
using System.Windows.Forms;

/// <summary>
/// Tree view that turns on native double buffering and ignores double-clicks.
/// On Windows Vista or newer it also uses the explorer style.
/// </summary>
public sealed class DoubleBufferedTreeView : TreeView
{
	private const int WmLButtonDblClk = 0x203;

	private readonly int setExtendedStyleMessage = 4396;
	private readonly int doubleBufferStyle = 4;

	public DoubleBufferedTreeView()
	{
	}

	protected override void WndProc(ref Message m)
	{
		// The double-click never reaches the base handler, so neither the native control nor
		// TreeView events see it.
		if (m.Msg == WmLButtonDblClk)
		{
			m.Result = IntPtr.Zero;
			return;
		}

		base.WndProc(ref m);
	}

	protected override void OnHandleCreated(EventArgs e)
	{
		// Sent before base.OnHandleCreated, so HandleCreated handlers already see the style.
		NativeMethods.SendMessage(Handle, setExtendedStyleMessage, (IntPtr)doubleBufferStyle, (IntPtr)doubleBufferStyle);
		base.OnHandleCreated(e);

		// Major version 6 is Windows Vista.
		if (!DesignMode
			&& Environment.OSVersion.Platform == PlatformID.Win32NT
			&& Environment.OSVersion.Version.Major >= 6)
		{
			NativeMethods.SetWindowTheme(Handle, ResourceStrings.lr(-1211030434), null);
		}
	}
}
