/*
 * Home page with guide, stopwatch, world time and utility cards that plays a connected animation
 * on the stopwatch card, forwards watch data-transmit events to that card and runs a one-time
 * walkthrough. CreateCardItems keeps the stopwatch card in a field so the animation setup, the
 * appearing callbacks and the transmit handlers can reach it. OnAppearingStarted prepares the
 * animation when the view update succeeds and the stopwatch card is current. OnAppearingFinished
 * then runs it with user interaction disabled, restarting the clock updater and interaction when
 * it completes. Transmit handlers are attached when appearing finishes and detached when
 * disappearing starts.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CASIO_Lib;
using CASIO_Lib.Native;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    class HomePageQXR510 : HomePage
    {
        /// <summary>
        /// Assigned only in CreateCardItems; the transmit handlers use null-conditional calls on
        /// it.
        /// </summary>
        private HomeStopwatchCardQXR510 mStopwatchCard;
        /// <summary>
        /// Recorded when the page starts disappearing and read on the next appearance, together
        /// with mIsFirstTime, to decide on the Bluetooth-off popup.
        /// </summary>
        bool mIsShowBtOffOverlay;

        /// <summary>
        /// Becomes true once OneceCallWalkthroughPage returns true; while it is false, each call to
        /// ShowWalkthroughPage tries the walkthrough again.
        /// </summary>
        bool mIsCalledWalkthrough;

        protected override string ScreenNameForAnalytics
        {
            get { return Resx.ScreenNameResources.sr_edf_home; }
        }

        protected override string BackgroundSourceName
        {
            get { return "qx_md1_bg"; }
        }

        public override bool IsVisiblePageContent
        {
            get
            {
                return CardNavigation.IsVisibleCardContent;
            }
            set
            {
                // The exchange button is hidden or shown together with the card content whenever
                // it exists.
                CardNavigation.IsVisibleCardContent = value;
                if (mExchangeButton != null)
                    mExchangeButton.IsVisible = value;
            }
        }

        protected override List<CardItem> CreateCardItems()
        {
            var list = new List<CardItem>();
            // The list order sets the card indices; the guide card is index 0, and this page
            // serves as both its owner and its watch provider.
            list.Add(new HomeGuideCardQXR510(this, this));
            mStopwatchCard = new HomeStopwatchCardQXR510(this, this);
            list.Add(mStopwatchCard);
            list.Add(new HomeWorldtimeCardQXR510(this, this));
            list.Add(new HomeUtilityCardQXR510(this));

            return list;
        }

        protected override CardNavigationControl CreateNavigationControl(GshockAppPage owner,
                                                                         IWatchProvider watchProvider,
                                                                         string backgroundImage,
                                                                         IList<CardItem> cardItems,
                                                                         uint defaultItemIndex = 0)
        {
            return new CardNavigationControlQXR510(owner, watchProvider, backgroundImage, cardItems, defaultItemIndex);
        }

        /// <summary>
        /// Reset to true in OnDisappearingStarted, so the Bluetooth-off popup can show at most once
        /// per return to this page.
        /// </summary>
        bool mIsFirstTime = true;
        public HomePageQXR510(IWatch watch, bool isNewWatch) : base(watch, isNewWatch)
        {
            EnableBatteryIndicator = false;
        }


        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            if (Device.RuntimePlatform == "Android")
            {
                Navigation.StatusBarBackgroundColor = Color.Black;
                StatusBarBackgroundVisible = true;
            }

            //接続ページからの場合はGuideが表示されてしまうので強制的にStopwatchへ移動させる
            if (Navigation.PageAt(Navigation.CountPages - 1) is ConnectingPage)
                CardNavigation.SetCardIndex(DefaultCardIndex, false);

            // The result of InnerUpdateView decides below whether the connected animation is
            // prepared.
            bool updateViewResult = InnerUpdateView();

            CardNavigation.OnAppearingStarted();
            if (CardNavigation.CurrentCard is HomeStopwatchCardQXR510)
            {
                if (updateViewResult)
                {
                    if (mAppearingAnimName != null)
                    {
                        // A pending appearing animation is aborted before a new one is prepared,
                        // so two runs never overlap on the watch view.
                        AbortAnimation(mAppearingAnimName);
                        mAppearingAnimName = null;
                    }

                    // Interaction stays disabled until the animation's completion callback or
                    // OnAppearingAnimationAborted turns it back on.
                    Navigation.IsUserInteractionEnable = false;
                    PrepareConnectedAnimation();
                }
            }

            if (mIsShowBtOffOverlay && mIsFirstTime)
            {
                mIsFirstTime = false;
                App.Model.ShowBluetoothOffPopupIfNeed();
            }
        }

        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();
            UpdateNavigationBar();

            CardNavigation.OnAppearingFinished();

            // With a prepared animation, the clock updater is stopped while it runs. On completion
            // the animation state is cleared, the stopwatch card is notified, and the updater,
            // battery indicator and interaction are restored. Without one, these are restored at
            // once.
            if (mAppearingAnimation != null)
            {
                Navigation.IsUserInteractionEnable = false;
                CardNavigation.StopClockUpdater();
                mAppearingAnimName = StartAnimation(mAppearingAnimation, mAppearingAnimDuration, null, () =>
                {
                    mAppearingAnimName = null;
                    mAppearingAnimation = null;
                    mStopwatchCard.OnConnectedAnimationCompleted();
                    CardNavigation.StartClockUpdater();
                    StartBatteryIndicatorAnimation();
                    Navigation.IsUserInteractionEnable = true;
                });
            }
            else
            {
                CardNavigation.StartClockUpdater();
                StartBatteryIndicatorAnimation();
                Navigation.IsUserInteractionEnable = true;
            }

            var controller = AppController.Instance;
            controller?.AttachWatchDataTransmitStartedHandler(OnWatchDataTransmitStartedHandler);
            controller?.AttachWatchDataTransmitCompletedHandler(OnWatchDataTransmitCompletedHandler);

            // インスタントセットされた時刻以外で更新されることはない
            controller?.DetachWatchTimeStateUpdatedHandler();
        }

        /// <summary>
        /// When the animation is aborted, the watch view is forced fully visible and the stopwatch
        /// card is told the animation completed, so the page does not stay faded or locked.
        /// </summary>
        protected override void OnAppearingAnimationAborted()
        {
            if (mAppearingAnimation != null)
            {
                mAppearingAnimation = null;
                CardNavigation.WatchView.Opacity = 1;
                mStopwatchCard.OnConnectedAnimationCompleted();
                Navigation.IsUserInteractionEnable = true;
            }
        }

        protected override void OnDisappearingStarted()
        {
            Log.Debug("", "HomePageQXR510.OnDisappearingStarted()");
            App.Model.SetWatchSettingMode();


            // Captured here and used on the next OnAppearingStarted to show the Bluetooth-off
            // popup.
            mIsShowBtOffOverlay = IsBtOffPopup();

            mIsFirstTime = true;

            var controller = AppController.Instance;
            // Detaching on disappear pairs with the attach in OnAppearingFinished, so transmit
            // events reach the stopwatch card only while this page is shown.
            controller?.DetachWatchDataTransmitStartedHandler();
            controller?.DetachWatchDataTransmitCompletedHandler();

            base.OnDisappearingStarted();
        }
        void OnWatchDataTransmitStartedHandler(object sender, OnWatchDataTransmitStartedEventArgs e)
        {
            mStopwatchCard?.OnWatchDataTransmitStartedForWatchEvent(sender, e);
        }

        void OnWatchDataTransmitCompletedHandler(object sender, OnWatchDataTransmitCompletedEventArgs e)
        {
            mStopwatchCard?.OnWatchDataTransmitCompletedForWatchEvent(sender, e);
        }

        internal void ShowWalkthroughPage(CardItem aCardItem)
        {
            if (App.Model.IsDemoMode)
                // デモモードのときはスルー
                return;


            /**

            デバイスの初回接続要件について
            ・接続の可否に関わらず、schedule.jsonに記載の条件に従って、アプリからの対応を行います
            ・Walkthroughは非同期処理に修正し、処理の戻り値を見て所定の分岐を行うこと
            ・Webアンケート誘導は削除

            **/


            var isAlordyAskingBluetoothOnIfNeed = false;

            // The flag below is set whenever this branch runs, so the Bluetooth-off check only
            // happens on calls made after a walkthrough attempt has returned true.
            if (!mIsCalledWalkthrough)
            {
                // 強制的にウォークスルーを表示させる条件がいろいろある
                // どれか一つでもウォークスルーを表示させる条件がマッチしたら通知の要請はしなくて良い
                // schedule.jsonで要請するので
                mIsCalledWalkthrough = OneceCallWalkthroughPage();
                isAlordyAskingBluetoothOnIfNeed = true;
            }

            if (!isAlordyAskingBluetoothOnIfNeed)
            {
                if (IsBtOffPopup())
                {
                    // ウォークスルーを起動できない状況での代替パス
                    ShowBtOffPopup();
                }
            }
        }


        /// <summary>
        /// １回のみウォークスルーを表示させる
        /// </summary>
        bool OneceCallWalkthroughPage()
        {
            // Returns false without setting anything when the app, on Android, or the main page is
            // not in the foreground, so a later call retries.
            if (!DependencyService.Get<IDependencyUtils>().IsApplicationInForeground()
                && Device.RuntimePlatform == Device.Android)
                // 起動直後の自動接要請時にスルー(isMainPageInForegroundで失敗する)
                return false;

            if (!DependencyService.Get<IDependencyUtils>().IsMainPageInForeground())
                // 背景にいたらスルー
                return false;

            // The walkthrough is scheduled only if it has not yet been shown for this watch
            // identifier; either way the method returns true from here on.
            if (!AppSettings.Instance.IsShowWalkThrough(Watch.Identifier))
            {
                IsUserInteractionEnable = false;
                DismissGlobalAlert();
                DismissAlert();

                // Runs off the UI thread, polling every 50 ms for up to 10 s until this page is
                // the only page on the stack. If the stack never settles, no walkthrough is pushed
                // and interaction is enabled again.
                Task.Run(async () =>
                {
                    // タイムアウトまで待つ

                    var navigation = Navigation;

                    // ハードウェアRetainボタンとAndroidの家ボタンではNavigationの状態が違うのでカバー
                    if (navigation.CountPages > 1 || navigation.PageIndex(this) != 0)     // ウォークスルーがあるかまたはこのページではない
                    {
                        //最大10秒の時間待ち
                        int Timeout = 10000;
                        var Start = DateTime.Now;
                        while (navigation.CountPages > 1 || navigation.PageIndex(this) != 0)     // ウォークスルーがあるかまたはこのページではない
                        {
                            await Task.Delay(50);

                            // Elapsed time is checked after each 50 ms delay, so the wait ends at
                            // most about one delay past the 10,000 ms limit.
                            if ((DateTime.Now - Start).TotalMilliseconds > Timeout)
                                break;
                        }
                    }

                    if (navigation.CountPages == 1 && navigation.PageIndex(this) == 0)      // ウォークスルーがなくとにかくこのページ
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // The walkthrough is not pushed if this page has started disappearing,
                            // but interaction is re-enabled in both cases.
                            if (State != PageState.DisappearingIndex)
                            {
                                App.Model.IsShouldReturnHomeFromTF = false;
                                WalkthroughPageQXR510 page = new WalkthroughPageQXR510(true);
                                Navigation.Push(page, AppModel.CreateBackgroundView(isCreateView: false), animated: false);

                                // Stored per watch identifier, so later calls for the same watch
                                // skip the walkthrough.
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

        protected override void PrepareConnectedAnimation()
        {
            // The fade window is a fraction of the stopwatch card's duration; for example, a
            // duration of 2000 makes the watch view fade in over 0 to 0.2.
            mAppearingAnimDuration = mStopwatchCard.ConnectedAnimDuration;
            mAppearingAnimation = new Animation();
            var watchView = CardNavigation.WatchView;
            mAppearingAnimation.Add(0, 400.0 / mAppearingAnimDuration, new Animation((o) =>
            {
                watchView.Opacity = o;
            }, 0, 1));
            // The watch view starts hidden and in stopwatch mode before the stopwatch card adds
            // its own steps to the same Animation, which OnAppearingFinished runs for the full
            // duration.
            watchView.Opacity = 0;
            watchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_StopWatchTop);
            mStopwatchCard.PrepareConnectedAnimation(mAppearingAnimation, mAppearingAnimDuration);
        }
    }
}
