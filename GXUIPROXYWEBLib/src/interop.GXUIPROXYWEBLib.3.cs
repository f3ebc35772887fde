/*
 * Declares managed views of COM classes and interfaces so that .NET code can create
 * video-compression objects and call them through COM interop. Each class is marked ComImport with
 * a fixed GUID, so creating one asks COM for that class id and the runtime wraps the native object
 * it returns. Every extern method has no managed body; the call is forwarded to the native object.
 * Several types reuse DispIds 1, 2 and 20 for the same method names, so a late-bound caller can
 * use one id per operation across types. Two alarm interfaces cover XML load and save calls and
 * recipient-list setup.
 */
namespace GXUIPROXYWEBLib {
    using System.Runtime.InteropServices;
    

    /// <summary>
    /// TypeLibType 2 is the FCanCreate flag, so this class can be instantiated with new.
    /// ClassInterfaceType.None means no class interface is produced, so members are reached through
    /// the interfaces the class implements.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("BDB63E3B-ADE4-4B7F-9000-10BF782B9C92")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class GxVCSMpeg2VideoCompressionClass : GXUIPROXYWEBLib.IGxVCSMpeg2VideoCompression, GXUIPROXYWEBLib.GxVCSMpeg2VideoCompression {
        /// <summary>
        /// Late-bound callers use DispId 20 to reach this method. PreserveSig is not set, so a
        /// failing HRESULT from the native call is thrown as an exception rather than returned.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SaveCompressionChanges();
    }
    
    /// <summary>
    /// Follows the same pattern as the class above but has its own class GUID; changing the GUID
    /// would make creation request a different COM class.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00A6CCF1-5783-4D87-AF57-93EEE9392E87")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class GxVCSMpeg4VideoCompressionClass : GXUIPROXYWEBLib.IGxVCSMpeg4VideoCompression, GXUIPROXYWEBLib.GxVCSMpeg4VideoCompression {
        /// <summary>
        /// Keeps DispId 20, so a caller that invokes by id reaches the save method on any of these
        /// classes.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SaveCompressionChanges();
    }
    
    /// <summary>
    /// Unlike the two classes above, this one exposes bitrate control as well as saving, through
    /// DispIds 1, 2 and 20.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("819DE510-B8D5-466B-B118-AB240A00F3CF")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class GxVSIPMpeg4VideoCompressionClass : GXUIPROXYWEBLib.IGxVSIPMpeg4VideoCompression, GXUIPROXYWEBLib.GxVSIPMpeg4VideoCompression {
        /// <summary>
        /// The bool result is marshaled with COM interop's default for bool, a two-byte
        /// VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool IsBitrateControlled();
        /// <summary>
        /// fValue is marked In, so nothing is copied back to the caller after the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void EnableBitrateControl([System.Runtime.InteropServices.InAttribute()] bool fValue);
        /// <summary>
        /// Uses the same id 20 as the save method on the other compression classes.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SaveCompressionChanges();
    }
    
    /// <summary>
    /// This class has only the two bitrate methods at ids 1 and 2 and no SaveCompressionChanges, so
    /// code holding this type cannot call a save through it.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("15C8A2C0-53A9-4CA3-866C-E22D1E16999E")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class GxVideoCompressionClass : GXUIPROXYWEBLib.IGxVideoCompression, GXUIPROXYWEBLib.GxVideoCompression {
        /// <summary>
        /// Dispatch id 1 matches IsBitrateControlled on the other classes that declare it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool IsBitrateControlled();
        /// <summary>
        /// Dispatch id 2 pairs with id 1 above; the managed side only passes the flag through.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void EnableBitrateControl([System.Runtime.InteropServices.InAttribute()] bool fValue);
    }
    
    /// <summary>
    /// Exposes only the save method, at id 20.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("C50C2D89-D039-446C-A158-A91467855261")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class GxVivotekMjpegVideoCompressionClass : GXUIPROXYWEBLib.IGxVivotekMjpegVideoCompression, GXUIPROXYWEBLib.GxVivotekMjpegVideoCompression {
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SaveCompressionChanges();
    }
    
    /// <summary>
    /// Carries all three ids 1, 2 and 20, the same set as GxVSIPMpeg4VideoCompressionClass.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("945719CC-FFA0-46AF-B96B-3D3E06A207B5")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class GxVivotekMpeg4VideoCompressionClass : GXUIPROXYWEBLib.IGxVivotekMpeg4VideoCompression, GXUIPROXYWEBLib.GxVivotekMpeg4VideoCompression {
        /// <summary>
        /// The bool result is marshaled as a VARIANT_BOOL, as for the other bitrate queries.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool IsBitrateControlled();
        /// <summary>
        /// fValue is In-only, so the native side's view of it is not copied back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void EnableBitrateControl([System.Runtime.InteropServices.InAttribute()] bool fValue);
        /// <summary>
        /// Id 20 again, so one dispatch id saves on every class that has this method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SaveCompressionChanges();
    }
    
    /// <summary>
    /// TypeLibType 4160 combines FDual (64) and FDispatchable (4096). Callers may bind through the
    /// vtable or through IDispatch by DispId, so both the declaration order and the ids must stay
    /// as they are.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("1A82228F-8C78-4093-995B-47B6CBF43F72")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface IGxAlarmData {
        
        /// <summary>
        /// This declaration imposes no order between CreateInstance, Destroy and the XML calls; any
        /// sequence they need is up to the native object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CreateInstance();
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Destroy();
        
        /// <summary>
        /// The marshaler converts the returned BSTR into a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string SaveToXml();
        
        /// <summary>
        /// bstrXml is passed as a BSTR and marked In, so changes made by the callee are not copied
        /// back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void LoadFromXml([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrXml);
    }
    
    /// <summary>
    /// InterfaceIsIUnknown makes this a vtable-only interface with no DispIds. Each method's slot
    /// follows its position after the three IUnknown methods, so reordering or inserting members
    /// would call the wrong native function.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("D77143B6-26FA-4361-BED7-FD57052403EE")]
    public interface IGxAlarmRecipientList {
        
        /// <summary>
        /// Example: this is slot 3, counting from 0, after QueryInterface, AddRef and Release. The
        /// enum is passed as its underlying integer value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetBroadcastMode([System.Runtime.InteropServices.InAttribute()] GXUIPROXYWEBLib.eGxAlarmBroadcastMode nBroadcastMode);
        
        /// <summary>
        /// Occupies slot 4. The int is passed unchanged, with no range check on the managed side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetSequentialTimeOut([System.Runtime.InteropServices.InAttribute()] int nTimeoutInSec);
        
        /// <summary>
        /// Occupies slot 5. Both arguments are In-only: the string goes as a BSTR and the priority
        /// as a plain int.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AddRecipient([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrGuidRecipient, [System.Runtime.InteropServices.InAttribute()] int nPriority);
        
        /// <summary>
        /// Reset is the last slot, index 6; new members must be added after it to keep the earlier
        /// slots stable.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Reset();
    }
    
    /// <summary>
    /// Uses the same dual, dispatchable flags as IGxAlarmData; this one-method interface places its
    /// save call at id 20.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("3DF4C3BC-657E-4DA0-AC2B-8E66DE178837")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface IGxActiMpeg4VideoCompression {
        
        /// <summary>
        /// Id 20 matches the save method on the classes above.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SaveCompressionChanges();
    }
    
    /// <summary>
    /// A one-method dual interface; only its GUID sets it apart from its neighbours.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("03EFD426-0688-4AD3-95ED-7D9875F25A53")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface IGxArecontMjpegVideoCompression {
        
        /// <summary>
        /// Id 20 again; an id-based caller needs no per-type lookup.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SaveCompressionChanges();
    }
    
    /// <summary>
    /// Same shape as the interface above, with a distinct GUID that QueryInterface matches on.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("2A8DD196-1528-4335-AE1E-78B932EE3901")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface IGxArecontH264VideoCompression {
        
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SaveCompressionChanges();
    }
    
    /// <summary>
    /// Another single-method dual interface, selected by its GUID.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("8C8C6748-F898-4C29-8DE7-1A0A0694467C")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface IGxAxisMpeg4VideoCompression {
        
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SaveCompressionChanges();
    }
    
    /// <summary>
    /// Same layout again; because the interface is dual, both its vtable slot and DispId 20 must
    /// stay fixed.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("8E2F1874-2E55-4CCE-9E95-E5C1310F15C4")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface IGxAxisH264VideoCompression {
        
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SaveCompressionChanges();
    }
    
    /// <summary>
    /// The last of the single-method compression interfaces, with its own GUID.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("048E4F8E-0F22-4509-9BCF-F80A533FE6E9")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface IGxAxisJpegVideoCompression {
        
        /// <summary>
        /// Keeping DispId 20 here lets one dispatch id save settings on every interface in this
        /// namespace that declares SaveCompressionChanges.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SaveCompressionChanges();
    }
}
