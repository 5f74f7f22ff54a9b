/*
 * Bridges the library's Bluetooth LE requests to Android, and Android's callbacks back to the
 * library. Scan, connect, disconnect, read and write go to the default adapter and to one GATT
 * client per device address, kept in mGatts. Every callback object created here reports through
 * the Report methods. It names the watch by its address and each characteristic by the (target,
 * index) pair it stands for. That pair is recovered from the characteristic's UUID through mKeys,
 * which Characteristic fills, so a UUID must pass through Characteristic before its callbacks can
 * be reported. Both dictionaries are locked because library calls and Android callbacks both touch
 * them.
 */
using System;
using System.Collections.Generic;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using CASIO_Lib.Native;

namespace CASIO_Lib.Droid
{
    /// <summary>
    /// The library's Bluetooth LE side on Android: the default adapter, its LE scanner, and one
    /// GATT client per watch. Created once by the app; it attaches itself to BLEManager.Instance.
    /// </summary>
    public class AndroidBLEManager : NativeBLEManager
    {
        private const string TAG = "AndroidBLEManager";

        /// <summary>What the watch tells unasked.</summary>
        private static readonly (WatchConstants.GattTarget, int)[] NOTIFYING = new[]
        {
            (WatchConstants.GattTarget.GATT_CLIENT_EVENT_CONFIG, -1),
            (WatchConstants.GattTarget.TARGET_CONNECTION_PARAMETER, -1),
            (WatchConstants.GattTarget.GATT_TARGET_QXR500_B0_WATCH_CONDITION, -1),
            (FIND_ME, -1),
            (WATCH_DATA, (int)WatchData.StopWatch),
        };

        private readonly BluetoothAdapter mAdapter = BluetoothAdapter.DefaultAdapter;
        /// <summary>
        /// Keyed by the device address given to Connect. A later Connect for the same address
        /// replaces the entry, and the disconnect callback removes an entry only while it still
        /// holds that callback's client.
        /// </summary>
        private readonly Dictionary<string, BluetoothGatt> mGatts = new Dictionary<string, BluetoothGatt>();
        /// <summary>
        /// Reverse map from a characteristic UUID to the (target, index) pair it was built for.
        /// Entries are added by Characteristic and never removed; a UUID built again overwrites its
        /// pair.
        /// </summary>
        private readonly Dictionary<Guid, (WatchConstants.GattTarget Target, int Index)> mKeys = new Dictionary<Guid, (WatchConstants.GattTarget, int)>();
        /// <summary>
        /// Created on the first StartScan and then kept, since StopScan must be handed the same
        /// callback instance that started the scan.
        /// </summary>
        private ScanCallback mScanCallback;

        /// <summary>
        /// The receiver is registered on the application context; when that context is null, no
        /// receiver exists and adapter switches are never reported.
        /// </summary>
        public AndroidBLEManager()
        {
            // Bluetooth switched on or off reaches the library as Android broadcasts it.
            Android.App.Application.Context?.RegisterReceiver(new AdapterStateReceiver(this), new Android.Content.IntentFilter(BluetoothAdapter.ActionStateChanged));
        }

        /// <summary>
        /// Read live from the adapter, so a switch that is still in progress counts as powered off.
        /// </summary>
        public override BLEManagerState AdapterState => mAdapter.IsEnabled ? BLEManagerState.POWERED_ON : BLEManagerState.POWERED_OFF;

        public override void StartScan()
        {
            mAdapter.BluetoothLeScanner.StartScan(mScanCallback ?? (mScanCallback = new Scanner(this)));
        }

        public override void StopScan()
        {
            mAdapter.BluetoothLeScanner.StopScan(mScanCallback);
        }

        public override void Connect(string aIdentifier)
        {
            var device = mAdapter.GetRemoteDevice(aIdentifier);
            lock (mGatts)
            {
                // With autoConnect false, Android tries a direct connection now. The callback is
                // bound to the address, so its reports name the watch without looking the client
                // up.
                mGatts[aIdentifier] = device.ConnectGatt(Android.App.Application.Context, false, new GattCallback(this, aIdentifier));
            }
        }

        public override void Disconnect(string aIdentifier)
        {
            // An unknown address does nothing. The entry leaves mGatts only when the disconnect
            // callback arrives.
            GetGatt(aIdentifier)?.Disconnect();
        }

        public override bool Read(string aIdentifier, WatchConstants.GattTarget aTarget, int aIndex)
        {
            var gatt = GetGatt(aIdentifier);
            // Returns false when no client exists for the address or Android will not start the
            // read. True only means the result follows in OnCharacteristicRead.
            return gatt != null && gatt.ReadCharacteristic(Characteristic(aTarget, aIndex));
        }

        public override bool Write(string aIdentifier, WatchConstants.GattTarget aTarget, int aIndex, byte[] aValue)
        {
            var gatt = GetGatt(aIdentifier);
            // Characteristic records the UUID's pair before the client is checked, so the pair is
            // recorded even when false is returned.
            var characteristic = Characteristic(aTarget, aIndex);
            characteristic.SetValue(aValue);
            return gatt != null && gatt.WriteCharacteristic(characteristic);
        }

        private BluetoothGatt GetGatt(string aIdentifier)
        {
            lock (mGatts)
            {
                mGatts.TryGetValue(aIdentifier, out var gatt);
                return gatt;
            }
        }

        /// <summary>
        /// Builds a fresh characteristic object on each call and records its UUID, which lets the
        /// callbacks turn it back into a target and index. For example, a read of (WT, -1) records
        /// uuid → (WT, -1), and the read callback then reports WT with index -1.
        /// </summary>
        private BluetoothGattCharacteristic Characteristic(WatchConstants.GattTarget aTarget, int aIndex)
        {
            Guid uuid = CharacteristicUuid(aTarget, aIndex);
            lock (mKeys)
            {
                mKeys[uuid] = (aTarget, aIndex);
            }
            return new BluetoothGattCharacteristic(uuid, GattProperty.Read | GattProperty.Write | GattProperty.Notify, GattPermission.Read | GattPermission.Write);
        }

        /// <summary>
        /// Returns false for a UUID never built by Characteristic; the callbacks then drop the
        /// event.
        /// </summary>
        private bool TryGetKey(Guid aUuid, out (WatchConstants.GattTarget Target, int Index) aKey)
        {
            lock (mKeys)
            {
                return mKeys.TryGetValue(aUuid, out aKey);
            }
        }

        private sealed class AdapterStateReceiver : Android.Content.BroadcastReceiver
        {
            private readonly AndroidBLEManager mOwner;

            public AdapterStateReceiver(AndroidBLEManager aOwner)
            {
                mOwner = aOwner;
            }

            public override void OnReceive(Android.Content.Context context, Android.Content.Intent intent)
            {
                // A missing extra reads as Off.
                var state = (Android.Bluetooth.State)intent.GetIntExtra(BluetoothAdapter.ExtraState, (int)Android.Bluetooth.State.Off);
                // Only settled states are passed on; turning-on and turning-off broadcasts are
                // ignored.
                if (state == Android.Bluetooth.State.On || state == Android.Bluetooth.State.Off)
                {
                    mOwner.ReportAdapterState(state == Android.Bluetooth.State.On ? BLEManagerState.POWERED_ON : BLEManagerState.POWERED_OFF);
                }
            }
        }

        private sealed class Scanner : ScanCallback
        {
            private readonly AndroidBLEManager mOwner;

            public Scanner(AndroidBLEManager aOwner)
            {
                mOwner = aOwner;
            }

            public override void OnScanResult(ScanCallbackType callbackType, ScanResult result)
            {
                // The device address becomes the identifier the library later passes to Connect.
                // The advertised name wins over the device's cached name and may still be null.
                mOwner.ReportDiscovered(result.Device.Address, result.ScanRecord?.DeviceName ?? result.Device.Name);
            }

            public override void OnScanFailed(ScanFailure errorCode)
            {
                // A failure is only logged; nothing reaches the library.
                Android.Util.Log.Error(TAG, "scan failed: " + errorCode);
            }
        }

        private sealed class GattCallback : BluetoothGattCallback
        {
            private readonly AndroidBLEManager mOwner;
            private readonly string mIdentifier;

            public GattCallback(AndroidBLEManager aOwner, string aIdentifier)
            {
                mOwner = aOwner;
                mIdentifier = aIdentifier;
            }

            public override void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState)
            {
                // The status argument is not examined; only the new state decides what happens.
                if (newState == ProfileState.Connected)
                {
                    // Notifications are enabled for every pair in NOTIFYING (index -1 for all but
                    // the stopwatch data) before the library hears of the link.
                    foreach (var (target, index) in NOTIFYING)
                    {
                        gatt.SetCharacteristicNotification(mOwner.Characteristic(target, index), true);
                    }
                    mOwner.ReportConnected(mIdentifier);
                }
                else if (newState == ProfileState.Disconnected)
                {
                    // The client is closed first. The entry is then removed only if it still holds
                    // this client, so a newer Connect to the same address keeps its own.
                    gatt.Close();
                    lock (mOwner.mGatts)
                    {
                        if (mOwner.mGatts.TryGetValue(mIdentifier, out var current) && current == gatt)
                        {
                            mOwner.mGatts.Remove(mIdentifier);
                        }
                    }
                    // Reported even when the entry had already been replaced.
                    mOwner.ReportDisconnected(mIdentifier);
                }
            }

            public override void OnCharacteristicRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
            {
                if (mOwner.TryGetKey(characteristic.Uuid, out var key))
                {
                    // The value is passed whatever the status; the success flag tells the library
                    // whether it holds a result.
                    mOwner.ReportRead(mIdentifier, key.Target, key.Index, status == GattStatus.Success, characteristic.GetValue());
                }
            }

            public override void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
            {
                if (mOwner.TryGetKey(characteristic.Uuid, out var key))
                {
                    mOwner.ReportWritten(mIdentifier, key.Target, key.Index, status == GattStatus.Success);
                }
            }

            public override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
            {
                if (mOwner.TryGetKey(characteristic.Uuid, out var key))
                {
                    // Notifications carry no status, so the value is passed as it is.
                    mOwner.ReportNotified(mIdentifier, key.Target, key.Index, characteristic.GetValue());
                }
            }
        }
    }
}
