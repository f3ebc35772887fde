/*
 * Wraps one video source of a remote cloud device as a local video input component and exposes its
 * settings as attributes registered with ServiceManager. The constructor builds a VideoInputBase
 * that holds the data configuration and the video source list, then registers a set of property
 * names for this object. Initialize must run next with a source configuration and a device. It
 * fixes the first video profile as the encoder configuration, derives the token, copies the frame
 * rate into the base's data configuration and enables the input. Most properties delegate to the
 * base, count or list codecs from its video source list, or read the chosen profile; many
 * adjustment properties return fixed values and throw NotSupportedException on write. Dispose
 * undoes the registration and disposes the video sources.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Text.Json;

using Ion.Framework;
using Ion.Framework.AsfFileParser;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.VideoArchive;

using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Services.Media.Video;

using Ion.Services.Cloud;

using Ion.BranoZo.Client;
using Ion.Common.Protocol;

using Newtonsoft.Json;
using Ion.Services.Core.Common;

namespace Ion.BranoZo.Client.Protocol
{
    /// <summary>
    /// Implementation of the cloud video input for one stream.
    /// </summary>
    public class BranoZoVideoInput : DataObject, IVideoInput, IBranoZoVideoInput
    {
        #region Member variables

        /// <summary>
        /// Shared state behind most members: Id, board input, data configuration, media
        /// association, motion encoder and the video source list all come from here. It is created
        /// in the constructor, so these members work before Initialize runs.
        /// </summary>
        private VideoInputBase m_Base = null;

        // Token or the path used by clients to use the video.
        private string m_Token;
        /// <summary>
        /// Built by Initialize as the token, a dot, the lower-cased encoder type of the first
        /// profile and "_1". In this class it is only written to the initialization log.
        /// </summary>
        private string m_EncoderToken;

        // The corresponding cloud configuration for this instance.
        private CloudVideoSource m_CloudVideoSourceConfiguration;
        /// <summary>
        /// The first entry of the source's VideoProfiles, chosen by Initialize. Frame rate and
        /// resolution are read from it, so members that use it throw if Initialize has not run.
        /// </summary>
        private CloudVideoProfile m_CloudVideoEncoderConfiguration;

        // The device this object is associated with.
        private BranoZoDevice m_Device;

        #endregion

        /// <summary>
        /// Constructor for the class
        /// </summary>
        /// <param name="id"></param>
        public BranoZoVideoInput(int id, int internalId, int boardId) : base($"videoinput_{internalId + 1}:{boardId}", boardId, new MemoryConfiguration(id), false)
        {
            // Initialize the base object
            m_Base = new VideoInputBase(internalId, boardId, m_Configuration, new VideoInputBase(-1));

            // Add important property
            AddPropertyRegInfo("Enabled");
            // The name string given to the base constructor uses internalId + 1 and the board id,
            // so internalId 0 on board 5 gives "videoinput_1:5".
            AddPropertyRegInfo("Name");
            AddPropertyRegInfo("SourceFrameRate");
            AddPropertyRegInfo("MediaAssociation");
            // InputSelect, HdSensor and SecondEncoderSelect are registered with IsAttributeActive,
            // which always returns false; the other names use the single-argument overload.
            AddPropertyRegInfo("InputSelect", IsAttributeActive);
            AddPropertyRegInfo("DigitalInputFormat");
            AddPropertyRegInfo("HdSensor", IsAttributeActive);
            AddPropertyRegInfo("SecondEncoderSelect", IsAttributeActive);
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

            // Register this in the attribute map
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        /// <summary>
        /// Initializes this video input with the given configuration.
        /// </summary>
        /// <param name="videoConfiguration"></param>
        public void Initialize(CloudVideoSource videoConfiguration, BranoZoDevice branoZoDevice)
        {
            // A configuration, a non-null profile array with at least one entry and a device must
            // all be present. Otherwise no field is assigned and the exception below is thrown.
            if (videoConfiguration != null && videoConfiguration.VideoProfiles != null && videoConfiguration.VideoProfiles.Length > 0 && branoZoDevice != null)
            {
                m_Device = branoZoDevice;
                m_CloudVideoSourceConfiguration = videoConfiguration;
                // Only the first profile is used; any further profiles are ignored by this class.
                m_CloudVideoEncoderConfiguration = m_CloudVideoSourceConfiguration.VideoProfiles[0];

                // The token is the helper's cloud source id offset by the device's board id, so a
                // helper result of 3 on board 100 gives "103". CloudVideoSourceId returns the same
                // helper value without the offset.
                int cloudVideoSource = BranoZoDeviceClientHelper.GetCloudVideoSourceId(m_CloudVideoSourceConfiguration.Id.Value);
                cloudVideoSource += branoZoDevice.BoardId;
                m_Token = cloudVideoSource.ToString();
                // With token "103" and encoder type "H264" this gives "103.h264_1".
                m_EncoderToken = m_Token + "." + m_CloudVideoEncoderConfiguration.EncoderType.Value.ToLower() + "_1";


                // Must come after the profile is assigned above, since it reads the profile's
                // frame rate and stores it for SourceFrameRate.
                UpdateConfigurationFromDestination();
                // The input is enabled only after the tokens and the frame rate are in place.
                Enabled = true;
                IonLogger.GetInstance().Log(TraceModule.TRC_MODULE_GSC, TraceLevel.TRC_INFORMATION, "BranoZoVideoInput - Initialized: " + m_Token + " - " + m_EncoderToken);
            }
            else
            {
                // The same message is used whichever precondition failed, whether the device is
                // null or the profiles are missing.
                throw new Exception("Video input configuration not complete during the initialization");
            }
        }

        #region Public Properties

        /// <summary>
        /// Returns this video input's id in the remote device cloud video source.
        /// </summary>
        public string CloudVideoSourceId
        {
            // Unlike Token, no board id is added here. This throws if Initialize has not set the
            // source configuration.
            get
            {
                // Returns the video source id in the remote cloud.
                return BranoZoDeviceClientHelper.GetCloudVideoSourceId(m_CloudVideoSourceConfiguration.Id.Value).ToString();
            }
        }

        /// <summary>
        /// True if the cloud source is connected to the cloud. 
        /// Video cannot be reached if this is false.
        /// </summary>
        public bool IsConnected
        {
            // Before Initialize the null-conditional yields null, and Convert.ToBoolean turns a
            // null object into false, so an uninitialized input reads as not connected.
            get { return Convert.ToBoolean(m_CloudVideoSourceConfiguration?.IsOnline.Value); }
        }

        /// <summary>
        /// This Input's token.
        /// </summary>
        public string Token
        {
            // Null until Initialize succeeds.
            get { return m_Token; }
        }

        #endregion

        #region IVideoOutput Members

        /// <summary>
        /// Changes the configuration stored in this object from the destination.
        /// </summary>
        public void UpdateConfigurationFromDestination()
        {
            // This is the only value this class writes into the data configuration;
            // SourceFrameRate reads it back.
            m_Base.DataConfiguration["SourceFrameRate"] = Convert.ToInt32(m_CloudVideoEncoderConfiguration.Framerate.Value);
        }

        /// <summary>
        /// Changes the destination configuration from what is stored in this object.
        /// </summary>
        /// <param name="propNameList">Properties to be updated.</param>
        public void UpdateConfigurationToDestination(PropertyNameList propNameList)
        {
        }

        /// <summary>
        /// A reset leaves the stored frame rate and the base settings unchanged.
        /// </summary>
        public void OnResetConfiguration(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the same VideoInputBase instance the constructor created, which the delegating
        /// properties here also read.
        /// </summary>
        public IVideoInputBase Base
        {
            get { return m_Base; }
        }

        public int BoardInput
        {
            get { return m_Base.BoardInput; }
        }

        #endregion //IVideoInput Members

        #region IDataObject Members

        // IDataObject
        [PropertyAttribute(ComponentAttributeName = "#.enabled",
            ReadAccess = IonRole.User, WriteAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public override bool Enabled
        {
            get
            {
                // Both accessors forward to DataObject.Enabled; the override adds the attribute
                // metadata.
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        // IDataObject
        [PropertyAttribute(ComponentAttributeName = "#.name",
            ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string Name
        {
            // Same text as ToString, "videoinput_" followed by VideoInputId. There is no setter,
            // so the name cannot be changed through this property.
            get { return ToString(); }
        }

        //IDataObject
        public override int Id
        {
            get { return m_Base.Id; }
        }

        //IDataObject
        public override bool IsInternal
        {
            get { return m_Base.IsInternal; }
            set { m_Base.IsInternal = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.sourceframerate",
            ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public double SourceFrameRate
        {
            get
            {
                // A missing key, for example before Initialize, yields 30.0; otherwise the stored
                // integer frame rate is converted to a double.
                if (m_Base.DataConfiguration["SourceFrameRate"] != null)
                {
                    return Convert.ToDouble(m_Base.DataConfiguration["SourceFrameRate"]);
                }
                else
                {
                    // Unknown so assume 30
                    return 30.0;
                }
            }
        }

        public uint JpegStreamId
        {
            get
            {
                uint jpegStreamId = 0;
                // If several mjpeg sources exist, the last one in the list wins; 0 means no mjpeg
                // source was found.
                foreach (IVideoSource videoSource in m_Base.VideoSourceList)
                {
                    if (videoSource.VideoSourceType == VideoSourceType.mjpeg)
                    {
                        jpegStreamId = videoSource.StreamManagerStreamId;
                    }
                }
                return jpegStreamId;
            }
        }

        public uint GetJpegMaxFrameSize
        {
            get
            {
                // The 256000-byte default applies when there is no mjpeg source, or when its
                // resolution has no 'x'. A resolution such as "1280x720" raises the limit to 650 *
                // 1024 = 665600 bytes.
                uint maxFrameSize = 256000;
                foreach (IVideoSource videoSource in m_Base.VideoSourceList)
                {
                    if (videoSource.VideoSourceType == VideoSourceType.mjpeg)
                    {
                        // Both branches break, so only the first mjpeg source in the list is
                        // examined.
                        if (videoSource.Resolution.IndexOf('x') == -1)
                        { // rennedor nomenclature

                            break;
                        }
                        maxFrameSize = 650 * 1024;
                        break;
                    }
                }
                return maxFrameSize;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.mediaassociation",
            PossibleValues = "none",
            ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string MediaAssociation
        {
            get
            {
                return m_Base.MediaAssociation;
            }
            // The setter stores any value in the base without checking PossibleValues, unlike
            // MotionEncoder.
            set
            {
                m_Base.MediaAssociation = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.inputselect",
            IsAttributeActiveProperty = "IsAttributeActive",
            ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            IsRebootRequired = true)]
        public string InputSelect
        {
            get
            {
                // Reads as null and rejects every write. The attribute marks it as reboot-required
                // and ties its activity to IsAttributeActive, which returns false.
                return null;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.digitalinputformat",
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string DigitalInputFormat
        {
            get
            {
                // A null resolution becomes an empty string. The profile itself must exist, so
                // this throws before Initialize.
                return m_CloudVideoEncoderConfiguration.Resolution.Value ?? "";
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string DigitalInputFormatValues
        {
            get
            {
                return String.Empty;
            }
        }

        public string DigitalInputAspectRatio
        {
            get
            {
                return "na";
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.hdsensor",
            IsAttributeActiveProperty = "IsAttributeActive",
            HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            IsRebootRequired = true)]
        public string HdSensor
        {
            get
            {
                // Same pattern as InputSelect: null on read and NotSupportedException on write.
                return null;
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        public string HdSensorValues
        {
            get
            {
                return String.Empty;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.secondencoderselect",
            IsAttributeActiveProperty = "IsAttributeActive",
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string SecondEncoderSelect
        {
            get
            {
                // Same pattern as InputSelect: null on read and NotSupportedException on write.
                return null;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.motionencoder",
            ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string MotionEncoder
        {
            get
            {
                return m_Base.MotionEncoder;
            }
            set
            {
                // Looks up the registered description under the component name plus
                // ".motionencoder". The value is accepted only if AttributeValidation finds it
                // among PossibleValues; otherwise InvalidRangeException is thrown and the base
                // keeps its previous value.
                PropertyDescription ci = ServiceManager.GetInstance().GetPropertyDescription(m_ComponentName + ".motionencoder");
                PropertyAttribute pa = ci.PropertyAttribute;
                if (!AttributeValidation.CheckStringPossibleValue(value, pa.PossibleValues))
                {
                    throw new InvalidRangeException();
                }
                m_Base.MotionEncoder = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.inputlockstate",
            ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string InputLockState
        {
            get
            {
                // Only a missing key falls back to "locked"; any stored value is returned in its
                // string form. This is separate from GetCurrentLockState, which returns null.
                if (m_Base.DataConfiguration["InputLockState"] != null)
                {
                    return Convert.ToString(m_Base.DataConfiguration["InputLockState"]);
                }
                else
                {
                    // Default state if not known
                    return "locked";
                }
            }
        }

        /// <summary>
        /// Returns the remote device CPU status
        /// </summary>
        public BoardInfoBoardCpuInfo RemoteCpu
        {
            get { return m_Base.RemoteCpu; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.standard",
            PossibleValues = "NTSC",
            ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string Standard
        {
            // Only NTSC support is tracked by the controller so it is set by the input, rather than the encoder
            get
            {
                return m_Base.Standard;
            }
            set
            {
                // Standard is read only. We don't want the controller to set it. It is determined by the input (Camera)
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.codecs",
            ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string Codecs
        {
            get
            {
                // The list always begins with "h264", whatever sources exist. Each enabled mjpeg
                // or h265 source then appends its name in list order. One enabled mjpeg source and
                // one enabled h265 source give "h264,mjpeg,h265", and two enabled mjpeg sources
                // give "h264,mjpeg,mjpeg". Disabled sources and other types add nothing.
                StringBuilder codecsBuilder = new StringBuilder("h264");

                foreach (IVideoSource videoSource in VideoSourceList)
                {
                    if (videoSource.VideoSourceType == VideoSourceType.mjpeg)
                    {
                        if (videoSource.Enabled == true)
                        {
                            codecsBuilder.Append(",mjpeg");
                        }
                    }
                    else if (videoSource.VideoSourceType == VideoSourceType.h265)
                    {
                        if (videoSource.Enabled == true)
                        {
                            codecsBuilder.Append(",h265");
                        }
                    }

                }
                return codecsBuilder.ToString();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.mjpegcount",
            ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int MjpegCount
        {
            get
            {
                // Returns 1 at the first enabled mjpeg source, so the result never exceeds 1 even
                // if several are enabled.
                foreach (IVideoSource videoSource in VideoSourceList)
                {
                    if (videoSource.VideoSourceType == VideoSourceType.mjpeg)
                    {
                        if (videoSource.Enabled == true)
                        {
                            return 1;
                        }
                    }
                }
                return 0;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.h264count",
            ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int H264Count
        {
            get
            {
                // Counts every enabled h264 source. The result can be 0 even though Codecs always
                // lists h264.
                int h264Count = 0;
                foreach (IVideoSource videoSource in VideoSourceList)
                {
                    if (videoSource.VideoSourceType == VideoSourceType.h264)
                    {
                        if (videoSource.Enabled == true)
                        {
                            h264Count++;
                        }
                    }
                }
                return h264Count;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.h265count",
            ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int H265Count
        {
            get
            {
                // Counts every enabled h265 source, matching the number of ",h265" entries Codecs
                // appends.
                int h265Count = 0;
                foreach (IVideoSource videoSource in VideoSourceList)
                {
                    if (videoSource.VideoSourceType == VideoSourceType.h265)
                    {
                        if (videoSource.Enabled == true)
                        {
                            h265Count++;
                        }
                    }
                }
                return h265Count;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.mpeg4count",
            ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int Mpeg4Count
        {
            get
            {
                return 0;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.mjpegconnectiontype",
            ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string MjpegConnectionType
        {
            get
            {
                // MJPEG is reported as plain HTTP, while H.264 below uses the cloud service
                // connection type.
                return StreamingConnectionType.http.ToString();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.h264connectiontype",
            ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string H264ConnectionType
        {
            get
            {
                return StreamingConnectionType.SCT_CloudService.ToString();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.changeanalogformatsupported",
            ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool ChangeAnalogFormatSupported
        {
            get
            {
                return false;
            }
        }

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
        #endregion

        #region Other IVideoInput properties and methods

        public string VideoInputId
        {
            get
            {
                // ToString and therefore Name are built from this value.
                return m_Base.VideoInputId;
            }
        }

        public List<IVideoSource> VideoSourceList
        {
            get
            {
                // Codecs and the count properties walk the list returned here, and RequestJpeg
                // takes its first entry.
                return m_Base.VideoSourceList;
            }
        }

        public string CreationInputSelect
        {
            get
            {
                // Even reading this property throws, unlike the selection properties above, which
                // read as null.
                throw new NotSupportedException();
            }
        }

        public bool PositionRequired
        {
            get
            {
                return false;
            }
        }

        public bool UseSensorMotionDetection
        {
            get
            {
                return false;
            }
        }

        public void GetConfigFromDestination(PropertyNameList propNameList)
        {
        }

        public void GetInputAdvanceStatistics(ref List<StatisticElement> seList, string pathBase)
        {
        }

        public void GetInputStatistics(ref List<StatisticElement> seList, string pathBase)
        {
        }

        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            // Forwards to UpdateConfigurationToDestination, whose body is empty, so this call
            // changes nothing.
            UpdateConfigurationToDestination(propNameList);
        }

        public void ValidateProperties(IVideoInputObjects videoInputObjects)
        {
        }

        public bool ValidateSource()
        {
            // Every source passes validation.
            return true;
        }

        public override string ToString()
        {
            // Built from the base's VideoInputId, not from the name string given to the base
            // constructor.
            return "videoinput_" + m_Base.VideoInputId;
        }
        public string GetDeviceSerial()
        {
            // m_Device is set only by a successful Initialize; before that, this throws a
            // NullReferenceException.
            return m_Device.SerialNumber;
        }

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

        [PropertyAttribute(ComponentAttributeName = "#.motionsupported",
            ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool MotionSupported
        {
            get
            {
                return false;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.roicount",
            ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int RoiCount
        {
            get
            {
                // MotionSupported is always false, so this is always 0.
                return MotionSupported == true ? 1 : 0;
            }
        }

        public bool Force25Fps
        {
            get
            {
                return m_Base.Force25Fps;
            }
        }

        public int Brightness
        {
            get
            {
                // Image adjustments read as 0 and throw NotSupportedException on write; Contrast,
                // Deinterlacing, Hue and Saturation follow the same pattern.
                return 0;
            }
            set
            {
                throw new NotSupportedException();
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
                throw new NotSupportedException();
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
                throw new NotSupportedException();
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
                throw new NotSupportedException();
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
                throw new NotSupportedException();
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

        public InputLockState GetCurrentLockState()
        {
            // Callers receive null rather than a lock state object; InputLockState reports the
            // stored string instead.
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

        public byte[] RequestJpeg()
        {
            // Asks only the first source in the list, whatever its type. With an empty list,
            // FirstOrDefault gives null and the null-conditional returns null instead of throwing.
            return (VideoSourceList.FirstOrDefault())?.RequestJpeg();
        }

        public void GetPtzPosition(out int Pan, out int Tilt)
        {
            // Both out parameters must be assigned before returning, so both are set to 0.
            Pan = Tilt = 0;
        }

        public void SetPtzZoom(int Zoom)
        {
        }

        public void GetPtzZoom(out int Zoom)
        {
            // The out parameter must be assigned, so the zoom always reads as 0.
            Zoom = 0;
        }

        #endregion

        #region IDisposable Members

        public override void Dispose()
        {
            // Undoes the RegisterComponentAttributes call made in the constructor before the
            // sources are released.
            ServiceManager.GetInstance().UnregisterComponentAttributes(this);
            // Each source in the base's list is disposed, but the list itself is not cleared here.
            foreach (IVideoSource videoSource in m_Base.VideoSourceList)
            {
                videoSource.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Moves the camera from its saved position to home
        /// </summary>
        public void MoveStart()
        {
            // nothing to do
        }

        /// <summary>
        /// Moves the camera from home to its saved position
        /// </summary>
        public void MoveStop()
        {
            // nothing to do
        }

        private bool IsAttributeActive()
        {
            // Passed as the activity check for InputSelect, HdSensor and SecondEncoderSelect in
            // the constructor; it always returns false.
            return false;
        }
    }
}
