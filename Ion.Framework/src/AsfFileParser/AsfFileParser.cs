using System;
using System.Collections.Generic;
using System.IO;

namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// Reads the structure of an ASF file (the recorder's clip format): the header object with
    /// the objects it holds, and the data object with its packets.
    /// </summary>
    public class AsfFileParser
    {
        private readonly string m_Filename;
        private readonly Dictionary<TopLevelObjectType, AsfObject> m_TopLevelObjects = new Dictionary<TopLevelObjectType, AsfObject>();

        public AsfFileParser(string filename)
        {
            if (string.IsNullOrEmpty(filename))
                throw new ArgumentNullException("filename");
            m_Filename = filename;
        }

        public string Filename
        {
            get { return m_Filename; }
        }

        /// <summary>
        /// Reads the top-level objects. parseHeaderObject reads the objects of the header,
        /// parseHeaderExtension also those inside its header extension; the data object (packet
        /// count) and the simple index (its entries) are always recorded, the data packets are read
        /// on demand, so parseDataObject changes nothing. Returns false when the file does not start with an
        /// ASF header object or a parsed object is malformed.
        /// </summary>
        public bool ParseFile(bool parseHeaderObject, bool parseHeaderExtension, bool parseDataObject)
        {
            m_TopLevelObjects.Clear();
            using (FileStream stream = new FileStream(m_Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                bool first = true;
                while (stream.Position + 24 <= stream.Length)
                {
                    long position = stream.Position;
                    Guid id = new Guid(reader.ReadBytes(16));
                    ulong size = reader.ReadUInt64();

                    if (first && id != AsfGuids.HeaderObject)
                        return false;
                    first = false;
                    if (size < 24)
                        return false;

                    try
                    {
                        if (id == AsfGuids.HeaderObject)
                        {
                            m_TopLevelObjects[TopLevelObjectType.HeaderObject] = parseHeaderObject
                                ? new AsfHeaderObject(id, size, position, reader, parseHeaderExtension)
                                : null;
                        }
                        else if (id == AsfGuids.DataObject)
                        {
                            // The data object is recorded whatever parseDataObject says: its
                            // packets are read on demand (DataPackets, ParsePacket).
                            m_TopLevelObjects[TopLevelObjectType.DataObject] = new AsfDataObject(id, size, position, reader) { Parser = this };
                        }
                        else if (id == AsfGuids.SimpleIndexObject)
                        {
                            m_TopLevelObjects[TopLevelObjectType.SimpleIndexObject] = new AsfSimpleIndexObject(id, size, position, reader);
                        }
                        else if (id == AsfGuids.IndexObject)
                        {
                            m_TopLevelObjects[TopLevelObjectType.IndexObject] = new AsfObject(id, size, position);
                        }
                    }
                    catch (EndOfStreamException)
                    {
                        return false;
                    }
                    catch (InvalidDataException)
                    {
                        return false;
                    }

                    // A data object still being recorded may claim more than the file holds.
                    long next = position + (long)Math.Min(size, (ulong)(stream.Length - position));
                    if (next <= position)
                        break;
                    stream.Position = next;
                }
                return !first && (!parseHeaderObject || m_TopLevelObjects.ContainsKey(TopLevelObjectType.HeaderObject));
            }
        }

        /// <summary>
        /// Reads packet number index of the data object (ParseFile must have read the header and
        /// the data object).
        /// </summary>
        public IDataPacket ParsePacket(int index)
        {
            AsfDataObject data = GetTopLevelObject<AsfDataObject>(TopLevelObjectType.DataObject);
            AsfHeaderObject header = GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.HeaderObject);
            if (data == null)
                throw new InvalidOperationException("The ASF data object was not parsed.");
            using (FileStream stream = new FileStream(m_Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return data.ParsePacket(index, stream, header);
            }
        }

        /// <summary>
        /// The parsed top-level object of that type, or null.
        /// </summary>
        public T GetTopLevelObject<T>(TopLevelObjectType type) where T : AsfObject
        {
            AsfObject asfObject;
            if (m_TopLevelObjects.TryGetValue(type, out asfObject))
                return asfObject as T;
            return null;
        }
    }
}
