/*
 * Declares a contract fed ASF payload bytes for MP4 packaging. Codec data arrives per stream id
 * and frame data arrives with its payload descriptor. PayloadKeyData and SendCodecOnly are
 * read-only queries.
 */
using Ion.Framework;
using Ion.Framework.AsfFileParser;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Media.Common;
using static Ion.Services.Media.Recorder.Mp4Helper;

namespace Ion.Services.Media
{
    public interface IAsfPayloadExtractor
    {
        PayloadKeyData PayloadKeyData { get; }
        void PackageCodecInfoForMp4(byte streamId, byte[] payloadData);
        void PackageFrameInfoForMp4(IDataPacketPayload payload, byte[] payloadData);
        bool SendCodecOnly();
    }
}
