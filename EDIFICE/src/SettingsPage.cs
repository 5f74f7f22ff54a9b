using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
	/// <summary>
	/// 設定ページ(ナビゲーションバーの設定ボタンから開く).
	/// Rows: the settings of the connected, else the last connected, watch (only when there is
	/// one).
	/// </summary>
	internal class SettingsPage : GshockAppPage
	{
		protected override string ScreenNameForAnalytics
		{
			get{ return ScreenNameResources.settings; }
		}

		public SettingsPage()
		{
			Title = AppResources.settings;
		}

		/**
		 * 遷移開始時のコールバックです.
		 * The rows are rebuilt on every appearance, since the connected watch may have changed.
		 */
		protected override void OnAppearingStarted()
		{
			base.OnAppearingStarted();

			CasioTheme lTheme = App.Model.AppTheme();

			var lGroup = new StackLayout() {
				Style		= SettingsStyle.SettingGroupStyle( lTheme ),
				Children	= {
					new CasioSeparator()
				}
			};

			// 時計の設定(接続中、なければ最後に接続した時計).
			IWatch lWatch = App.Model.IsConnected ? (IWatch)BLEManager.Instance.ConnectingWatch : BLEManager.Instance.LastConnectedWatch;
			if( lWatch != null ){
				var lWatchLine = SettingsConnectedWatchPage.CreateLineButton( AppResources.connected_watch, "ConnectedWatch" );
				lWatchLine.Clicked += ( s, e ) => {
					App.Model.GotoSettingByClick();
				};
				lGroup.Children.Add( lWatchLine );
				lGroup.Children.Add( new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() } );
			}

			lGroup.Children.Add( new CasioSeparator() );

			Content = new ScrollView() {
				Content = new StackLayout() {
					Spacing		= 0,
					Children	= {
						new BoxView() {
							Style = SettingsStyle.SettingGroupNoTitleStyle(),
						},
						lGroup
					}
				}
			};
		}

		/**
		 * 遷移完了閉じきった時のコールバックです.
		 */
		protected override void OnDisappearingFinished()
		{
			base.OnDisappearingFinished();

			Content = null;
		}
	}
}
