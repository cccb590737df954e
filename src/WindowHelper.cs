using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Window helpers shared by the programs (other parts of this class add their members).
/// </summary>
public static partial class WindowHelper
{
    /// <summary>
    /// Turns on the control's protected DoubleBuffered property, so it redraws without flicker.
    /// </summary>
    public static void SetDoubleBuffered(Control control)
    {
        typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, true, null);
    }
}
