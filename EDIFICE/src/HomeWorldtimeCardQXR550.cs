/*
 * Shows a home-screen card with two city clocks side by side, one for home time and one for world
 * time, and animates exchanging the two cities on a connected watch. Tapping the exchange button
 * snapshots both cities and runs a timed animation on the shared watch view and the info views.
 * The card then waits with a send button and a cancel button shown; a non-empty faded-in list
 * marks this waiting state. Send writes the exchange to the watch and plays a finish animation
 * once the world-time write response arrives; cancel captures the screen and fades that image over
 * the reset views. Each way out clears the view lists and snapshot cities and re-enables flicking
 * and the watch move timer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using AdobeAnalytics;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;


namespace EDIFICE
{
    /// <summary>
    /// Card whose elements get absolute bounds in LayoutContents. The watch view belongs to
    /// CardNavigation and is shared with other cards, so the exchange must undo every change it
    /// makes to that view on each way out.
    /// </summary>
    internal class HomeWorldtimeCardQXR550 : CardItem
    {
        /// <summary>
        /// 22 by 14 icon plus Padding 11 and 15 on each side gives 22+2*11 = 44 by 14+2*15 = 44,
        /// which matches SWAP_BUTTON_SIZE used for its bounds.
        /// </summary>
        private const double SWAP_BUTTON_ICON_WIDTH = 22;
        private const double SWAP_BUTTON_ICON_HEIGHT = 14;
        private const double SWAP_BUTTON_SIZE = 44;
        private const double SEND_BUTTON_TEXT_SIZE = 14;
        private const double CANCEL_BUTTON_TEXT_SIZE = 13;
        private const double CANCEL_BUTTON_HEIGHT = 65;
        /// <summary>
        /// Durations in milliseconds, handed to the base card in the constructor.
        /// </summary>
        private const uint SWIPE_ANIM_DURATION = 600;
        private const uint PAGE_SHOW_ANIM_DURATION = 400;
        private const uint PAGE_HIDE_ANIM_DURATION = 300;

        /// <summary>
        /// Source of the current watch. Watch and the handlers query it on every use instead of
        /// caching, so a connected, registered or absent watch is seen as it is at that moment.
        /// </summary>
        private readonly IWatchProvider mWatchProvider;

        /// <summary>
        /// World-time info view; it is the only info view that takes input, and mWorldtimeButton is
        /// laid over its panel.
        /// </summary>
        private HomeWorldtimeCityInfoViewQXR550 mWtInfoView;
        private CasioImage mWtInfoViewBg;
        /// <summary>
        /// Home-time info view; it gets the same full-width bounds as the world-time view and is
        /// input-transparent.
        /// </summary>
        private HomeWorldtimeCityInfoViewQXR550 mHtInfoView;
        private CasioImage mHtInfoViewBg;
        private CasioImageButton mSwapButton;
        private CasioButton mWorldtimeButton;
        private CasioButton mSendButton;
        private CasioButton mCancelButton;
        private CasioLabel mMessageLabel;                   // メッセージ
        private BoxView mMaskView;                          // 背景マスク
        private CasioImage mCancelView;                     // キャンセルボタン押下時にキャプチャを表示する
        private LoadingOverlay mOverlay;
        /// <summary>
        /// Views faded out when the exchange starts (navigation bar, title, backgrounds, watch body
        /// and so on). Finish and revert raise them back to full opacity.
        /// </summary>
        private List<View> mFadedOutViews = new List<View>();
        /// <summary>
        /// Mask, cancel button and message label faded in for the exchange. The list is non-empty
        /// only from the start of the exchange until a finish, cancel or revert clears it, which is
        /// what IsInSwapCity tests.
        /// </summary>
        private List<View> mFadedInViews = new List<View>();
        /// <summary>
        /// Views moved by the exchange animation. This list is filled and cleared alongside the
        /// other two, but each move is undone field by field.
        /// </summary>
        private List<View> mTranslatedViews = new List<View>();
        /// <summary>
        /// Clones of the watch's world and home cities taken when the exchange starts. They are
        /// used crossed afterwards: the world-time view is given the old home city and the
        /// home-time view the old world city.
        /// </summary>
        private City mWtCityForSwap;
        private City mHtCityForSwap;
        /// <summary>
        /// Name returned by StartAnimation for the exchange animation. It is reset to null on
        /// completion and compared in OnAnimationAborted.
        /// </summary>
        private string mSwapAnimName;
        /// <summary>
        /// Name of the finish animation, or of the cancel animation, which stores its name here
        /// too. An abort of either one triggers a revert.
        /// </summary>
        private string mSwapFinishAnimName;
        /// <summary>
        /// Watch view TranslationY saved just before the exchange moves the watch down. Finish,
        /// cancel and revert all move the watch back to this value.
        /// </summary>
        private double mWatchTransYBeforeSwap;
        private bool IsInSwapCity
        {
            get { return mFadedInViews.Count > 0; }
        }

        private CardNavigationControl mCardNavigation;

        /// <summary>
        /// Setting this also passes the value on to both info views. They were built in InitContent
        /// before any navigation was assigned, so until this setter runs they hold the null value
        /// read then.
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

        /// <summary>
        /// Null when there is no provider; otherwise whatever the provider returns now, which the
        /// callers then test for ConnectingWatch or RegisteredWatch.
        /// </summary>
        internal IWatch Watch
        {
            get
            {
                if (mWatchProvider != null)
                {
                    return mWatchProvider.GetWatch();
                }
                return null;
            }
        }

        /// <summary>
        /// Content height less the status bar. Layout and the exchange animation place the watch at
        /// a fraction of this height.
        /// </summary>
        private double SCREEN_HEIGHT
        {
            get { return App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT; }
        }

        /// <summary>
        /// Animation durations go to the base card before InitContent builds and registers the
        /// elements.
        /// </summary>
        public HomeWorldtimeCardQXR550(IWatchProvider watchProvider, GshockAppPage owner)
        {
            mWatchProvider = watchProvider;
            TabTitle = Resx.AppResources.world_time_big;

            SwipeAnimDuration = SWIPE_ANIM_DURATION;
            PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
            PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;

            InitContent();
        }

        /// <summary>
        /// Builds every element once and attaches the click handlers. Bounds are assigned later in
        /// LayoutContents, and visibility and opacity are set by the appearing and exchange code.
        /// </summary>
        private void InitContent()
        {
            var theme = App.Model.AppTheme();

            // 背景マスク
            Elements.Add(new CardItemElement() { View = mMaskView = new BoxView() { BackgroundColor = Color.Black, InputTransparent = true }, IsBehindWatch = true });

            // 時間の背景となるImage
            Elements.Add(new CardItemElement() { View = mWtInfoViewBg = new CasioImage { Source = "cmn_timebase_worldtime" } });
            // Only the home-time background and info view are input-transparent. Taps on the
            // world-time side are taken by mWorldtimeButton, whose bounds match the world-time
            // background.
            Elements.Add(new CardItemElement() { View = mHtInfoViewBg = new CasioImage { Source = "cmn_timebase_hometime", InputTransparent = true } });

            // 時間のview.
            Elements.Add(new CardItemElement() { View = mHtInfoView = new HomeWorldtimeCityInfoViewQXR550(CardNavigation,true) { InputTransparent = true } });
            // The second constructor argument is true for the home-time view and false for the
            // world-time view.
            Elements.Add(new CardItemElement() { View = mWtInfoView = new HomeWorldtimeCityInfoViewQXR550(CardNavigation,false) });

            // 枠線のタップ
            Elements.Add(new CardItemElement() { View = mWorldtimeButton = new CasioButton() { AutomationId = "ATImage_Disclosure", BackgroundColor = Color.Transparent } });
            // Opens the world-time selection page, but only when a watch is connected and no
            // exchange is in progress.
            mWorldtimeButton.Clicked += MWorldtimeButton_Clicked;

            Elements.Add(new CardItemElement() { View = mSendButton = new CasioButton() { AutomationId = "ATButton_Send", Style = SettingsStyle.SettingButtonStyle(), BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH), FontSize = SEND_BUTTON_TEXT_SIZE, TextColor = theme.GetTextColor(AppTheme.COLOR_SEND_WATCH), Source = theme.GetImageString(AppTheme.IMAGE_SEND_WATCH_ANALOG), Text = Resx.AppResources.send_setting_to_watch } });
            mSendButton.Clicked += MSendButton_Clicked;

            Elements.Add(new CardItemElement() { View = mCancelButton = new CasioButton() { AutomationId = "ATButton_Cancel", BackgroundColor = Color.Transparent, Text = Resx.AppResources.cancel, TextColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT), FontSize = CANCEL_BUTTON_TEXT_SIZE, VerticalTextAlignment = TextAlignment.Start, HorizontalTextAlignment = TextAlignment.Start, HeightRequest = CANCEL_BUTTON_HEIGHT, Spacing = 0 } });
            mCancelButton.Clicked += MCancelButton_Clicked;

            // The guide text stays hidden and transparent until the exchange animation fades it in
            // between 500 and 1500 ms.
            Elements.Add(new CardItemElement() { View = mMessageLabel = new CasioLabel() { AutomationId = "ATLabel_Guide", HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Start, Text = Resx.AppResources.switch_between_main_time_and_world_time, FontSize = 12, InputTransparent = true } });

            // Swapボタン
            Elements.Add(new CardItemElement() { View = mSwapButton = new CasioImageButton()
            {
                AutomationId = "ATButton_Swap",
                Source = "cmn_button_exchange_time",
                WidthRequest = SWAP_BUTTON_ICON_WIDTH,
                HeightRequest = SWAP_BUTTON_ICON_HEIGHT,
                Padding = new Thickness(11, 15)
            } });
            // Starts the exchange animation when the watch allows it; otherwise shows an alert.
            mSwapButton.Clicked += MSwapButton_Clicked;

            // Holds the screen capture shown during cancel. It starts hidden and transparent, and
            // its source is set to null again after use.
            Elements.Add(new CardItemElement() { View = mCancelView = new CasioImage { Opacity = 0, IsVisible = false } });
        }

        /// <summary>
        /// Lays out the watch, the two info panels, the exchange button and the off-screen send
        /// button and mask. The numbers are fixed point sizes measured from the bottom of the card.
        /// </summary>
        public override void LayoutContents(double parentWidth, double parentHeight)
        {
            Log.Debug("", "HomeWorldtimeCardQXR550.LayoutContents({0}, {1})", parentWidth, parentHeight);

            base.LayoutContents(parentWidth, parentHeight);

            double watchWidth = CardNavigation.WatchView.BODY_WIDTH;
            double watchHeight = CardNavigation.WatchView.BODY_HEIGHT;
            double watchLeft = (parentWidth - watchWidth) / 2;
            // Centres the watch vertically at 33% of the screen height below the status bar. The
            // exchange animation later moves the same centre to 45%.
            double watchTop = CasioViewConstants.STATUS_BAR_HEIGHT + 0.33 * SCREEN_HEIGHT - watchHeight / 2;
            WatchBounds = new Rectangle(watchLeft, watchTop, watchWidth, watchHeight);

            double disclosureWidth = 148;
            // The info block is 165 high and ends 62 above the bottom; with parentHeight 700 its
            // top is 700-62-165 = 473.
            double infoTop = parentHeight - 62 - 165;
            double halfWidth = parentWidth / 2;
            // Two 148-wide panels with an 8 gap make 2*148+8 = 304 in total.
            double infoWidth = 2 * disclosureWidth + 8;
            double infoHeight = 165;
            // Centres the 304-wide block. With parentWidth 375, halfWidth is 187.5, so infoLeft =
            // 187.5-4-148 = 35.5 and the block spans 35.5 to 339.5.
            double infoLeft = halfWidth - 4 - disclosureWidth;
            Rectangle wtInfoBounds = new Rectangle(infoLeft, infoTop, infoWidth, infoHeight);
            FindElement(mWtInfoView).Bounds = wtInfoBounds;

            // Left panel of the block, shared by the world-time background and the tap button laid
            // over it.
            Rectangle wtBounds = new Rectangle(infoLeft, infoTop, disclosureWidth, infoHeight);
            FindElement(mWtInfoViewBg).Bounds = wtBounds;
            FindElement(mWorldtimeButton).Bounds = wtBounds;

            double swapButtonLeft = (parentWidth - SWAP_BUTTON_SIZE) / 2;
            // Places the 44-point button centred between the two panels, 60.5 below the top of the
            // info block.
            double swapButtonTop = infoTop + 60.5;
            Rectangle swapButtonBounds = new Rectangle(swapButtonLeft, swapButtonTop, SWAP_BUTTON_SIZE, SWAP_BUTTON_SIZE);
            FindElement(mSwapButton).Bounds = swapButtonBounds;

            FindElement(mHtInfoView).Bounds = wtInfoBounds;
            // The home-time background is the right panel, shifted by 148+8 = 156; the exchange
            // animation moves the labels by the same 156.
            FindElement(mHtInfoViewBg).Bounds = wtBounds.Offset(disclosureWidth + 8, 0);

            // Both info views lay out their parts within the full 304 width, so their labels can
            // move between the two panels.
            mHtInfoView.LayoutContents(wtInfoBounds.Width);
            mWtInfoView.LayoutContents(wtInfoBounds.Width);

            // Starts just below the bottom edge. The exchange animation moves it up by its own
            // height, and finish or revert moves it back.
            FindElement(mSendButton).Bounds = new Rectangle(0, parentHeight, parentWidth, CANCEL_BUTTON_HEIGHT);

            double buttonTop = CasioViewConstants.STATUS_BAR_HEIGHT;
            FindElement(mCancelButton).Bounds = new Rectangle(15, buttonTop, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize);

            double messageLabelY = 80 + CasioViewConstants.STATUS_BAR_HEIGHT;
            // On 4:3 screens the guide label sits 30 points higher.
            if (App.ScreenType == App.AppScreenType.ScreenType4_3)
            {
                messageLabelY -= 30;
            }

            FindElement(mMessageLabel).Bounds = new Rectangle(15, messageLabelY, parentWidth - 30, AbsoluteLayout.AutoSize);
            // The mask starts one card height down, out of view. The exchange sets TranslationY to
            // minus its height so that it covers the card.
            FindElement(mMaskView).Bounds = new Rectangle(0, parentHeight, parentWidth, parentHeight);
            // The capture image covers the whole card so the frozen screen sits over the views
            // being reset beneath it.
            FindElement(mCancelView).Bounds = new Rectangle(0, 0, parentWidth, parentHeight);
        }

        /// <summary>
        /// Undoes any exchange left in place before reloading the cities, so RefreshCityInfo sees
        /// the real watch state. It then makes the exchange-only views transparent.
        /// </summary>
        public override void OnAppearingStarted(bool isPageTransition = false)
        {
            Log.Debug("", "HomeWorldtimeCardQXST8.OnAppearingStarted({0})", isPageTransition);

            base.OnAppearingStarted(isPageTransition);

            if (IsInSwapCity)
            {
                RevertViewsAfterSwapAnimation();
            }

            RefreshCityInfo();

            mCancelButton.Opacity = 0;
            mMaskView.Opacity = 0;
            mMessageLabel.Opacity = 0;
            mCancelView.IsVisible = false;

            if (isPageTransition)
            {
                // Only a page transition switches the watch face to this card's menu mode here;
                // other appearances get it in OnTransitionAnimationFinished.
                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop);
            }
        }

        /// <summary>
        /// Hides the exchange-only views once the card is shown. The exchange button is shown only
        /// when a connected watch is present at this moment.
        /// </summary>
        public override void OnAppearingFinished()
        {
            Log.Debug("", "HomeWorldtimeCardQXST8.OnAppearingFinished()");

            base.OnAppearingFinished();

            mCancelButton.IsVisible = false;
            mMessageLabel.IsVisible = false;
            mMaskView.IsVisible = false;

            bool isConnected = Watch is ConnectingWatch;
            mSwapButton.IsVisible = isConnected;
        }

        /// <summary>
        /// Detaches the write handler and drops any loading overlay. A pending send then never
        /// reaches the finish animation; OnDisappearingFinished reverts the views instead.
        /// </summary>
        public override void OnDisappearingStarted(bool isPageTransition = false)
        {
            Log.Debug("", "HomeWorldtimeCardQXST8.OnDisappearingStarted()");

            base.OnDisappearingStarted(isPageTransition);

            ConnectingWatch watch = Watch as ConnectingWatch;
            if (watch != null)
            {
                watch.OnWriteResponse -= Watch_OnWriteResponse;
            }

            if (mOverlay != null)
            {
                CardNavigation.Owner.Navigation.HideOverlay(mOverlay);
                mOverlay = null;
            }
        }

        /// <summary>
        /// Resets an exchange that is still open when the card finishes leaving, so the shared
        /// watch view and navigation chrome are restored.
        /// </summary>
        public override void OnDisappearingFinished()
        {
            Log.Debug("", "HomeWorldtimeCardQXST8.OnDisappearingFinished()");

            base.OnDisappearingFinished();

            if (IsInSwapCity)
            {
                RevertViewsAfterSwapAnimation();
            }
        }

        /// <summary>
        /// While this card is current and an exchange is open, Back acts as Cancel and is reported
        /// as handled; otherwise the base card decides.
        /// </summary>
        public override bool OnBackButtonPressed()
        {
            bool handled = false;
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

        /// <summary>
        /// Builds the page fade for this card. A connected watch fades all parts fully; without
        /// one, the info views reach only half opacity and the backgrounds and exchange button stay
        /// hidden.
        /// </summary>
        public override void InitTransitionAnimations(bool willAppear, bool aAnimate)
        {
            Log.Debug("", "HomeWorldtimeCardQXST8.InitTransitionAnimations({0})", willAppear);

            base.InitTransitionAnimations(willAppear, aAnimate);
            
            // Connection is checked once here, and both lambdas use this captured value for the
            // whole animation.
            bool isConnected = mWatchProvider.GetWatch() is ConnectingWatch;
            CardAnimation anim;
            if (willAppear)
            {
                // Parts start transparent so the first frame of the appear fade does not show them
                // at full opacity.
                mWtInfoView.Opacity = 0;
                mHtInfoView.Opacity = 0;
                mWtInfoViewBg.Opacity = 0;
                mHtInfoViewBg.Opacity = 0;
                mSwapButton.Opacity = 0;
                anim = new CardAnimation(0.0, 1.0, (o) =>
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
                        double alpha = 0.5 * o;
                        mWtInfoView.Opacity = alpha;
                        mHtInfoView.Opacity = alpha;
                        mWtInfoViewBg.Opacity = 0;
                        mHtInfoViewBg.Opacity = 0;
                        mSwapButton.Opacity = 0;
                    }
                    // The watch face menu mode fades in step with the card, and only in the appear
                    // direction.
                    CardNavigation.WatchView.FadeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop, o);
                }, 0, 1, Easing.Linear, null, () =>
                {
                    if (isConnected)
                    {
                        mWtInfoView.Opacity = 1.0;
                        mHtInfoView.Opacity = 1.0;
                        mWtInfoViewBg.Opacity = 1.0;
                        mHtInfoViewBg.Opacity = 1.0;
                        mSwapButton.Opacity = 1.0;
                    }
                    else
                    {
                        double alpha = 0.5;
                        mWtInfoView.Opacity = alpha;
                        mHtInfoView.Opacity = alpha;
                        mWtInfoViewBg.Opacity = 0;
                        mHtInfoViewBg.Opacity = 0;
                        mSwapButton.Opacity = 0;
                    }
                }, false);
            }
            else
            {
                // The values given after the callback run from 1 to 0, so the same opacity mapping
                // fades the parts out.
                anim = new CardAnimation(0.0, 1.0, (o) =>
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
                        double alpha = 0.5 * o;
                        mWtInfoView.Opacity = alpha;
                        mHtInfoView.Opacity = alpha;
                        mWtInfoViewBg.Opacity = 0;
                        mHtInfoViewBg.Opacity = 0;
                        mSwapButton.Opacity = 0;
                    }
                }, 1, 0, Easing.Linear, null, () =>
                {
                    mWtInfoView.Opacity = 0;
                    mHtInfoView.Opacity = 0;
                    mWtInfoViewBg.Opacity = 0;
                    mHtInfoViewBg.Opacity = 0;
                    mSwapButton.Opacity = 0;
                }, false);
            }
            AddPageCardAnimation(anim);
        }

        /// <summary>
        /// Forces the end state after the page animation, in case the last animation frame did not
        /// land exactly on 1.
        /// </summary>
        public override void OnTransitionAnimationFinished(bool willAppear)
        {
            base.OnTransitionAnimationFinished(willAppear);

            if (willAppear)
            {
                CardNavigation.WatchView.Opacity = 1.0;

                bool isConnected = mWatchProvider.GetWatch() is ConnectingWatch;
                if (isConnected)
                {
                    mWtInfoView.Opacity = 1.0;
                    mHtInfoView.Opacity = 1.0;
                    mWtInfoViewBg.Opacity = 1.0;
                    mHtInfoViewBg.Opacity = 1.0;
                    mSwapButton.Opacity = 1.0;
                }
                else
                {
                    // Without a connection only the info views are set here; the backgrounds and
                    // exchange button keep the zero opacity set by RefreshCityInfo.
                    double alpha = 0.5;
                    mWtInfoView.Opacity = alpha;
                    mHtInfoView.Opacity = alpha;
                }

                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop);
                mCancelView.IsVisible = false;
            }
        }

        //
        // City情報表示
        //

        private void RefreshCityInfo()
        {
            City htCity = null;
            City wtCity = null;
            bool isConnected = false;
            if (Watch != null)
            {
                if (Watch is ConnectingWatch)
                {
                    isConnected = true;
                    ConnectingWatch w = Watch as ConnectingWatch;
                    htCity = w.HTCity;
                    wtCity = w.WTCity;
                }
                else if (Watch is RegisteredWatch)
                {
                    RegisteredWatch w = Watch as RegisteredWatch;
                    htCity = w.HTCity;
                    wtCity = w.WTCity;
                }
            }

            // The updater is stopped while clocks are re-registered and is restarted only if it
            // was running before, so this call does not start it.
            bool updating = CardNavigation.IsClockUpdaterRunning;
            CardNavigation.StopClockUpdater();

            // Both cities must be known. If either one is missing, both views fall back to two
            // fixed cities looked up by id, 281 for home and 202 for world.
            if (htCity != null && wtCity != null)
            {
                mHtInfoView.SetCity(htCity);
                mWtInfoView.SetCity(wtCity);
                CardNavigation.RegisterClock(mHtInfoView, htCity);
                CardNavigation.RegisterClock(mWtInfoView, wtCity);
            }
            else
            {
                City tokyo = CityData.Instance.GetCity(281);
                City newyork = CityData.Instance.GetCity(202);
                mHtInfoView.SetCity(tokyo);
                mWtInfoView.SetCity(newyork);
                CardNavigation.RegisterClock(mHtInfoView, tokyo);
                CardNavigation.RegisterClock(mWtInfoView, newyork);
            }

            mHtInfoView.SetIsConnected(isConnected);
            mWtInfoView.SetIsConnected(isConnected);

            // With no connection the world-time tap area is both hidden and input-transparent, and
            // the backgrounds and exchange button are made invisible.
            mWorldtimeButton.IsVisible = isConnected;
            mWorldtimeButton.InputTransparent = !isConnected;
            mHtInfoViewBg.Opacity = isConnected ? 1.0 : 0;
            mWtInfoViewBg.Opacity = isConnected ? 1.0 : 0;
            mSwapButton.Opacity = isConnected ? 1.0 : 0;

            if (updating)
            {
                CardNavigation.StartClockUpdater();
            }
        }

        //
        // 世界時刻選択ページに遷移する
        //

        private void MWorldtimeButton_Clicked(object sender, EventArgs e)
        {
            City htCity = null;
            City wtCity = null;
            if (Watch != null)
            {
                if (Watch is ConnectingWatch)
                {
                    ConnectingWatch w = Watch as ConnectingWatch;
                    htCity = w.HTCity;
                    wtCity = w.WTCity;
                }
                else if (Watch is RegisteredWatch)
                {
                    RegisteredWatch w = Watch as RegisteredWatch;
                    htCity = w.HTCity;
                    wtCity = w.WTCity;
                }
            }

            var adobeAnalytics = AdobeMobileAnalytics.Instance;
            // A city that is not known is passed as null.
            adobeAnalytics.ActionStartWorldTimeSetting(htCity?.CityName, wtCity?.CityName);

            if (IsInSwapCity == false && Watch is ConnectingWatch)
            {
                var page = new WorldtimePage();
                var dummy = new Image()
                {
                    BackgroundColor = Color.Black
                };
                CardNavigation.Owner.Navigation.Push(page, dummy, true);
            }
        }

        //
        // HT WT 入れ替えボタン押下
        //

        private async void MSwapButton_Clicked(object sender, EventArgs e)
        {
            City htCity = null;
            City wtCity = null;
            if (Watch != null)
            {
                if (Watch is ConnectingWatch)
                {
                    ConnectingWatch w = Watch as ConnectingWatch;
                    htCity = w.HTCity;
                    wtCity = w.WTCity;
                }
                else if (Watch is RegisteredWatch)
                {
                    RegisteredWatch w = Watch as RegisteredWatch;
                    htCity = w.HTCity;
                    wtCity = w.WTCity;
                }
            }
            var adobeAnalytics = AdobeMobileAnalytics.Instance;
            // A city that is not known is passed as null, the same as in
            // MWorldtimeButton_Clicked.
            adobeAnalytics.ActionStartWorldTimeSwitching(htCity?.CityName, wtCity?.CityName);

            ConnectingWatch watch = mWatchProvider.GetWatch() as ConnectingWatch;
            if (watch != null)
            {
                // When the watch does not allow the exchange, the user gets an alert and no views
                // change.
                if (watch.EnabledSwapHTWTCity == false)
                {
                    await CardNavigation.Owner.DisplayAlert("", Resx.AppResources.city_swapping_is_not, Resx.AppResources.ok);
                }
                else
                {
                    // A tap while an exchange is already open is ignored, so the snapshots and
                    // saved watch offset are not taken a second time.
                    if (IsInSwapCity == false)
                    {
                        ExecuteSwapHtWtAnimation();
                    }
                }
            }
        }

        //
        // 送信ボタン押下
        //

        private void MSendButton_Clicked(object sender, EventArgs e)
        {
            ConnectingWatch watch = Watch as ConnectingWatch;
            if (watch != null)
            {
                mOverlay = new LoadingOverlay();
                CardNavigation.Owner.Navigation.ShowOverlay(mOverlay);
                // The handler is attached before the write is issued, so it is in place when the
                // response arrives; Watch_OnWriteResponse detaches it.
                watch.OnWriteResponse += Watch_OnWriteResponse;
                watch.WriteSwapHTWTCity();

                var adobe = AdobeMobileAnalytics.Instance;
                adobe.ActionStartBLECommunication(watch.ModelName, ReasonOfConnection.SendWorldtime, "event108");
            }
        }

        /// <summary>
        /// Reacts only to responses for the world-time target. It detaches itself, hides the
        /// overlay with the result, and then runs the finish animation whether or not the write
        /// succeeded.
        /// </summary>
        private void Watch_OnWriteResponse(object sender, WriteResponseEventArgs e)
        {
            if (e.Target == WatchConstants.GattTarget.WT)
            {
                ConnectingWatch watch = Watch as ConnectingWatch;
                if (watch != null)
                {
                    watch.OnWriteResponse -= Watch_OnWriteResponse;
                }

                if (mOverlay != null)
                {
                    bool success = e.Result == WatchConstants.GattResult.Success;
                    // The finish animation runs inside the hide callback, after the overlay is
                    // gone. If the overlay was already dropped, for example when the card started
                    // to disappear, this block is skipped.
                    mOverlay.RequestHide(() =>
                    {
                        CardNavigation.Owner.Navigation.HideOverlay(mOverlay);
                        mOverlay = null;

                        ExecuteSwapHtWtFinishAnimation();
                    }, success);
                }

                var adobe = AdobeMobileAnalytics.Instance;
                // On success, the city names the watch reports after the write are tracked; on
                // failure only the failed action is recorded.
                if (e.Result == WatchConstants.GattResult.Success)
                {
                    Dictionary<string, string> events = new Dictionary<string, string>();
                    events.Add("after_ht_city", watch?.HTCity.CityName);
                    events.Add("after_wt_city", watch?.WTCity.CityName);
                    adobe.ActionSuccessBLECommunication(null, "event118");
                    adobe.TrackState(AdobeAnalytics.AdobeTrackState.ViewWorldtimeSend, events);
                }
                else
                {
                    adobe.ActionFailedBLECommunication();
                }
            }
        }

        //
        // キャンセルボタン押下
        //

        private void MCancelButton_Clicked(object sender, EventArgs e)
        {
            if (IsInSwapCity)
            {
                ExecuteSwapHtWtCancelAnimation();
            }
        }

        /// <summary>
        /// Only the exchange, finish and cancel animations are tracked by name here. An abort of
        /// any of them brings the views straight back to their normal state.
        /// </summary>
        public override void OnAnimationAborted(string name)
        {
            Log.Debug("", "HomeWorldtimeCardQXST8.OnAnimationAborted({0})", name);

            base.OnAnimationAborted(name);
            if (name == mSwapAnimName || name == mSwapFinishAnimName)
            {
                RevertViewsAfterSwapAnimation();
            }
        }

        //
        // 送信完了後のアニメーション
        //

        private void ExecuteSwapHtWtFinishAnimation()
        {
            // If another card is current, nothing is animated; the views are reset at once.
            if (CardNavigation.CurrentCard != this)
            {
                RevertViewsAfterSwapAnimation();
                return;
            }

            var homePage = CardNavigation.Owner as HomePage;
            homePage.IsUserInteractionEnable = false;

            // The labels were moved to the other panel during the exchange. Setting each view to
            // the other snapshot city with zero offset shows the same arrangement in place.
            mWtInfoView.CityNameLabel.TranslationX = 0;
            mWtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXR550.WT_CITY_NAME_COLOR;
            mWtInfoView.SetCity(mHtCityForSwap);
            mWtInfoView.DateView.TranslationX = 0;
            mWtInfoView.ClockView.TranslationX = 0;

            mHtInfoView.CityNameLabel.TranslationX = 0;
            mHtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXR550.HT_CITY_NAME_COLOR;
            mHtInfoView.SetCity(mWtCityForSwap);
            mHtInfoView.DateView.TranslationX = 0;
            mHtInfoView.ClockView.TranslationX = 0;

            Animation anim = new Animation();
            uint duration = 700;
            // 0 / duration is integer division and gives 0, and 700.0/700 gives 1, so each part
            // spans the whole animation.
            anim.Add(0 / duration, 700.0 / duration, new Animation(y =>
            {
                mSendButton.TranslationY = y;
            }, mSendButton.TranslationY, 0, Easing.CubicOut));
            anim.Add(0 / duration, 700.0 / duration, new Animation(o =>
            {
                foreach (View fadedOutView in mFadedOutViews)
                {
                    // Math.Max keeps any faded-out view that is already brighter than the frame
                    // value from dimming again.
                    fadedOutView.Opacity = Math.Max(fadedOutView.Opacity, o);
                }
                homePage.NavigationBar.Opacity = o;

                foreach (View fadedInView in mFadedInViews)
                {
                    fadedInView.Opacity = 1.0 - o;
                }
                CardNavigation.ChangeTabOpacity(o);
                CardNavigation.TabBorder.Opacity = o;
                CardNavigation.TabFocus.Opacity = o;
                CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXR550.TAB_BG_OPACITY * o;
            }, 0, 1));
            anim.Add(0 / duration, 700.0 / duration, new Animation(x =>
            {
                mWtInfoView.Caption.TranslationX = x;
            }, mWtInfoView.Caption.TranslationX, 0, Easing.CubicOut));

            WatchView watchView = CardNavigation.WatchView;
            anim.Add(0 / duration, 700.0 / duration, new Animation(y =>
            {
                // Brings the watch from its lowered position back to the offset saved before the
                // exchange.
                watchView.TranslationY = y;
            }, watchView.TranslationY, mWatchTransYBeforeSwap, Easing.CubicOut));


            // On completion the lists and snapshots are cleared, which ends the exchange state.
            // Input, flicking and the watch move timer are then turned back on.
            mSwapFinishAnimName = homePage.StartAnimation(anim, duration, null, () =>
            {
                mSwapFinishAnimName = null;
                mFadedInViews.Clear();
                mFadedOutViews.Clear();
                mTranslatedViews.Clear();

                ConnectingWatch watch = mWatchProvider.GetWatch() as ConnectingWatch;

                // Only the clocks depend on a connected watch. User interaction and flicking are
                // enabled again in either case.
                if (watch != null)
                {
                    // The face, the info views and the clocks are taken back from the watch, not
                    // from the snapshots, so the final state follows what the watch reports after
                    // the write.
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
                homePage.IsUserInteractionEnable = true;
                CardNavigation.IsFlickEnable = true;

                CardNavigation.StartWatchMoveAnimationTimer();
            }, 30);
        }

        //
        // キャンセルアニメーション
        //

        private void ExecuteSwapHtWtCancelAnimation()
        {
            if (CardNavigation.CurrentCard != this)
            {
                RevertViewsAfterSwapAnimation();
                return;
            }

            HomePage homePage = CardNavigation.Owner as HomePage;
            CardNavigation.Owner.IsUserInteractionEnable = false;

            // The capture starts on the calling thread. It is awaited inside Task.Run, and the
            // result is used back on the main thread.
            var cancelAnimationStartTask = Xamarin.Forms.DependencyService.Get<IDependencyUtils>().CaptureScreen("worldtime_cencel.png");
            Task.Run(async () =>
            {
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();

                string cancelViewImg = null;
                try
                {
                    // Any exception from the capture leaves the result null, which leads to the
                    // immediate revert below.
                    cancelViewImg = await cancelAnimationStartTask;
                }
                catch (Exception)
                {
                }

                Device.BeginInvokeOnMainThread(() =>
                {
                    // If the capture fails, the views are reset at once and user interaction is
                    // enabled again.
                    if (cancelViewImg != null)
                    {
                        stopwatch.Stop();
                        // A slow capture shortens the animation, with the wait capped at 700 ms. A
                        // 300 ms capture gives duration 1400; a 900 ms capture is counted as 700
                        // and gives 1000.
                        uint waitDuration = Math.Min((uint)stopwatch.ElapsedMilliseconds, 700);//cancelImage前準備時間長い時対応
                        uint duration = 1700 - waitDuration;

                        Animation anim = new Animation();
                        mCancelView.Opacity = 1.0;
                        mCancelView.Source = cancelViewImg;
                        mCancelView.IsVisible = true;
                        // The first frame does the whole reset once, hidden under the capture;
                        // later frames do nothing in this callback.
                        bool first = true;
                        AnimUtils.AddAnimation(anim, (frame) =>
                        {
                            if (first)
                            {
                                // The info views still hold their original cities, because the
                                // exchange animation never calls SetCity, so moving the labels
                                // back restores them.
                                first = false;

                                ConnectingWatch watch = mWatchProvider.GetWatch() as ConnectingWatch;
                                if (watch == null)
                                {
                                    return;
                                }

                                mWtInfoView.CityNameLabel.TranslationX = 0;
                                mWtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXR550.WT_CITY_NAME_COLOR;
                                mWtInfoView.DateView.TranslationX = 0;
                                mWtInfoView.ClockView.TranslationX = 0;
                                mHtInfoView.CityNameLabel.TranslationX = 0;
                                mHtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXR550.HT_CITY_NAME_COLOR;
                                mHtInfoView.DateView.TranslationX = 0;
                                mHtInfoView.ClockView.TranslationX = 0;
                                mSendButton.TranslationY = 0;
                                foreach (View fadedOutView in mFadedOutViews)
                                {
                                    // The navigation bar and title image are left out here because
                                    // the second animation fades them in.
                                    if (fadedOutView != homePage.NavigationBar && fadedOutView != homePage.TitleImage)
                                    {
                                        fadedOutView.Opacity = 1;
                                    }
                                }
                                foreach (View fadedInView in mFadedInViews)
                                {
                                    fadedInView.Opacity = 0;
                                }
                                CardNavigation.ChangeTabOpacity(1.0);
                                CardNavigation.TabBorder.Opacity = 1.0;
                                CardNavigation.TabFocus.Opacity = 1.0;
                                CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXR550.TAB_BG_OPACITY;
                                mWtInfoView.Caption.TranslationX = 0;

                                CardNavigation.WatchView.AdjustHomeCity(watch.HTCity);
                                CardNavigation.WatchView.AdjustWorldCity(watch.WTCity);
                                CardNavigation.WatchView.TranslationY = mWatchTransYBeforeSwap;

                                mFadedInViews.Clear();
                                mFadedOutViews.Clear();
                                mTranslatedViews.Clear();

                                CardNavigation.StartClockUpdater();

                                mHtCityForSwap = null;
                                mWtCityForSwap = null;
                                mMaskView.IsVisible = false;
                                mCancelButton.IsVisible = false;
                                mMaskView.TranslationY = 0;
                            }
                        }, duration, 200, 100);
                        AnimUtils.AddAnimation(anim, (frame) =>
                        {
                            // The frame runs from 1 to 0, so the bar and title rise to full
                            // opacity while the capture fades to nothing.
                            homePage.NavigationBar.Opacity = 1 - frame;
                            homePage.TitleImage.Opacity = 1 - frame;
                            mCancelView.Opacity = frame;
                        }, duration, 1000 - waitDuration, 700, 1, 0, Easing.Linear);
                        // The name goes into the finish field so that an abort also reverts. On
                        // completion the capture is released and input, flicking and the watch
                        // timer return.
                        mSwapFinishAnimName = homePage.StartAnimation(anim, duration, null, () =>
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
                        RevertViewsAfterSwapAnimation();
                        CardNavigation.Owner.IsUserInteractionEnable = true;
                    }
                });
            });
        }

        //
        // アニメーション
        //

        private void ExecuteSwapHtWtAnimation()
        {
            WatchView watchView = CardNavigation.WatchView;

            // The move timer and clock updater are both stopped so that nothing else moves the
            // watch or updates the clocks during the animation; the exit paths restart them.
            CardNavigation.StopWatchMoveAnimationTimer();

            HomePage homePage = CardNavigation.Owner as HomePage;
            homePage.IsUserInteractionEnable = false;
            mMaskView.IsVisible = true;
            mCancelButton.IsVisible = true;
            mMessageLabel.IsVisible = true;
            // Moves the mask from its place below the card up to the card's top edge.
            mMaskView.TranslationY = -mMaskView.Height;

            CardNavigation.StopClockUpdater();

            mFadedOutViews.Clear();
            mFadedOutViews.Add(homePage.NavigationBar);
            mFadedOutViews.Add(mSwapButton);
            mFadedOutViews.Add(mWtInfoView.DisclosureIcon);
            mFadedOutViews.Add(mHtInfoViewBg);
            mFadedOutViews.Add(mWtInfoViewBg);
            mFadedOutViews.Add(homePage.TitleImage);
            mFadedOutViews.Add(mHtInfoView.BackgroundView);
            mFadedOutViews.Add(mWtInfoView.BackgroundView);
            mFadedOutViews.Add(watchView.BodyImage);

            mFadedInViews.Clear();
            // Filling this list is what makes IsInSwapCity true, from this point until a finish,
            // cancel or revert clears it.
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
            
            uint totalDuration = 4500 + 2000;
            Animation anim = new Animation();

            ConnectingWatch watch = mWatchProvider.GetWatch() as ConnectingWatch;
            // Clones are taken so the snapshots keep their values after the watch's own cities
            // change.
            mWtCityForSwap = watch.WTCity.Clone;
            mHtCityForSwap = watch.HTCity.Clone;

            //デバイス秒同期する
            double startAnimTime = 3500;
            // For the first 3500 ms the home second hand follows the watch's seconds, redrawn only
            // when the second changes; 15 s gives 15*6 = 90 degrees.
            int sec = -1;
            anim.Add(0.0 / totalDuration, startAnimTime / totalDuration, new Animation((v) =>
            {
                int newSec = watch.HTCityTimeInfo.DateTime.Second;
                if (sec != newSec)
                {
                    sec = newSec;
                    watchView.AdjustHand(HandType.HomeTimeSecond, sec * 6);
                }
            }, 0.0, 1));

            // Between 200 and 800 ms the navigation chrome, tabs and backgrounds go from 1 to 0
            // and the mask from 0 to 1.
            anim.Add(200.0 / totalDuration, 800.0 / totalDuration, new Animation((frame) =>
            {
                homePage.NavigationBar.Opacity = frame;
                homePage.TitleImage.Opacity = frame;
                mSwapButton.Opacity = frame;
                mHtInfoViewBg.Opacity = frame;
                mWtInfoViewBg.Opacity = frame;
                mHtInfoView.BackgroundView.Opacity = frame;
                mWtInfoView.BackgroundView.Opacity = frame;
                mMaskView.Opacity = 1 - frame;
                CardNavigation.TabBorder.Opacity = frame;
                CardNavigation.TabFocus.Opacity = frame;
                CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXR550.TAB_BG_OPACITY * frame;
                CardNavigation.ChangeTabOpacity(frame);
            }, 1, 0));
            anim.Add(200.0 / totalDuration, 800.0 / totalDuration, new Animation((frame) =>
            {
                watchView.BodyImage.Opacity = frame;
            }, 1.0, 0.5));
            mWatchTransYBeforeSwap = watchView.TranslationY;
            // The target centre is at 45% of the screen height, and the layout centre is at 33%.
            // The drop is therefore 0.12 of the screen height, or 72 points for a screen 600 high.
            double offsetY = CasioViewConstants.STATUS_BAR_HEIGHT + 0.45 * SCREEN_HEIGHT - watchView.BODY_HEIGHT / 2;
            anim.Add(500.0 / totalDuration, 1500.0 / totalDuration, new Animation((y) =>
            {
                watchView.TranslationY = mWatchTransYBeforeSwap + y;
            }, 0, offsetY - WatchBounds.Y, Easing.CubicOut));
            double infoWidth = 148;
            // Centres the caption within a 148-wide panel, taking the caption's current X as the
            // starting point.
            double newLabelX = (infoWidth - mWtInfoView.Caption.Width) / 2;
            double labelOffsetX = newLabelX - mWtInfoView.Caption.X;
            anim.Add(500.0 / totalDuration, 1500.0 / totalDuration, new Animation((x) =>
            {
                mWtInfoView.Caption.TranslationX = x;
            }, 0, labelOffsetX, Easing.CubicOut));
            anim.Add(500.0 / totalDuration, 1500.0 / totalDuration, new Animation((o) =>
            {
                mCancelButton.Opacity = o;
                mMessageLabel.Opacity = o;
                mWtInfoView.DisclosureIcon.Opacity = 1 - o;
            }, 0, 1));
            // One panel plus the gap, 148+8 = 156: the labels, dates and clocks of the two views
            // trade sides by this amount.
            double labelOffset = infoWidth + 8;
            anim.Add(1800.0 / totalDuration, 2500.0 / totalDuration, new Animation((x) =>
            {
                mWtInfoView.CityNameLabel.TranslationX = x;
                mHtInfoView.CityNameLabel.TranslationX = -x;
            }, 0, labelOffset, Easing.CubicOut));
            anim.Add(1800.0 / totalDuration, 2500.0 / totalDuration, new Animation((frame) =>
            {
                // The world label goes from (52,113,234) to white and the home label the other
                // way; at frame 0.5 the red channel is 52+(int)(203*0.5) = 153.
                int redW = Math.Min(255, 52 + (int)((255 - 52) * frame));
                int greenW = Math.Min(255, 113 + (int)((255 - 113) * frame));
                int blueW = Math.Min(255, 234 + (int)((255 - 234) * frame));

                int redH = Math.Min(255, 255 + (int)((52 - 255) * frame));
                int greenH = Math.Min(255, 255 + (int)((113 - 255) * frame));
                int blueH = Math.Min(255, 255 + (int)((234 - 255) * frame));

                mWtInfoView.CityNameLabel.TextColor = Color.FromRgb(redW, greenW, blueW);
                mHtInfoView.CityNameLabel.TextColor = Color.FromRgb(redH, greenH, blueH);
            }, 0, 1, Easing.CubicOut));
            anim.Add(2000.0 / totalDuration, 2700.0 / totalDuration, new Animation((x) =>
            {
                mWtInfoView.DateView.TranslationX = x;
                mWtInfoView.ClockView.TranslationX = x;
                mHtInfoView.DateView.TranslationX = -x;
                mHtInfoView.ClockView.TranslationX = -x;
            }, 0, labelOffset, Easing.CubicOut));

            // Both times are taken 3500 ms ahead, when the hand spin starts, and each total below
            // adds 6 s.
            DateTime cityTimeInfoChangeBefore = mHtCityForSwap.CityTimeInfo.DateTime.AddMilliseconds(startAnimTime);
            DateTime cityTimeInfoChangeAfter = mWtCityForSwap.CityTimeInfo.DateTime.AddMilliseconds(startAnimTime);
            // For home 10:00:00 and world 22:00:00, htSeconds = 36006 and wtSeconds = 79206, so
            // htMovingSeconds = 43200.
            int htSeconds = cityTimeInfoChangeBefore.Hour * 60 * 60 + cityTimeInfoChangeBefore.Minute * 60 + cityTimeInfoChangeBefore.Second + 6;
            int wtSeconds = cityTimeInfoChangeAfter.Hour * 60 * 60 + cityTimeInfoChangeAfter.Minute * 60 + cityTimeInfoChangeAfter.Second + 6;
            int htMovingSeconds = wtSeconds - htSeconds;
            // The hands always move forward; for home 23:00 and world 01:00, the difference of
            // -79200 becomes 7200.
            if (htMovingSeconds < 0)
            {
                // 24時をまたぐ
                htMovingSeconds += 24 * 60 * 60;
            }
            // At most 180 s of sweep, plus the remainder so the second hand ends on the right
            // second. A 7230 s difference sweeps 180+30 = 210 s, which is 3.5 turns; a 43200 s
            // difference sweeps exactly 3 turns.
            double htSecondHandMoving = Math.Min(180, htMovingSeconds) + htMovingSeconds % 60;
            int wtMovingSeconds = htSeconds - wtSeconds;
            if (wtMovingSeconds < 0)
            {
                // 24時をまたぐ
                wtMovingSeconds += 24 * 60 * 60;
            }

            double dateWheelStartAngle = watchView.GetDateWheelAngle(cityTimeInfoChangeBefore.Day);
            double dateWheelAngles = watchView.GetDateWheelAngle(cityTimeInfoChangeAfter.Day) - dateWheelStartAngle;
            // A positive difference has 360 subtracted, so the date wheel always turns in the
            // negative direction.
            if (0 < dateWheelAngles)
            {
                dateWheelAngles -= 360;
            }
            double weekStartAngle = watchView.GetCalendarAngle(cityTimeInfoChangeBefore.DayOfWeek);
            double weekAngles = watchView.GetCalendarAngle(cityTimeInfoChangeAfter.DayOfWeek) - weekStartAngle;
            // A negative difference has 360 added, so the weekday disc always turns in the
            // positive direction.
            if (0 > weekAngles)
            {
                weekAngles += 360;
            }

            anim.Add(startAnimTime / totalDuration, 4500.0 / totalDuration, new Animation((frame) =>
            {
                // Time of day in seconds along the spin. At 37800 (10:30) the minute hand is at
                // 30*6 = 180, the 12-hour hand at 10.5*30 = 315 and the 24-hour hand at 10.5*15 =
                // 157.5 degrees.
                double htTime = (htSeconds + htMovingSeconds * frame) % 86400;
                double htSecondHandAngle = (htSeconds + htSecondHandMoving * frame) % 60 * 6;
                double htMinuteHandAngle = htTime / 60 % 60 * 6;
                double htHourHandAngle = htTime / 60 / 60 % 12 * 30;
                double htDualTimeHandAngle = htTime / 60 / 60 * 15;

                watchView.AdjustHand(HandType.HomeTimeSecond, htSecondHandAngle);
                watchView.AdjustHand(HandType.HomeTimeMinute, htMinuteHandAngle);
                watchView.AdjustHand(HandType.HomeTimeHour12, htHourHandAngle);
                watchView.AdjustHand(HandType.HomeTimeHour24, htDualTimeHandAngle);

                double dateWheelAngle = dateWheelStartAngle + dateWheelAngles * frame;
                watchView.AdjustHand(HandType.Date, dateWheelAngle);

                double weekAngle = weekStartAngle + weekAngles * frame;
                watchView.AdjustWeek(weekAngle);

                double wtTime = (wtSeconds + wtMovingSeconds * frame) % 86400;
                double wtMinuteHandAngle = wtTime / 60 % 60 * 6;
                double wtHourHandAngle = wtTime / 60 / 60 % 12 * 30;
                double wtDualTimeHandAngle = wtTime / 60 / 60 * 15;

                watchView.AdjustHand(HandType.WorldTimeMinute, wtMinuteHandAngle);
                watchView.AdjustHand(HandType.WorldTimeHour12, wtHourHandAngle);
                watchView.AdjustHand(HandType.WorldTimeAP, wtDualTimeHandAngle);

            }, 0.0, 1.0, Easing.CubicInOut, finished: () =>
            {
                // After the spin, the face is set to the swapped snapshot cities, and the info
                // views receive the times used as the spin's start and end.
                watchView.AdjustHomeCity(mWtCityForSwap);
                watchView.AdjustWorldCity(mHtCityForSwap);
                mHtInfoView.Update(cityTimeInfoChangeBefore);
                mWtInfoView.Update(cityTimeInfoChangeAfter);
            }));

            anim.Add(4800.0 / totalDuration, 5400.0 / totalDuration, new Animation((frame) =>
            {
                // (1-cos 2πf)/2 is 0 at the start, 1 halfway and 0 at the end, which gives one
                // smooth flash that ends dark.
                double alpha = (1.0 - Math.Cos(Math.PI * 2 * frame)) / 2;
                watchView.FlashHands(alpha);
                watchView.FlashFace(alpha);
            }, 0, 1, null, () =>
            {
                watchView.FlashHands(0);
                watchView.FlashFace(0);
            }));

            // From 5800 to 6500 ms the send button rises by its own height from below the card
            // into view.
            anim.Add(5800.0 / totalDuration, 6500.0 / totalDuration, new Animation((frame) =>
            {
                mSendButton.TranslationY = frame;
            }, 0, -mSendButton.Height, Easing.CubicOut));

            // On completion input is enabled again, but flicking stays off so the card cannot be
            // left while the send or cancel choice is open.
            mSwapAnimName = homePage.StartAnimation(anim, totalDuration, null, () =>
            {
                mSwapAnimName = null;
                homePage.IsUserInteractionEnable = true;
                CardNavigation.IsFlickEnable = false;
            }, 30);
        }

        //
        // アニメーションで変更したビューを戻す
        //

        private void RevertViewsAfterSwapAnimation()
        {
            mWtInfoView.CityNameLabel.TranslationX = 0;
            mWtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXR550.WT_CITY_NAME_COLOR;
            mWtInfoView.DateView.TranslationX = 0;
            mWtInfoView.ClockView.TranslationX = 0;
            // Like the finish animation, each view is given the other snapshot city. When the card
            // appears, RefreshCityInfo then reloads both views from the watch.
            mWtInfoView.SetCity(mHtCityForSwap);

            mHtInfoView.CityNameLabel.TranslationX = 0;
            mHtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXR550.HT_CITY_NAME_COLOR;
            mHtInfoView.DateView.TranslationX = 0;
            mHtInfoView.ClockView.TranslationX = 0;
            mHtInfoView.SetCity(mWtCityForSwap);
            mSendButton.TranslationY = 0;
            foreach (View fadedOutView in mFadedOutViews)
            {
                fadedOutView.Opacity = 1.0;
            }
            // The navigation bar is restored even when the faded-out list is already empty.
            CardNavigation.Owner.NavigationBar.Opacity = 1.0;
            foreach (View fadedInView in mFadedInViews)
            {
                fadedInView.Opacity = 0;
            }
            var watchView = CardNavigation.WatchView;
            watchView.FlashHands(0);
            watchView.FlashFace(0);
            CardNavigation.ChangeTabOpacity(1.0);
            CardNavigation.TabBorder.Opacity = 1.0;
            CardNavigation.TabFocus.Opacity = 1.0;
            CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXR550.TAB_BG_OPACITY;

            mWtInfoView.Caption.TranslationX = 0;
            CardNavigation.WatchView.TranslationY = mWatchTransYBeforeSwap;

            mFadedInViews.Clear();
            mFadedOutViews.Clear();
            mTranslatedViews.Clear();

            // The watch face takes its cities from the watch itself. The clock updater restarts
            // only with a connected watch; a registered watch only gets its face reset.
            ConnectingWatch watch = mWatchProvider.GetWatch() as ConnectingWatch;
            if (watch != null)
            {
                watchView.AdjustHomeCity(watch.HTCity);
                watchView.AdjustWorldCity(watch.WTCity);
                CardNavigation.StartClockUpdater();
            }
            else
            {
                RegisteredWatch registeredWatch = mWatchProvider.GetWatch() as RegisteredWatch;
                if (registeredWatch != null)
                {
                    watchView.AdjustHomeCity(registeredWatch.HTCity);
                    watchView.AdjustWorldCity(registeredWatch.WTCity);
                }
            }

            mHtCityForSwap = null;
            mWtCityForSwap = null;
            mMaskView.IsVisible = false;
            mCancelButton.IsVisible = false;
            mMessageLabel.IsVisible = false;
            mMaskView.TranslationY = 0;
            // Clearing the finish name keeps a later abort of that animation from running this
            // reset again.
            mSwapFinishAnimName = null;

            mCancelView.Source = null;
            mCancelView.IsVisible = false;
            // Flicking and the watch move timer are turned back on here, as at the end of finish
            // and cancel.
            CardNavigation.IsFlickEnable = true;
            CardNavigation.StartWatchMoveAnimationTimer();
        }
    }
}
