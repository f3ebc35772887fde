/*
 * Keeps process-wide lists of clip and event time-range builders and passes each request on to
 * them. It also defines one event builder that groups archived video segments into continuous
 * recording ranges for each video input. Callers pass a list or dictionary, and the selected
 * builders fill it in. A board id of 0 reaches every builder; a positive id reaches only builders
 * that are device archives on that board. One lock guards both lists for the whole hand-off. The
 * nested classes carry the results and follow XML-serializable shapes for recordings, tracks and
 * notification messages.
 */
using Ion.Framework.AsfFileParser;
using Ion.Framework.Core;
using Ion.Framework.VideoArchive;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Static entry point. Callers fill result collections through whichever builders are
    /// registered at call time rather than through one fixed implementation.
    /// </summary>
    public static class VideoClipRangeBuilder
    {
        /// <summary>
        /// Profile id given to the audio track of a clip.
        /// </summary>
        public const string ProfileId_AudioCodec = "audio";

        /// <summary>
        /// Registered event builders. Unlike the clip list, this list gets no default, so with
        /// nothing registered the event build calls leave the dictionary untouched.
        /// </summary>
        private static readonly List<IEventVideoTimeRangeBuilder> s_EventVideoTimeRangeBuilders = new List<IEventVideoTimeRangeBuilder>();
        /// <summary>
        /// Registered clip builders. BuildClipVideoTimeRange and GetArchiveTimeRange add a
        /// ClipVideoTimeRangeBuilder here when the list is empty.
        /// </summary>
        private static readonly List<IClipVideoTimeRangeBuilder> s_ClipVideoTimeRangeBuilders = new List<IClipVideoTimeRangeBuilder>();
        /// <summary>
        /// Single lock for both lists. Registration calls from other threads wait while any build
        /// or range query is still looping over the builders.
        /// </summary>
        private static readonly object s_LockObject = new object();

        /// <summary>
        /// Adds a builder without checking for duplicates. Registering the same instance twice
        /// makes it run twice for every event build request.
        /// </summary>
        public static void RegisterEventVideoTimeRangeBuilder(IEventVideoTimeRangeBuilder evtrBuilder)
        {
            lock (s_LockObject)
            {
                s_EventVideoTimeRangeBuilders.Add(evtrBuilder);
            }
        }

        /// <summary>
        /// List.Remove drops only the first matching entry, so a builder added twice stays
        /// registered once after a single call.
        /// </summary>
        public static void UnregisterEventVideoTimeRangeBuilder(IEventVideoTimeRangeBuilder evtrBuilder)
        {
            lock (s_LockObject)
            {
                s_EventVideoTimeRangeBuilders.Remove(evtrBuilder);
            }
        }

        /// <summary>
        /// Any registration here means the default clip builder is no longer added, because the
        /// default is only created when the list is empty.
        /// </summary>
        public static void RegisterClipVideoTimeRangeBuilder(IClipVideoTimeRangeBuilder cvtrBuilder)
        {
            lock (s_LockObject)
            {
                s_ClipVideoTimeRangeBuilders.Add(cvtrBuilder);
            }
        }

        /// <summary>
        /// Removing the last clip builder leaves the list empty, so the next clip build or range
        /// query adds a fresh default builder.
        /// </summary>
        public static void UnregisterClipVideoTimeRangeBuilder(IClipVideoTimeRangeBuilder cvtrBuilder)
        {
            lock (s_LockObject)
            {
                s_ClipVideoTimeRangeBuilders.Remove(cvtrBuilder);
            }
        }

        /// <summary>
        /// Board id 0 selects every registered clip builder, whatever its board.
        /// </summary>
        public static void BuildClipVideoTimeRange(IList<ClipRange> clipVideoTimeRanges, DateTime? inputStartPoint = null, DateTime? inputEndPoint = null
            , string desiredSource = null)
        {
            BuildClipVideoTimeRange(0, clipVideoTimeRanges, inputStartPoint, inputEndPoint, desiredSource);
        }

        /// <summary>
        /// Every selected builder writes into the same clipVideoTimeRanges list, one after another
        /// in registration order. Each builder runs while the lock is held, so a slow builder
        /// delays registration and all other queries.
        /// </summary>
        public static void BuildClipVideoTimeRange(int boardId, IList<ClipRange> clipVideoTimeRanges, DateTime? inputStartPoint = null, DateTime? inputEndPoint = null
            , string desiredSource = null)
        {
            lock (s_LockObject)
            {
                // The default builder, as GetArchiveTimeRange registers it.
                if (s_ClipVideoTimeRangeBuilders.Count == 0)
                {
                    s_ClipVideoTimeRangeBuilders.Add(new ClipVideoTimeRangeBuilder());
                }
                s_ClipVideoTimeRangeBuilders.ForEach(x =>
                {
                    // For a positive boardId, a builder is used only if it also implements
                    // IDeviceArchive and reports that BoardId. Builders without that interface are
                    // skipped. For 0 or a negative id, every builder runs.
                    if(boardId > 0) {
                        if((x as IDeviceArchive) != null && ((IDeviceArchive)x).BoardId == boardId) {
                            x.BuildClipVideoTimeRange(clipVideoTimeRanges, inputStartPoint, inputEndPoint, desiredSource);
                        }
                    } else {
                        x.BuildClipVideoTimeRange(clipVideoTimeRanges, inputStartPoint, inputEndPoint, desiredSource);
                    }
                });
            }
        }

        /// <summary>
        /// Board id 0 passes the request to every registered event builder.
        /// </summary>
        public static void BuildEventVideoTimeRange(IDictionary<string,List<EventVideoTimeRange>> eventVideoTimeRanges, DateTime? inputStartPoint = null
            , DateTime? inputEndPoint = null, string desiredSource = null)
        {
            BuildEventVideoTimeRange(0, eventVideoTimeRanges, inputStartPoint, inputEndPoint, desiredSource);
        }

        /// <summary>
        /// Works like the clip overload, but with no default builder. If nothing is registered,
        /// eventVideoTimeRanges comes back unchanged.
        /// </summary>
        public static void BuildEventVideoTimeRange(int boardId, IDictionary<string, List<EventVideoTimeRange>> eventVideoTimeRanges, DateTime? inputStartPoint = null
            , DateTime? inputEndPoint = null, string desiredSource = null)
        {
            lock (s_LockObject)
            {
                // Builders fill the shared dictionary in registration order. One that writes a key
                // another has already written replaces that entry.
                s_EventVideoTimeRangeBuilders.ForEach(x =>
                {
                    if(boardId > 0) {
                        if((x as IDeviceArchive) != null && ((IDeviceArchive)x).BoardId == boardId) {
                            x.BuildEventVideoTimeRange(eventVideoTimeRanges, inputStartPoint, inputEndPoint, desiredSource);
                        }
                    } else {
                        x.BuildEventVideoTimeRange(eventVideoTimeRanges, inputStartPoint, inputEndPoint, desiredSource);
                    }
                });
            }
        }

        /// <summary>
        /// Combines the archive span reported by every clip builder for desiredSource into one
        /// overall range. Builders that return null are ignored. If all of them return null, both
        /// dates stay DateTime.MinValue.
        /// </summary>
        public static TimeRange GetArchiveTimeRange(string desiredSource)
        {
            // Both dates start at DateTime.MinValue. The first range returned sets StartDate,
            // and later ones only move it earlier. EndDate is widened to the latest end
            // returned.
            TimeRange timeRange = new TimeRange();
            // Without this flag, StartDate would stay at MinValue, because no real start is
            // earlier than that. For example, ranges 09:00–10:00 and 08:30–09:30 combine to
            // 08:30–10:00.
            bool hasStart = false;
            lock (s_LockObject)
            {
                if (s_ClipVideoTimeRangeBuilders.Count == 0)
                {
                    s_ClipVideoTimeRangeBuilders.Add(new ClipVideoTimeRangeBuilder());
                }
                s_ClipVideoTimeRangeBuilders.ForEach(x =>
                {
                    TimeRange r = x.GetArchiveTimeRange(desiredSource);
                    if (r != null)
                    {
                        if (!hasStart || r.StartDate < timeRange.StartDate)
                        {
                            timeRange.StartDate = r.StartDate;
                            hasStart = true;
                        }
                        if (r.EndDate > timeRange.EndDate)
                        {
                            timeRange.EndDate = r.EndDate;
                        }
                    }
                });
            }
            return timeRange;
        }

        #region Internal Class Definitions

        /// <summary>
        /// One continuous recording found by the event builder. It holds a token, its video track,
        /// an optional audio track, and events at its start and end.
        /// </summary>
        public class EventVideoTimeRange
	    {
            /// <summary>
            /// Built as source, then serial number, then the ticks of the first segment's start,
            /// separated by colons. This makes the token unique per range within one source.
            /// </summary>
            public string RecordingToken;
            public TrackAttributes VideoTrackAttribute;
            /// <summary>
            /// Stays null when the first segment has no audio stream id above 0.
            /// </summary>
            public TrackAttributes AudioTrackAttribute;
            public FindEventResult StartEventResult = new FindEventResult();
            /// <summary>
            /// Replaced only when the range overlaps the query window. Otherwise its Time keeps the
            /// default DateTime value.
            /// </summary>
            public FindEventResult EndEventResult = new FindEventResult();
        }

        /// <summary>
        /// One clip result per video source. It has the overall time range, encoding settings and
        /// the archived segments that make it up.
        /// </summary>
        public class ClipRange
        {
            public string VideoSource;
            public string WearerId;
            public TimeRange TimeRange = new TimeRange();
            public VideoInfo VideoInfo = new VideoInfo();
            public AudioInfo AudioInfo = new AudioInfo();
            /// <summary>
            /// The archived segments that together cover this clip's TimeRange.
            /// </summary>
            public List<VideoTimeRange> Clips = new List<VideoTimeRange>();
        }

        /// <summary>
        /// Start and end of a span. A fresh instance holds DateTime.MinValue in both fields until
        /// set.
        /// </summary>
        public class TimeRange
        {
            public DateTime StartDate;
            public DateTime EndDate;
        }

        public class VideoInfo
        {
            public int VideoHeight;
            public int VideoWidth;
            /// <summary>
            /// H264 unless a builder sets otherwise.
            /// </summary>
            public VideoEncoding VideoCodec = VideoEncoding.H264;
            public int VideoFramerate;
            public int VideoBitrate;
            /// <summary>
            /// Empty until a builder assigns a profile.
            /// </summary>
            public string VideoProfileId = "";
        }

        public class AudioInfo
        {
            /// <summary>
            /// AAC unless a builder sets otherwise.
            /// </summary>
            public AudioEncoding AudioCodec = AudioEncoding.AAC;
            public int AudioBitrate;
            /// <summary>
            /// ProfileId_AudioCodec is the value given to audio tracks.
            /// </summary>
            public string AudioProfileId = "";
        }

        /// <summary>
        /// An event found in a recording. The event builder sets the token, track, time and
        /// StartStateEvent, and leaves Event and the extension arrays null.
        /// </summary>
        public class FindEventResult
        {
            public string RecordingToken { get; set; }

            public string TrackToken { get; set; }

            /// <summary>
            /// For a start event this is the first segment's start. For an end event it is the last
            /// merged segment's VideoEnd.
            /// </summary>
            public DateTime Time { get; set; }

            public NotificationMessageHolderType Event { get; set; }

            public bool StartStateEvent { get; set; }

            /// <summary>
            /// XmlSerializer puts child elements that match no property here, so unknown content
            /// survives a read and write.
            /// </summary>
            [XmlAnyElement()]
            public XmlElement[] Any { get; set; }

            /// <summary>
            /// XmlSerializer gathers attributes that match no property here.
            /// </summary>
            [XmlAnyAttribute()]
            public XmlAttribute[] AnyAttr { get; set; }
        }

        /// <summary>
        /// Notification message wrapper. Message holds the payload as raw XML, so any message
        /// schema can be carried.
        /// </summary>
        public class NotificationMessageHolderType
        {
            public EndpointReferenceType SubscriptionReference { get; set; }

            public TopicExpressionType Topic { get; set; }

            public EndpointReferenceType ProducerReference { get; set; }

            public XmlElement Message { get; set; }
        }

        /// <summary>
        /// Endpoint reference with address, parameters and metadata. The Any arrays keep extension
        /// content the properties do not model.
        /// </summary>
        public class EndpointReferenceType
        {
            public AttributedUriType Address { get; set; }

            public ReferenceParametersType ReferenceParameters { get; set; }

            public MetadataType Metadata { get; set; }

            [XmlAnyElement()]
            public XmlElement[] Any { get; set; }

            [XmlAnyAttribute()]
            public XmlAttribute[] AnyAttr { get; set; }
        }

        /// <summary>
        /// Topic expression. Text and child elements are collected together into Any, so mixed
        /// content keeps its order. Dialect is written as an anyURI attribute.
        /// </summary>
        public class TopicExpressionType
        {
            [XmlText()]
            [XmlAnyElement()]
            public XmlNode[] Any { get; set; }

            [XmlAttribute(DataType = "anyURI")]
            public string Dialect { get; set; }

            [XmlAnyAttribute()]
            public XmlAttribute[] AnyAttr { get; set; }
        }

        /// <summary>
        /// The URI is written as the element's text. Extra attributes go into AnyAttr.
        /// </summary>
        public class AttributedUriType
        {
            [XmlAnyAttribute()]
            public XmlAttribute[] AnyAttr { get; set; }

            [XmlText(DataType = "anyURI")]
            public string Value { get; set; }
        }

        /// <summary>
        /// Only a holder for arbitrary child elements and attributes.
        /// </summary>
        public class ReferenceParametersType
        {
            [XmlAnyElement()]
            public XmlElement[] Any { get; set; }

            [XmlAnyAttribute()]
            public XmlAttribute[] AnyAttr { get; set; }
        }

        /// <summary>
        /// Same shape as ReferenceParametersType. Metadata content is kept as raw XML.
        /// </summary>
        public class MetadataType
        {
            [XmlAnyElement()]
            public XmlElement[] Any { get; set; }

            [XmlAnyAttribute()]
            public XmlAttribute[] AnyAttr { get; set; }
        }

        /// <summary>
        /// Describes one track of a recording. The event builder fills TrackInformation, and
        /// VideoAttributes or AudioAttributes depending on the track type.
        /// </summary>
        public class TrackAttributes
        {
            public TrackInformation TrackInformation { get; set; }

            public VideoAttributes VideoAttributes { get; set; }

            public AudioAttributes AudioAttributes { get; set; }

            public MetadataAttributes MetadataAttributes { get; set; }

            public TrackAttributesExtension Extension { get; set; }

            [XmlAnyAttribute()]
            public XmlAttribute[] AnyAttr { get; set; }
        }

        /// <summary>
        /// DataFrom and DataTo bound the data in this track. The event builder sets DataTo only
        /// after it finds where the range ends.
        /// </summary>
        public class TrackInformation
        {
            public string TrackToken { get; set; }

            /// <summary>
            /// Defaults to Video, the first enum member, when not assigned.
            /// </summary>
            public TrackType TrackType { get; set; }

            public string Description { get; set; }

            public DateTime DataFrom { get; set; }

            public DateTime DataTo { get; set; }

            [XmlAnyElement()]
            public XmlElement[] Any { get; set; }

            [XmlAnyAttribute()]
            public XmlAttribute[] AnyAttr { get; set; }
        }

        /// <summary>
        /// Video encoding settings. The event builder reports Bitrate divided by 1000, so 2,500,000
        /// becomes 2500.
        /// </summary>
        public class VideoAttributes
        {
            public int Bitrate { get; set; }

            /// <summary>
            /// XmlSerializer writes Bitrate only when this flag is true, by the Specified-suffix
            /// rule. XmlIgnore keeps the flag itself out of the XML.
            /// </summary>
            [XmlIgnore()]
            public bool BitrateSpecified { get; set; }

            public int Width { get; set; }

            public int Height { get; set; }

            public VideoEncoding Encoding { get; set; }

            /// <summary>
            /// Copied directly from the stream's frame rate, with no rounding.
            /// </summary>
            public float Framerate { get; set; }

            [XmlAnyElement()]
            public XmlElement[] Any { get; set; }

            [XmlAnyAttribute()]
            public XmlAttribute[] AnyAttr { get; set; }
        }

        /// <summary>
        /// Audio encoding settings. The event builder leaves BitrateSpecified false, so Bitrate is
        /// not written during XML serialization.
        /// </summary>
        public class AudioAttributes
        {
            public int Bitrate { get; set; }

            [XmlIgnore()]
            public bool BitrateSpecified { get; set; }

            public AudioEncoding Encoding { get; set; }

            /// <summary>
            /// The event builder stores the sampling rate divided by 1000 with integer division, so
            /// 48000 becomes 48 and 44100 becomes 44.
            /// </summary>
            public int Samplerate { get; set; }

            [XmlAnyElement()]
            public XmlElement[] Any { get; set; }

            [XmlAnyAttribute()]
            public XmlAttribute[] AnyAttr { get; set; }
        }

        /// <summary>
        /// Metadata track capabilities. PtzSpaces is written as one space-separated XML attribute,
        /// not as child elements.
        /// </summary>
        public class MetadataAttributes
        {
            public bool CanContainPTZ { get; set; }

            public bool CanContainAnalytics { get; set; }

            public bool CanContainNotifications { get; set; }

            [XmlAttribute]
            public string[] PtzSpaces { get; set; }

            [XmlAnyElement()]
            public XmlElement[] Any { get; set; }

            [XmlAnyAttribute()]
            public XmlAttribute[] AnyAttr { get; set; }
        }

        /// <summary>
        /// Holds only extension elements that the other track attributes do not model.
        /// </summary>
        public class TrackAttributesExtension
        {
            [XmlAnyElement()]
            public XmlElement[] Any { get; set; }
        }

        /// <summary>
        /// Numeric values follow declaration order: Video is 0 and Extended is 3.
        /// </summary>
        public enum TrackType
        {
            Video,
            Audio,
            Metadata,
            Extended
        }

        /// <summary>
        /// Declaration order fixes the values, so H264 is 2. Reordering the members would change
        /// stored or compared numbers.
        /// </summary>
        public enum VideoEncoding
        {
            JPEG,
            MPEG4,
            H264,
            H265
        }

        /// <summary>
        /// AAC is 2 and is the default for AudioInfo.AudioCodec.
        /// </summary>
        public enum AudioEncoding
        {
            G711,
            G726,
            AAC
        }

        #endregion
    }

    /// <summary>
    /// Builds event time ranges from the local video archive index for this unit, using its serial
    /// number to label sources and tokens.
    /// </summary>
    class EventVideoTimeRangeBuilder : IEventVideoTimeRangeBuilder
    {
        /// <summary>
        /// Read once when the builder is constructed and lowercased. It is used both as the archive
        /// query key and in every dictionary key and token.
        /// </summary>
        private readonly string m_SerialNumber = Convert.ToString(ServiceManager.GetInstance().GetPropertyDescriptionValue("system.serialnum")).ToLower();

        /// <summary>
        /// Replaces, for each source, the dictionary entry keyed "source:serial" with a fresh list
        /// of ranges. Any exception is caught and logged once. Sources handled before the failure
        /// keep their results, and the failing source keeps whatever was added so far.
        /// </summary>
        public void BuildEventVideoTimeRange(IDictionary<string, List<VideoClipRangeBuilder.EventVideoTimeRange>> eventVideoTimeRanges
            , DateTime? inputStartPoint = null, DateTime? inputEndPoint = null, string desiredSource = null)
        {
            var logger = Ion.Framework.Logging.IonLogger.GetInstance();

            var vai = VideoArchiveIndex.GetInstance() as IVideoArchiveIndexSearch;
            try
            {
                // A single desiredSource limits the work to that source. Otherwise every
                // "videoinput_" instance name is processed.
                List<string> sourceNames = null;
                if (desiredSource != null) {
                    sourceNames = new List<string>() { desiredSource };
                } else { 
                    sourceNames = ServiceManager.GetInstance().GetPropertyInstanceNames("videoinput_", true, true);
                }

                // For each source, find its range
                sourceNames.ForEach(source =>
                 {
                     string defaultSource = string.Format("{0}:{1}", source, m_SerialNumber);
                     // Assigning by key replaces any list a caller or earlier builder left for
                     // this source.
                     eventVideoTimeRanges[defaultSource] = new List<VideoClipRangeBuilder.EventVideoTimeRange>();

                     // Missing bounds mean no limit, so the query covers the whole archive for
                     // this source.
                     DateTime startPoint = DateTime.MinValue;
                     DateTime endPoint = DateTime.MaxValue;

                     if (inputStartPoint.HasValue) {
                         startPoint = inputStartPoint.Value;
                     }
                     if (inputEndPoint.HasValue) {
                         endPoint = inputEndPoint.Value;
                     }

                     logger.Log(Logging.TraceModule.VideoArchive, Logging.TraceLevel.Debug, string.Format("BuildEventVideoTimeRange for source: {0} - start: {1:MM-ddTHH:mm:ss.fff}, end: {2:MM-ddTHH:mm:ss.fff}...", source, startPoint, endPoint));
                     // The loop below goes through these entries in index order and compares each
                     // segment with the one after it. Range merging therefore assumes the entries
                     // come back sorted by start time.
                     List<IArchiveEntry> videoArchiveEntries = vai.QueryForEntries(m_SerialNumber ?? "", source ?? "", startPoint, endPoint);

                     if (videoArchiveEntries.Count == 0) {
                         logger.Log(Logging.TraceModule.VideoArchive, Logging.TraceLevel.Debug, "QueryForEntries for source: " + source + " returns no clips");
                         // Returning here ends only this source's lambda. The empty list stays in
                         // the dictionary and the next source is processed.
                         return;
                     } else {
                         logger.Log(Logging.TraceModule.VideoArchive, Logging.TraceLevel.Debug, string.Format("QueryForEntries for source: {0} returns {1} clips from: {2:MM-ddTHH:mm:ss.fff} - to: {3:MM-ddTHH:mm:ss.fff}", source, videoArchiveEntries.Count, videoArchiveEntries[0].Start, videoArchiveEntries[videoArchiveEntries.Count-1].End));
                     }

                     // i always points at the entry held in currentVideoTimeRange. The outer loop
                     // starts one range per pass.
                     int i = 0;
                     // An entry that is not a VideoTimeRange becomes null and stops the outer
                     // loop, leaving the ranges found so far.
                     VideoTimeRange currentVideoTimeRange = videoArchiveEntries[i] as VideoTimeRange;

                     while (currentVideoTimeRange != null && i < videoArchiveEntries.Count)
                     {
                         // Drops sub-second ticks but keeps the DateTimeKind, so 10:00:05.750
                         // becomes 10:00:05.000 before it is compared with the window.
                         DateTime currentVideoTimeRangeStart = new DateTime(currentVideoTimeRange.Start.Ticks - (currentVideoTimeRange.Start.Ticks % TimeSpan.TicksPerSecond), currentVideoTimeRange.Start.Kind);

                         VideoClipRangeBuilder.EventVideoTimeRange eventVideoTimeRange = null;

                         logger.Log(Logging.TraceModule.VideoArchive, Logging.TraceLevel.Debug, string.Format("To evaluate - cstart: {0:MM-ddTHH:mm:ss.fff}", currentVideoTimeRangeStart));

                         // Segments outside the window or without stream info are skipped one at a
                         // time, and the next segment becomes the candidate start. Because of the
                         // truncation, a start of 10:00:05.900 against a startPoint of
                         // 10:00:05.500 compares as 10:00:05 and is skipped.
                         if (currentVideoTimeRange == null || currentVideoTimeRangeStart < startPoint || currentVideoTimeRangeStart > endPoint || currentVideoTimeRange.MediaInfo == null || currentVideoTimeRange.MediaInfo.StreamInfo == null) {
                             logger.Log(Logging.TraceModule.VideoArchive, Logging.TraceLevel.Debug, "INVALID entry for source: " + source + " - clip " + currentVideoTimeRange.File + " clips");
                             i++;
                             if (i < videoArchiveEntries.Count) currentVideoTimeRange = videoArchiveEntries[i] as VideoTimeRange;
                             continue;
                         } else {
                             eventVideoTimeRange = new VideoClipRangeBuilder.EventVideoTimeRange();

                             // Uses the untruncated start ticks, so two ranges starting in the
                             // same second still get different tokens.
                             eventVideoTimeRange.RecordingToken = string.Format("{0}:{1}", defaultSource, currentVideoTimeRange.Start.Ticks);
                             eventVideoTimeRange.StartEventResult = new VideoClipRangeBuilder.FindEventResult() { RecordingToken = eventVideoTimeRange.RecordingToken, TrackToken = source, StartStateEvent = true, Time = currentVideoTimeRange.Start };

                             // The video track token comes from the stream id, with 0 when the id
                             // is absent. The encoding is H265 for HEVC streams and H264 for any
                             // other codec.
                             eventVideoTimeRange.VideoTrackAttribute = new VideoClipRangeBuilder.TrackAttributes
                             {
                                 TrackInformation = new VideoClipRangeBuilder.TrackInformation
                                 {
                                     DataFrom = currentVideoTimeRange.Start,
                                     Description = string.Empty,
                                     TrackToken = StreamIdGenerator.GetVideoInstanceString(currentVideoTimeRange?.MediaInfo?.StreamInfo?.AltetixVideoStreamId ?? 0),
                                     TrackType = VideoClipRangeBuilder.TrackType.Video
                                 },
                                 VideoAttributes = new VideoClipRangeBuilder.VideoAttributes
                                 {
                                     Bitrate = (int)currentVideoTimeRange.MediaInfo.StreamInfo.VideoBitrate / 1000,
                                     BitrateSpecified = true,
                                     Encoding = (currentVideoTimeRange.MediaInfo.StreamInfo
                                         .VideoStreamType == AsfVideoSpecificData.CodecType.HEVC ? VideoClipRangeBuilder.VideoEncoding.H265 : VideoClipRangeBuilder.VideoEncoding.H264),
                                     Framerate = currentVideoTimeRange.MediaInfo.StreamInfo.VideoFramerate,
                                     Height = (int)currentVideoTimeRange.MediaInfo.StreamInfo.VideoHeight,
                                     Width = (int)currentVideoTimeRange.MediaInfo.StreamInfo.VideoWidth,
                                 }
                             };

                             // An audio track is described only when the segment carries an audio
                             // stream id greater than 0.
                             if(currentVideoTimeRange?.MediaInfo?.StreamInfo?.AltetixAudioStreamId > 0) {
                                 eventVideoTimeRange.AudioTrackAttribute = new VideoClipRangeBuilder.TrackAttributes() {
                                    TrackInformation = new VideoClipRangeBuilder.TrackInformation
                                    {
                                        DataFrom = currentVideoTimeRange.Start,
                                        Description = string.Empty,
                                        TrackToken = StreamIdGenerator.GetAudioInstanceString(currentVideoTimeRange.MediaInfo.StreamInfo.AltetixAudioStreamId),
                                        TrackType = VideoClipRangeBuilder.TrackType.Audio
                                    },
                                    AudioAttributes = new VideoClipRangeBuilder.AudioAttributes {
                                        Samplerate = (int)currentVideoTimeRange.MediaInfo.StreamInfo.AudioSamplingRate / 1000,
                                        BitrateSpecified = false,
                                    }
                                 };

                                 // Codec id 255 is reported as AAC. Every other codec id is
                                 // reported as G711.
                                 if ((int)currentVideoTimeRange.MediaInfo.StreamInfo.AudioCodecId == 255) {
                                    eventVideoTimeRange.AudioTrackAttribute.AudioAttributes.Encoding = VideoClipRangeBuilder.AudioEncoding.AAC;
                                 } else if (currentVideoTimeRange.MediaInfo.StreamInfo.AudioCodecId == AsfAudioSpecificData.CodecId.G711_ULaw) {
                                    eventVideoTimeRange.AudioTrackAttribute.AudioAttributes.Encoding = VideoClipRangeBuilder.AudioEncoding.G711;
                                 } else {
                                     eventVideoTimeRange.AudioTrackAttribute.AudioAttributes.Encoding = VideoClipRangeBuilder.AudioEncoding.G711;
                                 }
                             }
                         }

                         // Stays null if no segment follows. That ends the outer loop once this
                         // range has been added.
                         VideoTimeRange nextVideoTimeRange = null;

                         i++;
                         // Extends the range while the next segment starts no more than two
                         // seconds after the current one ends. For example, an end of 10:00:05 and
                         // a start of 10:00:07 are merged, but a start of 10:00:08 starts a new
                         // range.
                         while (i < videoArchiveEntries.Count)
                         {
                             nextVideoTimeRange = videoArchiveEntries[i] as VideoTimeRange;

                             if(nextVideoTimeRange.Start.Subtract(currentVideoTimeRange.End).TotalSeconds > 2)
                                 break;

                             // Stream settings are compared only when both segments have stream
                             // info. Otherwise only the two-second gap decides whether they merge.
                             if((currentVideoTimeRange?.MediaInfo?.StreamInfo != null) && (nextVideoTimeRange?.MediaInfo?.StreamInfo != null)) { 
                                 var nextVideoStreamId = StreamIdGenerator.GetVideoInstanceString(nextVideoTimeRange.MediaInfo.StreamInfo.AltetixVideoStreamId);
                                 var nextAudioStreamId = StreamIdGenerator.GetAudioInstanceString(nextVideoTimeRange.MediaInfo.StreamInfo.AltetixAudioStreamId);
                                 var nextResolution = string.Format("{0}x{1}", nextVideoTimeRange.MediaInfo.StreamInfo.VideoHeight, nextVideoTimeRange.MediaInfo.StreamInfo.VideoWidth);
                                 var nextUserId = nextVideoTimeRange.WearerId;
                                 var nextVideoFps = nextVideoTimeRange.MediaInfo.StreamInfo.VideoFramerate;
                                 var nextVideoBitrate = nextVideoTimeRange.MediaInfo.StreamInfo.VideoBitrate;
                                 var currentVideoStreamId = StreamIdGenerator.GetVideoInstanceString(currentVideoTimeRange.MediaInfo.StreamInfo.AltetixVideoStreamId);
                                 var currentAudioStreamId = StreamIdGenerator.GetAudioInstanceString(currentVideoTimeRange.MediaInfo.StreamInfo.AltetixAudioStreamId);
                                 var currentResolution = string.Format("{0}x{1}", currentVideoTimeRange.MediaInfo.StreamInfo.VideoHeight, currentVideoTimeRange.MediaInfo.StreamInfo.VideoWidth);
                                 var currentUserId = currentVideoTimeRange.WearerId;
                                 var currentVideoFps = currentVideoTimeRange.MediaInfo.StreamInfo.VideoFramerate;
                                 var currentVideoBitrate = currentVideoTimeRange.MediaInfo.StreamInfo.VideoBitrate;

                                 // A change in video or audio stream, resolution, wearer, frame
                                 // rate or bitrate ends the range, even when there is no gap.
                                 if ((nextVideoStreamId != currentVideoStreamId) || (nextResolution != currentResolution) || (nextAudioStreamId != currentAudioStreamId) || (nextUserId != currentUserId) || (nextVideoFps != currentVideoFps) || (nextVideoBitrate != currentVideoBitrate)) {
                                     break;
                                 }
                             }

                             // After merging, currentVideoTimeRange is the last segment of the
                             // range, so its End and VideoEnd mark where the range ends.
                             currentVideoTimeRange = nextVideoTimeRange;
                             i++;
                         }

                         // The end is truncated to whole seconds in the same way as the start,
                         // before the overlap test.
                         DateTime currentVideoTimeRangeEnd = new DateTime(currentVideoTimeRange.End.Ticks - (currentVideoTimeRange.End.Ticks % TimeSpan.TicksPerSecond), currentVideoTimeRange.End.Kind);

                         // The end event and DataTo are set only if the merged range overlaps the
                         // window: its end must be at or after startPoint and its start at or
                         // before endPoint.
                         if (currentVideoTimeRange != null && currentVideoTimeRangeEnd >= startPoint && currentVideoTimeRangeStart <= endPoint) {
                             logger.Log(Logging.TraceModule.VideoArchive, Logging.TraceLevel.Debug, string.Format("Find the end of a range for source: {0} end: {1:MM-ddTHH:mm:ss.fff}", source, currentVideoTimeRange.VideoEnd));

                             // The end time is the last segment's VideoEnd, not its End. This same
                             // value is copied into the tracks' DataTo.
                             eventVideoTimeRange.EndEventResult = new VideoClipRangeBuilder.FindEventResult() { RecordingToken = eventVideoTimeRange.RecordingToken, TrackToken = source, StartStateEvent = true, Time = currentVideoTimeRange.VideoEnd };

                             if((eventVideoTimeRange.VideoTrackAttribute != null) && (eventVideoTimeRange.VideoTrackAttribute.TrackInformation != null)) {
                                 eventVideoTimeRange.VideoTrackAttribute.TrackInformation.DataTo = eventVideoTimeRange.EndEventResult.Time;
                             }
                             if((eventVideoTimeRange.AudioTrackAttribute != null) && (eventVideoTimeRange.AudioTrackAttribute.TrackInformation != null)) {
                                 eventVideoTimeRange.AudioTrackAttribute.TrackInformation.DataTo = eventVideoTimeRange.EndEventResult.Time;
                             }
                         }

                         // The segment that stopped the merge becomes the first segment of the
                         // next range. i already points at it, so it is not skipped. If the merge
                         // ran through every segment, i equals the count and the loop ends.
                         currentVideoTimeRange = nextVideoTimeRange;
                        
                         // Every range that reaches this point is added, including one that failed
                         // the overlap test, which keeps its default end event.
                         eventVideoTimeRanges[defaultSource].Add(eventVideoTimeRange);
                     }

                     // Debug trace of every range found for this source, showing its token, times
                     // and track tokens.
                     foreach (var r in eventVideoTimeRanges[defaultSource])
                     {
                         logger.Log(Logging.TraceModule.VideoArchive, Logging.TraceLevel.Debug, "     EventVideoTimeRange - Recording Token: " + r.RecordingToken + " - start: " + r?.StartEventResult.Time.ToString("ddTHH:mm:ss.fff") + " - end: " + r?.EndEventResult.Time.ToString("ddTHH:mm:ss.fff"));
                         logger.Log(Logging.TraceModule.VideoArchive, Logging.TraceLevel.Debug, "                           Video Track: " + r?.VideoTrackAttribute?.TrackInformation?.TrackToken + " - Audio Track: " + r?.AudioTrackAttribute?.TrackInformation?.TrackToken);
                     }

                     logger.Log(Logging.TraceModule.VideoArchive, Logging.TraceLevel.Debug, "...BuildEventVideoTimeRange completed");
                 });
            }
            catch (Exception ex)
            {
                // Only the exception is logged. The dictionary keeps whatever had been filled in
                // before the failure.
                logger.Log(Logging.TraceModule.VideoArchive, ex);
            }
        }
    }
}
