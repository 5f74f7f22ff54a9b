// Stand-in for Android's BluetoothAdapter and BluetoothManager: the phone's one adapter, always on, and
// the devices it knows, over the devices in range of the host (AndroidHost.BluetoothPeripherals).
using System.Collections.Generic;
using Android.Bluetooth.LE;

namespace Android.Bluetooth
{
	public sealed class BluetoothAdapter : Java.Lang.Object
	{
		private readonly Dictionary<string, BluetoothDevice> mDevices = new Dictionary<string, BluetoothDevice>();

		public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

		public State State => State.On;

		public bool IsEnabled => State == State.On;

		public BluetoothLeScanner BluetoothLeScanner { get; } = new BluetoothLeScanner();

		public BluetoothDevice GetRemoteDevice(string address)
		{
			lock (mDevices)
			{
				if (!mDevices.TryGetValue(address, out var device))
				{
					device = new BluetoothDevice(address);
					mDevices[address] = device;
				}
				return device;
			}
		}

		internal List<BluetoothDevice> KnownDevices
		{
			get
			{
				lock (mDevices)
				{
					return new List<BluetoothDevice>(mDevices.Values);
				}
			}
		}
	}

	public sealed class BluetoothManager : Java.Lang.Object
	{
		public BluetoothAdapter Adapter => BluetoothAdapter.DefaultAdapter;

		public IList<BluetoothDevice> GetDevicesMatchingConnectionStates(ProfileType profile, int[] states)
		{
			var list = new List<BluetoothDevice>();
			foreach (var device in Adapter.KnownDevices)
			{
				if (System.Array.IndexOf(states, (int)device.GattState) >= 0)
				{
					list.Add(device);
				}
			}
			return list;
		}

		public ProfileState GetConnectionState(BluetoothDevice device, ProfileType profile)
		{
			return device.GattState;
		}
	}
}
