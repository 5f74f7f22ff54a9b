// Stand-in for the Android support library (Android.Support.V4) and AndroidX.Core compat helpers the
// app calls: permission checks go to the context, notifications are enabled, FileProvider gives a
// content Uri, ShareCompat starts a chooser activity.
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Android.Support.V4.Content
{
	public class ContextCompat : Java.Lang.Object
	{
		public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
	}
}

namespace Android.Support.V4.App
{
	public sealed class NotificationManagerCompat : Java.Lang.Object
	{
		private NotificationManagerCompat()
		{
		}

		public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();

		public bool AreNotificationsEnabled() => true;
	}
}

namespace AndroidX.Core.Content
{
	public class ContextCompat : Java.Lang.Object
	{
		public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
	}

	public class FileProvider : Java.Lang.Object
	{
		public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
		{
			// Android maps the file's path through the provider's configured paths; this stub
			// keeps only the escaped file name, so two files with one name get the same Uri.
			return Android.Net.Uri.Parse("content://" + authority + "/" + Uri.EscapeDataString(file.Name));
		}
	}
}

namespace AndroidX.Core.App
{
	public class ShareCompat : Java.Lang.Object
	{
		public class IntentBuilder : Java.Lang.Object
		{
			private readonly Android.App.Activity mActivity;
			private readonly Intent mIntent = new Intent(Intent.ActionSend);
			private string mChooserTitle;

			private IntentBuilder(Android.App.Activity activity)
			{
				mActivity = activity;
			}

			public static IntentBuilder From(Android.App.Activity launchingActivity) => new IntentBuilder(launchingActivity);

			public virtual IntentBuilder SetChooserTitle(string title)
			{
				mChooserTitle = title;
				return this;
			}

			public virtual IntentBuilder SetText(string text)
			{
				mIntent.PutExtra(Intent.ExtraText, text);
				return this;
			}

			public virtual IntentBuilder SetType(string mimeType)
			{
				mIntent.SetType(mimeType);
				return this;
			}

			public virtual void StartChooser()
			{
				var chooser = new Intent("android.intent.action.CHOOSER");
				chooser.PutExtra("android.intent.extra.INTENT", mIntent);
				chooser.PutExtra("android.intent.extra.TITLE", mChooserTitle);
				mActivity.StartActivity(chooser);
			}
		}
	}
}
