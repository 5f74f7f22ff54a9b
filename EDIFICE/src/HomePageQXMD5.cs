/*
 * Customises the home page for this model. It supplies the analytics screen name, the background
 * asset, a navigation control of its own type, and four cards added as guide, stopwatch, world
 * time and utility. The stopwatch card is kept in a field for later calls. When the page appears
 * with the stopwatch card current and InnerUpdateView reports a watch-state change, user input is
 * disabled and a connected animation is prepared. OnAppearingFinished plays that animation, and
 * its completion callback or OnAppearingAnimationAborted re-enables input and finishes the
 * stopwatch card. The Bluetooth-off popup is decided when the page disappears and acted on at most
 * once on the next appearance.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using CasioEventLogger;
namespace EDIFICE
{
    /// <summary>
    /// QXMD5 向けにカスタマイズしたホーム画面ページを提供する。
    /// </summary>
    internal class HomePageQXMD5 : HomePage
    {
        /// <summary>
        /// この画面の解析用表示名
        /// </summary>
        protected override string ScreenNameForAnalytics
        {
            get
            {
                return Resx.ScreenNameResources.sr_edf_home;
            }
        }

        /// <summary>
        /// 背景画像を管理するアセット名
        /// </summary>
        protected override string BackgroundSourceName
        {
            get
            {
                return "qx_md1_bg";
            }
        }

        /// <summary>
        /// 表示するカードのリストを作成する
        /// </summary>
        /// <returns>カードのリスト</returns>
        protected override List<CardItem> CreateCardItems()
        {
            // The page passes itself as both owner and watch provider to the first three cards,
            // while the utility card takes only the owner. The stopwatch card is also stored
            // because the connected-animation methods below call into it.
            List<CardItem> items = new List<CardItem>();

            // ガイド画面
            items.Add(new HomeGuideCardQXMD5(this, this));

            // ストップウォッチ画面
            mStopwatchCard = new HomeStopwatchCardQXMD5(this, this);
            items.Add(mStopwatchCard);

            // ワールドタイム画面
            items.Add(new HomeWorldtimeCardQXMD5(this, this));

            // ユーテリティー画面
            items.Add(new HomeUtilityCardQXMD5(this));

            return items;
        }

        /// <summary>
        /// カードの移動を容易にする GUI 部品を生成する
        /// </summary>
        /// <param name="owner">部品を使う Page</param>
        /// <param name="watchProvider">カードに表示する時計情報</param>
        /// <param name="backgroundImage">背景画像</param>
        /// <param name="cardItems">表示する各ページのカード</param>
        /// <param name="defaultItemIndex">初期表示カードのインデックス</param>
        /// <returns>生成した GUI 部品のインスタンス</returns>
        protected override CardNavigationControl CreateNavigationControl(GshockAppPage owner, IWatchProvider watchProvider, string backgroundImage, IList<CardItem> cardItems, uint defaultItemIndex = 0)
        {
            return new CardNavigationControlQXMD5(owner, watchProvider, backgroundImage, cardItems, defaultItemIndex);
        }
        /// <summary>
        /// ホーム画面への復帰後の最初の起動かどうか
        /// </summary>
        bool mIsFirstTime = true;

        /// <summary>
        /// ストップウォッチ画面の情報
        /// </summary>
        HomeStopwatchCardQXMD5 mStopwatchCard;

        /// <summary>
        /// 再開時に Bluetooth Off のポップアップを表示するかどうか
        /// </summary>
        bool mIsShowBtOffOverlay = false;
        /// <summary>
        /// <see cref="HomePageQXMD5"/> クラスのインスタンスを生成する。
        /// </summary>
        /// <param name="watch">この画面の初期表示で使う腕時計</param>
        /// <param name="isNewWatch">腕時計に情報が新規登録されたかどうか</param>
        public HomePageQXMD5(CASIO_Lib.IWatch watch, bool isNewWatch)
            : base(watch, isNewWatch)
        {
        }

        /// <summary>
        /// 表示開始時の処理。
        /// </summary>
        protected override void OnAppearingStarted()
        {
            // 親クラスのメソッドの実行
            base.OnAppearingStarted();

            if (Device.RuntimePlatform == "Android")
            {
                // On Android only, the status bar background is set to black and made visible.
                Navigation.StatusBarBackgroundColor = Color.Black;
                StatusBarBackgroundVisible = true;
            }

            // Guide card を一番最初に表示
            if (Navigation.PageAt(Navigation.CountPages - 1) is ConnectingPage)
            {
                // When the topmost page in the navigation stack is a ConnectingPage, the card
                // index is reset to DefaultCardIndex before the view is updated.
                CardNavigation.SetCardIndex(DefaultCardIndex, false);
            }

            // 画面に表示する情報の更新
            bool watchStateUpdated = InnerUpdateView();

            // カードの表示開始処理
            CardNavigation.OnAppearingStarted();

            if (CardNavigation.CurrentCard is HomeStopwatchCardQXMD5)
            {
                // 現在表示中のページがストップウォッチかつ腕時計の情報を更新するならアニメーションの初期化
                if (watchStateUpdated)
                {
                    // A still-running appearing animation is aborted and its name cleared before a
                    // new one is prepared. Input then stays disabled until the completion callback
                    // or OnAppearingAnimationAborted turns it back on.
                    if (this.mAppearingAnimName != null)
                    {
                        AbortAnimation(this.mAppearingAnimName);
                        this.mAppearingAnimName = null;
                    }
                    // 操作禁止状態にしておく
                    Navigation.IsUserInteractionEnable = false;
                    PrepareConnectedAnimation();
                }
            }

            // mIsShowBtOffOverlay starts false, so the first appearance never shows the popup.
            // After that it holds the IsBtOffPopup result captured at the last disappearance, and
            // mIsFirstTime limits the call to once per return.
            if (mIsShowBtOffOverlay && this.mIsFirstTime)
            {
                this.mIsFirstTime = false;
                App.Model.ShowBluetoothOffPopupIfNeed();
            }
        }

        /// <summary>
        /// 表示開始終了時の処理。
        /// </summary>
        protected override void OnAppearingFinished()
        {
            // 親クラスのメソッドの実行
            base.OnAppearingFinished();

            // ナビゲーションバーの状態更新
            this.UpdateNavigationBar();

            // カードの表示内部処理
            CardNavigation.OnAppearingFinished();

            // mAppearingAnimation is non-null only after PrepareConnectedAnimation. While it
            // plays, the clock updater is stopped and input is disabled.
            if (mAppearingAnimation != null)
            {
                // 操作禁止状態にしておく
                Navigation.IsUserInteractionEnable = false;
                CardNavigation.StopClockUpdater();

                // 接続時アニメーションの開始
                mAppearingAnimName = StartAnimation(mAppearingAnimation, mAppearingAnimDuration, null, () =>
                {
                    mAppearingAnimName = null;
                    mAppearingAnimation = null;

                    mStopwatchCard.OnConnectedAnimationCompleted();

                    // バッテリーインジケータアニメーションの開始
                    StartBatteryIndicatorAnimation();
                    CardNavigation.StartClockUpdater();
                    Navigation.IsUserInteractionEnable = true;
                    if (mWatchMask != null)
                    {
                        mLayout.Children.Remove(mWatchMask);
                        mWatchMask = null;
                    }
                }, 30);
            }
            else
            {
                // Without a connected animation, the clock updater, battery animation and input
                // are restored at once.
                CardNavigation.StartClockUpdater();

                // バッテリーインジケータアニメーションの開始
                StartBatteryIndicatorAnimation();
                Navigation.IsUserInteractionEnable = true;
            }
        }

        /// <summary>
        /// 表示開始アニメーションが中止された場合の処理。
        /// </summary>
        protected override void OnAppearingAnimationAborted()
        {
            // Applies the connected animation's end state directly: the animation is cleared, the
            // mask removed, the watch drawing made fully opaque, the stopwatch card finished and
            // input re-enabled.
            if (mAppearingAnimation != null)
            {
                // 接続時アニメーションを終了状態にする
                mAppearingAnimation = null;
                if (mWatchMask != null)
                {
                    mLayout.Children.Remove(mWatchMask);
                    mWatchMask = null;
                }
                CardNavigation.WatchView.Opacity = 1;
                mStopwatchCard.OnConnectedAnimationCompleted();
                Navigation.IsUserInteractionEnable = true;
            }
        }

        /// <summary>
        /// 終了状態になる遷移が開始された際の処理。
        /// </summary>
        protected override void OnDisappearingStarted()
        {
            CASIO_Lib.Log.Debug("", "HomePageQXMD5.OnDisappearingStarted()");

            // ポップアップ表示判定は非表示直前のタイミングで
            mIsShowBtOffOverlay = IsBtOffPopup();

            // 再表示時のポップアップ表示判定のために初期化を行う
            this.mIsFirstTime = true;

            // 親クラスのメソッドの実行
            base.OnDisappearingStarted();
        }

        /// <summary>
        /// 接続状態の確立を伝えるアニメーションのための準備。
        /// </summary>
        protected override void PrepareConnectedAnimation()
        {
            // 時計の表示をフェードインさせるアニメーション
            mAppearingAnimDuration = mStopwatchCard.ConnectedAnimDuration;
            // The animation length comes from the stopwatch card, and the watch fade takes its
            // first 400 ms as a fraction of that length. The stopwatch card then adds its own
            // parts to the same Animation.
            mAppearingAnimation = new Animation();

            WatchView watchView = CardNavigation.WatchView;
            mAppearingAnimation.Add(0, 400.0 / mAppearingAnimDuration, new Animation((e) =>
            {
                watchView.Opacity = e;
            }, 0, 1));
            // Set to 0 now so the watch drawing stays hidden between this preparation and the
            // start of the animation in OnAppearingFinished.
            watchView.Opacity = 0;

            // 時計の表示をストップウォッチ表示に更新する
            watchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_StopWatchTop);

            // ストップウォッチ部のアニメーション
            mStopwatchCard.PrepareConnectedAnimation(mAppearingAnimation, mAppearingAnimDuration);
        }
    }
}
