/*
 * Registers a metadata recorder as a framework service through its class attributes, and exposes
 * metadata queries, recorder settings and recording-storage members for the service host and
 * storage callers. Every body returns a fixed value or does nothing: lifecycle checks report true,
 * queries, paths and the subscriber list return null, sizes and thresholds return zero, and typed
 * settings return their default. The class declares no fields, so setters keep nothing and a read
 * after a write still gives the fixed value. With no shared state, the order in which members are
 * called does not change any result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Framework.Archiving;
using Ion.Framework.Service;
using Ion.Services.Core.Data;
using Ion.Static;

namespace Ion.Services.Core
{
    /// <summary>
    /// The attributes carry the service identity, display text, category key, a health-check entry
    /// that starts in the unknown state, the configuration type as an assembly-qualified name and
    /// the version; no member of the class body reads them.
    /// </summary>
    [ServiceIdentifier("MetadataRecorderService"), Description("Metadata Recorder Service"), DisplayName("Metadata Recorder Service"), ServiceCategory("784E0669-6C59-4FD4-B6BC-0B8BDB894A02"), HealthCheck("MetadataRecorderService", "Metadata Recorder Service", "internalService", "Internal Services", HealthCheckState.unknown), ServiceConfiguration("Ion.Services.Core.Data.MetadataServiceConfiguration, Ion.Services.Core"), ServiceVersion("1.0")]
    public class MetadataRecorderService : BaseService, IMetadataRecorderService, IEventSubscribers, IRecordingStorage
    {
        #region fields
        #endregion
        #region structors
            /// <summary>
            /// NoInlining stops the JIT from inlining, so this and every other marked member runs
            /// as its own call frame.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
        public MetadataRecorderService()
        {
        }
        #endregion
        #region methods
            /// <summary>
            /// Both flags are ignored: a reset or restore-to-default request reports success
            /// without any work being done.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            return true;
        }
        
        /// <summary>
        /// Returning true tells the host that start-up succeeded, even though nothing is prepared
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Initialize()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Shutdown()
        {
        }

        /// <summary>
        /// Reports the service as valid whatever its configuration holds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Validate()
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
        {
            // Returns null rather than an empty list, so a caller must check for null before
            // iterating the result.
            return null;
        }
        #endregion
        #region properties
        /// <summary>
        /// PossibleValues allows only "gps" for this attribute; the setter keeps nothing, so the
        /// getter returns default(MetadataProvider) after any assignment.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.providers", PossibleValues = "gps", ReadAccess = 4, HttpServiceName = "system", ServiceName = "MetadataRecorderService", IsCodeDefined = true)]
        public MetadataProvider Providers
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(MetadataProvider);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
                set
            {
            }
        }
        /// <summary>
        /// The setter is private and empty, so outside code can only read the state, and the read
        /// always gives default(RecorderStatus).
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.recorderstate", ReadAccess = 4, HttpServiceName = "system", ServiceName = "MetadataRecorderService", IsCodeDefined = true)]
        public RecorderStatus RecorderState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(RecorderStatus);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
            }
        }
        /// <summary>
        /// Always reports storage as supported, with no check against any archive or disk.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.storagesupported", ReadAccess = 4, HttpServiceName = "system", ServiceName = "MetadataRecorderService", IsCodeDefined = true)]
        public bool StorageSupported
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Read-only and always null, so callers must not assume a profile name is present.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.archiveprofile", ReadAccess = 4, HttpServiceName = "system", ServiceName = "MetadataRecorderService", IsCodeDefined = true)]
        public string ArchiveProfile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        /// <summary>
        /// PossibleValues lists three grooming names, but the setter stores nothing, so reading
        /// back after setting "RetentionTime" still returns default(RecorderGroomingMethod).
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.groomingmethod", PossibleValues = "Manual,Chronological,RetentionTime", ReadAccess = 4, HttpServiceName = "system", ServiceName = "MetadataRecorderService", IsCodeDefined = true)]
        public RecorderGroomingMethod GroomingMethod
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(RecorderGroomingMethod);
            }
                            [MethodImpl(MethodImplOptions.NoInlining)]
        set
            {
            }
        }
        #endregion
        #region methods
        /// <summary>
        /// Each of the six Query overloads returns null whatever provider, date range, XPath
        /// fragment, field list or format it gets; a start date later than the end date is accepted
        /// without a check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Query(MetadataProvider provider, bool details)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Query(MetadataProvider provider, bool details, MetadataOutputFormat format)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Query(MetadataProvider provider, DateTime startDate, DateTime endDate, bool details, MetadataOutputFormat format)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Query(MetadataProvider provider, DateTime startDate, DateTime endDate, bool details, MetadataOutputFormat format, string[] fields)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Query(MetadataProvider provider, DateTime startDate, DateTime endDate, string xpathFragment, bool details, MetadataOutputFormat format)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Query(MetadataProvider provider, DateTime startDate, DateTime endDate, string xpathFragment, bool details, MetadataOutputFormat format, string[] fields)
        {
            return null;
        }
        /// <summary>
        /// Both QueryIndex overloads return null for any provider or date range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string QueryIndex(MetadataProvider provider)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string QueryIndex(MetadataProvider provider, DateTime startDate, DateTime endDate)
        {
            return null;
        }
        #endregion
        #region events
        /// <summary>
        /// The attribute binds this handler to the "System/CheckStorageAtBootup" topic; the body is
        /// empty, so a boot-time storage check causes no action.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriberAttribute("System/CheckStorageAtBootup")]
        public void OnCheckStorageAtBootup(object sender, string topicName, EventArgs e)
        {
        }
        /// <summary>
        /// Receives the recorder type of an active-archive change and does nothing with it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_ArchiveConfiguration_OnActiveArchiveChanged(RecorderType recorderType)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeRecorder()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisableRecorder()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateRegisteredRecorder()
        {
        }
        /// <summary>
        /// Returns true without starting anything, so a caller sees success on every call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool StartRecorder()
        {
            return true;
        }

        /// <summary>
        /// Returns true without stopping anything, so repeated stops also report success.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool StopRecorder()
        {
            return true;
        }
        
        /// <summary>
        /// Both the storage-full flag and the recommended base path are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnArchiveStorageFull(bool storageFull, string recommendedStorageBasePath)
        {
        }
        /// <summary>
        /// Returns null rather than an enumerator; a caller calling MoveNext on the result would
        /// get a NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return null;
        }
        #endregion
        #region recording storage
        /// <summary>
        /// Returns default(RecorderType) for every caller.
        /// </summary>
        public RecorderType RecorderType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(RecorderType);
            }
        }
        public ArchiveConfiguration ArchiveConfiguration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        /// <summary>
        /// No indexer is supplied; callers get null.
        /// </summary>
        public IArchiveIndex ArchiveIndexer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        /// <summary>
        /// The profile list is ignored, so ArchiveConfiguration still returns null afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateArchiveConfiguration(List<ArchiveProfile> archiveprofiles)
        {
        }
        /// <summary>
        /// A threshold of zero is returned on every read.
        /// </summary>
        public int DefaultArchiveThreshold
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
        }
        public string ArchiveDirectoryName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        public string RecordingDirectoryName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Always null, so building a path from it without a null check would fail.
        /// </summary>
        public string NextRecordingBasePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        public string CurrentRecordingBasePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            // The setter stores nothing; CurrentRecordingBasePath reads back null even after
            // assignment.
            [MethodImpl(MethodImplOptions.NoInlining)]
        set
            {
            }
        }
        /// <summary>
        /// Both size properties return 0L, so the current size never exceeds the total.
        /// </summary>
        public long TotalArchiveSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0L;
            }
        }
        public long CurrentArchiveSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0L;
            }
        }
        /// <summary>
        /// Returns 0L for any path, including null or one that does not exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long GetArchiveSizeFromPath(string path)
        {
            return 0L;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DataStoreUpdated()
        {
        }
        /// <summary>
        /// Suspend and resume change nothing; with no state, any number or order of calls has no
        /// effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SuspendRecording()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResumeRecording()
        {
        }
        /// <summary>
        /// Neither path is used, so a rebase leaves every path property returning null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StorageRebase(string oldPath, string newPath)
        {
        }
        #endregion
    }
}
