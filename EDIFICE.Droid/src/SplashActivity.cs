using System;
using Android.App;
using Android.Content;
using Android.OS;
using CASIO_Lib.Droid;

namespace EDIFICE.Droid
{
	/// <summary>
	/// MainActivity hands over to this screen while the watch library is still initialising. It
	/// checks MyApplication.IsLibraryInitCompleted on the main looper until it is set, then starts
	/// MainActivity again and closes.
	/// </summary>
	[Activity(Label = "EDIFICE", Name = "com.dordario.edificeconnected.SplashActivity", Icon = "@mipmap/icon", Theme = "@style/MainTheme")]
	public class SplashActivity : Activity
	{
		private const long POLLING_INTERVAL_MSEC = 100;

		private readonly AndroidLog mLog = new AndroidLog();
		private Handler mHandler;
		private bool mIsStarted;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			mHandler = new Handler(Looper.MainLooper);

			// MyApplication skips LibraryInit while the app is restricted in the background; it is
			// tried again here, and it throws while the restriction lasts.
			var myApplication = this.Application as MyApplication;
			if (!myApplication.IsLibraryInitCalled)
			{
				try
				{
					myApplication.LibraryInit();
				}
				catch (InvalidOperationException e)
				{
					mLog.Debug(nameof(SplashActivity), $"LibraryInit() failed: {e.Message}");
				}
			}
		}

		protected override void OnResume()
		{
			base.OnResume();

			mHandler.Post(CheckLibraryInitCompleted);
		}

		private void CheckLibraryInitCompleted()
		{
			if (mIsStarted || IsFinishing)
			{
				return;
			}

			var myApplication = this.Application as MyApplication;
			if (!myApplication.IsLibraryInitCompleted)
			{
				mHandler.PostDelayed(CheckLibraryInitCompleted, POLLING_INTERVAL_MSEC);
				return;
			}

			mLog.Debug(nameof(SplashActivity), "library init completed, starting MainActivity");
			mIsStarted = true;

			Intent intent = new Intent(this, typeof(MainActivity));
			intent.AddFlags(ActivityFlags.NoAnimation);
			StartActivity(intent);
			Finish();
		}
	}
}
