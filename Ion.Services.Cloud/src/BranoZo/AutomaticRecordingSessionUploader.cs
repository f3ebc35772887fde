/*
 * Uploads finished recording sessions from the local video archive to cloud blob storage, and
 * answers cloud commands that list sessions or return sessions to sync. A finished session is
 * first queued for a new-session notification and then queued for upload. Two background loops
 * drain these channels, and a status map keyed by session id moves each session from PendingNotify
 * to Notifying, PendingUpload and Uploading, then drops it once the upload ends. An upload asks
 * the cloud which files are missing and for a SAS URI, then streams each missing file in 4 MiB
 * blocks, skips blocks already staged, and commits the block list. Init must run first: the notify
 * loop runs from Init until Shutdown, while the upload loop runs only while the settings and the
 * cellular plan allow it.
 */
using Azure;
using Azure.Storage.Blobs.Models;
using Azure.Storage.Blobs.Specialized;
using Ion.Cloud.Client.Capabilities;
using Ion.Cloud.Client.Capabilities.CommandEvent;
using Ion.Cloud.Client.Extensions;
using Ion.Cloud.Client.Capabilities.CommandEvent.System.Media.Recording;
using Ion.Cloud.Client.Capabilities.Properties.System.Media.Recording;
using Ion.Cloud.Client.Device;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using TraceLevel = Ion.Framework.Logging.TraceLevel;
using Ion.Framework.VideoArchive;
using Ion.Services.Core.Cellular;
using Ion.Services.Media;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace Ion.Services.Cloud.BranoZo
{
	/// <summary>
	/// Upload start and stop are serialized by m_ManageUploadProcessLock. State shared between the
	/// loops and the command callbacks lives in the concurrent dictionaries and channels.
	/// </summary>
	internal class AutomaticRecordingSessionUploader : AutomaticUploader
	{
		/// <summary>
		/// Group 2 is the shortest prefix that ends in a colon, and group 3 is the run of non-colon
		/// characters after it. For "cam:abc:x", group 3 is "abc" and group 1 is "cam:abc".
		/// ExtractCloudVideoSourceId chooses between groups 1 and 3.
		/// </summary>
		private static readonly Regex s_CloudVideoSourceIdRegex = new Regex("(^(.+?:)([^:]+))", RegexOptions.Compiled);

		private readonly SystemMediaRecordingSettingsV1Capability m_Capability = new SystemMediaRecordingSettingsV1Capability();
		/// <summary>
		/// Number of archive sessions per GetAllRecordingSessions response message. A reply with 25
		/// sessions goes out as three messages of 10, 10 and 5.
		/// </summary>
		private readonly int m_GetAllRecordingsessionsBatchSize = 10;
		private readonly GetAllRecordingSessionsCommand m_GetAllRecordingsessionsCommand = new GetAllRecordingSessionsCommand();
		private readonly NewRecordingSessionCommand m_NewRecordingSessionCommand = new NewRecordingSessionCommand();
		/// <summary>
		/// Lets only one GetAllRecordingsessionsRequest at a time cancel, await and replace
		/// m_GetAllRecordingsessionsTask and its token source.
		/// </summary>
		private readonly SemaphoreSlim m_GetAllRecordingsessionsSemaphore = new SemaphoreSlim(1, 1);
		/// <summary>
		/// Guards m_IsUploading and the upload loop's start and stop, so ManageAutomaticUpload and
		/// Shutdown never overlap.
		/// </summary>
		private readonly object m_ManageUploadProcessLock = new object();
		/// <summary>
		/// Time limit for each cloud round trip. It covers the new-session notification send, and
		/// the upload request send together with the wait for its response.
		/// </summary>
		private readonly TimeSpan m_RequestUploadTimeout = TimeSpan.FromSeconds(15);
		/// <summary>
		/// Unbounded queues of (session id, cloud source id). Retries write back into the same
		/// queue they were read from, so a failed item goes to the back of the queue.
		/// </summary>
		private readonly Channel<(Guid sessionId, string sourceId)> m_SessionsToNotify = Channel.CreateUnbounded<(Guid sessionId, string sourceId)>();
		private readonly Channel<(Guid sessionId, string sourceId)> m_SessionsToUpload = Channel.CreateUnbounded<(Guid sessionId, string sourceId)>();
		private readonly SyncRecordingSessionsCommand m_SyncRecordingSessionsCommand = new SyncRecordingSessionsCommand();
		/// <summary>
		/// One entry per session being processed. Transitions use TryUpdate with the expected old
		/// status, so a stale or duplicate queue item fails the check and is dropped instead of
		/// being processed twice.
		/// </summary>
		private readonly ConcurrentDictionary<Guid, UploadStatus> m_UploadProcessStatus = new ConcurrentDictionary<Guid, UploadStatus>();
		private readonly UploadRecordingSessionCommand m_UploadRecordingSessionCommand = new UploadRecordingSessionCommand();
		private readonly UploadRecordingSessionProgressCommand m_UploadRecordingSessionProgressCommand = new UploadRecordingSessionProgressCommand();
		/// <summary>
		/// Upload requests waiting for their cloud response, keyed by request MessageId.
		/// UploadRecordingSessionResponse completes them by matching the response CorrelationId.
		/// </summary>
		private readonly ConcurrentDictionary<string, TaskCompletionSource<UploadRecordingSessionCommandResponseParam>> m_UploadRequestResponse =
			new ConcurrentDictionary<string, TaskCompletionSource<UploadRecordingSessionCommandResponseParam>>();
		/// <summary>
		/// Wait applied before re-queuing after a timeout or error. Re-queuing after cancellation
		/// uses no delay.
		/// </summary>
		private readonly TimeSpan m_UploadRetryDelay = TimeSpan.FromSeconds(30);
		/// <summary>
		/// A progress notification is sent only when at least this long has passed since the last
		/// one. A file that finishes faster still gets the final notification from UploadStream.
		/// </summary>
		private readonly TimeSpan m_ProgressNotificationMinInterval = TimeSpan.FromSeconds(20);
		/// <summary>
		/// The running GetAllRecordingSessions response, replaced under
		/// m_GetAllRecordingsessionsSemaphore each time a new request arrives.
		/// </summary>
		private Task m_GetAllRecordingsessionsTask = Task.CompletedTask;
		private CancellationTokenSource m_GetAllRecordingsessionsTokenSource = new CancellationTokenSource();
		private Task m_ProcessSessionsToNotifyTask = Task.CompletedTask;
		private CancellationTokenSource m_NotifyTokenSource = new CancellationTokenSource();
		private Task m_ProcessSessionsToUploadTask = Task.CompletedTask;

		/// <summary>
		/// True only when automatic upload is enabled by the desired settings and the current
		/// cellular plan allows recorded clips. With no plan, only the setting counts.
		/// </summary>
		private bool UploadAllowed => UploadEnabled && (CellularDataPlan.Current?.IsAllowedRecordedClip() ?? true);
		private bool UploadEnabled { get; set; } = false;

		/// <summary>
		/// Lists one "Video" entry per timeline range in timeline order, then at most one
		/// "Metadata" entry when a metadata session exists for the same id. A null session gives an
		/// empty list.
		/// </summary>
		private List<RecordingSessionFile> GetRecordingSessionFiles(VideoArchiveRecordingSession session)
		{
			if (session == null)
			{
				return new List<RecordingSessionFile>();
			}

			var files = session.Timeline.Select(tr => new RecordingSessionFile
			{
				StartedAt = tr.Start,
				EndedAt = tr.End,
				Name = tr.File,
				Type = "Video"
			}).ToList();

			if (m_MetadataSessionManager != null)
			{
				IMetadataRecorderSession metadataSession = m_MetadataSessionManager.GetSession(session.SessionId);
				if (metadataSession != null)
				{
					files.Add(new RecordingSessionFile
					{
						StartedAt = metadataSession.Start,
						EndedAt = metadataSession.End,
						Name = Path.GetFileName(metadataSession.MetadataFilePath),
						Type = "Metadata"
					});
				}
			}

			return files;
		}

		/// <summary>
		/// Wires the settings capability and the five commands into the device before starting the
		/// notify loop. Callbacks must be registered before work that can trigger responses begins.
		/// </summary>
		internal override void Init(BranoZoDevice branoZoDevice)
		{
			base.Init(branoZoDevice);

			m_Capability.Property.Desired.OnPropertyChanged += OnSystemMediaRecordingSettingsChanged;
			m_BranoZoDevice.AddCapability(m_Capability);

			m_GetAllRecordingsessionsCommand.OnRequestReceived = GetAllRecordingsessionsRequest;
			m_BranoZoDevice.AddCommand(m_GetAllRecordingsessionsCommand);

			m_SyncRecordingSessionsCommand.OnResponseReceive = SyncRecordingSessionsResponse;
			m_BranoZoDevice.AddCommand(m_SyncRecordingSessionsCommand);

			m_UploadRecordingSessionCommand.OnResponseReceive = UploadRecordingSessionResponse;
			m_BranoZoDevice.AddCommand(m_UploadRecordingSessionCommand);
			m_BranoZoDevice.AddCommand(m_UploadRecordingSessionProgressCommand);
			m_BranoZoDevice.AddCommand(m_NewRecordingSessionCommand);

			// The notify loop runs whatever the upload setting is. While upload is off, notified
			// sessions wait as PendingUpload in m_SessionsToUpload.
			m_NotifyTokenSource = new CancellationTokenSource();
			m_ProcessSessionsToNotifyTask = Task.Run(async () => await ProcessSessionsToNotify(m_NotifyTokenSource.Token));

			// Applies the current state. UploadEnabled starts false, so the upload loop starts
			// here only if the desired settings have already enabled it.
			ManageAutomaticUpload();
		}

		/// <summary>
		/// Makes the upload loop match UploadAllowed. It starts the loop when allowed and not
		/// running, stops it when not allowed and running, and does nothing otherwise or while
		/// m_BranoZoDevice is null.
		/// </summary>
		internal override void ManageAutomaticUpload()
		{
			lock(m_ManageUploadProcessLock)
			{
				if(m_BranoZoDevice != null)
				{
				if (UploadAllowed && !m_IsUploading)
				{
					StartAutomaticUpload();
					m_IsUploading = true;
					return;
				}

					if (!UploadAllowed && m_IsUploading)
						{
							// Blocks inside the lock until the upload loop has seen cancellation
							// and ended, so a following start cannot overlap it.
							StopAutomaticUpload().Wait();
							m_IsUploading = false;
						}
					}
			}
		}

		/// <summary>
		/// Queues a finished session for notification only if its archive source yields a cloud
		/// source id. TryAdd ignores a session already tracked in any status.
		/// </summary>
		internal void OnRecordingSessionCompleted(Guid guid)
		{
			if(m_BranoZoDevice != null)
			{
				var id = ExtractCloudVideoSourceId(m_VideoArchiveIndex.GetRecordingSession(guid).Source);
				if (id != null)
				{
			if (m_UploadProcessStatus.TryAdd(guid, UploadStatus.PendingNotify))
			{
						m_SessionsToNotify.Writer.WriteAsync((guid, id));
					}
				}
			}
		}

		private async Task ProcessSessionsToNotify(CancellationToken token)
		{
			while (!token.IsCancellationRequested)
			{
				// Cancellation of the loop token ends the loop. Any other error is logged and the
				// loop reads the next item, so one bad session does not stop the queue.
				try
				{
					await ProcessSessionNotificationAsync(token);
				}
				catch (OperationCanceledException) when (token.IsCancellationRequested)
				{
					break;
				}
				catch (Exception ex)
				{
					m_Logger.Log(TraceModule.Services, TraceLevel.Error, $"Unexpected error in ProcessSessionsToNotify: {ex}");
				}
			}
		}

		/// <summary>
		/// Handles one queued session. After a successful notify the session moves on to the upload
		/// queue; after a failure it goes back to the notify queue.
		/// </summary>
		private async Task ProcessSessionNotificationAsync(CancellationToken token)
		{
			// These stay empty if the read itself fails, for example on cancellation while
			// waiting. HandleRetryNotifyIfNeeded then re-queues nothing.
			Guid sessionId = Guid.Empty;
			string sourceId = string.Empty;

			try
			{
				(Guid Id, string SourceId) values = await m_SessionsToNotify.Reader.ReadAsync(token);
				sessionId = values.Id;
				sourceId = values.SourceId;

				// An item whose status is not PendingNotify throws here. The generic catch then
				// calls RetryNotifyRequest, which finds the status is not Notifying, logs a
				// warning and drops the item.
				if (!m_UploadProcessStatus.TryUpdate(sessionId, UploadStatus.Notifying, UploadStatus.PendingNotify))
				{
					throw new InvalidOperationException($"Failed to update status from PendingNotify to Notifying for session {sessionId}");
				}

				await NotifyNewRecordingSession(sessionId, sourceId, token);
				// The status is now Notifying, so ScheduleUploadRequest moves it to PendingUpload
				// and queues the upload.
				await ScheduleUploadRequest(sessionId, sourceId);
			}
			catch (OperationCanceledException) when (token.IsCancellationRequested)
			{
				// On shutdown the session being notified goes back to PendingNotify and is
				// re-queued with no delay. Rethrowing then ends the loop.
				await HandleRetryNotifyIfNeeded(sessionId, sourceId, TimeSpan.Zero, token);
				throw;
			}
			catch (TimeoutException timeoutEx)
			{
				m_Logger.Log(TraceModule.Services, TraceLevel.Warning, $"Notification timeout session {sessionId}: {timeoutEx.Message}");
				await HandleRetryNotifyIfNeeded(sessionId, sourceId, m_UploadRetryDelay, token);
			}
			catch (Exception ex)
			{
				m_Logger.Log(TraceModule.Services, TraceLevel.Error, $"Error notifying session {sessionId}: {ex.Message}");
				await HandleRetryNotifyIfNeeded(sessionId, sourceId, m_UploadRetryDelay, token);
			}
		}

		/// <summary>
		/// Skips the retry when no item was read, since the session id and source id are still at
		/// their initial empty values.
		/// </summary>
		private async Task HandleRetryNotifyIfNeeded(Guid sessionId, string sourceId, TimeSpan delay, CancellationToken token)
		{
			if (sessionId != Guid.Empty && !string.IsNullOrEmpty(sourceId))
			{
				await RetryNotifyRequest(sessionId, sourceId, delay, token);
			}
		}

		/// <summary>
		/// Same guard as HandleRetryNotifyIfNeeded, but for the upload queue.
		/// </summary>
		private async Task HandleRetryUploadIfNeeded(Guid sessionId, string sourceId, TimeSpan delay, CancellationToken token)
		{
			if (sessionId != Guid.Empty && !string.IsNullOrEmpty(sourceId))
			{
				await RetryUploadRequest(sessionId, sourceId, delay, token);
			}
		}

		/// <summary>
		/// Sends the session's id, cloud source id, times and file list. If the session has left
		/// the archive, the times are DateTime.MinValue and the file list is empty.
		/// </summary>
		private async Task NotifyNewRecordingSession(Guid sessionId, string sourceId, CancellationToken token = default)
		{
			m_Logger.Log(TraceModule.Services, TraceLevel.Debug, $"NotifyNewRecordingSession {sessionId}");

			var session = m_VideoArchiveIndex.GetRecordingSession(sessionId);

			var request = new CommandEventRequest<NewRecordingSessionRequestParam>
			{
				Data = new NewRecordingSessionRequestParam
				{
					UniqueId = sessionId.ToString(),
					SourceId = sourceId,
					StartedAt = session?.Start ?? DateTime.MinValue,
					EndedAt = session?.End ?? DateTime.MinValue,
					Files = GetRecordingSessionFiles(session)
				}
			};

			using CancellationTokenSource timeoutCts = new CancellationTokenSource(m_RequestUploadTimeout);
			using CancellationTokenSource linkedCts = CancellationTokenSource.CreateLinkedTokenSource(token, timeoutCts.Token);

			// Only the internal timeout becomes a TimeoutException, which the caller retries after
			// m_UploadRetryDelay. Cancellation by the caller's token passes through as
			// OperationCanceledException.
			try
			{
				await m_NewRecordingSessionCommand.SendRequest(request, linkedCts.Token);
			}
			catch (OperationCanceledException oce) when (timeoutCts.IsCancellationRequested)
			{
				throw new TimeoutException("NotifyNewRecordingSession Timeout", oce);
			}
		}

		/// <summary>
		/// Stops the upload loop, cancels the notify loop and waits for it to end, then removes the
		/// capability and commands and clears their callbacks. Stopping the loops first means no
		/// callback is cleared while a loop may still use it.
		/// </summary>
		public override void Shutdown()
		{
			lock (m_ManageUploadProcessLock)
			{
				if(m_BranoZoDevice != null)
				{
				if (m_IsUploading)
				{
					StopAutomaticUpload().Wait();
					m_IsUploading = false;
				}

				// The cancelled source is not replaced here; Init creates a fresh one before
				// restarting the notify loop.
				m_NotifyTokenSource.Cancel();
				HandleTaskCompletion(m_ProcessSessionsToNotifyTask).Wait();

					m_Capability.Property.Desired.OnPropertyChanged -= OnSystemMediaRecordingSettingsChanged;
					m_BranoZoDevice.RemoveCapability(m_Capability);

					m_BranoZoDevice.RemoveCommand(m_GetAllRecordingsessionsCommand);
					m_GetAllRecordingsessionsCommand.OnRequestReceived = null;

					m_BranoZoDevice.RemoveCommand(m_SyncRecordingSessionsCommand);
					m_SyncRecordingSessionsCommand.OnResponseReceive = null;

					m_BranoZoDevice.RemoveCommand(m_UploadRecordingSessionCommand);
					m_UploadRecordingSessionCommand.OnResponseReceive = null;
					m_BranoZoDevice.RemoveCommand(m_UploadRecordingSessionProgressCommand);
					m_BranoZoDevice.RemoveCommand(m_NewRecordingSessionCommand);

				base.Shutdown();
			}
		}
		}

		/// <summary>
		/// Disposes the token sources and the semaphore this class owns before the base disposal.
		/// </summary>
		protected override void DisposeCore()
		{
			m_GetAllRecordingsessionsSemaphore?.Dispose();
			m_GetAllRecordingsessionsTokenSource?.Dispose();
			m_NotifyTokenSource?.Dispose();
			m_CancellationTokenSource?.Dispose();
			base.DisposeCore();
		}

		/// <summary>
		/// Builds the upload request from the current archive session. If the session is gone, the
		/// times are DateTime.MaxValue and the file list is empty.
		/// </summary>
		private CommandEventRequest<UploadRecordingSessionCommandRequestParam> CreateUploadRequest(Guid sessionId, string sourceId)
		{
			var session = m_VideoArchiveIndex.GetRecordingSession(sessionId);
			return new CommandEventRequest<UploadRecordingSessionCommandRequestParam>
			{
				Data = new UploadRecordingSessionCommandRequestParam
				{
					UniqueId = sessionId.ToString(),
					SourceId = sourceId,
					StartedAt = session?.Start ?? DateTime.MaxValue,
					EndedAt = session?.End ?? DateTime.MaxValue,
					Files = GetRecordingSessionFiles(session)
				}
			};
		}

		/// <summary>
		/// Moves a session from Notifying to PendingUpload, or adds it as PendingUpload if
		/// untracked, as happens for sessions from a sync response. A session already in any other
		/// status is not queued again.
		/// </summary>
		private async Task ScheduleUploadRequest(Guid sessionId, string sourceId)
		{
			m_Logger.Log(TraceModule.Services, TraceLevel.Debug, $"ScheduleUploadRequest {sessionId}");

			if (m_UploadProcessStatus.TryUpdate(sessionId, UploadStatus.PendingUpload, UploadStatus.Notifying) ||
				m_UploadProcessStatus.TryAdd(sessionId, UploadStatus.PendingUpload))
			{
				await m_SessionsToUpload.Writer.WriteAsync((sessionId, sourceId));
			}
		}

		/// <summary>
		/// Runs under the semaphore. It cancels the previous listing response and waits for it,
		/// ignoring its errors, then disposes its token source and starts a new response. The
		/// listing that runs is always the one for the latest request.
		/// </summary>
		private async Task GetAllRecordingsessionsRequest(CommandEventRequest<GetAllRecordingSessionsRequestParam> request, CancellationToken token)
		{
			m_Logger.Log(TraceModule.Services, TraceLevel.Debug, "GetAllRecordingsessionsRequest");

			await m_GetAllRecordingsessionsSemaphore.WaitAsync();
			try
			{
				m_GetAllRecordingsessionsTokenSource.Cancel();
				try
				{
					await m_GetAllRecordingsessionsTask;
				}
				catch (Exception)
				{
				}

				m_GetAllRecordingsessionsTokenSource.Dispose();
				m_GetAllRecordingsessionsTokenSource = new CancellationTokenSource();
				m_GetAllRecordingsessionsTask = RespondToGetAllRecordingSessions(request.MessageId, m_GetAllRecordingsessionsTokenSource.Token);
			}
			finally
			{
				m_GetAllRecordingsessionsSemaphore.Release();
			}
		}

		/// <summary>
		/// Returns group 3 of the regex, or group 1 when group 3 is "0": "cam:abc" gives "abc",
		/// while "cam:0" gives "cam:0". It returns null for null, empty or non-matching input, and
		/// callers treat that as a session with no cloud source.
		/// </summary>
		private static string ExtractCloudVideoSourceId(string id)
		{
			if(!string.IsNullOrEmpty(id))
			{
				Match match = s_CloudVideoSourceIdRegex.Match(id);
				if(match.Success)
				{
					if (match.Groups[3].Value == "0")
					{
						return match.Groups[1].Value;
					}

					return match.Groups[3].Value;
				}
			}

			return null;
		}

		/// <summary>
		/// Echoes the desired AutomaticUploadEnabled value back as reported, then starts or stops
		/// the upload loop to match.
		/// </summary>
		private void OnSystemMediaRecordingSettingsChanged(SystemMediaRecordingSettingsV1Desired desiredProperty)
		{
			m_Capability.Property.Reported.AutomaticUploadEnabled = desiredProperty.AutomaticUploadEnabled;
			m_Capability.Property.RequestUpdateReported();

			UploadEnabled = desiredProperty.AutomaticUploadEnabled;
			ManageAutomaticUpload();
		}

		/// <summary>
		/// Same loop shape as ProcessSessionsToNotify, reading from m_SessionsToUpload.
		/// </summary>
		private async Task ProcessSessionsToUpload(CancellationToken token)
		{
			while (!token.IsCancellationRequested)
			{
				try
				{
					await ProcessSessionUploadAsync(token);
				}
				catch (OperationCanceledException) when (token.IsCancellationRequested)
				{
					break;
				}
				catch (Exception ex)
				{
					m_Logger.Log(TraceModule.Services, TraceLevel.Error, $"Unexpected error in ProcessSessionsToUpload: {ex}");
				}
			}
		}

		/// <summary>
		/// Handles one queued upload. On success the session leaves the status map; on
		/// cancellation, timeout or error it is re-queued as PendingUpload.
		/// </summary>
		private async Task ProcessSessionUploadAsync(CancellationToken token)
		{
			Guid sessionId = Guid.Empty;
			string sourceId = string.Empty;

			try
			{
				(Guid Id, string SourceId) values = await m_SessionsToUpload.Reader.ReadAsync(token);
				sessionId = values.Id;
				sourceId = values.SourceId;

				await ExecuteUploadSessionAsync(sessionId, sourceId, token);
			}
			catch (OperationCanceledException) when (token.IsCancellationRequested)
			{
				// When upload stops mid-session, the session is put back as PendingUpload with no
				// delay, so the next StartAutomaticUpload picks it up again.
				await HandleRetryUploadIfNeeded(sessionId, sourceId, TimeSpan.Zero, token);
				throw;
			}
			catch (TimeoutException timeoutEx)
			{
				m_Logger.Log(TraceModule.Services, TraceLevel.Warning, $"Upload timeout session {sessionId}: {timeoutEx.Message}");
				await HandleRetryUploadIfNeeded(sessionId, sourceId, m_UploadRetryDelay, token);
			}
			catch (Exception ex)
			{
				m_Logger.Log(TraceModule.Services, TraceLevel.Error, $"Error uploading session {sessionId}: {ex.Message}");
				await HandleRetryUploadIfNeeded(sessionId, sourceId, m_UploadRetryDelay, token);
			}
		}

		/// <summary>
		/// Requires PendingUpload. Any other status throws, the retry check in RetryUploadRequest
		/// then fails, and the item is dropped with a warning.
		/// </summary>
		private async Task ExecuteUploadSessionAsync(Guid sessionId, string sourceId, CancellationToken token)
		{
			if(!m_UploadProcessStatus.TryUpdate(sessionId, UploadStatus.Uploading, UploadStatus.PendingUpload))
			{
				throw new InvalidOperationException($"Failed to update status from PendingUpload to Uploading for session {sessionId}");
			}

			UploadRecordingSessionCommandResponseParam response = await RequestUpload(sessionId, sourceId, token);

			// The cloud lists only the files it still lacks. An empty list means nothing is
			// transferred, and the session is still removed from the status map.
			if (response.MissingFiles.Any())
			{
				await UploadRecordingSession(response.SasUri, sessionId, response.MissingFiles, token);
			}
			else
			{
				m_Logger.Log(TraceModule.Services, TraceLevel.Information, $"No missing files to upload for session {sessionId}");
			}

			m_UploadProcessStatus.TryRemove(sessionId, out _);
		}

		/// <summary>
		/// Moves the session from Uploading back to PendingUpload, waits, then re-queues it. The
		/// write is in finally and uses CancellationToken.None, so the item is kept even when the
		/// delay is cancelled by shutdown.
		/// </summary>
		private async Task RetryUploadRequest(Guid sessionId, string sourceId, TimeSpan delay, CancellationToken token = default)
		{
			if (!m_UploadProcessStatus.TryUpdate(sessionId, UploadStatus.PendingUpload, UploadStatus.Uploading))
			{
				m_Logger.Log(TraceModule.Services, TraceLevel.Warning, $"Skipping retry upload for session {sessionId}, status is no longer Uploading");
				return;
			}

			try
			{
				if (delay > TimeSpan.Zero)
				{
					await Task.Delay(delay, token);
				}
			}
			finally
			{
				await m_SessionsToUpload.Writer.WriteAsync((sessionId, sourceId), CancellationToken.None);
			}
		}

		/// <summary>
		/// Notify counterpart of RetryUploadRequest: it moves Notifying back to PendingNotify and
		/// always re-queues once that status change succeeds.
		/// </summary>
		private async Task RetryNotifyRequest(Guid sessionId, string sourceId, TimeSpan delay, CancellationToken token = default)
		{
			if (!m_UploadProcessStatus.TryUpdate(sessionId, UploadStatus.PendingNotify, UploadStatus.Notifying))
			{
				m_Logger.Log(TraceModule.Services, TraceLevel.Warning, $"Skipping retry notification for session {sessionId}, status is no longer Notifying");
				return;
			}

			try
			{
				if (delay > TimeSpan.Zero)
				{
					await Task.Delay(delay, token);
				}
			}
			finally
			{
				await m_SessionsToNotify.Writer.WriteAsync((sessionId, sourceId), CancellationToken.None);
			}
		}

		/// <summary>
		/// Sends the upload request and waits for the matching response, under a limit of
		/// m_RequestUploadTimeout for both steps together.
		/// </summary>
		private async Task<UploadRecordingSessionCommandResponseParam> RequestUpload(Guid sessionId, string sourceId, CancellationToken token)
		{
			m_Logger.Log(TraceModule.Services, TraceLevel.Verbose, $"RequestUpload {sessionId}");

			CommandEventRequest<UploadRecordingSessionCommandRequestParam> request = CreateUploadRequest(sessionId, sourceId);

			// Continuations run asynchronously, so completing the result inside
			// UploadRecordingSessionResponse does not run this upload inline on the command
			// callback.
			var tcs = new TaskCompletionSource<UploadRecordingSessionCommandResponseParam>(TaskCreationOptions.RunContinuationsAsynchronously);
			// The pending entry is registered before sending, so a response that arrives before
			// the await below still finds its request.
			if (!m_UploadRequestResponse.TryAdd(request.MessageId, tcs))
			{
				throw new InvalidOperationException($"A request with MessageId '{request.MessageId}' already exists");
			}

			using CancellationTokenSource timeoutCts = new CancellationTokenSource(m_RequestUploadTimeout);
			using CancellationTokenSource linkedCts = CancellationTokenSource.CreateLinkedTokenSource(token, timeoutCts.Token);

			try
			{
				await m_UploadRecordingSessionCommand.SendRequest(request, linkedCts.Token);

				try
				{
					m_Logger.Log(TraceModule.Services, TraceLevel.Debug, $"Sending upload request with MessageId {request.MessageId}");
					return await tcs.Task.WaitAsync(linkedCts.Token);
				}
				catch (OperationCanceledException oce) when (timeoutCts.IsCancellationRequested)
				{
					throw new TimeoutException("RequestUpload Timeout", oce);
				}
			}
			finally
			{
				// Removes the pending entry whatever the outcome, so a late response is only
				// logged as unmatched.
				m_UploadRequestResponse.TryRemove(request.MessageId, out _);
			}
		}

		/// <summary>
		/// Streams all archive sessions to the requester in batches that share the request's
		/// MessageId as CorrelationId. An empty archive gets one empty reply, and any failure other
		/// than cancellation gets a 500 reply.
		/// </summary>
		private async Task RespondToGetAllRecordingSessions(string messageId, CancellationToken token)
		{
			try
			{
				IEnumerable<VideoArchiveRecordingSession> sessions = m_VideoArchiveIndex.GetAllRecordingSessions();
				IEnumerable<IEnumerable<VideoArchiveRecordingSession>> batchSessions = sessions.BatchBy(m_GetAllRecordingsessionsBatchSize);

				if (!sessions.Any())
				{
					var emptyResponse = new CommandEventResponse<GetAllRecordingSessionsResponseParam>()
					{
						CorrelationId = messageId,
						Data = new GetAllRecordingSessionsResponseParam()
						{
							HasMoreResults = false,
							RecordingSessions = new List<RecordingSession>(),
						}
					};

					await m_GetAllRecordingsessionsCommand.SendResponse(emptyResponse, token);
					return;
				}

				foreach (IEnumerable<VideoArchiveRecordingSession> batchSession in batchSessions)
				{
					// A batch has more results unless it ends with the archive's last session.
					// With 25 sessions, the batches of 10 and 10 report true and the batch of 5
					// reports false.
					var hasMoreResults = batchSession.Last() != sessions.Last();

					var response = new CommandEventResponse<GetAllRecordingSessionsResponseParam>()
					{
						CorrelationId = messageId,
						Data = new GetAllRecordingSessionsResponseParam()
						{
							HasMoreResults = hasMoreResults,
							RecordingSessions = batchSession.Select(session => new RecordingSession
							{
								UniqueId = session.SessionId.ToString(),
								SourceId = ExtractCloudVideoSourceId(session.Source),
								StartedAt = session.Start ?? DateTime.MinValue,
								EndedAt = session.End ?? DateTime.MinValue,
							}).Where(recordingSession => recordingSession.SourceId != null).ToList(),
						}
					};

					await m_GetAllRecordingsessionsCommand.SendResponse(response, token);
				}
			}
			catch (OperationCanceledException)
			{
				m_Logger.Log(TraceModule.Services, TraceLevel.Warning, $"RespondToGetAllRecordingSessions cancelled for messageId: {messageId}");
			}
			catch (Exception ex)
			{
				m_Logger.Log(TraceModule.Services, TraceLevel.Error, $"RespondToGetAllRecordingSessions failed for messageId: {messageId}. Error: {ex}");

				// Error reply without Data, marked with status 500 and the UNEXPECTED_ERROR code.
				var response = new CommandEventResponse<GetAllRecordingSessionsResponseParam>()
				{
					CorrelationId = messageId,
					Status = 500,
					Errors = new List<CommandEventError>() { new CommandEventError { Code = "UNEXPECTED_ERROR" } }
				};

				await m_GetAllRecordingsessionsCommand.SendResponse(response, token);
			}
		}

		/// <summary>
		/// Starts the upload loop only when no token source exists. StopAutomaticUpload clears it
		/// to null, which allows the next start.
		/// </summary>
		protected override void StartAutomaticUpload()
		{
			m_Logger.Log(TraceModule.Services, TraceLevel.Information, "StartAutomaticUpload");
			if (m_CancellationTokenSource == null)
			{
				m_CancellationTokenSource = new CancellationTokenSource();
				m_ProcessSessionsToUploadTask = Task.Run(async () => await ProcessSessionsToUpload(m_CancellationTokenSource.Token));
				return;
			}

			m_Logger.Log(TraceModule.Services, TraceLevel.Warning, $"StartAutomaticUpload called but upload process is already running.");
		}

		/// <summary>
		/// Cancels the upload loop and waits for it to end. Disposing and clearing the token source
		/// in finally leaves the class ready for a later start, even if waiting throws.
		/// </summary>
		protected override async Task StopAutomaticUpload()
		{
			m_Logger.Log(TraceModule.Services, TraceLevel.Information, "StopAutomaticUpload");
			if (m_CancellationTokenSource == null)
			{
				return;
			}

			try
			{
				m_CancellationTokenSource.Cancel();
				await HandleTaskCompletion(m_ProcessSessionsToUploadTask);
			}
			finally
			{
				m_CancellationTokenSource.Dispose();
				m_CancellationTokenSource = null;
			}
		}

		/// <summary>
		/// Queues every returned session whose UniqueId parses as a Guid, skipping the notify step.
		/// Entries already tracked are left as they are by ScheduleUploadRequest.
		/// </summary>
		private async Task SyncRecordingSessionsResponse(CommandEventResponse<IEnumerable<SyncRecordingSessionsResponseParam>> response, CancellationToken token)
		{
			var toNotify = response.Data.Select(d => (
				Guid.TryParse(d.UniqueId, out var guid) ? guid : Guid.Empty,
				d.SourceId
			)).Where(toUpload => toUpload.Item1 != Guid.Empty);

			foreach((Guid sessionId, string id) in toNotify)
			{
				await ScheduleUploadRequest(sessionId, id);
			}
		}

		/// <summary>
		/// Uploads one file to a blob named after the file, inside the SAS URI's path. The caller
		/// supplies the stream factory, so video and metadata differ only in how the file is
		/// opened.
		/// </summary>
		private async Task UploadFile(string sasUri, string fileName, string path, Guid sessionId, CancellationToken token,
			string fileType, Func<string, Stream> fileStreamFactory)
		{
			m_Logger.Log(TraceModule.Services, TraceLevel.Information, $"Uploading {fileType} file: {fileName}");

			var uriBuilder = new UriBuilder(sasUri)
			{
				Path = Path.Combine(new Uri(sasUri).AbsolutePath, fileName)
			};

			var blobClient = new BlockBlobClient(uriBuilder.Uri);
			// The total used for progress comes from the file's size on disk.
			long totalBytes = new FileInfo(path).Length;

			using Stream stream = fileStreamFactory(path);
			try
			{
				await UploadStream(blobClient, stream, fileName, token, sessionId, totalBytes);
				m_Logger.Log(TraceModule.Services, TraceLevel.Information, $"Upload of {fileName} completed.");
			}
			catch (Exception ex)
			{
				m_Logger.Log(TraceModule.Services, TraceLevel.Error, $"Error uploading {fileName}: {ex}");
				throw;
			}
		}

		private async Task UploadVideoFile(string sasUri, string fileName, string path, Guid sessionId, CancellationToken token)
		{
			// Video files are read through the recorder's decrypted stream.
			await UploadFile(sasUri, fileName, path, sessionId, token, "video",
				(p) => m_Recorder.GetDecryptedStream(p));
		}

		private async Task UploadMetadataFile(string sasUri, string fileName, string path, Guid sessionId, CancellationToken token)
		{
			// Metadata files are read directly from disk.
			await UploadFile(sasUri, fileName, path, sessionId, token, "metadata",
				(p) => new FileStream(p, FileMode.Open, FileAccess.Read));
		}

		/// <summary>
		/// Uploads the stream as a block blob. A block whose id is already staged but uncommitted
		/// is not sent again, so a retried upload resumes where it stopped; the full ordered id
		/// list is then committed.
		/// </summary>
		protected async Task UploadStream(BlockBlobClient client, Stream stream, string fileName, 
			CancellationToken token, Guid sessionId, long totalBytes, Dictionary<string,string> metadata = null)
		{
			List<string> blockIds = new List<string>();
			HashSet<string> uncommittedBlockIds = new HashSet<string>();

			try
			{
				// If listing fails for another reason, the upload goes on with an empty set and
				// every block is sent.
				Response<BlockList> blockListResponse = await client.GetBlockListAsync(BlockListTypes.Uncommitted, null, null, token);
				uncommittedBlockIds = new HashSet<string>(blockListResponse.Value.UncommittedBlocks.Select(b => b.Name));
			}
			catch (Azure.RequestFailedException ex) when (ex.ErrorCode.Equals("BlobNotFound"))
			{
				// Blob not exists, do nothing
			}
			catch (Exception)
			{
				m_Logger.Log(TraceModule.Services, TraceLevel.Information, "UploadStream: Failed to retrieve uncommitted block list. Continuing without it.");
			}

			using (SHA256 sha256 = SHA256.Create())
			using (var uploader = new AzureBlobUploader(client))
			{
				Task lastTask = Task.CompletedTask;
				int blockNumber = 0;
				long uploadedBytes = 0;
				Stopwatch progressSw = Stopwatch.StartNew();

				try
				{
					while (true)
					{
						// 4,194,304 bytes per block. A file of 10,485,760 bytes becomes blocks of
						// 4,194,304, 4,194,304 and 2,097,152 bytes.
						const int blockSize = 4096 * 1024;
						// A new buffer every pass, since the previous block's upload may still be
						// reading its buffer while this one is filled.
						byte[] buffer = new byte[blockSize];

						// A count of zero or less means the stream is exhausted.
						int readCount = await ReadBlockAsync(stream, buffer, token);

						if (readCount <= 0)
						{
							break;
						}

						byte[] hash = sha256.ComputeHash(buffer, 0, readCount);
						// Each id is the 4-byte block number in machine byte order followed by the
						// 32-byte SHA-256 of the data, 36 bytes in all. Every id in a blob
						// therefore has the same length, and it changes when either the position
						// or the content changes.
						var id = Convert.ToBase64String(Enumerable.Concat(BitConverter.GetBytes(blockNumber), hash).ToArray());
						blockIds.Add(id);

						// Only blocks not already staged are uploaded and can trigger a progress
						// notification. Skipped blocks still count toward uploadedBytes.
						if (!uncommittedBlockIds.Contains(id))
						{
							if (progressSw.Elapsed >= m_ProgressNotificationMinInterval)
							{
								await SendUploadProgressNotification(sessionId, fileName, uploadedBytes, totalBytes, token);
								progressSw.Restart();
							}

							// Waits for the previous block before starting the next, so at most
							// one block upload runs while the following block is read.
							await lastTask;
							m_Logger.Log(TraceModule.Services, TraceLevel.Information, $"Uploading Block {id} ({readCount} bytes)");
							lastTask = UploadBlockWithRetry(uploader, id, buffer.AsMemory(0, readCount), fileName, token);
						}
						else
						{
							m_Logger.Log(TraceModule.Services, TraceLevel.Information, $"Skipping Block {id}");
						}

						// Counts bytes read, not bytes confirmed. A progress notification reports
						// what was read before the block that is about to start.
						uploadedBytes += readCount;
						blockNumber++;
					}
				}
				catch (Exception)
				{
					// Lets an in-flight block finish before the error propagates, so the uploader
					// and hash object are not disposed under it.
					await HandleTaskCompletion(lastTask);
					throw;
				}

				// Await for remaining tasks
				await lastTask;
			}

			// Commits every block id in read order, skipped ones included, then reports the file
			// as complete.
			await client.CommitBlockListAsync(blockIds, null, metadata, null, null, token);
			await SendUploadProgressNotification(sessionId, fileName, totalBytes, totalBytes, token);
		}

		/// <summary>
		/// Best effort: send failures are logged and not rethrown, so progress reporting never
		/// fails an upload.
		/// </summary>
		private async Task SendUploadProgressNotification(Guid sessionId, string fileName,
			long uploadedBytes, long totalBytes, CancellationToken token)
		{
			try
			{
				var request = new CommandEventRequest<UploadRecordingSessionProgressRequestParam>
				{
					Data = new UploadRecordingSessionProgressRequestParam
					{
						UniqueId = sessionId.ToString(),
						FileName = fileName,
						UploadedBytes = uploadedBytes,
						TotalBytes = totalBytes
					}
				};
				await m_UploadRecordingSessionProgressCommand.SendRequest(request, token);
			}
			catch (Exception e)
			{
				m_Logger.Log(TraceModule.Services, TraceLevel.Warning,
					$"Failed to send upload progress for session {sessionId}, file {fileName}: {e.Message}");
			}
		}

		/// <summary>
		/// Uploads each file name the cloud reported missing. A name found in the timeline with a
		/// full path is uploaded as video. Otherwise, when a metadata session with a file path
		/// exists, the metadata file is uploaded under that name; if neither applies, the upload
		/// throws.
		/// </summary>
		private async Task UploadRecordingSession(string sasUri, Guid sessionId, IEnumerable<string> missingFiles, CancellationToken token)
		{
			m_Logger.Log(TraceModule.Services, TraceLevel.Information, $"UploadRecordingSession {sessionId}");

			// Throws if the session left the archive after the request; the caller then retries
			// after m_UploadRetryDelay.
			var recordingSession = m_VideoArchiveIndex.GetRecordingSession(sessionId) ?? throw new InvalidOperationException($"RecordingSession {sessionId} no longer exist.");
			var metadataSession = m_MetadataSessionManager?.GetSession(sessionId);

			foreach (string file in missingFiles)
			{
				VideoTimeRange videoTimeRange = recordingSession.Timeline.FirstOrDefault(t => t.File.Equals(file));
				if (videoTimeRange != null && !string.IsNullOrEmpty(videoTimeRange.FullPath))
				{
					await UploadVideoFile(sasUri, file, videoTimeRange.FullPath, sessionId, token);
				}
				else if (metadataSession != null && !string.IsNullOrEmpty(metadataSession.MetadataFilePath))
				{
					await UploadMetadataFile(sasUri, file, metadataSession.MetadataFilePath, sessionId, token);
				}
				else
				{
					throw new InvalidOperationException($"File {file} requested to upload no longer exist in RecordingSession {sessionId}.");
				}
			}
		}

		/// <summary>
		/// Completes the pending RequestUpload whose MessageId equals this response's
		/// CorrelationId. A status other than 200, or any error entry, fails it with
		/// InvalidOperationException.
		/// </summary>
		private Task UploadRecordingSessionResponse(CommandEventResponse<UploadRecordingSessionCommandResponseParam> response, CancellationToken token)
		{
			m_Logger.Log(TraceModule.Services, TraceLevel.Debug, $"Upload response received with CorrelationId {response.CorrelationId} and MessageId {response.MessageId}");
			if(m_UploadRequestResponse.TryRemove(response.CorrelationId, out var tcs))
			{
				if (response.Status != 200 || response.Errors.Any())
				{
					tcs.TrySetException(new InvalidOperationException($"Upload response error {response.Status}"));
				}
				else
				{
					tcs.TrySetResult(response.Data);
				}
			}
			else
			{
				m_Logger.Log(TraceModule.Services, TraceLevel.Warning, $"Upload response with CorrelationId {response.CorrelationId} not associated with any active request");
			}
			
			return Task.CompletedTask;
		}

		/// <summary>
		/// Stages a session passes through in m_UploadProcessStatus. A session leaves the map once
		/// its upload completes.
		/// </summary>
		private enum UploadStatus
		{
			PendingNotify = 0,
			Notifying = 1,
			PendingUpload = 2,
			Uploading = 3,
		}
	}
}
