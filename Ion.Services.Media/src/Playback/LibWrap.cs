/*
 * Declares static P/Invoke entry points into Ion.Framework.Unmanaged.dll for creating,
 * configuring, driving and destroying native playback sources. A create call returns an opaque
 * IntPtr handle, which every other call takes as its first argument. Nothing in this class frees
 * that handle automatically, so it is released only when passed to PlaybackSourceDeleteInstance.
 * Each import sets SetLastError, so Marshal.GetLastWin32Error can be read right after a call, and
 * suppresses the unmanaged-code security stack walk.
 */
using System.Runtime.InteropServices;
using System.Security;
using System.Text;


namespace Ion.Services.Media.Playback
{
    public class LibWrap
    {
        #region ****************************** Unmanaged Playback Source Wrappers ****************************************

        /// <summary>
        /// Result codes of PlaybackBufferringSetFile. The explicit values must match the integers
        /// the native side returns, because the enum is marshaled as a raw 32-bit int.
        /// </summary>
        public enum PlaybackBuffering
        {
            PreviousVideoFile = -1,
            SeekCurrentVideoFile = 0,
            NextVideoFile = 1,
            NotPlaying = 99,
        }

        /// <summary>
        /// Passed by value as an int to PlaybackSourceCreateInstance, so these numbers must agree
        /// with the native enumeration.
        /// </summary>
        public enum PlaybackSourceType
        {
            Video = 0,
            Mp3 = 1,
            Wav = 2,
        }


        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "PlaybackSourceCreateInstance")]
        [SuppressUnmanagedCodeSecurity]
        public static extern System.IntPtr PlaybackSourceCreateInstance(PlaybackSourceType SourceType, uint streamId);


        /// <summary>
        /// Video variant that takes separate stream ids for picture and sound, unlike the single
        /// streamId of the generic create call.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "VideoPlaybackSourceCreateInstance")]
        [SuppressUnmanagedCodeSecurity]
        public static extern System.IntPtr VideoPlaybackSourceCreateInstance(uint videoStreamId, uint audioStreamId);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "PlaybackSourceDeleteInstance")]
        [SuppressUnmanagedCodeSecurity]
        public static extern void PlaybackSourceDeleteInstance(System.IntPtr instance);

        /// <summary>
        /// The password string is marshaled with the default ANSI character set for DllImport. The
        /// integer parameters are copied by value.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "PlaybackSourceSetParameters")]
        [SuppressUnmanagedCodeSecurity]
        public static extern void PlaybackSourceSetParameters(System.IntPtr instance, int start, int end, int scale, int speed, int keyFramesOnly, int keyFramesInterval, int repeat, string password);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "PlaybackSourceSetRepeat")]
        [SuppressUnmanagedCodeSecurity]
        public static extern void PlaybackSourceSetRepeat(System.IntPtr instance, int repeat);

        /// <summary>
        /// ElapseMs is written back by the native code. FileName is a caller-allocated buffer that
        /// the native side fills, so the StringBuilder must have enough capacity before the call.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "PlaybackSourceGetPlaybackInfo")]
        [SuppressUnmanagedCodeSecurity]
        public static extern void PlaybackSourceGetPlaybackInfo(System.IntPtr instance, ref int ElapseMs,  int Len, StringBuilder FileName);

        /// <summary>
        /// The four-byte integer returned by the native function is read directly as a
        /// PlaybackBuffering value.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "PlaybackBufferringSetFile")]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern PlaybackBuffering PlaybackBufferringSetFile(System.IntPtr instance, int start, int end, string filePath);


        /// <summary>
        /// I1 reads a single-byte native bool. The default four-byte BOOL marshaling would also
        /// read bytes the native side did not set.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "PlaybackSourcePlay")]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool PlaybackSourcePlay(System.IntPtr instance);

        /// <summary>
        /// Uses the same one-byte bool return convention as PlaybackSourcePlay.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "PlaybackSourcePause")]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool PlaybackSourcePause(System.IntPtr instance);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "PlaybackSourceStop")]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool PlaybackSourceStop(System.IntPtr instance);

        /// <summary>
        /// Uses the same one-byte bool return convention as PlaybackSourcePlay.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "PlaybackSourceClose")]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool PlaybackSourceClose(System.IntPtr instance);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "PlaybackSourceActivateStream")]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern void PlaybackSourceActivateStream(System.IntPtr instance);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "PlaybackSourceEnableSeamless")]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern void PlaybackSourceEnableSeamless(System.IntPtr instance);
        #endregion
    }
}
