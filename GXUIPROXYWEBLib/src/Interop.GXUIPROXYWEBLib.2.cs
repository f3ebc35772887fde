#pragma warning disable 1591

namespace GXUIPROXYWEBLib
{
    
    
    /// <summary>
    /// The GxEntityProxyClass coclass exposes the following interfaces:
    /// - _IGxEntityProxyEvents
    /// -  GxEntityProxy
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("500ABCDA-AD5C-4B68-B455-9225CF66FF84")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ComSourceInterfaces("GXUIPROXYWEBLib._IGxEntityProxyEvents\0\0")]
    public class GxEntityProxyClass : IGxEntityProxy, GxEntityProxy, _IGxEntityProxyEvents_Event
    {
        /// <summary>
        /// The GUID is passed as a VARIANT (MarshalAs Struct), so a .NET string arrives as a
        /// VT_BSTR variant. DispId 1 is the dispatch ID that late-bound callers use for this
        /// member. Nothing in these declarations forces this call to come before the others.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        public virtual extern void SetGuid([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object bstrGuid);

        /// <summary>
        /// The error code comes back as a VARIANT return value, and the message comes back through
        /// a VARIANT out parameter. Both reach .NET as object, so check the runtime type before
        /// casting. A VT_EMPTY variant arrives as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(9)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object GetLastError([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object out_bstrErrorMsg);

        /// <summary>
        /// The child list comes back only through the out VARIANT. The component decides what
        /// variant type to put there, so test the object's type before casting it to an array or
        /// any other type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(14)]
        public virtual extern void GetChildrenList([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object out_pChildGuid);

        /// <summary>
        /// The GUID is marshaled as a VARIANT, the same way as in SetGuid. The boxed type the
        /// caller passes, such as a string, is what the component receives.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(16)]
        public virtual extern void SetParentEntity([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object bstrGuid);

        /// <summary>
        /// The enum is passed as its underlying integer value. The two ints pass through unchanged
        /// next to it. The managed side applies no range checks to any of the three arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(103)]
        public virtual extern void ControlPTZ([System.Runtime.InteropServices.In] eGxPTZCommand in_vPTZOperationCode, [System.Runtime.InteropServices.In] int in_vParameter1, [System.Runtime.InteropServices.In] int in_vParameter2);

        /// <summary>
        /// Returns an int, not a bool, so compare it against the expected value rather than
        /// treating it as a .NET boolean. It takes the same enum as ControlPTZ, so it can be called
        /// with a command code before that code is sent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(105)]
        public virtual extern int IsPTZOperationSupported([System.Runtime.InteropServices.In] eGxPTZCommand in_vPTZOperationCode);

        /// <summary>
        /// All three arguments are VARIANTs, so the boxed type reaches the component unchanged. For
        /// example, passing 1500 as an int gives VT_I4, while passing 1500L gives VT_I8. The
        /// component sees that difference even though the number is the same.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(112)]
        public virtual extern void SetVideoQuality([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object in_vBitRate, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object in_vFrameRate, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object in_vQuantization);

        /// <summary>
        /// By default COM interop marshals a .NET bool as VARIANT_BOOL, so true travels as -1 and
        /// false as 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(121)]
        public virtual extern void LockPtz([System.Runtime.InteropServices.In] bool in_nLock);

        /// <summary>
        /// SpecialName, the get_ prefix and DispId 124, shared with set_PtzPresetName, make this
        /// pair the getter and setter of one indexed property. The preset ID VARIANT is the index,
        /// and the returned BSTR is converted to a .NET string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(124)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_PtzPresetName([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object in_vPresetID);

        /// <summary>
        /// The index comes first and the new value last, which is the argument order for putting an
        /// indexed property. The name is marshaled as a BSTR, and a null string is sent as a null
        /// BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(124)]
        public virtual extern void set_PtzPresetName([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object in_vPresetID, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string out_pbstrPresetName);

        /// <summary>
        /// Getter for the indexed property with DispId 125. The pattern ID VARIANT is the index,
        /// laid out as in the preset-name pair.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(125)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_PtzPatternName([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object in_vPatternID);

        /// <summary>
        /// Setter half of DispId 125: the pattern ID comes first and the name is passed as a BSTR
        /// second.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(125)]
        public virtual extern void set_PtzPatternName([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object in_vPatternID, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string out_pbstrPatternName);

        /// <summary>
        /// Parameterless getter paired with set_Brigthness through DispId 126. The value comes back
        /// as a plain int.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(126)]
        public virtual extern int get_Brigthness();

        /// <summary>
        /// Reading returns an int, but writing takes a VARIANT. Whatever boxed type the caller
        /// passes, such as int, short or string, is exactly what the component receives.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(126)]
        public virtual extern void set_Brigthness([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object out_plValue);

        /// <summary>
        /// Getter half of DispId 127, returning an int.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(127)]
        public virtual extern int get_Contrast();

        /// <summary>
        /// Setter half of DispId 127. Like the other image setters, it takes a VARIANT rather than
        /// the int the getter returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(127)]
        public virtual extern void set_Contrast([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object out_plValue);

        /// <summary>
        /// Getter half of DispId 128, returning an int.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(128)]
        public virtual extern int get_Hue();

        /// <summary>
        /// Setter half of DispId 128. The boxed type of the argument is forwarded to the component
        /// as is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(128)]
        public virtual extern void set_Hue([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object out_plValue);

        /// <summary>
        /// Getter half of DispId 129. It returns a bare int, so the meaning of each value is
        /// defined only by the component.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(129)]
        public virtual extern int get_VideoStandard();

        /// <summary>
        /// Setter half of DispId 129. It takes a VARIANT even though the getter returns an int.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(129)]
        public virtual extern void set_VideoStandard([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object out_pvValue);

        /// <summary>
        /// Getter half of DispId 131, returning an int.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(131)]
        public virtual extern int get_Saturation();

        /// <summary>
        /// Setter half of DispId 131. It has the same VARIANT-in, int-out asymmetry as the other
        /// image properties.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(131)]
        public virtual extern void set_Saturation([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object out_plValue);

        /// <summary>
        /// Three plain ints pass straight through with no conversion. Their order on the call is
        /// screen, pattern code, then layout number.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(201)]
        public virtual extern void SetMonitorPattern([System.Runtime.InteropServices.In] int in_nScreenNumber, [System.Runtime.InteropServices.In] int in_nPatternCode, [System.Runtime.InteropServices.In] int in_nLayoutNumber);

        /// <summary>
        /// Here the camera GUID is a BSTR string, whereas SetGuid and SetParentEntity take it as a
        /// VARIANT. A .NET string works for both, but here null is sent as a null BSTR rather than
        /// as an empty variant.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(202)]
        public virtual extern void ViewCameraInMonitor([System.Runtime.InteropServices.In] int in_nScreenNumber, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrCameraGuid, [System.Runtime.InteropServices.In] int in_nSoftDecInPatternIndex);

        /// <summary>
        /// Returns nothing. The caller supplies the list object in pList, marshaled as an IDispatch
        /// pointer, and the component works on that object. It must therefore be an object the
        /// runtime can expose through IDispatch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(401)]
        public virtual extern void GetConnectedDecoders([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pList);

        /// <summary>
        /// The result is a VARIANT returned as object. Its element type and shape are fixed only by
        /// the component, so check the type before casting.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(402)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object GetUniqueIDVector();

        /// <summary>
        /// By default a DateTime is marshaled as an OLE DATE, a double counting days from 30
        /// December 1899. The DateTime.Kind is not carried across, so the returned value has Kind
        /// Unspecified whatever the input had.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(900)]
        public virtual extern System.DateTime ConvertUTCToLocalTime([System.Runtime.InteropServices.In] System.DateTime dateDateIn);

        /// <summary>
        /// Inverse of ConvertUTCToLocalTime, using the same DATE marshaling. A round trip through
        /// both calls yields a DateTime with Kind Unspecified.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(901)]
        public virtual extern System.DateTime ConvertLocalTimeToUTC([System.Runtime.InteropServices.In] System.DateTime dateDateIn);

        /// <summary>
        /// Each date part is boxed separately into its own VARIANT. Passing (int)12 as the month
        /// gives VT_I4, while (byte)12 gives VT_UI1, and the component receives that variant type.
        /// The bool result comes back from a VARIANT_BOOL.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(18)]
        public virtual extern bool IsTimeCover([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object iYear, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object uiMonth, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object uiDay, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object uiHour, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object uiMinute);

        /// <summary>
        /// Getter half of the indexed property with DispId 133. The aux ID VARIANT is the index,
        /// and the name comes back as a string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(133)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_PtzAuxName([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object in_vAuxID);

        /// <summary>
        /// Setter half of DispId 133, with the index first and the BSTR name second, matching the
        /// other name setters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(133)]
        public virtual extern void set_PtzAuxName([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object in_vAuxID, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string out_pbstrAuxName);

        /// <summary>
        /// The entity-type filter goes in as a VARIANT, and the GUID collection comes back as an
        /// out VARIANT. Inspect the output's runtime type before casting it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(404)]
        public virtual extern void GetAttachedEntityList([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object in_vEntityType, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object out_pvEntityGUIDs);

        /// <summary>
        /// Parameterless query whose VARIANT_BOOL result is converted to a .NET bool.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(902)]
        public virtual extern bool IsReference();

        /// <summary>
        /// Parameterless query returning a bool, declared the same way as IsReference.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(905)]
        public virtual extern bool IsLogical();

        /// <summary>
        /// The block level passes through as a 32-bit int, and success comes back as a bool.
        /// UnblockDevice is the counterpart and takes no level.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(920)]
        public virtual extern bool BlockDevice([System.Runtime.InteropServices.In] int in_nBlockLevel);

        /// <summary>
        /// Takes no arguments and returns a bool. IsDeviceBlocked reads the resulting state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(921)]
        public virtual extern bool UnblockDevice();

        /// <summary>
        /// Everything comes back through out parameters: the flag, the level and the user GUID as a
        /// BSTR. The caller must supply out variables for all three, and the string is null if the
        /// component returns a null BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(922)]
        public virtual extern void IsDeviceBlocked(out bool out_pfIsBlock, out int out_pnBlockLevel, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string out_pbstrGuidUser);

        /// <summary>
        /// Only a getter is declared for DispId 926, so this indexed property is read-only from
        /// .NET. The eGxVideoUsage value is the index, and the result is a BSTR string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(926)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_EffectiveCoverage([System.Runtime.InteropServices.In] eGxVideoUsage in_nVideoUsage);

        /// <summary>
        /// Returns the GxGuidList interface, which GxGuidListClass also implements. It is marshaled
        /// as a COM interface pointer rather than wrapped in a VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(927)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern GxGuidList get_CoverageList([System.Runtime.InteropServices.In] eGxVideoUsage in_nVideoUsage);

        /// <summary>
        /// Takes no arguments and returns nothing. Its effect cannot be seen from this signature.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(928)]
        public virtual extern void RefreshStats();

        /// <summary>
        /// The address and port each come back in their own out VARIANT for the given video usage.
        /// Cast each one only after checking its runtime type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(933)]
        public virtual extern void GetEncoderMulticastSettings([System.Runtime.InteropServices.In] eGxVideoUsage in_eVideoUsage, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object out_pbstrAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object out_pnPort);

        /// <summary>
        /// Latitude and longitude are passed as 8-byte doubles unchanged, and the managed side does
        /// no range check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(21)]
        public virtual extern void SetGeoCoordinates([System.Runtime.InteropServices.In] double in_dLatitude, [System.Runtime.InteropServices.In] double in_dLongitude);

        /// <summary>
        /// Device-level counterpart of GetEncoderMulticastSettings, with no video-usage argument.
        /// It returns the same pair of out VARIANTs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(406)]
        public virtual extern void GetDeviceMulticastSettings([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object out_pbstrAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object out_pnPort);

        /// <summary>
        /// The configuration comes back as a single BSTR converted to a .NET string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(945)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetArchiverRetentionConfig();

        /// <summary>
        /// The encoder GUID is sent as a BSTR and the period as an unsigned 32-bit integer, so a
        /// negative value cannot be expressed. The bool is sent as VARIANT_BOOL.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(946)]
        public virtual extern void SetEncoderRetention([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string in_bstrEncoderGuid, [System.Runtime.InteropServices.In] uint in_nRetentionPeriod, [System.Runtime.InteropServices.In] bool in_vbAutomaticCleanUp);

        /// <summary>
        /// FHidden tells type-library browsers not to show this member, but it can still be called
        /// normally. The capability mask goes in as a uint, and the result is an int rather than a
        /// bool.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.InteropServices.DispId(1012)]
        public virtual extern int IsCapabilitySupported([System.Runtime.InteropServices.In] uint nCaps);

        /// <summary>
        /// Takes the same two values that GetDeviceMulticastSettings returns, both as VARIANTs.
        /// Objects read from that call can therefore be passed straight back here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1021)]
        public virtual extern void SetDeviceMulticastSettings([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object in_pbstrAddress, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object in_nPort);

        /// <summary>
        /// The member is identified by a BSTR string. RemoveMember takes the same form.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1100)]
        public virtual extern void AddMember([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrMemberToAdd);

        /// <summary>
        /// Counterpart of AddMember, taking the same BSTR identification.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1101)]
        public virtual extern void RemoveMember([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrMemberToRemove);

        /// <summary>
        /// The member list comes back only through an out VARIANT, in the same form as the GUID
        /// outputs of GetAttachedEntityList.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1102)]
        public virtual extern void GetMembersList([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object out_pvEntityGUIDs);

        /// <summary>
        /// The count comes back through an out int, not the return value. Use it to bound the index
        /// arguments of the sequence methods below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1200)]
        public virtual extern void GetVMSequenceCamerasCount(out int out_pnCount);

        /// <summary>
        /// The index is a 32-bit int and is not range-checked on the managed side, so an
        /// out-of-range index is handled only by the component.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1201)]
        public virtual extern void RemoveVMSequenceCamera([System.Runtime.InteropServices.In] int in_nIndex);

        /// <summary>
        /// Returns one sequence entry through seven out parameters: a BSTR camera GUID and six
        /// ints. They come in the same order as the inputs of InsertVMSequenceCamera, so an entry
        /// read here can be inserted again by passing the values back in order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1202)]
        public virtual extern void GetVMSequenceCamera([System.Runtime.InteropServices.In] int in_nIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string out_bstrCameraGuid, out int out_pnDwell, out int out_pnCommandType, out int out_pnCommandValue, out int out_pnAuxNumber, out int out_pnAuxState);

        /// <summary>
        /// After the index come the camera GUID as a BSTR and five ints, in the same order as the
        /// out parameters of GetVMSequenceCamera.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1203)]
        public virtual extern void InsertVMSequenceCamera([System.Runtime.InteropServices.In] int in_nIndex, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string in_bstrCameraGuid, [System.Runtime.InteropServices.In] int in_nDwell, [System.Runtime.InteropServices.In] int in_nCommandType, [System.Runtime.InteropServices.In] int in_nCommandValue, [System.Runtime.InteropServices.In] int in_nAuxNumber, [System.Runtime.InteropServices.In] int in_nAuxState);
    }
    
    
    /// <summary>
    /// The GxGEJpeg2000VideoCompressionClass coclass exposes the following interfaces:
    /// -  GxGEJpeg2000VideoCompression
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("7B2E8D16-31F4-46E0-BD67-0BA462D4A8D2")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class GxGEJpeg2000VideoCompressionClass : IGxGEJpeg2000VideoCompression, GxGEJpeg2000VideoCompression
    {
        /// <summary>
        /// The only member declared on this class. It uses DispId 20, which is shared by every
        /// compression class in this namespace.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(20)]
        public virtual extern void SaveCompressionChanges();
    }
    
    
    /// <summary>
    /// The GxGEMpeg4VideoCompressionClass coclass exposes the following interfaces:
    /// -  GxGEMpeg4VideoCompression
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("A5D6111A-9DC8-4A51-B868-1875DE762BE6")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class GxGEMpeg4VideoCompressionClass : IGxGEMpeg4VideoCompression, GxGEMpeg4VideoCompression
    {
        /// <summary>
        /// Same DispId 20 as the other compression classes, so a late-bound caller can call
        /// SaveCompressionChanges the same way on any of them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(20)]
        public virtual extern void SaveCompressionChanges();
    }
    
    
    /// <summary>
    /// The GxGEWaveletVideoCompressionClass coclass exposes the following interfaces:
    /// -  GxGEWaveletVideoCompression
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("92C214A9-009E-43C7-A7CB-90B9E34E6309")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class GxGEWaveletVideoCompressionClass : IGxGEWaveletVideoCompression, GxGEWaveletVideoCompression
    {
        /// <summary>
        /// Declared identically to the other SaveCompressionChanges members. Only the CLSID of the
        /// containing class differs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(20)]
        public virtual extern void SaveCompressionChanges();
    }
    
    
    /// <summary>
    /// The GxLantedorH264VideoCompressionClass coclass exposes the following interfaces:
    /// -  GxLantedorH264VideoCompression
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("C0DE764E-9D95-4BCE-8824-801532EBDEFA")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class GxLantedorH264VideoCompressionClass : IGxLantedorH264VideoCompression, GxLantedorH264VideoCompression
    {
        /// <summary>
        /// Takes no arguments and returns nothing. Any failure is reported only as an exception
        /// from a failing HRESULT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(20)]
        public virtual extern void SaveCompressionChanges();
    }
    
    
    /// <summary>
    /// The GxLantedorMjpegVideoCompressionClass coclass exposes the following interfaces:
    /// -  GxLantedorMjpegVideoCompression
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("9B97E849-8894-4082-A272-45771B8E6B45")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class GxLantedorMjpegVideoCompressionClass : IGxLantedorMjpegVideoCompression, GxLantedorMjpegVideoCompression
    {
        /// <summary>
        /// Same signature and DispId 20 as the other compression classes' SaveCompressionChanges.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(20)]
        public virtual extern void SaveCompressionChanges();
    }
    
    
    /// <summary>
    /// The GxLantedorMpeg4VideoCompressionClass coclass exposes the following interfaces:
    /// -  GxLantedorMpeg4VideoCompression
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("BF397E6E-F408-4ECE-A847-05C59E9E5ACE")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class GxLantedorMpeg4VideoCompressionClass : IGxLantedorMpeg4VideoCompression, GxLantedorMpeg4VideoCompression
    {
        /// <summary>
        /// Only member of this class. Constructing the class creates the COM object registered
        /// under its CLSID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(20)]
        public virtual extern void SaveCompressionChanges();
    }
    
    
    /// <summary>
    /// The GxGuidListClass coclass exposes the following interfaces:
    /// - _IGxGuidListEvents
    /// -  IEnumerable
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("90AED12E-5A2C-4F6B-96B9-B198D45D39A4")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ComSourceInterfaces("GXUIPROXYWEBLib._IGxGuidListEvents\0\0")]
    public class GxGuidListClass : IGxGuidList, GxGuidList, _IGxGuidListEvents_Event, System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard ID for a collection's enumerator. The component returns an
        /// IEnumVARIANT, which the custom marshaler wraps as an IEnumerator, and this is what lets
        /// foreach walk the list. Each element arrives as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// The GUID is passed as a BSTR string. Whether a duplicate is rejected is not fixed by
        /// this declaration.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        public virtual extern void Insert([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrGuid);

        /// <summary>
        /// Takes the same BSTR form as Insert and returns nothing, so any failure shows up only as
        /// an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        public virtual extern void Erase([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrGuid);

        /// <summary>
        /// Whether the GUID is present comes back in the out bool, not the return value, so pass an
        /// out variable and read it after the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        public virtual extern void Find([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrGuid, out bool pbFound);

        /// <summary>
        /// Takes no arguments. Enumerating afterwards with GetEnumerator shows the cleared list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        public virtual extern void EraseAll();
    }
    
    
    /// <summary>
    /// The GxIPixJpegVideoCompressionClass coclass exposes the following interfaces:
    /// -  GxIPixJpegVideoCompression
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("B5A60B6D-28C1-4A34-8534-4D5315D558A3")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class GxIPixJpegVideoCompressionClass : IGxIPixJpegVideoCompression, GxIPixJpegVideoCompression
    {
        /// <summary>
        /// Like the other compression classes, this class adds only SaveCompressionChanges at
        /// DispId 20.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(20)]
        public virtual extern void SaveCompressionChanges();
    }
}
#pragma warning restore 1591
