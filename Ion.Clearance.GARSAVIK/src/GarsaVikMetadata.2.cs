using Ion.Clearance.Common;
using System;
using System.Collections.Generic;

namespace Ion.Clearance.GARSAVIK
{
    /// <summary>
    /// metadata implementation adapted for Garsavik.
    /// </summary>
    class GarsaVikMetadata : IMetadata
    {
        /// <summary>
        /// Keys are unique: Add throws on a duplicate, so callers must make names distinct before
        /// adding.
        /// </summary>
        public GarsaVikMetadata()
        {
        }

        /// <summary>
        /// read only access to the full metadata dictionnary.
        /// </summary>
        public Dictionary<string, string> Metadata => new Dictionary<string, string>(m_Metadata);

        /// <summary>
        /// add one metadata into the garsavik metadata.
        /// </summary>
        /// <param name="key">key into dictionnary</param>
        /// <param name="value">metadata value</param>
        public void Add(string key, string value)
        {
            if (m_Metadata.ContainsKey(key))
            {
                throw new InvalidOperationException("A value for the same key is already in the metadata");
            }
            // Because of the duplicate check above, this indexer assignment only ever inserts a
            // new key and never overwrites.
            m_Metadata[key] = value;
        }

        /// <summary>
        /// read access to a specific pair key/value. if key does not exist returns an empty string.
        /// </summary>
        /// <param name="key">required metadata locator.</param>
        /// <returns>the wanted metadata value</returns>
        public string GetMetadataValue(string key)
        {
            if (m_Metadata.TryGetValue(key, out string value))
            {
                return value;
            }
            // A missing key returns an empty string instead of throwing, so callers cannot tell a
            // missing key from one stored with an empty value.
            return string.Empty;
        }

        /// <summary>
        /// remove one value from garsavik metadata.
        /// </summary>
        /// <param name="key">the key of the value to remove.</param>
        public void RemoveMetadata(string key)
        {
            m_Metadata.Remove(key);
        }

        /// <summary>
        /// display metadata infos for debug only.
        /// </summary>
        public override string ToString()
        {
            string result = "GARSAVIK Metadata: [";
            foreach (var kvp in m_Metadata)
            {
                result = result + kvp.Key + " : " + kvp.Value + ", ";
            }
            result += "]";
            return result;
        }

        /// <summary>
        /// the metadata support storage.
        /// </summary>
        private readonly Dictionary<string, string> m_Metadata = new Dictionary<string, string>();

    }
}
