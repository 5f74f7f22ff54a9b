// Stand-in for Mono.Android's Android.Preferences namespace, which 005 imports but does not use.
namespace Android.Preferences
{
	internal sealed class PreferenceManager
	{
	}
}
