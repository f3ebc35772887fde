/*
 * Reads the objects inside the ASF header object in file order and gives them out by
 * HeaderObjectType. The constructor reads the object count and two reserved bytes. ReadObjects
 * then walks the child objects within the header's bounds, building typed objects for the kinds it
 * knows and plain AsfObject records for the rest. With parseHeaderExtension it also walks the
 * objects inside the header extension, one level deep. GetHeaderObject and GetHeaderObjectList
 * search the resulting list.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// The ASF header object and the objects it holds (file and stream properties, content
    /// descriptions, the recorder's encryption header, ...).
    /// </summary>
    public class AsfHeaderObject : AsfObject
    {
        /// <summary>
        /// A list of pairs rather than a dictionary, so file order is kept and a type can occur
        /// more than once, as with several stream properties objects.
        /// </summary>
        private readonly List<KeyValuePair<HeaderObjectType, AsfObject>> m_Objects = new List<KeyValuePair<HeaderObjectType, AsfObject>>();

        internal AsfHeaderObject(Guid id, ulong size, long position, BinaryReader reader, bool parseHeaderExtension)
            : base(id, size, position)
        {
            uint count = reader.ReadUInt32();
            reader.ReadByte();                      // reserved 1
            reader.ReadByte();                      // reserved 2

            // No child object may reach past the end of the header, position + size.
            long end = position + (long)size;
            ReadObjects(reader, count, end, parseHeaderExtension);
        }

        /// <summary>
        /// The first object of that type, or null.
        /// </summary>
        public T GetHeaderObject<T>(HeaderObjectType type) where T : AsfObject
        {
            foreach (KeyValuePair<HeaderObjectType, AsfObject> entry in m_Objects)
            {
                // An entry with the right type whose object is not a T is skipped rather than
                // cast.
                if (entry.Key == type && entry.Value is T)
                    return (T)entry.Value;
            }
            return null;
        }

        /// <summary>
        /// Every object of that type, in file order.
        /// </summary>
        public List<T> GetHeaderObjectList<T>(HeaderObjectType type) where T : AsfObject
        {
            List<T> list = new List<T>();
            foreach (KeyValuePair<HeaderObjectType, AsfObject> entry in m_Objects)
            {
                if (entry.Key == type && entry.Value is T)
                    list.Add((T)entry.Value);
            }
            return list;
        }

        private void ReadObjects(BinaryReader reader, uint count, long end, bool parseHeaderExtension)
        {
            Stream stream = reader.BaseStream;
            // Ends after count objects, or when fewer than the 24 bytes of a GUID and size remain
            // before end.
            for (uint i = 0; i < count && stream.Position + 24 <= end; i++)
            {
                long objectPosition = stream.Position;
                Guid objectId = new Guid(reader.ReadBytes(16));
                ulong objectSize = reader.ReadUInt64();
                // ParseFile catches this InvalidDataException and returns false.
                if (objectSize < 24 || objectPosition + (long)objectSize > end)
                    throw new InvalidDataException(string.Format("Invalid ASF header object size {0} at {1}.", objectSize, objectPosition));

                if (objectId == AsfGuids.FilePropertiesObject)
                {
                    Add(HeaderObjectType.FilePropertyObject, new AsfFilePropertyObject(objectId, objectSize, objectPosition, reader));
                }
                else if (objectId == AsfGuids.StreamPropertiesObject)
                {
                    Add(HeaderObjectType.StreamPropertyObject, new AsfStreamPropertyObject(objectId, objectSize, objectPosition, reader));
                }
                else if (objectId == AsfGuids.ExtendedContentDescriptionObject)
                {
                    Add(HeaderObjectType.ExtendedContentDescriptionHeaderObject, new AsfExtendedContentDescriptionHeaderObject(objectId, objectSize, objectPosition, reader));
                }
                else if (objectId == AsfGuids.EncryptionHeaderObject)
                {
                    Add(HeaderObjectType.EncryptionHeader, new AsfEncryptionHeaderObject(objectId, objectSize, objectPosition, reader));
                }
                else if (objectId == AsfGuids.CustomVideoStreamInfoHeaderObject || objectId == AsfGuids.CustomVideoStreamInfoV2HeaderObject)
                {
                    Add(HeaderObjectType.HEADER_EXTENSION_CUSTOM_MEDIA_VIDEO_STREAM_INFO, new AsfCustomVideoStreamInfoHeaderObject(objectId, objectSize, objectPosition, reader));
                }
                else if (objectId == AsfGuids.ContentDescriptionObject)
                {
                    Add(HeaderObjectType.ContentDescriptionObject, new AsfObject(objectId, objectSize, objectPosition));
                }
                else if (objectId == AsfGuids.HeaderExtensionObject)
                {
                    Add(HeaderObjectType.HeaderExtensionObject, new AsfObject(objectId, objectSize, objectPosition));
                    if (parseHeaderExtension)
                    {
                        // Reserved GUID and WORD, then the size of the extension objects.
                        reader.ReadBytes(16);
                        reader.ReadUInt16();
                        // The extension data starts 46 bytes into the object (24 + 16 + 2 + 4).
                        // Its end is clamped to the object's own end.
                        uint dataSize = reader.ReadUInt32();
                        long extensionEnd = Math.Min(stream.Position + dataSize, objectPosition + (long)objectSize);
                        // Only end bounds this walk. Passing false keeps it to one level, and any
                        // object the dispatch knows, such as the custom video stream info object,
                        // is parsed here the same way as at the top.
                        ReadObjects(reader, uint.MaxValue, extensionEnd, false);
                    }
                }
                else
                {
                    // Unknown objects keep only their id, size and position.
                    Add(HeaderObjectType.Unknown, new AsfObject(objectId, objectSize, objectPosition));
                }

                // Seeks to the next object whatever the constructor read, so child readers need
                // not consume their whole object.
                stream.Position = objectPosition + (long)objectSize;
            }
        }

        private void Add(HeaderObjectType type, AsfObject asfObject)
        {
            m_Objects.Add(new KeyValuePair<HeaderObjectType, AsfObject>(type, asfObject));
        }
    }
}
