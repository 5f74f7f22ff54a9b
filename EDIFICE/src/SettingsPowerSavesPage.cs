/*
 * Binds the base switch page to the watch's power saving flag in the basic settings data.
 */
using CASIO_Lib;
using EDIFICE.Resx;

namespace EDIFICE
{
	/**
	 * パワーセービング設定ページ: power saving in the watch's basic settings.
	 */
	internal class SettingsPowerSavesPage : SettingsBasicDataSwitchPage
	{
		protected override string ScreenNameForAnalytics
		{
			get{ return ScreenNameResources.power_saving_settings; }
		}

		public SettingsPowerSavesPage()
			: base( AppResources.power_saving_settings, AppResources.if_you_keep_the_watch_in_a_dark_place, AppResources.power_saving, "ATSwitch_PowerSaving" )
		{
		}

		/// <summary>
		/// The switch's state is read from the EnabledPowerSaving flag of the given data.
		/// </summary>
		protected override bool GetSwitch( WatchSettingForBasicData aData )
		{
			return aData.EnabledPowerSaving;
		}

		/// <summary>
		/// The switch value is stored into that same flag of the given data object.
		/// </summary>
		protected override void SetSwitch( WatchSettingForBasicData aData, bool aValue )
		{
			aData.EnabledPowerSaving = aValue;
		}
	}
}
