/*
 * Edits one countdown alarm on the connected watch. It reads the alarm's name and setting over
 * BLE, shows them in a switch, a title entry and three tabs (one time, daily, schedule), and
 * writes the edited values back. The constructor only stores the watch records and a result
 * callback. OnAppearingStarted builds the views, OnAppearingFinished starts the two reads, and
 * Watch_OnUpdatedResponse creates the editable copy mSelectAlarmInfo and a snapshot
 * mChangeAlarmInfo once both replies are in. Every control edits mSelectAlarmInfo, and
 * ShowButtonAnimation compares it with the snapshot. Sending writes both characteristics and then
 * reads them back through the same read handler. The bit mask mReadCharacteristicFlags tracks the
 * pending replies in both phases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using EDIFICE.Resx;

// Analytics
using AdobeAnalytics;

// Lib
using CASIO_UI_Kit;

using System.Timers;
using System.Globalization;

namespace EDIFICE
{
    /// <summary>
    /// UtilityAlarmSettingPage
    /// </summary>
    public class UtilityAlarmSettingPage : GshockAppPage, IRadioGroupObserver
    {
        #region Constructor
        /// <summary>
        /// Stores the two watch records and the callback, and builds no views, so every view field
        /// stays null until OnAppearingStarted runs. The title uses CountDownAlarmNo formatted with
        /// the US culture, so alarm 2 shows the alarm_a text followed by " 2" with Western digits
        /// whatever the device culture.
        /// </summary>
        public UtilityAlarmSettingPage(CASIO_Lib.WatchSettingForCountDownAlarmData aCountDownAlarmData, 
                                       CASIO_Lib.WatchCountDownAlarmNameData aCountDownAlarmNameData,
                                       Action<CASIO_Lib.WatchSettingForCountDownAlarmData, CASIO_Lib.WatchCountDownAlarmNameData> aAlarmResultCallback) : base()
        {
            Title = AppResources.alarm_a + " " + aCountDownAlarmData.CountDownAlarmNo.ToString(CULTUREINFO_US);
            mCountDownAlarmData = aCountDownAlarmData;
            mCountDownAlarmNameData = aCountDownAlarmNameData;
            mCountDownAlarmResultCallback = aAlarmResultCallback;
        }
        #endregion

        #region Static-Variable
        /// <summary>
        /// US culture info
        /// </summary>
        private readonly CultureInfo CULTUREINFO_US = new CultureInfo("en-US");

        /// <summary>
        /// Tab数
        /// </summary>
        private const int TAB_NUM = 3;

        /// <summary>
        /// ページ名．
        /// </summary>
        protected override string ScreenNameForAnalytics => EDIFICE.Resx.ScreenNameResources.alarm_a;

        /// <summary>
        /// アラーム名の表示文字数
        /// </summary>
        private const int MAX_ALARMNAME_LENGTH = 18;

        /// <summary>
        /// One bit per characteristic in mReadCharacteristicFlags. Both bits are set before a read
        /// pair or a write pair starts, each successful reply clears its own bit, and a mask of 0
        /// means both replies have arrived. For example 0x03 becomes 0x02 after the name reply and
        /// 0 after the setting reply.
        /// </summary>
        private const int ReadCountDownAlarmNameFlag    = 0x01;
        private const int ReadCountDownAlarmSettingFlag = 0x02;
        #endregion

        #region Private-Variable
        /// <summary>
        /// Writeかどうかのフラグ
        /// </summary>
        private bool mWriteFlag = false;

        /// <summary>
        /// 選択したアラーム情報
        /// </summary>
        private CountDownAlarmData mSelectAlarmInfo = null;

        /// <summary>
        /// 表示中のアラーム情報
        /// </summary>
        private CountDownAlarmData mChangeAlarmInfo = null;

        /// <summary>
        /// 読み込みFlag
        /// </summary>
        private int mReadCharacteristicFlags = 0x0000;

        /// <summary>
        /// 日本語以外のフォントを使うかどうか
        /// </summary>
        private bool mIsNonJapaneseFontFamily = false;
        #endregion

        #region Private
        /// <summary>
        /// 接続先の腕時計
        /// </summary>
        private CASIO_Lib.ConnectingWatch mWatch = null;

        /// <summary>
        /// カウントダウンアラーム情報
        /// </summary>
        private CASIO_Lib.WatchSettingForCountDownAlarmData mCountDownAlarmData = null;

        /// <summary>
        /// カウントダウンアラーム名情報
        /// </summary>
        private CASIO_Lib.WatchCountDownAlarmNameData mCountDownAlarmNameData = null;

        /// <summary>
        /// カウントダウンアラーム名情報コールバック
        /// </summary>
        private Action<CASIO_Lib.WatchSettingForCountDownAlarmData, CASIO_Lib.WatchCountDownAlarmNameData> mCountDownAlarmResultCallback = null;
        #endregion

        #region View-Parts
        /// <summary>
        /// 送信ボタン
        /// </summary>
        private CasioButton mSendWatchButton = null;

        /// <summary>
        /// ローディングページ
        /// </summary>
        private LoadingOverlay mLoadingOverlay = null;

        /// <summary>
        /// Switchラベル
        /// </summary>
        private CasioLabel mSwitchLabel = null;

        /// <summary>
        /// スイッチ
        /// </summary>
        private CasioSwitch mAlarmSwitch = null;

        /// <summary>
        /// アラーム名ラベル
        /// </summary>
        private CasioLabel mTitleLabel = null;

        /// <summary>
        /// アラーム名エントリ
        /// </summary>
        private CasioKeyboardEntry mTitleEntry = null;
                
        /// <summary>
        /// 日時表示ラベル
        /// </summary>
        private CasioLabel mTimeLabel = null;

        /// <summary>
        /// 時間詳細表示
        /// </summary>
        private CasioLabel mTimeDetail = null;

        /// <summary>
        /// Tab
        /// </summary>
        private CasioCheckboxContainer[] mTab = new CasioCheckboxContainer[TAB_NUM];

        /// <summary>
        /// Tab文字列
        /// </summary>
        private string[] TAB_STRING = new string[TAB_NUM] { AppResources.one_time, AppResources.daily_a, AppResources.schedule };

        /// <summary>
        /// Tabそれぞれのページ
        /// </summary>
        private AbsoluteLayout[] mTabPage = new AbsoluteLayout[TAB_NUM];
        
        /// <summary>
        /// Tabレイアウト
        /// </summary>
        private AbsoluteLayout mLayoutTab = null;
        #endregion

        #region AnimationFlag
        /// <summary>
        /// Stays false until the first successful read completes. ShowButtonAnimation returns at
        /// once while it is false, so events raised while the controls are first filled from watch
        /// data never start the send button animation.
        /// </summary>
        private bool mAnimFlag = false;

        /// <summary>
        /// Records whether the send button animation is currently shown. Show and hide then run
        /// only when the comparison result changes, not on every edit event.
        /// </summary>
        private bool mAnimState = false;
        #endregion

        #region UI Transit
        /// <summary>
        /// Builds the whole view tree on each appearance, stacking blocks at fixed offsets: switch
        /// row, title and time block, tab area, send button and keyboard. The tab area stays hidden
        /// until the read in OnAppearingFinished fills mSelectAlarmInfo. Handlers created here all
        /// read or write mSelectAlarmInfo and assume it exists.
        /// </summary>
        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            if (App.Model.IsConnected)
            {
                mWatch = CASIO_Lib.BLEManager.Instance.ConnectingWatch;
            }
            else
            {
                // Without a connection nothing is built and Content stays as it was;
                // OnAppearingFinished then decides whether to leave the page.
                return;
            }

            ICasioTheme activeTheme = App.Model.AppTheme();

            // Running top offset for the stacked blocks. The switch row sits at 35 with height 45,
            // and the next block starts 55 later at 90, leaving a 10-unit gap. The settings block
            // of height 87 moves the offset to 90 + 87 - 1 = 176, where the tab area begins, so
            // those two blocks overlap by one unit.
            double layoutY = 35;

            // スイッチラベルの作成
            mSwitchLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_Switch",
                Text = AppResources.on_off_settings,
                TextColor = Color.FromRgb(0x99, 0x99, 0x99),
                FontSize = 11,
            };

            // スイッチの作成
            mAlarmSwitch = new CasioSwitch()
            {
                AutomationId = "ATSwitch_State",
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 15, 0),
                TrackOnColor = activeTheme.GetBackgroundColor(CasioSwitch.ThemeKeyTrackOnKey),
                TrackOffColor = activeTheme.GetBackgroundColor(CasioSwitch.ThemeKeyTrackOffKey),
            };
            // Writes the new switch state straight into mSelectAlarmInfo, which exists only after
            // the first read completes. It then lets ShowButtonAnimation compare the edited data
            // with the snapshot.
            mAlarmSwitch.Toggled += (s, a) =>
            {
                mSelectAlarmInfo.IsCountDownAlarmOn = a.Value;

                // アニメーション
                ShowButtonAnimation(mSendWatchButton, mAnimFlag);
            };
            AbsoluteLayout.SetLayoutFlags(mAlarmSwitch, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(mAlarmSwitch, new Rectangle(0, 0, 1, 1));

            // スイッチエリアの作成
            var layoutSwitch = new StackLayout()
            {
                BackgroundColor = activeTheme.GetBackgroundColor(CasioSettingLineButton.ThemeKey),
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    new StackLayout()
                    {
                        Margin = new Thickness(15, 0, 0, 0),
                        Orientation = StackOrientation.Vertical,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Center,
                        Spacing = 7,
                        Children =
                        {
                            mSwitchLabel,
                        }
                    },
                    mAlarmSwitch,
                }
            };

            // Full width because the width is proportional with value 1, placed at the current
            // offset with a fixed height of 45.
            AbsoluteLayout.SetLayoutFlags(layoutSwitch, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(layoutSwitch, new Rectangle(0, layoutY, 1, 45));
            // Advances past the 45-high row plus a 10-unit gap, so the next block starts at 35 +
            // 55 = 90.
            layoutY = layoutY + 55;

            // タイトルのラベル("Title")
            mTitleLabel = new CasioLabel
            {
                AutomationId = "ATLabel_Title",
                TextColor = Color.FromRgb(0x99, 0x99, 0x99),
                FontSize = 11,
                Text = AppResources.title,
            };
            // The proportional Y of 0.5 centres the label vertically in the 43-high title row at a
            // fixed x of 15.
            AbsoluteLayout.SetLayoutFlags(mTitleLabel, AbsoluteLayoutFlags.YProportional);
            AbsoluteLayout.SetLayoutBounds(mTitleLabel, new Rectangle(15.0d, 0.5d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // 右側の作成
            double editX = App.Model.Navigation.ContentsArea.Width - 15 - 120 - 15;

            // Rounded background box drawn behind the title entry. Its width editX comes from the
            // contents width minus the 135 left offset and a 15 right margin. For a 375-wide area
            // that is 375 - 150 = 225, so the box spans x 135 to 360.
            var shape = new CasioShapeView()
            {
                BackgroundColor = activeTheme.GetBackgroundColor(AppTheme.COLOR_UTILITY_ALARM_NAME),
                BorderWidth = 0,
                CornerRadius = 2,
            };
            AbsoluteLayout.SetLayoutFlags(shape, AbsoluteLayoutFlags.YProportional);
            // Fixed height 26, vertically centred in the row at the same x and width as the entry
            // placed on top of it.
            AbsoluteLayout.SetLayoutBounds(shape, new Rectangle(135, 0.5d, editX, 26));

            // タイトルのエントリー
            mTitleEntry = CreateEntry(activeTheme);
            AbsoluteLayout.SetLayoutFlags(mTitleEntry, AbsoluteLayoutFlags.YProportional);
            // The entry uses the same x, width and vertical centring as the box so its text falls
            // inside it; only its height auto-sizes.
            AbsoluteLayout.SetLayoutBounds(mTitleEntry, new Rectangle(135, 0.5d, editX, AbsoluteLayout.AutoSize));

            // A single keyboard view serves the page. It is added last to backgroundLayout so it
            // is drawn above every other child.
            var keyboard = new CasioKeyboardView();
            AbsoluteLayout.SetLayoutBounds(keyboard, new Rectangle(0, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            // Whenever the title entry reports a change of entry, the keyboard view is pointed at
            // it so its key presses go to that entry.
            mTitleEntry.OnChangeEntry += (aEntry) =>
            {
                keyboard.SetEntry(aEntry);
            };

            // タイトルエリアの作成
            var layoutTitle = new AbsoluteLayout()
            {
                BackgroundColor = activeTheme.GetBackgroundColor(CasioSettingLineButton.ThemeKey),
                HeightRequest = 43,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    shape,
                    mTitleLabel,
                    mTitleEntry
                }
            };

            // 日時ラベル("Schedule")
            mTimeLabel = new CasioLabel
            {
                AutomationId = "ATLabel_Time",
                TextColor = Color.FromRgb(0x99, 0x99, 0x99),
                FontSize = 11,
                Text = AppResources.date_and_time_settings,
            };

            // 時間詳細ラベル
            mTimeDetail = new CasioLabel()
            {
                AutomationId = "ATLabel_TimeDetail",
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 15, 0),
                TextColor = Color.FromRgb(0xFF, 0xFF, 0xFF),
                FontSize = 11,
                Text = "",
            };
            AbsoluteLayout.SetLayoutFlags(mTimeDetail, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(mTimeDetail, new Rectangle(0, 0, 1, 1));

            // デイリーエリア
            var layoutTime = new StackLayout()
            {
                BackgroundColor = activeTheme.GetBackgroundColor(CasioSettingLineButton.ThemeKey),
                HeightRequest = 43,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    new StackLayout()
                    {
                        Margin = new Thickness(15, 0, 0, 0),
                        Orientation = StackOrientation.Vertical,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Center,
                        Spacing = 7,
                        Children =
                        {
                            mTimeLabel,
                        }
                    },
                    mTimeDetail,
                }
            };

            AbsoluteLayout.SetLayoutFlags(layoutTime, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(layoutTime, new Rectangle(0, 0, 1, 43));

            // 設定エリア
            var layoutSettingLabel = new StackLayout()
            {
                BackgroundColor = activeTheme.GetBackgroundColor(CasioSettingLineButton.ThemeKey),
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    layoutTitle,
                    new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle()},
                    layoutTime
                }
            };

            // Full-width block holding the title row, a separator and the time row. The two
            // 43-high rows and the separator share a fixed height of 87.
            AbsoluteLayout.SetLayoutFlags(layoutSettingLabel, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(layoutSettingLabel, new Rectangle(0, layoutY, 1, 87));
            // The next block starts one unit before this one ends, 90 + 87 - 1 = 176, so adjacent
            // backgrounds touch without a gap.
            layoutY = layoutY + 87 - 1;

            // 送信ボタンの作成
            mSendWatchButton = new CasioButton()
            {
                AutomationId = "ATButton_Setting",
                Style = SettingsStyle.SettingButtonStyle(),
                BackgroundColor = activeTheme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH),
                Source = ImageOfSendWatch(activeTheme, mWatch.WatchModel),
                FontSize = 14,
                NonJapaneseFontFamily = (mIsNonJapaneseFontFamily) ? CasioLabel.CasioLabelFontFamily.Roboto : CasioLabel.CasioLabelFontFamily.Default, // RobotoRegular
                TextColor = activeTheme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
                Text = AppResources.send_setting_to_watch,
            };
            // Sends the edited alarm. For an enabled schedule alarm it first warns when the start
            // is not in the future, then continues either way. It shows the loading overlay,
            // copies mSelectAlarmInfo into both watch records, sets both pending bits, and
            // subscribes the write handler before the two writes so no reply can arrive
            // unobserved. mWriteFlag true makes the later read-back report the result as a write.
            mSendWatchButton.Clicked +=  async (s, a) =>
            {
                // Only enabled schedule alarms are checked. One-time and daily alarms, and
                // disabled schedule alarms, are sent without the past-date warning.
                if (mSelectAlarmInfo.CountDownAlarmSetType == CASIO_Lib.CountDownAlarmSetType.ScheduleAlarm && mSelectAlarmInfo.IsCountDownAlarmOn)
                {
                    // The watch's home-city time is treated as now; the phone clock is used only
                    // when no watch is held.
                    var dateTime = (mWatch != null) ? mWatch.HTCityTimeInfo.DateTime : DateTime.Now;

                    // A repeating part is replaced by the next year, month or day of the current
                    // date, so it can never make the start count as past. For example, at watch
                    // time day 10, 14:30 with every-day set, virtualDay becomes 11 and no warning
                    // appears. Without every-day, a StartDay of 10 at 09:00 gives 9 < 14 on the
                    // same day, which is past.
                    var virtualYear = (mSelectAlarmInfo.IsRepeatEveryYear) ? dateTime.Year + 1 : mSelectAlarmInfo.StartYear;
                    var virtualMonth = (mSelectAlarmInfo.IsRepeatEveryMonth) ? dateTime.Month + 1 : mSelectAlarmInfo.StartMonth;
                    var virtualDay = (mSelectAlarmInfo.IsRepeatEveryDay) ? dateTime.Day + 1 : mSelectAlarmInfo.StartDay;

                    var virtualHour = mSelectAlarmInfo.StartHour;
                    var virtualMinute = mSelectAlarmInfo.StartMinute;

                    bool IsPastTime = false;

                    // Compares year, month, day, hour and minute in order, descending only while
                    // the larger parts are equal.
                    if (virtualYear < dateTime.Year) IsPastTime = true;
                    else if (virtualYear == dateTime.Year)
                    {
                        if (virtualMonth < dateTime.Month) IsPastTime = true;
                        else if (virtualMonth == dateTime.Month)
                        {
                            if (virtualDay < dateTime.Day) IsPastTime = true;
                            else if (virtualDay == dateTime.Day)
                            {
                                if (virtualHour < dateTime.Hour) IsPastTime = true;
                                else if (virtualHour == dateTime.Hour)
                                {
                                    // An equal minute counts as past, so a start exactly at the
                                    // current minute also triggers the warning.
                                    if (virtualMinute <= dateTime.Minute) IsPastTime = true;
                                }
                            }
                        }
                    }

                    // The alert only informs; after it closes, the send continues and the alarm is
                    // written unchanged.
                    if (IsPastTime)
                    {
                        await DisplayAlert(null, AppResources.itturns_off_if_a_past_date, AppResources.ok);
                    }
                }

                // ローディング開始
                mLoadingOverlay = new LoadingOverlay();
                // Shown before the writes. It is hidden either by the write handler on a failed
                // write or by Watch_OnUpdatedResponse after the read-back, which runs with
                // mWriteFlag set to true.
                Navigation.ShowOverlay(mLoadingOverlay);

                // カウントダウンアラーム情報を更新する
                mSelectAlarmInfo.UpdateCountDownAlarmData(ref mCountDownAlarmData);

                // カウントダウンアラーム名情報を更新する
                mSelectAlarmInfo.UpdateCountDownAlarmNameData(ref mCountDownAlarmNameData);

                // 読み込んだ情報
                mReadCharacteristicFlags = (ReadCountDownAlarmNameFlag | ReadCountDownAlarmSettingFlag);

                // 腕時計と接続したかどうか
                mWatch.OnWriteResponse += Watch_OnWriteResponse;

                // 書き込みフラグをTrue
                mWriteFlag = true;

                // 腕時計へ書き込み
                mWatch.WriteCharacteristic(mCountDownAlarmNameData);

                // 腕時計へ書き込み
                mWatch.WriteCharacteristic(mCountDownAlarmData);


                //Send Analytics.
                AdobeAnalytics.AdobeMobileAnalytics analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
                // Records the start of the write exchange together with the watch's model name,
                // the connection reason and the event string as given.
                analytics.ActionStartBLECommunication(mWatch.ModelName, ReasonOfConnection.UtilityACTWrite, "event108");
            };
            // Proportional X, Y and width with bounds (0, 1, 1, auto) pin the button to the bottom
            // edge at full width. Because the button is added after the tab area, it is drawn over
            // the tab area's lower part.
            AbsoluteLayout.SetLayoutFlags(mSendWatchButton, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(mSendWatchButton, new Rectangle(0, 1, 1, AbsoluteLayout.AutoSize));

            // 下方のレイアウトを作る
            mLayoutTab = new AbsoluteLayout();
            AbsoluteLayout.SetLayoutFlags(mLayoutTab, AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.HeightProportional);
            // Starts at the running offset (176 in the worked layout) with a proportional height
            // of 1, meaning the parent's full height rather than the remaining space.
            AbsoluteLayout.SetLayoutBounds(mLayoutTab, new Rectangle(0.0d, layoutY, 1, 1));

            // Each tab takes a third of the contents width. A 375-wide area gives 125, so the tabs
            // start at x 0, 125 and 250.
            var tabWidth = App.Model.Navigation.ContentsArea.Width / 3.0;
            for (int i = 0; i < TAB_NUM; ++i)
            {
                var label = new CasioLabel()
                {
                    AutomationId = "ATLabel_Tab",
                    TextColor = Color.FromRgb(0x99, 0x99, 0x99),
                    FontSize = 14,
                    Text = TAB_STRING[i],
                    DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR
                };
                AbsoluteLayout.SetLayoutFlags(label, AbsoluteLayoutFlags.PositionProportional);
                AbsoluteLayout.SetLayoutBounds(label, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

                // Thin strip along the top edge of each tab. It must stay the first child and the
                // label the second, because SwitchTab reads Children[0] as the BoxView and
                // Children[1] as the label.
                var tab = new BoxView()
                {
                    BackgroundColor = activeTheme.GetBackgroundColor(AppTheme.COLOR_UTILITY_ALARM_TAB_UNSELECT_BORDER)
                };
                AbsoluteLayout.SetLayoutFlags(tab, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(tab, new Rectangle(0, 0, tabWidth, 1.0F));

                // RadioGroup = this sends each tab's state change to
                // IRadioGroupObserver.OnChangeButtonState, which finds the tab by reference and
                // switches to it.
                mTab[i] = new CasioCheckboxContainer
                {
                    AutomationId = "ATCheckbox_Tab" + i,
                    BackgroundColor = Color.FromRgb(0x20, 0x20, 0x20),
                    StateMode = CheckBoxMode.Button,
                    RadioGroup = this,
                    Children = { tab, label }
                };
                AbsoluteLayout.SetLayoutFlags(mTab[i], AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(mTab[i], new Rectangle(tabWidth * i, 0, tabWidth, 36));

                mLayoutTab.Children.Add(mTab[i]);

                // Vertical divider lines go on the left edge of tabs 1 and 2 only, so three tabs
                // get two dividers.
                if (i > 0)
                {
                    var line = new BoxView
                    {
                        BackgroundColor = activeTheme.GetBackgroundColor(AppTheme.COLOR_UTILITY_ALARM_TAB_UNSELECT_BORDER)
                    };
                    AbsoluteLayout.SetLayoutFlags(line, AbsoluteLayoutFlags.None);
                    AbsoluteLayout.SetLayoutBounds(line, new Rectangle((tabWidth * i), 0, 1, 36));
                    mLayoutTab.Children.Add(line);
                }
            }

            // ワンタイムページ
            var layoutOneTime = new UtilityAlarmOneTimeViewQXSH5();
            // The one-time page reports only hour and minute. Its repeat flags are ignored here,
            // and the stored repeat flags and date stay as they were. The set type is forced to
            // OneTimeAlarm and the summary text is rebuilt. UpdateTabInfo is not called, so the
            // picker is not fed back its own value.
            layoutOneTime.Initialze((aStartHour, aStartMinute, aIsEveryYear, aIsEveryMonth, aIsEveryDay) =>
            {
                mSelectAlarmInfo.CountDownAlarmSetType = CASIO_Lib.CountDownAlarmSetType.OneTimeAlarm;
                mSelectAlarmInfo.StartHour = aStartHour;
                mSelectAlarmInfo.StartMinute = aStartMinute;

                UpdateAlarmText();
                ShowButtonAnimation(mSendWatchButton, mAnimFlag);
            });

            AbsoluteLayout.SetLayoutFlags(layoutOneTime, AbsoluteLayoutFlags.HeightProportional | AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(layoutOneTime, new Rectangle(0 , 36, 1, 1));
            mTabPage[0] = layoutOneTime;
            mLayoutTab.Children.Add(mTabPage[0]);

            // デイリーページ
            var layoutDaily = new UtilityAlarmDailyViewQXSH5();
            // Same flow as the one-time page, except the set type becomes DailyAlarm; the repeat
            // flags the daily page passes are ignored.
            layoutDaily.Initialze((aStartHour, aStartMinute, aIsEveryYear, aIsEveryMonth, aIsEveryDay) =>
            {
                mSelectAlarmInfo.CountDownAlarmSetType = CASIO_Lib.CountDownAlarmSetType.DailyAlarm;
                mSelectAlarmInfo.StartHour = aStartHour;
                mSelectAlarmInfo.StartMinute = aStartMinute;

                UpdateAlarmText();
                ShowButtonAnimation(mSendWatchButton, mAnimFlag);
            });

            AbsoluteLayout.SetLayoutFlags(layoutDaily, AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.HeightProportional);
            AbsoluteLayout.SetLayoutBounds(layoutDaily, new Rectangle(0, 36, 1, 1));
            mTabPage[1] = layoutDaily;
            mLayoutTab.Children.Add(mTabPage[1]);

            // スケジュールページ
            var layoutSchedule = new UtilityAlarmScheduleViewQXSH5();
            // Year, month and day are taken only when positive, so a 0 keeps the stored part. The
            // day is capped at the value MaxDay returns for the stored year and month, with the
            // repeat flags inverted. If MaxDay gives 30 and 31 arrives, 30 is stored. Hour, minute
            // and all three repeat flags are always copied.
            layoutSchedule.Initialze((aStartYear, aStartMonth, aStartDay, aStartHour, aStartMinute, aIsEveryYear, aIsEveryMonth, aIsEveryDay, aIsPicker) =>
            {
                mSelectAlarmInfo.CountDownAlarmSetType = CASIO_Lib.CountDownAlarmSetType.ScheduleAlarm;
                if (aStartYear > 0)
                {
                    mSelectAlarmInfo.StartYear = aStartYear;
                }
                if (aStartMonth > 0)
                {
                    mSelectAlarmInfo.StartMonth = aStartMonth;
                }
                if (aStartDay > 0)
                {
                    int maxDay = CasioTimePickerView3.MaxDay(mSelectAlarmInfo.StartYear, mSelectAlarmInfo.StartMonth, !aIsEveryYear, !aIsEveryMonth);
                    aStartDay = Math.Min(maxDay, aStartDay);
                    mSelectAlarmInfo.StartDay = aStartDay;
                }
                mSelectAlarmInfo.StartHour = aStartHour;
                mSelectAlarmInfo.StartMinute = aStartMinute;
                mSelectAlarmInfo.IsRepeatEveryYear = aIsEveryYear;
                mSelectAlarmInfo.IsRepeatEveryMonth = aIsEveryMonth;
                mSelectAlarmInfo.IsRepeatEveryDay = aIsEveryDay;
                // aIsPicker is false when a repeat checkbox changed. UpdateTabInfo then pushes the
                // values back into the schedule page, which enables or disables picker columns and
                // applies the capped day. Changes that came from the picker skip this step, so the
                // picker is not re-fed its own value.
                if (aIsPicker == false)
                {
                    UpdateTabInfo();
                }

                UpdateAlarmText();
                ShowButtonAnimation(mSendWatchButton, mAnimFlag);
            });

            AbsoluteLayout.SetLayoutFlags(layoutSchedule, AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.HeightProportional);
            AbsoluteLayout.SetLayoutBounds(layoutSchedule, new Rectangle(0, 36, 1, 1));
            mTabPage[2] = layoutSchedule;
            mLayoutTab.Children.Add(mTabPage[2]);

            // Hidden until the first successful read, when Watch_OnUpdatedResponse shows it. This
            // keeps the tabs from raising edits before mSelectAlarmInfo exists.
            mLayoutTab.IsVisible = false;

            // Child order sets drawing order: rows, then tabs, then the send button over the tabs,
            // and the keyboard last so it covers everything.
            var backgroundLayout = new AbsoluteLayout();
            backgroundLayout.Children.Add(layoutSwitch);
            backgroundLayout.Children.Add(layoutSettingLabel);
            backgroundLayout.Children.Add(mLayoutTab);
            backgroundLayout.Children.Add(mSendWatchButton);
            backgroundLayout.Children.Add(keyboard);

            Content = backgroundLayout;
        }

        /// <summary>
        /// Finds which tab raised the change by reference equality and maps its index to a set
        /// type. It then calls UpdateAlarmInfo, which re-syncs the switch, title, tab styling,
        /// summary and page from mSelectAlarmInfo. A sender that matches none of the three tabs
        /// does nothing.
        /// </summary>
        void IRadioGroupObserver.OnChangeButtonState(IRadioGroupProperty aCheckBox)
        {
            for (int i = 0; i < TAB_NUM; ++i)
            {
                if (mTab[i].Equals(aCheckBox))
                {
                    mSelectAlarmInfo.CountDownAlarmSetType = IndexToSetType(i);
                    UpdateAlarmInfo();

                    // アニメーション
                    ShowButtonAnimation(mSendWatchButton, mAnimFlag);

                    return;
                }
            }
        }

        /// <summary>
        /// Builds the title entry. MaxTextLength limits typing to 18 characters, and the
        /// TextChanged handler enforces the same limit on any text that still arrives.
        /// </summary>
        private CasioKeyboardEntry CreateEntry(ICasioTheme aTheme)
        {
            CasioKeyboardEntry entry = new CasioKeyboardEntry()
            {
                AutomationId = "ATEntry_Title",
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0, 10, 0),
                FontSize = 12,
                TextColor = Color.FromRgb(0xFF, 0xFF, 0xFF),
                MaxTextLength = MAX_ALARMNAME_LENGTH
            };

            entry.TextChanged += (sender, e) =>
            {
                // Null text or text longer than 18 characters is rejected by restoring the
                // previous text. For example, a 19-character paste is undone. The restore raises
                // TextChanged again with the previous value, which is accepted when it is at most
                // 18 characters. Only accepted text updates the send button animation.
                if (e.NewTextValue != null && e.NewTextValue.Length <= MAX_ALARMNAME_LENGTH)
                {
                    // 新しい入力を採用する
                    mSelectAlarmInfo.CountDownAlarmName = e.NewTextValue;
                    ShowButtonAnimation(mSendWatchButton, mAnimFlag);
                }
                else
                {
                    // 入力自体なかったことにする
                    entry.Text = e.OldTextValue;
                    mSelectAlarmInfo.CountDownAlarmName = e.OldTextValue;
                }
            };

            entry.Unfocused += (sender, e) =>
            {
            };

            return entry;
        }

        /// <summary>
        /// Makes tab aIndex current. It stores the matching set type, then restyles every tab. The
        /// selected tab gets the select border colour, a 1.5-high strip, a white label, the select
        /// face colour and a visible page. The others get the unselected border colour, a 1-high
        /// strip, a grey label, the tab face colour and a hidden page.
        /// </summary>
        private void SwitchTab(int aIndex)
        {
            ICasioTheme activeTheme = App.Model.AppTheme();

            // Strip width uses the same contents-width formula as the title box, for example 375 -
            // 150 = 225.
            double tabWidth = App.Model.Navigation.ContentsArea.Width - 15 - 120 - 15;

            mSelectAlarmInfo.CountDownAlarmSetType = IndexToSetType(aIndex);

            for (int i = 0; i < TAB_NUM; ++i)
            {
                var tab = mTab[i].Children[0] as BoxView;
                var label = mTab[i].Children[1] as CasioLabel;

                if (aIndex == i)
                {
                    tab.BackgroundColor = activeTheme.GetBackgroundColor(AppTheme.COLOR_UTILITY_ALARM_TAB_SELECT_BORDER);
                    AbsoluteLayout.SetLayoutFlags(tab, AbsoluteLayoutFlags.None);
                    AbsoluteLayout.SetLayoutBounds(tab, new Rectangle(0, 0, tabWidth, 1.5));

                    label.TextColor = Color.FromRgb(0xFF, 0xFF, 0xFF);

                    mTab[i].BackgroundColor = activeTheme.GetBackgroundColor(AppTheme.COLOR_UTILITY_ALARM_TAB_SELECT_FACE);
                    mTabPage[i].IsVisible = true;
                }
                else
                {
                    tab.BackgroundColor = activeTheme.GetBackgroundColor(AppTheme.COLOR_UTILITY_ALARM_TAB_UNSELECT_BORDER);
                    AbsoluteLayout.SetLayoutFlags(tab, AbsoluteLayoutFlags.None);
                    AbsoluteLayout.SetLayoutBounds(tab, new Rectangle(0, 0, tabWidth, 1));

                    label.TextColor = Color.FromRgb(0x99, 0x99, 0x99);

                    mTab[i].BackgroundColor = activeTheme.GetBackgroundColor(AppTheme.COLOR_UTILITY_ALARM_TAB_FACE);
                    mTabPage[i].IsVisible = false;
                }
            }

            // Ends by calling the base page's KeepConnection after each tab switch.
            KeepConnection();
        }
        
        /// <summary>
        /// Pushes every field of mSelectAlarmInfo into the controls: switch, title, tab selection,
        /// summary text and the current tab's page. Setting the switch and the title can raise
        /// their handlers, which write the same values back.
        /// </summary>
        private void UpdateAlarmInfo()
        {
            mAlarmSwitch.IsToggled = ConvertAlarmConditionToSwitch(mSelectAlarmInfo);

            mTitleEntry.Text = mSelectAlarmInfo.CountDownAlarmName;

            SwitchTab(SetTypeToIndex(mSelectAlarmInfo.CountDownAlarmSetType));
            UpdateAlarmText();
            UpdateTabInfo();
        }

        /// <summary>
        /// Builds the summary text on the time row from the set type. For example, a daily alarm at
        /// 7:05 shows the daily_a text followed by ", 7:05". A schedule alarm uses
        /// CreateDateTimeString with the time appended.
        /// </summary>
        private void UpdateAlarmText()
        {
            switch (mSelectAlarmInfo.CountDownAlarmSetType)
            {
                case CASIO_Lib.CountDownAlarmSetType.OneTimeAlarm:
                    mTimeDetail.Text = CreateTimeString(mSelectAlarmInfo.StartHour, mSelectAlarmInfo.StartMinute);
                    break;

                case CASIO_Lib.CountDownAlarmSetType.DailyAlarm:
                    mTimeDetail.Text = AppResources.daily_a + ", " + CreateTimeString(mSelectAlarmInfo.StartHour, mSelectAlarmInfo.StartMinute);
                    break;

                case CASIO_Lib.CountDownAlarmSetType.ScheduleAlarm:
                    mTimeDetail.Text = CreateDateTimeString(mSelectAlarmInfo.StartYear,
                                                            mSelectAlarmInfo.StartMonth,
                                                            mSelectAlarmInfo.StartDay,
                                                            mSelectAlarmInfo.StartHour,
                                                            mSelectAlarmInfo.StartMinute,
                                                            mSelectAlarmInfo.IsRepeatEveryYear,
                                                            mSelectAlarmInfo.IsRepeatEveryMonth,
                                                            mSelectAlarmInfo.IsRepeatEveryDay,
                                                            true);
                    break;
            }
        }

        /// <summary>
        /// Feeds the stored values into the page of the current set type. The page is found by
        /// SetTypeToIndex, which returns -1 for any type other than the three handled here, so this
        /// method expects one of those three.
        /// </summary>
        private void UpdateTabInfo()
        {
            var tabPage = mTabPage[SetTypeToIndex(mSelectAlarmInfo.CountDownAlarmSetType)];

            switch (mSelectAlarmInfo.CountDownAlarmSetType)
            {
                case CASIO_Lib.CountDownAlarmSetType.OneTimeAlarm:
                    var onePage = tabPage as UtilityAlarmSettingPage.UtilityAlarmOneTimeViewQXSH5;
                    onePage.UpdateSchedule(mSelectAlarmInfo.StartHour, mSelectAlarmInfo.StartMinute);
                    break;

                case CASIO_Lib.CountDownAlarmSetType.DailyAlarm:
                    var dayPage = tabPage as UtilityAlarmSettingPage.UtilityAlarmDailyViewQXSH5;
                    dayPage.UpdateSchedule(mSelectAlarmInfo.StartHour, mSelectAlarmInfo.StartMinute);
                    break;

                case CASIO_Lib.CountDownAlarmSetType.ScheduleAlarm:
                    var schPage = tabPage as UtilityAlarmSettingPage.UtilityAlarmScheduleViewQXSH5;
                    schPage.UpdateSchedule(mSelectAlarmInfo.StartYear,
                                           mSelectAlarmInfo.StartMonth,
                                           mSelectAlarmInfo.StartDay,
                                           mSelectAlarmInfo.StartHour,
                                           mSelectAlarmInfo.StartMinute,
                                           mSelectAlarmInfo.IsRepeatEveryYear,
                                           mSelectAlarmInfo.IsRepeatEveryMonth,
                                           mSelectAlarmInfo.IsRepeatEveryDay);
                    break;
            }
        }

        /// <summary>
        /// Maps tab index 0, 1 and 2 to one time, daily and schedule; any other index falls back to
        /// one time.
        /// </summary>
        private CASIO_Lib.CountDownAlarmSetType IndexToSetType(int aIndex)
        {
            CASIO_Lib.CountDownAlarmSetType type = CASIO_Lib.CountDownAlarmSetType.OneTimeAlarm;
            switch (aIndex)
            {
                case 0:
                    type = CASIO_Lib.CountDownAlarmSetType.OneTimeAlarm;
                    break;
                case 1:
                    type = CASIO_Lib.CountDownAlarmSetType.DailyAlarm;
                    break;
                case 2:
                    type = CASIO_Lib.CountDownAlarmSetType.ScheduleAlarm;
                    break;
            }
            return type;
        }

        /// <summary>
        /// Inverse of IndexToSetType; a set type outside the three gives -1.
        /// </summary>
        private int SetTypeToIndex(CASIO_Lib.CountDownAlarmSetType aSetType)
        {
            int index = -1;
            if (aSetType == CASIO_Lib.CountDownAlarmSetType.OneTimeAlarm)
            {
                index = 0;
            }
            else if (aSetType == CASIO_Lib.CountDownAlarmSetType.DailyAlarm)
            {
                index = 1;
            }
            else if (aSetType == CASIO_Lib.CountDownAlarmSetType.ScheduleAlarm)
            {
                index = 2;
            }
            return index;
        }

        /// <summary>
        /// Returns to the home page when disconnected and no watch was ever held. Otherwise it
        /// shows the overlay, subscribes the read handler, marks the phase as a read with
        /// mWriteFlag false, and requests both characteristics for this alarm number.
        /// </summary>
        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();
            if (App.Model.IsConnected == false)
            {
                if (mWatch == null)
                {
                    App.Model.BackToHomePage();
                }
                // When disconnected but a watch from an earlier appearance is still held, the page
                // stays open without starting a read.
                return;
            }

            // ローディング開始
            mLoadingOverlay = new LoadingOverlay();
            Navigation.ShowOverlay(mLoadingOverlay);

            // 腕時計と接続したかどうか
            mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;

            // 書き込みフラグをFalse
            mWriteFlag = false;

            // タイトルインデックス
            // カウントダウンアラーム情報を読み込む
            int idx = mCountDownAlarmData.CountDownAlarmNo;
            // Both bits are set before the two reads, so a fast reply always finds its bit still
            // set.
            mReadCharacteristicFlags = (ReadCountDownAlarmNameFlag | ReadCountDownAlarmSettingFlag);
            mWatch.ReadCharacteristic(CASIO_Lib.WatchConstants.GattTarget.CountDownAlarmNameData, idx);
            mWatch.ReadCharacteristic(CASIO_Lib.WatchConstants.GattTarget.CountDownAlarmSettingData, idx);
        }

        /// <summary>
        /// Handles read replies for the name and setting characteristics only; other targets are
        /// ignored. After both replies succeed, it reports the records through the callback, builds
        /// mSelectAlarmInfo and the snapshot, fills the controls and enables the button animation.
        /// The final block then hides the overlay. In the write phase it shows the write result; in
        /// the read phase it leaves the page if the read alert reports failure.
        /// </summary>
        private async void Watch_OnUpdatedResponse(object sender, CASIO_Lib.UpdatedResponseEventArgs e)
        {
            if ((e.Target != CASIO_Lib.WatchConstants.GattTarget.CountDownAlarmNameData) &&
                (e.Target != CASIO_Lib.WatchConstants.GattTarget.CountDownAlarmSettingData))
            {
                return;
            }
            bool isAnimationOn = false;

            // 結果が成功した場合
            if (e.Result == CASIO_Lib.WatchConstants.GattResult.Success)
            {
                if (e.Target == CASIO_Lib.WatchConstants.GattTarget.CountDownAlarmNameData)
                {
                    // The raw reply bytes are decoded into a new record that replaces the one
                    // given to the constructor. Later sends update this new object.
                    mCountDownAlarmNameData = new CASIO_Lib.WatchCountDownAlarmNameData(e.Value);
                    mReadCharacteristicFlags &= ~ReadCountDownAlarmNameFlag;
                }
                else if (e.Target == CASIO_Lib.WatchConstants.GattTarget.CountDownAlarmSettingData)
                {
                    mCountDownAlarmData = new CASIO_Lib.WatchSettingForCountDownAlarmData(e.Value);
                    mReadCharacteristicFlags &= ~ReadCountDownAlarmSettingFlag;
                }

                if (mReadCharacteristicFlags == 0)
                {
                    // 情報を戻す
                    mCountDownAlarmResultCallback.Invoke(mCountDownAlarmData, mCountDownAlarmNameData);
                    // The read handler is detached as soon as both replies are in, so replies that
                    // arrive later cannot overwrite the edit state being built.
                    mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;

                    // 読み込んだ情報から表示情報を更新する
                    mSelectAlarmInfo = new CountDownAlarmData(mCountDownAlarmData, mCountDownAlarmNameData);

                    // 0埋めされているので、今の日時に設定
                    DateTime now = DateTime.Now;
                    // A zero year, month or day is replaced with the phone's current date. This
                    // gives the pickers and the DateTime constructors in CreateDateTimeString
                    // valid parts. For example, StartMonth 0 becomes the current month.
                    if (mSelectAlarmInfo.StartYear == 0) mSelectAlarmInfo.StartYear = now.Year;
                    if (mSelectAlarmInfo.StartMonth == 0) mSelectAlarmInfo.StartMonth = now.Month;
                    if (mSelectAlarmInfo.StartDay == 0) mSelectAlarmInfo.StartDay = now.Day;

                    // The snapshot is taken after the zero-fill, so filled-in date parts alone
                    // never count as an unsent edit.
                    mChangeAlarmInfo = new CountDownAlarmData(mSelectAlarmInfo);
                    UpdateAlarmInfo();

                    // The tabs become usable only now that mSelectAlarmInfo exists.
                    mLayoutTab.IsVisible = true;

                    // アニメーション
                    mAnimFlag = true;
                    // Passed to the overlay's hide request in the write phase. It is true only
                    // when this reply completed a successful read-back.
                    isAnimationOn = true;
                    ShowButtonAnimation(mSendWatchButton, mAnimFlag);
                }
            }
            else
            {
                mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
                mReadCharacteristicFlags = 0;
            }

            // On a failed response the flags are cleared and the handler detached, so this block
            // runs once and shows the result for the failure.
            if (mReadCharacteristicFlags == 0)
            {
                // Write phase: the write handler is detached again, the overlay is removed, and
                // the write result alert is shown for this read reply's result.
                if (mWriteFlag)
                {
                    if (mLoadingOverlay != null)
                    {
                        // 書き込みの場合
                        mLoadingOverlay.RequestHide(async () =>
                        {
                            // 腕時計と接続解除
                            if (mWatch != null)
                            {
                                mWatch.OnWriteResponse -= Watch_OnWriteResponse;
                            }

                            Navigation.HideOverlay(mLoadingOverlay);
                            mLoadingOverlay = null;

                            await DisplayWriteResponseAlert(e.Result);

                        }, isAnimationOn);
                    }
                }
                else
                {
                    // Read phase: the overlay is removed immediately, and a failed read alert
                    // sends the user back to the home page.
                    if (mLoadingOverlay != null)
                    {
                        Navigation.HideOverlay(mLoadingOverlay);
                        mLoadingOverlay = null;
                    }

                    // 読み込みの場合
                    bool isSucceeded = await DisplayReadResponseAlert(e.Result);
                    if (isSucceeded == false)
                    {
                        App.Model.BackToHomePage();
                    }
                }
            }
        }
        #endregion

        #region Write
        /// <summary>
        /// アラーム情報書き込み後の応答ハンドラ
        /// </summary>
        private void Watch_OnWriteResponse(object sender, CASIO_Lib.WriteResponseEventArgs e)
        {
            // Only the two alarm characteristics are handled; write replies for any other target
            // are ignored.
            if ((e.Target != CASIO_Lib.WatchConstants.GattTarget.CountDownAlarmNameData) &&
                (e.Target != CASIO_Lib.WatchConstants.GattTarget.CountDownAlarmSettingData))
            {
                return;
            }

            // 結果が成功した場合
            if (e.Result == CASIO_Lib.WatchConstants.GattResult.Success)
            {
                // Each successful write clears its own bit. The read-back starts only after both
                // have cleared.
                if (e.Target == CASIO_Lib.WatchConstants.GattTarget.CountDownAlarmNameData)
                {
                    mReadCharacteristicFlags &= ~ReadCountDownAlarmNameFlag;
                }
                else if (e.Target == CASIO_Lib.WatchConstants.GattTarget.CountDownAlarmSettingData)
                {
                    mReadCharacteristicFlags &= ~ReadCountDownAlarmSettingFlag;
                }

                // Both writes are confirmed. The write handler is swapped for the read handler and
                // both characteristics are read again for the same alarm number. mWriteFlag stays
                // true, so the read handler ends by hiding the overlay and showing the write
                // result.
                if (mReadCharacteristicFlags == 0)
                {
                    // 腕時計と接続解除
                    mWatch.OnWriteResponse -= Watch_OnWriteResponse;

                    // 腕時計と接続を始める
                    mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;

                    // カウントダウンアラーム情報を読み込む
                    int idx = mCountDownAlarmData.CountDownAlarmNo;
                    mReadCharacteristicFlags = (ReadCountDownAlarmNameFlag | ReadCountDownAlarmSettingFlag);
                    mWatch.ReadCharacteristic(CASIO_Lib.WatchConstants.GattTarget.CountDownAlarmNameData, idx);
                    mWatch.ReadCharacteristic(CASIO_Lib.WatchConstants.GattTarget.CountDownAlarmSettingData, idx);
                }

                //Send Analytics.
                var analytics = AdobeMobileAnalytics.Instance;
                // Runs for every successful write reply, so a send in which both writes succeed
                // records these analytics twice.
                analytics.ActionSuccessBLECommunication(null, "event118");
                analytics.TrackState(AdobeTrackState.AppCacSetComp, null);
            }
            else
            {
                //Send Analytics.
                var analytics = AdobeMobileAnalytics.Instance;
                // A failed write leaves its bit set, so the read-back never starts; the overlay is
                // hidden and the write result is shown instead.
                analytics.ActionFailedBLECommunication();

                // 腕時計と接続解除
                mWatch.OnWriteResponse -= Watch_OnWriteResponse;

                // After a failed write the overlay is hidden through its hide request with false.
                // The alert then shows the failed result, and the page keeps the unsent edits.
                if (mLoadingOverlay != null)
                {
                    mLoadingOverlay.RequestHide(async () =>
                    {
                        Navigation.HideOverlay(mLoadingOverlay);
                        mLoadingOverlay = null;

                        await DisplayWriteResponseAlert(e.Result);

                    }, false);
                }
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Pageからフォーカスがなくなろうとしている時の処理
        /// </summary>
        protected override void OnDisappearingStarted()
        {
            // Both watch handlers are detached and any overlay is removed, so replies arriving
            // after the page leaves do not touch its state.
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

            base.OnDisappearingStarted();
        }

        protected override void OnDisappearingFinished()
        {
            // このページをリセットする
            base.OnDisappearingFinished();

            // Drops the view tree. The next appearance rebuilds it in OnAppearingStarted and
            // re-reads the alarm.
            Content = null;
        }
        #endregion

        /// <summary>
        /// レイアウトが完了したかどうか
        /// </summary>
        /// <returns><c>true</c>レイアウトが完了した時、さもなければ<c>false</c>.</returns>
        public override bool VerifyLayoutCompletion()
        {
            // Layout completion is decided by the base page's stack-layout check.
            return base.VerifyStackLayoutCompletion();
        }


        /// <summary>
        /// Maps an alarm condition to label text: Daily gives the daily_a text, and every other
        /// condition gives off_b.
        /// </summary>
        private string SetLabelText(CASIO_Lib.AlarmInfo aAlarmInfo)
        {
            string setString = AppResources.off_b;

            if (aAlarmInfo.AlarmCondition == CASIO_Lib.AlarmCondition.Daily)
            {
                setString = AppResources.daily_a;
            }

            return setString;
        }
        /// <summary>
        /// カウントダウンアラームデータをアラーム状態に変換する
        /// </summary>
        private bool ConvertAlarmConditionToSwitch(CountDownAlarmData aCountDownAlarmData)
        {
            // The switch state is simply the stored on flag.
            bool switchOn = aCountDownAlarmData.IsCountDownAlarmOn;

            return switchOn;
        }

        /// <summary>
        /// スイッチの状態をアラーム状態に変換する
        /// </summary>
        public CASIO_Lib.AlarmCondition ConvertSwitchToAlarmCondition(bool aSwitchState)
        {
            // Maps a switch state to a condition: on gives Daily and off gives OFF; no other
            // condition is produced.
            CASIO_Lib.AlarmCondition alarmCondition = CASIO_Lib.AlarmCondition.OFF;

            if (aSwitchState)
            {
                alarmCondition = CASIO_Lib.AlarmCondition.Daily;
            }

            return alarmCondition;
        }

        /// <summary>
        /// 送信ボタンのアニメーション表示
        /// </summary>
        /// <param name="aSendWatchButton">Send watch button.</param>
        /// <param name="aAnimFlag">If set to <c>true</c> a animation flag.</param>
        public void ShowButtonAnimation(CasioButton aSendWatchButton, bool aAnimFlag)
        {
            // Does nothing until mAnimFlag is set after the first read. It then shows the send
            // button animation when mSelectAlarmInfo differs from the snapshot and hides it when
            // they match again. For example, changing the minute from 5 to 6 shows it, and
            // changing back to 5 hides it. mAnimState prevents repeating a show or a hide.
            if (aAnimFlag == false)
            {
                return;
            }

            if (!mSelectAlarmInfo.Equals(mChangeAlarmInfo))
            {
                if (mAnimState == false)
                {
                    ShowSettingButtonAnimation(aSendWatchButton);
                    mAnimState = true;
                }
            }
            else
            {
                if (mAnimState == true)
                {
                    HideSettingButtonAnimation(aSendWatchButton);
                    mAnimState = false;
                }
            }

        }

        /// <summary>
        /// スケジュールの日時表示文字列を作成する
        /// </summary>
        public static string CreateDateTimeString(int aStartYear, int aStartMonth, int aStartDay, int aStartHour, int aStartMinute, bool isEveryYear, bool isEveryMonth, bool isEveryDay, bool aDispTime)
        {
            // Picks one of eight formats from the three repeat flags. Each repeated part is
            // replaced by a word, and its DateTime slot uses a placeholder (year 2000, month 1 or
            // day 1), so only the non-repeated parts must form a valid date. 2000 is a leap year,
            // so a yearly February 29 still builds. For example, every year with month 3, day 7
            // and 6:05 gives the yearly text, ", Mar, day 07" and ", 06:05".
            var culture = new CultureInfo("en-US");
            DateTime dateTime;
            string text;

            if (isEveryYear && isEveryMonth && isEveryDay)
            {
                dateTime = new DateTime(2000, 1, 1, aStartHour, aStartMinute, 0);
                text = AppResources.yearly + ", " + AppResources.monthly + ", " + AppResources.daily_a;
            }
            else if (isEveryYear && isEveryDay)
            {
                dateTime = new DateTime(2000, aStartMonth, 1, aStartHour, aStartMinute, 0);
                text = AppResources.yearly + ", " + dateTime.ToString("MMM, ", culture) + AppResources.daily_a;
            }
            else if (isEveryYear && isEveryMonth)
            {
                dateTime = new DateTime(2000, 1, aStartDay, aStartHour, aStartMinute, 0);
                text = AppResources.yearly + ", " + AppResources.monthly + ", day " + dateTime.ToString("dd", culture);
            }
            else if (isEveryMonth && isEveryDay)
            {
                dateTime = new DateTime(aStartYear, 1, 1, aStartHour, aStartMinute, 0);
                text = dateTime.ToString("yyyy, ", culture) + AppResources.monthly + ", " + AppResources.daily_a;
            }
            else if (isEveryDay)
            {
                dateTime = new DateTime(aStartYear, aStartMonth, 1, aStartHour, aStartMinute, 0);
                text = dateTime.ToString("yyyy, MMM, ", culture) + AppResources.daily_a;
            }
            else if (isEveryMonth)
            {
                dateTime = new DateTime(aStartYear, 1, aStartDay, aStartHour, aStartMinute, 0);
                text = dateTime.ToString("yyyy, ", culture) + AppResources.monthly + ", day " + dateTime.ToString("dd", culture);
            }
            else if (isEveryYear)
            {
                dateTime = new DateTime(2000, aStartMonth, aStartDay, aStartHour, aStartMinute, 0);
                text = AppResources.yearly + ", " + dateTime.ToString("MMM, ", culture) + "day " + dateTime.ToString("dd", culture);
            }
            else
            {
                dateTime = new DateTime(aStartYear, aStartMonth, aStartDay, aStartHour, aStartMinute, 0);
                // Without repeats the full date is written month, day and year separated by dots,
                // for example Mar.07 followed by the year.
                text = dateTime.ToString("MMM.dd.yyyy", culture);
            }

            if (aDispTime)
            {
                // The time is appended in 24-hour form with two-digit hour and minute.
                text = text + ", " + dateTime.ToString("HH:mm", culture);
            }

            return text;
        }

        /// <summary>
        /// 時刻の表示文字列を作成する
        /// </summary>
        public string CreateDateTimeString(int aHour, int aMin)
        {
            // Pads the minute to two digits by prefixing "00" and keeping the last two characters:
            // 5 becomes "005" and then "05". The hour is not padded, so 7 and 5 give "7:05".
            string minute = "00" + aMin.ToString(CULTUREINFO_US);
            string hour = aHour.ToString(CULTUREINFO_US);
            return hour + ":" + minute.Substring(minute.Length - 2);
        }

        public string CreateTimeString(int aHour, int aMinute)
        {
            // Only forwards to the two-argument CreateDateTimeString.
            return CreateDateTimeString(aHour, aMinute);
        }

        #region ViewTparts
        /// <summary>
        /// UtilityAlarmOneTimeView
        /// </summary>
        private class UtilityAlarmOneTimeViewQXSH5 : AbsoluteLayout
        {
            #region Variable
            /// <summary>
            /// アラーム情報がタップされたときのコールバック
            /// </summary>
            private Action<int, int, bool, bool, bool> mAlarmSelectCallback;

            /// <summary>
            /// ピッカー
            /// </summary>
            private CasioTimePickerView mPickerView;
            #endregion

            #region Constructor
            public UtilityAlarmOneTimeViewQXSH5() : base()
            {
            }
            #endregion
            #region InitializeObject
            /// <summary>
            /// Must be called before UpdateSchedule, because the picker only exists after this
            /// call. Every time change on the picker reports hour and minute with all repeat flags
            /// false. The picker is centred horizontally, 60 units from the top of the page.
            /// </summary>
            public void Initialze(Action<int, int, bool, bool, bool> aAlarmSelectCallback)
            {
                CasioTheme theme = App.Model.AppTheme();

                // タップされたときのコールバック取得
                mAlarmSelectCallback = aAlarmSelectCallback;

                mPickerView = new CasioTimePickerView()
                {
                    AutomationId = "ATPicker_DailyTime",
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
                    FontSize = 22.0,
                    NumberColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT)
                };
                Children.Add(mPickerView);

                mPickerView.PropertyChanged += (sender, e) =>
                {
                    // Only changes of the time property are reported; other property changes on
                    // the picker are ignored.
                    if (e.PropertyName == CasioTimePickerView.TimeProperty.PropertyName)
                    {
                        if (mPickerView != null)
                        {
                            if (mAlarmSelectCallback != null)
                            {
                                mAlarmSelectCallback(mPickerView.Time.Hours, mPickerView.Time.Minutes, false, false, false);
                            }
                        }
                    }
                };

                AbsoluteLayout.SetLayoutFlags(mPickerView, AbsoluteLayoutFlags.XProportional);
                AbsoluteLayout.SetLayoutBounds(mPickerView, new Rectangle(0.5d, 60d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            #endregion

            #region ValueChange
            /// <summary>
            /// Sets the picker time from the stored hour and minute. This raises the picker's time
            /// change, which reports the same values back to the page.
            /// </summary>
            public void UpdateSchedule(int aHour, int aMinute)
            {
                mPickerView.Time = new TimeSpan(aHour, aMinute, 0);
            }
            #endregion
        }

        /// <summary>
        /// UtilityAlarmDailyView
        /// </summary>
        private class UtilityAlarmDailyViewQXSH5 : AbsoluteLayout
        {
            #region Variable
            /// <summary>
            /// アラーム情報がタップされたときのコールバック
            /// </summary>
            private Action<int, int, bool, bool, bool> mAlarmSelectCallback;

            /// <summary>
            /// ピッカー
            /// </summary>
            private CasioTimePickerView mPickerView;
            #endregion

            #region Constructor
            public UtilityAlarmDailyViewQXSH5() : base()
            {
            }
            #endregion
            #region InitializeObject
            /// <summary>
            /// Same structure as the one-time page, except every time change reports all repeat
            /// flags as true. The settings page ignores these flags for daily alarms.
            /// </summary>
            public void Initialze(Action<int, int, bool, bool, bool> aAlarmSelectCallback)
            {
                CasioTheme theme = App.Model.AppTheme();

                // タップされたときのコールバック取得
                mAlarmSelectCallback = aAlarmSelectCallback;

                mPickerView = new CasioTimePickerView()
                {
                    AutomationId = "ATPicker_DailyTime",
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
                    FontSize = 22.0,
                    NumberColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT)
                };
                Children.Add(mPickerView);

                mPickerView.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == CasioTimePickerView.TimeProperty.PropertyName)
                    {
                        if (mPickerView != null)
                        {
                            if (mAlarmSelectCallback != null)
                            {
                                mAlarmSelectCallback(mPickerView.Time.Hours, mPickerView.Time.Minutes, true, true, true);
                            }
                        }
                    }
                };

                AbsoluteLayout.SetLayoutFlags(mPickerView, AbsoluteLayoutFlags.XProportional);
                AbsoluteLayout.SetLayoutBounds(mPickerView, new Rectangle(0.5d, 60d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            #endregion

            #region ValueChange
            public void UpdateSchedule(int aHour, int aMinute)
            {
                // Sets the picker from the stored hour and minute, like the one-time page.
                mPickerView.Time = new TimeSpan(aHour, aMinute, 0);
            }
            #endregion
        }

        /// <summary>
        /// UtilityAlarmScheduleView
        /// </summary>
        private class UtilityAlarmScheduleViewQXSH5 : AbsoluteLayout, IRadioGroupObserver
        {
            /// <summary>
            /// The three checkbox buttons are every year, every month and every day, in that index
            /// order. UpdateSchedule and OnChangeButtonState both rely on this order.
            /// </summary>
            public const int BUTTON_NUM = 3;

            /// <summary>
            /// ボタンの状態
            /// </summary>
            private CasioCheckboxContainer[] mButtonSchedule = new CasioCheckboxContainer[BUTTON_NUM];

            /// <summary>
            /// ボタンの枠線
            /// </summary>
            private BoxView[,] mButtonBorder = new BoxView[BUTTON_NUM, 4];

            /// <summary>
            /// ボタンの文字列
            /// </summary>
            private string[] BUTTON_STRING = new string[BUTTON_NUM] { AppResources.every_year, AppResources.every_month, AppResources.every_day };

            /// <summary>
            /// 毎年繰り返し
            /// </summary>
            private bool mIsEveryYear = false;

            /// <summary>
            /// 毎年繰り返し
            /// </summary>
            public bool IsEveryYear
            {
                set
                {
                    // The property setters also turn the matching picker column on or off: a
                    // repeated part cannot be picked. OnChangeButtonState writes the backing
                    // fields directly, so the columns follow only when UpdateSchedule later sets
                    // the properties.
                    mIsEveryYear = value;
                    if (mPickerView != null)
                    {
                        mPickerView.IsEnableYear = !value;
                    }
                }
                get
                {
                    return mIsEveryYear;
                }
            }

            /// <summary>
            /// 毎月繰り返し
            /// </summary>
            private bool mIsEveryMonth = false;

            /// <summary>
            /// 毎月繰り返し
            /// </summary>
            public bool IsEveryMonth
            {
                set
                {
                    // A repeated month disables the month column, like the year setter.
                    mIsEveryMonth = value;
                    if (mPickerView != null)
                    {
                        mPickerView.IsEnableMonth = !value;
                    }
                }
                get
                {
                    return mIsEveryMonth;
                }
            }

            /// <summary>
            /// 毎日繰り返し
            /// </summary>
            private bool mIsEveryDay = false;

            /// <summary>
            /// 毎日繰り返し
            /// </summary>
            public bool IsEveryDay
            {
                set
                {
                    // A repeated day disables the day column, like the year setter.
                    mIsEveryDay = value;
                    if (mPickerView != null)
                    {
                        mPickerView.IsEnableDay = !value;
                    }
                }
                get
                {
                    return mIsEveryDay;
                }
            }

            /// <summary>
            /// アラーム情報がタップされたときのコールバック
            /// </summary>
            private Action<int, int, int, int, int, bool, bool, bool, bool> mAlarmSelectCallback;


            /// <summary>
            /// ピッカー
            /// </summary>
            private CasioTimePickerView3 mPickerView;

            /// <summary>
            /// True while UpdateSchedule assigns picker values. Picker changes during that time are
            /// not reported back to the settings page, which avoids a loop.
            /// </summary>
            private bool mUpdatePicker = false;

            /// <summary>
            /// True while UpdateScheduleButton sets IsChecked, so those programmatic changes do not
            /// run OnChangeButtonState.
            /// </summary>
            private bool mUpdateCheckBox = false;

            #region Constructor
            public UtilityAlarmScheduleViewQXSH5() : base()
            {
            }
            #endregion
            #region InitializeObject

            /// <summary>
            /// Builds three 80x32 checkbox buttons, each holding a label and four border lines. The
            /// lines are stored in mButtonBorder for later recolouring. The method then adds the
            /// schedule picker, whose time changes are reported with aIsPicker true.
            /// </summary>
            public void Initialze(Action<int, int, int, int, int, bool, bool, bool, bool> aAlarmSelectCallback)
            {
                CasioTheme theme = App.Model.AppTheme();

                // タップされたときのコールバック取得
                mAlarmSelectCallback = aAlarmSelectCallback;

                for (int i = 0; i < BUTTON_NUM; ++i)
                {
                    var label = new CasioLabel()
                    {
                        AutomationId = "ATLabel_Button",
                        TextColor = Color.White,
                        BackgroundColor = Color.Transparent,
                        FontSize = 11,
                        Text = BUTTON_STRING[i],
                        DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        Margin = new Thickness(1, 1, 1, 1),
                    };
                    AbsoluteLayout.SetLayoutFlags(label, AbsoluteLayoutFlags.None);
                    AbsoluteLayout.SetLayoutBounds(label, new Rectangle(0, 0, 80, 32));

                    var lineTop = new BoxView
                    {
                    };
                    mButtonBorder[i, 0] = lineTop;
                    AbsoluteLayout.SetLayoutFlags(lineTop, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.HeightProportional);
                    AbsoluteLayout.SetLayoutBounds(lineTop, new Rectangle(1d, 0, 1, 1));

                    var lineLeft = new BoxView
                    {
                    };
                    mButtonBorder[i, 1] = lineLeft;
                    AbsoluteLayout.SetLayoutFlags(lineLeft, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.HeightProportional);
                    AbsoluteLayout.SetLayoutBounds(lineLeft, new Rectangle(0, 0, 1, 1));

                    var lineBottom = new BoxView
                    {
                    };
                    mButtonBorder[i, 2] = lineBottom;
                    AbsoluteLayout.SetLayoutFlags(lineBottom, AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.WidthProportional);
                    AbsoluteLayout.SetLayoutBounds(lineBottom, new Rectangle(0d, 1d, 1, 1));

                    var lineRight = new BoxView
                    {
                    };
                    mButtonBorder[i, 3] = lineRight;
                    AbsoluteLayout.SetLayoutFlags(lineRight, AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.WidthProportional);
                    AbsoluteLayout.SetLayoutBounds(lineRight, new Rectangle(0d, 0, 1, 1));

                    mButtonSchedule[i] = new CasioCheckboxContainer
                    {
                        AutomationId = "ATCheckbox_Button" + i,
                        StateMode = CheckBoxMode.CheckBox,
                        RadioGroup = this,
                        IsChecked = false,
                        Children = { label, lineTop, lineLeft, lineRight, lineBottom },
                    };

                    // Centres the three buttons with 12-unit gaps. For a 375-wide area, (375 - 240
                    // - 36) / 2 = 49.5, so the buttons start at 55.5, 147.5 and 239.5. The last
                    // one ends at 319.5, leaving 55.5 on the right.
                    double lrBorder = (App.Model.Navigation.ContentsArea.Width - 80 * 3 - 12 * 3) / 2;
                    AbsoluteLayout.SetLayoutFlags(mButtonSchedule[i], AbsoluteLayoutFlags.None);
                    AbsoluteLayout.SetLayoutBounds(mButtonSchedule[i], new Rectangle(lrBorder + (i * (80 + 12)) + 6, 12, 80, 32));

                    Children.Add(mButtonSchedule[i]);
                }

                mPickerView = new CasioTimePickerView3()
                {
                    AutomationId = "ATPicker_ScheduleTime",
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
                    FontSize = 22.0,
                    NumberColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT)
                };
                // Reports picker time changes with the current repeat fields and aIsPicker true,
                // unless UpdateSchedule is currently assigning values.
                mPickerView.PropertyChanged += (sender, e) =>
                {
                    if (mUpdatePicker == false)
                    {
                        if (e.PropertyName == CasioTimePickerView3.TimeProperty.PropertyName)
                        {
                            if (mPickerView != null)
                            {
                                if (mAlarmSelectCallback != null)
                                {
                                    mAlarmSelectCallback(mPickerView.StartYear, mPickerView.StartMonth, mPickerView.StartDay, mPickerView.StartHour, mPickerView.StartMinute, mIsEveryYear, mIsEveryMonth, mIsEveryDay, true);
                                }
                            }
                        }
                    }
                };
                Children.Add(mPickerView);

                AbsoluteLayout.SetLayoutFlags(mPickerView, AbsoluteLayoutFlags.XProportional);
                AbsoluteLayout.SetLayoutBounds(mPickerView, new Rectangle(0.5d, 60d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            #endregion

            // チェックボックスが変更された箇所
            public void OnChangeButtonState(IRadioGroupProperty aCheckBox)
            {
                // Reads all three checkbox states at once into the backing fields. When the day is
                // not repeated, it caps the picker day with MaxDay for the current year and month.
                // It reports with aIsPicker false, so the settings page pushes the values back
                // through UpdateSchedule, which updates the picker columns.
                if (mUpdateCheckBox == false)
                {
                    if (mButtonSchedule != null && mButtonSchedule[0] != null && mButtonSchedule[1] != null && mButtonSchedule[2] != null)
                    {
                        mIsEveryYear = mButtonSchedule[0].IsChecked;
                        mIsEveryMonth = mButtonSchedule[1].IsChecked;
                        mIsEveryDay = mButtonSchedule[2].IsChecked;

                        if (mAlarmSelectCallback != null)
                        {
                            var startDay = mPickerView.StartDay;

                            if (mIsEveryDay == false)
                            {
                                var maxDay = CasioTimePickerView3.MaxDay(mPickerView.StartYear, mPickerView.StartMonth, !mIsEveryYear, !mIsEveryMonth);
                                startDay = Math.Min(maxDay, startDay);
                            }

                            mAlarmSelectCallback(mPickerView.StartYear, mPickerView.StartMonth, startDay, mPickerView.StartHour, mPickerView.StartMinute, mIsEveryYear, mIsEveryMonth, mIsEveryDay, false);
                        }
                    }
                }
            }

            #region ValueChange
            /// <summary>
            /// Applies stored values to the page while mUpdatePicker suppresses picker callbacks.
            /// It recolours the buttons, sets the repeat properties to toggle picker columns,
            /// assigns only the date parts that are not repeated, always sets hour and minute, and
            /// then calls UpdateTime. A repeated part keeps whatever value the picker already
            /// holds.
            /// </summary>
            public void UpdateSchedule(int aStartYear, int aStartMonth, int aStartDay, int aStartHour, int aStartMinute, bool aIsEveryYear, bool aIsEveryMonth, bool aIsEveryDay)
            {
                if (mUpdatePicker == false)
                {
                    mUpdatePicker = true;
                    // ボタンの更新
                    UpdateScheduleButton(0, aIsEveryYear);
                    UpdateScheduleButton(1, aIsEveryMonth);
                    UpdateScheduleButton(2, aIsEveryDay);

                    // ピッカー情報を更新
                    IsEveryYear = aIsEveryYear;
                    IsEveryMonth = aIsEveryMonth;
                    IsEveryDay = aIsEveryDay;
                    if (aIsEveryYear == false)
                    {
                        mPickerView.StartYear = aStartYear;
                    }
                    if (aIsEveryMonth == false)
                    {
                        mPickerView.StartMonth = aStartMonth;
                    }
                    if (aIsEveryDay == false)
                    {
                        mPickerView.StartDay = aStartDay;
                    }
                    mPickerView.StartHour = aStartHour;
                    mPickerView.StartMinute = aStartMinute;
                    mPickerView.UpdateTime();
                    mUpdatePicker = false;
                }
            }

            /// <summary>
            /// Sets one button's checked state and colours. Checked uses the select face and select
            /// border colours. Unchecked uses the tab face colour for both face and border, so the
            /// border does not stand out. Children[0] is the label because of the child order in
            /// Initialze.
            /// </summary>
            private void UpdateScheduleButton(int aIndex, bool aIsChecked)
            {
                ICasioTheme theme = App.Model.AppTheme();
                mUpdateCheckBox = true;

                if (mButtonSchedule[aIndex] != null)
                {
                    var label = (mButtonSchedule[aIndex].Children[0] as View);

                    mButtonSchedule[aIndex].IsChecked = aIsChecked;

                    if (aIsChecked)
                    {
                        mButtonSchedule[aIndex].BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_UTILITY_ALARM_TAB_SELECT_FACE);
                        label.BackgroundColor = Color.Transparent;

                        for (int i = 0; i < 4; ++i)
                        {
                            mButtonBorder[aIndex, i].BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_UTILITY_ALARM_TAB_SELECT_BORDER);
                        }
                    }
                    else
                    {
                        mButtonSchedule[aIndex].BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_UTILITY_ALARM_TAB_FACE);
                        label.BackgroundColor = Color.Transparent;

                        for (int i = 0; i < 4; ++i)
                        {
                            mButtonBorder[aIndex, i].BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_UTILITY_ALARM_TAB_FACE);
                        }
                    }
                }
                mUpdateCheckBox = false;
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Editable copy of one alarm, combining the setting record and the name record. The page
        /// keeps two instances, the live edit and the snapshot, and compares them by value.
        /// </summary>
        public class CountDownAlarmData
        {
            public int CountDownAlarmNo { get; set; }
            public CASIO_Lib.CountDownAlarmSetType CountDownAlarmSetType { get; set; }
            public bool IsCountDownAlarmOn { get; set; }
            public bool IsRepeatEveryDay { get; set; }
            public bool IsRepeatEveryMonth { get; set; }
            public bool IsRepeatEveryYear { get; set; }
            public bool IsSetSignal { get; set; }
            public int StartDay { get; set; }
            public int StartHour { get; set; }
            public int StartMinute { get; set; }
            public int StartMonth { get; set; }
            public int StartYear { get; set; }
            public string CountDownAlarmName { get; set; }

            public CountDownAlarmData(CASIO_Lib.WatchSettingForCountDownAlarmData aCountDownAlarmData, CASIO_Lib.WatchCountDownAlarmNameData aCountDownAlarmNameData)
            {
                // Copies every setting field plus the name from the name record.
                this.CountDownAlarmNo = aCountDownAlarmData.CountDownAlarmNo;
                this.CountDownAlarmSetType = aCountDownAlarmData.CountDownAlarmSetType;
                this.IsCountDownAlarmOn = aCountDownAlarmData.IsCountDownAlarmOn;
                this.IsRepeatEveryDay = aCountDownAlarmData.IsRepeatEveryDay;
                this.IsRepeatEveryMonth = aCountDownAlarmData.IsRepeatEveryMonth;
                this.IsRepeatEveryYear = aCountDownAlarmData.IsRepeatEveryYear;
                this.IsSetSignal = aCountDownAlarmData.IsSetSignal;
                this.StartDay = aCountDownAlarmData.StartDay;
                this.StartHour = aCountDownAlarmData.StartHour;
                this.StartMinute = aCountDownAlarmData.StartMinute;
                this.StartMonth = aCountDownAlarmData.StartMonth;
                this.StartYear = aCountDownAlarmData.StartYear;
                this.CountDownAlarmName = aCountDownAlarmNameData.CountDownAlarmName;
            }

            // とりあえずディープコピーしておく
            public CountDownAlarmData(CountDownAlarmData aCountDownAlarmData)
            {
                // Copies field by field. All fields are value types or strings, and strings are
                // immutable, so later edits to the live copy never change the snapshot.
                this.CountDownAlarmNo = aCountDownAlarmData.CountDownAlarmNo;
                this.CountDownAlarmSetType = aCountDownAlarmData.CountDownAlarmSetType;
                this.IsCountDownAlarmOn = aCountDownAlarmData.IsCountDownAlarmOn;
                this.IsRepeatEveryDay = aCountDownAlarmData.IsRepeatEveryDay;
                this.IsRepeatEveryMonth = aCountDownAlarmData.IsRepeatEveryMonth;
                this.IsRepeatEveryYear = aCountDownAlarmData.IsRepeatEveryYear;
                this.IsSetSignal = aCountDownAlarmData.IsSetSignal;
                this.StartDay = aCountDownAlarmData.StartDay;
                this.StartHour = aCountDownAlarmData.StartHour;
                this.StartMinute = aCountDownAlarmData.StartMinute;
                this.StartMonth = aCountDownAlarmData.StartMonth;
                this.StartYear = aCountDownAlarmData.StartYear;
                this.CountDownAlarmName = aCountDownAlarmData.CountDownAlarmName;
            }

            public void UpdateCountDownAlarmData(ref CASIO_Lib.WatchSettingForCountDownAlarmData aCountDownAlarmData)
            {
                // Writes every edited setting field back into the watch record. CountDownAlarmNo
                // is not written, so the record keeps its own alarm number.
                aCountDownAlarmData.CountDownAlarmSetType = this.CountDownAlarmSetType;
                aCountDownAlarmData.IsCountDownAlarmOn = this.IsCountDownAlarmOn;
                aCountDownAlarmData.IsRepeatEveryDay = this.IsRepeatEveryDay;
                aCountDownAlarmData.IsRepeatEveryMonth = this.IsRepeatEveryMonth;
                aCountDownAlarmData.IsRepeatEveryYear = this.IsRepeatEveryYear;
                aCountDownAlarmData.IsSetSignal = this.IsSetSignal;
                aCountDownAlarmData.StartDay = this.StartDay;
                aCountDownAlarmData.StartHour = this.StartHour;
                aCountDownAlarmData.StartMinute = this.StartMinute;
                aCountDownAlarmData.StartMonth = this.StartMonth;
                aCountDownAlarmData.StartYear = this.StartYear;
            }

            public void UpdateCountDownAlarmNameData(ref CASIO_Lib.WatchCountDownAlarmNameData aCountDownAlarmNameData)
            {
                // Only the name is written to the name record.
                aCountDownAlarmNameData.CountDownAlarmName = this.CountDownAlarmName;
            }

            public override bool Equals(object obj)
            {
                // Two instances are equal when every field matches. A null argument or an object
                // of another type is never equal.
                var data = obj as CountDownAlarmData;

                if (data != null)
                {
                    if (this.CountDownAlarmNo == data.CountDownAlarmNo &&
                       this.CountDownAlarmSetType == data.CountDownAlarmSetType &&
                       this.IsCountDownAlarmOn == data.IsCountDownAlarmOn &&
                       this.IsRepeatEveryDay == data.IsRepeatEveryDay &&
                       this.IsRepeatEveryMonth == data.IsRepeatEveryMonth &&
                       this.IsRepeatEveryYear == data.IsRepeatEveryYear &&
                       this.IsSetSignal == data.IsSetSignal &&
                       this.StartDay == data.StartDay &&
                       this.StartHour == data.StartHour &&
                       this.StartMinute == data.StartMinute &&
                       this.StartMinute == data.StartMinute &&
                       this.StartMonth == data.StartMonth &&
                       this.StartYear == data.StartYear &&
                       this.CountDownAlarmName == data.CountDownAlarmName)
                    {
                        return true;
                    }
                }
                return false;
            }

            public override int GetHashCode()
            {
                // Combines the alarm number and the name hash; both are compared in Equals, so
                // equal instances give equal hashes. In C#'s default unchecked context the sum
                // wraps instead of throwing.
                return (this.CountDownAlarmNo + EqualityComparer<string>.Default.GetHashCode(this.CountDownAlarmName));
            }
        }
    }
}
