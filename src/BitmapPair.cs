/*
 * Holds two bitmaps in separate slots, each read and replaced through its own getter and setter
 * without any checks.
 */
using System.Drawing;

public sealed class BitmapPair
{
    private Bitmap firstBitmap;

    private Bitmap secondBitmap;

    /// <summary>
    /// Both slots stay null until their setters are called.
    /// </summary>
    public BitmapPair()
    {
    }

    public Bitmap GetFirstBitmap()
    {
        return firstBitmap;
    }

    public void SetFirstBitmap(Bitmap value)
    {
        firstBitmap = value;
    }

    public Bitmap GetSecondBitmap()
    {
        return secondBitmap;
    }

    public void SetSecondBitmap(Bitmap value)
    {
        secondBitmap = value;
    }
}
