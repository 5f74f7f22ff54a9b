// Stand-in for Android's BluetoothAdapter and BluetoothManager: the phone's one adapter (on, or off when
// the user switches it off: AndroidHost.BluetoothSwitch) and the devices it knows, over the devices in range of the host (AndroidHost.BluetoothPeripherals).
using System.Collections.Generic;
using Android.Bluetooth.LE;

namespace Android.Bluetooth
{
	public sealed class BluetoothAdapter : Java.Lang.Object
	{
		private readonly Dictionary<string, BluetoothDevice> mDevices = new Dictionary<string, BluetoothDevice>();

		public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

		/// <summary>Broadcast when the adapter is switched on or off, with ExtraState and ExtraPreviousState.</summary>
		public const string ActionStateChanged = "android.bluetooth.adapter.action.STATE_CHANGED";

		public const string ExtraState = "android.bluetooth.adapter.extra.STATE";

		public const string ExtraPreviousState = "android.bluetooth.adapter.extra.PREVIOUS_STATE";

		public State State { get; internal set; } = State.On;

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
