/*
 * Exposes one PTZ privacy area of a video sensor as service properties that, per their Property
 * attributes, can be read remotely and written only by an administrator. Values are read from and
 * stored in the VideoPtzPrivacyBase given at construction. The sensor given alongside it supplies
 * the input id, the enabled state and the zoom-mode capability check. Each setter checks the
 * base's privacy state before storing anything, so edits must happen while the area is disabled
 * and not in the middle of a change. The identity properties and ToString are taken from the
 * parent service.
 */
using System;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Communications;
using Ion.Framework.Service;
using Ion.Framework.Task;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    public class VideoPtzPrivacy : Framework.Service.DataObject, IVideoPtzPrivacy
    {
        /// <summary>
        /// Pan, tilt, zoom, width and height read and write here; Enabled does not.
        /// </summary>
        private VideoPtzPrivacyBase m_VideoPtzPrivacyBase;
        /// <summary>
        /// Sensor this area belongs to; it supplies VideoInputUniqueId, the enabled flag and the
        /// zoom modes checked by the Enabled setter.
        /// </summary>
        private IVideoSensor m_VideoSensor;
        public VideoPtzPrivacy(VideoPtzPrivacyBase videoPtzPrivacyBase, IVideoSensor videoSensor)
        {
            m_VideoPtzPrivacyBase = videoPtzPrivacyBase;
            m_VideoSensor = videoSensor;
        }
        #region IVideoPtzPrivacy Members

        public IVideoPtzPrivacyBase Base
        {
            get { return m_VideoPtzPrivacyBase; }
        }

        public int VideoInputUniqueId
        {
            get { return m_VideoSensor.VideoSensorUniqueId; }
        }

        /// <summary>
        /// InternalId, InstanceName and FullName all come from ParentService, so they report the
        /// owning service's identity.
        /// </summary>
        public int InternalId
        {
            get { return ParentService.InternalId; }
        }

        public string InstanceName
        {
            get { return ParentService.InstanceName; }
        }

        public string FullName
        {
            get { return ParentService.FullName; }
        }

        #region Common Properties

        [Property(
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media",
            IsCodeDefined = true,
            ComponentAttributeName = "#.enabled",
            ReadAccess = Access.REMOTE,
            WriteAccess = Access.ADMIN)]
        public override bool Enabled
        {
            // True only when the sensor uses PTZ privacy and the privacy base reached through the
            // sensor's PtzPrivacy reports enabled; this reads through the sensor, not through
            // m_VideoPtzPrivacyBase.
            get
            {
                return m_VideoSensor.UsesPtzPrivacy && m_VideoSensor.PtzPrivacy.Base.IsPrivacyEnabled;
            }
            // The setter makes a capability check only: it returns when either hardware PTZ zoom
            // mode flag is set and throws otherwise.
            set
            {
                if (m_VideoSensor.AvailableZoomModes.HasFlag(VideoSensorAvailableZoomModes.HardwarePtz) || m_VideoSensor.AvailableZoomModes.HasFlag(VideoSensorAvailableZoomModes.HardwareContinuousPtz))
                {
                    return;
                }
                throw new Exception("Unsupported video sensor model.");
            }
        }

        [Property(
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media",
            IsCodeDefined = true,
            ComponentAttributeName = "#.pan",
            PossibleValues = "PanPossibleValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = Access.REMOTE,
            WriteAccess = Access.ADMIN)]
        public string Pan
        {
            get { return m_VideoPtzPrivacyBase.PanDimension.ToString(); }
            set
            {
                // While privacy is enabled, only NO_OVERRIDE is accepted, and even that leaves
                // PanDimension as it is; any other value throws.
                if (m_VideoPtzPrivacyBase.IsPrivacyEnabled)
                {
                    if (value != "NO_OVERRIDE")
                    {
                        throw new Exception("Pan privacy must be no override before video ptz privacy enabled.");
                    }
                }
                else if( m_VideoPtzPrivacyBase.IsPrivacyChanging)
                {
                    throw new Exception("Can't change pan privacy when changing video ptz privacy.");
                }
                else
                {
                    // Enum.Parse matches the text against PrivacyDimension member names
                    // case-sensitively; a name that is not a member throws ArgumentException and
                    // leaves the stored value unchanged.
                    m_VideoPtzPrivacyBase.PanDimension = (PrivacyDimension)Enum.Parse(typeof(PrivacyDimension), value);
                }
            }
        }

        /// <summary>
        /// Named by the Pan attribute's PossibleValues; Tilt and Zoom return the same list.
        /// </summary>
        public string PanPossibleValues
        {
            get { return "NO_OVERRIDE|RESTRICTED; $"; }
        }

        [Property(
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media",
            IsCodeDefined = true,
            ComponentAttributeName = "#.tilt",
            PossibleValues = "TiltPossibleValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = Access.REMOTE,
            WriteAccess = Access.ADMIN)]
        public string Tilt
        {
            get { return m_VideoPtzPrivacyBase.TiltDimension.ToString(); }
            set
            {
                // Same guard order as Pan: enabled privacy allows only NO_OVERRIDE and stores
                // nothing, a change in progress throws, and otherwise the name is parsed into
                // TiltDimension.
                if (m_VideoPtzPrivacyBase.IsPrivacyEnabled)
                {
                    if (value != "NO_OVERRIDE")
                    {
                        throw new Exception("Tilt privacy must be no override before video ptz privacy enabled.");
                    }
                }
                else if (m_VideoPtzPrivacyBase.IsPrivacyChanging)
                {
                    throw new Exception("Can't change tilt privacy when changing video ptz privacy.");
                }
                else
                {
                    m_VideoPtzPrivacyBase.TiltDimension = (PrivacyDimension)Enum.Parse(typeof(PrivacyDimension), value);
                }
            }
        }

        public string TiltPossibleValues
        {
            get { return "NO_OVERRIDE|RESTRICTED; $"; }
        }

        [Property(
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media",
            IsCodeDefined = true,
            ComponentAttributeName = "#.zoom",
            PossibleValues = "ZoomPossibleValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = Access.REMOTE,
            WriteAccess = Access.ADMIN)]
        public string Zoom
        {
            get { return m_VideoPtzPrivacyBase.ZoomDimension.ToString(); }
            set
            {
                // Same guard order as Pan and Tilt, applied to ZoomDimension.
                if (m_VideoPtzPrivacyBase.IsPrivacyEnabled)
                {
                    if (value != "NO_OVERRIDE")
                    {
                        throw new Exception("Zoom privacy must be no override before ptz privacy enabled.");
                    }
                }
                else if (m_VideoPtzPrivacyBase.IsPrivacyChanging)
                {
                    throw new Exception("Can't change zoom privacy when changing ptz privacy.");
                }
                else
                {
                    m_VideoPtzPrivacyBase.ZoomDimension = (PrivacyDimension)Enum.Parse(typeof(PrivacyDimension), value);
                }
            }
        }
        public string ZoomPossibleValues
        {
            get { return "NO_OVERRIDE|RESTRICTED; $"; }
        }

        [Property(
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media",
            IsCodeDefined = true,
            ComponentAttributeName = "#.width",
            ReadAccess = Access.REMOTE,
            WriteAccess = Access.ADMIN,
            MinValue = 1,
            MaxValue = 100)]
        public uint Width
        {
            get { return m_VideoPtzPrivacyBase.Width; }
            set
            {
                // The 1 to 100 range comes from the attribute; this setter first refuses any edit
                // while privacy is enabled.
                if (m_VideoPtzPrivacyBase.IsPrivacyEnabled) throw new Exception("Modifying parameters of enabled privacy area is a not allowed action");
                // The full-frame test uses the stored Height, so the order of writes matters: with
                // Height at 100, Width 100 throws while 99 is stored, and setting Width to 100
                // first makes a later Height of 100 throw instead.
                if (m_VideoPtzPrivacyBase.Height == 100 && value == 100)
                {
                    throw new Exception("Setting video input ptz privacy, it cannot be a full frame.");
                }
                else
                {
                    m_VideoPtzPrivacyBase.Width = value;
                }
            }
        }

        [Property(
            ServiceName = "VideoInputManagerService",
            HttpServiceName = "media",
            IsCodeDefined = true,
            ComponentAttributeName = "#.height",
            ReadAccess = Access.REMOTE,
            WriteAccess = Access.ADMIN,
            MinValue = 1,
            MaxValue = 100)]
        public uint Height
        {
            get { return m_VideoPtzPrivacyBase.Height; }
            set
            {
                if (m_VideoPtzPrivacyBase.IsPrivacyEnabled) throw new Exception("Modifying parameters of enabled privacy area is a not allowed action");
                // Mirror of the Width check, using the stored Width.
                if (value == 100 && m_VideoPtzPrivacyBase.Width == 100)
                {
                    throw new Exception("Setting video input ptz privacy, it cannot be a full frame.");
                }
                else
                {
                    m_VideoPtzPrivacyBase.Height = value;
                }
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Returns the same value as InstanceName.
        /// </summary>
        public override string ToString()
        {
            return ParentService.InstanceName;
        }

        #region Position
        public bool PositionRequired
        {
            // Always true for this area.
            get { return true; }
        }

        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            // Update config to device.
        }

        #endregion
    }
}
