/*
 * A hosted service that ties the GARSAVIK asset generator and archiver into three system events.
 * On the board-start event it builds an archiver, registers it with the asset archiver service and
 * creates the generator around it. Once the generator exists and archive storage is reported
 * initialized, whichever of those happens second starts the generator's startup recovery. Recorder
 * clip events are checked, then held in a list under a lock until recovery completes with a true
 * result, and only then passed to the generator. Shutdown detaches the generator under the same
 * lock before unregistering the archiver and disposing the generator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.VideoArchive;
using Ion.Services.AssetArchiver.Common;
using Ion.Services.Core.Common;
using Ion.Services.ThirdParties.Garsavik.GarsavikAssetsArchiver;
using Ion.Services.ThirdParties.Garsavik.GarsavikAssetsGenerator;
using Ion.Services.ThirdParties.Data;

namespace Ion.Services.ThirdParties.Garsavik
{
    [DisplayName("GARSAVIK BWC Service")]
    [Description("GARSAVIK BWC Service")]
    [ServiceIdentifier("GarsavikBwcService")]
    [ServiceCategory("8F3A2B91-4C5D-4E2A-9B7F-1A3D5E7C9F21")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.ThirdParties.GarsavikBwcConfiguration, Ion.Services.ThirdParties")]
    [HealthCheck("GarsavikBwcService", "GARSAVIK BWC Service", "internalservice", "Internal Services", HealthCheckState.unknown)]
    public class GarsavikBwcService : BaseService, IEventSubscribers
    {
        private GarsavikSpanAssetsGenerator m_GarsavikAssetsGenerator;
        private IAssetArchiverService m_AssetArchiverService;
        private GarsavikAssetsArchiver.GarsavikAssetsArchiver m_GarsavikAssetsArchiver;
        /// <summary>
        /// Volatile because it is set by the storage event and read without the lock during
        /// initialization, which may run on another event thread.
        /// </summary>
        private volatile bool m_IsArchiveStorageInitialized;
        /// <summary>
        /// Read and written only under the event holder lock. It stays false until startup recovery
        /// succeeds, and while it is false incoming clip events are queued instead of dispatched.
        /// </summary>
        private bool m_IsGeneratorEventDispatchEnabled;
        private readonly object m_GarsavikAssetsGeneratorEventHolderLock = new object();
        /// <summary>
        /// Holds clip events received before recovery has finished, in arrival order. It is guarded
        /// by the lock object above.
        /// </summary>
        private readonly List<EventManagerArgs> m_GarsavikAssetsGeneratorEventHolder = new List<EventManagerArgs>();

        public GarsavikBwcService()
            : base("iprobwc", true)
        {
        }

        /// <summary>
        /// Creates the service database from the embedded configuration resource and then loads the
        /// typed configuration. Any exception marks health critical with invalid_data_format and
        /// returns false.
        /// </summary>
        public override bool InitializeDatabase()
        {
            try
            {
                this.CreateDatabase(new string[]
                {
                    "GarsavikBwcServiceConfiguration.xml"
                },
                new string[]
                {
                    "GarsavikBwcServiceConfiguration"
                },
                Resource.ResourceManager);

            this.m_Configuration = Ion.Framework.Service.Configuration.Retrieve("GarsavikBwcService", this.GetType().Name, typeof(GarsavikBwcServiceConfiguration), false);
        }
            catch (Exception ex)
            {
                this.m_Logger.Log(TraceModule.IONIX, ex);
                HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(this.Description.Identifier, HealthCheckErrorCode.invalid_data_format);
                return false;
            }
            return true;
        }

        public override bool Initialize()
        {
            if (!base.Initialize())
            {
                HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(this.Description.Identifier, HealthCheckErrorCode.invalid_data_format);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Swapping the generator out and clearing the queue under the lock ensures that later clip
        /// events find a null generator. With storage already initialized, such events are still
        /// appended to the cleared queue, but no recovery runs afterwards to release them. The
        /// captured generator is disposed last, after the base shutdown and after the archiver is
        /// unregistered.
        /// </summary>
        public override void Shutdown()
        {
            GarsavikSpanAssetsGenerator generator;
            lock (m_GarsavikAssetsGeneratorEventHolderLock)
            {
                generator = m_GarsavikAssetsGenerator;
                m_GarsavikAssetsGenerator = null;
                m_GarsavikAssetsGeneratorEventHolder.Clear();
            }

            base.Shutdown();

            m_AssetArchiverService?.Unregister(m_GarsavikAssetsArchiver);
            m_GarsavikAssetsArchiver = null;

            generator?.Dispose();
        }

        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Maps each topic to its handler. The board-start handler builds the generator, the
        /// storage handler triggers recovery, and the clip handler feeds the queue or the
        /// generator.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            List<EventSubscriberAttribute> subscribers = new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute("System/BoardStarted", OnCpuStart),
                new EventSubscriberAttribute("System/ArchiveStorageInitialized", OnArchiveStorageInitialized),
                new EventSubscriberAttribute("System/RecorderClipUpdated", OnRecorderClipUpdated),
            };

            return subscribers.GetEnumerator();
        }

        private void OnCpuStart(object sender, string topicName, EventArgs e)
        {
            ProfilerHelper.Start("OnCpuStart", "GarsavikBwcService");

            InitializeGarsavikAssetsGeneratorAndArchiver();

            ProfilerHelper.Stop("OnCpuStart", "GarsavikBwcService");
        }

        private void OnArchiveStorageInitialized(object sender, string topicName, EventArgs e)
        {
            try
            {
                // The flag is set before recovery starts, so a generator created later sees it and
                // starts recovery itself. If the generator is still null here,
                // StartStartupRecovery does nothing.
                m_IsArchiveStorageInitialized = true;
                StartStartupRecovery();
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.IONIX, TraceLevel.Error, string.Format("GarsavikBwcService::OnArchiveStorageInitialized: failed to start GARSAVIK workspace recovery: {0}", exception));
            }
        }

        /// <summary>
        /// Filters recorder clip events before queuing or dispatching them. If e is not
        /// EventManagerArgs, the cast yields null and the indexer access throws; the catch below
        /// logs it.
        /// </summary>
        private void OnRecorderClipUpdated(object sender, string topicName, EventArgs e)
        {
            try
            {
                EventManagerArgs recorderClipEventArgs = e as EventManagerArgs;
                string archiveStatus = recorderClipEventArgs[EventArgsNames.ActionArchive] as string;

                switch (archiveStatus)
                {
                    case "archived":
                        // An archived clip must carry the clip, the repaired flag and the video
                        // time range. If any of them is missing, the event is logged with its key
                        // list and dropped.
                        if (!recorderClipEventArgs.Args.ContainsKey(EventArgsNames.Clip) || !recorderClipEventArgs.Args.ContainsKey(EventArgsNames.HasBeenRepaired) || !recorderClipEventArgs.Args.ContainsKey(EventArgsNames.VideoTimeRange))
                        {
                            m_Logger.Log(TraceModule.IONIX, TraceLevel.Error, "GarsavikAssetsGenerator::OnAsfFileUpdated: one or more arguments were not found inside the argument list " + string.Join(",", recorderClipEventArgs.Args.Keys.Select(o => o.ToString()).ToArray()));
                            return;
                        }
                        break;
                    // A removed clip is only forwarded when a session id is present; otherwise it
                    // is logged as a warning and dropped.
                    case "removed":
                        if (!recorderClipEventArgs.Args.ContainsKey(Ion.Framework.EventArgsNames.SessionId))
                        {
                            m_Logger.Log(TraceModule.IONIX, TraceLevel.Warning, "GarsavikAssetsGenerator::OnAsfFileUpdated: removed clip event has no attributable session inside the argument list " + string.Join(",", recorderClipEventArgs.Args.Keys.Select(o => o.ToString()).ToArray()));
                            return;
                        }
                        break;
                    // Any other archive status, including null, is ignored without logging.
                    default:
                        return;
                }

                // Only archived and removed events that passed the argument checks reach this
                // point.
                DispatchOrQueueGeneratorEvent(recorderClipEventArgs);
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.IONIX, TraceLevel.Error, string.Format("exception occured during the asf file close event handling: {0}", exception));
            }
        }

        /// <summary>
        /// Errors anywhere in setup are logged and swallowed, which can leave the archiver
        /// registered while the generator field is still null.
        /// </summary>
        private void InitializeGarsavikAssetsGeneratorAndArchiver()
        {
            try
            {
                IonLogger.GetInstance().Log(TraceModule.IONIX, TraceLevel.Info, "Create the GARSAVIK Assets Generator");

                var serviceManager = ServiceManager.GetInstance();

                var metadataRecorderService = serviceManager.GetService("MetadataRecorderService") as IMetadataRecorderService;
                var systemService = serviceManager.GetService("SystemService") as ISystemService;

                IArchiveIndex archiveIndex = VideoArchiveIndex.GetInstance();
                IStorageManager storageService = StorageManager.GetInstance();
                IEventManager eventService = EventManager.GetInstance();

                m_AssetArchiverService = serviceManager.GetService<IAssetArchiverService>();

                var userCertificateManager = Ion.Common.CertManager.GetUserCertificateManager();

                m_GarsavikAssetsArchiver =  new GarsavikAssetsArchiver.GarsavikAssetsArchiver(m_Logger, archiveIndex, systemService);
                // The archiver is registered before the generator is built, and the same archiver
                // instance is handed to the generator through the services bundle.
                m_AssetArchiverService.Register(m_GarsavikAssetsArchiver);

                var assetGeneratorServices = new GarsavikSpanAssetsGeneratorServices(serviceManager, m_Logger, metadataRecorderService, systemService, archiveIndex, storageService, eventService, m_GarsavikAssetsArchiver, userCertificateManager);

                m_GarsavikAssetsGenerator = new GarsavikSpanAssetsGenerator(assetGeneratorServices);
                // Covers the order in which storage initialization arrived before board start. In
                // the opposite order, the storage handler starts recovery.
                if (m_IsArchiveStorageInitialized)
                {
                    StartStartupRecovery();
                }            
            }
            catch (Exception exception)
            {
                IonLogger.GetInstance().Log(TraceModule.IONIX, TraceLevel.Error, string.Format("Issue while initializing the GARSAVIK Asset Generator: {0}", exception));
            }
        }

        /// <summary>
        /// Recovery is started on the generator and returns a task whose boolean result gates the
        /// release of queued events. Because of OnlyOnRanToCompletion, a faulted or cancelled
        /// recovery never releases them, and a false result leaves them queued as well.
        /// </summary>
        private void StartStartupRecovery()
        {
            m_GarsavikAssetsGenerator?
                .OnArchiveStorageInitialized()
                .ContinueWith(
                    recovery =>
                    {
                        if (recovery.Result)
                        {
                            ReleaseQueuedGeneratorEvents();
                        }
                    },
                    System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Enables direct dispatch and takes a snapshot of the queue in one locked step. Events
        /// that arrive after this go straight to the generator, and the snapshot is dispatched
        /// outside the lock.
        /// </summary>
        private void ReleaseQueuedGeneratorEvents()
        {
            GarsavikSpanAssetsGenerator generator;
            List<EventManagerArgs> events;
            lock (m_GarsavikAssetsGeneratorEventHolderLock)
            {
                generator = m_GarsavikAssetsGenerator;
                m_IsGeneratorEventDispatchEnabled = true;
                events = new List<EventManagerArgs>(m_GarsavikAssetsGeneratorEventHolder);
                m_GarsavikAssetsGeneratorEventHolder.Clear();
            }

            // A null generator here means shutdown has already detached it. The snapshot is then
            // dropped, although the dispatch flag stays set.
            if (generator == null)
            {
                return;
            }

            m_Logger.Log(TraceModule.IONIX, TraceLevel.Info, string.Format("GarsavikBwcService::ReleaseQueuedGeneratorEvents: GARSAVIK startup recovery completed, releasing {0} queued recorder event(s)", events.Count));
            foreach (EventManagerArgs recorderClipEventArgs in events)
            {
                DispatchGeneratorEvent(generator, recorderClipEventArgs);
            }
        }

        /// <summary>
        /// Decides under the lock whether to drop, queue or dispatch. For example, with no
        /// generator and storage not yet initialized, the event is dropped. With no generator but
        /// storage initialized, or with a generator whose recovery has not succeeded, the event is
        /// queued.
        /// </summary>
        private void DispatchOrQueueGeneratorEvent(EventManagerArgs args)
        {
            GarsavikSpanAssetsGenerator generator;
            lock (m_GarsavikAssetsGeneratorEventHolderLock)
            {
                generator = m_GarsavikAssetsGenerator;
                if (generator == null)
                {
                    if (m_IsArchiveStorageInitialized)
                    {
                        m_GarsavikAssetsGeneratorEventHolder.Add(args);
                    }
                    return;
                }

                if (!m_IsGeneratorEventDispatchEnabled)
                {
                    m_GarsavikAssetsGeneratorEventHolder.Add(args);
                    return;
                }
            }

            // Dispatch happens outside the lock, so a slow generator call does not block other
            // events from being queued.
            DispatchGeneratorEvent(generator, args);
        }

        /// <summary>
        /// Routes by archive status. "archived" goes to the update follow-up and everything else
        /// goes to the removed follow-up, which matches the two statuses that pass the earlier
        /// filter.
        /// </summary>
        private static void DispatchGeneratorEvent(GarsavikSpanAssetsGenerator generator, EventManagerArgs args)
        {
            string archiveStatus = args[EventArgsNames.ActionArchive] as string;
            if (archiveStatus == "archived")
            {
                generator.OnRecorderClipUpdatedEventFollowUp(args);
            }
            else
            {
                generator.OnRecorderClipRemovedEventFollowUp(args);
            }
        }
    }
}
