/*
 * Lets the user push the phone's time to the connected watch on demand. OnAppearingStarted builds
 * the content only while connected and subscribes to the time-state event. A confirmed click shows
 * an overlay, sets mIsAdjusting and asks BLEManager to adjust. The event handler ignores start
 * notices and ends this page did not ask for, then clears the flag, hides the overlay and reports
 * the result. Leaving the page unsubscribes and clears the overlay first, and the button handler
 * and content afterwards.
 */
using System;
using CASIO_Lib;
using CASIO_Lib.Native;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
	/**
	 * 時刻合わせページ.
	 * Adjusts the connected watch's time to the phone now (BLEManager.ForcedTimeAdjust); the
	 * library reports the start and the end of the write through OnCurrentTimeStateUpdated.
	 */
	internal class SettingsSynchroTimePage : GshockAppPage
	{
		// 接続中の時計.
		private ConnectingWatch mWatch = null;
		// 時刻合わせボタン.
		private CasioButton mSyncButton;
		// オーバレイ.
		private LoadingOverlay mLoadingOverlay = null;
		// このページが要求した時刻合わせの完了待ち.
		private bool mIsAdjusting = false;

		protected override string ScreenNameForAnalytics
		{
			get{ return ScreenNameResources.time_adjustment; }
		}

		public SettingsSynchroTimePage()
		{
			Title = AppResources.time_adjustment;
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
				// mWatch stays null when there is no connection, which is what OnAppearingFinished
				// tests.
				mWatch = BLEManager.Instance.ConnectingWatch;
			} else {
				return;
			}

			// 説明ラベル.
			var lLabel = new CasioLabel() {
				AutomationId	= "ATLabel_Description",
				LineSpacingExtra	= 3,
				Style	= SettingsStyle.DescriptionTextStyle(),
				Text	= AppResources.when_connected_the_time_of_the_watch_is_corrected_automatically,
				Margin	= new Thickness( 15, 45, 15, 30 ),
			};

			// 時刻合わせボタン.
			mSyncButton = new CasioButton {
				AutomationId	= "ATButton_SyncNow",
				Style	= SettingsStyle.SettingButtonStyle(),
				Text	= AppResources.sync_now,
				FontSize	= 14,
				Source	= ImageOfSendWatch( lTheme, mWatch.WatchModel ),
				TextColor			= lTheme.GetTextColor( AppTheme.COLOR_SEND_WATCH ),
				BackgroundColor		= lTheme.GetBackgroundColor( AppTheme.COLOR_SEND_WATCH )
			};
			mSyncButton.Clicked += SyncButton_Clicked;

			// Added on every appearance and removed in OnDisappearingStarted. The two must stay
			// paired, or one notice runs the handler more than once.
			BLEManager.Instance.OnCurrentTimeStateUpdated += OnCurrentTimeStateUpdated;

			Content = new StackLayout {
				Orientation		= StackOrientation.Vertical,
				Spacing			= 0,
				Children		= {
					lLabel,
					mSyncButton
				}
			};
		}

		/**
		 * 遷移完了時のコールバックです.
		 */
		protected override void OnAppearingFinished()
		{
			base.OnAppearingFinished();

			if( mWatch == null ){
				// ホームページに戻る.
				App.Model.BackToHomePage( null, null, false );
			}
		}

		/**
		 * 時刻合わせボタン押下.
		 */
		private async void SyncButton_Clicked( object sender, EventArgs e )
		{
			// The flag blocks a second request while one is pending. The connection is checked
			// again because it can drop after the page was built.
			if( mIsAdjusting || !App.Model.IsConnected ){
				return;
			}
			bool lOk = await ShowAlert( null, AppResources.do_you_want_to_synchronize_the_time, AppResources.ok, AppResources.cancel );
			if( !lOk ){
				return;
			}

			// Shown before the request, so it already covers the page when the end notice comes.
			// It is removed either by that notice or by leaving the page.
			mLoadingOverlay = new LoadingOverlay();
			Navigation.ShowOverlay( mLoadingOverlay );

			mIsAdjusting = true;
			BLEManager.Instance.ForcedTimeAdjust( mWatch.Identifier );
		}

		/**
		 * 時計への時刻書き込みの開始/終了.
		 */
		private async void OnCurrentTimeStateUpdated( object sender, OnCurrentTimeStateUpdatedEventArgs e )
		{
			// Only an end notice that answers a request from this page is handled.
			if( !mIsAdjusting || e.Start ){
				return;
			}
			// Cleared before the alert is awaited, so the button works again as soon as the result
			// is known.
			mIsAdjusting = false;

			if( mLoadingOverlay != null ){
				Navigation.HideOverlay( mLoadingOverlay );
				mLoadingOverlay = null;
			}

			if( e.Result == CurrentTimeStateUpdatedResult.Success ){
				await ShowAlert( null, AppResources.the_watch_time_has_been_adjusted, AppResources.ok );
			} else {
				await ShowAlert( null, AppResources.unable_to_complete_setting, AppResources.ok );
			}
		}

		/**
		 * 遷移を閉じる時のコールバックです.
		 */
		protected override void OnDisappearingStarted()
		{
			BLEManager.Instance.OnCurrentTimeStateUpdated -= OnCurrentTimeStateUpdated;
			// Without the subscription no end notice can clear the flag, so it is reset here.
			mIsAdjusting = false;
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

			// The button exists only if the page was built while connected.
			if( mSyncButton != null ){
				mSyncButton.Clicked -= SyncButton_Clicked;
				mSyncButton = null;
			}
			Content = null;
		}
	}
}
