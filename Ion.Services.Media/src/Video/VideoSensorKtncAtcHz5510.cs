/*
 * Specializes the inherited sensor class for this camera: it drops four property registrations
 * when sensor control is on, replaces the white balance, wide dynamic range, defog and gain limit
 * possible-value strings with fixed text, and reports no temperature. SetConfigToDestination and
 * GetConfigFromDestination each build a default list only when handed null. The set path then
 * passes the list to the base class, and the get path passes it to
 * m_base.GetStatusFromDestination. Because HasTemperature is false, TEMPERATURE never enters the
 * default read list.
 */
using Ion.Framework;
using Ion.Framework.Core;
using System.Collections.Generic;
namespace Ion.Services.Media.Video
{
    public class VideoSensorKtncAtcHz5510 : VideoSensorSonyFcbEv7100
    {
        public VideoSensorKtncAtcHz5510(VideoSensorBase videoSourceBase)
            :
            base(videoSourceBase)
        {
            // Removal happens only while sensor control is on. With NoSensorControl set, every
            // registration inherited from the base constructor stays in place.
            if (!m_base.NoSensorControl)
            {
            RemovePropertyRegInfo("WDBrightLevel"); 
            RemovePropertyRegInfo("WDBrightCompensation"); 
            RemovePropertyRegInfo("WDBrightCompensationLevel"); 
            RemovePropertyRegInfo("Temperature"); 
            }
        }

        public override string WhiteBalancePossibleValues
        {
            get
            {
                #region valid_white_balance
              
                // A literal comma-separated list, so each entry must match exactly the strings
                // that other code compares against.
                return "auto,indoor,outdoor,trigger";

                #endregion
            }
        }

        public override string WideDynamicRangePossibleValues
        {
            get
            {
                return "on,off";
            }
        }

        public override string DefogPossibleValues
        {
            get
            {
                return "off,low,mid,high";
            }
        }

        public override string GainLimitPossibleValues
        {
            get
            {
                // A range written as text ("0 - 15") rather than a comma list of allowed values.
                return "0 - 15";
            }
        }

        protected override bool HasTemperature
        {
            // False here makes GetConfigFromDestination leave TEMPERATURE out of its default read
            // list.
            get { return false; }
        }

        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            // A null list means everything should be sent. The full list is built only when sensor
            // control is on; otherwise an empty list goes to the base class.
            if (propNameList == null)
            {
                propNameList = new PropertyNameList();
                if (!NoSensorControl)
                {
                    propNameList.AddPropertyName("SensorFormat");
                    propNameList.AddPropertyName("Mirror");
                    propNameList.AddPropertyName("AutoICR");
                   propNameList.AddPropertyName("ICR"); 
                    propNameList.AddPropertyName("AutoICRThresholdLevel");
               propNameList.AddPropertyName("WhiteBalance"); 
                  propNameList.AddPropertyName("AutomaticExposure"); 
                     propNameList.AddPropertyName("AutoFocus"); 
                     propNameList.AddPropertyName("UseTransparentSerialPort"); 
                     propNameList.AddPropertyName("DigitalZoomEnable"); 
                   propNameList.AddPropertyName("ZoomLevel"); 
                    // DigitalZoomLevel is added only when DigitalZoomEnable is currently true, so
                    // a disabled digital zoom never has its level pushed.
                    if (DigitalZoomEnable)
                    {
                         propNameList.AddPropertyName("DigitalZoomLevel"); 
                    }
                    propNameList.AddPropertyName("Defog");
                propNameList.AddPropertyName("WideDynamicRange"); 
                propNameList.AddPropertyName("NoiseReduction"); 
                propNameList.AddPropertyName("HighSensitivity"); 
                      propNameList.AddPropertyName("ColorGain"); 
                      propNameList.AddPropertyName("BacklightCompensation"); 
                }
            }

            // The base class receives either the caller's list unchanged or the list built above.
            base.SetConfigToDestination(propNameList);
        }

         public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            try
            {                
                // Under the emulator nothing is read. valuesList returns untouched, so a caller
                // that passed null still holds null afterwards.
                if (ConfigurationSettings.GetInstance().IsEmulator)
                {
                    return;
                }

                 // Only a null list gets the default keys; a caller-supplied list is passed on as
                 // given. Each default key starts with a null value.
                 if (valuesList == null)
                {
                    valuesList = new Dictionary<MediaProviderRpcSensorConfig, object>();
                    valuesList.Add(MediaProviderRpcSensorConfig.ZOOM_LEVEL, null);
                    valuesList.Add(MediaProviderRpcSensorConfig.DIGITAL_ZOOM_LEVEL, null);                    
                   valuesList.Add(MediaProviderRpcSensorConfig.FOCUS_LEVEL, null);
                    valuesList.Add(MediaProviderRpcSensorConfig.IRIS_LEVEL, null);
                    valuesList.Add(MediaProviderRpcSensorConfig.SHUTTER_SPEED, null);
                    valuesList.Add(MediaProviderRpcSensorConfig.GAIN_LEVEL, null);
                    if (HasTemperature)
                    {
                        valuesList.Add(MediaProviderRpcSensorConfig.TEMPERATURE, null);
                    }
                }

                m_base.GetStatusFromDestination(valuesList);
            }
            catch (System.Exception)
            {
                // The exception is rethrown unchanged, so failures reach the caller with their
                // original stack trace.
                throw;
            }

        }
        

    }
}
