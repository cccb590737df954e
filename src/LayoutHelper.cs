using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Registers the program's identity with the Windows shell (taskbar grouping by exe name). That
/// shell has no counterpart under Mono, so only the name is kept.
/// </summary>
public static class AppInfo
{
    public static string Name { get; private set; }

    public static void Register(string exeName)
    {
        Name = exeName;
    }
}

/// <summary>Layout and colour steps of the About window.</summary>
public static class LayoutHelper
{
    /// <summary>Shows the product name and version of the program in the window's labels.</summary>
    public static void ShowProductNameAndVersion(Form form)
    {
        foreach (Control c in form.Controls.Find("labelProductName", true))
        {
            c.Text = Application.ProductName;
        }
        foreach (Control c in form.Controls.Find("labelVersion", true))
        {
            c.Text = Application.ProductVersion;
        }
    }

    /// <summary>Gives every control, and the controls inside it, the text colour.</summary>
    public static void SetColor(Control.ControlCollection controls, Color color)
    {
        foreach (Control c in controls)
        {
            c.ForeColor = color;
            SetColor(c.Controls, color);
        }
    }
}

public static class TextHeightExtensions
{
    /// <summary>
    /// Height of the text word-wrapped to width (on one line when singleLine), plus padding.
    /// </summary>
    public static int GetPaddedTextHeight(this string text, int width, int padding, bool singleLine)
    {
        TextFormatFlags flags = singleLine ? TextFormatFlags.SingleLine : TextFormatFlags.WordBreak;
        return TextRenderer.MeasureText(text ?? string.Empty, Control.DefaultFont, new Size(width, 0), flags).Height + padding;
    }
}
