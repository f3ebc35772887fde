/*
 * Platform code for the Linux and Android builds of the system service. It builds network
 * interfaces from board information and, after a deadline, reapplies stored Wi-Fi credentials. It
 * also rotates and collects Android log files, records a periodic alive timestamp, caches NAND
 * statistics read from the kernel, and runs cellular watchdog threads. Several members run as
 * long-lived threads that wait on events or stop flags held in shared fields; the Wi-Fi fallback
 * state is guarded by m_WifiFallbackLock and the multicast port by m_LockObject. Both network
 * initializers fill m_NetIfList under keys of the form networkinterface_N and then call
 * FinalizeNetworkInitialization.
 */
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Cellular;
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;

namespace Ion.Services.Core
{
    public sealed partial class SystemService : BaseService, ISystemService
    {

        /// <summary>
        /// Waits until m_WifiFallbackExpire has passed, then applies the stored SSID and decrypted
        /// pass key to each pending interface in m_WifiFallbackInfo that is not connected, and
        /// clears the pending set. Credentials are applied only from inside the wait loop, when a
        /// recheck after a wait finds the deadline passed. Clearing m_WifiFallbackThreadRunning
        /// ends the loop without applying anything. On exit, normal or after an exception, the
        /// running flag and thread id are reset under the lock.
        /// </summary>
        void WifiFallbackThread()
        {
            long currentTicks;
            int timeoutMs;

            // The time is read once before taking the lock, so the first deadline check compares
            // against the moment the thread started.
            DateTime utcNow = DateTime.UtcNow;
            currentTicks = utcNow.Ticks;

            bool run = false;
            timeoutMs = 0;

            try
            {
                // Do not lock while waiting due to the IonNetInterface lock acquisition order.
                lock (m_WifiFallbackLock)
                {
                    // Ticks are 100 ns units. Only a time strictly later than the expiry counts as
                    // expired.
                    if (currentTicks > m_WifiFallbackExpire)
                    {
                        run = true;
                    }
                    else
                    {
                        // Dividing the tick difference by 10000 gives milliseconds. An expiry
                        // 25,000,000 ticks ahead gives 2500 ms, plus 100 gives a 2600 ms wait, so
                        // the next check falls just after the deadline rather than just before it.
                        timeoutMs = (int)((m_WifiFallbackExpire - currentTicks) / 10000);
                        timeoutMs += 100; // Add 100ms for some slack.
                    }
                }

                // Runs until a recheck finds the deadline passed or another thread clears the
                // running flag.
                while (!run && m_WifiFallbackThreadRunning)
                {
                    // Use an manual reset event to wake up the thread once more wifi interfaces are added.
                    m_WifiFallbackEvent.WaitOne(timeoutMs, true);

                    // The flag may be cleared during the wait. In that case the lock and the
                    // credential work are skipped, and the loop condition ends the thread.
                    if (m_WifiFallbackThreadRunning)
                    {
                        lock (m_WifiFallbackLock)
                        {
                            // The time is re-read after every wake, so an event set early or a
                            // deadline moved by another thread just recomputes the remaining wait.
                            utcNow = DateTime.UtcNow;
                            currentTicks = utcNow.Ticks;

                            if (currentTicks > m_WifiFallbackExpire)
                            {
                                run = true;
                            }
                            else
                            {
                                timeoutMs = (int)((m_WifiFallbackExpire - currentTicks) / 10000);
                                timeoutMs += 100; // Add 100 ms for some slack.
                            }

                            if (run)
                            {
                                // Iterates a snapshot of the pending keys. Each key is used to
                                // look up the matching entry in m_NetIfList.
                                var list = m_WifiFallbackInfo.Keys.ToList();
                                for (int i = 0; i < list.Count; i++)
                                {
                                    IonNetInterface netInterface = m_NetIfList[list[i]];
                                    // Interfaces that are already connected keep their current
                                    // settings, but their pending entry is still discarded by the
                                    // Clear below.
                                    if (!netInterface.IsConnected)
                                    {
                                        Tuple<string, string> info = m_WifiFallbackInfo[list[i]];

                                        netInterface.SSID = info.Item1;
                                        // Item1 holds the SSID and Item2 the encrypted pass key.
                                        // The decryption key is the 16 characters of the interface
                                        // GUID string starting at index 1.
                                        netInterface.PassKey = StringEncryptionUtility.Decrypt(info.Item2, netInterface.InterfaceGuid.Substring(1, 16));
                                        netInterface.ApplyAndSave();
                                    }
                                }

                                // Clearing inside the lock means a later fallback thread starts
                                // with an empty pending set unless new entries are added.
                                m_WifiFallbackInfo.Clear();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the thread after logging. The flag reset below still runs
                // because it sits outside the try.
                m_Logger.Log(
                    TraceModule.ModuleCoreService,
                    TraceLevel.Error,
                    "WifiFallbackThread exception: {0}",
                    ex.ToString());
            }

            // Resetting the flag and the id together under the lock keeps them consistent for code
            // that checks them under the same lock.
            lock (m_WifiFallbackLock)
            {
                m_WifiFallbackThreadRunning = false;
                m_WifiFallbackThreadId = -1;
            }
        }

        /// <summary>
        /// Stores the port under m_LockObject, so code that reads it under the same lock sees a
        /// complete value.
        /// </summary>
        internal void SetNextMulticastPort(ushort port)
        {
            lock (m_LockObject)
            {
                m_NextMulticastPort = port;
            }
        }

        /// <summary>
        /// Returns the full paths of all files under the Android log directory, followed by those
        /// under the dmesg log directory, each group sorted by path string. A null data directory
        /// or missing directories contribute nothing, so the result may be empty.
        /// </summary>
        private List<string> GetAndroidLogsFiles()
        {
            var list = new List<string>();

            DirectoryInfo appDataDir = EnvironmentInfo.GetPrivateDataStoreDirectory(m_AndroidLogging, true);
            if (appDataDir != null)
            {
                string androidLogDir = Path.Combine(appDataDir.FullName, ANDROID_LOG_DIRECTORY);

                if (Directory.Exists(androidLogDir))
                {
                    // Files in subdirectories are included, because the search uses
                    // SearchOption.AllDirectories.
                    list.AddRange(
                        Directory.EnumerateFiles(androidLogDir, "*", SearchOption.AllDirectories)
                            .OrderBy(x => x)
                            .ToList());
                }

                androidLogDir = Path.Combine(appDataDir.FullName, ANDROID_DMESG_LOG_DIRECTORY);

                if (Directory.Exists(androidLogDir))
                {
                    list.AddRange(
                        Directory.EnumerateFiles(androidLogDir, "*", SearchOption.AllDirectories)
                            .OrderBy(x => x)
                            .ToList());
                }
            }

            return list;
        }

        /// <summary>
        /// Scans the numbered log files in dir and returns the index to use for the next file,
        /// deleting at most one old file per call. The index is the text after the first '-' in the
        /// name, or the whole name when there is no '-'. A non-numeric index makes Int32.Parse
        /// throw, and two files with the same index make Add throw. An empty directory returns 1.
        /// </summary>
        private int ManageAndroidLogFile(string dir)
        {
            int lastLogFileIndex = 0;
            int firstLogFileIndex = Int32.MaxValue;
            var list = new Dictionary<int, FileInfo>();

            foreach (string file in Directory.EnumerateFiles(dir, "*", SearchOption.AllDirectories))
            {
                var info = new FileInfo(file);
                int index = Int32.Parse(info.Name.Substring(info.Name.IndexOf('-') + 1));

                list.Add(
                    index,
                    info);

                if (index > lastLogFileIndex)
                {
                    lastLogFileIndex = index;
                }
                if (index < firstLogFileIndex)
                {
                    firstLogFileIndex = index;
                }
            }

            // Wraparound case: once the highest index has reached Int32.MaxValue, adding one would
            // overflow, so numbering restarts among the low indexes.
            if (lastLogFileIndex == Int32.MaxValue)
            {
                int firstFileIndex = Int32.MaxValue;

                foreach (var file in list)
                {
                    // Finds the smallest index above 1073741823, which is the oldest file of the
                    // high run, and deletes it. If Int32.MaxValue is the only high index,
                    // firstFileIndex stays Int32.MaxValue and that file is deleted. With files
                    // 1073741900, 2147483647, 1 and 2, file 1073741900 is deleted and 3 is
                    // returned.
                    if ((file.Key > 1073741823) && (file.Key < firstFileIndex))
                    {
                        firstFileIndex = file.Key;
                    }
                }

                File.Delete(list[firstFileIndex].FullName);
                list.Remove(firstFileIndex);

                int lastFileIndex = 0;

                foreach (var file in list)
                {
                    // The highest index below the threshold becomes the base. With no such file it
                    // stays 0, so the next file gets index 1.
                    if ((file.Key < 1073741823) && (file.Key > lastFileIndex))
                    {
                        lastFileIndex = file.Key;
                    }
                }

                lastLogFileIndex = lastFileIndex;
            }
            else
            {
                // Deletes the lowest-numbered file once the index span reaches
                // ANDROID_LOG_MAX_FILE. With files -3 through -10 and a limit of 7, the span is 7,
                // so file 3 is deleted and 11 is returned.
                if ((lastLogFileIndex - firstLogFileIndex) >= ANDROID_LOG_MAX_FILE)
                {
                    File.Delete(list[firstLogFileIndex].FullName);
                    list.Remove(firstLogFileIndex);
                }
            }

            return lastLogFileIndex + 1;
        }

        /// <summary>
        /// Writes the alive file immediately and then every 120000 ms, two minutes, until
        /// m_WriteFileStopRequested is signalled. Write exceptions are swallowed, so a failed write
        /// does not end the thread.
        /// </summary>
        private void WriteAliveFileThread()
        {
            do
            {
                try
                {
                    WriteAliveFile();
                }
                catch { }
            }
            while (!m_WriteFileStopRequested.WaitOne(120000));
        }

        /// <summary>
        /// Overwrites a file named time in the application's private data directory with the
        /// current UTC time in invariant-culture format. GetAliveTime reads the same file back.
        /// </summary>
        private void WriteAliveFile()
        {
            string aliveFile = System.IO.Path.Combine(
                    EnvironmentInfo.GetPrivateDataStoreDirectory(m_ApplicationDataGuid, true).FullName,
                    "time");

            File.WriteAllText(aliveFile, DateTime.UtcNow.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns the time last written by WriteAliveFile, or DateTime.MinValue when the file is
        /// missing or its text does not parse.
        /// </summary>
        private DateTime GetAliveTime()
        {
            DateTime aliveTime = DateTime.MinValue;
            DirectoryInfo appDataDir = EnvironmentInfo.GetPrivateDataStoreDirectory(m_ApplicationDataGuid, true);

            DateTime parsedTime;
            // The stored text carries no zone, so AssumeUniversal parses it as UTC, matching the
            // UtcNow value that was written.
            if (File.Exists(System.IO.Path.Combine(appDataDir.FullName, "time"))
                && DateTime.TryParse(
                    File.ReadAllText(System.IO.Path.Combine(appDataDir.FullName, "time")),
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal,
                    out parsedTime))
            {
                aliveTime = parsedTime;
            }

            return aliveTime;
        }

        /// <summary>
        /// Refreshes m_NandDataCache from the kernel NAND statistics file when the cached snapshot
        /// is more than 500 ms old; within that window calls do nothing. Each line has the form
        /// Name: value, and a recognized counter name fills the matching field. A value that is not
        /// an integer makes Int32.Parse throw, in which case the cache keeps its old snapshot.
        /// </summary>
        void UpdateNandData()
        {
            DateTime currentTime = DateTime.UtcNow;

            if ((currentTime - m_NandDataCache.DataTimestamp).TotalMilliseconds > 500)
            {
                NandInfo info = new NandInfo();

                // Update NAND Information from driver
                string[] lines = File.ReadAllLines("/proc/driver/nand/rwinfo");
                for (int i = 0; i < lines.Length; i++)
                {
                    if (string.IsNullOrEmpty(lines[i]))
                    {
                        continue;
                    }

                    // RemoveEmptyEntries means a line such as Name: with no value yields one piece
                    // and is skipped, and a value that itself contains ':' yields three pieces and
                    // is also skipped.
                    string[] split = lines[i].Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                    if (split.Length != 2)
                    {
                        continue;
                    }

                    string property = split[0].Trim();
                    string value = split[1].Trim();

                    // Lines whose name matches none of the checks below fall through and are
                    // ignored.
                    if (string.Compare("CmdCnt", property) == 0)
                    {
                        info.CmdCnt = Int32.Parse(value);
                        continue;
                    }

                    if (string.Compare("WritePageCnt", property) == 0)
                    {
                        info.WritePageCnt = Int32.Parse(value);
                        continue;
                    }
                    if (string.Compare("WriteBuffCnt", property) == 0)
                    {
                        info.WriteBuffCnt = Int32.Parse(value);
                        continue;
                    }
                    if (string.Compare("EccWritePageCnt", property) == 0)
                    {
                        info.EccWritePageCnt = Int32.Parse(value);
                        continue;
                    }
                    if (string.Compare("EccWriteOobCnt", property) == 0)
                    {
                        info.EccWriteOobCnt = Int32.Parse(value);
                        continue;
                    }
                    if (string.Compare("EccWritePageRawCnt", property) == 0)
                    {
                        info.EccWritePageRawCnt = Int32.Parse(value);
                        continue;
                    }

                    if (string.Compare("ReadByteCnt", property) == 0)
                    {
                        info.ReadByteCnt = Int32.Parse(value);
                        continue;
                    }
                    if (string.Compare("ReadWordCnt", property) == 0)
                    {
                        info.ReadWordCnt = Int32.Parse(value);
                        continue;
                    }
                    if (string.Compare("ReadBuffCnt", property) == 0)
                    {
                        info.ReadBuffCnt = Int32.Parse(value);
                        continue;
                    }
                    if (string.Compare("EccReadPageCnt", property) == 0)
                    {
                        info.EccReadPageCnt = Int32.Parse(value);
                        continue;
                    }
                    if (string.Compare("EccReadOobCnt", property) == 0)
                    {
                        info.EccReadOobCnt = Int32.Parse(value);
                        continue;
                    }
                    if (string.Compare("EccReadPageRawCnt", property) == 0)
                    {
                        info.EccReadPageRawCnt = Int32.Parse(value);
                        continue;
                    }

                    if (string.Compare("EccSingleBitError", property) == 0)
                    {
                        info.EccSingleBitError = Int32.Parse(value);
                        continue;
                    }
                    if (string.Compare("EccDualBitError", property) == 0)
                    {
                        info.EccDualBitError = Int32.Parse(value);
                        continue;
                    }
                    if (string.Compare("EccTripleBitError", property) == 0)
                    {
                        info.EccTripleBitError = Int32.Parse(value);
                        continue;
                    }
                    if (string.Compare("EccQuadBitError", property) == 0)
                    {
                        info.EccQuadBitError = Int32.Parse(value);
                        continue;
                    }
                    if (string.Compare("EccMultiBitError", property) == 0)
                    {
                        info.EccMultiBitError = Int32.Parse(value);
                        continue;
                    }

                    // Names starting with Part are split on '.'. The second piece is the partition
                    // index into PartInfo, and the third piece selects Read, Write or Error.
                    if (property.StartsWith("Part"))
                    {
                        string[] partSplit = property.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                        // Part.2.Write: 15 gives partId 2 and sets PartInfo[2].Write to 15. A
                        // third piece other than Read, Write or Error changes nothing.
                        int partId = Int32.Parse(partSplit[1]);

                        if (string.Compare("Read", partSplit[2]) == 0)
                        {
                            info.PartInfo[partId].Read = Int32.Parse(value);
                        }
                        else if (string.Compare("Write", partSplit[2]) == 0)
                        {
                            info.PartInfo[partId].Write = Int32.Parse(value);
                        }
                        else if (string.Compare("Error", partSplit[2]) == 0)
                        {
                            info.PartInfo[partId].Error = Int32.Parse(value);
                        }
                    }
                }

                // The timestamp is set only after a full parse, and the finished object replaces
                // the cache in a single assignment.
                info.DataTimestamp = currentTime;
                m_NandDataCache = info;
            }
        }

        /// <summary>
        /// Refreshes m_RennedorNandDataCache at most once every 500 ms by issuing an ECC-statistics
        /// ioctl on each MTD device. The per-device counters are stored in the PartInfo entry
        /// matching the device number.
        /// </summary>
        void UpdateRennedorNandData()
        {
            DateTime currentTime = DateTime.UtcNow;

            if ((currentTime - m_RennedorNandDataCache.DataTimestamp).TotalMilliseconds > 500)
            {
                RennedorNandInfo info = new RennedorNandInfo();

                // Devices /dev/mtd0 to /dev/mtd9 are queried. A device whose ioctl fails keeps the
                // default values of a new RennedorNandInfo.
                for (int i = 0; i < 10; i++)
                {
                    //  Update Copper NAND Information from driver
                    string devId2 = string.Format("/dev/mtd{0}", i);

                    // NandECCStats obtained from asm-generic/mtd/nand-core.h
                    byte[] data = new byte[16];

                    // code = 2148551954(0x8010 4D12) = 0x80000000 | 0x100000 | 0x4D00 | 0x12
                    //
                    //  #define  CARGO_CONTROLLER_ERR_STAT  _IOR('M', 18, struct mtd_ecc_stats)
                    //  #define _IOR(type,nr,size)	_IOC(_IOC_READ,(type),(nr),(_IOC_TYPECHECK(size)))
                    //  #define _IOC_TYPECHECK(t) (sizeof(t))
                    //  sizeof(struct mtd_ecc_stats) = 0x10
                    //  #define _IOC(dir,type,nr,size) \
                    //      (((dir)  << _IOC_DIRSHIFT) | \
                    //      ((type) << _IOC_TYPESHIFT) | \
                    //      ((nr)   << _IOC_NRSHIFT) | \
                    //      ((size) << _IOC_SIZESHIFT))
                    //  #define _IOC_DIRSHIFT   30
                    //  _IOC_TYPESHIFT   8
                    //  _IOC_NRSHIFT     0
                    //  _IOC_SIZESHIFT   16
                    //  Result: (0x80000000 | ('M' << 8) | '\x12' | ((long)0x10 << 16)) = 0x8010_4d12

                    if (LinuxHelper.ExecuteIoctl(devId2, 0x8010_4d12, data) == 0)
                    {
                        // The 16-byte buffer is read as 32-bit integers in machine byte order at
                        // offsets 0, 4 and 8. The integer at offset 12 is not used.
                        info.PartInfo[i].Corrected = BitConverter.ToInt32(data, 0);
                        info.PartInfo[i].Failed = BitConverter.ToInt32(data, 4);
                        info.PartInfo[i].BadBlocks = BitConverter.ToInt32(data, 8);
                    }
                    else
                    {
                        // Failures are written to the console rather than m_Logger, and the loop
                        // continues with the remaining devices.
                        Console.WriteLine("ExecuteIoctl failed for {0} CMD {1:X8}", devId2, 0x8010_4d12);
                    }
                }

                info.DataTimestamp = currentTime;
                m_RennedorNandDataCache = info;
            }
        }

        /// <summary>
        /// Cycles the cellular function once: waits 5 s, disables it, waits 10 s, and enables it
        /// again, blocking its own thread for 15 s in total.
        /// </summary>
        void LteToggleThread()
        {
            Thread.Sleep(5000);
            m_CellInfo.Enabled = false;
            Thread.Sleep(10000);
            m_CellInfo.Enabled = true;
        }

        /// <summary>
        /// Every 600000 ms, ten minutes, until m_LteDataToggleResetEvent is signalled, checks the
        /// SIM cards and toggles LTE functionality through AT commands when the conditions below
        /// hold. A signal ends the loop without a final check.
        /// </summary>
        void LteDataToggleThread()
        {
            while (!m_LteDataToggleResetEvent.WaitOne(600000, true))
            {
                if (m_CellInfo.Enabled)
                {
                    bool isSimActive = m_SimCards.Any(x => x.State == SimState.Ready);
                    // isDataActive is true only when every SIM's data state is Disconnected or
                    // Unknown. With an empty SIM list All returns true, but the Any checks return
                    // false, so nothing toggles.
                    bool isDataActive = m_SimCards.All(x => x.DataState == DataState.Disconnected || x.DataState == DataState.Unknown);
                    bool isDataEnabled = m_SimCards.Any(x => x.State == SimState.Ready && x.DataEnabled);

                    // A toggle needs cellular enabled, at least one ready SIM with data enabled,
                    // and no SIM with a connected or other known data state.
                    if (isSimActive && isDataActive && isDataEnabled)
                    {
                        m_Logger.Log(TraceModule.ModuleCoreService, TraceLevel.Debug, string.Join(" & ", m_SimCards.Select(x => string.Format("SIM card {0} dataState: {1}", x.SimIndex, x.DataState.ToString()))));
                        m_Logger.Log(TraceModule.ModuleCoreService, TraceLevel.Debug, "SystemService::LteDataToggleThread - The SIM cards weren't found, Toggling SIM cards functionality.");

                        m_SimCards.ForEach(sim => sim.InhibitSimRebootTrace());

                        AtCmdHelper.LteFunctionalityToggle();
                    }
                }
            }
        }

        /// <summary>
        /// Checks to see if a Carrier exists within the dictionary of Carriers given the mcc and mnc.
        /// </summary>
        /// <param name="mcc"></param>
        /// <param name="mnc"></param>
        /// <returns>CellCarrierInfo</returns>
        private CellCarrierInfo CheckSimCarrier(string name, int mcc, string mnc)
        {
            // Matches on MCC and MNC only; the name plays no part in the lookup. An existing
            // carrier is therefore returned with its stored name, even when a different name is
            // passed.
            CellCarrierInfo carrier = m_Carriers.Values.Where(x => x.Mcc == mcc && x.Mnc == mnc).FirstOrDefault();

            if (carrier == null)
            {
                // A new carrier gets the key that NextAviableKey picks from the existing keys. A
                // name of No service, compared case-insensitively, is replaced by mcc-mnc; for
                // example, 310 and 260 give 310-260.
                int carrierId = NextAviableKey(m_Carriers.Keys);

                if (string.Compare(name, "No service", true) == 0)
                {
                    name = string.Format("{0}-{1}", mcc, mnc);
                }

                carrier = new CellCarrierInfo(carrierId, name, mcc, mnc);
                // Adding the carrier to m_Carriers means later calls with the same MCC and MNC
                // return this instance.
                m_Carriers.Add(carrierId, carrier);
            }

            return carrier;
        }

        /// <summary>
        /// Linux build. Tries to register eth0 as interface 1, then wlan0 as interface 2 only on
        /// boards with Wi-Fi whose /sys/class/net/wlan0 directory exists, and then finalizes. A
        /// factory exception is logged as a warning and leaves that interface out of m_NetIfList.
        /// </summary>
        private void InitializeLinuxNetwork()
        {
            Ion.Framework.BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARD_BASE);
            IonVersion hardwareVersion = BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.BOARD_HARDWARE);

            BoardInfoMacAddress macAddress = new BoardInfoMacAddress();

            BoardInfoWrapper.GetMacAddress(
                BoardInfoBoard.BOARD_HARDWARE,
                BoardInfoCpu.CPU_DEFAULT,
                BoardInfoNetIf.NETIF_PRIMARY,
                ref macAddress);

            try
            {
                string netifKey = string.Format("{0}_{1}", "networkinterface", 1);

                m_NetIfList[netifKey] = IonNetInterfaceFactory.GetInterface(
                    m_NetworkInfo,
                    boardType,
                    1,
                    "eth0",
                    macAddress.ToString(),
                    true,
                    false,
                    false);
            }
            catch
            {
                m_Logger.Log(
                    TraceModule.ModuleCoreService,
                    TraceLevel.Warning,
                    "Network interface is missing: {0}.",
                    macAddress.ToString());
            }

            bool hasWifi = false;
            // Spectrum boards get Wi-Fi only when bit 0x8 of the hardware subrevision is set:
            // subrevision 0x0A does and 0x02 does not. Quark boards always get Wi-Fi, and other
            // boards never do.
            if (boardType == Ion.Framework.BoardInfoBoardType.SpectrumHwType)
            {
                if ((hardwareVersion.Subrevision & 0x8) == 0x8)
                {
                    hasWifi = true;
                }
            }
            else if (boardType == Ion.Framework.BoardInfoBoardType.QuarkHwType)
            {
                hasWifi = true;
            }

            if (hasWifi)
            {
                BoardInfoMacAddress macAddress2 = new BoardInfoMacAddress();

                BoardInfoWrapper.GetMacAddress(
                    BoardInfoBoard.BOARD_HARDWARE,
                    BoardInfoCpu.CPU_DEFAULT,
                    BoardInfoNetIf.NETIF_WIRELESS,
                    ref macAddress2);

                try
                {
                    // The wireless MAC is read before this check, so on boards without the wlan0
                    // directory it is fetched but not used.
                    if (Directory.Exists("/sys/class/net/wlan0"))
                    {
                        string netifKey = string.Format("{0}_{1}", "networkinterface", 2);

                        m_NetIfList[netifKey] = IonNetInterfaceFactory.GetInterface(
                            m_NetworkInfo,
                            boardType,
                            2,
                            "wlan0",
                            macAddress2.ToString(),
                            true,
                            false,
                            NetworkInterfaceType.Wireless80211,
                            false);
                    }
                }
                catch
                {
                    m_Logger.Log(
                        TraceModule.ModuleCoreService,
                        TraceLevel.Warning,
                        "Network interface is missing: {0}.",
                        macAddress2.ToString());
                }
            }

            FinalizeNetworkInitialization();
        }

        /// <summary>
        /// Registers one interface under the key networkinterface_N, marking it as wired only when
        /// the type is Ethernet. A factory exception is logged, and the slot stays unset, so
        /// callers go on to the remaining interfaces.
        /// </summary>
        void InitAndroidInterface(Ion.Framework.BoardInfoBoardType boardType, int interfaceNumber, string interfaceSystemName, NetworkInterfaceType type, BoardInfoMacAddress mac)
        {
            string netifKey = string.Format("{0}_{1}", "networkinterface", interfaceNumber.ToString());

            try
            {
                bool isWiredNetwork = type == NetworkInterfaceType.Ethernet ? true : false;

                m_NetIfList[netifKey] = IonNetInterfaceFactory.GetInterface(
                        m_NetworkInfo,
                        boardType,
                        interfaceNumber,
                        interfaceSystemName,
                        mac.ToString(),
                        true,
                        false,
                        type,
                        isWiredNetwork);
            }
            catch
            {
                m_Logger.Log(
                    TraceModule.ModuleCoreService,
                    TraceLevel.Warning,
                    "Network interface {0} is missing: {1}.",
                    interfaceSystemName.ToString(),
                    mac.ToString());
            }
        }

        /// <summary>
        /// Android build. Reads four MAC addresses from board information, registers an interface
        /// set chosen by board type and hardware version, starts the network change thread, and
        /// finalizes. Interface numbers depend on the variant: wlan0 is 1 except on Serqet boards
        /// with subrevision bit 0x10 clear, where eth0 is 1 and wlan0 is 2.
        /// </summary>
        void InitializeAndroidNetwork()
        {
            Ion.Framework.BoardInfoBoardType boardType = Ion.Framework.BoardInfoWrapper.GetBoardType(Ion.Framework.BoardInfoBoard.BOARD_BASE);
            IonVersion hardwareVersion = BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.BOARD_HARDWARE);

            BoardInfoMacAddress wifiMac = new BoardInfoMacAddress();
            BoardInfoMacAddress ethMac = new BoardInfoMacAddress();
            BoardInfoMacAddress vpnInterfaceMac = new BoardInfoMacAddress();
            BoardInfoMacAddress cellInterfaceMac = new BoardInfoMacAddress();

            BoardInfoWrapper.GetMacAddress(
                BoardInfoBoard.BOARD_HARDWARE,
                BoardInfoCpu.CPU_DEFAULT,
                BoardInfoNetIf.NETIF_WIRELESS,
                ref wifiMac);

            BoardInfoWrapper.GetMacAddress(
                BoardInfoBoard.BOARD_HARDWARE,
                BoardInfoCpu.CPU_DEFAULT,
                BoardInfoNetIf.NETIF_PRIMARY,
                ref ethMac);

            BoardInfoWrapper.GetMacAddress(
                BoardInfoBoard.BOARD_HARDWARE,
                BoardInfoCpu.CPU_DEFAULT,
                BoardInfoNetIf.NETIF_SECONDARY,
                ref vpnInterfaceMac);

            BoardInfoWrapper.GetMacAddress(
                BoardInfoBoard.BOARD_HARDWARE,
                BoardInfoCpu.CPU_DEFAULT,
                BoardInfoNetIf.NETIF_PHONE,
                ref cellInterfaceMac);

            if (boardType == Ion.Framework.BoardInfoBoardType.RennedorHwType)
            {
                InitAndroidInterface(boardType, 1, "wlan0", NetworkInterfaceType.Wireless80211, wifiMac);
                // On Rennedor boards eth0 is given the Wi-Fi MAC and vpn0 the primary MAC.
                InitAndroidInterface(boardType, 2, "eth0", NetworkInterfaceType.Ethernet, wifiMac);

                InitAndroidInterface(boardType, 3, "vpn0", NetworkInterfaceType.Ppp, ethMac);
                InitAndroidInterface(boardType, 4, "cellular", NetworkInterfaceType.Wwanpp, cellInterfaceMac);
            }
            else if (boardType == Ion.Framework.BoardInfoBoardType.WarpHwType)
            {
                // Sony OEM units and hardware below major version 3 get no eth0, so vpn0 and
                // cellular take numbers 2 and 3 and vpn0 uses the Wi-Fi MAC.
                if ((m_OemId == Ion.Framework.BoardInfoOemId.Sony) || (hardwareVersion.Major < 3))
                {
                    InitAndroidInterface(boardType, 1, "wlan0", NetworkInterfaceType.Wireless80211, wifiMac);
                    InitAndroidInterface(boardType, 2, "vpn0", NetworkInterfaceType.Ppp, wifiMac);
                    InitAndroidInterface(boardType, 3, "cellular", NetworkInterfaceType.Wwanpp, cellInterfaceMac);
                }
                else
                {
                    InitAndroidInterface(boardType, 1, "wlan0", NetworkInterfaceType.Wireless80211, wifiMac);

                    InitAndroidInterface(boardType, 2, "eth0", NetworkInterfaceType.Ethernet, ethMac);

                    InitAndroidInterface(boardType, 3, "vpn0", NetworkInterfaceType.Ppp, vpnInterfaceMac);
                    InitAndroidInterface(boardType, 4, "cellular", NetworkInterfaceType.Wwanpp, cellInterfaceMac);
                }
            }
            else if (boardType == Ion.Framework.BoardInfoBoardType.SerqetHwType)
            {
                // With bit 0x10 of the subrevision clear, Serqet registers four interfaces with
                // eth0 first; with it set, eth0 is left out and vpn0 uses the Wi-Fi MAC.
                if ((hardwareVersion.Subrevision & 0x10) == 0)
                {
                    InitAndroidInterface(boardType, 1, "eth0", NetworkInterfaceType.Ethernet, ethMac);
                    InitAndroidInterface(boardType, 2, "wlan0", NetworkInterfaceType.Wireless80211, wifiMac);
                    InitAndroidInterface(boardType, 3, "vpn0", NetworkInterfaceType.Ppp, vpnInterfaceMac);
                    InitAndroidInterface(boardType, 4, "cellular", NetworkInterfaceType.Wwanpp, cellInterfaceMac);
                }
                else
                {
                    InitAndroidInterface(boardType, 1, "wlan0", NetworkInterfaceType.Wireless80211, wifiMac);
                    InitAndroidInterface(boardType, 2, "vpn0", NetworkInterfaceType.Ppp, wifiMac);
                    InitAndroidInterface(boardType, 3, "cellular", NetworkInterfaceType.Wwanpp, cellInterfaceMac);
                }
            }
            else
            {
                // An unknown board type registers no interfaces, but the change thread is still
                // started and finalization still runs.
                m_Logger.Log(
                    TraceModule.ModuleCoreService,
                    TraceLevel.Error,
                    "Unknown Android Board Type {0}",
                    boardType.ToString());
            }

            StartAndroidNetworkChangeThread();

            FinalizeNetworkInitialization();
        }

        /// <summary>
        /// Creates the Android network change thread only once. m_AndroidNetworkThreadId holds -1
        /// until CreateThread returns an id, after which later calls do nothing.
        /// </summary>
        void StartAndroidNetworkChangeThread()
        {
            if (m_AndroidNetworkThreadId == -1)
            {
                m_AndroidNetworkThreadId = ThreadManager.GetInstance().CreateThread(
                    "IonNetInterfaceAndroid",
                    new ThreadStart(AndroidNetworkChangeThread),
                    true,
                    null);
            }
        }
    }
}
