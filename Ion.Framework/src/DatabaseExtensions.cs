using System.Collections.Generic;

using Ion.Framework.Service;

namespace Ion.Framework
{
    /// <summary>
    /// Forms of the IDatabase calls that its callers use.
    /// </summary>
    public static class DatabaseExtensions
    {
        /// <summary>
        /// Saves all the values (Persist of no particular list).
        /// </summary>
        public static List<PropertyDescription> Persist(this IDatabase database)
        {
            return database.Persist(null);
        }
    }
}
