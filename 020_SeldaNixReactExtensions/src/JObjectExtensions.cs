using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace SeldaNix.ReactExtensions
{
    /// <summary>
    /// Provides logic to work with the Json.NET JObjects.
    /// </summary>
    public static class JObjectExtensions
    {
        /// <see cref="IDictionary{TKey, TValue}.ContainsKey(TKey)" />
        public static bool ContainsKey(this JObject obj, string key)
        {
            // The cast to IDictionary picks the interface's ContainsKey, which returns true for a
            // key present with a null token.
            return ContainsKey<string, JToken>(obj, key);
        }

        /// <see cref="IDictionary{TKey, TValue}.ContainsKey(TKey)" />
        private static bool ContainsKey<TKey, TValue>(IDictionary<TKey, TValue> d, TKey key)
        {
            // A null dictionary throws here; a null key follows the dictionary's own rules.
            return d.ContainsKey(key);
        }
    }
}
