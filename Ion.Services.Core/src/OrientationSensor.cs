/*
 * Orientation sensor that tracks pan, tilt and roll angles, the angle type and a calibration flag
 * reported by the device. UpdateSensoryData takes the shared lock, lets the base record
 * timestamps, copies the fields from a SensorDataOrientation and fires a configuration-changed
 * event for "iscalibrated" whenever the reported flag flips. The getters read the fields under the
 * same lock. GetSample writes the angles, a fixed unit word and the flag, together with the
 * sampling rate, into one semicolon-separated line. Calibration strings are not accepted.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using System;
using System.Collections.Generic;
using System.Transactions;
using Ion.Services.Core.Common;

namespace Ion.Services.Core
{
    #region ApiObject

    public class OrientationSensor : BaseSensoryDevice
    {
        #region In members
        protected double m_pan = 0.0f;
        protected double m_tilt = 0.0f;
        protected double m_roll = 0.0f;
        /// <summary>
        /// This flag belongs to this class and is independent of the base rule based on
        /// CalibrationData. It stays false until the device reports otherwise.
        /// </summary>
        protected bool m_IsCalibrated = false;
        /// <summary>
        /// The angle type stays at its invalid value until the first orientation sample arrives.
        /// </summary>
        protected AngleType m_angleType = AngleType.ORIENTATION_ANGLES_TYPE_INVALID;
        #endregion

        #region [Constructor / Destructor]

        public OrientationSensor() : 
            base("system.orientationsensor","OrientationSensor",SensoryDeviceManager.SensorType.ORIENTATION)
        {
            base.AddPropertyRegInfo("AngleType");
            base.AddPropertyRegInfo("Pan");
            base.AddPropertyRegInfo("Tilt");
            base.AddPropertyRegInfo("Roll");
            base.AddPropertyRegInfo("IsCalibrated");
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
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

        public override void UpdateSensoryData(ISensorData data)
        {
            lock (m_LockObject)
            {
                // The base call takes the same re-entrant lock. Data that is not
                // SensorDataOrientation updates only the timestamps and leaves the angles
                // unchanged.
                base.UpdateSensoryData(data);
                SensorDataOrientation orientationData = data as SensorDataOrientation;
                if (orientationData != null)
                {
                    // This is a plain cast with no range check, so a raw number with no matching
                    // AngleType member passes through unchanged.
                    m_angleType = (AngleType)orientationData.AngleType;
                    m_pan = orientationData.Pan;
                    m_tilt = orientationData.Tilt;
                    m_roll = orientationData.Roll;
                    // The event fires only when the reported flag changes, not on every sample.
                    if (orientationData.IsCalibrated != m_IsCalibrated)
                    {
                        m_IsCalibrated = orientationData.IsCalibrated;
                        // if the sensor instance is calibrated, tell anybody who wanna know
                        PropertyDescription prop = ServiceManager.GetInstance().GetPropertyDescription(string.Format("{0}.iscalibrated", ComponentName));
                        // If no "<ComponentName>.iscalibrated" description is registered, the flag
                        // still changes but no event is fired.
                        if (prop != null)
                        {
                            EventManagerArgs eMgrArgs = new EventManagerArgs(this.ToString());
                            eMgrArgs["ChangedList"] = new List<Ion.Framework.Helpers.ConfigurationChangedInfo>() 
                            { new Ion.Framework.Helpers.ConfigurationChangedInfo() { Instance = this, PropInfo = prop.PropertyInfo, AttributeName = prop.AlternateName , PropertyName = prop.PropertyInfo.Name } };
                            
                            EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", eMgrArgs);
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Method returns the latest sample of the sensor data it represents
        /// </summary>
        public override string GetSample()
        {
            // The unit field is the literal word "degree", independent of the MeasuringUnit
            // property below. An example line is "orientation;25.00;10.5;-2;0;degree;False".
            // GetSampleBase also resets the sampling-rate window.
            return String.Format("{0};{1};{2};{3};degree;{4}", GetSampleBase(), Pan, Tilt, Roll,IsCalibrated);
        }

        /// <summary>
        /// Reports the flag from the device instead of the base rule, where a non-empty
        /// CalibrationData counts as calibrated.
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
                ComponentAttributeName = "#.angletype"
            , ReadOnly = true
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual AngleType AngleType
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_angleType;
                }
            }
        }
        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.pan"
            , ReadOnly = true
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual double Pan
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_pan;
                }
            }
        }

        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.tilt"
            , ReadOnly = true
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual double Tilt
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_tilt;
                }
            }
        }

        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.roll"
            , ReadOnly = true
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual double Roll
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_roll;
                }
            }
        }

        /// <summary>
        /// BaseSensoryDevice declares no MeasuringUnit, so this is a new member rather than an
        /// override, and GetSample does not read it.
        /// </summary>
        public virtual string MeasuringUnit
        {
            get
            {
                return "deg";
            }
        }
        #endregion

        /// <summary>
        /// Returning null makes every CalibrationData write throw InvalidRangeException and makes
        /// ApplyCalibration return false.
        /// </summary>
        protected override List<int> ParseCalibration(string CalibrationString)
        {
            return null;
        }

    }
    #endregion
}
