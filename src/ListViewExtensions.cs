using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

public static class ListViewExtensions
{
	public static void BlockColumnResize(this CheckListView list, ColumnWidthChangingEventArgs e)
	{
		e.NewWidth = list.Columns[e.ColumnIndex].Width;
		e.Cancel = true;
	}

	public static void EnforceMinimumColumnWidth(this CheckListView list, ColumnWidthChangingEventArgs e)
	{
		if (list.ary().ContainsKey(e.ColumnIndex) && e.NewWidth < list.ary()[e.ColumnIndex])
		{
			e.NewWidth = list.ary()[e.ColumnIndex];
			list.Columns[e.ColumnIndex].Width = list.ary()[e.ColumnIndex];
			e.Cancel = true;
		}
	}

	public static void FillVirtualItemCache(this CheckListView list, CacheVirtualItemsEventArgs e)
	{
		if (list.agp() != null && e.StartIndex >= list.arx() && e.EndIndex <= list.arx() + list.agp().Count)
		{
			return;
		}
		list.agp(e.StartIndex);
		int num = list.agp().Count();
		int num2 = 0;
		for (int i = 0; i < num; i++)
		{
			num2 = (i + list.arx()) * (i + list.arx());
			list.agp()[i] = new CheckListViewItem(num2.ToString());
		}
	}

	public static void RetrieveVirtualItem(this CheckListView list, RetrieveVirtualItemEventArgs e)
	{
		if (list.agp() != null && e.ItemIndex >= list.arx() && e.ItemIndex < list.arx() + list.agp().Count)
		{
			e.Item = list.agp()[e.ItemIndex - list.arx()];
			return;
		}
		int num = e.ItemIndex * e.ItemIndex;
		e.Item = new CheckListViewItem(num.ToString());
	}

	public static void FindVirtualItemIndex(this CheckListView list, SearchForVirtualItemEventArgs e)
	{
		double result = 0.0;
		if (double.TryParse(e.Text, out result))
		{
			result = Math.Sqrt(result);
			result = Math.Round(result);
			e.Index = (int)result;
		}
	}

	public static void DrawItemDefault(this CheckListView list, DrawListViewItemEventArgs e)
	{
		e.DrawDefault = true;
		if (!e.Item.Checked)
		{
			e.Item.Checked = true;
			e.Item.Checked = false;
		}
	}

	public static void DrawHeaderDefault(this CheckListView list, DrawListViewColumnHeaderEventArgs e)
	{
		e.DrawDefault = true;
	}

	public static bool ToggleCheckAtStateImage(this CheckListView list, MouseEventArgs e)
	{
		ListViewHitTestInfo listViewHitTestInfo = list.HitTest(e.Location);
		ListViewHitTestLocations location = listViewHitTestInfo.Location;
		if (location == ListViewHitTestLocations.StateImage)
		{
			((CheckListViewItem)listViewHitTestInfo.Item).ko(!((CheckListViewItem)listViewHitTestInfo.Item).ko());
			listViewHitTestInfo.Item.Checked = ((CheckListViewItem)listViewHitTestInfo.Item).ko();
			list.Invalidate(listViewHitTestInfo.Item.Bounds);
			return true;
		}
		return false;
	}

	public static void ToggleCheckAtPoint(this CheckListView list, MouseEventArgs e)
	{
		CheckListViewItem item = (CheckListViewItem)list.GetItemAt(e.X, e.Y);
		if (item != null)
		{
			item.ko(!item.ko());
			item.Checked = item.ko();
			list.Items[item.Index].Checked = item.ko();
			list.Invalidate(item.Bounds);
		}
	}

	public static void SetAllChecked(this CheckListView list, bool isChecked)
	{
		list.BeginUpdate();
		int num = list.agp().Count;
		for (int i = 0; i < num; i++)
		{
			try
			{
				list.agp()[i].ko(isChecked);
				list.agp()[i].Checked = isChecked;
				list.Items[i].Checked = isChecked;
			}
			catch
			{
			}
		}
		list.EndUpdate();
	}

	public static int CountChecked(this CheckListView list)
	{
		int num = 0;
		int num2 = list.agp().Count;
		for (int i = 0; i < num2; i++)
		{
			if (list.agp()[i].ko())
			{
				num++;
			}
		}
		return num;
	}

	public static void SelectItemByText(this CheckListView list, string searchText)
	{
		ListViewItem listViewItem = list.agp().FirstOrDefault((CheckListViewItem item) => item.hy().ToLower().Contains(searchText.ToLower()));
		list.SelectedIndices.Clear();
		if (listViewItem != null)
		{
			int num = listViewItem.Index;
			if (num == -1)
			{
				num = list.Items.IndexOf(listViewItem);
			}
			list.SelectedIndices.Add(num);
			list.EnsureVisible(num);
		}
	}

	public static void SetAllCheckedParallel(this CheckListView list, bool deleteEntries)
	{
		list.BeginUpdate();
		list.SelectedIndices.Clear();
		LocalDatabaseWriter writer = new LocalDatabaseWriter();
		try
		{
			List<CheckListViewItem> remaining = new List<CheckListViewItem>();
			Parallel.ForEach(list.agp(), delegate(CheckListViewItem ListViewItem)
			{
				string text = string.Empty;
				string value = string.Empty;
				if (RegistryScanner.aao(ListViewItem, out text, out value))
				{
					if (deleteEntries)
					{
						if (RegistryScanner.aae(ListViewItem, text, value))
						{
							writer.QueueInsertRecord(DataStore.StatementKind.Delete, ListViewItem.hx(), ListViewItem.xm(), ListViewItem.aqr(), ListViewItem.ahy(), ListViewItem.xn(), ListViewItem.aqt());
						}
						else
						{
							lock (remaining) remaining.Add(ListViewItem);
						}
					}
					else if (RegistryScanner.aaf(ListViewItem, text, value))
					{
						writer.QueueInsertRecord(DataStore.StatementKind.Fix, ListViewItem.hx(), ListViewItem.xm(), ListViewItem.aqr(), ListViewItem.ahy(), ListViewItem.xn(), ListViewItem.aqt());
					}
					else
					{
						lock (remaining) remaining.Add(ListViewItem);
					}
				}
				else
				{
					lock (remaining) remaining.Add(ListViewItem);
				}
			});
			list.agp(new List<CheckListViewItem>(remaining));
			remaining = null;
			writer.CommitPending();
		}
		finally
		{
			writer.Dispose();
			GC.SuppressFinalize(writer);
			GC.Collect();
			GC.WaitForPendingFinalizers();
			list.EndUpdate();
		}
	}
}
