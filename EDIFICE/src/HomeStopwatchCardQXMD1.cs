/*
 * Builds the home page's stopwatch card. It shows a split-time graph of the newest stored
 * stopwatch log and buttons to open that log or all logs. It also holds stopwatch-mode and
 * distance settings cells that open their setting pages, and a button that pulls a stopwatch
 * record from the watch. InitContent creates the views once, LayoutContents places them for
 * standard or 4:3 screens, and UpdateContents refills them from AppSettings when the card appears
 * and after an import. The transition methods fade one shared set of views in or out, and the two
 * settings displays only reach half opacity while no watch is connected. An import shows a loading
 * overlay, waits for the watch data manager's completion event or a demo timer, merges the record
 * into the stored logs, then hides the overlay and refreshes the card; the overlay field also
 * marks whether an import is running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using AdobeAnalytics;
using CASIO_Lib;
using CASIO_Lib.Native;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// Card item for the home page; the constructor subscribes it to the owning page's connection
    /// events and builds all views, and DisposeItem removes that subscription again.
    /// </summary>
    class HomeStopwatchCardQXMD1 : CardItem
    {
        /// <summary>
        /// Durations handed to the base card for swipe, page show and page hide.
        /// PAGE_SHOW_ANIM_DURATION is also divided by SwipeAnimDuration to get the part of the
        /// swipe in which views fade in (400 / 600 ≈ 0.67).
        /// </summary>
        private static uint SWIPE_ANIM_DURATION = 600;
        private static uint PAGE_SHOW_ANIM_DURATION = 400;
        private static uint PAGE_HIDE_ANIM_DURATION = 300;

        /// <summary>
        /// Owning page, used for navigation and overlays; DisposeItem casts it back to HomePage to
        /// unsubscribe.
        /// </summary>
        private GshockAppPage mOwner;
        /// <summary>
        /// Source of the current watch; every read of logs, settings or connection state asks it
        /// again, so the card follows whatever watch it returns at that moment.
        /// </summary>
        private IWatchProvider mWatchProvider;

        // elements
        private CasioStopwatchGraphView mGraph;
        private CasioComboButton mLastDataButton;
        private CasioLabel mLastDataLabel;
        private CasioComboButton mAllDataButton;
        private CasioImageButton mLogImportButton;
        private CasioComboButton mStopwatchModeButton1;
        private BoxView mStopwatchModeSeparator;
        /// <summary>
        /// Second stopwatch-mode cell: a tappable AbsoluteLayout holding the mode label and, in
        /// target-time mode, the target time label. UpdateContents enables and dims it according to
        /// the connection.
        /// </summary>
        private AbsoluteLayout mStopwatchModeButton2;
        private CasioLabel mStopwatchModeLabel;
        /// <summary>
        /// Shows the stored target time in target-time mode and is reset to zero in the lap modes.
        /// </summary>
        private ColoredTimeLabel mTargetTimeLabel;
        private CasioComboButton mSpeedometerButton;
        private BoxView mSpeedometerSeparator;
        private CasioLabel mSpeedometerLabel;
        /// <summary>
        /// Gradient panel behind the settings cells, registered to sit behind the watch.
        /// </summary>
        private CasioGradientView mButtonsBaseView;

        /// <summary>
        /// Set only while an import is running; ImportLog will not start another while it is set,
        /// and OnLogImportCompleted clears it. The import paths check it inside lock(this).
        /// </summary>
        private LoadingOverlay mLogImportOverlay;
        /// <summary>
        /// Dialog shown when an import is tried without a connection; CloseDialog hides it and
        /// drops the reference.
        /// </summary>
        private ConnectionGuidanceDialog mGuidanceDialog;
        /// <summary>
        /// Set once the card has finished appearing or has prepared the connected animation. After
        /// that, page transitions snap views to their final state, ConnectedAnimDuration drops from
        /// 1200 to 400, and analytics no longer sends the settings labels.
        /// </summary>
        private bool mIsConnectedAnimInitialized;

        /// <summary>
        /// True only when the provider's current watch is a ConnectingWatch; a null watch gives
        /// false.
        /// </summary>
        private bool IsConnected
        {
            get
            {
                return (mWatchProvider.GetWatch() is ConnectingWatch);
            }
        }

        /// <summary>
        /// Stored logs for the current watch, read from AppSettings with -1 as the second argument
        /// on every access; the code treats the last entry as the latest log. Needs a non-null
        /// watch.
        /// </summary>
        private List<AppSettings.StopwatchLog> StopwatchLogs
        {
            get
            {
                var appSettings = AppSettings.Instance;
                return appSettings.GetStopwatchLog(mWatchProvider.GetWatch().Identifier, -1);
            }
        }

        /// <summary>
        /// Re-reads the log list each time, so repeated checks in one method query AppSettings
        /// repeatedly.
        /// </summary>
        private bool HasLogData
        {
            get
            {
                return StopwatchLogs.Count > 0;
            }
        }

        /// <summary>
        /// Views faded out by the hide transition; the list is rebuilt on each hide.
        /// </summary>
        private List<View> mFadingOutViews = new List<View>();
        /// <summary>
        /// Views faded in by the show and connected animations; PrepareFadeInViews fills it, and a
        /// finished show transition empties it.
        /// </summary>
        private List<View> mFadingInViews = new List<View>();
        /// <summary>
        /// Limits the analytics state call to the first non-demo appearance of this card instance.
        /// </summary>
        private bool mIsFirstTime = true;

        /// <summary>
        /// Subscribes to the page's connection changes before building content; the matching
        /// unsubscribe is in DisposeItem.
        /// </summary>
        public HomeStopwatchCardQXMD1(HomePage homePage, IWatchProvider watchProvider)
        {
            mOwner = homePage;
            mWatchProvider = watchProvider;
            TabTitle = AppResources.stopwatch;
            homePage.OnConnectionStateChanged += HomePage_OnConnectionStateChanged;

            SwipeAnimDuration = SWIPE_ANIM_DURATION;
            PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
            PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;

            // Views are created here, but their texts and graph data stay empty until
            // UpdateContents runs on appearing.
            InitContent();
        }

        /// <summary>
        /// Closes any guidance dialog and detaches from the page event, so a disposed card no
        /// longer reacts to connection changes. The cast succeeds for cards built by this
        /// constructor, which takes a HomePage.
        /// </summary>
        protected override void DisposeItem()
        {
            base.DisposeItem();
            CloseDialog();

            var home = mOwner as HomePage;
            home.OnConnectionStateChanged -= HomePage_OnConnectionStateChanged;
        }

        /// <summary>
        /// Any connection change closes the guidance dialog. On disconnect the appear-finish step
        /// reruns so the two settings displays take the 0.5 disconnected opacity; mFadingInViews is
        /// normally empty after a finished show, so usually only those displays and the watch menu
        /// mode are touched.
        /// </summary>
        private void HomePage_OnConnectionStateChanged(bool isConnected)
        {
            CloseDialog();

            if (!isConnected)
            {
                OnTransitionAnimationFinished(true);
            }
        }

        private void MGuidanceDialog_CloseButtonClicked(ConnectionGuidanceDialog sender)
        {
            CloseDialog();
        }

        /// <summary>
        /// Does nothing when no dialog is open, so callers can use it whenever the dialog must be
        /// gone; otherwise it removes the click handler, hides the overlay and clears the field.
        /// </summary>
        private void CloseDialog()
        {
            if (mGuidanceDialog != null)
            {
                mGuidanceDialog.CloseButtonClicked -= MGuidanceDialog_CloseButtonClicked;
                mOwner.Navigation.HideOverlay(mGuidanceDialog);
                mGuidanceDialog = null;
            }
        }

        /// <summary>
        /// Creates every view once and registers each as a card element, starting with the gradient
        /// base, which is marked to sit behind the watch.
        /// </summary>
        private void InitContent()
        {
            // Vertical gradient that is transparent at the top, still fully transparent at 34 %,
            // and fully opaque from 80 % to the bottom, so the settings area blends out of the
            // card background.
            mButtonsBaseView = new CasioGradientView()
            {
                GradientDirection = CasioGradientView.Direction.TopToBottom,
                GradientMultiColorMode = true,
                GradientColors = new Color[]
                {
                    Color.Transparent,
                    Color.FromHex("#00303239"),
                    Color.FromHex("#FF303239"),
                    Color.FromHex("#FF303239"),
                },

                GradientPoints = new double[]
                {
                    0,
                    0.34,
                    0.8,
                    1,
                },
            };
            Elements.Add(new CardItemElement() { View = mButtonsBaseView, IsBehindWatch = true });
            // The graph starts with empty data (zero target, zero distance, no splits), so it
            // holds valid data before any log is loaded; UpdateContents replaces it.
            mGraph = new CasioStopwatchGraphView(false) { AutomationId = "ATGraph", DisplayType = CasioStopwatchGraphView.StopwatchGraphDisplayType.FastestLap,
                WidthRequest = 190, HeightRequest = 120 };
            mGraph.Data = new CasioStopwatchGraphView.StopwatchGraphData
            {
                TargetTime = 0,
                Distance = 0,
                SplitTimeList = new List<long>(),
            };
            Elements.Add(new CardItemElement() { View = mGraph });

            var activatedTextColor = Color.FromHex("#3471ea");
            var inactivatedTextColor = Color.FromHex("#5e677a");
            var theme = EDIFICE.App.Model.AppTheme();

            // Opens the newest log; UpdateContents makes this row active and visible only when
            // logs exist.
            mLastDataButton = new CasioComboButton(CasioComboButton.ButtonType.SideAlignedIconButton);
            mLastDataButton.Label.AutomationId = "ATButton_LastData";
            mLastDataButton.Label.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
            mLastDataButton.Label.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
            mLastDataButton.Label.Text = AppResources.last_data;
            mLastDataButton.Label.FontSize = 16;
            mLastDataButton.ActivatedTextColor = activatedTextColor;
            mLastDataButton.InactivatedTextColor = inactivatedTextColor;
            mLastDataButton.Icon.Source = "cmn_cell_disclosure_indicator";
            mLastDataButton.Clicked += MLastDataButton_Clicked;
            Elements.Add(new CardItemElement() { View = mLastDataButton });

            mLastDataLabel = new CasioLabel() { AutomationId = "ATLabel_LastData" };
            mLastDataLabel.DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR;
            mLastDataLabel.FontSize = 10;
            mLastDataLabel.TextColor = Color.White;
            mLastDataLabel.HorizontalTextAlignment = TextAlignment.Start;
            Elements.Add(new CardItemElement() { View = mLastDataLabel });

            mAllDataButton = new CasioComboButton(CasioComboButton.ButtonType.SideAlignedIconButton);
            mAllDataButton.Label.AutomationId = "ATButton_AllData";
            mAllDataButton.Label.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
            mAllDataButton.Label.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
            mAllDataButton.Label.Text = AppResources.all_data;
            mAllDataButton.Label.FontSize = 16;
            mAllDataButton.ActivatedTextColor = activatedTextColor;
            mAllDataButton.InactivatedTextColor = inactivatedTextColor;
            mAllDataButton.Icon.Source = "cmn_cell_disclosure_indicator";
            mAllDataButton.Clicked += MAllDataButton_Clicked;
            // All data stays active whether or not logs exist and whether or not a watch is
            // connected.
            mAllDataButton.IsActive = true;
            Elements.Add(new CardItemElement() { View = mAllDataButton });

            // Starts a log import from the watch, or shows the connection guidance when no watch
            // is connected.
            mLogImportButton = new CasioImageButton() { AutomationId = "ATButton_LogImport" };
            mLogImportButton.Source = "qx_md1_btn_logimport";
            mLogImportButton.Clicked += MLogImportButton_Clicked;
            Elements.Add(new CardItemElement() { View = mLogImportButton });

            mStopwatchModeButton1 = new CasioComboButton(CasioComboButton.ButtonType.SideAlignedIconButton);
            mStopwatchModeButton1.Label.AutomationId = "ATButton_StopwatchMode1";
            mStopwatchModeButton1.Label.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
            mStopwatchModeButton1.Label.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
            mStopwatchModeButton1.Label.Text = AppResources.stopwatch_mode;
            mStopwatchModeButton1.Label.FontSize = 11;
            mStopwatchModeButton1.ActivatedTextColor = activatedTextColor;
            mStopwatchModeButton1.InactivatedTextColor = inactivatedTextColor;
            mStopwatchModeButton1.Icon.Source = "cmn_cell_disclosure_indicator_mini";
            mStopwatchModeButton1.Clicked += MStopwatchModeButton1_Clicked;
            Elements.Add(new CardItemElement() { View = mStopwatchModeButton1 });

            var settingsSeparatorColor = Color.FromHex("#3f4450");
            mStopwatchModeSeparator = new BoxView() { BackgroundColor = settingsSeparatorColor };
            Elements.Add(new CardItemElement() { View = mStopwatchModeSeparator });

            mStopwatchModeLabel = new CasioLabel() { AutomationId = "ATButton_StopwatchMode2" };
            mStopwatchModeLabel.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
            mStopwatchModeLabel.TextColor = Color.White;
            mStopwatchModeLabel.FontSize = 14;
            mStopwatchModeLabel.VerticalTextAlignment = TextAlignment.Center;
            mStopwatchModeLabel.HorizontalTextAlignment = TextAlignment.Start;

            // The target-time label and the mode label are placed inside the layout below by
            // LayoutStopwatchModeDetailButton, relative to the cell's size.
            mTargetTimeLabel = new ColoredTimeLabel() { AutomationId = "ATButton_StopwatchMode2Detail" };

            mStopwatchModeButton2 = new AbsoluteLayout
            {
                BackgroundColor = theme.GetBackgroundColor(CasioButton.ThemeKey),
                Children = {
                    mStopwatchModeLabel,
                    mTargetTimeLabel,
                }
            };
            // AbsoluteLayout has no Clicked event, so taps arrive through a gesture recognizer,
            // and the handler checks IsEnabled itself.
            var stopWatchModeButton2Recgnizer = new TapGestureRecognizer();
            stopWatchModeButton2Recgnizer.Tapped += TapRecognizer_Tapped;
            mStopwatchModeButton2.GestureRecognizers.Add(stopWatchModeButton2Recgnizer);
            Elements.Add(new CardItemElement() { View = mStopwatchModeButton2 });

            mSpeedometerButton = new CasioComboButton(CasioComboButton.ButtonType.SideAlignedIconButton);
            mSpeedometerButton.Label.AutomationId = "ATButton_Speedometer";
            mSpeedometerButton.Label.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
            mSpeedometerButton.Label.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
            mSpeedometerButton.Label.Text = AppResources.speedometer;
            mSpeedometerButton.Label.FontSize = 11;
            mSpeedometerButton.ActivatedTextColor = activatedTextColor;
            mSpeedometerButton.InactivatedTextColor = inactivatedTextColor;
            mSpeedometerButton.Icon.Source = "cmn_cell_disclosure_indicator_mini";
            mSpeedometerButton.Clicked += MSpeedometerButton_Clicked;
            Elements.Add(new CardItemElement() { View = mSpeedometerButton });

            mSpeedometerSeparator = new BoxView() { BackgroundColor = settingsSeparatorColor };
            Elements.Add(new CardItemElement() { View = mSpeedometerSeparator });

            // Shows the stored distance with its unit; UpdateContents fills it.
            mSpeedometerLabel = new CasioLabel() { AutomationId = "ATLabel_Speedometer" };
            mSpeedometerLabel.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
            mSpeedometerLabel.FontSize = 15;
            mSpeedometerLabel.TextColor = Color.White;
            mSpeedometerLabel.HorizontalTextAlignment = TextAlignment.Start;
            Elements.Add(new CardItemElement() { View = mSpeedometerLabel });
        }

        /// <summary>
        /// Places all views for the current parent size. 4:3 screens get a stacked layout centred
        /// on the watch; other screens get a layout anchored below the status bar and above the tab
        /// bar.
        /// </summary>
        public override void LayoutContents(double parentWidth, double parentHeight)
        {
            base.LayoutContents(parentWidth, parentHeight);

            if (EDIFICE.App.ScreenType == App.AppScreenType.ScreenType4_3)
            {
                LayoutContentsImpl_4_3(parentWidth, parentHeight);
                return;
            }

            LayoutContentsImpl(parentWidth, parentHeight);
        }

        /// <summary>
        /// Standard layout: the graph and data rows hang from fixed offsets below the status bar,
        /// and the settings cells are centred in a 161-high base anchored above the tab bar.
        /// </summary>
        private void LayoutContentsImpl(double parentWidth, double parentHeight)
        {
            // watch
            var watchX = (parentWidth * 0.15) - (CardNavigation.WATCH_WIDTH / 2);
            // Together with watchX, the watch is centred horizontally at 15 % of the width (an
            // 800-wide card puts its centre at 120) and centred vertically.
            var watchY = (parentHeight - CardNavigation.WATCH_HEIGHT) / 2;
            WatchBounds = new Rectangle(watchX, watchY, CardNavigation.WATCH_WIDTH, CardNavigation.WATCH_HEIGHT);

            // bases
            var buttonBaseBounds = new Rectangle(parentWidth * 0.34, parentHeight - CardNavigationControl.TAB_HEIGHT - (parentHeight * 0.05) - 161,
                parentWidth * 0.66, 161);
            // The base spans the right 66 % of the width and is 161 high, with its bottom 5 % of
            // the height above the tab bar.
            FindElement(mButtonsBaseView).Bounds = buttonBaseBounds;

            // graph
            var graphBounds = new Rectangle(parentWidth - 190, (parentHeight * 0.12) + CasioViewConstants.STATUS_BAR_HEIGHT, 190, 120);
            // The graph hugs the right edge at 190 by 120 and starts 12 % of the height down,
            // below the status bar.
            FindElement(mGraph).Bounds = graphBounds;

            // last data
            double rightMargin = 15;
            // expansionOffset grows each tappable row by 5 above and 5 below, and later offsets
            // subtract it again, so text positions stay where an unexpanded row would put them.
            double expansionOffset = 5;
            var lastDataButtonBounds = new Rectangle(parentWidth - rightMargin - 111, 195 - expansionOffset  + CasioViewConstants.STATUS_BAR_HEIGHT, 111, 16 + (expansionOffset * 2));
            FindElement(mLastDataButton).Bounds = lastDataButtonBounds;

            // The label top is button top + 5 + 16 + 8 - 5, which is 24 below the button's top and
            // leaves an 8 gap under the 16-point text. Its height of 10 + 10 is the 10-point font
            // plus the expansion.
            var lastDataLabelBounds = new Rectangle(lastDataButtonBounds.X, lastDataButtonBounds.Y + expansionOffset + mLastDataButton.Label.FontSize + 8 - expansionOffset,
                lastDataButtonBounds.Width, mLastDataLabel.FontSize + (expansionOffset * 2));
            FindElement(mLastDataLabel).Bounds = lastDataLabelBounds;

            // All data starts 28 below the date label's top (5 + 10 + 18 - 5), an 18 gap under the
            // date text, and has the same size as the last data row.
            var allDataButtonBounds = new Rectangle(lastDataButtonBounds.X, lastDataLabelBounds.Y + expansionOffset + mLastDataLabel.FontSize + 18 - expansionOffset,
                lastDataButtonBounds.Width, lastDataButtonBounds.Height);
            FindElement(mAllDataButton).Bounds = allDataButtonBounds;

            // The log import button sits 41 below the all data row's top (5 + 16 + 20), at a fixed
            // 112 by 25.5.
            var logImportButtonBounds = new Rectangle(lastDataLabelBounds.X, allDataButtonBounds.Y + expansionOffset + mAllDataButton.Label.FontSize + 20,
                112, 25.5);
            FindElement(mLogImportButton).Bounds = logImportButtonBounds;

            // Stacked height of the settings cells with the current font sizes: 11 + 5 + 1 + 10 +
            // 47 + 20 + 11 + 5 + 1 + 10 + 15 = 136 (mode text, gap, separator, gap, detail cell,
            // gap, speedometer text, gap, separator, gap, value).
            var totalCellHeight = mStopwatchModeButton1.Label.FontSize + 5 + 1 + 10 + 47 + 20 + mSpeedometerButton.Label.FontSize + 5 + 1 + 10 + mSpeedometerLabel.FontSize;
            // The 119-wide container starts 134 from the right edge (15 + 111 + 8) and is centred
            // vertically on the base.
            var cellContainerBounds = new Rectangle(parentWidth - 15 - 111 - 8, buttonBaseBounds.Center.Y - (totalCellHeight / 2), 119, totalCellHeight);

            var stopwatchModeButton1Bounds = new Rectangle(cellContainerBounds.X, cellContainerBounds.Y - expansionOffset,
                cellContainerBounds.Width, mStopwatchModeButton1.Label.FontSize + (expansionOffset * 2));
            FindElement(mStopwatchModeButton1).Bounds = stopwatchModeButton1Bounds;

            // Separators are the container width plus the right margin, 134 in all, so starting
            // 134 from the right edge they reach exactly to parentWidth.
            var stopwatchModeSeparatorBounds = new Rectangle(cellContainerBounds.X, stopwatchModeButton1Bounds.Bottom - expansionOffset + 5,
                cellContainerBounds.Width + rightMargin, 1);
            FindElement(mStopwatchModeSeparator).Bounds = stopwatchModeSeparatorBounds;

            var stopwatchModeButton2Bounds = new Rectangle(cellContainerBounds.X, stopwatchModeSeparatorBounds.Bottom + 10,
                cellContainerBounds.Width, 47);
            FindElement(mStopwatchModeButton2).Bounds = stopwatchModeButton2Bounds;
            // Must come after the detail cell's bounds are set, because the inner labels are sized
            // from them.
            LayoutStopwatchModeDetailButton();

            // A 20 gap under the 47-high detail cell, then the same expanded row shape as the
            // first mode row.
            var speedometerButtonBounds = new Rectangle(cellContainerBounds.X, stopwatchModeButton2Bounds.Bottom + 20 - expansionOffset,
                cellContainerBounds.Width, mSpeedometerButton.Label.FontSize + (expansionOffset * 2));
            FindElement(mSpeedometerButton).Bounds = speedometerButtonBounds;

            var speedometerSeparatorBounds = new Rectangle(cellContainerBounds.X, speedometerButtonBounds.Bottom - expansionOffset + 5,
                stopwatchModeSeparatorBounds.Width, 1);
            FindElement(mSpeedometerSeparator).Bounds = speedometerSeparatorBounds;

            var speedometerLabelBounds = new Rectangle(cellContainerBounds.X, speedometerSeparatorBounds.Bottom + 10 - expansionOffset,
                cellContainerBounds.Width, mSpeedometerLabel.FontSize + (expansionOffset * 2));
            FindElement(mSpeedometerLabel).Bounds = speedometerLabelBounds;
        }

        /// <summary>
        /// 4:3 layout: the graph, data rows, log import button and settings base are stacked in one
        /// column, and the column is centred on the watch's vertical centre.
        /// </summary>
        private void LayoutContentsImpl_4_3(double parentWidth, double parentHeight)
        {
            // watch
            var watchX = (parentWidth * 0.15) - (CardNavigation.WATCH_WIDTH / 2);
            var watchY = (parentHeight - CardNavigation.WATCH_HEIGHT) / 2;
            WatchBounds = new Rectangle(watchX, watchY, CardNavigation.WATCH_WIDTH, CardNavigation.WATCH_HEIGHT);

            double rightMargin = 15;
            double expansionOffset = 5;

            // These heights and margins are summed into centerContentsHeight. With a 10-point date
            // label the sum is 391.5, so the graph starts 195.75 above the watch centre.
            var graphBaseHeight = 120;
            var lastDataButtonTopMargin = 16;
            var lastDataButtonBottomMargin = 8;
            var lastDateLabelHeight = mLastDataLabel.FontSize;
            var elementTopMargin = 15;
            var allDataButtonTopMargin = 16;
            var logImportButtonTopMargin = 10;
            var logImportButtonHeight = 25.5;
            var buttonBaseTopMargin = 10;
            var buttonSettingsHeight = 161;
            var centerContentsHeight = graphBaseHeight + lastDataButtonTopMargin + lastDataButtonBottomMargin +
                lastDateLabelHeight + elementTopMargin + allDataButtonTopMargin + logImportButtonTopMargin + logImportButtonHeight +
                buttonBaseTopMargin + buttonSettingsHeight;

            // bases
            var graphY = (WatchBounds.Center.Y - centerContentsHeight / 2);
            var graphBounds = new Rectangle(parentWidth - 190, graphY, 190, graphBaseHeight);
            FindElement(mGraph).Bounds = graphBounds;

            // last data
            var lastDataButtonBounds = new Rectangle(parentWidth - rightMargin - 111, graphBounds.Bottom, 111, lastDateLabelHeight + (expansionOffset * 2));
            // The last data row starts right at the graph's bottom and is 111 wide and 20 high
            // (the 10-point date label height plus 2 × 5 expansion).
            FindElement(mLastDataButton).Bounds = lastDataButtonBounds;

            var lastDataLabelBounds = new Rectangle(lastDataButtonBounds.X, lastDataButtonBounds.Y + expansionOffset + mLastDataButton.Label.FontSize + lastDataButtonBottomMargin - expansionOffset,
                lastDataButtonBounds.Width, mLastDataLabel.FontSize + (expansionOffset * 2));
            FindElement(mLastDataLabel).Bounds = lastDataLabelBounds;

            // Here all data sits 25 below the date label's top (5 + 10 + 15 - 5), a 15 gap instead
            // of the standard 18.
            var allDataButtonBounds = new Rectangle(lastDataButtonBounds.X, lastDataLabelBounds.Y + expansionOffset + mLastDataLabel.FontSize + elementTopMargin - expansionOffset,
                lastDataButtonBounds.Width, lastDataButtonBounds.Height);
            FindElement(mAllDataButton).Bounds = allDataButtonBounds;

            // 5 + 16 + 10 = 31 below the all data row's top.
            var logImportButtonBounds = new Rectangle(lastDataLabelBounds.X, allDataButtonBounds.Y + expansionOffset + mAllDataButton.Label.FontSize + logImportButtonTopMargin,
                112, 25.5);
            FindElement(mLogImportButton).Bounds = logImportButtonBounds;

            var buttonBaseBounds = new Rectangle(parentWidth * 0.34, logImportButtonBounds.Bottom + buttonBaseTopMargin,
                parentWidth * 0.66, buttonSettingsHeight);
            // The settings base follows the log import button after a 10 gap instead of being
            // anchored to the tab bar.
            FindElement(mButtonsBaseView).Bounds = buttonBaseBounds;

            // Cell (setting)
            var stopwatchModeButton2Height = 47;
            var cellSeparatorHeight = 1;

            // The same 136 total as the standard layout, with the separator and detail heights
            // given names.
            var totalCellHeight = mStopwatchModeButton1.Label.FontSize + 5 + cellSeparatorHeight + 10 + stopwatchModeButton2Height + 20 + mSpeedometerButton.Label.FontSize + 5 + cellSeparatorHeight + 10 + mSpeedometerLabel.FontSize;
            var cellContainerBounds = new Rectangle(parentWidth - rightMargin - 111 - 8, buttonBaseBounds.Center.Y - (totalCellHeight / 2), 119, totalCellHeight);

            var stopwatchModeButton1Bounds = new Rectangle(cellContainerBounds.X, cellContainerBounds.Y - expansionOffset,
                cellContainerBounds.Width, mStopwatchModeButton1.Label.FontSize + (expansionOffset * 2));
            FindElement(mStopwatchModeButton1).Bounds = stopwatchModeButton1Bounds;

            var stopwatchModeSeparatorBounds = new Rectangle(cellContainerBounds.X, stopwatchModeButton1Bounds.Bottom - expansionOffset + 5,
                cellContainerBounds.Width + rightMargin, cellSeparatorHeight);
            FindElement(mStopwatchModeSeparator).Bounds = stopwatchModeSeparatorBounds;

            var stopwatchModeButton2Bounds = new Rectangle(cellContainerBounds.X, stopwatchModeSeparatorBounds.Bottom + 10,
                cellContainerBounds.Width, stopwatchModeButton2Height);
            FindElement(mStopwatchModeButton2).Bounds = stopwatchModeButton2Bounds;
            // Again placed after the detail cell's bounds are set.
            LayoutStopwatchModeDetailButton();

            var speedometerButtonBounds = new Rectangle(cellContainerBounds.X, stopwatchModeButton2Bounds.Bottom + 20 - expansionOffset,
                cellContainerBounds.Width, mSpeedometerButton.Label.FontSize + (expansionOffset * 2));
            FindElement(mSpeedometerButton).Bounds = speedometerButtonBounds;

            var speedometerSeparatorBounds = new Rectangle(cellContainerBounds.X, speedometerButtonBounds.Bottom - expansionOffset + 5,
                stopwatchModeSeparatorBounds.Width, cellSeparatorHeight);
            FindElement(mSpeedometerSeparator).Bounds = speedometerSeparatorBounds;

            var speedometerLabelBounds = new Rectangle(cellContainerBounds.X, speedometerSeparatorBounds.Bottom + 10 - expansionOffset,
                cellContainerBounds.Width, mSpeedometerLabel.FontSize + (expansionOffset * 2));
            FindElement(mSpeedometerLabel).Bounds = speedometerLabelBounds;
        }

        /// <summary>
        /// Runs each time the card starts appearing. It clears a leftover import overlay, restores
        /// the watch menu on page transitions, refreshes the content, and sends the analytics state
        /// once.
        /// </summary>
        public override void OnAppearingStarted(bool isPageTransition = false)
        {
            base.OnAppearingStarted(isPageTransition);

            // An overlay still set here means an import had not finished when the card went away,
            // and the disappear step had already detached the result handler. The overlay is
            // hidden and cleared, so a demo timer that fires later finds the field null and does
            // nothing.
            lock (this)
            {
                if (mLogImportOverlay != null)
                {
                    OnLogImportCompleted();
                }
            }

            // 画面表示アニメーション中かどうか
            if (isPageTransition)
            {
                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_StopWatchTop);

                // After the first full appearance, transitions skip the fade: the views are listed
                // and snapped straight to their final opacity.
                if (mIsConnectedAnimInitialized)
                {
                    PrepareFadeInViews();
                    OnTransitionAnimationFinished(true);
                }
            }

            // バッテリーレベルの反映
            if (!EDIFICE.App.Model.IsConnected)
            {
                // Without a connection, the watch drawing shows an empty battery.
                CardNavigation.WatchView.AdjustBatteryLevel(WatchConstants.BatteryLevel.Empty);
            }

            // Must run before the analytics block, which reads the mode and speedometer label
            // texts set here.
            UpdateContents();

            // アドビ計測
            if (mIsFirstTime && EDIFICE.App.Model.LastKindOfConnection != CASIO_Lib.Native.KindOfConnection.Demo)
            {
                AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance;
                Dictionary<string, string> extraInfo = null;
                // The settings labels are attached only if no appearance has finished and no
                // connected animation has been prepared; otherwise the state is sent with null
                // extra info.
                if (!mIsConnectedAnimInitialized)
                {
                    extraInfo = new Dictionary<string, string>();
                    extraInfo.Add("stopwatch_mode", mStopwatchModeLabel.Text);
                    extraInfo.Add("speedmeter", mSpeedometerLabel.Text);
                }
                analytics.TrackState(AdobeTrackState.Stopwatch, extraInfo);

                mIsFirstTime = false;
            }
        }

        /// <summary>
        /// Marks the card as shown, so later page transitions snap instead of fading and connected
        /// animations use the short duration.
        /// </summary>
        public override void OnAppearingFinished()
        {
            base.OnAppearingFinished();
            mIsConnectedAnimInitialized = true;
        }

        /// <summary>
        /// Leaving the card closes the guidance dialog and stops listening for import results; the
        /// overlay field stays set and is cleared on the next appearance.
        /// </summary>
        public override void OnDisappearingStarted(bool isPageTransition = false)
        {
            base.OnDisappearingStarted(isPageTransition);
            CloseDialog();

            WatchDataManager watchDataManager = WatchDataManager.Instance;
            watchDataManager.OnWatchDataTransmitCompleted -= Manager_OnWatchDataTransmitCompleted;
        }

        /// <summary>
        /// Refreshes every view from AppSettings for the current watch; does nothing when the
        /// provider has no watch.
        /// </summary>
        private void UpdateContents()
        {
            var watch = mWatchProvider.GetWatch();
            if (watch != null)
            {
                // With no logs the last data row becomes inactive and invisible (opacity 0), and
                // the graph is reset to empty data.
                mLastDataButton.IsActive = HasLogData;
                if (HasLogData)
                {
                    var logs = StopwatchLogs;
                    // The latest log is the last entry of the list.
                    var latestLog = logs[logs.Count - 1];
                    mLastDataLabel.Text = latestLog.DateDescription;

                    mLastDataButton.Opacity = 1;
                    mLastDataLabel.Opacity = 1;

                    var passingTimeList = new List<long>();
                    foreach (var passingTime in latestLog.SplitTimeList)
                    {
                        // Split times are stored as TimeSpans but the graph takes whole
                        // milliseconds; Math.Floor drops the fraction, so 1234.9 ms becomes 1234.
                        passingTimeList.Add((long)Math.Floor(passingTime.TotalMilliseconds));
                    }

                    mGraph.Data = new CasioStopwatchGraphView.StopwatchGraphData
                    {
                        TargetTime = (long)Math.Floor(latestLog.TargetTime.TotalMilliseconds),
                        Distance = (long)Math.Floor(latestLog.Distance),
                        SplitTimeList = passingTimeList,
                    };
                }
                else
                {
                    mLastDataButton.Opacity = 0;
                    mLastDataLabel.Opacity = 0;

                    mGraph.Data = new CasioStopwatchGraphView.StopwatchGraphData
                    {
                        TargetTime = 0,
                        Distance = 0,
                        SplitTimeList = new List<long>(),
                    };
                }

                var appSettings = AppSettings.Instance;

                // The settings cells work only while connected; otherwise the detail cell is
                // disabled and both value displays drop to half opacity. The transition code
                // applies the same 1 / 0.5 rule.
                mStopwatchModeButton1.IsActive = IsConnected;
                mStopwatchModeButton2.IsEnabled = IsConnected;
                mStopwatchModeButton2.Opacity = IsConnected ? 1 : 0.5;
                mSpeedometerButton.IsActive = IsConnected;
                mSpeedometerLabel.Opacity = IsConnected ? 1 : 0.5;

                // The mode label follows the stored mode. Only target-time mode shows a time, the
                // lap modes reset it to zero, and any other value leaves both labels unchanged.
                STWTargetLastTimeSetType type = appSettings.GetSTWTargetLastTimeSetType(watch.Identifier);
                switch (type)
                {
                    case STWTargetLastTimeSetType.FastestLap:
                        mStopwatchModeLabel.Text = AppResources.fastest_lap;
                        mTargetTimeLabel.Time = TimeSpan.Zero;
                        break;
                    case STWTargetLastTimeSetType.LastLap:
                        mStopwatchModeLabel.Text = AppResources.last_lap;
                        mTargetTimeLabel.Time = TimeSpan.Zero;
                        break;
                    case STWTargetLastTimeSetType.TargetTime:
                        mStopwatchModeLabel.Text = AppResources.target_time;
                        mTargetTimeLabel.Time = appSettings.GetTargetTime(watch.Identifier);
                        break;
                }

                // Re-placed here because a mode change switches between the one-label and
                // two-label arrangement.
                LayoutStopwatchModeDetailButton();

                var distance = appSettings.GetDistance(watch.Identifier);
                AppSettings.DistanceUnit unit = appSettings.GetDistanceUnit(watch.Identifier);

                string distanceUnit;
                if (unit == AppSettings.DistanceUnit.Km)
                {
                    distanceUnit = AppResources.km;
                }
                else
                {
                    distanceUnit = AppResources.mi;
                }

                // Always three decimals with a period separator, whatever the device culture: a
                // distance of 5.5 with km becomes "5.500" directly followed by the km text.
                mSpeedometerLabel.Text = distance.ToString("0.000", CultureInfo.CreateSpecificCulture("en-US")) + distanceUnit;
            }
        }

        /// <summary>
        /// Places the two labels inside the detail cell using the cell's last assigned bounds and
        /// the stored mode. In the lap modes the mode label fills the cell from x 13, so its
        /// centred text sits mid-cell. In target-time mode the mode label is at y 7 and the time at
        /// 7 + 14 + 7 = 28 with the 14-point label. Labels not placed keep Rectangle.Zero, as do
        /// both labels when there is no watch.
        /// </summary>
        private void LayoutStopwatchModeDetailButton()
        {
            var stopWatchModeLabelBounds = Rectangle.Zero;
            var targetTimeLabelBounds = Rectangle.Zero;
            var watch = mWatchProvider.GetWatch();
            if (watch != null)
            {
                var appSettings = AppSettings.Instance;

                var container = FindElement(mStopwatchModeButton2).Bounds.Size;
                switch (appSettings.GetSTWTargetLastTimeSetType(watch.Identifier))
                {
                    case STWTargetLastTimeSetType.FastestLap:
                        stopWatchModeLabelBounds = new Rectangle(new Point(13, 0), container);
                        break;
                    case STWTargetLastTimeSetType.LastLap:
                        stopWatchModeLabelBounds = new Rectangle(new Point(13, 0), container);
                        break;
                    case STWTargetLastTimeSetType.TargetTime:
                        stopWatchModeLabelBounds = new Rectangle(13, 7, container.Width, mStopwatchModeLabel.FontSize);
                        targetTimeLabelBounds = new Rectangle(13, 7 + mStopwatchModeLabel.FontSize + 7, container.Width, mTargetTimeLabel.FontSize);
                        break;
                }
            }

            AbsoluteLayout.SetLayoutBounds(mStopwatchModeLabel, stopWatchModeLabelBounds);
            AbsoluteLayout.SetLayoutBounds(mTargetTimeLabel, targetTimeLabelBounds);
        }

        /// <summary>
        /// Lists the views that fade together. The last data row is included only when logs exist,
        /// so otherwise it stays at opacity 0. The detail cell and speedometer label are left out
        /// because they fade to the connection-dependent opacity instead of 1.
        /// </summary>
        private void PrepareFadeInViews()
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
            mFadingInViews.Add(mStopwatchModeButton1);
            mFadingInViews.Add(mStopwatchModeSeparator);
            mFadingInViews.Add(mSpeedometerButton);
            mFadingInViews.Add(mSpeedometerSeparator);
        }

        /// <summary>
        /// Registers the fade animations for the base card's transition. The connection-dependent
        /// target opacity is read once here; for showing, OnTransitionAnimationFinished reads it
        /// again and sets the final value.
        /// </summary>
        public override void InitTransitionAnimations(bool willAppear, bool aAnimate)
        {
            base.InitTransitionAnimations(willAppear, aAnimate);
            var settingsLabelOpacity = IsConnected ? 1.0 : 0.5;

            if (willAppear)
            {
                double duration = SwipeAnimDuration;

                CardNavigation.WatchView.Prepare4Transition(WatchView.WatchMode.CasioMenu_StopWatchTop);
                // Both show animations use the window from 0 to 400 / 600 ≈ 0.67 of the swipe, and
                // their progress o, from 0 to 1, drives the watch menu fade and each view's
                // opacity.
                var showMenuModeAnim = new CardAnimation(0.0, PAGE_SHOW_ANIM_DURATION / duration, callback: (o) =>
                {
                    CardNavigation.WatchView.FadeCasioMenuMode(WatchView.WatchMode.CasioMenu_StopWatchTop, o);
                }, start: 0, end: 1);
                AddPageCardAnimation(showMenuModeAnim);

                PrepareFadeInViews();
                var show = new CardAnimation(0.0, PAGE_SHOW_ANIM_DURATION / duration, callback: (o) =>
                {
                    foreach (var view in mFadingInViews)
                    {
                        view.Opacity = o;
                    }
                    // When disconnected these end at 0.5 × o, for example 0.25 halfway through.
                    mStopwatchModeButton2.Opacity = settingsLabelOpacity * o;
                    mSpeedometerLabel.Opacity = settingsLabelOpacity * o;
                }, start: 0, end: 1);
                AddPageCardAnimation(show);
            }
            else
            {
                // hide animation
                mFadingOutViews.Clear();
                // The same view set as PrepareFadeInViews, kept in its own list; the hide runs
                // over the whole span from 1 down to 0.
                mFadingOutViews.Add(mGraph);
                mFadingOutViews.Add(mButtonsBaseView);
                if (HasLogData)
                {
                    mFadingOutViews.Add(mLastDataButton);
                    mFadingOutViews.Add(mLastDataLabel);
                }
                mFadingOutViews.Add(mAllDataButton);
                mFadingOutViews.Add(mLogImportButton);
                mFadingOutViews.Add(mStopwatchModeButton1);
                mFadingOutViews.Add(mStopwatchModeSeparator);
                mFadingOutViews.Add(mSpeedometerButton);
                mFadingOutViews.Add(mSpeedometerSeparator);
                var hide = new CardAnimation(0.0, 1.0, callback: (o) =>
                {
                    foreach (var view in mFadingOutViews)
                    {
                        view.Opacity = o;
                    }
                    mStopwatchModeButton2.Opacity = settingsLabelOpacity * o;
                    mSpeedometerLabel.Opacity = settingsLabelOpacity * o;
                }, start: 1, end: 0);
                AddPageCardAnimation(hide);
            }
        }

        /// <summary>
        /// Sets the final show state directly: the menu mode, full opacity for the listed views
        /// (then the list is cleared), and the connection-dependent opacity for the two settings
        /// displays. Only the appearing case is handled.
        /// </summary>
        public override void OnTransitionAnimationFinished(bool willAppear)
        {
            base.OnTransitionAnimationFinished(willAppear);

            if (willAppear == true)
            {
                var settingsLabelOpacity = IsConnected ? 1.0 : 0.5;
                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_StopWatchTop);

                foreach (var view in mFadingInViews)
                {
                    view.Opacity = 1;
                }
                mFadingInViews.Clear();
                mStopwatchModeButton2.Opacity = settingsLabelOpacity;
                mSpeedometerLabel.Opacity = settingsLabelOpacity;
            }
        }

        /// <summary>
        /// Length the connected animation asks for: 1200 until the card has first appeared or
        /// prepared the animation, 400 after that.
        /// </summary>
        internal uint ConnectedAnimDuration
        {
            get
            {
                return mIsConnectedAnimInitialized ? PAGE_SHOW_ANIM_DURATION : 1200;
            }
        }

        /// <summary>
        /// Adds a fade-in to the caller's Animation. Views start at 0 and rise during the first
        /// ConnectedAnimDuration / duration of it, for example 1200 / 2400 = 0.5 on the first call.
        /// The ratio is taken before the flag is set, so only later calls get the 400 figure.
        /// </summary>
        internal void PrepareConnectedAnimation(Animation animations, uint duration)
        {
            PrepareFadeInViews();
            foreach (var view in mFadingInViews)
            {
                view.Opacity = 0;
            }
            mStopwatchModeButton2.Opacity = 0;
            mSpeedometerLabel.Opacity = 0;

            animations.Add(0, ConnectedAnimDuration / (double)duration, new Animation((o) =>
            {
                foreach (var view in mFadingInViews)
                {
                    view.Opacity = o;
                }
                // Here the connection state is read on every frame, unlike in the page
                // transitions.
                var settingsLabelOpacity = IsConnected ? 1.0 : 0.5;
                mStopwatchModeButton2.Opacity = settingsLabelOpacity * o;
                mSpeedometerLabel.Opacity = settingsLabelOpacity * o;
            }, 0, 1));

            mIsConnectedAnimInitialized = true;
        }

        /// <summary>
        /// Sets the end state of the connected fade; the list is not cleared here, so it stays
        /// until the next PrepareFadeInViews or finished show.
        /// </summary>
        internal void OnConnectedAnimationCompleted()
        {
            foreach (var view in mFadingInViews)
            {
                view.Opacity = 1;
            }
            var settingsLabelOpacity = IsConnected ? 1.0 : 0.5;
            mStopwatchModeButton2.Opacity = settingsLabelOpacity;
            mSpeedometerLabel.Opacity = settingsLabelOpacity;
        }

        /// <summary>
        /// The analytics action is sent even without logs, in which case nothing else happens; with
        /// logs, the newest one opens using the page's watch.
        /// </summary>
        private void MLastDataButton_Clicked(object sender, EventArgs e)
        {
            AdobeMobileAnalytics.Instance.ActionLastData();
            if (HasLogData)
            {
                var owner = mOwner as HomePage;
                var logs = StopwatchLogs;
                AppSettings.StopwatchLog latestLog = logs[logs.Count - 1];
                var page = StopwatchPage.Create(owner.Watch, latestLog);
                mOwner.Navigation.Push(page, AppModel.CreateBackgroundView(true));
            }
        }

        /// <summary>
        /// Opens the full log list for the provider's current watch through the card navigation's
        /// owner.
        /// </summary>
        private void MAllDataButton_Clicked(object sender, EventArgs e)
        {
            AdobeMobileAnalytics.Instance.ActionAllData();
            var page = new StopwatchLogListPage(mWatchProvider.GetWatch());
            CardNavigation.Owner.Navigation.Push(page, AppModel.CreateBackgroundView(true));
        }

        private void MStopwatchModeButton1_Clicked(object sender, EventArgs e)
        {
            AdobeMobileAnalytics.Instance.ActionStopwatchMode();
            MoveToStopWatchModeSettingPage();
        }

        /// <summary>
        /// The tap counts only while UpdateContents has left the cell enabled, which it does when
        /// connected.
        /// </summary>
        private void TapRecognizer_Tapped(object sender, EventArgs e)
        {
            if (mStopwatchModeButton2.IsEnabled)
            {
                AdobeMobileAnalytics.Instance.ActionStopwatchMode();
                MoveToStopWatchModeSettingPage();
            }
        }

        /// <summary>
        /// Both mode controls lead here.
        /// </summary>
        private void MoveToStopWatchModeSettingPage()
        {
            var page = new StopwatchModeSettingPageQXMD1(mWatchProvider.GetWatch());
            CardNavigation.Owner.Navigation.Push(page, AppModel.CreateBackgroundView(true));
        }

        private void MSpeedometerButton_Clicked(object sender, EventArgs e)
        {
            AdobeMobileAnalytics.Instance.ActionSpeedMeter();
            var page = new StopwatchDistanceSettingPageQXMD1(mWatchProvider.GetWatch());
            CardNavigation.Owner.Navigation.Push(page, AppModel.CreateBackgroundView(true));
        }

        private void MLogImportButton_Clicked(object sender, EventArgs e)
        {
            AdobeMobileAnalytics.Instance.ActionLogImport();
            ImportLog();
        }

        /// <summary>
        /// Starts at most one import; while the overlay is set, further clicks are ignored. A
        /// connected import shows a loading overlay, then waits on either a demo timer or a real
        /// data request; without a connection, the guidance dialog replaces any open one.
        /// </summary>
        private void ImportLog()
        {
            lock (this)
            {
                if (mLogImportOverlay == null)
                {
                    if (IsConnected)
                    {
                        // 転送中表示
                        mLogImportOverlay = new LoadingOverlay();
                        mOwner.Navigation.ShowOverlay(mLogImportOverlay);
                        // Demo mode fakes the transfer with a single timer tick after 2000 ms.
                        if (App.Model.IsDemoMode)
                        {
                            // デモ用
                            Device.StartTimer(TimeSpan.FromMilliseconds(2000), OnWatchDataTransmitCompletedForDemo);
                        }
                        else
                        {
                            // 実機用
                            var watch = mWatchProvider.GetWatch() as ConnectingWatch;
                            WatchDataManager manager = WatchDataManager.Instance;
                            // Subscribes before the transfer starts; the handler detaches itself
                            // on its first call.
                            manager.OnWatchDataTransmitCompleted += Manager_OnWatchDataTransmitCompleted;

                            // lap-time/split-time情報をリクエスト
                            manager.StartWatchDataTransmit(watch.Identifier, WatchData.StopWatch, null);
                        }
                    }
                    else
                    {
                        // Closing first means at most one guidance dialog is shown and subscribed
                        // at a time.
                        CloseDialog();
                        mGuidanceDialog = new ConnectionGuidanceDialogQXMD1();
                        mGuidanceDialog.CloseButtonClicked += MGuidanceDialog_CloseButtonClicked;
                        mOwner.Navigation.ShowOverlay(mGuidanceDialog);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the transfer result. It detaches, stops if the import was already cleared, and
        /// decodes the data; then it reports no new data, extends a stored log with the same start
        /// date, or saves a new log. Every outcome sets an overlay message and hides the overlay.
        /// </summary>
        private void Manager_OnWatchDataTransmitCompleted(object sender, OnWatchDataTransmitCompletedEventArgs e)
        {
            WatchDataManager manager = WatchDataManager.Instance;
            manager.OnWatchDataTransmitCompleted -= Manager_OnWatchDataTransmitCompleted;

            lock (this)
            {
                // Null means the overlay was already cleared, for example by OnAppearingStarted,
                // so the result is dropped.
                if (mLogImportOverlay == null)
                {
                    return;
                }
            }

            if (e.Success)
            {
                // Only the first record of the decoded data is used.
                WatchDataForSplitSingleRecord data = new WatchDataForSplitSingleRecord(e.Value);
                if (data.ValidData == true)
                {   // データ件数を取得
                    List<WatchDataForSplit.Record> recordList = data.RecordList;
                    if (recordList.Count > 0)
                    {
                        var splitRecord = recordList[0];

                        var watchId = mWatchProvider.GetWatch().Identifier;
                        var appSettings = AppSettings.Instance;

                        // Total time of the incoming record, summed from its lap times: laps of
                        // 30000 and 35000 ms give 65000.
                        var splitTimeInMills = splitRecord.SplitList.Sum(sle => sle.LapTimeInMills);

                        List<AppSettings.StopwatchLog> logs = appSettings.GetStopwatchLog(watchId, -1);
                        // A stored log matches when its start date equals the record's start date.
                        AppSettings.StopwatchLog log = logs.FirstOrDefault(element => element.DateTime == splitRecord.StartDate);
                        long logId = 0;

                        var isNoNewData = false;
                        var updatingExistingData = false;
                        if (log != null)
                        {
                            // 既存データがあった場合
                            long previousSplitTimeInMills = log.SplitTimeList.Count == 0 ? 0 : (long)(log.SplitTimeList.Last().TotalMilliseconds);
                            // New data exists only if the incoming total exceeds the last stored
                            // split time. With 65000 stored, an incoming 65000 counts as no new
                            // data, while 70000 updates that log.
                            if (splitTimeInMills <= previousSplitTimeInMills)
                            {
                                isNoNewData = true;
                            }
                            else
                            {
                                logId = log.LogIdentifier;
                                updatingExistingData = true;
                            }
                        }

                        if (isNoNewData == true)
                        {
                            // 新規データなし
                            mLogImportOverlay.CompletionMessage = AppResources.there_is_no_new_data;
                        }
                        else
                        {
                            // データ追加処理開始
                            var stopwatchLogs = new List<AppSettings.StopwatchLog>();
                            // A new log is created with AddStopwatchLog and read back by the id it
                            // returns; an existing log is updated in place.
                            if (updatingExistingData == false)
                            {   // 保存
                                logId = appSettings.AddStopwatchLog(watchId, splitRecord.StartDate, true);
                                stopwatchLogs = appSettings.GetStopwatchLog(watchId, logId);
                            }
                            else
                            {
                                stopwatchLogs.Add(log);
                            }

                            // The log is filled and saved only when exactly one entry came back;
                            // in any other case nothing is written, but the imported message is
                            // still shown.
                            if (stopwatchLogs.Count == 1)
                            {
                                // ログレコード取得
                                var stopwatchLog = stopwatchLogs.First();
                                // Distance, unit and target time come from the watch's current
                                // settings rather than from the record, and the record's split
                                // times replace the stored split list entirely.
                                stopwatchLog.Distance = appSettings.GetDistance(watchId);
                                stopwatchLog.DistanceUnit = appSettings.GetDistanceUnit(watchId);
                                stopwatchLog.TargetTime = appSettings.GetTargetTime(watchId);
                                stopwatchLog.Title = stopwatchLog.DateDescription;
                                stopwatchLog.SplitTimeList.Clear();
                                foreach (WatchDataForSplit.Record.Split csle in splitRecord.SplitList)
                                {
                                    var splitTime = TimeSpan.FromMilliseconds(csle.SplitTimeInMills);
                                    stopwatchLog.SplitTimeList.Add(splitTime);
                                }

                                // データを更新
                                appSettings.UpdateStopWatchLog(stopwatchLog);
                            }

                            // 追加完了表示
                            mLogImportOverlay.CompletionMessage = AppResources.data_imported;
                        }
                    }
                    else
                    {   // データ0件
                        mLogImportOverlay.CompletionMessage = AppResources.no_data;
                    }
                }
                else
                {   // データ不正
                    mLogImportOverlay.CompletionMessage = AppResources.no_data;
                }
            }
            else
            {   // 転送失敗
                mLogImportOverlay.CompletionMessage = AppResources.data_transfer_failed;
            }
            // Every outcome ends here; once the overlay has hidden, the card is refreshed and the
            // overlay cleared, so another import can start.
            mLogImportOverlay.RequestHide(new Action(() =>
            {
                UpdateContents();
                OnLogImportCompleted();
            }), true);
        }

        /// <summary>
        /// Timer callback for demo imports; returning false stops the timer, so it fires once. If
        /// the overlay was cleared in the meantime, nothing happens.
        /// </summary>
        private bool OnWatchDataTransmitCompletedForDemo()
        {
            lock (this)
            {
                if (mLogImportOverlay != null)
                {
                    mLogImportOverlay.CompletionMessage = AppResources.done;
                    mLogImportOverlay.RequestHide(new Action(() =>
                    {
                        UpdateContents();
                        OnLogImportCompleted();
                    }), true);
                }
            }
            return false;
        }

        /// <summary>
        /// Ends an import: detaches the result handler, hides the overlay and clears the field,
        /// which lets ImportLog run again. Does nothing when no import is active.
        /// </summary>
        private void OnLogImportCompleted()
        {
            if (mLogImportOverlay != null)
            {
                WatchDataManager manager = WatchDataManager.Instance;
                manager.OnWatchDataTransmitCompleted -= Manager_OnWatchDataTransmitCompleted;

                mOwner.Navigation.HideOverlay(mLogImportOverlay);
                mLogImportOverlay = null;
            }
        }
    }
}
