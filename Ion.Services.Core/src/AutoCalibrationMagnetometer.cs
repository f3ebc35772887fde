/*
 * Magnetometer sensor whose calibration string can also arrive at runtime through the event bus.
 * The constructor registers the component's properties and subscribes the instance to the event
 * manager, and Dispose unsubscribes it before the base teardown runs. When a
 * "System/SensorCalibration" event names the magnetometer type, the handler assigns the data to
 * CalibrationData and then persists the configuration. The CalibrationData setter runs
 * ParseCalibration and throws on a rejected string, so only accepted strings reach Persist. The
 * handler only stores and persists the string; sending values to the hardware is left to
 * ApplyCalibration.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;

namespace Ion.Services.Core
{
    #region ApiObject

    public class AutoCalibrationMagnetometer :  Base3AxisVector, IEventSubscribers
    {
        #region [Constructor / Destructor]

        /// <summary>
        /// The instance name and configuration id are the same as in Magnetometer and
        /// NoCalMagnetometer, so all three read and write one "Magnetometer" configuration record.
        /// </summary>
        public AutoCalibrationMagnetometer() : 
            base("system.magnetometer","Magnetometer",SensoryDeviceManager.SensorType.MAGNETOMETER)
        {
            base.AddPropertyRegInfo("IsCalibrated");
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
            // The matching Unregister call is in Dispose, which must run before the instance is
            // dropped so the event manager stops delivering calibration events to it.
            EventManager.GetInstance().Register(this); // Register for configuration update events
        }

        public override void Dispose()
        {
            EventManager.GetInstance().Unregister(this); // Unregister from configuration update events
            base.Dispose();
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
        public override string MeasuringUnit
        {
            get
            {
                return "nT";
            }
        }

        #endregion




        #region IEventSubscribers Members

        [EventSubscriber("System/SensorCalibration")]
        public void SensorCalibration(object sender, string topicName, EventArgs e)
        {
            try
            {
                EventManagerArgs eVal = e as EventManagerArgs;
                // If e is not an EventManagerArgs, eVal is null and the indexer access throws. A
                // non-numeric "type" value makes Convert.ToInt32 throw. Either case ends in the
                // catch below.
                Ion.Framework.Core.SensoryDeviceManager.SensorType sensorType = (SensoryDeviceManager.SensorType)Convert.ToInt32(eVal["type"]);
                string calibrationData = Convert.ToString(eVal["data"]);
                if (sensorType == Ion.Framework.Core.SensoryDeviceManager.SensorType.MAGNETOMETER)
                {
                    IonLogger.GetInstance().Log(TraceModule.TRACE_NATIVE_ION_CORE_SERVICE, TraceLevel.LEVEL_INFO, "SensorCalibration got calibration data '{0}'", calibrationData);
                    // The setter throws InvalidRangeException when ParseCalibration returns null,
                    // which skips Persist. An empty string passes validation and clears the stored
                    // calibration.
                    this.CalibrationData = calibrationData;
                    // persist the changes on the platform Config
                    m_Configuration.Persist();
                }
                else
                {                    
                    IonLogger.GetInstance().Log(TraceModule.TRACE_NATIVE_ION_CORE_SERVICE, TraceLevel.LEVEL_INFO, "SensorCalibration got calibration for unknown sensor {0}", sensorType);
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a rejected calibration string, is only logged at info
                // level and not rethrown, so the event publisher never learns the update failed.
                IonLogger.GetInstance().Log(TraceModule.TRACE_NATIVE_ION_CORE_SERVICE, TraceLevel.LEVEL_INFO, "SensorCalibration exception : " + ex.ToString());
            }            
        }

        /// <summary>
        /// Returns the same single topic and handler that the attribute on SensorCalibration
        /// declares.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            List<EventSubscriberAttribute> subscriberAttributes = new List<EventSubscriberAttribute>()
                { new EventSubscriberAttribute("System/SensorCalibration", SensorCalibration),
                };

            return subscriberAttributes.GetEnumerator();
        }

        /// <summary>
        /// Returns the six values for a valid string, an empty list for an empty string, and null
        /// otherwise. For example "-300;300;-250;250;-400;400" gives six ints, while "10;5;0;1;0;1"
        /// gives null because 10 &gt; 5.
        /// </summary>
        protected override List<int> ParseCalibration(string CalibrationString)
        {
            List<int> retVal = null;
            List<int> calibrationList = new List<int>();
            // An empty string splits into one empty part, so it fails the count check and is
            // handled by the else-if branch below.
            String[] parts = CalibrationString.Split(TOKEN_CHAR);
            if (parts.Length == 6)
            {
                bool retvalid = true;
                for (int i = 0; i < parts.Length; i++)
                {
                    int res;
                    if (Int32.TryParse(parts[i], out res))
                    {
                        calibrationList.Add(res);
                    }
                    else
                    {
                        retvalid = false;
                    }
                }
                if (retvalid == true)
                {
                    // Each pair (0,1), (2,3), (4,5) must be non-decreasing. Equal values such as
                    // "0;0;0;0;0;0" pass.
                    if (calibrationList[0] > calibrationList[1]
                        || calibrationList[2] > calibrationList[3]
                        || calibrationList[4] > calibrationList[5])
                    {
                        retvalid = false;
                    }
                }
                if (retvalid == true)
                {
                    retVal = calibrationList;
                }
            }
            else if (String.IsNullOrEmpty(CalibrationString) == true)
            {
                retVal = calibrationList;
            }

            return retVal;
        }
        #endregion
    }
    #endregion
}
