// Stand-in for the radio between the phone and the Bluetooth LE devices around it: the host's hook
// where a simulated device (stubs/SimulatedWatch) registers itself, so that the Android Bluetooth
// stand-in (Android.Bluetooth) can scan for it, connect to it and read, write and be notified.
using System;
using System.Collections.Generic;

namespace AndroidHost
{
	/// <summary>A Bluetooth LE device in range of the phone (the GATT server side).</summary>
	public interface IBlePeripheral
	{
		/// <summary>The advertised local name.</summary>
		string Name { get; }

		string Address { get; }

		/// <summary>Whether the device advertises now (a scan finds it, a connect reaches it).</summary>
		bool IsAdvertising { get; }

		/// <summary>A phone connected; the device sends notifications and drops the link through it.</summary>
		void OnConnected(IBleCentral central);

		void OnDisconnected();

		/// <summary>The value of a characteristic, or null if the device has none.</summary>
		byte[] Read(Guid characteristic);

		/// <summary>Stores a value; false if the device refuses it.</summary>
		bool Write(Guid characteristic, byte[] value);
	}

	/// <summary>The phone's end of a link, as the device sees it.</summary>
	public interface IBleCentral
	{
		void Notify(Guid characteristic, byte[] value);

		void Disconnect();
	}

	/// <summary>The devices in range.</summary>
	public static class BluetoothPeripherals
	{
		private static readonly List<IBlePeripheral> mPeripherals = new List<IBlePeripheral>();

		/// <summary>Raised when a device starts or stops advertising, or comes or goes.</summary>
		public static event Action Changed;

		public static IList<IBlePeripheral> All
		{
			get
			{
				lock (mPeripherals)
				{
					return mPeripherals.ToArray();
				}
			}
		}

		public static void Add(IBlePeripheral peripheral)
		{
			lock (mPeripherals)
			{
				mPeripherals.Add(peripheral);
			}
			RaiseChanged();
		}

		public static void Remove(IBlePeripheral peripheral)
		{
			lock (mPeripherals)
			{
				mPeripherals.Remove(peripheral);
			}
			RaiseChanged();
		}

		public static IBlePeripheral Find(string address)
		{
			lock (mPeripherals)
			{
				return mPeripherals.Find(p => p.Address == address);
			}
		}

		/// <summary>Called by a device when its advertising starts or stops.</summary>
		public static void RaiseChanged()
		{
			Changed?.Invoke();
		}
	}
}
