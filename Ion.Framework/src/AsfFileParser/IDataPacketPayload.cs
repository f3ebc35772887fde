using System;

namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// A payload of a data packet as the media readers see it: its stream, its media object and
    /// where its data lies in the file.
    /// </summary>
    public interface IDataPacketPayload
    {
        byte StreamNumber { get; }

        bool IsKey { get; }

        uint MediaObjectNumber { get; }

        uint OffsetInMediaObject { get; }

        TimeSpan PresentationTime { get; }

        /// <summary>
        /// Offset of the payload data in the file.
        /// </summary>
        ulong PayloadDataOffset { get; }

        uint PayloadDataSize { get; }
    }
}
