/*
 * Holds the fixed vocabulary shared by the analytics code. It has string labels for tracked states
 * and actions, enums naming screens, connection reasons and kinds, location permission and gender,
 * and plain structs that carry permission, privacy, unit and profile choices. Nothing here runs
 * beyond the static field initializers, so declaration order matters only where enums rely on
 * implicit numbering. The structs are value types whose fields default to zero, false or null,
 * which in places differs from the named preset values.
 */
using System;

namespace AdobeAnalytics
{
    public class AdobeConstants
    {
        /// <summary>
        /// Declared without an access modifier, so it is private; with every member static, no
        /// instance is needed or can be made from outside the class.
        /// </summary>
        AdobeConstants()
        {
        }

        // Status
        public readonly static string STATE_SPLASH = "スプラッシュ";
        /// <summary>
        /// The labels are static readonly rather than const, so they are read at run time. Changing
        /// a value needs no rebuild of dependent assemblies, but these fields cannot appear in
        /// switch case labels or attribute arguments.
        /// </summary>
        public readonly static string STATE_TERMS_OF_SERVICE = "利用規約";
        public readonly static string STATE_PRIVACY_NOTICE = "プライバシーノーティス";
        public readonly static string STATE_WATCHLIST = "時計一覧";
        public readonly static string STATE_CONNECTION_WAIT = "接続待機";
        public readonly static string STATE_BLE_CONNECTIONDESCRIPTION = "BLE接続説明";
        public readonly static string STATE_HOMEVIEW = "ホーム画面";
        /// <summary>
        /// The guide labels join their words with U+3000 ideographic space rather than an ASCII
        /// space, so any code building or comparing these strings must use that same character.
        /// </summary>
        public readonly static string STATE_GUIDE_TIMEMODE = "ガイド\u3000時刻モード";
        public readonly static string STATE_GUIDE_STOPWATCH = "ガイド\u3000ストップウォッチ";
        public readonly static string STATE_GUIDE_DATARECALL = "ガイド\u3000データリコール";
        public readonly static string STATE_GUIDE_TIMER = "ガイド\u3000タイマー";
        public readonly static string STATE_GUIDE_WORLDTIME = "ガイド\u3000ワールドタイム";
        public readonly static string STATE_GUIDE_ALARM = "ガイド\u3000アラーム";
        public readonly static string STATE_SETTING_SUCCESS = "設定成功";
        public readonly static string STATE_START_TUTORIAL = "チュートリアル開始";
        public readonly static string STATE_FINISH_TUTORIAL = "チュートリアル完了";
        /// <summary>
        /// From here several STATE labels carry exactly the same text as the matching ACTION
        /// labels, for example STATE_START_WORLDTIME_SETTING and ACTION_START_WORLDTIME_SETTING, so
        /// the string alone does not tell a state from an action.
        /// </summary>
        public readonly static string STATE_START_WORLDTIME_SETTING = "ワールドタイム設定開始";
        public readonly static string STATE_START_WORLDTIME_SWITCHING = "ワールドタイム切替開始";
        public readonly static string STATE_START_ALARM_SETTING = "アラーム設定開始";
        public readonly static string STATE_START_TIMESIGNAL_SETTING = "時報設定開始";
        public readonly static string STATE_START_TIMER_SETTING = "タイマー設定開始";
        public readonly static string STATE_START_REMINDER_SETTING = "リマインダー設定開始";
        public readonly static string STATE_SUCCESS_LOCATIONINFO = "位置情報取得成功";
        public readonly static string STATE_FAILED_LOCATIONINFO = "位置情報取得失敗";
        public readonly static string STATE_DECIDED_UNIT_SETTING = "単位設定決定";
        public readonly static string STATE_DECIDED_PROFILE_SETTING = "プロフィール設定決定";
        /// <summary>
        /// Labels from here on are uppercase English words separated by spaces, unlike the Japanese
        /// labels above.
        /// </summary>
        public readonly static string STATE_SHARE_LOG = "SHARE LOG";
        public readonly static string STATE_TODAY_ACTIVITY = "TODAY ACTIVITY";
        public readonly static string STATE_ALL_ACTIVITY = "ALL ACTIVITY";
        public readonly static string STATE_TIMER_DETAIL = "TIMER DETAIL";
        public readonly static string STATE_TIMER_SETTING = "タイマー設定";
        public readonly static string STATE_STOPWATCH_SETTING = "ストップウォッチ設定";
        public readonly static string STATE_LOG_IMPORT = "LOG IMPORT";
        public readonly static string STATE_STOPWATCH_LOG = "STOP WATCH LOG";
        public readonly static string STATE_LAST_POINT = "LAST POINT";
        public readonly static string STATE_ALL_POINT = "ALL POINT";
        public readonly static string STATE_ROUTE_SETTING = "ROUTE SETTING";
        public readonly static string STATE_GPS_MODE = "GPS MODE";
        public readonly static string STATE_LAST_DATA = "LAST DATA";
        public readonly static string STATE_ALL_DATA = "ALL DATA";
        public readonly static string STATE_STOPWATCH_MODE = "STOPWATCH MODE";
        public readonly static string STATE_SPEEDMETER = "SPEEDMETER";

        // Action
        public readonly static string ACTION_APPLICATION_AUTHORITY = "アプリ権限";
        /// <summary>
        /// Action labels follow the same static readonly pattern; ACTION_APPLICATION_AUTHORITY,
        /// ACTION_SHOW_GUIDE, ACTION_FIRST_CLOCK_CONNECTION and the BLE connection and
        /// communication labels have no STATE counterpart.
        /// </summary>
        public readonly static string ACTION_TERMS_OF_SERVICE_AGREEMENT = "利用規約同意";
        public readonly static string ACTION_CONFIRM_PRIVACY_NOTICE = "プライバシーノーティス確認";
        public readonly static string ACTION_SHOW_GUIDE = "ガイド表示";
        public readonly static string ACTION_FIRST_CLOCK_CONNECTION = "初回時計接続";
        public readonly static string ACTION_START_BLE_CONNECTION = "BLE接続開始";
        public readonly static string ACTION_FINISH_BLE_CONNECTION = "BLE接続完了";
        public readonly static string ACTION_FAILED_BLE_CONNECTION = "BLE接続失敗";
        public readonly static string ACTION_START_BLE_COMMUNICATION = "BLE通信開始";
        public readonly static string ACTION_SUCCESS_BLE_COMMUNICATION = "BLE通信成功";
        public readonly static string ACTION_FAILED_BLE_COMMUNICATION = "BLE通信失敗";
        public readonly static string ACTION_START_WORLDTIME_SETTING = "ワールドタイム設定開始";
        public readonly static string ACTION_START_WORLDTIME_SWITCHING = "ワールドタイム切替開始";
        public readonly static string ACTION_START_ALARM_SETTING = "アラーム設定開始";
        public readonly static string ACTION_START_TIMESIGNAL_SETTING = "時報設定開始";
        public readonly static string ACTION_START_TIMER_SETTING = "タイマー設定開始";
        public readonly static string ACTION_START_REMINDER_SETTING = "リマインダー設定開始";
        public readonly static string ACTION_SUCCESS_LOCATIONINFO = "位置情報取得成功";
        public readonly static string ACTION_FAILED_LOCATIONINFO = "位置情報取得失敗";
        public readonly static string ACTION_DECIDED_UNIT_SETTING = "単位設定決定";
        public readonly static string ACTION_DECIDED_PROFILE_SETTING = "プロフィール設定決定";
        public readonly static string ACTION_SHARE_LOG = "SHARE LOG";
        public readonly static string ACTION_TODAY_ACTIVITY = "TODAY ACTIVITY";
        public readonly static string ACTION_ALL_ACTIVITY = "ALL ACTIVITY";
        public readonly static string ACTION_TIMER_DETAIL = "TIMER DETAIL";
        public readonly static string ACTION_TIMER_SETTING = "タイマー設定";
        public readonly static string ACTION_STOPWATCH_SETTING = "ストップウォッチ設定";
        public readonly static string ACTION_LOG_IMPORT = "LOG IMPORT";
        public readonly static string ACTION_STOPWATCH_LOG = "STOP WATCH LOG";
        public readonly static string ACTION_LAST_POINT = "LAST POINT";
        public readonly static string ACTION_ALL_POINT = "ALL POINT";
        public readonly static string ACTION_ROUTE_SETTING = "ROUTE SETTING";
        public readonly static string ACTION_GPS_MODE = "GPS MODE";
        public readonly static string ACTION_LAST_DATA = "LAST DATA";
        public readonly static string ACTION_ALL_DATA = "ALL DATA";
        public readonly static string ACTION_STOPWATCH_MODE = "STOPWATCH MODE";
        public readonly static string ACTION_SPEEDMETER = "SPEEDMETER";
        /// <summary>
        /// The last six labels are single PascalCase words with no spaces, unlike the spaced labels
        /// above.
        /// </summary>
        public readonly static string ACTION_TIME_MAY_DIFFER = "TimeMayDiffer";
        public readonly static string ACTION_BLE_TIME_CORRECT_COMPLETE_24H = "BLETimeCorrectComplete24H";
        public readonly static string ACTION_SHOW_WEB_GUIDE = "ShowWebGuide";
        public readonly static string ACTION_LINK_ACCOUNTS = "LinkAccounts";
        public readonly static string ACTION_START_SYNC_CALENDAR = "StartSyncCalendar";
        public readonly static string ACTION_AUTHORIZE_LINK_CALENDAR = "AuthorizeLinkCalendar";
    }

    /// <summary>
    /// Members have no explicit values, so each takes its position counted from zero: Splash is 0,
    /// HomeView is 6 and GuideTimeMode is 33. Inserting or reordering members shifts every later
    /// number and changes any stored or compared integer form, while appending at the end keeps
    /// existing numbers.
    /// </summary>
    public enum AdobeTrackState
    {
        Splash,
        TermsOfService,
        PrivacyNotice,
        WatchList,
        ConnectionWait,
        BLEConnectionDescription,
        HomeView,
        SettingSuccess,
        StartTutorial,
        FinishTutorial,
        StartWorldTimeSetting,
        StartWorldTimeSwitching,
        StartAlarmSetting,
        StartTimeSignalSetting,
        StartTimerSetting,
        StartReminderSetting,
        UnitSetting,
        ProfileSetting,
        ShareLog,
        TodayActivity,
        AllActivity,
        TimerDetail,
        StopwatchSetting,
        LogImport,
        StopwatchLog,
        LastPoint,
        AllPoint,
        RouteSetting,
        GPSMode,
        LastData,
        AllData,
        StopwatchMode,
        SpeedMeter,
        /// <summary>
        /// The guide members come after the other screens here, although the matching STATE_GUIDE
        /// labels sit between STATE_HOMEVIEW and STATE_SETTING_SUCCESS in AdobeConstants, so enum
        /// order does not follow label order.
        /// </summary>
        GuideTimeMode,
        GuideStopWatch,
        GuideDataRecall,
        GuideTimer,
        GuideWorldTime,
        GuideAlarm,
        /// <summary>
        /// From here the names mix casing styles, and enum member names are case-sensitive, so
        /// ToString returns each exactly as written, for example home or sr_edf_guide.
        /// </summary>
        ACTIVATE_ID_39,
        ACTIVATE_ID_40,
        A_ST_HOME_TIMEBASE_CHANGED,
        A_ST_WORLD_TIME_TOP,
        AdobeTrackStateUtilityScheduleTimerSetting,
        AppCacSetComp,
        AppReady,
        BLEHTWTSwap,
        BLE_Complete_Setting,
        CONTENT_ACCESS,
        DisplayPrivacyNotice,
        DistanceSettingg,
        EditCompleted_ConfirmationDialogBox,
        GUIDE_TOP,
        HOME_GUIDE,
        HOME_UTILITY_SCHEDULETIMER,
        HomeCityWorldCityUpdateChanged,
        HomeStopWatch,
        IdentifyConnectDevice,
        Ios_222,
        NotificationAppPairEnd,
        OpeningEvidenceGuide,
        SEND_WORLDTIME_CONFIRM,
        SETTINGS_SCHEDULE,
        STATE_WATCHSELECTMODEL_TODO,
        ScheduleTimerAccountSetting,
        ScheduleTimerCalendarSetting,
        ScheduleTimerChangeOnOff,
        Set_Watch_A_Timer,
        StateHomeGuidancePopUp,
        StopWatchSendSetting,
        StopWatchTop,
        Stopwatch,
        stopWatch,
        SuccessSendingWatchSettings,
        TutorialBluetoothCheck,
        ViewWorldtimeSend,
        Walkthrough,
        WalkthroughChargingWatch,
        WatchConnection,
        WorldTime,
        WorldTimeConfirm,
        guideConnect,
        guideSchedule,
        home,
        sr_edf_guide,
    };

    /// <summary>
    /// LinkCheck is pinned to 0 and the rest count up from it: HTCityDstSetting is 1, WTCity is 2
    /// and AlarmSetting is 6. A default ReasonOfConnection is therefore LinkCheck.
    /// </summary>
    public enum ReasonOfConnection
    {
        LinkCheck = 0,      // 接続確認
        HTCityDstSetting,   // HT都市・サマータイム設定
        WTCity,             // WT都市
        SwapHTWTCity,       // 都市切替
        BLESetting,         // 時計-BLE設定同期
        BasicSetting,       // 基本設定
        AlarmSetting,       // アラーム
        TimerSetting,       // タイマー設定
        HandSetSetting,     // 各針合わせ設定
        CityNameForHarbor,  // 港都市名変更
        STWTargetTimeSetting,// STW到達予想目標時刻設定
        ProgramTMRSetting,  // プログラムタイマー設定    
        STWControl,         // STW操作
        /// <summary>
        /// ExerciseSetting has no description comment but still takes the next number, 13.
        /// </summary>
        ExerciseSetting,
        TideData,           // 潮汐表データ設定
        SensorSetting,      // センサー設定    
        ReminderName,
        ReminderSetting,
        CountDownAlarmName,
        CountDownAlarmSetting,
        STWTargetLastTimeSetting,
        CorrectSensor,
        ModeCustomizeSetting,
        HTWTSwap,
        HOME_WT,
        WorldtimeSetting,
        CHANGE_SETTING,
        SendWorldtime,
        ManualConnection,
        SendWatchSettingToDevice,
        SettingDetail,
        Setting,
        Others,
        SendSetting,
        EditSchedule,
        StopwatchEvent,
        Ble_setting_timer,
        setting_data,
        RequestSettings,
        UtilityACTWrite,
    };
    /// <summary>
    /// Unknown is 0, so an unset or default KindOfConnection reads as Unknown. NewConnect is 1 and
    /// Reconnect is 2, and the uppercase members at the end continue from MissionLog's 9, with
    /// CONFIRMED at 10.
    /// </summary>
    public enum KindOfConnection
    {
        Unknown = 0,
        NewConnect,         // 初回接続
        Reconnect,          // 再接続
        FindMe,             // Find Me
        AutoTimeConnect,    // 時刻自動受信(定時受信)
        GetTimeConnect,     // 時刻受信
        Stopwatch,          // ストップウォッチ
        LocationPoint,      // 現在地ポイント
        LocationIndicator,  // 位置情報インジケータ
        MissionLog,         // ミッションログ取得
        CONFIRMED,
        NEW,
        AST,
        RETURN,
    }

    /// <summary>
    /// Always is 0, so default(LocationInfoState) is Always, the opposite of the Never used by
    /// ApplicationAuthority.AUTHORITY_OFF.
    /// </summary>
    public enum LocationInfoState
    {
        Always = 0,
        InActive = 1,
        Never = 2,
    };

    /// <summary>
    /// Male is 0, so a ProfileSetting whose Gender is never assigned reports Male rather than
    /// Unknown.
    /// </summary>
    public enum Gender
    {
        Male = 0,
        Female = 1,
        Unknown = 2
    };

    /// <summary>
    /// A zero-initialized ApplicationAuthority has both flags false but LocationInfo set to Always,
    /// because Always is 0; AUTHORITY_OFF instead sets LocationInfo to Never. Because AUTHORITY_OFF
    /// is a readonly struct field, assigning one of its fields directly does not compile outside a
    /// static constructor, so copy it into a local to get a modifiable value.
    /// </summary>
    public struct ApplicationAuthority
    {
        /// <summary>
        /// 通知
        /// </summary>
        public bool Notification;

        /// <summary>
        /// 写真へのアクセス
        /// </summary>
        public bool Photos;

        /// <summary>
        /// 位置情報
        /// </summary>
        public LocationInfoState LocationInfo;

        /// <summary>
        /// No permission granted.
        /// </summary>
        public static readonly ApplicationAuthority AUTHORITY_OFF = new ApplicationAuthority
        {
            Notification = false,
            Photos = false,
            LocationInfo = LocationInfoState.Never,
        };
    };

    /// <summary>
    /// All three consent flags default to false, so a new or default PrivactNotice records no
    /// consent.
    /// </summary>
    public struct PrivactNotice
    {
        /// <summary>
        /// アプリ利用状況（健康記録含む）
        /// </summary>
        public bool Analytics;

        /// <summary>
        /// マーケティング・広告配信
        /// </summary>
        public bool Marketing;

        /// <summary>
        /// 位置情報
        /// </summary>
        public bool LocationInfo;
    };

    /// <summary>
    /// Nothing restricts these strings to particular units, and in a default UnitSetting each one
    /// is null, not an empty string.
    /// </summary>
    public struct UnitSetting
    {
        public string DistanceUnit;
        public string HeightUnit;
        public string WeightUnit;
    };

    /// <summary>
    /// In a default ProfileSetting every number is 0, Gender is Male and IsActiveMapView is false,
    /// so a zero Height or BirthYear cannot be told apart from a value that was never set.
    /// </summary>
    public struct ProfileSetting
    {
        public double Height;
        public double Weight;
        public int BirthYear;
        public int BirthMonth;
        public Gender Gender;
        public int TargetSteps;
        public bool IsActiveMapView;
    };

    /// <summary>
    /// Keys of the custom context sent with an action.
    /// </summary>
    public static class AdobeParameterKey
    {
        /// <summary>
        /// Unlike the AdobeConstants labels this is const, so its text is copied into callers at
        /// compile time and can serve as a switch case label; the key's text equals its identifier
        /// name.
        /// </summary>
        public const string timer_set_time = "timer_set_time";
    }

    /// <summary>
    /// Schedule timer setting of the watch reported with the 24-hour time correction.
    /// </summary>
    public enum Skdtmr
    {
        /// <summary>
        /// NONE comes first, so it is 0, and a default Skdtmr is NONE rather than ON or OFF.
        /// </summary>
        NONE,
        ON,
        OFF,
    }
}
