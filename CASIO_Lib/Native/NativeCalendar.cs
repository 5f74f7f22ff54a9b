using System;
using System.Collections.Generic;

namespace CASIO_Lib.Native
{
    /// <summary>
    /// The platform's calendar under ScheduleTimerManager: its accounts, and the events of all of
    /// them in a span of time. A platform subclass attaches itself to ScheduleTimerManager.Instance
    /// when created.
    /// </summary>
    public abstract class NativeCalendar
    {
        protected NativeCalendar()
        {
            ScheduleTimerManager.Instance.Attach(this);
        }

        public abstract List<ScheduleTimerAccountInfo> GetAccounts();

        /// <summary>The events that overlap aBegin..aEnd (UTC), by start; times in UTC.</summary>
        public abstract List<(string AccountID, DateTime Start, DateTime End, string Title)> GetEvents(DateTime aBegin, DateTime aEnd);
    }
}
