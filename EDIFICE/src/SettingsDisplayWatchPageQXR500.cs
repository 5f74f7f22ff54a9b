/*
 * Shows and edits three watch display settings: 12/24-hour time, month/day order and the weekday
 * language. When the page appears with a connected watch, it builds the layout, shows a loading
 * overlay and reads one characteristic. The read response fills a pair of fields per setting: the
 * value confirmed on the watch (mSelect*) and the user's pending choice (mChange*). It also fills
 * the labels and enables the row taps. Rows change only the pending values, and the send button
 * appears while any pending value differs. Sending writes the data, and the write response either
 * commits the pending values or rolls them back.
 */
using System;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using CASIO_Lib;
using Xamarin.Forms;
using AdobeAnalytics;

namespace EDIFICE
{
    class SettingsDisplayWatchPageQXR500 : GshockAppPage
    {
        protected override string ScreenNameForAnalytics
        {
            get { return ScreenNameResources.watch_display_settings; }
        }

        /// <summary>
        /// Index 0 is 12-hour and index 1 is 24-hour; UpdateData maps false to 0 and true to 1, and
        /// the row handler matches the action sheet result against these same strings.
        /// </summary>
        readonly string[] m24hContents = new string[] { AppResources.display_12h, AppResources.display_24h };
        /// <summary>
        /// UpdateData indexes this array with the cast DateOrder value, so the entry order must
        /// follow the enum's numeric values.
        /// </summary>
        readonly string[] mDateOrderContents = new string[] { AppResources.month_day, AppResources.day_month };
        /// <summary>
        /// Indexed by the cast WeekLanguage value in UpdateData, so the six entries must stay in
        /// the enum's numeric order.
        /// </summary>
        readonly string[] mWeekLanguageContents = new string[] { AppResources.english, AppResources.spanish, AppResources.french, AppResources.german, AppResources.italian, AppResources.russian };
        /// <summary>
        /// Passed as the action sheet's cancel button; a result equal to it leaves every pending
        /// value untouched.
        /// </summary>
        readonly string mCancelCaption = AppResources.cancel;

        /// <summary>
        /// The only characteristic read and written here; both response handlers drop responses for
        /// any other target.
        /// </summary>
        const WatchConstants.GattTarget BASIC_TYPE = WatchConstants.GattTarget.GATT_TIME_12_24;

        ConnectingWatch mWatch = null;
        /// <summary>
        /// Stays null until the first successful read, and is reused as the write payload when the
        /// user sends.
        /// </summary>
        WatchSettingForBasicData mBasicData = null;

        // Current Watch Data
        bool mSelectIsSet24H = false;
        /// <summary>
        /// Each mSelect field holds the value last read from or written to the watch, and its
        /// mChange partner holds the user's pending pick; ShowSendButtonIfNeed compares the pairs.
        /// </summary>
        bool mChangeIsSet24H = false;

        DateOrder mSelectDateOrder = DateOrder.MonthDay;
        DateOrder mChangeDateOrder = DateOrder.MonthDay;

        WeekLanguage mSelectWeekLanguage = WeekLanguage.English;
        WeekLanguage mChangeWeekLanguage = WeekLanguage.English;

        CasioLabel labelDisplayTime;
        CasioSettingLineButton lineDisplayTime;
        CasioLabel labelDateOrder;
        CasioSettingLineButton lineDateOrder;
        CasioLabel labelWeekLanguage;
        CasioSettingLineButton lineWeekLanguage;

        // Send Watch Button
        CasioButton mSendWatchButton;

        // Loading Layer
        LoadingOverlay mLoadingOverlay = null;

        bool mAnimFlag = false;

        // Whether the send button is currently shown
        bool mSettingButtonVisible = false;
        
        /// <summary>
        /// The layout is not built here because InitLayout needs the connected watch's model, which
        /// is fetched on appearing.
        /// </summary>
        public SettingsDisplayWatchPageQXR500()
        {
            Title = AppResources.watch_display_settings;
        }

        /// <summary>
        /// Runs before OnAppearingFinished, so the labels exist by the time the read response
        /// writes to them; when disconnected, mWatch stays null and no layout is built.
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

            InitLayout();
        }

        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();

            if (App.Model.IsConnected)
            {
                mLoadingOverlay = new LoadingOverlay();
                Navigation.ShowOverlay(mLoadingOverlay);

                // The handler is attached before the read is issued so the response to this read
                // has a listener; OnDisappearingStarted detaches it.
                mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;
                mWatch.ReadCharacteristic(BASIC_TYPE);
            }
            else
            {
                // No layout is built while disconnected, so the page always goes back to the home
                // page.
                App.Model.BackToHomePage();
                return;
            }
        }

        /// <summary>
        /// Handles read responses: on success it sets both value pairs to what was read, so the
        /// send button is hidden, and wires the row taps. On any result it removes the overlay and
        /// shows the read alert; if the alert returns false, the app returns to the home page.
        /// </summary>
        async void Watch_OnUpdatedResponse(object sender, UpdatedResponseEventArgs e)
        {
            if (e.Target != BASIC_TYPE)
            {
                return;
            }

            if (e.Result == WatchConstants.GattResult.Success)
            {
                // Every successful read builds the data object from the values just read.
                mBasicData = new WatchSettingForBasicData(e.Value);

                mSelectIsSet24H = mBasicData.IsSet24H;
                mSelectDateOrder = mBasicData.DateOrder;
                mSelectWeekLanguage = mBasicData.WeekLanguage;

                mChangeIsSet24H = mSelectIsSet24H;
                mChangeDateOrder = mSelectDateOrder;
                mChangeWeekLanguage = mSelectWeekLanguage;

                UpdateData();

                // Both pairs are equal at this point, so this only hides the button if it was
                // showing.
                ShowSendButtonIfNeed();

                // Row taps are enabled only after a successful read, so no pending value can
                // change before mBasicData exists for the send button to fill.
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

            var response = await DisplayReadResponseAlert(e.Result);
            if (response == false)
            {
                App.Model.BackToHomePageIsConnected();
            }
        }

        /// <summary>
        /// Handles the write started by the send button. Success commits the sent values as
        /// confirmed and hides the button. Failure restores mBasicData and the stored 24-hour
        /// preference, but keeps the pending values, so the button stays visible for a retry.
        /// </summary>
        void Watch_OnWriteResponse(object sender, WriteResponseEventArgs e)
        {
            if (e.Target != BASIC_TYPE)
            {
                return;
            }

            var isHideOverlay = false;

            if (e.Result == WatchConstants.GattResult.Success)
            {
                if (mSettingButtonVisible)
                {
                    base.HideSettingButtonAnimation(mSendWatchButton);
                    mSettingButtonVisible = false;
                }

                // The send click copied the pending values into mBasicData, so reading them back
                // makes the confirmed fields equal to what the watch now holds.
                mSelectIsSet24H = mBasicData.IsSet24H;
                mSelectDateOrder = mBasicData.DateOrder;
                mSelectWeekLanguage = mBasicData.WeekLanguage;

                mChangeIsSet24H = mSelectIsSet24H;
                mChangeDateOrder = mSelectDateOrder;
                mChangeWeekLanguage = mSelectWeekLanguage;

                isHideOverlay = true;
            }
            else
            {
                // Undoes what the send click changed before writing: the payload fields and the
                // per-watch 24-hour preference go back to the last confirmed values.
                mBasicData.IsSet24H = mSelectIsSet24H;
                mBasicData.DateOrder = mSelectDateOrder;
                mBasicData.WeekLanguage = mSelectWeekLanguage;
                AppSettings.Instance.SetIsSet24H(mWatch.Identifier, mSelectIsSet24H);
            }

            // Reports the outcome of the write to analytics; success also records a
            // device-connection state.
            var analytics = AdobeMobileAnalytics.Instance;
            if (e.Result == WatchConstants.GattResult.Success)
            {
                analytics.ActionSuccessBLECommunication(null, "event118");
                analytics.TrackState(AdobeTrackState.IdentifyConnectDevice);
            }
            else
            {
                analytics.ActionFailedBLECommunication();
            }


            if (mLoadingOverlay != null)
            {
                // The handler detaches itself once the overlay finishes hiding, so each send click
                // adds exactly one subscription; the success flag is passed to RequestHide with
                // the callback.
                mLoadingOverlay.RequestHide(async () =>
                {
                    mWatch.OnWriteResponse -= Watch_OnWriteResponse;

                    Navigation.HideOverlay(mLoadingOverlay);
                    mLoadingOverlay = null;

                    await DisplayWriteResponseAlert(e.Result);

                }, isHideOverlay);
            }
        }

        /// <summary>
        /// Fills the labels from the confirmed values, e.g. mSelectIsSet24H true gives
        /// m24hContents[1] and DateOrder cast to 0 gives the first date order caption.
        /// </summary>
        void UpdateData()
        {
            labelDisplayTime.Text = mSelectIsSet24H ? m24hContents[1] : m24hContents[0];
            labelDateOrder.Text = mDateOrderContents[(int)mSelectDateOrder];
            labelWeekLanguage.Text = mWeekLanguageContents[(int)mSelectWeekLanguage];
        }

        /// <summary>
        /// The three rows are created together in InitLayout, so checking one covers all three;
        /// both checks skip the case where the page appeared while disconnected.
        /// </summary>
        protected override void OnDisappearingStarted()
        {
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

            // If you should hide mLoadingOverlay whentapping the body button of tab bottom.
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
            mAnimFlag = false;
            // Dropping the content means the next appearance rebuilds everything through
            // InitLayout with fresh labels and rows.
            Content = null;
        }

        /// <summary>
        /// Stacks a description label, then the three rows between separators inside a scroll view,
        /// with the send button laid over the bottom edge. It must run after mWatch is set, because
        /// the button image depends on the watch model.
        /// </summary>
        void InitLayout()
        {
            var theme = App.Model.AppTheme();

            CasioLabel labelDescription = new CasioLabel()
            {
                AutomationId = "ATLabel_Description",
                LineSpacingExtra = 3,
                Style = SettingsStyle.DescriptionTextStyle(),
                Text = AppResources.set_the_watch_display,
                Margin = new Thickness(15, 45, 15, 30)
            };

            AbsoluteLayout.SetLayoutFlags(labelDescription, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(labelDescription, new Rectangle(0, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            labelDisplayTime = CreateStateLabel(theme, "DisplayTime");
            lineDisplayTime = CreateLineActionButton(AppResources.display_12h_24h, labelDisplayTime, "DisplayTime");

            labelDateOrder = CreateStateLabel(theme, "DateOrder");
            lineDateOrder = CreateLineActionButton(AppResources.setting_month_day_order, labelDateOrder, "DateOrder");

            labelWeekLanguage = CreateStateLabel(theme, "WeekLanguage");
            lineWeekLanguage = CreateLineActionButton(AppResources.day_of_week_language_settings, labelWeekLanguage, "WeekLanguage");

            var layout = new StackLayout() { Spacing = 0, BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL) };

            layout.Children.Add(new CasioSeparator());
            layout.Children.Add(lineDisplayTime);
            layout.Children.Add(new CasioSeparator()
            {
                Style = SettingsStyle.SettingLineSeparatorStyle()
            });
            layout.Children.Add(lineDateOrder);
            layout.Children.Add(new CasioSeparator()
            {
                Style = SettingsStyle.SettingLineSeparatorStyle()
            });
            layout.Children.Add(lineWeekLanguage);
            layout.Children.Add(new CasioSeparator());

            StackLayout stackLayout = new StackLayout() { Spacing = 0 };
            stackLayout.Children.Add(labelDescription);
            stackLayout.Children.Add(new CasioSeparator());
            stackLayout.Children.Add(layout);
            // Blank space at the end of the scrolled content so the last row can scroll above the
            // send button that covers the bottom.
            stackLayout.Children.Add(new BoxView()
            {
                HeightRequest = 80
            });

            ScrollView scrollView = new ScrollView()
            {
                Content = stackLayout
            };

            AbsoluteLayout.SetLayoutFlags(scrollView, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            var offsetIosStatusBar = Device.RuntimePlatform == Device.iOS ? 20 : 0;
            // Height is the content area minus 44, minus 20 more on iOS; e.g. a 600-high area on
            // iOS gives 536.
            AbsoluteLayout.SetLayoutBounds(scrollView, new Rectangle(0f, 0f, 1f, (App.Model.Navigation.ContentsArea.Height - 44 - offsetIosStatusBar)));

            mSendWatchButton = new CasioButton()
            {
                AutomationId = "ATButton_Send",
                Style = SettingsStyle.SettingButtonStyle(),
                Text = AppResources.send_setting_to_watch,
                FontSize = 14,
                Source = ImageOfSendWatch(theme, mWatch.WatchModel),
                TextColor = theme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH),
            };

            AbsoluteLayout.SetLayoutFlags(mSendWatchButton, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            // With proportional position, y = 1 pins the button to the bottom, and width 1 spans
            // the full width.
            AbsoluteLayout.SetLayoutBounds(mSendWatchButton, new Rectangle(0, 1, 1, AbsoluteLayout.AutoSize));
            // Copies the pending values into the payload, saves the 24-hour choice for this watch,
            // then subscribes and writes; the confirmed values change only when the write response
            // reports success.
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
                analytics.ActionStartBLECommunication(mWatch.ModelName, ReasonOfConnection.Setting, "event108");
            };


            AbsoluteLayout contentLayout = new AbsoluteLayout()
            {
                WidthRequest = App.Model.Navigation.ContentsArea.Width
            };

            contentLayout.Children.Add(scrollView);
            contentLayout.Children.Add(mSendWatchButton);

            Content = contentLayout;
 
        }

        /// <summary>
        /// Each row handler follows the same steps: keep the connection, ask via an action sheet,
        /// and map the chosen caption to a pending value and label. A dismissed sheet returns null,
        /// and a cancel leaves everything as is.
        /// </summary>
        async void lineDisplayTime_Clicked(object sender, EventArgs e)
        {
            KeepConnection();

            String result;
            result = await DisplayActionSheet(null, mCancelCaption, null, m24hContents);

            // Strings compare by value, so the result must match a caption exactly as it was
            // passed to the action sheet.
            if (result == m24hContents[0])
            {
                labelDisplayTime.Text = m24hContents[0];
                mChangeIsSet24H = false;
            }
            else if (result == m24hContents[1])
            {
                labelDisplayTime.Text = m24hContents[1];
                mChangeIsSet24H = true;
            }

            // Re-evaluates the button after any real choice, e.g. picking 24h when the watch holds
            // 12h shows it, and picking 12h again hides it.
            if (result != null && result != mCancelCaption)
            {
                ShowSendButtonIfNeed();
            }
        }

        /// <summary>
        /// Same pattern as the time row, for the two date orders.
        /// </summary>
        async void lineDateOrder_Clicked(object sender, EventArgs e)
        {
            KeepConnection();

            String result;
            result = await DisplayActionSheet(null, mCancelCaption, null, mDateOrderContents);

            if (result == mDateOrderContents[0])
            {
                labelDateOrder.Text = mDateOrderContents[0];
                mChangeDateOrder = DateOrder.MonthDay;
            }
            else if (result == mDateOrderContents[1])
            {
                labelDateOrder.Text = mDateOrderContents[1];
                mChangeDateOrder = DateOrder.DayMonth;
            }

            if (result != null && result != mCancelCaption)
            {
                ShowSendButtonIfNeed();
            }
        }

        /// <summary>
        /// Same pattern as the time row; each of the six captions maps to its language in array
        /// order.
        /// </summary>
        async void lineWeekLanguage_Clicked(object sender, EventArgs e)
        {
            KeepConnection();

            String result;
            result = await DisplayActionSheet(null, mCancelCaption, null, mWeekLanguageContents);

            if (result == mWeekLanguageContents[0])
            {
                labelWeekLanguage.Text = mWeekLanguageContents[0];
                mChangeWeekLanguage = WeekLanguage.English;
            }
            else if (result == mWeekLanguageContents[1])
            {
                labelWeekLanguage.Text = mWeekLanguageContents[1];
                mChangeWeekLanguage = WeekLanguage.Spanish;
            }
            else if (result == mWeekLanguageContents[2])
            {
                labelWeekLanguage.Text = mWeekLanguageContents[2];
                mChangeWeekLanguage = WeekLanguage.French;
            }
            else if (result == mWeekLanguageContents[3])
            {
                labelWeekLanguage.Text = mWeekLanguageContents[3];
                mChangeWeekLanguage = WeekLanguage.German;
            }
            else if (result == mWeekLanguageContents[4])
            {
                labelWeekLanguage.Text = mWeekLanguageContents[4];
                mChangeWeekLanguage = WeekLanguage.Italian;
            }
            else if (result == mWeekLanguageContents[5])
            {
                labelWeekLanguage.Text = mWeekLanguageContents[5];
                mChangeWeekLanguage = WeekLanguage.Russian;
            }

            if (result != null && result != mCancelCaption)
            {
                ShowSendButtonIfNeed();
            }
        }

        int PlatformMargin()
        {
            return Device.RuntimePlatform == Device.Android ? 0 : 20;
        }

        /// <summary>
        /// Builds the right-hand value label, right-aligned and truncated at the end so long values
        /// fit half the row; its automation id gets a state prefix.
        /// </summary>
        internal static CasioLabel CreateStateLabel(ICasioTheme aTheme, string automationID)
        {
            CasioLabel l_label = new CasioLabel()
            {
                AutomationId = "ATLabel_StateOf" + automationID,
                TextColor = aTheme.GetTextColor(AppTheme.COLOR_CELL_SUBTEXT),
                Style = SettingsStyle.SettingCellStatusStyle(),
                HorizontalTextAlignment = TextAlignment.End,
                Ellipsize = CasioLabel.CasioLabelTruncate.End
            };

            return l_label;
        }

        /// <summary>
        /// Splits a row in half: the title sits at x = 15 with width half minus 15, and the value
        /// label starts at the midpoint with the same width. E.g. a 360-wide area gives 165-wide
        /// columns starting at x = 15 and x = 180.
        /// </summary>
        internal static CasioSettingLineButton CreateLineActionButton(string aTitle, CasioLabel aLabelValue, string automationID)
        {
            var theme = App.Model.AppTheme();
            var halfContentWidth = App.Model.Navigation.ContentsArea.Width / 2;

            CasioLabel l_labelTitle = new CasioLabel
            {
                AutomationId = "ATLabel_" + automationID,
                Text = aTitle,
                Style = SettingsStyle.SettingCellNameStyle(),
                LineSpacingExtra = 3,
            };

            var textWidth = DependencyService.Get<IDependencyUtils>().GetMeasureText(l_labelTitle);
            // The title's wrapped height at its column width sets the row height, so titles that
            // wrap make taller rows.
            var textHeight = DependencyService.Get<IDependencyUtils>().GetHeight2(l_labelTitle, (halfContentWidth - 15));


            AbsoluteLayout.SetLayoutFlags(l_labelTitle, AbsoluteLayoutFlags.YProportional);
            // A proportional y of 0.5 centres the label vertically in the row.
            AbsoluteLayout.SetLayoutBounds(l_labelTitle, new Rectangle(15, 0.5, (halfContentWidth - 15), AbsoluteLayout.AutoSize));

            //ラベル設定（実際の値）
            AbsoluteLayout.SetLayoutFlags(aLabelValue, AbsoluteLayoutFlags.YProportional);
            AbsoluteLayout.SetLayoutBounds(aLabelValue, new Rectangle(halfContentWidth, 0.5, (halfContentWidth - 15), AbsoluteLayout.AutoSize));

            // Adds 15 of padding above and below the measured title, e.g. a 20-high title gives a
            // 50-high row.
            var activeHeight = 15 + textHeight + 15;

            var l_layoutMain = new CasioSettingLineButton()
            {
                AutomationId = "ATButton_" + automationID,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = activeHeight
            };

            l_layoutMain.Children.Add(l_labelTitle);
            l_layoutMain.Children.Add(aLabelValue);

            return l_layoutMain;
        }

        /// <summary>
        /// Shows the button when any pending value differs from its confirmed value, and hides it
        /// when all match. The visibility flag lets each animation run only when the state actually
        /// flips, so repeated calls do not replay it.
        /// </summary>
        void ShowSendButtonIfNeed()
        {
            bool sameSelectIsSet24H = mSelectIsSet24H == mChangeIsSet24H;
            bool sameDateOrder = mSelectDateOrder == mChangeDateOrder;
            bool sameWeekLanguage = mSelectWeekLanguage == mChangeWeekLanguage;

            bool result = sameSelectIsSet24H && sameDateOrder && sameWeekLanguage;

            if (result)
            {
                if (mSettingButtonVisible)
                {
                    base.HideSettingButtonAnimation(mSendWatchButton);
                    mSettingButtonVisible = false;
                }
            }
            else
            {
                if (!mSettingButtonVisible)
                {
                    base.ShowSettingButtonAnimation(mSendWatchButton);
                    mSettingButtonVisible = true;
                }
            }
        }
    }
}
