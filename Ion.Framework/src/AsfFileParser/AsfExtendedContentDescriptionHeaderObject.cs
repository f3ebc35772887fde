/*
 * Reads the named values of the extended content description object into a map keyed by name,
 * which TryGet and Descriptors read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// The extended content description object: named values (the recorder keeps WearerId and
    /// RecordingSessionId there).
    /// </summary>
    public class AsfExtendedContentDescriptionHeaderObject : AsfObject
    {
        /// <summary>
        /// Names compare ordinally, so case matters, and a name that occurs twice keeps its last
        /// value.
        /// </summary>
        private readonly Dictionary<string, AsfContentDescriptor> m_Descriptors = new Dictionary<string, AsfContentDescriptor>(StringComparer.Ordinal);

        internal AsfExtendedContentDescriptionHeaderObject(Guid id, ulong size, long position, BinaryReader reader)
            : base(id, size, position)
        {
            // The descriptor count comes first. Each descriptor then gives its name length, name,
            // value type, value length and value.
            int count = reader.ReadUInt16();
            for (int i = 0; i < count; i++)
            {
                int nameLength = reader.ReadUInt16();
                // The name length counts bytes of UTF-16LE text. A trailing null is trimmed, so
                // the 6 bytes of "ab" plus its terminator give "ab".
                string name = Encoding.Unicode.GetString(reader.ReadBytes(nameLength)).TrimEnd('\0');
                AsfContentDescriptor.DataType valueType = (AsfContentDescriptor.DataType)reader.ReadUInt16();
                int valueLength = reader.ReadUInt16();
                byte[] value = reader.ReadBytes(valueLength);
                m_Descriptors[name] = new AsfContentDescriptor(name, valueType, value);
            }
        }

        public IEnumerable<AsfContentDescriptor> Descriptors
        {
            get { return m_Descriptors.Values; }
        }

        public bool TryGet(string name, out AsfContentDescriptor descriptor)
        {
            return m_Descriptors.TryGetValue(name, out descriptor);
        }
    }
}
