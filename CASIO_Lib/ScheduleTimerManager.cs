using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CASIO_Lib.Internal;
using CASIO_Lib.Native;

namespace CASIO_Lib
{
    /// <summary>
    /// The schedule timer: today's events of the phone's calendar accounts, sent to the watch.
    /// The phone's calendar is the platform's; none is given here, so it has no accounts or events.
    /// </summary>
    public class ScheduleTimerManager
    {
        private static ScheduleTimerManager sInstance;

        private readonly Dictionary<string, LastUpdateScheduleTimerInfo> mLastUpdated = new Dictionary<string, LastUpdateScheduleTimerInfo>();
        private readonly Dictionary<string, List<ScheduleTimerInfo>> mSending = new Dictionary<string, List<ScheduleTimerInfo>>();

        public event EventHandler<OnScheduleUpdatedEventArgs> OnScheduleUpdated;

        public static ScheduleTimerManager Instance => sInstance ?? (sInstance = new ScheduleTimerManager());

        private ScheduleTimerManager()
        {
        }

        public bool IsCurrentAllAccounts
        {
            get { return LibraryPreferences.GetBool("schedule.allAccounts", true); }
            set { LibraryPreferences.Set("schedule.allAccounts", value); }
        }

        public List<ScheduleTimerAccountInfo> GetAllAccounts()
        {
            return new List<ScheduleTimerAccountInfo>();
        }

        /// <summary>The accounts chosen (all of them while IsCurrentAllAccounts).</summary>
        public List<ScheduleTimerAccountInfo> GetCurrentAccounts()
        {
            var ids = LibraryPreferences.Get("schedule.accounts", string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return GetAllAccounts().Where(a => IsCurrentAllAccounts || ids.Contains(a.AccountID)).ToList();
        }

        public void UpdateCurrentAccounts(List<string> aAccountIds)
        {
            LibraryPreferences.Set("schedule.accounts", string.Join(",", aAccountIds));
        }

        /// <summary>Today's events of the current accounts (times in UTC).</summary>
        public List<ScheduleTimerInfo> GetSchedules()
        {
            return new List<ScheduleTimerInfo>();
        }

        /// <summary>Sends today's events to the watch; OnScheduleUpdated tells the result.</summary>
        public void UpdateWatchSchedule(string aIdentifier)
        {
            var watch = BLEManager.Instance.FindWatch(aIdentifier);
            if (watch == null)
            {
                OnScheduleUpdated?.Invoke(this, new OnScheduleUpdatedEventArgs(false));
                return;
            }
            var schedules = GetSchedules();
            mSending[aIdentifier] = schedules;
            var text = new StringBuilder();
            foreach (var schedule in schedules)
            {
                text.Append(schedule.StartYYMMDDHHMM).Append(',').Append(schedule.EndYYMMDDHHMM).Append(',').Append(schedule.Name).Append('\n');
            }
            watch.Write(WatchConstants.GattTarget.SCHEDULE_TIMER, -1, Encoding.UTF8.GetBytes(text.ToString()));
        }

        /// <summary>What was last sent to the watch, or null.</summary>
        public LastUpdateScheduleTimerInfo GetLastUpdatedSchedules(string aIdentifier)
        {
            mLastUpdated.TryGetValue(aIdentifier, out var info);
            return info;
        }

        internal void Written(ConnectingWatch aWatch, bool aSuccess)
        {
            if (aSuccess && mSending.TryGetValue(aWatch.Identifier, out var schedules))
            {
                mLastUpdated[aWatch.Identifier] = new LastUpdateScheduleTimerInfo { LastUpdate = DateTime.Now, LastScheduleInfoList = schedules };
            }
            mSending.Remove(aWatch.Identifier);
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

    public class ScheduleTimerAccountInfo
    {
        public string AccountID { get; set; }

        public string AccountName { get; set; }
    }

    public class LastUpdateScheduleTimerInfo
    {
        public DateTime LastUpdate { get; set; }

        public List<ScheduleTimerInfo> LastScheduleInfoList { get; set; }
    }
}
