/*
 * Keeps the cloud device connected and passes local system events on to the cloud. OnPostCpuStart
 * starts a pooled worker thread that loops on m_WaitHandle. On each pass it reports NotStarted
 * while the service is disabled, provisions the device until registration is complete, and
 * otherwise stops and restarts the cloud client as the status and m_ReconnectionNeeded require.
 * Status changes from the device come back through OnConnectionStatusChanged, which wakes that
 * thread, raises a local event and sends a cloud event. The other handlers turn configuration,
 * recorder, firmware, network, storage and video-source topics into capability re-reports, or into
 * cloud events sent through TrySendEventAsync, which returns false instead of throwing. Start and
 * registration failures are counted per context and published as LastConnectionError through a
 * configuration-changed event.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Timers;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using System.Xml.Serialization;

using Ion.Framework;
using Ion.Framework.Interfaces;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Framework.Logging;

using Ion.Common;

using Ion.Cloud.Client;
using CloudConnectionStatus = Ion.Cloud.Client.CloudConnectionStatus;
using Ion.Cloud.Client.Capabilities.Properties.System;
using Ion.Cloud.Client.Device;
using Ion.Cloud.Client.Messages.Events;
using Ion.Services.Cloud.Common;
using Ion.Services.Core.Common;

using Ion.Services.AssetArchiver.Common;

namespace Ion.Services.Cloud.BranoZo
{
    public partial class BranoZoService : BaseService, IBranoZo, IEventSubscribers, IDisposable, IAssetUploaderDiagnostics
    {
        /// <summary>
        /// Read-only property that the User role can read, exposed through the cloud HTTP service;
        /// its value is worked out again on every read from the currently active internet
        /// interface.
        /// </summary>
        [Property(ComponentAttributeName = "#.cloudconnectiontype"
        , ReadAccess = IonRole.User
        , ReadOnly = true
        , HttpServiceName = "cloud"
        , ServiceName = "BranoZoService"
        )]
        public string CloudConnectionType
        {
            get
            {
                // A null interface makes the whole switch value null, which matches no case and
                // yields "unknown", as does any interface type other than the three listed.
                switch(GetActiveInternetInterface()?.InterfaceType)
                {
                    case NetworkInterfaceType.Ethernet:
                        return "ethernet";
                    case NetworkInterfaceType.Wireless80211:
                        return "wifi";
                    case NetworkInterfaceType.Wwanpp:
                        return "cellular";
                    default:
                        return "unknown";
                }
            }
        }

        private string RegistrationEndpoint
        {
            // Rely on Provisioning endpoint if updated, otherwise fallback to a default value.
            get
            {
                if(!string.IsNullOrEmpty(this.RegistrationEndpointOverride))
                {
                    return this.RegistrationEndpointOverride;
                }
                return ms_RegistrationEndpoint;
            }
        }

        private void InitialisePin()
        {
            // The PIN is kept in a file in the production directory so the same value survives
            // restarts; a missing file or content that is not a valid PIN causes a new one to be
            // generated and written.
            string file = Path.Combine(EnvironmentInfo.GetIonProdDirectory().FullName,
                                       ms_PinFileName);

            string pinContent = string.Empty;

            // \A and \z anchor to the whole string whatever Multiline does, so the content must be
            // exactly eight digits; a trailing newline or space makes the match fail and a new PIN
            // is generated.
            Regex regex = new Regex("\\A[0-9]{8}\\z", RegexOptions.Multiline);

            if(TransactedFile.Exists(file))
            {
                pinContent = File.ReadAllText(file);
            }

            // Also true when the file does not exist, because pinContent stays empty and an empty
            // string does not contain eight digits.
            if(regex.IsMatch(pinContent) == false)
            {
                byte[] randomBytes = new byte[4];
                using(RandomNumberGenerator rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(randomBytes);
                }
                // Four random bytes give a uint up to 4294967295; modulo 100000000 keeps its last
                // eight decimal digits and D8 pads with leading zeros. For example 4294967295
                // becomes 94967295 and 123 becomes 00000123, so the result always matches the
                // regex above.
                pinContent = $"{BitConverter.ToUInt32(randomBytes, 0) % 100000000u:D8}";
                // The inner writer is disposed first, which flushes the PIN text into the file
                // stream before that stream is closed.
                using(FileStream fileStream = TransactedFile.CreateFileStream(file, TransactedFile.CreationOption.CreateNew))
                {
                    using(StreamWriter streamWriter = new StreamWriter(fileStream))
                    {
                        streamWriter.Write(pinContent);
                    }
                }
            }

            // m_Pin holds either the value read from disk or the one just generated and written.
            m_Pin = pinContent;
        }

        /// <summary>
        /// Bridges the device's log callback to the service logger, mapping the error flag to Error
        /// and everything else to Info.
        /// </summary>
        private static void OnBranoZoDeviceLog(bool isError, string msg)
        {
            ms_Logger.Log(TraceModule.InternalService, isError ? Ion.Framework.Logging.TraceLevel.Error : Ion.Framework.Logging.TraceLevel.Info, msg);
        }

        /// <summary>
        /// Repeated reports of the same status are ignored, so the log line, the local event and
        /// the cloud event appear once per actual transition.
        /// </summary>
        private void OnConnectionStatusChanged(CloudConnectionStatus status)
        {
            if(status != m_ConnectionStatus)
            {
                ms_Logger.Log(TraceModule.InternalService,
                              Ion.Framework.Logging.TraceLevel.Info,
                                string.Format("BranoZo Connection State = {0}", status));

                m_ConnectionStatus = status;

                if(m_ConnectionStatus == CloudConnectionStatus.Started)
                {
                    // The worker loop treats a Started status while the client runs as a reason to
                    // restart it; setting the handle ends the thread's current wait so it acts at
                    // once instead of after ms_BranoZoThreadTimeout.
                    m_WaitHandle.Set();
                }

                EventManagerArgs eventManagerArgs = new EventManagerArgs(GetType().Name);
                eventManagerArgs[EventArgsNames.ConnectionState] = status;
                // Local subscribers get the new status under EventArgsNames.ConnectionState on the
                // "Cloud/ConnectionStateChanged" topic.
                RaiseEvent("BranoZoService",
                           "Cloud/ConnectionStateChanged",
                           eventManagerArgs);

                // trigger event
                Task.Run(async () => await TrySendEventAsync(new SystemConnectionEstablishedV1()));
            }
        }

        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
        }

        public void OnPostCpuStart(object sender, string topicName, EventArgs e)
        {
            // The uploader is given the device and its configuration before the worker thread that
            // starts the cloud client exists.
            m_AutomaticAssetsUploader?.Init(m_BranoZoDevice, m_AssetUploaderConfiguration);
            StartBranoZoThread();
        }

        /// <summary>
        /// Called when security has been initialized
        /// </summary>
        private void OnSecurityInitialized(object sender, string topicName, EventArgs e)
        {
            if(!(this.m_SystemCapability is null)
                && m_ConnectionStatus != CloudConnectionStatus.Started)
            {
                this.m_SystemCapability.Property.RequestUpdateReported();
            }
        }

        private void OnConfigurationChanged( object sender , string topicName , EventArgs e )
        {
            // Not awaited: the send runs until its first await and finishes later, so the
            // changed-list checks below do not wait on the cloud.
            SendConfigurationChangedEventAsync();

            EventManagerArgs args = e as EventManagerArgs;
            if ( args != null )
            {
                // Only a value that is a List<ConfigurationChangedInfo> is examined; anything else
                // ends the handler after the send above.
                List<ConfigurationChangedInfo>? l
                    = ( args.Args[ EventArgsNames.ChangedList ] ) as List<ConfigurationChangedInfo>;

                if ( l != null )
                {
                    if ( m_AutomaticRecordingSessionUploader != null )
                    {
                        // The comparison ignores case, so any casing of the data-plan attribute
                        // makes the recording-session uploader re-evaluate automatic upload.
                        if ( l.Any( prop => prop.AttributeName.Equals( "system.cellulardataplan.blockrecordedclip", StringComparison.InvariantCultureIgnoreCase ) ) )
                        {
                            m_AutomaticRecordingSessionUploader.ManageAutomaticUpload();
                        }
                    }

                    // These Contains tests are case-sensitive and match any attribute holding both
                    // fragments, such as "x.networkinterface_1.enabled"; a match refreshes all
                    // three network capabilities, whichever interface changed.
                    if ( l.Any( prop => prop.AttributeName.Contains( "networkinterface_" ) && prop.AttributeName.Contains( ".enabled" ) ) )
                    {
                        m_SystemNetworkEthernetCapability?.Property?.RequestUpdateReported();
                        m_SystemNetworkWifiCapability?.Property?.RequestUpdateReported();
                        m_SystemNetworkCellularCapability?.Property?.RequestUpdateReported();
                    }
                }
            }
        }

        private void OnVideoArchiveSessionCompleted(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;

            // Only a session id boxed as a Guid is forwarded; a missing id or one of another type,
            // such as a string, is ignored.
            if(m_AutomaticRecordingSessionUploader != null)
            {
                Guid sessionGuid;
                object? id = args[EventArgsNames.SessionId];
                if(id is Guid)
                {
                    sessionGuid = (Guid)id;
                    m_AutomaticRecordingSessionUploader.OnRecordingSessionCompleted(sessionGuid);
                }
            }
        }

        private void OnRecorderClipUpdated(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;
            string? action = args[EventArgsNames.ActionArchive] as string;
            string? videoSourceId = args[EventArgsNames.Input] as string;
            // Duration is used as a tick count (100 ns each) when the end time is computed below.
            long duration = Convert.ToInt64(args[EventArgsNames.Duration]);

            DateTime startTime;

            // Parsed with invariant culture; AssumeUniversal treats a value without an offset as
            // UTC and AdjustToUniversal returns UTC, so the subject is not shifted by the local
            // time zone. An unparseable value logs an error and drops the event.
            if(!DateTime.TryParse(Convert.ToString(args[EventArgsNames.CreationTime]), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out startTime))
            {
                ms_Logger.Log(TraceModule.InternalService, Ion.Framework.Logging.TraceLevel.Error, $"OnRecorderClipUpdated: Unable to parse clip creation time '{args[EventArgsNames.CreationTime]}', ignoring event.");
                return;
            }

            // For example a duration of 300000000 ticks puts the end 30 seconds after the start.
            DateTime endTime = startTime.AddTicks(duration);

            // The source path names the clip collection of one video source on this device; an
            // action other than "archived" or "removed" leaves eventCloud null and nothing is
            // sent.
            string source = $"/tenants/{m_BranoZoDevice.TenantId}/organizations/{m_BranoZoDevice.OrganizationId}/devices/{m_BranoZoDevice.DeviceId}/videosources/{videoSourceId}/clips";
            // The subject is the clip's start and end in round-trip ISO 8601 form, joined by a
            // slash.
            string subject = $"{startTime.ToUniversalTime():o}/{endTime.ToUniversalTime():o}";

            EventCloud? eventCloud = null;
            switch(action)
            {
                case "archived":
                    eventCloud = new DeviceVideoSourceClipAddedV1()
                    {
                        Source = source,
                        Subject = subject,
                    };
                    break;
                case "removed":
                    eventCloud = new DeviceVideoSourceClipRemovedV1()
                    {
                        Source = source,
                        Subject = subject,
                    };
                    break;
            }

            if(eventCloud != null)
            {
                // Sent on a pool thread; TrySendEventAsync catches every exception inside its
                // body, so the task completes with a result rather than an exception.
                Task.Run(async () => await TrySendEventAsync(eventCloud));
            }
        }

        private void OnFirmwareUpdateEvent(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;
            // Topic, timestamp and raw arguments are passed through unchanged, then the firmware
            // capability is asked to report the refreshed state.
            UpdateFirmwareUpdateStatus(topicName, args.Timestamp, args.Args);
            m_SystemFirmwareCapability?.Property?.RequestUpdateReported();
        }

        private void OnNetworkEvent(object sender, string topicName, EventArgs e)
        {
            // Network topics are ignored entirely while the service is disabled.
            if(Enabled == false)
            {
                return;
            }

            // Do not block main threads in the callbacks
            _ = OnNetworkEventAsync(topicName, e);
        }

        private async Task OnNetworkEventAsync(string topicName, EventArgs e)
        {
            // Every network event refreshes all three network capabilities and re-checks automatic
            // upload on both uploaders.
            m_SystemNetworkEthernetCapability?.Property?.RequestUpdateReported();
            m_SystemNetworkWifiCapability?.Property?.RequestUpdateReported();
            m_SystemNetworkCellularCapability?.Property?.RequestUpdateReported();
            m_AutomaticAssetsUploader?.ManageAutomaticUpload();
            try
            {
                // Failures from the recording-session uploader are logged under VideoEvidence
                // instead of ending up in the returned task, which the caller discards.
                m_AutomaticRecordingSessionUploader?.ManageAutomaticUpload();
            }
            catch(Exception ex)
            {
                m_Logger.Log(TraceModule.VideoEvidence, ex);
            }
        }

        private void OnNetworkConnectionStatusChanged(object sender, string topicName, EventArgs e)
        {
            if(Enabled == false)
            {
                return;
            }
        }

        private void OnUploadingOnClearance(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;
            // The pending count is total minus current; for example totalevidence 10 and
            // currentevidence 3 give 7 pending videos.
            int currentEvidence = Convert.ToInt32(args["currentevidence"]);
            int pendingVideos = Convert.ToInt32(args["totalevidence"]) - currentEvidence;

            // The source stops at the devices collection and the subject carries the device id, or
            // an empty string when the id is null.
            string source = $"/tenants/{m_BranoZoDevice.TenantId}/organizations/{m_BranoZoDevice.OrganizationId}/devices";
            string subject = m_BranoZoDevice.DeviceId ?? "";

            EventCloud clearancePendingVideos = new GarsavikClearancePendingVideosV1()
            {
                Source = source,
                Subject = subject,
                Data = new GarsavikClearancePendingVideosV1.ClearancePendingVideo
                {
                    PendingVideos = pendingVideos
                }
            };

            Task.Run(async () => await TrySendEventAsync(clearancePendingVideos));
        }

        private void OnStorageUpdate(object sender, string topicName, EventArgs e)
        {
            ms_Logger.Log(TraceModule.InternalService, Ion.Framework.Logging.TraceLevel.Info, "OnStorageUpdate - profiles: " + m_SystemService.StorageProfiles);
            m_SystemStorageV2Capability?.Property?.RequestUpdateReported();
        }

        private void OnInstanceUpdate(object sender, string topicName, EventArgs e)
        {
            try
            {
                // Only updates whose source is VideoPlaybackService reach OnVideoSourceUpdate; an
                // argument that is not EventManagerArgs throws on the cast and, like any exception
                // from the update, is logged under Playback.
                if(((EventManagerArgs)e).Source == "VideoPlaybackService")
                {
                    OnVideoSourceUpdate(sender, topicName, e);
                }
            }
            catch(Exception ex)
            {
                m_Logger.Log(TraceModule.Playback, ex);
            }
        }

        private void OnVideoSourceUpdate(object sender, string topicName, EventArgs e)
        {
            m_VideoServer?.UpdateVideoInput();
            m_VideoSourcesConfig?.RefreshVideoInput();
            m_SystemMediaVideoSourcesCapability?.Property?.RequestUpdateReported();
            // Waits synchronously for disabled RTC streams to close before the topic-specific
            // handling below.
            m_BranoZoVideoServer.CloseDisabledRtcStream().GetAwaiter().GetResult();

            // Log camera connectivity status
            if(string.Compare(topicName, "Device/ConnectionStateChanged", true) == 0)
            {
                EventManagerArgs args = e as EventManagerArgs;
                // Both states arrive as values converted to strings and are parsed by name; a
                // string that is not a ConnectionStatus name throws, which OnInstanceUpdate
                // catches and logs when it is the caller.
                ConnectionStatus previousConnectionState = (ConnectionStatus)System.Enum.Parse(typeof(ConnectionStatus), Convert.ToString(args[EventArgsNames.PreviousConnectionState]));
                ConnectionStatus connectionState = (ConnectionStatus)System.Enum.Parse(typeof(ConnectionStatus), Convert.ToString(args[EventArgsNames.ConnectionState]));

                if(previousConnectionState != connectionState)
                {
                    // A warning is logged only on a change into a state other than Connected;
                    // reconnecting or an unchanged state logs nothing.
                    if(connectionState != ConnectionStatus.Connected)
                    {
                        string deviceName = Convert.ToString(args[EventArgsNames.Name]);
                        ms_Logger.Log(TraceModule.InternalService,
                                      Ion.Framework.Logging.TraceLevel.Warn,
                                      "OnVideoSourceUpdate: Connection with the camera (" + deviceName +") failed. Verify if camera is started and reachable");
                    }
                }
            }
            else if(string.Compare(topicName, "Devices/StateChanged", true) == 0)
            {
                EventManagerArgs args = e as EventManagerArgs;
                // Topics are compared ignoring case; a device reaching Started prompts a
                // configuration-changed cloud event, subject to the sent flag checked in
                // SendConfigurationChangedEventAsync.
                var state = (DeviceState)Enum.Parse(typeof(DeviceState), Convert.ToString(args[EventArgsNames.State]));
                if((state == DeviceState.Started))
                {
                    // trigger event
                    SendConfigurationChangedEventAsync();
                }
            }
        }

        private void OnDiscoveryStarted(object sender, string topicName, EventArgs e)
        {
            IProductManager? productMgr = ProductManager.GetInstance();

            // A null product manager counts as unsupported, since a null result compared with true
            // is false.
            bool isIpCamerasSupported = productMgr?.IsFeatureSupported(FeatureNameIds.IpCamera) == true;

            if(isIpCamerasSupported && m_VideoServer != null)
            {
                m_VideoServer.StartDiscovery();
            }
        }

        private void BranoZoService_OnCleanUserData()
        {
            // clean data 0
            DirectoryInfo? ionData0Directory = EnvironmentInfo.GetIonData0Directory();
            if(ionData0Directory != null)
            {
                // Only this one file is removed from the data0 directory; a failed delete is
                // swallowed so the endpoint reset and persist below still run.
                string pcEnvData = Path.Combine(ionData0Directory.FullName, "pcenv.bin");
                if(File.Exists(pcEnvData))
                {
                    try
                    {
                        File.Delete(pcEnvData);
                    }
                    catch
                    {
                        // ignore
                    }
                }
            }

            // Clearing the override makes RegistrationEndpoint fall back to
            // ms_RegistrationEndpoint at the next registration, and Persist saves the cleared
            // value.
            RegistrationEndpointOverride = String.Empty;

            m_Configuration.Persist();
        }

        private async Task<bool> TrySendEventAsync(Ion.Cloud.Client.Messages.Events.Event msg)
        {
            try
            {
                // The token source requests cancellation after m_EventTimeout and is disposed when
                // the method returns; a send that ends in OperationCanceledException falls to the
                // general catch and is logged as a warning.
                using var cts = new CancellationTokenSource(m_EventTimeout);

                await m_BranoZoDevice.SendEvent(msg, cts.Token);

                // True only when SendEvent completed; every failure returns false, and only a
                // disconnected device fails without a log entry.
                return true;
            }
            catch(DeviceNotConnectedException)
            {
                // cannot send event while disconnected
                return false;
            }
            catch(Exception ex)
            {
                ms_Logger.Log(TraceModule.InternalService, Ion.Framework.Logging.TraceLevel.Warn, $"Failed to send event {msg?.MessageCode ?? "Unknown"}: {ex}");
                return false;
            }
        }

        private async Task SendConfigurationChangedEventAsync()
        {
            bool sendEvent = false;
            // The flag is checked under the lock, but the send happens outside it because await is
            // not allowed inside a lock block.
            lock(m_IsConfigurationChangeSentLock)
            {
                // If not connected or event already sent it should not be sent again
                if(m_BranoZoDevice != null
                    && m_ConnectionStatus == CloudConnectionStatus.Connected
                    && m_IsConfigurationChangeSent == false)
                {
                    sendEvent = true;
                }
            }

            // trigger event
            if(sendEvent && await TrySendEventAsync(new SystemConfigurationChangedV1()))
            {
                lock(m_IsConfigurationChangeSentLock)
                {
                    // The flag is set only after a successful send, so a skipped or failed attempt
                    // leaves it false for the next trigger.
                    m_IsConfigurationChangeSent = true;
                }
            }
        }

        private void StartBranoZoThread()
        {
            // An m_ThreadId of -1 marks that no worker exists; calls made while one runs do
            // nothing.
            if(m_ThreadId == -1)
            {
                // Setting the handle before the thread exists makes its first WaitOne return at
                // once, so the first connection check does not wait for the timeout.
                m_WaitHandle.Set();
                m_ThreadRunning = true;
                m_ThreadId = m_ThreadManager.GetPoolThread(ThreadManager.GetInstance().SystemThreadPoolId,
                                                           "BranoZoThread",
                                                           new ThreadStart(BranoZoThread),
                                                           true,
                                                           null);
            }
        }

        private void StopBranoZoThread()
        {
            if(m_ThreadId != -1)
            {
                // The running flag is cleared before the handle is set, so the woken thread sees
                // false at its post-wait check and leaves the loop, whose finally block stops the
                // client and detaches the handlers.
                m_ThreadRunning = false;
                m_WaitHandle.Set();
                m_ThreadManager.StopThread(m_ThreadId, 1000);
                // Resetting to -1 lets a later StartBranoZoThread create a new worker.
                m_ThreadId = -1;
            }
        }

        private void BranoZoThread()
        {
            // Handlers are attached each time the thread starts and detached in the finally block,
            // so restarting the thread does not attach them twice.
            m_BranoZoDevice.OnLog += OnBranoZoDeviceLog;
            m_BranoZoDevice.ConnectionStatusChanged += OnConnectionStatusChanged;

            // The initial status goes through the same handler, so a Started value also sets the
            // wait handle and raises the local and cloud events.
            if(Enabled)
            {
                OnConnectionStatusChanged(CloudConnectionStatus.Started);
            }
            else
            {
                OnConnectionStatusChanged(CloudConnectionStatus.NotStarted);
            }

            // Counts consecutive failed StartCloudClient calls; a success or an authorisation
            // failure sets it back to 0.
            int repeatedConnectionAttempts = 0;

            try
            {
                // Main loop
                while(m_ThreadRunning)
                {
                    // The wait ends on a timeout or when the handle is set. Start, stop and a
                    // Started status all set the handle, so the loop runs again at once. It then
                    // waits up to ms_BranoZoThreadTimeout before the next check.
                    m_WaitHandle.WaitOne(ms_BranoZoThreadTimeout, false);

                    if(m_ThreadRunning == false)
                    {
                        break;
                    }

                    // Logic to handle Disconnection and reconnect
                    try
                    {
                        // While disabled, each pass stops a running client and reports NotStarted
                        // once; continue skips registration and connection until Enabled is true
                        // again.
                        if(Enabled == false)
                        {
                            if(m_IsStarted)
                            {
                                StopCloudClient();
                            }

                            if(m_ConnectionStatus != CloudConnectionStatus.NotStarted)
                            {
                                OnConnectionStatusChanged(CloudConnectionStatus.NotStarted);
                            }
                            continue;
                        }

                        // Registration is tried again on every pass until RegistrationComplete is
                        // true; DeviceRegistration records its own errors.
                        if(RegistrationComplete == false)
                        {
                            if(m_IsStarted)
                            {
                                StopCloudClient();
                            }

                            DeviceRegistration(); // no point running ahead if registration not complete
                            continue;
                        }

                        // A running client is stopped when the status is still Started or a
                        // reconnection has been flagged, before the start check below.
                        if (m_IsStarted && (m_ConnectionStatus == CloudConnectionStatus.Started || m_ReconnectionNeeded))
                        {
                            // stop cloud client for any of the following reasons:
                            //      - connection unhealthy
                            //      - first start after registration
                            //      - reload required after clock adjustment
                            StopCloudClient();
                        }

                        if (m_IsStarted == false)
                        {
                            // Start the cloud client
                            try
                            {
                                // StartCloudClient logs, stops the client and rethrows, so the
                                // catches below see the original exception type.
                                StartCloudClient();
                                m_ReconnectionNeeded = false;
                                repeatedConnectionAttempts = 0;
                            }
                            catch(UnauthorizedAccessException)
                            {
                                // Device certificate validation failed
                                ResetClientOptionsConfiguration();
                                // An authorisation failure resets the stored client options at
                                // once instead of counting toward the attempt limit.
                                repeatedConnectionAttempts = 0;
                            }
                            catch(Exception)
                            {
                                repeatedConnectionAttempts++;
                                // For example, if ms_MaxConnectionAttempts were 5, the fifth
                                // consecutive failure resets the stored client options and sets
                                // the counter back to 0.
                                if(repeatedConnectionAttempts >= ms_MaxConnectionAttempts)
                                {
                                    ms_Logger.Log(TraceModule.InternalService, Ion.Framework.Logging.TraceLevel.Error, "Max repeated connection attempts reached, forcing new registration.");
                                    ResetClientOptionsConfiguration();
                                    repeatedConnectionAttempts = 0;
                                }
                                // Clearing the handle makes the next WaitOne last the full
                                // ms_BranoZoThreadTimeout, so a failing start is retried at that
                                // pace instead of straight away.
                                m_WaitHandle.Reset();
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        // Any other exception in a pass is logged and the loop goes on to the next
                        // wait.
                        ms_Logger.Log(TraceModule.InternalService, Ion.Framework.Logging.TraceLevel.Error, "BranoZoThread Exception : " + ex);
                    }
                }
            }
            finally
            {
                // Runs whether the loop ends normally or through an exception, so a running client
                // is stopped and the device handlers are detached either way.
                if(m_IsStarted)
                {
                    StopCloudClient();
                }

                m_BranoZoDevice.ConnectionStatusChanged -= OnConnectionStatusChanged;
                m_BranoZoDevice.OnLog -= OnBranoZoDeviceLog;
            }
        }

        private void DeviceRegistration()
        {
            if(!RegistrationComplete)
            {
                try
                {
                    // The MAC is changed to upper case with colons, such as "ab-cd" becoming
                    // "AB:CD", before it is used to look up the certificate and sent with the
                    // registration.
                    string macAddress = m_SystemService.MacAddress.Replace("-", ":").ToUpper();
                    byte[] certBinary = CertManager.GetInstance().GetCertificateFromMac(macAddress);

                    // A missing or empty certificate aborts registration through the catch below,
                    // like any other failure.
                    if(certBinary == null || certBinary.Length == 0)
                        throw new InvalidOperationException("Unable to obtain certificate for MAC address " + macAddress + ".");

                    string certBase64 = Convert.ToBase64String(certBinary);

                    // These device fields are set before ProvisionDeviceAsync, which is waited on
                    // synchronously on the worker thread.
                    m_BranoZoDevice.Model = m_SystemService.Model;
                    m_BranoZoDevice.Pin = Pin;
                    m_BranoZoDevice.SerialNumber = m_SystemService.SerialNum;
                    m_BranoZoDevice.MacAddress = macAddress;
                    m_BranoZoDevice.ProdCertificateBase64 = certBase64;
                    m_BranoZoDevice.ProvisioningEndpoint = this.RegistrationEndpoint;

                    m_BranoZoDevice.ProvisionDeviceAsync().GetAwaiter().GetResult();

                    // The values that provisioning left on the device are handed to
                    // SaveClientOptionsConfiguration; a failure anywhere above skips this save.
                    SaveClientOptionsConfiguration(m_BranoZoDevice.DeviceId,
                                                   m_BranoZoDevice.TenantId,
                                                   m_BranoZoDevice.OrganizationId,
                                                   m_BranoZoDevice.DpsDeviceCertificateBase64,
                                                   m_BranoZoDevice.DpsServiceConnectionString,
                                                   m_BranoZoDevice.DpsIdScope,
                                                   m_BranoZoDevice.DpsGlobalDeviceEndpoint);
                }
                catch(Exception ex)
                {
                    // Errors are counted under the "DeviceRegistration" context and not rethrown,
                    // so the worker simply tries again on a later pass.
                    HandleConnectionError(ex, nameof(DeviceRegistration));
                }
            }
        }

        private void StartCloudClient()
        {
            try
            {
                ms_Logger.Log(TraceModule.InternalService, Ion.Framework.Logging.TraceLevel.Info, "Starting CloudClient");

                // The device is reloaded from the service's stored identifiers and configuration;
                // a missing or non-string configuration value becomes null through the as cast.
                m_BranoZoDevice.TenantId = TenantId;
                m_BranoZoDevice.OrganizationId = OrganizationId;
                m_BranoZoDevice.DeviceId = DeviceId;
                m_BranoZoDevice.DpsDeviceCertificateBase64 = m_Configuration["CertificateChain"] as string;
                m_BranoZoDevice.DpsServiceConnectionString = m_Configuration["ProvisioningConnectionString"] as string;
                m_BranoZoDevice.DpsIdScope = m_Configuration["ProvisioningIdScope"] as string;
                m_BranoZoDevice.DpsGlobalDeviceEndpoint = m_Configuration["ProvisioningGlobalDeviceEndpoint"] as string;

                // Finished registering capabilities and events. Time to connect
                ms_Logger.Log(TraceModule.InternalService, Ion.Framework.Logging.TraceLevel.Info, "Registering Properties...");
                // Properties, commands, configuration and events are all registered before Connect
                // below.
                RegisterProperties();
                ms_Logger.Log(TraceModule.InternalService, Ion.Framework.Logging.TraceLevel.Info, "Registering Commands...");
                RegisterCommands();
                ms_Logger.Log(TraceModule.InternalService, Ion.Framework.Logging.TraceLevel.Info, "Registering Configuration...");
                RegisterConfig();
                ms_Logger.Log(TraceModule.InternalService, Ion.Framework.Logging.TraceLevel.Info, "Registering Events...");
                RegisterEvents();

                IProductManager? productMgr = ProductManager.GetInstance();

                // Video server setup needs either IP camera or video encoder support;
                // recording-session upload also needs the matching OEM id.
                if(productMgr?.IsFeatureSupported(FeatureNameIds.IpCamera) == true
                || productMgr?.IsFeatureSupported(FeatureNameIds.VideoEncoder) == true)
                {
                    m_BranoZoVideoServer.Init(m_BranoZoDevice);

                    if(BoardInfoWrapper.GetOemId() == BoardInfoOemId.BoardInfoOemId_I22IPCIDEVider)
                    {
                        m_AutomaticRecordingSessionUploader.Init(m_BranoZoDevice);
                    }
                }

                if(productMgr?.IsFeatureSupported(FeatureNameIds.AltetixAssetsAutomaticUpload) == true)
                {
                    m_AutomaticAssetsUploader?.RegisterCloudProperties(m_BranoZoDevice);
                    m_AutomaticAssetsUploader?.RegisterCloudCommands(m_BranoZoDevice);
                    m_AutomaticAssetsUploader?.RegisterCloudEvents(m_BranoZoDevice);
                    m_AutomaticAssetsUploader?.RegisterCloudConfiguration(m_BranoZoDevice);
                }

                if(productMgr.IsFeatureSupported(FeatureNameIds.garsaVikMqttClearance) == true)
                {
                    m_ThirdPartyEvidence.MacAddress = m_SystemService.MacAddress.Replace("-", ":").ToUpper();
                    m_ThirdPartyEvidence.SerialNumber = m_SystemService.SerialNum;
                    m_ThirdPartyEvidence.OrganizationId = OrganizationId;
                    m_ThirdPartyEvidence.Init(m_BranoZoDevice);
                }

                ms_Logger.Log(TraceModule.InternalService, Ion.Framework.Logging.TraceLevel.Info, $"Connecting to BranoZo...");
                // m_IsStarted is set only after Connect returns, so an exception from Connect or
                // any step above leaves it as it was.
                m_BranoZoDevice.Connect();
                m_IsStarted = true;

                if(productMgr?.IsFeatureSupported(FeatureNameIds.AltetixAssetsAutomaticUpload) == true)
                {
                    // The uploader is told the connection is up only after Connect, and only when
                    // the asset upload feature is supported.
                    m_AutomaticAssetsUploader?.ManageCloudConnection(true);
                }

                // A successful start clears the recorded error text and every per-context failure
                // count.
                ResetConnectionErrors();
            }
            catch(Exception ex)
            {
                // The failure is recorded, the partly set up client is stopped, and the same
                // exception is rethrown for BranoZoThread's attempt counting.
                HandleConnectionError(ex, nameof(StartCloudClient));
                StopCloudClient();
                throw;
            }
        }

        private void HandleConnectionError(Exception ex, string context)
        {
            // TryGetValue leaves 0 for a context not seen before, so the first failure stores 1;
            // counts are kept separately for StartCloudClient and DeviceRegistration.
            m_ConnectionFailureCount.TryGetValue(context, out int currentAttempts);
            currentAttempts++;
            m_ConnectionFailureCount[context] = currentAttempts;

            Ion.Framework.Logging.TraceLevel traceLevel;
            // The first ms_MaxLogWarnAttempts failures of a context log at Warn. After that, Info
            // is used only when both the type and the message differ from the previous exception,
            // and Debug otherwise; with a limit of 3, a fourth identical failure logs at Debug.
            if(currentAttempts <= ms_MaxLogWarnAttempts)
            {
                traceLevel = Ion.Framework.Logging.TraceLevel.Warn;
            }
            else
            {
                // Avoid repeating error log messages
                if(m_LastConnectionException?.GetType() != ex.GetType() &&
                   m_LastConnectionException?.Message != ex.Message)
                {
                    // Log if exception is not the same as the last one logged
                    traceLevel = Ion.Framework.Logging.TraceLevel.Info;
                }
                else
                {
                    // Repetitive exceptions are only logged in debug
                    traceLevel = Ion.Framework.Logging.TraceLevel.Debug;
                }
            }
            // Stored after the comparison above, so the next call compares against this exception.
            m_LastConnectionException = ex;

            // Determine specific error message
            if(ex is ConnectivityException)
            {
                UpdateLastConnectionError(context + " Connectivity issue : " + ex.Message);
            }
            else if(ex is UnauthorizedAccessException)
            {
                UpdateLastConnectionError(context + " Unauthorized access : " + ex.Message);
            }
            else if(ex is TimeoutException || ex is OperationCanceledException)
            {
                // TaskCanceledException derives from OperationCanceledException, so cancelled
                // tasks are also reported as timeouts.
                UpdateLastConnectionError(context + " Connection timed out: " + ex.Message);
            }
            else
            {
                UpdateLastConnectionError(context + " Unexpected error: " + ex.Message);
            }

            ms_Logger.Log(TraceModule.InternalService, traceLevel, $"{context} failed: {ex}");
        }

        private void ResetConnectionErrors()
        {
            // Clearing through UpdateLastConnectionError sends a change notification only if an
            // error text was set.
            UpdateLastConnectionError(string.Empty);
            m_ConnectionFailureCount.Clear();
            m_LastConnectionException = null;
        }

        /// <summary>
        /// Update the last connection error and notify the configuration change.
        /// </summary>
        /// <param name="error">error to log</param>
        private void UpdateLastConnectionError(string error)
        {
            // Unchanged text does nothing, so repeated identical failures do not produce repeated
            // notifications.
            if(!this.LastConnectionError.Equals(error))
            {
                this.LastConnectionError = error;

                // The notification carries a one-item list describing LastConnectionError, in the
                // same ChangedList form that OnConfigurationChanged reads.
                List<ConfigurationChangedInfo> list = new List<ConfigurationChangedInfo>();
                ConfigurationChangedInfo item = new ConfigurationChangedInfo();
                item.Instance = this;
                item.PropInfo = GetType().GetProperty("LastConnectionError");
                item.AttributeName = ComponentName + ".lastconnectionerror";
                item.PropertyName = "LastConnectionError";
                list.Add(item);

                var evtArgs = new EventManagerArgs(m_ComponentName);
                evtArgs[EventArgsNames.ChangedList] = list;
                // Published on "Configuration/ConfigurationChanged" with this service as sender
                // and m_ComponentName as the argument source.
                EventManager.GetInstance().FireAsync(this, "Configuration/ConfigurationChanged", evtArgs);
            }
        }
    }
}
