/*
 * Shared base for sensors that report three axis values plus a calibration flag set by the device.
 * UpdateSensoryData takes the shared lock, lets the base record timestamps, copies the axes from a
 * SensorData3AxisVector and, when the reported flag changes, fires a configuration-changed event
 * for the "iscalibrated" property. The axis getters read their fields under the same lock.
 * GetSample joins the axes with the sampling rate, the unit from the overridable MeasuringUnit and
 * the calibration flag into one semicolon-separated line.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using System;
using System.Collections.Generic;
using Ion.Services.Core.Common;

namespace Ion.Services.Core
{
    public abstract class Base3AxisVector : BaseSensoryDevice
    {
        #region In members
        /// <summary>
        /// These axis fields are written only inside UpdateSensoryData while m_LockObject is held,
        /// and they read 0.0 until the first vector sample arrives.
        /// </summary>
        protected double m_XData = 0.0;
        protected double m_YData = 0.0;
        protected double m_ZData = 0.0;

        // 'm_IsCalibrated' is the parameter that user see and expects about this sensor being calibrated.
        protected bool m_IsCalibrated = false;
        #endregion

        #region [Constructor / Destructor]
        /// <summary>
        /// The base constructor runs first: it loads or creates the configuration and may apply a
        /// stored calibration, all before the axis properties are registered here.
        /// </summary>
        protected Base3AxisVector(string InstanceName,string CfgId, SensoryDeviceManager.SensorType Sensor) :
            base(InstanceName,CfgId, Sensor)
        {

            // Registering all properties to the base data object
            // Here we just register the other (DataFrame specific) properties to 
            // the list - so that the access methods will know about them.
            base.AddPropertyRegInfo("XData");
            base.AddPropertyRegInfo("YData");
            base.AddPropertyRegInfo("ZData");
        }

        #endregion

        #region [Plain Properties (non-Ion.Framework.Ampp Properties)]
        #endregion

        #region [Ampp Properties]

        #endregion

        #region [Methods]
        #endregion

        #region [Static Methods]
        #endregion

        #region [Event Handlers]
        #endregion

        #region BaseSensoryDevice

        /// <summary>
        /// base.UpdateSensoryData takes m_LockObject again. C# locks are re-entrant on the same
        /// thread, so there is no deadlock, and timestamps and axes change inside one critical
        /// section.
        /// </summary>
        public override void UpdateSensoryData(ISensorData data)
        {
            lock (m_LockObject)
            {
                base.UpdateSensoryData(data);
                // Data of any other type only advances the timestamps and sample counter, and the
                // axes keep their previous values.
                SensorData3AxisVector vectorData = data as SensorData3AxisVector;
                if (vectorData != null)
                {
                    m_XData = vectorData.XAxis;
                    m_YData = vectorData.YAxis;
                    m_ZData = vectorData.ZAxis;
                    // The event fires only on a transition, for example false to true, and not on
                    // every sample.
                    if (vectorData.IsCalibrated != m_IsCalibrated)
                    {
                        m_IsCalibrated = vectorData.IsCalibrated;

                        // if the sensor instance is calibrated, tell anybody who wanna know
                        PropertyDescription prop = ServiceManager.GetInstance().GetPropertyDescription(string.Format("{0}.iscalibrated", ComponentName));
                        // If no description is registered under "<ComponentName>.iscalibrated",
                        // the flag still updates but no event is fired.
                        if (prop != null)
                        {
                            EventManagerArgs eMgrArgs = new EventManagerArgs(this.ToString());
                            // The change list holds one entry describing the IsCalibrated property
                            // of this instance.
                            eMgrArgs["ChangedList"] = new List<Ion.Framework.Helpers.ConfigurationChangedInfo>() 
                            { new Ion.Framework.Helpers.ConfigurationChangedInfo() { Instance = this, PropInfo = prop.PropertyInfo, AttributeName = prop.AlternateName , PropertyName = prop.PropertyInfo.Name } };
                            
                            EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", eMgrArgs);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// The base returns an empty unit, so a subclass that does not override it leaves the unit
        /// field of the sample empty.
        /// </summary>
        public virtual string MeasuringUnit
        {
            get
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Produces a line such as "magnetometer;50.00;12.5;-3;40;nT;True". GetSampleBase also
        /// resets the sampling-rate window, so each call measures the rate since the previous call.
        /// </summary>
        public override string GetSample()
        {
            return String.Format("{0};{1};{2};{3};{4};{5}", GetSampleBase(), XData, YData, ZData, MeasuringUnit,IsCalibrated);
        }

        /// <summary>
        /// This replaces the base rule, where a non-empty CalibrationData counts as calibrated,
        /// with the flag last reported by the device. A stored calibration string alone does not
        /// make this true.
        /// </summary>
        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.iscalibrated"
            , ReadOnly = true
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public override bool IsCalibrated
        {
            get
            {
                return m_IsCalibrated;
            }
        }

        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.xdata"
            , ReadOnly = true
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual double XData
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_XData;
                }
            }
        }

        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.ydata"
            , ReadOnly = true
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual double YData
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_YData;
                }
            }
        }

        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.zdata"
            , ReadOnly = true
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual double ZData
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_ZData;
                }
            }
        }

        #endregion


    }
}
