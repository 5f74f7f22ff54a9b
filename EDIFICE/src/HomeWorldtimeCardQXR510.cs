/*
 * Builds the home-screen card that shows the watch's home city and world city side by side with
 * live clocks, plus the date the watch time was last adjusted, and lets the user swap the two
 * cities. Lifecycle overrides refresh the label and the city views from whichever IWatch the
 * provider returns, and a BLEManager event updates a city view when the watch reports a changed
 * time state. Swapping is a three-step flow. The swap button runs a 6.5-second scripted animation
 * that dims the card and moves the watch hands. The send button writes the swap to a connected
 * watch, whose write response runs the finish animation, while cancel fades out a screen capture
 * as the views are reset underneath. The swap state lives in the fade and translate view lists,
 * the city clones and the saved watch Y position, and RevertViewsAfterSwapAnimation restores all
 * of it whenever the card appears, disappears or a swap animation is aborted.
 */
using static EDIFICE.Resx.AppResources;
using Xamarin.Forms;
using CASIO_Lib;
using Native = CASIO_Lib.Native;
using CASIO_UI_Kit;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading.Tasks;

namespace EDIFICE
{
    /// <summary>
    /// ホーム>ワールドタイムカードのViewを生成する
    /// </summary>
    class HomeWorldtimeCardQXR510 : CardItem
    {
        /// <summary>
        /// Keeps the WorldTime analytics state to one report per card instance; it is cleared only
        /// after a report is sent, so it stays true for as long as the last connection kind is
        /// Demo.
        /// </summary>
        private bool mIsFirstTime = true;

        /// <summary>
        /// Queries the provider on every read, so two reads in one method can return different
        /// objects, and yields null when no provider was passed in. RefreshCityInfo and the click
        /// handlers copy it into a local once and test that copy.
        /// </summary>
        internal IWatch Watch
        {
            get
            {
                return (mWatchProvider != null)
                    ? mWatchProvider.GetWatch()
                    : null;
            }
        }

        private const double SWAP_BUTTON_ICON_WIDTH = 22;   //!< 裏表時刻の差し替えボタンのアイコンの幅
        private const double SWAP_BUTTON_ICON_HEIGHT = 14;  //!< 裏表時刻の差し替えボタンのアイコンの高さ
        /// <summary>
        /// The swap icon is 22 by 14 but the tappable button is 44 square, so InitContent pads it
        /// by (44 - 22) / 2 = 11 horizontally and (44 - 14) / 2 = 15 vertically.
        /// </summary>
        private const double SWAP_BUTTON_SIZE = 44;         //!< 裏表時刻の差し替えボタンのサイズ
        private const double SEND_BUTTON_TEXT_SIZE = 14;    //!< 裏表時刻の設定書き込みボタンのテキストのサイズ
        private const double CANCEL_BUTTON_TEXT_SIZE = 13;  //!< 裏表時刻の操作キャンセルボタンのテキストのサイズ
        private const double CANCEL_BUTTON_HEIGHT = 65;     //!< 裏表時刻の操作キャンセルボタンの高さ

        /// <summary>
        /// The leading space separates the date from the time_adjusted prefix it is appended to,
        /// and H gives a 24-hour hour without a leading zero.
        /// </summary>
        private const string ADJUSTMENT_FORMAT = " MMM.dd,yyyy H:mm";       //!< 時間更新日付フォーマット

        /// <summary>
        /// Durations in milliseconds, handed to the base card in the constructor.
        /// </summary>
        private const uint SWIPE_ANIM_DURATION = 600;
        private const uint PAGE_SHOW_ANIM_DURATION = 400;
        private const uint PAGE_HIDE_ANIM_DURATION = 300;

        /// <summary>
        /// Used for every formatted adjustment date, so month abbreviations come out in English
        /// whatever the device locale is.
        /// </summary>
        private static readonly CultureInfo CULTUREINFO_US = new CultureInfo("en-US");           //!< US文化設定

        private readonly IWatchProvider mWatchProvider;
        /// <summary>
        /// The card subscribes to this singleton's OnCurrentTimeStateUpdated in the constructor and
        /// queries it for registered watches and time-state differences.
        /// </summary>
        private readonly BLEManager mBLEManager = BLEManager.Instance;

        private CasioLabel mAdjustedLabel;          //!< 時間調整日付テキスト
        private HomeWorldtimeCityInfoViewQXR510 mWtInfoView;      //!< WTCityの情報のView
        private CasioImage mWtInfoViewBg;           //!< WTCityの情報のViewの背景View
        private HomeWorldtimeCityInfoViewQXR510 mHtInfoView;      //!< HTCityの情報のView
        private CasioImage mHtInfoViewBg;           //!< HTCityの情報のViewの背景View
        private CasioImageButton mSwapButton;       //!< 裏表時刻の差し替えボタン
        private CasioButton mWorldtimeButton;       //!< ワールドタイム画面に遷移するボタン
        private CasioButton mSendButton;            //!< 裏表時刻の設定書き込みボタン
        private CasioButton mCancelButton;          //!< 裏表時刻の操作キャンセルボタン
        private CasioLabel mMessageLabel;           //!< 裏表時刻の案内テキスト
        private BoxView mMaskView;                  //!< 裏表時刻の操作中のマスクView
        private CasioImage mCancelView;             //!< 裏表時刻の操作破棄アニメーション用のView
        private LoadingOverlay mOverlay;            //!< オーバーレイ

        /// <summary>
        /// Clones taken from the connected watch when the swap animation starts, so the swapped
        /// display keeps a fixed picture even while live city data changes. Both are reset to null
        /// by the finish, cancel and revert paths.
        /// </summary>
        private City mWtCityForSwap;                //!< 裏表時刻の設定アニメーション実行開始時点のWorldTimeCity
        private City mHtCityForSwap;                //!< 裏表時刻の設定アニメーション実行開始時点のHomeTimeCity

        /// <summary>
        /// Filled by ExecuteSwapHtWtAnimation and cleared together by the finish animation, the
        /// cancel animation and RevertViewsAfterSwapAnimation. Each restore path walks these lists,
        /// so a view changed during the swap must be listed here to be put back.
        /// </summary>
        private List<View> mFadedOutViews = new List<View>();       //!< 裏表時刻の設定アニメーション時にフェードアウトするView
        private List<View> mFadedInViews = new List<View>();        //!< 裏表時刻の設定アニメーション時にフェードインするView
        private List<View> mTranslatedViews = new List<View>();     //!< 裏表時刻の設定アニメーション時に平行移動するView
        /// <summary>
        /// Names returned by HomePage.StartAnimation, compared in OnAnimationAborted to detect that
        /// a swap animation was cut short; each is reset to null when its animation finishes.
        /// </summary>
        private string mSwapAnimName;               //!< 裏表時刻の設定アニメーションの名前
        private string mSwapFinishAnimName;         //!< 裏表時刻の設定アニメーションの名前
        /// <summary>
        /// Watch view TranslationY captured just before the swap moves it down; the finish, cancel
        /// and revert paths all move it back to this value.
        /// </summary>
        private double mWatchTransYBeforeSwap;      //!< 裏表時刻の設定アニメーション開始時点でのWatchViewのY位置

        /// <summary>
        /// UTC time at construction; shown as the initial adjustment date and used as the base time
        /// in demo mode.
        /// </summary>
        private DateTime mDateCreated;              //!< 時間調整日付テキストのデータ

        private CardNavigationControl mCardNavigation;

        /// <summary>
        /// Swap mode starts when ExecuteSwapHtWtAnimation adds the three fade-in views and ends
        /// when any restore path clears the list.
        /// </summary>
        private bool IsInSwapCity => mFadedInViews.Count > 0;       //!< 裏表時刻の操作中か否か

        /// <summary>
        /// Content height below the status bar; the watch is centred at 33% of it normally and at
        /// 45% of it during the swap.
        /// </summary>
        private double SCREEN_HEIGHT => App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT;

        /// <summary>
        /// カードのナビゲーションをセット
        /// </summary>
        public override CardNavigationControl CardNavigation
        {
            get
            {
                return mCardNavigation;
            }
            set
            {
                // The setter forwards the control to both city info views, so whatever control is
                // assigned after construction reaches them too.
                mCardNavigation = value;

                mHtInfoView.CardNavigation = mCardNavigation;
                mWtInfoView.CardNavigation = mCardNavigation;
            }
        }

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="watchProvider">Watch取得用メソッドを持つクラス</param>
        /// <param name="owner">オーナー</param>
        public HomeWorldtimeCardQXR510(IWatchProvider watchProvider, GshockAppPage owner) : base()
        {
            // The provider must be stored before InitContent, and before any lifecycle call,
            // because the Watch property reads it.
            mWatchProvider = watchProvider;

            TabTitle = world_time_big;

            // アニメーションの設定
            SwipeAnimDuration = SWIPE_ANIM_DURATION;
            PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
            PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;

            // Subscribed once for the card's lifetime; the handler filters by the current watch's
            // identifier.
            mBLEManager.OnCurrentTimeStateUpdated += BLEManager_OnCurrentTimeStateUpdated;

            // Taken before InitContent, which formats it into the initial adjustment label.
            mDateCreated = DateTime.UtcNow;

            InitContent();
        }

        #endregion

        /// <summary>
        /// Creates every view the card uses and wraps each one in a CardItemElement added to
        /// Elements. LayoutContents later finds each element through FindElement to assign bounds,
        /// so any view positioned there must first be registered here. The mask is the only element
        /// flagged IsBehindWatch.
        /// </summary>
        private void InitContent()
        {
            var theme = App.Model.AppTheme();

            // 裏表時刻の操作中のマスクView
            mMaskView = new BoxView()
            {
                BackgroundColor = Color.Black,
                InputTransparent = true,
            };
            // The mask is input-transparent, so even while it covers the card during a swap it
            // never takes taps meant for the cancel or send buttons.
            Elements.Add(new CardItemElement()
            {
                View = mMaskView,
                IsBehindWatch = true,
            });

            // 時間調整日付テキスト
            mAdjustedLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_TimeAdjusted",
                DesignFont = theme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
                TextColor = Color.FromHex("#CCCCCC"),
                FontSize = 11,
                Text = "" + time_adjusted + mDateCreated.ToLocalTime().ToString(ADJUSTMENT_FORMAT, CULTUREINFO_US)
            };
            Elements.Add(new CardItemElement()
            {
                View = mAdjustedLabel,
            });

            // ワールドタイム情報View（WTCity＋HTCity）
            mWtInfoViewBg = new CasioImage()
            {
                Source = "cmn_timebase_worldtime"
            };
            Elements.Add(new CardItemElement()
            {
                View = mWtInfoViewBg
            });
            // The home-time background passes touches through, unlike the world-time background,
            // which LayoutContents covers with the transparent worldtime button.
            mHtInfoViewBg = new CasioImage()
            {
                Source = "cmn_timebase_hometime",
                InputTransparent = true,
            };
            Elements.Add(new CardItemElement()
            {
                View = mHtInfoViewBg
            });
            // The home-time view is built with true and made input-transparent; the world-time
            // view below is built with false and stays hit-testable.
            mHtInfoView = new HomeWorldtimeCityInfoViewQXR510(CardNavigation, true)
            {
                InputTransparent = true,
            };
            Elements.Add(new CardItemElement()
            {
                View = mHtInfoView
            });
            mWtInfoView = new HomeWorldtimeCityInfoViewQXR510(CardNavigation, false);
            Elements.Add(new CardItemElement()
            {
                View = mWtInfoView
            });

            // ワールドタイム画面に遷移するボタン
            mWorldtimeButton = new CasioButton()
            {
                AutomationId = "ATImage_Disclosure",
                BackgroundColor = Color.Transparent
            };
            // Opens the WorldtimePage, but only for a connected watch outside swap mode.
            mWorldtimeButton.Clicked += MWorldtimeButton_Clicked;
            Elements.Add(new CardItemElement()
            {
                View = mWorldtimeButton
            });

            // 裏表時刻の設定書き込みボタン
            mSendButton = new CasioButton()
            {
                AutomationId = "ATButton_Send",
                Style = SettingsStyle.SettingButtonStyle(),
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH),
                FontSize = SEND_BUTTON_TEXT_SIZE,
                TextColor = theme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
                Source = theme.GetImageString(AppTheme.IMAGE_SEND_WATCH_ANALOG),
                Text = send_setting_to_watch
            };
            // Starts the BLE write of the swapped cities once the swap animation has revealed this
            // button.
            mSendButton.Clicked += MSendButton_Clicked;
            Elements.Add(new CardItemElement()
            {
                View = mSendButton
            });

            // 裏表時刻の操作キャンセルボタン
            mCancelButton = new CasioButton()
            {
                AutomationId = "ATButton_Cancel",
                BackgroundColor = Color.Transparent,
                Text = cancel,
                TextColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
                FontSize = CANCEL_BUTTON_TEXT_SIZE,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                HeightRequest = CANCEL_BUTTON_HEIGHT,
                Spacing = 0,
            };
            // Also called directly with null arguments by OnBackButtonPressed.
            mCancelButton.Clicked += MCancelButton_Clicked;
            Elements.Add(new CardItemElement()
            {
                View = mCancelButton
            });

            // 裏表時刻の案内テキスト
            mMessageLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_Guide",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start,
                Text = "" + switch_between_main_time_and_world_time,
                FontSize = 12,
                InputTransparent = true,
            };
            Elements.Add(new CardItemElement()
            {
                View = mMessageLabel
            });

            // 裏表時刻の差し替えボタン
            mSwapButton = new CasioImageButton()
            {
                AutomationId = "ATButton_Swap",
                Source = "cmn_button_exchange_time",
                WidthRequest = SWAP_BUTTON_ICON_WIDTH,
                HeightRequest = SWAP_BUTTON_ICON_HEIGHT,
                Padding = new Thickness((SWAP_BUTTON_SIZE - SWAP_BUTTON_ICON_WIDTH) / 2, (SWAP_BUTTON_SIZE - SWAP_BUTTON_ICON_HEIGHT) / 2),
            };
            // Entry point of the swap flow; it may first ask the user to confirm through a
            // time-out-of-sync alert.
            mSwapButton.Clicked += MSwapButton_Clicked;
            Elements.Add(new CardItemElement()
            {
                View = mSwapButton
            });

            // Starts hidden and transparent; the cancel animation loads a full-screen capture into
            // it and fades it out.
            mCancelView = new CasioImage()
            {
                Opacity = 0,
                IsVisible = false
            };
            Elements.Add(new CardItemElement()
            {
                View = mCancelView
            });
        }

        /// <summary>
        /// Viewの配置
        /// </summary>
        /// <param name="parentWidth">親コンテナの幅</param>
        /// <param name="parentHeight">親コンテナの高さ</param>
        public override void LayoutContents(double parentWidth, double parentHeight)
        {
            // Positions every registered element in absolute card coordinates and then lays out
            // both city views. The city row sits 227 above the bottom of the card, which is 62
            // plus 165.
            var deps = DependencyService.Get<IDependencyUtils>();

            Log.Debug("", "HomeWorldtimeCardQXR510.LayoutContents({0}, {1})", parentWidth, parentHeight);

            // CardItemでの初期化
            base.LayoutContents(parentWidth, parentHeight);

            // WatchBodyの配置
            double watchWidth = CardNavigation.WatchView.BODY_WIDTH;
            // The watch body is centred horizontally, with its vertical centre at 33% of
            // SCREEN_HEIGHT below the status bar. With a 20 status bar, a 600 screen height and a
            // 300 body height, the body top is 20 + 198 - 150 = 68.
            double watchHeight = CardNavigation.WatchView.BODY_HEIGHT;
            double watchX = (parentWidth - watchWidth) / 2;
            double watchY = CasioViewConstants.STATUS_BAR_HEIGHT
                          + 0.33d * SCREEN_HEIGHT
                          - watchHeight / 2;

            // Also read by the swap animation as the starting Y from which the watch is moved to
            // 45%.
            WatchBounds = new Rectangle(watchX, watchY, watchWidth, watchHeight);

            // 時間調整日付テキストの配置
            double cardBottom = (parentHeight - 62 - 165);
            double adjustViewWidth = 169;
            // The label height is measured through the platform service, so the label can be
            // placed exactly 10 above the city row.
            double adjustViewHeight = deps.GetHeight2(mAdjustedLabel);
            double adjustViewX = (parentWidth - adjustViewWidth) / 2;
            double adjustViewY = cardBottom       // 62: WorldtimePageへのリンクのあるカードの高さ、165: 都市情報Viewの高さ
                               - 10
                               - adjustViewHeight;
            FindElement(mAdjustedLabel).Bounds = new Rectangle(adjustViewX, adjustViewY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize);

            double halfWidth = parentWidth / 2;
            double eachCityWidth = 148;
            double eachCityHeight = 165;
            // HomeCity＋WorldCityのViewの配置
            double wtX = halfWidth - 4 - eachCityWidth;
            var cityRect = new Rectangle(wtX, cardBottom, 2 * eachCityWidth + 8, eachCityHeight);
            // Both info views get the full two-cell rect and arrange their own halves; only the
            // backgrounds and the worldtime button are split per cell.
            FindElement(mWtInfoView).Bounds = cityRect;

            // WorldCityの背景Viewの配置
            var wtRect = new Rectangle(wtX, cardBottom, eachCityWidth, eachCityHeight);
            FindElement(mWtInfoViewBg).Bounds = wtRect;

            // ワールドタイム画面に遷移するボタンの配置
            FindElement(mWorldtimeButton).Bounds = wtRect;

            // 時刻差し替えボタン設置位置
            double swapButtonX = (parentWidth - SWAP_BUTTON_SIZE) / 2;
            // The 44 square swap button is centred both on the card and on the city row, so it
            // straddles the 8 gap and overlaps each background by 18.
            double swapButtonY = cardBottom + eachCityHeight / 2 - SWAP_BUTTON_SIZE / 2;
            var swapButtonRect = new Rectangle(swapButtonX, swapButtonY, SWAP_BUTTON_SIZE, SWAP_BUTTON_SIZE);
            FindElement(mSwapButton).Bounds = swapButtonRect;

            // HomeCityのViewの配置
            FindElement(mHtInfoView).Bounds = cityRect;

            // HomeCityの背景Viewの配置
            FindElement(mHtInfoViewBg).Bounds = wtRect.Offset(eachCityWidth + 8, 0);

            // HomeCity＋WorldCityのレイアウト
            mHtInfoView.LayoutContents(cityRect.Width);
            // Both views lay out against the same combined width, which lets the swap animation
            // slide labels by one cell plus gap, 156, into the other half.
            mWtInfoView.LayoutContents(cityRect.Width);
            
            // 裏表時刻の設定書き込みボタン
            double sendButtonX = 0;
            double sendButtonY = parentHeight; // アニメーション開始時は見えない位置に配置
            double sendButtonWidth = parentWidth;
            double sendButtonHeight = CANCEL_BUTTON_HEIGHT;
            var sendButtonRect = new Rectangle(sendButtonX, sendButtonY, sendButtonWidth, sendButtonHeight);
            // The send button starts just below the card's bottom edge; the swap animation slides
            // it up by its own height and the finish animation slides it back.
            FindElement(mSendButton).Bounds = sendButtonRect;

            // 裏表時刻の操作キャンセルボタン
            double cancelButtonX = 15;
            // The cancel button sits at the top-left, just below the status bar, and sizes itself.
            double cancelButtonY = 0 + CasioViewConstants.STATUS_BAR_HEIGHT;
            var cancelButtonRect = new Rectangle(cancelButtonX, cancelButtonY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize);
            FindElement(mCancelButton).Bounds = cancelButtonRect;

            // 裏表時刻の案内テキスト
            double messageLabelX = 15;
            double messageLabelY = 80 + CasioViewConstants.STATUS_BAR_HEIGHT;
            // On 4:3 screens the guide text moves 30 higher, from 80 to 50 below the status bar.
            if (App.ScreenType == App.AppScreenType.ScreenType4_3)
            {
                messageLabelY = messageLabelY - 30;
            }
            double messageLabelWidth = parentWidth - 30;
            double messageLabelHeight = AbsoluteLayout.AutoSize;
            var messageLabelRect = new Rectangle(messageLabelX, messageLabelY, messageLabelWidth, messageLabelHeight);
            FindElement(mMessageLabel).Bounds = messageLabelRect;

            // The mask is parked one full card height below the card; ExecuteSwapHtWtAnimation
            // translates it up by its Height to cover the card, and every restore path resets the
            // translation to 0.
            FindElement(mMaskView).Bounds = new Rectangle(0, parentHeight, parentWidth, parentHeight);

            FindElement(mCancelView).Bounds = new Rectangle(0, 0, parentWidth, parentHeight);
        }

        /// <summary>
        /// アニメーションなしでカードが表示される直前に呼ばれる
        /// </summary>
        /// <param name="isPageTransition">ページ遷移を伴うか否か</param>
        public override void OnAppearingStarted(bool isPageTransition = false)
        {
            // Called before the card is shown. Any swap left running, for example by a page
            // change, is undone first so that the refreshes below draw the real cities rather than
            // the swapped clones.
            Log.Debug("", "HomeWorldtimeCardQXST8.OnAppearingStarted({0})", isPageTransition);

            // CardItemでの初期化
            base.OnAppearingStarted(isPageTransition);

            // 裏表時刻の操作中に画面遷移した際には裏表時刻の操作を終了させる
            if (IsInSwapCity)
            {
                // View状態を戻す
                RevertViewsAfterSwapAnimation();
            }

            // 時刻データのセット
            RefreshTimeAdjusted();

            // 都市の情報をセット
            RefreshCityInfo();

            // 裏表時刻の操作用Viewはここでは表示しない
            mCancelButton.Opacity = 0;
            // The swap-mode views are only made transparent here; OnAppearingFinished hides them
            // afterwards.
            mMaskView.Opacity = 0;
            mMessageLabel.Opacity = 0;
            mCancelView.IsVisible = false;

            // With a page transition the watch switches menu mode at once instead of fading
            // through FadeCasioMenuMode.
            if (isPageTransition)
            {
                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop);
            }
        }

        /// <summary>
        /// アニメーションなしでカードが表示された直後に呼ばれる
        /// </summary>
        public override void OnAppearingFinished()
        {
            Log.Debug("", "HomeWorldtimeCardQXST8.OnAppearingFinished()");

            // CardItemでの初期化
            base.OnAppearingFinished();

            // IsVisible is what the swap animation sets back to true when it starts, so the views
            // stay out of hit testing until then.
            mCancelButton.IsVisible = false;
            mMessageLabel.IsVisible = false;
            mMaskView.IsVisible = false;

            // Only a live connection can write a swap, so the button is hidden for a
            // registered-only watch or no watch.
            bool isConnected = Watch is ConnectingWatch;
            mSwapButton.IsVisible = isConnected;

            // Not tracked while the last connection type is Demo.
            if (this.mIsFirstTime &&
                App.Model.LastKindOfConnection != Native.KindOfConnection.Demo)
            {
                // Reported once per card instance; mIsFirstTime is cleared only here.
                var analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
                analytics.TrackState(AdobeAnalytics.AdobeTrackState.WorldTime, null);
                mIsFirstTime = false;
            }
        }

        /// <summary>
        /// アニメーションなしでカードが非表示になる直前に呼ばれる
        /// </summary>
        /// <param name="isPageTransition">ページ遷移を伴うか否か</param>
        public override void OnDisappearingStarted(bool isPageTransition = false)
        {
            // Stops listening for the watch's write response and removes any loading overlay, so
            // neither outlives the card. If the provider no longer returns a ConnectingWatch, the
            // handler cannot be detached here.
            Log.Debug("", "HomeWorldtimeCardQXST8.OnDisappearingStarted()");

            // CardItemでの初期化
            base.OnDisappearingStarted(isPageTransition);

            if (Watch is ConnectingWatch cw)
            {
                cw.OnWriteResponse -= Watch_OnWriteResponse;
            }

            //オーバーレイが表示されていたら消す
            if (mOverlay is not null)
            {
                // Clearing mOverlay also makes a later write response skip the overlay hide and
                // the finish animation.
                CardNavigation.Owner.Navigation.HideOverlay(mOverlay);
                mOverlay = null;
            }
        }

        /// <summary>
        /// アニメーションなしでカードが非表示になった直後に呼ばれる
        /// </summary>
        public override void OnDisappearingFinished()
        {
            // A swap still in progress when the card is gone is reverted without animation.
            Log.Debug("", "HomeWorldtimeCardQXST8.OnDisappearingFinished()");

            // CardItemでの初期化
            base.OnDisappearingFinished();

            // 裏表時刻の操作中の場合は裏表時刻の操作を終了させる
            if (IsInSwapCity)
            {
                // View状態を戻す
                RevertViewsAfterSwapAnimation();
            }
        }

        /// <summary>
        /// 戻るボタン押下時にカード側で処理を行う
        /// </summary>
        /// <returns>true:戻るボタンの押下を処理済、false:未処理</returns>
        public override bool OnBackButtonPressed()
        {
            // While this card is current and in swap mode, Back acts as the cancel button;
            // otherwise the base class handles it.
            bool handled = false;

            if (CardNavigation.CurrentCard == this)
            {
                // 裏表時刻の操作中の場合は、裏表時刻の操作を終了する
                if (IsInSwapCity)
                {
                    // The handler ignores both arguments, so nulls are passed.
                    MCancelButton_Clicked(null, null);
                    handled = true;
                }
            }

            if (!handled)
            {
                // カード側で処理しなかった場合は遡ってカード遷移を行う
                handled = base.OnBackButtonPressed();
            }

            return handled;
        }

        /// <summary>
        /// カード間の遷移アニメーションを初期化する
        /// </summary>
        /// <param name="willAppear">Card側が表示されるか非表示になるか</param>
        /// <param name="aAnimate">アニメーション有無</param>
        public override void InitTransitionAnimations(bool willAppear, bool aAnimate)
        {
            // Builds the fade used for page transitions. Connected state is sampled once, so the
            // same branch applies for the whole fade even if the connection changes mid-animation.
            Log.Debug("", "HomeWorldtimeCardQXST8.InitTransitionAnimations({0})", willAppear);
            base.InitTransitionAnimations(willAppear, aAnimate);

            bool isConnected = (mWatchProvider.GetWatch() is ConnectingWatch);

            if (willAppear)
            {
                // Views start fully transparent so that the first frame of the fade-in has no
                // flash.
                mAdjustedLabel.Opacity = 0;
                mWtInfoView.Opacity = 0;
                mHtInfoView.Opacity = 0;
                mWtInfoViewBg.Opacity = 0;
                mHtInfoViewBg.Opacity = 0;
                mSwapButton.Opacity = 0;

                CardNavigation.WatchView.Prepare4Transition(WatchView.WatchMode.CasioMenu_WorldTimeTop);

                var mainAnim = new CardAnimation(0, 1,
                    // アニメーション
                    (f) =>
                    {
                        mAdjustedLabel.Opacity = f;

                        if (isConnected)
                        {
                            mWtInfoView.Opacity = f;
                            mHtInfoView.Opacity = f;
                            mWtInfoViewBg.Opacity = f;
                            mHtInfoViewBg.Opacity = f;
                            mSwapButton.Opacity = f;
                        }
                        else
                        {
                            // Without a connection the city views only reach half opacity, and the
                            // backgrounds and the swap button stay at 0. For example, f = 0.6
                            // gives 0.3.
                            var opacity = 0.5 * f;
                            mWtInfoView.Opacity = opacity;
                            mHtInfoView.Opacity = opacity;
                            mWtInfoViewBg.Opacity = 0;
                            mHtInfoViewBg.Opacity = 0;
                            mSwapButton.Opacity = 0;
                        }

                        // The watch face fades into the WorldTime menu mode with the same progress
                        // value as the card views.
                        CardNavigation.WatchView.FadeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop, f);
                    },
                    0,
                    1,
                    Easing.Linear,
                    finished : () =>
                    {
                        mAdjustedLabel.Opacity = 1;

                        if (isConnected)
                        {
                            mWtInfoView.Opacity = 1;
                            mHtInfoView.Opacity = 1;
                            mWtInfoViewBg.Opacity = 1;
                            mHtInfoViewBg.Opacity = 1;
                            mSwapButton.Opacity = 1;
                        }
                        else
                        {
                            var opacity = 0.5;
                            mWtInfoView.Opacity = opacity;
                            mHtInfoView.Opacity = opacity;
                            mWtInfoViewBg.Opacity = 0;
                            mHtInfoViewBg.Opacity = 0;
                            mSwapButton.Opacity = 0;
                        }
                    });

                AddPageCardAnimation(mainAnim);
            }
            else
            {
                // The pair of values after the callback is reversed to 1 and 0 here, and the
                // finished handler forces every view to 0, whatever the connection state.
                var mainAnim = new CardAnimation(0, 1,
                    // アニメーション
                    (f) =>
                    {
                        mAdjustedLabel.Opacity = f;

                        if (isConnected)
                        {
                            mWtInfoView.Opacity = f;
                            mHtInfoView.Opacity = f;
                            mWtInfoViewBg.Opacity = f;
                            mHtInfoViewBg.Opacity = f;
                            mSwapButton.Opacity = f;
                        }
                        else
                        {
                            var opacity = 0.5 * f;
                            mWtInfoView.Opacity = opacity;
                            mHtInfoView.Opacity = opacity;
                            mWtInfoViewBg.Opacity = 0;
                            mHtInfoViewBg.Opacity = 0;
                            mSwapButton.Opacity = 0;
                        }
                    },
                    1,
                    0,
                    Easing.Linear,
                    finished:() =>
                    {
                        mAdjustedLabel.Opacity = 0;
                        mWtInfoView.Opacity = 0;
                        mHtInfoView.Opacity = 0;
                        mWtInfoViewBg.Opacity = 0;
                        mHtInfoViewBg.Opacity = 0;
                        mSwapButton.Opacity = 0;
                    });

                AddPageCardAnimation(mainAnim);
            }
        }

        /// <summary>
        /// カード遷移アニメーション完了時の処理を実行する
        /// </summary>
        /// <param name="willAppear">Card側が表示されるか非表示になるか</param>
        public override void OnTransitionAnimationFinished(bool willAppear)
        {
            // Sets the same end values as the appearing fade and switches the watch into WorldTime
            // menu mode, in case the fade did not run to completion.
            base.OnTransitionAnimationFinished(willAppear);

            if (willAppear)
            {
                CardNavigation.WatchView.Opacity = 1;

                bool isConnected = (mWatchProvider.GetWatch() is ConnectingWatch);

                mAdjustedLabel.Opacity = 1;

                if (isConnected)
                {
                    mWtInfoView.Opacity = 1;
                    mHtInfoView.Opacity = 1;
                    mWtInfoViewBg.Opacity = 1;
                    mHtInfoViewBg.Opacity = 1;
                    mSwapButton.Opacity = 1;
                }
                else
                {
                    // The disconnected branch sets only the two info views; the backgrounds and
                    // the swap button keep the opacity RefreshCityInfo gave them.
                    var opacity = 0.5;
                    mWtInfoView.Opacity = opacity;
                    mHtInfoView.Opacity = opacity;
                }

                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop);

                // 裏表時刻の操作用アニメーション画像は表示しない
                mCancelView.IsVisible = false;
            }
        }

        #region プライベートメソッド

        /// <summary>
        /// 時刻調整日付テキストセット
        /// </summary>
        private void RefreshTimeAdjusted()
        {
            // Demo mode reads Watch as a ConnectingWatch and adds its home-city zone offset, in
            // minutes, to the construction time; an offset of 540 shifts the shown time by 9
            // hours.
            if (App.Model.IsDemoMode)
            {
                var cw = (ConnectingWatch) Watch;
                DateTime demoAdjustedTime = mDateCreated.AddMinutes(cw.HTCityTimeInfo.TimeZone);
                mAdjustedLabel.Text = "" + time_adjusted + demoAdjustedTime.ToString(ADJUSTMENT_FORMAT, CULTUREINFO_US);
            }
            else if (Watch is null)
            {
                // With no watch, the label shows a single space.
                mAdjustedLabel.Text = " ";
            }
            else
            {
                RegisteredWatch rw = null;
                CityTimeInfo hcTimeInfo = null;
                if (Watch is ConnectingWatch)
                {
                    // For a connected watch the last-update time comes from the BLEManager's
                    // registered record, looked up by identifier, while the zone comes from the
                    // live watch.
                    rw = mBLEManager.GetRegisteredWatch(Watch.Identifier);
                    hcTimeInfo = ((ConnectingWatch)Watch).HTCityTimeInfo;
                }
                else if (Watch is RegisteredWatch)
                {
                    rw = (RegisteredWatch)Watch;
                    hcTimeInfo = rw.HTCityTimeInfo;
                }
                // If no registered record exists, the label keeps whatever text it already had.
                if (!(rw is null))
                {
                    // LastUpdatedTime is shifted by the home city's zone offset in minutes before
                    // it is formatted in en-US.
                    DateTime adjustedTime = rw.LastUpdatedTime.AddMinutes(hcTimeInfo.TimeZone);
                    mAdjustedLabel.Text = "" + time_adjusted + adjustedTime.ToString(ADJUSTMENT_FORMAT, CULTUREINFO_US);
                }
            }
            // The label is forced visible, since the swap animation fades it out.
            mAdjustedLabel.Opacity = 1;
        }

        /// <summary>
        /// 都市の情報をセット
        /// </summary> 
        private void RefreshCityInfo()
        {
            // Reads the provider once so that every check below sees the same watch object.
            var watch = Watch;

            City htCity = null;
            City wtCity = null;

            bool connecting = false;

            if (!(watch is null))
            {
                if (watch is ConnectingWatch)
                {
                    connecting = true;
                    var cw = watch as ConnectingWatch;
                    htCity = cw.HTCity;
                    wtCity = cw.WTCity;
                }
                else if (watch is RegisteredWatch)
                {
                    var rw = watch as RegisteredWatch;
                    htCity = rw.HTCity;
                    wtCity = rw.WTCity;
                }
            }

            // 都市情報をセットする前にClock表示の自動更新を止める
            bool clockUpdaterRunning = CardNavigation.IsClockUpdaterRunning;
            CardNavigation.StopClockUpdater();

            // 取得した都市データを反映する
            if (!(htCity is null) && !(wtCity is null))
            {
                // Both cities must be known; if either is missing, the fixed CityData entries 281
                // and 202 are shown instead.
                mHtInfoView.SetCity(htCity);
                mWtInfoView.SetCity(wtCity);

                CardNavigation.RegisterClock(mHtInfoView, new RawTimeProvider(htCity));
                CardNavigation.RegisterClock(mWtInfoView, new RawTimeProvider(wtCity));
            }
            else
            {
                City city281 = CityData.Instance.GetCity(281u);
                City city202 = CityData.Instance.GetCity(202u);

                mHtInfoView.SetCity(city281);
                mWtInfoView.SetCity(city202);

                CardNavigation.RegisterClock(mHtInfoView, new RawTimeProvider(city281));
                CardNavigation.RegisterClock(mWtInfoView, new RawTimeProvider(city202));
            }

            // Only a live connection counts as connected. A registered watch shows its cities, but
            // without backgrounds, swap button or worldtime navigation.
            mHtInfoView.SetIsConnected(connecting);
            mWtInfoView.SetIsConnected(connecting);

            mWorldtimeButton.IsVisible = connecting;
            // The worldtime button is also made input-transparent when hidden, so taps fall
            // through to the world-city view beneath it.
            mWorldtimeButton.InputTransparent = !connecting;

            mHtInfoViewBg.Opacity = connecting ? 1 : 0;
            mWtInfoViewBg.Opacity = connecting ? 1 : 0;
            mSwapButton.Opacity = connecting ? 1 : 0;

            // 自動更新の再開
            if (clockUpdaterRunning)
            {
                CardNavigation.StartClockUpdater();
            }
        }

        /// <summary>
        /// ワールドタイム画面に遷移するボタン押下時に呼ばれる
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        /// </summary>
        private void MWorldtimeButton_Clicked(object sender, EventArgs e)
        {
            // Reports the analytics action on every tap, with null names when no watch is present,
            // and navigates only when the navigation condition holds.
            var watch = Watch;

            City htCity = null;
            City wtCity = null;

            if (!(watch is null))
            {
                if (watch is ConnectingWatch)
                {
                    var cw = watch as ConnectingWatch;
                    htCity = cw.HTCity;
                    wtCity = cw.WTCity;
                }
                else if (watch is RegisteredWatch)
                {
                    var rw = watch as RegisteredWatch;
                    htCity = rw.HTCity;
                    wtCity = rw.WTCity;
                }
            }

            var analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            // htCity and wtCity stay null when there is no watch, and a missing name is then
            // passed as null.
            analytics.ActionStartWorldTimeSetting(htCity?.CityName, wtCity?.CityName);

            // 切替中以外で接続状態ならワールドタイムページに遷移
            if (!IsInSwapCity && watch is ConnectingWatch)
            {
                var wtPage = new WorldtimePage();
                // Push is given a black image along with the page.
                var dummyView = new Image() { BackgroundColor = Color.Black };
                CardNavigation.Owner.Navigation.Push(wtPage, dummyView);
            }
        }

        /// <summary>
        /// 裏表時刻の差し替えボタン押下時に呼ばれる
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        /// </summary>
        private void MSwapButton_Clicked(object sender, EventArgs e)
        {
            // If the BLEManager reports that the app's and the watch's time state differ, the user
            // must confirm through the alert before SwapButton runs.
            if (mBLEManager.IsDifferentWatchTimeState(Watch.Identifier))
            {
                DisplayDifferentWatchTimeAlert(SwapButton);
            }
            else
            {
                SwapButton();
            }
        }

        /// <summary>
        /// Runs after any confirmation. It reports the switching action for connected and
        /// registered watches alike, but only a ConnectingWatch can start the animation, and an
        /// alert is shown instead when the watch reports that swapping is not enabled.
        /// </summary>
        private async void SwapButton()
        {
            var watch = Watch;

            City htCity = null;
            City wtCity = null;

            if (!(watch is null))
            {
                if (watch is ConnectingWatch)
                {
                    var cw = watch as ConnectingWatch;
                    htCity = cw.HTCity;
                    wtCity = cw.WTCity;
                }
                else if (watch is RegisteredWatch)
                {
                    var rw = watch as RegisteredWatch;
                    htCity = rw.HTCity;
                    wtCity = rw.WTCity;
                }
            }

            var analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            analytics.ActionStartWorldTimeSwitching(htCity?.CityName, wtCity?.CityName);

            var cw2 = mWatchProvider.GetWatch() as ConnectingWatch;

            if (cw2 is not null)
            {
                if (!cw2.EnabledSwapHTWTCity)
                {
                    await CardNavigation.Owner.DisplayAlert("", city_swapping_is_not, ok);
                    return;
                }

                //入れ替えアニメーション開始
                if (!IsInSwapCity)
                {
                    ExecuteSwapHtWtAnimation();
                }
            }

        }

        //時刻ずれの確認ダイアログを表示し、OK時にaCallbackを呼ぶ。
        private async void DisplayDifferentWatchTimeAlert(Action aCallback)
        {
            //タイトル
            string title = time_is_out_of_sync;
            //本文
            string text = the_time_displayed_in_the_application_may_differ_depending_on_the_operation_of_the_watch;
            //ok-cancelしか存在しないダイアログ
            bool result = await CardNavigation.Owner.DisplayAlert(title, text, yes, no);

            // A "no" answer drops the request, so nothing changes.
            if (result)
            {
                // アラートのOKボタン押下時に裏表時刻の設定を開始する
                aCallback();
            }
        }

        /// <summary>
        /// 裏表時刻の設定書き込みボタン押下時に呼ばれる
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        /// </summary>
        private void MSendButton_Clicked(object sender, EventArgs e)
        {
            // Subscribes to the write response before issuing the write, so a fast reply is not
            // missed. The overlay stays up until that reply arrives or the card starts to
            // disappear.
            var watch = Watch as ConnectingWatch;

            if (watch is not null)
            {
                // BLE通信開始

                // 通信中オーバーレイを表示
                mOverlay = new LoadingOverlay();
                CardNavigation.Owner.Navigation.ShowOverlay(mOverlay);
                watch.OnWriteResponse += Watch_OnWriteResponse;
                // Watch_OnWriteResponse handles the reply, runs the finish animation and detaches
                // itself.
                watch.WriteSwapHTWTCity();

                var analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
                analytics.ActionStartBLECommunication(watch.ModelName, AdobeAnalytics.ReasonOfConnection.ManualConnection, "event108");
            }
        }

        /// <summary>
        /// 接続先の状態セットを完了した際に呼ばれる
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        /// </summary>
        private void Watch_OnWriteResponse(object sender, WriteResponseEventArgs e)
        {
            // Only responses for the WT target end the flow; responses for other targets are
            // ignored and leave the handler attached.
            if (e.Target == WatchConstants.GattTarget.WT)
            {
                var watch = Watch as ConnectingWatch;

                if (watch is not null)
                {
                    watch.OnWriteResponse -= Watch_OnWriteResponse;
                }

                // The finish animation is chained after the overlay hide, whether the write
                // succeeded or failed. If the overlay was already removed, for example by
                // OnDisappearingStarted, no finish animation runs.
                if (mOverlay is not null)
                {
                    bool success = e.Result == WatchConstants.GattResult.Success;

                    // オーバーレイが表示されていたら消す
                    mOverlay.RequestHide(() => {
                        CardNavigation.Owner.Navigation.HideOverlay(mOverlay);
                        mOverlay = null;
                        ExecuteSwapHtWtFinishAnimation();
                    }, success);
                }

                var analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;

                // On success the new city names read back from the watch go into the analytics
                // context as after_ht_city and after_wt_city.
                if (e.Result == WatchConstants.GattResult.Success)
                {
                    Dictionary<string, string> contextData = new Dictionary<string, string>();
                    contextData.Add("after_ht_city", watch?.HTCity.CityName);
                    contextData.Add("after_wt_city", watch?.WTCity.CityName);

                    analytics.ActionSuccessBLECommunication(null, "event118");
                    analytics.TrackState(AdobeAnalytics.AdobeTrackState.WorldTimeConfirm, contextData);
                }
                else
                {
                    analytics.ActionFailedBLECommunication();
                }
            }
        }

        /// <summary>
        /// 裏表時刻の操作キャンセルボタン押下時に呼ばれる
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        /// </summary>
        private void MCancelButton_Clicked(object sender, EventArgs e)
        {
            // Outside swap mode a tap does nothing.
            if (IsInSwapCity)
            {
                ExecuteSwapHtWtCancelAnimation();
            }
        }

        /// <summary>
        /// 現在設定値読み込み完了イベント受信時に地域都市（WorldCity）情報を更新する
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void BLEManager_OnCurrentTimeStateUpdated(object sender, Native.OnCurrentTimeStateUpdatedEventArgs e)
        {
            // Events from the manager are ignored while no watch is provided or registered.
            if (Watch is null)
            {
                return;
            }
            // Updates only for the watch this card shows, and only on a completed, successful
            // time-state read.
            var id = Watch.Identifier;

            if (e.Watch.Identifier == id)
            {
                if ((e.Start == false) && (e.Result == Native.CurrentTimeStateUpdatedResult.Success))
                {
                    // Only a ConnectingWatch gets city updates; the clock updater is paused around
                    // them as in RefreshCityInfo.
                    if (Watch is ConnectingWatch cw)
                    {
                        // 都市情報をセットする前にClock表示の自動更新を止める
                        bool clockUpdaterRunning = CardNavigation.IsClockUpdaterRunning;
                        CardNavigation.StopClockUpdater();

                        // A home-city or DST difference re-reads the world-city view, and a
                        // base-time difference re-reads the home-city view. A view with no flagged
                        // difference keeps its current city.
                        if (mBLEManager.IsDifferentWatchTimeStateHTCityOrDST(id))
                        {
                            var wtCity = cw.WTCity;
                            mWtInfoView.SetCity(wtCity);
                            CardNavigation.RegisterClock(mWtInfoView, new RawTimeProvider(wtCity));
                        }

                        if (mBLEManager.IsDifferentWatchTimeStateBaseTime(id))
                        {
                            var htCity = cw.HTCity;
                            mHtInfoView.SetCity(htCity);
                            CardNavigation.RegisterClock(mHtInfoView, new RawTimeProvider(htCity));
                        }

                        // 自動更新の再開
                        if (clockUpdaterRunning)
                        {
                            CardNavigation.StartClockUpdater();
                        }
                    }
                }
            }
        }

        public override void OnAnimationAborted(string name)
        {
            // The cancel animation also stores its name in mSwapFinishAnimName, so aborting the
            // start, finish or cancel animation all lead to a full revert.
            Log.Debug("", "HomeWorldtimeCardQXST8.OnAnimationAborted({0})", name);
            base.OnAnimationAborted(name);
            if (name == mSwapAnimName || name == mSwapFinishAnimName)
            {
                // 裏表時刻の設定アニメーションが中断された
                // ビューを元に戻す
                RevertViewsAfterSwapAnimation();
            }
        }

        /// <summary>
        /// 裏表時刻の設定成功時のアニメーションを実行する
        /// </summary>
        private void ExecuteSwapHtWtFinishAnimation()
        {
            var flick = CardNavigation.CurrentCard != this;     // 設定完了アニメーション中に画面遷移していたらアニメーションしない
            if (flick)
            {
                // ビューを元に戻す
                RevertViewsAfterSwapAnimation();
                return;
            }

            // Input is blocked from here until the finished handler runs.
            var homePage = CardNavigation.Owner as HomePage;
            homePage.IsUserInteractionEnable = false;
            // The adjustment date now reflects the write that just succeeded.
            RefreshTimeAdjusted();

            // 裏表入れ替わった際の文字色も元に戻す
            mWtInfoView.CityNameLabel.Opacity = 0;
            // The swap slid each label into the other half. Resetting the translations while
            // giving each view the opposite pre-swap city keeps the same picture, and the views
            // are transparent here, ready to fade in.
            mWtInfoView.CityNameLabel.TranslationX = 0;
            mWtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXR510.WT_CITY_NAME_COLOR;
            
            // The world-time view now holds the old home city, matching what the user saw on the
            // right after the slide.
            mWtInfoView.SetCity(mHtCityForSwap);

            mWtInfoView.DateView.Opacity = 0;
            mWtInfoView.DateView.TranslationX = 0;

            mWtInfoView.ClockView.Opacity = 0;
            mWtInfoView.ClockView.TranslationX = 0;

            // HomeCity
            mHtInfoView.CityNameLabel.Opacity = 0;
            mHtInfoView.CityNameLabel.TranslationX = 0;
            mHtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXR510.HT_CITY_NAME_COLOR;

            mHtInfoView.SetCity(mWtCityForSwap);

            mHtInfoView.DateView.Opacity = 0;
            mHtInfoView.DateView.TranslationX = 0;

            mHtInfoView.ClockView.Opacity = 0;
            mHtInfoView.ClockView.TranslationX = 0;

            var anim = new Animation();
            // animTime / duration is 700 / 700 = 1, so every part below spans the whole 700 ms
            // run.
            var animTime = 700d;

            uint duration = 700;
            anim.Add(0, animTime / duration, new Animation(y =>
            {
                // Slides the send button from its raised position, minus its height, back to 0,
                // below the card.
                mSendButton.TranslationY = y;
            }, mSendButton.TranslationY, 0, Easing.CubicOut));

            anim.Add(0, animTime / duration, new Animation(o =>
            {
                foreach (var fov in mFadedOutViews)
                {
                    // Math.Max only raises opacity, so a view that is already more opaque than o
                    // never dims.
                    fov.Opacity = Math.Max(fov.Opacity, o);
                }

                homePage.NavigationBar.Opacity = o;

                foreach (var fiv in mFadedInViews)
                {
                    // The mask, cancel button and guide text fade out as the card chrome fades
                    // back in.
                    fiv.Opacity = 1 - o;
                }

                CardNavigation.ChangeTabOpacity(o); // mBackground.Opacityも含む

                CardNavigation.TabBorder.Opacity = o;
                CardNavigation.TabFocus.Opacity = o;
                // The focus background returns to its normal TAB_BG_OPACITY rather than to 1.
                CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXR510.TAB_BG_OPACITY * o;
            }, 0, 1));

            // 裏表切り替え確定ボタンの移動、Borderなどの変化
            anim.Add(0, animTime / duration, new Animation(x =>
            {
                // Moves the caption back from its centred swap position to its layout position.
                mWtInfoView.Caption.TranslationX = x;
            }, mWtInfoView.Caption.TranslationX, 0, Easing.CubicOut));

            anim.Add(0, animTime / duration, new Animation(o =>
            {
                // Homecity | WorldCity の都市名、日付、時刻を表示する
                mWtInfoView.CityNameLabel.Opacity = o;
                mWtInfoView.DateView.Opacity = o;
                mWtInfoView.ClockView.Opacity = o;

                // Homecity
                mHtInfoView.CityNameLabel.Opacity = o;
                mHtInfoView.DateView.Opacity = o;
                mHtInfoView.ClockView.Opacity = o;
            }, 0, 1, Easing.CubicOut));

            var watchView = CardNavigation.WatchView;

            anim.Add(0, animTime / duration, new Animation(y =>
            {
                // Moves the watch back from its 45% swap position to the Y saved at swap start.
                watchView.TranslationY = y;
            }, watchView.TranslationY, mWatchTransYBeforeSwap, Easing.CubicOut));

            // アニメーション完了時
            mSwapFinishAnimName = homePage.StartAnimation(anim, duration,
                finished: () =>
                {
                    // Swap完了アニメーションが終了した

                    mSwapFinishAnimName = null;

                    // Clearing the lists ends swap mode (IsInSwapCity becomes false) before the
                    // real cities are reapplied.
                    mFadedInViews.Clear();
                    mFadedOutViews.Clear();
                    mTranslatedViews.Clear();

                    // デモモードではリターン
                    if (mWatchProvider.GetWatch() is ConnectingWatch watch)
                    {
                        // The cities are read back from the connected watch, now swapped, and
                        // applied to the watch face, both info views and their clocks. Without a
                        // connection the clock updater is not restarted here.
                        RefreshTimeAdjusted();

                        CardNavigation.WatchView.AdjustHomeCity(watch.HTCity);
                        CardNavigation.WatchView.AdjustWorldCity(watch.WTCity);

                        mHtInfoView.SetCity(watch.HTCity);
                        mWtInfoView.SetCity(watch.WTCity);

                        CardNavigation.RegisterClock(mHtInfoView, new RawTimeProvider(watch.HTCity));
                        CardNavigation.RegisterClock(mWtInfoView, new RawTimeProvider(watch.WTCity));

                        // 自動更新の再開
                        CardNavigation.StartClockUpdater();
                    }

                    mHtCityForSwap = null;
                    mWtCityForSwap = null;

                    // The mask, cancel button and guide text are hidden again, and the mask
                    // returns to its parked position below the card.
                    mMaskView.IsVisible = false;
                    mCancelButton.IsVisible = false;
                    mMessageLabel.IsVisible = false;

                    mMaskView.TranslationY = 0;

                    homePage.IsUserInteractionEnable = true;

                    // Card flicking, disabled when the swap animation finished, is allowed again.
                    CardNavigation.IsFlickEnable = true;

                    CardNavigation.StartWatchMoveAnimationTimer(); // Watch側で秒針の動きが mAdjustedHandViewAngle へ変化したのを動かす
                },
                repeat:30);
        }

        /// <summary>
        /// 裏表時刻の操作キャンセル時のアニメーションを実行する
        /// </summary>
        private void ExecuteSwapHtWtCancelAnimation()
        {
            var flick = CardNavigation.CurrentCard != this;     // 確定時に画面遷移していたらアニメーションしない
            if (flick)
            {
                // View状態を戻す
                RevertViewsAfterSwapAnimation();
                return;
            }

            // Input stays blocked until the cancel animation finishes or the capture fails.
            CardNavigation.Owner.IsUserInteractionEnable = false;

            // The capture starts on the calling thread; only the wait for it runs on the thread
            // pool.
            var task = DependencyService.Get<IDependencyUtils>().CaptureScreen("worldtime_cencel.png");

            Task.Run(async () =>
            {
                // 画面キャプチャを開始した時間を記録する
                var sw = new Stopwatch();
                // Capture time is measured so that the total cancel sequence stays close to 1700
                // ms.
                sw.Start();

                // 画面キャプチャの完了を待つ
                string path = null;
                try
                {
                    // Any capture failure leaves path null, which is handled below.
                    path = await task;
                }
                catch (Exception)
                {
                }

                // キャプチャ完了後にメインスレッドでアニメーションを行う
                Device.BeginInvokeOnMainThread(() =>
                {

                    // キャプチャ画像が得られなかった場合
                    if (path is null)
                    {
                        // If the capture fails the views are restored without animation and
                        // input is enabled again.
                        RevertViewsAfterSwapAnimation();
                        CardNavigation.Owner.IsUserInteractionEnable = true;
                        return;
                    }

                    // Capture time is capped at 700 before it is subtracted: a 250 ms capture
                    // leaves a 1450 ms animation, and a 900 ms capture leaves 1700 - 700 = 1000
                    // ms.
                    sw.Stop();

                    // キャプチャにかかった時間
                    var processAnimTime = (uint)Math.Min(sw.ElapsedMilliseconds, 700);
                    // アニメーション時間
                    var cameraAnimTime = 1700 - processAnimTime;

                    var homePage = CardNavigation.Owner as HomePage;

                    var anim = new Animation();

                    // The opaque capture covers the card, so the instant view reset in the first
                    // callback cannot be seen; fading the capture out then reveals the restored
                    // card.
                    mCancelView.Opacity = 1;
                    mCancelView.Source = path;
                    mCancelView.IsVisible = true;

                    // 設定済み裏表時刻のままにしておく
                    bool first = true;

                    // The first flag makes the reset below run on the first callback only; later
                    // callbacks do nothing. Without a ConnectingWatch the reset is skipped
                    // entirely.
                    AnimUtils.AddAnimation(anim, (o) =>
                    {
                        if (first)
                        {
                            first = false;

                            // デモモードではリターン
                            if (mWatchProvider.GetWatch() is not ConnectingWatch cw)
                            {
                                return;
                            }

                            mWtInfoView.CityNameLabel.TranslationX = 0;
                            mWtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXR510.WT_CITY_NAME_COLOR; //裏表入れ替わった際の文字色も元に戻す
                            mWtInfoView.DateView.TranslationX = 0;
                            mWtInfoView.ClockView.TranslationX = 0;

                            mHtInfoView.CityNameLabel.TranslationX = 0;
                            mHtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXR510.HT_CITY_NAME_COLOR; //裏表入れ替わった際の文字色も元に戻す
                            mHtInfoView.DateView.TranslationX = 0;
                            mHtInfoView.ClockView.TranslationX = 0;

                            // The send button goes back below the card; the cancel flow writes
                            // nothing to the watch.
                            mSendButton.TranslationY = 0;

                            foreach (var fov in mFadedOutViews)
                            {
                                if ((fov != homePage.NavigationBar) && (fov != homePage.TitleImage))      // 前面で行うのでここでは透過させない
                                {
                                    fov.Opacity = 1;
                                }
                            }

                            foreach (var fiv in mFadedInViews)
                            {
                                fiv.Opacity = 0;
                            }

                            CardNavigation.ChangeTabOpacity(1); // mBackground.Opacityも含む

                            CardNavigation.TabBorder.Opacity = 1;
                            CardNavigation.TabFocus.Opacity = 1;
                            CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXR510.TAB_BG_OPACITY;

                            mWtInfoView.Caption.TranslationX = 0;

                            // The watch face returns to the watch's own cities, which the cancel
                            // left unchanged.
                            CardNavigation.WatchView.AdjustHomeCity(cw.HTCity);
                            CardNavigation.WatchView.AdjustWorldCity(cw.WTCity);

                            CardNavigation.WatchView.TranslationY = mWatchTransYBeforeSwap;

                            // Clearing the lists ends swap mode; the guide text is not hidden here
                            // but faded to 0 with the other fade-in views above.
                            mFadedInViews.Clear();
                            mFadedOutViews.Clear();
                            mTranslatedViews.Clear();

                            // 自動更新の再開
                            CardNavigation.StartClockUpdater();

                            mHtCityForSwap = null;
                            mWtCityForSwap = null;

                            mMaskView.IsVisible = false;
                            mCancelButton.IsVisible = false;

                            mMaskView.TranslationY = 0;
                        }
                    }, cameraAnimTime, 200d, 100d, 0, 1, Easing.Linear);

                    // Fades the capture from 1 to 0 while the navigation bar and title image rise
                    // from 0 to 1 on top.
                    AnimUtils.AddAnimation(anim, (o) =>
                    {
                        homePage.NavigationBar.Opacity = 1 - o;
                        homePage.TitleImage.Opacity = 1 - o;

                        mCancelView.Opacity = o;
                    }, cameraAnimTime, 1000 - processAnimTime, 700, 1, 0, Easing.Linear);

                    // Stored as the finish name so that OnAnimationAborted reverts if this
                    // animation is cut short.
                    mSwapFinishAnimName = homePage.StartAnimation(anim, cameraAnimTime,
                    finished: () =>
                    {
                        // 裏表時刻の設定アニメーションが終了した

                        mSwapFinishAnimName = null;

                        // The capture is released, and input and flicking are restored once the
                        // fade completes.
                        mCancelView.Source = null;

                        CardNavigation.Owner.IsUserInteractionEnable = true;

                        mCancelView.IsVisible = false;

                        CardNavigation.IsFlickEnable = true;

                        CardNavigation.StartWatchMoveAnimationTimer(); // Watch側で秒針の動きが mAdjustedHandViewAngle へ変化したのを動かす
                    },
                    repeat: 20);
                });
            });
        }

        /// <summary>
        /// 裏表時刻の設定を開始するアニメーション
        /// </summary>
        private void ExecuteSwapHtWtAnimation()
        {
            // Builds one 6500 ms animation from timed parts; each Add takes its begin and end as
            // fractions of all, so 200 / 6500 to 800 / 6500 runs from 200 ms to 800 ms. The
            // second-hand ticking is paused and input is blocked until the whole script ends.
            var watchView = CardNavigation.WatchView;

            CardNavigation.StopWatchMoveAnimationTimer(); // Watch側で秒針の動きが mAdjustedHandViewAngle へ変化したのを止める
            var homePage = CardNavigation.Owner as HomePage;
            homePage.IsUserInteractionEnable = false;

            mMaskView.IsVisible = true;
            mCancelButton.IsVisible = true;
            mMessageLabel.IsVisible = true;

            // マスクViewの高さ分上にずらしておく
            mMaskView.TranslationY = -mMaskView.Height;

            // Clock updates stop so that the info views show only what the animation feeds them.
            CardNavigation.StopClockUpdater(); // 自動更新が走っていれば止める

            // These lists define what every restore path resets; adding the mask to the fade-in
            // list is what puts the card into swap mode.
            mFadedOutViews.Clear();
            mFadedOutViews.Add(homePage.NavigationBar);
            mFadedOutViews.Add(mAdjustedLabel);
            mFadedOutViews.Add(mSwapButton);
            mFadedOutViews.Add(mWtInfoView.DisclosureIcon);
            mFadedOutViews.Add(mHtInfoViewBg);
            mFadedOutViews.Add(mWtInfoViewBg);
            mFadedOutViews.Add(homePage.TitleImage);
            mFadedOutViews.Add(mHtInfoView.BackgroundView);
            mFadedOutViews.Add(mWtInfoView.BackgroundView);
            mFadedOutViews.Add(watchView.BodyImage);

            mFadedInViews.Clear();
            mFadedInViews.Add(mMaskView);
            mFadedInViews.Add(mCancelButton);
            mFadedInViews.Add(mMessageLabel);

            mTranslatedViews.Clear();
            mTranslatedViews.Add(CardNavigation.WatchView);
            mTranslatedViews.Add(mHtInfoView.CityNameLabel);
            mTranslatedViews.Add(mHtInfoView.DateView);
            mTranslatedViews.Add(mHtInfoView.ClockView);
            mTranslatedViews.Add(mWtInfoView.CityNameLabel);
            mTranslatedViews.Add(mWtInfoView.DateView);
            mTranslatedViews.Add(mWtInfoView.ClockView);
            mTranslatedViews.Add(mWtInfoView.Caption);
            mTranslatedViews.Add(mSendButton);

            uint all = 6500;
            var anim = new Animation();

            // 裏表時刻の設定を開始する際の表示データを取る（時刻変化中に画像の見栄えが反転する現象を防ぐため）
            var watch = mWatchProvider.GetWatch() as ConnectingWatch;
            // Snapshots of both cities freeze their times and names for the rest of the script and
            // for the finish and revert paths.
            mWtCityForSwap = watch.WTCity.Clone;
            mHtCityForSwap = watch.HTCity.Clone;
            // saveTime is 3500000 / 1000 = 3500 ms, the length of the live-ticking phase and the
            // start of the hand sweep.
            var saveTime = 3500000d / 1000d;

            // 秒針の動き継続用
            int sec = -1;

            // For the first 3500 ms the second hand keeps following the home city's real seconds,
            // at 6 degrees per second, so 15 s gives 90, and the world-time view is redrawn once
            // per new second.
            anim.Add(0 / (double)all, saveTime / (double)all, new Animation(v =>
            {
                int second = watch.HTCityTimeInfo.DateTime.Second;

                if (sec != second)
                {
                    mWtInfoView.Update(watch.WTCityTimeInfo.DateTime);
                    sec = second;
                    watchView.AdjustHand(HandType.Second, sec * 6);
                }
            }, 0, 1));

            // From 200 to 800 ms the card chrome fades from 1 to 0 while the mask fades from 0 to
            // 1.
            anim.Add(200 / (double)all, 800 / (double)all, new Animation(o =>
            {
                homePage.NavigationBar.Opacity = o;
                homePage.TitleImage.Opacity = o;
                mAdjustedLabel.Opacity = o;
                mSwapButton.Opacity = o;
                mHtInfoViewBg.Opacity = o;
                mWtInfoViewBg.Opacity = o;
                mHtInfoView.BackgroundView.Opacity = o;
                mWtInfoView.BackgroundView.Opacity = o;

                mMaskView.Opacity = 1 - o;  // 世界都市選択の暗幕

                CardNavigation.TabBorder.Opacity = o;     // カード下部タブボーダー                
                CardNavigation.TabFocus.Opacity = o;      // カード下部タブフォーカスボーダー
                CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXR510.TAB_BG_OPACITY * o;  // カード下部タブバックグラウンド

                CardNavigation.ChangeTabOpacity(o); // mBackground.Opacityも含む
            }, 1, 0));

            // Over the same window the watch body image dims to half opacity.
            anim.Add(200 / (double)all, 800 / (double)all, new Animation(o =>
            {
                // Watch本体背景
                watchView.BodyImage.Opacity = o;
            }, 1, 0.5));

            mWatchTransYBeforeSwap = watchView.TranslationY;
            // The target centre is 45% of SCREEN_HEIGHT. With a 20 status bar, a 600 screen height
            // and a 300 body height the target top is 20 + 270 - 150 = 140, and the watch moves
            // 140 - 68 = 72 down from its layout Y.
            var watchY = CasioViewConstants.STATUS_BAR_HEIGHT + 0.45d * SCREEN_HEIGHT - watchView.BODY_HEIGHT / 2;
            anim.Add(500 / (double)all, 1500 / (double)all, new Animation(y =>
            {
                watchView.TranslationY = mWatchTransYBeforeSwap + y;
            }, 0, watchY - WatchBounds.Y, Easing.CubicOut));

            // 裏表切り替え確定ボタンの移動、Borderなどの変化
            var elementWidth = 148;
            // Centres the caption within one 148-wide cell: a 100-wide caption at X 10 gives diff
            // (148 - 100) / 2 = 24 and a move of 24 - 10 = 14.
            var diff = (elementWidth - mWtInfoView.Caption.Width) / 2;
            var dx1 = diff - mWtInfoView.Caption.X;

            anim.Add(500 / (double)all, 1500 / (double)all, new Animation(x =>
            {
                mWtInfoView.Caption.TranslationX = x;
            }, 0, dx1, Easing.CubicOut));

            // From 500 to 1500 ms the cancel button and guide text appear and the disclosure arrow
            // fades out.
            anim.Add(500 / (double)all, 1500 / (double)all, new Animation(o =>
            {
                // キャンセルボタン、手順バー
                mCancelButton.Opacity = o;
                mMessageLabel.Opacity = o;

                // 裏表切り替え確定ボタンの設定ボタンの「＞」を消す
                mWtInfoView.DisclosureIcon.Opacity = 1 - o;
            }, 0, 1));

            // One cell plus the 8 gap, 156, is exactly the distance between the two halves, so
            // each label lands where the other one was.
            var elementWidthWithMargin = elementWidth + 8;

            anim.Add(1800 / (double)all, 2500 / (double)all, new Animation(x =>
            {
                // Homecity | WorldCity のCaption移動
                mWtInfoView.CityNameLabel.TranslationX = x;
                mHtInfoView.CityNameLabel.TranslationX = -x;
            }, 0, elementWidthWithMargin, Easing.CubicOut));

            // Crossfades label colours from 1800 to 2500 ms: the world-city label goes from (52,
            // 113, 234) to white, and the home-city label from white to (52, 113, 234), since 255
            // - 203 = 52, 255 - 142 = 113 and 255 - 21 = 234. Math.Min caps each channel at 255.
            anim.Add(1800 / (double)all, 2500 / (double)all, new Animation(v =>
            {
                // WorldCity
                int r1 = Math.Min(255, 52 + (int)(203 * v));
                int g1 = Math.Min(255, 113 + (int)(142 * v));
                int b1 = Math.Min(255, 234 + (int)(21 * v));
                mWtInfoView.CityNameLabel.TextColor = Color.FromRgb(r1, g1, b1);

                // HomeCity
                int r2 = Math.Min(255, 255 + (int)(-203 * v));
                int g2 = Math.Min(255, 255 + (int)(-142 * v));
                int b2 = Math.Min(255, 255 + (int)(-21 * v));
                mHtInfoView.CityNameLabel.TextColor = Color.FromRgb(r2, g2, b2);
            }, 0, 1, Easing.CubicOut));

            // The dates and clocks follow the labels 200 ms later, from 2000 to 2700 ms, over the
            // same 156 distance.
            anim.Add(2000 / (double)all, 2700 / (double)all, new Animation(x =>
            {
                mWtInfoView.DateView.TranslationX = x;
                mWtInfoView.ClockView.TranslationX = x;

                mHtInfoView.DateView.TranslationX = -x;
                mHtInfoView.ClockView.TranslationX = -x;
            }, 0, elementWidthWithMargin, Easing.CubicOut));

            // 現在時刻から逆算して設定開始直前の差し替え対象時刻を得る
            var htTime = mHtCityForSwap.CityTimeInfo.DateTime.AddMilliseconds(saveTime);
            // Both snapshot times are moved 3500 ms forward, to the moment the hand sweep begins.
            var wtTime = mWtCityForSwap.CityTimeInfo.DateTime.AddMilliseconds(saveTime);

            // Seconds of the day plus 6, added to both cities, so their difference is unaffected;
            // 10:00:00 gives 36006.
            int htSeconds = htTime.Hour * 60 * 60 + htTime.Minute * 60 + htTime.Second + 6;
            int wtSeconds = wtTime.Hour * 60 * 60 + wtTime.Minute * 60 + wtTime.Second + 6;

            // Forward distance from home time to world time, wrapped into one day. Home 10:00 and
            // world 19:00 give 32400; home 10:00 and world 01:00 give -32400 + 86400 = 54000.
            int htMovingSeconds = wtSeconds - htSeconds;

            if (htMovingSeconds < 0)
            {
                htMovingSeconds += 86400;
            }

            // The second-hand travel is capped at 180 seconds, three turns, plus the leftover
            // seconds within a minute: 32400 gives 180 + 0, while 125 gives 125 + 5 = 130.
            double htSecondHandMoving = Math.Min(180, htMovingSeconds) + htMovingSeconds % 60;

            // The world hands run the opposite way round the day, from world time to home time;
            // when the two times differ, the two distances add up to 86400.
            int wtMovingSeconds = htSeconds - wtSeconds;

            if (wtMovingSeconds < 0)
            {
                wtMovingSeconds += 86400;
            }

            // The world-time hour hand is the 24-hour hand or the AM/PM hand, depending on the
            // watch view's clock mode.
            var hourHand = watchView.Is24HourClock ? HandType.Hour : HandType.AmPm;

            // 差し替え部分
            anim.Add(saveTime / (double)all, 4500 / (double)all, new Animation(v =>
            {
                // HomeCity
                double htSecond = (htSeconds + htMovingSeconds * v) % 86400;
                // Home hands are driven in degrees: 6 per minute within the hour and 30 per hour
                // on a 12-hour dial. Second 36006 gives about 0.6 for the minute hand and about
                // 300.05 for the hour hand.
                double htSecondHandMove = ((htSeconds + htSecondHandMoving * v) % 60) * 6;
                double htMin = (htSecond / 60 % 60) * 6;
                double htHour = (htSecond / 60 / 60 % 12) * 30;

                watchView.AdjustHand(HandType.Minute, htMin);
                watchView.AdjustHand(HandType.Hour12, htHour);

                // WorldCity
                double wtSecond = (wtSeconds + wtMovingSeconds * v) % 86400;
                // The world-time values go to AdjustHand without conversion: seconds within the
                // minute, minutes with fractions, and hours of the day from 0 up to 24.
                double wtMin = wtSecond / 60 % 60;
                double wtHour = wtSecond / 60 / 60;

                watchView.AdjustHand(HandType.Second1, wtSecond % 60);
                watchView.AdjustHand(HandType.Minute1, wtMin);
                watchView.AdjustHand(hourHand, wtHour);
            }, 0, 1, Easing.CubicInOut, () =>
            {
                // When the sweep ends, the watch face takes the swapped cities and both info views
                // show the snapshot times.
                watchView.AdjustHomeCity(mWtCityForSwap);
                watchView.AdjustWorldCity(mHtCityForSwap);

                mHtInfoView.Update(htTime);
                mWtInfoView.Update(wtTime);
            }));

            anim.Add(4800 / (double)all, 5400 / (double)all, new Animation(t =>
            {
                // o = (1 - cos 2πt) / 2 rises from 0 to 1 at t = 0.5 and falls back to 0 at t = 1,
                // giving one smooth flash between 4800 and 5400 ms.
                var o = (1 - Math.Cos(2 * Math.PI * t)) / 2;

                watchView.FlashHands(o);
                watchView.FlashFace(o);
            },
            0, 1,
            Easing.Linear,
            () =>
            {
                watchView.FlashHands(0);
                watchView.FlashFace(0);
            }));

            // In the last 700 ms the send button rises by its own height from below the card into
            // view.
            anim.Add(5800 / (double)all, 6500 / (double)all, new Animation(y =>
            {
                // 送信するボタン
                mSendButton.TranslationY = y;
            }, 0, -mSendButton.Height, Easing.CubicOut));

            // At the end input is allowed again but flicking is not, so the card stays in swap
            // mode until Send, Cancel, Back or a card change.
            mSwapAnimName = homePage.StartAnimation(anim, all, finished: () =>
            {
                mSwapAnimName = null;
                homePage.IsUserInteractionEnable = true;
                CardNavigation.IsFlickEnable = false;
            },
                repeat: 30);
        }

        /// <summary>
        /// 裏表時刻の設定アニメーション完了後に変化したUI要素を元に戻す
        /// </summary>
        private void RevertViewsAfterSwapAnimation()
        {
            // Puts every view, the watch and the tab bar back to their normal state at once,
            // without animation, and clears all swap state. Before the lists are cleared, it is
            // called from appearing, disappearing, abort and the no-animation branches of finish
            // and cancel.
            mWtInfoView.CityNameLabel.TranslationX = 0;
            mWtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXR510.WT_CITY_NAME_COLOR; //裏表入れ替わった際の文字色も元に戻す
            mWtInfoView.DateView.TranslationX = 0;
            mWtInfoView.ClockView.TranslationX = 0;

            mWtInfoView.SetCity(mHtCityForSwap);  // ホームタイム（以下HT）とWorldタイム（以下WT）都市情報を逆にセットし直す

            mHtInfoView.CityNameLabel.TranslationX = 0;
            mHtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXR510.HT_CITY_NAME_COLOR; //裏表入れ替わった際の文字色も元に戻す
            mHtInfoView.DateView.TranslationX = 0;
            mHtInfoView.ClockView.TranslationX = 0;

            mHtInfoView.SetCity(mWtCityForSwap);

            mSendButton.TranslationY = 0;

            // Fade-out views return to full opacity and fade-in views to 0, the reverse of the
            // swap's start state.
            foreach (var fov in mFadedOutViews)
            {
                fov.Opacity = 1;
            }

            CardNavigation.Owner.NavigationBar.Opacity = 1;    // mFadedOutViewsから外されているので明示的に可視にする

            foreach (var fiv in mFadedInViews)
            {
                fiv.Opacity = 0;
            }

            var watchView = CardNavigation.WatchView;

            // Clears any flash left on the hands or face if the script stopped during the flash
            // phase.
            watchView.FlashHands(0);
            watchView.FlashFace(0);

            CardNavigation.ChangeTabOpacity(1); // mBackground.Opacityも含む

            CardNavigation.TabBorder.Opacity = 1;
            CardNavigation.TabFocus.Opacity = 1;
            CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXR510.TAB_BG_OPACITY;

            mWtInfoView.Caption.TranslationX = 0;

            CardNavigation.WatchView.TranslationY = mWatchTransYBeforeSwap;

            mFadedInViews.Clear();
            mFadedOutViews.Clear();
            mTranslatedViews.Clear();

            // The watch face returns to the watch's own cities; the clock updater restarts only
            // for a live connection.
            var watch = mWatchProvider.GetWatch() as ConnectingWatch;
            if (watch is not null)
            {
                watchView.AdjustHomeCity(watch.HTCity);
                watchView.AdjustWorldCity(watch.WTCity);

                CardNavigation.StartClockUpdater();
            }
            else
            {
                var rw = mWatchProvider.GetWatch() as RegisteredWatch;
                if (rw is not null)
                {
                    watchView.AdjustHomeCity(rw.HTCity);
                    watchView.AdjustWorldCity(rw.WTCity);
                }
            }

            mHtCityForSwap = null;
            mWtCityForSwap = null;

            mMaskView.IsVisible = false;
            mCancelButton.IsVisible = false;
            mMessageLabel.IsVisible = false;

            mMaskView.TranslationY = 0;

            // Clearing the finish name, releasing the capture and allowing flicking again cover a
            // revert that interrupts the finish or cancel animation.
            mSwapFinishAnimName = null;

            mCancelView.Source = null;
            mCancelView.IsVisible = false;

            CardNavigation.IsFlickEnable = true;

            // Restarts the second-hand movement that ExecuteSwapHtWtAnimation stopped.
            CardNavigation.StartWatchMoveAnimationTimer(); // Watch側で秒針の動きが mAdjustedHandViewAngle へ変化したのを動かす
        }
        #endregion
    }
}
