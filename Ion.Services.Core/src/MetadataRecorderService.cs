/*
 * Runs the metadata (GPS) recording service. It reads its configuration and archive profiles
 * during database setup. When the boot-time storage check event arrives, it starts a background
 * thread that registers with the metadata index and the groomer, creates the GPS recorder if the
 * Providers flags ask for it, checks storage and starts recording. RecorderState holds the shared
 * status, and every assignment through its setter raises a Recorder/RecorderStatusChanged event
 * that carries the active archive path. The groomer calls OnArchiveStorageFull to stop or restart
 * recording or to move to another path, and outside storage changes are handled by disabling and
 * re-initialising the recorder.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ServiceProcess;
using System.IO;
using System.ComponentModel;

using System.Transactions;
using System.Threading;
using System.Xml.Linq;
using Ion.Framework;
using Ion.Framework.Archiving;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Services.Core.Data;
using Ion.Services.Core.Common;
using VideoArchive = Ion.Framework.VideoArchive;

namespace Ion.Services.Core
{
    /// <summary>
    /// Plain pair of start and end times used to describe a time span; nothing here checks that
    /// Start is before End.
    /// </summary>
    public class MetaTimeRange
    {
        /// <summary>
        /// Gets or sets the start.
        /// </summary>
        /// <value>
        /// The start.
        /// </value>
        public DateTime Start
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the end.
        /// </summary>
        /// <value>
        /// The end.
        /// </value>
        public DateTime End
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Data holder describing one metadata archive item, exposed both as an archive entry and as a
    /// timed event.
    /// </summary>
    public class MetaArchiveEntry : IArchiveEntry, ITimeEvent
    {
        /// <summary>
        /// Gets or sets the start.
        /// </summary>
        /// <value>
        /// The start.
        /// </value>
        public DateTime Start
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the end.
        /// </summary>
        /// <value>
        /// The end.
        /// </value>
        public DateTime End
        {
            get;
            set;
        }
        /// <summary>
        /// Reports the same value as End, because no separate video end time is kept for metadata
        /// entries.
        /// </summary>
        public DateTime VideoEnd
        {
            get { return End; }
        }
        
        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>
        /// The source.
        /// </value>
        public string Source
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the directory path.
        /// </summary>
        /// <value>
        /// The directory path.
        /// </value>
        public string DirectoryPath
        {
            get;set;
        }

        public string FullPath
        {
            get;
            set;
        }

        public long FileSize
        {
            get;
            set;
        }


        public VideoArchive.VideoArchiveMediaInfo MediaInfo
        {
            get;
        }
    }

    [DisplayName("Metadata Recorder Service")]
    [Description("Metadata Recorder Service")]
    [ServiceIdentifier("MetadataRecorderService")]
    [ServiceCategory("784E0669-6C59-4FD4-B6BC-0B8BDB894A02")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Core.Data.MetadataServiceConfiguration, Ion.Services.Core")]
    [HealthCheck("MetadataRecorderService", "Metadata Recorder Service", "internalService", "Internal Services", HealthCheckState.unknown)]
#pragma warning disable 618
    public class MetadataRecorderService: BaseService, IMetadataRecorderService, IEventSubscribers, IRecordingStorage, IStorageObserver
#pragma warning restore 618
    {
        #region Constructor/Destructor
        /// <summary>
        /// Folder name under each archive base path. It is also the first part of
        /// RecordingDirectoryName and is used to build the paths rewritten by StorageRebase.
        /// </summary>
        const String c_ArchiveName = "IonMetadataArchive";

        /// <summary>
        /// Topic of the recorder state changes of the metadata recorders.
        /// </summary>
        public const string EV_RECORDERSTATECHANGED = "Recorder/RecorderStatusChanged";

        /// <summary>
        /// Holds the archive profiles and which one is active. It is created in InitializeDatabase,
        /// so properties that read it assume that method has already run.
        /// </summary>
        ArchiveConfiguration m_ArchiveConfiguration;
        IGroomer m_Groomer;

        /// <summary>
        /// One recorder per provider flag. CreateRegisteredRecorder adds entries only while holding
        /// m_LockService, and entries are never removed, so a provider gets at most one recorder.
        /// </summary>
        readonly Dictionary<MetadataProvider, IMetadataRecorder> m_Recorders = new Dictionary<MetadataProvider, IMetadataRecorder>();
        /// <summary>
        /// Backing field for RecorderState. InitializeRecorder also passes it by ref to
        /// RecorderHelper.CheckStorageStatus, which can change it without raising an event.
        /// </summary>
        RecorderStatus m_RecorderState = RecorderStatus.Initialising;
        /// <summary>
        /// Id of the background thread that is initialising the recorder, or -1 when none is
        /// pending. OnCheckStorageAtBootup, UpdateArchiveConfiguration and the finally block in
        /// InitializeRecorder all use this sentinel.
        /// </summary>
        int m_RecorderInitThreadId = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataRecorderService" /> class.
        /// </summary>
        public MetadataRecorderService()
            : base("metarecorder", false)
        {
            // Each string names one of the attributed public properties below, so renaming a
            // property requires changing the matching string here.
            base.AddPropertyRegInfo("Providers");
            base.AddPropertyRegInfo("RecorderState");
            base.AddPropertyRegInfo("StorageSupported");
            base.AddPropertyRegInfo("ArchiveProfile");
            base.AddPropertyRegInfo("GroomingMethod");

            // Registers the PropertyAttribute metadata on this instance with the service manager,
            // which exposes those properties under their "#." names.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
            // Caches the groomer singleton. Shutdown sets this field to null, so grooming calls
            // made after Shutdown would dereference null.
            m_Groomer = Groomer.GetInstance();
        }

        /// <summary>
        /// Seeds the configuration tables from the two embedded XML resources, loads the service
        /// configuration and builds the archive configuration from the stored profile string. Any
        /// exception marks the health check critical with internal_error and returns false, which
        /// leaves m_ArchiveConfiguration possibly unset.
        /// </summary>
        public override bool InitializeDatabase()
        {
            try
            {
                CreateDatabase(new String[] { "MetadataRecorderServiceConfiguration.xml", "GpsRecorderConfiguration.xml" }, new String[] { "MetadataRecorderServiceConfiguration", "GpsRecorderConfiguration" }, Resource.ResourceManager);
                m_Configuration = Ion.Framework.Service.Configuration.Retrieve("MetadataRecorderService", GetType().Name, typeof(MetadataRecorderServiceConfiguration), false);

                // Was there an override for the archive location?
                String archiveProfiles = m_Configuration["ArchiveProfiles"] as String;
                m_ArchiveConfiguration = new ArchiveConfiguration(RecorderType.Metadata, archiveProfiles, c_ArchiveName);
                // A configured base path that differs from the active profile, compared
                // case-insensitively, either selects the matching profile or, if that drive is not
                // available, is overwritten with the active profile's path and saved.
                if (!String.IsNullOrEmpty(Convert.ToString(m_Configuration["MetadataArchiveBasePath"])))
                {
                    String archiveStoragePath = Convert.ToString(m_Configuration["MetadataArchiveBasePath"]);
                    if (null != m_ArchiveConfiguration.ActiveArchiveProfile &&
                        String.Compare(archiveStoragePath, m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath, true) != 0)
                    {
                        // New storage location - ensure it is in the profile list
                        if (m_ArchiveConfiguration.IsSpecificArchiveAvailable(archiveStoragePath))
                        {
                            m_ArchiveConfiguration.ActiveArchiveProfile = m_ArchiveConfiguration.GetArchiveProfile(archiveStoragePath);
                        }
                        else
                        {
                            // Need to revert to default storage path as no drive
                            m_Configuration["MetadataArchiveBasePath"] = m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath;
                            Persist(null);
                        }
                    }
                }

                // The handler is attached only after the startup override above has been applied,
                // so it is not subscribed while that profile switch happens. Later switches
                // persist the new path and announce ChangingStorageDevice.
                m_ArchiveConfiguration.OnActiveArchiveChanged += ArchiveConfiguration_OnActiveArchiveChanged;

                // Make sure there isn't some temporary firmware left around
                DirectoryInfo firmwareDir = EnvironmentInfo.GetPrivateDataStoreDirectory(SystemConstants.FirmareUpdateStore, true);
                // The private firmware update store directory is created if missing and then
                // deleted recursively. QueryIndex writes its GPX files there, so files from an
                // earlier run are removed at each database initialisation.
                firmwareDir.Delete(true);
            }
            catch
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.internal_error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Health becomes healthy only when base.Initialize returns true. A false result or an
        /// exception, which is logged, both end as critical with the initialization error code.
        /// </summary>
        public override bool Initialize()
        {

            try
            {
                if (base.Initialize())
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
                    return true;
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.IEMService, "Initialization error", e);
            }
            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
            HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
            return false;
        }

        /// <summary>
        /// Shutdowns this instance.
        /// </summary>
        public override void Shutdown()
        {
            // Every recorder must implement IDisposable, because Cast throws InvalidCastException
            // on an item that does not.
            lock (m_LockService)
            {
                foreach (IDisposable recorder in m_Recorders.Values.Cast<IDisposable>())
                {
                    recorder.Dispose();
                }
            }
            // DisableRecorder runs after the recorders are disposed, so it sets ServiceEnabled on
            // already-disposed recorders and then raises two Idle state events.
            DisableRecorder();

            // Stops storage-full callbacks before the groomer reference is dropped, so
            // OnArchiveStorageFull is no longer invoked for this recorder type.
            m_Groomer.UnRegisterStorageFullUpdate(RecorderType);
            m_Groomer = null;
            base.Shutdown();
        }

        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Saves the current state of the properties to the registry.
        /// </summary>
        /// <param name="propertyNames">The property names.</param>
        public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
        {
            // Save this process's properties first.
            List<PropertyDescription> propertyList = new List<PropertyDescription>();
            // The base properties and every recorder's properties are saved inside one ambient
            // transaction. Complete is reached only when no save throws, so a failure in one
            // recorder leaves the whole scope uncommitted.
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
            {
                List<PropertyDescription> saveProps = base.SaveProperties(propertyNames);
                if (null != saveProps)
                {
                    propertyList.AddRange(saveProps);
                }

                lock (m_LockService)
                {
                    // Each recorder must derive from DataObject for this cast to succeed. Persist
                    // may return null, which is skipped.
                    foreach (DataObject obj in m_Recorders.Values.Cast<DataObject>())
                    {
                        saveProps = obj.Persist(propertyNames);
                        if (null != saveProps)
                        {
                            propertyList.AddRange(saveProps);
                        }

                    }
                }

                scope.Complete();
            }
            return propertyList;
        }

        #endregion

        #region Public Interfaces
        /// <summary>
        /// Gets or sets the recorders.
        /// </summary>
        /// <value>
        /// The recorders.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.providers", PossibleValues = "gps", ReadAccess = IonRole.Poweruser, HttpServiceName = "system", ServiceName = "MetadataRecorderService")]
        public MetadataProvider Providers
        {
            get
            {
                // The stored value is parsed case-insensitively, so "gps" or "GPS" both give
                // MetadataProvider.Gps. The setter stores the enum value itself, while this getter
                // casts the stored value to String.
                return (MetadataProvider)Enum.Parse(typeof(MetadataProvider), (String)m_Configuration["Providers"], true);
            }

            set
            {
                lock (m_LockService)
                {
                    m_Configuration["Providers"] = value;
                }
            }
        }

        /// <summary>
        /// Current status of the recorder
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.recorderstate", ReadAccess = IonRole.Poweruser, HttpServiceName = "system", ServiceName = "MetadataRecorderService")]
        public RecorderStatus RecorderState
        {
            // Returns the cached field only. Storage checks done through the ref parameter in
            // InitializeRecorder change this value without firing an event.
            get
            {
                return m_RecorderState;
            }
            private set
            {
                // The field is assigned before the event is built, so listeners that read
                // RecorderState see the new value. The same value is raised again even if it did
                // not change.
                m_RecorderState = value;
                EventManagerArgs recStateArgs = new EventManagerArgs(RecorderType.Metadata.ToString());
                recStateArgs["source"] = RecorderType.Metadata.ToString();
                recStateArgs["state"] = value.ToString();
                // Listeners get an empty archive path when no profile is active, for example after
                // DataStoreUpdated finds no available archive.
                recStateArgs["archive"] = (null != m_ArchiveConfiguration.ActiveArchiveProfile) ? m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath : String.Empty;
                base.RaiseEvent(RecorderType.Metadata.ToString(), "Recorder/RecorderStatusChanged", recStateArgs);
            }
        }

        /// <summary>
        /// Get if this service supports recording to the storage media
        /// </summary>
        /// <value>
        /// The storage supported.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.storagesupported", ReadAccess = IonRole.Poweruser, HttpServiceName = "system", ServiceName = "MetadataRecorderService")]
        public bool StorageSupported
        {
            get
            {
                // True as soon as at least one archive profile is configured, whether or not its
                // drive is currently available.
                return m_ArchiveConfiguration.ArchiveProfiles.Count > 0;
            }
        }

        /// <summary>
        /// Gets the archive profile.
        /// </summary>
        /// <value>
        /// The archive profile.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.archiveprofile", ReadAccess = IonRole.Poweruser, HttpServiceName = "system", ServiceName = "MetadataRecorderService")]
        public string ArchiveProfile
        {
            // The same serialised profile string that UpdateArchiveConfiguration writes back into
            // the "ArchiveProfiles" configuration value.
            get { return m_ArchiveConfiguration.ToString(); }
        }

        /// <summary>
        /// Gets the grooming method.
        /// </summary>
        /// <value>
        /// The grooming method.
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.groomingmethod", PossibleValues = "Manual,Chronological,RetentionTime", ReadAccess = IonRole.Poweruser, HttpServiceName = "system", ServiceName = "MetadataRecorderService")]
        public RecorderGroomingMethod GroomingMethod
        {
            // Parsed case-sensitively by name. Values written by the setter round-trip, because
            // Convert.ToString of an enum yields its name.
            get { return (RecorderGroomingMethod)Enum.Parse(typeof(RecorderGroomingMethod), Convert.ToString(m_Configuration["GroomingMethod"])); }
            set
            {
                m_Configuration["GroomingMethod"] = value; 
                // The new method is pushed to the groomer singleton straight away, in addition to
                // being stored for the next InitializeRecorder.
                Groomer.GetInstance().SetGroomingMethod(RecorderType.Metadata, value);
            }
        }

        /// <summary>
        /// Gets or sets the metadata archive path where metadata is being recorded
        /// </summary>
        /// <value>
        /// The metadata archive base path.
        /// </value>
        public String CurrentRecordingBasePath
        {
            get
            {
                // Null when no profile is active. OnArchiveStorageFull compares this value with
                // the groomer's recommended path.
                return (m_ArchiveConfiguration.ActiveArchiveProfile != null) ? m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath : null;
            }

            set
            {
                // A path that does not match any profile gives null and is silently ignored, so
                // the active profile stays unchanged.
                ArchiveProfile newProfile = m_ArchiveConfiguration.GetArchiveProfile(value);
                if (null != newProfile)
                {
                    m_ArchiveConfiguration.ActiveArchiveProfile = newProfile;
                }
            }
        }

        /// <summary>
        /// Gets the next metadata archive path where metadata will be recorded
        /// </summary>
        /// <value>
        /// The metadata archive base path.
        /// </value>
        public String NextRecordingBasePath
        {
            get
            {
                // Next profile chosen by the archive configuration; DataStoreUpdated switches to
                // it when the active archive disappears.
                return (m_ArchiveConfiguration.NextArchiveProfile != null) ? m_ArchiveConfiguration.NextArchiveProfile.ArchiveBasePath : null;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Queries the recorder of the provider for XML elements.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <param name="xpathFragment">The xpath fragment.</param>
        /// <returns></returns>
        public IEnumerable<XElement> XElementQuery(MetadataProvider provider, DateTime startDate, DateTime endDate, String xpathFragment)
        {
            // A provider without a created recorder gives an empty sequence rather than null,
            // unlike the Query overloads.
            if (m_Recorders.ContainsKey(provider))
            {
                return m_Recorders[provider].XElementQuery(startDate, endDate, xpathFragment);
            }
            // Coudn't query so return an empty array
            return Enumerable.Empty<XElement>();
        }

        /// <summary>
        /// Queries the specified provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="details">if set to <c>true</c> [details].</param>
        /// <returns></returns>
        public String Query(MetadataProvider provider, Boolean details)
        {
            // MinValue to MaxValue covers the whole archive; CSV is the default output format for
            // this overload.
            return Query(provider, DateTime.MinValue, DateTime.MaxValue, details, MetadataOutputFormat.CSV);
        }

        /// <summary>
        /// Queries the specified details.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="details">if set to <c>true</c> [details].</param>
        /// <param name="format">The format.</param>
        /// <returns></returns>
        public String Query(MetadataProvider provider, Boolean details, MetadataOutputFormat format)
        {
            return Query(provider, DateTime.MinValue, DateTime.MaxValue, details, format);
        }

        /// <summary>
        /// Queries the specified provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <param name="details">if set to <c>true</c> [details].</param>
        /// <param name="format">The format.</param>
        /// <returns></returns>
        public String Query(MetadataProvider provider, DateTime startDate, DateTime endDate, Boolean details, MetadataOutputFormat format)
        {
            return Query(provider, startDate, endDate, details, format, null);
        }

        /// <summary>
        /// Queries the specified provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <param name="details">if set to <c>true</c> [details].</param>
        /// <param name="format">The format.</param>
        /// <param name="fields">The fields.</param>
        /// <returns></returns>
        public String Query(MetadataProvider provider, DateTime startDate, DateTime endDate, Boolean details, MetadataOutputFormat format, String[] fields)
        {
            // Only Gps is handled. Other providers return null, as does a detailed Gps query
            // before its recorder exists. A summary query (details false) returns the path of a
            // GPX file, not its contents.
            if (provider == MetadataProvider.Gps)
            {
                if (details)
                {
                    if (m_Recorders.ContainsKey(provider))
                    {
                        return m_Recorders[provider].Query(startDate, endDate, format, fields);
                    }
                }
                else
                {
                    return QueryIndex(provider, startDate, endDate);
                }
            }
            return null;
        }

        /// <summary>
        /// Queries the specified provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="xpathFragment">The xpath fragment.</param>
        /// <param name="details">if set to <c>true</c> [details].</param>
        /// <returns></returns>
        public String Query(MetadataProvider provider, DateTime startDate, DateTime endDate, String xpathFragment, Boolean details, MetadataOutputFormat format)
        {
            return Query(provider, startDate, endDate, xpathFragment, details, format, null);
        }

        /// <summary>
        /// Queries the specified provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="xpathFragment">The xpath fragment.</param>
        /// <param name="details">if set to <c>true</c> [details].</param>
        /// <param name="format">The format.</param>
        /// <param name="fields">The fields.</param>
        /// <returns></returns>
        public String Query(MetadataProvider provider, DateTime startDate, DateTime endDate, String xpathFragment, Boolean details, MetadataOutputFormat format, String[] fields)
        {
            // Same branching as the overload without an XPath fragment; the fragment is passed to
            // the recorder only on the detailed path and is ignored for index summaries.
            if (provider == MetadataProvider.Gps)
            {
                if (details)
                {
                    if (m_Recorders.ContainsKey(provider))
                    {
                        return m_Recorders[provider].Query(startDate, endDate, xpathFragment, format, fields);
                    }
                }
                else
                {
                    return QueryIndex(provider, startDate, endDate);
                }
            }
            return null;
        }

        /// <summary>
        /// Queries the index.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <returns></returns>
        public String QueryIndex(MetadataProvider provider)
        {
            return QueryIndex(provider, DateTime.MinValue, DateTime.MaxValue);
        }

        /// <summary>
        /// Queries the index.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="startDate">The start.</param>
        /// <param name="endDate">The end.</param>
        /// <returns></returns>
        public String QueryIndex(MetadataProvider provider, DateTime startDate, DateTime endDate)
        {
            // Builds a GPX 1.1 track document from the index elements for the provider and range.
            // It writes the document to a new file named with a fresh GUID plus ".dat" and returns
            // that full path. The files accumulate until InitializeDatabase deletes the directory.
            List<XElement> elements = MetadataRecorderIndex.GetInstance().QueryIndex(provider, startDate, endDate);
            // Move to gpx file
            String fileName = Path.Combine(Ion.Framework.EnvironmentInfo.GetPrivateDataStoreDirectory(SystemConstants.FirmareUpdateStore, true).FullName, Guid.NewGuid().ToString() + ".dat");
            // The device name becomes the GPX metadata name, and the OEM name read from board info
            // below becomes the author.
            String systemName = ServiceManager.GetInstance().GetPropertyDescription("system.devicename").Value as String;
            using (StreamWriter outputXml = new StreamWriter(fileName))
            {
#pragma warning disable 618
                BoardInfoString pauthor;
                pauthor = new BoardInfoString();
                BoardInfoWrapper.GetOemName(ref pauthor);
#pragma warning restore 618
                outputXml.WriteLine("<gpx xmlns=\"http://www.topografix.com/GPX/1/1\" version=\"1.1\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">");
                outputXml.WriteLine("<metadata>");
                outputXml.WriteLine("<name>{0}</name>", systemName);
                outputXml.WriteLine("<author><name>{0}</name></author>", pauthor.value);
                // Creation time is written in UTC using the GPX date-time layout, for example
                // 2020-01-02T03:04:05Z.
                outputXml.WriteLine("<time>{0}</time>", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"));
                outputXml.WriteLine("</metadata>");
                outputXml.WriteLine("<trk>");
                // Each index element is serialised as-is between the trk tags, so the index must
                // return elements that are valid track content. An empty result still produces a
                // well-formed file with an empty track.
                foreach (XElement el in elements)
                {
                    outputXml.WriteLine(el.ToString());
                }
                outputXml.WriteLine("</trk>");
                outputXml.WriteLine("</gpx>");
                outputXml.Close();
            }
            return fileName;
        }

        /// <summary>
        /// Called when [check storage at bootup].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        [EventSubscriber("System/CheckStorageAtBootup")]
        public void OnCheckStorageAtBootup(Object sender, String topicName, EventArgs e)
        {
            try
            {
                // Starts the initialisation thread only when none is pending, so repeated boot-up
                // events do not run InitializeRecorder twice at the same time.
                if (-1 == m_RecorderInitThreadId)
                {
                    m_RecorderInitThreadId = ThreadManager.GetInstance().CreateThread("InitRec", new ThreadStart(InitializeRecorder), true, null);
                }
            }
            catch { }
        } 
        #endregion

        #region Private Methods

        /// <summary>
        /// Saves the new active base path so the next InitializeDatabase starts from it. It then
        /// announces ChangingStorageDevice directly, without changing m_RecorderState, with an
        /// empty archive path when no profile is active.
        /// </summary>
        private void ArchiveConfiguration_OnActiveArchiveChanged(RecorderType recorderType)
        {
            String activeArchiveDir = String.Empty;

            if (null != m_ArchiveConfiguration.ActiveArchiveProfile)
            {
                m_Configuration["MetadataArchiveBasePath"] = m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath;
                Persist(null);
                activeArchiveDir = m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath;
            }

            EventManagerArgs recStateArgs = new EventManagerArgs(RecorderType.Metadata.ToString());
            recStateArgs["source"] = RecorderType.Metadata.ToString();
            recStateArgs["state"] = RecorderStatus.ChangingStorageDevice;
            recStateArgs["archive"] = activeArchiveDir;
            base.RaiseEvent(RecorderType.Metadata.ToString(), "Recorder/RecorderStatusChanged", recStateArgs);
        }

        private void InitializeRecorder()
        {
            // The whole initialisation runs under the service lock, so it cannot interleave with
            // DisableRecorder, SaveProperties or Shutdown's disposal loop.
            lock (m_LockService)
            {
                try
                {
                    // Set state to unknown then check storage and correct if necessary
                    RecorderState = RecorderStatus.Initialising;

                    ((IRecordingStorageHandler)MetadataRecorderIndex.GetInstance()).RegisterRecordingStorage(this);
                    ((IRecordingStorageHandler)m_Groomer).RegisterRecordingStorage(this);

                    // Initialization is synchronous - can make assumptions that when we exit the method the recorder is in its definitive state
                    m_Groomer.SetGroomingMethod(RecorderType, GroomingMethod);
                    // From here the groomer can call OnArchiveStorageFull for the metadata
                    // recorder type.
                    m_Groomer.RegisterStorageFullUpdate(RecorderType, OnArchiveStorageFull);

                    // Creates the GPS recorder only if the Providers flags include Gps and none
                    // exists yet, so re-running initialisation keeps the existing recorder.
                    CreateRegisteredRecorder();
                    // CheckStorageStatus writes m_RecorderState through the ref parameter, which
                    // bypasses the property setter. Comparing with the saved value and
                    // re-assigning the property publishes that change as an event.
                    RecorderStatus originState = m_RecorderState;
                    Boolean bCheckStorage = RecorderHelper.CheckStorageStatus(ref m_ArchiveConfiguration, ref m_RecorderState, LedManager.GetInstance().RecordingDriveDetected);
                    if (originState != m_RecorderState)
                    {
                        RecorderState = m_RecorderState;
                    }
                    // If storage not good then leave in stopped state until storage checked
                    if (bCheckStorage)
                    {
                        // When storage needs checking, the method returns before starting the
                        // recorder. The finally block still clears the thread id, but the
                        // MetadataArchiveStorageInitialized event is not fired.
                        return;
                    }

                    // Reached only when storage is usable: the storage check is flagged and
                    // recording starts, which sets the state to Recording.
                    Troubleshooting.SetRecorderStorageCheck(true);
                    StartRecorder();
                }
                finally
                {
                    // Always clears the pending-thread marker, even on the early return or an
                    // exception, so a later boot event or UpdateArchiveConfiguration can start a
                    // new initialisation.
                    m_RecorderInitThreadId = -1;
                }

                // Raise Archive Storage Initialized event
                EventManager.GetInstance().Fire("MetadataRecorderService", "System/MetadataArchiveStorageInitialized", null);
            }
        }

        /// <summary>
        /// Recorders are disabled before grooming is deactivated. The state ends as Idle, and two
        /// Idle events are raised: one from StopRecorder and one here.
        /// </summary>
        private void DisableRecorder()
        {
            lock (m_LockService)
            {
                m_Logger.Log(TraceModule.IEMMetadataRecorder, TraceLevel.Info, "Stopping metadata recorder service.");

                // Deactivate the groomer activity - the corresponding handling code will be triggered
                // by the framework synchronously - as such, we can assume that the recorder will not do anything
                // funky once we exit the method, its definitive state.
                StopRecorder();
                m_Groomer.DeactivateGrooming(RecorderType);
                m_Logger.Log(TraceModule.IEMRecorder, TraceLevel.Debug, "Metadata recorder service stopped.");
                RecorderState = RecorderStatus.Idle;
            }
        }

        /// <summary>
        /// Creates the registered recorder.
        /// </summary>
        private void CreateRegisteredRecorder()
        {
            // Providers is treated as a bit flag set; any value whose Gps bit is set creates the
            // GPS recorder.
            if ((Providers & MetadataProvider.Gps) > 0 &&
                !m_Recorders.ContainsKey(MetadataProvider.Gps))
            {
                // The recorder is registered with this service as its recording storage before it
                // is stored, so it can read the archive paths and directory names given below.
                IMetadataRecorder recorder = new GpsRecorder();
                ((IRecordingStorageHandler)recorder).RegisterRecordingStorage(this);
                m_Recorders.Add(MetadataProvider.Gps, recorder);
            }
        }

        /// <summary>
        /// Starts the recorder.
        /// </summary>
        private Boolean StartRecorder()
        {
            // A groomer that fails to activate is only logged. Recording still starts and the
            // state still becomes Recording.
            if (!m_Groomer.ActivateGrooming(RecorderType))
            {
                m_Logger.Log(TraceModule.IEMRecorder, TraceLevel.Terse, "Unable to start the groomer");
            }
            foreach (IMetadataRecorder recorder in m_Recorders.Values.Cast<IMetadataRecorder>())
            {
                recorder.ServiceEnabled = true;
            }
            RecorderState = RecorderStatus.Recording;
            return true;
        }

        /// <summary>
        /// Stops the recorder.
        /// </summary>
        private Boolean StopRecorder()
        {
            // Only switches recorders off; no recorder is disposed or removed, so StartRecorder
            // can enable them again.
            foreach (IMetadataRecorder recorder in m_Recorders.Values)
            {
                recorder.ServiceEnabled = false;
            }
            RecorderState = RecorderStatus.Idle;
            return true;
        }

        /// <summary>
        /// Called when [archive storage full].
        /// </summary>
        /// <param name="storageFull">if set to <c>true</c> [storage full].</param>
        private void OnArchiveStorageFull(Boolean storageFull, String recommendedStorageBasePath)
        {
            // If the groomer is changing the recording archive, change it first - then stop/start the recorder
            if (recommendedStorageBasePath != CurrentRecordingBasePath)
            {
                // The path is switched before the recorder is stopped or started. A recommended
                // path that matches no profile leaves the active profile unchanged.
                CurrentRecordingBasePath = recommendedStorageBasePath;
            }

            if (storageFull)
            {
                // The storage-state event is raised only on the change into Full. Repeated full
                // callbacks just stop the recorder again.
                if (RecorderState != RecorderStatus.Full)
                {
                    String origin = "recorder";
                    EventManagerArgs args = new EventManagerArgs(origin);
                    args["full"] = "true";
                    base.RaiseEvent(origin, "Recorder/StorageStateChanged", args);
                }

                // StopRecorder sets Idle first, then the state is overwritten with Full, so
                // listeners see two state events in that order.
                StopRecorder();
                RecorderState = RecorderStatus.Full;
            }
            else
            {
                // The not-full event is raised only when leaving the Full state; a not-full
                // callback while recording just restarts the recorder.
                if (RecorderState == RecorderStatus.Full)
                {
                    String origin = "metarecorder";
                    EventManagerArgs args = new EventManagerArgs(origin);
                    args["full"] = "false";
                    base.RaiseEvent(origin, "Recorder/StorageStateChanged", args);
                }

                StartRecorder();
                RecorderState = Enabled ? RecorderStatus.Recording : RecorderStatus.Recording;
            }
        }


        /// <summary>
        /// Returns the same single subscription that is declared by the attribute on
        /// OnCheckStorageAtBootup.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            List<EventSubscriberAttribute> subscribers = new List<EventSubscriberAttribute>();
            subscribers.Add(new EventSubscriberAttribute("System/CheckStorageAtBootup", OnCheckStorageAtBootup));
            return subscribers.GetEnumerator();
        }
        #endregion

        #region IMetadataRecorderService Members


        public RecorderType RecorderType
        {
            get { return RecorderType.Metadata; }
        }

        public ArchiveConfiguration ArchiveConfiguration
        {
            get { return m_ArchiveConfiguration; }
        }

        public IArchiveIndex ArchiveIndexer
        {
            // The same index singleton that InitializeRecorder registers this service with and
            // that QueryIndex reads from.
            get { return MetadataRecorderIndex.GetInstance(); }
        }

        /// <summary>
        /// Updates the profiles in memory and then persists their serialised form in a transaction.
        /// It then stops any pending initialisation thread, with a 5000 timeout argument, and
        /// starts DataStoreUpdated on a new thread, which becomes the pending thread id.
        /// </summary>
        public void UpdateArchiveConfiguration(List<ArchiveProfile> archiveprofiles)
        {
            m_ArchiveConfiguration.UpdateProfiles(archiveprofiles);
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
            {
                lock (m_LockService)
                {
                    m_Configuration["ArchiveProfiles"] = m_ArchiveConfiguration.ToString();
                }
                scope.Complete();
            }

            // The id is read into a local once, so the check and the stop use the same value even
            // if InitializeRecorder clears the field in between.
            int recorderInitThread = m_RecorderInitThreadId;
            if (recorderInitThread != -1)
            {
                ThreadManager.GetInstance().StopThread(recorderInitThread, 5000);
            }

            m_RecorderInitThreadId = ThreadManager.GetInstance().CreateThread("Meta.DataStoreUpdated", new ThreadStart(DataStoreUpdated), true, null);
        }


        public int DefaultArchiveThreshold
        {
            // Default threshold for the metadata recorder type, as provided by
            // ArchiveConfiguration.
            get { return ArchiveConfiguration.DefaultArchiveThreshold(RecorderType.Metadata); }
        }

        public String ArchiveDirectoryName
        {
            get { return c_ArchiveName; }
        }

        /// <summary>
        /// Metadata is stored in a per-board folder. For example, a motherboard serial "AB12" gives
        /// "IonMetadataArchive" combined with "ab12", because the serial is lower-cased.
        /// </summary>
        public String RecordingDirectoryName
        {
            get
            {
#pragma warning disable 618
                BoardInfoString sn;
                sn = new BoardInfoString();
                BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.Motherboard, ref sn);
#pragma warning restore 618
                return Path.Combine(c_ArchiveName, sn.ToString().ToLower());
            }
        }

        public long TotalArchiveSize
        {
            get
            {
                return MetadataRecorderIndex.GetInstance().GetTotalArchiveSize();
            }
        }

        public long CurrentArchiveSize
        {
            get
            {
                // Measures only the active profile's base path, so it requires an active profile;
                // use TotalArchiveSize for all paths.
                return MetadataRecorderIndex.GetInstance().GetArchiveSizeFromPath(m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath);
            }
        }

        public long GetArchiveSizeFromPath(String path)
        {
            return MetadataRecorderIndex.GetInstance().GetArchiveSizeFromPath(path);
        }

        public IEnumerable<String> StoragePaths
        {
            get
            {
                // The Select is deferred, so the paths reflect the profile list at the time the
                // sequence is enumerated, not when the property was read.
                return m_ArchiveConfiguration.ArchiveProfiles.Select(ap => ap.ArchiveBasePath);
            }
        }

        /// <summary>
        /// When some archive is available but the active one is not, it moves to the next profile;
        /// when none is available, it clears the active profile. Either way, a full disable and
        /// re-initialise cycle follows so the recorders pick up the result.
        /// </summary>
        public void DataStoreUpdated()
        {
            if (m_ArchiveConfiguration.IsArchiveAvailable)
            {
                if (!m_ArchiveConfiguration.IsActiveArchiveAvailable)
                {
                    m_ArchiveConfiguration.ActiveArchiveProfile = m_ArchiveConfiguration.NextArchiveProfile;
                }
            }
            else
            {
                m_ArchiveConfiguration.ActiveArchiveProfile = null;
            }

            DisableRecorder();
            InitializeRecorder();            
        }


        /// <summary>
        /// Stops recording and grooming, leaving the state Idle, which is the state ResumeStorage
        /// checks.
        /// </summary>
        public void SuspendStorage()
        {
            DisableRecorder();
        }

        public void ResumeStorage()
        {
            // Re-initialises only from Idle; a recorder that is Recording, Full or still
            // initialising is left alone.
            if (RecorderState == RecorderStatus.Idle)
            {
                InitializeRecorder();
            }
        }

        /// <summary>
        /// Moves the archive folder from one root to another. For example, root "D:\" and "E:\"
        /// turn "D:\IonMetadataArchive" into "E:\IonMetadataArchive" inside the stored profile
        /// string.
        /// </summary>
        public void StorageRebase(String oldRootPath, String newRootPath)
        {
            String oldArchive = Path.Combine(oldRootPath, ArchiveDirectoryName);
            String newArchive = Path.Combine(newRootPath, ArchiveDirectoryName);

            lock (m_LockService)
            {
                String archiveProfiles = m_Configuration["ArchiveProfiles"] as String;
                // "Auto" contains no explicit path, so Replace leaves it unchanged, but the
                // in-memory archive is still rebased.
                if (archiveProfiles.Contains(oldArchive) || archiveProfiles == "Auto")
                {
                    // The rewritten profile string is saved in its own transaction before the
                    // in-memory configuration is rebased, all under the service lock.
                    using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        m_Configuration["ArchiveProfiles"] = archiveProfiles.Replace(oldArchive, newArchive);
                        m_Configuration.Persist();
                        scope.Complete();
                    }

                    ArchiveConfiguration.RebaseArchive(oldArchive, newArchive);
                }
            }
        }
        #endregion
    }
}
