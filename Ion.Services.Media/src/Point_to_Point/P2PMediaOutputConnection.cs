/*
 * Holds the settings of one output-side point-to-point media connection. Most settings live in the
 * inherited configuration object, next to in-memory runtime state: the client address, an optional
 * active client and a back-channel address and id. Each constructor seeds a static id counter,
 * then loads, adopts or template-builds its configuration. When back-channel control is on and the
 * address starts with '@', DstAddress and DstPort read and write the in-memory back-channel values
 * instead of the stored ones. Status and liveness come from Enabled, then the active client, then
 * the passive flag. Refresh, Persist and Export follow the same pattern as the input connection.
 */
namespace Ion.Services.Media.Point_to_Point
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    using Data;

    using Ion.Framework;
    using Ion.Framework.Helpers;
    using Ion.Framework.Point_to_Point;
    using Ion.Framework.Service;

    public abstract class P2PMediaOutputConnection :
        P2PConnection,
        IP2PMediaOutputConnection
    {
        #region Members
        /// <summary>
        /// Id counter used by every instance of this class, separate from the input connection
        /// counter.
        /// </summary>
        private static int m_NextConnectionId;

        /// <summary>
        /// Kept only in memory; nothing in this class validates or persists it.
        /// </summary>
        private string m_ClientIp = string.Empty;
        /// <summary>
        /// While null the connection counts as passive, which decides ActiveConnectionStatus and
        /// Liveness.
        /// </summary>
        private IP2PActiveClient m_ActiveClient;
        /// <summary>
        /// Reported by CurrentConnectionType when DstOutput carries no non-zero id; it is empty
        /// unless set elsewhere.
        /// </summary>
        protected string m_BootConnectionType = string.Empty;
        /// <summary>
        /// Back-channel address and id exist only in memory. The id is -1 until DstPort sets it in
        /// back-channel mode.
        /// </summary>
        private string m_BackchannelAddress = string.Empty;
        private int m_BackchannelId = -1;
        /// <summary>
        /// Liveness reports this value while the connection is enabled and has no active client.
        /// </summary>
        protected bool m_PassiveLiveness;
        #endregion

        #region Constructor
        /// <summary>
        /// Loads the stored configuration whose unique id is the decimal text of id.
        /// </summary>
        public P2PMediaOutputConnection(int id) : base()
        {
            InitNextConnectionId();
            m_Configuration = Configuration.Retrieve(
                Convert.ToString(id), "P2PMediaOutputConnection", typeof(P2PMediaOutputConnectionConfiguration), false);
        }

        public P2PMediaOutputConnection(P2PMediaOutputConnectionConfiguration config) : base()
        {
            InitNextConnectionId();
            m_Configuration = config;
            // An adopted configuration with back-channel control on has it switched off and the
            // connection disabled. Both go through the setters, so m_modified is set.
            if (BackChannelControl)
            {
                BackChannelControl = false;
                Enabled = false;
            }
        }

        /// <summary>
        /// Builds a new configuration from selected template entries, with the instance number from
        /// the argument. SrcAddress is not copied, and values are written without setter
        /// validation.
        /// </summary>
        public P2PMediaOutputConnection(
            P2PMediaOutputConnectionConfiguration template,
            int uniqueId, int instance) : base()
        {
            InitNextConnectionId();
            m_Configuration = (P2PMediaOutputConnectionConfiguration)
                Configuration.CreateNew(
                    uniqueId.ToString(), "P2PMediaOutputConnection",
                    typeof(P2PMediaOutputConnectionConfiguration));

            // Setup defaults
            m_Configuration["Enabled"] = template["Enabled"];
            m_Configuration["BackChannelControl"] = template["BackChannelControl"];
            m_Configuration["Instance"] = instance;

            //setup defaults
            m_Configuration["MediaType"] = template["MediaType"];
            m_Configuration["Description"] = template["Description"];
            m_Configuration["DstAddress"] = template["DstAddress"];
            m_Configuration["DstPort"] = template["DstPort"];
            m_Configuration["DstOutput"] = template["DstOutput"];
            m_Configuration["DstDecoder"] = template["DstDecoder"];
            m_Configuration["ConnectionType"] = template["ConnectionType"];
            m_Configuration["ActiveConnectionURI"] = template["ActiveConnectionURI"];
            m_Configuration["MaximumFrameRate"] = template["MaximumFrameRate"];
            m_Configuration["ActiveStreamMode"] = template["ActiveStreamMode"];
        }
        #endregion

        #region IP2POutput Members

        #region Properties
        public virtual int UniqueId
        {
            get
            {
                return Convert.ToInt32(m_Configuration.UniqueId);
            }
        }

        public override bool Enabled
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["Enabled"]);
            }
            set
            {
                if (value != Convert.ToBoolean(m_Configuration["Enabled"]))
                {
                    m_Configuration["Enabled"] = value;
                    m_modified = true;
                }
            }
        }

        public bool BackChannelControl
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["BackChannelControl"]);
            }
            set
            {
                if (value != Convert.ToBoolean(m_Configuration["BackChannelControl"]))
                {
                    m_Configuration["BackChannelControl"] = value;
                    m_modified = true;
                }
            }
        }

        public int Instance
        {
            get
            {
                return Convert.ToUInt16(m_Configuration["Instance"]);
            }
            set
            {

                if (value != Convert.ToInt32(m_Configuration["Instance"]))
                {
                    m_Configuration["Instance"] = value;
                    m_modified = true;
                }
            }
        }

        public string InstanceName
        {
            get
            {
                // For Instance 3 this yields "p2pconnection_3".
                return string.Format("p2pconnection_" + this.Instance);
            }
        }

        public string MediaType
        {
            get
            {
                return m_Configuration["MediaType"] as string;
            }
            set
            {
                m_Configuration["MediaType"] = value;
            }
        }

        public string Description
        {
            get
            {
                return m_Configuration["Description"] as string;
            }
            set
            {
                // Up to 120 characters are accepted; longer text throws.
                if (value.Length > 120)
                {
                    throw new InvalidRangeException();
                }
                if (!object.Equals(value, m_Configuration["Description"]))
                {
                    m_Configuration["Description"] = value;
                    m_modified = true;
                }
            }
        }

        public string DstAddress
        {
            get
            {
                bool isProperDstAddress = false;
                // The back-channel value is returned only if it starts with '@' and back-channel
                // control is on; otherwise the stored address is returned.
                if (!string.IsNullOrEmpty(m_BackchannelAddress))
                {
                    isProperDstAddress = (m_BackchannelAddress[0] == '@');
                }
                if (!BackChannelControl || !isProperDstAddress)
                {
                    return m_Configuration["DstAddress"] as string;
                }
                else
                {
                    return m_BackchannelAddress;
                }

            }
            set
            {
                // Back-channel mode is chosen from the new value. It applies only with
                // BackChannelControl on and a value starting with '@'. Otherwise the value goes
                // through the same IPv4 checks as the input connection and is stored in the
                // configuration.
                bool isProperDstAddress = false;
                if (!string.IsNullOrEmpty(value))
                {
                    isProperDstAddress = (value[0] == '@');
                }
                if (!BackChannelControl || !isProperDstAddress)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        value = "0.0.0.0";
                    }
                    if (string.Compare(value, "0.0.0.0") != 0)
                    {
                        IPAddressEx ipAddress = IPAddressEx.TryParse(value);
                        if (value.Split(".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Length != 4 || ipAddress == null)
                        {
                            throw new InvalidRangeException();
                        }
                        if (ipAddress.IsIPv4Reserved || ipAddress.IsIPv4GlobalBroadcast)
                        {
                            throw new InvalidRangeException();
                        }
                    }
                    if (!object.Equals(value, m_Configuration["DstAddress"]))
                    {
                        m_Configuration["DstAddress"] = value;
                        m_modified = true;
                    }
                }
                else
                {
                    // A back-channel address may be up to 90 characters. It is kept only in
                    // memory, so the configuration address is left as it was.
                    if (!isProperDstAddress || value.Length > 90)
                    {
                        throw new InvalidRangeException();
                    }
                    m_modified = true;
                }
                if (BackChannelControl)
                {
                    m_BackchannelAddress = value;
                }
            }
        }

        public ushort DstPort
        {
            get
            {
                bool isProperDstAddress = false;
                if (!string.IsNullOrEmpty(m_BackchannelAddress))
                {
                    isProperDstAddress = (m_BackchannelAddress[0] == '@');
                }
                if (!BackChannelControl || !isProperDstAddress)
                {
                    return Convert.ToUInt16(m_Configuration["DstPort"]);
                }
                else
                {
                    // Before a back-channel id has been set the field is -1, and this cast yields
                    // 65535.
                    return (ushort)m_BackchannelId;
                }

            }
            set
            {
                // The mode comes from the back-channel address already held, not from the port.
                // DstAddress must therefore be set before DstPort for the value to be taken as a
                // back-channel id.
                bool isProperDstAddress = false;
                if (!string.IsNullOrEmpty(m_BackchannelAddress))
                {
                    isProperDstAddress = (m_BackchannelAddress[0] == '@');
                }
                if (!BackChannelControl || !isProperDstAddress)
                {
                    // Only the stored port rejects zero.
                    if (value == 0)
                    {
                        throw new InvalidRangeException();
                    }
                    if (value != Convert.ToUInt16(m_Configuration["DstPort"]))
                    {
                        m_Configuration["DstPort"] = value;
                        m_modified = true;
                    }
                }
                else
                {
                    // Back-channel ids range from 0 to 255 and are kept only in memory.
                    if (value > 255)
                    {
                        throw new InvalidRangeException();
                    }
                    m_BackchannelId = value;
                    m_modified = true;
                }

            }
        }

        public string DstOutput
        {
            get
            {
                return m_Configuration["DstOutput"] as string;
            }
            set
            {
                if (!object.Equals(value, m_Configuration["DstOutput"]))
                {
                    m_Configuration["DstOutput"] = value;
                    m_modified = true;
                }
            }
        }

        public string DstDecoder
        {
            get
            {
                return m_Configuration["DstDecoder"] as string;
            }
            set
            {
                if (!object.Equals(value, m_Configuration["DstDecoder"]))
                {
                    m_Configuration["DstDecoder"] = value;
                    m_modified = true;
                }
            }
        }

        public string ConnectionType
        {
            get
            {
                return m_Configuration["ConnectionType"] as string;
            }
            set
            {
                if (!object.Equals(value, m_Configuration["ConnectionType"]))
                {
                    m_Configuration["ConnectionType"] = value;
                    m_modified = true;
                }
            }
        }

        public string CurrentConnectionType
        {
            get
            {
                // DstOutput is split on ':' with empty parts dropped. "3:1" has a non-zero first
                // part, so the configured ConnectionType is returned. "0:1", "x:1" or "3" fall
                // back to the boot connection type.
                string currentName = m_BootConnectionType;
                int currentId = 0;
                string[] output = DstOutput.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                if (output.Length == 2)
                {
                    try
                    {
                        currentId = Convert.ToInt32(output[0]);
                    }
                    catch { }
                }
                if (currentId != 0)
                {
                    currentName = ConnectionType;
                }
                return currentName;
            }
        }

        public string ActiveConnectionURI
        {
            get
            {
                return m_Configuration["ActiveConnectionURI"] as string;
            }
            set
            {
                if (!object.Equals(value, m_Configuration["ActiveConnectionURI"]))
                {
                    m_Configuration["ActiveConnectionURI"] = value;
                    m_modified = true;
                }
            }
        }

        public string ActiveConnectionStatus
        {
            get
            {
                // Disabled takes priority; "passive" is returned only for an enabled connection
                // with no active client.
                if (!Enabled)
                {
                    return "disabled";
                }
                if (m_ActiveClient == null)
                {
                    return "passive";
                }
                return m_ActiveClient.Status;
            }
        }

        public string ClientIp
        {
            get
            {
                return m_ClientIp;
            }
            set
            {
                m_ClientIp = value;
            }
        }

        public int MaximumFrameRate
        {
            get
            {
                return Convert.ToInt32(m_Configuration["MaximumFrameRate"]);
            }
            set
            {
                // Compares against the converted stored value, so an unchanged rate does not flag
                // a change.
                if (value != MaximumFrameRate)
                {
                    m_Configuration["MaximumFrameRate"] = value;
                    m_modified = true;
                }
            }
        }

        public IP2PActiveClient ActiveClient
        {
            get
            {
                return m_ActiveClient;
            }
            set
            {
                m_ActiveClient = value;
            }
        }

        public virtual List<P2PActiveClientSupportedCodec> SupportedCodecList
        {
            get
            {
                // A new empty list is returned on each call.
                return new List<P2PActiveClientSupportedCodec>();
            }
        }

        public virtual P2PStreamMode StreamMode
        {
            get
            {
                // The stored value is parsed case-insensitively. The setter stores the enum value,
                // whose text form parses back to the same member.
                return (P2PStreamMode)Enum.Parse(typeof(P2PStreamMode),
                    m_Configuration["ActiveStreamMode"].ToString(), true);
            }
            set
            {
                m_Configuration["ActiveStreamMode"] = value;
                m_modified = true;
            }
        }

        public virtual string SrcAddress
        {
            get
            {
                return m_Configuration["SrcAddress"] as string;
            }
            set
            {
                IPAddressEx ipAddress = IPAddressEx.TryParse(value);
                if (value.Split(".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Length != 4 || ipAddress == null)
                {
                    throw new InvalidRangeException();
                }

                if (!object.Equals(value, m_Configuration["SrcAddress"]))
                {
                    m_Configuration["SrcAddress"] = value;
                    m_modified = true;
                }
            }
        }

        public virtual bool Liveness
        {
            get
            {
                // A disabled connection is never live. Otherwise the result is the active client's
                // streaming state, or the passive flag when there is no client.
                if (!Enabled)
                {
                    return false;
                }
                else if (m_ActiveClient == null)
                {
                    return m_PassiveLiveness;
                }
                else
                {
                    return m_ActiveClient.Streaming;
                }
            }
        }


        #endregion

        /// <summary>
        /// Returns the current value, then advances it.
        /// </summary>
        public static int GetNextConnectionId()
        {
            return m_NextConnectionId++;
        }

        /// <summary>
        /// Seeding runs only while the counter is zero and sets it to the highest stored output
        /// unique id plus one. With nothing stored, the first id handed out is 1.
        /// </summary>
        private static void InitNextConnectionId()
        {
            if (m_NextConnectionId != 0)
            {
                return;
            }
            // With no output configuration stored, the highest id is taken as 0.
            m_NextConnectionId =
                Configuration.RetrieveList<P2PMediaOutputConnectionConfiguration>("P2PMediaOutputConnection")
                .Select(x => x.GetUniqueIdInt()).DefaultIfEmpty(0).Max();
            m_NextConnectionId++;
        }

        #region IApiComponent Members
        public override List<PropertyDescription> Persist(PropertyNameList propertyNames)
        {
            return m_Configuration.Persist(propertyNames);
        }

        public override List<PropertyDescription> Refresh(PropertyNameList propertyNames)
        {
            // Each name with an ok status is read and written back through its property, so the
            // setters run on reloaded values. Status entries are matched to names by position.
            List<PropertyDescription> propertyDescriptionList = m_Configuration.Refresh(propertyNames);
            int index = 0;
            foreach (PropertyName propertyName in propertyNames)
            {
                if (propertyDescriptionList[index].Status == AttributeStatus.ok)
                {
                    PropertyInfo propertyInfo = GetType().GetProperty(propertyName.Name);
                    if (propertyInfo != null && propertyInfo.CanWrite)
                    {
                        propertyInfo.SetValue(this, propertyInfo.GetValue(this, null), null);
                    }
                }
                index++;
            }
            return propertyDescriptionList;
        }

        /// <summary>
        /// Export configuration
        /// </summary>
        public override void Export(StreamWriter writer, bool memory)
        {
            // Only the configuration object is exported; the in-memory back-channel values, client
            // address and active client are not.
            m_Configuration.Export(writer, memory);
        }
        #endregion
    }
    #endregion
}
