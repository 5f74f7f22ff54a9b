// Stand-in for Android's system service registry entry of Bluetooth: Context.GetSystemService("bluetooth")
// gives a BluetoothManager.
using System.Runtime.CompilerServices;

namespace Android.Bluetooth
{
	internal static class BluetoothService
	{
		[ModuleInitializer]
		internal static void Register()
		{
			AndroidHost.SystemServices.Register(Android.Content.Context.BluetoothService, () => new BluetoothManager());
		}
	}
}
