using System;
using System.IO;

namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// The file properties object: creation date, durations and packet layout of the file.
    /// </summary>
    public class AsfFilePropertyObject : AsfObject
    {
        internal AsfFilePropertyObject(Guid id, ulong size, long position, BinaryReader reader)
            : base(id, size, position)
        {
            FileId = new Guid(reader.ReadBytes(16));
            FileSize = reader.ReadUInt64();
            CreationDate = DateTime.FromFileTimeUtc((long)reader.ReadUInt64());
            DataPacketsCount = reader.ReadUInt64();
            PlayDuration = TimeSpan.FromTicks((long)reader.ReadUInt64());
            SendDuration = TimeSpan.FromTicks((long)reader.ReadUInt64());
            Preroll = TimeSpan.FromMilliseconds(reader.ReadUInt64());
            Flags = reader.ReadUInt32();
            MinimumDataPacketSize = reader.ReadUInt32();
            MaximumDataPacketSize = reader.ReadUInt32();
            MaximumBitrate = reader.ReadUInt32();
        }

        public Guid FileId { get; private set; }

        public ulong FileSize { get; private set; }

        /// <summary>
        /// Creation date (UTC).
        /// </summary>
        public DateTime CreationDate { get; private set; }

        public ulong DataPacketsCount { get; private set; }

        /// <summary>
        /// Play duration, preroll included.
        /// </summary>
        public TimeSpan PlayDuration { get; private set; }

        public TimeSpan SendDuration { get; private set; }

        /// <summary>
        /// Time to buffer before playing; presentation times are offset by it.
        /// </summary>
        public TimeSpan Preroll { get; private set; }

        public uint Flags { get; private set; }

        public uint MinimumDataPacketSize { get; private set; }

        public uint MaximumDataPacketSize { get; private set; }

        public uint MaximumBitrate { get; private set; }
    }
}
