/*
 * Builds and runs the model selection screen: a scrolling list with a header image, a prompt, six
 * model rows and a last row for other models. Tapping a model row switches the app theme to that
 * model and pushes the Bluetooth-on guidance page, while the last row calls OpenCasioWatchApp
 * instead. While the page is visible it listens for Bluetooth manager state changes, and if a home
 * page exists it turns reconnection off and runs a ten-minute timer that returns to the home page.
 * mIsFirstTime and mIsShowBtOffOverlay are set on disappearing and read on the next appearance to
 * decide whether the Bluetooth-off warning is shown. Back navigation stops the timer, then
 * rebuilds the page stack under this page based on the registered watch list.
 */
using AdobeAnalytics;
using CASIO_Lib;
using CASIO_UI_Kit;
using System;
using System.Linq;
using Xamarin.Forms;

namespace EDIFICE
{
    class ModelSelectPage : GshockAppPage
    {
        /// <summary>
        /// aBackButtonVisible is stored once and read on every appearance; the content tree is
        /// built here a single time, not on each appearance.
        /// </summary>
        public ModelSelectPage(bool aBackButtonVisible = false)
        {
            mBackButtonVisible = aBackButtonVisible;

            ExpandContentToNavigationBar = true;
            SettingsNavigationEnabled = true;

            Content = InitContent();
        }

        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            NavigationBar.SeparatorColor = Color.Transparent;
            // The left navigation image is cleared on every appearance when the back button is
            // hidden, not only the first time.
            if (!mBackButtonVisible)
            {
                NavigationBar.LeftImage = null;
            }

            // Mfe Monitor 初回繋ぎ時にBluetoothがOffなら警告ポップアップ表示する.
            // 「他者がマスターとして接続しているので継続できない」ポップアップから戻ってきた時は、BluetoothはOnのままなので、警告ポップアップは表示しない.
            if (mIsShowBtOffOverlay && mIsFirstTime)
            {
                // Clearing the flag before the popup call means later appearances skip the warning
                // until OnDisappearingStarted sets mIsFirstTime back to true.
                mIsFirstTime = false;
                App.Model.ShowBluetoothOffPopupIfNeed();
            }

            // Reconnection is disabled and the wait timer started only when the model reports an
            // existing home page; repeated appearances do not stack timers because
            // StartConnectionWaitTimer ignores the call while one exists.
            if (App.Model.ExistsHomePage())
            {
                StartConnectionWaitTimer();
                App.Model.SetReconnectionEnabled(false);
            }
        }

        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();

            Navigation.IsUserInteractionEnable = true;

            // Paired with the removal in OnDisappearingStarted; each appearance adds the handler
            // once, so without that removal a second appearance would subscribe twice and the
            // reboot popup would be requested twice per state change.
            mBLEManager.OnBLEManagerStateUpdated += OnBLEManagerStateUpdated;

            // Analytics
            AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance;
            analytics.TrackState(AdobeTrackState.STATE_WATCHSELECTMODEL_TODO, null);

            App.Model.SetWatchSettingMode();
        }

        protected override void OnDisappearingStarted()
        {
            // Records whether the Bluetooth-off popup is showing when the page starts to
            // disappear, and re-arms mIsFirstTime, so the next appearance shows the warning only
            // if it was showing now.
            mIsShowBtOffOverlay = IsBtOffPopup();
            mIsFirstTime = true;
            mBLEManager.OnBLEManagerStateUpdated -= OnBLEManagerStateUpdated;

            base.OnDisappearingStarted();

            // Analytics
            AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance;
            analytics.ActionApplicationAuthority(ApplicationAuthority.AUTHORITY_OFF);
        }

        private void OnBLEManagerStateUpdated(object sender, CASIO_Lib.Native.BLEManagerStateUpdateEventArgs e)
        {
            App.Model.ShowBluetoothRebootPopupIfNeed();
        }

        public override bool VerifyLayoutCompletion()
        {
            return VerifyStackLayoutCompletion();
        }

        /// <summary>
        /// Returns true only when it has popped to a root ModelSelectPage itself; otherwise it may
        /// replace the home page below and then falls through to the base handler.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            bool result = false;

            // The timer is stopped first, before any branch, so it cannot fire during or after
            // leaving this page.
            StopConnectionWaitTimer();

            if (Navigation.CountPages > 1)
            {
                // CountPages - 2 is the page directly beneath this one; with three pages (indexes
                // 0 to 2) it reads index 1.
                CasioContentPage page = Navigation.PageAt(Navigation.CountPages - 2);

                if (page is HomePage)
                {
                    System.Collections.Generic.List<RegisteredWatch> watches = BLEManager.Instance.RegisteredWatches;
                    if (watches.Count > 0)
                    {
                        HomePage homePage = page as HomePage;
                        string watchId = homePage.Watch.Identifier;

                        // Finds registered watches whose Identifier equals the home page's watch;
                        // an empty result means that watch is no longer registered.
                        var registeredWatch = from w in watches where w.Identifier == watchId select w;
                        if (registeredWatch.Count() <= 0)
                        {
                            // The stale home page is swapped in place at the same index for one
                            // built for the last connected watch, and result stays false so the
                            // base handler still pops this page back onto it.
                            uint index = (uint)Navigation.PageIndex(homePage);
                            Navigation.RemovePage(index);
                            Navigation.InsertPage(HomePage.Create(mBLEManager.LastConnectedWatch, false), index, AppModel.CreateHomeBackgroundView());
                        }
                    }
                    else
                    {
                        CasioContentPage pageBase;
                        // With no registered watches left, the stack is unwound to a
                        // ModelSelectPage at index 0, reusing one already there or inserting a new
                        // one, and true is returned so the base handler does not pop again.
                        if (Navigation.PageAt(0) is ModelSelectPage)
                        {
                            pageBase = Navigation.PageAt(0);
                        }
                        else
                        {
                            pageBase = new ModelSelectPage();
                            Navigation.InsertPage(pageBase, 0, null);
                        }
                        Navigation.PopTo(pageBase, true);
                        result = true;
                    }
                }
                else
                {
                    Exception exception = new Exception( "origin: " + page.GetType().Name );
                }
            }

            if (!result)
            {
                result = base.OnBackButtonPressed();
            }

            return result;
        }

        /// <summary>
        /// Top margin for the header image: 28 on iOS, 8 on every other platform.
        /// </summary>
        double MarginForPlatform()
        {
            double result;
            if (Device.RuntimePlatform == Device.iOS)
            {
                result = 28;
            }
            else
            {
                result = 8;
            }
            return result;
        }

        private ScrollView InitContent()
        {
            CasioTheme theme = App.Model.AppTheme();

            CasioImage image1 = new CasioImage
            {
                Margin = new Thickness(0, MarginForPlatform(), 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                Source = "cmn_figure_selectwatch"
            };

            CasioLabel messageLabel = new CasioLabel
            {
                AutomationId = "ATLabel_SubText",
                Text = Resx.AppResources.please_select_the_model,
                Style = SettingsStyle.SettingGroupTitleStyle(),
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(15, 0, 15, 8)
            };

            // Rows appear in the layout below in the same order as they are created here.
            CasioSettingLineButton gshockButton = CreateModelLineButton(WatchConstants.WatchModel.GA110);
            CasioSettingLineButton baby_gButton = CreateModelLineButton(WatchConstants.WatchModel.GBA400);
			CasioSettingLineButton edificeButton = CreateModelLineButton(WatchConstants.WatchModel.ECB10);
            CasioSettingLineButton crossbandButton = CreateModelLineButton(WatchConstants.WatchModel.ECW20);
            CasioSettingLineButton pro_trekButton = CreateModelLineButton(WatchConstants.WatchModel.PROTREK01);
            CasioSettingLineButton protrek_leagueButton = CreateModelLineButton(WatchConstants.WatchModel.PROTREKRCS10A);
            CasioSettingLineButton two_piecesButton = CreateAnotherEDIFICEModelLineButton();

            // Rows are divided by separators with the line separator style, while the first and
            // last separators keep the default style.
            StackLayout layout = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                image1,

                new BoxView() { HeightRequest = 5 },

                messageLabel,

                new CasioSeparator(),
                gshockButton,
                new CasioSeparator(){ Style = SettingsStyle.SettingLineSeparatorStyle() },
                baby_gButton,
                new CasioSeparator(){ Style = SettingsStyle.SettingLineSeparatorStyle() },
                edificeButton,
                new CasioSeparator(){ Style = SettingsStyle.SettingLineSeparatorStyle() },
                crossbandButton,
                new CasioSeparator(){ Style = SettingsStyle.SettingLineSeparatorStyle() },
                pro_trekButton,
                new CasioSeparator(){ Style = SettingsStyle.SettingLineSeparatorStyle() },
                protrek_leagueButton,
                new CasioSeparator(){ Style = SettingsStyle.SettingLineSeparatorStyle() },
                two_piecesButton,

                new CasioSeparator()
                }

            };

            // The list is wrapped in a ScrollView so it can scroll when it is taller than the
            // visible area.
            return new ScrollView()
            {
                Content = layout
            };
        }

        /// <summary>
        /// Builds one row with a model image, the short model name and an indicator; the
        /// AutomationIds are "ATLabel_" and "ATButton_" followed by that short name, and the click
        /// handler captures aWatchModel for the guidance page.
        /// </summary>
        private CasioSettingLineButton CreateModelLineButton(WatchConstants.WatchModel aWatchModel)
        {
            var shortModelName = WatchUtils.GetShortModelName(aWatchModel);

            var layoutCell = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Children =
                    {
                        new CasioImage()
                        {
                            Style = SettingsStyle.SettingCellImageStyle(),
                            Source = ImageOfWatchModel(aWatchModel)
                        },
                        new CasioLabel
                        {
                            AutomationId = "ATLabel_" + shortModelName,
                            Text = shortModelName,
                            Style = SettingsStyle.SettingCellNameStyle(),
                            Margin = new Thickness(5,0,0,0),
                            HeightRequest = 15
                        },
                        new CasioImage
                        {
                            Style = SettingsStyle.SettingCellIndicatorStyle(App.Model.AppTheme()),
                        }
                    }
            };
            // Flags All with bounds (0, 0, 1, 1) size the row proportionally to fill the whole
            // button when the button arranges its children as an AbsoluteLayout.
            AbsoluteLayout.SetLayoutFlags(layoutCell, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(layoutCell, new Rectangle(0, 0, 1, 1));

            var cell = new CasioSettingLineButton()
            {
                AutomationId = "ATButton_" + shortModelName,
                Style = SettingsStyle.SettingCellSingleStyle()
            };

            cell.Children.Add(layoutCell);

            cell.Clicked += (s, a) =>
            {
                ShowBtOnGuidancePage(aWatchModel);
            };

            return cell;
        }

        /// <summary>
        /// Lays out its children by absolute bounds: the image at the left and the indicator at the
        /// right, both centred vertically, the caption at the top and the message at the bottom,
        /// with both labels starting at x = 45.
        /// </summary>
        private CasioSettingLineButton CreateAnotherEDIFICEModelLineButton()
        {
            CasioTheme theme = App.Model.AppTheme();

            CasioImage image1 = new CasioImage
            {
                Style = SettingsStyle.SettingCellImageStyle(),
                Source = theme.GetImageString(AppTheme.IMAGE_ANOTHER_EDIFICE_MODEL),
                Margin = new Thickness(3, 0, 10, 0),
            };
            AbsoluteLayout.SetLayoutFlags(image1, AbsoluteLayoutFlags.YProportional);
            AbsoluteLayout.SetLayoutBounds(image1, new Rectangle(0, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            CasioImage imageIndicator = new CasioImage
            {
                Style = SettingsStyle.SettingCellIndicatorStyle(App.Model.AppTheme()),
            };
            AbsoluteLayout.SetLayoutFlags(imageIndicator, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(imageIndicator, new Rectangle(1, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            const double IMAGE_WIDTH = 45;
            const double TEXT_MARGIN = 20;
            const double MARGIN = 15;

            // The label width is the content width minus 95 (45 + 20 + 15 + 15); for example, a
            // 375-wide content area gives 280.
            double labelWidth = App.Model.Navigation.ContentsArea.Width - (IMAGE_WIDTH + TEXT_MARGIN + MARGIN + MARGIN);

            var labelCaption = new CasioLabel
            {
                Text = Resx.AppResources.for_customers_with_edifice,
                Style = SettingsStyle.SettingCellNameStyle(),
                TextColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
                FontSize = 13,
                LineSpacingExtra = 3,
                Margin = new Thickness(0, 15, 0, 0),
            };

            AbsoluteLayout.SetLayoutFlags(labelCaption, AbsoluteLayoutFlags.None);
            // Flags None make x = 45 and the computed width absolute values, so the caption starts
            // just right of the image column.
            AbsoluteLayout.SetLayoutBounds(labelCaption, new Rectangle(IMAGE_WIDTH, 0, labelWidth, AbsoluteLayout.AutoSize));

            var labelMessage = new CasioLabel
            {
                Text = Resx.AppResources.edifice_models_cwp,
                Style = SettingsStyle.SettingCellNameStyle(),
                TextColor = theme.GetTextColor(AppTheme.COLOR_CELL_SUBTEXT),
                FontSize = 11,
                LineSpacingExtra = 3,
                Margin = new Thickness(0, 0, 0, 15),
            };

            AbsoluteLayout.SetLayoutFlags(labelMessage, AbsoluteLayoutFlags.YProportional);
            // YProportional with y = 1 pins the message to the bottom of the cell, while its x and
            // width stay absolute like the caption's.
            AbsoluteLayout.SetLayoutBounds(labelMessage, new Rectangle(IMAGE_WIDTH, 1, labelWidth, AbsoluteLayout.AutoSize));


            IDependencyUtils utils =  DependencyService.Get<IDependencyUtils>();
            // The caption is measured at the same width it is given, so a caption that wraps onto
            // more lines yields a taller cell.
            double labelHeight = utils.GetHeight2(labelCaption, labelWidth);



            var cell = new CasioSettingLineButton()
            {
                AutomationId = "ATButton_ForCustomersWithEdifice",
                Style = SettingsStyle.SettingCellSingleStyle()
                , HeightRequest = 15 + labelHeight + 10 + 11 + 3 + 11 + 15 // 「CASIO WATCH+ Models」リンクの分、高さを拡げるよう対応.
            };

            cell.Children.Add(image1);
            cell.Children.Add(labelCaption);
            cell.Children.Add(labelMessage);
            cell.Children.Add(imageIndicator);

            cell.Clicked += (s, a) =>
            {
                OpenCasioWatchApp();
            };

            return cell;
        }

        private void ShowBtOnGuidancePage(WatchConstants.WatchModel aWatchModel)
        {
            // The theme is changed before the guidance page is created, so the page is constructed
            // after the switch.
            App.Model.ChangeTheme(aWatchModel);

            var page = BtOnGuidancePage.Create(aWatchModel, null);
            Navigation.Push(page, AppModel.CreateBackgroundView(false));
        }

        #region[Timer]
        /// <summary>
        /// The value is in milliseconds and is passed straight to StoppableTimer.
        /// </summary>
        const int CONNECTION_WAIT_TIMER = 600000; // 600000msec(=600sec=10min)で無限ループを強制タイムアウトさせる.

        /// <summary>
        /// A timer is created only when none exists.
        /// </summary>
        private void StartConnectionWaitTimer()
        {
            if (mConnectionWaitTimer == null)
            {
                mConnectionWaitTimer = new AppModel.StoppableTimer(CONNECTION_WAIT_TIMER);
                mConnectionWaitTimer.Handler += ConnectionWaitTimeoutEventHandler;
                mConnectionWaitTimer.Start();
            }
        }

        /// <summary>
        /// The handler is detached before stopping, and the field is cleared so a later
        /// StartConnectionWaitTimer creates a new timer; the method does nothing when no timer
        /// exists.
        /// </summary>
        private void StopConnectionWaitTimer()
        {
            if (mConnectionWaitTimer != null)
            {
                mConnectionWaitTimer.Handler -= ConnectionWaitTimeoutEventHandler;
                mConnectionWaitTimer.Stop();
                mConnectionWaitTimer = null;
            }
        }

        /// <summary>
        /// The timer is cleared before navigating, so returning to the home page leaves no timer
        /// behind.
        /// </summary>
        private void ConnectionWaitTimeoutEventHandler(AppModel.StoppableTimer sender)
        {
            StopConnectionWaitTimer();
            App.Model.BackToHomePage(null, null, false);
        }
        #endregion

        #region[Fields]
        private readonly BLEManager mBLEManager = BLEManager.Instance;

        private readonly bool mBackButtonVisible;

        /// <summary>
        /// Starts true so the first eligible appearance can show the warning; it is reset to true
        /// on each disappearance.
        /// </summary>
        private bool mIsFirstTime = true;

        /// <summary>
        /// Starts false, so the first appearance never shows the Bluetooth-off warning; it is set
        /// only in OnDisappearingStarted.
        /// </summary>
        private bool mIsShowBtOffOverlay;

        private AppModel.StoppableTimer mConnectionWaitTimer = null;
        #endregion

        protected override string ScreenNameForAnalytics
        {
            get
            {
                return Resx.ScreenNameResources.sr_brand_model_select;
            }
        }
    }
}
