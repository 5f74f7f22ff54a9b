/*
 * Drives one real watch link at a time through its steps and keeps the paired-watch registry in
 * step with it. A scan fills mDiscovered, and Connect marks a found watch CONNECTING and asks the
 * platform to connect. LinkUp then reads the battery and cities, and for polling links ReadDone
 * goes on to read the watch's air-data versions. CheckAirData either completes the link through
 * Connected or asks the app; a yes leads to a download, part-by-part writes and EndAirDataUpdate,
 * which completes the link. Notifications that arrive before Connected are held and replayed
 * there, and UpdateScan recomputes after each change whether the platform should be scanning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CASIO_Lib.Internal;
using CASIO_Lib.Native;
using Realms;

namespace CASIO_Lib
{
    /// <summary>
    /// The connection to the watches: scan, connect and disconnect, the state machine of the link
    /// (DISCONNECTED, CONNECTING, CONNECTED) and why it was made, the registry of paired watches
    /// (kept in the app's Realm), the watch's time state, and the air-data update offered as a
    /// registered watch links up. The platform side (NativeBLEManager) reports on the main thread,
    /// and every event is raised there.
    /// </summary>
    public class BLEManager
    {
        /// <summary>
        /// Identifier of the demo watch; while demo mode is on, FindWatch answers only to it.
        /// </summary>
        internal const string VIRTUAL_WATCH_IDENTIFIER = "virtual_watch_identifier";

        private const string TAG = "BLEManager";

        /// <summary>
        /// Writes of the phone's time go to this target, and its reads and notifications feed
        /// TimeStateRead.
        /// </summary>
        private const WatchConstants.GattTarget CHECK_TIME = WatchConstants.GattTarget.GATT_CLIENT_EVENT_CONFIG;

        /// <summary>
        /// Bytes per air-data write: 450 bytes of data go out as parts of 200, 200 and 50.
        /// </summary>
        private const int AIR_DATA_PART = 200;

        /// <summary>The watch stores each part of air data before it takes the next.</summary>
        private const int AIR_DATA_PART_INTERVAL = 40;

        private static BLEManager sInstance;

        /// <summary>
        /// Watches seen since the last RequestScanWatches, one per identifier; Connect takes a
        /// watch out of it.
        /// </summary>
        private readonly List<ConnectingWatch> mDiscovered = new List<ConnectingWatch>();
        /// <summary>
        /// The last time comparison per identifier. It outlives the link, and a watch never
        /// compared answers false to the IsDifferent queries.
        /// </summary>
        private readonly Dictionary<string, OnWatchTimeStateUpdatedEventArgs> mTimeStates = new Dictionary<string, OnWatchTimeStateUpdatedEventArgs>();
        private NativeBLEManager mNative;
        /// <summary>
        /// The single real link, set by Connect and cleared by LinkDown; while it is set, no other
        /// watch is connected.
        /// </summary>
        private ConnectingWatch mWatch;
        /// <summary>
        /// While set, it shadows mWatch, so FindWatch drops events for the real watch's identifier.
        /// </summary>
        private ConnectingWatch mDemoWatch;
        /// <summary>
        /// Loaded from the Realm on first use, and again after ReloadRegisteredWatches clears it.
        /// </summary>
        private List<RegisteredWatch> mRegisteredWatches;
        private BLEManagerState mBLEManagerState = BLEManagerState.POWERED_OFF;
        /// <summary>
        /// Kind of the last link started; KindOfConnection reports it once no watch is connecting
        /// or connected.
        /// </summary>
        private KindOfConnection mKindOfConnection = KindOfConnection.STANDBY;
        private bool mScanRequested;
        private bool mReconnect;
        /// <summary>
        /// Mirrors whether the platform scan runs, so StartScan and StopScan calls stay paired.
        /// </summary>
        private bool mScanning;
        /// <summary>
        /// A reconnection of this identifier counts as setting mode rather than part-time polling.
        /// </summary>
        private string mSettingModeIdentifier;
        /// <summary>
        /// The one pending update. Async continuations compare their own object with it and stop
        /// once it has been ended or replaced.
        /// </summary>
        private AirDataUpdate mAirDataUpdate;
        /// <summary>
        /// Replays of notifications that arrived while the link was coming up; each Connect clears
        /// them.
        /// </summary>
        private readonly List<Action> mHeldNotifications = new List<Action>();

        public event EventHandler<ConnectionStateUpdateEventArgs> OnConnectionStateUpdated;

        public event EventHandler<BLEManagerStateUpdateEventArgs> OnBLEManagerStateUpdated;

        public event EventHandler<WatchDiscoveredEventArgs> OnWatchDiscovered;

        public event EventHandler<WatchRegisteredUpdateEventArgs> OnWatchRegisteredUpdated;

        public event EventHandler<OnWatchTimeStateUpdatedEventArgs> OnWatchTimeStateUpdated;

        public event EventHandler<OnCurrentTimeStateUpdatedEventArgs> OnCurrentTimeStateUpdated;

        public event EventHandler<OnAirDataUpdateAskedEventArgs> OnAirDataUpdateAsked;

        public event EventHandler<OnAirDataWriteProgressUpdatedEventArgs> OnAirDataWriteProgressUpdated;

        public event EventHandler<OnAirDataUpdateCompletedEventArgs> OnAirDataUpdateCompleted;

        public event EventHandler<OnAirDataCannotUpdatedEventArgs> OnAirDataCannotUpdated;

        public static BLEManager Instance => sInstance ?? (sInstance = new BLEManager());

        private BLEManager()
        {
        }

        /// <summary>The watch connecting or connected (in demo mode the virtual watch), or null.</summary>
        public ConnectingWatch ConnectingWatch => mDemoWatch ?? mWatch;

        /// <summary>The watches connected now.</summary>
        public IEnumerable<ConnectingWatch> ConnectingWatches
        {
            get
            {
                var watch = ConnectingWatch;
                // At most one watch is returned, and only once it is CONNECTED; a watch still
                // connecting is left out.
                return watch != null && watch.ConnectionState == ConnectionState.CONNECTED ? new[] { watch } : new ConnectingWatch[0];
            }
        }

        public List<RegisteredWatch> RegisteredWatches => mRegisteredWatches ?? (mRegisteredWatches = LoadRegisteredWatches());

        public RegisteredWatch LastConnectedWatch
        {
            get
            {
                // Null when no record carries the flag.
                return RegisteredWatches.Find(w => w.Record.IsLastConnected);
            }
            set
            {
                UpdateRecords(() =>
                {
                    foreach (var watch in RegisteredWatches)
                    {
                        // Assigning null clears the flag on every record; otherwise only the
                        // matching identifier keeps it.
                        watch.Record.IsLastConnected = value != null && watch.Identifier == value.Identifier;
                    }
                });
            }
        }

        public ConnectionState ConnectionState => ConnectingWatch?.ConnectionState ?? ConnectionState.DISCONNECTED;

        /// <summary>Why the current or the last link was made.</summary>
        public KindOfConnection KindOfConnection => ConnectingWatch?.KindOfConnection ?? mKindOfConnection;

        public BLEManagerState BLEManagerState => mBLEManagerState;

        public RegisteredWatch GetRegisteredWatch(string aIdentifier)
        {
            return RegisteredWatches.Find(w => w.Identifier == aIdentifier);
        }

        /// <summary>Scans; every find raises OnWatchDiscovered with all watches found since.</summary>
        public void RequestScanWatches()
        {
            mScanRequested = true;
            // Earlier finds are forgotten, and a running scan is stopped so that UpdateScan starts
            // a fresh one.
            mDiscovered.Clear();
            if (mScanning)
            {
                mScanning = false;
                mNative.StopScan();
            }
            UpdateScan();
        }

        /// <summary>Pairs (or connects) a watch found by the scan.</summary>
        public void ConnectWatch(string aIdentifier)
        {
            var watch = mDiscovered.Find(w => w.Identifier == aIdentifier);
            // Ignored unless the scan found the watch and no link exists.
            if (watch == null || mWatch != null)
            {
                Log.Warn(TAG, "ConnectWatch({0}) ignored: not found or already connecting", aIdentifier);
                return;
            }
            // The scan request ends; once Connect sets mWatch, UpdateScan stops the scan.
            mScanRequested = false;
            // A registered watch gives PARTTIME_POLLING, an empty registry gives FIRSTPAIRING, and
            // anything else gives ADDITIONALPAIRING.
            KindOfConnection kind = GetRegisteredWatch(aIdentifier) != null ? KindOfConnection.PARTTIME_POLLING
                : RegisteredWatches.Count == 0 ? KindOfConnection.FIRSTPAIRING : KindOfConnection.ADDITIONALPAIRING;
            Connect(watch, kind);
        }

        public void DisconnectWatch()
        {
            if (mWatch != null)
            {
                // This is only a request; the state changes when the platform reports the link
                // down through LinkDown.
                mNative.Disconnect(mWatch.Identifier);
            }
        }

        public void DisconnectWatch(string aIdentifier)
        {
            if (mWatch != null && mWatch.Identifier == aIdentifier)
            {
                mNative.Disconnect(aIdentifier);
            }
        }

        /// <summary>Connects paired watches again whenever they advertise.</summary>
        public void RequestReconnectRegisteredWatches()
        {
            // Scanning starts only while there is no link and the registry is not empty;
            // Discovered does the reconnecting.
            mReconnect = true;
            UpdateScan();
        }

        public void RequestCancelReconnectRegisteredWatches()
        {
            mReconnect = false;
            UpdateScan();
        }

        public void SetWatchSettingMode(string aIdentifier)
        {
            // Used only when Discovered reconnects this watch.
            mSettingModeIdentifier = aIdentifier;
        }

        public void ClearWatchSettingMode()
        {
            mSettingModeIdentifier = null;
        }

        /// <summary>Sets the phone's home city, summer time and time on the watch, then checks the watch's time again.</summary>
        public void ForcedTimeAdjust(string aIdentifier)
        {
            var watch = FindWatch(aIdentifier);
            if (watch == null)
            {
                return;
            }
            // The true flag marks the start of the adjustment; WriteDone reports its end with
            // false and the write's result.
            OnCurrentTimeStateUpdated?.Invoke(this, new OnCurrentTimeStateUpdatedEventArgs(watch, true, CurrentTimeStateUpdatedResult.Success));
            City home = CityData.Instance.HTCity;
            watch.WriteHTCity(home.CityNo, home.DstSetting);
            // A successful time write makes WriteDone read the time back, which refreshes the time
            // state.
            watch.Write(CHECK_TIME, -1, WatchTimeData.ToBytes(DateTimeOffset.Now));
        }

        public bool IsDifferentWatchTimeState(string aIdentifier)
        {
            // False when the watch's time was never compared.
            return mTimeStates.TryGetValue(aIdentifier, out var state) && state.Different;
        }

        public bool IsDifferentWatchTimeStateBaseTime(string aIdentifier)
        {
            return mTimeStates.TryGetValue(aIdentifier, out var state) && state.DifferentBaseTime;
        }

        public bool IsDifferentWatchTimeStateHTCityOrDST(string aIdentifier)
        {
            return mTimeStates.TryGetValue(aIdentifier, out var state) && state.DifferentHTCityOrDST;
        }

        /// <summary>The answer to OnAirDataUpdateAsked: yes fetches the data and writes it to the watch in parts.</summary>
        public async void SetAirDataUpdateAskResult(string aIdentifier, AirData aAirData, bool aUpdate)
        {
            Log.Debug(TAG, "SetAirDataUpdateAskResult({0}, {1}, {2})", aIdentifier, aAirData, aUpdate);
            // Captured so that, after the download's await, the code can tell whether this update
            // is still the pending one.
            var update = mAirDataUpdate;
            if (update == null || update.Watch.Identifier != aIdentifier || update.Kind != aAirData)
            {
                return;
            }
            // A no, or a download the server cannot give, leaves Data null and ends the update as
            // not written.
            update.Data = aUpdate ? await AirDataManager.Instance.Download(update.Watch.WatchModel, aAirData, update.Version) : null;
            // A cancel or a lost link during the download has ended or replaced the update, so its
            // result is dropped.
            if (update != mAirDataUpdate)
            {
                return;
            }
            if (update.Data == null)
            {
                EndAirDataUpdate(false);
                return;
            }
            // Progress starts at 0 percent, then the first part is written; the rest follows from
            // AirDataPartWritten.
            AirDataProgress(update);
            WriteAirDataPart(update);
        }

        public void CancelAirDataUpdate(string aIdentifier, AirData aAirData)
        {
            Log.Debug(TAG, "CancelAirDataUpdate({0}, {1})", aIdentifier, aAirData);
            if (mAirDataUpdate != null && mAirDataUpdate.Watch.Identifier == aIdentifier && mAirDataUpdate.Kind == aAirData)
            {
                EndAirDataUpdate(false);
            }
        }

        /// <summary>The user's answer to a connection the watch waits for: connect it or let it go.</summary>
        public void SetWaitForConnectionResult(string aIdentifier, bool aConnect)
        {
            var watch = mDiscovered.Find(w => w.Identifier == aIdentifier);
            if (aConnect && watch != null && mWatch == null)
            {
                // Unlike ConnectWatch, an unregistered watch is ADDITIONALPAIRING even when the
                // registry is empty.
                Connect(watch, GetRegisteredWatch(aIdentifier) != null ? KindOfConnection.PARTTIME_POLLING : KindOfConnection.ADDITIONALPAIRING);
            }
        }

        internal void Attach(NativeBLEManager aNative)
        {
            // The old platform side's scan is stopped before the switch, so it does not keep
            // running unseen.
            if (mScanning)
            {
                mScanning = false;
                mNative.StopScan();
            }
            mNative = aNative;
            // Taken over without raising OnBLEManagerStateUpdated.
            mBLEManagerState = aNative.AdapterState;
            UpdateScan();
        }

        /// <summary>Demo mode: the virtual watch of the model becomes the connected watch.</summary>
        internal void StartDemo(WatchConstants.WatchModel aWatchModel)
        {
            // The virtual watch is set CONNECTED directly, without Connect, so no connection
            // events are raised and mWatch is left as it is.
            mDemoWatch = new ConnectingWatch(VIRTUAL_WATCH_IDENTIFIER, WatchUtils.GetShortModelName(aWatchModel), aWatchModel, new VirtualWatchBLE())
            {
                ConnectionState = ConnectionState.CONNECTED,
                KindOfConnection = KindOfConnection.FIRSTPAIRING,
            };
        }

        internal void StopDemo()
        {
            mDemoWatch = null;
        }

        internal void AdapterStateChanged(BLEManagerState aState)
        {
            mBLEManagerState = aState;
            OnBLEManagerStateUpdated?.Invoke(this, new BLEManagerStateUpdateEventArgs(aState));
        }

        internal void Discovered(string aIdentifier, string aName)
        {
            // Only names that parse as a WatchModel are kept, and advertisements of the current
            // link are ignored.
            if (aName == null || !Enum.TryParse(aName, out WatchConstants.WatchModel model)
                || (mWatch != null && mWatch.Identifier == aIdentifier))
            {
                return;
            }
            var watch = mDiscovered.Find(w => w.Identifier == aIdentifier);
            if (watch == null)
            {
                watch = new ConnectingWatch(aIdentifier, aName, model, mNative);
                mDiscovered.Add(watch);
            }
            if (mScanRequested)
            {
                // The event carries the whole list found since the request, not just this watch.
                OnWatchDiscovered?.Invoke(this, new WatchDiscoveredEventArgs(mDiscovered.Cast<IWatch>().ToList()));
            }
            // Reconnects only when there is no real or demo link, and only registered watches.
            if (mReconnect && mWatch == null && mDemoWatch == null && GetRegisteredWatch(aIdentifier) != null)
            {
                Connect(watch, aIdentifier == mSettingModeIdentifier ? KindOfConnection.SETTINGMODE_POLLING : KindOfConnection.PARTTIME_POLLING);
            }
        }

        internal void LinkUp(string aIdentifier)
        {
            // Only the watch in CONNECTING proceeds; late or repeated link-ups are ignored.
            if (mWatch == null || mWatch.Identifier != aIdentifier || mWatch.ConnectionState != ConnectionState.CONNECTING)
            {
                return;
            }
            // The battery level and the home and world city come first; the link counts as up once the cities are known.
            mNative.Read(aIdentifier, NativeBLEManager.BATTERY, -1);
            // If the city read cannot be started, the link counts as up at once, without cities.
            // The battery read's own result is not waited for.
            if (!mNative.Read(aIdentifier, WatchConstants.GattTarget.WT, -1))
            {
                Connected(mWatch);
            }
        }

        internal void LinkDown(string aIdentifier)
        {
            var watch = mWatch;
            if (watch == null || watch.Identifier != aIdentifier)
            {
                return;
            }
            // mWatch is cleared and the state set before any event, so handlers already see no
            // link.
            mWatch = null;
            watch.ConnectionState = ConnectionState.DISCONNECTED;
            Log.Debug(TAG, "LinkDown({0})", aIdentifier);
            // An update tied to this watch ends as not written. With the watch now DISCONNECTED,
            // EndAirDataUpdate does not complete the link.
            if (mAirDataUpdate != null && mAirDataUpdate.Watch == watch)
            {
                EndAirDataUpdate(false);
            }
            OnConnectionStateUpdated?.Invoke(this, new ConnectionStateUpdateEventArgs(watch, ConnectionState.DISCONNECTED, watch.KindOfConnection, false));
            // May start scanning again for reconnection.
            UpdateScan();
        }

        internal void ReadDone(string aIdentifier, WatchConstants.GattTarget aTarget, int aIndex, bool aSuccess, byte[] aValue)
        {
            var watch = FindWatch(aIdentifier);
            if (watch == null)
            {
                return;
            }
            if (aSuccess && aTarget == WatchConstants.GattTarget.WT)
            {
                watch.SetCityData(aValue);
            }
            if (aSuccess && aTarget == NativeBLEManager.BATTERY)
            {
                // The first byte of the value is taken as the level.
                watch.BatteryLevel = (WatchConstants.BatteryLevel)aValue[0];
            }
            // While connecting, reads only drive the link-up. The battery read just sets the
            // level, and a WT read completes a non-polling link at once; for polling links it
            // leads on to the air-data read.
            if (watch.ConnectionState == ConnectionState.CONNECTING)
            {
                // A registered watch's link then looks for newer air data: the watch's versions, then the server's.
                bool polling = watch.KindOfConnection == KindOfConnection.PARTTIME_POLLING || watch.KindOfConnection == KindOfConnection.SETTINGMODE_POLLING;
                // A failed WT read still moves on; if the air-data read cannot be started, the
                // link is completed here.
                if (aTarget == WatchConstants.GattTarget.WT && (!polling || !mNative.Read(aIdentifier, NativeBLEManager.AIR_DATA, -1)))
                {
                    Connected(watch);
                }
                else if (aTarget == NativeBLEManager.AIR_DATA)
                {
                    // A failed versions read passes null, which completes the link without an
                    // offer.
                    CheckAirData(watch, aSuccess ? aValue : null);
                }
                return;
            }
            // Watch data and schedule timer results go to their managers and are not raised on the
            // watch.
            if (aTarget == NativeBLEManager.WATCH_DATA)
            {
                WatchDataManager.Instance.Completed(aSuccess, aValue);
                return;
            }
            if (aTarget == WatchConstants.GattTarget.SCHEDULE_TIMER)
            {
                ScheduleTimerManager.Instance.Read(watch, aSuccess, aValue);
                return;
            }
            watch.RaiseUpdated(aTarget, aSuccess ? WatchConstants.GattResult.Success : WatchConstants.GattResult.Failure, aValue);
            if (aSuccess && aTarget == CHECK_TIME)
            {
                TimeStateRead(watch, aValue);
            }
        }

        internal void WriteDone(string aIdentifier, WatchConstants.GattTarget aTarget, int aIndex, bool aSuccess)
        {
            var watch = FindWatch(aIdentifier);
            if (watch == null)
            {
                return;
            }
            // The bytes the watch object returns for this target, or null if it has none; they are
            // used below only for a successful WT write.
            byte[] value = watch.TakeWritten(aTarget);
            var result = aSuccess ? WatchConstants.GattResult.Success : WatchConstants.GattResult.Failure;
            if (aTarget == CHECK_TIME)
            {
                OnCurrentTimeStateUpdated?.Invoke(this, new OnCurrentTimeStateUpdatedEventArgs(watch, false, aSuccess ? CurrentTimeStateUpdatedResult.Success : CurrentTimeStateUpdatedResult.Failure));
                if (aSuccess)
                {
                    // The time is read back after a successful write, which leads to
                    // TimeStateRead.
                    watch.ReadCharacteristic(CHECK_TIME);
                }
                return;
            }
            if (aTarget == WatchConstants.GattTarget.SCHEDULE_TIMER)
            {
                ScheduleTimerManager.Instance.Written(watch, aSuccess);
                return;
            }
            if (aTarget == NativeBLEManager.AIR_DATA)
            {
                AirDataPartWritten(aSuccess);
                return;
            }
            // A successful city write updates the watch's city data and its stored record;
            // unregistered watches are not stored.
            if (aSuccess && aTarget == WatchConstants.GattTarget.WT && value != null)
            {
                watch.SetCityData(value);
                UpdateRecord(watch, false);
            }
            watch.RaiseWritten(aTarget, result);
        }

        internal void Notified(string aIdentifier, WatchConstants.GattTarget aTarget, int aIndex, byte[] aValue)
        {
            var watch = FindWatch(aIdentifier);
            // A replay calls this method again from Connected, once the state is CONNECTED.
            if (watch != null && watch.ConnectionState == ConnectionState.CONNECTING)
            {
                // What the watch tells while its link comes up (the air-data check) is told once it is up.
                mHeldNotifications.Add(() => Notified(aIdentifier, aTarget, aIndex, aValue));
                return;
            }
            // Anything from an unknown watch, or from one not connected, is dropped.
            if (watch == null || watch.ConnectionState != ConnectionState.CONNECTED)
            {
                return;
            }
            if (aTarget == NativeBLEManager.FIND_ME)
            {
                // A first byte other than zero counts as true; an empty value or a zero counts as
                // false.
                FindMeManager.Instance.Raise(aValue.Length > 0 && aValue[0] != 0);
            }
            else if (aTarget == NativeBLEManager.WATCH_DATA)
            {
                // The index carries the kind of watch data.
                WatchDataManager.Instance.StartWatchDataTransmit(aIdentifier, (WatchData)aIndex);
            }
            else
            {
                watch.RaiseUpdated(aTarget, WatchConstants.GattResult.Success, aValue);
                if (aTarget == CHECK_TIME)
                {
                    TimeStateRead(watch, aValue);
                }
            }
        }

        internal ConnectingWatch FindWatch(string aIdentifier)
        {
            var watch = ConnectingWatch;
            // In demo mode, only the virtual watch's identifier is found.
            return watch != null && watch.Identifier == aIdentifier ? watch : null;
        }

        internal void SaveWTCityHistories(ConnectingWatch aWatch)
        {
            var registered = GetRegisteredWatch(aWatch.Identifier);
            if (registered != null)
            {
                // Stored as one string: for example, city 5 marked favourite and city 12 not give
                // 5:1;12:0.
                UpdateRecords(() => registered.Record.WTCityHistories = string.Join(";", aWatch.WTCityHistories.Select(h => h.CityNo + ":" + (h.Favorite ? "1" : "0"))));
            }
        }

        internal void DeleteRegisteredWatch(RegisteredWatch aWatch)
        {
            using (var realm = Realm.GetInstance())
            {
                // The Realm record goes first, then the cached entry. A live link to the watch is
                // asked to disconnect, and LinkDown follows from the platform.
                var record = realm.All<WatchRealmObject>().FirstOrDefault(r => r.Identifier == aWatch.Identifier);
                if (record != null)
                {
                    realm.Write(() => realm.Remove(record));
                }
            }
            RegisteredWatches.RemoveAll(w => w.Identifier == aWatch.Identifier);
            if (mWatch != null && mWatch.Identifier == aWatch.Identifier)
            {
                mNative.Disconnect(aWatch.Identifier);
            }
            OnWatchRegisteredUpdated?.Invoke(this, new WatchRegisteredUpdateEventArgs());
        }

        /// <summary>Reads the registry from the app's Realm again, as at a start.</summary>
        internal void ReloadRegisteredWatches()
        {
            // The next access to RegisteredWatches loads it.
            mRegisteredWatches = null;
        }

        private void Connect(ConnectingWatch aWatch, KindOfConnection aKind)
        {
            // mWatch is set before UpdateScan so the scan stops, and held notifications of any
            // earlier link are dropped.
            mWatch = aWatch;
            mDiscovered.Remove(aWatch);
            mHeldNotifications.Clear();
            aWatch.ConnectionState = ConnectionState.CONNECTING;
            aWatch.KindOfConnection = aKind;
            mKindOfConnection = aKind;
            UpdateScan();
            Log.Debug(TAG, "Connect({0}, {1})", aWatch.Identifier, aKind);
            // Reported like the platform's events: posted to the main thread, after the caller's handler returns.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() => OnConnectionStateUpdated?.Invoke(this, new ConnectionStateUpdateEventArgs(aWatch, ConnectionState.CONNECTING, aKind, false)));
            // The platform connects after the CONNECTING event is queued; LinkUp or LinkDown
            // follows.
            mNative.Connect(aWatch.Identifier);
        }

        private void Connected(ConnectingWatch aWatch)
        {
            // Checked before UpdateRecord registers the watch, which also makes the lookup below
            // non-null.
            bool isNew = GetRegisteredWatch(aWatch.Identifier) == null;
            UpdateRecord(aWatch, true);
            aWatch.SetWTCityHistories(GetRegisteredWatch(aWatch.Identifier).GetWTCityHistories());
            // CONNECTED is set before the events and the replay, since Notified holds or drops
            // anything for a watch in another state.
            aWatch.ConnectionState = ConnectionState.CONNECTED;
            if (isNew)
            {
                OnWatchRegisteredUpdated?.Invoke(this, new WatchRegisteredUpdateEventArgs());
            }
            Log.Debug(TAG, "Connected({0}, {1})", aWatch.Identifier, aWatch.KindOfConnection);
            OnConnectionStateUpdated?.Invoke(this, new ConnectionStateUpdateEventArgs(aWatch, ConnectionState.CONNECTED, aWatch.KindOfConnection, false));
            // Copied and cleared first, so a Connect started by a handler can clear the list
            // without disturbing this loop.
            var held = mHeldNotifications.ToArray();
            mHeldNotifications.Clear();
            foreach (var notified in held)
            {
                notified();
            }
        }

        /// <summary>Offers a kind of air data the server holds newer than the watch; else the link is up.</summary>
        private async void CheckAirData(ConnectingWatch aWatch, byte[] aVersions)
        {
            // With no versions, the server is not queried.
            var newer = aVersions == null ? null : await AirDataManager.Instance.FindNewer(aWatch.WatchModel, aVersions);
            // The link may have dropped during the query.
            if (aWatch.ConnectionState != ConnectionState.CONNECTING)
            {
                return;
            }
            if (newer == null)
            {
                Connected(aWatch);
                return;
            }
            mAirDataUpdate = new AirDataUpdate { Watch = aWatch, Kind = newer.Value.Kind, Version = newer.Value.Version };
            // SETTINGMODE_POLLING becomes SETTINGMODE_AIRDATA, and any other kind becomes
            // PARTTIME_AIRDATA. The link stays CONNECTING until the update ends.
            aWatch.KindOfConnection = aWatch.KindOfConnection == KindOfConnection.SETTINGMODE_POLLING ? KindOfConnection.SETTINGMODE_AIRDATA : KindOfConnection.PARTTIME_AIRDATA;
            mKindOfConnection = aWatch.KindOfConnection;
            OnAirDataUpdateAsked?.Invoke(this, new OnAirDataUpdateAskedEventArgs(aWatch, newer.Value.Kind));
        }

        private void WriteAirDataPart(AirDataUpdate aUpdate)
        {
            // With 450 bytes, of which 400 are written, the next part is min(200, 50) = 50 bytes.
            int count = Math.Min(AIR_DATA_PART, aUpdate.Data.Length - aUpdate.Written);
            // The index carries the kind of air data; a write that cannot be started ends the
            // update.
            if (!mNative.Write(aUpdate.Watch.Identifier, NativeBLEManager.AIR_DATA, (int)aUpdate.Kind, AirDataPart.ToBytes(aUpdate.Version, aUpdate.Data, aUpdate.Written, count)))
            {
                EndAirDataUpdate(false);
            }
        }

        private void AirDataPartWritten(bool aSuccess)
        {
            var update = mAirDataUpdate;
            // Ignored when there is no update, or before its data has arrived.
            if (update?.Data == null)
            {
                return;
            }
            if (!aSuccess)
            {
                EndAirDataUpdate(false);
                return;
            }
            // Advances by the same count that the last part used.
            update.Written += Math.Min(AIR_DATA_PART, update.Data.Length - update.Written);
            AirDataProgress(update);
            if (update.Written >= update.Data.Length)
            {
                EndAirDataUpdate(true);
                return;
            }
            // The next part waits 40 ms and goes only if this update is still pending; returning
            // false runs the timer once.
            Xamarin.Forms.Device.StartTimer(TimeSpan.FromMilliseconds(AIR_DATA_PART_INTERVAL), () =>
            {
                if (update == mAirDataUpdate)
                {
                    WriteAirDataPart(update);
                }
                return false;
            });
        }

        private void AirDataProgress(AirDataUpdate aUpdate)
        {
            // Whole percent, rounded down: 400 of 450 bytes gives 88. Max keeps empty data from
            // dividing by zero.
            OnAirDataWriteProgressUpdated?.Invoke(this, new OnAirDataWriteProgressUpdatedEventArgs(aUpdate.Watch, aUpdate.Kind, aUpdate.Written * 100 / Math.Max(1, aUpdate.Data.Length)));
        }

        /// <summary>Ends the update, written or not (no, cancel, no data, a lost link); a link still coming up is then up.</summary>
        private void EndAirDataUpdate(bool aWritten)
        {
            var update = mAirDataUpdate;
            // Cleared before the events, so handlers see no pending update. Every end without
            // writing reports CannotCheckForUpdate.
            mAirDataUpdate = null;
            if (aWritten)
            {
                OnAirDataUpdateCompleted?.Invoke(this, new OnAirDataUpdateCompletedEventArgs(update.Watch, update.Kind, true));
            }
            else
            {
                OnAirDataCannotUpdated?.Invoke(this, new OnAirDataCannotUpdatedEventArgs(update.Watch, update.Kind, AirDataCannotUpdatedReason.CannotCheckForUpdate));
            }
            // A link that dropped is DISCONNECTED by now and is not completed.
            if (update.Watch.ConnectionState == ConnectionState.CONNECTING)
            {
                Connected(update.Watch);
            }
        }

        /// <summary>Compares the watch's time state with the phone's and tells the app.</summary>
        private void TimeStateRead(ConnectingWatch aWatch, byte[] aValue)
        {
            DateTimeOffset watchTime = WatchTimeData.FromBytes(aValue);
            DateTimeOffset now = DateTimeOffset.Now;
            // A watch at 12:00:03+09:00 against a phone at 12:00:00+09:00 gives a differing base
            // time (3 s > 1) and equal offsets, so only the base time differs.
            bool baseTime = Math.Abs((watchTime - now).TotalSeconds) > 1;
            bool htCityOrDst = watchTime.Offset != now.Offset;
            var state = new OnWatchTimeStateUpdatedEventArgs(aWatch, baseTime || htCityOrDst, baseTime, htCityOrDst);
            // Kept for the IsDifferent queries.
            mTimeStates[aWatch.Identifier] = state;
            OnWatchTimeStateUpdated?.Invoke(this, state);
        }

        private void UpdateScan()
        {
            // Scanning is wanted for a user scan, or for reconnection while there is no link and
            // something is registered; never without a platform side.
            bool want = mNative != null && (mScanRequested || (mReconnect && mWatch == null && RegisteredWatches.Count > 0));
            if (want && !mScanning)
            {
                mScanning = true;
                mNative.StartScan();
            }
            else if (!want && mScanning)
            {
                mScanning = false;
                mNative.StopScan();
            }
        }

        /// <summary>Stores the watch's cities (and, on connection, registers it and stamps the time).</summary>
        private void UpdateRecord(ConnectingWatch aWatch, bool aConnected)
        {
            var registered = GetRegisteredWatch(aWatch.Identifier);
            // Outside a connection, an unregistered watch is not stored.
            if (registered == null && !aConnected)
            {
                return;
            }
            if (registered == null)
            {
                // The first connection registers the watch with its identifier, nickname and
                // model.
                registered = new RegisteredWatch(new WatchRealmObject { Identifier = aWatch.Identifier, NickName = aWatch.NickName, WatchModel = (int)aWatch.WatchModel });
                RegisteredWatches.Add(registered);
            }
            UpdateRecords(() =>
            {
                var record = registered.Record;
                record.HTCityNo = aWatch.CityValue.HTCityNo;
                record.HTDstSetting = (int)aWatch.CityValue.HTDstSetting;
                record.WTCityNo = aWatch.CityValue.WTCityNo;
                record.WTDstSetting = (int)aWatch.CityValue.WTDstSetting;
                if (aConnected)
                {
                    // Stored as UTC ticks; exactly this record is then the last connected.
                    record.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                    foreach (var watch in RegisteredWatches)
                    {
                        watch.Record.IsLastConnected = watch == registered;
                    }
                }
            });
        }

        /// <summary>Changes records in the Realm (and stores new ones).</summary>
        private void UpdateRecords(Action aChange)
        {
            using (var realm = Realm.GetInstance())
            {
                realm.Write(() =>
                {
                    // The change runs inside the write transaction. Every record is then added
                    // with update set, so new records are stored and existing ones overwritten.
                    aChange();
                    foreach (var watch in RegisteredWatches)
                    {
                        realm.Add(watch.Record, true);
                    }
                });
            }
        }

        private static List<RegisteredWatch> LoadRegisteredWatches()
        {
            using (var realm = Realm.GetInstance())
            {
                // Every stored record becomes one RegisteredWatch.
                return realm.All<WatchRealmObject>().ToList().Select(r => new RegisteredWatch(r)).ToList();
            }
        }

        /// <summary>The air data offered at a link: its kind and version, then its data as it is written.</summary>
        private sealed class AirDataUpdate
        {
            public ConnectingWatch Watch;
            public AirData Kind;
            public int Version;
            /// <summary>
            /// Null until the download arrives.
            /// </summary>
            public byte[] Data;
            /// <summary>
            /// Bytes the watch has confirmed.
            /// </summary>
            public int Written;
        }
    }
}
