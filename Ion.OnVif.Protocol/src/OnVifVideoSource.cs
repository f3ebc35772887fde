/*
 * Exposes one media profile of an ONVIF device as a video source. A VideoSourceBase holds most
 * property values, the service manager gets the properties registered here, and a P2P active
 * client pulls the device's stream. Initialize must run before streaming: it stores the encoder
 * configuration, asks the network protocol for a streaming URI for the profile token and
 * transport, adds the device credentials, creates the client and then applies the encoder
 * settings. Stream requests change a reference count under a lock, and UpdateStreamState starts or
 * shuts down the client from that count and AlwaysOn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.OnVif.Client;
using Ion.OnVif.Discovery.Protocol;
using Ion.OnVif.Protocol;
using Ion.Services.Core;
using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Services.Media.Video;
using Ion.Services.Core.Common;

namespace Ion.OnVif.Protocol
{
    /// <summary>
    /// Most properties delegate to m_Base. The ones fed from the device's encoder configuration get
    /// a possible-value range with the same minimum and maximum, which pins them to the device's
    /// current value.
    /// </summary>
    public class OnVifVideoSource : DataObject, IVideoSource, IOnVifVideoSource
    {
        /// <summary>
        /// Backing store for nearly every property below; getters and setters read and write it
        /// directly.
        /// </summary>
        private readonly VideoSourceBase m_Base;
        private readonly OnVifNetworkProtocol m_NetworkProtocol;
        /// <summary>
        /// Media profile token on the device, passed to StreamingUri, RequestIFrame and
        /// RequestJpeg.
        /// </summary>
        private readonly string m_ProfileToken; 
        private readonly DeviceTransport m_Transport;              
        /// <summary>
        /// Stays null until Initialize creates it and again after Dispose; several members check
        /// for null before using it.
        /// </summary>
        private IP2PActiveClient m_P2pClient = null;   
        private VideoEncoderConfiguration m_VEC = null;
        /// <summary>
        /// Guards m_StreamRefCount and m_P2pClientRunning, which StreamRequest and
        /// UpdateStreamState read and change together.
        /// </summary>
        private readonly object m_StreamRefCountLock = new object();
        private int m_StreamRefCount = 0;
        /// <summary>
        /// True between an Activate call and the next Shutdown call made by UpdateStreamState.
        /// </summary>
        private bool m_P2pClientRunning = false;
        /// <summary>
        /// Frame rate is kept here rather than in m_Base; KeyFrameInterval and the P2P client read
        /// it.
        /// </summary>
        private double m_FrameRate;
        /// <summary>
        /// -1 means the value has not yet been loaded from SystemService; the MulticastTTL getter
        /// loads it on first read.
        /// </summary>
        private int m_MulticastTTL = -1;
        /// <summary>
        /// URI as returned by the device, without credentials; ClientUri exposes it.
        /// </summary>
        private string m_ClientUri = null;
        /// <summary>
        /// Same URI with the username and password added; this is the one handed to the P2P client
        /// for creation and Activate.
        /// </summary>
        private string m_FullClientUri = null;

        /// <summary>
        /// The object name is built as input string, '.', source type, '_', id, so an h264 source
        /// with id 2 ends in ".h264_2".
        /// </summary>
        public OnVifVideoSource(int id, IVideoInput videoInput, VideoSourceType videoSourceType,  string profileToken, DeviceTransport transport, OnVifNetworkProtocol networkProtocol) :
            base(string.Format("{0}.{1}_{2}", videoInput.ToString(), videoSourceType, id), videoInput.BoardId, new MemoryConfiguration(id), false)
        {
            m_Base = new VideoSourceBase(videoInput, m_Configuration, new VideoSourceBase(-1));
            m_Base.VideoSourceType = videoSourceType;
            // The id becomes the one-based source index; EncoderNo and StreamManagerStreamId
            // subtract 1 from it, so id 1 maps to encoder 0.
            m_Base.VideoSourceIndex = (uint)id;
            // The custom name starts out as the profile token and can be changed later through
            // CustomName.
            m_Base.CustomName = profileToken;

            m_NetworkProtocol = networkProtocol;
            m_ProfileToken = profileToken;
            m_Transport = transport;
            // Each name listed here matches a property on this class; the service manager
            // registration follows them.
            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("VideoSourceType");
            AddPropertyRegInfo("Resolution");
            AddPropertyRegInfo("ResolutionList");
            AddPropertyRegInfo("ResolutionWidth");
            AddPropertyRegInfo("ResolutionHeight");
            AddPropertyRegInfo("SkipRate");
            AddPropertyRegInfo("FrameRate");
            AddPropertyRegInfo("FrameRateList");
            AddPropertyRegInfo("Quality");
            AddPropertyRegInfo("MinQp");
            AddPropertyRegInfo("MaxQp");
            AddPropertyRegInfo("BitRate");
            AddPropertyRegInfo("RateControl");
            AddPropertyRegInfo("MinBitrate");
            AddPropertyRegInfo("MaxBitrate");
            AddPropertyRegInfo("IntraInterval");
            AddPropertyRegInfo("MotionBitMapEnable");
            AddPropertyRegInfo("VbrAggressiveness");
            AddPropertyRegInfo("Profile");
            AddPropertyRegInfo("MulticastIPAddress");
            AddPropertyRegInfo("MulticastIPv6Address");
            AddPropertyRegInfo("AlwaysOn");
            AddPropertyRegInfo("MultipartCompliant");
            AddPropertyRegInfo("MultipartHeaderBoundry");
            AddPropertyRegInfo("MultipartBodyBoundry");                        
            AddPropertyRegInfo("CustomName");
            AddPropertyRegInfo("Uri");
            AddPropertyRegInfo("P2PClientStatus");

            // Runs after all property names are added, so the registration sees the full list.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        public override void Dispose()
        {
            // Releasing and clearing the client means Streaming reports false and StreamRequest
            // logs an error and returns false after disposal.
            if (m_P2pClient != null)
            {
                m_P2pClient.Dispose();
                m_P2pClient = null;
            }
            
            base.Dispose();
        }

        /// <summary>
        /// Order matters: the stream id must be ready for m_Base, the URI must exist before the
        /// client, and the client must exist before UpdateStreamState, which dereferences it.
        /// </summary>
        public void Initialize(Profile profile)
        {
            // Set Configuration settings 
            m_VEC = profile.VideoEncoderConfiguration;

            // StreamManagerStreamId is computed from the referenced input and the source index, so
            // these must be set before this call.
            m_Base.Initialize(StreamManagerStreamId);

            // Create the P2p client
            string clientUri = GetClientUri();
            // With no URI, no client is created and m_P2pClient stays null, so later stream
            // requests fail with a logged error.
            if (string.IsNullOrEmpty(clientUri))
            {
                IonLogger.GetInstance().Log(TraceModule.ONVIF_PROTOCOLWATCHER, TraceLevel.ERROR, string.Format("OnVifVideoSource - Initialize Error for board: {0}, GetClientUri Failed.", this.m_Base.ReferencedVideoInput().BoardId));
                throw new InvalidOperationException();
            }
            m_ClientUri = clientUri;

            List<P2PActiveClientSupportedCodec> supportedCodecs = new List<P2PActiveClientSupportedCodec>();
            // Only h264 and mjpeg add a codec; any other source type passes an empty codec list to
            // the client.
            if (m_Base.VideoSourceType == VideoSourceType.h264)
            {
                supportedCodecs.Add(P2PActiveClientSupportedCodec.H264);
            }
            else if (m_Base.VideoSourceType == VideoSourceType.mjpeg)
            {
                supportedCodecs.Add(P2PActiveClientSupportedCodec.MJPEG);
            }

            IonLogger.GetInstance().Log(TraceModule.ONVIF_PROTOCOLWATCHER, TraceLevel.DEBUG, string.Format("Create P2P active client for: {0}, board id: {1}, stream id: {2}, uri: {3}",
                FullName, m_Base.ReferencedVideoInput().BoardId, StreamManagerStreamId, m_ClientUri));

            // UriBuilder places the device's username and password in the user-info part of the
            // streaming URI.
            UriBuilder uriBld = new UriBuilder(m_ClientUri);
            uriBld.UserName = m_NetworkProtocol.Device.Username.ToUri();
            uriBld.Password = m_NetworkProtocol.Device.Password.ToUri();
            // Stored so UpdateStreamState can reactivate the client with the same credentials
            // after a shutdown.
            m_FullClientUri = uriBld.ToString();

            // Creates the client for this stream id with the codec list chosen above.
            m_P2pClient = P2PActiveClient.CreateP2PActiveClient(m_FullClientUri, StreamManagerStreamId, "toto", supportedCodecs, 4u, true);
            // A source with AlwaysOn set starts streaming here; otherwise the client waits for the
            // first StreamRequest(true).
            UpdateStreamState();

            // Because the client now exists, this also pushes frame rate, bitrate and profile to
            // it.
            UpdateConfigurationFromDestination(m_VEC);
        }

        public VideoEncoderConfiguration EncoderConfiguration
        {
            get { return m_VEC; }
        }

        private string GetClientUri()
        {
             StreamType stream;
             TransportProtocol protocol;

            // Maps the configured transport to an RTP stream type and protocol for the address
            // request. Multicast is the only case that requests multicast. Any other value (Unicast)
            // falls back to unicast over UDP.
            switch (m_Transport)
            {
                case DeviceTransport.Tcp:
                    stream = Client.StreamType.RTPUnicast;
                    protocol = Client.TransportProtocol.TCP;
                    break;
                case DeviceTransport.Http:
                    stream = Client.StreamType.RTPUnicast;
                    protocol = Client.TransportProtocol.HTTP;
                    break;
                case DeviceTransport.Multicast:
                     stream = Client.StreamType.RTPMulticast;
                     protocol = Client.TransportProtocol.UDP;
                     break;
                default:     
                     stream = Client.StreamType.RTPUnicast;
                     protocol = Client.TransportProtocol.UDP;
                     break;
            }

            // The result may be null or empty; Initialize checks for that and throws.
            return m_NetworkProtocol.StreamingUri(m_ProfileToken, stream, protocol);
        }

        /// <summary>
        /// Copies the device's encoder configuration into the local properties. Each range is set
        /// with equal minimum and maximum before the value is assigned, so the value stays fixed at
        /// what the device reports.
        /// </summary>
        public void UpdateConfigurationFromDestination(VideoEncoderConfiguration vec)
        {
            m_VEC = vec;

            // The GOP length, profile, encoding interval and frame rate limit are only read for
            // H264 with H264 settings present; other encodings keep their previous values.
            if (vec.Encoding == VideoEncoding.H264 && vec.H264 != null)
            {
                SetPossibleValues(m_ComponentName + "." + "intrainterval", vec.H264.GovLength, vec.H264.GovLength);
                IntraInterval  = vec.H264.GovLength;
                // The enum name is lowercased to match the Profile possible values; the Profile
                // setter throws InvalidRangeException for any name outside that list.
                Profile = vec.H264.H264Profile.ToString().ToLower();

                SetPossibleValues(m_ComponentName + "." + "skiprate", vec.RateControl.EncodingInterval, vec.RateControl.EncodingInterval);
                // SkipRate and FrameRate setters call AttributeValidation.Validate on the value,
                // and the range is set just before each assignment.
                SkipRate = vec.RateControl.EncodingInterval;

                SetPossibleValues(m_ComponentName + "." + "framerate", vec.RateControl.FrameRateLimit, vec.RateControl.FrameRateLimit);
                FrameRate = vec.RateControl.FrameRateLimit;
            }

            SetPossibleValues(m_ComponentName + "." + "quality", Convert.ToInt32(vec.Quality), Convert.ToInt32(vec.Quality));
            Quality = Convert.ToInt32(vec.Quality);

            // Stored as "WIDTHxHEIGHT", for example "1920x1080"; ResolutionWidth and
            // ResolutionHeight split this string on 'x' to read it back.
            SetPossibleValues(m_ComponentName + "." + "resolution", string.Format("{0}x{1}", vec.Resolution.Width, vec.Resolution.Height));
            Resolution = string.Format("{0}x{1}", vec.Resolution.Width, vec.Resolution.Height);

            if (vec.RateControl.BitrateLimit > 0)
            {
                // The limit is multiplied by 1000 and capped at Int32.MaxValue before the cast, so
                // the cast cannot overflow; a limit of 4096 is stored as 4096000, and MinBitrate
                // and MaxBitrate divide by 1000 again.
                int newValue = (int)Math.Min(vec.RateControl.BitrateLimit*1000, (double)Int32.MaxValue);  // Kbps
                SetPossibleValues(m_ComponentName + "." + "bitrate", newValue, newValue );
                BitRate = newValue;
            }
            else
            {
                // With no positive limit the bitrate attribute is removed and BitRate keeps its
                // previous value, which is still passed to the client below.
                ServiceManager.GetInstance().RemoveAttribute(m_ComponentName + "." + "bitrate");
            }

            // Not supported references
            ServiceManager.GetInstance().RemoveAttribute(m_ComponentName + "." + "multicastipaddress");
            ServiceManager.GetInstance().RemoveAttribute(m_ComponentName + "." + "vbraggressiveness");
            ServiceManager.GetInstance().RemoveAttribute(m_ComponentName + "." + "ratecontrol");
            ServiceManager.GetInstance().RemoveAttribute(m_ComponentName + "." + "minqp");
            ServiceManager.GetInstance().RemoveAttribute(m_ComponentName + "." + "maxqp");

            // Needed by the P2P lib to configure the encoder - configures rate control parameters, not RTSP.
            string profileType = this.ToString().Split('.').Last();
            // The null check covers calls made before Initialize has created the client.
            if(m_P2pClient != null)
                m_P2pClient.SetFramerateBitrateAndProfileId(FrameRate, BitRate, profileType);
        }

        /// <summary>
        /// Nothing in the body writes back to the device, so SetConfigToDestination makes no device
        /// changes.
        /// </summary>
        public void UpdateConfigurationToDestination(PropertyNameList propNameList)
        {
        }               

        public IVideoSourceBase Base
        {
            get { return m_Base; }
        }

        /// <summary>
        /// Zero-based encoder number: index 1 gives 0, and index 0 gives -1.
        /// </summary>
        public int EncoderNo
        {
            get
            {
                int encoderNo = -1;
                if (VideoSourceIndex >= 1)
                {
                    encoderNo = (int)(VideoSourceIndex - 1);
                }
                return encoderNo;
            }
        }

        public override int Id
        {
            get { return m_Base.Id; }
        }

        public int VideoInputUniqueId
        {
            get { return m_Base.VideoInputUniqueId; }
        }

        /// <summary>
        /// Computed on every read from the referenced input's string form and the zero-based source
        /// index, so it follows any later change to VideoSourceIndex.
        /// </summary>
        public uint StreamManagerStreamId
        {
            get
            {
                uint devId = StreamIdGenerator.GetExternalDeviceId(Base.ReferencedVideoInput().ToString());
                if (VideoSourceIndex - 1 >= 0)
                {
                    return StreamIdGenerator.GetExternalVideoInputStreamId(devId, VideoSourceIndex - 1);
                }
                return UInt32.MaxValue;
            }
        }

        public string FullName
        {
            // Lowercased, for example "videoinput_3.h264_1" for input 3, an h264 source and index
            // 1; UpdateComponentName copies this into ComponentName.
            get { return string.Format("videoinput_{0}.{1}", m_Base.ReferencedVideoInput().VideoInputId, this.SubComponentName).ToLower(); }
        }

        public bool FtpJpegMode
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        [Property(ComponentAttributeName = "#.rtspabsolutepath", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsExportable = false, MaxSize = 1024)]
        public string Uri
        {
            get
            {
                // For input 3, an h264 source and index 1 this yields
                // "/videoinput_3/h264_1/media.stm".
                return string.Format("/videoinput_{0}/{1}/{2}", m_Base.ReferencedVideoInput().VideoInputId, this.SubComponentName, "media.stm").ToLower();
            }
        }

        [Property(ComponentAttributeName = "#.p2pclientstatus", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsExportable = false, MaxSize = 1024)]
        public P2PActiveClientStatus P2PClientStatus
        {
            // Reports INACTIVE whenever no client exists, which is the case before Initialize and
            // after Dispose.
            get { return m_P2pClient?.LastKnownStatus ?? P2PActiveClientStatus.INACTIVE; }
        }

        [Property(ComponentAttributeName = "#.customname", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 32)]
        public string CustomName
        {
            get { return m_Base.CustomName; }
            set { m_Base.CustomName = value; }
        }

        public uint VideoSourceIndex
        {
            get { return m_Base.VideoSourceIndex; }
            set { m_Base.VideoSourceIndex = value; }
        }

        [Property(ComponentAttributeName = "#.enabled", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public override bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        public string VideoSourceTypePossibleValues
        {
            // The only possible value offered is the current type.
            get { return this.VideoSourceType.ToString(); }
        }

        [Property(ComponentAttributeName = "#.videosourcetype", ReadAccess = IonRole.User,
                  PossibleValues = "VideoSourceTypePossibleValues", IsPossibleValuesDynamic = true,
                  HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public VideoSourceType VideoSourceType
        {
            get { return m_Base.VideoSourceType; }
            // Assignments are ignored; the type is fixed by the constructor.
            set
            {
            }
        }

        [Property(ComponentAttributeName = "#.resolution", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 32)]
        public string Resolution
        {
            get { return m_Base.Resolution; }            
            set { m_Base.Resolution = value; }
        }

        public string ResolutionPossibleValues
        {
            get
            {
                // Returns what was registered for "resolution", which
                // UpdateConfigurationFromDestination sets to the single current "WxH" string; it
                // returns an empty string if no description exists.
                PropertyDescription prop = ServiceManager.GetInstance().GetPropertyDescription(m_ComponentName + "." + "resolution");
                if (prop != null)
                {
                    return prop.PossibleValues;
                }
                return string.Empty;
            }
        }

        [Property(ComponentAttributeName = "#.resolutionwidth", ReadOnly = true, IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public uint ResolutionWidth
        {
            get
            {
                uint parsedValue = 0;
                // "1920x1080" gives 1920; an empty or non-numeric part gives 0, because TryParse
                // writes 0 to the output on failure.
                UInt32.TryParse(Resolution.Split('x').ElementAtOrDefault(0), out parsedValue);
                return parsedValue;
            }
        }

        [Property(ComponentAttributeName = "#.resolutionheight", ReadOnly = true, IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public uint ResolutionHeight
        {
            get
            {
                uint parsedValue = 0;
                // Reads the part after the 'x'; a string with no 'x' has no second element and
                // gives 0.
                UInt32.TryParse(Resolution.Split('x').ElementAtOrDefault(1), out parsedValue);
                return parsedValue;
            }
        }

        [Property(ComponentAttributeName = "#.resolutionlist", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string ResolutionList
        {
            get { return ResolutionPossibleValues; }
        }

        [Property(ComponentAttributeName = "#.skiprate", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int SkipRate
        {
            get { return m_Base.SkipRate; }
            set
            {
                AttributeValidation.Validate(this, this.ToString() + ".skiprate", value);
                m_Base.SkipRate = value;
            }
        }
        
        [Property(ComponentAttributeName = "#.framerate", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public double FrameRate
        {
            get { return m_FrameRate; }
            set
            {
                // The value is validated before it is stored; KeyFrameInterval and
                // SetFramerateBitrateAndProfileId both read this value.
                AttributeValidation.Validate(this, this.ToString() + ".framerate", value);
                m_FrameRate = value;
            }
        }

        [Property(ComponentAttributeName = "#.frameratelist", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string FrameRateList
        {
            get
            {
                int min, max;
                // The framerate range is normally pinned to the device's frame rate limit by
                // UpdateConfigurationFromDestination.
                GetPossibleValues(m_ComponentName + "." + "framerate", out min, out max);

                // A minimum of Int32.MinValue or a maximum of Int32.MaxValue is treated as no
                // usable range, and the fixed default list below is used instead.
                if (min != Int32.MinValue && max != Int32.MaxValue)
                {
                   StringBuilder sb = new StringBuilder();
                   if (min == max)
                   {
                       // means the framerate is not modifiable, set the minimum value at 1
                       min = 1;
                   }

                   // Lists every whole number in the range; a pinned value of 25 becomes
                   // "1,2,...,25" because the minimum was lowered to 1 above.
                   for (int i = min; i <= max; i++)
                   {
                       sb.AppendFormat("{0},", i);
                   }
                   sb.Remove(sb.Length - 1, 1); // remove the last comma
                   return sb.ToString();
                }
                return "1,2,3,4,5,6,7,10,15,30";
            }
        }

        [Property(ComponentAttributeName = "#.quality", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int Quality
        {
            get { return m_Base.Quality; }
            set
            {
                // Values outside 0–100 are rejected only for mjpeg sources; other source types
                // store any value.
                if (value < 0 || value > 100)
                {
                    
                    if (VideoSourceType == VideoSourceType.mjpeg)
                    {
                        throw new InvalidRangeException();
                    }                    
                }
                m_Base.Quality = value;
            } 
        }

        /// <summary>
        /// A fixed 16–51 range, the same bounds used by the MinQp and MaxQp checks.
        /// </summary>
        public Int32Range QpRange
        {
            get
            {
                Int32Range validRange = new Int32Range();
                validRange.Min = 16;
                validRange.Max = 51;
                return validRange;
            }
        }

        [Property(ComponentAttributeName = "#.minqp", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int MinQp
        {
            get
            {
                // Reading has a side effect: a stored value below 16 is raised to 16 in m_Base.
                if (m_Base.MinQp < 16)
                {
                    m_Base.MinQp = 16;
                }
                return m_Base.MinQp;
            }
            set
            {
                // Reading MaxQp here can itself raise the stored maximum to 16 before the
                // comparison.
                if (value < 16 || value > 51 || value > this.MaxQp)
                {
                    throw new InvalidRangeException();
                }
                m_Base.MinQp = value;
            }
        } 

        [Property(ComponentAttributeName = "#.maxqp", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int MaxQp
        {
            get
            {
                if (m_Base.MaxQp < 16)
                {
                    m_Base.MaxQp = 16;
                }
                return m_Base.MaxQp;
            }
            set
            {
                // Only the lower bound is checked here; nothing limits the maximum to 51.
                if (value < this.MinQp)
                {
                    throw new InvalidRangeException();
                }
                m_Base.MaxQp = value;
            }
        }

        [Property(ComponentAttributeName = "#.bitrate", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int BitRate
        {
            get
            {
                return m_Base.BitRate;
            }
            set
            {
                m_Base.BitRate = value;
            }
        }

        [Property(ComponentAttributeName = "#.ratecontrol", PossibleValues = "variablebitrate",
                  ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string RateControl
        {
            get { return m_Base.RateControl; }
            set { m_Base.RateControl = value; }
        }

        [Property(ComponentAttributeName = "#.minbitrate", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int MinBitrate
        {
            get
            {
                // Return in Kbps
                int min, max;
                // With a bitrate range of 4096000 to 4096000 this returns 4096; a minimum of 0
                // returns 1 instead.
                GetPossibleValues(m_ComponentName + "." + "bitrate", out min, out max);
                if(min == 0)
                {
                    return 1;
                }
                return min / 1000;
                
            }
        }

        [Property(ComponentAttributeName = "#.maxbitrate", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int MaxBitrate
        {
            get
            {
                // Return in Kbps
                int min, max;
                // The out arguments are passed in reverse order, so the local named min receives
                // the range's upper bound, and the result is the maximum in Kbps.
                GetPossibleValues(m_ComponentName + "." + "bitrate", out max, out min);
                return min / 1000;
            }
        }

        public int KeyFrameInterval
        {
            // Milliseconds between key frames, using the frame rate truncated to an integer:
            // IntraInterval 30 at 15 fps gives 2000 ms, and a frame rate below 1 gives 0.
            get { return (int)FrameRate < 1 ? 0 : IntraInterval * 1000 / (int)FrameRate; }
            set
            {
                // Accepts 33 ms to 1,000,000 ms. The converted value must then pass the
                // IntraInterval check: 100,000 ms at 30 fps gives 3000 frames and throws
                // InvalidRangeException.
                if (value < 33 || value > 1000000)
                {
                    throw new InvalidRangeException();
                }
                // The inverse of the getter: 2000 ms at 15 fps sets IntraInterval to 30, and with
                // a frame rate below 1 it sets 0.
                IntraInterval = (value * (int)FrameRate / 1000);
            } //ms
        }

        [Property(ComponentAttributeName = "#.intrainterval", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int IntraInterval { get { return m_Base.IntraInterval; } 
                                   set 
                                   { 
                                       // The GOP length must lie in 0–1000 frames, whether it
                                       // comes from the device, KeyFrameInterval or
                                       // UpdateConfiguration.
                                       if (value < 0 || value > 1000)
                                       {
                                           throw new InvalidRangeException();
                                       }
                                       m_Base.IntraInterval = value; 
                                   }
                                 }

        public string GopStructure
        {
            get { return m_Base.GopStructure; }
            set
            {
                // Only these five structures are accepted; the comparison is case-sensitive.
                if (value != "I" && value != "IP" && value != "IBP" && value != "IBBP" && value != "IBBrBP")
                {
                    throw new InvalidRangeException();
                }
                m_Base.GopStructure = value;
            }
        }

        public string FrameFormat
        {
            get { return m_Base.FrameFormat; }
            set
            {
                // "FRAME" is the only accepted format.
                if (value != "FRAME")
                {
                    throw new InvalidRangeException();
                }
                m_Base.FrameFormat = value;
            }
        }

        [Property(ComponentAttributeName = "#.motionbitmapenable", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool MotionBitMapEnable
        {
            get { return m_Base.MotionBitMapEnable; }
            set { m_Base.MotionBitMapEnable = value; }
        }

        [Property(ComponentAttributeName = "#.vbraggressiveness", PossibleValues = "disabled",
                  ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string VbrAggressiveness
        {
            get { return m_Base.VbrAggressiveness; }
            set { m_Base.VbrAggressiveness = value; }
        }

        [Property(ComponentAttributeName = "#.profile", PossibleValues = "baseline,main,high",
                  ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string Profile
        {
            get 
            {
                return m_Base.Profile;
            }
            set
            {
                // The allowed names come from the registered description, "baseline,main,high" by
                // default. The check lowercases the value but stores it as given, so "Main" is
                // accepted and stored as "Main".
                List<string> posVal = new List<string>(ServiceManager.GetInstance().GetPropertyDescription(m_ComponentName + "." + "profile").PossibleValues.Split(','));
                if(!posVal.Contains(value.ToLower()))
                {
                    throw new InvalidRangeException();
                }
                m_Base.Profile = value;
            }
        }

        [Property(ComponentAttributeName = "#.multicastauto", ReadAccess = IonRole.User, WriteAccess = IonRole.User,
                  IsExportable = true, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public virtual bool MulticastAuto
        {
            get { return m_Base.MulticastAuto; }
            set
            {
                m_Base.MulticastAuto = value;
                // Turning auto on pulls the IPv4 address, port and an IPv6 address tied to this
                // stream id from SystemService; turning it off leaves the current values
                // unchanged.
                if (m_Base.MulticastAuto)
                {
                    SystemService service = ServiceManager.GetInstance().GetService("SystemService") as SystemService;
                    m_Base.MulticastIPAddress = service.GetMulticastIPAddress();
                    m_Base.MulticastIPv6Address = service.GetMulticastIPv6Address(this.StreamManagerStreamId);
                    m_Base.MulticastPort = service.GetMulticastPort();
                }
            }
        }


        [Property(ComponentAttributeName = "#.multicastipaddress", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 15)]
        public string MulticastIPAddress
        {
            get { return m_Base.MulticastIPAddress; }
            set { m_Base.MulticastIPAddress = value; }
        }

        [Property(ComponentAttributeName = "#.multicastipv6address", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 39)]
        public string MulticastIPv6Address
        {
            get { return m_Base.MulticastIPv6Address; }
            set { m_Base.MulticastIPv6Address = value; }
        }

        public int MulticastPort 
        { 
            get { return m_Base.MulticastPort; }
            set { m_Base.MulticastPort = value; }
        }

        public void RefreshMulticastPort()
        {
        }

        public int MulticastTTL
        {
            get
            {
                // The TTL is loaded once and cached. Assigning any value other than -1 skips the
                // load, and assigning -1 forces a reload on the next read.
                if (m_MulticastTTL == -1)
                {
                    SystemService service = ServiceManager.GetInstance().GetService("SystemService") as SystemService;
                    m_MulticastTTL = service.MulticastTTL;
                }
                return m_MulticastTTL;
            }
            set
            {
                m_MulticastTTL = value;
            }
        }

        [Property(ComponentAttributeName = "#.alwayson", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool AlwaysOn
        {
            get { return m_Base.AlwaysOn; }
            set 
            { 
                m_Base.AlwaysOn = value;
                // Starts the client when AlwaysOn is set, and stops it when AlwaysOn is cleared
                // and no stream request is active; this needs the client from Initialize.
                UpdateStreamState();
            }
        }

        [Property(ComponentAttributeName = "#.multipartcompliant", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool MultipartCompliant
        {
            get { return m_Base.MultipartCompliant; }
            set { m_Base.MultipartCompliant = value; }
        }

        [Property(ComponentAttributeName = "#.multipartheaderboundry", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 32)]
        public string MultipartHeaderBoundry
        {
            get { return m_Base.MultipartHeaderBoundry; }
            set { m_Base.MultipartHeaderBoundry = value; }
        }

        [Property(ComponentAttributeName = "#.multipartbodyboundry", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 32)]
        public string MultipartBodyBoundry
        {
            get { return m_Base.MultipartBodyBoundry; }
            set { m_Base.MultipartBodyBoundry = value; }
        }

        public bool SourcePresent
        {
            get { return true; }
            set
            {
                // Do nothing
            }
        }

        public string ClientUri
        {
            get { return m_ClientUri; }
        }

        public bool Streaming
        {
            // False whenever no client exists.
            get { return m_P2pClient?.Streaming ?? false; }
        }

        public void GetConfigFromDestination(PropertyNameList propNameList)
        {
        }

        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            UpdateConfigurationToDestination(propNameList);
        }

        public bool RequestIFrame()
        {
            // The result is true in every path; exceptions from the device are caught and dropped.
            bool ret = true;
            try
            {
                // A key frame is only requested while the client reports it is streaming.
                if (m_P2pClient != null && m_P2pClient.Streaming)
                {
                    m_NetworkProtocol.RequestIFrame(m_ProfileToken);
                }
            }
            catch
            {
            }
            return ret;
        }

        public byte[] RequestJpeg()
        {
            try
            {
                 // Returns what the device sends, or null if the call throws.
                 return m_NetworkProtocol.RequestJpeg(m_ProfileToken);
            }
            catch
            {
            }
            return null;
        }


        public void GetSourceStatistics(ref List<Ion.Framework.Core.StatisticElement> seList, string pathBase)
        {
        }

        public bool IsCurrentResolutionValid()
        {
            return true;
        }

        /// <summary>
        /// Reference-counts consumers. For example, two enables and one disable leave the count at
        /// 1 and the client running; the second disable brings it to 0 and shuts the client down
        /// unless AlwaysOn is set.
        /// </summary>
        public bool StreamRequest(bool enable)
        {
            bool ret = true;
            if (m_P2pClient != null)
            {
                lock (m_StreamRefCountLock)
                {
                    if (enable)
                    {
                        m_StreamRefCount++;
                    }
                    else
                    {
                        m_StreamRefCount--;
                        // More disables than enables would drive the count negative; it is logged
                        // and reset to 0 so a later enable starts the client again.
                        if (m_StreamRefCount < 0)
                        {
                            IonLogger.GetInstance().Log(TraceModule.ONVIF_PROTOCOLWATCHER, TraceLevel.WARNING, 
                                string.Format("StreamRequest RefCount is negative for board id: {0}, stream id: {1}. Resetting to 0",
                                m_Base.ReferencedVideoInput().BoardId, this.StreamManagerStreamId));
                            m_StreamRefCount = 0;
                        }
                    }

                    // Checked before UpdateStreamState runs, so only a consumer joining an already
                    // running stream triggers a key-frame request; the first enable just activates
                    // the client.
                    if (m_P2pClientRunning && enable )
                    {
                        this.RequestIFrame();
                    }
                    // Called while the lock is held; UpdateStreamState takes the same lock again,
                    // which C# allows because Monitor locks are reentrant on one thread.
                    UpdateStreamState();
                }
            }
            else
            {
                IonLogger.GetInstance().Log(TraceModule.ONVIF_PROTOCOLWATCHER, TraceLevel.ERROR, 
                    string.Format("StreamRequest Failed for board id: {0}.", m_Base.ReferencedVideoInput().BoardId));
                // Without a client the count is not changed and false is returned.
                ret = false;
            }

            // Runs on both paths and reads the count outside the lock, so the logged value
            // reflects this call only if no other call runs at the same time.
            IonLogger.GetInstance().Log(TraceModule.ONVIF_PROTOCOLWATCHER, TraceLevel.VERBOSE, 
                string.Format("StreamRequest with enable = {0}, for board id: {1}, stream id: {2}, refcount = {3}, P2pClientRunning = {4}",
                    enable, m_Base.ReferencedVideoInput().BoardId, StreamManagerStreamId, m_StreamRefCount, m_P2pClientRunning));
         
            return ret;
        }

        public string SubComponentName
        {
            get
            {
                // For example "h264_1"; FullName and Uri embed it.
                return m_Base.VideoSourceType.ToString() + "_" + m_Base.VideoSourceIndex.ToString();
            }
        }

        public void UpdateComponentName()
        {
            // Copies the lowercased FullName into ComponentName, which the property keys built
            // from m_ComponentName depend on.
            this.ComponentName = this.FullName;
        }

        /// <summary>
        /// Three outcomes: a running client that is no longer needed is shut down; a stopped client
        /// that is needed by AlwaysOn or a positive count is activated; otherwise nothing changes.
        /// It always returns true and calls the client without a null check, so callers must make
        /// sure it exists.
        /// </summary>
        private bool UpdateStreamState()
        {
            bool ret = true;
            lock (m_StreamRefCountLock)
            {
                if (m_P2pClientRunning && !AlwaysOn && m_StreamRefCount < 1)
                {
                    m_P2pClient.Shutdown();
                    m_P2pClientRunning = false;
                }
                else if (!m_P2pClientRunning)
                {
                    if (AlwaysOn || m_StreamRefCount > 0)
                    {
                        // Reactivates with the credential-bearing URI stored during Initialize.
                        m_P2pClient.Activate(m_FullClientUri);
                        m_P2pClientRunning = true;
                    }
                }
            }
            
            return ret;
        }

        /// <summary>
        /// Applies a list of HTTP properties, matching each one by the end of its name. Each branch
        /// sets the range before the value, so validating setters see the new range.
        /// </summary>
        private void UpdateConfiguration(List<HttpProperty> httpProperties)
        {
            // Starts from the current values, which the getters may raise to 16. QP changes are
            // buffered and applied after the loop, so the two bounds are checked together.
            int minQp = this.MinQp;
            int maxQp = this.MaxQp;
            // The else-if chain stops at the first matching suffix, so each property sets at most
            // one value.
            foreach (HttpProperty httpProp in httpProperties)    
            {
                if (httpProp.Name.EndsWith("enabled"))
                {
                    Enabled = Convert.ToBoolean(httpProp.Value);
                }
                else if (httpProp.Name.EndsWith("resolution"))
                {
                    SetPossibleValues(m_ComponentName + "." + "resolution", httpProp.PossibleValues);
                    Resolution = httpProp.Value; 
                }
                else if (httpProp.Name.EndsWith("skiprate"))
                {
                    SetPossibleValues(m_ComponentName + "." + "skiprate", httpProp.PossibleValues);
                    SkipRate = Convert.ToInt32(httpProp.Value); 
                }
                else if (httpProp.Name.EndsWith("bitrate"))
                {
                    SetPossibleValues(m_ComponentName + "." + "bitrate", httpProp.PossibleValues);
                    BitRate = Convert.ToInt32(httpProp.Value);
                }
                else if (httpProp.Name.EndsWith("ratecontrol"))
                {
                    SetPossibleValues(m_ComponentName + "." + "ratecontrol", httpProp.PossibleValues);
                    RateControl = httpProp.Value; 
                }
                else if (httpProp.Name.EndsWith("alwayson"))
                {
                    // Goes through the AlwaysOn setter, so the stream state is re-evaluated for
                    // every property that matches this branch.
                    AlwaysOn = Convert.ToBoolean(httpProp.Value); 
                }
                else if (httpProp.Name.EndsWith("minqp"))
                {
                    SetPossibleValues(m_ComponentName + "." + "minqp", httpProp.PossibleValues);
                    minQp = Convert.ToInt32(httpProp.Value); 
                }
                else if (httpProp.Name.EndsWith("maxqp"))
                {
                    SetPossibleValues(m_ComponentName + "." + "maxqp", httpProp.PossibleValues);
                    maxQp = Convert.ToInt32(httpProp.Value); 
                }
                else if (httpProp.Name.EndsWith("intrainterval"))
                {
                    SetPossibleValues(m_ComponentName + "." + "intrainterval", httpProp.PossibleValues);
                    IntraInterval = Convert.ToInt32(httpProp.Value); 
                }
                else if (httpProp.Name.EndsWith("vbraggressiveness"))
                {
                    SetPossibleValues(m_ComponentName + "." + "vbraggressiveness", httpProp.PossibleValues);
                    VbrAggressiveness = httpProp.Value; 
                }
                else if (httpProp.Name.EndsWith("profile"))
                {
                    SetPossibleValues(m_ComponentName + "." + "profile", httpProp.PossibleValues);
                    Profile = httpProp.Value; 
                }
                else if (httpProp.Name.EndsWith("motionbitmapenable"))
                {
                    MotionBitMapEnable = Convert.ToBoolean(httpProp.Value); 
                }
            }
            // Attention: making MaxQp less than MinQp will throw an exception.
            // Attention: making MinQp larger than MaxQp will throw an exception.
            MaxQp = maxQp;
            // Setting MaxQp first lets both bounds move upward: moving from 20–30 to 35–45 sets
            // max 45 (not below 20), then min 35 (not above 45). Moving both bounds below the
            // current minimum, such as 30–40 to 20–25, throws on MaxQp.
            MinQp = minQp;
        }
    }
}
