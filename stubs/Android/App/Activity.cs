// Stand-in for Mono.Android's Android.App.Activity: a screen of the app with its window and lifecycle.
// The lifecycle methods are protected as on Android; the host drives them through the Perform* methods,
// and the base methods report to the application's lifecycle callbacks as android.app.Activity does.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	public enum Result
	{
		Canceled = 0,
		FirstUser = 1,
		Ok = -1
	}

	public class Activity : ContextThemeWrapper
	{
		private Application mApplication;
		private Window mWindow;
		private readonly List<(string[] permissions, int requestCode)> mPermissionRequests = new List<(string[], int)>();
		private readonly List<(Intent intent, int requestCode)> mResultRequests = new List<(Intent, int)>();

		public Activity()
		{
		}

		protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>For the host: attaches the activity to the app before PerformCreate.</summary>
		public void Attach(Application application)
		{
			mApplication = application;
		}

		public Application Application => mApplication ?? Application.Context as Application;

		public virtual ComponentName ComponentName => new ComponentName(PackageName, ComponentName.ClassNameOf(GetType()));

		public virtual Window Window => mWindow ?? (mWindow = new PhoneWindow(this));

		public virtual IWindowManager WindowManager => GetSystemService(WindowService) as IWindowManager;

		public virtual bool IsFinishing { get; private set; }

		public virtual bool IsDestroyed { get; private set; }

		/// <summary>The permission requests the activity made, in order, for the host to answer (OnRequestPermissionsResult).</summary>
		public IReadOnlyList<(string[] permissions, int requestCode)> PermissionRequests => mPermissionRequests;

		/// <summary>The intents started for a result, in order, for the host to answer (OnActivityResult).</summary>
		public IReadOnlyList<(Intent intent, int requestCode)> ResultRequests => mResultRequests;

		public virtual View FindViewById(int id) => Window.FindViewById(id);

		/// <summary>Makes the view the activity's content (the only child of the content frame).</summary>
		public virtual void SetContentView(View view)
		{
			var content = (ViewGroup)Window.FindViewById(Android.Resource.Id.Content);
			content.RemoveAllViews();
			content.AddView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
		}

		public virtual void Finish()
		{
			IsFinishing = true;
		}

		/// <summary>The back key: by default the activity finishes.</summary>
		public virtual void OnBackPressed()
		{
			Finish();
		}

		public virtual void StartActivityForResult(Intent intent, int requestCode)
		{
			mResultRequests.Add((intent, requestCode));
			StartActivity(intent);
		}

		public void RequestPermissions(string[] permissions, int requestCode)
		{
			mPermissionRequests.Add((permissions, requestCode));
		}

		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
		{
		}

		/// <summary>For the host: the user answered a request; Android keeps what was allowed and hands the result to the activity on the main thread.</summary>
		public void PerformRequestPermissionsResult(int requestCode, string[] permissions, bool allowed)
		{
			var results = new Permission[permissions.Length];
			for (int i = 0; i < permissions.Length; i++)
			{
				if (allowed)
				{
					ContextImpl.Process.Grant(permissions[i]);
				}
				results[i] = CheckSelfPermission(permissions[i]);
			}
			AndroidHost.MainQueue.Post(() => OnRequestPermissionsResult(requestCode, permissions, results));
		}

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
			Application?.DispatchActivityEvent(c => c.OnActivityCreated(this, savedInstanceState));
		}

		protected virtual void OnStart()
		{
			Application?.DispatchActivityEvent(c => c.OnActivityStarted(this));
		}

		protected virtual void OnResume()
		{
			Application?.DispatchActivityEvent(c => c.OnActivityResumed(this));
		}

		protected virtual void OnPause()
		{
			Application?.DispatchActivityEvent(c => c.OnActivityPaused(this));
		}

		protected virtual void OnStop()
		{
			Application?.DispatchActivityEvent(c => c.OnActivityStopped(this));
		}

		protected virtual void OnDestroy()
		{
			Application?.DispatchActivityEvent(c => c.OnActivityDestroyed(this));
		}

		protected virtual void OnNewIntent(Intent intent)
		{
		}

		protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
		}

		public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

		public void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

		public void PerformStart() => OnStart();

		public void PerformResume() => OnResume();

		public void PerformPause() => OnPause();

		public void PerformStop() => OnStop();

		public void PerformDestroy()
		{
			OnDestroy();
			IsDestroyed = true;
		}
	}

	public abstract class Service : ContextWrapper
	{
		protected Service() : base((Context)null)
		{
		}

		public virtual void OnCreate()
		{
		}

		public virtual void OnDestroy()
		{
		}

		/// <summary>A start request (Context.StartService, or a PendingIntent of GetService firing).</summary>
		public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
		{
			return StartCommandResult.Sticky;
		}

		/// <summary>The service asks to be stopped; Android then calls OnDestroy.</summary>
		public void StopSelf()
		{
			OnDestroy();
		}

		public abstract IBinder OnBind(Intent intent);
	}

	public enum StartCommandResult
	{
		NotSticky = 2,
		Sticky = 1,
		RedeliverIntent = 3
	}

	[Flags]
	public enum StartCommandFlags
	{
		Redelivery = 1,
		Retry = 2
	}
}
