/*
 * Shows a home-time panel and a world-time panel under the watch image, and lets the user swap the
 * two cities on a connected watch. When the card appears, RefreshCityInfo reads the cities from
 * the current watch and registers both panels with the shared clock updater. A swap tap plays a
 * 6.5-second scripted animation that slides the names and times across and spins the watch hands,
 * then brings up a Send button. Send writes the swap to the watch, and the WT write response
 * triggers a short finish animation; Cancel or Back instead cross-fades over a screenshot. The
 * three view lists and the two city snapshots hold the swap state: the swap fills them, and the
 * finish, cancel or revert path empties them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;
using System.Threading.Tasks;
namespace EDIFICE
{
    /// <summary>
    /// ホーム(ワールド)タイム設定カード (QXMD1 用)
    /// </summary>
    class HomeWorldtimeCardQXMD1 : CardItem
    {

        // カード切り替えアニメーション時間
        private const uint SWIPE_ANIM_DURATION = 600;

        // カード表示アニメーション時間
        private const uint PAGE_SHOW_ANIM_DURATION = 400;

        // カード非表示アニメーション時間
        private const uint PAGE_HIDE_ANIM_DURATION = 300;

        // スワップボタンアイコンの幅 
        private static readonly double SWAP_BUTTON_ICON_WIDTH = 22;

        // スワップボタンアイコンの高さ 
        private static readonly double SWAP_BUTTON_ICON_HEIGHT = 14;

        // スワップボタンのタップ範囲の大きさ 
        private static readonly double SWAP_BUTTON_SIZE = 44;

        // Sendボタン（スワップ確定ボタン）のテキストサイズ 
        private static readonly double SEND_BUTTON_TEXT_SIZE = 14;

        // Cancelボタン（スワップキャンセルボタン）のテキストサイズ 
        private static readonly double CANCEL_BUTTON_TEXT_SIZE = 13;

        // Cancelボタンの高さ 
        private static readonly double CANCEL_BUTTON_HEIGHT = 65;

        // Watchから情報を取得する
        private readonly IWatchProvider mWatchProvider;

        // HT/WT スワップ：スワップボタンを押した時のアニメーション名（Disposeに渡す） 
        private string mSwapAnimName;

        // HT/WT スワップ：スワップ終了アニメーション名（Disposeに渡す） 
        private string mSwapFinishAnimName;

        // スワップアニメーションを開始する直前のWatch表示位置 
        private double mWatchTransYBeforeSwap;

        // カードナビゲーションコントロール
        private CardNavigationControl mCardNavigation;

        // WorldTime
        private HomeWorldtimeCityInfoViewQXMD1 mWtInfoView;

        // WTビューの背景の肌色の半円形の画像 
        private CasioImage mWtInfoViewBg;

        // HomeTime
        private HomeWorldtimeCityInfoViewQXMD1 mHtInfoView;

        // HTビューの背景の肌色の半円形の画像 
        private CasioImage mHtInfoViewBg;

        // WT/HT入れ替えボタン
        private CasioImageButton mSwapButton;

        // World Timeページに遷移するボタン
        private CasioButton mWorldtimeButton;

        // スワップ内容をWatchに送信するボタン
        private CasioButton mSendButton;

        // スワップを途中でキャンセルするボタン
        private CasioButton mCancelButton;

        // 説明文
        private CasioLabel mMessageLabel;

        // 説明文エリアの背景
        private BoxView mMaskView;

        // Cancelアニメーション時にキャプチャ画像を表示する
        private CasioImage mCancelView;

        // ロード中のオーバーレイ
        private LoadingOverlay mOverlay;

        // スワップボタンを押した時に変数に入れた時刻情報（RevertViewsAfterSwapAnimationで使用） 
        private City mWtCityForSwap;

        // スワップボタンを押した時に変数に入れた時刻情報（RevertViewsAfterSwapAnimationで使用） 
        private City mHtCityForSwap;

        // スワップ時に消えるViewのリスト
        private List<View> mFadedOutViews = new List<View>();

        // スワップ時に出現するViewのリスト
        private List<View> mFadedInViews = new List<View>();

        // スワップ時に移動するViewのリスト
        private List<View> mTranslatedViews = new List<View>();

        // HT/WT スワップアニメーション中はtrue
        private bool IsInSwapCity
        {
            // Swap mode is tracked only by the fade-in list. ExecuteSwapHtWtAnimation fills it
            // with three views, and the finish completion, the cancel wait action and
            // RevertViewsAfterSwapAnimation clear it. The flag is therefore true from the start of
            // a swap until one of those clears it.
            get
            {
                return ( mFadedInViews.Count > 0 );
            }
        }

        /// <summary>
        /// カードナビゲーションコントロールを取得／設定する
        /// </summary>
        public override CardNavigationControl CardNavigation
        {
            get
            {
                return mCardNavigation;
            }
            set
            {
                // InitContent runs inside the constructor, before this setter can be called, so
                // both info views were built with a null navigation control; forwarding it here
                // gives them the real one. OnAppearingStarted and the transition methods
                // dereference this property, so it must be assigned before the card is shown.
                mCardNavigation = value;
                mHtInfoView.CardNavigation = mCardNavigation;
                mWtInfoView.CardNavigation = mCardNavigation;
            }
        }

        /// <summary>
        /// Watchを取得する
        /// </summary>
        public IWatch Watch
        {
            get
            {
                // The watch is asked from the provider on every access rather than cached, so
                // repeated reads of Watch each go back to the provider. A null provider yields
                // null, which the type tests elsewhere treat as no watch.
                if ( mWatchProvider != null )
                {
                    return mWatchProvider.GetWatch();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 初期化する
        /// </summary>
        /// <param name="watchProvider">Watchプロバイダ</param>
        /// <param name="owner">オーナーのページ</param>
        public HomeWorldtimeCardQXMD1( IWatchProvider watchProvider, GshockAppPage owner )
        {
            mWatchProvider = watchProvider;

            TabTitle = Resx.AppResources.world_time_big;
            // These timings feed the base card's swipe, show and hide animations: 600, 400 and 300
            // ms.
            SwipeAnimDuration = SWIPE_ANIM_DURATION;
            PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
            PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;

            // InitContent only creates the views and registers them as card elements; their
            // positions are assigned later in LayoutContents.
            InitContent();
        }

        /// <summary>
        /// 内容を初期化する
        /// </summary>
        private void InitContent()
        {
            Log.Debug("", "HomeWorldtimeCardQXST8.InitContent()");

            // The theme supplies the Send button's colours and image, and the text colours of
            // Cancel and the guide label.
            CasioTheme appTheme = App.Model.AppTheme();

            // mMaskView
            mMaskView = new BoxView() { BackgroundColor = Color.Black, InputTransparent = true };
            // The black mask is drawn behind the watch and ignores touches. LayoutContents parks
            // it below the card, and the swap animation slides it up to form the description area.
            Elements.Add( new CardItemElement()
            {
                View = mMaskView,
                IsBehindWatch = true
            } );

            // mWtInfoViewBg 
            mWtInfoViewBg = new CasioImage() { Source = "cmn_timebase_worldtime" };
            Elements.Add( new CardItemElement() { View = mWtInfoViewBg } );

            // mHtInfoViewBg
            mHtInfoViewBg = new CasioImage() { Source = "cmn_timebase_hometime", InputTransparent = true };
            Elements.Add( new CardItemElement() { View = mHtInfoViewBg } );

            // mHtInfoView
            mHtInfoView = new HomeWorldtimeCityInfoViewQXMD1( mCardNavigation, true ) { InputTransparent = true };
            // The HT view is built with true and the WT view below with false. mCardNavigation is
            // still null at this point and is supplied later by the CardNavigation setter.
            Elements.Add( new CardItemElement() { View = mHtInfoView } );

            // mWtInfoView
            mWtInfoView = new HomeWorldtimeCityInfoViewQXMD1( mCardNavigation, false );
            Elements.Add( new CardItemElement() { View = mWtInfoView } );

            // mWorldtimeButton
            mWorldtimeButton = new CasioButton() { AutomationId = "ATImage_Disclosure", BackgroundColor = Color.Transparent };
            // Tapping here opens the World Time page, subject to the checks in
            // MWorldtimeButton_Clicked. LayoutContents gives this button the same bounds as the WT
            // background.
            mWorldtimeButton.Clicked += MWorldtimeButton_Clicked;
            Elements.Add( new CardItemElement() { View = mWorldtimeButton } );

            // mSendButton
            mSendButton = new CasioButton()
            {
                AutomationId = "ATButton_Send",
                Style = SettingsStyle.SettingButtonStyle(),
                BackgroundColor = appTheme.GetBackgroundColor( AppTheme.COLOR_SEND_WATCH ),
                FontSize = SEND_BUTTON_TEXT_SIZE,
                TextColor = appTheme.GetTextColor( AppTheme.COLOR_SEND_WATCH ),
                Source = appTheme.GetImageString( AppTheme.IMAGE_SEND_WATCH_ANALOG ),
                Text = Resx.AppResources.send_setting_to_watch
            };
            // LayoutContents places Send at y = parentHeight, below the card. Only the last
            // segment of the swap animation brings it into view.
            mSendButton.Clicked += MSendButton_Clicked;
            Elements.Add( new CardItemElement() { View = mSendButton } );

            // mCancelButton
            mCancelButton = new CasioButton()
            {
                AutomationId = "ATButton_Cancel",
                BackgroundColor = Color.Transparent,
                Text = Resx.AppResources.cancel,
                TextColor = appTheme.GetTextColor( AppTheme.COLOR_CELL_TEXT ),
                FontSize = CANCEL_BUTTON_TEXT_SIZE,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                HeightRequest = CANCEL_BUTTON_HEIGHT,
                Spacing = 0,
            };
            // Both Cancel and the Back button lead to MCancelButton_Clicked, which does nothing
            // outside swap mode.
            mCancelButton.Clicked += MCancelButton_Clicked;
            Elements.Add( new CardItemElement() { View = mCancelButton } );

            // mMessageLabel
            mMessageLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_Guide",
                Text = Resx.AppResources.switch_between_main_time_and_world_time,
                TextColor = appTheme.GetTextColor( CasioLabel.ThemeKey ),
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start,
                InputTransparent = true,
            };
            // The guide text is faded in by the swap animation and hidden again by whichever path
            // ends the swap.
            Elements.Add( new CardItemElement() { View = mMessageLabel } );

            // mSwapButton
            mSwapButton = new CasioImageButton()
            {
                AutomationId = "ATButton_Swap",
                Source = "cmn_button_exchange_time",
                WidthRequest = SWAP_BUTTON_ICON_WIDTH,
                HeightRequest = SWAP_BUTTON_ICON_HEIGHT,
                Padding = new Thickness( ( SWAP_BUTTON_SIZE - SWAP_BUTTON_ICON_WIDTH ) / 2, ( SWAP_BUTTON_SIZE - SWAP_BUTTON_ICON_HEIGHT ) / 2 )
            };
            // The icon is 22 by 14, and the padding grows the tap area to 44 by 44: (44 - 22) / 2
            // = 11 on each side horizontally and (44 - 14) / 2 = 15 vertically.
            mSwapButton.Clicked += MSwapButton_Clicked;
            Elements.Add( new CardItemElement() { View = mSwapButton } );

            // mCancelView
            mCancelView = new CasioImage() { Opacity = 0, IsVisible = false };
            // This image later shows a screenshot during the cancel cross-fade. It starts
            // transparent and hidden until ExecuteSwapHtWtCancelAnimation fills it.
            Elements.Add( new CardItemElement() { View = mCancelView } );
        }

        /// <summary>
        /// コンテンツのレイアウトを行う。
        /// </summary>
        /// <param name="parentWidth">親要素である、IDigitalWatchView の幅</param>
        /// <param name="parentHeight">親要素である、IDigitalWatchView の高さ</param>
        public override void LayoutContents( double parentWidth, double parentHeight )
        {
            // The content-area height comes from the app navigation model, not from parentHeight.
            // The watch's vertical placement follows that area, while the info panels are placed
            // from parentHeight.
            double contentAreaHeight = App.Model.Navigation.ContentsArea.Height;

            Log.Debug( "", "HomeWorldtimeCardQXMD1.LayoutContents({0}, {1})", parentWidth, parentHeight );

            base.LayoutContents( parentWidth, parentHeight );

            // The watch image is centred horizontally, and its vertical centre sits at 33% of the
            // content-area height. ExecuteSwapHtWtAnimation measures its downward slide from this
            // WatchBounds.Y.
            WatchBounds = new Rectangle(
                ( parentWidth - CardNavigation.WATCH_WIDTH ) / 2,
                contentAreaHeight * 0.33f - CardNavigation.WATCH_HEIGHT / 2,
                CardNavigation.WATCH_WIDTH,
                CardNavigation.WATCH_HEIGHT
            );

            // コンテンツエリアの Y 座標を求める
            double contentsAreaY = parentHeight - 62 - HomeWorldtimeCityInfoViewQXMD1.HEIGHT;

            // コンテンツエリアの X 座標を求める
            double baseX = parentWidth / 2;
            // The two panels sit side by side around the horizontal centre, each 4 units away from
            // it, so their inner edges are 8 apart. The bottom edge of the panel row is 62 above
            // parentHeight.
            double width = HomeWorldtimeCityInfoViewQXMD1.INFO_AREA_WIDTH;
            double height = HomeWorldtimeCityInfoViewQXMD1.HEIGHT;
            double margin = 4;
            // Example: parentWidth 320 and width 150 give baseX 160 and baseContentX 160 - 150 - 4
            // = 6.
            double baseContentX = baseX - width - margin;

            // mWtInfoView
            Rectangle rect = new Rectangle( baseContentX, contentsAreaY, ( width * 2 ) + ( margin * 2 ), height );
            // Both info views get this full double-wide rectangle (2 * width + 8), so each can
            // draw and translate its labels across both halves during the swap.
            FindElement( mWtInfoView ).Bounds = rect;

            // mWtInfoViewBg, mWorldtimeButton
            Rectangle wtInfoViewRect = new Rectangle( baseContentX, contentsAreaY, width, height );
            // The WT background and the World Time button cover only the left half.
            FindElement( mWtInfoViewBg ).Bounds = wtInfoViewRect;
            FindElement( mWorldtimeButton ).Bounds = wtInfoViewRect;

            // mSwapButton（WT/HT入れ替えボタン）
            Rectangle swapButtonRect = new Rectangle(
                ( parentWidth - SWAP_BUTTON_SIZE ) / 2,
                contentsAreaY + ( HomeWorldtimeCityInfoViewQXMD1.HEIGHT - SWAP_BUTTON_SIZE ) / 2,
                SWAP_BUTTON_SIZE,
                SWAP_BUTTON_SIZE
            );
            // The 44-unit swap button is centred horizontally on the card and vertically on the
            // panel row, so it lands in the gap between the two halves.
            FindElement( mSwapButton ).Bounds = swapButtonRect;

            // mHtInfoView
            FindElement( mHtInfoView ).Bounds = rect;
            // Offsetting by width + 2 * margin puts the HT background on the right half. With the
            // numbers above it starts at 6 + 158 = 164, mirroring the left half around x = 160.
            FindElement( mHtInfoViewBg ).Bounds = wtInfoViewRect.Offset( width + ( margin * 2 ), 0 );

            // サイズを決定して、コンテンツをレイアウトする。
            mHtInfoView.LayoutContents( rect.Width );
            // Both views are given the double width so their internal layout matches the bounds
            // set above.
            mWtInfoView.LayoutContents( rect.Width );

            // mSendButton
            FindElement( mSendButton ).Bounds = new Rectangle( 0, parentHeight, parentWidth, 65 );

            // mCancelButton
            double cancelButtonY = 39 - ( CANCEL_BUTTON_HEIGHT - CANCEL_BUTTON_TEXT_SIZE ) / 2 - CANCEL_BUTTON_TEXT_SIZE + CasioViewConstants.STATUS_BAR_HEIGHT;
            // With these constants the Y is 39 - (65 - 13) / 2 - 13 = 0 plus the status-bar
            // height, so the top-aligned Cancel text starts right under the status bar. Width and
            // height use AutoSize.
            FindElement( mCancelButton ).Bounds = new Rectangle( 15, cancelButtonY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize );

            // mMessageLabel
            double messageLabelY = 80 + CasioViewConstants.STATUS_BAR_HEIGHT;

            // On 4:3 screens the guide label moves up by 30, to 50 below the status bar instead of
            // 80.
            if ( App.ScreenType == App.AppScreenType.ScreenType4_3 )
            {
                messageLabelY = messageLabelY - 30;
            }

            // The label spans the card width minus 15 on each side, matching the Cancel button's
            // left inset of 15. The mask placed next also starts at y = parentHeight with a full
            // card height, so it lies entirely below the visible area.
            FindElement( mMessageLabel ).Bounds = new Rectangle( 15, messageLabelY, parentWidth - 30, AbsoluteLayout.AutoSize );

            // mMaskView
            FindElement( mMaskView ).Bounds = new Rectangle( 0, parentHeight, parentWidth, parentHeight );

            // mCancelView
            FindElement( mCancelView ).Bounds = new Rectangle( 0, 0, parentWidth, parentHeight );
        }

        /// <summary>
        /// 画面の表示直前に呼び出される
        /// </summary>
        /// <param name="isPageTransition">ページ遷移中の場合には true, そうでない場合には false</param>
        public override void OnAppearingStarted( bool isPageTransition = false )
        {
            Log.Debug( "", "HomeWorldtimeCardQXST8.OnAppearingStarted({0})", isPageTransition );

            // The base class runs first. Any swap left half-done from an earlier visit is then
            // unwound before fresh city data is loaded.
            base.OnAppearingStarted( isPageTransition );

            if ( IsInSwapCity )
            {
                RevertViewsAfterSwapAnimation();
            }

            // Each time the card appears, RefreshCityInfo re-reads the watch's cities and
            // re-registers both panels with the clock updater.
            RefreshCityInfo();

            // 各ボタン初期化
            mCancelButton.Opacity = 0;
            // The description-area pieces start transparent. OnAppearingFinished also makes them
            // invisible, so they come back only when a swap begins.
            mMaskView.Opacity = 0;
            mMessageLabel.Opacity = 0;
            mCancelView.IsVisible = false;

            // Watch背面モードを設定する
            if ( isPageTransition )
            {
                // Only during a page transition is the watch view put into world-time mode here,
                // fully faded in (1.0) before the mode change.
                CardNavigation.WatchView.FadeCasioMenuMode( WatchView.WatchMode.CasioMenu_WorldTimeTop, 1.0 );
                CardNavigation.WatchView.ChangeCasioMenuMode( WatchView.WatchMode.CasioMenu_WorldTimeTop );
            }

            // 電池残量を Full で表示する
            IWatch watch = mWatchProvider.GetWatch();
            // Unless the watch is a ConnectingWatch, the battery indicator is forced to Full. A
            // connecting watch's indicator is not touched here.
            if ( !( watch is ConnectingWatch ) )
            {
                CardNavigation.WatchView.AdjustBatteryLevel( WatchConstants.BatteryLevel.Full );
            }
        }

        /// <summary>
        /// 表示アニメーション終了した際に呼び出される
        /// </summary>
        public override void OnAppearingFinished()
        {
            Log.Debug( "", "HomeWorldtimeCardQXST8.OnAppearingFinished()" );

            base.OnAppearingFinished();

            // These stay hidden until ExecuteSwapHtWtAnimation shows them again.
            mCancelButton.IsVisible = false;
            mMessageLabel.IsVisible = false;
            mMaskView.IsVisible = false;

            // The swap button is visible only while the current watch is a ConnectingWatch. For
            // any other watch, RefreshCityInfo has also set its opacity to 0.
            bool hasWatch = ( Watch is ConnectingWatch );
            mSwapButton.IsVisible = hasWatch;
        }

        /// <summary>
        /// 画面の消去直前に呼び出される
        /// </summary>
        /// <param name="isPageTransition">ページ遷移中の場合には true, そうでない場合には false</param>
        public override void OnDisappearingStarted( bool isPageTransition = false )
        {
            Log.Debug( "", "HomeWorldtimeCardQXST8.OnDisappearingStarted()" );

            base.OnDisappearingStarted( isPageTransition );

            // スワップ内容をWatchに送信しない場合は、
            // OnWriteResponse イベントハンドラの登録を解除する。
            ConnectingWatch watch = Watch as ConnectingWatch;
            // If the card is left before a write response arrives, the handler is detached, so a
            // late response cannot start the finish animation.
            if ( watch != null )
            {
                watch.OnWriteResponse -= Watch_OnWriteResponse;
            }

            // ローディングオーバレイを非表示にする
            if ( mOverlay != null )
            {
                // Clearing mOverlay also makes a later Watch_OnWriteResponse skip its overlay
                // branch, and with it the finish animation.
                this.CardNavigation.Owner.Navigation.HideOverlay( mOverlay );
                mOverlay = null;
            }
        }

        /// <summary>
        /// 画面の消去後に呼び出される
        /// </summary>
        public override void OnDisappearingFinished()
        {
            Log.Debug( "", "HomeWorldtimeCardQXST8.OnDisappearingFinished()" );

            base.OnDisappearingFinished();

            // A swap still in progress when the card has gone is unwound, so the next visit starts
            // from the normal layout.
            if ( IsInSwapCity )
            {
                RevertViewsAfterSwapAnimation();
            }
        }

        /// <summary>
        /// バックボタンが押された時に呼び出される
        /// </summary>
        /// <returns>バックボタンに対して処置した場合は true, 処置していない場合は false</returns>
        public override bool OnBackButtonPressed()
        {
            bool handled = false;

            // スワップ時、バック操作はキャンセルボタン押下時と同じ扱い
            if ( ( CardNavigation.CurrentCard == this ) && IsInSwapCity )
            {
                // When this card is current and swapping, Back behaves like Cancel and is reported
                // as handled. In every other case the base class decides.
                MCancelButton_Clicked( null, null );
                handled = true;
            }

            if ( !handled )
            {
                handled = base.OnBackButtonPressed();
            }

            return handled;
        }

        /// <summary>
        /// このカードが画面遷移する時のアニメーションを初期化する。
        /// </summary>
        /// <param name="willAppear">表示時のアニメーションなら true, 消去時のアニメーションなら false</param>
        public override void InitTransitionAnimations( bool willAppear, bool aAnimate )
        {
            Log.Debug( "", "HomeWorldtimeCardQXST8.InitTransitionAnimations({0})", willAppear );

            base.InitTransitionAnimations( willAppear, aAnimate );

            // Connection state is sampled once, when the animations are built. Every frame
            // callback below uses this captured value.
            bool isConnected = ( mWatchProvider.GetWatch() is ConnectingWatch );

            if ( willAppear )
            {
                CardNavigation.WatchView.Prepare4Transition( WatchView.WatchMode.CasioMenu_WorldTimeTop );

                // Appearing starts from fully transparent panels, backgrounds and swap button.
                mWtInfoView.Opacity = 0.0f;
                mHtInfoView.Opacity = 0.0f;
                mWtInfoViewBg.Opacity = 0.0f;
                mHtInfoViewBg.Opacity = 0.0f;
                mSwapButton.Opacity = 0.0f;

                // The frame action maps its 0..1 value to opacity. When connected, every element
                // follows the value. When disconnected, only the two info views rise, reaching
                // half (0.5 * value), while the backgrounds and swap button stay at 0. The watch's
                // world-time mode fades by the same value.
                var cardAnimation = new CardAnimation(
                    0.0f,
                    1.0f,
                    ( obj ) =>
                    {
                        if ( isConnected )
                        {
                            mWtInfoView.Opacity = obj;
                            mHtInfoView.Opacity = obj;
                            mWtInfoViewBg.Opacity = obj;
                            mHtInfoViewBg.Opacity = obj;
                            mSwapButton.Opacity = obj;
                        }
                        else
                        {
                            // 切断時は、控えめに表示
                            double opacity = ( 0.5f * obj );
                            mWtInfoView.Opacity = opacity;
                            mHtInfoView.Opacity = opacity;
                            mWtInfoViewBg.Opacity = 0.0f;
                            mHtInfoViewBg.Opacity = 0.0f;
                            mSwapButton.Opacity = 0.0f;
                        }

                        mCardNavigation.WatchView.FadeCasioMenuMode( WatchView.WatchMode.CasioMenu_WorldTimeTop, obj );
                    },
                    0.0f,
                    1.0f,
                    null,
                    () =>
                    {
                        // This action and the next set the elements to fixed values. Here
                        // everything is 0. In the next, everything is full when connected, or the
                        // info views are half when not, followed by the final watch-mode change.
                        if ( isConnected )
                        {
                            mWtInfoView.Opacity = 0.0f;
                            mHtInfoView.Opacity = 0.0f;
                            mWtInfoViewBg.Opacity = 0.0f;
                            mHtInfoViewBg.Opacity = 0.0f;
                            mSwapButton.Opacity = 0.0f;
                        }
                        else
                        {
                            // 切断時は、最初は非表示にしておく
                            double opacity = 0.0f;
                            mWtInfoView.Opacity = opacity;
                            mHtInfoView.Opacity = opacity;
                            mWtInfoViewBg.Opacity = 0.0f;
                            mHtInfoViewBg.Opacity = 0.0f;
                            mSwapButton.Opacity = 0.0f;
                        }
                    },
                    () =>
                    {
                        if ( isConnected )
                        {
                            mWtInfoView.Opacity = 1.0f;
                            mHtInfoView.Opacity = 1.0f;
                            mWtInfoViewBg.Opacity = 1.0f;
                            mHtInfoViewBg.Opacity = 1.0f;
                            mSwapButton.Opacity = 1.0f;
                        }
                        else
                        {
                            // 切断時は、控えめに表示
                            double opacity = 0.5f;
                            mWtInfoView.Opacity = opacity;
                            mHtInfoView.Opacity = opacity;
                            mWtInfoViewBg.Opacity = 0.0f;
                            mHtInfoViewBg.Opacity = 0.0f;
                            mSwapButton.Opacity = 0.0f;
                        }

                        mCardNavigation.WatchView.ChangeCasioMenuMode( WatchView.WatchMode.CasioMenu_WorldTimeTop );
                    },
                    false );

                AddPageCardAnimation( cardAnimation );
            }
            else
            {
                // Disappearing uses the same frame action, but passes 1.0 and 0.0 where the
                // appearing animation passes 0.0 and 1.0. Its fixed-value actions set full opacity
                // first and zero last, regardless of connection.
                var cardAnimation = new CardAnimation(
                    0.0f,
                    1.0f,
                    ( obj ) =>
                    {
                        if ( isConnected )
                        {
                            mWtInfoView.Opacity = obj;
                            mHtInfoView.Opacity = obj;
                            mWtInfoViewBg.Opacity = obj;
                            mHtInfoViewBg.Opacity = obj;
                            mSwapButton.Opacity = obj;
                        }
                        else
                        {
                            // 切断時は、控えめに表示
                            double opacity = ( 0.5f * obj );
                            mWtInfoView.Opacity = opacity;
                            mHtInfoView.Opacity = opacity;
                            mWtInfoViewBg.Opacity = 0.0f;
                            mHtInfoViewBg.Opacity = 0.0f;
                            mSwapButton.Opacity = 0.0f;
                        }
                    },
                    1.0f,
                    0.0f,
                    null,
                    () =>
                    {
                        mWtInfoView.Opacity = 1.0f;
                        mHtInfoView.Opacity = 1.0f;
                        mWtInfoViewBg.Opacity = 1.0f;
                        mHtInfoViewBg.Opacity = 1.0f;
                        mSwapButton.Opacity = 1.0f;
                    },
                    () =>
                    {
                        mWtInfoView.Opacity = 0.0f;
                        mHtInfoView.Opacity = 0.0f;
                        mWtInfoViewBg.Opacity = 0.0f;
                        mHtInfoViewBg.Opacity = 0.0f;
                        mSwapButton.Opacity = 0.0f;
                    },
                    false );

                AddPageCardAnimation( cardAnimation );
            }
        }

        /// <summary>
        /// 入場・退場するときのアニメーションが終了する直前に呼ばれる
        /// </summary>
        /// <param name="willAppear">入場アニメーションが終了する直前のときは true. 退場アニメーションが終了する直前のときは false</param>
        public override void OnTransitionAnimationFinished( bool willAppear )
        {
            base.OnTransitionAnimationFinished( willAppear );

            if ( willAppear )
            {
                // The end state is applied directly here, repeating the appearing animation's
                // final values: watch view fully opaque, panels full or half depending on
                // connection.
                CardNavigation.WatchView.Opacity = 1.0f;

                bool isConnected = ( mWatchProvider.GetWatch() is ConnectingWatch );
                if ( isConnected )
                {
                    mWtInfoView.Opacity = 1.0f;
                    mHtInfoView.Opacity = 1.0f;
                    mWtInfoViewBg.Opacity = 1.0f;
                    mHtInfoViewBg.Opacity = 1.0f;
                    mSwapButton.Opacity = 1.0f;
                }
                else
                {
                    // 切断時は、控えめに表示
                    double opacity = ( 0.5f );
                    // When disconnected, only the info views are touched. The backgrounds and swap
                    // button keep the zero opacity that RefreshCityInfo and the transition
                    // animation gave them.
                    mWtInfoView.Opacity = opacity;
                    mHtInfoView.Opacity = opacity;
                }
                mCardNavigation.WatchView.ChangeCasioMenuMode( WatchView.WatchMode.CasioMenu_WorldTimeTop );
                // Any cancel screenshot overlay is hidden once the card has finished appearing.
                mCancelView.IsVisible = false;
            }
        }

        /// <summary>
        /// 都市名等を最新の状態で表示する
        /// </summary>
        private void RefreshCityInfo()
        {
            // Cities come from the watch only when it is a ConnectingWatch or a RegisteredWatch.
            // hasWatch becomes true only in the connecting case, so a registered watch shows its
            // real cities but with SetIsConnected(false).
            City htCity = null;
            City wtCity = null;
            bool hasWatch = false;
            if ( Watch != null )
            {
                if ( Watch is ConnectingWatch )
                {
                    hasWatch = true;

                    ConnectingWatch watch = Watch as ConnectingWatch;
                    htCity = watch.HTCity;
                    // 世界時刻のデータがなければ、インスタンスは生成されているが、null 値が返る
                    wtCity = watch.WTCity;
                }
                else if ( Watch is RegisteredWatch )
                {
                    RegisteredWatch watch = Watch as RegisteredWatch;
                    htCity = watch.HTCity;
                    // 世界時刻のデータがなければ、インスタンスは生成されているが、null 値が返る
                    wtCity = watch.WTCity;
                }
            }

            // 2つのクロックビューを動的登録するためにClockUpdaterを一時停止する
            bool isRunning = CardNavigation.IsClockUpdaterRunning;
            // The updater is stopped before the views are unregistered and re-registered. It is
            // restarted only if it was running on entry, so this method never starts an updater
            // that was already stopped.
            CardNavigation.StopClockUpdater();

            // ClockUpdaterからクロックビューを一度削除する
            CardNavigation.UnregisterClock( mHtInfoView );
            CardNavigation.UnregisterClock( mWtInfoView );

            // Real data is shown only when both cities are present. If either is null, including a
            // null world city when the watch has no world-time data, both panels fall back to the
            // fixed cities below.
            if ( ( htCity != null ) && ( wtCity != null ) )
            {
                mHtInfoView.SetCity( htCity );
                mWtInfoView.SetCity( wtCity );

                // ClockUpdaterにクロックビューを登録する
                CardNavigation.RegisterClock( mHtInfoView, htCity );
                CardNavigation.RegisterClock( mWtInfoView, wtCity );
            }
            else
            {
                // 未接続時はダミーの都市情報を表示
                City shanghai = CityData.Instance.GetCity( 281 );
                // The fallback cities are looked up in CityData by the fixed ids 281 and 202. They
                // are registered with the updater just like real ones, so the panels still tick.
                City paris = CityData.Instance.GetCity( 202 );
                mHtInfoView.SetCity( shanghai );
                mWtInfoView.SetCity( paris );

                // ClockUpdaterにクロックビューを登録する
                CardNavigation.RegisterClock( mHtInfoView, shanghai );
                CardNavigation.RegisterClock( mWtInfoView, paris );
            }

            // Each panel receives the connection flag for its own styling. The card then hides the
            // swap button and both backgrounds, and disables the World Time button, when not
            // connected.
            mHtInfoView.SetIsConnected( hasWatch );
            mWtInfoView.SetIsConnected( hasWatch );

            // 接続時/切断時で表示する内容を調整
            mSwapButton.Opacity = ( hasWatch ? 1 : 0 );
            // Both IsVisible and InputTransparent are driven, so a hidden World Time button also
            // lets taps pass through.
            mWorldtimeButton.IsVisible = hasWatch;
            mWorldtimeButton.InputTransparent = !hasWatch;
            mHtInfoViewBg.Opacity = ( hasWatch ? 1 : 0 );
            mWtInfoViewBg.Opacity = ( hasWatch ? 1 : 0 );
            mSwapButton.Opacity = ( hasWatch ? 1 : 0 );

            // ClockUpdaterを元に戻す
            if ( isRunning )
            {
                CardNavigation.StartClockUpdater();
            }
        }

        /// <summary>
        /// mWorldtimeButton：World Timeページに遷移するボタンの Clicked イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void MWorldtimeButton_Clicked( object sender, EventArgs e )
        {
            City ht = null;
            City wt = null;
            if ( Watch != null )
            {
                if ( Watch is ConnectingWatch )
                {
                    ConnectingWatch watch = Watch as ConnectingWatch;
                    ht = watch.HTCity;
                    wt = watch.WTCity;
                }
                else if ( Watch is RegisteredWatch )
                {
                    RegisteredWatch watch = Watch as RegisteredWatch;
                    ht = watch.HTCity;
                    wt = watch.WTCity;
                }
            }

            // Adobe Analytics
            AdobeAnalytics.AdobeMobileAnalytics analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            // ht and wt stay null when no watch is connected, and wt is null without world time
            // data, so either city may be absent here.
            analytics.ActionStartWorldTimeSetting( ht?.CityName, wt?.CityName );

            // Watchと接続中で、スワップ中でない場合のみ表示可能。
            if ( !IsInSwapCity && Watch is ConnectingWatch )
            {
                // World Timeの設定ページに遷移する。
                var worldPage = new WorldtimePage();
                var worldPageOverlayImage = new Image() { BackgroundColor = Color.Black };
                // The World Time page is pushed with a black image as its transition overlay. This
                // happens only outside swap mode and only with a connected watch, but the
                // analytics event above is sent on every tap.
                this.CardNavigation.Owner.Navigation.Push( worldPage, worldPageOverlayImage );
            }
        }

        /// <summary>
        /// スワップボタンの Clicked イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private async void MSwapButton_Clicked( object sender, EventArgs e )
        {
            City ht = null;
            City wt = null;
            if ( Watch != null )
            {
                if ( Watch is ConnectingWatch )
                {
                    ConnectingWatch watch = Watch as ConnectingWatch;
                    ht = watch.HTCity;
                    wt = watch.WTCity;
                }
                else if ( Watch is RegisteredWatch )
                {
                    RegisteredWatch watch = Watch as RegisteredWatch;
                    ht = watch.HTCity;
                    wt = watch.WTCity;
                }
            }

            // Adobe Analytics
            AdobeAnalytics.AdobeMobileAnalytics analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            // This uses the same cities as above, which may be null before the connection
            // check below runs.
            analytics.ActionStartWorldTimeSwitching( ht?.CityName, wt?.CityName );

            // Only a ConnectingWatch can swap. For any other watch the tap does nothing beyond the
            // analytics event.
            ConnectingWatch watch_ = mWatchProvider.GetWatch() as ConnectingWatch;
            if ( watch_ != null )
            {
                // A watch that reports swapping as disabled gets an alert and no animation. A tap
                // while a swap is already running is ignored by the IsInSwapCity check.
                if ( !watch_.EnabledSwapHTWTCity )
                {
                    await CardNavigation.Owner.DisplayAlert( "", Resx.AppResources.city_swapping_is_not,
                                                         Resx.AppResources.ok );
                }
                else if ( !IsInSwapCity )
                {
                    // ExecuteSwapHtWtAnimation relies on this ConnectingWatch check, because it
                    // reads the watch's cities without testing for null.
                    ExecuteSwapHtWtAnimation();
                }
            }
        }

        /// <summary>
        /// mSendButton：スワップ処理を確定するボタンの Clicked イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void MSendButton_Clicked( object sender, EventArgs e )
        {
            // Without a connected watch the tap does nothing. The overlay goes up first to block
            // the card, and the response handler is attached before the write is requested, so the
            // response is not missed.
            ConnectingWatch watch = Watch as ConnectingWatch;
            if ( watch != null )
            {
                // オーバレイ表示
                mOverlay = new LoadingOverlay();
                this.CardNavigation.Owner.Navigation.ShowOverlay( mOverlay );

                // OnWriteResponse イベントハンドラの登録
                watch.OnWriteResponse += Watch_OnWriteResponse;

                // スワップ処理実行
                watch.WriteSwapHTWTCity();

                // Adobe Analytics
                AdobeAnalytics.AdobeMobileAnalytics analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
                // The start of the communication is recorded with the model name after the write
                // has been requested.
                analytics.ActionStartBLECommunication( watch.ModelName, AdobeAnalytics.ReasonOfConnection.HTWTSwap, "event108" );
            }
        }

        /// <summary>
        /// Watch の OnWriteResponse イベントの値を受け取れるイベントハンドラ。
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private void Watch_OnWriteResponse( object sender, WriteResponseEventArgs e )
        {
            // Responses for other targets are ignored and leave the handler attached. Only the WT
            // response ends the swap.
            if ( e.Target == WatchConstants.GattTarget.WT )
            {
                ConnectingWatch watch = Watch as ConnectingWatch;
                if ( watch != null )
                {
                    // OnWriteResponse イベントハンドラの登録を解除
                    watch.OnWriteResponse -= Watch_OnWriteResponse;
                }

                // ローディングオーバレイを非表示にする
                if ( mOverlay != null )
                {
                    // Write成功イベントを受け取ったら非表示にする。失敗時は2秒待って非表示にする
                    bool isSucceeded = ( e.Result == WatchConstants.GattResult.Success );
                    // The same callback is passed for success and failure. It removes the overlay,
                    // clears mOverlay and plays ExecuteSwapHtWtFinishAnimation. The success flag
                    // only changes when the hide happens, as the comment above describes.
                    mOverlay.RequestHide( () =>
                    {
                        this.CardNavigation.Owner.Navigation.HideOverlay( mOverlay );
                        mOverlay = null;
                        ExecuteSwapHtWtFinishAnimation();
                    }, isSucceeded );
                }

                // Adobe Analytics
                AdobeAnalytics.AdobeMobileAnalytics analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;

                if ( e.Result == WatchConstants.GattResult.Success )
                {
                    Dictionary<string, string> data = new Dictionary<string, string>();
                    // On success, the city names now held by the watch are recorded as the
                    // post-swap state. A null watch gives null values through the null-conditional
                    // access.
                    data.Add( "after_ht_city", watch?.HTCity.CityName );
                    data.Add( "after_wt_city", watch?.WTCity.CityName );

                    analytics.ActionSuccessBLECommunication( null, "event118" );
                    analytics.TrackState( AdobeAnalytics.AdobeTrackState.BLEHTWTSwap, data );
                }
                else
                {
                    analytics.ActionFailedBLECommunication();
                }
            }
        }

        /// <summary>
        /// mCancelButton：入れ替えをキャンセルするボタンの Clicked イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void MCancelButton_Clicked( object sender, EventArgs e )
        {
            if ( IsInSwapCity )
            {
                // The sender and event arguments are not read, which is why OnBackButtonPressed
                // can pass null for both.
                ExecuteSwapHtWtCancelAnimation();
            }
        }

        /// <summary>
        /// このビューの中で再生中のアニメーションを中止する
        /// </summary>
        /// <param name="name">中止する対象のアニメーションの名前</param>
        public override void OnAnimationAborted( string name )
        {
            Log.Debug( "", "HomeWorldtimeCardQXST8.OnAnimationAborted({0})", name );

            base.OnAnimationAborted( name );

            // StartAnimation returns a name, and the two fields hold those names. Aborting either
            // the main swap animation or anything stored in mSwapFinishAnimName (including the
            // cancel cross-fade) unwinds the card through RevertViewsAfterSwapAnimation.
            if ( ( name == mSwapAnimName ) || ( name == mSwapFinishAnimName ) )
            {
                RevertViewsAfterSwapAnimation();
            }
        }

        /// <summary>
        /// スワップのアニメーション（Sendボタンを押された場合）
        /// </summary>
        private void ExecuteSwapHtWtFinishAnimation()
        {
            Log.Debug( "", "HomeWorldtimeCardQXST8.ExecuteSwapHtWtFinishAnimation()" );

            // If the user has moved to another card by the time the write completes, nothing is
            // animated and the views are reset directly.
            if ( CardNavigation.CurrentCard != this )
            {
                RevertViewsAfterSwapAnimation();
                return;
            }

            // Input stays blocked for the 700 ms of this animation and is re-enabled in its
            // completion.
            CardNavigation.Owner.IsUserInteractionEnable = false;

            // 文字色を戻す
            // 都市名（WT）
            mWtInfoView.CityNameLabel.TranslationX = 0;
            mWtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXMD1.WT_CITY_NAME_COLOR;
            mWtInfoView.DateView.TranslationX = 0;
            mWtInfoView.ClockView.TranslationX = 0;
            // Each panel gets the other side's pre-swap snapshot at the same moment its
            // translations are zeroed. The names and times that were slid across therefore stay in
            // place visually instead of jumping back.
            mWtInfoView.SetCity( mHtCityForSwap );

            // 都市名（HT）
            mHtInfoView.CityNameLabel.TranslationX = 0;
            mHtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXMD1.HT_CITY_NAME_COLOR;
            mHtInfoView.DateView.TranslationX = 0;
            mHtInfoView.ClockView.TranslationX = 0;
            mHtInfoView.SetCity( mWtCityForSwap );

            Animation anim = new Animation();
            uint animDuration = 700;   // 長さ700ミリ秒

            // Y座標をアニメーション(Sendボタン)
            anim.Add( 0.0f, 700f / animDuration, new Animation( ( y ) =>
            {
                // Every segment spans 0 to 700f / 700 = 1, so all parts run across the full 700
                // ms. Here Send eases from its raised offset back to 0, below the card.
                mSendButton.TranslationY = y;
            }, mSendButton.TranslationY, 0.0f, Easing.CubicOut ));

            // 不透明度をアニメーション
            anim.Add( 0.0f, 700f / animDuration, new Animation( ( o ) =>
            {
                // 退場したViewを不透明に戻す
                foreach ( View v in mFadedOutViews )
                {
                    // Math.Max stops a view that is already more opaque from dimming, so only
                    // views that the swap faded climb back with the value.
                    v.Opacity = Math.Max( v.Opacity, o );
                }
                CardNavigation.Owner.NavigationBar.Opacity = o;

                // 登場したViewを透明にする
                foreach ( View v in mFadedInViews )
                {
                    // The description area fades out as the rest fades in. The tab strip returns,
                    // with TabFocusBg scaled toward its normal TAB_BG_OPACITY.
                    v.Opacity = ( 1.0f - o );
                }
                CardNavigation.ChangeTabOpacity( o );
                CardNavigation.TabBorder.Opacity = o;
                CardNavigation.TabFocus.Opacity = o;
                CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXMD1.TAB_BG_OPACITY * o;
            }, 0.0f, 1.0f ) );

            // X座標をアニメーション（キャプション）
            anim.Add( 0.0f, 700f / animDuration, new Animation( ( ( x ) =>
            {
                // The caption eases from its centred offset back to its layout position.
                mWtInfoView.Caption.TranslationX = x;
            }), mWtInfoView.Caption.TranslationX, 0.0f, Easing.CubicOut ) );

            // The watch is captured here, and the completion uses this reference rather than
            // reading it again.
            ConnectingWatch watch = mWatchProvider.GetWatch() as ConnectingWatch;

            // Y座標をアニメーション(Watch)
            WatchView watchView = CardNavigation.WatchView;
            anim.Add( 0.0f, 700f / animDuration, new Animation( ( y ) =>
            {
                // The watch image returns to the translation that was saved just before the swap
                // started.
                watchView.TranslationY = y;
            }, watchView.TranslationY, mWatchTransYBeforeSwap, Easing.CubicOut ) );

            // The returned name lets OnAnimationAborted recognise this animation. The completion
            // clears it first.
            mSwapFinishAnimName = CardNavigation.Owner.StartAnimation( anim, animDuration, null, () =>
            {
                // Clearing the view lists ends swap mode (IsInSwapCity becomes false) before the
                // rest of the cleanup.
                mSwapFinishAnimName = null;
                mFadedInViews.Clear();
                mFadedOutViews.Clear();
                mTranslatedViews.Clear();
                // Only while connected does this re-register clocks. Input and the description
                // area are restored in either case.
                if ( watch != null )
                {
                    // The watch face and both panels take the cities the watch reports now, and
                    // the clock updater restarts with them. This is skipped when the watch was not
                    // connected.
                    CardNavigation.WatchView.AdjustHomeCity( watch.HTCity );
                    CardNavigation.WatchView.AdjustWorldCity( watch.WTCity );
                    mHtInfoView.SetCity( watch.HTCity );
                    mWtInfoView.SetCity( watch.WTCity );

                    // ClockUpdaterにクロックビューを登録する
                    CardNavigation.RegisterClock( mHtInfoView, watch.HTCity );
                    CardNavigation.RegisterClock( mWtInfoView, watch.WTCity );
                    CardNavigation.StartClockUpdater();
                }

                // スワップ情報を破棄
                mHtCityForSwap = null;
                mWtCityForSwap = null;

                // 説明エリアを非表示にする
                mMaskView.IsVisible = false;
                mCancelButton.IsVisible = false;
                mMessageLabel.IsVisible = false;
                mMaskView.TranslationY = 0;
                // Input, tab flicking and the second-hand timer were all suspended during the
                // swap, and they are restored last.
                CardNavigation.Owner.IsUserInteractionEnable = true;

                // タブ切り替えによる横移動を再び有効にする
                CardNavigation.IsFlickEnable = true;

                // 秒針の運針を再開する
                CardNavigation.StartWatchMoveAnimationTimer();
            }, 30 );
        }

        /// <summary>
        /// キャンセルボタンを押された場合のアニメーション
        /// </summary>
        private void ExecuteSwapHtWtCancelAnimation()
        {
            Log.Debug( "", "HomeWorldtimeCardQXST8.ExecuteSwapHtWtCancelAnimation()" );

            // As in the finish path, a card that is no longer current is reset without animation.
            if ( CardNavigation.CurrentCard != this )
            {
                RevertViewsAfterSwapAnimation();
                return;
            }

            // Input is disabled here. It is re-enabled either in the cross-fade completion or, if
            // the capture fails, right after the direct revert.
            CardNavigation.Owner.IsUserInteractionEnable = false;

            // キャプチャ画像の撮影にモーダルを開いてからの切り戻りで数百ミリからの時間がかかるため、このタイミングで撮影を開始する
            Task<string> task = DependencyService.Get<IDependencyUtils>().CaptureScreen( "worldtime_cencel.png" );
            // 撮影完了を待ってから、アニメーション動作に移る
            Task.Run( async () =>
            {
                // The capture task was started on the calling thread and is awaited here on a pool
                // thread. The stopwatch measures how long the wait took, so the animation can be
                // shortened by that amount.
                Stopwatch sw = new Stopwatch();
                sw.Start();

                // 撮影が完了するのを待つ
                string capturedPath = null;
                try
                {
                    // Any capture failure is swallowed and leaves capturedPath null, which selects
                    // the direct revert path below.
                    capturedPath = await task;
                }
                catch ( Exception )
                {
                }

                // メインスレッドで続きを実行する
                Device.BeginInvokeOnMainThread( () =>
                {
                    string captureFilePath = capturedPath;

                    // アニメーション作る
                    if ( captureFilePath != null )
                    {
                        // メインスレッドになってからおもむろに設定するので足りない時間は絞る
                        sw.Stop();
                        // The capture time is capped at 700 and subtracted from 1700, so waitTime
                        // ranges from 1000 to 1700 ms. For example, a 300 ms capture gives
                        // minusTime 300 and waitTime 1400. The same minusTime also shortens the
                        // fade segment's offset below.
                        uint minusTime = (uint)Math.Min( (uint)sw.ElapsedMilliseconds, 700 );
                        uint waitTime = 1700 - minusTime;

                        // The cross-fade needs the owner to be a HomePage, to reach its
                        // TitleImage.
                        HomePage home = this.CardNavigation.Owner as HomePage;

                        Animation screenAnimation = new Animation();

                        // The screenshot is first shown fully opaque across the whole card,
                        // covering the reset that the wait action performs underneath it.
                        mCancelView.Opacity = 1.0f;
                        mCancelView.Source = captureFilePath;
                        mCancelView.IsVisible = true;

                        // The flag makes the wait action's body run once, on its first frame, even
                        // though the animation calls it repeatedly.
                        bool first = true;

                        Action<double> waitAction = ( v ) =>
                        {
                            if ( first )
                            {
                                first = false;
                                // If the watch is no longer connected when that frame arrives, the
                                // whole reset is skipped.
                                ConnectingWatch watch = mWatchProvider.GetWatch() as ConnectingWatch;
                                if ( watch == null )
                                {
                                    return;
                                }
                                mWtInfoView.CityNameLabel.TranslationX = 0.0f;
                                mWtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXMD1.WT_CITY_NAME_COLOR;
                                mWtInfoView.DateView.TranslationX = 0.0f;
                                mWtInfoView.ClockView.TranslationX = 0.0f;
                                mHtInfoView.CityNameLabel.TranslationX = 0.0f;
                                mHtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXMD1.HT_CITY_NAME_COLOR;
                                mHtInfoView.DateView.TranslationX = 0.0f;
                                mHtInfoView.ClockView.TranslationX = 0.0f;
                                mSendButton.TranslationY = 0.0f;

                                // Faded-out views are restored here, except the navigation bar and
                                // title image, whose opacity the cross-fade action below drives.
                                foreach ( View view in mFadedOutViews )
                                {
                                    if ( view != this.CardNavigation.Owner.NavigationBar &&
                               view != home.TitleImage )
                                    {
                                        view.Opacity = 1.0f;
                                    }
                                }
                                foreach ( View view in mFadedInViews )
                                {
                                    view.Opacity = 0.0f;
                                }
                                CardNavigation.ChangeTabOpacity( 1.0f );
                                CardNavigation.TabBorder.Opacity = 1.0f;
                                CardNavigation.TabFocus.Opacity = 1.0f;
                                CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXMD1.TAB_BG_OPACITY;
                                mWtInfoView.Caption.TranslationX = 0.0f;
                                // The watch face and panels go back to the watch's own cities,
                                // which were never written, and the clock updater restarts with
                                // them.
                                CardNavigation.WatchView.AdjustHomeCity( watch.HTCity );
                                CardNavigation.WatchView.AdjustWorldCity( watch.WTCity );
                                CardNavigation.WatchView.TranslationY = mWatchTransYBeforeSwap;
                                mFadedInViews.Clear();
                                mFadedOutViews.Clear();
                                mTranslatedViews.Clear();
                                CardNavigation.RegisterClock( mHtInfoView, watch.HTCity );
                                CardNavigation.RegisterClock( mWtInfoView, watch.WTCity );
                                CardNavigation.StartClockUpdater();
                                mHtCityForSwap = null;
                                mWtCityForSwap = null;
                                mMaskView.IsVisible = false;
                                mCancelButton.IsVisible = false;
                                mMaskView.TranslationY = 0;
                            }
                        };
                        // The wait action and the opacity action are placed on screenAnimation
                        // through AnimUtils, with timings derived from waitTime and minusTime.
                        AnimUtils.AddAnimation( screenAnimation, waitAction, waitTime, 200, 100, 0, 1 );

                        // As v changes, the navigation bar and title image take 1 - v while the
                        // screenshot takes v, so they cross-fade against each other.
                        Action<double> opacityAnimation = ( v ) =>
                        {
                            this.CardNavigation.Owner.NavigationBar.Opacity = 1.0f - v;
                            home.TitleImage.Opacity = 1.0f - v;
                            mCancelView.Opacity = v;
                        };

                        AnimUtils.AddAnimation( screenAnimation, opacityAnimation, waitTime, 1000-minusTime, 700, 1, 0 );


                        // アニメ中にキーが押されてしまわないよう、UserInteractionは禁止する。
                        // アニメの実行。
                        mSwapFinishAnimName = this.CardNavigation.Owner.StartAnimation( screenAnimation, waitTime, null, () =>
                        {
                            // The completion releases the screenshot, re-enables input and
                            // flicking, and restarts the second-hand timer. The stored name is
                            // cleared so OnAnimationAborted no longer matches it.
                            mSwapFinishAnimName = null;
                            mCancelView.Source = null;

                            // UserInteractionを再び許可する。
                            this.CardNavigation.Owner.IsUserInteractionEnable = true;
                            mCancelView.IsVisible = false;

                            // タブ切り替えによる横移動を再び有効にする
                            CardNavigation.IsFlickEnable = true;
                            CardNavigation.StartWatchMoveAnimationTimer();
                        }, 20 );
                    }
                    else
                    {
                        // The capture failed, so the views are reset at once and input is
                        // re-enabled here, because no completion will run.
                        RevertViewsAfterSwapAnimation();
                        this.CardNavigation.Owner.IsUserInteractionEnable = true;
                    }
                } );
            } );
        }

        /// <summary>
        /// 都市名・日時を交換するアニメーションを再生する
        /// </summary>
        private void  ExecuteSwapHtWtAnimation()
        {
            Log.Debug( "", "HomeWorldtimeCardQXST8.ExecuteSwapHtWtAnimation()" );

            // Everything runs on one 6500 ms timeline. In milliseconds: live ticking 0–3500,
            // chrome fade 200–800, watch slide, caption and guide 500–1500, name slide and colour
            // 1800–2500, date and clock slide 2000–2700, hand fast-forward 3500–4500, flash
            // 4800–5400, Send 5800–6500.
            WatchView watchView = CardNavigation.WatchView;

            // 世界時間と都市名が入れ替わるアニメーション中は秒針が運針しないようにします。
            CardNavigation.StopWatchMoveAnimationTimer();

            // ボタンを操作できないように制御
            CardNavigation.Owner.IsUserInteractionEnable = false;

            // 説明エリアを表示する。
            mMaskView.IsVisible = true;
            // The description pieces become visible but stay transparent until the timeline fades
            // them in.
            mCancelButton.IsVisible = true;
            mMessageLabel.IsVisible = true;
            // Shifting the mask up by its own height moves it from its parking spot at y =
            // parentHeight to cover the card from the top.
            mMaskView.TranslationY = -mMaskView.Height;

            // 2つのクロックビューを動的登録するためにClockUpdaterを一時停止する
            CardNavigation.StopClockUpdater();

            // ClockUpdaterからクロックビューを一度削除する
            CardNavigation.UnregisterClock( mHtInfoView );
            // The panels are detached from the clock updater so that only the timeline below
            // drives their displayed times. The paths that end the swap re-register them when the
            // watch is connected.
            CardNavigation.UnregisterClock( mWtInfoView );

            // データのスナップショット
            mFadedOutViews.Clear();
            // These three lists are the shared swap state read by the finish, cancel and revert
            // paths. Filling mFadedInViews is also what turns IsInSwapCity on.
            mFadedOutViews.Add( CardNavigation.Owner.NavigationBar );
            mFadedOutViews.Add( mSwapButton );
            mFadedOutViews.Add( mWtInfoView.DisclosureIcon );
            // HomePage is needed here for its TitleImage.
            HomePage homePage = CardNavigation.Owner as HomePage;
            mFadedOutViews.Add( mHtInfoViewBg );
            mFadedOutViews.Add( mWtInfoViewBg );
            mFadedOutViews.Add( homePage.TitleImage );
            mFadedOutViews.Add( mHtInfoView.BackgroundView );
            mFadedOutViews.Add( mWtInfoView.BackgroundView );
            mFadedOutViews.Add( watchView.BodyImage );

            mFadedInViews.Clear();
            mFadedInViews.Add( mMaskView );
            mFadedInViews.Add( mCancelButton );
            mFadedInViews.Add( mMessageLabel );

            mTranslatedViews.Clear();
            mTranslatedViews.Add( CardNavigation.WatchView );
            mTranslatedViews.Add( mHtInfoView.CityNameLabel );
            mTranslatedViews.Add( mHtInfoView.DateView );
            mTranslatedViews.Add( mHtInfoView.ClockView );
            mTranslatedViews.Add( mWtInfoView.CityNameLabel );
            mTranslatedViews.Add( mWtInfoView.DateView );
            mTranslatedViews.Add( mWtInfoView.ClockView );
            mTranslatedViews.Add( mWtInfoView.Caption );
            mTranslatedViews.Add( mSendButton );

            uint animDuration = 6500; // 長さ 6500 ミリ秒

            Animation anim = new Animation();

            // 時計用スライドアニメーション
            ConnectingWatch watch = mWatchProvider.GetWatch() as ConnectingWatch;

            // タイムゾーンのみを差し替えたデータを利用する。
            // WTCity : mWtCityForSwapは、スワップ操作直近にmWatchProvider.GetWatch()から取得した世界時刻
            // HTCity : mHtCityForSwapは、スワップ操作直近にmWatchProvider.GetWatch()から取得したホーム時刻
            mWtCityForSwap = watch.WTCity.Clone;
            // Both city snapshots are kept in fields for the finish and revert paths, and they are
            // used to compute the target times below.
            mHtCityForSwap = watch.HTCity.Clone;

            // offsetMsec equals the 3500 ms end of the live-tick segment and is added to the
            // snapshot times below. The hand sweep therefore starts roughly from the time that is
            // current when it begins.
            double offsetMsec = 3500;
            int sec = -1;

            // Until 3500 ms, the panels and watch hands follow the watch's live time. sec starts
            // at -1, so the first frame always updates, and later frames update only when the
            // second changes.
            anim.Add( 0.0f / animDuration, offsetMsec / animDuration, new Animation( ( v ) =>
            {
                int newSec = watch.HTCityTimeInfo.DateTime.Second;
                if ( sec != newSec )
                {
                    // 時計のアニメーション
                    mHtInfoView.Update( watch.HTCityTimeInfo.DateTime );
                    mWtInfoView.Update( watch.WTCityTimeInfo.DateTime );

                    // Watchの針のアニメーション
                    sec = newSec;
                    // The second hand is given degrees (6 per second, so 30 s gives 180). The
                    // world hands are given raw minute and hour values.
                    watchView.AdjustHand( HandType.Second, sec * 6 );

                    // 世界時刻の針を合わせる
                    DateTime workDate = watch.WTCityTimeInfo.DateTime;
                    watchView.AdjustHand( HandType.WorldMinute, workDate.Minute );
                    HandType h = watchView.Is24HourClock ? HandType.Hour24 : HandType.AmPm;
                    watchView.AdjustHand( h, workDate.Hour );
                    watchView.AdjustHand( HandType.HomeSecond, workDate.Second );

                    // 世界都市を更新
                    watchView.AdjustWorldCity( watch.WTCity );
                }
            }, 0f, 1f ));

            // Watchそのものの視認性を下げる
            anim.Add( 200.0f / animDuration, 800.0f / animDuration, new Animation( ( o ) =>
            {
                // Between 200 and 800 ms the value runs from 1 to 0. The listed chrome fades out
                // while the mask fades in as 1 - o, and the tab focus background keeps its
                // proportion of TAB_BG_OPACITY.
                CardNavigation.Owner.NavigationBar.Opacity = o;
                homePage.TitleImage.Opacity = o;
                mSwapButton.Opacity = o;
                mHtInfoViewBg.Opacity = o;
                mWtInfoViewBg.Opacity = o;
                mHtInfoView.BackgroundView.Opacity = o;
                mWtInfoView.BackgroundView.Opacity = o;

                // 説明エリアを表示する。
                mMaskView.Opacity = ( 1 - o );

                CardNavigation.ChangeTabOpacity( o );
                CardNavigation.TabBorder.Opacity = o;
                CardNavigation.TabFocus.Opacity = o;
                CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXMD1.TAB_BG_OPACITY * o;

            }, 1f, 0f ) );

            anim.Add( 200.0f / animDuration, 800.0f / animDuration, new Animation( ( o ) =>
            {
                // Over the same span the watch body dims only to half opacity.
                watchView.BodyImage.Opacity = o;
            }, 1f, 0.5f ) );

            // 説明エリアを表示する。
            mWatchTransYBeforeSwap = CardNavigation.WatchView.TranslationY;
            // The translation is saved first so that every exit path can put the watch back. The
            // target puts the watch centre at 42% of the navigation control's height. For example,
            // heights of 600 for both areas give a shift of 252 - 198 = 54 downward.
            double watchViewBasePosY = CardNavigation.Height * 0.42f - CardNavigation.WATCH_HEIGHT / 2;
            double watchViewImageMoveY = ( watchViewBasePosY - WatchBounds.Y );

            // WatchをY座標移動させる（説明エリアが表示される影響により）
            anim.Add( 500.0f / animDuration, 1500.0f / animDuration, new Animation( ( y ) =>
            {
                // The slide is added on top of the saved translation rather than replacing it.
                CardNavigation.WatchView.TranslationY = ( mWatchTransYBeforeSwap + y );
            }, 0f, watchViewImageMoveY, Easing.CubicOut ));

            double caption_width = mWtInfoView.Caption.Width;
            double screen_width = HomeWorldtimeCityInfoViewQXMD1.INFO_AREA_WIDTH;
            double w = ( ( screen_width - caption_width ) / 2 );
            // This moves the caption so it is centred within one panel width. For a 150-wide
            // panel, a 60-wide caption at X 10 moves by (150 - 60) / 2 - 10 = 35.
            double caption_moveX = ( w - mWtInfoView.Caption.X );

            // X座標をアニメーション（文字）
            anim.Add( 500.0f / animDuration, 1500.0f / animDuration, new Animation( ( ( x ) =>
            {
                mWtInfoView.Caption.TranslationX = x;
            }), 0f, caption_moveX, Easing.CubicOut ));

            // Opacityをアニメーション
            anim.Add( 500.0f / animDuration, 1500.0f / animDuration, new Animation( ( o ) =>
            {
                mCancelButton.Opacity = o;
                mMessageLabel.Opacity = o;
                // The guide text and Cancel fade in while the WT disclosure icon fades out. The
                // icon is also in mFadedOutViews, so the exit paths restore it.
                mWtInfoView.DisclosureIcon.Opacity = (1 - o);
            }, 0.0f, 1.0f ) );

            // 都市名・時刻をスワップするアニメーション
            // mWtInfoView → mHtInfoView へ移動
            double moveWidth = screen_width + 8;

            // 都市名
            anim.Add( 1800.0f / animDuration, 2500.0f / animDuration, new Animation( ( ( x ) =>
            {
                // WT側は右へ、HT側は左へ移動する
                mWtInfoView.CityNameLabel.TranslationX = x;
                // moveWidth is the panel width plus the 8-unit gap, the exact distance between the
                // two halves' left edges in LayoutContents. Each label therefore lands on the
                // other half.
                mHtInfoView.CityNameLabel.TranslationX = -x;
            }), 0f, moveWidth, Easing.CubicOut ));

            // 色
            anim.Add( 1800.0f / animDuration, 2500.0f / animDuration, new Animation( ( ( v ) =>
            {
                // The WT name starts at (52, 113, 234) and the HT name at (255, 255, 255). Each
                // channel moves by the difference toward the other side's start, so at v = 1 the
                // two colours have exchanged.
                const int wtRStart = 52;    //Hex 34
                const int wtGStart = 113;   //Hex 71
                const int wtBStart = 234;   //Hex EA

                const int htRStart = 255;   //Hex FF
                const int htGStart = 255;   //Hex FF
                const int htBStart = 255;   //Hex FF

                const int wtRMove  = htRStart - wtRStart;
                const int wtGMove  = htGStart - wtGStart;
                const int wtBMove  = htBStart - wtBStart;

                const int htRMove  = wtRStart - htRStart;
                const int htGMove  = wtGStart - htGStart;
                const int htBMove  = wtBStart - htBStart;

                // Example at v = 0.5: WT red is 52 + (int)(203 * 0.5) = 153 and HT red is 255 +
                // (int)(-203 * 0.5) = 154. The int casts truncate toward zero, and Math.Min caps
                // each channel at 255.
                int wtR = Math.Min( 255, wtRStart + (int)( wtRMove * v ) );
                int wtG = Math.Min( 255, wtGStart + (int)( wtGMove * v ) );
                int wtB = Math.Min( 255, wtBStart + (int)( wtBMove * v ) );

                int htR = Math.Min( 255, htRStart + (int)( htRMove * v ) );
                int htG = Math.Min( 255, htGStart + (int)( htGMove * v ) );
                int htB = Math.Min( 255, htBStart + (int)( htBMove * v ) );


                mWtInfoView.CityNameLabel.TextColor = Color.FromRgb( wtR, wtG, wtB );
                mHtInfoView.CityNameLabel.TextColor = Color.FromRgb( htR, htG, htB );
            }), 0, 1f, Easing.CubicOut ));

            // 日時
            // 日付と時刻を一緒に移動する。
            anim.Add( 2000.0f / animDuration, 2700.0f / animDuration, new Animation( ( ( x ) =>
            {
                // Dates and clocks start 200 ms after the names and slide the same distance.
                mWtInfoView.DateView.TranslationX = x;
                mWtInfoView.ClockView.TranslationX = x;

                mHtInfoView.DateView.TranslationX = -x;
                mHtInfoView.ClockView.TranslationX = -x;
            }), 0f, moveWidth, Easing.CubicOut ));

            // 時刻としては終点の値に設定しておく。
            DateTime ht = mHtCityForSwap.CityTimeInfo.DateTime.AddMilliseconds( offsetMsec );
            // The target times are the snapshots advanced by offsetMsec. The panels show exactly
            // these values when the hand sweep ends.
            DateTime wt = mWtCityForSwap.CityTimeInfo.DateTime.AddMilliseconds( offsetMsec );

            // Each time becomes its second of the day plus 6. For example, ht 10:00:00 gives 36006
            // and wt 09:00:00 gives 32406.
            int htSeconds = ( ht.Hour * 60 * 60 ) + ( ht.Minute * 60 ) + ht.Second + 6;
            int wtSeconds = ( wt.Hour * 60 * 60 ) + ( wt.Minute * 60 ) + wt.Second + 6;

            // Moves only go forward and wrap within one day. Home moves 32406 - 36006 = -3600,
            // which becomes 82800 (23 hours), while world moves 36006 - 32406 = 3600.
            int htMovingSeconds = ( wtSeconds - htSeconds );
            if ( htMovingSeconds < 0 )
            {
                htMovingSeconds += 24 * 60 * 60;
            }
            // The second hand's sweep is capped at 180 seconds, three turns, plus the move's
            // remainder modulo 60. With 82800 it sweeps 180 + 0 = 180 seconds, not 82800.
            double htSecondHandMoving = Math.Min( htMovingSeconds, 180 ) + ( htMovingSeconds % 60 );

            int wtMovingSeconds = ( htSeconds - wtSeconds );
            if ( wtMovingSeconds < 0 )
            {
                wtMovingSeconds += 24 * 60 * 60;
            }

            // 時計のアニメーション開始 早送り3.5秒から4.5秒に入れ替えアニメーション
            anim.Add( 3500.0f / animDuration, 4500.0f / animDuration, new Animation( ( v ) =>
            {
                // The home hands are given degrees. For homeSeconds 3661 the minute hand is (3661
                // / 60) % 60 * 6 ≈ 6.1, and the 12-hour hand is (3661 / 3600) % 12 * 30 ≈ 30.5.
                double homeSeconds = ( htSeconds + ( htMovingSeconds * v ) ) % ( 24 * 60 * 60 );
                double hms = ( ( htSeconds + htSecondHandMoving * v ) % 60 ) * 6;
                double hMinute = ( homeSeconds / 60 ) % 60 * 6;
                double hHour = ( homeSeconds / 60 / 60 ) % 12 * 30;

                watchView.AdjustHand( HandType.Second, hms );
                watchView.AdjustHand( HandType.Minute, hMinute );
                watchView.AdjustHand( HandType.Hour12, hHour );

                // The world hands are given whole minute and hour values through Math.Floor, in
                // the same form as the live-tick segment.
                double worldSeconds = ( wtSeconds + ( wtMovingSeconds * v ) ) % ( 24 * 60 * 60 );
                double wMinute = Math.Floor( ( worldSeconds / 60 ) % 60 );
                double wHour = Math.Floor( ( worldSeconds / 60 / 60 ) );
                watchView.AdjustHand( HandType.WorldMinute, wMinute );
                HandType h = watchView.Is24HourClock ? HandType.Hour24 : HandType.AmPm;
                watchView.AdjustHand( h, wHour );
                watchView.AdjustHand( HandType.HomeSecond,worldSeconds % 60 );
            }, 0f, 1f, Easing.CubicInOut, () =>
            {
                // 反映用のCityに、CountryIDを除く都市情報を上書き保存する。
                watchView.AdjustHomeCity( mWtCityForSwap );
                watchView.AdjustWorldCity( mHtCityForSwap );

                // Ajust直後はCountryIDがないので、スワップ時刻に合わせて文字表示だけ別途更新する。
                mHtInfoView.Update( ht );
                mWtInfoView.Update( wt );
            } ));

            // スワップ時、World/Home側で記憶している内部Cityのタイムゾーンが異なる状態になっている。
            // そのため、ムーブメントのフラッシュアニメーションを行うと、1時間進行した値がセットされてしまう。
            // フラッシュアニメーションでの時刻を正しくするために、アニメーションが終了して、内部世界時刻が更新されたタイミングで、
            // ムーブメントのフラッシュアニメーションを行うようにします。

            // Watchをフラッシュさせる
            anim.Add( 4800.0f / animDuration, 5400.0f / animDuration, new Animation( ( t ) =>
            {
                // o = (1 - cos 2πt) / 2 rises from 0 at t = 0 to 1 at t = 0.5 and falls back to 0
                // at t = 1, giving one smooth flash. The finished callback then forces both back
                // to 0.
                double o = ( 1.0f - Math.Cos( 2.0f * Math.PI * t ) ) / 2.0;
                watchView.FlashHands( o );
                watchView.FlashFace( o );
            }, 0, 1, null, () =>
            {
                watchView.FlashHands( 0 );
                watchView.FlashFace( 0 );
            } ) );

            // Sendボタンを表示する
            anim.Add( 5800.0f / animDuration, 6500.0f / animDuration, new Animation( ( y ) =>
            {
                // Send slides up by its own height, out of its parking spot below the card.
                mSendButton.TranslationY = y;
            }, 0.0f, -mSendButton.Height, Easing.CubicOut ) );

            // アニメーションの実行。
            mSwapAnimName = this.CardNavigation.Owner.StartAnimation( anim, animDuration, null, () =>
            {
                // Input returns once the timeline ends, but tab flicking stays disabled, so the
                // user remains on this card until Send or Cancel completes.
                mSwapAnimName = null;

                // アニメ中にキーが押されてしまったことによるイレギュラーを防ぐため、また単純な禁止に回帰する
                CardNavigation.Owner.IsUserInteractionEnable = true;

                // スワップアニメーション中はタブ切り替えによる横移動を行わないようにする
                CardNavigation.IsFlickEnable = false;
            }, 30 );
        }

        /// <summary>
        /// 都市名・日時の交換アニメーションの処理を、
        /// アニメーション開始前の状態に補正する。
        /// </summary>
        private void RevertViewsAfterSwapAnimation()
        {
            // Resets every swap effect directly, without animation. It is called mid-swap from
            // appearing or disappearing, on an abort, when the finish or cancel path finds the
            // card no longer current, and when the screenshot capture fails.
            Log.Debug( "", "HomeWorldtimeCardQXST8.RevertViewsAfterSwapAnimation()" );

            // WT側の表示を戻す
            mWtInfoView.CityNameLabel.TranslationX = 0;
            mWtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXMD1.WT_CITY_NAME_COLOR;
            mWtInfoView.DateView.TranslationX = 0;
            mWtInfoView.ClockView.TranslationX = 0;
            // As in the finish path, each panel is given the other side's snapshot while its
            // translations are zeroed.
            mWtInfoView.SetCity( mHtCityForSwap );

            // HT側の表示を戻す
            mHtInfoView.CityNameLabel.TranslationX = 0;
            mHtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXMD1.HT_CITY_NAME_COLOR;
            mHtInfoView.DateView.TranslationX = 0;
            mHtInfoView.ClockView.TranslationX = 0;
            mHtInfoView.SetCity( mWtCityForSwap );

            mSendButton.TranslationY = 0;

            // Views の不透明度を戻す。
            foreach ( View v in mFadedOutViews )
            {
                // Every view in the lists is forced to its resting opacity, and the navigation bar
                // is also set on its own.
                v.Opacity = 1.0f;
            }
            CardNavigation.Owner.NavigationBar.Opacity = 1.0f;
            foreach ( View v in mFadedInViews )
            {
                v.Opacity = 0.0f;
            }

            // Watch のフラッシュ完了
            WatchView watchView = CardNavigation.WatchView;
            // A flash interrupted mid-way is cleared here.
            watchView.FlashHands( 0 );
            watchView.FlashFace( 0 );

            // タブの Opacity を戻す。
            CardNavigation.ChangeTabOpacity( 1.0f );
            CardNavigation.TabBorder.Opacity = 1.0f;
            CardNavigation.TabFocus.Opacity = 1.0f;
            CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXMD1.TAB_BG_OPACITY;

            // Views の位置を戻す。
            mWtInfoView.Caption.TranslationX = 0;
            // mWatchTransYBeforeSwap is written only when a swap starts, so the watch returns to
            // the position it had at that moment.
            CardNavigation.WatchView.TranslationY = mWatchTransYBeforeSwap;

            // スナップショットをクリア
            mFadedInViews.Clear();
            mFadedOutViews.Clear();
            mTranslatedViews.Clear();

            // With a connected watch, the face and panels go back to the watch's cities and the
            // clock updater restarts. A RegisteredWatch only updates the face, and with neither
            // type the updater is not restarted here.
            ConnectingWatch watch = mWatchProvider.GetWatch() as ConnectingWatch;
            if ( watch != null )
            {
                // Watch の世界時刻表示を、結果にあわせて設定する。
                watchView.AdjustHomeCity( watch.HTCity );
                watchView.AdjustWorldCity( watch.WTCity );

                // ClockUpdaterにクロックビューを登録する
                CardNavigation.RegisterClock( mHtInfoView, watch.HTCity );
                CardNavigation.RegisterClock( mWtInfoView, watch.WTCity );
                CardNavigation.StartClockUpdater();
            }
            else
            {
                RegisteredWatch registeredWatch = mWatchProvider.GetWatch() as RegisteredWatch;
                if ( registeredWatch != null )
                {
                    // Watch の世界時刻表示を、結果にあわせて設定する。
                    watchView.AdjustHomeCity( registeredWatch.HTCity );
                    watchView.AdjustWorldCity( registeredWatch.WTCity );
                }
            }

            // スワップ情報を破棄
            mHtCityForSwap = null;
            mWtCityForSwap = null;

            // 説明エリアを非表示にする
            mMaskView.IsVisible = false;
            // The description area, mSwapFinishAnimName and the cancel screenshot are reset on
            // every call, whichever path triggered it.
            mCancelButton.IsVisible = false;
            mMessageLabel.IsVisible = false;
            mMaskView.TranslationY = 0;

            // アニメーション名をクリアする
            mSwapFinishAnimName = null;

            // キャンセル用のキャプチャ画像はいずれにせよ解放する
            mCancelView.Source = null;
            mCancelView.IsVisible = false;

            // タブ切り替えによる横移動を再び有効にする
            CardNavigation.IsFlickEnable = true;

            // 世界時間と都市名が入れ替わるアニメーションは終わったので、秒針を運針を再開する。
            CardNavigation.StartWatchMoveAnimationTimer();
        }
    }
}
