/*
 * Polls the phone's time zone and raises OnTimeZoneChanged when it differs from the last reading.
 * StartUpdate records the current zone and, on its first call only, starts a timer. The timer then
 * runs Check on the main thread every 30 seconds. Check compares the new zone id and UTC offset
 * with the saved ones and labels the change against the home-time city that CityData holds.
 */
using System;
using CASIO_Lib.Native;
using Xamarin.Forms;

namespace CASIO_Lib
{
    /// <summary>Follows the phone's time zone and tells when it changes (city, summer time or offset).</summary>
    public class GTSManager
    {
        private static GTSManager sInstance;

        /// <summary>
        /// The timer first fires one interval after StartUpdate and then every interval. A zone
        /// change is therefore noticed up to about 30 seconds late.
        /// </summary>
        private static readonly TimeSpan CHECK_INTERVAL = TimeSpan.FromSeconds(30);

        private bool mStarted;
        private string mZoneId;
        private TimeSpan mOffset;
        private System.Threading.Timer mTimer;

        public event EventHandler<OnTimeZoneChangedEventArgs> OnTimeZoneChanged;

        public static GTSManager Instance => sInstance ?? (sInstance = new GTSManager());

        private GTSManager()
        {
        }

        public void StartUpdate()
        {
            // This runs on every call, so calling StartUpdate again resets the baseline without
            // creating a second timer.
            TakeZone();
            if (!mStarted)
            {
                mStarted = true;
                // A thread timer, so the library can start this before the Forms platform is up;
                // each check runs on the main thread.
                mTimer = new System.Threading.Timer(_ => Device.BeginInvokeOnMainThread(Check), null, CHECK_INTERVAL, CHECK_INTERVAL);
            }
        }

        private void TakeZone()
        {
            // Clearing the cache makes TimeZoneInfo.Local reflect a zone the user has just
            // changed, not the one read earlier.
            TimeZoneInfo.ClearCachedData();
            mZoneId = TimeZoneInfo.Local.Id;
            mOffset = TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow);
        }

        private void Check()
        {
            // The previous readings are copied before TakeZone overwrites the fields, because the
            // comparisons below need them.
            string zoneId = mZoneId;
            TimeSpan offset = mOffset;
            TakeZone();
            City city = CityData.Instance.HTCity;
            // A change of zone id takes precedence. If the offset changes at the same moment,
            // ChangeDST is not raised.
            if (zoneId != mZoneId)
            {
                // If the new zone matches the home city's zone, the event reports ChangeCity; any
                // other zone reports OffsetUTCTime. Both carry the home city's number.
                bool known = city.TimeZoneId == mZoneId;
                OnTimeZoneChanged?.Invoke(this, new OnTimeZoneChangedEventArgs(known ? ChangeTimeZoneType.ChangeCity : ChangeTimeZoneType.OffsetUTCTime, city.CityNo));
            }
            else if (offset != mOffset)
            {
                // The zone id is the same but the offset moved, as happens when summer time starts
                // or ends in that zone.
                OnTimeZoneChanged?.Invoke(this, new OnTimeZoneChangedEventArgs(ChangeTimeZoneType.ChangeDST, city.CityNo));
            }
        }
    }
}
