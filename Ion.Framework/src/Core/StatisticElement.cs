using System;

namespace Ion.Framework.Core
{
    /// <summary>
    /// One named statistic ("category/sub/name") of a statistic provider. Its value is either
    /// set directly or read on each access from the data collector delegate.
    /// </summary>
    public class StatisticElement
    {
        #region Members
        private readonly string m_Name;
        private readonly StatisticDataCollectorDelegate m_DataCollector;
        private readonly bool m_IsCData;
        private readonly bool m_IsRecorded;
        private object m_Value;
        private bool m_NeedTrap;
        private bool m_ResetOnServiceReboot;
        #endregion

        public StatisticElement(string name)
            : this(name, null, false, false)
        {
        }

        public StatisticElement(string name, bool isCData, bool isRecorded)
            : this(name, null, isCData, isRecorded)
        {
        }

        public StatisticElement(string name, StatisticDataCollectorDelegate dataCollector)
            : this(name, dataCollector, false, false)
        {
        }

        public StatisticElement(string name, StatisticDataCollectorDelegate dataCollector, bool isCData)
            : this(name, dataCollector, isCData, false)
        {
        }

        /// <summary>
        /// isCData marks a multi-line text value, written as CDATA in the statistic dumps;
        /// isRecorded puts the element in the periodic recording of the statistic manager.
        /// </summary>
        public StatisticElement(string name, StatisticDataCollectorDelegate dataCollector, bool isCData, bool isRecorded)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            m_Name = name;
            m_DataCollector = dataCollector;
            m_IsCData = isCData;
            m_IsRecorded = isRecorded;
        }

        /// <summary>
        /// An element holding a fixed value.
        /// </summary>
        public static StatisticElement CreateValue(string name, object value)
        {
            StatisticElement element = new StatisticElement(name);
            element.Value = value;
            return element;
        }

        /// <summary>
        /// A value for the statistics of a service: needTrap asks for a trap (SNMP notification)
        /// when it changes, resetOnServiceReboot says it counts from zero again when the service
        /// restarts.
        /// </summary>
        public static StatisticElement CreateValue(string name, object value, bool needTrap, bool resetOnServiceReboot)
        {
            StatisticElement element = CreateValue(name, value);
            element.m_NeedTrap = needTrap;
            element.m_ResetOnServiceReboot = resetOnServiceReboot;
            return element;
        }

        public bool NeedTrap
        {
            get { return m_NeedTrap; }
        }

        public bool ResetOnServiceReboot
        {
            get { return m_ResetOnServiceReboot; }
        }

        public string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// The collector's answer when there is a collector, else the value set.
        /// </summary>
        public object Value
        {
            get { return m_DataCollector != null ? m_DataCollector(this) : m_Value; }
            set { m_Value = value; }
        }

        public bool IsCData
        {
            get { return m_IsCData; }
        }

        public bool IsRecorded
        {
            get { return m_IsRecorded; }
        }

        public override string ToString()
        {
            return m_Name + "=" + Convert.ToString(Value);
        }
    }
}
