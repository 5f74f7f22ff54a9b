/*
 * Builds a settings page of switches and one button for the digital attention settings of a single
 * registered watch. The constructor creates one DigitalAttention object from the watch identifier.
 * Each switch reads its starting state from a property of that object and writes new values back
 * from its Toggled handler. Each handler returns early while mIsLoadingSettings is set, which
 * LoadSettings raises around its own programmatic switch update so that the refresh is not written
 * back. OnAppearingStarted builds the view tree and only then calls LoadSettings, because the
 * switch fields are first assigned there.
 */
using System;
using Xamarin.Forms;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE;
namespace EDIFICE
{
	/****************************************************************************/
    /**
	 * DordarioMenuDigitalAttentionSettingsPage: test menu for digital attention
	 */
    public class DordarioMenuDigitalAttentionSettingsPage : GshockAppPage
    {
        /// <summary>
        /// Kept from the constructor argument alongside the attention object built from it.
        /// </summary>
        private RegisteredWatch mRegisteredWatch;
        /// <summary>
        /// The single DigitalAttention instance that every switch handler and the replace button
        /// read or change for as long as this page object lives.
        /// </summary>
        private DigitalAttention mDigitalAttention;
        /// <summary>
        /// Label texts are fixed English strings rather than resource lookups, unlike the alert
        /// texts used by the replace button.
        /// </summary>
        private const String TEXT_FORCE_UNDER_BATTERY_LEVEL_5 = "Force under Battery level 5";
        private const String TEXT_ALGORITHM1 = "Algorithm(1)";
        private const String TEXT_FLAG_IS_A1 = "Flag is 'A1'";
        /// <summary>
        /// Shared by both the Algorithm(1) and Algorithm(2) groups, so changing it renames both
        /// cells.
        /// </summary>
        private const String TEXT_JUDGE_DATE_IS_OVER_30_DAYS = "Judge date is Over 30 days";
        private const String TEXT_ALGORITHM2 = "Algorithm(2)";
        private const String TEXT_FLAG_IS_A2 = "Flag is 'A2'";
        private const String TEXT_ENABLE_UPDATE_DATA_ON_CONNECTION = "Enable update data on connection";
        private const String TEXT_REPLACE_TEST_DATA = "REPLACE TEST DATA";
        /// <summary>
        /// Used for both the left and right sides of the replace button's margin, so the button is
        /// inset equally from each edge.
        /// </summary>
        private const double RIGHTMARGIN = 15.0;
        
        /// <summary>
        /// Needs a non-null watch, because its nickname and identifier are read immediately.
        /// </summary>
        public DordarioMenuDigitalAttentionSettingsPage(RegisteredWatch aRegisteredWatch)
        {
            // The page title shows the watch's nickname rather than a fixed caption.
            this.Title = aRegisteredWatch.NickName;
            mRegisteredWatch = aRegisteredWatch;
            // Created once here, not on each appearance, so values set through the switches stay
            // on this object when the page reappears.
            mDigitalAttention = new DigitalAttention(aRegisteredWatch.Identifier);
            this.StatusBarBackgroundVisible = true;
        }

		/**
		 * OnAppearingStarted
		 */
        protected override void OnAppearingStarted()
        {
            // The base class runs its own appearing work before this page builds its content.
            base.OnAppearingStarted();
            CasioTheme theme = App.Model.AppTheme();

            // Force under Battery level 5 switch
            var forceUnderBatteryLevel5Label = new CasioLabel{
                Style = SettingsStyle.SettingCellNameStyle(),
                Text = DordarioMenuDigitalAttentionSettingsPage.TEXT_FORCE_UNDER_BATTERY_LEVEL_5
            };

            // Starts in the state currently held by the attention object; the handler is attached
            // afterwards, so this initial value is not written back.
            mForceUnderBatteryLevel5Switch = new CasioSwitch(){ 
                VerticalOptions = LayoutOptions.Center, 
                IsToggled = mDigitalAttention.UnderBatteryLevel5Force
            };

            // Each time the page appears a new switch and a new handler are created, so a handler
            // is never attached twice to the same switch.
            mForceUnderBatteryLevel5Switch.Toggled += (object sender, ToggledEventArgs e) =>
            {
                // Skips the write while LoadSettings is setting the switch from the stored value,
                // so a programmatic refresh does not round-trip into the attention object.
                if(mIsLoadingSettings)
                {
                    return;
                }
                // Writes the new switch state straight to the attention object; there is no
                // separate save step on this page.
                mDigitalAttention.UnderBatteryLevel5Force = e.Value;
            };

            // Force under Battery level 5 cell
            var forceUnderBatteryLevel5Cell = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Style = SettingsStyle.SettingCellSingleStyle(),
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL),
                Children =
                    {
                        forceUnderBatteryLevel5Label,
                        mForceUnderBatteryLevel5Switch
                    }
            };

            // Algorithm(1) Title
            var algorithm1Title = new CasioLabel
            {
                AutomationId = "ATLabel_Algorithm1",
                Text = DordarioMenuDigitalAttentionSettingsPage.TEXT_ALGORITHM1,
                TextColor = theme.GetTextColor(AppTheme.COLOR_GROUP_TITLE),
                Style = SettingsStyle.SettingGroupTitleStyle()
            };

            // Flag is 'A1'
            var algorithm1FlagIsA1Label = new CasioLabel
            {
                AutomationId = "ATLabel_A1FlagIsA1",
                Style = SettingsStyle.SettingCellNameStyle(),
                Text = DordarioMenuDigitalAttentionSettingsPage.TEXT_FLAG_IS_A1
            };

            // Initial state mirrors Algorithm1FlagIsA on the shared attention object.
            mA1FlagIsA1Switch = new CasioSwitch
            {
                AutomationId = "ATSwitch_A1FlagIsA1",
                VerticalOptions = LayoutOptions.Center,
                IsToggled = mDigitalAttention.Algorithm1FlagIsA
            };
            
            // Same guarded write-back pattern as the battery switch, targeting Algorithm1FlagIsA.
            mA1FlagIsA1Switch.Toggled += (object sender, ToggledEventArgs e) =>
            {
                if(mIsLoadingSettings)
                {
                    return;
                }
                mDigitalAttention.Algorithm1FlagIsA = e.Value;
            };

            // Label on the left, switch on the right, in one horizontal row styled as a single
            // settings cell.
            var algorithm1FlagIsA1Cell = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Style = SettingsStyle.SettingCellSingleStyle(),
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL),
                Children =
                    {
                        algorithm1FlagIsA1Label,
                        mA1FlagIsA1Switch
                    }
            };

            // Judge date is Over 30 days
            var algorithm1JudgeDateIsOver30DaysLabel = new CasioLabel
            {
                AutomationId = "ATLabel_A1JudgeDateIsOver30Days",
                Style = SettingsStyle.SettingCellNameStyle(),
                Text = DordarioMenuDigitalAttentionSettingsPage.TEXT_JUDGE_DATE_IS_OVER_30_DAYS
            };

            // Initial state mirrors Algorithm1JudgeDateIsOver30Days.
            mA1JudgeDateIsOver30DaysSwitch = new CasioSwitch
            {
                AutomationId = "ATSwitch_A1JudgeDateIsOver30Days",
                VerticalOptions = LayoutOptions.Center,
                IsToggled = mDigitalAttention.Algorithm1JudgeDateIsOver30Days
            };

            // Guarded write-back to Algorithm1JudgeDateIsOver30Days.
            mA1JudgeDateIsOver30DaysSwitch.Toggled += (object sender, ToggledEventArgs e) =>
            {
                if(mIsLoadingSettings)
                {
                    return;
                }
                mDigitalAttention.Algorithm1JudgeDateIsOver30Days = e.Value;
            };

            var algorithm1JudgeDateIsOver30DaysCell = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Style = SettingsStyle.SettingCellSingleStyle(),
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL),
                Children =
                    {
                        algorithm1JudgeDateIsOver30DaysLabel,
                        mA1JudgeDateIsOver30DaysSwitch
                    }
            };

            // Algorithm(2) Title
            var algorithm2Title = new CasioLabel
            {
                AutomationId = "ATLabel_Algorithm2",
                Text = DordarioMenuDigitalAttentionSettingsPage.TEXT_ALGORITHM2,
                TextColor = theme.GetTextColor(AppTheme.COLOR_GROUP_TITLE),
                Style = SettingsStyle.SettingGroupTitleStyle()
            };

            // Flag is 'A2'
            var algorithm2FlagIsA2Label = new CasioLabel
            {
                AutomationId = "ATLabel_A2FlagIsA2",
                Style = SettingsStyle.SettingCellNameStyle(),
                Text = DordarioMenuDigitalAttentionSettingsPage.TEXT_FLAG_IS_A2
            };

            // The Algorithm(2) flag switch, mirroring Algorithm2FlagIsA.
            mA2FlagIsA2Switch = new CasioSwitch
            {
                AutomationId = "ATSwitch_A2FlagIsA2",
                VerticalOptions = LayoutOptions.Center,
                IsToggled = mDigitalAttention.Algorithm2FlagIsA
            };
            
            // Guarded write-back to Algorithm2FlagIsA; this and the Algorithm(1) flag switch are
            // separate properties even though their labels differ only in the digit.
            mA2FlagIsA2Switch.Toggled += (object sender, ToggledEventArgs e) =>
            {
                if(mIsLoadingSettings)
                {
                    return;
                }
                mDigitalAttention.Algorithm2FlagIsA = e.Value;
            };

            var algorithm2FlagIsA2Cell = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Style = SettingsStyle.SettingCellSingleStyle(),
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL),
                Children =
                    {
                        algorithm2FlagIsA2Label,
                        mA2FlagIsA2Switch
                    }
            };

            // Judge date is Over 30 days
            var algorithm2JudgeDateIsOver30DaysLabel = new CasioLabel
            {
                AutomationId = "ATLabel_A2JudgeDateIsOver30Days",
                Style = SettingsStyle.SettingCellNameStyle(),
                Text = DordarioMenuDigitalAttentionSettingsPage.TEXT_JUDGE_DATE_IS_OVER_30_DAYS
            };

            // Initial state mirrors Algorithm2JudgeDateIsOver30Days.
            mA2JudgeDateIsOver30DaysSwitch = new CasioSwitch
            {
                AutomationId = "ATSwitch_A2JudgeDateIsOver30Days",
                VerticalOptions = LayoutOptions.Center,
                IsToggled = mDigitalAttention.Algorithm2JudgeDateIsOver30Days
            };

            // Guarded write-back to Algorithm2JudgeDateIsOver30Days.
            mA2JudgeDateIsOver30DaysSwitch.Toggled += (object sender, ToggledEventArgs e) =>
            {
                if(mIsLoadingSettings)
                {
                    return;
                }
                mDigitalAttention.Algorithm2JudgeDateIsOver30Days = e.Value;
            };

            var algorithm2JudgeDateIsOver30DaysCell = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Style = SettingsStyle.SettingCellSingleStyle(),
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL),
                Children =
                    {
                        algorithm2JudgeDateIsOver30DaysLabel,
                        mA2JudgeDateIsOver30DaysSwitch
                    }
            };

            // Enable update data on connection switch
            var enableUpdateDataOnConnectionLabel = new CasioLabel{
                AutomationId = "ATLabel_EnableUpdateDataOnConnection",
                Style = SettingsStyle.SettingCellNameStyle(),
                Text = DordarioMenuDigitalAttentionSettingsPage.TEXT_ENABLE_UPDATE_DATA_ON_CONNECTION
            };

            // Initial state mirrors EnableUpdateData on the attention object.
            mEnableUpdateDataOnConnectionSwitch = new CasioSwitch(){ 
                AutomationId = "ATSwitch_EnableUpdateDataOnConnection",
                VerticalOptions = LayoutOptions.Center, 
                IsToggled = mDigitalAttention.EnableUpdateData
            };

            // Guarded write-back to EnableUpdateData.
            mEnableUpdateDataOnConnectionSwitch.Toggled += (object sender, ToggledEventArgs e) =>
            {
                if(mIsLoadingSettings)
                {
                    return;
                }
                mDigitalAttention.EnableUpdateData = e.Value;
            };

            var enableUpdateDataOnConnectionCell = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Style = SettingsStyle.SettingCellSingleStyle(),
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL),
                Children =
                    {
                        enableUpdateDataOnConnectionLabel,
                        mEnableUpdateDataOnConnectionSwitch
                    }
            };

   			// Replace Test data button
            var replaceTestDataButton = new CasioButton
            {
            	AutomationId = "ATButton_ReplaceTestData",
            	Text = TEXT_REPLACE_TEST_DATA,
				HorizontalTextAlignment = TextAlignment.Center, 
				VerticalTextAlignment = TextAlignment.Center,
				TextColor = theme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
				FontSize = 14, 
                HeightRequest = 50,
                Margin = new Thickness(RIGHTMARGIN, 0, RIGHTMARGIN, 0),
            };

            // Async so the alert can be awaited; the handler stays suspended until the user
            // dismisses it.
            replaceTestDataButton.Clicked += async (object sender, EventArgs args) =>
 			{
 				// ReplaceTestData is called synchronously on the event thread and its boolean
 				// result selects the alert message.
 				bool result = (mDigitalAttention.ReplaceTestData());
            	// A true result shows the localized done text and a false one the localized retry
            	// text, both with a localized OK button.
            	await DisplayAlert("ReplaceTestData", result ? Resx.AppResources.done : Resx.AppResources.retry, Resx.AppResources.ok);
			};

            // Forece UnderBatteryLevel5 Layout
            var forceUderBatteryLayout = new StackLayout
            {
                Style = SettingsStyle.SettingGroupStyle(theme), Children =
                    {
                         new CasioSeparator(),
                         forceUnderBatteryLevel5Cell,
                         new CasioSeparator()
                    }
            };

            // Algorithm(1) Layout
            var algorithm1Layout = new StackLayout
            {
                Style = SettingsStyle.SettingGroupStyle(theme), Children =
                    {
                        new CasioSeparator(),
                        algorithm1FlagIsA1Cell,
                        new CasioSeparator {Style = SettingsStyle.SettingLineSeparatorStyle()},
                        algorithm1JudgeDateIsOver30DaysCell,
                        new CasioSeparator()
                    }
            };

            // Algorithm(2) Layout
            var algorithm2Layout = new StackLayout
            {
                Style = SettingsStyle.SettingGroupStyle(theme), Children =
                    {
                        new CasioSeparator(),
                        algorithm2FlagIsA2Cell,
                        new CasioSeparator {Style = SettingsStyle.SettingLineSeparatorStyle()},
                        algorithm2JudgeDateIsOver30DaysCell,
                        new CasioSeparator()
                    }
            };

            // Enable update data on connection Layout
            var enableUpdateDataOnConnectionLayout = new StackLayout
            {
                Style = SettingsStyle.SettingGroupStyle(theme), Children =
                    {
                        new CasioSeparator(),
                        enableUpdateDataOnConnectionCell,
                        new CasioSeparator()
                    }
            };

            // Main Layout
            var layout = new StackLayout{ Spacing = 0, Children = {
                    new BoxView
                    {
                        // Spacer box styled as a group gap without a title, separating the top of
                        // the page from the battery group.
                        Style = SettingsStyle.SettingGroupNoTitleStyle()
                    }, 
                    forceUderBatteryLayout,
                    algorithm1Title,
                    algorithm1Layout,
                    algorithm2Title,
                    algorithm2Layout,
                    new BoxView
                    {
                        Style = SettingsStyle.SettingGroupNoTitleStyle()
                    }, 
                    enableUpdateDataOnConnectionLayout,
                    
                    new BoxView
                    {
                        HeightRequest = 35,
                    }, 
                    replaceTestDataButton
                    }};

            // Scrollable content
            this.Content = new ScrollView { Content = layout };
            // Must run after the switch fields are assigned above; calling it earlier on the first
            // appearance would dereference a null switch.
            LoadSettings();
        }

		/**
         * LoadSettings
		 */
        private void LoadSettings()
        {
            // Raised before the switch is set so any Toggled event fired by the assignment is
            // ignored by the guarded handlers.
            mIsLoadingSettings = true;
            // Only the battery switch is refreshed here; the other switches rely on the values
            // read when they were created.
            mForceUnderBatteryLevel5Switch.IsToggled = mDigitalAttention.UnderBatteryLevel5Force;
            // Cleared again so later toggles by the user are written back.
            mIsLoadingSettings = false;
        }
        

    	/**
		 * Verify that the layout was successful.
		 */
	    public override bool VerifyLayoutCompletion()
	    {
			// Uses the base class's stack-layout completion check.
			return base.VerifyStackLayoutCompletion();
		}
		
		/**
		 * Private members
		 */
		private bool mIsLoadingSettings = false;
		
		/// <summary>
		/// This and the switch fields below are null until OnAppearingStarted first runs, and are
		/// replaced with new switches on every appearance.
		/// </summary>
		private CasioSwitch mForceUnderBatteryLevel5Switch;
        
        private CasioSwitch mA1FlagIsA1Switch;
        private CasioSwitch mA1JudgeDateIsOver30DaysSwitch;
        private CasioSwitch mA2FlagIsA2Switch;
        private CasioSwitch mA2JudgeDateIsOver30DaysSwitch;

        private CasioSwitch mEnableUpdateDataOnConnectionSwitch;
   	}
}
