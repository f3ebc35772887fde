/*
 * Exposes a video input's sensor temperature as a temperature sensor. The constructor registers
 * the instance with the service named TemperatureManagerService, and RegisterDataObject later
 * assigns the API id and publishes the Temperature and TemperatureSensorId properties as component
 * attributes. Both properties read through virtual getters, so a subclass can change where the
 * reading and the id come from. Remove undoes the attribute registration, while Refresh and
 * Persist return empty lists and no configuration is offered.
 */
using System.Collections.Generic;
using System.IO;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Services.Core.Common;

using Ion.Services.Media.Video;

namespace Ion.Services.Media.VideoInput
{
    /// <summary>
    ///     Represents the sensor temperature of the pipeline responsible for ISP processing
    /// </summary>
    public class VideoTemperatureSensor : ApiObject, ITemperatureSensor
    {
        /// <summary>
        /// Unit in which video sensor temperatures are published.
        /// </summary>
        public const string VIDEO_TEMPERATURE_UNIT_OF_MEASUREMENT = "\u00B0C";

        private readonly VideoSensorCommon m_VideoSensorCommon;
        /// <summary>
        /// Holds -1 until RegisterDataObject assigns the id, so ApiName reads
        /// "temperaturesensor_-1" before registration.
        /// </summary>
        private int m_ApiId = -1;

        public VideoTemperatureSensor(VideoSensorCommon videoSensorBase)
        {
            m_VideoSensorCommon = videoSensorBase;
            IsUsed = true;
            // The sensor registers itself with the temperature manager as soon as it is
            // constructed.
            var temperatureSensorService = (ServiceManager.GetInstance().GetService("TemperatureManagerService") as ITemperatureManagerService);
            temperatureSensorService.RegisterSensor(this);
        }

        /// <summary>
        /// Component name built from the API id; for example, apiId 3 gives "temperaturesensor_3".
        /// </summary>
        private string ApiName { get { return ("temperaturesensor_" + ApiId); } }

        #region ITemperatureSensor Members

        public int ApiId
        {
            get { return m_ApiId; }
            private set { m_ApiId = value; }
        }

        public bool IsUsed { get; }

        public virtual bool HasConfiguration
        {
            get { return false; }
        }

        #endregion

        [PropertyAttribute(
            ComponentAttributeName = "#.temperaturesensorid",
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "TemperatureManagerService")]
        public string TemperatureSensorId { get { return GetTemperatureSensorId(); } }

        [PropertyAttribute(
            ComponentAttributeName = "#.temperature",
            MeasuringUnit = "\u00B0C",
            ReadAccess = IonRole.User,
            HttpServiceName = "system",
            ServiceName = "TemperatureManagerService")]
        public double Temperature { get { return GetTemperature(); } }

        public virtual double GetTemperature()
        {
            // The base reading comes straight from the shared video sensor object.
            return  m_VideoSensorCommon.Temperature; 
        }

        protected virtual string GetTemperatureSensorId()
        {
            // The id is made unique per video input by appending that input's unique id.
            return "VideoSensorTemperature_" + m_VideoSensorCommon.VideoInputUniqueId;
        }

        #region IApiObject Members
        
        public void RegisterDataObject(int apiId, ITemperatureSensorConfiguration temperatureSensorConfiguration = null)
        {
            // ApiId must be set before ComponentName, because ApiName is computed from it.
            ApiId = apiId;

            AddPropertyRegInfo("Temperature");
            AddPropertyRegInfo("TemperatureSensorId");
            ComponentName = ApiName;
            IncludeBoardId = false;
            // Registration publishes the two properties added above under ComponentName, without a
            // board id.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        public void UpdateDefaultValues(IConfiguration configuration)
        {
        }

        public override string ToString()
        {
            return TemperatureSensorId;
        }

        #endregion

        #region IAttribute Members
        
        public List<PropertyDescription> Refresh(PropertyNameList propertyNames)
        {
            return new List<PropertyDescription>();
        }

        public List<PropertyDescription> Persist(PropertyNameList propertyNames)
        {
            return new List<PropertyDescription>();
        }
        #endregion

        #region IDatabase Members
        public void Export(StreamWriter writer, bool memory)
        {
            HWTemperatureSensor.Export(this, writer, memory);
        }
        #endregion

        #region ICalibratable Members
        public bool Remove()
        {
            // This is the counterpart of RegisterComponentAttributes in RegisterDataObject, and it
            // always reports success.
            ServiceManager.GetInstance().UnregisterComponentAttributes(this);
            return true;
        }

        #endregion
    }
}
