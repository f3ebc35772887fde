/*
 * Holds the settings of one input-side point-to-point media connection. Most settings live in the
 * inherited configuration object; MTU, TTL and the SPS/PPS marker flag are kept only in fields.
 * Each constructor first seeds a static id counter from the stored input configurations. It then
 * either loads a configuration by id, adopts the one passed in, or creates a new one filled from a
 * template. Setters validate, write into the configuration and set m_modified on change. Refresh
 * reloads values and pushes them back through those setters, so validation runs again.
 */
namespace Ion.Services.Media.Point_to_Point
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Ion.Framework;
    using Ion.Framework.Helpers;
    using Ion.Framework.Point_to_Point;
    using Ion.Framework.Service;
    using Ion.Services.Media.Data;

    public abstract class P2PMediaInputConnection :
        P2PConnection,
        IP2PMediaInputConnection
    {
        /// <summary>
        /// Id counter used by every instance of this class, separate from the output connection
        /// counter; zero means it has not been seeded yet.
        /// </summary>
        private static int m_NextConnectionId;
        private bool m_AddSpsPpsRtpMarker;
        /// <summary>
        /// This field and the two next to it are not part of the configuration, so the template
        /// constructor does not copy them and Export does not write them.
        /// </summary>
        private uint m_Mtu = 1400;
        private uint m_Ttl = 1; // 1 hop, local sub network only, no router

        #region Constructor
        /// <summary>
        /// Loads the stored configuration whose unique id is the decimal text of id.
        /// </summary>
        public P2PMediaInputConnection(int id) : base()
        {
            InitNextConnectionId();
            m_Configuration = Configuration.Retrieve(
                Convert.ToString(id), "P2PMediaInputConnection", typeof(P2PMediaInputConnectionConfiguration), false);
        }

        public P2PMediaInputConnection(P2PMediaInputConnectionConfiguration config) : base()
        {
            InitNextConnectionId();
            m_Configuration = config;
        }

        /// <summary>
        /// Creates a fresh configuration under uniqueId and copies selected entries from template,
        /// but takes the instance number from the argument. Writing through the indexer skips the
        /// property setters, so template values are not validated here and m_modified stays
        /// unchanged.
        /// </summary>
        public P2PMediaInputConnection(
            P2PMediaInputConnectionConfiguration template,
            int uniqueId, int instance) : base()
        {
            InitNextConnectionId();
            m_Configuration = (P2PMediaInputConnectionConfiguration)
                Configuration.CreateNew(
                    uniqueId.ToString(), "P2PMediaInputConnection",
                    typeof(P2PMediaInputConnectionConfiguration));

            // Setup defaults
            m_Configuration["Enabled"] = template["Enabled"];
            m_Configuration["Instance"] = instance;

            //setup defaults
            m_Configuration["MediaType"] = template["MediaType"];
            m_Configuration["Description"] = template["Description"];
            m_Configuration["SrcInput"] = template["SrcInput"];
            m_Configuration["SrcEncoder"] = template["SrcEncoder"];
            m_Configuration["DstAddress"] = template["DstAddress"];
            m_Configuration["DstPort"] = template["DstPort"];
            m_Configuration["SrcVideoSourceIndex"] = template["SrcVideoSourceIndex"];
        }
        #endregion

        #region IP2POutput Members

        #region Properties
        public virtual int UniqueId
        {
            get
            {
                // The unique id is held by the configuration and converted here, so it must be
                // numeric text.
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


        public virtual int Instance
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

        /// <summary>
        /// For Instance 3 this yields "p2pconnection_3".
        /// </summary>
        public virtual string InstanceName
        {
            get
            {
                return string.Format("p2pconnection_" + this.Instance);
            }
        }

        public virtual string MediaType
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

        public virtual string Description
        {
            get
            {
                return m_Configuration["Description"] as string;
            }
            set
            {
                // Up to 120 characters are accepted; a 121-character description throws.
                // object.Equals then keeps an identical value from flagging a change.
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

        public virtual string SrcInput
        {
            get
            {
                return m_Configuration["SrcInput"] as string;
            }
            set
            {
                if (!object.Equals(value, m_Configuration["SrcInput"]))
                {
                    m_Configuration["SrcInput"] = value;
                    m_modified = true;
                }
            }
        }

        /// <summary>
        /// Encoder the connection streams, as stored; video connections derive it from the
        /// source index.
        /// </summary>
        public virtual string SrcEncoder
        {
            get
            {
                return m_Configuration["SrcEncoder"] as string;
            }
            set
            {
                if (!object.Equals(value, m_Configuration["SrcEncoder"]))
                {
                    m_Configuration["SrcEncoder"] = value;
                    m_modified = true;
                }
            }
        }

        public virtual uint SrcVideoSourceIndex
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["SrcVideoSourceIndex"]);
            }
            set
            {
                if (value != Convert.ToUInt32(m_Configuration["SrcVideoSourceIndex"]))
                {
                    m_Configuration["SrcVideoSourceIndex"] = value;
                    m_modified = true;
                }
            }
        }

        public virtual string DstAddress
        {
            get
            {
                return m_Configuration["DstAddress"] as string;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "0.0.0.0";
                }
                if (string.Compare(value, "0.0.0.0") != 0)
                {
                    IPAddressEx ipAddress = IPAddressEx.TryParse(value);
                    // Besides a successful parse, the text must split into exactly four non-empty
                    // dot-separated parts. A three-part value such as "10.1.1" fails that count
                    // even if the parser accepted it.
                    if (value.Split(".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Length != 4 || ipAddress == null)
                    {
                        throw new InvalidRangeException();
                    }

                    // Addresses that IPAddressEx flags as reserved or as the global broadcast are
                    // refused even when well-formed.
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
        }

        public virtual ushort DstPort
        {
            get
            {
                return Convert.ToUInt16(m_Configuration["DstPort"]);
            }
            set
            {
                // Port 0 is refused; 1 to 65535 are accepted.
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
        }

        public virtual uint Mtu
        {
            get
            {
                return m_Mtu;
            }
            // There is no range check, and the modified flag is set even when the same value is
            // written again; Ttl and AddSpsPpsRtpMarker behave the same way.
            set
            {
                m_Mtu = value;
                m_modified = true;
            }
        }

        public virtual uint Ttl
        {
            get
            {
                return m_Ttl;
            }
            set
            {
                m_Ttl = value;
                m_modified = true;
            }
        }

        public virtual bool AddSpsPpsRtpMarker
        {
            get
            {
                return this.m_AddSpsPpsRtpMarker;
            }
            set
            {
                this.m_AddSpsPpsRtpMarker = value;
                m_modified = true;
            }
        }

        public override int BoardId
        {
            get
            {
                // The board id is the number after the first colon of SrcInput. "enc:2" gives 2,
                // while "enc" or "enc:x" gives 0.
                var id = 0;
                var subString = SrcInput.Split(new char[] { ':' });
                if (subString.Length > 1 && int.TryParse(subString[1], out int connectionId))
                {
                    id = connectionId;
                }
                return id;
            }
        }
        #endregion

        /// <summary>
        /// Returns the current value, then advances it. After seeding to 8, successive calls return
        /// 8, then 9.
        /// </summary>
        public static int GetNextConnectionId()
        {
            return m_NextConnectionId++;
        }

        /// <summary>
        /// Seeding runs only while the counter is still zero. It sets the counter to the highest
        /// stored input unique id plus one, so stored ids 1, 4 and 7 make it 8.
        /// </summary>
        private static void InitNextConnectionId()
        {
            if (m_NextConnectionId != 0)
            {
                return;
            }
            m_NextConnectionId =
                Configuration.RetrieveList<P2PMediaInputConnectionConfiguration>("P2PMediaInputConnection")
                .Max(x => x.GetUniqueIdInt());
            m_NextConnectionId++;
        }

        #region IApiComponent Members
        public override List<PropertyDescription> Persist(PropertyNameList propertyNames)
        {
            return m_Configuration.Persist(propertyNames);
        }

        /// <summary>
        /// The configuration reloads the named values and reports a status for each. Every name
        /// with an ok status is read through its property and written back, so setter checks and
        /// side effects apply to the reloaded value.
        /// </summary>
        public override List<PropertyDescription> Refresh(PropertyNameList propertyNames)
        {
            List<PropertyDescription> propertyDescriptionList = m_Configuration.Refresh(propertyNames);
            int index = 0;
            foreach (PropertyName propertyName in propertyNames)
            {
                // Status entries are matched to names by position, so the list must keep the order
                // of propertyNames.
                if (propertyDescriptionList[index].Status == AttributeStatus.ok)
                {
                    // The lookup uses the runtime type, so properties of derived classes are
                    // found. Names with no property or no setter are skipped.
                    System.Reflection.PropertyInfo propertyInfo = GetType().GetProperty(propertyName.Name);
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
            // Only the configuration object is exported.
            m_Configuration.Export(writer, memory);
        }
        #endregion
    }
    #endregion
}
