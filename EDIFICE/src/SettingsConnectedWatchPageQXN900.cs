/*
 * Settings page for the QXN900 model while a watch is connected. It builds an app group of three
 * rows and a watch group of eight rows, and each row pushes a new settings page when tapped. The
 * watch rows are kept in fields because ChangeButtonState enables or disables them as the
 * connection changes; the app rows are local and are never disabled here. ChangeButtonState
 * dereferences those fields, so CreateWatchGroupLayout must have run before it is called. Besides
 * the connection, the summer time row also depends on the home city's DST period type.
 */
using System;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;
using static CASIO_Lib.WatchConstants;

namespace EDIFICE
{
    class SettingsConnectedWatchPageQXN900 : SettingsConnectedWatchPage
    {
        /// <summary>
        /// Used only to ask AdjustHandsetPage.Create for the page that matches this model.
        /// </summary>
        private const WatchModel WATCH_MODEL = WatchModel.QXN900;

        /// <summary>
        /// All eight fields are null until CreateWatchGroupLayout assigns them.
        /// </summary>
        private CasioSettingLineButton lineWatchShowSettings;
        private CasioSettingLineButton lineOperationSound;
        private CasioSettingLineButton lineConnectTime;
        private CasioSettingLineButton lineSynchroTime;
        private CasioSettingLineButton lineLight;
        private CasioSettingLineButton linePowerSave;
        private CasioSettingLineButton lineAdjustHandset;
        private CasioSettingLineButton lineSummerTime;

        public SettingsConnectedWatchPageQXN900(IWatch watch) : base(watch)
        {
        }

        /// <summary>
        /// Returns a title label stacked over a styled section with zero spacing, so the title sits
        /// directly on the group. The watch parameter is not used for the app rows.
        /// </summary>
        protected override StackLayout CreateAPPGroupLayout(ICasioTheme aTheme, IWatch aWatch)
        {
            CasioLabel labelTitle = new CasioLabel
            {
                AutomationId = "ATLabel_Apprication",
                Style = SettingsStyle.SettingGroupTitleStyle(),
                TextColor = aTheme.GetTextColor(AppTheme.COLOR_GROUP_TITLE),
                Text = EDIFICE.Resx.AppResources.app
            };

            CasioSettingLineButton lineUnit = SettingsConnectedWatchPage.CreateLineButton(EDIFICE.Resx.AppResources.unit_setting, "Unit");
            // A fresh page instance is pushed on every tap, with the same push arguments for every
            // row on this page.
            lineUnit.Clicked += (s, a) => { Navigation.Push(new SettingsDistanceUnitPage(), true, null, null, false); };

            CasioSettingLineButton linePhoneFinder = SettingsConnectedWatchPage.CreateLineButton(EDIFICE.Resx.AppResources.phone_finder_settings, "FindMe");
            linePhoneFinder.Clicked += (s, a) => { Navigation.Push(new SettingsPhoneFinderPage(), true, null, null, false); };

            CasioSettingLineButton linePHAdjustment = SettingsConnectedWatchPage.CreateLineButton(EDIFICE.Resx.AppResources.operating_check_of_auto_time_adjustment_function, "AutomaticTimeAdjustment");
            linePHAdjustment.Clicked += (s, a) => { Navigation.Push(new SettingsAutoTimeAdjustmentTimePage(), true, null, null, false); };

            StackLayout sectionLayout = new StackLayout
            {
                Style = SettingsStyle.SettingGroupStyle(aTheme)
            };
            // The top and bottom separators keep the default style, and only the separators
            // between rows use the line separator style.
            sectionLayout.Children.Add(new CasioSeparator());
            sectionLayout.Children.Add(lineUnit);
            sectionLayout.Children.Add(new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle()});
            sectionLayout.Children.Add(linePhoneFinder);
            sectionLayout.Children.Add(new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle()});
            sectionLayout.Children.Add(linePHAdjustment);
            sectionLayout.Children.Add(new CasioSeparator());

            var layout = new StackLayout { Spacing = 0 };
            layout.Children.Add(labelTitle);
            layout.Children.Add(sectionLayout);

            return layout;
        }

        /// <summary>
        /// Same shape as the app group, but with eight rows whose buttons stay in fields so that
        /// ChangeButtonState can reach them later.
        /// </summary>
        protected override StackLayout CreateWatchGroupLayout(ICasioTheme aTheme, IWatch aWatch)
        {
            CasioLabel labelTitle = new CasioLabel
            {
                AutomationId = "ATLabel_Watch",
                Style = SettingsStyle.SettingGroupTitleStyle(),
                TextColor = aTheme.GetTextColor(AppTheme.COLOR_GROUP_TITLE),
                Text = EDIFICE.Resx.AppResources.watch
            };

            lineWatchShowSettings = SettingsConnectedWatchPage.CreateLineButton(EDIFICE.Resx.AppResources.watch_display_settings, "WatchShowSettings");
            lineWatchShowSettings.Clicked += (s, a) => { Navigation.Push(new SettingsDisplayWatchPageQXN900(), true, null, null, false); };

            lineOperationSound = SettingsConnectedWatchPage.CreateLineButton(EDIFICE.Resx.AppResources.set_the_operation_sound, "OperationSound");
            lineOperationSound.Clicked += (s, a) => { Navigation.Push(new SettingsOperationSoundPage(), true, null, null, false); };

            lineConnectTime = SettingsConnectedWatchPage.CreateLineButton(EDIFICE.Resx.AppResources.set_the_time_for_connecting, "ConnectTime");
            lineConnectTime.Clicked += (s, a) => { Navigation.Push(new SettingsConnectTimePage(), true, null, null, false); };

            lineSynchroTime = SettingsConnectedWatchPage.CreateLineButton(EDIFICE.Resx.AppResources.time_adjustment, "SynchroTime");
            lineSynchroTime.Clicked += (s, a) => { Navigation.Push(new SettingsSynchroTimePage(), true, null, null, false); };

            lineLight = SettingsConnectedWatchPage.CreateLineButton(EDIFICE.Resx.AppResources.light_settings, "Light");
            lineLight.Clicked += (s, a) => { Navigation.Push(new SettingsLightPage(), true, null, null, false); };

            linePowerSave = SettingsConnectedWatchPage.CreateLineButton(EDIFICE.Resx.AppResources.power_saving_settings, "PowerSave");
            linePowerSave.Clicked += (s, a) => { Navigation.Push(new SettingsPowerSavesPage(), true, null, null, false); };

            lineAdjustHandset = SettingsConnectedWatchPage.CreateLineButton(EDIFICE.Resx.AppResources.adjusting_the_home_positions, "AdjustHandset");
            // Unlike the other rows, this page comes from a factory keyed by WATCH_MODEL rather
            // than from a direct constructor.
            lineAdjustHandset.Clicked += (s, a) => { Navigation.Push(AdjustHandsetPage.Create(WATCH_MODEL), true, null, null, false); };

            lineSummerTime = SettingsConnectedWatchPage.CreateLineButton(EDIFICE.Resx.AppResources.summer_time_setting_for_home_time, "SummerTime");
            lineSummerTime.Clicked += (s, a) => { Navigation.Push(new SettingsHomeTimePage(), true, null, null, false); };

            StackLayout sectionLayout = new StackLayout
            {
                Style = SettingsStyle.SettingGroupStyle(aTheme)
            };
            sectionLayout.Children.Add(new CasioSeparator());
            sectionLayout.Children.Add(lineWatchShowSettings);
            sectionLayout.Children.Add(new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle()});
            sectionLayout.Children.Add(lineOperationSound);
            sectionLayout.Children.Add(new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle()});
            sectionLayout.Children.Add(lineConnectTime);
            sectionLayout.Children.Add(new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle()});
            sectionLayout.Children.Add(lineSynchroTime);
            sectionLayout.Children.Add(new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle()});
            sectionLayout.Children.Add(lineLight);
            sectionLayout.Children.Add(new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle()});
            sectionLayout.Children.Add(linePowerSave);
            sectionLayout.Children.Add(new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle()});
            sectionLayout.Children.Add(lineAdjustHandset);
            sectionLayout.Children.Add(new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle()});
            sectionLayout.Children.Add(lineSummerTime);
            sectionLayout.Children.Add(new CasioSeparator());

            var layout = new StackLayout { Spacing = 0 };
            layout.Children.Add(labelTitle);
            layout.Children.Add(sectionLayout);

            return layout;
        }

        /// <summary>
        /// When disconnected, all eight watch rows are disabled. When connected, all are enabled
        /// first and then the summer time row is decided again. With a null watch it is disabled.
        /// With a ConnectingWatch whose home city is AlwaysDst it is disabled, and otherwise it is
        /// enabled. A non-null watch of any other type leaves it enabled.
        /// </summary>
        protected override void ChangeButtonState(bool aConnectionStatus, IWatch aWatch)
        {
            if (!aConnectionStatus)
            {
                lineWatchShowSettings.IsEnabled = false;
                lineOperationSound.IsEnabled = false;
                lineConnectTime.IsEnabled = false;
                lineSynchroTime.IsEnabled = false;
                lineLight.IsEnabled = false;
                linePowerSave.IsEnabled = false;
                lineAdjustHandset.IsEnabled = false;
                lineSummerTime.IsEnabled = false;
            }
            else
            {
                lineWatchShowSettings.IsEnabled = true;
                lineOperationSound.IsEnabled = true;
                lineConnectTime.IsEnabled = true;
                lineSynchroTime.IsEnabled = true;
                lineLight.IsEnabled = true;
                linePowerSave.IsEnabled = true;
                lineAdjustHandset.IsEnabled = true;
                lineSummerTime.IsEnabled = true;

                // A connection reported without a watch object still blocks the summer time row.
                if (!(aWatch is null))
                {
                    // HTCity and its DstPeriod are read without null checks, so a ConnectingWatch
                    // must have its home city set by the time this runs.
                    if (aWatch is ConnectingWatch connectingWatch)
                    {
                        // Summer time for the home city can be set only when its DST period type
                        // is not AlwaysDst.
                        if (connectingWatch.HTCity.DstPeriod.Type == CityConstants.DstPeriodType.AlwaysDst)
                        {
                            lineSummerTime.IsEnabled = false;
                        }
                        else
                        {
                            lineSummerTime.IsEnabled = true;
                        }
                    }
                }
                else
                {
                    lineSummerTime.IsEnabled = false;
                }
            }
        }
    }
}
