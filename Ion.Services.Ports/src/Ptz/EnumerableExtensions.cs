using System.Collections.Generic;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// Helpers for building the lists of message types a PTZ registration step waits for.
    /// </summary>
    internal static class EnumerableExtensions
    {
        /// <summary>
        /// Returns a sequence holding only the given item.
        /// </summary>
        public static IEnumerable<T> ToEnumerable<T>(this T item)
        {
            yield return item;
        }
    }
}
