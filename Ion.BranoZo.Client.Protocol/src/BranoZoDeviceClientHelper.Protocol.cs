/*
 * Keeps one device's cloud device information, system configuration, video-source configuration
 * and video properties, fetched through the organization's client and mirrored to JSON cache files
 * in a per-device folder. Initialize and Refresh both run InitializeDevice, which synchronizes the
 * device and then loads each piece. It prefers the cloud and falls back to the file. It then puts
 * generated video profiles where the cloud gave none or only partial ones, and builds property
 * profiles from them. One lock guards the cached objects and ids for both the getters and the
 * refresh. Streaming calls reach the client only when it implements IBranoZoStreaming, and the
 * static members forward to licence counters held on BranoZoClient.
 */
using System;
using System.IO;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Media;
using Ion.Services.Devices.Common;
using Newtonsoft.Json;
using Ion.Services.Cloud;
using Ion.Services.Media.Common;

namespace Ion.BranoZo.Client.Protocol
{
    /// <summary>
    /// Per-device cache of cloud information and configuration, refreshed from the cloud and
    /// written to JSON files under the device folder.
    /// </summary>
    internal class BranoZoDeviceClientHelper : IBranoZoDeviceClientHelper
    {
        /// <summary>
        /// Set by InitializeDevice before any fetch, because the fetch helpers and ClipInfo read it
        /// rather than taking an id.
        /// </summary>
        private string m_Id;
        /// <summary>
        /// Taken from the organization helper once at construction; every cloud call for this
        /// device goes through it.
        /// </summary>
        private readonly IBranoZoClient m_BranoZoClient;
        /// <summary>
        /// The `as` cast gives null when the service is missing or of another type, which is why
        /// every use below is null-conditional and logging is then silently skipped.
        /// </summary>
        private IOPSService m_OPSService;
        /// <summary>
        /// Null until InitializeDevice succeeds; it is also set to null when a refresh gets no
        /// device information, and then getters such as MacAddress throw.
        /// </summary>
        private CloudDeviceInformationV1 m_DI;
        /// <summary>
        /// Not reset for a never-connected device, so after a refresh this and the next two fields
        /// may still hold values from an earlier load.
        /// </summary>
        private CloudSystemConfigurationV1 m_SC;
        private CloudVideoConfigurationV1 m_VC;
        /// <summary>
        /// Comes from the cloud only; unlike the other three objects it has no cache file.
        /// </summary>
        private CloudVideoPropertyV1 m_VP;
        private readonly object m_LockObject = new object();
        /// <summary>
        /// Organization base path plus device id; Refresh recovers the base path from it, so the
        /// two must stay combined this way.
        /// </summary>
        private string m_DeviceCachePath;

        /// <summary>
        /// The service lookup happens once, so logging depends on OpenPlatformService being
        /// registered before this helper is made.
        /// </summary>
        public BranoZoDeviceClientHelper(IBranoZoOrganizationClientHelper organizationClientHelper)
        {
            m_BranoZoClient = organizationClientHelper.Client;
            m_OPSService = ServiceManager.GetInstance().GetService("OpenPlatformService") as IOPSService;
        }

        /// <summary>
        /// Must be called before the getters that read m_DI, which throw on a null reference until
        /// device information has loaded.
        /// </summary>
        public bool Initialize(string deviceId, string organizationBasePath)
        {
            return InitializeDevice(deviceId, organizationBasePath);
        }

        /// <summary>
        /// Null until Initialize has run.
        /// </summary>
        public string DeviceDataPath => m_DeviceCachePath;

        public string MacAddress
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_DI.DeviceMacAddress;
                }
            }
        }

        public string Model
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_DI.Model;
                }
            }
        }

        public string Name
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_DI.DisplayName;
                }
            }
        }

        public string Serial
        {
            get
            {
                lock (m_LockObject)
                {
                    // Falls back to the device id when the system configuration was never loaded,
                    // for example for a device that has never connected.
                    return m_SC?.SerialNum.Value ?? m_DI.Id;
                }
            }
        }

        public string DeviceGuid
        {
            get
            {
                lock (m_LockObject)
                {
                    // Same fallback as Serial: without a system configuration the device id stands
                    // in for the GUID.
                    return m_SC?.OnvifGuid.Value ?? m_DI.Id;
                }
            }
        }

        /// <summary>
        /// Read under the lock, and also from inside InitializeDevice while it already holds that
        /// lock; C# locks are re-entrant on one thread, so this does not deadlock.
        /// </summary>
        public string OrganizationId
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_BranoZoClient.OrganizationId;
                }
            }
        }

        /// <summary>
        /// The lock covers only reading the field; callers get a shared reference that is not
        /// guarded once returned.
        /// </summary>
        public CloudDeviceInformationV1 DeviceInformation
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_DI;
                }
            }
        }

        public CloudSystemConfigurationV1 SystemConfiguration
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_SC;
                }
            }
        }

        public CloudVideoConfigurationV1 VideoSourceConfiguration
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_VC;
                }
            }
        }

        public CloudVideoPropertyV1 VideoSourceProperty
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_VP;
                }
            }
        }

        /// <summary>
        /// Reads m_Id without the lock and passes the time range straight through to the client.
        /// </summary>
        public RemoteMediaArchive ClipInfo(string sourceId, DateTime start, DateTime end)
        {
            return m_BranoZoClient.GetDeviceClipInfo(m_Id, sourceId, start, end);
        }

        /// <summary>
        /// Returns null without logging when the client does not support streaming.
        /// </summary>
        public string StartLiveSession(string deviceId, string videoSourceId, string profileId)
        {
            // The pattern match lets this helper work with clients that lack streaming.
            if (m_BranoZoClient is IBranoZoStreaming streamingService)
            {
                // Logged before the call, so the message appears even when starting the session
                // then fails or returns null.
                m_OPSService?.OpenPlatformLogMessage(new LogMessageInfo()
                {
                    TraceLevel    = System.Diagnostics.TraceLevel.Info,
                    Organization  = OrganizationId,
                    Device        = deviceId,
                    Message       = "Start live streaming for device " + deviceId + " on organization " + OrganizationId + " on source " + videoSourceId,
                });

                return streamingService.StartLiveSession(deviceId, videoSourceId, profileId);
            }

            return null;
        }

        public string StartPlaybackSession(string deviceId, string videoSourceId, DateTime startDateTime)
        {
            // Same rule as StartLiveSession: null, with nothing logged, when the client cannot
            // stream.
            if (m_BranoZoClient is IBranoZoStreaming streamingService)
            {
                m_OPSService?.OpenPlatformLogMessage(new LogMessageInfo()
                {
                    TraceLevel    = System.Diagnostics.TraceLevel.Info,
                    Organization  = OrganizationId,
                    Device        = deviceId,
                    Message       = "Start playback streaming session for device " + deviceId + " on organization " + OrganizationId + " on source " + videoSourceId,
                });

                return streamingService.StartPlaybackSession(deviceId, videoSourceId, startDateTime);
            }

            return null;
        }

        /// <summary>
        /// Returns false when the client does not support streaming, the same result as a failed
        /// command.
        /// </summary>
        public bool SendPlaybackPlayCommand(string deviceId, string sessionId, double speed)
        {
            bool retVal = false;
            // The pause and seek commands below follow the same rule, giving false for a client
            // without streaming.
            if (m_BranoZoClient is IBranoZoStreaming streamingService)
            {
                retVal = streamingService.SendPlaybackPlayCommand(deviceId, sessionId, speed);
            }

            return retVal;
        }

        public bool SendPlaybackPauseCommand(string deviceId, string sessionId)
        {
            bool retVal = false;
            if (m_BranoZoClient is IBranoZoStreaming streamingService)
            {
                retVal = streamingService.SendPlaybackPauseCommand(deviceId, sessionId);
            }

            return retVal;
        }

        public bool SendPlaybackSeekCommand(string deviceId, string sessionId, DateTime seekDateTime)
        {
            bool retVal = false;
            if (m_BranoZoClient is IBranoZoStreaming streamingService)
            {
                retVal = streamingService.SendPlaybackSeekCommand(deviceId, sessionId, seekDateTime);
            }

            return retVal;
        }

        /// <summary>
        /// The result of InitializeDevice is discarded, so a failed refresh shows only in the log
        /// and in fields it may have left null. Before Initialize the cache path is null,
        /// GetDirectoryName gives null, and Path.Combine throws inside the try, so that case is
        /// logged and dropped.
        /// </summary>
        public void Refresh()
        {
            // The organization base path is the folder of the device's cache path, which
            // InitializeDevice combined from it and the id; for "C:\org\dev1" this gives "C:\org".
            InitializeDevice( m_Id, Path.GetDirectoryName( m_DeviceCachePath ) );
        }

        /// <summary>
        /// These static methods forward to licence counters shared through BranoZoClient,
        /// keyed by organization, device and input.
        /// </summary>
        public static bool IsStreamLimitReached( string organizationId, string deviceId, string inputId )
        {
            // Static, so it needs no helper instance; the counters are keyed by the arguments
            // alone.
            return BranoZoClient.StreamingLicenseManagement.IsStreamLimitReached( organizationId, deviceId, inputId );
        }

        public static void ResetStreamCount( string organizationId, string deviceId )
        {
            BranoZoClient.StreamingLicenseManagement.ResetStreamCount( organizationId, deviceId );
        }

        public static bool StreamStarted( string organizationId, string deviceId, string inputId )
        {
            return BranoZoClient.StreamingLicenseManagement.StreamStarted( organizationId, deviceId, inputId );
        }

        public static void StreamStopped( string organizationId, string deviceId, string inputId )
        {
            // Looked up on each call because a static method cannot use m_OPSService; the stop is
            // logged before the counter is updated.
            if (ServiceManager.GetInstance().GetService("OpenPlatformService") is IOPSService oPSService)
            {
                oPSService?.OpenPlatformLogMessage(new LogMessageInfo()
                {
                    TraceLevel    = System.Diagnostics.TraceLevel.Info,
                    Organization  = organizationId,
                    Device        = deviceId,
                    Message       = "Stream stopped for device " + deviceId + " on organization " + organizationId + " on source " + inputId,
                });
            }

            BranoZoClient.StreamingLicenseManagement.StreamStopped( organizationId, deviceId, inputId );
        }

        /// <summary>
        /// Takes the text after the last ':' and parses it as an integer; "src:2" gives 2, while
        /// null or a non-numeric value gives 0.
        /// </summary>
        public static int GetCloudVideoSourceId( string videoSourceId )
        {
            // The index is null only when the input is null. For "cam:1:3" the last ':' is at 5,
            // and "3" gives 3. Without a ':' the whole string is parsed, so "5" gives 5, while
            // "src:" leaves "" and gives 0.
            int? index = videoSourceId?.LastIndexOf( ':' );
            if ( index != null && index >= 0 )
            {
                videoSourceId = videoSourceId.Substring( index.Value + 1 );
            }

            return int.TryParse( videoSourceId, out int intVideoSourceId ) ? intVideoSourceId : 0;
        }

        /// <summary>
        /// Placeholder profile used when the cloud supplies none: h264, 1920x1080 at 30 fps and
        /// 4096000 bps, flagged Generated.
        /// </summary>
        public static VideoProfileProperty GenerateVideoProfileProperty( int id )
        {
            // The id appears in both the profile id and the display name, so generated_0,
            // generated_1 and so on stay distinct within one refresh.
            return new VideoProfileProperty()
            {
                ProfileId      = $"generated_{id}",
                ProfileDisplayName= $"generated profile {id}",
                EncoderType    = "h264",
                Bitrate        = 4096000,
                Framerate      = 30,
                Resolution     = new ResolutionProperty()
                {
                    Width  = 1920,
                    Height = 1080
                },
                Generated = true
            };
        }

        /// <summary>
        /// Configuration-side counterpart of GenerateVideoProfileProperty with the same id scheme
        /// and values, plus encoder profile, keyframe interval and quality.
        /// </summary>
        public static CloudVideoProfile GenerateCloudVideoProfile( int id )
        {
            // Every value is a string tagged with a DataType. Resolution uses the "WIDTHxHEIGHT"
            // form that InitializeDevice splits on 'x', so "1920x1080" becomes width 1920 and
            // height 1080, and Framerate "30" converts to 30.
            return new CloudVideoProfile()
            {
                ProfileId = new ConfigurationElement()
                {
                    Value = $"generated_{id}",
                    DataType = "string"
                },
                ProfileName = new ConfigurationElement()
                {
                    Value = $"Generated profile {id}",
                    DataType = "string"
                },
                EncoderType = new ConfigurationElement()
                {
                    Value = "h264",
                    DataType = "enum"
                },
                EncoderProfile = new ConfigurationElement()
                {
                    Value = "Main",
                    DataType = "enum"
                },
                KeyframeInterval = new ConfigurationElement()
                {
                    Value = "30",
                    DataType = "integer"
                },
                Bitrate = new ConfigurationElement()
                {
                    Value = "4096000",
                    DataType = "integer"
                },
                Quality = new ConfigurationElement()
                {
                    Value = "100",
                    DataType = "integer"
                },
                Framerate = new ConfigurationElement()
                {
                    Value = "30",
                    DataType = "decimal"
                },
                Resolution = new ConfigurationElement()
                {
                    Value = "1920x1080",
                    DataType = "enum"
                },
                Generated = true
            };
        }

        /// <summary>
        /// Holds the lock for the whole refresh, so the property getters never see a half-updated
        /// set of fields.
        /// </summary>
        private bool InitializeDevice( string deviceId, string organizationBasePath )
        {
            // The lock is held across the cloud calls and file I/O, so getters on other threads
            // wait until the whole refresh finishes.
            lock ( m_LockObject )
            {
                try
                {
                    m_Id = deviceId;
                    // A null device id gives the organization folder itself as the cache path.
                    m_DeviceCachePath = Path.Combine( organizationBasePath, m_Id ?? "" );

                    // Initialize the list locally and remotely
                    m_BranoZoClient.Synchronize( deviceId );

                    // Device information is loaded first because its ConnectionStatus decides
                    // whether the configurations are fetched at all.
                    string deviceInformationCachePath = Path.Combine( m_DeviceCachePath, "device.information.v1.json" );
                    m_DI = GetUpdateDeviceInformation( deviceInformationCachePath );
                    // Returning here leaves m_DI null while m_SC, m_VC and m_VP keep whatever they
                    // held before.
                    if ( m_DI == null )
                        return false;

                    // A device that has never connected has no system or video configuration to
                    // fetch, so only its device information is loaded and the method still returns
                    // true.
                    if ( string.Compare( m_DI.ConnectionStatus, "neverconnected", true ) != 0 )
                    {
                        // The status test above ignores case, so "NeverConnected" also skips this
                        // block.
                        string systemCachePath = Path.Combine( m_DeviceCachePath, "system.v1.json" );
                        // A null result here returns false with the new device information already
                        // in place, so a failed refresh can leave a mixed set of fields.
                        m_SC = GetUpdateConfiguration<CloudSystemConfigurationV1>( ConfigurationCategory.System, systemCachePath );
                        if ( m_SC == null )
                            return false;

                        string videoConfigurationCachePath = Path.Combine( m_DeviceCachePath, "system.media.video.sources.v1.json" );
                        m_VC = GetUpdateConfiguration<CloudVideoConfigurationV1>( ConfigurationCategory.VideoSources, videoConfigurationCachePath );
                        if ( m_VC == null )
                            return false;

                        // if video profiles is empty, generate a profile for it
                        var newProfileCount = 0;
                        // A configuration with a null VideoSources array throws here; the catch
                        // logs it and returns false.
                        foreach ( CloudVideoSource videoSource in m_VC.VideoSources )
                        {
                            bool videoProfileHasNulls = false;
                            if ( videoSource.VideoProfiles != null && videoSource.VideoProfiles.Length > 0 )
                            {
                                // A first profile with no bitrate counts as partial, and the
                                // source's profiles are replaced below, because the
                                // property-building loop reads the bitrate.
                                if ( videoSource.VideoProfiles[0].Bitrate == null )
                                {
                                    // Only the first profile is checked; a null bitrate in a later
                                    // profile is not detected here.
                                    m_OPSService?.OpenPlatformLogMessage(new LogMessageInfo()
                                    {
                                        TraceLevel   = System.Diagnostics.TraceLevel.Error,
                                        Organization = OrganizationId,
                                        Device       = deviceId,
                                        Message      = $"Video source {videoSource.Id.Value} has a partial profile. ProfileId: {videoSource.VideoProfiles[0].ProfileId?.Value}, EncoderType: {videoSource.VideoProfiles[0].EncoderType?.Value}" 
                                    });

                                    videoProfileHasNulls = true;
                                }
                            }

                            // newProfileCount counts across sources. With three sources where the
                            // second and third need profiles, they get generated_0 and
                            // generated_1.
                            if ( videoSource.VideoProfiles == null || videoSource.VideoProfiles.Length == 0 || videoProfileHasNulls )
                            {
                                // The whole array is replaced by one generated profile, discarding
                                // any complete profiles after a partial first one.
                                videoSource.VideoProfiles = new[] { GenerateCloudVideoProfile( newProfileCount++ ) };
                            }
                        }

                        // After the loop above, every video source has at least one profile, which
                        // the property pass below relies on.
                        m_VP = m_BranoZoClient.GetDeviceProperty<CloudVideoPropertyV1>( m_Id, PropertyCategory.VideoSources );
                        if ( m_VP == null )
                        {
                            // With no properties from the cloud the array holds only nulls, so
                            // Array.Find finds nothing and no profile properties are filled in.
                            m_VP = new CloudVideoPropertyV1() { VideoSources = new VideoSourceProperty[m_VC.VideoSources.Length] };
                        }

                        foreach ( var videoSource in m_VC.VideoSources )
                        {
                            // Matches property to configuration by video source id, ignoring case;
                            // Array.Find returns the first match only.
                            var videoSourceProperty = m_VP.VideoSources != null
                                ? Array.Find( m_VP.VideoSources, p => p != null && string.Compare( p.VideoSourceId, videoSource.Id.Value, true ) == 0 )
                                : null;
                            // Sources with no matching property are skipped, so no property is
                            // created for them.
                            if ( videoSourceProperty != null && videoSource.VideoProfiles != null && videoSource.VideoProfiles.Length > 0 )
                            {
                                // Copies the first configured profile into a property only where
                                // the property has none; an existing property profile is kept.
                                if ( videoSourceProperty.VideoProfiles == null || videoSourceProperty.VideoProfiles.Length == 0 )
                                {
                                    videoSourceProperty.VideoProfiles = new[]
                                    {
                                        new VideoProfileProperty
                                        {
                                            // Values are parsed from the first configured profile.
                                            // Bitrate "4096000" gives 4096000, and Resolution
                                            // "1280x720" gives width 1280 and height 720. A
                                            // framerate such as "29.97" or a resolution without
                                            // 'x' throws, which the catch turns into a logged
                                            // failure and false. Generated is set even when the
                                            // source profile came from the cloud.
                                            ProfileId   = videoSource.VideoProfiles[0].ProfileId.Value,
                                            EncoderType = videoSource.VideoProfiles[0].EncoderType.Value,
                                            Bitrate     = Convert.ToInt32( videoSource.VideoProfiles[0].Bitrate.Value ),
                                            Framerate   = Convert.ToInt32( videoSource.VideoProfiles[0].Framerate.Value ),
                                            Resolution  = new ResolutionProperty()
                                            {
                                                Width  = Convert.ToInt32( videoSource.VideoProfiles[0].Resolution.Value.Split( 'x' )[0] ),
                                                Height = Convert.ToInt32( videoSource.VideoProfiles[0].Resolution.Value.Split( 'x' )[1] )
                                            },
                                            Generated = true
                                        }
                                    };
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Any exception thrown during the refresh ends here. Fields already assigned
                    // keep their new values, and the rest keep their old ones.
                    m_OPSService?.OpenPlatformLogMessage(new LogMessageInfo()
                    {
                        TraceLevel   = System.Diagnostics.TraceLevel.Error,
                        Organization = OrganizationId,
                        Device       = deviceId,
                        Message      = "Error initializing cache for device " + deviceId + " on organization " + OrganizationId
                    });

                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Prefers fresh cloud data and rewrites the cache file with it; the file is read only when
        /// the cloud returns nothing. Returns null when both fail.
        /// </summary>
        private CloudDeviceInformationV1 GetUpdateDeviceInformation( string configurationPath )
        {
            try
            {
                // Cloud data wins whenever present and overwrites the cache file. The file serves
                // only when the cloud returns null, and any exception, logged or not, gives null.
                var cloudDeviceInformation = m_BranoZoClient.GetDeviceInformation( m_Id )?.DeviceInformation;
                if ( cloudDeviceInformation != null )
                {
                    string jsonString = JsonConvert.SerializeObject( cloudDeviceInformation, Newtonsoft.Json.Formatting.Indented );
                    File.WriteAllText( configurationPath, jsonString );
                    return cloudDeviceInformation;
                }
                else if ( File.Exists( configurationPath ) )
                {
                    return GetDeviceInformationFromFile( configurationPath );
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Same cloud-first, file-fallback pattern as device information, but exceptions are logged
        /// here instead of silently ignored.
        /// </summary>
        private T GetUpdateConfiguration<T>( string category, string configurationPath )
        {
            try
            {
                // The category constant picks which configuration document is fetched, and T is
                // the type it is deserialized to.
                var cloudConfiguration = m_BranoZoClient.GetDeviceConfiguration<T>( m_Id, category );
                if ( cloudConfiguration != null )
                {
                    string jsonString = JsonConvert.SerializeObject( cloudConfiguration, Newtonsoft.Json.Formatting.Indented );
                    File.WriteAllText( configurationPath, jsonString );
                    return cloudConfiguration;
                }
                else if ( File.Exists( configurationPath ) )
                {
                    return GetDeviceConfigurationFromFile<T>( configurationPath );
                }
            }
            catch (Exception ex)
            {
                m_OPSService?.OpenPlatformLogMessage(new LogMessageInfo()
                {
                    TraceLevel    = System.Diagnostics.TraceLevel.Error,
                    Organization  = m_BranoZoClient.OrganizationId,
                    Device        = m_Id,
                    Message       = ex.Message
                });

                IonLogger.GetInstance().Log( TraceModule.TraceModuleMediaService, TraceLevel.Error, ex.ToString() );
            }

            // default(T) is null for the reference types used here, which InitializeDevice treats
            // as failure.
            return default( T );
        }

        /// <summary>
        /// A missing or unparsable file gives null rather than an exception.
        /// </summary>
        private static CloudDeviceInformationV1 GetDeviceInformationFromFile( string filePath )
        {
            if ( File.Exists( filePath ) )
            {
                try
                {
                    return JsonConvert.DeserializeObject<CloudDeviceInformationV1>( File.ReadAllText( filePath ) );
                }
                catch
                {
                    /* The configuration cannot be loaded */
                }
            }

            return null;
        }

        /// <summary>
        /// Generic counterpart of GetDeviceInformationFromFile: a missing or unparsable file gives
        /// default(T).
        /// </summary>
        private static T GetDeviceConfigurationFromFile<T>( string filePath )
        {
            if ( File.Exists( filePath ) )
            {
                try
                {
                    return JsonConvert.DeserializeObject<T>( File.ReadAllText( filePath ) );
                }
                catch
                {
                    /* The configuration cannot be loaded */
                }
            }

            return default( T );
        }

        /// <summary>
        /// Same read-or-null pattern for a static positioning file.
        /// </summary>
        private static StaticPositioning GetDeviceStaticPositioningFromFile( string filePath )
        {
            if ( File.Exists( filePath ) )
            {
                try
                {
                    return JsonConvert.DeserializeObject<StaticPositioning>( File.ReadAllText( filePath ) );
                }
                catch
                {
                    /* The configuration cannot be loaded */
                }
            }

            return null;
        }

    }
}
