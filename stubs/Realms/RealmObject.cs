// Stand-in for Realms.RealmObject of the Realm .NET database (Realm 4.3), which is not served here.
// Stored are the auto-properties (any access) of the subclass that are not [Ignored], as Realm.Fody weaves them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Realms
{
    public abstract class RealmObject
    {
        internal RealmStore mStore;

        /// <summary>True once the object was added to a realm and not removed.</summary>
        public bool IsManaged
        {
            get { return mStore != null; }
        }

        static readonly Dictionary<Type, PropertyInfo[]> mPersistedProperties = new Dictionary<Type, PropertyInfo[]>();

        internal static PropertyInfo[] PersistedProperties(Type type)
        {
            lock (mPersistedProperties)
            {
                PropertyInfo[] props;
                if (!mPersistedProperties.TryGetValue(type, out props))
                {
                    var list = new List<PropertyInfo>();
                    for (var t = type; t != null && t != typeof(RealmObject); t = t.BaseType)
                    {
                        foreach (var p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            bool isAuto = t.GetField("<" + p.Name + ">k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic) != null;
                            if (isAuto && p.CanRead && p.CanWrite && !p.IsDefined(typeof(IgnoredAttribute), true))
                            {
                                list.Add(p);
                            }
                        }
                    }
                    props = list.ToArray();
                    mPersistedProperties[type] = props;
                }
                return props;
            }
        }

        internal static PropertyInfo PrimaryKeyProperty(Type type)
        {
            return PersistedProperties(type).FirstOrDefault(p => p.IsDefined(typeof(PrimaryKeyAttribute), true));
        }
    }
}
