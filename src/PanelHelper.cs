using System.Windows.Forms;

/// <summary>
/// Keeps a resized tab view drawn without flicker, as the checkpoints view does on its resize.
/// </summary>
public static class PanelHelper
{
    public static void ExpandPanel(UserControl panel)
    {
        WindowHelper.SetDoubleBuffered(panel);
    }
}
