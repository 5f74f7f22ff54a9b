/*
 * Builds the home page for this watch model from four cards: guide, stopwatch, world time and
 * utility. It passes itself as the owner page and the watch provider. On appearing it may reset
 * the card index and prepare a "connected" animation when the stopwatch card is current. It plays
 * that animation when appearing finishes, with user interaction disabled until it completes or is
 * aborted. Watch data transmit events are attached when appearing finishes, detached when
 * disappearing starts, and forwarded to the stopwatch card. When the stopwatch card is shown, a
 * walkthrough page is offered once per watch identifier, after waiting for the home page to be the
 * only page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using CasioIO = CASIO_UI_Kit;

namespace EDIFICE
{
    internal class HomePageQXR500 : HomePage
    {
        protected override string ScreenNameForAnalytics {
            get {
                return EDIFICE.Resx.ScreenNameResources.sr_edf_home;
            }
        }

        protected override string BackgroundSourceName {
            get {
                return "qx_md1_bg";
            }
        }

        /// <summary>
        /// Setting visibility also hides or shows the exchange button when one exists, so the cards
        /// and the button stay in step.
        /// </summary>
        public override bool IsVisiblePageContent {
            get {
                return CardNavigation.IsVisibleCardContent;
            }
            set {
                CardNavigation.IsVisibleCardContent = value;
                if (mExchangeButton != null) {
                    mExchangeButton.IsVisible = value;
                }
            }
        }
        /// <summary>
        /// Kept in a field because the connected animation, the transmit events and the abort path
        /// all address the stopwatch card directly.
        /// </summary>
        HomeStopwatchCardQXR500 mStopwatchCard;
        
        /// <summary>
        /// Recorded when disappearing starts, then used on the next appearance to decide whether to
        /// show the Bluetooth-off popup.
        /// </summary>
        bool mIsShowBtOffOverlay = false;
		/// <summary>
		/// Set from the walkthrough helper's result, so a false result lets the walkthrough be
		/// tried again on a later call.
		/// </summary>
		bool mIsCalledWalkthrough = false;

        protected override List<CardItem> CreateCardItems () {
            List<CardItem> cardItems = new List<CardItem> ();
            // This page is passed twice, as the owner page and as the watch provider.
            cardItems.Add (new HomeGuideCardQXR500 (this, this));
            mStopwatchCard = new HomeStopwatchCardQXR500 (this, this);
            cardItems.Add (mStopwatchCard);
            cardItems.Add (new HomeWorldtimeCardQXR500 (this, this));
            cardItems.Add(new HomeUtilityCardQXR500(this));

            return cardItems;
        }


        protected override CardNavigationControl CreateNavigationControl (GshockAppPage owner, 
                                                                          IWatchProvider watchProvider, 
                                                                          String backgroundImage, 
                                                                          IList<CardItem> cardItems, 
                                                                          uint defaultItemIndex = 0) {
            return new CardNavigationControlQXR500 (owner, watchProvider, backgroundImage, cardItems, defaultItemIndex);
        }

        /// <summary>
        /// Reset to true on each disappearance and cleared after the Bluetooth-off popup is shown,
        /// so the popup is requested at most once per appearance.
        /// </summary>
        private  bool mIsFirstTime = true;
        public HomePageQXR500 (CASIO_Lib.IWatch watch, bool isNewWatch) : base (watch, isNewWatch) {
            EnableBatteryIndicator = false;
        }

        protected override void OnAppearingStarted ()
        {
            base.OnAppearingStarted ();

            if (Xamarin.Forms.Device.RuntimePlatform == "Android") {
                Navigation.StatusBarBackgroundColor = Xamarin.Forms.Color.Black;
                StatusBarBackgroundVisible = true;
            }

            // When the last page in the navigation stack is a ConnectingPage, the cards return to
            // the default index.
            if (Navigation.PageAt(Navigation.CountPages - 1) is ConnectingPage) {
                CardNavigation.SetCardIndex (DefaultCardIndex);
            }

            // The result of InnerUpdateView gates whether the connected animation is prepared.
            bool animationEnable = InnerUpdateView ();

            CardNavigation.OnAppearingStarted ();

            if (CardNavigation.CurrentCard is HomeStopwatchCardQXR500) {
                if (animationEnable) {
                    // 前回画面表示中のConnectedアニメーションキャンセル
                    if (mAppearingAnimName != null) {
                        // Aborting the previous named animation stops an older run from writing
                        // the watch view opacity alongside the new one.
                        AbortAnimation(mAppearingAnimName);
                        mAppearingAnimName = null;
                    }

                    // Connectedアニメーションを初期値にセット
                    Navigation.IsUserInteractionEnable = false;
                    PrepareConnectedAnimation();
                }
            }

           // The popup is requested only if Bluetooth was off when the page last disappeared and
           // this is the first appearance since then.
           if (mIsShowBtOffOverlay && mIsFirstTime ) {
                mIsFirstTime = false;
                App.Model.ShowBluetoothOffPopupIfNeed ();
            }
        }

        protected override void OnAppearingFinished ()
        {
            base.OnAppearingFinished ();

            // ナビゲーションバー更新
            UpdateNavigationBar ();

            CardNavigation.OnAppearingFinished ();


            // Connectedアニメーション
            if (mAppearingAnimation != null) {
                Navigation.IsUserInteractionEnable = false;
                // The clock updater is stopped for the animation's duration and restarted in the
                // completion callback.
                CardNavigation.StopClockUpdater ();
                // On completion the callback clears both animation fields, tells the stopwatch
                // card, restarts the clock and battery indicator, and re-enables interaction.
                mAppearingAnimName = StartAnimation(mAppearingAnimation, mAppearingAnimDuration, null, ()=>{
                    mAppearingAnimName = null;
                    mAppearingAnimation = null;

                    mStopwatchCard.OnConnectedAnimationCompleted();

                    CardNavigation.StartClockUpdater ();
                    StartBatteryIndicatorAnimation();
                    Navigation.IsUserInteractionEnable = true;
                });
            } else {
                CardNavigation.StartClockUpdater ();
                StartBatteryIndicatorAnimation();
                Navigation.IsUserInteractionEnable = true;
            }

            // WatchDataTransmitStarted、WatchDataTransmitCompletedのイベントハンドラを登録
            AppController appController = AppController.Instance;
            // Null-conditional calls mean no handlers are attached when there is no controller
            // instance.
            appController?.AttachWatchDataTransmitStartedHandler(OnWatchDataTransmitStartedHandler);
            appController?.AttachWatchDataTransmitCompletedHandler(OnWatchDataTransmitCompletedHandler);

            // ウォッチ時刻更新通知ハンドラ登録解除
            appController?.DetachWatchTimeStateUpdatedHandler();
		}

        protected override void OnAppearingAnimationAborted ()
        {
            // Cleanup runs only if a connected animation was pending. It removes the mask,
            // restores the watch view opacity that PrepareConnectedAnimation set to 0, and
            // re-enables interaction.
            if(mAppearingAnimation != null) {
                mAppearingAnimation = null;

                if (mWatchMask != null) {
                    mLayout.Children.Remove (mWatchMask);
                    mWatchMask = null;
                }

                CardNavigation.WatchView.Opacity = 1;
                mStopwatchCard.OnConnectedAnimationCompleted();
                Navigation.IsUserInteractionEnable = true;
            }
        }

        protected override void OnDisappearingStarted ()
        {
            CASIO_Lib.Log.Debug("", "HomePageQXR500.OnDisappearingStarted()");

            App.Model.SetWatchSettingMode ();

            // Captured before the base call so the next appearance can decide whether to show the
            // Bluetooth-off popup.
            mIsShowBtOffOverlay = IsBtOffPopup();
            mIsFirstTime = true;

            // これだけは、このページの表示状態に関係なく常に受け取る必要があるため、ここで解除
            AppController appController = AppController.Instance;
            appController?.DetachWatchDataTransmitStartedHandler();
            appController?.DetachWatchDataTransmitCompletedHandler();

            base.OnDisappearingStarted ();
        }

        // WatchDataTransmitStarted発生時の処理
        void OnWatchDataTransmitStartedHandler(object sender, CASIO_Lib.Native.OnWatchDataTransmitStartedEventArgs e) {
            // ストップウォッチカード
            mStopwatchCard?.OnWatchDataTransmitStartedForWatchEvent(sender, e);
        }

        // WatchDataTransmitCompleted発生時の処理
        void OnWatchDataTransmitCompletedHandler(object sender, CASIO_Lib.Native.OnWatchDataTransmitCompletedEventArgs e) {
            // ストップウォッチカード
            mStopwatchCard?.OnWatchDataTransmitCompletedForWatchEvent(sender, e);
        }

        //WalkthroughPage表示処理
        internal void ShowWalkthroughPage (CardItem aCardItem)
        {
            // モックモードではウォークスルーポップアップを出さない
            if (App.Model.IsDemoMode == false)
            {
                // Only the stopwatch card triggers the walkthrough. Once it has been attempted on
                // a call, the Bluetooth-off popup is skipped for that call.
                bool isStopwatchCard = aCardItem is HomeStopwatchCardQXR500;
                bool canShowWalkthrough = false;

                if (isStopwatchCard && !mIsCalledWalkthrough)
                {
                    // Xamarin.Forms.EntryのPlaceholder重なって表示されるため、一度だけ呼び出し
                    mIsCalledWalkthrough = OneceCallWalkthroughPage();
                    canShowWalkthrough = true;
                }

                if (!canShowWalkthrough && IsBtOffPopup())
                {
                    ShowBtOffPopup();
                }
            }

        }

        //WalkThroughを一度だけ呼び出しするためのメソッド
        private bool OneceCallWalkthroughPage()
        {
            // フォアグラウンド処理中
            var dependency = Xamarin.Forms.DependencyService.Get<IDependencyUtils>(Xamarin.Forms.DependencyFetchTarget.GlobalInstance);
            // On Android, a background app returns false, leaving the walkthrough to be attempted
            // again later.
            if (dependency.IsApplicationInForeground() == false) {
                if (Xamarin.Forms.Device.RuntimePlatform == "Android") {
                    // 一度表示されなければいいので、falseを返しておく
                    return false;
                }
            }
			if (dependency.IsMainPageInForeground() == false) {
				// 一度表示されなければいいので、falseを返しておく
				return false;
			}

            // The walkthrough runs only if it has not been shown for this watch identifier. The
            // method returns true either way, so later calls stop trying.
            if (AppSettings.Instance.IsShowWalkThrough(Watch.Identifier) == false)
            {
                // Interaction stays disabled and alerts are dismissed until the background wait
                // below finishes and re-enables it on the main thread.
                IsUserInteractionEnable = false;
                DismissGlobalAlert();
                DismissAlert();

                Task.Run(async () =>
                {
                    // Polls every 50 ms for up to 10000 ms until the home page is the only page,
                    // at index 0.
                    int timeout = 10000;
                    var stime = DateTime.Now;
                    var navi = Navigation;
                    while (navi.CountPages > 1 || navi.PageIndex(this) != 0)
                    {
                        await Task.Delay(50);
                        if ((DateTime.Now - stime).TotalMilliseconds > timeout)
                        {
                            break;
                        }
                    }

                    // ホームページのみの表示の状態でのみ表示
                    if (navi.CountPages == 1 && navi.PageIndex(this) == 0)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // The walkthrough is not pushed if the page has begun disappearing,
                            // but interaction is re-enabled in both cases.
                            if (this.State != PageState.DisappearingStartIndex)
                            {
                                App.Model.IsShouldReturnHomeFromTF = false;

                                var walkthroughPage = new WalkthroughPageQXR500(true);
                                Navigation.Push(walkthroughPage, AppModel.CreateBackgroundView(false), false);
                                // Recording the walkthrough as shown for this watch stops the
                                // check at the top of this block from passing again.
                                AppSettings.Instance.ShowWalkThrough(Watch.Identifier, true);
                            }
                            IsUserInteractionEnable = true;
                        });

                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() => IsUserInteractionEnable = true);
                    }
                });
            }
            return true;
        }

        protected override void PrepareConnectedAnimation ()
        {
            // The duration comes from the stopwatch card, and the watch view fades in over the
            // first 400 units; e.g. a duration of 1600 gives the fraction 0.25.
            mAppearingAnimDuration = mStopwatchCard.ConnectedAnimDuration;
            mAppearingAnimation = new Animation();

            var watchView = CardNavigation.WatchView;
            // Alphaアニメーション
            mAppearingAnimation.Add(0, 400d/mAppearingAnimDuration, new Animation(
                (o)=>{
                    watchView.Opacity = o;
                },
                0, 1));
            // Opacity is set to 0 now so the watch view stays hidden until the animation starts.
            watchView.Opacity = 0;

            // 定位置に移動
            watchView.ChangeCasioMenuMode (WatchView.WatchMode.CasioMenu_StopWatchTop);

            // ストップウォッチカードのアニメーション作成
            mStopwatchCard.PrepareConnectedAnimation (mAppearingAnimation, mAppearingAnimDuration);
        }
    }
}
