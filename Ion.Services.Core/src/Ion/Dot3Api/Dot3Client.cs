using System;
using System.Runtime.InteropServices;
using Ion.Common;

namespace Ion.Dot3Api
{
    /// <summary>
    /// Wrapper for Dot3 API
    /// </summary>
    class Dot3Client
    {
        /// <summary>
        /// Version of the Dot3 API requested by the client.
        /// </summary>
        public const uint DOT3API_VERSION = 1;

        /// <summary>
        /// The specified 802.1x profile data is for all users.
        ///
        /// If this flag is not set, that profile is set for the current user making this API call.
        /// </summary>
        public const uint DOT3API_SET_EAPHOST_DATA_ALL_USERS = 1;

        /// <summary>
        /// Opens a Dot3 API client handle for the current session.
        ///
        /// https://docs.microsoft.com/en-us/previous-versions/windows/desktop/medianetdevn/dot3-open-handle
        /// </summary>
        [DllImport("dot3api.dll", CallingConvention = CallingConvention.Winapi,
            EntryPoint = "Dot3OpenHandle")]
        public static extern Int32
        Dot3OpenHandle(
          [In] uint clientVersion,
          [In, Out] IntPtr pReserved,
          out uint negotiatedVersion,
          out IntPtr clientHandle);

        /// <summary>
        /// Closes a Dot3 API client session handle previously opened by the Dot3OpenHandle.
        ///
        /// https://docs.microsoft.com/en-us/previous-versions/windows/desktop/medianetdevn/dot3-close-handle
        /// </summary>
        [DllImport("dot3api.dll", CallingConvention = CallingConvention.Winapi,
            EntryPoint = "Dot3CloseHandle")]
        public static extern Int32
        Dot3CloseHandle(
          [In] IntPtr clientHandle,
          [In, Out] IntPtr pReserved);

        /// <summary>
        /// Enumerates all Media Interfaces Controlled by the Dot3 Service. 
        ///
        /// https://docs.microsoft.com/en-us/previous-versions/windows/desktop/medianetdevn/dot3-enum-interfaces
        /// </summary>
        [DllImport("dot3api.dll", CallingConvention = CallingConvention.Winapi,
            EntryPoint = "Dot3EnumInterfaces")]
        public static extern Int32
        Dot3EnumInterfaces(
          [In] IntPtr clientHandle,
          [In, Out] IntPtr pReserved,
          out IntPtr ppInterfaceList);

        /// <summary>
        /// Gets the XML representation of an 802.1X profile associated with the Dot3 interface.
        /// The string is allocated by the API: read it with Marshal.PtrToStringUni and release it
        /// with Dot3FreeMemory.
        ///
        /// https://docs.microsoft.com/en-us/previous-versions/windows/desktop/medianetdevn/dot3-get-profile
        /// </summary>
        [DllImport("dot3api.dll", CallingConvention = CallingConvention.Winapi,
            EntryPoint = "Dot3GetProfile")]
        public static extern Int32
        Dot3GetProfile(
          [In] IntPtr clientHandle,
          [In, MarshalAs(UnmanagedType.LPStruct)] Guid interfaceGuid,
          [In] IntPtr pReserved,
          out IntPtr profileXml);

        /// <summary>
        /// Sets the XML representation of an 802.1X profile associated with the Dot3 interface, and returns an action code.
        ///
        /// https://docs.microsoft.com/en-us/previous-versions/windows/desktop/medianetdevn/dot3-set-profile
        /// </summary>
        [DllImport("dot3api.dll", CallingConvention = CallingConvention.Winapi,
            EntryPoint = "Dot3SetProfile")]
        public static extern Int32
        Dot3SetProfile(
          [In] IntPtr clientHandle,
          [In, MarshalAs(UnmanagedType.LPStruct)] Guid interfaceGuid,
          [In, MarshalAs(UnmanagedType.LPWStr)] String profileXml,
          [In] bool bOverride);

        /// <summary>
        /// Set the EAP user data for the specified profile and EAP Method to this interface
        ///
        /// https://docs.microsoft.com/en-us/previous-versions/windows/desktop/medianetdevn/dot3-set-profile-eap-user-data
        /// </summary>
        [DllImport("dot3api.dll", CallingConvention = CallingConvention.Winapi,
            EntryPoint = "Dot3SetProfileEapUserData")]
        public static extern Int32
        Dot3SetProfileEapUserData(
          [In] IntPtr clientHandle,
          [In, MarshalAs(UnmanagedType.LPStruct)] Guid interfaceGuid,
          [In, MarshalAs(UnmanagedType.U1)] Byte eapMethodType,
          [In] uint eapMethodVendorId,
          [In] uint eapMethodVendorType,
          [In] uint eapMethodAuthorId,
          [In] uint flags,
          [In] uint eapUserDataSize,
          [In] IntPtr pEapUserData);

        /// <summary>
        /// Deletes the profile data associated with the interface parameter.
        ///
        /// https://docs.microsoft.com/en-us/previous-versions/windows/desktop/medianetdevn/dot3-delete-profile
        /// </summary>
        [DllImport("dot3api.dll", CallingConvention = CallingConvention.Winapi,
            EntryPoint = "Dot3DeleteProfile")]
        public static extern Int32
        Dot3DeleteProfile(
          [In] IntPtr clientHandle,
          [In, MarshalAs(UnmanagedType.LPStruct)] Guid interfaceGuid);

        /// <summary>
        /// Restarts the authentication process on the specified media interface.
        ///
        /// https://docs.microsoft.com/en-us/previous-versions/windows/desktop/medianetdevn/dot3-reconnect
        /// </summary>
        [DllImport("dot3api.dll", CallingConvention = CallingConvention.Winapi,
            EntryPoint = "Dot3ReConnect")]
        public static extern Int32
        Dot3ReConnect(
          [In] IntPtr clientHandle,
          [In, MarshalAs(UnmanagedType.LPStruct)] Guid interfaceGuid,
          [In] IntPtr pReserved);


        // other utility functions

        /// <summary>
        /// Frees the memory allocated for the parameter pMemory.
        ///
        /// https://docs.microsoft.com/en-us/previous-versions/windows/desktop/medianetdevn/dot3-free-memory
        /// </summary>
        [DllImport("dot3api.dll", CallingConvention = CallingConvention.Winapi,
            EntryPoint = "Dot3FreeMemory")]
        public static extern void
        Dot3FreeMemory(IntPtr pMemory);

        /// <summary>
        /// Converts the parameter reasonCode into an array of Unicode characters.
        ///
        /// https://docs.microsoft.com/en-us/previous-versions/windows/desktop/medianetdevn/dot3-reason-code-to-string
        /// </summary>
        [DllImport("dot3api.dll", CallingConvention = CallingConvention.Winapi,
            EntryPoint = "Dot3ReasonCodeToString", CharSet = CharSet.Unicode)]
        public static extern Int32
        Dot3ReasonCodeToString(
          [In] int reasonCode,
          [In] int bufferSize,
          [In, Out] System.Text.StringBuilder stringBuffer,
          IntPtr pReserved);
    }
}
