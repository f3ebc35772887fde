using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Core.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Transactions;
using Ion.Services.Core.Common;

namespace Ion.Services.Core
{
    /// <summary>
    /// A base Sensory Data type.
    /// </summary>
    public abstract class BaseSensoryDevice : DataObject, ISensor, IDisposable
    {
        #region [Consts]

        // used in bytearray parsing tokenising
        protected const char TOKEN_CHAR = ';';

        // name of calibration data property
        private const string CALIBRATION_DATA_STR = "CalibrationData";

        #endregion

        #region [In members]


        /// <summary>
        /// One lock guards every reading field and the sampling-rate counters; subclasses take the
        /// same lock so base fields and subclass fields change together.
        /// </summary>
        protected readonly object m_LockObject = new object();

        // Timestamp as counted by the device
        private UInt64 m_Timestamp = 0;

        // Monotonic timestamp of the individual sensor  (i.e. time in microseconds since boot)
        private UInt64 m_MonotonicTimestamp = 0;

        // UTC timestamp of the time at GMT
        private DateTime m_EventTime = DateTime.MinValue;

        // last registered timestamp used for sampling rate
        private UInt64 m_LastTimestamp = 0UL;

        // Counter holding data sampling count. Reset 1. element and reset before every retrieval of sample rate
        private uint m_Count = 1U;
        // Type of sensor - this is forwarded to this object from its derived class
        protected SensoryDeviceManager.SensorType m_SensorType = 0;

        #endregion

        #region [Constructor / Destructor]

        /// <summary>
        /// Configuration has to be loaded before ApplyCalibration below, because CalibrationData
        /// reads it.
        /// </summary>
        protected BaseSensoryDevice(string InstanceName, string CfgId, SensoryDeviceManager.SensorType Sensor)
            : base(InstanceName, false) // we call the other constructor version only, because we don't wanna rollout and save immediately. We wanna hook up base property accessors first
        {
            // store in stuff we allready know
            m_SensorType = Sensor;

            // get platform configuration
            // and get the related configuration object.
            m_Configuration = GetConfiguration(CfgId, Sensor);

            // Registering all properties to the base data object
            // Here we just register the other (DataFrame specific) properties to 
            // the list - so that the access methods will know about them.
            base.AddPropertyRegInfo("SensorType");
            base.AddPropertyRegInfo("Timestamp");
            base.AddPropertyRegInfo("EventTime");
            base.AddPropertyRegInfo("MonotonicTimestamp");

            // optimisation to avoid unnecessary parsing, if no calibration on startup 
            if (!String.IsNullOrWhiteSpace(CalibrationData))
            {                
                // if calibration data is specified, after hooking on to the properties, let's do the calibration from config
                ApplyCalibration();
            }

        }

        #endregion

        #region [Plain Properties (non-Ion.Framework.Ampp Properties)]
        #endregion

        #region [Ampp Properties]
        /// <summary>
        /// The sensor type 
        /// </summary>
        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.sensortype"
            , ReadOnly = true
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual SensoryDeviceManager.SensorType SensorType
        {
            get
            {
                return m_SensorType;
            }
        }

        /// <summary>
        /// Internal timestamp counter in 100ns - it is not necessarily start from 0 time at BIOS init  
        /// </summary>
        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.timestamp"
            , ReadOnly = true
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual UInt64 Timestamp
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_Timestamp;
                }
            }
        }

        /// <summary>
        /// UTC timestamp of the time at GMT.
        /// </summary>
        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.eventtime"
            , ReadOnly = true
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual string EventTime
        {
            get
            {
                lock (m_LockObject)
                {
                    // the format here is designed to match the iso 8601 in an accepted way, http://en.wikipedia.org/wiki/ISO_8601#Combined_date_and_time_representations
                    return m_EventTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
                }
            }
        }

        /// <summary>
        /// Internal timestamp in microseconds (us) since boot
        /// </summary>
        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.monotonictimestamp"
            , ReadOnly = true
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual UInt64 MonotonicTimestamp
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_MonotonicTimestamp;
                }
            }
        }

        /// <summary>
        /// Whether the specific sensor is calibrated or not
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
        public virtual bool IsCalibrated
        {
            get
            {
                // A non-empty stored calibration string counts as calibrated here; subclasses that
                // report hardware state override this.
                return !String.IsNullOrEmpty(CalibrationData);   
            }
        }

        /// <summary>
        /// getter returns a human friendly meaningful calibration string, while the setter stores a the same 
        /// calibration string, to make it easier to pass a calibration token around between devices that may have different hardware representation of a calibration token.
        /// </summary>
        [Ion.Framework.PropertyAttribute(
              ComponentAttributeName = "#.calibrationdata"
             , IsPublic = true
             , IsExportable = false
             , ReadAccess = IonRole.User
             , WriteAccess = IonRole.Administrator
             , HttpServiceName = "system"
             , ServiceName = "SystemService"
             , MaxSize = 64
             )]
        public String CalibrationData
        {
            get 
            {
                return Convert.ToString(m_Configuration[CALIBRATION_DATA_STR]);
            }
            set
            {
                // Subclasses that return null for every input make this property read-only in
                // practice, because any write, even an empty one, throws.
                List<int> parsedCalibration = this.ParseCalibration(value);
                if (parsedCalibration != null)
                {
                    // Only the in-memory configuration is changed here; callers must call Persist
                    // themselves if the value should survive a restart.
                    m_Configuration[CALIBRATION_DATA_STR] = value;
                }
                else
                {
                    throw new InvalidRangeException();
                }
            }
        }

        #endregion

        #region ISensor imp 
        /// <summary>
        /// Main entry for feeding this sensor with data
        /// </summary>
        public virtual void UpdateSensoryData(ISensorData data)
        {
            //Convert data into this instance

            lock (m_LockObject)
            {
                // get timestamp first
                m_Timestamp = data.Timestamp;

                m_EventTime = data.TimestampUtc;

                // get monotonic timestamp
                m_MonotonicTimestamp = data.MonotonicTimestamp;

                // Counts samples since the last rate read, so the rate is averaged over every
                // update between two reads.
                ++m_Count;
            }

        }
        #endregion

        #region [Methods]

        /// <summary>
        /// Method returns the latest sample of the sensor data it represents
        /// </summary>
        public abstract string GetSample();

        /// <summary>
        /// Hook to do necessary hardware initaliaztion - not the same as the constructor, which is always the 1st to be called.  
        /// </summary>
        public virtual bool Initialize()
        {
            bool retVal = true;
            // Calibration is applied in both the constructor and Initialize; the second call sends
            // the same data to the hardware again after hardware setup.
            if (!String.IsNullOrWhiteSpace(CalibrationData))
            {
                retVal = ApplyCalibration();
            }

            return retVal;
        }

        /// <summary>
        /// Sets the hardware calibration.
        /// Returns false if calibration data is not set.
        /// </summary>
        public virtual bool ApplyCalibration()
        {
            String calibData = CalibrationData;

            bool retVal = false;

            // if the string is empty, just return false
            if (String.IsNullOrWhiteSpace(calibData))
            {
                return retVal;
            }
            
            
            // A string that passed the whitespace check but fails parsing gives null here, and then
            // no calibration is applied.
            List<int> calibrationList = this.ParseCalibration(calibData);
            if (calibrationList == null)
            {
                return retVal;
            }

            VariantList valist = new VariantList();

            for (int i = 0; i < calibrationList.Count; i++)
            {
                // Each value is inserted at its list position, which keeps the min/max pair order
                // the parser checked.
                valist.Insert(calibrationList[i], (uint)i);
            }

                retVal = SensoryDeviceManager.SetSensorCalibration(m_SensorType, valist);
           
            return retVal;
        }


        /// <summary>
        /// Method for nicely printing the calibrationstring 
        /// </summary>
        public static String PrintCalibrationString(VariantList vaList)
        {
            StringBuilder sb = new StringBuilder();


            // Joins values with ';' and no trailing separator, for example 1,2,3 becomes "1;2;3",
            // the same form ParseCalibration reads.
            for (int i = 0; i < vaList.Count; i++)
            {
                // I don't want an ending ';' so I do it like this instead
                if (i != 0)
                    sb.Append(TOKEN_CHAR);
                sb.Append((vaList[i].Int32).ToString());

            }

            return sb.ToString();
        }
        #endregion

        #region [Static Methods]

        /// <summary>
        /// Helper method to create existing sensor configurations from sensor base
        /// </summary>
        private static IConfiguration GetConfiguration(String CfgId, SensoryDeviceManager.SensorType Sensor)
        {
            // Uses the per-sensor configuration if it exists; otherwise it creates one from the
            // "-1" default entry.
            IConfiguration platformConfiguration = Configuration.Retrieve(CfgId, "SensoryDevice", typeof(SensoryDevicesConfiguration), false);

            if (platformConfiguration == null)
            {
                // Creating and filling the record in one transaction means a failure can't leave a
                // half-written configuration behind.
                using (TransactionScope txScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    // Get default config
                    IConfiguration DefaultConfiguration = Configuration.Retrieve("-1", "SensoryDevice", typeof(SensoryDevicesConfiguration), false);

                    // create a new configuration by copying the default one
                    SensoryDevicesConfiguration NewConfiguration = Configuration.CreateNew(CfgId, "SensoryDevice", typeof(SensoryDevicesConfiguration)) as SensoryDevicesConfiguration;

                    NewConfiguration[CALIBRATION_DATA_STR] = DefaultConfiguration[CALIBRATION_DATA_STR];
                    NewConfiguration["Type"] = Sensor.ToString();

                    // commit
                    txScope.Complete();

                    platformConfiguration = NewConfiguration;
                }
            }

            return platformConfiguration;

        }

        internal double GetSamplingRate()
        {
            lock (m_LockObject)
            {
                // calculate the rate
                double retVal = 10000000 / ((((double)(m_Timestamp - m_LastTimestamp)) / m_Count));

                // register the timestamp that was used
                m_LastTimestamp = m_Timestamp;
                // reset counter
                m_Count = 1;

                return retVal;
            }

        }

        protected string GetSampleBase()
        {
            // Sampling rate is formatted with two decimals after the lower-case sensor type;
            // GetSample on every subclass starts with this prefix.
            return String.Format("{0};{1:F2}", this.SensorType.ToString().ToLower(), GetSamplingRate());
        }

        #endregion

        #region [Event Handlers]
        #endregion
        #region Calibration parsing

        /// <summary>
        /// Parses a calibration string; returns null if it is not valid for this sensor
        /// </summary>
        protected abstract List<int> ParseCalibration(string CalibrationString);

        #endregion
    }
}
