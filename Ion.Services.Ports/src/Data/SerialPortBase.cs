/*
 * Wraps one serial port's settings, held in a configuration record keyed by property name, and
 * exposes them as typed properties that convert the stored value on each read and write straight
 * back to the record on each set. A port is built in one of three ways: by loading a record by its
 * numeric id, by adopting a given record, or by cloning a template port under a newly allocated id
 * and detecting its electrical mode from board information. The static id counter and its lock are
 * shared by every instance in the process, and UpdateMaxUniqueId moves the counter past ids
 * already in use. Export, Refresh, Persist and Remove forward to the record.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Collections.Generic;

using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Helpers;
using Ion.Services.Ports.Common;
using Ion.Framework.Logging;
using Ion.Framework.Core;

namespace Ion.Services.Ports.Data
{
    /// <summary>
    /// Every typed property reads and writes through m_SPConfiguration, so two instances built on
    /// the same record object see each other's changes at once.
    /// </summary>
    public class SerialPortBase : IDatabase
    {
        // constructors
        public SerialPortBase(int id)
        {
            // Loads the record stored under the id's decimal string in the "SerialPort" section;
            // the direct cast throws InvalidCastException if the returned object is of another
            // type.
            m_SPConfiguration = (SerialPortConfiguration)Configuration.Retrieve(
                                        Convert.ToString(id), "SerialPort", typeof(SerialPortConfiguration), false
                                        );
        }

        public SerialPortBase(SerialPortConfiguration spConfiguration)
        {
            m_SPConfiguration = spConfiguration;
            // A record that lacks InternalId takes its SerialId value instead, before any property
            // reads it.
            if (m_SPConfiguration["InternalId"] == null)
            {
                m_SPConfiguration["InternalId"] = m_SPConfiguration["SerialId"];
            }
        }

        /// <summary>
        /// Clones the template port's line settings into a new record for board input
        /// LocalBoardInput; the TcpPort and Mode are derived rather than copied.
        /// </summary>
        public SerialPortBase(int LocalBoardInput, SerialPortBase defaultSP)
        {
            int id;
            lock (s_LockObject)
            {
                // The post-increment under the lock gives each caller a distinct id even when
                // several threads create ports at once, e.g. with s_Id at 4 this port gets 4 and
                // the next gets 5.
                id = s_Id++;
            }
            m_SPConfiguration = Configuration.CreateNew(Convert.ToString(id), "SerialPort", typeof(SerialPortConfiguration)) as SerialPortConfiguration;
            
            m_SPConfiguration["BoardId"] = defaultSP.BoardId;
            m_SPConfiguration["CpuId"] = defaultSP.CpuId;
            m_SPConfiguration["InternalId"] = LocalBoardInput;
            m_SPConfiguration["PortName"] = defaultSP.PortName;
            m_SPConfiguration["BaudRate"] = defaultSP.BaudRate;
            m_SPConfiguration["DataBits"] = defaultSP.DataBits;
            m_SPConfiguration["Parity"] = defaultSP.Parity;
            m_SPConfiguration["StopBits"] = defaultSP.StopBits;
            // The TCP port is offset by the new id, so a template port of 5000 and id 3 give 5003;
            // in emulator mode the template's getter returns the override port, so the offset
            // starts from that. Convert.ToInt16 throws OverflowException once id exceeds 32767.
            m_SPConfiguration["TcpPort"] = defaultSP.TcpPort + Convert.ToInt16(id);

            m_SPConfiguration["ReadTimeout"] = defaultSP.ReadTimeout;
            m_SPConfiguration["WriteTimeout"] = defaultSP.WriteTimeout;
            m_SPConfiguration["Enabled"] = defaultSP.Enabled;


            // InternalId has to be written above, because this reads it back to ask the board
            // information which communication types the local CPU's port supports.
            BoardInfoSerialCommunicationType type = BoardInfoWrapper.GetSerialPortCommunicationType(BoardInfoWrapper.GetLocalCpuId(), (uint)this.InternalId);
            // The flags are tested in priority order, so a port that reports both Rs232 and Rs485
            // gets Rs232; Rs485 maps to Rs485_2, and a port that reports none of the three falls
            // back to Rs232.
            if((type & BoardInfoSerialCommunicationType.Rs232) == BoardInfoSerialCommunicationType.Rs232)
            {
                m_SPConfiguration["Mode"] = ModeSupportedValues.Rs232;
            }
            else if((type & BoardInfoSerialCommunicationType.Rs422) == BoardInfoSerialCommunicationType.Rs422)
            {
                m_SPConfiguration["Mode"] = ModeSupportedValues.Rs422;
            }
            else if ((type & BoardInfoSerialCommunicationType.Rs485) == BoardInfoSerialCommunicationType.Rs485)
            {
                m_SPConfiguration["Mode"] = ModeSupportedValues.Rs485_2;
            }
            else
            {
                m_SPConfiguration["Mode"] = ModeSupportedValues.Rs232;
            }

        }


        // Privaren members implementation
        public IConfiguration DataConfiguration
        {
            get { return m_SPConfiguration; }
        }

        public int Id
        {
            get
            {
                return Convert.ToInt32(m_SPConfiguration.UniqueId);
            }
        }
        
        public string SerialId
        {
            get
            {
                // Adds one to InternalId and appends the board, so InternalId 0 on board 2 gives
                // "1:2".
                return Convert.ToString(InternalId + 1) + ":" + Convert.ToString(BoardId);
            }
        }

        public int BoardId
        {
            get
            {
                return Convert.ToInt32(m_SPConfiguration["BoardId"]);
            }
        }

        public int CpuId
        {
            get
            {
                return Convert.ToInt32(m_SPConfiguration["CpuId"]);
            }
        }

        public int InternalId
        {
            get
            {
                return Convert.ToInt32(m_SPConfiguration["InternalId"]);
            }
        }

        public bool Enabled
        {
            get
            {
                return Convert.ToBoolean(m_SPConfiguration["Enabled"]);
            }
            set
            {
                m_SPConfiguration["Enabled"] = value;
            }
        }

        /// <summary>
        /// DuplexMode, DirectionMode and Handshake return fixed values and ignore anything stored
        /// in the record.
        /// </summary>
        public SerialPortDuplexMode DuplexMode
        {
            get
            {
                return SerialPortDuplexMode.full;
            }
        }

        public SerialPortDirectionMode DirectionMode
        {
            get
            {
                return SerialPortDirectionMode.bidirectional;
            }
        }

        public string PortName
        {
            get
            {
                return m_SPConfiguration["PortName"] as string;
            }
            set
            {
                m_SPConfiguration["PortName"] = value;
            }
        }

        public ushort TcpPort
        {
            get
            {
                // In emulator mode every port reports the same override port instead of its stored
                // one; the setter still writes the record, so the stored value is reported again
                // once emulation is off.
                if(ConfigurationSettings.GetInstance().IsEmulator)
                {
                    return (ushort)ConfigurationSettings.GetInstance().OverrideSerialPortPort;
                }
                else
                {
                    return Convert.ToUInt16(m_SPConfiguration["TcpPort"]);
                }
            }
            set
            {
                m_SPConfiguration["TcpPort"] = value;
            }
        }

        public bool TcpPortEnabled
        {
            get
            {
                return Convert.ToBoolean(m_SPConfiguration["TcpPortEnabled"]);
            }
            set
            {
                m_SPConfiguration["TcpPortEnabled"] = value;
            }
        }
 
        public string Mode
        {
            get
            {
                // A stored "Rs422-2" is reported as plain Rs422, so callers never see that name;
                // any other value, including one written by the setter, is returned as stored.
                if (m_SPConfiguration["Mode"] != null &&
                    m_SPConfiguration["Mode"].ToString() == "Rs422-2")
                {
                    return ModeSupportedValues.Rs422.ToString();
                }

                return Convert.ToString(m_SPConfiguration["Mode"]);
            
            }
            set
            {
                m_SPConfiguration["Mode"] = value;
            }
        }
 
        public int BaudRate
        {
            get
            {
                return Convert.ToInt32(m_SPConfiguration["BaudRate"]);
            }
            set
            {
                m_SPConfiguration["BaudRate"] = value;
            }
        }

        public int DataBits
        {
            get
            {
                return Convert.ToInt32(m_SPConfiguration["DataBits"]);
            }
            set
            {
                m_SPConfiguration["DataBits"] = value;
            }
        }

        public string StopBits
        {
            get
            {
                return Convert.ToString(m_SPConfiguration["StopBits"]);
            }
            set
            {
                m_SPConfiguration["StopBits"] = value;
            }
        }
 
        public string Parity
        {
            get
            {
                return Convert.ToString(m_SPConfiguration["Parity"]);
            }
            set
            {
                m_SPConfiguration["Parity"] = value;
            }
        }

        public string Handshake
        {
            get
            {
                return HandshakeSupportedValues.None;
            }
        }

        public int ReadTimeout
        {
            get
            {
                return Convert.ToInt32(m_SPConfiguration["ReadTimeout"]);
            }
        }

        public int WriteTimeout
        {
            get
            {
                return Convert.ToInt32(m_SPConfiguration["WriteTimeout"]);
            }
        }

        // methods

        #region Configurable Members

        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            // Raises the shared counter above NewMaxUniqId and never lowers it: with s_Id at 3,
            // passing 7 makes the next id 8, while passing 2 leaves it at 3.
            lock (s_LockObject)
            {
                if (NewMaxUniqId >= s_Id)
                {
                    s_Id = NewMaxUniqId + 1;
                }
            }
        }

        public void Export(StreamWriter writer, bool memory)
        {
            m_SPConfiguration.Export(writer, memory);
        }

        public List<PropertyDescription> Refresh(PropertyNameList propertyNames)
        {
            List<PropertyDescription> result = m_SPConfiguration.Refresh(propertyNames);

            // i walks result in step with propertyNames, which relies on the record returning one
            // description per requested name, in the same order.
            int i = 0;
            foreach (PropertyName name in propertyNames)
            {
                if (result[i].Status == AttributeStatus.ok)
                {
                    PropertyInfo pi = this.GetType().GetProperty(name.Name);
                    if (pi != null && pi.CanWrite)
                    {
                        // Each name refreshed with status ok that matches a writable public
                        // property has its current value read and written back through the setter,
                        // so the setter's logic runs on the refreshed value; for the setters here
                        // this stores the converted value again, e.g. BaudRate held as "9600" is
                        // stored back as the int 9600. Names with no matching property, or
                        // read-only ones such as Id, are skipped.
                        pi.SetValue(this, pi.GetValue(this, null), null);
                    }
                }
                i++;
            }
            return result;
        }

        public List<PropertyDescription> Persist(PropertyNameList propertyNames)
        {
            return m_SPConfiguration.Persist(propertyNames);
        }

        public virtual bool Remove()
        {
            return m_SPConfiguration.Remove();
        }

        #endregion
        // attributes
        private SerialPortConfiguration m_SPConfiguration;
        private ILogger m_Logger = IonLogger.GetInstance();
        private bool m_logActive;

        private IntPtr m_pSerialPortCtrl = IntPtr.Zero;
        private System.IO.Ports.SerialPort m_SerialPortDriver = new System.IO.Ports.SerialPort();

        /// <summary>
        /// Guards s_Id across all instances; being protected, it is also the lock any subclass
        /// shares.
        /// </summary>
        protected static object s_LockObject = new object();
        private static int s_Id = 1;

        internal bool LogActive
        {
            get { return m_logActive; }
            set { m_logActive = value; }
        }
    }    
}
