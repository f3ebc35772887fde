/*
 * Wraps a native EXIF library through P/Invoke around one native document handle in m_Document.
 * The public constructor creates the handle empty, or LoadFromJpeg loads it from a JPEG. Fields
 * are then read or changed through paired get/set calls, and the document is either turned into a
 * managed byte array by Serialize or written back with UpdateFile. Dispose or the finalizer
 * releases the handle. Every call that uses the handle goes through the Document property, which
 * checks platform support and disposal first. IsSupported is fixed at false, so the constructor
 * and every public method except Dispose throw PlatformNotSupportedException before any native
 * call.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Ion.Framework.Helpers
{
    /// <summary>Creates, edits, and serializes an Altetix JPEG EXIF data block.</summary>
    public sealed class AltetixExifHelper : IDisposable
    {
        /// <summary>
        /// Capacity, in characters, of the StringBuilder that native calls may fill with error
        /// text; the same number is passed as the buffer size.
        /// </summary>
        private const int ErrorMessageCapacity = 1024;
        private const string AltetixExifNativeLibrary = "AltetixExif.Unsupported";

        /// <summary>
        /// Native handle owned by this instance; IntPtr.Zero means none is held, and the Document
        /// property treats that as disposed.
        /// </summary>
        private IntPtr m_Document = IntPtr.Zero;

        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr altetix_exif_document_create();

        /// <summary>
        /// The StringBuilder is marshaled as a writable ANSI buffer for error text, and its size is
        /// passed separately as the last argument.
        /// </summary>
        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr altetix_exif_document_load_from_jpeg(
            string jpegPath,
            StringBuilder errorMessage,
            UIntPtr errorMessageSize);

        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern void altetix_exif_document_destroy(IntPtr document);

        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern AltetixExifResult altetix_exif_document_set_serial_number(IntPtr document, string serialNumber);

        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern AltetixExifResult altetix_exif_document_get_serial_number(IntPtr document, out IntPtr serialNumber);

        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern AltetixExifResult altetix_exif_document_set_owner_id(IntPtr document, string ownerId);

        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern AltetixExifResult altetix_exif_document_get_owner_id(IntPtr document, out IntPtr ownerId);

        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern AltetixExifResult altetix_exif_document_set_location(
            IntPtr document,
            float latitude,
            float longitude);

        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern AltetixExifResult altetix_exif_document_get_location(
            IntPtr document,
            out float latitude,
            out float longitude);

        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern AltetixExifResult altetix_exif_document_delete_location(IntPtr document);

        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern AltetixExifResult altetix_exif_document_set_timestamp(IntPtr document, string timestamp);

        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern AltetixExifResult altetix_exif_document_get_timestamp(IntPtr document, out IntPtr timestamp);

        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern AltetixExifResult altetix_exif_document_set_asset_id(IntPtr document, string assetId);

        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern AltetixExifResult altetix_exif_document_get_asset_id(IntPtr document, out IntPtr assetId);

        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern AltetixExifResult altetix_exif_document_set_session_id(IntPtr document, string sessionId);

        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern AltetixExifResult altetix_exif_document_get_session_id(IntPtr document, out IntPtr sessionId);

        /// <summary>
        /// On success the native buffer and its byte count come back through the out parameters;
        /// Serialize copies the bytes and then hands the pointer to altetix_exif_free_buffer.
        /// </summary>
        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern AltetixExifResult altetix_exif_document_serialize(
            IntPtr document,
            out IntPtr buffer,
            out uint bufferSize);

        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern void altetix_exif_free_buffer(IntPtr buffer);

        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern AltetixExifResult altetix_exif_update_file(
            string jpegPath,
            IntPtr document,
            StringBuilder errorMessage,
            UIntPtr errorMessageSize);

        /// <summary>
        /// The returned pointer is read as an ANSI string by ResultToString.
        /// </summary>
        [DllImport(AltetixExifNativeLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr altetix_exif_result_to_string(AltetixExifResult result);

        /// <summary>
        /// Fixed at false, so EnsureSupportedPlatform always throws and Dispose skips the native
        /// destroy call.
        /// </summary>
        public static bool IsSupported => false;

        /// <summary>Initializes a new empty Altetix EXIF document.</summary>
        public AltetixExifHelper()
        {
            // Runs before the native call, so on an unsupported platform the constructor throws
            // without the native library ever being called.
            EnsureSupportedPlatform();
            m_Document = altetix_exif_document_create();
            if (m_Document == IntPtr.Zero)
            {
                // A zero handle from create is reported as OutOfMemoryException, so a constructed
                // helper always holds a non-zero handle.
                throw new OutOfMemoryException("Unable to create an Altetix EXIF document.");
            }
        }

        /// <summary>Loads an existing Altetix APP15 payload from a JPEG file.</summary>
        public static AltetixExifHelper LoadFromJpeg(string jpegPath, out string errorMessage)
        {
            EnsureSupportedPlatform();
            var buffer = new StringBuilder(ErrorMessageCapacity);
            // The capacity is cast through ulong to the native size type; for example, 1024 tells
            // the native side it may write up to 1024 characters.
            IntPtr document = altetix_exif_document_load_from_jpeg(
                jpegPath,
                buffer,
                (UIntPtr)(ulong)buffer.Capacity);

            // errorMessage is set whether or not loading succeeded, so callers should read it
            // together with a null return.
            errorMessage = buffer.ToString();
            // A zero handle gives null instead of an exception; otherwise the private constructor
            // takes ownership of the handle.
            return document == IntPtr.Zero ? null : new AltetixExifHelper(document);
        }

        /// <summary>Releases the native EXIF document owned by this helper.</summary>
        public void Dispose()
        {
            // Makes repeated calls harmless: a second Dispose, or the finalizer after Dispose,
            // finds IntPtr.Zero and does nothing.
            if (m_Document != IntPtr.Zero)
            {
                if (IsSupported)
                {
                    altetix_exif_document_destroy(m_Document);
                }
                // Clearing the handle makes any later access through Document throw
                // ObjectDisposedException.
                m_Document = IntPtr.Zero;
            }

            // After an explicit Dispose the finalizer no longer runs, so the handle is never
            // released twice.
            GC.SuppressFinalize(this);
        }

        /// <summary>Sets the serial number field.</summary>
        public AltetixExifResult SetSerialNumber(string serialNumber)
        {
            // Document throws if the helper is disposed or unsupported; otherwise the native
            // result code is returned unchanged and can be passed to ResultToString.
            return altetix_exif_document_set_serial_number(Document, serialNumber);
        }

        /// <summary>Gets the serial number field.</summary>
        public AltetixExifResult GetSerialNumber(out string serialNumber)
        {
            // GetString runs the native getter and converts the returned pointer only when the
            // result is Success.
            return GetString(altetix_exif_document_get_serial_number, out serialNumber);
        }

        /// <summary>Sets the owner ID field.</summary>
        public AltetixExifResult SetOwnerId(string ownerId)
        {
            return altetix_exif_document_set_owner_id(Document, ownerId);
        }

        /// <summary>Gets the owner ID field.</summary>
        public AltetixExifResult GetOwnerId(out string ownerId)
        {
            return GetString(altetix_exif_document_get_owner_id, out ownerId);
        }

        /// <summary>Sets latitude and longitude.</summary>
        public AltetixExifResult SetLocation(float latitude, float longitude)
        {
            // Both coordinates are passed to the native side as-is, with no range check in this
            // class.
            return altetix_exif_document_set_location(Document, latitude, longitude);
        }

        /// <summary>Gets latitude and longitude.</summary>
        public AltetixExifResult GetLocation(out float latitude, out float longitude)
        {
            return altetix_exif_document_get_location(Document, out latitude, out longitude);
        }

        /// <summary>Deletes latitude and longitude.</summary>
        public AltetixExifResult DeleteLocation()
        {
            return altetix_exif_document_delete_location(Document);
        }

        /// <summary>Sets the timestamp field.</summary>
        public AltetixExifResult SetTimestamp(string timestamp)
        {
            return altetix_exif_document_set_timestamp(Document, timestamp);
        }

        /// <summary>Gets the timestamp field.</summary>
        public AltetixExifResult GetTimestamp(out string timestamp)
        {
            return GetString(altetix_exif_document_get_timestamp, out timestamp);
        }

        /// <summary>Sets the asset ID field.</summary>
        public AltetixExifResult SetAssetId(string assetId)
        {
            return altetix_exif_document_set_asset_id(Document, assetId);
        }

        /// <summary>Gets the asset ID field.</summary>
        public AltetixExifResult GetAssetId(out string assetId)
        {
            return GetString(altetix_exif_document_get_asset_id, out assetId);
        }

        /// <summary>Sets the session ID field.</summary>
        public AltetixExifResult SetSessionId(string sessionId)
        {
            return altetix_exif_document_set_session_id(Document, sessionId);
        }

        /// <summary>Gets the session ID field.</summary>
        public AltetixExifResult GetSessionId(out string sessionId)
        {
            return GetString(altetix_exif_document_get_session_id, out sessionId);
        }

        /// <summary>Serializes the document into an Altetix APP15 payload.</summary>
        public AltetixExifResult Serialize(out byte[] buffer)
        {
            // The native call comes first; buffer is then reset so it stays null for any result
            // other than Success.
            AltetixExifResult result = altetix_exif_document_serialize(Document, out IntPtr nativeBuffer, out uint bufferSize);
            buffer = null;
            if (result == AltetixExifResult.Success)
            {
                try
                {
                    // A zero size yields an empty array rather than null, and the copy is skipped.
                    buffer = new byte[bufferSize];
                    if (bufferSize > 0)
                    {
                        // The checked cast throws OverflowException for sizes above int.MaxValue;
                        // the finally block still frees the native buffer.
                        Marshal.Copy(nativeBuffer, buffer, 0, checked((int)bufferSize));
                    }
                }
                finally
                {
                    // Runs only on the success path, after the copy or after a failure in it,
                    // because the native buffer is returned only on success.
                    altetix_exif_free_buffer(nativeBuffer);
                }
            }

            return result;
        }

        /// <summary>Updates the Altetix APP15 payload in a JPEG file.</summary>
        public AltetixExifResult UpdateFile(string jpegPath, out string errorMessage)
        {
            var buffer = new StringBuilder(ErrorMessageCapacity);
            // Document is evaluated before the native call, so a disposed helper throws before the
            // file is touched.
            AltetixExifResult result = altetix_exif_update_file(
                jpegPath,
                Document,
                buffer,
                (UIntPtr)(ulong)buffer.Capacity);

            // The message is returned alongside the result code, whether the update succeeded or
            // failed.
            errorMessage = buffer.ToString();
            return result;
        }

        /// <summary>Returns a human-readable result name.</summary>
        public static string ResultToString(AltetixExifResult result)
        {
            // This method is static and has no document, so it checks the platform directly
            // instead of going through Document.
            EnsureSupportedPlatform();
            return Marshal.PtrToStringAnsi(altetix_exif_result_to_string(result));
        }

        /// <summary>
        /// Used only by LoadFromJpeg, which has already checked the platform and a non-zero handle;
        /// this instance now owns the handle.
        /// </summary>
        private AltetixExifHelper(IntPtr document)
        {
            m_Document = document;
        }

        /// <summary>
        /// Releases the handle through Dispose if the caller never disposed the helper.
        /// </summary>
        ~AltetixExifHelper()
        {
            Dispose();
        }

        /// <summary>
        /// Matches every native string getter, so GetString can share the call-and-convert steps
        /// among all of them.
        /// </summary>
        private delegate AltetixExifResult GetStringDelegate(IntPtr document, out IntPtr value);

        /// <summary>
        /// Single gate for handle access: the platform check comes first, then the disposal check,
        /// so on this platform the platform error always wins.
        /// </summary>
        private IntPtr Document
        {
            get
            {
                EnsureSupportedPlatform();
                if (m_Document == IntPtr.Zero)
                {
                    throw new ObjectDisposedException(nameof(AltetixExifHelper));
                }

                return m_Document;
            }
        }

        private static void EnsureSupportedPlatform()
        {
            if (!IsSupported)
            {
                throw new PlatformNotSupportedException("Altetix EXIF is not supported on Windows.");
            }
        }

        private AltetixExifResult GetString(GetStringDelegate getString, out string value)
        {
            AltetixExifResult result = getString(Document, out IntPtr nativeValue);
            // On success PtrToStringAnsi copies the native text into a managed string, and a zero
            // pointer gives null; on failure value is null.
            value = result == AltetixExifResult.Success ? Marshal.PtrToStringAnsi(nativeValue) : null;
            return result;
        }
    }
}
