using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Azure.Storage;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Specialized;

namespace Ion.Services.Cloud {
    /// <summary>
    /// Represents a C-struct matching UploadErrorInfo
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct UploadErrorInfo {
        /// <summary>
        /// Field order and types must match the native struct exactly, since sequential layout maps
        /// it byte for byte.
        /// </summary>
        public ErrorCategory Category;
        public int HttpStatusCode;
        public int NetworkErrorCode;
        public IntPtr NetworkMessagePtr;
        public IntPtr AzureCodePtr;
        public IntPtr AzureDetailsPtr;

        /// <summary>
        /// The native side owns these strings; they are copied out as ANSI, and a null pointer
        /// reads as null.
        /// </summary>
        public string NetworkMessage => NetworkMessagePtr == IntPtr.Zero ? null : Marshal.PtrToStringAnsi(NetworkMessagePtr);
        public string AzureCode => AzureCodePtr == IntPtr.Zero ? null : Marshal.PtrToStringAnsi(AzureCodePtr);
        public string AzureDetails => AzureDetailsPtr == IntPtr.Zero ? null : Marshal.PtrToStringAnsi(AzureDetailsPtr);
    }

    /// <summary>
    /// A C#-wrapper which safely manages a native C++ AzureBlobUploader object.
    /// </summary>
    public class AzureBlobUploader : IDisposable {
        private IntPtr m_nativeContext;
        private bool m_disposed = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="AzureBlobUploader"/> class.
        /// </summary>
        /// <param name="azureClient">C# client configured with blob URL and credentials</param>
        public AzureBlobUploader(BlockBlobClient azureClient) {
            Uri blobUri = azureClient.Uri;

            // Reconstruct "http://host:port" perfectly, without a trailing slash.
            string baseUrl = $"{blobUri.Scheme}://{blobUri.Host}:{blobUri.Port}";
            string blobPath = blobUri.AbsolutePath;
            string sasQuery = blobUri.Query;

            // Pass the three components to the C DLL
            m_nativeContext = AzureBlobUploaderLibWrap.CreateUploader(baseUrl, blobPath, sasQuery);

            if (m_nativeContext == IntPtr.Zero) {
                throw new InvalidOperationException("Failed to initialize native C++ uploader.");
            }
        }

        /// <summary>
        /// Asynchronously stages a block of data to Azure Blob Storage.
        /// The asynchronous native C++ work is offloaded to a thread-pool thread.
        /// </summary>
        /// <param name="blockId">The unique, base64-encoded ID of the block to stage.</param>
        /// <param name="data">A memory buffer containing the data to upload.</param>
        /// <param name="token">A token to cancel the operation at any time.</param>
        public async Task StageBlockAsync(string blockId, Memory<byte> data, CancellationToken token) {
            if (m_disposed) {
                throw new ObjectDisposedException(nameof(AzureBlobUploader));
            }

            // Offload the blocking native call to the thread pool.
            await Task.Run(() => ExecuteNativeStageBlock(blockId, data, token), token).ConfigureAwait(false);
        }

        /// <summary>
        /// Uses GCHandles to safely pin memory and handle errors synchronously inside the thread.
        /// </summary>
        private void ExecuteNativeStageBlock(string blockId, Memory<byte> data, CancellationToken token) {
            // A one-element array so it can be pinned and its address given to native code, which
            // polls it to notice cancellation.
            int[] cancelFlag = new int[1];
            Exception caughtException = null; // CATCH ERRORS LOCALLY HERE

            // Pinned for the whole native call, because the native side keeps reading the flag by
            // address while the call runs.
            GCHandle pinHandle = GCHandle.Alloc(cancelFlag, GCHandleType.Pinned);
            try {
                // Only array-backed memory can be pinned this way; native or unmanaged memory is
                // rejected here.
                if (!MemoryMarshal.TryGetArray(data, out ArraySegment<byte> segment)) {
                    throw new InvalidOperationException("Cannot get underlying array from Memory.");
                }

                GCHandle dataHandle = GCHandle.Alloc(segment.Array, GCHandleType.Pinned);
                try {
                    // The pointer must add the segment offset, because the Memory may start
                    // partway into its array.
                    IntPtr ptrData = dataHandle.AddrOfPinnedObject() + segment.Offset;
                    int lengthToRead = segment.Count;

                    // Using statement ensures the native call only runs while dataHandle is still Pinned.
                    using(CancellationTokenRegistration registration = token.Register(() => {
                        cancelFlag[0] = 1;
                    })) {
                        bool success = AzureBlobUploaderLibWrap.StageBlock(m_nativeContext, blockId, ptrData, lengthToRead, pinHandle.AddrOfPinnedObject(), (ptrErr) => {
                            // The callback may run while the native call is active, so the error
                            // is only stored here and thrown once both handles are freed.
                            caughtException = MapNativeError(ptrErr, token); // Store here
                        });

                        // A false return with no error callback still counts as failure.
                        if (!success && caughtException == null) throw new InvalidOperationException("Internal error in StageBlock");
                    }
                } finally {
                    dataHandle.Free();
                }
            } finally {
                pinHandle.Free();
            }

            // Throw the stored exception on the worker thread, allowing the async Task to flow back.
            if (caughtException != null) throw caughtException;
        }

        private static Exception MapNativeError(IntPtr ptrErrorInfo, CancellationToken token) {
            // A null error pointer means no error, and leaves no exception to throw.
            if (ptrErrorInfo == IntPtr.Zero) return null;

            UploadErrorInfo info = Marshal.PtrToStructure<UploadErrorInfo>(ptrErrorInfo);

            // Native cancellation becomes an OperationCanceledException tied to the caller's
            // token, so awaiters see an ordinary cancellation.
            if (info.Category == ErrorCategory.Cancelled) {
                return new OperationCanceledException(token);
            }

            string message;
            switch (info.Category) {
            case ErrorCategory.NetworkError:
                message = $"Network Error [{info.NetworkErrorCode}]: {info.NetworkMessage}";
                break;
            case ErrorCategory.AzureError:
                message = $"Azure Error HTTP {info.HttpStatusCode} [{info.AzureCode}] {info.AzureDetails}";
                break;
            case ErrorCategory.HttpError:
                message = $"HTTP Error {info.HttpStatusCode}";
                break;
            default:
                message = "Unknown error";
                break;
            }

            return new AzureUploadException(info.Category, message, info.HttpStatusCode, info.NetworkErrorCode, info.AzureCode, info.AzureDetails);
        }

        #region IDisposable Support

        /// <summary>
        /// Frees the native uploader, and suppresses the finaliser because the handle is already
        /// released.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            if (!m_disposed) {
                // m_disposed is set only once a live handle has been destroyed; with a zero handle
                // the object never counts as disposed.
                if (m_nativeContext != IntPtr.Zero) {
                    AzureBlobUploaderLibWrap.DestroyUploader(m_nativeContext);
                    m_nativeContext = IntPtr.Zero;
                    m_disposed = true;
                }
            }
        }

        /// <summary>
        /// Releases the native uploader if Dispose was never called.
        /// </summary>
        ~AzureBlobUploader() {
            Dispose(false);
        }

        #endregion
    }
}
