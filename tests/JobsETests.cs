using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace EDIFICE.Tests
{
    /// <summary>
    /// Jobs the watch or the phone starts (find phone, watch time out of sync, time zone changed)
    /// and the store comment dialog, each run from the program's start.
    /// </summary>
    public class JobsETests
    {
        /// <summary>First run: consent, model row, the watch's connect button, register it: HomePage.</summary>
        private static readonly string[] Paired =
        {
            "scroll Web:", "tap Agree and continue", "wait 1", "tap GA110", "wait 1", "connect", "wait 2", "tap Register", "wait 3",
        };

        private static string Screen(HostProcess app, int fromEnd) => app.Screens[app.Screens.Count - fromEnd];

        [Fact]
        public void AnAlertTakesTheTapsMeantForThePageUnderIt()
        {
            var app = new HostProcess().Run("QXMD1", Paired.Concat(new[] { "watchtime 30", "wait 1", "tap cmn_barbutton_setting", "wait 2" }).ToArray());

            Assert.Equal("HomePageQXMD1", HostProcess.PageOf(app.Last));
            Assert.Contains("[Sync now]", app.Last);
        }

        [Fact]
        public void FindPhoneButtonShowsThePopupUntilTheWatchStopsAsking()
        {
            var app = new HostProcess().Run("QXMD1", Paired.Concat(new[] { "find", "wait 1", "find", "wait 1" }).ToArray());

            Assert.Contains("Findme", Screen(app, 3));
            Assert.DoesNotContain("Findme", app.Last);
            Assert.Equal("HomePageQXMD1", HostProcess.PageOf(app.Last));
        }

        [Fact]
        public void FindWhileDisconnectedLinksUpAndTheSecondFindClosesThePopupOverTheNewHomePage()
        {
            var app = new HostProcess().Run("QXMD1", Paired.Concat(new[] { "connect", "wait 2", "find", "wait 3", "find", "wait 3" }).ToArray());

            Assert.Contains("Findme", Screen(app, 3));
            Assert.DoesNotContain("Findme", app.Last);
        }

        [Fact]
        public void WatchTimeOutOfSyncIsFixedBySyncNowAndCancelStopsTheAlertForThatWatch()
        {
            const string alert = "Time is out of sync";
            var app = new HostProcess().Run("QXMD1", Paired.Concat(new[]
            {
                "watchtime 30", "wait 1", "tap Sync now", "wait 2",
                "watchtime 0", "wait 1",            // 7th from the end: the watch's time is right again
                "watchtime 5", "wait 1",            // 5th: off again, the alert again
                "tap Cancel", "wait 1", "watchtime 5", "wait 1",
            }).ToArray());

            Assert.Contains(alert, Screen(app, 12));
            Assert.DoesNotContain(alert, Screen(app, 7));
            Assert.Contains(alert, Screen(app, 5));
            Assert.DoesNotContain(alert, app.Last);
            Assert.Contains("\"DoNotDisplayWatchTimeStateUpdatedAlert\": true", File.ReadAllText(Store(app)));
        }

        [Fact]
        public void PhoneTimeZoneChangeIsToldWithAnAlert()
        {
            var app = new HostProcess().Run("QXMD1", Paired.Concat(new[] { "timezone Asia/Tokyo", "wait 31" }).ToArray());

            Assert.Contains("The time zone was changed", app.Last);
        }

        [Fact]
        public void AWeekAfterInstallTheTimeCheckDialogsOkAsksForARatingAndCancelIsStored()
        {
            var app = new HostProcess().Run("QXMD1", Paired);
            app.Run("QXMD1");                       // this start records the weekly check's first day
            // A week of use passes: the install time and the check's day are moved 8 days back.
            var store = JsonNode.Parse(File.ReadAllText(Store(app)));
            foreach (var date in store["Objects"]["EDIFICE.AppSettings+RealmDate"].AsArray())
            {
                string value = (string)date["Value"];
                date["Value"] = DateTime.ParseExact(value.Substring(0, 10), "yyyy/MM/dd", CultureInfo.InvariantCulture).AddDays(-8).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + value.Substring(10);
            }
            File.WriteAllText(Store(app), store.ToJsonString());
            // The dialog comes from 13:00 on: the phone's zone is one where it is about 18:00 now.
            int offset = 18 - DateTime.UtcNow.Hour;
            offset = offset > 14 ? offset - 24 : offset < -12 ? offset + 24 : offset;
            app.Environment["TZ"] = offset == 0 ? "Etc/UTC" : "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset);

            app.Run("QXMD1", "wait 1", "tap OK", "wait 1", "tap Cancel", "wait 1");

            Assert.Contains("working normally", app.Screens[1]);
            Assert.Contains("please rate the app", Screen(app, 4));
            Assert.DoesNotContain("rate the app", app.Last);
            string stored = File.ReadAllText(Store(app));
            Assert.Contains("LATELY_CANCEL_COMMENT_DIALOG_TIME_THAI", stored);
            Assert.Contains("\"ShowCount\":1", stored.Replace(" ", ""));
        }

        private static string Store(HostProcess app) => Path.Combine(app.DataDir, "Documents", "gshock.db");
    }
}
