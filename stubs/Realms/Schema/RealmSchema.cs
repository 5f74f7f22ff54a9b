// Stand-in for Realms.Schema.RealmSchema of the Realm .NET database (Realm 4.3), which is not served here.
using System;
using System.Collections.Generic;

namespace Realms.Schema
{
    public class RealmSchema
    {
        static readonly List<Type> mDefaultTypes = new List<Type>();

        /// <summary>The RealmObject types registered as the default schema.</summary>
        public static IList<Type> DefaultTypes
        {
            get { return mDefaultTypes; }
        }

        public static void AddDefaultTypes(IEnumerable<Type> types)
        {
            foreach (var type in types)
            {
                if (!mDefaultTypes.Contains(type))
                {
                    mDefaultTypes.Add(type);
                }
            }
        }
    }
}
