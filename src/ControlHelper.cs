using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// The common look of the program's windows and views, and the list of backup groups.
/// </summary>
public static class ControlHelper
{
    /// <summary>
    /// Gives every button and tool strip in the control's tree the hand cursor.
    /// </summary>
    public static void Apply(Control control)
    {
        if (control is ButtonBase || control is ToolStrip)
        {
            control.Cursor = Cursors.Hand;
        }
        foreach (Control child in control.Controls)
        {
            Apply(child);
        }
    }

    public static void ApplyChangeToControls(Control control) { Apply(control); }

    public static void SetMouseCursorHandHelp(Control control) { Apply(control); }

    /// <summary>
    /// Sets the back colour of the controls and of everything they hold.
    /// </summary>
    public static void SetBackColorRecursive(Control.ControlCollection controls, Color color)
    {
        foreach (Control control in controls)
        {
            control.BackColor = color;
            SetBackColorRecursive(control.Controls, color);
        }
    }

    /// <summary>
    /// Sets the back colour of a tool strip or menu and of its items.
    /// </summary>
    public static void SetBackColorRecursive(ToolStrip strip, Color color)
    {
        strip.BackColor = color;
        foreach (ToolStripItem item in strip.Items)
        {
            item.BackColor = color;
        }
    }

    public static void ApplyChangeToControls(Control.ControlCollection controls, Color color) { SetBackColorRecursive(controls, color); }

    public static void ApplyChangeToControls(ToolStrip strip, Color color) { SetBackColorRecursive(strip, color); }

    /// <summary>
    /// Hides a window (false) while it is laid out and themed, and shows it again (true).
    /// </summary>
    public static void SetWindowVisibilityLock(Form form, bool visible)
    {
        form.Opacity = visible ? 1 : 0;
    }

    public static void SetWindowVisibilityLock(Form form) { SetWindowVisibilityLock(form, true); }

    /// <summary>
    /// The height of the text wrapped at width in the message box font (bold when asked), plus padding.
    /// </summary>
    public static int GetTextHeight(string text, int width, int padding, bool bold)
    {
        return TextRenderer.MeasureText(text, Font(bold), new Size(width, 0), TextFormatFlags.WordBreak).Height + padding;
    }

    /// <summary>
    /// The width of the text on one line in the message box font (bold when asked).
    /// </summary>
    public static int GetTextWidth(string text, bool bold)
    {
        return TextRenderer.MeasureText(text, Font(bold)).Width;
    }

    private static Font Font(bool bold)
    {
        return bold ? new Font(SystemFonts.MessageBoxFont, FontStyle.Bold) : SystemFonts.MessageBoxFont;
    }

    /// <summary>
    /// The backup groups: the folders under StartupPath\Groups, by name or full path, sorted on request.
    /// </summary>
    public static List<string> GetGroupsList(bool fullPaths, bool sorted)
    {
        List<string> groups = new List<string>();
        if (Directory.Exists(Application.StartupPath + "\\Groups"))
        {
            groups = Directory.GetDirectories(Application.StartupPath + "\\Groups").Select(d => fullPaths ? d : Path.GetFileName(d.Replace('\\', Path.DirectorySeparatorChar))).ToList();
        }
        if (sorted)
        {
            groups.Sort();
        }
        return groups;
    }

    /// <summary>
    /// An indirect resource reference such as "@shell32.dll,-21" without its "@" and quotes
    /// (used by ShellResourceLoader).
    /// </summary>
    public static string StripReference(string reference)
    {
        return reference.Trim().TrimStart('@').Trim('"');
    }

    /// <summary>
    /// The reference with its environment variables expanded (used by ShellResourceLoader).
    /// </summary>
    public static string ExpandEnvironmentVariables(string reference)
    {
        return System.Environment.ExpandEnvironmentVariables(reference);
    }
}
