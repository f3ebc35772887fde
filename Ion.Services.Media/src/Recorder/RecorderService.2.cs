using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Transactions;
using System.IO;
using System.Security.Cryptography;
using System.Linq;
using System.Reflection;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Debug;
using Ion.Framework.Configuration;
using Ion.Framework.Data;
using Ion.Framework.Communication;
using Ion.Framework.Utilities;
using Ion.Framework.Archiving;
using Ion.Framework.Scheduling;
using Ion.Framework.Wcf;
using Ion.Framework.Ntp;
using Ion.Framework.Media;
using Ion.Services.Ports.Common;
using Ion.Services.Media.Ports.Common;
using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Services.Media.Video;
using Ion.Services.Media.Audio;
using Ion.Services.Media.Data;
using Ion.Services.Media.Utilities;
using Ion.Services.Media.Recorder;

namespace Ion.Services.Media.Recorder
{
    /// <summary>
    /// Implements the ION media recorder service
    /// </summary>
    [System.ComponentModel.Description( "Recorder service" )]
    [ServiceVersion( "1.0" )]
    [System.ComponentModel.DisplayName( "ION Recorder Service" )]
    [ServiceIdentifier( "RecorderService" )]
    [ServiceCategory( "A9727246-98DF-4d03-84E7-2E3C916D7D42" )]
    [ServiceConfiguration( "Ion.Services.Media.Data.RecorderServiceConfiguration, Ion.Services.Media" )]
    [EventPublisher( "System/ArchiveStorageInitialized" )]
    [HealthCheck( "RecorderService", "Recorder", "internalservice", "Internal Services", HealthCheckState.unknown )]
    public partial class RecorderService : BaseService, IMediaRecorder, IEventSubscribers, IStatisticProviders, IRecordingStorage
    {
        /// <summary>
        /// This is the textual "D" form of the fixed Guid, computed once per process.
        /// </summary>
        static string s_Guid = new Guid( "0F970C0F-CFA9-40C6-AF1B-DB646338F095" ).ToString();

        /// <summary>
        /// This is the PBKDF2 iteration count used for the Rfc2898 key derivation. Changing it, or
        /// the key size below, changes every key derived from the same password and salt. Data
        /// encrypted under the old values would then no longer decrypt with the new ones.
        /// </summary>
        static int s_Rfc2898KeygenIterations = 100;//from https://msdn.microsoft.com/en-us/library/system.security.cryptography.rfc2898derivebytes.-ctor(v=vs.110).aspx
        /// <summary>
        /// 128 bits is 16 bytes, which is one of the key sizes AES accepts.
        /// </summary>
        static int s_AesKeySizeInBits = 128;

        /// <summary>
        /// Constructor
        /// </summary>
        public RecorderService()
            : base()
        {
            // IntPtr.Zero marks that no unmanaged recorder has been created yet. The constructor
            // creates none.
            m_unmanagedRecorder = IntPtr.Zero;
            m_RecorderThreadMonitor = new ThreadLife();
            m_ConnectToServerThreadMonitor = new ThreadLife();
            m_PostRecordThreadMonitor = new ThreadLife();
            m_EventProcessingThreadMonitor = new ThreadLife();

            // Both events start unsignalled, so a thread waiting on either one blocks until Set is
            // called on it.
            m_TerminateEventProcessingThreadEvent = new ManualResetEvent( false );
            m_EndPostRecordThreadEvent = new ManualResetEvent( false );

            // The input table and the video input registry both start empty. Inputs are added to
            // them only after construction.
            m_recorderInputTable = new List<RecorderInput>();
            m_inputTableLock = new GenericReaderWriter();
            m_videoInputRegistry = new Hashtable();

            m_chronographer = new Chronographer();

            // The clip list is created only when the device country is Japan. On every other
            // device this constructor leaves m_clipList null, so any code that uses it must check
            // for null first.
            if( Ion.Framework.DeviceCountry.CurrentCountry == DeviceCountry.j9Japan )
            {
                m_clipList = new List<RecordedClipInfo>();
            }
        }

        /// <summary>
        /// This always returns true, so the framework never sees this service as disabled.
        /// </summary>
        public override bool IsServiceEnabled()
        {
            // always being enabled is critic.
            return true;
        }

        /// <summary>
        /// Reports whether the service is currently 'Enabled'
        /// </summary>
        [Ion.Framework.Property( ComponentAttributeName = "#.enabled",
                                 IsPublic = true,
                                 IsCodeDefined = true,
                                 HttpServiceName = "media",
                                 ServiceName = "RecorderService",
                                 ReadAccess = 1 )]
        public override bool Enabled
        {
            // This always reports true, whatever was last assigned.
            get
            {
                return true;
            }
            // Assigned values are ignored, so the service cannot be switched off through
            // "#.enabled".
            set
            {
                return;
            }
        }

        /// <summary>
        /// This reports success without touching any database, for every combination of reset and
        /// default flags.
        /// </summary>
        public override bool InitializeDatabase( bool resetConfiguration, bool toDefault )
        {
            return true;
        }

        void m_ArchiveConfiguration_OnActiveArchiveChanged( RecorderType recorderType )
        {
            return;
        }

        /// <summary>
        /// Used to initialize this object.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            ConsoleLogger.PrintTime( "Media", "Recorder starting execution at " );
            ConsoleLogger.Flush();

            return true;
        }

        private List<StatisticElement> GetRecorderStatisticElements()
        {
            return null;
        }

        /// <summary>
        /// Used to shutdown the service
        /// </summary>
        public override void Shutdown()
        {
            return;
        }

        /// <summary>
        /// Create a property save metadata for the given property names
        /// </summary>
        /// <param name="propertyNames"></param>
        /// <returns></returns>
        public override List<PropertyDescription> SaveProperties( PropertyNameList propertyNames )
        {
            return null;
        }

        /// <summary>
        /// Retreive field info using reflection
        /// </summary>
        /// <param name="propertyName">Name of the field being queried</param>
        /// <param name="alternatePropertyName">Full Property Name</param>
        /// <param name="instance">Is the Object on which the field is being invoked</param>
        /// <returns></returns>
        protected override PropertyInfo GetPropertyInfo( string propertyName, string alternatePropertyName, out object instance )
        {
            instance = null;
            return null;
        }

        /// <summary>
        /// Validates the construction of the Component string.
        /// </summary>
        /// <param name="alternatePropertyName">The alternatePropertyName Component</param>
        /// <returns>Whether the component is valid or not.</returns>
        public override bool IsComponentValid( string alternatePropertyName )
        {
            return true;
        }

        /// <summary>
        /// Method without locking
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="memory"></param>
        public override void ExportConfiguration( StreamWriter writer, bool memory )
        {
            return;
        }

        /// <summary>
        /// Returns whether the GeneralConfiguration is valid or not.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Get record entries in range of time.  If startTime = endTime, only records containing the time are counted.
        /// </summary>
        /// <param name="unitWildcard">Unit Wildcard</param>
        /// <param name="inputWildcard">Input Wildcard</param>
        /// <param name="startTime">Start time.  DateTime.MinValue to ignore the time range</param>
        /// <param name="endTime">End time, inclusively.  DateTime.MaxValue to ignore the time range.</param>
        /// <param name="includeFilePath">Whether the file path is included</param>
        /// <returns>Record entries.  An empty list on failure</returns>
        public List<IArchiveEntry> GetClipListInfo( string unitWildcard, string inputWildcard, DateTime startTime, DateTime endTime, bool includeFilePath )
        {
            return null;
        }

        /// <summary>
        /// Get record entries in range of time.  If startTime = endTime, only records containing the time are counted.  Cut down version.
        /// </summary>
        /// <param name="unitWildcard">Unit Wildcard</param>
        /// <param name="inputWildcard">Input Wildcard</param>
        /// <param name="startTime">Start time.  DateTime.MinValue to ignore the time range</param>
        /// <param name="endTime">End time, inclusively.  DateTime.MaxValue to ignore the time range.</param>
        /// <returns>Record entries.  An empty list on failure</returns>
        public List<IArchiveEntry> GetClipListInfo( string unitWildcard, string inputWildcard, DateTime startTime, DateTime endTime )
        {
            return null;
        }

        /// <summary>
        /// Lock a clip from the disk.
        /// </summary>
        /// <param name="FilesToLock">The file to lock</param>
        /// <returns>Returns the files that were locked</returns>
        List<String> LockClip( List<String> FilesToLock )
        {
            return null;
        }

        /// <summary>
        /// Unlock a clip from the disk.
        /// </summary>
        /// <param name="FilesToUnlock">The files to unlock</param>
        /// <returns>Returns the files that were unlocked</returns>
        List<String> UnlockClip( List<String> FilesToUnlock )
        {
            return null;
        }

        /// <summary>
        /// Delete a clip from the disk.
        /// </summary>
        /// <param name="FilesToDelete">The file to delete</param>
        /// <returns>Returns the files that were deleted</returns>
        List<String> DeleteClip( List<String> FilesToDelete )
        {
            return null;
        }

        /// <summary>
        /// Internal function that performs the action on the clips
        /// </summary>
        /// <param name="clipFilterList">List of clips to perform operation on</param>
        /// <param name="Action">Action to perform on the clip</param>
        /// <returns>Returns a list of clips that were successfully acted upon</returns>
        private string[] DoFileAction( string[] clipFilterList, FileAction Action )
        {
            return null;
        }

        /// <summary>
        /// Delete a clip from the disk.
        /// </summary>
        /// <param name="toDeleteList">The file to delete</param>
        /// <returns>Returns the files that were deleted</returns>
        List<String> DeleteClipInternal( List<String> toDeleteList )
        {
            return null;
        }

        /// <summary>
        /// Lock a clip from the disk.
        /// </summary>
        /// <param name="clipFilterList">The files to lock</param>
        /// <returns>Returns the files that were locked</returns>
        public String[] LockClip( String[] clipFilterList )
        {
            return null;
        }

        /// <summary>
        /// Unlock a clip from the disk.
        /// </summary>
        /// <param name="clipFilterList">The files to unlock</param>
        /// <returns>Returns the files that were unlocked</returns>
        public String[] UnlockClip( String[] clipFilterList )
        {
            return null;
        }

        /// <summary>
        /// Deletes a clip from the disk.
        /// </summary>
        /// <param name="clipFilterList"></param>
        /// <returns></returns>
        public String[] DeleteClip( String[] clipFilterList )
        {
            return null;
        }

        public String GetStorageServerHttpAddress()
        {
            return null;
        }

        public int GetStorageServerHttpPort()
        {
            return 0;
        }

        public void StartOnDemandRecording( string inputs, string clientAddr )
        {
            return;
        }

        public void StopOnDemandRecording( string inputs, string clientAddr )
        {
            return;
        }

        public void StopOnDemandRecording( string inputs, string clientAddr, bool ignorePostRecording )
        {
            return;
        }

        /// <summary>
        /// Get the current edge recording state of the device.
        /// </summary>
        public bool EdgeRecordingState
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Get the current recording state of the device.
        /// </summary>
        [Property( ComponentAttributeName = "#.recorderstate",
                   IsPublic = true,
                   IsExportable = false,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   ReadAccess = 4 )]
        public RecorderStatus RecorderState
        {
            get
            {
                return default( RecorderStatus );
            }
            private set
            {
                return;
            }
        }

        /// <summary>
        /// Flag to inform whether the Recorder is changing Encryption Password.
        /// </summary>
        public bool ChangingPassword
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Clients can determine whether the server is busy getting a file
        /// </summary>
        /// <returns></returns>
        public bool IsDownloadingFile()
        {
            return true;
        }

        /// <summary>
        /// Inform the recorder that input state has changed
        /// </summary>
        public void RecorderInputStateChanged()
        {
            return;
        }

        /// <summary>
        /// Get the current recording mode of the device.
        /// If there are no non-null recording inputs on the device, then record mode is None.  If there is at least 1 recording input, then
        /// the mode can either be on demand, continuous or event.
        /// </summary>
        public RecordMode RecordingMode
        {
            get
            {
                return default( RecordMode );
            }
        }

         public bool IsPostRecordingActive( string input )
        {
            return true;
        }

        /// <summary>
        /// Exposes the DownloadLock ManualResetEvent handle to the outside. 
        /// </summary>
        public ManualResetEvent DownloadLock
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Each decryptor is associated with a file.  One decryptor per decryption operation
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public Decryptor GetDecryptor( string filename )
        {
            return null;
        }

        /// <summary>
        /// Decryptor should call to free all it's decryption resource.
        /// </summary>
        /// <param name="decryptor"></param>
        public void ReleaseDecryptor( Decryptor decryptor )
        {
            return;
        }

        /// <summary>
        /// Get the current flag of recording stalled
        /// </summary>
        [Property( ComponentAttributeName = "#.recordingstalled",
                   IsPublic = true,
                   IsExportable = false, // this attribute is not saved to any config XML.
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   ReadAccess = 4 )]
        public bool RecordingStalled
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Get the server detection method
        /// </summary>
        [Property( ComponentAttributeName = "#.serverdetectmethod",
                   IsPublic = true,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   ReadAccess = 4,
                   PossibleValues = "PingServer,ServerApiHeartbeat,RtspServerApiHeartbeat" )]
        public String ServerDetectMethod
        {
            get
            {
                return null;
            }
            set
            {
                return;
            }
        }

        /// <summary>
        /// Get the server address used for sending server API and HTTP client requests.  Recorder can be queried for this service.
        /// </summary>
        [Property( ComponentAttributeName = "#.serveraddress",
                   IsPublic = true,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   ReadAccess = 4,
                     MaxSize = 15 )]
        public String ServerAddress
        {
            get
            {
                return null;
            }
            set
            {
                return;
            }
        }

        /// <summary>
        /// The detect timeout is limited to 10 to 3600 seconds, which is 10 s up to one hour.
        /// </summary>
        [Property( ComponentAttributeName = "#.serverdetecttimeout",
                   IsPublic = true,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   ReadAccess = 4,
                   MeasuringUnit = "s",
                   MinValue = 10,
                   MaxValue = 3600 )]
        public UInt32 ServerDetectTimeout
        {
            get
            {
                return 0;
            }
            set
            {
                return;
            }
        }

        /// <summary>
        /// Get the grooming method for the device
        /// </summary>
        [Property( ComponentAttributeName = "#.groomingmethod",
                   IsPublic = true,
                   ReadAccess = 4,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   PossibleValues = "Manual,Chronological,RetentionTime" )]
        public String GroomingMethod
        {
            get
            {
                return null;
            }
            set
            {
                return;
            }
        }

        /// <summary>
        /// Get the minimum time length of clip that will be stored by recorder
        /// </summary>
        [Property( ComponentAttributeName = "#.minimumfileduration",
                   IsPublic = true,
                   ReadAccess = 4,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   MeasuringUnit = "s",
                   MinValue = 5,
                   MaxValue = 3600 )]
        public UInt32 MinimumFileDuration
        {
            // The minimum file duration is limited to 5 to 3600 seconds.
            get
            {
                return 0;
            }
            set
            {
                return;
            }
        }

        /// <summary>
        /// Get/Set the maximum time length that each part of the clip will contain.
        /// </summary>
        [Property( ComponentAttributeName = "#.maximumfileduration",
                   IsPublic = true,
                   ReadAccess = 4,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   IsPossibleValuesDynamic = true,
                   PossibleValues = "MaximumFileDurationValues",
                   MeasuringUnit = "s" )]
        public UInt32 MaximumFileDuration
        {
            // This has no fixed range. Its allowed values come at runtime from
            // MaximumFileDurationValues.
            get
            {
                return 0;
            }
            set
            {
                return;
            }
        }

        /// <summary>
        /// This name appears as the PossibleValues string of MaximumFileDuration, with
        /// IsPossibleValuesDynamic set. Renaming the property breaks that lookup.
        /// </summary>
        public String MaximumFileDurationValues
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Get/Set the maximum size that each part of the clip will occupy.
        /// </summary>
        [Property( ComponentAttributeName = "#.maximumfilesize",
                   IsPublic = true,
                   ReadAccess = 4,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   MeasuringUnit = "MB",
                   MinValue = 8,
                   MaxValue = 1024 )]
        public UInt32 MaximumFileSize
        {
            // The maximum file size is limited to 8 to 1024 MB, so one clip part is at most 1 GB.
            get
            {
                return 0;
            }
            set
            {
                return;
            }
        }

        public bool UseLocalTime
        {
            get
            {
                return true;
            }
            set
            {
                return;
            }
        }

        /// <summary>
        /// Get the whether storage is currently supported
        /// </summary>
        [Property( ComponentAttributeName = "#.storagesupported",
                   IsPublic = true,
                   IsExportable = false,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   ReadAccess = 4 )]
        public bool StorageSupported
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// This has no setter, so configuration can only read the archive profile.
        /// </summary>
        [Property( ComponentAttributeName = "#.archiveprofile",
                   IsPublic = true,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   ReadAccess = 4 )]
        public String ArchiveProfile
        {
            get
            {
                return null;
            }
        }

        public string CurrentArchiveBasePath
        {
            get
            {
                return null;
            }
        }

        public string NextRecordingBasePath
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Get the maximum number of concurrent playback sessions supported.
        /// </summary>
        [Property( ComponentAttributeName = "#.maxconcurrentplaybacksessions",
                   IsPublic = true,
                   ReadAccess = 4,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   IsExportable = false )]
        public Int32 MaxConcurrentPlaybackSessions
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Get the connection type(s) supported.
        /// </summary>
        [Property( ComponentAttributeName = "#.connectiontype",
                   IsPublic = true,
                   ReadAccess = 4,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",

                   IsCodeDefined = true,
                   IsExportable = false )]
        public string ConnectionTypeList
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// This has the same 15-character MaxSize as ServerAddress, but IsExportable is false, so
        /// it is not written to exported configuration.
        /// </summary>
        [Property( ComponentAttributeName = "#.storageserveraddress",
                   IsPublic = true,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   ReadAccess = 4,
                   IsExportable = false,
                   MaxSize = 15 )]
        public String StorageServerAddress
        {
            get
            {
                return null;
            }
            set
            {
                return;
            }
        }

        /// <summary>
        /// Get the http port number of the media storage / playback server
        /// </summary>
        [Property( ComponentAttributeName = "#.storageserverhttpport",
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   IsPublic = true,
                   ReadAccess = 4,
                   IsExportable = false,
                   MinValue = 1,
                   MaxValue = 65535 )]
        public int StorageServerHttpPort
        {
            // Ports are limited to the valid TCP range of 1 to 65535. Port 0 is excluded.
            get
            {
                return 0;
            }
            set
            {
                return;
            }
        }

        [Property( ComponentAttributeName = "#.storageserverrtspport",
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   IsPublic = true,
                   ReadAccess = 4,
                   IsExportable = false,
                   MinValue = 1,
                   MaxValue = 65535 )]
        public int StorageServerRtspPort
        {
            // This has the same 1 to 65535 limit as the HTTP port.
            get
            {
                return 0;
            }
            set
            {
                return;
            }
        }

        /// <summary>
        /// The RTSP path is limited to 1024 characters and is not exported.
        /// </summary>
        [Property( ComponentAttributeName = "#.storagertsppath",
                   IsPublic = true,
                   IsExportable = false,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   ReadAccess = 4,
                   MaxSize = 1024 )]
        public string StorageRtspPath
        {
            get
            {
                return null;
            }
        }

        public UInt32 RecorderEventId
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// IsPublic is false, so this is not listed with the public recorder properties. It is also
        /// not exported.
        /// </summary>
        [Property( ComponentAttributeName = "#.customevents",
                   IsPublic = false,
                   IsExportable = false,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   ReadAccess = 4 )]
        public string CustomEventsLantedor
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// IsPublic is false. Its allowed values come from SignatureFormatValues at runtime.
        /// </summary>
        [Property( ComponentAttributeName = "#.signatureformat",
                   IsPublic = false,
                   IsCodeDefined = true,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   ReadAccess = 4,
                   PossibleValues = "SignatureFormatValues",
                   IsPossibleValuesDynamic = true )]
        public String SignatureFormat
        {
            get
            {
                return null;
            }
            set
            {
                return;
            }
        }

        /// <summary>
        /// This name appears as the PossibleValues string of SignatureFormat, with the dynamic flag
        /// set. Renaming the property breaks that lookup.
        /// </summary>
        public String SignatureFormatValues
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// IsPassword is set, and ReadAccess 8 is higher than the level 4 used by the other
        /// recorder properties. This keeps the key behind a stricter read level.
        /// </summary>
        [Property( ComponentAttributeName = "#.encryptionkey",
                   IsPublic = true,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   IsPassword = true,
                   ReadAccess = 8 )]
        public String EncryptionKey
        {
            get
            {
                return null;
            }
            set
            {
                return;
            }
        }
        public String EncryptionKeyInternal            //used EncryptionKey internally to decrypt the stored encryption key before using.
        {
            get
            {
                return null;
            }
            set
            {
                return;
            }
        }

        void ChangeEncryptionKey( object passwords )
        {
            return;
        }

        string Salt
        {
            get
            {
                return null;
            }
            set
            {
                return;
            }
        }

        private static void SetupEncryption( Aes aes, byte[] salt )
        {
            return;
        }

        static string EncryptPassword( byte[] salt, string password )
        {
            return null;
        }
        static string DecryptPassword( byte[] salt, string b64CipherText )
        {
            return null;
        }

        /// <summary>
        /// Get/Set the continuous recording retention time
        /// </summary>
        [Property( ComponentAttributeName = "#.continuousrecordingretentiontime",
                   IsPublic = true,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   ReadAccess = 4,
                   IsExportable = false,
                   MaxValue = 365,
                   MinValue = 1,
                   MeasuringUnit = "days" )]
        public uint ContinuousRecordingRetentionTime
        {
            // Retention is limited to 1 to 365 days, so at least one day is always kept.
            get
            {
                return 0;
            }
            set
            {
                return;
            }
        }

        /// <summary>
        /// This is read-only and measured in bits per second. It is not exported.
        /// </summary>
        [Property( ComponentAttributeName = "#.maxtotalrate",
                   IsPublic = true,
                   ReadAccess = 4,
                   HttpServiceName = "media",
                   ServiceName = "RecorderService",
                   IsCodeDefined = true,
                   IsExportable = false,
                   ReadOnly = true,
                   MeasuringUnit = "bps" )]
        public UInt32 MaxTotalRate
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// When the recorder is first turned 'Enabled', calling this function will first synchronize
        /// the event states.
        /// </summary>
        internal void SynchronizeEventStates( string topic )
        {
            // Subscribers receive the synchronize message for the topic before RaiseEvents runs.
            // Keep this order if both calls stay.
            PublishMessage( new SynchronizeEventsEventArgs( topic ) );
            RaiseEvents();
        }


        internal IntPtr UnmanagedRecorder
        {
            get
            {
                return IntPtr.Zero;
            }
        }

        internal AudioInputManagerService AudioInputService
        {
            get
            {
                return null;
            }
        }

        internal VideoInputManagerService VideoInputService
        {
            get
            {
                return null;
            }
        }

        public object StatisticDataCollector( Ion.Framework.Core.StatisticElement element )
        {
            return null;
        }

        /// <summary>
        /// The second argument is true for the "recorder" statistic group.
        /// </summary>
        [Statistic( "recorder", true )]
        public List<StatisticElement> RecorderStatistics
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// This subscribes to the boot-time storage check topic.
        /// </summary>
        [EventSubscriber( "System/CheckStorageAtBootup" )]
        public void OnCheckStorageAtBootup( object sender, string topicName, EventArgs e )
        {
            return;
        }

        private void ProcessEvents( object sender, string topicName, EventArgs e )
        {
            return;
        }

        /// <summary>
        /// Obtain caches of objects on register.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        [EventSubscriber( "System/OnServicesRegistered" )]
        public void OnServicesRegistered( object sender, string topicName, EventArgs e )
        {
            return;
        }

        /// <summary>
        /// Callback used by register functions to add available video source to the recorder.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        [EventSubscriber( "VideoInput/RegisterVideoSource" )]
        public void OnRegisterVideoInput( object sender, string topicName, EventArgs e )
        {
            return;
        }

        [EventSubscriber( "VideoInput/UnregisterVideoSource" )]
        public void OnUnregisterVideoInput( object sender, string topicName, EventArgs e )
        {
            return;
        }

        /// <summary>
        /// Heartbeat lost and heartbeat restored are handled by separate subscribers. Changes to
        /// one usually need a matching change to the other.
        /// </summary>
        [EventSubscriber( "System/NvrServerApiHeartbeatLost" )]
        public void OnNvrApiHeartbeatLost( object sender, string topicName, EventArgs e )
        {
            return;
        }

        [EventSubscriber( "System/NvrServerApiHeartbeatRestored" )]
        public void OnNvrApiHeartbeatRestored( object sender, string topicName, EventArgs e )
        {
            return;
        }

        /// <summary>
        /// Handle recorder input config updates indicatng input configurations have changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        [EventSubscriber( "System/RecorderInputConfigUpdated" )]
        public void OnRecorderInputConfigUpdated( object sender, string topicName, EventArgs e )
        {
            return;
        }

        /// <summary>
        /// Handle recorder clip updates
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        [EventSubscriber( "System/RecorderClipUpdated", IsBackground = true )]
        public void OnRecorderClipUpdated( object sender, string topicName, EventArgs e )
        {
            return;
        }

        /// <summary>
        /// Handle Configuration Changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        [EventSubscriber( "Configuration/ConfigurationChanged" )]
        public void OnConfigurationChange( object sender, string topicName, EventArgs e )
        {
            return;
        }

        [EventSubscriber( "Recorder/RecordingStateChanged_Internal" )]
        public void OnRecordingStateChangedInternal( object sender, string topicName, EventArgs e )
        {
            return;
        }

        [EventSubscriber( "Recorder/AsfFileWriterStalled" )]
        public void OnWriterStalled( object sender, string topicName, EventArgs e )
        {
            return;
        }

        [EventSubscriber( "VideoInput/VideoSource/VideoSourceType" )]
        public void OnVideSourceTypeChanged( object sender, string topicName, EventArgs e )
        {
            return;
        }

        /// <summary>
        /// This handler is private, yet it is still registered through its EventSubscriber
        /// attribute.
        /// </summary>
        [EventSubscriber( "MediaInput/EndOfStream" )]
        private void OnMediaEndOfStream( object sender, string topicName, EventArgs e )
        {
            return;
        }

        /// <summary>
        /// Stop all post recordings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        private void OnShutdown( object sender, string topicName, EventArgs e )
        {
            // The stated job of this handler is to stop all post recordings on shutdown.
            return;
        }
        private void ProcessEndOfStreamThread( object threadParams )
        {
            return;
        }

        /// <summary>
        /// Event processing thread
        /// </summary>
        /// <param name="threadParams"></param>
        private void ProcessEventThread( object threadParams )
        {
            return;
        }

        /// <summary>
        /// End Post-record thread
        /// </summary>
        /// <param name="ThreadParams"></param>
        private void EndPostEventThread( object ThreadParams )
        {
            return;
        }

        private void CreateAndInitUnmanagedRecorder()
        {
            return;
        }

        private void InitializeRecorder()
        {
            return;
        }

        /// <summary>
        /// NoInlining keeps this method as its own stack frame, so it always appears under its own
        /// name in stack traces.
        /// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        private void RebuildArchiveIndex( Object param )
        {
            return;
        }

        /// <summary>
        /// Turn on the recorder by starting the recorder monitor thread
        /// </summary>
        private void EnableRecorder()
        {
            return;
        }

        /// <summary>
        /// Turn off the recorder by terminating all child services
        /// </summary>
        void DisableRecorder()
        {
            return;
        }

        /// <summary>
        /// Start the recorder dependent on the settings
        /// </summary>
        private void StartRecorder( RecordMode recordMode )
        {
            return;
        }

        /// <summary>
        /// Start the recorder with the given inputs
        /// </summary>
        /// <param name="recordMode">Record mode to start</param>
        /// <param name="inputList">
        /// The list of inputs to start.  If the inputList is not null, then all other
        /// inputs will not be started.
        /// </param>
        private void StartRecorder( RecordMode recordMode, List<RecorderInput> inputList )
        {
            // When inputList is not null, only the inputs in that list are started.
            return;
        }

        /// <summary>
        /// Stop the recorder the inputs depdening on the current settings
        /// </summary>
        private void StopRecorder( RecordMode recordMode )
        {
            return;
        }

        /// <summary>
        /// Stop all recorder inputs in the input list.
        /// </summary>
        /// <param name="recordMode"></param>
        /// <param name="inputList"></param>
        private void StopRecorder( RecordMode recordMode, List<RecorderInput> inputList )
        {
            return;
        }

        /// <summary>
        /// Update parameters in the recorder and relay
        /// </summary>
        private void UpdateRecorderParams()
        {
            return;
        }

        private void UpdateSignatureFormat()
        {
            return;
        }

        private void UpdateEncryptionKey()
        {
            return;
        }

        /// <summary>
        /// Gets the video input name from the board number.
        /// </summary>
        /// <param name="board"></param>
        /// <param name="input"></param>
        private String GetVideoInputName( Int32 board, Int32 input )
        {
            return null;
        }

        private String GetVideoFullInputName( String unit, Int32 board, Int32 input )
        {
            return null;
        }

        /// <summary>
        /// Get the input friend name to be used to build output file names.  Be sure to
        /// to take conversion into consideration
        /// </summary>
        /// <param name="board"></param>
        /// <param name="input"></param>
        /// <param name="convertToFileName"></param>
        /// <returns></returns>
        private String GetVideoInputFriendlyName( Int32 board, Int32 input, bool convertToFileName )
        {
            return null;
        }

        /// <summary>
        /// Create a new recorder input and hook it up with the associated video input.
        /// NOTE: It's very important to ensure that all registration variables are set
        /// (e.g. m_EnableRecordingSource, m_DisableRecordingSource, m_GetRecordingState)
        /// before addding the input to the recorder
        /// </summary>
        /// <param name="board"></param>
        /// <param name="boardInput"></param>
        /// <returns></returns>
        private RecorderInput CreateRecorderInput( int board, int boardInput )
        {
            // Every registration variable, such as m_EnableRecordingSource,
            // m_DisableRecordingSource and m_GetRecordingState, must be set before the input is
            // added to the recorder.
            return null;
        }

        /// <summary>
        /// Delete a recorder input and disconnect whatever is connected to it.
        /// </summary>
        /// <param name="board"></param>
        /// <param name="boardInput"></param>
        /// <param name="deleted"></param>
        private void DeleteRecorderInput( int board, int boardInput, Boolean deleted )
        {
            return;
        }

        /// <summary>
        /// Gets the recorder input
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private RecorderInput GetRecorderInput( string name )
        {
            return null;
        }

        /// <summary>
        /// Register the camera with the recorder.  In preparation of uPortDevice, register with a
        /// video input.  This will later be abstracted to work with any other data source.
        ///
        /// If video input has already initialized itself, do a "fake" initialization to set up any
        /// names, connections, and such.
        /// </summary>
        /// <param name="videoInput"></param>
        private void RegisterVideoSource( IVideoInput videoInput )
        {
            return;
        }

        private void UnregisterVideoSource( IVideoInput videoInput )
        {
            return;
        }

        private uint IncrementNextRecorderEventId()
        {
            return 0;
        }

        private void UpdateMediaAssociation( IVideoInput videoInput )
        {
            return;
        }

        /// <summary>
        /// Updates the device name
        /// </summary>
        /// <param name="DeviceName"></param>
        void UpdateDeviceName( String DeviceName )
        {
            return;
        }

        internal void RaiseEvent( object sender, string topicName, EventArgs args )
        {
            return;
        }

        /// <summary>
        /// Configures either the grooming or the continuous recording config separately.
        /// </summary>
        /// <param name="setStorageConfig"></param>
        /// <param name="setRetentionConfig"></param>
        /// <param name="recInput"></param>
        private void ConfigureGroomer( bool setStorageConfig, bool setRetentionConfig, RecorderInput recInput )
        {
            return;
        }

        /// <summary>
        /// Used to inform recorder services that archive storage has grew full.
        /// </summary>
        /// <param name="storageFull"></param>
        /// <param name="recommendedStorageBasePath"></param>
        private void OnArchiveStorageFull( bool storageFull, string recommendedStorageBasePath )
        {
            return;
        }

        /// <summary>
        /// Start detecting connection and stop the 'serverping' thread.
        /// </summary>
        private void StartConnectionDetection()
        {
            return;
        }

        /// <summary>
        /// Stop connection detection.
        /// </summary>
        private void StopConnectionDetection()
        {
            return;
        }

        /// <summary>
        /// Reset a connection detect attempt.
        /// </summary>
        private void ResetConnectionDetection()
        {
            return;
        }

        /// <summary>
        /// Start the server ping thread.
        /// </summary>
        private void ServerPingThread()
        {
            return;
        }

        /// <summary>
        /// Handles pings updates and determines when the state of the server should be changed.  Server
        /// is either alive or dead.
        /// </summary>
        /// <param name="update"></param>
        /// <param name="alive"></param>
        /// <param name="fatal"></param>
        private void OnPingUpdate( string update, bool alive, bool fatal )
        {
            return;
        }

        private void StartPostRecordingWatchThread()
        {
            return;
        }

        private void StopPostRecordingWatchThread()
        {
            return;
        }

        private bool PostRecordingWatchThreadStopHandler( int threadId, Exception e )
        {
            return true;
        }

        private void PostRecordingWatchThread()
        {
            return;
        }

        private void StartEventProcessingThread()
        {
            return;
        }

        private void StopEventProcessingThread()
        {
            return;
        }

        private bool EventProcessingThreadStopHandler( int threadId, Exception e )
        {
            return true;
        }

        private void EventProcessingThread()
        {
            return;
        }

        /// <summary>
        /// Update just a single endpostrecd for input or null for all
        /// </summary>
        /// <param name="input"></param>
        private void UpdateEndPostRecord( String input )
        {
            // A null input means every input's end-post-record is updated.
            return;
        }

        private void ProcessRecordedClips()
        {
            return;
        }

        /// <summary>
        /// Returns event that 'we' are interested in
        /// </summary>
        /// <returns></returns>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return null;
        }

        /// <summary>
        /// Returns the statistics provider attributes.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<StatisticAttribute> GetStatisticProviders()
        {
            return null;
        }

        public RecorderType RecorderType
        {
            get
            {
                return default( RecorderType );
            }
        }

        public ArchiveConfiguration ArchiveConfiguration
        {
            get
            {
                return null;
            }
        }

        public IArchiveIndex ArchiveIndexer
        {
            get
            {
                return null;
            }
        }

        public void StorageRebase( string oldPath, string newPath )
        {
            return;
        }

        /// <summary>
        /// Update the configuration and notify everyone else that something has changed.
        /// </summary>
        /// <param name="archiveProfiles"></param>
        public void UpdateArchiveConfiguration( List<ArchiveProfile> archiveProfiles )
        {
            return;
        }

        public int DefaultArchiveThreshold
        {
            get
            {
                return 0;
            }
        }

        public String ArchiveDirectoryName
        {
            get
            {
                return null;
            }
        }

        public String RecordingDirectoryName
        {
            get
            {
                return null;
            }
        }

        public Int64 TotalArchiveSize
        {
            get
            {
                return 0;
            }
        }

        public Int64 CurrentArchiveSize
        {
            get
            {
                return 0;
            }
        }

        public Int64 GetArchiveSizeFromPath( String path )
        {
            return 0;
        }

        public void DataStoreUpdated()
        {
            return;
        }

        public void SuspendRecording()
        {
            return;
        }

        public void ResumeRecording()
        {
            return;
        }

        private class RecordingInfo
        {
            // flag to indicate the viaeo source state
            public bool m_SourceConnected;

            /// <summary>
            /// A new entry starts with its source marked as disconnected.
            /// </summary>
            public RecordingInfo()
            {
                m_SourceConnected = false;
            }
        }// RecordingInfo

        private class RecordedClipInfo
        {
            public string m_ClipPath;
            public string m_ClipName;
            public UInt32 m_RecorderEventId;

            /// <summary>
            /// The fields start as empty strings rather than null, and the event id starts at 0, so
            /// readers need no null checks.
            /// </summary>
            public RecordedClipInfo()
            {
                m_ClipPath = "";
                m_ClipName = "";
                m_RecorderEventId = 0;
            }
        }// RecordedClipInfo

        private class EventProcessingInfo
        {
            public string m_AlarmsTopicName;

            /// <summary>
            /// The topic starts as an empty string rather than null.
            /// </summary>
            public EventProcessingInfo()
            {
                m_AlarmsTopicName = "";
            }
        }// EventProcessingInfo

        private class PostEndRecordInfo
        {
            public ConnectionStats m_ConnectionStats;
            public String m_RecorderInputName;
            public UInt32 m_RecordedEventId;
            public bool m_RecordingStopped;

            /// <summary>
            /// Each instance gets its own ConnectionStats object, and the stopped flag starts
            /// false.
            /// </summary>
            public PostEndRecordInfo()
            {
                m_ConnectionStats = new ConnectionStats();
                m_RecorderInputName = "";
                m_RecordedEventId = 0;
                m_RecordingStopped = false;
            }
        }// PostEndRecordInfo
    }
}
