namespace CASIO_Lib
{
    /// <summary>
    /// The library's screen tracker for Google Analytics. No analytics service is reachable here,
    /// so a screen the user allowed to be tracked is logged.
    /// </summary>
    public class Analytics
    {
        private static Analytics sInstance;

        public static Analytics Instance => sInstance ?? (sInstance = new Analytics());

        private Analytics()
        {
        }

        /// <summary>Sends the screen only while the user's privacy answer allows Google Analytics.</summary>
        public void SendScreenTracker(string screenName)
        {
            if (!Library.Instance.PrivacySetting.OptionGoogleAnalytics)
            {
                return;
            }
            Log.Debug("Analytics", "SendScreenTracker({0})", screenName);
        }
    }
}
