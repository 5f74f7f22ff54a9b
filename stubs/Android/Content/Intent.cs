// Stand-in for Mono.Android's Android.Content.Intent and IntentFilter: an action, data, type, flags,
// categories, a target class and extras.
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
	[Flags]
	public enum ActivityFlags
	{
		NoAnimation = 65536,
		NewTask = 268435456,
		ClearTop = 67108864
	}

	public class Intent : Java.Lang.Object, IParcelable
	{
		public const string ActionBatteryChanged = "android.intent.action.BATTERY_CHANGED";
		public const string ActionMain = "android.intent.action.MAIN";
		public const string ActionPick = "android.intent.action.PICK";
		public const string ActionScreenOff = "android.intent.action.SCREEN_OFF";
		public const string ActionScreenOn = "android.intent.action.SCREEN_ON";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionView = "android.intent.action.VIEW";
		public const string CategoryLauncher = "android.intent.category.LAUNCHER";
		public const string ExtraStream = "android.intent.extra.STREAM";
		public const string ExtraText = "android.intent.extra.TEXT";

		private readonly List<string> mCategories = new List<string>();
		private readonly Bundle mExtras = new Bundle();

		public Intent()
		{
		}

		public Intent(string action)
		{
			Action = action;
		}

		public Intent(string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		public Intent(Context packageContext, Type type)
		{
			SetClass(packageContext, type);
		}

		public virtual string Action { get; private set; }

		public virtual Android.Net.Uri Data { get; private set; }

		public virtual string Type { get; private set; }

		public virtual ActivityFlags Flags { get; private set; }

		public virtual ClipData ClipData { get; set; }

		public IList<string> Categories => mCategories;

		public ComponentName Component { get; private set; }

		/// <summary>The managed class the intent names, when it was set with SetClass.</summary>
		public Type ComponentType { get; private set; }

		/// <summary>
		/// This is always a Bundle, and the live one; Android's Extras is null when there are no
		/// extras and otherwise a copy.
		/// </summary>
		public Bundle Extras => mExtras;

		public virtual Intent AddCategory(string category)
		{
			// Repeats are kept here, whereas Android keeps categories as a set.
			mCategories.Add(category);
			return this;
		}

		public virtual Intent AddFlags(ActivityFlags flags)
		{
			Flags |= flags;
			return this;
		}

		public virtual Intent SetFlags(ActivityFlags flags)
		{
			Flags = flags;
			return this;
		}

		public virtual Intent SetData(Android.Net.Uri data)
		{
			// Type is kept as it is here; Android's SetData clears the type, and its SetType
			// clears the data.
			Data = data;
			return this;
		}

		public virtual Intent SetType(string type)
		{
			Type = type;
			return this;
		}

		public virtual Intent SetClass(Context packageContext, Type type)
		{
			ComponentType = type;
			Component = new ComponentName(packageContext.PackageName, ComponentName.ClassNameOf(type));
			return this;
		}

		public virtual Intent SetClassName(string packageName, string className)
		{
			ComponentType = null;
			Component = new ComponentName(packageName, className);
			return this;
		}

		public virtual Intent PutExtra(string name, string value)
		{
			mExtras.Put(name, value);
			return this;
		}

		public virtual Intent PutExtra(string name, int value)
		{
			mExtras.Put(name, value);
			return this;
		}

		public virtual Intent PutExtra(string name, IParcelable value)
		{
			mExtras.Put(name, value);
			return this;
		}

		public virtual int GetIntExtra(string name, int defaultValue)
		{
			return mExtras.Get(name) is int value ? value : defaultValue;
		}

		public virtual string GetStringExtra(string name)
		{
			return mExtras.Get(name) as string;
		}

		public int DescribeContents() => 0;

		public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
		{
			throw new NotSupportedException("Parcel is not written in this host");
		}
	}

	public class IntentFilter : Java.Lang.Object
	{
		private readonly List<string> mActions = new List<string>();

		public IntentFilter(string action)
		{
			mActions.Add(action);
		}

		public void AddAction(string action)
		{
			// Duplicates are kept here, whereas Android's AddAction skips an action that is
			// already present.
			mActions.Add(action);
		}

		public bool HasAction(string action) => mActions.Contains(action);
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		protected BroadcastReceiver()
		{
		}

		public abstract void OnReceive(Context context, Intent intent);
	}

	public sealed class ComponentName : Java.Lang.Object
	{
		public ComponentName(string pkg, string cls)
		{
			PackageName = pkg;
			ClassName = cls;
		}

		public string PackageName { get; }

		public string ClassName { get; }

		/// <summary>The Java class name of a managed component: its [Activity]/[Service] Name, else its full name.</summary>
		internal static string ClassNameOf(Type type)
		{
			foreach (var attribute in type.GetCustomAttributes(true))
			{
				string name = (attribute as Android.App.ActivityAttribute)?.Name ?? (attribute as Android.App.ServiceAttribute)?.Name;
				if (!string.IsNullOrEmpty(name))
				{
					return name;
				}
			}
			return type.FullName;
		}
	}

	public class ActivityNotFoundException : Java.Lang.RuntimeException
	{
		public ActivityNotFoundException(string message) : base(message)
		{
		}
	}
}
