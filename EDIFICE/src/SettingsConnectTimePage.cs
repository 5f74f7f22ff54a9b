/*
 * Lets the user pick how many minutes the connected watch stays linked, by reading the watch's
 * basic settings record, showing its connection time as a radio row and writing the edited record
 * back. OnAppearingStarted builds the label, the radio group and the hidden send button.
 * OnAppearingFinished shows an overlay, subscribes to read responses and requests a read, and the
 * matching response selects a row and sets mAnimFlag so later taps update mChangeConnectionTime.
 * SendButtonIfNeed compares that value with mSelectConnectionTime, the last value known to be on
 * the watch, and each watch handler unsubscribes itself on its first matching response.
 */
using System;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
	/**
	 * 接続時間設定ページ.
	 * How long the watch stays connected before it disconnects by itself (3, 5 or 10 minutes), a
	 * field of the watch's basic settings: read when the page appears, written back with the send
	 * button after a change.
	 */
	internal class SettingsConnectTimePage : GshockAppPage
	{
		// 設定種別.
		private const WatchConstants.GattTarget SETTING_TYPE = WatchConstants.GattTarget.GATT_TIME_12_24;

		// 選択した値(時計の値、分).
		private uint mSelectConnectionTime = 0;
		// 変更した値(分).
		private uint mChangeConnectionTime = 0;

		/// <summary>
		/// Connection times in minutes; index i pairs with caption i and radio index i. Radio
		/// indexes count the separators added before each row in CreateRadioGroup.
		/// </summary>
		private readonly uint[]	CONNECTION_TIME_VALUES = { 3, 5, 10 };
		private readonly string[]	CONNECTION_TIME_CAPTIONS = { AppResources.three_min, AppResources.five_min, AppResources.ten_min };
		/// <summary>
		/// For example, the container's children are separator, 3 min row, line separator, 5 min
		/// row, line separator, 10 min row and separator, so the rows sit at 1, 3 and 5.
		/// </summary>
		private readonly int[]	RADIOGROUP_INDEXES = { 1, 3, 5 };

		// 接続中の時計.
		private ConnectingWatch mWatch = null;
		// 時計から取得したデータ(編集中).
		private WatchSettingForBasicData mBasicData = null;

		// 接続時間ラジオボタン.
		private CasioRadioGroupContainer mRadioGroup;
		// 送信ボタン.
		private CasioButton mSendWatchButton;
		// オーバレイ.
		private LoadingOverlay mLoadingOverlay = null;
		// 制御中判定用フラグ(時計の値を反映するまで false).
		private bool mAnimFlag = false;
		// 送信ボタンの表示/非表示.
		private bool mSettingButtonVisible = false;

		protected override string ScreenNameForAnalytics
		{
			get{ return ScreenNameResources.set_the_time_for_connecting; }
		}

		public SettingsConnectTimePage()
		{
			Title = AppResources.set_the_time_for_connecting;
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
				// mWatch stays null when disconnected, and OnAppearingFinished reads that null as
				// the sign to return home.
				mWatch = BLEManager.Instance.ConnectingWatch;
			} else {
				return;
			}

			// 説明ラベル.
			var lLabel = new CasioLabel() {
				AutomationId	= "ATLabel_Description",
				LineSpacingExtra	= 3,
				Style	= SettingsStyle.DescriptionTextStyle(),
				Text	= AppResources.automatically_disconnects_if,
				Margin	= new Thickness( 15, 45, 15, 30 ),
			};

			// ラジオコントロール.
			mRadioGroup = CreateRadioGroup( lTheme );
			mRadioGroup.OnSelected += ( s, e ) => {
				// InitRadioButton may raise OnSelected before the watch's value is applied.
				if( !mAnimFlag ){
					return;
				}
				// Maps the radio index back to an array position: SelectRadioIndex 3 gives
				// position 1, so 5 minutes; an index not in the table gives -1 and is ignored.
				int lIndex = Array.IndexOf( RADIOGROUP_INDEXES, mRadioGroup.SelectRadioIndex );
				if( lIndex < 0 ){
					return;
				}
				mChangeConnectionTime = CONNECTION_TIME_VALUES[lIndex];
				SendButtonIfNeed();
			};

			// 送信ボタン.
			mSendWatchButton = CreateSendButton( lTheme );
			mSendWatchButton.Clicked += SendWatchButton_Clicked;

			var layout = new AbsoluteLayout();
			// The stack has no layout bounds in the AbsoluteLayout, so its width comes from
			// WidthRequest.
			layout.Children.Add( new StackLayout {
				WidthRequest	= App.Model.Navigation.ContentsArea.Width,
				Orientation		= StackOrientation.Vertical,
				Spacing			= 0,
				Children		= {
					lLabel,
					mRadioGroup
				}
			});
			// Added after the stack, so the button is drawn over the content when it is shown.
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
			AbsoluteLayout.SetLayoutFlags( lButton, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional );
			// With proportional position and width, x 0 and y 1 pin the button to the bottom edge
			// at full width, and its height is sized to its content.
			AbsoluteLayout.SetLayoutBounds( lButton, new Rectangle( 0, 1, 1, AbsoluteLayout.AutoSize ) );
			return lButton;
		}

		/**
		 * 画面生成メソッド(ラジオグループ).
		 */
		private CasioRadioGroupContainer CreateRadioGroup( CasioTheme aTheme )
		{
			var lContainer = new CasioRadioGroupContainer {
				Orientation			= StackOrientation.Vertical,
				BackgroundColor		= aTheme.GetBackgroundColor( AppTheme.COLOR_CELL ),
				Spacing				= 0
			};
			// This top separator is child 0, which is why the first row is radio index 1 and not
			// 0.
			lContainer.Children.Add( new CasioSeparator() );
			for( int i = 0; i < CONNECTION_TIME_CAPTIONS.Length; i++ ){
				// チェックアイコン.
				var lIcon = new CasioImage() {
					Style	= SettingsStyle.SettingRadioImageStyle(),
				};
				AbsoluteLayout.SetLayoutBounds( lIcon, new Rectangle( 1.0, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize ) );
				AbsoluteLayout.SetLayoutFlags( lIcon, AbsoluteLayoutFlags.PositionProportional );
				// 説明ラベル.
				var lLabel = new CasioLabel() {
					AutomationId	= "ATLabel_Radio" + ( i + 1 ),
					Text			= CONNECTION_TIME_CAPTIONS[i],
					Style			= SettingsStyle.SettingRadioLabelStyle()
				};
				AbsoluteLayout.SetLayoutBounds( lLabel, new Rectangle( 0, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize ) );
				AbsoluteLayout.SetLayoutFlags( lLabel, AbsoluteLayoutFlags.PositionProportional );

				// The line separators before the second and third rows take children 2 and 4, so
				// each row's index is 2i+1.
				if( i > 0 ){
					lContainer.Children.Add( new CasioSeparator() {
						Style = SettingsStyle.SettingLineSeparatorStyle()
					});
				}
				lContainer.Children.Add( new CasioCheckboxContainer() {
					AutomationId		= "ATCheckbox_Radio" + ( i + 1 ),
					Style				= SettingsStyle.SettingRadioContainerStyle( aTheme ),
					CheckedSource		= aTheme.GetImageString( AppTheme.IMAGE_CELL_CHECK ),
					UncheckedSource		= "",
					CheckboxImage		= lIcon,
					Children	= {
						lIcon,
						lLabel
					}
				});
			}
			lContainer.Children.Add( new CasioSeparator() );
			return lContainer;
		}

		/**
		 * 遷移完了時のコールバックです.
		 */
		protected override void OnAppearingFinished()
		{
			base.OnAppearingFinished();

			if( !App.Model.IsConnected ){
				// A page built without a connection goes home; a page whose watch was set but has
				// since disconnected stays without reading.
				if( mWatch == null ){
					// ホームページに戻る.
					App.Model.BackToHomePage( null, null, false );
				}
				return;
			}
			// オーバーレイを表示.
			mLoadingOverlay = new LoadingOverlay();
			Navigation.ShowOverlay( mLoadingOverlay );

			// The handler is subscribed before the read is requested, so it is already in place
			// when the reply comes back.
			mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;
			mWatch.ReadCharacteristic( SETTING_TYPE );
		}

		/**
		 * 時計から受信イベント発生.
		 */
		private async void Watch_OnUpdatedResponse( object sender, UpdatedResponseEventArgs e )
		{
			// Responses for other targets leave the handler subscribed and wait for the matching
			// one.
			if( e.Target != SETTING_TYPE ){
				return;
			}
			mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;

			if( e.Result == WatchConstants.GattResult.Success ){
				mBasicData = new WatchSettingForBasicData( e.Value );
				mSelectConnectionTime = mBasicData.ConnectionTime;
				mChangeConnectionTime = mBasicData.ConnectionTime;
				// For example, a watch value of 5 gives position 1 and radio index 3. A value of 7
				// gives -1 and shows the 3 min row while mChangeConnectionTime stays 7, so picking
				// 3 min differs and shows the button.
				int i = Array.IndexOf( CONNECTION_TIME_VALUES, mSelectConnectionTime );
				// Another value from the watch shows the first row; the send button appears as
				// soon as the user picks a row.
				if( i < 0 ){
					i = 0;
				}
				mRadioGroup.InitRadioButton( RADIOGROUP_INDEXES[i] );
				// Set only after InitRadioButton, so selection events raised during initialisation
				// do not count as user changes.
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
			// A false result from the read alert sends the user back to the home page; a failed
			// read also leaves mAnimFlag false, so taps on the radio rows are ignored.
			if( ret == false ){
				App.Model.BackToHomePage();
			}
		}

		/**
		 * 送信ボタン押下.
		 */
		private void SendWatchButton_Clicked( object sender, EventArgs e )
		{
			// No record has been read yet, so there is nothing to edit and write.
			if( mBasicData == null ){
				return;
			}
			mLoadingOverlay = new LoadingOverlay();
			Navigation.ShowOverlay( mLoadingOverlay );

			// The object read from the watch is edited, so its other basic settings are written
			// back unchanged.
			mBasicData.ConnectionTime = mChangeConnectionTime;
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

			bool available = ( e.Result == WatchConstants.GattResult.Success );
			if( available ){
				// After a successful write the watch holds the new value, so SendButtonIfNeed
				// finds no difference and hides the button; after a failure the values still
				// differ and the button stays.
				mSelectConnectionTime = mBasicData.ConnectionTime;
			}
			SendButtonIfNeed();

			if( mLoadingOverlay != null ){
				mLoadingOverlay.RequestHide( async () => {
					// Checked again inside the callback because OnDisappearingStarted may already
					// have hidden and cleared the overlay.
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
			// mWatch is null when the page appeared without a connection, and then no handler was
			// ever subscribed.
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

			mAnimFlag = false;
			// Dropping the content means the next OnAppearingStarted builds a fresh radio group
			// and button.
			Content = null;
		}

		//====================================================================
		// 変更チェック処理: 時計の値と違う間だけ送信ボタンを表示する.
		//========================
		private void SendButtonIfNeed()
		{
			// For example, with 5 on the watch, picking 10 shows the button once; picking 5 again
			// hides it. mSettingButtonVisible stops the animation from replaying on repeated
			// changes.
			if( mSelectConnectionTime != mChangeConnectionTime ){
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
