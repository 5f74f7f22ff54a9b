/*
 * Builds the connected-watch settings page for the QXMD1 model by overriding the base page's two
 * group builders and its button-state hook. The app group's three rows (unit, phone finder, auto
 * time adjustment check) are locals. The watch group's eight rows are stored in fields so that
 * ChangeButtonState can enable or disable them as the connection changes. Each row pushes a newly
 * constructed settings page on every click. ChangeButtonState dereferences those fields, so it
 * must only run after CreateWatchGroupLayout has assigned them.
 */
using System;
using System.IO;

using Xamarin.Forms;
using CASIO_UI_Kit;
using CASIO_Lib;
using CasioEventLogger;

namespace EDIFICE
{
	/// <summary>
	/// QXMD1 専用
	/// </summary>
	internal class SettingsConnectedWatchPageQXMD1 : SettingsConnectedWatchPage
	{
		/// <summary>
		/// Model handed to AdjustHandsetPage.Create so that the home-position page it returns
		/// matches QXMD1.
		/// </summary>
		private const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXMD1;

		/// <summary>
		/// Watch-group rows are kept as fields because ChangeButtonState toggles all eight of them.
		/// </summary>
		private CasioSettingLineButton lineWatchShowSettings;
		private CasioSettingLineButton lineOperationSound;
		private CasioSettingLineButton lineConnectTime;
		private CasioSettingLineButton lineSynchroTime;
		private CasioSettingLineButton lineLight;
		private CasioSettingLineButton linePowerSave;
		private CasioSettingLineButton lineAdjustHandset;
		private CasioSettingLineButton lineSummerTime;

		public SettingsConnectedWatchPageQXMD1(IWatch watch) : base(watch)
		{
		}

		/// <summary>
		/// These rows live only in locals, so ChangeButtonState never disables them and they stay
		/// usable while the watch is disconnected.
		/// </summary>
		protected override StackLayout CreateAPPGroupLayout(ICasioTheme aTheme, IWatch aWatch)
		{
			var titleLabel = new CasioLabel()
			{
				AutomationId = "ATLabel_Apprication",
				Style = SettingsStyle.SettingGroupTitleStyle(),
				TextColor  = aTheme.GetTextColor(AppTheme.COLOR_GROUP_TITLE),
				Text = EDIFICE.Resx.AppResources.app
			};

            //unit setting
            var unitSetting = CreateLineButton(EDIFICE.Resx.AppResources.unit_setting, "Unit");
			// A new page is constructed on each click, so every visit starts from a fresh
			// instance.
			unitSetting.Clicked += (s, a) => {
				var nextPage = new SettingsDistanceUnitPage();
				Navigation.Push(nextPage);
			};

			CasioSettingLineButton lineFindMeSetting;
			lineFindMeSetting = CreateLineButton(EDIFICE.Resx.AppResources.phone_finder_settings, "FindMe");
			lineFindMeSetting.Clicked += (s, a) => {
				var nextPage = new SettingsPhoneFinderPage();
				Navigation.Push(nextPage);
			};

			var lineAutomaticTimeAdjustment = CreateLineButton(EDIFICE.Resx.AppResources.operating_check_of_auto_time_adjustment_function, "AutomaticTimeAdjustment");
			lineAutomaticTimeAdjustment.Clicked += (sender, e) =>
			{
				var nextPage = new SettingsAutoTimeAdjustmentTimePage();
				Navigation.Push(nextPage);
			};

			// Plain separators frame the group at top and bottom; styled line separators go only
			// between rows.
			var settingLayout = new StackLayout()
			{
				Style = SettingsStyle.SettingGroupStyle(aTheme),
				Children =
				{
					new CasioSeparator(),
					unitSetting,
					new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() },
					lineFindMeSetting,
					new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() },
					lineAutomaticTimeAdjustment,
					new CasioSeparator()
				}
			};

			// Title and group are stacked with zero spacing so the title sits directly on top of
			// the group box.
			var layout = new StackLayout()
			{
				Spacing = 0.0,
				Children =
				{
					titleLabel,
					settingLayout
				}
			};
			return layout;
		}

		protected override StackLayout CreateWatchGroupLayout(ICasioTheme aTheme, IWatch aWatch)
		{
			var titleLabel = new CasioLabel()
			{
				AutomationId = "ATLabel_Watch",
				Style = SettingsStyle.SettingGroupTitleStyle(),
				TextColor = aTheme.GetTextColor(AppTheme.COLOR_GROUP_TITLE),
				Text = EDIFICE.Resx.AppResources.watch
			};

			// Assigns all eight watch-row fields that ChangeButtonState later reads; the order of
			// Children below is the on-screen order of these rows.
			this.lineWatchShowSettings = CreateLineButton(EDIFICE.Resx.AppResources.watch_display_settings, "WatchShowSettings");
			this.lineWatchShowSettings.Clicked += (sender, e) => {
				SettingsDisplayWatchPageQXMD1 nextPage = new SettingsDisplayWatchPageQXMD1();
				Navigation.Push(nextPage);
			};

			this.lineOperationSound = CreateLineButton(EDIFICE.Resx.AppResources.set_the_operation_sound, "OperationSound");
			this.lineOperationSound.Clicked += (sender, e) =>
			{
				SettingsOperationSoundPage nextPage = new SettingsOperationSoundPage();
				Navigation.Push(nextPage);
			};

			this.lineConnectTime = CreateLineButton(EDIFICE.Resx.AppResources.set_the_time_for_connecting, "ConnectTime");
			this.lineConnectTime.Clicked += (sender, e) =>
			{
				SettingsConnectTimePage nextPage = new SettingsConnectTimePage();
				Navigation.Push(nextPage);
			};

			this.lineSynchroTime = CreateLineButton(EDIFICE.Resx.AppResources.time_adjustment, "SynchroTime");
			this.lineSynchroTime.Clicked += (sender, e) =>
			{
				SettingsSynchroTimePage nextPage = new SettingsSynchroTimePage();
				Navigation.Push(nextPage);
			};

			this.lineLight = CreateLineButton(EDIFICE.Resx.AppResources.light_settings, "Light");
			this.lineLight.Clicked += (sender, e) =>
			{
				SettingsLightPage nextPage = new SettingsLightPage();
				Navigation.Push(nextPage);
			};

			this.linePowerSave = CreateLineButton(EDIFICE.Resx.AppResources.power_saving_settings, "PowerSave");
			this.linePowerSave.Clicked += (sender, e) =>
			{
				var nextPage = new SettingsPowerSavesPage();
				Navigation.Push(nextPage);
			};

			this.lineAdjustHandset = CreateLineButton(EDIFICE.Resx.AppResources.adjusting_the_home_positions, "AdjustHandset");
			this.lineAdjustHandset.Clicked += (sender, e) => {
				// Unlike the other rows, this page comes from a factory keyed by WATCH_MODEL
				// instead of a constructor.
				var nextPage = AdjustHandsetPage.Create(WATCH_MODEL);
				Navigation.Push(nextPage);
			};

			this.lineSummerTime = CreateLineButton(EDIFICE.Resx.AppResources.summer_time_setting_for_home_time, "SummerTime");
			this.lineSummerTime.Clicked += (sender, e) => {
				SettingsHomeTimePage nextPage = new SettingsHomeTimePage();
				Navigation.Push(nextPage);
			};

			var settingLayout = new StackLayout
			{
				Style = SettingsStyle.SettingGroupStyle(aTheme),
				Children =
				{
					new CasioSeparator(),
					this.lineWatchShowSettings,
					new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() },
					this.lineOperationSound,
					new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() },
					this.lineConnectTime,
					new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() },
					this.lineSynchroTime,
					new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() },
					this.lineLight,
					new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() },
					this.linePowerSave,
					new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() },
					this.lineAdjustHandset,
					new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() },
					this.lineSummerTime,
					new CasioSeparator()
				}
			};

			var layout = new StackLayout()
			{
				Spacing = 0.0,
				Children =
				{
					titleLabel,
					settingLayout
				}
			};
			return layout;
		}

		/// <summary>
		/// Change Button Connection Status(ﾎﾞﾀﾝの有効、無効を変更する) 
		/// </summary>
		/// <param name="aConnectionStatus">Watch aConnectionStatus(接続状態)</param>
		/// <param name="aWatch">watch instance(Watchインスタンス)</param>
		protected override void ChangeButtonState(bool aConnectionStatus, IWatch aWatch)
		{
			// On disconnect every watch row is disabled and the method returns early, so the
			// summer-time check below runs only while connected.
			if(!aConnectionStatus)
			{
				//未接続なので、各ﾎﾞﾀﾝを無効化する
				this.lineWatchShowSettings.IsEnabled = false;
				this.lineOperationSound.IsEnabled = false;
				this.lineConnectTime.IsEnabled = false;
				this.lineSynchroTime.IsEnabled = false;
				this.lineLight.IsEnabled = false;
				this.linePowerSave.IsEnabled = false;
				this.lineAdjustHandset.IsEnabled = false;
				this.lineSummerTime.IsEnabled = false;
				return;
			}
			//接続しているので,各ﾎﾞﾀﾝを有効化する
			this.lineWatchShowSettings.IsEnabled = true;
			this.lineOperationSound.IsEnabled = true;
			this.lineConnectTime.IsEnabled = true;
			this.lineSynchroTime.IsEnabled = true;
			this.lineLight.IsEnabled = true;
			this.linePowerSave.IsEnabled = true;
			this.lineAdjustHandset.IsEnabled = true;
			this.lineSummerTime.IsEnabled = true;

			//Summer Time
			if (aWatch != null)
			{
				ConnectingWatch connectedWatch = aWatch as ConnectingWatch;
				if (connectedWatch != null)
				{
					// HTCity and its DstPeriod are read without null checks, so a ConnectingWatch
					// must already have a home city with a DST period here. The row is disabled
					// only for AlwaysDst and enabled for every other period type.
					if (connectedWatch.HTCity.DstPeriod.Type == CityConstants.DstPeriodType.AlwaysDst)
					{
						this.lineSummerTime.IsEnabled = false;
					}
                    else
                    {
						this.lineSummerTime.IsEnabled = true;
					}
				}
			}
            else
            {
				this.lineSummerTime.IsEnabled = false;
			}
		}
	}
}
