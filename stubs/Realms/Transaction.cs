// Stand-in for Realms.Transaction of the Realm .NET database (Realm 4.3), which is not served here.
using System;

namespace Realms
{
    /// <summary>A write begun by Realm.BeginWrite; Commit saves the file, Dispose without Commit saves nothing.</summary>
    public class Transaction : IDisposable
    {
        readonly RealmStore mStore;
        bool mDone;

        internal Transaction(RealmStore store)
        {
            mStore = store;
        }

        public void Commit()
        {
            if (!mDone)
            {
                mDone = true;
                mStore.Save();
            }
        }

        public void Rollback()
        {
            mDone = true;
        }

        public void Dispose()
        {
            mDone = true;
        }
    }
}
