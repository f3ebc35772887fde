/*
 * Exposes one encoder profile of a gateway's cloud video source as a configurable IVideoSource
 * component. The constructor registers the component's attributes. Initialize then copies the
 * cloud source and profile settings into the shared VideoSourceBase through
 * UpdateConfigurationFromDestination, pinning several attributes' allowed values to what the cloud
 * reports, and creates a CloudLiveStreamManager. Most properties read or write VideoSourceBase,
 * some with range checks that throw InvalidRangeException. StreamRequest counts consumers, so the
 * live stream starts with the first request and stops when the count drops below one; Dispose
 * releases the stream manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ion.Common.Protocol;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.BranoZo.Client;
using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Services.Media.Video;
using Ion.Services.Core.Common;

namespace Ion.BranoZo.Protocol
{
    /// <summary>
    /// Lets the gateway set up a source from its cloud configuration and move settings between the
    /// source and the cloud.
    /// </summary>
    public interface IGatewayVideoSource
    {
        void Initialize(CloudVideoSource videoSourceConfiguration, CloudVideoProfile videoEncoderConfiguration, GatewayDevice gatewayDevice);

        void UpdateConfigurationFromDestination();
        void UpdateConfigurationToDestination(PropertyNameList propNameList);
    }

    /// <summary>
    /// Represents a Media Protocol device's Media Profile   
    /// </summary>   

    public class GatewayVideoSource : DataObject, IVideoSource, IGatewayVideoSource
    {
        #region Member Variables

        /// <summary>
        /// Holds nearly all settings, and most properties below delegate to it. FrameRate is the
        /// exception and is kept in m_FrameRate.
        /// </summary>
        private VideoSourceBase m_Base;
        private double m_FrameRate;
        /// <summary>
        /// Both configurations are set by Initialize and read by UpdateConfigurationFromDestination
        /// and the two cloud id properties.
        /// </summary>
        private CloudVideoSource m_CloudVideoSourceConfiguration;
        private CloudVideoProfile m_CloudVideoEncoderConfiguration;

        private GatewayDevice m_Device;
        /// <summary>
        /// Counts StreamRequest(true) calls minus StreamRequest(false) calls. It is reset to 0 when
        /// a start fails.
        /// </summary>
        private int m_StreamRefCount;
        /// <summary>
        /// True between a successful StartStream and the next StopStreaming.
        /// </summary>
        private bool m_IsStreaming;
        /// <summary>
        /// Created at the end of a successful Initialize. StreamRequest starts and stops it through
        /// StartStreaming and StopStreaming.
        /// </summary>
        private CloudStreamManager m_StreamManager;
        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor <see cref="GatewayVideoSource"/>.
        /// </summary>        
        public GatewayVideoSource(int id, IVideoInput videoInput, VideoSourceType videoSourceType)
            : base(string.Format("{0}.{1}_{2}", videoInput.ToString(), videoSourceType, id),
            videoInput.BoardId, new MemoryConfiguration(id), false)
        {
            //Needs to be set before the include board id
            m_Base = new VideoSourceBase(videoInput, m_Configuration, new VideoSourceBase(-1));
            // Type and index feed SubComponentName, FullName, Uri and StreamManagerStreamId.
            m_Base.VideoSourceType = videoSourceType;
            // An id of 0 gives index 0, for which StreamManagerStreamId returns uint.MaxValue and
            // EncoderNo returns -1.
            m_Base.VideoSourceIndex = (uint)id;
            // E.g. type h264 with id 2 gives the custom name "H264 #2".
            m_Base.CustomName = string.Format("{0} #{1}", videoSourceType.ToString().ToUpper(), id);
            

            // Setup the ProfileDescription
            
            this.AddPropertyRegInfo("Enabled");
            this.AddPropertyRegInfo("VideoSourceType");

            this.AddPropertyRegInfo("Resolution");
            this.AddPropertyRegInfo("ResolutionList");
            this.AddPropertyRegInfo("ResolutionWidth");
            this.AddPropertyRegInfo("ResolutionHeight");

            this.AddPropertyRegInfo("SkipRate");
            this.AddPropertyRegInfo("FrameRate");
            this.AddPropertyRegInfo("FrameRateList");

            this.AddPropertyRegInfo("Quality");

            this.AddPropertyRegInfo("MinQp");
            this.AddPropertyRegInfo("MaxQp");

            this.AddPropertyRegInfo("BitRate");
            this.AddPropertyRegInfo("RateControl");

            this.AddPropertyRegInfo("MinBitrate");
            this.AddPropertyRegInfo("MaxBitrate");

            this.AddPropertyRegInfo("IntraInterval");
            this.AddPropertyRegInfo("MotionBitMapEnable");
            this.AddPropertyRegInfo("VbrAggressiveness");

            this.AddPropertyRegInfo("Profile");

            this.AddPropertyRegInfo("MulticastIPAddress");
            this.AddPropertyRegInfo("MulticastIPv6Address");

            this.AddPropertyRegInfo("AlwaysOn");

            this.AddPropertyRegInfo("MultipartCompliant");
            this.AddPropertyRegInfo("MultipartHeaderBoundry");
            this.AddPropertyRegInfo("MultipartBodyBoundry");

            this.AddPropertyRegInfo("CustomName");
            this.AddPropertyRegInfo("Uri");

            //ends up registering attributes for derived source by looking up 
            //the class attributes for progression purposes.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
            
        }
        #endregion
         
        /// <summary>
        /// Does nothing when the profile or device is null; any exception is written to the
        /// console and disables the source, so a failed call leaves it without a stream manager.
        /// </summary>
        public void Initialize(CloudVideoSource videoSourceConfiguration, CloudVideoProfile videoEncoderConfiguration, GatewayDevice gatewayDevice)
        {
            try
            {
                // The source configuration is not part of this check.
                // UpdateConfigurationFromDestination reads its frame rate, so a null one ends in
                // the catch with the source disabled.
                if ((videoEncoderConfiguration != null) && (null != gatewayDevice))
                {
                    m_Device = gatewayDevice;
                    m_CloudVideoSourceConfiguration = videoSourceConfiguration;
                    m_CloudVideoEncoderConfiguration = videoEncoderConfiguration;                                                
                    if (m_CloudVideoEncoderConfiguration == null)
                    {
                        throw new Exception();
                    }

                    // Initializes the base with the stream id derived from the input and source
                    // index; an index of 0 gives uint.MaxValue.
                    m_Base.Initialize(StreamManagerStreamId);
                    // Set before the settings are copied; if the copy throws, the catch clears it
                    // again.
                    Enabled = true;

                    UpdateConfigurationFromDestination();

                    // Created last; if the config update above throws, no stream manager exists
                    // and the catch below disables the source.
                    m_StreamManager = new CloudLiveStreamManager(m_Device, StreamManagerStreamId, m_CloudVideoSourceConfiguration.Id.Value, m_CloudVideoEncoderConfiguration.ProfileId.Value);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                Enabled = false;
            }
        }
        
        /// <summary>
        /// Reads the configuration stored by Initialize, so it throws NullReferenceException if
        /// Initialize never stored one.
        /// </summary>
        public string CloudVideoSourceId
        {
            get { return m_CloudVideoSourceConfiguration.Id.Value; }
        }

        public string CloudProfileId
        {
            get { return m_CloudVideoEncoderConfiguration.ProfileId.Value; }
        }

        public void UpdateConfigurationFromDestination()
        {
            // Parses the profile's encoder type without regard to case. An unknown name throws
            // ArgumentException, which Initialize catches.
            var type = (VideoSourceType)Enum.Parse(typeof(VideoSourceType), m_CloudVideoEncoderConfiguration.EncoderType.Value, true);
            // Only h264 profiles take a keyframe interval here. The IntraInterval setter throws
            // for values outside 0 to 1000.
            if (type == VideoSourceType.h264)
            {
                IntraInterval = Convert.ToInt32(m_CloudVideoEncoderConfiguration.KeyframeInterval.Value);
                // Passing the value as both minimum and maximum pins the allowed range to it, e.g.
                // an interval of 30 allows only 30.
                SetPossibleValues(m_ComponentName + ".intrainterval", IntraInterval, IntraInterval);
            }

            // A missing resolution becomes an empty string, so ResolutionWidth and
            // ResolutionHeight can still split it and return 0.
            Resolution = m_CloudVideoEncoderConfiguration.Resolution.Value ?? "";
            SetPossibleValues(m_ComponentName + ".resolution", Resolution);

            // Integer division of source frame rate by profile frame rate, e.g. 30 / 15 gives 2
            // and 10 / 15 gives 0; a profile frame rate of 0 throws.
            var SkipRateInt = Convert.ToInt32(Convert.ToInt32(m_CloudVideoSourceConfiguration.Framerate.Value) / Convert.ToInt32(m_CloudVideoEncoderConfiguration.Framerate.Value));
            // The range is pinned before SkipRate is assigned, and the setter then runs
            // AttributeValidation on the new value.
            SetPossibleValues(m_ComponentName + ".skiprate", SkipRateInt, SkipRateInt);
            SkipRate = SkipRateInt;

            // FrameRate stores the profile's integer rate. FrameRateList later turns the pinned
            // range into a list from 1 up to that rate.
            FrameRate = Convert.ToInt32(m_CloudVideoEncoderConfiguration.Framerate.Value);
            SetPossibleValues(m_ComponentName + ".framerate", Convert.ToInt32(FrameRate), Convert.ToInt32(FrameRate));
            
            BitRate = Convert.ToInt32(m_CloudVideoEncoderConfiguration.Bitrate.Value);
            SetPossibleValues(m_ComponentName + ".bitrate", BitRate, BitRate);
            
            Quality = Convert.ToInt32(m_CloudVideoEncoderConfiguration.Quality.Value);
            SetPossibleValues(m_ComponentName + ".quality", Quality, Quality);

            Profile = m_CloudVideoEncoderConfiguration.EncoderProfile.Value;
            SetPossibleValues(m_ComponentName + ".profile", Profile);

            // Removes the multicast, VBR, rate-control and QP attributes for this component from
            // the service manager, so they are no longer registered under its name.
            ServiceManager.GetInstance().RemoveAttribute(m_ComponentName + ".multicastipaddress");
            ServiceManager.GetInstance().RemoveAttribute(m_ComponentName + ".vbraggressiveness");
            ServiceManager.GetInstance().RemoveAttribute(m_ComponentName + ".ratecontrol");
            ServiceManager.GetInstance().RemoveAttribute(m_ComponentName + ".minqp");
            ServiceManager.GetInstance().RemoveAttribute(m_ComponentName + ".maxqp");
        }

        public void UpdateConfigurationToDestination(PropertyNameList propNameList)
        {
        }

        #region IVideoSource implementation

        public IVideoSourceBase Base
        {
            get { return m_Base; }
        }

        /// <summary>
        /// Converts the one-based source index to a zero-based encoder number, e.g. 3 gives 2; an
        /// index of 0 gives -1.
        /// </summary>
        public int EncoderNo
        {
            get
            {
                int encoderNo = -1;

                // Only use source index where its been initialized
                if (m_Base.VideoSourceIndex >= 1)
                {
                    encoderNo = (int)m_Base.VideoSourceIndex - 1;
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
        /// Property accessor for StreamManagerStreamId.
        /// </summary>
        /// <value>
        /// Stream Manager ID used to uniquely identify each video and audio source in the system. 
        /// </value>
        public uint StreamManagerStreamId
        {
            get
            {
                // The parent id comes from the referenced video input's string form, so sources on
                // the same input share it.
                uint parentId = StreamIdGenerator.GetExternalDeviceId(Base.ReferencedVideoInput().ToString());


                // Index 1 maps to input stream slot 0. An index of 0 gives uint.MaxValue instead
                // of a generated id.
                if (VideoSourceIndex >= 1)
                {

                    return StreamIdGenerator.GetExternalVideoInputStreamId(parentId, VideoSourceIndex - 1);
                }
                else
                {

                    return uint.MaxValue;
                }



            }
        }

        /// <summary>
        /// Full path name of the VideoProfile
        /// </summary>
        /// <value>For example "videosource_1.h264_2"</value>

        public string FullName
        {
            get
            {
                // E.g. input id 3 with an h264 source of index 1 gives "videoinput_3.h264_1".
                return string.Format("videoinput_{0}.{1}", m_Base.ReferencedVideoInput().VideoInputId, this.SubComponentName).ToLower();
            }
        }

        /// <summary>
        /// default false, unless derived has need to support it.
        /// </summary>
        public bool FtpJpegMode
        {
            get { return false; }

            set { }
        }

        /// <summary>
        /// Accessor for source video stream URI.
        /// </summary>
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.rtspabsolutepath",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            IsExportable = false,
            MaxSize = 1024)]
        public string Uri
        {
            // E.g. input id 3 with source h264_1 gives "/videoinput_3/h264_1/media.stm",
            // lowercased.
            get { return string.Format("/videoinput_{0}/{1}/{2}", m_Base.ReferencedVideoInput().VideoInputId, SubComponentName,"media.stm").ToLower(); }
        }
        

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.customname",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            MaxSize = 32)]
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

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.enabled",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public override bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        public string VideoSourceTypePossibleValues
        {
            // Only the current type is offered as a possible value, and the VideoSourceType setter
            // ignores writes, so the type set in the constructor stays fixed.
            get { return VideoSourceType.ToString(); }

        }
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.videosourcetype",
            ReadAccess = IonRole.User,
            PossibleValues = "VideoSourceTypePossibleValues",
            IsPossibleValuesDynamic = true,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public VideoSourceType VideoSourceType
        {
            get { return m_Base.VideoSourceType; }
            set { }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.resolution",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            MaxSize = 32)]
        public string Resolution
        {
            get { return m_Base.Resolution; }
            set { m_Base.Resolution = value; }
        }


        public string ResolutionPossibleValues
        {
            get
            {
                // Reads the allowed resolutions recorded under this component's resolution
                // attribute. Returns an empty string if no description is registered.
                Ion.Framework.Service.PropertyDescription resolutionPropDesc = ServiceManager.GetInstance().GetPropertyDescription(m_ComponentName + ".resolution");

                if (resolutionPropDesc != null)
                {
                    return resolutionPropDesc.PossibleValues;
                }

                return String.Empty;
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.resolutionwidth",
            ReadOnly = true,
            IsPublic = false,
            IsExportable = false,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public uint ResolutionWidth
        {
            get
            {
                uint value;
                // E.g. "1920x1080" gives 1920. An empty or non-numeric part makes TryParse leave
                // 0.
                uint.TryParse(Resolution.Split('x').ElementAtOrDefault(0), out value);

                return value;
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.resolutionheight",
            ReadOnly = true,
            IsPublic = false,
            IsExportable = false,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public uint ResolutionHeight
        {
            get
            {
                uint value;
                // E.g. "1920x1080" gives 1080. With no "x" the second part is null and the result
                // is 0.
                uint.TryParse(Resolution.Split('x').ElementAtOrDefault(1), out value);

                return value;
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.resolutionlist",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public string ResolutionList
        {
            get { return ResolutionPossibleValues; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.skiprate",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public int SkipRate
        {
            get { return m_Base.SkipRate; }

            set
            {
                // If Validate throws, the old skip rate is kept.
                AttributeValidation.Validate(this, ToString() + ".skiprate", value);
                m_Base.SkipRate = value;
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.framerate",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public double FrameRate
        {
            get { return m_FrameRate; }

            set
            {
                // Validated against the framerate attribute, then stored in m_FrameRate rather
                // than in the base.
                AttributeValidation.Validate(this, ToString() + ".framerate", value);
                m_FrameRate = value;
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.frameratelist",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public string FrameRateList
        {
            get
            {
                int minValue = Int32.MinValue;
                int maxValue = Int32.MaxValue;

                // Bounds come from the values pinned by UpdateConfigurationFromDestination. If
                // either comes back as Int32.MinValue or Int32.MaxValue, the fixed default list
                // below is used instead.
                GetPossibleValues(m_ComponentName + ".framerate", out minValue, out maxValue);

                if ((minValue != Int32.MinValue) && (maxValue != Int32.MaxValue))
                {
                    StringBuilder framerateString = new StringBuilder();

                    // A pinned single rate is widened to start at 1, e.g. a pinned 15 gives
                    // "1,2,...,15".
                    if (minValue == maxValue)
                    {
                        minValue = 1;
                    }

                    for (int frameRate = minValue; frameRate <= maxValue; ++frameRate)
                    {
                        framerateString.AppendFormat("{0},", frameRate);
                    }

                    // Drops the comma after the last number.
                    framerateString.Remove(framerateString.Length - 1, 1);                    

                    return framerateString.ToString();
                }

                return "1,2,3,4,5,6,7,10,15,30";
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.quality",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public int Quality
        {
            get { return m_Base.Quality; }

            set
            {
                // Values outside 0 to 100 are rejected only for mjpeg sources; other types store
                // any integer.
                if ((value < 0) || (value > 100))
                {
                    if (this.VideoSourceType == VideoSourceType.mjpeg)
                    {
                        throw new InvalidRangeException();
                    }
                }
                m_Base.Quality = value;
            }
        }
        /// <summary>
        /// The QP bounds of 16 to 51 that MinQp and MaxQp check against, exposed as a range.
        /// </summary>
        public Ion.Framework.Helpers.Int32Range QpRange { get { return new Int32Range { Min = 16, Max = 51 }; } }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.minqp",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public int MinQp
        {
            get
            {
                // A stored value below 16 is raised to 16 and written back, so reading this
                // property can change state.
                if (m_Base.MinQp < 16)
                    m_Base.MinQp = 16;
                return m_Base.MinQp;
            }

            set
            {
                // The value must lie in 16 to 51 and not exceed MaxQp, which itself reads as at
                // least 16. When raising both values, set MaxQp first.
                if (value < 16 || value > 51 || value > MaxQp)
                    throw new InvalidRangeException();

                m_Base.MinQp = value;
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.maxqp",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public int MaxQp
        {
            get
            {
                // Clamps on read the same way MinQp does.
                if (m_Base.MaxQp < 16) m_Base.MaxQp = 16;
                return m_Base.MaxQp;
            }

            set
            {
                // The only check is against the current MinQp, so when lowering both values, set
                // MinQp first.
                if (value < MinQp)
                    throw new InvalidRangeException();
                m_Base.MaxQp = value;
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.bitrate",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public int BitRate
        {
            get { return m_Base.BitRate; }
            set { m_Base.BitRate = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.ratecontrol",
            PossibleValues = "variablebitrate",            
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public string RateControl
        {
            get { return m_Base.RateControl; }
            set { m_Base.RateControl = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.minbitrate",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public int MinBitrate
        {
            get
            {
                int minValue, maxValue;
                // E.g. a pinned bitrate of 512000 gives 512. A minimum of 0 gives 1 rather than 0.
                GetPossibleValues(m_ComponentName + ".bitrate", out minValue, out maxValue);

                if (minValue == 0)
                {
                    return 1;
                }

                return (minValue / 1000);
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.maxbitrate",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public int MaxBitrate
        {
            get
            {
                int minValue, maxValue;
                // The out arguments are in the reverse order of MinBitrate's call, so the local
                // minValue receives the second bound. E.g. a pinned 2000000 gives 2000.
                GetPossibleValues(m_ComponentName + ".bitrate", out maxValue, out minValue);


                return (minValue / 1000);
            }
        }

        public int KeyFrameInterval
        {
            // Converts a frame count to milliseconds, e.g. 30 frames at 15 fps gives 2000 and 15
            // frames at 30 fps gives 500; a frame rate below 1 gives 0.
            get { return (int)FrameRate < 1 ? 0 : IntraInterval * 1000 / (int)FrameRate; }

            // A value that passes this check can still fail in IntraInterval's setter, e.g. 100000
            // ms at 30 fps is 3000 frames, above its limit of 1000.
            set
            {
                if (value < 33 || value > 1000000)//Interval for interval mode (or simple mode), in [msecs]: 33msec (30fps) - 1sec (1fps), other values: 0sec (disables at least if low rate control needs to be used) - 1000sec (approx. 17mins) 
                {
                    throw new InvalidRangeException();
                }

                // The milliseconds are scaled by the frame rate before dividing, so e.g. 1500 ms at
                // 30 fps becomes 45 frames.
                IntraInterval = value * (int)FrameRate / 1000;
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.intrainterval",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public int IntraInterval
        {
            get { return m_Base.IntraInterval; }

            set
            {
                if (value < 0 || value > 1000)//Intra mode interval in [pictures]: 0 (disables at least if low rate control needs to be used) - 1000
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
                // Accepts only these five structure names, compared case-sensitively.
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
                // Only "FRAME" is accepted.
                if (value != "FRAME")
                {
                    throw new InvalidRangeException();
                }
                m_Base.FrameFormat = value;
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.motionbitmapenable",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public bool MotionBitMapEnable
        {
            get { return m_Base.MotionBitMapEnable; }
            set { m_Base.MotionBitMapEnable = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.vbraggressiveness",
            PossibleValues = "disabled",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public string VbrAggressiveness
        {
            get { return m_Base.VbrAggressiveness; }

            set
            {
                m_Base.VbrAggressiveness = value;
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.profile",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public string Profile
        {
            get { return m_Base.Profile; }

            set
            {
                AttributeValidation.Validate(this, ToString() + ".profile", value);
                m_Base.Profile = value;
            }
        }

        /// <summary>
        /// Accessor to indicate whether the source should automatically establish multicast for the stream
        /// </summary>
        /// <value>Multicast setting for the stream</value>
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.multicastauto",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            IsExportable = true,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public virtual bool MulticastAuto
        {
            get { return m_Base.MulticastAuto; }
            set { m_Base.MulticastAuto = value; }
        }

        /// <summary>
        /// Accessor for multicast IPAddress of source RTSP server.
        /// </summary>
        /// <returns> Returns a string indicating the IP Address.</returns>
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.multicastipaddress",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            MaxSize = 15)]
        public string MulticastIPAddress
        {
            get { return m_Base.MulticastIPAddress; }
            set { m_Base.MulticastIPAddress = value; }
        }


        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.multicastipv6address",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            MaxSize = 39)]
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

        #region SamplingInput
        public int MulticastTTL
        {
            get { return 0; }
            set { }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.alwayson",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public bool AlwaysOn
        {
            get { return m_Base.AlwaysOn; }
            set { m_Base.AlwaysOn = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.multipartcompliant",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public bool MultipartCompliant
        {
            get { return m_Base.MultipartCompliant; }
            set { m_Base.MultipartCompliant = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.multipartheaderboundry",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            MaxSize = 32)]
        public string MultipartHeaderBoundry
        {
            get { return m_Base.MultipartHeaderBoundry; }
            set { m_Base.MultipartHeaderBoundry = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.multipartbodyboundry",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            MaxSize = 32)]
        public string MultipartBodyBoundry
        {
            get { return m_Base.MultipartBodyBoundry; }
            set { m_Base.MultipartBodyBoundry = value; }
        }

        public bool SourcePresent
        {
            get { return true; }
            set { }
        }

        public string ClientUri { get { return string.Empty; } }
        #endregion

        public void GetConfigFromDestination(PropertyNameList propNameList)
        {
            //Do nothing
        }

        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            UpdateConfigurationToDestination(propNameList);
        }

        public bool RequestIFrame()
        {
            return true;
        }

        public byte[] RequestJpeg()
        {
            return null;
        }

        public void GetSourceStatistics(ref List<Framework.Core.StatisticElement> seList, string pathBase)
        {
            //Do nothing
        }

        public bool IsCurrentResolutionValid()
        {
            return true;
        }

        /// <summary>
        /// Each true call adds a consumer and each false call removes one. E.g. two requests
        /// followed by one release leave a count of 1 and the stream running.
        /// </summary>
        public bool StreamRequest(bool enable)
        {
            if (enable)
            {
                m_StreamRefCount++;
            }
            else
            {
                m_StreamRefCount--;
            }

            // Returns false only when a start is needed and fails.
            return UpdateStreamState();
        }

        #endregion
        #region Accessors/Mutators ======================================================================================

        /// <summary>
        /// Resolves the full path uri component name
        /// </summary>
        /// <value>For example "H264_1"</value>
        public string SubComponentName
        {
            // E.g. type h264 with index 1 gives "h264_1"; FullName and Uri lowercase it.
            get { return m_Base.VideoSourceType.ToString() + "_" + m_Base.VideoSourceIndex.ToString(); }
        }

        #endregion

        private bool UpdateStreamState()
        {
            // Stops once the count falls below one while streaming.
            if (m_IsStreaming && m_StreamRefCount < 1)
            {
                return StopStreaming(); // Should be 0
            }

            // Starts on the first request when not already streaming. Further requests while
            // streaming only raise the count.
            if (!m_IsStreaming && (m_StreamRefCount > 0))
            {
                return StartStreaming();
            }

            return true;
        }

        private bool StopStreaming()
        {
            // Reports true and clears the flag whatever StopStream does.
            m_StreamManager.StopStream();
            m_IsStreaming = false;

            return true;
        }

        private bool StartStreaming()
        {
            if (!m_StreamManager.StartStream())
            {
                // A failed start clears all pending requests, so the next StreamRequest(true)
                // counts from 1 and tries again.
                m_StreamRefCount = 0;

                return false;

            }
            m_IsStreaming = true;

            return true;
        }
        /// <summary>
        /// Performs any managed object clean up work here.
        /// </summary>
        /// <remarks>
        /// Overridden method from <seealso cref="DataObject.Dispose"/>
        /// </remarks>
        public override void Dispose()
        {
            // The stream manager is released before the base object's cleanup runs.
            if (m_StreamManager != null)
            {
                m_StreamManager.Dispose();
                m_StreamManager = null;
            }
            base.Dispose();

        }

        /// <summary>
        /// Sets ComponentName to FullName, e.g. "videoinput_3.h264_1".
        /// </summary>
        public void UpdateComponentName()
        {
            this.ComponentName = this.FullName;
        }
    }
}
