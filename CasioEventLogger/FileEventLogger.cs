/*
 * Turns each added event into a stored copy appended through EventLogFile, and reads the stored
 * events back as text through MakeText. LoadLogs returns that text and ExportLogs writes it into
 * one entry of a new ZIP file. Neither returns a value: each reports its result, or IOError, once
 * through its event on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using CasioEventLogger.Model;

namespace CasioEventLogger
{
    /// <summary>The logger: keeps the events in EventLogFile and reads them back as text or as a ZIP file.</summary>
    internal class FileEventLogger : ICasioEventLogger
    {
        public event LogExportedHandler LogExported;

        public event LogLoadedHandler LogLoaded;

        public void AddEventLog(CasioEventLog log)
        {
            // Copied, so the caller may reuse its object; the copy carries the time it was added.
            var entry = new CasioEventLog
            {
                Time = DateTime.Now,
                Source = log.Source,
                Target = log.Target,
                Level = log.Level,
                Info = new Dictionary<string, string>(log.Info),
                Wathes = log.Wathes.Select(w => new CasioEventLogWatchInfo { Identifier = w.Identifier, Name = w.Name }).ToList(),
            };
            EventLogFile.Append(entry);
        }

        public void LoadLogs(DateTime fromDate, DateTime toDate, string prefix, Func<CasioEventLog, bool> filter)
        {
            string text = null;
            var error = CasioEventLoggerError.Success;
            try
            {
                text = MakeText(fromDate, toDate, prefix, filter);
            }
            catch (IOException)
            {
                error = CasioEventLoggerError.IOError;
            }
            // The event is raised on failure as well, with null text, so handlers must check the
            // error before using the text.
            LogLoaded?.Invoke(text, error);
        }

        public void ExportLogs(DateTime fromDate, DateTime toDate, string folderPath, string prefix, Func<CasioEventLog, bool> filter)
        {
            string filePath = null;
            var error = CasioEventLoggerError.Success;
            try
            {
                var text = MakeText(fromDate, toDate, prefix, filter);
                Directory.CreateDirectory(folderPath);
                // For the prefix "log" this gives "log_" plus 14 digits plus ".zip". The time has
                // only one-second resolution, so a second export with the same prefix in the same
                // second finds the file already there; ZipArchiveMode.Create then throws
                // IOException.
                filePath = Path.Combine(folderPath, prefix + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".zip");
                // The nested usings dispose the writer first, which flushes the entry, and then
                // the archive, which finishes the ZIP file.
                using (var zip = ZipFile.Open(filePath, ZipArchiveMode.Create))
                using (var writer = new StreamWriter(zip.CreateEntry(prefix + ".log").Open(), new UTF8Encoding(false)))
                {
                    writer.Write(text);
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                error = CasioEventLoggerError.IOError;
            }
            // filePath is already set when a later step fails, so a path can arrive together with
            // IOError.
            LogExported?.Invoke(filePath, error);
        }

        static string MakeText(DateTime fromDate, DateTime toDate, string prefix, Func<CasioEventLog, bool> filter)
        {
            var sb = new StringBuilder();
            // The prefix line is written even when no event matches.
            sb.Append(prefix).Append('\n');
            foreach (var log in EventLogFile.Read(fromDate, toDate, filter))
            {
                sb.Append(EventLogFile.ToText(log)).Append('\n');
            }
            return sb.ToString();
        }
    }
}
