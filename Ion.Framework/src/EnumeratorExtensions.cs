using System.Collections.Generic;

namespace Ion.Framework
{
    /// <summary>
    /// Lets foreach walk the LinkedList enumerators that ServiceDescription hands out.
    /// </summary>
    public static class EnumeratorExtensions
    {
        public static LinkedList<T>.Enumerator GetEnumerator<T>(this LinkedList<T>.Enumerator enumerator)
        {
            return enumerator;
        }

        public static List<T>.Enumerator GetEnumerator<T>(this List<T>.Enumerator enumerator)
        {
            return enumerator;
        }
    }
}
