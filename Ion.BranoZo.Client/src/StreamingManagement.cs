/*
 * Counts active streams per organization, device and input in an XML file under the common
 * application data folder, and refuses a new stream once the number of streaming inputs reaches a
 * licensed maximum. A named system Mutex guards every file access across processes; the owning
 * thread can reacquire it, so methods nest calls to each other, pairing each acquisition with a
 * ReleaseMutex in a finally block. Each operation loads the file through
 * GetStreamingManagementDocument, which creates defaults and checks a stored hash of the stream
 * element, then edits the tree and writes it back through Save, which refreshes that hash.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using Ion.Framework.Helpers;

namespace Ion.BranoZo.Client.StreamingManagement
{
    /// <summary>
    /// Centralized streaming license management 
    /// </summary>
    public class StreamingManagement : IStreamingLicenseManagement
    {
        /// <summary>
        /// Raised just before GetStreamingManagementDocument throws InvalidDataException because
        /// the stored version or hash no longer matches the file contents.
        /// </summary>
        public event LicenseFileInvalid OnLicenseFileInvalid;

        /// <summary>
        /// Synchronization object
        /// </summary>
        private static object s_LockObject = new object();
        /// <summary>
        /// Instance of the Streaming management object
        /// </summary>
        private static StreamingManagement s_Instance = null;
        /// <summary>
        /// Passed as the condition of every ConsoleEx.WriteLineIf call in this class.
        /// </summary>
        private static bool s_LogConsole = false;
        /// <summary>
        /// License count written into a newly created file; at int.MaxValue the check streamCount
        /// &gt;= licenseCount is never met by any realistic number of inputs.
        /// </summary>
        private static int s_DefaultLicenseCount = int.MaxValue;
        /// <summary>
        /// Default value of the license element's remote.timeout attribute in a newly created file.
        /// </summary>
        private static int s_DefaultRemoteTimeout = 15; 

        /// <summary>
        /// Full path of the streaming.bin XML file, fixed once in the constructor.
        /// </summary>
        private string m_StreamingManagementFilePath;
        /// <summary>
        /// Named system mutex, so every process opening one with the same name serializes access to
        /// the file; .NET mutexes are owned by a thread and recursive, which the nested calls below
        /// depend on.
        /// </summary>
        private Mutex m_WaitHandle;
        /// <summary>
        /// Wait handle id
        /// </summary>
        private string m_WaitHandleId = "3332EE0B-1008-4A4E-AD18-B6DC4CFC5C73";

        /// <summary>
        /// Constructor
        /// </summary>
        private StreamingManagement()
        {
            // Created without initial ownership; the name makes it shared with any other process
            // using the same identifier.
            m_WaitHandle = new Mutex(false, m_WaitHandleId);

            {
                // The parent folder must exist before Save opens its write stream, so it is
                // created here if missing.
                string commonAppPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CitySafe");
                if (!Directory.Exists(commonAppPath))
                {
                    Directory.CreateDirectory(commonAppPath);
                }

                // Only the path is fixed here; the file itself is created on first access by
                // CreateSMFile.
                m_StreamingManagementFilePath = Path.Combine(commonAppPath, "streaming.bin");
            }
        }

        /// <summary>
        /// Gets the instance of the current streaming management object
        /// </summary>
        public static StreamingManagement GetInstance()
        {
            // The lock makes creation of the single shared instance atomic among threads of this
            // process; the mutex covers other processes.
            lock (s_LockObject)
            {
                if (s_Instance == null)
                {
                    s_Instance = new StreamingManagement();

                    // Acquiring and releasing the mutex once up front settles an abandoned state
                    // left by a process that exited while holding it.
                    bool mutexAcquired = false;
                    try
                    {
                        // Blocks until no other thread or process holds the mutex.
                        mutexAcquired = s_Instance.m_WaitHandle.WaitOne();
                    }
                    catch (AbandonedMutexException)
                    {
                        // When a mutex is abandoned, WaitOne throws but the calling thread still
                        // becomes its owner, so it must be released like a normal acquisition.
                        mutexAcquired = true;
                    }
                    finally
                    {
                        if (mutexAcquired)
                        {
                            s_Instance.m_WaitHandle.ReleaseMutex();
                        }
                    }
                }

                return s_Instance;
            }
        }
        
        /// <summary>
        /// Releases resource
        /// </summary>
        public void Dispose()
        {
            if (m_WaitHandle != null)
            {
                m_WaitHandle.Dispose();
                // Clearing the static field lets the next GetInstance build a new object, since
                // this one's mutex handle has just been disposed.
                s_Instance = null;
            }
        }
        
        /// <summary>
        /// Maximum concurrent streaming permitted
        /// </summary>
        public int MaxStreamLicense
        {
            get
            {
                // Returned unchanged if the wait does not succeed.
                int result = int.MaxValue;

                if (m_WaitHandle.WaitOne())
                {
                    try
                    {
                        XDocument xDoc = GetStreamingManagementDocument();
                        // Reads the stream attribute of stream/license, written as int.MaxValue by
                        // CreateSMFile until the setter changes it.
                        result = Convert.ToInt32(xDoc.Root.Element("stream").Element("license").Attribute("stream").Value);
                    }
                    catch (System.IO.InvalidDataException)
                    {
                        // A file that fails version or hash validation reports a license of 0, so
                        // IsStreamLimitReached treats every input not already streaming as over
                        // the limit (for example 0 streaming inputs >= 0).
                        result = 0;
                    }
                    finally
                    {
                        m_WaitHandle.ReleaseMutex();
                    }
                }

                return result;
            }
            set
            {
                // The setter loads without validation, so assigning a license also writes a fresh
                // matching hash over a file that had failed validation.
                UpdateStreamLicenseAttributes(value);
            }
        }

        /// <summary>
        /// Remote Stream Timeout
        /// </summary>
        public int RemoteStreamTimeout
        {
            get
            {
                int result = int.MaxValue;

                if (m_WaitHandle.WaitOne())
                {
                    try
                    {
                        XDocument xDoc = GetStreamingManagementDocument();
                        // Unlike MaxStreamLicense, an InvalidDataException from failed validation
                        // is not caught here and reaches the caller.
                        result = Convert.ToInt32(xDoc.Root.Element("stream").Element("license").Attribute("remote.timeout").Value);
                    }
                    finally
                    {
                        m_WaitHandle.ReleaseMutex();
                    }
                }

                return result;
            }
            set
            {
                // Loads with validation, so setting the timeout throws on a file that fails its
                // hash check.
                UpdateStreamTimeoutAttributes(value);
            }
        }       

        /// <summary>
        /// Gets the stream count
        /// </summary>
        public int GetStreamingCount()
        {
            int streamCount = 0;

            if (m_WaitHandle.WaitOne())
            {
                try
                {
                    XDocument xDoc = GetStreamingManagementDocument();

                    // Counts inputs whose stream attribute is above zero rather than summing the
                    // counts: inputs at 3, 0 and 1 give 2, so each license seat covers one input
                    // however many streams share it.
                    streamCount = xDoc.Root.Element("stream").Element("organizations")
                    .Elements("organization")
                    .Elements("device")
                    .Elements("input")
                    .Sum(input => (Convert.ToInt32(input.Attribute("stream").Value) > 0) ? 1 : 0);

                    ConsoleEx.WriteLineIf(s_LogConsole, string.Format("GetStreamingCount for all devices: {0}", streamCount));
                }
                finally
                {
                    m_WaitHandle.ReleaseMutex();
                }
            }

            return streamCount;
        }

        /// <summary>
        /// Gets the stream count
        /// </summary>
        public int GetCameraStreamingCount(string organizationId, string deviceId, string inputId)
        {
            int streamCount = 0;

            if (m_WaitHandle.WaitOne())
            {
                try
                {   
                    XDocument xDoc = GetStreamingManagementDocument();                    
                    // GetInputElement compares only the part of inputId after its last colon, so a
                    // prefixed id such as "src:2" finds input "2".
                    XElement inputElement = GetInputElement(xDoc, organizationId, deviceId, inputId);
                    // An input that was never registered reports 0 streams.
                    if (inputElement != null)
                    {
                        streamCount = Convert.ToInt32(inputElement.Attribute("stream").Value);
                    }

                    ConsoleEx.WriteLineIf(s_LogConsole, string.Format("GetCameraStreamingCount for device: {0}:{1} : {2}", deviceId, inputId, streamCount));
                }
                finally
                {
                    m_WaitHandle.ReleaseMutex();
                }
            }

            return streamCount;
        }
        
        /// <summary>
        /// Resets all devices
        /// </summary>
        public void ResetDevices()
        {
            if (m_WaitHandle.WaitOne())
            {
                try
                {
                    // Checked first so a missing file is not created just to be emptied; Exists
                    // also completes any interrupted earlier write.
                    if (TransactedFile.Exists(m_StreamingManagementFilePath))
                    {
                        // create false skips creation but still validates, so a file failing its
                        // hash check throws here.
                        XDocument xDoc = GetStreamingManagementDocument(false);
                        // Removes every device and input beneath each organization while keeping
                        // the organization elements themselves.
                        xDoc.Root.Element("stream").Element("organizations")
                            .Elements("organization")
                            .Descendants()
                            .Remove();

                        Save(xDoc);
                    }
                }
                finally
                {
                  m_WaitHandle.ReleaseMutex();
                }
            } 
        }

        /// <summary>
        /// Creates and registers a device with organization
        /// </summary>
        /// <param name="organizationId">Organization id</param>
        /// <param name="deviceId">Device id</param>
        /// <param name="inputId">Input id</param>
        public void RegisterDeviceInput(string organizationId, string deviceId, string inputId)
        {
            // Set only when an element is added, so a call for an input already registered writes
            // nothing.
            bool needsSave = false;
            if (m_WaitHandle.WaitOne())
            {
                try
                {
                    XDocument xDoc = GetStreamingManagementDocument();
                    XElement orgElement = GetOrganizationElement(xDoc, organizationId);

                    // Missing levels are added top-down so the device and input always have a
                    // parent to attach to.
                    if (orgElement == null)
                    {
                        orgElement = new XElement("organization",
                            new XAttribute("id", organizationId));

                        xDoc.Root.Element("stream").Element("organizations").Add(orgElement);
                        needsSave = true;
                    }

                    XElement deviceElement = GetDeviceElement(xDoc, organizationId, deviceId);

                    if (deviceElement == null)
                    {
                        deviceElement = new XElement("device",
                            new XAttribute("id", deviceId));

                        orgElement.Add(deviceElement);
                        needsSave = true;
                    }

                    // Keeps the text after the first colon as the stored input id, e.g. "cam:4"
                    // becomes "4"; without a colon IndexOf returns -1 and the whole string is
                    // kept.
                    string boardId = inputId.Substring(inputId.IndexOf(":") + 1);
                    // GetInputElement trims the id again after its last colon; with a single colon
                    // in the original id both trims give the same value.
                    XElement inputElement = GetInputElement(xDoc, organizationId, deviceId, boardId);
                    if (inputElement == null)
                    {
                        // New inputs start at a count of 0, which IsStreamLimitReached reads as
                        // not yet streaming.
                        deviceElement.Add(new XElement("input",
                            new XAttribute("id", boardId),
                            new XAttribute("stream", 0)));
                        needsSave = true;
                    }

                    if (needsSave)
                    {
                        Save(xDoc);
                    }
                }
                finally
                {
                    m_WaitHandle.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Reset the device stream count
        /// </summary>
        /// <param name="organizationId">Organization Id</param>
        /// <param name="deviceId">Device Id</param>
        public void ResetStreamCount(string organizationId, string deviceId)
        {
            if (m_WaitHandle.WaitOne())
            {
                try
                {
                    XDocument xDoc = GetStreamingManagementDocument();

                    XElement deviceElement = GetDeviceElement(xDoc, organizationId, deviceId);

                    // Zeros every input of the device and saves whenever the device exists, even
                    // when it has no inputs.
                    if (deviceElement != null)
                    {
                        var inputElements = deviceElement.Elements("input");
                        foreach(var inputElement in inputElements)
                        {
                            inputElement.Attribute("stream").Value = "0";
                        }
                        Save(xDoc);
                    }
                }
                finally
                {
                    m_WaitHandle.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Reset the input stream count
        /// </summary>
        /// <param name="organizationId">Organization Id</param>
        /// <param name="deviceId">Device Id</param>
        /// <param name="inputId">Input Id</param>
        public void ResetStreamCount(string organizationId, string deviceId, string inputId)
        {
            if (m_WaitHandle.WaitOne())
            {
                try
                {
                    XDocument xDoc = GetStreamingManagementDocument();
                    XElement inputElement = GetInputElement(xDoc, organizationId, deviceId, inputId);
                    // An unknown input leaves the file untouched.
                    if (inputElement != null)
                    {
                        inputElement.Attribute("stream").Value = "0";
                        Save(xDoc);
                    } 
                }
                finally
                {
                    m_WaitHandle.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Unregisters a device 
        /// </summary>
        /// <param name="organizationId">Organization id</param>
        /// <param name="deviceId">Device id</param>
        public void UnRegisterDevice(string organizationId, string deviceId)
        {
            if (m_WaitHandle.WaitOne())
            {
                try
                {
                    // Checked first because loading with create false needs an existing file;
                    // XDocument.Load throws on a missing one.
                    if (TransactedFile.Exists(m_StreamingManagementFilePath))
                    {
                        XDocument xDoc = GetStreamingManagementDocument(false);

                        XElement deviceElement = GetDeviceElement(xDoc, organizationId, deviceId);

                        if (deviceElement != null)
                        {
                            // Removes the device together with all its input counters; the
                            // organization element stays even if it is now empty.
                            deviceElement.Remove();
                            Save(xDoc);
                        }
                    }
                }
                finally
                {
                    m_WaitHandle.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// List all registered devices
        /// </summary>
        /// <param name="organizationId">Organization id</param>
        public List<string> RegisteredDevices(string organizationId)
        {
           // Returned empty when the file or the organization does not exist; this method never
           // creates the file.
           List<string> devices = new List<string>();
            XDocument xDoc = null;

            if (m_WaitHandle.WaitOne())
            {
                try
                {
                    if (TransactedFile.Exists(m_StreamingManagementFilePath))
                    {
                        xDoc = GetStreamingManagementDocument(false);
                    }

                    if (xDoc != null)
                    {
                        XElement org = GetOrganizationElement(xDoc, organizationId);
                        if (org != null)
                        {
                            foreach (var device in org.Elements("device"))
                            {
                                devices.Add(device.Attribute("id").Value);
                            }
                        }
                    }
                }
                finally
                {
                    m_WaitHandle.ReleaseMutex();
                }
            }

            return devices;
        }

        /// <summary>
        /// Checks if the stream count has reached the License limit
        /// </summary>
        /// <param name="organizationId">Organization id</param>
        /// <param name="deviceId">Device id</param>
        /// <param name="inputId">Input id</param>
        public bool IsStreamLimitReached(string organizationId, string deviceId, string inputId)
        {
            ConsoleEx.WriteLineIf(s_LogConsole, "IsStreamLimitReached...");

            bool result = false;
            // Holding the mutex across the three reads keeps another process from changing counts
            // between them; the helper calls below reacquire it recursively.
            if (m_WaitHandle.WaitOne())
            {
                try
                {
                    int count = GetCameraStreamingCount(organizationId, deviceId, inputId);

                    ConsoleEx.WriteLineIf(s_LogConsole, string.Format("\t\tDevice: {0}:{1} - stream count: {2}", deviceId, inputId, count));

                    // An input that already has streams never counts as over the limit, since
                    // joining it uses no new license seat; only a first stream on an idle input is
                    // checked.
                    if (count == 0) 
                    {
                        int streamCount = GetStreamingCount();
                        int licenseCount = MaxStreamLicense;

                        ConsoleEx.WriteLineIf(s_LogConsole, string.Format("\t\tActive stream count: {0}", streamCount));
                        ConsoleEx.WriteLineIf(s_LogConsole, string.Format("\t\tLicense count: {0}", licenseCount));

                        // Example: with a license of 4 and 4 inputs streaming, a fifth idle input
                        // is refused (4 >= 4); with 3 streaming it is allowed.
                        if (streamCount >= licenseCount)
                        {
                            result = true;
                        }
                    }
                }
                finally
                {
                    m_WaitHandle.ReleaseMutex();
                }
            }

            ConsoleEx.WriteLineIf(s_LogConsole, string.Format("IsStreamLimitReached : {0}", result));

            return result;
        }

        /// <summary>
        /// Updates the stream/clip capture counter 
        /// </summary>
        public bool StreamStarted(string organizationId, string deviceId, string inputId)
        {
            bool result = false;

            if (m_WaitHandle.WaitOne())
            {
                try
                {
                    // Registers the input first so an unknown input gets a counter of 0 that the
                    // limit check and the increment below can find.
                    RegisterDeviceInput(organizationId, deviceId, inputId);

                    // true here means the start is refused; the method returns the inverse, so
                    // callers get true when the stream may start.
                    result = IsStreamLimitReached(organizationId, deviceId, inputId);

                    if (!result)
                    {
                        // Loaded after registration so this copy contains the input element
                        // RegisterDeviceInput may just have saved.
                        XDocument xDoc = GetStreamingManagementDocument();

                        XElement inputElement = GetInputElement(xDoc, organizationId, deviceId, inputId);
                        if (inputElement != null)
                        {
                            var attribute = inputElement.Attribute("stream");
                            if (attribute != null)
                            {
                                int streamCount = Convert.ToInt32(attribute.Value);
                                // The count goes from n to n + 1 and Save stores it with a
                                // refreshed hash.
                                streamCount += 1;

                                attribute.Value = Convert.ToString(streamCount);
                                Save(xDoc);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure, including InvalidDataException from a file that fails
                    // validation, is only logged and not rethrown.
                    ConsoleEx.WriteLineIf(s_LogConsole, e.ToString());
                }
                finally
                {
                    m_WaitHandle.ReleaseMutex();
                }
            }

            // Inverts the limit flag: true means the limit was not reached.
            return !result;
        }

        /// <summary>
        /// Updates the stream/clip capture counter
        /// </summary>
        public void StreamStopped(string organizationId, string deviceId, string inputId)
        {
            if (m_WaitHandle.WaitOne())
            {
                try
                {
                    XDocument xDoc = GetStreamingManagementDocument();
                    XElement inputElement = GetInputElement(xDoc, organizationId, deviceId, inputId);
                    if (inputElement != null)
                    {
                        var attribute = inputElement.Attribute("stream");
                        if (attribute != null)
                        {
                            int streamCount = Convert.ToInt32(attribute.Value);
                            // Counts never go below zero; stopping an input already at 0 saves
                            // nothing.
                            if (streamCount > 0)
                            {
                                streamCount -= 1;

                                attribute.Value = Convert.ToString(streamCount);
                                Save(xDoc);
                            }
                        }
                    }     
                }
                catch (Exception e)
                {
                    // Failures are logged and swallowed, as in StreamStarted.
                    ConsoleEx.WriteLineIf(s_LogConsole, e.ToString());
                }
                finally
                {
                    m_WaitHandle.ReleaseMutex();
                } 
            }
        }
        
        /// <summary>
        /// Creates a configuration file with default values
        /// </summary>
        private void CreateSMFile()
        {
            if (m_WaitHandle.WaitOne())
            {
                try
                {
                    // Never overwrites an existing file; restoring defaults needs a delete first,
                    // as GetStreamingManagementDocument does.
                    if (!TransactedFile.Exists(m_StreamingManagementFilePath))
                    {
                        // Default layout: root streaming.management, a stream element holding
                        // license with stream and remote.timeout attributes, and an empty
                        // organizations element.
                        XDocument xDoc =
                            new XDocument(
                                new XElement("streaming.management",
                                    new XElement("stream",
                                        new XElement("license",
                                            new XAttribute("stream", s_DefaultLicenseCount),
                                            new XAttribute("remote.timeout", s_DefaultRemoteTimeout)),
                                        new XElement("organizations"))));

                        // Save adds the internal hash and version attributes, so the fresh file
                        // passes validation.
                        Save(xDoc);
                    }
                }
                finally
                {
                    m_WaitHandle.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Deletes the file
        /// </summary>
        private void DeleteSMFile()
        {
            if (m_WaitHandle.WaitOne())
            {
                try
                {
                    // Exists first finishes or discards any interrupted write, so a leftover .tmp2
                    // copy is moved into place and then deleted with the main file.
                    if (TransactedFile.Exists(m_StreamingManagementFilePath))
                    {
                        File.Delete(m_StreamingManagementFilePath);
                    }
                }
                finally
                {
                    m_WaitHandle.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Gets the streaming management document
        /// </summary>
        private XDocument GetStreamingManagementDocument(bool create = true)
        {
            // Validation is on through this overload; only UpdateStreamLicenseAttributes calls the
            // two-argument form with it off.
            return GetStreamingManagementDocument(create, true);
        }

        /// <summary>
        /// Gets the streaming management document
        /// </summary>
        /// <param name="create"><c>true</c> if file needs to be create if it does not exists<c>false</c> otherwise</param>
        /// <param name="validate"><c>true</c> if file needs to be validated otherwise</param>
        ///  <exception cref="System.IO.InvalidDataException">License file has been tampered</exception>
        private XDocument GetStreamingManagementDocument(bool create, bool validate)
        {
            XDocument xDoc = null;
            if (m_WaitHandle.WaitOne())
            {
                try
                {
                    // With create false and no file, XDocument.Load below throws, so such callers
                    // check TransactedFile.Exists themselves.
                    if (create && !TransactedFile.Exists(m_StreamingManagementFilePath))
                    {
                        CreateSMFile();
                    }

                    xDoc = XDocument.Load(m_StreamingManagementFilePath);
                    // A root without a version attribute has never gone through Save's hashing;
                    // the file is deleted and rewritten with default values.
                    if (xDoc != null && xDoc.Root.Attribute("version") == null)
                    {
                        // try to create all over again with default license count.
                        DeleteSMFile();
                        CreateSMFile();
                    }

                    // Failure notifies OnLicenseFileInvalid subscribers and then throws
                    // InvalidDataException, which MaxStreamLicense turns into a license of 0.
                    if (validate && !ValidateStreamingInformation(xDoc))
                    {
                        OnLicenseFileInvalid?.Invoke();
                        throw new InvalidDataException("Invalid streaming management file");
                    }

                }
                finally
                {
                    m_WaitHandle.ReleaseMutex();
                }
            }
            return xDoc;
        }

        /// <summary>
        /// Saves an Xml document to the streaming management file path
        /// </summary>
        /// <param name="xDoc"></param>
        private void Save(XDocument xDoc)
        {
            // Hashes only the stream element, so the internal and version attributes stored on the
            // root do not affect the value they record.
            XNodeEqualityComparer comparer = new XNodeEqualityComparer();

            int streamHashCode = comparer.GetHashCode(xDoc.Root.Element("stream"));
            XAttribute hash = xDoc.Root.Attribute("internal");
            // The first save of a document adds both attributes; later saves only refresh the hash
            // and leave version as it was read.
            if (hash == null)
            {
                hash = new XAttribute("internal", streamHashCode);
                xDoc.Root.Add(hash);
                xDoc.Root.Add(new XAttribute("version", "1.0"));
            }
            else
            {
                hash.Value = Convert.ToString(streamHashCode);
            }

            if (m_WaitHandle.WaitOne())
            {
                try
                {
                    // TransactedFile writes to a .tmp file and, when the stream closes at the end
                    // of the using block, renames it over the real path, so an interruption leaves
                    // either the old file or a .tmp2 copy the next Exists call moves into place.
                    using (FileStream sfs = TransactedFile.CreateFileStream(m_StreamingManagementFilePath,
                        TransactedFile.CreationOption.CreateAlways))
                    {
                        XmlWriterSettings settings = new XmlWriterSettings();
                        settings.Indent = true;

                        // The XmlWriter buffers its output, so it is flushed before the file
                        // stream; both must be done before the using block closes and renames the
                        // file.
                        XmlWriter writer = XmlWriter.Create(sfs, settings);
                        xDoc.WriteTo(writer);
                        writer.Flush();
                        sfs.Flush();
                    }
                }
                finally
                {
                    m_WaitHandle.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Updates the stream license attributes.
        /// </summary>
        /// <param name="license">License value to set</param>
        private void UpdateStreamLicenseAttributes(int license)
        {
            if (m_WaitHandle.WaitOne())
            {
                try
                {
                    // Loads with validation off so a license can be written even to a file that
                    // failed its hash check; Save then records a new matching hash.
                    XDocument xDoc = GetStreamingManagementDocument(true, false);

                    xDoc.Root.Element("stream").Element("license").Attribute("stream").Value = Convert.ToString(license);
                    Save(xDoc);
                }
                finally
                {
                    m_WaitHandle.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Updates the stream timeout license attributes.
        /// </summary>
        /// <param name="timeout">Timeout value to set</param>
        private void UpdateStreamTimeoutAttributes(int timeout)
        {
            if (m_WaitHandle.WaitOne())
            {
                try
                {
                    XDocument xDoc = GetStreamingManagementDocument();

                    xDoc.Root.Element("stream").Element("license").Attribute("remote.timeout").Value = Convert.ToString(timeout);
                    Save(xDoc);
                }
                finally
                {
                    m_WaitHandle.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Validates the streaming information for inadvertant changes to the file system
        /// </summary>
        /// <param name="xDoc"></param>
        private bool ValidateStreamingInformation(XDocument xDoc)
        {
            // Starts invalid; only a full match below sets it.
            bool isValid = false;
            try
            {
                if (xDoc != null)
                {
                    string versionString = xDoc.Root.Attribute("version")?.Value;
                    // Only version "1.0" is accepted; any other or missing version leaves the
                    // result false.
                    if (versionString != null && versionString == "1.0")
                    {
                        XAttribute hash = xDoc.Root.Attribute("internal");
                        XElement stream = xDoc.Root.Element("stream");
                        if (hash == null || stream == null)
                        {
                            // Thrown only to reach the catch below, which turns it into false.
                            throw new InvalidDataException("Invalid streaming management file");
                        }

                        string hashString = hash.Value;
                        // An empty stored hash counts as invalid.
                        if (!string.IsNullOrEmpty(hashString))
                        {
                            XNodeEqualityComparer comparer = new XNodeEqualityComparer();
                            // Recomputes the same comparer hash Save stored; any edit to counts,
                            // license or timeout made outside Save normally changes it, and a
                            // non-numeric stored value makes Convert throw, which also gives
                            // false.
                            if (comparer.GetHashCode(stream) == Convert.ToInt32(hashString))
                            {
                                isValid = true;
                            }
                        }
                    }
                }
            }
            catch
            {
                // return as invalid
            }

            return isValid;
        }

        /// <summary>
        /// Gets the input element with the following hierarchy {organization, device and input}
        /// </summary>
        /// <param name="xDoc">The document to be searched</param>
        /// <param name="organizationId">Organization id</param>
        /// <param name="deviceId">Device id</param>
        /// <param name="inputId">Input id</param>
        private XElement GetInputElement(XDocument xDoc, string organizationId, string deviceId, string inputId)
        {
            // Walks organization/device/input, where an input's parent is its device and its
            // grandparent its organization, and compares all three ids with ordinal equality; only
            // the part of inputId after its last colon is compared, so "src:3" matches input "3".
            // Returns the first match or null.
            return xDoc.Root.Element("stream").Element("organizations")
                .Elements("organization")
                .Elements("device")
                .Elements("input")
                .Select(input => new { input = input, org = input.Parent.Parent })
                .Select(e => new { inputInfo = e, device = e.input.Parent })
                .Where(e => e.inputInfo.org.Attribute("id").Value.Equals(organizationId) &&
                            e.device.Attribute("id").Value.Equals(deviceId) &&
                            e.inputInfo.input.Attribute("id").Value.Equals(inputId.Substring(inputId.LastIndexOf(":") + 1)))
                .Select(e => e.inputInfo.input).FirstOrDefault();
        }

        /// <summary>
        /// Gets the device element with the following hierarchy {organization and device}
        /// </summary>
        /// <param name="xDoc">The document to be searched</param>
        /// <param name="organizationId">Organization id</param>
        /// <param name="deviceId">Device id</param>
        private XElement GetDeviceElement(XDocument xDoc, string organizationId, string deviceId)
        {
            // First device with this id under an organization with this id, or null; the same
            // device id under another organization is a separate entry.
            return xDoc.Root.Element("stream").Element("organizations")
                .Elements("organization")
                .Elements("device")
                .Select(device => new { device = device, org = device.Parent})
                .Where(e => e.org.Attribute("id").Value.Equals(organizationId) && 
                            e.device.Attribute("id").Value.Equals(deviceId))
                .Select(e => e.device).FirstOrDefault();
         }

        /// <summary>
        /// Gets the organization element with the following hierarchy {organization }
        /// </summary>
        /// <param name="xDoc">The document to be searched</param>
        /// <param name="organizationId">Organization id</param>
        private XElement GetOrganizationElement(XDocument xDoc, string organizationId)
        {
            // First organization whose id equals organizationId exactly, or null.
            return xDoc.Root.Element("stream").Element("organizations")
                .Elements("organization")
                .Where(x => x.Attribute("id").Value.Equals(organizationId))
                .FirstOrDefault();
         }
    }
}
