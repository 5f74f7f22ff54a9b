using System;
using Android.Content;

namespace CASIO_Lib.Droid
{
    /// <summary>The library's start on Android, called once from the Application.</summary>
    public class AndroidLibrary
    {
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
            OnInitCompleted?.Invoke(this, EventArgs.Empty);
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
