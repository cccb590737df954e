using System.Drawing;
using System.Windows.Forms;

/// <summary>The icon of the running program, for its windows.</summary>
public static class IconProvider
{
    public static Icon GetApplicationIcon()
    {
        try
        {
            return Icon.ExtractAssociatedIcon(Application.ExecutablePath) ?? SystemIcons.Application;
        }
        catch
        {
            return SystemIcons.Application;
        }
    }

    public static Icon LoadIcon()
    {
        return GetApplicationIcon();
    }
}
