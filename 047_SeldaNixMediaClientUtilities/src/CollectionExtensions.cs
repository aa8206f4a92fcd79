namespace SeldaNix.MediaClient.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Helper extensions for working with <see cref="ICollection{T}"/>s.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// Remove all items from collection which match predicate.
        /// </summary>
        /// <typeparam name="T">The type of elements in the collection.</typeparam>
        /// <param name="collection">A collection to remove items from.</param>
        /// <param name="match">A predicate that determines if an item should be removed from the collection.</param>
        /// <returns>The number of items removed.</returns>
        /// <remarks>
        /// Based on implementations from ISet&lt;T&gt; classes.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="collection"/> and <paramref name="match"/> cannot be <c>null</c>.</exception>
        /// <exception cref="NotSupportedException"><paramref name="collection"/> must not be read-only.</exception>
        public static int RemoveWhere<T>(this ICollection<T> collection, Predicate<T> match)
        {
            // Null checks come before the read-only check, so a null collection raises
            // ArgumentNullException rather than a NullReferenceException from IsReadOnly.
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            if (match == null)
            {
                throw new ArgumentNullException(nameof(match));
            }

            if (collection.IsReadOnly)
            {
                throw new NotSupportedException("The collection is read-only.");
            }

            // Known set and list types are handed to their own bulk removal methods, which remove
            // in one pass instead of one Remove call per match.
            var hashSet = collection as HashSet<T>;
            if (hashSet != null)
            {
                return hashSet.RemoveWhere(match);
            }

            var sortedSet = collection as SortedSet<T>;
            if (sortedSet != null)
            {
                return sortedSet.RemoveWhere(match);
            }

            var list = collection as List<T>;
            if (list != null)
            {
                return list.RemoveAll(match);
            }

            var count = 0;
            var list1 = collection as IList<T>;
            if (list1 != null)
            {
                // Walking from the end keeps the indices of unvisited items stable after each
                // RemoveAt; walking forward would skip the item that shifts into the removed slot.
                for (var i = list1.Count - 1; i >= 0; i--)
                {
                    var item = list1[i];
                    if (!match(item)) continue;
                    list1.RemoveAt(i);
                    count++;
                }

                return count;
            }

            // Matches are copied into a separate list first, because removing from the collection
            // while enumerating it would invalidate the enumerator.
            foreach (var item in new List<T>(collection.Where(x => match(x))))
            {
                // Only successful removals are counted, so a match that Remove does not find is
                // not counted.
                if (collection.Remove(item))
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Removes all the elements from the collection that match the conditions defined by the specified predicate
        /// and returns all removed items.
        /// </summary>
        /// <typeparam name="T">The type of elements in the collection.</typeparam>
        /// <param name="collection">A collection to remove items from.</param>
        /// <param name="match">A predicate that determines if an item should be removed from the collection.</param>
        /// <returns>The read-only collection containing all removed elements; empty if there weren't any.</returns>
        /// <remarks>
        /// Based on implementations from ISet&lt;T&gt; classes.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="collection"/> and <paramref name="match"/> cannot be <c>null</c>.</exception>
        /// <exception cref="NotSupportedException"><paramref name="collection"/> must not be read-only.</exception>
        public static IReadOnlyCollection<T> RemoveAll<T>(this ICollection<T> collection, Predicate<T> match)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            if (match == null)
            {
                throw new ArgumentNullException(nameof(match));
            }

            // Unlike RemoveWhere there is no read-only check here, so a read-only collection fails
            // at the first RemoveAt or Remove call instead of up front.
            var removedItems = new List<T>();
            var list1 = collection as IList<T>;
            if (list1 != null)
            {
                // Removing from the end keeps earlier indices valid; removed items therefore come
                // back in reverse list order.
                for (var i = list1.Count - 1; i >= 0; i--)
                {
                    var item = list1[i];
                    if (!match(item)) continue;
                    list1.RemoveAt(i);
                    removedItems.Add(item);
                }

                return removedItems;
            }

            // The snapshot list lets removal proceed without modifying the sequence being
            // enumerated.
            foreach (var item in new List<T>(collection.Where(x => match(x))))
            {
                if (collection.Remove(item))
                {
                    removedItems.Add(item);
                }
            }

            return removedItems;
        }
    }
}
