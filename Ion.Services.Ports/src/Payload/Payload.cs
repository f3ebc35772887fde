/*
 * Represents one serial PTZ payload whose settings live in a configuration object
 * (m_Configuration) and are read back through typed properties that convert the stored value on
 * every read. There are three ways to build one: from a stored id, from a supplied configuration,
 * or by copying a template payload into a newly created configuration. Each way then loads the
 * payload's presets and, on request, registers its properties with the service manager. Presets
 * and parameters are kept in two in-memory dictionaries, each guarded by its own lock object, and
 * the list getters hand out read-only snapshots. NextUniqueId derives the next free payload id
 * from all stored payload configurations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Data;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Core;
using Ion.Services.Ports.Serial;
using Ion.Services.Core.Common;

namespace Ion.Services.Ports.Payload
{
    public class Payload : Ion.Framework.Service.DataObject, IPayload, IPayloadCommon, IDatabase
    {
        /// <summary>
        /// Last id computed by NextUniqueId; it is shared by every instance and overwritten each
        /// time that property is read.
        /// </summary>
        protected static int s_Id = -1;

        //lock objects      
        private Object m_PresetIndexLockObject = new Object();
        /// <summary>
        /// Each lock guards one dictionary, so preset work and parameter work do not block each
        /// other.
        /// </summary>
        private Object m_ParameterIndexLockObject = new Object();

        //collection to store preset objects of a payload  
        private Dictionary<int, PayloadPreset> m_PresetIndex = new Dictionary<int, PayloadPreset>();
        /// <summary>
        /// Keyed by parameter instance name; adding a parameter whose name is already present
        /// replaces the earlier entry.
        /// </summary>
        private Dictionary<string, PayloadParameter> m_ParameterIndex = new Dictionary<string, PayloadParameter>();

        /// <summary>
        /// Loads the stored configuration whose unique id is the decimal text of id, fills the
        /// preset index, and only then registers, so registration sees a loaded payload.
        /// </summary>
        public Payload(int id, bool registerProperties)
            : base(String.Format("payload_{0}", id),false)
        {
            m_Configuration = (PayloadConfiguration)Ion.Framework.Service.Configuration.Retrieve(Convert.ToString(id), "Payload", typeof(PayloadConfiguration), false);
            LoadPresets();
            RegisterDataObject(registerProperties);
        }

        /// <summary>
        /// Takes an existing configuration; BoardId is converted from its "BoardId" entry. A
        /// configuration whose unique id is "-1" skips preset loading, so that payload's preset
        /// index stays empty and PresetsCount reads 0.
        /// </summary>
        public Payload(PayloadConfiguration configuration, bool registerProperties)
            : base(String.Format("payload_{0}", configuration.UniqueId), Convert.ToInt32(configuration["BoardId"]), configuration, false, true)
        {
            if( configuration.UniqueId != "-1")
                LoadPresets();

            RegisterDataObject(registerProperties);
        }

        /// <summary>
        /// Builds a new payload by copying each setting from defaultPayload into a freshly created
        /// configuration. StopBits is among the copied keys. On a Cu650 main board with the Oem
        /// product id, the protocol is forced to WVCU980 after the copy, overriding the copied
        /// value. Presets are loaded after the protocol is set, because LoadPresets passes
        /// PtzProtocol to each new preset.
        /// </summary>
        public Payload(int uniqueId, Payload defaultPayload, bool registerProperties)
            : base(String.Format("payload_{0}", uniqueId), 0, Ion.Framework.Service.Configuration.CreateNew(uniqueId.ToString(), "Payload", typeof(PayloadConfiguration)), false, true)
        {
            // Values are copied through the template's typed getters, so enum settings land as
            // enum values and PresetsCount and ParametersCount land as the template's in-memory
            // counts.
            m_Configuration["Name"] = defaultPayload.Name;
            m_Configuration["Analog1Type"] = defaultPayload.Analog1Type;
            m_Configuration["Analog1MaxSpeed"] = defaultPayload.Analog1MaxSpeed;
            m_Configuration["Analog1MinSpeed"] = defaultPayload.Analog1MinSpeed;
            m_Configuration["Analog2Type"] = defaultPayload.Analog2Type;
            m_Configuration["Analog2MinSpeed"] = defaultPayload.Analog2MinSpeed;
            m_Configuration["Analog2MaxSpeed"] = defaultPayload.Analog2MaxSpeed;
            m_Configuration["Analog3Type"] = defaultPayload.Analog3Type;
            m_Configuration["Analog3MinSpeed"] = defaultPayload.Analog3MinSpeed;
            m_Configuration["Analog3MaxSpeed"] = defaultPayload.Analog3MaxSpeed;
            m_Configuration["Analog4Type"] = defaultPayload.Analog4Type;
            m_Configuration["Analog4MinSpeed"] = defaultPayload.Analog4MinSpeed;
            m_Configuration["Analog4MaxSpeed"] = defaultPayload.Analog4MaxSpeed;
            m_Configuration["BaudRate"] = defaultPayload.BaudRate;
            m_Configuration["DataBits"] = defaultPayload.DataBits;
            m_Configuration["StopBits"] = defaultPayload.StopBits;
            m_Configuration["Parity"] = defaultPayload.Parity;
            m_Configuration["PayloadType"] = defaultPayload.PayloadType;
            m_Configuration["PortId"] = defaultPayload.PortId;
            m_Configuration["PresetsCount"] = defaultPayload.PresetsCount;
            m_Configuration["ParametersCount"] = defaultPayload.ParametersCount;
            m_Configuration["PtzProtocol"] = defaultPayload.PtzProtocol;
            m_Configuration["ReadTimeout"] = defaultPayload.ReadTimeout;
            m_Configuration["SerialMode"] = defaultPayload.SerialMode;
            m_Configuration["Source"] = defaultPayload.Source;
            m_Configuration["WriteTimeout"] = defaultPayload.WriteTimeout;
            // The board is read again here; only boardType and productId take part in the protocol
            // override.
            var boardType = Ion.Framework.BoardInfoWrapper.GetBoardType(Ion.Framework.BoardInfoBoard.MainBoard);
            var productId = Ion.Framework.BoardInfoWrapper.GetProductId();
            var oemId = Ion.Framework.BoardInfoWrapper.GetOemId();
            if (boardType == Ion.Framework.BoardInfoBoardType.Cu650 && productId == Ion.Framework.BoardInfoProductId.Oem)
            {
                m_Configuration["PtzProtocol"] = PtzProtocol.wvcu980;
            }
            LoadPresets();
            RegisterDataObject(registerProperties);
        }

        /// <summary>
        /// Does nothing when register is false, which leaves the payload unregistered. Otherwise it
        /// points DataConfiguration at m_Configuration, names the component after ToString() and
        /// lists each exposed property name. All of this happens before the single call that
        /// registers the component with the service manager.
        /// </summary>
        private void RegisterDataObject(bool register)
        {
            if (register)
            {
                //message registration
                DataConfiguration = m_Configuration;
                ComponentName = this.ToString();

                // Registration carries the board id along with the component, matching the BoardId
                // property that is registered below.
                IncludeBoardId = true;
                
                AddPropertyRegInfo("BoardId");
                AddPropertyRegInfo("Name");
                AddPropertyRegInfo("PortId");
                AddPropertyRegInfo("PayloadType");
                AddPropertyRegInfo("SerialMode");
                AddPropertyRegInfo("BaudRate");
                AddPropertyRegInfo("DataBits");
                AddPropertyRegInfo("StopBits");
                AddPropertyRegInfo("Parity");
                AddPropertyRegInfo("ReadTimeout");
                AddPropertyRegInfo("WriteTimeout");
                AddPropertyRegInfo("PtzProtocol");
                AddPropertyRegInfo("Source");
                AddPropertyRegInfo("Analog1Type");
                AddPropertyRegInfo("Analog1MinSpeed");
                AddPropertyRegInfo("Analog1MaxSpeed");
                AddPropertyRegInfo("Analog2Type");
                AddPropertyRegInfo("Analog2MinSpeed");
                AddPropertyRegInfo("Analog2MaxSpeed");
                AddPropertyRegInfo("Analog3Type");
                AddPropertyRegInfo("Analog3MinSpeed");
                AddPropertyRegInfo("Analog3MaxSpeed");
                AddPropertyRegInfo("Analog4Type");
                AddPropertyRegInfo("Analog4MinSpeed");
                AddPropertyRegInfo("Analog4MaxSpeed");
                AddPropertyRegInfo("PresetsCount");
                AddPropertyRegInfo("ParametersCount");

                // Register the component attributes and properties
                ServiceManager.GetInstance().RegisterComponentAttributes(this);
            }
        }

        /// <summary>
        /// Joins the id and the board with a colon; for example, Id 3 on BoardId 1 gives "3:1".
        /// Payloads with equal ids on different boards therefore get different strings.
        /// </summary>
        public string PayloadId
        {
            get
            {
                return Convert.ToString(Id.ToString() + ":" + Convert.ToString(BoardId));
            }
        }

        /// <summary>
        /// Overridden only to carry the property attribute; reads and writes go straight to the
        /// base implementation.
        /// </summary>
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.boardid", IsPublic=true, ReadAccess=IonRole.User, HttpServiceName="io", ServiceName = "PayloadManagerService")]
        public override int BoardId
        {
            get { return base.BoardId; }
            set
            {
                base.BoardId = value;
            }
        }

        /// <summary>
        /// Returns the live configuration object itself, so writes made through it change what the
        /// typed properties below return.
        /// </summary>
        public Ion.Framework.IConfiguration InternalConfiguration
        {
            get 
            {
                return m_Configuration; 
            }
        }

        /// <summary>
        /// The 20-character limit is declared on the attribute; the setter stores whatever string
        /// it is given.
        /// </summary>
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.name", MaxSize = 20, IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public virtual string Name
        {
            get { return Convert.ToString(m_Configuration["Name"]); }
            set { m_Configuration["Name"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.portid", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public ushort PortId
        {
            // Converted on each read; Convert.ToUInt16 throws OverflowException for a stored
            // number outside 0 to 65535.
            get { return Convert.ToUInt16(m_Configuration["PortId"]); }
            set { m_Configuration["PortId"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.payloadtype", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public ushort PayloadType
        {
            get { return Convert.ToUInt16(m_Configuration["PayloadType"]); }
            set { m_Configuration["PayloadType"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.serialmode", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public SerialPortMode SerialMode
        {
            // The setter stores the enum value, and the getter parses its string form back.
            // Enum.Parse accepts a member name or a numeric string, and an empty string or an
            // unknown name makes it throw ArgumentException.
            get { return (SerialPortMode)Enum.Parse(typeof(SerialPortMode), Convert.ToString(m_Configuration["SerialMode"])); }
            set { m_Configuration["SerialMode"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.baudrate", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public int BaudRate
        {
            // Convert.ToInt32 accepts a stored int or numeric text alike, so both 9600 and "9600"
            // read back as 9600.
            get { return Convert.ToInt32(m_Configuration["BaudRate"]); }
            set { m_Configuration["BaudRate"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.databits", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public int DataBits
        {
            get { return Convert.ToInt32(m_Configuration["DataBits"]); }
            set { m_Configuration["DataBits"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.stopbits", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public int StopBits
        {
            get { return Convert.ToInt32(m_Configuration["StopBits"]); }
            set { m_Configuration["StopBits"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.parity", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public string Parity
        {
            // Kept as free text, with no conversion or check in this class.
            get { return Convert.ToString(m_Configuration["Parity"]); }
            set { m_Configuration["Parity"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.readtimeout", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public int ReadTimeout
        {
            get { return Convert.ToInt32(m_Configuration["ReadTimeout"]); }
            set { m_Configuration["ReadTimeout"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.writetimeout", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public int WriteTimeout
        {
            get { return Convert.ToInt32(m_Configuration["WriteTimeout"]); }
            set { m_Configuration["WriteTimeout"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.protocol", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public PtzProtocol PtzProtocol
        {
            // Parsed from the stored string on each read, as SerialMode is. LoadPresets copies the
            // value current at load time into each new preset.
            get { return (PtzProtocol)Enum.Parse(typeof(PtzProtocol), Convert.ToString(m_Configuration["PtzProtocol"])); }
            set { m_Configuration["PtzProtocol"] = value; }
        }

        /// <summary>
        /// The 32-character limit is declared on the attribute. LoadPresets passes this value into
        /// each default preset it creates.
        /// </summary>
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.source", MaxSize = 32, IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public string Source
        {
            get { return Convert.ToString(m_Configuration["Source"]); }
            set { m_Configuration["Source"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.analog1type", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public AnalogType Analog1Type
        {
            // Each of the four analog channels follows one pattern: a type parsed as AnalogType,
            // and min and max speeds read as ints from their own keys.
            get { return (AnalogType)Enum.Parse(typeof(AnalogType), Convert.ToString(m_Configuration["Analog1Type"])); }
            set { m_Configuration["Analog1Type"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.analog1minspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public int Analog1MinSpeed
        {
            get { return Convert.ToInt32(m_Configuration["Analog1MinSpeed"]); }
            set { m_Configuration["Analog1MinSpeed"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.analog1maxspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public int Analog1MaxSpeed
        {
            get { return Convert.ToInt32(m_Configuration["Analog1MaxSpeed"]); }
            set { m_Configuration["Analog1MaxSpeed"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.analog2type", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public AnalogType Analog2Type
        {
            get { return (AnalogType)Enum.Parse(typeof(AnalogType), Convert.ToString(m_Configuration["Analog2Type"])); }
            set { m_Configuration["Analog2Type"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.analog2minspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public int Analog2MinSpeed
        {
            get { return Convert.ToInt32(m_Configuration["Analog2MinSpeed"]); }
            set { m_Configuration["Analog2MinSpeed"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.analog2maxspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public int Analog2MaxSpeed
        {
            get { return Convert.ToInt32(m_Configuration["Analog2MaxSpeed"]); }
            set { m_Configuration["Analog2MaxSpeed"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.analog3type", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public AnalogType Analog3Type
        {
            get { return (AnalogType)Enum.Parse(typeof(AnalogType), Convert.ToString(m_Configuration["Analog3Type"])); }
            set { m_Configuration["Analog3Type"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.analog3minspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public int Analog3MinSpeed
        {
            get { return Convert.ToInt32(m_Configuration["Analog3MinSpeed"]); }
            set { m_Configuration["Analog3MinSpeed"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.analog3maxspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public int Analog3MaxSpeed
        {
            get { return Convert.ToInt32(m_Configuration["Analog3MaxSpeed"]); }
            set { m_Configuration["Analog3MaxSpeed"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.analog4type", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public AnalogType Analog4Type
        {
            get { return (AnalogType)Enum.Parse(typeof(AnalogType), Convert.ToString(m_Configuration["Analog4Type"])); }
            set { m_Configuration["Analog4Type"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.analog4minspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public int Analog4MinSpeed
        {
            get { return Convert.ToInt32(m_Configuration["Analog4MinSpeed"]); }
            set { m_Configuration["Analog4MinSpeed"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.analog4maxspeed", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public int Analog4MaxSpeed
        {
            get { return Convert.ToInt32(m_Configuration["Analog4MaxSpeed"]); }
            set { m_Configuration["Analog4MaxSpeed"] = value; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.presetscount", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public int PresetsCount
        {
            // Counted from the in-memory preset index rather than the "PresetsCount" configuration
            // entry, and read without taking the preset lock.
            get { return m_PresetIndex.Count; }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.parameterscount", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManagerService")]
        public int ParametersCount
        {
            // Counted from the parameter dictionary, as PresetsCount is, not from the
            // configuration.
            get { return m_ParameterIndex.Count; }
        }

        public void AddParameter(PayloadParameter payloadParameter)
        {
            // The indexer assigns instead of calling Add, so a duplicate InstanceName overwrites
            // rather than throws.
            lock (m_ParameterIndexLockObject)
            {
                var instName = payloadParameter.InstanceName;
                m_ParameterIndex[instName] = payloadParameter;
            }
        }

        public IList<IPayloadParameter> GetParameters()
        {
            lock (m_ParameterIndexLockObject)
            {
                // Values are copied while the lock is held, so the result is a snapshot that later
                // adds do not change. AsReadOnly stops callers from editing it, and the order
                // follows dictionary enumeration, which is not guaranteed.
                var l = new List<IPayloadParameter>(m_ParameterIndex.Values);
                return l.AsReadOnly();
            }
        }

        public IList<IPtzPreset> GetPresets()
        {
            lock (m_PresetIndexLockObject)
            {
                // Same snapshot approach as GetParameters, applied to the preset index.
                var l = new List<IPtzPreset>(m_PresetIndex.Values);
                return l.AsReadOnly();
            }
        }

        public IPtzPreset GetPreset(int id)
        {
            lock (m_PresetIndexLockObject)
            {
                // An id outside the index, such as one from another payload's block, yields null
                // instead of an exception.
                if (m_PresetIndex.ContainsKey(id))
                    return m_PresetIndex[id];

                return null;
            }
        }

        public void ClearPresetsLabel()
        {
            lock (m_PresetIndexLockObject)
            {
                // Blanks every preset name inside one ambient transaction. Complete runs only
                // after the loop, so an exception from any setter disposes the scope uncommitted
                // and enlisted work is rolled back.
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    foreach (var p in m_PresetIndex.Values)
                    {
                        ((IPtzPreset)p).PresetName = String.Empty;
                    }
                    scope.Complete();
                }//END-USING
           }
        }
        
        public static int NextUniqueId
        {
            get
            {
                // Scans every stored payload configuration under a static lock and sets s_Id to
                // the highest unique id plus one. When the only stored entry is the "-1"
                // configuration, the highest id is taken as 0, so the first real payload gets 1.
                // With stored ids -1, 0 and 3 the result is 4.
                lock (s_UniqueIdLockObject)
                {
                    var payloads = Ion.Framework.Service.Configuration.RetrieveList<PayloadConfiguration>("Payload");
                    int maxId = -1;
                    if (payloads.Count == 1 && payloads[0].UniqueId == "-1")
                        maxId = 0;
                    else
                        maxId = payloads.Max(x => x.GetUniqueIdInt());
                    s_Id = maxId + 1;
                }
                return s_Id;
            }
        }

        private void LoadPresets()
        {
            lock (m_PresetIndexLockObject)
            {
                // An index that is already populated is kept as is, so repeated calls neither
                // reload nor duplicate presets.
                if (m_PresetIndex.Count > 0) return;

                //presets of a payload use the id range (payload id * 1000) to (payload id * 1000 + 999)
                int firstId = this.Id * 1000;
                // Example: payload id 2 owns preset ids 2000 through 2999.
                int lastId = firstId + 999;

                //load from db, else load from default configuration
                if (!(Configuration.Retrieve<PayloadPresetConfiguration>(firstId.ToString(), "PayloadPreset", true) is PayloadPresetConfiguration config))
                {
                    // Reached when no preset configuration exists at firstId. That single id
                    // decides whether defaults are created or stored presets are loaded, and all
                    // default presets are built under one ambient transaction.
                    using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        // Stays 0 unless the main board is a Cu650 with the Oem product id, where
                        // it becomes 128. With 0, the loop below creates nothing and the index
                        // stays empty.
                        int presetCount = 0;

                        var boardType = Ion.Framework.BoardInfoWrapper.GetBoardType(Ion.Framework.BoardInfoBoard.MainBoard);
                        var productId = Ion.Framework.BoardInfoWrapper.GetProductId();
                        var oemId = Ion.Framework.BoardInfoWrapper.GetOemId();
                        if (boardType == Ion.Framework.BoardInfoBoardType.Cu650 && productId == Ion.Framework.BoardInfoProductId.Oem)
                        {
                            presetCount = 128;
                        }

                        //get default preset id=-1
                        var defaultPreset = new PayloadPreset(Configuration.Retrieve<PayloadPresetConfiguration>("-1", "PayloadPreset", true));

                        // Example: payload id 2 on that board gets presets 2000 through 2127, each
                        // built from the "-1" template with this payload's current Source and
                        // PtzProtocol.
                        for (int i = firstId; i < firstId + presetCount; i++)
                        {
                            m_PresetIndex[i] = new PayloadPreset(i, defaultPreset, i, Source, PtzProtocol);
                        }
                        // Commits only after every preset is built; an exception before this point
                        // leaves the transaction uncommitted.
                        scope.Complete();
                    }//END-USING
                }
                else
                {
                    // Loads every stored preset whose unique id falls between firstId and lastId,
                    // so presets of other payloads are filtered out. Each one is keyed by its own
                    // parsed id.
                    foreach (var preset in Configuration.RetrieveList<PayloadPresetConfiguration>("PayloadPreset")
                                                    .Where(x => x.GetUniqueIdInt() >= firstId && x.GetUniqueIdInt() <= lastId))
                    {
                        m_PresetIndex[Convert.ToInt32(preset.UniqueId)] = new PayloadPreset(preset);   
                    }  
                }
            }
        }
    }
}
