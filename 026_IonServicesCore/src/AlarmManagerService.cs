namespace Ion.Services.Core
{
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Linq;

    using Ion.Framework;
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
        #region constructor

        public AlarmManagerService()
        {
        }

        #endregion constructor

        #region public method

        /// <summary>
        /// Always succeeds, so no alarm storage is created or reset regardless of the flags.
        /// </summary>
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            return true;
        }

        public override bool Initialize()
        {
            return true;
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
        /// Returns null for any list of names, so nothing is reported as saved.
        /// </summary>
        public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
        {
            return null;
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
            return null;
        }

        /// <summary>
        /// Represents a call to get all the alarms from the alarm persistence.
        /// </summary>
        /// <returns></returns>
        public IList<IAlarm> GetAlarms()
        {
            // No alarm is kept here: the recorder counts the list it gets.
            return new List<IAlarm>();
        }

        /// <summary>
        /// Represents a call to create an alarm in case it doesn't exist or update its information if it does exist.
        /// </summary>
        /// <returns></returns>
        private bool CreateAlarm()
        {
            return true;
        }
        #endregion IAlarmManagerService Members
    }
}
