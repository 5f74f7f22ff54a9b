/*
 * Runs the stopwatch card on the home page. It builds a graph of the latest stored stopwatch log,
 * buttons that open that log, the log list and the distance settings page, a log-import button and
 * a distance readout, and positions them for either the 4:3 or the other screen layout.
 * UpdateContents reads the stored logs and distance settings for the provider's current watch; it
 * runs whenever the card appears and after each import. The fade paths share mFadingInViews, which
 * PrepareFadeInViews must fill first. mLogImportOverlay, checked under lock(this), also serves as
 * the busy flag: ImportLog does nothing while it is set, and only OnLogImportCompleted clears it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CASIO_Lib;
using CasioEventLogger;
using CASIO_Lib.Native;
using CASIO_UI_Kit;
using Xamarin.Forms;
using AdobeAnalytics;
using Xamarin.Essentials;

namespace EDIFICE
{
    /// <summary>
    /// Card for the stopwatch tab. Every view it creates goes into the inherited Elements list, so
    /// that LayoutContents can later find it with FindElement and set its bounds.
    /// </summary>
    class HomeStopwatchCardQXN900 : CardItem
    {
        /// <summary>
        /// These durations are handed to the base card. PAGE_SHOW_ANIM_DURATION is also divided by
        /// the swipe duration to get the part of the page animation over which content fades in:
        /// 400 / 600 ≈ 0.67.
        /// </summary>
        const uint SWIPE_ANIM_DURATION = 600;
        const uint PAGE_SHOW_ANIM_DURATION = 400;
        const uint PAGE_HIDE_ANIM_DURATION = 300;

        //
        // Owner page
        //

		GshockAppPage mOwner;
        /// <summary>
        /// The card asks this provider again on every use instead of caching the watch.
        /// IsConnected, StopwatchLogs and UpdateContents therefore reflect whichever watch it
        /// returns at that moment.
        /// </summary>
        IWatchProvider mWatchProvider;

        //
        // Controls
        //
        CasioStopwatchGraphView mGraph;
        CasioComboButton mLastDataButton;
        CasioLabel mLastDataLabel;
        CasioComboButton mAllDataButton;
        CasioImageButton mLogImportButton;
        CasioComboButton mSpeedometerButton;
        BoxView mSpeedometerSeparator;
        CasioLabel mSpeedometerLabel;
        CasioGradientView mButtonsBaseView;

        //
        // Import log
        //
        LoadingOverlay mLogImportOverlay;

        //
        // Connection guidance
        //
        ConnectionGuidanceDialog mGuidanceDialog;

        //
        // Watch state
        //
        bool IsConnected
        {
            // True only when the provider returns a ConnectingWatch; a null or any other watch
            // type makes it false. False disables the speedometer button, dims its label to 0.5
            // and makes log import show the guidance dialog instead.
            get { return mWatchProvider.GetWatch() is ConnectingWatch; }
        }

        List<AppSettings.StopwatchLog> StopwatchLogs
        {
            get
            {
                // Stored logs are read again on every access, so each caller sees logs added by an
                // import or by other pages. With -1 the card treats the result as the whole list
                // and takes its last entry as the most recent log.
                AppSettings appSettings = AppSettings.Instance;
                return appSettings.GetStopwatchLog(mWatchProvider.GetWatch().Identifier, -1);
            }
        }

        bool HasLogData
        {
            // Queries the settings afresh, as StopwatchLogs does. It decides whether the last-data
            // controls are visible and whether they join the fade lists.
            get { return StopwatchLogs.Count > 0; }
        }

        //
        // Routines
        //
        public HomeStopwatchCardQXN900(HomePage homePage, IWatchProvider watchProvider)
        {
            // The owner is stored under the base page type; DisposeItem and the last-data handler
            // cast it back to HomePage. The connection-event subscription made below is removed
            // only in DisposeItem.
            mOwner = homePage;
            mWatchProvider = watchProvider;
            TabTitle = Resx.AppResources.stopwatch;

            //
            // Event handler
            //
            homePage.OnConnectionStateChanged += HomePage_OnConnectionStateChanged;

            //
            // Anim durations
            //
            SwipeAnimDuration = SWIPE_ANIM_DURATION;
            // These set the base-class durations; the swipe value is also the denominator in
            // InitTransitionAnimations.
            PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
            PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;

            //
            // Initialize presenting contents
            //
            InitContent();
        }

        /// <summary>
        /// Closes any guidance overlay and detaches from the home page's connection event
        /// subscribed in the constructor, so a disposed card no longer reacts to connection
        /// changes.
        /// </summary>
        protected override void DisposeItem()
        {
            base.DisposeItem();

            CloseDialog();

            HomePage homePage = mOwner as HomePage;
            homePage.OnConnectionStateChanged -= HomePage_OnConnectionStateChanged;
        }

        /// <summary>
        /// Any guidance dialog is closed on both connect and disconnect. On disconnect the fade-in
        /// end state is applied at once: the stopwatch watch menu is restored, queued fade-in views
        /// go to full opacity and the speedometer label takes the opacity IsConnected gives at that
        /// moment.
        /// </summary>
        void HomePage_OnConnectionStateChanged(bool isConnected)
        {
            CloseDialog();

            if (!isConnected)
            {
                OnTransitionAnimationFinished(true);
            }
        }

        void MGuidanceDialog_CloseButtonClicked(ConnectionGuidanceDialog sender)
        {
            CloseDialog();
        }

        /// <summary>
        /// Does nothing when no dialog is tracked. The handler is detached before the dialog is
        /// hidden and the field cleared, so ImportLog can later create a fresh dialog without a
        /// second subscription on the old one.
        /// </summary>
        void CloseDialog()
        {
            if (mGuidanceDialog != null)
            {
                mGuidanceDialog.CloseButtonClicked -= MGuidanceDialog_CloseButtonClicked;
                mOwner.Navigation.HideOverlay(mGuidanceDialog);
                mGuidanceDialog = null;
            }
        }

        /// <summary>
        /// Creates every view once, styles it and wires its click handler. No bounds are set here
        /// (LayoutContents does that), and real data arrives only in UpdateContents.
        /// </summary>
        void InitContent()
        {
            // Buttons base
            mButtonsBaseView = new CasioGradientView();
            mButtonsBaseView.GradientDirection = CasioGradientView.Direction.None;
            mButtonsBaseView.GradientMultiColorMode = true;
            // Four colour stops at 0, 0.34, 0.8 and 1.0 take the base from transparent to a solid
            // fill that holds over the last fifth.
            mButtonsBaseView.GradientColors = new Color[] { Color.Transparent, Color.FromHex("#00303239"), Color.FromHex("#FF303239"), Color.FromHex("#FF303239") };
            mButtonsBaseView.GradientPoints = new double[] { 0.0, 0.34, 0.8, 1.0 };
            // Only this element is flagged IsBehindWatch.
            Elements.Add(new CardItemElement() { View = mButtonsBaseView, IsBehindWatch = true });

            // Graph
            mGraph = new CasioStopwatchGraphView(false);
            mGraph.AutomationId = "ATGraph";
            mGraph.DisplayType = CasioStopwatchGraphView.StopwatchGraphDisplayType.FastestLap;
            // The 190 by 120 size matches the graph rectangles hard-coded in both layout methods,
            // which do not read these requests.
            mGraph.WidthRequest = 190;
            mGraph.HeightRequest = 120;
            {
                // Sets an empty data set (zero target, zero distance, no splits) so the graph has
                // data before UpdateContents runs. UpdateContents builds the same empty set when
                // no log exists.
                CasioStopwatchGraphView.StopwatchGraphData data = new CasioStopwatchGraphView.StopwatchGraphData();
                data.TargetTime = 0;
                data.Distance = 0;
                data.SplitTimeList = new List<long>();

                mGraph.Data = data;
            }
            Elements.Add(new CardItemElement() { View = mGraph });

            // Controls
            Color themeColor = Color.FromHex("#3471ea");
            Color settingsLabelOffColor = Color.FromHex("#5e677a");
            CasioTheme casioTheme = App.Model.AppTheme();

            // Last data
            mLastDataButton = new CasioComboButton(CasioComboButton.ButtonType.SideAlignedIconButton);
            mLastDataButton.Label.AutomationId = "ATButton_LastData";
            mLastDataButton.Label.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
            mLastDataButton.Label.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
            mLastDataButton.Label.Text = Resx.AppResources.last_data;
            mLastDataButton.Label.FontSize = 16;
            mLastDataButton.ActivatedTextColor = themeColor;
            mLastDataButton.InactivatedTextColor = settingsLabelOffColor;
            mLastDataButton.Icon.Source = "cmn_cell_disclosure_indicator";
            // The IsActive state of this button is set later by UpdateContents from HasLogData.
            mLastDataButton.Clicked += MLastDataButton_Clicked;
            Elements.Add(new CardItemElement() { View = mLastDataButton });

            // Shows the DateDescription of the latest log. When no logs exist it stays at opacity
            // 0 together with its button.
            mLastDataLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_LastData",
                DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
                FontSize = 10,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Start
            };
            Elements.Add(new CardItemElement() { View = mLastDataLabel });

            // All data
            mAllDataButton = new CasioComboButton(CasioComboButton.ButtonType.SideAlignedIconButton);
            mAllDataButton.Label.AutomationId = "ATButton_AllData";
            mAllDataButton.Label.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
            mAllDataButton.Label.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
            mAllDataButton.Label.Text = Resx.AppResources.all_data;
            mAllDataButton.Label.FontSize = 16;
            mAllDataButton.ActivatedTextColor = themeColor;
            mAllDataButton.InactivatedTextColor = settingsLabelOffColor;
            mAllDataButton.Icon.Source = "cmn_cell_disclosure_indicator";
            mAllDataButton.Clicked += MAllDataButton_Clicked;
            // Set active here and never changed, so the log list can be opened without logs or a
            // connection, unlike last data and speedometer.
            mAllDataButton.IsActive = true;
            Elements.Add(new CardItemElement() { View = mAllDataButton });

            // Log Import
            mLogImportButton = new CasioImageButton()
            {
                AutomationId = "ATButton_LogImport",
                Source = "qx_md1_btn_logimport"
            };
            // A tap goes to ImportLog, which needs a connected watch and otherwise shows guidance.
            mLogImportButton.Clicked += MLogImportButton_Clicked;
            Elements.Add(new CardItemElement() { View = mLogImportButton });

            // Speedometer
            Color settingsSeparatorColor = Color.FromHex("#3f4450");

            // Uses a smaller font (11) and a mini icon; both layout methods use this font size to
            // size the speedometer block.
            mSpeedometerButton = new CasioComboButton(CasioComboButton.ButtonType.SideAlignedIconButton);
            mSpeedometerButton.Label.AutomationId = "ATButton_Speedometer";
            mSpeedometerButton.Label.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
            mSpeedometerButton.Label.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
            mSpeedometerButton.Label.Text = Resx.AppResources.speedometer;
            mSpeedometerButton.Label.FontSize = 11;
            mSpeedometerButton.ActivatedTextColor = themeColor;
            mSpeedometerButton.InactivatedTextColor = settingsLabelOffColor;
            mSpeedometerButton.Icon.Source = "cmn_cell_disclosure_indicator_mini";
            mSpeedometerButton.Clicked += MSpeedometerButton_Clicked;
            Elements.Add(new CardItemElement() { View = mSpeedometerButton });

            // One-unit-high line between the speedometer button and its value. The layouts widen
            // it 15 past the block so it reaches the right edge.
            mSpeedometerSeparator = new BoxView();
            mSpeedometerSeparator.BackgroundColor = settingsSeparatorColor;
            Elements.Add(new CardItemElement() { View = mSpeedometerSeparator });

            // Shows the stored distance with its unit. Its opacity is always driven apart from the
            // fade lists, because its target is 1.0 when connected and 0.5 otherwise.
            mSpeedometerLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_Speedometer",
                DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                FontSize = 15,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Start
            };
            Elements.Add(new CardItemElement() { View = mSpeedometerLabel });
        }

        /// <summary>
        /// The base layout runs first, then one of two fixed layouts chosen by App.ScreenType. Both
        /// put the watch in the same place and stack the controls in a 111-wide column 15 from the
        /// right edge. They differ in how they anchor that column vertically.
        /// </summary>
        public override void LayoutContents(double parentWidth, double parentHeight)
        {
            base.LayoutContents(parentWidth, parentHeight);

            if (App.ScreenType == App.AppScreenType.ScreenType4_3)
            {
                LayoutContentsImpl_4_3(parentWidth, parentHeight);
            }
            else
            {
                LayoutContentsImpl(parentWidth, parentHeight);
            }
        }

        /// <summary>
        /// Anchors every control to the watch's vertical centre. With the current fonts (16 for
        /// buttons, 10 for the date, 11 and 15 for the speedometer pair), offsets from the centre
        /// are: graph -170 to -50, last data -57, date label -33, all data -5, log import +36 and
        /// the base view +81 to +157.
        /// </summary>
        void LayoutContentsImpl(double parentWidth, double parentHeight)
        {
            //
            // Watch
            //
            double left = parentWidth * 0.15 - CardNavigation.WATCH_WIDTH / 2.0;
            double top = (parentHeight - CardNavigation.WATCH_HEIGHT) / 2.0;
            WatchBounds = new Rectangle(left, top, CardNavigation.WATCH_WIDTH, CardNavigation.WATCH_HEIGHT);

            //
            // All buttons base view
            //
            double watchCenterY = WatchBounds.Center.Y;
            double baseHeight = 76;
            // The base's bottom is fixed at 157 below the watch centre; with height 76 it spans
            // +81 to +157, centre +119.
            Rectangle allButtonsBaseBounds = new Rectangle(parentWidth * 0.34, watchCenterY + 157 - baseHeight, parentWidth * 0.66, baseHeight);
            FindElement(mButtonsBaseView).Bounds = allButtonsBaseBounds;

            // The graph hugs the right edge, with its top 170 above the watch centre.
            Rectangle graphBounds = new Rectangle(parentWidth - 190, watchCenterY - 170, 190, 120);
            FindElement(mGraph).Bounds = graphBounds;

            // Controls
            double buttonsAndLabelRightMargin = 15;
            double buttonMargin = 5;
            // Button height is font size plus padding on both sides: 16 + 2 * 5 = 26.
            double lastDataButtonHeight = mLastDataButton.Label.FontSize + buttonMargin * 2;
            // Backs off from the centre by button padding, button font, an 8 gap, label font and
            // an 18 gap: 5 + 16 + 8 + 10 + 18 = 57.
            double stopwatchControlsTopPos = watchCenterY - (buttonMargin + mLastDataButton.Label.FontSize + 8 + mLastDataLabel.FontSize + 18);

            Rectangle lastDataButtonBounds = new Rectangle(parentWidth - buttonsAndLabelRightMargin - 111, stopwatchControlsTopPos, 111, lastDataButtonHeight);
            FindElement(mLastDataButton).Bounds = lastDataButtonBounds;

            // Subtracting buttonMargin cancels the padding added to the label height. Y = button Y
            // + 5 + 16 + 8 - 5 = button Y + 24, and the height is 10 + 10 = 20.
            Rectangle lastDataLabelBounds = new Rectangle(lastDataButtonBounds.X,
                                                          lastDataButtonBounds.Y + buttonMargin + mLastDataButton.Label.FontSize + 8 - buttonMargin,
                                                          lastDataButtonBounds.Width,
                                                          mLastDataLabel.FontSize + buttonMargin * 2);
            FindElement(mLastDataLabel).Bounds = lastDataLabelBounds;

            // All data starts at label Y + 5 + 10 + 18 - 5 = label Y + 28 and reuses the last-data
            // button's size.
            Rectangle allDataButtonBounds = new Rectangle(lastDataButtonBounds.X,
                                                          lastDataLabelBounds.Y + buttonMargin + mLastDataLabel.FontSize + 18 - buttonMargin,
                                                          lastDataButtonBounds.Width, lastDataButtonBounds.Height);
            FindElement(mAllDataButton).Bounds = allDataButtonBounds;

            // Log import sits at all-data Y + 5 + 16 + 20 = all-data Y + 41, with a fixed 112 by
            // 25.5 image size.
            Rectangle logImportButtonBounds = new Rectangle(lastDataLabelBounds.X,
                                                            allDataButtonBounds.Y + buttonMargin + mAllDataButton.Label.FontSize + 20,
                                                            112, 25.5);
            FindElement(mLogImportButton).Bounds = logImportButtonBounds;

            // Speedmeter
            double separatorHeight = 1;
            // The speedometer block is button font, padding, separator, a 10 gap and label font:
            // 11 + 5 + 1 + 10 + 15 = 42 high.
            double speedmeterHeight = mSpeedometerButton.Label.FontSize + buttonMargin + separatorHeight + 10 + mSpeedometerLabel.FontSize;
            // The block is centred on the base view; with the base centre at +119 it starts at
            // +98. It begins 8 further left than the 111 column and is 8 wider (119).
            Rectangle speedometerControllerBounds = new Rectangle(parentWidth - buttonsAndLabelRightMargin - 111 - 8,
                                                                  allButtonsBaseBounds.Center.Y - speedmeterHeight / 2,
                                                                  119, speedmeterHeight);
            // The button starts 5 above the block to include its top padding and is 11 + 10 = 21
            // high, so its bottom is block Y + 16.
            Rectangle speedometerButtonBounds = new Rectangle(speedometerControllerBounds.X, speedometerControllerBounds.Y - buttonMargin, speedometerControllerBounds.Width, mSpeedometerButton.Label.FontSize + buttonMargin * 2);
            FindElement(mSpeedometerButton).Bounds = speedometerButtonBounds;

            // Separator top = button bottom - 5 + 5 = block Y + 16. Its width of 119 + 15 = 134
            // makes it end at parentWidth - 15 - 111 - 8 + 134 = parentWidth.
            Rectangle speedometerSeparatorBounds = new Rectangle(speedometerControllerBounds.X, speedometerButtonBounds.Bottom - buttonMargin + 5, speedometerControllerBounds.Width + 15, separatorHeight);
            FindElement(mSpeedometerSeparator).Bounds = speedometerSeparatorBounds;

            // The label top is block Y + 17 + 10 - 5 = block Y + 22, and its height of 25 includes
            // padding on both sides.
            Rectangle speedometerLabelBounds = new Rectangle(speedometerControllerBounds.X, speedometerSeparatorBounds.Bottom + 10 - buttonMargin, speedometerControllerBounds.Width, mSpeedometerLabel.FontSize + buttonMargin * 2);
            FindElement(mSpeedometerLabel).Bounds = speedometerLabelBounds;
        }

        /// <summary>
        /// Instead of fixed offsets from the watch centre, this layout sums the heights of the
        /// graph, gaps, controls and the 161-high speedometer base. It centres that total on the
        /// watch, then stacks each control below the previous one, starting with the graph.
        /// </summary>
        void LayoutContentsImpl_4_3(double parentWidth, double parentHeight)
        {
            //
            // Watch (4/3)
            //
            double left = parentWidth * 0.15 - CardNavigation.WATCH_WIDTH / 2.0;
            double top = (parentHeight - CardNavigation.WATCH_HEIGHT) / 2.0;
            WatchBounds = new Rectangle(left, top, CardNavigation.WATCH_WIDTH, CardNavigation.WATCH_HEIGHT);

            //
            // All buttons base view (4/3)
            // 
            double graphHeight = 120;
            double graphMargin = 16;
            double buttonMargin = 8;
            double lastDataLabelHeight = mLastDataLabel.FontSize;
            double lastDataLabelMargin = 15;
            double allDataLabelMargin = 16;
            double logImportMargin = 10;
            double logImportButtonHeight = 25.5;
            double speedometerLabelMargin = 10;
            double speedometerHeight = 161;
            // With the current fonts the sum is 120 + 16 + 8 + 10 + 15 + 16 + 10 + 25.5 + 10 + 161
            // = 391.5, so sectionTop is 195.75 above the watch centre.
            double homePageContentsHeight = graphHeight + graphMargin + buttonMargin + lastDataLabelHeight + lastDataLabelMargin + allDataLabelMargin +
                logImportMargin + logImportButtonHeight + speedometerLabelMargin + speedometerHeight;
            double sectionTop = WatchBounds.Center.Y - homePageContentsHeight / 2;

            Rectangle graphBounds = new Rectangle(parentWidth - 190, sectionTop, 190, graphHeight);
            FindElement(mGraph).Bounds = graphBounds;

            double rightMargin = 15;
            double btnMargin = 5;
            // Sits directly under the graph; its height uses the date label's font: 10 + 2 * 5 =
            // 20.
            Rectangle lastDataButtonBounds = new Rectangle(parentWidth - rightMargin - 111, graphBounds.Bottom, 111, lastDataLabelHeight + btnMargin * 2);
            FindElement(mLastDataButton).Bounds = lastDataButtonBounds;

            // The date label sits at button Y + 5 + 16 + 8 - 5 = button Y + 24.
            Rectangle lastDataLabelBounds = new Rectangle(lastDataButtonBounds.X,
                                                lastDataButtonBounds.Y + btnMargin + mLastDataButton.Label.FontSize + buttonMargin - btnMargin,
                                                lastDataButtonBounds.Width,
                                                mLastDataLabel.FontSize + btnMargin * 2);
            FindElement(mLastDataLabel).Bounds = lastDataLabelBounds;

            // All data sits at label Y + 5 + 10 + 15 - 5 = label Y + 25, with the same 111 by 20
            // size as last data.
            Rectangle allDataButtonBounds = new Rectangle(lastDataButtonBounds.X,
                                                lastDataLabelBounds.Y + btnMargin + mLastDataLabel.FontSize + lastDataLabelMargin - btnMargin,
                                                lastDataButtonBounds.Width, lastDataButtonBounds.Height);
            FindElement(mAllDataButton).Bounds = allDataButtonBounds;

            // Log import sits at all-data Y + 5 + 16 + 10 = all-data Y + 31.
            Rectangle logImportButtonBounds = new Rectangle(lastDataLabelBounds.X, allDataButtonBounds.Y + btnMargin + mAllDataButton.Label.FontSize + logImportMargin, 112, logImportButtonHeight);
            FindElement(mLogImportButton).Bounds = logImportButtonBounds;

            // Unlike the other layout, the base view is placed after the buttons, 10 below log
            // import, and the speedometer block is centred inside its 161 height.
            Rectangle allButtonsBaseBounds = new Rectangle(parentWidth * 0.34, logImportButtonBounds.Bottom + speedometerLabelMargin, parentWidth * 0.66, speedometerHeight);
            FindElement(mButtonsBaseView).Bounds = allButtonsBaseBounds;

            // Speedmeter
            double separatorHeight = 1;
            // Uses the same 42-high block as the other layout, centred in the base: base Y + 80.5
            // - 21 = base Y + 59.5. The button, separator and label below repeat that layout's
            // arithmetic.
            double speedometerContentsHeight = mSpeedometerButton.Label.FontSize + btnMargin + separatorHeight + 10 + mSpeedometerLabel.FontSize;
            Rectangle speedometerControllerBounds = new Rectangle(parentWidth - rightMargin - 111 - 8,
                                                                  allButtonsBaseBounds.Center.Y - speedometerContentsHeight / 2,
                                                                  119, speedometerContentsHeight);
            Rectangle speedometerButtonBounds = new Rectangle(speedometerControllerBounds.X, speedometerControllerBounds.Y - btnMargin, speedometerControllerBounds.Width, mSpeedometerButton.Label.FontSize + btnMargin * 2);
            FindElement(mSpeedometerButton).Bounds = speedometerButtonBounds;

            Rectangle speedometerSeparatorBounds = new Rectangle(speedometerControllerBounds.X, speedometerButtonBounds.Bottom - btnMargin + 5, speedometerControllerBounds.Width + 15, separatorHeight);
            FindElement(mSpeedometerSeparator).Bounds = speedometerSeparatorBounds;

            Rectangle speedometerLabelBounds = new Rectangle(speedometerControllerBounds.X, speedometerSeparatorBounds.Bottom + 10 - btnMargin, speedometerControllerBounds.Width, mSpeedometerLabel.FontSize + btnMargin * 2);
            FindElement(mSpeedometerLabel).Bounds = speedometerLabelBounds;
        }

        /// <summary>
        /// Runs on every appearance. It removes a leftover import overlay, restores the stopwatch
        /// watch menu on page transitions and refreshes the content. It sends the analytics state
        /// at most once per card instance.
        /// </summary>
        public override void OnAppearingStarted(bool isPageTransition = false)
        {
            base.OnAppearingStarted(isPageTransition);

            // The overlay is checked under the same lock as ImportLog and the demo timer.
            // OnDisappearingStarted has already detached the transfer handler, so an import
            // started before leaving is cleaned up here.
            lock (this)
            {
                if (mLogImportOverlay != null)
                {
                    // Finished importing log while in previous page, so close loading overlay
                    OnLogImportCompleted();
                }
            }

            if (isPageTransition)
            {
                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_StopWatchTop);

                // Once the card is initialised (first appearance finished or a connected animation
                // prepared), a page transition skips the fade. The fade list is rebuilt and
                // immediately applied at its end state.
                if (mIsConnectedAnimInitialized)
                {
                    PrepareFadeInViews();
                    OnTransitionAnimationFinished(true);
                }
            }

            // To avoid battery mistake since the data can be changed from the other page
            if (!App.Model.IsConnected)
            {
                CardNavigation.WatchView.AdjustBatteryLevel(WatchConstants.BatteryLevel.Unknown);
            }
            // Refreshes the graph, the last-data controls and the speedometer text from the stored
            // settings.
            UpdateContents();

            //----- Stopwatch mode of adobe analytics (only if the app starts to connect) -----//
            if (mIsFirstTime && App.Model.LastKindOfConnection != CASIO_Lib.Native.KindOfConnection.Demo)
            {
                // Demo connections are skipped. The context (an empty stopwatch mode and the
                // current speedometer text) is attached only before the card is initialised;
                // otherwise the state is tracked with a null context.
                AdobeAnalytics.AdobeMobileAnalytics adobeAnalytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
                Dictionary<string, string> context = null;

                if (!mIsConnectedAnimInitialized)
                {
                    context = new Dictionary<string, string>();
                    context.Add("stopwatch_mode", "");
                    context.Add("speedmeter", mSpeedometerLabel.Text);
                }

                adobeAnalytics.TrackState(AdobeTrackState.StopWatchTop, context);
                // This is the only place the flag is cleared, so the state is tracked at most once
                // for the card's lifetime.
                mIsFirstTime = false;
            }
        }

        /// <summary>
        /// Marks the card initialised. From then on page transitions snap content visible and the
        /// parent's connected animation uses 400 instead of 1200.
        /// </summary>
        public override void OnAppearingFinished()
        {
            base.OnAppearingFinished();
            mIsConnectedAnimInitialized = true;
        }

        /// <summary>
        /// Closes guidance and detaches the transfer-completed handler. An import still in progress
        /// keeps its overlay, and OnAppearingStarted removes it when the card returns.
        /// </summary>
        public override void OnDisappearingStarted(bool isPageTransition = false)
        {
            base.OnDisappearingStarted(isPageTransition);

            CloseDialog();

            CASIO_Lib.WatchDataManager manager = CASIO_Lib.WatchDataManager.Instance;
            manager.OnWatchDataTransmitCompleted -= Manager_OnWatchDataTransmitCompleted;
        }

        /// <summary>
        /// Does nothing when the provider has no watch. Otherwise both branches replace mGraph.Data
        /// with a new object instead of editing the current one.
        /// </summary>
        void UpdateContents()
        {
            CASIO_Lib.IWatch watch = mWatchProvider.GetWatch();
            if (watch != null)
            {
                //
                // Graph and last data button
                //
                mLastDataButton.IsActive = HasLogData;

                if (HasLogData)
                {
                    List<AppSettings.StopwatchLog> logs = StopwatchLogs;
                    // The last element of the stored list is taken as the most recent log.
                    AppSettings.StopwatchLog log = logs[logs.Count - 1];
                    mLastDataLabel.Text = log.DateDescription;
                    mLastDataButton.Opacity = 1.0;
                    mLastDataLabel.Opacity = 1.0;

                    List<TimeSpan> splits = log.SplitTimeList;
                    List<long> split_mills = new List<long>();
                    foreach (var split in splits)
                    {
                        // The graph works in whole milliseconds: each split is floored, so 62.3456
                        // s gives 62345.
                        split_mills.Add((long)Math.Floor(split.TotalMilliseconds));
                    }

                    CasioStopwatchGraphView.StopwatchGraphData data = new CasioStopwatchGraphView.StopwatchGraphData();
                    data.TargetTime = (long)Math.Floor(log.TargetTime.TotalMilliseconds);
                    // The log distance is floored to a whole number for the graph; for example,
                    // 42.195 becomes 42.
                    data.Distance = (long)Math.Floor(log.Distance);
                    data.SplitTimeList = split_mills;

                    mGraph.Data = data;
                }
                else
                {
                    mLastDataButton.Opacity = 0.0;
                    mLastDataLabel.Opacity = 0.0;

                    CasioStopwatchGraphView.StopwatchGraphData data = new CasioStopwatchGraphView.StopwatchGraphData();
                    data.TargetTime = 0;
                    data.Distance = 0;
                    data.SplitTimeList = new List<long>();

                    mGraph.Data = data;
                }

                //
                // Speedmeter
                //
                AppSettings appSettings = AppSettings.Instance;

                // The speedometer can be edited only while connected; otherwise the value is still
                // shown, at half opacity.
                mSpeedometerButton.IsActive = IsConnected;
                mSpeedometerLabel.Opacity = IsConnected ? 1.0 : 0.5;

                // Distance and unit come from the watch's current settings, not from the log, so
                // this readout can differ from the log shown in the graph.
                double distance = appSettings.GetDistance(watch.Identifier);
                string distanceUnit;
                if (appSettings.GetDistanceUnit(watch.Identifier) == AppSettings.DistanceUnit.Km)
                {
                    distanceUnit = Resx.AppResources.km;
                }
                else
                {
                    distanceUnit = Resx.AppResources.mi;
                }
                // Fixed en-US formatting keeps a dot as the decimal separator with three decimals,
                // whatever the device culture; for example, 5 gives 5.000 followed by the unit
                // text.
                mSpeedometerLabel.Text = distance.ToString("0.000", new CultureInfo("en-US")) + distanceUnit;
            }
        }

        //
        // Connected / disconnected animation
        //
        List<Xamarin.Forms.View> mFadingOutViews = new List<Xamarin.Forms.View>();
        /// <summary>
        /// Holds the views whose opacity the appear, connected and completion paths drive together.
        /// PrepareFadeInViews must fill it before any of them, and OnTransitionAnimationFinished
        /// empties it afterwards.
        /// </summary>
        List<Xamarin.Forms.View> mFadingInViews = new List<Xamarin.Forms.View>();
        /// <summary>
        /// mIsConnectedAnimInitialized becomes true after the first appearance finishes or the
        /// first connected animation is prepared. mIsFirstTime gates the analytics state.
        /// </summary>
        bool mIsConnectedAnimInitialized = false, mIsFirstTime = true;

        /// <summary>
        /// Clears and refills the list, so repeated calls never add duplicates. The last-data pair
        /// is included only when logs exist. The speedometer label is never included, because its
        /// final opacity depends on the connection.
        /// </summary>
        void PrepareFadeInViews()
        {
            mFadingInViews.Clear();
            mFadingInViews.Add(mGraph);

            mFadingInViews.Add(mButtonsBaseView);
            if (HasLogData)
            {
                mFadingInViews.Add(mLastDataButton);
                mFadingInViews.Add(mLastDataLabel);
            }
            mFadingInViews.Add(mAllDataButton);
            mFadingInViews.Add(mLogImportButton);
            mFadingInViews.Add(mSpeedometerButton);
            mFadingInViews.Add(mSpeedometerSeparator);
        }

        public override void InitTransitionAnimations(bool willAppear, bool aAnimate)
        {
            base.InitTransitionAnimations(willAppear, aAnimate);

            // Captured once when the animations are built, so a connection change mid-animation
            // does not alter the label's target.
            double settingsLabelOpacity = IsConnected ? 1.0 : 0.5;

            if (willAppear)
            {
                // Page appears

                // 1. Fade in watch menu
                double swipeAnimSecond = SwipeAnimDuration;
                // Prepares the watch view for the stopwatch menu before its fade starts.
                CardNavigation.WatchView.Prepare4Transition(WatchView.WatchMode.CasioMenu_StopWatchTop);
                // Both appear animations run over the first 400 / 600 ≈ 0.67 of the page
                // animation, so content has fully faded in before the swipe ends.
                CardAnimation fadeInWatchMenu = new CardAnimation(0.0, PAGE_SHOW_ANIM_DURATION / swipeAnimSecond, (double o) =>
                {
                    CardNavigation.WatchView.FadeCasioMenuMode(WatchView.WatchMode.CasioMenu_StopWatchTop, o);
                });
                AddPageCardAnimation(fadeInWatchMenu);

                // 2. Animation for contents by future connection
                PrepareFadeInViews();

                CardAnimation connectedAnimation = new CardAnimation(0.0, PAGE_SHOW_ANIM_DURATION / swipeAnimSecond, (double o) =>
                {
                    foreach (Xamarin.Forms.View view in mFadingInViews)
                    {
                        view.Opacity = o;
                    }
                    // The label scales toward its own target; for example, while disconnected it
                    // is 0.5 * 0.5 = 0.25 halfway through.
                    mSpeedometerLabel.Opacity = settingsLabelOpacity * o;
                });
                AddPageCardAnimation(connectedAnimation);
            }
            else
            {
                // Page disappears
                mFadingOutViews.Clear();
                // The fade-out list is built separately from mFadingInViews but follows the same
                // membership and HasLogData rule.
                mFadingOutViews.Add(mGraph);
                mFadingOutViews.Add(mButtonsBaseView);

                if (HasLogData)
                {
                    mFadingOutViews.Add(mLastDataButton);
                    mFadingOutViews.Add(mLastDataLabel);
                }

                mFadingOutViews.Add(mAllDataButton);
                mFadingOutViews.Add(mLogImportButton);

                mFadingOutViews.Add(mSpeedometerButton);
                mFadingOutViews.Add(mSpeedometerSeparator);

                // Spans the whole page animation (0.0 to 1.0) and passes two extra arguments, 1.0
                // and 0.0, that the appear animations do not pass.
                CardAnimation disappear = new CardAnimation(0.0, 1.0, (double o) =>
                {
                    foreach (Xamarin.Forms.View view in mFadingOutViews)
                    {
                        view.Opacity = o;
                    }
                    mSpeedometerLabel.Opacity = settingsLabelOpacity * o;
                }, 1.0, 0.0);
                AddPageCardAnimation(disappear);
            }
        }

        /// <summary>
        /// Only the appear case acts. It sets the final watch menu and opacities exactly, whatever
        /// value the last frame reached, then empties the fade-in list. It is also called directly
        /// on disconnect and on snapped page transitions.
        /// </summary>
        public override void OnTransitionAnimationFinished(bool willAppear)
        {
            base.OnTransitionAnimationFinished(willAppear);

            if (willAppear)
            {
                double settingsLabelOpacity = IsConnected ? 1.0 : 0.5;

                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_StopWatchTop);
                foreach (Xamarin.Forms.View view in mFadingInViews)
                {
                    view.Opacity = 1.0;
                }
                mFadingInViews.Clear();

                mSpeedometerLabel.Opacity = settingsLabelOpacity;
            }
        }

        //
        // Connected animation by parent page
        //
        internal uint ConnectedAnimDuration
        {
            // Returns 1200 until the card is initialised, and 400 afterwards.
            get { return mIsConnectedAnimInitialized ? PAGE_SHOW_ANIM_DURATION : 1200; }
        }

        /// <summary>
        /// Lets the parent add this card's fade to its own Xamarin.Forms Animation. The views are
        /// hidden at once, then faded in over the first ConnectedAnimDuration / duration of the
        /// parent's animation: 1200 / 2400 = 0.5 on the first call and 400 / 2400 ≈ 0.17 later. The
        /// duration is read before the flag is set below, so the first call gets 1200.
        /// </summary>
        internal void PrepareConnectedAnimation(Animation animations, uint duration)
        {
            PrepareFadeInViews();
            foreach (Xamarin.Forms.View view in mFadingInViews)
            {
                view.Opacity = 0.0;
            }
            mSpeedometerLabel.Opacity = 0.0;	// never reach target opacity because of connection

            // Casting to double forces floating-point division; with two uints, 400 / 2400 would
            // give 0.
            animations.Add(0.0, ConnectedAnimDuration / (double)duration, new Animation((double o) =>
            {
                foreach (Xamarin.Forms.View view in mFadingInViews)
                {
                    view.Opacity = o;
                }
                // Unlike the transition animations, the label's target is re-evaluated on every
                // frame.
                double settingsLabelOpacity = IsConnected ? 1.0 : 0.5;
                mSpeedometerLabel.Opacity = settingsLabelOpacity * o;
            }));

            if (!mIsConnectedAnimInitialized)
            {
                mIsConnectedAnimInitialized = true;
            }
        }

        /// <summary>
        /// Applies the end state of the connected animation but, unlike
        /// OnTransitionAnimationFinished, leaves mFadingInViews filled.
        /// </summary>
        internal void OnConnectedAnimationCompleted()
        {
            foreach (Xamarin.Forms.View view in mFadingInViews)
            {
                view.Opacity = 1.0;
            }

            double settingsLabelOpacity = IsConnected ? 1.0 : 0.5;
            mSpeedometerLabel.Opacity = settingsLabelOpacity;
        }

        //
        // Data usage
        //
        private void MLastDataButton_Clicked(object sender, EventArgs e)
        {
            // The action is recorded even when there is no log to open. The page is pushed only
            // when logs exist, with the most recent log.
            AdobeMobileAnalytics adobeAnalytics = AdobeMobileAnalytics.Instance;
            adobeAnalytics.ActionLastData();

            if (HasLogData)
            {
                HomePage owner = mOwner as HomePage;
                List<AppSettings.StopwatchLog> logs = StopwatchLogs;
                AppSettings.StopwatchLog log = logs[logs.Count - 1];
                // Uses the home page's Watch, not the provider used elsewhere in this card.
                StopwatchPage logPage = StopwatchPage.Create(owner.Watch, log);
                mOwner.Navigation.Push(logPage, AppModel.CreateBackgroundView(true));
            }
        }

        private void MAllDataButton_Clicked(object sender, EventArgs e)
        {
            AdobeMobileAnalytics adobeAnalytics = AdobeMobileAnalytics.Instance;
            adobeAnalytics.ActionAllData();

            // Opens the list for the provider's watch whatever the connection or log state. It
            // pushes on the card navigation's owner rather than on mOwner.
            StopwatchLogListPage logListPage = new StopwatchLogListPage(mWatchProvider.GetWatch());
            CardNavigation.Owner.Navigation.Push(logListPage, AppModel.CreateBackgroundView(true));
        }

        private void MSpeedometerButton_Clicked(object sender, EventArgs e)
        {
            AdobeMobileAnalytics adobeAnalytics = AdobeMobileAnalytics.Instance;
            adobeAnalytics.ActionSpeedMeter();

            // Opens the distance settings even when disconnected; UpdateContents only changes the
            // button's IsActive.
            StopwatchDistanceSettingPageQXN900 page = new StopwatchDistanceSettingPageQXN900(mWatchProvider.GetWatch());
            CardNavigation.Owner.Navigation.Push(page, AppModel.CreateBackgroundView(true));
        }

        private void MLogImportButton_Clicked(object sender, EventArgs e)
        {
            AdobeMobileAnalytics adobeAnalytics = AdobeMobileAnalytics.Instance;
            adobeAnalytics.ActionLogImport();

            ImportLog();
        }

        /// <summary>
        /// The whole decision runs under the lock and is skipped while an overlay exists, so
        /// repeated taps during an import start nothing new.
        /// </summary>
        void ImportLog()
        {
            lock (this)
            {
                if (mLogImportOverlay == null)
                {
                    // When connected, the loading overlay is shown, then either a 2000 ms demo
                    // timer or a real transfer starts. The handler is attached before
                    // StartWatchDataTransmit, so a completion raised during or after the call
                    // reaches it.
                    if (IsConnected)
                    {
                        mLogImportOverlay = new LoadingOverlay();
                        mOwner.Navigation.ShowOverlay(mLogImportOverlay);

                        if (App.Model.IsDemoMode)
                        {
                            // Demo
                            Device.StartTimer(TimeSpan.FromMilliseconds(2000), OnWatchDataTransmitCompletedForDemo);
                        }
                        else
                        {
                            // Start
                            ConnectingWatch watch = mWatchProvider.GetWatch() as ConnectingWatch;
                            CASIO_Lib.WatchDataManager manager = CASIO_Lib.WatchDataManager.Instance;
                            manager.OnWatchDataTransmitCompleted += Manager_OnWatchDataTransmitCompleted;
                            manager.StartWatchDataTransmit(watch.Identifier, WatchData.StopWatch, null);
                        }
                    }
                    else
                    {
                        // When not connected, any earlier guidance is closed so only one dialog is
                        // tracked. No overlay is set, so the next tap checks the connection again.
                        CloseDialog();

                        mGuidanceDialog = new ConnectionGuidanceDialogQXN900();
                        mGuidanceDialog.CloseButtonClicked += MGuidanceDialog_CloseButtonClicked;
                        mOwner.Navigation.ShowOverlay(mGuidanceDialog);
                    }
                }
            }
        }

        /// <summary>
        /// Detaches itself first, so each subscription made by ImportLog handles one completion. If
        /// the overlay is already gone the result is dropped. Otherwise every path below sets a
        /// completion message and ends by hiding the overlay.
        /// </summary>
        void Manager_OnWatchDataTransmitCompleted(object sender, CASIO_Lib.Native.OnWatchDataTransmitCompletedEventArgs e)
        {
            CASIO_Lib.WatchDataManager manager = CASIO_Lib.WatchDataManager.Instance;
            manager.OnWatchDataTransmitCompleted -= Manager_OnWatchDataTransmitCompleted;
            lock (this)
            {
                if (mLogImportOverlay == null)
                {
                    return;
                }
            }

            // A failed transfer, invalid data or a record list with no records each get their own
            // message. Otherwise only the first record is merged into the stored logs.
            if (e.Success)
            {
                CASIO_Lib.WatchDataForSplitSingleRecord watchData = new CASIO_Lib.WatchDataForSplitSingleRecord(e.Value);

                if (watchData.ValidData)
                {
                    List<CASIO_Lib.WatchDataForSplit.Record> records = watchData.RecordList;

                    if (records.Count > 0)
                    {
                        //
                        // Create stopwatch log
                        //
                        CASIO_Lib.WatchDataForSplit.Record splitRecord = records[0];
                        string deviceIdentifier = mWatchProvider.GetWatch().Identifier;
                        AppSettings appSettings = AppSettings.Instance;

                        // Adds up all lap times in the record; the total is compared with the
                        // stored log's last split to decide whether the watch holds anything
                        // newer.
                        long watchDataLogChipInMills = splitRecord.SplitList.Sum((split) => split.LapTimeInMills);
                        List<AppSettings.StopwatchLog> storedLogs = appSettings.GetStopwatchLog(deviceIdentifier, -1);
                        // A stored log matches when its DateTime equals the record's StartDate;
                        // only the first match is used.
                        AppSettings.StopwatchLog matchedLog = storedLogs.FirstOrDefault((element) => element.DateTime == splitRecord.StartDate);

                        // 
                        // Check consistency
                        // 
                        long logIdentifier = 0;
                        bool processFinished = false, needToUpdate = false;

                        if (matchedLog != null)
                        {
                            // An empty split list counts as 0, so any positive total leads to an
                            // update.
                            long storedLogMaxTime = matchedLog.SplitTimeList.Count != 0 ? (long)matchedLog.SplitTimeList.Last().TotalMilliseconds : 0;

                            // For example, with a stored last split of 120000 ms, laps summing to
                            // 118000 give "no new data". A sum of 125000 reuses the stored log's
                            // identifier and rewrites that log.
                            if (watchDataLogChipInMills <= storedLogMaxTime)
                            {
                                processFinished = true;
                            }
                            else
                            {
                                logIdentifier = matchedLog.LogIdentifier;
                                needToUpdate = true;
                            }
                        }

                        // 
                        // Process        
                        //
                        if (processFinished)
                        {
                            // Match found, but its time is higher than watch data log chip (Log data is inconsistent), so do not process
                            mLogImportOverlay.CompletionMessage = Resx.AppResources.there_is_no_new_data;
                        }
                        else
                        {
                            List<AppSettings.StopwatchLog> logs = new List<AppSettings.StopwatchLog>();

                            // With no match, a new log is added for the start date and read back
                            // by the returned identifier. The fill-in step below runs only if
                            // exactly one log comes back.
                            if (!needToUpdate)
                            {
                                // Store and get log
                                logIdentifier = appSettings.AddStopwatchLog(deviceIdentifier, splitRecord.StartDate, true);
                                logs = appSettings.GetStopwatchLog(deviceIdentifier, logIdentifier);
                            }
                            else
                            {
                                // Update log
                                logs.Add(matchedLog);
                            }
                            // The log gets the watch's current distance, unit and target time from
                            // settings, and its date description as its title. Its splits are
                            // rebuilt from the record, replacing older ones, before the log is
                            // saved.
                            if (logs.Count == 1)
                            {
                                AppSettings.StopwatchLog log = logs.First();

                                log.Distance = appSettings.GetDistance(deviceIdentifier);
                                log.DistanceUnit = appSettings.GetDistanceUnit(deviceIdentifier);
                                log.TargetTime = appSettings.GetTargetTime(deviceIdentifier);
                                log.Title = log.DateDescription;
                                log.SplitTimeList.Clear();

                                foreach (CASIO_Lib.WatchDataForSplit.Record.Split split in splitRecord.SplitList)
                                {
                                    // Each SplitTimeInMills value becomes a TimeSpan;
                                    // UpdateContents later floors these back to milliseconds for
                                    // the graph.
                                    TimeSpan spanTime = TimeSpan.FromMilliseconds(split.SplitTimeInMills);
                                    log.SplitTimeList.Add(spanTime);
                                }

                                appSettings.UpdateStopWatchLog(log);
                            }

                            mLogImportOverlay.CompletionMessage = Resx.AppResources.data_imported;
                        }
                    }
                    else
                    {
                        mLogImportOverlay.CompletionMessage = Resx.AppResources.no_data;
                    }
                }
                else
                {
                    mLogImportOverlay.CompletionMessage = Resx.AppResources.no_data;
                }
            }
            else
            {
                mLogImportOverlay.CompletionMessage = Resx.AppResources.data_transfer_failed;
            }

            // Hide overlay
            mLogImportOverlay.RequestHide(() =>
            {
                // Runs after the overlay has hidden. The graph and labels are refreshed to include
                // the imported log, then OnLogImportCompleted removes the overlay and clears the
                // busy field.
                UpdateContents();
                OnLogImportCompleted();
            }, true);
        }

        /// <summary>
        /// Timer callback for demo mode. Returning false stops the timer after this single tick.
        /// </summary>
        private bool OnWatchDataTransmitCompletedForDemo()
        {
            // Demo import stores nothing; it only shows the done message and runs the same hide
            // sequence as a real import. If the overlay was already removed, for example by
            // OnAppearingStarted, this tick does nothing.
            lock (this)
            {
                if (mLogImportOverlay != null)
                {
                    mLogImportOverlay.CompletionMessage = Resx.AppResources.done;

                    // Hide overlay
                    mLogImportOverlay.RequestHide(() =>
                    {
                        UpdateContents();
                        OnLogImportCompleted();
                    }, true);
                }
            }

            return false;
        }

        /// <summary>
        /// Ends an import: it detaches the transfer handler, hides the overlay and clears the field
        /// so ImportLog accepts the next tap. It is called from OnAppearingStarted under the lock
        /// and from the RequestHide callbacks.
        /// </summary>
        void OnLogImportCompleted()
        {
            if (mLogImportOverlay != null)
            {
                CASIO_Lib.WatchDataManager manager = CASIO_Lib.WatchDataManager.Instance;
                manager.OnWatchDataTransmitCompleted -= Manager_OnWatchDataTransmitCompleted;

                mOwner.Navigation.HideOverlay(mLogImportOverlay);
                mLogImportOverlay = null;
            }
        }
    }
}
