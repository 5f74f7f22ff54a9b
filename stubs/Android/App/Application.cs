// Stand-in for Mono.Android's Android.App.Application: the app's process-wide object, with the
// activity lifecycle callbacks it registers.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
	public class Application : ContextWrapper
	{
		private static Context mContext;
		private readonly List<IActivityLifecycleCallbacks> mCallbacks = new List<IActivityLifecycleCallbacks>();

		public Application() : base((Context)null)
		{
		}

		protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>The application context of the process (what the host set with SetContext).</summary>
		public static Context Context => mContext;

		/// <summary>For the host: makes the app object the process's application context, as Android does at process start.</summary>
		public static void SetContext(Context context)
		{
			mContext = context;
		}

		public virtual void OnCreate()
		{
		}

		public virtual void OnTerminate()
		{
		}

		public virtual void OnLowMemory()
		{
		}

		public virtual void OnTrimMemory([GeneratedEnum] TrimMemory level)
		{
		}

		public virtual void OnConfigurationChanged(Configuration newConfig)
		{
		}

		public virtual void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
		{
			lock (mCallbacks)
			{
				mCallbacks.Add(callback);
			}
		}

		public virtual void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
		{
			lock (mCallbacks)
			{
				mCallbacks.Remove(callback);
			}
		}

		internal void DispatchActivityEvent(Action<IActivityLifecycleCallbacks> call)
		{
			IActivityLifecycleCallbacks[] callbacks;
			lock (mCallbacks)
			{
				callbacks = mCallbacks.ToArray();
			}
			foreach (var callback in callbacks)
			{
				call(callback);
			}
		}

		public interface IActivityLifecycleCallbacks : IJavaObject
		{
			void OnActivityCreated(Activity activity, Bundle savedInstanceState);

			void OnActivityStarted(Activity activity);

			void OnActivityResumed(Activity activity);

			void OnActivityPaused(Activity activity);

			void OnActivityStopped(Activity activity);

			void OnActivitySaveInstanceState(Activity activity, Bundle outState);

			void OnActivityDestroyed(Activity activity);
		}
	}
}
