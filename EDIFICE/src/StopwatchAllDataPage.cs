/*
 * Shows every lap of a stopwatch log as a list, with a footer toggle between lap-number order and
 * fastest-first order. The constructor turns the log's cumulative split times into LapTimeData
 * rows and derives a second, time-sorted copy. Both copies go to two stacked list views that share
 * one rectangle, and only one view is visible at a time. The footer's two segment buttons flip
 * that visibility and restyle themselves; their click handlers are attached on appearing and
 * detached once disappearing finishes. Each row is a reusable cell whose bindable properties are
 * bound by name to LapTimeData and copied into a hand-laid-out view whenever its binding context
 * changes.
 */
using System;
using System.Collections.Generic;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Essentials;
using Xamarin.Forms;
using EDIFICE.Resx;

namespace EDIFICE
{
    public class StopwatchAllDataPage : GshockAppPage
    {
        /// <summary>
        /// Rows in lap order, built from the split times and used as the ItemsSource of
        /// mListViewToLap; nothing changes them after construction.
        /// </summary>
        private List<LapTimeData> mViewContentToLapNo;
        /// <summary>
        /// Rows sorted by lap time, with differences recomputed between neighbours in that order.
        /// These are separate objects from the lap-order rows, so the two lists never share a
        /// DiffTime value.
        /// </summary>
        private List<LapTimeData> mViewContentToTime;
        /// <summary>
        /// Height of the footer bar. It is also subtracted from the content height when sizing both
        /// lists, so the lists end above the footer.
        /// </summary>
        private const double FOOTER_HEIGHT = 44;
        /// <summary>
        /// Row height of both lists. The cell's separator sits at y 43.5 with height 0.5, which
        /// lines it up with the bottom of a 44-unit row, so changing this also needs that offset
        /// changed.
        /// </summary>
        private const int CELL_HEIGHT = 44;

        private Animation mFooterAnimations = new Animation();

        private AppSettings.StopwatchLog mStopwatchLog;
        private CasioListView mListViewToLap;    // ラップ順表示用の ListView
        private CasioListView mListViewToTime;    // 時間順表示用の ListView
        private FooterControl mFooterControl;

        /// <summary>
        /// Order matters here: the log must be stored before CreateDefaultListData reads it, and
        /// both row lists must exist before InitLayout assigns them as ItemsSource.
        /// </summary>
        public StopwatchAllDataPage(AppSettings.StopwatchLog aStopwatchLog)
        {
            var title = new CasioLabel
            {
                Text = AppResources.all_data,
                FontSize = 16,
                AutomationId = "ATLabel_SW_AllData_NavigationCenter",
                Margin = new Thickness(0, 0, 15, 0),
                DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT
            };
            NavigationBar.PushTitleView(title);

            mStopwatchLog = aStopwatchLog;

            mViewContentToLapNo = CreateDefaultListData();
            // The time-sorted list is derived from the lap list, so it must be built second.
            mViewContentToTime = GetListSortedByTime(mViewContentToLapNo);

            InitLayout();
        }

        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();
            // Handlers are added here and removed in OnDisappearingFinished, which keeps one
            // subscription per appearance; subscribing anywhere else as well would make each click
            // run twice.
            this.mFooterControl.LapButton.Clicked += MFooterLapButton_Clicked;
            this.mFooterControl.TimeButton.Clicked += MFooterTimeButton_Clicked;
        }

        protected override void OnDisappearingStarted()
        {
            base.OnDisappearingStarted();
        }

        protected override void OnDisappearingFinished()
        {
            // Detaching mirrors OnAppearingStarted, so reappearing does not stack a second handler
            // on each button.
            this.mFooterControl.LapButton.Clicked -= MFooterLapButton_Clicked;
            this.mFooterControl.TimeButton.Clicked -= MFooterTimeButton_Clicked;
            base.OnDisappearingFinished();
        }

        /// <summary>
        /// Builds both lists and the footer and stacks them in one AbsoluteLayout. The footer is
        /// added last, so it draws above the lists.
        /// </summary>
        private void InitLayout()
        {
            IDependencyUtils util = DependencyService.Get<IDependencyUtils>();
            ICasioTheme theme = App.Model.AppTheme();

            double width = App.Model.Navigation.ContentsArea.Width;
            double height = App.Model.Navigation.ContentsArea.Height;

            // 周回順リストの準備
            mListViewToLap = MakeDefaultView();
            mListViewToLap.ItemsSource = mViewContentToLapNo;
            AbsoluteLayout.SetLayoutFlags(mListViewToLap, AbsoluteLayoutFlags.WidthProportional);
            // Width is proportional (1 means full width) while height is absolute: the content
            // height minus the footer and a further 48 units. Example: a content height of 600
            // gives a 508-unit list.
            AbsoluteLayout.SetLayoutBounds(mListViewToLap, new Rectangle(0, 0, 1, (height - FOOTER_HEIGHT - 48)));
            mListViewToLap.ItemTapped += this.ListView_ItemTapped;

            // タイム順リストの準備
            mListViewToTime = MakeDefaultView();
            mListViewToTime.ItemsSource = mViewContentToTime;
            AbsoluteLayout.SetLayoutFlags(mListViewToTime, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(mListViewToTime, new Rectangle(0, 0, 1, (height - FOOTER_HEIGHT - 48)));
            // The time-ordered list starts hidden, which matches the footer's initial state where
            // the lap segment is filled.
            mListViewToTime.IsVisible = false;
            mListViewToTime.ItemTapped += this.ListView_ItemTapped;

            // フッター用のコンテンツ作成
            this.mFooterControl = new FooterControl(App.Model.IsDemoMode);
            this.mFooterControl.BackgroundColor = Color.FromHex("000000");
            this.mFooterControl.LayoutContent(App.Model.Navigation.ContentsArea.Width, FOOTER_HEIGHT);
            // With a proportional position, y = 1 puts the footer's bottom edge on the layout's
            // bottom edge. x = 0 and width 1 make it span the full width, while its height stays
            // FOOTER_HEIGHT.
            AbsoluteLayout.SetLayoutFlags(this.mFooterControl, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(
                this.mFooterControl,
                new Rectangle(
                    0,      // x
                    1,      // y
                    1,      // width
                    FOOTER_HEIGHT));    // height

            this.Content = new AbsoluteLayout
            {
                WidthRequest = App.Model.Navigation.ContentsArea.Width,
                Children = { mListViewToLap, mListViewToTime, this.mFooterControl }
            };
        }

        /// <summary>
        /// Converts cumulative split times into per-lap rows: each lap is its split minus the
        /// previous split, and the first lap is the first split itself. Example: splits 1:00.000
        /// and 2:05.500 give laps 1:00.000 and 1:05.500 with differences "-" and "+5.500". An empty
        /// split list yields an empty list.
        /// </summary>
        private List<LapTimeData> CreateDefaultListData()
        {
            var result = new List<LapTimeData>();

            // Both stay null during the first iteration, which is what makes the first lap equal
            // its split and gives it the difference "-".
            TimeSpan? preSplitTime = null;
            TimeSpan? preLapTime = null;

            var splitTimes = mStopwatchLog.SplitTimeList;
            for (int i = 0; i < splitTimes.Count; i++)
            {
                var splitTime = splitTimes[i];

                var lapTimeData = new LapTimeData();

                lapTimeData.LapNo = CreateLapNo(i + 1);
                lapTimeData.LapTime = preSplitTime != null ? (splitTime - preSplitTime.Value) : splitTime;

                // The difference is taken against the previous lap's duration, not against the
                // previous split.
                lapTimeData.DiffTime = CreateDiffTime(preLapTime, lapTimeData.LapTime);

                result.Add(lapTimeData);

                preLapTime = lapTimeData.LapTime;
                preSplitTime = splitTime;
            }

            return result;
        }

        /// <summary>
        /// Shared by both lists. It clears the selection right after a tap so the tapped row does
        /// not stay selected, and it relies on the sender being a CasioListView.
        /// </summary>
        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var listView = sender as CasioListView;
            listView.SelectedItem = null;
        }
        /// <summary>
        /// Returns new rows ordered from shortest to longest lap. Each row keeps its original lap
        /// number and carries a difference against the lap just before it in this order. Example:
        /// laps 001 = 1:05.000 and 002 = 1:00.000 become 002 with diff "-", then 001 with diff
        /// "+5.000".
        /// </summary>
        private List<LapTimeData> GetListSortedByTime(List<LapTimeData> aOriginalList)
        {
            // Sorting a copy leaves the lap-order list, and the view bound to it, in lap order.
            var sortedList = new List<LapTimeData>(aOriginalList);

            // List.Sort is not stable, so laps with equal times are not guaranteed to keep their
            // lap-number order.
            sortedList.Sort((LapTimeData a, LapTimeData b) =>
            {
                // The comparer returns the millisecond difference truncated to int: negative when
                // a is shorter, so the list ascends. Differences under one millisecond truncate to
                // 0 and compare as equal.
                return (int)(a.LapTime.TotalMilliseconds - b.LapTime.TotalMilliseconds);
            });

            var result = new List<LapTimeData>();

            TimeSpan? preLapTime = null;
            for (int i = 0; i < sortedList.Count; i++)
            {
                var lapTimeData = new LapTimeData();
                var sourceData = sortedList[i];

                lapTimeData.LapNo = sourceData.LapNo;
                // Rebuilding the value from its components keeps whole milliseconds and drops any
                // remaining ticks, so the stored time and the difference computed from it are both
                // at millisecond precision.
                lapTimeData.LapTime = new TimeSpan(sourceData.LapTime.Days, sourceData.LapTime.Hours, sourceData.LapTime.Minutes, sourceData.LapTime.Seconds, sourceData.LapTime.Milliseconds);
                // Differences here follow sorted order, so each row is compared with the
                // next-shorter lap rather than with the lap run before it.
                lapTimeData.DiffTime = CreateDiffTime(preLapTime, lapTimeData.LapTime);
                result.Add(lapTimeData);
                preLapTime = lapTimeData.LapTime;
            }

            return result;
        }

        // 前周回との差分の作成
        //  ex.) +1;23’45.678
        private string CreateDiffTime(TimeSpan? aPre, TimeSpan aCurrent)
        {
            // Without a previous lap the result stays "-". Otherwise the signed span is formatted
            // from its absolute components as s.mmm, prefixed by m’ when minutes are non-zero and
            // by h; when hours are non-zero, then given a + or - sign. A zero span gives "+0.000".
            string result = "-";

            if (aPre != null)
            {
                // For a negative span every component is zero or negative, so stripping one
                // leading character from each negative component leaves its magnitude, and the
                // sign is restored once at the end. Example: 1:00.250 against 1:02.500 gives span
                // -2.250, with components -2 and -250, formatted as "-2.250".
                var span = aCurrent - aPre.Value;
                string diffTime = null;

                // それぞれ文字列連結 : ここでの戻り値sの値は"\d*"を期待しているのでconvert無し
                string h = span.Hours.ToString();
                string m = span.Minutes.ToString();
                string s = span.Seconds.ToString();
                string ms = span.Milliseconds.ToString();

                // 先頭の記号を除く
                if (span.Milliseconds < 0) { ms = ms.Substring(1); }
                if (span.Seconds < 0) { s = s.Substring(1); }
                if (span.Minutes < 0) { m = m.Substring(1); }
                if (span.Hours < 0) { h = h.Substring(1); }

                // Milliseconds are padded to three digits, so 45 becomes "045".
                while (ms.Length < 3)
                {
                    ms = "0" + ms;
                }

                diffTime = s + "." + ms;
                // Seconds are padded to two digits only when a minutes part precedes them, and
                // minutes likewise only under hours. Example: 1 h 2 min 3.045 s builds "3.045",
                // then "2’03.045", then "1;02’03.045", which is returned as "+1;02’03.045".
                if (span.Minutes != 0)
                {
                    string appendZero = "";
                    if (s.Length < 2)
                        appendZero += "0";
                    diffTime = m + "’" + appendZero + diffTime;
                }
                if (span.Hours != 0)
                {
                    string appendZero = "";
                    if (m.Length < 2)
                        appendZero += "0";
                    diffTime = h + ";" + appendZero + diffTime;
                }

                // The sign comes from the total, not from any single component, so spans under one
                // second still get the right sign; a zero span counts as positive.
                if (span.TotalMilliseconds >= 0)
                {
                    result = "+" + diffTime;
                }
                else
                {
                    result = "-" + diffTime;
                }
            }

            return result;
        }

        // ラップNoの表示文字列の作成
        // ex.) 4 → "004"
        private String CreateLapNo(int aNo)
        {
            // Left-pads with zeros to at least three digits: 4 gives "004" and 12 gives "012".
            // 1234 stays "1234" because nothing is ever cut.
            string result = aNo.ToString(); ;

            while (result.Length < 3)
            {
                result = "0" + result;
            }
            return result;
        }

        // ListView の作成
        private CasioListView MakeDefaultView()
        {
            // セルの作成
            var cellTemplate = new DataTemplate(typeof(StopwatchDataListCell));

            // Bindingで使用するプロパティの設定
            cellTemplate.SetBinding(StopwatchDataListCell.LapNoProperty, "LapNo");
            // The binding paths are LapTimeData's property names written as strings, so renaming a
            // LapTimeData property without changing them leaves the cells showing their defaults.
            // Both lists come from this one factory and share its automation id and row height.
            cellTemplate.SetBinding(StopwatchDataListCell.LapTimeProperty, "LapTime");
            cellTemplate.SetBinding(StopwatchDataListCell.DiffTimeProperty, "DiffTime");

            // リストの作成
            return new CasioListView
            {
                AutomationId = "ATListView_SW_AllData",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowHeight = CELL_HEIGHT,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = cellTemplate,
                SelectionStyle = CasioListView.SelectionStyleState.None
            };
        }

        /// <summary>
        /// Acts only when the lap list is hidden, so tapping the already selected segment does
        /// nothing. It swaps visibility, scrolls the list back to its first row without animation,
        /// restyles the footer and then calls KeepConnection.
        /// </summary>
        private void MFooterLapButton_Clicked(object sender, EventArgs e)
        {
            if (!this.mListViewToLap.IsVisible)
            {
                this.mListViewToTime.IsVisible = false;
                this.mListViewToLap.IsVisible = true;
                // ScrollTo needs an item from the source, so an empty log skips scrolling.
                if (mViewContentToLapNo.Count > 0)
                {
                    this.mListViewToLap.ScrollTo(mViewContentToLapNo[0], ScrollToPosition.Start, false);
                }
                this.mFooterControl.UpdateDisplayType(FooterControl.DisplayType.Lap);
                KeepConnection();
            }
        }

        /// <summary>
        /// Mirror of the lap handler for the time-ordered list, with the same guard and the same
        /// order of steps.
        /// </summary>
        private void MFooterTimeButton_Clicked(object sender, EventArgs e)
        {
            if (!this.mListViewToTime.IsVisible)
            {
                this.mListViewToLap.IsVisible = false;
                this.mListViewToTime.IsVisible = true;
                if (mViewContentToTime.Count > 0)
                {
                    this.mListViewToTime.ScrollTo(mViewContentToTime[0], ScrollToPosition.Start, false);
                }
                this.mFooterControl.UpdateDisplayType(FooterControl.DisplayType.Time);
                KeepConnection();
            }
        }

        /// <summary>
        /// Two-segment footer. Each button is a compound of a rounded shape and a centred label,
        /// both 100 by 30, and the selected segment is shown by filling its shape and turning its
        /// text white.
        /// </summary>
        private class FooterControl : AbsoluteLayout
        {
            public CasioCompoundControl LapButton { get; set; }
            public CasioCompoundControl TimeButton { get; set; }

            private CasioShapeView mLapShapeView;
            private CasioShapeView mTimeShapeView;

            private CasioLabel mLapLabel;
            private CasioLabel mTimeLabel;

            /// <summary>
            /// Initial styling has lap selected: the lap shape is filled, and the time shape is
            /// transparent with coloured text, matching the page showing the lap list first. The
            /// two Corner arrays are complements of each other, one for each segment.
            /// </summary>
            public FooterControl(bool isDemoMode)
            {
                var theme = (CasioTheme)App.Model.AppTheme();

                this.mLapShapeView = new CasioShapeView
                {
                    AutomationId = "ATShapeView_SW_AllData_FooterLap",

                    BorderWidth = 1,
                    Corner = new bool[] { true, false, false, true },
                    CornerRadius = 2.0F,
                    BackgroundColor = Color.FromHex("3874e6"),
                    Color = Color.FromHex("3874e6"),
                    Margin = new Thickness(0, 0, 0, 0),
                    Shape = CasioShapeView.ShapeType.RoundRectangle
                };
                // The shape and the label use absolute bounds at the button's origin with the
                // button's own size, so they overlap exactly and the label, added second, sits on
                // top.
                AbsoluteLayout.SetLayoutFlags(mLapShapeView, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(mLapShapeView, new Rectangle(0.0, 0.0, 100, 30));

                this.mLapLabel = new CasioLabel
                {
                    AutomationId = "ATLabel_SW_AllData_FooterLap",

                    Text = AppResources.lap_a,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                };
                AbsoluteLayout.SetLayoutFlags(mLapLabel, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(mLapLabel, new Rectangle(0.0, 0.0, 100, 30));

                this.LapButton = new CasioCompoundControl
                {
                    AutomationId = "ATButton_SW_AllData_FooterLap",

                    Children = {
                    mLapShapeView,
                    mLapLabel
                },
                    WidthRequest = 100,
                    HeightRequest = 30
                };
                this.Children.Add(this.LapButton);


                this.mTimeShapeView = new CasioShapeView
                {
                    AutomationId = "ATShapeView_SW_AllData_FooterTime",

                    BorderWidth = 1,
                    Corner = new bool[] { false, true, true, false },
                    CornerRadius = 2.0F,
                    BackgroundColor = Color.Transparent,
                    Color = Color.FromHex("3874e6"),
                    Margin = new Thickness(0, 0, 0, 0),
                    Shape = CasioShapeView.ShapeType.RoundRectangle
                };
                AbsoluteLayout.SetLayoutFlags(mTimeShapeView, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(mTimeShapeView, new Rectangle(0.0, 0.0, 100, 30));

                this.mTimeLabel = new CasioLabel
                {
                    AutomationId = "ATLabel_SW_AllData_FooterTime",

                    Text = AppResources.time_a,
                    TextColor = Color.FromHex("3874e6"),
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                };
                AbsoluteLayout.SetLayoutFlags(this.mTimeLabel, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(this.mTimeLabel, new Rectangle(0.0, 0.0, 100, 30));

                this.TimeButton = new CasioCompoundControl
                {
                    AutomationId = "ATButton_SW_AllData_FooterTime",

                    Children = {
                    mTimeShapeView,
                    mTimeLabel
                },
                    WidthRequest = 100,
                    HeightRequest = 30
                };
                this.Children.Add(this.TimeButton);
            }

            /// <summary>
            /// Places the two buttons side by side around the horizontal centre and centres them
            /// vertically. The lap button ends 0.5 past the centre and the time button starts 0.5
            /// before it, so they overlap by one unit. Example: width 375 and height 44 put lap at
            /// x 88 and time at x 187, both at y 7.
            /// </summary>
            public void LayoutContent(double aWidth, double aHeight)
            {
                IDependencyUtils util = DependencyService.Get<IDependencyUtils>();

                var left = (aWidth / 2.0F) - LapButton.WidthRequest + 0.5F;
                var top = (aHeight - LapButton.HeightRequest) / 2.0F;
                SetLayoutFlags(LapButton, AbsoluteLayoutFlags.None);
                SetLayoutBounds(LapButton, new Rectangle(left, top, LapButton.WidthRequest, LapButton.HeightRequest));

                left = (aWidth / 2.0F) - 0.5F;
                top = (aHeight - TimeButton.HeightRequest) / 2.0F;
                SetLayoutFlags(TimeButton, AbsoluteLayoutFlags.None);
                SetLayoutBounds(TimeButton, new Rectangle(left, top, TimeButton.WidthRequest, TimeButton.HeightRequest));
            }

            /// <summary>
            /// Picks the segment for the given type as shown and the other as hidden. The shown
            /// shape is filled and its label turned white, while the hidden shape goes black with a
            /// coloured label. Any value other than Time is treated as Lap.
            /// </summary>
            public void UpdateDisplayType(DisplayType type)
            {
                CasioCompoundControl showButton, hideButton;
                CasioLabel showLabel, hideLabel;
                CasioShapeView showShapeView, hideShapeView;
                bool[] showCorner, hideCorner;

                if (type == DisplayType.Time)
                {
                    showButton = this.TimeButton;
                    hideButton = this.LapButton;
                    showLabel = this.mTimeLabel;
                    hideLabel = this.mLapLabel;
                    showShapeView = this.mTimeShapeView;
                    hideShapeView = this.mLapShapeView;
                    showCorner = new bool[] { false, true, true, false };
                    hideCorner = new bool[] { true, false, false, true };
                }
                else
                {
                    showButton = this.LapButton;
                    hideButton = this.TimeButton;
                    showLabel = this.mLapLabel;
                    hideLabel = this.mTimeLabel;
                    showShapeView = this.mLapShapeView;
                    hideShapeView = this.mTimeShapeView;
                    showCorner = new bool[] { true, false, false, true };
                    hideCorner = new bool[] { false, true, true, false };
                }

                showShapeView.BackgroundColor = Color.FromHex("3874e6");
                showLabel.TextColor = Color.FromHex("ffffff");
                hideShapeView.BackgroundColor = Color.Black;
                hideLabel.TextColor = Color.FromHex("3874e6");

                if (Device.RuntimePlatform == Device.Android)
                {
                    // Android では表示してないと再描画されないので Remove して Add しなおして描画を更新する
                    showButton.Children.Remove(showShapeView);
                    showButton.Children.Remove(showLabel);
                    // Children are re-added in their original order, shape then label, so the
                    // label stays drawn over the shape.
                    showButton.Children.Add(showShapeView);
                    showButton.Children.Add(showLabel);

                    hideButton.Children.Remove(hideShapeView);
                    hideButton.Children.Remove(hideLabel);
                    hideButton.Children.Add(hideShapeView);
                    hideButton.Children.Add(hideLabel);
                }
            }

            public enum DisplayType
            {
                Lap,
                Time
            }
        }



        /// <summary>
        /// List cell whose three bindable properties receive a LapTimeData row through the template
        /// bindings. The cell owns one ListItemView and pushes the values into it whenever the
        /// binding context changes, which also covers a cell being reused for another row.
        /// </summary>
        private class StopwatchDataListCell : CasioCell
        {
            /// <summary>
            /// Row view laid out by hand: lap number on the left, lap time centred on the page
            /// width, the difference right-aligned, and a hairline separator at the bottom.
            /// </summary>
            private class ListItemView : AbsoluteLayout
            {
                /// <summary>
                /// Resolved once for the type and shared by every row; Relayout uses it to measure
                /// label text.
                /// </summary>
                private static readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

                private CasioLabel mNoLabel;    // 何周目か
                private ColoredTimeLabel mLapTimeLabel; // タイム
                private CasioLabel mDiffTimeLabel;  // 差分
                private CasioSeparator mSeparator;  // セパレータ

                private string mNo = "";

                /// <summary>
                /// These setters write straight through to the labels, so the visible text changes
                /// as soon as a value is assigned.
                /// </summary>
                internal string No
                {
                    get { return mNo; }
                    set
                    {
                        mNo = value;
                        mNoLabel.Text = mNo;
                    }
                }

                private TimeSpan mLapTime;

                internal TimeSpan LapTime
                {
                    get { return mLapTime; }
                    set
                    {
                        mLapTime = value;
                        mLapTimeLabel.Time = mLapTime;
                    }
                }

                private string mDiffTime = "";

                internal string DiffTime
                {
                    get { return mDiffTime; }
                    set
                    {
                        mDiffTime = value;
                        this.mDiffTimeLabel.Text = mDiffTime;
                    }
                }

                public ListItemView()
                {
                    ICasioTheme theme = App.Model.AppTheme();

                    // 周回表示
                    this.mNoLabel = new CasioLabel()
                    {
                        DesignFont = theme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
                        FontSize = 16,
                        TextColor = theme.GetTextColor(AppTheme.COLOR_CELL_SUBTEXT),
                        Ellipsize = CasioLabel.CasioLabelTruncate.End,
                        MaxLines = 1
                    };

                    // 時間表示
                    this.mLapTimeLabel = new ColoredTimeLabel()
                    {
                        DesignFont = theme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
                        FontSize = 17,
                        HeadColor = Color.FromHex("333333"),
                        TailColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT)
                    };

                    // 差分表示
                    this.mDiffTimeLabel = new CasioLabel()
                    {
                        DesignFont = theme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
                        FontSize = 12,
                        TextColor = theme.GetTextColor(AppTheme.COLOR_CELL_SUBTEXT),
                        HorizontalTextAlignment = TextAlignment.End
                    };

                    // セパレータ
                    this.mSeparator = new CasioSeparator
                    {
                        HeightRequest = 0.5,
                        BackgroundColor = theme.GetBackgroundColor(CasioSeparator.ThemeKey),
                    };

                    this.HorizontalOptions = LayoutOptions.FillAndExpand;
                    this.BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL);

                    this.Children.Add(mNoLabel);
                    this.Children.Add(mLapTimeLabel);
                    this.Children.Add(mDiffTimeLabel);
                    this.Children.Add(this.mSeparator);
                }

                /// <summary>
                /// Positions are computed from the navigation content width, not from the
                /// arguments. Text widths are measured from the current label text, which is why
                /// OnBindingContextChanged calls this after setting the values.
                /// </summary>
                internal void Relayout(double aWidth, double aHeight)
                {
                    var width = App.Model.Navigation.ContentsArea.Width;

                    mNoLabel.HorizontalTextAlignment = TextAlignment.Center;

                    //	何周目か表示ラベルのレイアウト（固定）
                    var labelWidth = mUtil.GetMeasureText(mNoLabel) + 20;        // 見た目の調整のため20増やした
                    SetLayoutFlags(mNoLabel, AbsoluteLayoutFlags.PositionProportional);
                    // The proportional position (0, 0.5) pins the label to the left edge and
                    // centres it vertically.
                    SetLayoutBounds(mNoLabel, new Rectangle(0, 0.5, labelWidth, AutoSize));

                    // タイム表示ラベルのレイアウト（中央寄せ）
                    labelWidth = mLapTimeLabel.MinimumWidthRequest;
                    SetLayoutFlags(mLapTimeLabel, AbsoluteLayoutFlags.YProportional);
                    // Only Y is proportional here, so x is absolute: half the content width minus
                    // half the label's minimum width centres the label. Example: width 375 and a
                    // 120-wide label give x 127.5.
                    SetLayoutBounds(mLapTimeLabel, new Rectangle((width / 2.0F) - (labelWidth / 2.0F), 0.5, labelWidth, AutoSize));

                    // 差表示ラベルのレイアウト（右寄せ）
                    labelWidth = mUtil.GetMeasureText(mDiffTimeLabel);
                    SetLayoutFlags(mDiffTimeLabel, AbsoluteLayoutFlags.YProportional);
                    // The right edge sits 15 units in from the content's right edge, using the
                    // measured text width.
                    SetLayoutBounds(mDiffTimeLabel, new Rectangle(width - labelWidth - 15, 0.5, AutoSize, AutoSize));

                    SetLayoutFlags(this.mSeparator, AbsoluteLayoutFlags.WidthProportional);
                    // At y 43.5 with height 0.5, the separator fills the last half unit of a
                    // 44-unit row.
                    SetLayoutBounds(this.mSeparator, new Rectangle(0, 43.5, 1, AutoSize));
                }
            }

            /// <summary>
            /// Defaults to an empty string with one-way binding, so the cell only reads from its
            /// row and never writes back.
            /// </summary>
            internal static readonly BindableProperty LapNoProperty = BindableProperty.Create("LapNo", typeof(string), typeof(StopwatchDataListCell), "", BindingMode.OneWay, null, null, null, null, null);
            internal string LapNo
            {
                get
                {
                    return (string)GetValue(LapNoProperty);
                }
                set
                {
                    SetValue(LapNoProperty, value);
                }
            }

            internal static readonly BindableProperty LapTimeProperty = BindableProperty.Create("LapTime", typeof(TimeSpan), typeof(StopwatchDataListCell), new TimeSpan(), BindingMode.OneWay, null, null, null, null, null);
            internal TimeSpan LapTime
            {
                get
                {
                    return (TimeSpan)GetValue(LapTimeProperty);
                }
                set
                {
                    SetValue(LapTimeProperty, value);
                }
            }

            internal static readonly BindableProperty DiffTimeProperty = BindableProperty.Create("DiffTime", typeof(string), typeof(StopwatchDataListCell), "", BindingMode.OneWay, null, null, null, null, null);
            internal string DiffTime{
                get
                {
                    return (string)GetValue(DiffTimeProperty);
                }
                set
                {
                    SetValue(DiffTimeProperty, value);
                }
            }

            /// <summary>
            /// These are static, so one value is shared by every cell. Both default to 0 and are
            /// passed to Relayout.
            /// </summary>
            internal static double ContainerWidth { private get; set; } = 0;
            internal static double ContainerHeight { private get; set; } = 0;
            internal static AppSettings.DistanceUnit DistanceUnit { private get; set; } = AppSettings.DistanceUnit.Km;

            private ListItemView mContent;

            public StopwatchDataListCell()
            {
                mContent = new ListItemView();
                View = mContent;
            }

            /// <summary>
            /// Runs on the first bind and whenever a recycled cell gets a new row. Values are
            /// copied before Relayout because the layout measures the new text.
            /// </summary>
            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();

                this.mContent.No = LapNo;
                this.mContent.LapTime = LapTime;
                this.mContent.DiffTime = DiffTime;
                this.mContent.Relayout(ContainerWidth, ContainerHeight);
            }
        }

        /// <summary>
        /// Row model for both lists: LapTime is the lap's duration, LapNo its zero-padded number,
        /// and DiffTime the formatted difference or "-". The property names must match the binding
        /// paths in MakeDefaultView.
        /// </summary>
        public class LapTimeData
        {
            public TimeSpan LapTime { get; set; }

            public String LapNo { get; set; } = "";

            public String DiffTime { get; set; } = "";
        }
    }
}
