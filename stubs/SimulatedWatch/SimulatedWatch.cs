// Stand-in for the wrist watch (no watch is at hand here): a Bluetooth LE device in range of the host
// (AndroidHost.BluetoothPeripherals). It advertises its model's name, keeps the last bytes written per
// characteristic and returns them on read (first the library's own encodings of default settings), and
// sends what its buttons cause: connect, find phone, a stopwatch log ready to send, a time change.
// It keeps its battery level, which a command changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AndroidHost;
using CASIO_Lib;
using CASIO_Lib.Native;

namespace SimulatedWatch
{
	public sealed class SimulatedWatch : IBlePeripheral, IDisposable
	{
		private const WatchConstants.GattTarget CHECK_TIME = WatchConstants.GattTarget.GATT_CLIENT_EVENT_CONFIG;

		private readonly WatchMemory mMemory = new WatchMemory();
		private readonly Dictionary<Guid, (WatchConstants.GattTarget Target, int Index)> mCharacteristics = new Dictionary<Guid, (WatchConstants.GattTarget, int)>();
		private readonly List<WatchDataForSplit.Record> mStopwatchLog = new List<WatchDataForSplit.Record>();
		private readonly List<(WatchConstants.GattTarget Target, int Index, byte[] Value)> mPending = new List<(WatchConstants.GattTarget, int, byte[])>();
		private IBleCentral mCentral;
		private bool mFinding;

		public SimulatedWatch(WatchConstants.WatchModel model, string address = "D0:3E:7D:00:00:01")
		{
			Model = model;
			Name = model.ToString();
			Address = address;
			foreach (var key in mMemory.Keys)
			{
				mCharacteristics[NativeBLEManager.CharacteristicUuid(key.Target, key.Index)] = key;
			}
			BluetoothPeripherals.Add(this);
		}

		public WatchConstants.WatchModel Model { get; }

		public string Name { get; }

		public string Address { get; }

		public bool IsAdvertising { get; private set; }

		public bool IsConnected => mCentral != null;

		/// <summary>The connect button: the watch advertises until a phone connects; while connected it ends the connection.</summary>
		public void PressConnect()
		{
			if (mCentral != null)
			{
				var central = mCentral;
				mCentral = null;
				central.Disconnect();
			}
			else if (!IsAdvertising)
			{
				IsAdvertising = true;
				BluetoothPeripherals.RaiseChanged();
			}
		}

		/// <summary>The find-phone button: asks the phone to ring, or to stop ringing.</summary>
		public void PressFindPhone()
		{
			mFinding = !mFinding;
			Send(NativeBLEManager.FIND_ME, -1, new byte[] { (byte)(mFinding ? 1 : 0) });
		}

		/// <summary>Ends a stopwatch run of the given laps (ms) and offers the log to the phone.</summary>
		public void PressSendStopwatchLog(params long[] lapTimesInMills)
		{
			var splits = new List<WatchDataForSplit.Record.Split>();
			long split = 0;
			foreach (long lap in lapTimesInMills)
			{
				split += lap;
				splits.Add(new WatchDataForSplit.Record.Split(lap, split));
			}
			if (Model != WatchConstants.WatchModel.QXR500 && Model != WatchConstants.WatchModel.QXR510)
			{
				// The other models keep one log (the app reads a single record): the last run.
				mStopwatchLog.Clear();
			}
			mStopwatchLog.Add(new WatchDataForSplit.Record(DateTime.Now.AddMilliseconds(-split), splits));
			int index = (int)WatchData.StopWatch;
			mMemory.Write(NativeBLEManager.WATCH_DATA, index, new WatchDataForSplit(mStopwatchLog).ToBytes());
			Send(NativeBLEManager.WATCH_DATA, index, new byte[] { 1 });
		}

		/// <summary>The watch's time is set forward (or back) by hand; the watch tells the phone.</summary>
		public void ChangeTime(TimeSpan shift)
		{
			mMemory.ShiftClock(shift);
			Send(CHECK_TIME, -1, mMemory.Read(CHECK_TIME, -1));
		}

		/// <summary>The battery runs down (or is charged): the phone reads the level when it links up.</summary>
		public void SetBatteryLevel(WatchConstants.BatteryLevel level)
		{
			mMemory.Write(NativeBLEManager.BATTERY, -1, new[] { (byte)level });
		}

		/// <summary>
		/// Adds the buttons as host commands: "connect", "find", "stopwatch [LAP_MS ...]",
		/// "watchtime MINUTES" (moves the watch's clock), "battery LEVEL" (a BatteryLevel name, e.g. Low).
		/// </summary>
		public void AddCommands(Action<string, Action<string[]>> addCommand)
		{
			addCommand("connect", args => PressConnect());
			addCommand("find", args => PressFindPhone());
			addCommand("stopwatch", args => PressSendStopwatchLog(args.Length > 1 ? args.Skip(1).Select(long.Parse).ToArray() : new long[] { 60000 }));
			addCommand("watchtime", args => ChangeTime(TimeSpan.FromMinutes(args.Length > 1 ? double.Parse(args[1], CultureInfo.InvariantCulture) : 1)));
			addCommand("battery", args => SetBatteryLevel(Enum.Parse<WatchConstants.BatteryLevel>(args[1], true)));
		}

		public void OnConnected(IBleCentral central)
		{
			mCentral = central;
			if (IsAdvertising)
			{
				IsAdvertising = false;
				BluetoothPeripherals.RaiseChanged();
			}
		}

		public void OnDisconnected()
		{
			mCentral = null;
		}

		public byte[] Read(Guid characteristic)
		{
			// The phone reads first once connected; what the buttons caused meanwhile follows.
			SendPending();
			return mCharacteristics.TryGetValue(characteristic, out var key) ? mMemory.Read(key.Target, key.Index) : null;
		}

		public bool Write(Guid characteristic, byte[] value)
		{
			if (!mCharacteristics.TryGetValue(characteristic, out var key))
			{
				return false;
			}
			mMemory.Write(key.Target, key.Index, value);
			return true;
		}

		public void Dispose()
		{
			mCentral?.Disconnect();
			BluetoothPeripherals.Remove(this);
		}

		/// <summary>Notifies the phone, or keeps it for the next connection (and asks for one).</summary>
		private void Send(WatchConstants.GattTarget target, int index, byte[] value)
		{
			if (mCentral != null)
			{
				mCentral.Notify(NativeBLEManager.CharacteristicUuid(target, index), value);
			}
			else
			{
				mPending.Add((target, index, value));
				PressConnect();
			}
		}

		private void SendPending()
		{
			var pending = mPending.ToArray();
			mPending.Clear();
			foreach (var item in pending)
			{
				Send(item.Target, item.Index, item.Value);
			}
		}
	}
}
