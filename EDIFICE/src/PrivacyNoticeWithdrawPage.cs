/*
 * Lets the user withdraw consent to the privacy notice. When the page appears it builds a
 * description and a single button. A tap asks for confirmation, shows an overlay and clears the
 * shared privacy setting. App.Model.WritePrivacySetting then stores it and calls back
 * WritePrivacySetting_Finished. On failure that callback only alerts, so the user can try again.
 * On success it also clears the local agreement flags and restarts navigation from a splash page.
 */
using System;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
	/// <summary>
	/// プライバシーノーティスへの同意を撤回するページ.
	/// While the withdrawal is written, IsBusy (Page.IsBusy) is true; AppModel then leaves the
	/// page in place when the watch disconnects. After a withdrawal the app starts over from a
	/// new SplashPage, which asks for the agreement again.
	/// </summary>
	internal class PrivacyNoticeWithdrawPage : GshockAppPage
	{
		// 撤回ボタン.
		private CasioButton mWithdrawButton;
		// オーバレイ.
		private LoadingOverlay mLoadingOverlay = null;

		protected override string ScreenNameForAnalytics
		{
			get{ return ScreenNameResources.withdrawal_of_agreement_contents_service_suspension; }
		}

		public PrivacyNoticeWithdrawPage()
		{
			Title = AppResources.withdrawal_of_agreement_contents_service_suspension;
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
				Text	= AppResources.stop_using_this_app_and_delete_data_and_information_stored_on_the_server,
				Margin	= new Thickness( 15, 45, 15, 30 ),
			};

			// 撤回ボタン.
			mWithdrawButton = new CasioButton {
				AutomationId	= "ATButton_Withdraw",
				Style	= SettingsStyle.SettingButtonStyle(),
				Text	= AppResources.agree_and_execute,
				FontSize	= 14,
				TextColor			= lTheme.GetTextColor( AppTheme.COLOR_SEND_WATCH ),
				BackgroundColor		= lTheme.GetBackgroundColor( AppTheme.COLOR_SEND_WATCH )
			};
			mWithdrawButton.Clicked += WithdrawButton_Clicked;

			Content = new StackLayout {
				Orientation		= StackOrientation.Vertical,
				Spacing			= 0,
				Children		= {
					lLabel,
					mWithdrawButton
				}
			};
		}

		/**
		 * 撤回ボタン押下.
		 */
		private async void WithdrawButton_Clicked( object sender, EventArgs e )
		{
			// A second tap while a write is pending is ignored, because IsBusy stays true until
			// WritePrivacySetting_Finished runs.
			if( IsBusy ){
				return;
			}
			bool lOk = await ShowAlert( null, AppResources.are_you_sure, AppResources.ok, AppResources.cancel );
			if( !lOk ){
				return;
			}

			// Busy is set only after the user confirms, so cancelling the alert leaves the page
			// idle.
			IsBusy = true;
			mLoadingOverlay = new LoadingOverlay();
			Navigation.ShowOverlay( mLoadingOverlay );

			// The shared setting object is edited and written back, as the agreement page does.
			var lPrivacy = AppModel.PrivacySetting;
			// Every consent field is cleared, the mandatory one included, so the stored setting
			// reads as not yet answered.
			lPrivacy.IsAnswered = false;
			lPrivacy.Mandatory = false;
			lPrivacy.OptionGoogleAnalytics = false;
			lPrivacy.OptionAdobeAnalytics = false;
			App.Model.WritePrivacySetting( lPrivacy, WritePrivacySetting_Finished );
		}

		/**
		 * 撤回の書き込み完了.
		 */
		private async void WritePrivacySetting_Finished( bool aSuccess )
		{
			// The null check keeps HideOverlay from being called when no overlay was shown.
			if( mLoadingOverlay != null ){
				Navigation.HideOverlay( mLoadingOverlay );
				mLoadingOverlay = null;
			}
			IsBusy = false;

			// A failed write resets none of the local flags and keeps the page, so the button can
			// be pressed again.
			if( !aSuccess ){
				await ShowAlert( AppResources.cannot_connect_to_the_server, AppResources.check_the_network_environment_and_try_again, AppResources.ok );
				return;
			}

			// The local agreement flags are cleared only after the server side was written
			// successfully.
			var lSettings = AppSettings.Instance;
			lSettings.IsEulaAgreed = false;
			lSettings.IsOptionPermitExtra = false;
			lSettings.IsOptionPermitMarketing = false;

			// 最初からやり直す(SplashPage が同意を求める).
			var lSplash = new SplashPage();
			// The splash is placed at the bottom of the stack first, so PopTo has a target below
			// every page now shown.
			Navigation.InsertPage( lSplash, 0 );
			Navigation.PopTo( lSplash, false );
		}

		/**
		 * 遷移完了閉じきった時のコールバックです.
		 */
		protected override void OnDisappearingFinished()
		{
			base.OnDisappearingFinished();

			// Detaching the handler lets the button be released. Clearing Content means the next
			// OnAppearingStarted builds the page anew.
			if( mWithdrawButton != null ){
				mWithdrawButton.Clicked -= WithdrawButton_Clicked;
				mWithdrawButton = null;
			}
			Content = null;
		}
	}
}
