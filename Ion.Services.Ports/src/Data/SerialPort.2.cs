/*
 * Joins a stored serial configuration (_serialBase) to a physical port (serialPhysical) and a
 * SerialCommThread that moves the bytes. Writes from the application or the network go through
 * SendDataFromNet: it opens the port on demand, raises an event, applies the gateway filter and
 * writes to the comm thread. Bytes read from the port come in through DataReceived: it filters
 * them, forwards them to the network event, then passes them to the P2P connection, the routing
 * interpreter and the websocket. Each configuration setter saves to the database and then reopens,
 * reconfigures or restarts TCP listening. A NetServer with a session manager accepts TCP clients
 * and serves each one on its own thread.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Net.Sockets;
using Ion.Code;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Point_to_Point;
using Ion.Services.Ports;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Common.Serial;
using Ion.Services.Core;
#endregion
namespace Ion.Services.Ports.Data
{
    public partial class SerialPort : DataObject, IDatabase, ISerialPort
    {
        /// <summary>
        /// Static, so a single value is shared by every SerialPort instance.
        /// </summary>
        private static int ListenTimeout = 250000;	// 250 ms 
        #region Events

        /// <summary>
        /// Event generated when data arrives at the serial port
        /// </summary>
        public event OnNewDataCallback NewSerialPortData;
        /// <summary>
        /// Event generated when data arrives at the serial port from the network
        /// </summary>
        public event OnNewDataCallback NewSerialPortFromNetData;
        /// <summary>
        /// Event generated when data arrives at the serial port to be send to the network
        /// </summary>
        public event OnNewDataCallback NewSerialPortToNetData;
        #endregion
        #region Constructor

        /// <summary>
        /// The constructor only stores its arguments. It does not open the port or start listening;
        /// createNetListener is just recorded. Parent is set to the physical port, so this object
        /// sits under it in the data object tree.
        /// </summary>
        public SerialPort(SerialPortBase SerialBase, ISerialPortPhysical Physical, bool ManagedBySerialPortManager, bool CreateNetListener)
        {
            _serialBase = SerialBase;


            serialPhysical = Physical;

            Parent = serialPhysical;

            managedBySerialPortManager = ManagedBySerialPortManager;

            createNetListener = CreateNetListener;

            IsLocked = false;

            log = LogGroup.GetLogGroup(LogGroups.PortServices);
        }
        #endregion
        #region Properties
        /// <summary>
        /// UniqueId and InternalId both return Port, so the two are always equal for a given
        /// instance.
        /// </summary>
        public int UniqueId
        {
            get { return Port; }
        }
        public string SerialId
        {
            get { return serialPhysical.ToString(); }
        }
        public int CpuId
        {
            get { return serialPhysical.GetCPUID(); }
        }
        public int InternalId
        {
            get { return Port; }
        }

        #region Config Properties

        [Property(ComponentAttributeName = "#.enabled", IsPublic = true, ReadAccess = 4, HttpServiceName = "io", ServiceName = "SerialPortManager", IsCodeDefined = true)]
        public override bool Enabled
        {
            get { return _serialBase.Enabled; }
            set
            {
                // Writing the current value returns at once, so repeated writes cause no database
                // save and no reopen or close.
                if (value == Enabled)
                {
                    return;
                }

                // The new value is saved before Open or Close runs, so the stored setting reflects
                // the request even if opening the port then fails.
                _serialBase.Enabled = value;
                SaveToDb();

                if (Enabled)
                {
                    // try to open this serial port
                    Open();
                }
                else
                {
                    // Close this serial port
                    Close();
                }
            }
        }

        [Property(ComponentAttributeName = "#.duplexmode", PossibleValues = "full", IsPublic = false, IsExportable = false, ReadAccess = 4, HttpServiceName = "io", ServiceName = "SerialPortManager", IsCodeDefined = true)]
        public virtual SerialPortDuplexMode DuplexMode
        {
            get { return _serialBase.DuplexMode; }
        }
        [Property(ComponentAttributeName = "#.direction", PossibleValues = "bidirectional", IsPublic = false, IsExportable = false, ReadAccess = 4, HttpServiceName = "io", ServiceName = "SerialPortManager", IsCodeDefined = true)]
        public virtual SerialPortDirectionMode DirectionMode
        {
            get { return _serialBase.DirectionMode; }
        }
        public string PortName
        {
            get { return _serialBase.PortName; }
        }

        [Property(ComponentAttributeName = "#.tcpport", MinValue = 1, MaxValue = 65535, ReadAccess = 4, HttpServiceName = "io", ServiceName = "SerialPortManager", IsCodeDefined = true)]
        public virtual ushort TcpPort
        {
            get { return _serialBase.TcpPort; }
            set
            {
                // TcpPort is a ushort, so a value of 0 is the only way to switch P2P off through
                // this setter.
                bool changed = value != TcpPort;
                if (!changed)
                {
                    return;
                }

                _serialBase.TcpPort = value;
                SaveToDb();

                // P2P follows the port number. For example, changing 4001 to 4002 stops the server
                // on 4001, drops it and starts a new one on 4002, while setting 0 stops listening
                // and disconnects every client.
                P2PEnable = (TcpPort > 0);
                if (P2PEnable)
                {
                    // StartListeningOverIp only builds a NetServer when none exists, so the old
                    // server is stopped and dropped first to build one on the new port number.
                    StopListeningOverIp();
                    netServer = null;
                    StartListeningOverIp(TcpPort);
                }
                else
                {
                    StopListeningOverIp();
                    if (netClientSessions != null)
                    {
                        netClientSessions.DisconnectAllClients();
                    }
                }
            }
        }
        [Property(ComponentAttributeName = "#.tcpportenabled", ReadAccess = 4, HttpServiceName = "io", ServiceName = "SerialPortManager", IsCodeDefined = true)]
        public bool TcpPortEnabled
        {
            get { return _serialBase.TcpPortEnabled; }
            set
            {
                if (value == TcpPortEnabled)
                {
                    return;
                }

                _serialBase.TcpPortEnabled = value;
                SaveToDb();

                // StartListeningOverIp reuses any existing netServer, so re-enabling restarts the
                // server on the port it was first built with.
                if (TcpPortEnabled)
                {
                    StartListeningOverIp(TcpPort);
                }
                else
                {
                    StopListeningOverIp();

                    if (netClientSessions != null)
                    {
                        netClientSessions.DisconnectAllClients();
                    }
                }
            }
        }
        [Property(ComponentAttributeName = "#.mode", PossibleValues = "ModePossibleValues", IsPossibleValuesDynamic = true, ReadAccess = 4, HttpServiceName = "io", ServiceName = "SerialPortManager", IsCodeDefined = true)]
        public virtual string Mode
        {
            get { return _serialBase.Mode; }
            set
            {
                if (value == Mode)
                {
                    return;
                }

                _serialBase.Mode = value;
                SaveToDb();

                // A mode change calls Reconfigure(true), while baud rate, data bits, stop bits and
                // parity changes call Reconfigure(false).
                Reconfigure(true);
            }
        }
        public string ModePossibleValues
        {
            get
            {
                // The result is a comma-separated list. For example, it is
                // "_PASS_THROUGH_,LISTEN,UPDATE,PAYMENT_PROTOCOL" when a PaymentManager is found.
                string modes = "_PASS_THROUGH_,LISTEN,UPDATE";

                // PAYMENT_PROTOCOL is offered only when the service locator finds a PaymentManager
                // in the parent scope of this port.
                if (MgrServiceLocator.Find(this, ServiceLocator.FindScope.Parent, "PaymentManager")[0] != null)
                {
                    modes += ",PAYMENT_PROTOCOL";
                }

                return modes;
            }
         }
        [Property(ComponentAttributeName = "#.baudrate", PossibleValues = "BaudRatePossibleValues", IsPossibleValuesDynamic = true, ReadAccess = 4, HttpServiceName = "io", ServiceName = "SerialPortManager", IsCodeDefined = true)]
        public virtual int BaudRate
        {
            get { return _serialBase.BaudRate; }
            set
            {
                if (value != BaudRate)
                {
                    _serialBase.BaudRate = value;
                    SaveToDb();

                    Reconfigure(false);
                }
            }
        }
        /// <summary>
        /// Private, yet named in the BaudRate attribute's PossibleValues with
        /// IsPossibleValuesDynamic. The allowed rates therefore come from the physical port at read
        /// time, not from a fixed list.
        /// </summary>
        private string BaudRatePossibleValues
        {
            get { return serialPhysical.BaudRateValues; }
        }

        [Property(ComponentAttributeName = "#.databits", PossibleValues = "DataBitsValues", IsPossibleValuesDynamic = true, ReadAccess = 4, HttpServiceName = "io", ServiceName = "SerialPortManager", IsCodeDefined = true)]
        public virtual int DataBits
        {
            get { return _serialBase.DataBits; }
            set
            {
                if (value != DataBits)
                {
                    _serialBase.DataBits = value;
                    SaveToDb();

                    Reconfigure(false);
                }
            }
        }
        public string DataBitsValues
        {
            get { return serialPhysical.DataBitsLengthValues; }
        }
        [Property(ComponentAttributeName = "#.stopbits", PossibleValues = "StopBitsValues", IsPossibleValuesDynamic = true, ReadAccess = 4, HttpServiceName = "io", ServiceName = "SerialPortManager", IsCodeDefined = true)]
        public virtual string StopBits
        {
            // Stop bits and parity are held as strings, not enums, so the values are compared as
            // text.
            get { return _serialBase.StopBits; }
            set
            {
                if (!StopBits.Equals(value))
                {
                    _serialBase.StopBits = value;
                    SaveToDb();

                    Reconfigure(false);
                }
            }
        }
        public string StopBitsValues
        {
            get { return serialPhysical.StopBitsValues; }
        }
        /// <summary>
        /// Unlike baud rate, data bits and stop bits, the parity choices are a fixed list in the
        /// attribute and do not depend on the physical port.
        /// </summary>
        [Property(ComponentAttributeName = "#.parity", PossibleValues = "None,Even,Odd,Mark,Space", ReadAccess = 4, HttpServiceName = "io", ServiceName = "SerialPortManager", IsCodeDefined = true)]
        public virtual string Parity
        {
            get { return _serialBase.Parity; }
            set
            {
                if (value != Parity)
                {
                    _serialBase.Parity = value;
                    SaveToDb();
                    Reconfigure(false);
                }
            }
        }
        /// <summary>
        /// Handshake and the two timeouts are read-only here; they only ever reflect what the
        /// stored configuration holds.
        /// </summary>
        public virtual string Handshake
        {
            get { return _serialBase.Handshake; }
        }
        public virtual int ReadTimeout
        {
            get { return _serialBase.ReadTimeout; }
        }
        public virtual int WriteTimeout
        {
            get { return _serialBase.WriteTimeout; }
        }
        #endregion

        public override string ToString()
        {
            return "SerialPort [port: " + _serialBase.Port + " -Physical: " + serialPhysical + "]";
        }

        #region Defines if this port is controlled by the SerialPortManager
        public bool ManagedBySerialPortManager
        {
            get { return managedBySerialPortManager; }
        }
        #endregion
        #region Property defines if this port can run P2P over TCP
        /// <summary>
        /// A plain flag. The TcpPort setter derives it from the port number, and DataReceived
        /// forwards to the P2P connection only while it is true.
        /// </summary>
        public virtual bool P2PEnable
        {
            get
            {
                return p2PEnable;
            }
            
            set
            {
                p2PEnable = value;
            }
        }
        #endregion
        [Property(ComponentAttributeName = "#.state", IsPublic= true, ReadAccess = 4, HttpServiceName = "io", ServiceName = "SerialPortManager", IsCodeDefined = true, ReadOnly = true)]
        public virtual SerialPortState State
        {
            get 
            {
                // A port counts as open only when the physical port is open and a comm thread
                // exists and is running; an open port whose thread has stopped reports closed.
                if ( !IsOpen() )
                    return SerialPortState.closed;
                if(serialCommThread == null || !serialCommThread.IsRunning)
                    return SerialPortState.closed;
                return SerialPortState.open;
            }
        }
        #endregion
        #region Public Methods
        #region SendData
        #region Send Data, comes from the ISerialSender interface
        public ISerialNetFilter SerialNetFilter { get; set; }

        #region Send Data FROM APP

        /// <summary>
        /// This method sends data to the serial port, formatted when necessary.
        /// It is always called from above, never from within the serial port.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="dataLen"></param>
        public void SendData(byte[] data, uint dataLen)
        {
            // Application writes go down the same path as network writes, so they get the same
            // open-on-demand, event and filtering steps.
            this.SendDataFromNet(data, dataLen);
        }

        #endregion
        #region Serial Send data sent TO NET

        /// <summary>
        /// Nothing is written while the active interpreter is an ISerialPortUpdater; in that mode
        /// the data is dropped without notice.
        /// </summary>
        public void SendDataFromNet(byte[] data, uint dataLen)
        {
            // if we are configured to be a bridge or NOT update, output the data on the port
            if (ActiveInterpreter == null || !(ActiveInterpreter is ISerialPortUpdater))
            {

                // The port is opened lazily on the first write. If it still is not open
                // afterwards, the data is dropped and no error is raised.
                bool failedToOpen = false;
                if (!IsOpen())
                    Open();
                failedToOpen = !IsOpen();

                if (failedToOpen)
                    return;     // we just tried!

                if (serialCommThread == null || !serialCommThread.IsRunning)
                    return;

                #region Event - call event handler
                // The event fires before the gateway filter runs, so subscribers see the data as
                // it arrived, not as filtered.
                if (NewSerialPortFromNetData != null)
                {
                    NewSerialPortFromNetData(data, dataLen);
                }
                #endregion
                #region Websocket - write port activity message to websocket
                //We want to always label the data as being Sent from NET.  
                //We'll gateway the filters.
                DataObject.WriteWebSocket(Ion.Framework.WebSocket.WebSocketMessageType.SERIAL_PORT_ACTIVITY,
                                          new
                                          {
                                              port = _serialBase.Port + ":" + _serialBase.ComputedCpuId,
                                              Type = HistoryData.StringType.SENT,
                                              Filtered = HistoryData.StringType.SERIALLOG
                                          });
                #endregion

                #region SerialNetFilter - call gateway filter and send received data
                // The filter receives data and dataLen by ref and may replace them. A false return
                // drops the write entirely.
                if (SerialNetFilter != null && !SerialNetFilter.FilterFromNetData(this, ref data, ref dataLen))
                    return;
                #endregion
                #region putSerialComm - write received data to serial port
                // Writes the possibly filtered buffer and length, not necessarily what the caller
                // passed in.
                serialCommThread.WriteData(data, dataLen);
                #endregion

            }
        }

        /// <summary>
        /// Only raises NewSerialPortToNetData; with no subscribers the data goes nowhere.
        /// </summary>
        public void SendDataToNet(byte[] data, uint dataLen)
        {
            #region Event - call event handler
            if(NewSerialPortToNetData != null)
            {
                NewSerialPortToNetData(data, dataLen);
            }
            #endregion
        }

        #endregion

        #region Serial Receive data from Serial Port
        public void DataReceived(byte[] data, uint dataLen)
        {
            #region SerialNetFilter - call gateway filter for serial application
            #region Call Gateway Filters only if it isn't being used by a serial Server Session only read the TRANSACTION LOG
            // While a server session is connected, the filter and the forward to the network are
            // skipped, but the local delivery below still runs. Without a session, a filter
            // returning false ends the method before any local delivery.
            if(!IsServerSessionConnected())
            {
                if (SerialNetFilter != null)
                {
                    if (SerialNetFilter.FilterFromSerialData(this, ref data, ref dataLen))
                    {
                        SendDataToNet(data, dataLen);
                    }
                    else
                    {
                        // we only call interpreter if reception is not to be filtered
                        return;
                    }
                }
                else
                {
                    // default to send to net if no filtering is being done
                    SendDataToNet(data, dataLen);
                }
            }
            #endregion
            #endregion

            // if we are configured to be a bridge or NOT update, output the data on the port
            if (ActiveInterpreter == null || !(ActiveInterpreter is ISerialPortUpdater))
            {
                #region Event - call event handler
                // Subscribers, the P2P connection and the interpreter get the data after any
                // changes the filter made through its ref parameters.
                if (NewSerialPortData != null)
                {
                    NewSerialPortData(data, dataLen);
                }
                #endregion
                #region P2PConnection - send data to p2p connection
                // Both conditions are needed: the P2P flag may be set while no connection has been
                // added yet.
                if (P2PEnable && p2PConnection != null)
                {
                    p2PConnection.DataReceived(data, dataLen);
                }
                #endregion
                #region RouteData - send data to subscribers
                // Route subscribers get the data through the active interpreter's DataReceived.
                if (ActiveInterpreter is RouteDataInterpreter || ActiveInterpreter is PassthroughInterpreter)
                {
                    ((RouteDataInterpreter)ActiveInterpreter).DataReceived(data, dataLen);
                }
                #endregion
                #region Websocket - write port activity message to websocket
                //We want to always label the data as being received.  
                //We'll gateway the filters.
                DataObject.WriteWebSocket(Ion.Framework.WebSocket.WebSocketMessageType.SERIAL_PORT_ACTIVITY,
                                          new
                                          {
                                              port = _serialBase.Port + ":" + _serialBase.ComputedCpuId,
                                              Type = HistoryData.StringType.RECVD,
                                              Filtered = HistoryData.StringType.SERIALLOG
                                          });
                #endregion
            }
        }
        #endregion

        public bool LogActive { get; set; }
        #region P2P
        /// <summary>
        /// Only one P2P connection slot exists. Any instance above 0 throws, for example
        /// AddP2PConnection(1, c), and each add replaces the previous connection.
        /// </summary>
        public void AddP2PConnection(int instance, IP2PSerialConnection conn)
        {
            if (instance > 0)
                throw new Exception("instance (" + instance + ") > 0");

            p2PConnection = conn;

            Debug(instance + " [" + Name + "]");
        }
        public void RemoveP2PConnection(int instance)
        {
            if (instance > 0)
                throw new Exception("instance (" + instance + ") > 0");

            // Clears the single slot whichever connection is currently in it.
            p2PConnection = null;

            Debug(instance + " [" + Name + "]");
        }
        public IP2PSerialConnection GetP2PConnection(int instance)
        {
            if (instance > 0)
                throw new Exception("instance (" + instance + ") > 0");

            return p2PConnection;
        }
        #endregion
        #endregion
        #endregion
        #region Interpreter

        /// <summary>
        /// The interpreter must also be a DataObject, or the cast throws. It is added as a child
        /// and becomes the active interpreter, replacing any earlier one.
        /// </summary>
        public void AddInterpreter(ISerialPortInterpreter interpreter)
        {
            AddChild((DataObject)interpreter);


            ActiveInterpreter = interpreter;
        }
        public void RemoveInterpreter()
        {
            // Only the active reference is cleared; the interpreter added as a child stays in the
            // child list.
            ActiveInterpreter = null;
        }
        public ISerialPortInterpreter GetInterpreter()
        {
            return ActiveInterpreter;
        }
        #endregion
        #region Open, start, stop
        /// <summary>
        /// The order is: open the physical port, start the interpreter, record the restart time,
        /// then start the comm thread. The method returns false only when the physical open fails,
        /// since Start always returns true.
        /// </summary>
        internal bool Open()
        {
            // Try to open the serial port, update the operational status
            if (serialPhysical.OpenPort(_serialBase, this))
            {
                // we've opened so we are operational
                if (ActiveInterpreter != null)
                    ActiveInterpreter.Start();

                lastRestartTime = DateTime.Now;

                return Start();
            }

            return false;
        }

        private bool Start()
        {
            // A thread object that exists but has stopped is replaced by a new one, so calling
            // Open again revives a dead comm thread.
            if (serialCommThread == null || !serialCommThread.IsRunning)
            {
                serialCommThread = new SerialCommThread(serialPhysical, this);
                serialCommThread.Start();

            }

            return true;
        }
        private void Stop()
        {
            if (serialCommThread != null)
            {
                serialCommThread.Close();
                // Clearing the reference makes the next Start build a fresh thread instead of
                // reusing a closed one.
                serialCommThread = null;
            }
        }
        public void Close()
        {
            DebugHere("[" + Name + "]");

            // Close this serial port
            Stop();

            serialPhysical.ClosePort();
        }
        #endregion

        /// <summary>
        /// When the port is open, it writes an ASCII banner (spaces, "Restarting USB", spaces) to
        /// the port. When it is closed, it tries to reopen it. It returns false on a write
        /// exception or a failed open, and true otherwise.
        /// </summary>
        public bool ResetPhysicalPort()
        {
            if (serialPhysical.IsOpen)
            {
                try
                {
                    Warning("[" + Name + "] Resetting port",LogTransactionLevel.HIGH);

                    DelegateState.AsciiSequence seq = DelegateState.AsciiSequence.ASCII_SPACE_SPACE_SPACE_SPACE_SPACE_SPACE_SPACE_SPACE_SPACE_SPACE_SPACE_SPACE_SPACE_SPACE_SPACE_SPACE_SPACE_SPACE_SPACE_SPACE;
                    seq += DelegateState.AsciiSequence.StringToAsciiSequence("Restarting USB");
                    seq += DelegateState.AsciiSequence.ASCII_SPACE_SPACE_SPACE_SPACE;

                    SubscriberTxMessage message = new SubscriberTxMessage(0, 1000, 0, seq.BytesToSend);
                    // send the sequence of ascii to get the port to show as opened again
                    serialPhysical.WriteBytes(message);
                }
                catch (Exception e)
                {
                    // lastRestartTime is updated on the exception path and the reopen path, but
                    // not after a successful banner write.
                    lastRestartTime = DateTime.Now;
                    Error("[" + Name + "]  Exception during ResetPort [" + e.Message + "]", LogTransactionLevel.HIGH);
                    return false;
                }
            }
            else
            {
                lastRestartTime = DateTime.Now;

                Warning("[" + Name + "]  Resetting and opening port", LogTransactionLevel.HIGH);

                if ( !serialPhysical.OpenPort(_serialBase, this) )
                {
                    // RestartTimeout is divided by 1000 to print seconds; integer division
                    // truncates, for example 30000 gives 30.
                    Error("[" + Name + "]  Failed to open port.  Will retry again in " + (RestartTimeout / 1000) + " seconds",
                        LogTransactionLevel.HIGH);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The session manager and server are created only when missing, so the port argument
        /// matters only when the server is built. The callbacks are registered and Start is called
        /// on every call. The method always returns true.
        /// </summary>
        public bool StartListeningOverIp( ushort port )
        {
            if (netClientSessions == null)
            {
                netClientSessions = new SubscriberNetClientSessionManager();
            }

            if (netServer == null)
            {
                // The session manager is made before the server is built, so it is passed in.
                netServer = new NetServer(this, netClientSessions, port);
            }

            if(netServer != null && netClientSessions != null)
            {
                netServer.SetIncomingConnectionCallbackFunction(ProcessIncomingTcpConnection);
                netServer.SetIncomingConnectionThreadStopCallbackFunction(IncomingConnectionThreadStop);
                netServer.Start();
            }

            return true;
        }
        public void StopListeningOverIp()
        {
            if (netServer != null)
            {
                // The server reference is kept after stopping, so a later StartListeningOverIp
                // restarts this same server on its original port.
                netServer.Stop();
                netServer.WaitForComplete(1000);
            }
        }

        public void AddP2PSession(ISerialPortSession clientSession)
        {
            // netClientSessions is created only by StartListeningOverIp, so adding or removing
            // sessions relies on listening having started first.
            netClientSessions.AddClientSession(clientSession);
        }
        public void RemoveP2PSession(ISerialPortSession clientSession)
        {
            // Sessions are matched by SessionId, not by reference, and only the first match is
            // removed. The break leaves the loop right after Remove, so enumeration does not
            // continue over the changed collection.
            foreach (ISerialPortSession session in netClientSessions)
            {
                if (session.SessionId == clientSession.SessionId)
                {
                    netClientSessions.Remove(session);
                    break;
                }
            }
        }

        // all communications needs to cease, restart everything. we should not get
        // called back by communications.
		private bool IncomingConnectionThreadStop(int threadId, Exception e)
        {
            // threadId and e are not used; the result depends only on whether netServer is still
            // set.
            if (netServer != null)
            {
                // this is called back in the net server class thread, 
                // we don't want to be called back after stop? Someone should stop us!
                // call in a delegate thread
                DelegateState.Start(OnCloseThread);
            }
            else
            {
                // tell the server not to stop this thread, reset did it
                return false;
            }

            // we are stopping the thread, tell the server not to stop it
            // reset will restart
            return true;
        }

        /// <summary>
        /// Each connection is handled on its own thread, so the server's callback returns without
        /// waiting for the client loop.
        /// </summary>
        private void ProcessIncomingTcpConnection()
        {
            // start a new thread for new clients over the net
            DelegateState.Start(ProcessNewClient);
        }
        private void ProcessNewClient(object data)
        {
            // clientspprivarened counts completed attach cycles. It appears in the error log and
            // decides whether "Removing client" is logged.
            int clientspprivarened = 0;

            Information("[" + Name + "]  Allowing new client", LogTransactionLevel.MEDIUM);

            // client is waiting sleep on it for a bit
            Thread.Sleep(250);

            try
            {
                // every time we get the client just force the client to have it's own communication and
                // it will route it's way in.  No need to manually do point-to-point
                while (netServer.IsConnected)
                {
                    // stay in this loop until the client disconnects
                    if (Interpreter != null)
                    {
                        // When the server-net interpreter declines the client, continue re-checks
                        // netServer.IsConnected and tries again without attaching.
                        if (Interpreter is IServerNetInterpreter && !((IServerNetInterpreter)Interpreter).ProcessClientInterpreter(this))
                            continue;

                        ((DataObject)Interpreter).DebugHere("Attaching  [" + serialPhysical.GetType() + "]");

                        // An updater interpreter ends the loop without starting UpdateThread.
                        if (Interpreter is ISerialPortUpdater)
                            break;

                        // start another thread for sending serial port data to net
                        DelegateState.Start(UpdateThread);

                        // Polls every 500 until the comm thread is cleared or the client
                        // disconnects, then pauses 1000 before the next attach cycle.
                        while (serialCommThread != null && netServer.IsConnected)
                        {
                            Thread.Sleep(500);
                        }
                        Information("[" + Name + "]  Sleeping [Thread: " + Thread.CurrentThread.ManagedThreadId + "]", LogTransactionLevel.MEDIUM);
                        Thread.Sleep(1000);
                        Information("[" + Name + "]  Awake [Thread: " + Thread.CurrentThread.ManagedThreadId + "]", LogTransactionLevel.MEDIUM);

                        clientspprivarened++;
                    }
                    else
                    {
                        Information("[" + Name + "]  [Thread: " + Thread.CurrentThread.ManagedThreadId + "] no Interpreter", LogTransactionLevel.MEDIUM);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Error("[" + Name + "]  ProcessClient [netClient: " + clientspprivarened + "]  " + e.Message, LogTransactionLevel.HIGH);
            }
            finally
            {
                // Cleanup runs only when no sessions remain, so while any session is still in
                // netClientSessions the comm thread and server keep running.
                if (netClientSessions != null && netClientSessions.Count == 0)
                {
                    if (clientspprivarened != 0)
                        Information("[" + Name + "]  Removing client", LogTransactionLevel.MEDIUM);

                    // client has gone away disconnected
                    if (serialCommThread != null)
                        Stop();

                    if (netServer != null)
                    {
                        netServer.Stop();
                    }
                }
            }
        }
        #endregion
    }
}
