using System;
using Android.Content;

namespace CASIO_Lib.Droid
{
    /// <summary>The library's start on Android, called once from the Application.</summary>
    public class AndroidLibrary
    {
        private Android.Media.Ringtone mRingtone;

        public event EventHandler OnInitCompleted;

        /// <summary>Starts the library; OnInitCompleted is raised once it is ready.</summary>
        public void Init(Context aContext)
        {
            Library.Instance.Init();
            new AndroidLocationManager(aContext);
            // The phone's calendar, for the schedule timer.
            new AndroidCalendar(aContext);
            // The phone's time zone is followed once location may be used (the app starts it
            // itself when the permission is first granted).
            if (aContext.CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted)
            {
                GTSManager.Instance.StartUpdate();
            }
            FindMeManager.Instance.OnFindMeStateUpdated += (s, e) => Ring(aContext, e.Start);
            OnInitCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The phone rings with the phone finder's sound (empty: the default ringtone) while the watch asks.</summary>
        private void Ring(Context aContext, bool aStart)
        {
            mRingtone?.Stop();
            mRingtone = null;
            if (aStart)
            {
                string sound = FindMeManager.Instance.SoundUri;
                var uri = sound.Length > 0 ? Android.Net.Uri.Parse(sound) : Android.Media.RingtoneManager.GetDefaultUri(Android.Media.RingtoneType.Ringtone);
                mRingtone = Android.Media.RingtoneManager.GetRingtone(aContext, uri);
                mRingtone.Play();
            }
        }
    }

    /// <summary>The library's log on Android.</summary>
    public class AndroidLog
    {
        public void Debug(string aTag, string aMessage)
        {
            Android.Util.Log.Debug(aTag, aMessage);
        }
    }

    /// <summary>Screen units on Android.</summary>
    public static class ViewUtils
    {
        private static float sDensity = 1;

        public static void Init(Context aContext)
        {
            sDensity = aContext.Resources.DisplayMetrics.Density;
        }

        public static int DpToPixels(int aDp)
        {
            return (int)Math.Round(aDp * sDensity);
        }
    }

    /// <summary>The city table on Android.</summary>
    public class AndroidCityData
    {
        public City GetCity(uint aCityNo)
        {
            return CityData.Instance.GetCity(aCityNo);
        }
    }
}
