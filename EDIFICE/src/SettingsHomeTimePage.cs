/*
 * Reads the watch's home city, lets the user change only its summer time setting, and writes that
 * back. OnAppearingStarted builds the views, OnAppearingFinished subscribes to the update event
 * and starts the read, and Watch_OnUpdatedResponse fills the view and starts a one-second clock.
 * mSelectDstSetting holds the watch's value and mChangeDstSetting the pending one, and
 * SendButtonIfNeed compares the two to show or hide the send button. The disappearing callbacks
 * stop the clock, detach the watch handlers and remove any overlay, then release the view and the
 * city.
 */
using System;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
	/**
	 * ホームタイムのサマータイム設定ページ.
	 * Reads the home city from the watch when the page appears, shows it in a HomeTimeCityView
	 * whose DST button steps through Auto, On and Off, and writes the chosen setting back with the
	 * send button.
	 */
	internal class SettingsHomeTimePage : GshockAppPage
	{
		// 時計の都市の読み書きの種別.
		private const WatchConstants.GattTarget SETTING_TYPE = WatchConstants.GattTarget.WT;

		// 選択した値(時計の値).
		private CityConstants.DstSetting mSelectDstSetting;
		// 変更した値.
		private CityConstants.DstSetting mChangeDstSetting;

		// 接続中の時計.
		private ConnectingWatch mWatch = null;
		// 表示中のホームタイム都市(時計の都市の複製、編集中).
		private City mCity = null;

		// ホームタイム都市ビュー.
		private HomeTimeCityView mCityView;
		// 送信ボタン.
		private CasioButton mSendWatchButton;
		// オーバレイ.
		private LoadingOverlay mLoadingOverlay = null;
		// 送信ボタンの表示/非表示.
		private bool mSettingButtonVisible = false;
		// 時計表示の更新中.
		private bool mClockRunning = false;

		protected override string ScreenNameForAnalytics
		{
			get{ return ScreenNameResources.summer_time_setting_for_home_time; }
		}

		/// <summary>
		/// Only the title is set here. The content is rebuilt on every appearance while connected.
		/// </summary>
		public SettingsHomeTimePage()
		{
			Title = AppResources.summer_time_setting_for_home_time;
		}

		/**
		 * 遷移開始時のコールバックです.
		 */
		protected override void OnAppearingStarted()
		{
			base.OnAppearingStarted();

			CasioTheme lTheme = App.Model.AppTheme();

			// Without a connection no content is built; OnAppearingFinished sends the user home.
			if( App.Model.IsConnected ){
				// This reference is kept after a disconnect, and OnAppearingFinished uses it to
				// tell a page that never connected from one whose connection dropped.
				mWatch = BLEManager.Instance.ConnectingWatch;
			} else {
				return;
			}

			double lWidth = App.Model.Navigation.ContentsArea.Width;

			// ホームタイム都市ビュー(時計から読むまで非表示).
			mCityView = new HomeTimeCityView( lWidth, false ) {
				IsVisible = false
			};
			// This handler is detached in OnDisappearingFinished.
			mCityView.DSTButtonClicked += CityView_DSTButtonClicked;

			// 送信ボタン.
			mSendWatchButton = new CasioButton {
				AutomationId	= "ATButton_Send",
				Style	= SettingsStyle.SettingButtonStyle(),
				Text	= AppResources.send_setting_to_watch,
				FontSize	= 14,
				Source	= ImageOfSendWatch( lTheme, mWatch.WatchModel ),
				TextColor			= lTheme.GetTextColor( AppTheme.COLOR_SEND_WATCH ),
				BackgroundColor		= lTheme.GetBackgroundColor( AppTheme.COLOR_SEND_WATCH ),
				// Shown by SendButtonIfNeed while the value differs from the watch's.
				IsVisible			= false
			};
			AbsoluteLayout.SetLayoutFlags( mSendWatchButton, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional );
			// Proportional x 0 and y 1 with proportional width 1 place the button along the bottom
			// edge across the whole width.
			AbsoluteLayout.SetLayoutBounds( mSendWatchButton, new Rectangle( 0, 1, 1, AbsoluteLayout.AutoSize ) );
			mSendWatchButton.Clicked += SendWatchButton_Clicked;

			var layout = new AbsoluteLayout();
			layout.Children.Add( new StackLayout {
				WidthRequest	= lWidth,
				Orientation		= StackOrientation.Vertical,
				Spacing			= 0,
				Children		= {
					new CasioLabel() {
						AutomationId	= "ATLabel_HomeTime",
						Style	= SettingsStyle.SettingGroupTitleStyle(),
						TextColor	= lTheme.GetTextColor( AppTheme.COLOR_GROUP_TITLE ),
						Text	= AppResources.home_time
					},
					mCityView
				}
			});
			// The button is added after the stack, so it is drawn over the list.
			layout.Children.Add( mSendWatchButton );

			Content = layout;
		}

		/**
		 * 遷移完了時のコールバックです.
		 */
		protected override void OnAppearingFinished()
		{
			base.OnAppearingFinished();

			if( !App.Model.IsConnected ){
				// The page goes home only if it never took a watch. If the connection dropped
				// after a watch was taken, it stays and issues no read.
				if( mWatch == null ){
					// ホームページに戻る.
					App.Model.BackToHomePage( null, null, false );
				}
				return;
			}
			// オーバーレイを表示.
			mLoadingOverlay = new LoadingOverlay();
			// The overlay is removed by the read handler, or by OnDisappearingStarted if the page
			// leaves first.
			Navigation.ShowOverlay( mLoadingOverlay );

			// The WT target holds both the home and the world city.
			mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;
			// The handler is attached before the read because the result arrives only through
			// OnUpdatedResponse.
			mWatch.ReadWTCity();
		}

		/**
		 * 時計から受信イベント発生.
		 */
		private async void Watch_OnUpdatedResponse( object sender, UpdatedResponseEventArgs e )
		{
			if( e.Target != SETTING_TYPE ){
				// Responses for other targets leave the handler attached until the WT response
				// comes.
				return;
			}
			mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;

			if( e.Result == WatchConstants.GattResult.Success ){
				// A copy is edited, so the watch's city keeps its setting until the write succeeds.
				mCity = mWatch.HTCity.Clone;
				mSelectDstSetting = mCity.DstSetting;
				// Both values start equal, so the send button stays hidden until the user presses
				// the DST button.
				mChangeDstSetting = mCity.DstSetting;
				mCityView.City = mCity;
				mCityView.IsVisible = true;
				mSettingButtonVisible = false;
				StartClock();
			}
			// オーバレイを除去.
			if( mLoadingOverlay != null ){
				Navigation.HideOverlay( mLoadingOverlay );
				mLoadingOverlay = null;
			}

			// アラートを表示(失敗時).
			var ret = await DisplayReadResponseAlert( e.Result );
			if( ret == false ){
				App.Model.BackToHomePage();
			}
		}

		/**
		 * 時計表示を1秒ごとに更新する(ページ表示中).
		 */
		private void StartClock()
		{
			// The first update runs at once rather than after one second. A second call while the
			// timer runs only refreshes the display.
			mCityView.Update( mCity.CityTimeInfo.DateTime );
			if( mClockRunning ){
				return;
			}
			mClockRunning = true;
			// The timer repeats while the callback returns true. Clearing mClockRunning or mCity
			// ends it at the next tick, up to a second later.
			Device.StartTimer( TimeSpan.FromSeconds( 1 ), () => {
				if( !mClockRunning || mCity == null ){
					mClockRunning = false;
					return false;
				}
				mCityView.Update( mCity.CityTimeInfo.DateTime );
				return true;
			});
		}

		/**
		 * サマータイムボタン押下: 自動 → ON → OFF → 自動 の順に切り替える.
		 */
		private void CityView_DSTButtonClicked( object sender, EventArgs e )
		{
			// mCity is null until a read succeeds, so presses before then do nothing.
			if( mCity == null ){
				return;
			}
			switch( mChangeDstSetting ){
			case CityConstants.DstSetting.Auto:
				mChangeDstSetting = CityConstants.DstSetting.On;
				break;
			case CityConstants.DstSetting.On:
				mChangeDstSetting = CityConstants.DstSetting.Off;
				break;
			// Off and any other value wrap back to Auto.
			default:
				mChangeDstSetting = CityConstants.DstSetting.Auto;
				break;
			}
			// Only the copy changes, so the view shows the pending setting while the watch's city
			// is untouched.
			mCity.DstSetting = mChangeDstSetting;
			mCityView.Update( mCity.CityTimeInfo.DateTime );
			// For example, with the watch on Auto, one press gives On and shows the button, and
			// two more presses return to Auto and hide it.
			SendButtonIfNeed();
		}

		/**
		 * 送信ボタン押下.
		 */
		private void SendWatchButton_Clicked( object sender, EventArgs e )
		{
			if( mCity == null ){
				return;
			}
			mLoadingOverlay = new LoadingOverlay();
			Navigation.ShowOverlay( mLoadingOverlay );

			mWatch.OnWriteResponse += Watch_OnWriteResponse;
			// Only the city number and the pending DST setting are sent. The reply comes through
			// OnWriteResponse.
			mWatch.WriteHTCity( mCity.CityNo, mChangeDstSetting );
		}

		/**
		 * 時計への書き込み完了.
		 */
		private void Watch_OnWriteResponse( object sender, WriteResponseEventArgs e )
		{
			if( e.Target != SETTING_TYPE ){
				return;
			}
			mWatch.OnWriteResponse -= Watch_OnWriteResponse;

			bool available = ( e.Result == WatchConstants.GattResult.Success );
			if( available ){
				// On failure the watch value is not advanced, so the send button stays visible for
				// a retry.
				mSelectDstSetting = mChangeDstSetting;
			}
			SendButtonIfNeed();

			if( mLoadingOverlay != null ){
				// The inner null check covers an overlay already removed by OnDisappearingStarted
				// before the hide request runs.
				mLoadingOverlay.RequestHide( async () => {
					if( mLoadingOverlay != null ){
						Navigation.HideOverlay( mLoadingOverlay );
						mLoadingOverlay = null;
					}
					await DisplayWriteResponseAlert( e.Result );
				}, available );
			}
		}

		/**
		 * 遷移を閉じる時のコールバックです.
		 */
		protected override void OnDisappearingStarted()
		{
			// The running timer stops at its next tick.
			mClockRunning = false;
			if( mWatch != null ){
				mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
				mWatch.OnWriteResponse -= Watch_OnWriteResponse;
			}
			if( mLoadingOverlay != null ){
				Navigation.HideOverlay( mLoadingOverlay );
				mLoadingOverlay = null;
			}

			base.OnDisappearingStarted();
		}

		/**
		 * 遷移完了閉じきった時のコールバックです.
		 */
		protected override void OnDisappearingFinished()
		{
			base.OnDisappearingFinished();

			if( mCityView != null ){
				mCityView.DSTButtonClicked -= CityView_DSTButtonClicked;
				mCityView = null;
			}
			// Clearing the city also stops a timer that is still running.
			mCity = null;
			// Dropping the content lets the next OnAppearingStarted build fresh views.
			Content = null;
		}

		//====================================================================
		// 変更チェック処理: 時計の値と違う間だけ送信ボタンを表示する.
		//========================
		private void SendButtonIfNeed()
		{
			if( mSelectDstSetting != mChangeDstSetting ){
				if( !mSettingButtonVisible ){
					ShowSettingButtonAnimation( mSendWatchButton );
					mSettingButtonVisible = true;
				}
			} else {
				if( mSettingButtonVisible ){
					HideSettingButtonAnimation( mSendWatchButton );
					mSettingButtonVisible = false;
				}
			}
		}
	}
}
