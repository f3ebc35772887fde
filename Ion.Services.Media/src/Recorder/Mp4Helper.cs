using System;
using System.Collections.Generic;
using System.Linq;

using Ion.Framework.AsfFileParser;
using Ion.Framework.Core;

namespace Ion.Services.Media.Recorder
{
    public class Mp4Helper
    {
        /// <summary>
        /// Video and audio stream details plus file timing, gathered from an ASF header.
        /// </summary>
        public class HeaderData
        {
            public HeaderData(AsfVideoSpecificData.CodecType videoCodec, uint videoWidth, uint videoHeight, byte videoStreamId, AsfAudioSpecificData.CodecId audioCodec,
                               uint audioSamplesPerSecond, ushort audioNbChannel, byte audioStreamId,
                               TimeSpan preroll, DateTime creationDate)
            {
                this.VideoCodec = videoCodec;
                this.VideoWidth = videoWidth;
                this.VideoHeight = videoHeight;
                this.VideoStreamId = videoStreamId;
                this.AudioCodec = audioCodec;
                this.AudioSamplesPerSecond = audioSamplesPerSecond;
                this.AudioNbChannel = audioNbChannel;
                this.AudioStreamId = audioStreamId;
                // Preroll and creation date come from the file properties object, not from a
                // stream.
                this.Preroll = preroll;
                this.CreationDate = creationDate;
            }

            /// <summary>
            /// Gets the codec for video data.
            /// </summary>
            public AsfVideoSpecificData.CodecType VideoCodec { get; internal set; }

            /// <summary>
            /// Gets the width of the source video.
            /// </summary>
            public uint VideoWidth { get; internal set; }


            /// <summary>
            /// Gets the height of the source video.
            /// </summary>
            public uint VideoHeight { get; internal set; }

            /// <summary>
            /// Gets the stream id of this stream.
            /// </summary>
            public byte VideoStreamId { get; internal set; }

            /// <summary>
            /// Gets the codec for audio data.
            /// </summary>
            public AsfAudioSpecificData.CodecId AudioCodec { get; internal set; }

            /// <summary>
            /// Gets the samples per second of the audio.
            /// </summary>
            public uint AudioSamplesPerSecond { get; internal set; }

            /// <summary>
            /// Gets the number of channels for the sound.
            /// </summary>
            public ushort AudioNbChannel { get; internal set; }

            /// <summary>
            /// Gets the stream id of this stream.
            /// </summary>
            public byte AudioStreamId { get; internal set; }

            /// <summary>
            /// Gets the delay before display.
            /// </summary>
            public TimeSpan Preroll { get; internal set; }

            /// <summary>
            /// Gets the creation date of the recording.
            /// </summary>
            public DateTime CreationDate { get; internal set; }
        }

        /// <summary>
        /// Fills HeaderData from an ASF header object for the MP4 conversion.
        /// </summary>
        public class HeaderExtractor : IAsfHeaderExtractor
        {
            /// <summary>
            /// Constructor for the HeaderExtractor class.
            /// </summary>
            public HeaderExtractor()
            {
                // Null means no call has yet found file properties together with a video stream.
                this.HeaderData = null;
            }

            /// <summary>
            /// Gets the header data that was extracted from the ASF.
            /// </summary>
            public HeaderData HeaderData { get; internal set; }

            /// <summary>
            /// Packages the data extracted from the ASF header object into an HeaderData object.
            /// </summary>
            public void PackageHeaderInfoForMp4(AsfHeaderObject headerObj)
            {
                // first extract the important data
                Ion.Framework.AsfFileParser.AsfFilePropertyObject filePropertyObj = headerObj?.GetHeaderObject<AsfFilePropertyObject>(HeaderObjectType.HEADER_OBJECT_FILE_PROPERTIES);
                // data about video
                List<AsfStreamPropertyObject> streamVideoRelatedPropertyObjects = headerObj?.GetHeaderObjectList<AsfStreamPropertyObject>(HeaderObjectType.HEADER_OBJECT_STREAM_PROPERTIES);
                IEnumerable<AsfStreamPropertyObject> streamVideoPropertyObjects = streamVideoRelatedPropertyObjects?.Where(sp => sp.StreamType == StreamType.STREAM_TYPE_VIDEO);
                AsfVideoSpecificData streamVideoSpecificData = null;
                byte videoStreamId = 0;
                // A null header object makes the stream list and this query null, so nothing is
                // extracted and no exception is raised.
                if (streamVideoPropertyObjects != null && streamVideoPropertyObjects.Count() > 0)
                {
                    // Only the first video stream is used, and its specific data must be
                    // AsfVideoSpecificData or the cast throws InvalidCastException.
                    streamVideoSpecificData = (AsfVideoSpecificData)streamVideoPropertyObjects.FirstOrDefault().StreamSpecificData;
                    // The stream number comes from the same first video stream, so the id always
                    // matches the codec and size read above.
                    videoStreamId = streamVideoPropertyObjects.Select(sp => (byte)sp.StreamNumber).FirstOrDefault();
                }

                // data about sound
                if (filePropertyObj != null && streamVideoSpecificData != null)
                {
                    // These defaults stand when the header has no audio stream: codec INVALID and
                    // zero for the rate, channel count and stream id, so a video-only recording
                    // still yields HeaderData.
                    byte audioStreamId = 0;
                    AsfAudioSpecificData.CodecId streamAudioCodec = AsfAudioSpecificData.CodecId.INVALID;
                    uint streamAudioSamplesPerSecond = 0;
                    ushort streamAudioNbChannel = 0;
                    IEnumerable<AsfStreamPropertyObject> streamAudioPropertyObjects = streamVideoRelatedPropertyObjects?.Where
                        (sp => sp.StreamType == StreamType.STREAM_TYPE_AUDIO);
                    if (streamAudioPropertyObjects != null && streamAudioPropertyObjects.Count() > 0)
                    {
                        // Only the first audio stream is used, and its specific data must be
                        // AsfAudioSpecificData or the cast throws.
                        AsfAudioSpecificData streamAudioSpecificData = (AsfAudioSpecificData)streamAudioPropertyObjects.FirstOrDefault().StreamSpecificData;
                        audioStreamId = streamAudioPropertyObjects.Select(sp => (byte)sp.StreamNumber).FirstOrDefault();

                        streamAudioCodec = streamAudioSpecificData.Codec;
                        streamAudioSamplesPerSecond = streamAudioSpecificData.SamplesPerSecond;
                        streamAudioNbChannel = streamAudioSpecificData.Channels;
                    }

                    // format the data into a HeaderData obj
                    this.HeaderData = new HeaderData(streamVideoSpecificData.Codec, streamVideoSpecificData.Width, streamVideoSpecificData.Height, videoStreamId,
                                                     streamAudioCodec, streamAudioSamplesPerSecond, streamAudioNbChannel, audioStreamId,
                                                     filePropertyObj.Preroll, filePropertyObj.CreationDate);
                }
            }
        }

        /// <summary>
        /// Immutable bundle of a time difference, the header data and the codec-only flag.
        /// </summary>
        public class PayloadKeyData
        {
            public PayloadKeyData(TimeSpan timeDifference, HeaderData headerData, bool sendCodecOnly)
            {
                TimeDifference = timeDifference;
                HeaderData = headerData;
                SendCodecOnly = sendCodecOnly;
            }
            public TimeSpan TimeDifference { get; }
            public HeaderData HeaderData { get; }

            public bool SendCodecOnly { get; }
        }
    }
}
