/*
 * Base page for the model-specific screens shown while no watch is connected, guiding the user to
 * pair a watch over Bluetooth. Each subclass picks the model, texts and fonts through the virtual
 * properties, and Create maps a model to its subclass. OnAppearingStarted applies the model theme,
 * builds the layout and a clock updater. OnAppearingFinished then adds the balloon animation,
 * subscribes to BLEManager events and starts a scan. A discovered watch that is not yet registered
 * raises a popup whose OK button connects it. The disappearing handlers undo these steps in
 * reverse, and Content is rebuilt on every appearance.
 */
using System;
using System.Diagnostics;
using Xamarin.Forms;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using AdobeAnalytics;
using System.Collections.Generic;
using CASIO_Lib.Native;
using Xamarin.Essentials;

namespace EDIFICE
{
    /// <summary>
    /// Subclasses override the virtual properties below; the defaults give an empty title and
    /// message and a null alternative message.
    /// </summary>
    abstract class BtOnGuidancePage : GshockAppPage, IWatchProvider
    {
        protected virtual WatchConstants.WatchModel WatchModel { get { return default(WatchConstants.WatchModel); } }
        protected virtual WatchView.WatchMode WatchMode => WatchView.WatchMode.BtOnGuidance;
        protected virtual string GuideTitle => string.Empty;
        protected virtual CasioLabel.CasioLabelFontFamily GuideTitleNonJapaneseFontFamily => default(CasioLabel.CasioLabelFontFamily);
        protected virtual string GuideMessage => string.Empty;
        protected virtual CasioLabel.CasioLabelFontFamily GuideMessageNonJapaneseFontFamily => default(CasioLabel.CasioLabelFontFamily);
        protected virtual string AlternativeMessage => null;

        protected AbsoluteLayout mRootLayout;
        protected WatchView mWatchView;
        protected CasioLabel mWatchNameLabel;
        protected AnimConnectGuideView mAnimConnectGuideView;
        protected CasioBalloonView mBalloonView;

        private readonly int CONNECTION_WAIT_TIMER = 10*60*1000; // 10 minutes (not used)
        private readonly BLEManager mBLEManager = BLEManager.Instance;
        /// <summary>
        /// Snapshot of the BLE connection state, refreshed from the manager each time the page
        /// starts appearing.
        /// </summary>
        private ConnectionState mConnectionState = ConnectionState.DISCONNECTED;
        /// <summary>
        /// Watch currently offered in the detect popup, or null. OnWatchDiscovered compares against
        /// it so repeated scan results for the same watch do not reopen the popup.
        /// </summary>
        private IWatch mDetectWatch = null;
        private DetectWatchPopup mDetectWatchPopup = null;

        private const double mSizeRatio = 1.0;
        protected double mWatchTop;

        public CasioClockUpdater ClockUpdater { get; private set; }

        private CasioLabel mGuideLabel;
        private CasioImage mIndicator;
        protected CasioCompoundControl mGuideButton;

        protected IWatch mWatch;


        protected BtOnGuidancePage(IWatch watch = null)
        {
            var theme = App.Model.AppTheme();

            mWatch = watch;

            ExpandContentToNavigationBar = true;
            SettingsNavigationEnabled = true;

            //update nav - remove blue line
            NavigationBar.SeparatorColor = Color.Transparent;
            // Paired with the unsubscribe in OnBackButtonPressed, so the handler is detached once
            // the page is popped.
            NavigationBar.LeftButtonTapped += NavigationBar_LeftButtonTapped;
        }

        //Factory method
        public static BtOnGuidancePage Create(WatchConstants.WatchModel aWatchModel, IWatch aWatch = null)
        {
            // Unknown models fall back to the QXMD1 page, so Create never returns null.
            switch (aWatchModel)
            {
                case WatchConstants.WatchModel.QXMD1: return new BtOnGuidancePageQXMD1(aWatch);
                case WatchConstants.WatchModel.QXN900: return new BtOnGuidancePageQXN900(aWatch);
                case WatchConstants.WatchModel.QXMD5: return new BtOnGuidancePageQXMD5(aWatch);
                case WatchConstants.WatchModel.QXR500: return new BtOnGuidancePageQXR500(aWatch);
                case WatchConstants.WatchModel.QXR550: return new BtOnGuidancePageQXR550(aWatch);
                case WatchConstants.WatchModel.QXR510: return new BtOnGuidancePageQXR510(aWatch);
                default: return new BtOnGuidancePageQXMD1(aWatch);
            }
        }

        private void NavigationBar_LeftButtonTapped(object sender, System.EventArgs e)
        {
            OnBackButtonPressed();
        }

        //HW back button tapped
        protected override bool OnBackButtonPressed()
        {
            //unsubscribe event
            NavigationBar.LeftButtonTapped -= NavigationBar_LeftButtonTapped;

            // Returning true tells Xamarin.Forms the back press was handled, so only this Pop
            // runs.
            Navigation.Pop();
            return true;
        }

        //-----------------------------------------------------------
        // Layout
        //-----------------------------------------------------------
        protected virtual Layout InitContentLayout()
        {
            var theme = App.Model.AppTheme();
            double width = App.Model.Navigation.ContentsArea.Width;
            double lineSpacing = 3;
            double topMargin = CasioViewConstants.STATUS_BAR_HEIGHT + 50;
            double sideMargin = 20;

            mRootLayout = new AbsoluteLayout
            {
                WidthRequest = App.Model.Navigation.ContentsArea.Width,
                HeightRequest = App.Model.Navigation.ContentsArea.Height
            };

            // watch view
            mWatchView = WatchView.Create(WatchModel, WatchMode);
            double watchWidth = mWatchView.BODY_WIDTH * mSizeRatio;
            double watchHeight = mWatchView.BODY_HEIGHT * mSizeRatio;
            double h = App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT;
            // Centers the watch body at 39% of the height below the status bar. For example, a
            // height of 700, a status bar of 20 and a body height of 300 give h = 680 and a top of
            // 20 + 265.2 - 150 = 135.2. mSizeRatio is 1.0, so the scaling has no effect.
            mWatchTop = (CasioViewConstants.STATUS_BAR_HEIGHT + h * 0.39 - mWatchView.BODY_HEIGHT / 2) * mSizeRatio;
            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(mWatchView, new Rectangle((width - watchWidth) / 2, mWatchTop, watchWidth, watchHeight));
            mRootLayout.Children.Add(mWatchView);

            //title label
            mWatchNameLabel = new CasioLabel
            {
                AutomationId = $"ATLabel_ModelName",
                Margin = new Thickness(sideMargin, topMargin, sideMargin, 0),
                Text = WatchUtils.GetShortModelName(WatchModel),
                TextColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
                FontSize = 15,
                LineSpacingExtra = lineSpacing
            };
            AbsoluteLayout.SetLayoutFlags(mWatchNameLabel, AbsoluteLayoutFlags.PositionProportional);
            // X is proportional, so 0.5 centers the label horizontally. Y 0 pins it to the top,
            // and the top margin pushes it below the status bar.
            AbsoluteLayout.SetLayoutBounds(mWatchNameLabel, new Rectangle(0.5F, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            mRootLayout.Children.Add(mWatchNameLabel);

            //guide button
            mGuideButton = new CasioCompoundControl
            {
                AutomationId = $"ATButton_Guide",
                BackgroundColor = Color.Transparent, //for tap to work
                Padding = new Thickness(5, 5)
            };
            // The connect animation is aborted and dropped before the guide is pushed. Because the
            // field is null afterwards, the ?. calls in OnDisappearingStarted tolerate the missing
            // view.
            mGuideButton.Clicked += (sender, e) => {
                //stop Balloon view animation before opening the guide page
                mAnimConnectGuideView?.AbortAnimation();
                mAnimConnectGuideView = null;

                var adobe = AdobeMobileAnalytics.Instance;
                adobe.ActionShowGuide();

                var page = GuideCategoryPage.Create(WatchModel, GuideCategoryPage.ShowType.ModalSlideUp);
                Navigation.Push(page, AppModel.CreateBackgroundView(true), true, SlideUpAnimation);
            };

            mGuideLabel = new CasioLabel
            {
                AutomationId = $"ATLabel_Guide",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = AppResources.view_guide,
                FontSize = 13,
                TextColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT)
            };
            mGuideButton.Children.Add(mGuideLabel);

            mIndicator = new CasioImage
            {
                Source = theme.GetImageString(AppTheme.IMAGE_SETTING_INDICATOR_WHITE),
                WidthRequest = 10,
                HeightRequest = 15
            };
            mGuideButton.Children.Add(mIndicator);

            double guideY;
            // When the screen type is ScreenType16_9, the button sits 40 above the tab bar;
            // otherwise it sits 10 above. The extra 13 keeps room for the label height.
            bool is18_9 = App.ScreenType == App.AppScreenType.ScreenType16_9;
            if (is18_9)
            {
                guideY = App.Model.Navigation.ContentsArea.Height - CardNavigationControl.TAB_HEIGHT - 40 - 13;
            }
            else
            {
                guideY = App.Model.Navigation.ContentsArea.Height - CardNavigationControl.TAB_HEIGHT - 10 - 13;
            }

            // The label is measured so the button can be sized to its text. For example, a text
            // width of 80 gives a button width of 5 + 80 + 10 + 10 + 5 = 110.
            double textWidth = DependencyService.Get<IDependencyUtils>().GetMeasureText(mGuideLabel);
            //10:horizontalSpace 10:indicatorWidth 5:space
            double buttonWidth = 5 + textWidth + 10 + 10 + 5;

            AbsoluteLayout.SetLayoutFlags(mGuideLabel, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(mGuideLabel, new Rectangle(
                0,
                0.5,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize));

            AbsoluteLayout.SetLayoutFlags(mIndicator, AbsoluteLayoutFlags.YProportional);
            // The indicator sits 10 to the right of the text, so with a text width of 80 it spans
            // x 90 to 100. Its Y is proportional, so 0.5 centers it vertically in the button.
            AbsoluteLayout.SetLayoutBounds(mIndicator, new Rectangle(
                textWidth + 10,
                0.5,
                10,
                15));

            // No layout flags are set on the button, so these bounds are absolute. The button is
            // centered horizontally at guideY with a fixed height of 25.
            AbsoluteLayout.SetLayoutBounds(mGuideButton, new Rectangle(
                (App.Model.Navigation.ContentsArea.Width - buttonWidth) / 2,
                guideY,
                buttonWidth,
                25));
            mRootLayout.Children.Add(mGuideButton);

            return mRootLayout;
        }


        protected virtual void InitAnimation()
        {
            mBalloonView = new CasioBalloonView
            {
                AutomationId = $"ATBalloonView_Guide",
                Title = GuideTitle,
                TitleNonJapaneseFontFamily = GuideTitleNonJapaneseFontFamily,
                Message = GuideMessage,
                MessageNonJapaneseFontFamily = GuideMessageNonJapaneseFontFamily,
                AlternativeMessage = AlternativeMessage
            };
            // UpdateLayout runs before positioning so the auto-sized bounds use the final title
            // and message.
            mBalloonView.UpdateLayout();
            // The balloon's top edge is 133 below the watch body's center. Its X is proportional,
            // so 0.5 centers it horizontally, while y stays absolute.
            double y = mWatchTop + mWatchView.BODY_HEIGHT / 2 + 133;
            AbsoluteLayout.SetLayoutFlags(mBalloonView, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(mBalloonView, new Rectangle(0.5, y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            mRootLayout.Children.Add(mBalloonView);

            //trigger animation
            mAnimConnectGuideView = AnimConnectGuideView.Create(WatchModel);
            // Aligns the animation view's right edge with the watch body's right edge, and its
            // bottom with the balloon's top. StartAnimation receives the balloon so the two can
            // animate together.
            double guideX = App.Model.Navigation.ContentsArea.Width / 2 + mWatchView.BODY_WIDTH / 2 - mAnimConnectGuideView.WidthRequest;
            double guideY = y - mAnimConnectGuideView.HeightRequest;
            AbsoluteLayout.SetLayoutFlags(mAnimConnectGuideView, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(mAnimConnectGuideView, new Rectangle(guideX, guideY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            mRootLayout.Children.Add(mAnimConnectGuideView);
            mAnimConnectGuideView.StartAnimation(mBalloonView);
        }

        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            mConnectionState = mBLEManager.ConnectionState;

            // The theme changes before the layout is built, because InitContentLayout reads its
            // colors and images from App.Model.AppTheme().
            App.Model.ChangeTheme(WatchModel);

            NavigationBar.BackgroundColor = Color.Transparent;
            NavigationBar.SeparatorColor = Color.Transparent;

            // The layout is rebuilt on each appearance, since OnDisappearingFinished sets Content
            // to null.
            Content = InitContentLayout();

            ICasioTimeProvider timeProviderHT = new HTProvider();
            ICasioTimeProvider timeProviderWT = new WTProvider();
            // Home-time and world-time providers feed the watch view's clocks. The updater is
            // created here and disposed in OnDisappearingFinished.
            ClockUpdater = new CasioClockUpdater(timeProviderHT, timeProviderWT);
            ClockUpdater.RegisterWatch(mWatchView);
            ClockUpdater.UpdateClocks();
        }

        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();

            var adobe = AdobeMobileAnalytics.Instance;
            var data = new Dictionary<string, string>();
            // Relies on InitContentLayout having set the label text during OnAppearingStarted.
            data.Add("App_watch_model", mWatchNameLabel.Text);
            adobe.TrackState(AdobeTrackState.HOME_GUIDE, data);

            // Needs mRootLayout, mWatchView and mWatchTop from InitContentLayout, so it must run
            // after OnAppearingStarted.
            InitAnimation();

            // Handlers are attached before the scan request, so that results from this scan reach
            // OnWatchDiscovered.
            mBLEManager.OnBLEManagerStateUpdated += OnBLEManagerStateUpdated;
            mBLEManager.OnWatchDiscovered += OnWatchDiscovered;
            //スキャン開始
            mBLEManager.RequestScanWatches();

            App.Model.ShowBluetoothRebootPopupIfNeed();

            // Clock Update start
            ClockUpdater.Start();

            mBalloonView?.StartAnimationIfNecessary();

            CheckLocationPermission();
        }

        protected override void OnDisappearingStarted()
        {
            // Animation stop
            mAnimConnectGuideView?.AbortAnimation();
            mAnimConnectGuideView = null;

            // Balloon Animation stop
            mBalloonView?.StopAnimation();

            // Clock Update stop
            ClockUpdater.Stop();

            // Detaching here stops discovery results from raising the popup while the page is
            // hidden.
            mBLEManager.OnBLEManagerStateUpdated -= OnBLEManagerStateUpdated;
            mBLEManager.OnWatchDiscovered -= OnWatchDiscovered;

            base.OnDisappearingStarted();
            HideLocationPermission();
        }

        protected override void OnDisappearingFinished()
        {
            base.OnDisappearingFinished();
            // The updater is unregistered and disposed here; the next OnAppearingStarted creates a
            // new one.
            ClockUpdater.UnregisterWatch(mWatchView);
            ClockUpdater.Dispose();
            Content = null;
        }

        private void OnBLEManagerStateUpdated(object sender, BLEManagerStateUpdateEventArgs e)
        {
            App.Model.ShowBluetoothRebootPopupIfNeed();
        }

        private void OnWatchDiscovered(object sender, WatchDiscoveredEventArgs e)
        {
            Log.Debug(string.Empty, "BtOnGuidancePage.OnWatchDiscovered| e.Watches.Count={0}", e.Watches.Count);
            // Suppose the scan reports A (registered) and B (unregistered): the popup opens for B.
            // A later report of [B, C] returns early, because B is still the offered watch. An
            // empty report hides the popup.
            if (e.Watches.Count > 0)
            {
                if (mDetectWatch != null && e.Watches.Find(w => w.Identifier == mDetectWatch.Identifier) != null)
                {
                    return;
                }

                // Only the first unregistered watch is offered; registered watches are skipped.
                foreach (IWatch watch in e.Watches)
                {
                    RegisteredWatch registeredWatch = mBLEManager.GetRegisteredWatch(watch.Identifier);
                    Log.Debug(string.Empty, "BtOnGuidancePage.OnWatchDiscovered| watch.Identifier={0}, registerd={1}", watch.Identifier, registeredWatch != null);
                    if (registeredWatch == null)
                    {
                        ShowDetectWatchPopup(watch);
                        return;
                    }
                }
            }
            else
            {
                HideDetectWatchPopup();
            }
        }

        protected override void OnSettingsNavigationClicked()
        {
            var page = new SettingsPage();
            Navigation.Push(page, true);
        }

        //-----------------------------------------------------------
        // Overlay
        //-----------------------------------------------------------
        public override void HideOverlay()
        {
            HideDetectWatchPopup();
        }

        public void ShowDetectWatchPopup(IWatch watch)
        {
            // Any earlier popup is closed and detached first, so at most one popup and one set of
            // handlers exist at a time.
            HideDetectWatchPopup();

            // The current theme is saved so it can be restored after the popup is built in the
            // QXMD1 theme.
            CasioTheme theme = App.Model.AppTheme();

            //オーバーレイはQXMD1テーマ
            App.Model.ChangeTheme(WatchConstants.WatchModel.QXMD1);

            mDetectWatch = watch;
            mDetectWatchPopup = DetectWatchPopup.Create(watch.WatchModel);
            mDetectWatchPopup.ShowEvent = DetectWatchPopupShowEvent;
            mDetectWatchPopup.HideEvent = DetectWatchPopupHideEvent;
            mDetectWatchPopup.OnOK += DetectWatchPopup_OnOK;
            mDetectWatchPopup.OnCancel += DetectWatchPopup_OnCancel;
            Navigation.ShowOverlay(mDetectWatchPopup);

            //テーマを戻す
            App.Model.ChangeTheme(theme);
        }

        public void DetectWatchPopupShowEvent(object sender, System.EventArgs e)
        {
            mDetectWatchPopup.OnShowOverlay -= DetectWatchPopupShowEvent;
            // Page content is hidden while the overlay shows and is restored in
            // DetectWatchPopupHideEvent or HideDetectWatchPopup.
            IsVisiblePageContent = false;
        }

        public void DetectWatchPopupHideEvent(object sender, System.EventArgs e)
        {
            mDetectWatchPopup.OnHideOverlay -= DetectWatchPopupHideEvent;
            IsVisiblePageContent = true;
            mDetectWatchPopup = null;
        }

        private void DetectWatchPopup_OnOK(object sender, EventArgs e)
        {
            // Both handlers are detached so a second tap cannot trigger another connect.
            // mDetectWatch is kept, so later scans that still report this watch return early.
            mDetectWatchPopup.OnOK -= DetectWatchPopup_OnOK;
            mDetectWatchPopup.OnCancel -= DetectWatchPopup_OnCancel;

            // The chosen watch is stored on the app model before ConnectWatch is called with its
            // identifier.
            App.Model.DetectWatch = mDetectWatch;
            mBLEManager.ConnectWatch(mDetectWatch.Identifier);
        }

        private void DetectWatchPopup_OnCancel(object sender, EventArgs e)
        {
            mDetectWatchPopup.OnOK -= DetectWatchPopup_OnOK;
            mDetectWatchPopup.OnCancel -= DetectWatchPopup_OnCancel;
            // Clearing the offered watch lets the next discovery event offer the same unregistered
            // watch again.
            mDetectWatch = null;
        }

        public void HideDetectWatchPopup()
        {
            // Callable with no popup open. It clears the offered watch, detaches and hides any
            // popup, and makes the navigation bar and page content visible again.
            mDetectWatch = null;

            if (mDetectWatchPopup != null)
            {
                mDetectWatchPopup.OnOK -= DetectWatchPopup_OnOK;
                mDetectWatchPopup.OnCancel -= DetectWatchPopup_OnCancel;
                Navigation.HideOverlay(mDetectWatchPopup);
                mDetectWatchPopup = null;
            }

            NavigationBar.Content.IsVisible = true;

            IsVisiblePageContent = true;
        }

        public override bool VerifyLayoutCompletion()
        {
            return VerifyStackLayoutCompletion();
        }


        public IWatch GetWatch()
        {
            // Prefers the watch being connected, then the last connected one. The result is null
            // when neither exists.
            IWatch watch = BLEManager.Instance.ConnectingWatch;
            if (watch == null)
            {
                watch = BLEManager.Instance.LastConnectedWatch;
            }
            return watch;
        }

        private sealed class HTProvider : ICasioTimeProvider
        {
            public DateTime GetTime()
            {
                CityData cityData = CityData.Instance;
                City htCity = cityData.HTCity;
                // Time of the home-time city held by CityData.
                return htCity.CityTimeInfo.DateTime;
            }
        }

        private sealed class WTProvider : ICasioTimeProvider
        {
            public DateTime GetTime()
            {
                CityData cityData = CityData.Instance;
                // World time comes from the city at index 0 of CityData.
                City wtCity = cityData.GetCity(0);
                return wtCity.CityTimeInfo.DateTime;
            }
        }
    }
}
