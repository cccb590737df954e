using System.Windows.Forms;

public sealed class NoBorderToolStripRenderer : ToolStripProfessionalRenderer
{
	public NoBorderToolStripRenderer()
		: base(new CustomColorTable())
	{
		RoundedEdges = false;
	}

	protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
	{
	}

	protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
	{
		// Exact type match: subclasses of ToolStrip or TooltipToolStrip, and other strips such as
		// MenuStrip, still get the base border.
		if (e.ToolStrip.GetType() != typeof(TooltipToolStrip) && e.ToolStrip.GetType() != typeof(ToolStrip))
		{
			base.OnRenderToolStripBorder(e);
		}
	}

}
