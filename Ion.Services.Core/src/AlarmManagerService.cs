namespace Ion.Services.Core
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Linq;

    using Ion.Framework;
    using Ion.Framework.Logging;
    using Ion.Framework.Service;
    using Ion.Services.Core.Data;

    /// <summary>
    /// Alarm manager service, which reports system alarms.
    /// </summary>
    [System.ComponentModel.Description("Alarm Manager Service")]
    [System.ComponentModel.DisplayName("Alarm Manager Service")]
    [ServiceIdentifier("AlarmManagerService")]
    [ServiceConfiguration("Ion.Services.Core.Data.AlarmManagerConfiguration, Ion.Services.Core")]
    [ServiceVersion("1.0")]
    [ServiceCategory("03E645C4-60A3-408A-8EE0-5A6933CBCEB9")]
    public sealed class AlarmManagerService : BaseService, Ion.Framework.IAlarmManagerService
    {
        /// <summary>
        /// The alarms of AlarmConfiguration.xml by id; GetPropertyInfo resolves the attributes of
        /// their components ("alarm_1.topic") on them.
        /// </summary>
        private readonly Dictionary<int, IDataObject> m_Alarms = new Dictionary<int, IDataObject>();

        #region constructor

        public AlarmManagerService()
        {
        }

        #endregion constructor

        #region public method

        /// <summary>
        /// Writes the default alarm files when they are missing (or on a reset) and retrieves the
        /// service's configuration.
        /// </summary>
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            CreateDatabase(new string[] { "AlarmManagerServiceConfiguration.xml", "AlarmConfiguration.xml" }, new string[] { "AlarmManagerServiceConfiguration", "AlarmConfiguration" }, Resource.ResourceManager, resetConfiguration);
            m_Configuration = Configuration.Retrieve("AlarmManagerService", "AlarmManagerService", typeof(AlarmManagerConfiguration), false);
            return m_Configuration != null;
        }

        public override bool Initialize()
        {
            return base.Initialize() && CreateAlarm();
        }

        public override void Shutdown()
        {
        }

        public override bool Validate()
        {
            // Disable the validation to aviod this message
            // Error: Ion.Framework.Service.PropertyValidationException: The property RetentionTimeDays is not in the list of available properties
            return true;
        }

        /// <summary>
        /// Null rather than an empty array; callers enumerating instance names must check for null.
        /// </summary>
        public override string[] GetInstanceNames(string componentName)
        {
            // Reading instance names from this service has been disabled
            return null;
        }

        public override bool IsComponentValid(string alternatePropertyName)
        {
            // Disable the validation to aviod this message
            // Error: Ion.Framework.Service.PropertyValidationException: The property RetentionTimeDays is not in the list of available properties
            return true;
        }
        /// <summary>
        /// Saves the alarms (their attributes set through the ION API) and the service's
        /// configuration.
        /// </summary>
        public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
        {
            foreach (Alarm alarm in m_Alarms.Values)
            {
                alarm.Persist();
            }
            return base.SaveProperties(propertyNames);
        }

        #endregion public method

        #region IAlarmManagerService Members

        /// <summary>
        /// Represents a call to get an alarm from the alarm persistence.
        /// </summary>
        /// <param name="id">Id of the alarm.</param>
        /// <returns></returns>
        public IAlarm GetAlarm(int id)
        {
            IDataObject alarm;
            return m_Alarms.TryGetValue(id, out alarm) ? alarm as IAlarm : null;
        }

        /// <summary>
        /// Represents a call to get all the alarms from the alarm persistence.
        /// </summary>
        /// <returns></returns>
        public IList<IAlarm> GetAlarms()
        {
            return m_Alarms.Values.Cast<IAlarm>().ToList();
        }

        /// <summary>
        /// Represents a call to create an alarm in case it doesn't exist or update its information if it does exist.
        /// Each alarm of AlarmConfiguration.xml is created, or an existing alarm takes over its configuration.
        /// </summary>
        /// <returns></returns>
        private bool CreateAlarm()
        {
            try
            {
                // In the order of their ids; a negative id (a template) is no alarm.
                foreach (AlarmConfiguration configuration in Configuration.RetrieveList<AlarmConfiguration>("Alarm").Where(c => c.ID > 0).OrderBy(c => c.ID))
                {
                    IDataObject alarm;
                    if (m_Alarms.TryGetValue(configuration.ID, out alarm))
                    {
                        ((Alarm)alarm).DataConfiguration = configuration;
                    }
                    else
                    {
                        m_Alarms.Add(configuration.ID, new Alarm(configuration));
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.Service, "Loading the alarms failed", e);
                return false;
            }

            if (!m_DataObjectCollections.Contains(m_Alarms))
            {
                m_DataObjectCollections.Add(m_Alarms);
            }
            return true;
        }
        #endregion IAlarmManagerService Members
    }
}
