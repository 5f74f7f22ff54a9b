// Stand-in for Mono.Android's Android.OS.PowerManager (a phone awake, on mains, not optimising the app)
// and StrictMode (its VM policy is kept, nothing is detected here).
using System;
using Android.Content;
using Android.Runtime;

namespace Android.OS
{
	public sealed class PowerManager : Java.Lang.Object
	{
		public const string ActionDeviceIdleModeChanged = "android.os.action.DEVICE_IDLE_MODE_CHANGED";
		public const string ActionPowerSaveModeChanged = "android.os.action.POWER_SAVE_MODE_CHANGED";

		internal PowerManager()
		{
		}

		public static PowerManager FromContext(Context context) => context.GetSystemService(Context.PowerService) as PowerManager;

		public bool IsInteractive => true;

		public bool IsDeviceIdleMode => false;

		public bool IsPowerSaveMode => false;

		public bool IsIgnoringBatteryOptimizations(string packageName) => false;
	}

	public sealed class StrictMode : Java.Lang.Object
	{
		public static VmPolicy CurrentVmPolicy { get; private set; }

		public static void SetVmPolicy(VmPolicy policy)
		{
			CurrentVmPolicy = policy;
		}

		public interface IOnVmViolationListener : IJavaObject
		{
			void OnVmViolation(Android.OS.Strictmode.Violation v);
		}

		public sealed class VmPolicy : Java.Lang.Object
		{
			internal VmPolicy(bool detectAll, IOnVmViolationListener listener)
			{
				DetectsAll = detectAll;
				Listener = listener;
			}

			public bool DetectsAll { get; }

			public IOnVmViolationListener Listener { get; }

			public sealed class Builder : Java.Lang.Object
			{
				private bool mDetectAll;
				private IOnVmViolationListener mListener;

				public Builder()
				{
				}

				public Builder DetectAll()
				{
					mDetectAll = true;
					return this;
				}

				/// <summary>
				/// The executor is ignored. Android runs the listener on it, while this policy
				/// detects nothing and never calls the listener.
				/// </summary>
				public Builder PenaltyListener(Java.Util.Concurrent.IExecutor executor, IOnVmViolationListener listener)
				{
					mListener = listener;
					return this;
				}

				public VmPolicy Build() => new VmPolicy(mDetectAll, mListener);
			}
		}
	}
}

namespace Android.OS.Strictmode
{
	public abstract class Violation : Java.Lang.Throwable
	{
		protected Violation(string message) : base(message)
		{
		}
	}
}
