// Stand-in for Mono.Android's Android.Media RingtoneManager and Ringtone: the phone's speaker is the
// host's output, where a ringtone prints what it plays ("D/Ringtone: play <uri>") and when it stops.
using System;
using Android.Content;

namespace Android.Media
{
	public enum RingtoneType
	{
		Ringtone = 1,
	}

	public class RingtoneManager : Java.Lang.Object
	{
		public static Android.Net.Uri GetDefaultUri(RingtoneType type) => Android.Net.Uri.Parse("content://settings/system/ringtone");

		public static Ringtone GetRingtone(Context context, Android.Net.Uri ringtoneUri) => new Ringtone(ringtoneUri);
	}

	public class Ringtone : Java.Lang.Object
	{
		private readonly Android.Net.Uri mUri;

		internal Ringtone(Android.Net.Uri uri)
		{
			mUri = uri;
		}

		public void Play() => Console.WriteLine("D/Ringtone: play " + mUri);

		public void Stop() => Console.WriteLine("D/Ringtone: stop " + mUri);
	}
}
