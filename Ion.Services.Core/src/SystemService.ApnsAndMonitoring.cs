/*
 * Manages cellular carrier and APN records, network-interface VPN and SSID requests, bootloader
 * flashing, firmware-upload tracking and several background monitors for the system service. The
 * APN methods share the m_Carriers and m_Apns dictionaries: they edit the dictionaries and the
 * stored records inside transaction scopes. They then call RefreshApns, or a SIM method, to push
 * the result to each SIM card, and raise one "Configuration/ConfigurationChanged" event with the
 * collected changes. The timer and thread methods watch the Android process's OOM score, uptime
 * and GPS status, CPU load and overlay size, and reboot the device when the Android process
 * disappears or the overlay grows too large.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.TimerManager;
using Ion.IonmDns;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ion.Services.Core.Common;
using System.IO;
using Ion.Services.Core.Cellular;

namespace Ion.Services.Core
{
    public sealed partial class SystemService : BaseService, ISystemService
    {
        /// <summary>
        /// Returns true without touching anything on the emulator, and otherwise returns whatever
        /// the command manager's ResetApns reported.
        /// </summary>
        public bool ResetApns()
        {
            bool rc = true;
            List<ConfigurationChangedInfo> changeList = new List<ConfigurationChangedInfo>();
            m_Logger.Log(TraceModule.TRACE_APPLICATION, TraceLevel.INFO, "Resetting APNs");
            if (!ConfigurationSettings.GetInstance().IsEmulator)
            {
                // Local records are only cleared when the device-level reset succeeds; on failure
                // nothing is removed and no event is fired.
                rc = m_CmdSystemManager.ResetApns();
                if (rc)
                {
                    foreach (ISimCard sim in m_SimCards)
                    {
                        // A carrier matches a SIM only when both Mcc and Mnc are equal; Mnc is
                        // compared as a string, so "01" and "1" are different carriers.
                        CellCarrierInfo carrier = m_Carriers.Values.Where(x => x.Mcc == sim.Mcc && x.Mnc == sim.Mnc).FirstOrDefault();
                        if (carrier != null)
                        {
                            int carrierId = carrier.Instance;

                            // ToList takes a snapshot because entries are removed from m_Apns
                            // inside the loop, which would otherwise break enumeration of the
                            // dictionary.
                            foreach (CellApnInfo apn in m_Apns.Values.Where(x => x.CarrierId == carrierId).ToList())
                            {
                                // The in-memory entry is dropped before the stored record is
                                // removed and disposed inside its own transaction.
                                m_Apns.Remove(apn.Instance);
                                using (System.Transactions.TransactionScope ts = new System.Transactions.TransactionScope())
                                {
                                    apn.Remove();
                                    apn.Dispose();
                                    ts.Complete();
                                }
                            }
                        }

                        // Runs for every SIM, even one with no matching carrier, and appends its
                        // changes to the shared list.
                        sim.ResetApn(changeList);
                    }
                }
                // All SIMs' changes are reported in a single event, and only when at least one
                // change was collected.
                if (changeList.Count > 0)
                {
                    EventManagerArgs eventArgs = new EventManagerArgs(this.ToString());
                    eventArgs["ChangedList"] = changeList;
                    EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", eventArgs);
                }
            }

            return rc;
        }

        /// <summary>
        /// Always returns true in this code. SIMs whose Mcc/Mnc match no carrier are skipped.
        /// </summary>
        public bool RefreshApns()
        {
            bool rc = true;
            List<ConfigurationChangedInfo> changeList = new List<ConfigurationChangedInfo>();
            foreach (ISimCard sim in m_SimCards)
            {
                CellCarrierInfo carrier = m_Carriers.Values.Where(x => x.Mcc == sim.Mcc && x.Mnc == sim.Mnc).FirstOrDefault();
                if (carrier != null)
                {
                    int carrierId = carrier.Instance;
                    // The filtered APN sequence is lazy and is evaluated when the SIM enumerates
                    // it, so it reflects m_Apns at that moment.
                    sim.RefreshApns(m_Apns.Values.Where(x => x.CarrierId == carrierId), changeList);
                }

            }

            if (changeList.Count > 0)
            {
                EventManagerArgs eventArgs = new EventManagerArgs(this.ToString());
                eventArgs["ChangedList"] = changeList;
                EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", eventArgs);
            }

            return rc;
        }

        /// <summary>
        /// Creates or updates the carrier, makes its APN set exactly match addInfos by name, pushes
        /// the result to the SIMs and returns the carrier's component name. Any limit violation
        /// throws a plain Exception before anything is changed. addInfos is enumerated several
        /// times, so it must yield the same items each time.
        /// </summary>
        public string SetCellCarrier(string carrierInst, ICarrierInfo carrierInfo, IEnumerable<IApnInfo> addInfos)
        {
            string name = carrierInfo.Name;
            int mcc = carrierInfo.Mcc;
            string mnc = carrierInfo.Mnc;

            if (name.Length > 64)
                throw new Exception();
            // Accepts an Mcc of 0–799 or 900–999: for example 850 throws, while 310 and 901 pass.
            if (mcc < 0 || mcc > 799)
                if (mcc < 900 || mcc > 999)
                    throw new Exception();
            // The Mnc must parse as an integer, or int.Parse throws. Its numeric value must be
            // 0–999, so "01" passes as 1, but it is stored and matched as the original string.
            if (int.Parse(mnc) < 0 || int.Parse(mnc) > 999)
                throw new Exception();

            foreach (IApnInfo info in addInfos)
            {
                if (info.Name.Length > 64)
                    throw new Exception();
                if (info.Apn.Length > 64)
                    throw new Exception();
                if (info.Proxy != null && info.Proxy.Length > 128)
                    throw new Exception();
                if (info.Username != null && info.Username.Length > 64)
                    throw new Exception();
                if (info.Password != null && info.Password.Length > 512)
                    throw new Exception();
            }

            // Lookup order: an existing carrier with the same Mcc and Mnc, then one whose
            // ComponentName equals carrierInst, and otherwise the carrier returned by
            // CheckSimCarrier.
            CellCarrierInfo info2 = m_Carriers.Values.Where(x => x.Mcc == carrierInfo.Mcc && x.Mnc == carrierInfo.Mnc).FirstOrDefault();
            if (info2 == null && !String.IsNullOrEmpty(carrierInst))
            {
                info2 = m_Carriers.Values.Where(x => x.ComponentName == carrierInst).FirstOrDefault();
            }

            if (info2 == null)
            {
                info2 = CheckSimCarrier(carrierInfo.Name, carrierInfo.Mcc, carrierInfo.Mnc);
            }
            else
            {
                using (System.Transactions.TransactionScope ts = new System.Transactions.TransactionScope())
                {
                    info2.Name = carrierInfo.Name;
                    info2.Mcc = carrierInfo.Mcc;
                    info2.Mnc = carrierInfo.Mnc;
                    // Name, Mcc and Mnc are written and persisted in one transaction, so the
                    // updated carrier is saved as a whole.
                    info2.Persist(null); //Let object decide what to presist.
                    ts.Complete();
                }
            }

            int carrierId = info2.Instance;

            // Selects this carrier's APNs whose names are absent from addInfos, using a
            // case-sensitive ordinal comparison. For example, stored {a, b} with addInfos {b, c}
            // selects only a.
            IEnumerable<CellApnInfo> deleteInfos = m_Apns.Values.Where(x => x.CarrierId == carrierId).ToList().Where(x => addInfos.Any(y => String.Equals(y.Name, x.Name)) == false);

            // ToList again snapshots the selection before m_Apns is modified by the removals.
            foreach (CellApnInfo apn in deleteInfos.ToList())
            {
                if(addInfos.Any(y => String.Equals(y.Name, apn.Name)) == false)
                {
                    m_Apns.Remove(apn.Instance);
                    using (System.Transactions.TransactionScope ts = new System.Transactions.TransactionScope())
                    {
                        apn.Remove();
                        apn.Dispose();
                        ts.Complete();
                    } 
                    
                }
            }

            foreach (IApnInfo addInfo in addInfos) 
            {                                                                       
                // Continuing the example, b is found and updated in place, while c gets a new key
                // from NextAviableKey and a new record tied to this carrier.
                CellApnInfo info3 = m_Apns.Values.Where(x => x.CarrierId == carrierId && x.Name == addInfo.Name).FirstOrDefault();

                if (info3 == null)
                {
                    int apnKey = NextAviableKey(m_Apns.Keys);
                    info3 = new CellApnInfo(apnKey, info2, addInfo);
                    m_Apns.Add(apnKey, info3);
                }
                else
                {
                    info3.Update(addInfo);
                }
            }

            // The SIMs pick up the new APN set here, and RefreshApns raises its own change event.
            RefreshApns();

            return info2.ComponentName;
        }

        /// <summary>
        /// Adds or updates one APN by name and, when a SIM is named, makes it that SIM's preferred
        /// APN. It enforces the same field length limits as SetCellCarrier and throws a plain
        /// Exception when a limit is exceeded.
        /// </summary>
        public bool AddApn(string simInst, IApnInfo addInfo)
        {
            if (addInfo.Name.Length > 64)
                throw new Exception();
            if (addInfo.Apn.Length > 64)
                throw new Exception();
            if (addInfo.Proxy != null && addInfo.Proxy.Length > 128)
                throw new Exception();
            if (addInfo.Username != null && addInfo.Username.Length > 64)
                throw new Exception();
            if (addInfo.Password != null && addInfo.Password.Length > 512)
                throw new Exception();

            List<ConfigurationChangedInfo> changeList = new List<ConfigurationChangedInfo>();
            ISimCard sim = null;
            int mcc = -1;
            string mnc = "";

            if (simInst != null)
            {
                // First throws when no SIM has this component name, so a non-null simInst always
                // leads to a SIM below or to an exception.
                sim = m_SimCards.Where(x => String.Compare(x.ComponentName, simInst) == 0).First();
            }

            // The SIM's own Mcc/Mnc take priority. Without a SIM, addInfo must supply both values,
            // with -1 and "" meaning unset; otherwise the call throws.
            if (sim != null)
            {
                mcc = sim.Mcc;
                mnc = sim.Mnc;
            }
            else if (addInfo.Mcc != -1 && addInfo.Mnc != "")
            {
                mcc = addInfo.Mcc;
                mnc = addInfo.Mnc;
            }
            else
            {
                throw new Exception();
            }

            // The carrier is created with an empty name when none exists for this Mcc/Mnc.
            CellCarrierInfo carrier = CheckSimCarrier(String.Empty, mcc, mnc);
            int carrierId = carrier.Instance;
            CellApnInfo apn = m_Apns.Values.Where(x => x.CarrierId == carrierId && x.Name == addInfo.Name).FirstOrDefault();

            if (apn == null)
            {
                int apnKey = NextAviableKey(m_Apns.Keys);
                apn = new CellApnInfo(apnKey, carrier, addInfo);
                m_Apns.Add(apnKey, apn);
            }
            else
            {
                apn.Update(addInfo);
            }

            // rc comes only from RefreshApns, and the preferred APN is set after the refresh so
            // the SIM already knows the new or updated entry.
            bool rc = RefreshApns();

            if (rc && sim != null)
            {
                sim.SetPreferedApn(addInfo.Name, changeList);

                // This event carries only the preferred-APN changes; the refresh reports its own
                // changes separately.
                if (changeList.Count > 0)
                {
                    EventManagerArgs eventArgs = new EventManagerArgs(this.ToString());
                    eventArgs["ChangedList"] = changeList;
                    EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", eventArgs);
                }
            }

            return rc;
        }

        /// <summary>
        /// Returns false for an unknown interface name without waiting, and otherwise returns the
        /// interface's result for the given timeout.
        /// </summary>
        public bool UpdateAvailableSSIDs(string IfName, int timeout)
        {
            IonNetInterface @interface;
            return m_NetIfList.TryGetValue(IfName, out @interface) && @interface.UpdateAvailableSSIDs(timeout);
        }

        /// <summary>
        /// The configuration is applied and saved only after the profile loads successfully. An
        /// unknown interface name returns false.
        /// </summary>
        public bool LoadOpenVpnProfile(string IfName, string ovpnProfile)
        {
            bool rc = false;
            IonNetInterface @interface;
            if (m_NetIfList.TryGetValue(IfName, out @interface))
            {
                rc =  @interface.LoadOpenVpnProfile(ovpnProfile);
                if(rc)
                {
                    @interface.ApplyAndSave();
                }
            }
            return rc;
        }

        /// <summary>
        /// Mirrors LoadOpenVpnProfile: ApplyAndSave runs only when removal succeeds.
        /// </summary>
        public bool RemoveOpenVpnProfile(string IfName)
        {
            bool rc = false;
            IonNetInterface @interface;
            if (m_NetIfList.TryGetValue(IfName, out @interface))
            {
                rc =  @interface.RemoveOpenVpnProfile();
                if(rc)
                {
                    @interface.ApplyAndSave();
                }
            }
            return rc;
        }

        /// <summary>
        /// Returns null on the emulator or when no command manager exists, so callers must handle a
        /// null status.
        /// </summary>
        public GpsDetailedStatus GetGpsStatus()
        {
            GpsDetailedStatus detailedStatus = null;
            if (m_CmdSystemManager != null && !ConfigurationSettings.GetInstance().IsEmulator)
            {
                detailedStatus = m_CmdSystemManager.GetGpsStatus();
            }
            return detailedStatus;
        }

        public IBatteryFacade GetBatteryFacade()
        {
            return this.m_BatteryFacade;
        }

        /// <summary>
        /// Keeps a reference count under m_LockObject so that overlapping uploads nest. A stop call
        /// never drives the count below zero, so an extra stop is ignored.
        /// </summary>
        public void FirmwareUploadInProgress(bool start)
        {
            lock(m_LockObject)
            {
                if(start)
                    ++m_FwUploadRefCount;
                else
                {
                    if(m_FwUploadRefCount > 0)
                        --m_FwUploadRefCount;
                }
            }
        }

        /// <summary>
        /// True while any upload is counted or the firmware installer reports an acquisition in
        /// progress.
        /// </summary>
        public bool IsFirmwareUploadInProgress { get {return m_FwUploadRefCount > 0 || Ion.FirmwareUpdate.FirmwareInstaller.GetInstance().IsFirmwareAcquisitionInProgress;} }

        /// <summary>
        /// Sends the file to every CPU found on boards 0–7, CPUs 0–7, whose board type is CPU, and
        /// returns how many accepted it. A file over 12 KB (12288 bytes) is only logged, and the
        /// method returns 0.
        /// </summary>
        public int UpdateBootLoader(string Filename)
        {
            // get the bl file
            FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read);
            // For example, a 10000-byte file and two CPU boards with two CPUs each, all accepting,
            // gives a result of 4.
            int NumberOfCpu = 0;
            long Count = fs.Length;

            m_Logger.Log(TraceModule.TRACE_WEBSERVICE,
                TraceLevel.VERBOSE,
                "Updating bootloader with {0} of size {1}", Filename, Count);


            if (Count > (12 * 1024))
            {
                m_Logger.Log(TraceModule.TRACE_WEBSERVICE,
                    TraceLevel.ERROR,
                    "File {0} too big ( > {1})", Filename, 12 * 1024);
            }
            else
            {
                Byte[] Data = new Byte[Count];
                fs.Read(Data, 0, (int)Count);

                // The bytes are copied into unmanaged memory because SendBootLoader takes a
                // pointer and length; the block is freed once after all CPUs are tried.
                IntPtr Buffer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem((int)Count);
                System.Runtime.InteropServices.Marshal.Copy(Data, 0, Buffer, (int)Count);


                for (uint board = 0; board < 8; ++board)
                {
                    if (BoardInfoWrapper.IsBoardPresent((BoardInfoBoard)board))
                    {
                        for (uint cpu = 0; cpu < 8; ++cpu)
                        {
                            BoardInfoBoardCpuInfo Cpu = new BoardInfoBoardCpuInfo((BoardInfoBoard)board, (BoardInfoCpu)cpu);
                            if (BoardInfoWrapper.IsCpuPresent(Cpu) && BoardInfoWrapper.GetBoardType(Cpu.BoardId) == BoardInfoBoardType.CPU)
                            {
                                m_Logger.Log(TraceModule.TRACE_WEBSERVICE,
                                    TraceLevel.VERBOSE,
                                    "Sending bootloader to {0} {1}", Cpu.BoardId, Cpu.CpuId);
                                if (m_CpuManager.SendBootLoader(Cpu, Buffer, (uint)Count))
                                {
                                    m_Logger.Log(TraceModule.TRACE_WEBSERVICE,
                                        TraceLevel.VERBOSE,
                                        "{0} {1} Done", Cpu.BoardId, Cpu.CpuId);
                                    ++NumberOfCpu;
                                }
                            }
                        }
                    }
                }

                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(Buffer);
            }

            return NumberOfCpu;

        }

        /// <summary>
        /// Flashes the bootloader image kept under the firmware-update directory's bootimages
        /// folder.
        /// </summary>
        public int UpdateBootLoader()
        {
            // normally, the bootloader is in fwupd/bootimages
            string Filename = Path.Combine(EnvironmentInfo.GetIonFwUpdDirectory().FullName, @"bootimages/avenc.1.2.0.6.bin");

            // get the bl file
            return UpdateBootLoader(Filename);
        }

        /// <summary>
        /// Timer callback that keeps the Android process's oom_score_adj at ANDROID_OOM_SCORE_ADJ.
        /// While no score file is known it searches for the process each tick. Once a tracked file
        /// vanishes, it treats the process as crashed and reboots. All work runs under
        /// m_AndroidPidLock.
        /// </summary>
        private void AndroidOomMonitorEvent(object context, TimerEventArgs args)
        {
            try
            {
                lock (m_AndroidPidLock)
                {
                    // if file is gone, or the process is gone, check to see if our process is still running.
                    // if it is running, get the newly running process id and apply the score to it right away.
                    // if we don't continue, then set the pid to -1 and exit
                    // if a new file was established, set it as the file to monitor.
                    
                    //Log file exists does not mean process is running. Therefore requires following if statement.
                    if ((string.IsNullOrWhiteSpace(m_AndroidOomScoreFile)) || (!System.IO.File.Exists(m_AndroidOomScoreFile)))
                    {
                        // A non-empty path means a process was tracked and its /proc entry is
                        // gone. The timer is cancelled before Reboot so the check does not repeat.
                        if (!string.IsNullOrWhiteSpace(m_AndroidOomScoreFile))
                        {
                            // Log what's left in the AndroidManager logcat so the crash cause survives
                            // the imminent reboot (logcat buffer gets cleared on boot in some Android
                            // versions, so we'd lose it otherwise).
                            LogAndroidManagerCrashExcerpt();

                            //If file doesn't exists the process has died.
                            m_Logger.Log(TraceModule.TRACE_APPLICATION, TraceLevel.VERBOSE, $"AndroidOomMonitorEvent: process {m_AndriodPid} is no longer running");
                            m_AndriodPid = -1;
                            m_Logger.Log(TraceModule.TRACE_APPLICATION, TraceLevel.FAULT, $"AndroidOomMonitorEvent: process {m_AndriodPid} is no longer running");
                            m_AndroidMonitorTimer.CancelTimer();
                            Reboot(-1, Ion.Framework.RebootInfo.AndroidManagerCrash);
                            return;
                        }

                        // The command's output must be just the pid, since it is parsed directly;
                        // blank output leaves the state unchanged until the next tick.
                        string result = LinuxHelper.ExecuteLinuxCommand(ANDROID_PROCESS_FIND_CMD);
                        if (!string.IsNullOrWhiteSpace(result))
                        {
                            m_AndriodPid = Int32.Parse(result);
                            m_AndroidOomScoreFile = GetOomScoreFileForProcess(m_AndriodPid);
                            m_Logger.Log(TraceModule.TRACE_APPLICATION, TraceLevel.VERBOSE, $"AndroidOomMonitorEvent: Android process is now at {m_AndriodPid}");
                        }
                    }

                    // Only a differing value is written back, so a score that is already correct
                    // causes no write.
                    if (m_AndriodPid != -1)
                    {
                        string result = System.IO.File.ReadAllText(m_AndroidOomScoreFile).Trim();
                        int score = Int32.Parse(result);

                        if (ANDROID_OOM_SCORE_ADJ != score)
                        {
                            m_Logger.Log(TraceModule.TRACE_APPLICATION, TraceLevel.VERBOSE, $"AndroidOomMonitorEvent: process {m_AndriodPid} oom_score_adj no longer {ANDROID_OOM_SCORE_ADJ}, now {score}, correcting it");
                            System.IO.File.WriteAllText(m_AndroidOomScoreFile, $"{ANDROID_OOM_SCORE_ADJ}");
                        }
                    }
                }
            }
            catch
            {
                // Any exception from parsing, reading or writing ends up here, so the timer keeps
                // running and the next tick retries.
                m_Logger.Log(TraceModule.TRACE_APPLICATION, TraceLevel.FAULT, $"AndroidOomMonitorEvent: file {m_AndroidOomScoreFile} not found");
            }
        }

        /// <summary>
        /// The Linux per-process OOM adjustment file, for example /proc/1234/oom_score_adj for pid
        /// 1234.
        /// </summary>
        private string GetOomScoreFileForProcess(int processId)
        {
            return $"/proc/{processId}/oom_score_adj";
        }

        /// <summary>
        /// Writes up to the last 150 logcat lines from the tracked pid into this service's log.
        /// Every failure is caught and logged, so the reboot that follows always proceeds.
        /// </summary>
        private void LogAndroidManagerCrashExcerpt()
        {
            try
            {
                // Filter to the AndroidManager's own PID. Matching any Altetix process by name
                // produces false positives when something else (e.g. a Ion.Services.Media process)
                // happens to be emitting an Altetix-tagged log shortly before the crash.
                if (m_AndriodPid <= 0)
                {
                    // A pid of zero or less means none is known, so nothing is extracted.
                    m_Logger.Log(TraceModule.TRACE_APPLICATION, TraceLevel.INFO,
                        "AndroidOomMonitorEvent: AndroidManager pid unavailable, skipping PID-based logcat extraction before reboot");
                    return;
                }

                // logcat -d dumps the buffer and exits. In brief format each line carries the pid
                // in parentheses, such as "I/Tag( 1234): text", and the pattern allows the spaces
                // before the number.
                string result = LinuxHelper.ExecuteLinuxCommand($"logcat -d -v brief | grep -E '\\([[:space:]]*{m_AndriodPid}\\)' | tail -n 150");
                if (!string.IsNullOrWhiteSpace(result))
                {
                    // Each line is logged as its own entry, and blank lines are dropped.
                    string[] lines = result.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    m_Logger.Log(TraceModule.TRACE_APPLICATION, TraceLevel.INFO,
                        $"AndroidOomMonitorEvent: last AndroidManager logcat lines before reboot (pid={m_AndriodPid}):");

                    foreach (string line in lines)
                    {
                        m_Logger.Log(TraceModule.TRACE_APPLICATION, TraceLevel.INFO, $"AndroidOomMonitorEvent: {line}");
                    }
                }
                else
                {
                    m_Logger.Log(TraceModule.TRACE_APPLICATION, TraceLevel.INFO,
                        "AndroidOomMonitorEvent: no AndroidManager logcat lines found before reboot");
                }
            }
            catch (Exception clgEx)
            {
                m_Logger.Log(TraceModule.TRACE_APPLICATION, TraceLevel.INFO,
                    "AndroidOomMonitorEvent: unable to fetch AndroidManager logcat lines before reboot: " + clgEx.Message);
            }
        }

        /// <summary>
        /// Periodic status push: uptime is always sent. GPS status and position are sent only when
        /// the product supports the "gps" feature. An exception is logged and skips the rest of
        /// that tick's events.
        /// </summary>
        private void UpTimeRefreshCallback(object state)
        {
            try
            {
                EventManagerArgs eventArgs = new EventManagerArgs("system.uptime");
                eventArgs["Name"] = "system.uptime";
                eventArgs["Value"] = this.UpTime;
                EventManager.GetInstance().Fire(this, "Configuration/StatusParamChanged", eventArgs);

                if (ProductManager.GetInstance().IsFeatureSupported("gps") == true)
                {
                    eventArgs = new EventManagerArgs("system.gps.status");
                    eventArgs["Name"] = "system.gps.status";
                    eventArgs["Value"] = this.CurrentGpsStatus.ToString();
                    EventManager.GetInstance().Fire(this, "Configuration/StatusParamChanged", eventArgs);

                    IGpsPosition position = Ion.Services.Core.GpsManager.GetInstance().GpsPosition;
                    if (position != null)
                    {
                        eventArgs = new EventManagerArgs("system.gps.position");
                        eventArgs["Name"] = "system.gps.position";
                        // Six decimals per coordinate, for example "(12.345678, -1.000000)".
                        eventArgs["Value"] = string.Format("({0:F6}, {1:F6})", position.Latitude, position.Longitude);
                        EventManager.GetInstance().Fire(this, "Configuration/StatusParamChanged", eventArgs);
                    }
                    else
                    {
                        // We don't have a position for the moment, tell it.
                        eventArgs = new EventManagerArgs("system.gps.position");
                        // An empty value tells listeners there is currently no fix rather than
                        // leaving the previous position in place.
                        eventArgs["Name"] = "system.gps.position";
                        eventArgs["Value"] = string.Empty;
                        EventManager.GetInstance().Fire(this, "Configuration/StatusParamChanged", eventArgs);
                    }
                }
            }
            catch (Exception exc)
            {
                m_Logger.Log(TraceModule.TRACE_APPLICATION, exc);
            }
        }

        /// <summary>
        /// Adapter that routes helper-library log calls into this service's logger under
        /// TRACE_WEBSERVICE. Emergency, Alert, Critical, Error, Warning and Notice map to TRACE,
        /// DEBUG, VERBOSE, INFO, ERROR and FAULT in that order. Any other level stays VERBOSE.
        /// </summary>
        private void LogFunctionDelegate(IonHelper.HelpTraceLevel Level, string Format, params object[] param)
        {
            TraceLevel level = TraceLevel.VERBOSE;
            switch (Level)
            {
                case IonHelper.HelpTraceLevel.Emergency :
                    level = TraceLevel.TRACE;
                    break;
                case IonHelper.HelpTraceLevel.Alert:
                    level = TraceLevel.DEBUG;
                    break;
                case IonHelper.HelpTraceLevel.Critical:
                    level = TraceLevel.VERBOSE;
                    break;
                case IonHelper.HelpTraceLevel.Error:
                    level = TraceLevel.INFO;
                    break;
                case IonHelper.HelpTraceLevel.Warning:
                    level = TraceLevel.ERROR;
                    break;
                case IonHelper.HelpTraceLevel.Notice:
                    level = TraceLevel.FAULT;
                    break;
            }
            m_Logger.Log(TraceModule.TRACE_WEBSERVICE, level, Format, param);
    }

        /// <summary>
        /// Adapter from the helper library's thread API to ThreadManager; the stop handler is
        /// passed on as its Invoke method.
        /// </summary>
        private int CreateThreadDelegate(string Name, 
            ParameterizedThreadStart ThreadStart, 
            bool Start, 
            IonHelper.ThreadStopHandlerDelegate StopHandler)
        {
            return ThreadManager.GetInstance().CreateThread(Name, ThreadStart, Start, StopHandler.Invoke);
        }

        /// <summary>
        /// Same as CreateThreadDelegate for a parameterless start method, registered with no stop
        /// handler.
        /// </summary>
        private int CreateThreadDelegate2(string Name, 
            ThreadStart ThreadStart, 
            bool Start)
        {
            return ThreadManager.GetInstance().CreateThread(Name, ThreadStart, Start, null);
        }

        private bool StartThreadDelegate(int Id,
            object Parameter)
        {
            // The single parameter is wrapped in a one-element array, which is the form
            // ThreadManager.StartThread takes.
            return ThreadManager.GetInstance().StartThread(Id, new object[] {Parameter});
        }

        private bool StopThreadDelegate(int Id,
            int Timeout)
        {
            return ThreadManager.GetInstance().StopThread(Id, Timeout);
        }

        /// <summary>
        /// Samples CPU counters every 2 seconds until m_PerfCounterResetEvent is signalled, storing
        /// process and total usage and raising a "System/GlobalStateChanged" cpu event. A failed
        /// sample is dropped and the loop continues; a failure creating the counters ends the
        /// thread.
        /// </summary>
        private void PerfCounterThread()
        {
            try
            {
                System.Diagnostics.Process CurrentProcess = System.Diagnostics.Process.GetCurrentProcess();
                System.Diagnostics.PerformanceCounter PProcessorTime = new System.Diagnostics.PerformanceCounter("Process", "% Processor Time", CurrentProcess.ProcessName, true);
                System.Diagnostics.PerformanceCounter ProcessorPerformance = new System.Diagnostics.PerformanceCounter("Processor Information", "% Processor Performance", "_Total", true);
                System.Diagnostics.PerformanceCounter ProcessorUtility = new System.Diagnostics.PerformanceCounter("Processor Information", "% Processor Utility", "_Total", true);

                while (!m_PerfCounterResetEvent.WaitOne(2000, true))
                {
                    try
                    {
                        // compute the process cpu usage
                        float ProcessorPerf = ProcessorPerformance.NextValue();
                        // Process time is scaled by processor performance as a percent: 50 %
                        // process time at 80 % performance gives 40.
                        m_ProcessCpuUsage = Convert.ToUInt64(PProcessorTime.NextValue() * ProcessorPerf / 100.0f);

                        // compute the total cpu usage
                        m_TotalCpuUsage = Convert.ToUInt64(ProcessorUtility.NextValue());

                        // avoid negative cpu usage
                        m_TotalCpuUsage = Math.Max(0, m_TotalCpuUsage);
                        // Total usage is capped at 100 before it is published.
                        m_TotalCpuUsage = Math.Min(m_TotalCpuUsage, 100);

                        EventManagerArgs eventArgs = new EventManagerArgs("System");
                        eventArgs.Args["type"] = "cpu";
                        eventArgs.Args["state"] = "current";
                        eventArgs.Args["info"] = m_TotalCpuUsage.ToString();
                        base.RaiseOnEventFired("system", "System/GlobalStateChanged", eventArgs);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
                // ignore all, exit the thread
            }
        }

        // Function to perform the watchdog task of rebooting the device when an overlay reaches a critical size (threshold)
        private void OverlayWDThread()
        {
            // Every 60 seconds until m_OverlayWDResetEvent is signalled, compares the overlay size
            // with the critical threshold, which is read once at start, and requests a reboot when
            // it is exceeded. Errors within a check are ignored and the next check still runs.
            try
            {
                int critical_threshold = IonIO.WFGetCriticalThreshold;

                while (!m_OverlayWDResetEvent.WaitOne(60000, true))
                {
                    try
                    {
                        if (IonIO.WFGetOverlaySize > critical_threshold)
                        {
                            m_Logger.Log(TraceModule.TRACE_APPLICATION,
                                TraceLevel.FAULT,
                                "The overlay reached the critical size. Reboot the system.");

                            Reboot(0, Ion.Framework.RebootInfo.OVERLAY_FULL);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
                // ignore all, exit the thread
            }
        }

        /// <summary>
        /// Reboots after delayedTime milliseconds without blocking the caller. The thread is a
        /// background thread, so it does not keep the process alive on its own.
        /// </summary>
        private void DelayedReboot(int delayedTime, Ion.Framework.RebootInfo info)
        {
            System.Threading.Thread thread = new System.Threading.Thread(InternalDelayedReboot);
            thread.IsBackground = true;

            // The thread start takes a single object, so delay and reason travel as one tuple,
            // which InternalDelayedReboot unpacks.
            var t = (delayedTime, info);
            thread.Start(t);
        }

        /// <summary>
        /// m_DataStoreMoving is true only while the private data store directory is resolved. If
        /// that call throws, the flag stays true.
        /// </summary>
        void ProcessDataStoreMove()
        {
            m_DataStoreMoving = true;
            EnvironmentInfo.GetPrivateDataStoreDirectory(new Guid("{BE409100-2EA4-4fb9-A52C-E52594117158}"), false);
            m_DataStoreMoving = false;
        }

        private void InternalDelayedReboot(object obj)
        {
            // Item1 is the delay in milliseconds and Item2 the reboot reason, matching the tuple
            // built in DelayedReboot.
            var args = ((int, Ion.Framework.RebootInfo))obj;
            Thread.Sleep(args.Item1);
            Reboot(0, args.Item2);
        }

    }
}
