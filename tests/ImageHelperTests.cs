/*
 * Checks ImageHelper on small bitmaps. A clip mask read from a PNG cuts pixels out of a page saved
 * as PNG. A mask of a different size is refused, and a missing mask file gives null.
 * createGrayscaleBitmap turns each pixel into a weighted grey. Files go into a random temp folder
 * that finally deletes.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace SWANApplication.Tests
{
	public class ImageHelperTests
	{
		[Fact]
		public void APngSaveCutsAwayWhereTheClipMaskIsRedFree()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			try
			{
				string maskPath = Path.Combine(dir, "clip.png");
				// A 4x2 mask, all white except the black pixel at (0,0).
				using (var mask = new Bitmap(4, 2))
				using (var g = Graphics.FromImage(mask))
				{
					g.Clear(Color.White);
					mask.SetPixel(0, 0, Color.Black);
					mask.Save(maskPath, ImageFormat.Png);
				}
				string pagePath = Path.Combine(dir, "page.png");
				using (Bitmap mask = ImageHelper.createClipMaskFromFile(maskPath))
				using (var page = new Bitmap(4, 2))
				using (var g = Graphics.FromImage(page))
				{
					g.Clear(Color.SteelBlue);
					Assert.True(ImageHelper.saveIntegratedImageToPNG(pagePath, page, mask));
				}
				using (var saved = new Bitmap(pagePath))
				{
					// Where the mask was black the saved pixel is fully transparent; where it was
					// white, at (3,1), the page colour is kept.
					Assert.Equal(0, saved.GetPixel(0, 0).A);
					Assert.Equal(Color.SteelBlue.ToArgb(), saved.GetPixel(3, 1).ToArgb());
				}

				using (Bitmap mask = ImageHelper.createClipMaskFromFile(maskPath))
				using (var larger = new Bitmap(5, 2, PixelFormat.Format32bppArgb))
				{
					// The page is one pixel wider than the mask, so both applying and saving give
					// false.
					Assert.False(ImageHelper.applyClipMask(larger, mask));
					Assert.False(ImageHelper.saveIntegratedImageToPNG(Path.Combine(dir, "larger.png"), larger, mask));
				}
				Assert.Null(ImageHelper.createClipMaskFromFile(Path.Combine(dir, "missing.png")));
			}
			finally
			{
				// The recursive delete also runs when an assert above failed.
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void MonoTurnsEachPixelIntoItsWeightedGrey()
		{
			using (var page = new Bitmap(2, 1))
			{
				page.SetPixel(0, 0, Color.FromArgb(200, 100, 50));
				page.SetPixel(1, 0, Color.White);
				using (Bitmap mono = ImageHelper.createGrayscaleBitmap(page))
				{
					Color grey = mono.GetPixel(0, 0);
					// Weights 0.11 blue, 0.59 green and 0.30 red give 5.5 + 59 + 60 = 124.5, cast
					// down to 124.
					Assert.Equal((int)(50 * 0.11 + 100 * 0.59 + 200 * 0.30), grey.R);
					Assert.True(grey.R == grey.G && grey.G == grey.B);
					// The weights add up to 1, so white stays at 255.
					Assert.Equal(Color.White.ToArgb(), mono.GetPixel(1, 0).ToArgb());
				}
			}
		}
	}
}
