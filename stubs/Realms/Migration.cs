// Stand-in for Realms.Migration of the Realm .NET database (Realm 4.3), which is not served here.
namespace Realms
{
    /// <summary>Given to the MigrationCallback: OldRealm holds the data as stored, NewRealm the realm being opened.</summary>
    public class Migration
    {
        public Realm OldRealm { get; private set; }

        public Realm NewRealm { get; private set; }

        internal Migration(Realm oldRealm, Realm newRealm)
        {
            OldRealm = oldRealm;
            NewRealm = newRealm;
        }
    }
}
