// Stand-in for Mono.Android's Android.Bluetooth enums (values as on Android).
using System;

namespace Android.Bluetooth
{
	public enum Bond
	{
		None = 10,
		Bonding = 11,
		Bonded = 12,
	}

	public enum State
	{
		Off = 10,
		TurningOn = 11,
		On = 12,
		TurningOff = 13,
	}

	public enum ProfileState
	{
		Disconnected = 0,
		Connecting = 1,
		Connected = 2,
		Disconnecting = 3,
	}

	public enum ProfileType
	{
		Gatt = 7,
	}

	/// <summary>
	/// Android defines more GATT status codes; only these two exist here.
	/// </summary>
	public enum GattStatus
	{
		Success = 0,
		Failure = 257,
	}

	[Flags]
	public enum GattProperty
	{
		Read = 2,
		Write = 8,
		Notify = 16,
	}

	[Flags]
	public enum GattPermission
	{
		Read = 1,
		Write = 16,
	}
}
