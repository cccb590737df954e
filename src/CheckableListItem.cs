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

    public CheckableListItem(CheckableListItem item) : base()
    {
        // Keeps a clone rather than the passed item, so later edits to item don't reach it. A
        // null item throws here, and this item's own text stays empty.
        source = (CheckableListItem) item.Clone();
    }

    public CheckableListItem(string text) : base(text)
    {
    }

    public CheckableListItem(string text, int imageIndex) : base(text, imageIndex)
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
