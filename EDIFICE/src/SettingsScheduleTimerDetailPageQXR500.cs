using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;

using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using AdobeAnalytics;

namespace EDIFICE {
	/// <summary>설정 > 카테고리 리스트 > 스케줄 타이머 페이지</summary>
	internal class SettingsScheduleTimerDetailPageQXR500 : GshockAppPage {
		
		// MARK: 스케줄 타이머 설정 대상.
		private const WatchConstants.GattTarget	SETTING_TYPE				= WatchConstants.GattTarget.GATT_TIME_12_24;	// 스케줄 타이머는 BASIC DATA의 하위 항목임.
		
		/// <summary>
		/// Each Select field holds the value last read from or written to the watch, and each
		/// Change field holds the user's pending value. The send button shows whenever any pair
		/// differs.
		/// </summary>
		private bool			mSelectSKDTMR;					// 워치로부터 읽어들인 스케줄타이머 설정 여부.
		private bool			mChangeSKDTMR;					// 사용자가 입력한 스케줄타이머 설정 여부.
		private SKDTMRSyncMode		mSelectSKDTMRSyncMode;			// 워치로부터 읽어들인 주기.
		private SKDTMRSyncMode		mChangeSKDTMRSyncMode;			// 사용자가 입력한 주기.
		private SKDTMRNotification	mSelectSKDTMRNotification;		// 워치로부터 읽어들인 알림음 여부.
		private SKDTMRNotification	mChangeSKDTMRNotification;		// 사용자가 입력한 알림음 여부.
		
		// Status
		private readonly CultureInfo	CULTUREINFO_US					= new CultureInfo("en-US");
		private readonly string			mCancelCaption					= AppResources.cancel;
		private bool					mOnInitLayout					= true;
		
		// Model
		private ConnectingWatch			mWatch;							// 워치 객체.
		/// <summary>
		/// This is the whole basic-data block as read. Only the three schedule timer fields are
		/// overwritten before it is written back, so its other fields go back to the watch as they
		/// were read.
		/// </summary>
		private WatchSettingForBasicData	mBasicData;						// 워치 설정값.
		private ScheduleTimerManager	mScheduleTimerManager			= ScheduleTimerManager.Instance;
		
		// Animator
		private bool					mAnimFlag;						// (기기에서 값을 읽기 전까지 화면 애니메이션을 하지 않기 위해, 기기에서 값을 읽어오기 전까지는 메서드가 무의미하도록 사용됨. 아무런 Animation Task가 구동되지 않은 시간)
		private bool					mSettingButtonVisible;			// 설정 전송 버튼이 현재 화면에 표시되었는지 여부.
		private LoadingOverlay			mLoadingOverlay;				// 워치와 통신하는 동안 화면에 표시할 오버레이.
		
		// Views
		private CasioSwitchCompat		mScheduleTimerSwitch;			// 스케줄 타이머 스위치.
		
		private CasioLabel				mLabelNotification;				// [알림음] 텍스트.
		private CasioSwitchCompat		mSwitchNotification;			// [알림음] 스위치.
		private StackLayout				mLineNotification;				// [알림음] 전체
		
		private CasioLabel				mLabelSyncIntervalTitle;		// [캘린더 앱 동기화] 텍스트
		private CasioLabel				mLabelSyncIntervalValue;		// [캘린더 앱 동기화] 값 텍스트
		private CasioSettingLineButton	mLineSyncInterval;				// [캘린더 앱 동기화]

		private CasioButton				mSendWatchButton;				// 워치로 세팅 전송 버튼

		// Flags
		private bool					mIsAttachLineSyncIntervalClicked;
		protected override string ScreenNameForAnalytics => ScreenNameResources.schedule_timer_setting ;	// 스크린 이름.
		/// <summary>
		/// The layout is not built here. It is built on first appearance, once a connected watch
		/// reference exists.
		/// </summary>
		public SettingsScheduleTimerDetailPageQXR500() {
			Title					= AppResources.schedule_timer_setting;
		}

		/// <summary>페이지가 나타날 때에 없어진 상태라면 호출되는 메서드.</summary>
		protected override void OnAppearingStarted() {
			base.OnAppearingStarted();

			// 블루투스 상태를 파악하여 워치 참조를 갖는다.
			if( App.Model.IsConnected)
				mWatch				= BLEManager.Instance.ConnectingWatch;
			else
				return;
			
			// 화면 구성.
			if( mOnInitLayout) {
				// The layout is built only once. Later appearances reuse the same views and their
				// state.
				Content					= InitLayout();
				mOnInitLayout			= false;
			}

			// 이벤트 연결. (한 번만)
			if( !mIsAttachLineSyncIntervalClicked) {
				// This handler is detached again when the page starts disappearing, so the flag
				// lets it be reattached on the next appearance without being subscribed twice.
				mLineSyncInterval.Clicked += OnLineSyncInterval_Clicked;
				mIsAttachLineSyncIntervalClicked= true;
			}
		}

		/// <summary>화면 구성</summary>
		private View InitLayout() {
			CasioTheme		theme						= App.Model.AppTheme();
			IDependencyUtils	dependencyUtil			= DependencyService.Get<IDependencyUtils>();
			mScheduleTimerSwitch						= new CasioSwitchCompat() {
				AutomationId							= @"ATSwitch_ScheduleTimer" ,
				VerticalOptions							= LayoutOptions.Center ,
				Margin									= new Thickness( 5, 0, 15, 0) ,
				TrackOnColor							= theme.GetBackgroundColor( CasioSwitch.ThemeKeyTrackOnKey) ,
				TrackOffColor							= theme.GetBackgroundColor( CasioSwitch.ThemeKeyTrackOffKey) ,
				TrackImageSource						= theme.GetImageString( AppTheme.IMAGE_SWITCH_TRACK) ,
				ThumbImageSource						= theme.GetImageString( AppTheme.IMAGE_SWITCH_THUMB) ,
			};
			mScheduleTimerSwitch.Toggled				+= ( s, e) => {
				// Setting IsToggled from code also raises Toggled. mAnimFlag stays false until the
				// read has filled the views, so those programmatic changes are not taken as user
				// edits.
				if( !mAnimFlag) {
					return;
				}

				mChangeSKDTMR						= e.Value;
				UpdateView();
				SendButtonIfNeed();
			};
			StackLayout			otherLineLayout			= new StackLayout() {
				HeightRequest							= AppTheme.HEIGHT_STANDARD_CELL ,
				Margin									= new Thickness(0, 0, 0, 0) ,
				Orientation								= StackOrientation.Horizontal ,
				VerticalOptions							= LayoutOptions.Center ,
				BackgroundColor							= theme.GetBackgroundColor( AppTheme.COLOR_CELL)
			};
			
			// Label - Title for Mode
			otherLineLayout.Children.Add( new CasioLabel() {
				AutomationId							= "ATLabel_ScheduleTimer",
				HorizontalOptions						= LayoutOptions.FillAndExpand ,
				VerticalOptions							= LayoutOptions.Center ,
				Margin									= new Thickness( 15, 0, 5, 0) ,
				Text									= AppResources.schedule_timer ,
				FontSize								= 013 ,
			});
			
			// View - [Switch]
			otherLineLayout.Children.Add( mScheduleTimerSwitch) ;

			// Line - [스케줄 타이머] 설정
			
			// Label - [캘린더 동기화] 텍스트
			mLabelSyncIntervalTitle				= new CasioLabel() {
				                                     AutomationId	= "ATLabel_SyncIntervalTitle"   ,
				                                     Text			= AppResources.synchronization_interval_of_the_calendar_app ,
				                                     Style			= SettingsStyle.SettingCellNameStyle() ,
				                                     LineSpacingExtra = 3,
			                                     };
			
			// Label - [캘린더 동기화] 어댑터 주기 상태명 표시용 Label
			mLabelSyncIntervalValue				= CreateStateLabel( theme, "SyncIntervalValue");
			
			// Line
			mLineSyncInterval					= CreateLineActionButton( mLabelSyncIntervalTitle , mLabelSyncIntervalValue , "SyncInterval");
			
			// Label - [알림음]
			mLabelNotification					= new CasioLabel() {
				AutomationId							= "ATLabel_Notification",
				HorizontalOptions						= LayoutOptions.FillAndExpand ,
				VerticalOptions							= LayoutOptions.Center ,
				Margin									= new Thickness( 15, 0, 5, 0) ,
				Text									= AppResources.alert_tone_of_the_watch ,
				FontSize								= 013 ,
			};
			
			// Switch - [알림음]
			mSwitchNotification						= new CasioSwitchCompat() {
				AutomationId							= "ATSwitch_Notification" ,
				VerticalOptions							= LayoutOptions.Center ,
				Margin									= new Thickness( 5, 0, 15, 0) ,
				TrackOnColor							= theme.GetBackgroundColor( CasioSwitch.ThemeKeyTrackOnKey) ,
				TrackOffColor							= theme.GetBackgroundColor( CasioSwitch.ThemeKeyTrackOffKey) ,
				TrackImageSource						= theme.GetImageString( AppTheme.IMAGE_SWITCH_TRACK) ,
				ThumbImageSource						= theme.GetImageString( AppTheme.IMAGE_SWITCH_THUMB) ,
			};
			mSwitchNotification.Toggled				+= ( s, e) => {
				if( !mAnimFlag) {
					return;
				}

				// The sync interval is not touched here, so the send button reflects only the
				// fields that actually differ.
				mChangeSKDTMRNotification			= e.Value ? SKDTMRNotification.ENABLED : SKDTMRNotification.DISABLED;
				SendButtonIfNeed();
			};
			
			// Line - [알림음] 설정
			mLineNotification					= new StackLayout() {
				HeightRequest							= AppTheme.HEIGHT_STANDARD_CELL ,
				Margin									= new Thickness( 0, 0, 0, 0) ,
				Orientation								= StackOrientation.Horizontal ,
				VerticalOptions							= LayoutOptions.Center ,
				BackgroundColor							= theme.GetBackgroundColor( AppTheme.COLOR_CELL)
			};
			mLineNotification.Children.Add( mLabelNotification) ;
			mLineNotification.Children.Add( mSwitchNotification) ;

			// 전송 버튼.
			mSendWatchButton					= new CasioButton() {
				AutomationId						= "ATButton_Send",
				Style								= SettingsStyle.SettingButtonStyle() ,
				Text								= AppResources.send_setting_to_watch ,
				FontSize							= 014 ,
				Source								= ImageOfSendWatch( theme , mWatch.WatchModel) ,
				TextColor							= theme.GetTextColor( AppTheme.COLOR_SEND_WATCH) ,
				BackgroundColor						= theme.GetBackgroundColor( AppTheme.COLOR_SEND_WATCH) ,
			} ;
			AbsoluteLayout.SetLayoutFlags( mSendWatchButton , AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional) ;
			// Proportional position (0, 1) with width 1 pins the button to the bottom edge at full
			// width, laid over the list.
			AbsoluteLayout.SetLayoutBounds( mSendWatchButton , new Rectangle( 0 ,                        1 , 1 ,                       AbsoluteLayout.AutoSize)) ;
			mSendWatchButton.Clicked			+= ( s , e) => {
				// 오버레이.
				mLoadingOverlay					= new LoadingOverlay();
				Navigation.ShowOverlay( mLoadingOverlay);
			
				// 통신을 위한 값 보내기.
				mBasicData.SKDTMR				= mChangeSKDTMR ;
				mBasicData.SKDTMRSyncMode		= mChangeSKDTMRSyncMode ;
				mBasicData.SKDTMRNotification	= mChangeSKDTMRNotification ;
			
				// This subscribes once per click. The handler removes itself once the loading
				// overlay's hide request runs, or at once when no overlay remains.
				mWatch.OnWriteResponse			+= Watch_OnWriteResponse ;
				mWatch.WriteCharacteristic( mBasicData) ;
				
				#region Adobe Tracking
				AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance ;
				analytics.ActionStartBLECommunication( mWatch.ModelName ,
					ReasonOfConnection.EditSchedule ,
					"event108") ;
				#endregion
			} ;
			
			// 리스트 배치.
			AbsoluteLayout					datetimeLayout			= new AbsoluteLayout();
			datetimeLayout.Children.Add( new StackLayout() {
				WidthRequest									= App.Model.Navigation.ContentsArea.Width,
				Orientation										= StackOrientation.Vertical ,
				Spacing											= 0 ,
				Children = {
					new CasioSeparator() { Margin				= new Thickness( 0, 35, 0, 0)},
					otherLineLayout,
					new CasioSeparator() ,
					new CasioSeparator() { Margin				= new Thickness( 0, 35, 0, 0)},
					mLineSyncInterval,
					new CasioSeparator() { Style				= SettingsStyle.SettingLineSeparatorStyle()} ,
					mLineNotification,
					new CasioSeparator()
				}
			});
			datetimeLayout.Children.Add( mSendWatchButton);
			
			return new ScrollView {
				Content							= datetimeLayout
			};
		}

		/// <summary>페이지가 나타난 이후 호출되는 메서드.</summary>
		protected override void OnAppearingFinished() {
			base.OnAppearingFinished();
			
			// 블루투스 연결 여부와 연결되어 있을 때 설정 모드로 변경.
			{
				// When the connection is gone, the page returns home only if no watch reference
				// was ever taken. Otherwise it stays without issuing a read.
				if( !App.Model.IsConnected) {
					if( mWatch == null)
						App.Model.BackToHomePage();
					return;
				}
				
				App.Model.SetWatchSettingMode();
			}

			// 오버레이.
			mLoadingOverlay					= new LoadingOverlay();
			Navigation.ShowOverlay( mLoadingOverlay);
			
			// 워치에 설정 값 요청.
			mWatch.OnUpdatedResponse		+= new EventHandler<UpdatedResponseEventArgs>( Watch_OnUpdatedResponse);
			// The response arrives through OnUpdatedResponse, so the handler must be attached
			// before this call.
			mWatch.ReadCharacteristic( SETTING_TYPE, -1);
		}

		/// <summary>읽기 요청 완료 또는 에러 이벤트를 처리하는 메서드.</summary>
		private async void Watch_OnUpdatedResponse( object sender, UpdatedResponseEventArgs e) {
			// Responses for other targets are ignored and leave the handler attached until this
			// page's target answers.
			if( e.Target != SETTING_TYPE) {
				return;
			}
			mWatch.OnUpdatedResponse		-= new EventHandler<UpdatedResponseEventArgs>( Watch_OnUpdatedResponse);

			if( e.Result == WatchConstants.GattResult.Success) {
				// Both pairs start equal, so the send button stays hidden until the user edits
				// something.
				mBasicData					= new WatchSettingForBasicData( e.Value);
				mSelectSKDTMRSyncMode		= mBasicData.SKDTMRSyncMode;
				mChangeSKDTMRSyncMode		= mBasicData.SKDTMRSyncMode;
				
				mSelectSKDTMR				= mBasicData.SKDTMR;
				mChangeSKDTMR				= mBasicData.SKDTMR;
				
				mSelectSKDTMRNotification	= mBasicData.SKDTMRNotification;
				mChangeSKDTMRNotification	= mBasicData.SKDTMRNotification;

				UpdateData();
				UpdateView();
				
				// This must come after UpdateData and UpdateView. If it were set earlier, the
				// switches' programmatic Toggled events would count as user changes and could show
				// the send button.
				mAnimFlag					= true;

				mSettingButtonVisible		= false;
			}
			
			// 로딩 쉬트 숨기기.
			if( mLoadingOverlay != null) {
				Navigation.HideOverlay( mLoadingOverlay);
				mLoadingOverlay				= null;
			}
			
			// 실패시 설정 화면 나가기.
			bool alert							= await DisplayReadResponseAlert( e.Result) ;
			
			// A false result from the read alert sends the user to the home page instead of
			// leaving an unfilled screen.
			if( !alert)
				App.Model.BackToHomePage();
		}

		/// <summary>설정을 워치에 쓰고 나서 피드백을 처리하는 메서드.</summary>
		private void Watch_OnWriteResponse( object sender, WriteResponseEventArgs e) {
			if( e.Target != SETTING_TYPE) {
				return;
			}

			// 팝업에 띄우게 될 내용을 처리함.
			bool	success						= false;
			if( e.Result == WatchConstants.GattResult.Success) {
				// 기능 버튼 숨기기
				if( mSettingButtonVisible) {
					HideSettingButtonAnimation( mSendWatchButton);
					mSettingButtonVisible	= false;
				}
				
				// 읽어들인 값들 처리하기
				mSelectSKDTMRSyncMode		= mBasicData.SKDTMRSyncMode;
				mChangeSKDTMRSyncMode		= mBasicData.SKDTMRSyncMode;
				
				mSelectSKDTMR				= mBasicData.SKDTMR;
				mChangeSKDTMR				= mBasicData.SKDTMR;
				
				mSelectSKDTMRNotification	= mBasicData.SKDTMRNotification;
				mChangeSKDTMRNotification	= mBasicData.SKDTMRNotification;
				
				UpdateData();
				success						= true;
			}

			#region Adobe Tracking
			AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance ;
			if( e.Result == WatchConstants.GattResult.Success) {
				analytics.ActionSuccessBLECommunication( null , "event118") ;

				Dictionary<string , string> values = new Dictionary<string , string>() ;
				values.Add( "&&events" , "event113") ;
				values.Add( "skdtmr_config" , mSelectSKDTMR ? "ON" : "OFF") ;
				// A mode outside these three adds no interval key to the tracked values.
				switch( mSelectSKDTMRSyncMode) {
					case SKDTMRSyncMode.FIVE_MINUTES:	values.Add( "calendar sync interval" , "5minutes") ; break ;
					case SKDTMRSyncMode.ONE_HOUR:		values.Add( "calendar sync interval" , "1hour") ;    break ;
					case SKDTMRSyncMode.MANUAL:			values.Add( "calendar sync interval" , "manual") ;   break ;
				}
				// Any value other than DISABLED is reported as ON.
				values.Add( "notification sound" , mSelectSKDTMRNotification == SKDTMRNotification.DISABLED ? "OFF" : "ON") ;

				analytics.TrackState( AdobeTrackState.SETTINGS_SCHEDULE , values) ;
			}
			#endregion

			// 지연 쉬트.
			if( mLoadingOverlay != null) {
				// The success flag is passed to the overlay's hide request. The alert is shown
				// only after the overlay is removed.
				mLoadingOverlay.RequestHide( async () => {
					mWatch.OnWriteResponse	-= Watch_OnWriteResponse;
			
					Navigation.HideOverlay( mLoadingOverlay);
					mLoadingOverlay			= null;
					
					await DisplayWriteResponseAlert( e.Result);
				}, success);
			} else {
				mWatch.OnWriteResponse		-= Watch_OnWriteResponse;
			}
		}

		// MARK: 사용자 인터페이스
		
		private static readonly string[]	SYNC_INTERVAL_ACTION_SHEET		= { AppResources.five_minutes, AppResources.one_hour, AppResources.manual };
		
		/// <summary>유지보수에 유리하도록 읽은 데이터를 뷰에 업데이트하는 메서드.</summary>
		protected void UpdateData() {
			// 캘린더 동기화.
			if( mChangeSKDTMRSyncMode == SKDTMRSyncMode.FIVE_MINUTES) {
				// If the mode matches none of the three, the label keeps its previous text, but it
				// is still repositioned.
				mLabelSyncIntervalValue.Text = SYNC_INTERVAL_ACTION_SHEET[0] ;
			} else if( mChangeSKDTMRSyncMode == SKDTMRSyncMode.ONE_HOUR) {
				mLabelSyncIntervalValue.Text = SYNC_INTERVAL_ACTION_SHEET[1] ;
			} else if( mChangeSKDTMRSyncMode == SKDTMRSyncMode.MANUAL) {
				mLabelSyncIntervalValue.Text = SYNC_INTERVAL_ACTION_SHEET[2] ;
			}
			UpdateActionLine( mLabelSyncIntervalValue);
			
			// 스케줄 타이머 설정.
			mScheduleTimerSwitch.IsToggled		= mChangeSKDTMR;
			
			// 알림.
			mChangeSKDTMRNotification			= mBasicData.SKDTMRNotification;
			mSwitchNotification.IsToggled		= mChangeSKDTMRNotification == SKDTMRNotification.ENABLED ;
		}

		/// <summary>스케줄 타이머 설정에 따라 자식 뷰들의 표시/비표시를 처리하는 메서드.</summary>
		private void UpdateView() {
			// With the timer off, the dependent rows are dimmed to 30% opacity and disabled. The
			// sync row is only disabled, with no opacity change.
			double	otherOpacity		= mChangeSKDTMR ? 1 : 0.3;
			bool	otherEnabled		= mChangeSKDTMR;
			
			// 캘린더 동기화.= 설정해도 애니메이션 하지 않음.
			mLineSyncInterval.IsEnabled			= otherEnabled;

			// 알림음.
			mLabelNotification.Opacity			= otherOpacity;
			mSwitchNotification.Opacity			= otherOpacity;
			mSwitchNotification.IsEnabled		= otherEnabled;
		}

		/// <summary>시티 시간은 HT 코드로 값을 제공함. 1000의 자리만 사용함.</summary>
		public CityTimeInfo HTCityTimeInfo() {
			// This returns null when mWatch is neither connection type, including when it is null.
			IWatch watch						= mWatch;
			
			if( watch is ConnectingWatch) {
				return ((ConnectingWatch) watch).HTCityTimeInfo;
			}
			if( watch is RegisteredWatch) {
				return ((RegisteredWatch) watch).HTCityTimeInfo;
			}
			return null;
		}
		
		/// <summary>이벤트 해제 및 화면 보호.</summary>
		protected override void OnDisappearingStarted() {
			if( mWatch != null) {
				// If the page leaves before the read answers, removing the handler keeps a late
				// response from touching this page.
				mWatch.OnUpdatedResponse	-= Watch_OnUpdatedResponse;
			}
			
			// 지연 쉬트.
			if( mLoadingOverlay != null) {
				// An overlay still showing from a read or write is removed so it does not stay
				// over the next page.
				Navigation.HideOverlay( mLoadingOverlay);
				mLoadingOverlay				= null;
			}

			// 이벤트 해제.
			if( mIsAttachLineSyncIntervalClicked) {
				mLineSyncInterval.Clicked	-= OnLineSyncInterval_Clicked;
				mIsAttachLineSyncIntervalClicked= false;
			}
			
			base.OnDisappearingStarted();
		}
		
		/// <summary>페이지가 사라진 이후 호출되는 메서드.</summary>
		protected override void OnDisappearingFinished() {
			base.OnDisappearingFinished();

			// 화면 애니메이션 차단.
			mAnimFlag							= false ;
		}
		
		/// <summary>설정 보내기 버튼을 보여야 할 경우 처리해주는 메서드.</summary>
		private void SendButtonIfNeed() {
			// 보내기 버튼 제어를 위해 값 판단.
			bool	sameMode					= mSelectSKDTMR == mChangeSKDTMR;
			bool	sameSyncMode				= mSelectSKDTMRSyncMode == mChangeSKDTMRSyncMode;
			bool	sameNotification			= mSelectSKDTMRNotification == mChangeSKDTMRNotification;
			bool	same						= sameMode && sameSyncMode && sameNotification;

			// Show and hide animations run only on a change of visibility, so repeated edits do
			// not restart them.
			if( same) {	// 버튼을 표시하지 않아야 하는 상태
				if( mSettingButtonVisible) {
					HideSettingButtonAnimation( mSendWatchButton);
					mSettingButtonVisible	= false;
				}
			} else {	// 버튼을 표시하여야 하는 상태
				if( !mSettingButtonVisible) {
					ShowSettingButtonAnimation( mSendWatchButton);
					mSettingButtonVisible	= true;
				}
			}
		}

		// MARK: 사용자 인터페이스
		
		/// <summary>캘린더 앱 동기화 클릭 이벤트.</summary>
		private async void OnLineSyncInterval_Clicked( object sender, EventArgs e) {
			// This is called before the action sheet waits for user input.
			KeepConnection();
			
			// 액션시트.
			string				selected			= await DisplayActionSheet( null, mCancelCaption, null, SYNC_INTERVAL_ACTION_SHEET);

			if( selected == SYNC_INTERVAL_ACTION_SHEET[0]) {
				mChangeSKDTMRSyncMode			= SKDTMRSyncMode.FIVE_MINUTES;
				mLabelSyncIntervalValue.Text	= SYNC_INTERVAL_ACTION_SHEET[0] ;
				UpdateActionLine( mLabelSyncIntervalValue);
			} else if( selected == SYNC_INTERVAL_ACTION_SHEET[1]) {
				mChangeSKDTMRSyncMode			= SKDTMRSyncMode.ONE_HOUR;
				mLabelSyncIntervalValue.Text	= SYNC_INTERVAL_ACTION_SHEET[1] ;
				UpdateActionLine( mLabelSyncIntervalValue);
			} else if( selected == SYNC_INTERVAL_ACTION_SHEET[2]) {
				mChangeSKDTMRSyncMode			= SKDTMRSyncMode.MANUAL;
				mLabelSyncIntervalValue.Text	= SYNC_INTERVAL_ACTION_SHEET[2] ;
				UpdateActionLine( mLabelSyncIntervalValue);
			}
			// Cancelling or dismissing the sheet returns mCancelCaption or null, and leaves the
			// mode and the button state unchanged.
			if( selected != null && selected != mCancelCaption) {
				SendButtonIfNeed();
			}
		}
		
		// MARK: Static 사용자 ( 설정 * 자동 조절 )
		
		internal static CasioLabel CreateStateLabel( ICasioTheme aTheme, string automationID) {
			// 선택된 주기를 표시하기 위한 레이블.
			return new CasioLabel {
				AutomationId				= "ATLabel_StateOf" + automationID ,
				TextColor					= aTheme.GetTextColor( AppTheme.COLOR_CELL_SUBTEXT) ,
				Style						= SettingsStyle.SettingCellStatusStyle() ,
			} ;
		}
		
		/// <summary>
		/// The title row's height follows the title label's measured height at the available width.
		/// </summary>
		internal static CasioSettingLineButton CreateLineActionButton( CasioLabel aLabelTitle , CasioLabel aLabelValue , string aAutomationID) {
			CasioTheme				theme					= App.Model.AppTheme();
			IDependencyUtils		dependencyUtil			= DependencyService.Get<IDependencyUtils>();
			
			// Label - 제목 (임의로 값을 소거하면서 배치. 너비만 구하고 값을 그림)
			double					contentsWidth			= App.Model.Navigation.ContentsArea.Width - 50 - 15 - 15 - 15;
			double					titleHeight				= dependencyUtil.GetHeight2( aLabelTitle , contentsWidth) ;
			AbsoluteLayout.SetLayoutFlags( aLabelTitle , AbsoluteLayoutFlags.YProportional) ;
			AbsoluteLayout.SetLayoutBounds( aLabelTitle , new Rectangle( 15 , 0.5 , contentsWidth,  AbsoluteLayout.AutoSize)) ;

			// Label - 상태
			UpdateActionLine( aLabelValue) ;

			// StackLayout - Label들의 Container
			double					layoutHeight			= 15 + titleHeight + 15;
			CasioSettingLineButton	layout					= new CasioSettingLineButton() {
				AutomationId								= @"ATButton_" + aAutomationID ,
				HorizontalOptions							= LayoutOptions.FillAndExpand ,
				HeightRequest								= layoutHeight ,
				Children =  {
					aLabelTitle, aLabelValue

				},
			};

			return layout;
		}

		/// <summary>
		/// This must run again after every text change, because the x position depends on the
		/// measured width of the current text.
		/// </summary>
		internal static void UpdateActionLine( CasioLabel aLabelValue) {
			IDependencyUtils		dependencyUtil			= DependencyService.Get<IDependencyUtils>();
			
			// Label - 상태 (너비를 구한 뒤 우측에 배치)
			double					valueWidth				= dependencyUtil.GetMeasureText( aLabelValue) ;
			double				contentsWidth			= App.Model.Navigation.ContentsArea.Width ;
			AbsoluteLayout.SetLayoutFlags( aLabelValue , AbsoluteLayoutFlags.YProportional) ;
			// The label's right edge sits 15 from the right side. For example, a content width of
			// 375 and text 60 wide gives x = 375 - 60 - 15 = 300.
			AbsoluteLayout.SetLayoutBounds( aLabelValue ,
				new Rectangle( contentsWidth - valueWidth - 15 , 0.5 , AbsoluteLayout.AutoSize , AbsoluteLayout.AutoSize)) ;
		}
	}
}
