/*
 * Declares the P/Invoke entry points that reach the video input manager in the native
 * Ion.Framework.Unmanaged.dll. They cover service-wide calls, the creation, start, configuration
 * and status of inputs and encoders, and sensor, HDMI, codec and decorator calls. Most calls take
 * board and CPU values to pick a target, often with an input or encoder number, and most return an
 * int result. The configuration and status calls share one shape: an input variant list pointer,
 * plus a ref pointer that native code fills. Every declaration sets SetLastError, so
 * Marshal.GetLastWin32Error right after a call reads the native error, and each skips the per-call
 * unmanaged code permission stack walk.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

using Ion.Framework;

// ReSharper disable once CheckNamespace
namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Internal and holding only static externs, so only code in this assembly can call these
    /// functions.
    /// </summary>
    internal class LibWrap
    {
        /// <summary>
        /// Takes only a variant list pointer and returns nothing.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern void VariantListReleaseStream(IntPtr pVariantList);

        /// <summary>
        /// The service-wide calls take no arguments at all, unlike the targeted calls further down.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern void VideoInputManagerServiceCreate();

        /// <summary>
        /// MarshalAs I1 reads the return as a one-byte bool; without it the marshaller would expect
        /// a four-byte BOOL. Start below is declared the same way.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VideoInputManagerServiceInitialize();

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VideoInputManagerServiceStart();

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern void VideoInputManagerServiceStop();

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern void VideoInputManagerServiceShutdown();

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern void VideoInputManagerServiceDestroy();

        /// <summary>
        /// pVariantList carries the input list; ppResult, passed by ref, receives a pointer written
        /// by native code, so the caller must pass a variable it reads after the call.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerServiceConfigure(BoardInfoBoard Board, BoardInfoCpu Cpu, IntPtr pVariantList, ref IntPtr ppResult);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerConfigureInput(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId, IntPtr pVariantList, ref IntPtr ppResult);

        /// <summary>
        /// Same shape as ConfigureInput, with an extra MotionRoi argument before the list.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerConfigureInputMotion(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId, Int32 MotionRoi, IntPtr pVariantList, ref IntPtr ppResult);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerConfigureInputText(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId, IntPtr pVariantList, ref IntPtr ppResult);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerConfigureInputPrivacy(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId, IntPtr pVariantList, ref IntPtr ppResult);

        /// <summary>
        /// Creation passes three enum-typed values by value instead of a variant list and returns
        /// only an int.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerCreateInput(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId, MediaProviderRpcInputCreationMode InputMode, MediaProviderRpcDigitalInputFormat InputFormat, MediaProviderRpcEncoderMirror encoderMirror);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerStartInput(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerStopInput(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId);

        /// <summary>
        /// Status reads follow the same list-in, pointer-out shape as configuration, so the caller
        /// gets data back only through ppResult.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerGetInputStatus(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId, IntPtr pVariantList, ref IntPtr ppResult);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerConfigureSensor(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId, IntPtr pVariantList, ref IntPtr ppResult);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerGetSensorStatus(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId, IntPtr pVariantList, ref IntPtr ppResult);

        /// <summary>
        /// Encoder creation takes the source type, width and height as unsigned 32-bit values, with
        /// no variant list involved.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerCreateEncoder(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId, Int32 encoderId, UInt32 videoSourceType, UInt32 width, UInt32 height);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerConfigureEncoder(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId, Int32 encoderId, IntPtr pVariantList, ref IntPtr ppResult);

        /// <summary>
        /// Takes only the target numbers, with no list and no result pointer; the int return is all
        /// that comes back.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerRequestIFrame(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId, Int32 encoderId);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerGetEncoderStatus(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId, Int32 encoderId, IntPtr pVariantList, ref IntPtr ppResult);

        /// <summary>
        /// Addressed by a StreamManagerID rather than by board, CPU and input, with the decorator
        /// kind given by an enum.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SetDecoratorParameters(UInt32 StreamManagerID, MediaProviderRpcDecodratorType DecoratorType, IntPtr pVariantList, ref IntPtr ppResult);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerIsAlive(BoardInfoBoard Board, BoardInfoCpu Cpu);

        /// <summary>
        /// Takes an unsigned CodecId where the other status calls take an input or encoder number.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int MediaGetCodecStatus(BoardInfoBoard Board, BoardInfoCpu Cpu, UInt32 CodecId, IntPtr pVariantList, ref IntPtr ppResult);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerChangeHpdState(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId, Int32 HpdState);

        /// <summary>
        /// The EDID bytes go as a raw pointer, with their length in DataSize; the memory must stay
        /// valid and unmoved during the call, for example pinned or allocated with
        /// Marshal.AllocHGlobal.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerSetEdidData(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId, IntPtr pData, Int32 DataSize);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerSetColorSpace(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId, Int32 Color);

        /// <summary>
        /// Sends a variant list with no result pointer, while GetSensorSerial below receives its
        /// variant list through the ref pointer instead of taking one.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerSendSerialToSensor(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId, IntPtr pVariantList);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerGetSensorSerial(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId, ref IntPtr ppVariantList);

        /// <summary>
        /// Returns void, so no result code is available, and On is passed as an Int32 rather than a
        /// bool.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern void VideoInputManagerSetHdmiSpecialMode(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 On);

        /// <summary>
        /// This pair names the target with an argument called inst and follows the list-in,
        /// pointer-out shape.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerConfigureInputCtrl(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inst, IntPtr pVariantList, ref IntPtr ppResult);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int VideoInputManagerGetInputCtrl(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inst, IntPtr pVariantList, ref IntPtr ppResult);
    }
}
