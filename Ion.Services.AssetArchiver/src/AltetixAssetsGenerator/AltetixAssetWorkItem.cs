/*
 * Wraps each unit of Altetix asset work as a deferred delegate with a Kind, so it can be queued
 * and later run against an AltetixAssetOperations and an AltetixAssetStore. Static factories
 * capture their arguments in closures and choose the Kind. Event items, meaning session, clip and
 * snapshot changes, carry no completion. Deletes and storage commands (rebuild, suspend, resume,
 * rebase) create a TaskCompletionSource that a caller can wait on. Execute only runs the delegate
 * and never touches Completion itself.
 */
using System;
using System.Threading.Tasks;
using Ion.Services.AssetArchiver.AltetixAssetsArchiver;

namespace Ion.Services.AssetArchiver.AltetixAssetsGenerator
{
	internal sealed class AltetixAssetWorkItem
	{
		readonly Action<AltetixAssetOperations, AltetixAssetStore> m_Execute;

		AltetixAssetWorkItem(AltetixAssetWorkKind kind, Action<AltetixAssetOperations, AltetixAssetStore> execute, bool requiresCompletion = false)
		{
			Kind = kind;
			m_Execute = execute;
			// RunContinuationsAsynchronously stops code that awaits Completion from running inline
			// on the thread that sets its result.
			Completion = requiresCompletion ? new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously) : null;
		}

		public AltetixAssetWorkKind Kind { get; }
		public TaskCompletionSource<bool> Completion { get; }
		public bool RequiresCompletion => Completion != null;

		/// <summary>
		/// Exceptions from the delegate propagate to whoever calls Execute.
		/// </summary>
		public void Execute(AltetixAssetOperations operations, AltetixAssetStore store)
		{
			m_Execute(operations, store);
		}

		/// <summary>
		/// Only the five session kinds are accepted, and any other kind throws
		/// ArgumentOutOfRangeException. SessionCompleted is routed to
		/// ReconcileCompletedVideoSession, not to a method named after the kind.
		/// </summary>
		public static AltetixAssetWorkItem SessionEvent(AltetixAssetWorkKind kind, Guid sessionId)
		{
			switch (kind)
			{
				case AltetixAssetWorkKind.VideoSessionStarted:
					return CreateSessionEvent(kind, sessionId, (operations, id) =>
					{
						operations.VideoSessionStarted(id);
					});

				case AltetixAssetWorkKind.VideoSessionEnded:
					return CreateSessionEvent(kind, sessionId, (operations, id) =>
					{
						operations.VideoSessionEnded(id);
					});

				case AltetixAssetWorkKind.SessionCompleted:
					return CreateSessionEvent(kind, sessionId, (operations, id) =>
					{
						operations.ReconcileCompletedVideoSession(id);
					});

				case AltetixAssetWorkKind.SnapshotSessionStarted:
					return CreateSessionEvent(kind, sessionId, (operations, id) =>
					{
						operations.SnapshotSessionStarted(id);
					});

				case AltetixAssetWorkKind.SnapshotSessionEnded:
					return CreateSessionEvent(kind, sessionId, (operations, id) =>
					{
						operations.SnapshotSessionEnded(id);
					});

				default:
					throw new ArgumentOutOfRangeException(nameof(kind));
			}
		}

		/// <summary>
		/// Arguments are captured when the item is created and used when it runs, and this delegate
		/// works only through operations.
		/// </summary>
		public static AltetixAssetWorkItem ClipArchived(
			Guid sessionId,
			string input,
			string sourcePath,
			DateTime startTimeUtc,
			DateTime endTimeUtc)
		{
			return new AltetixAssetWorkItem(
				AltetixAssetWorkKind.ClipArchived,
				(operations, store) => operations.ClipArchived(sessionId, input, sourcePath, startTimeUtc, endTimeUtc));
		}

		/// <summary>
		/// Clip and snapshot removal both call RemoveSource and differ only in Kind.
		/// </summary>
		public static AltetixAssetWorkItem ClipRemoved(string sourcePath)
		{
			return Remove(AltetixAssetWorkKind.ClipRemoved, sourcePath);
		}

		public static AltetixAssetWorkItem SnapshotArchived(
			string input,
			string sourcePath,
			DateTime timestampUtc,
			bool isEndOfSession)
		{
			return new AltetixAssetWorkItem(
				AltetixAssetWorkKind.SnapshotArchived,
				(operations, store) => operations.SnapshotArchived(input, sourcePath, timestampUtc, isEndOfSession));
		}

		public static AltetixAssetWorkItem SnapshotRemoved(string sourcePath)
		{
			return Remove(AltetixAssetWorkKind.SnapshotRemoved, sourcePath);
		}

		/// <summary>
		/// Delete items require completion, so a caller can wait until the operation has run on the
		/// queue.
		/// </summary>
		public static AltetixAssetWorkItem DeleteSpanAsset(Guid sessionId)
		{
			return new AltetixAssetWorkItem(
				AltetixAssetWorkKind.DeleteSpanAsset,
				(operations, store) => operations.DeleteSpanAsset(sessionId),
				requiresCompletion: true);
		}

		public static AltetixAssetWorkItem DeleteAsset(Guid assetId, Guid sessionId)
		{
			return new AltetixAssetWorkItem(
				AltetixAssetWorkKind.DeleteAsset,
				(operations, store) => operations.DeleteAsset(assetId, sessionId),
				requiresCompletion: true);
		}

		/// <summary>
		/// Storage commands act on the store directly and do not use operations.
		/// </summary>
		public static AltetixAssetWorkItem RebuildArchiveIndex()
		{
			return new AltetixAssetWorkItem(AltetixAssetWorkKind.RebuildArchiveIndex, (operations, store) => store.RebuildArchiveIndex(), requiresCompletion: true);
		}

		public static AltetixAssetWorkItem SuspendStorage()
		{
			return new AltetixAssetWorkItem(AltetixAssetWorkKind.SuspendStorage, (operations, store) => store.SuspendStorage(), requiresCompletion: true);
		}

		public static AltetixAssetWorkItem ResumeStorage()
		{
			return new AltetixAssetWorkItem(AltetixAssetWorkKind.ResumeStorage, (operations, store) => store.ResumeStorage(), requiresCompletion: true);
		}

		public static AltetixAssetWorkItem StorageRebase(string newRootPath)
		{
			return new AltetixAssetWorkItem(AltetixAssetWorkKind.StorageRebase, (operations, store) => store.StorageRebase(newRootPath), requiresCompletion: true);
		}

		/// <summary>
		/// Binds the session ID, so the stored delegate has the (operations, store) shape that
		/// Execute expects.
		/// </summary>
		static AltetixAssetWorkItem CreateSessionEvent(
			AltetixAssetWorkKind kind,
			Guid sessionId,
			Action<AltetixAssetOperations, Guid> execute)
		{
			return new AltetixAssetWorkItem(kind, (operations, store) => execute(operations, sessionId));
		}

		static AltetixAssetWorkItem Remove(AltetixAssetWorkKind kind, string sourcePath)
		{
			return new AltetixAssetWorkItem(kind, (operations, store) => operations.RemoveSource(sourcePath));
		}
	}
}
