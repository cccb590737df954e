/*
 * Paints a label with a one-pixel solid border whose four sides each take their own colour, drawn
 * over the normal label painting. Every setter stores its colour and invalidates, so the next
 * paint uses it. All sides start transparent, so no border shows until a colour is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public sealed class BorderColorLabel : Label {
    private Color topColor;

    private Color bottomColor;

    private Color rightColor;

    private Color leftColor;

    public BorderColorLabel() {
        // UserPaint makes the control draw itself through OnPaint, where the border is added.
        this.SetStyle(ControlStyles.UserPaint, true);
        this.topColor = Color.Transparent;
        this.bottomColor = Color.Transparent;
        this.rightColor = Color.Transparent;
        this.leftColor = Color.Transparent;
    }

    public Color GetTopColor() {
        return this.topColor;
    }

    public void SetTopColor(Color color) {
        this.topColor = color;
        this.Invalidate();
    }

    public Color GetBottomColor() {
        return this.bottomColor;
    }

    public void SetBottomColor(Color color) {
        this.bottomColor = color;
        this.Invalidate();
    }

    public Color GetRightColor() {
        return this.rightColor;
    }

    public void SetRightColor(Color color) {
        this.rightColor = color;
        this.Invalidate();
    }

    public Color GetLeftColor() {
        return this.leftColor;
    }

    public void SetLeftColor(Color color) {
        this.leftColor = color;
        this.Invalidate();
    }

    protected override void OnSizeChanged(EventArgs e) {
        base.OnSizeChanged(e);
        // Any exception from the immediate repaint is swallowed, so resizing goes on regardless.
        try {
            this.Refresh();
        } catch {
        }
    }

    protected override void OnPaint(PaintEventArgs e) {
        base.OnPaint(e);
        // The border lies inside the client area, on its outermost pixels.
        ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, this.leftColor, 1, ButtonBorderStyle.Solid, this.topColor, 1, ButtonBorderStyle.Solid, this.rightColor, 1, ButtonBorderStyle.Solid, this.bottomColor, 1, ButtonBorderStyle.Solid);
    }
}
