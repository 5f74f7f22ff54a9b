/*
 * Lists the phone's calendars, and the event occurrences in a time range, from Android's calendar
 * provider. GetAccounts returns one entry per calendar row, with the calendar's id as text in
 * AccountID. GetEvents returns the calendar id, start, end and title of each instance, so an
 * event's AccountID matches the AccountID of its calendar. Times cross the provider as Unix
 * milliseconds and come back as UTC DateTime values.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Provider;
using CASIO_Lib.Native;

namespace CASIO_Lib.Droid
{
    /// <summary>
    /// The library's calendar on Android: the calendars and event instances of the phone's calendar
    /// provider, read through the content resolver. Created once at the library's start; it attaches
    /// itself to ScheduleTimerManager.Instance.
    /// </summary>
    public class AndroidCalendar : NativeCalendar
    {
        private readonly ContentResolver mResolver;

        public AndroidCalendar(Context aContext)
        {
            mResolver = aContext.ContentResolver;
        }

        public override List<ScheduleTimerAccountInfo> GetAccounts()
        {
            var accounts = new List<ScheduleTimerAccountInfo>();
            // The column order fixes the cursor indexes below: the id is at 0 and the account name
            // at 1.
            var projection = new[] { CalendarContract.Calendars.InterfaceConsts.Id, CalendarContract.Calendars.InterfaceConsts.AccountName };
            using (var cursor = mResolver.Query(CalendarContract.Calendars.ContentUri, projection, null, null, null))
            {
                while (cursor.MoveToNext())
                {
                    accounts.Add(new ScheduleTimerAccountInfo { AccountID = cursor.GetLong(0).ToString(), AccountName = cursor.GetString(1) });
                }
            }
            return accounts;
        }

        public override List<(string AccountID, DateTime Start, DateTime End, string Title)> GetEvents(DateTime aBegin, DateTime aEnd)
        {
            var events = new List<(string, DateTime, DateTime, string)>();
            // Queries instances rather than events, so a repeating event yields one row per
            // occurrence; the columns are read by these positions.
            var projection = new[] { CalendarContract.Instances.InterfaceConsts.CalendarId, CalendarContract.Instances.Begin, CalendarContract.Instances.End, CalendarContract.Instances.InterfaceConsts.Title };
            using (var cursor = CalendarContract.Instances.Query(mResolver, projection, Millis(aBegin), Millis(aEnd)))
            {
                while (cursor.MoveToNext())
                {
                    events.Add((cursor.GetLong(0).ToString(), Time(cursor.GetLong(1)), Time(cursor.GetLong(2)), cursor.GetString(3)));
                }
            }
            return events;
        }

        /// <summary>
        /// Treats the DateTime as UTC: 1970-01-01 00:00:01 gives 1000. A value of Local kind throws
        /// unless the local offset is zero.
        /// </summary>
        private static long Millis(DateTime aUtc) => new DateTimeOffset(aUtc, TimeSpan.Zero).ToUnixTimeMilliseconds();

        private static DateTime Time(long aMillis) => DateTimeOffset.FromUnixTimeMilliseconds(aMillis).UtcDateTime;
    }
}
