/*
 * Checks the watch library's data types without a watch. Each setting is encoded with ToBytes,
 * decoded with its byte-array constructor, and must keep every field. A stopwatch log must decode,
 * and empty or cut bytes must be invalid. Cities must give the right offset and DST for fixed UTC
 * instants, and hand angles must match a fixed time. Each Settings row pairs a setting with its
 * decoder and a field-printing lambda, so one theory covers every setting type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CASIO_Lib;
using Xunit;

namespace EDIFICE.Tests
{
    /// <summary>The watch library's data: settings codecs, stopwatch logs, cities and time zones, hand angles.</summary>
    public class WatchLibDataTests
    {
        /// <summary>
        /// Each row fills the fields its lambda prints, so a field lost in the round trip shows up
        /// as a different summary string.
        /// </summary>
        public static IEnumerable<object[]> Settings()
        {
            yield return Row(new WatchSettingForBasicData
            {
                IsSet24H = true, DateOrder = DateOrder.DMY, WeekLanguage = WeekLanguage.Russian, EnabledAutoLight = true,
                LightTimeSetting = LightTimeSetting.Time_3sec, LightTime = 70000, SKDTMR = true,
                SKDTMRSyncMode = SKDTMRSyncMode.MANUAL, SKDTMRNotification = SKDTMRNotification.ENABLED,
            }, b => new WatchSettingForBasicData(b), s => $"{s.IsSet24H} {s.DateOrder} {s.WeekLanguage} {s.EnabledAutoLight} {s.LightTimeSetting} {s.LightTime} {s.SKDTMR} {s.SKDTMRSyncMode} {s.SKDTMRNotification}");
            var alarms = new WatchSettingForALMData();
            // Alarm 2 is edited through GetAlarmInfo and alarm 5 is set with SetAlarmInfo; the
            // summary prints alarms 1 to 5, so the untouched alarms are compared as well.
            alarms.GetAlarmInfo(2).Hour = 23;
            alarms.GetAlarmInfo(2).Minute = 59;
            alarms.GetAlarmInfo(2).AlarmCondition = AlarmCondition.Daily;
            alarms.SetAlarmInfo(5, new AlarmInfo { Hour = 6, Minute = 30, AlarmCondition = AlarmCondition.Once, Signal = true });
            yield return Row(alarms, b => new WatchSettingForALMData(b),
                s => string.Join(";", Enumerable.Range(1, 5).Select(i => s.GetAlarmInfo((uint)i)).Select(a => $"{a.Hour}:{a.Minute} {a.AlarmCondition} {a.Signal}")));
            yield return Row(new WatchSettingForTMRData { Hour = 23, Minute = 59, Second = 58 }, b => new WatchSettingForTMRData(b),
                s => $"{s.Hour}:{s.Minute}:{s.Second}");
            yield return Row(new WatchSettingForCountDownAlarmData(3)
            {
                CountDownAlarmSetType = CountDownAlarmSetType.ScheduleAlarm, IsCountDownAlarmOn = true, IsRepeatEveryMonth = true,
                IsSetSignal = true, StartYear = 2031, StartMonth = 12, StartDay = 31, StartHour = 22, StartMinute = 45,
            }, b => new WatchSettingForCountDownAlarmData(b),
                s => $"{s.Index} {s.CountDownAlarmNo} {s.CountDownAlarmSetType} {s.IsCountDownAlarmOn} {s.IsRepeatEveryDay} {s.IsRepeatEveryMonth} {s.IsRepeatEveryYear} {s.IsSetSignal} {s.StartYear}-{s.StartMonth}-{s.StartDay} {s.StartHour}:{s.StartMinute}");
            // The name has a non-ASCII letter, so the round trip also covers characters outside
            // ASCII.
            yield return Row(new WatchCountDownAlarmNameData(4) { CountDownAlarmName = "Café run" }, b => new WatchCountDownAlarmNameData(b),
                s => $"{s.Index} {s.CountDownAlarmName}");
            yield return Row(new WatchSettingForSTWTargetLastTimeData
            {
                STWTargetLastTimeSetType = STWTargetLastTimeSetType.TargetTime, TargetTimeInMills = 3_723_456L, Distance = 42.195, IsEnableBeepForGoal = true,
            }, b => new WatchSettingForSTWTargetLastTimeData(b), s => $"{s.STWTargetLastTimeSetType} {s.TargetTimeInMills} {s.Distance} {s.IsEnableBeepForGoal}");
        }

        /// <summary>
        /// Casts the typed decoder and printer to IWatchSetting forms, giving every row the same
        /// four columns; the type name comes first to label each case in test output.
        /// </summary>
        private static object[] Row<T>(T aSetting, Func<byte[], T> aDecode, Func<T, string> aFields) where T : IWatchSetting
        {
            return new object[] { aSetting.GetType().Name, aSetting, (Func<byte[], IWatchSetting>)(b => aDecode(b)), (Func<IWatchSetting, string>)(s => aFields((T)s)) };
        }

        [Theory]
        [MemberData(nameof(Settings))]
        public void SettingReadBackFromWrittenBytesKeepsEveryField(string aName, IWatchSetting aSetting, Func<byte[], IWatchSetting> aDecode, Func<IWatchSetting, string> aFields)
        {
            // The decoded setting must print the same summary, and Target and Index are checked
            // separately.
            IWatchSetting decoded = aDecode(aSetting.ToBytes());

            Assert.Equal(aFields(aSetting), aFields(decoded));
            Assert.Equal(aSetting.Target, decoded.Target);
            Assert.Equal(aSetting.Index, decoded.Index);
        }

        [Fact]
        public void StopwatchLogDecodesAndAnEmptyOrCutLogIsInvalid()
        {
            // Split times add up the laps: 61_230 plus 59_010 gives the second split's 120_240.
            var record = new WatchDataForSplit.Record(new DateTime(2026, 5, 4, 7, 8, 9), new List<WatchDataForSplit.Record.Split>
            {
                new WatchDataForSplit.Record.Split(61_230, 61_230),
                new WatchDataForSplit.Record.Split(59_010, 120_240),
            });
            byte[] bytes = new WatchDataForSplit(new List<WatchDataForSplit.Record> { record }).ToBytes();

            // Bytes written as WatchDataForSplit are read back as a lap multi-record log.
            var log = new WatchDataForLapMultiRecord(bytes);

            Assert.True(log.ValidData);
            var read = Assert.Single(log.RecordList);
            Assert.Equal(record.StartDate, read.StartDate);
            Assert.Equal(new long[] { 59_010, 120_240 }, new[] { read.SplitList[1].LapTimeInMills, read.SplitList[1].SplitTimeInMills });
            // An empty array, and the same bytes cut short by one byte, must both be flagged
            // invalid.
            Assert.False(new WatchDataForSplitSingleRecord(new byte[0]).ValidData);
            Assert.False(new WatchDataForLapSingleRecord(bytes.Take(bytes.Length - 1).ToArray()).ValidData);
        }

        [Fact]
        public void CityTimeFollowsTheZoneSummerTimeAndTheCitysDstSetting()
        {
            DateTime july = new DateTime(2025, 7, 1, 12, 0, 0, DateTimeKind.Utc);
            DateTime january = new DateTime(2025, 1, 15, 12, 0, 0, DateTimeKind.Utc);
            City newYork = CityData.Instance.GetCity(202);
            City tokyo = CityData.Instance.GetCity(281);

            CityTimeInfo summer = newYork.GetCityTimeInfo(july);
            // TimeZone is in minutes: in July this city is at -240 with DST on, so 12:00 UTC
            // becomes 08:00 local; in January it is -300 with DST off.
            Assert.Equal((true, -240, new DateTime(2025, 7, 1, 8, 0, 0)), (summer.Dst, summer.TimeZone, summer.DateTime));
            Assert.Equal((false, -300), (newYork.GetCityTimeInfo(january).Dst, newYork.GetCityTimeInfo(january).TimeZone));
            Assert.Equal((false, 540), (tokyo.GetCityTimeInfo(july).Dst, tokyo.GetCityTimeInfo(july).TimeZone));
            Assert.Equal(0, CityData.Instance.GetCity(0).GetCityTimeInfo(july).TimeZone);

            // Clones are changed so the city held by CityData keeps Auto, as the last assert
            // checks; On forces DST in January and Off removes it in July.
            City forcedOn = newYork.Clone;
            forcedOn.DstSetting = CityConstants.DstSetting.On;
            City forcedOff = newYork.Clone;
            forcedOff.DstSetting = CityConstants.DstSetting.Off;
            Assert.Equal((true, -240), (forcedOn.GetCityTimeInfo(january).Dst, forcedOn.GetCityTimeInfo(january).TimeZone));
            Assert.Equal((false, -300), (forcedOff.GetCityTimeInfo(july).Dst, forcedOff.GetCityTimeInfo(july).TimeZone));
            Assert.Equal(CityConstants.DstSetting.Auto, CityData.Instance.GetCity(202).DstSetting);
        }

        [Fact]
        public void DstPeriodMatchesTheZoneTransitions()
        {
            DstPeriod newYork = CityData.Instance.GetCity(202).GetDstPeriod(2025);
            DstPeriod sydney = CityData.Instance.GetCity(28).GetDstPeriod(2025);

            Assert.Equal((CityConstants.DstPeriodType.Period, new DateTime(2025, 3, 9), new DateTime(2025, 11, 2)),
                (newYork.Type, newYork.Begin.Date, newYork.End.Date));
            // This period starts in October and ends in April of the next year, so End falls in
            // 2026 although 2025 was asked for.
            Assert.Equal((new DateTime(2025, 10, 5), new DateTime(2026, 4, 5)), (sydney.Begin.Date, sydney.End.Date));
            Assert.Equal(CityConstants.DstPeriodType.NoDst, CityData.Instance.GetCity(281).GetDstPeriod(2025).Type);
        }

        [Fact]
        public void HandAnglesPointAtTheTimeAndTheReferenceAtZero()
        {
            var angles = new HandAngles(new DateTime(2026, 1, 1, 15, 30, 45));
            var reference = new HandAngles(HandAngles.HWType.WorldTime);

            // Traced from 15:30:45: 12-hour hand 3.5125 h × 30 = 105.375, 24-hour hand 15.5125 h ×
            // 15 = 232.6875, minute hand 30.75 min × 6 = 184.5, second hand 45 × 6 = 270. The
            // WorldTime reference puts every hand at 0.
            Assert.Equal(new[] { 105.375, 232.6875, 184.5, 270.0 }, new[] { angles.Hour12Angle, angles.Hour24Angle, angles.MinuteAngle, angles.SecondAngle });
            Assert.Equal(new[] { 0.0, 0.0, 0.0, 0.0 }, new[] { reference.Hour12Angle, reference.Hour24Angle, reference.MinuteAngle, reference.SecondAngle });
        }
    }
}
