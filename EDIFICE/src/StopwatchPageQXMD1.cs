/*
 * Shows one saved stopwatch log: two tabs switch the graph between fastest-lap and target-time
 * modes, a large label shows the fastest lap or the target time, a right-aligned panel shows lap
 * count, total time and distance, and a footer toggles split display, opens the all-data page and
 * shares the log as CSV text. The constructor only builds the navigation bar and the layout.
 * OnAppearingStarted attaches the footer and scroll handlers and fills every view from
 * mStopwatchLog, and OnDisappearingFinished detaches them again. The chosen tab lives in a static
 * field, so it carries over to the next instance. The footer slides in and out as the list
 * scrolls, driven by mFooterVisible and mFooterAnimationName.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using Xamarin.Forms;
using static CASIO_UI_Kit.CasioStopwatchGraphView;
using CASIO_UI_Kit;
using CASIO_Lib;
using EDIFICE;
using EDIFICE.Resx;
using static EDIFICE.AppSettings;

namespace EDIFICE
{
    internal class StopwatchPageQXMD1 : StopwatchPage
    {
        /// <summary>
        /// Supplies the screen name the base page reports for analytics.
        /// </summary>
        protected override string ScreenNameForAnalytics => ScreenNameResources.sr_stw_log_detail;

        /// <summary>
        /// Height of the footer bar, and also the distance it is moved down to hide it: the footer
        /// is pinned to the bottom edge, so a TranslationY of 44 moves it fully out of view.
        /// </summary>
        private const double FOOTER_HEIGHT = 44;

        /// <summary>
        /// Row separator for the shared CSV text. It is a fixed "\n", whatever the platform's line
        /// ending.
        /// </summary>
        private static readonly string LF = "\n";
        /// <summary>
        /// All numbers, dates and month names shown or shared go through this culture, so digits,
        /// separators and abbreviations do not change with the device locale.
        /// </summary>
        private static readonly CultureInfo CULTUREINFO_US = new CultureInfo("en-US");

        /// <summary>
        /// Used for the null check that gates all setup in OnAppearingStarted, for the per-watch
        /// distance unit and for the edit page.
        /// </summary>
        private IWatch mWatch;
        /// <summary>
        /// The single source of every value shown or shared on this page.
        /// </summary>
        private StopwatchLog mStopwatchLog;

        /// <summary>
        /// Target-time tab: a clickable container holding one centred label.
        /// </summary>
        private CasioCompoundControl mTabTargetTimeButton;
        private CasioLabel mTabTargetTimeLabel;
        /// <summary>
        /// Triangle marker for the target-time tab. It shares one rectangle with
        /// mImageTabSeparatorLeft, and UpdateTab shows only one of the two.
        /// </summary>
        private CasioImage mImageTabSeparatorRight;

        /// <summary>
        /// Fastest-lap tab, built the same way as the target-time tab.
        /// </summary>
        private CasioCompoundControl mTabFastTestLapButton;
        private CasioLabel mTabFastTestLapLabel;
        private CasioImage mImageTabSeparatorLeft;

        private CasioCompoundControl mRightNavigationButton;
        private NavigationTitle mNavigationTitle;

        /// <summary>
        /// Shows the fastest lap while the fastest-lap tab is selected and the log's target time
        /// otherwise. UpdateTargetTime sets it.
        /// </summary>
        private ColoredTimeLabel mTargetTimeLabel;
        private InfoView mInfoView;
        private CasioStopwatchGraphView mStopwatchGraphView;

        private FooterControl mFooterControl;

        /// <summary>
        /// Name returned by StartAnimation for the running footer animation, or null when none
        /// runs. It is used to abort a running slide before a new one starts and to recognise
        /// footer aborts in OnAnimationAborted.
        /// </summary>
        private string mFooterAnimationName;
        /// <summary>
        /// Where the footer is meant to be, not where it currently is: it flips as soon as a slide
        /// starts. This lets repeated scroll events in the same direction return early.
        /// </summary>
        private bool mFooterVisible = false;

        /// <summary>
        /// Replaced by a fresh Animation on every slide, so this first instance only serves as an
        /// initial value.
        /// </summary>
        private Animation mFooterAnimations = new Animation();

        /// <summary>
        /// Static, so every instance of this page shares it: the tab picked last is selected again
        /// when the page is reopened. It starts as FastestLap.
        /// </summary>
        private static StopwatchGraphDisplayType mCurrentDisplayType = StopwatchGraphDisplayType.FastestLap;

        /// <summary>
        /// Only builds views. No log data is shown until OnAppearingStarted runs UpdateData.
        /// </summary>
        public StopwatchPageQXMD1(IWatch aWatch, StopwatchLog aStopwatchLog)
        {
            mWatch = aWatch;
            mStopwatchLog = aStopwatchLog;

            InitNavigationBar();
            InitLayout();
        }

        /// <summary>
        /// Runs on every appearance, including a return from the edit or all-data page, so views
        /// are refilled from mStopwatchLog each time. When mWatch is null, nothing is wired or
        /// filled and the empty layout stays on screen.
        /// </summary>
        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            {
                if (mWatch == null)
                {
                    return;
                }

                // 表示状態を現在の設定値にする.
                {
                    // フッターボタンの挙動初期化.
                    mFooterControl.SplitButton.Clicked -= MFooterSplitButton_Clicked;
                    // Removing before adding keeps exactly one handler attached, even if the page
                    // appears twice without OnDisappearingFinished running in between.
                    mFooterControl.SplitButton.Clicked += MFooterSplitButton_Clicked;

                    mFooterControl.AllDataButton.Clicked -= MFooterAllDataButton_Clicked;
                    mFooterControl.AllDataButton.Clicked += MFooterAllDataButton_Clicked;

                    mFooterControl.CsvButton.Clicked -= MFooterCsvButton_Clicked;
                    mFooterControl.CsvButton.Clicked += MFooterCsvButton_Clicked;

                    // リストがスクロールした場合のアニメーションの挙動初期化.
                    mStopwatchGraphView.OnStopwatchListScrolled -= OnStopwatchListScrolled;
                    // Scroll direction drives the footer slide; see OnStopwatchListScrolled.
                    mStopwatchGraphView.OnStopwatchListScrolled += OnStopwatchListScrolled;

                    // ナビゲーションバーのタイトルの設定.
                    mNavigationTitle.Title = mStopwatchLog.Title;
                    // The title view only reads Title and DateTime inside UpdateContent, so both
                    // are set before that call.
                    mNavigationTitle.DateTime = StopwatchLogDateTime();
                    mNavigationTitle.UpdateContent();

                    // UpdateData loads graph data and the info panel. UpdateTab then applies the
                    // tab colours, resyncs the graph's display type with the static field and
                    // recomputes the large label.
                    UpdateData();
                    UpdateTab();
                }
            }
        }

        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();
        }

        protected override void OnDisappearingStarted()
        {
            base.OnDisappearingStarted();
        }

        /// <summary>
        /// Mirrors OnAppearingStarted by detaching every handler it attached, so a hidden page no
        /// longer reacts to footer taps or list scrolls. The tab click handlers attached in
        /// InitLayout stay attached.
        /// </summary>
        protected override void OnDisappearingFinished()
        {
            {
                // リストがスクロールした場合のアニメーションの挙動初期化.
                mStopwatchGraphView.OnStopwatchListScrolled -= OnStopwatchListScrolled;

                // フッターボタンの挙動初期化.
                mFooterControl.SplitButton.Clicked -= MFooterSplitButton_Clicked;
                mFooterControl.AllDataButton.Clicked -= MFooterAllDataButton_Clicked;
                mFooterControl.CsvButton.Clicked -= MFooterCsvButton_Clicked;
            }

            base.OnDisappearingFinished();
        }

        /// <summary>
        /// Stacks rows top-down with a running y: a 31-point tab row, a hairline at y 31, a
        /// 47-point info row, then the graph filling the remaining height. The footer overlays the
        /// bottom edge. Example with a 375-point width: halfWidth is 177.5, so the fastest-lap tab
        /// covers x 0 to 177.5 and the target-time tab covers x 197.5 to 375.
        /// </summary>
        private void InitLayout()
        {
            var d = DependencyService.Get<IDependencyUtils>();
            var theme = App.Model.AppTheme();

            var width = App.Model.Navigation.ContentsArea.Width;
            var height = App.Model.Navigation.ContentsArea.Height;

            var y = 0d;
            // Leaves a 20-point gap between the two tabs, where the triangle marker sits.
            var halfWidth = (width - 20) / 2;

            BoxView separatorView;

            {
                // タブ: FASTEST LAP.
                {
                    mTabFastTestLapLabel = new CasioLabel()
                    {
                        AutomationId = "ATLabel_TabFastTestLap",
                        Text = AppResources.fastest_lap,
                        Margin = new Thickness(10, 0, 0, 0),
                    };
                    // Proportional position 0.5, 0.5 centres the auto-sized label inside its tab
                    // button.
                    AbsoluteLayout.SetLayoutFlags(mTabFastTestLapLabel, AbsoluteLayoutFlags.PositionProportional);
                    AbsoluteLayout.SetLayoutBounds(mTabFastTestLapLabel, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

                    mTabFastTestLapButton = new CasioCompoundControl()
                    {
                        AutomationId = "ATCompoundControl_TabFastTestLap",
                        Children =
                        {
                            mTabFastTestLapLabel
                        },
                    };
                    // Both tabs share one handler, which tells them apart by comparing the sender.
                    mTabFastTestLapButton.Clicked += MTabButton_Clicked;

                    AbsoluteLayout.SetLayoutFlags(mTabFastTestLapButton, AbsoluteLayoutFlags.None);
                    // Absolute bounds: the left half of the tab row, 31 points tall.
                    AbsoluteLayout.SetLayoutBounds(mTabFastTestLapButton, new Rectangle(0, y, halfWidth, 31));
                }

                // タブ: TARGET TIME.
                {
                    mTabTargetTimeLabel = new CasioLabel()
                    {
                        AutomationId = "ATLabel_TabTargetTime",
                        Text = AppResources.target_time,
                        Margin = new Thickness(0, 0, 10, 0),
                    };
                    AbsoluteLayout.SetLayoutFlags(mTabTargetTimeLabel, AbsoluteLayoutFlags.PositionProportional);
                    AbsoluteLayout.SetLayoutBounds(mTabTargetTimeLabel, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

                    mTabTargetTimeButton = new CasioCompoundControl()
                    {
                        AutomationId = "ATCompoundControl_TargetTimeLap",
                        Children =
                        {
                            mTabTargetTimeLabel
                        },
                    };
                    mTabTargetTimeButton.Clicked += MTabButton_Clicked;

                    AbsoluteLayout.SetLayoutFlags(mTabTargetTimeButton, AbsoluteLayoutFlags.None);
                    // Starts after the left tab plus the 20-point gap, so the right tab ends
                    // exactly at the full width.
                    AbsoluteLayout.SetLayoutBounds(mTabTargetTimeButton, new Rectangle(halfWidth + 20, y, halfWidth, 31));
                }

                // Moves below the tab row. The hairline below sits at this y and adds no height to
                // the stack.
                y += 31;

                {
                    separatorView = new BoxView()
                    {
                        BackgroundColor = Color.FromRgb(70, 73, 84)
                    };
                    AbsoluteLayout.SetLayoutFlags(separatorView, AbsoluteLayoutFlags.None);
                    // A half-point line across the full width under the tabs.
                    AbsoluteLayout.SetLayoutBounds(separatorView, new Rectangle(0, y, width, 0.5));
                }

                // FASTEST LAP選択中の三角アイコン
                mImageTabSeparatorLeft = new CasioImage()
                {
                    Source = "qx_md1_sw_tab_fastest",
                };
                AbsoluteLayout.SetLayoutFlags(mImageTabSeparatorLeft, AbsoluteLayoutFlags.None);
                // x = halfWidth - 10 with width 40 centres the marker on width / 2, the middle of
                // the gap between the tabs. For a width of 375 it spans 167.5 to 207.5.
                AbsoluteLayout.SetLayoutBounds(mImageTabSeparatorLeft, new Rectangle(halfWidth - 10, 0, 40, 31));

                // TARGET TIME選択中の三角アイコン
                mImageTabSeparatorRight = new CasioImage()
                {
                    Source = "qx_md1_sw_tab_target",
                };
                AbsoluteLayout.SetLayoutFlags(mImageTabSeparatorRight, AbsoluteLayoutFlags.None);
                // Same rectangle as the left marker. Only visibility, set in UpdateTab, tells them
                // apart.
                AbsoluteLayout.SetLayoutBounds(mImageTabSeparatorRight, new Rectangle(halfWidth - 10, 0, 40, 31));
            }

            // フォントの高さを取得.
            var timeLabel = new CasioLabel()
            {
                DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
                FontSize = 25, // カタログデータ参照.
            };
            var fontHeight = d.GetHeight2(timeLabel, -1);
            var fontDescent = d.GetFontMetricsDescent(CasioLabel.HELVETICA_NEUE_MEDIUM, 25);

            // The large time label starts 15 points from the left and 16 points below the tab row,
            // inside the same row as the right-aligned info panel.
            var favX = 15d;

            var marginYHalf = 8;
            var marginY = 16;
            var valueHeight = 23d;

            var favY = y + marginY;

            // 目標値時間.
            mTargetTimeLabel = new ColoredTimeLabel()
            {
                DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
                FontSize = 25,
                HeadColor = Color.FromRgb(54, 57, 63),
                TailColor = Color.White
            };
            AbsoluteLayout.SetLayoutFlags(mTargetTimeLabel, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(mTargetTimeLabel,
                new Rectangle(favX, favY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // Info Panel.
            var infoPanelHeight = marginYHalf + valueHeight + marginY;
            mInfoView = new InfoView()
            {
                Margin = new Thickness(0, 0, 15, 0)
            };
            // X-proportional 1 with auto width right-aligns the panel, and the 15-point right
            // margin keeps it off the edge.
            AbsoluteLayout.SetLayoutFlags(mInfoView, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(mInfoView, new Rectangle(1, y, AbsoluteLayout.AutoSize, infoPanelHeight));
            // Must run before the panel's first UpdateContent, because the panel's vertical layout
            // is computed from the height passed here.
            mInfoView.LayoutContent(-1, infoPanelHeight);
            y += infoPanelHeight;

            // Stopwatch Graph.
            var tableHeight = height - y - CasioViewConstants.STATUS_BAR_HEIGHT - CasioViewConstants.NAVIGATION_BAR_HEIGHT;
            mStopwatchGraphView = new CasioStopwatchGraphView(true)
            {
                WidthRequest = width,
                HeightRequest = tableHeight,
                TimeDisplayType = CasioStopwatchGraphView.StopwatchTimeDisplayType.LAP_ONLY
            };
            AbsoluteLayout.SetLayoutFlags(mStopwatchGraphView, AbsoluteLayoutFlags.WidthProportional);
            // Width-proportional 1 makes the graph span the full width while keeping the absolute
            // top y and height.
            AbsoluteLayout.SetLayoutBounds(mStopwatchGraphView, new Rectangle(0, y, 1, tableHeight));

            // フッターパネル
            {                
                // In demo mode the footer shows the demo CSV image and disables the CSV button.
                mFooterControl = new FooterControl(App.Model.IsDemoMode)
                {
                    BackgroundColor = Color.FromRgba(0, 0, 0, 0.8),
                    IsSplit = false
                };
                // The footer places its three buttons against this absolute width and
                // FOOTER_HEIGHT, independent of the proportional bounds set below.
                mFooterControl.LayoutContent(App.Model.Navigation.ContentsArea.Width, FOOTER_HEIGHT);

                AbsoluteLayout.SetLayoutFlags(mFooterControl, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
                // Proportional y 1 pins the footer to the bottom edge, and proportional width 1
                // stretches it across the page.
                AbsoluteLayout.SetLayoutBounds(mFooterControl, new Rectangle(0, 1, 1, FOOTER_HEIGHT));

                // 初期状態..
                ShowFooterAnimation(false);
            }
            // pageを作成.
            {
                // Later children are drawn above earlier ones, so the footer, added last, overlays
                // the bottom of the graph.
                AbsoluteLayout absoluteLayout = new AbsoluteLayout()
                {
                    WidthRequest = App.Model.Navigation.ContentsArea.Width,
                    Children =
                    {
                        separatorView,
                        mImageTabSeparatorLeft,
                        mImageTabSeparatorRight,
                        mTabFastTestLapButton,
                        mTabTargetTimeButton,
                        mStopwatchGraphView,
                        mTargetTimeLabel,
                        mInfoView,
                        mFooterControl
                    }
                };

                Content = absoluteLayout;
            }
        }

        /// <summary>
        /// Opens the edit page for the same watch and log. OnAppearingStarted refills all views
        /// from mStopwatchLog whenever it runs, so edits made to that log object show up when this
        /// page appears again.
        /// </summary>
        private void MEditButton_Clicked(object sender, EventArgs e)
        {
            var newPage = new StopwatchEditPageQXMD1(mWatch, mStopwatchLog);
            Navigation.Push(newPage, true);
        }

        /// <summary>
        /// Nothing changes when the already selected tab is clicked. Only a real switch updates the
        /// shared display type and the tab styling. KeepConnection runs on every click either way.
        /// </summary>
        private void MTabButton_Clicked(object sender, EventArgs e)
        {
            var doUpdate = false;

            if (sender == mTabFastTestLapButton)
            {
                if (mCurrentDisplayType != StopwatchGraphDisplayType.FastestLap)
                {
                    mCurrentDisplayType = StopwatchGraphDisplayType.FastestLap;
                    mStopwatchGraphView.DisplayType = mCurrentDisplayType;
                    doUpdate = true;
                }
            }
            else if (sender == mTabTargetTimeButton)
            {
                if (mCurrentDisplayType != StopwatchGraphDisplayType.TargetTimeLap)
                {
                    mCurrentDisplayType = StopwatchGraphDisplayType.TargetTimeLap;
                    mStopwatchGraphView.DisplayType = mCurrentDisplayType;
                    doUpdate = true;
                }
            }

            if (doUpdate)
            {
                UpdateTab();
            }

            KeepConnection();
        }

        /// <summary>
        /// Toggles split mode. The IsSplit setter swaps the on and off images, and the graph
        /// switches between split and lap-only times to match.
        /// </summary>
        private void MFooterSplitButton_Clicked(object sender, EventArgs e)
        {
            var isSplit = mFooterControl.IsSplit;
            mFooterControl.IsSplit = !isSplit;

            mStopwatchGraphView.TimeDisplayType = mFooterControl.IsSplit ? StopwatchTimeDisplayType.SPLIT : StopwatchTimeDisplayType.LAP_ONLY;
        }

        /// <summary>
        /// The all-data page gets only the log, not the watch.
        /// </summary>
        private void MFooterAllDataButton_Clicked(object sender, EventArgs e)
        {
            var newPage = new StopwatchAllDataPage(mStopwatchLog);
            Navigation.Push(newPage, true);
        }

        /// <summary>
        /// Shares the CSV text built from the current log, under the localised "share" title.
        /// </summary>
        private void MFooterCsvButton_Clicked(object sender, EventArgs e)
        {
            var d = DependencyService.Get<IDependencyUtils>();

            // 共有.
            var text = AppResources.share;
            // Passes the share title and the CSV text to LunchShare.
            d.LunchShare(text, ConvertSharedTextForTargetTime(mStopwatchLog));
        }

        /// <summary>
        /// Scrolling up shows the footer and scrolling down hides it. Both paths return early when
        /// the footer is already in the requested state, so a stream of scroll events starts at
        /// most one slide.
        /// </summary>
        private void OnStopwatchListScrolled(bool scrollToUp)
        {
            if (scrollToUp)
            {
                ShowFooterAnimation(true);
            }
            else
            {
                HideFooterAnimation(true);
            }
        }

        /// <summary>
        /// Called from the constructor, when both fields are still null, so only the creation
        /// branches run there. On a repeat call, the pop branches first remove the old right button
        /// (unhooking its handler) and the old title view from the navigation bar.
        /// </summary>
        protected void InitNavigationBar()
        {
            // ナビゲーションバー右側のボタン.
            if (mRightNavigationButton != null)
            {
                NavigationBar.PopRightView();
                mRightNavigationButton.Clicked -= MEditButton_Clicked;
                mRightNavigationButton = null;
            }

            if (mRightNavigationButton == null)
            {
                mRightNavigationButton = new CasioCompoundControl()
                {
                    AutomationId = "ATButton_NavigationRight",
                    Margin = new Thickness(0, 0, 15, 0),
                    Children =
                    {
                        new CasioLabel()
                        {
                            AutomationId = "ATLabel_NavigationRight",
                            DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
                            FontSize = 17,
                            Text = AppResources.edit_a,
                            TextColor = Color.White,
                        },
                    }
                };
                // The right navigation button opens the edit page.
                mRightNavigationButton.Clicked += MEditButton_Clicked;

                NavigationBar.PushRightView(mRightNavigationButton);
            }

            if (mNavigationTitle != null)
            {
                NavigationBar.PopTitleView();
                mNavigationTitle = null;
            }

            if (mNavigationTitle == null)
            {
                mNavigationTitle = new NavigationTitle();
                // Renders with an empty title and the current time. OnAppearingStarted sets the
                // log's title and date, then renders again.
                mNavigationTitle.UpdateContent();

                NavigationBar.PushTitleView(mNavigationTitle);
            }
        }

        /// <summary>
        /// The selected tab gets a blue background and a white bold 13-point label. The other tab
        /// gets a dark background with alpha 229 of 255 and a grey regular 12-point label. Only the
        /// selected tab's triangle marker is visible. The graph's display type is reset from the
        /// static field, and the large label is recomputed because its meaning depends on the tab.
        /// </summary>
        private void UpdateTab()
        {
            if (mCurrentDisplayType == StopwatchGraphDisplayType.FastestLap)
            {
                mTabFastTestLapButton.BackgroundColor = Color.FromRgb(53, 113, 235);
                mTabTargetTimeButton.BackgroundColor = Color.FromRgba(30, 32, 38, 229);

                {
                    mTabFastTestLapLabel.TextColor = Color.White;
                    mTabFastTestLapLabel.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
                    mTabFastTestLapLabel.FontSize = 13;

                    mTabTargetTimeLabel.TextColor = Color.FromRgb(171, 171, 171);
                    mTabTargetTimeLabel.DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR;
                    mTabTargetTimeLabel.FontSize = 12;
                }

                mStopwatchGraphView.DisplayType = StopwatchGraphDisplayType.FastestLap;

                mImageTabSeparatorLeft.IsVisible = true;
                mImageTabSeparatorRight.IsVisible = false;
            }
            else
            {
                mTabTargetTimeButton.BackgroundColor = Color.FromRgb(53, 113, 235);
                mTabFastTestLapButton.BackgroundColor = Color.FromRgba(30, 32, 38, 229);

                {
                    mTabTargetTimeLabel.TextColor = Color.White;
                    mTabTargetTimeLabel.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
                    mTabTargetTimeLabel.FontSize = 13;

                    mTabFastTestLapLabel.TextColor = Color.FromRgb(171, 171, 171);
                    mTabFastTestLapLabel.DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR;
                    mTabFastTestLapLabel.FontSize = 12;
                }

                mStopwatchGraphView.DisplayType = StopwatchGraphDisplayType.TargetTimeLap;

                mImageTabSeparatorLeft.IsVisible = false;
                mImageTabSeparatorRight.IsVisible = true;
            }

            UpdateTargetTime();
        }

        /// <summary>
        /// Feeds the graph whole milliseconds. Each split becomes an Int64 of its total
        /// milliseconds, so 1:02.345 becomes 62345. The distance is multiplied by 1000 and
        /// truncated, so 5.25 becomes 5250 and 0.1234 becomes 123. A null or empty split list gives
        /// the graph an empty list. Afterwards it fills the info panel and re-renders it.
        /// </summary>
        private void UpdateData()
        {
            TimeSpan targetTime = mStopwatchLog.TargetTime;
            double distance = mStopwatchLog.Distance;
            List<System.Int64> splitTimeList = new List<System.Int64>();

            //Demoモードからの遷移以外はnullなので、ここはnullで入ってくる
            List<System.TimeSpan> timeList = (mStopwatchLog.SplitTimeListForDemoMode != null) ? mStopwatchLog.SplitTimeListForDemoMode : mStopwatchLog.SplitTimeList;
            if (timeList != null)
            {
                foreach (TimeSpan span in timeList)
                {
                    // The cast drops any sub-millisecond part of the split.
                    var time = (System.Int64)span.TotalMilliseconds;
                    splitTimeList.Add(time);
                }
            }

            // グラフの設定をしているところ
            {
                mStopwatchGraphView.Data = new StopwatchGraphData()
                {
                    TargetTime = (int)targetTime.TotalMilliseconds, // 中途半端な桁がある
                    Distance = (System.Int64)(distance * 1000), // 中途半端な桁がある
                    SplitTimeList = splitTimeList
                };
                // The large label depends on the same split list as the graph, so it is recomputed
                // with the new data.
                UpdateTargetTime();
            }

            mInfoView.Time = mStopwatchLog.TotalTime;
            mInfoView.Distance = mStopwatchLog.Distance;

            var appSettings = AppSettings.Instance;
            // The distance unit is a per-watch setting, looked up by the watch's identifier.
            mInfoView.DistanceUnit = appSettings.GetDistanceUnit(mWatch.Identifier);

            mInfoView.Lap = mStopwatchLog.TotalLapCount;

            // The panel only reads its properties here, so the call must follow the property
            // updates above.
            mInfoView.UpdateContent();

            // Reapplies the shared display type after the new data has been assigned.
            mStopwatchGraphView.DisplayType = mCurrentDisplayType;
        }

        /// <summary>
        /// A lap is the difference between consecutive splits, with the first lap measured from
        /// zero. The fastest lap is the smallest such difference. Example: splits 60 s, 115 s and
        /// 175 s give laps of 60, 55 and 60 s, so 55 s is shown. A null or empty list leaves 0
        /// ticks, which shows as a zero time. Outside the fastest-lap tab the log's target time is
        /// shown instead.
        /// </summary>
        private void UpdateTargetTime()
        {
            List<System.TimeSpan> splitTimeList = (mStopwatchLog.SplitTimeListForDemoMode != null) ? mStopwatchLog.SplitTimeListForDemoMode : mStopwatchLog.SplitTimeList;
            var fastestLapTime = 0L;

            if (splitTimeList != null && splitTimeList.Count > 0)
            {
                var previousTime = new TimeSpan();
                TimeSpan lapTime;

                // 先頭のデータを取る.
                var times = splitTimeList[0];
                // Seeding the minimum with the first split is the same as seeding it with the
                // first lap, since the first lap runs from zero.
                fastestLapTime = times.Ticks;

                foreach (TimeSpan splitTime in splitTimeList)
                {
                    lapTime = splitTime - previousTime;
                    // Splits that are not ascending give a negative lap, which then becomes the
                    // minimum.
                    fastestLapTime = System.Math.Min(fastestLapTime, lapTime.Ticks);

                    previousTime = splitTime;
                }
            }
            mTargetTimeLabel.Time = mCurrentDisplayType == StopwatchGraphDisplayType.FastestLap ? new TimeSpan(fastestLapTime) : mStopwatchLog.TargetTime;
        }

        /// <summary>
        /// Builds comma-separated text: Title, Date (split into date and time fields), Total time
        /// and Target Time rows, then, if there are splits, a header and one row per lap. Example
        /// with a 60 s target and splits of 58.5 s and 120 s: row 1 is
        /// "1,0:00'58.500,0:00'58.500,+1.500" and row 2 is "2,0:01'01.500,0:02'00.000,-1.500".
        /// </summary>
        private string ConvertSharedTextForTargetTime(StopwatchLog aStopwatchLog)
        {
            var builder = new StringBuilder();

            builder.Append("Title,");
            builder.Append(aStopwatchLog.Title);
            builder.Append(LF);

            builder.Append("Date,");
            var stopwatchLogDateTime = StopwatchLogDateTime();
            // The trailing comma in the pattern splits date and time into two CSV fields. With the
            // US culture, "/" prints as a slash.
            builder.Append(stopwatchLogDateTime.ToString("yyyy/MM/dd,", CULTUREINFO_US));
            builder.Append(stopwatchLogDateTime.ToString("HH:mm:ss", CULTUREINFO_US));
            builder.Append(LF);

            builder.Append("Total time,");
            // Summary rows use the panel's shorter format, which omits zero hours and minutes,
            // while the lap rows below always use the full H:MM'SS.mmm form.
            builder.Append(InfoView.CreateTimeString(aStopwatchLog.TotalTime));
            builder.Append(LF);

            builder.Append("Target Time,");
            builder.Append(InfoView.CreateTimeString(aStopwatchLog.TargetTime));
            builder.Append(LF);

            //Demoモードからの遷移以外はnullなので、ここはnullで入ってくる
            List<System.TimeSpan> splitTimeList = (mStopwatchLog.SplitTimeListForDemoMode != null) ? mStopwatchLog.SplitTimeListForDemoMode : mStopwatchLog.SplitTimeList;
            if (splitTimeList != null && splitTimeList.Count > 0)
            {
                builder.Append("Lap No.,Lap time,Split time,Difference from target time");
                builder.Append(LF);

                var cnt = 1;

                var previousTime = new TimeSpan();
                TimeSpan lapTime;
                TimeSpan diffTargetTime;
                foreach (TimeSpan splitTime in splitTimeList)
                {
                    lapTime = splitTime - previousTime;
                    // Target minus lap, so a positive difference means the lap was faster than the
                    // target.
                    diffTargetTime = aStopwatchLog.TargetTime - lapTime;

                    builder.Append(cnt);
                    builder.Append(",");
                    builder.Append(CreateTimeString(lapTime));
                    builder.Append(",");
                    builder.Append(CreateTimeString(splitTime));
                    builder.Append(",");
                    builder.Append(CreateDiffTimeString(diffTargetTime));
                    builder.Append(LF);

                    previousTime = splitTime;
                    cnt++;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Always writes hours, minutes, seconds and milliseconds, for example "1:02'03.045" or
        /// "0:00'58.500". TimeSpan.Hours excludes whole days, so spans of 24 hours or more lose
        /// their day part.
        /// </summary>
        private string CreateTimeString(TimeSpan aTime)
        {
            return string.Format(CULTUREINFO_US,
                    "{0:0}:{1:00}'{2:00}.{3:000}",
                    aTime.Hours,
                    aTime.Minutes,
                    aTime.Seconds,
                    aTime.Milliseconds);
        }

        /// <summary>
        /// Writes the sign explicitly and formats the magnitude in the panel's short form. Zero
        /// counts as positive. Examples: -1.5 s gives "-1.500" and 75.25 s gives "+1'15.250".
        /// </summary>
        private string CreateDiffTimeString(TimeSpan aTime)
        {
            var ret = default(String);
            TimeSpan time;
            // Negating a negative span first keeps the sign only in the prefix, since the
            // formatter would otherwise print negative components.
            if (aTime >= TimeSpan.Zero)
            {
                ret = "+";
                time = aTime;
            }
            else
            {
                ret = "-";
                time = aTime.Negate();
            }
            ret += InfoView.CreateTimeString(time);
            return ret;
        }

        private DateTime StopwatchLogDateTime()
        {
            return mStopwatchLog.DateTime;
        }

        #region Footer Animation

        /// <summary>
        /// The animated path slides the footer back to zero translation. The instant path snaps it
        /// there and sets the flag without checking mFooterVisible and without aborting a running
        /// slide.
        /// </summary>
        private void ShowFooterAnimation(bool aAnimation)
        {
            if (aAnimation)
            {
                var finalYPos = 0d;

                // フッターパネル
                ShowFooterAnimation(mFooterControl, 200, finalYPos);
            }
            else
            {
                // フッターパネル
                mFooterControl.TranslationY = 0;
                mFooterVisible = true;
            }
        }

        /// <summary>
        /// Returns early when the footer is already meant to be visible. The flag is set before the
        /// animation starts, so scroll events during the slide do not restart it. A running slide
        /// in either direction is aborted first.
        /// </summary>
        private void ShowFooterAnimation(View aFooter, uint aAnimLength, double aFinalYPos)
        {
            if (mFooterVisible)
            {
                return;
            }
            mFooterVisible = true;

            if (mFooterAnimationName != null)
            {
                AbortAnimation(mFooterAnimationName);
            }

            var startX = aFooter.TranslationX;
            var startY = aFooter.TranslationY;

            // Scales the starting translation by v: v of 1 leaves the footer where the slide began
            // and v of 0 brings it to rest. Example: starting from the hidden 44, v of 0.5 gives
            // 22.
            Action<double> fade = v =>
            {
                aFooter.TranslationX = v * startX;
                aFooter.TranslationY = v * startY;
            };

            mFooterAnimations = new Animation();
            CasioAnimUtils.AddAnimation(mFooterAnimations, fade, aAnimLength, 0, aAnimLength, 1, 0, Easing.CubicOut);

            // The stored name lets a later slide abort this one. The finished callback clears it,
            // so a later slide does not try to abort an animation that has already ended.
            mFooterAnimationName = StartAnimation(mFooterAnimations, aAnimLength, null, () =>
            {
                mFooterAnimationName = null;
            }, 16);
        }

        /// <summary>
        /// The hidden position is FOOTER_HEIGHT, which puts the footer just below the bottom edge.
        /// </summary>
        private void HideFooterAnimation(bool aAnimation)
        {
            if (aAnimation)
            {
                var finalYPos = FOOTER_HEIGHT;

                HideFooterAnimation(mFooterControl, 200, finalYPos);
            }
            else
            {
                // フッターパネル
                mFooterControl.TranslationY = FOOTER_HEIGHT;
                mFooterVisible = false;
            }
        }

        /// <summary>
        /// Returns early when the footer is already meant to be hidden, and sets the flag before
        /// animating. Unlike the show path, the position comes only from v and aFinalYPos, not from
        /// the current translation: v of 0 gives 0 and v of 1 gives the full 44.
        /// </summary>
        private void HideFooterAnimation(View aFooter, uint aAnimLength, double aFinalYPos)
        {
            if (!mFooterVisible)
            {
                return;
            }
            mFooterVisible = false;

            if (mFooterAnimationName != null)
            {
                AbortAnimation(mFooterAnimationName);
            }

            Action<double> fade = v =>
            {
                aFooter.TranslationY = v * aFinalYPos;
            };

            // Each run gets a new Animation, so no child of an aborted run is replayed. Any earlier
            // one is aborted just before.
            mFooterAnimations = new Animation();
            CasioAnimUtils.AddAnimation(mFooterAnimations, fade, aAnimLength, 0, aAnimLength, 0, 1, Easing.CubicIn);

            mFooterAnimationName = StartAnimation(mFooterAnimations, aAnimLength, null, () =>
            {
                mFooterAnimationName = null;
            }, 16);
        }

        /// <summary>
        /// When the aborted animation is the current footer slide, the footer snaps to the position
        /// that matches mFooterVisible, so it is never left stopped halfway.
        /// </summary>
        protected override void OnAnimationAborted(string name)
        {
            base.OnAnimationAborted(name);

            if (name == mFooterAnimationName)
            {
                mFooterControl.TranslationY = mFooterVisible ? 0 : FOOTER_HEIGHT;
            }
        }

        #endregion

        /// <summary>
        /// Footer bar with a split toggle on the left, an all-data button in the centre and a CSV
        /// share button on the right. The page wires their Clicked events, and LayoutContent
        /// positions them.
        /// </summary>
        private class FooterControl : AbsoluteLayout
        {
            public CasioCompoundControl SplitButton { get; set; }
            public CasioCompoundControl AllDataButton { get; set; }
            public CasioCompoundControl CsvButton { get; set; }

            private CasioImage mSplitOnImage;
            private CasioImage mSplitOffImage;

            private bool mIsSplit = false;
            /// <summary>
            /// The setter keeps exactly one of the split-on and split-off images visible.
            /// </summary>
            public bool IsSplit
            {
                get
                {
                    return mIsSplit;
                }
                set
                {
                    mIsSplit = value;

                    mSplitOnImage.IsVisible = mIsSplit;
                    mSplitOffImage.IsVisible = !mIsSplit;
                }
            }

            /// <summary>
            /// Demo mode picks the demo CSV image and disables the CSV button.
            /// </summary>
            public FooterControl(bool isDemoMode)
            {
                CasioTheme theme = App.Model.AppTheme();

                mSplitOnImage = new CasioImage()
                {
                    Source = "qx_md1_sw_btn_spliton",
                };
                mSplitOffImage = new CasioImage()
                {
                    Source = "qx_md1_sw_btn_splitoff",
                };

                SplitButton = new CasioCompoundControl()
                {
                    AutomationId = "ATButton_FooterLeft",

                    Children =
                    {
                        mSplitOnImage,
                        mSplitOffImage
                    },
                    WidthRequest = 50,
                    HeightRequest = 22,
                    ButtonClickDisablePeriod = 100
                };
                Children.Add(SplitButton);

                AllDataButton = new CasioCompoundControl()
                {
                    AutomationId = "ATButton_FooterCenter",

                    Children =
                    {
                        new CasioImage()
                        {
                            Source = "qx_md1_sw_btn_alldata",
                        },
                    },
                    WidthRequest = 62,
                    HeightRequest = 10
                };
                Children.Add(AllDataButton);

                CsvButton = new CasioCompoundControl()
                {
                    AutomationId = "ATButton_FooterRight",

                    Children =
                    {
                        new CasioImage()
                        {
                            Source = isDemoMode ? "qx_md1_sw_btn_csv_demo" : "qx_md1_sw_btn_csv",
                        },
                    },
                    WidthRequest = 20,
                    HeightRequest = 27,
                    IsEnabled = !isDemoMode
                };
                Children.Add(CsvButton);
            }

            /// <summary>
            /// Vertically centres each button and places them at left, centre and right with
            /// 15-point side insets. Example with width 375 and height 44: split at (15, 11,
            /// 50×22), all data at (156.5, 17, 62×10) and CSV at (340, 8.5, 20×27).
            /// </summary>
            public void LayoutContent(double aWidth, double aHeight)
            {
                var d = DependencyService.Get<IDependencyUtils>();

                double x;
                double y;

                x = 15;
                y = (aHeight - SplitButton.HeightRequest) / 2;

                AbsoluteLayout.SetLayoutFlags(SplitButton, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(SplitButton,
                    new Rectangle(x, y, SplitButton.WidthRequest, SplitButton.HeightRequest));

                x = (aWidth - AllDataButton.WidthRequest) / 2;
                y = (aHeight - AllDataButton.HeightRequest) / 2;

                AbsoluteLayout.SetLayoutFlags(AllDataButton, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(AllDataButton,
                    new Rectangle(x, y, AllDataButton.WidthRequest, AllDataButton.HeightRequest));

                x = aWidth - CsvButton.WidthRequest - 15;
                y = (aHeight - CsvButton.HeightRequest) / 2;

                AbsoluteLayout.SetLayoutFlags(CsvButton, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(CsvButton,
                    new Rectangle(x, y, CsvButton.WidthRequest, CsvButton.HeightRequest));
            }
        }


        /// <summary>
        /// Two-line navigation title: the log title centred on top with 45-point side margins and
        /// end ellipsis, and below it, at y 22, a centred row with the date followed by the time.
        /// </summary>
        private class NavigationTitle : AbsoluteLayout
        {
            internal const double TITLE_LEFT_MARGIN = 45;
            internal const double TITLE_RIGHT_MARGIN = 45;

            public string Title { get; set; }
            /// <summary>
            /// Defaults to the current time until the page assigns the log's date.
            /// </summary>
            public DateTime DateTime { get; set; } = DateTime.Now;

            private CasioLabel mTitle;
            private CasioLabel mDate;
            private CasioLabel mTime;
            private AbsoluteLayout mDateTimeLayout;

            public NavigationTitle()
            {
                var d = DependencyService.Get<IDependencyUtils>();
                var theme = App.Model.AppTheme();

                // Title.
                {
                    mTitle = new CasioLabel()
                    {
                        AutomationId = "ATNavigationLabel_Title",
                        DesignFont = CasioLabel.TITLE,
                        FontSize = 16,
                        TextColor = Color.White,
                        Margin = new Thickness(TITLE_LEFT_MARGIN, 0, TITLE_RIGHT_MARGIN, 0),
                        Ellipsize = CasioLabel.CasioLabelTruncate.End,
                    };

                    this.Children.Add(mTitle);

                    AbsoluteLayout.SetLayoutFlags(mTitle, AbsoluteLayoutFlags.XProportional);
                    AbsoluteLayout.SetLayoutBounds(mTitle, new Rectangle(0.5, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
                }

                mDateTimeLayout = new AbsoluteLayout();

                mDate = new CasioLabel()
                {
                    AutomationId = "ATNavigationLabel_TitleDate",
                    DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
                    FontSize = 10,
                    TextColor = Color.White
                };
                mDateTimeLayout.Children.Add(mDate);

                mTime = new CasioLabel()
                {
                    AutomationId = "ATNavigationLabel_TitleTime",
                    DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
                    FontSize = 10,
                    TextColor = Color.White
                };
                mDateTimeLayout.Children.Add(mTime);

                this.Children.Add(mDateTimeLayout);

                var y = 22d;
                AbsoluteLayout.SetLayoutFlags(mDateTimeLayout, AbsoluteLayoutFlags.XProportional);
                AbsoluteLayout.SetLayoutBounds(mDateTimeLayout, new Rectangle(0.5, y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }

            /// <summary>
            /// Must be called after Title or DateTime changes, since the labels only read them
            /// here. The month abbreviation is always English because of the US culture. The time
            /// label is placed 10 points after the measured width of the date text.
            /// </summary>
            public void UpdateContent()
            {
                var d = DependencyService.Get<IDependencyUtils>();

                mTitle.Text = Title;

                mDate.Text = DateTime.ToString("MMM.dd.yyyy", CULTUREINFO_US);
                mTime.Text = DateTime.ToString("HH:mm:ss", CULTUREINFO_US);

                // Date Timeを適切な位置にレイアウトする.
                var dateWidth = d.GetMeasureText(mDate);

                AbsoluteLayout.SetLayoutFlags(mDate, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(mDate, new Rectangle(0, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

                AbsoluteLayout.SetLayoutFlags(mTime, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(mTime, new Rectangle(dateWidth + 10, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
        }

        /// <summary>
        /// Right-aligned summary panel: a "total" caption with lap title and count on the left, a
        /// slash image, then time and distance, each with a caption. The caller sets the properties
        /// and then calls UpdateContent to render and re-lay out.
        /// </summary>
        private class InfoView : AbsoluteLayout
        {
            public double Distance { get; set; } = 0;
            public AppSettings.DistanceUnit DistanceUnit { get; set; } = AppSettings.DistanceUnit.Km;
            public int Lap { get; set; } = 0;
            public TimeSpan Time { get; set; } = new TimeSpan(0);

            private CasioLabel mTotalLabel;

            private CasioLabel mLapTitleLabel;
            private CasioLabel mLapValueLabel;

            private CasioLabel mTimeTitleLabel;
            private CasioLabel mTimeValueLabel;

            private CasioLabel mDistanceTitleLabel;
            private CasioLabel mDistanceValueLabel;

            private CasioImage mSeparatorImage;

            /// <summary>
            /// Set by LayoutContent. mHeight drives the whole vertical layout in UpdateContent.
            /// </summary>
            private double mWidth;
            private double mHeight;

            private readonly Color TEXT_COLOR_TITLE = Color.FromRgb(123, 130, 142);
            private readonly Color TEXT_COLOR_VALUE = Color.White;

            public InfoView()
            {
                CasioTheme theme = App.Model.AppTheme();

                // Total
                mTotalLabel = new CasioLabel()
                {
                    AutomationId = "ATLabel_InfoPanelTotal",
                    FontSize = 8,
                    DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
                    TextColor = TEXT_COLOR_TITLE,
                    Text = AppResources.total,
                };
                Children.Add(mTotalLabel);

                // Lap
                mLapTitleLabel = new CasioLabel()
                {
                    AutomationId = "ATLabel_InfoPanelLapTitle",
                    FontSize = 9,
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    TextColor = TEXT_COLOR_VALUE,
                    Text = AppResources.lap,
                };
                Children.Add(mLapTitleLabel);

                mLapValueLabel = new CasioLabel()
                {
                    AutomationId = "ATLabel_InfoPanelLapValue",
                    FontSize = 12,
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    TextColor = TEXT_COLOR_VALUE
                };
                Children.Add(mLapValueLabel);

                // Time
                mTimeTitleLabel = new CasioLabel()
                {
                    AutomationId = "ATLabel_InfoPanelTimeTitle",
                    FontSize = 8,
                    DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
                    TextColor = TEXT_COLOR_TITLE,
                    Text = AppResources.time,
                };
                Children.Add(mTimeTitleLabel);

                mTimeValueLabel = new CasioLabel()
                {
                    AutomationId = "ATLabel_InfoPanelTimeValue",
                    FontSize = 10,
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    TextColor = TEXT_COLOR_VALUE
                };
                Children.Add(mTimeValueLabel);

                // Distance
                mDistanceTitleLabel = new CasioLabel()
                {
                    AutomationId = "ATLabel_InfoPanelDistanceTitle",
                    FontSize = 8,
                    DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
                    TextColor = TEXT_COLOR_TITLE,
                    Text = AppResources.distance,
                };
                Children.Add(mDistanceTitleLabel);

                mDistanceValueLabel = new CasioLabel()
                {
                    AutomationId = "ATLabel_InfoPanelDistanceValue",
                    FontSize = 10,
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    TextColor = TEXT_COLOR_VALUE
                };
                Children.Add(mDistanceValueLabel);

                // Separator
                // スラッシュ文字がアルファベットのカーニング設定に入ってない模様.
                mSeparatorImage = new CasioImage()
                {
                    AutomationId = "ATImage_InfoPanelSeparator",
                    Source = "qx_md1_sw_slash",
                    WidthRequest = 12,
                    HeightRequest = 19
                };
                Children.Add(mSeparatorImage);
            }

            /// <summary>
            /// Must run before UpdateContent is relied on, because UpdateContent reads mHeight,
            /// which stays 0 until this sets it.
            /// </summary>
            public void LayoutContent(double aWidth, double aHeight)
            {
                mWidth = aWidth;
                mHeight = aHeight;

                UpdateContent();
            }

            /// <summary>
            /// Lines labels up on two baselines. The top row (Total, Time) shares valueBaseline,
            /// set by the tallest value font. The bottom row (Lap, Distance) sits on fontBaseline.
            /// With a height of 47: fontHeight = 47 - 16 - 8 = 23 and fontBaseline = 16 + 23 = 39.
            /// A label placed at y = baseline - height + descent has its baseline on the line.
            /// Example: a height of 12 and a descent of 3 against 39 gives y = 30.
            /// </summary>
            public void UpdateContent()
            {
                var headFootMargin = 16d;
                var midMargin = 8d;
                var separatorMarginLeft = 4d;
                var x = 0d;
                var y = 0d;

                var d = DependencyService.Get<IDependencyUtils>();

                var fontHeight = mHeight - headFootMargin - midMargin;
                var fontBaseline = headFootMargin + fontHeight;

                // Lap.
                mLapValueLabel.Text = Lap.ToString(CULTUREINFO_US);

                // Time.
                mTimeValueLabel.Text = CreateTimeString(Time);

                // Distance.
                mDistanceValueLabel.Text = CreateDistanceString(Distance) + (DistanceUnit == AppSettings.DistanceUnit.Km ? AppResources.km : AppResources.mi);

                // 値のフォントが一番高い。
                // ベースラインが高いフォントの下端になるように、他のフォント位置を計算する。

                var valueFontHeight = d.GetHeight2(mTimeValueLabel, -1);
                var valueFontDescent = d.GetFontMetricsDescent(mTimeValueLabel.DesignFont, mTimeValueLabel.FontSize);
                // The top row's baseline: the time value's top sits 16 points down, and its
                // baseline lies one font height minus descent below that.
                var valueBaseline = headFootMargin + valueFontHeight - valueFontDescent;

                // Totalの幅を計算する。
                var totalWidth = d.GetMeasureText(mTotalLabel);
                var lapTitleWidth = d.GetMeasureText(mLapTitleLabel);
                var lapValueWidth = d.GetMeasureText(mLapValueLabel);
                // The left block is as wide as the wider of the "total" caption and the lap title
                // plus a 4-point gap plus the lap count, plus another 4 points. Example: captions
                // of 20 and 15 and a count of 10 give max(20, 29) + 4 = 33.
                var infoRegionWidth = Math.Max(totalWidth, lapTitleWidth + separatorMarginLeft + lapValueWidth) + separatorMarginLeft;

                // Total Layout,
                {
                    // Total
                    var totalHeight = d.GetHeight2(mTotalLabel, -1);
                    var totalDescent = d.GetFontMetricsDescent(mTotalLabel.DesignFont, mTotalLabel.FontSize);

                    y = valueBaseline - totalHeight + totalDescent;
                    AbsoluteLayout.SetLayoutFlags(mTotalLabel, AbsoluteLayoutFlags.None);
                    AbsoluteLayout.SetLayoutBounds(mTotalLabel, new Rectangle(0, y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

                    // Lap
                    var lapTitleHeight = d.GetHeight2(mLapTitleLabel, -1);
                    var lapTitleDescent = d.GetFontMetricsDescent(mLapTitleLabel.DesignFont, mLapTitleLabel.FontSize);

                    y = fontBaseline - lapTitleHeight + lapTitleDescent;
                    AbsoluteLayout.SetLayoutFlags(mLapTitleLabel, AbsoluteLayoutFlags.None);
                    AbsoluteLayout.SetLayoutBounds(mLapTitleLabel, new Rectangle(0, y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

                    var lapValueHeight = d.GetHeight2(mLapValueLabel, -1);
                    var lapValueDescent = d.GetFontMetricsDescent(mLapValueLabel.DesignFont, mLapValueLabel.FontSize);

                    y = fontBaseline - lapValueHeight + lapValueDescent;
                    AbsoluteLayout.SetLayoutFlags(mLapValueLabel, AbsoluteLayoutFlags.None);
                    AbsoluteLayout.SetLayoutBounds(mLapValueLabel, new Rectangle(lapTitleWidth + separatorMarginLeft, y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
                }

                // Separator.
                {
                    x = infoRegionWidth;
                    // Centres the 19-point slash in the band from 16 to 39. With a fontHeight of
                    // 23 that gives y = 16 + (23 - 19) / 2 = 18.
                    y = headFootMargin + (fontHeight - mSeparatorImage.HeightRequest) / 2;

                    AbsoluteLayout.SetLayoutFlags(mSeparatorImage, AbsoluteLayoutFlags.None);
                    AbsoluteLayout.SetLayoutBounds(mSeparatorImage,
                        new Rectangle(x, y, mSeparatorImage.WidthRequest, mSeparatorImage.HeightRequest));

                    // Separator分移動する。
                    infoRegionWidth = infoRegionWidth + mSeparatorImage.WidthRequest + separatorMarginLeft;
                }

                // Time, Distanceのレイアウト。

                var timeTitleWidth = d.GetMeasureText(mTimeTitleLabel);
                var timeValueWidth = d.GetMeasureText(mTimeValueLabel);

                // Timeは基準が上にある。
                {
                    // Time Title
                    var timeTitleLabelHeight = d.GetHeight2(mTotalLabel, -1);
                    var timeTitleLabelDescent = d.GetFontMetricsDescent(mTimeTitleLabel.DesignFont, mTimeTitleLabel.FontSize);

                    x = infoRegionWidth;
                    y = valueBaseline - timeTitleLabelHeight + timeTitleLabelDescent;

                    AbsoluteLayout.SetLayoutFlags(mTimeTitleLabel, AbsoluteLayoutFlags.None);
                    AbsoluteLayout.SetLayoutBounds(mTimeTitleLabel, new Rectangle(x, y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

                    // Time
                    x = infoRegionWidth + timeTitleWidth + separatorMarginLeft;
                    // This equals headFootMargin, so the time value's top sits exactly 16 points
                    // down, matching the baseline computed above.
                    y = valueBaseline - valueFontHeight + valueFontDescent;

                    AbsoluteLayout.SetLayoutFlags(mTimeValueLabel, AbsoluteLayoutFlags.None);
                    AbsoluteLayout.SetLayoutBounds(mTimeValueLabel, new Rectangle(x, y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
                }

                // Distanceは基準が下にある。
                {
                    // Distance Title
                    var distanceTitleHeight = d.GetHeight2(mDistanceTitleLabel, -1);
                    var distanceTitleDescent = d.GetFontMetricsDescent(mDistanceTitleLabel.DesignFont, mDistanceTitleLabel.FontSize);
                    var distanceTitleWidth = d.GetMeasureText(mDistanceTitleLabel);

                    x = infoRegionWidth;
                    y = fontBaseline - distanceTitleHeight + distanceTitleDescent;

                    AbsoluteLayout.SetLayoutFlags(mDistanceTitleLabel, AbsoluteLayoutFlags.None);
                    AbsoluteLayout.SetLayoutBounds(mDistanceTitleLabel, new Rectangle(x, y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

                    // Distance
                    var distanceValueHeight = d.GetHeight2(mDistanceValueLabel, -1);
                    var distanceValueDescent = d.GetFontMetricsDescent(mDistanceValueLabel.DesignFont, mDistanceValueLabel.FontSize);
                    var distanceValueWidth = d.GetMeasureText(mDistanceValueLabel);

                    // The distance value follows its caption after the same 4-point gap used
                    // between the lap title and the lap count.
                    x = infoRegionWidth + distanceTitleWidth + separatorMarginLeft;
                    y = fontBaseline - distanceValueHeight + distanceValueDescent;

                    AbsoluteLayout.SetLayoutFlags(mDistanceValueLabel, AbsoluteLayoutFlags.None);
                    AbsoluteLayout.SetLayoutBounds(mDistanceValueLabel, new Rectangle(x, y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
                }
            }

            /// <summary>
            /// Drops leading units that are zero: 5.2 s gives "5.200", 75.25 s gives "1'15.250" and
            /// 3723.045 s gives "1:02'03.045". Hours come from TimeSpan.Hours, which leaves out
            /// whole days.
            /// </summary>
            public static string CreateTimeString(TimeSpan aTime)
            {
                string text;

                if (aTime.Hours == 0)
                {
                    if (aTime.Minutes == 0)
                    {
                        text = string.Format(CULTUREINFO_US,
                               "{0:0}.{1:000}",
                               aTime.Seconds,
                               aTime.Milliseconds);
                    }
                    else
                    {
                        text = string.Format(CULTUREINFO_US,
                               "{0:0}'{1:00}.{2:000}",
                               aTime.Minutes,
                               aTime.Seconds,
                               aTime.Milliseconds);
                    }
                }
                else
                {
                    text = string.Format(CULTUREINFO_US,
                               "{0:0}:{1:00}'{2:00}.{3:000}",
                               aTime.Hours,
                               aTime.Minutes,
                               aTime.Seconds,
                               aTime.Milliseconds);
                }

                return text;
            }

            private string CreateDistanceString(double aDistance)
            {
                // Three decimals with group separators. Unlike the other strings here, no culture
                // is passed, so the digit grouping and decimal mark follow the device locale:
                // 1234.5 gives "1,234.500" under US settings.
                return aDistance.ToString("n3");
            }
        }
    }
}
