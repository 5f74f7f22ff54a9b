// Stand-in for Mono.Android's smaller Android.Content types: ContentResolver (its queries answered by
// the phone's calendar, AndroidHost.PhoneCalendar), ClipData, dialog interfaces, SyncRequest and the
// enums the app names.
using System;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
	public enum FileCreationMode
	{
		Private = 0
	}

	public enum TrimMemory
	{
		Complete = 80,
		Moderate = 60,
		Background = 40,
		UiHidden = 20,
		RunningCritical = 15,
		RunningLow = 10,
		RunningModerate = 5
	}

	public enum DialogButtonType
	{
		Positive = -1,
		Negative = -2,
		Neutral = -3
	}

	public abstract class ContentResolver : Java.Lang.Object
	{
		/// <summary>Sync requests the app made, for the host (no sync adapter runs here).</summary>
		public static System.Collections.Concurrent.ConcurrentQueue<SyncRequest> Requested { get; } = new System.Collections.Concurrent.ConcurrentQueue<SyncRequest>();

		public static void RequestSync(SyncRequest request)
		{
			Requested.Enqueue(request);
		}

		/// <summary>The rows the URI's provider answers; null when no provider has the URI's authority.</summary>
		public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
		{
			// Android hands selection and sort order to the provider; here either one throws.
			if (selection != null || sortOrder != null)
			{
				throw new NotSupportedException("the providers here take no selection or sort order");
			}
			return AndroidHost.PhoneCalendar.Query(uri, projection);
		}
	}

	public class ClipData : Java.Lang.Object
	{
		private readonly Item[] mItems;

		public ClipData(params Item[] items)
		{
			mItems = items;
		}

		public virtual int ItemCount => mItems.Length;

		public virtual Item GetItemAt(int index) => mItems[index];

		public class Item : Java.Lang.Object
		{
			public Item(Android.Net.Uri uri)
			{
				Uri = uri;
			}

			public virtual Android.Net.Uri Uri { get; }
		}
	}

	public interface IDialogInterface : IJavaObject
	{
		void Dismiss();
	}

	public interface IDialogInterfaceOnShowListener : IJavaObject
	{
		void OnShow(IDialogInterface dialog);
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which)
		{
			Which = which;
		}

		public int Which { get; }
	}

	public class SyncRequest : Java.Lang.Object
	{
		internal SyncRequest(Android.Accounts.Account account, string authority, Bundle extras, bool once)
		{
			Account = account;
			Authority = authority;
			Extras = extras;
			IsOnce = once;
		}

		public Android.Accounts.Account Account { get; }
		public string Authority { get; }
		public Bundle Extras { get; }
		public bool IsOnce { get; }

		public class Builder : Java.Lang.Object
		{
			private Android.Accounts.Account mAccount;
			private string mAuthority;
			private Bundle mExtras;
			private bool mOnce;

			public Builder()
			{
			}

			public virtual Builder SetExtras(Bundle bundle)
			{
				mExtras = bundle;
				return this;
			}

			public virtual Builder SetSyncAdapter(Android.Accounts.Account account, string authority)
			{
				mAccount = account;
				mAuthority = authority;
				return this;
			}

			public virtual Builder SyncOnce()
			{
				mOnce = true;
				return this;
			}

			public virtual SyncRequest Build() => new SyncRequest(mAccount, mAuthority, mExtras, mOnce);
		}
	}
}

namespace Android.Accounts
{
	public class Account : Java.Lang.Object
	{
		public Account(string name, string type)
		{
			Name = name;
			Type = type;
		}

		public string Name { get; }

		public string Type { get; }
	}
}
