/*
 * Smooths a detected four-corner rectangle over time. Each CalcMedian call appends one set of four
 * points to a bounded history and returns, for every corner coordinate, the median across that
 * history. A null input repeats the last recorded set, so a missed detection still ages the
 * history. The returned array is a single field that is overwritten on every call.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using static SWANApplication.ImageLib;

namespace SWANApplication
{
    internal class DetectRectStabilizer
    {
        private int historyCount_;
        /// <summary>
        /// Changing the count discards all history, so the next median starts from one sample. The
        /// constructor sets 5.
        /// </summary>
        public int HistoryCount
        {
            get
            {
                return this.historyCount_;
            }
            set
            {
                this.historyCount_ = value;
                this.pointsHistory_.Clear();
            }
        }

        private List<CvPoint[]> pointsHistory_ = new List<CvPoint[]>();
        private CvPoint[] pointsMedian_ = new CvPoint[4];

        public DetectRectStabilizer()
        {
            HistoryCount = 5;
        }

        public void Dispose()
        {
        }

        public void Clear()
        {
            this.pointsHistory_.Clear();
        }

        /// <summary>
        /// current must hold at least four points when non-null. Returns null only when there is
        /// neither input nor history.
        /// </summary>
        public CvPoint[] CalcMedian(CvPoint[] current)
        {
            if (current == null && this.pointsHistory_.Count == 0)
            {
                return null;
            }

            // 記録する座標の組
            CvPoint[] points = new CvPoint[4];
            if (current != null)
            {
                for (int i = 0; i < 4; i++)
                {
                    points[i] = current[i];
                }
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    points[i] = this.pointsHistory_[this.pointsHistory_.Count - 1][i];
                }
            }

            // 履歴がHistoryCountを越えていたら、古いものから落とす。
            if (this.pointsHistory_.Count >= this.HistoryCount)
            {
                // Trims so that, after the Add below, the history holds exactly HistoryCount
                // entries; for example, Count 5 with HistoryCount 5 gives n = 1, drops the oldest,
                // and the Add brings it back to 5.
                int n = this.pointsHistory_.Count - this.HistoryCount + 1;
                this.pointsHistory_.RemoveRange(0, n);
            }

            this.pointsHistory_.Add(points);

            // Eight lists, one per coordinate in the order x0, y0, x1, y1, x2, y2, x3, y3, each
            // holding that value from every history entry.
            List<int>[] lists = new List<int>[4 * 2];
            for (int i = 0; i < 4 * 2; i++)
            {
                lists[i] = new List<int>();
            }

            foreach (CvPoint[] ps in this.pointsHistory_)
            {
                int n = 0;
                lists[n++].Add(ps[0].x);
                lists[n++].Add(ps[0].y);
                lists[n++].Add(ps[1].x);
                lists[n++].Add(ps[1].y);
                lists[n++].Add(ps[2].x);
                lists[n++].Add(ps[2].y);
                lists[n++].Add(ps[3].x);
                lists[n++].Add(ps[3].y);
            }

            for (int i = 0; i < 4 * 2; i++)
            {
                lists[i].Sort();
            }

            // Each coordinate is sorted and taken at Count / 2 independently. With 5 entries that
            // is index 2, the true median; with 4 it is index 2, the upper of the two middle
            // values. The resulting corners need not all come from the same frame.
            int index = lists[0].Count / 2;
            this.pointsMedian_[0].x = lists[0][index];
            this.pointsMedian_[0].y = lists[1][index];
            this.pointsMedian_[1].x = lists[2][index];
            this.pointsMedian_[1].y = lists[3][index];
            this.pointsMedian_[2].x = lists[4][index];
            this.pointsMedian_[2].y = lists[5][index];
            this.pointsMedian_[3].x = lists[6][index];
            this.pointsMedian_[3].y = lists[7][index];

            return this.pointsMedian_;
        }
    }
}
