using System.Windows.Forms;

/// <summary>
/// The colour table NoBorderToolStripRenderer draws with: the standard professional colours.
/// </summary>
public sealed class CustomColorTable : ProfessionalColorTable
{
}
