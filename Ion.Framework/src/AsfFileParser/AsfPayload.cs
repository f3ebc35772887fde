using System;

namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// One payload of a data packet: a part of a media object of one stream.
    /// </summary>
    public class AsfPayload : IDataPacketPayload
    {
        public int StreamNumber { get; internal set; }

        public bool IsKeyFrame { get; internal set; }

        public uint MediaObjectNumber { get; internal set; }

        public uint OffsetIntoMediaObject { get; internal set; }

        public uint MediaObjectSize { get; internal set; }

        /// <summary>
        /// Presentation time of the media object, preroll included.
        /// </summary>
        public TimeSpan PresentationTime { get; internal set; }

        /// <summary>
        /// Offset of the payload data in the file.
        /// </summary>
        public long DataPosition { get; internal set; }

        public int DataLength { get; internal set; }

        byte IDataPacketPayload.StreamNumber
        {
            get { return (byte)StreamNumber; }
        }

        bool IDataPacketPayload.IsKey
        {
            get { return IsKeyFrame; }
        }

        uint IDataPacketPayload.OffsetInMediaObject
        {
            get { return OffsetIntoMediaObject; }
        }

        ulong IDataPacketPayload.PayloadDataOffset
        {
            get { return (ulong)DataPosition; }
        }

        uint IDataPacketPayload.PayloadDataSize
        {
            get { return (uint)DataLength; }
        }
    }
}
