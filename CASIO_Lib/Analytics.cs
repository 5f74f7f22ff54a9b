using System.Collections.Generic;

namespace CASIO_Lib
{
    /// <summary>
    /// The library's screen tracker for Google Analytics. No analytics service is reachable here,
    /// so a screen the user allowed to be tracked is kept in the sent list and logged.
    /// </summary>
    public class Analytics
    {
        private static Analytics sInstance;

        private readonly List<string> mSentScreens = new List<string>();

        public static Analytics Instance => sInstance ?? (sInstance = new Analytics());

        private Analytics()
        {
        }

        /// <summary>The screen names sent, oldest first.</summary>
        public IReadOnlyList<string> SentScreens => mSentScreens;

        /// <summary>Sends the screen only while the user's privacy answer allows Google Analytics.</summary>
        public void SendScreenTracker(string screenName)
        {
            if (!Library.Instance.PrivacySetting.OptionGoogleAnalytics)
            {
                return;
            }
            mSentScreens.Add(screenName);
            Log.Debug("Analytics", "SendScreenTracker({0})", screenName);
        }
    }
}
