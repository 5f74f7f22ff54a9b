using System;
using CASIO_Lib.Internal;
using CASIO_Lib.Native;

namespace CASIO_Lib
{
    /// <summary>The watch asks the phone to ring (its find-phone button), and to stop.</summary>
    public class FindMeManager
    {
        private static FindMeManager sInstance;

        public event EventHandler<FindMeStateUpdateEventArgs> OnFindMeStateUpdated;

        /// <summary>The sound the phone plays (a picked sound's uri; empty: the default sound), kept across starts.</summary>
        public string SoundUri
        {
            get { return LibraryPreferences.Get("findme.sound", ""); }
            set { LibraryPreferences.Set("findme.sound", value); }
        }

        public static FindMeManager Instance => sInstance ?? (sInstance = new FindMeManager());

        private FindMeManager()
        {
        }

        internal void Raise(bool aStart)
        {
            OnFindMeStateUpdated?.Invoke(this, new FindMeStateUpdateEventArgs(aStart, true));
        }
    }
}
