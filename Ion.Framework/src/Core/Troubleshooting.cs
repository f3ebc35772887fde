/*
 * Gathers troubleshooting material for the device and hands most of it back as paths to report
 * files written into one private data store directory, chosen by m_StoreId. Most public Get
 * methods either locate a file that already exists or call a private writer. A private writer
 * takes m_LockObject, deletes the previous copy of its file, removes files with the same prefix
 * that are older than five minutes, and writes a root element. Dump helpers then fill that root
 * with the sections picked by a flag filter. Writers swallow their own exceptions and still return
 * the path, so a returned path does not prove the file is complete. Static setters record the CPLD
 * version and a recorder storage flag; the device info report prints the CPLD version.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using System.Collections.Generic;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Core;

namespace Ion.Framework.Core
{
    /// <summary>
    /// GetInstance hands out one shared instance. Its lock object therefore serializes every report
    /// writer in this class and the health check read, so no two calls write the same report file
    /// at once.
    /// </summary>
    public class Troubleshooting : ITroubleshooting
    {
        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static Troubleshooting GetInstance()
        {
            if (m_Singleton == null)
            {
                m_Singleton = new Troubleshooting();
            }
            return m_Singleton;
        }

        /// <summary>
        /// Stores the value that DumpDeviceInfoApplication prints as cpld.versions. Until this is
        /// called the stored byte is 0, which prints as 0x00.
        /// </summary>
        public static void SetCpldVersion(byte version)
        {
            m_CPLDVer = version;
        }

        /// <summary>
        /// Whether a recorder has checked its storage since the start (the recorders set it once
        /// their storage status is known).
        /// </summary>
        public static void SetRecorderStorageCheck(bool isChecked)
        {
            // Kept in a static field, so it is one flag for the whole process, shared by every
            // instance.
            s_RecorderStorageCheck = isChecked;
        }

        /// <summary>
        /// Returns the flag last set through SetRecorderStorageCheck. It is false until that is
        /// called.
        /// </summary>
        public static bool RecorderStorageCheck
        {
            get { return s_RecorderStorageCheck; }
        }

        /// <summary>
        /// Default false. Only SetRecorderStorageCheck changes it.
        /// </summary>
        private static bool s_RecorderStorageCheck;

        /// <summary>
        /// Returns no log text. It returns the path of logs.xml written by WriteLogsToStorage, or
        /// null when the store directory cannot be obtained.
        /// </summary>
        public string GetLogs(LogFilter filter)
        {
            return WriteLogsToStorage(filter);
        }

        public string GetPersistedLogs()
        {
            // The stopwatch times only the lookup below. The using block disposes it on both the
            // early return and the normal exit.
            using (IonStopWatch stopwatch = IonStopWatch.StartNew("GetPersistedLogs"))
            {
                DirectoryInfo ionDataDirectory = EnvironmentInfo.GetIonDataDirectory();
                string filepath = Path.Combine(ionDataDirectory.FullName, "persistbootlog.txt");
                // Nothing is written here. The path of persistbootlog.txt in the Ion data
                // directory is returned only if that file already exists; otherwise the method
                // falls through to null.
                if (File.Exists(filepath))
                {
                    return filepath;
                }
            }
            return null;
        }

        public string GetFirmwareUpdateLogs()
        {
            // Opens the firmware private store with false as the second argument, where every
            // report writer in this class passes true. A missing store gives null before any path
            // is built.
            DirectoryInfo privateStore = EnvironmentInfo.GetPrivateDataStoreDirectory(new Guid(Constants.FwPrivateStoreId), false);
            if (privateStore == null)
            {
                return null;
            }

            string filePath = Path.Combine(privateStore.FullName, Constants.FwUpdateLogsFile);
            // The update log path is returned only when the file exists, so callers get null both
            // for a missing store and for a missing file and cannot tell the two apart.
            if (File.Exists(filePath))
            {
                return filePath;
            }

            return null;

        }

        public List<string> GetSlaveVolatileLogs()
        {
            // The list starts empty and is only ever appended to, so callers get an empty list,
            // never null, when the store is missing or holds no files.
            List<string> fileList = new List<string>();
            Guid slaveStoreId = new Guid(Constants.SlaveVolatileStoreId);
            DirectoryInfo privateStore = EnvironmentInfo.GetPrivateDataStoreDirectory(slaveStoreId, true);

            if (privateStore != null)
            {
                // Only files directly inside the store directory are listed. Subfolders are not
                // walked, and each entry is the file's full path.
                FileInfo[] fileInfoArr = privateStore.GetFiles();
                if (fileInfoArr != null)
                {
                    for (int i = 0; i < fileInfoArr.Length; i++)
                    {
                        fileList.Add(fileInfoArr[i].FullName);
                    }
                }
            }

            return fileList;
        }

        public string GetAudit(AuditFilter filter)
        {
            // Delegates with a null device name, so the root element is written without a
            // device.name attribute.
            return GetAudit(filter, null);
        }

        /// <summary>
        /// Same as GetAudit(filter); the device name, when given, is written as the device.name
        /// attribute of the root element.
        /// </summary>
        public string GetAudit(AuditFilter filter, string deviceName)
        {
            // Three distinct results follow. Missing local storage gives string.Empty, a missing
            // store directory gives null, and otherwise the path to audit.xml is returned, even if
            // writing threw, because the catch below swallows everything.
            if (!EnvironmentInfo.IsLocalStoragePresent())
            {
                return string.Empty;
            }

            DirectoryInfo ionProfileDataDirectory = EnvironmentInfo.GetPrivateDataStoreDirectory(m_StoreId, true);
            if (ionProfileDataDirectory == null)
            {
                return null;
            }

            //Keep the audit.xml file around for 5 minutes or more
            string filepath = Path.Combine(ionProfileDataDirectory.FullName, "audit.xml");
            BoardInfoMacAddress macAddress = new BoardInfoMacAddress();
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.BOARDINFO_BOARD0, BoardInfoCpu.BOARDINFO_CPU0, BoardInfoNetIf.BOARDINFO_NETIF_ETH0, ref macAddress);

            try
            {
                // Deleting, sweeping and writing all run under the lock shared with every other
                // report writer. A second request therefore waits instead of deleting or rewriting
                // a file that is still being written.
                lock (m_LockObject)
                {
                    if (File.Exists(filepath))
                    {
                        File.Delete(filepath);
                    }

                    // The pattern audit* matches any top-level file whose name starts with audit.
                    // A file goes once its creation time plus five minutes is before now: one
                    // created 4 minutes ago stays, one created 6 minutes ago is deleted.
                    FileInfo[] files = ionProfileDataDirectory.GetFiles("audit*", SearchOption.TopDirectoryOnly);
                    foreach (FileInfo fileInfo in files)
                    {
                        if (fileInfo.CreationTime.AddMinutes(5) < DateTime.Now)
                        {
                            fileInfo.Delete();
                        }
                    }

                    using (StreamWriter writer = File.CreateText(filepath))
                    {
                        // An empty string counts the same as null here, so both give the bare root
                        // element.
                        if (string.IsNullOrEmpty(deviceName))
                        {
                            writer.WriteLine("<altetix.audit>");
                        }
                        else
                        {
                            // SecurityElement.Escape turns <, >, &, the double quote and the
                            // apostrophe into entities. A name such as A&B is written as A&amp;B
                            // and cannot end the attribute early.
                            writer.WriteLine("<altetix.audit device.name=\"{0}\">", System.Security.SecurityElement.Escape(deviceName));
                        }
                        writer.WriteLine();

                        // Only the all value adds the audit section. Any other filter value yields
                        // just the empty root element with its surrounding blank lines.
                        if (AuditFilter.all == filter)
                        {
                            DumpAudit(writer);
                        }


                        writer.WriteLine();
                        writer.Write("</altetix.audit>");
                        writer.WriteLine();
                    }
                }
            }
            catch
            {
            }

            // Reached after success and after a swallowed failure alike. When writing failed, the
            // file at this path may be partial or absent.
            return filepath;
        }

        public string GetDeviceInfo(DeviceInfoFilter filter)
        {
            // Returns the path of deviceinfo.xml, or null when the store directory is missing.
            return WriteDeviceInfoToStorage(filter);
        }

        public string GetStatistic(StatisticFilter filter, string[] category, string[] elementFilter)
        {
            // category and elementFilter are passed unchanged to StatisticManager.WriteTo for each
            // statistics section that gets written.
            return WriteStatisticToStorage(filter, category, elementFilter);
        }

        public string GetConfiguration(ConfigurationFilter filter)
        {
            // Returns the path of configuration.xml, or null when the store directory is missing.
            return WriteConfigurationToStorage(filter);
        }

        /// <summary>
        /// The whole health check export (written to healthcheck.xml as the other reports) as an
        /// in-memory stream; null when the store directory is missing or the file was not written.
        /// </summary>
        public Stream GetHealthCheck()
        {
            string filepath = WriteHealthCheckToStorage();
            // Null here covers two cases: the store directory was missing, or the write failed
            // before the file was created. Both give a null stream.
            if (filepath == null || !File.Exists(filepath))
            {
                return null;
            }

            // Reading under the writers' lock means the bytes cannot be taken while another call
            // is rewriting healthcheck.xml. The whole file is copied into a MemoryStream, so later
            // rewrites or sweeps cannot change what the caller reads.
            lock (m_LockObject)
            {
                return new MemoryStream(File.ReadAllBytes(filepath));
            }
        }

        /// <summary>
        /// Follows the same delete, sweep and write sequence as the other reports, using the prefix
        /// healthcheck*. HealthCheckManager writes the whole body between the root tags. Returns
        /// the path even if writing failed, and null only when the store directory is missing.
        /// </summary>
        private string WriteHealthCheckToStorage()
        {
            DirectoryInfo ionProfileDataDirectory = EnvironmentInfo.GetPrivateDataStoreDirectory(m_StoreId, true);
            if (ionProfileDataDirectory == null)
            {
                return null;
            }


            string filepath = Path.Combine(ionProfileDataDirectory.FullName, "healthcheck.xml");

            using (IonStopWatch stopwatch = IonStopWatch.StartNew("WriteHealthCheckToStorage"))
            {
                try
                {
                    lock (m_LockObject)
                    {
                        if (File.Exists(filepath))
                        {
                            File.Delete(filepath);
                        }

                        FileInfo[] files = ionProfileDataDirectory.GetFiles("healthcheck*", SearchOption.TopDirectoryOnly);
                        foreach (FileInfo fileInfo in files)
                        {
                            if (fileInfo.CreationTime.AddMinutes(5) < DateTime.Now)
                            {
                                fileInfo.Delete();
                            }
                        }

                        using (StreamWriter writer = File.CreateText(filepath))
                        {
                            writer.WriteLine("<altetix.healthcheck>");
                            writer.WriteLine();

                            // Any exception from the export is swallowed by the catch below,
                            // leaving a file that may lack its closing root tag.
                            HealthCheckManager.GetInstance().ExportHealthCheckInformation(writer);

                            writer.WriteLine();
                            writer.Write("</altetix.healthcheck>");
                            writer.WriteLine();
                        }
                    }
                }
                catch
                {
                }
            }
            return filepath;
        }

        /// <summary>
        /// The log files of the agent's service process: ion.log, where the console log goes when
        /// it is forced to a file, and the ion.log.bak kept from the run before. Never null.
        /// </summary>
        public List<string> GetServicesLogs()
        {
            List<string> fileList = new List<string>();
            string logFile = Path.Combine(EnvironmentInfo.GetIonDataDirectory().FullName, "ion.log");
            // ion.log is checked before ion.log.bak, and a file that does not exist is skipped.
            // The list therefore holds zero, one or two paths, in that order.
            foreach (string filepath in new string[] { logFile, logFile + ".bak" })
            {
                if (File.Exists(filepath))
                {
                    fileList.Add(filepath);
                }
            }

            return fileList;
        }

        /// <summary>
        /// Crash dumps are left by the OpenJaus services, which this agent does not run: there is
        /// none to list. Never null.
        /// </summary>
        public List<string> GetJausCrashDump()
        {
            return new List<string>();
        }

        /// <summary>
        /// Writes the net log entries still queued (those the command console's netlogs has not sent
        /// yet) to netlogs.txt; returns its path, or null when the store directory is missing.
        /// </summary>
        public string GetNetLogs()
        {
            // The lambda runs inside WriteReportToStorage under the shared lock, and the sweep
            // there uses the prefix netlogs*.
            return WriteReportToStorage("netlogs.txt", writer => IonLogger.GetInstance().ExportNetLogs(writer));
        }

        /// <summary>
        /// Writes every attribute as "name=value", private values masked, to paramlist.txt; returns
        /// its path, or null when the store directory is missing.
        /// </summary>
        public string GetParamList()
        {
            // CancellationToken.None means this listing cannot be cancelled from here; it runs
            // until ServiceManager finishes writing.
            return WriteReportToStorage("paramlist.txt", writer => ServiceManager.GetInstance().GetFullParamListTxt(System.Threading.CancellationToken.None, writer, true));
        }

        /// <summary>
        /// Writes the profiler statistics of every owner to profiler.xml; returns its path, or null
        /// when the store directory is missing.
        /// </summary>
        public string GetProfiler()
        {
            // The whole XML string is built by ProfilerHelper first and then written to the file
            // in one call.
            return WriteReportToStorage("profiler.xml", writer => writer.Write(ProfilerHelper.ToXml(null)));
        }

        /// <summary>
        /// Writes a Windows event log (Application, System...) to eventlog.[name].xml; returns its
        /// path, or null off Windows (there are no such logs) or when the store directory is missing.
        /// </summary>
        public string GetWindowsEventLogs(string logName)
        {
            // The platform check runs before logName is used. Off Windows, a null name therefore
            // returns null instead of failing in ToLowerInvariant.
            if (!EnvironmentInfo.IsWindowsPlatform())
            {
                return null;
            }

            // The name is lowercased, so Application gives eventlog.application.xml. The sweep
            // prefix then becomes eventlog.application*, which limits cleanup to files starting
            // with that log's own prefix and leaves other logs' files alone.
            return WriteReportToStorage("eventlog." + logName.ToLowerInvariant() + ".xml", writer =>
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.OmitXmlDeclaration = true;
                // XmlWriter.Create over a TextWriter leaves CloseOutput false by default.
                // Disposing the XmlWriter flushes it but leaves the StreamWriter open, and
                // WriteReportToStorage disposes that writer itself.
                using (XmlWriter xmlWriter = XmlWriter.Create(writer, settings))
                using (EventLog eventLog = new EventLog(logName))
                {
                    xmlWriter.WriteStartElement("eventlog");
                    xmlWriter.WriteAttributeString("name", logName);
                    // Any exception while enumerating or writing entries ends up in
                    // WriteReportToStorage's catch. The file may then stop partway through.
                    foreach (EventLogEntry entry in eventLog.Entries)
                    {
                        xmlWriter.WriteStartElement("entry");
                        // Times are converted to UTC and written in the round-trip o format with
                        // the invariant culture, so the text is the same whatever culture the
                        // process runs under.
                        xmlWriter.WriteAttributeString("time", entry.TimeGenerated.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture));
                        xmlWriter.WriteAttributeString("type", entry.EntryType.ToString());
                        xmlWriter.WriteAttributeString("source", entry.Source);
                        xmlWriter.WriteAttributeString("id", entry.InstanceId.ToString(CultureInfo.InvariantCulture));
                        // The message goes into CDATA, so characters such as < or & in it need no
                        // escaping.
                        xmlWriter.WriteCData(entry.Message);
                        xmlWriter.WriteEndElement();
                    }
                    xmlWriter.WriteEndElement();
                }
            });
        }

        /// <summary>
        /// Writes the operating system's description of the machine to systeminformation.txt (the
        /// output of systeminfo on Windows; the kernel, the distribution, the processors, the
        /// memory and the file systems elsewhere); returns its path, or null when the store
        /// directory is missing.
        /// </summary>
        public string GetSystemInformation()
        {
            return WriteReportToStorage("systeminformation.txt", writer =>
            {
                // On Windows, the output of systeminfo is the whole report and the lambda returns
                // early. The command list below runs on every other platform.
                if (EnvironmentInfo.IsWindowsPlatform())
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo("systeminfo");
                    startInfo.UseShellExecute = false;
                    startInfo.RedirectStandardOutput = true;
                    startInfo.CreateNoWindow = true;
                    using (Process process = Process.Start(startInfo))
                    {
                        // Standard output is read to the end before WaitForExit. Waiting first
                        // could block for good once the redirected output filled the pipe buffer.
                        writer.Write(process.StandardOutput.ReadToEnd());
                        process.WaitForExit();
                    }
                    return;
                }

                // Each command is preceded by a line made of "# " and the command itself, so uname
                // -a output is headed by # uname -a. This keeps the six outputs apart in one text
                // file.
                foreach (string command in new string[] { "uname -a", "cat /etc/os-release", "uptime", "cat /proc/cpuinfo", "cat /proc/meminfo", "df -h" })
                {
                    writer.WriteLine("# " + command);
                    writer.WriteLine(LinuxHelper.ExecuteLinuxCommand(command));
                }
            });
        }

        /// <summary>
        /// Writes one report file of the given name in the store, as the other reports do: the file
        /// and those of the same name older than five minutes are removed first. Returns the path,
        /// even if writing failed, or null when the store directory is missing.
        /// </summary>
        private string WriteReportToStorage(string fileName, Action<StreamWriter> write)
        {
            // Shared by the newer reports. Every file it writes lands in the same store directory
            // as the older writers' files, chosen by m_StoreId.
            DirectoryInfo ionProfileDataDirectory = EnvironmentInfo.GetPrivateDataStoreDirectory(m_StoreId, true);
            if (ionProfileDataDirectory == null)
            {
                return null;
            }

            string filepath = Path.Combine(ionProfileDataDirectory.FullName, fileName);
            try
            {
                lock (m_LockObject)
                {
                    if (File.Exists(filepath))
                    {
                        File.Delete(filepath);
                    }

                    // The sweep prefix is the file name without its extension followed by *, so
                    // profiler.xml sweeps profiler*. The target file was already deleted above, so
                    // only other files with that prefix that are older than five minutes go.
                    FileInfo[] files = ionProfileDataDirectory.GetFiles(Path.GetFileNameWithoutExtension(fileName) + "*", SearchOption.TopDirectoryOnly);
                    foreach (FileInfo fileInfo in files)
                    {
                        if (fileInfo.CreationTime.AddMinutes(5) < DateTime.Now)
                        {
                            fileInfo.Delete();
                        }
                    }

                    using (StreamWriter writer = File.CreateText(filepath))
                    {
                        // The caller's delegate writes the entire body. Any exception it throws is
                        // swallowed by the catch below, and the path is still returned.
                        write(writer);
                    }
                }
            }
            catch
            {
            }

            return filepath;
        }

        /// <summary>
        /// Builds the logs document as text instead of a file, with only the memory and persistent
        /// sections. The bootup and os flags are not looked at here, so a filter holding only those
        /// yields the empty root element.
        /// </summary>
        private string WriteLogsToMemory(LogFilter filter)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            try
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    writer.WriteLine("<altetix.logs>");
                    writer.WriteLine();

                    if (LogFilter.all == filter)
                    {
                        DumpVolatileLogs(writer);
                        DumpSystemLogs(writer);
                    }
                    else
                    {
                        if ((filter & LogFilter.memory) == LogFilter.memory)
                        {
                            DumpVolatileLogs(writer);
                        }
                        
                        if ((filter & LogFilter.persistent) == LogFilter.persistent)
                        {
                            DumpSystemLogs(writer);
                        }
                    }

                    writer.WriteLine();
                    writer.Write("</altetix.logs>");
                    writer.WriteLine();
                    // Flush pushes the writer's buffered text into the stream, and the seek
                    // rewinds it. Without both, the reader would start at the end and return an
                    // empty string.
                    writer.Flush();
                    stream.Seek(0, SeekOrigin.Begin);

                    using (StreamReader reader = new StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch
            {
            }

            // Any exception while building the text gives an empty string rather than a partial
            // document.
            return string.Empty;
        }

        /// <summary>
        /// Writes logs.xml and returns its path. The result is null only when the store directory
        /// is missing; otherwise the path comes back whether or not writing succeeded.
        /// </summary>
        private string WriteLogsToStorage(LogFilter filter)
        {
            DirectoryInfo ionProfileDataDirectory = EnvironmentInfo.GetPrivateDataStoreDirectory(m_StoreId, true);
            if (ionProfileDataDirectory == null)
            {
                return null;
            }


            string filepath = Path.Combine(ionProfileDataDirectory.FullName, "logs.xml");

            using (IonStopWatch stopwatch = IonStopWatch.StartNew("WriteLogsToStorage"))
            {

                //Keep the logs.xml file around for 5 minutes or more
                BoardInfoMacAddress macAddress = new BoardInfoMacAddress();
                BoardInfoWrapper.GetMacAddress(BoardInfoBoard.BOARDINFO_BOARD0, BoardInfoCpu.BOARDINFO_CPU0, BoardInfoNetIf.BOARDINFO_NETIF_ETH0, ref macAddress);

                try
                {
                    lock (m_LockObject)
                    {
                        if (File.Exists(filepath))
                        {
                            File.Delete(filepath);
                        }

                        // Same five-minute sweep as the other writers, with the prefix logs*. A
                        // file created 6 minutes ago is removed, one created 2 minutes ago is
                        // kept.
                        FileInfo[] files = ionProfileDataDirectory.GetFiles("logs*", SearchOption.TopDirectoryOnly);
                        foreach (FileInfo fileInfo in files)
                        {
                            if (fileInfo.CreationTime.AddMinutes(5) < DateTime.Now)
                            {
                                fileInfo.Delete();
                            }
                        }

                        using (StreamWriter writer = File.CreateText(filepath))
                        {
                            writer.WriteLine("<altetix.logs>");
                            writer.WriteLine();

                            // The all value writes four sections in a fixed order (bootup, memory,
                            // persistent, os) and marks each on the stopwatch. Any other value is
                            // read as flags, so memory | os writes the memory section and then os,
                            // with no stopwatch checkpoints.
                            if (LogFilter.all == filter)
                            {
                                DumpBootupLogs(writer);
                                stopwatch.Elapsed("DumpBootupLogs");

                                DumpVolatileLogs(writer);
                                stopwatch.Elapsed("DumpVolatileLogs");

                                DumpSystemLogs(writer);
                                stopwatch.Elapsed("DumpSystemLogs");

                                DumpOSLogs(writer);
                                stopwatch.Elapsed("DumpOSLogs");
                            }
                            else
                            {
                                if ((filter & LogFilter.bootup) == LogFilter.bootup)
                                {
                                    DumpBootupLogs(writer);
                                }

                                if ((filter & LogFilter.memory) == LogFilter.memory)
                                {
                                    DumpVolatileLogs(writer);
                                }
                                
                                if ((filter & LogFilter.persistent) == LogFilter.persistent)
                                {
                                    DumpSystemLogs(writer);
                                }

                                if ((filter & LogFilter.os) == LogFilter.os)
                                {
                                    DumpOSLogs(writer);
                                }
                            }

                            writer.WriteLine();
                            writer.Write("</altetix.logs>");
                            writer.WriteLine();
                        }
                    }
                }
                catch
                {
                }
            }

            return filepath;
        }

        /// <summary>
        /// Writes deviceinfo.xml. The all value puts the hardware section before the application
        /// one; otherwise each section whose flag is set is written, in that same order.
        /// </summary>
        private string WriteDeviceInfoToStorage(DeviceInfoFilter filter)
        {
            DirectoryInfo ionProfileDataDirectory = EnvironmentInfo.GetPrivateDataStoreDirectory(m_StoreId, true);
            if (ionProfileDataDirectory == null)
            {
                return null;
            }

            string filepath = Path.Combine(ionProfileDataDirectory.FullName, "deviceinfo.xml");

            using (IonStopWatch stopwatch = IonStopWatch.StartNew("WriteDeviceInfoToStorage"))
            {
                //Keep the deviceinfo.xml file around for 5 minutes or more
                BoardInfoMacAddress macAddress = new BoardInfoMacAddress();
                BoardInfoWrapper.GetMacAddress(BoardInfoBoard.BOARDINFO_BOARD0, BoardInfoCpu.BOARDINFO_CPU0, BoardInfoNetIf.BOARDINFO_NETIF_ETH0, ref macAddress);

                try
                {
                    lock (m_LockObject)
                    {
                        if (File.Exists(filepath))
                        {
                            File.Delete(filepath);
                        }

                        FileInfo[] files = ionProfileDataDirectory.GetFiles("deviceinfo*", SearchOption.TopDirectoryOnly);
                        foreach (FileInfo fileInfo in files)
                        {
                            if (fileInfo.CreationTime.AddMinutes(5) < DateTime.Now)
                            {
                                fileInfo.Delete();
                            }
                        }

                        using (StreamWriter writer = File.CreateText(filepath))
                        {
                            writer.WriteLine("<altetix.deviceinfo>");
                            writer.WriteLine();

                            // Only the all branch records stopwatch checkpoints; the flag branch
                            // writes the same sections untimed.
                            if (DeviceInfoFilter.all == filter)
                            {
                                DumpDeviceInfoHardware(writer);
                                stopwatch.Elapsed("DumpDeviceInfoHardware");

                                DumpDeviceInfoApplication(writer);
                                stopwatch.Elapsed("DumpDeviceInfoApplication");
                            }
                            else
                            {
                                if ((filter & DeviceInfoFilter.hardware) == DeviceInfoFilter.hardware)
                                {
                                    DumpDeviceInfoHardware(writer);
                                }

                                if ((filter & DeviceInfoFilter.application) == DeviceInfoFilter.application)
                                {
                                    DumpDeviceInfoApplication(writer);
                                }
                            }

                            writer.WriteLine();
                            writer.Write("</altetix.deviceinfo>");
                            writer.WriteLine();
                        }
                    }
                }
                catch
                {
                }
            }

            return filepath;
        }

        /// <summary>
        /// Gives the same section choice as WriteDeviceInfoToStorage, but returns the document as
        /// text. Any exception gives string.Empty.
        /// </summary>
        private string WriteDeviceInfoToMemory(DeviceInfoFilter filter)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            try
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    writer.WriteLine("<altetix.deviceinfo>");
                    writer.WriteLine();

                    if (DeviceInfoFilter.all == filter)
                    {
                        DumpDeviceInfoHardware(writer);
                        DumpDeviceInfoApplication(writer);
                    }
                    else
                    {
                        if ((filter & DeviceInfoFilter.hardware) == DeviceInfoFilter.hardware)
                        {
                            DumpDeviceInfoHardware(writer);
                        }

                        if ((filter & DeviceInfoFilter.application) == DeviceInfoFilter.application)
                        {
                            DumpDeviceInfoApplication(writer);
                        }
                    }

                    writer.WriteLine();
                    writer.Write("</altetix.deviceinfo>");
                    writer.WriteLine();
                    writer.Flush();
                    stream.Seek(0, SeekOrigin.Begin);
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// Writes statistics.xml. For all, the recorded section comes before the instance one, and
        /// both receive the same category and element filters.
        /// </summary>
        private string WriteStatisticToStorage(StatisticFilter filter, string[] category, string[] elementFilter)
        {
            DirectoryInfo ionProfileDataDirectory = EnvironmentInfo.GetPrivateDataStoreDirectory(m_StoreId, true);
            if (ionProfileDataDirectory == null)
            {
                return null;
            }

            string filepath = Path.Combine(ionProfileDataDirectory.FullName, "statistics.xml");

            using (IonStopWatch stopwatch = IonStopWatch.StartNew("WriteStatisticToStorage"))
            {
                //Keep the statistics.xml file around for 5 minutes or more
                BoardInfoMacAddress macAddress = new BoardInfoMacAddress();
                BoardInfoWrapper.GetMacAddress(BoardInfoBoard.BOARDINFO_BOARD0, BoardInfoCpu.BOARDINFO_CPU0, BoardInfoNetIf.BOARDINFO_NETIF_ETH0, ref macAddress);

                try
                {
                    lock (m_LockObject)
                    {
                        if (File.Exists(filepath))
                        {
                            File.Delete(filepath);
                        }

                        FileInfo[] files = ionProfileDataDirectory.GetFiles("statistics*", SearchOption.TopDirectoryOnly);
                        foreach (FileInfo fileInfo in files)
                        {
                            if (fileInfo.CreationTime.AddMinutes(5) < DateTime.Now)
                            {
                                fileInfo.Delete();
                            }
                        }

                        using (StreamWriter writer = File.CreateText(filepath))
                        {
                            writer.WriteLine("<altetix.statistics>");
                            writer.WriteLine();

                            if (StatisticFilter.all == filter)
                            {
                                DumpRecordedStatistics(writer, category, elementFilter);
                                DumpInstanceStatistics(writer, category, elementFilter);
                            }
                            else
                            {
                                if ((filter & StatisticFilter.recorded) == StatisticFilter.recorded)
                                {
                                    DumpRecordedStatistics(writer, category, elementFilter);
                                }

                                if ((filter & StatisticFilter.instance) == StatisticFilter.instance)
                                {
                                    DumpInstanceStatistics(writer, category, elementFilter);
                                }
                            }

                            writer.WriteLine();
                            writer.Write("</altetix.statistics>");
                            writer.WriteLine();
                        }
                    }
                }
                catch
                {
                }
            }

            return filepath;
        }

        /// <summary>
        /// The returned text holds only instance statistics. The all value, or any filter with the
        /// instance flag, writes that section, while the recorded flag alone gives the empty root
        /// element.
        /// </summary>
        private string WriteStatisticToMemory(StatisticFilter filter, string[] category, string[] elementFilter)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            try
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    writer.WriteLine("<altetix.statistics>");
                    writer.WriteLine();

                    if (StatisticFilter.all == filter)
                    {
                        DumpInstanceStatistics(writer, category, elementFilter);
                    }
                    else if ((filter & StatisticFilter.instance) == StatisticFilter.instance)
                    {
                        DumpInstanceStatistics(writer, category, elementFilter);
                    }

                     writer.WriteLine();
                     writer.Write("</altetix.statistics>");
                     writer.WriteLine();
                     writer.Flush();
                     stream.Seek(0, SeekOrigin.Begin);

                     using (StreamReader reader = new StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// Writes configuration.xml. For all, the memory configuration comes before the persistent
        /// one and each is timed on the stopwatch; otherwise the set flags choose the sections.
        /// </summary>
        private string WriteConfigurationToStorage(ConfigurationFilter filter)
        {
            DirectoryInfo ionProfileDataDirectory = EnvironmentInfo.GetPrivateDataStoreDirectory(m_StoreId, true);
            if (ionProfileDataDirectory == null)
            {
                return null;
            }

            string filepath = Path.Combine(ionProfileDataDirectory.FullName, "configuration.xml");

            using (IonStopWatch stopwatch = IonStopWatch.StartNew("WriteConfigurationToStorage"))
            {
                //Keep the configuration.xml file around for 5 minutes or more
                BoardInfoMacAddress macAddress = new BoardInfoMacAddress();
                BoardInfoWrapper.GetMacAddress(BoardInfoBoard.BOARDINFO_BOARD0, BoardInfoCpu.BOARDINFO_CPU0, BoardInfoNetIf.BOARDINFO_NETIF_ETH0, ref macAddress);

                try
                {
                    lock (m_LockObject)
                    {
                        if (File.Exists(filepath))
                        {
                            File.Delete(filepath);
                        }

                        FileInfo[] files = ionProfileDataDirectory.GetFiles("configuration*", SearchOption.TopDirectoryOnly);
                        foreach (FileInfo fileInfo in files)
                        {
                            if (fileInfo.CreationTime.AddMinutes(5) < DateTime.Now)
                            {
                                fileInfo.Delete();
                            }
                        }

                        using (StreamWriter writer = File.CreateText(filepath))
                        {
                            writer.WriteLine("<altetix.configuration>");
                            writer.WriteLine();

                            if (ConfigurationFilter.all == filter)
                            {
                                DumpMemoryConfiguration(writer);
                                stopwatch.Elapsed("DumpMemoryConfiguration");

                                DumpPersistentConfiguration(writer);
                                stopwatch.Elapsed("DumpPersistentConfiguration");
                            }
                            else
                            {
                                if ((filter & ConfigurationFilter.memory) == ConfigurationFilter.memory)
                                {
                                    DumpMemoryConfiguration(writer);
                                }

                                if ((filter & ConfigurationFilter.persistent) == ConfigurationFilter.persistent)
                                {
                                    DumpPersistentConfiguration(writer);
                                }
                            }

                            writer.WriteLine();
                            writer.Write("</altetix.configuration>");
                            writer.WriteLine();
                        }
                    }
                }
                catch
                {
                }
            }

            return filepath;
        }

        /// <summary>
        /// Gives the same section choice as WriteConfigurationToStorage, returned as text. Any
        /// exception gives string.Empty.
        /// </summary>
        private string WriteConfigurationToMemory(ConfigurationFilter filter)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            try
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    writer.WriteLine("<altetix.configuration>");
                    writer.WriteLine();

                    if (ConfigurationFilter.all == filter)
                    {
                        DumpMemoryConfiguration(writer);
                        DumpPersistentConfiguration(writer);
                    }
                    else
                    {
                        if ((filter & ConfigurationFilter.memory) == ConfigurationFilter.memory)
                        {
                            DumpMemoryConfiguration(writer);
                        }

                        if ((filter & ConfigurationFilter.persistent) == ConfigurationFilter.persistent)
                        {
                            DumpPersistentConfiguration(writer);
                        }
                    }

                    writer.WriteLine();
                    writer.Write("</altetix.configuration>");
                    writer.WriteLine();
                    writer.Flush();
                    stream.Seek(0, SeekOrigin.Begin);
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// Each Dump*Logs method wraps one trace destination's export in a pair of tags with blank
        /// lines around them. Here the Bootup destination becomes bootup.logs.
        /// </summary>
        private void DumpBootupLogs(StreamWriter writer)
        {
            writer.WriteLine();
            writer.WriteLine("<bootup.logs>");
            writer.WriteLine();
            IonLogger.GetInstance().ExportLogs(writer, TraceDestination.Bootup, string.Empty);
            writer.WriteLine();
            writer.WriteLine("</bootup.logs>");
            writer.WriteLine();
        }

        /// <summary>
        /// The System trace destination is tagged persistent.logs, the section chosen by the
        /// persistent filter flag.
        /// </summary>
        private void DumpSystemLogs(StreamWriter writer)
        {
            writer.WriteLine();
            writer.WriteLine("<persistent.logs>");
            writer.WriteLine();
            IonLogger.GetInstance().ExportLogs(writer, TraceDestination.System, string.Empty);
            writer.WriteLine();
            writer.WriteLine("</persistent.logs>");
            writer.WriteLine();
        }

        /// <summary>
        /// The Volatile trace destination is tagged memory.logs, the section chosen by the memory
        /// filter flag.
        /// </summary>
        private void DumpVolatileLogs(StreamWriter writer)
        {
            writer.WriteLine();
            writer.WriteLine("<memory.logs>");
            writer.WriteLine();
            IonLogger.GetInstance().ExportLogs(writer, TraceDestination.Volatile, string.Empty);
            writer.WriteLine();
            writer.WriteLine("</memory.logs>");
            writer.WriteLine();
        }

        /// <summary>
        /// The audit section is the export of the UserAccess trace destination. Only GetAudit with
        /// the all filter calls it.
        /// </summary>
        private void DumpAudit(StreamWriter writer)
        {
            writer.WriteLine();
            writer.WriteLine("<audit>");
            writer.WriteLine();
            IonLogger.GetInstance().ExportLogs(writer, TraceDestination.UserAccess, string.Empty);
            writer.WriteLine();
            writer.WriteLine("</audit>");
            writer.WriteLine();
        }

        /// <summary>
        /// WriteTo always receives the instance flag alone, whatever filter the caller was given,
        /// so this section never holds recorded statistics.
        /// </summary>
        private void DumpInstanceStatistics(StreamWriter writer, string[] category, string[] elementFilter)
        {
            writer.WriteLine();
            writer.WriteLine("<statistics.instance>");
            StatisticManager.GetInstance().WriteTo(writer, StatisticFilter.instance, category, elementFilter);
            writer.WriteLine("</statistics.instance>");
            writer.WriteLine();
        }

        /// <summary>
        /// WriteTo always receives the recorded flag alone, so this section holds only recorded
        /// statistics, filtered by the same category and element arrays.
        /// </summary>
        private void DumpRecordedStatistics(StreamWriter writer, string[] category, string[] elementFilter)
        {
            writer.WriteLine();
            writer.WriteLine("<statistics.recorded>");
            StatisticManager.GetInstance().WriteTo(writer, StatisticFilter.recorded, category, elementFilter);
            writer.WriteLine("</statistics.recorded>");
            writer.WriteLine();
        }

        /// <summary>
        /// This section reads no files: ServiceManager writes the live configuration straight into
        /// the writer between the tags.
        /// </summary>
        private void DumpMemoryConfiguration(StreamWriter writer)
        {
            writer.WriteLine();
            writer.WriteLine("<configuration.memory>");
            ServiceManager.GetInstance().ExportConfiguration(writer, true);
            writer.WriteLine("</configuration.memory>");
            writer.WriteLine();
        }

        /// <summary>
        /// Copies the database directory's .xml files into configuration.file elements, then any
        /// .corrupted files into configuration.file.corrupted elements. With no database directory,
        /// it writes an element carrying error="database_not_found" and stops.
        /// </summary>
        private void DumpPersistentConfiguration(StreamWriter writer)
        {
            writer.WriteLine();

            DirectoryInfo databaseDirectory = EnvironmentInfo.GetDatabaseDirectory();
            if (databaseDirectory == null)
            {
                writer.WriteLine("<configuration.persistent error=\"database_not_found\">");
                writer.WriteLine("</configuration.persistent>");
                return;
            }

            // Both lists are taken before anything is written, and they come from the top of the
            // database directory only.
            FileInfo[] corrupted = databaseDirectory.GetFiles("*.corrupted");
            FileInfo[] persisted = databaseDirectory.GetFiles("*.xml");

            writer.WriteLine("<configuration.persistent>");
            // One buffer of 128 × 1024 = 131072 characters is reused for every file copied below.
            char[] buffer = new char[128 * 1024];
            // Dump persisted config files
            foreach (FileInfo info in persisted)
            {
                writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "<configuration.file filename=\"{0}\">", info.Name));
                using (StreamReader reader = File.OpenText(info.FullName))
                {
                    // The first line of each file is read and thrown away, so only the lines after
                    // it are copied. A file of a single line adds nothing between its tags.
                    reader.ReadLine();
                    while (!reader.EndOfStream)
                    {
                        // ReadBlock fills up to the buffer size and returns the count read, and
                        // only that many characters are written. A 300000-character remainder
                        // takes three passes: 131072, 131072 and 37856.
                        int read = reader.ReadBlock(buffer, 0, buffer.Length);
                        writer.Write(buffer, 0, read);
                    }
                }
                writer.WriteLine("</configuration.file>");
            }

            // Dump corrupted config files
            if (corrupted.Length > 0)
            {
                foreach (FileInfo info in corrupted)
                {
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture,
                        "<configuration.file.corrupted filename=\"{0}\">", info.Name));
                    // Corrupted files go inside CDATA, so their text is copied as character data
                    // instead of being read as part of the report's markup.
                    writer.Write("<![CDATA[");
                    using (StreamReader reader = File.OpenText(info.FullName))
                    {
                        reader.ReadLine();
                        while (!reader.EndOfStream)
                        {
                            int read = reader.ReadBlock(buffer, 0, buffer.Length);
                            writer.Write(buffer, 0, read);
                        }
                    }
                    writer.Write("]]>");
                    writer.WriteLine("</configuration.file.corrupted>");
                }
            }

            writer.WriteLine("</configuration.persistent>");
            writer.WriteLine();
        }

        /// <summary>
        /// Writes an os.logs element. On Unix it holds the output of dmesg and logread, each in its
        /// own os.log element tagged with its command; on other platforms the element is left
        /// empty.
        /// </summary>
        private void DumpOSLogs(StreamWriter writer)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.OmitXmlDeclaration = true;
            settings.NewLineOnAttributes = false;

            // Disposing this XmlWriter flushes into writer and leaves writer open, because
            // CloseOutput is false by default. WriteLogsToStorage can then add its closing root
            // tag.
            using (XmlWriter xmlWriter = XmlWriter.Create(writer, settings))
            {
                xmlWriter.WriteStartElement("os.logs");

                if (EnvironmentInfo.IsUnixPlatform())
                {
                    xmlWriter.WriteStartElement("os.log");
                    xmlWriter.WriteAttributeString("command", "dmesg");

                    string message = LinuxHelper.ExecuteLinuxCommand("dmesg");
                    xmlWriter.WriteCData(message);

                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement("os.log");
                    xmlWriter.WriteAttributeString("command", "logread");

                    message = LinuxHelper.ExecuteLinuxCommand("logread");
                    xmlWriter.WriteCData(message);

                    xmlWriter.WriteEndElement();
                }

                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the deviceinfo.application element. It holds process and time attributes, a
        /// device.information block for boards, CPUs, product, MAC addresses and versions, loaded
        /// modules on Windows, the thread manager dump, and per-platform command outputs. Any
        /// exception is logged, and the element may stop partway.
        /// </summary>
        private void DumpDeviceInfoApplication(StreamWriter writer)
        {
            try
            {
                Process currentProcess = Process.GetCurrentProcess();
                GC.Collect();

                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.OmitXmlDeclaration = true;
                settings.NewLineOnAttributes = false;
                using (XmlWriter xmlWriter = XmlWriter.Create(writer, settings))
                {
                    xmlWriter.WriteStartElement("deviceinfo.application");
                    // Both times use the F pattern of the current culture, so their text depends
                    // on the culture the process runs under. The generated time is UTC.
                    xmlWriter.WriteAttributeString("device.started", ConfigurationSettings.GetInstance().Started.ToString("F"));
                    xmlWriter.WriteAttributeString("date.time.generated", DateTime.UtcNow.ToString("F"));
                    xmlWriter.WriteAttributeString("process.id", currentProcess.Id.ToString());

                    xmlWriter.WriteStartElement("device.information");
                    BoardInfoString productSerialNumberString = new BoardInfoString();
                    BoardInfoString productName = new BoardInfoString();
                    BoardInfoString productionDate = new BoardInfoString();
                    BoardInfoMacAddress macAddress0 = new BoardInfoMacAddress();
                    BoardInfoMacAddress macAddress1 = new BoardInfoMacAddress();
                    BoardInfoMacAddress macAddress2 = new BoardInfoMacAddress();
                    BoardInfoMacAddress macAddresswls0 = new BoardInfoMacAddress();
                    BoardInfoMacAddress macAddresswls1 = new BoardInfoMacAddress();
                    BoardInfoMacAddress macAddresswls2 = new BoardInfoMacAddress();
                    BoardInfoString bootLoaderVersionString = new BoardInfoString();
                    UInt32 bootLoaderVersion = 0;
                    BoardInfoCpuType localCpuType = BoardInfoCpuType.BOARDINFO_CPU_TYPE_INVALID;
                    BoardInfoMacAddress emptyMac = new BoardInfoMacAddress();
                    // A zero-filled address of the full length. It serves only as the text that
                    // each interface address is compared with below.
                    emptyMac.data = new byte[BoardInfoMacAddress.BOARDINFO_MACADDRESS_LEN];

                    BoardInfoWrapper.GetProductName(ref productName);
                    UInt32 fwBuild = BoardInfoWrapper.GetFirmwareBuild();
                    Version fwVersion = BoardInfoWrapper.GetFirmwareVersion();
                    BoardInfoWrapper.GetMacAddress(BoardInfoBoard.BOARDINFO_BOARD0, BoardInfoCpu.BOARDINFO_CPU0, BoardInfoNetIf.BOARDINFO_NETIF_ETH0, ref macAddress0);
                    BoardInfoWrapper.GetMacAddress(BoardInfoBoard.BOARDINFO_BOARD0, BoardInfoCpu.BOARDINFO_CPU0, BoardInfoNetIf.BOARDINFO_NETIF_ETH1, ref macAddress1);
                    BoardInfoWrapper.GetMacAddress(BoardInfoBoard.BOARDINFO_BOARD0, BoardInfoCpu.BOARDINFO_CPU0, BoardInfoNetIf.BOARDINFO_NETIF_ETH2, ref macAddress2);
                    BoardInfoWrapper.GetMacAddress(BoardInfoBoard.BOARDINFO_BOARD0, BoardInfoCpu.BOARDINFO_CPU0, BoardInfoNetIf.BOARDINFO_NETIF_WLS0, ref macAddresswls0);
                    BoardInfoWrapper.GetMacAddress(BoardInfoBoard.BOARDINFO_BOARD0, BoardInfoCpu.BOARDINFO_CPU0, BoardInfoNetIf.BOARDINFO_NETIF_WLS1, ref macAddresswls1);
                    BoardInfoWrapper.GetMacAddress(BoardInfoBoard.BOARDINFO_BOARD0, BoardInfoCpu.BOARDINFO_CPU0, BoardInfoNetIf.BOARDINFO_NETIF_WLS2, ref macAddresswls2);

                    // Board indexes 0 to 7 are cast to BoardInfoBoard, and only boards reported
                    // present get an element. Its name is board. followed by the enum name, or by
                    // the number when the value has no name.
                    for (uint i = 0; i < 8u; i++)
                    {
                        BoardInfoBoard curBoard = (BoardInfoBoard)i;

                        if (BoardInfoWrapper.IsBoardPresent(curBoard))
                        {
                            // The same string holders are refilled for each present board, so each
                            // board element gets the values just read for that board.
                            BoardInfoWrapper.GetBoardSerialNumberString(curBoard, ref productSerialNumberString);
                            BoardInfoWrapper.GetBoardProductionDate(curBoard, ref productionDate);

                            xmlWriter.WriteStartElement(string.Format(CultureInfo.InvariantCulture, "board.{0}", curBoard.ToString()));

                            xmlWriter.WriteStartElement("board.production.date");
                            xmlWriter.WriteValue(productionDate.ToString());
                            xmlWriter.WriteEndElement();

                            xmlWriter.WriteStartElement("board.version");
                            xmlWriter.WriteValue(BoardInfoWrapper.GetBoardVersion(curBoard).ToString());
                            xmlWriter.WriteEndElement();

                            xmlWriter.WriteStartElement("board.serialnumber");
                            xmlWriter.WriteValue(productSerialNumberString.ToString());
                            xmlWriter.WriteEndElement();

                            // For each present board, CPU indexes 0 to 7 are probed the same way.
                            // Each present CPU gets a cpu. element with its bootloader version,
                            // bootloader date and CPU type.
                            for (uint j = 0; j < 8u; j++)
                            {
                                BoardInfoBoardCpuInfo curBoardCpuInfo = new BoardInfoBoardCpuInfo(curBoard, (BoardInfoCpu)j);

                                if (BoardInfoWrapper.IsCpuPresent(curBoardCpuInfo))
                                {
                                    BoardInfoCpu curCpu = (BoardInfoCpu)j;
                                    BoardInfoBoardCpuInfo curBoardCpuInfos = new BoardInfoBoardCpuInfo(curBoard, curCpu);

                                    bootLoaderVersion = BoardInfoWrapper.GetBootLoaderVersion(curBoardCpuInfos);
                                    BoardInfoWrapper.GetBootLoaderDate(curBoardCpuInfos, ref bootLoaderVersionString);
                                    localCpuType = BoardInfoWrapper.GetCpuType(curBoardCpuInfos);

                                    xmlWriter.WriteStartElement(string.Format(CultureInfo.InvariantCulture, "cpu.{0}", curCpu.ToString()));

                                    xmlWriter.WriteStartElement("bootloader.version");
                                    xmlWriter.WriteValue(bootLoaderVersion);
                                    xmlWriter.WriteEndElement();

                                    xmlWriter.WriteStartElement("bootloader.date");
                                    xmlWriter.WriteValue(bootLoaderVersionString.ToString());
                                    xmlWriter.WriteEndElement();

                                    xmlWriter.WriteStartElement("cpu.type");
                                    xmlWriter.WriteValue(localCpuType.ToString());
                                    xmlWriter.WriteEndElement();

                                    xmlWriter.WriteEndElement();
                                }
                            }

                            xmlWriter.WriteEndElement();
                        }
                    }

                    xmlWriter.WriteStartElement("company");
                    xmlWriter.WriteValue(BoardInfoWrapper.GetOemId().ToString());
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement("product.name");
                    xmlWriter.WriteValue(productName.ToString());
                    xmlWriter.WriteEndElement();

                    // An address element is written only when its text differs from that of
                    // emptyMac. The order is eth1, eth2, eth0, then wls0 to wls2.
                    if (emptyMac.ToString().CompareTo(macAddress1.ToString()) != 0)
                    {
                        xmlWriter.WriteStartElement(@"mac.address.eth1");
                        xmlWriter.WriteValue(macAddress1.ToString());
                        xmlWriter.WriteEndElement();
                    }

                    if (emptyMac.ToString().CompareTo(macAddress2.ToString()) != 0)
                    {
                        xmlWriter.WriteStartElement(@"mac.address.eth2");
                        xmlWriter.WriteValue(macAddress2.ToString());
                        xmlWriter.WriteEndElement();
                    }

                    if (emptyMac.ToString().CompareTo(macAddress0.ToString()) != 0)
                    {
                        xmlWriter.WriteStartElement(@"mac.address.eth0");
                        xmlWriter.WriteValue(macAddress0.ToString());
                        xmlWriter.WriteEndElement();
                    }

                    if (emptyMac.ToString().CompareTo(macAddresswls0.ToString()) != 0)
                    {
                        xmlWriter.WriteStartElement(@"mac.address.wls0");
                        xmlWriter.WriteValue(macAddresswls0.ToString());
                        xmlWriter.WriteEndElement();
                    }

                    if (emptyMac.ToString().CompareTo(macAddresswls1.ToString()) != 0)
                    {
                        xmlWriter.WriteStartElement(@"mac.address.wls1");
                        xmlWriter.WriteValue(macAddresswls1.ToString());
                        xmlWriter.WriteEndElement();
                    }

                    if (emptyMac.ToString().CompareTo(macAddresswls2.ToString()) != 0)
                    {
                        xmlWriter.WriteStartElement(@"mac.address.wls2");
                        xmlWriter.WriteValue(macAddresswls2.ToString());
                        xmlWriter.WriteEndElement();
                    }


                    xmlWriter.WriteStartElement(@"cpld.versions");
                    // Convert.ToString(value, 16) gives lowercase hex without padding, so PadLeft
                    // makes 5 into 0x05 and 171 into 0xab.
                    xmlWriter.WriteValue("0x" + Convert.ToString(m_CPLDVer, 16).PadLeft(2, '0'));
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement("firmware.build");
                    xmlWriter.WriteValue(fwBuild.ToString());
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement("firmware.version");
                    xmlWriter.WriteValue(fwVersion.ToString());
                    xmlWriter.WriteEndElement();

                    // On Unix, uname -a output goes inside device.information, and only when the
                    // command returned text.
                    if (EnvironmentInfo.IsUnixPlatform())
                    {
                        string execName = "uname -a";
                        string execResult = LinuxHelper.ExecuteLinuxCommand(execName);

                        if (execResult != null && execResult.Length > 0)
                        {
                            WriteCommand(xmlWriter, execName, execResult);
                        }
                    }

                    // Closes device.information. Everything after this is written directly under
                    // deviceinfo.application.
                    xmlWriter.WriteEndElement();

                    // Loaded modules are listed only off Unix, with each module's name and its
                    // memory size in bytes.
                    if (!EnvironmentInfo.IsUnixPlatform())
                    {
                        xmlWriter.WriteStartElement("modules");
                        foreach (ProcessModule module in currentProcess.Modules)
                        {
                            xmlWriter.WriteStartElement(@"module");
                            xmlWriter.WriteAttributeString("name", module.ModuleName);
                            xmlWriter.WriteAttributeString("memory.size", module.ModuleMemorySize.ToString());
                            xmlWriter.WriteEndElement();
                        }

                        xmlWriter.WriteEndElement();
                    }

                    xmlWriter.WriteStartElement("thread.manager");
                    // A failure while dumping the thread manager is swallowed. That leaves an
                    // empty thread.manager element and lets the rest of the report be written.
                    try
                    {
                        xmlWriter.WriteCData(ThreadManager.GetInstance().ToString());
                    }
                    catch
                    {
                    }
                    xmlWriter.WriteEndElement();

                    if (EnvironmentInfo.IsUnixPlatform())
                    {
                        string execName = "cat /proc/meminfo";
                        // meminfo is read through ReadProcessFile rather than by running cat, but
                        // the output is still labelled cat /proc/meminfo.
                        string execResult = LinuxHelper.ReadProcessFile(0, "meminfo");

                        if (execResult != null && execResult.Length > 0)
                        {
                            WriteCommand(xmlWriter, execName, execResult);
                        }

                        // Each command's output is added only when it is non-empty, so a command
                        // that returns nothing leaves no element at all.
                        execName = "ps";
                        execResult = LinuxHelper.ExecuteLinuxCommand(execName);
                        if (execResult != null && execResult.Length > 0)
                        {
                            WriteCommand(xmlWriter, execName, execResult);
                        }

                        execName = "ip addr show";
                        execResult = LinuxHelper.ExecuteLinuxCommand(execName);
                        if (execResult != null && execResult.Length > 0)
                        {
                            WriteCommand(xmlWriter, execName, execResult);
                        }

                        execName = "ip route list";
                        execResult = LinuxHelper.ExecuteLinuxCommand(execName);
                        if (execResult != null && execResult.Length > 0)
                        {
                            WriteCommand(xmlWriter, execName, execResult);
                        }

                        execName = "arp -a";
                        execResult = LinuxHelper.ExecuteLinuxCommand(execName);
                        if (execResult != null && execResult.Length > 0)
                        {
                            WriteCommand(xmlWriter, execName, execResult);
                        }
                    }
                    else
                    {
                        Process[] processes = Process.GetProcesses();
                        // running.processes is written only when at least one process was
                        // returned. All lines go into one CDATA block, each ending in CRLF.
                        if (processes.Length > 0)
                        {
                            StringBuilder results = new StringBuilder();
                            foreach (Process ps in processes)
                            {
                                // Any process named Idle, in any letter case, is skipped.
                                if (0 != string.Compare(ps.ProcessName, "Idle", true))
                                {
                                    try
                                    {
                                        // The start time uses dots between hours, minutes and
                                        // seconds. If building the line throws, for example when
                                        // StartTime or TotalProcessorTime cannot be read, it is
                                        // retried with fixed zero placeholders for those two
                                        // fields.
                                        results.AppendFormat("Process: {0}, Id: {1}, Start: {2}, Processor Time: {3}, Threads: {4}, Handles: {5}, Virtual Memory: {6}, Peek Virtual Memory: {7}\r\n",
                                                    ps.ProcessName,
                                                    ps.Id,
                                                    ps.StartTime.ToString("yyyy-MM-ddTHH.mm.ss.fff"),
                                                    ps.TotalProcessorTime,
                                                    ps.Threads.Count,
                                                    ps.HandleCount,
                                                    ps.VirtualMemorySize64,
                                                    ps.PeakVirtualMemorySize64);
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            results.AppendFormat("Process: {0}, Id: {1}, Start: {2}, Processor Time: {3}, Threads: {4}, Handles: {5}, Virtual Memory: {6}, Peek Virtual Memory: {7}\r\n",
                                                        ps.ProcessName,
                                                        ps.Id,
                                                        "0000-00-00T00.00.00.000",
                                                        "00:00:00.0000000",
                                                        ps.Threads.Count,
                                                        ps.HandleCount,
                                                        ps.VirtualMemorySize64,
                                                        ps.PeakVirtualMemorySize64);
                                        }
                                        catch (Exception ex)
                                        {
                                            // Reached only when the placeholder line also throws.
                                            // The process is then logged and left out of the list.
                                            IonLogger.GetInstance().Log(TraceModule.Framework, "Error getting process info for :" + ps.ProcessName, ex);
                                        }
                                    }
                                }
                            }

                            xmlWriter.WriteStartElement("running.processes");
                            xmlWriter.WriteCData(results.ToString());
                            xmlWriter.WriteEndElement();
                        }

                        // Route table
                        string execName = "netstat -r";
                        // One start info serves both commands. The program name is the text before
                        // the first space of execName (netstat, then arp), the arguments are set
                        // separately, and the full execName labels the output.
                        ProcessStartInfo processStartInfo = new ProcessStartInfo();
                        processStartInfo.RedirectStandardOutput = true;
                        processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        processStartInfo.UseShellExecute = false;
                        processStartInfo.Arguments = "-r";
                        processStartInfo.CreateNoWindow = true;
                        processStartInfo.FileName = execName.Substring(0, execName.IndexOf(' '));
                        string result;
                        using (Process p = Process.Start(processStartInfo))
                        {
                            // Output is read to the end before WaitForExit, for the same reason as
                            // in GetSystemInformation.
                            result = p.StandardOutput.ReadToEnd();
                            p.WaitForExit();
                        }

                        if (result != null && result.Length > 0)
                        {
                            WriteCommand(xmlWriter, execName, result);
                        }

                        // Arp Table
                        execName = "arp -a";
                        processStartInfo.Arguments = "-a";
                        processStartInfo.FileName = execName.Substring(0, execName.IndexOf(' '));
                        using (Process p = Process.Start(processStartInfo))
                        {
                            result = p.StandardOutput.ReadToEnd();
                            p.WaitForExit();
                        }

                        if (result != null && result.Length > 0)
                        {
                            WriteCommand(xmlWriter, execName, result);
                        }
                    }
                    xmlWriter.WriteEndElement();
                }
            }
            catch (Exception e)
            {
                // Any exception in this method is logged here instead of reaching the report
                // writer, so the caller still writes its closing tags.
                IonLogger.GetInstance().Log(TraceModule.Framework, e);
            }
        }

        /// <summary>
        /// Writes deviceinfo.hardware. It holds a components element with count and storage
        /// attributes, and an options element naming the detected wireless options.
        /// </summary>
        private void DumpDeviceInfoHardware(StreamWriter writer)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.OmitXmlDeclaration = true;
            settings.NewLineOnAttributes = false;

            // The ALL board and ALL CPU selector is passed to each count query below.
            BoardInfoBoardCpuInfo _localBoardCpuInfo = new BoardInfoBoardCpuInfo(BoardInfoBoard.BOARDINFO_BOARD_ALL, BoardInfoCpu.BOARDINFO_CPU_ALL);

            StringBuilder optStr = new StringBuilder();
            int optCount = 0;

            // The lambda appends an option's name when that option is present, with a comma before
            // every name but the first. With both present, the text is
            // BOARDINFO_OPTION_WIFI_WIRELESS,BOARDINFO_OPTION_3G_WIRELESS.
            OptionStrBuilder builder = (BoardInfoOptions Option) =>
            {
                if (BoardInfoWrapper.IsOptionPresent(Option))
                {
                    if (optCount != 0)
                    {
                        optStr.Append(",");
                    }
                    optStr.Append(Option.ToString());
                    optCount++;
                }
            };

            builder(BoardInfoOptions.BOARDINFO_OPTION_WIFI_WIRELESS);
            builder(BoardInfoOptions.BOARDINFO_OPTION_3G_WIRELESS);

            // With neither option present, the name BOARDINFO_OPTION_NONE is written instead of an
            // empty value.
            if (optStr.Length == 0)
            {
                optStr.Append(BoardInfoOptions.BOARDINFO_OPTION_NONE);
            }

            using (XmlWriter xmlWriter = XmlWriter.Create(writer, settings))
            {
                xmlWriter.WriteStartElement("deviceinfo.hardware");

                xmlWriter.WriteStartElement("components");
                xmlWriter.WriteAttributeString("video.inputs", BoardInfoWrapper.GetVideoInputCount(_localBoardCpuInfo).ToString());
                xmlWriter.WriteAttributeString("video.outputs", BoardInfoWrapper.GetVideoOutputCount(_localBoardCpuInfo).ToString());
                xmlWriter.WriteAttributeString("audio.inputs", BoardInfoWrapper.GetAudioInputCount(_localBoardCpuInfo).ToString());
                xmlWriter.WriteAttributeString("audio.outputs", BoardInfoWrapper.GetAudioOutputCount(_localBoardCpuInfo).ToString());
                xmlWriter.WriteAttributeString("serial.ports", BoardInfoWrapper.GetSerialPortCount(_localBoardCpuInfo).ToString());
                xmlWriter.WriteAttributeString("input.pins", BoardInfoWrapper.GetNbIoInputs(_localBoardCpuInfo).ToString());
                xmlWriter.WriteAttributeString("output.pins", BoardInfoWrapper.GetNbIoOutputs(_localBoardCpuInfo).ToString());
                // Storage type and presence are queried for device 0 of the local CPU, not through
                // the ALL selector used by the counts above.
                xmlWriter.WriteAttributeString("storage.type", BoardInfoWrapper.GetStorageDeviceType(BoardInfoWrapper.GetLocalCpuId(), 0).ToString());
                xmlWriter.WriteAttributeString("storage.present", BoardInfoWrapper.IsStorageDevicePresent(BoardInfoWrapper.GetLocalCpuId(), 0).ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("options");
                xmlWriter.WriteValue(optStr.ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one command element, with the command text as an attribute and its output as
        /// CDATA. A failure writing the CDATA is swallowed, and the element is still closed.
        /// </summary>
        private void WriteCommand(XmlWriter writer, string command, string value)
        {
            writer.WriteStartElement("command");
            writer.WriteAttributeString("executed.command", command);
            try
            {
                writer.WriteCData(value);
            }
            catch
            {
            }
            writer.WriteEndElement();

        }

        /// <summary>
        /// Signature of the option-appending lambda in DumpDeviceInfoHardware.
        /// </summary>
        private delegate void OptionStrBuilder(BoardInfoOptions Option);

        /// <summary>
        /// Fixed id of the private store that holds every report file written here. Each writer
        /// passes it to GetPrivateDataStoreDirectory.
        /// </summary>
        private Guid m_StoreId = new Guid("723603C9-0A3B-4c94-BAD1-B3B12692CAF2");
        /// <summary>
        /// Held by the report writers and by the health check read. Since GetInstance hands out one
        /// instance, all of these run one at a time.
        /// </summary>
        private object m_LockObject = new object();
        /// <summary>
        /// Created by the first GetInstance call and returned by every later one.
        /// </summary>
        private static Troubleshooting m_Singleton;
        /// <summary>
        /// Static, so the value set through SetCpldVersion is seen by every instance. It is 0 until
        /// set.
        /// </summary>
        private static byte m_CPLDVer;
    }
}
