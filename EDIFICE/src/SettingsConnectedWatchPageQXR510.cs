/*
 * Builds the settings page for one watch model as two groups of tappable lines, an app group and a
 * watch group, through overrides of the SettingsConnectedWatchPage base. Each line's Clicked
 * handler builds a new settings page and pushes it onto navigation. The two layout builders store
 * the line buttons in fields, and ChangeButtonState later toggles those fields by connection
 * state. Both builders must therefore have run before ChangeButtonState is called, or the fields
 * are still null and it throws.
 */
using System;

using Xamarin.Forms;

using CASIO_Lib;

using CASIO_UI_Kit;

namespace EDIFICE
{
    internal class SettingsConnectedWatchPageQXR510 : SettingsConnectedWatchPage
    {
		/// <summary>
		/// Model passed to AdjustHandsetPage.Create, which is its only use in this class.
		/// </summary>
		private const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXR510;

		/// <summary>
		/// Created in the app group, but enabled by calendar permission in ChangeButtonState rather
		/// than by connection state.
		/// </summary>
		private CasioSettingLineButton lineAccount;
        /// <summary>
        /// These line fields are assigned in CreateWatchGroupLayout so that ChangeButtonState can
        /// reach them after layout; lines that never change state stay locals.
        /// </summary>
        private CasioSettingLineButton lineWatchShowSettings;
        private CasioSettingLineButton lineOperationSound;
        private CasioSettingLineButton lineSynchroTime;
        private CasioSettingLineButton lineLight;
        private CasioSettingLineButton lineAdjustHandset;
		private CasioSettingLineButton lineSummerTime;

		public SettingsConnectedWatchPageQXR510(IWatch watch) : base(watch)
		{
		}

        /// <summary>
        /// Returns the title label stacked over a styled group of five lines, each of which opens
        /// its own settings page when tapped.
        /// </summary>
        protected override StackLayout CreateAPPGroupLayout(ICasioTheme aTheme, IWatch aWatch)
        {
            var lblAppGroupTitle = new CasioLabel
            {
                AutomationId = "ATLabel_Apprication",
                Style = SettingsStyle.SettingGroupTitleStyle(),
                TextColor = aTheme.GetTextColor(AppTheme.COLOR_GROUP_TITLE),
                Text = Resx.AppResources.app,
            };

            // The second argument passed to CreateLineButton is a per-line key: "WalkThrough"
            // here, "Unit", "Account" and so on below.
            var settingTutorial = SettingsConnectedWatchPage.CreateLineButton(Resx.AppResources.tutorial, "WalkThrough");
            settingTutorial.Clicked += (sender, args) =>
            {
                // Cleared before the walkthrough is pushed, so the model flag is already false
                // when the new page starts.
                App.Model.IsShouldReturnHomeFromTF = false;

                var tutorialPage = new WalkthroughPageQXR510(false);
                // Unlike the other lines, it pushes with a background view built by
                // AppModel.CreateBackgroundView(false).
                Navigation.Push(tutorialPage, AppModel.CreateBackgroundView(false), true, null, null, false);
            };


            var settingDistanceUnit = SettingsConnectedWatchPage.CreateLineButton(Resx.AppResources.unit_setting, "Unit");
            settingDistanceUnit.Clicked += (sender, args) =>
            {
                var page = new SettingsDistanceUnitPage();
                Navigation.Push(page, true, null, null, false);
            };

            this.lineAccount = SettingsConnectedWatchPage.CreateLineButton(Resx.AppResources.account_selection, "Account");
            lineAccount.Clicked += (sender, args) =>
            {
                var page = new SettingsAccountPageQXR500();
                // Goes through App.Model.Navigation with CreateBackgroundView(true), where the
                // other lines use the page's own Navigation with no background view.
                App.Model.Navigation.Push(page, AppModel.CreateBackgroundView(true), true, null, null, false);
            };

            var settingPhoneFinder = SettingsConnectedWatchPage.CreateLineButton(Resx.AppResources.phone_finder_settings, "FindMe");
            settingPhoneFinder.Clicked += (sender, args) =>
            {
                var page = new SettingsPhoneFinderPage();
                Navigation.Push(page, true, null, null, false);
            };

            var settingAutoTimeAdjustmentTime = SettingsConnectedWatchPage.CreateLineButton(Resx.AppResources.operating_check_of_auto_time_adjustment_function, "AutomaticTimeAdjustment");
            settingAutoTimeAdjustmentTime.Clicked += (sender, args) =>
            {
                var page = new SettingsAutoTimeAdjustmentTimePage();
                Navigation.Push(page, true, null, null, false);
            };

            // Uses the same child pattern as the watch group: plain separators at the top and
            // bottom edges, and SettingLineSeparatorStyle separators between lines. Five lines
            // therefore make eleven children.
            var lineGroup = new StackLayout
            {
                Style = SettingsStyle.SettingGroupStyle(aTheme),
                Children =
                {
                    new CasioSeparator(),
                    settingTutorial,
                    new CasioSeparator
                    {
                        Style = SettingsStyle.SettingLineSeparatorStyle()
                    },
                    settingDistanceUnit,
                    new CasioSeparator
                    {
                        Style = SettingsStyle.SettingLineSeparatorStyle()
                    },
                    lineAccount,
                    new CasioSeparator
                    {
                        Style = SettingsStyle.SettingLineSeparatorStyle()
                    },
                    settingPhoneFinder,
                    new CasioSeparator
                    {
                        Style = SettingsStyle.SettingLineSeparatorStyle()
                    },
                    settingAutoTimeAdjustmentTime,
                    new CasioSeparator()
                },
            };

            // Zero spacing keeps the group title directly against its line group.
            var contents = new StackLayout
            {
                Spacing = 0d,
                Children =
                {
                    lblAppGroupTitle,
                    lineGroup,
                },
            };

            return contents;
        }
        /// <summary>
        /// Builds the watch group with six lines that stay disabled or enabled according to
        /// ChangeButtonState, and assigns each line to its field so that method can reach it.
        /// </summary>
        protected override StackLayout CreateWatchGroupLayout(ICasioTheme aTheme, IWatch aWatch)
        {
            var lblWatchGroupTitle = new CasioLabel
            {
                AutomationId = "ATLabel_Watch",
                Style = SettingsStyle.SettingGroupTitleStyle(),
                TextColor = aTheme.GetTextColor(AppTheme.COLOR_GROUP_TITLE),
                Text = Resx.AppResources.watch,
            };

            this.lineWatchShowSettings = SettingsConnectedWatchPage.CreateLineButton(Resx.AppResources.watch_display_settings, "WatchShowSettings");
            lineWatchShowSettings.Clicked += (sender, args) =>
            {
                var page = new SettingsDisplayWatchPageQXR500();
                Navigation.Push(page, true, null, null, false);
            };

            this.lineOperationSound = SettingsConnectedWatchPage.CreateLineButton(Resx.AppResources.set_the_operation_sound, "OperationSound");
            lineOperationSound.Clicked += (sender, args) =>
            {
                var page = new SettingsOperationSoundPage();
                Navigation.Push(page, true, null, null, false);
            };

            this.lineSynchroTime = SettingsConnectedWatchPage.CreateLineButton(Resx.AppResources.time_adjustment, "SynchroTime");
            lineSynchroTime.Clicked += (sender, args) =>
            {
                var page = new SettingsSynchroTimePage();
                Navigation.Push(page, true, null, null, false);
            };

            this.lineLight = SettingsConnectedWatchPage.CreateLineButton(Resx.AppResources.light_settings, "Light");
            lineLight.Clicked += (sender, args) =>
            {
                var page = new SettingsLightPageQXR500();
                Navigation.Push(page, true, null, null, false);
            };

            this.lineAdjustHandset = SettingsConnectedWatchPage.CreateLineButton(Resx.AppResources.adjusting_the_home_positions, "AdjustHandset");
            lineAdjustHandset.Clicked += (sender, args) =>
            {
                // This page comes from a factory keyed by the model constant, while the other
                // lines construct their page type directly.
                var page = AdjustHandsetPage.Create(WATCH_MODEL);
                Navigation.Push(page, true, null, null, false);
            };

            this.lineSummerTime = SettingsConnectedWatchPage.CreateLineButton(Resx.AppResources.summer_time_setting_for_home_time, "SummerTime");
            lineSummerTime.Clicked += (sender, args) =>
            {
                var page = new SettingsHomeTimePage();
                Navigation.Push(page, true, null, null, false);
            };

            // The outer separators are unstyled and the inner ones use the line style, matching
            // the app group.
            var lineGroup = new StackLayout
            {
                Style = SettingsStyle.SettingGroupStyle(aTheme),
                Children =
                {
                    new CasioSeparator(),
                    lineWatchShowSettings,
                    new CasioSeparator
                    {
                        Style = SettingsStyle.SettingLineSeparatorStyle()
                    },
                    lineOperationSound,
                    new CasioSeparator
                    {
                        Style = SettingsStyle.SettingLineSeparatorStyle()
                    },
                    lineSynchroTime,
                    new CasioSeparator
                    {
                        Style = SettingsStyle.SettingLineSeparatorStyle()
                    },
                    lineLight,
                    new CasioSeparator
                    {
                        Style = SettingsStyle.SettingLineSeparatorStyle()
                    },
                    lineAdjustHandset,
                    new CasioSeparator
                    {
                        Style = SettingsStyle.SettingLineSeparatorStyle()
                    },
                    lineSummerTime,
                    new CasioSeparator()
                },
            };

            var contents = new StackLayout
            {
                Spacing = 0d,
                Children =
                {
                    lblWatchGroupTitle,
                    lineGroup,
                },
            };

            return contents;
        }

        /// <summary>
        /// Toggles the watch-group lines from the connection flag and the connected watch's
        /// home-city DST rule. The account line is then set from calendar permission, whatever the
        /// connection state.
        /// </summary>
        protected override void ChangeButtonState(bool aConnectionStatus, IWatch aWatch)
        {
            // When connected, every watch line is enabled first. Only the summer-time line may
            // then be switched off again below.
            if (aConnectionStatus)
            {
                this.lineWatchShowSettings.IsEnabled = true;
                this.lineOperationSound.IsEnabled = true;
                this.lineSynchroTime.IsEnabled = true;
                this.lineLight.IsEnabled = true;
                this.lineAdjustHandset.IsEnabled = true;
				// This value is the default that survives when aWatch is non-null but not a
				// ConnectingWatch. For example, a connected IWatch of another concrete type leaves
				// summer time enabled.
				this.lineSummerTime.IsEnabled = true;
                if(aWatch != null)
                {
                    // The cast is needed because the home-time city (HTCity) and its DstPeriod are
                    // read from ConnectingWatch, not from IWatch.
                    ConnectingWatch watch = aWatch as ConnectingWatch;
                    if(watch != null )
                    {
                        // A home city that is always on DST has no summer time to set.
                        if(watch.HTCity.DstPeriod.Type == CASIO_Lib.CityConstants.DstPeriodType.AlwaysDst)
                        {
                            // For example, a home city whose DstPeriod.Type is AlwaysDst greys out
                            // the line, and any other type enables it.
                            this.lineSummerTime.IsEnabled = false;
                        }else
                        {
                            this.lineSummerTime.IsEnabled = true;
                        }
                    }
                }else
                {
                    // With no watch object there is no home city to check, so the summer-time line
                    // is disabled even though connected.
                    this.lineSummerTime.IsEnabled = false;
                }
            }
            else
            {
                // When disconnected, all six watch lines are set explicitly here, not derived from
                // the watch.
                this.lineWatchShowSettings.IsEnabled = false;
                this.lineOperationSound.IsEnabled = false;
                this.lineSynchroTime.IsEnabled = true;
                this.lineLight.IsEnabled = false;
                this.lineAdjustHandset.IsEnabled = false;
                this.lineSummerTime.IsEnabled = false;
            }
            // The platform service is resolved on every state change, so a permission granted
            // since the last call shows up on the next one.
            var service = DependencyService.Get<IDependencyUtils>();
            this.lineAccount.IsEnabled = service.IsCalendarPermissions();
        }
    }
}
