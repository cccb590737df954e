using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// ToolStrip that shows its own tooltips after the system hover delay. TooltipText is the fallback
/// when no item is under the cursor.
/// </summary>
public sealed class TooltipToolStrip:  ToolStrip {

    private ToolStripItem hoveredItem;
    private Point lastMouseLocation;
    private System.Windows.Forms.Timer hoverTimer;
    public ToolTip HoverToolTip;
    public int TooltipDuration = 5000;
    public string TooltipText;
    public bool UseCursorHotSpot;

    public TooltipToolStrip() {
        // The built-in item tooltips are off so they never appear alongside HoverToolTip.
        ShowItemToolTips = false;
        hoverTimer = new System.Windows.Forms.Timer();
        hoverTimer.Enabled = false;
        hoverTimer.Interval = System.Windows.Forms.SystemInformation.MouseHoverTime;
        hoverTimer.Tick += new EventHandler(OnHoverTimerTick);

        HoverToolTip = new ToolTip();
    }

    protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e) {
        base.OnMouseMove(e);
        ToolStripItem item = this.GetItemAt(e.Location);
        // Only a change of item under the cursor, including to or from empty space, restarts the
        // countdown. Moving within one item does not.
        if (!Object.ReferenceEquals(this.hoveredItem, item)) {
            this.hoveredItem = item;
            this.lastMouseLocation = e.Location;
            if (!(this.HoverToolTip == null)) {
                this.HoverToolTip.Hide(this);
            }
            this.hoverTimer.Stop();
            this.hoverTimer.Start();
        }
    }

    /// <summary>
    /// Clicking an item hides a tooltip that is showing.
    /// </summary>
    protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e) {
        base.OnMouseClick(e);
        ToolStripItem item = this.GetItemAt(e.Location);
        if (item != null && !(this.HoverToolTip == null)) {
            this.HoverToolTip.Hide(this);
        }
    }

    protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e) {
        base.OnMouseUp(e);
        ToolStripItem item = this.GetItemAt(e.Location);
    }

    // hides the ToolTip when we move away 
    protected override void OnMouseLeave(System.EventArgs e) {
        base.OnMouseLeave(e);
        this.hoverTimer.Stop();
        if (!(this.HoverToolTip == null)) {
            this.HoverToolTip.Hide(this);
        }
        this.lastMouseLocation = new Point(-50, -50);
        this.hoveredItem = null;
    }

    private void OnHoverTimerTick(Object sender, System.EventArgs e) {
        // One-shot: a tooltip is shown once per hover and again only after the hovered item
        // changes.
        this.hoverTimer.Stop();

        try {
            // cursor size may vary, according to the resolution, display scaling is active or not and the selected cursor size
            System.Drawing.Point tipLocation;
            if (this.UseCursorHotSpot) {
                // tooltip position is a position above cursor hotspot 
                tipLocation = this.PointToClient(new System.Drawing.Point(Control.MousePosition.X, Control.MousePosition.Y - CursorMetrics.GetCursorSize(System.Windows.Forms.Cursor.Current) - Cursor.Current.HotSpot.Y));
            } else {
                tipLocation = this.PointToClient(new System.Drawing.Point(Control.MousePosition.X, Control.MousePosition.Y + CursorMetrics.GetCursorSize(System.Windows.Forms.Cursor.Current)));
            }
            if (this.hoveredItem == null) {
                if (!(this.TooltipText == null) && this.TooltipText.Length > 0) {
                    if (this.HoverToolTip == null) {
                        this.HoverToolTip = new ToolTip();
                    }
                    this.HoverToolTip.Show(this.TooltipText, this, tipLocation, this.TooltipDuration);
                }
            } else if (!(this.hoveredItem is ToolStripDropDownButton) && !(this.hoveredItem is ToolStripSplitButton) || this.hoveredItem is ToolStripDropDownButton && !((ToolStripDropDownButton)this.hoveredItem).DropDown.Visible || this.hoveredItem is ToolStripSplitButton && !((ToolStripSplitButton)this.hoveredItem).DropDown.Visible) {
                // Disabled items and items with empty tooltip text show nothing.
                if (!(this.hoveredItem.ToolTipText == null) && this.hoveredItem.ToolTipText.Length > 0 && !(this.HoverToolTip == null) && this.hoveredItem.Enabled) {
                    if (this.HoverToolTip == null) {
                        this.HoverToolTip = new ToolTip();
                    }
                    this.HoverToolTip.Show(this.hoveredItem.ToolTipText, this, tipLocation, this.TooltipDuration);
                }
            }
        } catch {
        }
    }

    protected override void Dispose(bool disposing) {
        base.Dispose(disposing);
        if (disposing) {
            this.hoverTimer.Dispose();
            this.HoverToolTip.Dispose();
        }
    }

}
