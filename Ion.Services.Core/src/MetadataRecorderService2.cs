/*
 * Records sensor metadata such as GPS, motion, radar and time-of-flight readings into one database
 * file under the active archive profile, and offers query, delete and JSON export over that data.
 * InitializeDatabase loads the stored configuration and archive profiles. The boot-time storage
 * event then starts a worker thread that runs InitializeRecorder, which checks storage, connects
 * the database, registers with the groomer, builds one recorder per configured provider and starts
 * them. The recorders are built with this service and can write through CreateCollection and
 * InsertAsync. Storage changes from the groomer or from profile updates tear everything down
 * through DisableRecorder and run InitializeRecorder again. Most state changes run under
 * m_LockService, and every change of RecorderState raises a state-changed event.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Transactions;

using Ion.Framework;
using Ion.Framework.Archiving;
using Ion.Framework.Core;
using Ion.Framework.Database;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Data;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Ion.Services.Core.Common;

#endregion Using directives

namespace Ion.Services.Core
{
  //============================================================================

  /// <summary>
  /// A component that provides start and stop functions for
  /// metadata recordings.
  /// </summary>	

  [DisplayName("Metadata Recorder Service")]
  [Description("Metadata Recorder Service")]
  [ServiceIdentifier("MetadataRecorderService2")]
  [ServiceCategory("784E0669-6C59-4FD4-B6BC-0B8BDB894A02")]
  [ServiceVersion("1.0")]
  [ServiceConfiguration(typeof(MetadataServiceConfiguration))]
  [HealthCheck("MetadataRecorderService2", "Metadata Recorder Service", "internalService", "Internal Services", HealthCheckState.unknown)]
  public class MetadataRecorderService2 : BaseService, IMetadataRecorderService2, IMetadataRecorderDatabase, IEventSubscribers, IRecordingStorage, IStorageObserver
  {    
    /// <summary>
    /// Folder placed under each archive base path. It is also reported as ArchiveDirectoryName and
    /// is the root of RecordingDirectoryName.
    /// </summary>
    private const string METADATA_ARCHIVE_FOLDER = "IonMetadataArchive";
    /// <summary>
    /// The database file name, resolved against the active profile's base path by
    /// InitializeRecorder and TotalArchiveSize.
    /// </summary>
    private const string METADATA_ARCHIVE_NAME = METADATA_ARCHIVE_FOLDER + ".db";

    /// <summary>
    /// Written as schemaVersion at the top of every export document.
    /// </summary>
    private const string EXPORT_FILE_FORMAT_VERSION = "1.0";

    //----------------------------------------------------------------------------

    public MetadataRecorderService2()
      : base("metarecorder", false)
    {
      // Six property names are registered here, one for each public property below that carries a
      // Property attribute.
      AddPropertyRegInfo("Providers");
      AddPropertyRegInfo("RecorderState");
      AddPropertyRegInfo("StorageSupported");
      AddPropertyRegInfo("ArchiveProfile");
      AddPropertyRegInfo("GroomingMethod");
      AddPropertyRegInfo("Retention");

      ServiceManager.GetInstance().RegisterComponentAttributes(this);

      // The groomer is held for the whole service lifetime. It activates grooming, applies
      // retention and calls back when storage fills.
      m_Groomer = Ion.Framework.Core.Groomer.GetInstance();
    }

    //----------------------------------------------------------------------------

    public override bool InitializeDatabase()
    {
      // Stays false unless every step below completes, so callers can treat false as "no usable
      // configuration".
      bool success = false;

      try
      {
        // Creates the configuration store from the embedded resource before it is read on the next
        // line, so the retrieve call has something to load.
        CreateDatabase(new string[] { "MetadataRecorderService2Configuration.xml" }, 
                       new string[] { "MetadataRecorderService2Configuration" }, 
                       Resource.ResourceManager);

        m_Configuration = Configuration.Retrieve("MetadataRecorderService2", GetType().Name, typeof(MetadataRecorderService2Configuration), false);
        // The profile list is kept as one string. UpdateArchiveConfiguration writes
        // m_ArchiveConfiguration.ToString() back to this key, so the two forms round-trip.
        string profilesString = m_Configuration["ArchiveProfiles"] as string;

        // Every member that reads m_ArchiveConfiguration depends on this line having run. On
        // failure the field stays null.
        m_ArchiveConfiguration = new ArchiveConfiguration(RecorderType.Metadata, profilesString, METADATA_ARCHIVE_FOLDER);

        success = true;
      }
      catch
      {
        // Any failure in creation, retrieval or profile parsing marks the service critical with
        // the database-creation error code instead of throwing.
        HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
        HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.database_creation_failure);
      }

      return success;
    }

    //----------------------------------------------------------------------------

    public override bool Initialize()
    {
      // The service is marked healthy only when base.Initialize returns true. A false result and
      // an exception both fall through to the critical state with the initialization error code.
      try
      {      
        if (base.Initialize())
        {
          HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
          return true;
        }
      }
      catch (Exception ex)
      {
        m_Logger.Log(TraceModule.kUserModule1, "Initialization error", ex);
      }

      HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
      HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);

      return false;
    }

    //----------------------------------------------------------------------------

    public override void Shutdown()
    {
      // Stops the recorders, unregisters from the groomer and disconnects the database before the
      // base class shuts down.
      DisableRecorder();
      base.Shutdown();
    }

    //----------------------------------------------------------------------------

    public override bool Validate()
    {
      // Validation has no checks and always passes.
      return true;
    }

    //----------------------------------------------------------------------------

    public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
    {
      // The only subscription is the boot-time storage check, which starts the recorder
      // initialisation thread.
      var subscribers = new List<EventSubscriberAttribute>
      {
        new EventSubscriberAttribute("System/CheckStorageAtBootup", OnCheckStorageAtBootup)
      };
      return subscribers.GetEnumerator();
    }

    #region Properties

    [Property(ComponentAttributeName = "#.providers",
              ServiceName = "MetadataRecorderService",
              HttpServiceName = "system",
              ReadOnly = true,
              ReadAccess = IonRole.Poweruser)]    
    public MetadataProvider Providers
    {
      get
      {
        // Parsed case-insensitively on every read, so a comma-separated flag list such as "gps,
        // radar" yields a combined value. A missing or unknown value makes Enum.Parse throw.
        return (MetadataProvider)Enum.Parse(typeof(MetadataProvider), m_Configuration["Providers"] as string, true);
      }
    }

    //----------------------------------------------------------------------------

    [Property(ComponentAttributeName = "#.recorderstate",
              ServiceName = "MetadataRecorderService",
              HttpServiceName = "system",
              ReadOnly = true,
              ReadAccess = IonRole.Poweruser)]     
    public RecorderStatus RecorderState
    {
      get
      {
        // Holds the last state set through the private setter, which raises an event only when the
        // value changes.
        return m_RecorderState;
      }
      private set
      {
        // Assigning the current value again is a no-op and raises no event. Callers can set a
        // state repeatedly without flooding listeners.
        if (m_RecorderState != value)
        {
          m_RecorderState = value;
          var eventArgs = new EventManagerArgs(RecorderType.Metadata.ToString());
          eventArgs["source"] = RecorderType.Metadata.ToString();
          eventArgs["state"]  = value.ToString();
          // An empty archive string means no active profile is selected.
          eventArgs["archive"] = m_ArchiveConfiguration.ActiveArchiveProfile != null ? m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath : string.Empty;

          RaiseEvent(RecorderType.Metadata.ToString(), MetadataRecorderService.EV_RECORDERSTATECHANGED, eventArgs);
        }
      }
    }

    //----------------------------------------------------------------------------

    [Property(ComponentAttributeName = "#.storagesupported",
              ServiceName = "MetadataRecorderService",
              HttpServiceName = "system",
              ReadOnly = true,
              ReadAccess = IonRole.Poweruser)]     
    public bool StorageSupported
    {
      get
      {
        // True when at least one archive profile is configured, whether or not that storage is
        // attached.
        return m_ArchiveConfiguration.ArchiveProfiles.Count > 0;
      }
    }

    //----------------------------------------------------------------------------

    [Property(ComponentAttributeName = "#.archiveprofile",
              ServiceName = "MetadataRecorderService",
              HttpServiceName = "system",
              ReadOnly = true,
              ReadAccess = IonRole.Poweruser)]     
    public string ArchiveProfile
    {
      get
      {
        return m_ArchiveConfiguration.ToString();
      }
    }

    //----------------------------------------------------------------------------

    [Property(ComponentAttributeName = "#.groomingmethod",
              HttpServiceName = "system",
              ServiceName = "MetadataRecorderService",
              ReadAccess = IonRole.Poweruser,
              ReadOnly = true)]     
    public RecorderGroomingMethod GroomingMethod
    {
      get
      {
        // Unlike Providers, this parse is case-sensitive, so the stored text must match the enum
        // name exactly.
        return (RecorderGroomingMethod)Enum.Parse(typeof(RecorderGroomingMethod), Convert.ToString(m_Configuration["GroomingMethod"]));
      }
      private set
      {
        m_Configuration["GroomingMethod"] = value;
        m_Groomer.SetGroomingMethod(RecorderType.Metadata, value);
      }
    }

    //----------------------------------------------------------------------------

    [Property(ComponentAttributeName = "#.retentiontime",
              HttpServiceName = "system",
              ServiceName = "MetadataRecorderService",
              ReadAccess = IonRole.Poweruser,
              ReadOnly = true,
              MeasuringUnit = "days")]     
    public uint Retention
    {
      get
      {
        // Retention is in days, as the MeasuringUnit on the attribute states.
        return Convert.ToUInt32(m_Configuration["Retention"]);
      }
      private set
      {
        m_Configuration["Retention"] = value;
        // The same value is passed for both retention limits. The callback reads the Retention
        // property, so the groomer always sees the currently stored value.
        m_Groomer.ConfigureRetention(RecorderType.Metadata, "metadata", value, value, entry => this.Retention, true);
      }
    }

    //----------------------------------------------------------------------------

    public String CurrentRecordingBasePath
    {
      get
      {
        // Null when no profile is active.
        return (m_ArchiveConfiguration.ActiveArchiveProfile != null) ? m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath : null;
      }
      private set
      {
        // The active profile changes only when the value names a known profile. An unknown path
        // leaves the current profile in place without error.
        var storageProfile = m_ArchiveConfiguration.GetArchiveProfile(value);
        if (storageProfile != null)
        {
          m_ArchiveConfiguration.ActiveArchiveProfile = storageProfile;
        }
      }
    }

    #endregion

    #region Interface functions

    /// <summary>
    /// Returns records only for providers that currently have a recorder, which means they were
    /// configured and the recorder was built. A combined flag value matches no case and yields an
    /// empty sequence.
    /// </summary>
    public IEnumerable<IMetadataRecord2> Query(MetadataProvider provider, DateTime startDate, DateTime endDate, int skip = 0, int limit = Int32.MaxValue)
    {
      if (m_Recorders.ContainsKey(provider))
      { 
        switch (provider)
        {
          case MetadataProvider.Gps:
            // Task.Result blocks the caller until the database returns. A database failure
            // surfaces as an AggregateException.
            return m_MetadataDb.FindAsync<GpsRecord>(startDate, endDate, skip, limit).Result;
          case MetadataProvider.Accelerometer:
            return m_MetadataDb.FindAsync<AccelerometerRecord>(startDate, endDate, skip, limit).Result;
          case MetadataProvider.Barometer:
            return m_MetadataDb.FindAsync<BarometerRecord>(startDate, endDate, skip, limit).Result;
          case MetadataProvider.Gyroscope:
            return m_MetadataDb.FindAsync<GyroscopeRecord>(startDate, endDate, skip, limit).Result;
          case MetadataProvider.Magnetometer:
            return m_MetadataDb.FindAsync<MagnetometerRecord>(startDate, endDate, skip, limit).Result;
          case MetadataProvider.Orientation:
            return m_MetadataDb.FindAsync<OrientationRecord>(startDate, endDate, skip, limit).Result;
          case MetadataProvider.Radar:
            return m_MetadataDb.FindAsync<RadarRecord>(startDate, endDate, skip, limit).Result;
          case MetadataProvider.TimeOfFlight:
            return m_MetadataDb.FindAsync<ToFRecord>(startDate, endDate, skip, limit).Result;
          default:
            break;
        }
      }

      return Enumerable.Empty<IMetadataRecord2>();
    }

    /// <summary>
    /// Mirrors Query. It returns the number of deleted records, or 0 when the provider has no
    /// recorder.
    /// </summary>
    public int Delete(MetadataProvider provider, DateTime startDate, DateTime endDate)
    {
      if (m_Recorders.ContainsKey(provider))
      {
        switch (provider)
        {
          case MetadataProvider.Gps:
            return m_MetadataDb.DeleteManyAsync<GpsRecord>(startDate, endDate).Result;
          case MetadataProvider.Accelerometer:
            return m_MetadataDb.DeleteManyAsync<AccelerometerRecord>(startDate, endDate).Result;
          case MetadataProvider.Barometer:
            return m_MetadataDb.DeleteManyAsync<BarometerRecord>(startDate, endDate).Result;
          case MetadataProvider.Gyroscope:
            return m_MetadataDb.DeleteManyAsync<GyroscopeRecord>(startDate, endDate).Result;
          case MetadataProvider.Magnetometer:
            return m_MetadataDb.DeleteManyAsync<MagnetometerRecord>(startDate, endDate).Result;
          case MetadataProvider.Orientation:
            return m_MetadataDb.DeleteManyAsync<OrientationRecord>(startDate, endDate).Result;
          case MetadataProvider.Radar:
            return m_MetadataDb.DeleteManyAsync<RadarRecord>(startDate, endDate).Result;
          case MetadataProvider.TimeOfFlight:
            return m_MetadataDb.DeleteManyAsync<ToFRecord>(startDate, endDate).Result;
          default:
            break;
        }
      }
      return 0;
    }

    /// <summary>
    /// Deletes across every live recorder and sums the counts. For example, 3 GPS and 2 radar
    /// records in range return 5.
    /// </summary>
    public int Delete(DateTime startDate, DateTime endDate)
    {
      int count = 0;

      foreach (var provider in m_Recorders.Keys)
      {
        count += Delete(provider, startDate, endDate);
      }
      
      return count;
    }

    #endregion

    #region IManage Functions

    public void StartRecording()
    {
      m_Logger.Log(TraceModule.kUserModule1, TraceLevel.kVerboseLevel, "MetadataRecorderServiceEvraLix2: StartRecording");
      StartRecorder();
    }

    //----------------------------------------------------------------------------

    public void StopRecording()
    {      
      m_Logger.Log(TraceModule.kUserModule1, TraceLevel.kVerboseLevel, "MetadataRecorderServiceEvraLix2: StopRecording");
      StopRecorder();
    }

    #endregion

    #region Export functionality

    public bool ExportMetadata(Guid sessionGuid, MetadataProvider providers, DateTime startDate, DateTime endDate, string exportPath, bool compressed)
    {
      // Content is written to a sibling file first, for example "a.json" to "a.json.tmp". The
      // target path therefore appears only after the whole document is written.
      string tempPath = exportPath + ".tmp";
      try
      {
        var dir = Path.GetDirectoryName(exportPath);

        // A bare file name has no directory part, so nothing is created and the file goes to the
        // working directory.
        if (!string.IsNullOrEmpty(dir))
        {
          Directory.CreateDirectory(dir);
        }

        using (var fos = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.None))
        {
          if (compressed)
          {
            // leaveOpen keeps the FileStream alive for the outer using. Disposing the gzip stream
            // first writes its trailer before the file closes.
            using (var gzs = new GZipStream(fos, CompressionMode.Compress, true))
            {
              using (var sw = new StreamWriter(gzs))
              {
                ExportMetadataContent(sw, sessionGuid, providers, startDate, endDate);
              }
            }
          }
          else
          {
            using (var sw = new StreamWriter(fos))
            {
              ExportMetadataContent(sw, sessionGuid, providers, startDate, endDate);
            }
          }
        }
        // File.Move throws when exportPath already exists. That is logged, false is returned, and
        // the temporary file is removed below.
        File.Move(tempPath, exportPath);
        return true;
      }
      catch (Exception ex)
      {
        m_Logger.Log(TraceModule.kUserModule1, "Error exporting metadata", ex);
        return false;
      }
      finally
      {
        // Removes the temporary file after any failure. After a successful move it no longer
        // exists, so nothing is deleted.
        if (File.Exists(tempPath))
        {
          File.Delete(tempPath);
        }
      }
    }

    private void ExportMetadataContent(StreamWriter sw, Guid sessionGuid, MetadataProvider providers, DateTime startDate, DateTime endDate)
    {
      // Keeps only requested providers that have a live recorder. For example, a request for
      // Gps|Radar with recorders for Gps and Barometer exports only Gps.
      var selectedProviders = m_Recorders.Keys.Where(provider => (providers & provider) == provider).ToList();
      var availableProviders = selectedProviders.Select(provider => provider.ToString().ToLower()).ToList();

      // A dynamic dictionary lets provider keys be added at run time. Each provider becomes a
      // top-level key named in lower case, next to schemaVersion and recordingSession.
      dynamic parent = new Dictionary<string, object>();
      parent.Add("schemaVersion", EXPORT_FILE_FORMAT_VERSION);
      parent.Add("recordingSession", new
      {
        id = sessionGuid,
        startTime = startDate,
        endTime = endDate,
        recordedProviders = availableProviders,
        exportTime = DateTime.UtcNow
      });

      foreach (var provider in selectedProviders)
      {
        // The whole time range is requested with no paging limit.
        var metadata = Query(provider, startDate, endDate, 0, Int32.MaxValue);
        parent.Add(provider.ToString().ToLower(), new
        {
          units = GetMetadataRecordUnits(provider),
          data = metadata
        });
      }

      // Null members are dropped and property names are camel-cased. Dates get millisecond
      // precision and a literal trailing Z; the DateTime value itself is not converted.
      var serializer = new JsonSerializer
      {
        NullValueHandling = NullValueHandling.Ignore,
        DateFormatString = "yyyy-MM-ddTHH:mm:ss.fffZ",
        Formatting = Formatting.Indented,
        ContractResolver = new MetadataSidecarContractResolver
        {
          NamingStrategy = new CamelCaseNamingStrategy()
        },
      };

      serializer.Serialize(sw, parent);
      // Flushes the writer into the underlying stream. With compression on, the gzip stream is
      // still finished when its using block ends.
      sw.Flush();
    }

    /// <summary>
    /// Supplies the unit description written beside each provider's data. None or an unknown
    /// provider yields an empty sequence, which serializes as an empty array.
    /// </summary>
    private static object GetMetadataRecordUnits(MetadataProvider provider)
    {
      switch (provider)
      {
        case MetadataProvider.Gps:                          return new GpsRecordUnits();
        case MetadataProvider.Accelerometer:                return new AccelerometerRecordUnits();
        case MetadataProvider.Barometer:                   return new BarometerRecordUnits();
        case MetadataProvider.Gyroscope:                    return new GyroscopeRecordUnits();
        case MetadataProvider.Magnetometer:                  return new MagnetometerRecordUnits();
        case MetadataProvider.Orientation:                return new OrientationRecordUnits();
        case MetadataProvider.Radar:                      return new RadarRecordUnits();
        case MetadataProvider.TimeOfFlight:                      return new ToFRecordUnits();
        case MetadataProvider.None:
        default:              /* No units for unknown records. */   return Enumerable.Empty<IMetadataRecord2>();
      }
    }

    #endregion

    #region IMetadataRecorderDatabase Interface functions

    public void CreateCollection<T>() where T : IMetadataRecord2, new()
    {
      // Reached by recorder objects, which are constructed with this service.
      m_MetadataDb.CreateCollection<T>();
    }

    public void InsertAsync<T>(T record) where T : IMetadataRecord2, new()
    {      
      // Blocks until the insert finishes. The task result is discarded, but a failure still
      // surfaces as an AggregateException.
      m_MetadataDb.InsertAsync(record).Wait(); //ignore result
    }
    #endregion

    #region Private functions

    private void OnCheckStorageAtBootup(object sender, string topicName, EventArgs e)
    {      
      // -1 means no initialisation thread is tracked. This check stops a second boot event from
      // starting a parallel one. The id is reset to -1 when InitializeRecorder finishes.
      if (m_RecorderInitThreadId == -1)
      {
        m_RecorderInitThreadId = ThreadManager.GetInstance().CreateThread("InitMetaRec", InitializeRecorder, true);
      }
    }

    private void InitializeRecorder()
    {
      // The same lock guards DisableRecorder, StartRecorder, StopRecorder and the recorder
      // dictionary. Monitor locks are re-entrant, so the nested calls below do not deadlock.
      lock (m_LockService)
      { 
        try
        {
          // Setting Initialising raises a state event only when the service was in some other
          // state.
          RecorderState = RecorderStatus.Initialising;

          // A copy is passed by ref because a property cannot be. CheckStorageStatus may change
          // both the state and the archive configuration.
          RecorderStatus recorderState = m_RecorderState;

          bool storageReady = RecorderHelper.CheckStorageStatus(ref m_ArchiveConfiguration, ref recorderState, LedManager.GetInstance().RecordingDriveDetected);

          // Writes the checked state back through the setter, so listeners hear about any change
          // made by the storage check.
          RecorderState = recorderState;

          if (!storageReady)
          {            
            // The database file lives directly under the active profile's base path.
            var archiveDbPath = Path.Combine(m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath, METADATA_ARCHIVE_NAME);

            m_MetadataDb.Connect(archiveDbPath);

            m_MetadataDb.Checkpoint();
            
            (m_Groomer as IRecordingStorageHandler).RegisterRecordingStorage(this);
            // Grooming setup follows the database connection: the method, the retention in days,
            // and the storage-full callback OnArchiveStorageFull.
            m_Groomer.SetGroomingMethod(RecorderType, GroomingMethod);
            m_Groomer.ConfigureRetention(RecorderType, "metadata", Retention, Retention, entry => this.Retention, true);
            m_Groomer.RegisterStorageFullUpdate(RecorderType, OnArchiveStorageFull);
            
            Troubleshooting.SetRecorderStorageCheck(true);

            // Recorders must exist before StartRecorder, because StartMetadataRecorders only
            // iterates what is in m_Recorders.
            CreateMetadataRecorders();

            // Recording starts only when the state after the storage check is Idle. Otherwise the
            // recorders stay built but unstarted.
            if (RecorderState == RecorderStatus.Idle)
            {
              StartRecorder();
            }
          }
        }
        finally
        {
          // Runs even when an exception escapes, so a later boot event or storage update can start
          // a new thread. The exception still propagates and skips the event below.
          m_RecorderInitThreadId = -1;
        }

        // Fired after every pass that completes, whatever the storage check decided.
        EventManager.GetInstance().Fire(RecorderType.Metadata.ToString(), "System/MetadataArchiveStorageInitialized");
      }
    }

    //----------------------------------------------------------------------------

    private void DisableRecorder()
    {
      // Teardown order: stop recorders and grooming, dispose recorders, unregister from the
      // groomer, then disconnect the database. Nothing should write to the database after it
      // disconnects.
      lock (m_LockService)                            
      {
        m_Logger.Log(TraceModule.kUserModule1, TraceLevel.kVerboseLevel, "Stopping metadata recorder service.");

        StopRecorder();     
        DestroyMetadataRecorders();        

        m_Groomer.UnRegisterStorageFullUpdate(RecorderType);
        (m_Groomer as IRecordingStorageHandler).UnregisterRecordingStorage(this);
        
        m_MetadataDb.Disconnect();                 

        m_Logger.Log(TraceModule.kUserModule1, TraceLevel.kInformationLevel, "Metadata recorder service stopped.");

        // StopRecorder has already set Disabled, so this assignment raises no second event.
        RecorderState = RecorderStatus.Disabled;
      }
    }

    //----------------------------------------------------------------------------

    private void StartRecorder()
    {
      lock (m_LockService)                            
      {
        // A groomer that fails to activate is only logged. Recording still starts.
        if (!m_Groomer.ActivateGrooming(RecorderType))
        {
          m_Logger.Log(TraceModule.kUserModule1, TraceLevel.kWarningLevel, "Unable to start the groomer");
        }

        StartMetadataRecorders();

        // The state after a successful start is Idle.
        RecorderState = RecorderStatus.Idle;
      }
    }

    //----------------------------------------------------------------------------

    private void StopRecorder()
    {
      lock (m_LockService)                            
      {
        // Recorders stop before grooming is deactivated.
        StopMetadataRecorders();

        m_Groomer.DeactivateGrooming(RecorderType);

        RecorderState = RecorderStatus.Disabled;
      }
    }

    //----------------------------------------------------------------------------

    private void CreateMetadataRecorders()
    {
      lock (m_LockService)
      {
        // Every enum value is tested against the configured flags. Values without a recorder
        // class, such as None, reach the default branch and are skipped.
        foreach (MetadataProvider provider in Enum.GetValues(typeof(MetadataProvider)))
        {
          if ((Providers & provider) == provider)
          {
            IMetadataRecorder2 recorder;
            switch (provider)
            {
              case MetadataProvider.Gps:
                recorder = new GpsRecorder2(this);
                break;
              case MetadataProvider.Accelerometer:
                recorder = new AccelerometerRecorder(this);
                break;
              case MetadataProvider.Barometer:
                recorder = new BarometerRecorder(this);
                break;
              case MetadataProvider.Gyroscope:
                recorder = new GyroscopeRecorder(this);
                break;
              case MetadataProvider.Magnetometer:
                recorder = new MagnetometerRecorder(this);
                break;
              case MetadataProvider.Orientation:
                recorder = new OrientationRecorder(this);
                break;
              case MetadataProvider.TimeOfFlight:
                recorder = new ToFRecorder(this);
                break;
              case MetadataProvider.Radar:
                recorder = new RadarRecorder(this);
                break;
              default:
                recorder = null;
                break;
            }

            if (recorder != null)
            {
              // Dictionary.Add throws for a provider already present, so this must follow
              // DestroyMetadataRecorders, as it does after DisableRecorder.
              m_Recorders.Add(provider, recorder);
            }
          }
        }
      }
    }

    //----------------------------------------------------------------------------

    private void DestroyMetadataRecorders()
    {
      lock (m_LockService)
      {
        foreach (var recorder in m_Recorders.Values)
        {
          // Each recorder is disposed before the dictionary is cleared, so no reference to a
          // disposed recorder remains.
          recorder.Dispose();
        }

        m_Recorders.Clear();
      }
    }

    //----------------------------------------------------------------------------

    private void StartMetadataRecorders()
    {
      // Each start is isolated. One recorder that throws is logged and the rest still start.
      foreach (IMetadataRecorder2 recorder in m_Recorders.Values)
      {
        try
        {
          recorder.StartRecording();
        }
        catch (Exception ex)
        {
          m_Logger.Log(TraceModule.kUserModule1, "Error starting " + recorder.GetType().Name, ex);
        }
      }
    }

    //----------------------------------------------------------------------------
    
    private void StopMetadataRecorders()
    {
      // There is no per-recorder guard here, so an exception stops the loop and propagates to the
      // caller.
      foreach (var recorder in m_Recorders.Values)
      {
        recorder.StopRecording();
      }
    }

    //----------------------------------------------------------------------------

    private void OnArchiveStorageFull(bool storageFull, string recommendedStorageBasePath)
    {
      var sourceId = "metarecorder";

      // Follows the groomer's recommended path. The setter ignores paths that match no known
      // profile.
      if (recommendedStorageBasePath != CurrentRecordingBasePath)
      { 
        CurrentRecordingBasePath = recommendedStorageBasePath;          
      }

      if (storageFull)
      {
        // The transition into Full happens once: notify listeners, stop the recorders (which sets
        // Disabled), then record Full.
        if (RecorderState != RecorderStatus.Full)
        {
          var eventArgs = new EventManagerArgs(sourceId);
          eventArgs["full"] = "true";
          RaiseEvent(sourceId, "Recorder/StorageStateChanged", eventArgs);

          StopRecorder();

          RecorderState = RecorderStatus.Full;
        }
      }
      else
      {
        // Leaving Full notifies listeners and sets the state to Recording. Recorders are not
        // started in this method.
        if (RecorderState == RecorderStatus.Full)
        {
          var eventArgs = new EventManagerArgs(sourceId);
          eventArgs["full"] = "false";
          RaiseEvent(sourceId, "Recorder/StorageStateChanged", eventArgs);

          RecorderState = RecorderStatus.Recording;
        }
      }
    }

    #endregion

    //============================================================================

    #region IRecordingStorage Properties

    public RecorderType RecorderType
    {
      get
      {
        return RecorderType.Metadata;
      }
    }

    //----------------------------------------------------------------------------

    public ArchiveConfiguration ArchiveConfiguration
    {
      get
      {
        return m_ArchiveConfiguration;
      }
    }

    //----------------------------------------------------------------------------

    public IArchiveIndex ArchiveIndexer
    {
      get
      {
        // Returns the shared index instance on every read.
        return MetadataRecorderIndex.GetInstance();
      }
    }
    
    //----------------------------------------------------------------------------

    public void UpdateArchiveConfiguration(List<ArchiveProfile> archiveProfiles)
    {   
      // The in-memory profiles are updated first, so the string persisted next reflects the new
      // list.
      m_ArchiveConfiguration.UpdateProfiles(archiveProfiles);

      // The configuration write runs inside a transaction scope and under the service lock.
      using (var scope = new TransactionScope(TransactionScopeOption.Required))
      {
        lock (m_LockService)
        {
          m_Configuration["ArchiveProfiles"] = m_ArchiveConfiguration.ToString();
        }
        scope.Complete();
      }

      // A local copy is read so the id checked and the id stopped are the same. A running
      // initialisation is stopped, with a timeout of 5000, before a new thread runs
      // DataStoreUpdated.
      var threadId = m_RecorderInitThreadId;
      if (threadId != -1)
      {
        ThreadManager.GetInstance().StopThread(threadId, 5000);
      }

      // Recording the new thread id also keeps the boot-time handler from starting another
      // initialisation while this one runs.
      m_RecorderInitThreadId = ThreadManager.GetInstance().CreateThread("Meta.DataStoreUpdated", DataStoreUpdated, true);
    }

    /// <summary>
    /// Gets the default necessary space in megabyte that the other service should keep as threshold
    /// </summary>
    public int DefaultArchiveThreshold
    {
      get 
      {
        return ArchiveConfiguration.DefaultArchiveThreshold(RecorderType.Metadata);
      }
    }

    //----------------------------------------------------------------------------

    public string ArchiveDirectoryName
    {
      get
      {
        return METADATA_ARCHIVE_FOLDER;
      }
    }

    //----------------------------------------------------------------------------

    public string RecordingDirectoryName
    {
      get
      { 
        // Adds the per-device serial path from RecorderHelper under the archive folder.
        return Path.Combine(METADATA_ARCHIVE_FOLDER, RecorderHelper.SerialNumberBasePath());
      }
    }
    
    //----------------------------------------------------------------------------
  
    public long TotalArchiveSize
    {
      get
      {
        // The path is the database file name under the active profile. Reading this property
        // with no active profile throws.
        string archivePath = Path.Combine(m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath, 
                                          METADATA_ARCHIVE_NAME);

        // Returns 0 while the database file has not been created yet.
        if (File.Exists(archivePath))
        {
          var fileInfo = new FileInfo(archivePath);
          return fileInfo.Length;
        }
        return 0;
      }
    }
    
    //----------------------------------------------------------------------------

    /// <summary>
    /// Gets the current size frame archive
    /// </summary>
    /// <returns>
    /// Size in bytes
    /// </returns>
    public long CurrentArchiveSize
    {
      get
      {
        // All metadata lives in one database file, so the current size equals the total size.
        return TotalArchiveSize;
      }
    }
				
    //----------------------------------------------------------------------------

    /// <summary>
    /// Gets the current size frame archive
    /// </summary>
    /// <returns>
    /// Size in bytes
    /// </returns>
    public long GetArchiveSizeFromPath(string path)
    {
        // The path argument is ignored. The result is always the size of the active database file.
        return TotalArchiveSize;
    }

    //----------------------------------------------------------

    public IEnumerable<string> StoragePaths
    {
      get 
      { 
        // One path per configured profile, whether attached or not.
        return m_ArchiveConfiguration.ArchiveProfiles.Select(ap => ap.ArchiveBasePath);
      }
    }

    //----------------------------------------------------------------------------

    /// <summary>
    /// Attached or disconnected storage event
    /// </summary>
    public void DataStoreUpdated()
    {
      // When the active storage is gone but another is available, the next profile becomes active.
      // With no storage at all, the active profile is cleared.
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

      // A full teardown followed by a fresh initialisation, so the database reconnects under the
      // newly selected profile.
      DisableRecorder();
      InitializeRecorder();
    }

    //----------------------------------------------------------------------------

    public void SuspendStorage()
    {
      DisableRecorder();
    }

    //----------------------------------------------------------------------------

    public void ResumeStorage()
    {
      // Resumes only from Disabled, so a running or full recorder is not reinitialised twice.
      if (RecorderState == RecorderStatus.Disabled)
      {
        InitializeRecorder();
      }
    }

    //----------------------------------------------------------------------------

    public void StorageRebase(string oldRootPath, string newRootPath)
    {
      m_Logger.Log(TraceModule.kUserModule1, TraceLevel.kWarningLevel, "Storage rebase requested. Not supported.");
      // Always throws after logging. Callers must handle the NotSupportedException.
      throw new System.NotSupportedException();
    }

    #endregion

    //============================================================================

    #region Private Data Members

    private readonly Dictionary<MetadataProvider, IMetadataRecorder2> m_Recorders = new Dictionary<MetadataProvider, IMetadataRecorder2>();

    /// <summary>
    /// Starts as Initialising, so the first assignment of that value in InitializeRecorder raises
    /// no event.
    /// </summary>
    private RecorderStatus            m_RecorderState = RecorderStatus.Initialising;
    private ArchiveConfiguration      m_ArchiveConfiguration;

    private readonly IGroomer         m_Groomer;
		
    /// <summary>
    /// One database object is reused across every connect and disconnect cycle.
    /// </summary>
    private readonly SimpleDatabase m_MetadataDb = new SimpleDatabase();
    /// <summary>
    /// -1 marks that no initialisation thread is tracked.
    /// </summary>
    private int m_RecorderInitThreadId = -1;
    #endregion
  }
}
