// Stand-in for Mono.Android's Android.App system services: ActivityManager (this process's memory state)
// and AlarmManager (keeps the alarms set), and PendingIntent.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
	public enum Importance
	{
		Foreground = 100,
		Visible = 200,
		Service = 300,
		Cached = 400,
		Gone = 1000
	}

	public enum ImportanceReason
	{
		Unknown = 0,
		ProviderInUse = 1,
		ServiceInUse = 2
	}

	public class ActivityManager : Java.Lang.Object
	{
		internal ActivityManager()
		{
		}

		/// <summary>This phone doesn't restrict the app in the background.</summary>
		public virtual bool IsBackgroundRestricted => false;

		/// <summary>
		/// Fixed at false in this stub, whereas Android reports whether the device counts as
		/// low-RAM.
		/// </summary>
		public virtual bool IsLowRamDevice => false;

		public virtual void GetMemoryInfo(MemoryInfo outInfo)
		{
			// The figures come from the .NET GC's view of this process, unlike Android, which
			// reports the device's memory.
			var info = GC.GetGCMemoryInfo();
			outInfo.TotalMem = info.TotalAvailableMemoryBytes;
			outInfo.AvailMem = Math.Max(0, info.TotalAvailableMemoryBytes - info.MemoryLoadBytes);
			outInfo.Threshold = Math.Max(0, info.TotalAvailableMemoryBytes - info.HighMemoryLoadThresholdBytes);
			outInfo.LowMemory = outInfo.AvailMem <= outInfo.Threshold;
		}

		public static void GetMyMemoryState(RunningAppProcessInfo outState)
		{
			outState.Pid = Environment.ProcessId;
			// Uid, importance and Lru are fixed values here, where Android reports the calling
			// process's real state.
			outState.Uid = 10000;
			outState.Importance = Importance.Foreground;
			outState.ImportanceReasonCode = ImportanceReason.Unknown;
			outState.Lru = 0;
		}

		public class MemoryInfo : Java.Lang.Object
		{
			public MemoryInfo()
			{
			}

			public long AvailMem { get; internal set; }
			public long TotalMem { get; internal set; }
			public long Threshold { get; internal set; }
			public bool LowMemory { get; internal set; }
		}

		public class RunningAppProcessInfo : Java.Lang.Object
		{
			public RunningAppProcessInfo()
			{
			}

			public int Pid { get; internal set; }
			public int Uid { get; internal set; }
			public int Lru { get; internal set; }
			public Importance Importance { get; internal set; }
			public ImportanceReason ImportanceReasonCode { get; internal set; }
			public TrimMemory LastTrimLevel { get; internal set; }
		}
	}

	public enum AlarmType
	{
		RtcWakeup = 0,
		Rtc = 1,
		ElapsedRealtimeWakeup = 2,
		ElapsedRealtime = 3
	}

	public class AlarmManager : Java.Lang.Object
	{
		public const long IntervalDay = 86400000;

		private readonly List<Alarm> mAlarms = new List<Alarm>();

		internal AlarmManager()
		{
		}

		/// <summary>The alarms set, one per PendingIntent (a new one replaces the old, as on Android).</summary>
		public IReadOnlyList<Alarm> Alarms => mAlarms;

		/// <summary>
		/// This stub only records the alarm; unlike Android, nothing here fires it at the trigger
		/// time or repeats it.
		/// </summary>
		public virtual void SetInexactRepeating([GeneratedEnum] AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation)
		{
			mAlarms.RemoveAll(a => a.Operation.Equals(operation));
			mAlarms.Add(new Alarm(type, triggerAtMillis, intervalMillis, operation));
		}

		public sealed class Alarm
		{
			internal Alarm(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation)
			{
				Type = type;
				TriggerAtMillis = triggerAtMillis;
				IntervalMillis = intervalMillis;
				Operation = operation;
			}

			public AlarmType Type { get; }
			public long TriggerAtMillis { get; }
			public long IntervalMillis { get; }
			public PendingIntent Operation { get; }
		}
	}

	[Flags]
	public enum PendingIntentFlags
	{
		UpdateCurrent = 134217728,
		Immutable = 67108864
	}

	public sealed class PendingIntent : Java.Lang.Object
	{
		private PendingIntent(int requestCode, Intent intent)
		{
			RequestCode = requestCode;
			Intent = intent;
		}

		public int RequestCode { get; }

		public Intent Intent { get; }

		public bool IsService { get; private set; }

		public static PendingIntent GetService(Context context, int requestCode, Intent intent, [GeneratedEnum] PendingIntentFlags flags)
		{
			return new PendingIntent(requestCode, intent) { IsService = true };
		}

		public override bool Equals(object obj)
		{
			return obj is PendingIntent other && other.IsService == IsService && other.RequestCode == RequestCode && other.Intent?.Component?.ClassName == Intent?.Component?.ClassName;
		}

		public override int GetHashCode() => RequestCode;
	}
}
