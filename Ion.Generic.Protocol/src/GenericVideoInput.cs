/*
 * Models the one video input of a generic RTSP device. GenericDevice builds it with its
 * GenericNetworkProtocol, adds a GenericVideoSource through Base and registers it with the video
 * input manager. Nearly all state lives in a VideoInputBase created in the constructor, and most
 * properties just read and write that base. Range and choice setters look up the registered
 * property description through ServiceManager and throw InvalidRangeException when the value fails
 * the check. Members this input has no use for return constants, do nothing, or throw
 * NotImplementedException.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Services.Media.Video;
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace Ion.Generic.Protocol
{
    /// <summary>
    /// The single input of a generic device; most state sits in VideoInputBase, and many members
    /// are fixed values or do nothing.
    /// </summary>
    public class GenericVideoInput : DataObject, IVideoInput
    {
        /// <summary>
        /// Assigned once in the constructor, before RegisterComponentAttributes runs, and never
        /// replaced; every delegating property reads it.
        /// </summary>
        private VideoInputBase m_Base = null;
        /// <summary>
        /// Kept only for GetDeviceSerial, which reads the owning device's serial number through it;
        /// GenericDevice hands the same helper to the input and to its video source.
        /// </summary>
        private readonly GenericNetworkProtocol m_NetworkProtocol = null;

        /// <summary>
        /// Component name uses the board input plus one, e.g. board input 0 on device 12 gives
        /// "videoinput_1:12".
        /// </summary>
        public GenericVideoInput(int boardInput, int boardId, GenericNetworkProtocol networkProtocol)
            : base(
                  $"videoinput_{boardInput + 1}:{boardId}",
                  boardId,
                  new MemoryConfiguration(boardId),
                  false)
        {
            // The base receives the board input and id, the inherited m_Configuration and a
            // further VideoInputBase constructed with -1.
            m_Base = new VideoInputBase(boardInput, boardId, m_Configuration, new VideoInputBase(-1));
            m_NetworkProtocol = networkProtocol;

            // "none" is also the only value the mediaassociation attribute lists.
            m_Base.MediaAssociation = "none";

            // Only these properties are registered for the input.
            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("Name");
            AddPropertyRegInfo("DigitalInputFormat");
            
            // Runs last, after m_Base and the property registration info are in place, so anything
            // it reads from this object finds them set.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        #region IVideoInput Members
        /// <summary>
        /// GenericDevice uses Base to attach the video source during registration and to walk the
        /// sources it disposes at teardown.
        /// </summary>
        public IVideoInputBase Base { get { return m_Base; } }
        public int BoardInput { get { return m_Base.BoardInput; } }

        /// <summary>
        /// GenericDevice changes this value by building a "&lt;input&gt;.enabled" property
        /// description and sending it to the service named here in one SetProperties batch.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.enabled",
            ReadAccess = 4,
            WriteAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public override bool Enabled
        {
            set { base.Enabled = value; }
            get { return base.Enabled; }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.name",
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public string Name
        {
            // Name mirrors ToString, so it follows the input id.
            get { return ToString(); }
        }

        [PropertyAttribute(ComponentAttributeName = "#.brightness")]
        public int Brightness
        {
            set
            {
                // The limits come from the registered property description; values outside them
                // throw InvalidRangeException and nothing is stored.
                PropertyAttribute propAttr = ServiceManager.GetInstance().GetPropertyDescription(m_ComponentName + ".brightness").PropertyAttribute;
                // Both bounds are inclusive: with limits 0 and 100, both 0 and 100 are stored
                // while -1 or 101 throw; Contrast, Hue and Saturation use the same check.
                if (value < propAttr.MinValue || value > propAttr.MaxValue)
                {
                    throw new InvalidRangeException();
                }

                m_Base.Brightness = value;
            }
            get { return m_Base.Brightness; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.contrast")]
        public int Contrast
        {
            set
            {
                // The contrast limits are looked up from the registered description on every set
                // rather than cached, so a changed description takes effect on the next set.
                PropertyAttribute propAttr = ServiceManager.GetInstance().GetPropertyDescription(m_ComponentName + ".contrast").PropertyAttribute;
                if (value < propAttr.MinValue || value > propAttr.MaxValue)
                {
                    throw new InvalidRangeException();
                }

                m_Base.Contrast = value;
            }
            get
            {
                return m_Base.Contrast;
            }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.deinterlacing",
            MaxSize = 32)]
        public string Deinterlacing
        {
            set
            {
                // The value must be one of the attribute's possible values, otherwise nothing is
                // stored.
                PropertyAttribute propAttr = ServiceManager.GetInstance().GetPropertyDescription(m_ComponentName + ".deinterlacing").PropertyAttribute;
                // Unlike the numeric setters, the check here is against the description's
                // PossibleValues string; the attribute declares a limit of 32 characters.
                if (!AttributeValidation.CheckStringPossibleValue(value, propAttr.PossibleValues))
                {
                    throw new InvalidRangeException();
                }

                m_Base.Deinterlacing = value;
            }
            get
            {
                return m_Base.Deinterlacing;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.hue")]
        public int Hue
        {
            set
            {
                PropertyAttribute propAttr = ServiceManager.GetInstance().GetPropertyDescription(m_ComponentName + ".hue").PropertyAttribute;
                if (value < propAttr.MinValue || value > propAttr.MaxValue)
                {
                    throw new InvalidRangeException();
                }

                m_Base.Hue = value;
            }
            get { return m_Base.Hue; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.saturation")]
        public int Saturation
        {
            set
            {
                PropertyAttribute propAttr = ServiceManager.GetInstance().GetPropertyDescription(m_ComponentName + ".saturation").PropertyAttribute;
                if (value < propAttr.MinValue || value > propAttr.MaxValue)
                {
                    throw new InvalidRangeException();
                }

                m_Base.Saturation = value;
            }
            get { return m_Base.Saturation; }
        }

        public override int Id { get { return m_Base.Id; } }

        public override bool IsInternal
        {
            set { m_Base.IsInternal = value; }
            get { return m_Base.IsInternal; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.sourceframerate")]
        public double SourceFrameRate
        {
            get
            {
                // Read-only and backed by the base's DataConfiguration; a stored value such as
                // "25" converts to 25.0, and only a null entry falls back.
                if (m_Base.DataConfiguration["SourceFrameRate"] != null)
                {
                    return (Convert.ToDouble(m_Base.DataConfiguration["SourceFrameRate"]));
                }
                // Used when the configuration holds no frame rate.
                return 30; // fallback value
            }
        }

        public uint JpegStreamId
        {
            get
            {
                // Starts at 0, so an input without any mjpeg source reports 0.
                uint jpegStreamId = 0;

                // If several JPEG sources exist the last one wins; 0 means none.
                foreach (IVideoSource video in m_Base.VideoSourceList)
                {
                    if (video.VideoSourceType == VideoSourceType.mjpeg)
                    {
                        jpegStreamId = video.StreamManagerStreamId;
                    }
                }

                return jpegStreamId;
            }
        }

        public uint GetJpegMaxFrameSize
        {
            get
            {
                uint jpegMaxFrameSize = 256000; // 256KBytes = default value

                // Only the first JPEG source is checked; a resolution containing "x" counts as HD.
                foreach (IVideoSource video in m_Base.VideoSourceList)
                {
                    if (video.VideoSourceType == VideoSourceType.mjpeg)
                    {
                        // Test if "x" is found to identify HD input
                        if (video.Resolution.IndexOf('x') != -1)
                        {
                            // For example, a mjpeg source at 1280x720 raises the limit to 665600
                            // bytes, while a resolution string with no "x" keeps 256000.
                            jpegMaxFrameSize = 665600; // HD Max resolution
                        }
                        break;
                    }
                }

                return jpegMaxFrameSize;
            }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.mediaassociation",
            PossibleValues = "none")]
        public string MediaAssociation
        {
            // Validation runs only in this setter; the constructor's direct write to
            // m_Base.MediaAssociation does not pass through it.
            set
            {
                PropertyAttribute propAttr = ServiceManager.GetInstance().GetPropertyDescription(m_ComponentName + ".mediaassociation").PropertyAttribute;
                if (!AttributeValidation.CheckStringPossibleValue(value, propAttr.PossibleValues))
                {
                    throw new InvalidRangeException();
                }

                m_Base.MediaAssociation = value;
            }
            get
            {
                return m_Base.MediaAssociation;
            }
        }

        public string InputSelect
        {
            // InputSelect, HdSensor and SecondEncoderSelect go straight to the base with no
            // validation, so HdSensorValues is not checked when HdSensor is set.
            set { m_Base.InputSelect = value; }
            get { return m_Base.InputSelect; }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.digitalinputformat",
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public string DigitalInputFormat
        {
            set
            {
                // Checked against the fixed list in DigitalInputFormatValues rather than the
                // registered description.
                if (!AttributeValidation.CheckStringPossibleValue(value, DigitalInputFormatValues))
                {
                    throw new InvalidRangeException();
                }

                // The sensor gets the format before attribute validation runs, so a later failure
                // can leave the sensor changed while the base keeps the old value.
                IVideoSensor videoSensor = m_Base.GetVideoSensor();
                // Without a sensor from the base, only the stored format changes; with one, the
                // sensor is updated first.
                if (videoSensor != null)
                {
                    videoSensor.SensorFormat = value;
                }

                // The validation key is built from ToString, whereas the other setters look up
                // descriptions by m_ComponentName.
                AttributeValidation.Validate(this, ToString() + ".digitalinputformat", value);
                m_Base.DigitalInputFormat = value;
            }
            get { return m_Base.DigitalInputFormat; }
        }

        /// <summary>
        /// Comma-separated list that the DigitalInputFormat setter passes to
        /// CheckStringPossibleValue; a format must appear here for that first check to accept it.
        /// </summary>
        public string DigitalInputFormatValues { get { return "720p,720p50,1080p30,1080i"; } }

        public string HdSensor
        {
            set { m_Base.HdSensor = value; }
            get { return m_Base.HdSensor; }
        }

        public string HdSensorValues { get { return "none"; } }

        public string SecondEncoderSelect
        {
            set { m_Base.SecondEncoderSelect = value; }
            get { return m_Base.SecondEncoderSelect; }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.motionencoder",
            MaxSize = 32)]
        public string MotionEncoder
        {
            // The setter is checked against the possible values of the registered motionencoder
            // description, like the other choice properties.
            get { return m_Base.MotionEncoder; }
            set
            {
                PropertyAttribute propAttr = ServiceManager.GetInstance().GetPropertyDescription(m_ComponentName + ".motionencoder").PropertyAttribute;
                if (!AttributeValidation.CheckStringPossibleValue(value, propAttr.PossibleValues))
                {
                    throw new InvalidRangeException();
                }

                m_Base.MotionEncoder = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.inputlockstate")]
        public string InputLockState
        {
            get
            {
                // Read-only; UpdateLockState does nothing and GetCurrentLockState throws, so this
                // configuration-backed value, defaulting to "locked", is the input's only readable
                // lock state.
                if (m_Base.DataConfiguration["InputLockState"] != null)
                {
                    return Convert.ToString(m_Base.DataConfiguration["InputLockState"]);
                }
                return "locked"; // fallback value
            }
        }

        public BoardInfoBoardCpuInfo RemoteCpu
        {
            get { return m_Base.RemoteCpu; }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.standard",
            MaxSize = 32)]
        public string Standard
        {
            set
            {
                // Upper-cased before the check, so the possible values must be listed in upper
                // case.
                string newVal = value.ToUpper();
                // For example, "pal" is checked and stored as "PAL"; a null value throws at
                // ToUpper before any lookup.
                PropertyAttribute propAttr = ServiceManager.GetInstance().GetPropertyDescription(m_ComponentName + ".standard").PropertyAttribute;
                if (!AttributeValidation.CheckStringPossibleValue(newVal, propAttr.PossibleValues))
                {
                    throw new InvalidRangeException();
                }
                m_Base.Standard = newVal;
            }
            get { return m_Base.Standard; }
        }

        public bool UseOnlyOneInput { get { return false; } }
        public bool RennedorReducedMode { get { return false; } }
        public bool FormatAutoDetect { get { return false; } }
        public uint CaptureCount { get { return 0; } }
        /// <summary>
        /// These members return fixed values: this input has one input, no capture count and no
        /// sensor motion.
        /// </summary>
        public string VideoInputId { get { return m_Base.VideoInputId; } }
        /// <summary>
        /// Reads the base's source list; GenericDevice's streaming check iterates it to find a
        /// GenericVideoSource reporting Streaming.
        /// </summary>
        public List<IVideoSource> VideoSourceList { get { return m_Base.VideoSourceList; } }

        #region Required Members
        /// <summary>
        /// Members that throw here must not be read by callers of this input.
        /// </summary>
        public string CreationInputSelect
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// PositionRequired and UseSensorMotionDetection are the only properties in this region
        /// that return a value, both false; the others throw on read.
        /// </summary>
        public bool PositionRequired
        {
            get { return false; }
        }

        public bool UseSensorMotionDetection
        {
            get { return false; }
        }

        public string DigitalInputAspectRatio
        {
            get { throw new NotImplementedException(); }
        }

        public bool Force25Fps
        {
            get { throw new NotImplementedException(); }
        }

        public string EncoderMirror
        {
            get { throw new NotImplementedException(); }
        }

        public bool DewarpingEnabled
        {
            get { throw new NotImplementedException(); }
        }

        public int DistortionRatio
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Configuration sync and statistics do nothing for this input; StartInternal calls
        /// GetConfigFromDestination anyway.
        /// </summary>
        public void GetConfigFromDestination(PropertyNameList propNameList)
        {
        }

        /// <summary>
        /// The statistics methods leave seList untouched, so a caller collecting statistics gets no
        /// entries from this input.
        /// </summary>
        public void GetInputAdvanceStatistics(ref List<StatisticElement> seList, string pathBase)
        {
        }

        public void GetInputStatistics(ref List<StatisticElement> seList, string pathBase)
        {
        }

        /// <summary>
        /// SetConfigToDestination likewise does nothing, so property changes stay in the base and
        /// are not pushed anywhere by this input.
        /// </summary>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
        }

        public void ValidateProperties(IVideoInputObjects videoInputObjects)
        {
        }

        /// <summary>
        /// Reports the source as valid without checking anything.
        /// </summary>
        public bool ValidateSource()
        {
            return true;
        }

        /// <summary>
        /// Called for the enabled property name, so a change here changes that name.
        /// </summary>
        public override string ToString()
        {
            // The constructor's component name is built from the board input and id, while this
            // string comes from the base's VideoInputId.
            return "videoinput_" + m_Base.VideoInputId;
        }
        #endregion
        #endregion

        #region ITemporaryText Members
        public string GetDeviceSerial()
        {
            // Returns the owning device's SerialNumber, which GenericDevice sets from its id, so
            // device 7 gives "Generic_7".
            return m_NetworkProtocol.GetDeviceSerialNumber();
        }

        /// <summary>
        /// PTZ and lock-state calls do nothing, so callers can use them without checking the device
        /// type.
        /// </summary>
        public void SetPtzPosition(int Pan, int Tilt) { }
        /// <summary>
        /// SetPtzNorth ignores its argument and GetPtzNorth always returns 0, so a north value set
        /// here is never read back.
        /// </summary>
        public void SetPtzNorth(int Pan) { }
        public int GetPtzNorth() { return 0; }
        /// <summary>
        /// Returns false, so callers see no support for high-speed position queries.
        /// </summary>
        public bool HighSpeedPositionQuery() { return false; }
        public void MoveStart() { }
        public void MoveStop() { }
        public void UpdateLockState(InputLockState NewLockState) { }
        public void RefreshAlive() { }
        #endregion

        #region Not Implemented
        /// <summary>
        /// These throw; callers must not use PTZ reads, JPEG requests or configuration reset on
        /// this input.
        /// </summary>
        public void GetPtzPosition(out int Pan, out int Tilt)
        {
            throw new NotImplementedException();
        }

        public void SetPtzZoom(int Zoom)
        {
            // Zoom, position reads and framerate refresh throw, while SetPtzPosition and the move
            // calls above silently do nothing.
            throw new NotImplementedException();
        }

        public void GetPtzZoom(out int Zoom)
        {
            throw new NotImplementedException();
        }

        public InputLockState GetCurrentLockState()
        {
            throw new NotImplementedException();
        }

        public void RefreshVideoSourceFramerate()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Any JPEG snapshot request throws, even though JpegStreamId and GetJpegMaxFrameSize
        /// report values for mjpeg sources.
        /// </summary>
        public byte[] RequestJpeg()
        {
            throw new NotImplementedException();
        }

        public void OnResetConfiguration(object sender, string topicName, EventArgs e)
        {
            // If this handler is subscribed to a configuration-reset topic, it throws on every
            // event.
            throw new NotImplementedException();
        }
        #endregion
    }
}
