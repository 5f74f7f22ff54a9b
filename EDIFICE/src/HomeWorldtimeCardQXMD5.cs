/*
 * Runs the world-time card: a world-time panel and a home-time panel sit side by side under the
 * watch view, with a swap button between them, and a send button, mask, cancel button and guide
 * text appear only while a swap is staged. The lifecycle overrides reload the cities from the
 * current watch and re-register the clocks, and card transitions fade the panels in, or only to
 * half opacity when no connected watch is present. A swap runs a long animation that moves the
 * watch and exchanges the cities on screen. The send button then writes the swap to the connected
 * watch, and the write response hides a loading overlay and runs the finish animation. Cancel,
 * back, abort and disappearing all end in the cancel cross-fade or RevertViewsAfterSwapAnimation,
 * and the three view lists double as the swap-in-progress flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;
using AdobeAnalytics;

namespace EDIFICE
{
    /// <summary>
    /// QXMD5のワールドタイム機能
    /// </summary>
    class HomeWorldtimeCardQXMD5 : CardItem
    {
		#region Constants
		/// <summary>
		/// The icon is 22 by 14, and padding of 11 horizontally and 15 vertically makes it fill the
		/// 44-point square that LayoutContents gives the swap button (22 + 22 = 14 + 30 = 44).
		/// </summary>
		private const double SWAP_BUTTON_ICON_WIDTH = 22;
		private const double SWAP_BUTTON_ICON_HEIGHT = 14;
		private const double SWAP_BUTTON_SIZE = 44;

		private const double SEND_BUTTON_TEXT_SIZE = 14;
		private const double CANCEL_BUTTON_TEXT_SIZE = 13;
		/// <summary>
		/// Height of the cancel button and also of the send button's row; the send button is laid
		/// out this tall just below the card and slides up by its own height.
		/// </summary>
		private const double CANCEL_BUTTON_HEIGHT = 65;

		/// <summary>
		/// 場所入れ替え操作開始/終了アニメーションの時間
		/// </summary>
		private const uint SWIPE_ANIM_DURATION = 600;

		/// <summary>
		/// ワールドタイムのカードが表示されるアニメーションの時間
		/// </summary>
		private const uint PAGE_SHOW_ANIM_DURATION = 400;
		/// <summary>
		/// ワールドタイムのカードが非表示になるアニメーションの時間
		/// </summary>
		private const uint PAGE_HIDE_ANIM_DURATION = 300;
		#endregion // Constants

		#region Fields
		/// <summary>
		/// Queried each time the card needs the watch; the runtime type of the watch (connecting,
		/// registered or other) decides what the card shows and which actions do anything.
		/// </summary>
		private readonly IWatchProvider mWatchProvider;
        //
        private HomeWorldtimeCityInfoViewQXMD5 mWtInfoView;
        /// <summary>
        /// The backgrounds are separate from the info views so that the swap can fade them out
        /// while the panels' text stays visible.
        /// </summary>
        private CasioImage mWtInfoViewBg;
        //
        private HomeWorldtimeCityInfoViewQXMD5 mHtInfoView;
        private CasioImage mHtInfoViewBg;
		//
		private CasioButton mWorldtimeButton;
        private CasioImageButton mSwapButton;
        private CasioButton mSendButton;
		private CasioButton mCancelButton;
		private CasioLabel mMessageLabel;
		/// <summary>
		/// Black mask laid out just below the card, pulled up over it and faded in while a swap is
		/// staged.
		/// </summary>
		private BoxView mMaskView;
		/// <summary>
		/// Full-card image that shows a screen capture during the cancel cross-fade; it is hidden
		/// at all other times.
		/// </summary>
		private CasioImage mCancelView;
        //
        private LoadingOverlay mOverlay;
        //
		private City mWtCityForSwap;
		private City mHtCityForSwap;
		/// <summary>
		/// Names returned by StartAnimation for the swap and for the finish or cancel animation.
		/// OnAnimationAborted compares against them, and each completion callback sets its name
		/// back to null.
		/// </summary>
		private string mSwapAnimName;
		private string mSwapFinishAnimName;
		/// <summary>
		/// Watch view TranslationY saved before the swap moves the watch down; every exit path
		/// restores it.
		/// </summary>
		private double mWatchTransYBeforeSwap;
		//
		private CardNavigationControl mCardNavigation;
		//
		private List<View> mFadedOutViews = new List<View>();
		private List<View> mFadedInViews = new List<View>();
		private List<View> mTranslatedViews = new List<View>();
		#endregion // Fields

		#region Properties
		/// <summary>
		/// True from the start of a swap animation until the finish, cancel or revert path clears
		/// mFadedInViews.
		/// </summary>
		private bool IsInSwapCity { get { return mFadedInViews.Count > 0; } }

		#region implements AbstractCasioCard
		/// <summary>
		/// The setter passes the control on to both info views; InitContent runs in the
		/// constructor, so the views exist before any caller can set this.
		/// </summary>
		public override CardNavigationControl CardNavigation
		{
			get { return mCardNavigation; }
			set
			{
				mCardNavigation = value;
				mHtInfoView.CardNavigation = mCardNavigation;
				mWtInfoView.CardNavigation = mCardNavigation;
			}
		}
		#endregion // implements AbstractCasioCard

		/// <summary> 
		/// ウォッチインスタンスを取得する
		/// </summary>
		/// <value>ウォッチインスタンス</value>
		internal IWatch Watch
		{
			get
			{
				// Without a provider there is no watch, and callers treat null like any watch that
				// is not connected.
				if (mWatchProvider != null)
				{
					return mWatchProvider.GetWatch();
				}
				return null;
			}
		}

		/// <summary>
		/// 画面の高さ
		/// </summary>
		/// <value>画面の高さ</value>
		private double SCREEN_HEIGHT { get { return App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT; } }
		#endregion // Properties

		#region Initializer
		/// <summary>
		/// Stores the provider, sets the tab title and the three animation durations, then builds
		/// every element once; sizes and positions are set later by LayoutContents.
		/// </summary>
		public HomeWorldtimeCardQXMD5(IWatchProvider watchProvider, GshockAppPage owner)
		{
			mWatchProvider = watchProvider;
			TabTitle = Resx.AppResources.world_time_big;
			SwipeAnimDuration = SWIPE_ANIM_DURATION;
			PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
			PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;
			InitContent();
		}

		/// <summary>
		/// 要素の初期化
		/// </summary>
		private void InitContent()
		{
			// Each view is wrapped in a CardItemElement and added to Elements in this order;
			// LayoutContents later finds the elements again by their views.
			CasioTheme theme = App.Model.AppTheme();

            // 底のマスク       
			mMaskView = new BoxView
			{
				BackgroundColor = Color.Black,
				InputTransparent = true
			};
			// Flagged IsBehindWatch, and input-transparent so the mask never blocks taps even
			// while it covers the card.
			Elements.Add(new CardItemElement { View = mMaskView, IsBehindWatch = true });


            //ワールドタイム側背景
		    mWtInfoViewBg = new CasioImage
            {
		        Source = "cmn_timebase_worldtime",
            };
		    Elements.Add(new CardItemElement { View = mWtInfoViewBg });

            //ホームタイム側背景
            mHtInfoViewBg = new CasioImage
            {
                Source = "cmn_timebase_hometime",
				InputTransparent = true
            };
		    Elements.Add(new CardItemElement { View = mHtInfoViewBg });

            // 情報表示(ホームタイム)
		    mHtInfoView = new HomeWorldtimeCityInfoViewQXMD5(CardNavigation, true)
            {
		        InputTransparent = true
            };
            Elements.Add(new CardItemElement { View = mHtInfoView });

            // 情報表示(ワールドタイム)
            mWtInfoView = new HomeWorldtimeCityInfoViewQXMD5(CardNavigation, false);
			Elements.Add(new CardItemElement { View = mWtInfoView });

            // ワールドタイム編集ボタン
		    mWorldtimeButton = new CasioButton()
		    {
		        AutomationId = "ATImage_Disclosure",
		        BackgroundColor = Color.Transparent,
		    };
		    // Opens the world-time page; LayoutContents gives this button the same bounds as the
		    // world-time background, so it covers the left panel.
		    mWorldtimeButton.Clicked += MWorldtimeButton_Clicked;
            Elements.Add(new CardItemElement { View = mWorldtimeButton });

            // デバイスへ送信ボタン
            mSendButton = new CasioButton
            {
				AutomationId = "ATButton_Send",
				Style = SettingsStyle.SettingButtonStyle(),
				BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH),
                FontSize = SEND_BUTTON_TEXT_SIZE,
				TextColor = theme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
				Source = theme.GetImageString(AppTheme.IMAGE_SEND_WATCH_ANALOG),
				Text = Resx.AppResources.send_setting_to_watch,
            };
            // Writes the staged swap to the watch; the button sits below the card until a swap
            // animation slides it into view.
            mSendButton.Clicked += MSendButton_Clicked;
            Elements.Add(new CardItemElement { View = mSendButton });

            // キャンセルボタン
		    mCancelButton = new CasioButton
            {
                AutomationId = "ATButton_Cancel",
                BackgroundColor = Color.Transparent,
		        Text = Resx.AppResources.cancel,
		        TextColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
		        FontSize = CANCEL_BUTTON_TEXT_SIZE,
		        VerticalTextAlignment = TextAlignment.Start,
		        HorizontalTextAlignment = TextAlignment.Start,
		        HeightRequest = CANCEL_BUTTON_HEIGHT,
		        Spacing = 0
		    };
		    // Also invoked from OnBackButtonPressed with null arguments, which the handler does
		    // not use.
		    mCancelButton.Clicked += MCancelButton_Clicked;
		    Elements.Add(new CardItemElement { View = mCancelButton });

            // ガイドテキスト
            mMessageLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_Guide",
                Text = Resx.AppResources.switch_between_main_time_and_world_time,
                TextColor = theme.GetTextColor(CasioLabel.ThemeKey),
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start,
                InputTransparent = true
            };
            Elements.Add(new CardItemElement { View = mMessageLabel });

            // 入れ替えボタン
		    mSwapButton = new CasioImageButton()
            {
                AutomationId = "ATButton_Swap",
                Source = "cmn_button_exchange_time",
                WidthRequest = SWAP_BUTTON_ICON_WIDTH,
                HeightRequest = SWAP_BUTTON_ICON_HEIGHT,
                Padding = new Thickness(11, 15),
		    };
		    mSwapButton.Clicked += MSwapButton_Clicked;
            Elements.Add(new CardItemElement { View = mSwapButton });

            // 入れ替え演出完了、もしくはキャンセル中の画像
		    mCancelView = new CasioImage()
		    {
		        Opacity = 0,
		        IsVisible = false,
		    };
            Elements.Add(new CardItemElement { View = mCancelView });
		}

		/// <summary>
		/// レイアウトの配置
		/// </summary>
		public override void LayoutContents(double parentWidth, double parentHeight)
		{
			Log.Debug("", "HomeWorldtimeCardQXMD5.LayoutContents({0}, {1})", parentWidth, parentHeight);
			// The base layout runs first, and each element below is then located through
			// FindElement and given its bounds.
			base.LayoutContents(parentWidth, parentHeight);

			// ウォッチ (時刻の配置が変更されたのでX座標をParentCenter(カード中央座標)にしてます。)
			WatchBounds = new Rectangle((parentWidth - CardNavigation.WATCH_WIDTH) / 2, CasioViewConstants.STATUS_BAR_HEIGHT + SCREEN_HEIGHT * 0.33 - CardNavigation.WATCH_HEIGHT / 2, CardNavigation.WATCH_WIDTH, CardNavigation.WATCH_HEIGHT);
		    // Top of the city panels: 62 plus the 165-point panel height above the bottom, e.g.
		    // 473 for a 700-point card.
		    var cardBottom = parentHeight - 62 - 165;

            // ワールドタイム時刻情報
            double centerX = parentWidth / 2;
		    const double cityWidth = 148;
		    const double cityHeight = 165;
		    const double margin = 8;
		    // Both info views span the two 148-wide panels and the 8-point gap between them. With
		    // parentWidth 375, centerX is 187.5, so the rect starts at 35.5 and is 304 wide.
		    var cityRect = new Rectangle(centerX - margin / 2 - cityWidth, cardBottom, cityWidth * 2 + margin,  cityHeight);
            FindElement(mWtInfoView).Bounds = cityRect;
            // Left panel only, shared by the world-time background and the world-time button, e.g.
            // x 35.5 and width 148.
            var wtInfoViewBgBound = new Rectangle((centerX - margin / 2 - cityWidth), cardBottom, cityWidth, cityHeight);
            FindElement(mWtInfoViewBg).Bounds = wtInfoViewBgBound;
            FindElement(mWorldtimeButton).Bounds = wtInfoViewBgBound;
            //入れ替えボタン
			FindElement(mSwapButton).Bounds = new Rectangle((parentWidth - SWAP_BUTTON_SIZE) / 2, cardBottom + 60.5, SWAP_BUTTON_SIZE, SWAP_BUTTON_SIZE);
            //HOMETIME情報
			FindElement(mHtInfoView).Bounds = cityRect;
			// The home-time background is the left rect moved one panel plus the gap (156) to the
			// right, e.g. to x 191.5.
			FindElement(mHtInfoViewBg).Bounds = wtInfoViewBgBound.Offset(cityWidth + margin, 0);

            // The info views also lay out their own children for the full two-panel width.
            mHtInfoView.LayoutContents(cityRect.Width);
			mWtInfoView.LayoutContents(cityRect.Width);

			// 底のマスク
			FindElement(mMaskView).Bounds = new Rectangle(0, parentHeight, parentWidth, parentHeight);

			// 送りボタン
			FindElement(mSendButton).Bounds = new Rectangle(0, parentHeight, parentWidth, CANCEL_BUTTON_HEIGHT);
            // The mask and the send button above are placed at y = parentHeight, just below the
            // card, so the swap animation can translate them upward. The cancel button is pinned
            // 15 from the left under the status bar and sized by its content.
            var cancelButtonY = 0 + CasioViewConstants.STATUS_BAR_HEIGHT;
            FindElement(mCancelButton).Bounds = new Rectangle(15, cancelButtonY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize);

            var guideY = 80 + CasioViewConstants.STATUS_BAR_HEIGHT;
		    // On 4:3 screens the guide moves 30 points higher, e.g. with a 20-point status bar it
		    // sits at 100 normally and at 70 on 4:3.
		    if (App.ScreenType == App.AppScreenType.ScreenType4_3)
		    {
		        guideY -= 30;
		    }
			FindElement(mMessageLabel).Bounds = new Rectangle(15, guideY, parentWidth - 30, AbsoluteLayout.AutoSize);

            // The capture image covers the whole card, so the screenshot lines up with the live
            // views beneath it.
            FindElement(mCancelView).Bounds = new Rectangle(0, 0, parentWidth, parentHeight);
		}

		/// <summary>
		/// アプリがフォアグラウンドで動いた時の処理(Workerスレッド）
		/// </summary>
		public override void OnAppearingStarted(bool isPageTransition = false)
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.OnAppearingStarted({0})", isPageTransition);

			base.OnAppearingStarted(isPageTransition);

            // A swap left on screen while the card was away is undone at once, before
            // RefreshCityInfo reloads the cities.
            if (IsInSwapCity)
            {
                // スワップ演出中なら、有無を言わさず中止します
                RevertViewsAfterSwapAnimation();
            }

            // 連携状態や、都市情報が変更されている可能性があるので、ここでリフレッシュ
			RefreshCityInfo();

			// Opacity 0 here and IsVisible false in OnAppearingFinished keep the swap-only
			// elements hidden until the next swap.
			mCancelButton.Opacity = 0;
            mMaskView.Opacity = 0;
            mMessageLabel.Opacity = 0;
            mCancelView.IsVisible = false;

			// ワールドタイム画面へ遷移時の処理(要素の存否、カード下部のメニューの状態など)
			if (isPageTransition)
			{
                // On a page transition the watch menu is put straight into world-time mode at full
                // fade.
                CardNavigation.WatchView.FadeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop, 1);
                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop);
			}

		    var w = mWatchProvider.GetWatch();
		    // Any watch other than a connected one gets an unknown battery level.
		    if (!(w is ConnectingWatch))
		    {
				CardNavigation.WatchView.AdjustBatteryLevel(WatchConstants.BatteryLevel.Unknown);
            }
        }

	    /// <summary>
	    /// アプリ→Homeのタブ遷移時に違和感を緩和するため、ここはPage遷移中の呼び出しよりも後に呼ぶ
	    /// </summary>
	    public override void OnAppearingFinished()
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.OnAppearingFinished()");

			base.OnAppearingFinished();

            // マスク系の要素を非表示にする
            mCancelButton.IsVisible = false;
            mMessageLabel.IsVisible = false;
            mMaskView.IsVisible = false;

		    // The swap button is shown only for a connected watch; RefreshCityInfo sets its
		    // opacity on the same rule.
		    var isRegister = Watch is ConnectingWatch;
            // 交換ボタン表示 2.1.0 連携中のみ表示
            mSwapButton.IsVisible = isRegister;
        }

        /// <summary>
        /// Activity側のonPauseが実行された時の処理
        /// ワールドタイム画面以外であれば画面遷移開始直後
        /// ワールドタイムなら画面遷移完了後
        /// </summary>
        public override void OnDisappearingStarted(bool isPageTransition = false)
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.OnDisappearingStarted()");

			base.OnDisappearingStarted(isPageTransition);

            // Drops the write-response handler and any loading overlay, so a response that arrives
            // after the card leaves finds no overlay and does not run the finish animation.
            ConnectingWatch connectingWatch = Watch as ConnectingWatch;
			if (connectingWatch != null)
			{
				connectingWatch.OnWriteResponse -= Watch_OnWriteResponse;
			}

			if (mOverlay != null)
			{
				CardNavigation.Owner.Navigation.HideOverlay(mOverlay);
				mOverlay = null;
			}
		}

		/// <summary>
		/// カード遷移が終了した際に呼び出す処理
		/// </summary>
		public override void OnDisappearingFinished()
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.OnDisappearingFinished()");

			base.OnDisappearingFinished();

			// A swap still on screen after the card has left is reverted without animation.
			if (IsInSwapCity)
			{
                RevertViewsAfterSwapAnimation();
            }
		}

		public override bool OnBackButtonPressed()
		{
			bool handled = false;

			// Back cancels a swap only when this card is current and a swap is on screen; in every
			// other case the base decides.
			if (CardNavigation.CurrentCard == this && IsInSwapCity)
			{
				MCancelButton_Clicked(null, null);

				handled = true;
			}

			if (!handled)
			{
				handled = base.OnBackButtonPressed();
			}

			return handled;
		}
		#endregion // Initializer

		#region カード遷移アニメーション処理
		/// <summary>
		/// Builds the page animation for entering or leaving this card. isConnected is sampled once
		/// here, so every frame uses the connection state from the start.
		/// </summary>
		public override void InitTransitionAnimations(bool willAppear, bool aAnimate)
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.InitTransitionAnimations({0})", willAppear);
            
			base.InitTransitionAnimations(willAppear, aAnimate);

            bool isConnected = mWatchProvider.GetWatch() is ConnectingWatch;

			if (willAppear)
			{
				// ホームカード -> ワールドタイムカード
				CardNavigation.WatchView.Prepare4Transition(WatchView.WatchMode.CasioMenu_WorldTimeTop);

                // Starts from fully transparent, so the first frame matches o = 0.
                mWtInfoView.Opacity = 0;
                mHtInfoView.Opacity = 0;
                mWtInfoViewBg.Opacity = 0;
                mHtInfoViewBg.Opacity = 0;
                mSwapButton.Opacity = 0;

                // o runs from 0 to 1. With a connected watch everything fades in; otherwise the
                // info views rise only to half opacity (o = 0.6 gives 0.3) and the backgrounds and
                // swap button stay hidden. The watch menu fade follows o in both cases.
                var anim = new CardAnimation(0, 1, (o) =>
				{
				    if (isConnected)
				    {
				        mWtInfoView.Opacity = o;
				        mHtInfoView.Opacity = o;
				        mWtInfoViewBg.Opacity = o;
					    mHtInfoViewBg.Opacity = o;
				        mSwapButton.Opacity = o;
				    }
				    else
				    {
				        var opacity = 0.5 * o;
				        mWtInfoView.Opacity = opacity;
				        mHtInfoView.Opacity = opacity;
				        mWtInfoViewBg.Opacity = 0;
				        mHtInfoViewBg.Opacity = 0;
				        mSwapButton.Opacity = 0;
				    }

					CardNavigation.WatchView.FadeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop, o);
				}, 0, 1, null, () =>
				{
				    if (isConnected)
				    {
				        mWtInfoView.Opacity = 0;
				        mHtInfoView.Opacity = 0;
				        mWtInfoViewBg.Opacity = 0;
				        mHtInfoViewBg.Opacity = 0;
				        mSwapButton.Opacity = 0;
				    }
				    else
				    {
				        double opacity = 0;
				        mWtInfoView.Opacity = opacity;
				        mHtInfoView.Opacity = opacity;
				        mWtInfoViewBg.Opacity = 0;
				        mHtInfoViewBg.Opacity = 0;
				        mSwapButton.Opacity = 0;
				    }
                }, () =>
				{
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
				        double opacity = 0.5;
				        mWtInfoView.Opacity = opacity;
				        mHtInfoView.Opacity = opacity;
				        mWtInfoViewBg.Opacity = 0;
				        mHtInfoViewBg.Opacity = 0;
				        mSwapButton.Opacity = 0;
				    }
				    CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop);
				});
				AddPageCardAnimation(anim);
			}
			else
			{
				// ワールドタイムカード -> ホームカード
				var anim = new CardAnimation(0, 1, (o) =>
				{
				    if (isConnected)
				    {
				        mWtInfoView.Opacity = o;
				        mHtInfoView.Opacity = o;
				        mWtInfoViewBg.Opacity = o;
					    mHtInfoViewBg.Opacity = o;
				        mSwapButton.Opacity = o;
				    }
				    else
				    {
				        double opacity = 0.5 * o;
				        mWtInfoView.Opacity = opacity;
				        mHtInfoView.Opacity = opacity;
				        mWtInfoViewBg.Opacity = 0;
				        mHtInfoViewBg.Opacity = 0;
				        mSwapButton.Opacity = 0;
				    }
				}, 1, 0, null, () =>
				{
					mWtInfoView.Opacity = 1;
					mHtInfoView.Opacity = 1;
					mWtInfoViewBg.Opacity = 1;
					mHtInfoViewBg.Opacity = 1;
					mSwapButton.Opacity = 1;
				}, () =>
				{
					mWtInfoView.Opacity = 0;
					mHtInfoView.Opacity = 0;
					mWtInfoViewBg.Opacity = 0;
					mHtInfoViewBg.Opacity = 0;
					mSwapButton.Opacity = 0;
				});
				AddPageCardAnimation(anim);
			}
		}

		public override void OnTransitionAnimationFinished(bool willAppear)
		{
			base.OnTransitionAnimationFinished(willAppear);

			// Reapplies the final entering state. For a watch that is not connected only the info
			// views are set, to half, and the backgrounds and swap button keep their current
			// opacity.
			if (willAppear)
			{
                CardNavigation.WatchView.Opacity = 1;

			    bool isCon = mWatchProvider.GetWatch() is ConnectingWatch;
			    if (isCon)
			    {
			        mWtInfoView.Opacity = 1;
			        mHtInfoView.Opacity = 1;
			        mWtInfoViewBg.Opacity = 1;
			        mHtInfoViewBg.Opacity = 1;
			        mSwapButton.Opacity = 1;
			    }
			    else
			    {
			        double opacity = 0.5;
			        mWtInfoView.Opacity = opacity;
			        mHtInfoView.Opacity = opacity;
			    }

				CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop);
                mCancelView.IsVisible = false;

            }
		}
		#endregion // カード遷移アニメーション処理


		#region Private methods
		/// <summary>
		/// 都市情報を現在のウォッチから取得して設定する
		/// </summary>
		private void RefreshCityInfo()
		{
		    // Cities come from a connected or a registered watch, but only a connected watch
		    // counts as registered for the panels and buttons.
		    City htCity = null, wtCity = null;
            //
		    bool isRegistered = false;
		    if (Watch != null)
		    {
		        if (Watch is ConnectingWatch)
		        {
		            isRegistered = true;
		            var connectingWatch = Watch as ConnectingWatch;
		            htCity = connectingWatch.HTCity;
		            wtCity = connectingWatch.WTCity;
		        }
		        else if (Watch is RegisteredWatch)
		        {
		            var registeredWatch = Watch as RegisteredWatch;
		            htCity = registeredWatch.HTCity;
		            wtCity = registeredWatch.WTCity;
		        }
		    }
            //
            var isClockUpdaterRunning = CardNavigation.IsClockUpdaterRunning;
            CardNavigation.StopClockUpdater();
            CardNavigation.UnregisterClock(mHtInfoView);
            CardNavigation.UnregisterClock(mWtInfoView);
            //
            if (htCity != null && wtCity != null)
            {
                mHtInfoView.SetCity(htCity);
                mWtInfoView.SetCity(wtCity);
                //
                CardNavigation.RegisterClock(mHtInfoView, htCity);
                CardNavigation.RegisterClock(mWtInfoView, wtCity);
            }
            else
            {
                var htDefCity = CityData.Instance.GetCity(281);
                var wtDefCity = CityData.Instance.GetCity(202);
                mHtInfoView.SetCity(htDefCity);
                mWtInfoView.SetCity(wtDefCity);
                //
                CardNavigation.RegisterClock(mHtInfoView, htDefCity);
                CardNavigation.RegisterClock(mWtInfoView, wtDefCity);
            }
            // The world-time button and both backgrounds are visible and the button is tappable
            // only for a connected watch.
            mHtInfoView.SetIsConnected(isRegistered);
            mWtInfoView.SetIsConnected(isRegistered);
            // 交換ボタン表示 2.1.0 連携中のみ表示
            mSwapButton.Opacity = isRegistered ? 1 : 0;
            // ワールドタイムボタン表示
            mWorldtimeButton.IsVisible = isRegistered;
            mWorldtimeButton.InputTransparent = !isRegistered;
			mHtInfoViewBg.Opacity = isRegistered ? 1 : 0;
			mWtInfoViewBg.Opacity = isRegistered ? 1 : 0;
	        mSwapButton.Opacity = isRegistered ? 1 : 0;
            //
            if (isClockUpdaterRunning)
            {
                CardNavigation.StartClockUpdater();
            }
		}
		#endregion // Private methods

		#region EventHandlers
		/// <summary>
		/// Logs the current city names, then opens the world-time page over a black placeholder
		/// view. The page opens only for a connected watch and only when no swap is on screen.
		/// </summary>
		private void MWorldtimeButton_Clicked(object sender, EventArgs e)
	    {
            City htCity = null, wtCity = null;
            //
            if (Watch != null)
            {
                if (Watch is ConnectingWatch)
                {
                    var connectingWatch = Watch as ConnectingWatch;
                    htCity = connectingWatch.HTCity;
                    wtCity = connectingWatch.WTCity;
                }
                else if (Watch is RegisteredWatch)
                {
                    var registeredWatch = Watch as RegisteredWatch;
                    htCity = registeredWatch.HTCity;
                    wtCity = registeredWatch.WTCity;
                }
            }
            // AA : 行動ログ
            var am = AdobeMobileAnalytics.Instance;
            // htCity and wtCity are null when no watch is present, and a missing name is then
            // passed as null.
            am.ActionStartWorldTimeSetting(htCity?.CityName, wtCity?.CityName);
            //
            if (!IsInSwapCity && Watch as ConnectingWatch !=null)
            {
                var worldTimePage = new WorldtimePage();
                var blankView = new Image
                {
                    BackgroundColor = Color.Black,
                };
                CardNavigation.Owner.Navigation.Push(worldTimePage, blankView);
            }
	    }

		/// <summary>
		/// Logs the cities. For a connected watch it then either shows an alert when the watch
		/// cannot swap, or starts the swap animation if none is running; for any other watch only
		/// the log happens.
		/// </summary>
		private async void MSwapButton_Clicked(object sender, EventArgs e)
		{
            City htCity = null, wtCity = null;
            //
            if (Watch != null)
            {
                if (Watch is ConnectingWatch)
                {
                    var connectingWatch = Watch as ConnectingWatch;
                    htCity = connectingWatch.HTCity;
                    wtCity = connectingWatch.WTCity;
                }
                else if (Watch is RegisteredWatch)
                {
                    var registeredWatch = Watch as RegisteredWatch;
                    htCity = registeredWatch.HTCity;
                    wtCity = registeredWatch.WTCity;
                }
            }
            // AA : 行動ログ
            var am = AdobeMobileAnalytics.Instance;
            // A missing city name is passed as null, as for the world time button.
            am.ActionStartWorldTimeSwitching(htCity?.CityName, wtCity?.CityName);
            //
			ConnectingWatch watch = mWatchProvider.GetWatch() as ConnectingWatch;
			if (watch != null)
			{
			    if (!watch.EnabledSwapHTWTCity)
			    {
			        await CardNavigation.Owner.DisplayAlert("", Resx.AppResources.city_swapping_is_not, Resx.AppResources.ok);
			    }
			    else if (!IsInSwapCity)
			    {
			        ExecuteSwapHtWtAnimation();
			    }
			}
		}

		/// <summary>
		/// Only a connected watch is written to. The overlay is shown and the handler is subscribed
		/// before the write is issued, so the response reaches this card, and the start of the
		/// communication is logged.
		/// </summary>
		private void MSendButton_Clicked(object sender, EventArgs e)
		{
			ConnectingWatch watch = Watch as ConnectingWatch;
            if (watch != null)
            {
                mOverlay = new LoadingOverlay();
                CardNavigation.Owner.Navigation.ShowOverlay(mOverlay);

                watch.OnWriteResponse += Watch_OnWriteResponse;
                watch.WriteSwapHTWTCity();
                // AA：行動ログ
                var am = AdobeMobileAnalytics.Instance;
                am.ActionStartBLECommunication(watch.ModelName, ReasonOfConnection.HOME_WT, "event108");
            }
		}

		/// <summary>
		/// Responses for other targets are ignored and leave the handler subscribed.
		/// </summary>
		private void Watch_OnWriteResponse(object sender, WriteResponseEventArgs e)
		{
			if (e.Target == WatchConstants.GattTarget.WT)
			{
				var watch = Watch as ConnectingWatch;
				if (watch != null)
				{
					// The handler is one-shot: it removes itself after the first response for the
					// WT target.
					watch.OnWriteResponse -= Watch_OnWriteResponse;
				}
                //
                if (mOverlay != null)
                {
                    // The finish animation runs from the overlay's hide callback whatever the
                    // result, and isSuccess is passed only to RequestHide. When the overlay was
                    // already removed, as after disappearing, no finish animation runs.
                    bool isSuccess = e.Result == WatchConstants.GattResult.Success;
                    mOverlay.RequestHide(() =>
                    {
                        CardNavigation.Owner.Navigation.HideOverlay(mOverlay);
                        mOverlay = null;
                        //
                        ExecuteSwapHtWtFinishAnimation();
                    }, isSuccess);
                }

                // AA：行動ログ
                var am = AdobeMobileAnalytics.Instance;
				// On success the cities the watch now reports are logged under after_ht_city and
				// after_wt_city.
				if (e.Result == WatchConstants.GattResult.Success)
				{
					var eVars = new Dictionary<string, string>();
					eVars.Add("after_ht_city", watch?.HTCity.CityName);
					eVars.Add("after_wt_city", watch?.WTCity.CityName);
					am.ActionSuccessBLECommunication(null, "event118");
					am.TrackState(AdobeAnalytics.AdobeTrackState.SEND_WORLDTIME_CONFIRM, eVars);
				}
				else
				{
					am.ActionFailedBLECommunication();
				}
			}
		}

		/// <summary>
		/// Does nothing unless a swap is on screen.
		/// </summary>
		private void MCancelButton_Clicked(object sender, EventArgs e)
		{
			if (IsInSwapCity)
			{
				ExecuteSwapHtWtCancelAnimation();
			}
		}

		/// <summary>
		/// アニメーション取消し時の処理
		/// </summary>
		/// <param name="name">アニメーションの名前</param>
		public override void OnAnimationAborted(string name)
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.OnAnimationAborted({0})", name);

			base.OnAnimationAborted(name);

			// Only the swap animation or the finish and cancel animation leads to a revert; any
			// other name only reaches the base.
			if (name == mSwapAnimName || name == mSwapFinishAnimName)
			{
				RevertViewsAfterSwapAnimation();
			}
		}

		/// <summary>
		/// ホームタイムとワールドタイムの入れ替えを確定させるアニメーションを実行
		/// </summary>
		private void ExecuteSwapHtWtFinishAnimation()
		{
		    // If another card is current, the finish is skipped and the views are reset directly.
		    if (CardNavigation.CurrentCard != this)
		    {
		        RevertViewsAfterSwapAnimation();
		        return;
		    }

			// Input is blocked, and positions and colors are reset without animation. Each panel
			// is given the opposite snapshot, so it shows the swapped city in its normal place.
			CardNavigation.Owner.IsUserInteractionEnable = false;
			mWtInfoView.CityNameLabel.TranslationX = 0;
			mWtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXMD5.WT_CITY_NAME_COLOR;
			mWtInfoView.DateView.TranslationX = 0;
			mWtInfoView.ClockView.TranslationX = 0;
			mWtInfoView.SetCity(mHtCityForSwap);
			mHtInfoView.CityNameLabel.TranslationX = 0;
			mHtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXMD5.HT_CITY_NAME_COLOR;
			mHtInfoView.DateView.TranslationX = 0;
			mHtInfoView.ClockView.TranslationX = 0;
			mHtInfoView.SetCity(mWtCityForSwap);

			Animation anim = new Animation();
			// 700 ms in total. Each segment runs from 0 to 700 / 700 = 1, so every part spans the
			// whole animation.
			uint duration = 500 + 200;
			// The send button slides from its raised position back to its layout Y below the card.
			anim.Add(0, (float)(700) / duration, new Animation((y) => mSendButton.TranslationY = y, mSendButton.TranslationY, 0, Easing.CubicOut));
			anim.Add(0, (float)(700) / duration, new Animation((o) =>
			{
				foreach (View v in mFadedOutViews)
				{
					// Math.Max keeps views from dimming below their current opacity; e.g. the
					// watch body, at 0.5, stays at 0.5 until o passes 0.5.
					v.Opacity = Math.Max(v.Opacity, o);
				}
				// The navigation bar is also in mFadedOutViews; this line sets it to exactly o.
				CardNavigation.Owner.NavigationBar.Opacity = o;
				foreach (View v in mFadedInViews)
				{
					v.Opacity = 1 - o;
				}
				CardNavigation.ChangeTabOpacity(o);
				CardNavigation.TabBorder.Opacity = o;
				CardNavigation.TabFocus.Opacity = o;
				CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXMD5.TAB_BG_OPACITY * o;
			}));
			anim.Add(0, (float)(700) / duration, new Animation((x) => mWtInfoView.Caption.TranslationX = x, mWtInfoView.Caption.TranslationX, 0, Easing.CubicOut));
			ConnectingWatch watch = mWatchProvider.GetWatch() as ConnectingWatch;
			WatchView watchView = CardNavigation.WatchView;
			// The watch slides back to the TranslationY saved before the swap.
			anim.Add(0, (float)(700) / duration, new Animation((y) => watchView.TranslationY = y, watchView.TranslationY, mWatchTransYBeforeSwap, Easing.CubicOut));
			// The completion clears the three lists, which ends IsInSwapCity, and re-registers the
			// clocks with the watch's current cities.
			mSwapFinishAnimName = CardNavigation.Owner.StartAnimation(anim, duration, null, () =>
			{
                mSwapFinishAnimName = null;

				mFadedInViews.Clear();
				mFadedOutViews.Clear();
				mTranslatedViews.Clear();

				// Clocks are registered again only when a ConnectingWatch is still present; user
				// interaction and flick are re-enabled in either case.
				if (watch != null)
				{
					CardNavigation.WatchView.AdjustHomeCity(watch.HTCity);
					CardNavigation.WatchView.AdjustWorldCity(watch.WTCity);
					mHtInfoView.SetCity(watch.HTCity);
					mWtInfoView.SetCity(watch.WTCity);
					CardNavigation.RegisterClock(mHtInfoView, watch.HTCity);
					CardNavigation.RegisterClock(mWtInfoView, watch.WTCity);
					CardNavigation.StartClockUpdater();
                }

                mHtCityForSwap = null;
                mWtCityForSwap = null;
                mMaskView.IsVisible = false;
                mCancelButton.IsVisible = false;
                mMessageLabel.IsVisible = false;
                mMaskView.TranslationY = 0;

                CardNavigation.Owner.IsUserInteractionEnable = true;
                CardNavigation.IsFlickEnable = true;

				// Restarts the watch move timer that ExecuteSwapHtWtAnimation stopped.
				CardNavigation.StartWatchMoveAnimationTimer();
			}, 30);
		}

		/// <summary>
		/// ワールドの時刻を復帰させるためのアニメーションを実行
		/// </summary>
		private void ExecuteSwapHtWtCancelAnimation()
		{
		    // Same guard as in the finish animation: the views are reset directly when this card
		    // is not current.
		    if (CardNavigation.CurrentCard != this)
		    {
		        RevertViewsAfterSwapAnimation();
		        return;
		    }

			CardNavigation.Owner.IsUserInteractionEnable = false;

			// The screen is captured before the views reset, and the capture is then shown over
			// them as mCancelView and faded out. This makes the cancel look like a cross-fade. If
			// the capture fails, the views are reset at once and user interaction is enabled.
			Task<String> _task = Xamarin.Forms.DependencyService.Get<IDependencyUtils>().CaptureScreen("worldtime_cencel.png");

			// Waits for the capture off the UI thread and times it. Any exception leaves
			// captureFileName null, which takes the immediate revert branch.
			Task.Run(async () =>
			{
				Stopwatch sw = new Stopwatch();
				sw.Start();

				String captureFileName = null;
				try
				{
					captureFileName = await _task;
				}
				catch (Exception)
				{
				}

				Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
				{
				    if (captureFileName != null)
				    {
				        sw.Stop();
				        // Capture time counts against the total, capped at 700: a 300 ms capture
				        // gives a duration of 1400, and a 900 ms capture is treated as 700, giving
				        // 1000.
				        uint captureTime = (uint) Math.Min(sw.ElapsedMilliseconds, 700);
				        uint duration = 1000 + 700 - captureTime;

				        // なぜかHomePageのキャストが不可能な場合があるので安全にキャスト
				        var homePage = CardNavigation.Owner as HomePage;

				        Animation anim = new Animation();
				        // The capture is shown at full opacity over the live views before they are
				        // reset underneath it.
				        mCancelView.Opacity = 1;
				        mCancelView.Source = captureFileName;
				        mCancelView.IsVisible = true;
				        bool isFirstFrame = true;

				        Action<double> callback1 = (v) =>
				        {
				            // The reset runs on the first frame only, while the capture hides it.
				            // If no connected watch is present by then, the reset is skipped.
				            if (isFirstFrame)
				            {
				                isFirstFrame = false;
				                ConnectingWatch watch = mWatchProvider.GetWatch() as ConnectingWatch;
				                if (watch == null)
				                {
				                    return;
				                }

				                mWtInfoView.CityNameLabel.TranslationX = 0;
				                mWtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXMD5.WT_CITY_NAME_COLOR;
				                mWtInfoView.DateView.TranslationX = 0;
				                mWtInfoView.ClockView.TranslationX = 0;
				                mHtInfoView.CityNameLabel.TranslationX = 0;
				                mHtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXMD5.HT_CITY_NAME_COLOR;
				                mHtInfoView.DateView.TranslationX = 0;
				                mHtInfoView.ClockView.TranslationX = 0;
				                mSendButton.TranslationY = 0;

				                foreach (View view in mFadedOutViews)
				                {
				                    // The navigation bar and the title image are left as they are
				                    // here, because callback2 fades them together with the
				                    // capture.
				                    if (view != CardNavigation.Owner.NavigationBar && view != homePage.TitleImage)
				                        view.Opacity = 1;
				                }
				                foreach (View view in mFadedInViews)
				                {
				                    view.Opacity = 0;
				                }
				                CardNavigation.ChangeTabOpacity(1);
				                CardNavigation.TabBorder.Opacity = 1;
				                CardNavigation.TabFocus.Opacity = 1;
				                CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXMD5.TAB_BG_OPACITY;

				                mWtInfoView.Caption.TranslationX = 0;
				                CardNavigation.WatchView.AdjustHomeCity(watch.HTCity);
				                CardNavigation.WatchView.AdjustWorldCity(watch.WTCity);
				                CardNavigation.WatchView.TranslationY = mWatchTransYBeforeSwap;
				                mFadedInViews.Clear();
				                mFadedOutViews.Clear();
				                mTranslatedViews.Clear();
				                CardNavigation.RegisterClock(mHtInfoView, watch.HTCity);
				                CardNavigation.RegisterClock(mWtInfoView, watch.WTCity);
				                CardNavigation.StartClockUpdater();

				                mHtCityForSwap = null;
				                mWtCityForSwap = null;
				                mMaskView.IsVisible = false;
				                mCancelButton.IsVisible = false;
				                mMaskView.TranslationY = 0;
				            }
				        };

				        // Added with 200, 100 and values from 0 to 1; only its first call does any
				        // work.
				        AnimUtils.AddAnimation(anim, callback1, duration, 200, 100, 0, 1);

				        Action<double> callback2 = (v) =>
				        {
				            // v runs from 1 to 0, so the capture fades out while the navigation
				            // bar and the title image fade in. 1000 − captureTime plus 700 equals
				            // duration, so this fade ends with the animation; e.g. after a 300 ms
				            // capture it starts at 700 of 1400.
				            CardNavigation.Owner.NavigationBar.Opacity = 1 - v;
				            homePage.TitleImage.Opacity = 1 - v;
				            mCancelView.Opacity = v;
				        };
				        AnimUtils.AddAnimation(anim, callback2, duration, (uint) (1000 - captureTime), 700, 1, 0);
				        // Stored as mSwapFinishAnimName, so an abort of the cancel animation also
				        // reverts through OnAnimationAborted.
				        mSwapFinishAnimName = CardNavigation.Owner.StartAnimation(anim, duration, null, () =>
				        {
				            mSwapFinishAnimName = null;
				            mCancelView.Source = null;
				            CardNavigation.Owner.IsUserInteractionEnable = true;
				            mCancelView.IsVisible = false;
				            CardNavigation.IsFlickEnable = true;
				            CardNavigation.StartWatchMoveAnimationTimer();
				        }, 20);
                    }
				    else
				    {
				        // Without a capture, the views are reset at once and input is enabled
				        // again.
				        RevertViewsAfterSwapAnimation();
				        CardNavigation.Owner.IsUserInteractionEnable = true;
				    }
				});
			});
		}
		
		/// <summary>
		/// ワールドタイムを変更するアニメーションを実行
		/// </summary>
		private void ExecuteSwapHtWtAnimation()
		{
			// Runs a 6.5-second staged animation whose segment bounds are milliseconds divided by
			// duration. Input is blocked until it completes, and flicking then stays disabled
			// until a finish, cancel or revert.
			WatchView watchView = CardNavigation.WatchView;

			// アニメーション中はタイマーの更新を無効化
			CardNavigation.StopWatchMoveAnimationTimer();

			CardNavigation.Owner.IsUserInteractionEnable = false;
			mMaskView.IsVisible = true;
			mCancelButton.IsVisible = true;
			mMessageLabel.IsVisible = true;
			// Moves the mask up by its height from its layout below the card, so it covers the
			// card; it fades in between 200 and 800 ms.
			mMaskView.TranslationY = -mMaskView.Height;

			// Clocks are unregistered so live updates do not overwrite the animated hands and the
			// times set at the end of the sweep.
			CardNavigation.StopClockUpdater();
			CardNavigation.UnregisterClock(mHtInfoView);
			CardNavigation.UnregisterClock(mWtInfoView);

            // The exit paths set every listed view to opacity 1 and every faded-in view to 0; the
            // watch body is listed here although it only dims to 0.5.
            mFadedOutViews.Clear();
            mFadedOutViews.Add(CardNavigation.Owner.NavigationBar);
            mFadedOutViews.Add(mSwapButton);
            mFadedOutViews.Add(mWtInfoView.DisclosureIcon);
            // homePage is dereferenced for TitleImage below, so this animation needs the owner to
            // be a HomePage.
            var homePage = CardNavigation.Owner as HomePage;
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

			uint duration = 6500;
			var anim = new Animation();
			// Needs a connected watch; the swap button handler calls this only when one is
			// present.
			ConnectingWatch watch = mWatchProvider.GetWatch() as ConnectingWatch;
			// Snapshots are taken through Clone before any animation frame runs.
			mWtCityForSwap = watch.WTCity.Clone;
			mHtCityForSwap = watch.HTCity.Clone;

			// For the first 3500 ms the second hand follows the home city's live second, and the
			// hand sweep starts at that offset.
			double offsetSec = 3500;
			int sec = -1;
			anim.Add(0 / (float)duration, offsetSec / duration, new Animation((v) =>
			{
				int newSec = watch.HTCityTimeInfo.DateTime.Second;
				if (sec != newSec)
				{
					sec = newSec;
					// Updated only when the second changes, at 6 degrees per second; e.g. 45 s
					// gives 270.
					watchView.AdjustHand(HandType.SecondHand, sec * 6);
				}
			}));
			// o runs from 1 to 0, so the chrome fades out between 200 and 800 ms while the mask
			// fades in as 1 − o.
			anim.Add(200 / (float)duration, 800 / (float)duration, new Animation((o) =>
			{
				CardNavigation.Owner.NavigationBar.Opacity = o;
				homePage.TitleImage.Opacity = o;
				mSwapButton.Opacity = o;
				mHtInfoViewBg.Opacity = o;
				mWtInfoViewBg.Opacity = o;
				mHtInfoView.BackgroundView.Opacity = o;
				mWtInfoView.BackgroundView.Opacity = o;
				mMaskView.Opacity = 1 - o;
				CardNavigation.ChangeTabOpacity(o);
				CardNavigation.TabBorder.Opacity = o;
				CardNavigation.TabFocus.Opacity = o;
				CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXMD5.TAB_BG_OPACITY * o;
			}, 1, 0));
			// The watch body dims to half opacity rather than vanishing.
			anim.Add(200 / (float)duration, 800 / (float)duration, new Animation((o) => watchView.BodyImage.Opacity = o, 1, 0.5));
			mWatchTransYBeforeSwap = watchView.TranslationY;
			// The watch drops from 33% to 45% of SCREEN_HEIGHT. distanceY is 0.12 × SCREEN_HEIGHT,
			// e.g. 72 for 600, and it is added to the saved translation.
			double topY = CasioViewConstants.STATUS_BAR_HEIGHT + SCREEN_HEIGHT * 0.45 - CardNavigation.WATCH_HEIGHT / 2;
			double distanceY = topY - WatchBounds.Y;
			anim.Add(500 / (float)duration, 1500 / (float)duration, new Animation((y) => watchView.TranslationY = mWatchTransYBeforeSwap + y, 0, distanceY, Easing.CubicOut));
			double elementWidth = 148;
			// Centers the caption in a 148-wide panel: a 60-wide caption at X 10 gets captionX 44
			// and moves 34.
			double captionX = (elementWidth - mWtInfoView.Caption.Width) / 2;
			double distanceX = captionX - mWtInfoView.Caption.X;
			anim.Add(500 / (float)duration, 1500 / (float)duration, new Animation((x) => mWtInfoView.Caption.TranslationX = x, 0, distanceX, Easing.CubicOut));
			anim.Add(500 / (float)duration, 1500 / (float)duration, new Animation((o) =>
			{
				mCancelButton.Opacity = o;
				mMessageLabel.Opacity = o;
				mWtInfoView.DisclosureIcon.Opacity = 1 - o;
			}));
			// Panel width plus the 8-point gap, 156. The city labels, and later the dates and
			// clocks, trade places by sliding this far in opposite directions.
			double elementWidthWithMargin = elementWidth + 8;
			anim.Add(1800 / (float)duration, 2500 / (float)duration, new Animation((x) =>
			{
				mWtInfoView.CityNameLabel.TranslationX = x;
				mHtInfoView.CityNameLabel.TranslationX = -x;
			}, 0, elementWidthWithMargin, Easing.CubicOut));

			anim.Add(1800 / (float)duration, 2500 / (float)duration, new Animation((v) =>
			{
				// The two colors cross-fade: the world-time label goes from (52, 113, 234) to
				// white and the home-time label the reverse. At v = 0.5, r1 = 52 + 101 = 153 and
				// r2 = 255 − 101 = 154, and Math.Min caps each channel at 255.
				int r1 = Math.Min(255, 52 + (int)(203 * v));
				int g1 = Math.Min(255, 113 + (int)(142 * v));
				int b1 = Math.Min(255, 234 + (int)(21 * v));
				int r2 = Math.Min(255, 255 + (int)(-203 * v));
				int g2 = Math.Min(255, 255 + (int)(-142 * v));
				int b2 = Math.Min(255, 255 + (int)(-21 * v));
				mWtInfoView.CityNameLabel.TextColor = Color.FromRgb(r1, g1, b1);
				mHtInfoView.CityNameLabel.TextColor = Color.FromRgb(r2, g2, b2);
			}, 0, 1, Easing.CubicOut));
			anim.Add(2000 / (float)duration, 2700 / (float)duration, new Animation((x) =>
			{
				mWtInfoView.DateView.TranslationX = x;
				mWtInfoView.ClockView.TranslationX = x;
				mHtInfoView.DateView.TranslationX = -x;
				mHtInfoView.ClockView.TranslationX = -x;
			}, 0, elementWidthWithMargin, Easing.CubicOut));

			// Both times are taken 3500 ms ahead, when the sweep starts, and 6 seconds are added
			// to each time of day.
			DateTime htDateTime = mHtCityForSwap.CityTimeInfo.DateTime.AddMilliseconds(offsetSec);
			DateTime wtDateTime = mWtCityForSwap.CityTimeInfo.DateTime.AddMilliseconds(offsetSec);
			int htSeconds = htDateTime.Hour * 60 * 60 + htDateTime.Minute * 60 + htDateTime.Second + 6;
			int wtSeconds = wtDateTime.Hour * 60 * 60 + wtDateTime.Minute * 60 + wtDateTime.Second + 6;

			// Forward distance from home time to world time, wrapped into a day: home 09:00:06 and
			// world 18:00:06 give 32400 s.
			int htMovingSeconds = wtSeconds - htSeconds;
			if (htMovingSeconds < 0) htMovingSeconds += 60 * 60 * 24;
			// The second hand turns at most three full rounds plus the leftover seconds: 32400
			// gives 180 + 0 and 32405 gives 180 + 5, so the hand ends on the world second.
			double htSecondHandMoving = Math.Min(60 * 3, htMovingSeconds) + htMovingSeconds % 60;

			// The world hands move the other way round the day, e.g. 86400 − 32400 = 54000 s.
			int wtMovingSeconds = htSeconds - wtSeconds;
			if (wtMovingSeconds < 0) wtMovingSeconds += 60 * 60 * 24;
			double dateWheelStartAngle = watchView.GetDateWheelAngle(htDateTime.Day);
			double dateWheelAngles = watchView.GetDateWheelAngle(wtDateTime.Day) - dateWheelStartAngle;
			// The date wheel difference is forced to zero or less, so the wheel turns one way
			// only; e.g. +12 becomes −348.
			if (dateWheelAngles > 0) dateWheelAngles -= 360;
			double weekStartAngle = watchView.GetCalendarAngle(htDateTime.DayOfWeek);
			double weekAngles = watchView.GetCalendarAngle(wtDateTime.DayOfWeek) - weekStartAngle;
			// The week difference is forced to zero or more; e.g. −51 becomes 309.
			if (weekAngles < 0) weekAngles += 360;

			anim.Add(3500 / (float)duration, 4500 / (float)duration, new Animation((v) =>
			{
				// Home time advances by v × htMovingSeconds modulo a day. The minute and hour
				// hands move continuously: the hour hand at 30° per hour on a 12-hour dial, and
				// the D wheel at 15° per hour on a 24-hour dial.
				double htSec = (htSeconds + htMovingSeconds * v) % (60 * 60 * 24);
				double htSecondHandSec = (htSeconds + htSecondHandMoving * v) % 60;
				double htSA = htSecondHandSec * 6;
				double htMA = (htSec / 60) % 60 * 6;
				double htHA = (htSec / 60 / 60) % 12 * 30;
				double htDA = (htSec / 60 / 60) * 15;
				watchView.AdjustHand(HandType.SecondHand, htSA); // 秒針
				watchView.AdjustHand(HandType.HomeTimeMinute, htMA); // 分針
				watchView.AdjustHand(HandType.HomeTimeHour, htHA); // 時針
				watchView.AdjustHand(HandType.HomeTimeHour24, htDA); // Dウィール
				double angle = dateWheelStartAngle + dateWheelAngles * v;
				watchView.AdjustHand(HandType.DateWheel, angle); // 日付4W
				double weekAngle = weekStartAngle + weekAngles * v;
				watchView.AdjustWeek(weekAngle); // ウィークインジケーター
				double wtSec = (wtSeconds + wtMovingSeconds * v) % (60 * 60 * 24);
				// The world minute and hour hands use Math.Floor, so they move in steps. At wtSec
				// 45015 (12:30:15) the minute hand is at 180° and the hour hand at 0°, while the
				// 24-hour wheel is at about 187.6°.
				double wtMA = Math.Floor(wtSec / 60) % 60 * 6;
				double wtHA = Math.Floor(wtSec / 60 / 60) % 12 * 30;
				double wtDA = (wtSec / 60 / 60) * 15;
				watchView.AdjustHand(HandType.WorldTimeMinute, wtMA); // 副針(分針2)
				watchView.AdjustHand(HandType.WorldTimeHour, wtHA); // 副針(時針2)
				watchView.AdjustHand(HandType.WorldTimeAP, wtDA); // 副針(時間Dウィールカムスイッチ開(時針2))
				watchView.AdjustHand(HandType.WorldTimeSecond, wtSec % 60 * 6); // 副針(秒針2)
			}, 0, 1, Easing.CubicInOut, () =>
			{
				// At the end of the sweep the watch's home and world city indicators take the
				// swapped cities, and both panels are updated with the times taken at the sweep
				// start.
				watchView.AdjustHomeCity(mWtCityForSwap);
				watchView.AdjustWorldCity(mHtCityForSwap);
				mHtInfoView.Update(htDateTime);
				mWtInfoView.Update(wtDateTime);
			}));
			anim.Add(4800 / (float)duration, 5400 / (float)duration, new Animation((t) =>
			{
				// c rises from 0 to 1 at t = 0.5 and falls back to 0, giving one smooth flash; the
				// end callback forces 0.
				double c = (1 - Math.Cos(2 * Math.PI * t)) / 2;
				watchView.FlashHands(c);
				watchView.FlashFace(c);
			}, 0, 1, null, () =>
			{
				watchView.FlashHands(0);
				watchView.FlashFace(0);
			}));
			// The send button rises by its own height into view at the bottom of the card.
			anim.Add(5800 / (float)duration, 6500 / (float)duration, new Animation((y) => mSendButton.TranslationY = y, 0, -mSendButton.Height, Easing.CubicOut));
			// On completion input is enabled again, but flicking stays off while the swap waits
			// for send or cancel.
			mSwapAnimName = CardNavigation.Owner.StartAnimation(anim, duration, null, () =>
			{
                mSwapAnimName = null;
				CardNavigation.Owner.IsUserInteractionEnable = true;
                CardNavigation.IsFlickEnable = false;
            }, 30);
		}
		
		/// <summary>
		/// ワールドタイム交換演出時、もしくはキャンセル演出中に操作された場合に初期状態に回復します。
		/// </summary>
		private void RevertViewsAfterSwapAnimation()
		{
			// Immediate reset, used on appearing, on disappearing, on abort and by the guards in
			// the finish and cancel paths. It also clears the swap state, so IsInSwapCity becomes
			// false.
			mWtInfoView.CityNameLabel.TranslationX = 0;
			mWtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXMD5.WT_CITY_NAME_COLOR;
			mWtInfoView.DateView.TranslationX = 0;
			mWtInfoView.ClockView.TranslationX = 0;
			// As in the finish path, each panel is given the opposite snapshot.
			mWtInfoView.SetCity(mHtCityForSwap);
			mHtInfoView.CityNameLabel.TranslationX = 0;
			mHtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXMD5.HT_CITY_NAME_COLOR;
			mHtInfoView.DateView.TranslationX = 0;
			mHtInfoView.ClockView.TranslationX = 0;
			mHtInfoView.SetCity(mWtCityForSwap);
			mSendButton.TranslationY = 0;
            foreach (View v in mFadedOutViews)
			{
				// Every faded-out view returns to opacity 1, including the watch body.
				v.Opacity = 1;
			}
			CardNavigation.Owner.NavigationBar.Opacity = 1;
			foreach (View v in mFadedInViews)
			{
				v.Opacity = 0;
			}

            // この処理を入れないと、Watchのスキン影の色が回復できないので必ず入れてください
		    var watchView = CardNavigation.WatchView;
            // Clears any flash left by an interrupted sweep.
            watchView.FlashHands(0);
			watchView.FlashFace(0);
			CardNavigation.ChangeTabOpacity(1);
			CardNavigation.TabBorder.Opacity = 1;
			CardNavigation.TabFocus.Opacity = 1;
			CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXMD5.TAB_BG_OPACITY;
			mWtInfoView.Caption.TranslationX = 0;
			CardNavigation.WatchView.TranslationY = mWatchTransYBeforeSwap;
			mFadedInViews.Clear();
			mFadedOutViews.Clear();
			mTranslatedViews.Clear();

		    // A connected watch gets its clocks re-registered and the updater restarted. A
		    // registered watch only gets its city indicators on the watch view, and the clocks are
		    // not restarted.
		    ConnectingWatch connectingWatch = mWatchProvider.GetWatch() as ConnectingWatch;
			if (connectingWatch != null)
			{
				CardNavigation.WatchView.AdjustHomeCity(connectingWatch.HTCity);
				CardNavigation.WatchView.AdjustWorldCity(connectingWatch.WTCity);
				CardNavigation.RegisterClock(mHtInfoView, connectingWatch.HTCity);
				CardNavigation.RegisterClock(mWtInfoView, connectingWatch.WTCity);
				CardNavigation.StartClockUpdater();
			}
			else
			{
			    RegisteredWatch registeredWatch = mWatchProvider.GetWatch() as RegisteredWatch;
			    if (registeredWatch != null)
			    {
			        CardNavigation.WatchView.AdjustHomeCity(registeredWatch.HTCity);
			        CardNavigation.WatchView.AdjustWorldCity(registeredWatch.WTCity);
			    }
			}

            mHtCityForSwap = null;
            mWtCityForSwap = null;
            mMaskView.IsVisible = false;
            mCancelButton.IsVisible = false;
            mMessageLabel.IsVisible = false;
            mMaskView.TranslationY = 0;
            mSwapFinishAnimName = null;
            // Drops any capture left by an interrupted cancel and hides the capture view.
            mCancelView.Source = null;
            mCancelView.IsVisible = false;

            // Flicking and the watch move timer are restored, undoing what
            // ExecuteSwapHtWtAnimation switched off.
            CardNavigation.IsFlickEnable = true;
            CardNavigation.StartWatchMoveAnimationTimer();
		}
		#endregion // Private methods
	}
}
