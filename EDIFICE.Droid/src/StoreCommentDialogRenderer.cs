using System;
using System.Globalization;
using Android.Content;
using EDIFICE.Resx;

namespace EDIFICE.Droid
{
	/// <summary>
	/// Android side of EDIFICE's StoreCommentDialog: the native dialog that asks the user to rate the
	/// app. StoreCommentDialog decides when it is due; this shows it and stores the answer.
	/// </summary>
	public class StoreCommentDialogRenderer
	{
		public class NativeStoreCommentDialog
		{
			private readonly Context mContext;

			public NativeStoreCommentDialog(Context context)
			{
				mContext = context;
			}

			/// <summary>
			/// "Rate" records the acceptance, so the dialog is never due again, and opens the app's
			/// store page; "Cancel" records the time, which holds the next prompt off for a week.
			/// </summary>
			public void ShowAlterDialog()
			{
				new Android.App.AlertDialog.Builder(mContext)
					.SetMessage(AppResources.thank_you_for_using_edifice_connected_please_rate_the_app_if_you_can)
					.SetCancelable(false)
					.SetPositiveButton(AppResources.rate, (sender, args) =>
					{
						AppSettings.Instance.CommentIsOk = true;
						var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + mContext.PackageName));
						mContext.StartActivity(intent);
					})
					.SetNegativeButton(AppResources.cancel, (sender, args) =>
					{
						// Stored in the same en-US form as FirstInstallTimeForThai, which
						// StoreCommentDialog reads with TimeUtil.DateDiff.
						AppSettings.Instance.CancelCommentTimeForThai = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", new CultureInfo("en-US"));
					})
					.Show();
			}
		}
	}
}
