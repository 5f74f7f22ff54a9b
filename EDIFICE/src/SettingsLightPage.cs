/*
 * Lets the user view and change the connected watch's auto-light switch and illumination duration,
 * then writes them back to the watch. When the page appears it builds the UI only if a watch is
 * connected; once the transition finishes it shows an overlay and reads the settings target, and
 * the read handler fills the switch and radio group and sets mAnimFlag so later user edits count.
 * Edits update the "change" fields, and SendButtonIfNeed compares them with the "select" fields
 * (the last values confirmed by the watch) to show or hide the send button. Sending copies the
 * edits into mBasicData, saves the switch state locally and subscribes to the write response,
 * which either commits the edits as the new baseline or restores the local value. Watch handlers
 * are detached when the page starts to disappear, and the content is dropped once it has fully
 * closed.
 */
using System;
using AdobeAnalytics;
using EDIFICE.Resx;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
	/**
	 * ライト設定ページ.
	 */
	internal class SettingsLightPage : GshockAppPage
	{
		// 設定種別.
		private const WatchConstants.GattTarget	SETTING_TYPE = WatchConstants.GattTarget.GATT_TIME_12_24;
		
		// 選択した値.
		private bool mSelectSwStatus = false;	
		// 変更した値.
		private bool mChangeSwStatus = false;
		// 選択した値(ライト時間.
		private uint mSelectLightTime = 0;	// 単位.ms .
		// 変更した値(ライト時間.
		private uint mChangeLightTime = 0;	// 単位.ms .

		// 接続中の時計.
		private ConnectingWatch mWatch = null;
		// 時計から取得したデータ(編集中).
		private WatchSettingForBasicData mBasicData = null;
		
		// ライト設定スイッチ.
		private CasioSwitch mSwitch;
		// ライト時間設定ラジオボタン.
		private CasioRadioGroupContainer mRadioGroup;
		
		// 送信ボタン.
		private	CasioButton mSendWatchButton;
		
		// オーバレイ.
		private LoadingOverlay	mLoadingOverlay = null;
		// 制御中判定用フラグ.
		private bool mAnimFlag = false;
		
		// 送信ボタンの表示/非表示.
		private bool mSettingButtonVisible = false;

		/// <summary>
		/// Screen name reported to analytics for this page.
		/// </summary>
		protected override string ScreenNameForAnalytics
		{
			get{ return ScreenNameResources.light_settings; }
		}

		/// <summary>
		/// Duration choices in milliseconds, index-aligned with LIGHTING_TIME_CAPTIONS and
		/// RADIOGROUP_INDEXES, so all three arrays must keep the same length and order.
		/// </summary>
		private readonly uint[]	LIGHTING_TIME_VALUES = { 1500, 3000 };
		private readonly string[]	LIGHTING_TIME_CAPTIONS = { AppResources.s_1_5, AppResources.s_3 };
		/// <summary>
		/// Radio indexes of the two checkbox rows: CreateRadioGroup adds separator, row, separator,
		/// row, separator, so the rows sit at child positions 1 and 3.
		/// </summary>
		private readonly int[]	RADIOGROUP_INDEXES = { 1, 3 };

		public SettingsLightPage()
		{
			Title = AppResources.light_settings;
		}

		
		/**
		 * 遷移開始時のコールバックです.
		 */
		protected override void OnAppearingStarted()
		{
			base.OnAppearingStarted();
			
			// テーマ.
			CasioTheme	lTheme = App.Model.AppTheme();
			
			// When not connected, no UI is built and mWatch stays null, which OnAppearingFinished
			// uses to send the user home.
			if( App.Model.IsConnected ){
				mWatch = BLEManager.Instance.ConnectingWatch;
			} else {
				return;
			}
			
			// 説明ラベル(1).
			var	lLabel1 = new CasioLabel() {
				AutomationId	= "ATLabel_Description1",
				LineSpacingExtra	= 3,
				Style	= SettingsStyle.DescriptionTextStyle(),
				Text	= AppResources.when_you_tilt_the_watch_in_the_dark,
				Margin	= new Thickness( 15, 45, 15, 30 ),
			};

			// ライト設定スイッチ.
			mSwitch = new CasioSwitch() {
				AutomationId		= "ATSwitch_Light",
				VerticalOptions		= LayoutOptions.Center,
				Margin				= new Thickness( 5, 0, 15, 0 ),
				TrackOnColor		= lTheme.GetBackgroundColor( CasioSwitch.ThemeKeyTrackOnKey ),
				TrackOffColor		= lTheme.GetBackgroundColor( CasioSwitch.ThemeKeyTrackOffKey )
			};
			
			// トグルイベントハンドラを追加.
			mSwitch.Toggled += ( s, e ) =>  {
				// Ignores toggles until the watch data has loaded, including the one raised when
				// Watch_OnUpdatedResponse sets IsToggled before it sets mAnimFlag.
				if( !mAnimFlag ){
					return;
				}
				mChangeSwStatus = e.Value;
				SendButtonIfNeed();
			};
			
			// 親レイアウト(1).
			var switchContainer = new StackLayout() {
				HeightRequest		= 45,
				Margin				= new Thickness( 0, 0, 0, 0 ),
				Orientation			= StackOrientation.Horizontal,
				VerticalOptions		= LayoutOptions.Center,
				BackgroundColor		= lTheme.GetBackgroundColor( AppTheme.COLOR_CELL )
			};
			
			// 説明ラベル(2).
			var switchLabel = new CasioLabel() {
				AutomationId		= "ATLabel_Switch",
				HorizontalOptions	= LayoutOptions.FillAndExpand,
				VerticalOptions		= LayoutOptions.Center,
				Margin				= new Thickness( 15, 0, 5, 0 ),
				Text				= AppResources.auto_light,
				FontSize			= 13
			};
			switchContainer.Children.Add( switchLabel );
			switchContainer.Children.Add( mSwitch );
			
			var lLabel2 = new CasioLabel() {
				AutomationId	= "ATLabel_Description2",
				LineSpacingExtra	= 3,
				Style	= SettingsStyle.DescriptionTextStyle(),
				Text	= AppResources.set_illumination_duration_a,
				Margin	= new Thickness( 15, 45, 15, 30 ),
			};
			AbsoluteLayout.SetLayoutFlags( lLabel2, AbsoluteLayoutFlags.PositionProportional );
			AbsoluteLayout.SetLayoutBounds( lLabel2, new Rectangle( 0, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize )  );
			
			// ラジオコントロール.
			mRadioGroup = CreateRadioGroup( lTheme );
			AbsoluteLayout.SetLayoutFlags( mRadioGroup, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional );
			AbsoluteLayout.SetLayoutBounds( mRadioGroup, new Rectangle( 0, 0, 1, AbsoluteLayout.AutoSize )  );

			mRadioGroup.OnSelected += ( s, e ) => {
				if (!mAnimFlag)
				{
					return;
				}
				// The selected radio index is mapped back to a duration: index 3 is position 1 in
				// RADIOGROUP_INDEXES, giving LIGHTING_TIME_VALUES[1] = 3000 ms.
				int id = mRadioGroup.SelectRadioIndex;
				mChangeLightTime = LIGHTING_TIME_VALUES[Array.IndexOf(RADIOGROUP_INDEXES, id)];
				SendButtonIfNeed();
			};

			// 送信ボタン.
			mSendWatchButton = new CasioButton {
				AutomationId	= "ATButton_Send",
				Style	= SettingsStyle.SettingButtonStyle(),
				Text	= AppResources.send_setting_to_watch,
				FontSize	= 14,
				Source	= ImageOfSendWatch(lTheme,mWatch.WatchModel),
				TextColor			= lTheme.GetTextColor( AppTheme.COLOR_SEND_WATCH ),
				BackgroundColor		= lTheme.GetBackgroundColor( AppTheme.COLOR_SEND_WATCH )
					};
			AbsoluteLayout.SetLayoutFlags( mSendWatchButton, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional );
			AbsoluteLayout.SetLayoutBounds( mSendWatchButton, new Rectangle( 0, 1, 1, AbsoluteLayout.AutoSize )  );

			// 送信ボタンについて.
			mSendWatchButton.Clicked += ( s, e ) => {
				
				// Overlay stays up for the whole write; Watch_OnWriteResponse removes it.
				mLoadingOverlay = new LoadingOverlay();
				Navigation.ShowOverlay( mLoadingOverlay );
				
				// mBasicData comes from the read response; the send button only appears after
				// counted edits, and edits only count once that read succeeded.
				mBasicData.EnabledAutoLight = mChangeSwStatus;
				// ライト時間設定を適用する.
				mBasicData.LightTime = mChangeLightTime;
				// 変更した値でローカルに保存する.
				AppSettings.Instance.SetIsEnabledAutoLight( mWatch.Identifier, mChangeSwStatus );
				// 書き込み通知受け取りを登録.
				mWatch.OnWriteResponse += Watch_OnWriteResponse;
				// 値を送信.
				mWatch.WriteCharacteristic( mBasicData );
				
				// 送信ボタン押下時のみトラッキングログを送信する
				var lAdobe  = AdobeMobileAnalytics.Instance;
				lAdobe.ActionStartBLECommunication( mWatch.ModelName, ReasonOfConnection.Others, "event108" );
			};
			
			// The content column sits at the top, and the send button is pinned to the bottom by
			// its proportional Y of 1.
			var layout = new AbsoluteLayout ();
			layout.Children.Add (new StackLayout {
				WidthRequest	= App.Model.Navigation.ContentsArea.Width,
				Orientation		= StackOrientation.Vertical,
				Spacing			= 0,
				Children		= {
					// 説明ラベル.
					lLabel1,
					// セパレータ.
					new CasioSeparator(),
					switchContainer,
					// セパレータ.
					new CasioSeparator(),
					lLabel2,
					mRadioGroup
				}
				});
			layout.Children.Add (mSendWatchButton);
			
			Content	= layout;
		}
		
		
		/**
		 * 遷移完了時のコールバックです.
		 */
		protected override void OnAppearingFinished()
		{
			base.OnAppearingFinished();
			
			// mWatch is only null if OnAppearingStarted found no connection, so the page returns
			// home; a disconnect after the UI was built just skips the read.
			if( !App.Model.IsConnected ){
				if( mWatch == null ){
					// ホームページに戻る.
					// 画面遷移が完了しているため、遷移完了時に強制的に戻る.
					App.Model.BackToHomePage( null, null, false );
				}
				return;
			}
			// オーバーレイを表示.
			mLoadingOverlay = new LoadingOverlay();
			// Overlay stays until Watch_OnUpdatedResponse handles the read result.
			Navigation.ShowOverlay( mLoadingOverlay );
			
			// 通知受け取りを登録
			mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;
			// 通知を有効化して、時計でイベントが発生したら受け取る.
			mWatch.ReadCharacteristic( SETTING_TYPE );
		}

		
		/**
		 * 時計から受信イベント発生.
		 */
		private async void Watch_OnUpdatedResponse( object sender, UpdatedResponseEventArgs e )
		{
			// 取得データが、ライトのものか.
			if( e.Target != WatchConstants.GattTarget.GATT_TIME_12_24 ){
				// Responses for other targets belong to other readers and are ignored.
				return;
			}

			// On failure mBasicData stays null and mAnimFlag stays false, so the controls do not
			// count edits and only the alert decides what happens next.
			if( e.Result == WatchConstants.GattResult.Success ){
				
				// 取得したデータを元に.
				mBasicData = new WatchSettingForBasicData( e.Value );
				
				// Select and change start equal, so the send button stays hidden until the user
				// picks something different.
				mSelectLightTime	= mBasicData.LightTime;
				mChangeLightTime	= mBasicData.LightTime;
				mSelectSwStatus		= mBasicData.EnabledAutoLight;
				mChangeSwStatus		= mBasicData.EnabledAutoLight;

				// 時計から取得した設定値から、スイッチの初期値を決める.
				mSwitch.IsToggled = mSelectSwStatus;
				
				// ラジオグループの初期値を決めます.
				int i = Array.IndexOf(LIGHTING_TIME_VALUES, mSelectLightTime);
				// A watch value not in the list, such as 2000, shows the 1.5 s row while both
				// stored light times keep 2000, so choosing 1.5 s counts as a change.
				if (i < 0)
					i = 0;	// 不正な値は短を設定する.
				mRadioGroup.InitRadioButton(RADIOGROUP_INDEXES[i]);
				
				// 画面制御フラグ.
				mAnimFlag = true;
				mSettingButtonVisible = false;
			}
			// オーバーレイを除去.
			if( mLoadingOverlay != null ){
				Navigation.HideOverlay(mLoadingOverlay);
				mLoadingOverlay = null;
			}
			
			// アラートを表示.
			var ret = await DisplayReadResponseAlert( e.Result );
			// A false answer from the read alert takes the user back to the home page.
			if( ret == false ){
				// ホームページに戻る.
				App.Model.BackToHomePage ();
			}				
		}
		
		private void Watch_OnWriteResponse( object sender, WriteResponseEventArgs e )
		{
			// 取得データが、ライトのものか.
			if( e.Target != WatchConstants.GattTarget.GATT_TIME_12_24 ){
				return;
			}
			// 送信ボタン非表示.
			if( mSettingButtonVisible ){
				HideSettingButtonAnimation(mSendWatchButton);
				mSettingButtonVisible = false;
			}

			bool available = (e.Result == WatchConstants.GattResult.Success);
			if (available)
			{
				// On success the sent values become the new baseline for SendButtonIfNeed.
				mSelectSwStatus		= mBasicData.EnabledAutoLight;
				mSelectLightTime	= mBasicData.LightTime;
			}
			else
			{
				// On failure the switch state saved locally at send time is reverted to the last
				// confirmed value.
				AppSettings.Instance.SetIsEnabledAutoLight( mWatch.Identifier, mSelectSwStatus );
			}
			
			// Analytics を設定する.
			var	lAdobe	= AdobeMobileAnalytics.Instance;
			if( e.Result == WatchConstants.GattResult.Success ){
				lAdobe.ActionSuccessBLECommunication( null, "event118" );
				lAdobe.TrackState( AdobeTrackState.Ios_222, null );
			}else{
				lAdobe.ActionFailedBLECommunication();
			}

			if (mLoadingOverlay != null)
			{
				// Hides the overlay with the success flag; the callback then unsubscribes, removes
				// the overlay and shows the result alert.
				mLoadingOverlay.RequestHide(async () =>
				{
					// 書き込み通知受け取りを削除.
					mWatch.OnWriteResponse -= Watch_OnWriteResponse;

					// オーバーレイを除去.
					Navigation.HideOverlay(mLoadingOverlay);
					mLoadingOverlay = null;

					// アラートを表示.
					await DisplayWriteResponseAlert(e.Result);
				},available);
			}
		}

		
		/**
		 * 遷移を閉じる時のコールバックです.
		 */
		protected override void OnDisappearingStarted()
		{
			// 通知受け取りを削除.
			if( mWatch != null ){
				// Detached so no watch responses reach this page after it leaves.
				mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
				mWatch.OnWriteResponse -= Watch_OnWriteResponse;
			}
			if( mLoadingOverlay != null ){
				Navigation.HideOverlay(mLoadingOverlay);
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

			// Reset so control events are ignored until the next successful read, and Content is
			// cleared because OnAppearingStarted rebuilds it.
			mAnimFlag = false;

			Content	= null;
		}

		// 画面生成メソッド（ラジオグループ）
		private CasioRadioGroupContainer CreateRadioGroup(ICasioTheme aTheme)
		{
			// チェックアイコン(1).
			var		lCheckbox1Icon	= new CasioImage() {
				Style	= SettingsStyle.SettingRadioImageStyle(),
			};
			AbsoluteLayout.SetLayoutBounds( lCheckbox1Icon, new Rectangle( 1.0, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize )  );
			AbsoluteLayout.SetLayoutFlags( lCheckbox1Icon, AbsoluteLayoutFlags.PositionProportional );
			
			// 説明ラベル(1).
			var		lCheckbox1Label = new CasioLabel() {
				AutomationId		= "ATLabel_Radio1",
				Text				= LIGHTING_TIME_CAPTIONS[0],
				Style				= SettingsStyle.SettingRadioLabelStyle()
			};
			AbsoluteLayout.SetLayoutBounds( lCheckbox1Label, new Rectangle( 0, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize )  );
			AbsoluteLayout.SetLayoutFlags( lCheckbox1Label, AbsoluteLayoutFlags.PositionProportional );

			// チェックアイコン(2).
			var		lCheckbox2Icon	= new CasioImage() {
				Style	= SettingsStyle.SettingRadioImageStyle(),
			};
			AbsoluteLayout.SetLayoutBounds( lCheckbox2Icon, new Rectangle( 1.0, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize )  );
			AbsoluteLayout.SetLayoutFlags( lCheckbox2Icon, AbsoluteLayoutFlags.PositionProportional );
			
			// 説明ラベル(2).
			var		lCheckbox2Label = new CasioLabel() {
				AutomationId		= "ATLabel_Radio2",
				Text				= LIGHTING_TIME_CAPTIONS[1],
				Style				= SettingsStyle.SettingRadioLabelStyle()
			};
			AbsoluteLayout.SetLayoutBounds( lCheckbox2Label, new Rectangle( 0, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize )  );
			AbsoluteLayout.SetLayoutFlags( lCheckbox2Label, AbsoluteLayoutFlags.PositionProportional );

			// ラジオコンテナを作る
			var	lContainer	= new CasioRadioGroupContainer {
				Orientation			= StackOrientation.Vertical,
				BackgroundColor		= aTheme.GetBackgroundColor( AppTheme.COLOR_CELL ),
				Margin				= new Thickness( 0, 0, 0, 0 ),
				Spacing				= 0
			};
			// Child order separator, row, separator, row, separator gives the row positions 1 and
			// 3 held in RADIOGROUP_INDEXES.
			lContainer.Children.Add( new CasioSeparator() );
			// ラジオチェックボックス(1).
			lContainer.Children.Add( new CasioCheckboxContainer() {
				AutomationId	= "ATCheckbox_Radio1",
				Style	= SettingsStyle.SettingRadioContainerStyle(aTheme),
				CheckedSource		= App.Model.AppTheme().GetImageString( AppTheme.IMAGE_CELL_CHECK ),
				UncheckedSource		= "",
				CheckboxImage		= lCheckbox1Icon,
				Children	= {
					lCheckbox1Icon,
					lCheckbox1Label
				}
			});
			// セパレータ.
			lContainer.Children.Add( new CasioSeparator() {
				Style = SettingsStyle.SettingLineSeparatorStyle()
			});
			// ラジオチェックボックス(2).
			lContainer.Children.Add( new CasioCheckboxContainer() {
				AutomationId		= "ATCheckbox_Radio2",
				Style	= SettingsStyle.SettingRadioContainerStyle(aTheme),
				CheckedSource		= App.Model.AppTheme().GetImageString( AppTheme.IMAGE_CELL_CHECK ),
				UncheckedSource		= "",
				CheckboxImage		= lCheckbox2Icon,
				Children	= {
					lCheckbox2Icon,
					lCheckbox2Label
				}
			});
			lContainer.Children.Add( new CasioSeparator() );
			
			return lContainer;
		}
		
		
		//====================================================================
		// 変更チェック処理.
		//========================
		private void SendButtonIfNeed()
		{
			// Example: the watch reports 1500 ms and the user picks 3000, so the button shows;
			// picking 1500 again with the switch unchanged hides it.
			bool	lSwitchChanged = mSelectSwStatus!=mChangeSwStatus;
			bool	lLightTimeChanged = mSelectLightTime!=mChangeLightTime;
			if( lSwitchChanged || lLightTimeChanged ){
				if( !mSettingButtonVisible ){
					ShowSettingButtonAnimation( mSendWatchButton );
					mSettingButtonVisible = true;
				}
			}else{
				if( mSettingButtonVisible ){
					HideSettingButtonAnimation( mSendWatchButton );
					mSettingButtonVisible = false;
				}
			}
		}
	}
}
