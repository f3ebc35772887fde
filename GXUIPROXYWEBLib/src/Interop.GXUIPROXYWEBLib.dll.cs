/*
 * Declares managed COM interop types: dual interfaces for video compression settings, delegate
 * types for the proxy's event callbacks, and enums whose values cross the COM boundary. Callers
 * get a COM object and cast it to one of these interfaces, and the runtime routes each call
 * through COM. The interfaces share method shapes but are separate types identified by GUID, so
 * casting an object to one succeeds only if it implements that GUID.
 */
namespace GXUIPROXYWEBLib
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// TypeLibType 4160 is FDispatchable plus FDual, so members can be called through the vtable or
    /// late-bound through IDispatch by DispId.
    /// </summary>
    [TypeLibType(4160), ComImport, Guid("56D78F82-586C-4F53-8FF7-69466BC608EF")]
    public interface IGxVCSMpeg2VideoCompression
    {
        /// <summary>
        /// InternalCall gives no managed body; the runtime forwards the call to the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [TypeLibType(4160), ComImport, Guid("AEA25ACF-526C-44E2-90A0-BFF71D40F7C4")]
    public interface IGxVCSMpeg4VideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }

    /// <summary>
    /// Combines the bitrate members of IGxVideoCompression with SaveCompressionChanges but does not
    /// inherit from it, so it must be cast to separately.
    /// </summary>
    [TypeLibType(4160), Guid("9092C0FB-9F21-4634-919A-0762093DDA5A"), ComImport]
    public interface IGxVSIPMpeg4VideoCompression
    {
        /// <summary>
        /// DispIds 1 and 2 match the bitrate members in the other interfaces, so a late-bound call
        /// by DispId reaches the same slot on any of them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        bool IsBitrateControlled();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void EnableBitrateControl([In] bool fValue);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [TypeLibType(4160), Guid("C9CAE259-EE2F-42C9-B460-71058ADFCBA5"), ComImport]
    public interface IGxVideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        bool IsBitrateControlled();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void EnableBitrateControl([In] bool fValue);
    }

    [TypeLibType(4160), Guid("0BAAC4E4-F43B-4971-9968-2AEBF730DCB1"), ComImport]
    public interface IGxVivotekMjpegVideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, TypeLibType(4160), Guid("D2548F05-4181-4837-A314-6AFD7DB9195E")]
    public interface IGxVivotekMpeg4VideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        bool IsBitrateControlled();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void EnableBitrateControl([In] bool fValue);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }

    /// <summary>
    /// ComVisible(false) keeps these handler delegates out of any type library exported from this
    /// assembly; the entity argument arrives as an IDispatch object.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IGxUIProxyVBEvents_OnAddEntityEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object entity);

    [ComVisible(false)]
    public delegate void _IGxUIProxyVBEvents_OnFederationLogoffEventHandler();

    [ComVisible(false)]
    public delegate void _IGxUIProxyVBEvents_OnFederationLogonEventHandler();

    [ComVisible(false)]
    public delegate void _IGxUIProxyVBEvents_OnFOSCancelConnectEventHandler([In] bool bOnDirConnect);

    /// <summary>
    /// The position values arrive as single-precision floats, and nContextData is handed back to
    /// the handler unchanged as an int.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IGxUIProxyVBEvents_OnGetPtzPositionEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bstrPTZGuid, [In] float dPosX, [In] float dPosY, [In] float dPosZoom, [In] int nContextData);

    [ComVisible(false)]
    public delegate void _IGxUIProxyVBEvents_OnLogoffEventHandler();

    [ComVisible(false)]
    public delegate void _IGxUIProxyVBEvents_OnLogonEventHandler();

    [ComVisible(false)]
    public delegate void _IGxUIProxyVBEvents_OnUserInactiveEventHandler();

    [Guid("B168873A-52E3-440E-B882-9FEB4FBC3A4D")]
    public enum eGxActiResolution
    {
        GX_ACTIRESOLUTION_1280x1024 = 908,
        GX_ACTIRESOLUTION_1280x720 = 907,
        GX_ACTIRESOLUTION_160x112 = 905,
        GX_ACTIRESOLUTION_320x240 = 906,
        GX_ACTIRESOLUTION_4CIF = 902,
        GX_ACTIRESOLUTION_CIF = 901,
        GX_ACTIRESOLUTION_D1 = 903,
        GX_ACTIRESOLUTION_NONE = 0,
        GX_ACTIRESOLUTION_QCIF = 900,
        GX_ACTIRESOLUTION_VGA = 904
    }

    [Guid("9D71D8A5-0FF8-4799-9D79-71E3FB0C8DAD")]
    public enum eGxAlarmAckType
    {
        E_GXALARMACKTYPE_CUSTOM = 3,
        E_GXALARMACKTYPE_NEGATIVE = 2,
        E_GXALARMACKTYPE_NONE = 0,
        E_GXALARMACKTYPE_POSITIVE = 1
    }

    [Guid("95B8B93A-C891-4867-A911-F76D7CCE06EC")]
    public enum eGxAlarmBroadcastMode
    {
        /// <summary>
        /// No values are written, so ALL is 0 and SEQUENTIAL is 1; reordering the members would
        /// change what the COM side receives.
        /// </summary>
        GX_ALARMBROADCASTMODE_ALL,
        GX_ALARMBROADCASTMODE_SEQUENTIAL
    }
}
