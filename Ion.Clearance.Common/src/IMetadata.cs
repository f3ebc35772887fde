using System.Collections.Generic;

namespace Ion.Clearance.Common
{
    /// <summary>
    /// Represents the functionality required of a metadata container
    /// </summary>
    public interface IMetadata
    {
        /// <summary>
        /// Returns the complete dictionary of metadata key/value pairs.
        /// </summary>
        Dictionary<string, string> Metadata { get; }

        /// <summary>
        /// Adds a metadata key/value pair.
        /// </summary>
        /// <param name="key">The key for an unique metadata piece.</param>
        /// <param name="value">The value of the metadata piece.</param>
       void Add(string key, string value);

        /// <summary>
        /// Returns the value of the specified metadata key
        /// </summary>
        /// <param name="key">The metadata key</param>
        /// <returns>The metadata value</returns>
        string GetMetadataValue(string key);
    }
}
