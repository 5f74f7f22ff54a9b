/*
 * Implements the shared analytics interface on Android and registers itself as a Xamarin.Forms
 * dependency. Action, state, lifecycle and privacy calls are forwarded to the Com.Adobe.Mobile
 * Analytics and Config classes, with string context values wrapped as Java strings. Location
 * tracking is asynchronous. TrackLocation checks permission, picks a provider, requests one update
 * with this object as listener and starts a three-minute one-shot timer. Whichever of
 * OnLocationChanged, OnProviderDisabled or the timer callback runs first disposes the timer and
 * records success or failure. mTimer and mLocationManager are shared across these paths; a
 * non-null mTimer marks a request still in flight.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Util;
using Android.Widget;
using Com.Adobe.Mobile;
using AdobeAnalytics.Native;

[assembly: Xamarin.Forms.Dependency(typeof(AdobeAnalytics.Android.AndroidAdobeAnalytics))]

namespace AdobeAnalytics.Android
{
    /// <summary>
    /// Extends Java.Lang.Object so the instance can be handed to LocationManager as a Java
    /// listener; because the tracker and the listener are the same object, RemoveUpdates(this)
    /// cancels exactly the request this class made.
    /// </summary>
    public class AndroidAdobeAnalytics : Java.Lang.Object, IAdobeAnalytics, ILocationListener
    {
        // ロケーション受け取り
        private LocationManager mLocationManager = null;

        // ロケーション取得タイムアウト
        private Timer mTimer = null;

        //--------------------------------------
        // 個別実装
        //--------------------------------------

        /// <summary>
        /// ログ出力
        /// </summary>
        private static void LogD(string message)
        {
            Log.Debug("AndroidAdobeAnalytics", message);
        }

        /// <summary>
        /// アクション計測
        /// </summary>
        public void TrackAction(string action, Dictionary<string, string> customContext)
        {
            // The SDK call takes Java objects, so each pair is copied under the same key as a Java
            // string; a null context yields an empty map rather than null, and keys cannot repeat
            // because the source is a Dictionary.
            var dic = new Dictionary<string, Java.Lang.Object>();

            if (customContext != null)
            {
                foreach (var pair in customContext)
                {
                    dic.Add(pair.Key, new Java.Lang.String(pair.Value));
                }
            }

            // Only the action name is logged; context values are not.
            LogD("TrackAction()");
            LogD($"  action = {action}");

            Analytics.TrackAction(action, dic);
        }

        /// <summary>
        /// ステート計測
        /// </summary>
        public void TrackState(string state, Dictionary<string, string> customContext)
        {
            // Same conversion as TrackAction: a null context becomes an empty map of Java strings.
            var dic = new Dictionary<string, Java.Lang.Object>();

            if (customContext != null)
            {
                foreach (var pair in customContext)
                {
                    dic.Add(pair.Key, new Java.Lang.String(pair.Value));
                }
            }

            LogD("TrackState()");
            LogD($"  state = {state}");
            Analytics.TrackState(state, dic);
        }

        /// <summary>
        /// ライフサイクル計測
        /// </summary>
        public void CollectLifecycleData()
        {
            LogD("CollectLifecycleData()");
            // Starts lifecycle collection in the SDK without passing an activity.
            Config.CollectLifecycleData();
        }

        /// <summary>
        /// 位置情報計測
        /// </summary>
        public void TrackLocation()
        {
            LogD("TrackLocation()");

            // A non-null timer means an earlier request is still waiting, so it is cancelled and
            // its listener removed before a new one starts; mLocationManager is already set here
            // because the timer is only created after the manager is obtained.
            if ( mTimer != null )
            {
                mTimer.Dispose();
                mTimer = null;

                mLocationManager.RemoveUpdates(this);

                LogD("Canceled Previous TrackLocation()");
            }

            // The application context is used so the manager is not tied to one activity.
            var context = Xamarin.Forms.Forms.Context.ApplicationContext;

            if ( mLocationManager == null )
            {
                // Fetched on the first call and reused by later calls and by the callbacks.
                mLocationManager = (LocationManager)context.GetSystemService(global::Android.Content.Context.LocationService);
            }

            ///////////////
            // 権限チェック
            if (CheckSelfPermission(context) == false)
            {
                // 失敗計測
                var actionContext = new Dictionary<string, Java.Lang.Object>();

                // The permission failure gets its own get_condition label but the same event
                // string as the other failure paths; the method returns before any request or
                // timer is made, so mTimer stays null.
                actionContext.Add("get_condition", new Java.Lang.String("位置情報許可なし"));
                actionContext.Add("&&events", new Java.Lang.String("event117"));

                Analytics.TrackAction(AdobeConstants.ACTION_FAILED_LOCATIONINFO, actionContext);

                LogD("Failed TrackLocation(Permission)");

                return;
            }

            ////////////////
            // 位置情報取得
            TimerCallback callback = state =>
            {
                // Runs on a thread-pool thread three minutes after the request if no fix arrived;
                // removing the listener stops a late fix from also being reported as a success
                // after this failure.
                LogD("  TimerCallback");

                // タイマーとめる
                if (mTimer != null)
                {
                    mTimer.Dispose();
                    mTimer = null;
                }

                // 通知とめる
                mLocationManager.RemoveUpdates(this);

                // 失敗計測
                var actionContext = new Dictionary<string, Java.Lang.Object>();

                actionContext.Add("get_condition", new Java.Lang.String("位置情報取得失敗"));
                actionContext.Add("&&events", new Java.Lang.String("event117"));

                Analytics.TrackAction(AdobeConstants.ACTION_FAILED_LOCATIONINFO, actionContext);

                LogD("Failed TrackLocation(Timeout)");
            };

            var criteria = new Criteria();

            // Asks for coarse accuracy at low power, with no altitude, bearing or speed, which
            // lets network-based providers qualify.
            criteria.Accuracy = Accuracy.Coarse;
            criteria.AltitudeRequired = false;
            criteria.BearingRequired = false;
            criteria.CostAllowed = true;
            criteria.PowerRequirement = Power.Low;
            criteria.SpeedRequired = false;

            // With enabledOnly set to true, only a currently enabled provider is returned, or null
            // if none match the criteria.
            var provider = mLocationManager.GetBestProvider(criteria, true);

            LogD($"  use {provider}");

            // No usable provider is reported with the same label as a timeout; otherwise a single
            // update is requested on the main looper, so the callbacks arrive on the main thread,
            // and the watchdog timer is armed with no repeat period.
            if (provider == null)
            {
                // 失敗計測
                var failedContext = new Dictionary<string, Java.Lang.Object>();

                failedContext.Add("get_condition", new Java.Lang.String("位置情報取得失敗"));
                failedContext.Add("&&events", new Java.Lang.String("event117"));

                Analytics.TrackAction(AdobeConstants.ACTION_FAILED_LOCATIONINFO, failedContext);

                LogD("Failed TrackLocation(No Provider)");

                return;
            }

            // 1回のみの通知
            mLocationManager.RequestSingleUpdate(provider, this, Looper.MainLooper);

            // 通知が成功するか見張るタイマー
            mTimer = new System.Threading.Timer(callback, null, (int)TimeSpan.FromMinutes(3).TotalMilliseconds, -1);
        }

        /// <summary>
        /// 権限確認
        /// </summary>
        private static bool CheckSelfPermission(Context aContext)
        {
            // Either a fine or a coarse grant passes, which is enough because the request uses
            // coarse accuracy.
            return (ContextCompat.CheckSelfPermission(aContext, Manifest.Permission.AccessFineLocation) == Permission.Granted)
                || (ContextCompat.CheckSelfPermission(aContext, Manifest.Permission.AccessCoarseLocation) == Permission.Granted);
        }

        /// <summary>
        /// アプリ権限
        /// </summary>
        public void ActionApplicationAuthority()
        {
            LogD("ActionApplicationAuthority()");

            var actionContext = new Dictionary<string, Java.Lang.Object>();

            // Uses Forms.Context directly for the notification and runtime permission checks.
            var context = Xamarin.Forms.Forms.Context;
            var compat = NotificationManagerCompat.From(context);

            // 通知
            var areNotificationsEnabled = compat.AreNotificationsEnabled();
            var appNotification = areNotificationsEnabled ? "通知許可" : "通知OFF";
            actionContext.Add("app_notification", new Java.Lang.String(appNotification));

            // 写真・位置情報
            bool accessPhotoStorage = false;
            bool accessLocationStorage = false;
            // Below API level M, permissions are granted at install time, so both flags are set to
            // true without checking.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                if (context.CheckSelfPermission(Manifest.Permission.ReadExternalStorage) == Permission.Granted)
                {
                    accessPhotoStorage = true;
                }
                // Only a fine-location grant counts here, so a coarse-only grant is reported with
                // the negative label.
                if (context.CheckSelfPermission(Manifest.Permission.AccessFineLocation) == Permission.Granted)
                {
                    accessLocationStorage = true;
                }
            }
            else
            {
                accessPhotoStorage = true;
                accessLocationStorage = true;
            }

            var appPhotos = accessPhotoStorage ? "写真許可" : "写真NG";
            actionContext.Add("app_photos", new Java.Lang.String(appPhotos));

            // 位置情報
            var appLocationInfo = accessLocationStorage ? "常に許可" : "許可しない";
            actionContext.Add("app_location_info", new Java.Lang.String(appLocationInfo));

            // アクション計測
            actionContext.Add("&&events", new Java.Lang.String("event100"));
            // All three status labels plus the event string are sent together in one action.
            Analytics.TrackAction(AdobeConstants.ACTION_APPLICATION_AUTHORITY, actionContext);

            LogD($"  photos = {appPhotos}");
            LogD($"  location info = {appLocationInfo}");
            LogD($"  notification = {appNotification}");
        }

        /// <summary>
        /// 取得
        /// </summary>
        public PrivacyStatus GetPrivactState()
        {
            // Maps the SDK status onto the shared enum; any value other than opt-in or opt-out
            // gives Unknown.
            MobilePrivacyStatus current = Config.PrivacyStatus;
            var optin = MobilePrivacyStatus.MobilePrivacyStatusOptIn;
            var optout = MobilePrivacyStatus.MobilePrivacyStatusOptOut;

            if (current.Equals(optout)) { return PrivacyStatus.OptOut; }

            if (current.Equals(optin)) { return PrivacyStatus.OptIn; }

            return PrivacyStatus.Unknown;
        }

        /// <summary>
        /// 設定
        /// </summary>
        public void SetPrivacyState(PrivacyStatus status)
        {
            // The previous value is read only for the console line below.
            MobilePrivacyStatus before = Config.PrivacyStatus;
            MobilePrivacyStatus after = MobilePrivacyStatus.MobilePrivacyStatusUnknown;

            switch (status)
            {
                case PrivacyStatus.OptOut:
                    after = MobilePrivacyStatus.MobilePrivacyStatusOptOut;
                    break;
                case PrivacyStatus.OptIn:
                    after = MobilePrivacyStatus.MobilePrivacyStatusOptIn;
                    break;
                // Unknown and any value not listed map to the SDK's unknown status.
                case PrivacyStatus.Unknown:
                default:
                    after = MobilePrivacyStatus.MobilePrivacyStatusUnknown;
                    break;
            }

            Config.PrivacyStatus = after;

            // Writes to the console rather than through LogD, so it has no debug tag.
            System.Console.WriteLine($"SetPrivacyState({status}) : {before}->{after}");
        }

        //----------------------------------
        // ILocationListener
        //----------------------------------

        /// <summary>
        /// 位置情報変更通知
        /// </summary>
        public void OnLocationChanged(Location location)
        {
            /////////////////
            // 位置情報取得成功

            // タイマーとめる
            if (mTimer != null)
            {
                // Disposing the timer here keeps the timeout callback from also reporting a
                // failure; no RemoveUpdates is needed because the request was for a single update.
                mTimer.Dispose();
                mTimer = null;
            }

            // 成功計測
            var actionContext = new Dictionary<string, Java.Lang.Object>();

            actionContext.Add("&&events", new Java.Lang.String("event116"));

            // The success action is sent before the location itself.
            Analytics.TrackAction(AdobeConstants.ACTION_SUCCESS_LOCATIONINFO, actionContext);

            // The location is sent with no extra context.
            Analytics.TrackLocation(location, null);

            LogD("Success TrackLocation()");
        }

        /// <summary>
        /// プロバイダ無効変更通知
        /// </summary>
        public void OnProviderDisabled(string provider)
        {
            // タイマーとめる
            if (mTimer != null)
            {
                // A provider switched off mid-request gets the same teardown and failure label as
                // a timeout.
                mTimer.Dispose();
                mTimer = null;
            }

            // 通知とめる
            mLocationManager.RemoveUpdates(this);


            // 失敗計測
            var actionContext = new Dictionary<string, Java.Lang.Object>();

            actionContext.Add("get_condition", new Java.Lang.String("位置情報取得失敗"));
            actionContext.Add("&&events", new Java.Lang.String("event117"));

            Analytics.TrackAction(AdobeConstants.ACTION_FAILED_LOCATIONINFO, actionContext);

            LogD($"Failed TrackLocation(OnProviderDisabled = {provider})");
        }

        /// <summary>
        /// プロバイダ有効変更通知
        /// </summary>
        public void OnProviderEnabled(string provider)
        {
        }

        /// <summary>
        /// プロバイダ状態変更通知
        /// </summary>
        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {
        }
    }
}
