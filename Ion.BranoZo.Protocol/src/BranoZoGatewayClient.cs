/*
 * Wraps one cloud client for one device id. Initialize chooses the credential type and key from
 * global arguments. It then loads device information, the system configuration and the video
 * source configuration in that order. When the cloud returns data, each is written as indented
 * JSON into the Ion data directory; when the cloud returns null, the last cached file is read
 * instead. The properties read from those loaded objects, so they only work after Initialize
 * returned true. Session and playback calls go through the client only when it implements
 * IBranoZoStreaming, and the static license methods forward to the client library's
 * StreamingLicenseManagement.
 */
using System;
using System.IO;
using Ion.Framework;
using Newtonsoft.Json;
using Ion.Framework.Core;
using Ion.BranoZo.Client;

namespace Ion.BranoZo.Protocol
{
    using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming;

    using CloudSystemConfigurationData = Ion.BranoZo.Client.CloudSystemConfigurationV1;
    using CloudVideoConfigurationData = Ion.BranoZo.Client.CloudVideoConfigurationV1;

    internal class BranoZoGatewayClient
    {
        /// <summary>
        /// Assigned only in the ApplicationKey branch of Initialize(string); every cloud call below
        /// dereferences it.
        /// </summary>
        private IBranoZoClient m_BranoZoClient;

        /// <summary>
        /// Cloud device id passed to every device information, configuration and clip info request.
        /// </summary>
        private readonly string m_Id;
        /// <summary>
        /// These three hold the last successful load and stay null until Initialize gets that far.
        /// </summary>
        private CloudDeviceInformationV1 m_DI;
        private CloudSystemConfigurationV1 m_SC;
        private CloudVideoConfigurationV1 m_VC;

        public BranoZoGatewayClient(string id)
        {
            m_Id = id;
        }

        /// <summary>
        /// Uses the application key given in the global arguments.
        /// </summary>
        /// <returns>true if successful</returns>
        public bool Initialize()
        {
            // Passing null makes the overload take the key from the "-ci" global argument.
            return Initialize(null);
        }

        /// <summary>
        /// appKey
        /// </summary>
        /// <returns>true if successful</returns>
        public bool Initialize(string appKey)
        {
            // The directory is never created here; if it is missing, Initialize fails before any
            // client is made or any cloud call is sent.
            var dataDirectory = EnvironmentInfo.GetIonDataDirectory();
            string dataDirectoryFullName = dataDirectory.FullName;
            if (!Directory.Exists(dataDirectoryFullName))
            {
                return false;
            }
            var configurationSettings = Framework.Core.ConfigurationSettings.GetInstance();

            var credentialType = TokenServiceCredentialType.ApplicationKey;
            // "-ct" overrides the ApplicationKey default and is parsed case-insensitively. An
            // unknown name makes Enum.Parse throw, and nothing here catches it.
            if (!string.IsNullOrEmpty(configurationSettings.GetGlobalArguments("-ct")))
            {
                credentialType = (TokenServiceCredentialType)Enum.Parse(typeof(TokenServiceCredentialType), configurationSettings.GetGlobalArguments("-ct"), true);
            }

            switch (credentialType)
            {
                case TokenServiceCredentialType.ApplicationKey:
                    {
                        // An explicit key wins; "-ci" is only read when the argument is null or
                        // empty.
                        if (string.IsNullOrEmpty(appKey))
                        {
                            appKey = configurationSettings.GetGlobalArguments("-ci");
                        }
                        if (string.IsNullOrEmpty(appKey))
                        {
                            return false;
                        }
                        m_BranoZoClient = BranoZoClient.GetBranoZoClientInstance(appKey);

                        // Dev is used unless "-ce" names another environment, parsed by the same
                        // case-insensitive rule as "-ct".
                        CloudEnvironment cloudEnvironment = CloudEnvironment.Dev;
                        if (!string.IsNullOrEmpty(configurationSettings.GetGlobalArguments("-ce")))
                        {
                            cloudEnvironment = (CloudEnvironment)Enum.Parse(typeof(CloudEnvironment), configurationSettings.GetGlobalArguments("-ce"), true);
                        }
                        m_BranoZoClient.CloudEnvironment = cloudEnvironment;
                    }
                    break;
                // No client is created in this branch, so m_BranoZoClient keeps whatever value it
                // held before.
                case TokenServiceCredentialType.AccessKey:
                    break;
                default:
                    return false;
            }

            // Device Information
            {
                // Each of the three loads ends Initialize at its first null result, leaving the
                // later fields as they were; the file name is that load's cache.
                var deviceInformationPath = Path.Combine(dataDirectoryFullName, "device.information.v1.json");
                m_DI = GetUpdateDeviceInformation(deviceInformationPath);
                if (m_DI == null)
                {
                    return false;
                }
            }

            // System Configuration
            {
                var systemConfigurationPath = Path.Combine(dataDirectoryFullName, "system.v1.json");
                m_SC = GetUpdateConfiguration<CloudSystemConfigurationData>(ConfigurationCategory.System, systemConfigurationPath);
                if (m_SC == null)
                {
                    return false;
                }
            }

            // Video Configuration
            {
                var mediaVideoSourcesPath = Path.Combine(dataDirectoryFullName, "system.media.video.sources.v1.json");
                m_VC = GetUpdateConfiguration<CloudVideoConfigurationData>(ConfigurationCategory.VideoSources, mediaVideoSourcesPath);
                if (m_VC == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// These read straight through the cached objects, so before a successful Initialize they
        /// throw NullReferenceException rather than returning null.
        /// </summary>
        public string MacAddress { get { return m_DI.DeviceMacAddress; } }
        public string Model { get { return m_SC.Model.Value; } }
        public string Name { get { return m_SC.Name.Value; } }
        public string Serial { get { return m_SC.SerialNum.Value; } }
        public string DeviceGuid { get { return m_SC.OnvifGuid.Value; } }
        /// <summary>
        /// Read from the client instance, not from the cached configuration.
        /// </summary>
        public string OrganizationId { get { return m_BranoZoClient.OrganizationId; } }
        public CloudSystemConfigurationV1 SystemConfiguration { get { return m_SC; } }
        public CloudVideoConfigurationV1 VideoSourceConfiguration { get { return m_VC; } }

        /// <summary>
        /// Clip Info
        /// </summary>
        public RemoteMediaArchive ClipInfo(string sourceId, DateTime start, DateTime end)
        {
            // The device id is always this gateway's m_Id; only the source and time range vary per
            // call.
            return m_BranoZoClient.GetDeviceClipInfo(m_Id, sourceId, start, end);
        }

        /// <summary>
        /// IsStreamLimitReached
        /// </summary>
        public static bool IsStreamLimitReached(string organizationId, string deviceId, string inputId)
        {
            // Static and stateless here; the counts live in the client library and are keyed by
            // organization, device and input.
            return BranoZoClient.StreamingLicenseManagement.IsStreamLimitReached(organizationId, deviceId, inputId);
        }

        /// <summary>
        /// ResetStreamCount
        /// </summary>
        public static void ResetStreamCount(string organizationId, string deviceId)
        {
            BranoZoClient.StreamingLicenseManagement.ResetStreamCount(organizationId, deviceId);
        }

        /// <summary>
        /// StreamStarted
        /// </summary>
        public static bool StreamStarted(string organizationId, string deviceId, string inputId)
        {
            return BranoZoClient.StreamingLicenseManagement.StreamStarted(organizationId, deviceId, inputId);
        }

        /// <summary>
        /// StreamStopped
        /// </summary>
        public static void StreamStopped(string organizationId, string deviceId, string inputId)
        {
            BranoZoClient.StreamingLicenseManagement.StreamStopped(organizationId, deviceId, inputId);
        }

        /// <summary>
        /// GetDeviceInformationFromFile
        /// </summary>
        /// <returns>CloudDeviceInformationV1</returns>
        public CloudDeviceInformationV1 GetDeviceInformationFromFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                try
                {
                    // Any read or JSON error is swallowed, so a corrupt cache file looks the same
                    // as a missing one: null.
                    return JsonConvert.DeserializeObject<CloudDeviceInformationV1>(File.ReadAllText(filePath));
                }
                catch
                { }
            }
            return null;
        }

        /// <summary>
        /// GetDeviceConfigurationFromFile
        /// </summary>
        /// <returns>T</returns>
        public T GetDeviceConfigurationFromFile<T>(string filePath)
        {
            if (File.Exists(filePath))
            {
                try
                {
                    // Same rule as the device information reader; on failure the result is
                    // default(T), which is null for the configuration classes used here.
                    return JsonConvert.DeserializeObject<T>(File.ReadAllText(filePath));
                }
                catch
                { }
            }
            return default(T);
        }

        /// <summary>
        /// GetDeviceStaticPositioningFromFile
        /// </summary>
        /// <returns>StaticPositioning</returns>
        public StaticPositioning GetDeviceStaticPositioningFromFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                try
                {
                    // Same swallow-and-null behaviour as the other file readers.
                    return JsonConvert.DeserializeObject<StaticPositioning>(File.ReadAllText(filePath));
                }
                catch
                { }
            }
            return null;
        }

        /// <summary>
        /// StartLiveSession
        /// </summary>
        public string StartLiveSession(string deviceId, string videoSourceId, string profileId)
        {
            // The as-cast gives null when the client does not support streaming; the caller then
            // gets null, the same value a failed start would produce.
            IBranoZoStreaming videoStreamingApi = m_BranoZoClient as IBranoZoStreaming;
            if (videoStreamingApi != null)
            {
                return videoStreamingApi.StartLiveSession(deviceId, videoSourceId, profileId);
            }
            return null;
        }

        /// <summary>
        /// StartPlaybackSession
        /// </summary>
        public string StartPlaybackSession(string deviceId, string videoSourceId, DateTime startDateTime)
        {
            IBranoZoStreaming videoStreamingApi = m_BranoZoClient as IBranoZoStreaming;
            if (videoStreamingApi != null)
            {
                return videoStreamingApi.StartPlaybackSession(deviceId, videoSourceId, startDateTime);
            }
            return null;
        }

        /// <summary>
        /// SendPlaybackPlayCommand
        /// </summary>
        public bool SendPlaybackPlayCommand(string deviceId, string sessionId, double speed)
        {
            // Stays false when the client lacks streaming support, so callers cannot tell that
            // case from a refused command.
            bool success = false;
            IBranoZoStreaming videoStreamingApi = m_BranoZoClient as IBranoZoStreaming;
            if (videoStreamingApi != null)
            {
                success = videoStreamingApi.SendPlaybackPlayCommand(deviceId, sessionId, speed);
            }
            return success;
        }

        /// <summary>
        /// SendPlaybackPauseCommand
        /// </summary>
        public bool SendPlaybackPauseCommand(string deviceId, string sessionId)
        {
            bool success = false;
            IBranoZoStreaming videoStreamingApi = m_BranoZoClient as IBranoZoStreaming;
            if (videoStreamingApi != null)
            {
                success = videoStreamingApi.SendPlaybackPauseCommand(deviceId, sessionId);
            }
            return success;
        }

        /// <summary>
        /// SendPlaybackSeekCommand
        /// </summary>
        public bool SendPlaybackSeekCommand(string deviceId, string sessionId, DateTime seekDateTime)
        {
            bool success = false;
            IBranoZoStreaming videoStreamingApi = m_BranoZoClient as IBranoZoStreaming;
            if (videoStreamingApi != null)
            {
                success = videoStreamingApi.SendPlaybackSeekCommand(deviceId, sessionId, seekDateTime);
            }
            return success;
        }

        /// <summary>
        /// GetUpdateDeviceInformation
        /// </summary>
        private CloudDeviceInformationV1 GetUpdateDeviceInformation(string configurationPath)
        {
            try
            {
                // If this call throws, the catch returns null without trying the cache file. The
                // cache write sits inside the same try, so an exception while writing also yields
                // null even though data was fetched.
                var deviceInformation = m_BranoZoClient.GetDeviceInformation(m_Id).DeviceInformation;
                if (deviceInformation != null)
                {
                    string json = JsonConvert.SerializeObject(deviceInformation, Formatting.Indented);
                    // WriteAllText replaces the previous cache, so the file always holds the last
                    // cloud answer.
                    File.WriteAllText(configurationPath, json);
                    return deviceInformation;
                }
                else if (File.Exists(configurationPath))
                {
                    // Reached only when the cloud answered with no device information.
                    return GetDeviceInformationFromFile(configurationPath);
                }
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// GetUpdateConfiguration
        /// </summary>
        private T GetUpdateConfiguration<T>(string category, string configurationPath)
        {
            try
            {
                // The category string picks which configuration the cloud returns, for example
                // ConfigurationCategory.System or ConfigurationCategory.VideoSources.
                T deviceConfiguration = m_BranoZoClient.GetDeviceConfiguration<T>(m_Id, category);
                if (deviceConfiguration != null)
                {
                    string json = JsonConvert.SerializeObject(deviceConfiguration, Formatting.Indented);
                    File.WriteAllText(configurationPath, json);
                    return deviceConfiguration;
                }
                else if (File.Exists(configurationPath))
                {
                    return GetDeviceConfigurationFromFile<T>(configurationPath);
                }
            }
            catch (Exception ex)
            {
                // Unlike the device information load, failures here are printed to the console
                // before null or default is returned.
                Console.WriteLine(ex.ToString());
            }
            return default(T);
        }
    }
}
