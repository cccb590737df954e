/*
 * Extension methods that back a CheckListView's event handlers: column width limits, a
 * virtual-mode item cache, check toggling and bulk actions on entries. Cached items live in the
 * list returned by agp(), and arx() is the list index of its first slot; the cache handlers and
 * the bulk methods all read that list. Each item keeps its own check flag through
 * GetIsChecked/SetIsChecked, and the toggle methods copy that flag onto ListViewItem.Checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

public static class ListViewExtensions
{
	/// <summary>
	/// Cancels any resize by putting back the column's current width.
	/// </summary>
	public static void BlockColumnResize(this CheckListView list, ColumnWidthChangingEventArgs e)
	{
		e.NewWidth = list.Columns[e.ColumnIndex].Width;
		e.Cancel = true;
	}

	/// <summary>
	/// Applies only to columns that have an entry in GetMinimumColumnWidths. With a minimum of 80,
	/// a drag to 50 is snapped back to 80, and wider drags pass through unchanged.
	/// </summary>
	public static void EnforceMinimumColumnWidth(this CheckListView list, ColumnWidthChangingEventArgs e)
	{
		if (list.GetMinimumColumnWidths().ContainsKey(e.ColumnIndex) && e.NewWidth < list.GetMinimumColumnWidths()[e.ColumnIndex])
		{
			e.NewWidth = list.GetMinimumColumnWidths()[e.ColumnIndex];
			list.Columns[e.ColumnIndex].Width = list.GetMinimumColumnWidths()[e.ColumnIndex];
			e.Cancel = true;
		}
	}

	/// <summary>
	/// Does nothing when the requested range already lies inside the cache. Otherwise each slot is
	/// filled with an item whose text is the square of its list index; for example, with arx() at
	/// 3, slot 0 gets "9".
	/// </summary>
	public static void FillVirtualItemCache(this CheckListView list, CacheVirtualItemsEventArgs e)
	{
		if (list.agp() != null && e.StartIndex >= list.arx() && e.EndIndex <= list.arx() + list.agp().Count)
		{
			return;
		}
		list.agp(e.StartIndex);
		int count = list.agp().Count();
		int square = 0;
		for (int i = 0; i < count; i++)
		{
			square = (i + list.arx()) * (i + list.arx());
			list.agp()[i] = new CheckListViewItem(square.ToString());
		}
	}

	/// <summary>
	/// Serves the item from the cache when the index is in [arx(), arx()+Count). Otherwise it
	/// builds an uncached item with the same squared-index text.
	/// </summary>
	public static void RetrieveVirtualItem(this CheckListView list, RetrieveVirtualItemEventArgs e)
	{
		if (list.agp() != null && e.ItemIndex >= list.arx() && e.ItemIndex < list.arx() + list.agp().Count)
		{
			e.Item = list.agp()[e.ItemIndex - list.arx()];
			return;
		}
		int square = e.ItemIndex * e.ItemIndex;
		e.Item = new CheckListViewItem(square.ToString());
	}

	/// <summary>
	/// Inverts the squared-index text. "49" maps to index 7, and "50" rounds sqrt 7.07 to 7. Text
	/// that does not parse leaves e.Index unchanged.
	/// </summary>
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

	/// <summary>
	/// Toggles only when the click lands on the state image, and returns true so that the caller
	/// can tell the click was handled. Invalidate redraws just that row.
	/// </summary>
	public static bool ToggleCheckAtStateImage(this CheckListView list, MouseEventArgs e)
	{
		ListViewHitTestInfo listViewHitTestInfo = list.HitTest(e.Location);
		ListViewHitTestLocations location = listViewHitTestInfo.Location;
		if (location == ListViewHitTestLocations.StateImage)
		{
			((CheckListViewItem)listViewHitTestInfo.Item).SetIsChecked(!((CheckListViewItem)listViewHitTestInfo.Item).GetIsChecked());
			listViewHitTestInfo.Item.Checked = ((CheckListViewItem)listViewHitTestInfo.Item).GetIsChecked();
			list.Invalidate(listViewHitTestInfo.Item.Bounds);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Unlike ToggleCheckAtStateImage, a click anywhere on an item toggles it. The flag is also
	/// written to list.Items at the item's index.
	/// </summary>
	public static void ToggleCheckAtPoint(this CheckListView list, MouseEventArgs e)
	{
		CheckListViewItem item = (CheckListViewItem)list.GetItemAt(e.X, e.Y);
		if (item != null)
		{
			item.SetIsChecked(!item.GetIsChecked());
			item.Checked = item.GetIsChecked();
			list.Items[item.Index].Checked = item.GetIsChecked();
			list.Invalidate(item.Bounds);
		}
	}

	/// <summary>
	/// BeginUpdate/EndUpdate hold off redrawing while every item changes. An item that throws is
	/// skipped so that the rest still get updated.
	/// </summary>
	public static void SetAllChecked(this CheckListView list, bool isChecked)
	{
		list.BeginUpdate();
		int count = list.agp().Count;
		for (int i = 0; i < count; i++)
		{
			try
			{
				list.agp()[i].SetIsChecked(isChecked);
				list.agp()[i].Checked = isChecked;
				list.Items[i].Checked = isChecked;
			}
			catch
			{
			}
		}
		list.EndUpdate();
	}

	/// <summary>
	/// Counts the items' own flags, not ListViewItem.Checked.
	/// </summary>
	public static int CountChecked(this CheckListView list)
	{
		int checkedCount = 0;
		int count = list.agp().Count;
		for (int i = 0; i < count; i++)
		{
			if (list.agp()[i].GetIsChecked())
			{
				checkedCount++;
			}
		}
		return checkedCount;
	}

	/// <summary>
	/// Selects the first cached item whose hy() text contains searchText, ignoring case. The
	/// selection is cleared even when nothing matches.
	/// </summary>
	public static void SelectItemByText(this CheckListView list, string searchText)
	{
		ListViewItem listViewItem = list.agp().FirstOrDefault((CheckListViewItem item) => item.hy().ToLower().Contains(searchText.ToLower()));
		list.SelectedIndices.Clear();
		if (listViewItem != null)
		{
			int index = listViewItem.Index;
			// When Index is -1, the position is looked up with IndexOf instead.
			if (index == -1)
			{
				index = list.Items.IndexOf(listViewItem);
			}
			list.SelectedIndices.Add(index);
			list.EnsureVisible(index);
		}
	}

	/// <summary>
	/// Handles the items in parallel. Each item that aao accepts is deleted or fixed, according to
	/// deleteEntries, and each success queues a Delete or Fix record on the writer. Rejected items
	/// and failed items become the new cached list, in no fixed order because of the parallel loop.
	/// </summary>
	public static void DeleteOrFixEntries(this CheckListView list, bool deleteEntries)
	{
		list.BeginUpdate();
		list.SelectedIndices.Clear();
		LocalDatabaseWriter writer = new LocalDatabaseWriter();
		try
		{
			List<CheckListViewItem> remaining = new List<CheckListViewItem>();
			Parallel.ForEach(list.agp(), delegate(CheckListViewItem item)
			{
				string text = string.Empty;
				string value = string.Empty;
				if (RegistryScanner.aao(item, out text, out value))
				{
					if (deleteEntries)
					{
						if (RegistryScanner.DeleteEntry(item, text, value))
						{
							writer.QueueInsertRecord(DataStore.StatementKind.Delete, item.hx(), item.xm(), item.aqr(), item.ahy(), item.xn(), item.aqt());
						}
						else
						{
							// The lock is needed because List<T> is not thread-safe and several
							// loop bodies may add items at once.
							lock (remaining) remaining.Add(item);
						}
					}
					else if (RegistryScanner.FixEntry(item, text, value))
					{
						writer.QueueInsertRecord(DataStore.StatementKind.Fix, item.hx(), item.xm(), item.aqr(), item.ahy(), item.xn(), item.aqt());
					}
					else
					{
						lock (remaining) remaining.Add(item);
					}
				}
				else
				{
					lock (remaining) remaining.Add(item);
				}
			});
			list.agp(new List<CheckListViewItem>(remaining));
			remaining = null;
			// Pending records are committed only after every item has been handled.
			writer.CommitPending();
		}
		finally
		{
			// The finally block disposes the writer and ends the update even when an exception was
			// thrown.
			writer.Dispose();
			GC.SuppressFinalize(writer);
			GC.Collect();
			GC.WaitForPendingFinalizers();
			list.EndUpdate();
		}
	}
}
