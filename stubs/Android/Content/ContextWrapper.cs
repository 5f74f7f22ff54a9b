// Stand-in for Mono.Android's Android.Content.ContextWrapper: a Context that hands every call to its
// base context (the process's one ContextImpl unless another base is attached).
using System;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
	public class ContextWrapper : Context
	{
		private Context mBase;

		public ContextWrapper(Context context)
		{
			mBase = context;
		}

		protected ContextWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Falls back to the process context when no base is set; Android's ContextWrapper leaves
		/// the base null, so its calls throw.
		/// </summary>
		public Context BaseContext => mBase ?? ContextImpl.Process;

		protected virtual void AttachBaseContext(Context @base)
		{
			// Replaces any earlier base, whereas Android throws IllegalStateException when a base
			// is already set.
			mBase = @base;
		}

		public override Java.IO.File GetDir(string name, FileCreationMode mode) => BaseContext.GetDir(name, mode);

		public override Java.IO.File FilesDir => BaseContext.FilesDir;

		public override Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) => BaseContext.RegisterReceiver(receiver, filter);

		public override void UnregisterReceiver(BroadcastReceiver receiver) => BaseContext.UnregisterReceiver(receiver);

		public override Java.Lang.Object GetSystemService(string name) => BaseContext.GetSystemService(name);

		public override Permission CheckSelfPermission(string permission) => BaseContext.CheckSelfPermission(permission);

		public override void StartActivity(Intent intent) => BaseContext.StartActivity(intent);

		public override void SendBroadcast(Intent intent) => BaseContext.SendBroadcast(intent);

		public override ApplicationInfo ApplicationInfo => BaseContext.ApplicationInfo;

		public override AssetManager Assets => BaseContext.Assets;

		public override ContentResolver ContentResolver => BaseContext.ContentResolver;

		public override Context ApplicationContext => BaseContext.ApplicationContext;

		public override PackageManager PackageManager => BaseContext.PackageManager;

		public override Resources Resources => BaseContext.Resources;

		public override string PackageName => BaseContext.PackageName;
	}
}
