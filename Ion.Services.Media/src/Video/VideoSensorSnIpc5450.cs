/*
 * Exposes one camera sensor model's image settings as validated properties, while keeping every
 * stored value in a shared VideoSensorBase. Each getter reads straight from that base. Each
 * checked setter rejects a bad value with InvalidRangeException before anything is written, so a
 * failed set leaves the old value in place. SetConfigToDestination hands a list of property names
 * to the base, which pushes those values out. Pan, zoom, focus, iris and preset calls either throw
 * NotSupportedException or do nothing, and the capability queries report false or zero so callers
 * can tell.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Video
{
    #region VideoSensor Definition

    public class VideoSensorSnIpc5450 : DataObject, IVideoSensor, Common.ICommonVideoSensor
    {
        /// <summary>
        /// Sole state of the sensor; nothing is cached here, so every read reflects what the base
        /// currently holds.
        /// </summary>
        VideoSensorBase m_base;

        /// <summary>
        /// The data object is named from the referenced video input's ToString plus ".sensor",
        /// using that input's BoardId and the base's DataConfiguration; videoSensorBase must not be
        /// null because it is dereferenced before being stored.
        /// </summary>
        public VideoSensorSnIpc5450(VideoSensorBase videoSensorBase)
            : base(string.Format("{0}.sensor", videoSensorBase.ReferencedVideoInput().ToString()), videoSensorBase.ReferencedVideoInput().BoardId, videoSensorBase.DataConfiguration, true)
        {
            m_base = videoSensorBase;
        }

        /// <summary>
        /// Returns the wrapped base instance itself, so changes made through it show up in this
        /// sensor's getters.
        /// </summary>
        public IVideoSensorBase Base
        {
            get { return m_base; }
        }

        public int VideoInputUniqueId
        {
            get
            {
                return m_base.VideoInputUniqueId;
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.sensortype")]
        public Common.VideoSensorType SensorType
        {
            get { return m_base.SensorType; }
        }

        /// <summary>
        /// Accepts 0 to 100 inclusive: 100 is stored, while -1 or 101 throws and leaves the base
        /// value unchanged.
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.brightness", MinValue = 0, MaxValue = 100)]
        public Int32 Brightness
        {
            get { return m_base.Brightness; }
            set
            {
                if((value < 0) || (value > 100))
                    throw new Framework.InvalidRangeException();
                 m_base.Brightness = value;
            }
        }


        [Ion.Framework.Property(ComponentAttributeName = "#.mirror", PossibleValues = "MirrorValues", IsPossibleValuesDynamic = true)]
        public String Mirror
        {
            get { return m_base.Mirror; }
            set
            {
                // The value is lowercased before checking and storing, so "Vertical" passes and is
                // stored as "vertical"; a null value throws NullReferenceException here, before
                // validation.
                string valueCaseLess = value.ToLower();
                if (!Framework.Helpers.AttributeValidation.CheckStringPossibleValue(valueCaseLess, MirrorValues))
                    throw new Framework.InvalidRangeException();
                else
                    m_base.Mirror = valueCaseLess;
            }
        }

        /// <summary>
        /// Comma-separated list that both the setter check and the attribute's PossibleValues
        /// lookup use, so editing it changes what Mirror accepts.
        /// </summary>
        public string MirrorValues
        {
            get { return "none,vertical,horizontal,both"; }
        }

        [Framework.Property(ComponentAttributeName = "#.slowshutter")]
        public virtual Boolean SlowShutter
        {
            get { return m_base.SlowShutter; }
            set { m_base.SlowShutter = value; }
        }

        /// <summary>
        /// Valid range is 0 to 255 inclusive; anything outside throws before the base is touched.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.slowshutterfradjust", MinValue = 0, MaxValue = 255)]
        public virtual Int32 SlowShutterFrAdjust
        {
            get { return m_base.SlowShutterFrAdjust; }
            set
            {
                if (value < 0 || value > 255)
                    throw new Framework.InvalidRangeException();
                m_base.SlowShutterFrAdjust = value;
            }
        }

        /// <summary>
        /// Only 64 to 79 inclusive, sixteen values; for example 63 and 80 both throw.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.sharpness", MinValue = 64, MaxValue = 79)]
        public virtual Int32 Sharpness
        {
            get { return m_base.Sharpness; }
            set
            {
                if (value < 64 || value > 79)
                    throw new Framework.InvalidRangeException();
                m_base.Sharpness = value;
            }
        }

        /// <summary>
        /// Only 67 to 127 inclusive; for example 66 throws and 127 is stored.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.detailenhancement", MinValue = 67, MaxValue = 127)]
        public virtual Int32 DetailEnhancement
        {
            get { return m_base.DetailEnhancement; }
            set
            {
                if (value < 67 || value > 127)
                    throw new Framework.InvalidRangeException();
                m_base.DetailEnhancement = value;
            }
        }

        [Framework.Property(ComponentAttributeName = "#.brightnesssupression", PossibleValues = "BrightnessSupressionValues", IsPossibleValuesDynamic = true)]
        public virtual Int32 BrightnessSupression
        {
            get { return m_base.BrightnessSupression; }
            set
            {
                
                // The integer is turned into text and must match an entry of the list exactly, so
                // 168 is accepted but 170 throws even though it lies between two listed values.
                if (!Framework.Helpers.AttributeValidation.CheckStringPossibleValue(value.ToString(), BrightnessSupressionValues))
                    throw new Framework.InvalidRangeException();
                else
                    m_base.BrightnessSupression = value;
            }
        }

        /// <summary>
        /// Only these eight levels are valid for BrightnessSupression; a subclass can override the
        /// list to change what the setter allows.
        /// </summary>
        public virtual string BrightnessSupressionValues
        {
            get { return "132,151,168,176,184,193,201,255"; }
        }       

        [Framework.Property(ComponentAttributeName = "#.daynight")]
        public virtual Boolean DayNight
        {
            get { return m_base.DayNight; }
            set { m_base.DayNight = value; }
        }

        /// <summary>
        /// Each gain is limited to 0 to 255 inclusive, checked independently of the other gain.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.daynightgain1", MinValue = 0, MaxValue = 255)]
        public virtual Int32 DayNightGain1
        {
            get { return m_base.DayNightGain1; }
            set
            {
                if (value < 0 || value > 255)
                    throw new Framework.InvalidRangeException();
                m_base.DayNightGain1 = value;
            }
        }

        [Framework.Property(ComponentAttributeName = "#.daynightgain2", MinValue = 0, MaxValue = 255)]
        public virtual Int32 DayNightGain2
        {
            get { return m_base.DayNightGain2; }
            set
            {
                if (value < 0 || value > 255)
                    throw new Framework.InvalidRangeException();
                m_base.DayNightGain2 = value;
            }
        }

        [Framework.Property(ComponentAttributeName = "#.sensorformat", PossibleValues = "SensorFormatPossibleValues", IsPossibleValuesDynamic = true)]
        public virtual String SensorFormat
        {
            get { return m_base.SensorFormat; }
            set
            {
                // Only an exact match with SensorFormatPossibleValues passes; calling ToString on
                // a null string throws NullReferenceException rather than InvalidRangeException.
                if (!Framework.Helpers.AttributeValidation.CheckStringPossibleValue(value.ToString(), SensorFormatPossibleValues))
                {
                    throw new Framework.InvalidRangeException();
                }
                else
                {
                    m_base.SensorFormat = value;
                }
            }
        }

        /// <summary>
        /// A single allowed format, so SensorFormat can only ever be set to "1280x960" unless a
        /// subclass overrides this.
        /// </summary>
        public virtual String SensorFormatPossibleValues
        {
            get
            {
                string sensor = "1280x960";
                return sensor;
            }
        }

        #region PTZ

        /// <summary>
        /// Always false, so this sensor never reports itself as usable for PTZ.
        /// </summary>
        public virtual Boolean UseForPtz
        {
            get { return false; }
        }
        #endregion

        /// <summary>
        /// Always false and read-only; there is no setter to enable digital zoom.
        /// </summary>
        [Framework.Property(ComponentAttributeName = "#.digitalzoomenable")]
        public virtual Boolean DigitalZoomEnable
        {
            get { return false; }
        }

        public override string ToString()
        {
            // Uses the input's VideoInputId, lowercased; for example id 3 gives
            // "videoinput_3.sensor". This can differ from the name built in the constructor, which
            // uses the input's ToString.
            return string.Format("videoinput_{0}.sensor", m_base.ReferencedVideoInput().VideoInputId).ToLower();
        }

        /// <summary>
        /// The Precise values are read-only pass-throughs to the base.
        /// </summary>
        public Int32 PreciseZoom
        {
            get { return m_base.PreciseZoom; }
        }

        public Int32 PreciseFocus
        {
            get { return m_base.PreciseFocus; }
        }

        public Int32 PreciseIris
        {
            get { return m_base.PreciseIris; }
        }

        /// <summary>
        /// Always false, since this sensor has no automatic focus or iris control.
        /// </summary>
        public bool CurrentAutoFocus
        {
            get { return false; }
        }

        public bool CurrentAutoIris
        {
            get { return false; }
        }

        /// <summary>
        /// Does nothing, so the caller's valuesList comes back unchanged.
        /// </summary>
        public virtual void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
        }

        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            // A null list means all ten writable image settings. SensorFormat is not among them,
            // so it is sent only when it is named explicitly.
            if (propNameList == null)
            {
                propNameList = new PropertyNameList();
                propNameList.AddPropertyName("Brightness");
                propNameList.AddPropertyName("Mirror");
                propNameList.AddPropertyName("SlowShutter");
                propNameList.AddPropertyName("SlowShutterFrAdjust");
                propNameList.AddPropertyName("DetailEnhancement");
                propNameList.AddPropertyName("Sharpness");
                propNameList.AddPropertyName("BrightnessSupression");
                propNameList.AddPropertyName("DayNight");
                propNameList.AddPropertyName("DayNightGain1");
                propNameList.AddPropertyName("DayNightGain2");
            }
            // The base does the actual transfer for whichever names are in the list.
            m_base.SetConfigToDestination(propNameList);
        }

        #region Implementation of IVideoSensorPan

        /// <summary>
        /// Both queries always return false, which tells callers not to use the zoom, focus, iris
        /// and move methods below, since those throw.
        /// </summary>
        public bool SupportPtzCommand(Services.Core.PtzCommandType Command)
        {
            bool retVal = false;

            return retVal;
        }

        public bool PtzCommandValid(Services.Core.PtzCommandType Command)
        {
            bool retVal = false;

            return retVal;
        }

        #endregion

        #region Implementation of IVideoSensorZoom

        /// <summary>
        /// Zoom is not available on this sensor, with or without a speed.
        /// </summary>
        public void Zoom(Services.Core.PtzZoomCommand Command)
        {
            throw new NotSupportedException();
        }

        public void Zoom(Services.Core.PtzZoomCommand Command, int Speed)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Implementation of IVideoSensorFocus

        /// <summary>
        /// Focus is not available on this sensor, with or without a speed.
        /// </summary>
        public void Focus(Services.Core.PtzFocusCommand Command)
        {
            throw new NotSupportedException();
        }

        public void Focus(Services.Core.PtzFocusCommand Command, int Speed)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Implementation of IVideoSensorIris

        /// <summary>
        /// Iris control is not available on this sensor.
        /// </summary>
        public void Iris(Services.Core.PtzIrisCommand Command)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IVideoSensorFull Members
        #region Zoom/Focus/Iris Methods

        /// <summary>
        /// Combined moves and auto focus or iris toggles throw NotSupportedException, the same as
        /// the single-axis commands.
        /// </summary>
        public void Move(Services.Core.PtzZoomCommand ZoomCommand, int ZoomSpeed, Services.Core.PtzFocusCommand FocusCommand, int FocusSpeed, Services.Core.PtzIrisCommand IrisCommand)
        {
            throw new NotSupportedException();
        }

        public void TriggerFocus()
        {
            throw new NotSupportedException();
        }

        public void SetAutoFocus(bool On)
        {
            throw new NotSupportedException();
        }

        public void SetAutoIris(bool On)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Presets Methods  

        /// <summary>
        /// Numbered presets throw NotSupportedException, unlike the home and reset methods below,
        /// which return silently without doing anything.
        /// </summary>
        public void GotoPreset(int Preset)
        {
            throw new NotSupportedException();
        }

        public void SetPreset(int Preset)
        {
            throw new NotSupportedException();
        }

        public void ClearPreset(int Preset)
        {
            throw new NotSupportedException();
        }

        public void GotoHome()
        {
        }

        public void SetHome()
        {
        }

        public void ClearHome()
        {
        }

        public void Reset()
        {
        }

        #endregion

        #region Privacy Methods
        /// <summary>
        /// No privacy zones: support is false, the count is zero, and SetPrivacyZone ignores its
        /// arguments.
        /// </summary>
        public bool SupportPtzPrivacy()
        {
            return false;
        }

        public void SetPrivacyZone(int Zone, Dictionary<String, object> Commands)
        {
        }

        public int PrivacyZoneCount()
        {
            return 0;
        }
        #endregion

        #region Pan Methods
        /// <summary>
        /// Ignores the requested pan and tilt without raising an error.
        /// </summary>
        public void SetPanTilt(int Pan, int Tilt)
        {
        }
        #endregion

        #region Text Methods

        /// <summary>
        /// No text overlay: support is false, zero lines, and SetSensorText ignores its input.
        /// </summary>
        public bool SupportText()
        {
            return false;
        }

        public int TextLineCount()
        {
            return 0;
        }

        public void SetSensorText(int Line, Dictionary<String, object> Commands)
        {
        }

        #endregion
        #endregion

        /// <summary>
        /// Ignores the position request, whether relative or absolute.
        /// </summary>
        public void GotoPosition(bool relative, Dictionary<Services.Media.Common.VideoSensorCommand, int> Values)
        {
        }


    }
    #endregion
}
