using System.Drawing;

/// <summary>
/// Holds a small and a large bitmap. Each is null until set.
/// </summary>
public sealed class IconBundle
{
    public IconBundle()
    {
    }

    public Bitmap SmallImage { get; set; }

    public Bitmap LargeImage { get; set; }

    /// <summary>The image to show: the large one, else the small one.</summary>
    public Image GetImage()
    {
        return LargeImage ?? SmallImage;
    }
}
