#pragma warning disable CS1591

namespace GXUIPROXYWEBLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;
    
    
    /// <summary>
    /// For a ComImport interface, the declaration order of the methods sets the vtable slots the
    /// runtime calls through. Adding, removing or reordering a member shifts every later slot and
    /// sends calls to the wrong native function.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("6DD673A4-FAA1-42A5-AC78-2B253E7AAC30")]
    public interface IGxListEntityProxy : System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard dispatch ID for enumeration. The custom marshaler wraps the
        /// native IEnumVARIANT as an IEnumerator, which is what lets foreach walk the list. The new
        /// modifier hides IEnumerable.GetEnumerator with this COM-bound version.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d" +
            "50a3a")]
        [DispId(-4)]
        new System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// guid crosses as a VARIANT, and the new item comes back as an IDispatch pointer in
        /// ppItem. Callers receive a runtime callable wrapper that they must cast or call
        /// late-bound.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void Add([MarshalAs(UnmanagedType.Struct)] [In()] object guid, [MarshalAs(UnmanagedType.IDispatch)] out object ppItem);
        
        /// <summary>
        /// index is passed as a VARIANT, so the native side decides which variant types it accepts.
        /// Any it rejects with a failing HRESULT surfaces as a COMException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void Remove([MarshalAs(UnmanagedType.Struct)] [In()] object index);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void RemoveAll();
        
        /// <summary>
        /// The return value is mapped from the native retval VARIANT, and the message arrives
        /// separately through the out VARIANT. Both come back as boxed objects whose runtime types
        /// depend on what the native side stores.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(5)]
        object GetLastError([MarshalAs(UnmanagedType.Struct)] out object out_bstrErrorMsg);
    }
    
    /// <summary>
    /// Like most of the compression interfaces here, this one exposes only SaveCompressionChanges,
    /// under the shared DispId 20. That lets late-bound callers save through any of them the same
    /// way.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("6E3AC443-7A28-4C22-8EF2-9D0B828E2121")]
    public interface IGxOpenVideoH264VideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("507C8768-F697-4914-BEE6-F3000CA0F894")]
    public interface IGxPanasonicMjpegVideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("0665B7F0-B2FD-456A-8474-55AD26012055")]
    public interface IGxPanasonicMpeg4VideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("93FA4F43-FBFF-4CF6-9C45-2403565FD30E")]
    public interface IGxDranetiaH264VideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("BB9B4626-193A-4C9E-9B68-3344F93A13CB")]
    public interface IGxDranetiaMpeg4VideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("E08EEE4A-1758-4A4B-9C11-41E59AFA0D1D")]
    public interface IGxSiemensMjpegVideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("69194827-D2D0-4D75-83E5-68AA0AF19FA5")]
    public interface IGxSiemensMpeg2VideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("1FF58819-475B-4AC4-A0E8-63F01284D172")]
    public interface IGxSiemensMpeg4VideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("84E96F6D-8ADF-4440-AC96-C42D567F62D3")]
    public interface IGxSonyH264VideoCompression
    {
        /// <summary>
        /// The bool result is the method's retval, and by default COM interop marshals it as a
        /// VARIANT_BOOL rather than a one-byte value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        bool IsBitrateControlled();
        
        /// <summary>
        /// fValue is an input-only VARIANT_BOOL, and IsBitrateControlled reads the same setting
        /// back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void EnableBitrateControl([In()] bool fValue);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("C11EC4DF-4157-4B12-A846-311BDD29F804")]
    public interface IGxSonyMjpegVideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("64EEF772-BA88-41E5-BDD0-D5E7AD5B193F")]
    public interface IGxSonyMpeg4VideoCompression
    {
        /// <summary>
        /// This interface has the same three-method layout and DispIds as the other
        /// bitrate-controlled interface. Code that drives one late-bound can use identical dispatch
        /// IDs on the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        bool IsBitrateControlled();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void EnableBitrateControl([In()] bool fValue);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("346445A4-0E14-4EB9-86D7-3D10EEC810DC")]
    public interface IGxStringList
    {
        /// <summary>
        /// Each string crosses as a BSTR that the marshaler allocates and frees, so callers pass
        /// ordinary .NET strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void Insert([MarshalAs(UnmanagedType.BStr)] [In()] string bstrGuid);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void Erase([MarshalAs(UnmanagedType.BStr)] [In()] string bstrGuid);
        
        /// <summary>
        /// Membership comes back through pbFound rather than a retval, so the call's own result is
        /// only its HRESULT, which becomes an exception on failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void Find([MarshalAs(UnmanagedType.BStr)] [In()] string bstrGuid, out bool pbFound);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void EraseAll();
    }
}
