/*
 * Runs the image library through ImageLib on synthetic scenes: a light page on a dark ground,
 * drawn with GDI+, saved into a per-instance temp folder and passed in by path or by GDI bitmap
 * handle. Each test checks the detected points against the drawing within a tolerance, and checks
 * the output files by size and content. The cases are page flattening, marker cut-outs with clip
 * masks, book pages, trimming and missing input.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace SWANApplication.Tests
{
	/// <summary>
	/// The image library (the libSWANImageLib.so stand-in) through ImageLib, on images drawn here.
	/// </summary>
	public class ImageLibTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own folder, created in
		/// the constructor and deleted in Dispose.
		/// </summary>
		readonly string dir_ = Path.Combine(Path.GetTempPath(), "ImageLibTests_" + Guid.NewGuid().ToString("N"));
		static readonly Color Ground = Color.FromArgb(40, 40, 40);
		/// <summary>
		/// The dark ground and light paper give the detections a strong edge to find.
		/// </summary>
		static readonly Color Paper = Color.FromArgb(235, 235, 230);

		public ImageLibTests()
		{
			Directory.CreateDirectory(dir_);
		}

		public void Dispose() { Directory.Delete(dir_, true); }

		string PathOf(string name) { return Path.Combine(dir_, name); }

		/// <summary>
		/// Clears to the ground colour before painting; the caller disposes the bitmap.
		/// </summary>
		Bitmap Draw(int w, int h, Color ground, Action<Graphics> paint)
		{
			var bmp = new Bitmap(w, h);
			using (var g = Graphics.FromImage(bmp))
			{
				g.Clear(ground);
				paint(g);
			}
			return bmp;
		}

		string Save(Bitmap bmp, string name)
		{
			// The extension picks the format, because the trimming test needs a real BMP file.
			bmp.Save(PathOf(name), name.EndsWith(".bmp") ? ImageFormat.Bmp : ImageFormat.Png);
			return PathOf(name);
		}

		/// <summary>
		/// Both ends of the range are inclusive, so a tolerance of 8 allows 17 values on each axis.
		/// </summary>
		static void Near(Point expected, ImageLib.CvPoint actual, int tolerance)
		{
			Assert.InRange(actual.x, expected.X - tolerance, expected.X + tolerance);
			Assert.InRange(actual.y, expected.Y - tolerance, expected.Y + tolerance);
		}

		static void Near(Size expected, Size actual, int tolerance)
		{
			Assert.InRange(actual.Width, expected.Width - tolerance, expected.Width + tolerance);
			Assert.InRange(actual.Height, expected.Height - tolerance, expected.Height + tolerance);
		}

		[Fact]
		public void DetectForNormalTurnsATiltedPageUprightAndWritesItsCorners()
		{
			string src;
			using (var bmp = Draw(800, 600, Ground, g =>
			{
				g.TranslateTransform(400, 300);
				// The page is drawn rotated 12 degrees about the image centre (400,300).
				g.RotateTransform(12);
				g.FillRectangle(new SolidBrush(Paper), -200, -150, 400, 300);
				// A dark bar gives the page some content.
				g.FillRectangle(Brushes.DimGray, -150, -100, 250, 12);
			}))
				src = Save(bmp, "page.png");
			var points = new ImageLib.CvPoint[4];

			Assert.True(ImageLib.DetectForNormal(0, src, PathOf("page.jpg"), points));

			// The corners of the turned 400x300 page, clockwise from top-left, in the 640x480 space.
			Near(new Point(188, 89), points[0], 8);
			// Top-left worked through: (-200,-150) turned 12 degrees is about (-164,-188), adding
			// the centre gives (236,112), and scaling by 0.8 from 800x600 to 640x480 gives
			// (188,89).
			Near(new Point(501, 156), points[1], 8);
			Near(new Point(452, 391), points[2], 8);
			Near(new Point(139, 324), points[3], 8);
			using (var page = new Bitmap(PathOf("page.jpg")))
			{
				// The flattened page keeps about the paper's own 400x300, not the 0.8 scale of the
				// corners.
				Assert.InRange(page.Width, 390, 415);
				Assert.InRange(page.Height, 290, 315);
				// Samples every 10th pixel, and over 80% must be light (more than 960 of 1200 for
				// 400x300), so the output shows paper and not ground.
				int light = 0;
				for (int y = 5; y < page.Height; y += 10)
					for (int x = 5; x < page.Width; x += 10)
						light += page.GetPixel(x, y).GetBrightness() > 0.7f ? 1 : 0;
				Assert.True(light > 0.8 * (page.Width / 10) * (page.Height / 10));
			}
		}

		[Fact]
		public void TheMarkerPathCutsTheOutlinedAreaOutWithAMaskOfTheSameSize()
		{
			string src;
			var points = new ImageLib.DetectMarkerPoint[4];
			// Each marker needs its own 40-point buffer before the call; count goes in as the 4
			// slots and must come back as the 1 marker found.
			for (int i = 0; i < points.Length; i++)
				points[i].point = new ImageLib.CvPoint[40];
			int count = points.Length;
			using (var bmp = Draw(640, 480, Ground, g =>
			{
				g.FillRectangle(new SolidBrush(Paper), 80, 60, 480, 360);
				// The red ellipse outline, 5 pixels wide, is the marker.
				g.DrawEllipse(new Pen(Color.Red, 5), 200, 150, 240, 180);
			}))
			{
				src = Save(bmp, "sheet.png");
				Assert.True(ImageLib.DetectMarkerForPreview(bmp.GetHbitmap(), points, ref count));
			}
			Assert.Equal(1, count);

			// PerspectiveForMarker on its own gives the whole 480x360 paper.
			Assert.True(ImageLib.PerspectiveForMarker(src, PathOf("sheet.jpg")));
			Near(new Size(480, 360), ImageHelper.getImageSize(PathOf("sheet.jpg")), 6);
			Assert.True(ImageLib.DetectForMarker(points, points.Length, src, PathOf("cut.jpg"), PathOf("clip.png")));

			Size size = ImageHelper.getImageSize(PathOf("cut.jpg"));
			// The cut is a little under the ellipse's 240x180 bounds.
			Near(new Size(236, 176), size, 8);
			// The mask must match the cut's size, since applyClipMask refuses other sizes.
			Assert.Equal(size, ImageHelper.getImageSize(PathOf("clip.png")));
			using (Bitmap mask = ImageHelper.createClipMaskFromFile(PathOf("clip.png")))
			{
				Assert.NotNull(mask);
				Assert.Equal(255, mask.GetPixel(2, 2).A);
				// Corner (2,2) lies outside the ellipse and is opaque, while the centre is
				// transparent.
				Assert.Equal(0, mask.GetPixel(size.Width / 2, size.Height / 2).A);
			}
		}

		[Fact]
		public void CorrectDistortionForBookFlattensTheChosenPages()
		{
			string src;
			// 222 slots, the size of every book-point buffer in these tests.
			var points = new ImageLib.CvPoint2D32f[222];
			int pageType = 0;
			var included = new ImageLib.CvPoint { x = 320, y = 240 };
			using (var bmp = Draw(800, 600, Ground, g =>
			{
				g.FillRectangle(new SolidBrush(Paper), 100, 100, 290, 400);
				// Two 290x400 pages with a 20-pixel gap between x=390 and x=410.
				g.FillRectangle(new SolidBrush(Paper), 410, 100, 290, 400);
			}))
			{
				src = Save(bmp, "book.png");
				Assert.True(ImageLib.DetectBookForPreview(bmp.GetHbitmap(), ref included, points, ref pageType));
			}
			// Both pages must be found.
			Assert.Equal((int)ImageLib.PageType.Both, pageType);

			Assert.True(ImageLib.CorrectDistortionForBook((int)ImageLib.PageType.Left, src, PathOf("left.jpg"), points));
			Assert.True(ImageLib.CorrectDistortionForBook((int)ImageLib.PageType.Both, src, PathOf("both.jpg"), points));

			Size left = ImageHelper.getImageSize(PathOf("left.jpg"));
			Size both = ImageHelper.getImageSize(PathOf("both.jpg"));
			Near(new Size(290, 400), left, 10);
			// Both pages side by side give about twice one page's width, hence the wider
			// tolerance.
			Near(new Size(580, 400), both, 20);

			// The correction page's starting outline for a book that was not found.
			var defaults = new ImageLib.CvPoint2D32f[222];
			Assert.True(ImageLib.GetDefaultBookPoints(defaults));
			// The default outline puts the left page's bottom-right no further right than the
			// right page's bottom-left, puts its top above its bottom, and must also flatten.
			Assert.True(defaults[ImageLib.PTIDX_LPAGE_RB].x <= defaults[ImageLib.PTIDX_RPAGE_LB].x);
			Assert.True(defaults[ImageLib.PTIDX_LPAGE_LT].y < defaults[ImageLib.PTIDX_LPAGE_LB].y);
			Assert.True(ImageLib.CorrectDistortionForBook((int)ImageLib.PageType.Both, src, PathOf("default.jpg"), defaults));
		}

		[Fact]
		public void TrimmingRewritesTheBmpInPlaceWithoutItsEmptyMargin()
		{
			string path;
			using (var bmp = Draw(400, 300, Color.White, g => g.FillRectangle(Brushes.SteelBlue, 50, 40, 200, 160)))
				path = Save(bmp, "trim.bmp");

			// Trimming writes the result back to the same path.
			Assert.True(ImageLib.PostProcessImageForNormal(path));

			// 200x160 is the blue rectangle, so the whole white margin is gone.
			Assert.Equal(new Size(200, 160), ImageHelper.getImageSize(path));
			// "BM" is the BMP signature, so the file is still a BMP.
			Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(path), 0, 2));

			// A marker page keeps its size, so that its clip mask still fits.
			using (var bmp = Draw(400, 300, Color.FromArgb(252, 252, 252), g => g.FillRectangle(Brushes.SteelBlue, 50, 40, 200, 160)))
				path = Save(bmp, "marker.bmp");
			// On the near-white (252) ground, the marker path must not trim.
			Assert.True(ImageLib.PostProcessImageForMarker(path));
			Assert.Equal(new Size(400, 300), ImageHelper.getImageSize(path));
			// The size stays 400x300, and the near-white ground becomes pure white.
			using (var page = new Bitmap(path))
				Assert.Equal(Color.White.ToArgb(), page.GetPixel(10, 10).ToArgb());
		}

		[Fact]
		public void AMissingSourceFileGivesFalse()
		{
			string missing = PathOf("missing.png");

			// Each call gives false, and none of them writes the output file.
			Assert.False(ImageLib.DetectForNormal(0, missing, PathOf("out.jpg"), new ImageLib.CvPoint[4]));
			Assert.False(ImageLib.PerspectiveForMarker(missing, PathOf("out.jpg")));
			Assert.False(ImageLib.CorrectDistortionForBook(3, missing, PathOf("out.jpg"), new ImageLib.CvPoint2D32f[222]));
			Assert.False(ImageLib.PostProcessImageForNormal(missing));
			Assert.False(File.Exists(PathOf("out.jpg")));
		}

		[Fact]
		public void DetectSquareMultiFindsADrawnQuadrilateral()
		{
			// Corners run clockwise from top-left, the order in which the result is checked.
			var corners = new[] { new Point(150, 100), new Point(480, 130), new Point(460, 380), new Point(170, 350) };
			var found = new ImageLib.DetectedPoint[3];
			for (int i = 0; i < found.Length; i++)
				found[i].point4_ = new ImageLib.CvPoint[4];
			// count goes in as the 3 slots and must come back as 1.
			int count = found.Length;
			var included = new ImageLib.CvPoint { x = 320, y = 240 };

			using (var bmp = Draw(640, 480, Ground, g => g.FillPolygon(new SolidBrush(Paper), corners)))
				Assert.True(ImageLib.DetectSquareMulti(0, bmp.GetHbitmap(), ref included, found, ref count));

			Assert.Equal(1, count);
			for (int i = 0; i < 4; i++)
				Near(corners[i], found[0].point4_[i], 5);
		}
	}
}
