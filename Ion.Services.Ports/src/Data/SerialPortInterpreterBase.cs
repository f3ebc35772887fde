/*
 * Holds the settings that attach an interpreter to a serial port, stored in a configuration record
 * and exposed as typed properties that convert on read and write straight through on set. An
 * instance loads a record by id, adopts a given record, or copies a template's settings into a new
 * record whose id comes from a process-wide counter guarded by a lock. Export, Refresh, Persist
 * and Remove forward to the record, and ReferencedSerialPort resolves the stored port id to a live
 * port through the serial port manager service.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Collections.Generic;
using Ion.Services.Ports.Common;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Core;
using Ion.Framework.Logging;

namespace Ion.Services.Ports.Data
{
    public class SerialPortInterpreterBase : IDatabase
    {
        // constructors
        public SerialPortInterpreterBase(int id)
        {
            m_Configuration = (SerialPortInterpreterConfiguration)Configuration.Retrieve(
                                        Convert.ToString(id), "SerialPortInterpreter", typeof(SerialPortInterpreterConfiguration), false
                                        );
        }

        public SerialPortInterpreterBase(SerialPortInterpreterConfiguration Configuration)
        {
            m_Configuration = Configuration;
        }

        /// <summary>
        /// Only Enable, Interpreter and Source come from the template; the port link is taken from
        /// SerialPort, whose UniqueId is stored so ReferencedSerialPort can find the port later.
        /// </summary>
        public SerialPortInterpreterBase(ISerialPort SerialPort, SerialPortInterpreterBase defaultSP)
        {
            int id;
            lock (s_LockObject)
            {
                // This counter and its lock are static fields of this class, separate from those
                // of SerialPortBase, so interpreter ids are numbered independently of port ids.
                id = s_Id++;
            }
            m_Configuration = Configuration.CreateNew(Convert.ToString(id), "SerialPortInterpreter", typeof(SerialPortInterpreterConfiguration)) as SerialPortInterpreterConfiguration;

            m_Configuration["SerialPortUniqueId"] = SerialPort.UniqueId;
            m_Configuration["Enable"] = defaultSP.Enable;
            m_Configuration["Interpreter"] = defaultSP.Interpreter;
            m_Configuration["Source"] = defaultSP.Source;
        }

        // Privaren members implementation
        public IConfiguration DataConfiguration
        {
            get { return m_Configuration; }
        }

        public int SerialPortUniqueId
        {
            get
            {
                return Convert.ToInt32(m_Configuration["SerialPortUniqueId"]);
            }

            set
            {
                m_Configuration["SerialPortUniqueId"] = value;
            }
        }

        public bool Enable
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["Enable"]);
            }
            set
            {
                m_Configuration["Enable"] = value;
            }
        }

        public string Interpreter
        {
            get
            {
                return Convert.ToString(m_Configuration["Interpreter"]);
            }

            set
            {
                m_Configuration["Interpreter"] = value;
            }
        }

        public string Source
        {
            get
            {
                return Convert.ToString(m_Configuration["Source"]);
            }

            set
            {
                m_Configuration["Source"] = value;
            }
        }

        #region Configurable Members

        // methods
        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            // Moves the counter past NewMaxUniqId without ever lowering it, e.g. passing 5 while
            // s_Id is 2 makes the next id 6.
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
            m_Configuration.Export(writer, memory);
        }

        public List<PropertyDescription> Refresh(PropertyNameList propertyNames)
        {
            List<PropertyDescription> result = m_Configuration.Refresh(propertyNames);

            int i = 0;
            // Results are matched to names by position; each name refreshed with status ok that
            // names a writable property is re-set through its setter, e.g. Enable held as "true"
            // is stored back as the bool true.
            foreach (PropertyName name in propertyNames)
            {
                if (result[i].Status == AttributeStatus.ok)
                {
                    PropertyInfo pi = this.GetType().GetProperty(name.Name);
                    if (pi != null && pi.CanWrite)
                    {
                        pi.SetValue(this, pi.GetValue(this, null), null);
                    }
                }
                i++;
            }
            return result;
        }

        public List<PropertyDescription> Persist(PropertyNameList propertyNames)
        {
            return m_Configuration.Persist(propertyNames);
        }

        public virtual bool Remove()
        {
            return m_Configuration.Remove();
        }

        #endregion



        public ISerialPort ReferencedSerialPort()
        {
            // The port is looked up once and cached; if the manager service is absent or returns
            // null, the field stays null and the lookup runs again on the next call. Changing
            // SerialPortUniqueId after a successful lookup does not replace the cached port.
            if (m_SerialPort == null)
            {
                // The direct cast throws InvalidCastException if the service registered under this
                // name has another type.
                ISerialPortManager sPortManager = (ISerialPortManager)ServiceManager.GetInstance().GetService("SerialPortManager");
                if (sPortManager != null)
                {
                    m_SerialPort = sPortManager.GetSerialPort(SerialPortUniqueId);
                }
            }
            return m_SerialPort;
        }

        // attributes
        private SerialPortInterpreterConfiguration m_Configuration;
        private ISerialPort m_SerialPort;
        private ILogger m_Logger = IonLogger.GetInstance();
        private bool m_logActive;

        private System.IO.Ports.SerialPort m_SerialPortDriver = new System.IO.Ports.SerialPort();

        protected static object s_LockObject = new object();
        private static int s_Id = 1;


        internal bool LogActive
        {
            get { return m_logActive; }
            set { m_logActive = value; }
        }

    }
}
