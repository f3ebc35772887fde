using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Transactions;
using Ion.Services.Core.Common;

namespace Ion.Services.Ports.Serial
{
    /// <summary>
    /// SerialPortManager IonService
    /// </summary>
    [DisplayName("SerialPortManager")]
    [Description("This is the Serial Port Manager IonService")]
    [ServiceIdentifier("SerialPortManager"), ServiceVersion("1.0")]
    [HealthCheck("SerialPortManager", "Serial Port Manager", "internalservice", HealthCheckState.unknown)]
    public class SerialPortManager : BaseMultipleInstanceService<ISerialPort>, ISerialPortManager
    {
        #region Private Member Variables

        /// <summary>
        /// Per-port result of one SetProperties call. Reset marks a change to a framing property.
        /// ConfigSuccess turns false if any such write failed, which suppresses the physical reset.
        /// </summary>
        class SerialPortResetInfo
        {
            public ISerialPort Port;
            public bool Reset;
            public bool ConfigSuccess = true;
        }

        // Reference to the interpreter manager interface.
        private IInterpreterManagerCtrl m_InterpreterManager = null;

        // Indicates that the serial port unique id has been updated from previous instance.
        private bool m_UpdatedUniqueId = false;

        // Flag to turn on/off logs in the serial ports.
        private Boolean m_LogsActive = false;

        // Indicates if the local serial ports are going to be visible outside of this board.
        private bool m_ExposeLocalSerialPorts = true;

        // Indicates that the interpreter unique id has been updated from previous instance.
        private bool m_UpdatedInterpreterUniqueId = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SerialPortManager()
            : base("serialportmanager", true)
        {
            // "Count" is registered so that the framework resolves the "#.count" attribute to the
            // Count property.
            AddPropertyRegInfo("Count");
        }

        #endregion

        #region ISerialPortManager Members

        /// <summary>
        /// Returns a reference to the serial port object by its logical name.
        /// </summary>
        /// <param name="source">Logical name</param>
        /// <returns></returns>
        public ISerialPort GetSerialPort(string source)
        {
            // An unknown name returns null rather than throwing.
            if (m_InstanceDictionary.ContainsKey(source))
                return m_InstanceDictionary[source];

            return null;
        }

        /// <summary>
        /// Returns a reference to the serial port object by its unique id.
        /// </summary>
        /// <param name="UniqueId">Unique Id</param>
        /// <returns></returns>
        public ISerialPort GetSerialPort(int UniqueId)
        {
            // An unknown unique id returns null rather than throwing.
            if (m_InstanceDictionaryUID.ContainsKey(UniqueId))
                return m_InstanceDictionaryUID[UniqueId];

            return null;
        }

        /// <summary>
        /// Returns a read only list of the serial ports.
        /// </summary>
        public IList<ISerialPort> ListSerialPorts()
        {
            // The list is a snapshot. Ports added or removed later are not reflected in it.
            List<ISerialPort> retValue = new List<ISerialPort>(m_InstanceDictionaryUID.Values);
            return retValue.AsReadOnly();
        }

        /// <summary>
        /// Performs all the work needed to initialize a serial port.
        /// </summary>
        /// <returns>List of serial ports.</returns>
        private List<SerialPort> CreatePhysicalSerialPort(BoardInfoBoard BoardId)
        {

            List<SerialPort> ports = null;
            List<SerialPort> retValue = new List<SerialPort>();
            Boolean tsCompleted = false;

            // This is a struct, so assigning both fields makes it fully set before use.
            BoardInfoBoardCpuInfo boardCpuInfo;

            boardCpuInfo.BoardId = BoardId;
            boardCpuInfo.CpuId = BoardInfoCpu.Local;

            int nSerialPorts = (int)BoardInfoWrapper.GetSerialPortCount(boardCpuInfo);
            // The emulator always gets exactly one port whatever the board reports.
            if (ConfigurationSettings.GetInstance().IsEmulator)
                nSerialPorts = 1;
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardId);
            IonVersion boardVersion = BoardInfoWrapper.GetBoardVersion(BoardId);
            BoardInfoProductId productId = BoardInfoWrapper.GetProductId();
            BoardInfoOemId oemId = BoardInfoWrapper.GetOemId();

            // Get the virtual ports setting as default properties.
            SerialPortConfiguration defManagerCfg = Configuration.Retrieve<SerialPortConfiguration>("-1", "SerialPort", true);
            if (defManagerCfg != null)
            {
                // BoardId is written into the shared "-1" defaults before they are copied, so
                // every new port carries this board's id.
                defManagerCfg["BoardId"] = (int)boardCpuInfo.BoardId;
                SerialPortBase defaultsPhy = new SerialPortBase(defManagerCfg);
                //Create the physical serial ports a transaction.
                List<SerialPortConfiguration> SerialsStored = Configuration.RetrieveList<SerialPortConfiguration>("SerialPort");

                //Find the max uniqueId from the previous configuration
                // Only first instance will create the unique id.
                // Second instance part after the util calls where created either with the existing one or by using the new value.
                if (!m_UpdatedUniqueId)
                {
                    // Max throws on an empty sequence. With no stored SerialPort entries this
                    // throws out of this method, outside the try below, and is caught in
                    // CreateSerialPort.
                    SerialPortBase.UpdateMaxUniqueId(SerialsStored.Max(gs => gs.GetUniqueIdInt()));
                    m_UpdatedUniqueId = true;
                }

                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                {
                    // This starts true so that the &= below can accumulate Open results. A single
                    // failed Open leaves it false and keeps every port of this board out of the
                    // dictionaries, although the transaction still completes.
                    tsCompleted = true;
                    try
                    {
                        for (int i = 0; i < nSerialPorts; i++)
                        {
                            SerialPortBase phy = null;
                            SerialPort so = null;
                            // A stored entry counts only if its unique id is positive and its
                            // BoardId and InternalId match. Otherwise the port is built from the
                            // "-1" defaults for index i.
                            SerialPortConfiguration retrievedCfg = SerialsStored.Where(cfg => { return cfg.GetUniqueIdInt() > 0 && Convert.ToInt32(cfg["BoardId"]) == (int)BoardId && Convert.ToInt32(cfg["InternalId"]) == i; }).FirstOrDefault();
                            if (retrievedCfg != null)
                            {
                                phy = new SerialPortBase(retrievedCfg);
                            }
                            // The board-specific defaults below apply only to ports with no stored
                            // configuration, so saved user settings are never overwritten here.
                            if (phy == null)
                            {
                                phy = new SerialPortBase(i, defaultsPhy);
                                if (boardType == BoardInfoBoardType.DormevoDCRSentinel && oemId == BoardInfoOemId.LorvatecColumbusAmerica)
                                {
                                    phy.Mode = ModeSupportedValues.Rs422;
                                    phy.BaudRate = 57600;
                                    phy.DataBits = 8;
                                    phy.Parity = "None";
                                    phy.StopBits = "1";
                                    phy.TcpPort = 10001;
                                }
                                else if (oemId == BoardInfoOemId.Dalrilin)
                                {
                                    phy.Mode = ModeSupportedValues.Rs485_2;
                                    phy.BaudRate = 9600;
                                    phy.DataBits = 8;
                                    phy.Parity = "None";
                                    phy.StopBits = "1";
                                }
                                else if (boardType == BoardInfoBoardType.CameraControl && oemId == BoardInfoOemId.ValviVio)
                                {
                                    phy.Mode = ModeSupportedValues.Rs232;
                                    phy.BaudRate = 9600;
                                    phy.DataBits = 8;
                                    phy.Parity = "None";
                                    phy.StopBits = "1";
                                    phy.TcpPort = 6791;
                                }
                                else if (boardType == BoardInfoBoardType.CameraControl && productId == BoardInfoProductId.CameraControlERV)
                                {
                                    phy.TcpPort = 10001;
                                }
                                else if (boardType == BoardInfoBoardType.CameraControl && (productId == BoardInfoProductId.XFPAV ||
                                                                                           productId == BoardInfoProductId.XFPAC ||
                                                                                           productId == BoardInfoProductId.XFPAA))
                                {
                                    phy.TcpPort = 10001;
                                }
                                else if (boardType == BoardInfoBoardType.HDCharacterGen && productId == BoardInfoProductId.CharacterGenIG)
                                {
                                    phy.BaudRate = 57600;
                                    phy.TcpPort = 10001;
                                }
                                else if (boardType == BoardInfoBoardType.Mosaic2X2 && productId == BoardInfoProductId.Mosaic)
                                {
                                    phy.Mode = ModeSupportedValues.Rs232;
                                    phy.BaudRate = 115200;
                                    phy.DataBits = 8;
                                    phy.Parity = "None";
                                    phy.StopBits = "1";
                                    phy.TcpPort = 10001;
                                }
                            }
                            if (phy != null)
                            {
                                //create the static physical layer
                                ISerialPortPhysical physical = new SerialPortPhysical(phy.InternalId);

                                //create the virtual serial port.
                                so = new SerialPort(phy, physical, true, m_ExposeLocalSerialPorts);
                                // Attributes are registered before validation, because the range
                                // check looks up the ".mode" attribute of this component.
                                ServiceManager.GetInstance().RegisterComponentAttributes(so);

                                // Validate the mode.
                                try
                                {
                                    AttributeValidation.Validate(so, so.ToString() + ".mode", so.Mode);
                                }
                                catch (InvalidRangeException)
                                {
                                    so.Mode = so.ModePossibleValues.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0];
                                }

                                retValue.Add(so);

                                // Unlike the block above, these assignments run for every port,
                                // stored or not. They force Mode, BaudRate and serial framing on
                                // each start for the listed boards, overriding saved values.
                                if (boardType == BoardInfoBoardType.CameraControl &&
                                    (productId == BoardInfoProductId.CameraControl || productId == BoardInfoProductId.CameraControlCV))
                                {
                                    so.Mode = ModeSupportedValues.Rs485_4;
                                    so.BaudRate = 9600;
                                    so.DataBits = 8;
                                    so.Parity = "None";
                                    so.StopBits = "1";
                                }
                                else if (boardType == BoardInfoBoardType.CameraControl && productId == BoardInfoProductId.CameraControlERV)
                                {
                                    so.Mode = ModeSupportedValues.Rs422;
                                    so.BaudRate = 57600;
                                    so.DataBits = 8;
                                    so.Parity = "None";
                                    so.StopBits = "1";
                                }
                                else if (boardType == BoardInfoBoardType.CameraControl &&
                                         (productId == BoardInfoProductId.XFPAV ||
                                          productId == BoardInfoProductId.XFPAC ||
                                          productId == BoardInfoProductId.XFPAA))
                                {
                                    so.Mode = ModeSupportedValues.Rs232;
                                    if (productId == BoardInfoProductId.XFPAC)
                                        so.BaudRate = 19200;
                                    else
                                        so.BaudRate = 57600;
                                    so.DataBits = 8;
                                    so.Parity = "None";
                                    so.StopBits = "1";
                                }
                                else if (boardType == BoardInfoBoardType.ThermalControl)
                                {
                                    // Only ports 0 and 1 get settings on this board. Any further
                                    // port keeps what it already had.
                                    if (so.InternalId == 0)
                                    {
                                        so.Mode = ModeSupportedValues.Rs422;
                                        so.BaudRate = 57600;
                                        so.DataBits = 8;
                                        so.Parity = "None";
                                        so.StopBits = "1";
                                    }
                                    else if (phy.InternalId == 1)
                                    {
                                        so.Mode = ModeSupportedValues.Rs232;
                                        so.BaudRate = 9600;
                                        so.DataBits = 8;
                                        so.Parity = "None";
                                        so.StopBits = "1";
                                    }
                                }
                                else if (oemId == BoardInfoOemId.Dalrilin &&
                                         (boardType == BoardInfoBoardType.CameraControl ||
                                          boardType == BoardInfoBoardType.HDCharacterGen ||
                                          boardType == BoardInfoBoardType.OneChannelFDC))
                                {
                                    so.Mode = ModeSupportedValues.Rs485_2;
                                    // A OneChannelFDC whose Subrevision has bits 0x18 equal to
                                    // 0x08 keeps its existing baud rate. For example, Subrevision
                                    // 0x0A masks to 0x08 and is left unchanged, while 0x12 masks
                                    // to 0x10 and gets 9600.
                                    if (!(boardType == BoardInfoBoardType.OneChannelFDC &&
                                         (boardVersion.Subrevision & 0x18) == 0x08))
                                        so.BaudRate = 9600;
                                    so.DataBits = 8;
                                    so.Parity = "None";
                                    so.StopBits = "1";
                                }
                                else if (boardType == BoardInfoBoardType.CameraControl && oemId == BoardInfoOemId.ValviVio)
                                {
                                    so.Mode = ModeSupportedValues.Rs232;
                                    so.BaudRate = 9600;
                                    so.DataBits = 8;
                                    so.Parity = "None";
                                    so.StopBits = "1";
                                }
                                else if (boardType == BoardInfoBoardType.HDCharacterGen && productId == BoardInfoProductId.CharacterGenIG)
                                {
                                    so.Mode = ModeSupportedValues.Rs422;
                                    so.BaudRate = 57600;
                                    so.DataBits = 8;
                                    so.Parity = "None";
                                    so.StopBits = "1";
                                }
                                else if (boardType == BoardInfoBoardType.Mosaic2X2 && productId == BoardInfoProductId.Mosaic)
                                {
                                    so.Mode = ModeSupportedValues.Rs232;
                                    so.BaudRate = 115200;
                                    so.DataBits = 8;
                                    so.Parity = "None";
                                    so.StopBits = "1";
                                }

                                m_Logger.Log(TraceModule.SerialPortService, TraceLevel.Verbose, "Initialize Serial Port: {0}.", so.Id.ToString());
                                so.LogActive = m_LogsActive;

                                // The emulator never opens hardware, so ports there count as
                                // opened for tsCompleted.
                                if (!ConfigurationSettings.GetInstance().IsEmulator)
                                    tsCompleted &= so.Open();
                            }
                        }
                        // Complete is reached even when some Open calls failed. Only an exception
                        // skips it and clears tsCompleted.
                        ts.Complete();
                    }
                    catch (Exception ex)
                    {
                        m_Logger.Log(TraceModule.SerialPortService, ex);
                        tsCompleted = false;
                    }
                }
            }

            // The dictionaries are filled only after the whole transaction body succeeded, so a
            // partial board is never published. A null return tells CreateSerialPort to skip P2P
            // and interpreter setup.
            if (tsCompleted)
            {
                foreach (SerialPort so in retValue)
                {
                    m_InstanceDictionaryUID[so.Id] = so;
                    m_InstanceDictionary[so.SerialId] = so;
                }

                ports = retValue;
            }
            else
            {
                foreach (SerialPort so in retValue)
                {
                    try
                    {
                        so.Close();
                    }
                    catch
                    {
                    }
                }
            }

            return ports;
        }

        /// <summary>
        /// Performs all the work needed to initialize a serial P2P.
        /// </summary>
        private void CreateSerialP2P(List<SerialPort> NewPorts)
        {
            // One outer scope, so all ports' P2P setup commits together. The inner scopes join it
            // through Required.
            using (TransactionScope Scope = new TransactionScope(TransactionScopeOption.Required))
            {
                for (int i = 0; i < NewPorts.Count; i++)
                {
                    CreateP2PSerialPortConnections(NewPorts[i]);
                }
                Scope.Complete();
            }
        }

        /// <summary>
        /// Performs all the work needed to initialize a serial Interpreter.
        /// </summary>
        private void CreateSerialInterpreter(List<SerialPort> NewPorts)
        {
            // One outer scope, so all ports' interpreter setup commits together.
            using (TransactionScope Scope = new TransactionScope(TransactionScopeOption.Required))
            {
                for (int i = 0; i < NewPorts.Count ; i++)
                {
                    CreateInterpreter(NewPorts[i]);
                }
                Scope.Complete();
            }
        }

        /// <summary>
        /// Create all the serial port structures.
        /// </summary>
        /// <returns>True if successful; otherwise false.</returns>
        private bool CreateSerialPort(BoardInfoBoard BoardId)
        {
            bool retValue = false;

            try
            {
                BoardInfoBoardCpuInfo boardCpuInfo;

                boardCpuInfo.BoardId = BoardId;
                boardCpuInfo.CpuId = BoardInfoCpu.Local;

                //Get the number of ports for this board
                List<SerialPort> ports = CreatePhysicalSerialPort(BoardId);

                // A null or empty result skips P2P and interpreter setup and reports failure.
                if (ports != null && ports.Count > 0)
                {
                    // Create and Initialize the P2P connection
                    CreateSerialP2P(ports);

                    //Create and Initialize the Interpreter
                    CreateSerialInterpreter(ports);

                    retValue = true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including the empty-sequence Max in CreatePhysicalSerialPort, end
                // here as false.
                Console.WriteLine(ex.ToString());
                retValue = false;
            }

            return retValue;
        }

        /// <summary>
        /// Deletes all the serial port structures.
        /// </summary>
        private void DeleteSerialPort(BoardInfoBoard BoardId)
        {
            lock (m_LockService)
            {
                int[] items = new int[m_InstanceDictionaryUID.Keys.Count];
                m_InstanceDictionaryUID.Keys.CopyTo(items, 0);

                foreach (int key in items)
                {
                    ISerialPort SerialPort = m_InstanceDictionaryUID[key];

                    // Only ports created by this manager for the stopping board are torn down.
                    // External ports survive.
                    if (SerialPort.ManagedBySerialPortManager && SerialPort.BoardId == (int)BoardId)
                    {
                        //remove the connection
                        DeleteInterpreter(SerialPort);
                        DeleteP2PSerialPortConnections(SerialPort);
                        m_InstanceDictionaryUID.Remove(key);
                        m_InstanceDictionary.Remove(SerialPort.SerialId);
                        SerialPort.Close();
                        IDisposable disPose = SerialPort as IDisposable;
                        if (disPose != null)
                            disPose.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Adding interpreters.
        /// </summary>
        /// <param name="serialPort">Serial port.</param>
        /// <returns>True if successful; otherwise false.</returns>
        private bool CreateInterpreter(ISerialPort serialPort)
        {
            bool retValue = true;
         
            try
            {
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local);
                BoardInfoProductId productId = BoardInfoWrapper.GetProductId();

                SerialPortInterpreterConfiguration defManagerCfg = Configuration.Retrieve<SerialPortInterpreterConfiguration>("-1", "SerialPortInterpreter", false);
                List<SerialPortInterpreterConfiguration> SerialPortInterpretersStored = Configuration.RetrieveList<SerialPortInterpreterConfiguration>("SerialPortInterpreter");

                // A missing "-1" default or stored list makes this port fail without an exception.
                if ((defManagerCfg != null) && (SerialPortInterpretersStored != null))
                {
                    SerialPortInterpreterBase defaults = new SerialPortInterpreterBase(defManagerCfg);
             
                    //Find the max uniqueId from the previous configuration
                    // Only first instance will create the unique id.
                    // Second instance part after the util calls where created either with the existing one or by using the new value.
                    if (!m_UpdatedInterpreterUniqueId)
                    {
                        SerialPortInterpreterBase.UpdateMaxUniqueId(SerialPortInterpretersStored.Max(x => x.GetUniqueIdInt()));
                        m_UpdatedInterpreterUniqueId = true;
                    }

                    using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                    {

                        try
                        {
                            SerialPortInterpreter intp = null;
                            SerialPortInterpreterBase phy = null;

                            // At most one interpreter per port, matched by SerialPortUniqueId.
                            // Without a match the port gets the defaults.
                            SerialPortInterpreterConfiguration retrievedCfg = SerialPortInterpretersStored.Where(x => { return Convert.ToInt32(x["SerialPortUniqueId"]) == (serialPort.UniqueId); }).FirstOrDefault();

                            if (retrievedCfg != null)
                            {
                                phy = new SerialPortInterpreterBase(retrievedCfg);
                            }

                            if (phy == null)
                            {
                                phy = new SerialPortInterpreterBase(serialPort, defaults);
                            }

                            if (phy != null)
                            {
                                // create interpreter
                                intp = new SerialPortInterpreter(phy);
                            }

                            if (intp != null)
                            {
                                // add Interpreter
                                if ((boardType == BoardInfoBoardType.ThermalControl) && (serialPort.InternalId == 0))
                                {
                                    intp.Enable = true;
                                    intp.Interpreter = "privarenlook";
                                    intp.Source = "incoming";
                                }
                                serialPort.AddInterpreter(intp);
                            }
                            ts.Complete();
                           
                            // Register Interpreter.
                            if (intp != null)
                                RegisterInterpreter(intp);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.ToString());
                            retValue = false;
                        }
                    }
                }
                else
                {
                    retValue = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                retValue = false;
            }
           
            return retValue;
        }

        /// <summary>
        /// Delete interpreters.
        /// </summary>
        /// <param name="serialPort">Serial port.</param>
        private void DeleteInterpreter(ISerialPort serialPort)
        {
            UnRegisterInterpreter(serialPort.GetInterpreter());
            serialPort.RemoveInterpreter();
        }

        /// <summary>
        /// Adding point to point connections.
        /// </summary>
        /// <param name="serialPort">Serial port.</param>
        /// <returns>True if successful; otherwise false.</returns>
        private bool CreateP2PSerialPortConnections(ISerialPort serialPort)
        {
            bool retValue = true;

            try
            {
                P2PSerialConnectionConfiguration defManagerCfg = Configuration.Retrieve<P2PSerialConnectionConfiguration>("-1", "P2PSerialConnection", false);
                List<P2PSerialConnectionConfiguration> p2PSerialConnectionStored = Configuration.RetrieveList<P2PSerialConnectionConfiguration>("P2PSerialConnection");

                if ((defManagerCfg != null) && (p2PSerialConnectionStored != null))
                {
                    Ion.Framework.Point_to_Point.P2PSerialConnection defaults = new Ion.Framework.Point_to_Point.P2PSerialConnection(defManagerCfg);

                    using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                    {
                        // Every port always gets P2P instances 1 to 3. The same 1..3 range is
                        // assumed by delete, update, save and the property path lookup.
                        for (int instance = 1; instance <= 3; instance++)
                        {
                            Ion.Framework.Point_to_Point.P2PSerialConnection phy = null;

                            // A stored link matches on the source serial id and the instance
                            // number. Otherwise a new connection id is taken from the global
                            // counter.
                            P2PSerialConnectionConfiguration retrievedCfg = p2PSerialConnectionStored.Where(x => { return (x["SrcInput"] as string == serialPort.SerialId) && (Convert.ToInt32(x["Instance"]) == instance); }).FirstOrDefault();

                            if (retrievedCfg != null)
                            {
                                phy = new Ion.Framework.Point_to_Point.P2PSerialConnection(retrievedCfg);
                            }

                            if (phy == null)
                            {
                                int newConnectionId = Ion.Framework.Point_to_Point.P2PSerialConnection.GetNextConnectionId();
                                phy = new Ion.Framework.Point_to_Point.P2PSerialConnection(defaults, newConnectionId, serialPort.SerialId, instance);
                            }
                            // Runtime fields are reassigned even for stored links, because they
                            // reference live objects and ids that are not persisted.
                            phy.SerialPort = serialPort;
                            phy.StreamMediaType = MediaBufferMediaType.NA_Serial;
                            phy.StreamId = StreamIdGenerator.GetSerialPortStreamId((BoardInfoBoard)serialPort.BoardId, (uint)serialPort.InternalId); ;
                            phy.Instance = instance;

                            serialPort.AddP2PConnection(phy.Instance, phy);
                        }

                        // Links are started only when the port's P2P is enabled. External ports
                        // never start them here.
                        if (serialPort.P2PEnable)
                            UpdateP2PConnections(serialPort, P2PUpdateReason.Start);
                        ts.Complete();
                    }
                }
                else
                {
                    retValue = false;
                }
            }
            catch
            {
                retValue = false;
            }

            return retValue;
        }

        /// <summary>
        /// Delete the serial port point to point connections.
        /// </summary>
        /// <param name="serialPort">Serial port.</param>
        private void DeleteP2PSerialPortConnections(ISerialPort serialPort)
        {
            // Links are stopped through the connection manager before they are removed and
            // disposed.
            if (serialPort.P2PEnable)
                UpdateP2PConnections(serialPort, P2PUpdateReason.Destroy);

            for (int instance = 1; instance <= 3; instance++)
            {
                IP2PSerialConnection phy = serialPort.GetP2PConnection(instance);
                // The slot is cleared before disposal, so the port never holds a disposed
                // connection.
                serialPort.RemoveP2PConnection(instance);
                if (phy != null)
                {
                    IDisposable disPose = phy as IDisposable;
                    if (disPose != null)
                        disPose.Dispose();
                }
            }
        }

        /// <summary>
        /// Update connections for an individual port.
        /// </summary>
        /// <param name="serialPort">Serial port.</param>
        /// <param name="reason">Reason why the port is being updated.</param>
        private void UpdateP2PConnections(ISerialPort serialPort, P2PUpdateReason reason)
        {
            IP2PConnectionManager p2pConnectionManager = P2PConnectionManager.GetInstance();

            if (serialPort != null)
            {
                //Update the & Create the connections.
                for (int instance = 1; instance <= 3; instance++)
                {
                    IP2PSerialConnection p2pSerialConnection = serialPort.GetP2PConnection(instance);
                    if (p2pSerialConnection != null)
                    {
                        p2pConnectionManager.UpdateSerialConnection(p2pSerialConnection, reason);
                    }
                }
            }
        }

        /// <summary>
        /// Registers the interpreter
        /// </summary>
        /// <param name="Interpreter">Interpreter instance</param>
        private void RegisterInterpreter(ISerialPortInterpreter Interpreter)
        {
            // The InterpreterManager lookup is cached once found. Until then it is retried on
            // every call, and null is skipped silently.
            if (m_InterpreterManager == null)
            {
                m_InterpreterManager = ServiceManager.GetInstance().GetService("InterpreterManager") as IInterpreterManagerCtrl;
            }

            if (Interpreter != null)
            {
                 // A disabled interpreter is actively unregistered, so toggling Enable off removes
                 // a previous registration.
                 if ((m_InterpreterManager != null) && (Interpreter.Enable))
                {
                    m_InterpreterManager.Register(Interpreter);
                }
                else if (m_InterpreterManager != null)
                {
                    m_InterpreterManager.Unregister(Interpreter);
                }
            }
        }

        /// <summary>
        /// Unregisters the interpreter
        /// </summary>
        /// <param name="Interpreter">Interpreter instance</param>
        private void UnRegisterInterpreter(ISerialPortInterpreter Interpreter)
        {
            if (m_InterpreterManager == null)
            {
                m_InterpreterManager = ServiceManager.GetInstance().GetService("InterpreterManager") as IInterpreterManagerCtrl;
            }

            if ((Interpreter != null) &&
                (m_InterpreterManager != null))
            {
                m_InterpreterManager.Unregister(Interpreter);
            }
        }

        #endregion

        #region SerialPort external access

        /// <summary>
        /// Creates a new serial port with the specified Id and physical port name in this board.
        /// </summary>
        /// <param name="Id">Internal Id of the serial port.</param>
        /// <param name="portName">Port Name attribute of the serial port.</param>
        public bool CreateExternalSerialPort(int Id, string portName, ISerialPortPhysical physical)
        {
             int currentBoard;

            bool retValue = true;

            // Exactly one of portName and physical must be given. Both or neither is rejected by
            // this XOR.
            if (!(String.IsNullOrEmpty(portName) ^ (physical==null)))
            {
                m_Logger.Log(TraceModule.SerialPortService, TraceLevel.Error, "Trying to create a serial port with wrong parameters {0} {1}", String.IsNullOrEmpty(portName), physical==null);
                retValue = false;
            }

            if (retValue)
            {
                
                // Get the virtual ports setting as default properties.
                SerialPortConfiguration defManagerCfg = Configuration.Retrieve<SerialPortConfiguration>("-1", "SerialPort", true);
                if (defManagerCfg != null)
                {
                    currentBoard = (int)BoardInfoWrapper.GetLocalBoardId();
                    defManagerCfg["BoardId"] = currentBoard ;
                    SerialPortBase defaultsPhy = new SerialPortBase(defManagerCfg);
                    //Create the physical serial ports a transaction.
                    List<SerialPortConfiguration> SerialsStored = Configuration.RetrieveList<SerialPortConfiguration>("SerialPort");

                    //Find the max uniqueId from the previous configuration
                    // Only first instance will create the unique id.
                    // Second instance part after the util calls where created either with the existing one or by using the new value.
                    if (!m_UpdatedUniqueId)
                    {
                        SerialPortBase.UpdateMaxUniqueId(SerialsStored.Max(x => x.GetUniqueIdInt()));
                        m_UpdatedUniqueId = true;
                    }

                    using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                    {
                        try
                        {
                            SerialPortBase phy = null;
                            SerialPort so = null;
                            // The same stored-config match as for board ports, keyed on the
                            // caller's Id, so an external port reuses saved settings for that Id.
                            SerialPortConfiguration retrievedCfg = SerialsStored.Where(x => { return x.GetUniqueIdInt() > 0 && Convert.ToInt32(x["BoardId"]) == currentBoard && Convert.ToInt32(x["InternalId"]) == Id; }).FirstOrDefault();
                            if (retrievedCfg != null)
                            {
                                phy = new SerialPortBase(retrievedCfg);
                            }
                            if (phy == null)
                            {
                                //Use the default configuration
                                phy = new SerialPortBase(Id, defaultsPhy);
                            }
                            if (phy != null)
                            {
                                ISerialPortPhysical fisicalPort = null;
                                if (physical != null)
                                {
                                    fisicalPort = physical;
                                    // A supplied physical layer gives a SerialPortSensor. A port
                                    // name gives a plain SerialPort on a new physical layer with
                                    // id -1.
                                    so = new SerialPortSensor(phy, fisicalPort , false, true);
                                    ServiceManager.GetInstance().RegisterComponentAttributes(so);
                                }
                                else if (!String.IsNullOrEmpty(portName))
                                {
                                    fisicalPort = new SerialPortPhysical(-1);
                                    fisicalPort.PortName = portName;

                                    //create the user serial port.
                                    so = new SerialPort(phy, fisicalPort , false, true);
                                    ServiceManager.GetInstance().RegisterComponentAttributes(so);

                                    // An external port built from a port name is always set to
                                    // Rs232, whatever was stored.
                                    so.Mode = ModeSupportedValues.Rs232.ToString();
                                }

                                // No Point to point connections for external serial ports.
                                so.P2PEnable = false;

                                // The port is published before Open. If Open or P2P creation fails
                                // it stays in both dictionaries while false is returned.
                                m_InstanceDictionaryUID[so.Id] = so;
                                m_InstanceDictionary[so.SerialId] = so;

                                m_Logger.Log(TraceModule.SerialPortService, TraceLevel.Verbose, "Initialize External Serial Port: {0}.", so.Id.ToString());
                                so.LogActive = m_LogsActive;

                                if (!ConfigurationSettings.GetInstance().IsEmulator)
                                    retValue = so.Open();

                                // P2P objects are created only after a successful Open, or always
                                // in the emulator.
                                if (retValue)
                                {
                                    retValue &= CreateP2PSerialPortConnections(so);
                                }

                            }
                            ts.Complete();
                        }
                        catch (Exception ex)
                        {
                            m_Logger.Log(TraceModule.SerialPortService, ex);
                            retValue = false;
                        }
                    }
                }
                else
                {
                    m_Logger.Log(TraceModule.SerialPortService, TraceLevel.Error, "Unable to get default configuration");
                    retValue = false;
                }
            }

            // InstancesUpdated fires only on full success.
            if (retValue)
            {
                EventManagerArgs additionalParams = new EventManagerArgs(this.GetType().Name);
                EventManager.GetInstance().Fire(this, "System/InstancesUpdated", additionalParams);
            }

            return retValue;
        }

        /// <summary>
        /// Deletes the serial port with the specified identifier.
        /// </summary>
        /// <param name="Id">Internal Id of the serial port.</param>
        public void DeleteExternalSerialPort(int Id)
        {
            lock (m_LockService)
            {
                int currentBoard = (int)BoardInfoWrapper.GetLocalBoardId();
                // Keys are copied first because entries are removed while iterating.
                int[] items = new int[m_InstanceDictionaryUID.Keys.Count];
                m_InstanceDictionaryUID.Keys.CopyTo(items, 0);

                foreach (int key in items)
                {
                    ISerialPort phy = m_InstanceDictionaryUID[key];

                    // The match is on InternalId and local board only, not on
                    // ManagedBySerialPortManager, so a board port with the same Id is removed too.
                    // Interpreters are not removed on this path.
                    if (phy.InternalId == Id && phy.BoardId == currentBoard)
                    {
                        //remove the connection
                        DeleteP2PSerialPortConnections(phy);
                        m_InstanceDictionaryUID.Remove(key);
                        m_InstanceDictionary.Remove(phy.SerialId);
                        phy.Close();
                        IDisposable disPose = phy as IDisposable;
                        if (disPose != null)
                            disPose.Dispose();
                    }
                }
            }

            // The event fires even when no port matched.
            EventManagerArgs additionalParams = new EventManagerArgs(this.GetType().Name);
            EventManager.GetInstance().Fire(this, "System/InstancesUpdated", additionalParams);

        }

        #endregion

        #region Service Overrides

        /// <summary>
        /// This method is called when the service is initialized for the first time.
        /// Implementation should validate that all configurations are in place.
        /// </summary>
        /// <returns>True if successful; otherwise false.</returns>
        public override bool InitializeDatabase()
        {
            try
            {
                CreateDatabase(new string[] { "SerialPortConfiguration.xml", 
                                              "P2PSerialConnectionConfiguration.xml",
                                              "SerialPortInterpreterConfiguration.xml"},
                               new string[] { "SerialPortConfiguration",
                                              "P2PSerialConnectionConfiguration",
                                              "SerialPortInterpreterConfiguration"}, Resource.ResourceManager);

                // The dictionaries are cleared after the database is rebuilt so that no port from
                // the old configuration survives.
                m_InstanceDictionaryUID.Clear();
                m_InstanceDictionary.Clear();
            }
            catch
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.invalid_data_format);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Initialize the service. If the service fails to initialize it will be disabled by the system.
        /// Implementation does not require input arguments.
        /// </summary>
        /// <returns>True if successful; otherwise false.</returns>
        public override bool Initialize()
        {
            try
            {
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local);
                BoardInfoProductId productId = BoardInfoWrapper.GetProductId();
            
                // These receive-only products hide the local ports. The flag must be set before
                // base.Initialize creates any ports.
                if (boardType == BoardInfoBoardType.AnalogInput && (productId == BoardInfoProductId.DecoderIpRx || productId == BoardInfoProductId.MULTICAST_RX || productId == BoardInfoProductId.VBrickRxSet || productId == BoardInfoProductId.VBrickRx))
                {
                    m_ExposeLocalSerialPorts = false;
                }
            
                if (base.Initialize())
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
                    return true;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.Service, "Initialization error", ex);
            }
            
            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
            HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);

            return false;
        }

        /// <summary>
        /// This is part of the service controller mechanism.
        /// Overriding this method the implementor can decide if the service should be enabled based on feature products, board type or other conditions.
        /// </summary>
        /// <returns>True if successful; otherwise false.</returns>
        public override bool IsServiceEnabled()
        {
            // A missing feature value counts as disabled.
            return ProductManager.GetInstance().IsFeatureSupported("serial.port").GetValueOrDefault(false);
        }

        /// <summary>
        /// Modifies properties.
        /// </summary>
        /// <param name="properties">Dictionary of attribute and value pair.</param>
        /// <returns>List of properties that were actually modified; otherwise null.</returns>
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            Dictionary<ISerialPort, SerialPortResetInfo> resetMap = new Dictionary<ISerialPort, SerialPortResetInfo>();
            List<PropertyDescription> ret = properties;

            // An empty list skips the base call and is returned unchanged.
            if (properties.Count > 0)
            {
                ret = base.SetProperties(properties);

                // Analyse the result and see if any port should be reset
                foreach (PropertyDescription p in ret)
                {
                    ISerialPort port = p.Instance as ISerialPort;
                    // A description from the web service carries no instance: found by its name,
                    // unless the base found no port under it (unknown).
                    if (port == null && p.Status != AttributeStatus.unknown)
                        GetInstance(p.AlternateName, out port);
                    if (port != null)
                    {
                        SerialPortResetInfo rstInfo;

                        // Check if the port is already in the reset info map
                        if (!resetMap.TryGetValue(port, out rstInfo))
                        {
                            rstInfo = new SerialPortResetInfo();
                            rstInfo.Port = port;
                            resetMap.Add(port, rstInfo);

                        }

                        // Check if it was a change in a serial port configuration
                        string pName = p.Name;
                        if (pName == "Mode" ||
                            pName == "BaudRate" ||
                            pName == "DataBits" ||
                            pName == "StopBits" ||
                            pName == "Parity")
                        {
                            rstInfo.Reset = true;
                            if (!PropertyDescription.IsWriteSuccessful(p.Status))
                            {
                                // One failed framing write cancels the reset for the whole port,
                                // even if other framing writes succeeded.
                                rstInfo.ConfigSuccess = false;
                            }
                        }
                    }
                }

                // Reset the affected ports
                List<ISerialPort> portList = new List<ISerialPort>(resetMap.Keys);
                for (int i = 0; i < portList.Count; i++)
                {
                    SerialPortResetInfo rstInfo = resetMap[portList[i]];
                    // Ports that only had non-framing properties changed are not reset.
                    if (rstInfo.Reset && rstInfo.ConfigSuccess)
                        rstInfo.Port.ResetPhysicalPort();

                    // Always update. For two reasons: we need to create the connection if it doesn't exists and to
                    // update the reference objects (sourceId and destId ISerialPort references)
                    UpdateP2PConnections(rstInfo.Port, P2PUpdateReason.UpdateProp);
                }
            }
            return ret;
        }

        /// <summary>
        /// Saves the list of properties into the persistence layer defined for the service.
        /// </summary>
        /// <param name="propertyNames">List of PropertyName to be saved.</param>
        /// <returns>PropertyDescription list.</returns>
        public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
        {
            // Base properties are saved outside the transaction, so they stay saved even if the
            // P2P persistence below rolls back.
            List<PropertyDescription> propertyList = base.SaveProperties(propertyNames);
            using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
            {
                try
                {
                    //We need to persist their point to point connections.
                    //Get a complete list of all the serial ports, and trigger the saving.
                    foreach (SerialPort serialPort in m_InstanceDictionaryUID.Values)
                    {

                        //iterate through all instances
                        for (int instance = 1; instance <= 3; instance++)
                        {
                            // This assumes every port has all three connections. A null slot
                            // throws a NullReferenceException, which ends the loop, skips Complete
                            // and is logged, leaving the base results only.
                            List<PropertyDescription> p2pSerialPropertyList = (serialPort.GetP2PConnection(instance) as Ion.Framework.Point_to_Point.P2PSerialConnection).Persist(propertyNames) ;
                            if (p2pSerialPropertyList != null)
                            {
                                if (propertyList == null)
                                {
                                    propertyList = new List<PropertyDescription>();
                                }
                                propertyList.AddRange(p2pSerialPropertyList);
                            }
                        }
                    }
                    ts.Complete();
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.Service, ex);
                }
            }

            return propertyList;
        }


        /// <summary>
        /// Returns the propertyInfo corresponding to the attribute name.
        /// </summary>
        /// <param name="propertyName">Name of the attribute.</param>
        /// <param name="alternatePropertyName">Alternate name of the attribute needed if you need complex lookups.</param>
        /// <param name="instance">Reference to the instance of the attribute.</param>
        /// <returns>PropertyInfo object.</returns>
        protected override System.Reflection.PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out object instance)
        {
            bool found = false;
            string[] tokens = null;
            string[] innerTokens = null;
            // These stay -1 unless the path parses, and -1 is what blocks the port lookup below.
            int board = -1, serialPort = -1, instanceId = -1;
            System.Reflection.PropertyInfo propertyInfoValue = null;
            instance = null;
            try
            {
                if (alternatePropertyName.StartsWith("/"))
                {
                    // This is an absolute pat because it starts with / let's remove it
                    alternatePropertyName = alternatePropertyName.Remove(0, 1);
                }
                // A slash after the first character switches the separator from '.' to '/'. A path
                // with neither yields one token, tokens[1] then throws, and the catch sends the
                // lookup to the base resolver.
                if (alternatePropertyName.IndexOf('/') > 0)
                {
                    tokens = alternatePropertyName.Split('/');
                }
                else
                {
                    tokens = alternatePropertyName.Split('.');
                }

                // Portin_<Port Id>:<Board Id>.<serial port instance attribute>_<p2p instance>
                innerTokens = tokens[0].Split('_');
                // Only a first token with exactly one underscore is read as a port path. Anything
                // else leaves serialPort at -1, and the lookup then falls through to the base
                // resolver.
                if (innerTokens != null && innerTokens.Length == 2)
                {
                    innerTokens = innerTokens[1].Split(':');
                    if (innerTokens != null)
                    {
                        serialPort = Convert.ToInt32(innerTokens[0]);
                        if (innerTokens.Length == 2)
                        {
                            board = Convert.ToInt32(innerTokens[1]);
                        }
                        else
                        {
                            board = 0;
                        }
                        // The path numbers ports from 1 while InternalId starts at 0, so
                        // "Portin_1:0" resolves to the port with InternalId 0 on board 0. A
                        // missing board part defaults to board 0.
                        serialPort--; // 0 base 1 base conversion
                    }
                }
                // The part after the last underscore in the second token picks the P2P instance,
                // for example "mode_2" gives instance 2. Without an underscore instanceId stays
                // -1, GetP2PConnection gets -1, and the base resolver is used unless that call
                // returns a connection.
                innerTokens = tokens[1].Split('_');
                if (innerTokens != null && innerTokens.Length == 2)
                {
                    instanceId = Convert.ToInt32(innerTokens[1]);
                }

                if (board != -1 && serialPort >= 0)
                {
                    foreach (ISerialPort port in m_InstanceDictionaryUID.Values)
                    {
                        if (port.BoardId == board && port.InternalId == serialPort)
                        {
                            instance = port.GetP2PConnection(instanceId);
                            if (instance != null)
                            {
                                propertyInfoValue = instance.GetType().GetProperty(propertyName);
                                found = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                found = false;
            }

            //If reached to the end of SerialPorts it means it did not find the component
            // So try the base property resolver
            if (found)
            {
                return propertyInfoValue;
            }
            else
            {
                return base.GetPropertyInfo(propertyName, alternatePropertyName, out instance);
            }
        }

        /// <summary>
        /// Returns all the instances of a specific component.
        /// </summary>
        /// <param name="componentName">Name of the component to return.</param>
        ///  <returns>List of all the serial port instances.</returns>
        public override string[] GetInstanceNames(string componentName)
        {
            Dictionary<string, ISerialPort>.Enumerator enumerator = m_InstanceDictionary.GetEnumerator();
            List<string> instancesFound = new List<string>();
            while (enumerator.MoveNext())
            {
                // The match needs the component name followed by "_", so "Portin" matches
                // "Portin_1" but not "Portinx_1".
                if (enumerator.Current.Value.ToString().StartsWith(componentName + "_"))
                {
                    if (!m_ExposeLocalSerialPorts)
                    {
                        // With local ports hidden, ports with InternalId below 50 are left out of
                        // the list. They still exist in the dictionaries.
                        if (enumerator.Current.Value.InternalId < 50)
                            continue;
                    }
                    instancesFound.Add(enumerator.Current.Value.ToString());
                }
            }
            return instancesFound.ToArray();

        }

        /// <summary>
        /// This method is called when the service is stopped.
        /// </summary>
        public override void Shutdown()
        {
            // A failed Close is ignored so that every port is attempted and the dictionaries are
            // still cleared. The cast throws if a non-SerialPort instance is present.
            foreach(SerialPort sPort in m_InstanceDictionaryUID.Values)
            {
                try
                {
                    sPort.Close();
                }
                catch
                {
                }
            }
            m_InstanceDictionaryUID.Clear();
            m_InstanceDictionary.Clear();
            base.Shutdown();
        }

        /// <summary>
        /// This method validates the internal state of the object.
        /// After SetProperties is called, this method is
        /// then automatically called before  ApplyChanges.
        /// At this point, your object is fully configured.
        /// Applications should not alter the valid state of the service.
        /// This is the responsibility of the service framework.
        /// </summary>
        /// <returns>True if successful; otherwise false.</returns>
        public override bool Validate()
        {
            //No implementation needed
            return true;
        }

        /// <summary>
        /// Deallocation of resources.
        /// </summary>
        public override void Dispose()
        {
            foreach (SerialPort sPort in m_InstanceDictionaryUID.Values)
            {
                try
                {
                    sPort.Close();
                }
                catch
                {
                }
            }
            m_InstanceDictionaryUID.Clear();
            m_InstanceDictionary.Clear();
            base.Dispose();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Count the number of serial ports in this board.
        /// </summary>
        [Property(ComponentAttributeName = "#.count", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "SerialPortManager")]
        public int Count 
        {
            get
            {    
                // Find out the caller's board id (if called from remote board)
                int count = 0;
                int boardId = 0;
                // Without a "tid" entry in the call context the caller is taken as board 0.
                if (AltetixCallContext.GetInstance()["tid"] != null)
                {
                    boardId = ((IListenerBindingInfo)AltetixCallContext.GetInstance()["tid"]).BoardId;
                }

                // Count all objects associated with this board
                foreach(ISerialPort port in m_InstanceDictionaryUID.Values)
                {
                    if (port.BoardId == boardId)
                        count++;
                }
                return count;
            }
        }

        #endregion

        #region Event Subscription

        /// <summary>
        /// This event handler is executed when the CPUs of this board are initialized.
        /// This means that all components and cards have been enumerated and the CPU
        /// are about to start.
        /// Any configuration creation is guarantee to be executed during or before this event.
        /// Any resource allocation is guarantee to be executed during or before this event.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="topicName">Topic name associated with the event.</param>
        /// <param name="e">EventArgs</param>
        [EventSubscriber("System/BoardStarted")]
        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
            ProfilerHelper.Start("OnCpuStart", "SerialPortManager");

            EventManagerArgs eventArgs = (EventManagerArgs)e;
            // Only the main board creates or tears down ports. Events for other boards are
            // ignored.
            if ((BoardInfoBoard)eventArgs["boardId"] == BoardInfoBoard.Main)
            {
                // InstancesUpdated fires only if at least one port was created and published.
                if (CreateSerialPort((BoardInfoBoard)eventArgs["boardId"]))
                {
                    EventManagerArgs additionalParams = new EventManagerArgs(this.GetType().Name);
                    EventManager.GetInstance().Fire(this, "System/InstancesUpdated", additionalParams);
                }
                else
                {
                    IonLogger.GetInstance().Log(TraceModule.SerialPortService, TraceLevel.Warning, "Failed to create the serial port structures for {0}.", (BoardInfoBoard)eventArgs["boardId"]);
                }
            }

            ProfilerHelper.Stop("OnCpuStart", "SerialPortManager");
        }

        /// <summary>
        /// This event handler is executed when the CPU are about to be shutdown.       
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="topicName">Topic name associated with the event.</param>
        /// <param name="e">EventArgs</param>
        [EventSubscriber("System/BoardStopped")]
        public void OnCpuStop(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs eventArgs = (EventManagerArgs)e;

            if ((BoardInfoBoard)eventArgs["boardId"] == BoardInfoBoard.Main)
            {
                DeleteSerialPort((BoardInfoBoard)eventArgs["boardId"]);

                EventManagerArgs additionalParams = new EventManagerArgs(this.GetType().Name);
                EventManager.GetInstance().Fire(this, "System/InstancesUpdated", additionalParams);
            }
        }

        /// <summary>
        /// ActivateLog event handler: enables/disables logs in the serial ports.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="topicName">Topic name associated with the event.</param>
        /// <param name="e">EventArgs</param>
        [EventSubscriber("System/ActivateLog")]
        public void OnActivateLog(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs eventArgs = (EventManagerArgs)e;
            // The module name is compared case-insensitively. The new flag is also stored for
            // ports created later.
            if (String.Compare(eventArgs["module"] as string, "serial", true) == 0)
            {
                m_LogsActive = (bool)eventArgs["enable"];
                m_Logger.Log(TraceModule.SerialPortService, TraceLevel.Info, "Serial port: Log Active set to {0}.", m_LogsActive);

                foreach (ISerialPort serialPort in m_InstanceDictionaryUID.Values)
                {
                    ((SerialPort)serialPort).LogActive = m_LogsActive;
                }
            }
        }

        /// <summary>
        /// Pupulates an enumerator of EventSubscriberAttribute with the event handlers
        /// defined and used by the service.
        /// </summary>
        /// <returns>Enumerator to the EventSubscriberAttribute collection.</returns>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            List<EventSubscriberAttribute> list = new List<EventSubscriberAttribute>();
            list.Add(new EventSubscriberAttribute("System/BoardStarted", OnCpuStart));
            list.Add(new EventSubscriberAttribute("System/BoardStopped", OnCpuStop));
            list.Add(new EventSubscriberAttribute("System/ActivateLog", OnActivateLog));

            return list.GetEnumerator();
        }

        #endregion

    }
}
