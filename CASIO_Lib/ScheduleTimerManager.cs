/*
 * Builds today's schedule from the platform calendar, writes it to a watch as text, and reads it
 * back to confirm. A NativeCalendar registers itself through Attach; until then accounts and
 * events are empty. UpdateWatchSchedule writes the text. Written takes the write's outcome and
 * starts a read-back. Read parses what the watch holds, records it per identifier and raises
 * OnScheduleUpdated. Four failures raise OnScheduleUpdated with false: an unknown watch, a failed
 * write, a read-back that cannot start, and a failed read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using CASIO_Lib.Internal;
using CASIO_Lib.Native;

namespace CASIO_Lib
{
    /// <summary>
    /// The schedule timer: today's events of the phone's calendar accounts, sent to the watch.
    /// The phone's calendar is the platform's (a NativeCalendar); without one there are no accounts or events.
    /// </summary>
    public class ScheduleTimerManager
    {
        /// <summary>
        /// Two-digit year, then month, day, hour and minute: ten characters with no seconds. The
        /// times stay in UTC as the calendar gives them.
        /// </summary>
        private const string FORMAT = "yyMMddHHmm";

        /// <summary>
        /// Created on the first use of Instance.
        /// </summary>
        private static ScheduleTimerManager sInstance;

        /// <summary>
        /// The last schedule read back from each watch, keyed by identifier. It is filled only by a
        /// successful Read.
        /// </summary>
        private readonly Dictionary<string, LastUpdateScheduleTimerInfo> mLastUpdated = new Dictionary<string, LastUpdateScheduleTimerInfo>();
        /// <summary>
        /// Set through Attach by NativeCalendar's constructor, so a later calendar replaces an
        /// earlier one. It is null until a platform calendar exists.
        /// </summary>
        private NativeCalendar mCalendar;

        public event EventHandler<OnScheduleUpdatedEventArgs> OnScheduleUpdated;

        public static ScheduleTimerManager Instance => sInstance ?? (sInstance = new ScheduleTimerManager());

        private ScheduleTimerManager()
        {
        }

        public bool IsCurrentAllAccounts
        {
            // Defaults to true when never stored, so all accounts count as current until this is
            // turned off.
            get { return LibraryPreferences.GetBool("schedule.allAccounts", true); }
            set { LibraryPreferences.Set("schedule.allAccounts", value); }
        }

        public List<ScheduleTimerAccountInfo> GetAllAccounts()
        {
            return mCalendar?.GetAccounts() ?? new List<ScheduleTimerAccountInfo>();
        }

        /// <summary>The accounts chosen (all of them while IsCurrentAllAccounts).</summary>
        public List<ScheduleTimerAccountInfo> GetCurrentAccounts()
        {
            // The stored selection is comma-joined IDs. While IsCurrentAllAccounts is true the
            // selection is ignored but kept, so it applies again once that is turned off.
            var ids = LibraryPreferences.Get("schedule.accounts", string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return GetAllAccounts().Where(a => IsCurrentAllAccounts || ids.Contains(a.AccountID)).ToList();
        }

        public void UpdateCurrentAccounts(List<string> aAccountIds)
        {
            // Only the IDs are stored; IsCurrentAllAccounts must also be false for them to take
            // effect.
            LibraryPreferences.Set("schedule.accounts", string.Join(",", aAccountIds));
        }

        /// <summary>Today's events of the current accounts (times in UTC).</summary>
        public List<ScheduleTimerInfo> GetSchedules()
        {
            var schedules = new List<ScheduleTimerInfo>();
            if (mCalendar == null)
            {
                return schedules;
            }
            var ids = GetCurrentAccounts().Select(a => a.AccountID).ToList();
            // DateTime.Today is local midnight. Both bounds are converted to UTC so that the
            // calendar covers the local day. At UTC+9, for example, local midnight becomes 15:00
            // UTC of the day before.
            DateTime today = DateTime.Today;
            foreach (var e in mCalendar.GetEvents(today.ToUniversalTime(), today.AddDays(1).ToUniversalTime()))
            {
                // The calendar returns events of every account, and those of accounts not current
                // are dropped here.
                if (ids.Contains(e.AccountID))
                {
                    // The invariant culture keeps the digits and calendar independent of the
                    // phone's locale.
                    schedules.Add(new ScheduleTimerInfo { StartYYMMDDHHMM = e.Start.ToString(FORMAT, CultureInfo.InvariantCulture), EndYYMMDDHHMM = e.End.ToString(FORMAT, CultureInfo.InvariantCulture), Name = e.Title });
                }
            }
            return schedules;
        }

        /// <summary>Sends today's events to the watch; OnScheduleUpdated tells the result.</summary>
        public void UpdateWatchSchedule(string aIdentifier)
        {
            var watch = BLEManager.Instance.FindWatch(aIdentifier);
            // An identifier with no watch fails at once, and nothing is written.
            if (watch == null)
            {
                OnScheduleUpdated?.Invoke(this, new OnScheduleUpdatedEventArgs(false));
                return;
            }
            var text = new StringBuilder();
            foreach (var schedule in GetSchedules())
            {
                // One "start,end,name" line per event, each ended by '\n'. Read splits a line into
                // at most three fields, so a comma inside the name stays in the name.
                text.Append(schedule.StartYYMMDDHHMM).Append(',').Append(schedule.EndYYMMDDHHMM).Append(',').Append(schedule.Name).Append('\n');
            }
            // No event is raised here; the outcome arrives later through Written and then Read.
            watch.Write(WatchConstants.GattTarget.SCHEDULE_TIMER, -1, Encoding.UTF8.GetBytes(text.ToString()));
        }

        /// <summary>What was last sent to the watch, or null.</summary>
        public LastUpdateScheduleTimerInfo GetLastUpdatedSchedules(string aIdentifier)
        {
            // TryGetValue leaves info null for a watch never read back.
            mLastUpdated.TryGetValue(aIdentifier, out var info);
            return info;
        }

        internal void Attach(NativeCalendar aCalendar)
        {
            mCalendar = aCalendar;
        }

        /// <summary>What the watch holds is read back once it is written.</summary>
        internal void Written(ConnectingWatch aWatch, bool aSuccess)
        {
            // A failed write ends the update as failed, and so does a read-back that Link.Read
            // will not start. Otherwise the event waits for Read.
            if (!aSuccess || !aWatch.Link.Read(aWatch.Identifier, WatchConstants.GattTarget.SCHEDULE_TIMER, -1))
            {
                OnScheduleUpdated?.Invoke(this, new OnScheduleUpdatedEventArgs(false));
            }
        }

        /// <summary>The schedule read back from the watch: one "start,end,name" line each.</summary>
        internal void Read(ConnectingWatch aWatch, bool aSuccess, byte[] aValue)
        {
            if (aSuccess)
            {
                // Empty lines are dropped, so the trailing newline adds no entry.
                var schedules = Encoding.UTF8.GetString(aValue).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(line => line.Split(new[] { ',' }, 3))
                    .Select(f => new ScheduleTimerInfo { StartYYMMDDHHMM = f[0], EndYYMMDDHHMM = f[1], Name = f[2] }).ToList();
                // Replaces this watch's entry. LastUpdate is when the read-back arrived, in UTC.
                mLastUpdated[aWatch.Identifier] = new LastUpdateScheduleTimerInfo { LastUpdate = DateTime.UtcNow, LastScheduleInfoList = schedules };
            }
            // Raised for both outcomes; a failed read leaves the previous entry in place.
            OnScheduleUpdated?.Invoke(this, new OnScheduleUpdatedEventArgs(aSuccess));
        }
    }

    /// <summary>One calendar event; times as "yyMMddHHmm".</summary>
    public class ScheduleTimerInfo
    {
        public string StartYYMMDDHHMM { get; set; }

        public string EndYYMMDDHHMM { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// An account as the calendar reports it. AccountID is what the stored selection matches.
    /// </summary>
    public class ScheduleTimerAccountInfo
    {
        public string AccountID { get; set; }

        public string AccountName { get; set; }
    }

    /// <summary>
    /// What was read back from a watch, and when (in UTC).
    /// </summary>
    public class LastUpdateScheduleTimerInfo
    {
        public DateTime LastUpdate { get; set; }

        public List<ScheduleTimerInfo> LastScheduleInfoList { get; set; }
    }
}
