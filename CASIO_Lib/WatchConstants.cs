namespace CASIO_Lib
{
    /// <summary>
    /// Constants shared by the library and the app: watch models, the characteristics the
    /// library reads and writes, their results, and battery levels.
    /// </summary>
    public static class WatchConstants
    {
        /// <summary>
        /// Watch models. The six models the app has pages for are QXMD1, QXMD5, QXN900, QXR500,
        /// QXR510 and QXR550.
        /// </summary>
        public enum WatchModel
        {
            QXMD1,
            QXMD5,
            QXN900,
            QXR500,
            QXR510,
            QXR550,
            QXMD_9,
            QXR_501,
            EQWM61,
            EQWB51,
            EQW_T1060,
            ECB10,
            ECW20,
            GA110,
            GA200,
            GA500,
            GBA400,
            PROTREK01,
            PROTREKRCS10A,
            PRW6600,
            PRW6900,
            QW_5000,
            QW_5001,
            QW_5002,
            WSDF20,
            WSDF30,
        }

        /// <summary>
        /// What a read or write is about: one characteristic per target (and index).
        /// </summary>
        public enum GattTarget
        {
            /// <summary>Basic settings (12/24 h, date order, light, schedule timer).</summary>
            GATT_TIME_12_24 = 1,
            /// <summary>The watch's time state (checked against the phone).</summary>
            GATT_CLIENT_EVENT_CONFIG = 2,
            ALARM = 3,
            TARGET_TIMER_SETTING = 4,
            CountDownAlarmSettingData = 5,
            CountDownAlarmNameData = 6,
            /// <summary>Home and world city.</summary>
            WT = 7,
            SCHEDULE_TIMER = 8,
            TARGET_CONNECTION_PARAMETER = 9,
            GATT_TARGET_QXR500_B0_WATCH_CONDITION = 10,
            /// <summary>Steps to move each hand to its home position.</summary>
            HAND_SET = 11,
            /// <summary>Stopwatch target / last time.</summary>
            STWSETTING = 24,
        }

        /// <summary>The result of a read or write.</summary>
        public enum GattResult
        {
            Success,
            Failure,
        }

        /// <summary>Battery level of the watch.</summary>
        public enum BatteryLevel
        {
            Unknown,
            Empty,
            Low,
            LowBuzzer,
            MiddleLow,
            Middle,
            MiddleHigh,
            High,
            Full,
            Charge,
        }
    }

    /// <summary>Other names of watch models.</summary>
    public static class WatchModelExtensions
    {
        public const WatchConstants.WatchModel QXMD1 = WatchConstants.WatchModel.QXMD1;
    }
}
