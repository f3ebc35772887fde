/*
 * Declares P/Invoke entry points into Ion.Framework.Unmanaged.dll. They release serialized variant
 * lists and drive the audio input manager: service lifecycle, input creation, start and stop,
 * input and encoder configuration, and decorator parameters. Each import keeps the native last
 * error for Marshal.GetLastWin32Error and skips the runtime security stack walk on every call.
 */
using System;
using System.Runtime.InteropServices;
using Ion.Framework;

namespace Ion.Services.Media.Audio
{
    internal class LibWrap
    {
        /// <summary>
        /// Frees a buffer made by VariantList.SerializeToUnmanaged or handed back through a
        /// ppResult pointer; AudioDecoder zeroes its pointer after each call so a buffer is not
        /// released twice.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern void VariantListReleaseStream(IntPtr pVariantList);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern void AudioInputManagerServiceCreate();

        /// <summary>
        /// The I1 return marshalling reads the native result as a one-byte bool instead of the
        /// default four-byte BOOL mapping.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool AudioInputManagerServiceInitialize();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool AudioInputManagerServiceStart();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern void AudioInputManagerServiceStop();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern void AudioInputManagerServiceShutdown();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern void AudioInputManagerServiceDestroy();

        /// <summary>
        /// The configure functions take a serialized variant list and may return a result list
        /// through ppResult; the caller owns that list and frees it with VariantListReleaseStream,
        /// and the Int32 return is a status code.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern Int32 AudioInputManagerConfigureInput(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId,
            IntPtr pVariantList, ref IntPtr ppResult);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern Int32 AudioInputManagerCreateInput(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId, MediaProviderRpcAudioInputCreationMode Mode);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern Int32 AudioInputManagerStartInput(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern Int32 AudioInputManagerStopInput(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern Int32 AudioInputManagerConfigureEncoder(BoardInfoBoard Board, BoardInfoCpu Cpu, Int32 inputId,
                 IntPtr pVariantList, ref IntPtr ppResult);

        /// <summary>
        /// Addresses the target by stream manager id and decorator type rather than by board, CPU
        /// and input, but uses the same variant list and result pointer convention.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern Int32 SetDecoratorParameters(UInt32 StreamManagerID, MediaProviderRpcDecodratorType DecoratorType,
                IntPtr pVariantList, ref IntPtr ppResult);
    }
}
