using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

public static class CursorExtensions
{
	/// <summary>
	/// 获取光标图标应相对于鼠标的位置。
	/// </summary>
	/// <param name="cursor">光标。</param>
	/// <returns>此光标的 <see cref="P:System.Windows.Forms.Cursor.HotSpot" />
	/// <see cref="P:System.Drawing.Point.Y" /> 属性和光标高度之差。</returns>
	public static int GetCursorVerticalOffset(this Cursor cursor)
	{
		// Example: visible height 20 and HotSpot.Y 5 give 15 pixels below the click point.
		return GetCursorHeight(cursor) - cursor.HotSpot.Y;
	}

	/// <summary>
	/// Gets the height of the visible part of the cursor, measured from its top.
	/// Falls back to the <see cref="P:System.Windows.Forms.Cursor.Size" />.Height property when the icon information is not available.
	/// </summary>
	/// <param name="cursor">The cursor.</param>
	public static int GetCursorHeight(this Cursor cursor)
	{
		NativeMethods.IconInfo iconInfo = default(NativeMethods.IconInfo);
		if (!NativeMethods.GetIconInfo(cursor.Handle, ref iconInfo))
		{
			return cursor.Size.Height;
		}
		Bitmap bitmap = Image.FromHbitmap(iconInfo.hbmMask);
		try
		{
			System.Drawing.Imaging.BitmapData bmpData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
			try
			{
				IntPtr scan0 = bmpData.Scan0;
				int startRow = 0;
				int stride = bmpData.Stride;
				// Counts rows whose bytes are all 255, starting from the bottom of the first
				// Height rows.
				int yTransparent = FindFirstVisibleRow(scan0, startRow, stride, cursor.Size.Height, false, true);
				// A bitmap twice the cursor height has two stacked halves, so the lower half is
				// scanned for non-zero bytes instead.
				if (yTransparent == -1 && bmpData.Height == cursor.Size.Height * 2)
				{
					yTransparent = FindFirstVisibleRow(bmpData.Scan0, cursor.Size.Height, bmpData.Stride, cursor.Size.Height, true, true);
				}
				// Example: height 32 with 12 rows counted from the bottom gives 20. When every row
				// matched (-1), no row is taken off and the full height stays.
				return cursor.Size.Height - Math.Max(yTransparent, 0);
			}
			finally
			{
				bitmap.UnlockBits(bmpData);
			}
		}
		finally
		{
			// Both handles from the icon info are released even if locking or scanning throws.
			NativeMethods.DeleteObject(iconInfo.hbmMask);
			NativeMethods.DeleteObject(iconInfo.hbmColor);
			bitmap.Dispose();
		}
	}

	private static int FindFirstVisibleRow(IntPtr scan0, int startRow, int stride, int rowCount, bool findNonZero, bool fromBottom)
	{
		try
		{
			// Long math keeps startRow * stride from overflowing int.
			long rowAddress = scan0.ToInt64() + (long)startRow * stride;
			int rowsChecked = 0;
			// Every row is read left to right whatever the stride sign, padding bytes included.
			int rowBytes = stride < 0 ? -stride : stride;
			if (fromBottom)
			{
				rowAddress += (long)stride * (rowCount - 1);
				stride = -stride;
			}

			while (rowCount > 0)
			{
				long address = rowAddress;
				for (int remaining = rowBytes; remaining > 0; remaining--)
				{
					byte value = Marshal.ReadByte(new IntPtr(address));
					if (findNonZero && value != 0)
					{
						return rowsChecked;
					}
					if (!findNonZero && value != 255)
					{
						return rowsChecked;
					}
					address++;
				}
				rowsChecked++;
				rowCount--;
				rowAddress += stride;
			}

			if (rowCount == 0)
			{
				return -1;
			}
			return rowsChecked;
		}
		catch
		{
			// A failed read counts no row, so the caller keeps the full height.
			return 0;
		}
	}
}
