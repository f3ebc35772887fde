using System;
using System.Collections.Generic;
using System.IO;

namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// The simple index object: for each time interval, the packet that holds the key frame to
    /// start from.
    /// </summary>
    public class AsfSimpleIndexObject : AsfObject
    {
        private readonly List<AsfSimpleIndexEntry> m_IndexEntries = new List<AsfSimpleIndexEntry>();

        internal AsfSimpleIndexObject(Guid id, ulong size, long position, BinaryReader reader)
            : base(id, size, position)
        {
            FileId = new Guid(reader.ReadBytes(16));
            IndexEntryTimeInterval = TimeSpan.FromTicks((long)reader.ReadUInt64());
            MaximumPacketCount = reader.ReadUInt32();
            uint count = reader.ReadUInt32();
            for (uint i = 0; i < count; i++)
            {
                AsfSimpleIndexEntry entry = new AsfSimpleIndexEntry();
                entry.SeekTime = TimeSpan.FromTicks(IndexEntryTimeInterval.Ticks * i);
                entry.PacketNumber = reader.ReadUInt32();
                entry.PacketCount = reader.ReadUInt16();
                m_IndexEntries.Add(entry);
            }
        }

        public Guid FileId { get; private set; }

        public TimeSpan IndexEntryTimeInterval { get; private set; }

        public uint MaximumPacketCount { get; private set; }

        public List<AsfSimpleIndexEntry> IndexEntries
        {
            get { return m_IndexEntries; }
        }
    }

    /// <summary>
    /// One entry of the simple index: the packet to seek to for SeekTime.
    /// </summary>
    public class AsfSimpleIndexEntry
    {
        public TimeSpan SeekTime { get; internal set; }

        public uint PacketNumber { get; internal set; }

        public ushort PacketCount { get; internal set; }
    }
}
