using System;
using System.IO;

namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// The recorder's own header extension object with the encoder's target settings of the video
    /// stream (ASFConstants.CustomVideoStreamInfoHeaderObject and its V2 GUID): the target bitrate
    /// (bits per second) and the target frame rate (frames per second), each a DWORD.
    /// </summary>
    public class AsfCustomVideoStreamInfoHeaderObject : AsfObject
    {
        internal AsfCustomVideoStreamInfoHeaderObject(Guid id, ulong size, long position, BinaryReader reader)
            : base(id, size, position)
        {
            TargetBitrate = reader.ReadUInt32();
            TargetFramerate = reader.ReadUInt32();
        }

        public uint TargetBitrate { get; private set; }

        public uint TargetFramerate { get; private set; }
    }
}
