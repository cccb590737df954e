using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// This class allows you to retrive various features of a cursor.
/// </summary>
public static class CursorMetrics
{
    /// <summary>
    /// Gets the height of the cursor part below its hot spot.
    /// </summary>
    /// <param name="cursor">The Cursor object.</param>
    /// <returns>The height of the cursor part below its hot spot.</returns>
    public static int GetCursorBelowHotSpot(this System.Windows.Forms.Cursor cursor)
    {
        return GetCursorHeight(cursor) - cursor.HotSpot.Y;
    }

    /// <summary>
    /// Gets the height of the cursor part below its hot spot, the offset TooltipToolStrip keeps
    /// its tip from the cursor.
    /// </summary>
    public static int GetCursorSize(System.Windows.Forms.Cursor cursor)
    {
        return GetCursorBelowHotSpot(cursor);
    }

    /// <summary>
    /// Gets height of the smallest rectangle that could contain the cursor.
    /// </summary>
    /// <param name="cursor">The Cursor object.</param>
    /// <returns>Height of the smallest rectangle that could contain the cursor.</returns>
    public static int GetCursorHeight(this System.Windows.Forms.Cursor cursor)
    {
        // When the GetIconInfo call fails, the nominal cursor height is returned instead.
        NativeInterop.NativeBitmapHandles iconInfo = default(NativeInterop.NativeBitmapHandles);
        bool result = NativeInterop.GetIconInfo(cursor.Handle, ref iconInfo);

        if (!result)
        {
            return cursor.Size.Height;
        }

        using (Bitmap maskBitmap = System.Drawing.Image.FromHbitmap(iconInfo.hbmMask))
        {
            try
            {
                // Locked as 1 bit per pixel, so each byte holds eight pixels and a row of 0xFF
                // bytes has every bit set.
                BitmapData bitmapData = maskBitmap.LockBits(new Rectangle(0, 0, maskBitmap.Width, maskBitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);
                try
                {
                    // Counts rows of all 0xFF bytes, from the bottom of the first Size.Height rows
                    // upward; -1 means every row matched.
                    int offsetLeft = FindCropOffset(bitmapData.Scan0, 0, bitmapData.Stride, cursor.Size.Height, false, true);

                    // Only for a double-height bitmap is the lower half then scanned from its
                    // bottom, this time counting rows of all 0x00 bytes.
                    if (offsetLeft == -1 && bitmapData.Height == cursor.Size.Height * 2)
                    {
                        offsetLeft = FindCropOffset(bitmapData.Scan0, cursor.Size.Height, bitmapData.Stride, cursor.Size.Height, true, true);
                    }

                    // Example: Size.Height 32 with 10 matching bottom rows gives a height of 22.
                    // When every row matched (-1), no row is taken off and the nominal height stays.
                    return cursor.Size.Height - Math.Max(offsetLeft, 0);
                }
                finally
                {
                    maskBitmap.UnlockBits(bitmapData);
                }
            }
            finally
            {
                // In finally, so DeleteObject runs on both handles even when LockBits or the scan throws.
                NativeInterop.DeleteObject(iconInfo.hbmMask);
                NativeInterop.DeleteObject(iconInfo.hbmColor);
            }
        } // End using (...)
    }

    /// <summary>
    /// Crops part of the PixelFormat1bppIndexed (or simmilar) image stored from left.
    /// </summary>
    /// <param name="pPixel">Pointer to pixel which is considered start of the image part being cropped.</param>
    /// <param name="startY">Y coordinate where the crop should start.</param>
    /// <param name="stride">Value of a stride of the image part.</param>
    /// <param name="size">Rectangle size of the image part.</param>
    /// <param name="cropEmpty">True if the cropping should take part only for empty regions.</param>
    /// <param name="reverse">True for reverse reading.</param>
    /// <returns>Horizontal position in the image which should be considered as a start of a cropped image part.</returns>
    private static int FindCropOffset(IntPtr pPixel, int startY, int stride, int size, bool cropEmpty, bool reverse)
    {
        // Counts whole scan lines from startY (from its last line when reverse) whose bytes all
        // equal 0xFF, or 0x00 when cropEmpty. Returns the count at the first differing byte, -1
        // when all size lines match, or 0 when a read throws.
        int offsetLeft = 0;

        try
        {
            // Move pointer to the starting scan line; long keeps a 64-bit address whole.
            long pCurrPixel = pPixel.ToInt64() + (long)startY * stride;

            offsetLeft = 0;
            // A row is read as its full absolute stride, so a negative stride still covers the
            // whole row.
            int pixelSize = stride < 0 ? -stride : stride;

            if (reverse)
            {
                // Move pointer to the last pixel.
                pCurrPixel += stride * (size - 1);
                // The negated stride makes each step move one line up from the last line.
                stride = -stride;
            }

            // check size pixels in each line
            while (size > 0)
            {
                long pSizePixel = pCurrPixel;
                for (int sizePixel = pixelSize; sizePixel > 0; sizePixel--)
                {
                    // Read a byte.
                    byte @byte = Marshal.ReadByte((IntPtr)pSizePixel);

                    // Check if is byte not empty
                    if (cropEmpty && @byte != 0x00)
                    {
                        // Non empty byte found.
                        return offsetLeft;
                    }
                    else if (!cropEmpty && @byte != 0xFF)
                    {
                        // Non full byte found.
                        return offsetLeft;
                    }

                    // Move to next byte.
                    ++pSizePixel;
                } // End for (...)

                // when non empty byte hasn't been found
                // go to next line
                ++offsetLeft;
                --size;
                pCurrPixel += stride;
            } // End while (...)

            // The loop only ends here after all size lines matched, so size is always 0 at this
            // point.
            if (size == 0)
            {
                // Image is empty.
                return -1;
            }

            return offsetLeft;
        }
        catch
        {
        } // End try - catch

        // Reached only when reading memory threw: no row is counted, so the caller keeps the
        // nominal height, as when the icon info cannot be read.
        return 0;
    }
}
