/*
 * Reads the packets of the data object on demand. ParseFile builds this object from the bytes
 * after the object's GUID and size and sets Parser. DataPackets then opens the file itself and
 * calls ParsePacket for every packet, taking the packet size from the header's file properties.
 * ParsePacket walks one packet's flags, length fields and payload headers, and records where each
 * payload's bytes lie in the file without reading them. ReadVariable reads the fields whose width
 * is chosen by the 2-bit length types.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// The data object: a sequence of fixed-size packets, each holding payloads of the streams.
    /// </summary>
    public class AsfDataObject : AsfObject
    {
        /// <summary>
        /// GUID, size, file id, packet count and reserved WORD.
        /// </summary>
        private const int DATA_OBJECT_HEADER_SIZE = 50;

        /// <summary>
        /// Null until DataPackets has read every packet. If a packet fails to parse, it stays null
        /// and the next read starts over.
        /// </summary>
        private List<IDataPacket> m_DataPackets;

        /// <summary>
        /// The reader stands just after the 24-byte GUID and size, and the 16 + 8 + 2 bytes read
        /// here complete the 50 bytes of DATA_OBJECT_HEADER_SIZE, where packet 0 begins.
        /// </summary>
        internal AsfDataObject(Guid id, ulong size, long position, BinaryReader reader)
            : base(id, size, position)
        {
            FileId = new Guid(reader.ReadBytes(16));
            TotalDataPackets = reader.ReadUInt64();
            reader.ReadUInt16();                    // reserved
        }

        public Guid FileId { get; private set; }

        public ulong TotalDataPackets { get; private set; }

        /// <summary>
        /// The file's parser, which reads the packets of DataPackets on first use.
        /// </summary>
        internal AsfFileParser Parser { get; set; }

        /// <summary>
        /// All packets of the data object, read from the file on first use (the header must have
        /// been parsed).
        /// </summary>
        public IReadOnlyList<IDataPacket> DataPackets
        {
            get
            {
                if (m_DataPackets == null)
                {
                    List<IDataPacket> packets = new List<IDataPacket>();
                    AsfHeaderObject header = Parser.GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.HeaderObject);
                    // A stream of its own, shared for read and write, so a file still open
                    // elsewhere can be read. A null header from an unparsed header object makes
                    // ParsePacket throw ArgumentNullException.
                    using (FileStream stream = new FileStream(Parser.Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        for (ulong i = 0; i < TotalDataPackets; i++)
                            packets.Add(ParsePacket((int)i, stream, header));
                    }
                    m_DataPackets = packets;
                }
                return m_DataPackets;
            }
        }

        /// <summary>
        /// Reads packet number index of the file; the packet size comes from the header's file
        /// properties.
        /// </summary>
        public AsfDataPacket ParsePacket(int index, Stream stream, AsfHeaderObject header)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            if (header == null)
                throw new ArgumentNullException("header");
            if (index < 0 || (ulong)index >= TotalDataPackets)
                throw new ArgumentOutOfRangeException("index");

            AsfFilePropertyObject fileProperties = header.GetHeaderObject<AsfFilePropertyObject>(HeaderObjectType.FilePropertyObject);
            if (fileProperties == null || fileProperties.MinimumDataPacketSize == 0)
                throw new InvalidDataException("The ASF header has no packet size.");

            long packetSize = fileProperties.MinimumDataPacketSize;
            // Packets lie back to back after the object header: with Position 1000 and a packet
            // size of 3200, packet 2 starts at 1000 + 50 + 2 × 3200 = 7450.
            long packetStart = Position + DATA_OBJECT_HEADER_SIZE + index * packetSize;
            stream.Position = packetStart;
            BinaryReader reader = new BinaryReader(stream);

            AsfDataPacket packet = new AsfDataPacket { Index = index, Offset = packetStart, Size = (ulong)packetSize };

            byte flags = reader.ReadByte();
            // Flags 0x82 mean 2 bytes of error correction data; these are skipped, and the byte
            // after them holds the length type flags.
            if ((flags & 0x80) != 0)
            {
                // Error correction data: its length is in the low nibble.
                reader.ReadBytes(flags & 0x0F);
                flags = reader.ReadByte();
            }
            byte lengthTypeFlags = flags;
            byte propertyFlags = reader.ReadByte();

            // With flags 0x41, bit 0 means multiple payloads, bits 5-6 (value 2) give a WORD
            // packet length, and bits 1-2 and 3-4 (value 0) mean no sequence field and no padding
            // field.
            bool multiplePayloads = (lengthTypeFlags & 0x01) != 0;
            uint packetLength = ReadVariable(reader, (lengthTypeFlags >> 5) & 0x03);
            ReadVariable(reader, (lengthTypeFlags >> 1) & 0x03);                  // sequence
            uint paddingLength = ReadVariable(reader, (lengthTypeFlags >> 3) & 0x03);
            packet.SendTime = TimeSpan.FromMilliseconds(reader.ReadUInt32());
            packet.Duration = TimeSpan.FromMilliseconds(reader.ReadUInt16());

            // A packet length of 0, or no length field at all, means the packet fills the fixed
            // size. Padding at the end is not payload data, so packetEnd stops before it.
            if (packetLength == 0)
                packetLength = (uint)packetSize;
            long packetEnd = packetStart + packetLength - paddingLength;

            // With property flags 0x5D, the replicated data length is a BYTE (1), the offset into
            // the media object a DWORD (3) and the media object number a BYTE (1).
            int replicatedLengthType = propertyFlags & 0x03;
            int offsetLengthType = (propertyFlags >> 2) & 0x03;
            int mediaObjectNumberLengthType = (propertyFlags >> 4) & 0x03;

            int payloadCount = 1;
            int payloadLengthType = 0;
            if (multiplePayloads)
            {
                byte payloadFlags = reader.ReadByte();
                // Payload flags 0x82 give 2 payloads, each with a WORD length (type 2).
                payloadCount = payloadFlags & 0x3F;
                payloadLengthType = (payloadFlags >> 6) & 0x03;
            }

            // Stops after payloadCount payloads or on reaching the padding, whichever comes first.
            for (int i = 0; i < payloadCount && stream.Position < packetEnd; i++)
            {
                AsfPayload payload = new AsfPayload();
                byte streamNumber = reader.ReadByte();
                payload.StreamNumber = streamNumber & 0x7F;
                payload.IsKeyFrame = (streamNumber & 0x80) != 0;
                payload.MediaObjectNumber = ReadVariable(reader, mediaObjectNumberLengthType);
                uint offsetIntoMediaObject = ReadVariable(reader, offsetLengthType);
                uint replicatedLength = ReadVariable(reader, replicatedLengthType);

                if (replicatedLength == 1)
                {
                    // Compressed payload: the offset field holds the presentation time.
                    payload.PresentationTime = TimeSpan.FromMilliseconds(offsetIntoMediaObject);
                    reader.ReadByte();              // presentation time delta
                }
                else
                {
                    payload.OffsetIntoMediaObject = offsetIntoMediaObject;
                    // Replicated data of 8 or more bytes starts with the media object size and the
                    // presentation time in milliseconds. The rest (none when the length is 8) is
                    // skipped, and shorter replicated data is skipped whole.
                    if (replicatedLength >= 8)
                    {
                        payload.MediaObjectSize = reader.ReadUInt32();
                        payload.PresentationTime = TimeSpan.FromMilliseconds(reader.ReadUInt32());
                        reader.ReadBytes((int)replicatedLength - 8);
                    }
                    else
                    {
                        reader.ReadBytes((int)replicatedLength);
                    }
                }

                // A single payload runs to packetEnd. Math.Max turns a negative length into 0, so
                // the position never moves back.
                long dataLength = multiplePayloads
                    ? ReadVariable(reader, payloadLengthType)
                    : packetEnd - stream.Position;
                // Only the position and length of the data are kept; the stream moves past the
                // data to the next payload header.
                payload.DataPosition = stream.Position;
                payload.DataLength = (int)Math.Max(0, dataLength);
                stream.Position += payload.DataLength;
                packet.Payloads.Add(payload);
            }

            return packet;
        }

        /// <summary>
        /// Reads a field whose size is given by a 2-bit length type: none, BYTE, WORD or DWORD.
        /// </summary>
        private static uint ReadVariable(BinaryReader reader, int lengthType)
        {
            // Length type 0 reads nothing, returns 0 and leaves the stream where it is. Type 2
            // reads two bytes, little-endian as BinaryReader reads them.
            switch (lengthType)
            {
                case 1:
                    return reader.ReadByte();
                case 2:
                    return reader.ReadUInt16();
                case 3:
                    return reader.ReadUInt32();
                default:
                    return 0;
            }
        }
    }
}
