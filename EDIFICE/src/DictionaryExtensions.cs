/*
 * Looks up a dictionary value by key, giving the type's default when the dictionary is null or
 * empty or has no such key.
 */
using System.Collections.Generic;

namespace EDIFICE
{
    static class DictionaryExtensions
    {
        //ディクショナリのキーから値を取る．
        internal static TValue GetValueOrDefault<TKey, TValue>
            (this IDictionary<TKey, TValue> source, TKey key)
        {
            // A null or empty dictionary returns the default without calling TryGetValue.
            if (source == null || source.Count == 0)
                return default(TValue);

            TValue value;
            return source.TryGetValue(key, out value) ? value : default(TValue);
        }
    }
}
