/*
 * Bridges one serial port to a remote TCP endpoint: a background thread keeps a TCP client socket
 * connected to DstAddress:DstPort and wraps each live connection in a SerialPortSession registered
 * with the serial port. All settings live in a P2PSerialConnectionConfiguration object that the
 * constructors load or build; property setters write into it and set m_modified only when the
 * value changes, and Persist, Refresh and Export delegate to it. StartConnection launches the
 * connection thread, and StopConnection sets a stop flag and then waits by locking the object the
 * thread holds for its whole run. SerialPort must be assigned before Enabled is read or the thread
 * runs, since both use it.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net;
using System.Linq;
using System.Reflection;
using System.Threading;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Data;
using Ion.Services.Ports.Serial;
using Ion.Framework.Helpers;
using Ion.Framework;
using System.IO;
using Ion.Services.Core.Common;

namespace Ion.Framework.Point_to_Point
{
    using System;
    using System.Reflection;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml;      

    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Service;
    using Ion.Framework.Logging;
    using Ion.Services;

    public class P2PSerialConnection : P2PConnection, IP2PSerialConnection, IApiComponent
    {
        #region Data Members

        /// <summary>
        /// Backing store for every property below; RegisterDataObject publishes it as
        /// DataConfiguration.
        /// </summary>
        private Ion.Services.Ports.Data.P2PSerialConnectionConfiguration m_ConnConfig;

        /// <summary>
        /// Counter shared by all connections, seeded by InitNextConnectionId and handed out by
        /// GetNextConnectionId.
        /// </summary>
        private static int m_NextConnectionId = 0;

        private ISerialPort m_SerialPort;

        // Thread Related
        private bool m_ConnectionThreadStopRequest = false;
        /// <summary>
        /// Used only as a lock target: the connection thread holds it for its entire run, so
        /// StopConnection's empty lock block returns only after the thread has left its loop and
        /// teardown.
        /// </summary>
        private System.Threading.Mutex m_ConnectionThreadRunning = new System.Threading.Mutex();
        #endregion

        #region Constructors
        /// <summary>
        /// Loads the stored configuration whose unique id is the given number.
        /// </summary>
        public P2PSerialConnection(int id)
        {
            InitNextConnectionId();
            m_ConnConfig = Ion.Framework.Service.Configuration.Retrieve<Ion.Services.Ports.Data.P2PSerialConnectionConfiguration>(Convert.ToString(id), "P2PSerialConnection", false);
            RegisterDataObject();
        }

        public P2PSerialConnection(Ion.Services.Ports.Data.P2PSerialConnectionConfiguration config)
        {
            InitNextConnectionId();
            m_ConnConfig = config;
            RegisterDataObject();
        }

        /// <summary>
        /// Clones a template connection into a new configuration with the given unique id,
        /// replacing SrcInput and Instance; reading template.Enabled also reads the template's
        /// serial port, so that must be set.
        /// </summary>
        public P2PSerialConnection(P2PSerialConnection template, int uniqueId, string srcInput, int instanceId)
        {
            InitNextConnectionId();
            m_ConnConfig = (Ion.Services.Ports.Data.P2PSerialConnectionConfiguration)Ion.Framework.Service.Configuration.CreateNew(uniqueId.ToString(), "P2PSerialConnection", typeof(Ion.Services.Ports.Data.P2PSerialConnectionConfiguration));
            m_ConnConfig["Enabled"] = template.Enabled;
            m_ConnConfig["Instance"] = instanceId;
            m_ConnConfig["Description"] = template.Description;
            m_ConnConfig["SrcAddress"] = template.SrcAddress;
            m_ConnConfig["SrcPort"] = template.SrcPort;
            m_ConnConfig["SrcInput"] = srcInput;
            m_ConnConfig["DstAddress"] = template.DstAddress;
            m_ConnConfig["DstPort"] = template.DstPort;
            m_ConnConfig["DstOutput"] = template.DstOutput;
            RegisterDataObject();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Six properties are registered; SrcAddress, SrcPort and DstOutput stay in the
        /// configuration without registration. ComponentName is a snapshot of FullName, so it
        /// reflects SrcInput and Instance as they were at this call.
        /// </summary>
        protected override void RegisterDataObject()
        {
            DataConfiguration = m_ConnConfig;
            ComponentName = FullName;
            //not including board id
            IncludeBoardId = false;

            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("Instance");
            AddPropertyRegInfo("Description");
            AddPropertyRegInfo("SrcInput");
            AddPropertyRegInfo("DstAddress");
            AddPropertyRegInfo("DstPort");

            // Component attributes are registered with the service manager only when Id is not -1.
            if (this.Id != -1)
            {
                Ion.Framework.Core.ServiceManager.GetInstance().RegisterComponentAttributes(this);
            }
        }
        #endregion

        #region Properties

        public int UniqueId
        {
            get
            {
                return Convert.ToInt32(m_ConnConfig.UniqueId);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.enabled", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "io", ServiceName = "SerialPortManager", IsExportable = false)]
        public override bool Enabled
        {
            get
            {
                // True only when both the stored flag and the serial port's P2PEnable are set.
                return Convert.ToBoolean(m_ConnConfig["Enabled"]) && m_SerialPort.P2PEnable;
            }

            set
            {
                // Compared with the stored flag rather than the getter; enabling is refused with
                // InvalidRangeException while the port disallows P2P, and disabling is always
                // accepted.
                if (value != Convert.ToBoolean(m_ConnConfig["Enabled"]))
                {
                    Console.WriteLine("P2PSerialConnection Enabled {0} {1}", value, m_SerialPort.P2PEnable);
                    if (value && !m_SerialPort.P2PEnable)
                        throw new InvalidRangeException();
                    m_ConnConfig["Enabled"] = value;
                    m_modified = true;
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.instance", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "io", ServiceName = "SerialPortManager", IsExportable = false)]
        public int Instance
        {
            get
            {
                // The stored value is read back through Convert.ToUInt16, so it must lie in
                // 0..65535 or the getter throws OverflowException, although the setter takes any
                // int.
                return Convert.ToUInt16(m_ConnConfig["Instance"]);
            }
            set
            {
                if (value != Convert.ToInt32(m_ConnConfig["Instance"]))
                {
                    m_ConnConfig["Instance"] = value;
                    m_modified = true;
                }
            }
        } 
        public string InstanceName
        {
            get
            {
                // Instance 3 gives "p2pconnection_3", the last segment of FullName.
                return "p2pconnection_" + this.Instance.ToString();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.description", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "io", ServiceName = "SerialPortManager", IsExportable = false, MaxSize = 255)]
        public string Description
        {
            get
            {
                return m_ConnConfig["Description"] as string;
            }

            set
            {
                // Validation runs before the comparison, so even an unchanged value is checked
                // against the ".description" attribute (MaxSize 255).
                Ion.Framework.Helpers.AttributeValidation.Validate(this, this.FullName + ".description", value);
                if (!object.Equals(value, m_ConnConfig["Description"]))
                {
                    m_ConnConfig["Description"] = value;
                    m_modified = true;
                }
            }
        }
        public string SrcAddress
        {
            get
            {
                return m_ConnConfig["SrcAddress"] as string;
            }

            set
            {
                if (!object.Equals(value, m_ConnConfig["SrcAddress"]))
                {
                    m_ConnConfig["SrcAddress"] = value;
                    m_modified = true;
                }
            }
        }

        public ushort SrcPort
        {
            get
            {
                return Convert.ToUInt16(m_ConnConfig["SrcPort"]);
            }
            set
            {
                if (value != Convert.ToUInt16(m_ConnConfig["SrcPort"]))
                {
                    m_ConnConfig["SrcPort"] = value;
                    m_modified = true;
                }
            }
        }
        [PropertyAttribute(ComponentAttributeName = "#.srcinput", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "io", ServiceName = "SerialPortManager", IsExportable = false, MaxSize = 32)]
        public string SrcInput
        {
            get
            {
                return m_ConnConfig["SrcInput"] as string;
            }

            set
            {
                if (!object.Equals(value, m_ConnConfig["SrcInput"]))
                {
                    m_ConnConfig["SrcInput"] = value;
                    m_modified = true;
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.dstaddress", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "io", ServiceName = "SerialPortManager", IsExportable = false, MaxSize = 15)]
        public string DstAddress
        {
            get
            {
                return m_ConnConfig["DstAddress"] as string;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "0.0.0.0";
                //Do not accept Reserved, Multicast or LimitedBroadcast addresses
                if (string.Compare(value, "0.0.0.0") != 0)
                {
                    IPAddressEx ip = IPAddressEx.TryParse(value);
                    // The value must split into exactly four non-empty dot-separated parts and
                    // parse as an address; "10.0.0" fails the four-part test even if it would
                    // parse.
                    if (value.Split(".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Length != 4 || null == ip)
                        throw new InvalidRangeException();
                    if (ip.IsIPv4Reserved || ip.IsIPv4Multicast || ip.IsIPv4GlobalBroadcast)
                        throw new InvalidRangeException();
                }
                if (!object.Equals(value, m_ConnConfig["DstAddress"]))
                {
                    m_ConnConfig["DstAddress"] = value;
                    m_modified = true;
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.dstport", MinValue = 1, MaxValue = 65535, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "io", ServiceName = "SerialPortManager", IsExportable = false)]
        public ushort DstPort
        {
            get
            {
                return Convert.ToUInt16(m_ConnConfig["DstPort"]);
            }
            set
            {
                // Checked against the ".dstport" attribute declared above with MinValue 1 and
                // MaxValue 65535 before the comparison.
                Ion.Framework.Helpers.AttributeValidation.Validate(this, this.FullName + ".dstport", value);
                if (value != Convert.ToUInt16(m_ConnConfig["DstPort"]))
                {
                    m_ConnConfig["DstPort"] = value;
                    m_modified = true;
                }
            }
        }

        public string DstOutput
        {
            get
            {
                return m_ConnConfig["DstOutput"] as string;
            }

            set
            {
                if (!object.Equals(value, m_ConnConfig["DstOutput"]))
                {
                    m_ConnConfig["DstOutput"] = value;
                    m_modified = true;
                }
            }
        }       

        public ISerialPort SerialPort
        {
            get
            {
                return m_SerialPort;
            }
            set
            {
                m_SerialPort = value;
            }
        }

        public override string FullName
        {
            get
            {
                // SrcInput "port1" and Instance 2 give "serialport_port1.p2pconnection_2".
                return String.Format("serialport_{0}.{1}", SrcInput, InstanceName);
            }
        }
        #endregion

        #region Static Methods
        public static int GetNextConnectionId()
        {
            // Returns the current value, then increments it: seeded to 8, successive calls return
            // 8, 9, 10.
            return m_NextConnectionId++;
        }

        //Not thread-safe
        private static void InitNextConnectionId()
        {
            // Seeding happens only while the counter is 0, and sets it to one more than the
            // highest stored unique id; stored ids 3 and 7 seed it to 8, and an empty list makes
            // Max throw out of the constructor.
            if (m_NextConnectionId != 0)
                return;
            m_NextConnectionId = Configuration.RetrieveList<Ion.Services.Ports.Data.P2PSerialConnectionConfiguration>("P2PSerialConnection").Max(x => x.GetUniqueIdInt());
            m_NextConnectionId++;
        }
        #endregion

        #region Methods
        public bool StartConnection()
        {
            try
            {
                m_ConnectionThreadStopRequest = false;
                // The thread gets ConnectionThreadEntryPoint; false is returned only if creating
                // or starting it throws.
                int tid = Ion.Framework.Helpers.ThreadManager.GetInstance().CreateThread("SerialConn_" + this.Instance.ToString(), new ThreadStart(this.ConnectionThreadEntryPoint), false, null);
                Ion.Framework.Helpers.ThreadManager.GetInstance().StartThread(tid, new object[] { this });
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public void StopConnection()
        {
            // If the thread is mid-pass, the lock waits through its current sleep, connect attempt
            // or teardown; if it never started, the lock returns at once.
            m_ConnectionThreadStopRequest = true;
            lock (m_ConnectionThreadRunning) { };
        }


        //
        // Entry point for the thread that opens the TCPIP connection and feeds the thread that sends data out through the serial port
        //
        private void ConnectionThreadEntryPoint()
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            SerialPortSession conn = null;

			// Each pass: while connected it sleeps 100 ms and rechecks; when disconnected it tears
			// down any old session, connects, and on success starts a session thread; any
			// exception sleeps 1000 ms before the next try.
			lock (m_ConnectionThreadRunning)
			{
				while (!m_ConnectionThreadStopRequest)
				{
					try
					{
						if (!socket.Connected)
						{
							// An existing session means the old socket dropped: it is unregistered
							// from the port, stopped, its thread stopped with a 5000 wait, closed,
							// and a new Socket is created for the next Connect.
							if (null != conn)
							{
								m_SerialPort.RemoveP2PSession(conn);
								conn.Stop();
								Ion.Framework.Helpers.ThreadManager.GetInstance().StopThread(conn.Tid, 5000);
								conn.Close();
								conn = null;
								socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
							}
							//Keepalive
							LibWrap.SetTcpKeepAlive((int)socket.Handle);
							// A 5-byte send buffer, 1000 ms send timeout and disabled Nagle keep
							// serial data going out promptly instead of being held for batching.
							socket.SendBufferSize = 5;
							// Connect blocks, and a refused or failed attempt throws into the
							// catch below, which waits 1000 ms.
							socket.Connect(DstAddress, DstPort);
							socket.SendTimeout = 1000;
							socket.Blocking = true;
							socket.NoDelay = true;
							if (socket.Connected)
							{
								IPEndPoint dstEP = socket.RemoteEndPoint as IPEndPoint;
								string clientName = String.Format("Serial port client at {0}:{1}", dstEP.Address.ToString(), dstEP.Port);
								// The session runs on its own thread through ProcessNewClient, and
								// is registered with the port and started only if Open succeeds.
								int tid = Ion.Framework.Helpers.ThreadManager.GetInstance().CreateThread(clientName, new System.Threading.ParameterizedThreadStart(this.ProcessNewClient), false, null);
								conn = new SerialPortSession(dstEP, tid);
								if (conn.Open(m_SerialPort, socket))
								{
									m_SerialPort.AddP2PSession(conn);
									Ion.Framework.Helpers.ThreadManager.GetInstance().StartThread(tid, new object[] { conn });
								}
							}
							else
								//Connection refused - wait ...
								Thread.Sleep(1000);
						}
						else
							//Wait a bit ...
							Thread.Sleep(100);
					}
					catch (Exception)
					{
						//Connection is problematic - clean and wait
						Thread.Sleep(1000);
					}
				}
				// Thread stop
				try
				{
					// After the stop request, a live session is torn down in the same order as on
					// reconnect; errors here are discarded.
					if (null != conn)
					{
						m_SerialPort.RemoveP2PSession(conn);
						conn.Stop();
						Ion.Framework.Helpers.ThreadManager.GetInstance().StopThread(conn.Tid, 5000);
						conn.Close();
						conn = null;
					}
					return;
				}
				catch{ }
			}
        }

        private void ProcessNewClient(object data)
        {
            // Exceptions from Start are discarded, and the finally closes the session however
            // Start ends.
            SerialPortSession c = data as SerialPortSession;
            try
            {
                c.Start();
            }
            catch (Exception)
            {
            }
            finally
            {
                c.Close();
            }
        }
        #endregion

        #region IDataObject Members

        public override List<Ion.Framework.Service.PropertyDescription> Persist(Ion.Framework.PropertyNameList propertyNames)
        {          
            return m_ConnConfig.Persist(propertyNames);
        }

        public override List<Ion.Framework.Service.PropertyDescription> Refresh(Ion.Framework.PropertyNameList propertyNames)
        {
            // Statuses are matched to names by position, so the list must come back in the same
            // order as propertyNames.
            List<Ion.Framework.Service.PropertyDescription> p = m_ConnConfig.Refresh(propertyNames);
            int idx = 0;
            foreach (Ion.Framework.PropertyName name  in propertyNames)
            {
                // For a name reported notwritable, the property is set to its own current value
                // through reflection so its setter runs again; properties without a setter are
                // skipped.
                if (p[idx].Status == Ion.Framework.AttributeStatus.notwritable)
                {
                   // Refresh IVariableObject cache
                   PropertyInfo info = this.GetType().GetProperty(name.Name);
                   if (info != null)
                   {
                       if (info.CanWrite)
                           info.SetValue(this, info.GetValue(this, null), null);
                   }
                }
                idx++;
            }
            return p;
        }

        public override void Export(System.IO.StreamWriter writer, bool memory)
        {
            m_ConnConfig.Export(writer, memory);
        }

        #endregion
    }
}
