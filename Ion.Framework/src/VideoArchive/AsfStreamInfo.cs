/*
 * Collects per-stream video and audio settings as public fields, linking AsfStreamId to separate
 * Altetix video and audio stream ids and using codec enums from Ion.Framework.AsfFileParser.
 */
using Ion.Framework.AsfFileParser;

namespace Ion.Framework.VideoArchive
{
    public class AsfStreamInfo
    {
        public int AsfStreamId = 0;
        public uint AltetixVideoStreamId = 0U;
        public string VideoProfileId;
        public AsfVideoSpecificData.CodecType VideoStreamType = AsfVideoSpecificData.CodecType.UNKNOWN;
        public uint VideoBitrate = 0U;
        public uint VideoFramerate = 0U;

        public uint VideoHeight = 0U;
        public uint VideoWidth = 0U;

        /// <summary>
        /// These parameter sets stay null until assigned, and VideoProfileId has no default either.
        /// </summary>
        public byte[] Sps = null;
        public byte[] Pps = null;
        public byte[] Vps = null;

        public uint AltetixAudioStreamId = 0U;
        public AsfAudioSpecificData.CodecId AudioCodecId = 0U;
        public uint AudioSamplingRate = 0U;
    }
}
