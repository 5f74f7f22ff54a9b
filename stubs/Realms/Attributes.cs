// Stand-in for the attributes of the Realm .NET database (Realm 4.3), which is not served here.
using System;

namespace Realms
{
    /// <summary>Keeps members from the linker; no effect here.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;

        public PreserveAttribute()
        {
        }
    }

    /// <summary>A property that is not stored.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IgnoredAttribute : Attribute
    {
    }

    /// <summary>The property that identifies an object; Add(obj, update: true) replaces the stored object with the same key.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PrimaryKeyAttribute : Attribute
    {
    }
}
