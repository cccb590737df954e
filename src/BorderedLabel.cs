/// <summary>
/// A label that paints a one-pixel border on each side, each with its own colour. Transparent hides
/// that side.
/// </summary>
public sealed class BorderedLabel : System.Windows.Forms.Label
{

	public BorderedLabel() : base()
	{
		// UserPaint makes OnPaint run, so the borders are drawn over the label.
		SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
		topBorderColor = System.Drawing.Color.Transparent;
		bottomBorderColor = System.Drawing.Color.Transparent;
		rightBorderColor = System.Drawing.Color.Transparent;
		leftBorderColor = System.Drawing.Color.Transparent;
	}
	private System.Drawing.Color topBorderColor;
	private System.Drawing.Color bottomBorderColor;
	private System.Drawing.Color rightBorderColor;
	private System.Drawing.Color leftBorderColor;
	public System.Drawing.Color TopBorderColor()
	{
		return topBorderColor;
	}
	public void TopBorderColor(System.Drawing.Color value)
	{
		topBorderColor = value;
		this.Invalidate();
	}
	public System.Drawing.Color BottomBorderColor()
	{
		return bottomBorderColor;
	}
	public void BottomBorderColor(System.Drawing.Color value)
	{
		bottomBorderColor = value;
		this.Invalidate();
	}
	public System.Drawing.Color RightBorderColor()
	{
		return rightBorderColor;
	}
	public void RightBorderColor(System.Drawing.Color value)
	{
		rightBorderColor = value;
		this.Invalidate();
	}
	public System.Drawing.Color LeftBorderColor()
	{
		return leftBorderColor;
	}
	public void LeftBorderColor(System.Drawing.Color value)
	{
		leftBorderColor = value;
		this.Invalidate();
	}
	protected override void OnSizeChanged(System.EventArgs e)
	{
		base.OnSizeChanged(e);
		try
		{
			// A resize repaints at once so the borders follow the new client edges. Errors while
			// refreshing are ignored.
			this.Refresh();
		}
		catch
		{
		}
	}
	protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
	{
		base.OnPaint(e);
		System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, leftBorderColor, 1, System.Windows.Forms.ButtonBorderStyle.Solid, topBorderColor, 1, System.Windows.Forms.ButtonBorderStyle.Solid, rightBorderColor, 1, System.Windows.Forms.ButtonBorderStyle.Solid, bottomBorderColor, 1, System.Windows.Forms.ButtonBorderStyle.Solid);

	}
}
