/*
 * Declares static entry points into a native library for an audio output manager: one returns a
 * pointer, one deletes by pointer, and the rest take a pointer plus board, CPU and output
 * identifiers to create, configure, start or stop an output or configure its decoder. Each entry
 * records the native last-error value, readable through Marshal.GetLastWin32Error right after the
 * call, and skips the runtime's security stack walk.
 */
using Ion.Framework;

using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

namespace Ion.Services.Media.Audio
{
  internal class OutputLibWrap
  {
    [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void VariantListReleaseStream(IntPtr pVariantList);

    [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern IntPtr AudioOutputManagerCreate();

    [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void AudioOutputManagerDelete(IntPtr pInst);

    /// <summary>
    /// ppResult is passed by reference, so the native side can write a pointer back into the
    /// caller's variable, while pVariantList crosses as a raw pointer with no marshaling.
    /// </summary>
    [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 AudioOutputManagerConfigureOutput(
      IntPtr pInst,
      BoardInfoBoard Board,
      BoardInfoCpu Cpu,
      Int32 outputId,
      IntPtr pVariantList,
      ref IntPtr ppResult);

    [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 AudioOutputManagerCreateOutput(
      IntPtr pInst,
      BoardInfoBoard Board,
      BoardInfoCpu Cpu,
      Int32 outputId,
      MediaProviderRpcAudioInputCreationMode Mode);

    [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 AudioOutputManagerStartOutput(
      IntPtr pInst,
      BoardInfoBoard Board,
      BoardInfoCpu Cpu,
      Int32 outputId);

    [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 AudioOutputManagerStopOutput(
      IntPtr pInst,
      BoardInfoBoard Board,
      BoardInfoCpu Cpu,
      Int32 outputId);

    /// <summary>
    /// Takes the same arguments as AudioOutputManagerConfigureOutput, with decoderId added after
    /// outputId.
    /// </summary>
    [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 AudioOutputManagerConfigureDecoder(
      IntPtr pInst,
      BoardInfoBoard Board,
      BoardInfoCpu Cpu,
      Int32 outputId,
      Int32 decoderId,
      IntPtr pVariantList,
      ref IntPtr ppResult);
  }
}
