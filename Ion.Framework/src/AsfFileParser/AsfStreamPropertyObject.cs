/*
 * Reads the stream properties object from a reader placed just after the object's 24-byte header,
 * taking the fields in file order. The type-specific block goes to a video or audio parser chosen
 * by the stream type. The reader is then moved to the end of that block before the error
 * correction bytes are read.
 */
using System;
using System.IO;

namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// The stream properties object: type and number of one stream, with its type-specific data
    /// (AsfVideoSpecificData or AsfAudioSpecificData; null for other types).
    /// </summary>
    public class AsfStreamPropertyObject : AsfObject
    {
        internal AsfStreamPropertyObject(Guid id, ulong size, long position, BinaryReader reader)
            : base(id, size, position)
        {
            StreamTypeId = new Guid(reader.ReadBytes(16));
            StreamType = AsfGuids.ToStreamType(StreamTypeId);
            ErrorCorrectionType = new Guid(reader.ReadBytes(16));
            TimeOffset = TimeSpan.FromTicks((long)reader.ReadUInt64());
            int typeSpecificLength = (int)reader.ReadUInt32();
            int errorCorrectionLength = (int)reader.ReadUInt32();
            ushort flags = reader.ReadUInt16();
            // The low seven bits hold the stream number and the top bit the encryption flag; for
            // example, flags 0x8003 give stream 3, encrypted.
            StreamNumber = flags & 0x7F;
            IsEncrypted = (flags & 0x8000) != 0;
            reader.ReadUInt32();                    // reserved

            long typeSpecificStart = reader.BaseStream.Position;
            switch (StreamType)
            {
                case StreamType.VideoMedia:
                    StreamSpecificData = new AsfVideoSpecificData(reader, typeSpecificLength);
                    break;
                case StreamType.AudioMedia:
                    StreamSpecificData = new AsfAudioSpecificData(reader, typeSpecificLength);
                    break;
                default:
                    StreamSpecificData = null;
                    break;
            }
            // Seeking from the recorded start keeps the error correction data aligned whether the
            // sub-parser read less than typeSpecificLength or, for other types, nothing at all.
            reader.BaseStream.Position = typeSpecificStart + typeSpecificLength;
            ErrorCorrectionData = reader.ReadBytes(errorCorrectionLength);
        }

        public Guid StreamTypeId { get; private set; }

        public StreamType StreamType { get; private set; }

        public Guid ErrorCorrectionType { get; private set; }

        public TimeSpan TimeOffset { get; private set; }

        /// <summary>
        /// Stream number, 1 to 127.
        /// </summary>
        public int StreamNumber { get; private set; }

        public bool IsEncrypted { get; private set; }

        public object StreamSpecificData { get; private set; }

        public byte[] ErrorCorrectionData { get; private set; }
    }
}
