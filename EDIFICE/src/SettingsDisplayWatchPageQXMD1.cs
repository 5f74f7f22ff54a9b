/*
 * Shows and edits three watch display settings: 12/24-hour time, date order and day-of-week
 * language. All three are read from and written to the watch as the single GATT_TIME_12_24
 * characteristic. Each setting is held as a pair of fields: the value last known on the watch and
 * the value the user has picked but not yet sent. The send button is shown only while the two
 * differ. The page reads on appearing and fills both members of each pair from the response; the
 * send button writes the picks, and the write response either adopts them or rolls them back. The
 * watch response handlers are detached when the page disappears.
 */
using System;
using System.Collections.Generic;
using AdobeAnalytics;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;
using Action = System.Action;

namespace EDIFICE
{
    public class SettingsDisplayWatchPageQXMD1 : GshockAppPage
    {
        private const WatchConstants.GattTarget BASIC_TYPE = WatchConstants.GattTarget.GATT_TIME_12_24;
        /// <summary>
        /// Index 0 is 12-hour and index 1 is 24-hour; UpdateData maps the boolean to this index,
        /// and the click handler compares the action sheet result against these same strings.
        /// </summary>
        private readonly string[] m24hContents = {AppResources.display_12h, AppResources.display_24h};
        /// <summary>
        /// UpdateData indexes this array by the DateOrder's integer value, so its order must match
        /// that enum; the click handler maps index 0 to 3 onto YMD, YDM, MDY and DMY.
        /// </summary>
        private readonly string[] mDateOrderContents = {AppResources.year_month_day, AppResources.year_day_month, AppResources.monty_day_year, AppResources.day_month_year};
        /// <summary>
        /// Indexed by the WeekLanguage's integer value in UpdateData, so its order must match that
        /// enum; the click handler maps index 0 to 5 onto English through Russian.
        /// </summary>
        private readonly string[] mWeekLanguageContents = {AppResources.english, AppResources.spanish, AppResources.french, AppResources.german, AppResources.italian, AppResources.russian};
        /// <summary>
        /// Passed as the action sheet's cancel button; the click handlers compare the result
        /// against it so a cancel does not re-evaluate the send button.
        /// </summary>
        private readonly string mCancelCaption = AppResources.cancel;
        /// <summary>
        /// Assigned only when the page appears while connected; InitLayout and the send button both
        /// dereference it.
        /// </summary>
        private CASIO_Lib.ConnectingWatch mWatch;
        /// <summary>
        /// Null until the first successful read; the send button writes this object back to the
        /// watch after copying the picked values into it.
        /// </summary>
        private WatchSettingForBasicData mBasicData;
        /// <summary>
        /// The mSelect fields hold the values last known to be on the watch, and the mChange fields
        /// hold the user's picks; ShowSendButtonIfNeed compares each pair.
        /// </summary>
        private bool mSelectIsSet24H;
        private bool mChangeIsSet24H;
        private DateOrder mSelectDateOrder;
        private DateOrder mChangeDateOrder;
        private WeekLanguage mSelectWeekLanguage;
        private WeekLanguage mChangeWeekLanguage;
        private CasioLabel labelDisplayTime;
        private CasioSettingLineButton lineDisplayTime;
        private CasioLabel labelDateOrder;
        private CasioSettingLineButton lineDateOrder;
        private CasioLabel labelWeekLanguage;
        private CasioSettingLineButton lineWeekLanguage;
        private CasioButton mSendWatchButton;
        private LoadingOverlay mLoadingOverlay;
        private bool mAnimFlag;
        /// <summary>
        /// Tracks whether the send button has been shown by animation, so show and hide animations
        /// run only when the state actually changes.
        /// </summary>
        private bool mSettingButtonVisible;
        protected override string ScreenNameForAnalytics => ScreenNameResources.watch_display_settings;

        public SettingsDisplayWatchPageQXMD1()
        {
            Title = AppResources.watch_display_settings;
        }

        /// <summary>
        /// When disconnected, no watch is taken and no layout is built; OnAppearingFinished then
        /// sends the user back to the home page.
        /// </summary>
        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            if (App.Model.IsConnected)
            {
                mWatch = BLEManager.Instance.ConnectingWatch;
            }
            else
            {
                return;
            }
            // Must follow the assignment of mWatch, since InitLayout reads mWatch.WatchModel for
            // the send button image.
            InitLayout();
        }

        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();

            if (!App.Model.IsConnected)
            {
                // No layout is built while disconnected, so the page always goes back to the home
                // page.
                App.Model.BackToHomePage(null, null, false);
                return;
            }
            // The overlay stays up until the read response arrives and hides it.
            mLoadingOverlay = new LoadingOverlay();
            Navigation.ShowOverlay(mLoadingOverlay);
            // The handler is attached before the read is requested, so the response to this read
            // reaches it.
            mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;
            mWatch.ReadCharacteristic(WatchConstants.GattTarget.GATT_TIME_12_24);
        }

        /// <summary>
        /// Ignores responses for other targets. On success, it fills both members of each pair with
        /// the watch's values, so no difference is pending and the send button is hidden. It also
        /// attaches the row taps, so rows do nothing before data arrives. On success and failure
        /// alike, it then hides the overlay and shows the read alert; a false result from that
        /// alert sends the user back home.
        /// </summary>
        private async void Watch_OnUpdatedResponse(object sender, UpdatedResponseEventArgs e)
        {
            if (e.Target != WatchConstants.GattTarget.GATT_TIME_12_24)
            {
                return;
            }

            if (e.Result == WatchConstants.GattResult.Success)
            {
                // The data object is rebuilt from e.Value on every successful read.
                mBasicData = new WatchSettingForBasicData(e.Value);

                mSelectIsSet24H = mBasicData.IsSet24H;
                mSelectDateOrder = mBasicData.DateOrder;
                mSelectWeekLanguage = mBasicData.WeekLanguage;

                mChangeIsSet24H = mSelectIsSet24H;
                mChangeDateOrder = mSelectDateOrder;
                mChangeWeekLanguage = mSelectWeekLanguage;

                // UpdateData fills the row labels from the just-read values before the rows become
                // tappable.
                UpdateData();
                ShowSendButtonIfNeed();
                lineDisplayTime.Clicked += lineDisplayTime_Clicked;
                lineDateOrder.Clicked += lineDateOrder_Clicked;
                lineWeekLanguage.Clicked += lineWeekLanguage_Clicked;
                mAnimFlag = true;
            }

            if (mLoadingOverlay != null)
            {
                Navigation.HideOverlay(mLoadingOverlay);
                mLoadingOverlay = null;
            }
            var intentional = await DisplayReadResponseAlert(e.Result);
            if (!intentional)
            {
                App.Model.BackToHomePage(null, null, false);
            }
        }

        /// <summary>
        /// By the time this runs, the send button has already copied the picks into mBasicData and
        /// AppSettings. Success adopts those values as the watch's own; failure restores both from
        /// the mSelect fields.
        /// </summary>
        private void Watch_OnWriteResponse(object sender, WriteResponseEventArgs e)
        {
            if (e.Target != WatchConstants.GattTarget.GATT_TIME_12_24)
            {
                return;
            }

            // The send button is hidden on both success and failure. On failure the pending picks
            // are reset to the watch's values and shown again.
            if (mSettingButtonVisible)
            {
                HideSettingButtonAnimation(mSendWatchButton);
                mSettingButtonVisible = false;
            }

            bool isWaitForDeviceToComplete = false;
            if (e.Result == WatchConstants.GattResult.Success)
            {
                // mBasicData already holds the sent values. For example, if the watch was at 12h
                // and 24h was sent, mSelectIsSet24H becomes true here, and both pair members now
                // match.
                mSelectIsSet24H = mBasicData.IsSet24H;
                mSelectDateOrder = mBasicData.DateOrder;
                mSelectWeekLanguage = mBasicData.WeekLanguage;
                mChangeIsSet24H = mSelectIsSet24H;
                mChangeDateOrder = mSelectDateOrder;
                mChangeWeekLanguage = mSelectWeekLanguage;
                isWaitForDeviceToComplete = true;
            }
            else
            {
                // Undoes what the send click wrote into mBasicData, so a later send starts from
                // the watch's actual state.
                mBasicData.IsSet24H = mSelectIsSet24H;
                mBasicData.DateOrder = mSelectDateOrder;
                mBasicData.WeekLanguage = mSelectWeekLanguage;
                mChangeIsSet24H = mSelectIsSet24H;
                mChangeDateOrder = mSelectDateOrder;
                mChangeWeekLanguage = mSelectWeekLanguage;
                // The send click stored the picked 24h flag; it is reset here to the watch's
                // value.
                AppSettings.Instance.SetIsSet24H(mWatch.Identifier, mSelectIsSet24H);
                // Resets the labels, which showed the failed picks, back to the watch's values.
                UpdateData();
            }
            var analytics = AdobeMobileAnalytics.Instance;
            if (e.Result == WatchConstants.GattResult.Success)
            {
                analytics.ActionSuccessBLECommunication();
                analytics.TrackState(AdobeTrackState.SuccessSendingWatchSettings);
            }
            else
            {
                analytics.ActionFailedBLECommunication();
            }
            if (mLoadingOverlay != null)
            {
                // The write handler is detached only inside this callback, after the overlay's
                // hide completes; if the overlay was already cleared, OnDisappearingStarted
                // detaches it instead. On success, the true flag is passed to RequestHide.
                mLoadingOverlay.RequestHide(async () =>
                {
                    mWatch.OnWriteResponse -= Watch_OnWriteResponse;
                    Navigation.HideOverlay(mLoadingOverlay);
                    mLoadingOverlay = null;
                    await DisplayWriteResponseAlert(e.Result);
                }, isWaitForDeviceToComplete);
            }
        }

        /// <summary>
        /// Shows the watch's values (the mSelect fields), not the pending picks; the click handlers
        /// set labels for picks directly.
        /// </summary>
        private void UpdateData()
        {
            labelDisplayTime.Text = mSelectIsSet24H ? m24hContents[1] : m24hContents[0];
            labelDateOrder.Text = mDateOrderContents[(int)mSelectDateOrder];
            labelWeekLanguage.Text = mWeekLanguageContents[(int)mSelectWeekLanguage];
        }

        protected override void OnDisappearingStarted()
        {
            // All three rows are created together in InitLayout, so checking one is enough; they
            // are null when the page appeared disconnected.
            if (lineDisplayTime != null)
            {
                lineDisplayTime.Clicked -= lineDisplayTime_Clicked;
                lineDateOrder.Clicked -= lineDateOrder_Clicked;
                lineWeekLanguage.Clicked -= lineWeekLanguage_Clicked;
            }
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

        /// <summary>
        /// Dropping Content means the next appearance rebuilds every control through InitLayout.
        /// </summary>
        protected override void OnDisappearingFinished()
        {
            base.OnDisappearingFinished();
            mAnimFlag = false;
            Content = null;
        }

        /// <summary>
        /// Builds a scrolling list of the description and three setting rows, with the send button
        /// pinned at the bottom over it; no watch data is filled in here.
        /// </summary>
        private void InitLayout()
        {
            ICasioTheme theme = App.Model.AppTheme();

            // Label: Description
            var labelDescription = new CasioLabel
            {
                AutomationId = "ATLabel_Description",
                LineSpacingExtra = 3,
                Style = SettingsStyle.DescriptionTextStyle(),
                Text = AppResources.set_the_watch_display,
                Margin = new Thickness(15, 45, 15, 30)
            };
            AbsoluteLayout.SetLayoutFlags(labelDescription, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(labelDescription, new Rectangle(0, 0, AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize));

            // Button : DisplayTime
            labelDisplayTime = CreateStateLabel(theme, "DisplayTime");
            lineDisplayTime = CreateLineActionButton(AppResources.display_12h_24h, labelDisplayTime, "DisplayTime");

            // Button : DateOrder
            labelDateOrder = CreateStateLabel(theme, "DateOrder");
            lineDateOrder = CreateLineActionButton(AppResources.year_month_day_order_settings, labelDateOrder,
                "DateOrder");

            // Button : WeekLanguage
            labelWeekLanguage = CreateStateLabel(theme, "WeekLanguage");
            lineWeekLanguage = CreateLineActionButton(AppResources.day_of_week_language_settings, labelWeekLanguage,
                "WeekLanguage");

            // Setting Buttons List
            var settingButtons = new StackLayout
            {
                Spacing = 0,
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL),
                Children =
                {
                    new CasioSeparator(),
                    lineDisplayTime,
                    new CasioSeparator {Style = SettingsStyle.SettingLineSeparatorStyle()},
                    lineDateOrder,
                    new CasioSeparator {Style = SettingsStyle.SettingLineSeparatorStyle()},
                    lineWeekLanguage,
                    new CasioSeparator()
                },
            };
            // Label + SettingButtonList
            var scrollContents = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    labelDescription,
                    new CasioSeparator(),
                    settingButtons,
                    new BoxView {HeightRequest = 80},
                }
            };
            // TileBar - ScrollContents
            var scroll = new ScrollView
            {
                Content = scrollContents
            };
            AbsoluteLayout.SetLayoutFlags(scroll, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            // The scroll height is the contents area minus 44, minus a further 20 on iOS; for
            // example, a contents height of 600 gives 536 on iOS and 556 elsewhere.
            var marginPlatform = Device.RuntimePlatform == Device.iOS ? 20 : 0;
            AbsoluteLayout.SetLayoutBounds(scroll, new Rectangle(0, 0, 1, App.Model.Navigation.ContentsArea.Height - 44 - marginPlatform));

            // Footer - Send to Watch
            mSendWatchButton = new CasioButton
            {
                AutomationId = "ATButton_Send",
                Style = SettingsStyle.SettingButtonStyle(),
                Text = AppResources.send_setting_to_watch,
                FontSize = 14,
                Source = ImageOfSendWatch(theme, mWatch.WatchModel),
                TextColor = theme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH)
            };
            AbsoluteLayout.SetLayoutFlags(mSendWatchButton, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            // With proportional position and width, Y of 1 pins the button to the bottom edge, and
            // width 1 spans the full width.
            AbsoluteLayout.SetLayoutBounds(mSendWatchButton, new Rectangle(0, 1, 1, AbsoluteLayout.AutoSize));
            // Copies the picks into mBasicData and AppSettings before writing. The write handler
            // is attached per click and removed again in the write response's overlay callback.
            mSendWatchButton.Clicked += (s, e) =>
            {
                mLoadingOverlay = new LoadingOverlay();
                Navigation.ShowOverlay(mLoadingOverlay);
                mBasicData.IsSet24H = mChangeIsSet24H;
                mBasicData.DateOrder = mChangeDateOrder;
                mBasicData.WeekLanguage = mChangeWeekLanguage;
                AppSettings.Instance.SetIsSet24H(mWatch.Identifier, mChangeIsSet24H);
                mWatch.OnWriteResponse += Watch_OnWriteResponse;
                mWatch.WriteCharacteristic(mBasicData);
                var analytics = AdobeMobileAnalytics.Instance;
                analytics.ActionStartBLECommunication(mWatch.ModelName,
                    ReasonOfConnection.SendWatchSettingToDevice);
            };

            // Page Layout
            var layout = new AbsoluteLayout
            {
                WidthRequest = App.Model.Navigation.ContentsArea.Width,
                Children =
                {
                    scroll,
                    mSendWatchButton
                }
            };
            Content = layout;
        }

        /// <summary>
        /// KeepConnection runs before the sheet opens. The sheet returns the picked string, the
        /// cancel caption, or null when dismissed; only a real pick updates the label and
        /// re-evaluates the send button.
        /// </summary>
        private async void lineDisplayTime_Clicked(object sender, EventArgs e)
        {
            KeepConnection();
            string action = await DisplayActionSheet(null, mCancelCaption, null, m24hContents);
            if (action == m24hContents[0])
            {
                labelDisplayTime.Text = m24hContents[0];
                mChangeIsSet24H = false;
            }
            else if (action == m24hContents[1])
            {
                labelDisplayTime.Text = m24hContents[1];
                mChangeIsSet24H = true;
            }
            if (action != null && action != mCancelCaption)
            {
                ShowSendButtonIfNeed();
            }
        }

        private async void lineDateOrder_Clicked(object sender, EventArgs e)
        {
            KeepConnection();
            // The picked string is matched back to its position, which decides the DateOrder
            // value, so the array order and these branches must agree.
            string action = await DisplayActionSheet(null, mCancelCaption, null, mDateOrderContents);
            if (action == mDateOrderContents[0])
            {
                labelDateOrder.Text = mDateOrderContents[0];
                mChangeDateOrder = DateOrder.YMD;
            }
            else if (action == mDateOrderContents[1])
            {
                labelDateOrder.Text = mDateOrderContents[1];
                mChangeDateOrder = DateOrder.YDM;
            }
            else if (action == mDateOrderContents[2])
            {
                labelDateOrder.Text = mDateOrderContents[2];
                mChangeDateOrder = DateOrder.MDY;
            }
            else if (action == mDateOrderContents[3])
            {
                labelDateOrder.Text = mDateOrderContents[3];
                mChangeDateOrder = DateOrder.DMY;
            }
            if (action != null && action != mCancelCaption)
            {
                ShowSendButtonIfNeed();
            }
        }

        private async void lineWeekLanguage_Clicked(object sender, EventArgs e)
        {
            KeepConnection();
            // Each of the six strings maps by position to one WeekLanguage value; a result
            // matching none of them leaves the pick unchanged.
            string action = await DisplayActionSheet(null, mCancelCaption, null, mWeekLanguageContents);
            if (action == mWeekLanguageContents[0])
            {
                labelWeekLanguage.Text = mWeekLanguageContents[0];
                mChangeWeekLanguage = WeekLanguage.English;
            }
            else if (action == mWeekLanguageContents[1])
            {
                labelWeekLanguage.Text = mWeekLanguageContents[1];
                mChangeWeekLanguage = WeekLanguage.Spanish;
            }
            else if (action == mWeekLanguageContents[2])
            {
                labelWeekLanguage.Text = mWeekLanguageContents[2];
                mChangeWeekLanguage = WeekLanguage.French;
            }
            else if (action == mWeekLanguageContents[3])
            {
                labelWeekLanguage.Text = mWeekLanguageContents[3];
                mChangeWeekLanguage = WeekLanguage.German;
            }
            else if (action == mWeekLanguageContents[4])
            {
                labelWeekLanguage.Text = mWeekLanguageContents[4];
                mChangeWeekLanguage = WeekLanguage.Italian;
            }
            else if (action == mWeekLanguageContents[5])
            {
                labelWeekLanguage.Text = mWeekLanguageContents[5];
                mChangeWeekLanguage = WeekLanguage.Russian;
            }
            if (action != null && action != mCancelCaption)
            {
                ShowSendButtonIfNeed();
            }
        }

        /// <summary>
        /// Returns 0 on Android and 20 on any other platform, unlike InitLayout's check, which adds
        /// 20 only on iOS.
        /// </summary>
        private int PlatformMargin()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                return 0;
            }
            return 20;
        }

        /// <summary>
        /// Builds the right-aligned value label of a row, truncated at the end; an id of
        /// "DisplayTime" gives the automation id "ATLabel_StateOfDisplayTime".
        /// </summary>
        public static CasioLabel CreateStateLabel(ICasioTheme aTheme, string automationID)
        {
            var retLabel = new CasioLabel
            {
                AutomationId = "ATLabel_StateOf" + automationID,
                TextColor = aTheme.GetTextColor(AppTheme.COLOR_CELL_SUBTEXT),
                Style = SettingsStyle.SettingCellStatusStyle(),
                HorizontalTextAlignment = TextAlignment.End,
                Ellipsize = CasioLabel.CasioLabelTruncate.End
            };
            return retLabel;
        }

        /// <summary>
        /// Splits the contents width in half: the title sits at x 15 with width half minus 15, and
        /// the value label starts at the half with the same width, both vertically centred. The row
        /// height is the measured title height plus 15 above and below. For example, width 375
        /// gives a half of 187.5 and widths of 172.5, and a 40-high title gives a row height of 70.
        /// </summary>
        public static CasioSettingLineButton CreateLineActionButton(string aTitle, CasioLabel aLabelValue, string automationID)
        {
            CasioTheme theme = App.Model.AppTheme();
            double screenWidth = App.Model.Navigation.ContentsArea.Width / 2;
            var label = new CasioLabel
            {
                AutomationId = "ATLabel_" + automationID,
                Text = aTitle,
                Style = SettingsStyle.SettingCellNameStyle(),
                LineSpacingExtra = 3
            };

            // calc height for multi line
            double preW = DependencyService.Get<IDependencyUtils>().GetMeasureText(label);
            // Measures the title's height at its actual column width so that a title wrapping onto
            // several lines gets a taller row.
            double labelH = DependencyService.Get<IDependencyUtils>().GetHeight2(label, screenWidth - 15);

            AbsoluteLayout.SetLayoutFlags(label, AbsoluteLayoutFlags.YProportional);
            AbsoluteLayout.SetLayoutBounds(label,
                new Rectangle(15, 0.5, screenWidth - 15,
                    AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(aLabelValue, AbsoluteLayoutFlags.YProportional);
            AbsoluteLayout.SetLayoutBounds(aLabelValue,
                new Rectangle(screenWidth, 0.5, screenWidth - 15,
                    AbsoluteLayout.AutoSize));
            // height = label height(=text height) + padding 2
            double height = 15 + labelH + 15;

            var retButton = new CasioSettingLineButton
            {
                AutomationId = "ATButton_" + automationID,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = height,
                Children =
                {
                    label,
                    aLabelValue
                }
            };
            return retButton;
        }

        /// <summary>
        /// The button is shown when any of the three picks differs from the watch's value and
        /// hidden when all match. For example, picking 24h and then going back to 12h on a 12h
        /// watch shows the button and then hides it again.
        /// </summary>
        private void ShowSendButtonIfNeed()
        {
            var isEqIsSet24H = mSelectIsSet24H == mChangeIsSet24H;
            var isEqDateOrder = mSelectDateOrder == mChangeDateOrder;
            var isEqWeekLanguage = mSelectWeekLanguage == mChangeWeekLanguage;
            var isEq = isEqIsSet24H && isEqDateOrder && isEqWeekLanguage;
            if (isEq)
            {
                if (mSettingButtonVisible)
                {
                    HideSettingButtonAnimation(mSendWatchButton);
                    mSettingButtonVisible = false;
                }
            }
            else
            {
                if (!mSettingButtonVisible)
                {
                    ShowSettingButtonAnimation(mSendWatchButton);
                    mSettingButtonVisible = true;
                }
            }
        }
    }
}
