/*
 * Declares the P/Invoke entry points into one native library, covering two handle-based APIs.
 * IonRecorderCreateInstance returns an IntPtr that is the first argument of every other
 * IonRecorder call, and IonRecorderDeleteInstance takes it back. Most per-source calls also take
 * an int id. FfmpegConverterInit likewise returns the IntPtr passed first to each Ffmpeg call, and
 * FfmpegConverterDestroy takes it back. The enums are passed by value, so their numeric values are
 * part of the binary contract with the native side.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Ion.Framework;
using Ion.Framework.AsfFileParser;
using Ion.Framework.Logging;

namespace Ion.Services.Media.Recorder
{
    internal class LibWrap
    {
        // Don't change the values: strongly correlate with Ion.Framework.Unmanaged API (recorder.h)
        [Flags]
        public enum SignatureFormat
        {
            /// <summary>
            /// Because of [Flags], members combine bitwise. NONE is zero, so it means no bit is set
            /// rather than being a bit of its own.
            /// </summary>
            NONE = 0x0000,
            SHA256_FRAME_FILE = 0x00000001
        }
        public enum EncryptionType
        {
            /// <summary>
            /// Not [Flags]: exactly one of these values is passed to IonRecorderSetEncryptionKey.
            /// </summary>
            NONE = 0,
            Twofish = 1,
            Aes256 = 2,
        }

        // This one strongly correlates with Ion.Framework.Unmanaged API (ffmpeg_wrap.h)
        public enum CodecType
        {
            /// <summary>
            /// Only the first member is given a value. The rest count up from it: FFMPEG_H264 = 1,
            /// FFMPEG_H265 = 2, FFMPEG_AAC = 3, FFMPEG_NO_AUDIO = 4. Inserting a member anywhere
            /// but the end shifts every later value.
            /// </summary>
            FFMPEG_INVALID_CODEC = 0,
            FFMPEG_H264,
            FFMPEG_H265,
            FFMPEG_AAC,
            FFMPEG_NO_AUDIO
        }

        /// <summary>
        /// DllImport resolves this name on the first call to any import, so a missing library
        /// surfaces as DllNotFoundException at that call, not at startup.
        /// </summary>
        public const string DllBaseName = "Ion.Framework.Unmanaged.dll";

        /// <summary>
        /// With SetLastError the runtime saves the native last-error code after each call, readable
        /// through Marshal.GetLastWin32Error. SuppressUnmanagedCodeSecurity skips the
        /// unmanaged-code permission stack walk on runtimes that perform one.
        /// </summary>
        [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr IonRecorderCreateInstance();

        [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void IonRecorderDeleteInstance(IntPtr instance);

        [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void IonRecorderStart(IntPtr instance, int id);

        [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void IonRecorderStop(IntPtr instance, int id);

        /// <summary>
        /// With no MarshalAs, the two bool parameters marshal as 4-byte Win32 BOOL values, and the
        /// strings use the DllImport default character set.
        /// </summary>
        [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void IonRecorderSetStorageParams(IntPtr instance, string storagePath,
            uint minFileDuration, uint maxFileDuration, uint maxFileSize, bool useLocalTime, uint recEventId, bool simpleMode);

        /// <summary>
        /// isPreBuffered is an int flag rather than a bool. The int result is the only value this
        /// wrapper returns from registration.
        /// </summary>
        [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int IonRecorderRegisterVideoSource(IntPtr instance, string deviceSerial, int board, int input,
            int streamId, string friendlyCameraName, int isPreBuffered);

        [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void IonRecorderUnregisterVideoSource(IntPtr instance, int id);

        [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void IonRecorderUpdateMediaAssociation(IntPtr instance, int id, int audioStreamId);

        [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void IonRecorderUpdateFriendlyCameraName(IntPtr instance, int id, string friendlyCameraName);

        [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void IonRecorderMuteAudio(IntPtr instance, int id, int mute);

        [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern LibWrap.SignatureFormat IonRecorderGetSupportedSignatureFormat(IntPtr instance);

        /// <summary>
        /// The MarshalAs(I1) return reads a single byte as the bool. The other bool-returning
        /// imports, at 538 and 542, use the default 4-byte BOOL.
        /// </summary>
        [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IonRecorderSetSignatureFormat(IntPtr instance, LibWrap.SignatureFormat format);

	    [DllImport(DllBaseName, SetLastError = true)]
	    [SuppressUnmanagedCodeSecurity]
	    public static extern void IonRecorderSetEncryptionKey(IntPtr instance, string key, LibWrap.EncryptionType type);

	    [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
	    public static extern void IonRecorderSetDeviceName(IntPtr instance, string deviceName);

	    [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
	    public static extern void IonRecorderSetAlarmsDefinition(IntPtr instance, IntPtr variant);

	    [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
	    public static extern void IonRecorderAddAlarmsDefinition(IntPtr instance, int alarmId, string alarmName);

	    [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
	    public static extern void IonRecorderTriggerAlarm(IntPtr instance, int id, int alarmId, int on, string pSource, ulong timestamp);

	    [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
	    public static extern void IonRecorderTriggerFileClose(IntPtr instance, int id);

	    /// <summary>
	    /// The ref ulong passes the caller's variable by address. Its value on entry goes in, and
	    /// whatever the native side writes is seen after the call returns.
	    /// </summary>
	    [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
	    public static extern bool IonRecorderGetFirstIframeTs(IntPtr instance, int id, ref ulong timestamp);

	    [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool IonRecorderGetRecordingStartWall(IntPtr instance, int id, ref ulong wallUs);

        [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
	    public static extern void IonRecorderSetSavePreBuffered(IntPtr instance, int id, uint duration, 
            ulong lastTimestamp, ulong mainStartWall);

	    [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void IonRecorderUpdateMetadata(IntPtr instance, int id, string metadata);

        [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void IonRecorderUpdateWearerId(IntPtr instance, int id, string metadata);
        
        /// <summary>
        /// The byte array is passed as a pointer to its data; no length goes with it.
        /// </summary>
        [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void IonRecorderUpdateRecordingSession(IntPtr instance, int id, byte[] sessionId);

        /// <summary>
        /// The converter handle returned here is the first argument of every Ffmpeg import below
        /// it.
        /// </summary>
        [DllImport(DllBaseName, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FfmpegConverterInit();

        [DllImport(DllBaseName, SetLastError = true)]
        public static extern int FfmpegConverterDestroy(IntPtr converter_ptr);

        [DllImport(DllBaseName, SetLastError = true)]
        public static extern int FfmpegConverterCreateMp4File(IntPtr converter_ptr, String fileName, CodecType videoCodecType,
            CodecType audioCodecType, Int32 videoWidth, Int32 videoHeight, Int32 audioSampleRate, Int32 framerate);

        /// <summary>
        /// Unlike sessionId at 559, the frame bytes go with an explicit size, so the array may be
        /// longer than the frame.
        /// </summary>
        [DllImport(DllBaseName, SetLastError = true)]
	    public static extern int FfmpegConverterSendFrame(IntPtr converter_ptr,
		    Int64 input_pts, Int64 input_dts, Int64 input_duration, Int32 input_framerate, Byte[] data, Int32 size, CodecType codecType);

        [DllImport(DllBaseName, SetLastError = true)]
	    public static extern int FfmpegAddMetadata(IntPtr converter_ptr, String title, String content);

        [DllImport(DllBaseName, SetLastError = true)]
        public static extern int FfmpegConverterCloseMp4File(IntPtr converter_ptr);
    }
}
