// Part of the host (stands in for the phone's quick-settings switch): the user turns location on or off.
// Android then enables or disables its location providers and broadcasts
// LocationManager.ProvidersChangedAction to the receivers registered for it.
using Android.Content;
using Android.Locations;

namespace AndroidHost
{
	public static class LocationSwitch
	{
		public static void Set(bool on)
		{
			if (LocationManager.SwitchedOn == on)
			{
				return;
			}
			LocationManager.SwitchedOn = on;
			Android.App.Application.Context.SendBroadcast(new Intent(LocationManager.ProvidersChangedAction));
		}
	}
}
