/*
 * Maps a fixed-size array of master outline points for an open book onto point lists for the left
 * or right page, and writes edited page points back into that master array. Each page is taken
 * from two 16-point index runs of the master array: an upper edge and a lower edge.
 * convertToBookShapePoints reads them out for editing. updateMasterPointsFromBookShapePoints
 * writes them back in the same order, clamping them to the 640x480 master frame. The two calls are
 * meant to be used as a round trip. The scalePoints overloads rescale a point array in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Diagnostics;



namespace SWANApplication
{
    public static class BookShapeHelper
    {
        /// <summary>
        /// Preview variants share the index runs of their page but are always read in descending
        /// order; the write-back method accepts only Left and Right.
        /// </summary>
        public enum PageType { Left, Right, LeftForPreview, RightForPreview }

        /// <summary>
        /// Master frame size; write-back clamps upper-edge X to 0..640 and lower-edge Y to 0..480.
        /// </summary>
        public const int MASTER_SHAPE_WIDTH = 640;
        public const int MASTER_SHAPE_HEIGHT = 480;
        /// <summary>
        /// convertToBookShapePoints asserts the master array has exactly this many entries.
        /// </summary>
        public const int MASTER_POINTS_MAX = 222;
        /// <summary>
        /// Inclusive index runs per page. Left upper is 30..45 and left lower is 0..15; right upper
        /// is 95..110 and right lower is 65..80. That gives 16 points per run and 32 per page.
        /// </summary>
        public const int LEFTPAGE_UPPER_START = 45;
        public const int LEFTPAGE_UPPER_END = 30;
        public const int LEFTPAGE_BOTTOM_START = 15;
        public const int LEFTPAGE_BOTTOM_END = 0;
        public const int RIGHTPAGE_UPPER_START = 110;
        public const int RIGHTPAGE_UPPER_END = 95;
        public const int RIGHTPAGE_BOTTOM_START = 80;
        public const int RIGHTPAGE_BOTTOM_END = 65;
        public const int PREVIEW_LEFTPAGE_START = 0;
        public const int PREVIEW_LEFTPAGE_END = 59;
        public const int PREVIEW_RIGHTPAGE_START = 65;
        public const int PREVIEW_RIGHTPAGE_END = 124;



        /// <summary>
        /// Returns true when every point is (0,0), and also for an empty array; the loop stops at
        /// the first point with a non-zero coordinate.
        /// </summary>
        public static bool isZeroPoints(ImageLib.CvPoint[] points)
        {
            bool ret = true;
            foreach (ImageLib.CvPoint point in points)
            {
                if ((point.x == 0) && (point.y == 0))
                    continue;
                ret = false;
                break;
            }
            return ret;
        }

        /// <summary>
        /// Scales X and Y independently in place; the ref is not reassigned, so the caller's array
        /// elements are changed directly.
        /// </summary>
        public static void scalePoints(ref ImageLib.CvPoint2D32f[] masterPoints, double factorX, double factorY)
        {
            for (int i = 0; i < masterPoints.Count(); i++)
            {
                masterPoints[i].x = (float)(masterPoints[i].x * factorX);
                masterPoints[i].y = (float)(masterPoints[i].y * factorY);
            }
        }

        /// <summary>
        /// The int cast truncates toward zero, so scaling x = 101 by 0.5 gives 50 rather than 51.
        /// </summary>
        public static void scalePoints(ref ImageLib.CvPoint[] masterPoints, double factorX, double factorY)
        {
            for (int i = 0; i < masterPoints.Count(); i++)
            {
                masterPoints[i].x = (int)(masterPoints[i].x * factorX);
                masterPoints[i].y = (int)(masterPoints[i].y * factorY);
            }
        }

        /// <summary>
        /// Returns 32 points for a page: the upper run followed by the lower run. For an enum value
        /// outside the four cases no loop runs, and the list comes back empty.
        /// </summary>
        public static List<Point> convertToBookShapePoints(ImageLib.CvPoint2D32f[] masterPoints, PageType type)
        {
            Trace.Assert(masterPoints != null);
            Trace.Assert(masterPoints.Length == MASTER_POINTS_MAX);

            var bookShapePoints = new List<Point>();

            int leftUpStart = -1;
            int leftUpEnd = -1;
            int leftDwStart = -1;
            int leftDwEnd = -1;

            switch (type)
            {
                case PageType.LeftForPreview:
                case PageType.Left:
                    leftUpStart = BookShapeHelper.LEFTPAGE_UPPER_START;
                    leftUpEnd = BookShapeHelper.LEFTPAGE_UPPER_END;
                    leftDwStart = BookShapeHelper.LEFTPAGE_BOTTOM_START;
                    leftDwEnd = BookShapeHelper.LEFTPAGE_BOTTOM_END;
                    break;

                case PageType.RightForPreview:
                case PageType.Right:
                    leftUpStart = BookShapeHelper.RIGHTPAGE_UPPER_START;
                    leftUpEnd = BookShapeHelper.RIGHTPAGE_UPPER_END;
                    leftDwStart = BookShapeHelper.RIGHTPAGE_BOTTOM_START;
                    leftDwEnd = BookShapeHelper.RIGHTPAGE_BOTTOM_END;
                    break;
            }

            // Preview and Right read each run from its start index down to its end index. For
            // LeftForPreview that is 45 down to 30, then 15 down to 0.
            if ((type == PageType.LeftForPreview) || (type == PageType.RightForPreview))
            {
                for (var i = leftUpStart; i >= leftUpEnd; i--)
                {
                    var point = masterPoints[i];
                    bookShapePoints.Add(new Point(point.x, point.y));
                }
                for (var i = leftDwStart; i >= leftDwEnd; i--)
                {
                    var point = masterPoints[i];
                    bookShapePoints.Add(new Point(point.x, point.y));
                }
            }
            else if (type == PageType.Left)
            {
                // Left reads ascending, 30 up to 45 then 0 up to 15. This is the reverse of the
                // direction used by LeftForPreview.
                for (var i = leftUpEnd; i <= leftUpStart; i++)
                {
                    var point = masterPoints[i];
                    bookShapePoints.Add(new Point(point.x, point.y));
                }
                for (var i = leftDwEnd; i <= leftDwStart; i++)
                {
                    var point = masterPoints[i];
                    bookShapePoints.Add(new Point(point.x, point.y));
                }
            }
            else if (type == PageType.Right)
            {
                // Right reads 110 down to 95, then 80 down to 65.
                for (var i = leftUpStart; i >= leftUpEnd; i--)
                {
                    var point = masterPoints[i];
                    bookShapePoints.Add(new Point(point.x, point.y));
                }
                for (var i = leftDwStart; i >= leftDwEnd; i--)
                {
                    var point = masterPoints[i];
                    bookShapePoints.Add(new Point(point.x, point.y));
                }
            }

            return bookShapePoints;
        }

        /// <summary>
        /// Inverse of convertToBookShapePoints for Left and Right: bookShapePoints must hold at
        /// least 32 points in the order that method produced. Point k goes back to the master index
        /// it was read from. Preview types trip the assert, and no loop writes anything.
        /// </summary>
        public static void updateMasterPointsFromBookShapePoints(Point[] bookShapePoints, ref ImageLib.CvPoint2D32f[] masterPoints, PageType type)
        {
            Trace.Assert(bookShapePoints != null);
            Trace.Assert(masterPoints != null);

            int leftUpStart = -1;
            int leftUpEnd = -1;
            int leftDwStart = -1;
            int leftDwEnd = -1;

            switch (type)
            {
                case PageType.Left:
                    leftUpStart = BookShapeHelper.LEFTPAGE_UPPER_START;
                    leftUpEnd = BookShapeHelper.LEFTPAGE_UPPER_END;
                    leftDwStart = BookShapeHelper.LEFTPAGE_BOTTOM_START;
                    leftDwEnd = BookShapeHelper.LEFTPAGE_BOTTOM_END;
                    break;

                case PageType.Right:
                    leftUpStart = BookShapeHelper.RIGHTPAGE_UPPER_START;
                    leftUpEnd = BookShapeHelper.RIGHTPAGE_UPPER_END;
                    leftDwStart = BookShapeHelper.RIGHTPAGE_BOTTOM_START;
                    leftDwEnd = BookShapeHelper.RIGHTPAGE_BOTTOM_END;
                    break;

                default:
                    Trace.Assert(false);
                    break;
            }

            // Running index into bookShapePoints; it continues from the upper run into the lower
            // run, so points 0..15 fill the upper edge and 16..31 fill the lower edge.
            int count = 0;
            if (type == PageType.Left)
            {
                for (var i = leftUpEnd; i <= leftUpStart; i++)
                {
                    var point = new ImageLib.CvPoint2D32f();
                    // Only X is bounded on the upper edge, to 0..MASTER_SHAPE_WIDTH; Y is copied
                    // as given.
                    point.x = ImageHelper.clamp<float>((float)bookShapePoints[count].X, 0, MASTER_SHAPE_WIDTH);
                    point.y = (float)bookShapePoints[count].Y;
                    masterPoints[i] = point;
                    count++;
                }
                for (var i = leftDwEnd; i <= leftDwStart; i++)
                {
                    var point = new ImageLib.CvPoint2D32f();
                    point.x = (float)bookShapePoints[count].X;
                    // Only Y is bounded on the lower edge, to 0..MASTER_SHAPE_HEIGHT; X is copied
                    // as given.
                    point.y = ImageHelper.clamp<float>((float)bookShapePoints[count].Y, 0, MASTER_SHAPE_HEIGHT);
                    masterPoints[i] = point;
                    count++;
                }
            }
            else if (type == PageType.Right)
            {
                for (var i = leftUpStart; i >= leftUpEnd; i--)
                {
                    var point = new ImageLib.CvPoint2D32f();
                    point.x = ImageHelper.clamp<float>((float)bookShapePoints[count].X, 0, MASTER_SHAPE_WIDTH);
                    point.y = (float)bookShapePoints[count].Y;
                    masterPoints[i] = point;
                    count++;
                }
                for (var i = leftDwStart; i >= leftDwEnd; i--)
                {
                    var point = new ImageLib.CvPoint2D32f();
                    point.x = (float)bookShapePoints[count].X;
                    point.y = ImageHelper.clamp<float>((float)bookShapePoints[count].Y, 0, MASTER_SHAPE_HEIGHT);
                    masterPoints[i] = point;
                    count++;
                }
            }
        }

        public static void outputPointStrings(ImageLib.CvPoint2D32f[] points, string title = "")
        {
            foreach (var point in points)
            {
            }
        }

        public static void outputPointStrings(ImageLib.CvPoint[] points, string title = "")
        {
            foreach (var point in points)
            {
            }
        }

        public static void outputPointStrings(Point[] points, string title = "")
        {
            foreach (var point in points)
            {
            }
        }
    }
}
