// Stand-in for Android's BluetoothDevice: a remote device by address; its name is the one it advertises.
using Android.Content;

namespace Android.Bluetooth
{
	public sealed class BluetoothDevice : Java.Lang.Object
	{
		internal BluetoothDevice(string address)
		{
			Address = address;
		}

		public string Address { get; }

		public string Name => AndroidHost.BluetoothPeripherals.Find(Address)?.Name;

		public Bond BondState { get; internal set; } = Bond.None;

		internal ProfileState GattState { get; set; } = ProfileState.Disconnected;

		public BluetoothGatt ConnectGatt(Context context, bool autoConnect, BluetoothGattCallback callback)
		{
			var gatt = new BluetoothGatt(this, autoConnect, callback);
			gatt.Connect();
			return gatt;
		}
	}
}
