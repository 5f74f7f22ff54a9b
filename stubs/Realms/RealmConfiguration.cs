// Stand-in for Realms.RealmConfiguration of the Realm .NET database (Realm 4.3), which is not served here.
using System;
using System.IO;

namespace Realms
{
    public delegate void MigrationCallbackDelegate(Migration migration, ulong oldSchemaVersion);

    public class RealmConfiguration
    {
        public const string DEFAULT_FILE_NAME = "default.realm";

        static RealmConfiguration mDefaultConfiguration;

        /// <summary>The configuration Realm.GetInstance() opens: "default.realm" in the app's data folder.</summary>
        public static RealmConfiguration DefaultConfiguration
        {
            get
            {
                if (mDefaultConfiguration == null)
                {
                    mDefaultConfiguration = new RealmConfiguration();
                }
                return mDefaultConfiguration;
            }
            set
            {
                mDefaultConfiguration = value;
            }
        }

        readonly string mOptionalPath;

        public ulong SchemaVersion { get; set; }

        public MigrationCallbackDelegate MigrationCallback { get; set; }

        /// <summary>
        /// A relative path is taken in the app's data folder, the Personal folder (on Linux
        /// $HOME/Documents, created when missing).
        /// </summary>
        public RealmConfiguration(string optionalPath = null)
        {
            mOptionalPath = string.IsNullOrEmpty(optionalPath) ? DEFAULT_FILE_NAME : optionalPath;
        }

        public string DatabasePath
        {
            get
            {
                if (Path.IsPathRooted(mOptionalPath))
                {
                    return mOptionalPath;
                }
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), mOptionalPath);
            }
        }
    }
}
