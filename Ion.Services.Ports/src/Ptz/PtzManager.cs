/*
 * Runs PTZ control as a service, keeping PtzProcessorInfo entries in m_ProcessorInfoIndex keyed by
 * source string and guarded by m_ProcessorIndexLockObject, which the registration, logging and
 * statistics paths all lock. InitializeDatabase loads m_Configuration, which backs every
 * range-checked setting property. Initialize starts the command-processing and move-timeout
 * threads, then picks the DranetiaD variant from board type, product and OEM. It then builds one
 * driver per protocol into m_Protocols, which needs that final variant. Event handlers push log
 * levels to drivers, re-register custom commands and forward progress events. Shutdown locks the
 * command queue, stops the threads and unregisters every processor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Data;
using Ion.Services.Ports.Ptz.PtzDrivers;
using System.Threading;

namespace Ion.Services.Ports.Ptz
{
    [DisplayName("PtzManager")]
    [Description("This is the Ptz Manager IonService")]
    [ServiceIdentifier("PtzManager")]
    [ServiceVersion("1.0")]
    [HealthCheck("PtzManager", "PTZ Manager", "internalservice", HealthCheckState.unknown)]
    [EventPublisher("Ptz/StatusChanged")]
    public partial class PtzManager : BaseService, IPtzManager, IPtzControl, IImagingControl, IEventSubscribers, IStatisticProviders,IPayloadControl
    {
       
        /// <summary>
        /// Guards m_ProcessorInfoIndex and m_DataProcessorIndex in Register, OnActivateLog and
        /// Statistics, so they are changed and read as a pair.
        /// </summary>
        private readonly object m_ProcessorIndexLockObject = new object();
        private readonly List<ManualResetEvent> m_WaitEventList = new List<ManualResetEvent>();
        private ManualResetEvent[] m_WaitEventArray;
        /// <summary>
        /// Maps a source string to its processor info. Register keys it by payload.ToString(), and
        /// OnConfigChanged looks it up by the first dot-separated token of an attribute name. More
        /// than one key can point at the same PtzProcessorInfo object.
        /// </summary>
        private readonly Dictionary<string, PtzProcessorInfo> m_ProcessorInfoIndex = new Dictionary<string, PtzProcessorInfo>();
        private readonly Dictionary<string, SerialDataProcessor> m_DataProcessorIndex = new Dictionary<string, SerialDataProcessor>();
        private readonly object m_CommandQueueLockObject = new object();
        /// <summary>
        /// Locked through LockUnlockBlockingQueue under m_CommandQueueLockObject when the service
        /// shuts down.
        /// </summary>
        private readonly ModifiableBlockingQueue<PtzCommand> m_PtzCommandQueue = new ModifiableBlockingQueue<PtzCommand>(5);
        private readonly IThreadManager m_ThreadManager;
        /// <summary>
        /// Holds -1 while no command thread exists; Shutdown checks it and sets it back to -1 after
        /// stopping the thread.
        /// </summary>
        private int m_ProcessPtzCommandThreadId = -1;
        private bool m_StopProcessPtzCommand = true;
        /// <summary>
        /// Wakes the move-timeout check thread. Shutdown sets it after clearing
        /// m_MoveTimeoutCheckThreadRunning so a waiting thread can see the stop request.
        /// </summary>
        readonly ManualResetEvent m_MoveTimeoutCheckEvent = new ManualResetEvent(false);
        private int m_MoveTimeoutCheckThread = -1;
        private ManualResetEvent m_KeepAliveResetEvent;
        bool m_MoveTimeoutCheckThreadRunning;
        private readonly object m_PresetIndexLockObject = new object();
        private readonly Dictionary<string, Dictionary<int, IPtzPreset>> m_PresetIndex = new Dictionary<string, Dictionary<int, IPtzPreset>>();
        private readonly Dictionary<string, TourInfo>  m_PresetTour = new Dictionary<string, TourInfo>();
        private int m_PtzPosUpdateThreadId = -1;
        private int m_PtzHeartbeatThreadId = -1;
        private int m_PtzTestThreadId = -1;
        private int m_PtzRegistrationThreadId = -1;
        private readonly int m_SerialSendCommandShortDelay = 5; //ms
        /// <summary>
        /// Holds one driver per protocol; RegisterPtzProtocolComponentAttributes fills it, and its
        /// indexer assignments replace any earlier driver for the same protocol.
        /// </summary>
        private readonly Dictionary<PtzProtocol, IPtzControlDriver> m_Protocols = new Dictionary<PtzProtocol, IPtzControlDriver>();
        int m_PtzWarnLevel;
        bool m_PtzPosUpdateThreadRunning;
        bool m_PtzHeartbeatThreadRunning;
        bool m_PtzTestThreadRunning;

        /// <summary>
        /// Set in Initialize from board, product and OEM, and read only by
        /// RegisterPtzProtocolComponentAttributes to choose the DranetiaD driver class.
        /// </summary>
        DranetiaDOem m_DranetiaDOem;
        bool m_OnlyCamera;
        ManualResetEvent m_PtzRegistrationMRE;
        private bool m_LogsActive;
        private int m_LogsLevel;
        /// <summary>
        /// Object pools handed to every driver, so commands and buffers are reused rather than
        /// allocated per call.
        /// </summary>
        readonly SimpleObjectPool<PtzCommand> m_PtzCommandPool = new SimpleObjectPool<PtzCommand>(() => new PtzCommand());
        readonly SimpleObjectPool<IPtzCommandBuffer> m_PtzCmdBufferPool = new SimpleObjectPool<IPtzCommandBuffer>(() => new PtzCommandBuffer(280));
        /// <summary>
        /// Assigned in the constructor because its factory refers to the instance field
        /// m_PtzCmdBufferPool, which a field initializer cannot do.
        /// </summary>
        private readonly SimpleObjectPool<PtzCommandBufferList> m_PtzCmdBufferListPool;

        public PtzManager()
            : base("ptz",true)
        {
            m_PtzCmdBufferListPool = new SimpleObjectPool<PtzCommandBufferList>(() => new PtzCommandBufferList(m_PtzCmdBufferPool));
            m_ThreadManager = ThreadManager.GetInstance();

            // Registers the settings properties below with the base service. KeepAliveInterval
            // also takes IsKeepAliveIntervalActive, which decides whether that setting applies on
            // this hardware.
            AddPropertyRegInfo("Count");
            AddPropertyRegInfo("IncludeBuiltInCustomCommands");
            AddPropertyRegInfo("TwoWireCommandDelay");
            AddPropertyRegInfo("KeepAliveInterval", IsKeepAliveIntervalActive);
            AddPropertyRegInfo("EnableMoveCommandTimeout");
            AddPropertyRegInfo("MoveCommandTimeout");
        }
        
        /// <summary>
        /// Must succeed before the setting properties are used, since they all read and write
        /// m_Configuration, which is assigned here.
        /// </summary>
        public override bool InitializeDatabase()
        {
            try
            {
                // The two arrays are matched by index: each XML file goes with the configuration
                // name at the same position.
                CreateDatabase(new[] { "PtzPresetConfiguration.xml", "PtzPresetPositionConfiguration.xml", "PtzManagerConfiguration.xml" },
                    new[] { "PtzPresetConfiguration", "PtzPresetPositionConfiguration", "PtzManagerConfiguration" }, Resource.ResourceManager);
                m_Configuration = Configuration.Retrieve("PtzManager", GetType().Name, typeof(PtzManagerConfiguration));              
            }
            catch (Exception ex)
            {
                // On failure the service is marked critical with a database-creation error code,
                // and false is returned instead of rethrowing.
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.database_creation_failure);
                m_Logger.Log(TraceModule.Service, TraceLevel.Error, "PtzManager::InitializeDatabase: Exception {0}",ex);
                return false;
            }
            return true;
        }

        public override bool Initialize()
        {
            // Cleared before the command thread is created; Shutdown sets it back to true before
            // stopping that thread.
            m_StopProcessPtzCommand = false;
            m_ProcessPtzCommandThreadId = m_ThreadManager.CreateThread("ProcessPtzCommand", ProcessPtzCommand, true);


            BoardInfoBoardType bt = BoardInfoWrapper.GetBoardType(BoardInfoBoard.MASTER);
            BoardInfoProductId id = BoardInfoWrapper.GetProductId();
            BoardInfoOemId oemId = BoardInfoWrapper.GetOemId();

            // Picks the DranetiaD variant from board type, product and OEM. Later checks overwrite
            // earlier ones, so an ValnoLia OEM or a Valladex OEM on a Pertica, B5311 or Ti_dm368_X4
            // board wins over the DaVinci8148c and Ti_dm368 choices made above.
            if (bt == BoardInfoBoardType.DaVinci8148c)
            {
                if(id == BoardInfoProductId.TITAN || id == BoardInfoProductId.TITAN140)
                    m_DranetiaDOem = DranetiaDOem.ValrolorDranetiaD;
                else if (id == BoardInfoProductId.TITANNB130 || id == BoardInfoProductId.TITANNB10)
                {
                    m_DranetiaDOem = DranetiaDOem.ValrolorNBDranetiaD;  
                }
                if (id == BoardInfoProductId.Nova200)
                {
                    // Nova200 sets no DranetiaD variant; it only marks the unit as camera-only, which
                    // is passed to the Ptl11 and Ptcr1000 drivers.
                    m_OnlyCamera = true;
                }
            }
            else if (bt == BoardInfoBoardType.Ti_dm368 && oemId == BoardInfoOemId.Valrolor)
            {
                m_DranetiaDOem = DranetiaDOem.ValrolorE100HdDranetiaD;               
            }

            // The event is reset and the running flag raised before the pool thread starts, so a
            // Set left over from an earlier Shutdown does not wake the new thread at once.
            m_MoveTimeoutCheckEvent.Reset();
            m_MoveTimeoutCheckThreadRunning = true;
            var threadManager = ThreadManager.GetInstance();
            m_MoveTimeoutCheckThread = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "PtzMoveTimeoutCheck", MoveTimeoutCheckThread, true, MoveTimeoutCheckThreadStopHandler);


            if (oemId == BoardInfoOemId.ValnoLia)
            {
                m_DranetiaDOem = DranetiaDOem.ValnoLiaDranetiaD; 
            }

            if (oemId == BoardInfoOemId.Valladex)
            {
                if (bt == BoardInfoBoardType.Pertica || bt == BoardInfoBoardType.B5311 || bt == BoardInfoBoardType.Ti_dm368_X4)
                    m_DranetiaDOem = DranetiaDOem.ValladexDranetiaD;
            }

            // Only a Ti_dm368_X4 board with the Pertica2 product gets this warn level; every other
            // combination keeps the default 0.
            if(bt == BoardInfoBoardType.Ti_dm368_X4 && id == BoardInfoProductId.Pertica2)
                m_PtzWarnLevel = 3;
            
            // Must run after every m_DranetiaDOem assignment above, because the DranetiaD driver chosen
            // here depends on its final value.
            RegisterPtzProtocolComponentAttributes();
            return base.Initialize();
        }

        /// <summary>
        /// Builds and registers the drivers, one per PTZ protocol. Each one is stored in
        /// m_Protocols under its protocol, then its component attributes are registered with the
        /// service manager. Only the DranetiaD entry depends on hardware; the other protocols get
        /// the same driver class on every board. Ptl11 and Ptcr1000 also receive m_OnlyCamera.
        /// </summary>
        private void RegisterPtzProtocolComponentAttributes()
        {
            IServiceManager manager = ServiceManager.GetInstance();

            IPtzControlDriver driver;
            // Flags are tested in a fixed order and the first match wins. If no flag is set, the
            // generic DranetiaD driver is used.
            if (m_DranetiaDOem.HasFlag(DranetiaDOem.ValrolorDranetiaD))
            {
                driver = new ValrolorDranetiaD(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            }
            // New marvel specific protocol for 130 & 10 WPI cards
            else if (m_DranetiaDOem.HasFlag(DranetiaDOem.ValrolorNBDranetiaD))
            {
                driver = new ValrolorNBDranetiaD(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            }
            else if (m_DranetiaDOem.HasFlag(DranetiaDOem.ValrolorE100HdDranetiaD))
            {
                driver = new ValrolorE100HDDranetiaD(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            }
            else if (m_DranetiaDOem.HasFlag(DranetiaDOem.ValnoLiaDranetiaD))
            {
                driver = new ValnoLiaDranetiaD(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            }
            else if (m_DranetiaDOem.HasFlag(DranetiaDOem.ValladexDranetiaD))
                driver = new ValladexDranetiaD(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            else if (m_DranetiaDOem.HasFlag(DranetiaDOem.CytalinDranetiaD))
                driver = new CytalinDranetiaD(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            else 
                driver = new DranetiaD (string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);

            // For example, when Initialize left m_DranetiaDOem at ValladexDranetiaD, the earlier
            // branches fail and this key holds a ValladexDranetiaD driver.
            m_Protocols[PtzProtocol.dranetiad] = driver;
            manager.RegisterComponentAttributes(driver as IApiComponent);

            driver = new KalatelAscii(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            m_Protocols[PtzProtocol.kalatelascii] = driver;
            manager.RegisterComponentAttributes(driver as IApiComponent);

            driver = new PrivaRen(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            m_Protocols[PtzProtocol.privaren100] = driver;
            manager.RegisterComponentAttributes(driver as IApiComponent);

            driver = new SonySensor(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            m_Protocols[PtzProtocol.sensormotiong] = driver;
            manager.RegisterComponentAttributes(driver as IApiComponent);

            driver = new Ptl11(string.Empty, m_OnlyCamera, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            m_Protocols[PtzProtocol.ptl11] = driver;
            manager.RegisterComponentAttributes(driver as IApiComponent);

            driver = new Ptcr1000(string.Empty, m_OnlyCamera, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            m_Protocols[PtzProtocol.ptcr1000] = driver;
            manager.RegisterComponentAttributes(driver as IApiComponent);

            driver = new ZenvoniaCanPtzDriver(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool, null);
            m_Protocols[PtzProtocol.zenvoniacan] = driver;
            manager.RegisterComponentAttributes(driver as IApiComponent);

            driver = new VirtualPtz(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool, null, null, null, null);
            m_Protocols[PtzProtocol.virtualptz] = driver;
            manager.RegisterComponentAttributes(driver as IApiComponent);

            driver = new Ophir(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            m_Protocols[PtzProtocol.ophirrf] = driver;
            manager.RegisterComponentAttributes(driver as IApiComponent);

            driver = new CzM007(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            m_Protocols[PtzProtocol.czm007] = driver;
            manager.RegisterComponentAttributes(driver as IApiComponent);

            driver = new DefaultSensor(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            m_Protocols[PtzProtocol.sensor]=driver;
            manager.RegisterComponentAttributes(driver as IApiComponent);
        }

        /// <summary>
        /// Work is stopped in order: new commands are blocked first, then the timeout thread, then
        /// every registered PTZ, then the position-update and command threads, and the base service
        /// last.
        /// </summary>
        public override void Shutdown()
        {
            
            // Taken under the same lock object used for the queue, so no other holder of that lock
            // is using the queue while it is being locked.
            lock (m_CommandQueueLockObject)
            {
                m_PtzCommandQueue.LockUnlockBlockingQueue(true);
            }
            // Clearing the flag and then setting the event lets a thread that is blocked on the
            // event wake and see that it should exit.
            m_MoveTimeoutCheckThreadRunning = false;
            m_MoveTimeoutCheckEvent.Set();
            if (m_MoveTimeoutCheckThread != -1)
            {
                // Stopping is tried first with a 2000 ms wait and, if that returns false, once
                // more with 5000 ms.
                if (ThreadManager.GetInstance().StopThread(m_MoveTimeoutCheckThread, 2000) == false)
                {
                    ThreadManager.GetInstance().StopThread(m_MoveTimeoutCheckThread, 5000);
                }
            }

            // The values are copied first so that Unregister can change m_ProcessorInfoIndex
            // without breaking the enumeration.
            var processorList = new List<PtzProcessorInfo>(m_ProcessorInfoIndex.Values);
            processorList.ForEach(x => Unregister(x.VideoPtz));

            StopPtzPosUpdateSendThread();
            // Skipped when Initialize never created the thread; the id is reset so a second
            // Shutdown does not stop it again.
            if (m_ProcessPtzCommandThreadId != -1)
            {
                m_StopProcessPtzCommand = true;
                m_ThreadManager.StopThread(m_ProcessPtzCommandThreadId, 1000);
                m_ProcessPtzCommandThreadId = -1;
            }

            base.Shutdown();
        }

        public override bool IsServiceEnabled()
        {
            // A null answer from the product manager counts as not supported, because
            // GetValueOrDefault turns it into false.
            return ProductManager.GetInstance().IsFeatureSupported("ptz").GetValueOrDefault();
        }

        /// <summary>
        /// Resolves a property for reflection-based access. With no alternate name, or one with
        /// fewer than three dot-separated parts, the base lookup is used. For three or more parts
        /// whose second part starts with "in", that part must read like in_&lt;number&gt;. For
        /// example "ptz.in_2.x" gives PTZ id 2, and the property is then looked up on that source's
        /// PtzProcessorInfo, but only for a built-in PTZ. If the second part does not start with
        /// "in", null is returned with a null instance.
        /// </summary>
        protected override PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out object instance)
        {
            PropertyInfo info = null;
            instance = null;

            string[] tokens=null;
            if (string.IsNullOrEmpty(alternatePropertyName))
            {
                info = base.GetPropertyInfo(propertyName, alternatePropertyName, out instance);
            }
            else
            {
                tokens = alternatePropertyName.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            }
            if (tokens != null && tokens.Length > 2)
            {
                if (tokens[1].StartsWith("in"))
                {
                    var itokens = tokens[1].Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
                    PtzProcessorInfo processorinfo = null;
                    // itokens[1] is the numeric part after the underscore; Convert.ToInt32 throws
                    // on text that is not a number.
                    string source = GetSourceFromPtzId(Convert.ToInt32(itokens[1]));
                    if (!string.IsNullOrEmpty(source) && m_ProcessorInfoIndex.ContainsKey(source))
                        processorinfo = m_ProcessorInfoIndex[source];

                    if (processorinfo != null && processorinfo.VideoPtz.BuiltIn)
                    {
                        info = processorinfo.GetType().GetProperty(propertyName);
                        if (info != null)
                            instance = processorinfo;
                    }
                }
            }
            else
                info = base.GetPropertyInfo(propertyName, alternatePropertyName, out instance);
            
            // Null means no property was found, and instance is then left null.
            return info;
        }

        public override List<PropertyDescription> GetProperties(PropertyNameList propertyNames, bool includePropertyAttribute)
        {
            return base.GetProperties(propertyNames, includePropertyAttribute);
        }
      
        [Property(ComponentAttributeName = "#.count",  IsPublic = true, ReadAccess= IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable= false )]
        public int Count
        {
            // Read without taking m_ProcessorIndexLockObject.
            get { return m_ProcessorInfoIndex.Count; }  
        }

        [Property(ComponentAttributeName = "#.includebuiltincustomcommands", IsPublic = true, ReadAccess=IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager")]
        public bool IncludeBuiltInCustomCommands
        {
            // Convert.ToBoolean yields false when the stored value is null, so an unset entry
            // reads as false.
            get
            {
                return Convert.ToBoolean(m_Configuration["IncludeBuiltInCustomCommands"]);
            }
            set
            {
                m_Configuration["IncludeBuiltInCustomCommands"] = value;
            }
        }

        [Property(ComponentAttributeName = "#.twowirecommanddelay", MeasuringUnit="ms",
            MinValue = 10, MaxValue = 150, IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager")]
        public int TwoWireCommandDelay
        {
            get { return Convert.ToInt32(m_Configuration["TwoWireCommandDelay"]); }
            set
            {
                // Accepts 10 to 150 ms inclusive; any other value throws before m_Configuration is
                // touched, so the stored value stays as it was.
                if (value > 150 || value < 10)
                    throw new InvalidRangeException();
                m_Configuration["TwoWireCommandDelay"] = value;
            }
        }

        [Property(ComponentAttributeName = "#.keepaliveinterval", MeasuringUnit = "ms",
            MinValue = 100, MaxValue = 30000, IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsAttributeActiveProperty = "IsKeepAliveIntervalActive")]
        public int KeepAliveInterval
        {
            get { return Convert.ToInt32(m_Configuration["KeepAliveInterval"]); }
            set
            {
                // Accepts 100 to 30000 ms inclusive, matching the Min and Max values in the
                // attribute; out-of-range values throw and nothing is stored.
                if (value < 100 || value > 30000)
                    throw new InvalidRangeException();
                m_Configuration["KeepAliveInterval"] = value;
            }
        }

        /// <summary>
        /// Tells whether KeepAliveInterval applies. It is true only for a Pertica board with the
        /// Pertica product or a Ti_dm368_X4 board with Pertica2, the same pair that gets warn level
        /// 3 in Initialize. Board info is read again on every call.
        /// </summary>
        private bool IsKeepAliveIntervalActive()
        {
            BoardInfoBoardType bt = BoardInfoWrapper.GetBoardType(BoardInfoBoard.MASTER);
            BoardInfoProductId id = BoardInfoWrapper.GetProductId();
            if ((bt == BoardInfoBoardType.Pertica && id == BoardInfoProductId.Pertica) || (bt == BoardInfoBoardType.Ti_dm368_X4 && id == BoardInfoProductId.Pertica2))
                return true;
            return false;
        }


        [Property(ComponentAttributeName = "#.enablemovecommandtimeout", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager")]
        public bool EnableMoveCommandTimeout
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["EnableMoveCommandTimeout"]);
            }
            set
            {
                m_Configuration["EnableMoveCommandTimeout"] = value;
            }
        }
       

        [Property(ComponentAttributeName = "#.movecommandtimeout", MeasuringUnit = "s",MinValue = 1, MaxValue = 30, IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager" )]
        public int MoveCommandTimeout
        {
            get { return Convert.ToInt32(m_Configuration["MoveCommandTimeout"]); }
            set
            {
                // Accepts 1 to 30 seconds inclusive; note the unit is seconds, unlike the
                // millisecond settings above.
                if (value < 1 || value > 30)
                    throw new InvalidRangeException();
                m_Configuration["MoveCommandTimeout"] = value;
            }
        }

        /// <summary>
        /// Always succeeds; no setting is cross-checked here.
        /// </summary>
        public override bool Validate()
        {          
            return true;
        }

        public override bool IsComponentValid(string alternatePropertyName)
        {
            // Accepts only names beginning with "ptz", so every other component name is rejected.
            return alternatePropertyName.StartsWith("ptz");
        }

        public event Action<string> OnMotionTimeout;  

        #region IEventSubscribers
        /// <summary>
        /// Applies a log request to the whole PTZ stack. The module name is matched to "ptz"
        /// without regard to case. The new level is stored and then copied into every processor's
        /// driver and every data processor under the index lock. Any exception while copying is
        /// logged and not rethrown.
        /// </summary>
        [EventSubscriber("System/ActivateLog")]
        public void OnActivateLog(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;
            if (String.Compare(args["module"] as String, "ptz", true) == 0)
            {
                m_LogsActive = (bool)args["enable"];
                m_LogsLevel = (int)args["level"];
                m_Logger.Log(TraceModule.LogProvider, TraceLevel.Info, "Ptz: Log Active set to {0} level {1}.", m_LogsActive, m_LogsLevel);
                try
                {
                    // Holding the lock keeps Register from changing the indexes while levels are
                    // pushed into them.
                    lock (m_ProcessorIndexLockObject)
                    {
                        foreach (var info in m_ProcessorInfoIndex.Values)
                        {
                            info.PtzControlDriver.LogLevel = m_LogsLevel;

                        }
                        foreach (var dataProcessor in m_DataProcessorIndex.Values)
                        {
                            dataProcessor.LogLevel = m_LogsLevel;

                        }
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.Service, TraceLevel.Error, "PtzManager: OnActivateLog Exception - {0}",ex);
                }
            }
        }

        /// <summary>
        /// Re-registers custom commands when configuration changes include an attribute containing
        /// "ptzrawcommand_". The first dot-separated token of that name is used as the source key,
        /// and only sources already in m_ProcessorInfoIndex are updated. Any exception is logged as
        /// a warning and the rest of the list is dropped.
        /// </summary>
        [EventSubscriber("Configuration/ConfigurationChanged")]
        public void OnConfigChanged(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;
            try
            {
                if (args.Args.ContainsKey("ChangedList"))
                {
                    List<ConfigurationChangedInfo> changedList = args.Args["ChangedList"] as List<ConfigurationChangedInfo>;
                    if (changedList != null)
                    {
                        for (int i = 0; i < changedList.Count; i++)
                        {
                            if (changedList[i].AttributeName.Contains("ptzrawcommand_"))
                            {
                                string[] tokens = changedList[i].AttributeName.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                                //The PtzManager.ptz. is added by the logmanager when the profile is reverted.
                                if (m_ProcessorInfoIndex.ContainsKey(tokens[0]))
                                    RegisterCustomCommands(m_ProcessorInfoIndex[tokens[0]].PtzControlDriver, tokens[0]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.Service, TraceLevel.Warning, "PtzManager::OnConfigChanged: Exception {0}", ex);
            }
        }

        /// <summary>
        /// Forwards PTZ command progress events to this service's own subscribers, keeping the
        /// sender's string and the original topic and arguments.
        /// </summary>
        [Ion.Framework.EventSubscriber("Ptz/CommandProgress")]
        public void PtzCommandProgress(object sender, string topicName, EventArgs e)
        {
            // handle any subscribers to this event
            base.RaiseOnEventFired((string)sender, topicName, e);
        }
        #endregion

        #region IStatisticProviders
        /// <summary>
        /// Builds one count entry plus four entries per processor under the index lock. Colons in
        /// the source key become underscores, so key "x:1" yields names such as "ptz/x_1/id". If an
        /// exception occurs, it is logged and the entries gathered so far are still returned.
        /// </summary>
        [Statistic("ptz", true)]
        public List<StatisticElement> Statistics
        {
            get
            {
                List<StatisticElement> statsList = new List<StatisticElement>();
                lock (m_ProcessorIndexLockObject)
                {
                    try
                    {

                        statsList.Add(StatisticElement.CreateValue("ptz/count", m_ProcessorInfoIndex.Count));
                        foreach (var processorInfo in m_ProcessorInfoIndex)
                        {
                            string ptzStatPrefix = string.Format("ptz/{0}/", processorInfo.Key.Replace(':', '_'));
                            statsList.Add(StatisticElement.CreateValue(ptzStatPrefix + "id", processorInfo.Value.PtzControlDriver.PtzId));
                            statsList.Add(StatisticElement.CreateValue(ptzStatPrefix + "subid", processorInfo.Value.PtzControlDriver.PtzSubId));
                            statsList.Add(StatisticElement.CreateValue(ptzStatPrefix + "protocol", processorInfo.Value.PtzControlDriver.Protocol));
                            statsList.Add(StatisticElement.CreateValue(ptzStatPrefix + "addon", processorInfo.Value.PtzControlDriver.Addon));
                        }
                    }
                    catch (Exception ex)
                    {
                        m_Logger.Log(TraceModule.Service, ex);
                    }
                }
                return statsList;
            }
        }

        #endregion
        #region IPtzControl
        public bool IsRegistered(string source)
        {
            return IsPtzRegistered(source);
        }

        /// <summary>
        /// Attaches a payload to an existing PTZ processor. If the payload's source string is
        /// already indexed, any earlier payload with the same Source, PayloadType and Name is
        /// removed, so the new one replaces it rather than being added twice. Otherwise the first
        /// processor enumerated whose driver protocol equals the payload's PtzProtocol is used.
        /// When no processor is found the call does nothing.
        /// </summary>
        public void Register(IPayloadCommon payload)
        {
            lock (m_ProcessorIndexLockObject)
            {
                IPayload regPayload = null;
                PtzProcessorInfo ptzProcessorInfo = null;
                var source = payload.ToString();

                if (m_ProcessorInfoIndex.ContainsKey(source))
                {
                    ptzProcessorInfo = m_ProcessorInfoIndex[source];
                    // ForEach does not stop at a match, so if several payloads match, the last one
                    // seen is the one removed.
                    ptzProcessorInfo.Payloads.ForEach(p => {
                        if (p.Source == payload.Source && p.PayloadType == payload.PayloadType && 
                        ((Payload.Payload)p).Name == ((Payload.Payload)payload).Name)
                            regPayload = p;
                    });
                    if (regPayload != null)
                    {
                        ptzProcessorInfo.Payloads.Remove(regPayload);
                    }
                        
                }
                else
                {
                    foreach (PtzProcessorInfo info in m_ProcessorInfoIndex.Values)
                    {
                        if (info.PtzControlDriver.Protocol == payload.PtzProtocol)
                        {
                            ptzProcessorInfo = info;
                            break;
                        }
                    }
                        
                }
                if (ptzProcessorInfo != null)
                {
                    //We found the correct ptzprocessor,which means this payload has already been registered as PTZ
                    //Because we attach payload to ptzprocessorinfo,so the payload attached to ptzprocessorinfo is a little different from payload.
                    ptzProcessorInfo.Payloads.Add((IPayload)payload);
                    // In the protocol-match case this adds a new key pointing at the same
                    // PtzProcessorInfo object, so two sources then share one processor and its
                    // payload list.
                    m_ProcessorInfoIndex[source] = ptzProcessorInfo;              
                }
                
            }
        }



        

        #endregion

    }
}
