/*
 * Bridges one serial port with TCP clients and holds its line settings, keeping every value in the
 * configuration record m_Base and copying each accepted change to the optional physical port.
 * Setters check values against lists built from the board type, OEM and CPU, and throw
 * InvalidRangeException for values that are not listed. Bytes read from the serial line enter
 * through DataReceived, raise NewSerialPortData, pass through the optional net filter and leave
 * through SendDataToNet. Bytes from the network enter through SendDataFromNet and are written to
 * the line by SendData. Open starts the physical port and a thread that accepts TCP clients; each
 * client whose session opens is registered in m_ClientDictionary and runs on its own thread. Close
 * stops the listener and the port, then stops every registered session.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Serial;
using System;
using System.Collections.Generic;
using LogGroups = Ion.Framework.Logging.TraceModule;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ion.Services.Core.Common;


namespace Ion.Services.Ports.Data
{
    /// <summary>
    /// Getters read m_Base. Validated setters write m_Base first and then push the value, re-read
    /// through the getter, to m_Physical when one is present.
    /// </summary>
    public class SerialPort : DataObject, ISerialPort, IDatabase
    {
        /// <summary>
        /// Socket.Poll takes microseconds, so 250000 is a quarter second. It bounds how long the
        /// accept loop waits before it checks the stop flag again, and so how long
        /// StopListeningOverIp waits for that loop to exit.
        /// </summary>
        private static readonly int ListenTimeout = 250000;
        /// <summary>
        /// Backing store for every setting, including Enabled, TcpPort, TcpPortEnabled, LogActive
        /// and the port name; set only in the constructor.
        /// </summary>
        private readonly SerialPortBase m_Base;
        /// <summary>
        /// May be null. Every use is guarded, so without a physical port State reports closed,
        /// SendData does nothing and setters update only m_Base.
        /// </summary>
        protected ISerialPortPhysical m_Physical;
        /// <summary>
        /// Keyed by session Id. It is also the lock that SendData takes, so serial writes from
        /// several sessions never overlap each other or session registration.
        /// </summary>
        private readonly Dictionary<string, ISerialPortSession> m_ClientDictionary = new Dictionary<string, ISerialPortSession>();
        /// <summary>
        /// Keyed by the caller's instance number; 3 is only the starting capacity, not a limit.
        /// </summary>
        private readonly Dictionary<int, IP2PSerialConnection> m_P2PSerialConnections = new Dictionary<int, IP2PSerialConnection>(3);
        protected bool m_P2PEnable = true;
        protected bool m_ManagedBySerialPortManager = true;
        protected bool m_CreateNetListener = true;
        private Socket m_ListeningSocket;
        /// <summary>
        /// Written by StopListeningOverIp and StartListeningOverIp; read by the accept loop and by
        /// the thread stop handler.
        /// </summary>
        private bool m_IncomingConnectionThreadStopped;
        private ThreadManagerStopHandler m_IncomingTcpCxThreadHandler;
        /// <summary>
        /// -1 means no accept thread is running; StopListeningOverIp only asks ThreadManager to
        /// stop a thread when the id is not -1.
        /// </summary>
        private int m_incomingTcpCxThreadId = -1;
        private ISerialPortInterpreter m_Interpreter;

        /// <summary>
        /// Raised with every block of bytes the physical port reports, before any net filtering.
        /// </summary>
        public event Ion.Services.Ports.Common.Serial.OnNewDataCallback NewSerialPortData;
        /// <summary>
        /// Raised with network bytes just before they are written to the serial line.
        /// </summary>
        public event Ion.Services.Ports.Common.Serial.OnNewDataCallback NewSerialPortFromNetData;
        /// <summary>
        /// Raised for every block headed to the network, raw or filtered.
        /// </summary>
        public event Ion.Services.Ports.Common.Serial.OnNewDataCallback NewSerialPortToNetData;

        //PTZ
        private IPtzControl m_PtzControl;

        /// <summary>
        /// The base name "serialport_" + SerialId matches ToString, which the Mode setter uses to
        /// build its attribute path.
        /// </summary>
        public SerialPort(SerialPortBase SerialBase, ISerialPortPhysical Physical, bool ManagedBySerialPortManager, bool CreateNetListener)
                : base(String.Format("serialport_{0}", SerialBase.SerialId),
            SerialBase.BoardId,
            SerialBase.DataConfiguration,
            false)
        {
            m_Base = SerialBase;
            m_Physical = Physical;
            m_ManagedBySerialPortManager = ManagedBySerialPortManager;
            m_CreateNetListener = CreateNetListener;

            if (m_Physical != null)
            {
                // Subscribing before configuring means any bytes the port reports from this point
                // on reach DataReceived.
                m_Physical.NewSerialPortData += DataReceived;

                // Copies every stored setting onto the physical port. An exception from any
                // assignment is swallowed, so settings after the one that failed stay unapplied
                // and construction still completes.
                try
                {
                    m_Physical.BaudRate = BaudRate;
                    m_Physical.DataBits = DataBits;
                    m_Physical.Handshake = Handshake;
                    m_Physical.LogActive = LogActive;
                    m_Physical.Mode = Mode;
                    m_Physical.Parity = Parity;
                    m_Physical.ReadTimeout = ReadTimeout;
                    m_Physical.StopBits = StopBits;
                    m_Physical.WriteTimeout = WriteTimeout;
                }
                catch
                {
                }
            }

            //MIB BROWSER
            AddPropertyRegInfo("Enabled");
            // Each name registered here matches a property declared in this class.
            AddPropertyRegInfo("DuplexMode");
            AddPropertyRegInfo("DirectionMode");
            AddPropertyRegInfo("TcpPort");
            AddPropertyRegInfo("Mode");
            AddPropertyRegInfo("BaudRate");
            AddPropertyRegInfo("DataBits");
            AddPropertyRegInfo("StopBits");
            AddPropertyRegInfo("Parity");
            AddPropertyRegInfo("State");

            AddPropertyRegInfo("TcpPortEnabled");

            // The lookup may return null if the PTZ service is not loaded yet; SendDataFromNet
            // retries it.
            m_PtzControl = ServiceManager.GetInstance().GetService("PtzManager") as IPtzControl;

            // Computed once here. It trims the lists in BaudRatePossibleValues, StopBitsValues and
            // ParityValues.
            m_isCpuMsm8953 = BoardInfoWrapper.GetCpuType(new BoardInfoBoardCpuInfo(BoardInfoBoard.Invalid, BoardInfoCpu.Invalid)) == BoardInfoCpuType.MSM8953;

        }

        public int UniqueId
        {
            get { return m_Base.Id; }
        }

        public string SerialId 
        {
            get { return m_Base.SerialId; }
        }

        public int CpuId
        {
            get { return m_Base.CpuId; }
        }

        public int InternalId
        {
            get { return m_Base.InternalId; }
        }

        /// <summary>
        /// True restarts the physical port and, when allowed, the TCP listener; false calls Stop,
        /// which closes both but leaves connected sessions registered. The flag is stored before
        /// the restart and is kept whether or not the restart succeeds.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enabled", IsPublic = true, ReadAccess = IonRole.User
            , HttpServiceName = "io", ServiceName = "SerialPortManager")]
        public override bool Enabled
        {
            get
            {
                return m_Base.Enabled;
            }
            set
            {
                m_Base.Enabled = value;

                if (value == true)
                {
                    ResetPhysicalPort();

                    if (m_CreateNetListener && TcpPortEnabled)
                    {
                        // The old listening socket is closed first so the new socket can bind the
                        // same port.
                        StopListeningOverIp();
                        StartListeningOverIp(TcpPort);
                    }
                }
                else
                {
                    Stop();
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.duplexmode", PossibleValues = "full" , IsPublic = false,
            IsExportable = false, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "SerialPortManager")]
        public virtual SerialPortDuplexMode DuplexMode
        {
            get
            {
                return m_Base.DuplexMode;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.direction", PossibleValues = "bidirectional", IsPublic = false,
            IsExportable = false, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "SerialPortManager")]
        public virtual SerialPortDirectionMode DirectionMode
        {
            get
            {
                return m_Base.DirectionMode;
            }
        }

        public string PortName
        {
            get
            {
                return m_Base.PortName;
            }
        }

        /// <summary>
        /// Setting 5000 while listening on 4000 with TCP enabled: a throwaway socket first binds
        /// 5000 on every interface and is closed; the listener on 4000 is stopped; a new one starts
        /// on 5000; only then is 5000 stored. If the probe fails, nothing has changed yet. If the
        /// new listener fails to start, 4000 stays stored and no listener is running.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.tcpport", MinValue = 1, MaxValue = ushort.MaxValue,
            ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "SerialPortManager")]
        public virtual ushort TcpPort 
        {
            get
            {
                return m_Base.TcpPort;
            }
            set
            {
                // Zero is rejected together with every port the probe cannot bind.
                if (value > 0)
                {
                    try
                    {
                        Socket tempsock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                        tempsock.Bind(new IPEndPoint(IPAddress.Any, value));
                        tempsock.Close();
                    }
                    catch (SocketException)
                    {
                        throw new InvalidRangeException();
                    }

                    //End Listening
                    StopListeningOverIp();

                    if (TcpPortEnabled) 
                    { 
                        //Start Listening again (on new port)
                        if (StartListeningOverIp(value))
                        {
                            m_Base.TcpPort = value;
                        }
                        else
                        {
                            throw new InvalidRangeException();
                        }
                    }
                    else
                    {
                        // With TCP disabled the port is only stored; it is used the next time
                        // TcpPortEnabled is set to true or Start runs.
                        m_Base.TcpPort = value;
                    }
                }
                else
                {
                    throw new InvalidRangeException();
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.tcpportenabled", ReadAccess = IonRole.User
            , HttpServiceName = "io", ServiceName = "SerialPortManager")]
        public bool TcpPortEnabled 
        {
            get
            {
                return m_Base.TcpPortEnabled;
            }
            // Turning on always restarts the listener on the stored TcpPort, even if one was
            // already running. The flag is stored whether or not StartListeningOverIp succeeds.
            set
            {
                if (value)
                {
                    StopListeningOverIp();
                    StartListeningOverIp(TcpPort);
                }
                else
                {
                    StopListeningOverIp();
                }

                m_Base.TcpPortEnabled = value;

            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.mode", PossibleValues = "ModePossibleValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "SerialPortManager")]
        public virtual string Mode
        {
            get
            {
                return m_Base.Mode;
            }
            set
            {
                // Validation is expected to throw for a value outside ModePossibleValues, so
                // nothing is stored when it fails.
                AttributeValidation.Validate(this, this.ToString() + ".mode", value);

                m_Base.Mode = value;

                if (m_Physical != null)
                {
                    m_Physical.Mode = Mode;
                }
            }
        }

        /// <summary>
        /// Builds a comma-separated list from the port's communication-type flags. A port reporting
        /// RS232 and RS422 yields the two matching values, and the 2-wire RS485 value is added only
        /// for one OEM on four board types. When no flag matches, RS232 is used, so the list is
        /// never empty.
        /// </summary>
        public string ModePossibleValues
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                BoardInfoSerialCommunicationType serialCommType = BoardInfoWrapper.GetSerialPortCommunicationType(BoardInfoWrapper.GetLocalCpuId(), (uint)this.InternalId);
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType((BoardInfoBoard)this.BoardId);
                BoardInfoOemId oemType = BoardInfoWrapper.GetOemId();

                if ((serialCommType & BoardInfoSerialCommunicationType.RS232) == BoardInfoSerialCommunicationType.RS232)
                    sb.Append(ModeSupportedValues.Rs232 + ",");
                if ((serialCommType & BoardInfoSerialCommunicationType.RS422) == BoardInfoSerialCommunicationType.RS422)
                    sb.Append(ModeSupportedValues.Rs422 + ",");
                if ((serialCommType & BoardInfoSerialCommunicationType.RS485_4) == BoardInfoSerialCommunicationType.RS485_4)
                    sb.Append(ModeSupportedValues.Rs485_4 + ",");

                if (oemType == BoardInfoOemId.AlneZo && (boardType == BoardInfoBoardType.ME1 || boardType == BoardInfoBoardType.ME2 || boardType == BoardInfoBoardType.SE1 || boardType == BoardInfoBoardType.PBIP))
                    sb.Append(ModeSupportedValues.Rs485_2 + ",");

                if (sb.Length == 0)
                    sb.Append(ModeSupportedValues.Rs232 + ",");

                // Removes the trailing comma left by the last Append, for example turning "A,B,"
                // into "A,B".
                if (sb.Length > 0 && sb[sb.Length - 1] == ',') sb = sb.Remove(sb.Length - 1, 1);

                return sb.ToString();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.baudrate", PossibleValues = "BaudRatePossibleValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "SerialPortManager")]
        public virtual int BaudRate
        {
            get
            {
                return m_Base.BaudRate;
            }
            set
            {
                // The int is converted to a string and checked for membership in the list below,
                // so any rate not listed for this CPU throws.
                if (AttributeValidation.CheckStringPossibleValue(value.ToString(), BaudRatePossibleValues))
                {
                    m_Base.BaudRate = value;

                    if (m_Physical != null)
                    {
                        m_Physical.BaudRate = BaudRate;
                    }
                }
                else
                {
                    throw new InvalidRangeException();
                }
            }
        }

        /// <summary>
        /// Builds the allowed rates as a comma-separated string: 13 values on an MSM8953 CPU and 24
        /// on other CPUs. The last entry in each branch has no comma, so no trimming is needed.
        /// </summary>
        private string BaudRatePossibleValues
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(BaudRateSupportedValues._300.ToString() + ",");
                sb.Append(BaudRateSupportedValues._600.ToString() + ",");
                sb.Append(BaudRateSupportedValues._1200.ToString() + ",");
                sb.Append(BaudRateSupportedValues._2400.ToString() + ",");
                sb.Append(BaudRateSupportedValues._4800.ToString() + ",");
                sb.Append(BaudRateSupportedValues._9600.ToString() + ",");
                sb.Append(BaudRateSupportedValues._19200.ToString() + ",");

                if (m_isCpuMsm8953)
                {
                    sb.Append(BaudRateSupportedValues._38400.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._57600.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._115200.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._230400.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._460800.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._921600.ToString());                
                }
                else
                { 
                    sb.Append(BaudRateSupportedValues._28800.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._38400.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._51200.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._56000.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._57600.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._64000.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._76800.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._115200.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._128000.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._153600.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._230400.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._250000.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._256000.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._460800.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._500000.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._576000.ToString() + ",");
                    sb.Append(BaudRateSupportedValues._921600.ToString());
                }

                return sb.ToString();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.databits", PossibleValues =  "DataBitsValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "SerialPortManager")]
        public virtual int DataBits
        {
            get
            {
                return m_Base.DataBits;
            }
            set
            {
                if (AttributeValidation.CheckStringPossibleValue(value.ToString(), DataBitsValues))
                {
                    m_Base.DataBits = value;

                    if (m_Physical != null)
                    {
                        m_Physical.DataBits = DataBits;
                    }
                }
                else
                {
                    throw new InvalidRangeException();
                }
            }
        }

        /// <summary>
        /// Five or six data bits are rejected on a TS6 board, for example setting 6 there throws
        /// InvalidRangeException.
        /// </summary>
        public string DataBitsValues
        {
            get
            {
                string possibleValues = "5,6,7,8";

                if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.Invalid) == BoardInfoBoardType.TS6)
                {         
                    possibleValues = "7,8";
                }

                return possibleValues;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.stopbits", PossibleValues = "StopBitsValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "SerialPortManager")]
        public virtual string StopBits
        {
            get
            {
                return m_Base.StopBits;
            }
            set
            {
                if (AttributeValidation.CheckStringPossibleValue(value, StopBitsValues))
                {
                    m_Base.StopBits = value;

                    if (m_Physical != null)
                    {
                        m_Physical.StopBits = StopBits;
                    }
                }
                else
                {
                    throw new InvalidRangeException();
                }
            }
        }

        public string StopBitsValues
        {
            get
            {
                // The 1.5 option is removed on TS6 boards and on MSM8953 CPUs.
                string possibleValues = "1,1.5,2";
                if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.Invalid) == BoardInfoBoardType.TS6 || m_isCpuMsm8953 == true)
                {
                    possibleValues = "1,2";
                }

                return possibleValues;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.parity", PossibleValues = "ParityValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "SerialPortManager")]
        public virtual string Parity
        {
            get
            {
                return m_Base.Parity;
            }
            set
            {
                // On an MSM8953 CPU, Mark and Space are not in the list and are rejected.
                if (AttributeValidation.CheckStringPossibleValue(value.ToString(), ParityValues))
                {
                    m_Base.Parity = value;

                    if (m_Physical != null)
                    {
                        m_Physical.Parity = Parity;
                    }
                }
                else
                {
                    throw new InvalidRangeException();
                }
            }
        }

        public string ParityValues
        {
            get 
            {
                string possibleValues = "None,Even,Odd,Mark,Space";

                if (m_isCpuMsm8953 == true)
                {                     
                    possibleValues = "None,Even,Odd";
                }

                return possibleValues;
            }
        }

        /// <summary>
        /// Handshake, ReadTimeout and WriteTimeout have no setter here, so they reach the physical
        /// port only through the constructor.
        /// </summary>
        public virtual string Handshake
        {
            get
            {
                return m_Base.Handshake;
            }
        }

        public virtual int ReadTimeout
        {
            get { return m_Base.ReadTimeout; }
        }

        public virtual int WriteTimeout
        {
            get { return m_Base.WriteTimeout; }
        }

        public override string ToString()
        {
            return "serialport_" + this.SerialId;
        }


        public bool ManagedBySerialPortManager
        {
            get { return m_ManagedBySerialPortManager; }
        }

        public virtual bool P2PEnable
        {
            get { return m_P2PEnable; }
            set
            {
                m_P2PEnable = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.state", IsPublic = true, ReadAccess = IonRole.User
            , HttpServiceName = "io", ServiceName = "SerialPortManager", ReadOnly = true)]
        public virtual SerialPortState State
        {
            // Reflects the physical port's own state; without one the port reports closed.
            get
            {
                if (m_Physical != null)
                {
                    return m_Physical.State;
                }

                return SerialPortState.closed;
            }
        }

        /// <summary>
        /// When set, the network path forwards the filter's messages instead of the raw bytes that
        /// arrived.
        /// </summary>
        private ISerialNetFilter m_SerialNetFilter;

        public ISerialNetFilter SerialNetFilter
        {
            get { return m_SerialNetFilter; }
            set { m_SerialNetFilter = value; }
        }

        
        /// <summary>
        /// The physical reference is read once into a local inside the lock, and a null reference
        /// returns without sending.
        /// </summary>
        public void SendData(byte[] data, uint dataLen)
        {
            lock (m_ClientDictionary)
            {
                ISerialPortPhysical physical = m_Physical;
                if (physical == null)
                {
                    return;
                }

                physical.SendData(data, dataLen);
            }
        }

        /// <summary>
        /// The order is fixed: observers see the bytes, then they go out on the serial line, then
        /// the PTZ service is asked to update its position.
        /// </summary>
        public void SendDataFromNet(byte[] data, uint dataLen)
        {
            NewSerialPortFromNetData?.Invoke(data, dataLen);
            SendData(data, dataLen);

            if (m_PtzControl == null)
                m_PtzControl = ServiceManager.GetInstance().GetService("PtzManager") as IPtzControl; //service could be loaded after this board - so lets search for it again 
            m_PtzControl?.UpdatePtzPosition(null);
        }

        public void SendDataToNet(byte[] data, uint dataLen)
        {
            NewSerialPortToNetData?.Invoke(data, dataLen);
        }

        /// <summary>
        /// Handler for the physical port's data event.
        /// </summary>
        public void DataReceived(byte[] data, uint dataLen)
        {
            NewSerialPortData?.Invoke(data, dataLen);

            if (m_SerialNetFilter != null)
            {
                CommandBuffer cb = null;
                // Drains every message the filter holds at this moment. Each buffer goes back to
                // the shared pool right after SendDataToNet returns, so event handlers must copy
                // the bytes rather than keep the array.
                while ((cb = m_SerialNetFilter.GetMessageData()) != null)
                {
                    SendDataToNet(cb.Buffer, (uint)(cb.ValidSize));
                    CommandBufferPool.GetInstance().BufferPool.Checkin(cb);
                }
            }
            else
                SendDataToNet(data, dataLen);
        }

        /// <summary>
        /// The getter reads m_logActive, while the setter writes the same value to the field,
        /// m_Base and the physical port.
        /// </summary>
        public bool LogActive
        {
            get { return m_logActive; }

            set
            {
                m_logActive = value;
                m_Base.LogActive = m_logActive;

                if (m_Physical != null)
                {
                    m_Physical.LogActive = m_logActive;
                }
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the instance number is already present.
        /// </summary>
        public void AddP2PConnection(int instance, IP2PSerialConnection conn)
        {
            m_P2PSerialConnections.Add(instance, conn);
        }

        public void RemoveP2PConnection(int instance)
        {
            // Removing an instance that is not present does nothing.
            m_P2PSerialConnections.Remove(instance);
        }

        /// <summary>
        /// Returns null when no connection is stored for the instance.
        /// </summary>
        public IP2PSerialConnection GetP2PConnection(int instance)
        {
            IP2PSerialConnection conn;
            m_P2PSerialConnections.TryGetValue(instance, out conn);
            
            return conn;
        }

        protected bool m_logActive;
        private readonly bool m_isCpuMsm8953;

        /// <summary>
        /// Only one interpreter is held; adding another replaces it.
        /// </summary>
        public void AddInterpreter(ISerialPortInterpreter interpreter)
        {
            m_Interpreter = interpreter;
        }

        public void RemoveInterpreter()
        {
            m_Interpreter = null;
        }

        public ISerialPortInterpreter GetInterpreter()
        {
            return m_Interpreter;
        }

        /// <summary>
        /// Copies the physical port's name into m_Base, then starts the port and the listener. Any
        /// exception is logged instead of thrown. On any failure the finally runs Close, so a
        /// partial start, such as an open port with a failed listener, is torn down and false is
        /// returned.
        /// </summary>
        internal bool Open()
        {
            bool success = false;
            try
            {
                if (m_Physical != null)
                {
                    m_Base.PortName = m_Physical.PortName;
                }

                success = Start();
            }
            catch (Exception e)
            {
                m_Logger.Log(LogGroups.SerialPort, e);
            }
            finally
            {
                if (success == false)
                {
                    Close();
                }
            }

            return success;
        }

        /// <summary>
        /// Opens the physical port before the listener. A failed open marks SerialPortManager
        /// critical with a COM port error code and returns before any listener starts. A failed
        /// listener records the TCP port number as the error detail.
        /// </summary>
        private bool Start()
        {
            if (m_Physical != null)
            {
                if (m_Physical.Start() == false)
                {
                    HealthCheckManager.GetInstance()["SerialPortManager"] = HealthCheckState.critical;
                    HealthCheckManager.GetInstance().AddErrorCode("SerialPortManager", "COM port",
                        HealthCheckErrorCode.open_failure);

                    return false;
                }
                else
                {
                    HealthCheckManager.GetInstance().RemoveErrorCode("SerialPortManager",
                        HealthCheckErrorCode.open_failure);
                }
            }

            if (m_CreateNetListener && TcpPortEnabled)
            {
                //Create thread that listens for incoming connections on TCP port.
                if (StartListeningOverIp(TcpPort) == false)
                {
                    HealthCheckManager.GetInstance()["SerialPortManager"] = HealthCheckState.critical;
                    HealthCheckManager.GetInstance().AddErrorCode("SerialPortManager", TcpPort.ToString(),
                        HealthCheckErrorCode.open_failure);

                    return false;
                }
                else
                {
                    HealthCheckManager.GetInstance().RemoveErrorCode("SerialPortManager", 
                        HealthCheckErrorCode.open_failure);
                }
            }

            return true;
        }

        /// <summary>
        /// Closes the listener before the physical port. Connected sessions are left untouched;
        /// Close handles them.
        /// </summary>
        private void Stop()
        {
            StopListeningOverIp();

            if (m_Physical != null)
            {
                m_Physical.Stop();
            }
        }

        /// <summary>
        /// Sessions are copied out and the dictionary is cleared under the lock, then stopped
        /// outside it. Each session thread's ProcessNewClient also takes this lock to unregister
        /// itself, so stopping threads while holding it could leave StopThread waiting its full
        /// 5000 ms.
        /// </summary>
        public void Close()
        {
            Stop();

            //Close sessions
            Dictionary<string, ISerialPortSession> clientsToClose = new Dictionary<string, ISerialPortSession>();

            lock (m_ClientDictionary)
            {
                foreach (KeyValuePair<string, ISerialPortSession> client in m_ClientDictionary)
                {
                    clientsToClose[client.Key] = client.Value;
                }

                m_ClientDictionary.Clear();
            }

            foreach (KeyValuePair<string, ISerialPortSession> client in clientsToClose)
            {
                client.Value.Stop();

                ThreadManager.GetInstance().StopThread(client.Value.Tid, 5000);
                client.Value.Close();
            }
        }

        /// <summary>
        /// Stops and restarts the physical port under a lock on it, so two concurrent resets cannot
        /// interleave. Returns true when there is no physical port.
        /// </summary>
        public bool ResetPhysicalPort()
        {
            bool retVal = true;

            if (m_Physical != null)
            {
                lock(m_Physical)
                {
                    m_Physical.Stop();

                    if (m_Physical.Start() == false)
                    {
                        HealthCheckManager.GetInstance()["SerialPortManager"] = HealthCheckState.critical;
                        HealthCheckManager.GetInstance().AddErrorCode("SerialPortManager", "COM port",
                            HealthCheckErrorCode.open_failure);

                        retVal = false;
                    }
                    else
                    {
                        HealthCheckManager.GetInstance().RemoveErrorCode("SerialPortManager",
                            HealthCheckErrorCode.open_failure);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Does not close an existing listener. Callers run StopListeningOverIp first, since
        /// otherwise the previous socket and thread id would be overwritten. A backlog of 1 allows
        /// one pending connection. On a bind or listen failure the socket is closed and false is
        /// returned without creating a thread.
        /// </summary>
        public bool StartListeningOverIp(ushort port)
        {
            try
            {
                m_ListeningSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                m_ListeningSocket.Bind(new IPEndPoint(IPAddress.Any, port));
                m_ListeningSocket.Listen(1);
            }
            catch (Exception)
            {
                if (m_ListeningSocket != null)
                {
                    m_ListeningSocket.Close();
                    m_ListeningSocket = null;
                }

                return false;
            }

            // Cleared before the thread is created so the new loop does not exit at once after an
            // earlier stop.
            m_IncomingConnectionThreadStopped = false;

            // The handler delegate is created once and reused for every restart.
            if (m_IncomingTcpCxThreadHandler == null)
            {
                m_IncomingTcpCxThreadHandler = IncomingConnectionThreadStop;
            }

            m_incomingTcpCxThreadId = ThreadManager.GetInstance().CreateThread(
                "SerialIncomingTcpCx@" + TcpPort.ToString(),
                ProcessIncomingTcpConnection,
                true,
                m_IncomingTcpCxThreadHandler);

            m_Logger.Log(LogGroups.SerialPort, TraceLevel.Info, "Started listening on tcp port {0}.", TcpPort);

            return true;
        }

        /// <summary>
        /// Sets the stop flag first so the accept loop exits within one poll interval, then gives
        /// the thread up to 3000 ms to end before closing the socket. It is harmless to call when
        /// nothing is listening, since both steps are guarded.
        /// </summary>
        public void StopListeningOverIp()
        {
            m_IncomingConnectionThreadStopped = true;
            if (m_incomingTcpCxThreadId != -1)
            {
                ThreadManager.GetInstance().StopThread(m_incomingTcpCxThreadId, 
                    3000);
                m_incomingTcpCxThreadId = -1;
            }

            if (m_ListeningSocket != null)
            {
                m_ListeningSocket.Close();
                m_ListeningSocket = null;
            }

            m_Logger.Log(LogGroups.SerialPort, TraceLevel.Info, "Stopped listening on tcp port {0}.", TcpPort);
        }

        public void AddP2PSession(ISerialPortSession clientSession)
        {
            // The indexer replaces any session that already has the same Id.
            lock (m_ClientDictionary)
            {
                m_ClientDictionary[clientSession.Id] = clientSession;
            }
        }

        public void RemoveP2PSession(ISerialPortSession clientSession)
        {
            lock (m_ClientDictionary)
            {
                m_ClientDictionary.Remove(clientSession.Id);
            }
        }

        #region Client Communication Over TCP
        /// <summary>
        /// Stop handler given to ThreadManager; it returns true only once StopListeningOverIp has
        /// set the stop flag.
        /// </summary>
        private bool IncomingConnectionThreadStop(int threadId, Exception e)
        {
            if (m_IncomingConnectionThreadStopped == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Waits in 250 ms polls for a pending connection while the stop flag is clear. Any
        /// exception outside the inner accept try, for example from Poll on a socket that has been
        /// closed, ends the loop; it is logged before the thread exits.
        /// </summary>
        private void ProcessIncomingTcpConnection()
        {
            try
            {
                while (m_IncomingConnectionThreadStopped == false)
                {
                    Socket clientSocket = null;
                    IPEndPoint clientEndPoint = null;
                    SerialPortSession clientSession = null;

                    if (m_ListeningSocket.Poll(ListenTimeout, SelectMode.SelectRead))
                    {
                        try
                        {
                            // A failed accept is logged and the loop continues with the next poll.
                            clientSocket = m_ListeningSocket.Accept();
                            clientEndPoint = clientSocket.RemoteEndPoint as IPEndPoint;
                        }
                        catch (Exception)
                        {
                            m_Logger.Log(LogGroups.SerialPort, TraceLevel.Verbose, "Communication with client was interrupted.");
                            m_Logger.Log(LogGroups.SerialPort, TraceLevel.Verbose, "Client session stopped.");

                            if (clientSocket != null)
                            {
                                clientSocket.Close();
                                clientSocket = null;
                            }
                        }

                        if (clientSocket != null)
                        {
                            // The thread name carries the client's remote address and port so each
                            // session thread can be identified.
                            string str = string.Format("Serial port client at {0}:{1}", clientEndPoint.Address.ToString(), clientEndPoint.Port);
                            // The thread is created unstarted, so the session exists before it
                            // runs.
                            int clientThreadId = ThreadManager.GetInstance().CreateThread(
                                str, ProcessNewClient, false);

                            // The session keeps the thread id so Close can stop its thread through
                            // its Tid.
                            clientSession = new SerialPortSession(clientEndPoint,
                                clientThreadId);

                            // Only a session that opens is registered and started.
                            if (clientSession.Open(this, clientSocket) == true)
                            {
                                //Register new session.
                                lock (m_ClientDictionary)
                                {
                                    m_ClientDictionary[clientSession.Id] = clientSession;
                                }

                                // The session is passed as the thread's argument and arrives in
                                // ProcessNewClient.
                                ThreadManager.GetInstance().StartThread(clientThreadId, clientSession);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(LogGroups.SerialPort, e);
            }
            finally
            {
                m_Logger.Log(LogGroups.SerialPort, TraceLevel.Verbose, "Stopping thread <{0}>.",
                    Thread.CurrentThread.Name);
            }
        }

        /// <summary>
        /// Runs a client session on its own thread. However Start ends, including by an exception,
        /// the finally closes the session and unregisters it.
        /// </summary>
        private void ProcessNewClient(object data)
        {
            // The argument is the session given to StartThread by the accept loop.
            var clientSession = data as ISerialPortSession;
            try
            {
                clientSession.Start();
            }
            catch (Exception e)
            {
                m_Logger.Log(LogGroups.SerialPort, e);
            }
            finally
            {
                clientSession.Close();

                //Unregister session
                lock (m_ClientDictionary)
                {
                    m_ClientDictionary.Remove(clientSession.Id);
                }
            }
        }
        #endregion
    }
}
