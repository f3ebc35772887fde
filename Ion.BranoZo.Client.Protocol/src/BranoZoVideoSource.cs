/*
 * Publishes one cloud camera encoder profile as a local video source whose settings are attributes
 * on the service manager. The constructor builds a VideoSourceBase that holds most settings, names
 * the properties to publish and registers them. Initialize must then be called with the cloud
 * source, the profile and the device: it sets the stream id, copies the profile into the
 * attributes and creates the live stream manager, which several members need. Most properties
 * forward to m_Base, while the frame rate lives in a local field. StreamRequest counts requesters
 * and starts or stops the stream only when the count crosses zero. Dispose releases the stream
 * manager and unregisters the attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Common.Protocol;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Services.Media.Video;
using Ion.Services.Core.Common;

namespace Ion.BranoZo.Client.Protocol
{
    /// <summary>
    /// Video source backed by a cloud camera profile. Encoder settings are copied from the profile
    /// and published with equal min and max, so clients see them as fixed. Streaming is driven by a
    /// reference count.
    /// </summary>
    public class BranoZoVideoSource : DataObject, IVideoSource, IBranoZoVideoSource
    {
        /// <summary>
        /// Created once in the constructor. The getters and setters of nearly every property read
        /// and write through this object, so it is the shared store for the source's settings.
        /// </summary>
        private readonly VideoSourceBase m_Base;
        /// <summary>
        /// Held here, not in m_Base, so FrameRate, FrameRateList and KeyFrameInterval all read this
        /// field. It stays 0 until UpdateConfigurationFromDestination sets it, so KeyFrameInterval
        /// reads 0 before Initialize.
        /// </summary>
        private double m_FrameRate;

        /// <summary>
        /// Null until Initialize. CloudVideoSourceId, InternalSourceId and
        /// UpdateConfigurationFromDestination dereference it, so they throw if used earlier.
        /// </summary>
        private CloudVideoSource m_CloudVideoSourceConfiguration;
        /// <summary>
        /// Null until Initialize. CloudProfileId and UpdateConfigurationFromDestination dereference
        /// it without a null check.
        /// </summary>
        private CloudVideoProfile m_CloudVideoEncoderConfiguration;
        /// <summary>
        /// Set in Initialize. InternalSourceId adds its BoardId to the cloud source id.
        /// </summary>
        private BranoZoDevice m_Device;
        /// <summary>
        /// Created at the end of Initialize and set to null by Dispose. StreamLimitTimeout,
        /// StartStreaming and StopStreaming use it without a null check.
        /// </summary>
        private CloudStreamManager m_StreamManager;
        /// <summary>
        /// Net count of StreamRequest(true) calls minus StreamRequest(false) calls. It is reset to
        /// 0 when a start fails.
        /// </summary>
        private int m_StreamRefCount;
        /// <summary>
        /// Set to true only after StartStream reports success, and cleared on every stop.
        /// </summary>
        private bool m_IsStreaming;

        /// <summary>
        /// The component name is built from the input text, the type and the id. For type h264 and
        /// id 2 it ends in ".h264_2".
        /// </summary>
        public BranoZoVideoSource(int id, IVideoInput videoInput, VideoSourceType videoSourceType)
            : base(string.Format("{0}.{1}_{2}", videoInput.ToString(), videoSourceType, id), videoInput.BoardId, new MemoryConfiguration(id), false)
        {
            // The base is given this object's configuration and a placeholder base with index -1.
            // Type and index are set right after, so anything derived from them must be read only
            // after these assignments.
            m_Base = new VideoSourceBase(videoInput, m_Configuration, new VideoSourceBase(-1));
            m_Base.VideoSourceType = videoSourceType;
            // The cast is unchecked by default, so a negative id would wrap to a very large index
            // rather than throw.
            m_Base.VideoSourceIndex = (uint)id;

            // The default display name is the upper-cased type and the id, for example "AVC #2".
            m_Base.CustomName = string.Format("{0} #{1}", videoSourceType.ToString().ToUpper(), id);

            // Each listed property is registered before the component's attributes are registered
            // below. A property missing from this list is not published.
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
            // Registration matches these strings against property names exactly, including the
            // Boundry spelling. If a property is renamed and its string here is not, the property
            // stops being published.
            AddPropertyRegInfo("MultipartHeaderBoundry");
            AddPropertyRegInfo("MultipartBodyBoundry");
            AddPropertyRegInfo("CustomName");
            AddPropertyRegInfo("Uri");
            AddPropertyRegInfo("StreamLimitTimeout");

            // Runs after every AddPropertyRegInfo call so that all of them are included. Dispose
            // undoes it with UnregisterComponentAttributes.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        /// <summary>
        /// All three arguments must be non-null, otherwise this throws and nothing is assigned. The
        /// profile's Id and ProfileId must have values, because the stream manager is built from
        /// them here.
        /// </summary>
        public void Initialize(CloudVideoSource videoSourceConfiguration, CloudVideoProfile videoEncoderConfiguration, BranoZoDevice branoZoDevice)
        {
            // The check runs before any field is written, so a failed call leaves the object as
            // the constructor left it.
            if (videoEncoderConfiguration != null && branoZoDevice != null && videoSourceConfiguration != null)
            {
                m_Device = branoZoDevice;
                m_CloudVideoSourceConfiguration = videoSourceConfiguration;
                m_CloudVideoEncoderConfiguration = videoEncoderConfiguration;
                // The stream id depends on VideoSourceIndex, which the constructor has already
                // set.
                m_Base.Initialize(StreamManagerStreamId);

                // Enabled is set before the profile values are copied, and only once the
                // configuration objects are stored.
                Enabled = true;

                // Attributes are filled from the profile before the stream manager exists.
                // StreamLimitTimeout must not be read until after the next line.
                UpdateConfigurationFromDestination();
                // The manager receives the same source id string that CloudVideoSourceId returns
                // and the profile's ProfileId. It also receives the stream id current at this
                // moment, so a later index change does not reach it.
                m_StreamManager = new CloudLiveStreamManager(m_Device, StreamManagerStreamId, BranoZoDeviceClientHelper.GetCloudVideoSourceId(m_CloudVideoSourceConfiguration.Id.Value).ToString(), m_CloudVideoEncoderConfiguration.ProfileId.Value);
            }
            else
            {
                // A plain Exception is thrown, so callers cannot tell this case apart by type.
                throw new Exception("Video Source configuration not complete during the initialization");
            }
        }

        public string CloudVideoSourceId
        {
            // The helper's result is recomputed on every read. Reading this before Initialize
            // throws because the configuration is null.
            get { return BranoZoDeviceClientHelper.GetCloudVideoSourceId(m_CloudVideoSourceConfiguration.Id.Value).ToString(); }
        }

        public string CloudProfileId
        {
            // Reading this before Initialize throws because the profile is null.
            get { return m_CloudVideoEncoderConfiguration.ProfileId.Value; }
        }

        public CloudVideoProfile CloudVideoEncoderConfiguration
        {
            get { return m_CloudVideoEncoderConfiguration; }
        }

        /// <summary>
        /// Adds the board id to the numeric cloud source id. For example, board 1000 and source "3"
        /// give "1003". This throws if the source id is not numeric.
        /// </summary>
        public string InternalSourceId
        {
            get { return (m_Device.BoardId + Convert.ToInt32(CloudVideoSourceId)).ToString(); }
        }

        /// <summary>
        /// Copies the cloud profile into the local attributes and pins each range to the single
        /// current value. Settings that the cloud profile does not carry are removed from the
        /// attribute list.
        /// </summary>
        public void UpdateConfigurationFromDestination()
        {
            // The match on encoder type ignores case. An unknown type string throws
            // ArgumentException. The intra interval is only set for AVC.
            if ((VideoSourceType)Enum.Parse(typeof(VideoSourceType), m_CloudVideoEncoderConfiguration.EncoderType.Value, true) == VideoSourceType.h264)
            {
                // The value goes through the IntraInterval setter. A keyframe interval outside
                // 0..1000 throws InvalidRangeException and stops the update before the remaining
                // settings are copied.
                IntraInterval = Convert.ToInt32(m_CloudVideoEncoderConfiguration.KeyframeInterval.Value);
                // Equal min and max leave one allowed value.
                SetPossibleValues(m_ComponentName + ".intrainterval", IntraInterval, IntraInterval);
            }

            // A null resolution becomes the empty string, so ResolutionWidth and ResolutionHeight
            // can still split it and read 0.
            Resolution = m_CloudVideoEncoderConfiguration.Resolution.Value ?? "";
            // Publishes the profile's resolution as the only possible value, which
            // ResolutionPossibleValues later reads back.
            SetPossibleValues(m_ComponentName + ".resolution", Resolution);

            // This divides the frame rate by itself, so the skip rate is 1 for any nonzero rate. A
            // zero frame rate throws DivideByZeroException.
            var skipRate = Convert.ToInt32(Convert.ToInt32(m_CloudVideoEncoderConfiguration.Framerate.Value) / Convert.ToInt32(m_CloudVideoEncoderConfiguration.Framerate.Value));
            // The range is published before the value is assigned on the next line.
            SetPossibleValues(m_ComponentName + ".skiprate", skipRate, skipRate);
            SkipRate = skipRate;

            // The value goes through Convert.ToInt32, so FrameRate holds a whole number here even
            // though it is typed double.
            FrameRate = Convert.ToInt32(m_CloudVideoEncoderConfiguration.Framerate.Value);
            // The double is converted back to int for the range, giving a single-value range such
            // as 30..30.
            SetPossibleValues(m_ComponentName + ".framerate", Convert.ToInt32(FrameRate), Convert.ToInt32(FrameRate));

            // BitRate also feeds MinBitrate and MaxBitrate, which divide it by 1000.
            BitRate = Convert.ToInt32(m_CloudVideoEncoderConfiguration.Bitrate.Value);
            SetPossibleValues(m_ComponentName + ".bitrate", BitRate, BitRate);

            // The Quality setter rejects values outside 0..100 only for mjpeg. For h264 any
            // profile value is stored.
            Quality = Convert.ToInt32(m_CloudVideoEncoderConfiguration.Quality.Value);
            SetPossibleValues(m_ComponentName + ".quality", Quality, Quality);

            // The profile's encoder profile string is stored without checks and published as the
            // only possible value.
            Profile = m_CloudVideoEncoderConfiguration.EncoderProfile.Value;
            SetPossibleValues(m_ComponentName + ".profile", Profile);

            // These five names match registered properties. Removing them takes them out of the
            // service's attribute list, while the C# properties themselves keep working.
            ServiceManager.GetInstance().RemoveAttribute(m_ComponentName + ".multicastipaddress");
            ServiceManager.GetInstance().RemoveAttribute(m_ComponentName + ".vbraggressiveness");
            ServiceManager.GetInstance().RemoveAttribute(m_ComponentName + ".ratecontrol");
            ServiceManager.GetInstance().RemoveAttribute(m_ComponentName + ".minqp");
            ServiceManager.GetInstance().RemoveAttribute(m_ComponentName + ".maxqp");

        }

        public void UpdateConfigurationToDestination(PropertyNameList propNameList)
        {
        }

        /// <summary>
        /// Exposes the same m_Base object that the properties forward to.
        /// </summary>
        public IVideoSourceBase Base
        {
            get { return m_Base; }
        }

        /// <summary>
        /// Encoder numbers are zero-based while source indexes are one-based. Index 0 gives -1.
        /// </summary>
        public int EncoderNo
        {
            get
            {
                int encoderNumber = -1;
                if (VideoSourceIndex >= 1)
                {
                    encoderNumber = (int)VideoSourceIndex - 1;
                }
                return encoderNumber;
            }
        }

        /// <summary>
        /// The id comes from m_Base instead of DataObject's own value.
        /// </summary>
        public override int Id
        {
            get { return m_Base.Id; }
        }

        public int VideoInputUniqueId
        {
            get { return m_Base.VideoInputUniqueId; }
        }

        /// <summary>
        /// Index 0 has no stream and returns uint.MaxValue as the id.
        /// </summary>
        public uint StreamManagerStreamId
        {
            get
            {
                // Recomputed on every read from the referenced video input's text form.
                uint deviceId = StreamIdGenerator.GetExternalDeviceId(Base.ReferencedVideoInput().ToString());
                if (VideoSourceIndex >= 1)
                {
                    // Source indexes are one-based and stream indexes zero-based, so index 1 maps
                    // to stream 0.
                    return StreamIdGenerator.GetExternalVideoInputStreamId(deviceId, VideoSourceIndex - 1);
                }

                return uint.MaxValue;
            }
        }

        public string FullName
        {
            // The result is lower-cased. For input 2 and SubComponentName "h264_1" it gives
            // "videoinput_2.h264_1".
            get { return string.Format("videoinput_{0}.{1}", m_Base.ReferencedVideoInput().VideoInputId, SubComponentName).ToLower(); }
        }

        public bool FtpJpegMode
        {
            // Always false. The setter discards the value.
            get { return false; }
            set { }
        }

        [PropertyAttribute(ComponentAttributeName = "#.rtspabsolutepath", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsExportable = false, MaxSize = 1024)]
        public string Uri
        {
            // Unlike FullName, this path is not lower-cased, so it keeps the case of
            // SubComponentName.
            get
            {
                // For example, input 2 with AVC_1 gives "/videoinput_2/AVC_1/media.stm".
                return "/videoinput_" + m_Base.ReferencedVideoInput().VideoInputId.ToString() + "/" + SubComponentName + "/media.stm";
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.streamlimittimeout", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsExportable = false)]
        public double StreamLimitTimeout
        {
            get
            {
                // This throws if read before Initialize has created the stream manager, or after
                // Dispose.
                return m_StreamManager.DeviceStreamTimeout.TotalMinutes;
            }
        }

        /// <summary>
        /// Users may both read and write this, with at most 32 characters.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.customname", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 32)]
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
        /// EncoderNo, StreamManagerStreamId, SubComponentName, Uri and FullName all derive from
        /// this index. The stream manager keeps the id it was built with.
        /// </summary>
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

        /// <summary>
        /// Published with read access only. Initialize sets it to true.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enabled", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        /// <summary>
        /// Returns only the current type, so the dynamic possible-value list has one entry.
        /// </summary>
        public string VideoSourceTypePossibleValues
        {
            get
            {
                return VideoSourceType.ToString();
            }
        }

        /// <summary>
        /// PossibleValues names the VideoSourceTypePossibleValues property, which is read each time
        /// because the list is marked dynamic.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.videosourcetype", ReadAccess = IonRole.User, PossibleValues = "VideoSourceTypePossibleValues", IsPossibleValuesDynamic = true, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public VideoSourceType VideoSourceType
        {
            get
            {
                return m_Base.VideoSourceType;
            }
            // The setter is empty. The type is fixed at construction.
            set { }
        }

        /// <summary>
        /// The setter stores any string without checking its format. Width and height are parsed
        /// from it on read.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.resolution", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 32)]
        public string Resolution
        {
            get
            {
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
                // Reads back the description published by SetPossibleValues in
                // UpdateConfigurationFromDestination.
                PropertyDescription desc = ServiceManager.GetInstance().GetPropertyDescription(m_ComponentName + ".resolution");

                if (desc != null)
                {
                    return desc.PossibleValues;
                }

                // With no registered description, for example before registration, the list is
                // empty.
                return string.Empty;
            }
        }

        /// <summary>
        /// The width is the part before 'x'. For example, "1920x1080" gives 1920. A missing or
        /// non-numeric part gives 0.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.resolutionwidth", ReadOnly = true, IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public uint ResolutionWidth
        {
            get
            {
                uint width;
                // Only a lower-case 'x' separates the parts. "1920X1080" does not parse, so the
                // width is 0.
                uint.TryParse(Resolution.Split('x').ElementAtOrDefault(0), out width);

                return width;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.resolutionheight", ReadOnly = true, IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public uint ResolutionHeight
        {
            get
            {
                uint height;
                // "1920x1080" gives 1080. "1920" has no second part, so ElementAtOrDefault returns
                // null, TryParse fails and the height is 0.
                uint.TryParse(Resolution.Split('x').ElementAtOrDefault(1), out height);

                return height;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.resolutionlist", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string ResolutionList
        {
            get
            {
                // Resolution, not frame rate, supplies this list: the published possible values of
                // the resolution attribute.
                return ResolutionPossibleValues;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.skiprate", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int SkipRate
        {
            get
            {
                return m_Base.SkipRate;
            }
            set
            {
                m_Base.SkipRate = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.framerate", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public double FrameRate
        {
            get
            {
                return m_FrameRate;
            }
            set
            {
                // The setter has no range check. A zero or negative value makes KeyFrameInterval
                // read 0.
                m_FrameRate = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.frameratelist", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string FrameRateList
        {
            get
            {
                // One value formatted with the current culture. For example, 30 gives "30".
                return FrameRate.ToString();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.quality", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int Quality
        {
            get
            {
                return m_Base.Quality;
            }
            set
            {
                // Values outside 0..100 are rejected only for JPEG sources. Other types store them
                // unchanged.
                if (value < 0 || value > 100)
                {
                    // Relies on VideoSourceType, which is fixed at construction.
                    if (VideoSourceType == VideoSourceType.mjpeg)
                    {
                        throw new InvalidRangeException();
                    }
                }
                m_Base.Quality = value;
            }
        }

        public Int32Range QpRange
        {
            get
            {
                // A new object is built on each read. Its bounds 16..51 match the checks in the
                // MinQp setter.
                return new Int32Range { Min = 16, Max = 51 };
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.minqp", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int MinQp
        {
            // A stored value below 16 is raised to 16 when read, so an unset (zero) base value
            // reads as 16.
            get
            {
                if (m_Base.MinQp < 16)
                {
                    // The getter writes the raised value back into m_Base, so reading has a side
                    // effect.
                    m_Base.MinQp = 16;
                }
                return m_Base.MinQp;
            }
            set
            {
                // Valid values are 16..51 and must not exceed MaxQp.
                if (value < 16 || value > 51 || value > MaxQp)
                {
                    // The comparison with MaxQp uses its getter, which may itself raise a stored
                    // value below 16 to 16 first.
                    throw new InvalidRangeException();
                }
                m_Base.MinQp = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxqp", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int MaxQp
        {
            get
            {
                // Uses the same floor as MinQp, so an unset maximum also reads as 16.
                if (m_Base.MaxQp < 16)
                {
                    m_Base.MaxQp = 16;
                }
                return m_Base.MaxQp;
            }
            set
            {
                // The only check is against MinQp. There is no upper bound here.
                if (value < MinQp)
                {
                    // With MinQp at 16, any value of 16 or more is accepted.
                    throw new InvalidRangeException();
                }
                m_Base.MaxQp = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.bitrate", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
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

        /// <summary>
        /// The single possible value is fixed in the attribute. UpdateConfigurationFromDestination
        /// later removes this attribute.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.ratecontrol", PossibleValues = "variablebitrate", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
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

        [PropertyAttribute(ComponentAttributeName = "#.minbitrate", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int MinBitrate
        {
            get
            {
                // Min and max are both derived from one bitrate and divided by 1000. For example,
                // 4000000 gives 4000.
                return BitRate / 1000;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxbitrate", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int MaxBitrate
        {
            get
            {
                // Integer division truncates. For example, 4500 gives 4.
                return BitRate / 1000;
            }
        }

        public int KeyFrameInterval
        {
            get
            {
                // Integer math is used, so the multiplication happens before the division. For
                // example, 30 frames at 30 fps gives 1000, and 15 frames at 30 fps gives 500. A
                // frame rate below 1 gives 0.
                return (int)FrameRate < 1 ? 0 : IntraInterval * 1000 / (int)FrameRate;
            }
            set
            {
                // The limits are milliseconds. The IntraInterval setter also applies, so 1000000
                // ms at 30 fps gives 30000 frames and throws. At frame rate 0 any accepted value
                // stores 0.
                if (value < 33 || value > 1000000)
                {
                    throw new InvalidRangeException();
                }
                // The milliseconds are scaled by the frame rate before dividing. For example,
                // 1500 ms at 30 fps gives 45.
                IntraInterval = value * (int)FrameRate / 1000;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.intrainterval", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int IntraInterval
        {
            get
            {
                return m_Base.IntraInterval;
            }
            set
            {
                // Applies both to direct writes and to values coming from the profile or
                // KeyFrameInterval.
                if (value < 0 || value > 1000)
                {
                    throw new InvalidRangeException();
                }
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
                // The match is exact and case-sensitive against five strings. For example, "ip" is
                // rejected.
                if (value != "I" && value != "IP" && value != "IBP" && value != "IBBP" && value != "IBBrBP")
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
                // "FRAME" is the only accepted value, with its case.
                if (value != "FRAME")
                {
                    throw new InvalidRangeException();
                }
                m_Base.FrameFormat = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.motionbitmapenable", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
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

        /// <summary>
        /// Like ratecontrol, this attribute is removed when the profile is copied.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.vbraggressiveness", PossibleValues = "disabled", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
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

        [PropertyAttribute(ComponentAttributeName = "#.profile", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string Profile
        {
            get
            {
                return m_Base.Profile;
            }
            set
            {
                m_Base.Profile = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.multicastauto", ReadAccess = IonRole.User, WriteAccess = IonRole.User, IsExportable = true, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public virtual bool MulticastAuto
        {
            get
            {
                return m_Base.MulticastAuto;
            }
            set
            {
                m_Base.MulticastAuto = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.multicastipaddress", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 15)]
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

        /// <summary>
        /// Thirty-nine characters fits a fully written IPv6 address of eight four-digit groups.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.multicastipv6address", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 39)]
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

        public void RefreshMulticastPort()
        {
        }

        /// <summary>
        /// Always 0. The setter discards the value.
        /// </summary>
        public int MulticastTTL
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.alwayson", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool AlwaysOn
        {
            get
            {
                return m_Base.AlwaysOn;
            }
            set
            {
                m_Base.AlwaysOn = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.multipartcompliant", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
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

        [PropertyAttribute(ComponentAttributeName = "#.multipartheaderboundry", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 32)]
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

        [PropertyAttribute(ComponentAttributeName = "#.multipartbodyboundry", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 32)]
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

        /// <summary>
        /// Always reports the source as present and ignores writes.
        /// </summary>
        public bool SourcePresent
        {
            get
            {
                return true;
            }
            set
            { }
        }

        public string ClientUri
        {
            get
            {
                // No client URI is produced for this source.
                return string.Empty;
            }
        }

        public void GetConfigFromDestination(PropertyNameList propNameList)
        {
        }

        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            UpdateConfigurationToDestination(propNameList);
        }

        /// <summary>
        /// Reports success without contacting the stream manager.
        /// </summary>
        public bool RequestIFrame()
        {
            return true;
        }

        public byte[] RequestJpeg()
        {
            // Always returns null, so callers must handle a missing image.
            return null;
        }


        public void GetSourceStatistics(ref List<StatisticElement> seList, string pathBase)
        {
        }

        public bool IsCurrentResolutionValid()
        {
            // Always true, whatever the current resolution.
            return true;
        }

        /// <summary>
        /// Each call with true must be paired with one call with false. The count is not clamped,
        /// so extra releases can drive it below zero.
        /// </summary>
        public bool StreamRequest(bool enable)
        {
            // The count changes before UpdateStreamState runs. Example: two opens go 0→1, which
            // starts the stream, then 1→2, which changes nothing. Two closes go 2→1, which changes
            // nothing, then 1→0, which stops it.
            if (enable)
            {
                m_StreamRefCount++;
            }
            else
            {

                m_StreamRefCount--;
            }
            // False is returned only when a start attempt fails. Every other path returns true.
            return UpdateStreamState();
        }

        public string SubComponentName
        {
            get
            {
                // Uses the enum name and the raw index. For example, type h264 with index 1 gives
                // "h264_1".
                return m_Base.VideoSourceType + "_" + m_Base.VideoSourceIndex;
            }
        }

        public void UpdateComponentName()
        {
            // ComponentName changes only when this is called. Setting VideoSourceIndex alone does
            // not rename the component.
            ComponentName = FullName;
        }

        /// <summary>
        /// The stream manager is disposed before the attributes are unregistered. The field is
        /// cleared so a repeated Dispose does nothing.
        /// </summary>
        public override void Dispose()
        {
            m_StreamManager?.Dispose();
            m_StreamManager = null;
            ServiceManager.GetInstance().UnregisterComponentAttributes(this);
        }

        /// <summary>
        /// A stream is only started or stopped when the count crosses zero. Otherwise this returns
        /// true and changes nothing.
        /// </summary>
        private bool UpdateStreamState()
        {
            if (m_IsStreaming && m_StreamRefCount < 1)
            {
                // Taken when the count reaches zero or has gone negative while streaming.
                return StopStreaming();
            }
            else if ((m_IsStreaming == false) && (m_StreamRefCount > 0))
            {
                // Taken only on the transition from not streaming to at least one requester.
                return StartStreaming();
            }
            return true;
        }

        private bool StopStreaming()
        {
            // The stream is always marked stopped, whatever StopStream does.
            m_StreamManager.StopStream();
            m_IsStreaming = false;
            return true;
        }

        private bool StartStreaming()
        {
            // The stream is marked started only when StartStream reports success.
            bool startStreamResult = m_StreamManager.StartStream();
            if (startStreamResult == false)
            {
                // Start stream failed, so reset the request count
                m_StreamRefCount = 0;
                // After the count is reset, the next StreamRequest(true) brings it to 1 and tries
                // to start again.
                return false;
            }
            m_IsStreaming = true;
            return true;
        }

    }
}
