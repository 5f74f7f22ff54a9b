/*
 * Runs the host program through pairing to the connected watch's settings and checks each setting
 * page and guide. Setting drives the common round trip: open a row, apply the change, wait, leave
 * with back and open the row again, so the last screen is the page as read back from the watch.
 * AssertShown then checks that page's name and texts. Tests needing other steps take slices of
 * ToWatchSettings or set Environment, whose TZ is the phone's time zone at start.
 */
using System.Linq;
using Xunit;

namespace EDIFICE.Tests
{
    /// <summary>
    /// Help and the connected watch's settings: each setting is changed, sent, the
    /// page left and opened again, and the page shows what it read back from the watch.
    /// </summary>
    public class JobsDTests
    {
        /// <summary>First run: privacy notice, model row, the watch's connect button, popup OK, home, settings gear, "Connected watch".</summary>
        private static readonly string[] ToWatchSettings =
        {
            "scroll Web:", "tap Agree and continue", "wait 1", "tap GA110", "wait 1", "connect", "wait 2",
            "tap Register the watch", "wait 8", "tap Image: cmn_barbutton_setting", "wait 2", "tap Connected watch", "wait 2",
        };

        /// <summary>
        /// Each call starts a new HostProcess, so a new data folder and a first run; after the
        /// change it waits 4, goes back, reopens the row and waits 3.
        /// </summary>
        private static HostProcess Setting(string model, string row, params string[] change)
        {
            return new HostProcess().Run(model, ToWatchSettings
                .Concat(new[] { "tap " + row, "wait 2" }).Concat(change)
                .Concat(new[] { "wait 4", "back", "wait 2", "tap " + row, "wait 3" }).ToArray());
        }

        /// <summary>
        /// Checks the last screen's page name and that each text appears on it.
        /// </summary>
        private static void AssertShown(HostProcess app, string page, params string[] texts)
        {
            Assert.Equal(page, HostProcess.PageOf(app.Last));
            foreach (string text in texts)
            {
                Assert.Contains(text, app.Last);
            }
        }

        [Fact]
        public void WalkthroughShowsOnceWhenTheWatchIsFirstConnectedAndAgainFromTheTutorialRow()
        {
            // Take(8) stops after "tap Register the watch"; the walkthrough is then skipped and
            // closed, and Skip(9) drops Pair's "wait 8" to go on with the gear and Connected
            // watch, where the Tutorial row reopens the walkthrough.
            var app = new HostProcess().Run("QXR500", ToWatchSettings.Take(8).Concat(new[] { "wait 8", "tap Skip", "wait 3", "back", "wait 2" })
                .Concat(ToWatchSettings.Skip(9)).Concat(new[] { "tap Tutorial", "wait 2" }).ToArray());
            Assert.Contains(app.Screens, s => HostProcess.PageOf(s) == "WalkthroughPageQXR500" && s.Contains("Skip"));
            Assert.Contains(app.Screens, s => HostProcess.PageOf(s) == "HomePageQXR500");
            // Reopened from the tutorial row, the walkthrough has a back button.
            AssertShown(app, "WalkthroughPageQXR500", "Expand your watch", "Image: cmn_barbutton_back");
        }

        [Fact]
        public void Qxr550WalkthroughDrawsItsArtworkOverTheBlackBackdrop()
        {
            // Runs only to the QXR550 walkthrough shown after registration.
            var app = new HostProcess().Run("QXR550", ToWatchSettings.Take(8).Concat(new[] { "wait 8" }).ToArray());
            string walkthrough = app.Screens.Last(s => HostProcess.PageOf(s) == "WalkthroughPageQXR550");
            // The black backdrop is printed before the QXR550 artwork, in the order they are
            // drawn.
            Assert.True(walkthrough.IndexOf("qx_r500_walkthrough_bg_01_black") < walkthrough.IndexOf("qx_r550_walkthrough_bg_01\n"));
        }

        [Fact]
        public void WalkthroughsLastButtonAsksForTheCalendarAndOpensTheAccountsWhenAllowed()
        {
            // ATView_Page1 and then Start are tapped on the walkthrough; the calendar permission
            // request is printed, and once it is allowed the account page opens.
            var app = new HostProcess().Run("QXR500", ToWatchSettings.Take(8).Concat(new[] { "wait 8", "tap ATView_Page1", "tap Start", "wait 3" }).ToArray());
            Assert.Contains(app.Screens, s => s.Contains("(the app asks for android.permission.READ_CALENDAR, android.permission.WRITE_CALENDAR)"));
            Assert.Equal("SettingsAccountPageQXR500", HostProcess.PageOf(app.Last));
        }

        [Fact]
        public void ViewGuideOpensTheWatchsOperationGuideAndItsSubGuide()
        {
            // Take(5) ends on the watch search after the model row, where View guide is offered.
            var app = new HostProcess().Run("QXMD1", ToWatchSettings.Take(5).Concat(new[] { "tap View guide", "wait 2", "tap Time adjustment", "wait 2" }).ToArray());
            Assert.Contains(app.Screens, s => HostProcess.PageOf(s) == "GuideCategoryPageQXMD1" && s.Contains("Phone finder"));
            AssertShown(app, "GuideTimeReceptionPageQXMD1", "Time is obtained from the smartphone");
        }

        [Theory]
        [InlineData("QXR500")]
        [InlineData("QXR510")]
        public void GuideCardsScheduleTimerSubGuideOpensOnTheEndTimeAndSwitchesToTheNextStart(string model)
        {
            // After pairing and closing the walkthrough, the guide card leads to the schedule
            // timer guide, first showing ATControl_Detail11; tapping it must bring
            // ATControl_Detail21 and the LCD text.
            var app = new HostProcess().Run(model, ToWatchSettings.Take(8).Concat(new[]
                { "wait 8", "tap Skip", "wait 3", "back", "wait 2", "tap Guide", "wait 2", "tap View guide", "wait 2", "tap Schedule timer", "wait 2", "tap ATControl_Detail11", "wait 1" }).ToArray());
            Assert.Contains(app.Screens, s => HostProcess.PageOf(s) == "GuideScheduleTimerPage" + model && s.Contains("Button: ATControl_Detail11"));
            AssertShown(app, "GuideScheduleTimerPage" + model, "is displayed on the LCD", "Button: ATControl_Detail21");
        }

        [Fact]
        public void SettingsGearOpensTheConnectedWatchsSettingsWithTheRowsOfItsModel()
        {
            // The full ToWatchSettings on a QXMD5 ends on its connected watch settings.
            var app = new HostProcess().Run("QXMD5", ToWatchSettings);
            AssertShown(app, "SettingsConnectedWatchPageQXMD5", "Set the operation sound", "Phone finder settings");
            // The QXMD5 page lists no Light settings row.
            Assert.DoesNotContain("Light settings", app.Last);
        }

        [Fact]
        public void DisplaySettingsSentToTheWatchAreReadBack()
        {
            // Each setting row is tapped and then its bracketed choice: 24h, day month year and
            // French, then all are sent.
            var app = Setting("QXMD1", "Watch display settings",
                "tap Display 12h", "tap [Display 24h]", "tap Year month day", "tap [Day month year]", "tap English", "tap [French]",
                "tap Send setting to watch");
            AssertShown(app, "SettingsDisplayWatchPageQXMD1", "Display 24h", "Day month year", "French");
        }

        [Fact]
        public void AutoLightAndDurationSentToTheWatchAreReadBack()
        {
            // The auto light switch goes from off to on and S 3 is chosen.
            var app = Setting("QXMD1", "Light settings", "toggle Switch: off", "tap S 3", "tap Send setting to watch");
            // The check image is the item just above S 3, marking it as chosen.
            AssertShown(app, "SettingsLightPage", "Switch: on", "Image: cmn_cell_check\n  8. S 3");
        }

        [Fact]
        public void OperationSoundSentToTheWatchIsReadBack()
        {
            var app = Setting("QXMD1", "Set the operation sound", "toggle Switch: off", "tap Send setting to watch");
            AssertShown(app, "SettingsOperationSoundPage", "Switch: on");
        }

        [Fact]
        public void SyncNowAdjustsTheDriftedWatchAndTheWeeklyCheckSwitchIsKept()
        {
            // The watch's drift first raises its own alert, which covers the page.
            var app = Setting("QXMD1", "Time adjustment", "watchtime 30", "tap Cancel", "tap Sync now", "wait 1", "tap [OK]", "wait 4");
            Assert.Contains(app.Screens, s => s.Contains("The watch time has been adjusted"));

            // A second, separate first run: the weekly check switch goes from on to off and must
            // read off when reopened.
            app = Setting("QXMD1", "Operating check of auto time adjustment function", "toggle Switch: on");
            AssertShown(app, "SettingsAutoTimeAdjustmentTimePage", "Switch: off");
        }

        [Fact]
        public void SyncNowAfterThePhonesZoneChangedSetsTheWatchsHomeCityToThePhones()
        {
            var app = new HostProcess();
            // Set before Run so the phone starts in UTC; the timezone command then moves it to
            // Europe/Paris during the run, and after the 31-second wait an OK is tapped before
            // Sync now.
            app.Environment["TZ"] = "Etc/UTC";
            app.Run("QXMD1", ToWatchSettings.Concat(new[] { "timezone Europe/Paris", "wait 31", "tap OK", "tap Time adjustment", "wait 2",
                "tap Sync now", "wait 1", "tap [OK]", "wait 4", "tap OK", "back", "wait 2", "tap Summer time setting for home time", "wait 3" }).ToArray());
            // The home time page then shows Paris as the home city.
            AssertShown(app, "SettingsHomeTimePage", "Paris");
        }

        [Fact]
        public void ConnectionTimeSentToTheWatchIsReadBack()
        {
            var app = Setting("QXMD1", "Set the time for connecting", "tap Ten min", "tap Send setting to watch");
            AssertShown(app, "SettingsConnectTimePage", "Image: cmn_cell_check\n  6. Ten min");
        }

        [Fact]
        public void PowerSavingSentToTheWatchIsReadBack()
        {
            var app = Setting("QXMD1", "Power saving settings", "toggle Switch: off", "tap Send setting to watch");
            AssertShown(app, "SettingsPowerSavesPage", "Switch: on");
        }

        [Fact]
        public void HomeCitySummerTimeSentToTheWatchIsReadBack()
        {
            var app = new HostProcess();
            // The phone starts in Europe/Paris; Auto is picked for summer time, sent, and the page
            // reopened.
            app.Environment["TZ"] = "Europe/Paris";
            app.Run("QXMD1", ToWatchSettings.Concat(new[] { "tap Summer time setting for home time", "wait 2", "tap Auto",
                "tap Send setting to watch", "wait 4", "back", "wait 2", "tap Summer time setting for home time", "wait 3" }).ToArray());
            // Read back: Paris, summer time On and the offset UTC+2.
            AssertShown(app, "SettingsHomeTimePage", "Paris", ". On\n", "UTC+2");
        }

        [Fact]
        public void HandHomePositionsAreSentAndThePageCloses()
        {
            // Opens hand adjustment, taps cmn_zure_btn1 and then ATButton_Fore, and sends; the
            // page then closes by itself.
            var app = new HostProcess().Run("QXMD1", ToWatchSettings.Concat(new[] { "tap Adjusting the home positions", "wait 2",
                "tap Image: cmn_zure_btn1", "wait 1", "tap Button: ATButton_Fore", "tap Send setting to watch", "wait 3" }).ToArray());
            // Some screen of the adjustment page shows Hands 1 2.
            Assert.Contains(app.Screens, s => HostProcess.PageOf(s) == "AdjustHandsetPageQXMD1" && s.Contains("Hands 1 2"));
            // After the send the app is back on the connected watch's settings, with no failure
            // shown.
            AssertShown(app, "SettingsConnectedWatchPageQXMD1");
            Assert.DoesNotContain(app.Screens, s => s.Contains("Data transfer failed"));
        }

        [Fact]
        public void DistanceUnitIsKeptForTheWatch()
        {
            // mi is only tapped, with no send, and must still be checked when the page is
            // reopened.
            var app = Setting("QXMD1", "Unit setting", "tap mi");
            AssertShown(app, "SettingsDistanceUnitPage", "Image: cmn_cell_check\n  6. mi");
        }

        [Fact]
        public void PhoneFinderSoundPickedIsShownAgainAndAfterARestartPlaysWhileTheWatchRings()
        {
            // Sound list picks a sound, which the reopened page shows by its media URI.
            var app = Setting("QXMD1", "Phone finder settings", "tap Sound list", "wait 2");
            AssertShown(app, "SettingsPhoneFinderPage", "content://media/external/audio/media/1");

            // After a restart, two find commands; the Ringtone lines printed among the screens
            // must show the picked sound played and then stopped.
            app.Run("QXMD1", "find", "wait 2", "find", "wait 1");
            Assert.Matches(@"(?s)D/Ringtone: play content://media/external/audio/media/1\n.*D/Ringtone: stop", string.Concat(app.Screens));
        }
    }
}
