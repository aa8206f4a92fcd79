namespace SeldaNix.MediaClient.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Helpful methods for Dictionary manipulation
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Removes items from the dictionary with a predicate
        /// </summary>
        /// <typeparam name="TKey">the key type</typeparam>
        /// <typeparam name="TValue">the value type</typeparam>
        /// <param name="dic">the dictionary</param>
        /// <param name="predicate">the predicate to remove items from the dictionary.
        /// Any items returning true will be removed.
        /// Any items returning false will be kept in the dictionary.</param>
        /// <returns>the removed items, or null when nothing was removed or any argument is null</returns>
        public static List<KeyValuePair<TKey, TValue>> RemoveAll<TKey, TValue>(this IDictionary<TKey, TValue> dic,
            Func<TKey, TValue, bool> predicate)
        {
            // Null arguments and "nothing matched" both return null, so callers must null-check
            // rather than test for an empty list.
            if (dic == null || predicate == null) return null;

            List<KeyValuePair<TKey, TValue>> removedItems = null;
            // ToList takes a snapshot so entries can be removed from the dictionary inside the
            // loop without breaking enumeration.
            foreach (var item in dic.ToList())
            {
                if (!predicate(item.Key, dic[item.Key])) continue;
                removedItems = removedItems ?? new List<KeyValuePair<TKey, TValue>>();
                removedItems.Add(item);
                // Removing by the whole pair also compares the value, so the entry is removed only
                // while its value still equals the snapshot.
                dic.Remove(item);
            }

            return removedItems;
        }
    }
}
