using System;
using System.Collections.Generic;

namespace CasioEventLogger
{
    public enum CasioEventLogLevel
    {
        Debug = 0,
        Info = 1,
        Warn = 2,
        Error = 3,
        Fatal = 4,
        Assert = 5
    }

    /// <summary>
    /// One event. The logger copies it when it is added, so callers may reuse one object and
    /// change its Info between calls. Time is the moment it was added, set on the stored copy.
    /// </summary>
    public class CasioEventLog
    {
        public DateTime Time { get; set; }

        public string Source { get; set; }

        public string Target { get; set; }

        public CasioEventLogLevel Level { get; set; } = CasioEventLogLevel.Info;

        public Dictionary<string, string> Info { get; set; } = new Dictionary<string, string>();

        public List<CasioEventLogWatchInfo> Wathes { get; set; } = new List<CasioEventLogWatchInfo>();
    }

    /// <summary>A watch an event is about.</summary>
    public class CasioEventLogWatchInfo
    {
        public string Identifier { get; set; }

        public string Name { get; set; }
    }
}
