/*
 * Runs the host program from its start through world time, alarms, the time signal, the timer and
 * the schedule timer with calendar accounts, and checks the printed screens. Pair reaches the home
 * page; PairR500 also closes the QXR500 walkthrough and the page it opens; Then appends a test's
 * own commands. After reads the value printed in the item just below a label, which is how most
 * assertions here read a row. A second Run on the same HostProcess restarts on the same data
 * folder to check what was kept.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace EDIFICE.Tests
{
    /// <summary>
    /// World time and the utility card, run from the program's start:
    /// privacy notice, model row, the watch's connect button, the popup's OK, then the home page.
    /// </summary>
    public class JobsCTests
    {
        private static readonly string[] Pair =
        {
            "scroll Web:", "tap Agree and continue", "wait 1", "tap GA110", "wait 1", "connect", "wait 2",
            "tap Register the watch", "wait 5",
        };

        // QXR500 shows its walkthrough once after pairing; its button opens the calendar accounts.
        private static readonly string[] PairR500 = Pair.Concat(new[] { "tap Skip", "wait 3", "back", "wait 2" }).ToArray();

        /// <summary>
        /// The prefix's commands followed by the given ones.
        /// </summary>
        private static string[] Then(string[] prefix, params string[] commands) => prefix.Concat(commands).ToArray();

        /// <summary>The text of the item after the last item that shows the label (a tab may show it first).</summary>
        private static string After(string screen, string label)
        {
            // Matches an item line "N. label" and the next item line "M. value", allowing CRLF and
            // leading spaces; for "3. World time\n  4. London\n" the group holds London.
            var found = Regex.Matches(screen, @"\d+\. " + Regex.Escape(label) + @"\r?\n\s*\d+\. (.*?)\r?\n");
            // The last match wins, so a tab earlier on the screen with the same label is passed
            // over; no match gives null, which fails an Assert.Equal against a text.
            return found.Count == 0 ? null : found[found.Count - 1].Groups[1].Value;
        }

        [Fact]
        public void WorldTimeCityPickedAndSentIsShownOnTheHomeCardAndAfterARestartAndNotPickedOrSearchedThroughAnAlert()
        {
            // "watchtime 30" makes the watch's time drift, which raises an alert over the city
            // list; the Tokyo tap and the syd search then reach the alert, Cancel closes it, and
            // London is searched for, picked and set.
            var app = new HostProcess().Run("QXMD1", Then(Pair,
                "tap World time", "wait 1", "tap cmn_cell_disclosure_indicator", "wait 3",
                "watchtime 30", "wait 1", "tap Tokyo", "type 9 syd", "tap Cancel", "wait 1",
                "type 9 lond", "tap London", "tap Set this city", "wait 6", "wait 4", "back", "wait 2"));
            var covered = app.Screens.Where(s => s.Contains("is covered; the tap reached AlertView")).ToList();
            // Exactly two commands, the Tokyo tap and the syd search, land on the alert.
            Assert.Equal(2, covered.Count);
            // On both screens the list is unchanged: UTC still first, the search entry empty and
            // Tokyo still a row.
            Assert.All(covered, s => Assert.Matches(@" 1\. UTC\r?\n[\s\S]*Entry: \(Search city\)[\s\S]*row: Tokyo", s));
            Assert.Contains(app.Screens, s => HostProcess.PageOf(s) == "WorldtimePage" && s.Contains("World time was set"));
            Assert.Equal("HomePageQXMD1", HostProcess.PageOf(app.Last));
            // On the home card London is the value below World time.
            Assert.Equal("London", After(app.Last, "World time"));

            // After a restart the world time page still shows London.
            app.Run("QXMD1", "wait 1", "tap World time", "wait 1");
            Assert.Equal("London", After(app.Last, "World time"));
        }

        [Fact]
        public void SwappingHomeAndWorldTimeIsSentToTheWatchAndKeptAfterARestartAndCancelKeepsThem()
        {
            // On a QXR500 Sydney is set as world time; then the exchange button swaps home and
            // world time, the first swap being cancelled and the second sent.
            var app = new HostProcess().Run("QXR500", Then(PairR500,
                "tap World time", "wait 1", "tap cmn_cell_disclosure_indicator", "wait 3",
                "type 9 syd", "tap Sydney", "tap Set this city", "wait 10", "back", "wait 2",
                "tap cmn_button_exchange_time", "wait 8", "tap Cancel", "wait 4",
                "tap cmn_button_exchange_time", "wait 8", "tap Send setting to watch", "wait 8"));
            Assert.Contains(app.Screens, s => s.Contains("Switch between main time and world time"));
            Assert.DoesNotContain(app.Screens, s => s.Contains("the app failed"));
            // After the sent swap Sydney is home time and UTC is world time.
            Assert.Equal("Sydney", After(app.Last, "Home time"));
            Assert.Equal("UTC", After(app.Last, "World time"));

            // After a restart the swap is kept.
            app.Run("QXR500", "wait 1", "tap World time", "wait 1");
            Assert.Equal("Sydney", After(app.Last, "Home time"));
        }

        [Fact]
        public void AlarmsSetOnTheWatchAreListedAndReadBackAndATooLongNameIsRefused()
        {
            // Opens list item 3, switches it on, names it Gym, then types a nineteen-character
            // name that must be refused, sets daily at 07:30 and sends; then item 8, on at 22:15;
            // finally the row at item 4 is opened, and it must show the Gym alarm.
            var app = new HostProcess().Run("QXMD1", Then(Pair,
                "tap Utility", "wait 1", "tap Alarm", "wait 3",
                "tap 3", "wait 2", "toggle 3", "type 5 Gym", "type 5 Nineteen characters", "tap Daily",
                "type 11 07", "type 13 30", "tap Send setting to watch", "wait 5", "back", "wait 3",
                "tap 8", "wait 2", "toggle 3", "type 11 22", "type 13 15", "tap Send setting to watch", "wait 5", "back", "wait 3",
                "tap 4", "wait 3"));
            // The last alarm list screen, printed before item 4 was tapped.
            string list = app.Screens.Last(s => HostProcess.PageOf(s) == "UtilityAlarmListPage");
            // Gym's item is followed, one line later, by an item reading 7:30.
            Assert.Matches(@"\. Gym\r?\n.*\r?\n\s*\d+\. 7:30\r?\n", list);
            Assert.Contains(". 22:15", list);

            Assert.Equal("UtilityAlarmSettingPage", HostProcess.PageOf(app.Last));
            Assert.Contains("Switch: on", app.Last);
            Assert.Contains("Entry: Gym", app.Last);
            Assert.Contains("Daily, 7:30", app.Last);
        }

        [Fact]
        public void AlarmSentOffThenSwitchedOnAndSentAgainIsOnOnTheWatch()
        {
            // On a QXR500 alarm 1 is first sent as it stands, then switched on and sent again;
            // reopening it must show it on.
            var app = new HostProcess().Run("QXR500", Then(PairR500,
                "tap Utility", "wait 2", "tap ATButton_Alarm1", "wait 3", "tap Send setting to watch", "wait 4",
                "toggle 3", "tap Send setting to watch", "wait 4", "back", "wait 2", "tap ATButton_Alarm1", "wait 3"));
            var card = app.Screens.Last(s => HostProcess.PageOf(s) == "HomePageQXR500");
            // The card shows Alarm 1 with the time 0:00.
            Assert.Matches(@"\. Alarm 1\r?\n.*\r?\n\s*\d+\. 0:00\r?\n", card);
            Assert.Equal("UtilityAlarmPage", HostProcess.PageOf(app.Last));
            Assert.Contains("Switch: on", app.Last);
        }

        [Fact]
        public void AlarmSentOnThenSwitchedOffCanBeSentOffOnThePage()
        {
            // Alarm 1 is switched on and sent, then switched off and sent; the home card must then
            // show Off.
            var app = new HostProcess().Run("QXR500", Then(PairR500,
                "tap Utility", "wait 2", "tap ATButton_Alarm1", "wait 3", "toggle 3", "tap Send setting to watch", "wait 4",
                "toggle 3", "tap Send setting to watch", "wait 4", "back", "wait 2"));
            Assert.Matches(@"\. Alarm 1\r?\n.*\r?\n\s*\d+\. Off\r?\n", app.Last);
        }

        [Fact]
        public void TimeSignalTurnedOnIsSentAndShownOnTheCardAndOnTheReopenedPage()
        {
            // The signal is switched on and sent; the card must read On and the reopened page show
            // the switch on.
            var app = new HostProcess().Run("QXR500", Then(PairR500,
                "tap Utility", "wait 2", "tap Signal", "wait 3", "toggle 3", "tap Send setting to watch", "wait 4",
                "back", "wait 2", "tap Signal", "wait 3"));
            var card = app.Screens.Last(s => HostProcess.PageOf(s) == "HomePageQXR500");
            Assert.Matches(@"\. Signal\r?\n.*\r?\n\s*\d+\. On\r?\n", card);
            Assert.Equal("UtilityTimeSignalPage", HostProcess.PageOf(app.Last));
            Assert.Contains("Switch: on", app.Last);
        }

        [Fact]
        public void TimerSetOnTheWatchIsShownOnTheCardAndReadBack()
        {
            // Items 3, 5 and 7 take hours, minutes and seconds, 1, 25 and 30, shown as 1:25'30.
            var app = new HostProcess().Run("QXR500", Then(PairR500,
                "tap Utility", "wait 2", "tap Timer", "wait 3", "type 3 1", "type 5 25", "type 7 30",
                "tap Send setting to watch", "wait 4", "back", "wait 2", "tap Timer", "wait 3"));
            var card = app.Screens.Last(s => HostProcess.PageOf(s) == "HomePageQXR500");
            Assert.Contains(". 1:25'30", card);
            Assert.Equal("UtilityTimerHMSPage", HostProcess.PageOf(app.Last));
            // The reopened timer page prints the time just below its background image item.
            Assert.Equal("1:25'30", After(app.Last, "Image: qx_md1_basic_bg"));
        }

        /// <summary>The phone's calendar: two accounts with events today, and one tomorrow.</summary>
        private static readonly string[] Calendar =
        {
            $"calendar work {System.DateTime.Today:yyyy-MM-dd} 09:00 Standup", $"calendar home {System.DateTime.Today:yyyy-MM-dd} 18:00 Dinner",
            $"calendar home {System.DateTime.Today.AddDays(1):yyyy-MM-dd} 10:00 Tomorrow",
        };

        // On the account page: all accounts off, then "work" off, so that only "home" is chosen, and sent.
        private static readonly string[] ChooseHome = { "toggle 4", "toggle work", "tap Collaborate", "wait 4" };

        [Fact]
        public void ScheduleTimerTurnedOnIsReadBackAndSyncNowPutsTodaysEventsOfTheChosenAccountOnTheWatch()
        {
            // The calendar commands come before pairing, so the phone's events exist from the
            // start; then the schedule timer is switched on, Five minutes and then One hour are
            // chosen and sent, only the home account is chosen, Sync now sends today's events, the
            // watch's schedule is opened, and the setting is reopened.
            var app = new HostProcess().Run("QXR500", Calendar.Concat(Then(PairR500,
                "tap Utility", "wait 2", "tap Schedule timer 2", "wait 3",
                "tap Schedule timer setting", "wait 3", "toggle 3", "tap Five minutes", "tap One hour", "tap Send setting to watch", "wait 5",
                "back", "wait 2", "tap Account selection", "wait 3")).Concat(ChooseHome).Concat(new[] {
                "back", "wait 2", "tap Sync now", "wait 5", "tap Schedule set up", "wait 3", "back", "wait 2",
                "tap Schedule timer setting", "wait 3" }).ToArray());
            // Off at first: the rows that need the schedule timer take no touches.
            Assert.Contains(app.Screens, s => HostProcess.PageOf(s) == "SettingsScheduleTimerPageQXR500" && After(s, "Schedule timer setting") == "Off");
            // The last menu screen, after the setting was switched on and sent.
            var menu = app.Screens.Last(s => HostProcess.PageOf(s) == "SettingsScheduleTimerPageQXR500");
            Assert.Equal("On", After(menu, "Schedule timer setting"));
            // The time of the last sync: a word, a day, a four-digit year and a time.
            Assert.Matches(@"LastUpdate: \w+\.\d+\.\d{4} \d+:\d\d", menu);
            var watch = app.Screens.Last(s => HostProcess.PageOf(s) == "SettingsCalendarInfoPageQXR500");
            // Only home's event of today reaches the watch: Dinner, at 18:00-19:00; Standup
            // belongs to work and Tomorrow to the next day.
            Assert.Equal("Dinner", After(watch, "18:00-19:00"));
            Assert.DoesNotContain("Standup", watch);
            Assert.DoesNotContain("Tomorrow", watch);

            // The reopened detail page reads back the switch and the last interval chosen, One
            // hour.
            Assert.Equal("SettingsScheduleTimerDetailPageQXR500", HostProcess.PageOf(app.Last));
            Assert.Equal("Switch: on", After(app.Last, "Schedule timer"));
            Assert.Equal("One hour", After(app.Last, "Synchronization interval of the calendar app"));
        }

        [Fact]
        public void CalendarAccountChosenInTheWatchSettingsIsKeptAfterARestart()
        {
            // Commands that open the account page from the settings gear.
            string[] open = { "tap cmn_barbutton_setting", "wait 3", "tap Connected watch", "wait 3", "tap Account selection", "wait 3" };
            // First run: calendar events, pairing, the account page, then home alone chosen and
            // sent.
            var app = new HostProcess().Run("QXR500", Calendar.Concat(PairR500).Concat(open).Concat(ChooseHome).ToArray());
            // Before the change both accounts show on.
            Assert.Contains(app.Screens, s => HostProcess.PageOf(s) == "SettingsAccountPageQXR500" && s.Contains("row: work | Switch: on") && s.Contains("row: home | Switch: on"));

            // After the restart only the account page is opened.
            app.Run("QXR500", new[] { "wait 1" }.Concat(open).ToArray());
            Assert.Equal("SettingsAccountPageQXR500", HostProcess.PageOf(app.Last));
            // All accounts reads off and only home stays on, as chosen in the first run.
            Assert.Equal("Switch: off", After(app.Last, "All accounts"));
            Assert.Contains("row: work | Switch: off", app.Last);
            Assert.Contains("row: home | Switch: on", app.Last);
            // Nothing is pending, so there is nothing to send.
            Assert.DoesNotContain("Collaborate", app.Last);
        }
    }
}
