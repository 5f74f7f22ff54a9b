/*
 * Singleton that, once OnLibraryInitCompleted has run, subscribes to the BLE, watch-data and
 * time-zone managers and turns their events into alerts, system notifications and analytics
 * reports. Time-zone changes become an alert on the top page when the app is in the foreground, or
 * a notification otherwise. Watch time-state events first pass through a replaceable handler that
 * can consume them; otherwise a time mismatch offers a forced time adjust. A successful
 * current-time update reports analytics at most once per 24 hours per watch, reading a watch
 * setting first when it can. Transmit start and complete events are forwarded to one attached
 * subscriber each, and Dispose removes every subscription.
 */
using System;
using Xamarin.Forms;

using CASIO_Lib;
using CASIO_Lib.Native;
using Log = CASIO_Lib.Log;
using EDIFICE.Resx;


namespace EDIFICE
{
	/// <summary>
	/// App controller
	/// </summary>
	public sealed class AppController : IDisposable
	{
		// Singleton
		static AppController mInstance = new AppController();
		/// <summary>
		/// Created eagerly when the type initializes; the constructor does nothing, so the manager
		/// fields stay null until OnLibraryInitCompleted is called.
		/// </summary>
		public static AppController Instance { get { return AppController.mInstance; } }


		const string				TAG = "AppController";
		BLEManager					mBLEManager;
		GTSManager					mGTSManager;
		WatchDataManager			mWatchDataManager;
		/// <summary>
		/// Set once the user accepts a sync and a forced adjust is requested; the next time-state
		/// event that arrives while it is true takes the else branch and clears it.
		/// </summary>
		bool						mIsAdjustingTime;
		/// <summary>
		/// Watch whose GATT_TIME_12_24 read is pending; set in OnCurrentTimeStateUpdated and read
		/// back in the response handler.
		/// </summary>
		ConnectingWatch				mCurrentTimeStateUpdatedWatch;

		// callback for OnWatchTimeStateUpdated
		public delegate bool OnWatchTimeStateUpdatedHandler(
			object sender, OnWatchTimeStateUpdatedEventArgs e);

		// callback for OnWatchDataTransmitStarted
		public delegate void OnWatchDataTransmitStartedHandler(
			object sender, OnWatchDataTransmitStartedEventArgs e);

		// callback for OnWatchDataTransmitCompleted
		public delegate void OnWatchDataTransmitCompletedHandler(
			object sender, OnWatchDataTransmitCompletedEventArgs e);

		// event notification
		OnWatchTimeStateUpdatedHandler mOnWatchTimeStateUpdated = new OnWatchTimeStateUpdatedHandler(OnWatchTimeStateUpdatedDefault);

		// event notification
		event OnWatchDataTransmitStartedHandler mOnWatchDataTransmitStarted;
		/// <summary>
		/// The Attach methods assign these fields directly, so each holds at most one subscriber,
		/// and a new Attach replaces the previous one.
		/// </summary>
		event OnWatchDataTransmitCompletedHandler mOnWatchDataTransmitCompleted;

		/// <summary>
		/// a current GShockAppPage
		/// </summary>
		/// <value>The current page.</value>
		GshockAppPage CurrentPage {
			get {
				GshockAppPage ret = null;
				// Yields null when there is no running application, no model, an empty navigation
				// stack, or a top page of another type.
				if(Application.Current != null && App.Model != null)
				{
					CASIO_UI_Kit.CasioNavigationPage navi = App.Model.Navigation;
					if(navi != null && navi.CountPages > 0)
					{
						ret = navi.PageAt(navi.CountPages - 1) as GshockAppPage;
					}
				}
				return ret;
			}
		}

		/// <summary>
		/// A fixed culture makes ConvertDateTime's exact parse independent of the device's regional
		/// settings.
		/// </summary>
		readonly System.Globalization.CultureInfo CULTUREINFO_US = new System.Globalization.CultureInfo("en-US");


		AppController()
		{
		}



		/// <summary>
		/// Called when library initialization is completed.
		/// </summary>
		public void OnLibraryInitCompleted()
		{
			// Get BLE manager instance
			mBLEManager = BLEManager.Instance;

			// Entry OnWatchTimeStateUpdated
			mBLEManager.OnWatchTimeStateUpdated += OnWatchTimeStateUpdatedAsync;
			// The current-time handler drives the 24-hour analytics report; the time-state handler
			// drives the out-of-sync alert.
			mBLEManager.OnCurrentTimeStateUpdated += OnCurrentTimeStateUpdated;

			// Get watch data manager instance
			mWatchDataManager = WatchDataManager.Instance;

			// Entry OnWatchDataTransmitStarted, OnWatchDataTransmitCompleted
			mWatchDataManager.OnWatchDataTransmitStarted += NotifyWatchDataTransmitStarted;
			mWatchDataManager.OnWatchDataTransmitCompleted += NotifyWatchDataTransmitCompleted;

			// Get GTS manager
			mGTSManager = GTSManager.Instance;
            // Entry OnTimeZoneChanged
            mGTSManager.OnTimeZoneChanged += GTSManager_OnTimeZoneChanged;

        }


		/// <summary>
		/// Raises the time zone changed event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void GTSManager_OnTimeZoneChanged(
			object								sender,
			OnTimeZoneChangedEventArgs e)
		{
			// ignore if the EULA is not agreed or/and the privacy policy is not accepted
			if(!AppSettings.Instance.IsEulaAgreed || !AppModel.PrivacySetting.IsAnswered) {
				// Events arriving before both prompts are answered are dropped, not queued for
				// later.
				return;
			}

			ChangeTimeZoneType type = e.Type;
			// ChangeCity and ChangeDST share one message; OffsetUTCTime gets the unknown-zone
			// message; any other type is ignored.
			switch(type) {
				case ChangeTimeZoneType.ChangeCity:
				case ChangeTimeZoneType.ChangeDST:
                    // The city is looked up only for the log line; a null result does not stop the
                    // notification.
                    City city = CityData.Instance.GetCity(e.CityNo);
					Log.Debug(TAG, "GTSManager_OnTimeZoneChanged() Type=ChangeCity, CityNo={0:x}, City is {1}",
						e.CityNo, (city == null) ? "null" : "not null");
                    NotifyTimezoneChanged(AppResources.the_time_zone_was_changed);
                    break;
				case ChangeTimeZoneType.OffsetUTCTime:
					NotifyTimezoneChanged(AppResources.the_time_zone_unknown);
					break;
				default:
					break;
			}
		}


		/// <summary>
		/// Notifies the user that the time zone changed.
		/// </summary>
		/// <param name="message">Message.</param>
		void NotifyTimezoneChanged(string message)
		{
			// Is the application in the foreground?
			bool isInForeground = DependencyService.Get<IDependencyUtils>().IsApplicationInForeground();
			// Without an Application there is no page to alert on, so the system notification path
			// is used instead.
			if(Application.Current == null) {
				isInForeground = false;
			}

			if(isInForeground) {

				// If no suitable top page exists, nothing is shown, and no notification is sent in
				// its place.
				CurrentPage?.DisplayAlert(String.Empty, message, AppResources.ok);

			} else {

				NotificationsManager.NotifyMessage(message, NotificationsManager.NotifyType.TimezoneChanged);

			}
		}


		/// <summary>
		/// Raises the watch time state updated event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		async void OnWatchTimeStateUpdatedAsync(
			object									sender,
			OnWatchTimeStateUpdatedEventArgs e)
		{
			Log.Debug(TAG, "OnWatchTimeStateUpdatedAsync() : e.Different={0}, mIsAdjustingTime={1}", e.Different, mIsAdjustingTime);

			// event notification
			if(mOnWatchTimeStateUpdated(sender, e)) {
				// A true result from the attached handler skips all default handling, including
				// clearing mIsAdjustingTime and the per-watch suppression flag.
				return;
			}

			// Example: a mismatch while not adjusting shows the alert; a mismatch while adjusting,
			// or any matching report, falls to the else branch and resets both flags.
			if(e.Different && !mIsAdjustingTime) {

				// the alert is display?
				if(!AppSettings.Instance.IsNotDisplayWatchTimeStateUpdatedAlert(
						e.Watch.Identifier)) {

					// Adobe Analytics
					AdobeAnalytics.AdobeMobileAnalytics analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;


					// Display alert
					GshockAppPage page = CurrentPage;
					if(page == null) {
						// Nothing changes here, so the alert is offered again on the next mismatch
						// event.
						return;
					}
					bool ret = await page.ShowAlert(
						AppResources.time_is_out_of_sync,
						AppResources.the_time_displayed_in_the_application_may_differ_depending_on_the_operation_of_the_watch,
						AppResources.sync_now, AppResources.cancel);
					if(ret) {
						analytics.ActionTimeMayDiffer(true);
						string identifier = e.Watch.Identifier;
						if (identifier != null) {
							Log.Debug(TAG, "OnWatchTimeStateUpdatedAsync() : calling BLEManager.ForcedTimeAdjust()");
							// mIsAdjustingTime is set only when the watch has an identifier;
							// otherwise the adjust is not requested and the flag stays false.
							mBLEManager.ForcedTimeAdjust(identifier);
							// set to confirm after the time is set
							mIsAdjustingTime = true;
						}
					} else {
						analytics.ActionTimeMayDiffer(false);
						// Declining suppresses this alert for that watch until a later event
						// reaches the else branch and clears the setting.
						AppSettings.Instance.SetNotDisplayWatchTimeStateUpdatedAlert(e.Watch.Identifier, true);
					}
				} else {
					Log.Debug(TAG, "OnWatchTimeStateUpdatedAsync() : AppSettings.IsNotDisplayWatchTimeStateUpdatedAlert()=true");
				}

			} else {

				// Confirm is done
				mIsAdjustingTime = false;

				// Set flag off
				AppSettings.Instance.SetNotDisplayWatchTimeStateUpdatedAlert(e.Watch.Identifier, false);

			}
		}


		void OnCurrentTimeStateUpdated(
			object								sender,
			OnCurrentTimeStateUpdatedEventArgs e)
		{
			Log.Debug(TAG, string.Format("OnCurrentTimeStateUpdated() : e.Start={0}, e.Result={1}", e.Start, e.Result));
			// Only a completed (not starting), successful update is considered.
			if(!e.Start && e.Result == CurrentTimeStateUpdatedResult.Success) {
				if(Is24HourSpendFromBeforeTimeStateUpdated(e.Watch)) {
					// get basic data
					mCurrentTimeStateUpdatedWatch = e.Watch as ConnectingWatch;
					// A watch of another type cannot be read from, so the report is sent at once
					// with no SKDTMR value.
					if(mCurrentTimeStateUpdatedWatch == null) {
						SendAnalyticsActionBLETimeCorrectComplete24H(e.Watch, AdobeAnalytics.Skdtmr.NONE);
						return;
					}
					// Subscribed before the read starts so the response cannot be missed; the
					// response handler removes this subscription.
					mCurrentTimeStateUpdatedWatch.OnUpdatedResponse += MCurrentTimeStateUpdatedWatch_OnUpdatedResponse;
					mCurrentTimeStateUpdatedWatch.ReadCharacteristic(
						WatchConstants.GattTarget.GATT_TIME_12_24);
				}
			}
		}

		/// <summary>
		/// Compares city 0's clock, treated as offset zero and moved back 24 hours, with the stored
		/// date. Example: clock at 10:00 gives 10:00 the day before; a stored 09:00 that day
		/// returns true, a stored 11:00 returns false.
		/// </summary>
		bool Is24HourSpendFromBeforeTimeStateUpdated(IWatch aWatch) {
			Log.Debug(TAG, "Is24HourSpendFromBeforeTimeStateUpdated(" + aWatch.Identifier + ")");
			City city = CityData.Instance.GetCity(0);
			CityTimeInfo info = city.CityTimeInfo;
			DateTimeOffset lastUpdateTime = AppSettings.Instance.GetLastCurrentTimeStateUpdatedDate(aWatch.Identifier);
			// utc +0
			DateTimeOffset now = new DateTimeOffset(info.DateTime, TimeSpan.FromSeconds(0)).AddHours(-24);  //utc +0 -24h
			bool ret = (now >= lastUpdateTime);
			Log.Debug(TAG, string.Format("  {0} >= {1} ===> ret={2}", now.ToString(System.Globalization.CultureInfo.InvariantCulture), lastUpdateTime.ToString(System.Globalization.CultureInfo.InvariantCulture), ret));
			return ret;
		}

		/// <summary>
		/// Stores the same offset-zero basis that Is24HourSpendFromBeforeTimeStateUpdated compares
		/// against, so the two stay consistent.
		/// </summary>
		void Set24HourSpendFromBeforeTimeStateUpdated(IWatch aWatch) {
			Log.Debug(TAG, "Set24HourSpendFromBeforeTimeStateUpdated(" + aWatch.Identifier + ")");
			City city = CityData.Instance.GetCity(0);
			CityTimeInfo info = city.CityTimeInfo;
			AppSettings.Instance.SetLastCurrentTimeStateUpdatedDate(aWatch.Identifier, new DateTimeOffset(info.DateTime, TimeSpan.FromSeconds(0)));
		}
		
		void MCurrentTimeStateUpdatedWatch_OnUpdatedResponse(object sender, UpdatedResponseEventArgs e)
		{
			Log.Debug(TAG, string.Format("MCurrentTimeStateUpdatedWatch_OnUpdatedResponse() : e.Result={0}", e.Result));
			// Responses for other targets are ignored and leave the subscription in place.
			if(e.Target != WatchConstants.GattTarget.GATT_TIME_12_24) {
				return;
			}
			// unregister event
			mCurrentTimeStateUpdatedWatch.OnUpdatedResponse -= MCurrentTimeStateUpdatedWatch_OnUpdatedResponse;
			// On success WatchSettingForBasicData decodes the raw value to obtain the SKDTMR flag;
			// a failed read is reported as NONE.
			if(e.Result == WatchConstants.GattResult.Success) {
				// SKDTMR
				WatchSettingForBasicData basicData = new WatchSettingForBasicData(e.Value);
				SendAnalyticsActionBLETimeCorrectComplete24H(mCurrentTimeStateUpdatedWatch, basicData.SKDTMR ? AdobeAnalytics.Skdtmr.ON : AdobeAnalytics.Skdtmr.OFF);
			} else {
				SendAnalyticsActionBLETimeCorrectComplete24H(mCurrentTimeStateUpdatedWatch, AdobeAnalytics.Skdtmr.NONE);
			}
		}
		
		/// <summary>
		/// Whatever the SKDTMR value, sending the report also stores the date, so the 24-hour
		/// window restarts from this report.
		/// </summary>
		void SendAnalyticsActionBLETimeCorrectComplete24H(IWatch aWatch, AdobeAnalytics.Skdtmr aSkdtmr) {
			Log.Debug(TAG, string.Format("SendAnalyticsActionBLETimeCorrectComplete24H({0}, {1})", aWatch.Identifier, aSkdtmr));
			
			int accounts = ScheduleTimerManager.Instance.GetCurrentAccounts().Count;
			int schedules = CountNumberOfSchedules(aWatch);
			
			AdobeAnalytics.AdobeMobileAnalytics analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
			analytics.ActionBLETimeCorrectComplete24H(aSkdtmr, accounts, schedules);

			// remember when the report was sent
			Set24HourSpendFromBeforeTimeStateUpdated(aWatch);
		}
		
		int CountNumberOfSchedules(IWatch aWatch) {
			ConnectingWatch c = aWatch as ConnectingWatch;
			RegisteredWatch r = aWatch as RegisteredWatch; 
			// When the watch is neither type, the registered watches are searched by identifier;
			// the last match wins.
			if(c == null && r == null) {
				foreach(RegisteredWatch watch in BLEManager.Instance.RegisteredWatches)	{
					if(watch.Identifier == aWatch.Identifier) {
						r = watch;
					}
				}
			}
			CityTimeInfo info = c == null ? r.HTCity.CityTimeInfo : c.HTCity.CityTimeInfo;
			int timezone = info.TimeZone;
			// Today's date as seen in the watch's home-time city, used to pick out schedules that
			// fall entirely on that day.
			DateTime nowdt = info.DateTime.Date;
            
            var scheduleTimerInfos = ScheduleTimerManager.Instance.GetSchedules();
			int ret = 0;
			foreach(ScheduleTimerInfo scheduleTimerInfo in scheduleTimerInfos) {
				if (scheduleTimerInfo == null) continue;
				// Both ends are shifted by the home city's offset before comparing. Example: a
				// start of 23:30 with an offset of 60 lands at 00:30 the next day, so that
				// schedule is not counted.
				DateTime start = ConvertDateTime(scheduleTimerInfo.StartYYMMDDHHMM, timezone);
				DateTime end = ConvertDateTime(scheduleTimerInfo.EndYYMMDDHHMM, timezone);
				if(start.Date.Equals(nowdt) && end.Date.Equals(nowdt)) {
					ret++;
				}
			}
			return ret;
		}
		
		DateTime ConvertDateTime(string aDateYYMMDDHHMM, int aTimeZone) {
			DateTime ret = DateTime.MinValue;
			// A string that is null, not ten characters, or unparsable yields DateTime.MinValue,
			// whose date does not match a real current date, so that schedule is not counted.
			if(aDateYYMMDDHHMM != null && aDateYYMMDDHHMM.Length == 10) {
				try {
					// The offset is added as minutes to the parsed local time.
					ret = DateTime.ParseExact(aDateYYMMDDHHMM, "yyMMddHHmm", CULTUREINFO_US ).AddMinutes(aTimeZone);
				} catch(Exception) {
					// ignore
				}
			}
			return ret;
		}


		/// <summary>
		/// Raises the watch time state updated default event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		static bool OnWatchTimeStateUpdatedDefault(
			object									sender,
			OnWatchTimeStateUpdatedEventArgs e)
		{
			Log.Debug(TAG, "OnWatchTimeStateUpdatedDefault() : false");
			// Returning false lets OnWatchTimeStateUpdatedAsync continue with its own alert
			// handling.
			return false;
		}


		public void AttachWatchTimeStateUpdatedHandler(OnWatchTimeStateUpdatedHandler aHandler)
		{
			// Replaces rather than adds, so only one handler can intercept time-state events at a
			// time.
			mOnWatchTimeStateUpdated = aHandler;
		}


		public void DetachWatchTimeStateUpdatedHandler()
		{
			// Restores the default, which never consumes the event.
			mOnWatchTimeStateUpdated = new OnWatchTimeStateUpdatedHandler(OnWatchTimeStateUpdatedDefault);
		}

		/// <summary>
		/// Forwards watch data transmission start notification to subscribers
		/// </summary>
		/// <param name="aWatchDataTransmitStartedHandler"></param>
		public void NotifyWatchDataTransmitStarted(object sender, OnWatchDataTransmitStartedEventArgs aWatchDataTransmitStartedHandler) {
			// The original sender is replaced by this controller when forwarding.
			mOnWatchDataTransmitStarted?.Invoke(this, aWatchDataTransmitStartedHandler);
		}


		/// <summary>
		/// Forwards watch data transmition end notification to subscribers
		/// </summary>
		/// <param name="aWatchDataTransmitCompletedHandler"></param>
		public void NotifyWatchDataTransmitCompleted(object sender, OnWatchDataTransmitCompletedEventArgs aWatchDataTransmitCompletedHandler) {
			mOnWatchDataTransmitCompleted?.Invoke(this, aWatchDataTransmitCompletedHandler);
		}

		/// <summary>
		/// Attach the subscriber to watch data transmission status change event notifications
		/// </summary>
		/// <param name="aWatchDataTransmitStartedHandler"></param>
		public void AttachWatchDataTransmitStartedHandler(OnWatchDataTransmitStartedHandler aWatchDataTransmitStartedHandler) {
			// Replaces any previously attached subscriber.
			mOnWatchDataTransmitStarted = aWatchDataTransmitStartedHandler;
		}


		/// <summary>
		/// Detach the subscriber from watch data transmission status change event notifications
		/// </summary>
		public void DetachWatchDataTransmitStartedHandler() {
			mOnWatchDataTransmitStarted = null;
		}


		/// <summary>
		/// Attach the subscriber to watch data transmission completion event notifications
		/// </summary>
		/// <param name="aWatchDataTransmitCompletedHandler"></param>
		public void AttachWatchDataTransmitCompletedHandler(OnWatchDataTransmitCompletedHandler aWatchDataTransmitCompletedHandler) {
			mOnWatchDataTransmitCompleted = aWatchDataTransmitCompletedHandler;
		}


		/// <summary>
		/// Detach the subscriber from watch data transmission completion event notifications
		/// </summary>
		public void DetachWatchDataTransmitCompletedHandler() {
			mOnWatchDataTransmitCompleted = null;
		}

		bool mIsDisposed = false;
		public void Dispose()
		{
			// Makes Dispose safe to call more than once; attached subscriber handlers are not
			// cleared here.
			if (mIsDisposed)
				return;
			mIsDisposed = true;

			if(mGTSManager != null) {
				// Exit OnTimeZoneChanged
				mGTSManager.OnTimeZoneChanged -= GTSManager_OnTimeZoneChanged;
			}

			if(mWatchDataManager != null) {
				// Exit OnWatchDataTransmitStarted, OnWatchDataTransmitCompleted
				mWatchDataManager.OnWatchDataTransmitStarted -= NotifyWatchDataTransmitStarted;
				mWatchDataManager.OnWatchDataTransmitCompleted -= NotifyWatchDataTransmitCompleted;
			}

			if(mBLEManager != null) {
				// Exit OnWatchTimeStateUpdated
				mBLEManager.OnWatchTimeStateUpdated -= OnWatchTimeStateUpdatedAsync;
				mBLEManager.OnCurrentTimeStateUpdated -= OnCurrentTimeStateUpdated;
			}
		}
	}
}
