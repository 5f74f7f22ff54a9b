/*
 * Shows up to five schedule entries last recorded for the connected watch, one row per entry with
 * a start-end time and a name, padding any empty rows with a dimmed placeholder. When the page
 * appears while connected, it takes the schedule manager and the watch, builds the content and
 * subscribes once to schedule updates. A flag pairs that subscription with the unsubscription when
 * the page disappears. Each update event rebuilds the whole layout. Demo mode replaces the stored
 * data with five fixed entries. Times stored as yyMMddHHmm strings are shifted by the watch's
 * home-city time zone, in minutes, before display.
 */
using CasioEventLogger;
using CASIO_Lib;
using CASIO_UI_Kit;
using System.Collections.ObjectModel;
using System.Globalization;
using CASIO_Lib.Native;
using Xamarin.Forms;
using System.Collections.Generic;
using System;

namespace EDIFICE
{
    internal class SettingsCalendarInfoPageQXR500 : GshockAppPage
    {
        /// <summary>
        /// Exactly this many rows are always built: entries beyond the fifth are not shown, and
        /// missing ones become placeholders.
        /// </summary>
        private const int MAX_LINE = 5;

        private readonly CultureInfo CULTUREINFO_US = new CultureInfo("en-US");

        private ScheduleTimerManager mScheduleTimerManager = null;
        private ConnectingWatch mWatch = null;
        /// <summary>
        /// Makes sure the handler is added only once and removed only if it was added, even if
        /// appearing and disappearing run more than once.
        /// </summary>
        private bool mInitScheduleUpdated = false;

        public SettingsCalendarInfoPageQXR500()
        {
            Title = EDIFICE.Resx.AppResources.schedule_set_up_on_the_watch;
        }


        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            // When disconnected, the fields and Content stay as they were; OnAppearingFinished
            // then goes home if no watch was ever captured.
            if (!App.Model.IsConnected)
            {
                return;
            }

            mScheduleTimerManager = ScheduleTimerManager.Instance;
            mWatch = BLEManager.Instance.ConnectingWatch;

            // InitLayout reads mWatch.Identifier and mWatch.HTCity, so it needs the watch that was
            // just captured.
            Content = InitLayout();

            if (!mInitScheduleUpdated)
            {
                mScheduleTimerManager.OnScheduleUpdated += OnScheduleUpdated;
                mInitScheduleUpdated = true;
            }
        }

        private View InitLayout()
        {
            StackLayout lLayout = new StackLayout()
            {
                WidthRequest = App.Model.Navigation.ContentsArea.Width,
                Orientation = StackOrientation.Vertical,
                Spacing = 0.0
            };

            ObservableCollection<LastUpdateItem> lSourceList = new ObservableCollection<LastUpdateItem>();

            // 最後に登録したschedule timerの情報を取得
            LastUpdateScheduleTimerInfo lInfo = mScheduleTimerManager.GetLastUpdatedSchedules(mWatch.Identifier);

            // Demo times are shifted back by the time zone so that ConvertDateTime's forward shift
            // shows them as written; for example, with a zone of 540, 11:00 is stored as
            // "1910120200" and then displays as 11:00.
            if (App.Model.IsDemoMode)
            {
                lInfo = new LastUpdateScheduleTimerInfo();
                lInfo.LastScheduleInfoList = new List<ScheduleTimerInfo>();
                
                var lDemoTimeZone = mWatch.HTCity.CityTimeInfo.TimeZone;
                var format = "yyMMddHHmm";
                var item1 = new ScheduleTimerInfo();
                item1.StartYYMMDDHHMM = new DateTime(2019, 10, 12, 11, 0, 0).AddMinutes(-lDemoTimeZone).ToString(format, CULTUREINFO_US);
                item1.EndYYMMDDHHMM = new DateTime(2019, 10, 12, 11, 30, 0).AddMinutes(-lDemoTimeZone).ToString(format, CULTUREINFO_US);
                item1.Name = "MEETING";
                lInfo.LastScheduleInfoList.Add(item1);

                var item2 = new ScheduleTimerInfo();
                item2.StartYYMMDDHHMM = new DateTime(2019, 10, 12, 12, 0, 0).AddMinutes(-lDemoTimeZone).ToString(format, CULTUREINFO_US);
                item2.EndYYMMDDHHMM = new DateTime(2019, 10, 12, 13, 0, 0).AddMinutes(-lDemoTimeZone).ToString(format, CULTUREINFO_US);
                item2.Name = "PRACTICE SESSION 3";
                lInfo.LastScheduleInfoList.Add(item2);

                var item3 = new ScheduleTimerInfo();
                item3.StartYYMMDDHHMM = new DateTime(2019, 10, 12, 13, 15, 0).AddMinutes(-lDemoTimeZone).ToString(format, CULTUREINFO_US);
                item3.EndYYMMDDHHMM = new DateTime(2019, 10, 12, 14, 30, 0).AddMinutes(-lDemoTimeZone).ToString(format, CULTUREINFO_US);
                item3.Name = "LUNCH";
                lInfo.LastScheduleInfoList.Add(item3);

                var item4 = new ScheduleTimerInfo();
                item4.StartYYMMDDHHMM = new DateTime(2019, 10, 12, 15, 0, 0).AddMinutes(-lDemoTimeZone).ToString(format, CULTUREINFO_US);
                item4.EndYYMMDDHHMM = new DateTime(2019, 10, 12, 16, 0, 0).AddMinutes(-lDemoTimeZone).ToString(format, CULTUREINFO_US);
                item4.Name = "QUALIFYING";
                lInfo.LastScheduleInfoList.Add(item4);
                
                var item5 = new ScheduleTimerInfo();
                item5.StartYYMMDDHHMM = new DateTime(2019, 10, 12, 17, 20, 0).AddMinutes(-lDemoTimeZone).ToString(format, CULTUREINFO_US);
                item5.EndYYMMDDHHMM = new DateTime(2019, 10, 12, 18, 0, 0).AddMinutes(-lDemoTimeZone).ToString(format, CULTUREINFO_US);
                item5.Name = "DEBRIEF";
                lInfo.LastScheduleInfoList.Add(item5);
            }
            
            CasioTheme theme = App.Model.AppTheme();

            IDependencyUtils lUtil = DependencyService.Get<IDependencyUtils>();

            double width = App.Model.Navigation.ContentsArea.Width;
            // itemHeight matches the account cell's height of 43, and every name or placeholder
            // starts at x=138, so the name column lines up across rows.
            double itemHeight = 43;
            double ScheduleLabelX = 138;

            // This is false for a null info, a null list or an empty list, and it also selects the
            // description text.
            bool lHasSchedule = !(lInfo == null || lInfo.LastScheduleInfoList == null || lInfo.LastScheduleInfoList.Count <= 0);

            #region infomation text
            CasioLabel labelDes = new CasioLabel()
            {
                AutomationId = "ATLabel_Description1",
                LineSpacingExtra = 3,
                Style = SettingsStyle.DescriptionTextStyle(),
                Text = lHasSchedule ? Resx.AppResources.the_city_time_set_in_the_watch_is_displayed : Resx.AppResources.there_is_no_schedule,
                Margin = new Thickness(15, 45, 15, 15),
            };
            lLayout.Children.Add(labelDes);
            #endregion

            int timeZone = mWatch.HTCity.CityTimeInfo.TimeZone;

            // 配置するitem数
            for (var i = 0; i < MAX_LINE; i++)
            {
                // デザインのみ or データが存在しない場合は、nodata image を表示する
                var lScheduleInfo = lHasSchedule && i < lInfo.LastScheduleInfoList.Count ? lInfo.LastScheduleInfoList[i] : null;

                var lUseNodata = lScheduleInfo == null;

                // Placeholder rows keep this text and are drawn at 0.3 opacity.
                var scheduleTime = "0:00-0:00";
                if (!lUseNodata)
                {
                    // 時刻部分をtimeZoneで調整する.
                    var lStart = ConvertDateTime(lScheduleInfo.StartYYMMDDHHMM, timeZone);
                    var lEnd = ConvertDateTime(lScheduleInfo.EndYYMMDDHHMM, timeZone);
                    // A date that cannot be parsed comes back as MinValue, which leaves its half
                    // empty; for example, a bad end time gives "10:00-".
                    var sHHmm = lStart != DateTime.MinValue ? lStart.ToString("HH:mm", CULTUREINFO_US) : "";
                    var eHHmm = lEnd != DateTime.MinValue ? lEnd.ToString("HH:mm", CULTUREINFO_US) : "";
                    scheduleTime = sHHmm + "-" + eHHmm;
                }

                var labelTime = new CasioLabel()
                {
                    AutomationId = "ATLabel_Time" + (i + 1).ToString(),
                    Text = scheduleTime,
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    FontSize = 17,
                    TextColor = Color.White,
                    Opacity = lUseNodata ? 0.3 : 1
                };

                var labelTimeSizeW = lUtil.GetMeasureText(labelTime);
                var labelTimeSizeX = 15;

                AbsoluteLayout.SetLayoutFlags(labelTime, AbsoluteLayoutFlags.YProportional);
                AbsoluteLayout.SetLayoutBounds(labelTime, new Rectangle(labelTimeSizeX, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

                var aLayout = new AbsoluteLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = theme.GetBackgroundColor(CasioSettingLineButton.ThemeKey),
                    HeightRequest = itemHeight,
                    Margin = new Thickness(0, 0, 0, 2)
                };
                aLayout.Children.Add(labelTime);

                if (!lUseNodata)
                {
                    var label = new CasioLabel
                    {
                        AutomationId = "ATLabel_Schedule" + (i + 1).ToString(),
                        Text = lScheduleInfo.Name,
                        FontSize = 13,
                        TextColor = Color.White,
                        MaxLines = 1,
                        Ellipsize = CasioLabel.CasioLabelTruncate.End
                    };
                    AbsoluteLayout.SetLayoutFlags(label, AbsoluteLayoutFlags.YProportional);
                    // The name gets the width left between x=138 and a 15-point right margin; for
                    // example, 375 - 138 - 15 = 222. It is cut to one line with a trailing
                    // ellipsis.
                    AbsoluteLayout.SetLayoutBounds(label, new Rectangle(ScheduleLabelX, 0.5, width - ScheduleLabelX - 15, AbsoluteLayout.AutoSize));

                    aLayout.Children.Add(label);
                }
                else
                {
                    var noImage = new CasioImage()
                    {
                        Source = "cmn_icon_utility_nodata",
                        // nodataの調整
                        WidthRequest = 20,
                        HeightRequest = 3
                    };
                    AbsoluteLayout.SetLayoutFlags(noImage, AbsoluteLayoutFlags.YProportional);
                    AbsoluteLayout.SetLayoutBounds(noImage, new Rectangle(ScheduleLabelX, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
                    aLayout.Children.Add(noImage);
                }

                lLayout.Children.Add(aLayout);
            }

            return lLayout;
        }

        private void OnScheduleUpdated(object aSender, OnScheduleUpdatedEventArgs aArg)
        {
            Log.Debug("", "SettingsCalendarInfoPageQXR500.OnScheduleUpdated()");

            // The page content is cleared and then rebuilt from the manager's current data, using
            // the watch captured on appearing.
            Content = null;
            Content = InitLayout();
        }

        /// <summary>
        /// Returns MinValue for null input, a length other than 10, or a parse failure; otherwise
        /// it returns the parsed time plus aTimeZone minutes. For example, "1910121100" with 540
        /// gives 2019-10-12 20:00.
        /// </summary>
        private DateTime ConvertDateTime(string aDateYYMMDDHHMM, int aTimeZone)
        {
            var lRetDt = DateTime.MinValue;
            if (aDateYYMMDDHHMM != null && aDateYYMMDDHHMM.Length == 10)
            {
                try
                {
                    lRetDt = DateTime.ParseExact(aDateYYMMDDHHMM, "yyMMddHHmm", CULTUREINFO_US).AddMinutes(aTimeZone);
                }
                catch (Exception)
                {
                }
            }
            return lRetDt;
        }

        protected override string ScreenNameForAnalytics => EDIFICE.Resx.ScreenNameResources.schedule_set_up_on_the_watch;

        /// <summary>
        /// Going home happens only when disconnected and no watch was ever captured; a page that
        /// was already filled stays open after a disconnect.
        /// </summary>
        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();

            if (!App.Model.IsConnected)
            {
                if (mWatch == null)
                {
                    App.Model.BackToHomePage();
                }
                return;
            }

            App.Model.SetWatchSettingMode();

        }

        protected override void OnDisappearingStarted()
        {
            if (mInitScheduleUpdated)
            {
                // The handler is removed before the base call, so no update can rebuild the
                // content while the page is going away.
                mScheduleTimerManager.OnScheduleUpdated -= OnScheduleUpdated;
                mInitScheduleUpdated = false;
            }
            
            base.OnDisappearingStarted();
        }


        protected override void OnDisappearingFinished()
        {
            base.OnDisappearingFinished();
            // The content is dropped once the page is hidden; the next connected appearance
            // rebuilds it through InitLayout.
            Content = null;
        }

        class LastUpdateItem
        {
            public LastUpdateItem(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }
        }
    }

}
