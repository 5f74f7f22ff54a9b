using System;
using System.Collections.Generic;
using EDIFICE.Resx;
using AdobeAnalytics;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;
using CasioEventLogger;

namespace EDIFICE
{
    /**
     * @class UtilityTimeSignalPage
     * @brief EDIFICE 세팅 유틸리티 - 알람/카운트다운 알람 시그널 페이지
     */
    public class UtilityTimeSignalPage : GshockAppPage
    {
        private ConnectingWatch mWatch;                                 // EDIFICE 시계

        private const WatchConstants.GattTarget SETTING_TYPE_ALARM = WatchConstants.GattTarget.ALARM;    // 알람
        private const WatchConstants.GattTarget SETTING_TYPE_COUNTDOWNALARM = WatchConstants.GattTarget.CountDownAlarmSettingData;    // 카운트다운 알람
        private const int COUNTDOWN_ALARM_NO = 1;                       // 카운트다운 알람 번호

        private AlarmInfo mSelectInfo = null;                           // 원본 데이터
        private AlarmInfo mChangeInfo = null;                           // 변경 데이터
        private WatchSettingForALMData mALMData;                        // ALRM 원본 데이터, 시계로 전송하는 데이터
        private Action<WatchSettingForALMData> mAlarmResultCallback;    // ALMData를 호출하기 위한 콜백   

        private bool mSelectCountDownAlarmSignal = false;                      // 원본 데이터
        private bool mChangeCountDownAlarmSignal = false;                      // 변경 데이터

        private WatchSettingForCountDownAlarmData mCountDownAlarmData;                      // Alarm 원본 데이터, 시계로 전송하는 데이터
        private Action<WatchSettingForCountDownAlarmData> mCountDownAlarmResultCallback;    // ALMData를 호출하기 위한 콜백   

        private CasioButton mSendWatchButton;                           // 시계에게 보내는 버튼
        private LoadingOverlay        mLoadingOverlay  = null;          //!< 로딩 오버레이
        private CasioSwitch mSwitch;

        private bool mAnimFlag = false;                                 // 스위치 애니메이션 동작 설정
                                                                        // 스위치 변경시 버튼 표시 유무를 판단하고,
                                                                        // 뷰가 그려지기 전에 표시되지 않도록 하기 위한 Flag

        private bool mAnimState;                                        // 애니메이션 상태
        private bool mIsNonJapaneseFontFamily = false;                  //!< 해당 화면이 다국어를 지원하는 폰트패밀리일 경우 true
        
        protected override string ScreenNameForAnalytics { get { return ScreenNameResources.signal; } }

        /**
       * @brief 생성자
       * @param[in] aALMData              alarm 원본데이터
       * @param[in] aAlarmResultCallback  Alarm_Result 호출에 사용할 콜백함수
       */
        public UtilityTimeSignalPage(WatchSettingForALMData aALMData = null, Action<WatchSettingForALMData> aAlarmResultCallback = null, string aTitle = null)
        {
            Title = aTitle != null ? aTitle : AppResources.signal;
            mALMData                 = aALMData;
            mAlarmResultCallback     = aAlarmResultCallback;
        }

        /**
        * @brief 생성자(카운트다운 알림)
        * @param[in] aCountDownAlarmData              count down alarm 원본데이터
        * @param[in] aAlarmResultCallback             count down alarm Result 호출에 사용할 콜백함수
        */
        public UtilityTimeSignalPage(WatchSettingForCountDownAlarmData aCountDownAlarmData = null, Action<WatchSettingForCountDownAlarmData> aCountDownAlarmResultCallback = null, string aTitle = null)
        {
            Title = aTitle != null ? aTitle : AppResources.signal;
            mCountDownAlarmData                 = aCountDownAlarmData;
            mCountDownAlarmResultCallback       = aCountDownAlarmResultCallback;



        }

        /**
        * @brief 페이지가 열리기 전에 호출된다.
        * 
        * @detail 설정 > 유틸리티 > 알람 시그널 페이지가 열리기 전에 호출된다.
        * 스위치와 버튼 등의 화면표시 처리와 이벤트 핸들러의 설정처리를 행한다.
        */
        protected override void OnAppearingStarted()
        {
            // 부모 페이지의 이 메서드를 호출
            base.OnAppearingStarted();
            // Theme(light, dark) 색 설정
            CasioTheme appTheme = App.Model.AppTheme();

            // With no connected watch the page builds no content and mWatch stays null;
            // OnAppearingFinished checks the connection again before using it.
            if(App.Model.IsConnected)
            {
                mWatch = BLEManager.Instance.ConnectingWatch;    // EDIFICE 시계
                mIsNonJapaneseFontFamily = mWatch.WatchModel == WatchConstants.WatchModel.EQW_T1060;
            }
            else
            {
                return;     // 연결된 워치가 없다
            }
           

            // 쿼리 > 시그널 스위치 초기화
            mSwitch = new CasioSwitch()
            {
                VerticalOptions  = Xamarin.Forms.LayoutOptions.Center,    // 가운데로 정렬
                Margin           = new Thickness(5.0, 0.0, 15.0, 0.0),    // 레이아웃 여백
                TrackOnColor     = appTheme.GetBackgroundColor(CasioSwitch.ThemeKeyTrackOnKey),
                TrackOffColor    = appTheme.GetBackgroundColor(CasioSwitch.ThemeKeyTrackOffKey),
                AutomationId     = "ATSwitch_Signal",
            };


            mSwitch.Toggled += (s, e) =>
            {
                // Setting IsToggled from the read response raises Toggled too; until mAnimFlag is
                // set after a successful read, toggles are ignored so the send button is not shown
                // before the view has its data.
                if (!mAnimFlag) return; // 스위치 애니메이션
                // 알람
                if (mALMData != null)
                {
                    mChangeInfo.Signal = e.Value;

                    if (mSelectInfo.Signal != mChangeInfo.Signal)
                    {
                        ShowSettingButtonAnimation(mSendWatchButton);
                    }
                    else
                    {
                        HideSettingButtonAnimation(mSendWatchButton);
                    }

                }
                else
                // 카운트다운 알림  
                {

                    mChangeCountDownAlarmSignal = e.Value;

                    // The send button is shown only while the switch differs from the value last
                    // read or written, and hidden again when toggled back.
                    if (mSelectCountDownAlarmSignal != mChangeCountDownAlarmSignal)
                    {
                        ShowSettingButtonAnimation(mSendWatchButton);
                    }
                    else
                    {
                        HideSettingButtonAnimation(mSendWatchButton);
                    }
                }

            };

            // 시그널(라벨, 스위치) 스택 레이아웃 생성
            StackLayout signalLayout = new StackLayout
            {
                HeightRequest    = 45.0,                                                                      // 총 높이
                Margin           = new Thickness(0.0, 0.0, 0.0, 0.0),                                        // 레이아웃 여백
                Orientation      = Xamarin.Forms.StackOrientation.Horizontal,
                VerticalOptions  = Xamarin.Forms.LayoutOptions.Center,                                        // 가운데로 정렬
                BackgroundColor  = appTheme.GetBackgroundColor(AppTheme.COLOR_CELL),
                Children =
                {
                    new CasioLabel
                    {
                        AutomationId             = "ATLabel_Signal",
                         HorizontalOptions       = Xamarin.Forms.LayoutOptions.FillAndExpand,     // 수평 방향은 남은공간 채우기
                         VerticalOptions         = Xamarin.Forms.LayoutOptions.Center,            // 수직 방향은 가운데 정렬
                         Margin                  = new Thickness(15.0, 0.0, 5.0, 0.0),           // 레이아웃 여백
                         Text                    = AppResources.signal,                           // 텍스트,"시그널"
                         FontSize                = 13.0,                                          // 폰트 크기
                         NonJapaneseFontFamily = mIsNonJapaneseFontFamily ? CasioLabel.CasioLabelFontFamily.Roboto : CasioLabel.CasioLabelFontFamily.Default
                    },
                    mSwitch,  // 스위치 추가
                }

            };


            // 셀 간격 설정
            var group = new StackLayout
            {
                VerticalOptions = Xamarin.Forms.LayoutOptions.Fill,
                Spacing = 0,
                Children =
                {
                    new BoxView { Style = SettingsStyle.SettingGroupNoTitleStyle() }, // 타이틀 미출력
                    new CasioSeparator(),
                    signalLayout,
                    new CasioSeparator(),
                }
            };

            // 상단, 하단 셀 배치
            AbsoluteLayout.SetLayoutFlags(group, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(group, new Rectangle(0, 0, 1, 1));

            mSendWatchButton = new CasioButton
            {
                AutomationId = "ATButton_Send",
                Text = AppResources.send_setting_to_watch,
                FontSize = 14,
                Style = SettingsStyle.SettingButtonStyle(),
                Source = ImageOfSendWatch(appTheme, mWatch.WatchModel),
                NonJapaneseFontFamily = mIsNonJapaneseFontFamily ? CasioLabel.CasioLabelFontFamily.Roboto : CasioLabel.CasioLabelFontFamily.Default,
                TextColor = appTheme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
                BackgroundColor = appTheme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH)
            };

            AbsoluteLayout.SetLayoutFlags(mSendWatchButton, AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.PositionProportional);
            // The button spans the full width and is anchored at the bottom edge (y = 1) at its
            // own natural height.
            AbsoluteLayout.SetLayoutBounds(mSendWatchButton, new Rectangle(0.0f, 1, 1, AbsoluteLayout.AutoSize));

            mSendWatchButton.Clicked += (s, e) =>
            {
                mLoadingOverlay = new LoadingOverlay();
                Navigation.ShowOverlay(mLoadingOverlay);

                // The write handler is subscribed on every click and removed only after the
                // overlay hides or the page disappears, so a second click before the response
                // arrives adds a second subscription.
                mWatch.OnWriteResponse += Watch_OnWriteResponse;
                if (mALMData != null)
                {
                    // The alarm path stores the edited info under COUNTDOWN_ALARM_NO (1) and sends
                    // the whole mALMData object, so any other alarm entries it holds go back to
                    // the watch as they were read.
                    mALMData.SetAlarmInfo(COUNTDOWN_ALARM_NO, mChangeInfo);
                    mWatch.WriteCharacteristic(mALMData);
                }
                else
                {
                    mCountDownAlarmData.IsSetSignal = mChangeCountDownAlarmSignal;
                    mWatch.WriteCharacteristic(mCountDownAlarmData);
                }

                AdobeMobileAnalytics adobeAnalytics = AdobeMobileAnalytics.Instance;
                adobeAnalytics.ActionStartBLECommunication(mWatch.ModelName, ReasonOfConnection.setting_data, "event108");

            };

            AbsoluteLayout absoluteLayout = new AbsoluteLayout()
            {
                WidthRequest = App.Model.Navigation.ContentsArea.Width
            };
            absoluteLayout.Children.Add(group);
            absoluteLayout.Children.Add(mSendWatchButton);

            Content = absoluteLayout;
        }

        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();

            // ■ 워치를 READ해서 정보를 만든화면 출력후 시간이 조금 지나서 연결이 끊길때가 있다
            // 이렇게되면 연결이 끊어지고 실행되기 때문에 아무리 기다려도 값을 받을 수 없기 때문에
            // 화면에서 앞으로 가지 못하고 빙글빙글 돌기만 하는 참사가 벌어진다.
            //
            // 그래서 먼저 연결되었는지 체크를 해야한다
            if(!App.Model.IsConnected)
            {
                // 워치가 이미 null이면 Read상태에서 연결이 끊어진 경우이므로, 홈에 무조건 핑퐁을 한다
                if(mWatch == null)
                {
                    // mWatch is null only when OnAppearingStarted found no connection, so the page
                    // has no content and is sent home.
                    App.Model.BackToHomePage();
                }

                return;
            }


            mLoadingOverlay = new LoadingOverlay();
            Navigation.ShowOverlay(mLoadingOverlay);

            // The subscription comes before the read request so that the response cannot arrive
            // before a handler is listening.
            mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;

            // 알람
            if (mALMData != null)
            {
                mWatch.ReadCharacteristic(WatchConstants.GattTarget.ALARM);
            }
            // 카운트다운 알림
            else
            {
                // The countdown alarm read names entry COUNTDOWN_ALARM_NO; the alarm read fetches
                // the whole ALARM target.
                mWatch.ReadCharacteristic(WatchConstants.GattTarget.CountDownAlarmSettingData, COUNTDOWN_ALARM_NO);

            }

            // EDIFICE 세팅 모드 진행중
            App.Model.SetWatchSettingMode();
        }

        /**
         * @brief    데이터 수신 응답 이벤트
         * @param    sender              이벤트 송신자
         * @param    e                   이벤트 파라미터
         */
        private async void Watch_OnUpdatedResponse(object sender, UpdatedResponseEventArgs e)
        {
            // Both handlers receive responses for every GATT target the watch reports, so anything
            // other than alarm or countdown alarm is ignored here.
            if (e.Target != SETTING_TYPE_ALARM && e.Target != SETTING_TYPE_COUNTDOWNALARM) return;

            //수신에 성공한 경우 UI에 표시
            if (e.Result == WatchConstants.GattResult.Success)
            {
                if (mALMData != null)
                {
                    mSelectInfo = mALMData.GetAlarmInfo(COUNTDOWN_ALARM_NO);
                    mChangeInfo = new AlarmInfo { Hour = mSelectInfo.Hour, Minute = mSelectInfo.Minute, AlarmCondition = mSelectInfo.AlarmCondition, Signal = mSelectInfo.Signal };  // 알람 변경 상태 체크를 위한 임시 데이터
                    mSwitch.IsToggled = mSelectInfo.Signal;
                }
                else
                {
                    mSelectCountDownAlarmSignal = mCountDownAlarmData.IsSetSignal;
                    mChangeCountDownAlarmSignal = mSelectCountDownAlarmSignal;  // 알람 변경 상태 체크를 위한 임시 데이터
                    mSwitch.IsToggled = mCountDownAlarmData.IsSetSignal;
                }
                // The flag is set only on a successful read, so after a failed read the switch
                // changes nothing and the send button stays hidden.
                mAnimFlag = true; // 애니메이션 활성화
            }

            // 로딩종료
            if (mLoadingOverlay != null)
            {
                Navigation.HideOverlay(mLoadingOverlay);
                mLoadingOverlay = null;
            }

            // 수신응답 확인하고 화면에 타당한 메세지를 출력한다.
            bool isContinue = await DisplayReadResponseAlert(e.Result);

            // A false result means the user chose to disconnect, so every settings page is closed
            // and the app returns home.
            if (!isContinue)
            {
                // 연결요구 취소확인 팝업에서 네를 선택하여 연결해제
                // 설정화면을 모두 닫고 처음 화면으로 돌아갈 준비를 한다
                // 연결 끊기는 중일 때는 그 동안은 연결중 화면을 표시하도록 한다
                App.Model.BackToHomePage();
                return;
            }
        }


        private void Watch_OnWriteResponse(object sender, WriteResponseEventArgs e)
        {
            if (e.Target != SETTING_TYPE_ALARM && e.Target != SETTING_TYPE_COUNTDOWNALARM) return;

            //설정을 시계에 쓰기: Watch_OnWriteResponse

            bool isWriteSucceed = false;

            if (e.Result == WatchConstants.GattResult.Success)
            {
                HideSettingButtonAnimation(mSendWatchButton);
                // 알람
                if (mALMData != null)
                {
                    //Result 를 호출하여 부모에게 ALRM 인스턴스가 바인드되어 있는 인스턴스를 전달
                    mAlarmResultCallback.Invoke(mALMData);

                    // 알람 스위치 데이터 갱신, 상태 체크를 위한 임시 데이터와 원본 데이터를 동일하게 한다.
                    mSelectInfo = mALMData.GetAlarmInfo(COUNTDOWN_ALARM_NO);
                    // After a successful write the sent value becomes the new baseline, so
                    // toggling back to it hides the send button again.
                    mChangeInfo = new AlarmInfo { Hour = mSelectInfo.Hour, Minute = mSelectInfo.Minute, AlarmCondition = mSelectInfo.AlarmCondition, Signal = mSelectInfo.Signal };
                }
                else
                {
                    //Result 를 호출하여 부모에게 Alarm 인스턴스가 바인드되어 있는 인스턴스를 전달
                    mCountDownAlarmResultCallback.Invoke(mCountDownAlarmData);

                    // 알람 스위치 데이터 갱신, 상태 체크를 위한 임시 데이터와 원본 데이터를 동일하게 한다.
                    mSelectCountDownAlarmSignal = mCountDownAlarmData.IsSetSignal;
                    mChangeCountDownAlarmSignal = mSelectCountDownAlarmSignal;
                }

                isWriteSucceed = true;
            }

            AdobeMobileAnalytics adobeAnalytics = AdobeMobileAnalytics.Instance;
            if (e.Result == WatchConstants.GattResult.Success)
            {
                // Analytics minutes come from hour and minute, e.g. 7:30 gives 7*60+30 = 450; this
                // is 0 on the countdown path, where mChangeInfo stays null.
                UInt32 minutes = mChangeInfo != null ? (mChangeInfo.Hour * 60) + mChangeInfo.Minute : 0;

                Dictionary<string, string> cookieData = new Dictionary<string, string>()
                {
                     { AdobeAnalytics.AdobeParameterKey.timer_set_time,    minutes.ToString() },
                };

                adobeAnalytics.ActionSuccessBLECommunication(null, "event118");
                adobeAnalytics.TrackState(AdobeAnalytics.AdobeTrackState.BLE_Complete_Setting, null);
            }
            else
            {
                adobeAnalytics.ActionFailedBLECommunication();
            }

            if (mLoadingOverlay != null)
            {
                // Unsubscribing and the result alert run only after the overlay finishes hiding;
                // when mLoadingOverlay is already null, as after the page disappears, neither
                // happens here.
                mLoadingOverlay.RequestHide(async () =>
                {
                    mWatch.OnWriteResponse -= Watch_OnWriteResponse;

                    // 로딩종료
                    Navigation.HideOverlay(mLoadingOverlay);
                    mLoadingOverlay = null;


                    await DisplayWriteResponseAlert(e.Result);
                }, isWriteSucceed);
            }
        }

        /**
         * @brief 페이지가 닫히기 전에 호출됨
         * @detail 설정 > 유틸리티 > 시간신호 페이지가 닫히기  전에 호출됨
         * 등록한 이벤트 핸들러 등록을 삭제하는 처리를 행함.
         */
        protected override void OnDisappearingStarted()
        {
            // Both handlers are removed here because the watch object outlives the page; leaving
            // them would call into a closed page.
            if (mWatch != null)
            {
                mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
                mWatch.OnWriteResponse -= Watch_OnWriteResponse;
            }

            // 로딩종료
            if (mLoadingOverlay != null)
            {
                Navigation.HideOverlay(mLoadingOverlay);
                mLoadingOverlay = null;
            }

            base.OnDisappearingStarted();
        }

        protected override void OnDisappearingFinished()
        {
            base.OnDisappearingFinished();

            // Cleared so that when the page appears again toggles are ignored until a fresh read
            // succeeds.
            mAnimFlag = false; // 스위치 애니메이션 비활성화

            // Dropping the content lets the next OnAppearingStarted rebuild the whole layout with
            // current theme and watch data.
            Content = null;
        }

        /**
         * 화면 레이아웃 생성이 완료됐는지를 체크
         */
        public override bool VerifyLayoutCompletion()
        {
            return VerifyStackLayoutCompletion();
        }
    }
}
