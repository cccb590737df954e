/*
 * Measures how tall a cursor's visible image is by reading its mask bitmap through GetIconInfo and
 * counting fully blank rows from the bottom up. It then derives the distance from the hotspot down
 * to the last drawn row. GetCursorHeight frees the GDI bitmaps it receives, and CountBlankRows
 * scans the raw locked pixel memory for it.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public static class CursorExtensions
{
    /// <summary>
    /// Example: a visible height of 20 with the hotspot at row 5 gives 15 pixels below the hotspot.
    /// </summary>
    public static int GetCursorVerticalOffset(this Cursor cursor)
    {
        return cursor.GetCursorHeight() - cursor.HotSpot.Y;
    }
    public static int GetCursorHeight(this Cursor cursor)
    {
        Win32Api.IconInfo iconInfo;
        iconInfo = new Win32Api.IconInfo();
        // If the icon info cannot be read, the nominal cursor size is returned unchanged.
        if (!(Win32Api.GetIconInfo(cursor.Handle, ref  iconInfo)))
        {
            return cursor.Size.Height;
        }
        var mask = System.Drawing.Image.FromHbitmap(iconInfo.hbmMask);
        try
        {
            // The mask is locked at one bit per pixel, so each byte covers eight pixels and one
            // stride holds a whole row plus padding.
            BitmapData data = mask.LockBits(new System.Drawing.Rectangle(0, 0, mask.Width, mask.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
            try
            {
                IntPtr scan = data.Scan0;
                int startRow = 0;
                int stride = data.Stride;
                // The first pass scans the top Size.Height rows from the last one upward and
                // treats a row as blank when every byte is 0xFF.
                int blankRows = CountBlankRows(scan, startRow, stride, cursor.Size.Height, false, true);
                if (blankRows == -1)
                {
                    // A mask twice the cursor height holds a second image below the first, and
                    // only then is the lower half scanned, where blank means all zero bytes; e.g.
                    // height 32 and mask height 64 start that pass at row 32.
                    if (data.Height == cursor.Size.Height * 2)
                    {
                        blankRows = CountBlankRows(data.Scan0, cursor.Size.Height, data.Stride, cursor.Size.Height, true, true);
                    }
                }
                // When every row was blank (-1), no row is taken off and the full height stays.
                return cursor.Size.Height - Math.Max(blankRows, 0);
            }
            finally
            {
                mask.UnlockBits(data);
            }
        }
        finally
        {
            // Both bitmap handles returned by GetIconInfo are deleted here, whether or not the
            // scan succeeded.
            Win32Api.DeleteObject(iconInfo.hbmMask);
            Win32Api.DeleteObject(iconInfo.hbmColor);
            mask.Dispose();
        }
    }
    static int CountBlankRows(IntPtr scan, int startRow, int stride, int rows, bool xorMask, bool bottomUp)
    {
        long address;
        try
        {
            // long keeps a 64-bit address whole.
            address = scan.ToInt64() + (long)startRow * stride;
            int count = 0;
            if (bottomUp)
            {
                // Bottom-up scanning starts at the last row and walks back by negating stride;
                // e.g. stride 4 and 32 rows start 124 bytes in.
                address += stride * (rows - 1);
                stride = -stride;
            }
            while (rows > 0)
            {
                long position = address;
                // The byte count per row is the absolute stride, since stride may have been
                // negated above.
                for (int remaining = (stride < 0) ? -stride : stride; remaining > 0; remaining--)
                {
                    byte value = Marshal.ReadByte((IntPtr)(position++));
                    // The first byte that breaks the blank pattern ends the scan, so the count is
                    // the number of blank rows below it.
                    if (xorMask && value != 0)
                    {
                        return count;
                    }
                    else if (!xorMask && value != 0xFF)
                    {
                        return count;
                    }
                }
                count++;
                rows--;
                address += stride;
            }
            // Reaching this point means every row was blank. That reports -1; a read failure
            // counts no row (0), so the caller keeps the full height.
            if (rows == 0)
            {
                return -1;
            }
            return count;
        }
        catch
        {
            return 0;
        }
    }
}
