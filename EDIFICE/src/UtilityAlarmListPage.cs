/*
 * Shows the five countdown alarms and the time signal stored on the connected watch as tappable
 * rows, and opens their setting pages. When appearing starts, the page takes the connecting watch
 * and builds the rows, but only while a watch is connected. When appearing finishes, it shows a
 * loading overlay and subscribes to the watch's responses. It then reads the name and the setting
 * of alarm 1, then alarm 2, and so on up to alarm 5. Once every reply has arrived it unsubscribes,
 * hides the overlay and copies the stored data into the rows. The setting pages hand their results
 * back through callbacks that overwrite the same arrays, and disappearing drops the subscription,
 * the overlay, the content and the watch.
 */
using System;
using Xamarin.Forms;
using CASIO_UI_Kit;
using CASIO_Lib;
using EDIFICE.Resx;
using System.Globalization;
using System.Linq;
using AdobeAnalytics;


namespace EDIFICE
{
    /// <summary>
    /// The rows are built in InitLayout and filled by UpdateData only after the name and setting
    /// arrays have been read for all five alarms.
    /// </summary>
    public class UtilityAlarmListPage : GshockAppPage
    {
        /// <summary>
        /// Row for one alarm: an ON/OFF label, the alarm name, the time (right-aligned to a fixed
        /// edge), date or repeat text beside it, and a disclosure arrow. LayoutContent must run
        /// before UpdateData, because UpdateData places its labels using the stored height and the
        /// measured width of the time column.
        /// </summary>
        private class AlarmButton : CasioCompoundControl
        {
            // Properties for setting
            public int AlarmNumber {get; set;}
            /// <summary>
            /// The start date, time and repeat flags are copied in from the watch setting data and
            /// are read only by UpdateData when it builds the time and date texts.
            /// </summary>
            public int StartYear {get; set;}
            public int StartMonth {get; set;}
            public int StartDay {get; set;}
            public int StartHour {get; set;}
            public int StartMinute {get; set;}
            public bool IsRepeatEveryYear {get; set;}
            public bool IsRepeatEveryMonth {get; set;}
            public bool IsRepeatEveryDay {get; set;}

            private double mWidth;
            private double mHeight;
            private double mDescriptionWidth;
            private CasioLabel Switch {get; set;}
            private CasioLabel Caption {get; set;}
            private CasioImage DisclosureIcon {get; set;}
            private CasioLabel Description {get; set;}
            private CasioLabel Information {get; set;}

            /// <summary>
            /// Defaults to on, so a row shows the on colours until UpdateData runs with real data.
            /// </summary>
            private bool mAlarmSwitch { get; set;} = true;
            private CountDownAlarmSetType mSetType {get; set;} = CountDownAlarmSetType.OneTimeAlarm;
            public CountDownAlarmSetType SetType
            {
                set{ mSetType = value; }
                get{ return mSetType; }
            }
            public string CaptionText
            {
                set{ Caption.Text = value; }
            }
            public string SwitchAutomationId
            {
                set { Switch.AutomationId = value; }
            }

            public string CaptionAutomationId
            {
                set { Caption.AutomationId = value; }
            }

            public void UpdateCaptionColor()
            {
                Caption.TextColor = Color.FromRgb(52, 113, 234);
            }

            public string DescriptionText
            {
                set{ Description.Text = value; }
            }

            /// <summary>
            /// Off alarms draw their time in grey and on alarms in white. The next method does the
            /// same for the date text, so both labels always change colour together.
            /// </summary>
            public void UpdateDescriptionColor()
            {
                Color color = Color.White;
                if (!mAlarmSwitch)
                {
                    color = Color.FromRgb(94, 103, 122);
                }
                Description.TextColor = color;
            }

            public string DescriptionAutomationId
            {
                set { Description.AutomationId = value; }
            }

            public void UpdateInformationColor()
            {
                Color color = Color.White;
                if (!mAlarmSwitch)
                {
                    color = Color.FromRgb(94, 103, 122);
                }
                Information.TextColor = color;
            }

            public string InformationAutomationId
            {
                set { Information.AutomationId = value; }
            }

            public String InformationText
            {
                set
                {
                    Information.Text = value; 
                }
            }

            public bool AlarmSwitch
            {
                get { return mAlarmSwitch; }
                set { mAlarmSwitch = value; }
            }

            /// <summary>
            /// Creates the four labels and the arrow image with their fonts and colours, and adds
            /// them as children of the compound control. Their positions are set later by
            /// LayoutContent and UpdateData.
            /// </summary>
            public AlarmButton()
            {
                CasioTheme theme = App.Model.AppTheme();
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL);

                Switch = new CasioLabel
                {
                    TextColor = Color.FromRgb(52, 113, 234),
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    FontAttributes = FontAttributes.Italic,
                    FontSize = 19.0,
                    Text = ""
                };
                Children.Add(Switch);

                Caption = new CasioLabel
                {
                    TextColor = Color.FromRgb(52, 113, 234),
                    DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
                    FontSize = 15.0,
                    HorizontalTextAlignment = TextAlignment.End,
                    Text = "Caption"
                };
                Children.Add(Caption);

                DisclosureIcon = new CasioImage
                {
                    WidthRequest = 10.0,
                    HeightRequest = 15.0,
                    Source = "cmn_cell_disclosure_indicator"
                };
                Children.Add(DisclosureIcon);

                Description = new CasioLabel
                {
                    TextColor = Color.White,
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    FontSize = 25.0,
                    Text = "18:00"
                };
                Children.Add(Description);

                Information = new CasioLabel
                {
                    TextColor = Color.White,
                    DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
                    FontSize = 11.0,
                    Text = "Information"
                };
                Children.Add(Information);
            }

            /// <summary>
            /// Records the row size and measures a reference time string, so that UpdateData can
            /// right-align any time to the same edge. It also places the arrow, which does not
            /// depend on the data.
            /// </summary>
            public void LayoutContent(double width, double height)
            {
                IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();
                mWidth = width;
                mHeight = height;

                /*
                 * Get description width
                 * We fix the position of description and information label to right coner.
                 * That's why we have to get description width.
                 */
                string str = Description.Text;
                // The label is given DESCRIPTION_STRING only to measure it in the label's own
                // font. Its previous text is put back right after the measurement.
                Description.Text = DESCRIPTION_STRING;
                mDescriptionWidth = utils.GetMeasureText(Description);
                Description.Text = str;

                // Init value
                CaptionText = " ";
                // Single spaces are set rather than empty strings, so each label keeps some text
                // until UpdateData fills it.
                DescriptionText = " ";
                InformationText = " ";
                Switch.Text = " ";


                // Position of disclosure icon at fixed position
                Rectangle disclosureLayoutBounds = new Rectangle(mWidth - RIGHT_MARGIN - ITALIC_PADDING, (mHeight - RIGHT_MARGIN) / 2.0, 10.0, 15.0);
                // The arrow sits 25 points (RIGHT_MARGIN plus ITALIC_PADDING) left of the right
                // edge. Because RIGHT_MARGIN equals the 15-point icon height, (height - 15) / 2
                // centres it: for a 70-point row, y = 27.5.
                AbsoluteLayout.SetLayoutFlags(DisclosureIcon, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(DisclosureIcon, disclosureLayoutBounds);
            }

            /// <summary>
            /// Sets the switch text and colours from AlarmSwitch, then lays out the name above the
            /// row's middle, the time below it, and the date text baseline-aligned to the right of
            /// the time. The date text depends on SetType.
            /// </summary>
            public void UpdateData()
            {
                IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();

                // Alarm Caption
                UpdateDescriptionColor();
                UpdateInformationColor();

                if (mAlarmSwitch)
                {
                    Switch.TextColor = Color.FromRgb(52, 113, 234);
                    Switch.Text = AppResources.on_a;
                }
                else
                {
                    Switch.TextColor = Color.FromRgb(94, 103, 122);
                    Switch.Text = AppResources.off_a;
                }

                // Switch x = content width - (text width + 10) - 10 - 10 - 15. For example, a
                // width of 375 and text 25 points wide give x = 375 - 35 - 35 = 305. The switch is
                // centred vertically in the row.
                double height = utils.GetHeight2(Switch);
                double switchWidth = utils.GetMeasureText(Switch) + ITALIC_PADDING;
                Rectangle switchLayoutBounds = new Rectangle(
                    App.Model.Navigation.ContentsArea.Width - switchWidth - ITALIC_PADDING - ITALIC_PADDING - RIGHT_MARGIN,
                    (mHeight - height) / 2.0,
                    switchWidth,
                    AbsoluteLayout.AutoSize
                );

                AbsoluteLayout.SetLayoutFlags(Switch, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(Switch, switchLayoutBounds);

                // The name's baseline ends 8 points above the row's middle: top = height/2 - 8 -
                // labelHeight + descent. For example, 35 - 8 - 18 + 4 = 13.
                height = utils.GetHeight2(Caption);
                double space = utils.GetFontMetricsDescent(Caption.DesignFont, Caption.FontSize);
                double top = mHeight / 2.0 - 8.0 - height + space;

                Rectangle caption1LayoutBounds = new Rectangle(
                    LEFT_MARGIN,
                    top,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize
                );

                AbsoluteLayout.SetLayoutFlags(Caption, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(Caption, caption1LayoutBounds);

                // Alarm time
                Description.Text = CreateTimeString(StartHour, StartMinute);
                // x = LEFT_MARGIN + reference width - actual width, so every time ends at the same
                // right edge. For example, with a reference width of 60, a "9:05" that is 48 wide
                // starts at 15 + 60 - 48 = 27.
                double width = utils.GetMeasureText(Description);
                top = mHeight / 2.0 + 1.0 - 5.0;
                Rectangle description1LayoutBounds = new Rectangle(
                    LEFT_MARGIN + mDescriptionWidth - width,
                    top,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize
                );

                AbsoluteLayout.SetLayoutFlags(Description, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(Description, description1LayoutBounds);

                // Information
                double spaceDesc = utils.GetFontMetricsDescent(Description.DesignFont, Description.FontSize);
                double spaceInfo = utils.GetFontMetricsDescent(Information.DesignFont, Information.FontSize);
                // Both labels start from the same top; the date label is shifted further down
                // below.
                double heightDesc = utils.GetHeight2(Description);
                top = mHeight / 2.0 + 1.0 - 5.0;
                switch(mSetType)
                {
                    // A one-time alarm shows no date text. A daily alarm shows only the daily
                    // label. Only a schedule alarm formats its date, using its repeat flags.
                    case CountDownAlarmSetType.OneTimeAlarm:
                        Information.Text = "";
                        break;
                    case CountDownAlarmSetType.DailyAlarm:
                        Information.Text = AppResources.daily_a;
                        break;
                    case CountDownAlarmSetType.ScheduleAlarm:
                        Information.Text = UtilityAlarmSettingPage.CreateDateTimeString(
                            StartYear,
                            StartMonth,
                            StartDay,
                            StartHour,
                            StartMinute,
                            IsRepeatEveryYear,
                            IsRepeatEveryMonth,
                            IsRepeatEveryDay,
                            false
                        );
                        break;
                }

                width = utils.GetMeasureText(Information);
                double heightInfo = utils.GetHeight2(Information);
                // Adds the difference between the two labels' ascent parts (height minus descent),
                // so their baselines line up. For example, time 30/6 and date 13/3 give 24 - 10 =
                // 14, so the top goes from 31 to 45.
                top += heightDesc - spaceDesc - (heightInfo - spaceInfo);

                // The date text starts 7 points after the fixed right edge of the time column,
                // whatever the width of the current time.
                Rectangle informationLayoutBounds = new Rectangle(
                    LEFT_MARGIN + mDescriptionWidth + 7.0,
                    top,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize
                );

                AbsoluteLayout.SetLayoutFlags(Information, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(Information, informationLayoutBounds);


            }

            /// <summary>
            /// Subtracts the second span from the first and returns only the whole days of the
            /// result. For example, 2 days 5 hours minus 1 day 8 hours gives 0 days 21 hours, and
            /// so returns 0.
            /// </summary>
            public int CalcSubstructTime(TimeSpan aTime1, TimeSpan aTime2)
            {
                TimeSpan l_time1 = new TimeSpan(aTime1.Days,0,0,0);
                TimeSpan l_time2 = new TimeSpan(aTime2.Days,0,0,0);
                TimeSpan l_result = aTime1.Subtract(aTime2);
                return l_result.Days;
            }

            /// <summary>
            /// Drops the time of day from both values before subtracting, so the result counts
            /// calendar-day boundaries. For example, the 2nd at 00:10 minus the 1st at 23:50 gives
            /// 1, although only 20 minutes lie between them.
            /// </summary>
            public int CalcSubstructDay(DateTime aTime1, DateTime aTime2)
            {
                DateTime l_time1 = new DateTime(aTime1.Year, aTime1.Month, aTime1.Day);
                DateTime l_time2 = new DateTime(aTime2.Year, aTime2.Month, aTime2.Day);
                TimeSpan l_result = l_time1.Subtract(l_time2);
                return l_result.Days;

            }

            /// <summary>
            /// Formats with the en-US culture so the digits do not depend on the device locale.
            /// Only the minutes are padded: hour 9 and minute 5 give "9:05", and hour 18 with
            /// minute 30 gives "18:30".
            /// </summary>
            public string CreateTimeString(int aHour, int aMin)
            {
                string l_min;
                // ITALIC_PADDING is 10, so minutes 0 to 9 get a leading zero.
                if (aMin < ITALIC_PADDING)
                {
                    l_min = "0" + (aMin).ToString(CULTUREINFO_US);
                }
                else
                {
                    l_min = (aMin).ToString(CULTUREINFO_US);
                }

                return (aHour).ToString(CULTUREINFO_US) + ":" + l_min;
            }

        }

        /// <summary>
        /// Row for the time signal: a caption, an ON/OFF label and the arrow. The caption is placed
        /// once in LayoutContent, and only the switch changes in UpdateData.
        /// </summary>
        private class SignalButton : CasioCompoundControl
        {
            private double mWidth;
            private double mHeight;
            private CasioLabel Switch {get; set;}
            private CasioLabel Caption {get; set;}
            private CasioImage DisclosureIcon {get; set;}

            public string CaptionText
            {
                set{ Caption.Text = value; }
            }
            public string SwitchAutomationId
            {
                set { Switch.AutomationId = value; }
            }

            public string CaptionAutomationId
            {
                set { Caption.AutomationId = value; }
            }

            public void UpdateCaptionColor()
            {
                Caption.TextColor = Color.FromRgb(52, 113, 234);
            }

            /// <summary>
            /// Defaults to on until UpdateData applies the value of IsSetSignal read from alarm 1's
            /// setting.
            /// </summary>
            private bool mSignalSwitch { get; set;} = true;
            public bool SignalSwitch
            {
                get { return mSignalSwitch; }
                set { mSignalSwitch = value; }
            }

            public SignalButton()
            {
                CasioTheme theme = App.Model.AppTheme();
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL);

                Switch = new CasioLabel
                {
                    TextColor = Color.FromRgb(52, 113, 234),
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    FontAttributes = FontAttributes.Italic,
                    FontSize = 19.0,
                    Text = ""
                };
                Children.Add(Switch);

                Caption = new CasioLabel
                {
                    TextColor = Color.FromRgb(52, 113, 234),
                    DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
                    FontSize = 15.0,
                    HorizontalTextAlignment = TextAlignment.End,
                    Text = ""
                };
                Children.Add(Caption);

                DisclosureIcon = new CasioImage
                {
                    WidthRequest = 10.0,
                    HeightRequest = 15.0,
                    Source = "cmn_cell_disclosure_indicator"
                };
                Children.Add(DisclosureIcon);
            }

            /// <summary>
            /// Places the arrow the same way the alarm row does, and centres the caption
            /// vertically. CaptionText must already be set at this point, because the caption's
            /// height is measured here.
            /// </summary>
            public void LayoutContent(double width, double height)
            {
                IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();
                mWidth = width;
                mHeight = height;

                // Position of disclosure icon at fixed position
                Rectangle disclosureLayoutBounds = new Rectangle(mWidth - RIGHT_MARGIN - ITALIC_PADDING, (mHeight - RIGHT_MARGIN) / 2.0, 10.0, 15.0);
                AbsoluteLayout.SetLayoutFlags(DisclosureIcon, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(DisclosureIcon, disclosureLayoutBounds);


                double captionHeight = utils.GetHeight2(Caption);
                double top = (mHeight - captionHeight) / 2.0;

                Rectangle Caption1LayoutBounds = new Rectangle(
                    LEFT_MARGIN,
                    top,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize
                );

                AbsoluteLayout.SetLayoutFlags(Caption, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(Caption, Caption1LayoutBounds);

            }

            /// <summary>
            /// Uses the same switch colours, texts and right-hand placement as the alarm row,
            /// centred in this shorter row.
            /// </summary>
            public void UpdateData()
            {
                IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();

                if (mSignalSwitch)
                {
                    Switch.TextColor = Color.FromRgb(52, 113, 234);
                    Switch.Text = AppResources.on_a;
                }
                else
                {
                    Switch.TextColor = Color.FromRgb(94, 103, 122);
                    Switch.Text = AppResources.off_a;
                }

                double height = utils.GetHeight2(Switch);
                double switchWidth = utils.GetMeasureText(Switch) + ITALIC_PADDING;
                Rectangle switchLayoutBounds = new Rectangle(
                    App.Model.Navigation.ContentsArea.Width - switchWidth - ITALIC_PADDING - ITALIC_PADDING - RIGHT_MARGIN,
                    (mHeight - height) / 2.0,
                    switchWidth,
                    AbsoluteLayout.AutoSize
                );

                AbsoluteLayout.SetLayoutFlags(Switch, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(Switch, switchLayoutBounds);

            }
        }

        protected override string ScreenNameForAnalytics => ScreenNameResources.alarm;
        /// <summary>
        /// Size of the three parallel arrays. Slot i holds alarm number i + 1.
        /// </summary>
        private const int MULTI_ALARM_NUM = 5;
        /// <summary>
        /// Fixed culture for number formatting, used by CreateTimeString.
        /// </summary>
        private static readonly CultureInfo CULTUREINFO_US = new CultureInfo("en-US");
        private const int ITALIC_PADDING = 10;
        private const int SIGNAL_ALARM_NO = 1;
        /// <summary>
        /// Bit flags for the two reads still pending for the current alarm. Bit 0 stands for the
        /// name and bit 1 for the setting, so 3 means both are still outstanding.
        /// </summary>
        private const int ReadCountDownAlarmNameFlag = 1;
        private const int ReadCountDownAlarmSettingFlag = 1<<1;
        private ConnectingWatch mWatch;
        /// <summary>
        /// Cleared bit by bit in the response handler. When it reaches 0, both replies for
        /// mCountDownAlarmNo have arrived.
        /// </summary>
        private int mReadCharacteristicFlags;
        /// <summary>
        /// One-based number of the alarm being read. The arrays are indexed with this value minus
        /// 1.
        /// </summary>
        private int mCountDownAlarmNo;
        /// <summary>
        /// Filled by the response handler, and overwritten by CountDownAlarmResultCallback when an
        /// alarm setting page returns.
        /// </summary>
        private WatchCountDownAlarmNameData[] mCountDownAlarmNameData = new WatchCountDownAlarmNameData[MULTI_ALARM_NUM];
        private WatchSettingForCountDownAlarmData[] mCountDownAlarmSettingData = new WatchSettingForCountDownAlarmData[MULTI_ALARM_NUM];
        private AlarmButton[] mAlarmButton = new AlarmButton[MULTI_ALARM_NUM];
        private SignalButton mSigButton;
        private const String DESCRIPTION_STRING = "10:00";
        private const double LEFT_MARGIN = 15.0;
        private const double RIGHT_MARGIN = 15.0;
        private LoadingOverlay mLoadingOverlay;

        public UtilityAlarmListPage()
        {
            Title = AppResources.alarm;
        }

        /// <summary>
        /// Builds the rows only when connected. Otherwise mWatch stays null, which
        /// OnAppearingFinished uses to decide whether to go back home.
        /// </summary>
        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();
            if(!App.Model.IsConnected)
            {
                return;
            }
            mWatch = CASIO_Lib.BLEManager.Instance.ConnectingWatch;
            InitLayout();

        }
        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();
            // When the watch is not connected, the page leaves, as no watch was taken in
            // OnAppearingStarted.
            if(!App.Model.IsConnected)
            {
                if(null == mWatch)
                {
                    App.Model.BackToHomePage();
                }
                return;
            }
            // Subscribes before issuing the reads so that no reply is missed. It then requests
            // both characteristics for alarm 1, and the handler moves through the remaining alarms
            // one at a time.
            if(null != mWatch)
            {
                mLoadingOverlay = new LoadingOverlay();
                Navigation.ShowOverlay(mLoadingOverlay);
                mCountDownAlarmNo = 1; // alarm
                mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;
                mReadCharacteristicFlags = ReadCountDownAlarmNameFlag|ReadCountDownAlarmSettingFlag;
                mWatch.ReadCharacteristic(WatchConstants.GattTarget.CountDownAlarmNameData, mCountDownAlarmNo);
                mWatch.ReadCharacteristic(WatchConstants.GattTarget.CountDownAlarmSettingData, mCountDownAlarmNo);
            }
        }

        /// <summary>
        /// Handles only the two countdown alarm targets and ignores every other response. A success
        /// stores the value in the slot of the current alarm and clears that read's bit. The two
        /// replies may arrive in either order.
        /// </summary>
        private async void Watch_OnUpdatedResponse(object sender,UpdatedResponseEventArgs e)
        {
            if( WatchConstants.GattTarget.CountDownAlarmNameData != e.Target  && 
                WatchConstants.GattTarget.CountDownAlarmSettingData != e.Target)
            {
                return;
            }
            if(null != mWatch)
            {
                if(WatchConstants.GattResult.Success == e.Result)
                {
                    if(e.Target == WatchConstants.GattTarget.CountDownAlarmNameData)
                    {
                        mCountDownAlarmNameData[mCountDownAlarmNo-1] = new WatchCountDownAlarmNameData(e.Value);
                        mReadCharacteristicFlags = mReadCharacteristicFlags & (~ReadCountDownAlarmNameFlag);
                    }
                    else if(e.Target == WatchConstants.GattTarget.CountDownAlarmSettingData)
                    {
                        mCountDownAlarmSettingData[mCountDownAlarmNo-1] = new WatchSettingForCountDownAlarmData(e.Value);
                        mReadCharacteristicFlags = mReadCharacteristicFlags & (~ReadCountDownAlarmSettingFlag);
                    }
                    // Only after both the name and the setting for this alarm have arrived does
                    // the reading move to the next alarm number.
                    if(0 == mReadCharacteristicFlags)
                    {
                        mCountDownAlarmNo++;
                        // For example, after alarm 5 is complete the number becomes 6, which is
                        // above MULTI_ALARM_NUM, so reading stops and the rows are filled.
                        if(mCountDownAlarmNo <= MULTI_ALARM_NUM)
                        {
                            mReadCharacteristicFlags = ReadCountDownAlarmNameFlag|ReadCountDownAlarmSettingFlag;
                            mWatch.ReadCharacteristic(WatchConstants.GattTarget.CountDownAlarmNameData, mCountDownAlarmNo);
                            mWatch.ReadCharacteristic(WatchConstants.GattTarget.CountDownAlarmSettingData, mCountDownAlarmNo);
                        }
                        else
                        {
                            // Unsubscribes first, so any later response from the watch no longer
                            // reaches this page, then hides the overlay and fills the rows.
                            mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
                            if(null != mLoadingOverlay)
                            {
                                Navigation.HideOverlay(mLoadingOverlay);
                                mLoadingOverlay = null;
                            }
                            UpdateData();
                        }
                    }
                }
                else
                {
                    // On a failed read the overlay is removed before awaiting the alert. If the
                    // alert returns false, the app goes back to the home page.
                    if(null != mLoadingOverlay)
                    {
                        Navigation.HideOverlay(mLoadingOverlay);
                        mLoadingOverlay = null;
                    }
                    var result = await DisplayReadResponseAlert(e.Result);
                    if (!result) {
                        App.Model.BackToHomePage();
                    }
                }

            }
        }

        /* Refresh alarm information  */
        private void UpdateData()
        {
            // Copies each alarm's name and setting into its row and redraws it. The arrays are
            // read by index, so all five slots must have been filled first.
            for(int i = 0; i < MULTI_ALARM_NUM; i ++)
            {

                int l_index = i;

                //Alarm情報を更新
                WatchSettingForCountDownAlarmData l_settingData = mCountDownAlarmSettingData[l_index];

                mAlarmButton[l_index].CaptionText = mCountDownAlarmNameData[l_index].CountDownAlarmName;

                mAlarmButton[l_index].AlarmSwitch = l_settingData.IsCountDownAlarmOn;
                mAlarmButton[l_index].SetType = l_settingData.CountDownAlarmSetType;
                mAlarmButton[l_index].StartYear = l_settingData.StartYear;
                mAlarmButton[l_index].StartMonth = l_settingData.StartMonth;
                mAlarmButton[l_index].StartDay = l_settingData.StartDay;
                mAlarmButton[l_index].StartHour = l_settingData.StartHour;
                mAlarmButton[l_index].StartMinute = l_settingData.StartMinute;
                mAlarmButton[l_index].IsRepeatEveryYear = l_settingData.IsRepeatEveryYear;
                mAlarmButton[l_index].IsRepeatEveryMonth = l_settingData.IsRepeatEveryMonth;
                mAlarmButton[l_index].IsRepeatEveryDay = l_settingData.IsRepeatEveryDay;
                mAlarmButton[l_index].UpdateData();


                // The time signal state is read only from the setting whose CountDownAlarmNo is 1,
                // that is, alarm 1.
                if(1 == l_settingData.CountDownAlarmNo)
                {
                    // SignalボタンにもSignalの情報を反映
                    bool signalUse = l_settingData.IsSetSignal;
                    mSigButton.SignalSwitch = signalUse;
                    mSigButton.UpdateData();
                }
            }
        }

        /// <summary>
        /// Detaches the handler and removes any overlay still shown, so an unfinished read sequence
        /// does not update a page that is leaving.
        /// </summary>
        protected override void OnDisappearingStarted()
        {
            if(null != mWatch)
            {
                mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
            }
            if(null != mLoadingOverlay)
            {
                Navigation.HideOverlay(mLoadingOverlay);
                mLoadingOverlay = null;
            }
            base.OnDisappearingStarted();
        }
        
        protected override void OnDisappearingFinished()
        {
            base.OnDisappearingFinished();
            // The content and the watch are dropped when the page disappears. InitLayout builds
            // fresh rows on the next appearing, and the data is read again from the watch.
            Content = null;
            mWatch = null;
        }
        #region Layout

        /* Setup Alarm Layout */
        private void InitLayout()
        {
            ICasioTheme theme = App.Model.AppTheme();

            // Stacks five 70-point alarm rows, each followed by a separator, then a separator with
            // 15 points of top margin, the 43-point signal row and a final separator. The stack
            // sits inside a scroll view within an absolute layout.
            StackLayout stackLayout = new StackLayout
            {
                Spacing = 0.0
            };

            for (int i = 0; i < MULTI_ALARM_NUM; i++)
            {
                // The one-based number is used only to build the automation ids, such as
                // "ATButton_Alarm3" for slot 2.
                int l_alarmNo = i+1;
                mAlarmButton[i] = new AlarmButton
                {
                    HeightRequest = 70.0,
                    WidthRequest = App.Model.Navigation.ContentsArea.Width,
                    AutomationId = "ATButton_Alarm" + l_alarmNo.ToString(),
                    SwitchAutomationId = "ATLabel_AlarmSwitch" + l_alarmNo.ToString(),
                    CaptionAutomationId = "ATLabel_AlarmTitle" + l_alarmNo.ToString(),
                    DescriptionAutomationId = "ATLabel_AlarmTime" + l_alarmNo.ToString(),
                    InformationAutomationId = "ATLabel_AlarmDate" + l_alarmNo.ToString()
                };
                mAlarmButton[i].Clicked += MAlarmButtonInfoView_Clicked;
                // Each row's fixed parts are laid out at once. The data-dependent labels wait for
                // UpdateData after the reads finish.
                mAlarmButton[i].LayoutContent(App.Model.Navigation.ContentsArea.Width, mAlarmButton[i].HeightRequest);
                stackLayout.Children.Add(mAlarmButton[i] as CasioCompoundControl);

                CasioSeparator sep = new CasioSeparator();
                stackLayout.Children.Add(sep);
            }

            CasioSeparator separator = new CasioSeparator{
                Margin = new Thickness(0, 15, 0, 0)
            };
            stackLayout.Children.Add(separator);

            mSigButton = new SignalButton
            {
                HeightRequest = 43.0,
                WidthRequest = App.Model.Navigation.ContentsArea.Width,
                AutomationId = "ATButton_Signal",
                SwitchAutomationId = "ATLabel_SignalSwitch",
                CaptionAutomationId = "ATLabel_SignalTitle",
                CaptionText = AppResources.signal
            };
            mSigButton.Clicked += MSignalButtonInfoView_Clicked;
            // CaptionText was set in the initializer, so LayoutContent measures the real signal
            // caption when it centres it.
            mSigButton.LayoutContent(App.Model.Navigation.ContentsArea.Width, mSigButton.HeightRequest);
            stackLayout.Children.Add(mSigButton as CasioCompoundControl);

            CasioSeparator separator2 = new CasioSeparator();
            stackLayout.Children.Add(separator2);

            ScrollView scrollView = new ScrollView
            {
                Content = stackLayout
            };

            AbsoluteLayout absLayout = new AbsoluteLayout
            {
                WidthRequest = App.Model.Navigation.ContentsArea.Width
            };
            absLayout.Children.Add(scrollView);

            Content = absLayout;
        }
        /// <summary>
        /// Builds a 43-point setting row: a label, the switch label supplied by the caller and the
        /// setting indicator image, placed side by side. The automation id is prefixed with
        /// "ATLabel_" for the label and "ATButton_" for the button.
        /// </summary>
        public static CasioSettingLineButton CreateLineButton(string aText,CasioLabel aLabelSwitch,string aAutoMationID)
        {
            CasioTheme theme = App.Model.AppTheme();

            CasioLabel label = new CasioLabel
            {
                AutomationId = "ATLabel_" + aAutoMationID,
                Text = aText,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                DesignFont = CasioLabel.HIRA_KAKU_PRO_N_W6,
                FontSize = 18.0,
                TextColor = Color.FromRgb(52, 113, 234)
            };

            StackLayout l_layout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center
            };
            l_layout.Children.Add(label);
            l_layout.Children.Add(aLabelSwitch);
            l_layout.Children.Add(new CasioImage
            {
                VerticalOptions = LayoutOptions.Center,
                Source = theme.GetImageString(AppTheme.IMAGE_SETTING_INDICATOR)
            });
            StackLayout layout = l_layout;

            // Proportional bounds (0,0,1,1) with all flags make the inner stack fill the whole
            // button.
            AbsoluteLayout.SetLayoutFlags(layout,AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(layout, new Rectangle(0,0,1,1));

            CasioSettingLineButton retButton = new CasioSettingLineButton
            {
                AutomationId = "ATButton_" + aAutoMationID,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 43.0,
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL),
                Padding = new Thickness(LEFT_MARGIN,0,RIGHT_MARGIN,0)
            };
            retButton.Children.Add(layout);
            return retButton;
        }
        #endregion
        /// <summary>
        /// Returns the zero-based array index of the row that raised the event, or -1 when the view
        /// is not one of the five alarm rows.
        /// </summary>
        private int FindAlarmNo(View aView){
            int l_alarmNo = -1;
            for(int i = 0;i < MULTI_ALARM_NUM;i ++){
                if(mAlarmButton[i].Equals(aView)){
                    l_alarmNo = i;
                    break;
                }
            }
            return l_alarmNo;
        }
    #region Callback

        private void MAlarmButtonInfoView_Clicked(object sender, EventArgs e)
        {
            // The value is a zero-based index, and it selects the same slot in both data arrays.
            int l_alarmNo = FindAlarmNo((View)sender);
            AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance;
            analytics.ActionStartAlarmSeting(l_alarmNo);

            // The page receives the stored setting and name of this alarm, plus a callback that
            // writes its result back into the arrays.
            UtilityAlarmSettingPage l_page = new UtilityAlarmSettingPage(
                mCountDownAlarmSettingData[l_alarmNo],
                mCountDownAlarmNameData[l_alarmNo],
                CountDownAlarmResultCallback);
            Navigation.Push(l_page, true);
            UpdateData();
        }

        private void MSignalButtonInfoView_Clicked(object sender, EventArgs e)
        {
            // SignalボタンにはNo=0のAlarm設定情報を渡す
            AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance;
            analytics.ActionStartTimeSignalSetting();
            // The signal setting travels with alarm 1's setting data in slot 0, which matches
            // UpdateData reading the signal state from alarm 1.
            UtilityTimeSignalPage l_page = new UtilityTimeSignalPage(mCountDownAlarmSettingData[0], SignalResultCallback);
            Navigation.Push(l_page, true);
            UpdateData();
        }

        // Signalボタンからのページの戻りは、isSetSignalの値をもらう
        public void SignalResultCallback(WatchSettingForCountDownAlarmData aCountDownAlarmData)
        {
            // Only IsSetSignal is taken from the returned data. Every other field of slot 0 keeps
            // the value read from the watch.
            WatchSettingForCountDownAlarmData l_data = mCountDownAlarmSettingData[0];
            l_data.IsSetSignal = aCountDownAlarmData.IsSetSignal;
            mCountDownAlarmSettingData[0] = l_data;
        }

        // Alarmボタンからのページの戻り
        public void CountDownAlarmResultCallback(WatchSettingForCountDownAlarmData aCountDownAlarmData, WatchCountDownAlarmNameData aCountDownAlarmNameData)
        {
            // The returned alarm number must be between 1 and 5, because subtracting 1 gives the
            // array slot. For example, alarm 3 overwrites slot 2 in both arrays.
            mCountDownAlarmSettingData[aCountDownAlarmData.CountDownAlarmNo - 1] = aCountDownAlarmData;
            mCountDownAlarmNameData[aCountDownAlarmData.CountDownAlarmNo - 1] = aCountDownAlarmNameData;
        }

        #endregion

    }
}
