/*
 * Binds the base switch page to the watch's operation sound flag in the basic settings data.
 */
using CASIO_Lib;
using EDIFICE.Resx;

namespace EDIFICE
{
	/**
	 * 操作音設定ページ: the button tone in the watch's basic settings.
	 */
	internal class SettingsOperationSoundPage : SettingsBasicDataSwitchPage
	{
		protected override string ScreenNameForAnalytics
		{
			get{ return ScreenNameResources.set_the_operation_sound; }
		}

		public SettingsOperationSoundPage()
			: base( AppResources.set_the_operation_sound, AppResources.set_the_watch_operation_sound, AppResources.button_operation_tone, "ATSwitch_OperationSound" )
		{
		}

		/// <summary>
		/// The switch's state is read from the EnabledOperationSound flag of the given data.
		/// </summary>
		protected override bool GetSwitch( WatchSettingForBasicData aData )
		{
			return aData.EnabledOperationSound;
		}

		/// <summary>
		/// The switch value is stored into that same flag of the given data object.
		/// </summary>
		protected override void SetSwitch( WatchSettingForBasicData aData, bool aValue )
		{
			aData.EnabledOperationSound = aValue;
		}
	}
}
