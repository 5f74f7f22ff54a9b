// Stand-in for Android's LE scanner: reports every advertising device in range of the host
// (AndroidHost.BluetoothPeripherals) when a scan starts and again whenever advertising changes.
using System.Collections.Generic;
using AndroidHost;

namespace Android.Bluetooth.LE
{
	public enum ScanCallbackType
	{
		AllMatches = 1,
	}

	public enum ScanFailure
	{
		AlreadyStarted = 1,
	}

	public abstract class ScanCallback : Java.Lang.Object
	{
		public virtual void OnScanResult(ScanCallbackType callbackType, ScanResult result)
		{
		}

		public virtual void OnScanFailed(ScanFailure errorCode)
		{
		}
	}

	public sealed class ScanRecord : Java.Lang.Object
	{
		internal ScanRecord(string deviceName)
		{
			DeviceName = deviceName;
		}

		public string DeviceName { get; }
	}

	public sealed class ScanResult : Java.Lang.Object
	{
		internal ScanResult(BluetoothDevice device, ScanRecord record)
		{
			Device = device;
			ScanRecord = record;
		}

		public BluetoothDevice Device { get; }

		public ScanRecord ScanRecord { get; }
	}

	public sealed class BluetoothLeScanner : Java.Lang.Object
	{
		private readonly List<ScanCallback> mCallbacks = new List<ScanCallback>();

		internal BluetoothLeScanner()
		{
			BluetoothPeripherals.Changed += Report;
		}

		public void StartScan(ScanCallback callback)
		{
			lock (mCallbacks)
			{
				if (mCallbacks.Contains(callback))
				{
					MainQueue.Post(() => callback.OnScanFailed(ScanFailure.AlreadyStarted));
					return;
				}
				mCallbacks.Add(callback);
			}
			Report();
		}

		public void StopScan(ScanCallback callback)
		{
			lock (mCallbacks)
			{
				mCallbacks.Remove(callback);
			}
		}

		private void Report()
		{
			List<ScanCallback> callbacks;
			lock (mCallbacks)
			{
				callbacks = new List<ScanCallback>(mCallbacks);
			}
			foreach (var peripheral in BluetoothPeripherals.All)
			{
				// With the adapter off, every device is skipped, so a scan started then silently
				// gives no results; Android's StartScan throws IllegalStateException instead.
				if (!peripheral.IsAdvertising || !BluetoothAdapter.DefaultAdapter.IsEnabled)
				{
					continue;
				}
				var result = new ScanResult(BluetoothAdapter.DefaultAdapter.GetRemoteDevice(peripheral.Address), new ScanRecord(peripheral.Name));
				foreach (var callback in callbacks)
				{
					MainQueue.Post(() =>
					{
						bool scanning;
						lock (mCallbacks)
						{
							scanning = mCallbacks.Contains(callback);
						}
						if (scanning)
						{
							callback.OnScanResult(ScanCallbackType.AllMatches, result);
						}
					});
				}
			}
		}
	}
}
