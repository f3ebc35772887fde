using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Azure;
using Azure.Storage.Blobs.Specialized;

namespace Ion.Services.Cloud
{
    /// <summary>
    /// The block uploader behind AzureBlobUploader: an uploader handle per blob, which stages
    /// blocks of a caller's buffer and reports a failure through UploadErrorInfo. The staging is
    /// handed on to the Azure.Storage.Blobs BlockBlobClient of the blob's SAS URI.
    /// </summary>
    internal static class AzureBlobUploaderLibWrap
    {
        /// <summary>
        /// Receives a pointer to an UploadErrorInfo that is valid during the call only.
        /// </summary>
        internal delegate void ErrorCallback(IntPtr errorInfo);

        /// <summary>
        /// How often a running upload looks at the caller's cancel flag, in milliseconds.
        /// </summary>
        private const int CANCEL_POLL_INTERVAL_MS = 100;

        /// <summary>
        /// Creates an uploader for the blob at baseUrl + blobPath with the SAS query; IntPtr.Zero
        /// when the address is not valid.
        /// </summary>
        internal static IntPtr CreateUploader(string baseUrl, string blobPath, string sasQuery)
        {
            try
            {
                var client = new BlockBlobClient(new Uri(baseUrl + blobPath + sasQuery));
                return GCHandle.ToIntPtr(GCHandle.Alloc(client));
            }
            catch (Exception)
            {
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Stages length bytes at data as the block blockId. Returns false only for an invalid
        /// uploader; an upload that fails or is cancelled (cancelFlag set to non-zero) returns true
        /// after onError was called with the reason.
        /// </summary>
        internal static bool StageBlock(IntPtr uploader, string blockId, IntPtr data, int length, IntPtr cancelFlag, ErrorCallback onError)
        {
            var client = uploader == IntPtr.Zero ? null : GCHandle.FromIntPtr(uploader).Target as BlockBlobClient;
            if (client == null || data == IntPtr.Zero || length < 0)
            {
                return false;
            }

            var buffer = new byte[length];
            Marshal.Copy(data, buffer, 0, length);
            using (var cancellation = new CancellationTokenSource())
            {
                try
                {
                    Task upload = client.StageBlockAsync(blockId, new MemoryStream(buffer, false), cancellationToken: cancellation.Token);
                    while (!upload.Wait(CANCEL_POLL_INTERVAL_MS))
                    {
                        if (cancelFlag != IntPtr.Zero && Marshal.ReadInt32(cancelFlag) != 0)
                        {
                            cancellation.Cancel();
                        }
                    }
                }
                catch (Exception ex)
                {
                    ReportError(onError, (ex as AggregateException)?.GetBaseException() ?? ex);
                }
            }
            return true;
        }

        /// <summary>
        /// Frees the uploader.
        /// </summary>
        internal static void DestroyUploader(IntPtr uploader)
        {
            if (uploader != IntPtr.Zero)
            {
                GCHandle.FromIntPtr(uploader).Free();
            }
        }

        private static void ReportError(ErrorCallback onError, Exception ex)
        {
            var info = new UploadErrorInfo();
            var failure = ex as RequestFailedException;
            if (ex is OperationCanceledException)
            {
                info.Category = ErrorCategory.Cancelled;
            }
            else if (failure != null && failure.Status != 0)
            {
                info.Category = string.IsNullOrEmpty(failure.ErrorCode) ? ErrorCategory.HttpError : ErrorCategory.AzureError;
                info.HttpStatusCode = failure.Status;
                info.AzureCodePtr = Marshal.StringToHGlobalAnsi(failure.ErrorCode);
                info.AzureDetailsPtr = Marshal.StringToHGlobalAnsi(failure.Message);
            }
            else
            {
                info.Category = ErrorCategory.NetworkError;
                info.NetworkErrorCode = (ex.InnerException ?? ex).HResult;
                info.NetworkMessagePtr = Marshal.StringToHGlobalAnsi((ex.InnerException ?? ex).Message);
            }

            IntPtr infoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UploadErrorInfo)));
            try
            {
                Marshal.StructureToPtr(info, infoPtr, false);
                onError?.Invoke(infoPtr);
            }
            finally
            {
                Marshal.FreeHGlobal(infoPtr);
                Marshal.FreeHGlobal(info.NetworkMessagePtr);
                Marshal.FreeHGlobal(info.AzureCodePtr);
                Marshal.FreeHGlobal(info.AzureDetailsPtr);
            }
        }
    }
}
