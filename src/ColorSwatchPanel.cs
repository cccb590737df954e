/*
 * A Label that paints a one-pixel border with a separate color on each of its four sides; the main
 * window uses it for the header, the tab frames and the content frame. All sides start
 * transparent, so no border shows until a color is set.
 */
using System;
using System.Drawing;
using System.Management;
using System.Windows.Forms;

public sealed class ColorSwatchPanel : Label
{

	private Color topBorderColor = default;

	private Color bottomBorderColor = default;

	private Color rightBorderColor = default;

	private Color leftBorderColor = default;

	public ColorSwatchPanel()
		: base()
	{
		SetStyle(ControlStyles.UserPaint, true);
		topBorderColor = System.Drawing.Color.Transparent;
		bottomBorderColor = System.Drawing.Color.Transparent;
		rightBorderColor = System.Drawing.Color.Transparent;
		leftBorderColor = System.Drawing.Color.Transparent;
	}

			/// <summary>
			/// Each side has a getter and a setter overload; setters invalidate so the border is
			/// repainted with the new color.
			/// </summary>
			public Color TopBorderColor()
	{
		return topBorderColor;
	}

	public void TopBorderColor(Color value)
	{
		topBorderColor = value;
		Invalidate();
	}

			public Color BottomBorderColor()
	{
		return bottomBorderColor;
	}

	public void BottomBorderColor(Color value)
	{
		bottomBorderColor = value;
		Invalidate();
	}

			public Color RightBorderColor()
	{
		return rightBorderColor;
	}

	public void RightBorderColor(Color value)
	{
		rightBorderColor = value;
		Invalidate();
	}

			public Color LeftBorderColor()
	{
		return leftBorderColor;
	}

	public void LeftBorderColor(Color value)
	{
		leftBorderColor = value;
		Invalidate();
	}

			/// <summary>
			/// Repaints immediately on resize so the border follows the new edges instead of
			/// leaving stale lines.
			/// </summary>
			protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged(e);
		try
		{
			Refresh();
		}
		catch
		{
		}
	}

		/// <summary>
		/// The border is drawn after the label's own painting, over its outermost pixels.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		ControlPaint.DrawBorder(e.Graphics, ClientRectangle, leftBorderColor, 1, ButtonBorderStyle.Solid, topBorderColor, 1, ButtonBorderStyle.Solid, rightBorderColor, 1, ButtonBorderStyle.Solid, bottomBorderColor, 1, ButtonBorderStyle.Solid);
	}

}
