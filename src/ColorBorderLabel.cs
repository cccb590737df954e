/*
 * A Label that draws a one-pixel solid border over its normal painting, with a separate color for
 * each of the four sides. Each color sits in its own field and starts as Transparent. Each setter
 * stores its color and invalidates the control, so the next paint uses the new color. The aliased
 * setters forward to those same four setters, and resizing forces an immediate repaint so the
 * border follows the new client area.
 */
using System.Drawing;
using System.Windows.Forms;

public sealed class ColorBorderLabel : Label
{
    private Color _top;
    private Color _bottom;
    private Color _right;
    private Color _left;

    public ColorBorderLabel()
    {
        // UserPaint makes the control paint itself through OnPaint, which is where the border is
        // drawn.
        this.SetStyle(ControlStyles.UserPaint, true);
        // All sides start Transparent, so no border is visible until a setter is given an opaque
        // color.
        this._left = Color.Transparent;
        this._bottom = Color.Transparent;
        this._right = Color.Transparent;
        this._top = Color.Transparent;
    }

    public Color GetTopBorderColor()
    {
        return this._top;
    }

    public void SetTopBorderColor(Color value)
    {
        this._top = value;
        // Invalidate schedules a repaint rather than drawing now, so OnPaint picks up the new
        // color on the next paint.
        this.Invalidate();
    }

    public Color GetBottomBorderColor()
    {
        return this._bottom;
    }

    public void SetBottomBorderColor(Color value)
    {
        this._bottom = value;
        this.Invalidate();
    }

    public Color GetRightBorderColor()
    {
        return this._right;
    }

    public void SetRightBorderColor(Color value)
    {
        this._right = value;
        this.Invalidate();
    }

    public Color GetLeftBorderColor()
    {
        return this._left;
    }

    public void SetLeftBorderColor(Color value)
    {
        this._left = value;
        this.Invalidate();
    }

    // The names the other programs use for the setters (MainForm's BorderedPanel, AppBase's
    // ColorFrame), in their designer order bottom, top, right, left.
    public void SetHeadLightColor(Color value) { SetBottomBorderColor(value); }
    public void SetBoreColor(Color value) { SetTopBorderColor(value); }
    public void SetTailLightColor(Color value) { SetRightBorderColor(value); }
    public void SetBumperColor(Color value) { SetLeftBorderColor(value); }
    public void setBackgroundColorFont(Color value) { SetBottomBorderColor(value); }
    public void setBackgroundLableColor(Color value) { SetTopBorderColor(value); }
    public void setBackgroungBodyColor(Color value) { SetRightBorderColor(value); }
    public void setBackgroungFooterColor(Color value) { SetLeftBorderColor(value); }
    public void SetLinearGradientColor1(Color value) { SetBottomBorderColor(value); }
    public void SetLinearGradientColor2(Color value) { SetTopBorderColor(value); }
    public void SetLinearGradientColor3(Color value) { SetRightBorderColor(value); }
    public void SetLinearGradientColor4(Color value) { SetLeftBorderColor(value); }

    protected override void OnSizeChanged(System.EventArgs e)
    {
        base.OnSizeChanged(e);

        try
        {
            // Refresh invalidates and repaints at once, so the border moves to the new
            // ClientRectangle edges; any exception it throws is swallowed and the resize still
            // completes.
            this.Refresh();
        }
        catch
        {
        }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        // The base label text and background are drawn first, so the border lands on top of them.
        base.OnPaint(e);

        // DrawBorder takes the sides in the order left, top, right, bottom, each 1 pixel wide and
        // Solid; for a 100x20 client area the lines fall on the outermost pixel rows and columns.
        ControlPaint.DrawBorder(
            e.Graphics,
            this.ClientRectangle,
            this._left,
            1,
            ButtonBorderStyle.Solid,
            this._top,
            1,
            ButtonBorderStyle.Solid,
            this._right,
            1,
            ButtonBorderStyle.Solid,
            this._bottom,
            1,
            ButtonBorderStyle.Solid);
    }
}
