/*
 * Uploads archived body-camera video clips to a remote evidence service while the unit sits in an
 * online docking station. Start launches a pool thread that runs a pass every 10 seconds. A pass
 * works only when offload mode, set by DockingStateChanged, and the started flag are both true. It
 * builds a client from the single JSON file in a private data store and makes sure a camera entry
 * exists. Then, for each clip range, it gets a user, a user–camera relation and an evidence,
 * converts and uploads each clip as a resource, and completes the evidence before removing those
 * clips from the archive index. m_LockObjectBWCClient guards the shared client, which
 * JsonConfigurationFile and NetworkIPChanged can reset or rebuild from other threads while a pass
 * runs.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.VideoArchive;
using Ion.Lantedor.Client;
using Ion.Lantedor.Client.Data;
using Ion.Services.Core;
using Ion.Services.Media.Recorder;
using static Ion.Services.Media.Recorder.Mp4Converter;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Ion.Services.ThirdParties.Lantedor
{
    /// <summary>
    /// Registers itself as a data object with the service manager and, from the sync thread, as a
    /// data-transfer client of BodyCamService so that service can read IsTransfertActive.
    /// </summary>
    public class LantedorBWCRole : DataObject, IStartStop, IDataTransferStatus
    {
        #region private fields
        /// <summary>
        /// Cleared by Stop; the sync loop tests it together with m_IsOffloadMode before each step,
        /// so an upload in progress stops at the next check point.
        /// </summary>
        private bool m_IsStarted = false;
        /// <summary>
        /// -1 means no sync thread is running; Start creates a thread only in that state, and both
        /// Stop and the thread's own exit set it back to -1.
        /// </summary>
        private int m_SyncThreadId = -1;
        /// <summary>
        /// Serializes Start, Stop and the replacement of the JSON configuration file.
        /// </summary>
        private readonly object m_LockObject = new object();
        /// <summary>
        /// Guards m_ClientApi and every call made through it, so a rebuild from NetworkIPChanged or
        /// a reset from JsonConfigurationFile cannot swap the client in the middle of a call.
        /// </summary>
        private readonly object m_LockObjectBWCClient = new object();
        /// <summary>
        /// Set by Stop; the loop waits on it for 10 seconds between passes and ends as soon as it
        /// is signalled.
        /// </summary>
        private ManualResetEvent m_SynchonizationStopEvent;
        private BWCRoleClient m_ClientApi;
        /// <summary>
        /// True only while the last docking state seen has the Online flag; it gates each pass and
        /// each step of a pass.
        /// </summary>
        private bool m_IsOffloadMode = false;
        /// <summary>
        /// Set to true on entering the first clip range of a pass and cleared in the pass's finally
        /// block.
        /// </summary>
        private bool m_IsTransfertActive = false;
        /// <summary>
        /// Starts at the enum's default value and is compared against each new state so that only
        /// real changes are logged and applied.
        /// </summary>
        private DockingStationState m_LastKnownDockingState;
        /// <summary>
        /// Camera model cached across passes; while it is null the pass stops before any clip is
        /// handled.
        /// </summary>
        private DeviceModel m_Device;
        /// <summary>
        /// Id returned by the watcher's Register; the thread keeps it so it can unregister when the
        /// loop ends.
        /// </summary>
        private string m_DataTransfertClientId = null;
        /// <summary>
        /// Ion logger instance
        /// </summary>
        private readonly ILogger m_IonLogger = IonLogger.GetInstance();
        #endregion
        /// <summary>
        /// Loads the configuration section that backs LastSync and CameraId, then registers the
        /// component; registration has to follow because it reads m_Configuration.
        /// </summary>
        public LantedorBWCRole() : base()
        {
            m_Configuration = Configuration.Retrieve("LantedorBWCRole", "LantedorIntegrationManagerService", typeof(LantedorBWCRoleConfiguration), false);
            this.RegisterDataObject();
        }
        /// <summary>
        /// gets the component name of the BWC role
        /// </summary>
        public override string ToString()
        {
            return "lantedor.bwcrole";
        }

        #region private methods
        /// <summary>
        /// Publishes LastSync, CameraId and JsonFile under the component name "lantedor.bwcrole"
        /// without a board id, using the configuration loaded by the constructor.
        /// </summary>
        private void RegisterDataObject()
        {
            this.DataConfiguration = this.m_Configuration;
            this.ComponentName = this.ToString();
            this.IncludeBoardId = false;
            AddPropertyRegInfo("LastSync");
            AddPropertyRegInfo("CameraId");
            AddPropertyRegInfo("JsonFile");
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }
        #endregion

        #region public properties
        /// <summary>
        /// IStartStop interface impl
        /// </summary>
        public override bool Enabled { get; set; }
        [PropertyAttribute(
          ComponentAttributeName = "#.lastsync",
          ReadOnly = true,
          IsPublic = true,
          ReadAccess = 4,
          HttpServiceName = "thirdparties",
          ServiceName = "LantedorIntegrationManagerService"
        )]
        public DateTime LastSync
        {
            // A missing or empty stored value gives DateTime.MinValue. Otherwise the text is
            // parsed with the invariant culture and treated as UTC when it carries no offset;
            // without AdjustToUniversal, .NET returns the result converted to local time.
            get
            {
                DateTime date = DateTime.MinValue;
                string lastSync = Convert.ToString(m_Configuration["LastSync"]);
                if (!string.IsNullOrEmpty(lastSync))
                {
                    date = DateTime.Parse(lastSync,
                      CultureInfo.InvariantCulture,
                      DateTimeStyles.AssumeUniversal);
                }
                return date;
            }
            set
            {
                // Stores the value only in the in-memory configuration; this setter does not call
                // Persist.
                m_Configuration["LastSync"] = value;
            }
        }

        [PropertyAttribute(
          ComponentAttributeName = "#.cameraid",
          ReadOnly = true,
          IsPublic = true,
          ReadAccess = 4,
          HttpServiceName = "thirdparties",
          ServiceName = "LantedorIntegrationManagerService"
        )]
        public string CameraId
        {
            // An empty CameraId tells CreateCamera that no device has been created remotely yet;
            // the private setter is written only there, just before the configuration is
            // persisted.
            get { return Convert.ToString(m_Configuration["CameraId"]); }
            private set { m_Configuration["CameraId"] = value; }
        }

        [PropertyAttribute(
          ComponentAttributeName = "#.jsonfile",
          ReadOnly = true,
          IsPublic = true,
          ReadAccess = 4,
          HttpServiceName = "thirdparties",
          ServiceName = "LantedorIntegrationManagerService"
        )]
        public string JsonFile
        {
            // Returns only the file name, not the full path, of the first top-level .json file in
            // the private data store, or an empty string when there is none. JsonConfigurationFile
            // keeps at most one such file there.
            get
            {
                string jsonFileName = string.Empty;

                DirectoryInfo directoryInfo = EnvironmentInfo.GetPrivateDataStoreDirectory(
                Guid.Parse("61368846-A745-47D9-9C46-8BC12FFC5FEC"), true);

                FileInfo[] fileInfo = directoryInfo.GetFiles("*.json", SearchOption.TopDirectoryOnly);
                if (fileInfo.Length > 0)
                {
                    jsonFileName = fileInfo[0].Name;
                }
                return jsonFileName;
            }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Under m_LockObject, a thread is created only when none is running, so a second Start
        /// returns true without starting another. The stop event is recreated first so the new loop
        /// waits on an unsignalled event. The return value reports whether the thread manager gave
        /// a non-negative id.
        /// </summary>
        public bool Start(params object[] args)
        {
            lock (m_LockObject)
            {
                if (m_SyncThreadId == -1)
                {
                    m_SynchonizationStopEvent = new ManualResetEvent(false);
                    m_IsStarted = true;
                    m_SyncThreadId = ThreadManager.GetInstance().GetPoolThread(ThreadManager.GetInstance().SystemThreadPoolId,
                              "BWCRoleSync",
                              SynchronizationThread,
                              true, null);
                }
            }
            return m_SyncThreadId >= 0;
        }

        /// <summary>
        /// Clears the started flag first so the loop leaves at its next check, then signals the
        /// event to cut short the 10-second wait, then asks the thread manager to stop the thread
        /// within 1000 ms. Any exception is logged, and the id is reset to -1 either way so Start
        /// can run again.
        /// </summary>
        public void Stop()
        {
            lock (m_LockObject)
            {
                if (m_SyncThreadId >= 0)
                {
                    try
                    {
                        m_IsStarted = false;
                        m_SynchonizationStopEvent.Set();
                        ThreadManager.GetInstance().StopThread(m_SyncThreadId, 1000);
                    }
                    catch (Exception e)
                    {
                        m_IonLogger.Log(TraceModule.FILE, TraceLevel.WARN, String.Format("LantedorBWCRole::Stop: failed to stop the synchronization thread with an exception: {0}", e));
                    }
                    m_SyncThreadId = -1;
                }
            }
        }

        /// <summary>
        /// Moves the uploaded file into the private data store. Before that, it deletes the first
        /// .json file already there so a single configuration file remains. Exceptions from Delete
        /// or MoveTo reach the caller; otherwise the method returns true.
        /// </summary>
        public bool JsonConfigurationFile(string uploadFilePath)
        {
            lock (m_LockObject)
            {
                //Get the private data store directory to store/upload the file
                DirectoryInfo directoryInfo = EnvironmentInfo.GetPrivateDataStoreDirectory(
                    Guid.Parse("61368846-A745-47D9-9C46-8BC12FFC5FEC"), true);

                FileInfo[] fileInfo = directoryInfo.GetFiles("*.json", SearchOption.TopDirectoryOnly);
                FileInfo jsonConfigurationFile = new FileInfo(uploadFilePath);

                //The json configuration file should be unique
                if (fileInfo != null && fileInfo.Length > 0)
                {
                    fileInfo[0].Delete();
                }
                //Move it to the BWC Role data store directory
                jsonConfigurationFile.MoveTo(Path.Combine(directoryInfo.FullName, jsonConfigurationFile.Name));
            }

            // Dropping the client makes the next InitializeClientLibrary call build a new one from
            // the new file, because a null client takes the create branch.
            if (Enabled == true)
            {
                lock (m_LockObjectBWCClient)
                {
                    m_ClientApi = null;
                }
            }

            return true;
        }

        /// <summary>
        /// Forces a new client so it is built with the current IP address and subnet. Taking the
        /// lock again inside InitializeClientLibrary is allowed, because Monitor locks are
        /// reentrant on the same thread.
        /// </summary>
        public void NetworkIPChanged()
        {
            lock (m_LockObjectBWCClient)
            {
                InitializeClientLibrary(true);
            }
        }

        /// <summary>
        /// Only the Online flag matters: for example, a state that includes Online turns offload
        /// mode on, and a later state without it turns it off. A repeated identical state is
        /// ignored. There is no lock here; the sync thread picks up the new flag at its next check
        /// point.
        /// </summary>
        public void DockingStateChanged(DockingStationState state)
        {
            if (m_LastKnownDockingState != state)
            {
                m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM, String.Format("BWC Role - Docking station state changed: {0}", state));

                if (state.HasFlag(DockingStationState.Online))
                {
                    m_IsOffloadMode = true;
                }
                else
                {
                    m_IsOffloadMode = false;
                }
                m_LastKnownDockingState = state;
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Runs on the pool thread until Stop signals the event. Each pass is wrapped in
        /// try/catch/finally, so an exception ends only that pass and the LED and transfer flag are
        /// reset after every pass.
        /// </summary>
        private void SynchronizationThread()
        {
            m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM, "BWC Role - Start the BWC Role synchronization thread");

            //Register the FileTransfertWatcherAPI only once per "task"
            IDataTransferWatcher dataTransfertWatcher = ServiceManager.GetInstance().GetService("BodyCamService") as IDataTransferWatcher;
            // If BodyCamService is missing or does not implement IDataTransferWatcher, no
            // registration is made and no unregistration happens at exit.
            if (dataTransfertWatcher != null)
            {
                m_DataTransfertClientId = dataTransfertWatcher.Register(this);
            }

            // The body runs first and then waits 10000 ms. WaitOne returns true once Stop sets the
            // event, and that ends the loop.
            do
            {
                try
                {
                    // When not offloading, a pass does nothing except the finally block that turns
                    // the LED off and clears the transfer flag.
                    if (m_IsOffloadMode && m_IsStarted)
                    {
                        // Passing false builds a client only if none exists; otherwise it
                        // reconnects only when the token has expired.
                        InitializeClientLibrary(false);

                        lock (m_LockObjectBWCClient)
                        {
                            //Bail out if client have not been correctly instantiated
                            if (m_ClientApi == null)
                            {
                                // In a do-while loop, continue jumps to the condition: the finally
                                // block runs, then the thread waits 10 seconds before trying
                                // again.
                                continue;
                            }
                        }

                        // Reads the client outside the lock just for logging.
                        m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM,
                            String.Format("BWC Role - Lantedor Client Library - base: {0} - token expiration: {1}", m_ClientApi.BaseAddress, m_ClientApi.TokenExpiration));

                        //Create the camera entry
                        CreateCamera();

                        //Bail out if camera have not been correctly created
                        if (m_Device == null)
                        {
                            continue;
                        }

                        //Get all the available video clips
                        List<VideoClipRangeBuilder.ClipRange> clipRanges = new List<VideoClipRangeBuilder.ClipRange>();
                        // The builder fills the list in place. Each range supplies the wearer id,
                        // video source, time range, video info and clips used below.
                        VideoClipRangeBuilder.BuildClipVideoTimeRange(clipRanges, null, null);

                        //Prepare/(clean) list of the uploaded clip
                        List<string> uploadedClipPath = new List<string>();

                        //Activate the upload mode (LED)
                        if (clipRanges.Count > 0) LedManager.GetInstance().SetDckUploadMode(true);

                        // For each range the order is user, then relation, then evidence, then
                        // resources, then completion. A failed step skips the rest of that range
                        // and moves to the next one, while an undock or a stop breaks out of the
                        // range loop entirely.
                        foreach (VideoClipRangeBuilder.ClipRange clipRange in clipRanges)
                        {
                            // Set inside the loop, so it stays true for the rest of the pass even
                            // after the last range, until the finally block clears it.
                            m_IsTransfertActive = true;
                            //Bail out because we receive an Undocking signal
                            if (!m_IsOffloadMode || !m_IsStarted)
                            {
                                break;
                            }
                            m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM,
                                String.Format("BWC Role - Try to upload a clip range - Start: {0} - End: {1} for wearer id: {2}", clipRange.TimeRange.StartDate, clipRange.TimeRange.EndDate, clipRange.WearerId));

                            //Create the user
                            UserPrincipalModel user = CreateUser(clipRange.WearerId);
                            if (user != null)
                            {
                                //Bail out because we receive an Undocking signal
                                if (!m_IsOffloadMode || !m_IsStarted)
                                {
                                    break;
                                }

                                m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM, "BWC Role - User created");

                                //Create the relations between the User and the Camera
                                if (CreateUserCameraRelation(user.PrincipalId, CameraId))
                                {
                                    m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM, "BWC Role - Relations created");

                                    //Bail out because we receive an Undocking signal
                                    if (!m_IsOffloadMode || !m_IsStarted)
                                    {
                                        break;
                                    }

                                    //Create Evidence
                                    EvidenceModel evidence = CreateEvidence(clipRange);
                                    if (evidence != null)
                                    {
                                        //Clear the uploaded clip list
                                        uploadedClipPath.Clear();
                                        m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM, "BWC Role -Evidence created");

                                        Boolean uploadFailure = false;
                                        // Sum of the uploaded clip durations in seconds. Example:
                                        // with three 300-second clips, the total reaches 900 after
                                        // the third and the loop stops. Later clips in that range
                                        // are not uploaded in this pass and stay in the archive
                                        // index.
                                        double totalTime = 0.0;
                                        //Create and Upload Resources
                                        for (int vtrIndex = 0; vtrIndex < clipRange.Clips.Count; ++vtrIndex)
                                        {
                                            //Bail out because we receive an Undocking signal
                                            if (!m_IsOffloadMode || !m_IsStarted)
                                            {
                                                break;
                                            }

                                            if (CreateAndUploadResource(vtrIndex, clipRange, evidence) != null)
                                            {
                                                m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM, "BWC Role - Resource uploaded: " + clipRange.Clips[vtrIndex].FullPath);
                                                uploadedClipPath.Add(clipRange.Clips[vtrIndex].FullPath);

                                                totalTime += clipRange.Clips[vtrIndex].End.Subtract(clipRange.Clips[vtrIndex].Start).TotalSeconds;
                                                //The maximum time to accumulate in one evidence is 15 minutes (900 seconds)
                                                if (totalTime >= 900)
                                                {
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM, "BWC Role - FAILED to upload Resource: " + clipRange.Clips[vtrIndex].FullPath);
                                                // One failed clip stops the range and leaves the
                                                // evidence uncompleted. Clips already uploaded for
                                                // it stay in the index, because removal only follows
                                                // completion.
                                                uploadFailure = true;
                                                break;
                                            }
                                        }

                                        //Complete Evidence if no clip upload failed
                                        if (!uploadFailure && m_IsStarted && m_IsOffloadMode)
                                        {
                                            CompleteEvidence completeEvidence = new CompleteEvidence();
                                            // Requests SHA-512 as the checksum algorithm for the
                                            // evidence completion.
                                            completeEvidence.checksumAlgorithm = ChecksumAlgorithm.Sha512;

                                            EvidenceModel completedEvidence = null;
                                            lock (m_LockObjectBWCClient)
                                            {
                                                completedEvidence = m_ClientApi?.CompleteEvidence(completeEvidence, evidence.EvidenceId);
                                            }
                                            // Null when the client was reset in the meantime,
                                            // because the null-conditional call then returns null,
                                            // or when the service returned nothing. In that case
                                            // the clips are not removed from the index.
                                            if (completedEvidence != null)
                                            {
                                                //Remove the collected clips from the archive manager file list
                                                IArchiveIndex archiveIndex = VideoArchiveIndex.GetInstance();
                                                foreach (string clipPath in uploadedClipPath)
                                                {
                                                    m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM, "BWC Role - Remove transfered clip: " + clipPath);
                                                    // Only clips whose evidence completed successfully
                                                    // are removed from the archive index.
                                                    archiveIndex.RemoveArchiveEntry(clipPath);
                                                }
                                                uploadedClipPath.Clear();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception ends only the current pass; the loop carries on after the
                    // usual 10-second wait.
                    m_IonLogger.Log(TraceModule.FILE, TraceLevel.WARN, String.Format("BWC Role -SyncThread failed with an exception: {0}", e));
                }
                finally
                {
                    // Runs after every pass, including ones left by continue or by an exception,
                    // so the upload LED is off between passes.
                    LedManager.GetInstance().SetDckUploadMode(false);
                    m_IsTransfertActive = false;
                }
            } while (!m_SynchonizationStopEvent.WaitOne(10000, true));

            //Unregister
            if (!string.IsNullOrEmpty(m_DataTransfertClientId) && dataTransfertWatcher != null)
            {
                // Unregisters with the same watcher instance and id obtained at the start of this
                // thread.
                dataTransfertWatcher.Unregister(m_DataTransfertClientId);
            }

            //Exit Thread
            m_SyncThreadId = -1;
        }

        /// <summary>
        /// Needs the JSON file in the private data store; without it the current client, or null,
        /// is left unchanged. A new client is created when none exists or when force is set;
        /// otherwise the same instance reconnects once TokenExpiration is earlier than UtcNow (for
        /// example, an expiry five minutes ago). On any exception the client is set to null, so the
        /// sync loop skips that pass.
        /// </summary>
        private void InitializeClientLibrary(bool force)
        {
            IServiceManager sm = ServiceManager.GetInstance();

            // The local IPv4 address and subnet mask are passed as strings to the client's connect
            // call.
            PropertyDescription localIPv4 = sm.GetPropertyDescription("system.ipaddressv4");
            PropertyDescription localSubnetv4 = sm.GetPropertyDescription("system.subnetmaskv4");

            lock (m_LockObjectBWCClient)
            {
                //Get the private data store directory to store/upload the file
                DirectoryInfo directoryInfo = EnvironmentInfo.GetPrivateDataStoreDirectory(
                    Guid.Parse("61368846-A745-47D9-9C46-8BC12FFC5FEC"), true);

                FileInfo[] fileInfo = directoryInfo.GetFiles("*.json", SearchOption.TopDirectoryOnly);
                if (fileInfo != null && fileInfo.Length > 0)
                {
                    try
                    {
                        if (m_ClientApi == null || force)
                        {
                            m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM,
                                String.Format("BWC Role Client Library initializing: JSON: {0} / IP: {1} / Subnet: {2}", fileInfo[0].FullName, localIPv4.Value, localSubnetv4.Value));

                            //Create BWC Role client
                            m_ClientApi = new BWCRoleClient();

                            m_ClientApi.InitializeConnectInstance(fileInfo[0].FullName, Convert.ToString(localIPv4.Value), Convert.ToString(localSubnetv4.Value));
                            m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM, "BWC Role Client Library initialized - Base Address: " + m_ClientApi.BaseAddress);
                        }
                        //we need to check the expiration of the token
                        else if (m_ClientApi.TokenExpiration < DateTime.UtcNow)
                        {
                            m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM,
                                String.Format("BWC Role - Token expired: JSON: {0} / IP: {1} / Subnet: {2}", fileInfo[0].FullName, localIPv4.Value, localSubnetv4.Value));
                            m_ClientApi.InitializeConnectInstance(fileInfo[0].FullName, Convert.ToString(localIPv4.Value), Convert.ToString(localSubnetv4.Value));
                            m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM, "BWC Role - Token expired - Client Library initialized - Base Address: " + m_ClientApi.BaseAddress);
                        }
                    }
                    catch (Exception e)
                    {
                        m_IonLogger.Log(TraceModule.FILE, TraceLevel.WARN, String.Format("LantedorBWCRole::InitializeClientLibrary: failed with an exception: {0}", e));
                        m_ClientApi = null;
                    }
                }
            }
        }

        /// <summary>
        /// Requires the serial number, company and model properties; if any is missing it returns
        /// without touching m_Device, so the pass stops. With no stored CameraId, it creates the
        /// device remotely, stores the returned id and persists the configuration so later runs
        /// reuse it. With a stored id and no cached device, it builds the model locally without a
        /// remote call. Failures are logged and leave m_Device null.
        /// </summary>
        private void CreateCamera()
        {
            IServiceManager sm = ServiceManager.GetInstance();

            PropertyDescription serialNumber = sm.GetPropertyDescription("system.serialnum");
            PropertyDescription company = sm.GetPropertyDescription("system.company");
            PropertyDescription model = sm.GetPropertyDescription("system.model");

            if (serialNumber == null || company == null || model == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(CameraId))
            {
                try
                {
                    //Create Camera
                    Device camera = new Device
                    {
                        DeviceIdentification = new DeviceIdentification
                        {
                            SerialNumber = serialNumber.Value.ToString(),
                            Manufacturer = company.Value.ToString(),
                            Model = model.Value.ToString(),
                            CommonName = model.Value.ToString()
                        },
                        DeviceType = DeviceType.audioVideoUnit
                    };

                    // With no client, the null-conditional call gives null; no id is stored and
                    // the pass stops at the m_Device check.
                    m_Device = m_ClientApi?.CreateDevice(camera);
                    if (m_Device != null)
                    {
                        this.CameraId = m_Device.DeviceId;
                        m_Configuration.Persist();
                    }
                }
                catch (Exception e)
                {
                    m_IonLogger.Log(TraceModule.FILE, TraceLevel.WARN, String.Format("LantedorBWCRole::CreateCamera: failed with an exception: {0}", e));
                }
            }
            else if (m_Device == null)
            {
                //Create a respresentation of Camera with the existing CameraId (no call to CreateDevice)
                m_Device = new DeviceModel
                {
                    DeviceId = CameraId,
                    DeviceIdentification = new DeviceIdentification
                    {
                        SerialNumber = serialNumber.Value.ToString(),
                        Manufacturer = company.Value.ToString(),
                        Model = model.Value.ToString(),
                        CommonName = model.Value.ToString()
                    },
                    DeviceType = DeviceType.audioVideoUnit.ToString()
                };
            }
        }
        /// <summary>
        /// Looks the wearer up by id and, if not found, creates an active user of the Active
        /// Directory type with that name. The lookup and the creation use separate lock sections,
        /// so the client can change between them. Returns null on any failure.
        /// </summary>
        private UserPrincipalModel CreateUser(string wearerId)
        {
            UserPrincipalModel user = null;
            try
            {
                //Try to find an existing user
                lock (m_LockObjectBWCClient)
                {
                    user = m_ClientApi?.GetUser(wearerId);
                }
                //create it if it doesn't exist
                if (user == null)
                {
                    User newUser = new User
                    {
                        Username = wearerId,
                        Type = UserType.UserActiveDirectory,
                        State = PrincipalState.Active
                    };

                    lock (m_LockObjectBWCClient)
                    {
                        user = m_ClientApi?.CreateUser(newUser);
                    }
                }
            }
            catch (Exception e)
            {
                m_IonLogger.Log(TraceModule.FILE, TraceLevel.WARN, String.Format("LantedorBWCRole::CreateUser: failed with an exception: {0}", e));
            }
            return user;
        }

        /// <summary>
        /// Fetches the principal again and requires the Active state before linking it to the
        /// camera. Returns true only when the relation call returns a result; every other path,
        /// including exceptions, returns false.
        /// </summary>
        private bool CreateUserCameraRelation(string principalId, string cameraId)
        {
            try
            {
                //Check that the user/principal is well Active
                UserPrincipalModel user = null;
                lock (m_LockObjectBWCClient)
                {
                    user = m_ClientApi?.GetUser(principalId);
                }
                if (user == null || user.State != PrincipalState.Active)
                {
                    return false;
                }

                //Add the relation between the user and the camera
                UserRelation relation = new UserRelation()
                {
                    UserRelationEntries = new UserRelationEntry[]
                    {
                        new UserRelationEntry()
                        {
                            // The relation entry covers one hour from now: for example, created at
                            // 14:00 UTC it ends at 15:00 UTC. The times use DateTime.ToString(),
                            // which follows the current culture.
                            UserId = principalId,
                            StartTimeUtc = DateTime.UtcNow.ToString(),
                            EndTimeUtc = DateTime.UtcNow.AddHours(1.0).ToString()
                        }
                    }
                };

                DeviceUsersRelationsModel relationResult = null;
                lock (m_LockObjectBWCClient)
                {
                    relationResult = m_ClientApi?.CreateRelationByDeviceId(relation, cameraId);
                }
                if (relationResult != null)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                m_IonLogger.Log(TraceModule.FILE, TraceLevel.WARN, String.Format("LantedorBWCRole::CreateUserCameraRelation: failed with an exception: {0}", e));
            }
            return false;
        }

        /// <summary>
        /// The source id is the range's video source, a colon, and the camera serial number. It is
        /// built outside the try block, so an exception there reaches the sync loop's catch instead
        /// of being logged here.
        /// </summary>
        private EvidenceModel CreateEvidence(VideoClipRangeBuilder.ClipRange clipRange)
        {
            //The "sourceid" format is the following: <C0/C1>:<undock_serial_number>
            String sourceId = clipRange.VideoSource + ":" + m_Device.DeviceIdentification.SerialNumber;

            EvidenceModel evidence = null;
            try
            {
                // The evidence name embeds the device id and the range start time, with hyphens in
                // place of colons in the time part.
                Evidence newEvidence = new Evidence
                {
                    Name = string.Format("Evidence for camera {0} recorded at {1:yyyy-MM-ddTHH-mm-ss}", m_Device.DeviceId, clipRange.TimeRange.StartDate),
                    SourceId = sourceId,
                    Device = new DeviceInfo
                    {
                        DeviceType = m_Device.DeviceType,
                        ExternalId = m_Device.DeviceId,
                        Manufacturer = m_Device.DeviceIdentification.Manufacturer,
                        SerialNumber = m_Device.DeviceIdentification.SerialNumber,
                        Model = m_Device.DeviceIdentification.Model
                    }
                };
                lock (m_LockObjectBWCClient)
                {
                    evidence = m_ClientApi?.CreateEvidence(newEvidence);
                }
            }
            catch (Exception e)
            {
                m_IonLogger.Log(TraceModule.FILE, TraceLevel.WARN, String.Format("LantedorBWCRole::CreateEvidence: failed with an exception: {0}", e));
            }
            return evidence;
        }

        /// <summary>
        /// Resolves the clip's archive path, converts it to a temporary MP4, creates a resource on
        /// the evidence, obtains an upload token, uploads the file, then completes the resource
        /// with its concurrency id. Returns the completed model, or null on any failure or when the
        /// conversion gives no path. The finally block deletes the MP4 in every case.
        /// </summary>
        private ResourceModel CreateAndUploadResource(int vtrIndex, VideoClipRangeBuilder.ClipRange clipRange, EvidenceModel evidenceModel)
        {
            ProtectedResourceModel protectedResourceModel = null;
            ResourceModel completeResourceModel = null;
            IArchiveIndex archiveIndex = VideoArchiveIndex.GetInstance();

            Mp4File mp4File = null;
            try
            {
                //use the index file for entry file path: <index_path>/../<file_path>
                string filePath = archiveIndex.GetEntryFullPath(clipRange.Clips[vtrIndex]);
                m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM, "Archive entry: " + filePath);

                //Convert vtr to mp4
                m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM, "Converting file: " + filePath + " to mp4");
                mp4File = Mp4Converter.ConvertMp4FileFromAsfFiles(new string[] { filePath }, null);

                m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM,
                    String.Format("file: {0} as been converted to mp4 - length: {1}", filePath, mp4File.FileLength));

                //Upload mp4
                if (!string.IsNullOrEmpty(mp4File.Path))
                {
                    using (FileStream readStream = new FileStream(mp4File.Path, FileMode.Open, FileAccess.Read))
                    {
                        readStream.Seek(0L, SeekOrigin.Begin);
                        Ion.Lantedor.Client.Data.Resource resource = new Ion.Lantedor.Client.Data.Resource()
                        {
                            Name = clipRange.Clips[vtrIndex].File.Substring(0, clipRange.Clips[vtrIndex].File.LastIndexOf('.')),
                            MimeType = "video/mp4",
                            MediaInfo = new MediaInfoModel()
                            {
                                Width = clipRange.VideoInfo.VideoWidth,
                                Height = clipRange.VideoInfo.VideoHeight,
                                VideoCodec = clipRange.VideoInfo.VideoCodec.ToString()
                            },
                            StartTimeUtc = clipRange.Clips[vtrIndex].Start.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'"),
                            EndTimeUtc = clipRange.Clips[vtrIndex].End.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'"),
                            ExpiryInMinutes = 10
                        };

                        lock (m_LockObjectBWCClient)
                        {
                            protectedResourceModel = m_ClientApi?.CreateResource(resource, evidenceModel.EvidenceId);
                        }
                        m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM, "Resource created...");

                        // Getting the token and uploading share one lock section, so the client
                        // cannot be replaced between the two calls.
                        lock (m_LockObjectBWCClient)
                        {
                            UploadTokenModel uploadTokenModel = m_ClientApi?.ObtainSasTokenResource(resource.ExpiryInMinutes, evidenceModel.EvidenceId, protectedResourceModel.ResourceId);

                            m_ClientApi?.UploadVideoToResource(uploadTokenModel.Uri, readStream);
                        }
                        m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM, "file: " + filePath + " uploaded");

                        CompleteResource completeResource = new CompleteResource()
                        {
                            ConcurrencyId = protectedResourceModel.ConcurrencyId,
                            MediaInfo = resource.MediaInfo
                        };
                        lock (m_LockObjectBWCClient)
                        {
                            completeResourceModel = m_ClientApi?.CompleteResource(completeResource, evidenceModel.EvidenceId, protectedResourceModel.ResourceId);
                        }
                        m_IonLogger.Log(TraceModule.FILE, TraceLevel.INFORM, "Resource completed...");
                    }
                }
            }
            catch (Exception e)
            {
                m_IonLogger.Log(TraceModule.FILE, TraceLevel.WARN, String.Format("LantedorBWCRole::CreateAndUploadResource: failed with an exception: {0}", e));
            }
            finally
            {
                //Remove the mp4 file
                mp4File?.DeleteFile();
            }
            return completeResourceModel;
        }
        #endregion

        #region IDataTransferStatus
        /// <summary>
        /// Read by the data-transfer watcher; it reflects the flag the sync loop sets and clears.
        /// </summary>
        public bool IsTransfertActive
        {
            get { return m_IsTransfertActive; }
        }

        public void ManagePermission()
        {
        }
        #endregion
    }
}
