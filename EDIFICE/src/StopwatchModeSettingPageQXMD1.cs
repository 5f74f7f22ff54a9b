/*
 * Reads the stopwatch target-time/lap setting from a connected watch, lets the user edit it, and
 * writes it back. OnAppearingStarted builds the controls through CreateTabContentLayout, shows a
 * loading overlay and requests the characteristic. Watch_OnUpdatedResponse decodes mBLEData and
 * hands it to SetupInitialValue, which fills both the mInitial* baseline fields and the mChange*
 * edit fields. Tab taps, switch toggles and entry edits change only the mChange* fields, and
 * SendButtonIfNeed compares them with the baseline to show or hide the send button. The send click
 * copies the edits into mBLEData and writes it; Watch_OnWriteResponse rebuilds the baseline from
 * mBLEData, stores the result in AppSettings and reports analytics.
 */
using System;
using System.Collections.Generic;
using AdobeAnalytics;
using EDIFICE.Resx;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Essentials;
using Xamarin.Forms;

using EDIFICE;

namespace EDIFICE
{
    class StopwatchModeSettingPageQXMD1 : GshockAppPage
    {
        /// <summary>
        /// Margins and heights in layout units. LEFT_MARGIN and RIGHT_MARGIN also feed the
        /// sideMargin width calculation of the time entry row, and VERTICAL_MARGIN is both the
        /// entries' inner padding and the spare height below that row.
        /// </summary>
        private const double LEFT_MARGIN = 15;
        private const double RIGHT_MARGIN = 15;
        private const double VERTICAL_MARGIN = 10;
        private const double SWITCH_LAYOUT_HEIGHT = 50;
        private const double IMAGE_VERTICAL_UPPER_MARGIN = 7;
        private const double IMAGE_VERTICAL_LOWER_MARGIN = 12;

        /// <summary>
        /// Maximum characters per time entry, which is two for hours, minutes and seconds and three
        /// for milliseconds. The same counts set the zero padding in PaddingZero.
        /// </summary>
        private const int NUMBER_DIGIT_TWO = 2;
        private const int NUMBER_DIGIT_THREE = 3;

        /// <summary>
        /// Placeholder texts shown while target time is switched off. CheckNumberEntry accepts them
        /// so that TextChanged does not revert them, and because they fail to parse they leave the
        /// stored time values untouched.
        /// </summary>
        private const string INVALID_ENTRY_TWO_DIGIT = "--";
        private const string INVALID_ENTRY_THREE_DIGIT = "---";

        /// <summary>
        /// Smallest target time, 30000 ms = 30 seconds, that the send button accepts while target
        /// time is enabled. For example, 0:00'29.999 gives 29999 and is refused with an alert.
        /// </summary>
        private const int TARGET_TIME_SETTING_LIMIT_IN_MILLIS = 30000;

        /// <summary>
        /// The same GATT target is read, written and used to filter the watch's response events, so
        /// responses for other characteristics are ignored.
        /// </summary>
        private const WatchConstants.GattTarget SETTING_TYPE = WatchConstants.GattTarget.STWSETTING;

        /// <summary>
        /// Initial is only the state before data arrives. TransitViewMode shows it as the target
        /// time view and re-applies it even when it equals the current mode.
        /// </summary>
        public enum DisplayMode
        {
            Initial,
            TargetTime,
            FastestLap,
            LastLap,
        }

        /// <summary>
        /// Active means the target time tab with the switch on, and Inactive means the target time
        /// tab with the switch off. Invalid covers any other mode, namely the lap tabs, regardless
        /// of the switch.
        /// </summary>
        public enum TargetTimeStatus
        {
            Active,
            Inactive,
            Invalid,
        }

        /// <summary>
        /// The watch given to the constructor, taken as ConnectingWatch. The page reads, writes and
        /// subscribes to response events through it.
        /// </summary>
        private readonly ConnectingWatch mWatch;
        private readonly AppSettings mAppSettings;

        /// <summary>
        /// Filled by CreateTabContentLayout in the order hour, minute, second, millisecond. The
        /// entries list also lets FindCasioEntry identify event senders, and both lists let
        /// UpdateNumberEntryStatus recolour every part at once.
        /// </summary>
        private readonly List<CasioEntry> mTargetTimeEntries = new List<CasioEntry>();
        private readonly List<CasioLabel> mTargetTimeSeparators = new List<CasioLabel>();

        /// <summary>
        /// The mode whose tab, image and description are currently shown. TransitViewMode compares
        /// against it to skip redundant updates. mChangeDisplayMode separately holds the mode the
        /// user has chosen for sending.
        /// </summary>
        private StopwatchModeSettingPageQXMD1.DisplayMode mDisplayMode = DisplayMode.Initial;

        private StopwatchTabButtonsQXMD1 mTabButtons;
        private LoadingOverlay mLoadingOverlay;
        private readonly CasioTheme mAppTheme;

        /// <summary>
        /// Setting sending button.
        /// </summary>
        private CasioButton mSendWatchButton;

        /// <summary>
        /// STOPWATCH Target Time label
        /// </summary>
        private CasioLabel mTargetTimeLabel;

        /// <summary>
        /// Entry of target time hours
        /// </summary>
        private CasioEntry mTargetTimeHourEntry;

        /// <summary>
        /// Entry of target time minutes
        /// </summary>
        private CasioEntry mTargetTimeMinuteEntry;

        /// <summary>
        /// Entry of target time seconds
        /// </summary>
        private CasioEntry mTargetTimeSecondEntry;


        /// <summary>
        /// Entry of target time milliseconds
        /// </summary>
        private CasioEntry mTargetTimeMilliEntry;

        /// <summary>
        /// Switch to toggle target time.
        /// </summary>
        private CasioSwitch mEnableTargetTimeSwitch;

        /// <summary>
        /// Switch to toggle beep sound for goal.
        /// </summary>
        private CasioSwitch mEnableBeepForGoalSwitch;

        /// <summary>
        /// Image of description.
        /// </summary>
        private CasioImage mDescImage;

        /// <summary>
        /// Label of description.
        /// </summary>
        private CasioLabel mDescLabel;

        /// <summary>
        /// Layout for target time entries.
        /// </summary>
        private Layout mTimeLayout;

        /// <summary>
        /// Tracks whether the send button has been animated in, so the show and hide animations run
        /// only when the state actually changes.
        /// </summary>
        private bool mSettingButtonVisible;

        /// <summary>
        /// Baseline values from the last successful read or write. SendButtonIfNeed compares the
        /// edit fields against them.
        /// </summary>
        private DisplayMode mInitialDisplayMode;
        private bool mInitialTargetTimeIsEnabled;
        private bool mInitialBeepForGoalIsEnabled;
        private int mInitialTargetTimeHours;
        private int mInitialTargetTimeMinutes;
        private int mInitialTargetTimeSeconds;
        private int mInitialTargetTimeMillis;

        /// <summary>
        /// Values as edited by the user. The send button writes these values, and PaddingZero
        /// renders entry texts from them.
        /// </summary>
        private DisplayMode mChangeDisplayMode;
        private bool mChangeTargetTimeIsEnabled;
        private bool mChangeBeepForGoalIsEnabled;
        private int mChangeTargetTimeHours;
        private int mChangeTargetTimeMinutes;
        private int mChangeTargetTimeSeconds;
        private int mChangeTargetTimeMillis;

        private Color mActiveTextColor;
        private Color mInactiveTextColor;
        private Color mInvalidTextColor;

        /// <summary>
        /// The decoded characteristic, created only by a successful read. The send click modifies
        /// this same object before writing it, and the write response then rebuilds the baseline
        /// from it.
        /// </summary>
        private WatchSettingForSTWTargetLastTimeData mBLEData;

        /// <summary>
        /// Only resolves the watch, app settings and theme colours. No controls exist until
        /// OnAppearingStarted.
        /// </summary>
        public StopwatchModeSettingPageQXMD1(IWatch aWatch)
        {
            Title = AppResources.stopwatch_mode;
            mWatch = aWatch as ConnectingWatch;
            mAppSettings = AppSettings.Instance;
            mAppTheme = App.Model.AppTheme();
            mActiveTextColor = mAppTheme.GetTextColor(AppTheme.COLOR_STOPWATCH_TEXT_ACTIVE);
            mInactiveTextColor = mAppTheme.GetTextColor(AppTheme.COLOR_STOPWATCH_TEXT_INACTIVE);
            mInvalidTextColor = mAppTheme.GetTextColor(AppTheme.COLOR_STOPWATCH_TEXT_INVALID);
        }

        /// <summary>
        /// Finalizers run on a garbage collector thread, so the teardown is posted to the main
        /// thread, where UI properties may be changed. DisposeView then detaches the page's
        /// handlers from the tab buttons and entries.
        /// </summary>
        ~StopwatchModeSettingPageQXMD1()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Content = null;
                DisposeView();
            });
        }

        protected override void OnAppearingStarted()
        {
            Log.Debug("", "StopwatchModeSettingPageQXMD1.OnAppearingStarted()");
            base.OnAppearingStarted();

            // Creates a new tab bar on every appearance, spanning the full width at the top with
            // its own height.
            mTabButtons = new StopwatchTabButtonsQXMD1();
            mTabButtons.TargetTimeClicked += TabTargetTime_Clicked;
            mTabButtons.FastestLapClicked += TabFastestLap_Clicked;
            mTabButtons.LastLapClicked += TabLastLap_Clicked;
            AbsoluteLayout.SetLayoutFlags(mTabButtons, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(mTabButtons, new Rectangle(0, 0, 1, AbsoluteLayout.AutoSize));

            // Body height is whatever the navigation area leaves after the status bar, the
            // navigation bar and the tab bar. For example, a height of 700 with 20, 44 and 50
            // subtracted leaves 586.
            double bodyAreaHeight = (Navigation.Height
                                     - CasioViewConstants.STATUS_BAR_HEIGHT
                                     - CasioViewConstants.NAVIGATION_BAR_HEIGHT
                                     - mTabButtons.HeightRequest);

            // CreateTabContentLayout assigns every control field the later calls use, so it has to
            // run before TransitViewMode, UpdateNumberEntryStatus or any handler.
            StackLayout body = CreateTabContentLayout(DisplayMode.TargetTime);

            AbsoluteLayout.SetLayoutFlags(body, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(body, new Rectangle(0, mTabButtons.HeightRequest, 1, bodyAreaHeight));

            mSendWatchButton = new CasioButton
            {
                AutomationId = "ATButton_Send",
                Style = SettingsStyle.SettingButtonStyle(),
                Text = AppResources.send_setting_to_watch,
                FontSize = 14,
                Source = ImageOfSendWatch(mAppTheme, mWatch.WatchModel),
                TextColor = mAppTheme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
                BackgroundColor = mAppTheme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH)
            };
            // Proportional Y of 1 puts the button against the bottom edge, with full width and its
            // natural height.
            AbsoluteLayout.SetLayoutFlags(mSendWatchButton, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(mSendWatchButton, new Rectangle(0, 1, 1, AbsoluteLayout.AutoSize));
            mSendWatchButton.Clicked += (s, e) =>
            {
                // The sum is computed in int and then widened. With hours checked against 23 the
                // largest value is 23:59'59.999 = 86,399,999, which fits. For example, 0:01'05.250
                // gives 60000 + 5000 + 250 = 65250.
                long targetTimeInMills = (mChangeTargetTimeHours * 60 * 60 * 1000)
                                         + (mChangeTargetTimeMinutes * 60 * 1000)
                                         + (mChangeTargetTimeSeconds * 1000)
                                         + (mChangeTargetTimeMillis);

                // The limit applies whenever the enabled flag is set, which can also be the case
                // while a lap tab is chosen. An early return here leaves the overlay hidden and
                // nothing written.
                if (mChangeTargetTimeIsEnabled && (targetTimeInMills < TARGET_TIME_SETTING_LIMIT_IN_MILLIS))
                {
                    DisplayAlert("", AppResources.please_set_it_in_30_seconds, AppResources.ok);
                    return;
                }

                // Display load
                mLoadingOverlay = new LoadingOverlay();
                // The overlay stays up until Watch_OnWriteResponse asks it to hide.
                Navigation.ShowOverlay(mLoadingOverlay);

                // Initial and TargetTime both map to the target time set type.
                var timeSetType = ConvertSTWTargetLastTimeSetTypeFromDisplayMode(mChangeDisplayMode);

                // Send
                mBLEData.STWTargetLastTimeSetType = timeSetType;
                // Only the mode, the beep flag and the target time are replaced. The other
                // contents of mBLEData stay as they were read.
                mBLEData.IsEnableBeepForGoal = mChangeBeepForGoalIsEnabled;

                // Disabled target time is sent as 0 ms. SetupInitialValue treats 0 as disabled, so
                // after the write all time fields read back as zero.
                if (!mChangeTargetTimeIsEnabled)
                {
                    targetTimeInMills = 0;
                }
                mBLEData.TargetTimeInMills = targetTimeInMills;

                // The handler is attached before the write so the response cannot be missed. It is
                // detached inside the overlay's hide callback or in OnDisappearingStarted.
                mWatch.OnWriteResponse += Watch_OnWriteResponse;
                mWatch.WriteCharacteristic(mBLEData);

                // Records the start of a watch communication for the stopwatch event.
                AdobeMobileAnalytics adobeAnalytics = AdobeMobileAnalytics.Instance;
                adobeAnalytics.ActionStartBLECommunication(mWatch.ModelName,
                                                           AdobeAnalytics.ReasonOfConnection.StopwatchEvent,
                                                           "event108");
                return;
            };

            // Children are added in the order tabs, body, button, so the send button is drawn on
            // top of the body.
            AbsoluteLayout al = new AbsoluteLayout();
            al.Children.Add(mTabButtons);
            al.Children.Add(body);
            al.Children.Add(mSendWatchButton);
            AbsoluteLayout.SetLayoutFlags(al, AbsoluteLayoutFlags.SizeProportional);
            AbsoluteLayout.SetLayoutBounds(al, new Rectangle(0, 0, 1, 1));
            Content = al;

            // Initial forces TransitViewMode to apply. It selects the target time tab and enables
            // the target time switch until the read result chooses the real mode.
            TransitViewMode(DisplayMode.Initial);

            // Read data from the watch
            mLoadingOverlay = new LoadingOverlay();
            // This overlay is hidden by Watch_OnUpdatedResponse or by OnDisappearingStarted.
            Navigation.ShowOverlay(mLoadingOverlay);

            // The handler is subscribed before the read starts, so the response cannot arrive
            // unobserved.
            mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;
            mWatch.ReadCharacteristic(SETTING_TYPE);
        }

        protected override void OnAppearingFinished()
        {
            Log.Debug("", "StopwatchModeSettingPageQXMD1.OnAppearingFinished()");

            // Reports the screen view after the page has finished appearing.
            SendScreenTracker(ScreenNameResources.stopwatch_mode);
            base.OnAppearingFinished();
        }

        protected override void OnDisappearingStarted()
        {
            Log.Debug("", "StopwatchModeSettingPageQXMD1.OnDisappearingStarted()");
            // Detaching both handlers stops late watch responses from touching a page that is
            // leaving. The overlay is hidden so it does not outlive the page.
            if (mWatch != null)
            {
                mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
                mWatch.OnWriteResponse -= Watch_OnWriteResponse;
            }

            if (mLoadingOverlay != null)
            {
                Navigation.HideOverlay(mLoadingOverlay);
                mLoadingOverlay = null;
            }

            // Ends editing in every time entry before the page goes away.
            mTargetTimeHourEntry.Unfocus();
            mTargetTimeMinuteEntry.Unfocus();
            mTargetTimeSecondEntry.Unfocus();
            mTargetTimeMilliEntry.Unfocus();

            base.OnDisappearingStarted();
        }

        protected override void OnDisappearingFinished()
        {
            Log.Debug("", "StopwatchModeSettingPageQXMD1.OnDisappearingFinished()");
            // Releases the view tree. OnAppearingStarted builds a new one on the next appearance.
            Content = null;

            base.OnDisappearingFinished();
        }

        /// <summary>
        /// The three tab handlers differ only in the mode they pass to SwitchTab.
        /// </summary>
        private void TabTargetTime_Clicked(object aSender, EventArgs aArg)
        {
            SwitchTab(DisplayMode.TargetTime);
        }

        private void TabFastestLap_Clicked(object aSender, EventArgs aArg)
        {
            SwitchTab(DisplayMode.FastestLap);
        }

        private void TabLastLap_Clicked(object aSender, EventArgs aArg)
        {
            SwitchTab(DisplayMode.LastLap);
        }

        /// <summary>
        /// Switch tab
        /// </summary>
        private void SwitchTab(DisplayMode displayMode)
        {
            // The new mode has to be stored first, because UpdateNumberEntryStatus and
            // SendButtonIfNeed both read mChangeDisplayMode.
            KeepConnection();

            mChangeDisplayMode = displayMode;

            TransitViewMode(displayMode);
            UpdateNumberEntryStatus();

            SendButtonIfNeed();
        }


        /// <summary>
        /// Updates the tab highlight, description image and text only when the mode changes or is
        /// Initial. For example, tapping the already active Fastest Lap tab does nothing here. The
        /// lap modes grey out the target time switch but keep its toggled state and
        /// mChangeTargetTimeIsEnabled.
        /// </summary>
        private void TransitViewMode(DisplayMode aMode)
        {
            if (aMode == DisplayMode.Initial || aMode != mDisplayMode)
            {
                mDisplayMode = aMode;
                switch (aMode)
                {
                    case DisplayMode.FastestLap:
                        {
                            mTabButtons.ActiveButton = StopwatchTabButtonsQXMD1.Active.FastestLap;
                            mDescImage.Source = DescImage(aMode);
                            mDescLabel.Text = DescString(aMode);
                        }
                        break;

                    case DisplayMode.LastLap:
                        {
                            mTabButtons.ActiveButton = StopwatchTabButtonsQXMD1.Active.LastLap;
                            mDescImage.Source = DescImage(aMode);
                            mDescLabel.Text = DescString(aMode);
                        }
                        break;

                    // Reached by both Initial and TargetTime, which show identical content.
                    default:
                        {
                            mTabButtons.ActiveButton = StopwatchTabButtonsQXMD1.Active.TargetTime;
                            mDescImage.Source = DescImage(DisplayMode.TargetTime);
                            mDescLabel.Text = DescString(DisplayMode.TargetTime);
                        }
                        break;
                }

                // Opacity 0.25 marks the switch as unavailable while a lap mode is shown.
                if ((aMode == DisplayMode.FastestLap) || (aMode == DisplayMode.LastLap))
                {
                    mEnableTargetTimeSwitch.IsEnabled = false;
                    mEnableTargetTimeSwitch.Opacity = 0.25;
                }
                else
                {
                    mEnableTargetTimeSwitch.IsEnabled = true;
                    mEnableTargetTimeSwitch.Opacity = 1.00;
                }
            }
        }

        /// <summary>
        /// Dirty check over all seven edited values. The button appears as soon as any of them
        /// differs from the baseline and hides again once all match. For example, a watch read as
        /// 0:01'00.000 shows the button when minutes become 2 and hides it when they are set back
        /// to 1.
        /// </summary>
        private void SendButtonIfNeed()
        {
            var isChangedDispMode = (mInitialDisplayMode != mChangeDisplayMode);
            var isChagnedTimeEnable = (mInitialTargetTimeIsEnabled != mChangeTargetTimeIsEnabled);
            var isChangedBeepEnable = (mInitialBeepForGoalIsEnabled != mChangeBeepForGoalIsEnabled);
            var isChangedHours = (mInitialTargetTimeHours != mChangeTargetTimeHours);
            var isChangedMinutes = (mInitialTargetTimeMinutes != mChangeTargetTimeMinutes);
            var isChangedSeconds = (mInitialTargetTimeSeconds != mChangeTargetTimeSeconds);
            var isChangedMillis = (mInitialTargetTimeMillis != mChangeTargetTimeMillis);

            var show = (
                            isChangedDispMode
                            || isChagnedTimeEnable
                            || isChangedBeepEnable
                            || isChangedHours
                            || isChangedMinutes
                            || isChangedSeconds
                            || isChangedMillis
                       );
            if (show)
            {
                if (!mSettingButtonVisible)
                {
                    ShowSettingButtonAnimation(mSendWatchButton);
                    mSettingButtonVisible = true;
                }
            }
            else
            {
                if (mSettingButtonVisible)
                {
                    HideSettingButtonAnimation(mSendWatchButton);
                    mSettingButtonVisible = false;
                }
            }
        }

        /// <summary>
        /// Derives the row's state from the edited mode and switch, then applies it. Active shows
        /// zero-padded values in the active colour. Inactive shows dash placeholders. Invalid,
        /// meaning a lap tab, keeps the padded values but uses the invalid colour. IsEnabled on the
        /// individual entries is set only on Android, while mTimeLayout gets it on every platform.
        /// </summary>
        private void UpdateNumberEntryStatus()
        {
            var status = TargetTimeStatus.Invalid;
            if (mChangeDisplayMode == DisplayMode.TargetTime)
            {
                if (mChangeTargetTimeIsEnabled)
                {
                    status = TargetTimeStatus.Active;
                }
                else
                {
                    status = TargetTimeStatus.Inactive;
                }
            }

            switch (status)
            {
                case TargetTimeStatus.Active:
                    {
                        mTimeLayout.IsEnabled = true;

                        foreach (var entry in mTargetTimeEntries)
                        {
                            if (Device.RuntimePlatform == Device.Android)
                            {
                                entry.IsEnabled = true;
                            }
                            // The text is rebuilt from the mChange* fields, for example minutes 5
                            // becomes "05". Setting it raises TextChanged, which parses the same
                            // value back and leaves the stored value unchanged.
                            entry.Text = PaddingZero(entry);
                            entry.TextColor = mActiveTextColor;
                        }

                        foreach (var separator in mTargetTimeSeparators)
                        {
                            separator.TextColor = mActiveTextColor;
                        }

                        // In the Active and Inactive states the target time label keeps the
                        // inactive colour; only the Invalid state gives it a different colour.
                        mTargetTimeLabel.TextColor = mInactiveTextColor;
                    }
                    break;

                case TargetTimeStatus.Inactive:
                    {
                        mTimeLayout.IsEnabled = false;

                        foreach (var entry in mTargetTimeEntries)
                        {
                            if (Device.RuntimePlatform == Device.Android)
                            {
                                entry.IsEnabled = false;
                            }

                            // Milliseconds get three dashes and the other fields two. Because the
                            // placeholders fail to parse in OnNumberEntryChanged, the stored
                            // values survive and reappear when the switch is turned on again.
                            if (entry == mTargetTimeMilliEntry)
                            {
                                entry.Text = INVALID_ENTRY_THREE_DIGIT;
                            }
                            else
                            {
                                entry.Text = INVALID_ENTRY_TWO_DIGIT;
                            }
                            entry.TextColor = mInactiveTextColor;
                        }

                        foreach (var separator in mTargetTimeSeparators)
                        {
                            separator.TextColor = mInactiveTextColor;
                        }

                        mTargetTimeLabel.TextColor = mInactiveTextColor;
                    }
                    break;

                default:
                    {
                        mTimeLayout.IsEnabled = false;

                        foreach (var entry in mTargetTimeEntries)
                        {
                            if (Device.RuntimePlatform == Device.Android)
                            {
                                entry.IsEnabled = false;
                            }

                            // Lap tabs still show the stored target time, padded, in the invalid
                            // colour.
                            entry.Text = PaddingZero(entry);
                            entry.TextColor = mInvalidTextColor;
                        }

                        foreach (var separator in mTargetTimeSeparators)
                        {
                            separator.TextColor = mInvalidTextColor;
                        }

                        mTargetTimeLabel.TextColor = mInvalidTextColor;
                    }
                    break;
            }
        }

        /// <summary>
        /// Matches by reference against the page's own entries. Any other sender gives null, which
        /// the entry handlers treat as a signal to ignore the event.
        /// </summary>
        private CasioEntry FindCasioEntry(object sender)
        {
            foreach (var entry in mTargetTimeEntries)
            {
                if (entry == sender)
                {
                    return entry;
                }
            }

            return null;
        }

        /// <summary>
        /// Tests the baseline, not the edited values. A watch that reported target time as disabled
        /// carries 0 ms, so its baseline is all zero.
        /// </summary>
        private bool IsNumberEntryInitialAllZero()
        {
            if ((mInitialTargetTimeHours == 0) &&
                (mInitialTargetTimeMinutes == 0) &&
                (mInitialTargetTimeSeconds == 0) &&
                (mInitialTargetTimeMillis == 0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Also runs when SetupInitialValue sets IsToggled, which is why that method fills the
        /// mChange* fields before touching the switch.
        /// </summary>
        private void OnTargetTimeSwitchToggled(object sender, ToggledEventArgs e)
        {
            mChangeTargetTimeIsEnabled = e.Value;

            // Set target time initially when the toggle is turned on
            if ((e.Value == true) &&
                (IsNumberEntryInitialAllZero() == true))
            {
                // Gives a freshly enabled, all-zero target time the value 0:01'00.000 = 60000 ms.
                // This passes the 30-second check without the user having to type anything.
                mChangeTargetTimeMinutes = 1;
            }
            UpdateNumberEntryStatus();

            SendButtonIfNeed();
        }

        private void OnBeepForGoalSwitchToggled(object sender, ToggledEventArgs e)
        {
            mChangeBeepForGoalIsEnabled = e.Value;

            SendButtonIfNeed();
        }

        /// <summary>
        /// Checks the new text, reverts it if rejected, and otherwise stores the parsed value in
        /// the matching mChange* field. Empty text and placeholders pass the check but fail to
        /// parse, so the previous value is kept. Every path ends with the dirty check.
        /// </summary>
        private void OnNumberEntryChanged(object sender, TextChangedEventArgs e)
        {
            var entry = FindCasioEntry(sender);
            if (entry == null)
            {
                return;
            }

            var digit = NUMBER_DIGIT_TWO; // 2 Digit
            if (entry == mTargetTimeMilliEntry)
            {
                digit = NUMBER_DIGIT_THREE; // 3 Digit
            }

            var pass = CheckNumberEntry(e.NewTextValue, digit, entry);
            if (pass == false)
            {
                // Reverting raises TextChanged again with the old text, which passes the check.
                // For example, typing 7 after 2 in hours gives "27", which is over 23 and goes
                // back to "2".
                entry.Text = e.OldTextValue;
                return;
            }

            // Reflect the value
            int value = 0;

            var result = IntTryParse(e.NewTextValue, out value);
            if (result == true)
            {
                if (entry == mTargetTimeHourEntry)
                {
                    mChangeTargetTimeHours = value;
                }
                else if (entry == mTargetTimeMinuteEntry)
                {
                    mChangeTargetTimeMinutes = value;
                }
                else if (entry == mTargetTimeSecondEntry)
                {
                    mChangeTargetTimeSeconds = value;
                }
                else if (entry == mTargetTimeMilliEntry)
                {
                    // Milliseconds are read as the digits after the decimal point. "5" becomes
                    // 500, "25" becomes 250 and "250" stays 250.
                    var text = e.NewTextValue;
                    if (text.Length == 1)
                    {
                        value *= 100;
                    }
                    else if (text.Length == 2)
                    {
                        value *= 10;
                    }
                    mChangeTargetTimeMillis = value;
                }
            }

            SendButtonIfNeed();
        }

        /// <summary>
        /// Checks in a fixed order: empty or placeholder text passes, then the text must parse,
        /// then its length must fit the field, then the value must be in range. Hours allow up to
        /// 23, minutes and seconds up to 59, and milliseconds up to 999. Length is checked on the
        /// raw text, so "007" in minutes is rejected although it parses as 7.
        /// </summary>
        private bool CheckNumberEntry(string text, int digit, CasioEntry entry)
        {
            int value = 0;

            if (text == null || text.Length == 0)
            {
                return true;
            }

            if (text == INVALID_ENTRY_TWO_DIGIT ||
                text == INVALID_ENTRY_THREE_DIGIT)
            {
                return true;
            }

            var result = IntTryParse(text, out value);
            if (result == false)
            {
                return false;
            }

            if (text.Length > digit)
            {
                return false;
            }

            if (entry == mTargetTimeHourEntry)
            {
                if (value > 23)
                {
                    return false;
                }
            }
            else if ((entry == mTargetTimeMinuteEntry) || (entry == mTargetTimeSecondEntry))
            {
                if (value > 59)
                {
                    return false;
                }
            }
            else if (entry == mTargetTimeMilliEntry)
            {
                if (value > 999)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Parsing with a fixed en-US culture keeps the result independent of the device's regional
        /// settings.
        /// </summary>
        private static bool IntTryParse(string text, out int value)
        {
            return int.TryParse(text, System.Globalization.NumberStyles.Integer, CULTUREINFO_US, out value);
        }

        private static readonly System.Globalization.CultureInfo CULTUREINFO_US
            = new System.Globalization.CultureInfo("en-US");


        /// <summary>
        /// When focus leaves an entry, empty or numeric text is rewritten from the stored value. An
        /// emptied minutes entry shows its previous value again, for example "05", seconds "3"
        /// becomes "03", and milliseconds "5" becomes "500". Placeholder text is left as it is.
        /// </summary>
        private void OnNumberEntryUnfocused(object sender, FocusEventArgs e)
        {
            var entry = FindCasioEntry(sender);
            if (entry == null)
            {
                return;
            }

            int value = 0;
            var result = int.TryParse(entry.Text, System.Globalization.NumberStyles.Integer, CULTUREINFO_US,
                                       out value);
            if (entry.Text.Length == 0 || result == true)
            {
                var text = PaddingZero(entry);
                entry.Text = text;
            }

            SendButtonIfNeed();
        }

        /// <summary>
        /// Entries cannot be edited while target time is switched off. On platforms where the
        /// entries themselves stay enabled, this handler drops the focus again.
        /// </summary>
        private void OnNumberEntryFocused(object sender, FocusEventArgs e)
        {
            var entry = FindCasioEntry(sender);
            if (entry == null)
            {
                return;
            }

            // If the state of target time setting is invalid, lose focused.
            if (mChangeTargetTimeIsEnabled == false)
            {
                // Reset focus
                entry.Unfocus();
                return;
            }
        }

        /// <summary>
        /// Detaches the tab and entry handlers that OnAppearingStarted and CreateNumberEntry
        /// attach. The finalizer calls it.
        /// </summary>
        private void DisposeView()
        {
            if (mTabButtons != null)
            {
                mTabButtons.TargetTimeClicked -= TabTargetTime_Clicked;
                mTabButtons.FastestLapClicked -= TabFastestLap_Clicked;
                mTabButtons.LastLapClicked -= TabLastLap_Clicked;
            }

            foreach (var entry in mTargetTimeEntries)
            {
                entry.TextChanged -= OnNumberEntryChanged;
                entry.Unfocused -= OnNumberEntryUnfocused;
                entry.Focused -= OnNumberEntryFocused;
            }
        }

        /// <summary>
        /// Responses for other targets are skipped without unsubscribing. The first matching
        /// response unsubscribes, so a read is handled once. Only a successful read creates
        /// mBLEData and the baseline. The overlay is hidden in either case before the result alert,
        /// and a false answer from that alert returns to the home page.
        /// </summary>
        private async void Watch_OnUpdatedResponse(object sender, UpdatedResponseEventArgs e)
        {
            if (e.Target != SETTING_TYPE)
            {
                return;
            }

            mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;

            if (e.Result == WatchConstants.GattResult.Success)
            {
                mBLEData = new WatchSettingForSTWTargetLastTimeData(e.Value);

                SetupInitialValue();

                // After a fresh read the edits equal the baseline, so the button is only marked
                // hidden and no animation runs.
                mSettingButtonVisible = false;
            }

            if (mLoadingOverlay != null)
            {
                Navigation.HideOverlay(mLoadingOverlay);
                mLoadingOverlay = null;
            }

            var isOk = await DisplayReadResponseAlert(e.Result);
            if (isOk == false)
            {
                App.Model.BackToHomePage();
            }
        }

        private void SetupInitialValue()
        {
            // Target time setup
            long intervalTime = mBLEData.TargetTimeInMills;
            // The value is cast to int before the modulo and divisions. For example, 3,725,250 ms
            // gives 250 ms and 3725 s, which split into 1 hour, 3725 % 3600 / 60 = 2 minutes and
            // 3725 % 60 = 5 seconds, that is 1:02'05.250.
            mInitialTargetTimeMillis = (int)intervalTime % 1000;
            int seconds = (int)intervalTime / 1000;
            mInitialTargetTimeHours = seconds / 3600;
            mInitialTargetTimeMinutes = seconds % 3600 / 60;
            mInitialTargetTimeSeconds = seconds % 60;

            // A stored time of 0 ms is how the disabled state is represented, matching what the
            // send click writes.
            mInitialTargetTimeIsEnabled = (mBLEData.TargetTimeInMills != 0 ? true : false);

            // Beep for goal setup
            mInitialBeepForGoalIsEnabled = mBLEData.IsEnableBeepForGoal;

            // The edit fields must equal the baseline before the switches are set, because their
            // Toggled handlers fire and read these fields.
            mChangeTargetTimeIsEnabled = mInitialTargetTimeIsEnabled;
            mChangeBeepForGoalIsEnabled = mInitialBeepForGoalIsEnabled;
            mChangeTargetTimeHours = mInitialTargetTimeHours;
            mChangeTargetTimeMinutes = mInitialTargetTimeMinutes;
            mChangeTargetTimeSeconds = mInitialTargetTimeSeconds;
            mChangeTargetTimeMillis = mInitialTargetTimeMillis;

            // Set switches
            mEnableTargetTimeSwitch.IsToggled = mInitialTargetTimeIsEnabled;
            mEnableBeepForGoalSwitch.IsToggled = mInitialBeepForGoalIsEnabled;

            // Time setting normal / lap mode setup
            DisplayMode displayMode;
            // Any set type other than fastest lap or last lap is shown as target time.
            switch (mBLEData.STWTargetLastTimeSetType)
            {
                case STWTargetLastTimeSetType.FastestLap:
                    displayMode = DisplayMode.FastestLap;
                    break;
                    
                case STWTargetLastTimeSetType.LastLap:
                    displayMode = DisplayMode.LastLap;
                    break;

                default:
                    displayMode = DisplayMode.TargetTime;
                    break;
            }

            // The view is switched first. Both mode fields are set before UpdateNumberEntryStatus,
            // which decides the entry state from mChangeDisplayMode.
            TransitViewMode(displayMode);

            mInitialDisplayMode = displayMode;
            mChangeDisplayMode = displayMode;

            UpdateNumberEntryStatus();
        }

        /// <summary>
        /// The send button is hidden whatever the result. On success, SetupInitialValue rebuilds
        /// the baseline from mBLEData, which still holds the values just sent, and stores mode and
        /// time for this watch in AppSettings. Analytics record success or failure. The overlay's
        /// hide callback then detaches this handler, removes the overlay and shows the result
        /// alert.
        /// </summary>
        private void Watch_OnWriteResponse(object sender, WriteResponseEventArgs e)
        {
            if (e.Target != SETTING_TYPE)
            {
                return;
            }

            // Hide send button
            if (mSettingButtonVisible == true)
            {
                HideSettingButtonAnimation(mSendWatchButton);
                mSettingButtonVisible = false;
            }

            bool writeSuccess = false;

            if (e.Result == WatchConstants.GattResult.Success)
            {
                SetupInitialValue();

                writeSuccess = true;

                // Write setting to the application
                var id = mWatch.Identifier;

                // Saves the same mode and time that were written, taken from the baseline just
                // rebuilt.
                var timeType = ConvertSTWTargetLastTimeSetTypeFromDisplayMode(mInitialDisplayMode);
                mAppSettings.SetSTWTargetLastTimeSetType(id, timeType);

                // Uses TimeSpan(days, hours, minutes, seconds, milliseconds). For example,
                // 1:02'05.250 gives 0 days, 1 hour, 2 minutes, 5 seconds and 250 ms. When target
                // time was disabled this is zero.
                var targetTime = new TimeSpan(0, mInitialTargetTimeHours,
                                              mInitialTargetTimeMinutes,
                                              mInitialTargetTimeSeconds,
                                              mInitialTargetTimeMillis);
                mAppSettings.SetTargetTime(id, targetTime);
            }

            var analytics = AdobeMobileAnalytics.Instance;
            if (e.Result == WatchConstants.GattResult.Success)
            {
                var dict = new Dictionary<string, string>();
                // The label comes from the set type that was just written.
                switch (mBLEData.STWTargetLastTimeSetType)
                {
                    case STWTargetLastTimeSetType.FastestLap:
                        dict.Add("stopwatch_mode", "FASTEST LAP");
                        break;
                    case STWTargetLastTimeSetType.LastLap:
                        dict.Add("stopwatch_mode", "LAST LAP");
                        break;
                    case STWTargetLastTimeSetType.TargetTime:
                    default:
                        dict.Add("stopwatch_mode", "TARGET LAP");
                        break;
                }

                analytics.ActionSuccessBLECommunication(dict, "event118");
                analytics.TrackState(AdobeTrackState.StopWatchSendSetting);
            }
            else
            {
                analytics.ActionFailedBLECommunication();
            }

            if (mLoadingOverlay != null)
            {
                // The cleanup runs in the callback, after the overlay has handled the request, and
                // the write result is passed along. If no overlay exists, the handler stays
                // attached until OnDisappearingStarted.
                mLoadingOverlay.RequestHide(
                    async delegate
                    {
                        if (mWatch != null)
                        {
                            mWatch.OnWriteResponse -= Watch_OnWriteResponse;
                        }

                        Navigation.HideOverlay(mLoadingOverlay);
                        mLoadingOverlay = null;

                        await DisplayWriteResponseAlert(e.Result);
                    }, writeSuccess);
            }
        }

        /// <summary>
        /// Initial and TargetTime, like any mode that is not a lap mode, become TargetTime.
        /// </summary>
        private STWTargetLastTimeSetType ConvertSTWTargetLastTimeSetTypeFromDisplayMode(DisplayMode displayMode)
        {
            STWTargetLastTimeSetType timeSetType;
            switch (displayMode)
            {
                case DisplayMode.FastestLap:
                    timeSetType = STWTargetLastTimeSetType.FastestLap;
                    break;

                case DisplayMode.LastLap:
                    timeSetType = STWTargetLastTimeSetType.LastLap;
                    break;

                default:
                    timeSetType = STWTargetLastTimeSetType.TargetTime;
                    break;
            }
            return timeSetType;
        }

        /// <summary>
        /// Formats the stored value for an entry and never reads the entry's own text. Hours 7
        /// become "07" and milliseconds 50 become "050". An entry that matches none of the fields
        /// gives "00". Padding never truncates, so longer numbers keep all their digits.
        /// </summary>
        private String PaddingZero(CasioEntry entry)
        {
            var value = 0;
            var digit = NUMBER_DIGIT_TWO; // 2 Digit

            if (entry == mTargetTimeHourEntry)
            {
                value = mChangeTargetTimeHours;
            }
            else if (entry == mTargetTimeMinuteEntry)
            {
                value = mChangeTargetTimeMinutes;
            }
            else if (entry == mTargetTimeSecondEntry)
            {
                value = mChangeTargetTimeSeconds;
            }
            else if (entry == mTargetTimeMilliEntry)
            {
                value = mChangeTargetTimeMillis;
                digit = NUMBER_DIGIT_THREE; // 3 Digit
            }

            var text = value.ToString();
            return text.PadLeft(digit, '0');
        }

        /// <summary>
        /// Every entry made here is wired to the three handlers, including the measuring dummy. The
        /// dummy is not in mTargetTimeEntries, so FindCasioEntry returns null and the handlers
        /// ignore it.
        /// </summary>
        private CasioEntry CreateNumberEntry(String automationId)
        {
            var entry = new CasioEntry
            {
                FontSize = 26,
                TextColor = App.Model.AppTheme().GetTextColor(CasioEntry.ThemeKey),
                Margin = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                AutomationId = automationId,
                Keyboard = Keyboard.Numeric,
                NeedInnerPadding = true,
                InnerPadding = new Thickness(VERTICAL_MARGIN, 20, VERTICAL_MARGIN, 20),
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            entry.TextChanged += OnNumberEntryChanged;
            entry.Unfocused += OnNumberEntryUnfocused;
            entry.Focused += OnNumberEntryFocused;
            return entry;
        }

        private CasioLabel CreateNumberLabel(String text, String automationId)
        {
            // The width of 16 matches the 16 * 3 reserved for the three separators in the
            // sideMargin calculation.
            var label = new CasioLabel
            {
                WidthRequest = 16,
                Text = text,
                FontSize = 26,
                HorizontalOptions =  LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                AutomationId = automationId,
            };
            return label;
        }

        /// <summary>
        /// Places a rounded background under the entry, with both stretched to fill the returned
        /// layout.
        /// </summary>
        private AbsoluteLayout CreateNumberLayout(CasioEntry entry)
        {
            var shape = new CasioShapeView
            {
                BackgroundColor = mAppTheme.GetBackgroundColor(AppTheme.COLOR_STOPWATCH_TIME_ENTRY),
                BorderWidth = 0,
                CornerRadius = 5.0f, Margin = new Thickness(0, 0, 0, 0),
                Shape = CasioShapeView.ShapeType.RoundRectangle,
            };

            var layout = new AbsoluteLayout();
            layout.Children.Add(shape);
            AbsoluteLayout.SetLayoutFlags(shape, AbsoluteLayoutFlags.SizeProportional);
            AbsoluteLayout.SetLayoutBounds(shape, new Rectangle(0, 0, 1, 1));
            layout.Children.Add(entry);
            AbsoluteLayout.SetLayoutFlags(entry, AbsoluteLayoutFlags.SizeProportional);
            AbsoluteLayout.SetLayoutBounds(entry, new Rectangle(0, 0, 1, 1));
            return layout;
        }

        /// <summary>
        /// Each mode's description is its own first line followed by the same shared second line.
        /// </summary>
        private String DescString(DisplayMode displayMode)
        {
            switch (displayMode)
            {
                case DisplayMode.FastestLap:
                    return AppResources.displays_the_difference_between_fastest_lap_and_lap_time
                           + "\n"
                           + AppResources.start_counting_down_from_seconds;

                case DisplayMode.LastLap:
                    return AppResources.displays_the_difference_between_previous_lap_and_lap_time
                           + "\n"
                           + AppResources.start_counting_down_from_seconds;

                default:
                    return AppResources.displays_the_difference_between_target_time_and_lap_time
                          + "\n"
                          + AppResources.start_counting_down_from_seconds;
            }
        }

        /// <summary>
        /// Returns the name of the image resource that goes with each mode. Initial shares the
        /// target time image.
        /// </summary>
        private String DescImage(DisplayMode displayMode)
        {
            switch (displayMode)
            {
                case DisplayMode.FastestLap:
                    return "qx_md1_figure_modeset_fl";

                case DisplayMode.LastLap:
                    return "qx_md1_figure_modeset_ll";

                default:
                    return "qx_md1_figure_modeset_tt";
            }
        }

        /// <summary>
        /// Builds the body and assigns every control field the page later uses, including the
        /// target time label, switches, entries, description image and label, and mTimeLayout. It
        /// also appends to mTargetTimeEntries and mTargetTimeSeparators. The chosen mode only sets
        /// the starting image and description.
        /// </summary>
        private StackLayout CreateTabContentLayout(DisplayMode displayMode)
        {
            var body = new StackLayout();
            body.Spacing = 0;
            body.Orientation = StackOrientation.Vertical;
            body.HorizontalOptions = LayoutOptions.FillAndExpand;

            // Top divider between the tab bar and the first row.
            var separator = new CasioSeparator {BackgroundColor = mAppTheme.GetBackgroundColor(CasioSeparator.ThemeKey)};
            body.Children.Add(separator);

            // Target Time label
            var targetTimeLabel = new CasioLabel
            {
                AutomationId = "ATLabel_TargetTime",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(LEFT_MARGIN, 0, RIGHT_MARGIN, 0),
                Text = AppResources.target_time_settings,
                TextColor = mInactiveTextColor,
                FontSize = 13
            };
            // The label is kept because UpdateNumberEntryStatus recolours it.
            mTargetTimeLabel = targetTimeLabel;

            // Target switch
            var targetTimeSwitch = new CasioSwitch
            {
                AutomationId = "ATSwitch_TargetTime",
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(LEFT_MARGIN, 0, RIGHT_MARGIN, 0),
                TrackOnColor = mAppTheme.GetBackgroundColor(CasioSwitch.ThemeKeyTrackOnKey),
                TrackOffColor = mAppTheme.GetBackgroundColor(CasioSwitch.ThemeKeyTrackOffKey),
                IsToggled = false,
            };
            // The handler is attached here, so later changes to IsToggled, including those from
            // SetupInitialValue, run it.
            targetTimeSwitch.Toggled += OnTargetTimeSwitchToggled;
            mEnableTargetTimeSwitch = targetTimeSwitch;

            var targetTimeDisplayLayout = new StackLayout
            {
                HeightRequest = SWITCH_LAYOUT_HEIGHT,
                Margin = new Thickness(0, 0, 0, 0),
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = mAppTheme.GetBackgroundColor(AppTheme.COLOR_CELL),
                Children =
                {
                    targetTimeLabel,
                    targetTimeSwitch,
                }
            };
            body.Children.Add(targetTimeDisplayLayout);

            // Target time hour entry
            var targetTimeHourEntry = CreateNumberEntry("ATEntry_TargetTimeHour");
            // Each entry is stored in its own field and appended to the list, so the list order is
            // hour, minute, second, millisecond.
            mTargetTimeHourEntry = targetTimeHourEntry;
            mTargetTimeEntries.Add(targetTimeHourEntry);
            var targetTimeHourLayout = CreateNumberLayout(targetTimeHourEntry);

            // Target time minute entry
            var targetTimeMinuteEntry = CreateNumberEntry("ATEntry_TargetTimeMinute");
            mTargetTimeMinuteEntry = targetTimeMinuteEntry;
            mTargetTimeEntries.Add(targetTimeMinuteEntry);
            var targetTimeMinuteLayout = CreateNumberLayout(targetTimeMinuteEntry);

            // Target time second entry
            var targetTimeSecondEntry = CreateNumberEntry("ATEntry_TargetTimeSecond");
            mTargetTimeSecondEntry = targetTimeSecondEntry;
            mTargetTimeEntries.Add(targetTimeSecondEntry);
            var targetTimeSecondLayout = CreateNumberLayout(targetTimeSecondEntry);

            // Target time milli second entry
            var targetTimeMilliEntry = CreateNumberEntry("ATEntry_TargetTimeMilli");
            mTargetTimeMilliEntry = targetTimeMilliEntry;
            mTargetTimeEntries.Add(targetTimeMilliEntry);
            var targetTimeMilliLayout = CreateNumberLayout(targetTimeMilliEntry);

            // Separator Hour：Minute
            var sepTimeHourMinute = CreateNumberLabel(":", "ATLabel_HourMinute_Separator");
            // The separators are listed only so their colour can follow the entries.
            mTargetTimeSeparators.Add(sepTimeHourMinute);

            // Separator Minute'Seconds
            var sepTimeMinuteSeconds = CreateNumberLabel("'", "ATLabel_MinuteSecond_Separator");
            mTargetTimeSeparators.Add(sepTimeMinuteSeconds);

            // Separator Seconds.Milli
            var sepTimeSecondMilli = CreateNumberLabel(".", "ATLabel_SecondMilli_Separator");
            mTargetTimeSeparators.Add(sepTimeSecondMilli);

            separator = new CasioSeparator
            {
                BackgroundColor = mAppTheme.GetBackgroundColor(CasioSeparator.ThemeKey),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
            };

            // Get height of target time entry standard
            var dummyEntry = CreateNumberEntry("ATEntry_Dummy");
            // A dummy entry with one digit is measured to size the time row, and the height is
            // raised to at least 42. For example, a measured 38 becomes 42 and the row requests 42
            // + 10 = 52.
            dummyEntry.Text = "0";
            IDependencyUtils dependencyUtils = DependencyService.Get<IDependencyUtils>();
            var entryHeight = dependencyUtils.GetEntryHeight(dummyEntry, 100);
            if (entryHeight <= 42)
            {
                entryHeight = 42;
            }

            var targetTimeRelativeLayout = new RelativeLayout
            {
                HeightRequest = entryHeight + VERTICAL_MARGIN,
                Margin = new Thickness(0, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = mAppTheme.GetBackgroundColor(AppTheme.COLOR_CELL),
            };

            // Width weights give 18.4 to each two-digit field and 21.2 to the millisecond field
            // out of 76.4. The ratios are about 0.2408 and 0.2775, and three of the first plus one
            // of the second sum to 1.
            var fullTargetEntryWidthRatio = 18.4 + 18.4 + 18.4 + 21.2;

            var twoDigitEntryWidthRatio = 18.4 / fullTargetEntryWidthRatio;
            var threeDigitEntryWidthRatio = 21.2 / fullTargetEntryWidthRatio;

            // Reserves 15 + 15 for the margins and 16 for each of the three separators, 78 in all.
            // With a parent width of 375 this leaves 297, so each two-digit field gets about 71.5
            // and the millisecond field about 82.4. The row ends near x = 360, leaving the right
            // margin.
            var sideMargin = LEFT_MARGIN + RIGHT_MARGIN + 16 * 3;

            // The first field starts at the left margin. Each field is the parent's height minus
            // VERTICAL_MARGIN and is anchored at the top, so the spare space falls below it.
            targetTimeRelativeLayout.Children.Add(targetTimeHourLayout,
                                                  Constraint.Constant(15),
                                                  Constraint.Constant(0),
                                                  Constraint.RelativeToParent(p => (p.Width - sideMargin) * twoDigitEntryWidthRatio),
                                                  Constraint.RelativeToParent(p => p.Height - VERTICAL_MARGIN));

            // Each following child starts at the right edge of the view before it, so the row is a
            // chain running hour, separator, minute, separator, second, separator, millisecond.
            targetTimeRelativeLayout.Children.Add(sepTimeHourMinute,
                                                  Constraint.RelativeToView(targetTimeHourLayout, (relativeLayout, view)
                                                                            => view.X + view.Width),
                                                  Constraint.Constant(0),
                                                  Constraint.Constant(16),
                                                  Constraint.RelativeToParent(p => p.Height - VERTICAL_MARGIN));

            targetTimeRelativeLayout.Children.Add(targetTimeMinuteLayout,
                                                  Constraint.RelativeToView(sepTimeHourMinute, (relativeLayout, view)
                                                                            => view.X + view.Width),
                                                  Constraint.Constant(0),
                                                  Constraint.RelativeToParent(p => (p.Width - sideMargin) * twoDigitEntryWidthRatio),
                                                  Constraint.RelativeToParent(p => p.Height - VERTICAL_MARGIN));

            targetTimeRelativeLayout.Children.Add(sepTimeMinuteSeconds,
                                                  Constraint.RelativeToView(targetTimeMinuteLayout, (relativeLayout, view)
                                                                            => view.X + view.Width),
                                                  Constraint.Constant(0),
                                                  Constraint.Constant(16),
                                                  Constraint.RelativeToParent(p => p.Height - VERTICAL_MARGIN));

            targetTimeRelativeLayout.Children.Add(targetTimeSecondLayout,
                                                  Constraint.RelativeToView(sepTimeMinuteSeconds, (relativeLayout, view)
                                                                            => view.X + view.Width),
                                                  Constraint.Constant(0),
                                                  Constraint.RelativeToParent(p => (p.Width - sideMargin) * twoDigitEntryWidthRatio),
                                                  Constraint.RelativeToParent(p => p.Height - VERTICAL_MARGIN));

            targetTimeRelativeLayout.Children.Add(sepTimeSecondMilli,
                                                  Constraint.RelativeToView(targetTimeSecondLayout, (relativeLayout, view)
                                                                            => view.X + view.Width),
                                                  Constraint.Constant(0),
                                                  Constraint.Constant(16),
                                                  Constraint.RelativeToParent(p => p.Height - VERTICAL_MARGIN));

            targetTimeRelativeLayout.Children.Add(targetTimeMilliLayout,
                                                  Constraint.RelativeToView(sepTimeSecondMilli, (relativeLayout, view)
                                                                            => view.X + view.Width),
                                                  Constraint.Constant(0),
                                                  Constraint.RelativeToParent(p => (p.Width - sideMargin) * threeDigitEntryWidthRatio),
                                                  Constraint.RelativeToParent(p => p.Height - VERTICAL_MARGIN));

            // The bottom divider starts at 15 and sits one unit above the bottom. Its width is the
            // parent width minus the right margin, and with no height constraint it keeps its own
            // height.
            targetTimeRelativeLayout.Children.Add(separator,
                                                  Constraint.Constant(15),
                                                  Constraint.RelativeToParent(p => p.Height - separator.Height - 1),
                                                  Constraint.RelativeToParent(p => p.Width - RIGHT_MARGIN),
                                                  null);

            body.Children.Add(targetTimeRelativeLayout);
            // UpdateNumberEntryStatus enables and disables this whole row.
            mTimeLayout = targetTimeRelativeLayout;

            // Beep for goal switch
            var beepForGoalSwitch = new CasioSwitch
            {
                AutomationId = "ATSwitch_BeepForGoal",
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(LEFT_MARGIN, 0, RIGHT_MARGIN, 0),
                TrackOnColor = mAppTheme.GetBackgroundColor(CasioSwitch.ThemeKeyTrackOnKey),
                TrackOffColor = mAppTheme.GetBackgroundColor(CasioSwitch.ThemeKeyTrackOffKey),
                IsToggled = false,
            };

            // The beep switch only updates its edit flag and reruns the dirty check. It does not
            // depend on the current tab.
            beepForGoalSwitch.Toggled += OnBeepForGoalSwitchToggled;
            mEnableBeepForGoalSwitch = beepForGoalSwitch;

            var targetTimeSwitchLayout = new StackLayout
            {
                HeightRequest = SWITCH_LAYOUT_HEIGHT,
                Margin = new Thickness(0, 0, 0, 0),
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = mAppTheme.GetBackgroundColor(AppTheme.COLOR_CELL),
                Children =
                {
                    // Beep for goal label
                    new CasioLabel
                    {
                        // The beep label stays in the inactive colour, since
                        // UpdateNumberEntryStatus does not recolour it.
                        AutomationId = "ATLabel_BeepForGoal",
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Center,
                        Margin = new Thickness(LEFT_MARGIN, 0, RIGHT_MARGIN, 0),
                        Text = AppResources.notification_sound,
                        TextColor = mInactiveTextColor,
                        FontSize = 13
                    },
                    beepForGoalSwitch,
                }
            };
            body.Children.Add(targetTimeSwitchLayout);

            // Image
            var image = new CasioImage
            {
                AutomationId = "ATImage_Desc",
                Margin = new Thickness(0, IMAGE_VERTICAL_UPPER_MARGIN, 0, IMAGE_VERTICAL_LOWER_MARGIN),
                HorizontalOptions = LayoutOptions.Center,
                Source = DescImage(displayMode),
            };
            // TransitViewMode later swaps this image's source when the mode changes.
            body.Children.Add(image);
            mDescImage = image;

            // Description label
            var label = new CasioLabel
            {
                AutomationId = "ATLabel_Desc",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(LEFT_MARGIN, 0, RIGHT_MARGIN, 0),
                Text = DescString(displayMode),
                FontSize = 11,
                HorizontalTextAlignment = TextAlignment.Center,
                LineSpacingExtra = 3,
            };
            // TransitViewMode later replaces this text when the mode changes.
            body.Children.Add(label);
            mDescLabel = label;

            return body;
        }
    }
}
