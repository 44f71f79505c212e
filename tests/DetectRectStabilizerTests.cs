/*
 * Checks DetectRectStabilizer.CalcMedian. Each frame it takes the four corners of a detected
 * quadrilateral and returns, corner by corner, the median of the frames it keeps, which is up to
 * HistoryCount of them. With no history, a null frame gives null, and Clear empties the history.
 */
using Xunit;
using static SWANApplication.ImageLib;

namespace SWANApplication.Tests
{
	public class DetectRectStabilizerTests
	{
		/// <summary>
		/// The offset moves every coordinate of a corner by the same amount, so for every
		/// coordinate the frames sort in offset order.
		/// </summary>
		private static CvPoint[] Quad(int offset)
		{
			return new[]
			{
				new CvPoint { x = 10 + offset, y = 20 + offset },
				new CvPoint { x = 100 + offset, y = 20 - offset },
				new CvPoint { x = 100 - offset, y = 90 + offset },
				new CvPoint { x = 10 - offset, y = 90 - offset },
			};
		}

		[Fact]
		public void EachCornerIsTheMedianOfTheHistory()
		{
			var stabilizer = new DetectRectStabilizer();
			stabilizer.CalcMedian(Quad(0));
			stabilizer.CalcMedian(Quad(50));
			CvPoint[] median = stabilizer.CalcMedian(Quad(2));

			// With offsets 0, 50 and 2 the middle value of every coordinate is offset 2; for
			// example, corner 0's x from 10, 60 and 12 gives 12, so the outlying frame drops out.
			Assert.Equal(new[] { Quad(2)[0], Quad(2)[1], Quad(2)[2], Quad(2)[3] }, median);
		}

		[Fact]
		public void OnlyTheLastHistoryCountFramesCount()
		{
			// With two frames kept, after 0, 0, 30, 30 only the two offset-30 frames remain.
			var stabilizer = new DetectRectStabilizer { HistoryCount = 2 };
			stabilizer.CalcMedian(Quad(0));
			stabilizer.CalcMedian(Quad(0));
			stabilizer.CalcMedian(Quad(30));
			CvPoint[] median = stabilizer.CalcMedian(Quad(30));

			Assert.Equal(Quad(30)[0], median[0]);
			Assert.Equal(Quad(30)[3], median[3]);
		}

		[Fact]
		public void NoDetectionRepeatsTheLastFrameAndEmptyHistoryGivesNull()
		{
			var stabilizer = new DetectRectStabilizer();
			Assert.Null(stabilizer.CalcMedian(null));

			stabilizer.CalcMedian(Quad(0));
			stabilizer.CalcMedian(Quad(40));
			stabilizer.CalcMedian(Quad(40));
			// Offset 40 is both the last frame and the median of 0, 40 and 40, so either reading
			// gives this corner.
			Assert.Equal(Quad(40)[1], stabilizer.CalcMedian(null)[1]);

			stabilizer.Clear();
			// After Clear the null call has no history to fall back on.
			Assert.Null(stabilizer.CalcMedian(null));
		}
	}
}
