/*
 * Tests the event logger from end to end. Two events added through the shared logger must land in
 * CasioEventLog.log in the Personal folder. LoadLogs then returns them as text through the
 * LogLoaded event, limited by a time range and a predicate, and ExportLogs reports a zip through
 * LogExported. The xUnit collection keeps this test from running in parallel with other tests in
 * the AppDataFolder collection, since it changes HOME.
 */
using System;
using System.IO;
using System.IO.Compression;
using CasioEventLogger;
using Xunit;

namespace EDIFICE.Tests
{
    [Collection("AppDataFolder")]
    public class EventLogTests
    {
        /// <summary>
        /// Points HOME at a new temporary directory, so the logger's data folder starts with no log
        /// file on each run.
        /// </summary>
        static string UseFreshDataFolder()
        {
            var home = Path.Combine(Path.GetTempPath(), "home-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("HOME", home);
            return home;
        }

        [Fact]
        public void EventsAddedAreReadBackByDateAndFilterAsTextAndZip()
        {
            var home = UseFreshDataFolder();
            var logger = CasioEventLoggerUtil.GetLogger();
            // One second before now, so both events added next fall inside the ranges that start
            // here, and the query that ends here finds neither.
            var before = DateTime.Now.AddSeconds(-1);
            var log = new CasioEventLog { Source = "OS", Target = "MyApplication", Level = CasioEventLogLevel.Info };
            log.Info["LifeCycle"] = "OnCreate";
            logger.AddEventLog(log);
            // The same log object is reused with its Info cleared and its level changed. The zip
            // check below still finds OnCreate, so the first entry was written when it was added.
            log.Info.Clear();
            log.Level = CasioEventLogLevel.Error;
            log.Info["LifeCycle"] = "Crash";
            log.Wathes.Add(new CasioEventLogWatchInfo { Identifier = "AA:BB", Name = "QXMD1" });
            logger.AddEventLog(log);
            Assert.True(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CasioEventLog.log")));

            string text = null;
            LogLoadedHandler loaded = (t, e) => text = t;
            logger.LogLoaded += loaded;
            // Only the Error event passes the predicate. The header argument comes back as the
            // first line of the text, followed by a newline.
            logger.LoadLogs(before, DateTime.Now, "Phone_14_EDIFICE_1.0", l => l.Level == CasioEventLogLevel.Error);
            logger.LogLoaded -= loaded;
            Assert.StartsWith("Phone_14_EDIFICE_1.0\n", text);
            Assert.Contains("LifeCycle=Crash", text);
            Assert.Contains("QXMD1(AA:BB)", text);
            Assert.DoesNotContain("OnCreate", text);

            logger.LogLoaded += loaded;
            // A range that ends before both events gives only the header line.
            logger.LoadLogs(new DateTime(2000, 1, 1), before, "P", null);
            logger.LogLoaded -= loaded;
            Assert.Equal("P\n", text);

            string zipPath = null;
            // The handler receives the zip path. The entry inside is named after the header
            // argument, P.log, and holds both events because no filter is given.
            LogExportedHandler exported = (p, e) => { Assert.Equal(CasioEventLoggerError.Success, e); zipPath = p; };
            logger.LogExported += exported;
            logger.ExportLogs(before, DateTime.Now, Path.Combine(home, "Download"), "P", null);
            logger.LogExported -= exported;
            using (var zip = ZipFile.OpenRead(zipPath))
            using (var reader = new StreamReader(zip.GetEntry("P.log").Open()))
            {
                var zipped = reader.ReadToEnd();
                Assert.Contains("LifeCycle=OnCreate", zipped);
                Assert.Contains("LifeCycle=Crash", zipped);
            }
        }
    }
}
