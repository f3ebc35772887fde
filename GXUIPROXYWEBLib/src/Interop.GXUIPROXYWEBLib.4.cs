/*
 * Declares COM interfaces that let managed code call objects implemented outside .NET. There is
 * one broad entity interface for camera, PTZ, monitor and device control, a GUID list that
 * supports enumeration, and several one-method compression interfaces. Each interface is ComImport
 * with a fixed Guid, so the runtime reaches it on a COM object through QueryInterface rather than
 * through a managed class. No method has a body: the InternalCall/Runtime attributes make the
 * runtime forward each call to the COM object. Parameters typed object travel as VARIANTs and
 * strings as BSTRs, as their MarshalAs attributes say.
 */
namespace GXUIPROXYWEBLib
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// No InterfaceType attribute is given, so the interface is treated as dual, and early-bound
    /// calls use vtable slots taken from declaration order. Reordering, inserting or removing a
    /// member shifts every later slot and sends calls to the wrong native method. DispIds serve
    /// only late-bound IDispatch callers and need not follow that order; for example, 0x12 comes
    /// after 0x384.
    /// </summary>
    [ComImport, TypeLibType((short) 0x1040), Guid("7429973E-7497-43C4-94DE-98C6716DD9E4")]
    public interface IGxEntityProxy
    {
        /// <summary>
        /// Takes the GUID as a VARIANT, whereas ViewCameraInMonitor and the member methods take
        /// GUIDs as BSTR strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void SetGuid([In, MarshalAs(UnmanagedType.Struct)] object bstrGuid);
        /// <summary>
        /// Both the return value and the message come back as VARIANTs. The out parameter is
        /// written by the COM object, so whatever the caller held in it before is not read.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        object GetLastError([MarshalAs(UnmanagedType.Struct)] out object out_bstrErrorMsg);
        /// <summary>
        /// The whole list arrives in one out VARIANT, so callers must check the runtime type of the
        /// object they receive.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
        void GetChildrenList([MarshalAs(UnmanagedType.Struct)] out object out_pChildGuid);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)]
        void SetParentEntity([In, MarshalAs(UnmanagedType.Struct)] object bstrGuid);
        /// <summary>
        /// The enum travels as its integer value, and the two int parameters are passed with it
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x67)]
        void ControlPTZ([In] eGxPTZCommand in_vPTZOperationCode, [In] int in_vParameter1, [In] int in_vParameter2);
        /// <summary>
        /// Returns the raw int from the COM object rather than a marshaled bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x69)]
        int IsPTZOperationSupported([In] eGxPTZCommand in_vPTZOperationCode);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x70)]
        void SetVideoQuality([In, MarshalAs(UnmanagedType.Struct)] object in_vBitRate, [In, MarshalAs(UnmanagedType.Struct)] object in_vFrameRate, [In, MarshalAs(UnmanagedType.Struct)] object in_vQuantization);
        /// <summary>
        /// A bool on a COM interface is marshaled by default as VARIANT_BOOL, so true arrives as -1
        /// and false as 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x79)]
        void LockPtz([In] bool in_nLock);

        /// <summary>
        /// A get_/set_ pair sharing a DispId, here 0x7c, forms one COM property with a getter and a
        /// setter, and SpecialName marks both as accessors. The property is indexed by a VARIANT
        /// preset ID. The setter takes the key first and the new name second, although the second
        /// parameter's name starts with out_.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x7c)]
        string get_PtzPresetName([In, MarshalAs(UnmanagedType.Struct)] object in_vPresetID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x7c)]
        void set_PtzPresetName([In, MarshalAs(UnmanagedType.Struct)] object in_vPresetID, [In, MarshalAs(UnmanagedType.BStr)] string out_pbstrPresetName);

        /// <summary>
        /// Follows the same indexed-property shape as the preset name, keyed by pattern ID under
        /// DispId 0x7d.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x7d), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string get_PtzPatternName([In, MarshalAs(UnmanagedType.Struct)] object in_vPatternID);
        [DispId(0x7d), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_PtzPatternName([In, MarshalAs(UnmanagedType.Struct)] object in_vPatternID, [MarshalAs(UnmanagedType.BStr), In] string out_pbstrPatternName);

        /// <summary>
        /// Reading returns a plain int, but the matching setter takes a VARIANT. Contrast, Hue,
        /// VideoStandard and Saturation below have the same asymmetric pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x7e)]
        int get_Brigthness();
        /// <summary>
        /// The parameter is an input, as its In attribute shows, despite the out_ prefix in its
        /// name.
        /// </summary>
        [DispId(0x7e), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_Brigthness([In, MarshalAs(UnmanagedType.Struct)] object out_plValue);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x7f)]
        int get_Contrast();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x7f)]
        void set_Contrast([In, MarshalAs(UnmanagedType.Struct)] object out_plValue);

        [DispId(0x80), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int get_Hue();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x80)]
        void set_Hue([In, MarshalAs(UnmanagedType.Struct)] object out_plValue);

        [DispId(0x81), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int get_VideoStandard();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x81)]
        void set_VideoStandard([In, MarshalAs(UnmanagedType.Struct)] object out_pvValue);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x83)]
        int get_Saturation();
        [DispId(0x83), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_Saturation([In, MarshalAs(UnmanagedType.Struct)] object out_plValue);
        /// <summary>
        /// All three arguments are plain ints passed by value, so nothing comes back to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xc9)]
        void SetMonitorPattern([In] int in_nScreenNumber, [In] int in_nPatternCode, [In] int in_nLayoutNumber);
        /// <summary>
        /// The camera GUID is a BSTR here, unlike SetGuid, which takes a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xca)]
        void ViewCameraInMonitor([In] int in_nScreenNumber, [MarshalAs(UnmanagedType.BStr), In] string bstrCameraGuid, [In] int in_nSoftDecInPatternIndex);
        /// <summary>
        /// The caller supplies the list object, marshaled as IDispatch. The method returns nothing
        /// and has no out parameter, so any result can only reach the caller through that object.
        /// </summary>
        [DispId(0x191), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetConnectedDecoders([In, MarshalAs(UnmanagedType.IDispatch)] object pList);

        /// <summary>
        /// Returns a bare VARIANT, so callers must inspect its runtime type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x192), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object GetUniqueIDVector();
        /// <summary>
        /// DateTime on a COM interface is marshaled by default as an OLE Automation DATE, a double,
        /// so precision is limited to what that format holds. The reverse conversion below uses the
        /// same marshaling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x384)]
        DateTime ConvertUTCToLocalTime([In] DateTime dateDateIn);
        [DispId(0x385), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        DateTime ConvertLocalTimeToUTC([In] DateTime dateDateIn);
        /// <summary>
        /// Each date part travels as a separate VARIANT, and the result comes back as VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12)]
        bool IsTimeCover([In, MarshalAs(UnmanagedType.Struct)] object iYear, [In, MarshalAs(UnmanagedType.Struct)] object uiMonth, [In, MarshalAs(UnmanagedType.Struct)] object uiDay, [In, MarshalAs(UnmanagedType.Struct)] object uiHour, [MarshalAs(UnmanagedType.Struct), In] object uiMinute);

        /// <summary>
        /// Another indexed property, keyed by auxiliary ID under DispId 0x85, with the same
        /// key-then-name setter order as the preset and pattern names.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x85), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string get_PtzAuxName([MarshalAs(UnmanagedType.Struct), In] object in_vAuxID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x85)]
        void set_PtzAuxName([MarshalAs(UnmanagedType.Struct), In] object in_vAuxID, [MarshalAs(UnmanagedType.BStr), In] string out_pbstrAuxName);
        /// <summary>
        /// The entity type filter goes in as a VARIANT, and the matching GUIDs come back together
        /// in one out VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x194)]
        void GetAttachedEntityList([In, MarshalAs(UnmanagedType.Struct)] object in_vEntityType, [MarshalAs(UnmanagedType.Struct)] out object out_pvEntityGUIDs);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x386)]
        bool IsReference();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x389)]
        bool IsLogical();
        /// <summary>
        /// This DispId is written in decimal: 920 equals 0x398, which places it beside
        /// UnblockDevice at 0x399 and IsDeviceBlocked at 0x39a.
        /// </summary>
        [DispId(920), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool BlockDevice([In] int in_nBlockLevel);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x399)]
        bool UnblockDevice();
        /// <summary>
        /// Reports three values through out parameters written by the COM object: a VARIANT_BOOL
        /// flag, an int level and a BSTR string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x39a)]
        void IsDeviceBlocked(out bool out_pfIsBlock, out int out_pnBlockLevel, [MarshalAs(UnmanagedType.BStr)] out string out_pbstrGuidUser);

        /// <summary>
        /// No setter shares DispId 0x39e, so this indexed property is read-only, keyed by the video
        /// usage enum. The same holds for CoverageList at 0x39f.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x39e), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string get_EffectiveCoverage([In] eGxVideoUsage in_nVideoUsage);

        /// <summary>
        /// The result is marshaled as an interface pointer, so the caller receives a
        /// runtime-callable wrapper around the COM object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x39f), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        GxGuidList get_CoverageList([In] eGxVideoUsage in_nVideoUsage);
        [DispId(0x3a0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RefreshStats();
        /// <summary>
        /// Address and port both arrive as VARIANTs, not as string and int, so callers convert them
        /// after the call. GetDeviceMulticastSettings below has the same shape without the usage
        /// argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3a5)]
        void GetEncoderMulticastSettings([In] eGxVideoUsage in_eVideoUsage, [MarshalAs(UnmanagedType.Struct)] out object out_pbstrAddress, [MarshalAs(UnmanagedType.Struct)] out object out_pnPort);
        /// <summary>
        /// Both coordinates are doubles passed by value.
        /// </summary>
        [DispId(0x15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetGeoCoordinates([In] double in_dLatitude, [In] double in_dLongitude);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x196)]
        void GetDeviceMulticastSettings([MarshalAs(UnmanagedType.Struct)] out object out_pbstrAddress, [MarshalAs(UnmanagedType.Struct)] out object out_pnPort);

        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x3b1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string GetArchiverRetentionConfig();
        /// <summary>
        /// The retention period is unsigned, so a negative value cannot be expressed. The cleanup
        /// flag is marshaled as VARIANT_BOOL.
        /// </summary>
        [DispId(0x3b2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetEncoderRetention([MarshalAs(UnmanagedType.BStr), In] string in_bstrEncoderGuid, [In] uint in_nRetentionPeriod, [In] bool in_vbAutomaticCleanUp);
        /// <summary>
        /// Returns a raw int for an unsigned capability value.
        /// </summary>
        [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3f4)]
        int IsCapabilitySupported([In] uint nCaps);
        /// <summary>
        /// Mirrors GetDeviceMulticastSettings, taking address and port as input VARIANTs.
        /// </summary>
        [DispId(0x3fd), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetDeviceMulticastSettings([In, MarshalAs(UnmanagedType.Struct)] object in_pbstrAddress, [In, MarshalAs(UnmanagedType.Struct)] object in_nPort);
        /// <summary>
        /// Members are added and removed one GUID string at a time, while GetMembersList returns
        /// all of them together in a single VARIANT.
        /// </summary>
        [DispId(0x44c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AddMember([MarshalAs(UnmanagedType.BStr), In] string bstrMemberToAdd);
        [DispId(0x44d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoveMember([In, MarshalAs(UnmanagedType.BStr)] string bstrMemberToRemove);
        [DispId(0x44e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetMembersList([MarshalAs(UnmanagedType.Struct)] out object out_pvEntityGUIDs);
        /// <summary>
        /// The count comes back through an out parameter, not a return value. Read it before
        /// addressing entries by index with the methods below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4b0)]
        void GetVMSequenceCamerasCount(out int out_pnCount);
        [DispId(0x4b1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoveVMSequenceCamera([In] int in_nIndex);

        /// <summary>
        /// Returns one entry's six fields through out parameters. InsertVMSequenceCamera takes the
        /// same fields in the same order, so an entry read here can be written back at another
        /// index.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4b2)]
        void GetVMSequenceCamera([In] int in_nIndex, [MarshalAs(UnmanagedType.BStr)] out string out_bstrCameraGuid, out int out_pnDwell, out int out_pnCommandType, out int out_pnCommandValue, out int out_pnAuxNumber, out int out_pnAuxState);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4b3)]
        void InsertVMSequenceCamera([In] int in_nIndex, [MarshalAs(UnmanagedType.BStr), In] string in_bstrCameraGuid, [In] int in_nDwell, [In] int in_nCommandType, [In] int in_nCommandValue, [In] int in_nAuxNumber, [In] int in_nAuxState);
    }

    /// <summary>
    /// Each compression interface has its own Guid but the same single member at DispId 20.
    /// Late-bound callers therefore invoke SaveCompressionChanges the same way on any of them.
    /// Early-bound callers must cast to the exact interface the object supports, and that cast
    /// fails with InvalidCastException when QueryInterface refuses it.
    /// </summary>
    [ComImport, Guid("F3F1DB59-29D2-4450-98A6-8A37D7068714"), TypeLibType((short) 0x1040)]
    public interface IGxGEJpeg2000VideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, TypeLibType((short) 0x1040), Guid("6079ABBF-7A6D-4A3F-A8C1-3D124E45A461")]
    public interface IGxGEMpeg4VideoCompression
    {
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SaveCompressionChanges();
    }

    [ComImport, TypeLibType((short) 0x1040), Guid("2732AB67-9B1A-48B0-8C16-01CF0F246F76")]
    public interface IGxGEWaveletVideoCompression
    {
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SaveCompressionChanges();
    }

    [ComImport, TypeLibType((short) 0x1040), Guid("0C477334-DC52-44C0-8ACC-7BEF71742587")]
    public interface IGxLantedorH264VideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, Guid("7F40AC75-F97F-4B9F-8C77-9F78745BABE2"), TypeLibType((short) 0x1040)]
    public interface IGxLantedorMjpegVideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, TypeLibType((short) 0x1040), Guid("38EC5B23-34CF-43B2-99E5-01CC02C95050")]
    public interface IGxLantedorMpeg4VideoCompression
    {
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SaveCompressionChanges();
    }

    /// <summary>
    /// Extending IEnumerable lets foreach run over the COM list.
    /// </summary>
    [Guid("A4EE1F85-96A2-49A4-A5BE-C66AB6CAFFD9"), TypeLibType((short) 0x1040), ComImport]
    public interface IGxGuidList : IEnumerable
    {
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps the COM IEnumVARIANT it returns
        /// as a managed IEnumerator, so each GUID arrives as a VARIANT-converted object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4)]
        IEnumerator GetEnumerator();
        /// <summary>
        /// Insert and Erase each take one GUID as a BSTR string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void Insert([MarshalAs(UnmanagedType.BStr), In] string bstrGuid);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        void Erase([In, MarshalAs(UnmanagedType.BStr)] string bstrGuid);
        /// <summary>
        /// The answer arrives through an out parameter marshaled as VARIANT_BOOL, not through a
        /// return value.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Find([In, MarshalAs(UnmanagedType.BStr)] string bstrGuid, out bool pbFound);
        /// <summary>
        /// Removes all entries in one call instead of one Erase call per GUID.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void EraseAll();
    }

    [ComImport, TypeLibType((short) 0x1040), Guid("AD27D3CF-EC0F-4434-ABC8-09BE3F7832D3")]
    public interface IGxIPixJpegVideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
        void SaveCompressionChanges();
    }

    [Guid("7D6FEA16-E69A-4D1C-B4DE-80CEACA0D02A"), TypeLibType((short) 0x1040), ComImport]
    public interface IGxIQeyeH264VideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
        void SaveCompressionChanges();
    }

    [Guid("4610F962-44D7-4935-9259-944493B7AB61"), ComImport, TypeLibType((short) 0x1040)]
    public interface IGxIQeyeMjpegVideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, Guid("B72D7452-B32B-4ABC-B61F-7D3C7809803C"), TypeLibType((short) 0x1040)]
    public interface IGxJpegMotionVideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
        void SaveCompressionChanges();
    }

    /// <summary>
    /// Same one-member shape as the other compression interfaces; only the Guid differs.
    /// </summary>
    [ComImport, TypeLibType((short) 0x1040), Guid("6485FCB4-E89A-4DC6-9378-719A583F83D1")]
    public interface IGxJpegVideoCompression
    {
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SaveCompressionChanges();
    }
}
