/*
 * Edits one on/off value in the watch's basic settings. OnAppearingStarted builds the label, the
 * switch and a hidden send button, but only while connected. OnAppearingFinished shows an overlay,
 * subscribes to OnUpdatedResponse and reads SETTING_TYPE. The response parses
 * WatchSettingForBasicData, and the subclass's GetSwitch seeds both the watch value and the edited
 * value. After that, switch toggles change only the edited value. SendButtonIfNeed shows the send
 * button while the edited value differs from the watch value. Sending edits the parsed object
 * through SetSwitch and writes it back. Each response handler detaches itself on a matching
 * target, and OnDisappearingStarted detaches both.
 */
using System;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
	/**
	 * 基本設定のオン/オフ設定ページ.
	 * One on/off field of the watch's basic settings: read when the page appears, written back
	 * with the send button after a change. Subclasses name the field and the page's texts.
	 */
	internal abstract class SettingsBasicDataSwitchPage : GshockAppPage
	{
		// 設定種別.
		private const WatchConstants.GattTarget SETTING_TYPE = WatchConstants.GattTarget.GATT_TIME_12_24;

		// 選択した値(時計の値).
		private bool mSelectSwStatus = false;
		// 変更した値.
		private bool mChangeSwStatus = false;

		// 接続中の時計.
		private ConnectingWatch mWatch = null;
		// 時計から取得したデータ(編集中).
		private WatchSettingForBasicData mBasicData = null;

		// 説明、スイッチの文言、スイッチのID.
		private readonly string mDescription;
		private readonly string mSwitchText;
		private readonly string mSwitchAutomationId;

		// スイッチ.
		private CasioSwitch mSwitch;
		// 送信ボタン.
		private CasioButton mSendWatchButton;
		// オーバレイ.
		private LoadingOverlay mLoadingOverlay = null;
		// 制御中判定用フラグ(時計の値を反映するまで false).
		private bool mAnimFlag = false;
		// 送信ボタンの表示/非表示.
		private bool mSettingButtonVisible = false;

		/// <summary>
		/// The texts are kept so that every later OnAppearingStarted can rebuild the content from
		/// them.
		/// </summary>
		protected SettingsBasicDataSwitchPage( string aTitle, string aDescription, string aSwitchText, string aSwitchAutomationId )
		{
			Title = aTitle;
			mDescription = aDescription;
			mSwitchText = aSwitchText;
			mSwitchAutomationId = aSwitchAutomationId;
		}

		/** The field's value in the basic settings. */
		protected abstract bool GetSwitch( WatchSettingForBasicData aData );

		/// <summary>
		/// After a successful write, GetSwitch is read back as the watch value, so SetSwitch must
		/// change the same field that GetSwitch returns.
		/// </summary>
		protected abstract void SetSwitch( WatchSettingForBasicData aData, bool aValue );

		/**
		 * 遷移開始時のコールバックです.
		 */
		protected override void OnAppearingStarted()
		{
			base.OnAppearingStarted();

			CasioTheme lTheme = App.Model.AppTheme();

			// Without a connection no content is built; OnAppearingFinished sends the user home.
			if( App.Model.IsConnected ){
				// Later handlers use this captured instance, not whatever BLEManager reports as
				// connected at that time.
				mWatch = BLEManager.Instance.ConnectingWatch;
			} else {
				return;
			}

			// 説明ラベル.
			var lLabel = new CasioLabel() {
				AutomationId	= "ATLabel_Description",
				LineSpacingExtra	= 3,
				Style	= SettingsStyle.DescriptionTextStyle(),
				Text	= mDescription,
				Margin	= new Thickness( 15, 45, 15, 30 ),
			};

			// スイッチ.
			mSwitch = new CasioSwitch() {
				AutomationId		= mSwitchAutomationId,
				VerticalOptions		= LayoutOptions.Center,
				Margin				= new Thickness( 5, 0, 15, 0 ),
				TrackOnColor		= lTheme.GetBackgroundColor( CasioSwitch.ThemeKeyTrackOnKey ),
				TrackOffColor		= lTheme.GetBackgroundColor( CasioSwitch.ThemeKeyTrackOffKey )
			};
			mSwitch.Toggled += ( s, e ) => {
				// Setting IsToggled from the watch's value also raises Toggled.
				if( !mAnimFlag ){
					return;
				}
				// Example: the watch holds false and the user turns the switch on. The edited
				// value becomes true, differs from false, and the send button appears. Turning it
				// off again hides the button.
				mChangeSwStatus = e.Value;
				SendButtonIfNeed();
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
						Text				= mSwitchText,
						FontSize			= 13
					},
					mSwitch
				}
			};

			// 送信ボタン.
			mSendWatchButton = CreateSendButton( lTheme );
			mSendWatchButton.Clicked += SendWatchButton_Clicked;

			// The AbsoluteLayout lets the send button sit over the bottom of the content.
			var layout = new AbsoluteLayout();
			// An AbsoluteLayout child is not stretched, so the stack gets the content area's width
			// explicitly.
			layout.Children.Add( new StackLayout {
				WidthRequest	= App.Model.Navigation.ContentsArea.Width,
				Orientation		= StackOrientation.Vertical,
				Spacing			= 0,
				Children		= {
					lLabel,
					new CasioSeparator(),
					lSwitchLayout,
					new CasioSeparator()
				}
			});
			layout.Children.Add( mSendWatchButton );

			Content = layout;
		}

		/**
		 * 送信ボタンを作る.
		 */
		private CasioButton CreateSendButton( CasioTheme aTheme )
		{
			var lButton = new CasioButton {
				AutomationId	= "ATButton_Send",
				Style	= SettingsStyle.SettingButtonStyle(),
				Text	= AppResources.send_setting_to_watch,
				FontSize	= 14,
				Source	= ImageOfSendWatch( aTheme, mWatch.WatchModel ),
				TextColor			= aTheme.GetTextColor( AppTheme.COLOR_SEND_WATCH ),
				BackgroundColor		= aTheme.GetBackgroundColor( AppTheme.COLOR_SEND_WATCH ),
				// Shown by SendButtonIfNeed while the value differs from the watch's.
				IsVisible			= false
			};
			// Proportional X, Y and width with bounds (0, 1, 1, AutoSize) place the button at the
			// bottom edge, full width, at its own height.
			AbsoluteLayout.SetLayoutFlags( lButton, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional );
			AbsoluteLayout.SetLayoutBounds( lButton, new Rectangle( 0, 1, 1, AbsoluteLayout.AutoSize ) );
			return lButton;
		}

		/**
		 * 遷移完了時のコールバックです.
		 */
		protected override void OnAppearingFinished()
		{
			base.OnAppearingFinished();

			if( !App.Model.IsConnected ){
				if( mWatch == null ){
					// ホームページに戻る.
					App.Model.BackToHomePage( null, null, false );
				}
				return;
			}
			// オーバーレイを表示.
			mLoadingOverlay = new LoadingOverlay();
			Navigation.ShowOverlay( mLoadingOverlay );

			// Subscribing before the read keeps the response from arriving with no handler
			// attached.
			mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;
			mWatch.ReadCharacteristic( SETTING_TYPE );
		}

		/**
		 * 時計から受信イベント発生.
		 */
		private async void Watch_OnUpdatedResponse( object sender, UpdatedResponseEventArgs e )
		{
			// Responses for other targets leave the handler attached, so it keeps waiting for this
			// one.
			if( e.Target != SETTING_TYPE ){
				return;
			}
			mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;

			// On a failed read, mBasicData stays null and mAnimFlag stays false. Toggles are then
			// ignored and the send button does nothing.
			if( e.Result == WatchConstants.GattResult.Success ){
				mBasicData = new WatchSettingForBasicData( e.Value );
				mSelectSwStatus = GetSwitch( mBasicData );
				mChangeSwStatus = GetSwitch( mBasicData );
				mSwitch.IsToggled = mSelectSwStatus;
				mAnimFlag = true;
				mSettingButtonVisible = false;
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
		 * 送信ボタン押下.
		 */
		private void SendWatchButton_Clicked( object sender, EventArgs e )
		{
			// Until a read succeeds there is nothing to send.
			if( mBasicData == null ){
				return;
			}
			mLoadingOverlay = new LoadingOverlay();
			Navigation.ShowOverlay( mLoadingOverlay );

			// The object read from the watch is edited, so its other basic settings are written
			// back unchanged.
			SetSwitch( mBasicData, mChangeSwStatus );
			// The handler is attached before the write, like the read handler before the read.
			mWatch.OnWriteResponse += Watch_OnWriteResponse;
			mWatch.WriteCharacteristic( mBasicData );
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

			// On success the watch now holds the sent value, so SendButtonIfNeed hides the button.
			// On failure the old watch value is kept, the button stays visible and the user can
			// resend.
			bool available = ( e.Result == WatchConstants.GattResult.Success );
			if( available ){
				mSelectSwStatus = GetSwitch( mBasicData );
			}
			SendButtonIfNeed();

			if( mLoadingOverlay != null ){
				// The overlay is checked again inside the callback because OnDisappearingStarted
				// may already have removed it.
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
			// Detaching here covers a page that is left while a read or write is still pending.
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

			// The flag is reset so the next read's IsToggled assignment is not taken for a user
			// change.
			mAnimFlag = false;
			Content = null;
		}

		//====================================================================
		// 変更チェック処理: 時計の値と違う間だけ送信ボタンを表示する.
		//========================
		private void SendButtonIfNeed()
		{
			// mSettingButtonVisible makes the show or hide animation run only when the button's
			// state actually changes.
			if( mSelectSwStatus != mChangeSwStatus ){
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
