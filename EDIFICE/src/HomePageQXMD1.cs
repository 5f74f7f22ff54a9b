/*
 * A home page variant that builds four cards (guide, stopwatch, world time, utility), passes
 * itself as each card's owner and, for three of them, as watch provider, and uses
 * CardNavigationControlQXMD1. During appearing, if the stopwatch card is current and
 * InnerUpdateView reports that the battery indicator was set to the charge type, a connected
 * animation is prepared. OnAppearingFinished then plays it with the clock updater stopped and user
 * input disabled. The Bluetooth-off popup check relies on state captured when the page last
 * disappeared.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using CASIO_UI_Kit;
using CASIO_Lib;

namespace EDIFICE
{
    internal class HomePageQXMD1 : HomePage
    {
        /// <summary>
        /// Held so the page can drive the stopwatch card's connected animation and notify it when
        /// that animation ends.
        /// </summary>
        private HomeStopwatchCardQXMD1 mStopwatchCard;
        /// <summary>
        /// Set only in OnDisappearingStarted, so the popup check cannot trigger before the page has
        /// disappeared once.
        /// </summary>
        private bool mIsShowBtOffOverlay = false;

        protected override string ScreenNameForAnalytics { get { return EDIFICE.Resx.ScreenNameResources.sr_edf_home; } }
        protected override string BackgroundSourceName { get { return "qx_md1_bg"; } }

        protected override List<CardItem> CreateCardItems()
        {
            List<CardItem> cardItems = new List<CardItem>();

            cardItems.Add(new HomeGuideCardQXMD1(this, this));

            mStopwatchCard = new HomeStopwatchCardQXMD1(this, this);
            cardItems.Add(mStopwatchCard);

            cardItems.Add(new HomeWorldtimeCardQXMD1(this, this));

            cardItems.Add(new HomeUtilityCardQXMD1(this));

            return cardItems;
        }

        protected override CardNavigationControl CreateNavigationControl(
            GshockAppPage owner,
            IWatchProvider watchProvider,
            string backgroundImage, IList<CardItem> cardItems, uint defaultItemIndex = 0)
        {
            return new CardNavigationControlQXMD1(owner, watchProvider,
                backgroundImage, cardItems, defaultItemIndex);
        }

        /// <summary>
        /// Reset on every disappearing, so the Bluetooth-off popup is requested once between
        /// disappearances.
        /// </summary>
        bool mIsFirstTime = true;

        public HomePageQXMD1(IWatch watch, bool isNewWatch) : base(watch, isNewWatch)
        {
        }

        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            if (Device.RuntimePlatform == Device.Android)
            {
                Navigation.StatusBarBackgroundColor = Xamarin.Forms.Color.Black;
                StatusBarBackgroundVisible = true;
            }

            // 接続直後のアニメーション開始前アニメーション始めに、デフォルトページに戻るアニメーションが始まることを防止する為
            if (Navigation.PageAt(Navigation.CountPages - 1) is ConnectingPage)
            {
                CardNavigation.SetCardIndex(DefaultCardIndex, false);
            }

            bool isSetBatteryIndicatorToChargeType = InnerUpdateView();

            CardNavigation.OnAppearingStarted();

            if (CardNavigation.CurrentCard is HomeStopwatchCardQXMD1)
            {
                if (isSetBatteryIndicatorToChargeType)
                {
                    // Any earlier appearing animation still running is aborted before a new one is
                    // built, and input stays disabled until it finishes.
                    if (mAppearingAnimName != null)
                    {
                        AbortAnimation(mAppearingAnimName);
                        mAppearingAnimName = null;
                    }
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

            if (mAppearingAnimation != null)
            {
                Navigation.IsUserInteractionEnable = false;

                // 再生前に時計を止めるからインナーの０秒と千分の一秒は即時反映される為アニメーション中の表示値も０ではじまる
                CardNavigation.StopClockUpdater();
                // The completion callback clears the animation state, tells the stopwatch card,
                // restarts the battery animation and clock updater, re-enables input and removes
                // the watch mask if one exists.
                mAppearingAnimName = StartAnimation(mAppearingAnimation, mAppearingAnimDuration, null, () =>
                {
                    mAppearingAnimName = null;
                    mAppearingAnimation = null;

                    mStopwatchCard.OnConnectedAnimationCompleted();

                    StartBatteryIndicatorAnimation();
                    CardNavigation.StartClockUpdater();

                    Navigation.IsUserInteractionEnable = true;

                    //
                    // ウォッチマスクが存在するならレイアウターから削除する
                    //
                    if (mWatchMask != null)
                    {
                        mLayout.Children.Remove(mWatchMask);
                        mWatchMask = null;
                    }
                }, 30);
            }
            else
            {
                CardNavigation.StartClockUpdater();

                StartBatteryIndicatorAnimation();

                Navigation.IsUserInteractionEnable = true;
            }
        }

        protected override void OnAppearingAnimationAborted()
        {
            // Does something only if a connected animation was pending. The watch view is forced
            // to full opacity because the fade-in may have stopped partway.
            if (mAppearingAnimation != null)
            {
                mAppearingAnimation = null; // = AbortAnimation

                //
                // ウォッチマスクが存在するならレイアウターから削除する
                //
                if (mWatchMask != null)
                {
                    mLayout.Children.Remove(mWatchMask);
                    mWatchMask = null;
                }
                CardNavigation.WatchView.Opacity = 1;   // フェードイン停止

                mStopwatchCard.OnConnectedAnimationCompleted();

                Navigation.IsUserInteractionEnable = true;
            }
        }

        protected override void OnDisappearingStarted()
        {
            Log.Debug("", "HomePageQXMD1.OnDisappearingStarted()");
            // Captures whether the Bluetooth-off popup applies for use on the next appearance.
            mIsShowBtOffOverlay = IsBtOffPopup();
            mIsFirstTime = true;
            base.OnDisappearingStarted();
        }

        #region 接続直後のアニメーション

        /// <summary>
        /// 接続直後のアニメーションの作成
        ///  着地点でウォッチをフェードインする
        /// </summary>
        /// <remarks>
        /// 作成前に必要なこと
        ///  ストップウォッチのバッテリを充電中にする
        /// </remarks>
        protected override void PrepareConnectedAnimation()
        {
            // Relies on mStopwatchCard, which CreateCardItems creates. The watch fade uses the
            // first 400 ms as a fraction of the card's duration; a 1600 ms duration gives 0.25.
            // The watch starts at opacity 0 in stopwatch top mode, and the stopwatch card adds its
            // own steps to the same Animation.
            mAppearingAnimDuration = mStopwatchCard.ConnectedAnimDuration;
            mAppearingAnimation = new Animation();

            WatchView watchView = CardNavigation.WatchView;
            mAppearingAnimation.Add(0, 400.0 / mAppearingAnimDuration, new Animation(x =>
            {
                watchView.Opacity = x;
            }, 0, 1));
            watchView.Opacity = 0;
            watchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_StopWatchTop);

            mStopwatchCard.PrepareConnectedAnimation(mAppearingAnimation, mAppearingAnimDuration);
        }

        #endregion
    }
}
