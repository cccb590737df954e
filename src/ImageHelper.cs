/*
 * Static drawing helpers that each paint into a newly created bitmap and return it for the caller
 * to own. Every method catches its own exceptions. Most return the new, possibly blank, bitmap;
 * LoadCopyFromFile returns null. RenderCheckBoxImage feeds its rendering through CenterInSquare.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

public static class ImageHelper
{
	/// <summary>
	/// The result is 1.4 times as tall: a 100-pixel image gives 140. The original is drawn at the
	/// top with an upside-down copy below, clipped to the extra 40 pixels. A
	/// transparent-to-secondColor gradient is then laid over that lower band. An image that is not
	/// a Bitmap fails the cast, and the blank bitmap is returned.
	/// </summary>
	public static Image ReflectWithGradient(Image primaryImage, Color secondColor)
	{
		int height = Convert.ToInt32(primaryImage.Height + primaryImage.Height * 0.4);
		var bitmap = new Bitmap(primaryImage.Width, height, PixelFormat.Format32bppArgb);
		try
		{
			// mix it with a gradient
			Brush brushNormal = new LinearGradientBrush(new Rectangle(0, 0, primaryImage.Width + 10, height),
														Color.Transparent, secondColor, LinearGradientMode.Vertical);
			bitmap.SetResolution(primaryImage.HorizontalResolution, primaryImage.VerticalResolution);

			using (brushNormal)
			using (var graphic = Graphics.FromImage(bitmap))
			{
				// combine images
				var original = (Bitmap)primaryImage;
				graphic.DrawImage(original, 0, 0, primaryImage.Width, primaryImage.Height);
				// The copy is flipped, so the caller's image stays upright.
				using (var reflection = (Bitmap)primaryImage.Clone())
				{
					// Rotate180FlipX amounts to a vertical flip.
					reflection.RotateFlip(RotateFlipType.Rotate180FlipX);
					graphic.DrawImage(reflection, 0, primaryImage.Height);
				}

				graphic.FillRectangle(brushNormal, new Rectangle(0, primaryImage.Height, primaryImage.Width, 100));
			}
		}
		catch
		{
		}
		return bitmap;
	}

	/// <summary>
	/// Scales the second image to half size and draws it in the bottom-right quarter: a 32×32
	/// primary gets a 16×16 overlay at (16,16).
	/// </summary>
	public static Image OverlayImage(Image primaryImage, Image secondImage)
	{
		Bitmap image = new Bitmap(primaryImage.Width, primaryImage.Height, PixelFormat.Format32bppArgb);
		try
		{
			using (Graphics gfx = Graphics.FromImage(image))
			{
				gfx.DrawImage(primaryImage, new Rectangle(0, 0, primaryImage.Width, primaryImage.Height));
				Image smallImage = new Bitmap(secondImage, new Size(primaryImage.Size.Width / 2, primaryImage.Size.Height / 2));

				gfx.DrawImage(smallImage, new Rectangle(primaryImage.Width / 2, primaryImage.Height / 2, smallImage.Width, smallImage.Height));
				gfx.Save();
				smallImage.Dispose();
			}
		}
		catch
		{
		}
		return image;
	}

	/// <summary>
	/// Copies the raw pixel bytes into a new bitmap of the same format, so the returned image does
	/// not depend on the file object opened here. The byte count is stride times height of the
	/// source.
	/// </summary>
	public static Image LoadCopyFromFile(string path)
	{
		try
		{
			using (Bitmap bmpSrc = (Bitmap)Image.FromFile(path))
			{
				Bitmap bmpClone = new Bitmap(bmpSrc.Width, bmpSrc.Height, bmpSrc.PixelFormat);
				// Copied indices need the source's colours; only indexed formats take a palette.
				if ((bmpSrc.PixelFormat & PixelFormat.Indexed) != 0)
				{
					bmpClone.Palette = bmpSrc.Palette;
				}

				BitmapData BmpData = bmpSrc.LockBits(new Rectangle(0, 0, bmpSrc.Width, bmpSrc.Height), ImageLockMode.ReadOnly, bmpSrc.PixelFormat);
				BitmapData ClonedBmpData = bmpClone.LockBits(new Rectangle(0, 0, bmpSrc.Width, bmpSrc.Height), ImageLockMode.WriteOnly, bmpClone.PixelFormat);
				NativeInterop.CopyMemory(ClonedBmpData.Scan0, BmpData.Scan0, (uint)(BmpData.Stride * BmpData.Height));
				bmpSrc.UnlockBits(BmpData);
				bmpClone.UnlockBits(ClonedBmpData);

				return bmpClone;
			}
		}
		catch
		{
		}
		return null;
	}

	/// <summary>
	/// Each output channel is 0.3R + 0.59G + 0.11B, and alpha passes through unchanged. Pure red
	/// (255,0,0) becomes about 77 in every channel.
	/// </summary>
	public static Image ToGrayscale(Image srcImage)
	{
		Bitmap grayScaleBmp = new Bitmap(srcImage.Width, srcImage.Height);
		try
		{
			Graphics gph = Graphics.FromImage(grayScaleBmp);

			//the grayscale ColorMatrix
			ColorMatrix grayscaleMatrix = new ColorMatrix(
			new float[][] {
				new float[] {0.3f, 0.3f, 0.3f, 0, 0},
				new float[] {0.59f, 0.59f, 0.59f, 0, 0},
				new float[] {0.11f, 0.11f, 0.11f, 0, 0},
				new float[] {0, 0, 0, 1, 0},
				new float[] {0, 0, 0, 0, 1}
			});
			//create some image attributes
			ImageAttributes attributes = new ImageAttributes();

			//set the color matrix attribute
			attributes.SetColorMatrix(grayscaleMatrix);

			//draw the original image on the new image
			//using the grayscale color matrix
			gph.DrawImage(srcImage,
				new Rectangle(0, 0, srcImage.Width, srcImage.Height),
							0, 0, srcImage.Width, srcImage.Height,
							GraphicsUnit.Pixel, attributes);

			//dispose the Graphics object
			gph.Dispose();
		}
		catch
		{
		}
		return grayScaleBmp;
	}

	/// <summary>
	/// Stretches to exactly nWidth×nHeight and ignores the aspect ratio, using high-quality bicubic
	/// interpolation.
	/// </summary>
	public static Image Resize(Image imgToResize, int nWidth, int nHeight)
	{
		Bitmap bitmap = new Bitmap(nWidth, nHeight);
		try
		{
			bitmap.SetResolution(imgToResize.HorizontalResolution, imgToResize.VerticalResolution);

			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.CompositingQuality = CompositingQuality.HighQuality;
				graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				graphics.SmoothingMode = SmoothingMode.HighQuality;
				graphics.DrawImage(imgToResize, 0, 0, bitmap.Width, bitmap.Height);
			}
		}
		catch
		{
		}

		return bitmap;
	}

	/// <summary>
	/// reorder tha image icon align in center
	/// </summary>
	/// <param name="imgToResize">actual icon</param>
	/// <param name="size">width and height of the new image</param>
	/// <returns></returns>
	public static Image CenterInSquare(Image imgToResize, int size)
	{
		const PixelFormat pixelFormat = PixelFormat.Format32bppArgb;
		Bitmap bitmap = new Bitmap(size, size, pixelFormat);
		try
		{
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				// Offsets go negative when the image is larger than the square, which crops it
				// evenly: a 12-pixel image in 16 is drawn at offset 2.
				graphics.DrawImage(imgToResize, new Rectangle(
												(size / 2) - (imgToResize.Width / 2),
												(size / 2) - (imgToResize.Height / 2),
												imgToResize.Width, imgToResize.Height));

				graphics.Save();
			}
		}
		catch
		{
		}

		return bitmap;
	}

	/// <summary>
	/// Draws a real CheckBox into a square bitmap sized by the control's preferred height, then
	/// centres that in a square of size/2: a size of 32 gives a 16×16 result.
	/// </summary>
	public static Image RenderCheckBoxImage(Color backColor, int size, bool isChecked)
	{
		CheckBox control = new CheckBox();
		control.Size = new Size(size / 2, size / 2);
		control.BackColor = backColor;
		control.Checked = isChecked;
		Bitmap bmp = new Bitmap(control.PreferredSize.Height, control.PreferredSize.Height);
		control.DrawToBitmap(bmp, new Rectangle(0, 0, control.PreferredSize.Height, control.PreferredSize.Height));
		control.Dispose();
		return CenterInSquare(bmp, size / 2);
	}
}
