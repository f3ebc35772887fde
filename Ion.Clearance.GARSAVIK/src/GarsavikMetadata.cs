/*
 * Holds metadata as string keys with string values and rejects a repeated key on Add. AddDict goes
 * through Add. Readers get a copy of the dictionary, or an empty string for a missing key.
 */
using System;
using System.Collections.Generic;
using Ion.Clearance.Common;
using System.Text;

namespace Ion.Clearance.GARSAVIK
{
    class GarsavikMetadata : IMetadata
    {
        private readonly Dictionary<string, string> m_Metadata = new Dictionary<string, string>();

        public GarsavikMetadata() { }

        /// <summary>
        /// Returns a new copy on each call, so callers cannot change the stored entries.
        /// </summary>
        public Dictionary<string, string> Metadata => new Dictionary<string, string>(m_Metadata);

        public void Add(string key, string value)
        {
            if (m_Metadata.ContainsKey(key))
            {
                throw new InvalidOperationException("A value for the same key is already in the metadata");
            }
            m_Metadata[key] = value;
        }

        public string GetMetadataValue(string key)
        {
            if(m_Metadata.TryGetValue(key, out string value))
                return value;
            return string.Empty;
        }

        public void RemoveMetadata(string key)
        {
            m_Metadata.Remove(key);
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("GARSAVIK Metadata: [");
            foreach(var metadata in m_Metadata)
                sb.Append(metadata.Key + " : " + metadata.Value + ", ");
            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// Pairs are added one at a time, so a duplicate throws after the earlier pairs have
        /// already been stored.
        /// </summary>
        public void AddDict(Dictionary<string, string> dict)
        {
            foreach (var pair in dict)
            {
                Add(pair.Key, pair.Value);
            }
        }
    }
}
