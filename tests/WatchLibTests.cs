/*
 * Runs the watch library against a simulated watch on the test thread's main queue. The
 * constructor gives each test its own Realm file, reinitialises the library and subscribes to the
 * BLE manager's events, which Log records in order. ScanAndPair drives the scan, the connect press
 * and the connection until CONNECTED. Tests then pair, write and read settings, restart the
 * library to check the stored registry, reconnect and handle the watch's buttons, or use the demo
 * watch. Dispose cancels reconnection, disconnects and restores the default Realm configuration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AndroidHost;
using CASIO_Lib;
using CASIO_Lib.Droid;
using CASIO_Lib.Internal;
using CASIO_Lib.Native;
using Realms;
using Xunit;

namespace EDIFICE.Tests
{
    /// <summary>The watch library's connection side: registry, state machine over the simulated watch, demo watch.</summary>
    [Collection("MainQueue")]
    public class WatchLibTests : IDisposable
    {
        /// <summary>
        /// Incremented for each test instance and used as the address's last byte in hex, so each
        /// simulated watch has its own address.
        /// </summary>
        private static int sAddress;
        private readonly List<string> mEvents = new List<string>();
        private readonly BLEManager mBLE = BLEManager.Instance;
        private readonly SimulatedWatch.SimulatedWatch mWatch;

        public WatchLibTests()
        {
            MainQueue.BindToCurrentThread();
            Xamarin.Forms.Forms.Init(new Android.App.Activity(), null);
            // A new folder per test keeps registries apart; Realm.GetInstance without arguments,
            // used below, opens the default configuration set here.
            string folder = Path.Combine(Path.GetTempPath(), "watchlib-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            RealmConfiguration.DefaultConfiguration = new RealmConfiguration(Path.Combine(folder, "default.realm"));
            Library.Instance.Init();
            new AndroidBLEManager();
            mWatch = new SimulatedWatch.SimulatedWatch(WatchConstants.WatchModel.QXR500, "D0:3E:7D:00:01:" + (++sAddress).ToString("X2"));
            mBLE.OnWatchDiscovered += (s, e) => Log("discovered " + e.Watches.Count);
            mBLE.OnConnectionStateUpdated += (s, e) => Log(e.ConnectionState + " " + e.KindOfConnection + " " + e.Watch.Identifier);
            mBLE.OnWatchRegisteredUpdated += (s, e) => Log("registered " + mBLE.RegisteredWatches.Count);
        }

        public void Dispose()
        {
            mBLE.RequestCancelReconnectRegisteredWatches();
            mBLE.DisconnectWatch();
            RunUntil(() => mBLE.ConnectingWatch == null);
            mWatch.Dispose();
            RealmConfiguration.DefaultConfiguration = new RealmConfiguration();
            Library.Instance.Init();
        }

        private void Log(string aEvent)
        {
            // The prefix makes the exact-string asserts fail for any event raised off the main
            // thread.
            mEvents.Add((MainQueue.IsMainThread ? "" : "off main thread: ") + aEvent);
        }

        private static void RunUntil(Func<bool> aDone)
        {
            // Runs the queue in 20 ms steps for at most 100 steps, about two seconds, and returns
            // quietly on timeout, leaving the following asserts to report the failure.
            for (int i = 0; i < 100 && !aDone(); i++)
            {
                MainQueue.RunFor(TimeSpan.FromMilliseconds(20));
            }
        }

        private void ScanAndPair()
        {
            mBLE.RequestScanWatches();
            // The watch's connect press comes after the scan request; the first logged event is
            // the discovery, and only then is the watch connected by address.
            mWatch.PressConnect();
            RunUntil(() => mEvents.Count > 0);
            mBLE.ConnectWatch(mWatch.Address);
            RunUntil(() => mBLE.ConnectionState == ConnectionState.CONNECTED);
        }

        [Fact]
        public void ScanConnectDisconnectRaiseTheAppEventsInOrderOnTheMainThread()
        {
            ScanAndPair();
            mBLE.DisconnectWatch();
            RunUntil(() => mBLE.ConnectingWatch == null);

            string id = mWatch.Address;
            // On a first pairing, registration is reported between CONNECTING and CONNECTED.
            Assert.Equal(new[] { "discovered 1", "CONNECTING FIRSTPAIRING " + id, "registered 1", "CONNECTED FIRSTPAIRING " + id, "DISCONNECTED FIRSTPAIRING " + id }, mEvents);
        }

        [Fact]
        public void SettingWrittenToTheWatchIsReadBack()
        {
            ScanAndPair();
            var watch = mBLE.ConnectingWatch;
            var replies = new List<UpdatedResponseEventArgs>();
            watch.OnUpdatedResponse += (s, e) => replies.Add(e);
            watch.OnWriteResponse += (s, e) => Log("written " + e.Target + " " + e.Result);
            // Writes first and waits for its response, then reads the same target and decodes the
            // reply bytes with the same setting type.
            watch.WriteCharacteristic(new WatchSettingForBasicData { IsSet24H = true, DateOrder = DateOrder.DMY });
            RunUntil(() => mEvents.Any(e => e.StartsWith("written")));
            watch.ReadCharacteristic(WatchConstants.GattTarget.GATT_TIME_12_24);
            RunUntil(() => replies.Count > 0);

            Assert.Contains("written GATT_TIME_12_24 Success", mEvents);
            Assert.Equal(WatchConstants.GattResult.Success, replies[0].Result);
            Assert.True(new WatchSettingForBasicData(replies[0].Value).IsSet24H);
            Assert.Equal(DateOrder.DMY, new WatchSettingForBasicData(replies[0].Value).DateOrder);
        }

        [Fact]
        public void RegistryOutlivesARestartAndDeleteUnpairs()
        {
            ScanAndPair();
            mBLE.DisconnectWatch();
            RunUntil(() => mBLE.ConnectingWatch == null);

            // Calling Init again reloads as after a restart: the watch record must still be in
            // Realm, and the registry must know its model and the last connected watch.
            Library.Instance.Init();
            using (var realm = Realm.GetInstance())
            {
                Assert.Single(realm.All<WatchRealmObject>(), r => r.Identifier == mWatch.Address);
            }
            var registered = mBLE.GetRegisteredWatch(mWatch.Address);
            Assert.Equal(WatchConstants.WatchModel.QXR500, registered.WatchModel);
            Assert.Equal(mWatch.Address, mBLE.LastConnectedWatch.Identifier);

            // After Delete, another Init finds no registered watches.
            registered.Delete();
            Library.Instance.Init();
            Assert.Empty(mBLE.RegisteredWatches);
        }

        [Fact]
        public void PairedWatchIsReconnectedAndItsButtonsReachTheApp()
        {
            ScanAndPair();
            mBLE.DisconnectWatch();
            RunUntil(() => mBLE.ConnectingWatch == null);
            var finds = new List<bool>();
            var times = new List<string>();
            var logs = new List<WatchDataForSplit>();
            FindMeManager.Instance.OnFindMeStateUpdated += (s, e) => finds.Add(e.Start);
            mBLE.OnWatchTimeStateUpdated += (s, e) => times.Add("different " + e.Different);
            mBLE.OnCurrentTimeStateUpdated += (s, e) => times.Add("adjust " + e.Start + " " + e.Result);
            WatchDataManager.Instance.OnWatchDataTransmitCompleted += (s, e) => logs.Add(new WatchDataForSplitSingleRecord(e.Value));

            mBLE.RequestReconnectRegisteredWatches();
            mWatch.PressFindPhone();
            RunUntil(() => finds.Count > 0);
            Assert.Equal(ConnectionState.CONNECTED, mBLE.ConnectionState);
            // The reconnection is a part-time polling link, not the FIRSTPAIRING kind seen on the
            // first pairing.
            Assert.Equal(KindOfConnection.PARTTIME_POLLING, mBLE.KindOfConnection);

            // Setting the watch 5 minutes off reports a difference. The forced adjust then logs
            // its start and its result, then a cleared difference, so the wait ends at four
            // entries.
            mWatch.ChangeTime(TimeSpan.FromMinutes(5));
            RunUntil(() => times.Count > 0);
            mBLE.ForcedTimeAdjust(mWatch.Address);
            RunUntil(() => times.Count > 3);
            mWatch.PressSendStopwatchLog(60000, 61000);
            RunUntil(() => logs.Count > 0);

            Assert.Equal(new[] { true }, finds);
            Assert.Equal(new[] { "different True", "adjust True Success", "adjust False Success", "different False" }, times);
            // Split times add up the laps: 60000, then 60000 plus 61000 = 121000.
            Assert.Equal(new long[] { 60000, 121000 }, logs[0].RecordList.Single().SplitList.Select(s => s.SplitTimeInMills));
        }

        [Fact]
        public void DemoModeVirtualWatchAnswersReadsUntilReset()
        {
            Library.Instance.SetRunningMode(RunningMode.DEMO_MODE, WatchConstants.WatchModel.QXMD1);
            var watch = mBLE.ConnectingWatch;
            var replies = new List<UpdatedResponseEventArgs>();
            watch.OnUpdatedResponse += (s, e) => replies.Add(e);
            watch.ReadCharacteristic(WatchConstants.GattTarget.GATT_TIME_12_24);
            watch.ReadCharacteristic(WatchConstants.GattTarget.STWSETTING);
            // RunPending delivers the queued replies before the reset; the watch captured earlier
            // keeps its demo identity, while the manager has no connecting watch afterwards.
            MainQueue.RunPending();
            Library.Instance.ResetRunningMode();

            Assert.Equal("virtual_watch_identifier", watch.Identifier);
            Assert.Equal(WatchConstants.WatchModel.QXMD1, watch.WatchModel);
            Assert.Equal(ConnectionState.CONNECTED, watch.ConnectionState);
            Assert.Equal(new[] { WatchConstants.GattTarget.GATT_TIME_12_24, WatchConstants.GattTarget.STWSETTING }, replies.Where(r => r.Result == WatchConstants.GattResult.Success).Select(r => r.Target));
            Assert.Null(mBLE.ConnectingWatch);
        }
    }
}
