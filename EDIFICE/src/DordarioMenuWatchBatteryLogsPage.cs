/*
 * A page lists every registered watch with its raw battery log values. It shows the latest log and
 * up to twelve history entries in hex, followed by a battery level string computed from those logs
 * and the watch model. The view is rebuilt from BLEManager's registered watches each time the page
 * starts appearing, and it is dropped when the page finishes disappearing. With no watches, a
 * single centered message cell is shown between separators.
 */
using System.Collections.Generic;
using CASIO_UI_Kit;
using CASIO_Lib;
using Xamarin.Forms;
using EDIFICE.Resx;

namespace EDIFICE
{
    public class DordarioMenuWatchBatteryLogsPage : GshockAppPage
    {
        /// <summary>
        /// Snapshot of the registered watches, refreshed on every appearance.
        /// </summary>
        List<RegisteredWatch> mRegisteredWatches;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DordarioMenuWatchBatteryLogsPage()
        {
            Title = EDIFICE.Resx.AppResources.watch_battery_logs;
        }

        /// <summary>
        /// （非アニメーション中）ページの表示が開始された後に呼び出されます。 
        /// </summary>
        protected override
        void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            ICasioTheme theme = App.Model.AppTheme();
            // Read here rather than in the constructor, so watches registered or removed since the
            // last visit are shown.
            mRegisteredWatches = BLEManager.Instance.RegisteredWatches;

            //===============================================================
            // Init View.
            //===============================================================
            StackLayout outerLayout = new StackLayout()
            {
                Spacing = 0,
                Orientation = StackOrientation.Vertical
            };
            outerLayout.Children.Add(new BoxView() { Style = SettingsStyle.SettingGroupNoTitleStyle() });

            // The rows go straight into outerLayout; deviceList is the same object under another
            // name.
            StackLayout deviceList = outerLayout;
            if (mRegisteredWatches.Count > 0)
            {
                foreach (RegisteredWatch watch in mRegisteredWatches)
                {
                    deviceList.Children.Add(CreateLineLayout(watch));
                }
                // Each row begins with its own separator, so one more separator closes off the
                // last row.
                deviceList.Children.Add(new CasioSeparator());
            }
            else
            {
                deviceList.Children.Add(new CasioSeparator());

                // no watch.
                CasioLabel labelNoWatch = new CasioLabel()
                {
                    BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL),
                    HeightRequest = 100,
                    WidthRequest = App.Model.Navigation.ContentsArea.Width,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = 12,
                    Text = EDIFICE.Resx.AppResources.no_watch_is_currently_registered
                };
                deviceList.Children.Add(labelNoWatch);
                deviceList.Children.Add(new CasioSeparator());
            }

            ScrollView innerScroll = new ScrollView() { Content = deviceList };
            Content = innerScroll;
        }

        protected override
        void OnDisappearingFinished()
        {
            base.OnDisappearingFinished();
            // Releasing the view tree here is balanced by OnAppearingStarted rebuilding it on the
            // next appearance.
            Content = null;
        }

        public override bool VerifyLayoutCompletion()
        {
            return base.VerifyStackLayoutCompletion();
        }

        public StackLayout CreateLineLayout(RegisteredWatch aRegisteredWatch)
        {
            // The whole row is a single multi-line label: nickname, "New" plus the latest log in
            // lowercase hex, "Data" plus the history list, then the battery level text.
            string bLogs = CreateBatteryLogHistories(aRegisteredWatch.BatteryLogHistories);
            return new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    new CasioSeparator(),
                    // line
                    new CasioLabel {
                    Style =SettingsStyle.SettingCellNameStyle(),
                        Margin = new Thickness(15,30,15,30),
                        Text = aRegisteredWatch.NickName
+ "\nNew " +  aRegisteredWatch.BatteryLogLatest.ToString("x")
+ "\nData " + bLogs
+ "\n" + WatchUtils.GetBatteryLevel(aRegisteredWatch.BatteryLogLatest, aRegisteredWatch.BatteryLogHistories, aRegisteredWatch.WatchModel),
                                },
                }
            };
        }

        private string CreateBatteryLogHistories(uint[] aLogs)
        {
            string logText = "";
            // Only the first twelve entries are shown. Each is lowercase hex followed by a space,
            // so { 0x1A, 0xFF } becomes "1a ff " with a trailing space. An empty array yields "".
            // The array must not be null, because Length is read first.
            if (aLogs.Length > 12)
            {
                for (int i = 0; i < 12; i++)
                {
                    logText += aLogs[i].ToString("x") + " ";
                }
            }
            else
            {
                foreach (uint lLog in aLogs)
                {
                    logText += lLog.ToString("x") + " ";
                }
            }
            return logText;
        }
    }
}
