using System.Collections.Generic;
using System.IO;

using Ion.Framework.Service;

namespace Ion.Framework {
    /// <summary>
    /// Represents a databse entry for a service
    /// </summary>
    public interface IDatabase {
        /// <summary>
        /// Reload all properties from the memory table of the database
        /// </summary>
        /// <returns>a list of PropertyDescription</returns>
        List<PropertyDescription> Refresh(PropertyNameList propertyNames);

        /// <summary>
        /// Save all properties from the memory table to the persistent table of
        /// the database
        /// </summary>
        /// <returns>a list of PropertyDescription</returns>
        List<PropertyDescription> Persist(PropertyNameList propertyNames);
        
        /// <summary>
        /// Export the configuration to a stream
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="memory"></param>
        void Export(StreamWriter writer, bool memory);
    }
}
