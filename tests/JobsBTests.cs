/*
 * Runs the host program through pairing and the stopwatch card's jobs and checks the printed
 * screens and, in one case, the log. Commands joins command arrays, so a test chains Pair,
 * ImportThreeLaps and its own steps into one run. A second Run on the same HostProcess restarts on
 * the same data folder, where the imported logs and the edits must still be found. The times in
 * the expected strings follow from the laps the simulated watch is given.
 */
using System.Linq;
using Xunit;

namespace EDIFICE.Tests
{
    /// <summary>The stopwatch card's jobs, run from the program's start as a user would.</summary>
    public class JobsBTests
    {
        /// <summary>First run: privacy notice, model row, the watch's connect button, the popup's OK, home.</summary>
        private static readonly string[] Pair =
        {
            "scroll Web:", "tap Agree and continue", "wait 1", "tap GA110", "wait 1",
            "connect", "wait 2", "tap Register the watch", "wait 6",
        };

        /// <summary>A later start: the registered watch's home, then the watch's connect button.</summary>
        private static readonly string[] Reconnect = { "wait 2", "connect", "wait 8" };

        /// <summary>
        /// Gives the simulated watch laps of 61000, 59000 and 62000 ms and imports them: 1'01, 0'59
        /// and 1'02, a total of 182 s, shown as 3'02.
        /// </summary>
        private static readonly string[] ImportThreeLaps =
        {
            "stopwatch 61000 59000 62000", "wait 1", "tap qx_md1_btn_logimport", "wait 4",
        };

        /// <summary>
        /// Flattens the parts, in order, into one command list.
        /// </summary>
        private static string[] Commands(params string[][] parts) => parts.SelectMany(p => p).ToArray();

        /// <summary>
        /// All screens as one text, for text that may show only on a passing screen such as a
        /// popup.
        /// </summary>
        private static string All(HostProcess app) => string.Join("\n", app.Screens);

        [Fact]
        public void ImportedStopwatchLogIsKeptAfterRestartAndImportNeedsTheWatch()
        {
            var app = new HostProcess().Run("QXMD1", Commands(Pair, ImportThreeLaps));
            Assert.Contains("01'02\"00", app.Last);
            Assert.Contains("Last data", app.Last);

            // Restarted, the watch not connected: importing shows how to connect; the log is kept.
            app.Run("QXMD1", "wait 6", "tap qx_md1_btn_logimport", "wait 1", "tap cmn_btn_close", "wait 1", "tap All data", "wait 2");
            // The connection notice shows on a screen between the import tap and the close tap, so
            // all screens are searched.
            Assert.Contains("This operation requires connection with your watch", All(app));
            Assert.Equal("StopwatchLogListPage", HostProcess.PageOf(app.Last));
            // The log imported in the first run is still listed after the restart: total 3'02 with
            // 3 laps.
            Assert.Contains("0:03'02.000 | Lap  | 3", app.Last);
        }

        [Fact]
        public void LastDataShowsLapsSplitsAndAllData()
        {
            var app = new HostProcess().Run("QXMD1", Commands(Pair, ImportThreeLaps, new[]
            {
                "tap Last data", "wait 2", "tap qx_md1_sw_btn_splitoff", "wait 1", "tap qx_md1_sw_btn_alldata", "wait 2",
            }));
            // The last stopwatch page screen, the one after the split toggle and before All data
            // opens.
            string split = app.Screens.Last(s => HostProcess.PageOf(s) == "StopwatchPageQXMD1");
            Assert.Contains("03'02\"00", split);   // split toggle: the third split is the total
            Assert.Contains("3'02.000", split);
            Assert.Equal("StopwatchAllDataPage", HostProcess.PageOf(app.Last));
            // Row of lap 2: its 59 s lap and its difference from lap 1, 59 - 61 = -2 s.
            Assert.Contains("002 | 00:0 | 0'59.000 | -2.000", app.Last);
        }

        [Fact]
        public void DeletedStopwatchLogStaysDeletedAfterRestart()
        {
            // Imports a second log of 30000 and 31000 ms, total 61 s, then deletes the first log,
            // total 3'02, from the All data list, the last tap confirming.
            var app = new HostProcess().Run("QXMD1", Commands(Pair, ImportThreeLaps, new[]
            {
                "wait 2", "stopwatch 30000 31000", "wait 1", "tap qx_md1_btn_logimport", "wait 4",
                "tap All data", "wait 2", "tap Delete", "wait 1", "tap 0:03'02.000", "wait 1", "tap Delete", "wait 1", "tap [Delete]", "wait 1",
            }));
            // Only the second log, total 1'01, is still listed.
            Assert.Contains("0:01'01.000", app.Last);
            Assert.DoesNotContain("0:03'02.000", app.Last);

            // After the restart the deleted log stays gone and the second shows with its 2 laps.
            app.Run("QXMD1", "wait 6", "tap All data", "wait 2");
            Assert.Contains("0:01'01.000 | Lap  | 2", app.Last);
            Assert.DoesNotContain("0:03'02.000", app.Last);
        }

        [Fact]
        public void EditedTitleTargetTimeAndRemovedLapAreKeptAfterRestart()
        {
            // Edits the last log: item 3 takes the title, items 10 and 12 the target time's 01 and
            // 05, and the 0'59 lap is deleted before Done.
            var app = new HostProcess().Run("QXMD1", Commands(Pair, ImportThreeLaps, new[]
            {
                "tap Last data", "wait 2", "tap Edit", "wait 2", "type 3 Track day", "type 10 01", "type 12 05",
                "tap 0'59.000", "wait 1", "tap Delete", "wait 1", "tap Done", "wait 2",
            }));
            Assert.Equal("StopwatchPageQXMD1", HostProcess.PageOf(app.Last));

            // Restart, then open the renamed log from All data and its target time.
            app.Run("QXMD1", "wait 6", "tap All data", "wait 2", "tap Track day", "wait 2", "tap Target time", "wait 1");
            Assert.Contains("Track day", app.Last);
            Assert.Contains("02'01\"00", app.Last);   // lap 2 removed: its time goes to lap 3
            Assert.Contains("1'05.000", app.Last);    // the target time
        }

        [Fact]
        public void CsvButtonSharesTheLogAsCsvText()
        {
            var app = new HostProcess().Run("QXMD1", Commands(Pair, ImportThreeLaps, new[]
            {
                "tap Last data", "wait 2", "tap qx_md1_sw_btn_csv", "wait 1",
            }));
            // The chooser line and the CSV text may show on different screens, so all screens are
            // searched.
            string all = All(app);
            Assert.Contains("(Android opens android.intent.action.CHOOSER)", all);
            // The total is 61 + 59 + 62 = 182 s.
            Assert.Contains("Total time,3'02.000", all);
            // Lap 2's row: its number, its 59 s lap and its split, 61 + 59 = 120 s, shown as 2'00.
            Assert.Contains("2,0:00'59.000,0:02'00.000,", all);
        }

        [Fact]
        public void StopwatchModeReadFromTheWatchIsShownRightAfterPairing()
        {
            // No extra command: the home page right after pairing already shows Target time, the
            // mode read from the watch.
            var app = new HostProcess().Run("QXMD1", Pair);
            Assert.Equal("HomePageQXMD1", HostProcess.PageOf(app.Last));
            Assert.Contains("Target time", app.Last);
        }

        [Fact]
        public void StopwatchModeIsWrittenToTheWatchAndReadBack()
        {
            // Opens Target time, switches item 6 on and first sends 00 and 20 in items 9 and 11,
            // which brings the 30-second notice, closed with OK; then sends 01, 30 and 500 with
            // item 15 on, leaves and reopens the page, so the last screen shows what was read
            // back.
            var app = new HostProcess().Run("QXMD1", Commands(Pair, new[]
            {
                "tap Stopwatch mode", "wait 3", "tap Target time", "wait 1", "toggle 6", "wait 1",
                "type 9 00", "type 11 20", "tap Send setting to watch", "wait 1", "tap OK", "wait 1",
                "type 9 01", "type 11 30", "type 13 500", "toggle 15", "tap Send setting to watch", "wait 5",
                "back", "wait 2", "tap Stopwatch mode", "wait 3",
            }));
            Assert.Contains("Please set it in 30 seconds", All(app));
            Assert.Equal("StopwatchModeSettingPageQXMD1", HostProcess.PageOf(app.Last));
            Assert.Contains("6. Switch: on", app.Last);
            Assert.Contains("9. Entry: 01", app.Last);
            Assert.Contains("11. Entry: 30", app.Last);
            Assert.Contains("13. Entry: 500", app.Last);
            Assert.Contains("15. Switch: on", app.Last);
        }

        [Fact]
        public void CircuitDistanceIsWrittenToTheWatchAndKept()
        {
            // On a QXN900 Monza is picked from the speedometer's circuit list and sent, then the
            // page is left and reopened.
            var app = new HostProcess().Run("QXN900", Commands(Pair, new[]
            {
                "tap Speedometer", "wait 3", "tap Circuit", "wait 2", "tap Monza", "wait 2", "tap Send", "wait 5",
                "back", "wait 2", "tap Speedometer", "wait 3",
            }));
            Assert.Equal("StopwatchDistanceSettingPageQXN900", HostProcess.PageOf(app.Last));
            // The reopened page shows Monza's distance, 5.793.
            Assert.Contains("Entry: 5.793", app.Last);
            Assert.Contains("Monza", app.Last);

            // After a restart the home page still shows the sent distance.
            app.Run("QXN900", "wait 6");
            Assert.Contains("5.793km", app.Last);
        }

        [Fact]
        public void LeftDistancePageNoLongerHandlesTheWatchsResponses()
        {
            // The distance page is opened and left with back before any write; then a single
            // stopwatch mode setting is sent, so the log must hold exactly one success line.
            var app = new HostProcess().Run("QXMD1", Commands(Pair, new[]
            {
                "tap Speedometer", "wait 3", "back", "wait 2", "tap Stopwatch mode", "wait 3", "tap Target time", "wait 1",
                "toggle 6", "wait 1", "type 9 01", "type 11 20", "tap Send setting to watch", "wait 5",
            }));
            // One write, one success: the distance page left before must not report it too.
            Assert.Single(app.Log.Split('\n'), l => l.Contains("action = BLE通信成功"));
        }
    }
}
