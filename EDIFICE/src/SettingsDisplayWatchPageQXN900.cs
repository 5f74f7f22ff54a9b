/*
 * Reads the watch's 12/24-hour display, month/day order and weekday language over BLE, shows them
 * as setting rows, and writes back whatever the user picks. When the page appears while connected,
 * OnAppearingStarted builds the layout and OnAppearingFinished shows a loading overlay and starts
 * a read. The read response fills both the confirmed (mSelect) and pending (mChange) fields and
 * only then attaches the row click handlers. Each pick updates only the pending value and its
 * label, and ShowSendButtonIfNeed reveals the Send button while any pending value differs from the
 * confirmed one. Send copies the pending values into mBasicData and writes it; the write response
 * either accepts them or rolls everything back.
 */
using System;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    public class SettingsDisplayWatchPageQXN900 : GshockAppPage
    {
        /// <summary>
        /// Read responses are filtered by this target, which is the same target that
        /// OnAppearingFinished reads and that the write handler checks.
        /// </summary>
        private const CASIO_Lib.WatchConstants.GattTarget BASIC_TYPE = CASIO_Lib.WatchConstants.GattTarget.GATT_TIME_12_24;

        private CASIO_Lib.ConnectingWatch mWatch;
        private CASIO_Lib.WatchSettingForBasicData mBasicData;
        // for select
        private bool mSelectIsSet24H;
        /// <summary>
        /// Each setting has a pair of fields: the mSelect field is the value last read from or
        /// accepted by the watch, and the mChange field is the user's pick that has not been sent
        /// yet. The Send button is visible only while at least one pair differs.
        /// </summary>
        private bool mChangeIsSet24H;
        private CASIO_Lib.DateOrder mSelectDateOrder;
        private CASIO_Lib.DateOrder mChangeDateOrder;
        private CASIO_Lib.WeekLanguage mSelectWeekLanguage;
        private CASIO_Lib.WeekLanguage mChangeWeekLanguage;

        /// <summary>
        /// The order of entries in these arrays carries meaning. UpdateData indexes them by the
        /// enum's integer value, and the click handlers map each position to an enum member, so
        /// reordering an array changes which setting is shown and sent.
        /// </summary>
        private readonly string[] m24hContents = new string[] { EDIFICE.Resx.AppResources.display_12h, EDIFICE.Resx.AppResources.display_24h };
        private readonly string[] mDateOrderContents = new string[] { EDIFICE.Resx.AppResources.month_day, EDIFICE.Resx.AppResources.day_month };
        private readonly string[] mWeekLanguageContents = new string[] { EDIFICE.Resx.AppResources.english, EDIFICE.Resx.AppResources.spanish, EDIFICE.Resx.AppResources.french, EDIFICE.Resx.AppResources.german, EDIFICE.Resx.AppResources.italian, EDIFICE.Resx.AppResources.russian };
        private readonly string mCancelCaption = EDIFICE.Resx.AppResources.cancel;
        private CasioLabel labelDisplayTime;
        private CasioSettingLineButton lineDisplayTime;
        private CasioLabel labelDateOrder;
        private CasioSettingLineButton lineDateOrder;
        private CasioLabel labelWeekLanguage;
        private CasioSettingLineButton lineWeekLanguage;
        private CasioButton mSendWatchButton;
        private LoadingOverlay mLoadingOverlay;

        private bool mAnimFlag = false;
        /// <summary>
        /// Tracks whether the Send button is currently shown, so the show and hide animations run
        /// only on a real change of state.
        /// </summary>
        private bool mSettingButtonVisible;

        protected override string ScreenNameForAnalytics => Resx.ScreenNameResources.watch_display_settings;


        public SettingsDisplayWatchPageQXN900()
        {
            this.Title = EDIFICE.Resx.AppResources.watch_display_settings;
        }

        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            // When there is no connection, no layout is built. OnAppearingFinished then returns to
            // the home page.
            if (App.Model.IsConnected)
            {
                // mWatch is kept from here on, and InitLayout needs it to choose the send button
                // image, so the layout is only built after it is set.
                mWatch = CASIO_Lib.BLEManager.Instance.ConnectingWatch;
            }
            else { return; }

            InitLayout();
        }

        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();

            if (App.Model.IsConnected)
            {   // do read operation.
                mLoadingOverlay = new LoadingOverlay();
                // The overlay stays up until Watch_OnUpdatedResponse hides it, which blocks input
                // on rows that have no click handlers yet.
                Navigation.ShowOverlay(mLoadingOverlay);

                mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;
                mWatch.ReadCharacteristic(CASIO_Lib.WatchConstants.GattTarget.GATT_TIME_12_24);
            }
            else
            {
                // If a watch reference remains from an earlier appearance and the layout is built,
                // the page stays as it is instead of navigating away.
                if (mWatch == null || this.Content == null)
                {
                    App.Model.BackToHomePage();
                }
            }
        }

        private async void Watch_OnUpdatedResponse(object sender, CASIO_Lib.UpdatedResponseEventArgs e)
        {
            // Responses for other targets are ignored and leave the overlay and the alert
            // untouched.
            if (e.Target != BASIC_TYPE) { return; }

            if (e.Result == CASIO_Lib.WatchConstants.GattResult.Success)
            {   // ready to receive data.
                // Every successful read builds the data object from e.Value, so the values shown
                // come from what the watch currently has.
                mBasicData = new CASIO_Lib.WatchSettingForBasicData(e.Value);

                mSelectIsSet24H = mBasicData.IsSet24H;
                mSelectDateOrder = mBasicData.DateOrder;
                mSelectWeekLanguage = mBasicData.WeekLanguage;
                // The pending values start equal to the confirmed ones, so the
                // ShowSendButtonIfNeed call below keeps the Send button hidden.
                mChangeIsSet24H = mSelectIsSet24H;
                mChangeDateOrder = mSelectDateOrder;
                mChangeWeekLanguage = mSelectWeekLanguage;

                UpdateData();
                ShowSendButtonIfNeed();

                // The rows become interactive only after a successful read, so on a failed read
                // the user cannot pick values that have no mBasicData to be written into.
                lineDisplayTime.Clicked += lineDisplayTime_Clicked;
                lineDateOrder.Clicked += lineDateOrder_Clicked;
                lineWeekLanguage.Clicked += lineWeekLanguage_Clicked;
                mAnimFlag = true;
            }

            // hide loading indicator.
            if (mLoadingOverlay != null)
            {
                Navigation.HideOverlay(mLoadingOverlay);
                this.mLoadingOverlay = null;
            }

            // The alert is shown for both success and failure. If it returns false, the page
            // leaves for the home page.
            bool response = await DisplayReadResponseAlert(e.Result);
            if (!response)
            {
                App.Model.BackToHomePage();
            }
        }

        /// <summary>
        /// Handles the result of the write that the Send button starts. On success, mBasicData
        /// already holds the pending values, because the Send click copied them in before writing.
        /// </summary>
        void Watch_OnWriteResponse(object sender, CASIO_Lib.WriteResponseEventArgs e)
        {
            if (e.Target != CASIO_Lib.WatchConstants.GattTarget.GATT_TIME_12_24) { return; }

            // The button is hidden first because, whatever the result, the pending and confirmed
            // values are equal again after this handler runs.
            if (mSettingButtonVisible)
            {
                this.HideSettingButtonAnimation(mSendWatchButton);
                this.mSettingButtonVisible = false;
            }

            bool dataChanged = false;

            if (e.Result == CASIO_Lib.WatchConstants.GattResult.Success)
            {
                // The labels already show the picked values from the click handlers, so the
                // success path does not call UpdateData.
                mSelectIsSet24H = mBasicData.IsSet24H;
                mSelectDateOrder = mBasicData.DateOrder;
                mSelectWeekLanguage = mBasicData.WeekLanguage;
                mChangeIsSet24H = mSelectIsSet24H;
                mChangeDateOrder = mSelectDateOrder;
                mChangeWeekLanguage = mSelectWeekLanguage;

                dataChanged = true;
            }
            else
            {
                // Rolls back everything the Send click changed. Example: the confirmed value is
                // 12h and the user sends 24h, so the Send click stored true in AppSettings. On
                // failure, mBasicData and AppSettings go back to false and UpdateData sets the
                // label back to the 12h text.
                mBasicData.IsSet24H = mSelectIsSet24H;
                mBasicData.DateOrder = mSelectDateOrder;
                mBasicData.WeekLanguage = mSelectWeekLanguage;
                mChangeIsSet24H = mSelectIsSet24H;
                mChangeDateOrder = mSelectDateOrder;
                mChangeWeekLanguage = mSelectWeekLanguage;
                AppSettings.Instance.SetIsSet24H(mWatch.Identifier, mSelectIsSet24H);
                UpdateData();
            }

            AdobeAnalytics.AdobeMobileAnalytics analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            if (e.Result == CASIO_Lib.WatchConstants.GattResult.Success)
            {
                analytics.ActionSuccessBLECommunication(null, "event118");
                analytics.TrackState(AdobeAnalytics.AdobeTrackState.AppReady);
            }
            else
            {
                analytics.ActionFailedBLECommunication();
            }

            if (mLoadingOverlay != null)
            {
                // The write handler is unsubscribed only inside this callback or in
                // OnDisappearingStarted. Each Send click subscribes it again, so removing it here
                // keeps handlers from piling up across sends. dataChanged tells the overlay
                // whether the write succeeded.
                mLoadingOverlay.RequestHide(async () =>
                {
                    mWatch.OnWriteResponse -= Watch_OnWriteResponse;
                    Navigation.HideOverlay(mLoadingOverlay);
                    mLoadingOverlay = null;

                    await DisplayWriteResponseAlert(e.Result);
                }, dataChanged);
            }
        }

        /// <summary>
        /// Shows the confirmed (mSelect) values, not the pending ones. The enum casts index the
        /// content arrays directly: a DateOrder whose integer value is 1 shows
        /// mDateOrderContents[1]. A value outside an array's range would throw an
        /// IndexOutOfRangeException.
        /// </summary>
        private void UpdateData()
        {
            this.labelDisplayTime.Text = mSelectIsSet24H ? m24hContents[1] : m24hContents[0];
            this.labelDateOrder.Text = mDateOrderContents[(int)mSelectDateOrder];
            this.labelWeekLanguage.Text = mWeekLanguageContents[(int)mSelectWeekLanguage];
        }

        protected override void OnDisappearingStarted()
        {
            // The null checks are needed because, when the page appears without a connection, no
            // layout is built and no watch is stored.
            if (lineDisplayTime != null)
            {
                lineDisplayTime.Clicked -= lineDisplayTime_Clicked;
            }
            if (lineDateOrder != null)
            {
                lineDateOrder.Clicked -= lineDateOrder_Clicked;
            }
            if (lineWeekLanguage != null)
            {
                lineWeekLanguage.Clicked -= lineWeekLanguage_Clicked;
            }

            if (mWatch != null)
            {
                mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
                mWatch.OnWriteResponse -= Watch_OnWriteResponse;
            }

            // Hides an overlay that is still up from a pending read or write, so it does not stay
            // on screen after the page has gone.
            if (mLoadingOverlay != null)
            {
                Navigation.HideOverlay(mLoadingOverlay);
                mLoadingOverlay = null;
            }

            base.OnDisappearingStarted();
        }

        protected override void OnDisappearingFinished()
        {
            base.OnDisappearingFinished();

            this.mAnimFlag = false;
            // Clearing Content makes the offline check in OnAppearingFinished treat the page as
            // unbuilt the next time it appears, so it returns to the home page instead of showing
            // stale rows.
            this.Content = null;
        }

        private void InitLayout()
        {
            ICasioTheme theme = App.Model.AppTheme();

            // Description
            CasioLabel titleLabel = new CasioLabel() {
                AutomationId = "ATLabel_Description",
                LineSpacingExtra=3,
                Style = SettingsStyle.DescriptionTextStyle(),
                Text = EDIFICE.Resx.AppResources.set_the_watch_display,
                Margin = new Thickness(15, 45, 15, 30)
            };
            AbsoluteLayout.SetLayoutFlags(titleLabel, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(titleLabel, new Rectangle(0, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            labelDisplayTime = CreateStateLabel(theme, "DisplayTime");
            lineDisplayTime = CreateLineActionButton(EDIFICE.Resx.AppResources.display_12h_24h, labelDisplayTime, "DisplayTime");

            labelDateOrder = CreateStateLabel(theme, "DateOrder");
            lineDateOrder = CreateLineActionButton(EDIFICE.Resx.AppResources.setting_month_day_order, labelDateOrder, "DateOrder");

            labelWeekLanguage = CreateStateLabel(theme, "WeekLanguage");
            lineWeekLanguage = CreateLineActionButton(EDIFICE.Resx.AppResources.day_of_week_language_settings, labelWeekLanguage, "WeekLanguage");

            // Setting content
            StackLayout mainLayout = new StackLayout
            {
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL),
                Spacing = 0,
                Children = {
                    new CasioSeparator(),
                    lineDisplayTime,
                    new CasioSeparator(){Style = SettingsStyle.SettingLineSeparatorStyle()},
                    lineDateOrder,
                    new CasioSeparator(){Style = SettingsStyle.SettingLineSeparatorStyle()},
                    lineWeekLanguage,
                    new CasioSeparator()
                }
            };
            var contents = new StackLayout { Spacing = 0 };
            contents.Children.Add(titleLabel);
            contents.Children.Add(new CasioSeparator());
            contents.Children.Add(mainLayout);
            // Blank space at the end of the scroll content, so the last row can scroll clear of
            // the Send button, which sits over the bottom of the page.
            contents.Children.Add(new BoxView() { HeightRequest = 80 }); // for send buttons
            var scrollView = new ScrollView
            {
                Content = contents
            };
            AbsoluteLayout.SetLayoutFlags(scrollView, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            int platformIOS = Device.RuntimePlatform == "iOS" ? 20 : 0;
            // The height is the navigation content area minus 44, minus another 20 on iOS.
            // Example: a 600-high area gives 536 on iOS and 556 elsewhere.
            AbsoluteLayout.SetLayoutBounds(scrollView, new Rectangle(0.0, 0.0, 1.0, App.Model.Navigation.ContentsArea.Height - 44 - platformIOS));

            // Send
            this.mSendWatchButton = new CasioButton() {
                AutomationId = "ATButton_Send",
                Style = SettingsStyle.SettingButtonStyle(),
                Text = EDIFICE.Resx.AppResources.send_setting_to_watch,
                FontSize = 14,
                Source = ImageOfSendWatch(theme, mWatch.WatchModel),
                TextColor = theme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH)
            };
            AbsoluteLayout.SetLayoutFlags(this.mSendWatchButton, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            // With PositionProportional, a y of 1 anchors the button to the bottom edge, and a
            // width of 1 makes it span the full width.
            AbsoluteLayout.SetLayoutBounds(this.mSendWatchButton, new Rectangle(0, 1, 1, AbsoluteLayout.AutoSize));
            this.mSendWatchButton.Clicked += (object s, EventArgs e) =>
            {
                mLoadingOverlay = new LoadingOverlay();
                Navigation.ShowOverlay(mLoadingOverlay);

                // The pending values are copied into mBasicData before the write, and the 24h
                // preference is stored locally at the same time. Watch_OnWriteResponse either
                // keeps both or restores them from the confirmed values.
                mBasicData.IsSet24H = mChangeIsSet24H;
                mBasicData.DateOrder = mChangeDateOrder;
                mBasicData.WeekLanguage = mChangeWeekLanguage;
                AppSettings.Instance.SetIsSet24H(mWatch.Identifier, mChangeIsSet24H);
                // The handler must be subscribed before WriteCharacteristic is called so the
                // response is not missed.
                mWatch.OnWriteResponse += Watch_OnWriteResponse;
                mWatch.WriteCharacteristic(mBasicData);

                AdobeAnalytics.AdobeMobileAnalytics analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
                analytics.ActionStartBLECommunication(mWatch.ModelName, AdobeAnalytics.ReasonOfConnection.SettingDetail, "event108");
            };

            // root
            var root = new AbsoluteLayout
            {
                WidthRequest = App.Model.Navigation.ContentsArea.Width,
                Children =
                {
                    scrollView,
                    mSendWatchButton
                }
            };

            this.Content = root;
        }

        private async void lineDisplayTime_Clicked(object sender, EventArgs e)
        {
            KeepConnection();

            // DisplayActionSheet returns the chosen entry's text, the cancel caption, or null when
            // it is dismissed. Only an exact text match changes the pending value.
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

            // Choosing the value the watch already has still calls ShowSendButtonIfNeed, and that
            // hides the button if no other setting is pending.
            if (action != null && action != mCancelCaption)
            {
                ShowSendButtonIfNeed();
            }
        }

        private async void lineDateOrder_Clicked(object sender, EventArgs e)
        {
            KeepConnection();

            string action = await DisplayActionSheet(null, mCancelCaption, null, mDateOrderContents);
            // The first entry maps to MonthDay and the second to DayMonth. This must stay
            // consistent with the array order that UpdateData relies on.
            if (action == this.mDateOrderContents[0])
            {   // Month-day order
                this.labelDateOrder.Text = this.mDateOrderContents[0];
                this.mChangeDateOrder = CASIO_Lib.DateOrder.MonthDay;
            }
            else if (action == this.mDateOrderContents[1])
            {   // Day-month order
                this.labelDateOrder.Text = this.mDateOrderContents[1];
                this.mChangeDateOrder = CASIO_Lib.DateOrder.DayMonth;
            }

            if (action != null && action != mCancelCaption)
            {
                ShowSendButtonIfNeed();
            }
        }

        private async void lineWeekLanguage_Clicked(object sender, EventArgs e)
        {
            KeepConnection();

            string action = await DisplayActionSheet(null, mCancelCaption, null, mWeekLanguageContents);
            // Each array position maps to one WeekLanguage member in the same order as
            // mWeekLanguageContents, from English at index 0 to Russian at index 5.
            if (action == this.mWeekLanguageContents[0])
            {   // English
                this.labelWeekLanguage.Text = this.mWeekLanguageContents[0];
                this.mChangeWeekLanguage = CASIO_Lib.WeekLanguage.English;
            }
            else if (action == this.mWeekLanguageContents[1])
            {
                this.labelWeekLanguage.Text = this.mWeekLanguageContents[1];
                this.mChangeWeekLanguage = CASIO_Lib.WeekLanguage.Spanish;
            }
            else if (action == this.mWeekLanguageContents[2])
            {
                this.labelWeekLanguage.Text = this.mWeekLanguageContents[2];
                this.mChangeWeekLanguage = CASIO_Lib.WeekLanguage.French;
            }
            else if (action == this.mWeekLanguageContents[3])
            {
                this.labelWeekLanguage.Text = this.mWeekLanguageContents[3];
                this.mChangeWeekLanguage = CASIO_Lib.WeekLanguage.German;
            }
            else if (action == this.mWeekLanguageContents[4])
            {
                this.labelWeekLanguage.Text = this.mWeekLanguageContents[4];
                this.mChangeWeekLanguage = CASIO_Lib.WeekLanguage.Italian;
            }
            else if (action == this.mWeekLanguageContents[5])
            {
                this.labelWeekLanguage.Text = this.mWeekLanguageContents[5];
                this.mChangeWeekLanguage = CASIO_Lib.WeekLanguage.Russian;
            }

            if (action != null && action != mCancelCaption)
            {
                ShowSendButtonIfNeed();
            }
        }

        /// <summary>
        /// Returns 0 on Android and 20 on every other platform.
        /// </summary>
        private int PlatformMargin()
        {
            if (Device.RuntimePlatform == "Android")
            {
                return 0;
            }

            return 20;
        }

        /// <summary>
        /// Builds the right-aligned value label for a row. Text that does not fit is cut off at the
        /// end. The automation id is prefixed so UI tests can locate each row's value.
        /// </summary>
        public static CasioLabel CreateStateLabel(ICasioTheme aTheme, string automationID)
        {
            CasioLabel stateLabel = new CasioLabel
            {
                AutomationId = "ATLabel_StateOf" + automationID,
                TextColor = aTheme.GetTextColor(AppTheme.COLOR_CELL_SUBTEXT),
                Style = SettingsStyle.SettingCellStatusStyle(),
                HorizontalTextAlignment = TextAlignment.End,
                Ellipsize = CasioLabel.CasioLabelTruncate.End
            };

            return stateLabel;
        }

        public static CasioSettingLineButton CreateLineActionButton(String aTitle, CasioLabel aLabelValue, string automationID)
        {
            CasioTheme theme = App.Model.AppTheme();
            double contentsWidth = App.Model.Navigation.ContentsArea.Width;
            // The row is split into two halves: the title fills the left half after a 15 margin,
            // and the value label starts at the midpoint. Each is 15 narrower than half the
            // content width.
            double divLabelWidth = contentsWidth / 2;

            var titleLabel = new CasioLabel {
                AutomationId = "ATLabel_" + automationID,
                Text = aTitle,
                Style = SettingsStyle.SettingCellNameStyle(),
                LineSpacingExtra = 3
            };
            double titleWidth = DependencyService.Get<IDependencyUtils>().GetMeasureText(titleLabel);
            // The title's height is measured at the width it will actually be given, so a title
            // that wraps makes the row taller.
            double titleSizeHeight = DependencyService.Get<IDependencyUtils>().GetHeight2(titleLabel, divLabelWidth - 15);

            AbsoluteLayout.SetLayoutFlags(titleLabel, AbsoluteLayoutFlags.YProportional);
            // YProportional with a y of 0.5 centers the title vertically, while x stays a fixed
            // 15.
            AbsoluteLayout.SetLayoutBounds(titleLabel, new Rectangle(15, 0.5, divLabelWidth - 15, AbsoluteLayout.AutoSize));

            AbsoluteLayout.SetLayoutFlags(aLabelValue, AbsoluteLayoutFlags.YProportional);
            AbsoluteLayout.SetLayoutBounds(aLabelValue, new Rectangle(divLabelWidth, 0.5, divLabelWidth - 15, AbsoluteLayout.AutoSize));

            // 15 of padding above and below the title. Example: a measured title height of 20
            // gives a row height of 50.
            double height = 15 + titleSizeHeight + 15;

            CasioSettingLineButton line = new CasioSettingLineButton
            {
                AutomationId = "ATButton_" + automationID,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = height,
                Children = { titleLabel, aLabelValue }
            };

            return line;
        }

        /// <summary>
        /// Compares all three pairs of confirmed and pending values. Example: if the user changes
        /// the date order and then picks the original order again, all pairs are equal and a
        /// visible button is hidden.
        /// </summary>
        private void ShowSendButtonIfNeed()
        {
            bool sameIsSet24H = (mSelectIsSet24H == mChangeIsSet24H);
            bool sameDateOrder = (mSelectDateOrder == mChangeDateOrder);
            bool sameWeekLanguage = (mSelectWeekLanguage == mChangeWeekLanguage);

            bool equalAll = (sameIsSet24H && sameDateOrder && sameWeekLanguage);
            if (equalAll)
            {
                // hide Send Watch button when cancel only changed.
                if (mSettingButtonVisible)
                {
                    this.HideSettingButtonAnimation(mSendWatchButton);
                    this.mSettingButtonVisible = false;
                }
            }
            else
            {   // show Send Watch button
                if (!mSettingButtonVisible)
                {
                    this.ShowSettingButtonAnimation(mSendWatchButton);
                    this.mSettingButtonVisible = true;
                }
            }
        }
    }
}
