/*
 * Shows the newest stored stopwatch log for the current watch as a graph and a date label, with
 * buttons that open that log, open the full log list, or import a log from the watch. The card
 * framework drives it through the lifecycle overrides for layout, appearing, disappearing and
 * transition animations, and the buttons drive it through their click handlers. An import runs
 * through WatchDataManager, whose completion handler writes the result into AppSettings and then
 * calls UpdateContents to redraw the card from the stored logs. mLogImportOverlay doubles as the
 * "import in progress" flag: it is read and set under lock(this), and only OnLogImportCompleted
 * clears it. Each fade animation first fills mFadingInViews through PrepareFadeInViews, and the
 * finishing callbacks set those views back to full opacity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CASIO_Lib;
using CASIO_Lib.Native;
using CASIO_UI_Kit;

using AdobeAnalytics;
using CasioEventLogger;
using Realms;
using Xamarin.Forms;


namespace EDIFICE
{
    internal class HomeStopwatchCardQXMD5 : CardItem
    {
        /// <summary>
        /// Durations in milliseconds handed to the base card's animation properties;
        /// PAGE_SHOW_ANIM_DURATION also sets what fraction of the swipe the fade-ins take up.
        /// </summary>
        private const uint SWIPE_ANIM_DURATION = 600;
        private const uint PAGE_SHOW_ANIM_DURATION = 400;
        private const uint PAGE_HIDE_ANIM_DURATION = 300;

        /// <summary>
        /// Holds the HomePage passed to the constructor; DisposeItem and MLastDataButton_Clicked
        /// cast it back to HomePage.
        /// </summary>
        private GshockAppPage mOwner;
        private IWatchProvider mWatchProvider;

        private CASIO_UI_Kit.CasioStopwatchGraphView mGraph;
        private CasioComboButton mLastDataButton;
        private CASIO_UI_Kit.CasioLabel mLastDataLabel;
        private CasioComboButton mAllDataButton;
        private CASIO_UI_Kit.CasioImageButton mLogImportButton;
        private LoadingOverlay mLogImportOverlay;
        private ConnectionGuidanceDialog mGuidanceDialog;
        /// <summary>
        /// Becomes true after the first OnAppearingFinished or the first PrepareConnectedAnimation.
        /// It picks the short or long connected-animation duration, decides whether a page
        /// transition re-runs the fade, and decides whether the analytics call sends page values.
        /// </summary>
        private bool mIsConnectedAnimInitialized;

        /// <summary>
        /// Counts as connected only when the provider returns a ConnectingWatch; any other watch
        /// type, or null, counts as disconnected.
        /// </summary>
        private bool IsConnected
        {
            get
            {
                return (mWatchProvider.GetWatch() is ConnectingWatch);
            }
        }

        /// <summary>
        /// Reads from AppSettings again on every access, keyed by the current watch's Identifier,
        /// so the provider must return a non-null watch here.
        /// </summary>
        private List<AppSettings.StopwatchLog> StopwatchLogs
        {
            get
            {
                var lAppSettings = AppSettings.Instance;
                return lAppSettings.GetStopwatchLog(mWatchProvider.GetWatch().Identifier);
            }
        }
        private bool HasLogData
        {
            get
            {
                // Each read runs a fresh StopwatchLogs query, so the result follows imports
                // without any cached state.
                return StopwatchLogs.Count > 0;
            }
        }
        /// <summary>
        /// Views that the disappear animation fades from 1 to 0; it rebuilds the list each time.
        /// </summary>
        private List<View> mFadingOutViews = new List<View>();
        /// <summary>
        /// Views that the appear and connected animations fade from 0 to 1;
        /// OnTransitionAnimationFinished empties it.
        /// </summary>
        private List<View> mFadingInViews = new List<View>();
        /// <summary>
        /// Limits the analytics page-state call to the first qualifying appearance of this card
        /// instance.
        /// </summary>
        private bool mIsFirstTime = true;

        
        public HomeStopwatchCardQXMD5(HomePage homePage, IWatchProvider watchProvider)
        {
            mOwner = homePage;
            mWatchProvider = watchProvider;
            TabTitle = EDIFICE.Resx.AppResources.stopwatch;
            // Subscribed here and removed in DisposeItem, so the home page stops calling into a
            // disposed card.
            homePage.OnConnectionStateChanged += HomePage_OnConnectionStateChanged;
            SwipeAnimDuration = SWIPE_ANIM_DURATION;
            PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
            PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;
            InitContent();
        }

        /// <summary>
        /// Closes any guidance dialog, then detaches the connection handler that the constructor
        /// attached.
        /// </summary>
        protected override void DisposeItem()
        {
            base.DisposeItem();
            CloseDialog();
            var lHomePage = mOwner as HomePage;
            lHomePage.OnConnectionStateChanged -= this.HomePage_OnConnectionStateChanged;
        }

        /// <summary>
        /// Any change in connection state dismisses the guidance dialog. On disconnect, the
        /// appear-finished path also forces any views in the middle of a fade to full opacity.
        /// </summary>
        private void HomePage_OnConnectionStateChanged(bool isConnected)
        {
            CloseDialog();
            if (!isConnected)
            {
                OnTransitionAnimationFinished(true);
            }
        }

        private void MGuidanceDialog_CloseButtonClicked(ConnectionGuidanceDialog sender)
        {
            CloseDialog();
        }
        /// <summary>
        /// Does nothing when no dialog is open, so callers may call it freely. The handler is
        /// detached before the overlay is hidden so a later close click cannot reach this card.
        /// </summary>
        private void CloseDialog()
        {
            if (mGuidanceDialog != null)
            {
                mGuidanceDialog.CloseButtonClicked -= MGuidanceDialog_CloseButtonClicked;
                mOwner.Navigation.HideOverlay(mGuidanceDialog);
                mGuidanceDialog = null;
            }
        }

        /// <summary>
        /// Adds elements in the order graph, last-data button, last-data label, all-data button,
        /// import button; LayoutContentsImpl finds each one again by view. The all-data button is
        /// always active, while UpdateContents sets the last-data button's state.
        /// </summary>
        private void InitContent()
        {
            this.mGraph = new CasioStopwatchGraphView(false)
            {
                AutomationId = "ATGraph",
             DisplayType = CasioStopwatchGraphView.StopwatchGraphDisplayType.FastestLap,
             WidthRequest = 190.0,
             HeightRequest = 120.0
};
            // An empty data set gives the graph something valid to draw before UpdateContents
            // first runs.
            this.mGraph.Data = new CasioStopwatchGraphView.StopwatchGraphData
            {
                TargetTime = 0L,
                Distance = 0L,
                SplitTimeList = new List<long>()
            };
            Elements.Add(new CardItemElement { View = mGraph });
            var hexColor = Color.FromHex("#3471ea");
            var textColor = Color.FromHex("#5e677a");
            var theme = App.Model.AppTheme();

            mLastDataButton = new CasioComboButton(CasioComboButton.ButtonType.SideAlignedIconButton);
            mLastDataButton.Label.AutomationId = "ATButton_LastData";
            mLastDataButton.Label.DesignFont = CASIO_UI_Kit.CasioLabel.HELVETICA_NEUE_BOLD;
            mLastDataButton.Label.FontAttributes = Xamarin.Forms.FontAttributes.Bold | Xamarin.Forms.FontAttributes.Italic;
            mLastDataButton.Label.Text = EDIFICE.Resx.AppResources.last_data;
            mLastDataButton.Label.FontSize = 16;
            mLastDataButton.ActivatedTextColor = hexColor;
            mLastDataButton.InactivatedTextColor = textColor;
            mLastDataButton.Icon.Source = "cmn_cell_disclosure_indicator";
            mLastDataButton.Clicked += MLastDataButton_Clicked;
            Elements.Add(new CardItemElement { View = mLastDataButton });
            mLastDataLabel = new CasioLabel { AutomationId = "ATLabel_LastData", DesignFont = CASIO_UI_Kit.CasioLabel.HELVETICA_NEUE_REGULAR, FontSize = 10, TextColor = Color.White, HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start };
            Elements.Add(new CardItemElement { View = mLastDataLabel });
            mAllDataButton = new CasioComboButton(CasioComboButton.ButtonType.SideAlignedIconButton);
            mAllDataButton.Label.AutomationId = "ATButton_AllData";
            mAllDataButton.Label.DesignFont = CASIO_UI_Kit.CasioLabel.HELVETICA_NEUE_BOLD;
            mAllDataButton.Label.FontAttributes = Xamarin.Forms.FontAttributes.Bold | Xamarin.Forms.FontAttributes.Italic;
            mAllDataButton.Label.Text = EDIFICE.Resx.AppResources.all_data;
            mAllDataButton.Label.FontSize = 16;
            mAllDataButton.ActivatedTextColor = hexColor;
            mAllDataButton.InactivatedTextColor = textColor;
            mAllDataButton.Icon.Source = "cmn_cell_disclosure_indicator";
            mAllDataButton.Clicked += MAllDataButton_Clicked;
            mAllDataButton.IsActive = true;
            Elements.Add(new CardItemElement { View = mAllDataButton });
            mLogImportButton = new CASIO_UI_Kit.CasioImageButton { AutomationId = "ATButton_LogImport", Source = "qx_md1_btn_logimport" };
            mLogImportButton.Clicked += MLogImportButton_Clicked;
            Elements.Add(new CardItemElement { View = mLogImportButton });
        }

        public override void LayoutContents(double parentWidth, double parentHeight)
        {
            base.LayoutContents(parentWidth, parentHeight);
            LayoutContentsImpl(parentWidth, parentHeight);
        }

        /// <summary>
        /// Places the watch centred at 15% of the width and centred vertically in the space below
        /// the status bar. The button column is 111 wide and sits 15 from the right edge, so groupX
        /// = parentWidth − 126, for example 249 when the width is 375.
        /// </summary>
        private void LayoutContentsImpl(double parentWidth, double parentHeight)
        {
            double watchWidth = CardNavigation.WatchView.BODY_WIDTH;
            double watchHeight = CardNavigation.WatchView.BODY_HEIGHT;
            double watchX = parentWidth * 0.15 - watchWidth / 2.0;
            double availableHeight = parentHeight - CasioViewConstants.STATUS_BAR_HEIGHT;
            double watchY = CasioViewConstants.STATUS_BAR_HEIGHT + (availableHeight - watchHeight) / 2.0;
            WatchBounds = new Rectangle(watchX, watchY, watchWidth, watchHeight);

            double groupX = parentWidth - 15 - 111.0;
            // Sums the heights and gaps of the column. With a button FontSize of 16 and the
            // label's 10 this gives 16+8+10+18+16+20+25.5+0+6 = 119.5, so groupY sits 59.75 above
            // the watch's centre line.
            double lElementsAreaHeight = mLastDataButton.FontSize + 8 + mLastDataLabel.FontSize + 18 + 16 + 20 + 25.5 + 0 + 6;
            double groupY = WatchBounds.Center.Y - lElementsAreaHeight / 2.0;

            // The graph sits flush with the right edge, and its bottom edge is 98 above the
            // watch's vertical centre.
            var graphRect = new Rectangle(parentWidth - 190.0, WatchBounds.Center.Y - 98 - 120, 190, 120);
            FindElement(mGraph).Bounds = graphRect;

            var lastDataButtonRect = new Rectangle(groupX, groupY, 111, mLastDataButton.FontSize + 10);
            FindElement(mLastDataButton).Bounds = lastDataButtonRect;

            // Begins 2 above the button's bottom edge (−5 + 8 − 5).
            var lastDataLabelRect = new Rectangle(groupX, lastDataButtonRect.Bottom - 5 + 8 - 5, 111, mLastDataLabel.FontSize);
            FindElement(mLastDataLabel).Bounds = lastDataLabelRect;

            // Begins 13 below the label (18 − 5).
            var allDataButtonRect = new Rectangle(groupX, lastDataLabelRect.Bottom + 18 - 5, 111, mAllDataButton.FontSize + 10);
            FindElement(mAllDataButton).Bounds = allDataButtonRect;

            // Begins 15 below the all-data button (−5 + 20).
            var logImportButtonRect = new Rectangle(groupX, allDataButtonRect.Bottom - 5 + 20, 112, 25.5);
            FindElement(mLogImportButton).Bounds = logImportButtonRect;
        }

        /// <summary>
        /// An overlay left from an import is torn down first. Because OnDisappearingStarted
        /// detaches the completion handler, an import left running when the card hid would
        /// otherwise keep its overlay on screen.
        /// </summary>
        public override void OnAppearingStarted(bool isPageTransition = false)
        {
            base.OnAppearingStarted(isPageTransition);
            lock (this)
            {
                if (mLogImportOverlay != null)
                {
                    OnLogImportCompleted();
                }
            }

            if (isPageTransition)
            {
                CardNavigation.WatchView.ChangeCasioMenuMode(EDIFICE.WatchView.WatchMode.CasioMenu_StopWatchTop);
                // Only after the first full appearance does a page transition rebuild the fade
                // list and jump straight to the finished state with everything opaque.
                if (mIsConnectedAnimInitialized)
                {
                    PrepareFadeInViews();
                    OnTransitionAnimationFinished(true);
                }
            }

            if (!App.Model.IsConnected)
            {
                CardNavigation.WatchView.AdjustBatteryLevel(WatchConstants.BatteryLevel.Low);
            }

            UpdateContents();
            // Demo connections are never reported, and the report is sent once per card instance.
            if (mIsFirstTime && App.Model.LastKindOfConnection != CASIO_Lib.Native.KindOfConnection.Demo)
            {
                // Adobe Analytics
                var lAnalytics = AdobeMobileAnalytics.Instance;

                Dictionary<string, string> lPageValueDic = null;
                // Page values go with the state only while the first connected animation has not
                // yet been set up; otherwise the call passes null.
                if (!mIsConnectedAnimInitialized)
                {
                    var lSpace = "";
                    lPageValueDic = new System.Collections.Generic.Dictionary<string, string>();
                    lPageValueDic.Add("stopwatch_mode", lSpace);
                    lPageValueDic.Add("speedmeter", lSpace);
                }
                lAnalytics.TrackState(AdobeAnalytics.AdobeTrackState.HomeStopWatch, lPageValueDic);



                mIsFirstTime = false;
            }
        }

        /// <summary>
        /// From now on ConnectedAnimDuration returns the shorter page-show duration.
        /// </summary>
        public override void OnAppearingFinished()
        {
            base.OnAppearingFinished();
            mIsConnectedAnimInitialized = true;
        }

        /// <summary>
        /// Stops listening for transmit completion. An import still running then leaves its overlay
        /// up until OnAppearingStarted removes it on the next appearance.
        /// </summary>
        public override void OnDisappearingStarted(bool isPageTransition = false)
        {
            base.OnDisappearingStarted(isPageTransition);
            CloseDialog();
            var lWatchDataManager = WatchDataManager.Instance;
            lWatchDataManager.OnWatchDataTransmitCompleted -= Manager_OnWatchDataTransmitCompleted;
        }

        /// <summary>
        /// Uses the last entry of the stored list as the newest log and turns its TimeSpan values
        /// into whole milliseconds for the graph; for example, a split of 1234.7 ms becomes 1234.
        /// When the provider has no watch, nothing changes.
        /// </summary>
        private void UpdateContents()
        {
            IWatch lWatch = mWatchProvider.GetWatch();
            if (lWatch != null)
            {
                mLastDataButton.IsActive = HasLogData;
                if (HasLogData)
                {
                    var lMaxIndex = StopwatchLogs.Count - 1;
                    var lLog = StopwatchLogs[lMaxIndex];
                    mLastDataLabel.Text = lLog.DateDescription;
                    mLastDataButton.Opacity = 1;
                    mLastDataLabel.Opacity = 1;
                    var lSplitTimeList = new List<long>();
                    foreach (var lSplit in lLog.SplitTimeList)
                    {
                        lSplitTimeList.Add((long)Math.Floor(lSplit.TotalMilliseconds));
                    }

                    mGraph.Data = new CasioStopwatchGraphView.StopwatchGraphData
                    {
                        TargetTime = (long)Math.Floor(lLog.TargetTime.TotalMilliseconds),
                        Distance = (long)Math.Floor(lLog.Distance),
                        SplitTimeList = lSplitTimeList
                    };
                }
                else
                {
                    // Without logs, the last-data button and label are hidden through opacity and
                    // the graph is reset to empty data.
                    mLastDataButton.Opacity = 0;
                    mLastDataLabel.Opacity = 0;

                    mGraph.Data = new CasioStopwatchGraphView.StopwatchGraphData
                    {
                        TargetTime = 0L,
                        Distance = 0L,
                        SplitTimeList = new List<long>()
                    };
                }
            }
        }


        /// <summary>
        /// Adds the last-data pair only when logs exist, so a fade-in cannot bring back controls
        /// that UpdateContents hid.
        /// </summary>
        private void PrepareFadeInViews()
        {
            mFadingInViews.Clear();
            mFadingInViews.Add(mGraph);
            if (HasLogData)
            {
                mFadingInViews.Add(mLastDataButton);
                mFadingInViews.Add(mLastDataLabel);
            }
            mFadingInViews.Add(mAllDataButton);
            mFadingInViews.Add(mLogImportButton);
        }
        /// <summary>
        /// On appear, the watch menu icons and the card views both fade in over the first
        /// PAGE_SHOW_ANIM_DURATION / SwipeAnimDuration of the swipe; with the constructor's values
        /// that is 400/600 ≈ 0.67. On disappear, the views fade from 1 to 0 over the whole swipe.
        /// </summary>
        public override void InitTransitionAnimations(bool willAppear, bool aAnimate)
        {
            base.InitTransitionAnimations(willAppear, aAnimate);
            double allDataIconAlpha = IsConnected ? 1.0 : 0.5;
            if (willAppear)
            {
                var duration = SwipeAnimDuration;
                CardNavigation.WatchView.Prepare4Transition(EDIFICE.WatchView.WatchMode.CasioMenu_StopWatchTop);
                var animWatchModeIcons = new CardAnimation(0, (double)(PAGE_SHOW_ANIM_DURATION) / duration, o =>
                {
                    CardNavigation.WatchView.FadeCasioMenuMode(EDIFICE.WatchView.WatchMode.CasioMenu_StopWatchTop, o);
                }, 0.0, 1.0);
                AddPageCardAnimation(animWatchModeIcons);

                PrepareFadeInViews();

                var animFadeInViews = new CardAnimation(0, (double)(PAGE_SHOW_ANIM_DURATION) / duration, o =>
                {
                    foreach (View lView in mFadingInViews)
                    {
                        lView.Opacity = o;
                    }

                }, 0.0, 1.0);
                AddPageCardAnimation(animFadeInViews);
            }
            else
            {
                // Built with the same logs-dependent rule as PrepareFadeInViews, so hidden
                // last-data controls are never faded out from a visible state.
                mFadingOutViews.Clear();
                mFadingOutViews.Add(mGraph);
                if (HasLogData)
                {
                    mFadingOutViews.Add(mLastDataButton);
                    mFadingOutViews.Add(mLastDataLabel);
                }
                mFadingOutViews.Add(mAllDataButton);
                mFadingOutViews.Add(mLogImportButton);

                var animFadeOutViews = new CardAnimation(0, 1.0, o =>
                {
                    foreach (View lView in mFadingOutViews)
                    {
                        lView.Opacity = o;
                    }
                }, 1.0, 0.0);
                AddPageCardAnimation(animFadeOutViews);
            }
        }
        /// <summary>
        /// Snaps the watch menu mode and every listed view to their final state, then empties the
        /// list, whether or not the animation reached its end.
        /// </summary>
        public override void OnTransitionAnimationFinished(bool willAppear)
        {
            base.OnTransitionAnimationFinished(willAppear);
            if (willAppear)
            {
                double allDataIconAlpha = IsConnected ? 1.0 : 0.5;
                CardNavigation.WatchView.ChangeCasioMenuMode(EDIFICE.WatchView.WatchMode.CasioMenu_StopWatchTop);
                foreach (View lView in mFadingInViews)
                {
                    lView.Opacity = 1.0;
                }
                mFadingInViews.Clear();

            }
        }


        /// <summary>
        /// Returns 1200 ms before the first connected animation or appearance, and
        /// PAGE_SHOW_ANIM_DURATION after it.
        /// </summary>
        internal uint ConnectedAnimDuration
        {
            get
            {
                if (mIsConnectedAnimInitialized)
                {
                    return HomeStopwatchCardQXMD5.PAGE_SHOW_ANIM_DURATION;
                }
                else
                {
                    return 1200;
                }
            }

        }
        /// <summary>
        /// Sets the listed views to 0 and adds a child fade to the caller's animation that spans
        /// ConnectedAnimDuration / duration of it. For example, with a 2400 ms parent the fade
        /// covers the first half the first time, and 400/2400 ≈ 0.17 after that.
        /// </summary>
        internal void PrepareConnectedAnimation(Animation animations, uint duration)
        {
            PrepareFadeInViews();
            foreach (View lView in mFadingInViews)
            {
                lView.Opacity = 0.0;
            }
            animations.Add(0, (double)(ConnectedAnimDuration) / (double)duration, new Animation(o =>
            {
                foreach (View lView in mFadingInViews)
                {
                    lView.Opacity = o;
                }
            }, 0.0, 1.0));

            if (!mIsConnectedAnimInitialized)
            {
                mIsConnectedAnimInitialized = true;
            }
        }
        /// <summary>
        /// Sets whatever is still in mFadingInViews to full opacity; the list is left unchanged.
        /// </summary>
        internal void OnConnectedAnimationCompleted()
        {
            foreach (View lView in mFadingInViews)
            {
                lView.Opacity = 1.0;
            }
        }

        /// <summary>
        /// The analytics action is recorded on every click. Navigation happens only when a log
        /// exists, and it opens the newest stored log.
        /// </summary>
        private void MLastDataButton_Clicked(object sender, EventArgs e)
        {
            {
                // Adobe Analytics
                var lAnalytics = AdobeMobileAnalytics.Instance;
                lAnalytics.ActionLastData();
            }

            if (HasLogData)
            {
                var lHomePage = mOwner as HomePage;
                var lMaxIndex = StopwatchLogs.Count - 1;
                var lLatestLog = StopwatchLogs[lMaxIndex];
                StopwatchPage lStopWatchPage = StopwatchPage.Create(lHomePage.Watch, lLatestLog);
                mOwner.Navigation.Push(lStopWatchPage, AppModel.CreateBackgroundView());
            }
        }

        /// <summary>
        /// Opens the log list for the current watch whether or not any logs are stored.
        /// </summary>
        private void MAllDataButton_Clicked(object sender, EventArgs e)
        {
            {
                // Adobe Analytics
                var lAnalytics = AdobeMobileAnalytics.Instance;
                lAnalytics.ActionAllData();
            }


            var lPage = new StopwatchLogListPage(mWatchProvider.GetWatch());
            CardNavigation.Owner.Navigation.Push(lPage, AppModel.CreateBackgroundView());
        }

        private void MLogImportButton_Clicked(object sender, EventArgs e)
        {
            {
                // Adobe Analytics
                var lAnalytics = AdobeMobileAnalytics.Instance;
                lAnalytics.ActionLogImport();
            }

            ImportLog();
        }

        /// <summary>
        /// A non-null overlay means an import is already running, so repeated taps are ignored.
        /// When disconnected, any open guidance dialog is replaced by a new one and no import
        /// starts.
        /// </summary>
        private void ImportLog()
        {
            lock (this)
            {
                if (mLogImportOverlay == null)
                {
                    if (IsConnected)
                    {
                        mLogImportOverlay = new LoadingOverlay();
                        mOwner.Navigation.ShowOverlay(mLogImportOverlay);
                        // Demo mode skips the transfer; a two-second timer stands in for the
                        // completion event.
                        if (App.Model.IsDemoMode)
                        {
                            // simulation
                            Device.StartTimer(TimeSpan.FromMilliseconds(2000), this.OnWatchDataTransmitCompletedForDemo);
                            return;
                        }
                        var lWatch = mWatchProvider.GetWatch() as ConnectingWatch;
                        var lManager = WatchDataManager.Instance;
						// Subscribes before starting the transfer so that an early completion is
						// not lost.
						lManager.OnWatchDataTransmitCompleted += Manager_OnWatchDataTransmitCompleted;
                        lManager.StartWatchDataTransmit(lWatch.Identifier, WatchData.StopWatch);
                    }
                    else
                    {
                        CloseDialog();
                        mGuidanceDialog = new ConnectionGuidanceDialogQXMD5();
                        mGuidanceDialog.CloseButtonClicked += MGuidanceDialog_CloseButtonClicked;
                        mOwner.Navigation.ShowOverlay(mGuidanceDialog);
                    }
                }
            }
        }

        /// <summary>
        /// Detaches itself first so that each import handles one completion event. It returns early
        /// if the overlay is already gone, meaning the import was cleaned up elsewhere.
        /// </summary>
        private void Manager_OnWatchDataTransmitCompleted(object sender, OnWatchDataTransmitCompletedEventArgs e)
        {
            {
                var lManager = WatchDataManager.Instance;
                lManager.OnWatchDataTransmitCompleted -= Manager_OnWatchDataTransmitCompleted;
            }
            lock (this)
            {
                if (mLogImportOverlay == null) { return; }
            }
            if (e.Success)
            {
                // Only the first record of a valid payload is imported; an invalid payload or an
                // empty record list shows the no-data message.
                WatchDataForLapSingleRecord lData = new WatchDataForLapSingleRecord(e.Value);
                if (lData.ValidData)
                {
                    var lRecords = lData.RecordList;
                    if (lRecords.Count > 0)
                    {

                        var lSplitRecord = lRecords[0];
                        var lWatchId = mWatchProvider.GetWatch().Identifier;
                        var lAppSettings = AppSettings.Instance;
                        var lSplitTotalTimeInMills = lSplitRecord.SplitList.Sum(sle => sle.LapTimeInMills);
                        var lStopwatchLogList = lAppSettings.GetStopwatchLog(lWatchId);
                        // A stored log whose DateTime equals the record's StartDate counts as the
                        // same session.
                        var lExistingLog = lStopwatchLogList.FirstOrDefault(element => element.DateTime == lSplitRecord.StartDate);
                        long lNewLogId = 0;
                        bool lIsNoNeedToUpdate = false;
                        bool lIsNewLog = false;

                        if(lExistingLog != null)
                        {
                            // The stored log's progress is taken as its last split, or 0 when it
                            // has none. For example, a stored last split of 90,000 ms with new lap
                            // times summing to 90,000 gives "no new data", while a sum of 95,000
                            // overwrites that log.
                            var lPreviousTotalTimeInMills = lExistingLog.SplitTimeList.Count == 0 ? 0 : (long)lExistingLog.SplitTimeList.Last().TotalMilliseconds;
                            if (lSplitTotalTimeInMills <= lPreviousTotalTimeInMills)
                            {
                                lIsNoNeedToUpdate = true;
                            }
                            else
                            {
                                lNewLogId = lExistingLog.LogIdentifier;
                                lIsNewLog = true;
                            }
                        }

                        if (lIsNoNeedToUpdate)
                        {
                            // No New Data
                            mLogImportOverlay.CompletionMessage = EDIFICE.Resx.AppResources.there_is_no_new_data;
                        }
                        else
                        {
                            var lAffectedLogs = new List<AppSettings.StopwatchLog>();
                            // lIsNewLog is true only when an existing log will be overwritten.
                            // Otherwise a new log is added and read back by its id, and only a
                            // single match is filled in.
                            if(!lIsNewLog)
                            {
                                lNewLogId = lAppSettings.AddStopwatchLog(lWatchId, lSplitRecord.StartDate, true); // retrieve log id
                                lAffectedLogs = lAppSettings.GetStopwatchLog(lWatchId, lNewLogId);
                            }
                            else
                            {
                                lAffectedLogs.Add(lExistingLog);
                            }

                            if (lAffectedLogs.Count == 1)
                            {
                                var lAffected = lAffectedLogs.First();
                                // Distance, unit and target time come from the watch's current
                                // settings at import time, not from the imported record.
                                lAffected.Distance = lAppSettings.GetDistance(lWatchId);
                                lAffected.DistanceUnit = lAppSettings.GetDistanceUnit(lWatchId);
                                lAffected.TargetTime = lAppSettings.GetTargetTime(lWatchId);
                                lAffected.Title = lAffected.DateDescription;

                                // Stored splits are replaced in full rather than merged.
                                lAffected.SplitTimeList.Clear();
                                foreach (var lSplit in lSplitRecord.SplitList)
                                {
                                    var lSplitTimeSpan = TimeSpan.FromMilliseconds(lSplit.SplitTimeInMills);
                                    lAffected.SplitTimeList.Add(lSplitTimeSpan);
                                }
                                lAppSettings.UpdateStopWatchLog(lAffected);
                            }

                            mLogImportOverlay.CompletionMessage = EDIFICE.Resx.AppResources.data_imported;
                        }
                    }
                    else
                    {
                        // No data
                        mLogImportOverlay.CompletionMessage = EDIFICE.Resx.AppResources.no_data;
                    }
                }
                else
                {
                    // No data
                    mLogImportOverlay.CompletionMessage = EDIFICE.Resx.AppResources.no_data;
                }
            }
            else
            {
                // completion message
                mLogImportOverlay.CompletionMessage = EDIFICE.Resx.AppResources.data_transfer_failed;
            }
            // The overlay shows the chosen message; its hide callback then redraws the card from
            // the stored logs and clears the import state.
            mLogImportOverlay.RequestHide(() =>
            {
                UpdateContents();
                OnLogImportCompleted();
            });
        }

        /// <summary>
        /// Returning false makes Device.StartTimer fire this callback only once.
        /// </summary>
        private bool OnWatchDataTransmitCompletedForDemo()
        {
            lock (this)
            {
                if (mLogImportOverlay != null)
                {
                    mLogImportOverlay.CompletionMessage = EDIFICE.Resx.AppResources.done;
                    mLogImportOverlay.RequestHide(() =>
                    {
                        UpdateContents();
                        OnLogImportCompleted();
                    });
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the in-progress flag and hides the overlay; the detach also covers paths such as
        /// the demo import, where the handler did not run.
        /// </summary>
        private void OnLogImportCompleted()
        {
            if (mLogImportOverlay != null)
            {
                // Stop to receive watch data
                var lManager = WatchDataManager.Instance;
                lManager.OnWatchDataTransmitCompleted -= Manager_OnWatchDataTransmitCompleted;

                mOwner.Navigation.HideOverlay(mLogImportOverlay);
                mLogImportOverlay = null;
            }
        }
    }
}
