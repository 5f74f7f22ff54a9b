/*
 * Lets the user rename one saved stopwatch log and delete some of its laps, then writes the result
 * back to the log. The constructor turns the log's cumulative split times into per-lap rows
 * (mViewContent). Those rows feed a list whose cells show a check mark. Tapping a row toggles its
 * check, and while any row is checked a Delete footer slides up from the bottom. Delete folds each
 * checked lap's time into the next lap, renumbers the rows and rebuilds the split list in
 * mUpdateData. The navigation bar's Done button then stores the splits and the title through
 * AppSettings, and Cancel leaves without saving.
 */
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EDIFICE
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using TimeSpan = System.TimeSpan;

    /// <summary>
    /// A page with no data binding of its own: it builds every view in code and keeps edits in
    /// memory until Done is pressed.
    /// </summary>
    internal class StopwatchEditPage : GshockAppPage
    {
        /// <summary>
        /// Layout sizes in device-independent units. DELETE_BUTTON_HEIGHT is both the footer's
        /// height and the distance it is pushed down to hide it. CELL_HEIGHT is the list row
        /// height, which places the row separator at 41.5.
        /// </summary>
        private const double DELETE_BUTTON_HEIGHT = 60;
        private const int CELL_HEIGHT = 42;
        private const double LEFT_MARGIN = 15;
        private const double RIGHT_MARGIN = 20;
        private const double VERTICAL_MARGIN = 10;
        private const double SWITCH_LAYOUT_HEIGHT = 50;
        private const double IMAGE_VERTICAL_MARGIN = 17;
        private const double TITLE_HEIGHT = 65;
        private const double CONTAINER_HEIGHT = 65.5;

        private IWatch mWatch = null;

        /// <summary>
        /// The log being edited. It is changed only in FinishButton_Clicked, so Cancel leaves it
        /// untouched.
        /// </summary>
        private AppSettings.StopwatchLog mStopwatchLog = null;

        /// <summary>
        /// Stays null until a delete happens. A non-null value tells FinishButton_Clicked to
        /// replace the stored split list.
        /// </summary>
        private List<TimeSpan> mUpdateData = null;

        /// <summary>
        /// The row objects shown in the list, in lap order. DeleteButton_Clicked edits this same
        /// list in place and then rebinds it.
        /// </summary>
        private List<LapTimeData> mViewContent;

        private CasioEntry mTitleEntry = null;

        private CasioListView mViewList = null;

        /// <summary>
        /// Footer state: mFooterVisible is the target state (shown or hidden), and
        /// mFooterAnimationName is the name of a running footer animation, or null when none runs.
        /// </summary>
        private FooterControl mFooterControl = null;
        private Xamarin.Forms.Animation mFooterAnimations = new Animation();
        private string mFooterAnimationName = null;
        private bool mFooterVisible = false;

        /// <summary>
        /// Order matters here: the lap rows must exist before InitLayout, because
        /// MakeLapTimeListView binds mViewContent as the list's ItemsSource.
        /// </summary>
        public StopwatchEditPage(IWatch aWatch, AppSettings.StopwatchLog aStopwatchLog)
        {
            mStopwatchLog = aStopwatchLog;
            mWatch = aWatch;

            mViewContent = MakeLapTimeData();

            InitLayout();
            InitNavigationBar();
        }

        /// <summary>
        /// The delete handler is attached on each appearance and removed in OnDisappearingFinished.
        /// Without that pairing, showing the page again would stack the handler, and one click
        /// would delete twice.
        /// </summary>
        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();
            mFooterControl.DeleteButton.Clicked += DeleteButton_Clicked;
        }

        protected override void OnDisappearingStarted()
        {
            // Removes focus from the title field before the page leaves, which dismisses any open
            // keyboard.
            mTitleEntry.Unfocus();
            base.OnDisappearingStarted();
        }

        protected override void OnDisappearingFinished()
        {
            mFooterControl.DeleteButton.Clicked -= DeleteButton_Clicked;
            base.OnDisappearingFinished();
        }

        /// <summary>
        /// Undoes what the constructor set up: the list's tap handler and the three navigation bar
        /// views pushed in InitNavigationBar.
        /// </summary>
        public override void Dispose()
        {
            if (mViewList != null)
            {
                mViewList.ItemTapped -= DeleteList_ItemTapped;
                mViewList = null;
            }

            if (NavigationBar != null)
            {
                NavigationBar.PopTitleView();
                NavigationBar.PopLeftView();
                NavigationBar.PopRightView();
            }

            base.Dispose();
        }

        /// <summary>
        /// Builds three children of one AbsoluteLayout: a 65.5-high title row at the top, the lap
        /// list below it, and the Delete footer pinned to the bottom.
        /// </summary>
        private void InitLayout()
        {
            var _hrService = DependencyService.Get<IDependencyUtils>();
            var _theme = App.Model.AppTheme();
            var _containerWidth = App.Model.Navigation.ContentsArea.Width;

            var _titleLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_SW_Edit_Title",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(LEFT_MARGIN, VERTICAL_MARGIN, RIGHT_MARGIN, VERTICAL_MARGIN),
                Text = Resx.AppResources.title,
                FontSize = 13,
                MinimumFontSize = VERTICAL_MARGIN,
                WidthRequest = 100,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("7fffffff"),
                Ellipsize = CasioLabel.CasioLabelTruncate.End,
                MaxLines = 1,
            };

            var _entry = new CasioEntry
            {
                FontSize = 13,
                WidthRequest = _containerWidth - LEFT_MARGIN - RIGHT_MARGIN - _hrService.GetMeasureText(_titleLabel) - 30,
                HeightRequest = 45,
                TextColor = App.Model.AppTheme().GetTextColor(CasioEntry.ThemeKey),
                Text = mStopwatchLog.Title,
                Margin = new Thickness(VERTICAL_MARGIN, 0, VERTICAL_MARGIN, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                AutomationId = "ATEntry_SW_Edit_Title",
            };
            // Wraps the entry in a layout that draws a rounded (radius 3) background behind it.
            var _titleLayout = CreateEntryLayout(_entry, 3);

            mTitleEntry = _entry;

            var _titleContainer = new RelativeLayout
            {
                HeightRequest = 45,
                Margin = new Thickness(0, 0, 0, 0),
            };
            // The label sits at x 0 in a 100-wide slot. The entry box starts at x 130, 10 down,
            // and stretches to 10 short of the right edge.
            _titleContainer.Children.Add(_titleLabel,
                xConstraint: Constraint.Constant(0),
                yConstraint: Constraint.Constant(0),
                widthConstraint: Constraint.Constant(100),
                heightConstraint: Constraint.Constant(TITLE_HEIGHT));
            _titleContainer.Children.Add(_titleLayout,
                xConstraint: Constraint.Constant(130),
                yConstraint: Constraint.Constant(VERTICAL_MARGIN),
                widthConstraint: Constraint.RelativeToParent(p => (p.Width - 130 - VERTICAL_MARGIN)),
                heightConstraint: Constraint.Constant(45));

            var _titleSeparater = new CasioSeparator
            {
                HeightRequest = 0.5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = App.Model.AppTheme().GetBackgroundColor(
                  CasioSeparator.ThemeKey)
            };

            var _titleStackLayout = new StackLayout
            {
                HeightRequest = CONTAINER_HEIGHT,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = App.Model.AppTheme().GetBackgroundColor(AppTheme.COLOR_CELL),
                Spacing = 0,
            };
            _titleStackLayout.Children.Add(_titleContainer);
            _titleStackLayout.Children.Add(_titleSeparater);

            // Only the width is proportional (full width); the y of 0 and the height of 65.5 are
            // absolute.
            AbsoluteLayout.SetLayoutFlags(_titleStackLayout, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(_titleStackLayout, new Rectangle(0, 0, 1.0, CONTAINER_HEIGHT));

            mViewList = MakeLapTimeListView();
            mFooterControl = new FooterControl()
            {
                BackgroundColor = Color.FromHex("787878"),
            };
            mFooterControl.LayoutContent(App.Model.Navigation.ContentsArea.Width, DELETE_BUTTON_HEIGHT);


            // With a proportional y of 1.0, the footer's bottom edge rests on the layout's bottom
            // edge, and its 60-unit height is absolute.
            AbsoluteLayout.SetLayoutFlags(mFooterControl, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(mFooterControl, new Rectangle(0, 1.0, 1.0, DELETE_BUTTON_HEIGHT));
            // Starts the footer hidden without animation: it is shifted 60 down, fully out of
            // view, and mFooterVisible is set to false.
            HideFooterAnimation(false);

            {
                var height = App.Model.Navigation.ContentsArea.Height;
                AbsoluteLayout.SetLayoutFlags(mViewList, AbsoluteLayoutFlags.WidthProportional);
                // The list starts 5 below the title row. With no footer showing, its height is the
                // content height minus the title row, 48 and 12. SendButtonIfNeed also subtracts
                // 60 while the footer is visible.
                AbsoluteLayout.SetLayoutBounds(mViewList,
                    new Rectangle(0, CONTAINER_HEIGHT + 5, 1.0, height - CONTAINER_HEIGHT - 48 - 12));
            }

            Content = new AbsoluteLayout
            {
                WidthRequest = App.Model.Navigation.ContentsArea.Width,
                Children =
                {
                    _titleStackLayout,
                    mViewList,
                    mFooterControl,
                },
            };
        }

        private static readonly CultureInfo CULTUREINFO = CultureInfo.CurrentUICulture;

        /// <summary>
        /// One list row. Only Checked raises PropertyChanged, so a LapNo or LapTime change reaches
        /// a cell only when the list is rebound.
        /// </summary>
        internal class LapTimeData : System.ComponentModel.INotifyPropertyChanged
        {
            public string
                LapNo
            {
                get;
                set;
            } = "";

            public TimeSpan
                LapTime
            {
                get;
                set;
            }

            private bool mChecked;

            public bool
                Checked
            {
                get
                {
                    return mChecked;
                }
                set
                {
                    mChecked = value;

                    // This notification reaches the cell's CheckedProperty binding, so the check
                    // image updates on tap without rebinding the list.
                    PropertyChanged?.Invoke(
                        this,
                        new System.ComponentModel.PropertyChangedEventArgs(nameof(Checked)));
                }
            }

            public LapTimeData()
            {
                Checked = false;
            }

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        }

        /// <summary>
        /// The log stores cumulative split times, and each row gets the difference from the
        /// previous split. For splits 10 s, 25 s and 45 s the rows are 001 = 10 s, 002 = 15 s and
        /// 003 = 20 s. An empty split list gives no rows.
        /// </summary>
        private List<LapTimeData> MakeLapTimeData()
        {
            var result = new List<LapTimeData>();

            TimeSpan? lastLapTime = null;

            List<TimeSpan> splitTimeList;
            // In demo mode a separate demo split list is used when one exists.
            // FinishButton_Clicked applies the same choice, so edits go back to the list they came
            // from.
            if (App.Model.IsDemoMode)
            {
                if (mStopwatchLog.SplitTimeListForDemoMode != null)
                {
                    splitTimeList = mStopwatchLog.SplitTimeListForDemoMode;
                }
                else
                {
                    splitTimeList = mStopwatchLog.SplitTimeList;
                }
            }
            else
            {
                splitTimeList = mStopwatchLog.SplitTimeList;
            }

            for (int i = 0; i < splitTimeList.Count; i++)
            {
                var timeData = splitTimeList[i];

                LapTimeData pData = new LapTimeData();
                pData.LapNo = CreateLapNo(i + 1);
                // The first split has no predecessor, so it is taken as the first lap's time as it
                // is.
                pData.LapTime = (lastLapTime.HasValue) ? timeData - lastLapTime.Value : timeData;
                result.Add(pData);

                lastLapTime = timeData;
            }

            return result;
        }

        /// <summary>
        /// Left-pads the lap number with zeros to three characters, so 7 becomes "007". Numbers of
        /// three or more digits are returned unchanged, so 1234 stays "1234".
        /// </summary>
        private string CreateLapNo(int aNo)
        {
            var result = aNo.ToString();
            while (result.Length < 3)
            {
                result = "0" + result;
            }

            return result;
        }

        /// <summary>
        /// Each cell's LapNo, LapTime and Checked bind to the matching LapTimeData properties. No
        /// row selection style is used, because the check mark shows the chosen rows.
        /// </summary>
        private CasioListView MakeLapTimeListView()
        {
            var pCell = new DataTemplate(typeof(StopwatchDataListCell));

            pCell.SetBinding(
                StopwatchDataListCell.LapNoProperty,
                nameof(LapTimeData.LapNo));
            pCell.SetBinding(
                StopwatchDataListCell.LapTimeProperty,
                nameof(LapTimeData.LapTime));
            pCell.SetBinding(
                StopwatchDataListCell.CheckedProperty,
                nameof(LapTimeData.Checked));

            var pContent = new CasioListView()
            {
                AutomationId = "ATListView_SW_Edit",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowHeight = CELL_HEIGHT,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = pCell,
                SelectionStyle = CasioListView.SelectionStyleState.None,
            };

            pContent.ItemsSource = mViewContent;

            // Unsubscribed again in Dispose.
            pContent.ItemTapped += DeleteList_ItemTapped;

            return pContent;
        }

        /// <summary>
        /// Clears the list selection so the tapped row is not left selected. The check state, not
        /// the selection, marks rows for deletion.
        /// </summary>
        private void DeleteList_ItemTapped(object aSender, ItemTappedEventArgs aArg)
        {
            (mViewList as ListView).SelectedItem = null;

            var pData = aArg.Item as LapTimeData;
            // Toggles the row: a first tap marks it for deletion and a second tap unmarks it.
            pData.Checked = !pData.Checked;

            // Shows or hides the Delete footer depending on whether any row is still checked after
            // this toggle.
            SendButtonIfNeed();
        }

        /// <summary>
        /// The shape is added first, so the entry is drawn on top of it. Both fill the whole layout
        /// through proportional 1.0 by 1.0 bounds, so the background follows whatever size the
        /// container gives.
        /// </summary>
        private AbsoluteLayout CreateEntryLayout(CasioEntry entry, int radius)
        {
            var shape = new CasioShapeView
            {
                BorderWidth = 0,
                CornerRadius = radius,
                BackgroundColor = App.Model.AppTheme().GetBackgroundColor(AppTheme.COLOR_STOPWATCH_TIME_ENTRY),
                Margin = new Thickness(0, 0, 0, 0),
                Shape = CasioShapeView.ShapeType.Rectangle,
            };

            var layout = new AbsoluteLayout();

            layout.Children.Add(shape);
            AbsoluteLayout.SetLayoutFlags(shape, AbsoluteLayoutFlags.SizeProportional);
            AbsoluteLayout.SetLayoutBounds(shape, new Rectangle(0, 0, 1.0, 1.0));

            layout.Children.Add(entry);
            AbsoluteLayout.SetLayoutFlags(entry, AbsoluteLayoutFlags.SizeProportional);
            AbsoluteLayout.SetLayoutBounds(entry, new Rectangle(0, 0, 1.0, 1.0));

            return layout;
        }

        /// <summary>
        /// Copies its bound values into a private ListItemView. LapNo and LapTime are read only
        /// when the binding context changes, while Checked is also followed afterwards.
        /// </summary>
        private class StopwatchDataListCell : CasioCell
        {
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

            internal static readonly BindableProperty LapNoProperty = BindableProperty.Create(
                nameof(LapNo),
                typeof(string),
                typeof(StopwatchDataListCell),
                "");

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

            internal static readonly BindableProperty LapTimeProperty = BindableProperty.Create(
                nameof(LapTime),
                typeof(TimeSpan),
                typeof(StopwatchDataListCell),
                default(TimeSpan));

            internal bool Checked
            {
                get
                {
                    return (bool)GetValue(CheckedProperty);
                }
                set
                {
                    SetValue(CheckedProperty, value);
                }
            }

            internal static readonly BindableProperty CheckedProperty = BindableProperty.Create(
                nameof(Checked),
                typeof(bool),
                typeof(StopwatchLogListCheckedCell),
                false);

            internal static double ContainerWidth
            {
                private get;
                set;
            }
                = 0;

            internal static double ContainerHeight
            {
                private get;
                set;
            }
                = 0;

            internal static AppSettings.DistanceUnit DistanceUnit
            {
                private get;
                set;
            }
                = AppSettings.DistanceUnit.Km;

            private ListItemView mContent;

            public StopwatchDataListCell()
            {
                mContent = new ListItemView();
                View = mContent;
            }

            /// <summary>
            /// Runs when a row object is attached to the cell, including after the list is rebound.
            /// It pushes all three values into the view and then positions the view's children.
            /// </summary>
            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();

                mContent.No = LapNo;
                mContent.LapTime = LapTime;
                mContent.Checked = Checked;

                mContent.Relayout(ContainerWidth, ContainerHeight);
            }

            /// <summary>
            /// Checked changes on tap without a new binding context, so it has to be forwarded here
            /// as well.
            /// </summary>
            protected override void OnPropertyChanged(string aPropertyName = null)
            {
                base.OnPropertyChanged(aPropertyName);

                if (aPropertyName == nameof(Checked))
                {
                    mContent.Checked = Checked;
                }
            }

            /// <summary>
            /// The row's visuals: a 55-unit leading column holds the check image, the lap number
            /// starts at x 55, the lap time at x 111, and a thin separator runs from x 55 along the
            /// row's bottom.
            /// </summary>
            private class ListItemView : AbsoluteLayout
            {
                private string mNo = "";

                internal string No
                {
                    get
                    {
                        return mNo;
                    }
                    set
                    {
                        mNo = value;

                        mNoLabel.Text = mNo;
                    }
                }

                private TimeSpan mLapTime;

                internal TimeSpan LapTime
                {
                    get
                    {
                        return mLapTime;
                    }
                    set
                    {
                        mLapTime = value;

                        mLapTimeLabel.Time = mLapTime;
                    }
                }

                private bool mChecked;

                internal bool Checked
                {
                    get
                    {
                        return mChecked;
                    }
                    set
                    {
                        mChecked = value;

                        // The two image names switch the check mark between its marked-for-delete
                        // and unmarked states.
                        if (mChecked == true)
                        {
                            mCheckMark.Source = "cmn_list_delete_btn";
                        }
                        else
                        {
                            mCheckMark.Source = "cmn_list_select_btn";
                        }
                    }
                }

                private static readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

                private CasioLabel mNoLabel;

                private ColoredTimeLabel mLapTimeLabel;

                private CasioImage mCheckMark;

                private CasioSeparator mSeparator;

                public ListItemView()
                {
                    var pTheme = App.Model.AppTheme();

                    mNoLabel = new CasioLabel
                    {
                        DesignFont = pTheme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
                        FontSize = IMAGE_VERTICAL_MARGIN,
                        TextColor = pTheme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
                        Ellipsize = CasioLabel.CasioLabelTruncate.End,
                        MaxLines = 1,
                    };

                    mLapTimeLabel = new ColoredTimeLabel
                    {
                        DesignFont = pTheme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
                        FontSize = IMAGE_VERTICAL_MARGIN,
                        HeadColor = Color.FromHex("333333"),
                        TailColor = pTheme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
                    };

                    mCheckMark = new CasioImage
                    {
                        WidthRequest = 22,
                        HeightRequest = 22,
                    };

                    mSeparator = new CasioSeparator
                    {
                        HeightRequest = 0.5,
                        BackgroundColor = pTheme.GetBackgroundColor(CasioSeparator.ThemeKey),
                    };

                    // 全体
                    HorizontalOptions = LayoutOptions.FillAndExpand;
                    BackgroundColor = pTheme.GetBackgroundColor(AppTheme.COLOR_CELL);

                    Children.Add(mNoLabel);
                    Children.Add(mLapTimeLabel);
                    Children.Add(mCheckMark);
                    Children.Add(mSeparator);
                }

                /// <summary>
                /// All children are centred vertically through a proportional y of 0.5, and their x
                /// positions are absolute.
                /// </summary>
                internal void Relayout(double aWidth, double aHeight)
                {
                    var width = App.Model.Navigation.ContentsArea.Width;

                    mNoLabel.HorizontalTextAlignment = TextAlignment.Center;

                    // The number label's width is its measured text plus 10 of slack, so the
                    // bounds are only correct after No has been set.
                    double measureWidth = mUtil.GetMeasureText(mNoLabel) + VERTICAL_MARGIN;

                    AbsoluteLayout.SetLayoutFlags(mNoLabel, AbsoluteLayoutFlags.YProportional);
                    AbsoluteLayout.SetLayoutBounds(mNoLabel, new Rectangle(55, 0.5, measureWidth, Xamarin.Forms.AbsoluteLayout.AutoSize));


                    measureWidth = mLapTimeLabel.MinimumWidthRequest;

                    AbsoluteLayout.SetLayoutFlags(mLapTimeLabel, AbsoluteLayoutFlags.YProportional);
                    AbsoluteLayout.SetLayoutBounds(mLapTimeLabel, new Rectangle(111, 0.5, measureWidth, Xamarin.Forms.AbsoluteLayout.AutoSize));

                    // Centres the 22-wide check mark in the 55-wide leading column: (55 - 22) / 2
                    // = 16.5.
                    double paddingLeft = (55 - mCheckMark.WidthRequest) / 2;
                    AbsoluteLayout.SetLayoutFlags(mCheckMark, AbsoluteLayoutFlags.YProportional);
                    AbsoluteLayout.SetLayoutBounds(mCheckMark, new Rectangle(paddingLeft, 0.5, Xamarin.Forms.AbsoluteLayout.AutoSize, Xamarin.Forms.AbsoluteLayout.AutoSize));

                    AbsoluteLayout.SetLayoutFlags(mSeparator, AbsoluteLayoutFlags.WidthProportional);
                    // Places the separator at y 41.5, the last half unit of the 42-high row,
                    // running from x 55 to the full width.
                    AbsoluteLayout.SetLayoutBounds(mSeparator, new Rectangle(55, CELL_HEIGHT - 0.5, 1.0, Xamarin.Forms.AbsoluteLayout.AutoSize));

                    // Only the first call sets the id, so it keeps the lap number the view had at
                    // that time.
                    if (AutomationId == null)
                    {
                        AutomationId = $"ATListView_SW_Edit_{mNoLabel.Text}";
                    }
                }
            }
        }

        /// <summary>
        /// A full-width 60-high bar whose only child is the Delete button. The page subscribes to
        /// the button's click only while it is showing.
        /// </summary>
        private class FooterControl : AbsoluteLayout
        {
            public CasioCompoundControl DeleteButton
            {
                get;
                set;
            }

            public FooterControl()
            {
                var theme = App.Model.AppTheme();

                var containerWidth = App.Model.Navigation.ContentsArea.Width;

                {
                    var label = new CasioLabel
                    {
                        Text = Resx.AppResources.delete,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        TextColor = Color.FromHex("ffffff"),
                        FontSize = 14,
                    };

                    AbsoluteLayout.SetLayoutFlags(label, AbsoluteLayoutFlags.PositionProportional);
                    AbsoluteLayout.SetLayoutBounds(label, new Rectangle(0.5, 0.5, Xamarin.Forms.AbsoluteLayout.AutoSize, Xamarin.Forms.AbsoluteLayout.AutoSize));

                    DeleteButton = new CasioCompoundControl
                    {
                        AutomationId = "ATButton_SW_Edit_FooterCenter",
                        Children =
                        {
                            label,
                        },
                        WidthRequest = containerWidth,
                        HeightRequest = StopwatchEditPage.DELETE_BUTTON_HEIGHT,
                    };
                }

                Children.Add(DeleteButton);
            }

            public void LayoutContent(
                double aWidth,
                double aHeight)
            {
                var hrService = DependencyService.Get<IDependencyUtils>();

                {
                    // Pins the button at the footer's origin with absolute bounds equal to its
                    // requested width and height.
                    AbsoluteLayout.SetLayoutFlags(DeleteButton, AbsoluteLayoutFlags.None);
                    AbsoluteLayout.SetLayoutBounds(DeleteButton, new Rectangle(0, 0, DeleteButton.WidthRequest, DeleteButton.HeightRequest));
                }
            }
        }

        /// <summary>
        /// Keeps the footer and the list height in step with the check state: the footer shows when
        /// any row is checked and hides otherwise.
        /// </summary>
        private void SendButtonIfNeed()
        {
            bool existCheck = false;

            // 項目が存在しているかどうか
            List<LapTimeData> items = mViewList.ItemsSource as List<LapTimeData>;
            // Stops at the first checked row, since one is enough to need the footer.
            foreach (LapTimeData pData in items)
            {
                if (pData.Checked)
                {
                    existCheck = true;
                    break;
                }
            }

            if (existCheck)
            {
                ShowFooterAnimation(true);
                {
                    var height = App.Model.Navigation.ContentsArea.Height;
                    AbsoluteLayout.SetLayoutFlags(mViewList, AbsoluteLayoutFlags.WidthProportional);
                    // Shrinks the list by the footer's 60 so the footer does not cover the last
                    // rows. The else branch restores the height set in InitLayout.
                    AbsoluteLayout.SetLayoutBounds(mViewList,
                        new Rectangle(0, CONTAINER_HEIGHT + 5, 1.0, height - CONTAINER_HEIGHT - 48 - DELETE_BUTTON_HEIGHT - 12));
                }
            }
            else
            {
                HideFooterAnimation(true);
                {
                    var height = App.Model.Navigation.ContentsArea.Height;
                    AbsoluteLayout.SetLayoutFlags(mViewList, AbsoluteLayoutFlags.WidthProportional);
                    AbsoluteLayout.SetLayoutBounds(mViewList,
                        new Rectangle(0, CONTAINER_HEIGHT + 5, 1.0, height - CONTAINER_HEIGHT - 48 - 12));
                }
            }
        }

        //------------------------------------------------------------------
        // NavigationBar設定
        //------------------------------------------------------------------
        #region NavigationBarの設定

        protected void InitNavigationBar()
        {
            // 中央
            var pCenterLabel = new CasioLabel
            {
                AutomationId = "ATLabel_SW_Edit_NavigationCenter",
                Margin = new Thickness(0, 0, LEFT_MARGIN, 0),
                Text = Resx.AppResources.edit,
                FontSize = 16,
                DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
            };
            // Each of the three views pushed here is popped in Dispose.
            NavigationBar.PushTitleView(pCenterLabel);

            // 右ボタン
            var pRightLabel = new CasioLabel
            {
                AutomationId = "ATLabel_SW_Edit_NavigationRight",
                DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
                Text = Resx.AppResources.done,
                FontSize = IMAGE_VERTICAL_MARGIN,
                TextColor = Color.White,
            };

            var pRightButton = new CasioCompoundControl
            {
                AutomationId = "ATButton_SW_Edit_NavigationRight",
                Margin = new Thickness(0, 0, LEFT_MARGIN, 0),
                Children = { pRightLabel },
            };
            // Done saves; Cancel, wired below, only leaves the page.
            pRightButton.Clicked += FinishButton_Clicked;

            NavigationBar.PushRightView(pRightButton);

            // 左ボタン
            var pLeftLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_SW_Edit_NavigationLeft",
                DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
                Text = Resx.AppResources.cancel,
                FontSize = 13.0,
                TextColor = Color.White,
            };

            var pLeftButton = new CasioCompoundControl()
            {
                AutomationId = "ATButton_SW_Edit_NavigationLeft",
                Margin = new Thickness(15, 0, 0, 0),
                Children =
                {
                    pLeftLabel,
                },
            };
            pLeftButton.Clicked += CancelButton_Clicked;

            NavigationBar.PushLeftView(pLeftButton);
        }

        private void FinishButton_Clicked(object sender, EventArgs e)
        {
            // mUpdateData is null when nothing was deleted, so the stored splits are kept; only
            // the title is written.
            if (mUpdateData != null)
            {
                // Writes back to the same list that MakeLapTimeData read: the demo list in demo
                // mode when it exists, and the normal list otherwise.
                if (App.Model.IsDemoMode)
                {
                    if (mStopwatchLog.SplitTimeListForDemoMode != null)
                    {
                        mStopwatchLog.SplitTimeListForDemoMode = mUpdateData;
                    }
                    else
                    {
                        mStopwatchLog.SplitTimeList = mUpdateData;
                    }
                }
                else
                {
                    mStopwatchLog.SplitTimeList = mUpdateData;
                }
            }
            // The title is saved whether or not any lap was deleted.
            mStopwatchLog.Title = mTitleEntry.Text;

            var appSettings = AppSettings.Instance;
            // Hands the changed log to AppSettings before the page leaves.
            appSettings.UpdateStopWatchLog(mStopwatchLog);

            // 戻る
            Navigation.Pop(true);
        }

        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            // 戻る
            Navigation.Pop(true);
        }

        #endregion

        //------------------------------------------------------------------
        // イベントハンドラ
        //------------------------------------------------------------------
        #region イベントハンドラ
        private void DeleteButton_Clicked(object sender, EventArgs e)
        {
            // Adds each checked lap's time to the next lap before removal, so the later splits
            // keep their values. With laps 10, 15 and 20 s, deleting lap 2 makes lap 3 35 s, and
            // the splits 10 and 45 s remain. The loop runs forward, so adjacent checked laps pass
            // their time along a chain to the next unchecked lap.
            for (int i = 0; i < mViewContent.Count; i++)
            {
                LapTimeData pData = mViewContent[i];
                // A checked last lap has no next row, so its time is dropped and the final split
                // becomes shorter. With laps 10, 15 and 20 s, deleting lap 3 leaves the splits 10
                // and 25 s.
                if (pData.Checked && i != mViewContent.Count - 1)
                {
                    LapTimeData pNextData = mViewContent[i + 1];
                    pNextData.LapTime += pData.LapTime;
                }
            }
            // Removes every checked row only after the merge loop, because the merge needs the
            // original indexes.
            mViewContent.RemoveAll(item => item.Checked);

            // Renumbers the remaining rows 001, 002 and so on, so the numbers have no gaps.
            for (int i = 0; i < mViewContent.Count; i++)
            {
                LapTimeData pData = mViewContent[i];
                pData.LapNo = CreateLapNo(i + 1);
            }

            mViewList.BeginRefresh();

            // Setting ItemsSource to null and back forces every cell to rebind. Without this,
            // cells would keep the old LapNo and LapTime, because those properties raise no change
            // notification.
            mViewList.ItemsSource = null;
            mViewList.ItemsSource = mViewContent;

            mViewList.EndRefresh();

            // No rows are checked after removal, so this hides the footer and restores the list
            // height.
            SendButtonIfNeed();

            // Recomputes the cumulative splits from the edited laps. The result is saved only if
            // Done is pressed.
            mUpdateData = MakeSplitTimeList(mViewContent);
        }

        /// <summary>
        /// Rebuilds the cumulative splits as a running sum of lap times, the reverse of
        /// MakeLapTimeData. Laps 10 and 35 s give splits 10 and 45 s, and an empty list gives an
        /// empty result.
        /// </summary>
        private List<TimeSpan> MakeSplitTimeList(List<LapTimeData> list)
        {
            List<TimeSpan> result = new List<TimeSpan>();

            for (int i = 0; i < list.Count; i++)
            {
                if (i == 0)
                {
                    result.Add(list[i].LapTime);
                }
                else
                {
                    result.Add(result[i - 1] + list[i].LapTime);
                }
            }

            return result;
        }

        /// <summary>
        /// With animation the footer slides into view over 200 ms. Without it, the footer snaps to
        /// an offset of 0 and is marked visible.
        /// </summary>
        private void ShowFooterAnimation(bool aAnimation)
        {
            if (aAnimation)
            {
                var animationYPos = 0;
                ShowFooterAnimation(
                    mFooterControl,
                    200,
                    animationYPos);
            }
            else
            {
                mFooterControl.TranslationY = 0;
                mFooterVisible = true;
            }
        }

        /// <summary>
        /// Returns at once if the footer is already visible, so repeated taps do not restart the
        /// slide. Otherwise it marks the footer visible, aborts any running footer animation and
        /// animates it back to offset 0.
        /// </summary>
        private void ShowFooterAnimation(
            View aFooter,
            uint aAnimLength,
            double aFinalYPos)
        {
            if (mFooterVisible == true)
            {
                return;
            }

            mFooterVisible = true;

            if (mFooterAnimationName != null)
            {
                AbortAnimation(mFooterAnimationName);
            }

            // The footer's offsets are read after any abort, so the slide starts from wherever the
            // footer is now.
            var startX = aFooter.TranslationX;
            var startY = aFooter.TranslationY;

            // Scales the starting offsets by the animation value: a value of 1 keeps the start
            // position and a value of 0 puts the footer at 0, where it is fully shown.
            Action<double> operation = v =>
            {
                aFooter.TranslationX = v * startX;
                aFooter.TranslationY = v * startY;
            };

            mFooterAnimations = new Animation();
            mFooterAnimations.AddAnimation(
                operation,
                aAnimLength,
                0,
                aAnimLength,
                1,
                0,
                Easing.CubicOut);

            // The completion callback clears the stored name so OnAnimationAborted no longer
            // matches a finished animation.
            mFooterAnimationName = StartAnimation(
                mFooterAnimations,
                aAnimLength,
                null,
                () =>
                {
                    mFooterAnimationName = null;
                },
                16);
        }

        /// <summary>
        /// With animation the footer slides down over 200 ms. Without it, the footer snaps 60 down
        /// out of view and is marked hidden.
        /// </summary>
        private void HideFooterAnimation(bool aAnimation)
        {
            if (aAnimation)
            {
                var animationYPos = DELETE_BUTTON_HEIGHT;
                HideFooterAnimation(
                    mFooterControl,
                    200,
                    animationYPos);
            }
            else
            {
                // The offset equals the footer's own height, which places it just below the bottom
                // edge.
                mFooterControl.TranslationY = DELETE_BUTTON_HEIGHT;
                mFooterVisible = false;
            }
        }

        /// <summary>
        /// The mirror of the show animation: it returns when the footer is already hidden,
        /// otherwise marks it hidden, aborts any running footer animation and starts a new one.
        /// </summary>
        private void HideFooterAnimation(View aFooter, uint aAnimLength, double aFinalYPos)
        {
            if (mFooterVisible == false)
            {
                return;
            }

            mFooterVisible = false;

            if (mFooterAnimationName != null)
            {
                AbortAnimation(mFooterAnimationName);
            }

            // A value of 0 gives offset 0, the shown position, and a value of 1 gives 60, fully
            // hidden.
            Action<double> operation = value => { aFooter.TranslationY = value * aFinalYPos; };

            mFooterAnimations = new Animation();
            mFooterAnimations.AddAnimation(
                operation,
                aAnimLength,
                0,
                aAnimLength,
                0,
                1,
                Easing.CubicIn);

            mFooterAnimationName = StartAnimation(
                mFooterAnimations,
                aAnimLength,
                null,
                () =>
                {
                    mFooterAnimationName = null;
                },
                16);
        }

        /// <summary>
        /// When the footer animation is cut short, this snaps the footer to the final position for
        /// the current target, so it is not left half-shown.
        /// </summary>
        protected override void OnAnimationAborted(string name)
        {
            base.OnAnimationAborted(name);

            if (name == mFooterAnimationName)
            {
                // An offset of 0 means shown and 60 means hidden, the same positions the
                // non-animated branches set.
                mFooterControl.TranslationY = (mFooterVisible == true) ? 0 : DELETE_BUTTON_HEIGHT;
            }
        }
        #endregion
    }
}
