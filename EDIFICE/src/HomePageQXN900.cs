/*
 * Shows the home page for this model with four cards (guide, stopwatch, world time and utility)
 * and its own navigation control. When the page appears connected with the stopwatch card current,
 * OnAppearingStarted locks input and builds a connected animation. OnAppearingFinished plays it
 * and defers the clock updater, the battery indicator and unlocking until it completes, while
 * OnAppearingAnimationAborted restores the view if it is cut short. A Bluetooth-off popup is shown
 * at most once per appearance, and only if one was flagged when the page last disappeared.
 */
using Xamarin.Forms;
using System.Collections.Generic;
using CASIO_UI_Kit;
using AdobeAnalytics;
using EDIFICE.Resx;
using CASIO_Lib;

namespace EDIFICE
{
    internal class HomePageQXN900 : HomePage
    {
        /// <summary>
        /// Set in CreateCardItems and used by the connected animation methods, so the cards must be
        /// created before those run.
        /// </summary>
        private HomeStopwatchCardQXN900 mStopwatchCard;

        //--------------------------------------------------
        #region AppAndIBeaconItem
        private bool mIsShowBtOffOverlay = false;
        /// <summary>
        /// Reset to true on each disappearance and cleared once the popup has been requested, which
        /// limits the popup to one request per appearance.
        /// </summary>
        private bool mIsFirstTime = true;

        protected override string ScreenNameForAnalytics
        {
            get
            {
                return ScreenNameResources.sr_edf_home;
            }
        }

        #endregion
        //--------------------------------------------------
        protected override string BackgroundSourceName => "qx_md1_bg";

        protected override List<CardItem> CreateCardItems()
        {
            List<CardItem> res = new List<CardItem>();

            //GuideTop
            res.Add(new HomeGuideCardQXN900(this, this));

            //StopWatch
            mStopwatchCard = new HomeStopwatchCardQXN900(this, this);
            res.Add(mStopwatchCard);

            //World Time
            res.Add(new HomeWorldtimeCardQXN900(this, this));

            //Utility
            res.Add(new HomeUtilityCardQXN900(this));

            return res;
        }

        protected override CardNavigationControl CreateNavigationControl(GshockAppPage owner, IWatchProvider watchProvider, string backgroundImage, IList<CardItem> cardItems, uint defaultItemIndex = 0)
        {
            return new CardNavigationControlQXN900(owner, watchProvider, backgroundImage, cardItems, defaultItemIndex);
        }

        public HomePageQXN900(IWatch watch, bool isNewWatch) : base(watch, isNewWatch)
        {
        }

        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            if (Device.RuntimePlatform == Device.Android)
            {
                Navigation.StatusBarBackgroundColor = Color.Black;
                StatusBarBackgroundVisible = true;
            }

            // When the last page on the stack is a ConnectingPage, the card index is reset to
            // DefaultCardIndex.
            if (Navigation.PageAt(Navigation.CountPages - 1) is ConnectingPage)
            {
                CardNavigation.SetCardIndex((uint)DefaultCardIndex);
            }

            bool isConnected = InnerUpdateView();

            CardNavigation.OnAppearingStarted();

            // The connected animation is prepared only when the stopwatch card is current and
            // InnerUpdateView reports a connection. Any running appearing animation is aborted
            // first, and input stays locked until OnAppearingFinished or
            // OnAppearingAnimationAborted re-enables it.
            if (CardNavigation.CurrentCard is HomeStopwatchCardQXN900)
            {
                //ConnectingPageから戻ってきた直後
                if (isConnected)
                {
                    if (mAppearingAnimName != null)
                    {
                        AbortAnimation(mAppearingAnimName);
                        mAppearingAnimName = null;
                    }

                    Navigation.IsUserInteractionEnable = false;

                    PrepareConnectedAnimation();
                }
            }

            //BLE OFF POPを表示するか判定
            if (mIsShowBtOffOverlay && mIsFirstTime)
            {
                mIsFirstTime = false;
                //BT OFF POP
                App.Model.ShowBluetoothOffPopupIfNeed();
            }

        }

        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();

            UpdateNavigationBar();

            CardNavigation.OnAppearingFinished();

            // Returns early so that the clock updater, the battery indicator and input are
            // restored only in the completion callback, after the animation ends.
            if (mAppearingAnimation != null)
            {
                Navigation.IsUserInteractionEnable = false;

                CardNavigation.StopClockUpdater();
                mAppearingAnimName = StartAnimation(mAppearingAnimation, mAppearingAnimDuration, null, () =>
                {
                    mAppearingAnimName = null;
                    mAppearingAnimation = null;
                    mStopwatchCard.OnConnectedAnimationCompleted();
                    StartBatteryIndicatorAnimation();
                    CardNavigation.StartClockUpdater();
                    Navigation.IsUserInteractionEnable = true;
                    if (mWatchMask != null)
                    {
                        mLayout.Children.Remove(mWatchMask);
                        mWatchMask = null;
                    }
                }, 30);
                return;
            }

            CardNavigation.StartClockUpdater();
            StartBatteryIndicatorAnimation();

            Navigation.IsUserInteractionEnable = true;
        }

        /// <summary>
        /// Clears the pending animation, removes the mask and shows the watch view fully, then
        /// tells the stopwatch card the animation is over so input can resume.
        /// </summary>
        protected override void OnAppearingAnimationAborted()
        {
            if (mAppearingAnimation != null)
            {
                mAppearingAnimation = null;
                if (mWatchMask != null)
                {
                    mLayout.Children.Remove(mWatchMask);
                    mWatchMask = null;
                }
                CardNavigation.WatchView.Opacity = 1f;
                mStopwatchCard.OnConnectedAnimationCompleted();
                Navigation.IsUserInteractionEnable = true;
            }
        }

        protected override void OnDisappearingStarted()
        {
            Log.Debug("", "HomePageQXN900.OnDisappearingStarted()");
            //BT OFF POP 優先度管理
            mIsShowBtOffOverlay = IsBtOffPopup();
            mIsFirstTime = true;

            base.OnDisappearingStarted();
        }

        /// <summary>
        /// The duration comes from the stopwatch card, and the watch view fades in over the first
        /// 400 ms. For example, a 2000 ms duration gives the range 0 to 0.2.
        /// </summary>
        protected override void PrepareConnectedAnimation()
        {
            mAppearingAnimDuration = mStopwatchCard.ConnectedAnimDuration;
            mAppearingAnimation = new Animation();

            var watchView = CardNavigation.WatchView;
            mAppearingAnimation.Add(0, 400.0 / mAppearingAnimDuration, new Animation((o) =>
            {
                watchView.Opacity = o;
            }, 0, 1));
            // Hidden immediately so that the stopwatch-top mode does not appear before the fade.
            // The card then adds its own steps to the same animation.
            watchView.Opacity = 0;
            watchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_StopWatchTop);

            mStopwatchCard.PrepareConnectedAnimation(mAppearingAnimation, mAppearingAnimDuration);
        }
    }
}
