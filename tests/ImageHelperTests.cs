using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

// ImageHelper's drawing helpers that no screen calls yet: the reflection leaves the caller's
// image as it was, and a palette image is copied with its own colours.
public class ImageHelperTests
{
    [Fact]
    public void ReflectionLeavesTheCallersImageUpright()
    {
        using (Bitmap image = new Bitmap(4, 10))
        {
            // As a loaded image has; Mono's new bitmap has none, and SetResolution refuses 0.
            image.SetResolution(96, 96);
            for (int x = 0; x < 4; x++)
            {
                image.SetPixel(x, 0, Color.Red);
                image.SetPixel(x, 9, Color.Blue);
            }
            // A transparent gradient leaves the drawn pixels as they are: the reflection begins
            // at row 10 with the image's last row.
            using (Bitmap reflected = (Bitmap)ImageHelper.ReflectWithGradient(image, Color.Transparent))
            {
                Assert.Equal(Color.Red.ToArgb(), reflected.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), reflected.GetPixel(0, 10).ToArgb());
            }
            Assert.Equal(Color.Red.ToArgb(), image.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(0, 9).ToArgb());
        }
    }

    [Fact]
    public void CopyOfAPaletteImageKeepsItsColours()
    {
        string path = Path.Combine(TestSupport.NewFolder(), "palette.bmp");
        using (Bitmap source = new Bitmap(2, 1, PixelFormat.Format8bppIndexed))
        {
            ColorPalette palette = source.Palette;
            palette.Entries[0] = Color.FromArgb(200, 10, 30);
            palette.Entries[1] = Color.FromArgb(20, 150, 40);
            source.Palette = palette;
            BitmapData data = source.LockBits(new Rectangle(0, 0, 2, 1), ImageLockMode.WriteOnly, source.PixelFormat);
            Marshal.WriteByte(data.Scan0, 1, 1);
            source.UnlockBits(data);
            source.Save(path, ImageFormat.Bmp);
        }
        using (Bitmap copy = (Bitmap)ImageHelper.LoadCopyFromFile(path))
        {
            Assert.Equal(Color.FromArgb(200, 10, 30).ToArgb(), copy.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.FromArgb(20, 150, 40).ToArgb(), copy.GetPixel(1, 0).ToArgb());
        }
        File.Delete(path);
    }
}
