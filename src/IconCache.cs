using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

/// <summary>
/// The suite's icon loader: the icon of a file at the size it was built with, kept per path so a
/// file is read once. An .ico file gives its own icon, a picture file its picture, any other file
/// the icon associated with it; a missing or unreadable file gives a blank (transparent) image of
/// that size. The programs use it as IconCache (AppListForm, AppState), IconLoader (AppBase),
/// ImageLoader (AppConfig) and ImageCache (AppSettings).
/// </summary>
public class IconCache
{
    private static readonly string[] PictureExtensions = { ".png", ".bmp", ".jpg", ".jpeg", ".gif", ".tif", ".tiff" };

    private readonly int size;
    private readonly Dictionary<string, Bitmap> images = new Dictionary<string, Bitmap>(StringComparer.OrdinalIgnoreCase);

    public IconCache(int size)
    {
        this.size = size;
    }

    /// <summary>The file's image at the loader's size, as an Icon.</summary>
    public Icon GetIcon(string path)
    {
        return Icon.FromHandle(GetBitmap(path).GetHicon());
    }

    /// <summary>The file's image at the loader's size (large) and at half of it (small).</summary>
    public IconBundle getIconImage(string path)
    {
        Bitmap large = GetBitmap(path);
        return new IconBundle { LargeImage = new Bitmap(large), SmallImage = new Bitmap(large, Math.Max(1, size / 2), Math.Max(1, size / 2)) };
    }

    private Bitmap GetBitmap(string path)
    {
        Bitmap image;
        if (!images.TryGetValue(path ?? string.Empty, out image))
        {
            image = Read(path) ?? new Bitmap(size, size);
            images[path ?? string.Empty] = image;
        }
        return image;
    }

    private Bitmap Read(string path)
    {
        try
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }
            string extension = Path.GetExtension(path).ToLowerInvariant();
            if (extension == ".ico")
            {
                using (Icon icon = new Icon(path, size, size))
                {
                    return new Bitmap(icon.ToBitmap(), size, size);
                }
            }
            if (Array.IndexOf(PictureExtensions, extension) >= 0)
            {
                using (Image picture = Image.FromFile(path))
                {
                    return new Bitmap(picture, size, size);
                }
            }
            using (Icon icon = Icon.ExtractAssociatedIcon(path))
            {
                return icon == null ? null : new Bitmap(icon.ToBitmap(), size, size);
            }
        }
        catch (Exception)
        {
            return null;
        }
    }
}

/// <summary>The icon loader under the name AppBase uses.</summary>
public class IconLoader : IconCache
{
    public IconLoader(int size) : base(size)
    {
    }
}

/// <summary>The icon loader under the names AppConfig uses.</summary>
public class ImageLoader : IconCache
{
    public ImageLoader(int size) : base(size)
    {
    }

    public IconBundle Load(string path)
    {
        return getIconImage(path);
    }

    public IconBundle GetPic(string path)
    {
        return getIconImage(path);
    }
}

/// <summary>The icon loader under the name AppSettings uses.</summary>
public class ImageCache : IconCache
{
    public ImageCache(int size) : base(size)
    {
    }
}

/// <summary>AppBase reads a loaded icon with ToImage().</summary>
public static class IconImageExtensions
{
    public static Image ToImage(this Icon icon)
    {
        return icon.ToBitmap();
    }
}
