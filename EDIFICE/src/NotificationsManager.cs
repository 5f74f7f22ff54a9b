/*
 * Maps a notification type to a fixed id and a sound flag, then passes the text to the platform
 * INotificationsManager, which is resolved through DependencyService on each call.
 */
using Xamarin.Forms;

namespace EDIFICE
{
    public class NotificationsManager
    {
        private const int ID_MISSION_STUMP = 1000;
        private const int ID_TIMEZONE_CHANGED = 1001;

        private const int ID_OTHER = 1999;

        public enum NotifyType
        {
            // Phase 4 ~
            MissionStump = 1,
            TimezoneChanged,
        }

        /// <summary>
        /// MissionStump maps to id 1000 with sound, TimezoneChanged to 1001 without sound, and any
        /// other value to 1999 without sound; big text is always requested.
        /// </summary>
        public static void NotifyMessage(string aText, NotifyType aType)
        {
            bool playSound = false;

            int id = ID_OTHER;

            // Phase 4 ~
            if (aType == NotifyType.MissionStump)
            {
                id = ID_MISSION_STUMP;
                playSound = true; // GMW-B5000のWTMとの挙動を統一するため.
            }
            else if (aType == NotifyType.TimezoneChanged)
            {
                id = ID_TIMEZONE_CHANGED;
                playSound = false; // GMW-B5000のWTMとの挙動を統一するため.
            }

            Notify(id, aText, true, playSound);
        }

        private static void Notify(int id, string text, bool isBigText, bool isPlaySound)
        {
            INotificationsManager nm = DependencyService.Get<INotificationsManager>();
            nm.Notify(id, text, isBigText, isPlaySound);
        }
    }
}
