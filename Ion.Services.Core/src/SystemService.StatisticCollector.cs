/*
 * Resolves a statistic element's path-style name to its current value for the system service by
 * reading battery properties, NAND counter caches, GPS, memory and garbage-collector counters,
 * process figures, the thread pool, network statistics and drive information. Each case returns
 * either a boxed number or a string. NAND cases refresh a cache first and then read one field from
 * it. Several network cases start a netstat child process and block until it exits. Unknown names,
 * and any exception raised while a value is gathered, both end with an empty string, and a failure
 * is logged with the element name.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Core.Data;
using IO = System.IO;
using System.Net.NetworkInformation;
using System.Net.Http;
using System.Collections.Concurrent;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.Services.Core
{
    public sealed partial class SystemService : BaseService, ISystemService
    {

		/// <summary>
		/// Returns object, so the value's type depends on the name: process memory figures are
		/// boxed longs, thread pool counts are boxed ints, and most other cases return strings or
		/// whatever type the backing property holds. Callers must not assume one type. A name no
		/// case matches falls out of the switch to the final empty-string return.
		/// </summary>
		public object StatisticDataCollector(StatisticElement element)
        {
            // One try around the whole switch stops a failing probe from reaching the caller. Such
            // failures include a bad parse, an out-of-range partition, a missing netstat or an
            // unreadable process file; each is logged and turned into an empty string.
            try
            {
                // Names are matched by exact, case-sensitive string comparison, so a different
                // case or a trailing slash falls through to the empty result.
                switch (element.Name)
                {
                    case "system/global/battery.level": return BatteryLevel;
                    case "system/global/battery.temperature": return BatteryTemperature;
                    case "system/global/battery.status": return BatteryStatus;
                    case "system/global/battery.voltage": return BatteryVoltage;
                    case "system/global/battery.current": return BatteryCurrent;
                    case "system/global/battery.health": return BatteryHealth;
                    // Each of these NAND cases calls UpdateNandData before reading its own field
                    // from m_NandDataCache and returning that field's text form. The refresh
                    // therefore runs once per queried element, not once per batch of elements.
                    case "system/nand/EccWritePageCnt": UpdateNandData(); return m_NandDataCache.EccWritePageCnt.ToString();
                    case "system/nand/part.0/BadBlock":
                    case "system/nand/part.1/BadBlock":
                    case "system/nand/part.2/BadBlock":
                    case "system/nand/part.3/BadBlock":
                    case "system/nand/part.4/BadBlock":
                    case "system/nand/part.5/BadBlock":
                    case "system/nand/part.6/BadBlock":
                    case "system/nand/part.7/BadBlock":
                    case "system/nand/part.8/BadBlock":
                    case "system/nand/part.9/BadBlock":
                        // The partition number is the single character after the first '.' in the
                        // name. For "system/nand/part.3/BadBlock", the first dot is the one in
                        // "part.3", Substring yields "3" and int.Parse gives 3. Only one digit is
                        // read, which covers the labels 0 to 9. If PartInfo has fewer entries than
                        // the index needs, the indexing throws and the outer catch returns an
                        // empty string.
                        UpdateRennedorNandData(); int indexPartBadBlock = element.Name.IndexOf('.');
                        int idPartBadBlock = int.Parse(element.Name.Substring(indexPartBadBlock + 1, 1)); 
                        return m_RennedorNandDataCache.PartInfo[idPartBadBlock].BadBlocks.ToString();
                    case "system/nand/part.0/EccCorrected":
                    case "system/nand/part.1/EccCorrected":
                    case "system/nand/part.2/EccCorrected":
                    case "system/nand/part.3/EccCorrected":
                    case "system/nand/part.4/EccCorrected":
                    case "system/nand/part.5/EccCorrected":
                    case "system/nand/part.6/EccCorrected":
                    case "system/nand/part.7/EccCorrected":
                    case "system/nand/part.8/EccCorrected":
                    case "system/nand/part.9/EccCorrected":
                        // Same partition-index derivation as the bad-block cases, here reading the
                        // Corrected count after refreshing m_RennedorNandDataCache.
                        UpdateRennedorNandData(); int indexCorrectg = element.Name.IndexOf('.'); 
                        int idCorrectg = int.Parse(element.Name.Substring(indexCorrectg + 1, 1));
                        return m_RennedorNandDataCache.PartInfo[idCorrectg].Corrected.ToString();
                    case "system/nand/part.0/EccFailed":
                    case "system/nand/part.1/EccFailed":
                    case "system/nand/part.2/EccFailed":
                    case "system/nand/part.3/EccFailed":
                    case "system/nand/part.4/EccFailed":
                    case "system/nand/part.5/EccFailed":
                    case "system/nand/part.6/EccFailed":
                    case "system/nand/part.7/EccFailed":
                    case "system/nand/part.8/EccFailed":
                    case "system/nand/part.9/EccFailed": 
                        // Same derivation again, returning the Failed count for the partition
                        // whose digit follows "part." in the name.
                        UpdateRennedorNandData(); int indexPart = element.Name.IndexOf('.');
                        int idPart = int.Parse(element.Name.Substring(indexPart + 1, 1));
                        return m_RennedorNandDataCache.PartInfo[idPart].Failed.ToString();
                    case "system/nand/EccDualBitError": UpdateNandData(); return m_NandDataCache.EccDualBitError.ToString();
                    case "system/nand/EccQuadBitError": UpdateNandData(); return m_NandDataCache.EccQuadBitError.ToString();
                    case "system/nand/EccReadPageRawCnt": UpdateNandData(); return m_NandDataCache.EccReadPageRawCnt.ToString();
                    case "system/nand/EccSingleBitError": UpdateNandData(); return m_NandDataCache.EccSingleBitError.ToString();
                    case "system/nand/EccTripleBitError": UpdateNandData(); return m_NandDataCache.EccTripleBitError.ToString();
                    case "system/nand/EccWritePageRawCnt": UpdateNandData(); return m_NandDataCache.EccWritePageRawCnt.ToString();
                    case "system/nand/EccReadPageCnt": UpdateNandData(); return m_NandDataCache.EccReadPageCnt.ToString();
                    case "system/nand/EccReadOobCnt": UpdateNandData(); return m_NandDataCache.EccReadOobCnt.ToString();
                    case "system/nand/EccWriteOobCnt": UpdateNandData(); return m_NandDataCache.EccWriteOobCnt.ToString();
                    case "system/nand/EccMultiBitError": UpdateNandData(); return m_NandDataCache.EccMultiBitError.ToString();
                    case "system/nand/ReadBuffCnt": UpdateNandData(); return m_NandDataCache.ReadBuffCnt.ToString();
                    case "system/nand/ReadByteCnt": UpdateNandData(); return m_NandDataCache.ReadByteCnt.ToString();
                    case "system/nand/ReadWordCnt": UpdateNandData(); return m_NandDataCache.ReadWordCnt.ToString();
                    case "system/nand/WriteBuffCnt": UpdateNandData(); return m_NandDataCache.WriteBuffCnt.ToString();
                    case "system/nand/WritePageCnt": UpdateNandData(); return m_NandDataCache.WritePageCnt.ToString();
                    case "system/nand/CmdCnt": UpdateNandData(); return m_NandDataCache.CmdCnt.ToString();
                    case "system/global/gps.position":
                        {
                            // GpsPosition can be null, and then the fixed text "Not Available" is
                            // returned instead of the formatted status, latitude, longitude and
                            // heading.
                            var gpsPosition = GpsManager.GetInstance().GpsPosition;
                            return gpsPosition != null ? string.Format("status: {0}, lat: {1}, long: {2}, heading: {3}", gpsPosition.Status, gpsPosition.Latitude, gpsPosition.Longitude, gpsPosition.Heading) : "Not Available";
                        }
                    case "system/global/temperature": return this.Temperature;
                    case "system/global/fbwf/cache.size":
                        {
                            // When FBWF is off, the literal "disabled" is returned; otherwise the
                            // cache size is concatenated with a " MB" suffix, giving for example
                            // "64 MB" if the property yields 64.
                            return IonIO.IsFBWFEnabled ? IonIO.WFGetCacheSize + " MB" : "disabled";
                        }
                    case "system/global/fbwf/overlay.size":
                        {
                            // Mirrors the cache-size case for the overlay size, with the same
                            // "disabled" fallback and " MB" suffix.
                            return IonIO.IsFBWFEnabled ? IonIO.WFGetOverlaySize + " MB" : "disabled";
                        }
                    case "system/global/uptime": return this.UpTime;
                    case "system/global/systemuptime": return OSHelper.Uptime;
                    // Returns whatever text m_CpuHelper builds from its sample list, not a single
                    // current percentage.
                    case "system/global/cpu.usage": return m_CpuHelper.GetFormattedSampleList();
                    case "system/global/threads/thread.manager": return ThreadManager.GetInstance().ToString();
                    case "system/global/memory/low.memory": return m_LowMemory;
                    case "system/global/memory/memfree": return IonPerformanceCounter.MemFree;
                    case "system/global/memory/memfree.percent": return IonPerformanceCounter.MemFreePercent;
                    case "system/global/memory/managed/heapsize": 
                        {
                            // Passing false asks GetTotalMemory not to force a collection first,
                            // so the byte count can include objects that are already unreachable
                            // but not yet collected.
                            long bytesAllocated = GC.GetTotalMemory(false);
                            return bytesAllocated.ToString();
                        }
                    case "system/global/memory/managed/heap.collection.0": 
                        {
                            // CollectionCount returns how many collections of the given generation
                            // have run since the process started. The three cases differ only in
                            // the generation argument 0, 1 or 2.
                            var col = GC.CollectionCount(0);
                            return col.ToString();
                        }
                    case "system/global/memory/managed/heap.collection.1": 
                        {
                            var col = GC.CollectionCount(1);
                            return col.ToString();
                        }
                    case "system/global/memory/managed/heap.collection.2": 
                        {
                            var col = GC.CollectionCount(2);
                            return col.ToString();
                        }
                    // Each process case takes a fresh Process.GetCurrentProcess() snapshot and
                    // returns the size in bytes as a boxed long, not as a string.
                    case "system/process/memory/peek.virtual.memory": return Process.GetCurrentProcess().PeakVirtualMemorySize64;
                    case "system/process/memory/virtual.memory": return Process.GetCurrentProcess().VirtualMemorySize64;
                    case "system/process/memory/peek.workingset": return Process.GetCurrentProcess().PeakWorkingSet64;
                    case "system/process/memory/private.bytes": return Process.GetCurrentProcess().PrivateMemorySize64;
                    case "system/process/memory/workingset": return Process.GetCurrentProcess().WorkingSet64;
                    // GetAvailableThreads always fills both outputs. This case returns only the
                    // worker-thread count, and the next case returns only the completion-port
                    // count.
                    case "system/global/threads/threadpool.available.workerthreads": ThreadPool.GetAvailableThreads(out int wt, out int cp); return wt;
                    case "system/global/threads/threadpool.available.completionports": ThreadPool.GetAvailableThreads(out int wt2, out int cp2); return cp2;
                    // These network values come from fields and properties kept by the rest of
                    // this partial class and are returned as they stand.
                    case "system/network/streaming/ports.in.use": return this.m_NumberOfPortsInUse;
                    case "system/network/multicast/address.in.use": return this.m_NumberOfMulticastAddrInUse;
                    case "system/network/multicast/next.multicast.ip.address": return this.NextMulticastIPAddress;
                    case "system/storage/tune2fs":
                        {
                            var sb = new StringBuilder();
                            // tune2fs output is gathered only on the AndroidTX6 board family.
                            // Every other board gets an empty string from the untouched builder.
                            if (this.m_BoardFamily == BoardInfoBoardFamily.AndroidTX6)
                            {
                                sb.Append(LinuxHelper.ExecuteLinuxCommand(ANDROID_TUNE2FS_CMD));
                            }
                            return sb.ToString();
                        }
                    // Reads the "status" file for this process's own id through LinuxHelper.
                    case "system/process/status": return LinuxHelper.ReadProcessFile(Process.GetCurrentProcess().Id, "status");
                    case "system/process/cpu.usage": return this.m_ProcessCpuUsage.ToString();
                    // Reads "net/sockstat" through the same helper, passing 0 instead of the
                    // current process id.
                    case "system/network/sockstat": return LinuxHelper.ReadProcessFile(0, "net/sockstat");
                    case "system/global/virtualmemory/committed.percent": return IonPerformanceCounter.PercentageOfVirtualMemoryCommitted;
                    case "system/storage/profiles":
                        {
                            var sb = new StringBuilder();
                            // On an AndroidTX6 board that is not an emulator, the drive list comes
                            // from StorageMonitor and each entry is appended in its string form
                            // with no separator. All other setups enumerate System.IO.DriveInfo.
                            if (this.m_BoardFamily == BoardInfoBoardFamily.AndroidTX6 && !ConfigurationSettings.GetInstance().IsEmulator)
                            {
                                var sm = StorageMonitor.GetInstance();
                                sm.GetCurrentDrives().ForEach(drive => sb.Append(drive));
                            }
                            else
                            {
                                foreach (var drive in System.IO.DriveInfo.GetDrives())
                                {
                                    // The try is per drive, so one drive whose properties throw
                                    // does not stop the rest from being listed. DriveFormat and
                                    // TotalSize, for example, throw when a drive is not ready.
                                    // Lines already appended for the failing drive stay in the
                                    // output.
                                    try
                                    {
                                        sb.AppendFormat("VolumeLabel: {0}{1}", drive.VolumeLabel, Environment.NewLine);
                                        sb.AppendFormat("Name: {0}{1}", drive.Name, Environment.NewLine);
                                        sb.AppendFormat("DriveFormat: {0}{1}", drive.DriveFormat, Environment.NewLine);
                                        sb.AppendFormat("DriveType: {0}{1}", drive.DriveType, Environment.NewLine);
                                        sb.AppendFormat("TotalSize: {0}{1}", drive.TotalSize, Environment.NewLine);
                                        sb.AppendFormat("AvailableFreeSpace: {0}{1}", drive.AvailableFreeSpace, Environment.NewLine);
                                        sb.AppendFormat("TotalFreeSpace: {0}{1}", drive.TotalFreeSpace, Environment.NewLine);
                                    }
                                    catch (Exception e)
                                    {
                                        // The drive name is logged separately from the exception
                                        // text, so the log shows which volume failed.
                                        m_Logger.Log(TraceModule.ModuleStorage, TraceLevel.TraceError, "While getting statistic element: " + drive.Name);
                                        m_Logger.Log(TraceModule.ModuleStorage, TraceLevel.TraceError, string.Format("{0}", e));
                                    }
                                }
                            }
                            return sb.ToString();
                        }
                    case "system/network/udp":
                        {
                            var sb = new StringBuilder();
                            var properties = IPGlobalProperties.GetIPGlobalProperties();
                            UdpStatistics stats = null;
                            // Only IPv4 UDP counters are reported; IPv6 traffic is not included.
                            stats = properties.GetUdpIPv4Statistics();

                            sb.AppendFormat("Datagrams Received: {0}\r\n", stats.DatagramsReceived);
                            sb.AppendFormat("Datagrams Sent: {0}\r\n", stats.DatagramsSent);
                            sb.AppendFormat("Incoming Datagrams Discarded: {0}\r\n", stats.IncomingDatagramsDiscarded);
                            sb.AppendFormat("Incoming Datagrams With Errors: {0}\r\n", stats.IncomingDatagramsWithErrors);
                            sb.AppendFormat("Udp Listeners: {0}\r\n", stats.UdpListeners);
                            sb.AppendLine();

                            // UseShellExecute must be false for RedirectStandardOutput to work. If
                            // netstat cannot be started, the exception reaches the outer catch and
                            // the counters already built are discarded along with it.
                            var netstat = Process.Start(new ProcessStartInfo
                            {
                                UseShellExecute = false,
                                CreateNoWindow = true,
                                WindowStyle = ProcessWindowStyle.Hidden,
                                FileName = "netstat",
                                RedirectStandardOutput = true,
                                Arguments = "-a -p udp"
                            });
                            using (netstat)
                            {
                                // Standard output is read to the end before WaitForExit. Waiting
                                // first could deadlock if netstat filled the pipe buffer while
                                // nobody was reading it.
                                sb.Append(netstat.StandardOutput.ReadToEnd());
                                netstat.WaitForExit();
                            }
                            return sb.ToString();
                        }
                    case "system/network/tcp":
                        {
                            var sb = new StringBuilder();
                            var properties = IPGlobalProperties.GetIPGlobalProperties();
                            TcpStatistics stats = null;
                            // As in the UDP case, only IPv4 TCP counters are gathered.
                            stats = properties.GetTcpIPv4Statistics();

                            sb.AppendFormat("Current Connections: {0}\r\n", stats.CurrentConnections);
                            sb.AppendFormat("Connections Accepted: {0}\r\n", stats.ConnectionsAccepted);
                            sb.AppendFormat("Errors Received: {0}\r\n", stats.ErrorsReceived);
                            sb.AppendFormat("Failed Connection Attempts: {0}\r\n", stats.FailedConnectionAttempts);
                            sb.AppendFormat("Maximum Connections: {0}\r\n", stats.MaximumConnections);
                            sb.AppendFormat("Maximum Transmission Timeout: {0}\r\n", stats.MaximumTransmissionTimeout);
                            sb.AppendFormat("Minimum Transmission Timeout: {0}\r\n", stats.MinimumTransmissionTimeout);
                            sb.AppendFormat("Segments Received: {0}\r\n", stats.SegmentsReceived);
                            sb.AppendFormat("Segments Resent: {0}\r\n", stats.SegmentsResent);
                            sb.AppendLine();

                            // Unlike the UDP listing, "-n" is passed here, so addresses and ports
                            // are printed numerically instead of being resolved to names.
                            var netstat = Process.Start(new ProcessStartInfo
                            {
                                UseShellExecute = false, // required for redirecting input/output
                                CreateNoWindow = true,
                                WindowStyle = ProcessWindowStyle.Hidden,
                                FileName = "netstat",
                                RedirectStandardOutput = true,
                                Arguments = "-a -n -p tcp"
                            });
                            using (netstat)
                            {
                                // Drains the output before waiting, for the same reason as in the
                                // UDP case, and disposes the process handle when the using block
                                // ends.
                                sb.Append(netstat.StandardOutput.ReadToEnd());
                                netstat.WaitForExit();
                            }
                            return sb.ToString();
                        }
                    // This name is recognised but always yields an empty string, so it cannot be
                    // told apart from an unknown name.
                    case "system/network/stats": return new StringBuilder().ToString();
                }
            }
            catch (Exception err)
            {
			    // The failure is logged at info level with the element name, then the exception is
			    // logged separately. Control then falls through to the empty-string return.
			    m_Logger.Log(TraceModule.ModuleStorage, TraceLevel.TraceInfo, "While getting statistic element: {0}", element.Name);
			    m_Logger.Log(TraceModule.ModuleStorage, err);
            }
            // Reached both for names no case matches and after any caught exception, so an empty
            // string alone does not tell the caller which of the two happened.
            return string.Empty;
        }

    }
}
