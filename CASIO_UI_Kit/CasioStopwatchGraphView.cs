/*
 * Turns a list of cumulative split times into lap times and draws one grid row per lap, showing
 * the lap number, a bar sized by the lap time, and the lap or split time as text. Every property
 * setter rebuilds all rows from scratch. The summary form shows only the last three laps without
 * scrolling, while the detail form shows every lap inside a ScrollView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace CASIO_UI_Kit
{
    /// <summary>
    /// The laps of a stopwatch log as a bar graph, one row a lap: its number, a bar and its time.
    /// A bar's length is the lap's time against the fastest lap (FastestLap) or against the
    /// target time (TargetTimeLap). The detail graph scrolls and reports the scroll direction.
    /// </summary>
    public class CasioStopwatchGraphView : ContentView
    {
        public enum StopwatchGraphDisplayType
        {
            FastestLap,
            TargetTimeLap,
        }

        public enum StopwatchTimeDisplayType
        {
            LAP_ONLY,
            SPLIT,
        }

        public class StopwatchGraphData
        {
            /// <summary>
            /// Target time of a lap, in milliseconds.
            /// </summary>
            public long TargetTime { get; set; }

            public long Distance { get; set; }

            /// <summary>
            /// Elapsed time at each split, in milliseconds.
            /// </summary>
            public List<long> SplitTimeList { get; set; }
        }

        public event Action<bool> OnStopwatchListScrolled;

        private const double ROW_HEIGHT = 30;
        private readonly bool mIsDetail;
        private readonly StackLayout mRows;
        private StopwatchGraphData mData;
        private StopwatchGraphDisplayType mDisplayType;
        private StopwatchTimeDisplayType mTimeDisplayType;
        private bool mIsLongDigitsEnabled;
        private double mLastScrollY;

        public CasioStopwatchGraphView(bool isDetail)
        {
            mIsDetail = isDetail;
            mRows = new StackLayout { Spacing = 0 };
            if (isDetail)
            {
                var scroll = new ScrollView { Content = mRows };
                // toUp is true when the scroll position decreased, meaning the list moved back
                // toward its start.
                scroll.Scrolled += (sender, e) =>
                {
                    bool toUp = e.ScrollY < mLastScrollY;
                    mLastScrollY = e.ScrollY;
                    OnStopwatchListScrolled?.Invoke(toUp);
                };
                Content = scroll;
            }
            else
            {
                Content = mRows;
            }
        }

        public StopwatchGraphData Data
        {
            get { return mData; }
            set { mData = value; Rebuild(); }
        }

        public StopwatchGraphDisplayType DisplayType
        {
            get { return mDisplayType; }
            set { mDisplayType = value; Rebuild(); }
        }

        public StopwatchTimeDisplayType TimeDisplayType
        {
            get { return mTimeDisplayType; }
            set { mTimeDisplayType = value; Rebuild(); }
        }

        /// <summary>
        /// Shows hours in every time.
        /// </summary>
        public bool IsLongDigitsEnabled
        {
            get { return mIsLongDigitsEnabled; }
            set { mIsLongDigitsEnabled = value; Rebuild(); }
        }

        /// <summary>
        /// The lap times, in milliseconds.
        /// </summary>
        private List<long> LapTimes
        {
            get
            {
                // Each lap is its split minus the previous split, with the first measured from 0;
                // splits 60000, 110000 and 180000 give laps 60000, 50000 and 70000.
                var laps = new List<long>();
                long previous = 0;
                foreach (long split in mData?.SplitTimeList ?? new List<long>())
                {
                    laps.Add(split - previous);
                    previous = split;
                }
                return laps;
            }
        }

        private void Rebuild()
        {
            mRows.Children.Clear();
            List<long> laps = LapTimes;
            if (laps.Count == 0)
            {
                return;
            }
            // The reference is the target time when TargetTimeLap is chosen and the target is
            // above 0; otherwise it is the shortest positive lap, or 1 when no lap is positive.
            // For laps 60000, 50000 and 70000 in FastestLap, the reference is 50000 and longest is
            // 70000, so no bar runs past its row.
            long reference = mDisplayType == StopwatchGraphDisplayType.TargetTimeLap && mData.TargetTime > 0 ? mData.TargetTime : laps.Where(l => l > 0).DefaultIfEmpty(1).Min();
            long longest = Math.Max(reference, laps.Max());
            IEnumerable<int> order = Enumerable.Range(0, laps.Count);
            if (!mIsDetail)
            {
                // The summary form keeps only the last three laps.
                order = order.Skip(Math.Max(0, laps.Count - 3));
            }
            foreach (int i in order)
            {
                long time = mTimeDisplayType == StopwatchTimeDisplayType.SPLIT ? mData.SplitTimeList[i] : laps[i];
                // Laps at or under the reference are drawn blue and the rest gray, so in
                // FastestLap only the fastest lap and any ties are blue.
                var bar = new BoxView { Color = laps[i] <= reference ? Color.FromRgb(56, 116, 230) : Color.Gray, HeightRequest = ROW_HEIGHT / 2, VerticalOptions = LayoutOptions.Center };
                var row = new Grid { HeightRequest = ROW_HEIGHT, ColumnSpacing = 4 };
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
                // The bar column and the spare column split the free width in the ratio lap to
                // (longest - lap + 1). For example, lap 60000 against longest 70000 gives 60000 :
                // 10001, about 86% for the bar; the Max and the +1 keep both weights positive.
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(Math.Max(1, laps[i]), GridUnitType.Star) });
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(Math.Max(0, longest - laps[i]) + 1, GridUnitType.Star) });
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                row.Children.Add(new Label { Text = (i + 1).ToString(), VerticalTextAlignment = TextAlignment.Center }, 0, 0);
                row.Children.Add(bar, 1, 0);
                row.Children.Add(new Label { Text = FormatTime(time), VerticalTextAlignment = TextAlignment.Center }, 3, 0);
                mRows.Children.Add(row);
            }
        }

        private string FormatTime(long milliseconds)
        {
            TimeSpan t = TimeSpan.FromMilliseconds(milliseconds);
            // Formats minutes, seconds and hundredths of a second as mm'ss"cc, so 65432 ms gives
            // 01'05"43.
            string minutes = string.Format("{0:00}'{1:00}\"{2:00}", t.Minutes, t.Seconds, t.Milliseconds / 10);
            // Hours are prefixed when long digits are on or the time reaches an hour, so 3723000
            // ms gives 1:02'03"00.
            return mIsLongDigitsEnabled || t.TotalHours >= 1 ? (int)t.TotalHours + ":" + minutes : minutes;
        }
    }
}
