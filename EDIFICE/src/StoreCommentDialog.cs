/*
 * Decides whether to ask the user for a store comment, using one rule for Android and one for iOS,
 * based on app-wide settings. The Android rule requires that the user has not already agreed and
 * that fewer than three requests have been shown this year. It also requires that more than
 * PERIODTIME has passed since first install and since the last cancel. The iOS rule checks only
 * the time since install. When the caller asks for it, the Android path also records one more show
 * for the current year.
 */
using Xamarin.Forms;
using CASIO_UI_Kit;
using CASIO_Lib;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace EDIFICE {
	/// <summary>
	/// コメント依頼ダイアログ
	/// </summary>
	public class StoreCommentDialog:View {

		/// <summary>
		/// ログ出力に使うタグです。
		/// </summary>
		private const string TAG = "";

		// 1day:24h
		private const int PERIODTIME = 168;

		/// <summary>
		/// バインドするプロパティー。
		/// </summary>
		public static readonly BindableProperty ShowDialogProperty =
			BindableProperty.Create(nameof(ShowDialog), typeof(int), typeof(StoreCommentDialog), defaultValue:0, BindingMode.TwoWay, propertyChanged:null);

		// 種別-ダイアログOK
		public const int STEPDWARF = 1;

		/// <summary>
		/// ダイアログ表示種別
		/// </summary>
		public int ShowDialog {
			get {
				return (int)GetValue (ShowDialogProperty);
			}
			set {
				SetValue (ShowDialogProperty, value);
			}
		}

		/// <summary>
		/// 表示するかどうか
		/// </summary>
		/// <returns>結果</returns>
		public static bool IsShouldShowStoreCommentDiolagForAndroidByTimeAdjust(bool IsUpdateData) {
			Boolean lIsShouldShow = false;


			// Once CommentIsOk is set, none of the other checks run and the result is false.
			if (AppSettings.Instance.CommentIsOk == false) {

				// The year key is formatted in en-US so it is the Gregorian year whatever the
				// device culture.
				List<AppSettings.OneYearCommentForThai> lOneYearCommentShowNum = AppSettings.Instance.GetOneYearCommentShowNum(DateTime.Now.ToString("yyyy", new CultureInfo("en-US")));
				int lOneYearCommentShowCount = lOneYearCommentShowNum.Count;
				Log.Debug(TAG, "DisplayStoreCommentMessage OneYearCommentCount:" + lOneYearCommentShowCount);

				// Counts of 0, 1 and 2 pass, so at most three shows per year are allowed.
				if (lOneYearCommentShowCount < 3) {

					String lFirstInstallTime = AppSettings.Instance.FirstInstallTimeForThai;
					Boolean lIsOneWeekFromFirstInstall = false;
					DateTime lNow = DateTime.Now;
					// An empty install time makes the result false.
					if (lFirstInstallTime != "") {
						int lDayToPass = TimeUtil.DateDiff(lFirstInstallTime, lNow);
						Log.Debug(TAG, "DisplayStoreCommentMessage now:" + lNow.ToString() + " daysFromFirstInstall:" + lDayToPass);
						lIsOneWeekFromFirstInstall |= (lDayToPass > PERIODTIME);
					} else {
						lIsOneWeekFromFirstInstall = false;
					}
					Log.Debug(TAG, "DisplayStoreCommentMessage IsOneWeekFromFirstInstall:" + lIsOneWeekFromFirstInstall);

					if (lIsOneWeekFromFirstInstall) {
						String lCancelCommentTime = AppSettings.Instance.CancelCommentTimeForThai;
						Boolean lIsOneWeekFromCancelComment = false;
						// If no cancel has been recorded, this check counts as passed.
						if (lCancelCommentTime == "") {
							lIsOneWeekFromCancelComment = true;
						} else {
							int lDayToPass = TimeUtil.DateDiff(lCancelCommentTime, lNow);
							Log.Debug(TAG, "DisplayStoreCommentMessage now:" + lNow.ToString() + " daysFromCancelCommentTime:" + lDayToPass);
							lIsOneWeekFromCancelComment |= (lDayToPass > PERIODTIME);
						}
						Log.Debug(TAG, "DisplayStoreCommentMessage IsOneWeekFromCancelComment:" + lIsOneWeekFromCancelComment);

						if (lIsOneWeekFromCancelComment) {
							// The count is saved only when IsUpdateData is true, so callers can
							// check the result without using up a show.
							if (IsUpdateData) {
								lOneYearCommentShowCount ++;
								AppSettings.Instance.AddOneYearCommentShowNum(lNow.ToString("yyyy", new CultureInfo("en-US")), lOneYearCommentShowCount);
							}
							lIsShouldShow = true;
						}
					}
				}
			}
			return lIsShouldShow;
		}

		public static bool IsShouldShowStoreCommentDiolagForIosByTimeAdjust(bool IsUpdateData) {
			Boolean lIsShouldShow = false;
			String lFirstInstallTime = AppSettings.Instance.FirstInstallTimeForThai;
			Boolean lIsOneWeekFromFirstInstall = false;
			DateTime lNow = DateTime.Now;
			// The iOS rule has no agreed flag, yearly limit or cancel-time check; it needs only
			// more than PERIODTIME from install.
			if (lFirstInstallTime != "") {
				int lDayToPass = TimeUtil.DateDiff(lFirstInstallTime, lNow);
				lIsOneWeekFromFirstInstall |= (lDayToPass > PERIODTIME);
			} else {
				lIsOneWeekFromFirstInstall = false;
			}
			if (lIsOneWeekFromFirstInstall) {
				lIsShouldShow = true;
			}
			return lIsShouldShow;
		}

	}
}
