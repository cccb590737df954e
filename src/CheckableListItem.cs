using System.Windows.Forms;

public sealed class CheckableListItem : ListViewItem
{
    private CheckableListItem source;

    /// <summary>
    /// Kept apart from ListViewItem.Checked, so setting it never changes the displayed checkbox.
    /// </summary>
    private bool isChecked;

    public CheckableListItem()
    {
    }

    public CheckableListItem(CheckableListItem value) : base()
    {
        // Keeps a clone rather than the passed item, so later edits to value don't reach it. A
        // null value throws here, and this item's own text stays empty.
        source = (CheckableListItem) value.Clone();
    }

    public CheckableListItem(string value) : base(value)
    {
    }

    public CheckableListItem(string value, int value2) : base(value, value2)
    {
    }

    public bool GetIsChecked()
    {
        return isChecked;
    }

    public void SetIsChecked(bool value)
    {
        isChecked = value;
    }
}
