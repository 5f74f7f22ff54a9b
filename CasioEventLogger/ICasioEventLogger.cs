using System;

namespace CasioEventLogger
{
    public enum CasioEventLoggerError
    {
        Success = 0,
        IOError = 1
    }

    public delegate void LogExportedHandler(string filePath, CasioEventLoggerError error);

    public delegate void LogLoadedHandler(string log, CasioEventLoggerError error);

    public interface ICasioEventLogger
    {
        /// <summary>Raised by ExportLogs with the path of the ZIP file written.</summary>
        event LogExportedHandler LogExported;

        /// <summary>Raised by LoadLogs with the logs as text.</summary>
        event LogLoadedHandler LogLoaded;

        void AddEventLog(CasioEventLog log);

        /// <summary>Writes the events from fromDate to toDate that pass the filter (null: all) to folderPath/prefix_yyyyMMddHHmmss.zip.</summary>
        void ExportLogs(DateTime fromDate, DateTime toDate, string folderPath, string prefix, Func<CasioEventLog, bool> filter);

        /// <summary>Reads the events from fromDate to toDate that pass the filter (null: all) as text headed by the prefix.</summary>
        void LoadLogs(DateTime fromDate, DateTime toDate, string prefix, Func<CasioEventLog, bool> filter);
    }

    public static class CasioEventLoggerUtil
    {
        static ICasioEventLogger mLogger;

        public static ICasioEventLogger GetLogger()
        {
            if (mLogger == null)
            {
                mLogger = new FileEventLogger();
            }
            return mLogger;
        }
    }
}
