using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Window placement and style helpers of the base window and its dialogs.
/// </summary>
public static class StringHelper
{
	/// <summary>
	/// The base window's two-phase style switch: false while it is built, true once it is shown.
	/// It is the same switch as WindowHelper.ApplyTheme.
	/// </summary>
	public static void SetWindowLeftToRight(Form _form, bool _ready)
	{
		WindowHelper.ApplyTheme(_form, _ready);
	}

	/// <summary>
	/// Centres the form on the working area of its screen. Before the form is shown (_shown false)
	/// this leaves the placement to StartPosition; once shown it moves the form.
	/// </summary>
	public static void CenterScreen(Form _form, bool _shown = false)
	{
		if (!_shown)
		{
			_form.StartPosition = FormStartPosition.CenterScreen;
			return;
		}
		Rectangle _area = Screen.FromControl(_form).WorkingArea;
		_form.Location = new Point(_area.Left + (_area.Width - _form.Width) / 2, _area.Top + (_area.Height - _form.Height) / 2);
	}

	public static string GetWindowsVersion()
	{
		return Environment.OSVersion.VersionString;
	}
}
