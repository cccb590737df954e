using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// The suite's grouped list: a ListView that shows its items in groups and keeps what the
/// designer serialised for it (the per-column width table and its entry list) and whether its
/// groups may collapse. The programs use it as AppListView (the About window), ItemListView
/// (AppConfig) and ImageButton (the AppSettings updater) with their own member names. Collapsible groups are a Windows list-view
/// message (LVM_SETGROUPINFO) that Mono's ListView lacks, so the mode is kept and the groups show
/// expanded.
/// </summary>
public class AppListView : ListView
{
    public enum CollapseMode { None, Collapsible }

    public AppListView()
    {
        ColumnWidths = new Dictionary<int, int>();
        Entries = new List<AppEntry>();
    }

    /// <summary>Width per column index from the designer resources; null is read as empty.</summary>
    public Dictionary<int, int> ColumnWidths { get; set; }

    public List<AppEntry> Entries { get; set; }

    public CollapseMode GroupCollapse { get; private set; }

    public void SetGroupCollapse(CollapseMode mode)
    {
        GroupCollapse = mode;
    }

    public void LoadColumnWidths(Dictionary<int, int> widths)
    {
        ColumnWidths = widths ?? new Dictionary<int, int>();
    }

    public void LoadEntries(List<AppEntry> entries)
    {
        Entries = entries ?? new List<AppEntry>();
    }
}

/// <summary>An entry of AppListView.Entries as the designer serialises it.</summary>
[Serializable]
public class AppEntry
{
}

/// <summary>A column entry of ItemListView.ColumnInfos as the designer serialises it.</summary>
[Serializable]
public class ColumnInfo
{
}

/// <summary>The grouped list under the names AppConfig uses.</summary>
public class ItemListView : AppListView
{
    public enum ListViewOptions { None = (int)CollapseMode.None, Collapsible = (int)CollapseMode.Collapsible }

    public ItemListView()
    {
        ColumnInfos = new List<ColumnInfo>();
    }

    public ListViewOptions Mode
    {
        get { return (ListViewOptions)GroupCollapse; }
        set { SetGroupCollapse((CollapseMode)value); }
    }

    public void SetGroupState(ListViewOptions mode)
    {
        Mode = mode;
    }

    public void SetColumnWidths(Dictionary<int, int> widths)
    {
        LoadColumnWidths(widths);
    }

    public Dictionary<int, int> CheckBoxColumnIndexes
    {
        get { return ColumnWidths; }
        set { LoadColumnWidths(value); }
    }

    public List<ColumnInfo> ColumnInfos { get; set; }

    public void SetColumns(List<ColumnInfo> columns)
    {
        ColumnInfos = columns ?? new List<ColumnInfo>();
    }

    public int SortColumn { get; set; }

    public int SortColumnIndex
    {
        get { return SortColumn; }
        set { SortColumn = value; }
    }
}

/// <summary>The grouped list under the name the AppSettings updater uses.</summary>
public class ImageButton : AppListView
{
    public enum GroupState { None = (int)CollapseMode.None, Collapsible = (int)CollapseMode.Collapsible }

    public void SetGroupState(GroupState mode)
    {
        SetGroupCollapse((CollapseMode)mode);
    }
}
