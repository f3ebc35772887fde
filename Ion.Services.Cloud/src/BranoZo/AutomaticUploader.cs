/*
 * Base class for uploaders that push data to Azure Blob Storage in blocks. Init must run first: it
 * fetches the recorder, the archive index session and the metadata session manager from the
 * service manager and stores the device. Subclasses supply the upload work through
 * ManageAutomaticUpload, StartAutomaticUpload and StopAutomaticUpload, reading input with
 * ReadBlockAsync and sending each block with UploadBlockWithRetry. Dispose runs Shutdown and then
 * DisposeCore only once, guarded by an interlocked flag.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

using Azure;
using Ion.Cloud.Client.Device;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using TraceLevel = Ion.Framework.Logging.TraceLevel;
using Ion.Framework.VideoArchive;
using Ion.Services.Media.Recorder;

namespace Ion.Services.Cloud.BranoZo;

internal abstract class AutomaticUploader : IDisposable
{
    /// <summary>
    /// Holds 0 while the object is live and is set to 1 once by Dispose through
    /// Interlocked.Exchange; it is read with Volatile so other threads see the change.
    /// </summary>
    private int m_IsDisposed;

    protected bool IsDisposed => Volatile.Read(ref m_IsDisposed) == 1;

    /// <summary>
    /// Size of each staged block: 4 * 1024 * 1024 = 4,194,304 bytes.
    /// </summary>
    protected const int BLOCK_SIZE = 4 * 1024 * 1024; // 4MB

    /// <summary>
    /// Counts every attempt per block, including the first, so a block gets at most two retries.
    /// </summary>
    private const int MAX_BLOCK_RETRIES = 3;

    protected bool m_IsUploading;

    protected readonly ILogger m_Logger = IonLogger.GetInstance();
    protected BranoZoDevice m_BranoZoDevice;

    protected RecorderService m_Recorder;

    protected CancellationTokenSource m_CancellationTokenSource;

    protected IArchiveIndexRecordingSession m_VideoArchiveIndex;

    protected IMetadataRecorderSessionManager m_MetadataSessionManager;

    /// <summary>
    /// The protected service fields stay null until this runs, so it must come before any upload
    /// work.
    /// </summary>
    internal virtual void Init(BranoZoDevice branoZoDevice)
    {
        var sm = ServiceManager.GetInstance();
        m_Recorder = (RecorderService)sm.GetService("RecorderService");

        m_VideoArchiveIndex = VideoArchiveIndex.GetArchiveIndexRecordingSessionInstance();

        m_MetadataSessionManager = sm.GetService<IMetadataRecorderSessionManager>();

        m_BranoZoDevice = branoZoDevice;
    }

    internal abstract void ManageAutomaticUpload();
    protected abstract void StartAutomaticUpload();

    /// <summary>
    /// Awaits a background upload task without letting its failure escape. Cancellation is dropped
    /// silently, and any other exception is only logged at DEBUG level.
    /// </summary>
    protected async Task HandleTaskCompletion(Task task)
    {
        try
        {
            await task;
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            m_Logger.Log(TraceModule.IONSERVICES, TraceLevel.DEBUG, $"HandleTaskCompletion error: {ex}");
        }
    }

    protected abstract Task StopAutomaticUpload();

    /// <summary>
    /// Reads repeatedly because a single ReadAsync may return fewer bytes than requested. It
    /// returns buffer.Length for a full block, a smaller count when the stream ends partway, and 0
    /// at end of stream.
    /// </summary>
    protected static async Task<int> ReadBlockAsync(Stream stream, byte[] buffer, CancellationToken token)
    {
        var totalBytesRead = 0;

        while (totalBytesRead < buffer.Length)
        {
            var bytesRead = await stream.ReadAsync(buffer, totalBytesRead,
                buffer.Length - totalBytesRead, token);

            // Zero bytes means end of stream, so the block ends here as a partial block.
            if (bytesRead == 0)
                break;

            totalBytesRead += bytesRead;
        }

        return totalBytesRead;
    }

    /// <summary>
    /// Uploads a block of data to Azure Blob Storage with retry logic
    /// </summary>
    /// <param name="uploader">The Azure blob uploader instance</param>
    /// <param name="blockId">The unique identifier for the block being uploaded</param>
    /// <param name="data">The data to be uploaded as a block</param>
    /// <param name="fileName">The name of the file being uploaded</param>
    /// <param name="token">Cancellation token</param>
    /// <returns>Task representing the upload operation</returns>

    protected async Task UploadBlockWithRetry(
        AzureBlobUploader uploader,
        string blockId,
        Memory<byte> data,
        string fileName,
        CancellationToken token)
    {
        // The stopwatch is started once and is not reset for each attempt, so the logged duration
        // and speed include failed attempts and the one-second waits.
        var sw = Stopwatch.StartNew();
        var size = data.Length;
        for (var attempt = 1; attempt <= MAX_BLOCK_RETRIES; attempt++)
        {
            try
            {
                await uploader.StageBlockAsync(blockId, data, token);
                // Stop timing the upload of the block here
                sw.Stop();
                double elapsedSeconds = sw.ElapsedMilliseconds / 1000.0;
                // 1,048,576 bytes per megabyte
                double uploadSpeedMBps = size / 1048576.0 / elapsedSeconds;
                m_Logger.Log(
                    TraceModule.IONSERVICES, TraceLevel.INFO,
                    $"Block upload completed for {fileName}: BlockId={blockId} Duration={elapsedSeconds:F2}s, Speed={uploadSpeedMBps:F2}MB/s"
                );
                // A successful stage ends the loop, and no further attempts are made.
                break;
            }
            catch (OperationCanceledException)
            {
                // Cancellation is passed up at once and is not retried.
                throw;
            }
            catch (AzureUploadException aex) when (aex.AzureCode == "BlobImmutableDueToPolicy")
            {
                // Immutability-policy failures are logged with their Azure code and details, then
                // rethrown without a retry.
                m_Logger.Log(
                    TraceModule.IONSERVICES,
                    TraceLevel.ERROR,
                    $"**** AutomaticUploader::UploadBlockWithRetry: AzureUploadException: Blob {fileName}, error code: {aex.AzureCode}, details: {aex.AzureDetails}.");
                throw;
            }
            catch (RequestFailedException urex) when (urex.ErrorCode == "ConditionNotMet" || urex.ErrorCode == "BlobAlreadyExists")
            {
                // Conditional-write and already-exists failures also go straight to the caller
                // without a retry or a log entry.
                throw;
            }
            catch (Exception ex)
            {
                // On the last allowed attempt the exception propagates. Earlier failures are
                // logged, then wait one second, a wait the token can cancel, before the loop tries
                // again.
                if (attempt == MAX_BLOCK_RETRIES)
                    throw;
                m_Logger.Log(TraceModule.IONSERVICES, TraceLevel.WARN, $"Retry {attempt}/{MAX_BLOCK_RETRIES} uploading block for {fileName}: {ex}");
                await Task.Delay(1000, token);
            }
        }
    }

    /// <summary>
    /// Hook for subclasses to stop their work. Dispose calls it before DisposeCore.
    /// </summary>
    public virtual void Shutdown()
    {
    }

    /// <summary>
    /// Disposes the token source and drops references. It runs even if Shutdown throws, because
    /// Dispose calls it from a finally block.
    /// </summary>
    protected virtual void DisposeCore()
    {
        m_CancellationTokenSource?.Dispose();
        m_CancellationTokenSource = null;
        m_Recorder = null;
        m_VideoArchiveIndex = null;
        m_BranoZoDevice = null;
    }

    public void Dispose()
    {
        // Only the first caller gets 0 back and proceeds; any later or concurrent call returns at
        // once.
        if (Interlocked.Exchange(ref m_IsDisposed, 1) == 1)
            return;

        try
        {
            Shutdown();
        }
        finally
        {
            DisposeCore();
            GC.SuppressFinalize(this);
        }
    }
}
