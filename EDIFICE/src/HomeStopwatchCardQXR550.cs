/*
 * A home-screen card for the watch's stopwatch feature: it builds a split-time graph, "last data"
 * and "all data" buttons, a date label and a log-import button, and places them to the right of a
 * drawn watch body. Content comes from the stopwatch logs that AppSettings keeps under the current
 * watch's Identifier, and UpdateContents copies the final log into the graph and label. An import
 * shows a LoadingOverlay and then either starts a 2-second timer in demo mode or starts a
 * WatchDataManager transfer. The transfer's completion handler merges the received record into the
 * stored logs, and both paths finish by hiding the overlay and refreshing. mLogImportOverlay also
 * serves as the "import running" flag under lock(this), and mFadingInViews is shared between the
 * code that prepares fades and the code that ends them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using CASIO_UI_Kit;
using CASIO_Lib;
using CASIO_Lib.Native;
using EDIFICE.Resx;
using Point = Xamarin.Forms.Point;
using Size = Xamarin.Forms.Size;

namespace EDIFICE
{
    // カード表示部分の管理
    internal class HomeStopwatchCardQXR550 : CardItem
    {
        // --- 定数
        private const uint SWIPE_ANIM_DURATION = 600;
        private const uint PAGE_SHOW_ANIM_DURATION = 400;
        private const uint PAGE_HIDE_ANIM_DURATION = 300;

        // --- メンバー変数
        private HomePageQXR550 mHomePage = null;
        /// <summary>
        /// The watch is asked for again on every use instead of being cached, so log lookups always
        /// use the watch that is current at that moment.
        /// </summary>
        private IWatchProvider mWatchProvider = null;

        private CasioStopwatchGraphView mGraph = null;
        private CasioComboButton mLastDataButton = null;
        private CasioLabel mLastDataLabel = null;
        private CasioComboButton mAllDataButton = null;
        private CasioImageButton mLogImportButton = null;

        /// <summary>
        /// Non-null exactly while an import overlay is on screen; ImportLog, the completion
        /// handlers and OnLogImportCompleted all test it to decide whether an import is still
        /// running.
        /// </summary>
        private LoadingOverlay mLogImportOverlay = null;
        private ConnectionGuidanceDialog mGuidanceDialog = null;

        /// <summary>
        /// True only when the provider's current watch is a ConnectingWatch; ImportLog uses this to
        /// choose between a transfer and the connection guidance dialog.
        /// </summary>
        private bool IsConnected
        {
            get
            {
                return mWatchProvider.GetWatch() is ConnectingWatch;
            }
        }

        /// <summary>
        /// Each read fetches the list from AppSettings again, so it reflects imports made since the
        /// last read; callers treat the final element as the "last data".
        /// </summary>
        private List<AppSettings.StopwatchLog> StopwatchLogs {
            get {
                var appSettings = AppSettings.Instance;
                return appSettings.GetStopwatchLog(mWatchProvider.GetWatch().Identifier);
            }
        }

        /// <summary>
        /// Goes through StopwatchLogs, so every check re-reads the settings store.
        /// </summary>
        private bool HasLogData {
            get {
                return StopwatchLogs.Count > 0;
            }
        }

        /// <summary>
        /// Filled just before a fade-out starts; the animation callback sets the Opacity of every
        /// view in this list.
        /// </summary>
        private List<Xamarin.Forms.View> mFadingOutViews = new List<Xamarin.Forms.View>();
        /// <summary>
        /// Filled by PrepareFadeInViews and read by the fade-in callbacks;
        /// OnTransitionAnimationFinished clears it once the views are forced to full opacity.
        /// </summary>
        private List<Xamarin.Forms.View> mFadingInViews = new List<Xamarin.Forms.View>();

        /// <summary>
        /// Set once the card has finished appearing or a connected animation has been prepared; it
        /// selects the short or long connected fade, whether a page transition skips straight to
        /// the end of the fade, and whether analytics gets the extra screen info.
        /// </summary>
        private bool mIsConnectedAnimInitialized = false;
        /// <summary>
        /// Keeps the analytics screen state to one report per card instance.
        /// </summary>
        private bool mIsFirstTime = true;

        // コンストラクタ
        public HomeStopwatchCardQXR550(HomePageQXR550 homePage, IWatchProvider watchProvider)
        {
            mHomePage = homePage;
            mWatchProvider = watchProvider;
            TabTitle = AppResources.stopwatch;
            // Paired with the unsubscribe in DisposeItem; if that removal were dropped, the page
            // would keep this card alive and keep calling it after disposal.
            homePage.OnConnectionStateChanged += HomePage_OnConnectionStateChanged;

            SwipeAnimDuration = SWIPE_ANIM_DURATION;
            PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
            PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;

            // Must run before LayoutContents, because the layout looks up each of these views with
            // FindElement.
            InitContent();
        }

        // リソースの開放
        protected override void DisposeItem()
        {
            base.DisposeItem();

            // Any open guidance dialog is removed from the page's overlays before the card goes
            // away.
            CloseDialog();

            mHomePage.OnConnectionStateChanged -= HomePage_OnConnectionStateChanged;
        }

        // 接続切断に応じてダイアログを閉じる
        private void HomePage_OnConnectionStateChanged(bool isConnected)
        {
            // Any connection change closes the guidance dialog. On disconnect, the views waiting
            // to fade in are forced to full opacity so none is left partly transparent.
            CloseDialog();
            if (!isConnected) {
                OnTransitionAnimationFinished(true);
            }
        }

        // ダイアログのクローズ
        private void MGuidanceDialog_CloseButtonClicked(ConnectionGuidanceDialog sender)
        {
            CloseDialog();
        }

        private void CloseDialog()
        {
            // The null check lets callers invoke this at any time. The handler is detached before
            // hiding so the dialog no longer refers back to this card.
            if (mGuidanceDialog != null) {
                mGuidanceDialog.CloseButtonClicked -= MGuidanceDialog_CloseButtonClicked;
                mHomePage.Navigation.HideOverlay(mGuidanceDialog);
                mGuidanceDialog = null;
            }
        }

        // 各パーツの作成
        private void InitContent()
        {
            // グラフ
            mGraph = new CasioStopwatchGraphView(false);
            mGraph.AutomationId = "ATGraph";
            mGraph.DisplayType = CasioStopwatchGraphView.StopwatchGraphDisplayType.FastestLap;
            mGraph.WidthRequest = 190;
            mGraph.HeightRequest = 120;
            // Starts with an empty data set so the graph has valid input before any log exists.
            mGraph.Data = new CasioStopwatchGraphView.StopwatchGraphData() {
                TargetTime = 0,
                Distance = 0,
                SplitTimeList = new List<long>()
            };

            // Elements are added in this order: graph, last-data button, date label, all-data
            // button, import button. LayoutContentsImpl finds each one by its view.
            Elements.Add(new CardItemElement() {
                View = mGraph
            });

            // 最後のデータ
            Color activated = Color.FromHex("#3471ea");
            Color inactivated = Color.FromHex("#5e677a");
            CasioTheme theme = App.Model.AppTheme();

            mLastDataButton = new CasioComboButton(CasioComboButton.ButtonType.SideAlignedIconButton);
            mLastDataButton.Label.AutomationId = "ATButton_LastData";
            mLastDataButton.Label.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
            mLastDataButton.Label.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
            mLastDataButton.Label.Text = AppResources.last_data;
            mLastDataButton.Label.FontSize = 16;
            mLastDataButton.ActivatedTextColor = activated;
            mLastDataButton.InactivatedTextColor = inactivated;
            mLastDataButton.Icon.Source = "cmn_cell_disclosure_indicator";
            mLastDataButton.Clicked += MLastDataButton_Clicked;

            Elements.Add(new CardItemElement() {
                View = mLastDataButton
            });

            mLastDataLabel = new CasioLabel();
            mLastDataLabel.AutomationId = "ATLabel_LastData";
            mLastDataLabel.DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR;
            mLastDataLabel.FontSize = 10;
            mLastDataLabel.TextColor = Color.White;
            mLastDataLabel.HorizontalTextAlignment = TextAlignment.Start;

            Elements.Add(new CardItemElement() {
                View = mLastDataLabel
            });

            // すべてのデータ
            mAllDataButton = new CasioComboButton(CasioComboButton.ButtonType.SideAlignedIconButton);
            mAllDataButton.Label.AutomationId = "ATButton_AllData";
            mAllDataButton.Label.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
            mAllDataButton.Label.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
            mAllDataButton.Label.Text = AppResources.all_data;
            mAllDataButton.Label.FontSize = 16;
            mAllDataButton.ActivatedTextColor = activated;
            mAllDataButton.InactivatedTextColor = inactivated;
            mAllDataButton.Icon.Source = "cmn_cell_disclosure_indicator";
            mAllDataButton.Clicked += MAllDataButton_Clicked;
            // The all-data button is always active. The last-data button's IsActive is set later
            // by UpdateContents from HasLogData.
            mAllDataButton.IsActive = true;

            Elements.Add(new CardItemElement() {
                View = mAllDataButton
            });

            // ログデータの転送
            mLogImportButton = new CasioImageButton();
            mLogImportButton.AutomationId = "ATButton_LogImport";
            mLogImportButton.Source = "qx_md1_btn_logimport";
            mLogImportButton.Clicked += MLogImportButton_Clicked;

            Elements.Add(new CardItemElement() {
                View = mLogImportButton
            });
        }

        public override void LayoutContents(double parentWidth, double parentHeight)
        {
            base.LayoutContents(parentWidth, parentHeight);
            // Base layout runs first, then this card's own positioning.
            LayoutContentsImpl(parentWidth, parentHeight);
        }

        // 各パーツの配置
        private void LayoutContentsImpl(double parentWidth, double parentHeight)
        {
            double watchBodyWidth = CardNavigation.WatchView.BODY_WIDTH;
            double watchBodyHeight = CardNavigation.WatchView.BODY_HEIGHT;

            // Centres the watch body at 15% of the card width; for example, width 400 puts its
            // centre at x = 60.
            double watchBodyX = parentWidth * 0.15 - watchBodyWidth / 2;
            double statusBarHeight = CasioViewConstants.STATUS_BAR_HEIGHT;
            // Centres the body vertically in the space below the status bar.
            double watchBodyY = statusBarHeight + ( parentHeight - statusBarHeight - watchBodyHeight ) / 2;

            WatchBounds = new Rectangle(watchBodyX, watchBodyY, watchBodyWidth, watchBodyHeight);

            // 最後のデータ
            double xBase = parentWidth - 15 - 111;
            // Total column height is the two font sizes plus the fixed gaps 8+18+16+20+25.5+0+6 =
            // 93.5. The column is then centred on the watch body's centre.
            double contentsHeight = mLastDataButton.FontSize + 8 + mLastDataLabel.FontSize + 18 + 16 + 20 + 25.5 + 0 + 6;
            double itemsTop = WatchBounds.Center.Y - contentsHeight / 2;

            // The graph is pinned to the right edge, 190×120, with its bottom 98 (195−97) above
            // the watch centre.
            Rectangle graphBounds = new Rectangle(parentWidth - 190, WatchBounds.Center.Y - (195 - 97) - 120, 190, 120);
            FindElement(mGraph).Bounds = graphBounds;

            Rectangle lastDataBounds = new Rectangle(xBase, itemsTop, 111, mLastDataButton.FontSize + 10);
            FindElement(mLastDataButton).Bounds = lastDataBounds;

            // The label's top sits 2 above the button's bottom (−5+8−5), slightly overlapping the
            // button's 10 of padding.
            Rectangle dateLabelBounds = new Rectangle(xBase, lastDataBounds.Bottom - 5 + 8 - 5, 111, mLastDataLabel.FontSize);
            FindElement(mLastDataLabel).Bounds = dateLabelBounds;

            // The all-data button's top is 13 below the label's bottom (18−5).
            Rectangle allDataButtonBounds = new Rectangle(xBase, dateLabelBounds.Bottom + 18 - 5, 111, mAllDataButton.FontSize + 10);
            FindElement(mAllDataButton).Bounds = allDataButtonBounds;

            // ログデータの転送
            Rectangle logImportBounds = new Rectangle(xBase, allDataButtonBounds.Bottom - 5 + 20, 111 + 1, 25.5);
            FindElement(mLogImportButton).Bounds = logImportBounds;
        }

        // 表示更新
        public override void OnAppearingStarted(bool isPageTransition = false)
        {
            base.OnAppearingStarted(isPageTransition);

            // If an import overlay is still up when the card reappears, it is torn down so the
            // user isn't left behind a loading screen whose completion handler was detached on
            // disappearing.
            lock (this) {
                if (mLogImportOverlay != null) {
                    OnLogImportCompleted();
                }
            }

            // On a page transition the watch drawing switches to the stopwatch menu. After the
            // first appearance, the fade-in is skipped by forcing the views straight to full
            // opacity.
            if (isPageTransition) {
                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_StopWatchTop);
                if (mIsConnectedAnimInitialized) {
                    PrepareFadeInViews();
                    OnTransitionAnimationFinished(true);
                }
            }

            // When not connected, the drawn watch shows a low battery level.
            if (!App.Model.IsConnected) {
                CardNavigation.WatchView.AdjustBatteryLevel(WatchConstants.BatteryLevel.Low);
            }

            UpdateContents();

            // 接続方法がSettingの場合以外
            if (mIsFirstTime && App.Model.LastKindOfConnection != KindOfConnection.Demo) {
                var analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
                Dictionary<string, string> screenInfo = null;
                // The two empty-valued entries are sent only before the connected animation has
                // been initialised.
                if (!mIsConnectedAnimInitialized) {
                    screenInfo = new Dictionary<string, string>();
                    screenInfo.Add("stopwatch_mode", "");
                    screenInfo.Add("speedmeter", "");
                }
                analytics.TrackState(AdobeAnalytics.AdobeTrackState.stopWatch, screenInfo);
                mIsFirstTime = false;
            }
        }

        // 表示完了時のウォークスルー表示
        public override void OnAppearingFinished()
        {
            base.OnAppearingFinished();

            // Later connected animations will use the shorter PAGE_SHOW_ANIM_DURATION.
            mIsConnectedAnimInitialized = true;
            mHomePage.ShowWalkthroughPage(this);
        }

        // カード切り替え開始
        public override void OnDisappearingStarted(bool isPageTransition = false)
        {
            base.OnDisappearingStarted(isPageTransition);

            CloseDialog();

            // Detaching here means a transfer that ends after leaving the card never runs the
            // handler; the overlay left behind is then cleared by OnAppearingStarted.
            var manager = WatchDataManager.Instance;
            manager.OnWatchDataTransmitCompleted -= Manager_OnWatchDataTransmitCompleted;
        }

        // 表示更新
        private void UpdateContents()
        {
            IWatch watch = mWatchProvider.GetWatch();

            // With no watch, nothing is changed and the views keep their previous content.
            if (watch != null) {
                mLastDataButton.IsActive = HasLogData;
                if (HasLogData) {
                    List<AppSettings.StopwatchLog> logs = StopwatchLogs;
                    // The final log in the list supplies the date text and the graph data.
                    AppSettings.StopwatchLog lastLog = logs[logs.Count - 1];
                    mLastDataLabel.Text = lastLog.DateDescription;
                    mLastDataButton.Opacity = 1;
                    mLastDataLabel.Opacity = 1;

                    List<long> timeList = new List<long>();
                    foreach(TimeSpan time in lastLog.SplitTimeList)
                    {
                        // Converts each split to whole milliseconds by flooring; 1234.9 ms becomes
                        // 1234.
                        timeList.Add((long)Math.Floor(time.TotalMilliseconds));
                    }

                    mGraph.Data = new CasioStopwatchGraphView.StopwatchGraphData() {
                        TargetTime = (long)Math.Floor(lastLog.TargetTime.TotalMilliseconds),
                        Distance = (long)Math.Floor(lastLog.Distance),
                        SplitTimeList = timeList
                    };
                } else {
                    // Without logs the last-data views are hidden through opacity only, so they
                    // keep their layout slots, and the graph is reset to empty data.
                    mLastDataButton.Opacity = 0;
                    mLastDataLabel.Opacity = 0;
                    mGraph.Data = new CasioStopwatchGraphView.StopwatchGraphData() {
                        TargetTime = 0,
                        Distance = 0,
                        SplitTimeList = new List<long>()
                    };
                }
            }
        }

        private void PrepareFadeInViews()
        {
            mFadingInViews.Clear();
            mFadingInViews.Add(mGraph);
            // Last-data views join the fade only when logs exist, so hidden ones stay at opacity 0
            // instead of being faded in.
            if (HasLogData) {
                mFadingInViews.Add(mLastDataButton);
                mFadingInViews.Add(mLastDataLabel);
            }
            mFadingInViews.Add(mAllDataButton);
            mFadingInViews.Add(mLogImportButton);
        }

        // カード切り替えアニメーション初期化
        public override void InitTransitionAnimations(bool willAppear, bool aAnimate)
        {
            base.InitTransitionAnimations(willAppear, aAnimate);

            double touchOpacity = IsConnected ? 1 : 0.5;

            if (willAppear) {
                // 表示開始側のカード側
                double duration = SwipeAnimDuration;
                CardNavigation.WatchView.Prepare4Transition(WatchView.WatchMode.CasioMenu_StopWatchTop);
                // The watch drawing's menu fades to the stopwatch mode over the same 0 to
                // 400/duration span as the card views.
                CardAnimation cardAnimation = new CardAnimation(0, 400 / duration, (o) => {
                    CardNavigation.WatchView.FadeCasioMenuMode(WatchView.WatchMode.CasioMenu_StopWatchTop, o);
                });
                AddPageCardAnimation(cardAnimation);

                // Must run before the next animation is created, since its callback iterates
                // mFadingInViews.
                PrepareFadeInViews();

                cardAnimation = new CardAnimation(0, 400 / duration, (o) => {
                    foreach (Xamarin.Forms.View view in mFadingInViews) {
                        view.Opacity = o;
                    }
                });
                AddPageCardAnimation(cardAnimation);
            }
            else {
                // Rebuilt on each transition with the same membership rule as PrepareFadeInViews.
                mFadingOutViews.Clear();
                mFadingOutViews.Add(mGraph);
                if (HasLogData) {
                    mFadingOutViews.Add(mLastDataButton);
                    mFadingOutViews.Add(mLastDataLabel);
                }
                mFadingOutViews.Add(mAllDataButton);
                mFadingOutViews.Add(mLogImportButton);

                // 他カードを閉じるアニメーション
                CardAnimation cardAnimation = new CardAnimation(0, 1, (o) => {
                    foreach (Xamarin.Forms.View view in mFadingOutViews) {
                        view.Opacity = o;
                    }
                }, 1, 0);

                AddPageCardAnimation(cardAnimation);
            }
        }

        public override void OnTransitionAnimationFinished(bool willAppear)
        {
            base.OnTransitionAnimationFinished(willAppear);

            // The end of a fade-in forces every listed view to full opacity, in case the animation
            // stopped short, and empties the list.
            if (willAppear) {
                double touchOpacity = IsConnected ? 1 : 0.5;
                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_StopWatchTop);
                foreach (Xamarin.Forms.View view in mFadingInViews) {
                    view.Opacity = 1;
                }
                mFadingInViews.Clear();
            }
        }

        /// <summary>
        /// The first connected fade runs 1200; after initialisation it uses the 400 page-show
        /// duration.
        /// </summary>
        internal uint ConnectedAnimDuration
        {
            get {
                if (mIsConnectedAnimInitialized) {
                    return PAGE_SHOW_ANIM_DURATION;
                } else {
                    return 1200;
                }
            }
        }

        // 時計接続アニメーションの準備
        internal void PrepareConnectedAnimation(Animation animations, uint duration)
        {
            // Views are first set to 0 so the fade starts from invisible.
            PrepareFadeInViews();
            foreach (Xamarin.Forms.View view in mFadingInViews) {
                view.Opacity = 0;
            }

            // Casting to double avoids integer division. With duration 1200, the first run spans
            // 1200/1200 = 1.0 of the animation and later runs span 400/1200 ≈ 0.333.
            animations.Add(0, (double)ConnectedAnimDuration / duration, new Animation((o) => {
                foreach (Xamarin.Forms.View view in mFadingInViews) {
                    view.Opacity = o;
                }
            }));

            mIsConnectedAnimInitialized = true;
        }

        // 時計接続アニメーション完了
        internal void OnConnectedAnimationCompleted()
        {
            // Restores full opacity after the connected animation without clearing mFadingInViews.
            foreach (Xamarin.Forms.View view in mFadingInViews) {
                view.Opacity = 1;
            }
        }

        // 直近のデータボタンのタップ
        private void MLastDataButton_Clicked(object sender, EventArgs e)
        {
            var analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            analytics.ActionLastData();

            // With no logs the tap only records analytics and does nothing else.
            if (HasLogData) {
                List<AppSettings.StopwatchLog> logs = StopwatchLogs;
                AppSettings.StopwatchLog lastLog = logs[logs.Count - 1];
                var page = StopwatchPage.Create(mHomePage.Watch, lastLog);
                mHomePage.Navigation.Push(page, AppModel.CreateBackgroundView(true), true, null, null, false);
            }
            
        }

        // すべてのデータの詳細表示ボタンのタップ
        private void MAllDataButton_Clicked(object sender, EventArgs e)
        {
            var analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            analytics.ActionAllData();

            StopwatchLogListPage page = new StopwatchLogListPage(mWatchProvider.GetWatch());
            // The log list page is pushed through the card navigation's owner page.
            CardNavigation.Owner.Navigation.Push(page, AppModel.CreateBackgroundView(true), true, null, null, false);
        }

        //ログのインポートボタンのタップ
        private void MLogImportButton_Clicked(object sender, EventArgs e)
        {
            var analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            analytics.ActionLogImport();
            ImportLog();
        }

        //ログのインポート
        private void ImportLog(){
            // The lock and the null check make a repeated tap during an import do nothing.
            lock(this){
                if(mLogImportOverlay == null){
                    if(IsConnected)
                    {
                        mLogImportOverlay = new LoadingOverlay();
                        mHomePage.Navigation.ShowOverlay(mLogImportOverlay);

                        // Demo mode skips the transfer entirely and completes through a single
                        // 2-second timer tick.
                        if (App.Model.IsDemoMode) {
                            Device.StartTimer(TimeSpan.FromMilliseconds(2000), OnWatchDataTransmitCompletedForDemo);
                            return;
                        }

                        ConnectingWatch watch = mWatchProvider.GetWatch() as ConnectingWatch;
                        var manager = WatchDataManager.Instance;
                        // The handler is attached before the transfer starts, so a completion
                        // raised during StartWatchDataTransmit is still handled.
                        manager.OnWatchDataTransmitCompleted += Manager_OnWatchDataTransmitCompleted;
                        manager.StartWatchDataTransmit(watch.Identifier, WatchData.StopWatch);
                    }
                    else
                    {
                        // When not connected, any open guidance dialog is replaced by a fresh one.
                        CloseDialog();
                        mGuidanceDialog = new ConnectionGuidanceDialogQXR550();
                        mGuidanceDialog.CloseButtonClicked += MGuidanceDialog_CloseButtonClicked;
                        mHomePage.Navigation.ShowOverlay(mGuidanceDialog);
                    }   
                }
            }
            
        }

        // ログのインポート完了
        private void Manager_OnWatchDataTransmitCompleted(object sender, OnWatchDataTransmitCompletedEventArgs e)
        {
            var manager = WatchDataManager.Instance;
            // Detached first so each import's result is processed only once.
            manager.OnWatchDataTransmitCompleted -= Manager_OnWatchDataTransmitCompleted;

            lock (this) {
                // If the overlay was already cleared (for example, the card reappeared), the
                // result is discarded.
                if (mLogImportOverlay == null) {
                    // mLogImportOverlayが消えていたら中断
                    return;
                }
            }

            if (e.Success) {
                // Only the first record of the received data is imported.
                var splitData = new WatchDataForLapSingleRecord(e.Value);
                if (splitData.ValidData) {
                    var splitList = splitData.RecordList;
                    if (splitList.Count > 0) {
                        WatchDataForSplit.Record splitRecord = splitList[0];

                        string strIdentifier = mWatchProvider.GetWatch().Identifier;
                        AppSettings appSettings = AppSettings.Instance;

                        // The watch's total time is the sum of lap times; laps of 30000 and 31000
                        // give 61000.
                        long watchTotalTime = splitRecord.SplitList.Sum((sle) => { return sle.LapTimeInMills; });
                        List<AppSettings.StopwatchLog> logs = appSettings.GetStopwatchLog(strIdentifier);
                        // An existing log is matched only by exact equality of its DateTime with
                        // the record's start date.
                        AppSettings.StopwatchLog log = logs.FirstOrDefault((element) => { return element.DateTime == splitRecord.StartDate; });
                        long id = 0;
                        bool noNewData = false;
                        bool duplicateData = false;
                        if (log != null) {
                            // The comparison uses the last stored split. If it is 61000 and the
                            // watch total is 61000, nothing is new; a total of 90000 reuses that
                            // log's identifier and overwrites it.
                            long lastLogTime = log.SplitTimeList.Count == 0 ? 0 : (long)log.SplitTimeList.Last().TotalMilliseconds;
                            if ((watchTotalTime) <= lastLogTime) {
                                noNewData = true;
                            }
                            else {
                                id = log.LogIdentifier;
                                duplicateData = true;
                            }
                        }

                        if (noNewData) {
                            mLogImportOverlay.CompletionMessage = AppResources.there_is_no_new_data;
                        } else {
                            logs = new List<AppSettings.StopwatchLog>();
                            if (!duplicateData) {
                                // A log that didn't exist before is created under the record's
                                // start date and then read back by its new id.
                                id = appSettings.AddStopwatchLog(strIdentifier, splitRecord.StartDate);
                                logs = appSettings.GetStopwatchLog(strIdentifier, id);
                            } else {
                                logs.Add(log);
                            }

                            // Fields are written only when exactly one log is in hand.
                            if (logs.Count == 1) {
                                AppSettings.StopwatchLog addedLog = logs.First();
                                // Distance, unit and target time come from the watch's current
                                // settings, not from the received data.
                                addedLog.Distance = appSettings.GetDistance(strIdentifier);
                                addedLog.DistanceUnit = appSettings.GetDistanceUnit(strIdentifier);
                                addedLog.TargetTime = appSettings.GetTargetTime(strIdentifier);
                                addedLog.Title = addedLog.DateDescription;
                                // The stored splits are replaced wholesale by the watch's split
                                // times, converted from milliseconds.
                                addedLog.SplitTimeList.Clear();

                                foreach (WatchDataForSplit.Record.Split split in splitRecord.SplitList) {
                                    TimeSpan time = TimeSpan.FromMilliseconds(split.SplitTimeInMills);
                                    addedLog.SplitTimeList.Add(time);
                                }

                                appSettings.UpdateStopWatchLog(addedLog);
                            }
                            mLogImportOverlay.CompletionMessage = AppResources.data_imported;
                        }
                    }
                    else {
                        mLogImportOverlay.CompletionMessage = AppResources.no_data;
                    }
                }
                else {
                    mLogImportOverlay.CompletionMessage = AppResources.no_data;
                }
            }
            else {
                mLogImportOverlay.CompletionMessage = AppResources.data_transfer_failed;
            }

            // UpdateContents and OnLogImportCompleted run only after the overlay has finished
            // hiding.
            mLogImportOverlay.RequestHide(() => {
                UpdateContents();
                OnLogImportCompleted();
            });
        }

        //デモモード時のログのインポート完了
        private bool OnWatchDataTransmitCompletedForDemo()
        {
            // Takes the same lock as ImportLog; if the overlay is already gone, the tick does
            // nothing.
            lock (this) {
                if (mLogImportOverlay != null) {
                    mLogImportOverlay.CompletionMessage = AppResources.done;
                    mLogImportOverlay.RequestHide(() => {
                        UpdateContents();
                        OnLogImportCompleted();
                    });
                }
            }
            // Returning false stops the timer after this single tick.
            return false;
        }

        private void OnLogImportCompleted()
        {
            // The null check lets this run from several paths. Detaching the handler here also
            // covers a transfer that never reported completion.
            if (mLogImportOverlay != null) {
                var manager = WatchDataManager.Instance;
                manager.OnWatchDataTransmitCompleted -= Manager_OnWatchDataTransmitCompleted;
                mHomePage.Navigation.HideOverlay(mLogImportOverlay);
                mLogImportOverlay = null;
            }
        }
    }
}
