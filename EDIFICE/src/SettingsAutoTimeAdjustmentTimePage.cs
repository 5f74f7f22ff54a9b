using System.Collections.Generic;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
	/**
	 * 自動時刻合わせ機能の動作確認ページ.
	 * Shows the result of the operating check for the connected, else the last connected, watch
	 * (from the time adjustment history the library keeps per registered watch), and the switch
	 * for the weekly notification that AppModel.ShowTimeAdjustmentDialog shows.
	 */
	internal class SettingsAutoTimeAdjustmentTimePage : GshockAppPage
	{
		// 週1回通知スイッチ.
		private CasioSwitch mSwitch;

		protected override string ScreenNameForAnalytics
		{
			get{ return ScreenNameResources.operating_check_of_auto_time_adjustment_function; }
		}

		public SettingsAutoTimeAdjustmentTimePage()
		{
			Title = AppResources.operating_check_of_auto_time_adjustment_function;
		}

		/**
		 * 遷移開始時のコールバックです.
		 */
		protected override void OnAppearingStarted()
		{
			base.OnAppearingStarted();

			CasioTheme lTheme = App.Model.AppTheme();

			// 説明ラベル.
			var lLabel = new CasioLabel() {
				AutomationId	= "ATLabel_Description",
				LineSpacingExtra	= 3,
				Style	= SettingsStyle.DescriptionTextStyle(),
				Text	= AppResources.the_watch_checks_if_the_auto_time_adjustment_function_is_working_normally_and_notifies_you_accordingly,
				Margin	= new Thickness( 15, 45, 15, 30 ),
			};

			// 週1回通知スイッチ.
			// AppModel shows the weekly dialog only while TimeAdjustmentIsOn is false, so the
			// switch shows the flag inverted.
			mSwitch = new CasioSwitch() {
				AutomationId		= "ATSwitch_NotifyOnceAWeek",
				VerticalOptions		= LayoutOptions.Center,
				Margin				= new Thickness( 5, 0, 15, 0 ),
				TrackOnColor		= lTheme.GetBackgroundColor( CasioSwitch.ThemeKeyTrackOnKey ),
				TrackOffColor		= lTheme.GetBackgroundColor( CasioSwitch.ThemeKeyTrackOffKey ),
				IsToggled			= !AppSettings.Instance.TimeAdjustmentIsOn
			};
			mSwitch.Toggled += ( s, e ) => {
				AppSettings.Instance.TimeAdjustmentIsOn = !e.Value;
			};

			var lSwitchLayout = new StackLayout() {
				HeightRequest		= 45,
				Orientation			= StackOrientation.Horizontal,
				VerticalOptions		= LayoutOptions.Center,
				BackgroundColor		= lTheme.GetBackgroundColor( AppTheme.COLOR_CELL ),
				Children			= {
					new CasioLabel() {
						AutomationId		= "ATLabel_Switch",
						HorizontalOptions	= LayoutOptions.FillAndExpand,
						VerticalOptions		= LayoutOptions.Center,
						Margin				= new Thickness( 15, 0, 5, 0 ),
						Text				= AppResources.notify_once_a_week,
						FontSize			= 13
					},
					mSwitch
				}
			};

			// 動作確認の結果.
			var lResultTitle = new CasioLabel() {
				AutomationId	= "ATLabel_ResultTitle",
				Style	= SettingsStyle.SettingGroupTitleStyle(),
				TextColor	= lTheme.GetTextColor( AppTheme.COLOR_GROUP_TITLE ),
				Text	= AppResources.result_of_auto_time_adjustment_operating_check
			};
			var lResult = new CasioLabel() {
				AutomationId	= "ATLabel_Result",
				LineSpacingExtra	= 3,
				Style	= SettingsStyle.DescriptionTextStyle(),
				Text	= GetResultText(),
				Margin	= new Thickness( 15, 15, 15, 30 ),
			};

			Content = new ScrollView() {
				Content = new StackLayout {
					Orientation		= StackOrientation.Vertical,
					Spacing			= 0,
					Children		= {
						lLabel,
						new CasioSeparator(),
						lSwitchLayout,
						new CasioSeparator(),
						lResultTitle,
						lResult
					}
				}
			};
		}

		/**
		 * 動作確認の結果の文言.
		 * Without a watch, or before the watch has any adjustment history, the result says what
		 * to do when auto time adjustment is not possible.
		 */
		private static string GetResultText()
		{
			var lBLEManager = BLEManager.Instance;
			IWatch lWatch = lBLEManager.ConnectingWatch;
			if( lWatch == null ){
				lWatch = lBLEManager.LastConnectedWatch;
			}
			var lWatches = new List<RegisteredWatch>();
			if( lWatch != null ){
				lWatches = lBLEManager.RegisteredWatches.FindAll( w => w.Identifier == lWatch.Identifier );
			}
			if( lWatches.Count == 0 || TimeUtil.IsAllRegisteredWatchNoHistories( lWatches ) ){
				return AppResources.if_auto_time_adjustment_is_not_possible;
			}
			if( TimeUtil.IsTimeAdjustmentNormal( System.DateTime.Now, lWatches ) ){
				return AppResources.auto_time_adjustment_is_working_normally;
			}
			return AppResources.more_than_3_days_have_passed_since_the_last_successful_adjustment;
		}

		/**
		 * 遷移完了閉じきった時のコールバックです.
		 */
		protected override void OnDisappearingFinished()
		{
			base.OnDisappearingFinished();

			mSwitch = null;
			Content = null;
		}
	}
}
