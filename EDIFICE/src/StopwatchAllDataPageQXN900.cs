/*
 * Shows every lap recorded in a stopwatch log as two lists, one in lap order and one ordered from
 * shortest to longest lap, with a two-button footer that switches which list is visible. The
 * constructor turns the log's cumulative split times into per-lap durations and signed differences
 * from the preceding row. It then builds a sorted copy whose differences are recomputed against
 * its own neighbours. Both lists share one cell template whose bindable properties feed a custom
 * row view, which positions its labels whenever a new item is bound. Footer click handlers are
 * attached when the page starts appearing and detached once it has finished disappearing.
 */
using static EDIFICE.AppSettings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    /* 
     * Watch => Stopwatch page
     */
    public class StopwatchAllDataPageQXN900 : GshockAppPage
    {
        /// <summary>
        /// Row model bound by property name to the cell template. LapNo holds the zero-padded
        /// number, LapTime the duration of that single lap, and DiffTime the preformatted signed
        /// difference from the row above it in its own list.
        /// </summary>
        public class LapTimeData
        {
            public string LapNo { get; set; } = "";
            public string DiffTime { get; set; } = "";
            public TimeSpan LapTime { get; set; }
        }

        /// <summary>
        /// Segmented toggle of two fixed 100 by 30 buttons, each a shape view with a label stacked
        /// on top at the same bounds. The page calls LayoutContent once to place them and
        /// UpdateDisplayType on each switch to restyle them.
        /// </summary>
        private class FooterControl : AbsoluteLayout
        {
            public enum DisplayType { Lap, Time }
            public CasioCompoundControl LapButton { get; set; }
            public CasioCompoundControl TimeButton { get; set; }

            private CasioShapeView mLapShapeView;
            private CasioShapeView mTimeShapeView;
            private CasioLabel mLapLabel;
            private CasioLabel mTimeLabel;

            /// <summary>
            /// Builds both buttons at their fixed size only; their positions inside the footer are
            /// set later by LayoutContent.
            /// </summary>
            public FooterControl(bool isDemoMode)
            {
                var lTheme = (CasioTheme)App.Model.AppTheme();

                // The Lap segment starts filled blue and the Time segment transparent with blue
                // text, matching the page's initial state where the lap-ordered list is visible.
                mLapShapeView = new CasioShapeView()
                {
                    AutomationId = "ATShapeView_SW_AllData_FooterLap",
                    BorderWidth = 1,
                    Corner = new bool[] { true, false, false, true },
                    CornerRadius = 2.0f,
                    BackgroundColor = Color.FromHex("3874e6"),
                    Color = Color.FromHex("3874e6"),
                    Margin = new Thickness(0f, 0f, 0f, 0f),
                    Shape = CasioShapeView.ShapeType.RoundRectangle
                };
                AbsoluteLayout.SetLayoutFlags(mLapShapeView, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(mLapShapeView, new Rectangle(0, 0, 100, 30));

                mLapLabel = new CasioLabel()
                {
                    AutomationId = "ATLabel_SW_AllData_FooterLap",
                    Text = Resx.AppResources.lap_a,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                };
                AbsoluteLayout.SetLayoutFlags(mLapLabel, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(mLapLabel, new Rectangle(0, 0, 100, 30));

                LapButton = new CasioCompoundControl()
                {
                    AutomationId = "ATButton_SW_AllData_FooterLap",
                    Children = { mLapShapeView, mLapLabel },
                    WidthRequest = 100,
                    HeightRequest = 30
                };
                Children.Add(LapButton);

                mTimeShapeView = new CasioShapeView()
                {
                    AutomationId = "ATShapeView_SW_AllData_FooterTime",
                    BorderWidth = 1,
                    Corner = new bool[] { false, true, true, false },
                    CornerRadius = 2.0f,
                    BackgroundColor = Color.Transparent,
                    Color = Color.FromHex("3874e6"),
                    Margin = new Thickness(0f, 0f, 0f, 0f),
                    Shape = CasioShapeView.ShapeType.RoundRectangle
                };
                AbsoluteLayout.SetLayoutFlags(mTimeShapeView, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(mTimeShapeView, new Rectangle(0, 0, 100, 30));

                mTimeLabel = new CasioLabel()
                {
                    AutomationId = "ATLabel_SW_AllData_FooterTime",
                    Text = Resx.AppResources.time_a,
                    TextColor = Color.FromHex("3874e6"),
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                };
                AbsoluteLayout.SetLayoutFlags(mTimeLabel, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(mTimeLabel, new Rectangle(0, 0, 100, 30));

                TimeButton = new CasioCompoundControl()
                {
                    AutomationId = "ATButton_SW_AllData_FooterTime",
                    Children = { mTimeShapeView, mTimeLabel },
                    WidthRequest = 100,
                    HeightRequest = 30
                };
                Children.Add(TimeButton);
            }

            /// <summary>
            /// Places the two buttons so they meet at the horizontal centre and are vertically
            /// centred. With a width of 375 the Lap button gets x = 187.5 - 100 + 0.5 = 88 and the
            /// Time button x = 187, so they overlap by one point and their borders coincide. With
            /// height 44 both get y = (44 - 30) / 2 = 7.
            /// </summary>
            public void LayoutContent(double aWidth, double aHeight)
            {
                var lDependency = DependencyService.Get<IDependencyUtils>();
                double lWidth, lHeight;

                lWidth = aWidth / 2 - LapButton.WidthRequest + 0.5;
                lHeight = (aHeight - LapButton.HeightRequest) / 2;
                AbsoluteLayout.SetLayoutFlags(LapButton, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(LapButton, new Rectangle(lWidth, lHeight, LapButton.WidthRequest, LapButton.HeightRequest));

                lWidth = aWidth / 2 - 0.5;
                lHeight = (aHeight - TimeButton.HeightRequest) / 2;
                AbsoluteLayout.SetLayoutFlags(TimeButton, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(TimeButton, new Rectangle(lWidth, lHeight, TimeButton.WidthRequest, TimeButton.HeightRequest));
            }

            /// <summary>
            /// Gives the selected segment a blue fill with white text, and the other a black fill
            /// with blue text.
            /// </summary>
            public void UpdateDisplayType(DisplayType type)
            {
                CasioCompoundControl on;
                CasioCompoundControl off;
                CasioLabel onLabel;
                CasioLabel offLabel;
                CasioShapeView onShapeView;
                CasioShapeView offShapeView;
                bool[] onCorners;
                bool[] offCorners;

                if (type == DisplayType.Time)
                {
                    on = TimeButton;
                    off = LapButton;
                    onLabel = mTimeLabel;
                    offLabel = mLapLabel;
                    onShapeView = mTimeShapeView;
                    offShapeView = mLapShapeView;
                    onCorners = new bool[] { false, true, true, false };
                    offCorners = new bool[] { true, false, false, true };
                }
                else
                {
                    on = LapButton;
                    off = TimeButton;
                    onLabel = mLapLabel;
                    offLabel = mTimeLabel;
                    onShapeView = mLapShapeView;
                    offShapeView = mTimeShapeView;
                    onCorners = new bool[] { true, false, false, true };
                    offCorners = new bool[] { false, true, true, false };
                }

                onShapeView.BackgroundColor = Color.FromHex("3874e6");
                onLabel.TextColor = Color.FromHex("ffffff");
                offShapeView.BackgroundColor = Color.Black;
                offLabel.TextColor = Color.FromHex("3874e6");

                // Xamarin.Forms.Label's text can be blur by exchange indexing on Android.
                // To prevent, exchange indexing again, only on Android.
                if (Device.RuntimePlatform == Device.Android)
                {
                    // Re-adding the shape view before the label keeps the label last among the
                    // button's children, so it is drawn above the fill after the colour change.
                    on.Children.Remove(onShapeView);
                    on.Children.Remove(onLabel);
                    on.Children.Add(onShapeView);
                    on.Children.Add(onLabel);
                    off.Children.Remove(offShapeView);
                    off.Children.Remove(offLabel);
                    off.Children.Add(offShapeView);
                    off.Children.Add(offLabel);
                }
            }
        }

        /// <summary>
        /// List cell whose three bindable properties are set by the template bindings in
        /// MakeDefaultView. It owns a single ListItemView and copies the bound values into it each
        /// time the binding context changes.
        /// </summary>
        private class StopwatchDataListCell : CasioCell
        {
            /// <summary>
            /// Row content: lap number on the left, lap time centred, difference right-aligned, and
            /// a thin separator along the bottom. Setting a property updates its label immediately,
            /// but positions change only when Relayout runs.
            /// </summary>
            private class ListItemView : AbsoluteLayout
            {
                internal string No
                {
                    get => mNo;
                    set
                    {
                        mNo = value;
                        mNoLabel.Text = mNo;
                    }
                }
                internal TimeSpan LapTime
                {
                    get => mLapTime;
                    set
                    {
                        mLapTime = value;
                        mLapTimeLabel.Time = mLapTime;
                    }
                }
                internal string DiffTime
                {
                    get => mDiffTime;
                    set
                    {
                        mDiffTime = value;
                        mDiffTimeLabel.Text = mDiffTime;
                    }
                }

                private CasioLabel mNoLabel;
                private ColoredTimeLabel mLapTimeLabel;
                private CasioLabel mDiffTimeLabel;
                private CasioSeparator mSeparator;

                private string mNo = "";
                private TimeSpan mLapTime;
                private string mDiffTime = "";

                /// <summary>
                /// Shared by all rows; used to measure label text widths during Relayout.
                /// </summary>
                private static readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

                public ListItemView()
                {
                    var lTheme = (CasioTheme)App.Model.AppTheme();
                    mNoLabel = new CasioLabel()
                    {
                        DesignFont = lTheme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
                        FontSize = 16,
                        TextColor = lTheme.GetTextColor(AppTheme.COLOR_CELL_SUBTEXT),
                        Ellipsize = CasioLabel.CasioLabelTruncate.End,
                        MaxLines = 1
                    };
                    // The head colour is a fixed dark grey, while the tail colour follows the
                    // theme's cell text colour.
                    mLapTimeLabel = new ColoredTimeLabel()
                    {
                        DesignFont = lTheme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
                        FontSize = 17,
                        HeadColor = Color.FromHex("333333"),
                        TailColor = lTheme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
                    };
                    mDiffTimeLabel = new CasioLabel()
                    {
                        DesignFont = lTheme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
                        FontSize = 12,
                        TextColor = lTheme.GetTextColor(AppTheme.COLOR_CELL_SUBTEXT),
                        HorizontalTextAlignment = TextAlignment.End
                    };
                    mSeparator = new CasioSeparator()
                    {
                        HeightRequest = 0.5,
                        BackgroundColor = lTheme.GetBackgroundColor(CasioSeparator.ThemeKey)
                    };

                    HorizontalOptions = LayoutOptions.FillAndExpand;
                    BackgroundColor = lTheme.GetBackgroundColor(AppTheme.COLOR_CELL);
                    Children.Add(mNoLabel);
                    Children.Add(mLapTimeLabel);
                    Children.Add(mDiffTimeLabel);
                    Children.Add(mSeparator);
                }

                /// <summary>
                /// Computes positions from the navigation contents width so the columns line up
                /// across rows. It must run after the texts are set, because two of the widths come
                /// from measuring the current text.
                /// </summary>
                internal void Relayout(double aWidth, double aHeight)
                {
                    double lUnitWidth = App.Model.Navigation.ContentsArea.Width;
                    double lDefaultLeftMargin = 20;
                    double lDefaultRightMargin = 15;
                    double lWidth;

                    mNoLabel.HorizontalTextAlignment = TextAlignment.Center;
                    // The number column is as wide as its measured text plus a 20-point margin.
                    // With PositionProportional, the point (0, 0.5) pins it to the left edge,
                    // vertically centred.
                    lWidth = mUtil.GetMeasureText(mNoLabel) + lDefaultLeftMargin;
                    AbsoluteLayout.SetLayoutFlags(mNoLabel, AbsoluteLayoutFlags.PositionProportional);
                    AbsoluteLayout.SetLayoutBounds(mNoLabel, new Rectangle(0, 0.5, lWidth, AbsoluteLayout.AutoSize));

                    // Centred on the contents width: for a 375-wide area and a minimum width of
                    // 120, x = 187.5 - 60 = 127.5.
                    lWidth = mLapTimeLabel.MinimumWidthRequest;
                    AbsoluteLayout.SetLayoutFlags(mLapTimeLabel, AbsoluteLayoutFlags.YProportional);
                    AbsoluteLayout.SetLayoutBounds(mLapTimeLabel, new Rectangle((lUnitWidth / 2) - (lWidth / 2), 0.5, lWidth, AbsoluteLayout.AutoSize));

                    // Right-aligned by placing the left edge at the contents width minus the
                    // measured text width minus the 15-point right margin, so longer difference
                    // strings grow leftward.
                    lWidth = mUtil.GetMeasureText(mDiffTimeLabel);
                    AbsoluteLayout.SetLayoutFlags(mDiffTimeLabel, AbsoluteLayoutFlags.YProportional);
                    AbsoluteLayout.SetLayoutBounds(mDiffTimeLabel,
                        new Rectangle(lUnitWidth - lWidth - lDefaultRightMargin, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

                    AbsoluteLayout.SetLayoutFlags(mSeparator, AbsoluteLayoutFlags.WidthProportional);
                    // A 0.5-high line at y 43.5 sits at the bottom edge of the 44-point rows set
                    // by CELL_HEIGHT, spanning the full width proportionally.
                    AbsoluteLayout.SetLayoutBounds(mSeparator, new Rectangle(0, 43.5, 1.0f, AbsoluteLayout.AutoSize));
                }
            }

            internal string LapNo
            {
                get => (string)GetValue(LapNoProperty);
                set => SetValue(LapNoProperty, value);
            }
            internal TimeSpan LapTime
            {
                get => (TimeSpan)GetValue(LapTimeProperty);
                set => SetValue(LapTimeProperty, value);
            }
            internal string DiffTime
            {
                get => (string)GetValue(DiffTimeProperty);
                set => SetValue(DiffTimeProperty, value);
            }
            /// <summary>
            /// Registered with empty-string and zero-duration defaults, which are what a cell shows
            /// before any item is bound.
            /// </summary>
            internal static readonly BindableProperty LapNoProperty = BindableProperty.Create("LapNo", typeof(string), typeof(StopwatchDataListCell), "");
            internal static readonly BindableProperty LapTimeProperty = BindableProperty.Create("LapTime", typeof(TimeSpan), typeof(StopwatchDataListCell), default(TimeSpan));
            internal static readonly BindableProperty DiffTimeProperty = BindableProperty.Create("DiffTime", typeof(string), typeof(StopwatchDataListCell), "");
            internal static double ContainerWidth { private get; set; } = 0;
            internal static double ContainerHeight { private get; set; } = 0;
            internal static DistanceUnit DistanceUnit { private get; set; } = DistanceUnit.Km;

            private ListItemView mContent;

            public StopwatchDataListCell()
            {
                mContent = new ListItemView();
                View = mContent;
            }
            /// <summary>
            /// Runs whenever the cell gets a new row object. After the base handling, the bindable
            /// properties are pushed into the view, which is then laid out again because the
            /// measured text widths depend on them.
            /// </summary>
            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();
                mContent.No = LapNo;
                mContent.LapTime = LapTime;
                mContent.DiffTime = DiffTime;
                mContent.Relayout(ContainerWidth, ContainerHeight);
            }
        }

        /// <summary>
        /// Two list views exist at once over the same area with only one visible; the footer
        /// handlers swap them instead of re-sorting a single list.
        /// </summary>
        private CasioListView mListViewToLap;
        private CasioListView mListViewToTime;
        private List<LapTimeData> mViewContentToLapNo;
        private List<LapTimeData> mViewContentToTime;

        private FooterControl mFooterControl;
        private Xamarin.Forms.Animation mFooterAnimations = new Xamarin.Forms.Animation();
        private const double FOOTER_HEIGHT = 44;
        private const int CELL_HEIGHT = 44;

        /// <summary>
        /// Source of the cumulative split times; it must be set before CreateDefaultListData runs
        /// in the constructor.
        /// </summary>
        private StopwatchLog mStopwatchLog;

        public StopwatchAllDataPageQXN900(StopwatchLog aStopwatchLog)
        {
            // Set title view
            var lTitleView = new CasioLabel()
            {
                AutomationId = "ATLabel_SW_AllData_NavigationCenter",
                Text = Resx.AppResources.all_data,
                FontSize = 16,
                Margin = new Thickness(0, 0, 15, 0),
                DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT
            };
            NavigationBar.PushTitleView(lTitleView);

            // Stored before the list data is built, since CreateDefaultListData reads its split
            // times.
            mStopwatchLog = aStopwatchLog;

            mViewContentToLapNo = CreateDefaultListData();
            // Built from the lap-ordered list after that list exists. InitLayout runs last because
            // it assigns both lists as ItemsSource.
            mViewContentToTime = GetListSortedByTime(mViewContentToLapNo);
            InitLayout();
        }
        /// <summary>
        /// Handlers are attached here and removed in OnDisappearingFinished, so each appearance
        /// adds one subscription per button.
        /// </summary>
        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();
            mFooterControl.LapButton.Clicked += MFooterLapButton_Clicked;
            mFooterControl.TimeButton.Clicked += MFooterTimeButton_Clicked;
        }

        protected override void OnDisappearingStarted()
        {
            base.OnDisappearingStarted();

        }
        protected override void OnDisappearingFinished()
        {
            mFooterControl.LapButton.Clicked -= MFooterLapButton_Clicked;
            mFooterControl.TimeButton.Clicked -= MFooterTimeButton_Clicked;
            base.OnDisappearingFinished();
        }
        /// <summary>
        /// Stacks both list views and the footer in one AbsoluteLayout. The time-ordered list
        /// starts hidden, matching the footer's initial Lap styling.
        /// </summary>
        private void InitLayout()
        {
            var lDependency = DependencyService.Get<IDependencyUtils>();
            var lTheme = App.Model.AppTheme();
            double width = App.Model.Navigation.ContentsArea.Width;
            double height = App.Model.Navigation.ContentsArea.Height;
            
            // Create ListView
            mListViewToLap = MakeDefaultView();
            mListViewToLap.ItemsSource = mViewContentToLapNo;
            AbsoluteLayout.SetLayoutFlags(mListViewToLap, AbsoluteLayoutFlags.WidthProportional);
            // Full width proportionally, with a height of the contents area minus the footer
            // height and a further 48 points, so the list ends above the footer.
            AbsoluteLayout.SetLayoutBounds(mListViewToLap, new Rectangle(0, 0, 1, height - FOOTER_HEIGHT - 48));
            mListViewToLap.ItemTapped += ListView_ItemTapped;

            mListViewToTime = MakeDefaultView();
            mListViewToTime.ItemsSource = mViewContentToTime;
            AbsoluteLayout.SetLayoutFlags(mListViewToTime, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(mListViewToTime, new Rectangle(0, 0, 1, height - FOOTER_HEIGHT - 48));
            mListViewToTime.IsVisible = false;
            // Both lists share one tap handler, which only clears the selection.
            mListViewToTime.ItemTapped += ListView_ItemTapped;

            // Create Bottom Layout
            mFooterControl = new FooterControl(App.Model.IsDemoMode)
            {
                BackgroundColor = Color.FromHex("000000")
            };
            // Button positions are computed once against the contents width. The footer's own
            // bounds below pin it to the bottom (Y proportional 1) at full width and FOOTER_HEIGHT
            // tall.
            mFooterControl.LayoutContent(App.Model.Navigation.ContentsArea.Width, FOOTER_HEIGHT);
            AbsoluteLayout.SetLayoutFlags(mFooterControl, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.YProportional);
            AbsoluteLayout.SetLayoutBounds(mFooterControl, new Rectangle(0, 1, 1, FOOTER_HEIGHT));

            var lRootContent = new AbsoluteLayout()
            {
                WidthRequest = App.Model.Navigation.ContentsArea.Width,
                Children =
                {
                    mListViewToLap,
                    mListViewToTime,
                    mFooterControl
                }
            };
            Content = lRootContent;

        }

        /// <summary>
        /// Converts cumulative split times into single-lap durations: each lap is its split minus
        /// the previous split, and the first lap equals its split. For splits 1:00.000, 2:05.500
        /// and 3:00.000 the laps are 1:00.000, 1:05.500 and 0:54.500, with differences "-",
        /// "+5.500" and "-11.000". An empty split list gives an empty result.
        /// </summary>
        private List<LapTimeData> CreateDefaultListData()
        {
            List<LapTimeData> lLapTimeData = new List<LapTimeData>();
            List<TimeSpan> lSplitTimeList = mStopwatchLog.SplitTimeList;
            TimeSpan? lPreTime = null;
            TimeSpan? lPreLapTime = null;

            for (int i = 0; i < lSplitTimeList.Count; i++)
            {
                TimeSpan lCurrentTime = lSplitTimeList[i];
                LapTimeData lNewData = new LapTimeData();
                // Numbers start at 1, so index 0 becomes "001".
                lNewData.LapNo = CreateLapNo(i + 1);
                lNewData.LapTime = lPreTime.HasValue ? (lCurrentTime - lPreTime.Value) : lCurrentTime;
                // The difference compares this lap with the previous lap's duration, not with the
                // previous split. The first row has no predecessor and gets "-".
                lNewData.DiffTime = CreateDiffTime(lPreLapTime, lNewData.LapTime);
                lLapTimeData.Add(lNewData);
                lPreLapTime = lNewData.LapTime;
                lPreTime = lCurrentTime;
            }
            return lLapTimeData;
        }

        /* 
         * Watch => Stopwatch => All Data page => ListView Item event
         */
        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            CasioListView lListView = sender as CasioListView;
            // Clearing SelectedItem right after the tap keeps rows from staying highlighted;
            // nothing else happens on a tap.
            lListView.SelectedItem = null;
        }

        /// <summary>
        /// Returns new row objects ordered from shortest to longest lap. Each keeps its original
        /// lap number, but DiffTime is recomputed against the previous row in the new order. Laps
        /// 1:00.000, 1:05.500 and 0:54.500 become 003 (0:54.500, "-"), 001 (1:00.000, "+5.500") and
        /// 002 (1:05.500, "+5.500").
        /// </summary>
        private List<LapTimeData> GetListSortedByTime(List<LapTimeData> aOriginalList)
        {
            List<LapTimeData> lSortedByTime = new List<LapTimeData>(aOriginalList);
            // The comparer returns the millisecond difference cast to int, whose sign puts shorter
            // laps first. List.Sort is not stable, so laps of equal length may appear in any
            // relative order.
            lSortedByTime.Sort((a, b) => (int)(a.LapTime.TotalMilliseconds - b.LapTime.TotalMilliseconds));
            List<LapTimeData> lSortedListData = new List<LapTimeData>();
            TimeSpan? lPreLapTime = null;

            for (int i = 0; i < lSortedByTime.Count; i++)
            {
                LapTimeData lLastData = new LapTimeData();
                var sourceData = lSortedByTime[i];
                lLastData.LapNo = sourceData.LapNo;
                // Rebuilding from days down to milliseconds keeps whole milliseconds only, so
                // sub-millisecond ticks of the lap are not carried into this list.
                lLastData.LapTime = new TimeSpan(sourceData.LapTime.Days, sourceData.LapTime.Hours, sourceData.LapTime.Minutes, sourceData.LapTime.Seconds, sourceData.LapTime.Milliseconds);
                lLastData.DiffTime = CreateDiffTime(lPreLapTime, lLastData.LapTime);
                lSortedListData.Add(lLastData);
                lPreLapTime = lLastData.LapTime;
            }
            return lSortedListData;
        }

        /* 
         * Watch => Stopwatch => All Data page => Calc difftime previous and current
         * return result : string ( + 00.00 / - 00.00 )
         */
        private string CreateDiffTime(TimeSpan? aPre, TimeSpan aCurrent)
        {
            // Without a previous value the result is the single character "-". Otherwise the
            // difference is rendered from its hours, minutes, seconds and milliseconds components,
            // and the sign is taken from the total.
            string lResult = "-";

            if (aPre.HasValue)
            {
                TimeSpan lDiffTime = aCurrent - aPre.Value;
                string lResultTime = null;

                string lHours = lDiffTime.Hours.ToString();
                string lMinutes = lDiffTime.Minutes.ToString();
                string lSeconds = lDiffTime.Seconds.ToString();
                string lMilliseconds = lDiffTime.Milliseconds.ToString();

                // Components of a negative TimeSpan are all negative, so the leading minus is cut
                // from each and the overall sign is added once at the end. For example, -2.150
                // seconds gives Seconds -2 and Milliseconds -150, which become "2" and "150".
                if (lDiffTime.Milliseconds < 0)
                {
                    lMilliseconds = lMilliseconds.Substring(1);
                }
                if (lDiffTime.Seconds < 0)
                {
                    lSeconds = lSeconds.Substring(1);
                }
                if (lDiffTime.Minutes < 0)
                {
                    lMinutes = lMinutes.Substring(1);
                }
                if (lDiffTime.Hours < 0)
                {
                    lHours = lHours.Substring(1);
                }

                // Milliseconds are padded to three digits, so 5 ms becomes "005". The base form is
                // seconds, a dot and milliseconds, such as "2.150".
                while (lMilliseconds.Length < 3)
                {
                    lMilliseconds = "0" + lMilliseconds;
                }

                lResultTime = lSeconds + "." + lMilliseconds;

                // Minutes are prefixed with a ’ separator only when nonzero, with seconds padded
                // to two digits: 1 minute 5.030 seconds becomes "1’05.030".
                if (lDiffTime.Minutes != 0)
                {
                    string appendZero = "";
                    if (lSeconds.Length < 2)
                    {
                        appendZero += "0";
                    }
                    lResultTime = lMinutes + "’" + appendZero + lResultTime;
                }

                // Hours likewise appear only when nonzero, separated by ";" and with minutes
                // padded to two digits, as in "1;02’03.000". Days are not rendered.
                if (lDiffTime.Hours != 0)
                {
                    string appendZero = "";
                    if (lMinutes.Length < 2)
                    {
                        appendZero += "0";
                    }
                    lResultTime = lHours + ";" + appendZero + lResultTime;
                }
                // A zero difference counts as positive, giving "+0.000".
                if (lDiffTime.TotalMilliseconds >= 0)
                {
                    lResult = "+" + lResultTime;
                }
                else
                {
                    lResult = "-" + lResultTime;
                }


            }
            return lResult;
        }

        /// <summary>
        /// Left-pads the number with zeros to at least three digits: 7 gives "007", and 1234 stays
        /// "1234".
        /// </summary>
        private string CreateLapNo(int aNo)
        {
            string result = aNo.ToString();
            while (result.Length < 3)
            {
                result = "0" + result;
            }
            return result;
        }

        /// <summary>
        /// Builds a list view whose cells are StopwatchDataListCell, with each bindable property
        /// bound to the LapTimeData property of the same name. Both lists come from here and differ
        /// only in their ItemsSource.
        /// </summary>
        private CasioListView MakeDefaultView()
        {
            DataTemplate lDefaultItemTemplate = new DataTemplate(typeof(StopwatchDataListCell));
            lDefaultItemTemplate.SetBinding(StopwatchDataListCell.LapNoProperty, "LapNo");
            lDefaultItemTemplate.SetBinding(StopwatchDataListCell.LapTimeProperty, "LapTime");
            lDefaultItemTemplate.SetBinding(StopwatchDataListCell.DiffTimeProperty, "DiffTime");

            // Rows are CELL_HEIGHT points high, matching where each cell draws its own separator,
            // so the built-in separator is hidden.
            CasioListView newListView = new CasioListView()
            {
                AutomationId = "ATListView_SW_AllData",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowHeight = CELL_HEIGHT,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = lDefaultItemTemplate,
                SelectionStyle = CasioListView.SelectionStyleState.None
            };

            return newListView;
        }


        /* 
         * Watch => Stopwatch => All Data page : Lap button
         * 
         * Show ListView sort by Lap-No
         */
        private void MFooterLapButton_Clicked(object sender, EventArgs e)
        {
            // Does nothing if the lap-ordered list is already showing. Otherwise it swaps
            // visibility, scrolls to the first row without animation, and restyles the footer.
            if (!mListViewToLap.IsVisible)
            {
                mListViewToTime.IsVisible = false;
                mListViewToLap.IsVisible = true;

                // ScrollTo needs an item, so an empty log skips the scroll.
                if (mViewContentToLapNo.Count > 0)
                {
                    mListViewToLap.ScrollTo(mViewContentToLapNo[0], ScrollToPosition.Start, false);
                }
                mFooterControl.UpdateDisplayType(FooterControl.DisplayType.Lap);

                KeepConnection();
            }
        }
        /* 
         * Stopwatch page : Time button
         * 
         * Show ListView sort by Lap-Time
         */
        private void MFooterTimeButton_Clicked(object sender, EventArgs e)
        {
            // Mirror of the Lap handler for the time-ordered list, whose first row is the shortest
            // lap.
            if (!mListViewToTime.IsVisible)
            {
                mListViewToLap.IsVisible = false;
                mListViewToTime.IsVisible = true;

                if (mViewContentToTime.Count > 0)
                {
                    mListViewToTime.ScrollTo(mViewContentToTime[0], ScrollToPosition.Start, false);
                }
                mFooterControl.UpdateDisplayType(FooterControl.DisplayType.Time);

                KeepConnection();
            }
        }

    }
}
