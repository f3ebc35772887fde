/*
 * Models a temperature sensor that exposes one read-only integer property. The constructor
 * registers the "Temperature" property, registers the object with the service manager, then
 * fetches the current readings for its sensor type and runs them through UpdateSensoryData so the
 * value is set at once. Each update passes the list to the base class first, then takes its first
 * remaining entry.
 */
using System;
using System.Collections.Generic;

using Ion;
using Helpers = Ion.Framework.Helpers;
using IonFramework = Ion.Framework;
using Hardware = Ion.Framework.Core.Hardware;
using Alarms = Ion.Framework.Core.Alarms;
using ServiceManager = Ion.Framework.Core.ServiceManager;
using SensoryDeviceManager = Ion.Framework.Core.SensoryDeviceManager;

namespace Ion.Services.Core {
    public class TemperatureSensor : BaseSensoryDevice {

        /// <summary>
        /// Last reading; stays 0 until a list with at least one remaining entry arrives.
        /// </summary>
        int m_temperature = 0;
        public TemperatureSensor()
            : base("system.temperaturesensor", "TemperatureSensor", SensoryDeviceManager.SensorType.Temperature) {

            { // register properties
                AddPropertyRegInfo("Temperature");
            }
            { // register this object with ServiceManager
                ServiceManager.GetInstance().RegisterComponentAttributes(this);
            }
            IonFramework.Helpers.VariantList valist = new Helpers.VariantList();
            SensoryDeviceManager.GetSensorData(m_SensorType, ref (valist));
            UpdateSensoryData(ref valist);
        }

        public override void UpdateSensoryData(ref Helpers.VariantList vaList) {
            base.UpdateSensoryData(ref vaList);

            // The entry is removed from the by-reference list, so [23] sets 23 and leaves it
            // empty; an empty list keeps the previous value.
            if (vaList.Count >= 1) {
                m_temperature = vaList[0].Int32;
                vaList.RemoveRange(0, 1);
            }
        }


        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.temperature",
                                        ReadOnly = true,
                                        IsPublic = true,
                                        IsExportable = false,
                                        ReadAccess = 4,
                                        HttpServiceName = "system",
                                        ServiceName = "SystemService",
                                        IsCodeDefined = true)]
        public virtual int Temperature {
            get { return m_temperature; }
        }

        /// <summary>
        /// Calibration strings are not parsed; null is returned for any input.
        /// </summary>
        protected override List<int> ParseCalibration(string CalibrationString) {
            return null;
        }
    }
}
