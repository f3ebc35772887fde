/*
 * Publishes an H.264 video source for an external video input as a registered component, with most
 * settings stored in and read from a VideoSourceBase held in m_Base. Frame rate and bit rate
 * prefer live figures from a point-to-point active client and fall back to the base values when
 * those figures are zero or out of range. The client is created only when the network protocol
 * yields a non-empty streaming URI. StreamRequest counts consumers under a lock, and
 * UpdateStreamState activates or shuts down the client from that count and AlwaysOn. Reading
 * Resolution or Profile first parses the client's sprop-parameter-sets SPS and writes the results
 * back to the base, caching the last string parsed so an unchanged value is skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Common.Protocol;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Services.Media.Video;

namespace Ion.Generic.Protocol
{
    /// <summary>
    /// Every property below either forwards to m_Base, returns a fixed value, or mixes live client
    /// data with the stored base value.
    /// </summary>
    public class GenericVideoSource : DataObject, IVideoSource
    {
        #region Private fields

        /// <summary>
        /// Backing store for almost every property; it is built in the constructor and never
        /// replaced.
        /// </summary>
        private VideoSourceBase m_Base;

        /// <summary>
        /// Supplies the streaming URI that decides whether a client is created and where it
        /// connects on activation.
        /// </summary>
        private readonly GenericNetworkProtocol m_NetworkProtocol;

        /// <summary>
        /// Stays null when ClientUri was empty at construction, so every member that uses it checks
        /// for null first.
        /// </summary>
        private IP2PActiveClient m_P2pClient;

        // Refcount for streaming requests
        private int m_StreamRefCount;

        /// <summary>
        /// Guards both m_StreamRefCount and m_P2pClientRunning, and is shared by StreamRequest and
        /// UpdateStreamState.
        /// </summary>
        private object m_StreamRefCountLock = new object();

        // P2P streaming status
        private bool m_P2pClientRunning;

        /// <summary>
        /// Upper bound on the client's raw frame rate, which is in tenths of a frame per second, so
        /// 1000 raw means 100 fps.
        /// </summary>
        const int IGNORE_FRAMERATE_THRESHOLD = 1000;

        /// <summary>
        /// Scales the client's long-average bit rate by 1000 before it is reported in BitRate.
        /// </summary>
        const int MBPS_TO_KBPS = 1000;

        /// <summary>
        /// Last parsed sprop-parameter-sets value (to avoid re-parsing unchanged values)
        /// </summary>
        private string m_LastParsedSprop;

        #endregion

        #region Constructors

        /// <summary>
        /// The DataObject name joins the input's string with the legacy type name, so it carries
        /// the suffix ".h264_1".
        /// </summary>
        public GenericVideoSource(
            int id,
            IVideoInput videoInput,
            GenericNetworkProtocol networkProtocol)
            : base($"{videoInput.ToString()}.{VideoSourceTypeLegacy.h264_1.ToString()}", videoInput.BoardId, new MemoryConfiguration(videoInput.BoardId), false)
        {
            // The base constructor runs first, so the inherited configuration is available to
            // VideoSourceBase here.
            m_Base = new VideoSourceBase(videoInput, m_Configuration, new VideoSourceBase(-1)) { CustomName = videoInput.ToString() };

            m_NetworkProtocol = networkProtocol;

            m_Base.VideoSourceType = VideoSourceType.h264;

            // StreamManagerStreamId subtracts 1 from this index, so setting 1 here makes the
            // client's stream sub-index 0.
            m_Base.VideoSourceIndex = 1;

            // "n/a" is the only value listed as possible in the RateControl attribute.
            RateControl = "n/a";

            SkipRate = 0;

            // ClientUri reads both m_Base and m_NetworkProtocol, so this check has to come after
            // both are assigned.
            if (!string.IsNullOrEmpty(ClientUri))
            {
                List<P2PActiveClientSupportedCodec> supportedCodec = new List<P2PActiveClientSupportedCodec>();

                // H.264 is the only codec offered to the client.
                supportedCodec.Add(P2PActiveClientSupportedCodec.H264P2pActiveClientSupportedCodec);

                m_P2pClient = P2PActiveClient.CreateP2PActiveClient(ClientUri, StreamManagerStreamId, "toto", supportedCodec, 4u, true);

                // At this point the ref count is 0, so the client starts only when AlwaysOn is
                // already set in the base.
                UpdateStreamState();
            }

            AddPropertyRegInfo(nameof(Enabled));

            AddPropertyRegInfo(nameof(VideoSourceType));

            AddPropertyRegInfo(nameof(Resolution));

            AddPropertyRegInfo(nameof(ResolutionList));

            AddPropertyRegInfo(nameof(ResolutionWidth));

            AddPropertyRegInfo(nameof(ResolutionHeight));

            AddPropertyRegInfo(nameof(SkipRate));

            AddPropertyRegInfo(nameof(FrameRate));

            AddPropertyRegInfo(nameof(Quality));

            AddPropertyRegInfo(nameof(MinQp));

            AddPropertyRegInfo(nameof(MaxQp));

            AddPropertyRegInfo(nameof(BitRate));

            AddPropertyRegInfo(nameof(RateControl));

            AddPropertyRegInfo(nameof(IntraInterval));

            AddPropertyRegInfo(nameof(MotionBitMapEnable));

            AddPropertyRegInfo(nameof(VbrAggressiveness));

            AddPropertyRegInfo(nameof(Profile));

            AddPropertyRegInfo(nameof(MulticastIPAddress));

            AddPropertyRegInfo(nameof(MulticastIPv6Address));

            AddPropertyRegInfo(nameof(AlwaysOn));

            AddPropertyRegInfo(nameof(MultipartCompliant));

            AddPropertyRegInfo(nameof(MultipartHeaderBoundry));

            AddPropertyRegInfo(nameof(MultipartBodyBoundry));

            AddPropertyRegInfo(nameof(CustomName));

            // Registration runs after every AddPropertyRegInfo call, so the service manager sees
            // the full property list.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        #endregion

        #region Override public virtual function

        /// <summary>
        /// Release all resources used by GenericVideoSource
        /// </summary>
        public override void Dispose()
        {
            // The client is released before the base object, and a missing client is skipped.
            m_P2pClient?.Dispose();

            base.Dispose();
        }

        #endregion

        #region IVideoSource

        /// <summary>
        /// The base implemetation for the source.
        /// </summary>
        public IVideoSourceBase Base
        {
            get { return m_Base; }
        }

        /// <summary>
        /// Maps the one-based source index to a zero-based encoder number, so index 1 gives 0 and
        /// index 0 gives -1.
        /// </summary>
        public Int32 EncoderNo
        {
            get
            {
                int encoderNo = -1;

                // Native encoders are indexed from 1
                if (VideoSourceIndex >= 1)
                {
                    encoderNo = (int)VideoSourceIndex - 1;
                }

                return encoderNo;
            }
        }

        /// <summary>
        /// Spoof IApiComponent Id
        /// </summary>
        public override int Id
        {
            // Reports the base object's id in place of the id tracked by DataObject.
            get
            {
                return m_Base.Id;
            }
        }

        public int VideoInputUniqueId
        {
            get
            {
                return m_Base.VideoInputUniqueId;
            }
        }

        /// <summary>
        /// The external device id comes from the referenced input's string, and the constructor's
        /// index of 1 gives sub-index 0.
        /// </summary>
        public uint StreamManagerStreamId => StreamIdGenerator.GetExternalVideoInputStreamId(StreamIdGenerator.GetExternalDeviceId(Base.ReferencedVideoInput().ToString()), VideoSourceIndex - 1);

        public string FullName
        {
            get
            {
                // With VideoInputId 3 and SubComponentName "h264_1", this yields
                // "videoinput_3.h264_1".
                return $"videoinput_{m_Base.ReferencedVideoInput().VideoInputId}.{SubComponentName.ToString()}".ToLower();
            }
        }

        public bool FtpJpegMode
        {
            // JPEG FTP mode is never on; writes are ignored.
            get { return false; }
            set { }
        }

        public string Uri
        {
            get
            {
                // With VideoInputId 3, this yields "/videoinput_3/h264_1/media.stm", lowercased as
                // a whole.
                return $"/videoinput_{m_Base.ReferencedVideoInput().VideoInputId}/{SubComponentName}/media.stm".ToLower();
            }
        }

        /// <summary>
        /// Returns the VideoSourceType as string for use in ECP possible value description
        /// </summary>
        public string VideoSourceTypePossibleValues
        {
            get
            {
                // Only the current type is offered as a possible value, so clients see a single
                // choice.
                return VideoSourceType.ToString();
            }
        }


        [PropertyAttribute(ComponentAttributeName = "#.videosourcetype",
            ReadAccess = 4,
            PossibleValues = "VideoSourceTypePossibleValues",
            IsPossibleValuesDynamic = true,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public VideoSourceType VideoSourceType
        {
            get
            {
                return m_Base.VideoSourceType;
            }
            set
            {
                m_Base.VideoSourceType = value;
            }
        }

        public uint VideoSourceIndex
        {
            get
            {
                return m_Base.VideoSourceIndex;
            }
            set
            {
                m_Base.VideoSourceIndex = value;
            }
        }

        public string SubComponentName
        {
            get
            {
                // Built from the base values on each read, for example "h264_1".
                return m_Base.VideoSourceType + "_" + m_Base.VideoSourceIndex;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.resolution",
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            MaxSize = 32)]
        public string Resolution
        {
            get
            {
                // A new SPS from the client may overwrite the stored resolution before it is
                // returned, so a value written through the setter lasts only until the next change
                // in sprop.
                TryUpdateFromSprop();

                return m_Base.Resolution;
            }
            set
            {
                m_Base.Resolution = value;
            }
        }

        public string ResolutionPossibleValues
        {
            get
            {
                // The lookup key is the current component name plus ".resolution", and an empty
                // string is returned when no description is registered.
                PropertyDescription desc = ServiceManager.GetInstance().GetPropertyDescription(m_ComponentName + ".resolution");

                if (desc != null)
                {
                    return desc.PossibleValues;
                }

                return string.Empty;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.resolutionwidth",
            ReadOnly = true, IsPublic = false, IsExportable = false,
            ReadAccess = 4,
            WriteAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public uint ResolutionWidth
        {
            get
            {
                // Resolution must not be null. For "1920x1080" this gives 1920, and a text that
                // does not parse leaves width at 0.
                uint.TryParse(Resolution.Split('x').ElementAtOrDefault(0), out uint width);

                return width;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.resolutionheight",
            ReadOnly = true, IsPublic = false, IsExportable = false,
            ReadAccess = 4,
            WriteAccess = 4,
            HttpServiceName = "media",
        ServiceName = "VideoInputManagerService")]
        public uint ResolutionHeight
        {
            get
            {
                // When Resolution has no 'x', ElementAtOrDefault returns null, TryParse fails and
                // the height is 0.
                uint.TryParse(Resolution.Split('x').ElementAtOrDefault(1), out uint height);

                return height;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.resolutionlist")]
        public string ResolutionList
        {
            get
            {
                // Gives the same text as ResolutionPossibleValues under a separate attribute name.
                return ResolutionPossibleValues;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.skiprate")]
        public int SkipRate
        {
            // Skipping is not supported, so reads are always 0.
            get { return 0; }
            set
            {
                // Positive values throw. Zero and negative values are accepted but not stored.
                if (value > 0)
                {
                    throw new InvalidRangeException();
                }

            }
        }


        [PropertyAttribute(ComponentAttributeName = "#.framerate",
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public double FrameRate
        {
            get
            {
                // A missing client gives 0, which leads to the fallback below.
                double fps = m_P2pClient?.ShortAverageFrameRate ?? 0;

                // Ignore any error values or values obviously out of range and return value from base
                if (fps > 0 && fps < IGNORE_FRAMERATE_THRESHOLD)
                {
                    // P2PActiveClient framerate is expressed in fps * 10 so we remove the decimal digit
                    return fps / 10;
                }

                // Reached when the raw client rate is 0, negative or at least 1000, for example
                // before the first frames arrive.
                return m_Base.ReferencedVideoInput().SourceFrameRate;
            }
            // Frame rate cannot be set; written values are discarded.
            set
            {
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.quality",
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public Int32 Quality
        {
            get { return m_Base.Quality; }
            set
            {
                // For H.264 any value is stored, and the 0 to 100 range is enforced only for
                // mjpeg.
                if (value < 0 || value > 100)
                {
                    // Quality is in range 0-100 only for JPEG
                    if (VideoSourceType == VideoSourceType.mjpeg)
                    {
                        throw new InvalidRangeException();
                    }
                }
                m_Base.Quality = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.minqp")]
        public Int32 MinQp
        {
            get
            {
                // A stored value under 16 is raised to 16 and written back, so this getter can
                // change the base.
                if (m_Base.MinQp < 16)
                {
                    m_Base.MinQp = 16;
                }

                return m_Base.MinQp;
            }
            set
            {
                // The value must lie between 16 and 51 and must not exceed MaxQp. To raise both
                // limits, set MaxQp first, or this check throws.
                if ((value < 16) || (value > 51) || (value > this.MaxQp))
                {
                    throw new InvalidRangeException();
                }
                m_Base.MinQp = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxqp")]
        public Int32 MaxQp
        {
            get
            {
                // Same write-back clamp as MinQp, so a stored value under 16 becomes 16 when read.
                if (m_Base.MaxQp < 16)
                {
                    m_Base.MaxQp = 16;
                }

                return m_Base.MaxQp;
            }
            set
            {
                // Only the lower bound is checked here, against MinQp. To lower both limits, set
                // MinQp first.
                if (value < this.MinQp)
                {
                    throw new InvalidRangeException();
                }
                m_Base.MaxQp = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.bitrate",
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public Int32 BitRate
        {
            get
            {
                // A client long-average figure of 2.5 becomes 2500, and a missing client gives 0.
                double kbps = (m_P2pClient?.LongAverageBitRate ?? 0) * MBPS_TO_KBPS;

                // Ignore any error values or values obviously out of range and return value from base
                if (kbps > 0 && kbps < Int32.MaxValue)
                {
                    // The cast truncates, so 2500.7 is returned as 2500.
                    return (int)kbps;
                }

                // Used when the live figure is zero, negative or does not fit in an Int32.
                return m_Base.BitRate;
            }
            set
            {
                m_Base.BitRate = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ratecontrol", PossibleValues = "n/a")]
        public string RateControl
        {
            get
            {
                return m_Base.RateControl;
            }
            set
            {
                m_Base.RateControl = value;
            }
        }

        public Int32 KeyFrameInterval
        {
            get
            {
                // The multiplication happens before the division. IntraInterval is always 0, so
                // this returns 0. If FrameRate truncates to 0, for example when fps is below 1, it
                // returns 0 as well.
                return (int)FrameRate < 1 ? 0 : this.IntraInterval * 1000 / (int)FrameRate;
            }
            // FrameRate is read at write time and may be the live client rate, so the stored
            // interval follows whatever rate was measured then.
            set
            {
                // Accepts 33 ms to 1,000,000 ms; anything outside that range throws.
                if (value < 33 || value > 1000000)
                {
                    throw new InvalidRangeException();
                }
                // The milliseconds are scaled by the frame rate before dividing, so 1500 ms at
                // 30 fps gives 45.
                this.IntraInterval = value * (int)FrameRate / 1000;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.intrainterval")]
        public Int32 IntraInterval
        {
            get
            {
                // Unsupported
                return 0;
            }
            set
            {
                // The value reaches the base even though the getter above never returns it.
                m_Base.IntraInterval = value;
            }
        }

        public string GopStructure
        {
            get
            {
                return m_Base.GopStructure;
            }
            set
            {
                // The match is exact and case-sensitive against the five listed GOP patterns, so
                // "ip" is rejected.
                if (value != "I" && value != "IP" && value != "IBP" && value != "IBBP"
                    && value != "IBBrBP")
                {
                    throw new InvalidRangeException();
                }
                m_Base.GopStructure = value;
            }
        }

        public string FrameFormat
        {
            get
            {
                return m_Base.FrameFormat;
            }
            set
            {
                // "FRAME" is the only accepted format, compared case-sensitively.
                if (value != "FRAME")
                {
                    throw new InvalidRangeException();
                }
                m_Base.FrameFormat = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.motionbitmapenable")]
        public bool MotionBitMapEnable
        {
            get
            {
                return m_Base.MotionBitMapEnable;
            }
            set
            {
                m_Base.MotionBitMapEnable = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.vbraggressiveness", MaxSize = 32)]
        public string VbrAggressiveness
        {
            get
            {
                return m_Base.VbrAggressiveness;
            }
            set
            {
                m_Base.VbrAggressiveness = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.profile",
            PossibleValues = "baseline,main,high",
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public string Profile
        {
            get
            {
                TryUpdateFromSprop();
                return m_Base.Profile;
            }
            set
            {
                // Accepted values come from the registered ".profile" description, which the
                // attribute sets to "baseline,main,high".
                List<string> acceptedValues = new List<string>(ServiceManager.GetInstance()
                        .GetPropertyDescription(m_ComponentName + ".profile").PossibleValues.Split(','));

                // The check is done on the lowercased value, but the value is stored as given, so
                // "Main" passes and is stored as "Main". A null value throws
                // NullReferenceException here.
                if (!acceptedValues.Contains(value.ToLower()))
                {
                    throw new InvalidRangeException();
                }
                m_Base.Profile = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.multicastauto")]
        public virtual bool MulticastAuto
        {
            get
            {
                return m_Base.MulticastAuto;
            }
            set
            {
                // The flag is stored first. Only a true value fetches new addresses and a port, so
                // setting false keeps the previous ones.
                m_Base.MulticastAuto = value;

                if (m_Base.MulticastAuto)
                {
                    SystemService systemService = ServiceManager.GetInstance().GetService("SystemService") as SystemService;

                    m_Base.MulticastIPAddress = systemService.GetMulticastIPAddress();

                    // The IPv6 group is derived per stream from StreamManagerStreamId, while the
                    // IPv4 address and the port are not.
                    m_Base.MulticastIPv6Address = systemService.GetMulticastIPv6Address(StreamManagerStreamId);

                    m_Base.MulticastPort = systemService.GetMulticastPort();
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.multicastipaddress", MaxSize = 15)]
        public string MulticastIPAddress
        {
            get
            {
                return m_Base.MulticastIPAddress;
            }
            set
            {
                m_Base.MulticastIPAddress = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.multicastipv6address", MaxSize = 39)]
        public string MulticastIPv6Address
        {
            get
            {
                return m_Base.MulticastIPv6Address;
            }
            set
            {
                m_Base.MulticastIPv6Address = value;
            }
        }

        public int MulticastPort
        {
            get
            {
                return m_Base.MulticastPort;
            }
            set
            {
                m_Base.MulticastPort = value;
            }
        }

        public int MulticastTTL
        {
            get
            {
                return m_Base.MulticastTTL;
            }
            set
            {
                m_Base.MulticastTTL = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.alwayson")]
        public bool AlwaysOn
        {
            get
            {
                return m_Base.AlwaysOn;
            }
            set
            {
                // The flag must be stored before UpdateStreamState runs, because that method reads
                // AlwaysOn to decide whether to start or stop the client.
                m_Base.AlwaysOn = value;
                UpdateStreamState();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.multipartcompliant")]
        public bool MultipartCompliant
        {
            get
            {
                return m_Base.MultipartCompliant;
            }
            set
            {
                m_Base.MultipartCompliant = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.multipartheaderboundry", MaxSize = 32)]
        public string MultipartHeaderBoundry
        {
            get
            {
                return m_Base.MultipartHeaderBoundry;
            }
            set
            {
                m_Base.MultipartHeaderBoundry = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.multipartbodyboundry", MaxSize = 32)]
        public string MultipartBodyBoundry
        {
            get
            {
                return m_Base.MultipartBodyBoundry;
            }
            set
            {
                m_Base.MultipartBodyBoundry = value;
            }
        }

        public bool SourcePresent
        {
            // Always reports the source as present; writes are ignored.
            get { return true; }
            set { }
        }

        public string ClientUri
        {
            // Recomputed on every read from the protocol and the input id; UpdateStreamState
            // passes the current value to Activate.
            get { return m_NetworkProtocol.StreamingUri($"videoinput_{m_Base.ReferencedVideoInput().VideoInputId}"); }
        }

        public bool Streaming
        {
            // False whenever no client exists.
            get { return m_P2pClient?.Streaming ?? false; }
        }

        public Int32Range QpRange
        {
            get
            {
                // No QP range is exposed; callers must use MinQp and MaxQp.
                throw new NotSupportedException();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.customname",
            ReadAccess = 4,
            WriteAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            MaxSize = 32)]
        public string CustomName
        {
            get
            {
                return m_Base.CustomName;
            }
            set
            {
                m_Base.CustomName = value;
            }
        }


        /// <summary>
        /// Nothing is read from the destination; the base holds the only configuration.
        /// </summary>
        public void GetConfigFromDestination(PropertyNameList propNameList)
        {
            //no implementation 
        }

        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            //no implementation
        }

        /// <summary>
        /// Returns true in every case, including when no client exists or when the client call
        /// throws and the exception is swallowed.
        /// </summary>
        public bool RequestIFrame()
        {
            bool isIFrameRequestSent = true;

            try
            {
                if (m_P2pClient != null)
                {
                    m_P2pClient.RequestIFrame();
                }
            }
            catch
            {
            }

            return isIFrameRequestSent;
        }

        public byte[] RequestJpeg()
        {
            // No JPEG snapshot is produced; callers get null.
            return null;
        }

        /// <summary>
        /// Adds no entries, so the list passed in comes back unchanged.
        /// </summary>
        public void GetSourceStatistics(ref List<StatisticElement> seList, string pathBase)
        {
        }

        public void GetSourceAdvanceStatistics(ref List<StatisticElement> seList, string pathBase)
        {
        }

        public bool IsCurrentResolutionValid()
        {
            // Resolution is always valid since we dont support dynamic resolution chages in ptp
            return true;
        }

        /// <summary>
        /// Returns false only when no client exists; otherwise the count is adjusted and true is
        /// returned.
        /// </summary>
        public bool StreamRequest(bool enable)
        {
            bool isRequestOk = true;

            if (m_P2pClient != null)
            {
                lock (m_StreamRefCountLock)
                {
                    if (enable)
                    {
                        // Two enables bring the count to 2. One disable leaves 1 and the client
                        // keeps running; a second disable brings it to 0 and stops the client
                        // unless AlwaysOn is set.
                        ++m_StreamRefCount;
                    }
                    else
                    {
                        --m_StreamRefCount;
                        // More disables than enables would drive the count negative, so it is
                        // logged and clamped to 0.
                        if (m_StreamRefCount < 0)
                        {
                            IonLogger.GetInstance().Log(
                                TraceModule.TRACE_MODULE_MEDIA,
                                TraceLevel.TRACE_LEVEL_WARNING,
                                $"StreamRequest RefCount is negative for board id: {Base.ReferencedVideoInput().BoardId}, stream id: {StreamManagerStreamId}. Resetting to 0");

                            // Reset refcount
                            m_StreamRefCount = 0;
                        }
                    }

                    // Request iframe if stream is already running and requested for another stream
                    if (m_P2pClientRunning && enable)
                    {
                        // The running flag is checked before UpdateStreamState, so the first
                        // enable, which starts the client, sends no I-frame request.
                        RequestIFrame();
                    }

                    // UpdateStreamState takes the same lock again; C# Monitor locks are reentrant
                    // on the same thread, so this nested lock does not block.
                    UpdateStreamState();
                }
            }
            else
            {
                isRequestOk = false;
            }

            return isRequestOk;
        }

        public void UpdateComponentName()
        {
            // Gives the component the lowercase FullName, for example "videoinput_3.h264_1".
            base.ComponentName = FullName;
        }

        public void UpdateThreatLevel(HealthCondition newHealthCondition)
        {
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Parses resolution from m_P2pClient's sprop-parameter-sets and updates internal member variable
        /// </summary>
        private void TryUpdateFromSprop()
        {
            // Without a client there is no SPS, so the stored resolution and profile are left
            // unchanged.
            if (m_P2pClient == null)
            {
                return;
            }
            string currentSprop = m_P2pClient.Sprop;
            // The cache is compared by string equality, so an identical sprop is never parsed
            // twice after a successful parse.
            if (string.IsNullOrEmpty(currentSprop) || currentSprop == m_LastParsedSprop)
            {
                return; // no value/no change since last parse
            }

            try
            {
                // sprop-parameter-sets is a comma-separated list of base64 parameter sets. Only
                // the first entry is decoded here as the SPS.
                string[] spropParams = currentSprop.Split(',');
                if (spropParams.Length >= 1 && !string.IsNullOrEmpty(spropParams[0]))
                {
                    byte[] spsBytes = Convert.FromBase64String(spropParams[0]);
                    SpsH264 h264Sps = SpsParserH264.Parse(spsBytes);

                    // A zero width or height from the parser leaves the stored resolution
                    // unchanged, but the profile step still runs.
                    if (h264Sps.Width > 0 && h264Sps.Height > 0)
                    {
                        // This writes through the setter, which does not call back into this
                        // method, so there is no recursion.
                        this.Resolution = $"{h264Sps.Width}x{h264Sps.Height}";

                        IonLogger.GetInstance().Log(
                            TraceModule.TRACE_MODULE_VIDEOINPUTMANAGER,
                            TraceLevel.TRACE_LEVEL_INFORMATION,
                            "GenericVideoSource: Resolved resolution {0}x{1} from RTSP SPS",
                            h264Sps.Width,
                            h264Sps.Height);
                    }

                    // Parse profile from SPS profile_idc
                    string parsedProfile = GetH264ProfileFromSps(h264Sps);
                    // Profiles the mapping does not know give an empty string and leave the stored
                    // profile unchanged.
                    if (!string.IsNullOrEmpty(parsedProfile))
                    {
                        // The profile setter validates against the registered list and can throw;
                        // that exception is caught below and the cache is not updated.
                        this.Profile = parsedProfile;
                    }

                    // The cache is updated only after both updates succeed, so a failing or empty
                    // sprop is retried, and warned about again, on every Resolution or Profile
                    // read.
                    m_LastParsedSprop = currentSprop;
                }
            }
            catch (Exception e)
            {
                // Errors from base64 decoding, SPS parsing or profile validation all end here; the
                // values already stored are kept.
                IonLogger.GetInstance().Log(
                    TraceModule.TRACE_MODULE_VIDEOINPUTMANAGER,
                    TraceLevel.TRACE_LEVEL_WARNING,
                    "GenericVideoSource: Failed to parse resolution from sprop-parameter-sets: {0}",
                    e.Message);
            }
        }

        private static string GetH264ProfileFromSps(SpsH264 h264Sps)
        {
            // These are profile_idc codes from the H.264 standard. 66 is Baseline and 77 is Main.
            // 100, 110, 122 and 244 are High and its 10-bit, 4:2:2 and 4:4:4 variants, all
            // reported as "high".
            switch (h264Sps.ProfileIdc)
            {
                case 66: return "baseline";
                case 77: return "main";
                case 100:
                case 110:
                case 122:
                case 244: return "high";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Always returns true. Without a client there is no state to manage.
        /// </summary>
        private bool UpdateStreamState()
        {
            bool isRequestOk = true;
            if (m_P2pClient == null)
            {
                return isRequestOk;
            }
            lock (m_StreamRefCountLock)
            {
                // Shutdown happens only when the client is running, AlwaysOn is off and no
                // consumer holds a reference.
                if (m_P2pClientRunning && !AlwaysOn && m_StreamRefCount < 1)
                {
                    m_P2pClient.Shutdown();
                    m_P2pClientRunning = false;
                }
                else if (!m_P2pClientRunning)
                {
                    // Activation happens only when the client is stopped and either AlwaysOn is
                    // set or at least one consumer is counted. A running client that is still
                    // needed is left alone.
                    if (AlwaysOn || m_StreamRefCount > 0)
                    {
                        // Activation uses the current ClientUri, which may differ from the URI the
                        // client was created with.
                        m_P2pClient.Activate(ClientUri);
                        m_P2pClientRunning = true;
                    }
                }
            }

            return isRequestOk;
        }
        #endregion

        public void RefreshMulticastPort()
        {
            // Multicast ports are not refreshed for this source; calling this always throws.
            throw new NotSupportedException();
        }
    }
}
