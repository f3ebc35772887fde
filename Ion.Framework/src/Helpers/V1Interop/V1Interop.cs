/*
 * COM interop declarations: a sequential one-field struct holding a days interval, and an
 * IUnknown-based enumerator of work items.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;

namespace Ion.Framework.Helpers.V1Interop
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct Daily
    {
        public ushort DaysInterval;
    }

    [Guid("148BD528-A2AB-11CE-B11F-00AA00530503")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SuppressUnmanagedCodeSecurity]
    internal interface IEnumWorkItems
    {
        /// <summary>
        /// PreserveSig hands back the raw HRESULT instead of throwing, and Fetched tells how many
        /// names Names points to.
        /// </summary>
        [PreserveSig]
        int Next([In] uint RequestCount, out IntPtr Names, out uint Fetched);
        void Skip([In] uint Count);
        void Reset();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumWorkItems Clone();
    }
}
