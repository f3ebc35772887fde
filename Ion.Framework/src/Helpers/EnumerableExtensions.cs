using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Helper methods for dealing with Enumerations.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Splits the collection into inner collections of the given size.
        /// https://www.codeproject.com/Articles/618244/LINQ-batching.
        /// </summary>
        /// <typeparam name="T">Type of enumerator.</typeparam>
        /// <param name="source">The collection of enumerated items.</param>
        /// <param name="batchSize">The size of the inner batch collection.</param>
        /// <returns>A collection of batched collections.</returns>
        public static IEnumerable<IEnumerable<T>> BatchBy<T>(this IEnumerable<T> source, int batchSize)
        {
            // The outer enumerator is shared by every batch, and each batch is copied with ToList
            // before the next MoveNext, so batches come out in order and none is empty; an empty
            // source yields no batches. A batchSize of zero or less still gives one-item batches,
            // since the first item is yielded before the count check.
            using (var enumerator = source.GetEnumerator())
                while (enumerator.MoveNext()) yield return GetBatch(enumerator, batchSize).ToList();
        }

        private static IEnumerable<T> GetBatch<T>(IEnumerator<T> enumerator,
                                          int batchSize)
        {
            // Starts at 1 because the caller's MoveNext already positioned Current on the batch's
            // first item.
            int count = 1;
            yield return enumerator.Current;
            while (count < batchSize && enumerator.MoveNext())
            {
                yield return enumerator.Current;
                count++;
            }
        }
    }        
}
