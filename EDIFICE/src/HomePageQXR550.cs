/*
 * Builds the home page for this model from four cards: guide, stopwatch, world time and utility.
 * It uses a model-specific navigation control. When the page appears, it refreshes the layout and,
 * if the stopwatch card is current and a connect animation should run, builds that animation with
 * the stopwatch card. OnAppearingFinished then plays it with interaction locked and the clock
 * updater paused. The page also shows a Bluetooth-off popup at most once per return, and pushes
 * the walkthrough once per watch identifier after waiting for the navigation stack to settle.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AdobeAnalytics;
using CASIO_Lib;
using CasioEventLogger;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
	class HomePageQXR550 : HomePage
	{
        protected override string ScreenNameForAnalytics
        {
            get { return ScreenNameResources.sr_edf_home; }
        }

		protected override string BackgroundSourceName
		{
			get { return "qx_md1_bg"; }
		}
		
        /// <summary>
        /// Kept because the connected-animation setup and its completion and abort paths all call
        /// into this card.
        /// </summary>
        HomeStopwatchCardQXR550 mStopwatchCard;

        /// <summary>
        /// These two flags are recorded in OnDisappearingStarted and consumed in
        /// OnAppearingStarted, so the Bluetooth-off popup is tried at most once per return to this
        /// page.
        /// </summary>
        bool mIsShowBtOffOverlay = false;
        bool mIsCalledWalkthrough = false;
        bool mIsFirstTime = true;

        protected override List<CardItem> CreateCardItems()
        {
            List<CardItem> result = new List<CardItem>();
            
            // The page passes itself as both owner and watch provider.
            result.Add(new HomeGuideCardQXR550(this, this));

            mStopwatchCard = new HomeStopwatchCardQXR550(this, this);
            result.Add(mStopwatchCard);

            result.Add(new HomeWorldtimeCardQXR550(this, this));
            result.Add(new HomeUtilityCardQXR550(this));
            return result;
        }

        protected override CardNavigationControl CreateNavigationControl(GshockAppPage owner, IWatchProvider watchProvider, string backgroundImage, IList<CardItem> cardItems, uint defaultItemIndex = 0)
        {
            return new CardNavigationControlQXR550( owner, watchProvider, backgroundImage, cardItems, defaultItemIndex);
        }

        public HomePageQXR550(IWatch watch, bool isNewWatch) : base(watch, isNewWatch)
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

            // ペアリング画面等からの戻りの場合は、ページ遷移状態を解消してからレイアウト再構築
            if (Navigation.PageAt(Navigation.CountPages - 1) is ConnectingPage)
            {
                // ページスイッチ中にコネクト画面が返ってきた場合は、たまに見た目が崩れることがあるため、強制的に0ページに戻します
                CardNavigation.SetCardIndex(DefaultCardIndex, animated:false);
            }

            // レイアウト情報の更新
            bool bIsAnimatationStarted = InnerUpdateView();

            CardNavigation.OnAppearingStarted();

            // Only when the stopwatch card is current and InnerUpdateView reported true does this
            // run. Any pending appearing animation is aborted, interaction is locked, and the
            // connected animation is built for OnAppearingFinished to play.
            if (CardNavigation.CurrentCard is HomeStopwatchCardQXR550)
            {
                if (bIsAnimatationStarted)
                {
                    // レイアウト非対応の画面からコネクト状態になった場合は、ここでキャンセルする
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

			// When a connected animation was prepared, the clock updater pauses while it plays.
			// Its completion clears both fields, notifies the stopwatch card, restarts the clock
			// and battery indicator, and unlocks interaction. Without one, the same restart and
			// unlock happen at once.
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
			if (mAppearingAnimation != null)
			{
				mAppearingAnimation = null;
                // Undoes the zero opacity set in PrepareConnectedAnimation.
                CardNavigation.WatchView.Opacity = 1;

				mStopwatchCard.OnConnectedAnimationCompleted();

				Navigation.IsUserInteractionEnable = true;
			}
		}

        protected override void OnDisappearingStarted()
        {
            mIsShowBtOffOverlay = IsBtOffPopup();
            mIsFirstTime = true;
            base.OnDisappearingStarted();
        }

        internal void ShowWalkthroughPage(CardItem aCardItem)
        {
            // Demo mode never shows the walkthrough or the Bluetooth-off popup.
            if(App.Model.IsDemoMode)
            {
                return;
            }
            bool isCall = false;
            // The first call that gets true from OneceCallWalkthroughPage latches the flag and
            // skips the Bluetooth check on that same call. A false result leaves the flag clear,
            // so the next call retries. Later calls only check for the Bluetooth-off popup.
            if (mIsCalledWalkthrough == false)
            {
                mIsCalledWalkthrough = OneceCallWalkthroughPage();
                isCall = true;
            }
            if(isCall == false)
            {
                // BT OFFであれば、OFFの画面を表示
                if (IsBtOffPopup() == true)
                {
                    ShowBtOffPopup();
                }
            }
        }

        /// <summary>
        /// Returns false only from the two foreground checks, so the caller retries. It returns
        /// true even when the walkthrough was already shown for this watch.
        /// </summary>
        private bool OneceCallWalkthroughPage()
        {
            // Androidの場合のみ
            if (!DependencyService.Get<IDependencyUtils>().IsApplicationInForeground()
                && Device.RuntimePlatform == Device.Android)
            {
                // アプリ非アクティブ時（finishタイミング）は表示しない
                return false;
            }

            if (!DependencyService.Get<IDependencyUtils>().IsMainPageInForeground())
            {
                // アプリトップページ以外の場合は表示させない
                return false;
            }

            // The walkthrough is shown only when it has not yet been recorded for this watch
            // identifier.
            if (!AppSettings.Instance.IsShowWalkThrough(this.Watch.Identifier))
            {
                // 割込み時はユーザ操作を受け付けない
                IsUserInteractionEnable = false;

                // 表示中のポップアップ、GlobalAlertを削除する
                DismissGlobalAlert();
                DismissAlert();

                // Polls every 50 until this page is the only page and at index 0, giving up after
                // 10000. If it settles, the walkthrough is pushed on the main thread unless the
                // page is disappearing. Interaction is re-enabled in every outcome.
                Task.Run(async () =>
                {
                    int timeout = 10000;
                    var start = DateTime.Now;

                    CasioNavigationPage navigation = Navigation;
                    while (navigation.CountPages > 1 ||
                            navigation.PageIndex(this) != 0)
                    {
                        await Task.Delay(50);
                        if ((DateTime.Now - start).TotalMilliseconds > timeout)
                        {
                            break;
                        }
                    }

                    if (navigation.CountPages == 1 &&
                        navigation.PageIndex(this) == 0)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (State != PageState.DisappearingIndex)
                            {
                                // Walktthoughに先行してFap画面が表示された場合、Walkthrough画面に遷移しない為、フラグをリセットする
                                App.Model.IsShouldReturnHomeFromTF = false;
                                WalkthroughPageQXR550 sWalkthroughPage = new WalkthroughPageQXR550(true);
                                Navigation.Push(sWalkthroughPage, AppModel.CreateBackgroundView(false), false);
                                // Recorded only after the push, so a run that is skipped or
                                // disappears will be tried again on a later call.
                                AppSettings.Instance.ShowWalkThrough(this.Watch.Identifier, true);
                            }
                            // ユーザ操作を受け付ける状態に戻す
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
            // The total length comes from the stopwatch card. The watch view fades in over the
            // first 400 of it.
            mAppearingAnimDuration = mStopwatchCard.ConnectedAnimDuration;

            mAppearingAnimation = new Animation();

            WatchView watchView = CardNavigation.WatchView;

            mAppearingAnimation.Add(0, 400.0 / mAppearingAnimDuration, new Animation((double o) =>
            {
                watchView.Opacity = o;
            }, 0, 1));

            // The watch view is hidden and switched to stopwatch-top mode before the animation
            // starts, so the fade reveals that mode.
            watchView.Opacity = 0;
            watchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_StopWatchTop);

            // The stopwatch card adds its own parts to the same animation object, so both play on
            // one timeline.
            mStopwatchCard.PrepareConnectedAnimation(mAppearingAnimation, mAppearingAnimDuration);
        }
    }
}
