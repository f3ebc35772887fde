/*
 * Connects the Altetix asset workflow to the platform service lifecycle. AltetixAssetService waits
 * for the board-start event, builds one AltetixAssetsArchiver from platform singletons and
 * registers it with the asset archiver service. Shutdown unregisters and then disposes that
 * archiver. The archiver stays idle until Initialize creates its store and workflow, and it then
 * forwards each IAssetArchive call to that workflow, looked up under a lock. Dispose detaches the
 * workflow, so later calls either throw or are ignored, and recovery state reported by the
 * workflow flows back through a callback that sets the service health check.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.VideoArchive;
using Ion.Services.AssetArchiver.Common;
using Ion.Services.AssetArchiver.Common.Archive;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media;
using Ion.Services.Media.SnapshotRecorder;
using Ion.Services.AssetArchiver.AltetixAssetsGenerator;

namespace Ion.Services.AssetArchiver.AltetixAssetsArchiver
{
	/// <summary>
	/// Holds its dependencies until Initialize runs; m_Workflow is null both before Initialize and
	/// after Dispose, and GetWorkflowOrDefault treats the two cases the same way.
	/// </summary>
	public sealed class AltetixAssetsArchiver : IAssetArchive
	{
		internal AltetixAssetsArchiver(
			ILogger logger,
			IEventManager eventManager,
			IArchiveIndex videoArchiveIndex,
			ISnapshotIndex snapshotIndex,
			IServiceManager serviceManager,
			ISystemService systemService,
			IGpsManager gpsManager,
			IVideoInputManager videoInputManager,
			Action<bool> recoveryStateChanged)
		{
			m_Logger = logger;
			m_EventManager = eventManager;
			m_VideoArchiveIndex = videoArchiveIndex;
			m_SnapshotIndex = snapshotIndex;
			m_ServiceManager = serviceManager;
			m_SystemService = systemService;
			m_GpsManager = gpsManager;
			m_VideoInputManager = videoInputManager;
			m_RecoveryStateChanged = recoveryStateChanged;
		}

		/// <summary>
		/// Before Initialize m_Store is null, so this yields an empty sequence instead of throwing.
		/// </summary>
		public IEnumerable<string> StoragePaths => m_Store?.StoragePaths ?? Enumerable.Empty<string>();

		/// <summary>
		/// Notifications such as this one and RequestRecovery are dropped silently when there is no
		/// live workflow, while the command methods throw ObjectDisposedException.
		/// </summary>
		public void ClipRemoved(string clipFullPath) => GetWorkflowOrDefault()?.NotifyClipRemoved(clipFullPath);

		public void RebuildArchiveIndex() => GetWorkflowOrThrow().RebuildArchiveIndex();

		public void DeleteSpanAsset(Guid sessionGuid) => GetWorkflowOrThrow().DeleteSpanAsset(sessionGuid);

		public void DeleteAsset(Guid assetGuid, Guid sessionGuid) => GetWorkflowOrThrow().DeleteAsset(assetGuid, sessionGuid);

		public void RequestRecovery() => GetWorkflowOrDefault()?.RequestRecovery();

		public void Initialize(IAssetArchiveIndexHandle indexHandle, string drivePath)
		{
			if (indexHandle == null) throw new ArgumentNullException(nameof(indexHandle));

			// Only the internal index type is accepted, because the workflow needs
			// IAssetArchiveIndex while the store takes the plain handle.
			var indexAccess = indexHandle as IAssetArchiveIndex;
			if (indexAccess == null)
			{
				throw new ArgumentException("Altetix assets require the internal asset archive index.", nameof(indexHandle));
			}

			AltetixAssetWorkflow workflow;
			lock (m_StateLock)
			{
				// Initialize can succeed only once: a second call, or any call after Dispose,
				// throws, so the store and workflow are never replaced.
				if (m_Workflow != null || m_Disposed) throw new InvalidOperationException("Altetix asset archive cannot be initialized in its current state.");
				m_Store = new AltetixAssetStore(m_Logger, indexHandle, drivePath);
				workflow = new AltetixAssetWorkflow(
					m_Logger,
					m_EventManager,
					indexAccess,
					m_VideoArchiveIndex,
					m_SnapshotIndex,
					m_Store,
					m_ServiceManager,
					m_SystemService,
					m_GpsManager,
					m_VideoInputManager,
					m_RecoveryStateChanged);
				m_Workflow = workflow;
			}

			// Start is called after the lock is released, so m_StateLock is not held while the
			// workflow starts; m_Workflow is already published, and other callers can reach it
			// during startup.
			workflow.Start();
		}

		public void StorageRebase(string oldRootPath, string newRootPath)
		{
			GetWorkflowOrThrow().StorageRebase(newRootPath);
		}

		public void SuspendStorage()
		{
			GetWorkflowOrThrow().SuspendStorage();
		}

		public void ResumeStorage()
		{
			GetWorkflowOrThrow().ResumeStorage();
		}

		public void Dispose()
		{
			AltetixAssetWorkflow workflow;
			lock (m_StateLock)
			{
				// Only the first call takes the workflow. It is cleared under the lock and
				// disposed outside it, so concurrent callers see null at once.
				if (m_Disposed) return;
				m_Disposed = true;
				workflow = m_Workflow;
				m_Workflow = null;
			}

			workflow?.Dispose();
		}

		AltetixAssetWorkflow GetWorkflowOrDefault()
		{
			lock (m_StateLock)
			{
				return m_Disposed ? null : m_Workflow;
			}
		}

		AltetixAssetWorkflow GetWorkflowOrThrow()
		{
			// This also throws ObjectDisposedException before Initialize, since m_Workflow is
			// still null then.
			return GetWorkflowOrDefault() ?? throw new ObjectDisposedException(nameof(AltetixAssetsArchiver));
		}

		readonly ILogger m_Logger;
		readonly IEventManager m_EventManager;
		readonly IArchiveIndex m_VideoArchiveIndex;
		readonly ISnapshotIndex m_SnapshotIndex;
		readonly IServiceManager m_ServiceManager;
		readonly ISystemService m_SystemService;
		readonly IGpsManager m_GpsManager;
		readonly IVideoInputManager m_VideoInputManager;
		readonly Action<bool> m_RecoveryStateChanged;
		AltetixAssetWorkflow m_Workflow;
		AltetixAssetStore m_Store;
		readonly object m_StateLock = new object();
		bool m_Disposed;
	}

	[DisplayName("Altetix Asset Service")]
	[Description("Altetix asset generation and recovery")]
	[ServiceIdentifier("AltetixAssetService")]
	[ServiceCategory("A8E4CFBB-88F2-4C3D-A9E7-3378C0E9F5A3")]
	[ServiceVersion("1.0")]
	[HealthCheck("AltetixAssetService", "Altetix Asset Service", "internalservice", "Internal Services", HealthCheckState.unknown)]
	public sealed class AltetixAssetService : BaseService, IEventSubscribers
	{
		public AltetixAssetService()
			: base("altetixassets", true)
		{
		}

		public override bool Validate()
		{
			return true;
		}

		IEnumerator<EventSubscriberAttribute> IEventSubscribers.GetEventSubscribers()
		{
			return new List<EventSubscriberAttribute>
			{
				new EventSubscriberAttribute("System/BoardStarted", OnCpuStart)
			}.GetEnumerator();
		}

		/// <summary>
		/// The archiver is created at most once per service lifetime: the handler returns if an
		/// archiver already exists or Shutdown has run. It is created and registered while m_Lock
		/// is held, so a concurrent Shutdown sees either nothing or both fields set.
		/// </summary>
		void OnCpuStart(object sender, string topicName, EventArgs args)
		{
			try
			{
				lock (m_Lock)
				{
					if (m_Stopped || m_Archive != null)
					{
						return;
					}

					var serviceManager = ServiceManager.GetInstance();
					// A missing asset archiver service is fatal here, while the system and video
					// input services are fetched with as and may be null.
					m_AssetArchiverService = serviceManager.GetService<IAssetArchiverService>()
						?? throw new InvalidOperationException("Asset archiver service is unavailable.");
					var videoArchiveIndex = VideoArchiveIndex.GetInstance();
					var snapshotIndex = SnapshotIndex.GetInstance();
					var systemService = serviceManager.GetService("SystemService") as ISystemService;
					var videoInputManager = serviceManager.GetService("VideoInputManagerService") as IVideoInputManager;
					m_Archive = new AltetixAssetsArchiver(
						m_Logger,
						EventManager.GetInstance(),
						videoArchiveIndex,
						snapshotIndex,
						serviceManager,
						systemService,
						GpsManager.GetInstance(),
						videoInputManager,
						OnRecoveryStateChanged);
					m_AssetArchiverService.Register(m_Archive);
				}
			}
			catch (Exception ex)
			{
				// Any failure, including one from Register, ends in Shutdown, which sets m_Stopped
				// so later board-start events return early, unregisters and disposes whatever was
				// stored, and then the health check is marked critical.
				m_Logger.Log(
					TraceModule.TRACE_ASSETARCHIVER,
					TraceLevel.Critical,
					"AltetixAssetService::OnCpuStart: initialization failed: " + ex);
				Shutdown();
				HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
				HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.unknown);
			}
		}

		void OnRecoveryStateChanged(bool degraded)
		{
			lock (m_Lock)
			{
				// After Shutdown, late callbacks from the workflow must not overwrite the health
				// state. The lock only guards the read of m_Stopped, and the health update itself
				// runs outside it.
				if (m_Stopped) return;
			}

			HealthCheckManager.GetInstance()[Description.Identifier] =
				degraded ? HealthCheckState.degraded : HealthCheckState.healthy;
		}

		public override void Shutdown()
		{
			AltetixAssetsArchiver archive;
			IAssetArchiverService service;
			lock (m_Lock)
			{
				// State is swapped out under the lock and torn down outside it. Unregister is
				// called before Dispose, so the archive is disposed only after it has been
				// unregistered.
				m_Stopped = true;
				archive = m_Archive;
				service = m_AssetArchiverService;
				m_Archive = null;
				m_AssetArchiverService = null;
			}

			try
			{
				if (archive != null && service != null)
				{
					service.Unregister(archive);
				}
				archive?.Dispose();
			}
			finally
			{
				// base.Shutdown runs even if Unregister or Dispose throws.
				base.Shutdown();
			}
		}

		IAssetArchiverService m_AssetArchiverService;
		AltetixAssetsArchiver m_Archive;
		bool m_Stopped;
		readonly object m_Lock = new object();
	}
}
