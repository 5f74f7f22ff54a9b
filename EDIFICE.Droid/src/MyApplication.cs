/*
 * Runs as the process-wide Android application object. It writes lifecycle, memory, connectivity,
 * screen and power events to the event log, starts the native library, and shows or hides a
 * floating overlay button for demo mode. OnCreate registers the unhandled-exception handler, the
 * activity lifecycle callbacks and the library completion handler, calls LibraryInit unless API
 * 28+ reports background restriction, and registers the network and system receivers last;
 * OnTerminate undoes most of this in reverse. The BLE manager and UTC city are set up only after
 * DroidLibrary raises OnInitCompleted. The overlay is driven by a requested flag set through
 * HandleCommand, by the view field itself, and by static resumed/paused counters that decide when
 * it may be attached.
 */
#define __LOG_EXCEPTION__

using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Widget;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Runtime;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using CASIO_Lib;
using CASIO_UI_Kit;
using CasioEventLogger;
using Android.Net;
using CASIO_Lib.Droid;
using Java.Util.Concurrent;
using System.Diagnostics;
using AndroidApp = Android.App.Application;
using AndroidResource = Android.Resource;
using Android.Content.Res;
using AndroidConfiguration = Android.Content.Res.Configuration;
using View = Android.Views.View;
using AndroidR = EDIFICE.Droid.Resource;
using Activity = Android.App.Activity;

namespace EDIFICE.Droid
{
    /// <summary>
    /// The attribute makes this class the app's Application entry, so Android creates it before any
    /// activity and calls the lifecycle overrides below.
    /// </summary>
    [Application]
    public class MyApplication : AndroidApp, AndroidApp.IActivityLifecycleCallbacks, INativeAppInterface
    {
        #region フィールド・プロパティ
        static readonly string Tag = "EDIFICE.Droid.MyApplication";

        /// <summary>
        /// Both counters only ever increase, and foreground means more resumes than pauses. For
        /// example, A resumes (1,0) and is in the foreground; A pauses (1,1) and is not; B resumes
        /// (2,1) and is again. Being static, they are shared by the static
        /// IsApplicationInForeground.
        /// </summary>
        static int mResumed = 0;
        static int mPaused = 0;
        /// <summary>
        /// Keyed by activity class name. A second instance of the same class is not added while the
        /// first is recorded, and destroying either instance removes the shared entry.
        /// </summary>
        static Dictionary<string, Android.App.Activity> mFlightLogActivities = new Dictionary<string, Android.App.Activity>();

        /// <summary>
        /// Init is called from LibraryInit, and its OnInitCompleted event drives
        /// OnLibraryInitCompleted.
        /// </summary>
        internal readonly AndroidLibrary DroidLibrary = new AndroidLibrary();
        private readonly AndroidLog mLog = new AndroidLog();
        /// <summary>
        /// The same entry object is refilled for every lifecycle record. Each use therefore starts
        /// with Info.Clear(), so keys such as Activity or Pid from an earlier record do not carry
        /// into the next one.
        /// </summary>
        private readonly CasioEventLog mEventLog4LifeCycle = new CasioEventLog() { Source = "OS", Target = "MyApplication", Level = CasioEventLogLevel.Info };

        /// <summary>
        /// Stays null until library initialization completes; SetEnabledWaitForConnection returns
        /// early while it is null.
        /// </summary>
        private AndroidBLEManager mBLEManager;
        private City mUTCCity;
        private readonly uint UTC_CITY_NO;
        /// <summary>
        /// Non-null exactly while the overlay view is attached to the window manager. Resume and
        /// Pause test it so the view is neither added twice nor removed twice.
        /// </summary>
        private LinearLayout mDemoEscapeButton;
        /// <summary>
        /// Handed to the BLE manager together with the connection result in OnWatchConnection, then
        /// cleared.
        /// </summary>
        private string mConnectionWaitedWatchIdentifier;

        /// <summary>
        /// Raised with DemoEscapeButtonClick when the overlay is tapped; cleared when MainActivity
        /// is destroyed.
        /// </summary>
        public event NativeAppEventHandlerImpl AppEventHandler;

        /// <summary>
        /// Goes up on each resume and down on each stop, but never below zero; it is reset to 0 in
        /// OnCreate.
        /// </summary>
        private int CountVisibleActivities { get; set; }

        // 通信復旧時にイベント通知する
        private IExecutorService mExecutor = Executors.NewSingleThreadExecutor();
        /// <summary>
        /// Only one of these is set, depending on the SDK branch taken in RegisterNetworkCallback;
        /// UnregisterNetworkCallback relies on the same branch to pick the matching field.
        /// </summary>
        private ConnectivityManager mConnectivityManager = null;
        private MyNetworkReceiver mNetworkReceiver = null;
        private MyNetworkCallback mNetworkCallback = null;
        private SystemEventReceiver mSystemEventReceiver = null;
        /// <summary>
        /// Created only inside SetVmPolicy, so it stays null when that call is compiled out.
        /// </summary>
        private MyVmViolationListener mMyVmViolationListener = null;

        /// <summary>
        /// The requested overlay state set by the Start/Stop commands. Whether the view is actually
        /// shown also depends on foreground state and is held by mDemoEscapeButton.
        /// </summary>
        private bool IsDemoEscapeButtonActive { get; set; }
        public static bool IsApplicationInForeground()
        {
            return mResumed > mPaused;
        }
        /// <summary>
        /// Set only after DroidLibrary.Init returns, so a LibraryInit call that throws leaves this
        /// false and can be retried.
        /// </summary>
        public bool IsLibraryInitCalled { get; private set; }
        public bool IsLibraryInitCompleted { get; private set; }
        #endregion

        #region コンストラクタ・デストラクタ
        /// <summary>
        /// Constructor the Xamarin.Android runtime uses to wrap the Java application instance it
        /// creates.
        /// </summary>
        public MyApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        #endregion

        #region 通信復旧時にイベント通知する
        /// <summary>
        /// Below API 23 the legacy connectivity broadcast is used. From API 23 a NetworkCallback is
        /// registered for networks that have both Internet and Validated capabilities, so its
        /// callbacks concern networks with checked internet access.
        /// </summary>
        private void RegisterNetworkCallback()
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.M)
            {
                mNetworkReceiver = new MyNetworkReceiver();
                RegisterReceiver(mNetworkReceiver, new IntentFilter(ConnectivityManager.ConnectivityAction));
            }
            else
            {
                NetworkRequest request = new NetworkRequest.Builder()
                    .AddCapability(NetCapability.Internet)
                    .AddCapability(NetCapability.Validated)
                    .Build();
                mNetworkCallback = new MyNetworkCallback();
                mConnectivityManager = GetSystemService(ConnectivityService) as ConnectivityManager;
                mConnectivityManager.RegisterNetworkCallback(request, mNetworkCallback);
            }
        }

        /// <summary>
        /// Takes the same SDK branch as registration. Because the SDK level cannot change at
        /// runtime, the field released here is the one that was set.
        /// </summary>
        private void UnregisterNetworkCallback()
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.M)
            {
                UnregisterReceiver(mNetworkReceiver);
                mNetworkReceiver = null;
            }
            else
            {
                mConnectivityManager.UnregisterNetworkCallback(mNetworkCallback);
                mConnectivityManager = null;
                mNetworkCallback = null;
            }
        }

        /// <summary>
        /// One receiver instance is registered once per action. UnregisterReceiver removes every
        /// filter registered for that receiver, so a single call in UnregisterSystemEventReceiver
        /// undoes all four.
        /// </summary>
        private void RegisterSystemEventReceiver()
        {
            mSystemEventReceiver = new SystemEventReceiver();
            RegisterReceiver(mSystemEventReceiver, new IntentFilter(Intent.ActionScreenOn));
            RegisterReceiver(mSystemEventReceiver, new IntentFilter(Intent.ActionScreenOff));
            RegisterReceiver(mSystemEventReceiver, new IntentFilter(PowerManager.ActionDeviceIdleModeChanged));
            RegisterReceiver(mSystemEventReceiver, new IntentFilter(PowerManager.ActionPowerSaveModeChanged));
        }

        private void UnregisterSystemEventReceiver()
        {
            UnregisterReceiver(mSystemEventReceiver);
            mSystemEventReceiver = null;
        }
        #endregion

        #region StrictMode
        /// <summary>
        /// Compiled in only when DETECT_VM_VIOLATION is defined. Every VM policy violation is
        /// reported to the listener on mExecutor's single background thread instead of the calling
        /// thread.
        /// </summary>
        [Conditional("DETECT_VM_VIOLATION")]
        private void SetVmPolicy()
        {
            mMyVmViolationListener = new MyVmViolationListener();
            StrictMode.SetVmPolicy(new StrictMode.VmPolicy.Builder().DetectAll().PenaltyListener(mExecutor, mMyVmViolationListener).Build());
        }
        #endregion

        /// <summary>
        /// Order matters here. The exception handler is attached first so failures in later setup
        /// are logged, and Forms.Init runs before ViewUtils and DependencyService are used.
        /// Lifecycle callbacks are registered before any activity exists, so the resume/pause
        /// counters start at zero.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();

            mLog.Debug(nameof(MyApplication), $"OnCreate()");

            RegisterUnhandledExceptionEventHandler();

            Forms.Init(this, null);

            // Writes a start marker and then the OnCreate entry; OnTerminate writes the matching
            // end marker as its last record.
            mEventLog4LifeCycle.Info.Clear();
            mEventLog4LifeCycle.Info["LifeCycle"] = "==V====V====V====V====V==";
            CasioEventLoggerUtil.GetLogger().AddEventLog(mEventLog4LifeCycle);

            mEventLog4LifeCycle.Info.Clear();
            mEventLog4LifeCycle.Info["LifeCycle"] = nameof(OnCreate);
            CasioEventLoggerUtil.GetLogger().AddEventLog(mEventLog4LifeCycle);

            ViewUtils.Init(ApplicationContext);
            CountVisibleActivities = 0;
            IsDemoEscapeButtonActive = false;

            RegisterActivityLifecycleCallbacks(this);
            // Subscribed before LibraryInit is called, so the completion handler is attached
            // whenever the library raises the event.
            DroidLibrary.OnInitCompleted += new EventHandler(OnLibraryInitCompleted);

            PowerManager powerManager = PowerManager.FromContext(this);
            ActivityManager activityManager = GetSystemService(ActivityService) as ActivityManager;
            var eventLog = new CasioEventLog() { Source = nameof(MyApplication), Target = "none", Level = CasioEventLogLevel.Info };
            // 診断情報
            foreach (var value in DependencyService.Get<IDependencyUtils>().GetDiagnosticText().Split('\n'))
            {
                eventLog.Info.Clear();
                eventLog.Info["Diag"] = value;
                CasioEventLoggerUtil.GetLogger().AddEventLog(eventLog);
            }

            // On API 28+ with background restriction on, initialization is skipped here and left
            // for a later call of the public LibraryInit. In that state LibraryInit would throw
            // anyway.
            bool isNormalLibraryInit = true;
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                // The battery-optimization state is only logged; it does not affect whether the
                // library is initialized.
                bool isIgnoringBatteryOptimizations = powerManager.IsIgnoringBatteryOptimizations(PackageName);

                mLog.Debug(nameof(MyApplication), $" isIgnoringBatteryOptimizations={isIgnoringBatteryOptimizations}");
            }
            if (Build.VERSION.SdkInt >= BuildVersionCodes.P)
            {
                mLog.Debug(nameof(MyApplication), $" IsBackgroundRestricted={activityManager.IsBackgroundRestricted}");

                if (activityManager.IsBackgroundRestricted)
                {
                    isNormalLibraryInit = false;
                }
            }

            if (isNormalLibraryInit)
            {
                // バックグラウンド制限がない場合は初期化を遅延しない
                LibraryInit();
            }

            App.ProcessDigitalAttentionNextConnected = true;

            // Receivers are registered after the library setup; OnTerminate unregisters them
            // first, in reverse order.
            RegisterNetworkCallback();
            RegisterSystemEventReceiver();
        }

        /// <summary>
        /// Android calls OnTerminate only in emulated process environments. The teardown reverses
        /// OnCreate's registrations, removes the overlay while the exception handler is still
        /// attached, and writes the end marker last.
        /// </summary>
        public override void OnTerminate()
        {
            base.OnTerminate();

            mLog.Debug(nameof(MyApplication), $"OnTerminate()");

            mEventLog4LifeCycle.Info.Clear();
            mEventLog4LifeCycle.Info["LifeCycle"] = nameof(OnTerminate);
            CasioEventLoggerUtil.GetLogger().AddEventLog(mEventLog4LifeCycle);

            UnregisterSystemEventReceiver();
            UnregisterNetworkCallback();
            UnregisterActivityLifecycleCallbacks(this);

            StopDemoEscapeButton();

            UnregisterUnhandledExceptionEventHandler();

            mEventLog4LifeCycle.Info.Clear();
            mEventLog4LifeCycle.Info["LifeCycle"] = "==^====^====^====^====^==";
            CasioEventLoggerUtil.GetLogger().AddEventLog(mEventLog4LifeCycle);
        }

        /// <summary>
        /// Idempotent through IsLibraryInitCalled. On API 28+ it throws InvalidOperationException
        /// when background restriction is on, and the message carries the battery-optimization
        /// state. The flag is set only after Init succeeds, so a throwing call can be repeated.
        /// </summary>
        public void LibraryInit()
        {
            mLog.Debug(nameof(MyApplication), $"LibraryInit()");

            if (!IsLibraryInitCalled)
            {
                if (Build.VERSION.SdkInt >= BuildVersionCodes.P)
                {
                    ActivityManager activityManager = GetSystemService(ActivityService) as ActivityManager;
                    if (activityManager.IsBackgroundRestricted)
                    {
                        PowerManager powerManager = PowerManager.FromContext(this);
                        bool isIgnoringBatteryOptimizations = powerManager.IsIgnoringBatteryOptimizations(PackageName);
                        throw new InvalidOperationException($"isIgnoringBatteryOptimizations == {isIgnoringBatteryOptimizations} && am.IsBackgroundRestricted");
                    }
                }

                DroidLibrary.Init(this);
                IsLibraryInitCalled = true;
            }
        }

        /// <summary>
        /// Unsubscribes itself first, so it runs at most once per subscription.
        /// IsLibraryInitCompleted is set before the BLE manager and city data are created and
        /// before AppController and AppSettings are notified.
        /// </summary>
        private void OnLibraryInitCompleted(object sender, EventArgs args)
        {
            mLog.Debug(nameof(MyApplication), $"OnLibraryInitCompleted()");

            DroidLibrary.OnInitCompleted -= OnLibraryInitCompleted;

            bool isGoogleAnalytics = Library.Instance.PrivacySetting.OptionGoogleAnalytics;
            EnableCrashlytics();

            IsLibraryInitCompleted = true;

            mBLEManager = new AndroidBLEManager();

            AndroidCityData data = new AndroidCityData();
            mUTCCity = data.GetCity(UTC_CITY_NO);

            AppController.Instance.OnLibraryInitCompleted();
            AppSettings.Instance.SetOnce();
        }

        #region UnhandledExceptionEventHandler
        /// <summary>
        /// Both methods are Conditional on __LOG_EXCEPTION__, which is defined at the top of this
        /// file. Removing that #define would drop both calls from OnCreate and OnTerminate.
        /// </summary>
        [Conditional("__LOG_EXCEPTION__")]
        private void RegisterUnhandledExceptionEventHandler()
        {
            AppDomain.CurrentDomain.UnhandledException += HandleExceptions;
        }

        [Conditional("__LOG_EXCEPTION__")]
        private void UnregisterUnhandledExceptionEventHandler()
        {
            AppDomain.CurrentDomain.UnhandledException -= HandleExceptions;
        }

        /// <summary>
        /// Compiled in only when __CRASHLYTICS__ is defined. It starts Crashlytics with
        /// managed-exception handling and records the battery-optimization and
        /// background-restriction states as crash keys on the SDK levels that expose them.
        /// </summary>
        [Conditional("__CRASHLYTICS__")]
        private void EnableCrashlytics()
        {
            mLog.Debug(nameof(MyApplication), $"EnableCrashlytics()");

            Fabric.Fabric.With(this, new Crashlytics.Crashlytics());

            Crashlytics.Crashlytics.HandleManagedExceptions(true);

            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                PowerManager powerManager = PowerManager.FromContext(this);
                bool isIgnoringBatteryOptimizations = powerManager.IsIgnoringBatteryOptimizations(PackageName);
                Crashlytics.Crashlytics.SetBool("IsIgnoringBatteryOptimizations", isIgnoringBatteryOptimizations);
            }
            if (Build.VERSION.SdkInt >= BuildVersionCodes.P)
            {
                ActivityManager activityManager = GetSystemService(ActivityService) as ActivityManager;
                Crashlytics.Crashlytics.SetBool("IsBackgroundRestricted", activityManager.IsBackgroundRestricted);
            }
        }

        /// <summary>
        /// Builds an Error-level entry holding the exception's type name, message and stack trace.
        /// The ?? "" fallbacks keep null Message or StackTrace values out of the entry.
        /// </summary>
        private static void HandleExceptions(object sender, UnhandledExceptionEventArgs e)
        {
            var ex = e.ExceptionObject as Exception;
            CASIO_Lib.Log.Debug(nameof(MyApplication), $"HandleExceptions() Name={ex.GetType().Name}");

            var eventLog = new CasioEventLog() { Source = nameof(MyApplication), Target = "none", Level = CasioEventLogLevel.Error };
            eventLog.Info["HandleExceptions"] = ex.GetType().Name ?? "";
            eventLog.Info["Message"] = ex.Message ?? "";
            eventLog.Info["StackTrace"] = ex.StackTrace ?? "";

            CasioEventLoggerUtil.GetLogger().AddEventLog(eventLog);
        }

        #endregion

        #region INativeAppInterface
        /// <summary>
        /// Only the two demo-button commands do anything; any other command is ignored. Every path
        /// returns 0.
        /// </summary>
        int INativeAppInterface.HandleCommand(NativeAppCommand cmd, object args)
        {
            switch (cmd)
            {
                case NativeAppCommand.StartDemoEscapeButton:
                    StartDemoEscapeButton();
                    break;
                case NativeAppCommand.StopDemoEscapeButton:
                    StopDemoEscapeButton();
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Sets the request flag before trying to show the button. Because ResumeDemoEscapeButton
        /// adds a view only when none exists, a repeated Start still leaves one view.
        /// </summary>
        private void StartDemoEscapeButton()
        {
            IsDemoEscapeButtonActive = true;
            ResumeDemoEscapeButton();
        }

        /// <summary>
        /// Removes the view before clearing the flag; a later Start builds a new view.
        /// </summary>
        private void StopDemoEscapeButton()
        {
            PauseDemoEscapeButton();
            IsDemoEscapeButtonActive = false;
        }

        /// <summary>
        /// Builds the overlay only when it is requested and not already attached. Theme colors are
        /// read at build time, so each re-show after a Pause picks up the current theme.
        /// </summary>
        private void ResumeDemoEscapeButton()
        {
            if (IsDemoEscapeButtonActive && mDemoEscapeButton == null)
            {
                var theme = App.Model.AppTheme();
                var backgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_UNSET_BUTTON);
                var titleColor = theme.GetTextColor(AppTheme.COLOR_UNSET_BUTTON);

                IWindowManager windowManager = GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
                int r = 2;
                // Radii pairs run top-left, top-right, bottom-right, bottom-left, in pixels. Here
                // only the left corners get a radius of 2, and the right edge stays square against
                // the screen's right side.
                float[] outRadiusValues = new float[]{ r, r, 0, 0, 0, 0, r, r };
                GradientDrawable drawable = new GradientDrawable();
                drawable.SetCornerRadii(outRadiusValues);
                drawable.SetStroke(0, Android.Graphics.Color.White);
                drawable.SetColor(backgroundColor.ToAndroid());

                ImageView lockView = new ImageView(ApplicationContext);
                lockView.SetImageResource(AndroidR.Drawable.icn_lock);

                TextView titleView = new TextView(ApplicationContext);
                titleView.ContentDescription = "ATLabel_Unset";
                titleView.SetTextColor(titleColor.ToAndroid());
                titleView.SetTextSize(Android.Util.ComplexUnitType.Dip, 10);
                titleView.Gravity = GravityFlags.CenterVertical;
                titleView.Text = EDIFICE.Resx.AppResources.unset;

                int endPadding = ViewUtils.DpToPixels(5);
                int marginWidth = ViewUtils.DpToPixels(10);
                int buttonHeight = ViewUtils.DpToPixels(25);
                // With Top gravity the y value is measured from the top edge. It is the sum of the
                // two bar-height constants plus 5, converted from dp to pixels.
                int btnTopFromBottom = ViewUtils.DpToPixels((int)(CasioViewConstants.STATUS_BAR_HEIGHT + CasioViewConstants.NAVIGATION_BAR_HEIGHT + 5d));

                mDemoEscapeButton = new LinearLayout(ApplicationContext);
                mDemoEscapeButton.ContentDescription = "ATButton_Unset";
                mDemoEscapeButton.Orientation = Android.Widget.Orientation.Horizontal;
                mDemoEscapeButton.SetBackground(drawable);
                mDemoEscapeButton.Click += new EventHandler(MDemoEscapeButton_Click);
                LinearLayout.LayoutParams lockParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                lockParams.LeftMargin = marginWidth;
                lockParams.RightMargin = endPadding;
                lockParams.Gravity = GravityFlags.CenterVertical;
                mDemoEscapeButton.AddView(lockView, lockParams);
                LinearLayout.LayoutParams textParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                textParams.RightMargin = marginWidth;
                textParams.Gravity = GravityFlags.CenterVertical;
                mDemoEscapeButton.AddView(titleView, textParams);

#pragma warning disable 0618
                WindowManagerLayoutParams windowManagerLayoutParams = new WindowManagerLayoutParams(
                    WindowManagerLayoutParams.WrapContent,
                    buttonHeight,
                    0,
                    btnTopFromBottom,
                    Build.VERSION.SdkInt < BuildVersionCodes.O ? WindowManagerTypes.Phone : WindowManagerTypes.ApplicationOverlay,
                    WindowManagerFlags.NotFocusable | WindowManagerFlags.NotTouchModal,
                    Format.Transparent);
                windowManagerLayoutParams.Gravity = GravityFlags.Top | GravityFlags.Right;

#pragma warning restore 0618
                // Adding a window of these overlay types requires the draw-over-other-apps
                // permission.
                windowManager.AddView(mDemoEscapeButton, windowManagerLayoutParams);
            }
        }

        /// <summary>
        /// Raises the event with null arguments. Once MainActivity's destruction has cleared
        /// AppEventHandler, a tap has no effect.
        /// </summary>
        private void MDemoEscapeButton_Click(object sender, EventArgs e)
        {
            AppEventHandler?.Invoke(NativeAppEvent.DemoEscapeButtonClick, null);
        }

        /// <summary>
        /// Detaches and forgets the view but leaves IsDemoEscapeButtonActive unchanged, so the next
        /// Resume rebuilds the button if it is still requested.
        /// </summary>
        private void PauseDemoEscapeButton()
        {
            if (mDemoEscapeButton != null)
            {
                IWindowManager windowManager = GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
                windowManager.RemoveView(mDemoEscapeButton);
                mDemoEscapeButton = null;
            }
        }

        /// <summary>
        /// Measures in pixels and converts back to dp, rounding up. For example, font 10 at density
        /// 3 gives a 30px paint size; a 91.5px measurement becomes 30.5dp and is returned as 31.
        /// </summary>
        private int TextWidth(string aText, int aFontSize)
        {
            double width = -1;
            using (Typeface tf = Typeface.SansSerif)
            {
                using (Paint myTextPaint = new Paint())
                {
                    double density = AndroidApp.Context.Resources.DisplayMetrics.Density;
                    myTextPaint.SetTypeface(tf);
                    myTextPaint.TextSize = (float)(aFontSize * density);
                    width = myTextPaint.MeasureText(aText);
                    width /= density;
                }
            }
            return (int)Math.Ceiling(width);
        }
        #endregion

        #region インターフェース Application.IActivityLifecycleCallbacks
        /// <summary>
        /// True while any activity other than Splash or Main is recorded.
        /// </summary>
        public static bool HasExtraPageActivities
        {
            get
            {
                return mFlightLogActivities.Count > 0;
            }
        }
        /// <summary>
        /// Finishes each recorded activity that is not already finishing or destroyed, but does not
        /// remove entries, which would break the enumeration. Entries leave the dictionary in
        /// OnActivityDestroyed as each activity is torn down.
        /// </summary>
        public static void CloseExtraPageActivity()
        {
            foreach (KeyValuePair<string, Activity> pair in mFlightLogActivities)
            {
                Activity activity = pair.Value;
                // 終了中・破棄済みの画面は除く
                if (!activity.IsFinishing && !activity.IsDestroyed)
                {
                    activity.Finish();
                }
            }
        }

        /// <summary>
        /// Logs the creation, then records non-Splash, non-Main activities by class name; the first
        /// instance of a class stays recorded.
        /// </summary>
        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            mLog.Debug(nameof(MyApplication), $"OnActivityCreated() activity={activity.ComponentName.ClassName}, savedInstanceState={savedInstanceState}");

            mEventLog4LifeCycle.Info.Clear();
            mEventLog4LifeCycle.Info["Activity"] = activity.ComponentName.ClassName;
            mEventLog4LifeCycle.Info["LifeCycle"] = nameof(OnActivityCreated);
            CasioEventLoggerUtil.GetLogger().AddEventLog(mEventLog4LifeCycle);

            if (IsFlightLogActivity(activity))
            {
                if (!mFlightLogActivities.ContainsKey(activity.ComponentName.ClassName))
                {
                    mFlightLogActivities.Add(activity.ComponentName.ClassName, activity);
                }
            }
        }

        /// <summary>
        /// Destroying MainActivity re-runs Forms.Init, leaves demo mode, drops event subscribers
        /// and finishes the recorded extra activities. The entry removal below applies to every
        /// activity; Dictionary.Remove on a missing key just returns false.
        /// </summary>
        public void OnActivityDestroyed(Activity activity)
        {
            mLog.Debug(nameof(MyApplication), $"OnActivityDestroyed() activity={activity.ComponentName.ClassName}");

            mEventLog4LifeCycle.Info.Clear();
            mEventLog4LifeCycle.Info["Activity"] = activity.ComponentName.ClassName;
            mEventLog4LifeCycle.Info["LifeCycle"] = nameof(OnActivityDestroyed);
            CasioEventLoggerUtil.GetLogger().AddEventLog(mEventLog4LifeCycle);

            if (activity is MainActivity)
            {
                Forms.Init(this, null);
                App.Model?.EscapeDemoMode(false);
                AppEventHandler = null;
                CloseExtraPageActivity();
            }

            mFlightLogActivities.Remove(activity.ComponentName.ClassName);
        }

        /// <summary>
        /// Outside SplashActivity, the foreground check is delayed by one second. A switch between
        /// activities (pause A, then resume B) thus restores the counters before the check and
        /// keeps the overlay. Returning false makes the timer fire only once.
        /// </summary>
        public void OnActivityPaused(Activity activity)
        {
            mLog.Debug(nameof(MyApplication), $"OnActivityPaused() activity={activity.ComponentName.ClassName}");
            mPaused++;

            if (!(activity is SplashActivity))
            {
                Device.StartTimer(TimeSpan.FromSeconds(1), () => {
                    if (!IsApplicationInForeground())
                    {
                        PauseDemoEscapeButton();
                    }
                    return false;
                });
            }

            SetEnabledWaitForConnection(activity);
        }

        /// <summary>
        /// The resume may bring resumes above pauses again, and the overlay is then re-shown if it
        /// is still requested.
        /// </summary>
        public void OnActivityResumed(Activity activity)
        {
            mLog.Debug(nameof(MyApplication), $"OnActivityResumed() activity={activity.ComponentName.ClassName}");
            CountVisibleActivities += 1;
            mResumed++;

            if (IsApplicationInForeground())
            {
                ResumeDemoEscapeButton();
            }

            SetEnabledWaitForConnection(activity);
        }

        private void SetEnabledWaitForConnection(Activity activity)
        {
            if (mBLEManager == null)
            {
                return;
            }
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
            mLog.Debug(nameof(MyApplication), $"OnActivitySaveInstanceState() activity={activity.ComponentName.ClassName}, outState={outState}");
        }

        public void OnActivityStarted(Activity activity)
        {
            mLog.Debug(nameof(MyApplication), $"OnActivityStarted() activity={activity.ComponentName.ClassName}");
        }

        /// <summary>
        /// Android delivers the next activity's resume before this activity's stop. During a switch
        /// the counters already show foreground here, while leaving the app leaves them equal and
        /// removes the overlay at once.
        /// </summary>
        public void OnActivityStopped(Activity activity)
        {
            mLog.Debug(nameof(MyApplication), $"OnActivityStopped() activity={activity.ComponentName.ClassName}");

            if (CountVisibleActivities > 0)
            {
                CountVisibleActivities -= 1;
            }

            if (!IsApplicationInForeground())
            {
                PauseDemoEscapeButton();
            }
        }
        #endregion

        #region Android.App.Application
        public override void OnConfigurationChanged(AndroidConfiguration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            _ = newConfig.Orientation;
        }

        /// <summary>
        /// Records the low-memory signal before passing it on to the base class.
        /// </summary>
        public override void OnLowMemory()
        {
            mLog.Debug(nameof(MyApplication), $"OnLowMemory()");

            mEventLog4LifeCycle.Info.Clear();
            mEventLog4LifeCycle.Info["LifeCycle"] = nameof(OnLowMemory);
            CasioEventLoggerUtil.GetLogger().AddEventLog(mEventLog4LifeCycle);

            base.OnLowMemory();
        }

        /// <summary>
        /// Logs the trim level together with this process's own memory state (pid, uid, last trim
        /// level, importance, LRU position and reason code) as one entry.
        /// </summary>
        public override void OnTrimMemory([GeneratedEnum] TrimMemory level)
        {
            mLog.Debug(nameof(MyApplication), $"OnTrimMemory(level={level}");

            var myMemoryState = new ActivityManager.RunningAppProcessInfo();
            ActivityManager.GetMyMemoryState(myMemoryState);

            mEventLog4LifeCycle.Info.Clear();
            mEventLog4LifeCycle.Info["LifeCycle"] = $"{nameof(OnTrimMemory)}({level})";
            mEventLog4LifeCycle.Info["Pid"] = $"{myMemoryState.Pid}";
            mEventLog4LifeCycle.Info["Uid"] = $"{myMemoryState.Uid}";
            mEventLog4LifeCycle.Info["LastTrimLevel"] = $"{myMemoryState.LastTrimLevel}";
            mEventLog4LifeCycle.Info["Importance"] = $"{myMemoryState.Importance}";
            mEventLog4LifeCycle.Info["Lru"] = $"{myMemoryState.Lru}";
            mEventLog4LifeCycle.Info["ImportanceReasonCode"] = $"{myMemoryState.ImportanceReasonCode}";
            CasioEventLoggerUtil.GetLogger().AddEventLog(mEventLog4LifeCycle);

            base.OnTrimMemory(level);
        }
        #endregion

        #region ログ
        /// <summary>
        /// Any activity other than the splash and main screens counts as an extra page tracked in
        /// mFlightLogActivities.
        /// </summary>
        private bool IsFlightLogActivity(Activity activity)
        {
            return !(activity is SplashActivity) && !(activity is MainActivity);
        }

        /// <summary>
        /// Compiled in only in DEBUG builds.
        /// </summary>
        [Conditional("DEBUG")]
        private void LogActivityLifecycle()
        {
            mLog.Debug(nameof(MyApplication), $"IsApplicationInForeground()={IsApplicationInForeground()}");
        }
        #endregion

        /// <summary>
        /// Reports the result against the stored watch identifier, then clears it so the identifier
        /// is not reused for a later result.
        /// </summary>
        public void OnWatchConnection(bool connect)
        {
            BLEManager.Instance.SetWaitForConnectionResult(mConnectionWaitedWatchIdentifier, connect);
            mConnectionWaitedWatchIdentifier = null;
        }

        #region SendGoogleAnalyticsScreenName
        /// <summary>
        /// GoogleAnalyticsにスクリーン名を送信
        /// </summary>
        /// <param name="screenName">スクリーン名</param>
        public void SendGoogleAnalyticsScreenName(string screenName)
        {
            Analytics.Instance.SendScreenTracker(screenName);
        }
        #endregion

        #region MyNetworkReceiver
        /// 通信復旧時にイベント通知する
        private class MyNetworkReceiver : BroadcastReceiver
        {
            /// <summary>
            /// Used only below API 23. A null active network counts as disconnected, and the entry
            /// is logged at Warn level in that case.
            /// </summary>
            public override void OnReceive(Context context, Intent intent)
            {
                ConnectivityManager connectivityManager = context.GetSystemService(ConnectivityService) as ConnectivityManager;
                NetworkInfo activeNetwork = connectivityManager.ActiveNetworkInfo;
                var isConnected = activeNetwork?.IsConnected ?? false;

                var eventLog = new CasioEventLog() { Source = "ConnectivityManager", Target = $"MyNetworkReceiver", Level = isConnected ? CasioEventLogLevel.Info : CasioEventLogLevel.Warn };
                eventLog.Info["InternetValidated"] = $"{isConnected}";
                CasioEventLoggerUtil.GetLogger().AddEventLog(eventLog);
            }
        }
        #endregion

        #region MyNetworkCallback
        /// 通信復旧時にイベント通知する
        private class MyNetworkCallback : ConnectivityManager.NetworkCallback
        {
            public override void OnAvailable(Network network)
            {
                AddEventLog(nameof(OnAvailable), network);
            }

            public override void OnLost(Network network)
            {
                AddEventLog(nameof(OnLost), network);
            }

            /// <summary>
            /// Writes two entries. The first names the callback and lists each transport the given
            /// network has, which may be the last known network before a loss. The second states
            /// whether any network at all has validated internet, at Warn level when none does. For
            /// example, losing Wi-Fi while cellular is validated still yields InternetValidated
            /// True.
            /// </summary>
            private void AddEventLog(string method, Network network)
            {
                var connectivityManager = (AndroidApp.Context.GetSystemService(ConnectivityService)) as ConnectivityManager;

                var eventLog = new CasioEventLog() { Source = "ConnectivityManager", Target = $"MyNetworkCallback", Level = CasioEventLogLevel.Info };
                eventLog.Info["method"] = method;
                eventLog.Info["network"] = network?.ToString();

                // Network引数に来ているのは切断される前の最後に取得できていたNetwork。通信が復旧したら別のNetworkが来る
                var nc = connectivityManager.GetNetworkCapabilities(network);
                if (nc != null)
                {
                    // Tries every TransportType value and adds a key named after each transport
                    // the network reports.
                    foreach (TransportType transport in Enum.GetValues(typeof(TransportType)))
                    {
                        if (nc.HasTransport(transport))
                        {
                            eventLog.Info[Enum.GetName(typeof(TransportType), transport)] = true.ToString();
                        }
                    }
                }
                CasioEventLoggerUtil.GetLogger().AddEventLog(eventLog);

                var connectedNetworks = new List<Network>();
                foreach (var n in connectivityManager.GetAllNetworks())
                {
                    if (n != null)
                    {
                        nc = connectivityManager.GetNetworkCapabilities(n);
                        if (nc != null)
                        {
                            if (nc.HasCapability(NetCapability.Internet) &&
                                nc.HasCapability(NetCapability.Validated))
                            {
                                connectedNetworks.Add(n);
                            }
                        }
                    }
                }
                bool isInternetValidated = connectedNetworks.Count > 0;

                eventLog.Level = isInternetValidated ? CasioEventLogLevel.Info : CasioEventLogLevel.Warn;
                // The same entry object is reused for the summary, so its transport keys are
                // cleared first.
                eventLog.Info.Clear();
                eventLog.Info["InternetValidated"] = $"{isInternetValidated}";
                CasioEventLoggerUtil.GetLogger().AddEventLog(eventLog);
            }
        }
        #endregion

        #region SystemEventReceiver
        /// 状態をログ出力
        private class SystemEventReceiver : BroadcastReceiver
        {
            /// <summary>
            /// Logs one entry per broadcast, with a key chosen by the action plus IsInteractive,
            /// which is added for every action.
            /// </summary>
            public override void OnReceive(Context context, Intent intent)
            {
                var eventLog = new CasioEventLog() { Source = "OS", Target = $"SystemEventReceiver", Level = CasioEventLogLevel.Info
                };
                PowerManager powerManager = PowerManager.FromContext(context);
                switch (intent.Action)
                {
                    case Intent.ActionScreenOn:
                        eventLog.Info["Screen"] = "On"; // vivotab9の場合はISDeviceIdleModeが取れないのでScreenで見るしか無い
                        break;
                    case Intent.ActionScreenOff:
                        eventLog.Info["Screen"] = "Off";
                        break;

                    case PowerManager.ActionDeviceIdleModeChanged:
                        eventLog.Info["IsDeviceIdleMode"] = $"{powerManager.IsDeviceIdleMode}";
                        break;
                    case PowerManager.ActionPowerSaveModeChanged:
                        eventLog.Info["IsPowerSaveMode"] = $"{powerManager.IsPowerSaveMode}";
                        break;
                }
                eventLog.Info["IsInteractive"] = $"{powerManager.IsInteractive}";
                CasioEventLoggerUtil.GetLogger().AddEventLog(eventLog);
            }
        }
        #endregion

        #region MyVmViolationListener
        /// <summary>
        /// Receives VM policy violations on mExecutor's thread. Each one is written to the event
        /// log through a reused, cleared entry and to logcat at error level with the violation
        /// attached.
        /// </summary>
        public class MyVmViolationListener : Java.Lang.Object, StrictMode.IOnVmViolationListener
        {
            private CasioEventLog mEventLog = new CasioEventLog() { Source = "OS", Target = "MyApplication", Level = CasioEventLogLevel.Error };

            public void OnVmViolation(Android.OS.Strictmode.Violation v)
            {
                mEventLog.Info.Clear();
                mEventLog.Info["Method"] = nameof(OnVmViolation);
                mEventLog.Info["Message"] = v.Message;
                mEventLog.Info["StackTrace"] = v.StackTrace;
                CasioEventLoggerUtil.GetLogger().AddEventLog(mEventLog);

                Android.Util.Log.Error(nameof(MyApplication), v, nameof(OnVmViolation));
            }


        }
        #endregion
    }
}
