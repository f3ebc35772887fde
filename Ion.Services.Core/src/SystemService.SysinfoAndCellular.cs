/*
 * Collects diagnostic ("sysinfo") data and runs the cellular and device-state features of the
 * system service. GenerateSysinfo parses each "type[:filter]" source and asks GetSystemInfo for
 * the matching streams from the troubleshooting singleton. It then either packs them, with a
 * serial marker file, into a .gz archive protected by a password built from the serial, or joins
 * them as text, all while holding m_GetSysInfoMutex. The RenderUseless methods check
 * m_RenderUseless's current state before each operation and schedule a reboot after a successful
 * trigger or recovery. Android cellular setup loads carriers and APNs from configuration, adds
 * mandatory APNs, then binds to the cellular interface's SIM cards, which the SIM queries read
 * from the shared m_SimCards list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Framework.Logging;

using Ion.Services.Core.Cellular;
using Ion.Services.Core.Common;
using Ion.Services.Core.Data;

namespace Ion.Services.Core
{
    /// <summary>
    /// Service that interface main board services like power, battery, illumination, sensor, GPS, Gyroscope/accelerometer.
    /// </summary>
    public sealed partial class SystemService : BaseService, ISystemService, IService, INetworkConfiguration, IEventSubscribers, IStatisticProviders, IThresholdProviders, IRenderUselessProvider, IBatteryFake
    {
        /// <summary>
        /// Generate a system information as per information provided
        /// </summary>
        /// <returns></returns>
        public string GenerateSysinfo(List<string> Sources, string[] Category, string[] ElementFilter, bool IsCompressed, string CompressedPath)
        {
            // Stays empty when no source yields a stream, so callers then get an empty string;
            // otherwise it ends as the archive path when IsCompressed is true, or as the joined
            // text of all streams when it is false.
            string sysinfoFile = String.Empty;

            try
            {
                // Taken before any source is parsed; the finally block releases it on every exit,
                // including the IonException thrown for a bad source, so one failed request does
                // not leave the next caller blocked.
                m_GetSysInfoMutex.WaitOne();

                List<Stream> streamList = new List<Stream>();
                foreach (string source in Sources)
                {
                    // Each source is "type" or "type:filter": "logs:3" gives type logs and filter
                    // 3, while plain "logs" leaves filter at 0. Text after a second colon is
                    // ignored.
                    string[] argsources = source.Split(':');
                    int filter = 0;
                    SystemInfoType type = SystemInfoType.all;
                    try
                    {
                        // Matching ignores case, so "Logs" and "LOGS" both parse. Enum.Parse also
                        // accepts numeric strings and comma-separated names, which combine into
                        // one value. Any parse failure becomes error 101.
                        type = (SystemInfoType)Enum.Parse(typeof(SystemInfoType), argsources[0], true);
                    }
                    catch
                    {
                        //Exception or other errors.
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }

                    if (argsources.Length > 1)
                    {
                        // A non-numeric filter such as "logs:x" is rejected with the same error
                        // 101 as an unknown type.
                        if (!Int32.TryParse(argsources[1], out filter))
                        {
                            throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                        }
                    }

                    //Retrive sysinfo stream
                    streamList.AddRange(GetSystemInfo(type, filter, Category, ElementFilter));
                }

                //Check for at least one sysinfo stream
                if (streamList.Count > 0)
                {
                    //Get board information string
                    BoardInfoString serialInfo = new BoardInfoString();
                    BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoWrapper.GetLocalBoardId(), ref serialInfo);
                    // The serial is trimmed of trailing CR/LF because it goes into file names and
                    // into the archive password below.
                    string serialNum = serialInfo.ToString().TrimEnd('\r', '\n');

                    if (IsCompressed)
                    {
                        //Compress combined sysinfo streams to gz file
                        using (IonStopWatch.StartNew("Compress Sysinfo file")) //performance profiler
                        {
                            // Example: serial SN1 at local time 14:05:09.123 gives
                            // sysinfo_SN1_yyyy-MM-ddT14.05.09.123.gz. Dots in place of colons keep
                            // the name valid as a file name, and the millisecond part makes
                            // successive archives distinct.
                            string filename = Path.Combine(CompressedPath, String.Format("sysinfo_{0}_{1}.gz", serialNum, DateTime.Now.ToString("yyyy-MM-ddTHH.mm.ss.fff")));

                            //Create combined file
                            if (!Directory.Exists(CompressedPath))
                            {
                                // Must exist before the marker file and the archive are written,
                                // since both are placed in CompressedPath.
                                Directory.CreateDirectory(CompressedPath);
                            }

                            //Full filepath for __sn_file string on the diag (and to remove it below).
                            string snFilePath = Path.Combine(CompressedPath, string.Format("sn_{0}", serialNum));
                            // Creates or opens an empty file whose name carries the serial. It is
                            // closed at once and reopened as a plain FileStream so it can go into
                            // the archive like every other stream.
                            using (var createSNFile = TransactedFile.CreateFileStream(snFilePath, TransactedFile.CreationOption.OpenAlways))
                            {
                                createSNFile.Close();
                            }
                            // Appended last, so the marker entry follows all sysinfo streams in
                            // the archive.
                            streamList.Add(new FileStream(snFilePath, FileMode.Open));

                            // The password is the serial followed by the uppercased salt text, so
                            // extracting the archive needs both values.
                            string sysinfoPassword = String.Concat(serialNum, m_Salt.ToString().ToUpper());
                            // All streams, marker included, are passed in list order. They are
                            // closed only after compression returns.
                            IonIO.CompressStreams(streamList.ToArray(), filename, sysinfoPassword);
                            // Closing every stream releases its file handle, which the marker
                            // deletion below depends on.
                            foreach (Stream stream in streamList)
                            {
                                stream.Close();
                                stream.Dispose();
                            }
                            try
                            {
                                // A failed delete is tolerated: the marker file stays in
                                // CompressedPath and the archive path is still returned.
                                File.Delete(snFilePath);
                            }
                            catch
                            {
                                //Cannot delete temp file, just send the gz to cloud.
                                sysinfoFile = filename;
                            }
                            sysinfoFile = filename;
                        }
                    }
                    else
                    {
                        //Combine sysinfo streams
                        var sb = new StringBuilder();
                        // Each stream is flushed and rewound before reading, so a stream whose
                        // position was left elsewhere is still read from its first byte.
                        foreach (var stream in streamList)
                        {
                            // Pull the stream content into a string.
                            stream.Flush();
                            stream.Seek(0, SeekOrigin.Begin); // Jump to beginning of stream

                            using (StreamReader sr = new StreamReader(stream))
                            {
                                while (!sr.EndOfStream)
                                {
                                    // ReadLine drops each line ending and AppendLine adds
                                    // Environment.NewLine, so mixed CR/LF endings come out uniform
                                    // and each stream's text ends with a newline.
                                    sb.AppendLine(sr.ReadLine());
                                }
                                stream.Close();
                                stream.Dispose();
                            }
                        }
                        // In this branch callers receive the content itself, not a path.
                        sysinfoFile = sb.ToString();
                    }
                }
            }
            finally
            {
                m_GetSysInfoMutex.ReleaseMutex();
            }

            return sysinfoFile;
        }

        /// <summary>
        /// Returns open streams, one per produced file, and the caller owns them; GenerateSysinfo
        /// closes them after use. The same integer filter is cast to each category's filter enum,
        /// so with type logs|audit, filter 2 means LogFilter 2 and AuditFilter 2 at the same time.
        /// </summary>
        public List<Stream> GetSystemInfo(SystemInfoType type, int filter, string[] category, string[] elementFilter)
        {
            List<Stream> streamList = new List<Stream>();
            // "all" expands to the set below. Each category is then tested on its own with
            // HasFlag, so any combination of bits is served in one call.
            if (type == SystemInfoType.all)
                type = SystemInfoType.logs | SystemInfoType.audit | SystemInfoType.configuration | SystemInfoType.deviceinfo | SystemInfoType.statistics | SystemInfoType.alerthistory | SystemInfoType.healthcheck | SystemInfoType.services | SystemInfoType.windowsevents | SystemInfoType.profiler;

            // The order of these blocks fixes the order of the streams, and with it their order in
            // the archive or joined text.
            if (type.HasFlag(SystemInfoType.logs))
            {
                // Generate logs
                var troubleshooter = Troubleshooting.GetInstance();
                // Each troubleshooter call returns a file path, or null/empty when nothing was
                // produced; only non-empty paths are opened.
                string filename = troubleshooter.GetLogs((LogFilter)filter);
                if (!string.IsNullOrEmpty(filename))
                {
                    // This constructor opens the file with read/write access and read-only
                    // sharing, and FileMode.Open throws if the file is gone; such exceptions
                    // propagate to GenerateSysinfo.
                    streamList.Add(new FileStream(filename, FileMode.Open));
                }
                filename = troubleshooter.GetPersistedLogs();
                if (!String.IsNullOrEmpty(filename))
                {
                    streamList.Add(new FileStream(filename, FileMode.Open));
                }
                filename = troubleshooter.GetFirmwareUpdateLogs();
                if (!String.IsNullOrEmpty(filename))
                {
                    streamList.Add(new FileStream(filename, FileMode.Open));
                }
                filename = troubleshooter.GetParamList();
                if (!String.IsNullOrEmpty(filename))
                {
                    streamList.Add(new FileStream(filename, FileMode.Open));
                }

                // List-returning sources may return null, which is skipped. Otherwise each listed
                // file becomes its own stream.
                List<string> filenames = GetAndroidLogsFiles();
                if (filenames != null)
                {
                    for (int i = 0; i < filenames.Count; i++)
                    {
                        streamList.Add(new FileStream(filenames[i], FileMode.Open));
                    }
                }

                filenames = troubleshooter.GetSlaveVolatileLogs();
                if (filenames != null)
                {
                    for (int i = 0; i < filenames.Count; i++)
                    {
                        streamList.Add(new FileStream(filenames[i], FileMode.Open));
                    }
                }

                filenames = troubleshooter.GetJausCrashDump();
                if (filenames != null)
                {
                    for (int i = 0; i < filenames.Count; i++)
                    {
                        streamList.Add(new FileStream(filenames[i], FileMode.Open));
                    }
                }

                filename = troubleshooter.GetNetLogs();
                if (!String.IsNullOrEmpty(filename))
                {
                    streamList.Add(new FileStream(filename, FileMode.Open));
                }
            }
            if (type.HasFlag(SystemInfoType.audit))
            {
                // Generate audits
                var troubleshooter = Troubleshooting.GetInstance();
                // Audit export is the only source that also takes DeviceName.
                string filename = troubleshooter.GetAudit((AuditFilter)filter, DeviceName);
                if (!string.IsNullOrEmpty(filename))
                {
                    streamList.Add(new FileStream(filename, FileMode.Open));
                }
            }
            if (type.HasFlag(SystemInfoType.configuration))
            {
                // Generate configs
                var troubleshooter = Troubleshooting.GetInstance();
                string filename = troubleshooter.GetConfiguration((ConfigurationFilter)filter);
                if (!string.IsNullOrEmpty(filename))
                {
                    streamList.Add(new FileStream(filename, FileMode.Open));
                }
            }
            if (type.HasFlag(SystemInfoType.deviceinfo))
            {
                // Generate deviceinfo
                var troubleshooter = Troubleshooting.GetInstance();
                string filename = troubleshooter.GetDeviceInfo((DeviceInfoFilter)filter);
                if (!string.IsNullOrEmpty(filename))
                {
                    streamList.Add(new FileStream(filename, FileMode.Open));
                }
            }
            if (type.HasFlag(SystemInfoType.statistics))
            {
                // Generate statistic
                var troubleshooter = Troubleshooting.GetInstance();
                // Statistics is the only source that also uses the caller's category and element
                // filters.
                string filename = troubleshooter.GetStatistic((StatisticFilter)filter, category, elementFilter);
                if (!string.IsNullOrEmpty(filename))
                {
                    streamList.Add(new FileStream(filename, FileMode.Open));
                }
            }
            if (type.HasFlag(SystemInfoType.healthcheck))
            {
                //Get health check .
                var stream = Troubleshooting.GetInstance().GetHealthCheck();

                if (stream != null)
                {
                    // Unlike the file sources, the health check hands back an already open stream.
                    // It is flushed and rewound so readers start at its first byte.
                    stream.Flush();
                    stream.Seek(0, SeekOrigin.Begin); // Jump to beginning of stream

                    streamList.Add(stream);
                }
            }
            if (type.HasFlag(SystemInfoType.services))
            {
                //Get services logs.
                foreach (string filename in Troubleshooting.GetInstance().GetServicesLogs())
                {
                    // The result of GetServicesLogs is enumerated directly, with no null or empty
                    // check, and each entry opens a stream.
                    streamList.Add(new FileStream(filename, FileMode.Open));
                }
            }
            if (type.HasFlag(SystemInfoType.windowsevents))
            {
                // Generate windows application logs.
                var troubleshooter = Troubleshooting.GetInstance();

                // The Application and System event logs are exported separately, in that order,
                // each to its own file.
                string filename = troubleshooter.GetWindowsEventLogs("Application");
                if (!String.IsNullOrEmpty(filename))
                {
                    streamList.Add(new FileStream(filename, FileMode.Open));
                }

                // Generate windows system logs.
                filename = troubleshooter.GetWindowsEventLogs("System");
                if (!String.IsNullOrEmpty(filename))
                {
                    streamList.Add(new FileStream(filename, FileMode.Open));
                }
            }
            if (type.HasFlag(SystemInfoType.profiler))
            {
                var troubleshooter = Troubleshooting.GetInstance();

                string filename = troubleshooter.GetProfiler();
                if (!String.IsNullOrEmpty(filename))
                {
                    streamList.Add(new FileStream(filename, FileMode.Open));
                }
            }
            // May be empty when every selected source produced nothing; GenerateSysinfo then
            // returns an empty string.
            return streamList;
        }

        /// <summary>
        /// Retrieve events logs for specified destination.
        /// </summary>
        /// <param name="destination">Target destination to dump events logs.</param>
        /// <param name="xpath">Pattern to identify valud logs. If null, will dump all.</param>
        /// <returns></returns>
        public string GetLogs(TraceDestination destination, string xpath)
        {
            try
            {
                // Any exception from the export is swallowed, and the caller gets an empty string
                // instead of the export result.
                return m_Logger.ExportLogs(destination, xpath);
            }
            catch
            {
            }

            return string.Empty;
        }


        /// <summary>
        /// Reset Persistent System Info
        /// </summary>
        /// <param name="type"></param>
        public void ResetPersistentSystemInfo(SystemInfoType type)
        {
            // Here "all" covers only logs, statistics and audit. Only the logs and audit branches
            // below act; other bits are ignored.
            if (type == SystemInfoType.all)
                type = SystemInfoType.logs | SystemInfoType.statistics | SystemInfoType.audit;
            // The logs bit clears both the system logs and the user-interface logs.
            if ((type & SystemInfoType.logs) > 0)
            {
                // reset log info
                IonLogger.GetInstance().ResetSystemLogs();
                IonLogger.GetInstance().ResetUserInterfaceLogs();
            }
            if ((type & SystemInfoType.audit) > 0)
            {
                // reset audit log
                IonLogger.GetInstance().ResetAuditLogs();
            }
        }

        /// <summary>
        /// check whether cellular or 3G interface is connected
        /// </summary>
        /// <returns>true - if any one of cellular or 3G interface is connected, else false/</returns>
        public bool IsIccNetworkConnected()
        {
            bool retVal = false;
            // Only the first interface with IccEnabled is consulted, and its IsConnected is
            // returned as is. With no ICC-enabled interface the result is false.
            foreach (IonNetInterface netIf in m_NetIfList.Values)
            {
                if (netIf.IccEnabled)
                {
                    retVal = netIf.IsConnected;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// No mail server is configured on this device: both servers are off (taken over from the
        /// older SystemService.20).
        /// </summary>
        public void GetMailConfiguration(out bool primary, out bool secondary, out string from, out int frequency, out int retry)
        {
            // Every out value is a fixed default: both servers off, no sender, zero frequency and
            // zero retry.
            primary = false;
            secondary = false;
            from = null;
            frequency = 0;
            retry = 0;
        }

        /// <summary>
        /// SystemService declares no threshold (taken over from the older SystemService.20).
        /// </summary>
        public IEnumerator<ThresholdAttribute> GetThresholdProviders()
        {
            // An empty enumerator, so callers iterating it see no items.
            return new List<ThresholdAttribute>().GetEnumerator();
        }

        public void TriggerNtpSynchronization()
        {
            // Assigning the property its own value runs its setter again with the current address.
            // TimeSynchronized is then raised on the "System" channel right away, without waiting
            // for any result.
            NTPServerAddress = NTPServerAddress;
            EventManagerArgs args = new EventManagerArgs("System");
            RaiseEvent("System", "System/TimeSynchronized", args);
        }

        #region ISystemCalibration
        public bool CalibrateSensor(string sensor)
        {
            // Returns false when no sensory device manager exists; otherwise returns the manager's
            // result.
            return m_SensoryDeviceMgr?.CalibrateSensor(sensor) ?? false;
        }
        #endregion

        public IIlluminationDevice GetIlluminator()
        {
            IIlluminationDevice illuminator = null;
            // Only the first registered illuminator is exposed; the result is null when the list
            // is empty.
            if (m_IlluminatorList.Count > 0)
            {
                illuminator = m_IlluminatorList[0];
            }
            return illuminator;
        }

        public bool IsRenderUselessActive()
        {
            // The emulator, the board type read from AppDomain data and a missing m_RenderUseless
            // all report inactive. Only when none of these applies is the Triggered state checked.
            if (ConfigurationSettings.GetInstance().IsEmulator || ((Framework.BoardInfoBoardType)AppDomain.CurrentDomain.GetData("BoardInfoType")) == BoardInfoBoardType.Artemis ||
                m_RenderUseless == null)
                return false;

            return m_RenderUseless.CurrentState == Ion.Common.RenderUseless.State.Triggered;
        }

        /// <summary>
        /// The RenderUseless calls act as a state gate: Arm is refused only from Triggered, Trigger
        /// and Dearm need Armed, and InitiateRecover and Recover need Triggered. A refused call
        /// logs and returns false without reaching the m_RenderUseless operation.
        /// </summary>
        public bool RenderUselessArm(string password)
        {
            bool bRet = true;
            if (m_RenderUseless.CurrentState == Ion.Common.RenderUseless.State.Triggered)
            {
                bRet = false;
                m_Logger.Log(TraceModule.LOG_MOD_SYSTEM, TraceLevel.LOG_INFO,
                    "RenderUselessArm in triggered state");
            }

            string errorStr = null;
            if (bRet)
            {
                // The password goes straight to m_RenderUseless, which decides the result and
                // fills errorStr with the reason used in the log.
                bRet = m_RenderUseless.Arm(password, out errorStr);
                if (!bRet)
                {
                    m_Logger.Log(TraceModule.LOG_MOD_SYSTEM, TraceLevel.LOG_INFO,
                        "RenderUselessArm Arm returned error {0}", errorStr);
                }
                else
                {
                    m_Logger.Log(TraceModule.LOG_MOD_SYSTEM, TraceLevel.LOG_INFO,
                        "RenderUseless feature armed");
                }
            }
            return bRet;
        }

        public bool RenderUselessTrigger()
        {
            bool bRet = true;

            if(m_RenderUseless.CurrentState != Ion.Common.RenderUseless.State.Armed)
            {
                bRet = false;
                m_Logger.Log(TraceModule.LOG_MOD_SYSTEM, TraceLevel.LOG_INFO,
                    "RenderUselessTrigger not in armed state");
            }

            string errorStr = null;
            if (bRet)
            {

                bRet = m_RenderUseless.Trigger(out errorStr);
                if (!bRet)
                {
                    m_Logger.Log(TraceModule.LOG_MOD_SYSTEM, TraceLevel.LOG_INFO,
                         "RenderUselessArm Trigger returned error {0}", errorStr);
                }
                else
                {
                    m_Logger.Log(TraceModule.LOG_MOD_SYSTEM, TraceLevel.LOG_INFO,
                        "RenderUseless feature triggered");
                    // A successful trigger schedules a delayed reboot tagged RenderUseless, so
                    // this method returns true before the reboot happens.
                    SystemReboot.DelayedReboot(10, RebootInfo.RenderUseless);
                }
            }
            return bRet;
        }

        public bool RenderUselessInitiateRecover(out string responseElement, out string signature)
        {
            bool bRet = true;

            // Set to empty first, so callers get defined strings when the state check refuses the
            // call.
            responseElement = string.Empty;
            signature = string.Empty;

            if (m_RenderUseless.CurrentState != Ion.Common.RenderUseless.State.Triggered)
            {
                bRet = false;
                m_Logger.Log(TraceModule.LOG_MOD_SYSTEM, TraceLevel.LOG_INFO,
                    "RenderUselessInitiateRecover not in triggerd state");
            }

            string errorStr = null;
            if (bRet)
            {
                try
                {
                    bRet = m_RenderUseless.InitiateRecover(out responseElement, out signature, out errorStr);
                    if(!bRet)
                    {
                        m_Logger.Log(TraceModule.LOG_MOD_SYSTEM, TraceLevel.LOG_INFO,
                         "RenderUselessInitiateRecover InitiateRecover returned error {0}", errorStr);
                    }else
                    {
                        m_Logger.Log(TraceModule.LOG_MOD_SYSTEM, TraceLevel.LOG_INFO,
                        "RenderUselessInitiateRecover Done");
                    }
                }
                catch
                {
                    // Any exception from InitiateRecover is turned into false, without a log
                    // entry.
                    bRet = false;
                }
            }

            return bRet;
        }

        public bool RenderUselessRecover(string publicKey, string IV, string password)
        {
            bool bRet = true;

            if (m_RenderUseless.CurrentState != Ion.Common.RenderUseless.State.Triggered)
            {
                bRet = false;
                m_Logger.Log(TraceModule.LOG_MOD_SYSTEM, TraceLevel.LOG_INFO,
                    "RenderUselessRecover not in triggerd state");
            }

            string errorStr = null;
            if (bRet)
            {
                bRet = m_RenderUseless.Recover(publicKey, IV, password, out errorStr);
                if (!bRet)
                {
                    m_Logger.Log(TraceModule.LOG_MOD_SYSTEM, TraceLevel.LOG_INFO,
                        "RenderUselessRecover Recover returned error {0}", errorStr);
                }
                else
                {
                    m_Logger.Log(TraceModule.LOG_MOD_SYSTEM, TraceLevel.LOG_INFO,
                        "RenderUseless feature recovered");
                    // A successful recovery ends with the same delayed reboot as a trigger.
                    SystemReboot.DelayedReboot(10, RebootInfo.RenderUseless);
                }
            }
            return bRet;
        }

        public bool RenderUselessDearm()
        {
            bool bRet = true;
            if (m_RenderUseless.CurrentState != Ion.Common.RenderUseless.State.Armed)
            {
                bRet = false;
                m_Logger.Log(TraceModule.LOG_MOD_SYSTEM, TraceLevel.LOG_INFO,
                    "RenderUselessDearm not in armed state");
            }

            string errorStr = null;
            if (bRet)
            {
                // A successful dearm does not schedule a reboot.
                bRet = m_RenderUseless.Dearm(out errorStr);
                if (!bRet)
                {
                    m_Logger.Log(TraceModule.LOG_MOD_SYSTEM, TraceLevel.LOG_INFO,
                        "RenderUselessDearm Dearm returned error {0}", errorStr);
                }
                else
                {
                    m_Logger.Log(TraceModule.LOG_MOD_SYSTEM, TraceLevel.LOG_INFO,
                        "RenderUseless feature dearmed");
                }
            }
            return bRet;
        }

        #region CellInfo, DataPlan Android
        private void InitializeAndroidCellular()
        {
            // toDefault reflects the global Cellular reset flag. It is separate from
            // m_CellularCarrierDefault, which decides whether stored carrier and APN records are
            // deleted while loading.
            bool toDefault = ServiceManager.GetInstance().ResetSettingsFlags.HasFlag(ResetSettingsFlags.Cellular);
            
            // Carriers and APNs are loaded first, so CheckForMandatoryApns can match existing
            // entries and choose APN keys that do not clash with loaded ones.
            CreateAndroidCellCarrierInfo(m_CellularCarrierDefault);
            CheckForMandatoryApns();
            if (toDefault)
            {
                // Runs only after the mandatory APNs have been added.
                ResetApns();
            }

            var cellIf = m_NetIfList.Values.OfType<IonNetInterfaceCellularAndroid>().FirstOrDefault();
            if (cellIf == null)
            {
                m_Logger.Log(TraceModule.LOG_MOD_SYSTEM, TraceLevel.LOG_WARN, "InitializeAndroidCellular - no cellular interface found.");
                // Without an Android cellular interface the method stops here. m_CellInfo and
                // m_CellDataPlan stay unset, and no LTE toggle thread is scheduled.
                return;
            }
            
            // The SIM-change callback is registered before the SIM list is copied.
            cellIf.SetSimChangedCallback(OnSimInfoChange);
            m_SimCards.AddRange(cellIf.SimCards);

            // Cell info gets a read-only view of m_SimCards, which wraps the list, so later
            // additions to m_SimCards are visible through it.
            m_CellInfo = new Ion.Services.Core.Cellular.AndroidCellInfo(m_ComponentName, m_CmdSystemManager, m_SimCards.AsReadOnly());
            if (toDefault)
            {
                m_CellInfo.Enabled = true;
            }

            m_CellDataPlan = new CellularDataPlan(this, m_DataPlanToDefault);

            // Only SIMs with a known MCC (not -1) and a non-empty MNC are processed. The query is
            // deferred, so it runs in the foreach, and Cast throws InvalidCastException if a
            // listed SIM is not an AndroidSimInfo.
            var changedSims = m_SimCards
                .Cast<AndroidSimInfo>()
                .Where(s => s.Mcc != -1 && s.Mnc != "");
            foreach (var sim in changedSims)
            {
                CheckSimCarrier(sim.Carrier, sim.Mcc, sim.Mnc);
                SimInfoChanged(sim);
            }

            // APNs are refreshed once, after every SIM has been handled.
            RefreshApns();
            ScheduleLteDataToggle(toDefault);
        }

        private void ScheduleLteDataToggle(bool toDefault)
        {
            var tm = ThreadManager.GetInstance();
            if (toDefault)
            {
                // Only on a cellular reset is a one-off LteToggle pool thread started.
                tm.GetPoolThread(tm.SystemThreadPoolId, "LteToggle", LteToggleThread, true);
            }

            // The event is cleared before the LteDataToggle thread starts. In cert mode it is
            // still cleared, but no thread starts and m_LteDataToggleThreadId keeps its previous
            // value.
            m_LteDataToggleResetEvent.Reset();

            if (!ConfigurationSettings.GetInstance().IsCertMode)
            {
                m_LteDataToggleThreadId = tm.GetPoolThread(tm.SystemThreadPoolId, "LteDataToggle", LteDataToggleThread, true);
            }
        }

        private void InitializeGatewayCellular()
        {
            // Takes the last Windows cellular interface when several exist. With none, m_CellInfo,
            // m_SimCards and m_CellDataPlan are left unchanged.
            var cellIf = m_NetIfList.Values.OfType<IonNetInterfaceCellular>().LastOrDefault();
            if (cellIf != null)
            {
                m_CellInfo = new Ion.Services.Core.Cellular.WindowsCellInfo(m_ComponentName, cellIf);
                foreach (var sim in cellIf.SimCards)
                {
                    m_SimCards.Add(sim);
                }
                m_CellDataPlan = new CellularDataPlan(this, m_DataPlanToDefault);
            }
        }

        private void CreateAndroidCellCarrierInfo(bool toDefault)
        {
            try
            {
                // Records whose UniqueId is "-1" are skipped in both lists.
                List<CellularCarrierConfiguration> carrierCfgList = Ion.Framework.Service.Configuration.RetrieveList<CellularCarrierConfiguration>("CellularCarrier", false);
                if (carrierCfgList != null)
                {
                    foreach (var cfg in carrierCfgList)
                    {
                        if (cfg.UniqueId == "-1")
                        {
                            continue;
                        }
                        // With toDefault, every stored carrier is deleted, each in its own
                        // transaction, and none is loaded, so m_Carriers gains nothing here.
                        if (toDefault)
                        {
                            using (var txn = new System.Transactions.TransactionScope())
                            {
                                Ion.Framework.Service.Configuration.Remove(cfg.UniqueId, "CellularCarrier", typeof(CellularCarrierConfiguration));
                                txn.Complete();
                            }
                            continue;
                        }
                        Ion.Services.Core.Cellular.CellCarrierInfo carrier = new Ion.Services.Core.Cellular.CellCarrierInfo(cfg);
                        // The key is the numeric UniqueId. A non-numeric id makes Convert.ToInt32
                        // throw; the outer catch logs it and the load ends at that record.
                        m_Carriers.Add(Convert.ToInt32(cfg.UniqueId), carrier);
                    }
                }
                // APNs are loaded after carriers because each one is attached to the carrier named
                // by its CarrierId.
                List<CellularApnConfiguration> apnList = Ion.Framework.Service.Configuration.RetrieveList<CellularApnConfiguration>("CellularApn", false);
                if (apnList != null)
                {
                    foreach (var apn in apnList)
                    {
                        if (apn.UniqueId == "-1")
                        {
                            continue;
                        }
                        if (toDefault)
                        {
                            using (var txn = new System.Transactions.TransactionScope())
                            {
                                Ion.Framework.Service.Configuration.Remove(apn.UniqueId, "CellularApn", typeof(CellularApnConfiguration));
                                txn.Complete();
                            }
                            continue;
                        }
                        Ion.Services.Core.Cellular.CellCarrierInfo carrierInfo;
                        // An APN whose carrier is not in m_Carriers is left out of m_Apns but
                        // stays in configuration.
                        if (m_Carriers.TryGetValue((int)apn["CarrierId"], out carrierInfo))
                        {
                            Ion.Services.Core.Cellular.CellApnInfo apnInfo = new Ion.Services.Core.Cellular.CellApnInfo(apn, carrierInfo);
                            m_Apns.Add(Convert.ToInt32(apn.UniqueId), apnInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and loading stops; entries added before it remain in
                // m_Carriers and m_Apns.
                m_Logger.Log(TraceModule.LOG_MOD_SYSTEM, ex);
            }
        }

        /// <summary>
        /// Returns the smallest positive integer not in keys. Example: keys {1, 2, 4} give Range(1,
        /// 5) = 1..5, and removing the keys leaves {3, 5}, so the result is 3. Keys {1, 2, 3} give
        /// 4, and no keys give 1. When the largest key is below 0, no candidate remains and the
        /// call throws.
        /// </summary>
        private int NextAviableKey(IEnumerable<int> keys)
        {
            if (keys.Any())
            {
                return Enumerable.Range(1, keys.Max() + 1).Except(keys).First();
            }
            return 1;
        }

        private void CheckForMandatoryApns()
        {
            var oemId = BoardInfoWrapper.GetOemId();
            // toDefault is fixed at true, so the block at 740 runs on every board.
            bool toDefault = true;

            List<AddApnInfo> mandatoryApns = new List<AddApnInfo>();
            // The first group is added only when the board's OEM id equals this value. MNC is kept
            // as a string, so a value like "07" keeps its leading zero.
            if (oemId == BoardInfoOemId.Dortator)
            {
                AddApnInfo tele2 = new AddApnInfo() { Name = "Tele2", Mcc = 240, Mnc = "07", Apn = "mobile.fenrero.apn" };
                AddApnInfo tmobile = new AddApnInfo() { Name = "T-Mobile", Mcc = 310, Mnc = "260", Apn = "fast.t-mobile.com" };
                AddApnInfo singtel = new AddApnInfo() { Name = "SingTel (PrePaid)", Mcc = 525, Mnc = "01", Apn = "hicard" };
                AddApnInfo cellcom = new AddApnInfo() { Name = "Cellcom Internet", Mcc = 425, Mnc = "02", Apn = "internetg" };
                AddApnInfo tigoHn = new AddApnInfo() { Name = "Tigo Honduras", Mcc = 708, Mnc = "02", Apn = "internet.tigo.hn" };
                AddApnInfo megaMovil = new AddApnInfo() { Name = "Megamovil", Mcc = 334, Mnc = "30", Apn = "internet.megamovil.mx" };
                AddApnInfo telcelMx = new AddApnInfo() { Name = "Telcel Internet", Mcc = 334, Mnc = "20", Apn = "internet.itelcel.com", Username = "webgprs", Password = "webgprs2002" };
                AddApnInfo fenrero = new AddApnInfo() { Name = "FENRERO_NA", Mcc = 310, Mnc = "410", Apn = "30304.mcs" };

                mandatoryApns.Add(tele2);
                mandatoryApns.Add(tmobile);
                mandatoryApns.Add(singtel);
                mandatoryApns.Add(cellcom);
                mandatoryApns.Add(tigoHn);
                mandatoryApns.Add(megaMovil);
                mandatoryApns.Add(telcelMx);
                mandatoryApns.Add(fenrero);
            }

            if(toDefault)
            {
                AddApnInfo jtm2m = new AddApnInfo() { Name = "JT", Mcc = 234, Mnc = "50", Apn = "JTM2M" };
                AddApnInfo velosm2m = new AddApnInfo() { Name = "Velos", Mcc = 295, Mnc = "05", Apn = "JTM2M" };

                mandatoryApns.Add(jtm2m);
                mandatoryApns.Add(velosm2m);
            }

            foreach (var addInfo in mandatoryApns)
            {
                // CheckSimCarrier supplies the carrier for this name, MCC and MNC, and its
                // Instance serves as the carrier id for the match below.
                var carrier = CheckSimCarrier(addInfo.Name, addInfo.Mcc, addInfo.Mnc);
                int carrierId = carrier.Instance;
                // An APN is added only when none exists with the same carrier id and name.
                // Repeated starts and records already loaded from configuration therefore do not
                // create duplicates.
                var apn = m_Apns.Values.Where(x => x.CarrierId == carrierId && x.Name == addInfo.Name).FirstOrDefault();
                if (apn == null)
                {
                    // New entries take the lowest free key, which fills gaps left by removed
                    // records.
                    int key = NextAviableKey(m_Apns.Keys);
                    apn = new CellApnInfo(key, carrier, addInfo);
                    m_Apns.Add(key, apn);
                }
            }
        }

        /// <summary>
        /// Is a SIM card present at specified slot.
        /// </summary>
        /// <param name="simComponent"></param>
        /// <returns></returns>
        public bool IsSimCardPresent(string simComponent)
        {
            // String.Compare with no options is a case-sensitive, culture-aware comparison, so the
            // component name must match including case.
            return m_SimCards.Any(x => String.Compare(x.ComponentName, simComponent) == 0);
        }

        /// <summary>
        /// Get SIM card name for specified Mcc and Mnc.
        /// </summary>
        /// <param name="Mcc"></param>
        /// <param name="Mnc"></param>
        /// <returns>Sim card name</returns>
        public string GetSimCardModule(int Mcc, string Mnc)
        {
            // MNC is compared as a string, so "07" and "7" do not match.
            var sims = m_SimCards.Where(x => Mnc == x.Mnc && Mcc == x.Mcc);
            if (sims.Count() <= 0)
            {
                m_Logger.Log(TraceModule.LOG_MOD_SYSTEM, TraceLevel.LOG_DEBUG, "No sim card with MCC: {0}/Mnc: {1} where found.", Mcc, Mnc);
                return "";
            }

            // When several SIMs match, the first one in m_SimCards is returned.
            return sims.First().ComponentName;
        }

        public List<Ion.Framework.Android.SimStatus> GetSimCardStatus()
        {
            // On the emulator an empty list is returned without touching the SIMs. Otherwise there
            // is one status per SIM, in list order.
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return new List<Ion.Framework.Android.SimStatus>();
            }
            return m_SimCards.Select(x => x.GetStatus()).ToList();
        }
        #endregion
    }
}
