/*
 * Edits one alarm slot on the connected watch and sends it back. When the page finishes appearing
 * it reads the alarm characteristic, parses it into mALMData and takes the chosen slot into
 * mChangeAlarmInfo, the working copy, and mSelectAlarmInfo, the baseline. An on/off switch and two
 * tabs (one-time and daily), each with a time picker, then edit mChangeAlarmInfo, and
 * ShowButtonAnimation compares it with the baseline to highlight the send button. Pressing send
 * stores the edited slot into mALMData and writes the whole data back. OnAppearingStarted must
 * build the controls before OnAppearingFinished starts the read, because the read handler writes
 * into the switch, tabs and pickers.
 */
using System;
using System.ComponentModel;
using System.Linq;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
    internal class UtilityAlarmPage : GshockAppPage, IRadioGroupObserver
    {
        /// <summary>
        /// Single target for both the read and the write; both response handlers return early for
        /// any other target.
        /// </summary>
        private const WatchConstants.GattTarget ALARM_SETTING = WatchConstants.GattTarget.ALARM;

        /// <summary>
        /// Set only when the page appears while connected; stays null if the first appearance
        /// happens while disconnected, which OnAppearingFinished uses to go back home.
        /// </summary>
        private ConnectingWatch mWatch;
        protected ConnectingWatch Watch
        {
            get
            {
                return this.mWatch;
            }
        }

        /// <summary>
        /// Whatever the constructors pass in is replaced by the parsed data once a read succeeds,
        /// and this same object is written to the watch and handed to the result callback.
        /// </summary>
        private WatchSettingForALMData mALMData;
        /// <summary>
        /// Baseline for change detection: the slot as last read or last written successfully.
        /// </summary>
        private AlarmInfo mSelectAlarmInfo;
        /// <summary>
        /// Working copy of the slot, edited by tab clicks, picker changes and the send button, then
        /// stored into mALMData before the write.
        /// </summary>
        private AlarmInfo mChangeAlarmInfo;
        /// <summary>
        /// Slot number; 0 is treated as slot 1 when reading and writing, so the first two
        /// constructors edit slot 1.
        /// </summary>
        private uint mIndex;
        /// <summary>
        /// Called with mALMData only after a successful write; may be null.
        /// </summary>
        private System.Action<WatchSettingForALMData> mAlarmResultCallback;

        private CasioButton mSendWatchButton;

        /// <summary>
        /// Shown during a read and a write, and set back to null once hidden.
        /// </summary>
        private LoadingOverlay mLoadingOverlay;
        /// <summary>
        /// False until the first successful read, so ShowButtonAnimation does nothing while the
        /// page is built and filled and only user changes after that highlight the button.
        /// </summary>
        private bool mAnimFlag = false;
        /// <summary>
        /// Whether the send button highlight is shown now; keeps show and hide from being called
        /// twice in a row.
        /// </summary>
        private bool mAnimState = false;
        /// <summary>
        /// Set to false on each appearance while connected, so the send button takes the Title font
        /// family.
        /// </summary>
        private bool mIsNonJapaneseFontFamily = false;

        private CasioLabel mSwitchLabel;
        private CasioSwitch mAlarmSwitch;
        /// <summary>
        /// Switch state that matches the watch, compared with the live switch to decide the
        /// highlight.
        /// </summary>
        private bool mSelectAlarmSwitch;

        private static readonly System.Globalization.CultureInfo CULTUREINFO_US = new System.Globalization.CultureInfo("en-US");

        /// <summary>
        /// With no data, no callback and index 0, this page edits slot 1 and reports nothing back.
        /// </summary>
        public UtilityAlarmPage()
        {
            this.Title = AppResources.alarm_a;
            this.mALMData = null;
            this.mIndex = 0;
            this.mAlarmResultCallback = null;
        }

        public UtilityAlarmPage(WatchSettingForALMData aALMData, System.Action<WatchSettingForALMData> aAlarmResultCallback)
        {
            this.Title = AppResources.alarm_a;
            this.mALMData = aALMData;
            this.mIndex = 0;
            this.mAlarmResultCallback = aAlarmResultCallback;
        }

        /// <summary>
        /// A null title falls back to the default alarm title.
        /// </summary>
        public UtilityAlarmPage(WatchSettingForALMData aALMData, uint aIndex, System.Action<WatchSettingForALMData> aAlarmResultCallback, string aTitle)
        {
            this.Title = aTitle != null ? aTitle : AppResources.alarm_a;
            this.mALMData = aALMData;
            this.mIndex = aIndex;
            this.mAlarmResultCallback = aAlarmResultCallback;
        }

        /// <summary>
        /// Builds the whole UI only when connected; otherwise it returns with nothing built and
        /// leaves OnAppearingFinished to handle it.
        /// </summary>
        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            if (App.Model.IsConnected)
            {
                this.mWatch = BLEManager.Instance.ConnectingWatch;
                this.mIsNonJapaneseFontFamily = false;
            }
            else
            {
                return;
            }

            var theme = App.Model.AppTheme();
            // Running vertical offset: the switch row sits at 35 with height 45, and adding 55
            // leaves a 10 gap, so the tab area starts at 90.
            double alarmSwitchTop = 35.0;

            this.mSwitchLabel = new CasioLabel
            {
                AutomationId = "ATLabel_Switch",
                Text = AppResources.on_off_settings,
                TextColor = Color.FromRgb(0x99, 0x99, 0x99),
                FontSize = 11,
            };

            // AlarmSwitch
            this.mAlarmSwitch = new CasioSwitch
            {
                AutomationId = "ATSwitch_State",
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0.0, 0.0, 15.0, 0.0),
                TrackOnColor = theme.GetBackgroundColor(CasioSwitch.ThemeKeyTrackOnKey),
                TrackOffColor = theme.GetBackgroundColor(CasioSwitch.ThemeKeyTrackOffKey),
            };
            // Toggling shows or hides the tab area and re-checks the highlight, since a change of
            // switch state alone counts as an edit.
            this.mAlarmSwitch.Toggled += (s, a) =>
            {
                this.mLayoutTab.IsVisible = this.mAlarmSwitch.IsToggled;
                this.ShowButtonAnimation(this.mSendWatchButton, this.mAnimFlag);
            };

            AbsoluteLayout.SetLayoutFlags(this.mAlarmSwitch, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(this.mAlarmSwitch, new Rectangle(0.0, 0.0, 1, 1));

            StackLayout alarmStackLayout = new StackLayout
            {
                BackgroundColor = theme.GetBackgroundColor(CasioSettingLineButton.ThemeKey),
                HeightRequest = 45.0,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    new StackLayout
                    {
                        Margin = new Thickness(15.0, 0.0, 0.0, 0.0),
                        Orientation = StackOrientation.Vertical,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Center,
                        Spacing = 7.0,
                        Children = { mSwitchLabel },
                    },
                    mAlarmSwitch
                }
            };

            AbsoluteLayout.SetLayoutFlags(alarmStackLayout, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(alarmStackLayout, new Rectangle(0.0, alarmSwitchTop, 1, 45.0));
            alarmSwitchTop += 55.0;

            // 送信ボタンを作成
            this.mSendWatchButton = new CasioButton
            {
                AutomationId = "ATButton_Setting",
                Style = SettingsStyle.SettingButtonStyle(),
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH),
                Source = ImageOfSendWatch(theme, this.mWatch.WatchModel),
                FontSize = 14,
                NonJapaneseFontFamily = this.mIsNonJapaneseFontFamily ? CasioLabel.CasioLabelFontFamily.Number : CasioLabel.CasioLabelFontFamily.Title,
                TextColor = theme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
                Text = AppResources.send_setting_to_watch
            };
            // Order matters here: the slot is stored into mALMData and the write handler
            // subscribed before the write starts, so the response is not missed.
            this.mSendWatchButton.Clicked += (s, a) =>
            {
                this.mLoadingOverlay = new LoadingOverlay();
                this.Navigation.ShowOverlay(this.mLoadingOverlay);

                // With the switch off, the alarm is sent as OFF, whatever tab and time are
                // still held in mChangeAlarmInfo. Switched on again after that, it is sent
                // with the condition of the tab shown.
                if (this.mAlarmSwitch.IsToggled == false)
                {
                    this.mChangeAlarmInfo.AlarmCondition = AlarmCondition.OFF;
                }
                else if (this.mChangeAlarmInfo.AlarmCondition == AlarmCondition.OFF)
                {
                    // mTabPage[1] is the daily page, so a visible daily page gives Daily and
                    // otherwise Once.
                    this.mChangeAlarmInfo.AlarmCondition = IndexToSetType(this.mTabPage[1].IsVisible ? 1 : 0);
                }

                // Slot 0 maps to slot 1, matching the read in Watch_OnUpdatedResponse.
                if (this.mIndex == 0)
                {
                    this.mALMData.SetAlarmInfo(1, this.mChangeAlarmInfo);
                }
                else
                {
                    this.mALMData.SetAlarmInfo(this.mIndex, this.mChangeAlarmInfo);
                }
                this.mWatch.OnWriteResponse += Watch_OnWriteResponse;
                this.mWatch.WriteCharacteristic(this.mALMData);

                AdobeAnalytics.AdobeMobileAnalytics analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
                analytics.ActionStartBLECommunication(this.mWatch.ModelName, AdobeAnalytics.ReasonOfConnection.RequestSettings);
            };

            // 送信ボタン位置指定
            AbsoluteLayout.SetLayoutFlags(this.mSendWatchButton, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            // Proportional position (0, 1) with proportional width 1 pins the button to the bottom
            // across the full width.
            AbsoluteLayout.SetLayoutBounds(this.mSendWatchButton, new Rectangle(0, 1, 1, AbsoluteLayout.AutoSize));

            this.mLayoutTab = new AbsoluteLayout();
            AbsoluteLayout.SetLayoutFlags(this.mLayoutTab, AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.HeightProportional);
            AbsoluteLayout.SetLayoutBounds(this.mLayoutTab, new Rectangle(0.0, alarmSwitchTop, 1, 1));

            const int TAB_NUM = 2;
            // Each tab takes an equal share of the content width; with a width of 360 each tab is
            // 180 wide.
            double tabListWidth = App.Model.Navigation.ContentsArea.Width / TAB_NUM;
            for (int i = 0; i < TAB_NUM; i++)
            {
                // Tab
                CasioLabel tabLabel = new CasioLabel
                {
                    AutomationId = "ATLabel_Tab",
                    TextColor = Color.FromRgb(0x99, 0x99, 0x99),
                    FontSize = 14,
                    Text = this.TAB_STRING[i],
                };
                tabLabel.DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR;
                AbsoluteLayout.SetLayoutFlags(tabLabel, AbsoluteLayoutFlags.PositionProportional);
                AbsoluteLayout.SetLayoutBounds(tabLabel, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

                // Index
                BoxView indexView = new BoxView
                {
                    BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_UTILITY_ALARM_TAB_UNSELECT_BORDER),
                };

                AbsoluteLayout.SetLayoutFlags(indexView, AbsoluteLayoutFlags.None);
                // A 1-unit high line across the top of the tab in the unselected colour; SwitchTab
                // restyles it on selection.
                AbsoluteLayout.SetLayoutBounds(indexView, new Rectangle(0.0, 0.0, tabListWidth, 1));

                // Tab
                this.mTab[i] = new CasioCheckboxContainer
                {
                    AutomationId = "ATCheckbox_Tab" + i,
                    BackgroundColor = Color.FromRgb(32, 32, 32),
                    StateMode = CheckBoxMode.RadioButton,
                    RadioGroup = this,
                    Children =
                    {
                        indexView,
                        tabLabel
                    }
                };

                AbsoluteLayout.SetLayoutFlags(this.mTab[i], AbsoluteLayoutFlags.None);
                // Tab i is placed at x = width * i in a 36-high row; the pages below are placed at
                // y 36 to sit under it.
                AbsoluteLayout.SetLayoutBounds(this.mTab[i], new Rectangle(tabListWidth * i, 0, tabListWidth, 36));
                this.mLayoutTab.Children.Add(this.mTab[i]);

                // Only tabs after the first get a 1-wide divider at their left edge, so two tabs
                // give one divider.
                if (i > 0)
                {
                    BoxView verticalLine = new BoxView
                    {
                        BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_UTILITY_ALARM_TAB_UNSELECT_BORDER),
                    };

                    AbsoluteLayout.SetLayoutFlags(verticalLine, AbsoluteLayoutFlags.None);
                    AbsoluteLayout.SetLayoutBounds(verticalLine, new Rectangle(tabListWidth * i, 0.0, 1, 36));

                    this.mLayoutTab.Children.Add(verticalLine);
                }
            }

            // 1回
            UtilityAlarmOneTimeViewQXR500 oneTimeView = new UtilityAlarmOneTimeViewQXR500();
            // Any picker time change on this page marks the alarm as one-time with that hour and
            // minute; the three flags are ignored.
            oneTimeView.Initialze((aStartHour, aStartMinute, aIsEveryYear, aIsEveryMonth, aIsEveryDay) =>
            {
                this.mChangeAlarmInfo.AlarmCondition = AlarmCondition.Once;
                this.mChangeAlarmInfo.Hour = (uint)aStartHour;
                this.mChangeAlarmInfo.Minute = (uint)aStartMinute;
                this.ShowButtonAnimation(this.mSendWatchButton, this.mAnimFlag);
            });

            AbsoluteLayout.SetLayoutFlags(oneTimeView, AbsoluteLayoutFlags.SizeProportional);
            // Placed 36 down, under the tab row, filling the tab area.
            AbsoluteLayout.SetLayoutBounds(oneTimeView, new Rectangle(0.0, 36.0, 1, 1));
            this.mTabPage[0] = oneTimeView;
            this.mLayoutTab.Children.Add(oneTimeView);

            // 毎日
            UtilityAlarmDailyViewQXR500 dailyView = new UtilityAlarmDailyViewQXR500();
            dailyView.Initialze((aStartHour, aStartMinute, aIsEveryYear, aIsEveryMonth, aIsEveryDay) =>
            {
                this.mChangeAlarmInfo.AlarmCondition = AlarmCondition.Daily;
                this.mChangeAlarmInfo.Hour = (uint)aStartHour;
                this.mChangeAlarmInfo.Minute = (uint)aStartMinute;
                this.ShowButtonAnimation(this.mSendWatchButton, this.mAnimFlag);
            });

            AbsoluteLayout.SetLayoutFlags(dailyView, AbsoluteLayoutFlags.SizeProportional);
            AbsoluteLayout.SetLayoutBounds(dailyView, new Rectangle(0.0, 36.0, 1, 1));
            this.mTabPage[1] = dailyView;
            this.mLayoutTab.Children.Add(dailyView);

            // Kept hidden until the read result sets the switch, which decides visibility.
            this.mLayoutTab.IsVisible = false;

            AbsoluteLayout absoluteLayout = new AbsoluteLayout();
            absoluteLayout.Children.Add(alarmStackLayout);
            absoluteLayout.Children.Add(this.mLayoutTab);
            absoluteLayout.Children.Add(this.mSendWatchButton);
            this.Content = absoluteLayout;
        }

        /// <summary>
        /// Finds which tab was checked, sets the matching condition, then UpdateAlarmInfo shows
        /// that tab and loads the held time into its picker. For example, tapping the second tab
        /// gives index 1, so Daily, and the daily picker gets mChangeAlarmInfo's hour and minute. A
        /// tap that matches no tab changes nothing.
        /// </summary>
        void IRadioGroupObserver.OnChangeButtonState(IRadioGroupProperty aCheckBox)
        {
            for (int i = 0; i < TAB_NUM; i++)
            {
                if (this.mTab[i].Equals(aCheckBox))
                {
                    this.mChangeAlarmInfo.AlarmCondition = IndexToSetType(i);
                    this.UpdateAlarmInfo();
                    this.ShowButtonAnimation(this.mSendWatchButton, this.mAnimFlag);
                    return;
                }
            }
        }

        /// <summary>
        /// Restyles both tabs so the chosen one gets a 1.5-high line in the selected colour, white
        /// text and the selected face, and only its page is visible; the other gets the unselected
        /// style and its page is hidden.
        /// </summary>
        private void SwitchTab(int aIndex)
        {
            var theme = App.Model.AppTheme();
            // Index line width is the content width less 150; with a width of 375 it is 225.
            double indexWidth = App.Model.Navigation.ContentsArea.Width - 15.0 - 135.0;

            // Condition is set here too, so every tab switch also changes the condition that will
            // be sent.
            this.mChangeAlarmInfo.AlarmCondition = IndexToSetType(aIndex);

            for (int i = 0; i < TAB_NUM; i++)
            {
                // Relies on the child order set when the tab was built: index line first, label
                // second.
                var indexView = this.mTab[i].Children[0];
                var tabLabel = this.mTab[i].Children[1] as CasioLabel;

                if (aIndex == i)
                {
                    indexView.BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_UTILITY_ALARM_TAB_SELECT_BORDER);
                    AbsoluteLayout.SetLayoutFlags(indexView, AbsoluteLayoutFlags.None);
                    AbsoluteLayout.SetLayoutBounds(indexView, new Rectangle(0.0, 0.0, indexWidth, 1.5));
                    tabLabel.TextColor = Color.FromRgb(0xFF, 0xFF, 0xFF);
                    this.mTab[i].BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_UTILITY_ALARM_TAB_SELECT_FACE);
                    this.mTabPage[i].IsVisible = true;
                }
                else
                {
                    indexView.BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_UTILITY_ALARM_TAB_UNSELECT_BORDER);
                    AbsoluteLayout.SetLayoutFlags(indexView, AbsoluteLayoutFlags.None);
                    AbsoluteLayout.SetLayoutBounds(indexView, new Rectangle(0.0, 0.0, indexWidth, 1.0));
                    tabLabel.TextColor = Color.FromRgb(0x99, 0x99, 0x99);
                    this.mTab[i].BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_UTILITY_ALARM_TAB_FACE);
                    this.mTabPage[i].IsVisible = false;
                }
            }
            this.KeepConnection();
        }

        /// <summary>
        /// The tab is switched before the time is pushed, so the picker that receives the time
        /// belongs to the page now shown.
        /// </summary>
        private void UpdateAlarmInfo()
        {
            this.SwitchTab(SetTypeToIndex(this.mChangeAlarmInfo.AlarmCondition));
            this.UpdateTabInfo(this.mChangeAlarmInfo);
        }

        /// <summary>
        /// An OFF condition matches no case, so the Once tab's picker, chosen by
        /// SetTypeToIndex, keeps its previous time.
        /// </summary>
        private void UpdateTabInfo(AlarmInfo aAlarmInfo)
        {
            // The casts below hold because index 0 is always the one-time view and index 1 the
            // daily view, matching SetTypeToIndex.
            View alarmView = this.mTabPage[SetTypeToIndex(aAlarmInfo.AlarmCondition)];

            switch (aAlarmInfo.AlarmCondition)
            {
                case AlarmCondition.Once:
                    {
                        UtilityAlarmOneTimeViewQXR500 oneTimeView = alarmView as UtilityAlarmOneTimeViewQXR500;
                        oneTimeView.UpdateSchedule((int)aAlarmInfo.Hour, (int)aAlarmInfo.Minute);
                        break;
                    }
                case AlarmCondition.Daily:
                    {
                        UtilityAlarmDailyViewQXR500 dailyView = alarmView as UtilityAlarmDailyViewQXR500;
                        dailyView.UpdateSchedule((int)aAlarmInfo.Hour, (int)aAlarmInfo.Minute);
                        break;
                    }
            }
        }

        /// <summary>
        /// Any index other than 0 or 1 gives OFF.
        /// </summary>
        private AlarmCondition IndexToSetType(int aIndex)
        {
            AlarmCondition setType = AlarmCondition.OFF;
            switch (aIndex)
            {
                case 0: setType = AlarmCondition.Once; break;
                case 1: setType = AlarmCondition.Daily; break;
            }
            return setType;
        }

        /// <summary>
        /// Every condition except Daily, OFF included, maps to the first tab.
        /// </summary>
        private int SetTypeToIndex(AlarmCondition aSetType)
        {
            if (aSetType == AlarmCondition.Daily)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Order must match IndexToSetType and SetTypeToIndex: index 0 is one-time and index 1 is
        /// daily.
        /// </summary>
        private readonly string[] TAB_STRING = new string[] { AppResources.one_time, AppResources.daily_a };
        private const int TAB_NUM = 2;
        private AbsoluteLayout mLayoutTab;
        /// <summary>
        /// Both arrays are filled in OnAppearingStarted and hold nulls until then.
        /// </summary>
        private CasioCheckboxContainer[] mTab = new CasioCheckboxContainer[TAB_NUM];
        private AbsoluteLayout[] mTabPage = new AbsoluteLayout[TAB_NUM];

        /// <summary>
        /// When disconnected it goes home only if no watch was ever taken. Otherwise it shows the
        /// overlay and subscribes the handler before starting the read, so the response is not
        /// missed.
        /// </summary>
        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();

            if (App.Model.IsConnected == false)
            {
                if (this.mWatch == null)
                {
                    App.Model.BackToHomePage(null, null, false);
                }
                return;
            }

            this.mLoadingOverlay = new LoadingOverlay();
            this.Navigation.ShowOverlay(this.mLoadingOverlay);
            this.mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;
            this.mWatch.ReadCharacteristic(ALARM_SETTING);
        }

        /// <summary>
        /// Returns early for other targets. On success it parses the data, takes the slot, sets the
        /// switch, tabs and pickers, records the baseline and turns on highlighting. On any result
        /// it hides the overlay, unsubscribes and shows the read alert, going home when that alert
        /// returns false.
        /// </summary>
        private async void Watch_OnUpdatedResponse(System.Object sender, UpdatedResponseEventArgs e)
        {
            if (e.Target != ALARM_SETTING)
            {
                return;
            }

            if (e.Result == WatchConstants.GattResult.Success)
            {
                this.mALMData = new WatchSettingForALMData(e.Value);
                if (this.mIndex == 0)
                {
                    this.mChangeAlarmInfo = this.mALMData.GetAlarmInfo(1);
                }
                else
                {
                    this.mChangeAlarmInfo = this.mALMData.GetAlarmInfo(this.mIndex);
                }

                // The switch is on for Once or Daily and off for any other condition.
                this.mSelectAlarmSwitch = ConvertAlarmConditionToSwitch(this.mChangeAlarmInfo);
                // Setting the switch fires Toggled, but on the first read mAnimFlag is still false
                // there, so no highlight appears.
                this.mAlarmSwitch.IsToggled = this.mSelectAlarmSwitch;
                this.UpdateAlarmInfo();
                // The baseline is taken after UpdateAlarmInfo has filled the pickers.
                this.mSelectAlarmInfo = this.mChangeAlarmInfo;

                this.mLayoutTab.IsVisible = this.mAlarmSwitch.IsToggled;

                // From here on, edits compared against the baseline drive the send button
                // highlight.
                this.mAnimFlag = true;
                this.ShowButtonAnimation(this.mSendWatchButton, this.mAnimFlag);
            }

            this.Navigation.HideOverlay(this.mLoadingOverlay);
            this.mLoadingOverlay = null;

            this.mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
            // Runs for failures as well, after the overlay is already gone.
            var result = await this.DisplayReadResponseAlert(e.Result);
            if (!result)
            {
                App.Model.BackToHomePage(null, null, false);
            }
        }

        /// <summary>
        /// Clears the highlight and unsubscribes. On success it reports mALMData, takes the written
        /// slot and the switch state as the new baseline, and asks the overlay to hide. It logs the
        /// result, then shows the write alert once the overlay is gone.
        /// </summary>
        private void Watch_OnWriteResponse(System.Object sender, WriteResponseEventArgs e)
        {
            if (e.Target != ALARM_SETTING)
            {
                return;
            }

            this.HideSettingButtonAnimation(this.mSendWatchButton);
            this.mAnimState = false;

            this.mWatch.OnWriteResponse -= Watch_OnWriteResponse;

            var hide = false;
            if (e.Result == WatchConstants.GattResult.Success)
            {
                // Gets the same mALMData object this page keeps and may write again.
                this.mAlarmResultCallback?.Invoke(this.mALMData);
                if (this.mIndex == 0)
                {
                    this.mSelectAlarmInfo = this.mALMData.GetAlarmInfo(1);
                }
                else
                {
                    this.mSelectAlarmInfo = this.mALMData.GetAlarmInfo(this.mIndex);
                }
                this.mSelectAlarmSwitch = this.mAlarmSwitch.IsToggled;
                // Passed to RequestHide, so the overlay is told to hide only after a successful
                // write.
                hide = true;
            }

            AdobeAnalytics.AdobeMobileAnalytics analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            if (e.Result == WatchConstants.GattResult.Success)
            {
                analytics.ActionSuccessBLECommunication();
                analytics.TrackState(AdobeAnalytics.AdobeTrackState.NotificationAppPairEnd);
            }
            else
            {
                analytics.ActionFailedBLECommunication();
            }

            // The inner check repeats the null test because the overlay may have been cleared
            // before the hide callback runs.
            if (this.mLoadingOverlay != null)
            {
                this.mLoadingOverlay.RequestHide(async () =>
                {
                    if (this.mLoadingOverlay != null)
                    {
                        this.Navigation.HideOverlay(this.mLoadingOverlay);
                        this.mLoadingOverlay = null;
                    }
                    await this.DisplayWriteResponseAlert(e.Result);
                }, hide);
            }
        }

        /// <summary>
        /// Only the read handler is removed here; the write handler removes itself in
        /// Watch_OnWriteResponse.
        /// </summary>
        protected override void OnDisappearingStarted()
        {
            if (this.Watch != null)
            {
                this.Watch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
            }

            base.OnDisappearingStarted();
        }

        /// <summary>
        /// Full opacity for Daily, 0.4 for every other condition.
        /// </summary>
        private double SetLabelOpacity(AlarmInfo aAlarmInfo)
        {
            if (aAlarmInfo.AlarmCondition == AlarmCondition.Daily)
            {
                return 1.0;
            }
            else
            {
                return 0.4;
            }
        }

        /// <summary>
        /// OFF and any other condition besides Once and Daily give off.
        /// </summary>
        private bool ConvertAlarmConditionToSwitch(AlarmInfo aAlarmInfo)
        {
            if (aAlarmInfo.AlarmCondition == AlarmCondition.Daily || aAlarmInfo.AlarmCondition == AlarmCondition.Once)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Switching on maps to Once, never to Daily; off maps to OFF.
        /// </summary>
        public AlarmCondition ConvertSwitchToAlarmCondition(bool aSwitchState)
        {
            if (aSwitchState)
            {
                return AlarmCondition.Once;
            }
            return AlarmCondition.OFF;
        }

        /// <summary>
        /// Checks in order: switch changed, then condition changed, then hour or minute changed;
        /// any of these shows the highlight, and none of them hides it. For example, with a
        /// baseline of Daily 07:00 with the switch on, moving the picker to 07:30 shows the
        /// highlight, and moving it back to 07:00 hides it.
        /// </summary>
        public void ShowButtonAnimation(CasioButton aSendWatchButton, bool aAnimFlag)
        {
            if (!aAnimFlag)
            {
                return;
            }
            if (this.mSelectAlarmSwitch != this.mAlarmSwitch.IsToggled)
            {
                if (this.mAnimState == false)
                {
                    this.ShowSettingButtonAnimation(aSendWatchButton);
                    this.mAnimState = true;
                }
            }
            else
            {
                if (this.mChangeAlarmInfo.AlarmCondition != this.mSelectAlarmInfo.AlarmCondition)
                {
                    if (this.mAnimState == false)
                    {
                        this.ShowSettingButtonAnimation(aSendWatchButton);
                        this.mAnimState = true;
                    }
                }
                else if (this.mChangeAlarmInfo.Hour != this.mSelectAlarmInfo.Hour ||
                         this.mChangeAlarmInfo.Minute != this.mSelectAlarmInfo.Minute)
                {
                    if (this.mAnimState == false)
                    {
                        this.ShowSettingButtonAnimation(aSendWatchButton);
                        this.mAnimState = true;
                    }
                }
                else
                {
                    if (this.mAnimState)
                    {
                        this.HideSettingButtonAnimation(aSendWatchButton);
                        this.mAnimState = false;
                    }
                }
            }
        }

        /// <summary>
        /// One-time page holding a single time picker. Initialze must run before UpdateSchedule,
        /// because the picker is created there.
        /// </summary>
        private class UtilityAlarmOneTimeViewQXR500 : AbsoluteLayout
        {
            private Action<int, int, bool, bool, bool> mAlarmSelectCallback;
            private CasioTimePickerView mPickerView;

            public UtilityAlarmOneTimeViewQXR500()
            {
            }

            public void Initialze(Action<int, int, bool, bool, bool> aAlarmSelectCallback)
            {
                CasioTheme theme = App.Model.AppTheme();
                this.mAlarmSelectCallback = aAlarmSelectCallback;

                this.mPickerView = new CasioTimePickerView
                {
                    AutomationId = "ATPicker_DailyTime",
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
                    FontSize = 22,
                    NumberColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
                };

                this.Children.Add(this.mPickerView);

                // Reacts only to Time changes, including a time set by UpdateSchedule when it
                // differs from the current one, so loading a time also reaches the page's
                // callback.
                this.mPickerView.PropertyChanged += (object sender, PropertyChangedEventArgs e) =>
                {
                    if (e.PropertyName == CasioTimePickerView.TimeProperty.PropertyName)
                    {
                        if (this.mPickerView != null && this.mAlarmSelectCallback != null)
                        {
                            // Passes false for the three flags; the page's callback does not use
                            // them.
                            this.mAlarmSelectCallback(this.mPickerView.Time.Hours, this.mPickerView.Time.Minutes, false, false, false);
                        }
                    }
                };

                AbsoluteLayout.SetLayoutFlags(this.mPickerView, AbsoluteLayoutFlags.XProportional);
                // X 0.5 proportional centres the picker horizontally; Y stays at an absolute 60.
                AbsoluteLayout.SetLayoutBounds(this.mPickerView, new Rectangle(0.5, 60.0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }

            public void UpdateSchedule(int aHour, int aMinute)
            {
                // Seconds are always zero; for example 7 and 30 give 07:30:00.
                this.mPickerView.Time = new TimeSpan(aHour, aMinute, 0);
            }
        }

        /// <summary>
        /// Daily page, laid out like the one-time page; its callback sets Daily instead of Once,
        /// and Initialze must again run before UpdateSchedule.
        /// </summary>
        private class UtilityAlarmDailyViewQXR500 : AbsoluteLayout
        {
            private Action<int, int, bool, bool, bool> mAlarmSelectCallback;
            private CasioTimePickerView mPickerView;

            public UtilityAlarmDailyViewQXR500()
            {
            }

            public void Initialze(Action<int, int, bool, bool, bool> aAlarmSelectCallback)
            {
                CasioTheme theme = App.Model.AppTheme();
                this.mAlarmSelectCallback = aAlarmSelectCallback;

                this.mPickerView = new CasioTimePickerView
                {
                    AutomationId = "ATPicker_DailyTime",
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
                    FontSize = 22,
                    NumberColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
                };

                this.Children.Add(this.mPickerView);

                this.mPickerView.PropertyChanged += (object sender, PropertyChangedEventArgs e) =>
                {
                    if (e.PropertyName == CasioTimePickerView.TimeProperty.PropertyName)
                    {
                        if (this.mPickerView != null && this.mAlarmSelectCallback != null)
                        {
                            // Passes true for the three flags; the page's callback ignores them,
                            // so the condition comes only from which page raised it.
                            this.mAlarmSelectCallback(this.mPickerView.Time.Hours, this.mPickerView.Time.Minutes, true, true, true);
                        }
                    }
                };

                AbsoluteLayout.SetLayoutFlags(this.mPickerView, AbsoluteLayoutFlags.XProportional);
                AbsoluteLayout.SetLayoutBounds(this.mPickerView, new Rectangle(0.5, 60.0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }

            public void UpdateSchedule(int aHour, int aMinute)
            {
                // Setting the time here can raise the Time change above, which reports the same
                // hour and minute back to the page.
                this.mPickerView.Time = new TimeSpan(aHour, aMinute, 0);
            }
        }
    }
}
