/*
 * Lets the user read and change a watch's hour/minute/second timer setting over BLE.
 * OnAppearingStarted builds a label, a time picker and a send button, but only while connected.
 * OnAppearingFinished then shows a loading overlay and reads the timer characteristic, and the
 * read response fills the label and picker. Each picker change stores the new values and shows or
 * hides the send button by comparing them with the last read or written values. A click writes the
 * values to the watch, and the write response updates the stored values, invokes the optional
 * callback and shows an alert.
 */
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using System;
using System.Globalization;
using Xamarin.Forms;
using static CASIO_Lib.WatchConstants;

namespace EDIFICE
{
    internal class UtilityTimerHMSPage : GshockAppPage
    {
        /// <summary>
        /// Fixed US culture, so digit formatting in the time strings does not follow the device
        /// locale.
        /// </summary>
        private readonly static CultureInfo CULTUREINFO_US = new CultureInfo("en-US");
        /// <summary>
        /// Every read and write here uses this target, and both response handlers ignore events for
        /// any other target.
        /// </summary>
        private const GattTarget SETTING_TYPE = GattTarget.TARGET_TIMER_SETTING;

        private ConnectingWatch mWatch;
        /// <summary>
        /// The mSelect fields hold the timer last read from or successfully written to the watch;
        /// the picker is compared against them to decide whether the send button is shown.
        /// </summary>
        private UInt32 mSelectTimerHour;
        private UInt32 mSelectTimerMin;
        private UInt32 mSelectTimerSec;
        /// <summary>
        /// The mChange fields follow the picker's current value and are copied into mTMRData when
        /// the send button is clicked.
        /// </summary>
        private UInt32 mChangeTimerHour;
        private UInt32 mChangeTimerMin;
        private UInt32 mChangeTimerSec;
        /// <summary>
        /// When null, the first successful read creates it from the response bytes; when already
        /// set, the read handler takes hour, minute and second from this object instead.
        /// </summary>
        private WatchSettingForTMRData mTMRData = null;
        /// <summary>
        /// Optional; invoked with mTMRData after each successful write.
        /// </summary>
        private Action<WatchSettingForTMRData> mTimerResultCallback = null;

        private CasioLabel mTimeLabel;
        private CasioTimePickerView2 mPickerView;
        private CasioButton mSendWatchButton;
        private LoadingOverlay mLoadingOverlay;
        /// <summary>
        /// mAnimFlag only becomes true after a successful read, so picker changes before that never
        /// animate the button; mAnimState records whether the button is currently shown so show and
        /// hide animations do not repeat.
        /// </summary>
        private bool mAnimFlag;
        private bool mAnimState;
        /// <summary>
        /// Reset to false on the connected path before any label reads it, so the HelveticaNeue
        /// family is chosen.
        /// </summary>
        private bool mIsNonJapaneseFontFamily = false;

        protected override string ScreenNameForAnalytics => ScreenNameResources.timer_a;

        /// <summary>
        /// Leaves mTMRData null, so the first successful read builds it from the watch's response.
        /// </summary>
        public UtilityTimerHMSPage()
        {
            Title = AppResources.timer_a;
            mTMRData = null;
            mTimerResultCallback = null;
        }

        /// <summary>
        /// The passed object is kept as is and is what gets written back, so the caller's instance
        /// receives the new values.
        /// </summary>
        public UtilityTimerHMSPage(WatchSettingForTMRData aTMRData,  Action<WatchSettingForTMRData> aTimerResultCallback )
        {
            Title = AppResources.timer_a;
            mTMRData = aTMRData;
            mTimerResultCallback = aTimerResultCallback;
        }

        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            AdobeAnalytics.AdobeMobileAnalytics analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            analytics.ActionStartTimerSetting();

            if (App.Model.IsConnected)
            {
                mWatch = BLEManager.Instance.ConnectingWatch;
                mIsNonJapaneseFontFamily = false;
            }
            else
            {
                // When not connected, no content is built and mWatch is cleared.
                // OnAppearingFinished then goes home.
                mWatch = null;
                return;
            }

            ICasioTheme theme = App.Model.AppTheme();

            // View for Timer setting
            mTimeLabel = new CasioLabel
            {
                AutomationId = "ATLabel_Time",
                TextColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
                FontSize = 18,
                DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR
            };

            AbsoluteLayout.SetLayoutFlags(mTimeLabel, AbsoluteLayoutFlags.YProportional);
            // The label sits 15 units from the left edge, vertically centred (Y proportional 0.5),
            // at its natural size.
            AbsoluteLayout.SetLayoutBounds(mTimeLabel, new Rectangle(15, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            AbsoluteLayout titleLayout = new AbsoluteLayout
            {
                HeightRequest = 55,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL),
                Children = { mTimeLabel }
            };

            mPickerView = new CasioTimePickerView2
            {
                AutomationId = "ATPicker_Time",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
                FontSize = 22,
                NumberColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
            };
            // Reacts only to Time changes: it stores the absolute hour, minute and second,
            // refreshes the label and lets ShowButtonAnimationFromPicker decide on the button.
            mPickerView.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == CasioTimePickerView.TimeProperty.PropertyName)
                {
                    // Math.Abs runs before the uint cast, so a negative component cannot wrap to a
                    // huge unsigned value.
                    mChangeTimerHour = (uint)Math.Abs(mPickerView.Time.Hours);
                    mChangeTimerMin = (uint)Math.Abs(mPickerView.Time.Minutes);
                    mChangeTimerSec = (uint)Math.Abs(mPickerView.Time.Seconds);
                    mTimeLabel.Text = CreateTimeString(mPickerView.Time);
                    // mAnimFlag is read at event time, so changes made before the first successful
                    // read are ignored here.
                    ShowButtonAnimationFromPicker(mSendWatchButton, mAnimFlag);

                }
            };

            StackLayout pickerLayout = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children =
                {
                    new BoxView(){ Style = SettingsStyle.SettingGroupNoTitleStyle() },
                    new CasioSeparator(),
                    titleLayout,
                    new CasioSeparator(),
                    mPickerView,
                    new BoxView
                        {
                            HeightRequest = 60,
                            WidthRequest = 30,
                        },

                    //description
                    new CasioLabel
                    {
                        AutomationId = "ATLabel_Description",
                        Margin = new Thickness(15, 0, 15, 0),
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        NonJapaneseFontFamily = mIsNonJapaneseFontFamily ? CasioLabel.CasioLabelFontFamily.ProFont : CasioLabel.CasioLabelFontFamily.HelveticaNeue, 
                        FontSize = 12,
                        LineSpacingExtra = 3,
                        TextColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
                        Text = AppResources.to_set_in_the_24_2
                    }
                }
            };

            AbsoluteLayout.SetLayoutFlags(pickerLayout, AbsoluteLayoutFlags.All);
            // Fills the whole scroll view (all flags proportional, 0,0,1,1).
            AbsoluteLayout.SetLayoutBounds(pickerLayout, new Rectangle(0, 0, 1, 1));


            ScrollView pickerScrollview = new ScrollView
            {
                Content = pickerLayout
            };

            AbsoluteLayout.SetLayoutFlags(pickerScrollview, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            // Full width, with an absolute height of contents area minus 44 minus the platform
            // margin; for example, a 600-high area on iOS gives 600 - 44 - 20 = 536.
            AbsoluteLayout.SetLayoutBounds(pickerScrollview, new Rectangle(0, 0, 1, App.Model.Navigation.ContentsArea.Height - 44 - TopMarginForPlatform()));

            // Send Watch Button
            mSendWatchButton = new CasioButton
            {
                AutomationId = "ATButton_Setting",
                Style = SettingsStyle.SettingButtonStyle(),
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH),
                Source = ImageOfSendWatch(theme, mWatch.WatchModel),
                NonJapaneseFontFamily = mIsNonJapaneseFontFamily ? CasioLabel.CasioLabelFontFamily.ProFont : CasioLabel.CasioLabelFontFamily.HelveticaNeue,
                FontSize = 14,
                TextColor = theme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
                Text = AppResources.send_setting_to_watch
            };

            // Shows an overlay, copies the picker values into mTMRData, and subscribes to write
            // responses before writing so the reply cannot be missed.
            mSendWatchButton.Clicked += (s, a) =>
            {
                mLoadingOverlay = new LoadingOverlay();
                Navigation.ShowOverlay(mLoadingOverlay);

                mTMRData.Hour = mChangeTimerHour;
                mTMRData.Minute = mChangeTimerMin;
                mTMRData.Second = mChangeTimerSec;

                // Subscribed on every click; it is removed in the write handler's overlay callback
                // or in OnDisappearingStarted.
                mWatch.OnWriteResponse += Watch_OnWriteResponse;
                mWatch.WriteCharacteristic(mTMRData);

                AdobeAnalytics.AdobeMobileAnalytics local_analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
                local_analytics.ActionStartBLECommunication(mWatch.ModelName, AdobeAnalytics.ReasonOfConnection.Ble_setting_timer, "event108");
            };

            AbsoluteLayout.SetLayoutFlags(mSendWatchButton, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            // Pinned to the bottom edge (Y proportional 1) at full width and natural height.
            AbsoluteLayout.SetLayoutBounds(mSendWatchButton, new Rectangle(0, 1, 1, AbsoluteLayout.AutoSize));

            AbsoluteLayout contents = new AbsoluteLayout
            {
                Children =
                {
                    pickerScrollview,
                    mSendWatchButton
                }
            };

            Content = contents;
        }

        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();

            if (!App.Model.IsConnected)
            {
                // No watch is kept while disconnected, so the page goes home.
                if ( mWatch == null )
                {
                    App.Model.BackToHomePage(null, null, false);
                }
                return;
            }

            // This overlay stays until Watch_OnUpdatedResponse hides it.
            mLoadingOverlay = new LoadingOverlay();
            Navigation.ShowOverlay(mLoadingOverlay);

            // Subscribed before the read is issued so the response is not lost.
            mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;
            mWatch.ReadCharacteristic(SETTING_TYPE);
            App.Model.SetWatchSettingMode();
        }

        protected override void OnDisappearingStarted()
        {
            // mWatch is null when the page appeared disconnected, so there is nothing to
            // unsubscribe.
            if (mWatch != null)
            {
                mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
                mWatch.OnWriteResponse -= Watch_OnWriteResponse;
            }

            /// ローディングオーバーレイが表示中の場合は消しておく
            if (mLoadingOverlay != null)
            {
                // Clearing the field also makes the write handler's hide callback skip its own
                // HideOverlay.
                Navigation.HideOverlay(mLoadingOverlay);
                mLoadingOverlay = null;
            }

            // picker でスピンが残留しないように、あえて unfocus にする
            mPickerView?.Unfocus();
            base.OnDisappearingStarted();
        }

        protected override void OnDisappearingFinished()
        {
            base.OnDisappearingFinished();

            // Release animation flag
            mAnimFlag = false;
            mAnimState = false;

            // Dropping the content forces OnAppearingStarted to rebuild every view on the next
            // appearance.
            Content = null;

        }

        public override bool VerifyLayoutCompletion()
        {
            return base.VerifyStackLayoutCompletion();
        }

        //********************************************************
        // Action of watch data, read from watch
        //********************************************************
        private async void Watch_OnUpdatedResponse(object sender, UpdatedResponseEventArgs e)
        {
            // Responses for other targets are left for other subscribers, and this handler stays
            // subscribed.
            if (e.Target != SETTING_TYPE)
            {
                return;
            }

            if (e.Result == GattResult.Success)
            {
                if (mTMRData == null)
                {
                    // e.Value holds the raw characteristic bytes; an object given to the
                    // constructor is never overwritten from a read.
                    mTMRData = new WatchSettingForTMRData(e.Value);
                }

                mSelectTimerHour = mTMRData.Hour;
                mSelectTimerMin = mTMRData.Minute;
                mSelectTimerSec = mTMRData.Second;
                mChangeTimerHour = mSelectTimerHour;
                mChangeTimerMin = mSelectTimerMin;
                mChangeTimerSec = mSelectTimerSec;

                // For example, 1 h 5 min 9 s gives "1:05'09".
                mTimeLabel.Text = CreateTimeString(mSelectTimerHour, mSelectTimerMin, mSelectTimerSec);
                TimeSpan time = new TimeSpan((int)mSelectTimerHour, (int)mSelectTimerMin, (int)mSelectTimerSec);
                // This raises PropertyChanged, but mAnimFlag is still false, so the send button
                // stays hidden.
                mPickerView.Time = time;

                // Animation flag
                mAnimFlag = true;
            }

            // The overlay is hidden whether or not the read succeeded.
            if (mLoadingOverlay != null)
            {
                Navigation.HideOverlay(mLoadingOverlay);
                mLoadingOverlay = null;
            }

            // One-shot: each appearance subscribes again before its read.
            mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;

            // When the alert reports false, the page returns to home.
            var result = await DisplayReadResponseAlert(e.Result);
            if (!result)
            {
                App.Model.BackToHomePage(null, null, false);
            }
        }

        //********************************************************
        // Action of watch data, write to watch
        //********************************************************
        private void Watch_OnWriteResponse(object sender, WriteResponseEventArgs e)
        {
            if (e.Target != SETTING_TYPE)
            {
                return;
            }

            // Passed to RequestHide below to pick the overlay's success or failure ending.
            var isSuccess = false;

            if (e.Result == GattResult.Success)
            {
                // Refresh screen (timer)
                HideSettingButtonAnimation(mSendWatchButton);
                mAnimState = false;

                // The callback runs after mTMRData already holds the written values but before the
                // stored values and label are refreshed.
                mTimerResultCallback?.Invoke(mTMRData);
                mSelectTimerHour = mTMRData.Hour;
                mSelectTimerMin = mTMRData.Minute;
                mSelectTimerSec = mTMRData.Second;
                mChangeTimerHour = mSelectTimerHour;
                mChangeTimerMin = mSelectTimerMin;
                mChangeTimerSec = mSelectTimerSec;

                // The picker already shows these values, so only the label and the comparison
                // baseline change.
                mTimeLabel.Text = CreateTimeString(mSelectTimerHour, mSelectTimerMin, mSelectTimerSec);
                isSuccess = true;
            }

            AdobeAnalytics.AdobeMobileAnalytics analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            if (e.Result == GattResult.Success)
            {
                analytics.ActionSuccessBLECommunication(null, "event118");
                analytics.TrackState(AdobeAnalytics.AdobeTrackState.Set_Watch_A_Timer, null);
            }
            else
            {
                analytics.ActionFailedBLECommunication();
            }

            if (mLoadingOverlay != null)
            {
                // The write handler is unsubscribed only inside this callback; if no overlay
                // exists, it stays subscribed until the page disappears.
                mLoadingOverlay.RequestHide(async () =>
                {
                    mWatch.OnWriteResponse -= Watch_OnWriteResponse;
                    // Checked again because OnDisappearingStarted may have cleared the overlay
                    // before this callback runs.
                    if (mLoadingOverlay != null)
                    {
                        Navigation.HideOverlay(mLoadingOverlay);
                        mLoadingOverlay = null;
                    }
                    await DisplayWriteResponseAlert(e.Result);
                }, isSuccess);
            }
        }

        public void ShowButtonAnimationFromPicker(CasioButton aSendWatchButton, bool aAnimFlag )
        {
            if (aAnimFlag == false)
            {
                return;
            }

            // Compares formatted strings, which differ whenever hour, minute or second differ; for
            // example, a picker at 1:05'09 against a stored 1:05'00 shows the button, and moving
            // back to 1:05'00 hides it.
            if (CreateTimeString(mPickerView.Time).CompareTo(CreateTimeString(mSelectTimerHour, mSelectTimerMin, mSelectTimerSec)) != 0)
            {
                // Show send setting button to watch
                if (mAnimState == false)
                {
                    this.ShowSettingButtonAnimation(aSendWatchButton);
                    mAnimState = true;
                }
            }
            else
            {
                // Hide send setting button to watch
                if (mAnimState == true)
                {
                    HideSettingButtonAnimation(aSendWatchButton);
                    mAnimState = false;
                }
            }
        }

        // Inner Method
        private string CreateTimeString(TimeSpan aTimeSpan)
        {
            // Minutes and seconds are zero-padded to two digits while hours are not, so 0 h 3 min
            // 7 s becomes "0:03'07".
            var mins = aTimeSpan.Minutes.ToString(CULTUREINFO_US).PadLeft(2, '0');
            var secs = aTimeSpan.Seconds.ToString(CULTUREINFO_US).PadLeft(2, '0');

            // Only the Hours component is used, and Math.Abs keeps a negative span from printing a
            // minus sign.
            var hours = Math.Abs(aTimeSpan.Hours).ToString(CULTUREINFO_US);
            return $"{hours}:{mins}\'{secs}";
        }

        // Inner Method
        private string CreateTimeString(uint aHour, uint aMin, uint aSec)
        {
            // Same format as the TimeSpan overload, so strings from the picker and from stored
            // values compare equal when the values match.
            var hours = aHour.ToString(CULTUREINFO_US);
            var mins = aMin.ToString(CULTUREINFO_US).PadLeft(2, '0'); 
            var secs = aSec.ToString(CULTUREINFO_US).PadLeft(2, '0');

            return $"{hours}:{mins}\'{secs}";
        }

         private double TopMarginForPlatform()
        {
            // Supplies the 20-unit iOS top margin subtracted from the scroll view height; other
            // platforms use 0.
            if (Device.RuntimePlatform == Device.iOS)
            {
                return 20.0f;
            }
            else
            {
                return 0.0f;
            }
        }
    }
}
