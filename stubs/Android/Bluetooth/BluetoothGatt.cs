// Stand-in for Android's GATT client (BluetoothGatt, its callback and characteristics) over a device in
// range of the host (AndroidHost.IBlePeripheral). Characteristics are found by UUID directly (no service
// discovery step); callbacks come through the host's queue, as Android's come from its binder thread.
using System;
using System.Collections.Generic;
using AndroidHost;

namespace Android.Bluetooth
{
	public abstract class BluetoothGattCallback : Java.Lang.Object
	{
		public virtual void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState)
		{
		}

		public virtual void OnCharacteristicRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
		{
		}

		public virtual void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
		{
		}

		public virtual void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
		{
		}
	}

	public class BluetoothGattCharacteristic : Java.Lang.Object
	{
		private byte[] mValue;

		public BluetoothGattCharacteristic(Guid uuid, GattProperty properties, GattPermission permissions)
		{
			Uuid = uuid;
			Properties = properties;
			Permissions = permissions;
		}

		public Guid Uuid { get; }

		public GattProperty Properties { get; }

		public GattPermission Permissions { get; }

		public byte[] GetValue() => mValue;

		public bool SetValue(byte[] value)
		{
			mValue = value;
			return true;
		}
	}

	public sealed class BluetoothGatt : Java.Lang.Object
	{
		private readonly bool mAutoConnect;
		private readonly BluetoothGattCallback mCallback;
		private readonly HashSet<Guid> mNotifying = new HashSet<Guid>();
		private IBlePeripheral mPeripheral;
		private Central mCentral;
		private bool mWaiting;
		private bool mClosed;

		/// <summary>The links up now, dropped together when the adapter is switched off.</summary>
		private static readonly List<BluetoothGatt> sLinked = new List<BluetoothGatt>();

		internal BluetoothGatt(BluetoothDevice device, bool autoConnect, BluetoothGattCallback callback)
		{
			Device = device;
			mAutoConnect = autoConnect;
			mCallback = callback;
		}

		public BluetoothDevice Device { get; }

		/// <summary>Connects now if the device advertises; with autoConnect, as soon as it does.</summary>
		public bool Connect()
		{
			if (mClosed || mPeripheral != null)
			{
				return false;
			}
			Device.GattState = ProfileState.Connecting;
			var peripheral = BluetoothPeripherals.Find(Device.Address);
			if (peripheral != null && peripheral.IsAdvertising && BluetoothAdapter.DefaultAdapter.IsEnabled)
			{
				Link(peripheral);
			}
			else if (mAutoConnect)
			{
				if (!mWaiting)
				{
					mWaiting = true;
					BluetoothPeripherals.Changed += OnPeripheralsChanged;
				}
			}
			else
			{
				Device.GattState = ProfileState.Disconnected;
				// The connection fails at once here, whereas on Android a direct connect to an
				// absent device fails only after a connection timeout.
				MainQueue.Post(() => mCallback.OnConnectionStateChange(this, GattStatus.Failure, ProfileState.Disconnected));
			}
			return true;
		}

		public void Disconnect()
		{
			StopWaiting();
			var peripheral = Unlink();
			if (peripheral != null)
			{
				peripheral.OnDisconnected();
			}
			MainQueue.Post(() => mCallback.OnConnectionStateChange(this, GattStatus.Success, ProfileState.Disconnected));
		}

		public void Close()
		{
			mClosed = true;
			StopWaiting();
			Unlink()?.OnDisconnected();
		}

		public bool SetCharacteristicNotification(BluetoothGattCharacteristic characteristic, bool enable)
		{
			lock (mNotifying)
			{
				if (enable)
				{
					mNotifying.Add(characteristic.Uuid);
				}
				else
				{
					mNotifying.Remove(characteristic.Uuid);
				}
			}
			return true;
		}

		public bool ReadCharacteristic(BluetoothGattCharacteristic characteristic)
		{
			var peripheral = mPeripheral;
			if (peripheral == null)
			{
				return false;
			}
			// Several reads and writes can be queued here, while Android refuses a new one
			// (returning false) until the previous operation's callback has come.
			MainQueue.Post(() =>
			{
				if (mPeripheral != peripheral)
				{
					return;
				}
				byte[] value = peripheral.Read(characteristic.Uuid);
				if (value != null)
				{
					characteristic.SetValue(value);
				}
				mCallback.OnCharacteristicRead(this, characteristic, value != null ? GattStatus.Success : GattStatus.Failure);
			});
			return true;
		}

		public bool WriteCharacteristic(BluetoothGattCharacteristic characteristic)
		{
			var peripheral = mPeripheral;
			byte[] value = characteristic.GetValue();
			if (peripheral == null || value == null)
			{
				return false;
			}
			MainQueue.Post(() =>
			{
				if (mPeripheral != peripheral)
				{
					return;
				}
				bool ok = peripheral.Write(characteristic.Uuid, (byte[])value.Clone());
				mCallback.OnCharacteristicWrite(this, characteristic, ok ? GattStatus.Success : GattStatus.Failure);
			});
			return true;
		}

		private void OnPeripheralsChanged()
		{
			var peripheral = BluetoothPeripherals.Find(Device.Address);
			if (mWaiting && peripheral != null && peripheral.IsAdvertising && BluetoothAdapter.DefaultAdapter.IsEnabled)
			{
				StopWaiting();
				Link(peripheral);
			}
		}

		private void StopWaiting()
		{
			if (mWaiting)
			{
				mWaiting = false;
				BluetoothPeripherals.Changed -= OnPeripheralsChanged;
			}
		}

		private void Link(IBlePeripheral peripheral)
		{
			mPeripheral = peripheral;
			mCentral = new Central(this);
			lock (sLinked)
			{
				sLinked.Add(this);
			}
			Device.GattState = ProfileState.Connected;
			// Connecting marks the device bonded here; on Android a GATT connection alone does not
			// bond.
			Device.BondState = Bond.Bonded;
			MainQueue.Post(() => mCallback.OnConnectionStateChange(this, GattStatus.Success, ProfileState.Connected));
			peripheral.OnConnected(mCentral);
		}

		private IBlePeripheral Unlink()
		{
			var peripheral = mPeripheral;
			mPeripheral = null;
			mCentral = null;
			lock (sLinked)
			{
				sLinked.Remove(this);
			}
			Device.GattState = ProfileState.Disconnected;
			return peripheral;
		}

		/// <summary>The adapter went off: every link drops, as if each device had gone out of range.</summary>
		internal static void DropAll()
		{
			List<BluetoothGatt> linked;
			lock (sLinked)
			{
				linked = new List<BluetoothGatt>(sLinked);
			}
			foreach (var gatt in linked)
			{
				gatt.Unlink()?.OnDisconnected();
				MainQueue.Post(() => gatt.mCallback.OnConnectionStateChange(gatt, GattStatus.Success, ProfileState.Disconnected));
			}
		}

		/// <summary>The link as the device sees it; dead once the link is gone.</summary>
		private sealed class Central : IBleCentral
		{
			private readonly BluetoothGatt mGatt;

			public Central(BluetoothGatt gatt)
			{
				mGatt = gatt;
			}

			public void Notify(Guid characteristic, byte[] value)
			{
				bool enabled;
				lock (mGatt.mNotifying)
				{
					// Delivery needs only the local switch here, whereas on Android the peripheral
					// also sends nothing until its notification descriptor is written.
					enabled = mGatt.mNotifying.Contains(characteristic);
				}
				if (mGatt.mCentral != this || !enabled)
				{
					return;
				}
				var copy = (byte[])value.Clone();
				MainQueue.Post(() =>
				{
					if (mGatt.mCentral != this)
					{
						return;
					}
					// This builds a fresh characteristic object for each notification, where
					// Android passes the one the app got from the service.
					var ch = new BluetoothGattCharacteristic(characteristic, GattProperty.Notify, GattPermission.Read);
					ch.SetValue(copy);
					mGatt.mCallback.OnCharacteristicChanged(mGatt, ch);
				});
			}

			public void Disconnect()
			{
				if (mGatt.mCentral != this)
				{
					return;
				}
				mGatt.Unlink();
				MainQueue.Post(() => mGatt.mCallback.OnConnectionStateChange(mGatt, GattStatus.Success, ProfileState.Disconnected));
			}
		}
	}
}
