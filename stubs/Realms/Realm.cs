// Stand-in for Realms.Realm of the Realm .NET database (Realm 4.3), which is not served here.
// Objects live in a RealmStore kept in the configured file; Write/Commit saves the whole file.
// A write that is not committed is not saved; its changes stay in memory until the next commit
// or until the last instance of the file is disposed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Realms
{
    public class Realm : IDisposable
    {
        static readonly Dictionary<string, RealmStore> mOpenStores = new Dictionary<string, RealmStore>();

        readonly RealmStore mStore;
        readonly string mPath;
        readonly bool mShared;
        bool mDisposed;

        public RealmConfiguration Config { get; private set; }

        Realm(RealmConfiguration config, RealmStore store, bool shared)
        {
            Config = config;
            mStore = store;
            mPath = config.DatabasePath;
            mShared = shared;
        }

        public static Realm GetInstance()
        {
            return GetInstance(RealmConfiguration.DefaultConfiguration);
        }

        public static Realm GetInstance(string databasePath)
        {
            return GetInstance(new RealmConfiguration(databasePath));
        }

        /// <summary>
        /// Opens the file of the configuration. When the stored schema version is lower than the
        /// configuration's, the MigrationCallback runs first and the file is saved with the new version.
        /// </summary>
        public static Realm GetInstance(RealmConfiguration config)
        {
            var path = config.DatabasePath;
            lock (mOpenStores)
            {
                RealmStore store;
                if (!mOpenStores.TryGetValue(path, out store))
                {
                    store = new RealmStore(path);
                    if (!store.FileExisted)
                    {
                        store.SchemaVersion = config.SchemaVersion;
                    }
                    mOpenStores[path] = store;
                }
                store.mOpenCount++;
                var realm = new Realm(config, store, true);
                if (store.SchemaVersion < config.SchemaVersion)
                {
                    var oldVersion = store.SchemaVersion;
                    store.SchemaVersion = config.SchemaVersion;
                    if (config.MigrationCallback != null)
                    {
                        using (var oldRealm = new Realm(config, new RealmStore(path), false))
                        {
                            config.MigrationCallback(new Migration(oldRealm, realm), oldVersion);
                        }
                    }
                    store.Save();
                }
                return realm;
            }
        }

        /// <summary>Deletes the file of the configuration.</summary>
        public static void DeleteRealm(RealmConfiguration configuration)
        {
            var path = configuration.DatabasePath;
            lock (mOpenStores)
            {
                mOpenStores.Remove(path);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }

        /// <summary>The stored objects of type T; each enumeration sees the objects stored at that moment.</summary>
        public IQueryable<T> All<T>() where T : RealmObject
        {
            return new LiveObjects<T>(mStore).AsQueryable();
        }

        public void Write(Action action)
        {
            using (var transaction = BeginWrite())
            {
                action();
                transaction.Commit();
            }
        }

        public Transaction BeginWrite()
        {
            return new Transaction(mStore);
        }

        /// <summary>
        /// Adds the object and returns the managed object. An object already in this realm is returned
        /// as is; with update and a [PrimaryKey], the stored object with the same key takes the values.
        /// </summary>
        public T Add<T>(T obj, bool update = false) where T : RealmObject
        {
            if (obj.mStore == mStore)
            {
                return obj;
            }
            var type = obj.GetType();
            var list = mStore.ObjectsOf(type);
            var key = RealmObject.PrimaryKeyProperty(type);
            if (key != null)
            {
                var keyValue = key.GetValue(obj);
                var existing = list.FirstOrDefault(o => Equals(key.GetValue(o), keyValue));
                if (existing != null)
                {
                    if (!update)
                    {
                        throw new InvalidOperationException("An object of " + type.Name + " with the key " + keyValue + " is already stored.");
                    }
                    foreach (var p in RealmObject.PersistedProperties(type))
                    {
                        p.SetValue(existing, p.GetValue(obj));
                    }
                    return (T)existing;
                }
            }
            list.Add(obj);
            obj.mStore = mStore;
            return obj;
        }

        public void Remove(RealmObject obj)
        {
            if (obj.mStore == mStore)
            {
                mStore.ObjectsOf(obj.GetType()).Remove(obj);
                obj.mStore = null;
            }
        }

        public void RemoveRange<T>(IQueryable<T> range) where T : RealmObject
        {
            foreach (var obj in range.ToList())
            {
                Remove(obj);
            }
        }

        public void RemoveAll<T>() where T : RealmObject
        {
            RemoveRange(All<T>());
        }

        public void Dispose()
        {
            if (mDisposed || !mShared)
            {
                return;
            }
            mDisposed = true;
            lock (mOpenStores)
            {
                mStore.mOpenCount--;
                RealmStore store;
                if (mStore.mOpenCount <= 0 && mOpenStores.TryGetValue(mPath, out store) && store == mStore)
                {
                    mOpenStores.Remove(mPath);
                }
            }
        }

        /// <summary>Enumerates a copy of the stored list, so objects may be removed while a query is walked.</summary>
        class LiveObjects<T> : IEnumerable<T> where T : RealmObject
        {
            readonly RealmStore mStore;

            public LiveObjects(RealmStore store)
            {
                mStore = store;
            }

            public IEnumerator<T> GetEnumerator()
            {
                List<T> snapshot;
                lock (mStore)
                {
                    snapshot = mStore.ObjectsOf(typeof(T)).Cast<T>().ToList();
                }
                return snapshot.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
