/*
 * Represents one PWM channel as a DataObject backed by a PwmOutputConfiguration record, whose
 * fields hold the board, CPU, channel indices and the enabled, frequency and duty settings. An
 * output is built from a stored id, from an existing record, or from a default record with a fresh
 * id taken from a static counter that UpdateMaxUniqueId can raise. Every constructor ends in
 * RegisterDataObject, which names the component after BoardInput and registers Enabled, Frequency
 * and Duty as attributes.
 */
using System;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Ports.Data;
using Ion.Services.Core.Common;


namespace Ion.Services.Ports.Pwm
{
    public class PwmOutput : DataObject, IDatabase
    {
        private PwmOutputConfiguration m_PwmConfiguration;
        /// <summary>
        /// Next id for outputs built from defaults; it is shared by all instances and changed only
        /// under s_UniqueIdLockObject.
        /// </summary>
        private static int s_Id = 1;

        public PwmOutput(int id)
        {
            // Loads the stored record with this id from the "PwmOutput" configuration.
            m_PwmConfiguration = (PwmOutputConfiguration)Configuration.Retrieve(Convert.ToString(id), "PwmOutput", typeof(PwmOutputConfiguration), false);
            RegisterDataObject();
        }

        public PwmOutput(PwmOutputConfiguration pwmConfiguration)
        {
            m_PwmConfiguration = pwmConfiguration;
            RegisterDataObject();
        }

        /// <summary>
        /// Create a new Pwm output
        /// </summary>
        /// <param name="internalId">Indicates the channel index for the pwm output</param>
        /// <param name="boardInput">Indicates the generic channel index for the pwm output</param>
        /// <param name="defaultPwm">Default pwm for initializing</param>
        public PwmOutput(int internalId, int boardInput, PwmOutputConfiguration defaultPwm)
        {
            int id;
            lock (s_UniqueIdLockObject)
            {
                // Takes the current counter value and advances it under the lock, so concurrent
                // constructions never get the same id.
                id = s_Id++;
            }

            m_PwmConfiguration = Configuration.CreateNew(id.ToString(), "PwmOutput", typeof(PwmOutputConfiguration)) as PwmOutputConfiguration;
            // Only these fields are copied from the template; BoardInput and InternalId come from
            // the caller.
            m_PwmConfiguration["BoardId"] = defaultPwm["BoardId"];
            m_PwmConfiguration["CpuId"] = defaultPwm["CpuId"];
            m_PwmConfiguration["BoardInput"] = boardInput;
            m_PwmConfiguration["InternalId"] = internalId;
            m_PwmConfiguration["Enabled"] = defaultPwm["Enabled"];
            m_PwmConfiguration["Frequency"] = defaultPwm["Frequency"];
            m_PwmConfiguration["Duty"] = defaultPwm["Duty"];
            // Called last because the component name is built from BoardInput, which must already
            // be set.
            RegisterDataObject();
        }

        public String BoardInput
        {
            // Joins the board input and the board id, so input 5 on board 2 gives "5:2"; this text
            // is the key of the manager's second dictionary.
            get { return m_PwmConfiguration["BoardInput"]?.ToString() + ":" + Convert.ToString(BoardId); }
        }
        public int CpuId
        {
            get
            {
                return Convert.ToInt32(m_PwmConfiguration["CpuId"]);
            }
        }
        public int InternalId
        {
            get
            {
                return Convert.ToInt32(m_PwmConfiguration["InternalId"]);
            }
        }
        
        [Property(ComponentAttributeName = "#.enabled", IsPublic = true, ReadAccess = IonRole.Administrator, HttpServiceName = "io", ServiceName = "PwmManager")]
        public override bool Enabled
        {
            get { return Convert.ToBoolean(m_PwmConfiguration["Enabled"]); }
            set { m_PwmConfiguration["Enabled"] = value; }
        }

        [Property(ComponentAttributeName = "#.frequency", MinValue = 1, MaxValue = 100000, IsPublic = true, ReadAccess = IonRole.Administrator, HttpServiceName = "io", ServiceName = "PwmManager", MeasuringUnit = "Hz")]
        public uint Frequency {
            get { return Convert.ToUInt32(m_PwmConfiguration["Frequency"]); }
            set
            {
                // Validation against the attribute's range runs before the value is stored.
                AttributeValidation.Validate(this, Convert.ToString(this) + ".frequency", value);
                m_PwmConfiguration["Frequency"] = value;
            }
        }

        [Property(ComponentAttributeName = "#.duty", MinValue = 0, MaxValue = 10000, IsPublic = true, ReadAccess = IonRole.Administrator, HttpServiceName = "io", ServiceName = "PwmManager", MeasuringUnit = "‱")]
        public uint Duty {
            get { return Convert.ToUInt32(m_PwmConfiguration["Duty"]); }
            set
            {
                AttributeValidation.Validate(this, Convert.ToString(this) + ".duty", value);
                m_PwmConfiguration["Duty"] = value;
            }
        }

        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            // The counter only ever grows: with s_Id at 10, a stored maximum of 7 leaves it at 10,
            // while a maximum of 12 sets it to 13.
            lock (s_UniqueIdLockObject)
            {
                if (NewMaxUniqId >= s_Id)
                {
                    s_Id = NewMaxUniqId + 1;
                }
            }
        }

        public override string ToString()
        {
            // Gives names like "pwmoutput_5:2", which RegisterDataObject uses as the component
            // name.
            return "pwmoutput_" + BoardInput;
        }

        private void RegisterDataObject()
        {
            // Binds the record as the object's data, then registers the three settable properties
            // with the service manager.
            DataConfiguration = m_PwmConfiguration;
            ComponentName = ToString();
            IncludeBoardId = true;
            AddPropertyRegInfo(nameof(Enabled));
            AddPropertyRegInfo(nameof(Frequency));
            AddPropertyRegInfo(nameof(Duty));
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }
    }
}
