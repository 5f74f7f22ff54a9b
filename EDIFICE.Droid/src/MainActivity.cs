/*
 * Hosts the Xamarin.Forms app in a single Android activity. OnCreate measures the screen in
 * density-independent units, then either hands startup to SplashActivity while the library is
 * still initialising, or loads App, hooks status-bar colour changes and schedules a daily service
 * alarm. OnResume tags the top views for UI tests and blocks use when animations are off or
 * background work is restricted. Permission requests and activity results each go through a
 * one-slot callback field that the matching Android result override runs once and clears. Exported
 * AutoTest_ methods let test tooling reach AutoTestUtils through Java, and OnDestroy undoes what
 * OnCreate set up.
 */
using System;

using System.Globalization;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using CasioEventLogger.Droid;
using CASIO_Lib;
using CASIO_Lib.Droid;
using CASIO_UI_Kit.Droid;
using Com.Adobe.Mobile;
using EDIFICE.Managers.AutoTest;
using EDIFICE.Resx;
using Java.Interop;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace EDIFICE.Droid
{
	/// <summary>
	/// SingleTask keeps one instance, so a relaunch arrives in OnNewIntent instead of creating a
	/// new activity. Listing ScreenSize and Orientation stops those changes from recreating the
	/// activity, and the screen is locked to portrait anyway.
	/// </summary>
	[Activity(Label = "EDIFICE", Name = "com.dordario.edificeconnected.MainActivity", Icon = "@mipmap/icon", Theme = "@style/MainTheme", 
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
		LaunchMode = Android.Content.PM.LaunchMode.SingleTask,
	    ScreenOrientation = ScreenOrientation.Portrait
    )]
    public class MainActivity : FormsAppCompatActivity, CasioApplicationActivity.IBundleHolder
    {
		#region field

		private readonly AndroidLog mLog = new AndroidLog();

		private CasioApplicationActivity mCasioApplication;
		private App mApp;
		/// <summary>
		/// Shared by RequestPermissions and RequestCalendarPermissions as a single slot, so a newer
		/// request replaces a pending callback; OnRequestPermissionsResult runs it once and then
		/// clears it.
		/// </summary>
		private Action mRequestPermissionsResultCallback;
		/// <summary>
		/// Single slot filled by StartActivityForResult(Intent, Action) and consumed once by
		/// OnActivityResult.
		/// </summary>
		private Action<Result, Intent> mResultCallback;

        /// <summary>
        /// Saved-state bundle from the last OnCreate that got past the splash check; this class
        /// acts as the IBundleHolder, so the helper in mCasioApplication reads it through Bundle.
        /// </summary>
        private Bundle mLastBundle;

		#endregion

		#region property

		public Bundle Bundle
        {
            get
            {
                return mLastBundle;
            }
        }

#endregion

		/// <summary>
		/// タイ暦計算時に発生するクラッシュを回避する。起動時の適当なタイミングで実行する
		/// </summary>
		private void InitThaiCalendarCrashFix() 
		{
			// ThaiBuddhistCalendar
			if (Java.Util.Locale.Default.Language == "th")
			{
				// The object is not kept; only its construction matters, and it happens for Thai
				// device locales only.
				var calendar = new System.Globalization.ThaiBuddhistCalendar();
			}

			// PersianCalendar UmAlQuraCalendar
			if (System.Environment.CurrentDirectory == "_never_POSSIBLE_")
			{
				var calendar = new System.Globalization.PersianCalendar();
				var um = new System.Globalization.UmAlQuraCalendar();
			}
		}

		protected override void OnCreate(Bundle bundle)
		{
			// Both layouts are assigned before base.OnCreate, which is the order the Forms
			// AppCompat activity expects.
			TabLayoutResource = Resource.Layout.Tabbar;
			ToolbarResource = Resource.Layout.Toolbar;

			base.OnCreate(bundle);

#region Adobeアナリティクス

            // Gives the analytics SDK's Config this activity as its context.
            Config.SetContext(this);

#endregion

			// Runs ahead of Forms.Init and the creation of App, so the calendar has been
			// constructed before shared code formats any date.
			InitThaiCalendarCrashFix();

			// Must come before new App(), because Forms.Init sets up the platform services the
			// shared App relies on.
			global::Xamarin.Forms.Forms.Init(this, bundle);

			// ========================================
			// 画面情報の描画可能サイズを取得

			int statusBarHeight = GetStatusBarHeight();

			int displayWidth = Resources.DisplayMetrics.WidthPixels;
			int displayHeight = Resources.DisplayMetrics.HeightPixels - statusBarHeight;//画面サイズには、statusBarの高さが含まれているので引く。

			float density = Resources.DisplayMetrics.Density;

			global::Android.Views.Display display = this.WindowManager.DefaultDisplay;
			global::Android.Graphics.Point realSize = new Android.Graphics.Point();
			global::Android.Graphics.Point displaySize = new Android.Graphics.Point();
			display.GetRealSize(realSize);
			display.GetSize(displaySize);

			// ========================================
			// DPI計算

			// x_DPI = (x_resolution * 160) / x_dpi

			App.__ScreenWidth = (displayWidth - 0.5f/* 切り上げ対応 */) / density;
			// Pixels become density-independent units. For example, a 1080-pixel width at density
			// 3.0 gives (1080 - 0.5) / 3 = 359.83. A 2280-pixel height minus a 72-pixel status bar
			// gives (2208 - 0.5) / 3 = 735.83.
			App.__ScreenHeight = (displayHeight - 0.5f/* 切り上げ対応 */) / density;

			// ========================================

			App.UpdateScreenType();

            MyApplication myApplication
                = this.Application as MyApplication;
			bool isWaiting = !myApplication.IsLibraryInitCompleted;

			mLog.Debug("MainActivity", string.Format("  isWaiting={0}",
													 isWaiting));

#region Splashでのアプリ起動対応

			// Android skips OnStart and OnResume after Finish is called inside OnCreate and goes
			// straight to OnDestroy, so this early exit never reaches the App.Model code in those
			// methods.
			if (isWaiting)
			{
				// スプラッシュ画面を表示し、そちらからアプリを起動させる

				Intent spIntent = new Intent(Android.App.Application.Context, typeof(SplashActivity));
				// NoAnimation hides the transition, so the hand-over to the splash screen is not
				// visible as a screen change.
				spIntent.AddFlags(ActivityFlags.NoAnimation);
				StartActivity(spIntent);
				this.Finish();
				// Returning here leaves mApp and mCasioApplication null, which OnDestroy checks
				// for.
				return;
			}

#endregion

            // From here on App.Model exists; OnDestroy treats a non-null mApp as the sign that
            // this setup ran.
            mApp = new App();
			LoadApplication(mApp);

            App.Model.NativeAppInterface = this.Application as INativeAppInterface;
            // Paired with the removal in OnDestroy, which happens before the model is disposed.
            App.Model.Navigation.OnStatusBarBackgroundChanged += this.Navigation_OnStatusBarBackgroundChanged;

            // Stored before the helper is created and given this object as its BundleHolder, so
            // Bundle already returns this launch's state.
            mLastBundle = bundle;

            mCasioApplication = new CasioApplicationActivity(this);
			mCasioApplication.BundleHolder = this;

            // 実演モード用
			if (!App.Model.IsDemoMode)
			{
				// 通知系で利用するServiceを登録

				var serviceIntent = new Intent();
				serviceIntent.SetClass(this, typeof(TimeAdjustmentPushService));

				PendingIntent serviceProvider;
				// The same intent with request code 0 yields an equal PendingIntent on every
				// launch, so AlarmManager replaces the earlier alarm instead of adding another
				// one.
				serviceProvider = PendingIntent.GetService(this, 0, serviceIntent, 0);

				// Only the time of day is set: the date stays today in the device time zone, and
				// the milliseconds keep their current value. The US locale keeps the calendar
				// Gregorian whatever the device language is.
				Java.Util.Calendar calendar = Java.Util.Calendar.GetInstance(Java.Util.Locale.Us);
				calendar.Set(Java.Util.CalendarField.HourOfDay, 13);
				calendar.Set(Java.Util.CalendarField.Minute, 0);
				calendar.Set(Java.Util.CalendarField.Second, 0);

                AlarmManager manager = (AlarmManager)GetSystemService(AlarmService);
				// Repeats about once a day from 13:00 local time; RtcWakeup wakes the device, and
				// the inexact variant lets the system shift delivery to batch alarms.
				manager.SetInexactRepeating(AlarmType.RtcWakeup,
					                       calendar.TimeInMillis, AlarmManager.IntervalDay, serviceProvider);
                }
            // Written only once, while the setting is still empty, so later launches keep the
            // first value.
            if (AppSettings.Instance.FirstInstallTimeForThai == string.Empty)
            {
                // en-US fixes the Gregorian calendar and the '/' separator; under a Thai current
                // culture, DateTime.ToString would write a Buddhist-era year.
                string now = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", new CultureInfo("en-US"));
                AppSettings.Instance.FirstInstallTimeForThai = now;
            }
        }

		/// <summary>
		/// Because of SingleTask, a relaunch while this activity exists lands here. The new intent
		/// goes only to the base and is not passed to SetIntent, so Intent still returns the first
		/// one.
		/// </summary>
		protected override void OnNewIntent(Intent intent)
		{
			base.OnNewIntent(intent);
		}

		protected override void OnDestroy()
		{
			mLog.Debug("MainActivity", "OnDestroy()");

			// Teardown runs in a fixed order: the helper is destroyed first, then demo mode is
			// left, the status-bar handler is removed and the model is disposed. Each part is
			// guarded, because the splash path leaves both fields null.
			if (mCasioApplication != null)
			{
				mCasioApplication.Destroy();
				mCasioApplication = null;
			}
            if (mApp != null)
            {
                App.Model.EscapeDemoMode(false);
                App.Model.Navigation.OnStatusBarBackgroundChanged -= this.Navigation_OnStatusBarBackgroundChanged;
                App.Model.Dispose();
                mApp = null;
            }

            base.OnDestroy();
        }

        protected override void OnStart()
        {
            base.OnStart();

#region 特定端末で画面が真っ白になる現象回避用の暫定対応

            // Runs on every start, including returns from the background. It leaves demo mode with
            // true when the demo page cannot be launched, whereas OnDestroy passes false.
            if (!new DependencyUtilsImpl().IsEnableLunchDemoModePage())
            {
                App.Model.EscapeDemoMode(true);
            }
#endregion
        }

        protected override void OnResume()
        {
            base.OnResume();

            //レイアウトで判定するグローバルレイアウトを抽出
            var rootView = FindViewById(Android.Resource.Id.Content) as ViewGroup;
            // The content view's first child is taken as the global layout; each view is tagged
            // only if it exists, so fewer children just means fewer labels.
            var globalView = (rootView.ChildCount > 0) ? rootView.GetChildAt(0) as ViewGroup : null;

            if (globalView != null)
            {
                // These ContentDescription strings act as fixed labels that UI tests can look up,
                // so changing them changes what the tests must search for.
                globalView.ContentDescription = "Child of ContentView";

                var globalView0 = (globalView.ChildCount > 0) ? globalView.GetChildAt(0) : null;
                if (globalView0 != null)
                {
                    //テストIDを孫の0番目へ設定
                    globalView0.ContentDescription = "Grandson0 of ContentView";
                }

                var globalView1 = (globalView.ChildCount > 1) ? globalView.GetChildAt(1) : null;
                if (globalView1 != null)
                {
                    //テストIDを孫の1番目へ設定
                    globalView1.ContentDescription = "Grandson1 of ContentView";
                }
            }

            //アニメーションスケールチェック
            if(Android.Provider.Settings.Global.GetFloat(ContentResolver, Android.Provider.Settings.Global.AnimatorDurationScale, 1.0f) < 0.1f)
                {
                // The scale defaults to 1.0 when unset. A value of 0, meaning animations are off,
                // falls below 0.1 and opens a dialog that back or an outside tap cannot cancel;
                // its OK button finishes the activity.
                new AndroidX.AppCompat.App.AlertDialog.Builder(this)
                    .SetCancelable(false)
                    .SetMessage(AppResources.the_app_cannot_be_launched_because_the_animation_is_turned_off)
                    .SetIcon(Android.Resource.Drawable.IcDialogAlert)
                    .SetPositiveButton(Android.Resource.String.Ok, delegate { Finish(); })
                    .Show();
                // Skips the background check, so only one blocking dialog can appear per resume.
                return;
                }

            //バックグラウンドアプリ制限チェック
            if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.P && (GetSystemService(Context.ActivityService) as Android.App.ActivityManager).IsBackgroundRestricted)
                {
				// IsBackgroundRestricted exists only from API 28 (P), and the && stops it from
				// being read on older versions. Both buttons open another screen and then finish
				// this activity.
				new AndroidX.AppCompat.App.AlertDialog.Builder(this)
                    .SetCancelable(false)
                    .SetTitle(AppResources.background_processing_is_not_available)
                    .SetMessage(AppResources.cancel_the_background_usage_restrictionset_the_battery_optimization_to_nonoptimal)
                    .SetIcon(Android.Resource.Drawable.IcDialogAlert)
                    .SetPositiveButton(AppResources.see_detailed_explanation_go_to_faq_site, delegate {
                            //FAQページへ遷移
                            string lang = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                            // lang picks the language of the support page; the full culture name
                            // is consulted only for Chinese.
                            string culture = System.Globalization.CultureInfo.CurrentUICulture.Name;

                            string uri;
                            switch (lang)
                            {
                                case "ja":
                                    uri = "https://support-jp.vendor.example/answer.php?cid=002001019001&qid=127021";
                                    break;
                                case "en":
                                    uri = "https://support.vendor.example/en/support/answer.php?cid=009001019001&qid=97459";
                                    break;
                                case "zh":
                                    // Chinese needs the full name to choose between the Simplified
                                    // and Traditional pages. Any other Chinese name, for example
                                    // "zh-HK", and any unlisted language fall back to the English
                                    // page.
                                    switch (culture)
                                    {
                                        case "zh-Hans":
                                        case "zh-CN":
                                            uri = "https://support.vendor.example/cn/support/answer.php?cid=009001019001&qid=97459";
                                            break;
                                        case "zh-Hant":
                                        case "zh-TW":
                                            uri = "https://support.vendor.example/tw/support/answer.php?cid=009001019001&qid=97459";
                                            break;
                                        default:
                                            uri = "https://support.vendor.example/en/support/answer.php?cid=009001019001&qid=97459";
                                            break;
                                    }
                                    break;
                                case "fr":
                                    uri = "https://support.vendor.example/fr/support/answer.php?cid=009001019001&qid=97459";
                                    break;
                                case "de":
                                    uri = "https://support.vendor.example/de/support/answer.php?cid=009001019001&qid=97459";
                                    break;
                                case "it":
                                    uri = "https://support.vendor.example/it/support/answer.php?cid=009001019001&qid=97459";
                                    break;
                                case "es":
                                    uri = "https://support.vendor.example/es/support/answer.php?cid=009001019001&qid=97459";
                                    break;
                                case "pt":
                                    uri = "https://support.vendor.example/pt/support/answer.php?cid=009001019001&qid=97459";
                                    break;
                                case "ko":
                                    uri = "https://support.vendor.example/ko/support/answer.php?cid=009001019001&qid=97459";
                                    break;
                                case "ru":
                                    uri = "https://support.vendor.example/ru/support/answer.php?cid=009001019001&qid=97459";
                                    break;
                                case "ar":
                                    uri = "https://support.vendor.example/ar/support/answer.php?cid=009001019001&qid=97459";
                                    break;
                                default:
                                    uri = "https://support.vendor.example/en/support/answer.php?cid=009001019001&qid=97459";
                                    break;
                            }
                            // Opens the page in whichever app handles ACTION_VIEW for the link,
                            // then closes this activity.
                            Intent intentFAQ = new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri));
                            StartActivity(intentFAQ);
                            Finish();
                        })
                    .SetNeutralButton(AppResources.to_smartphone_settings, delegate {
                            //バックグラウンド処理設定画面へ遷移
                            //アプリ情報設定表示
                            Intent intentBG = new Intent("android.settings.APPLICATION_DETAILS_SETTINGS", Android.Net.Uri.Parse("package:" + this.PackageName));
                            // The package: URI opens this app's own details screen in system
                            // settings, where background and battery limits can be changed.
                            StartActivity(intentBG);
                            Finish();
                        })
                    .Show();
                }
        }

		private int GetStatusBarHeight()
		{
			int statusBarHeight = 0;
			// Looks up the platform's status_bar_height dimension. GetIdentifier returns 0 when
			// the resource is missing, so the height stays 0 and OnCreate uses the full display
			// height.
			int identifier = Resources.GetIdentifier("status_bar_height", "dimen", "android");
			if (identifier > 0)
			{
				statusBarHeight = Resources.GetDimensionPixelSize(identifier);
			}
			return statusBarHeight;
		}

		#region イベント

		private void Navigation_OnStatusBarBackgroundChanged(bool statusBarBgVisible)
		{
			// true paints the model's colour behind the status bar; false makes the status bar
			// transparent.
			if (statusBarBgVisible)
			{
				ShowStatusBarBackground();
			}
			else
			{
				HideStatusBarBackground();
			}
		}

		private void ShowStatusBarBackground()
		{
			if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
			{
				// SetStatusBarColor takes effect only when the window draws system-bar backgrounds
				// and TranslucentStatus is cleared, so both flags are set first.
				Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
				Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
				var color = App.Model.Navigation.StatusBarBackgroundColor;
				// Forms colour channels run from 0 to 1 and are scaled and truncated to 0–255, so
				// 0.5 becomes 127. The three-argument Color is opaque, so the Forms alpha is
				// dropped.
				Window.SetStatusBarColor(new Android.Graphics.Color(
						(int)(color.R * 255d),
						(int)(color.G * 255d),
						(int)(color.B * 255d)));
			}
		}

		private void HideStatusBarBackground()
		{
			if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
			{
				Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
				Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
				// Uses the same flag setup as ShowStatusBarBackground, with a fully transparent
				// colour.
				Window.SetStatusBarColor(Android.Graphics.Color.Transparent);
			}
		}

		#endregion

		#region 外部アプリケーションへの委譲

		/// <summary>
		/// Below Android 6.0 permissions are granted at install time, so nothing is requested and
		/// the callback is not stored.
		/// </summary>
		public void RequestPermissions(Action resultCallback)
		{
			//M：Android 6.0 以降で許可を行う
			if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.M)
			{
				//パーミッションを保持
				mRequestPermissionsResultCallback = resultCallback;

				// Fine location is asked for only while the setting is not yet true. It is set to
				// true right after, so every later call checks storage alone.
				string[] permissions;
				//各画面でパーミッションを保持するように処理を統一するためにここで簡易的に制御
				if (AppSettings.Instance.IsShowAccessFineLocationPermission == true)
				{
					permissions = new string[] {
						Android.Manifest.Permission.WriteExternalStorage,
					};
				}
				else
				{
					 permissions = new string[] {
						Android.Manifest.Permission.WriteExternalStorage,
						Android.Manifest.Permission.AccessFineLocation,
					 };
				}
                AppSettings.Instance.IsShowAccessFineLocationPermission = true;

                //全てのパーミッションが許可かチェック
                foreach (var permission in permissions)
				{
					//権限のチェック
					if (CheckSelfPermission(permission) != Permission.Granted)
					{ 
						//リクエスト要求
						RequestPermissions(permissions, 0);
						// The whole set is requested with code 0 as soon as one permission is
						// missing, and the method returns so that only one request is made. The
						// answer comes back through OnRequestPermissionsResult.
						return;
					}
				}
			}
		}

        /// <summary>
        /// The callback runs with the system's permission result, or at once when every permission
        /// is already granted; a pending one is replaced.
        /// </summary>
        public void RequestCalendarPermissions(Action resultCallback)
        {
            //M：Android 6.0 以降で許可を行う
            if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                //パーミッションを保持
                mRequestPermissionsResultCallback = resultCallback;

                // Read and write are checked and requested together as one set.
                var permissions = new string[] {
                    Android.Manifest.Permission.ReadCalendar,
                    Android.Manifest.Permission.WriteCalendar,
                };

                //全てのパーミッションが許可かチェック
                foreach (var permission in permissions)
                {
                    //権限のチェック
                    if (CheckSelfPermission(permission) != Permission.Granted)
                    {
                        //リクエスト要求
                        RequestPermissions(permissions, 0);
                        return;
                    }
                }
                // Calls the result override directly with null grantResults, so that override must
                // not read them on this path.
                OnRequestPermissionsResult(0, permissions, null);
            }
        }

        /// <summary>
        /// コールバック
        /// </summary>
        /// <param name="requestCode"></param>
        /// <param name="permissions"></param>
        /// <param name="grantResults"></param>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            //親コールバック
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            //パーミッションの許可要求を要求元に通知
            if (mRequestPermissionsResultCallback != null)
            {
                // The callback receives no results, so whether access was granted has to be
                // checked again. It runs for any request code and is then cleared, so it fires
                // only once.
                mRequestPermissionsResultCallback();
                mRequestPermissionsResultCallback = null;
            }
        }

        public void StartActivityForResult(Intent intent, Action<Result, Intent> resultCallback)
		{
			//リザルトコードを保持
			mResultCallback = resultCallback;

			// Always uses request code 0 and overwrites any pending callback, so only one request
			// for a result can be outstanding at a time.
			StartActivityForResult(intent, 0);
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			//親コールバック
			base.OnActivityResult(requestCode, resultCode, data);

			//アクティビティ結果を要求元に通知
            if (mResultCallback != null)
			{
                // Runs for whatever request code arrives, then empties the slot so the same
                // callback is not called twice.
                mResultCallback(resultCode, data);
				mResultCallback = null;
			}
		}

		#endregion


        #region 自動テスト用メソッド

		/// <summary>
		/// Export publishes each method to Java under the given name so test tooling can call it on
		/// the running activity. The string parameter goes unused wherever the helper takes no
		/// argument.
		/// </summary>
		[Export("AutoTest_RunningMode")]
		public string AutoTest_RunningMode(string value)
		{
            return AutoTestUtils.AutoTest_RunningMode();
        }

		[Export("AutoTest_SetRunningMode")]
		public string AutoTest_SetRunningMode(string watchModel)
		{
			return AutoTestUtils.AutoTest_SetRunningMode(watchModel);
		}

        [Export("AutoTest_ResetRunningMode")]
        public string AutoTest_ResetRunningMode(string value)
        {
            return AutoTestUtils.AutoTest_ResetRunningMode();
        }

        [Export("AutoTest_RegisteredWatch")]
        public string AutoTest_RegisteredWatch(string watchModel, string watchId)
        {
            return AutoTestUtils.AutoTest_RegisteredWatch(watchModel, watchId);
        }

        [Export("AutoTest_OnNewWatchFound")]
        public string AutoTest_OnNewWatchFound(string watchModel, string watchId)
        {
            return AutoTestUtils.AutoTest_OnNewWatchFound(watchModel, watchId);
        }
		
        [Export("AutoTest_OnNewWatchNotFound")]
        public string AutoTest_OnNewWatchNotFound(string value)
        {
            return AutoTestUtils.AutoTest_OnNewWatchNotFound();
        }

        [Export("AutoTest_ConnectNewWatch")]
        public string AutoTest_ConnectNewWatch(string watchModel, string watchId)
        {
			// The three ConnectNewWatch exports differ only in the two flags: true/false here,
			// false/false for Failed and false/true for FailedButRegistered.
			return AutoTestUtils.AutoTest_ConnectNewWatch(watchModel, watchId, true, false);
        }

		[Export("AutoTest_ConnectNewWatchFailed")]
		public string AutoTest_ConnectNewWatchFailed(string watchModel, string watchId)
		{
			return AutoTestUtils.AutoTest_ConnectNewWatch(watchModel, watchId, false, false);
		}

		[Export("AutoTest_ConnectNewWatchFailedButRegistered")]
		public string AutoTest_ConnectNewWatchFailedButRegistered(string watchModel, string watchId)
		{
			return AutoTestUtils.AutoTest_ConnectNewWatch(watchModel, watchId, false, true);
		}
		
        [Export("AutoTest_ConnectingWatch")]
        public string AutoTest_ConnectingWatch(string watchModel, string watchId)
        {
            return AutoTestUtils.AutoTest_ConnectingWatch(watchModel, watchId, false);
        }
		
        [Export("AutoTest_ConnectedWatch")]
        public string AutoTest_ConnectedWatch(string watchModel, string watchId)
        {
			// The three ConnectedWatch exports pass the same 3 and differ only in the two flags:
			// true/false here, false/false for Failed and false/true for FailedAndUnregistered.
			return AutoTestUtils.AutoTest_ConnectedWatch(watchModel, watchId, true, false, 3);
        }

		[Export("AutoTest_ConnectedWatchFailed")]
		public string AutoTest_ConnectedWatchFailed(string watchModel, string watchId)
		{
			return AutoTestUtils.AutoTest_ConnectedWatch(watchModel, watchId, false, false, 3);
		}

		[Export("AutoTest_ConnectedWatchFailedAndUnregistered")]
		public string AutoTest_ConnectedWatchFailedAndUnregistered(string watchModel, string watchId)
		{
			return AutoTestUtils.AutoTest_ConnectedWatch(watchModel, watchId, false, true, 3);
		}

		[Export("AutoTest_DisconnectWatch")]
        public string AutoTest_DisconnectWatch(string watchModel, string watchId)
        {
            return AutoTestUtils.AutoTest_DisconnectWatch(watchModel, watchId);
        }

        [Export("AutoTest_ManualSynchroTime")]
        public string AutoTest_ManualSynchroTime(string watchModel, string watchId)
        {
            return AutoTestUtils.AutoTest_ManualSynchroTime(watchModel, watchId);
        }
		
        [Export("AutoTest_AutoSynchroTime")]
        public string AutoTest_AutoSynchroTime(string watchModel, string watchId)
        {
            return AutoTestUtils.AutoTest_AutoSynchroTime(watchModel, watchId);
        }
		
        [Export("AutoTest_FindPhone")]
        public string AutoTest_FindPhone(string watchModel, string watchId)
        {
            return AutoTestUtils.AutoTest_FindPhone(watchModel, watchId);
        }
				
        [Export("AutoTest_WriteSettingsFailed")]
        public string AutoTest_WriteSettingsFailed(string value)
        {
            return AutoTestUtils.AutoTest_WriteSettingsFailed();
        }
		
        [Export("AutoTest_WriteSettingsMovingHand")]
        public string AutoTest_WriteSettingsMovingHand(string value)
        {
            return AutoTestUtils.AutoTest_WriteSettingsMovingHand();
        }
		
        [Export("AutoTest_SetTimeAdjustmentHistoriesOnCurrentConnectingWatch")]
		public string AutoTest_SetTimeAdjustmentHistoriesOnCurrentConnectingWatch(int count)
        {
            // count arrives as an int through Java, so the caller must send a number rather than
            // text; the same holds for batteryLevel below.
            return AutoTestUtils.AutoTest_SetTimeAdjustmentHistoriesOnCurrentConnectingWatch(count);
        }

        [Export("AutoTest_SetCheckBatteryResultChargeWarning")]
        public string AutoTest_SetCheckBatteryResultChargeWarning(string value)
        {
            // The ChargeWarning variant passes false and the AndSupport variant passes true; the
            // solar-cell pair below follows the same pattern.
            return AutoTestUtils.AutoTest_SetCheckBatteryResult(false);
        }

        [Export("AutoTest_SetCheckBatteryResultChargeWarningAndSupport")]
        public string AutoTest_SetCheckBatteryResultChargeWarningAndSupport(string value)
        {
            return AutoTestUtils.AutoTest_SetCheckBatteryResult(true);
        }
		
        [Export("AutoTest_SetCheckSolarCellResultChargeWarning")]
        public string AutoTest_SetCheckSolarCellResultChargeWarning(string value)
        {
            return AutoTestUtils.AutoTest_SetCheckSolarCellResult(false);
        }
		
        [Export("AutoTest_SetCheckSolarCellResultChargeWarningAndSupport")]
        public string AutoTest_SetCheckSolarCellResultChargeWarningAndSupport(string value)
        {
            return AutoTestUtils.AutoTest_SetCheckSolarCellResult(true);
        }
		
        [Export("AutoTest_SetCheckMagneticFieldResult")]
        public string AutoTest_SetCheckMagneticFieldResult(string value)
        {
            return AutoTestUtils.AutoTest_SetCheckMagneticFieldResult();
        }
		
        [Export("AutoTest_SetBatteryLevelOnCurrentConnectingWatch")]
		public string AutoTest_SetBatteryLevelOnCurrentConnectingWatch(int batteryLevel)
        {
            return AutoTestUtils.AutoTest_SetBatteryLevelOnCurrentConnectingWatch(batteryLevel);
		}
		
        [Export("AutoTest_BleStatus")]
        public string AutoTest_BleStatus(string value)
        {
            return AutoTestUtils.AutoTest_BleStatus();
		}

        [Export("AutoTest_BleOff")]
        public string AutoTest_BleOff(string value)
        {
            return AutoTestUtils.AutoTest_BleOff();
		}
		
        [Export("AutoTest_BleOn")]
        public string AutoTest_BleOn(string value)
        {
            return AutoTestUtils.AutoTest_BleOn();
		}

		[Export("AutoTest_CultureInfo")]
		public string AutoTest_CultureInfo(string value)
		{
            return AutoTestUtils.AutoTest_CultureInfo();
		}

		[Export("AutoTest_SetCultureInfo")]
		public string AutoTest_SetCultureInfo(string cultureName)
		{
			// cultureName is passed through unchanged; AutoTest_CultureInfo and
			// AutoTest_SetNextCultureInfo ignore their parameter.
			return AutoTestUtils.AutoTest_SetCultureInfo(cultureName);
		}

		[Export("AutoTest_SetNextCultureInfo")]
		public string AutoTest_SetNextCultureInfo(string value)
		{
            return AutoTestUtils.AutoTest_SetNextCultureInfo();
		}

		[Export("AutoTest_SetNextTransmitWatchData")]
		public string AutoTest_SetNextTransmitWatchData(string value)
		{
            return AutoTestUtils.AutoTest_SetNextTransmitWatchData();
		}

        [Export("AutoTest_SetCountryCode")]
		public string AutoTest_SetCountryCode(string countryCode)
        {
            // countryCode is passed through unchanged, while AutoTest_GetCountryCode ignores its
            // parameter.
            return AutoTestUtils.AutoTest_SetCountryCode(countryCode);
        }

		[Export("AutoTest_GetCountryCode")]
		public string AutoTest_GetCountryCode(string value)
		{
            return AutoTestUtils.AutoTest_GetCountryCode();
		}

        #endregion
    }
}
