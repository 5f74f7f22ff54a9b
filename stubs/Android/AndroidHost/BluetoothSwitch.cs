// Part of the host (stands in for the phone's quick-settings switch): the user turns Bluetooth on or off.
// Android then changes the adapter's state, drops every link when off, and broadcasts
// BluetoothAdapter.ActionStateChanged to the receivers registered for it.
using Android.Bluetooth;
using Android.Content;

namespace AndroidHost
{
	public static class BluetoothSwitch
	{
		public static bool IsOn => BluetoothAdapter.DefaultAdapter.IsEnabled;

		public static void Set(bool on)
		{
			var adapter = BluetoothAdapter.DefaultAdapter;
			State previous = adapter.State;
			State next = on ? State.On : State.Off;
			if (previous == next)
			{
				return;
			}
			adapter.State = next;
			if (!on)
			{
				BluetoothGatt.DropAll();
			}
			var intent = new Intent(BluetoothAdapter.ActionStateChanged);
			intent.PutExtra(BluetoothAdapter.ExtraState, (int)next);
			intent.PutExtra(BluetoothAdapter.ExtraPreviousState, (int)previous);
			Android.App.Application.Context.SendBroadcast(intent);
			if (on)
			{
				// Scans going on see the devices that advertise again.
				BluetoothPeripherals.RaiseChanged();
			}
		}
	}
}
