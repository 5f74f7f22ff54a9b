/*
 * Sends the app's analytics events and screen views to a single native analytics implementation,
 * which Xamarin.Forms DependencyService supplies per platform. The shared Instance holds that
 * resolved implementation, and each tracking method returns early when it is missing. Action
 * methods build a string dictionary of context entries and pass it, with a fixed action constant,
 * to TrackAction. Many of them then send a screen name to TrackState. Enum values become fixed
 * label strings through the switch in TrackState and the two private Convert helpers.
 * ActionConfirmPrivacyNotice records the consent answers first and then sets opt-in or opt-out
 * through SetPrivacyState.
 */
using Xamarin.Forms;
using AdobeAnalytics.Native;
using System.Collections.Generic;

namespace AdobeAnalytics
{
    /// <summary>
    /// AdobeAnalyticsクラス
    /// </summary>
    public class AdobeMobileAnalytics
    {
        /// <summary>
        /// Null when no IAdobeAnalytics implementation is registered for the platform; every
        /// tracking method checks for this and does nothing in that case.
        /// </summary>
        readonly IAdobeAnalytics mAdobeAnalytics = null;

        /// <summary>
        /// The constructor is public, so other instances can be created besides Instance. Each
        /// instance resolves the platform implementation on its own when it is constructed.
        /// </summary>
        public AdobeMobileAnalytics()
        {
            // Resolved once when the object is built, so an implementation registered with
            // DependencyService after Instance is first created is never picked up by that
            // instance.
            mAdobeAnalytics = DependencyService.Get<IAdobeAnalytics>();
        }

        // シングルトンインスタンス
        public static AdobeMobileAnalytics Instance { get; } = new AdobeMobileAnalytics();

        // ライフサイクルの取得(自動)
        public void CollectLifecycleData()
        {
            // Tracking is skipped without error when no native implementation exists, so callers
            // need no guard of their own.
            if (mAdobeAnalytics == null)
                return;

            // The call is forwarded with no arguments, so the native implementation alone decides
            // which lifecycle data is gathered and when it is sent.
            mAdobeAnalytics.CollectLifecycleData();
        }

        // 位置情報の取得
        void TrackLocation()
        {
            // TrackLocation is private, and its only caller is ActionFinishBLEConnection when
            // isTrackLocation is true. That caller has already passed its own guard, so this check
            // is a second layer that keeps the method self-contained if it gains other callers.
            if (mAdobeAnalytics == null)
                return;

            mAdobeAnalytics.TrackLocation();
        }

        // STATEの記録
        public void TrackState(AdobeTrackState state, Dictionary<string, string> customContext = null)
        {
            // Returning before the switch means the mapping is skipped entirely when no platform
            // implementation exists, and customContext is ignored in that case.
            if (mAdobeAnalytics == null)
                return;

            // Stays null for any enum value that has no case below, and that null is still passed
            // on to TrackState.
            string stateString = null;

            // Maps each enum member to the exact text sent as the screen name. Renaming a member
            // does not change what is recorded, but editing one of the strings below changes the
            // name that reports see from then on. customContext is passed on untouched, and it may
            // be null.
            switch (state)
            {
                // The first run of cases sends Japanese labels, which reports must match character
                // for character.
                case AdobeTrackState.Splash:
                    stateString = "スプラッシュ";
                    break;

                case AdobeTrackState.TermsOfService:
                    stateString = "利用規約";
                    break;

                case AdobeTrackState.PrivacyNotice:
                    stateString = "プライバシーノーティス";
                    break;

                case AdobeTrackState.WatchList:
                    stateString = "時計一覧";
                    break;

                case AdobeTrackState.ConnectionWait:
                    stateString = "接続待機";
                    break;

                case AdobeTrackState.BLEConnectionDescription:
                    stateString = "BLE接続説明";
                    break;

                // HomeView and the lower-case home member further down are separate members with
                // different labels, so they are recorded under two different names.
                case AdobeTrackState.HomeView:
                    stateString = "ホーム画面";
                    break;

                case AdobeTrackState.SettingSuccess:
                    stateString = "設定成功";
                    break;

                case AdobeTrackState.StartTutorial:
                    stateString = "チュートリアル開始";
                    break;

                case AdobeTrackState.FinishTutorial:
                    stateString = "チュートリアル完了";
                    break;

                // Calling TrackState with AdobeTrackState.StartWorldTimeSetting goes through this
                // mapping, but ActionStartWorldTimeSetting sends its screen view with a constant
                // directly and bypasses this switch. The two recorded texts agree only if that
                // constant holds the same label.
                case AdobeTrackState.StartWorldTimeSetting:
                    stateString = "ワールドタイム設定開始";
                    break;

                case AdobeTrackState.StartWorldTimeSwitching:
                    stateString = "ワールドタイム切替開始";
                    break;

                case AdobeTrackState.StartAlarmSetting:
                    stateString = "アラーム設定開始";
                    break;

                case AdobeTrackState.StartTimeSignalSetting:
                    stateString = "時報設定開始";
                    break;

                case AdobeTrackState.StartTimerSetting:
                    stateString = "タイマー設定開始";
                    break;

                case AdobeTrackState.StartReminderSetting:
                    stateString = "リマインダー設定開始";
                    break;

                case AdobeTrackState.UnitSetting:
                    stateString = "単位設定";
                    break;

                case AdobeTrackState.ProfileSetting:
                    stateString = "プロフィール設定";
                    break;

                // Several labels in this run match the communication_reason text sent by the
                // corresponding Action method. For example, ROUTE SETTING, GPS MODE, STOPWATCH
                // MODE and SPEEDOMETER appear both here and in ActionRouteSetting, ActionGPSMode,
                // ActionStopwatchMode and ActionSpeedMeter.
                case AdobeTrackState.ShareLog:
                    stateString = "SHARE LOG";
                    break;

                case AdobeTrackState.TodayActivity:
                    stateString = "TODAY ACTIVITY";
                    break;

                case AdobeTrackState.AllActivity:
                    stateString = "ALL ACTIVITY";
                    break;

                case AdobeTrackState.TimerDetail:
                    stateString = "TIMER DETAIL";
                    break;

                case AdobeTrackState.StopwatchSetting:
                    stateString = "ストップウォッチ設定";
                    break;

                case AdobeTrackState.LogImport:
                    stateString = "LOG IMPORT";
                    break;

                // STOP WATCH LOG has a space inside STOP WATCH, while the StopwatchMode label
                // below writes STOPWATCH as one word. Any filter on these names has to match each
                // spelling as written.
                case AdobeTrackState.StopwatchLog:
                    stateString = "STOP WATCH LOG";
                    break;

                case AdobeTrackState.LastPoint:
                    stateString = "LAST POINT";
                    break;

                case AdobeTrackState.AllPoint:
                    stateString = "ALL POINT";
                    break;

                case AdobeTrackState.RouteSetting:
                    stateString = "ROUTE SETTING";
                    break;

                case AdobeTrackState.GPSMode:
                    stateString = "GPS MODE";
                    break;

                case AdobeTrackState.LastData:
                    stateString = "LAST DATA";
                    break;

                case AdobeTrackState.AllData:
                    stateString = "ALL DATA";
                    break;

                case AdobeTrackState.StopwatchMode:
                    stateString = "STOPWATCH MODE";
                    break;

                // The member name and the label differ here: SpeedMeter is recorded as
                // SPEEDOMETER.
                case AdobeTrackState.SpeedMeter:
                    stateString = "SPEEDOMETER";
                    break;

                case AdobeTrackState.GuideTimeMode:
                    // The separator is an ideographic (full-width) space, U+3000, not an ASCII
                    // space, so any report that filters on these names must match it exactly.
                    stateString = "ガイド\u3000時刻モード";
                    break;

                case AdobeTrackState.GuideStopWatch:
                    stateString = "ガイド\u3000ストップウォッチ";
                    break;

                case AdobeTrackState.GuideDataRecall:
                    stateString = "ガイド\u3000データリコール";
                    break;

                case AdobeTrackState.GuideTimer:
                    stateString = "ガイド\u3000タイマー";
                    break;

                case AdobeTrackState.GuideWorldTime:
                    stateString = "ガイド\u3000ワールドタイム";
                    break;

                case AdobeTrackState.GuideAlarm:
                    stateString = "ガイド\u3000アラーム";
                    break;

                // From this case to the end of the switch, each label is the member name exactly
                // as written, including its case and underscores.
                case AdobeTrackState.ACTIVATE_ID_39:
                    stateString = "ACTIVATE_ID_39";
                    break;

                case AdobeTrackState.ACTIVATE_ID_40:
                    stateString = "ACTIVATE_ID_40";
                    break;

                case AdobeTrackState.A_ST_HOME_TIMEBASE_CHANGED:
                    stateString = "A_ST_HOME_TIMEBASE_CHANGED";
                    break;

                case AdobeTrackState.A_ST_WORLD_TIME_TOP:
                    stateString = "A_ST_WORLD_TIME_TOP";
                    break;

                case AdobeTrackState.AdobeTrackStateUtilityScheduleTimerSetting:
                    stateString = "AdobeTrackStateUtilityScheduleTimerSetting";
                    break;

                case AdobeTrackState.AppCacSetComp:
                    stateString = "AppCacSetComp";
                    break;

                case AdobeTrackState.AppReady:
                    stateString = "AppReady";
                    break;

                case AdobeTrackState.BLEHTWTSwap:
                    stateString = "BLEHTWTSwap";
                    break;

                case AdobeTrackState.BLE_Complete_Setting:
                    stateString = "BLE_Complete_Setting";
                    break;

                case AdobeTrackState.CONTENT_ACCESS:
                    stateString = "CONTENT_ACCESS";
                    break;

                case AdobeTrackState.DisplayPrivacyNotice:
                    stateString = "DisplayPrivacyNotice";
                    break;

                // The label copies the member name letter for letter, so the two must be kept
                // identical if either is changed.
                case AdobeTrackState.DistanceSettingg:
                    stateString = "DistanceSettingg";
                    break;

                case AdobeTrackState.EditCompleted_ConfirmationDialogBox:
                    stateString = "EditCompleted_ConfirmationDialogBox";
                    break;

                case AdobeTrackState.GUIDE_TOP:
                    stateString = "GUIDE_TOP";
                    break;

                case AdobeTrackState.HOME_GUIDE:
                    stateString = "HOME_GUIDE";
                    break;

                case AdobeTrackState.HOME_UTILITY_SCHEDULETIMER:
                    stateString = "HOME_UTILITY_SCHEDULETIMER";
                    break;

                case AdobeTrackState.HomeCityWorldCityUpdateChanged:
                    stateString = "HomeCityWorldCityUpdateChanged";
                    break;

                case AdobeTrackState.HomeStopWatch:
                    stateString = "HomeStopWatch";
                    break;

                case AdobeTrackState.IdentifyConnectDevice:
                    stateString = "IdentifyConnectDevice";
                    break;

                case AdobeTrackState.Ios_222:
                    stateString = "Ios_222";
                    break;

                case AdobeTrackState.NotificationAppPairEnd:
                    stateString = "NotificationAppPairEnd";
                    break;

                case AdobeTrackState.OpeningEvidenceGuide:
                    stateString = "OpeningEvidenceGuide";
                    break;

                case AdobeTrackState.SEND_WORLDTIME_CONFIRM:
                    stateString = "SEND_WORLDTIME_CONFIRM";
                    break;

                case AdobeTrackState.SETTINGS_SCHEDULE:
                    stateString = "SETTINGS_SCHEDULE";
                    break;

                case AdobeTrackState.STATE_WATCHSELECTMODEL_TODO:
                    stateString = "STATE_WATCHSELECTMODEL_TODO";
                    break;

                case AdobeTrackState.ScheduleTimerAccountSetting:
                    stateString = "ScheduleTimerAccountSetting";
                    break;

                case AdobeTrackState.ScheduleTimerCalendarSetting:
                    stateString = "ScheduleTimerCalendarSetting";
                    break;

                case AdobeTrackState.ScheduleTimerChangeOnOff:
                    stateString = "ScheduleTimerChangeOnOff";
                    break;

                case AdobeTrackState.Set_Watch_A_Timer:
                    stateString = "Set_Watch_A_Timer";
                    break;

                case AdobeTrackState.StateHomeGuidancePopUp:
                    stateString = "StateHomeGuidancePopUp";
                    break;

                case AdobeTrackState.StopWatchSendSetting:
                    stateString = "StopWatchSendSetting";
                    break;

                case AdobeTrackState.StopWatchTop:
                    stateString = "StopWatchTop";
                    break;

                // Stopwatch and stopWatch are distinct members that differ only in case. Each
                // keeps its own casing in the recorded label, so reports count them as two
                // separate screens.
                case AdobeTrackState.Stopwatch:
                    stateString = "Stopwatch";
                    break;

                case AdobeTrackState.stopWatch:
                    stateString = "stopWatch";
                    break;

                case AdobeTrackState.SuccessSendingWatchSettings:
                    stateString = "SuccessSendingWatchSettings";
                    break;

                case AdobeTrackState.TutorialBluetoothCheck:
                    stateString = "TutorialBluetoothCheck";
                    break;

                case AdobeTrackState.ViewWorldtimeSend:
                    stateString = "ViewWorldtimeSend";
                    break;

                case AdobeTrackState.Walkthrough:
                    stateString = "Walkthrough";
                    break;

                case AdobeTrackState.WalkthroughChargingWatch:
                    stateString = "WalkthroughChargingWatch";
                    break;

                case AdobeTrackState.WatchConnection:
                    stateString = "WatchConnection";
                    break;

                case AdobeTrackState.WorldTime:
                    stateString = "WorldTime";
                    break;

                case AdobeTrackState.WorldTimeConfirm:
                    stateString = "WorldTimeConfirm";
                    break;

                case AdobeTrackState.guideConnect:
                    stateString = "guideConnect";
                    break;

                case AdobeTrackState.guideSchedule:
                    stateString = "guideSchedule";
                    break;

                case AdobeTrackState.home:
                    stateString = "home";
                    break;

                case AdobeTrackState.sr_edf_guide:
                    stateString = "sr_edf_guide";
                    break;

                // Falls through with stateString still null; see above.
                default:
                    break;
            }

            // 記録
            mAdobeAnalytics.TrackState(stateString, customContext);
        }

        /// <summary>
        /// The authority argument is not forwarded; the native call records the same action
        /// whatever value is passed.
        /// </summary>
        public void ActionApplicationAuthority(ApplicationAuthority authority)
        {
            // Unlike the other Action methods, no context dictionary is built and no event number
            // is attached, so this action carries no extra data at all.
            if (mAdobeAnalytics == null)
                return;

            // 記録
            mAdobeAnalytics.ActionApplicationAuthority();
        }

        // 利用規約同意
        public void ActionTermsOfServiceAgreement()
        {
            // Sends two entries, the agreement label and event101. No screen view follows, unlike
            // the setting actions further down.
            if (mAdobeAnalytics == null)
                return;

            //{terms_of_services: {利用規約同意};event: {event101}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("terms_of_services", "利用規約同意");
            // The same "&&events" key is used in every action that reports an event number; since
            // Dictionary.Add throws on a duplicate key, each context can carry only one event
            // entry.
            context.Add("&&events", "event101");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_TERMS_OF_SERVICE_AGREEMENT, context);
        }

        // 通知確認完了
        public void ActionConfirmPrivacyNotice(PrivactNotice privacyNotice)
        {
            // privacyNotice is read without a null check, so a null argument throws
            // NullReferenceException once the guard has passed. TrackAction runs before
            // SetPrivacyState, so the consent action reaches the native side before the privacy
            // status is changed. Only the Marketing flag decides between OptIn and OptOut; the
            // Analytics and LocationInfo flags are recorded but change nothing.
            if (mAdobeAnalytics == null)
                return;

            //{agree_analytics: {稼働状況分析同意};agree_marketing: {マーケティング分析同意} agree_location_info: {位置情報活用同意} ; event: {event102}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            // Each flag is recorded as an agree or refuse label rather than true/false, so all
            // three keys are always present in the context.
            string analytics = privacyNotice.Analytics ? "稼働状況分析同意" : "稼働状況分析拒否";
            // For example, Analytics true, Marketing false and LocationInfo true give the agree
            // label for agree_analytics, the refuse label for agree_marketing and the agree label
            // for agree_location_info. The later call then sets OptOut.
            context.Add("agree_analytics", analytics);
            string marketing = privacyNotice.Marketing ? "マーケティング分析同意" : "マーケティング分析拒否";
            context.Add("agree_marketing", marketing);
            string locationInfo = privacyNotice.LocationInfo ? "位置情報活用同意" : "位置情報活用拒否";
            context.Add("agree_location_info", locationInfo);
            // Keys starting with "&&" are passed to the analytics service as reserved variables
            // rather than custom context; "&&events" carries the event number counted for this
            // action.
            context.Add("&&events", "event102");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_CONFIRM_PRIVACY_NOTICE, context);

            // 通知同意確認
            SetPrivacyState(privacyNotice.Marketing ? PrivacyStatus.OptIn : PrivacyStatus.OptOut);
        }

        // ガイドの表示
        public void ActionShowGuide()
        {
            // Only the event entry is sent. There is no TrackState call, so showing the guide adds
            // no screen view.
            if (mAdobeAnalytics == null)
                return;

            //{event: {event106}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("&&events", "event106");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_SHOW_GUIDE, context);

        }

        // 初回接続
        public void ActionFirstClockConnection(string modelName)
        {
            // The context has the same two keys as ActionStartBLEConnection, but with event103 and
            // a different action constant. The two are told apart only by action name and event
            // number.
            if (mAdobeAnalytics == null)
                return;

            //{model_name: {モデルナンバー};event: {event103} }
            Dictionary<string, string> context = new Dictionary<string, string>();
            // modelName is stored as given; a null value becomes a null context value rather than
            // an error.
            context.Add("model_name", modelName);
            context.Add("&&events", "event103");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_FIRST_CLOCK_CONNECTION, context);

        }
        // ドナドナ開始
        public void ActionStartBLEConnection(string modelName)
        {
            // Sends model_name with event104. A null modelName is stored as a null value and does
            // not throw.
            if (mAdobeAnalytics == null)
                return;

            //{model_name: {モデルナンバー};event: {event104} }
            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("model_name", modelName);
            context.Add("&&events", "event104");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_START_BLE_CONNECTION, context);
        }

        // ドナドナ完了
        public void ActionFinishBLEConnection(KindOfConnection condition, bool isTrackLocation)
        {
            // condition is never null, because ConvertKindOfConnectionToString falls back to its
            // unknown label. Location is requested only after the action has been tracked, and
            // only when isTrackLocation is true.
            if (mAdobeAnalytics == null)
                return;

            //{condition: {接続状況};event: {event105} }
            Dictionary<string, string> context = new Dictionary<string, string>();
            // 接続状況
            context.Add("condition", ConvertKindOfConnectionToString(condition));
            context.Add("&&events", "event105");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_FINISH_BLE_CONNECTION, context);

            // 位置情報記録
            if (isTrackLocation)
                TrackLocation();
        }

        // ドナドナ失敗
        public void ActionFailedBLEConnection()
        {
            // This connection failure sends event110 with no reason or model. The communication
            // failure in ActionFailedBLECommunication sends event109 instead.
            if (mAdobeAnalytics == null)
                return;

            // {event:{イベント110}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("&&events", "event110");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_FAILED_BLE_CONNECTION, context);
        }

        // 通信開始
        public void ActionStartBLECommunication(string modelName, ReasonOfConnection connection, string eventName = "event108")
        {
            // eventName defaults to event108, but a caller may pass any string, including null,
            // and it is stored as the event entry. For example, modelName "M1" with
            // ReasonOfConnection.AlarmSetting sends the alarm-setting label as
            // communication_reason, model_name "M1" and &&events event108.
            if (mAdobeAnalytics == null)
                return;

            //{model_name: {モデルナンバー};communication_reason{通信理由};event: {event108}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            //通信理由
            string reason = ConvertReasonOfConnectionToString(connection);
            // reason is null when connection has no case in the converter. Dictionary allows null
            // values, so that case is recorded as a null communication_reason and does not throw.
            context.Add("communication_reason", reason);
            //モデルナンバー
            context.Add("model_name", modelName);
            //イベント
            context.Add("&&events", eventName);

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_START_BLE_COMMUNICATION, context);
        }

        // 通信終了
        public void ActionSuccessBLECommunication(Dictionary<string, string> context = null, string eventName = "event118")
        {
            // The caller's entries are copied first and the event entry is added last. For
            // example, context {watch: A} with the default event gives details {watch: A,
            // &&events: event118}, and a null context gives only {&&events: event118}.
            if (mAdobeAnalytics == null)
                return;

            //{event:{イベント118}, ({event追加=内容 })}
            Dictionary<string, string> details = new Dictionary<string, string>();
            // A null context is allowed and yields a call carrying only the event entry. Entries
            // are copied so the caller's dictionary is never modified.
            if (context != null)
            {
                // Enumeration order of the caller's dictionary carries over into details. The copy
                // uses the default string comparer whatever comparer the caller's dictionary had.
                foreach (KeyValuePair<string, string> entry in context)
                {
                    // Throws ArgumentException if the caller already supplied "&&events", because
                    // the event entry is added after the copy loop.
                    details.Add(entry.Key, entry.Value);
                }
            }
            // event
            details.Add("&&events", eventName);

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_SUCCESS_BLE_COMMUNICATION, details);
        }

        // 通信失敗
        public void ActionFailedBLECommunication()
        {
            // Sends event109 only. No model or reason is attached, so failures cannot be split by
            // reason in this record.
            if (mAdobeAnalytics == null)
                return;

            // {event:{イベント109}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("&&events", "event109");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_FAILED_BLE_COMMUNICATION, context);
        }

        // ワールドタイム設定
        public void ActionStartWorldTimeSetting(string homeTime, string worldTime)
        {
            // Makes two native calls: an action with the city context, then a screen view with no
            // context. homeTime and worldTime are stored as given, so null city names become null
            // values.
            if (mAdobeAnalytics == null)
                return;

            // ワールドタイム設定
            //{communication_reason: {ワールドタイム設定};home_time_city: {都市};world_time_city: {都市};event: {event111}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            // 通信理由
            context.Add("communication_reason", "ワールドタイム設定");
            // HT
            context.Add("home_time_city", homeTime);
            // WT
            context.Add("world_time_city", worldTime);
            // イベント
            context.Add("&&events", "event111");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_START_WORLDTIME_SETTING, context);

            // 記録
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_START_WORLDTIME_SETTING, null);
        }

        // ワールドタイム切替
        public void ActionStartWorldTimeSwitching(string homeTime, string worldTime)
        {
            // Has the same shape as ActionStartWorldTimeSetting. Only the communication_reason
            // label, event112 and the two constants differ, so a change to the context keys of one
            // usually needs the same change in the other.
            if (mAdobeAnalytics == null)
                return;

            // ワールドタイム切替
            //{communication_reason: {ワールドタイム切替};home_time_city: {都市};world_time_city: {都市};event: {event112}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            // 通信理由
            context.Add("communication_reason", "ワールドタイム切替");
            // HT
            context.Add("home_time_city", homeTime);
            // WT
            context.Add("world_time_city", worldTime);
            // イベント
            context.Add("&&events", "event112");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_START_WORLDTIME_SWITCHING, context);

            // 記録
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_START_WORLDTIME_SWITCHING, null);

        }

        // アラーム設定
        public void ActionStartAlarmSeting(int alarmNumber)
        {
            // No event entry is added here, unlike the world time actions. alarmNumber is
            // converted with int.ToString, so 3 is sent as "3", and no range check is made on it.
            if (mAdobeAnalytics == null)
                return;

            // アラーム設定開始
            //{communication_reason: {アラーム設定};set_alarm_num: {設定したアラーム番号}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            // 通信理由
            context.Add("communication_reason", "アラーム設定");
            // アラーム番号
            context.Add("set_alarm_num", alarmNumber.ToString());

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_START_ALARM_SETTING, context);

            // 記録
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_START_ALARM_SETTING, null);
        }

        // 時報設定
        public void ActionStartTimeSignalSetting()
        {
            // Follows the same pattern as the timer and reminder methods below: a fixed
            // communication_reason, then an action, then a screen view with no context.
            if (mAdobeAnalytics == null)
                return;

            // 時報
            //{communication_reason: {時報設定}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("communication_reason", "時報設定");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_START_TIMESIGNAL_SETTING, context);

            // 記録
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_START_TIMESIGNAL_SETTING, null);
        }

        // タイマー設定
        public void ActionStartTimerSetting()
        {
            // ActionTimerSetting further down sends the same communication_reason label, but under
            // its own action and state constants. Which of the two a screen calls decides the
            // action name that is recorded.
            if (mAdobeAnalytics == null)
                return;

            // タイマー
            //{communication_reason: {タイマー設定}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("communication_reason", "タイマー設定");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_START_TIMER_SETTING, context);

            // 記録
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_START_TIMER_SETTING, null);
        }

        // リマインダー設定
        public void ActionStartReminderSetting()
        {
            // The communication_reason label written here matches the ReminderSetting label in
            // ConvertReasonOfConnectionToString, so both paths report this reason with identical
            // text.
            if (mAdobeAnalytics == null)
                return;

            //リマインダー設定
            //{communication_reason: {リマインダー設定}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("communication_reason", "リマインダー設定");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_START_REMINDER_SETTING, context);

            // 記録
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_START_REMINDER_SETTING, null);
        }

        // 位置情報送信成功
        public void ActionSuccessLocationInfo()
        {
            // This success sends only event116. The failure counterpart adds a geo_condition entry
            // with the reason.
            if (mAdobeAnalytics == null)
                return;

            // 位置情報送信成功
            //{event: {イベント116}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("&&events", "event116");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_SUCCESS_LOCATIONINFO, context);
        }

        // 位置情報失敗
        public void ActionFailedLocationInfo(string reason)
        {
            // Sends event117 together with the caller's reason text.
            if(mAdobeAnalytics == null)
                return;

            // 位置情報送信失敗
            //{event: {イベント117}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("&&events", "event117");
            // reason is stored as given; null becomes a null context value.
            context.Add("geo_condition", reason);

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_FAILED_LOCATIONINFO, context);
        }

        // 決定した時刻表示単位アナリティクス記録
        public void ActionDecidedUnitSetting(UnitSetting setting)
        {
            // setting is dereferenced without a null check, so a null UnitSetting throws after the
            // guard has passed. No event entry or screen view is sent with these unit values.
            if (mAdobeAnalytics == null)
                return;

            //{distance_unit:{距離単位設定};height_unit：{身長単位設定};weight_unit: {体重単位設定}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            // These three values are taken straight from UnitSetting, so a null unit string
            // becomes a null context value.
            context.Add("distance_unit", setting.DistanceUnit);
            context.Add("height_unit", setting.HeightUnit);
            context.Add("weight_unit", setting.WeightUnit);

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_DECIDED_UNIT_SETTING, context);
        }

        // プロフィール設定
        public void ActionDecideProfileSetting(ProfileSetting setting)
        {
            // Reads ProfileSetting into eight string entries, with a null setting throwing after
            // the guard. For example, Gender.Female with IsActiveMapView false gives gender
            // "female" and activity_map_view "off", alongside the fixed communication_reason
            // label.
            if (mAdobeAnalytics == null)
                return;

            //{communication_reason: {プロフィール設定};height:{身長};weight：{体重};birthyear: {誕生日の年};birthmonth: {誕生日の月};gender: {性別};target_steps: {目標歩数};activity_map_view: {アクティビティーマップ}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("communication_reason", "プロフィール設定");
            // Numeric values use ToString() with the current culture, so the decimal separator can
            // differ between devices if these are non-integer types.
            context.Add("height", setting.Height.ToString());
            context.Add("weight", setting.Weight.ToString());
            context.Add("birthyear", setting.BirthYear.ToString());
            context.Add("birthmonth", setting.BirthMonth.ToString());
            // The initial value is always overwritten by the switch below; any Gender other than
            // Male or Female is sent as "unknown".
            string gender = "male";
            switch (setting.Gender)
            {
                case Gender.Male:
                    gender = "male";
                    break;

                case Gender.Female:
                    gender = "female";
                    break;

                default:
                    gender = "unknown";
                    break;
            }
            context.Add("gender", gender);
            // TargetSteps is sent through ToString with no range check, so 8000 is sent as "8000".
            context.Add("target_steps", setting.TargetSteps.ToString());
            // A bool is reported as on/off to match the other labels rather than as True/False.
            context.Add("activity_map_view", setting.IsActiveMapView ? "on" : "off");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_DECIDED_PROFILE_SETTING, context);
        }

        // SHARE LOG
        public void ActionShareLog()
        {
            // Share log, today activity, all activity, stopwatch log, last point, all point, last
            // data and all data send their action with a null context. Timer detail, timer
            // setting, stopwatch setting, log import, route setting, GPS mode, stopwatch mode and
            // speedometer send a communication_reason instead.
            if (mAdobeAnalytics == null)
                return;

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_SHARE_LOG, null);

            // 遷移ログ
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_SHARE_LOG, null);
        }

        // TODAY ACTIVITY
        public void ActionTodayActivity()
        {
            // The null context leaves the native TrackAction to handle a missing dictionary. The
            // screen view follows with no context either.
            if (mAdobeAnalytics == null)
                return;

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_TODAY_ACTIVITY, null);

            // 遷移ログ
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_TODAY_ACTIVITY, null);
        }

        // ALL ACTIVITY
        public void ActionAllActivity()
        {
            if (mAdobeAnalytics == null)
                return;

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_ALL_ACTIVITY, null);

            // 遷移ログ
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_ALL_ACTIVITY, null);
        }

        // TIMER DETAIL
        public void ActionTimerDetail()
        {
            // Unlike the other view actions that pass null, this one builds a one-entry context.
            if (mAdobeAnalytics == null)
                return;

            Dictionary<string, string> context = new Dictionary<string, string>();
            // The screen name doubles as communication_reason for this action, while the screen
            // view below is sent with no context.
            context.Add("communication_reason", "TIMER DETAIL");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_TIMER_DETAIL, context);

            // 遷移ログ
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_TIMER_DETAIL, null);
        }

        // タイマー設定
        public void ActionTimerSetting()
        {
            // Uses the same communication_reason label as ActionStartTimerSetting, but its own
            // action and state constants, so the two calls are recorded as separate actions.
            if (mAdobeAnalytics == null)
                return;

            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("communication_reason", "タイマー設定");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_TIMER_SETTING, context);

            // 遷移ログ
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_TIMER_SETTING, null);
        }

        // ストップウォッチ設定
        public void ActionStopwatchSetting()
        {
            // The communication_reason is the same Japanese label that the StopwatchSetting case
            // in TrackState maps to.
            if (mAdobeAnalytics == null)
                return;

            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("communication_reason", "ストップウォッチ設定");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_STOPWATCH_SETTING, context);

            // 遷移ログ
            mAdobeAnalytics.TrackState(AdobeConstants.ACTION_STOPWATCH_SETTING, null);
        }

        // LOG IMPORT
        public void ActionLogImport()
        {
            // The communication_reason text equals the LogImport screen label in the TrackState
            // switch.
            if (mAdobeAnalytics == null)
                return;

            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("communication_reason", "LOG IMPORT");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_LOG_IMPORT, context);

            // 遷移ログ
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_LOG_IMPORT, null);
        }

        // STOP WATCH LOG
        public void ActionStopwatchLog()
        {
            // Sends no context, so only the action name identifies this event.
            if (mAdobeAnalytics == null)
                return;

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_STOPWATCH_LOG, null);

            // 遷移ログ
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_STOPWATCH_LOG, null);
        }

        // LAST POINT
        public void ActionLastPoint()
        {
            if (mAdobeAnalytics == null)
                return;

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_LAST_POINT, null);

            // 遷移ログ
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_LAST_POINT, null);
        }

        // ALL POINT
        public void ActionAllPoint()
        {
            if (mAdobeAnalytics == null)
                return;

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_ALL_POINT, null);

            // 遷移ログ
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_ALL_POINT, null);
        }

        // ROUTE SETTING
        public void ActionRouteSetting()
        {
            // ROUTE SETTING is both the communication_reason here and the RouteSetting label in
            // TrackState.
            if (mAdobeAnalytics == null)
                return;

            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("communication_reason", "ROUTE SETTING");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_ROUTE_SETTING, context);

            // 遷移ログ
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_ROUTE_SETTING, null);
        }

        // GPS MODE
        public void ActionGPSMode()
        {
            // GPS MODE is both the communication_reason here and the GPSMode label in TrackState.
            if (mAdobeAnalytics == null)
                return;

            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("communication_reason", "GPS MODE");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_GPS_MODE, context);

            // 遷移ログ
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_GPS_MODE, null);
        }

        // LAST DATA
        public void ActionLastData()
        {
            if (mAdobeAnalytics == null)
                return;

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_LAST_DATA, null);

            // 遷移ログ
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_LAST_DATA, null);
        }

        // ALL DATA
        public void ActionAllData()
        {
            if (mAdobeAnalytics == null)
                return;

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_ALL_DATA, null);

            // 遷移ログ
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_ALL_DATA, null);
        }

        // STOPWATCH MODE
        public void ActionStopwatchMode()
        {
            // STOPWATCH MODE is written as one word here, unlike STOP WATCH LOG in the stopwatch
            // log screen label.
            if (mAdobeAnalytics == null)
                return;

            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("communication_reason", "STOPWATCH MODE");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_STOPWATCH_MODE, context);

            // 遷移ログ
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_STOPWATCH_MODE, null);
        }

        // SPEEDOMETER
        public void ActionSpeedMeter()
        {
            // SPEEDOMETER is sent as the reason even though the method and the enum member are
            // named SpeedMeter.
            if (mAdobeAnalytics == null)
                return;

            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("communication_reason", "SPEEDOMETER");

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_SPEEDMETER, context);

            // 遷移ログ
            mAdobeAnalytics.TrackState(AdobeConstants.STATE_SPEEDMETER, null);
        }

        // 時刻ずれ確認の応答
        public void ActionTimeMayDiffer(bool syncNow)
        {
            // syncNow goes through bool.ToString, which gives "True" or "False" with a capital
            // letter. This differs from the on/off labels used for activity_map_view.
            if (mAdobeAnalytics == null)
                return;

            //{sync_now: {今すぐ合わせる}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("sync_now", syncNow.ToString());

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_TIME_MAY_DIFFER, context);
        }

        // 24時間ごとの時刻修正完了
        public void ActionBLETimeCorrectComplete24H(Skdtmr skdtmr, int accounts, int schedules)
        {
            // accounts and schedules are plain int strings, so 2 and 15 are sent as "2" and "15".
            // skdtmr is sent as whatever its ToString returns, and none of the three values is
            // range checked.
            if (mAdobeAnalytics == null)
                return;

            //{skdtmr: {スケジュールタイマー設定};accounts: {アカウント数};schedules: {予定数}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("skdtmr", skdtmr.ToString());
            context.Add("accounts", accounts.ToString());
            context.Add("schedules", schedules.ToString());

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_BLE_TIME_CORRECT_COMPLETE_24H, context);
        }

        // Webガイドの表示
        public void ActionShowWebGuide()
        {
            // An empty dictionary is passed rather than null, so the native side always receives a
            // context object, one with no entries.
            if (mAdobeAnalytics == null)
                return;

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_SHOW_WEB_GUIDE, new Dictionary<string, string>());
        }

        // カレンダーアカウントの連携
        public void ActionLinkAccounts(int accounts)
        {
            // The account count is sent as an int string with no range check, so 0 is sent as "0".
            if (mAdobeAnalytics == null)
                return;

            //{accounts: {アカウント数}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("accounts", accounts.ToString());

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_LINK_ACCOUNTS, context);
        }

        // カレンダー同期開始
        public void ActionStartSyncCalendar()
        {
            // Like ActionShowWebGuide, this passes an empty dictionary rather than null.
            if (mAdobeAnalytics == null)
                return;

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_START_SYNC_CALENDAR, new Dictionary<string, string>());
        }

        // カレンダー連携の許可
        public void ActionAuthorizeLinkCalendar(bool authorized)
        {
            // authorized is sent through bool.ToString, so "True" or "False".
            if (mAdobeAnalytics == null)
                return;

            //{authorized: {許可}}
            Dictionary<string, string> context = new Dictionary<string, string>();
            context.Add("authorized", authorized.ToString());

            // 記録
            mAdobeAnalytics.TrackAction(AdobeConstants.ACTION_AUTHORIZE_LINK_CALENDAR, context);
        }

        /// <summary>
        /// Nothing is cached here, so each call asks the native implementation again and returns
        /// its value unchanged.
        /// </summary>
        public PrivacyStatus GetPrivactState()
        {
            // Unlike the tracking methods, this does not check for a missing native
            // implementation, so it throws NullReferenceException when none was registered.
            return mAdobeAnalytics.GetPrivactState();
        }

        /// <summary>
        /// ActionConfirmPrivacyNotice calls this with OptIn or OptOut only, but any PrivacyStatus
        /// passed directly is forwarded unchanged.
        /// </summary>
        public void SetPrivacyState(PrivacyStatus status)
        {
            // Has no null check either; ActionConfirmPrivacyNotice reaches this only after its own
            // check has passed, but a direct caller has no such guard.
            mAdobeAnalytics.SetPrivacyState(status);
        }

        /// <summary>
        /// Converts the connection kind to the label stored under "condition". Unknown and any
        /// unlisted value both map to the unknown label, so this never returns null.
        /// </summary>
        string ConvertKindOfConnectionToString(KindOfConnection connection)
        {
            // Starts as null, but every path through the switch assigns a label, so the null is
            // never returned.
            string connect = null;
            // For example, KindOfConnection.Reconnect yields the plain reconnect label, while
            // Stopwatch, MissionLog and the two location cases each yield a reconnect label that
            // names their own feature.
            switch (connection)
            {
                case KindOfConnection.AutoTimeConnect:
                    connect = "自動時刻合わせ";
                    break;
                case KindOfConnection.FindMe:
                    connect = "携帯探索";
                    break;
                case KindOfConnection.GetTimeConnect:
                    connect = "手動時刻合わせ";
                    break;
                case KindOfConnection.LocationIndicator:
                    connect = "ロケーションインジケーター（ロケーションポイント以外）再接続";
                    break;
                case KindOfConnection.LocationPoint:
                    connect = "ロケーションインジケーター（ロケーションポイント）再接続";
                    break;
                case KindOfConnection.MissionLog:
                    connect = "ミッションログ再接続";
                    break;
                case KindOfConnection.NewConnect:
                    connect = "新規接続（アプリに初回登録時）";
                    break;
                case KindOfConnection.Reconnect:
                    connect = "再接続";
                    break;
                case KindOfConnection.Stopwatch:
                    connect = "ストップウォッチ再接続";
                    break;
                // The last four named cases send the member name itself as the label, unlike the
                // Japanese labels above them.
                case KindOfConnection.CONFIRMED:
                    connect = "CONFIRMED";
                    break;
                case KindOfConnection.NEW:
                    connect = "NEW";
                    break;
                case KindOfConnection.AST:
                    connect = "AST";
                    break;
                case KindOfConnection.RETURN:
                    connect = "RETURN";
                    break;
                // Unknown shares the default branch, so a value added to the enum later is
                // reported as unknown until a case is written for it.
                case KindOfConnection.Unknown:
                default:
                    connect = "不明";
                    break;
            }
            return connect;
        }

        /// <summary>
        /// Converts the connection reason to the label stored under "communication_reason". There
        /// is no default branch, so an unlisted value returns null.
        /// </summary>
        string ConvertReasonOfConnectionToString(ReasonOfConnection connection)
        {
            // Starts as null and is returned unchanged for any value that has no case below.
            string reasonOfConnection = null;
            // Several labels match text written directly elsewhere in this class. For example,
            // AlarmSetting, TimerSetting and ReminderSetting give the same Japanese strings that
            // ActionStartAlarmSeting, ActionStartTimerSetting and ActionStartReminderSetting store
            // as communication_reason.
            switch (connection)
            {
                case ReasonOfConnection.LinkCheck:
                    reasonOfConnection = "リンクチェック";
                    break;
                case ReasonOfConnection.HTCityDstSetting:
                    reasonOfConnection = "HomeTime都市 DST設定";
                    break;
                case ReasonOfConnection.WTCity:
                    reasonOfConnection = "WorldTime都市の設定";
                    break;
                case ReasonOfConnection.SwapHTWTCity:
                    reasonOfConnection = "HT-WT都市入れ替え設定";
                    break;
                case ReasonOfConnection.BLESetting:
                    reasonOfConnection = "BLE設定";
                    break;
                case ReasonOfConnection.BasicSetting:
                    reasonOfConnection = "基本設定";
                    break;
                case ReasonOfConnection.AlarmSetting:
                    reasonOfConnection = "アラーム設定";
                    break;
                case ReasonOfConnection.TimerSetting:
                    reasonOfConnection = "タイマー設定";
                    break;
                case ReasonOfConnection.HandSetSetting:
                    reasonOfConnection = "HandSet設定";
                    break;
                case ReasonOfConnection.CityNameForHarbor:
                    reasonOfConnection = "港都市名設定";
                    break;
                case ReasonOfConnection.STWTargetTimeSetting:
                    reasonOfConnection = "ストップウォッチ ターゲットタイム設定";
                    break;
                case ReasonOfConnection.ProgramTMRSetting:
                    reasonOfConnection = "プログラムTMR設定";
                    break;
                case ReasonOfConnection.STWControl:
                    reasonOfConnection = "ストップウォッチコントロール";
                    break;
                case ReasonOfConnection.ExerciseSetting:
                    reasonOfConnection = "エクササイズ設定";
                    break;
                case ReasonOfConnection.TideData:
                    reasonOfConnection = "潮汐データ設定";
                    break;
                case ReasonOfConnection.SensorSetting:
                    reasonOfConnection = "センサー設定";
                    break;
                case ReasonOfConnection.ReminderName:
                    reasonOfConnection = "リマインダー名の設定";
                    break;
                case ReasonOfConnection.ReminderSetting:
                    reasonOfConnection = "リマインダー設定";
                    break;
                case ReasonOfConnection.CountDownAlarmName:
                    reasonOfConnection = "カウントダウンアラーム名の設定";
                    break;
                case ReasonOfConnection.CountDownAlarmSetting:
                    reasonOfConnection = "カウントダウンアラーム設定";
                    break;
                case ReasonOfConnection.STWTargetLastTimeSetting:
                    reasonOfConnection = "ストップウォッチ ラストタイム設定";
                    break;
                case ReasonOfConnection.CorrectSensor:
                    reasonOfConnection = "カレントセンサー設定";
                    break;
                case ReasonOfConnection.ModeCustomizeSetting:
                    reasonOfConnection = "モードカスタマイズ設定";
                    break;
                // From HTWTSwap to the end of the switch, each label is the member name exactly as
                // written.
                case ReasonOfConnection.HTWTSwap:
                    reasonOfConnection = "HTWTSwap";
                    break;
                case ReasonOfConnection.HOME_WT:
                    reasonOfConnection = "HOME_WT";
                    break;
                case ReasonOfConnection.WorldtimeSetting:
                    reasonOfConnection = "WorldtimeSetting";
                    break;
                case ReasonOfConnection.CHANGE_SETTING:
                    reasonOfConnection = "CHANGE_SETTING";
                    break;
                case ReasonOfConnection.SendWorldtime:
                    reasonOfConnection = "SendWorldtime";
                    break;
                case ReasonOfConnection.ManualConnection:
                    reasonOfConnection = "ManualConnection";
                    break;
                case ReasonOfConnection.SendWatchSettingToDevice:
                    reasonOfConnection = "SendWatchSettingToDevice";
                    break;
                case ReasonOfConnection.SettingDetail:
                    reasonOfConnection = "SettingDetail";
                    break;
                case ReasonOfConnection.Setting:
                    reasonOfConnection = "Setting";
                    break;
                case ReasonOfConnection.Others:
                    reasonOfConnection = "Others";
                    break;
                case ReasonOfConnection.SendSetting:
                    reasonOfConnection = "SendSetting";
                    break;
                case ReasonOfConnection.EditSchedule:
                    reasonOfConnection = "EditSchedule";
                    break;
                case ReasonOfConnection.StopwatchEvent:
                    reasonOfConnection = "StopwatchEvent";
                    break;
                case ReasonOfConnection.Ble_setting_timer:
                    reasonOfConnection = "Ble_setting_timer";
                    break;
                case ReasonOfConnection.setting_data:
                    reasonOfConnection = "setting_data";
                    break;
                case ReasonOfConnection.RequestSettings:
                    reasonOfConnection = "RequestSettings";
                    break;
                case ReasonOfConnection.UtilityACTWrite:
                    reasonOfConnection = "UtilityACTWrite";
                    break;
            }
            // A value with no case returns null here, and ActionStartBLECommunication stores that
            // null directly as communication_reason.
            return reasonOfConnection;
        }
    }
}
