using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace CasioEventLogger.Model
{
    /// <summary>
    /// The event log file in the app's data folder (the Personal folder; on Linux $HOME/Documents,
    /// created when missing): one JSON object per line, in the order added.
    /// </summary>
    public static class EventLogFile
    {
        public const string FILE_NAME = "CasioEventLog.log";

        static readonly object mLock = new object();

        public static string FilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), FILE_NAME); }
        }

        public static void Append(CasioEventLog log)
        {
            var line = JsonConvert.SerializeObject(log) + "\n";
            lock (mLock)
            {
                var path = FilePath;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.AppendAllText(path, line, Encoding.UTF8);
            }
        }

        /// <summary>The events with fromDate &lt;= Time &lt;= toDate that pass the filter (null: all), oldest first.</summary>
        public static List<CasioEventLog> Read(DateTime fromDate, DateTime toDate, Func<CasioEventLog, bool> filter)
        {
            string[] lines;
            lock (mLock)
            {
                var path = FilePath;
                lines = File.Exists(path) ? File.ReadAllLines(path, Encoding.UTF8) : new string[0];
            }
            return lines.Where(l => l.Length > 0)
                        .Select(l => JsonConvert.DeserializeObject<CasioEventLog>(l))
                        .Where(e => e.Time >= fromDate && e.Time <= toDate && (filter == null || filter(e)))
                        .ToList();
        }

        /// <summary>One line of text, e.g. "2020-01-02 03:04:05.678 Info AppModel -> (none) Method=X; [QXMD1(ab:cd)]".</summary>
        public static string ToText(CasioEventLog log)
        {
            var sb = new StringBuilder();
            sb.Append(log.Time.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
            sb.Append(' ').Append(log.Level).Append(' ').Append(log.Source).Append(" -> ").Append(log.Target);
            foreach (var pair in log.Info)
            {
                sb.Append(' ').Append(pair.Key).Append('=').Append(pair.Value).Append(';');
            }
            foreach (var watch in log.Wathes)
            {
                sb.Append(" [").Append(watch.Name).Append('(').Append(watch.Identifier).Append(")]");
            }
            return sb.ToString();
        }
    }
}
