/*
 * Declares the managed entry points into the unmanaged framework library that drive video outputs
 * and their decoders. A manager handle from VideoOutputManagerCreate is passed as pInst to most
 * calls until VideoOutputManagerDelete releases it. Outputs are addressed by board, CPU and output
 * number, and decoders additionally by decoder id. Configuration and status calls take a
 * serialized variant list in pVariantList and receive a native result stream through ppResult;
 * VariantListReleaseStream frees such streams.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Ion.Framework;

namespace Ion.Services.Media.Video
{
    internal class OutputLibWrap
    {
        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error read the native error after the call, and
        /// SuppressUnmanagedCodeSecurity skips the per-call security stack walk; every declaration
        /// below uses the same pair.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        public static extern void VariantListReleaseStream(IntPtr pVariantList);
        /// <summary>
        /// Returns the native handle that the pInst parameters below expect; no call may use it
        /// after it has been passed to VideoOutputManagerDelete.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr VideoOutputManagerCreate();
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        public static extern void VideoOutputManagerDelete(IntPtr pInst);
        /// <summary>
        /// ppResult is overwritten with a pointer to a native result stream, so callers start it at
        /// IntPtr.Zero and free it with VariantListReleaseStream when it comes back non-zero, the
        /// same pattern VideoText uses on the input side.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        public static extern int VideoOutputManagerConfigureOutput(
            IntPtr pInst,
            BoardInfoBoard Board,
            BoardInfoCpu Cpu,
            int outputId,
            IntPtr pVariantList,
            ref IntPtr ppResult
        );
        /// <summary>
        /// The decoder count enum is marshalled as its underlying integer, and DecInfo is passed by
        /// value as a raw 32-bit word.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        public static extern int VideoOutputManagerCreateOutput(
            IntPtr pInst,
            BoardInfoBoard Board,
            BoardInfoCpu Cpu,
            int outputId,
            MediaProviderRpcVideoOutDecoderCount decCount,
            UInt32 DecInfo
        );
        /// <summary>
        /// Start and stop address an output by the same board, CPU and output number triple that
        /// was given to VideoOutputManagerCreateOutput.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        public static extern int VideoOutputManagerStartOutput(
            IntPtr pInst,
            BoardInfoBoard Board,
            BoardInfoCpu Cpu,
            int outputId
        );
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        public static extern int VideoOutputManagerStopOutput(
            IntPtr pInst,
            BoardInfoBoard Board,
            BoardInfoCpu Cpu,
            int outputId
        );
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        public static extern int VideoOutputManagerGetOutputStatus(
            IntPtr pInst,
            BoardInfoBoard Board,
            BoardInfoCpu Cpu,
            int outputId,
            IntPtr pVariantList,
            ref IntPtr ppResult
        );
        /// <summary>
        /// Unlike most calls here, text configuration and stream state take no manager handle, so
        /// they work without a VideoOutputManagerCreate result; osdId picks the text overlay on the
        /// output.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        public static extern int VideoOutputManagerConfigureOutputText(
            BoardInfoBoard board,
            BoardInfoCpu cpu,
            int outputId,
            int osdId,
            IntPtr pVariantList,
            ref IntPtr ppResult
        );
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        public static extern int VideoOutputManagerSetStreamState(
            BoardInfoBoard board,
            BoardInfoCpu cpu,
            int outputId,
            int osdId, 
            StreamStatus status
        );

        /// <summary>
        /// Decoder configuration and status share one shape: an output number plus a decoder id, an
        /// input variant list and a returned result stream.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true),
         SuppressUnmanagedCodeSecurity]
        public static extern int VideoOutputManagerConfigureDecoder(IntPtr pInst,
                                                    BoardInfoBoard Board,
                                                    BoardInfoCpu Cpu,
                                                    Int32 outputId,
                                                    Int32 decoderId,
                                                    IntPtr pVariantList,
                                                    ref IntPtr ppResult);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true),
         SuppressUnmanagedCodeSecurity]
        public static extern int VideoOutputManagerGetDecoderStatus(IntPtr pInst,
                                                    BoardInfoBoard Board,
                                                    BoardInfoCpu Cpu,
                                                    Int32 outputId,
                                                    Int32 decoderId,
                                                    IntPtr pVariantList,
                                                    ref IntPtr ppResult);
        /// <summary>
        /// active is a 32-bit unsigned flag rather than a bool, so the native side receives an
        /// explicit 4-byte integer; outputNo plays the role that outputId has elsewhere.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true),
         SuppressUnmanagedCodeSecurity]
        public static extern int VideoOutputManagerSetDecoderActiveState(IntPtr pInst,
                                                        BoardInfoBoard Board,
                                                        BoardInfoCpu Cpu,
                                                        Int32 outputNo,
                                                        Int32 decoderId,
                                                        UInt32 active);
    }
}
