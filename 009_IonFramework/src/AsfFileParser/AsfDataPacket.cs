using System;
using System.Collections.Generic;

namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// One data packet of the data object and its payloads.
    /// </summary>
    public class AsfDataPacket
    {
        private readonly List<AsfPayload> m_Payloads = new List<AsfPayload>();

        public int Index { get; internal set; }

        public TimeSpan SendTime { get; internal set; }

        public TimeSpan Duration { get; internal set; }

        public List<AsfPayload> Payloads
        {
            get { return m_Payloads; }
        }
    }
}
