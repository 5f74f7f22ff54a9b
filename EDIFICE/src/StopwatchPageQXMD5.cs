/*
 * Shows one saved stopwatch log: a navigation bar with the log's title, date, time and an Edit
 * button; a fastest-lap or target-time label; an info panel with lap count and total time; a graph
 * fed with the split times; and a footer with split toggle, all-data and CSV share buttons. The
 * constructor builds the navigation bar and layout. OnAppearingStarted attaches handlers, fills
 * the title and loads data through UpdateData. OnDisappearingFinished detaches the same handlers.
 * The footer slides in or out as the graph list scrolls, using mFooterVisible and
 * mFooterAnimationName as shared state. Every split-list read prefers SplitTimeListForDemoMode
 * when it is non-null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using CASIO_UI_Kit;
using CASIO_Lib;
using Realms;
using Xamarin.Forms;
using EDIFICE.Resx;

namespace EDIFICE
{
    /**
     * QX/MD/WEVE4/JX WEBレイアウトのストップウォッチ履歴詳細ページクラスです.
     */
    class StopwatchPageQXMD5 : StopwatchPage
    {
        /**
         * <span class="locale-japanese">
         * フッターの高さ
         * </span>
         * <span class="locale-english">
         * Height of footer
         * </span>
         */
        private const double FOOTER_HEIGHT = 44;

        /**
         * <span class="locale-japanese">
         * ナビゲーションバーのボタンの幅
         * </span>
         * <span class="locale-english">
         * Width of button in navigation bar
         * </span>
         */
        private const double NAV_BAR_BUTTON_WIDTH = 44;

        /// <summary>
        /// Culture passed to every date, time and lap-count format in this page and its nested
        /// classes. The display text and the shared CSV therefore use "/" and ":" separators and
        /// English month names whatever the device culture is.
        /// </summary>
        private static readonly CultureInfo CULTUREINFO_US = new CultureInfo("en-US");

        /// <summary>
        /// Line separator for the shared CSV text. It is a plain "\n" on every platform rather than
        /// Environment.NewLine.
        /// </summary>
        private const string LF = "\n";

        /**
         * <span class="locale-japanese">
         * ウオッチ
         * </span>
         * <span class="locale-english">
         * Watch
         * </span>
         */
        private IWatch mWatch;

        /// <summary>
        /// Log shown by the page. It is read by UpdateData, UpdateTargetTime and the CSV export,
        /// and handed as-is to the edit and all-data pages.
        /// </summary>
        private AppSettings.StopwatchLog mStopwatchLog;
        /// <summary>
        /// Edit button placed in the navigation bar's right slot. InitNavigationBar pops it and
        /// unhooks it before creating a replacement.
        /// </summary>
        private CasioCompoundControl mRightNavigationButton;

        /// <summary>
        /// Title view pushed into the navigation bar. OnAppearingStarted copies the log's title and
        /// date into it and then redraws it.
        /// </summary>
        private NavigationTitle mNavigationTitle;

        /// <summary>
        /// Large time at the top left. UpdateTargetTime sets it to either the fastest lap or the
        /// stored target time.
        /// </summary>
        private ColoredTimeLabel mTargetTimeLabel;

        /// <summary>
        /// Right-aligned panel showing total lap count and total time. It is refreshed by
        /// UpdateData.
        /// </summary>
        private InfoView mInfoView;

        /// <summary>
        /// Lap graph and list. Its Data comes from UpdateData, its TimeDisplayType from the split
        /// toggle, and its scroll event drives the footer.
        /// </summary>
        private CasioStopwatchGraphView mStopwatchGraphView;

        /// <summary>
        /// Bottom bar holding the three buttons. It slides vertically through TranslationY.
        /// </summary>
        private FooterControl mFooterControl;

        /**
         * <span class="locale-japanese">
         * カレントの表示タイプを保持する静的フィールド
         * </span>
         * <span class="locale-english">
         * Static field which holds the current display type
         * </span>
         */
        private static CasioStopwatchGraphView.StopwatchGraphDisplayType mCurrentDisplayType =
            CasioStopwatchGraphView.StopwatchGraphDisplayType.FastestLap;

        // NOTE 上位から割り込まれると進みきらない不具合の回避用。
        private string mFooterAnimationName = null;
        /// <summary>
        /// Target state of the footer, set at the start of each show or hide rather than at its
        /// end. Repeated scroll events in the same direction therefore return early. InitLayout
        /// sets it to true, so the first scroll down is able to hide the footer.
        /// </summary>
        private bool mFooterVisible = false;

        /// <summary>
        /// Name this page reports to analytics, taken from the screen-name resources.
        /// </summary>
        protected override string ScreenNameForAnalytics
        {
            get { return ScreenNameResources.sr_stw_log_detail; }
        }

        /**
         * <span class="locale-japanese">
         * コンストラクタです.
         * </span>
         * <span class="locale-english">
         * Constructor.
         * </span>
         * 
         * <param name="aWatch">
         * <span class="locale-japanese">計測を実行したウオッチ</span>
         * <span class="locale-english">Watch on which stopwatch log has been created.</span>
         * </param>
         * 
         * <param name="aStopwatchLog">
         * <span class="locale-japanese">表示するストップウォッチ計測データ</span>
         * <span class="locale-english">Stopwatch log data to show.</span>
         * </param>
         * 
         */
        public StopwatchPageQXMD5(IWatch aWatch, AppSettings.StopwatchLog aStopwatchLog)
        {
            // Only the two references are stored here. Data is loaded later, in
            // OnAppearingStarted. Both init calls must run before the page appears, because the
            // appearing and disappearing handlers dereference the controls they create.
            mWatch = aWatch;
            mStopwatchLog = aStopwatchLog;
            InitNavigationBar();
            InitLayout();
        }

        /**
         * <span class="locale-japanese">
         * アピアリング開始時処理
         * </span>
         * <span class="locale-english">
         * Process at start of appearing
         * </span>
         */
        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();
            // With no watch, the page returns before attaching handlers or loading data, so it
            // shows empty controls. The guard also keeps UpdateData, which reads
            // mWatch.Identifier, from running.
            if (mWatch == null)
            {
                return;
            }

            // Each handler is removed before it is added. If OnAppearingStarted runs again, for
            // example on return from the edit or all-data page, each handler stays attached once.
            // Removing a handler that is not attached does nothing.
            mFooterControl.SplitButton.Clicked -= MFooterSplitButton_Clicked;
            mFooterControl.SplitButton.Clicked += MFooterSplitButton_Clicked;
            mFooterControl.AllDataButton.Clicked -= MFooterAllDataButton_Clicked;
            mFooterControl.AllDataButton.Clicked += MFooterAllDataButton_Clicked;
            mFooterControl.CsvButton.Clicked -= MFooterCsvButton_Clicked;
            mFooterControl.CsvButton.Clicked += MFooterCsvButton_Clicked;

            // The scroll direction reported by the graph decides whether the footer slides in or
            // out.
            mStopwatchGraphView.OnStopwatchListScrolled -= OnStopwatchListScrolled;
            mStopwatchGraphView.OnStopwatchListScrolled += OnStopwatchListScrolled;

            // タイトルの更新
            mNavigationTitle.Title = mStopwatchLog.Title;
            mNavigationTitle.DateTime = StopwatchLogDateTime();
            // Must follow the two assignments above, because UpdateContent is what copies Title
            // and DateTime into the labels and re-measures the date width.
            mNavigationTitle.UpdateContent();

            // UpdateData ends by assigning mCurrentDisplayType, so this value is overwritten in
            // the same call.
            mStopwatchGraphView.DisplayType = CasioStopwatchGraphView.StopwatchGraphDisplayType.FastestLap;

            // データの更新
            UpdateData();
        }

        /**
         * <span class="locale-japanese">
         * アピアリング終了時処理
         * </span>
         * <span class="locale-english">
         * Process at end of appearing
         * </span>
         */
        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();
        }

        /**
         * <span class="locale-japanese">
         * ディスアピアリング開始時処理
         * </span>
         * <span class="locale-english">
         * Process at start of disappearing
         * </span>
         */
        protected override void OnDisappearingStarted()
        {
            base.OnDisappearingStarted();
        }

        /**
         * <span class="locale-japanese">
         * ディスアピアリング終了時処理
         * </span>
         * <span class="locale-english">
         * Process at end of disappearing
         * </span>
         */
        protected override void OnDisappearingFinished()
        {
            // Mirrors the attachments in OnAppearingStarted, so a page that has gone no longer
            // reacts to scrolls or footer taps.
            mStopwatchGraphView.OnStopwatchListScrolled -= OnStopwatchListScrolled;

            mFooterControl.SplitButton.Clicked -= MFooterSplitButton_Clicked;
            mFooterControl.AllDataButton.Clicked -= MFooterAllDataButton_Clicked;
            mFooterControl.CsvButton.Clicked -= MFooterCsvButton_Clicked;

            base.OnDisappearingFinished();
        }

        /**
         * <span class="locale-japanese">
         * レイアウトの初期化
         * </span>
         * <span class="locale-english">
         * Initialize layout
         * </span>
         */
        private void InitLayout()
        {
            // Platform helper used here only for font-height measurement.
            IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();
            ICasioTheme theme = App.Model.AppTheme();

            // Size of the area below the status and navigation bars. All absolute positions below
            // are computed from it.
            double staticWidth = App.Model.Navigation.ContentsArea.Width;
            double staticHeight = App.Model.Navigation.ContentsArea.Height;

            // 上部UI以下の表示可能領域計算用腹つ合計高さ
            double totalHeight = 0;

            // タイマー表示
            // 高さの計算用文字列
            double heightTestLabel =
                utils.GetHeight2(new CasioLabel() { DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM, FontSize = 25 }, -1);
            double descentMetrics =
                utils.GetFontMetricsDescent(CasioLabel.HELVETICA_NEUE_MEDIUM, 25);
            // Fixed height assumed for the target-time text. It sizes the info panel as 8 + 23 +
            // 16 = 47.
            double heightTargetLabel = 23;
            // totalHeight is still 0 at this point, so the label's top sits at 16.
            double topMarginTargetTimeLabel = totalHeight + 16;
            // ColoredTimeLabel takes two colours, a dark head and a white tail.
            mTargetTimeLabel = new ColoredTimeLabel()
            {
                DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
                FontSize = 25,
                HeadColor = Color.FromRgb(0x36, 0x39, 0x3f),
                TailColor = Color.White
            };

            // Placed at an absolute x of 15 and y of 16 with automatic size, so it overlaps the
            // top band beside the info panel.
            AbsoluteLayout.SetLayoutFlags(mTargetTimeLabel, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                mTargetTimeLabel,
                new Rectangle(
                    15,
                    topMarginTargetTimeLabel,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            // インフォビュー
            double heightInfoView = 8 + heightTargetLabel + 16;
            // The right margin keeps the panel 15 units off the right edge once it is pinned
            // there.
            mInfoView = new InfoView() { Margin = new Thickness(0, 0, 15, 0) };

            // With XProportional and x = 1, the panel's right edge sits on the layout's right
            // edge. Its top is at 0 and its height is 47.
            AbsoluteLayout.SetLayoutFlags(mInfoView, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(
                mInfoView,
                new Rectangle(
                    1, totalHeight,
                    AbsoluteLayout.AutoSize,
                    heightInfoView));
            // Passing -1 as width is harmless, since InfoView.UpdateContent lays out from the
            // stored height only. This first pass renders the default lap count 0 and time 0.
            mInfoView.LayoutContent(-1, heightInfoView);

            // totalHeight becomes 47, so the graph starts directly below the top band.
            totalHeight += heightInfoView;

            // グラフビュー
            double heightStopwatchGraphView =
                staticHeight - totalHeight - CasioViewConstants.STATUS_BAR_HEIGHT - CasioViewConstants.NAVIGATION_BAR_HEIGHT;
            // Graph height is the content height minus 47, the status bar and the navigation bar.
            // LAP_ONLY matches the footer's initial IsSplit = false.
            mStopwatchGraphView = new CasioStopwatchGraphView(true)
            {
                TimeDisplayType = CasioStopwatchGraphView.StopwatchTimeDisplayType.LAP_ONLY
            };
            mStopwatchGraphView.WidthRequest = staticWidth;
            mStopwatchGraphView.HeightRequest = heightStopwatchGraphView;
            mStopwatchGraphView.IsLongDigitsEnabled = true;
            // Width proportion 1 stretches the graph to the full width. Its height stays the
            // absolute value computed above.
            AbsoluteLayout.SetLayoutFlags(mStopwatchGraphView, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(
                mStopwatchGraphView,
                new Rectangle(0, totalHeight, 1, heightStopwatchGraphView));

            // フッターコントロール
            mFooterControl = new FooterControl(App.Model.IsDemoMode)
            {
                BackgroundColor = Color.FromRgba(0, 0, 0, 0.8),
                IsSplit = false,
            };
            // Button positions are computed once for the full content width and the 44-unit footer
            // height.
            mFooterControl.LayoutContent(App.Model.Navigation.ContentsArea.Width, FOOTER_HEIGHT);

            // Proportional position (0, 1) pins the footer's bottom to the layout's bottom, and
            // proportional width 1 spans the full width. It therefore covers the lowest 44 units
            // of the graph.
            AbsoluteLayout.SetLayoutFlags(
                mFooterControl,
                AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(
                mFooterControl,
                new Rectangle(0, 1, 1, FOOTER_HEIGHT));

            // Puts the footer at rest without animation and marks it visible. Without this, the
            // first hide request would hit the not-visible guard and do nothing.
            ShowFooterAnimation(false);

            // Children added later are drawn on top. The label and info panel therefore sit above
            // the graph, and the footer sits above everything.
            AbsoluteLayout layout = new AbsoluteLayout()
            {
                WidthRequest = App.Model.Navigation.ContentsArea.Width,
            };
            layout.Children.Add(mStopwatchGraphView);
            layout.Children.Add(mTargetTimeLabel);
            layout.Children.Add(mInfoView);
            layout.Children.Add(mFooterControl);

            Content = layout;
        }

        /**
         * <span class="locale-japanese">
         * 編集ボタン押下時のハンドラ。
         * </span>
         * <span class="locale-english">
         * Handler on Edit button clicked
         * </span>
         */
        private void MEditButton_Clicked(object sender, EventArgs e)
        {
            // Opens the edit page for the same watch and log. The log is read again by UpdateData
            // when this page reappears.
            StopwatchEditPage page = new StopwatchEditPage(mWatch, mStopwatchLog);
            Navigation.Push(page, true);
        }

        /**
         * <span class="locale-japanese">
         * スプリットボタン押下時のハンドラ
         * </span>
         * <span class="locale-english">
         * Handler for splitButton clicked.
         * </span>
         */
        private void MFooterSplitButton_Clicked(object sender, EventArgs e)
        {
            // The footer's IsSplit is the single record of the toggle. Setting it swaps the on/off
            // images, and the new value then selects the graph's SPLIT or LAP_ONLY time column.
            bool isSplit = mFooterControl.IsSplit;
            mFooterControl.IsSplit = !isSplit;
            // UIを切り替え、それに応じたデータを用意する。
            if (mFooterControl.IsSplit)
            {
                mStopwatchGraphView.TimeDisplayType = CasioStopwatchGraphView.StopwatchTimeDisplayType.SPLIT;
            }
            else
            {
                mStopwatchGraphView.TimeDisplayType = CasioStopwatchGraphView.StopwatchTimeDisplayType.LAP_ONLY;
            }
        }

        /**
         * <span class="locale-japanese">
         * すべてのデータボタン押下時のハンドラ
         * </span>
         * <span class="locale-english">
         * Handler for AllDataButton clicked.
         * </span>
         */
        private void MFooterAllDataButton_Clicked(object sender, EventArgs e)
        {
            // The all-data page only needs the log, not the watch.
            StopwatchAllDataPage page = new StopwatchAllDataPage(mStopwatchLog);
            Navigation.Push(page, true);
        }

        /**
         * <span class="locale-japanese">
         * CSV共有ボタン押下時のハンドラ
         * </span>
         * <span class="locale-english">
         * Handler for CsvButton clicked.
         * </span>
         */
        private void MFooterCsvButton_Clicked(object sender, EventArgs e)
        {
            IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();
            string subject = AppResources.share;
            // The share body is the CSV text built from the current log, with a localized subject
            // line.
            utils.LunchShare(subject, ConvertSharedTextForTargetTime(mStopwatchLog));
        }

        /**
         * <span class="locale-japanese">
         * リストがスクロールされた場合のハンドラ
         * </span>
         * <span class="locale-english">
         * Handler called on list scrolled.
         * </span>
         *
         * <param name="scrollToUp">
         * <span class="locale-japanese">上＝lapの古い方へスクロールしたか</span>
         * <span class="locale-english">whether list scrolled to up(direction of opposite lap)</span>
         * </param>
         */
        private void OnStopwatchListScrolled(bool scrollToUp)
        {
            // Scrolling toward older laps brings the footer back, and scrolling the other way
            // hides it. Both take 200 ms and do nothing if the footer is already in, or heading
            // to, that state.
            if (scrollToUp)
            {
                ShowFooterAnimation(true);
            }
            else
            {
                HideFooterAnimation(true);
            }
        }

        /**
         * <span class="locale-japanese">
         * ナビゲーションバーを初期化する
         * </span>
         * <span class="locale-english">
         * Initialize the navigation bar.
         * </span>
         */
        protected void InitNavigationBar()
        {
            // This runs only when the bar was already set up. It removes the old view from the bar
            // and unhooks its handler, so a stale button neither stays visible nor keeps firing.
            if (mRightNavigationButton != null)
            {
                NavigationBar.PopRightView();
                mRightNavigationButton.Clicked -= MEditButton_Clicked;
                mRightNavigationButton = null;
            }

            // After the block above the field is always null, so this block runs on every call.
            if (mRightNavigationButton == null)
            {
                mRightNavigationButton = new CasioCompoundControl()
                {
                    AutomationId = "ATButton_NavigationRight",
                    Margin = new Thickness(0, 0, 15, 0), // デザインチーム指定のレイアウトのための調整値。
                    Children =
                    {
                        new CasioLabel()
                        {
                            AutomationId = "ATLabel_NavigationRight",
                            DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
                            Text = AppResources.edit_a,
                            FontSize = 17,
                            TextColor = Color.White,
                        },
                    },
                };

                // The handler is hooked before the button is pushed, so the button is live as soon
                // as it appears.
                mRightNavigationButton.Clicked += MEditButton_Clicked;
                NavigationBar.PushRightView(mRightNavigationButton);
            }

            // Same pop-and-recreate rule as for the right button, applied to the title view.
            if (mNavigationTitle != null)
            {
                NavigationBar.PopTitleView();
                mNavigationTitle = null;
            }

            if (mNavigationTitle == null)
            {
                // The first UpdateContent renders a null title and the DateTime default of
                // DateTime.Now. OnAppearingStarted replaces both with the log's values.
                mNavigationTitle = new NavigationTitle();
                mNavigationTitle.UpdateContent();
                NavigationBar.PushTitleView(mNavigationTitle);

                AbsoluteLayout.SetLayoutFlags(mNavigationTitle, AbsoluteLayoutFlags.PositionProportional);
                // The title leaves room for one 44-unit button on each side. For a content width
                // of 375 that gives 375 - 88 = 287, centred at (0.5, 0.5).
                double titleWidth = App.Model.Navigation.ContentsArea.Width - NAV_BAR_BUTTON_WIDTH * 2;
                AbsoluteLayout.SetLayoutBounds(
                    mNavigationTitle,
                    new Rectangle(0.5, 0.5, titleWidth, AbsoluteLayout.AutoSize));
            }
        }

        /**
         * <span class="locale-japanese">
         * データを更新します.
         * </span>
         * <span class="locale-english">
         * Update data.
         * </span>
         */
        private void UpdateData()
        {
            TimeSpan targetTime = mStopwatchLog.TargetTime;
            double distance = mStopwatchLog.Distance;
            // The graph takes whole milliseconds as long values. It receives an empty list rather
            // than null when the log has no splits.
            List<long> splitTimeList = new List<long>();

            // Demo data, when present, takes priority over the recorded splits. The same choice is
            // repeated in UpdateTargetTime and the CSV export.
            List<TimeSpan> timeList = mStopwatchLog.SplitTimeListForDemoMode != null ?
                mStopwatchLog.SplitTimeListForDemoMode : mStopwatchLog.SplitTimeList;
            if (timeList != null)
            {
                foreach (var item in timeList)
                {
                    // The millisecond total is truncated, not rounded. For example, 65.4321 s
                    // becomes 65432.
                    long milliSec = (long)item.TotalMilliseconds;
                    splitTimeList.Add(milliSec);
                }
            }

            // Distance is scaled by 1000 and truncated to a long, so 2.5 becomes 2500.
            mStopwatchGraphView.Data = new CasioStopwatchGraphView.StopwatchGraphData()
            {
                TargetTime = (int)targetTime.TotalMilliseconds,
                Distance = (long)(distance * 1000), // 3桁固定なので、ｍこまでいくと仮定して求める。
                SplitTimeList = splitTimeList
            };

            // Reads the log and mCurrentDisplayType directly, not the graph data built above.
            UpdateTargetTime();

            // タイム情報
            mInfoView.Time = mStopwatchLog.TotalTime;
            mInfoView.Distance = mStopwatchLog.Distance;
            AppSettings appSettings = AppSettings.Instance;
            // The unit is looked up per watch in AppSettings using the watch's Identifier. This
            // depends on the null check in OnAppearingStarted.
            mInfoView.DistanceUnit = appSettings.GetDistanceUnit(mWatch.Identifier);
            mInfoView.Lap = mStopwatchLog.TotalLapCount;
            // Re-renders the lap and time strings and recomputes every label position, since text
            // widths change with the values.
            mInfoView.UpdateContent();

            // メインに変更を反映
            mStopwatchGraphView.DisplayType = mCurrentDisplayType;
        }

        /**
         * <span class="locale-japanese">
         * 目標タイムを更新します.
         * </span>
         * <span class="locale-english">
         * Update target time.
         * </span>
         */
        private void UpdateTargetTime()
        {
            // Same source choice as UpdateData, so label and graph use one list.
            List<TimeSpan> timeList = mStopwatchLog.SplitTimeListForDemoMode != null ?
                mStopwatchLog.SplitTimeListForDemoMode : mStopwatchLog.SplitTimeList;
            long minDifference = 0;

            if (timeList != null && timeList.Count > 0)
            {
                // lastTime starts at zero, so the first difference equals the first split. Splits
                // of 1:00, 1:55 and 3:00 give laps of 60, 55 and 65 s, so the minimum is 55 s.
                TimeSpan lastTime = new TimeSpan();
                TimeSpan firstTime = timeList[0];
                // Seeding with the first split equals the first lap, so the seed never beats a
                // real lap value.
                minDifference = firstTime.Ticks;
                foreach (var item in timeList)
                {
                    TimeSpan diff = item - lastTime;
                    minDifference = Math.Min(minDifference, diff.Ticks);
                    lastTime = item;
                }
            }

            // In FastestLap mode the label shows the fastest lap; otherwise it shows the stored
            // target time. With no splits, minDifference stays 0 and the label shows zero.
            mTargetTimeLabel.Time =
                mCurrentDisplayType == CasioStopwatchGraphView.StopwatchGraphDisplayType.FastestLap ?
                new TimeSpan(minDifference) : mStopwatchLog.TargetTime;
        }

        /**
         * <span class="locale-japanese">
         * ストップウォッチ履歴からCSVを出力します.
         * </span>
         * <span class="locale-english">
         * Convert csv string from stopwatch log.
         * </span>
         * 
         * <param name="aStopwatchLog">
         * <span class="locale-japanese">ストップウォッチ履歴</span>
         * <span class="locale-english">StopwatchLog</span>
         * </param>
         * 
         * <returns>
         * <span class="locale-japanese">
         * CSVの文字列
         * </span>
         * <span class="locale-english">
         * String of csv
         * </span>
         * </returns>
         */
        private string ConvertSharedTextForTargetTime(AppSettings.StopwatchLog aStopwatchLog)
        {
            // Rows are "key,value" pairs followed by an optional lap table, each ended by LF.
            // Fields are written without quoting.
            StringBuilder builder = new StringBuilder();

            // Title row holds the log title as stored.
            builder.AppendFormat("Title,{0}{1}",
                aStopwatchLog.Title,
                LF);

            DateTime dateTime = aStopwatchLog.DateTime;
            // The comma inside the first format splits the row into separate date and time
            // columns: "Date,yyyy/MM/dd,HH:mm:ss". With the en-US culture the separators are
            // exactly "/" and ":".
            builder.AppendFormat("Date,{0}{1}{2}",
                dateTime.ToString("yyyy/MM/dd,", CULTUREINFO_US),
                dateTime.ToString("HH:mm:ss", CULTUREINFO_US),
                LF);

            // The total uses the info panel's shortened format, which omits zero leading fields,
            // while lap rows below always include hours. For example, 45.5 s is written here as
            // "45.500".
            builder.AppendFormat("Total time,{0}{1}",
                InfoView.CreateTimeString(aStopwatchLog.TotalTime), // '0:59:59.999'
                LF);

            // The split list is read from the page's own log. The only caller passes that same
            // log.
            List<TimeSpan> timeList = mStopwatchLog.SplitTimeListForDemoMode != null ?
                mStopwatchLog.SplitTimeListForDemoMode : mStopwatchLog.SplitTimeList;
            // The lap header and rows are written only when at least one split exists.
            if (timeList != null && timeList.Count > 0)
            {
                // ラップのヘッダー情報
                builder.Append("Lap No.,Lap time,Split time").Append(LF);

                // Laps are numbered from 1 in list order.
                int lap = 1;
                TimeSpan lastTime = new TimeSpan();
                foreach (var item in timeList)
                {
                    // Each lap is its split minus the previous split. Splits of 1:00.000 and
                    // 1:55.500 give the rows "1,0:01'00.000,0:01'00.000" and
                    // "2,0:00'55.500,0:01'55.500".
                    TimeSpan difference = item - lastTime;
                    builder.AppendFormat("{0},{1},{2}{3}",
                        lap,
                        CreateTimeString(difference),
                        CreateTimeString(item),
                        LF);
                    lastTime = item;
                    ++lap;
                }
            }

            // With no splits the text ends after the Total time row.
            return builder.ToString();
        }

        /**
         * <span class="locale-japanese">
         * タイム文字列の作成
         * </span>
         * <span class="locale-english">
         * Create time string
         * </span>
         */
        private string CreateTimeString(TimeSpan aTime)
        {
            // Total hours are written unpadded, folding days into hours, followed by minutes,
            // seconds and milliseconds. For example, 1 day, 2 h, 3 min and 4.005 s gives
            // "26:03'04.005", and 0 gives "0:00'00.000".
            return (aTime.Days * 24 + aTime.Hours).ToString() + aTime.ToString("\\:mm\\'ss\\.fff", CULTUREINFO_US);
        }

        /**
         * <span class="locale-japanese">
         * ストップウォッチ履歴の日時データを返します.
         * </span>
         * <span class="locale-english">
         * Return date time data of stopwatch log.
         * </span>
         */
        private DateTime StopwatchLogDateTime()
        {
            // Log timestamp shown in the navigation title.
            return mStopwatchLog.DateTime;
        }

        /**
         * <span class="locale-japanese">
         * フッター表示アニメーションの開始
         * </span>
         * <span class="locale-english">
         * Start showing animation of footer
         * </span>
         */
        private void ShowFooterAnimation(bool aAnimation)
        {
            // The animated path takes 200 ms. The immediate path snaps the footer to rest and
            // marks it visible without touching any running animation.
            if (aAnimation)
            {
                double finalYPos = 0;
                ShowFooterAnimation(mFooterControl, 200, finalYPos);
            }
            else
            {
                mFooterControl.TranslationY = 0;
                mFooterVisible = true;
            }
        }

        /**
         * <span class="locale-japanese">
         * フッター表示アニメーションの開始
         * </span>
         * <span class="locale-english">
         * Start showing animation of footer
         * </span>
         */
        private void ShowFooterAnimation(View aFooter, uint aAnimLength, double aFinalYPos)
        {
            // The flag is set when a show starts, so a second show during a show is ignored. A
            // show during a hide proceeds and reverses it.
            if (mFooterVisible)
            {
                return;
            }

            mFooterVisible = true;

            // A running footer animation, typically a hide, is stopped first, so two animations do
            // not both write TranslationY.
            if (mFooterAnimationName != null)
            {
                AbortAnimation(mFooterAnimationName);
            }

            // Starting offsets are captured once. The callback scales them by the animated value,
            // so the footer moves from where it is now back to zero offset.
            double startX = aFooter.TranslationX;
            double startY = aFooter.TranslationY;
            Action<double> callback = v =>
            {
                aFooter.TranslationX = v * startX;
                aFooter.TranslationY = v * startY;
            };

            Animation footerAnimation = new Animation();
            // The value range is given as 1.0 then 0, with an ease-out curve: fast at first,
            // slowing as the footer settles.
            CasioAnimUtils.AddAnimation(footerAnimation, callback, aAnimLength, 0.0, aAnimLength, 1.0, 0, Easing.CubicOut);

            // The stored name lets a later show or hide abort this animation. The completion
            // callback clears it, so a finished animation is never aborted.
            mFooterAnimationName = StartAnimation(footerAnimation, aAnimLength, null, () => { mFooterAnimationName = null; });
        }

        /**
         * <span class="locale-japanese">
         * フッター 非表示アニメーションの開始
         * </span>
         * <span class="locale-english">
         * Start hiding animation of footer
         * </span>
         */
        private void HideFooterAnimation(bool aAnimation)
        {
            // The hidden position moves the footer down by its own height. Since it is pinned to
            // the bottom edge, that places it entirely below the visible area.
            if (aAnimation)
            {
                double finalYPos = FOOTER_HEIGHT;
                HideFooterAnimation(mFooterControl, 200, finalYPos);
            }
            else
            {
                // Immediate hide: snaps off-screen and records the footer as not visible.
                mFooterControl.TranslationY = FOOTER_HEIGHT;
                mFooterVisible = false;
            }
        }

        /**
         * フッター 非表示アニメーションの開始
         */
        private void HideFooterAnimation(View aFooter, uint aAnimLength, double aFinalYPos)
        {
            // Mirrors the show guard. A hide while already hidden or hiding does nothing.
            if (!mFooterVisible)
            {
                return;
            }

            // Cleared before the animation runs, so a scroll up during the hide can start a show
            // straight away.
            mFooterVisible = false;

            if (mFooterAnimationName != null)
            {
                AbortAnimation(mFooterAnimationName);
            }

            // The callback places the footer at the animated fraction of the hidden offset. The
            // slide covers the full span from rest to hidden, not from the current offset.
            Action<double> callback = v =>
            {
                aFooter.TranslationY = v * aFinalYPos;
            };

            Animation footerAnimation = new Animation();
            // The range is 0.0 to 1.0 with an ease-in curve: slow at first, accelerating
            // off-screen.
            CasioAnimUtils.AddAnimation(footerAnimation, callback, aAnimLength, 0.0, aAnimLength, 0.0, 1.0, Easing.CubicIn);

            mFooterAnimationName = StartAnimation(footerAnimation, aAnimLength, null, () => { mFooterAnimationName = null; });
        }

        /**
         * <span class="locale-japanese">
         * アニメーションが上位の要因で中断した場合の処理
         * </span>
         * <span class="locale-english">
         * Process when animation is aborted due to factors above.
         * </span>
         */
        protected override void OnAnimationAborted(string name)
        {
            // The base handling runs first. Only the footer animation gets the extra handling
            // below.
            base.OnAnimationAborted(name);

            // Only the footer's own animation is handled. The footer is snapped to the end
            // position of its last requested state, 0 when visible or 44 when hidden, so an
            // interrupted slide never leaves it part-way.
            if (name == mFooterAnimationName)
            {
                mFooterControl.TranslationY = mFooterVisible ? 0 : FOOTER_HEIGHT;
            }
        }

        /**
         * <span class="locale-japanese">
         * フッターコントロールのクラスです.
         * </span>
         * <span class="locale-english">
         * Class of footer control.
         * </span>
         */
        private class FooterControl : AbsoluteLayout
        {
            /**
             * <span class="locale-japanese">
             * スプリットボタン
             * </span>
             * <span class="locale-english">
             * Split Button
             * </span>
             */
            public CasioCompoundControl SplitButton { get; set; }

            /**
             * <span class="locale-japanese">
             * すべてのデータボタン
             * </span>
             * <span class="locale-english">
             * AllDataButton
             * </span>
             */
            public CasioCompoundControl AllDataButton { get; set; }

            /**
             * <span class="locale-japanese">
             * CSV共有ボタン
             * </span>
             * <span class="locale-english">
             * ShareButton
             * </span>
             */
            public CasioCompoundControl CsvButton { get; set; }

            /// <summary>
            /// The two images are stacked inside SplitButton, and IsSplit keeps exactly one of them
            /// visible.
            /// </summary>
            private CasioImage mSplitOnImage;
            private CasioImage mSplitOffImage;

            /**
             * <span class="locale-japanese">
             * スプリット表示状態
             * </span>
             * <span class="locale-english">
             * Split status
             * </span>
             */
            private bool mIsSplit;
            /// <summary>
            /// Swapping the images inside the setter keeps the button's look tied to the stored
            /// value. The setter relies on the images created by the constructor.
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

            /**
             * <span class="locale-japanese">
             * コンストラクタです.
             * </span>
             * <span class="locale-english">
             * Constructor.
             * </span>
             * 
             * <param name="isDemoMode">
             * <span class="locale-japanese">デモモードかどうか</span>
             * <span class="locale-english">DemoMode or not</span>
             * </param>
             */
            public FooterControl(bool isDemoMode)
            {
                CasioTheme theme = App.Model.AppTheme();

                // Image for the on state, visible when IsSplit is true.
                mSplitOnImage = new CasioImage()
                {
                    Source = "qx_md1_sw_btn_spliton"
                };
                mSplitOffImage = new CasioImage()
                {
                    Source = "qx_md1_sw_btn_splitoff"
                };

                // Left button sized 50 x 22. LayoutContent reads these WidthRequest and
                // HeightRequest values to position it.
                SplitButton = new CasioCompoundControl()
                {
                    AutomationId = "ATButton_FooterLeft",
                    Children = { mSplitOnImage, mSplitOffImage },
                    WidthRequest = 50,
                    HeightRequest = 22,
                    ButtonClickDisablePeriod = 100,
                };
                // Buttons are added once here. LayoutContent only repositions them.
                Children.Add(SplitButton);

                // Centre button sized 62 x 10, holding a single image.
                AllDataButton = new CasioCompoundControl()
                {
                    AutomationId = "ATButton_FooterCenter",
                    Children =
                    {
                        new CasioImage()
                        {
                            Source = "qx_md1_sw_btn_alldata"
                        }
                    },
                    WidthRequest = 62,
                    HeightRequest = 10
                };
                Children.Add(AllDataButton);

                // Right button sized 20 x 27. In demo mode it shows the demo image and is created
                // disabled.
                CsvButton = new CasioCompoundControl()
                {
                    AutomationId = "ATButton_FooterRight",
                    Children =
                    {
                        new CasioImage()
                        {
                            Source = isDemoMode ? "qx_md1_sw_btn_csv_demo" : "qx_md1_sw_btn_csv"
                        }
                    },
                    WidthRequest = 20,
                    HeightRequest = 27,
                    IsEnabled = !isDemoMode
                };
                // Until LayoutContent runs, the three buttons have no bounds set.
                Children.Add(CsvButton);
            }

            /**
             * <span class="locale-japanese">
             * レイアウトの適用
             * </span>
             * <span class="locale-english">
             * Perform layout of footer
             * </span>
             */
            public void LayoutContent(double aWidth, double aHeight)
            {
                IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();
                // The split button sits 15 units from the left and is centred vertically. In the
                // 44-unit footer its top is (44 - 22) / 2 = 11.
                double xPos = 15;
                double yPos = (aHeight - SplitButton.HeightRequest) / 2;

                AbsoluteLayout.SetLayoutFlags(SplitButton, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(
                    SplitButton,
                    new Rectangle(
                        xPos,
                        yPos,
                        SplitButton.WidthRequest,
                        SplitButton.HeightRequest
                    )
                );

                // The all-data button is centred horizontally. For a width of 375, x = (375 - 62)
                // / 2 = 156.5 and y = (44 - 10) / 2 = 17.
                xPos = (aWidth - AllDataButton.WidthRequest) / 2;
                yPos = (aHeight - AllDataButton.HeightRequest) / 2;

                AbsoluteLayout.SetLayoutFlags(AllDataButton, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(
                    AllDataButton,
                    new Rectangle(
                        xPos,
                        yPos,
                        AllDataButton.WidthRequest,
                        AllDataButton.HeightRequest
                    )
                );

                // The CSV button is right-aligned with a 15-unit gap. For a width of 375, x = 375
                // - 20 - 15 = 340 and y = (44 - 27) / 2 = 8.5.
                xPos = aWidth - CsvButton.WidthRequest - 15;
                yPos = (aHeight - CsvButton.HeightRequest) / 2;

                AbsoluteLayout.SetLayoutFlags(CsvButton, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(
                    CsvButton,
                    new Rectangle(
                        xPos,
                        yPos,
                        CsvButton.WidthRequest,
                        CsvButton.HeightRequest
                    )
                );
            }
        }

        /**
         * <span class="locale-japanese">
         * ナビゲーションバーのタイトル部のFormsコントロールです.
         * </span>
         * <span class="locale-english">
         * Forms control for title part of navigation bar.
         * </span>
         */
        private class NavigationTitle : AbsoluteLayout
        {
            /**
             * <span class="locale-japanese">
             * ナビゲーションタイトルの余白（左）
             * </span>
             * <span class="locale-english">
             * Margin of navigation title (left)
             * </span>
             */
            internal const double TITLE_LEFT_MARGIN = 45;

            /**
             * <span class="locale-japanese">
             * ナビゲーションタイトルの余白（右）
             * </span>
             * <span class="locale-english">
             * Margin of navigation title (right)
             * </span>
             */
            internal const double TITLE_RIGHT_MARGIN = 45;

            /**
             * <span class="locale-japanese">
             * タイトル
             * </span>
             * <span class="locale-english">
             * Title
             * </span>
             */
            public string Title { get; set; }

            /**
             * <span class="locale-japanese">
             * ストップウォッチ計測の日付時刻
             * </span>
             * <span class="locale-english">
             * Date time of stopwatch log.
             * </span>
             */
            public DateTime DateTime { get; set; } = DateTime.Now;

            /// <summary>
            /// Top line of the title view. Long titles are shortened in the middle.
            /// </summary>
            CasioLabel mTitle;
            /// <summary>
            /// Date label, the left half of the second line.
            /// </summary>
            CasioLabel mDate;
            /// <summary>
            /// Time label, placed right after the date by UpdateContent.
            /// </summary>
            CasioLabel mTime;
            /// <summary>
            /// Holds date and time together, so the pair can be centred as one unit.
            /// </summary>
            AbsoluteLayout mDateTimeLayout;

            public NavigationTitle()
            {
                IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();
                CasioTheme theme = App.Model.AppTheme();

                // Middle truncation keeps both the start and the end of a long title readable.
                mTitle = new CasioLabel()
                {
                    AutomationId = "ATNavigationLabel_Title",
                    DesignFont = CasioLabel.TITLE,
                    FontSize = 16,
                    TextColor = Color.White,
                    Ellipsize = CasioLabel.CasioLabelTruncate.Middle
                };
                Children.Add(mTitle);
                // XProportional with x = 0.5 centres the title horizontally at the top of the
                // view.
                AbsoluteLayout.SetLayoutFlags(mTitle, AbsoluteLayoutFlags.XProportional);
                AbsoluteLayout.SetLayoutBounds(
                    mTitle,
                    new Rectangle(
                        0.5,
                        0,
                        AutoSize,
                        AutoSize)
                );

                // Child positions inside this layout are set later by UpdateContent, once the date
                // text and its width are known.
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

                Children.Add(mDateTimeLayout);
                // The date and time row starts 22 units down, below the title line, and is centred
                // horizontally as a group.
                double top = 22;
                AbsoluteLayout.SetLayoutFlags(mDateTimeLayout, AbsoluteLayoutFlags.XProportional);
                AbsoluteLayout.SetLayoutBounds(
                    mDateTimeLayout,
                    new Rectangle(
                        0.5,
                        top,
                        AutoSize,
                        AutoSize)
                );
            }

            /// <summary>
            /// Must run after Title or DateTime changes, since the labels are not bound to those
            /// properties.
            /// </summary>
            public void UpdateContent()
            {
                IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();

                mTitle.Text = Title;
                // With the en-US culture, "MMM" gives an English month abbreviation and "." is a
                // literal separator.
                mDate.Text = DateTime.ToString("MMM.dd.yyyy", CULTUREINFO_US);
                mTime.Text = DateTime.ToString("HH:mm:ss", CULTUREINFO_US);

                // The date text is measured after it has been set. The time then starts 10 units
                // to the right of the date's measured width.
                double measureDate = utils.GetMeasureText(mDate);
                AbsoluteLayout.SetLayoutFlags(mDate, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(
                    mDate,
                    new Rectangle(0, 0, AutoSize, AutoSize)
                );

                AbsoluteLayout.SetLayoutFlags(mTime, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(
                    mTime,
                    new Rectangle(
                        measureDate + 10,
                        0,
                        AutoSize,
                        AutoSize)
                );
            }
        }

        /**
         * <span class="locale-japanese">
         * 情報を表示するビュー
         * </span>
         * <span class="locale-english">
         * View for showing information
         * </span>
         */
        private class InfoView : AbsoluteLayout
        {
            /**
             * <span class="locale-japanese">
             * 距離
             * </span>
             * <span class="locale-english">
             * Distance
             * </span>
             */
            public double Distance { get; set; }

            /**
             * <span class="locale-japanese">
             * 距離単位
             * </span>
             * <span class="locale-english">
             * Unit of distance
             * </span>
             */
            public AppSettings.DistanceUnit DistanceUnit { get; set; }

            /**
             * <span class="locale-japanese">
             * ラップ
             * </span>
             * <span class="locale-english">
             * Lap
             * </span>
             */
            public int Lap { get; set; }

            /**
             * <span class="locale-japanese">
             * タイム
             * </span>
             * <span class="locale-english">
             * Time
             * </span>
             */
            public TimeSpan Time { get; set; } = new TimeSpan(0);

            /**
             * <span class="locale-japanese">
             * 説明テキストの文字色
             * </span>
             * <span class="locale-english">
             * Text color of title
             * </span>
             */
            private readonly Color TEXT_COLOR_TITLE = Color.FromRgb(123, 130, 142);

            /**
             * <span class="locale-japanese">
             * 数値テキストの文字色
             * </span>
             * <span class="locale-english">
             * Text color of value
             * </span>
             */
            private readonly Color TEXT_COLOR_VALUE = Color.White;

            /// <summary>
            /// "Total" caption, baseline-aligned with the time caption.
            /// </summary>
            CasioLabel mTotalLabel;
            /// <summary>
            /// Lap caption, followed by the lap number on the value baseline.
            /// </summary>
            CasioLabel mLapTitleLabel;
            CasioLabel mLapValueLabel;
            /// <summary>
            /// Time caption. Its top is at 16, and other captions align to its baseline.
            /// </summary>
            CasioLabel mTimeTitleLabel;
            CasioLabel mTimeValueLabel;
            /// <summary>
            /// Slash image separating the lap group from the time group.
            /// </summary>
            CasioImage mSeparatorImage;

            /// <summary>
            /// Size stored by LayoutContent. Only the height is used by UpdateContent, and it is 0
            /// until LayoutContent runs.
            /// </summary>
            private double mWidth;
            private double mHeight;

            public InfoView()
            {
                CasioTheme theme = App.Model.AppTheme();

                mTotalLabel = new CasioLabel()
                {
                    AutomationId = "ATLabel_InfoPanelTotal",
                    FontSize = 8,
                    DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
                    TextColor = TEXT_COLOR_TITLE,
                    Text = AppResources.total
                };

                Children.Add(mTotalLabel);

                mLapTitleLabel = new CasioLabel()
                {
                    AutomationId = "ATLabel_InfoPanelLapTitle",
                    FontSize = 9,
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    TextColor = TEXT_COLOR_VALUE,
                    Text = AppResources.lap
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

                mTimeTitleLabel = new CasioLabel()
                {
                    AutomationId = "ATLabel_InfoPanelTimeTitle",
                    FontSize = 8,
                    DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
                    TextColor = TEXT_COLOR_TITLE,
                    Text = AppResources.time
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

                // The image's fixed 12 x 19 size is used directly in the separator and time-column
                // position math.
                mSeparatorImage = new CasioImage()
                {
                    AutomationId = "ATImage_InfoPanelSeparator",
                    Source = "qx_md1_sw_slash",
                    WidthRequest = 12,
                    HeightRequest = 19
                };
                Children.Add(mSeparatorImage);
            }

            /**
             * <span class="locale-japanese">
             * レイアウトの適用
             * </span>
             * <span class="locale-english">
             * Perform layout of info view
             * </span>
             */
            public void LayoutContent(double aWidth, double aHeight)
            {
                // Stores the size, then lays out at once so positions reflect the current values.
                mWidth = aWidth;
                mHeight = aHeight;

                UpdateContent();
            }

            /**
             * <span class="locale-japanese">
             * コンテンツを更新する
             * </span>
             * <span class="locale-english">
             * Update content of InfoPanel
             * </span>
             */
            public void UpdateContent()
            {
                IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();

                double xPos;
                double yPos;

                // The panel is split into a 16-unit top margin, a caption band and an 8-unit
                // bottom. With the page's height of 47, the band is 23 and heightValue is 39, the
                // shared baseline of the lap and time values.
                double heightTitle = mHeight - 16 - 8; // 上マージン 16 下 8
                double heightValue = heightTitle + 16;

                // The lap count is written with the en-US culture and no grouping.
                mLapValueLabel.Text = Lap.ToString(CULTUREINFO_US);

                // Uses the shortened format, so the value width varies, for example "45.500"
                // against "1:02'03.400".
                mTimeValueLabel.Text = CreateTimeString(Time);


                // タイム タイトルが小さいのでそちらを
                double heightTimeTitleLabel = utils.GetHeight2(mTimeTitleLabel, -1);
                double descentTimeTitleLabel =
                    utils.GetFontMetricsDescent(mTimeTitleLabel.DesignFont, mTimeTitleLabel.FontSize);
                // Baseline of the time caption when its top sits at y = 16. The total caption is
                // then aligned to this baseline.
                double yPosTimeTitleLabel = 16.0 + heightTimeTitleLabel - descentTimeTitleLabel;

                // These widths are measured after the lap value text has been set, so the time
                // column moves right as the lap count gains digits.
                double widthTotalLabel = utils.GetMeasureText(mTotalLabel);
                double widthLapTitleLabel = utils.GetMeasureText(mLapTitleLabel);
                double widthLapValueLabel = utils.GetMeasureText(mLapValueLabel);
                // Lapの方が大きい場合であってもそちらに合わせて配置する
                double xPosTimeLabel = Math.Max(widthTotalLabel, widthLapTitleLabel + 4 + widthLapValueLabel) + 4;

                double heightTotalLabel = utils.GetHeight2(mTotalLabel, -1);
                double descentTotalLabel =
                    utils.GetFontMetricsDescent(mTotalLabel.DesignFont, mTotalLabel.FontSize);

                // Total
                xPos = 0;
                // Top = baseline - (height - descent), which puts the total caption's baseline on
                // the time caption's baseline.
                yPos = yPosTimeTitleLabel - heightTotalLabel + descentTotalLabel;
                AbsoluteLayout.SetLayoutFlags(mTotalLabel, AbsoluteLayoutFlags.None);
                SetLayoutBounds(mTotalLabel, new Rectangle(xPos, yPos, AutoSize, AutoSize));

                double heightLapTitleLabel = utils.GetHeight2(mLapTitleLabel, -1);
                double descentLapTitleLabel =
                    utils.GetFontMetricsDescent(mLapTitleLabel.DesignFont, mLapTitleLabel.FontSize);

                // Lap title
                yPos = heightValue - heightLapTitleLabel + descentLapTitleLabel;
                // The lap caption shares x = 0 with "Total" and sits on the value baseline below
                // it.
                AbsoluteLayout.SetLayoutFlags(mLapTitleLabel, AbsoluteLayoutFlags.None);
                SetLayoutBounds(mLapTitleLabel, new Rectangle(xPos, yPos, AutoSize, AutoSize));

                double heightLapValueLabel = utils.GetHeight2(mLapValueLabel, -1);
                double descentLapValueLabel =
                    utils.GetFontMetricsDescent(mLapValueLabel.DesignFont, mLapValueLabel.FontSize);

                // Lap value
                xPos = widthLapTitleLabel + 4;
                // The same baseline formula with the value font keeps the lap number level with
                // the lap caption despite the larger font.
                yPos = heightValue - heightLapValueLabel + descentLapValueLabel;
                AbsoluteLayout.SetLayoutFlags(mLapValueLabel, AbsoluteLayoutFlags.None);
                SetLayoutBounds(mLapValueLabel, new Rectangle(xPos, yPos, AutoSize, AutoSize));

                // 区切り文字
                xPos = xPosTimeLabel;
                // The separator is centred in the caption band: 16 + (23 - 19) / 2 = 18.
                yPos = 16 + (heightTitle - mSeparatorImage.HeightRequest) / 2; // 16(上マージン）
                AbsoluteLayout.SetLayoutFlags(mSeparatorImage, AbsoluteLayoutFlags.None);
                SetLayoutBounds(mSeparatorImage,
                    new Rectangle(xPos, yPos, mSeparatorImage.WidthRequest, mSeparatorImage.HeightRequest));

                // The time column begins after the separator plus 4 units, so 33 + 12 + 4 = 49 in
                // the example above.
                xPosTimeLabel += mSeparatorImage.WidthRequest + 4;

                double widthTimeTitleLabel = utils.GetMeasureText(mTimeTitleLabel);

                // Time 
                xPos = xPosTimeLabel;
                // This works out to exactly y = 16, the top edge used to derive
                // yPosTimeTitleLabel.
                yPos = yPosTimeTitleLabel - heightTimeTitleLabel + descentTimeTitleLabel;

                AbsoluteLayout.SetLayoutFlags(mTimeTitleLabel, AbsoluteLayoutFlags.None);
                SetLayoutBounds(mTimeTitleLabel, new Rectangle(xPos, yPos, AutoSize, AutoSize));

                double heightTimeValueLabel = utils.GetHeight2(mTimeValueLabel, -1);
                double descentTimeValueLabel =
                    utils.GetFontMetricsDescent(mTimeValueLabel.DesignFont, mTimeValueLabel.FontSize);

                xPos = xPosTimeLabel;
                // The time value sits on the shared value baseline, under the time caption.
                yPos = heightValue - heightTimeValueLabel + descentTimeValueLabel;

                AbsoluteLayout.SetLayoutFlags(mTimeValueLabel, AbsoluteLayoutFlags.None);
                SetLayoutBounds(mTimeValueLabel, new Rectangle(xPos, yPos, AutoSize, AutoSize));
            }


            /**
             * <span class="locale-japanese">
             * タイム文字列の作成
             * </span>
             * <span class="locale-english">
             * Create time string
             * </span>
             */
            internal static string CreateTimeString(TimeSpan aTime)
            {
                // Leading fields that are zero are dropped, using the largest non-zero unit.
                // Examples: 26 h 3 min 4.005 s gives "26:03'04.005", 1 h 2 min 3.4 s gives
                // "1:02'03.400", 2 min 5.25 s gives "02'05.250", and 45.5 s gives "45.500".
                string ret;
                if (aTime.Days > 0)
                {
                    // When there are days, they are folded into the hour count, because the
                    // format's "h" would show only the hours within the day.
                    ret = (aTime.Days * 24 + aTime.Hours).ToString() + aTime.ToString("\\:mm\\'ss\\.fff", CULTUREINFO_US);
                }
                else if (aTime.Hours > 0)
                {
                    ret = aTime.ToString("h\\:mm\\'ss\\.fff", CULTUREINFO_US);
                }
                else if (aTime.Minutes > 0)
                {
                    ret = aTime.ToString("mm\\'ss\\.fff", CULTUREINFO_US);
                }
                else
                {
                    // Below one minute only seconds and milliseconds remain, so zero gives
                    // "00.000".
                    ret = aTime.ToString("ss\\.fff", CULTUREINFO_US);
                }
                return ret;
            }

            /**
             * <span class="locale-japanese">
             * 距離の文字列を作成する
             * </span>
             * <span class="locale-english">
             * Create distance string
             * </span>
             */
            private string CreateDistanceString(double aDistance)
            {
                // "n3" adds group separators and exactly three decimals. With no provider it
                // follows the current culture, so 1234.5 gives "1,234.500" under en-US.
                return aDistance.ToString("n3");
            }
        }
    }
}
