/*
 * Declares the managed side of a COM type library. It holds creatable coclass wrappers whose
 * extern methods run inside the COM object, plus event-provider and sink-helper pairs for three
 * event interfaces. Each provider wraps a COM object cast to IConnectionPointContainer. Its Init
 * looks up the connection point for one outgoing interface by GUID and creates the list that holds
 * sink helpers. The connection point and the list stay null until Init runs, so Init has to come
 * before any use of them. Each sink helper carries the cookie that ties one subscription to that
 * connection point.
 */
namespace GXUIPROXYWEBLib
{
    /// <summary>
    /// FHidden keeps this helper out of type-library browsers. ClassInterfaceType.None means COM
    /// sees only the event interface it implements, with no class interface exposed for it.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IGxListEntityProxyEvents_SinkHelper : _IGxListEntityProxyEvents
    {
        /// <summary>
        /// Holds the cookie for this sink's subscription. IConnectionPoint.Advise hands back one
        /// cookie per connection, and Unadvise needs that same value to end it. The value is 0
        /// until a cookie is stored.
        /// </summary>
        public int m_dwCookie;
        
        internal _IGxListEntityProxyEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }

    /// <summary>
    /// Bridges the managed event interface to the COM object's connection point for the list-entity
    /// events. It implements IDisposable so a caller can release it at a known point.
    /// </summary>
    internal sealed class _IGxListEntityProxyEvents_EventProvider : _IGxListEntityProxyEvents_Event, System.IDisposable
    {
        /// <summary>
        /// Set once by the constructor; Init queries it for the connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds sink helpers together with the cookies needed to detach them. It is an untyped
        /// ArrayList, so entries come back as object. It is null until Init creates it.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null until Init resolves it through the container.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Resolves the connection point and then creates the sink list; both fields stay null
        /// until this runs.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // Builds the IID of the outgoing event interface from 16 raw bytes. The Guid
            // constructor throws ArgumentException for an array of any other length.
            System.Guid g__ = new System.Guid(new byte[] { 14, 116, 7, 65, 167, 204, 192, 73, 152, 70, 72, 60, 255, 99, 92, 56});
            // If the container does not expose this interface, the failing HRESULT surfaces as an
            // exception, and neither field below gets set.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g__, out pCP);
            // The out value is already typed IConnectionPoint, so this cast does not change
            // anything at runtime.
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pCP));
            // Created only after the lookup succeeds, so a failed lookup leaves the list null as
            // well.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Only stores the container; no COM call is made until Init.
        /// </summary>
        public _IGxListEntityProxyEvents_EventProvider(object container)
        {
            // Casting a COM object runs QueryInterface. An object without
            // IConnectionPointContainer throws InvalidCastException here, before any provider
            // state exists.
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }

        /// <summary>
        /// Calls Finalize directly, then suppresses finalization so the garbage collector does not
        /// run it a second time for this object.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Uses the same hidden, no-class-interface setup as the list-entity sink helper, here for the
    /// entity events.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IGxEntityProxyEvents_SinkHelper : _IGxEntityProxyEvents
    {
        /// <summary>
        /// Advise cookie for this entity-event subscription, which Unadvise needs; it is 0 until
        /// set.
        /// </summary>
        public int m_dwCookie;
        
        internal _IGxEntityProxyEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }

    /// <summary>
    /// Follows the same design as the list-entity provider, but is bound to the entity event
    /// interface through its own IID.
    /// </summary>
    internal sealed class _IGxEntityProxyEvents_EventProvider : _IGxEntityProxyEvents_Event, System.IDisposable
    {
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        private System.Collections.ArrayList m_aEventSinkHelpers;

        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Same order as the other Init: find the connection point first, then create the sink
        /// list.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // This provider's own 16-byte IID. Changing any byte would point FindConnectionPoint
            // at a different interface.
            System.Guid g__ = new System.Guid(new byte[] { 67, 45, 184, 137, 23, 183, 145, 75, 181, 46, 109, 243, 92, 1, 80, 45});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g__, out pCP);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pCP));
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public _IGxEntityProxyEvents_EventProvider(object container)
        {
            // Runs QueryInterface for IConnectionPointContainer and throws InvalidCastException if
            // the object lacks it.
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }

        public void Dispose()
        {
            // Same Finalize-then-suppress sequence as the other providers.
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Sink helper for the GUID-list events, hidden from browsers like the other two.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IGxGuidListEvents_SinkHelper : _IGxGuidListEvents
    {
        public int m_dwCookie;
        
        internal _IGxGuidListEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }

    /// <summary>
    /// Provider for the GUID-list events, with the same lazy Init and Dispose sequence as its two
    /// siblings.
    /// </summary>
    internal sealed class _IGxGuidListEvents_EventProvider : _IGxGuidListEvents_Event, System.IDisposable
    {
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        private System.Collections.ArrayList m_aEventSinkHelpers;

        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // The IID that selects the GUID-list connection point; it must stay exactly 16 bytes.
            System.Guid g__ = new System.Guid(new byte[] { 32, 37, 52, 214, 150, 126, 17, 73, 161, 224, 46, 206, 84, 205, 255, 89});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g__, out pCP);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pCP));
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public _IGxGuidListEvents_EventProvider(object container)
        {
            // The container cast fails with InvalidCastException for an object that is not a
            // connection-point container.
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }

        public void Dispose()
        {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// With ComImport, this GuidAttribute is the CLSID, so new on this class makes the runtime
    /// create the COM object. FCanCreate marks the coclass as creatable. The class has no managed
    /// code of its own.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("0B2F100F-2234-44C4-B218-FA54CB72A2DC")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class GxActiMpeg4VideoCompressionClass : IGxActiMpeg4VideoCompression, GxActiMpeg4VideoCompression
    {
        /// <summary>
        /// InternalCall extern with no body, so the call is forwarded to the COM object. IDispatch
        /// late binding uses dispatch id 20 to reach this method, and the same id appears in every
        /// compression class here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SaveCompressionChanges();
    }
    
    [System.Runtime.InteropServices.GuidAttribute("5F2E3491-2F01-43D9-B963-2B4C73B29A41")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class GxAlarmDataClass : IGxAlarmData, GxAlarmData
    {
        /// <summary>
        /// Dispatch ids 1 to 4 number this class's methods in order; each call is forwarded to the
        /// COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void CreateInstance();
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Destroy();
        
        /// <summary>
        /// The returned BSTR is converted to a managed string, and the marshaler frees the native
        /// copy.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string SaveToXml();
        
        /// <summary>
        /// The string is passed as a BSTR that the marshaler allocates for the call and frees
        /// afterwards.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void LoadFromXml([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrXml);
    }
    
    /// <summary>
    /// Creatable wrapper whose methods carry no DispId attribute, unlike the alarm data class.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("D9AE50CF-8A85-4BFD-BEF4-788544C212D2")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class GxAlarmRecipientListClass : IGxAlarmRecipientList, GxAlarmRecipientList
    {
        /// <summary>
        /// The enum value crosses to COM as its underlying integer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetBroadcastMode([System.Runtime.InteropServices.InAttribute()] GXUIPROXYWEBLib.eGxAlarmBroadcastMode nBroadcastMode);
        
        /// <summary>
        /// The timeout is passed as a plain int of seconds, and managed code applies no range
        /// check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetSequentialTimeOut([System.Runtime.InteropServices.InAttribute()] int nTimeoutInSec);
        
        /// <summary>
        /// The recipient is identified by a GUID in text form, sent as a BSTR rather than as
        /// System.Guid, together with an integer priority.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AddRecipient([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrGuidRecipient, [System.Runtime.InteropServices.InAttribute()] int nPriority);
        
        /// <summary>
        /// Forwarded to the COM object like the other three methods; no managed state is involved.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Reset();
    }
    
    /// <summary>
    /// Another creatable compression coclass that shares the single SaveCompressionChanges member
    /// and dispatch id 20 with its siblings.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("92B22D22-1186-46C5-A326-59212E4DA6FE")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class GxArecontH264VideoCompressionClass : IGxArecontH264VideoCompression, GxArecontH264VideoCompression
    {
        /// <summary>
        /// Forwarded through dispatch id 20, just like the other compression classes.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SaveCompressionChanges();
    }
    
    /// <summary>
    /// A creatable coclass with its own CLSID but the same one-method shape as the other
    /// compression classes.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("EF335E74-23CB-4050-8C73-D05E07D4880D")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class GxArecontMjpegVideoCompressionClass : IGxArecontMjpegVideoCompression, GxArecontMjpegVideoCompression
    {
        /// <summary>
        /// Dispatch id 20 again, so late-bound callers reach this method the same way for every
        /// compression class.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SaveCompressionChanges();
    }
    
    /// <summary>
    /// Compression coclass whose CLSID is the only thing that sets it apart from its siblings.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("C4938AE3-0CCA-43F5-8612-22FAFA6A45B6")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class GxAxisH264VideoCompressionClass : IGxAxisH264VideoCompression, GxAxisH264VideoCompression
    {
        /// <summary>
        /// Forwarded to the COM object; no managed body exists.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SaveCompressionChanges();
    }
    
    /// <summary>
    /// Another creatable compression wrapper identified by its CLSID.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("7234CAAC-CF07-439C-8F00-61F2F9586B90")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class GxAxisJpegVideoCompressionClass : IGxAxisJpegVideoCompression, GxAxisJpegVideoCompression
    {
        /// <summary>
        /// Same extern forwarding under dispatch id 20.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SaveCompressionChanges();
    }
    
    /// <summary>
    /// The last compression coclass here, with the same shape and its own CLSID.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("BBC2B3F5-B351-4D3D-9532-958E2AB985A8")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class GxAxisMpeg4VideoCompressionClass : IGxAxisMpeg4VideoCompression, GxAxisMpeg4VideoCompression
    {
        /// <summary>
        /// Like every SaveCompressionChanges here, forwarded by the runtime through dispatch id 20.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SaveCompressionChanges();
    }
}
