/*
 * Runs the host program from its start for each onboarding and connection job and checks the
 * screens it prints. Most tests build on Pair, a first run through the privacy notice, the watch
 * search and registration, and Then appends a test's own commands to it. A second Run on the same
 * HostProcess reuses its data folder, so it checks what the app kept across a restart. Indexes
 * into Screens count commands: Screens[0] is the screen after the start and Screens[n] the one
 * after the n-th command.
 */
using System.Linq;
using Xunit;

namespace EDIFICE.Tests
{
    /// <summary>
    /// Onboarding and connection jobs, each run from the program's start:
    /// pairing, the home page per model, the other app, reconnecting, switching watches, Bluetooth.
    /// </summary>
    public class JobsATests
    {
        /// <summary>First run: the privacy notice, then a model row, the watch's connect button and the found watch's OK.</summary>
        private static readonly string[] Pair =
        {
            "scroll Web:", "tap Agree and continue", "wait 1", "tap GA110", "wait 1", "connect", "wait 2", "tap Register the watch", "wait 3",
        };

        /// <summary>
        /// Pair's commands followed by the given ones, as one command list for a single run.
        /// </summary>
        private static string[] Then(params string[] commands) => Pair.Concat(commands).ToArray();

        /// <summary>
        /// The values after the model in each row fill closeWalkthrough, the commands that clear
        /// what covers the new home page; "wait 1" is appended so that the last screen is the
        /// settled home page.
        /// </summary>
        [Theory]
        [InlineData("QXMD1", "wait 1")]
        [InlineData("QXMD5", "wait 1")]
        [InlineData("QXN900", "wait 1")]
        [InlineData("QXR500", "tap Skip", "wait 1", "back")]
        [InlineData("QXR510", "tap Skip", "wait 1", "back")]
        [InlineData("QXR550", "tap Start")]
        public void PairingAWatchOfEachModelEndsOnItsHomePageWithItsCards(string model, params string[] closeWalkthrough)
        {
            // QXR500, QXR510 and QXR550 show their walkthrough over the new home page first;
            // on QXR500/QXR510 it opens the calendar accounts once calendar access is allowed.
            var app = new HostProcess().Run(model, Then(closeWalkthrough.Append("wait 1").ToArray()));

            // For every model the found-watch popup and the connecting page carry the QXMD1 page
            // names; only the popup's text names the simulated model.
            Assert.Contains(app.Screens, s => HostProcess.PageOf(s) == "BtOnGuidancePageQXMD1" && s.Contains("A new watch was found") && s.Contains(model));
            Assert.Contains(app.Screens, s => HostProcess.PageOf(s) == "ConnectingPageQXMD1");
            Assert.Equal("HomePage" + model, HostProcess.PageOf(app.Last));
            // Each model's home page must list all four cards; the guide card is matched with its
            // trailing newline, so a longer item ending in other text does not count.
            foreach (string card in new[] { ". Guide\n", "Stopwatch", "World time", "Utility" })
            {
                Assert.Contains(card, app.Last);
            }
            if (model != "QXR500" && model != "QXR510")
            {
                // QXR500/QXR510 have no battery indicator (HomePageQXR500/510: EnableBatteryIndicator = false).
                Assert.Contains("cmn_icon_battery", app.Last);
            }
        }

        [Fact]
        public void HomePageShowsTheBatteryLevelTheWatchHadWhenItLinkedUp()
        {
            // The watch is paired at full battery, "battery Low" lowers its level, and the two
            // connect presses and their waits lead to a new link-up, after which the home page
            // must show the level read then.
            var app = new HostProcess().Run("QXMD1", Then("battery Low", "connect", "wait 2", "connect", "wait 4"));

            // Screens[9] follows Pair's ninth and last command, so it is the home page just after
            // pairing, before the level changes.
            Assert.Contains("cmn_icon_battery_6", app.Screens[9]);  // Full, the watch's first level
            Assert.Contains("cmn_icon_battery_2", app.Last);        // Low
        }

        [Fact]
        public void OtherModelsRowOpensTheWatchPlusStorePage()
        {
            // Agrees to the notice and taps the other models row; the app stays on model
            // selection, and the opening of the store page is printed as a line.
            var app = new HostProcess().Run("QXMD1", "scroll Web:", "tap Agree and continue", "wait 1", "tap EDIFICE models");

            Assert.Contains("(Android opens market://details?id=com.dordario.watchplus)", app.Last);
            Assert.Equal("ModelSelectPage", HostProcess.PageOf(app.Last));
        }

        [Fact]
        public void RestartShowsTheRegisteredWatchAndItsConnectButtonReconnectsThenDisconnects()
        {
            var app = new HostProcess().Run("QXMD1", Pair);
            // Second run on the same data folder: connect(1), wait 2(2), connect(3), wait 4(4),
            // switcher button(5), so Screens[1] to Screens[4] are the screens after those commands
            // in turn.
            app.Run("QXMD1", "connect", "wait 2", "connect", "wait 4", "tap cmn_barbutton_exchange");

            // Screens[0] is the start screen: with a watch registered the app opens on its home
            // page, not on the privacy notice.
            Assert.Equal("HomePageQXMD1", HostProcess.PageOf(app.Screens[0]));
            Assert.Contains("cmn_barbutton_exchange", app.Screens[0]);
            Assert.Equal("ConnectingPageQXMD1", HostProcess.PageOf(app.Screens[1]));
            Assert.Equal("HomePageQXMD1", HostProcess.PageOf(app.Screens[2]));
            Assert.Contains("cmn_icon_battery", app.Screens[2]);
            // The disconnect cover clears by itself and the home page takes touches again.
            Assert.Equal("HomePageQXMD1", HostProcess.PageOf(app.Screens[4]));
            Assert.DoesNotContain("Please wait", app.Screens[4]);
            // The switcher opened by the last tap offers to connect a new watch.
            Assert.Contains("Connect to new watch", app.Last);
        }

        [Fact]
        public void SecondWatchIsAddedFromTheSwitcherAndSwitchingBackIsKeptAfterRestart()
        {
            var app = new HostProcess().Run("QXMD1", Pair);
            // The QXMD1 is already registered: "new watch" with only it in range offers nothing.
            app.Run("QXMD1", "tap cmn_barbutton_exchange", "wait 1", "tap Connect to new watch", "wait 1", "tap GA110", "wait 1", "connect", "wait 2");
            Assert.Equal("BtOnGuidancePageQXMD1", HostProcess.PageOf(app.Last));
            Assert.DoesNotContain("A new watch was found", app.Last);

            // Third run simulates a QXN900 on the same data folder: it is found from the switcher,
            // registered and linked with connect, and the switcher reopened at the end must list
            // both registered watches.
            app.Run("QXN900", "tap cmn_barbutton_exchange", "wait 1", "tap Connect to new watch", "wait 1", "tap ECB10", "wait 1", "connect", "wait 2",
                "tap Register the watch", "wait 3", "connect", "wait 4", "tap cmn_barbutton_exchange", "wait 1");
            Assert.Contains(app.Screens, s => HostProcess.PageOf(s) == "HomePageQXN900" && s.Contains("cmn_icon_battery"));
            Assert.Contains(". QXMD1\n", app.Last);
            Assert.Contains(". QXN900\n", app.Last);

            // Fourth run: the app opens on the last used QXN900 home, and picking QXMD1 in the
            // switcher moves to QXMD1's home.
            app.Run("QXN900", "tap cmn_barbutton_exchange", "wait 1", "tap QXMD1", "wait 2");
            Assert.Equal("HomePageQXN900", HostProcess.PageOf(app.Screens[0]));
            Assert.Equal("HomePageQXMD1", HostProcess.PageOf(app.Last));

            // A bare restart opens on QXMD1's home, so the switch back was stored.
            app.Run("QXN900");
            Assert.Equal("HomePageQXMD1", HostProcess.PageOf(app.Last));
        }

        [Fact]
        public void PublishedNewerDataIsOfferedAtLinkUpWrittenWithProgressNotOfferedAgainAndALinkLostInTheTransferReturnsHome()
        {
            // The first run pairs, then publishes version 2 of TimeZoneRom on the server.
            var app = new HostProcess().Run("QXMD1", Then("publish TimeZoneRom 2"));
            // After the restart the server still holds it; the watch's button links it up.
            app.Run("QXMD1", "connect", "wait 2", "tap Yes", "wait 5", "tap Yes", "connect", "wait 1", "connect", "wait 3");

            // This run's commands are connect(1), wait 2(2), Yes(3), wait 5(4), Yes(5), then
            // connect, wait, connect, wait; so Screens[2] holds the offer, Screens[3] the transfer
            // and Screens[4] its end.
            Assert.Contains("Do you want to update", app.Screens[2]);
            Assert.Contains("Data transfer in progress", app.Screens[3]);
            Assert.Contains("The time zone data was updated", app.Screens[4]);
            // Skip(6) keeps the screens from the sixth command, the next connect, onward: linking
            // up again after the update must not offer it again.
            Assert.DoesNotContain(app.Screens.Skip(6), s => s.Contains("Do you want to update"));
            Assert.Equal("HomePageQXMD1", HostProcess.PageOf(app.Last));

            // After a restart the watch holds version 0 again; Bluetooth off in the transfer ends the link.
            app.Run("QXMD1", "connect", "wait 2", "tap Yes", "bluetooth off", "wait 2");
            // Screens[3] follows the Yes that starts the transfer, before Bluetooth is turned off.
            Assert.Contains("Data transfer in progress", app.Screens[3]);
            Assert.Equal("HomePageQXMD1", HostProcess.PageOf(app.Last));
            Assert.Contains("Activate Bluetooth for the device", app.Last);
        }

        [Fact]
        public void BluetoothOffShowsTheActivatePopupAndOnHidesItThenTheWatchReconnects()
        {
            var app = new HostProcess().Run("QXMD1", Then("bluetooth off", "wait 1", "bluetooth on", "wait 1", "connect", "wait 2"));
            // Index of the first screen showing the Bluetooth popup, or -1 if none does; greater
            // than 0 also rules out the start screen.
            int off = app.Screens.FindIndex(s => s.Contains("Activate Bluetooth for the device"));

            Assert.True(off > 0, "no Bluetooth-off popup");
            Assert.Equal("HomePageQXMD1", HostProcess.PageOf(app.Screens[off]));
            Assert.Contains("cmn_barbutton_exchange", app.Screens[off]);
            // Two screens on, which is after "bluetooth on" when the popup first shows after
            // "bluetooth off", the popup must be gone.
            Assert.DoesNotContain("Activate Bluetooth", app.Screens[off + 2]);
            Assert.Equal("HomePageQXMD1", HostProcess.PageOf(app.Last));
            Assert.Contains("cmn_icon_battery", app.Last);
        }

        [Fact]
        public void LocationOffShowsTheActivatePopupAndOnHidesIt()
        {
            // The location popup must appear over the home page on some screen and be gone from
            // the last one.
            var app = new HostProcess().Run("QXMD1", Then("location off", "wait 1", "location on", "wait 1"));

            Assert.Contains(app.Screens, s => HostProcess.PageOf(s) == "HomePageQXMD1" && s.Contains("Activate location for the device"));
            Assert.DoesNotContain("Activate location", app.Last);
        }

        [Fact]
        public void LocationPermissionRefusedAtTheFirstStartShowsItsOverlayOnTheWatchSearch()
        {
            // "permissions deny" comes before any other command, so the location request made at
            // the watch search is refused.
            var app = new HostProcess().Run("QXMD1", "permissions deny", "scroll Web:", "tap Agree and continue", "wait 1", "tap GA110", "wait 1");

            // The refusal is printed as a line on some screen.
            Assert.Contains(app.Screens, s => s.Contains("(the user denies)"));
            Assert.Equal("BtOnGuidancePageQXMD1", HostProcess.PageOf(app.Last));
            Assert.Contains("This app uses location information", app.Last);
        }
    }
}
