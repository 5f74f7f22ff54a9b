/*
 * Persists the app's settings and per-watch records in one Realm database file, reached through a
 * single lazily created AppSettings instance whose configuration carries the schema version and
 * the migration routine. Three generic key-value tables hold booleans, ints and text under string
 * keys, and typed properties wrap them. A per-watch table keyed by watch identifier holds
 * walkthrough, 24-hour, auto-light, import-date, alert and stopwatch-target values plus the
 * counter that numbers stopwatch logs. Display history, stopwatch logs and yearly comment counts
 * have their own tables, and each database read or write opens and disposes its own Realm
 * instance, with the list-returning readers copying rows into plain objects first. SetOnce runs
 * first-launch initializers guarded by stored keys, and the demo routine rebuilds a fixed set of
 * stopwatch logs for a virtual watch.
 */
using CASIO_Lib;
using CASIO_Lib.Native;
using Realms;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace EDIFICE
{
    /// <summary>
    /// Single access point for stored settings; apart from the Realm configuration it keeps no
    /// state of its own, so every getter re-reads from the database and values survive restarts.
    /// </summary>
    public class AppSettings
    {
        #region Singleton
        /// <summary>
        /// Created on the first read of Instance and kept for the rest of the process.
        /// </summary>
        static AppSettings mInstance = null;
        public static AppSettings Instance
        {
            get
            {
                // The first caller creates the instance; later calls return the same object.
                if (mInstance == null)
                {
                    mInstance = new AppSettings();
                }
                return mInstance;
            }
        }
        private AppSettings()
        {
            // Only builds the configuration; no file is opened here. Realm calls DoMigration when
            // a file on disk carries a schema version below SCHEMA_VERSION, before the first
            // instance opened with this configuration is handed out.
            mRealmConfig = new RealmConfiguration(DATABASE_FILE_NAME) { SchemaVersion = SCHEMA_VERSION, MigrationCallback = DoMigration };
        }
        #endregion

        public void DeleteSettings()
        {
            // Removes the database file named by DATABASE_FILE_NAME, taking every flag, history
            // row, stopwatch log and per-watch record with it; only the file name of this
            // configuration matters for the deletion.
            Realms.Realm.DeleteRealm(new RealmConfiguration(DATABASE_FILE_NAME));
        }

        #region DA履歴
        /// <summary>
        /// Persisted as its int value in StopwatchLogRealmObject and WatchInfo rows, so the numbers
        /// 0 and 1 are part of the stored data and must not change.
        /// </summary>
        public enum DistanceUnit
        {
            Km = 0,
            Mile = 1
        }

        #region DAHistory
        /// <summary>
        /// Preserve keeps the members from being stripped by the linker, since Realm reaches the
        /// properties through reflection.
        /// </summary>
        [Preserve(AllMembers = true)]
        public class DAHistory : RealmObject
        {
            /// <summary>
            /// Persisted through TypeAsInt, so each member's number is what is on disk.
            /// </summary>
            public enum DisplayType
            {
                LackOfCharge = 0,
                PossibilityOfBatteryDeterioration = 1,
                PossibilityOfSolarCellDeterioration = 2,
                PossibilityOfMagneticInfluence = 3
            }

            #region Identifier { get; set; }
            /// <summary>
            /// Watch identifier; every history query filters on it.
            /// </summary>
            public string Identifier { get; set; }
            #endregion

            #region DateTimeAsLong { get; set; }
            /// <summary>
            /// Persisted form of DateTime in ticks; GetDAHistoryList sorts and RemoveOldDAHistory
            /// prunes by comparing this number.
            /// </summary>
            public long DateTimeAsLong { get; set; }
            #endregion

            #region DateTime { get; set; }
            /// <summary>
            /// [Ignored] keeps the wrapper out of the schema. Reads rebuild the value from ticks
            /// alone, so the Kind of the value that was stored is not kept and comes back as
            /// Unspecified.
            /// </summary>
            [Ignored]
            public DateTime DateTime
            {
                get
                {
                    return new DateTime(this.DateTimeAsLong);
                }
                set
                {
                    this.DateTimeAsLong = value.Ticks;
                }
            }
            #endregion

            #region TypeAsInt { get; set; }
            /// <summary>
            /// Persisted integer behind Type; a number outside DisplayType casts without error and
            /// yields an unnamed enum value.
            /// </summary>
            public int TypeAsInt { get; set; }
            #endregion

            #region Type { get; set; }
            [Ignored]
            public DisplayType Type
            {
                get
                {
                    return (DisplayType)TypeAsInt;
                }
                set
                {
                    TypeAsInt = (int)value;
                }
            }
            #endregion

            /// <summary>
            /// Used in debug log output; the invariant culture keeps the year/month/day hour:minute
            /// layout independent of the device locale.
            /// </summary>
            public override string ToString()
            {
                var en_US = CultureInfo.InvariantCulture;
                var dateTimeStr = this.DateTime.ToString("yyyy/MM/dd HH:mm", en_US);
                return string.Format("ID={0}, DateTime={1}, Type={2}", this.Identifier, dateTimeStr, this.Type.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Detached copy of a DAHistory row handed out by GetDAHistoryList, so callers can read it
        /// after the Realm instance has been disposed.
        /// </summary>
        public class DAHistoryInfo
        {
            public DAHistory.DisplayType Type { get; set; }
            public DateTime DateTime { get; set; }
        }
        #endregion

        #region ストップウォッチ
        /// <summary>
        /// Plain in-memory stopwatch record that StopwatchLogRealmObject converts to and from.
        /// Split times are cumulative from the start, so the last element is the elapsed total.
        /// </summary>
        public class StopwatchLog
        {
            /// <summary>
            /// Set only through the constructor; stored in IsValidData of the Realm object.
            /// </summary>
            public bool IsValidData { get; private set; } = true;
            public string WatchIdentifier { get; private set; } = "";

            /// <summary>
            /// Per-watch sequence number from GetNextStopwatchLogId; together with WatchIdentifier
            /// it identifies the stored row that UpdateStopWatchLog overwrites.
            /// </summary>
            public long LogIdentifier { get; set; } = 0;
            public DateTime DateTime { get; set; }
            public string Title { get; set; } = "";

            /// <summary>
            /// Demo logs carry their laps in SplitTimeListForDemoMode; whenever that list is
            /// non-null it takes precedence, even when empty, and SplitTimeList is not looked at.
            /// </summary>
            public int TotalLapCount
            {
                get
                {
                    if( SplitTimeListForDemoMode != null )
                    {
                        return SplitTimeListForDemoMode.Count;
                    }
                    else
                    {
                        return SplitTimeList.Count;
                    }
                }
            }

            /// <summary>
            /// Returns the last cumulative split of the active list, or zero with no splits.
            /// Example: splits 1:43.946 and 3:24.634 give a total of 3:24.634.
            /// </summary>
            public TimeSpan TotalTime
            {
                get
                {
                    if( SplitTimeListForDemoMode != null )
                    {
                        if( SplitTimeListForDemoMode.Count > 0 )
                        {
                            return SplitTimeListForDemoMode[SplitTimeListForDemoMode.Count - 1];
                        }
                    }
                    else
                    {
                        if( SplitTimeList.Count > 0 )
                        {
                            return SplitTimeList[SplitTimeList.Count - 1];
                        }
                    }
                    return new System.TimeSpan( 0 );
                }
            }

            /// <summary>
            /// Stored as ticks both in StopwatchLogRealmObject and in WatchInfo.
            /// </summary>
            public TimeSpan TargetTime { get; set; } = TimeSpan.Zero;
            public double Distance { get; set; } = 0;
            public DistanceUnit DistanceUnit { get; set; } = DistanceUnit.Km;

            //-----
            public List<TimeSpan> SplitTimeList = new List<TimeSpan>();
            /// <summary>
            /// Non-null marks the log as a demo log: SetStopWatchLog turns that into IsDemoMode and
            /// saves this list instead of SplitTimeList.
            /// </summary>
            public List<TimeSpan> SplitTimeListForDemoMode { get; set; }

            /// <summary>
            /// Title starts as the formatted creation time; callers replace it after construction,
            /// as the demo routine does.
            /// </summary>
            public StopwatchLog(string watchIdentifier, long logIdentifier, DateTime date, bool isValidData = true)
            {
                this.IsValidData = isValidData;
                this.WatchIdentifier = watchIdentifier;
                this.LogIdentifier = logIdentifier;
                this.DateTime = date;
                this.Title = DateDescription;
            }

            /// <summary>
            /// Three-letter month abbreviation, then day, year and time with seconds;
            /// CULTUREINFO_US keeps the month text from following the device locale.
            /// </summary>
            static readonly string DateFormat = "MMM.dd.yyyy HH:mm:ss";
            public string DateDescription
            {
                get
                {
                    return this.DateTime.ToString(DateFormat, CULTUREINFO_US);
                }
            }
        }

        /// <summary>
        /// Persisted form of StopwatchLog: the time is kept as a fixed-width text stamp, the split
        /// times as one delimited string and the enums as ints.
        /// </summary>
        [Preserve(AllMembers = true)]
        class StopwatchLogRealmObject : RealmObject
        {
            #region WatchIdentifier { get; set; }
            /// <summary>
            /// Matched together with LogIdentifier by GetStopwatchLog, UpdateStopWatchLog and
            /// RemoveStopwatchLog.
            /// </summary>
            public string WatchIdentifier { get; set; }
            #endregion

            #region LogIdentifier { get; set; }
            public long LogIdentifier { get; set; }
            #endregion

            #region DateTime { get; set; }
            // UTC形式で保存
            public string DateTime { get; set; }
            #endregion

            #region Title { get; set; }
            string Title { get; set; }
            #endregion

            #region TargetTime { get; set; }
            /// <summary>
            /// Ticks of StopwatchLog.TargetTime.
            /// </summary>
            long TargetTime { get; set; }
            #endregion

            #region Distance { get; set; }
            double Distance { get; set; }
            #endregion

            #region DistanceUnit { get; set; }
            /// <summary>
            /// Int value of the DistanceUnit enum.
            /// </summary>
            int DistanceUnit { get; set; }
            #endregion

            #region SplitTimeList { get; set; }
            /// <summary>
            /// Split ticks as decimal numbers joined by ';'. Example: splits of 1 s and 2.5 s are
            /// stored as 10000000;25000000. An empty string means no splits.
            /// </summary>
            string SplitTimeList { get; set; } = "";
            #endregion

            #region IsDemoMode { get; set; }
            /// <summary>
            /// Tells GetStopwatchLog which list of the rebuilt StopwatchLog to fill.
            /// </summary>
            bool IsDemoMode { get; set; }
            #endregion

            #region IsValidData { get; set; }
            bool IsValidData { get; set; } = true;
            #endregion

            // StopwatchLogRealmObject => StopwatchLog
            public StopwatchLog GetStopwatchLog()
            {
                // DateTime（UTC形式）からDateTime（ローカル時刻）を取得
                int year = int.Parse(this.DateTime.Substring(0, 4));
                // The stamp written by SetStopWatchLog has fixed positions: 0-3 year, 4-5 month,
                // 6-7 day, 8 the letter T, 9-14 hour, minute and second, 15 a comma, 16-18
                // milliseconds, 19 characters in all; a shorter or differently laid out string
                // makes Substring or int.Parse throw.
                int month = int.Parse(this.DateTime.Substring(4, 2));
                int day = int.Parse(this.DateTime.Substring(6, 2));
                int hour = int.Parse(this.DateTime.Substring(9, 2));
                int minute = int.Parse(this.DateTime.Substring(11, 2));
                int second = int.Parse(this.DateTime.Substring(13, 2));
                int millisecond = int.Parse(this.DateTime.Substring(16, 3));
                // The components are taken as local clock time; neither this parse nor
                // SetStopWatchLog applies a time-zone conversion.
                var date = new DateTime(year, month, day, hour, minute, second, millisecond, DateTimeKind.Local);

                // IsValidData goes through the constructor because its setter is private; the
                // constructor's default Title is then replaced by the stored one.
                StopwatchLog log = new StopwatchLog(this.WatchIdentifier, this.LogIdentifier, date, this.IsValidData);
                log.Title = this.Title;
                log.TargetTime = new System.TimeSpan(this.TargetTime);
                log.Distance = this.Distance;
                // Enum.ToObject does not validate, so an unknown stored int comes back as an
                // unnamed DistanceUnit value rather than an error.
                log.DistanceUnit = (DistanceUnit)Enum.ToObject(typeof(DistanceUnit), this.DistanceUnit);

                // An empty string adds nothing and, for a demo row, leaves
                // SplitTimeListForDemoMode null, so a demo log saved with no splits reads back as
                // an ordinary log.
                if (this.SplitTimeList.Length > 0)
                {
                    if (this.IsDemoMode)
                    {
                        log.SplitTimeListForDemoMode = new List<TimeSpan>();
                    }

                    var list = this.SplitTimeList.Split(';');
                    foreach (var time in list)
                    {
                        // Each piece must be a plain integer; an empty piece, as from a doubled
                        // separator, makes long.Parse throw.
                        long ticks = long.Parse(time);
                        if (this.IsDemoMode)
                        {
                            log.SplitTimeListForDemoMode.Add(new TimeSpan(ticks));
                        }
                        else
                        {
                            log.SplitTimeList.Add(new TimeSpan(ticks));
                        }
                    }
                }

                return log;
            }


            // StopwatchLog => StopwatchLogRealmObject
            public void SetStopWatchLog(StopwatchLog log)
            {
                // A null log leaves the object unchanged. When the object is already managed, the
                // caller runs this inside a Realm write transaction, as UpdateStopWatchLog does.
                if (log != null)
                {
                    this.WatchIdentifier = log.WatchIdentifier;
                    this.LogIdentifier = log.LogIdentifier;

                    // DateTime（ローカル時刻）を UTC形式で取得
                    string format = string.Format("{0:D4}{1:D2}{2:D2}T{3:D2}{4:D2}{5:D2},{6:D3}", log.DateTime.Year, log.DateTime.Month, log.DateTime.Day, log.DateTime.Hour, log.DateTime.Minute, log.DateTime.Second, log.DateTime.Millisecond);
                    // Zero-padded fields keep the stamp fixed-width, e.g. a time of 14:05:09.007
                    // ends in T140509,007; because of this GetStopwatchLog can order rows by the
                    // string and get chronological order for four-digit years.
                    this.DateTime = format;
                    this.Title = log.Title;

                    this.TargetTime = log.TargetTime.Ticks;
                    this.Distance = log.Distance;
                    this.DistanceUnit = (int)log.DistanceUnit;
                    this.IsValidData = log.IsValidData;

                    // Demo status follows only from SplitTimeListForDemoMode being non-null, and
                    // only the active list is saved; the other list is dropped.
                    this.IsDemoMode = log.SplitTimeListForDemoMode != null;
                    var list = (this.IsDemoMode) ? log.SplitTimeListForDemoMode : log.SplitTimeList;
                    string str = "";
                    foreach (var time in list)
                    {
                        // The separator goes between entries only, so a single split has no ';'
                        // and an empty list gives an empty string.
                        if (str.Length > 0)
                        {
                            str += ";";
                        }
                        str += time.Ticks.ToString();
                    }
                    this.SplitTimeList = str;
                }
            }
        }
        #endregion

        #region サーキットデータ
        /// <summary>
        /// Static reference entry returned by GetCircuitData; not persisted.
        /// </summary>
        public class CircuitData
        {
            public string DisplayName { get; set; } = "";
            public string CourseName { get; set; } = "";
            public string CountryName { get; set; } = "";
            public string NationalFlag { get; set; }
            public double DistanceInKM { get; set; } = 0;
            public double DistanceInMile { get; set; } = 0;
        }
        #endregion

        #region 汎用
        /// <summary>
        /// Generic boolean setting keyed by Id. No primary key is declared here, so one row per Id
        /// is kept by the look-up-then-add logic in SetFlagValue and RunOnceFlagValue.
        /// </summary>
        [Preserve(AllMembers = true)]
        class RealmFlag : RealmObject
        {
            #region Id { get; set; }
            public string Id { get; set; }
            #endregion

            #region Value { get; set; }
            public bool Value { get; set; }
            #endregion
        }


        /// <summary>
        /// Generic int setting keyed by Id, used by GetIntValue, SetIntValue and RunOnceIntValue.
        /// </summary>
        [Preserve(AllMembers = true)]
        class RealmInt : RealmObject
        {
            #region Id { get; set; }
            public string Id { get; set; }
            #endregion

            #region Value { get; set; }
            public int Value { get; set; }
            #endregion
        }

        #region Date
        /// <summary>
        /// Generic text setting keyed by Id; the value is stored and returned exactly as the caller
        /// passes it, with no date parsing.
        /// </summary>
        [Preserve(AllMembers = true)]
        class RealmDate : RealmObject
        {
            #region Id { get; set; }
            public string Id { get; set; }
            #endregion

            #region Value { get; set; }
            public string Value { get; set; }
            #endregion
        }
        #endregion

        //1年内のコメントリスト表示時間
        [Preserve(AllMembers = true)]
        public class OneYearCommentForThai : RealmObject
        {
            /// <summary>
            /// Matched exactly by GetOneYearCommentShowNum; the text format is chosen by the
            /// caller.
            /// </summary>
            public string DateTimeForYear { get; set; }

            /// <summary>
            /// Sort key of GetOneYearCommentShowNum, highest first.
            /// </summary>
            public int ShowCount { get; set; }
        }

        #endregion

        /// <summary>
        /// Shared by every accessor so each Realm.GetInstance call opens the file with the same
        /// schema version and migration callback.
        /// </summary>
        private Realms.RealmConfiguration mRealmConfig;

        /// <summary>
        /// Name of the database file used by every configuration in this class, including the one
        /// in DeleteSettings.
        /// </summary>
        private const string DATABASE_FILE_NAME = "gshock.db";
        /// <summary>
        /// Raising this number makes Realm run DoMigration on existing files; a schema change to
        /// any RealmObject class here needs a new value.
        /// </summary>
        private const ulong SCHEMA_VERSION = 24;

        /// <summary>
        /// Log tag for most messages in this class.
        /// </summary>
        private const string TAG = "AppController";

        #region 起動後1回だけ処理するフラグ
        /// <summary>
        /// Run-once key: a RealmFlag row with this Id and Value true means SetAirDataDefault has
        /// already run.
        /// </summary>
        private const string RUN_ONCE_KEY_AIR_DATA_DEFAULT_SET = "AIR_DATA_DEFAULT_SET";
        #endregion
        #region 続けて処理し続けるフラグ
        //最後にミッション処理したデータ日時
        private const string LAST_MISSION_STAMP = "LAST_MISSION_STAMP_";
        //経度緯度の秒の単位表示フラグ(初期値はfalse)
        private const string FLAG_LONGITUDE_LATITUDE = "FLAG_LONGITUDE_LATITUDE";
        //(初期値はgoogle earth evaluation)
        private const string TYPE_ELEVATION = "TYPE_ELEVATION";
        #endregion
        #region CASIOメニューのデジタル要素アラート機能
        /// <summary>
        /// Run-once marker and value key of the digital-attention setting; the marker is consumed
        /// by SetOnceCasioMenuDigitalAttentionEnabled, the value is read by the property.
        /// </summary>
        private const string RUN_ONCE_KEY_CASIO_MENU_DIGITAL_ATTENTION_ENABLED = "RUN_ONCE_KEY_CASIO_MENU_DIGITAL_ATTENTION_ENABLED";
        private const string FLAG_CASIO_MENU_DIGITAL_ATTENTION_ENABLED = "FLAG_CASIO_MENU_DIGITAL_ATTENTION_ENABLED";
        #endregion
        #region プライバシーポリシーへの同意
        /// <summary>
        /// Run-once marker consumed by SetOnceEulaAgreed; the acceptance value itself lives under
        /// FLAG_PRIVACY_POLICY_ACCEPTED.
        /// </summary>
        private const string RUN_ONCE_KEY_PRIVACY_POLICY_ACCEPTED = "RUN_ONCE_KEY_PRIVACY_POLICY_ACCEPTED";
        private const string FLAG_PRIVACY_POLICY_ACCEPTED = "FLAG_PRIVACY_POLICY_ACCEPTED";
        #endregion
        #region デジタル要素アラート機能(Ver2)
        /// <summary>
        /// Second run-once marker for the same digital-attention value, consumed by
        /// SetOnceCasioMenuDigitalAttentionEnabled2.
        /// </summary>
        private const string RUN_ONCE_KEY_CASIO_MENU_DIGITAL_ATTENTION_ENABLED2 = "RUN_ONCE_KEY_CASIO_MENU_DIGITAL_ATTENTION_ENABLED2";
        #endregion
        #region プライバシーノーティスの「オプション」の許諾状況保存フラグ
        /// <summary>
        /// Keys of the two privacy notice option flags; an unset key reads as false.
        /// </summary>
        private const string FLAG_PRIVACY_NOTICE_OPTION_PERMIT_EXTRA = "FLAG_PRIVACY_NOTICE_OPTION_PERMIT_EXTRA";
        private const string FLAG_PRIVACY_NOTICE_OPTION_PERMIT_MARKETING = "FLAG_PRIVACY_NOTICE_OPTION_PERMIT_MARKETING";
        #endregion

        #region 機種ごとに続けて処理し続けるフラグ
        //アクセスロケーション権限を設定する機種で値が「true」の場合は、アクセスロケーションの設定促進を表示する
        private const string FLAG_SHOW_ACCESS_FINE_LOCATION_PERMISSION_ENABLED = "FLAG_SHOW_ACCESS_FINE_LOCATION_PERMISSION_ENABLED";
        #endregion

        #region thai時間関係
        /// <summary>
        /// Keys for the settings at the end of the class: the FLAG_*, COMMENT_IS_OK and
        /// TIME_ADJUSTMENT_ONE_WEEK_PUSH keys live in RealmFlag, the *_TIME_THAI keys in RealmDate.
        /// </summary>
        private const string COMMENT_IS_OK = "COMMENT_IS_OK";
        private const string TIME_ADJUSTMENT_ONE_WEEK_PUSH = "TIME_ADJUSTMENT_ONE_WEEK_PUSH";
        private const string FLAG_TIME_ADJUSTMENT_PUSH_SHOW = "FLAG_TIME_ADJUSTMENT_PUSH_SHOW";
        private const string FLAG_TIME_ADJUSTMENT_DIALOG_SHOULD_SHOW = "FLAG_TIME_ADJUSTMENT_DIALOG_SHOULD_SHOW";
        private const string FLAG_IS_TIME_ADJUSTMENT_NOTIFICATION_CLICK = "FLAG_IS_TIME_ADJUSTMENT_NOTIFICATION_CLICK";
        private const string FIRST_INSTALL_TIME_THAI = "FIRST_INSTALL_TIME_THAI";
        private const string LATELY_CANCEL_COMMENT_DIALOG_TIME_THAI = "LATELY_CANCEL_COMMENT_DIALOG_TIME_THAI";
        private const string TIME_ADJUSTMENT_ONE_WEEK_PUSH_TIME_THAI = "TIME_ADJUSTMENT_ONE_WEEK_PUSH_TIME_THAI";
        #endregion


        //ネイティブ機能「DateFormat.get~」でSDK21のみに短縮形式日時の月が表示されない対策
        private static readonly CultureInfo CULTUREINFO_US = new CultureInfo("en-US");
        /// <summary>
        /// Individual lap durations; InitializeStopwatchDataForDemoMode sums them into cumulative
        /// splits, 53 laps in all.
        /// </summary>
        private static readonly TimeSpan[] DemoLapTimeTokyoGP = new TimeSpan[] { new TimeSpan(0, 0, 1, 43, 946), new TimeSpan(0, 0, 1, 40, 688), new TimeSpan(0, 0, 1, 39, 944), new TimeSpan(0, 0, 1, 39, 657), new TimeSpan(0, 0, 1, 39, 814), new TimeSpan(0, 0, 1, 39, 585), new TimeSpan(0, 0, 1, 40, 141), new TimeSpan(0, 0, 1, 40, 711), new TimeSpan(0, 0, 1, 39, 991), new TimeSpan(0, 0, 1, 39, 195), new TimeSpan(0, 0, 1, 41, 755), new TimeSpan(0, 0, 1, 56, 366), new TimeSpan(0, 0, 1, 37, 445), new TimeSpan(0, 0, 1, 37, 978), new TimeSpan(0, 0, 1, 37, 837), new TimeSpan(0, 0, 1, 37, 692), new TimeSpan(0, 0, 1, 37, 699), new TimeSpan(0, 0, 1, 37, 594), new TimeSpan(0, 0, 1, 37, 732), new TimeSpan(0, 0, 1, 37, 963), new TimeSpan(0, 0, 1, 37, 505), new TimeSpan(0, 0, 1, 37, 477), new TimeSpan(0, 0, 1, 37, 198), new TimeSpan(0, 0, 1, 37, 498), new TimeSpan(0, 0, 1, 36, 979), new TimeSpan(0, 0, 1, 37, 19), new TimeSpan(0, 0, 1, 37, 321), new TimeSpan(0, 0, 1, 36, 989), new TimeSpan(0, 0, 1, 37, 345), new TimeSpan(0, 0, 1, 37, 301), new TimeSpan(0, 0, 1, 37, 80), new TimeSpan(0, 0, 1, 37, 91), new TimeSpan(0, 0, 1, 37, 104), new TimeSpan(0, 0, 1, 36, 997), new TimeSpan(0, 0, 1, 37, 100), new TimeSpan(0, 0, 1, 37, 389), new TimeSpan(0, 0, 1, 40, 627), new TimeSpan(0, 0, 1, 56, 656), new TimeSpan(0, 0, 1, 36, 884), new TimeSpan(0, 0, 1, 36, 875), new TimeSpan(0, 0, 1, 36, 402), new TimeSpan(0, 0, 1, 36, 112), new TimeSpan(0, 0, 1, 35, 980), new TimeSpan(0, 0, 1, 35, 725), new TimeSpan(0, 0, 1, 35, 941), new TimeSpan(0, 0, 1, 35, 689), new TimeSpan(0, 0, 1, 35, 993), new TimeSpan(0, 0, 1, 35, 810), new TimeSpan(0, 0, 1, 35, 796), new TimeSpan(0, 0, 1, 35, 405), new TimeSpan(0, 0, 1, 35, 301), new TimeSpan(0, 0, 1, 35, 899), new TimeSpan(0, 0, 1, 35, 981) };

        #region デバッグ

        /// <summary>
        /// Calls are removed by the compiler unless DEBUG is defined. It opens the file through the
        /// plain file-name configuration, applies the air-data defaults and marks them as done, so
        /// SetOnceAirDataDefault skips them later.
        /// </summary>
        [Conditional("DEBUG")]
        void MakeSchemaVersion0Db()
        {
            CASIO_Lib.Log.Debug(TAG, "AppSettings.MakeSchemaVersion0Db()");

            SetAirDataDefault();

            using (var realm = Realms.Realm.GetInstance(DATABASE_FILE_NAME))
            {
                realm.Write(() =>
                {
                    realm.Add(new RealmFlag { Id = RUN_ONCE_KEY_AIR_DATA_DEFAULT_SET, Value = true });
                });
            }
		}
		#endregion

		#region アップグレードしたとき

		#region マイグレーション

		/// <summary>
		/// マイグレーション
		/// </summary>
		/// <param name="migration"></param>
		/// <param name="oldSchemaVersion"></param>
		void DoMigration(Migration migration, ulong oldSchemaVersion)
		{
			// Each block tests the old version with <, so upgrades run cumulatively: a file at
			// version 1 goes through all three blocks, one at 5 only the last, and a file already
			// at 6 or higher is left as it is.
			CASIO_Lib.Log.Debug(TAG, "AppSettings.DoMigration(oldSchemaVersion={0})", oldSchemaVersion);

			if (oldSchemaVersion < 2)
			{
				// Fields that appear at version 2 are given explicit false values on every
				// existing WatchInfo row.
				var objects = migration.NewRealm.All<WatchInfo>();
				for (int i = 0; i < objects.Count(); i++)
				{
					var obj = objects.ElementAt(i);
					obj.IsShowWalkThrough = false;
					obj.IsSet24H = false;
					CASIO_Lib.Log.Debug(TAG, "AppSettings.DoMigration() (SchemaVersion==1) WatchInfo [Identifier={0},IsShowWalkThrough={1},IsSet24H={2}]", obj.Identifier, obj.IsShowWalkThrough.ToString(), obj.IsSet24H.ToString());
				}
			}

			if (oldSchemaVersion < 5)
			{
				var objects = migration.NewRealm.All<WatchInfo>();
				for (int i = 0; i < objects.Count(); i++)
				{
					var obj = objects.ElementAt(i);
					obj.IsEnabledAutoLight = false;
					CASIO_Lib.Log.Debug(TAG, "AppSettings.DoMigration() (SchemaVersion==5) WatchInfo [Identifier={0},IsEnabledAutoLight={1}", obj.Identifier, obj.IsEnabledAutoLight.ToString());
				}
			}

			if (oldSchemaVersion < 6)
			{
				var objects = migration.NewRealm.All<WatchInfo>();
				for (int i = 0; i < objects.Count(); i++)
				{
					var obj = objects.ElementAt(i);
					// MinValue is the same "never imported" value that WatchInfo and
					// GetLastImportDate use as their default.
					obj.LastImportDate = DateTimeOffset.MinValue;
					CASIO_Lib.Log.Debug(TAG, "AppSettings.DoMigration() (SchemaVersion==6) WatchInfo [Identifier={0},LastImportDate={1}", obj.Identifier, obj.LastImportDate.ToString(CULTUREINFO_US));
				}
			}
		}
		#endregion

		#endregion

		#region 時間　日付

		/// <summary>
		/// Upsert by key: the lookup runs before the write, then inside the write transaction the
		/// existing row is changed or a new one is added.
		/// </summary>
		public void SetDateTimeValue(string key, string dateTime)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                // 同じIDが無いかチェック
                var subscriptions = realm.All<RealmDate>().Where(s => s.Id == key);
                // isUpdate also picks the Add mode: update for a row that already exists, plain
                // insert for a new one.
                var isUpdate = subscriptions.Count() > 0;

                realm.Write(() =>
                {
                    // あれば更新、なければ追加する
                    var info = !isUpdate ? new RealmDate { Id = key } : subscriptions.First();
                    info.Value = dateTime;

                    var addedObj = realm.Add(info, update: isUpdate);
                    CASIO_Lib.Log.Debug(tag: "AppSettings", message: "AppSettings.SetDateTimeValue() => {0} value={1}", addedObj.Id, addedObj.Value);
                });
            }
        }

        /// <summary>
        /// Returns an empty string and logs a warning when the key has never been stored.
        /// </summary>
        private string GetDateTimeValue(string key)
        {
            string value = "";
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<RealmDate>().Where(s => s.Id == key);
                int count = subscriptions.Count();
                if (count > 0)
                {
                    var info = subscriptions.First();
                    value = info.Value;
                }
                else
                {
                    CASIO_Lib.Log.Warn(tag: string.Empty, message: "AppSettings.IsFlagValue(key={0}) not found.", key);
                }
            }
            return value;
        }

        #endregion



        #region 汎用フラグ

        /// <summary>
        /// A key with no row reads as false, the same as one stored as false; only the warning log
        /// tells the two apart.
        /// </summary>
        private bool IsFlagValue(string key)
        {
            bool value = false;
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<RealmFlag>().Where(s => s.Id == key);
                int count = subscriptions.Count();
                if (count > 0)
                {
                    var info = subscriptions.First();
                    value = info.Value;
                }
                else
                {
                    CASIO_Lib.Log.Warn(TAG, "AppSettings.IsFlagValue(key={0}) not found.", key);
                }
            }
            return value;
        }

        /// <summary>
        /// Same query-then-write upsert as SetDateTimeValue; if more than one row had the key, only
        /// the first would change.
        /// </summary>
        private void SetFlagValue(string key, bool value)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                // 同じIDが無いかチェック
                var subscriptions = realm.All<RealmFlag>().Where(s => s.Id == key);
                var isUpdate = subscriptions.Count() > 0;

                realm.Write(() =>
                {
                    // あれば更新、なければ追加する
                    var info = !isUpdate ? new RealmFlag { Id = key } : subscriptions.First();
                    info.Value = value;

                    var addedObj = realm.Add(info, update: isUpdate);
                    CASIO_Lib.Log.Debug(TAG, "AppSettings.SetFlagValue(key={0}, value={1}) succeed.", addedObj.Id, addedObj.Value);
                });
            }
        }

        /// <summary>
        /// A missing key reads as 0 and logs a warning.
        /// </summary>
        private int GetIntValue(string key)
        {
            int value = 0;
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<RealmInt>().Where(s => s.Id == key);
                int count = subscriptions.Count();
                if (count > 0)
                {
                    var info = subscriptions.First();
                    value = info.Value;
                }
                else
                {
                    CASIO_Lib.Log.Warn(TAG, "AppSettings.IsFlagValue(key={0}) not found.", key);
                }
            }
            return value;
        }

        /// <summary>
        /// Upsert for RealmInt rows, following the pattern of SetFlagValue.
        /// </summary>
        private void SetIntValue(string key, int value)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                // 同じIDが無いかチェック
                var subscriptions = realm.All<RealmInt>().Where(s => s.Id == key);
                var isUpdate = subscriptions.Count() > 0;

                realm.Write(() =>
                {
                    // あれば更新、なければ追加する
                    var info = !isUpdate ? new RealmInt { Id = key } : subscriptions.First();
                    info.Value = value;

                    var addedObj = realm.Add(info, update: isUpdate);
                    CASIO_Lib.Log.Debug(TAG, "AppSettings.SetFlagValue(key={0}, value={1}) succeed.", addedObj.Id, addedObj.Value);
                });
            }
        }

        /// <summary>
        /// 起動後1回だけ処理するフラグ
        /// </summary>
        /// <param name="key"></param>
        /// <param name="action"></param>
        private void RunOnceFlagValue(string key, Action action)
        {
            // The action runs before the marker is written, so if it throws no marker is stored
            // and the next call runs it again. A row whose Value is false counts as not yet run.
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<RealmFlag>().Where(s => s.Id == key);
                int count = subscriptions.Count();
                if (count <= 0)
                {
                    action();
                    realm.Write(() =>
                    {
                        realm.Add(new RealmFlag { Id = key, Value = true });
                    });

                    CASIO_Lib.Log.Debug(TAG, "AppSettings.RunOnceFlagValue({0}) executed.", key);
                }
                else
                {
                    var info = subscriptions.First();
                    if (!info.Value)
                    {
                        action();
                        info.Value = true;
                        realm.Write(() =>
                        {
                            realm.Add(info, update: true);
                        });

                        CASIO_Lib.Log.Debug(TAG, "AppSettings.RunOnceFlagValue({0}) executed.", key);
                    }
                    else
                    {
                        CASIO_Lib.Log.Debug(TAG, "AppSettings.RunOnceFlagValue({0}) ignored (already executed).", key);
                    }
                }
            }
        }


        /// <summary>
        /// Runs the action only when no RealmInt row has the key at the time of the query; an
        /// existing row of any value means nothing runs. After the action returns, a marker row
        /// with Value 0 is added.
        /// </summary>
        private void RunOnceIntValue(string key, Action action)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<RealmInt>().Where(s => s.Id == key);
                int count = subscriptions.Count();
                if (count <= 0)
                {
                    action();
                    realm.Write(() =>
                    {
                        var info = new RealmInt { Id = key, Value = 0 };
                        var addedObj = realm.Add(info, update: false);
                        CASIO_Lib.Log.Debug(TAG, "AppSettings.RunOnceIntValue({0}) executed", key);
                    });
                }
             
            }
        }

        #endregion

        #region ストップウォッチ

        /// <summary>
        /// Reads the watch's counter and stores counter + 1, so successive calls on a fresh
        /// WatchInfo row return 0, 1, 2. Without a WatchInfo row for the identifier nothing is
        /// written and -1 comes back, so AddWatchInfo must run first.
        /// </summary>
        private long GetNextStopwatchLogId(string identifier)
        {
            long logId = -1;

            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                if (subscriptions.Count() > 0)
                {
                    var info = subscriptions.First();
                    logId = info.StopwatchLogId;
                    realm.Write(() =>
                    {
                        info.StopwatchLogId = info.StopwatchLogId + 1;
                    });
                }
            }

            return logId;
        }
        #endregion

        #region 汎用

        /// <summary>
        /// Each step is guarded by its own stored key, so calling this again does not repeat a step
        /// that has already completed.
        /// </summary>
        public void SetOnce()
        {
            SetOnceAirDataDefault();

            SetOnceCasioMenuDigitalAttentionEnabled();
            SetOnceEulaAgreed();
            SetOnceCasioMenuDigitalAttentionEnabled2();

            SetOnceDataSourceForElevation();
        }
        #endregion

        #region 大気圧センサー

        private void SetOnceAirDataDefault()
        {
            // Runs SetAirDataDefault once per database file.
            RunOnceFlagValue(RUN_ONCE_KEY_AIR_DATA_DEFAULT_SET, SetAirDataDefault);
        }

        // 起動後1回だけ処理するフラグ
        private void SetAirDataDefault()
        {
            // Turns each of the five listed air-data items off for every model in
            // AppModel.TARGET_WATCH_MODELS, writing through AirDataManager.
            var airDataManager = AirDataManager.Instance;
            // 対象機種
            foreach (var targetModel in AppModel.TARGET_WATCH_MODELS)
            {
                airDataManager.SetEnabledUpdateAndWrite(AirData.AltitudeData, targetModel, false);
                airDataManager.SetEnabledUpdateAndWrite(AirData.HPA, targetModel, false);
                airDataManager.SetEnabledUpdateAndWrite(AirData.MMHG, targetModel, false);
                airDataManager.SetEnabledUpdateAndWrite(AirData.INHG, targetModel, false);
                airDataManager.SetEnabledUpdateAndWrite(AirData.COIN, targetModel, false);
            }
        }
        #endregion

        #region CASIOメニューのデジタル要素アラート機能

        /// <summary>
        /// Stored in RealmFlag; reads false until a run-once step or a caller sets it.
        /// </summary>
        public bool CasioMenuDigitalAttentionEnabled
        {
            set
            {
                SetFlagValue(FLAG_CASIO_MENU_DIGITAL_ATTENTION_ENABLED, value);
            }
            get
            {
                return IsFlagValue(FLAG_CASIO_MENU_DIGITAL_ATTENTION_ENABLED);
            }
        }

        /// <summary>
        /// First-run default: turns the digital-attention setting on once.
        /// </summary>
        void SetOnceCasioMenuDigitalAttentionEnabled()
        {
            this.RunOnceFlagValue(RUN_ONCE_KEY_CASIO_MENU_DIGITAL_ATTENTION_ENABLED, () =>
            {
                this.CasioMenuDigitalAttentionEnabled = true;
            });
        }

        /// <summary>
        /// Uses a separate run-once key, so on a file where the first key is already consumed this
        /// turns the setting on one more time, even if it was turned off in between.
        /// </summary>
        void SetOnceCasioMenuDigitalAttentionEnabled2()
        {
            this.RunOnceFlagValue(RUN_ONCE_KEY_CASIO_MENU_DIGITAL_ATTENTION_ENABLED2, () =>
            {
                CasioMenuDigitalAttentionEnabled = true;
            });
        }
        #endregion

        #region DA履歴

        /// <summary>
        /// Newest first by tick value; returns detached DAHistoryInfo copies, and an empty list for
        /// an unknown identifier.
        /// </summary>
        public List<DAHistoryInfo> GetDAHistoryList(string identifier)
        {
            var list = new List<DAHistoryInfo>();
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<DAHistory>().Where(s => s.Identifier == identifier).OrderByDescending(h => h.DateTimeAsLong);

                CASIO_Lib.Log.Debug(tag: "AppSettings", message: "AppSettings.GetDAHistoryList({0}) return {1} history.", identifier, subscriptions.Count());
                foreach (var h in subscriptions)
                {
                    CASIO_Lib.Log.Debug(tag: "AppSettings", message: "AppSettings.GetDAHistoryList() {0}", h);
                    list.Add(new DAHistoryInfo() { Type = h.Type, DateTime = h.DateTime });
                }
            }
            return list;
        }

        /// <summary>
        /// Always inserts a new row; entries with the same identifier, time and type are stored
        /// side by side.
        /// </summary>
        public void AddDAHistory(string identifier, DateTime datetime, DAHistory.DisplayType type)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                realm.Write(() =>
                {
                    var info = new DAHistory { Identifier = identifier, DateTime = datetime, Type = type };
                    var addedObj = realm.Add(info, update: false);
                    CASIO_Lib.Log.Debug(tag: "AppSettings", message: "AppSettings.AddDAHistory() => {0}", addedObj);
                });
            }
        }

        /// <summary>
        /// Deletes all history of one watch in a single write; an identifier with no rows only logs
        /// a warning.
        /// </summary>
        public void RemoveDAHistory(string identifier)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<DAHistory>().Where(s => s.Identifier == identifier);
                if (subscriptions.Count() > 0)
                {
                    realm.Write(() =>
                    {
                        realm.RemoveRange(subscriptions);
                        CASIO_Lib.Log.Debug(tag: "AppSettings", message: "AppSettings.RemoveDAHistory({0})", identifier);
                    });
                }
                else
                {
                    CASIO_Lib.Log.Warn(tag: "AppSettings", message: "AppSettings.RemoveDAHistory({0}) not found", identifier);
                }
            }
        }

        /// <summary>
        /// Removes rows strictly older than the threshold; a row whose ticks equal threshold.Ticks
        /// is kept. Only raw ticks are compared, not DateTime kinds.
        /// </summary>
        public void RemoveOldDAHistory(string identifier, DateTime threshold)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<DAHistory>().Where(s => s.Identifier == identifier && (s.DateTimeAsLong < threshold.Ticks));
                if (subscriptions.Count() > 0)
                {
                    realm.Write(() =>
                    {
                        realm.RemoveRange(subscriptions);
                        CASIO_Lib.Log.Debug(tag: "AppSettings", message: "AppSettings.RemoveOldDAHistory({0})", identifier);
                    });
                }
                else
                {
                    CASIO_Lib.Log.Warn(tag: "AppSettings", message: "AppSettings.RemoveOldDAHistory({0}) not found", identifier);
                }
            }
        }
        #endregion

        #region ストップウォッチ

        #region ログ
        /// <summary>
        /// logIdentifier -1 means every log of the watch. Rows are ordered by their text stamp,
        /// which sorts chronologically, and converted inside the using block because rows of a
        /// disposed Realm instance cannot be read.
        /// </summary>
        public List<StopwatchLog> GetStopwatchLog(string watchIdentifier, long logIdentifier = -1)
        {
            List<StopwatchLog> result = new List<StopwatchLog>();

            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                IQueryable<StopwatchLogRealmObject> list;
                if (logIdentifier != -1)
                {
                    // 特定のID
                    list = realm.All<StopwatchLogRealmObject>()
                        .Where(l => l.WatchIdentifier == watchIdentifier && l.LogIdentifier == logIdentifier)
                        .OrderBy(l => l.DateTime);
                }
                else
                {
                    // 全部
                    list = realm.All<StopwatchLogRealmObject>()
                        .Where(l => l.WatchIdentifier == watchIdentifier)
                        .OrderBy(l => l.DateTime);
                }

                foreach (var info in list)
                {
                    result.Add(info.GetStopwatchLog());
                }
            }

            return result;
        }
        /// <summary>
        /// Takes the next id first, then writes a row holding only identity, time and validity;
        /// title, splits and targets are filled in afterwards through UpdateStopWatchLog. Returns
        /// the id used, -1 if the watch has no WatchInfo row.
        /// </summary>
        public long AddStopwatchLog(string watchIdentifier, DateTime dateTime, bool isValidData = true)
        {
            long logId = this.GetNextStopwatchLogId(watchIdentifier);

            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                realm.Write(() =>
                {
                    var log = new StopwatchLog(watchIdentifier, logId, dateTime, isValidData);
                    var info = new StopwatchLogRealmObject();
                    info.SetStopWatchLog(log);
                    realm.Add(info);

                    CASIO_Lib.Log.Debug(tag: "AppSettings", message: "AppSettings.AddStopwatchLog({0}.{1})", log.WatchIdentifier, log.LogIdentifier);
                });
            }

            return logId;
        }
        /// <summary>
        /// Finds the row by watch and log identifier and overwrites every stored field from log;
        /// with no matching row nothing happens.
        /// </summary>
        public void UpdateStopWatchLog(StopwatchLog log)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var result = realm.All<StopwatchLogRealmObject>().Where(l => (l.WatchIdentifier == log.WatchIdentifier && l.LogIdentifier == log.LogIdentifier));
                if (result.Count() > 0)
                {
                    var realmObject = result.First();
                    realm.Write(() =>
                    {
                        realmObject.SetStopWatchLog(log);
                        CASIO_Lib.Log.Debug(tag: "AppSettings", message: "AppSettings.UpdateStopWatchLog({0}.{1})", log.WatchIdentifier, log.LogIdentifier);
                    });
                }
            }
        }
        /// <summary>
        /// With logIdentifiers null every log of the watch is deleted, otherwise only the logs
        /// whose id is in the list; all removals happen in one write transaction.
        /// </summary>
        public void RemoveStopwatchLog(string watchIdentifier, IList<long> logIdentifiers = null)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                realm.Write(() =>
                {
                    var result = realm.All<StopwatchLogRealmObject>().Where(l => l.WatchIdentifier == watchIdentifier);
                    if (result.Count() > 0)
                    {
                        if (logIdentifiers != null)
                        {
                            foreach (var l in result)
                            {
                                if (logIdentifiers.Contains(l.LogIdentifier))
                                {
                                    realm.Remove(l);
                                    CASIO_Lib.Log.Debug(tag: "AppSettings", message: "AppSettings.RemoveStopwatchLog({0})", watchIdentifier);
                                }
                            }
                        }
                        else
                        {
                            realm.RemoveRange(result);
                            CASIO_Lib.Log.Debug(tag: "AppSettings", message: "AppSettings.RemoveStopwatchLog({0})", watchIdentifier);
                        }
                    }
                });
            }
        }
        #endregion
        #endregion



        #region プライバシーポリシーへの同意

        /// <summary>
        /// Privacy policy acceptance; SetOnceEulaAgreed stores an explicit false on first run, so
        /// the flag exists before any agreement is recorded.
        /// </summary>
        public bool IsEulaAgreed
        {
            get
            {
                return this.IsFlagValue(FLAG_PRIVACY_POLICY_ACCEPTED);
            }
            set
            {
                this.SetFlagValue(FLAG_PRIVACY_POLICY_ACCEPTED, value);
            }
        }

        void SetOnceEulaAgreed()
        {
            RunOnceFlagValue(RUN_ONCE_KEY_PRIVACY_POLICY_ACCEPTED, () =>
            {
                this.IsEulaAgreed = false;
            });
        }
        #endregion

        #region プライバシーノーティスのオプション

        /// <summary>
        /// 「追加的な情報の提供」に関する許諾状態を保持するフラグ
        /// </summary>
        public bool IsOptionPermitExtra
        {
            get
            {
                return this.IsFlagValue(FLAG_PRIVACY_NOTICE_OPTION_PERMIT_EXTRA);
            }
            set
            {
                this.SetFlagValue(FLAG_PRIVACY_NOTICE_OPTION_PERMIT_EXTRA, value);
            }
        }

        /// <summary>
        /// 「マーケティングにおける情報の利用」に関する許諾状態を保持するフラグ
        /// </summary>
        public bool IsOptionPermitMarketing
        {
            get
            {
                return this.IsFlagValue(FLAG_PRIVACY_NOTICE_OPTION_PERMIT_MARKETING);
            }
            set
            {
                this.SetFlagValue(FLAG_PRIVACY_NOTICE_OPTION_PERMIT_MARKETING, value);
            }
        }
        #endregion

        #region 機種ごとに続けて処理し続けるフラグ

        /// <summary>
        /// Reads the per-watch flag; false when the watch has no WatchInfo row.
        /// </summary>
        public bool IsNotDisplayWatchTimeStateUpdatedAlert(string aIdentifier)
        {
            bool result = false;
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == aIdentifier);
                int count = subscriptions.Count();
                if (count > 0)
                {
                    var info = subscriptions.First();
                    result = info.DoNotDisplayWatchTimeStateUpdatedAlert;
                }
            }
            
            CASIO_Lib.Log.Debug(TAG, "AppSettings.IsNotDisplayWatchTimeStateUpdatedAlert({0}) return {1}", aIdentifier, result.ToString());
            return result;
        }
        /// <summary>
        /// Creates the WatchInfo row when missing, unlike the stopwatch target setters, which do
        /// nothing without one.
        /// </summary>
        public void SetNotDisplayWatchTimeStateUpdatedAlert(string aIdentifier, bool aFlag)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                // 同じIDが無いかチェック
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == aIdentifier);
                var isUpdate = subscriptions.Count() > 0;

                realm.Write(() =>
                {
                    // あれば更新、なければ追加する
                    var info = !isUpdate ? new WatchInfo { Identifier = aIdentifier } : subscriptions.First();
                    info.DoNotDisplayWatchTimeStateUpdatedAlert = aFlag;

                    var addedObj = realm.Add(info, update: isUpdate);
                    CASIO_Lib.Log.Debug(string.Empty, "AppSettings.SetNotDisplayWatchTimeStateUpdatedAlert({0}, {1})", addedObj.Identifier, addedObj.DoNotDisplayWatchTimeStateUpdatedAlert.ToString());
                });
            }
        }



        /// <summary>
        /// 最後に現在時刻と比較した日付
        /// </summary>
        public DateTimeOffset GetLastCurrentTimeStateUpdatedDate(string identifier)
        {
            // MinValue means nothing has been recorded for this watch.
            DateTimeOffset result = DateTimeOffset.MinValue;
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                int count = subscriptions.Count();
                if (count > 0)
                {
                    var info = subscriptions.First();
                    result = info.LastCurrentTimeStateUpdatedDate;
                }
            }
            
            CASIO_Lib.Log.Debug(TAG, "AppSettings.GetLastCurrentTimeStateUpdatedDate({0}) return {1}", identifier, result.ToString(CultureInfo.InvariantCulture));
            return result;
        }

        public void SetLastCurrentTimeStateUpdatedDate(string identifier, DateTimeOffset date)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                // 同じIDが無いかチェック
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                var isUpdate = subscriptions.Count() > 0;

                realm.Write(() =>
                {
                    // あれば更新、なければ追加する
                    var info = !isUpdate ? new WatchInfo { Identifier = identifier } : subscriptions.First();
                    info.LastCurrentTimeStateUpdatedDate = date;

                    var addedObj = realm.Add(info, update: isUpdate);
                    CASIO_Lib.Log.Debug(TAG, "AppSettings.SetLastCurrentTimeStateUpdatedDate({0}, {1})", addedObj.Identifier, addedObj.LastCurrentTimeStateUpdatedDate.ToString(CultureInfo.InvariantCulture));
                });
            }
        }

        /// <summary>
        /// 機種に依存せず、アクセスロケーション設定促進をする
        /// trueならアクセスロケーションの設定促進を表示する
        /// falseなら表示しない
        /// </summary>
        public bool IsShowAccessFineLocationPermission
        {
            get
            {
                return this.IsFlagValue(FLAG_SHOW_ACCESS_FINE_LOCATION_PERMISSION_ENABLED);
            }
            set
            {
                this.SetFlagValue(FLAG_SHOW_ACCESS_FINE_LOCATION_PERMISSION_ENABLED, value);
            }
        }

        #endregion

        #region WatchInfo
        /// <summary>
        /// One row per watch identifier holding its stored preferences and the stopwatch log
        /// counter. Lookups take the first row with a matching Identifier; AddWatchInfo and the
        /// upserting setters check before inserting.
        /// </summary>
        [Preserve(AllMembers = true)]
        class WatchInfo : RealmObject
        {
            #region Identifier { get; set; }
            public string Identifier { get; set; }
            #endregion

            #region IsShowWalkThrough { get; set; }
            public bool IsShowWalkThrough { get; set; }
            #endregion

            #region IsSet24H { get; set; }
            public bool IsSet24H { get; set; }
            #endregion

            #region IsEnabledAutoLight { get; set; }
            public bool IsEnabledAutoLight { get; set; }
            #endregion

            #region LastImportDate { get; set; }
            /// <summary>
            /// MinValue stands for no import yet, both for new rows and for rows migrated at
            /// version 6.
            /// </summary>
            public DateTimeOffset LastImportDate { get; set; } = DateTimeOffset.MinValue;
            #endregion

            #region StopwatchLogId { get; set; }
            /// <summary>
            /// Next log id to hand out; advanced by GetNextStopwatchLogId.
            /// </summary>
            public long StopwatchLogId { get; set; }
            #endregion

            #region STWTargetLastTimeSetTypeInt { get; set; }
            /// <summary>
            /// Int value of STWTargetLastTimeSetType.
            /// </summary>
            public int STWTargetLastTimeSetTypeInt { get; set; }
            #endregion

            #region TargetTimeLong { get; set; }
            /// <summary>
            /// Ticks of the last target time.
            /// </summary>
            public long TargetTimeLong { get; set; }
            #endregion

            #region Distance { get; set; }
            public double Distance { get; set; }
            #endregion

            #region DistanceUnitInt { get; set; }
            public int DistanceUnitInt { get; set; }
            #endregion

            #region DoNotDisplayWatchTimeStateUpdatedAlert { get; set; }
            public bool DoNotDisplayWatchTimeStateUpdatedAlert { get; set; }
            #endregion

            #region LastCurrentTimeStateUpdatedDate { get; set; }
            public DateTimeOffset LastCurrentTimeStateUpdatedDate { get; set; } = DateTimeOffset.MinValue;
            #endregion
        }

        /// <summary>
        /// Inserts a row only when none exists, so an existing row keeps its earlier values and
        /// counter.
        /// </summary>
        public void AddWatchInfo(string identifier)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                if (subscriptions.Count() <= 0)
                {
                    realm.Write(() =>
                    {
                        var info = new WatchInfo { Identifier = identifier };
                        var addedObj = realm.Add(info, update: false);
                        CASIO_Lib.Log.Debug(TAG, "AppSettings.AddWatchInfo({0})", addedObj.Identifier);
                    });
                }
            }
        }

        public void DeleteWatchInfo(string identifier)
        {
            CASIO_Lib.Log.Debug(TAG, "AppSettings.DeleteWatchInfo({0}) ... nothing to do.", identifier);
        }
        #endregion

        #region WalkThrough(任意の内容を初回起動時、または「設定」メニューのWalkThroughから表示する)
        #region FirstTimeWalkThrough { get; set; }
        /// <summary>
        /// False when the watch has no row.
        /// </summary>
        public bool IsShowWalkThrough(string identifier)
        {
            bool result = false;
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                int count = subscriptions.Count();
                if (count > 0)
                {
                    var info = subscriptions.First();
                    result = info.IsShowWalkThrough;
                }
            }

            CASIO_Lib.Log.Debug(TAG, "AppSettings.GetFirstTimeWalkThrough({0}) return {1}", identifier, result.ToString());
            return result;
        }
        /// <summary>
        /// Upsert; creates the row when missing, otherwise changes only IsShowWalkThrough.
        /// </summary>
        public void ShowWalkThrough(string identifier, bool flag)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                // 同じIDが無いかチェック
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                var isUpdate = subscriptions.Count() > 0;

                realm.Write(() =>
                {
                    // あれば更新、なければ追加する
                    var info = !isUpdate ? new WatchInfo { Identifier = identifier } : subscriptions.First();
                    info.IsShowWalkThrough = flag;

                    var addedObj = realm.Add(info, update: isUpdate);
                    CASIO_Lib.Log.Debug(TAG, "AppSettings.SetFirstTimeWalkThrough({0}, {1})", addedObj.Identifier, addedObj.IsShowWalkThrough.ToString());
                });
            }
        }
        #endregion
        #endregion

        #region 24時間制に対し入力操作したことがあるか

        /// <summary>
        /// False when the watch has no row.
        /// </summary>
        public bool GetIsSet24H(string identifier)
        {
            bool result = false;
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                int count = subscriptions.Count();
                if (count > 0)
                {
                    var info = subscriptions.First();
                    result = info.IsSet24H;
                }
            }

            CASIO_Lib.Log.Debug(TAG, "AppSettings.GetIsSet24H({0}) return {1}", identifier, result.ToString());
            return result;
        }
        /// <summary>
        /// Upsert; creates the row when missing.
        /// </summary>
        public void SetIsSet24H(string identifier, bool flag)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                // 同じIDが無いかチェック
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                var isUpdate = subscriptions.Count() > 0;

                realm.Write(() =>
                {
                    // あれば更新、なければ追加する
                    var info = !isUpdate ? new WatchInfo { Identifier = identifier } : subscriptions.First();
                    info.IsSet24H = flag;

                    var addedObj = realm.Add(info, update: isUpdate);
                    CASIO_Lib.Log.Debug(TAG, "AppSettings.SetIsSet24H({0}, {1})", addedObj.Identifier, addedObj.IsSet24H.ToString());
                });
            }
        }
        #endregion

        #region 時計機能　オートライトON設定

        /// <summary>
        /// False when the watch has no row.
        /// </summary>
        public bool GetIsEnabledAutoLight(string identifier)
        {
            bool result = false;
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                int count = subscriptions.Count();
                if (count > 0)
                {
                    var info = subscriptions.First();
                    result = info.IsEnabledAutoLight;
                }
            }

            CASIO_Lib.Log.Debug(TAG, "AppSettings.GetIsEnabledAutoLight({0}) return {1}", identifier, result.ToString());
            return result;
            }
        /// <summary>
        /// Upsert; creates the row when missing.
        /// </summary>
        public void SetIsEnabledAutoLight(string identifier, bool flag)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                // 同じIDが無いかチェック
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                var isUpdate = subscriptions.Count() > 0;

                realm.Write(() =>
                {
                    // あれば更新、なければ追加する
                    var info = !isUpdate ? new WatchInfo { Identifier = identifier } : subscriptions.First();
                    info.IsEnabledAutoLight = flag;

                    var addedObj = realm.Add(info, update: isUpdate);
                    CASIO_Lib.Log.Debug(TAG, "AppSettings.SetIsEnabledAutoLight({0}, {1})", addedObj.Identifier, addedObj.IsEnabledAutoLight.ToString());
            });
        }
        }
        #endregion

        #region 最終受信日時

        /// <summary>
        /// Returns MinValue for an unknown watch; the local format string only shapes the debug
        /// log.
        /// </summary>
        public DateTimeOffset GetLastImportDate(string identifier)
        {
            DateTimeOffset result = DateTimeOffset.MinValue;

            string DATE_FORMAT = "yyyy / MMM / dd / HH:mm";

            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                int count = subscriptions.Count();
                if (count > 0)
                {
                    var info = subscriptions.First();
                    result = info.LastImportDate;
                }
            }

            CASIO_Lib.Log.Debug(TAG, "AppSettings.GetLastImportDate({0}) return {1}", identifier, result.DateTime.ToString(DATE_FORMAT, CULTUREINFO_US));
            return result;
        }
        /// <summary>
        /// Upsert; creates the row when missing.
        /// </summary>
        public void SetLastImportDate(string identifier, DateTimeOffset date)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var dateFormat = "yyyy / MMM / dd / HH:mm";
                // 同じIDが無いかチェック
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                var isUpdate = subscriptions.Count() > 0;

                realm.Write(() =>
                {
                    // あれば更新、なければ追加する
                    var info = !isUpdate ? new WatchInfo { Identifier = identifier } : subscriptions.First();
                    // Keeps the clock reading of date and sets the offset to zero: 10:00 at +09:00
                    // is stored as 10:00 at +00:00, so readers get the same wall time back but
                    // with a zero offset.
                    info.LastImportDate = new DateTimeOffset(date.DateTime,new TimeSpan(0,0,0));

                    var addedObj = realm.Add(info, update: isUpdate);
                    CASIO_Lib.Log.Debug(TAG, "AppSettings.SetLastImportDate({0}, {1})", addedObj.Identifier, addedObj.LastImportDate.DateTime.ToString(dateFormat, CULTUREINFO_US));
                });
            }
        }
        #endregion

        /// <summary>
        /// Reads false until set.
        /// </summary>
        public bool IsDecimalForLongitudeLatitude
        {
            get
            {
                return this.IsFlagValue(FLAG_LONGITUDE_LATITUDE);
            }
            set
            {
                this.SetFlagValue(FLAG_LONGITUDE_LATITUDE, value);
            }
        }

        /// <summary>
        /// Gives DataSourceForElevation the value 1 once, when no RealmInt row under TYPE_ELEVATION
        /// exists yet.
        /// </summary>
        void SetOnceDataSourceForElevation()
        {
            RunOnceIntValue(TYPE_ELEVATION, () =>
            {
                this.DataSourceForElevation = 1;
            });
        }

        public int DataSourceForElevation
        {
            get
            {
                return this.GetIntValue(TYPE_ELEVATION);
            }
            set
            {

                // Out-of-range values are replaced by 0 rather than rejected: 3 or -1 are stored
                // as 0, while 0, 1 and 2 pass through.
                if (value < 0 || value > 2)
                {
                    value = 0;
                }

                this.SetIntValue(TYPE_ELEVATION, value);
            }
        }

        #region サーキットデータ
        /// <summary>
        /// サーキットデータリスト
        /// </summary>
        public List<CircuitData> GetCircuitData()
        {
            // A new list of 23 entries is built on every call, so callers may change or sort it
            // freely. Entries are ordered by country; the mile figure is the kilometre figure
            // times about 0.6214, e.g. 5.303 km gives 3.295 mi.
            var list = new List<AppSettings.CircuitData>()
            {
                new CircuitData{ DisplayName = "Melbourne", CourseName = "Albert Park、Melbourne Grand Prix Circuit", CountryName = "Australia", NationalFlag="flag_australia", DistanceInKM = 5.303, DistanceInMile = 3.295 },
                new CircuitData{ DisplayName = "Red Bull Ring", CourseName = "Red Bull Ring", CountryName = "Austria", NationalFlag="flag_austria", DistanceInKM = 4.318, DistanceInMile = 2.683 },
                new CircuitData{ DisplayName = "Baku City", CourseName = "Baku City Circuit", CountryName = "Azerbaijan", NationalFlag="flag_azerbaijan", DistanceInKM = 6.003, DistanceInMile = 3.73 },
                new CircuitData{ DisplayName = "Bahrain", CourseName = "Bahrain International Circuit", CountryName = "Bahrain", NationalFlag="flag_bahrain", DistanceInKM = 5.412, DistanceInMile = 3.363 },
                new CircuitData{ DisplayName = "Spa-Francorchamps", CourseName = "Circuit de Spa-Francorchamps", CountryName = "Belgium", NationalFlag="flag_belgium", DistanceInKM = 7.004, DistanceInMile = 4.352 },
                new CircuitData{ DisplayName = "Interlagos", CourseName = "Autódromo José Carlos Pace", CountryName = "Brazil", NationalFlag="flag_brazil", DistanceInKM = 4.309, DistanceInMile = 2.677 },
                new CircuitData{ DisplayName = "Montreal", CourseName = "Circuit Gilles Villeneuve", CountryName = "Canada", NationalFlag="flag_canada", DistanceInKM = 4.361, DistanceInMile = 2.71 },
                new CircuitData{ DisplayName = "Shanghai", CourseName = "Shanghai International Circuit", CountryName = "China", NationalFlag="flag_china", DistanceInKM = 5.451, DistanceInMile = 3.387 },
                new CircuitData{ DisplayName = "Marseille", CourseName = "Circuit Paul Ricard", CountryName = "France", NationalFlag="flag_france", DistanceInKM = 5.842, DistanceInMile = 3.63 },
                new CircuitData{ DisplayName = "Hockenheim", CourseName = "Hockenheimring Baden-Württemberg", CountryName = "Germany", NationalFlag="flag_germany", DistanceInKM = 4.574, DistanceInMile = 2.842 },
                new CircuitData{ DisplayName = "Nürburg", CourseName = "Nürburgring", CountryName = "Germany", NationalFlag="flag_germany", DistanceInKM = 5.148, DistanceInMile = 3.199 },
                new CircuitData{ DisplayName = "Hungary", CourseName = "Hungaroring", CountryName = "Hungary", NationalFlag="flag_hungary", DistanceInKM = 4.381, DistanceInMile = 2.722 },
                new CircuitData{ DisplayName = "Monza", CourseName = "Autodromo Nazionale di Monza", CountryName = "Italy", NationalFlag="flag_italy", DistanceInKM = 5.793, DistanceInMile = 3.6 },
                new CircuitData{ DisplayName = "Suzuka", CourseName = "Suzuka Circuit", CountryName = "Japan", NationalFlag="flag_japan", DistanceInKM = 5.807, DistanceInMile = 3.608 },
                new CircuitData{ DisplayName = "Sepang", CourseName = "Sepang International Circuit", CountryName = "Malaysia", NationalFlag="flag_malaysia", DistanceInKM = 5.543, DistanceInMile = 3.444 },
                new CircuitData{ DisplayName = "Mexico City", CourseName = "Autódromo Hermanos Rodríguez", CountryName = "Mexico", NationalFlag="flag_mexico", DistanceInKM = 4.304, DistanceInMile = 2.674 },
                new CircuitData{ DisplayName = "Monaco", CourseName = "Circuit de Monaco", CountryName = "Monaco", NationalFlag="flag_monaco", DistanceInKM = 3.337, DistanceInMile = 2.074 },
                new CircuitData{ DisplayName = "Sochi", CourseName = "Sochi International Street Circuit", CountryName = "Russia", NationalFlag="flag_russia", DistanceInKM = 5.848, DistanceInMile = 3.634 },
                new CircuitData{ DisplayName = "Marina Bay", CourseName = "Marina Bay Street Circuit", CountryName = "Singapore", NationalFlag="flag_singapore", DistanceInKM = 5.065, DistanceInMile = 3.147 },
                new CircuitData{ DisplayName = "Catalunya", CourseName = "Circuit de Barcelona-Catalunya", CountryName = "Spain", NationalFlag="flag_spain", DistanceInKM = 4.655, DistanceInMile = 2.892 },
                new CircuitData{ DisplayName = "Silverstone", CourseName = "Silverstone Circuit", CountryName = "UK", NationalFlag="flag_uk", DistanceInKM = 5.891, DistanceInMile = 3.66 },
                new CircuitData{ DisplayName = "Yas Marina", CourseName = "Yas Marina Circuit", CountryName = "United Arab Emirates", NationalFlag="flag_united_arab_emirates", DistanceInKM = 5.554, DistanceInMile = 3.451 },
                new CircuitData{ DisplayName = "Austin", CourseName = "Circuit of the Americas", CountryName = "United States", NationalFlag="flag_united_states", DistanceInKM = 5.513, DistanceInMile = 3.427 },
            };

            return list;
        }
        #endregion

        #region デモモード

        #region ストップウォッチ
        public void InitializeStopwatchDataForDemoMode(bool isEnabledDistance)
        {
            // Only acts when the connected watch is the virtual demo watch; with no watch or a
            // real one nothing changes.
            var watch = BLEManager.Instance.ConnectingWatch;
            if (watch != null && watch.Identifier == "virtual_watch_identifier")
            {
                #region 東京GP
                // SetDistanceUnit and AddStopwatchLog both need the demo watch's WatchInfo row;
                // without it the unit is not saved and the logs get id -1.
                SetDistanceUnit("virtual_watch_identifier", DistanceUnit.Km);

                // Clears every earlier log of the demo watch so repeated calls do not pile up
                // copies.
                RemoveStopwatchLog("virtual_watch_identifier");
                long logId = this.AddStopwatchLog("virtual_watch_identifier", new DateTime(2017, 10, 08, 14, 00, 00, DateTimeKind.Local));

                // Reads the freshly added row back as a StopwatchLog, fills it in and writes it
                // with UpdateStopWatchLog.
                var log = this.GetStopwatchLog("virtual_watch_identifier", logId)[0];

                log.Title = "TOKYO GP";
                // The demo distances are kilometre values that also appear in GetCircuitData; with
                // distance disabled 0 is stored.
                log.Distance = (isEnabledDistance) ? 5.807 : 0;
                log.DistanceUnit = DistanceUnit.Km;
                log.TargetTime = new TimeSpan(0, 0, 1, 39, 700);
                TimeSpan totalTime = new TimeSpan();
                // Splits are running totals: the first is 1:43.946, the second 1:43.946 + 1:40.688
                // = 3:24.634, and the 53rd is the race total.
                foreach (TimeSpan time in DemoLapTimeTokyoGP)
                {
                    totalTime = totalTime.Add(time);
                    log.SplitTimeList.Add(totalTime);
                }
                // Persists title, distance, target and all 53 splits in one update.
                this.UpdateStopWatchLog(log);

                // デバッグラップタイム
                this.AddDebugLapTimeForDemo(isEnabledDistance);
                #endregion


                #region イタリアGP
                // The remaining logs are created with isValidData false and keep their laps in the
                // demo list.
                logId = this.AddStopwatchLog("virtual_watch_identifier", new DateTime(2017, 9, 03, 14, 00, 00, DateTimeKind.Local), false);

                log = this.GetStopwatchLog("virtual_watch_identifier", logId)[0];
                log.Title = "ITALY GP";
                log.Distance = (isEnabledDistance) ? 5.793 : 0;
                log.DistanceUnit = DistanceUnit.Km;
                log.TargetTime = new TimeSpan(0);
                log.SplitTimeListForDemoMode = new List<TimeSpan>();
                // 52 empty laps plus one final total give TotalLapCount 53 and a TotalTime of
                // 4671968 ms, which is 1:17:51.968.
                for (int i = 0; i < 52; i++)
                {
                    log.SplitTimeListForDemoMode.Add(new TimeSpan(0L));
                }
                log.SplitTimeListForDemoMode.Add(TimeSpan.FromMilliseconds(4671968));
                this.UpdateStopWatchLog(log);
                #endregion


                #region ベルギーGP
                logId = this.AddStopwatchLog("virtual_watch_identifier", new DateTime(2017, 8, 27, 14, 00, 00, DateTimeKind.Local), false);

                log = this.GetStopwatchLog("virtual_watch_identifier", logId)[0];
                log.Title = "BERGIAN GP";
                log.Distance = (isEnabledDistance) ? 5.148 : 0;
                log.DistanceUnit = DistanceUnit.Km;
                log.TargetTime = new TimeSpan(0);
                log.SplitTimeListForDemoMode = new List<TimeSpan>();
                // 43 empty laps plus the total give 44 laps; 5094077 ms is 1:24:54.077.
                for (int i = 0; i < 43; i++)
                {
                    log.SplitTimeListForDemoMode.Add(new TimeSpan(0L));
                }
                log.SplitTimeListForDemoMode.Add(TimeSpan.FromMilliseconds(5094077));
                this.UpdateStopWatchLog(log);
                #endregion


                #region カナダGP
                logId = this.AddStopwatchLog("virtual_watch_identifier", new DateTime(2017, 6, 11, 14, 00, 00, DateTimeKind.Local), false);

                log = this.GetStopwatchLog("virtual_watch_identifier", logId)[0];
                log.Title = "CANADA GP";
                log.Distance = (isEnabledDistance) ? 4.361 : 0;
                log.DistanceUnit = DistanceUnit.Km;
                log.TargetTime = new TimeSpan(0);
                log.SplitTimeListForDemoMode = new List<TimeSpan>();
                // 69 empty laps plus the total give 70 laps; 5513175 ms is 1:31:53.175.
                for (int i = 0; i < 69; i++)
                {
                    log.SplitTimeListForDemoMode.Add(new TimeSpan(0L));
                }
                log.SplitTimeListForDemoMode.Add(TimeSpan.FromMilliseconds(5513175));
                this.UpdateStopWatchLog(log);
                #endregion
            }
        }
        #endregion

        #region ストップウォッチターゲット
        /// <summary>
        /// ストップウォッチ機能　ターゲットモードの最終設定ターゲットタイプ
        /// デフォルトはNoneなので、保存されていない場合はNoneが取得される
        /// </summary>
        public STWTargetLastTimeSetType GetSTWTargetLastTimeSetType(string identifier)
        {
            // Returns None when the watch has no row; a stored int comes back through
            // Enum.ToObject without validation.
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                if (subscriptions.Count() > 0)
                {
                    var info = subscriptions.First();
                    return (STWTargetLastTimeSetType)Enum.ToObject(typeof(STWTargetLastTimeSetType), info.STWTargetLastTimeSetTypeInt);
                }
            }
            return STWTargetLastTimeSetType.None;
        }
        /// <summary>
        /// Only updates an existing WatchInfo row; without one the value is not saved and no row is
        /// created.
        /// </summary>
        public void SetSTWTargetLastTimeSetType(string identifier, STWTargetLastTimeSetType type)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                if (subscriptions.Count() > 0)
                {
                    realm.Write(() =>
                    {
                        var info = subscriptions.First();
                        info.STWTargetLastTimeSetTypeInt = (int)type;
                        CASIO_Lib.Log.Debug(TAG, "AppSettings.SetStopwatchMode({0}, {1})", identifier, type);
                    });
                }
            }
        }
        /// <summary>
        /// ストップウォッチ機能　ターゲットモードの最終設定ターゲットタイム
        /// デフォルトは0なので、保存されていない場合は0が取得される
        /// </summary>
        public TimeSpan GetTargetTime(string identifier)
        {
            // Ticks rebuilt into a TimeSpan; zero when the watch has no row.
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                if (subscriptions.Count() > 0)
                {
                    var info = subscriptions.First();
                    return new TimeSpan(info.TargetTimeLong);
                }
            }
            return new TimeSpan(0);
        }
        /// <summary>
        /// Same rule as SetSTWTargetLastTimeSetType: without a WatchInfo row nothing is written.
        /// </summary>
        public void SetTargetTime(string identifier, TimeSpan time)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                if (subscriptions.Count() > 0)
                {
                    realm.Write(() =>
                    {
                        var info = subscriptions.First();
                        info.TargetTimeLong = time.Ticks;
                        CASIO_Lib.Log.Debug(TAG, "AppSettings.SetTargetTime({0}, {1})", identifier, time);
                    });
                }
            }
        }
        /// <summary>
        /// ストップウォッチ機能　ターゲットモードの最終設定距離
        /// デフォルトは0なので、保存されていない場合は0が取得される
        /// </summary>
        public double GetDistance(string identifier)
        {
            // 0 when the watch has no row.
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                if (subscriptions.Count() > 0)
                {
                    var info = subscriptions.First();
                    return info.Distance;
                }
            }
            return 0;
        }
        /// <summary>
        /// Without a WatchInfo row nothing is written.
        /// </summary>
        public void SetDistance(string identifier, double distance)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                if (subscriptions.Count() > 0)
                {
                    realm.Write(() =>
                    {
                        var info = subscriptions.First();
                        info.Distance = distance;
                        CASIO_Lib.Log.Debug(TAG, "AppSettings.SetDistance({0}, {1})", identifier, distance);
                    });
                }
            }
        }
        /// <summary>
        /// ストップウォッチ機能　ターゲットモードの最終設定距離単位
        /// デフォルトはKmなので、保存されていない場合はKmが取得される
        /// </summary>
        public DistanceUnit GetDistanceUnit(string identifier)
        {
            // Km when the watch has no row; the stored int is not validated.
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                if (subscriptions.Count() > 0)
                {
                    var info = subscriptions.First();
                    return (DistanceUnit)Enum.ToObject(typeof(DistanceUnit), info.DistanceUnitInt);
                }
            }
            return DistanceUnit.Km;
        }
        /// <summary>
        /// Without a WatchInfo row nothing is written, which is why the demo routine depends on the
        /// virtual watch having a row.
        /// </summary>
        public void SetDistanceUnit(string identifier, DistanceUnit unit)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<WatchInfo>().Where(s => s.Identifier == identifier);
                if (subscriptions.Count() > 0)
                {
                    realm.Write(() =>
                    {
                        var info = subscriptions.First();
                        info.DistanceUnitInt = (int)unit;
                        CASIO_Lib.Log.Debug(TAG, "AppSettings.SetDistanceUnit({0}, {1})", identifier, unit);
                    });
                }
            }
        }
        #endregion

        #endregion



        /// <summary>
        /// Text is stored and returned unchanged under its key; an unset value reads as an empty
        /// string.
        /// </summary>
        public string FirstInstallTimeForThai
        {
            get
            {
                return GetDateTimeValue(FIRST_INSTALL_TIME_THAI);
            }
            set
            {
                SetDateTimeValue(FIRST_INSTALL_TIME_THAI, value);
            }
        }

        public string CancelCommentTimeForThai
        {
            get
            {
                return GetDateTimeValue(LATELY_CANCEL_COMMENT_DIALOG_TIME_THAI);
            }
            set
            {
                SetDateTimeValue(LATELY_CANCEL_COMMENT_DIALOG_TIME_THAI, value);
            }
        }


        #region thai1年内のコメントリスト表示時間

        /// <summary>
        /// Always inserts a new row, so repeated calls with the same datetime text leave several
        /// rows.
        /// </summary>
        public void AddOneYearCommentShowNum(string datetime, int count)
        {
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                realm.Write(() =>
                {
                    var info = new OneYearCommentForThai() { DateTimeForYear = datetime, ShowCount = count };
                    var addedObj = realm.Add(info, update: false);
                    CASIO_Lib.Log.Debug(tag: "AppSettings", message: "AppSettings.AddDAHistory() => {0}", addedObj);
                });
            }
        }

        /// <summary>
        /// Returns detached copies ordered by ShowCount, highest first; empty when nothing matches.
        /// </summary>
        public List<OneYearCommentForThai> GetOneYearCommentShowNum(string datetime)
        {
            var list = new List<OneYearCommentForThai>();
            using (var realm = Realms.Realm.GetInstance(mRealmConfig))
            {
                var subscriptions = realm.All<OneYearCommentForThai>().Where(s => s.DateTimeForYear == datetime).OrderByDescending(h => h.ShowCount);

                CASIO_Lib.Log.Debug(tag: "AppSettings", message: "AppSettings.GetOneYearCommentShowNum({0}) return {1} history.", datetime, subscriptions.Count());
                foreach (var h in subscriptions)
                {
                    CASIO_Lib.Log.Debug(tag: "AppSettings", message: "AppSettings.GetDAHistoryList() {0}", h);
                    list.Add(new OneYearCommentForThai() { DateTimeForYear = h.DateTimeForYear, ShowCount = h.ShowCount });
                }
            }
            return list;
        }
        #endregion



        /// <summary>
        /// Each boolean property from here on maps one-to-one onto a RealmFlag key; an unset key
        /// reads as false.
        /// </summary>
        public bool CommentIsOk
        {
            get
            {
                return this.IsFlagValue(COMMENT_IS_OK);
            }
            set
            {
                this.SetFlagValue(COMMENT_IS_OK, value);
            }
        }

        #region time調整

        public bool TimeAdjustmentIsOn
        {
            get
            {
                return this.IsFlagValue(TIME_ADJUSTMENT_ONE_WEEK_PUSH);
            }
            set
            {
                this.SetFlagValue(TIME_ADJUSTMENT_ONE_WEEK_PUSH, value);
            }
        }

        /// <summary>
        /// Same pass-through text storage as FirstInstallTimeForThai; an unset value reads as an
        /// empty string.
        /// </summary>
        public string TimeAdjustmentTimeForThai
        {
            get
            {
                return GetDateTimeValue(TIME_ADJUSTMENT_ONE_WEEK_PUSH_TIME_THAI);
            }
            set
            {
                SetDateTimeValue(TIME_ADJUSTMENT_ONE_WEEK_PUSH_TIME_THAI, value);
            }
        }

        public bool TimeAdjustmentIsShow
        {
            get
            {
                return this.IsFlagValue(FLAG_TIME_ADJUSTMENT_PUSH_SHOW);
            }
            set
            {
                this.SetFlagValue(FLAG_TIME_ADJUSTMENT_PUSH_SHOW, value);
            }
        }
        public bool TimeAdjustmentDialogShouldShow
        {
            get
            {
                return this.IsFlagValue(FLAG_TIME_ADJUSTMENT_DIALOG_SHOULD_SHOW);
            }
            set
            {
                this.SetFlagValue(FLAG_TIME_ADJUSTMENT_DIALOG_SHOULD_SHOW, value);
            }
        }
        public bool IsTimeAdjustmentNotificationClick
        {
            get
            {
                return this.IsFlagValue(FLAG_IS_TIME_ADJUSTMENT_NOTIFICATION_CLICK);
            }
            set
            {
                this.SetFlagValue(FLAG_IS_TIME_ADJUSTMENT_NOTIFICATION_CLICK, value);
            }
        }
        #endregion


        #region 隠し

        private void AddDebugLapTimeForDemo(bool isEnabledDistance)
        {
        }
        #endregion
    }
}
