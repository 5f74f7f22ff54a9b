/*
 * Provides the base home page for a paired watch. The static factory picks a model-specific
 * subclass, and the constructor builds a full-page absolute layout holding the subclass's card
 * navigation control, its card element views and a title logo. UpdateView re-reads the watch from
 * BLEManager, detects a flip in connection state, resets the cards and notifies listeners, then
 * rebuilds the navigation bar's left view as a connection indicator, a battery indicator or an
 * exchange button. The exchange button opens an overlay of registered watches. Picking a different
 * watch while one is connected asks for confirmation, disconnects behind a loading overlay, and
 * opens the next page once BLEManager reports the disconnect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// Subclasses supply the card items and the navigation control. The page serves as its own
    /// IWatchProvider, and both provider methods read the current Watch.
    /// </summary>
    internal abstract class HomePage : GshockAppPage, IWatchProvider
    {
        /// <summary>
        /// The argument is true when the watch shown after an update is a ConnectingWatch instance.
        /// </summary>
        public delegate void OnConnectionStateChangedHandler(bool isConnected);

        /// <summary>
        /// Root layout of the page. It holds the card navigation, card element views drawn in front
        /// of the watch, and the title image, in that order, so later children draw on top.
        /// </summary>
        protected AbsoluteLayout mLayout = null;

        private CardNavigationControl mCardNavigation = null;

        /// <summary>
        /// Created lazily by UpdateNavigationBar while connected. It is reset to null when the page
        /// falls back to the exchange button.
        /// </summary>
        private BatteryIndicatorView mBatteryIndicator = null;

        /// <summary>
        /// Used only for always-connect models. It is created once and never reset, so
        /// UpdateNavigationBar reuses it on every later call.
        /// </summary>
        private ConnectionIndicatorView mLeftIndicator = null;

        /// <summary>
        /// Shown while not connected. Its click opens the watch-selection overlay, and it is
        /// cleared when the battery indicator replaces it.
        /// </summary>
        protected CasioImageButton mExchangeButton = null;

        /// <summary>
        /// Set by ShowBtOnOverlay and cleared to null only in ShowSelectWatchPage.
        /// </summary>
        private BtOnOverlay mBtOnOverlay = null;

        private CasioImage mTitleImage = null;

        protected CasioAnimatableImage mWatchMask = null;

        /// <summary>
        /// Non-null while a disconnect is pending. During that time the page is subscribed to
        /// BLEManager.OnConnectionStateUpdated.
        /// </summary>
        private LoadingOverlay mDisconnectOverlay = null;

        /// <summary>
        /// These fields are read by IsAppearingAnimationFinished, OnDisappearingFinished and
        /// OnAnimationAborted to decide whether OnAppearingAnimationAborted must run.
        /// </summary>
        protected Animation mAppearingAnimation = null;
        protected string mAppearingAnimName = null;
        protected uint mAppearingAnimDuration = 0;

        /// <summary>
        /// Passed to the battery indicator when its animation starts.
        /// </summary>
        public event BatteryIndicatorView.OnBatteryAnimationHandler OnBatteryAnimation;
        /// <summary>
        /// Replaced by InnerUpdateView with the instance BLEManager currently holds for the same
        /// identifier.
        /// </summary>
        public IWatch Watch { get; protected set; }

        protected CardNavigationControl CardNavigation
        {
            get => mCardNavigation;
        }
        internal View TitleImage
        {
            get => mTitleImage;
        }

        // 時計が変わったかどうか
        protected bool IsNewWatch { get; set; }

        /// <summary>
        /// Starts false, so the first update that finds a connected watch counts as a state change.
        /// </summary>
        protected bool IsConnectedLast { get; set; }
        /// <summary>
        /// The setter toggles the card content, the right bar button and whichever left-bar views
        /// exist. The getter reflects only the card content.
        /// </summary>
        public override bool IsVisiblePageContent
        {
            set
            {
                mCardNavigation.IsVisibleCardContent = value;
                NavigationBar.RightButton.IsVisible = value;
                if (mBatteryIndicator != null)
                {
                    mBatteryIndicator.IsVisible = value;
                }
                if (mExchangeButton != null)
                {
                    mExchangeButton.IsVisible = value;
                }
                if (mLeftIndicator != null)
                {
                    mLeftIndicator.IsVisible = value;
                }
            }
            get => mCardNavigation.IsVisibleCardContent;
        }

        /// <summary>
        /// Passed to the navigation control in the constructor. The empty default leaves the
        /// background unset.
        /// </summary>
        protected virtual string BackgroundSourceName
        {
            get => string.Empty;
        }

        /// <summary>
        /// Used as the title image source in the constructor.
        /// </summary>
        protected virtual string TitleLogoSourceName
        {
            get => string.Empty;
        }

        private ICasioTheme mHomePageTheme;

        /// <summary>
        /// Unlisted models fall back to the same page as QXMD1.
        /// </summary>
        public static HomePage Create(IWatch watch, bool isNewWatch)
        {
            // Each listed model gets its own subclass. The isNewWatch value is passed through
            // unchanged.
            switch (watch.WatchModel)
            {
                case WatchConstants.WatchModel.QXMD1:
                    return new HomePageQXMD1(watch, isNewWatch);
                case WatchConstants.WatchModel.QXN900:
                    return new HomePageQXN900(watch, isNewWatch);
                case WatchConstants.WatchModel.QXMD5:
                    return new HomePageQXMD5(watch, isNewWatch);
                case WatchConstants.WatchModel.QXR500:
                    return new HomePageQXR500(watch, isNewWatch);
                case WatchConstants.WatchModel.QXR550:
                    return new HomePageQXR550(watch, isNewWatch);
                case WatchConstants.WatchModel.QXR510:
                    return new HomePageQXR510(watch, isNewWatch);
                default:
                    return new HomePageQXMD1(watch, isNewWatch);
            }
        }

        /// <summary>
        /// The empty initial handler means InnerUpdateView can raise the event with no null check,
        /// even when nobody has subscribed.
        /// </summary>
        public event OnConnectionStateChangedHandler OnConnectionStateChanged = (    e =>    {}    );

        /// <summary>
        /// When false, the battery indicator is never created, started or stopped.
        /// </summary>
        protected bool EnableBatteryIndicator { get; set; } = true;

        /// <summary>
        /// Private, so subclasses must go through the constructor that takes a watch.
        /// </summary>
        private HomePage() { }

        /// <summary>
        /// Card shown at construction, after every connection-state change, and by ShowDefaultCard.
        /// </summary>
        protected virtual uint DefaultCardIndex { get => 1; }

        protected abstract List<CardItem> CreateCardItems();

        protected abstract CardNavigationControl CreateNavigationControl(GshockAppPage owner, IWatchProvider watchProvider, string backgroundImage, IList<CardItem> cardItems, uint defaultItemIndex = 0);

        /// <summary>
        /// The two abstract factories are called from here, so their overrides run before the
        /// subclass constructor body. They must not depend on fields set there.
        /// </summary>
        protected HomePage(IWatch watch, bool isNewWatch)
        {
            Watch = watch;
            IsNewWatch = isNewWatch;
            // The theme is captured once. Later ChangeTheme calls do not alter the exchange-button
            // image chosen in UpdateNavigationBar.
            mHomePageTheme = App.Model.AppTheme();

            NavigationBar.BackgroundColor = Color.Transparent;
            // Clears the default left view so that UpdateNavigationBar alone manages the left
            // slot.
            NavigationBar.PopLeftView();
            ExpandContentToNavigationBar = true;

            mLayout = new AbsoluteLayout();
            // Proportional width and height with bounds (0, 0, 1, 1) make the view fill its
            // parent.
            AbsoluteLayout.SetLayoutFlags(mLayout, AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.HeightProportional);
            AbsoluteLayout.SetLayoutBounds(mLayout, new Rectangle(0, 0, 1.0, 1.0));

            List<CardItem> cardItems = CreateCardItems();
            mCardNavigation = CreateNavigationControl(this, this, BackgroundSourceName, cardItems, DefaultCardIndex);
            AbsoluteLayout.SetLayoutFlags(mCardNavigation, AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.HeightProportional);
            AbsoluteLayout.SetLayoutBounds(mCardNavigation, new Rectangle(0, 0, 1.0, 1.0));
            mLayout.Children.Add(mCardNavigation);

            // Each card gets a back-reference to the navigation control. Element views without
            // IsBehindWatch go into mLayout after the navigation control, so they draw above it.
            foreach (CardItem cardItem in cardItems)
            {
                cardItem.CardNavigation = mCardNavigation;
                foreach (CardItemElement element in cardItem.Elements)
                {
                    if (element.View != null)
                    {
                        // 文字盤の後ろに表示する要素は、navigationControlを介して表示する。
                        if (element.IsBehindWatch)
                        {
                            mCardNavigation.AddViewBehindWatch(element.View);
                        }
                        else
                        {
                            mLayout.Children.Add(element.View);
                        }
                    }
                }
            }
            // Added last so the logo sits above everything. Its position is set in OnSizeChanged.
            mTitleImage = new CasioImage() { Source = TitleLogoSourceName };
            mLayout.Children.Add(mTitleImage);

            Content = mLayout;
        }

        /// <summary>
        /// ページの内容を更新するために、BLEManagerにキャッシュされたデバイス情報を読み取り、HomePageに反映する。
        /// </summary>
        public void UpdateView()
        {
            // Returns while an overlay is showing, leaving the clock updater and user interaction
            // as they were.
            AbortAllAnimations();

            if (State == PageState.OverlayIndex)
            {
                return;
            }

            // The animation is stopped before the refresh and restarted after it, so it runs on
            // whatever indicator UpdateNavigationBar has just created or kept.
            StopBatteryIndicatorAnimation();
            InnerUpdateView();
            StartBatteryIndicatorAnimation();

            mCardNavigation.StartClockUpdater();

            // Re-enables touch input for the navigation after a completed refresh.
            Navigation.IsUserInteractionEnable = true;
        }

        /// <summary>
        /// Always-connect models animate the connection indicator. Other models animate the battery
        /// indicator only if it is enabled and currently exists.
        /// </summary>
        protected virtual void StartBatteryIndicatorAnimation()
        {
            if (App.Model.IsAlwaysConnectWatchModel(Watch.WatchModel))
            {
                if (mLeftIndicator != null)
                {
                    mLeftIndicator.StartAnimationIfNecessary();
                }
            }
            else
            {
                if (EnableBatteryIndicator)
                {
                    if (mBatteryIndicator != null)
                    {
                        mBatteryIndicator.StartAnimationIfNecessary(OnBatteryAnimation);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors StartBatteryIndicatorAnimation, with the same choice of indicator.
        /// </summary>
        protected virtual void StopBatteryIndicatorAnimation()
        {
            if (App.Model.IsAlwaysConnectWatchModel(Watch.WatchModel))
            {
                if (mLeftIndicator != null)
                {
                    mLeftIndicator.StopAnimation();
                }
            }
            else
            {
                if (EnableBatteryIndicator)
                {
                    if (mBatteryIndicator != null)
                    {
                        mBatteryIndicator.StopAnimation();
                    }
                }
            }
        }

        /// <summary>
        /// Resolution order is: BLEManager's connecting watch when its identifier matches; else the
        /// registered watch with the same identifier; else the last connected watch; else the
        /// previous Watch. A connecting watch with a different identifier is only logged, and Watch
        /// is left unchanged.
        /// </summary>
        protected bool InnerUpdateView()
        {
            IWatch connectedWatch = BLEManager.Instance.ConnectingWatch;
            if (connectedWatch != null)
            {
                if (connectedWatch.Identifier == Watch.Identifier)
                {
                    Watch = connectedWatch;
                }
                else
                {
                    Log.Warn(string.Empty, "unexpected watch (if AutoTimeConnect, no problem.)");
                }
            }
            else
            {
                // 指定したデバイスがリストに残っていない場合は、最終接続デバイスを取得する
                IWatch previousWatch = Watch;
                Watch = BLEManager.Instance.RegisteredWatches.Find(
                    (obj) => obj.Identifier == Watch.Identifier);

                // 表示している時計デバイスがDeviceデータベース上から削除されていれば
                // 最近接続した時計デバイスを表示するようにする。
                if (Watch == null)
                {
                    // LastConnectedWatch may itself be null; the previously shown watch is kept then,
                    // because later code reads Watch.WatchModel without a null check.
                    Watch = BLEManager.Instance.LastConnectedWatch ?? previousWatch;
                }
            }

            // Connection is judged by type, not by a flag. For example, if IsConnectedLast is
            // false and Watch is now the ConnectingWatch, changed is true and nowIsConnected is
            // true.
            bool isConnectionStateChanged = ((this.GetWatch() as ConnectingWatch) != null) != IsConnectedLast;

            bool nowIsConnected = ((this.GetWatch() as ConnectingWatch) != null);
            IsConnectedLast = nowIsConnected;

            // The subclass hook runs before the watch view and card index are updated.
            InnerUpdateViewImpl(isConnectionStateChanged);

            if (isConnectionStateChanged)
            {
                CardNavigation.WatchView.IsConnected = nowIsConnected;

                // On every flip the cards return to the default card, and then listeners are
                // notified.
                CardNavigation.SetCardIndex(DefaultCardIndex);

                // 接続状態の変更を通知する
                OnConnectionStateChanged(nowIsConnected);
            }

            // The bar is rebuilt on every call. The return value tells callers whether the state
            // flipped.
            UpdateNavigationBar();

            return isConnectionStateChanged;
        }

        protected virtual void InnerUpdateViewImpl(bool isConnectionStateChanged)
        {
        }

        public void ShowDefaultCard()
        {
            mCardNavigation.SetCardIndex(DefaultCardIndex);
        }

        /// <summary>
        /// Aborted in OnDisappearingStarted so the animation does not outlive the page's
        /// visibility.
        /// </summary>
        private static readonly string CONNECTED_ANIM_NAME = "home_connected_animation";

        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();
            NavigationBar.SeparatorColor = Color.Transparent;
            // Resets the card animations and recomputes the watch position each time the page
            // starts to appear.
            mCardNavigation.ResetAnimation();
            mCardNavigation.UpdateWatchPosition();
        }

        #region Layout

        public override void OnSizeChanged()
        {
            base.OnSizeChanged();

            // The logo is 210 wide, centered horizontally, with its top 5 above the center of the
            // navigation bar content. For example, a content width of 375 gives x = 82.5.
            double centerY = ((NavigationBar as ContentView).Content.Bounds.Center.Y) - 5;
            AbsoluteLayout.SetLayoutBounds(
                mTitleImage,
                new Rectangle((Navigation.ContentsArea.Width - 210) / 2, centerY, 210, 10));

            mCardNavigation?.InitializeLayout(Navigation.ContentsArea.Width, Navigation.ContentsArea.Height);
        }

        #endregion

        #region OnEvent
        /// <summary>
        /// Outside demo mode it checks location permission and enables reconnection. Watch-setting
        /// mode is cleared in every case, undoing SetWatchSettingMode from ShowBtOnOverlay.
        /// </summary>
        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();

            // デモモード時は座標情報の取得を実施させない。
            if (App.Model.IsDemoMode == false)
            {
                CheckLocationPermission();
                App.Model.SetReconnectionEnabled(true);
            }

            App.Model.ClearWatchSettingMode();
        }

        /// <summary>
        /// Stops the card timers and clock, detaches and hides the watch overlay, stops the
        /// indicator and connected animations, and hides the location overlay.
        /// </summary>
        protected override void OnDisappearingStarted()
        {
            base.OnDisappearingStarted();

            mCardNavigation.StopWatchMoveAnimationTimer();
            mCardNavigation.StopClockUpdater();
            mCardNavigation.OnDisappearingStarted();

            if (mBtOnOverlay != null)
            {
                mBtOnOverlay.OnCancel -= MBtOnOverlay_OnCancel;
                Navigation.HideOverlay(mBtOnOverlay);
            }

            // battery表示をアニメーションさせていれば、とめる。
            StopBatteryIndicatorAnimation();
            this.AbortAnimation(CONNECTED_ANIM_NAME);

            // 位置情報の確認で表示しているオーバーレイを非表示にする。
            HideLocationPermission();
        }

        /// <summary>
        /// A negative PageIndex means the page has left the navigation stack, so the card
        /// navigation is disposed once the transition ends.
        /// </summary>
        protected override void OnDisappearingFinished()
        {
            base.OnDisappearingFinished();

            mCardNavigation.OnDisappearingFinished();
            if (Navigation.PageIndex(this) < 0)
            {
                // ナビゲーションスタックから削除されていればRelease処理(Dispose)を行う(遷移アニメーション終了時)
                mCardNavigation.Dispose();
            }
            if (mAppearingAnimation != null)
            {
                OnAppearingAnimationAborted();
            }
        }

        /// <summary>
        /// An abort of the appearing animation clears its name and runs the subclass hook. Any
        /// other name is forwarded to the card navigation.
        /// </summary>
        protected override void OnAnimationAborted(string name)
        {
            base.OnAnimationAborted(name);

            if (name == mAppearingAnimName)
            {
                mAppearingAnimName = null;
                if (mAppearingAnimation != null)
                {
                    OnAppearingAnimationAborted();
                }
            }
            else
            {
                mCardNavigation.OnAnimationAborted(name);
            }
        }

        protected virtual void OnAppearingAnimationAborted() { }

        /// <summary>
        /// True once the page is visible or on its way out. During AppearingStart it is true only
        /// if no appearing animation is set.
        /// </summary>
        internal bool IsAppearingAnimationFinished
        {
            get
            {
                switch (State)
                {
                    case PageState.UnknownIndex:
                    case PageState.DisappearingIndex:
                    case PageState.InvisibleIndex:
                        return false;
                    case PageState.AppearingStartIndex:
                        return mAppearingAnimation == null;
                    case PageState.DisappearingStartIndex:
                    case PageState.AppearingIndex:
                    case PageState.OverlayIndex:
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Switches the app theme to the shown watch's model before pushing the settings page.
        /// </summary>
        protected override void OnSettingsNavigationClicked()
        {
            if (Watch != null)
            {
                App.Model.ChangeTheme(Watch.WatchModel);
            }
            SettingsPage settingsPage = new SettingsPage();
            Navigation.Push(settingsPage, background: AppModel.CreateBackgroundView(true));
        }

        /// <summary>
        /// The card navigation gets the back press first. If it declines, demo mode is exited, and
        /// only then does the base page handle it.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            bool result = mCardNavigation.OnBackButtonPressed();

            if ((!result) && App.Model.IsDemoMode)
            {
                App.Model.EscapeDemoMode(true);
                result = true;
            }

            if (!result)
            {
                result = base.OnBackButtonPressed();
            }
            return result;
        }

        protected virtual void PrepareConnectedAnimation() { }

        /// <summary>
        /// Only a disconnected or inactive state acts. If a disconnect was pending, the page
        /// unsubscribes and hides the loading overlay, then moves on to the next page.
        /// </summary>
        protected void OnConnectionStateUpdated(object sender, CASIO_Lib.Native.ConnectionStateUpdateEventArgs e)
        {
            CASIO_Lib.Native.ConnectionState state = e.ConnectionState;
            if (state == CASIO_Lib.Native.ConnectionState.DISCONNECTED || state == CASIO_Lib.Native.ConnectionState.NotActive)
            {
                if (mDisconnectOverlay != null)
                {
                    BLEManager.Instance.OnConnectionStateUpdated -= OnConnectionStateUpdated;
                    Navigation.HideOverlay(mDisconnectOverlay);
                    mDisconnectOverlay = null;
                }
                ShowSelectWatchPage();
            }
        }

        /// <summary>
        /// Shared by the exchange button and the connection indicator.
        /// </summary>
        protected void MExchangeButton_ClickedAsync(object sender, EventArgs e)
        {
            ShowBtOnOverlay();
        }

        /// <summary>
        /// Enters watch-setting mode, which is cleared by cancel or by OnAppearingFinished. The
        /// overlay fills the content area and marks the current watch by identifier.
        /// </summary>
        private void ShowBtOnOverlay()
        {
            App.Model.SetWatchSettingMode();

            mBtOnOverlay = new BtOnOverlay();
            mBtOnOverlay.WidthRequest = Navigation.ContentsArea.Width;
            mBtOnOverlay.HeightRequest = Navigation.ContentsArea.Height;
            AbsoluteLayout.SetLayoutBounds(mBtOnOverlay, new Rectangle(0, 0, Navigation.ContentsArea.Width, Navigation.ContentsArea.Height));

            mBtOnOverlay.ListRegisteredWatch = BLEManager.Instance.RegisteredWatches;
            mBtOnOverlay.BehindWatch = Watch.Identifier;
            Navigation.ShowOverlay(mBtOnOverlay);
            mBtOnOverlay.ItemSelected += SelectItemAsync;
            mBtOnOverlay.OnCancel += MBtOnOverlay_OnCancel;
            SendScreenTracker(EDIFICE.Resx.ScreenNameResources.sr_bton_guide);
        }

        /// <summary>
        /// Unsubscribes first so a second selection during the awaited dialog is ignored. It
        /// re-subscribes only if the user declines.
        /// </summary>
        private async void SelectItemAsync(object sender, EventArgs e)
        {
            mBtOnOverlay.ItemSelected -= SelectItemAsync;
            IWatch watch = BLEManager.Instance.ConnectingWatch;
            // With no connecting watch, it goes straight to ShowSelectWatchPage. Selecting the
            // already connected watch just returns home.
            if (watch != null)
            {
                /// 接続中であれば、確認ダイアログを表示して切断する。
                /// 別の時計への接続の場合は、接続解除をするか確認を行います。
                if ((mBtOnOverlay.SelectWatch != null) && (mBtOnOverlay.SelectWatch.Identifier == watch.Identifier))
                {
                    App.Model.BackToHomePage();
                    Navigation.HideOverlay(mBtOnOverlay);
                    return;
                }
                string message = EDIFICE.Resx.AppResources.to_connect_to_another_watch_you_need_to_cancel_the_connection_with_this_watch_cancel_the_connection;
                bool connecting = await DisplayAlert(
                    null,
                    message,
                    EDIFICE.Resx.AppResources.ok,
                    EDIFICE.Resx.AppResources.cancel);
                if (connecting)
                {
                    Navigation.HideOverlay(mBtOnOverlay);

                    // Drops any earlier pending disconnect overlay and subscription before adding
                    // a new one, so the handler is subscribed only once.
                    if (mDisconnectOverlay != null)
                    {
                        BLEManager.Instance.OnConnectionStateUpdated -= OnConnectionStateUpdated;
                        Navigation.HideOverlay(mDisconnectOverlay);
                        mDisconnectOverlay = null;
                    }

                    BLEManager.Instance.OnConnectionStateUpdated += OnConnectionStateUpdated;

                    mDisconnectOverlay = new LoadingOverlay();
                    Navigation.ShowOverlay(mDisconnectOverlay);

                    // 切断する
                    BLEManager.Instance.DisconnectWatch(watch.Identifier);
                }
                else
                {
                    mBtOnOverlay.ItemSelected += SelectItemAsync;
                }
            }
            else
            {
                ShowSelectWatchPage();
            }
        }

        /// <summary>
        /// Leaves watch-setting mode when the overlay is dismissed without a choice.
        /// </summary>
        private void MBtOnOverlay_OnCancel(object sender, EventArgs e)
        {
            App.Model.ClearWatchSettingMode();
        }

        /// <summary>
        /// 時計選択ページを表示する
        /// </summary>
        private void ShowSelectWatchPage()
        {
            /// オーバーレイビューを削除してオーバーレイ表示を終了する。
            if (mBtOnOverlay != null)
            {
                // 選択している時計がある場合はその時計の情報を表示する。
                // ない場合は時計選択画面を表示する。
                if (mBtOnOverlay.SelectWatch != null)
                {
                    // The chosen watch becomes the theme source and the last connected watch. A
                    // fresh home page is pushed, with the third argument true only on iOS, and
                    // background pages are removed.
                    IWatch selectWatch = mBtOnOverlay.SelectWatch;
                    App.Model.ChangeTheme(selectWatch.WatchModel);
                    App.Model.UpdateLastConnectedWatch(selectWatch);

                    HomePage homePage = HomePage.Create(selectWatch, false);
                    Navigation.Push(homePage, AppModel.CreateHomeBackgroundView(),
                        (Device.RuntimePlatform == "iOS"),
                        null,
                        Navigation.RemoveAllBackgroundPages);
                }
                else
                {
                    // ペアリング解除後にBTON案内が出ないように、theme型式を指定
                    App.Model.ChangeTheme(WatchConstants.WatchModel.QXMD1);
                    // With no selection, a model selection page is pushed instead.
                    ModelSelectPage modelSelectPage = new ModelSelectPage(true);
                    Navigation.Push(modelSelectPage,
                           background: AppModel.CreateBackgroundView(true));
                }

                // The overlay is hidden and released here, so a second call does nothing until a
                // new overlay is shown.
                Navigation.HideOverlay(mBtOnOverlay);

                mBtOnOverlay.OnCancel -= MBtOnOverlay_OnCancel;
                mBtOnOverlay = null;
            }
        }

        /// <summary>
        /// Refreshes the bar so the left view matches the current connection state before the popup
        /// shows.
        /// </summary>
        public override void ShowBtOffPopup()
        {
            UpdateNavigationBar();
            base.ShowBtOffPopup();
        }

        #endregion

        #region Utility
        protected void UpdateNavigationBar()
        {
            ICasioTheme theme = mHomePageTheme;
            if (App.Model != null)
            {
                // Three layouts: always-connect models show the connection indicator; a strictly
                // connected state shows the battery indicator in place of the exchange button;
                // otherwise the exchange button replaces the battery indicator.
                if (App.Model.IsAlwaysConnectWatchModel(Watch.WatchModel))
                {
                    if (mLeftIndicator == null)
                    {
                        NavigationBar.PopLeftView();
                        mLeftIndicator = new ConnectionIndicatorView() { AutomationId = "ATButton_Exchange" };
                        NavigationBar.PushLeftView(mLeftIndicator);
                        mLeftIndicator.Clicked += MExchangeButton_ClickedAsync;
                    }
                    // True when any connecting watch shares the shown watch's identifier, even if
                    // Watch itself is a registered instance.
                    mLeftIndicator.IsConnected = BLEManager.Instance.ConnectingWatches.Any((e) => e.Identifier == Watch.Identifier);
                }
                else if (App.Model.IsConnectedStrictly)
                {
                    if (mExchangeButton != null)
                    {
                        NavigationBar.PopLeftView();
                        mExchangeButton.Clicked -= MExchangeButton_ClickedAsync;
                        mExchangeButton = null;
                    }

                    if (EnableBatteryIndicator)
                    {
                        if (mBatteryIndicator == null)
                        {
                            mBatteryIndicator = new BatteryIndicatorView(this);
                            NavigationBar.PushLeftView(mBatteryIndicator);
                        }
                        var connectingWatch = App.Model.ConnectingWatch as ConnectingWatch;
                        // The level is read from the app model's connecting watch, not from Watch.
                        mBatteryIndicator.BatteryLevel = connectingWatch.BatteryLevel;
                    }
                }
                else
                {
                    if (EnableBatteryIndicator)
                    {
                        if (mBatteryIndicator != null)
                        {
                            NavigationBar.PopLeftView();
                            // Stops the animation when the indicator is removed from the bar.
                            mBatteryIndicator.StopAnimation();
                            mBatteryIndicator = null;
                        }
                    }

                    if (mExchangeButton == null)
                    {
                        mExchangeButton = new CasioImageButton()
                        {
                            AutomationId = "ATButton_Exchange",
                            Margin = new Thickness(9, 0, 0, 0),
                            Source = theme.GetImageString(AppTheme.IMAGE_BARBUTTON_EXCHANGE),
                        };
                        mExchangeButton.Clicked += MExchangeButton_ClickedAsync;
                        NavigationBar.PushLeftView(mExchangeButton);
                    }
                }

                SettingsNavigationEnabled = true;

                CasioNavigationBarButton button = NavigationBar.RightButton;
                // In demo mode the settings button is disabled, and so is the connection indicator
                // for always-connect models.
                button.IsEnabled = (Library.Instance.RunningMode != RunningMode.DEMO_MODE);
                if (App.Model.IsAlwaysConnectWatchModel(Watch.WatchModel))      // レイアウトが違うため、有無を個別に判定
                {
                    // Non-null here, because the first branch above creates it for the same
                    // condition.
                    mLeftIndicator.IsEnabled = (Library.Instance.RunningMode != RunningMode.DEMO_MODE);
                }
            }
        }
        #endregion

        #region IWatchProvider

        public IWatch GetWatch()
        {
            return Watch;
        }

        /// <summary>
        /// Takes the city time info from either watch type. It returns null for any other type and
        /// when Watch is null.
        /// </summary>
        public CityTimeInfo HTCityTimeInfo()
        {
            IWatch watch = GetWatch();
            if (watch is ConnectingWatch)
            {
                return (watch as ConnectingWatch).HTCityTimeInfo;
            }
            else if (watch is RegisteredWatch)
            {
                return (watch as RegisteredWatch).HTCityTimeInfo;
            }

            return null;
        }

        #endregion
    }
}
