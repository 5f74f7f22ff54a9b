/*
 * Shows and drives a watch's schedule-timer settings page: it reads a basic-settings
 * characteristic from the connected watch over BLE, then shows whether the timer is on, when the
 * schedule was last updated and whether the app may read the OS calendar. The layout is built once
 * on the first connected appearance. Each appearance then shows a loading overlay and issues a
 * read, and the response handler fills the labels and hides the overlay. Sync Now and the back
 * button start chains through the BLE and schedule managers: a time adjust, a characteristic read
 * or a schedule push, whose completion events re-read the setting or hide the overlay and alert.
 * `mLoadingOverlay` is shared by all of these paths, and whichever finishes first removes it. The
 * page subscribes to singleton events when it is constructed and detaches them in Dispose.
 */
using System;
using AdobeAnalytics;
using CASIO_Lib;
using CASIO_Lib.Native;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// スケジュールタイマー画面のクラス
    /// </summary>
    internal class SettingsScheduleTimerPageQXR500 : GshockAppPage
    {
        /// <summary>
        /// Read target whose response value is parsed into WatchSettingForBasicData; both targets
        /// are const so they can serve as case labels in Watch_OnUpdatedResponse.
        /// </summary>
        private const WatchConstants.GattTarget SETTING_TYPE = WatchConstants.GattTarget.GATT_TIME_12_24;
        /// <summary>
        /// Read target whose successful response decides between forcing a time adjust and pushing
        /// the schedule to the watch.
        /// </summary>
        private const WatchConstants.GattTarget CHECK_TIME = WatchConstants.GattTarget.GATT_CLIENT_EVENT_CONFIG;

        /// <summary>
        /// Fixed culture so the "MMM" month abbreviation in the last-update label does not follow
        /// the device language.
        /// </summary>
        private readonly System.Globalization.CultureInfo CULTUREINFO_US = new System.Globalization.CultureInfo("en-US");

        private readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();
        private readonly BLEManager mBLEManager = BLEManager.Instance;
        private readonly ScheduleTimerManager mScheduleTimerManager = ScheduleTimerManager.Instance;
        private readonly AppController mAppController = AppController.Instance;
        /// <summary>
        /// Set only when the watch was connected at construction; OnAppearingFinished uses null
        /// here to tell whether to leave for the home page.
        /// </summary>
        private ConnectingWatch mWatch;
        /// <summary>
        /// True from construction until InitLayout has run once, so the layout and the time-state
        /// handler are set up only a single time.
        /// </summary>
        private bool mFirstAppearance = false;
        /// <summary>
        /// Mirrors the latest DifferentBaseTime report; while true, OnScheduleUpdated ignores its
        /// results.
        /// </summary>
        private bool mIsTimeDifferent = false;

        /// <summary>
        /// Timer on/off flag copied from the parsed settings; it gates the label text, the enabled
        /// lines and the Sync Now button in UpdateData.
        /// </summary>
        private bool mSelectSKDTMR;
        private WatchSettingForBasicData mBasicData;

        private CasioCompoundControl mButtonGuide;
        private CasioCompoundControl mButtonSyncNow;
        private CasioLabel mLabelSyncNow;
        private CasioLabel mLabelScheduleTimer;
        private CasioLabel mLabelLastUpdate;
        private CasioImage mImageScheduletimerAccess;
        private CasioLabel mLabelScheduletimerAccess;
        private CasioSettingLineButton mLineCalendarInfo;
        private CasioSettingLineButton mLineChangeAccount;
        /// <summary>
        /// Shared by every async path; each one hides it and then sets it to null, so the null
        /// checks keep it from being hidden twice.
        /// </summary>
        private LoadingOverlay mLoadingOverlay = null;


        protected override string ScreenNameForAnalytics
        {
            get { return ScreenNameResources.schedule_timer; }
        }

        public SettingsScheduleTimerPageQXR500()
        {
            Title = AppResources.schedule_timer;

            // The managers are singletons, so these handlers stay attached after the page closes
            // until Dispose removes them.
            mBLEManager.OnCurrentTimeStateUpdated += OnCurrentTimeStateUpdated;
            mScheduleTimerManager.OnScheduleUpdated += OnScheduleUpdated;

            // The response handler is attached only when already connected; otherwise no watch is
            // held.
            if (App.Model.IsConnected)
            {
                mWatch = BLEManager.Instance.ConnectingWatch;
                mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;
            }

            mFirstAppearance = true;
        }

        /// <summary>
        /// Detaches every handler the page attached so the singletons stop holding and calling into
        /// this page.
        /// </summary>
        public override void Dispose()
        {
            // mButtonSyncNow exists only after InitLayout has run, so the layout may not have
            // been built.
            if (mButtonSyncNow != null)
            {
                mButtonSyncNow.Clicked -= ButtonSyncNow_Clicked;
            }
            if (mWatch != null)
            {
                mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
                mWatch = null;
            }
            mScheduleTimerManager.OnScheduleUpdated -= OnScheduleUpdated;
            mBLEManager.OnCurrentTimeStateUpdated -= OnCurrentTimeStateUpdated;

        }

        /// <summary>
        /// When disconnected, no Content is built here; OnAppearingFinished then decides whether to
        /// go home.
        /// </summary>
        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            if (!App.Model.IsConnected)
            {
                return;
            }

            if (mFirstAppearance)
            {
                // Registered only on the first connected appearance, together with the layout.
                mAppController.AttachWatchTimeStateUpdatedHandler(OnWatchTimeStateUpdated);

                Content = InitLayout();

                mFirstAppearance = false;
            }
        }

        /// <summary>
        /// Builds the vertical stack of description, guide link, timer line, calendar-access row,
        /// last-update line, account line and Sync Now button. Texts that depend on the watch are
        /// left empty for UpdateData to fill.
        /// </summary>
        private View InitLayout()
        {
            CasioTheme theme = App.Model.AppTheme();
            IDependencyUtils util = DependencyService.Get<IDependencyUtils>();

            CasioLabel label1 = new CasioLabel
            {
                AutomationId = "ATLabel_Description1",
                LineSpacingExtra = 3,
                Style = SettingsStyle.DescriptionTextStyle(),
                Text = AppResources.allows_your_watch_to_display_the_schedule_received_from_the_calendar_app,
                Margin = new Thickness(15, 45, 15, 0),
            };

            CasioLabel guide = new CasioLabel
            {
                AutomationId = "ATLabel_Guide",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Text = AppResources.view_guide,
                FontSize = 11,
                TextColor = Color.White
            };
            // The measured text width places the arrow just after the text; for a width of 60 the
            // arrow sits at x = 66.
            double width = util.GetMeasureText(guide);
            // YProportional makes y = 0.5 centre the item vertically while x stays in absolute
            // units.
            AbsoluteLayout.SetLayoutFlags(guide, AbsoluteLayoutFlags.YProportional);
            AbsoluteLayout.SetLayoutBounds(guide, new Rectangle(0, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            CasioImage imageGuide = new CasioImage
            {
                AutomationId = "ATImage_Guide",
                Source = "qx_r500_scheduletimer_arrow",
            };
            AbsoluteLayout.SetLayoutFlags(imageGuide, AbsoluteLayoutFlags.YProportional);
            AbsoluteLayout.SetLayoutBounds(imageGuide, new Rectangle(width + 6, 0.5, 6, 9.5));

            mButtonGuide = new CasioCompoundControl
            {
                AutomationId = "ATCompoundControl_Guide",
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(15, 15),
                HorizontalOptions = LayoutOptions.End,
                Children = { guide, imageGuide },
            };
            mButtonGuide.Clicked += (sender, e) =>
            {
                AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance;
                analytics.ActionShowGuide();
                Navigation.Push(GuideCategoryPage.Create(mWatch));

            };

            // Text stays empty until UpdateData sets On/Off, which then calls
            // UpdateLineStateButton to right-align it.
            mLabelScheduleTimer = new CasioLabel
            {
                AutomationId = "ATLabel_ScheduleTimerValue",
                TextColor = Color.FromHex("#3874e7"),
                VerticalOptions = LayoutOptions.Center,
                DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                FontSize = 14,
            };
            CasioSettingLineButton lineScheduleTimer = CreateLineStateButton(AppResources.schedule_timer_setting, mLabelScheduleTimer, "ScheduleTimer");
            lineScheduleTimer.Clicked += (s, a) =>
            {
                AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance;
                analytics.TrackState(AdobeTrackState.ScheduleTimerChangeOnOff);
                SettingsScheduleTimerDetailPageQXR500 page = new SettingsScheduleTimerDetailPageQXR500();
                Navigation.Push(page);
            };

            mImageScheduletimerAccess = new CasioImage
            {
                AutomationId = "ATImage_ScheduletimerAccess",
                Source = "qx_r500_scheduletimer_access",
            };
            AbsoluteLayout.SetLayoutFlags(mImageScheduletimerAccess, AbsoluteLayoutFlags.YProportional);
            AbsoluteLayout.SetLayoutBounds(mImageScheduletimerAccess, new Rectangle(0, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            mLabelScheduletimerAccess = new CasioLabel
            {
                AutomationId = "ATLabel_ScheduletimerAccess",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 11,
                TextColor = Color.FromHex("#cccccc"),
            };
            AbsoluteLayout.SetLayoutFlags(mLabelScheduletimerAccess, AbsoluteLayoutFlags.YProportional);
            AbsoluteLayout.SetLayoutBounds(mLabelScheduletimerAccess, new Rectangle(17, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // The bottom margin is reduced by the font descent so the visible text ends about 10
            // units above the separator; a descent of 3 gives a margin of 7.
            double scheduletimerAccessDescent = util.GetFontMetricsDescent(mLabelScheduletimerAccess.DesignFont, mLabelScheduletimerAccess.FontSize);
            AbsoluteLayout layout = new AbsoluteLayout
            {
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(15, 30, 0, 10 - scheduletimerAccessDescent),
                Children = { mImageScheduletimerAccess, mLabelScheduletimerAccess },
            };

            // Filled with the "LastUpdate: ..." text by UpdateData.
            mLabelLastUpdate = CreateStateLabel(theme, "LastUpdate");

            mLineCalendarInfo = CreateSubtextLineButton(AppResources.schedule_set_up_on_the_watch, mLabelLastUpdate, "CalendarInfo");

            mLineCalendarInfo.Clicked += (s, a) =>
            {
                AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance;
                analytics.TrackState(AdobeTrackState.ScheduleTimerCalendarSetting);
                SettingsCalendarInfoPageQXR500 page = new SettingsCalendarInfoPageQXR500();

                App.Model.Navigation.Push(page, AppModel.CreateBackgroundView(true), true);
            };

            // A null state label makes CreateLineStateButton use a state width of 0 and add no
            // value label.
            mLineChangeAccount = CreateLineStateButton(AppResources.account_selection, null, "Account");

            mLineChangeAccount.Clicked += (s, a) =>
            {
                AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance;
                analytics.TrackState(AdobeTrackState.ScheduleTimerAccountSetting);
                SettingsAccountPageQXR500 page = new SettingsAccountPageQXR500();

                App.Model.Navigation.Push(page, AppModel.CreateBackgroundView(true), true);
            };

            mLabelSyncNow = new CasioLabel
            {
                AutomationId = "ATLabel_SyncNow",
                Text = AppResources.sync_now,
                TextColor = Color.White,
                FontSize = 14,
            };
            // PositionProportional with (0.5, 0.5) centres the caption inside the button.
            AbsoluteLayout.SetLayoutFlags(mLabelSyncNow, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(mLabelSyncNow, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // The alpha of 51 out of 255 gives roughly 20% opacity behind the blue border.
            CasioShapeView shapeView = new CasioShapeView
            {
                BorderWidth = 1,
                Color = Color.FromHex("#3874e7"),
                BackgroundColor = Color.FromRgba(103, 110, 117, 51)
            };
            // Flags All with bounds (0, 0, 1, 1) stretch the border shape over the whole button.
            AbsoluteLayout.SetLayoutFlags(shapeView, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(shapeView, new Rectangle(0, 0, 1, 1));

            mButtonSyncNow = new CasioCompoundControl
            {
                AutomationId = "ATCompoundControl_SyncNow",
                WidthRequest = 290,
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 20, 0, 30),
                Children = { shapeView, mLabelSyncNow },
            };
            // A named method rather than a lambda, so Dispose can detach it.
            mButtonSyncNow.Clicked += ButtonSyncNow_Clicked;

            AbsoluteLayout absolute = new AbsoluteLayout();
            // The width is pinned to the content area so the stack spans the screen inside the
            // AbsoluteLayout instead of shrinking to its children.
            absolute.Children.Add(new StackLayout
            {
                WidthRequest = App.Model.Navigation.ContentsArea.Width,
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Children =
                {
                    label1,
                    mButtonGuide,
                    new CasioSeparator(),
                    lineScheduleTimer,
                    new CasioSeparator(),
                    layout,
                    new CasioSeparator(),
                    mLineCalendarInfo,
                    new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() },
                    mLineChangeAccount,
                    new CasioSeparator(),
                    mButtonSyncNow
                },
            });

            // The ScrollView lets the stack scroll when it is taller than the screen.
            ScrollView root = new ScrollView
            {
                Content = absolute,
            };

            return root;
        }

        /// <summary>
        /// When disconnected, the page goes home only if no watch was held at construction. When
        /// connected, the overlay is shown and the read is issued; the answer arrives in
        /// Watch_OnUpdatedResponse.
        /// </summary>
        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();
            if (!App.Model.IsConnected)
            {
                if (mWatch == null)
                {
                    App.Model.BackToHomePage(null, null, false);
                }
                return;
            }

            App.Model.ClearWatchSettingMode();

            mLoadingOverlay = new LoadingOverlay();
            Navigation.ShowOverlay(mLoadingOverlay);

            mWatch.ReadCharacteristic(SETTING_TYPE);
        }

        /// <summary>
        /// Async void event handler: each case runs independently, and awaits inside it do not
        /// block the event source.
        /// </summary>
        private async void Watch_OnUpdatedResponse(object sender, UpdatedResponseEventArgs e)
        {
            Log.Debug("", "SettingsScheduleTimerPageQXR500.Watch_OnUpdatedResponse() e.Target={0}, e.Result={1}",
                e.Target, e.Result);

            switch (e.Target)
            {
                case SETTING_TYPE:
                    if (e.Result == WatchConstants.GattResult.Success)
                    {
                        // Parses the raw response and copies the timer flag before UpdateData
                        // reads it.
                        mBasicData = new WatchSettingForBasicData(e.Value);

                        mSelectSKDTMR = mBasicData.SKDTMR;

                        UpdateData();
                    }

                    // The overlay is removed on both success and failure of the read.
                    if (mLoadingOverlay != null)
                    {
                        Navigation.HideOverlay(mLoadingOverlay);
                        mLoadingOverlay = null;
                    }

                    // A false result from the read-response alert sends the user back to the home
                    // page.
                    bool isGo = await DisplayReadResponseAlert(e.Result);
                    if (!isGo)
                    {
                        App.Model.BackToHomePage(null, null, false);
                    }
                    break;
                // On failure only the overlay is removed. On success the overlay stays up until a
                // later completion event, or the SETTING_TYPE re-read, removes it.
                case CHECK_TIME:
                    if (e.Result != WatchConstants.GattResult.Success)
                    {
                        if (mLoadingOverlay != null)
                        {
                            Navigation.HideOverlay(mLoadingOverlay);
                            mLoadingOverlay = null;
                        }
                    }
                    else if (mBLEManager.IsDifferentWatchTimeStateBaseTime(mWatch.Identifier))
                    {
                        mBLEManager.ForcedTimeAdjust(mWatch.Identifier);
                    }
                    else
                    {
                        mScheduleTimerManager.UpdateWatchSchedule(mWatch.Identifier);
                    }

                    await DisplayReadResponseAlert(e.Result);
                    break;
            }
        }

        /// <summary>
        /// Ends the Sync Now chain: a successful push re-reads SETTING_TYPE so that UpdateData
        /// refreshes the labels and the read handler hides the overlay.
        /// </summary>
        private void OnScheduleUpdated(object sender, OnScheduleUpdatedEventArgs e)
        {
            Log.Debug("", "SettingsScheduleTimerPageQXR500.OnScheduleUpdated() e.Success={0}, mIsTimeDifferent={1}",
                e.Success, mIsTimeDifferent);

            // Results are dropped while the base time is reported as different.
            if (mIsTimeDifferent)
            {
                return;
            }

            if (e.Success)
            {
                mWatch.ReadCharacteristic(SETTING_TYPE);
                return;
            }

            if (mLoadingOverlay != null)
            {
                Navigation.HideOverlay(mLoadingOverlay);
                mLoadingOverlay = null;
            }

            DisplayScheduleUpdatedAlert(e.Success);
        }

        /// <summary>
        /// Only records the base-time flag for OnScheduleUpdated; it always returns true.
        /// </summary>
        private bool OnWatchTimeStateUpdated(object sender, OnWatchTimeStateUpdatedEventArgs e)
        {
            Log.Debug("", "SettingsScheduleTimerPageQXR500.OnWatchTimeStateUpdated() e.DifferentBaseTime={0}, e.DifferentHTCityOrDST={1}",
                e.DifferentBaseTime, e.DifferentHTCityOrDST);

            mIsTimeDifferent = e.DifferentBaseTime;
            return true;
        }

        /// <summary>
        /// A successful result takes no action here; any other result removes the overlay and shows
        /// the failure alert.
        /// </summary>
        private void OnCurrentTimeStateUpdated(object sender, OnCurrentTimeStateUpdatedEventArgs e)
        {
            Log.Debug("", "SettingsScheduleTimerPageQXR500.OnCurrentTimeStateUpdated() e.Start={0}, e.Result={1}",
                e.Start, e.Result);

            if (e.Result != CurrentTimeStateUpdatedResult.Success)
            {
                if (mLoadingOverlay != null)
                {
                    Navigation.HideOverlay(mLoadingOverlay);
                    mLoadingOverlay = null;
                }

                DisplayScheduleUpdatedAlert(false);
            }
        }

        /// <summary>
        /// Shows an alert only for failure; callers do not wait for it to close.
        /// </summary>
        private async void DisplayScheduleUpdatedAlert(bool aSuccess)
        {
            if (!aSuccess)
            {
                await DisplayAlert(
                    null,
                    AppResources.unable_to_complete_setting,
                    AppResources.ok);
            }
        }

        /// <summary>
        /// Needs InitLayout to have run and mWatch to be set, since it writes to the layout's
        /// controls and reads the watch identifier.
        /// </summary>
        private void UpdateData()
        {
            ScheduleTimerManager schedule = ScheduleTimerManager.Instance;
            IDependencyUtils util = DependencyService.Get<IDependencyUtils>();

            // The text is set before repositioning because the right-aligned position depends on
            // the measured text width.
            mLabelScheduleTimer.Text = (mSelectSKDTMR) ? AppResources.on_a : AppResources.off_a;
            UpdateLineStateButton(mLabelScheduleTimer);

            LastUpdateScheduleTimerInfo lastUpdateInfo = schedule.GetLastUpdatedSchedules(mWatch.Identifier);
            string lastUpdate = "LastUpdate: ";
            // In demo mode the label shows a fixed time when the timer is on, and "---" when it is
            // off.
            if (App.Model.IsDemoMode)
            {
                if (mSelectSKDTMR)
                {
                    var utc = new DateTime(2019, 10, 12, 7, 0, 0);
                    lastUpdate += utc.ToString("MMM.dd.yyyy HH:mm", CULTUREINFO_US);
                }
                else
                {
                    lastUpdate += "---";
                }
            }
            else if (!mSelectSKDTMR || lastUpdateInfo == null || lastUpdateInfo.LastUpdate == DateTime.MinValue)
            {
                lastUpdate += "---";
            }
            else
            {
                try
                {
                    // The stored time is shifted by the home-city TimeZone, taken as minutes; an
                    // offset of 540 turns 00:00 into 09:00, and a missing city gives an offset of
                    // 0.
                    var htCityTimeInfo = HTCityTimeInfo();
                    int value = (htCityTimeInfo == null) ? 0 : htCityTimeInfo.TimeZone;

                    var utc = lastUpdateInfo.LastUpdate.AddMinutes(value);
                    lastUpdate += utc.ToString("MMM.dd.yyyy HH:mm", CULTUREINFO_US);
                }
                catch (Exception)
                {
                }
            }
            mLabelLastUpdate.Text = lastUpdate;

            // Demo mode counts as having calendar permission.
            bool isCalendarPermissions = (App.Model.IsDemoMode || util.IsCalendarPermissions());
            if (isCalendarPermissions)
            {
                mImageScheduletimerAccess.IsVisible = true;
                mLabelScheduletimerAccess.Text = AppResources.you_are_authorized_to_access_the_os_calendar;
                AbsoluteLayout.SetLayoutFlags(mLabelScheduletimerAccess, AbsoluteLayoutFlags.YProportional);
                // x = 17 leaves room for the access icon shown to the left of the text.
                AbsoluteLayout.SetLayoutBounds(mLabelScheduletimerAccess, new Rectangle(17, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

                mLineCalendarInfo.IsEnabled = mSelectSKDTMR;
                mLineChangeAccount.IsEnabled = mSelectSKDTMR;

                mLabelSyncNow.Text = AppResources.sync_now;
                // With the timer off the button is dimmed to 0.3 and disabled.
                mButtonSyncNow.Opacity = (mSelectSKDTMR ? 1.0 : 0.3);
                mButtonSyncNow.IsEnabled = mSelectSKDTMR;
            }
            else
            {
                // Without permission the icon is hidden and the text moves to x = 0. Sync Now
                // becomes an always-enabled prompt, which ButtonSyncNow_Clicked routes to the
                // permission request or the app settings.
                mImageScheduletimerAccess.IsVisible = false;
                mLabelScheduletimerAccess.Text = AppResources.you_are_not_authorized_to_access_the_os_calendar;
                AbsoluteLayout.SetLayoutFlags(mLabelScheduletimerAccess, AbsoluteLayoutFlags.YProportional);
                AbsoluteLayout.SetLayoutBounds(mLabelScheduletimerAccess, new Rectangle(0, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

                mLineCalendarInfo.IsEnabled = false;
                mLineChangeAccount.IsEnabled = false;

                mLabelSyncNow.Text = AppResources.allow_access_to_os_calendar;
                mButtonSyncNow.Opacity = 1.0;
                mButtonSyncNow.IsEnabled = true;
            }
        }

        /// <summary>
        /// Returns the watch's home-city time info. It returns null when mWatch is null, since a
        /// type test on null fails.
        /// </summary>
        public CityTimeInfo HTCityTimeInfo()
        {
            IWatch aWatch = mWatch;
            if (aWatch is ConnectingWatch)
            {
                return ((ConnectingWatch)aWatch).HTCityTimeInfo;
            }
            else if (aWatch is RegisteredWatch)
            {
                return ((RegisteredWatch)aWatch).HTCityTimeInfo;
            }
            return null;
        }

        /// <summary>
        /// Removes a pending overlay so it does not stay over the next page.
        /// </summary>
        protected override void OnDisappearingStarted()
        {
            if (mLoadingOverlay != null)
            {
                Navigation.HideOverlay(mLoadingOverlay);
                mLoadingOverlay = null;
            }

            base.OnDisappearingStarted();
        }


        /// <summary>
        /// Asks the currently connected watch, if any, for CHECK_TIME before the normal back
        /// handling; the response still arrives here while the handler is attached.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            mBLEManager.ConnectingWatch?.ReadCharacteristic(CHECK_TIME);
            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// Checks run in order: an undetermined permission opens the request; a denied permission
        /// outside demo mode opens the app's settings; only then does a sync start.
        /// </summary>
        private void ButtonSyncNow_Clicked(object sender, EventArgs e)
        {
            if (mUtil.IsNotDeterminedCalendarPermissions())
            {
                RequestCalendarPermissions();
                return;
            }
            else if (!App.Model.IsDemoMode && !mUtil.IsCalendarPermissions())
            {
                mUtil.LaunchApplicationDetailsSettings();
                return;
            }

            AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance;
            analytics.ActionStartSyncCalendar();
            mUtil.RequestSyncCalendarForScheduleTimerAccounts();

            mLoadingOverlay = new LoadingOverlay();
            Navigation.ShowOverlay(mLoadingOverlay);

            var watch = mWatch.Identifier;

            // When times match, the schedule is pushed directly. A base-time difference forces a
            // time adjust. A home-city or DST difference only reads CHECK_TIME, whose response
            // picks the next step.
            if (!mBLEManager.IsDifferentWatchTimeState(watch))
            {
                mScheduleTimerManager.UpdateWatchSchedule(mWatch.Identifier);
            }
            else if (mBLEManager.IsDifferentWatchTimeStateBaseTime(watch))
            {
                mBLEManager.ForcedTimeAdjust(mWatch.Identifier);
            }
            else if (mBLEManager.IsDifferentWatchTimeStateHTCityOrDST(watch))
            {
                mBLEManager.ConnectingWatch.ReadCharacteristic(CHECK_TIME);
            }
        }

        /// <summary>
        /// The callback runs after the user answers. When access is granted, it syncs accounts,
        /// pushes the schedule to any connected watch and opens the account page on the main
        /// thread, because navigation is UI work.
        /// </summary>
        private void RequestCalendarPermissions()
        {
            mUtil.RequestCalendarPermissions(() =>
            {
                AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance;
                analytics.ActionAuthorizeLinkCalendar(mUtil.IsCalendarPermissions());

                if (mUtil.IsCalendarPermissions())
                {
                    mUtil.RequestSyncCalendarForScheduleTimerAccounts();
                    if (BLEManager.Instance.ConnectingWatch != null)
                    {
                        var watch = BLEManager.Instance.ConnectingWatch;
                        ScheduleTimerManager.Instance.UpdateWatchSchedule(watch.Identifier);
                    }

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SettingsAccountPageQXR500 page = new SettingsAccountPageQXR500();
                        App.Model.Navigation.Push(page, AppModel.CreateBackgroundView(true), true);
                    });
                }
            });
        }

        /// <summary>
        /// Static and internal so other settings pages can build the same sub-text label; the
        /// AutomationId becomes "ATLabel_StateOf" plus the key.
        /// </summary>
        internal static CasioLabel CreateStateLabel(ICasioTheme aTheme, string automationID)
        {
            CasioLabel result = new CasioLabel
            {
                AutomationId = "ATLabel_StateOf" + automationID,
                TextColor = aTheme.GetTextColor(AppTheme.COLOR_CELL_SUBTEXT),
                Style = SettingsStyle.SettingCellStatusStyle()
            };

            return result;
        }

        /// <summary>
        /// Stacks the title above the value with a 7-unit gap around the cell's midline. Text width
        /// is the content width minus 55 (15+15+10+15). The height is the greater of the two text
        /// heights plus 37 and 51.
        /// </summary>
        private CasioSettingLineButton CreateSubtextLineButton(string aTitle, CasioLabel aLabelValue, string aAutomationIdKey)
        {
            CasioTheme theme = App.Model.AppTheme();
            double width = Navigation.ContentsArea.Width - 15 - 15 - 10 - 15;

            CasioImage indicator = new CasioImage
            {
                Style = SettingsStyle.SettingCellIndicatorStyle(App.Model.AppTheme())
            };
            AbsoluteLayout.SetLayoutFlags(indicator, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(indicator, new Rectangle(1, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            CasioLabel label = new CasioLabel
            {
                AutomationId = "ATLabel_" + aAutomationIdKey,
                Text = aTitle,
                Style = SettingsStyle.SettingCellNameStyle(),
                TextColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
                FontSize = 13,
                LineSpacingExtra = 3,
            };

            IDependencyUtils util = DependencyService.Get<IDependencyUtils>();
            double heightLabel = util.GetHeight2(label, width);
            double heightLabelValue = util.GetHeight2(aLabelValue, width);
            // Worked case: title 16 and value 14 give 67, so the title starts at 33.5 − 16 − 3.5 =
            // 14 and the value at 33.5 + 3.5 = 37.
            double height = Math.Max(heightLabel + heightLabelValue + 15 + 15 + 7, 51);
            double yLabel = height / 2 - heightLabel - (7.0 / 2);
            AbsoluteLayout.SetLayoutFlags(label, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(label, new Rectangle(0, yLabel, width, AbsoluteLayout.AutoSize));

            double yLabelValue = height / 2 + (7.0 / 2);
            AbsoluteLayout.SetLayoutFlags(aLabelValue, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(aLabelValue, new Rectangle(0, yLabelValue, width, AbsoluteLayout.AutoSize));

            CasioSettingLineButton result = new CasioSettingLineButton
            {
                AutomationId = "ATButton_" + aAutomationIdKey,
                Style = SettingsStyle.SettingCellSingleStyle(),
                HeightRequest = height,
                Children = { label, aLabelValue, indicator },
            };

            result.Clicked += (s, a) => { };

            return result;
        }

        /// <summary>
        /// The title width is the content width minus 45, minus the state text width, minus 40; for
        /// 375 and a state of 30 that is 260. The state label is measured at creation, and the
        /// indicator is pinned to the right edge by x = 1 proportional.
        /// </summary>
        internal static CasioSettingLineButton CreateLineStateButton(string aText, CasioLabel aLabelState, string aAutoMationID)
        {
            CasioTheme theme = App.Model.AppTheme();
            IDependencyUtils util = DependencyService.Get<IDependencyUtils>();
            var stateWidth = (aLabelState != null) ? util.GetMeasureText(aLabelState) : 0;
            var width = App.Model.Navigation.ContentsArea.Width - 45 - stateWidth - 40;

            CasioImage indicator = new CasioImage
            {
                Style = SettingsStyle.SettingCellIndicatorStyle(App.Model.AppTheme())
            };
            AbsoluteLayout.SetLayoutFlags(indicator, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(indicator, new Rectangle(1, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            CasioLabel label = new CasioLabel
            {
                AutomationId = "ATLabel_" + aAutoMationID,
                Text = aText,
                Style = SettingsStyle.SettingCellNameStyle(),
            };
            AbsoluteLayout.SetLayoutFlags(label, AbsoluteLayoutFlags.YProportional);
            AbsoluteLayout.SetLayoutBounds(label, new Rectangle(0, 0.5, width, AbsoluteLayout.AutoSize));

            CasioSettingLineButton result = new CasioSettingLineButton
            {
                AutomationId = "ATButton_" + aAutoMationID,
                Style = SettingsStyle.SettingCellSingleStyle(),
                Children = { label },
            };

            if (aLabelState != null)
            {
                result.Children.Add(aLabelState);
            }

            result.Children.Add(indicator);

            return result;
        }

        /// <summary>
        /// Right-aligns a value label: x = (content width − 30) − text width − 25, so a 30-wide
        /// text on a 375 screen lands at 290. A null label is a no-op.
        /// </summary>
        internal static void UpdateLineStateButton(CasioLabel aLabelValue)
        {
            if (aLabelValue != null)
            {
                IDependencyUtils util = DependencyService.Get<IDependencyUtils>();
                double labelValueWidth = util.GetMeasureText(aLabelValue);
                var width = App.Model.Navigation.ContentsArea.Width - 30;
                AbsoluteLayout.SetLayoutFlags(aLabelValue, AbsoluteLayoutFlags.YProportional);
                AbsoluteLayout.SetLayoutBounds(aLabelValue, new Rectangle(width - labelValueWidth - 10 - 15, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
        }
    }
}
