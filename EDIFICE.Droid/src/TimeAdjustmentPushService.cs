using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using CASIO_Lib;
using CASIO_Lib.Droid;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE.Droid
{
	/// <summary>
	/// The daily 13:00 alarm that MainActivity sets starts this service. While the weekly
	/// auto-time-adjustment reminder is on (AppSettings.TimeAdjustmentIsOn is false) and a week has
	/// passed since the last check, it posts the check result as a notification and leaves the
	/// check dialog for the app to show when it next comes to the front.
	/// </summary>
	[Service(Name = "com.dordario.edificeconnected.TimeAdjustmentPushService")]
	public class TimeAdjustmentPushService : Service
	{
		private const int ID_TIME_ADJUSTMENT = 1002;

		private readonly AndroidLog mLog = new AndroidLog();

		public override IBinder OnBind(Intent intent)
		{
			return null;
		}

		public override StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
		{
			mLog.Debug(nameof(TimeAdjustmentPushService), "OnStartCommand()");

			NotifyIfDue();
			StopSelf();
			return StartCommandResult.NotSticky;
		}

		/// <summary>
		/// The same conditions as AppModel.ShowTimeAdjustmentDialog without a push: watches with a
		/// time-adjustment history, the reminder on, and a week since the date last stored.
		/// </summary>
		private void NotifyIfDue()
		{
			if (App.Model != null && App.Model.IsDemoMode)
			{
				return;
			}

			List<RegisteredWatch> registeredWatchList = BLEManager.Instance.RegisteredWatches;
			if (registeredWatchList.Count == 0 || TimeUtil.IsAllRegisteredWatchNoHistories(registeredWatchList))
			{
				return;
			}
			if (AppSettings.Instance.TimeAdjustmentIsOn)
			{
				return;
			}
			string settingsDay = AppSettings.Instance.TimeAdjustmentTimeForThai;
			DateTime now = DateTime.Now;
			if (settingsDay == "" || !TimeUtil.IsTimeAdjustmentWeekFromNow(settingsDay, now.Date))
			{
				return;
			}

			string text = TimeUtil.IsTimeAdjustmentNormal(now, registeredWatchList)
				? AppResources.the_auto_time_adjustment_function_is_working_normally_on_all_registered_watches
				: AppResources.more_than_3_days_have_passed_on_some_of_the_watches_since_the_last_successful_auto_time_adjustment;

			DependencyService.Get<INotificationsManager>().Notify(ID_TIME_ADJUSTMENT, text, true, false);

			// The app shows the check dialog from GoToFirstPage the next time it comes to the front.
			AppSettings.Instance.TimeAdjustmentDialogShouldShow = true;
			AppSettings.Instance.TimeAdjustmentIsShow = true;
		}
	}
}
