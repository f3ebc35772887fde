/*
 * Extends the inherited sensor with a day/night mode and a table-driven shutter speed, and
 * implements IVideoSensorDayNight on top of the DayNightMode property. The DayNightMode setter
 * validates the string against the day and night values before storing it in m_base.
 * SetDayNightMode maps the enum to that string and pushes only that one property to the device.
 * ShutterSpeed converts between the text keys of m_ShutterSpeedLut and the integer held in m_base.
 * The default set and get lists are short fixed lists, and VARIABLE_FRAMERATE is added to the
 * inherited features.
 */
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    public class VideoSensorKtncKt1080 : VideoSensorSonyFcbMa132, IVideoSensorDayNight
    {
        public VideoSensorKtncKt1080(VideoSensorBase videoSensorBase)
            :
            base(videoSensorBase)
        {
            // Registers the two properties this class adds beyond the inherited ones.
            this.AddPropertyRegInfo("DayNightMode");
            this.AddPropertyRegInfo("ShutterSpeed");
        }

        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                // OR adds VARIABLE_FRAMERATE while keeping every inherited feature bit.
                return (base.SupportedImagingFeatures | ImagingFeatures.VARIABLE_FRAMERATE);
            }
        }

        public override string SensorFormatPossibleValues
        {//Possible Sensor Format
            get
            {
                return String.Format("{0},{1},{2},{3},{4},{5}",
                    SensorFormats.Format720p30,
                    SensorFormats.Format720p25,
                    SensorFormats.Format720p,
                    SensorFormats.Format720p50,
                    SensorFormats.Format1080p30,
                    SensorFormats.Format1080p25
                    );
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.daynightmode",
        PossibleValues = "DayNightModePossibleValues", IsPossibleValuesDynamic = true,
       ReadAccess = IonRole.Poweruser,
       WriteAccess = IonRole.Poweruser,
       HttpServiceName = "media",
       ServiceName = "VideoInputManagerService")]
        public virtual string DayNightMode//alias for backlight properly from defn
        {
            get
            {
                return m_base.DayNightMode;
            }
            set
            {
                // Any string outside the two day/night values is rejected before m_base is
                // touched.
                if (!AttributeValidation.CheckStringPossibleValue(value.ToString(), DayNightModePossibleValues))
                {
                    throw new InvalidRangeException();
                }
                m_base.DayNightMode = value;
            }
        }

        public virtual string DayNightModePossibleValues
        {
            get
            {
                return String.Format("{0},{1}"
                    ,VideoSensorDayNightModeValues.Day,
                    VideoSensorDayNightModeValues.Night
                    );//"day, night"
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.shutterspeed",
       PossibleValues = "ShutterSpeedPossibleValues", IsPossibleValuesDynamic = true,
           ReadAccess = IonRole.Poweruser,
           WriteAccess = IonRole.Poweruser,
           HttpServiceName = "media",
           ServiceName = "VideoInputManagerService")]
        public override string ShutterSpeed
        {
            get
            {
                // Fallback value. If no table entry has the integer stored in m_base, First
                // throws, the empty catch swallows the exception, and "1/1000" is returned. If
                // several keys share that integer, the first one enumerated wins.
                string sSpd = "1/1000";
                try //m_ShutterSpeedLut
                {
                    sSpd = m_ShutterSpeedLut.Where((kvp) => {return kvp.Value == m_base.ShutterSpeed ;}).Select((kvp) => {return kvp.Key;}).First();
                }
                catch
                {
                }
                return sSpd;
            }
            set
            {
                // Only exact keys of m_ShutterSpeedLut are accepted; the key's integer, not the
                // text, is what m_base stores.
                if (!m_ShutterSpeedLut.ContainsKey(value))
                {
                    throw new InvalidRangeException();
                }

                m_base.ShutterSpeed = m_ShutterSpeedLut[value];
            }
        }

        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            // A null list means everything should be sent, so this fixed set of seven properties
            // is used instead.
            if (propNameList == null)
            {
                propNameList = new PropertyNameList();
                propNameList.AddPropertyName("SensorFormat");
                propNameList.AddPropertyName("Mirror");
                propNameList.AddPropertyName("WhiteBalance");
                propNameList.AddPropertyName("AutomaticExposure");
                propNameList.AddPropertyName("ZoomLevel");
                propNameList.AddPropertyName("ImageStabilization");
                propNameList.AddPropertyName("DayNightMode");
            }

            base.SetConfigToDestination(propNameList);
        }

        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            try
            {

                // By default only the zoom and gain levels are requested; a caller-supplied list
                // is passed on unchanged.
                if (valuesList == null)
                {
                    valuesList = new Dictionary<MediaProviderRpcSensorConfig, object>();
                    valuesList.Add(MediaProviderRpcSensorConfig.ZOOM_LEVEL, null);
                    valuesList.Add(MediaProviderRpcSensorConfig.GAIN_LEVEL, null);
                }
                m_base.GetStatusFromDestination(valuesList);
            }
            catch (System.Exception)
            {
                // Rethrown unchanged, keeping the original stack trace.
                throw;
            }

        }

        public void SetDayNightMode(VideoSensorDayNightMode mode)
        {//  false is day  (and hence pass false as value to fnc)

            // Any mode other than Day maps to the night string. The DayNightMode setter validates
            // it first, and then only DayNightMode is sent, through base.SetConfigToDestination,
            // which bypasses this class's override.
            this.DayNightMode = ((mode == VideoSensorDayNightMode.Day)? VideoSensorDayNightModeValues.Day: VideoSensorDayNightModeValues.Night);
            PropertyNameList propListDay = new PropertyNameList();
            propListDay.AddPropertyName("DayNightMode");
            base.SetConfigToDestination(propListDay);
        }

        public VideoSensorDayNightMode GetDayNightMode()//leave as 0 default artificially
        {
            // Day is the default, so a stored string matching neither value reports Day.
            // String.Compare here is case-sensitive.
            VideoSensorDayNightMode retVal = VideoSensorDayNightMode.Day;
            if (String.Compare(this.DayNightMode, VideoSensorDayNightModeValues.Day) == 0)
            {
                retVal = VideoSensorDayNightMode.Day;  //no confujsion with lib
            }
            else if(String.Compare(this.DayNightMode, VideoSensorDayNightModeValues.Night) == 0)
            {
                retVal = VideoSensorDayNightMode.Night; //no confujsion with lib
            }
            return retVal;
        }

    }
}
