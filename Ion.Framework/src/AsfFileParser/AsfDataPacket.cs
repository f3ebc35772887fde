using System;
using System.Collections.Generic;

namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// One data packet of the data object and its payloads.
    /// </summary>
    public class AsfDataPacket : IDataPacket
    {
        private readonly List<AsfPayload> m_Payloads = new List<AsfPayload>();

        public int Index { get; internal set; }

        /// <summary>
        /// Offset of the packet in the file.
        /// </summary>
        public long Offset { get; internal set; }

        /// <summary>
        /// Size of the packet, padding included.
        /// </summary>
        public ulong Size { get; internal set; }

        public TimeSpan SendTime { get; internal set; }

        public TimeSpan Duration { get; internal set; }

        public List<AsfPayload> Payloads
        {
            get { return m_Payloads; }
        }

        IReadOnlyList<IDataPacketPayload> IDataPacket.Payloads
        {
            get { return m_Payloads; }
        }
    }
}
