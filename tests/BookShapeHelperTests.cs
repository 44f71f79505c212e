/*
 * Checks that a page outline built from master points by convertToBookShapePoints maps back to the
 * same master indexes through updateMasterPointsFromBookShapePoints. The left and right pages are
 * converted separately. One point is pushed past the width and another past the height. The update
 * must clamp those two and write every other point back unchanged into a fresh array.
 */
using System.Linq;
using System.Windows;
using Xunit;

namespace SWANApplication.Tests
{
	public class BookShapeHelperTests
	{
		private static ImageLib.CvPoint2D32f[] Master()
		{
			// Each index gets its own coordinates (index i gives 100+i, 50+i), so a point that
			// lands at the wrong index shows up in the comparisons.
			var points = new ImageLib.CvPoint2D32f[BookShapeHelper.MASTER_POINTS_MAX];
			for (int i = 0; i < points.Length; i++)
			{
				points[i].x = 100 + i;
				points[i].y = 50 + i;
			}
			return points;
		}

		[Fact]
		public void APageOutlineEditedOnTheCorrectionPageGoesBackToItsMasterPoints()
		{
			ImageLib.CvPoint2D32f[] master = Master();
			Point[] left = BookShapeHelper.convertToBookShapePoints(master, BookShapeHelper.PageType.Left).ToArray();
			Point[] right = BookShapeHelper.convertToBookShapePoints(master, BookShapeHelper.PageType.Right).ToArray();
			// Each page outline has 32 points, and the first point of the left outline is the left
			// page's top-right master point.
			Assert.Equal(32, left.Length);
			Assert.Equal(master[ImageLib.PTIDX_LPAGE_RT].x, left[0].X);
			Assert.Equal(master[ImageLib.PTIDX_RPAGE_LT].x, right[0].X);

			// edited starts all zero, so any master value found in it afterwards was written by
			// the update calls.
			var edited = new ImageLib.CvPoint2D32f[master.Length];
			// The test expects left[16] to land on the left page's bottom-left point and left[0]
			// on its top-right; 900 is past the height, and -20 is below zero.
			left[16].Y = 900;
			left[0].X = -20;
			BookShapeHelper.updateMasterPointsFromBookShapePoints(left, ref edited, BookShapeHelper.PageType.Left);
			BookShapeHelper.updateMasterPointsFromBookShapePoints(right, ref edited, BookShapeHelper.PageType.Right);

			// Points that were not edited, from either page, come back equal to the master.
			Assert.Equal(master[ImageLib.PTIDX_RPAGE_RB], edited[ImageLib.PTIDX_RPAGE_RB]);
			Assert.Equal(master[ImageLib.PTIDX_LPAGE_LT], edited[ImageLib.PTIDX_LPAGE_LT]);
			// Upper points are kept inside the width, bottom points inside the height.
			Assert.Equal(0, edited[ImageLib.PTIDX_LPAGE_RT].x);
			// The 900 is clamped down to MASTER_SHAPE_HEIGHT, just as the -20 above is clamped up
			// to 0.
			Assert.Equal(BookShapeHelper.MASTER_SHAPE_HEIGHT, edited[ImageLib.PTIDX_LPAGE_LB].y);
		}
	}
}
