/*
 * Exposes one video source of a cloud-connected gateway device through the framework's video input
 * interfaces. The constructor builds a VideoInputBase over an in-memory configuration and
 * registers the property attributes with the ServiceManager. Initialize then binds the cloud
 * source and its first profile, derives the tokens, copies the frame rate into the base's data
 * configuration and enables the input. Most members forward to m_Base, return fixed values, or
 * throw when written. DigitalInputFormat, GetDeviceSerial and UpdateConfigurationFromDestination
 * read fields that only Initialize assigns, so they need a successful Initialize first.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Media;
using Ion.Services.Media.Video;
using System.Linq;
using Ion.Framework.Core;
using System.Text;
using Ion.Framework.Helpers;
using Ion.BranoZo.Client;
using Ion.Services.Core.Common;

namespace Ion.BranoZo.Protocol
{
    /// <summary>
    /// Several interface members are constant answers, empty no-ops or throwing setters. Only frame
    /// rate, codec lists, motion encoder and lock state carry real data.
    /// </summary>
    public class GatewayVideoInput : DataObject, IVideoInput, IGatewayVideoInput
    {
        /// <summary>
        /// Holds the data configuration, the video source list and most forwarded state. It is
        /// created in the constructor, so it is never null after construction.
        /// </summary>
        private VideoInputBase m_Base;

        /// <summary>
        /// Cloud source Id, assigned in Initialize. It stays null until Initialize gets past the
        /// profile check.
        /// </summary>
        private string m_Token;
        /// <summary>
        /// Built from the token, the lowercased encoder type and "_1". For example, Id "cam7" with
        /// EncoderType "H264" gives "cam7.h264_1". In this class it is only assigned and logged.
        /// </summary>
        private string m_EncoderToken;

        /// <summary>
        /// Assigned only by Initialize. UpdateConfigurationFromDestination reads its Framerate.
        /// </summary>
        private CloudVideoSource m_CloudVideoSourceConfiguration;
        /// <summary>
        /// First entry of the source's VideoProfiles, assigned in Initialize. DigitalInputFormat
        /// reads its Resolution.
        /// </summary>
        private CloudVideoProfile m_CloudVideoEncoderConfiguration;

        /// <summary>
        /// Assigned in Initialize only when both arguments are non-null. GetDeviceSerial reads it.
        /// </summary>
        private GatewayDevice m_Device;

        /// <summary>
        /// The component name uses internalId + 1, so internalId 0 on boardId 3 yields
        /// "videoinput_1:3". The MemoryConfiguration is keyed by id.
        /// </summary>
        public GatewayVideoInput(int id, int internalId, int boardId)
            : base(string.Format("videoinput_{0}:{1}", internalId + 1, boardId), boardId, new MemoryConfiguration(id), false)
        {
            // m_Configuration is inherited from DataObject and is set once the base constructor
            // has run. Passing it here makes the base store data in this object's configuration.
            m_Base = new VideoInputBase(internalId, boardId, m_Configuration, new VideoInputBase(-1));

            // Each registered name matches a property in this class. InputSelect,
            // DigitalInputFormat, HdSensor and SecondEncoderSelect also pass IsAttributeActive as
            // a predicate.
            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("Name");
            AddPropertyRegInfo("SourceFrameRate");
            AddPropertyRegInfo("MediaAssociation");
            AddPropertyRegInfo("InputSelect", new Func<bool>(IsAttributeActive));
            AddPropertyRegInfo("DigitalInputFormat", new Func<bool>(IsAttributeActive));
            AddPropertyRegInfo("HdSensor", new Func<bool>(IsAttributeActive));
            AddPropertyRegInfo("SecondEncoderSelect", new Func<bool>(IsAttributeActive));
            AddPropertyRegInfo("MotionEncoder");
            AddPropertyRegInfo("InputLockState");
            AddPropertyRegInfo("Standard");
            AddPropertyRegInfo("Codecs");
            AddPropertyRegInfo("MjpegCount");
            AddPropertyRegInfo("H264Count");
            AddPropertyRegInfo("H265Count");
            AddPropertyRegInfo("Mpeg4Count");
            AddPropertyRegInfo("MjpegConnectionType");
            AddPropertyRegInfo("H264ConnectionType");
            AddPropertyRegInfo("ChangeAnalogFormatSupported");

            // Called last, once every name above has been added.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        public string Token
        {
            get
            {
                return m_Token;
            }
        }

        /// <summary>
        /// Stores the cloud frame rate as an int under "SourceFrameRate", which SourceFrameRate
        /// reads back. Convert.ToInt32 on a double rounds to nearest with ties to even, so 29.97
        /// becomes 30 and 12.5 becomes 12. Calling this before the source configuration is set
        /// throws NullReferenceException.
        /// </summary>
        public void UpdateConfigurationFromDestination()
        {
            m_Base.DataConfiguration["SourceFrameRate"] = Convert.ToInt32(m_CloudVideoSourceConfiguration.Framerate.Value);
        }

        /// <summary>
        /// Empty, so SetConfigToDestination sends nothing to the device.
        /// </summary>
        public void UpdateConfigurationToDestination(PropertyNameList propNameList)
        {
        }

        /// <summary>
        /// Empty handler; a configuration reset changes nothing here.
        /// </summary>
        public void OnResetConfiguration(object sender, string topicName, EventArgs e)
        {
        }

        public IVideoInputBase Base
        {
            get
            {
                return m_Base;
            }
        }

        public int BoardInput
        {
            get
            {
                return m_Base.BoardInput;
            }
        }

        /// <summary>
        /// Forwards to DataObject's Enabled. Initialize sets it to true after a successful bind.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enabled", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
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
        /// Same text as ToString, that is "videoinput_" followed by VideoInputId.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.name", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string Name
        {
            get
            {
                return ToString();
            }
        }
        /// <summary>
        /// Taken from the base rather than from DataObject's own Id.
        /// </summary>
        public override int Id
        {
            get
            {
                return m_Base.Id;
            }
        }
        public override bool IsInternal
        {
            get
            {
                return m_Base.IsInternal;
            }
            set
            {
                m_Base.IsInternal = value;
            }
        }

        /// <summary>
        /// Reads back the int that UpdateConfigurationFromDestination stored, so a stored 25 reads
        /// as 25.0. With no entry, as before Initialize, it falls back to 30.0.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.sourceframerate", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public double SourceFrameRate
        {
            get
            {
                if (m_Base.DataConfiguration["SourceFrameRate"] != null)
                {
                    return Convert.ToDouble(m_Base.DataConfiguration["SourceFrameRate"]);
                }
                else
                {
                    return 30.0;
                }
            }
        }

        /// <summary>
        /// The loop does not break, so with several mjpeg sources the last one's
        /// StreamManagerStreamId wins. With no mjpeg source it returns 0.
        /// </summary>
        public uint JpegStreamId
        {
            get
            {
                uint StreamManagerStreamId = 0;
                foreach (IVideoSource videoSource in m_Base.VideoSourceList)
                {
                    if (videoSource.VideoSourceType == Ion.Services.Media.Common.VideoSourceType.mjpeg)
                    {
                        StreamManagerStreamId = videoSource.StreamManagerStreamId;
                    }
                }
                return StreamManagerStreamId;
            }
        }

        /// <summary>
        /// Only the first mjpeg source is examined, because of the break. A Resolution containing
        /// 'x', such as "1920x1080", gives 665600. Any other Resolution, or no mjpeg source at all,
        /// keeps 256000.
        /// </summary>
        public uint GetJpegMaxFrameSize
        {
            get
            {
                uint maxJpegFrame = 256000;

                foreach (IVideoSource videoSource in m_Base.VideoSourceList)
                {
                    if (videoSource.VideoSourceType == Ion.Services.Media.Common.VideoSourceType.mjpeg)
                    {
                        if (-1 != videoSource.Resolution.IndexOf('x'))
                        {
                            maxJpegFrame = 665600;
                        }
                        break;
                    }
                }
                return maxJpegFrame;
            }
        }

        /// <summary>
        /// Plain pass-through to the base in both directions.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.mediaassociation", PossibleValues = "none", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string MediaAssociation
        {
            get
            {
                return m_Base.MediaAssociation;
            }
            set
            {
                m_Base.MediaAssociation = value;
            }
        }

        /// <summary>
        /// Reads always return null and writes always throw NotSupportedException.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.inputselect", IsAttributeActiveProperty = "IsAttributeActive", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsRebootRequired = true)]
        public string InputSelect
        {
            get
            {
                return null;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Returns the first profile's Resolution, or "" when that value is null. Before Initialize
        /// has set the profile, reading it throws NullReferenceException.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.digitalinputformat", IsAttributeActiveProperty = "IsAttributeActive", HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string DigitalInputFormat
        {
            get
            {
                return m_CloudVideoEncoderConfiguration.Resolution.Value ?? "";
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string DigitalInputFormatValues
        {
            get { return string.Empty; }
        }

        public string DigitalInputAspectRatio
        {
            get { return "na"; }
        }

        /// <summary>
        /// Same pattern as InputSelect: null on read, NotSupportedException on write.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.hdsensor", IsAttributeActiveProperty = "IsAttributeActive", HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsRebootRequired = true)]
        public string HdSensor
        {
            get
            {
                return null;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string HdSensorValues
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Same pattern: null on read, NotSupportedException on write.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.secondencoderselect", IsAttributeActiveProperty = "IsAttributeActive", HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string SecondEncoderSelect
        {
            get
            {
                return null;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.motionencoder", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string MotionEncoder
        {
            get
            {
                return m_Base.MotionEncoder;
            }
            set
            {
                // The setter looks up the registered description under the component name plus
                // ".motionencoder". A value not in its PossibleValues throws
                // InvalidRangeException, and the base is left unchanged.
                PropertyAttribute propertyAttribute = ServiceManager.GetInstance().GetPropertyDescription(m_ComponentName + ".motionencoder").PropertyAttribute;
                if (!AttributeValidation.CheckStringPossibleValue(value, propertyAttribute.PossibleValues))
                {
                    throw new InvalidRangeException();
                }

                m_Base.MotionEncoder = value;
            }
        }

        /// <summary>
        /// With no "InputLockState" entry in the data configuration, the input reports "locked".
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.inputlockstate", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string InputLockState
        {
            get
            {
                if (m_Base.DataConfiguration["InputLockState"] != null)
                {
                    return Convert.ToString(m_Base.DataConfiguration["InputLockState"]);
                }
                else
                {
                    return "locked";
                }
            }
        }

        public BoardInfoBoardCpuInfo RemoteCpu
        {
            get
            {
                return m_Base.RemoteCpu;
            }
        }

        /// <summary>
        /// The setter discards the value, so writes succeed but the base's Standard never changes.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.standard", PossibleValues = "NTSC", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string Standard
        {
            get
            {
                return m_Base.Standard;
            }
            set
            {
            }
        }

        /// <summary>
        /// Always starts with "h264", even when no h264 source exists. Each enabled mjpeg or h265
        /// source then appends its name in list order, so two enabled mjpeg sources give
        /// "h264,mjpeg,mjpeg". h264 sources add nothing.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.codecs", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string Codecs
        {
            get
            {
                StringBuilder sb = new StringBuilder("h264");

                foreach (IVideoSource videoSource in VideoSourceList)
                {
                    if (videoSource.VideoSourceType == Ion.Services.Media.Common.VideoSourceType.mjpeg)
                    {
                        if (videoSource.Enabled)
                        {
                            sb.Append(",mjpeg");
                        }
                    }
                    else if (videoSource.VideoSourceType == Ion.Services.Media.Common.VideoSourceType.h265)
                    {
                        if (videoSource.Enabled)
                        {
                            sb.Append(",h265");
                        }
                    }
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns 1 as soon as one enabled mjpeg source is found, so the result is 0 or 1, never
        /// more.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.mjpegcount", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int MjpegCount
        {
            get
            {
                foreach (IVideoSource videoSource in VideoSourceList)
                {
                    if (videoSource.VideoSourceType == Ion.Services.Media.Common.VideoSourceType.mjpeg)
                    {
                        if (videoSource.Enabled)
                        {
                            return 1;
                        }
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Counts every enabled h264 source, unlike MjpegCount which stops at one.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.h264count", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int H264Count
        {
            get
            {
                int cpt = 0;

                foreach (IVideoSource videoSource in VideoSourceList)
                {
                    if (videoSource.VideoSourceType == Ion.Services.Media.Common.VideoSourceType.h264)
                    {
                        if (videoSource.Enabled)
                        {
                            cpt++;
                        }
                    }
                }
                return cpt;
            }
        }

        /// <summary>
        /// Counts every enabled h265 source, the same way as H264Count.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.h265count", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int H265Count
        {
            get
            {
                int cpt = 0;

                foreach (IVideoSource videoSource in VideoSourceList)
                {
                    if (videoSource.VideoSourceType == Ion.Services.Media.Common.VideoSourceType.h265)
                    {
                        if (videoSource.Enabled)
                        {
                            cpt++;
                        }
                    }
                }
                return cpt;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.mpeg4count", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int Mpeg4Count
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Fixed transports: mjpeg is reported as http and h264 as rtsp_tcp, whatever the sources
        /// say.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.mjpegconnectiontype", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string MjpegConnectionType
        {
            get
            {
                return Ion.Services.Media.Common.StreamingConnectionType.http.ToString();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.h264connectiontype", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string H264ConnectionType
        {
            get
            {
                return Ion.Services.Media.Common.StreamingConnectionType.rtsp_tcp.ToString();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.changeanalogformatsupported", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public bool ChangeAnalogFormatSupported
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// UseOnlyOneInput, RennedorReducedMode, FormatAutoDetect and CaptureCount are fixed false
        /// or zero.
        /// </summary>
        public bool UseOnlyOneInput
        {
            get
            {
                return false;
            }
        }
        public bool RennedorReducedMode
        {
            get
            {
                return false;
            }
        }
        public bool FormatAutoDetect
        {
            get
            {
                return false;
            }
        }
        public uint CaptureCount
        {
            get
            {
                return 0;
            }
        }

        public string VideoInputId
        {
            get
            {
                return m_Base.VideoInputId;
            }
        }

        public List<IVideoSource> VideoSourceList
        {
            get
            {
                return m_Base.VideoSourceList;
            }
        }

        /// <summary>
        /// Reading this throws NotImplementedException, so callers must not query it on this type.
        /// </summary>
        public string CreationInputSelect
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool PositionRequired
        {
            get { return false; }
        }

        public bool UseSensorMotionDetection
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// The config-fetch and statistics methods are empty and leave seList unchanged.
        /// </summary>
        public void GetConfigFromDestination(PropertyNameList propNameList)
        {
        }

        public void GetInputAdvanceStatistics(ref List<StatisticElement> seList, string pathBase)
        {
        }

        public void GetInputStatistics(ref List<StatisticElement> seList, string pathBase)
        {
        }

        /// <summary>
        /// Forwards to UpdateConfigurationToDestination, which is empty.
        /// </summary>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            UpdateConfigurationToDestination(propNameList);
        }

        public void ValidateProperties(IVideoInputObjects videoInputObjects)
        {
        }
        public bool ValidateSource()
        {
            return true;
        }

        /// <summary>
        /// Name also depends on this text, so changing the format changes the "#.name" attribute.
        /// </summary>
        public override string ToString()
        {
            return "videoinput_" + m_Base.VideoInputId;
        }

        /// <summary>
        /// Throws NullReferenceException unless Initialize ran with a non-null device.
        /// </summary>
        public string GetDeviceSerial()
        {
            return m_Device.SerialNumber;
        }


        /// <summary>
        /// PTZ setters are no-ops, and GetPtzNorth always reports 0.
        /// </summary>
        public void SetPtzPosition(int Pan, int Tilt)
        {
        }

        public void SetPtzNorth(int Pan)
        {
        }

        public int GetPtzNorth()
        {
            return 0;
        }

        public bool HighSpeedPositionQuery()
        {
            return false;
        }

        #region IVideoInput interfaces

        [PropertyAttribute(ComponentAttributeName = "#.motionsupported", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public bool MotionSupported
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Follows MotionSupported, which is always false, so this always returns 0.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.roicount", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int RoiCount
        {
            get
            {
                if (true == MotionSupported)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        public bool Force25Fps
        {
            get
            {
                return m_Base.Force25Fps;
            }
        }

        /// <summary>
        /// Brightness, Contrast, Deinterlacing, Hue and Saturation read as 0 or empty. Writing any
        /// of them throws NotImplementedException.
        /// </summary>
        public int Brightness
        {
            get
            {
                return 0;
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        public int Contrast
        {
            get
            {
                return 0;
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        public string Deinterlacing
        {
            get
            {
                return String.Empty;
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        public int Hue
        {
            get
            {
                return 0;
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        public int Saturation
        {
            get
            {
                return 0;
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        public string EncoderMirror
        {
            get 
            {
                return "none";
            }
        }

        public bool DewarpingEnabled
        {
            get
            {
                return false;
            }
        }

        public int DistortionRatio
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns null, so callers of the lock state must handle a missing value.
        /// </summary>
        public InputLockState GetCurrentLockState()
        {
            return null;
        }

        public void UpdateLockState(InputLockState NewLockState)
        {
        }

        public void RefreshAlive()
        {
        }

        public void RefreshVideoSourceFramerate()
        {
        }

        /// <summary>
        /// Asks the first source in the list, whatever its type, for a JPEG. With an empty list the
        /// null-conditional returns null.
        /// </summary>
        public byte[] RequestJpeg()
        {
            return VideoSourceList.FirstOrDefault()?.RequestJpeg();
        }

        #endregion

        #region IGatewayVideoInput interfaces

        /// <summary>
        /// Reports a zero pan, tilt and zoom. The movement methods below do nothing.
        /// </summary>
        public void GetPtzPosition(out int Pan, out int Tilt)
        {
            Pan = Tilt = 0;
        }

        public void SetPtzZoom(int Zoom)
        {
        }

        public void GetPtzZoom(out int Zoom)
        {
            Zoom = 0;
        }

        public void MoveStart()
        {
        }

        public void MoveStop()
        {
        }
        #endregion

        /// <summary>
        /// Does nothing when either argument is null. m_Device is set before the profile lookup. An
        /// empty VideoProfiles or a null first profile throws, and the catch below logs it. Fields
        /// assigned before the failure keep their values, Token stays null, and the input is not
        /// enabled.
        /// </summary>
        public void Initialize(CloudVideoSource videoConfiguration, GatewayDevice gatewayDevice)
        {
            try
            {
                if(null != videoConfiguration && null != gatewayDevice)
                {
                    m_Device = gatewayDevice;
                    // Set Video Source Configuration
                    m_CloudVideoSourceConfiguration = videoConfiguration;
                    // Only one encoder frame or resuliton configuration in the cloud
                    m_CloudVideoEncoderConfiguration = m_CloudVideoSourceConfiguration.VideoProfiles[0];
                    // A null first profile stops here, before tokens are derived, the frame rate
                    // is copied or Enabled is set.
                    if (null == m_CloudVideoSourceConfiguration || null == m_CloudVideoEncoderConfiguration)
                    {
                        throw new Exception();
                    }
                    // The token comes from the source Id alone; the encoder token extends it.
                    m_Token = m_CloudVideoSourceConfiguration.Id.Value;
                    m_EncoderToken = m_Token + "."+ m_CloudVideoEncoderConfiguration.EncoderType.Value.ToLower() +"_1";

                    // Must run after m_CloudVideoSourceConfiguration is assigned, since it reads
                    // its Framerate.
                    UpdateConfigurationFromDestination();
                    
                    // Enable Video
                    Enabled = true;
                    // Logs both tokens once binding has succeeded.
                    Console.WriteLine("GatewayVideoInput - Initialize: {0} - {1}", m_Token, m_EncoderToken);
                }
            }
            catch(Exception e)
            {
                // The exception is written to the console and not rethrown. Callers can only
                // detect failure through state such as a null Token.
                Console.WriteLine(e.ToString());
            }            
        }

        /// <summary>
        /// Named in the IsAttributeActiveProperty of four attributes and passed as their predicate
        /// in the constructor. It always returns false.
        /// </summary>
        private bool IsAttributeActive()
        {
            return false;
        }
    }
}
