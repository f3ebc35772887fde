using System.Collections.Generic;

namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// A data packet of an ASF file as the media readers see it: where it lies in the file and
    /// its payloads.
    /// </summary>
    public interface IDataPacket
    {
        int Index { get; }

        /// <summary>
        /// Offset of the packet in the file.
        /// </summary>
        long Offset { get; }

        /// <summary>
        /// Size of the packet, padding included.
        /// </summary>
        ulong Size { get; }

        IReadOnlyList<IDataPacketPayload> Payloads { get; }
    }
}
