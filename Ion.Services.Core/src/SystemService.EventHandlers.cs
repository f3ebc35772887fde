/*
 * Runs the system service's event side: it finishes start-up work once the CPU is up, polls SIM
 * and cellular state on a pool thread, and reacts to temperature, watchdog, storage, reboot,
 * failure and logging events. Most incoming events are republished through RaiseOnEventFired,
 * often reshaped into a "System/GlobalStateChanged" message whose arguments are type, state and
 * info. SIM polling and its launcher share m_SimRefreshThreadId, where -1 means no polling thread
 * is running. Temperature handling keeps m_LastTemperatureThreshold, the detected minimum and
 * maximum, and m_LastTemperatureLog between calls.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using Ion.Common;
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Core.Cellular;
using Ion.Services.Core.Data;
using Newtonsoft.Json.Linq;
using Ion.Services.Core.TemperatureService;

#endregion

namespace Ion.Services.Core
{
    public sealed partial class SystemService : BaseService, Common.ISystemService
    {
        /// <summary>
        /// Continue the initialization of the System service when the CPU is started
        /// </summary>
        private void OnCpuStartFinalizeInitialization()
        {
            // Any exception in this block is only logged, and the SIM thread and serial number
            // steps below still run, so fields assigned after the failing step can be left unset.
            try
            {
                // A new boot session: remove all volatile store content from the common store
                EnvironmentInfo.CleanupStore(new Guid(Framework.Constants.CommonStoreId));

                // The indexer assignment means a key seen twice in m_NetIfList replaces the
                // earlier entry instead of throwing.
                Dictionary<String, INetworkInterface> netIfDict = new Dictionary<String, INetworkInterface>();
                foreach (var nef in m_NetIfList)
                    netIfDict[nef.Key] = nef.Value;

                // Initialize Temperature Manager object
                ProfilerHelper.Start("SystemService", "Initialize TempManager");
                this.m_TemperatureMgr = TemperatureManager.GetInstance();
                ProfilerHelper.Stop("SystemService", "Initialize TempManager");

                // A direct cast throws if the service has another type, and that exception lands
                // in the catch below; a null service stays null.
                this.m_TemperatureManagerService = (ITemperatureManagerService)ServiceManager.GetInstance().GetService("TemperatureManagerService");
                // Called only after both temperature references above are assigned.
                this.UpdateStartShutdownRecoveryTemperature();
                
                m_Talranex_pd = ServiceManager.GetInstance().GetPropertyDescription("talranex.enabled");
            }
            catch (Exception exc)
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Error, "OnCpuStartFinalizeInitialization exception {0}", exc);
            }

            // With no SIM cards, or all of them Absent, no polling thread is started.
            if(m_SimCards.Any(x => x.State != Ion.Framework.Android.SimState.Absent))
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Info, "At least one SIM card is available, starting now the SimCardSettingsRefresh thread.");

                // The -1 check keeps a second polling thread from being started while one is
                // registered; the thread sets the id back to -1 when it ends.
                if(m_SimRefreshThreadId == -1)
                {
                    var tm = ThreadManager.GetInstance();
                    m_SimRefreshThreadId = tm.GetPoolThread(tm.SystemThreadPoolId, "SimCardSettingsRefresh", this.SimCardSettingsRefreshThread, true, null);
                }
            }

            if ((m_CmdSystemManager != null) && !ConfigurationSettings.GetInstance().IsEmulator)
            {
                BoardInfoString serialNumber = new BoardInfoString();
                BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoWrapper.GetLocalBoardId(), ref serialNumber);
                // Strips trailing carriage returns and line feeds, so "ABC123\r\n" is sent as
                // "ABC123".
                string serial = serialNumber.ToString().TrimEnd(new char[] { '\r', '\n' });
                m_CmdSystemManager.SetSerNum(serial);
            }
        }

        /// <summary>
        /// Polls every SIM card and the cell info about once a second and turns each observed
        /// difference into events, until m_SimRefreshThreadEvent is signalled or an exception ends
        /// the loop.
        /// </summary>
        private void SimCardSettingsRefreshThread()
        {
            // Cell values start from their current state, so a cell change is reported only once
            // it differs from what was seen at thread start.
            var oldCellType = m_CellInfo.Type;
            var oldCellOperator = m_CellInfo.Operator;
            // Each SIM starts as Unknown/Unknown, so the first pass reports every card whose real
            // data or SIM state is not Unknown. Add requires each card instance to appear only
            // once in m_SimCards, and cards added to m_SimCards later are not tracked.
            var connStates = new Dictionary<ISimCard, Tuple<Ion.Framework.Android.DataState, Ion.Framework.Android.SimState>>();
            foreach (var sim in m_SimCards)
            {
                var conn = new Tuple<DataState, SimState>(DataState.Unknown, SimState.Unknown);
                connStates.Add(sim, conn);
            }

            try
            {
                // The body runs first; WaitOne returns false after a 1000 ms timeout, which
                // triggers another pass, and returns true once the event is set, which ends the
                // loop.
                do
                {
                    var connectionStateChanged = false;
                    // The keys are copied so that writing connStates[simcard] inside the loop does
                    // not change the collection being enumerated.
                    foreach (var simcard in connStates.Keys.ToList())
                    {
                        // Each property is read once so the comparisons and the stored tuple use
                        // the same snapshot.
                        var dataState = simcard.DataState;
                        var simState = simcard.State;
                        if (dataState != connStates[simcard].Item1 || simState != connStates[simcard].Item2)
                        {
                            connectionStateChanged = true;

                            // One ConfigurationChanged event is fired per changed card, holding
                            // one or two entries. For example, DataState going from Unknown to a
                            // new value with SimState unchanged gives a single entry whose
                            // attribute name is the component name plus ".datastate".
                            var changeList = new List<ConfigurationChangedInfo>();
                            ConfigurationChangedInfo info;
                            if (dataState != connStates[simcard].Item1)
                            {
                                info = new ConfigurationChangedInfo()
                                {
                                    Instance = simcard,
                                    PropInfo = simcard.GetType().GetProperty("DataState"),
                                    AttributeName = simcard.ComponentName + ".datastate",
                                    PropertyName = "DataState"
                                };
                                changeList.Add(info);
                            }
                            if (simState != connStates[simcard].Item2)
                            {
                                info = new ConfigurationChangedInfo()
                                {
                                    Instance = simcard,
                                    PropInfo = simcard.GetType().GetProperty("SimState"),
                                    AttributeName = simcard.ComponentName + ".simstate",
                                    PropertyName = "SimState"
                                };
                                changeList.Add(info);
                            }

                            var args = new EventManagerArgs(this.m_ComponentName);
                            args["ChangedList"] = changeList;
                            EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", args);

                            // The new pair is stored only after the event fires, so the next pass
                            // reports only later changes.
                            connStates[simcard] = new Tuple<DataState, SimState>(dataState, simState);

                            m_Logger.Log(TraceModule.System, TraceLevel.Info, "SIM " + simcard.SimIndex.ToString() + " Connection State changed to DataState=" + dataState.ToString() + ", SIM State=" + simState.ToString());
                        }
                    }

                    // The cell block also runs when any SIM changed during this pass, even if type
                    // and operator are unchanged.
                    if ((oldCellType != m_CellInfo.Type) || (oldCellOperator != m_CellInfo.Operator) || connectionStateChanged)
                    {
                        m_Logger.Log(TraceModule.System, TraceLevel.Info, "Cell Connection State changed to En={0}, Type={1}, Oper={2}", m_CellInfo.Enabled.ToString(), m_CellInfo.Type.ToString(), m_CellInfo.Operator.ToString());

                        var changeList = new List<ConfigurationChangedInfo>();

                        if (oldCellType != m_CellInfo.Type)
                        {
                            // The saved value is updated before the entry is built, so the next
                            // pass compares against the new type.
                            oldCellType = m_CellInfo.Type;
                            var info = new ConfigurationChangedInfo()
                            {
                                Instance = m_CellInfo,
                                PropInfo = m_CellInfo.GetType().GetProperty("CellType"),
                                AttributeName = m_CellInfo.ComponentName + ".celltype",
                                PropertyName = "CellType"
                            };
                            changeList.Add(info);
                        }
                        if (oldCellOperator != m_CellInfo.Operator)
                        {
                            oldCellOperator = m_CellInfo.Operator;
                            var info = new ConfigurationChangedInfo()
                            {
                                Instance = m_CellInfo,
                                PropInfo = m_CellInfo.GetType().GetProperty("Operator"),
                                AttributeName = m_CellInfo.ComponentName + ".operator",
                                PropertyName = "Operator"
                            };
                            changeList.Add(info);
                        }
                        // The list is empty when only a SIM changed; then only the network status
                        // event below is sent.
                        if (changeList.Any())
                        {
                            var changeListArgs = new EventManagerArgs(this.m_ComponentName);
                            changeListArgs["ChangedList"] = changeList;
                            EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", changeListArgs);
                        }

                        // Every field except status is fixed; status follows m_CellInfo.Enabled.
                        // The source name here is the type name, not m_ComponentName.
                        var netConnArgs = new EventManagerArgs(GetType().ToString());
                        netConnArgs["id"] = 0;
                        netConnArgs["type"] = "lte";
                        netConnArgs["flags"] = 0x1;
                        netConnArgs["status"] = m_CellInfo.Enabled ? "connected" : "disconnected";
                        netConnArgs["level"] = -1;
                        netConnArgs["internet"] = false;
                        EventManager.GetInstance().Fire(this, "System/NetworkConnectionStatusChanged", netConnArgs);
                    }
                }
                while (!this.m_SimRefreshThreadEvent.WaitOne(1000));
            }
            catch (Exception exc)
            {
                // An exception ends polling for good after it is logged; nothing here restarts the
                // thread.
                m_Logger.Log(TraceModule.System, TraceLevel.Error, "SimCardSettingsRefreshThread exception {0}", exc);
            }
            finally
            {
                // Clearing the id lets OnCpuStartFinalizeInitialization start a new polling thread
                // later.
                this.m_SimRefreshThreadId = -1;
            }
        }

        [EventSubscriberAttribute("System/OnTemperatureError")]
        public void OnTemperatureError(Object sender, string topicName, EventArgs e)
        {
            int temperature = Convert.ToInt32((e as EventManagerArgs)["value"]);
            // A reading of exactly -1024 is dropped entirely: it is not logged, not forwarded and
            // not checked for reboot.
            if (-1024 != temperature)
            {
                //if temperature differs from the previously raised temperature by at least 5°C
                if (Math.Abs(this.m_LastTemperatureThreshold - temperature) >= 5)
                {
                    // Example: with a last raised value of 60, a reading of 64 (difference 4) does
                    // nothing here; 66 is logged as Warning, becomes the new threshold and is
                    // forwarded; 72 would be logged as Critical.
                    if (temperature >= 70)
                    {
                        m_Logger.Log(TraceModule.System, TraceLevel.Critical, "Temperature reaches a critical level : {0}", temperature);
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.System, TraceLevel.Warning, "Temperature reaches a critical level : {0}", temperature);
                    }
                    this.m_LastTemperatureThreshold = temperature;
                    //If temperature value is changed by at least 5°C compared to the previous raised temperature, add alert
                    base.RaiseOnEventFired(sender.ToString(), topicName, e);
                }

                // The reboot check runs on every accepted reading, whether or not the 5 °C filter
                // above let it through.
                int minTemp;
                int maxTemp;
                //If reboot on temperature is enabled and current temperature is out of range, reboot
                if (this.RebootOnTemperatureError(out minTemp, out maxTemp))
                {
                    // Both limits are inclusive: with the defaults, -2 or 80 triggers a reboot.
                    // The reason passed is HighTemp at both ends.
                    if ((temperature <= minTemp) || (temperature >= maxTemp))
                    {
                        this.DelayedReboot(500, RebootInfo.HighTemp);
                    }
                }
            }
        }

        /// <summary>
        /// Check if reboot on temperature is enabled.
        /// Returns true if reboot on temperature is enabled for current board.
        /// Sets MinTemp and MaxTemp to the limits that trigger the reboot.
        /// </summary>
        /// <param name="MinTemp"> Minimum temperature to reboot board</param>
        /// <param name="MaxTemp"> Maximum temperature to reboot board</param>
        private bool RebootOnTemperatureError(out int MinTemp, out int MaxTemp)
        {
            // Boards that match none of the branches below keep true with the default limits of -2
            // and 80.
            bool rebootOnError = true;
            //Default values
            MinTemp = -2;
            MaxTemp = 80;

            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.LOCAL_BOARD);
            BoardInfoProductId productId = BoardInfoWrapper.GetProductId();
            BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.LOCAL_BOARD);

            // If the wrapper calls below do not fill them, these starting values (ERROR and a
            // default version) are what get compared.
            BoardInfoCarrierType carrierType = BoardInfoCarrierType.ERROR;
            IonVersion carrierVersion = new IonVersion();
            IonVersion carrierFilterMinVersion = new IonVersion(1, 0, 1, 255);

            BoardInfoWrapper.GetBoardCarrierType(BoardInfoBoard.LOCAL_BOARD, ref carrierType);
            BoardInfoWrapper.GetBoardCarrierVersion(BoardInfoBoard.LOCAL_BOARD, ref carrierVersion);

            // Vehicle manager boards reboot with the defaults unless they are LEOPARD_ECU, or
            // LEOPARD_SMALL with the VEHICLE_COMPUTING or MOBILE product.
            if (boardFamily == BoardInfoBoardFamily.VEHICLE_MANAGER)
            {
                if (boardType == BoardInfoBoardType.LEOPARD_SMALL)
                {
                    //Do not reboot these products on board temperature.
                    if (productId == BoardInfoProductId.VEHICLE_COMPUTING || productId == BoardInfoProductId.MOBILE)
                    {
                        rebootOnError = false;
                    }
                }
                else if (boardType == BoardInfoBoardType.LEOPARD_ECU)
                {
                    rebootOnError = false; //Do not reboot parking system on board temperature.
                }
            }
            else if (boardFamily == BoardInfoBoardFamily.CBMIO || boardFamily == BoardInfoBoardFamily.SBMIO)
            {
                if (boardType == BoardInfoBoardType.I430_BOARD
                    && carrierType == BoardInfoCarrierType.PoE && carrierVersion <= carrierFilterMinVersion)
                {
                    // With the caller's inclusive check, this board reboots at or above
                    // ShutdownTemperature, or at -1024 and below, where exactly -1024 is already
                    // dropped by the caller.
                    MinTemp = -1024;
                    MaxTemp = ShutdownTemperature;
                    rebootOnError = true;
                }
                else
                {
                    rebootOnError = false;  //Otherwise, do not reboot on board temperature.
                }
            }
            return rebootOnError;
        }

        /// <summary>
        /// Logs at Debug when at least 60 s have passed since the last log or a new minimum or
        /// maximum appears. For example, readings 40, 41, 41 within a minute log the first (initial
        /// min and max), the second (new max), and not the third.
        /// </summary>
        private void LogTemperature()
        {
            var temperature = Temperature;
            // Temperature is read once into a local, so the check, the range update and the log
            // all use the same value.
            if (temperature > -273)  // Value error in cpu temperature - Not supported by hardware
            {
                bool log = (DateTime.UtcNow - m_LastTemperatureLog).TotalSeconds >= 60;

                if (!m_MinTemperatureDetected.HasValue || temperature < m_MinTemperatureDetected)
                {
                    m_MinTemperatureDetected = temperature;
                    log = true;
                }

                if (!m_MaxTemperatureDetected.HasValue || temperature > m_MaxTemperatureDetected)
                {
                    m_MaxTemperatureDetected = temperature;
                    log = true;
                }

                if (log)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Debug, "System Temperature: {0} °C, Detected Range = [{1} - {2}] °C", temperature, m_MinTemperatureDetected, m_MaxTemperatureDetected);
                    m_LastTemperatureLog = DateTime.UtcNow;
                }
            }
        }

        [EventSubscriberAttribute("System/FirmwareUpgradeProgress")]
        public void FirmwareUpgradeProgress(Object sender, string topicName, EventArgs e)
        {
            // The direct cast requires sender to be a string or null.
            RaiseOnEventFired((string)sender, topicName, e);
        }

        public void OnFirmwareUpgradeCompleted(Object sender, string topicName, EventArgs e)
        {
            // Stores UTC time as year-month-day 24-hour hour:minute:second.milliseconds, then
            // persists it so the value is kept.
            m_Configuration["FirmwareUpdateDateTime"] = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff");
            m_Configuration.Persist();
        }

        public void OnAgentStarted(Object sender, string topicName, EventArgs e)
        {
            // Initialization and the certificate state update are both skipped when no manager
            // instance is returned.
            var manager = CertManager.GetInstance();
            if (manager != null)
            {
                manager.Initialize(m_BootMacAddress);
                UpdateCertificateState(manager);
            }
        }

        /// <summary>
        /// Hardware reload configuration event handler. This uses the fact that system service is mandatory.
        /// </summary>
        /// <param name="sender">The object firing the event.</param>
        /// <param name="topicName">The event name</param>
        /// <param name="e">Event arguments.</param>
        [EventSubscriberAttribute("Configuration/ReloadConfiguration")]
        public void HardwareReloadConfig(Object sender, string topicName, EventArgs e)
        {
            LedManager.GetInstance().HardwareReloadSettings();
        }

        [EventSubscriberAttribute("System/ActivateLog")]
        public void OnActivateLog(Object sender, string topicName, EventArgs e)
        {
            // A direct cast, so arguments of any other type throw here instead of yielding null.
            EventManagerArgs args = (EventManagerArgs)e;

            // Module names match without regard to case, so "Thread" also works; a missing or
            // unknown module does nothing. Each "enable" value must be a boxed bool.
            if (String.Compare(args["module"] as string, "thread", true) == 0)
            {
                bool enable = (bool)args["enable"];
                m_Logger.Log(TraceModule.System, TraceLevel.Info, "Threads: Log Active set to {0}.", enable);
                ThreadManager.GetInstance().LogActive = enable;
            }
            else if (String.Compare(args["module"] as string, "network", true) == 0)
            {
                bool enable = (bool)args["enable"];
                m_Logger.Log(TraceModule.System, TraceLevel.Info, "Network: Log Active set to {0}.", enable);
                m_NetLogActive = enable;
            }
            else if (String.Compare(args ["module"] as string, "temperature", true) == 0)
            {
                bool enable = (bool)args["enable"];
                // When temperature is unavailable, enabling only logs a message, disabling is
                // silent, and TemperatureLogsEnabled stays unchanged.
                if (this.TemperatureAvailable())
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "Temperature: Log Active set to {0}.", enable);
                    TemperatureLogsEnabled = enable;
                    if (!enable)
                    {
                        // DateTime.MinValue makes the elapsed time in LogTemperature far exceed 60
                        // s, so the first reading after re-enabling is logged at once.
                        m_LastTemperatureLog = DateTime.MinValue;//reset stop/reset last temperature log
                    }
                }
                else if (enable)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "Temperature: Log cannot be activated, temperature unavailable.");
                }
            }
        }

        [EventSubscriberAttribute("System/DriveListChanged", IsBackground = true)]
        public void OnStorageUpdate(Object sender, string topicName, EventArgs e)
        {
            // Maps the incoming "action" to state and "drive" to info under type "drive"; a
            // missing key is passed on as whatever the indexer returns.
            var args = (EventManagerArgs)e;

            // forwards the event as the new System service API mandates
            EventManagerArgs storageChanged = new EventManagerArgs("System");
            storageChanged.Args["type"] = "drive";
            // list does not exist anymore, only the event stays
            storageChanged.Args["state"] = args["action"];
            storageChanged.Args["info"] = args["drive"];

            RaiseOnEventFired("system", "System/GlobalStateChanged", storageChanged);
        }

        [EventSubscriberAttribute("System/RebootTriggered")]
        public void OnSystemReboot(Object sender, string topicName, EventArgs e)
        {
            var args = e as EventManagerArgs;
            bool shutdown = Convert.ToBoolean(args["shutdown"]);
            // Parsing ignores case, so "hightemp" yields RebootInfo.HighTemp; a name that is not a
            // RebootInfo member throws. The shutdown flag is read only for the log line.
            RebootInfo rebootInfo = (RebootInfo)System.Enum.Parse(typeof(RebootInfo), Convert.ToString(args["info"]), true);

            m_Logger.Log(TraceModule.System, TraceLevel.Info, String.Format("SystemService: System_RebootTriggered Event Received.  Shutdown={0} rebootInfo={1}", shutdown, rebootInfo));

            // forwards the event as the new System service API mandates
            EventManagerArgs rebooting = new EventManagerArgs("System");
            rebooting.Args["type"] = "system";
            rebooting.Args["state"] = "reboot";
            // The timestamp is UTC with dots between the time parts, matching the format string.
            rebooting.Args["info"] = System.DateTime.UtcNow.ToString("yyyy-MM-ddTHH.mm.ss.fff");

            RaiseOnEventFired("system", "System/GlobalStateChanged", rebooting);

            //Wait 1s for Event to be sent.
            System.Threading.Thread.Sleep(1000);
        }

        [EventSubscriberAttribute("System/CheckStorage", IsBackground = true)]
        public void OnCheckStorage(Object sender, string topicName, EventArgs e)
        {
            var args = (EventManagerArgs)e;

            // forwards the event as the new System service API mandates
            EventManagerArgs storageChanged = new EventManagerArgs("System");
            storageChanged.Args["type"] = "drive";
            // list does not exist anymore, only the event stays
            storageChanged.Args["state"] = "error:" + args["code"];
            storageChanged.Args["info"] = args["drive"];

            RaiseOnEventFired("system", "System/GlobalStateChanged", storageChanged);
        }

        /// <summary>
        /// Reports a health-check status change with an empty info string; it is private and has no
        /// topic subscription here.
        /// </summary>
        private void SystemService_HealthCheckStatusChanged()
        {
            EventManagerArgs healthStateChanged = new EventManagerArgs("System");
            healthStateChanged.Args["type"] = "healthcheck";
            healthStateChanged.Args["state"] = "statuschanged";
            healthStateChanged.Args["info"] = string.Empty;

            RaiseOnEventFired("system", "System/GlobalStateChanged", healthStateChanged);
        }

        /// <summary>
        /// Runs in this order: LED signal, then on Windows ShutdownSystem(1), then an export of
        /// volatile logs, then stopping the watchdog refresh, a 100 ms pause and a forced watchdog
        /// reboot. Emulator and SCRIBE_6 boards return at once with none of this done.
        /// </summary>
        private void PerformWatchdogAction()
        {
            //board emulator die to watchdog avoid production board but allow test of activation
            if (ConfigurationSettings.GetInstance().IsEmulator || (BoardInfoWrapper.GetBoardType(BoardInfoBoard.CURRENT_BOARD) == BoardInfoBoardType.SCRIBE_6))
            {
                return;
            }

            LedManager.GetInstance().WatchdogActivated();
            if (EnvironmentInfo.IsWindowsPlatform())
            {
                SystemReboot.ShutdownSystem(1);
            }

            // Logs are exported only while m_DataStoreMoving is false, into a fixed private data
            // store; CreateText overwrites any earlier VolatileLogs.xml.
            if (!m_DataStoreMoving)
            {
                // copy volatile logs again only if file, manually or managed watchdog cases
                DirectoryInfo dsdir = EnvironmentInfo.GetPrivateDataStoreDirectory(new Guid("{BE409100-2EA4-4fb9-A52C-E52594117158}"), false);
                if (dsdir != null)
                {
                    using (System.IO.StreamWriter streamWriter = File.CreateText(Path.Combine(dsdir.FullName, "VolatileLogs.xml")))
                    {
                        IonLogger.GetInstance().ExportLogs(streamWriter, TraceDestination.TraceOnGui, null);
                    }
                }
            }

            // The refresh is stopped before the forced reboot so the reboot is not held off by
            // ongoing refreshes.
            m_CpuManager.StopWatchdogRefresh();
            Thread.Sleep(100); // give time for stop refresh
            SystemReboot.WatchdogForceReboot(true);
        }

        [EventSubscriberAttribute("System/ManagedWatchdog")]
        public void ManagedWatchdogEvent(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;

            // A managed watchdog failure is always handled as local and runs the full watchdog
            // action.
            m_Logger.Log(TraceModule.System, TraceLevel.Critical, "Managed watchdog detected failure of client '{0}'.", (string) args["client"]);
            PerformWatchdogAction();
        }
        
        [EventSubscriberAttribute("System/UnmanagedWatchdog")]
        public void UnmanagedWatchdogEvent(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;

            m_Logger.Log(TraceModule.System, TraceLevel.Critical, "Unmanaged watchdog detected failure of client \"{0}\" on board {1}, cpu {2}, rebooting board", (string) args["client"], args.SourceCpu.BoardId, args.SourceCpu.CpuId);

            // Only a failure on this CPU runs the local watchdog action; a failure on another CPU
            // reboots that CPU's board with the Watchdog reason.
            if (BoardInfoWrapper.LOCAL_CPU == args.SourceCpu)
            {
                PerformWatchdogAction();
            }
            else
            {
                // Else, another CPU of the same board => reset board
                m_CpuManager.RebootBoard((int)args.SourceCpu.BoardId, RebootInfo.Watchdog);
            }
        }


        [EventSubscriberAttribute("System/UnmanagedVolatileLogs")]
        public void OnUnmanagedVolatileLogs(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;
            // Board and CPU ids name the stored files, so each source CPU keeps its own set.
            int boardId = (int)args.SourceCpu.BoardId;
            int cpuId = (int)args.SourceCpu.CpuId;
            Guid slaveVolatileStoreId = new Guid(Ion.Framework.Constants.SlaveVolatileStoreId);
            m_Logger.Log(TraceModule.System, TraceLevel.Info, "Received volatile logs from {0}.{1}", boardId, cpuId);

            VariantList logs = args["Logs"] as VariantList;

            DirectoryInfo info = EnvironmentInfo.GetPrivateDataStoreDirectory(slaveVolatileStoreId, true);
            if (info != null)
            {
                // Matches earlier files from the same board and CPU by name prefix.
                FileInfo[] files = info.GetFiles(string.Format("VolatileLogs_{0}_{1}*.*", boardId, cpuId));

                if (files.Length > 0)
                {
                    //Clean up existing volatile logs, keeping only the last one
                    FileSorter sorter = new FileSorter();
                    // If sorting throws, the error is logged and deletion still proceeds on the
                    // array as it stands.
                    try
                    {
                        Array.Sort(files, sorter);
                    }
                    catch (Exception ex)
                    {
                        m_Logger.Log(TraceModule.System, ex);
                    }
                    // Deletes every entry except the last one of the array, so one earlier file
                    // remains next to the new one written below.
                    for (int i = 0; i < files.Length - 1; i++)
                    {
                        files[i].Delete();//Delete oldest volatile logs on unmanaged cores
                    }
                }

                DateTime now = System.DateTime.UtcNow;
                // The name holds board, CPU and the UTC month, day, hour, minute and second, each
                // padded to two digits, so 9 becomes 09.
                using (System.IO.StreamWriter streamWriter = File.CreateText(Path.Combine(info.FullName, string.Format("VolatileLogs_{0}_{1}_{2}_{3}_{4}_{5}_{6}.txt", boardId, cpuId, now.Month.ToString().PadLeft(2, '0'), now.Day.ToString().PadLeft(2, '0'), now.Hour.ToString().PadLeft(2, '0'), now.Minute.ToString().PadLeft(2, '0'), now.Second.ToString().PadLeft(2, '0')))))
                {
                    // Writes five values per line, separated by tabs, while at least five remain.
                    // For example, with 12 values i takes 0 and 5, giving two lines, and the last
                    // 2 values are not written.
                    for (int i = 0; (logs.Count - i) / 5 > 0; i=i+5)
                    {
                        streamWriter.Write(logs[i].Value);
                        streamWriter.Write("\t");
                        streamWriter.Write(logs[i+1].Value);
                        streamWriter.Write("\t");
                        streamWriter.Write(logs[i+2].Value);
                        streamWriter.Write("\t");
                        streamWriter.Write(logs[i+3].Value);
                        streamWriter.Write("\t");
                        streamWriter.WriteLine(logs[i+4].Value);
                    }
                }
            }
        }

        [EventSubscriberAttribute("System/SystemFailure")]
        public void OnSystemFailure(Object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;

            // Logs only when both type and info are present; the event is forwarded either way,
            // and the forward requires sender to be a string.
            if (args["type"] != null && args["info"] != null)
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Critical, "System failure on module: {0}. Information: {1}", ((Ion.Framework.SystemFailure)args["type"]).ToString(), (string)args["info"]);
            }

            RaiseOnEventFired((string)sender, topicName, e);
        }

        #region ANDROID LOGGING

        /// <summary>
        /// Each process is handled only if its running flag is set; output reading is cancelled,
        /// the Process object is closed and the flag is cleared, so a second call does nothing.
        /// </summary>
        private void KillAndroidLog()
        {
            // Kill the processes
            if (m_LogAndroidAppIsRunning)
            {
                m_LogcatProc.CancelOutputRead();
                m_LogcatProc.Close();
                m_LogAndroidAppIsRunning = false;
            }
            if (m_LogAndroidDmesgIsRunning)
            {
                m_DmesgProc.CancelOutputRead();
                m_DmesgProc.Close();
                m_LogAndroidDmesgIsRunning = false;
            }
        }

        /// <summary>
        /// Clears current Android Log (delete files in the Logs/androidLog and /androidDmesg directories).
        /// </summary>
        [EventSubscriberAttribute("System/ClearAndroidLog")]
        public void AndroidLogClear(Object sender, string topicName, EventArgs e)
        {
            // delete the logcat files
            if (!m_LogAndroidAppIsRunning)
            {
                // The logcat directory is cleared only while logcat capture is not running.
                DirectoryInfo privateDataStore = EnvironmentInfo.GetPrivateDataStoreDirectory(m_AndroidLogging, true);
                string folder = Path.Combine(privateDataStore.FullName, ANDROID_LOG_DIRECTORY).Replace("'", "'\\''");

                LinuxHelper.ExecuteLinuxCommand("rm '" + folder + "'/*");
            }

            // delete the dmesg files
            if (!m_LogAndroidDmesgIsRunning)
            {
                // The dmesg directory is cleared only while dmesg capture is not running, using
                // the same quoting.
                DirectoryInfo privateDataStore = EnvironmentInfo.GetPrivateDataStoreDirectory(m_AndroidLogging, true);
                string folder = Path.Combine(privateDataStore.FullName, ANDROID_DMESG_LOG_DIRECTORY).Replace("'", "'\\''");

                LinuxHelper.ExecuteLinuxCommand("rm '" + folder + "'/*");
            }
        }

        /// <summary>
        /// Starts Android Log.
        /// </summary>
        [EventSubscriberAttribute("System/StartAndroidLog")]
        public void AndroidLogStart(Object sender, string topicName, EventArgs e)
        {
            // Missing arguments or no "perm" key leave permanent false, which removes the marker
            // file below. Convert.ToBoolean accepts "true" or "false" strings but throws on other
            // text.
            bool permanent = false;
            var args = e as EventManagerArgs;
            if (args != null)
            {
                var perm = args["perm"];
                if (perm != null)
                {
                    permanent = Convert.ToBoolean(perm);
                }
            }
            var fname = Path.Combine(EnvironmentInfo.GetConfigurationDirectory().FullName, ANDROID_PERM_LOG_FILE);
            // An empty marker file in the configuration directory records a permanent request; it
            // is created or deleted only when its presence has to change.
            if (permanent && !File.Exists(fname))
            {
                File.WriteAllText(fname, string.Empty);
            }
            else if (!permanent && File.Exists(fname))
            {
                File.Delete(fname);
            }

            // Both captures are started after the marker file is updated, whatever the permanent
            // setting.
            AndroidLogAppStartInternal();
            AndroidLogDmesgStartInternal();
        }

        #endregion
    }
}
