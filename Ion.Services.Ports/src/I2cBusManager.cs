/*
 * Manages the I2C bus service instances and an optional TCP server that exposes them. Initialize
 * loads the manager configuration, registers the TcpPort and TcpPortEnabled properties and gets a
 * native handle. Board start and stop events then create or dispose I2cBus objects. CreateI2cBus
 * asks GetUnmanagedCapabilities for the buses of each present CPU, matches each bus to a stored
 * configuration or builds one from the default, and stores the bus in two dictionaries: one keyed
 * by unique id, one keyed by BusId. Writing either TCP property, or starting a board, recreates
 * the TCP server through I2cTcpServerConfigChangeHandler. Shutdown stops the server, disposes
 * every bus and releases the handle, in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Linq;
using System.Transactions;

using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;

using Ion.Services.Ports.Common;
using Ion.Services.Ports.Data;
using Ion.Services.Core.Common;

namespace Ion.Services.Ports
{
    /// <summary>
    /// The HealthCheck attribute sets the service's first health state to unknown;
    /// InitializeDatabase raises it to critical if table creation throws.
    /// </summary>
    [DisplayName("I2cBusManager")]
    [Description("This is the I2CBus Manager IonService; exposing I2C buses")]
    [ServiceIdentifier("I2cBusManager")]
    [ServiceVersion("1.0")]    
    [HealthCheck("I2cBusManager", "I2c Bus Manager", "internalservice", HealthCheckState.unknown)]
    public class I2cBusManager : BaseMultipleInstanceService<II2cBus>, II2cBusManager
    {
        #region Locals

        /// <summary>
        /// Stays null while TCP access is disabled and after Shutdown.
        /// I2cTcpServerConfigChangeHandler replaces it with a new object; it never reconfigures the
        /// existing one.
        /// </summary>
        private I2cTcpServer                    m_TcpServer = null;
        /// <summary>
        /// Native handle obtained in Initialize and released in Shutdown. Every capabilities query
        /// gets it, and each I2cBusInfo built from those queries stores it, so Shutdown disposes
        /// the buses before it frees the handle.
        /// </summary>
        private IntPtr                          m_UnmanagedInst = IntPtr.Zero;
        /// <summary>
        /// Log module of the I2C bus messages.
        /// </summary>
        private const TraceModule               LoggerModule = TraceModule.IO;

        #endregion

        #region Constructor

        public I2cBusManager() : base("i2cbusmanager", true)
        {
        }

        #endregion

        #region TcpPortEnabled

        /// <summary>
        /// Writing this property stores the value and runs I2cTcpServerConfigChangeHandler. Even
        /// writing the current value disposes the running server and, if the flag is true, starts a
        /// new one.
        /// </summary>
        [Property(ComponentAttributeName = "#.tcpportenabled", ReadAccess = IonRole.User,
            HttpServiceName = "io", ServiceName = "I2cBusManager")]
        public bool TcpPortEnabled
        {
            // m_Configuration is assigned in Initialize, so this getter depends on Initialize
            // having run.
            get { return Convert.ToBoolean(m_Configuration["TcpPortEnabled"]); }

            set
            {
                m_Configuration["TcpPortEnabled"] = value;
                I2cTcpServerConfigChangeHandler();
            }
        }

        #endregion

        #region TcpPort

        /// <summary>
        /// The 1 to 65535 range is metadata on the Property attribute; the setter itself stores any
        /// ushort.
        /// </summary>
        [Property(ComponentAttributeName = "#.tcpport", MinValue = 1, MaxValue = 65535,
         ReadAccess = IonRole.User,
         HttpServiceName = "io", ServiceName = "I2cBusManager")]
        public virtual ushort TcpPort
        {
            // Convert.ToUInt16 throws OverflowException if the stored value falls outside 0 to
            // 65535.
            get { return Convert.ToUInt16(m_Configuration["TcpPort"]); }

            set
            {
                m_Configuration["TcpPort"] = value;
                // The server is recreated on the new port straight away if TcpPortEnabled is set.
                I2cTcpServerConfigChangeHandler();
            }
        }

        #endregion

        #region  Database Management

        /// <summary>
        /// Creates the manager table and the bus table from embedded XML resources, pairing file
        /// names and table names by position. Clearing both dictionaries leaves no bus pointing at
        /// a table that was just recreated.
        /// </summary>
        public override bool InitializeDatabase()
        {
            try
            {
                CreateDatabase(new[] { "I2cBusManagerConfiguration.xml", "I2cBusConfiguration.xml" },
                    new[] { "I2cBusManagerConfiguration", "I2cBusConfiguration" }, Resource.ResourceManager);

                //clear instance dictionary
                m_InstanceDictionaryUID.Clear();
                m_InstanceDictionary.Clear();
            }
            catch
            {
                // Any exception is swallowed here. It marks the service critical, records
                // database_creation_failure and makes the method return false.
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.database_creation_failure);
                return false;
            }

            return true;
        }

        #endregion

        #region IIonService Members

        /// <summary>
        /// Runs only if base initialization succeeds. A missing configuration makes the result
        /// false, but property registration and the native handle lookup still run afterwards.
        /// </summary>
        public override bool Initialize()
        {
            var ret = base.Initialize();
            if (ret)
            {
                // The final true argument is passed unchanged to Configuration.Retrieve; a null
                // result is the only failure checked here.
                m_Configuration = Configuration.Retrieve<Data.I2cBusManagerConfiguration>("I2cBusManager", "I2cBusManager", true);
                if (m_Configuration == null)
                {
                    m_Logger.Log(LoggerModule, TraceLevel.Error, "I2cBusManager: No Configuration found !");
                    ret = false;
                }

                m_Logger.Log(LoggerModule, TraceLevel.Verbose, "I2cBusManager: Register properties for IonApi");
                AddPropertyRegInfo("TcpPort");
                AddPropertyRegInfo("TcpPortEnabled");

                // Registers the attributes after the two AddPropertyRegInfo calls above have
                // listed TcpPort and TcpPortEnabled.
                ServiceManager.GetInstance().RegisterComponentAttributes(this);

                // Retrieve Bus Manager unmanaged instance
                m_UnmanagedInst = I2cBusWrapper.LibWrap.I2cBusGetUnmanagedInstance();
                // A zero handle makes Initialize return false. Later capabilities queries would
                // then be passed IntPtr.Zero.
                if (IntPtr.Zero == m_UnmanagedInst)
                {
                    m_Logger.Log(LoggerModule, TraceLevel.Error, "I2cBusManager: Unable to retrieve an I2cBus Unmanaged Instance");
                    ret = false; // error getting unmanaged instance
                }

            }
            return ret;
        }

        public override void Shutdown()
        {
            // The lock is the same one DeleteI2cBus takes, so a board-stop event cannot remove
            // buses while they are being disposed here.
            lock (m_LockService)
            {
                // Passing terminate as true only stops the server; it is not restarted even when
                // TcpPortEnabled is set.
                I2cTcpServerConfigChangeHandler(true);

                // Each stored bus is cast to IDisposable. An implementation that does not support
                // the interface throws InvalidCastException here.
                foreach (II2cBus i2cBusI in m_InstanceDictionaryUID.Values)
                    ((IDisposable)i2cBusI).Dispose();

                //free unmanaged
                if (IntPtr.Zero != m_UnmanagedInst)
                {
                    I2cBusWrapper.LibWrap.I2cBusReleaseUnmanagedInstance(m_UnmanagedInst);
                    m_UnmanagedInst = IntPtr.Zero;
                }
            }

            // The base shutdown runs after the lock is released and after the native handle is
            // freed.
            base.Shutdown();
        }

        public override bool Validate()
        {
            return true;
        }

        public override bool IsServiceEnabled()
        {
            return true;
        }

        #endregion

        #region II2cBusManager implementation

        /// <summary>
        /// The lookup key is everything after the first underscore. For example, "i2cbus_2:5" looks
        /// up "2:5". A name with no underscore, or an unknown key, returns null; a null name throws
        /// NullReferenceException.
        /// </summary>
        public II2cBus GetI2cBus(string name)
        {
            II2cBus bRet = null;
            int found = name.IndexOf('_');

            if (-1 != found)
            {
                string idString = name.Substring(found + 1);
                m_InstanceDictionary.TryGetValue(idString, out bRet);
            }

            return bRet;
        }

        public IList<II2cBus> GetI2cBuses()
        {
            return new List<II2cBus>().AsReadOnly();
        }

        #endregion

        #region EventHandler

        /// <summary>
        /// Acts only on boards flagged IsNew. It creates their buses, runs
        /// I2cTcpServerConfigChangeHandler again (which restarts the server if it is enabled) and
        /// announces the change with InstancesUpdated.
        /// </summary>
        [EventSubscriber("System/BoardStarted")]
        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
            ProfilerHelper.Start("OnCpuStart", "I2cBusManager");
            var arg = (EventManagerArgs)e;

            if (Convert.ToBoolean(arg[EventArgsNames.IsNew]))
            {
                // The board id is converted to an int first, so any convertible event value works
                // before it is cast to the enum.
                BoardInfoBoard boardId = (BoardInfoBoard)Convert.ToInt32(arg[EventArgsNames.BoardId]);
                // Boards numbered 100 or above get no buses, and no InstancesUpdated event is
                // fired for them.
                if((int)boardId >= 100)
                {
                    return;
                }

                CreateI2cBus(boardId);

                // Enable Tcp Server if necessary
                I2cTcpServerConfigChangeHandler();

                // Send in the event that instances of the service are updated
                arg = new EventManagerArgs(GetType().Name);
                // Fired only after the dictionaries are updated, so listeners that react to it see
                // the new buses.
                EventManager.GetInstance().Fire(this, "System/InstancesUpdated", arg);
            }

            ProfilerHelper.Stop("OnCpuStart", "I2cBusManager");
        }

        /// <summary>
        /// Every BoardStopped event is handled, with no IsNew check. InstancesUpdated fires even if
        /// no bus matched the board.
        /// </summary>
        [EventSubscriber("System/BoardStopped")]
        public void OnCpuStop(object sender, string topicName, EventArgs e)
        {
            var arg = (EventManagerArgs)e;

            //And finally destroy associated instances
            DeleteI2cBus((BoardInfoBoard)arg[EventArgsNames.BoardId]);

            // Send in the event that instances of the service are updated
            arg = new EventManagerArgs(GetType().Name);
            EventManager.GetInstance().Fire(this, "System/InstancesUpdated", arg);
        }

        /// <summary>
        /// The event's Index is a zero-based number, while bus names use it plus one. For example,
        /// Index 0 on local board 3 builds "i2cbus_1:3", which is looked up as "1:3". An unknown
        /// bus gives null, and the NullReferenceException that follows is logged as a warning like
        /// any other failure.
        /// </summary>
        [EventSubscriber("System/UnmanagedAddI2CReserved")]
        public void UnmanagedAddI2CReserved(object sender, string topicName, EventArgs e)
        {
            try
            {
                var arg = (EventManagerArgs)e;
                int cpuNo = Convert.ToInt32(arg[EventArgsNames.Index]);
                byte address = Convert.ToByte(arg[EventArgsNames.Addr]);
                var busName = string.Format("i2cbus_{0}:{1}", cpuNo + 1, (int)BoardInfoWrapper.GetLocalBoardId());
                var i2cBus = GetI2cBus(busName);
                i2cBus.AddReservedSlave(address);
            }
            catch (Exception ex)
            {
                m_Logger.Log(LoggerModule, TraceLevel.Warning, $"I2CBusManager::UnmanagedAddI2CReserved: {ex}");
            }
        }

        /// <summary>
        /// Mirrors UnmanagedAddI2CReserved: it builds the same name from Index plus one and the
        /// local board id, and logs and swallows any failure.
        /// </summary>
        [EventSubscriber("System/UnmanagedRemoveI2CReserved")]
        public void UnmanagedRemoveI2CReserved(object sender, string topicName, EventArgs e)
        {
            try
            {
                var arg = (EventManagerArgs)e;
                int cpuNo = Convert.ToInt32(arg[EventArgsNames.Index]);
                byte address = Convert.ToByte(arg[EventArgsNames.Addr]);
                var busName = string.Format("i2cbus_{0}:{1}", cpuNo + 1, (int)BoardInfoWrapper.GetLocalBoardId());
                var i2cBus = GetI2cBus(busName);
                i2cBus.RemoveReservedSlave(address);
            }
            catch (Exception ex)
            {
                m_Logger.Log(LoggerModule, TraceLevel.Warning, $"I2CBusManager::UnmanagedRemoveI2CReserved: {ex}");
            }
        }

        /// <summary>
        /// Lists explicitly the same four topic and handler pairs that the EventSubscriber
        /// attributes on the handlers declare.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            List<EventSubscriberAttribute> list = new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute("System/BoardStarted", new Action<object, string, EventArgs>(OnCpuStart)),

                new EventSubscriberAttribute("System/BoardStopped", new Action<object, string, EventArgs>(OnCpuStop)),

                new EventSubscriberAttribute("System/UnmanagedAddI2CReserved", new Action<object, string, EventArgs>(UnmanagedAddI2CReserved)),

                new EventSubscriberAttribute("System/UnmanagedRemoveI2CReserved", new Action<object, string, EventArgs>(UnmanagedRemoveI2CReserved))

            };
            return list.GetEnumerator();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the buses for one board. All construction and dictionary insertion runs inside
        /// one transaction scope, and each new bus is applied only after the scope completes. Any
        /// exception is logged and ends the method.
        /// </summary>
        private void CreateI2cBus(BoardInfoBoard boardId)
        {
            List<I2cBus> createdBuses = new List<I2cBus>();

            try
            {
                // default configuration
                var defaultConfiguration = Configuration.Retrieve<I2cBusConfiguration>("-1", "I2cBus", true);
                if (defaultConfiguration == null)
                {
                    m_Logger.Log(LoggerModule, TraceLevel.Error, "I2cBusManager: Unable to retrieve i2cBus default configuration");
                    return;
                }

                // retrieve active configuration
                var activeConfigurations = Configuration.RetrieveList<I2cBusConfiguration>("I2cBus");

                // it is the authoritative source for UID being used
                var uniqueIdRunning = activeConfigurations.Max<I2cBusConfiguration>(x => x.GetUniqueIdInt()) + 1;

                // Complete is reached only if every CPU is processed without an exception.
                // Otherwise disposing the scope rolls the transaction back and no Apply call is
                // made.
                using (var transactionScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    // Checks CPU indices 0 through 6 and skips any CPU the board info reports as
                    // absent.
                    for (var boardCpu = 0; boardCpu < 7; boardCpu++)
                    {
                        var info = new BoardInfoBoardCpuInfo(boardId, (BoardInfoCpu)boardCpu);

                        if (!BoardInfoWrapper.IsCpuPresent(info))
                            continue;

                        var busInfos = GetUnmanagedCapabilities(m_UnmanagedInst, info.BoardId, info.CpuId);

                        foreach (var busInfo in busInfos)
                        {
                            // A stored configuration matches when its unique id is positive, which
                            // excludes the default at -1, and its board, CPU and internal bus
                            // index all agree. The first match wins.
                            var matchingCfg = activeConfigurations
                                .Where(cfg => cfg.GetUniqueIdInt() > 0
                               && Convert.ToInt32(cfg["BoardId"]) == (int)info.BoardId
                               && Convert.ToInt32(cfg["CpuId"]) == (int)info.CpuId
                               && Convert.ToInt32(cfg["BusInternalIndex"]) == busInfo.BusInternalIndex).FirstOrDefault();

                            I2cBus bus = null;

                            // create the I2cBus instance
                            if (matchingCfg != null)
                            {
                                // if there is a matching cfg in database, use it to create instance
                                bus = new I2cBus(busInfo, matchingCfg);
                            }
                            else
                            {
                                // if there is no cfg in database, create the configuration from the default item retrieved above
                                bus = new I2cBus(busInfo, uniqueIdRunning++, defaultConfiguration);
                            }

                            if (bus != null)
                            {
                                m_Logger.Log(LoggerModule, TraceLevel.Verbose, "I2cBusManager: Created i2cbus. unique={0} name={1}", bus.Id, bus.BusId);

                                // add to dictionaries
                                m_InstanceDictionaryUID[bus.Id] = bus;
                                // The indexer replaces any existing entry with the same key; the
                                // replaced bus is not disposed.
                                m_InstanceDictionary[bus.BusId] = bus;
                                createdBuses.Add(bus);
                            }
                        }
                    }

                    transactionScope.Complete();
                }

                // Apply runs only after Complete and the end of the scope, once for each bus
                // created in this call, with a null argument.
                createdBuses.ForEach(x =>
                {
                    // Apply all created cfg
                    x.Apply(null);
                });
            }
            catch (Exception ex)
            {
                m_Logger.Log(LoggerModule, TraceLevel.Error, "I2cBusManager: CreateI2cBus exception {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Removes and disposes every bus whose BoardId equals the given board. It runs under the
        /// service lock, the same lock Shutdown uses.
        /// </summary>
        private void DeleteI2cBus(BoardInfoBoard BoardId)
        {
            lock (m_LockService)
            {
                // copy key list to avoid iteration
                int[] keys = new int[m_InstanceDictionaryUID.Keys.Count];
                // Removing entries while enumerating Keys itself would throw
                // InvalidOperationException, so the loop works on this copy.
                m_InstanceDictionaryUID.Keys.CopyTo(keys, 0);

                foreach (var id in keys)
                {
                    var bus = m_InstanceDictionaryUID[id] as I2cBus;
                    if (bus.BoardId == (int)BoardId)
                    {
                        m_InstanceDictionaryUID.Remove(id);
                        m_InstanceDictionary.Remove(bus.BusId);
                        bus.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the native capability stream as a flat variant list. The list holds a bus count
        /// byte, then for each bus its internal index byte, its speed as a UInt32, an address count
        /// byte, and one variant whose Data holds that many slave address bytes. For example, the
        /// sequence 1, 3, speed, 2, {a, b} yields one bus, internal index 3, restricted to
        /// addresses a and b. Any failure returns an empty list.
        /// </summary>
        private List<I2cBus.I2cBusInfo> GetUnmanagedCapabilities(IntPtr pUnmanagedInstance, BoardInfoBoard boardId, BoardInfoCpu cpuId)
        {
            var outlist = new List<I2cBus.I2cBusInfo>();

            try
            {
                // Retrieve actual Raw capabilities from the target
                var pVariants = IntPtr.Zero;
                if (I2cBusWrapper.LibWrap.I2cBusGetUnmanagedCapabilities(pUnmanagedInstance, boardId, cpuId, ref pVariants) != IonResult.Success)
                {
                    m_Logger.Log(LoggerModule, TraceLevel.Notice, "I2cBusGetUnmanagedCapabilities: Failed to get target's capabilities");
                    // A native failure is logged only at Notice level, and the CPU then
                    // contributes no buses.
                    return outlist;
                }

                // build VariantList from Raw bitstream
                var variantList = new VariantList();
                variantList.DeserializeFromUnmanaged(pVariants);
                // The native stream is released right after deserializing it, and the pointer is
                // cleared so nothing uses it afterwards.
                I2cBusWrapper.LibWrap.VariantListReleaseStream(pVariants);
                pVariants = IntPtr.Zero;

                if (variantList.Count < 1)
                {
                    m_Logger.Log(LoggerModule, TraceLevel.Notice, "I2cBusGetUnmanagedCapabilities: Target reported no i2cbus capabilities");
                    return outlist;
                }

                // parse VariantList for capabilties
                // get number of i2c buses
                int i = 0;
                var numberOfBuses = variantList[i++].Byte;
                var parsedList = new List<I2cBus.I2cBusInfo>();

                for (int j = 0; j < numberOfBuses; j++)
                {
                    var BusInternalIndex = variantList[i++].Byte;
                    var BusSpeed = variantList[i++].UInt32;

                    var numberOfSlaveAdr = variantList[i++].Byte;
                    // The address variant must hold exactly the announced count. If it does not,
                    // the method returns the still-empty outlist, so buses parsed earlier in this
                    // stream are dropped too.
                    if (variantList[i].Data.Length != numberOfSlaveAdr)
                    {
                        m_Logger.Log(LoggerModule, TraceLevel.Warning, "I2cBusGetUnmanagedCapabilities: VariantList size {0} is not matching the number of slave addresses count {1}", variantList[i].Data.Length, numberOfSlaveAdr);
                        return outlist;
                    }

                    var SlaveRestriction = new List<byte>();
                    for (int k = 0; k < numberOfSlaveAdr; k++)
                    {
                        byte adr = variantList[i].Data[k];
                        SlaveRestriction.Add(adr); ;
                    }
                    // Moves past the address variant to the next bus's index byte.
                    i += 1;

                    parsedList.Add(new I2cBus.I2cBusInfo(pUnmanagedInstance, BusInternalIndex, boardId, cpuId, SlaveRestriction, BusSpeed));
                }

                return parsedList;
            }
            catch (Exception ex)
            {
                // A short stream throws on indexing and ends up here, returning an empty list.
                m_Logger.Log(LoggerModule, TraceLevel.Warning, "I2cBusGetUnmanagedCapabilities exception {0}", ex.ToString());
                return outlist;
            }
        }

        /// <summary>
        /// Always disposes any running server first. A new server starts on the configured port
        /// only when terminate is false and TcpPortEnabled is set, so calling this toggles or
        /// restarts the server to match the configuration.
        /// </summary>
        private void I2cTcpServerConfigChangeHandler(bool terminate = false)
        {
            if (m_TcpServer != null)
            {
                m_Logger.Log(LoggerModule, TraceLevel.Info, "I2cBusManager: Stopping I2cTcpServer");
                m_TcpServer.Dispose();
                m_TcpServer = null;
            }

            if (!terminate && Convert.ToBoolean(m_Configuration["TcpPortEnabled"]))
            {
                var newPort = Convert.ToUInt16(m_Configuration["TcpPort"]);
                m_Logger.Log(LoggerModule, TraceLevel.Info, "I2cBusManager: Starting I2cTcpServer on port {0}", newPort);
                m_TcpServer = new I2cTcpServer(this, newPort);
            }
        }

        #endregion
    }
}
