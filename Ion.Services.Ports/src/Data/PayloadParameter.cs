/*
 * Represents one numbered parameter of a payload. The parameter's name, value and maximum are kept
 * in a configuration record rather than in fields. A parameter either wraps an existing
 * configuration or is created from a default parameter; in the second case a fresh record number
 * is taken from a shared counter under a lock, and UpdateMaxUniqueId moves that counter past
 * numbers already in use. Both payload-bound constructors end in RegisterDataObject, which exposes
 * Name, Value and MaxValue as component attributes under a name built from the payload id and the
 * one-based parameter index.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Ports.Common;
using System;
using Ion.Services.Core.Common;

namespace Ion.Services.Ports.Data
{
    public class PayloadParameter : DataObject, IPayloadParameter
    {
        private IPayload m_Payload;
        /// <summary>
        /// Next record number handed out for new configurations, shared by all instances; in this
        /// class it is read and changed only under the lock.
        /// </summary>
        private static int s_Id;

        /// <summary>
        /// Only stores the configuration: no payload is attached and RegisterDataObject is not
        /// called.
        /// </summary>
        public PayloadParameter(PayloadParameterConfiguration ppcDefault) {
            m_Configuration = ppcDefault;
        }

        /// <summary>
        /// The base name adds one to the stored zero-based InternalId, so InternalId 0 on payload 3
        /// gives payload_3.parameter_1.
        /// </summary>
        public PayloadParameter(IPayload payload, PayloadParameterConfiguration configuration)
            : base(string.Format("payload_{0}.parameter_{1}", payload.Id, Convert.ToInt32(configuration["InternalId"]) + 1), false)
        {
            m_Configuration = configuration;
            m_Payload = payload;
            RegisterDataObject();
        }

        public PayloadParameter(int id, IPayload payload, PayloadParameter defaultParameter)
            : base(string.Format("payload_{0}.parameter_{1}", payload.Id, id + 1), false) {
            // The record number keys the new configuration and is independent of id; taking it
            // under the lock keeps two parameters created at the same moment from getting the same
            // number.
            int recordNumber;
            lock (s_UniqueIdLockObject)
                recordNumber = s_Id++;

            m_Payload = payload;
            m_Configuration = Configuration.CreateNew(recordNumber.ToString(), "PayloadParameter", typeof(PayloadParameterConfiguration)) as PayloadParameterConfiguration;
            m_Configuration["PayloadId"] = payload.Id;
            // id is stored as the zero-based InternalId, which Id, InstanceName and FullName all
            // offset by one.
            m_Configuration["InternalId"] = id;
            // These copies write the configuration directly, so the setters' checks, including the
            // Value range check, are not applied to the default's values.
            m_Configuration["Name"] = defaultParameter.Name;
            m_Configuration["Value"] = defaultParameter.Value;
            m_Configuration["MaxValue"] = defaultParameter.MaxValue;
            RegisterDataObject();
        }

        /// <summary>
        /// Must run after m_Configuration and m_Payload are set, since ToString builds the
        /// component name from FullName, which reads both.
        /// </summary>
        private void RegisterDataObject() {
            DataConfiguration = m_Configuration;
            ComponentName = ToString();
            IncludeBoardId = true;
            AddPropertyRegInfo("Name");
            AddPropertyRegInfo("Value");
            AddPropertyRegInfo("MaxValue");
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        /// <summary>
        /// Only ever raises the counter: with s_Id at 5, a maximum of 7 sets it to 8, while a
        /// maximum of 3 leaves it at 5.
        /// </summary>
        public static void UpdateMaxUniqueId(int maxUniqueId) {
            lock (s_UniqueIdLockObject)
            {
                if (maxUniqueId >= s_Id)
                    s_Id = maxUniqueId + 1;
            }
        }

        public override int Id {
            get {
                return InternalId + 1;
            }
        }

        public int InternalId {
            get {
                return Convert.ToInt32(m_Configuration["InternalId"]);
            }
        }

        public string InstanceName {
            get {
                return string.Format("parameter_{0}", InternalId + 1);
            }
        }

        public int PayloadId {
            get {
                return m_Payload.Id;
            }
        }

        public string FullName {
            get {
                return string.Format(string.Format("payload_{0}:{1}.parameter_{2}", m_Payload.Id, BoardId, InternalId + 1));
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.name", IsPublic = true, ReadAccess = IonRole.User,
            HttpServiceName = "io", ServiceName = "PayloadManagerService",
            MinSize = 0, MaxSize = 20)]
        public string Name {
            get {
                return Convert.ToString(m_Configuration["Name"]);
            }
            set {
                // Validation runs before the store, so if it throws, the configuration keeps its
                // old name.
                AttributeValidation.Validate(this, FullName + ".name", value);
                m_Configuration["Name"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.value", IsPublic = true, ReadAccess = IonRole.User,
            HttpServiceName = "io", ServiceName = "PayloadManagerService", IsPossibleValuesDynamic = true,
            PossibleValues = "ParameterValueRange")]
        public int Value {
            get {
                return Convert.ToInt32(m_Configuration["Value"]);
            }
            set {
                // The range is inclusive at both ends: with MaxValue 10, both 0 and 10 are
                // accepted, while 11 or -1 throw E_INVALID_ARGUMENT and leave the stored value
                // unchanged.
                if (value < 0 || value > MaxValue)
                    throw new IonException("E_INVALID_ARGUMENT", new object[0]);
                m_Configuration["Value"] = value;
            }
        }

        /// <summary>
        /// Text named by PossibleValues on Value, such as "0 - 10" when MaxValue is 10; it reflects
        /// MaxValue at each read.
        /// </summary>
        public string ParameterValueRange {
            get {
                return string.Format("0 - {0}", MaxValue);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxvalue", IsPublic = true,
            ReadAccess = IonRole.User,
            HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public int MaxValue {
            get {
                return Convert.ToInt32(m_Configuration["MaxValue"]);
            }
            set {
                m_Configuration["MaxValue"] = value;
            }
        }

        public override string ToString() {
            return FullName;
        }
    }
}
