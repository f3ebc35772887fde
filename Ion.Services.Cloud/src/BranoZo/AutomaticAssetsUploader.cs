/*
 * Queues archived media assets and uploads them to cloud blob storage from one background
 * scheduler loop, one item per iteration. Assets enter the shared queue in three ways: from
 * archiver events, from a one-time catch-up query that starts at persisted per-type checkpoints,
 * and from cloud commands that mark matching assets as priority. The scheduler picks priority
 * items first, then Unknown, metadata, image and video items that the per-network rules allow. It
 * obtains a shared SAS URI through a request/response command pair and streams the file as hashed
 * blocks. Successful non-priority uploads advance and persist the checkpoints and leave the queue,
 * and debounced status reports publish the remaining counts and bytes.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Azure;
using Azure.Storage.Blobs.Models;
using Azure.Storage.Blobs.Specialized;
using global::Services.AssetArchiver.Common.Assets;
using Ion.Cloud.Client.Capabilities.CommandEvent;
using Ion.Cloud.Client.Capabilities.CommandEvents.System.Media.Recording.GenerateSasUriForAsset;
using Ion.Cloud.Client.Capabilities.Commands.System.Assets;
using Ion.Cloud.Client.Capabilities.Properties;
using Ion.Cloud.Client.Capabilities.Properties.System.Media.Asset;
using Ion.Cloud.Client.Device;
using Ion.Cloud.Client.Interfaces;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Services.AssetArchiver.Common;
using Ion.Services.AssetArchiver.Common.Assets;
using Ion.Services.Cloud.Common;
using Ion.Services.Cloud.Data;
using Ion.Services.Media.Common;
using Ion.Services.Media.Recorder;
using global::Ion.Framework.Core;

#endregion

namespace Ion.Services.Cloud.BranoZo
{
    /// <summary>
    /// Extends AutomaticUploader but leaves ManageAutomaticUpload empty; StartAutomaticUpload and
    /// StopAutomaticUpload drive the upload work instead. The class also answers event
    /// subscription, BranoZo capability registration and diagnostics queries. Shared state sits
    /// behind separate locks: m_AssetsLock guards the queue, m_AssetUploadRulesLock the network
    /// rules, m_CheckpointUpdateLock the checkpoints and m_SasUriRequestLock the SAS request.
    /// m_ManageUploadProcessLock serializes connection handling with the intake of new assets.
    /// </summary>
    internal class AutomaticAssetsUploader : AutomaticUploader, IEventSubscribers, IBranoZoRegistration, IAssetUploaderDiagnostics
    {
        /// <summary>
        /// Upload queue shared by the scheduler, the command handlers, the event callbacks and the
        /// status reporter, and every access in this class takes m_AssetsLock.
        /// AssetUploadItemComparer decides the iteration order and what Add treats as a duplicate,
        /// so each FirstOrDefault scans in that order. Items leave the queue when a non-priority
        /// upload completes or when validation rejects them. Prioritized uploads stay as
        /// PrioritizedUploaded until a later pass removes them.
        /// </summary>
        public readonly SortedSet<AssetUploadItem> m_AssetItemsToUpload = new SortedSet<AssetUploadItem>(new AssetUploadItemComparer());
        private readonly object m_AssetsLock = new object();
        private readonly object m_ManageUploadProcessLock = new object();

        /// <summary>
        /// Non-null while the scheduler loop runs. StartAutomaticUpload tests it for null so it
        /// never starts a second loop, and StopAutomaticUpload sets it back to null so a later
        /// start can create a new one. It is volatile because the scheduler task and the connection
        /// handlers both read it.
        /// </summary>
        private volatile CancellationTokenSource m_SchedulerUploadCts;
        /// <summary>
        /// Task of the running scheduler loop, awaited during stop; it starts as a completed task
        /// so it is never null when awaited.
        /// </summary>
        private Task m_SchedulerTask = Task.CompletedTask;

        private readonly UploadAssetsForTimeRangeCommand m_UploadAssetsForTimeRangeCommand = new UploadAssetsForTimeRangeCommand();
        private readonly UploadAssetsForSpanIdCommand m_UploadAssetsForSpanIdCommand = new UploadAssetsForSpanIdCommand();
        private readonly CancelPriorityAssetUploadCommand m_CancelPriorityAssetUploadCommand = new CancelPriorityAssetUploadCommand();
        private readonly AssetUploadStatusCapability m_AssetUploadStatusCapability = new AssetUploadStatusCapability();
        /// <summary>
        /// Set after the first checkpoint catch-up, so only this instance's first scheduler run
        /// queries the archive from the stored checkpoints. A scheduler restarted after
        /// StopAutomaticUpload goes straight into its loop.
        /// </summary>
        private bool m_InitialPendingFetched = false;
        /// <summary>
        /// Quiet interval in milliseconds before a status report is sent; each new status change
        /// restarts it.
        /// </summary>
        private const int STATUS_UPDATE_DEBOUNCE_MS = 1000;
        /// <summary>
        /// Token source and task of the status report currently waiting out its quiet interval.
        /// Each ScheduleDebouncedStatusUpdate call replaces both, and StopAutomaticUpload cancels
        /// them.
        /// </summary>
        private CancellationTokenSource m_StatusUpdateDebounceCts;
        private Task m_StatusUpdateDebounceTask = Task.CompletedTask;

        private readonly GenerateSasUriForAssetCommand m_GenerateSasUriForAssetCommand = new GenerateSasUriForAssetCommand();
        /// <summary>
        /// Last SAS URI received from the cloud. It is reused while the organization id still
        /// matches m_OrganizationIdForSasUri and the URI is more than five minutes from expiry. It
        /// is cleared to null when a new request starts.
        /// </summary>
        private volatile Uri m_SasUri;
        private readonly object m_SasUriRequestLock = new object();
        /// <summary>
        /// Shared completion source for the outstanding SAS request. Every caller that needs a URI
        /// while one is being fetched awaits this same task, and OnSasUriReceived, a send failure
        /// or a cancellation completes it for all of them at once.
        /// </summary>
        private TaskCompletionSource<Uri> m_PendingSasUriRequest;
        private string m_PendingSasUriMessageId;
        /// <summary>
        /// Organization id that the current or pending SAS URI was requested for; a different id
        /// forces a new request.
        /// </summary>
        private string m_OrganizationIdForSasUri = string.Empty;

        private readonly object m_CheckpointUpdateLock = new object();
        private Ion.Framework.IConfiguration m_Configuration;
        private IAssetArchiverService m_AssetArchiverService;
        /// <summary>
        /// Checkpoint end times per asset type, read from configuration in Init and advanced by
        /// UpdateAssetCheckpoint. DateTime.MinValue means no checkpoint, so the catch-up sync
        /// queries that type back to the start of the archive. The Metadata type uses the video
        /// metadata pair.
        /// </summary>
        private DateTime m_LastVideoMetadataCheckpoint = DateTime.MinValue;
        private DateTime m_LastImageMetadataCheckpoint = DateTime.MinValue;
        private DateTime m_LastVideoCheckpoint = DateTime.MinValue;
        private DateTime m_LastImageCheckpoint = DateTime.MinValue;
        /// <summary>
        /// Path of the asset whose end time set the matching checkpoint. A query that starts at the
        /// checkpoint time can return that asset again, so the catch-up sync excludes that one
        /// file.
        /// </summary>
        private string m_LastVideoMetadataFileCheckpoint = string.Empty;
        private string m_LastImageMetadataFileCheckpoint = string.Empty;
        private string m_LastVideoFileCheckpoint = string.Empty;
        private string m_LastImageFileCheckpoint = string.Empty;
        public static string LAST_VIDEO_METADATA_UPLOADED_CHECKPOINT_KEY = "LastVideoMetadataUploadedCheckpoint";
        public static string LAST_IMAGE_METADATA_UPLOADED_CHECKPOINT_KEY = "LastImageMetadataUploadedCheckpoint";
        public static string LAST_VIDEO_UPLOADED_CHECKPOINT_KEY = "LastVideoUploadedCheckpoint";
        public static string LAST_IMAGE_UPLOADED_CHECKPOINT_KEY = "LastImageUploadedCheckpoint";
        public static string LAST_VIDEO_METADATA_UPLOADED_FILE_CHECKPOINT_KEY = "LastVideoMetadataUploadedFileCheckpoint";
        public static string LAST_IMAGE_METADATA_UPLOADED_FILE_CHECKPOINT_KEY = "LastImageMetadataUploadedFileCheckpoint";
        public static string LAST_VIDEO_UPLOADED_FILE_CHECKPOINT_KEY = "LastVideoUploadedFileCheckpoint";
        public static string LAST_IMAGE_UPLOADED_FILE_CHECKPOINT_KEY = "LastImageUploadedFileCheckpoint";

        private readonly object m_AssetUploadRulesLock = new object();
        private readonly AssetUploadRulesCapability m_AssetUploadRulesCapability = new AssetUploadRulesCapability();
        /// <summary>
        /// For each asset type, the connection types ("cellular", "ethernet", "wifi") allowed to
        /// carry non-priority uploads. Every map starts empty, so IsAllowedToUploadAssetType
        /// returns false until UpdateAssetUploadRules applies desired rules, and only priority
        /// items are uploaded until then. m_AssetUploadRulesLock guards it, and the inner
        /// dictionaries are replaced whole rather than edited.
        /// </summary>
        private readonly Dictionary<Ion.Services.AssetArchiver.Common.Assets.AssetType, Dictionary<string, bool>> m_AssetUploadRules = new Dictionary<Ion.Services.AssetArchiver.Common.Assets.AssetType, Dictionary<string, bool>>()
        {
            { Ion.Services.AssetArchiver.Common.Assets.AssetType.Unknown, new Dictionary<string, bool>() },
            { Ion.Services.AssetArchiver.Common.Assets.AssetType.Metadata, new Dictionary<string, bool>() },
            { Ion.Services.AssetArchiver.Common.Assets.AssetType.Video, new Dictionary<string, bool>() },
            { Ion.Services.AssetArchiver.Common.Assets.AssetType.Image, new Dictionary<string, bool>() },
            { Ion.Services.AssetArchiver.Common.Assets.AssetType.ImageMetadata, new Dictionary<string, bool>() }
        };

        /// <summary>
        /// Seconds the scheduler sleeps when uploads are not allowed, when nothing in the queue is
        /// eligible, or when an unexpected error escapes an iteration.
        /// </summary>
        public readonly static int SCHEDULER_WAITING_DELAY_SEC = 2;
        /// <summary>
        /// TryGetNextAsset stops picking an item once its AttemptCount reaches this value, but the
        /// item stays in the queue as Pending.
        /// </summary>
        public readonly static int MAX_UPLOAD_ATTEMPTS = 5;

        /// <summary>
        /// Translates the type names accepted by the prioritize commands into archive asset types,
        /// ignoring case. A video or image request also brings in its metadata type. For example,
        /// ["video","metadata"] expands to Video, Metadata, Metadata, which Distinct in the
        /// handlers reduces to Video and Metadata. A name missing from this map contributes
        /// nothing.
        /// </summary>
        private readonly static Dictionary<string, Ion.Services.AssetArchiver.Common.Assets.AssetType[]> s_CommandAssetTypeMap
            = new Dictionary<string, Ion.Services.AssetArchiver.Common.Assets.AssetType[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "metadata", new[] { Ion.Services.AssetArchiver.Common.Assets.AssetType.Metadata } },
            { "video",    new[] { Ion.Services.AssetArchiver.Common.Assets.AssetType.Video, Ion.Services.AssetArchiver.Common.Assets.AssetType.Metadata } },
            { "image",    new[] { Ion.Services.AssetArchiver.Common.Assets.AssetType.Image, Ion.Services.AssetArchiver.Common.Assets.AssetType.ImageMetadata } }
        };

        private readonly IServiceManager m_ServiceManager = ServiceManager.GetInstance();

        /// <summary>
        /// Connection type published through the service manager property; a missing or non-string
        /// value reads as "unknown". The value is also the key looked up in the per-type rule maps,
        /// so it must match their spelling exactly.
        /// </summary>
        private string CloudConnectionType => m_ServiceManager.GetPropertyDescriptionValue("branozo.cloudconnectiontype") as string ?? "unknown";

        /// <summary>
        /// Checked at the top of every scheduler iteration. It requires a known connection type, a
        /// Connected flag on the device, and no recording encryption key change in progress. A
        /// false value only delays uploads, and queued items are kept.
        /// </summary>
        private bool IsUploadAllowed => !string.Equals(CloudConnectionType, "unknown", StringComparison.InvariantCultureIgnoreCase) 
            && m_BranoZoDevice.ConnectionStatus.HasFlag(Ion.Cloud.Client.CloudConnectionStatus.Connected) 
            && !m_UploadSuspended;

        /// <summary>
        /// Binds the device and the configuration, restores the eight checkpoint values, then
        /// subscribes to archiver, recorder and simulation events. Registration comes last, so
        /// OnAssetArchived cannot run before the configuration and the archiver service are in
        /// place.
        /// </summary>
        internal void Init(BranoZoDevice branoZoDevice, Ion.Framework.IConfiguration assetUploaderConfiguration)
        {
            Init(branoZoDevice);
            m_Configuration = assetUploaderConfiguration;
            m_AssetArchiverService = ServiceManager.GetInstance().GetService<IAssetArchiverService>();
            // Stored times are parsed with the invariant culture and treated as UTC, which reads
            // back the round-trip "o" format that UpdateAssetCheckpoint writes. A missing or
            // unparsable value leaves the field at DateTime.MinValue.
            if (DateTime.TryParse(m_Configuration[AutomaticAssetUploaderConfiguration.LAST_VIDEO_METADATA_UPLOADED_CHECKPOINT_KEY] as string, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var lastVideoMetadataCheckpoint))
            {
                m_LastVideoMetadataCheckpoint = lastVideoMetadataCheckpoint;
            }

            // A missing or empty path leaves the field as an empty string, which the catch-up
            // filter compares against asset paths.
            if (!string.IsNullOrEmpty(m_Configuration[AutomaticAssetUploaderConfiguration.LAST_VIDEO_METADATA_UPLOADED_FILE_CHECKPOINT_KEY] as string))
            {
                m_LastVideoMetadataFileCheckpoint = m_Configuration[AutomaticAssetUploaderConfiguration.LAST_VIDEO_METADATA_UPLOADED_FILE_CHECKPOINT_KEY] as string;
            }

            if (DateTime.TryParse(m_Configuration[AutomaticAssetUploaderConfiguration.LAST_VIDEO_UPLOADED_CHECKPOINT_KEY] as string, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var lastVideoCheckpoint))
            {
                m_LastVideoCheckpoint = lastVideoCheckpoint;
            }

            if (!string.IsNullOrEmpty(m_Configuration[AutomaticAssetUploaderConfiguration.LAST_VIDEO_UPLOADED_FILE_CHECKPOINT_KEY] as string))
            {
                m_LastVideoFileCheckpoint = m_Configuration[AutomaticAssetUploaderConfiguration.LAST_VIDEO_UPLOADED_FILE_CHECKPOINT_KEY] as string;
            }

            if (DateTime.TryParse(m_Configuration[AutomaticAssetUploaderConfiguration.LAST_IMAGE_METADATA_UPLOADED_CHECKPOINT_KEY] as string, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var lastImageMetadataCheckpoint))
            {
                m_LastImageMetadataCheckpoint = lastImageMetadataCheckpoint;
            }

            if (!string.IsNullOrEmpty(m_Configuration[AutomaticAssetUploaderConfiguration.LAST_IMAGE_METADATA_UPLOADED_FILE_CHECKPOINT_KEY] as string))
            {
                m_LastImageMetadataFileCheckpoint = m_Configuration[AutomaticAssetUploaderConfiguration.LAST_IMAGE_METADATA_UPLOADED_FILE_CHECKPOINT_KEY] as string;
            }

            if (DateTime.TryParse(m_Configuration[AutomaticAssetUploaderConfiguration.LAST_IMAGE_UPLOADED_CHECKPOINT_KEY] as string, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var lastImageCheckpoint))
            {
                m_LastImageCheckpoint = lastImageCheckpoint;
            }

            if (!string.IsNullOrEmpty(m_Configuration[AutomaticAssetUploaderConfiguration.LAST_IMAGE_UPLOADED_FILE_CHECKPOINT_KEY] as string))
            {
                m_LastImageFileCheckpoint = m_Configuration[AutomaticAssetUploaderConfiguration.LAST_IMAGE_UPLOADED_FILE_CHECKPOINT_KEY] as string;
            }

            EventManager.GetInstance().Register(this);
        }

        /// <summary>
        /// Hooks the desired-rules callback before adding the rules capability. It also publishes
        /// the status capability that UpdatePendingUploadStatus fills in. UnregisterCloudProperties
        /// detaches the same handler and removes both capabilities.
        /// </summary>
        public void RegisterCloudProperties(BranoZoDevice device)
        {
            m_AssetUploadRulesCapability.Property.Desired.OnPropertyChanged += UpdateAssetUploadRules;
            device.AddCapability<AssetUploadRulesProperty>(m_AssetUploadRulesCapability);
            device.AddCapability<AssetUploadStatusProperty>(m_AssetUploadStatusCapability);
        }
        
        public void UnregisterCloudProperties(BranoZoDevice device)
        {
            m_AssetUploadRulesCapability.Property.Desired.OnPropertyChanged -= UpdateAssetUploadRules;
            device.RemoveCapability<AssetUploadRulesProperty>(m_AssetUploadRulesCapability);
            device.RemoveCapability<AssetUploadStatusProperty>(m_AssetUploadStatusCapability);
        }
        
        /// <summary>
        /// Wires the three prioritization commands to their handlers and sets the SAS command's
        /// response callback, which completes the pending request in GetSasUriAsync. Without that
        /// callback no SAS URI arrives, and GetSasUriAsync callers wait until their token is
        /// cancelled.
        /// </summary>
        public void RegisterCloudCommands(BranoZoDevice device)
        {
            m_UploadAssetsForTimeRangeCommand.OnCommandCalled += OnPrioritizeAssetsForTimeRangeCommandReceived;
            device.AddCommand(m_UploadAssetsForTimeRangeCommand);

            m_UploadAssetsForSpanIdCommand.OnCommandCalled += OnPrioritizeAssetsForSpanIdCommandReceived;
            device.AddCommand(m_UploadAssetsForSpanIdCommand);

            m_CancelPriorityAssetUploadCommand.OnCommandCalled += OnCancelPriorityAssetUploadCommandReceived;
            device.AddCommand(m_CancelPriorityAssetUploadCommand);

            m_GenerateSasUriForAssetCommand.OnResponseReceive = OnSasUriReceived;
            device.AddCommand(m_GenerateSasUriForAssetCommand);
        }
        
        public void UnregisterCloudCommands(BranoZoDevice device)
        {
            m_UploadAssetsForTimeRangeCommand.OnCommandCalled -= OnPrioritizeAssetsForTimeRangeCommandReceived;
            device.RemoveCommand(m_UploadAssetsForTimeRangeCommand);

            m_UploadAssetsForSpanIdCommand.OnCommandCalled -= OnPrioritizeAssetsForSpanIdCommandReceived;
            device.RemoveCommand(m_UploadAssetsForSpanIdCommand);

            m_CancelPriorityAssetUploadCommand.OnCommandCalled -= OnCancelPriorityAssetUploadCommandReceived;
            device.RemoveCommand(m_CancelPriorityAssetUploadCommand);

            m_GenerateSasUriForAssetCommand.OnResponseReceive = null;
            device.RemoveCommand(m_GenerateSasUriForAssetCommand);
        }

        /// <summary>
        /// Implemented for IBranoZoRegistration; this uploader registers no cloud events or
        /// configuration.
        /// </summary>
        public void RegisterCloudEvents(BranoZoDevice device)
        {
        }
        
        public void UnregisterCloudEvents(BranoZoDevice device)
        {
        }

        public void RegisterCloudConfiguration(BranoZoDevice device)
        {
        }
        
        public void UnregisterCloudConfiguration(BranoZoDevice device)
        {
        }
        /// <summary>
        /// On connection, it reapplies the desired upload rules when at least one section lists a
        /// network, then starts the scheduler. StartAutomaticUpload does nothing if a loop already
        /// runs, so repeated connect notifications do not start a second loop. A disconnect changes
        /// nothing here: the loop keeps running, and IsUploadAllowed turns false through the
        /// device's connection status.
        /// </summary>
        public void ManageCloudConnection(bool connected)
        {
            lock (m_ManageUploadProcessLock)
            {
                if (connected)
                {
                    var desiredProperty = m_AssetUploadRulesCapability.Property.Desired;
                    if (desiredProperty != null)
                    {
                        // A desired property that lists no network in any section is skipped, so
                        // connecting does not overwrite the reported rules with empty lists.
                        if ((desiredProperty.Metadata?.AllowedNetworks?.Any() == true)
                            || (desiredProperty.Video?.AllowedNetworks?.Any() == true)
                            || (desiredProperty.Image?.AllowedNetworks?.Any() == true))
                        {
                            UpdateAssetUploadRules(desiredProperty);
                        }
                    }

                    StartAutomaticUpload();
                }
            }
        }

        /// <summary>
        /// Left empty; the loop started in StartAutomaticUpload does the scheduling.
        /// </summary>
        internal override void ManageAutomaticUpload()
        {
        }

        /// <summary>
        /// Gets the event subscribers for this class.
        /// </summary>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Return the attributes used to declare subscriber callbacks.
            List<EventSubscriberAttribute> subscribers = new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute("AssetArchiver/AssetIndexed", OnAssetArchived),
                new EventSubscriberAttribute("Recorder/EncryptionKeyChange", OnRecordingEncryptionKeyChange),
                new EventSubscriberAttribute("Simulation/AssetUploadSimulation", OnPrioritizeAssetUploadSimulation),
            };

            return subscribers.GetEnumerator();
        }

        /// <summary>
        /// Set while the recorder reports an encryption key change, which pauses the scheduler
        /// through IsUploadAllowed. The event callback below writes it, and StartAutomaticUpload
        /// seeds it from the recorder's ChangingPassword flag.
        /// </summary>
        private bool m_UploadSuspended = false;

        /// <summary>
        /// Only the stage values "started" and "completed" change the suspension. Any other or
        /// missing stage leaves it unchanged, and a failed cast is logged.
        /// </summary>
        private void OnRecordingEncryptionKeyChange(object sender, string topicName, System.EventArgs e)
        {
            try
            {
                var stage = ((EventManagerArgs)e)[EventArgsNames.Stage] as string;
                if (stage == "started")
                {
                    m_UploadSuspended = true;
                }
                else if (stage == "completed")
                {
                    m_UploadSuspended = false;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.System, ex);
            }
        }
        
        /// <summary>
        /// Adds newly indexed assets to the queue through ProcessNewAssets, which validates each
        /// one first. A payload that is not a List&lt;IAsset&gt; is ignored.
        /// </summary>
        private void OnAssetArchived(object sender, string topicName, System.EventArgs e)
        {
            try
            {
                // Get the assets from the event
                var eventManagerArgs = (EventManagerArgs)e;
                var assets = eventManagerArgs[EventArgsNames.Assets] as List<IAsset>;

                if (assets != null)
                {
                    ProcessNewAssets(assets);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.System, ex);
            }
        }

        /// <summary>
        /// Sends a simulation event down the same path as the time-range command, with overlapping
        /// spans included. Missing start or end values default to DateTime.MinValue and missing
        /// types to an empty array. The command response is discarded.
        /// </summary>
        private void OnPrioritizeAssetUploadSimulation(object sender, string topicName, System.EventArgs e)
        {
            try
            {
                var eventManagerArgs = (EventManagerArgs)e;
                var start = eventManagerArgs[EventArgsNames.Start] as DateTime? ?? DateTime.MinValue;
                var end = eventManagerArgs[EventArgsNames.End] as DateTime? ?? DateTime.MinValue;
                var assetTypes = eventManagerArgs[EventArgsNames.Types] as string[] ?? Array.Empty<string>();

                var payload = new UploadAssetsForTimeRangeCommandPayload
                {
                    From = start,
                    To = end,
                    AssetTypes = assetTypes,
                    IncludeOverlappingSpans = true
                };

                _ = OnPrioritizeAssetsForTimeRangeCommandReceived(payload);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.Device, ex);
            }
        }

        /// <summary>
        /// Marks every archived asset in the requested time range as priority and adds any that are
        /// not yet queued. The response reports how many assets the query returned and the sum of
        /// their file sizes, which includes assets already uploaded and left unchanged. Any
        /// exception is logged and becomes a failed response with zero counts.
        /// </summary>
        private UploadAssetsForTimeRangeCommandResponse OnPrioritizeAssetsForTimeRangeCommandReceived(UploadAssetsForTimeRangeCommandPayload payload)
        {
            m_Logger.Log(TraceModule.Device, TraceLevel.Info, $"Received request to sync assets for time range from {payload.From} to {payload.To}.");

            try
            {
                // A null AssetTypes list yields an empty set and so an empty type array. Only a
                // non-empty list with no recognized names is rejected below. For example,
                // ["audio"] maps to no types and returns the invalid-types message. A null list
                // instead passes an empty array to QueryAssets, whose handling of it decides what
                // comes back.
                var requestedTypes = new HashSet<string>(payload.AssetTypes ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);

                var assetTypes = s_CommandAssetTypeMap
                    .Where(kvp => requestedTypes.Contains(kvp.Key))
                    .SelectMany(kvp => kvp.Value)
                    .Distinct()
                    .ToArray();

                if (payload.AssetTypes != null && payload.AssetTypes.Length > 0 && assetTypes.Length == 0)
                {
                    return CreateUploadAssetsForTimeRangeCommandResponse(
                        assetsToUploadCount: 0,
                        totalUploadSizeBytes: 0,
                        isSuccess: false,
                        messages: new List<IContextMessage> { new UploadAssetsInvalidTypesMessage() });
                }

                var assets = m_AssetArchiverService.QueryAssets(assetTypes, payload.From, payload.To, payload.IncludeOverlappingSpans);

                if (assets.Count == 0)
                {
                    return CreateUploadAssetsForTimeRangeCommandResponse(
                        assetsToUploadCount: 0,
                        totalUploadSizeBytes: 0,
                        isSuccess: true,
                        messages: null);
                }

                // Existing items are updated in place rather than added again, so an asset keeps
                // its state and attempt count. Items already uploaded are left alone so they are
                // not sent a second time.
                lock (m_AssetsLock)
                {
                    assets.ForEach(x =>
                    {
                        var existing = m_AssetItemsToUpload.FirstOrDefault(item => item.Asset.AssetGuid == x.AssetGuid);
                        if (existing != null)
                        {
                            // If the upload is already done, keep it as-is.
                            if (existing.State == AssetUploadState.Uploaded || existing.State == AssetUploadState.PrioritizedUploaded)
                                return;

                            existing.IsPriority = true;
                            return;
                        }

                        // A new item starts with the default state and attempt count.
                        // TryGetNextAsset considers priority items before any others and does not
                        // apply the network rules to them.
                        m_AssetItemsToUpload.Add(new AssetUploadItem { Asset = x, IsPriority = true });
                    });
                }

                return CreateUploadAssetsForTimeRangeCommandResponse(
                    assetsToUploadCount: assets.Count,
                    totalUploadSizeBytes: assets.OfType<IAssetFile>().Sum(x => x.Size),
                    isSuccess: true,
                    messages: null);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.Device, TraceLevel.Error, $"Error prioritizing assets for time range between {payload.From} and {payload.To}. Message: {ex.Message}.");
                return CreateUploadAssetsForTimeRangeCommandResponse(
                    assetsToUploadCount: 0,
                    totalUploadSizeBytes: 0,
                    isSuccess: false,
                    messages: null);
            }
        }

        /// <summary>
        /// Builds the command response; a null message list becomes an empty list, so the response
        /// always carries one.
        /// </summary>
        private UploadAssetsForTimeRangeCommandResponse CreateUploadAssetsForTimeRangeCommandResponse(int assetsToUploadCount, long totalUploadSizeBytes, bool isSuccess, List<IContextMessage> messages)
        {
            var response = new UploadAssetsForTimeRangeCommandResponse();
            response.Payload = new UploadAssetsForTimeRangeCommandResponsePayload
            {
                AssetsToUploadCount = assetsToUploadCount,
                TotalUploadSizeBytes = totalUploadSizeBytes
            };
            response.IsSuccess = isSuccess;
            response.Messages = messages ?? new List<IContextMessage>();
            return response;
        }

        /// <summary>
        /// Follows the time-range handler but works by span: the id must parse as a Guid before any
        /// query runs. An existing item is marked priority whatever its state.
        /// </summary>
        private UploadAssetsForSpanIdCommandResponse OnPrioritizeAssetsForSpanIdCommandReceived(UploadAssetsForSpanIdCommandPayload payload)
        {
            if (!Guid.TryParse(payload.SpanId, out var spanGuid))
            {
                return CreateUploadAssetsForSpanIdResponse(
                    assetsToUploadCount: 0,
                    totalUploadSizeBytes: 0,
                    isSuccess: false,
                    messages: new List<IContextMessage> { new UploadAssetsForSpanIdInvalidIdMessage() });
            }

            try
            {
                var requestedTypes = new HashSet<string>(payload.AssetTypes ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);

                var assetTypes = s_CommandAssetTypeMap
                    .Where(kvp => requestedTypes.Contains(kvp.Key))
                    .SelectMany(kvp => kvp.Value)
                    .Distinct()
                    .ToArray();

                if (payload.AssetTypes != null && payload.AssetTypes.Length > 0 && assetTypes.Length == 0)
                {
                    return CreateUploadAssetsForSpanIdResponse(
                        assetsToUploadCount: 0,
                        totalUploadSizeBytes: 0,
                        isSuccess: false,
                        messages: new List<IContextMessage> { new UploadAssetsInvalidTypesMessage() });
                }

                var assets = m_AssetArchiverService.QueryAssets(assetTypes, spanGuid);

                if (assets.Count == 0)
                {
                    return CreateUploadAssetsForSpanIdResponse(
                        assetsToUploadCount: 0,
                        totalUploadSizeBytes: 0,
                        isSuccess: true,
                        messages: null);
                }

                lock (m_AssetsLock)
                {
                    assets.ForEach(x =>
                    {
                        var existing = m_AssetItemsToUpload.FirstOrDefault(item => item.Asset.AssetGuid == x.AssetGuid);
                        if (existing != null)
                        {
                            existing.IsPriority = true;
                            return;
                        }

                        m_AssetItemsToUpload.Add(new AssetUploadItem { Asset = x, IsPriority = true });
                    });
                }

                return CreateUploadAssetsForSpanIdResponse(
                    assetsToUploadCount: assets.Count,
                    totalUploadSizeBytes: assets.OfType<IAssetFile>().Sum(x => x.Size),
                    isSuccess: true,
                    messages: null);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.Device, TraceLevel.Error, $"Error prioritizing assets for span id {payload.SpanId}: {ex.Message}");
                return CreateUploadAssetsForSpanIdResponse(
                    assetsToUploadCount: 0,
                    totalUploadSizeBytes: 0,
                    isSuccess: false,
                    messages: null);
            }
        }

        /// <summary>
        /// Mirrors CreateUploadAssetsForTimeRangeCommandResponse for the span command's response
        /// type.
        /// </summary>
        private UploadAssetsForSpanIdCommandResponse CreateUploadAssetsForSpanIdResponse(int assetsToUploadCount, long totalUploadSizeBytes, bool isSuccess, List<IContextMessage> messages)
        {
            var response = new UploadAssetsForSpanIdCommandResponse();
            response.Payload = new UploadAssetsForSpanIdCommandResponsePayload
            {
                AssetsToUploadCount = assetsToUploadCount,
                TotalUploadSizeBytes = totalUploadSizeBytes
            };
            response.IsSuccess = isSuccess;
            response.Messages = messages ?? new List<IContextMessage>();
            return response;
        }

        /// <summary>
        /// Clears the priority flag on every queued item, so they return to the type-ordered
        /// selection and to the network rules; nothing is removed. An upload already running passed
        /// its flag by value and keeps its rule exemption. On success, CompleteUpload treats it as
        /// non-priority and removes it. The status refresh brings the prioritized counters to zero.
        /// </summary>
        private CancelPriorityAssetUploadCommandResponse OnCancelPriorityAssetUploadCommandReceived(CancelPriorityAssetUploadCommandPayload payload)
        {
            m_Logger.Log(TraceModule.Device, TraceLevel.Info, "Received request to cancel prioritized uploads.");

            lock (m_AssetsLock)
            {
                m_AssetItemsToUpload.Where(x => x.IsPriority).ToList().ForEach(x =>
                {
                    x.IsPriority = false;
                });
            }

            UpdatePendingUploadStatus();

            return new CancelPriorityAssetUploadCommandResponse { IsSuccess = true };
        }

        /// <summary>
        /// Updates the total file count and byte count of assets pending upload to the cloud based on the current state of m_AssetItemsToUpload.
        /// </summary>
        private void UpdatePendingUploadStatus()
        {
            // Counts only Pending and Uploading items, so PrioritizedUploaded items still waiting
            // in the queue are excluded, and assets that are not files add zero bytes. Example:
            // pending files of 100 and 300 bytes plus an uploading priority file of 50 bytes
            // report 3 files and 450 bytes, of which 1 file and 50 bytes are prioritized. Items
            // that used up their attempts remain Pending and are still counted.
            lock (m_AssetsLock)
            {
                m_AssetUploadStatusCapability.Property.Reported.TotalFilesCount = m_AssetItemsToUpload.Count(x => x.State == AssetUploadState.Pending || x.State == AssetUploadState.Uploading);
                m_AssetUploadStatusCapability.Property.Reported.TotalBytesCount = m_AssetItemsToUpload.Where(x => x.State == AssetUploadState.Pending || x.State == AssetUploadState.Uploading)
                    .Sum(x => (x.Asset as IAssetFile)?.Size ?? 0);

                m_AssetUploadStatusCapability.Property.Reported.TotalPrioritizedFilesCount = m_AssetItemsToUpload.Count(x => x.IsPriority && (x.State == AssetUploadState.Pending || x.State == AssetUploadState.Uploading));
                m_AssetUploadStatusCapability.Property.Reported.TotalPrioritizedBytesCount = m_AssetItemsToUpload.Where(x => x.IsPriority && (x.State == AssetUploadState.Pending || x.State == AssetUploadState.Uploading))
                    .Sum(x => (x.Asset as IAssetFile)?.Size ?? 0);

                // Called inside m_AssetsLock, which also serializes the swap of the debounce token
                // source between concurrent callers.
                ScheduleDebouncedStatusUpdate();
            }
        }

        /// <summary>
        /// Starts or restarts a debounced status update to the cloud.
        /// The update will only be sent once STATUS_UPDATE_DEBOUNCE_MS has passed
        /// without another call to this method (i.e., consecutive calls are debounced).
        /// </summary>
        private void ScheduleDebouncedStatusUpdate()
        {
            // Cancel the previous debounce, if any
            m_StatusUpdateDebounceCts?.Cancel();
            // Each call cancels the earlier wait and starts a new one, so only the last call in a
            // burst sends a report. Example: calls at 0, 300 and 600 ms cancel the first two waits
            // and send once at about 1600 ms. The local copy ties the task to its own token even
            // after the field is replaced.
            m_StatusUpdateDebounceCts = new CancellationTokenSource();
            var cts = m_StatusUpdateDebounceCts;

            m_StatusUpdateDebounceTask = Task.Run(async () =>
            {
                try
                {
                    m_Logger.Log(TraceModule.Device, TraceLevel.Verbose,
                        $"Waiting for {STATUS_UPDATE_DEBOUNCE_MS}ms before sending status update to debounce multiple updates in quick succession.");
                    // Wait for the debounce interval; if cancelled, skip sending
                    await Task.Delay(STATUS_UPDATE_DEBOUNCE_MS, cts.Token);
                    // Pushes the values that UpdatePendingUploadStatus last wrote; nothing is
                    // recomputed here.
                    m_AssetUploadStatusCapability.Property.RequestUpdateReported();
                }
                catch (OperationCanceledException)
                {
                    // Debounce was reset by a newer call; nothing to do
                }
            });
        }

        /// <summary>
        /// Catch-up run once per instance that queues every archived asset newer than the persisted
        /// checkpoints. Both metadata kinds are queued before any video or image, each batch in
        /// start-time order, and a checkpoint of MinValue reaches back to the start of the archive.
        /// Items are added without validation; TryGetNextAsset validates them when it picks them.
        /// Cancellation and other errors are logged, and assets already added stay queued.
        /// </summary>
        private async Task SyncWithLastCheckpointsAsync(CancellationToken token)
        {
            try
            {
                token.ThrowIfCancellationRequested();

                // Snapshot checkpoints under lock for thread safety
                DateTime lastVideoMeta, lastVideo, lastImageMeta, lastImage;
                lock (m_CheckpointUpdateLock)
                {
                    // Only the times are copied under the lock; the filters below read the file
                    // path checkpoints directly.
                    lastVideoMeta = m_LastVideoMetadataCheckpoint;
                    lastVideo     = m_LastVideoCheckpoint;
                    lastImageMeta = m_LastImageMetadataCheckpoint;
                    lastImage     = m_LastImageCheckpoint;
                }

                // All four queries share this one end time, so they cover the same window.
                var end = DateTime.UtcNow;
                // Each query starts at its checkpoint, so the asset that set that checkpoint can
                // come back, and the path filter drops exactly that file. For example, if the
                // video checkpoint is 10:05 and its path is stored, that video is skipped while
                // any other asset in range is queued.
                var assets = new List<IAsset>();

                // Metadata first
                assets.AddRange(
                    m_AssetArchiverService.QueryAssets(new[] { AssetType.Metadata }, lastVideoMeta, end)
                        .Where(x => x.Path != m_LastVideoMetadataFileCheckpoint)
                        .OrderBy(x => x.StartDateUtc)
                );
                token.ThrowIfCancellationRequested();

                assets.AddRange(
                    m_AssetArchiverService.QueryAssets(new[] { AssetType.ImageMetadata }, lastImageMeta, end)
                        .Where(x => x.Path != m_LastImageMetadataFileCheckpoint)
                        .OrderBy(x => x.StartDateUtc)
                );
                token.ThrowIfCancellationRequested();

                // Now freeze list under assets lock and add into queue
                lock (m_AssetsLock)
                {
                    // This batch is added before the binaries are queried, so the scheduler can
                    // see the metadata first. Ordering within the set is still decided by the
                    // comparer.
                    foreach (var item in assets.OrderBy(x => x.StartDateUtc))
                    {
                        var assetItem = new AssetUploadItem { Asset = item };
                        m_AssetItemsToUpload.Add(assetItem);
                    }
                }

                // binaries
                assets.Clear();
                token.ThrowIfCancellationRequested();

                assets.AddRange(
                    m_AssetArchiverService.QueryAssets(new[] { AssetType.Video }, lastVideo, end)
                        .Where(x => x.Path != m_LastVideoFileCheckpoint)
                        .OrderBy(x => x.StartDateUtc)
                );
                token.ThrowIfCancellationRequested();

                assets.AddRange(
                    m_AssetArchiverService.QueryAssets(new[] { AssetType.Image }, lastImage, end)
                        .Where(x => x.Path != m_LastImageFileCheckpoint)
                        .OrderBy(x => x.StartDateUtc)
                );

                lock (m_AssetsLock)
                {
                    foreach (var item in assets.OrderBy(x => x.StartDateUtc))
                    {
                        var assetItem = new AssetUploadItem { Asset = item };
                        m_AssetItemsToUpload.Add(assetItem);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                m_Logger.Log(TraceModule.Device, TraceLevel.Info, "Sync with checkpoints was cancelled.");
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.Device, TraceLevel.Error, $"Error syncing assets: {ex.Message}");
            }
            finally
            {
                // Logs in every outcome and counts only Pending items.
                lock (m_AssetsLock)
                {
                    m_Logger.Log(TraceModule.Device, TraceLevel.Info, $"Finished sync loop, number of assets to sync: {m_AssetItemsToUpload.Count(x => x.State == AssetUploadState.Pending)}");
                }
            }
        }

        /// <summary>
        /// Rebuilds the per-type network maps from the desired cloud property and reports the lists
        /// back. It runs from the property-changed callback and from ManageCloudConnection, and
        /// returns at once after disposal. Network names are matched exactly: "wifi" counts, but
        /// another spelling or case does not.
        /// </summary>
        private void UpdateAssetUploadRules(AssetUploadRulesDesired desiredProperty)
        {
            if (IsDisposed)
            {
                return;
            }

            lock (m_AssetUploadRulesLock)
            {
                // ImageMetadata and Unknown use the Metadata network list. Only the Video and
                // Image lists are read from their own sections. A section left null allows no network.
                m_AssetUploadRules[AssetType.ImageMetadata] = new Dictionary<string, bool>
                {
                    { "cellular", desiredProperty.Metadata?.AllowedNetworks?.Contains("cellular") == true },
                    { "ethernet", desiredProperty.Metadata?.AllowedNetworks?.Contains("ethernet") == true },
                    { "wifi", desiredProperty.Metadata?.AllowedNetworks?.Contains("wifi") == true }
                };

                m_AssetUploadRules[AssetType.Metadata] = new Dictionary<string, bool>
                {
                    { "cellular", desiredProperty.Metadata?.AllowedNetworks?.Contains("cellular") == true },
                    { "ethernet", desiredProperty.Metadata?.AllowedNetworks?.Contains("ethernet") == true },
                    { "wifi", desiredProperty.Metadata?.AllowedNetworks?.Contains("wifi") == true }
                };

                m_AssetUploadRules[AssetType.Unknown] = new Dictionary<string, bool>
                {
                    { "cellular", desiredProperty.Metadata?.AllowedNetworks?.Contains("cellular") == true },
                    { "ethernet", desiredProperty.Metadata?.AllowedNetworks?.Contains("ethernet") == true },
                    { "wifi", desiredProperty.Metadata?.AllowedNetworks?.Contains("wifi") == true }
                };

                m_AssetUploadRules[AssetType.Video] = new Dictionary<string, bool>
                {
                    { "cellular", desiredProperty.Video?.AllowedNetworks?.Contains("cellular") == true },
                    { "ethernet", desiredProperty.Video?.AllowedNetworks?.Contains("ethernet") == true },
                    { "wifi", desiredProperty.Video?.AllowedNetworks?.Contains("wifi") == true }
                };

                m_AssetUploadRules[AssetType.Image] = new Dictionary<string, bool>
                {
                    { "cellular", desiredProperty.Image?.AllowedNetworks?.Contains("cellular") == true },
                    { "ethernet", desiredProperty.Image?.AllowedNetworks?.Contains("ethernet") == true },
                    { "wifi", desiredProperty.Image?.AllowedNetworks?.Contains("wifi") == true }
                };

                // The desired lists are reported back so the cloud sees the rules that were
                // applied; a null section is reported as an empty list.
                m_AssetUploadRulesCapability.Property.Reported.Metadata.AllowedNetworks =  desiredProperty.Metadata?.AllowedNetworks ?? new List<string>();
                m_AssetUploadRulesCapability.Property.Reported.Video.AllowedNetworks = desiredProperty.Video?.AllowedNetworks ?? new List<string>();
                m_AssetUploadRulesCapability.Property.Reported.Image.AllowedNetworks = desiredProperty.Image?.AllowedNetworks ?? new List<string>();

                // Requested inside the lock after all three reported lists are set, so the report
                // carries one consistent rule set.
                m_AssetUploadRulesCapability.Property.RequestUpdateReported();
            }
        }

        /// <summary>
        /// Looks up the current connection type in the rules for the asset type. It returns false
        /// for a type with no entry in the map, such as VideoMetadata, for a connection type other
        /// than the three keys, and for a channel set to false. Callers that already hold
        /// m_AssetsLock take the rules lock inside it, and UpdateAssetUploadRules never takes
        /// m_AssetsLock, so the two locks always nest in that order.
        /// </summary>
        private bool IsAllowedToUploadAssetType(AssetType assetType)
        {
            lock (m_AssetUploadRulesLock)
            {
                var uploaderchannel = CloudConnectionType.ToString();

                return m_AssetUploadRules.TryGetValue(assetType, out var rules) &&
                   rules.TryGetValue(uploaderchannel, out var isAllowed) &&
                   isAllowed;

            }
        }

        /// <summary>
        /// Queues only assets that pass ValidateAsset. Any asset without relations (unless it is
        /// Unknown), without a span id, or with a missing file is deleted from the archive and
        /// never enters the queue. Holding m_ManageUploadProcessLock serializes intake with
        /// connection handling.
        /// </summary>
        public void ProcessNewAssets(List<IAsset> assets)
        {
            if (IsDisposed)
            {
                return;
            }

            lock (m_ManageUploadProcessLock)
            {
                foreach (var asset in assets)
                {
                    var assetItem = new AssetUploadItem { Asset = asset };
                    if (ValidateAsset(assetItem))
                    {
                        lock (m_AssetsLock)
                        {
                            m_AssetItemsToUpload.Add(assetItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as ProcessNewAssets, applied to every asset of a span.
        /// </summary>
        public void ProcessNewSpanAsset(ISpanAssets spanAssets)
        {
            if (IsDisposed)
            {
                return;
            }

            lock (m_ManageUploadProcessLock)
            {
                foreach (var asset in spanAssets.AllAssets)
                {
                    var assetItem = new AssetUploadItem { Asset = asset };

                    if (ValidateAsset(assetItem))
                    {
                        lock (m_AssetsLock)
                        {
                            m_AssetItemsToUpload.Add(assetItem);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Starts the scheduler loop only when none is running. It seeds the suspension flag from
        /// the recorder's ChangingPassword state, so a key change already under way pauses uploads
        /// without a new event. A missing recorder leaves uploads unsuspended.
        /// </summary>
        protected override void StartAutomaticUpload()
        {
            if (m_SchedulerUploadCts == null)
            {
                m_UploadSuspended = m_ServiceManager.GetService<IMediaRecorder>()?.ChangingPassword ?? false;

                m_Logger.Log(TraceModule.Device, TraceLevel.Info, "Starting automatic upload...");
                m_SchedulerUploadCts = new CancellationTokenSource();

                m_SchedulerTask = Task.Run(async () =>
                {
                    await SchedulerAsync(m_SchedulerUploadCts.Token);
                });
            }
        }

        /// <summary>
        /// Cancels the scheduler and any pending status report, waits for both tasks through
        /// HandleTaskCompletion, then clears the token source fields so StartAutomaticUpload can
        /// run again. Does nothing when no loop was started.
        /// </summary>
        protected override async Task StopAutomaticUpload()
        {
            if (m_SchedulerUploadCts != null)
            {
                m_Logger.Log(TraceModule.Device, TraceLevel.Info, "Stopping automatic upload...");

                CancelAndDisposeTokenSource(m_SchedulerUploadCts);
                CancelAndDisposeTokenSource(m_StatusUpdateDebounceCts);

                await Task.WhenAll(
                    HandleTaskCompletion(m_SchedulerTask),
                    HandleTaskCompletion(m_StatusUpdateDebounceTask)
                );

                m_StatusUpdateDebounceCts = null;
                m_SchedulerUploadCts = null;
            }
        }

        /// <summary>
        /// Background loop: after the one-time catch-up, it repeatedly picks one item, makes sure a
        /// SAS URI is available, and uploads or finishes the item until the token is cancelled.
        /// Every failure path puts the item back to Pending with a new LastAttemptUtc. A failure
        /// counts toward MAX_UPLOAD_ATTEMPTS only when the recorder service reports
        /// ChangingPassword as false.
        /// </summary>
        private async Task SchedulerAsync(CancellationToken cancellationToken)
        {
            // Backoff for a missing SAS URI, local to this run. It starts at 5 s and grows by 10 s
            // after each wait while still under 60 s, giving waits of 5, 15, 25, 35, 45 and 55 s,
            // then 65 s from then on. Nothing resets it within the run.
            TimeSpan sasRequestInterval = TimeSpan.FromSeconds(5);
            if (!m_InitialPendingFetched)
            {
                // The catch-up finishes before the first upload, and the status report is
                // refreshed once the backlog is known.
                await SyncWithLastCheckpointsAsync(cancellationToken);
                m_InitialPendingFetched = true;
                UpdatePendingUploadStatus();
            }           

            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    // IsUploadAllowed is checked before TryGetNextAsset, so while uploads are
                    // paused no item is picked and ValidateAsset does not run.
                    AssetUploadItem nextAsset = null;

                    // If we can, prioritize assets in priority order, then assets in timestamp order, oldest first,
                    // as long as they are allowed for the current connection type.
                    if (IsUploadAllowed == false || !TryGetNextAsset(out nextAsset))
                    {
                        await Task.Delay(TimeSpan.FromSeconds(SCHEDULER_WAITING_DELAY_SEC), cancellationToken);
                        continue;
                    }

                    try
                    {
                        // If the SAS request fails, the exception lands in the generic catch below
                        // and counts as an attempt against the item already picked.
                        var gotSasUri = await GetSasUriAsync(cancellationToken);

                        // A null URI leaves the item untouched and waits by the growing interval;
                        // the item can be picked again on the next pass.
                        if (gotSasUri == null)
                        {
                            await Task.Delay(sasRequestInterval, cancellationToken);
                            if (sasRequestInterval < TimeSpan.FromSeconds(60))
                            {
                                sasRequestInterval = sasRequestInterval.Add(TimeSpan.FromSeconds(10));
                            }
                            continue;
                        }

                        // Already uploaded: remove from queue and continue
                        if (nextAsset.State == AssetUploadState.Uploaded || nextAsset.State == AssetUploadState.PrioritizedUploaded)
                        {
                            // This branch takes an item already sent as priority and later picked
                            // by a type pass; ValidateAsset removes plain Uploaded items before
                            // they get here. CompleteUpload sees the cleared priority flag, marks
                            // the item Uploaded, advances the checkpoint and removes it, with no
                            // second upload.
                            CompleteUpload(nextAsset, true);
                            continue;
                        }

                        // Try to upload if still pending
                        if (nextAsset.State == AssetUploadState.Pending)
                        {
                            // Marked Uploading before the await so the status counts and the
                            // diagnostics view show it in flight. The priority flag is read now
                            // and passed by value, so the rules stay bypassed for this upload even
                            // if priorities are cancelled meanwhile.
                            nextAsset.State = AssetUploadState.Uploading;

                            bool uploadSuccess = await UploadFileAssetAsync(nextAsset, cancellationToken, nextAsset.IsPriority);

                            if (uploadSuccess)
                            {
                                CompleteUpload(nextAsset, true);
                            }
                            else
                            {
                                CompleteUpload(nextAsset, false);
                            }
                        }
                    }
                    catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
                    {
                        // Resets the item to Pending without counting an attempt. The rethrow
                        // reaches the outer catch, whose delay throws at once on the cancelled
                        // token, so the loop ends through that exception rather than through the
                        // while test.
                        if (nextAsset != null)
                        {
                            nextAsset.State = AssetUploadState.Pending;
                            nextAsset.LastAttemptUtc = DateTime.UtcNow;
                        }
                        // Ensure outer loop observes cancellation; do not report as a generic exception
                        throw;
                    }
                    catch (Exception)
                    {
                        // Failure: mark for retry (update attempt count, timestamp)
                        if (nextAsset != null)
                        {
                            nextAsset.State = AssetUploadState.Pending;
                            nextAsset.LastAttemptUtc = DateTime.UtcNow;
                            // A missing recorder service also makes this comparison false, so no
                            // attempt is counted then either. Example: an item with 4 counted
                            // failures reaches MAX_UPLOAD_ATTEMPTS on its next counted failure and
                            // is never picked again.
                            if (m_ServiceManager.GetService<IMediaRecorder>()?.ChangingPassword == false)
                                nextAsset.AttemptCount += 1;
                        }
                    }

                    nextAsset = null;
                }
                catch
                {
                    // Delay before loop to prevent tight polling if something is wrong
                    await Task.Delay(TimeSpan.FromSeconds(SCHEDULER_WAITING_DELAY_SEC), cancellationToken);
                }
            }
        }

        /// <summary>
        /// Applies one item's result under m_AssetsLock. A priority success keeps the item as
        /// PrioritizedUploaded with its flag cleared and moves no checkpoint. A normal success
        /// marks it Uploaded, advances the persisted checkpoint for its type and removes it. Only
        /// successes refresh the status report. A failure sets Pending with a new timestamp and
        /// counts an attempt only when the recorder reports no password change.
        /// </summary>
        private void CompleteUpload(AssetUploadItem item, bool success)
        {
            if (item == null)
                return;

            lock (m_AssetsLock)
            {
                if (success)
                {
                    if (item.IsPriority)
                    {
                        // Keep track of prioritized uploaded assets to report progress to cloud
                        item.State = AssetUploadState.PrioritizedUploaded;
                        item.IsPriority = false;
                    }
                    else
                    {
                        // Do not send asset that are not prioritized
                        item.State = AssetUploadState.Uploaded;
                        UpdateAssetCheckpoint(item.Asset as IAssetFile);
                        // Re-enters the monitor already held above; C# locks are reentrant, so
                        // this does not block.
                        lock (m_AssetsLock)
                        {
                            m_AssetItemsToUpload.Remove(item);
                        }
                    }

                    UpdatePendingUploadStatus();
                }
                else
                {
                    // Failure: mark for retry (update attempt count, timestamp)
                    item.State = AssetUploadState.Pending;
                    item.LastAttemptUtc = DateTime.UtcNow;
                    if (m_ServiceManager.GetService<IMediaRecorder>()?.ChangingPassword == false)
                        item.AttemptCount += 1;
                }
            }
        }

        /// <summary>
        /// Picks the next item in five passes over the queue, each taking the first match in
        /// comparer order. The passes are: priority items not yet PrioritizedUploaded, then
        /// Unknown, metadata (Metadata, VideoMetadata, ImageMetadata), Image and Video items. Only
        /// the non-priority passes apply the network rules, every pass skips items at
        /// MAX_UPLOAD_ATTEMPTS, and the non-priority passes do not test state.
        /// </summary>
        private bool TryGetNextAsset(out AssetUploadItem asset)
        {
            asset = null;
            asset = null;
            AssetUploadItem item = null;
            bool keepTrying = true;
            bool foundAsset = false;
            // Repeats only when a candidate was found but failed validation. ValidateAsset removes
            // each rejected item from the queue before returning false, so the next pass looks
            // past it. When no pass finds anything, keepTrying and foundAsset are both false and
            // the method returns false. Example: a first candidate whose file is missing is
            // deleted and dropped, and the second round returns the next eligible item.
            while (keepTrying || foundAsset)
            {
                keepTrying = false;
                foundAsset = false;

                // Prioritized assets first, then unknown assets, metadata, images and finally videos
                lock (m_AssetsLock)
                {
                    // The priority pass ignores the network rules, matching the priority bypass in
                    // UploadStreamWithRuleCheck, so a prioritized item uploads on any connection
                    // that IsUploadAllowed accepts.
                    item = m_AssetItemsToUpload.FirstOrDefault(x =>
                        x.IsPriority == true
                        && x.State != AssetUploadState.PrioritizedUploaded
                        && x.AttemptCount < MAX_UPLOAD_ATTEMPTS
                    );
                }

                if (item == null)
                {
                    lock (m_AssetsLock)
                    {
                        item = m_AssetItemsToUpload.FirstOrDefault(x =>
                            x.Asset.Type == AssetType.Unknown &&
                            IsAllowedToUploadAssetType(x.Asset.Type) &&
                            x.AttemptCount < MAX_UPLOAD_ATTEMPTS);
                    }
                }

                if (item == null)
                {
                    lock (m_AssetsLock)
                    {
                        item = m_AssetItemsToUpload.FirstOrDefault(x =>
                            (x.Asset.Type == AssetType.VideoMetadata || x.Asset.Type == AssetType.Metadata || x.Asset.Type == AssetType.ImageMetadata) &&
                            IsAllowedToUploadAssetType(x.Asset.Type) &&
                            x.AttemptCount < MAX_UPLOAD_ATTEMPTS);
                    }
                }

                if (item == null)
                {
                    lock (m_AssetsLock)
                    {
                        item = m_AssetItemsToUpload.FirstOrDefault(x =>
                            x.Asset.Type == AssetType.Image &&
                            IsAllowedToUploadAssetType(x.Asset.Type) &&
                            x.AttemptCount < MAX_UPLOAD_ATTEMPTS);
                    }
                }

                if (item == null)
                {
                    lock (m_AssetsLock)
                    {
                        item = m_AssetItemsToUpload.FirstOrDefault(x =>
                            x.Asset.Type == AssetType.Video &&
                            IsAllowedToUploadAssetType(x.Asset.Type) &&
                            x.AttemptCount < MAX_UPLOAD_ATTEMPTS);
                    }
                }

                if (item != null)
                {
                    foundAsset = true;
                    if (ValidateAsset(item))
                    {
                        asset = item;
                        return true;
                    }
                    else
                    {
                        // asset invalid try again
                        item = null;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks an item before it is queued or uploaded, in this order: relations present
        /// (Unknown assets are exempt), a span id from the archive, and the file on disk. Each
        /// failure deletes the asset from the archive through DeleteInvalidAsset and removes the
        /// item. An item already marked Uploaded is removed and its checkpoint advanced, without
        /// deleting anything. Returns true only when every check passes.
        /// </summary>
        private bool ValidateAsset(AssetUploadItem item)
        {
            if (!item.Asset.Relations.Any() && item.Asset.Type != AssetType.Unknown)
            {
                m_Logger.Log(TraceModule.Device, TraceLevel.Warning, $"AutomaticAssetUploader::ValidateAsset: Invalid asset, no relations:: {item.Asset.AssetGuid}. Ignore this asset.");

                DeleteInvalidAsset(item.Asset as IAssetFile);
                lock (m_AssetsLock)
                {
                    m_AssetItemsToUpload.Remove(item);
                }
                return false;
            }

            var spanId = m_AssetArchiverService.GetSpanIdFromAsset(item.Asset as IAssetFile);
            if (spanId == Guid.Empty)
            {
                m_Logger.Log(TraceModule.Device, TraceLevel.Warning, $"AutomaticAssetUploader::ValidateAsset: Invalid span id for asset: {item.Asset.AssetGuid}. Ignore this asset.");

                DeleteInvalidAsset(item.Asset as IAssetFile);
                lock (m_AssetsLock)
                {
                    m_AssetItemsToUpload.Remove(item);
                }
                return false;
            }

            // We need to check if the file indeed exists
            if (!File.Exists((item.Asset as IAssetFile)?.Path))
            {
                m_Logger.Log(TraceModule.Device, TraceLevel.Warning, $"AutomaticAssetUploader::ValidateAsset: File not found at path {(item.Asset as IAssetFile)?.Path}, skipping upload for asset {item.Asset.AssetGuid}.");

                DeleteInvalidAsset(item.Asset as IAssetFile);
                lock (m_AssetsLock)
                {
                    m_AssetItemsToUpload.Remove(item);
                }
                return false;
            }

            // An Uploaded item is not sent again: it is dropped, its checkpoint is advanced, and
            // false keeps it from being returned.
            if (item.State == AssetUploadState.Uploaded)
            {
                lock (m_AssetsLock)
                {
                    m_AssetItemsToUpload.Remove(item);
                }

                UpdateAssetCheckpoint(item.Asset as IAssetFile);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Chooses the local file and blob name for the item, then streams it through
        /// UploadStreamWithRuleCheck. JSON metadata goes with the "metadata" extension and JPG/PNG
        /// images with their format name. ASF video goes as MP4 when conversion works, otherwise as
        /// a decrypted ASF, otherwise as the original ASF. Returns false when the rules stop the
        /// upload or a password change is under way, and true when the blob already exists or is
        /// immutable.
        /// </summary>
        private async Task<bool> UploadFileAssetAsync(AssetUploadItem asset, CancellationToken token, bool isPriority)
        {
            string localPath = null;
            string cloudPath = null;
            string extensionToUpload = null;
            string fileToDelete = null;
            var assetFile = asset.Asset as IAssetFile;
            try
            {
                if (asset.State == AssetUploadState.PrioritizedUploaded)
                {
                    return true;
                }

                // A type and format matched by none of these branches, such as a video that is not
                // ASF, leaves localPath and extensionToUpload null. File.OpenRead then throws, and
                // the scheduler counts a failed attempt.
                if (assetFile.Type == AssetType.Metadata ||
                    assetFile.Type == AssetType.Unknown ||
                    assetFile.Type == AssetType.ImageMetadata ||
                    assetFile.Type == AssetType.VideoMetadata)
                {
                    if (assetFile.Format == AssetFileFormat.Json)
                    {
                        localPath = assetFile.Path;
                        extensionToUpload = "metadata";
                    }
                }

                if (assetFile.Type == AssetType.Image)
                {
                    if (assetFile.Format == AssetFileFormat.Jpg || assetFile.Format == AssetFileFormat.Png)
                    {
                        localPath = assetFile.Path;
                        // The enum name is lowercased, so AssetFileFormat.Png becomes the
                        // extension "png".
                        extensionToUpload = assetFile.Format.ToString().ToLower();
                    }
                }

                if (assetFile.Type == AssetType.Video && assetFile.Format == AssetFileFormat.Asf)
                {
                    // Convert to MP4
                    m_Logger.Log(TraceModule.Device, TraceLevel.Warning, "AutomaticAssetUploader::UploadFileAsset: Asset is a video, converting to mp4.");

                    // Create a temporary directory for the decrypted file
                    var file = new FileInfo(assetFile.Path);
                    // The conversion folder sits next to the source file and receives the
                    // decrypted copy made in the fallback below.
                    var conversionDir = Path.Combine(file.DirectoryName, "conversion");
                    // Make sure the directory exists
                    if (!Directory.Exists(conversionDir))
                    {
                        Directory.CreateDirectory(conversionDir);
                    }

                    try
                    {
                        // The password check comes before each step that reads the encrypted
                        // source. Returning false makes CompleteUpload record a failure without
                        // counting an attempt, because ChangingPassword is true.
                        if (m_ServiceManager.GetService<IMediaRecorder>()?.ChangingPassword == true)
                            return false;

                        // Only a converted file that exists is used and marked for deletion. Any
                        // exception from the converter is swallowed so the decryption fallback can
                        // run.
                        localPath = await ConvertVideoAssetToMp4Async(assetFile);
                        if (localPath != null && File.Exists(localPath))
                        {
                            fileToDelete = localPath;
                            extensionToUpload = "mp4";
                        }
                    }
                    catch
                    {
                    }

                    if (localPath == null || File.Exists(localPath) == false)
                    {
                        m_Logger.Log(TraceModule.Device, TraceLevel.Error, $"Failed to convert ASF file to MP4 for asset {assetFile.AssetGuid} - {assetFile.Path}, try to decrypt the asf file.");

                        // With an empty key, decryption is skipped and the original ASF is
                        // uploaded with the "asf" extension.
                        var key = (m_ServiceManager.GetService<IMediaRecorder>() as RecorderService)?.EncryptionKey ?? string.Empty;
                        // Conversion to mp4 failed, try to decrypt the asf file
                        localPath = assetFile.Path;
                        extensionToUpload = "asf";
                        if (!string.IsNullOrEmpty(key))
                        {
                            // Any leftover copy at the target path is deleted first, so the
                            // decryptor writes a fresh file.
                            localPath = Path.Combine(conversionDir, file.Name);
                            try
                            {
                                if (File.Exists(localPath))
                                {
                                    File.Delete(localPath);
                                }

                                if (m_ServiceManager.GetService<IMediaRecorder>()?.ChangingPassword == true)
                                    return false;

                                await Decryptor.DecryptAndWriteToFile(assetFile.Path, localPath, key);
                                fileToDelete = localPath;
                            }
                            catch
                            {
                                m_Logger.Log(TraceModule.Device, TraceLevel.Error, $"Failed to decrypt ASF file {assetFile.Path}");
                                localPath = null;
                            }
                        }

                        // If decryption failed or produced no file, the original file is uploaded
                        // with the "asf" extension.
                        if (localPath == null || !File.Exists(localPath))
                        {
                            localPath = assetFile.Path;
                            m_Logger.Log(TraceModule.Device, TraceLevel.Error, $"AutomaticAssetUploader::UploadFileAsset: Failed to decrypt ASF file: {assetFile.Path}. Upload file as is.");
                        }
                    }
                }

                token.ThrowIfCancellationRequested();

                // Blob name is the asset guid plus the chosen extension, such as "<guid>.mp4"
                // after a conversion; GetContentType also reads it.
                cloudPath = $"{assetFile.AssetGuid}.{extensionToUpload}";

                // Fetched again right before the upload. It returns the cached URI the scheduler
                // just obtained unless that URI neared expiry or the organization changed in
                // between.
                var sasUri = await GetSasUriAsync(token);
                var uriBuilder = new UriBuilder(sasUri);
                var spanId = m_AssetArchiverService.GetSpanIdFromAsset(assetFile);

                // Convert the source ID into the structured format required by the cloud API
                var sourceId = assetFile.SourceId;
                // Source ids use '_' in place of ':' in the blob path, so "a:b" becomes "a_b". An
                // asset without one takes the id the archive holds for it, or "videoinput_1_0"
                // when there is none.
                if (string.IsNullOrEmpty(sourceId))
                {
                    sourceId = m_AssetArchiverService.GetAssetSourceId(assetFile.AssetGuid)?.Replace(':', '_') ?? "videoinput_1_0";
                }
                else
                {
                    sourceId = sourceId.Replace(":", "_");
                }

                // Appending to the container path keeps the SAS query string, which gives a blob
                // at <container>/sources/<sourceId>/spans/<spanId>/<guid>.<ext>.
                uriBuilder.Path = Path.Combine(uriBuilder.Path, $"sources/{sourceId}/spans/{spanId}");
                uriBuilder.Path = Path.Combine(uriBuilder.Path, cloudPath);
                var client = new BlockBlobClient(uriBuilder.Uri);

                try
                {
                    // The last password check before the file is opened.
                    if (m_ServiceManager.GetService<IMediaRecorder>()?.ChangingPassword == true)
                        return false;

                    using var stream = File.OpenRead(localPath);
                    using var nativeUploader = new AzureBlobUploader(client);
                    return await UploadStreamWithRuleCheck(client, nativeUploader, assetFile.Type, stream, cloudPath, token, isPriority);
                }
                catch (AzureUploadException ex) when (ex.AzureCode == "BlobImmutableDueToPolicy")
                {
                    // An immutable blob is taken as a finished upload, so CompleteUpload records a
                    // success.
                    m_Logger.Log(TraceModule.Device, TraceLevel.Info, $"Blob {cloudPath} already committed or immutable. Treating as uploaded.");
                    return true;
                }
                catch (RequestFailedException ex) when (ex.ErrorCode == "ConditionNotMet" || ex.ErrorCode == "BlobAlreadyExists")
                {
                    // This is a safe catch: another writer finished first, we can treat it as uploaded
                    m_Logger.Log(TraceModule.Device, TraceLevel.Info, $"Blob {cloudPath} already exists (commit condition not met). Treating as uploaded.");
                    return  true;
                }
            }
            finally
            {
                // Deletes the MP4 or decrypted copy on every exit, success or failure.
                // fileToDelete is set only for those temporary files, never for the archived
                // source.
                if (fileToDelete != null && File.Exists(fileToDelete))
                {
                    File.Delete(fileToDelete);
                }
            }
        }

        /// <summary>
        /// Runs the converter on the single ASF file and returns the output path only when that
        /// file exists; otherwise it logs and returns null.
        /// </summary>
        private async Task<string> ConvertVideoAssetToMp4Async(IAssetFile asset)
        {
            var mp4File = Mp4Converter.ConvertMp4FileFromAsfFiles(new string[] { asset.Path });
            if (mp4File == null)
            {
                m_Logger.Log(TraceModule.Device, TraceLevel.Error, $"Failed to convert ASF file to MP4 for asset {asset.AssetGuid}, skipping upload.");
                return null;
            }

            if (!File.Exists(mp4File.Path))
            {
                m_Logger.Log(TraceModule.Device, TraceLevel.Warning, $"AutomaticAssetUploader::ConvertVideoAssetToMp4: File not found at path {asset.Path}, skipping upload for asset {asset.AssetGuid}.");
                return null;
            }

            return mp4File.Path;
        }

        /// <summary>
        /// Removes the asset from the archive by guid and its span id; an asset that is not a file
        /// is skipped.
        /// </summary>
        private void DeleteInvalidAsset(IAssetFile asset)
        {
            if (asset != null)
            {
                var spanId = m_AssetArchiverService.GetSpanIdFromAsset(asset);
                m_AssetArchiverService.DeleteAsset(asset.AssetGuid, spanId);
            }
        }

        /// <summary>
        /// Moves the checkpoint for the asset's type forward, never back, and persists both its end
        /// time in round-trip "o" format and its path. Example: with the video checkpoint at 10:00,
        /// a video ending 10:05 moves it to 10:05 and stores its path, while one ending 09:58
        /// changes nothing. An asset ending exactly at the checkpoint only fills in a path that was
        /// never stored. Unknown and VideoMetadata assets have no checkpoint and are only logged.
        /// </summary>
        private void UpdateAssetCheckpoint(IAssetFile asset)
        {
            bool updated = false;
            if (asset != null)
            {
                switch (asset.Type)
                {
                    case AssetType.Video:
                        lock (m_CheckpointUpdateLock)
                        {
                            if (asset.EndDateUtc > m_LastVideoCheckpoint)
                            {
                                m_LastVideoCheckpoint = asset.EndDateUtc;
                                // Update the persistent configuration with the new checkpoint.
                                m_Configuration[AutomaticAssetUploaderConfiguration.LAST_VIDEO_UPLOADED_CHECKPOINT_KEY] = asset.EndDateUtc.ToString("o");
                                m_Configuration[AutomaticAssetUploaderConfiguration.LAST_VIDEO_UPLOADED_FILE_CHECKPOINT_KEY] = asset.Path;
                                m_Configuration.Persist(new PropertyNameList(new[] { AutomaticAssetUploaderConfiguration.LAST_VIDEO_UPLOADED_CHECKPOINT_KEY, AutomaticAssetUploaderConfiguration.LAST_VIDEO_UPLOADED_FILE_CHECKPOINT_KEY }));
                                updated = true;
                            }
                            else if (asset.EndDateUtc == m_LastVideoCheckpoint && string.IsNullOrEmpty(m_Configuration[AutomaticAssetUploaderConfiguration.LAST_VIDEO_UPLOADED_FILE_CHECKPOINT_KEY] as string))
                            {
                                m_Configuration[AutomaticAssetUploaderConfiguration.LAST_VIDEO_UPLOADED_FILE_CHECKPOINT_KEY] = asset.Path;
                                m_Configuration.Persist(new PropertyNameList(new[] { AutomaticAssetUploaderConfiguration.LAST_VIDEO_UPLOADED_CHECKPOINT_KEY, AutomaticAssetUploaderConfiguration.LAST_VIDEO_UPLOADED_FILE_CHECKPOINT_KEY }));
                            }
                        }
                        break;
                    // The Metadata type shares the video metadata checkpoint, which the catch-up
                    // sync reads when it queries AssetType.Metadata.
                    case AssetType.Metadata:
                        lock (m_CheckpointUpdateLock)
                        {
                            if (asset.EndDateUtc > m_LastVideoMetadataCheckpoint)
                            {
                                m_LastVideoMetadataCheckpoint = asset.EndDateUtc;
                                // Update the persistent configuration with the new checkpoint.
                                m_Configuration[AutomaticAssetUploaderConfiguration.LAST_VIDEO_METADATA_UPLOADED_CHECKPOINT_KEY] = asset.EndDateUtc.ToString("o");
                                m_Configuration[AutomaticAssetUploaderConfiguration.LAST_VIDEO_METADATA_UPLOADED_FILE_CHECKPOINT_KEY] = asset.Path;
                                m_Configuration.Persist(new PropertyNameList(new[] { AutomaticAssetUploaderConfiguration.LAST_VIDEO_METADATA_UPLOADED_CHECKPOINT_KEY, AutomaticAssetUploaderConfiguration.LAST_VIDEO_METADATA_UPLOADED_FILE_CHECKPOINT_KEY }));
                                updated = true;
                            }
                            else if (asset.EndDateUtc == m_LastVideoMetadataCheckpoint && string.IsNullOrEmpty(m_Configuration[AutomaticAssetUploaderConfiguration.LAST_VIDEO_METADATA_UPLOADED_FILE_CHECKPOINT_KEY] as string))
                            {
                                m_Configuration[AutomaticAssetUploaderConfiguration.LAST_VIDEO_METADATA_UPLOADED_FILE_CHECKPOINT_KEY] = asset.Path;
                                m_Configuration.Persist(new PropertyNameList(new[] { AutomaticAssetUploaderConfiguration.LAST_VIDEO_METADATA_UPLOADED_CHECKPOINT_KEY, AutomaticAssetUploaderConfiguration.LAST_VIDEO_METADATA_UPLOADED_FILE_CHECKPOINT_KEY }));
                            }
                        }
                        break;

                    case AssetType.Image:
                        lock (m_CheckpointUpdateLock)
                        {
                            if (asset.EndDateUtc > m_LastImageCheckpoint)
                            {
                                m_LastImageCheckpoint = asset.EndDateUtc;
                                // Update the persistent configuration with the new checkpoint.
                                m_Configuration[AutomaticAssetUploaderConfiguration.LAST_IMAGE_UPLOADED_CHECKPOINT_KEY] = asset.EndDateUtc.ToString("o");
                                m_Configuration[AutomaticAssetUploaderConfiguration.LAST_IMAGE_UPLOADED_FILE_CHECKPOINT_KEY] = asset.Path;
                                m_Configuration.Persist(new PropertyNameList(new[] { AutomaticAssetUploaderConfiguration.LAST_IMAGE_UPLOADED_CHECKPOINT_KEY, AutomaticAssetUploaderConfiguration.LAST_IMAGE_UPLOADED_FILE_CHECKPOINT_KEY }));
                                updated = true;
                            }
                            else if (asset.EndDateUtc == m_LastImageCheckpoint && string.IsNullOrEmpty(m_Configuration[AutomaticAssetUploaderConfiguration.LAST_IMAGE_UPLOADED_FILE_CHECKPOINT_KEY] as string))
                            {
                                m_Configuration[AutomaticAssetUploaderConfiguration.LAST_IMAGE_UPLOADED_FILE_CHECKPOINT_KEY] = asset.Path;
                                m_Configuration.Persist(new PropertyNameList(new[] { AutomaticAssetUploaderConfiguration.LAST_IMAGE_UPLOADED_CHECKPOINT_KEY, AutomaticAssetUploaderConfiguration.LAST_IMAGE_UPLOADED_FILE_CHECKPOINT_KEY }));
                            }
                        }
                        break;
                    case AssetType.ImageMetadata:
                        lock (m_CheckpointUpdateLock)
                        {
                            if (asset.EndDateUtc > m_LastImageMetadataCheckpoint)
                            {
                                m_LastImageMetadataCheckpoint = asset.EndDateUtc;
                                // Update the persistent configuration with the new checkpoint.
                                m_Configuration[AutomaticAssetUploaderConfiguration.LAST_IMAGE_METADATA_UPLOADED_CHECKPOINT_KEY] = asset.EndDateUtc.ToString("o");
                                m_Configuration[AutomaticAssetUploaderConfiguration.LAST_IMAGE_METADATA_UPLOADED_FILE_CHECKPOINT_KEY] = asset.Path;
                                m_Configuration.Persist(new PropertyNameList(new[] { AutomaticAssetUploaderConfiguration.LAST_IMAGE_METADATA_UPLOADED_CHECKPOINT_KEY, AutomaticAssetUploaderConfiguration.LAST_IMAGE_METADATA_UPLOADED_FILE_CHECKPOINT_KEY }));
                                updated = true;
                            }
                            else if (asset.EndDateUtc == m_LastImageMetadataCheckpoint && string.IsNullOrEmpty(m_Configuration[AutomaticAssetUploaderConfiguration.LAST_IMAGE_METADATA_UPLOADED_FILE_CHECKPOINT_KEY] as string))
                            {
                                m_Configuration[AutomaticAssetUploaderConfiguration.LAST_IMAGE_METADATA_UPLOADED_FILE_CHECKPOINT_KEY] = asset.Path;
                                m_Configuration.Persist(new PropertyNameList(new[] { AutomaticAssetUploaderConfiguration.LAST_IMAGE_METADATA_UPLOADED_CHECKPOINT_KEY, AutomaticAssetUploaderConfiguration.LAST_IMAGE_METADATA_UPLOADED_FILE_CHECKPOINT_KEY }));
                            }
                        }
                        break;

                    default:
                        // Unknown asset type, log and ignore
                        m_Logger.Log(TraceModule.Device, TraceLevel.Warning, $"Unknown asset type for asset {asset.AssetGuid}, cannot update checkpoint. {asset.GetType().Name}");
                        break;
                }
            }
        }

        /// <summary>
        /// Maps an asset type to its in-memory checkpoint time, with DateTime.MinValue for types
        /// that have none. It reads the fields without m_CheckpointUpdateLock.
        /// </summary>
        private DateTime GetLastestCheckpointForAssetType(AssetType assetType)
        {
            switch (assetType)
            {
                case AssetType.Video:
                    return m_LastVideoCheckpoint;
                case AssetType.Metadata:
                    return m_LastVideoMetadataCheckpoint;
                case AssetType.Image:
                    return m_LastImageCheckpoint;
                case AssetType.ImageMetadata:
                    return m_LastImageMetadataCheckpoint;
                default:
                    return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Uploads the stream as staged blocks and commits them as one blob only if that blob does
        /// not exist yet. Unless the item is priority, the network rule is checked before every
        /// block. A change of connection type or rules therefore stops a non-priority upload
        /// between blocks and returns false, and blocks staged by a stopped run are not committed.
        /// </summary>
        protected async Task<bool> UploadStreamWithRuleCheck(BlockBlobClient client, AzureBlobUploader nativeUploader, 
            AssetType assetType, Stream stream, string fileName, CancellationToken token, bool isPriority)
        {
            List<string> blockList = new List<string>();
            byte[] buffer = new byte[BLOCK_SIZE];
            // The first read takes at most 1024 bytes, so the rule check and first staging happen
            // after only a small probe. Later reads use the full BLOCK_SIZE buffer.
            byte[] firstBlockProbeBuffer = new byte[Math.Min(1024, BLOCK_SIZE)];

            using var sha256 = SHA256.Create();
            int blockNumber = 0;
            int firstBlockBytesRead = await ReadBlockAsync(stream, firstBlockProbeBuffer, token);
            if (firstBlockBytesRead > 0)
            {
                var firstBlockHash = sha256.ComputeHash(firstBlockProbeBuffer, 0, firstBlockBytesRead);
                // Block id is the 4-byte block number followed by the 32-byte SHA-256 of the
                // block, Base64 encoded. So 36 bytes become 48 characters for every block, which
                // keeps all ids of one blob the same length as the storage service requires. The
                // number keeps ids distinct when two blocks have identical content.
                string firstBlockId = Convert.ToBase64String(BitConverter.GetBytes(blockNumber).Concat(firstBlockHash).ToArray());

                if (!isPriority && !IsAllowedToUploadAssetType(assetType))
                {
                    m_Logger.Log(TraceModule.Device, TraceLevel.Info, $"Skipping Block {firstBlockId} due to upload rules. AssetType: {assetType}");
                    return false;
                }
                token.ThrowIfCancellationRequested();

                await UploadBlockWithRetry(nativeUploader, firstBlockId, firstBlockProbeBuffer.AsMemory(0, firstBlockBytesRead), fileName, token);
                blockList.Add(firstBlockId);
                blockNumber++;
            }

            int bytesRead;
            while ((bytesRead = await ReadBlockAsync(stream, buffer, token)) > 0)
            {
                var blockHash = sha256.ComputeHash(buffer, 0, bytesRead);
                string blockId = Convert.ToBase64String(BitConverter.GetBytes(blockNumber).Concat(blockHash).ToArray());

                if (!isPriority && !IsAllowedToUploadAssetType(assetType))
                {
                    m_Logger.Log(TraceModule.Device, TraceLevel.Info, $"Skipping Block {blockId} due to upload rules. AssetType: {assetType}");
                    return false;
                }
                token.ThrowIfCancellationRequested();

                await UploadBlockWithRetry(nativeUploader, blockId, buffer.AsMemory(0, bytesRead), fileName, token);
                blockList.Add(blockId);
                blockNumber++;
            }

            // Commits the ids in upload order, with a content type taken from the asset type and
            // blob name. IfNoneMatch "*" makes the commit fail when the blob already exists, and
            // UploadFileAssetAsync treats that failure as a completed upload.
            await client.CommitBlockListAsync(blockList, new BlobHttpHeaders
            {
                ContentType = GetContentType(assetType, fileName)
            },
            null,
            new BlobRequestConditions { IfNoneMatch = new ETag("*") },
            null,
            cancellationToken: token);

            return true;
        }

        /// <summary>
        /// ".asf" videos get the ASF type and other videos "video/mp4"; every image gets
        /// "image/jpeg", so "&lt;guid&gt;.png" is also sent as JPEG. Both metadata types get JSON,
        /// and any other type, Unknown included, gets the generic binary type.
        /// </summary>
        private static string GetContentType(AssetType assetType, string fileName)
        {
            switch (assetType)
            {
                case AssetType.Video:
                    var file = new FileInfo(fileName);
                    if (file.Extension.Equals(".asf", StringComparison.OrdinalIgnoreCase))
                    {
                        return "video/x-ms-asf";
                    }

                    return "video/mp4";
                case AssetType.Image:
                    return "image/jpeg";
                case AssetType.Metadata:
                case AssetType.ImageMetadata:
                    return "application/json";
                default:
                    return "application/octet-stream";
            }
        }

        /// <summary>
        /// Gets the SAS URI for the sync drop, requesting a new one from the cloud if the current one
        /// is expired or near expiry. If a request is already pending, attaches to it instead of issuing
        /// a duplicate request.
        /// </summary>
        private async Task<Uri> GetSasUriAsync(CancellationToken cancellationToken)
        {
            // Read on every call, so a change of organization invalidates the cached URI.
            var organizationId = Convert.ToString(m_ServiceManager.GetPropertyDescriptionValue("branozo.organizationid"));
            // Fast path without the lock; it is repeated inside the lock because another caller
            // may have stored a new URI in the meantime.
            if (m_SasUri != null &&
                string.Equals(organizationId, m_OrganizationIdForSasUri, StringComparison.OrdinalIgnoreCase) &&
                !IsSasUriNearingExpiry())
            {
                return m_SasUri;
            }

            string newMessageId = null;
            Task<Uri> pendingTask;

            lock (m_SasUriRequestLock)
            {
                if (m_SasUri != null &&
                    string.Equals(organizationId, m_OrganizationIdForSasUri, StringComparison.OrdinalIgnoreCase) &&
                    !IsSasUriNearingExpiry())
                {
                    return m_SasUri;
                }

                // A new request starts only when none is outstanding, and a completed one
                // (succeeded, failed or cancelled) is replaced. The URI is cleared and the
                // organization recorded before sending, so the fast path cannot return the old
                // URI. Only the caller that creates the request sends the command; the others just
                // await the same task.
                if (m_PendingSasUriRequest == null || m_PendingSasUriRequest.Task.IsCompleted)
                {
                    m_SasUri = null;
                    m_OrganizationIdForSasUri = organizationId;
                    // RunContinuationsAsynchronously keeps waiting callers from running inline
                    // inside the lock held by whoever completes the source.
                    m_PendingSasUriRequest = new TaskCompletionSource<Uri>(TaskCreationOptions.RunContinuationsAsynchronously);
                    m_PendingSasUriMessageId = Guid.NewGuid().ToString();
                    newMessageId = m_PendingSasUriMessageId;
                }

                pendingTask = m_PendingSasUriRequest.Task;
            }

            if (newMessageId != null)
            {
                // If sending fails, FetchSasUriForAssetsAsync fails the shared task and rethrows.
                // This caller gets the exception directly and the others get it through the task.
                await FetchSasUriForAssetsAsync(newMessageId, cancellationToken);
            }

            // Cancelling this caller's token cancels the shared request, so every caller waiting
            // on it sees the cancellation, and the next call starts a new request.
            using (cancellationToken.Register(() =>
            {
                lock (m_SasUriRequestLock)
                {
                    m_PendingSasUriRequest?.TrySetCanceled();
                }
            }))
            {
                return await pendingTask;
            }
        }

        /// <summary>
        /// Returns true if the current SAS URI is null or expires within the specified threshold.
        /// </summary>
        private bool IsSasUriNearingExpiry(int thresholdMinutes = 5)
        {
            // With the default 5-minute threshold, an expiry of 10:04 checked at 10:00 gives 10:04
            // <= 10:05, so a new URI is requested; an expiry of 10:06 would be reused.
            if (m_SasUri == null)
            {
                return true;
            }

            var expiry = GetSasUriExpiry(m_SasUri);
            // An expiry that cannot be read counts as expired, so a URI without a usable "se"
            // value is never reused and every call asks for a new one.
            if (expiry == DateTime.MinValue)
            {
                // If we can't parse the expiry, assume it's expired
                m_Logger.Log(TraceModule.Device, TraceLevel.Warning, "Could not determine SAS URI expiry. Requesting a new one.");
                return true;
            }

            return expiry <= DateTime.UtcNow.AddMinutes(thresholdMinutes);
        }

        /// <summary>
        /// Reads the "se" query parameter and parses it as the expiry, adjusting a time with an
        /// offset to UTC. Returns DateTime.MinValue when the URI, the query or the parameter is
        /// missing or cannot be parsed. A parameter whose value contains '=' is passed over,
        /// because the split must give exactly two parts.
        /// </summary>
        private DateTime GetSasUriExpiry(Uri sasUri)
        {
            if (sasUri == null)
            {
                return DateTime.MinValue;
            }

            // Example query: ?sp=raw&st=2025-09-23T13:00:14Z&se=2025-09-23T14:05:14Z&sig=xyz...
            var query = sasUri.Query;
            if (string.IsNullOrEmpty(query))
            {
                return DateTime.MinValue;
            }

            // Substring(1) drops the leading '?' that Uri.Query includes.
            var parameters = query.Substring(1).Split('&');
            foreach (var param in parameters)
            {
                var parts = param.Split('=');
                if (parts.Length == 2 && parts[0] == "se")
                {
                    if (DateTime.TryParse(Uri.UnescapeDataString(parts[1]), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var expiresAt))
                    {
                        return expiresAt;
                    }
                }
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Sends the GenerateSasUriForAsset command. The response is handled asynchronously
        /// via OnSasUriReceived, which will complete the pending TaskCompletionSource.
        /// </summary>
        private async Task FetchSasUriForAssetsAsync(string messageId, CancellationToken cancellationToken)
        {
            try
            {
                m_Logger.Log(TraceModule.Device, TraceLevel.Verbose, $"Sending SAS URI command to cloud.");
                // The request carries no parameters; its message id is the one GetSasUriAsync
                // generated for the pending request.
                var param = new GenerateSasUriForAssetCommandRequestParam { };
                var commandEventRequest = new CommandEventRequest<GenerateSasUriForAssetCommandRequestParam>
                {
                    Data = param,
                    DateTimeCreatedUtc = DateTime.UtcNow,
                    MessageId = messageId,
                };

                await m_GenerateSasUriForAssetCommand.SendRequest(commandEventRequest, cancellationToken);
            }
            catch (Exception ex)
            {
                // Exception from command, propagate to the TaskCompletionSource
                lock (m_SasUriRequestLock)
                {
                    m_PendingSasUriRequest?.TrySetException(ex);
                }
                m_Logger.Log(TraceModule.Device, TraceLevel.Error, $"FetchSasUriForAssetsAsync: Failed to request SAS URI: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Callback for the GenerateSasUriForAsset command response. Stores the SAS URI and
        /// completes the pending TaskCompletionSource so all waiting threads can proceed.
        /// </summary>
        private Task OnSasUriReceived(CommandEventResponse<GenerateSasUriForAssetCommandResponseParam> response, CancellationToken token)
        {
            // A missing body or URI fails the outstanding request, so waiters see an exception
            // instead of waiting for cancellation.
            if (response?.Data == null || response.Data.SasUri == null)
            {
                // Fail the pending request.
                lock (m_SasUriRequestLock)
                {
                    m_PendingSasUriRequest?.TrySetException(new InvalidOperationException("SAS URI response was invalid."));
                }
                return Task.CompletedTask;
            }

            lock (m_SasUriRequestLock)
            {
                // Stored and completed under the lock GetSasUriAsync uses, so a caller re-checking
                // inside that lock sees the URI once the request finishes. TrySetResult does
                // nothing on a request already cancelled or failed, but m_SasUri is still updated
                // for the next call.
                m_SasUri = response.Data.SasUri;
                m_PendingSasUriRequest?.TrySetResult(m_SasUri);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Cancels, then disposes, ignoring ObjectDisposedException from either step, so a source
        /// disposed earlier does not stop shutdown. A null source is a no-op.
        /// </summary>
        private static void CancelAndDisposeTokenSource(CancellationTokenSource cts)
        {
            if (cts == null)
                return;

            try
            {
                cts.Cancel();
            }
            catch (ObjectDisposedException)
            {
                // it's fine
            }
            finally
            {
                try
                {
                    cts.Dispose();
                }
                catch (ObjectDisposedException)
                {
                    // it's fine
                }
            }
        }


        /// <summary>
        /// Blocks the calling thread until the scheduler and debounce tasks have finished, then
        /// lets the base class shut down.
        /// </summary>
        public override void Shutdown()
        {
            StopAutomaticUpload()
                .GetAwaiter()
                .GetResult();

            base.Shutdown();
        }

        protected override void DisposeCore()
        {
            // With false, this only takes and releases the connection lock, which waits out any
            // connect handling in progress.
            ManageCloudConnection(false);
            lock (m_SasUriRequestLock)
            {
                // Cancelling the pending request wakes a scheduler waiting for a URI before
                // Shutdown waits for the loop to end.
                m_PendingSasUriRequest?.TrySetCanceled();
                m_PendingSasUriRequest = null;
                m_PendingSasUriMessageId = null;
                m_SasUri = null;
            }
            // This will also wait for the scheduler task to complete
            Shutdown();

            base.DisposeCore();
        }

        /// <summary>
        /// Gets the current status of the asset upload queue.
        /// </summary>
        /// <param name="details">Indicates whether to include detailed information about each asset in the queue.</param>
        /// <returns>Returns an XML representation of the asset upload queue status.</returns>
        /// <remarks>
        /// Utilized by the cli
        /// </remarks>
        public string GetAssetsUploadQueueStatus(bool details)
        {
            // Built under m_AssetsLock, so the counts and the per-asset list come from one
            // snapshot of the queue. The uploaded count includes PrioritizedUploaded items, and
            // the rules shown are the reported lists, not the internal maps.
            lock (m_AssetsLock)
            {
                var uploadQueueStatus = new XElement("AssetUploadQueueStatus",
                    new XAttribute("TotalAssets", m_AssetItemsToUpload.Count),
                    new XAttribute("PendingAssets", m_AssetItemsToUpload.Count(x => x.State == AssetUploadState.Pending)),
                    new XAttribute("UploadingAssets", m_AssetItemsToUpload.Count(x => x.State == AssetUploadState.Uploading)),
                    new XAttribute("UploadedAssets", m_AssetItemsToUpload.Count(x => x.State == AssetUploadState.Uploaded || x.State == AssetUploadState.PrioritizedUploaded)
                ));

                uploadQueueStatus.Add(
                    new XElement("ConnectionStatus",
                        new XAttribute("CloudConnectionType", CloudConnectionType),
                        new XAttribute("IsUploadAllowed", IsUploadAllowed),
                        new XElement("MetadataRule", string.Join(",", m_AssetUploadRulesCapability.Property.Reported.Metadata.AllowedNetworks)),
                        new XElement("VideoRule", string.Join(",", m_AssetUploadRulesCapability.Property.Reported.Video.AllowedNetworks)),
                        new XElement("ImageRule", string.Join(",", m_AssetUploadRulesCapability.Property.Reported.Image.AllowedNetworks))
                ));

                if (details)
                {
                    uploadQueueStatus.Add(
                        new XElement("AssetUploadDetails",
                            new XAttribute("LastVideoCheckpoint", m_LastVideoCheckpoint),
                            new XAttribute("LastVideoMetadataCheckpoint", m_LastVideoMetadataCheckpoint),
                            new XAttribute("LastImageCheckpoint", m_LastImageCheckpoint),
                            new XAttribute("LastImageMetadataCheckpoint", m_LastImageMetadataCheckpoint),
                            new XAttribute("SasUriExpiry", GetSasUriExpiry(m_SasUri))
                    ));

                    var assetUploadDetails = uploadQueueStatus.Element("AssetUploadDetails");

                    if (assetUploadDetails != null)
                    {
                        foreach (var item in m_AssetItemsToUpload)
                        {
                            assetUploadDetails.Add(
                                new XElement("Asset",
                                    new XAttribute("Guid", item.Asset.AssetGuid),
                                    new XAttribute("Type", item.Asset.Type),
                                    new XAttribute("IsPriority", item.IsPriority),
                                    new XAttribute("State", item.State),
                                    new XAttribute("LastAttemptUtc", item.LastAttemptUtc),
                                    new XAttribute("StartDateUtc", item.Asset.StartDateUtc),
                                    new XAttribute("EndDateUtc", item.Asset.EndDateUtc),
                                    Path.GetFileName((item.Asset as IAssetFile)?.Path ?? string.Empty)
                            ));
                        }
                    }
                }

                return uploadQueueStatus.ToString();
            }
        }
    }
}
