/*
 * Uploads body camera recordings from the asset archiver to a clearance server, and forces a codec
 * on audio inputs while the service is enabled. Changes to Enabled, new credentials and docking
 * events all call UpdateFetchAndUpload. It starts a pool-thread job only when the product feature
 * is present, the service is enabled, some credential is set and the camera is Online or Charging.
 * A one-slot semaphore is taken there and released when the job ends, so at most one job runs. The
 * job queries spans recorded since the persisted last-run time, gets an upload address over MQTT
 * for each try and posts the files as multipart form data. It fires progress events and moves the
 * stored time forward only when everything went up.
 */
namespace Ion.Services.ThirdParties.Clearance
{
    using Ion.Clearance.Common;
    using Ion.Clearance.GARSAVIK;
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Framework.Logging;
    using Ion.Framework.Service;
    using Ion.Services.AssetArchiver.Common;
    using Ion.Services.AssetArchiver.Common.Assets;
    using Ion.Services.Core.Common;
    using Ion.Services.Media;
    using Ion.Services.ThirdParties.Common;
    using Ion.Services.ThirdParties.Data;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading;
    using Newtonsoft.Json;

    [DisplayName("Clearance Service")]
    [Description("Clearance Service")]
    [Ion.Framework.ServiceIdentifier("ClearanceService")]
    [ServiceCategory("2EDE5593-D377-4113-ABCA-EEB74F940E09")]
    [ServiceVersion("1.0")]
    [HealthCheck("ClearanceService", "Clearance", "internalservice", "Internal Services", HealthCheckState.unknown)]
    public class ClearanceService : BaseService, IClearanceService, IEventSubscribers
    {
        /// <summary>
        /// Covers getting the request stream and waiting for the response; 60 * 1000 = 60000 ms.
        /// </summary>
        private const int c_HttpResponseTimeoutMilliseconds = 60 * 1000;      // 60 sec
        /// <summary>
        /// Used as ReadWriteTimeout for writing file bytes into the request and reading the reply;
        /// 5 * 60 * 1000 = 300000 ms.
        /// </summary>
        private const int c_HttpFileUploadTimeoutMilliseconds = 5 * 60 * 1000;// 5 min
        /// <summary>
        /// Counts tries per segment, not per evidence, and each try fetches a fresh upload address.
        /// </summary>
        private const int c_UploadMaxRetry = 3;
        private int m_FetchAndUploadThreadId;

        /// <summary>
        /// Stays at INVALID (0) unless the product feature is present. GARSAVIK_MQTT is the only
        /// value that lets Implemented and CreateClearanceUploadUrlFetcher go on.
        /// </summary>
        private readonly ClearanceMode m_ClearanceMode;

        /// <summary>
        /// These credential fields are written only by SetCredentialInformation and read on the
        /// upload thread; null and -1 mean not set for IsCredentialConformant.
        /// </summary>
        private string m_Broker = null;
        private int m_Port = -1;
        private string m_DeviceName = null;
        private string m_CustomerId = null;
        private string m_Username = null;
        private string m_Password = null;
        private string m_ClientId = null;

        /// <summary>
        /// Starts as Undock, so no upload begins until a docking event reports Online or Charging.
        /// </summary>
        private DockingStationState m_BodyCamDockingState = DockingStationState.Undock;
        /// <summary>
        /// Initial count 1, maximum 1. It is taken in UpdateFetchAndUpload on the caller's thread
        /// and released in FetchAndUploadEvidences on the pool thread. A Semaphore has no owning
        /// thread, so a release from another thread is allowed.
        /// </summary>
        private readonly Semaphore m_FetchAndUploadSem = new Semaphore(1, 1);

        /// <summary>
        /// Holds the audio input names seen at the last instance update; it starts empty, so the
        /// first update treats every input as new.
        /// </summary>
        private string[] m_LastAudioInputList;

        public ClearanceService() : base("clearance", true)
        {
            m_LastAudioInputList = new string[0];

            // Without the feature the mode keeps its default INVALID, so every later upload check
            // stops at Implemented.
            if (ProductManager.GetInstance().IsFeaturePresent("garsavik.mqtt.clearance"))
            {
                m_ClearanceMode = ClearanceMode.GARSAVIK_MQTT;
            }

            // Registers Implemented and Enabled for the API, with the current m_Configuration as
            // the data store.
            RegisterDataObject();
        }

        private enum ClearanceMode
        {
            INVALID = 0,
            GARSAVIK_MQTT,
        }

        #region Properties

        [PropertyAttribute(ComponentAttributeName = "#.implemented", IsPublic = true, ReadOnly = true, ReadAccess = 4,
            HttpServiceName = "thirdparties", ServiceName = "ClearanceService")]
        public bool Implemented
        {
            get { return m_ClearanceMode != ClearanceMode.INVALID; }
        }

        public bool IsCredentialConformant
        {
            get
            {
                // True as soon as any single field is set: port 0 with all strings null already
                // passes. Only port -1 with every string null or empty fails.
                return  !string.IsNullOrEmpty(m_Broker) ||
                        m_Port != -1 ||
                        !string.IsNullOrEmpty(m_DeviceName) ||
                        !string.IsNullOrEmpty(m_CustomerId) ||
                        !string.IsNullOrEmpty(m_Username) ||
                        !string.IsNullOrEmpty(m_Password) ||
                        !string.IsNullOrEmpty(m_ClientId);
            }
        }

        #endregion Properties

        #region Functions

        public override string ToString()
        {
            return "clearance";
        }

        [PropertyAttribute(ComponentAttributeName = "#.enabled", IsPublic = true, ReadAccess = 4,
            HttpServiceName = "thirdparties", ServiceName = "ClearanceService")]
        public override bool Enabled
        {
            get
            {
                // Convert.ToBoolean turns a missing (null) value into false, and accepts a stored
                // bool or a "True"/"False" string.
                return Convert.ToBoolean(m_Configuration["Enabled"]);
            }
            set
            {
                // Persisted before the side effects, so the new state is kept even if the audio or
                // upload steps below throw.
                m_Configuration["Enabled"] = value;
                m_Configuration.Persist();

                // When enabled, the LTFSoftAEC codec is forced on every current input; when
                // disabled, it is released. Inputs that appear later are handled in
                // OnInstanceUpdate.
                var audioInputManager = (IAudioInputManager)ServiceManager.GetInstance().GetService("AudioInputManagerService");
                if (audioInputManager != null)
                {
                    if (value)
                    {
                        audioInputManager.ForceCodecTypeOnAllInputs(true, Ion.Services.Media.Common.AudioCodecType.LTFSoftAEC);
                    }
                    else
                    {
                        audioInputManager.ForceCodecTypeOnAllInputs(false, Ion.Services.Media.Common.AudioCodecType.LTFSoftAEC);
                    }
                }

                // Turning the service on can start an upload at once if the other conditions
                // already hold; turning it off only logs and returns there.
                UpdateFetchAndUpload();
            }
        }

        public override bool Initialize()
        {
            // A failed base initialization marks the health check critical with internal_error
            // before reporting failure.
            if (!base.Initialize())
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.internal_error);
                return false;
            }

            return true;
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        #region Database Initialization

        public override bool InitializeDatabase()
        {
            try
            {
                // Creates the configuration store from the embedded XML resource, then loads it.
                // Enabled and LastFetchAndUpload both read the m_Configuration set here.
                CreateDatabase(new string[] { "ClearanceServiceConfiguration.xml" }, new string[] { "ClearanceServiceConfiguration" }, Resource.ResourceManager);
                m_Configuration = Configuration.Retrieve("ClearanceService", GetType().Name, typeof(ClearanceServiceConfiguration), false);
            }
            catch (Exception ex)
            {
                // Any failure in creating or loading marks health critical with
                // invalid_data_format and returns false.
                m_Logger.Log(TraceModule.THIRDPARTIES, ex);

                // system error
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.invalid_data_format);

                return false;
            }

            return true;
        }

        #endregion

        #region Data Validation (only needed if there are sub elements)

        public override bool Validate()
        {
            return true;
        }

        #endregion

        #endregion Functions

        #region Implementation of: IClearanceService

        public void SetCredentialInformation(string broker, int port, string deviceName,
            string customerId, string username, string password)
        {
            m_Broker = broker;
            m_Port = port;
            m_DeviceName = deviceName;
            m_CustomerId = customerId;
            m_Username = username;
            m_Password = password;
            m_ClientId = "PAN:BWCmk4:" + m_DeviceName; // Client id should be "PAN:<deviceType>:<deviceName>".

            // New credentials can start a job at once if the camera is already docked and the
            // service is enabled.
            UpdateFetchAndUpload();
        }

        #endregion

        #region IEventSubscribers implementation

        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            var list = new List<EventSubscriberAttribute>();
            return list.GetEnumerator();
        }

        [EventSubscriber("System/BodyCamDockingDetection")]
        private void OnBodyCamDockingDetection(object sender, string topicName, EventArgs e)
        {
            try
            {
                // The cast throws for other argument types; the catch below logs that as a
                // warning.
                EventManagerArgs EventDir = (EventManagerArgs)e;
                if (EventDir.Args.ContainsKey("stationState"))
                {
                    // A failed parse still overwrites the stored state with the enum's zero value.
                    // A null argument gives a null string, which fails the same way.
                    Enum.TryParse((EventDir["stationState"])?.ToString(), out DockingStationState state);
                    m_BodyCamDockingState = state;

                    // Each docking event re-runs the gate. Docking while enabled and with
                    // credentials set starts a job; undocking only logs.
                    UpdateFetchAndUpload();
                }
                else
                {
                    m_Logger.Log(TraceModule.THIRDPARTIES, TraceLevel.Warning, "ClearanceService::OnBodyCamDockingDetection: " +
                        "stationstate argument wasn't found inside the argument list");
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.THIRDPARTIES, TraceLevel.Warning, $"exception occured during the docking station event handling: {ex}");
            }
        }

        [EventSubscriber("System/InstancesUpdated")]
        private void OnInstanceUpdate(object sender, string topicName, EventArgs e)
        {
            try
            {
                // Only updates from the audio input manager are handled; other sources are
                // ignored.
                if (((EventManagerArgs)e).Source == "AudioInputManagerService")
                {
                    var audioInputManager = ServiceManager.GetInstance().GetService("AudioInputManagerService") as IAudioInputManager;

                    int inputCount = 0;
                    // A null array counts as zero inputs and leaves the remembered list unchanged.
                    string[] inputArray = audioInputManager.GetInstanceNames("audioinput");

                    if (inputArray != null)
                    {
                        inputCount = inputArray.Length;
                    }

                    for (int i = 0; i < inputCount; ++i)
                    {
                        // Only inputs missing from the previous list get the codec forced. With
                        // {a,b} remembered and {a,b,c} reported, only c is touched; existing
                        // inputs follow the Enabled setter.
                        if (!m_LastAudioInputList.Contains(inputArray[i]))
                        {
                            var audioInput = audioInputManager.GetAudioInput(inputArray[i]);
                            if (audioInput != null)
                            {
                                if (Enabled)
                                {
                                    audioInput.ForceCodecType(true, Media.Common.AudioCodecType.LTFSoftAEC);
                                }
                                else
                                {
                                    audioInput.ForceCodecType(false, Media.Common.AudioCodecType.LTFSoftAEC);
                                }
                            }
                            else
                            {
                                m_Logger.Log(TraceModule.THIRDPARTIES, TraceLevel.PedanticWarning, "ClearanceService::OnInstanceUpdate: audioInput " + inputArray[i] + " was null");
                            }
                        }
                    }

                    if (inputArray != null)
                    {
                        // Replacing the list drops removed inputs, so they count as new again if
                        // they come back.
                        m_LastAudioInputList = inputArray;
                    }

                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.THIRDPARTIES, TraceLevel.Warning, $"exception occured during the new audio input event handling: {ex}");
            }
        }

        #endregion

        private void UpdateFetchAndUpload()
        {
            try
            {
                // The checks run in order: mode, Enabled, credentials, then docking state. The
                // first check that fails logs and returns.
                if (!Implemented)
                {
                    m_Logger.Log(TraceModule.THIRDPARTIES,
                        TraceLevel.Warning,
                        "ClearanceService::UpdateFetchAndUpload : The current ClearanceService implementation is invalid.");
                    return;
                }

                if (!Enabled)
                {
                    m_Logger.Log(TraceModule.THIRDPARTIES,
                        TraceLevel.Information,
                        "ClearanceService::UpdateFetchAndUpload : ClearanceService disabled by the user.");
                    return;
                }

                if (!IsCredentialConformant)
                {
                    m_Logger.Log(TraceModule.THIRDPARTIES,
                        TraceLevel.PedanticWarning,
                        "ClearanceService::UpdateFetchAndUpload : No Credential Information.");
                    return;
                }

                // Flag tests, so a state combining Online or Charging with other flags still
                // qualifies.
                if (m_BodyCamDockingState.HasFlag(DockingStationState.Online) || m_BodyCamDockingState.HasFlag(DockingStationState.Charging))
                {
                    // Waits at most 100 ms. If a job holds the semaphore, the call returns without
                    // starting another. Recordings made meanwhile wait for a later trigger,
                    // because the running job's end time is already fixed.
                    if (m_FetchAndUploadSem.WaitOne(100))
                    {
                        m_Logger.Log(TraceModule.THIRDPARTIES,
                            TraceLevel.Information,
                            "ClearanceService::UpdateFetchAndUpload : ClearanceService FetchAndUpload.");

                        // The semaphore now belongs to the pool thread, whose
                        // FetchAndUploadEvidences releases it in its finally block.
                        m_FetchAndUploadThreadId = ThreadManager.GetInstance().GetPoolThread(
                            ThreadManager.GetInstance().SystemThreadPoolId,
                            "FetchAndUploadThread",
                            FetchAndUploadThread,
                            true,
                            null);
                    }
                }
                else
                {
                    m_Logger.Log(TraceModule.THIRDPARTIES,
                            TraceLevel.Information,
                            $"ClearanceService::UpdateFetchAndUpload : ClearanceService Disabled Bodycam is {m_BodyCamDockingState}.");
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.THIRDPARTIES,
                    TraceLevel.Warning,
                    $"ClearanceService::UpdateFetchAndUpload : Exception occured during the UpdateFetchAndUpload: {ex}");
            }
        }

        /// <summary>
        /// Gives the shape of the JSON reply to a post. Newtonsoft matches property names
        /// case-insensitively, so lowercase fields such as status or files fill these properties.
        /// </summary>
        private sealed class ClearanceEvidence
        {
            public string Status { get; set; }

            public ClearanceFile[] Files { get; set; }
        }

        private sealed class ClearanceFile
        {
            public string OriginalFilename { get; set; }

            public string Fname { get; set; }

            /// <summary>
            /// Compared against the local file length to confirm that a file arrived whole.
            /// </summary>
            public long Fsize { get; set; }

            public override string ToString()
            {
                return $"[originalFilename: {OriginalFilename} / fname: {Fname} / fsize: {Fsize}]";
            }
        }

        #region Previous Clearance Timestamp

        private DateTime LastFetchAndUpload
        {
            // The stored "O" text carries a UTC marker, so Parse returns local time and
            // ToUniversalTime restores the stored UTC instant.
            get
            {
                // Get last value.
                string lastTimeFetchAndUploadString = (string)m_Configuration["LastTimeFetchAndUpload"];
                if (string.IsNullOrEmpty(lastTimeFetchAndUploadString))
                {
                    // With no stored value, the window starts at the earliest DateTime, so the
                    // first job takes everything the archiver returns up to now.
                    return DateTime.MinValue.ToUniversalTime();
                }

                // Convert to universal time before return.
                return DateTime.Parse(lastTimeFetchAndUploadString, System.Globalization.CultureInfo.InvariantCulture)
                    .ToUniversalTime();
            }
            set
            {
                // Convert to universal time before saving.
                string timeString = value.ToUniversalTime().ToString("O");
                // The round-trip "O" format keeps full precision, so the next window starts
                // exactly where this one ended; it is persisted at once, so a restart resumes from
                // it.
                m_Configuration["LastTimeFetchAndUpload"] = timeString;
                m_Configuration.Persist();
            }
        }

        #endregion

        #region Data Object Boilerplate (do not alter or remove)

        private void RegisterDataObject()
        {
            // The same m_Configuration is read by Enabled and LastFetchAndUpload.
            DataConfiguration = m_Configuration;
            ComponentName = ToString();
            IncludeBoardId = false;
            AddPropertyRegInfo("Implemented");
            AddPropertyRegInfo("Enabled");

            //make the service accessible through the API
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        #endregion

        private void FetchAndUploadThread()
        {
            // The window runs from the stored time to the moment the job starts; both ends are
            // converted to UTC for the query.
            FetchAndUploadEvidences(LastFetchAndUpload, DateTime.Now);
        }

        /// <summary>
        /// The evidences are the spans of the asset archiver (the GARSAVIK archive) recorded in the
        /// window, their segments the spans' videos. Each segment is uploaded with the metadata
        /// linked to it, the span's own sidecar with its last segment, in up to c_UploadMaxRetry
        /// tries; the first segment that fails ends the job. Only a job that uploaded everything
        /// moves the window's start to its end.
        /// </summary>
        private void FetchAndUploadEvidences(DateTime startTime, DateTime endTime)
        {
            // Declared outside the try because the closing progress event reports it even after an
            // exception.
            int uploadedEvidences = 0;
            List<ISpanAssets> evidences = new List<ISpanAssets>();
            try
            {
                IAssetArchiverService archiver = ServiceManager.GetInstance().GetService<IAssetArchiverService>();
                // A missing archiver or a null result leaves an empty list. That uploads nothing
                // yet still moves the stored time forward.
                evidences = archiver?.QuerySpanAssets(startTime.ToUniversalTime(), endTime.ToUniversalTime()) ?? evidences;
                bool uploaded = true;
                // Stops at the first evidence whose upload failed. With 3 evidences and a failure
                // on the second, uploadedEvidences ends at 1 and the stored time stays put, so the
                // first evidence is sent again on the next run.
                while (uploaded && uploadedEvidences < evidences.Count)
                {
                    List<IAssetFile> assets = evidences[uploadedEvidences].AllAssets.OfType<IAssetFile>().ToList();
                    // An evidence with no video assets skips the segment loop, keeps uploaded true
                    // and counts as done without any post.
                    List<IAssetFile> segments = assets.Where(asset => asset.Type == AssetType.Video).ToList();
                    for (int segment = 0; segment < segments.Count && uploaded; segment++)
                    {
                        // Progress is 1-based: the first video of evidence 1 of 2, holding 3
                        // videos, fires (true, 1, 3, 1, 2).
                        FireUploadClearanceEvent(true, segment + 1, segments.Count, uploadedEvidences + 1, evidences.Count);
                        List<Guid> links;
                        // Links holds the guids of the metadata assets tied to this video;
                        // TryGetValue leaves links null when there are none.
                        segments[segment].Relations.TryGetValue(AssetRelation.Links, out links);
                        // A batch is the video, its linked metadata and, for the last video only,
                        // the session asset. With 3 videos, the session file goes with the third
                        // batch.
                        List<IAssetFile> files = assets.Where(asset => asset == segments[segment] ||
                            (asset.Type == AssetType.Metadata && links != null && links.Contains(asset.AssetGuid)) ||
                            (asset.Type == AssetType.Session && segment == segments.Count - 1)).ToList();
                        // Reset for each segment so every batch needs its own success. Three
                        // failed tries leave it false and end both loops.
                        uploaded = false;
                        for (int attempt = 0; attempt < c_UploadMaxRetry && !uploaded; attempt++)
                        {
                            uploaded = UploadEvidence(files);
                        }
                    }
                    // An evidence counts only when its last segment succeeded.
                    uploadedEvidences += uploaded ? 1 : 0;
                }
                // An exception skips this step, so the old start time is kept.
                if (uploaded)
                {
                    LastFetchAndUpload = endTime;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.THIRDPARTIES, TraceLevel.Warning, $"ClearanceService::FetchAndUploadEvidences: {ex}");
            }
            finally
            {
                // Always sends the closing event with enabled false and the number of evidences
                // done, then frees the slot for the next UpdateFetchAndUpload.
                FireUploadClearanceEvent(false, 0, 0, uploadedEvidences, evidences.Count);
                m_FetchAndUploadSem.Release();
            }
        }

        private IClearanceUploadUrlFetcher CreateClearanceUploadUrlFetcher()
        {
            IClearanceUploadUrlFetcher retVal;
            // Only the GARSAVIK MQTT mode has a fetcher; any other mode throws.
            if (m_ClearanceMode == ClearanceMode.GARSAVIK_MQTT)
            {
                // Always use GARSAVIK Clearance MQTT logic since we are selecting it.
                retVal = new GarsavikClearanceMqtt(m_Logger);
            }
            else
            {
                throw new InvalidEnumArgumentException("Invalid Clearance mode!");
            }
            return retVal;
        }

        /// <summary>
        /// Fetches an upload address and posts the files to it; the upload succeeds when the
        /// evidence the server answers lists each file under its name with its size.
        /// </summary>
        private bool UploadEvidence(List<IAssetFile> files)
        {
            // A new fetcher is made per attempt, so each try connects and disconnects on its own.
            var clearanceUploadReponse = CreateClearanceUploadUrlFetcher();
            bool isUploadSuccessful = false;
            try
            {
                // Connect to MQTT Broker
                if (clearanceUploadReponse.Connect(m_Broker, m_Port, m_CustomerId, m_ClientId, m_DeviceName,
                    m_Username, m_Password))
                {
                    // Url is read only after Connect succeeds. A false Connect returns failure at
                    // once, without the 2 s pause.
                    ClearanceEvidence evidence = PostFiles(clearanceUploadReponse.Url, files);
                    m_Logger.Log(TraceModule.THIRDPARTIES, TraceLevel.Information,
                        $"Clearance upload: evidence status {evidence?.Status}, files {string.Join(", ", (evidence?.Files ?? new ClearanceFile[0]).Select(file => file.ToString()))}");
                    // Each local file needs a reply entry with its file name and byte length. A
                    // 1048576-byte file passes only if some entry has that name and fsize 1048576.
                    // A null reply or a missing file list means failure.
                    isUploadSuccessful = evidence?.Files != null && files.All(file => evidence.Files.Any(received =>
                        received.OriginalFilename == Path.GetFileName(file.Path) && received.Fsize == new FileInfo(file.Path).Length));
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.THIRDPARTIES, TraceLevel.PedanticWarning,
                    $"Clearance upload failed, retrying...: {ex}");
                // Waits 2 s after a failed connect or upload before returning.
                Thread.Sleep(2000);
            }
            finally
            {
                // Runs after success, failure and exception alike, so no connection outlives the
                // attempt.
                if (clearanceUploadReponse.IsConnected)
                {
                    clearanceUploadReponse.Disconnect();
                }
            }

            return isUploadSuccessful;
        }

        /// <summary>
        /// One multipart/form-data POST with a part per file, the answer read as JSON.
        /// </summary>
        private static ClearanceEvidence PostFiles(string url, List<IAssetFile> files)
        {
            // A fresh GUID in N form, 32 hex digits without dashes, separates the parts.
            string boundary = Guid.NewGuid().ToString("N");
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            request.Timeout = c_HttpResponseTimeoutMilliseconds;
            request.ReadWriteTimeout = c_HttpFileUploadTimeoutMilliseconds;
            // Headers must be set before GetRequestStream; the using closes the body before the
            // reply is read.
            using (Stream body = request.GetRequestStream())
            {
                foreach (IAssetFile file in files)
                {
                    // Every part uses the field name file and the file's own name, the name
                    // UploadEvidence later looks for in the reply.
                    byte[] head = Encoding.UTF8.GetBytes($"--{boundary}\r\nContent-Disposition: form-data; name=\"file\"; filename=\"{Path.GetFileName(file.Path)}\"\r\n" +
                        "Content-Type: application/octet-stream\r\n\r\n");
                    body.Write(head, 0, head.Length);
                    using (FileStream content = File.OpenRead(file.Path))
                    {
                        content.CopyTo(body);
                    }
                    // CRLF ends each part's content so the next boundary starts on its own line.
                    body.Write(Encoding.ASCII.GetBytes("\r\n"), 0, 2);
                }
                // The trailing -- after the boundary closes the multipart body.
                byte[] end = Encoding.ASCII.GetBytes($"--{boundary}--\r\n");
                body.Write(end, 0, end.Length);
            }
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                // An empty reply body yields null, which UploadEvidence treats as failure. A
                // non-success HTTP status throws a WebException from GetResponse instead.
                return JsonConvert.DeserializeObject<ClearanceEvidence>(reader.ReadToEnd());
            }
        }

        private void FireUploadClearanceEvent(bool enabled, int currentSegment, int totalSegment, int currentEvidence, int totalEvidence)
        {
            // Subscribers read these lowercase keys from the System/UploadingOnClearance event.
            // enabled is true while uploading and false on the final report.
            var ea = new EventManagerArgs("ClearanceService")
            {
                ["enabled"] = enabled,
                ["currentsegment"] = currentSegment,
                ["totalsegment"] = totalSegment,
                ["currentevidence"] = currentEvidence,
                ["totalevidence"] = totalEvidence
            };

            m_Logger.Log(TraceModule.THIRDPARTIES, TraceLevel.Information,
                $"FireUploadClearanceEvent: current segment: {currentSegment} / total segment: {totalSegment} / " +
                $"current evidence: {currentEvidence} / total evidence: {totalEvidence}");

            //Fire event.
            EventManager.GetInstance().FireAsync("ClearanceService", "System/UploadingOnClearance", ea);
        }
    }

}
