/*
 * Holds library-wide state as a lazily made singleton. The state covers the user's privacy
 * answers, loaded from and saved to the library preferences, and the running mode, which switches
 * BLEManager between a demo watch and normal use. Init re-reads the answers, which are first read
 * when the instance is created, and asks BLEManager to reload its registered watches.
 * SetPrivacySetting saves, then reports success or failure through OnPrivacySettingCompleted on
 * the main thread.
 */
using System;
using CASIO_Lib.Internal;
using CASIO_Lib.Native;
using Xamarin.Forms;

namespace CASIO_Lib
{
    /// <summary>The library itself: its start, the user's privacy answers, and demo mode.</summary>
    public class Library
    {
        private static Library sInstance;

        public event EventHandler<OnPrivacySettingCompletedEventArgs> OnPrivacySettingCompleted;

        public static Library Instance => sInstance ?? (sInstance = new Library());

        private Library()
        {
        }

        /// <summary>The stored answers; edit the object, then SetPrivacySetting.</summary>
        public PrivacySetting PrivacySetting { get; private set; } = PrivacySetting.Load();

        /// <summary>
        /// Starts in NORMAL_MODE each time the process starts; the mode is not stored.
        /// </summary>
        public RunningMode RunningMode { get; private set; } = RunningMode.NORMAL_MODE;

        /// <summary>The start: reads what the library keeps (privacy answers, the watch registry).</summary>
        public void Init()
        {
            PrivacySetting = PrivacySetting.Load();
            BLEManager.Instance.ReloadRegisteredWatches();
        }

        /// <summary>Stores the answers; OnPrivacySettingCompleted follows.</summary>
        public void SetPrivacySetting(PrivacySetting aSetting)
        {
            // Any exception from Save becomes a false result rather than reaching the caller.
            bool success = true;
            try
            {
                aSetting.Save();
                // This runs only after Save returns, so a failed save keeps the previous answers
                // in memory. Some keys in the file may already have been written, because Save
                // writes them one at a time.
                PrivacySetting = aSetting;
            }
            catch (Exception e)
            {
                Log.Error("Library", "SetPrivacySetting failed: {0}", e.Message);
                success = false;
            }
            // Handlers run later on the main thread, after SetPrivacySetting has returned.
            Device.BeginInvokeOnMainThread(() => OnPrivacySettingCompleted?.Invoke(this, new OnPrivacySettingCompletedEventArgs(success)));
        }

        /// <summary>DEMO_MODE makes a virtual watch of the model the connected watch at once.</summary>
        public void SetRunningMode(RunningMode aMode, WatchConstants.WatchModel aWatchModel)
        {
            // The mode is recorded before BLEManager is told. Any mode other than DEMO_MODE stops
            // the demo, and aWatchModel is then ignored.
            RunningMode = aMode;
            if (aMode == RunningMode.DEMO_MODE)
            {
                BLEManager.Instance.StartDemo(aWatchModel);
            }
            else
            {
                BLEManager.Instance.StopDemo();
            }
        }

        /// <summary>
        /// Same as SetRunningMode with NORMAL_MODE, with no model needed.
        /// </summary>
        public void ResetRunningMode()
        {
            RunningMode = RunningMode.NORMAL_MODE;
            BLEManager.Instance.StopDemo();
        }
    }

    /// <summary>The user's privacy answers, kept across starts.</summary>
    public class PrivacySetting
    {
        public bool IsAnswered { get; set; }

        public bool Mandatory { get; set; }

        public bool OptionGoogleAnalytics { get; set; }

        public bool OptionAdobeAnalytics { get; set; }

        /// <summary>
        /// Keys that were never saved read as false, so before the first Save IsAnswered is false.
        /// </summary>
        internal static PrivacySetting Load()
        {
            return new PrivacySetting
            {
                IsAnswered = LibraryPreferences.GetBool("privacy.answered", false),
                Mandatory = LibraryPreferences.GetBool("privacy.mandatory", false),
                OptionGoogleAnalytics = LibraryPreferences.GetBool("privacy.google", false),
                OptionAdobeAnalytics = LibraryPreferences.GetBool("privacy.adobe", false),
            };
        }

        /// <summary>
        /// Each Set rewrites the preferences file, so this performs four separate writes.
        /// </summary>
        internal void Save()
        {
            LibraryPreferences.Set("privacy.answered", IsAnswered);
            LibraryPreferences.Set("privacy.mandatory", Mandatory);
            LibraryPreferences.Set("privacy.google", OptionGoogleAnalytics);
            LibraryPreferences.Set("privacy.adobe", OptionAdobeAnalytics);
        }
    }
}
