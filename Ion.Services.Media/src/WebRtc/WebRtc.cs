/*
 * Wraps a native WebRTC client from an unmanaged library. LibWrap declares the exported functions.
 * WebRtcClient owns one native instance handle, created in its constructor, and passes it to each
 * call, holding m_Lock around most native calls. Its methods map onto native calls for opening
 * with ICE server URLs, adding or receiving streams, SDP offer and answer, start, stop, close and
 * deletion. Ready notifications come through a registered delegate, and a managed thread runs the
 * native callback function.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Ion.Services.Media.WebRtc
{
    /// <summary>
    /// Most entry points use StdCall. The ready-callback registration, the start-callback-thread
    /// call and the callback delegate use Cdecl, and each convention has to match its native
    /// export.
    /// </summary>
    public class LibWrap
    {
        // extern "C" IONFRAMEWORKUNMANAGED_API IFrameworkUnmanagedWebRtcClient* WebRtcClientCreateInstance()
        [DllImport("Ion.Framework.Unmanaged.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity()]
        public static extern IntPtr WebRtcClientCreateInstance(bool isSource, bool isDataRateControlEnabled, uint datarateMultiplier);

        // extern "C" IONFRAMEWORKUNMANAGED_API void WebRtcClientDeleteInstance(IFrameworkUnmanagedWebRtcClient const* const Instance)
        [DllImport("Ion.Framework.Unmanaged.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity()]
        public static extern void WebRtcClientDeleteInstance(IntPtr Instance);

        // extern "C" IONFRAMEWORKUNMANAGED_API void WebRtcClientOpen(IFrameworkUnmanagedWebRtcClient* const Instance, char const* const* const IceServerUrls, int const IceServerUrlsSize)
        [DllImport("Ion.Framework.Unmanaged.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity()]
        public static extern void WebRtcClientOpen(IntPtr Instance, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] string[] IceServerUrls, int IceServerUrlsSize);

        // extern "C" IONFRAMEWORKUNMANAGED_API void WebRtcClientClose(IFrameworkUnmanagedWebRtcClient* const Instance)
        [DllImport("Ion.Framework.Unmanaged.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity()]
        public static extern void WebRtcClientClose(IntPtr Instance);

        // extern "C" IONFRAMEWORKUNMANAGED_API void WebRtcClientStart(IFrameworkUnmanagedWebRtcClient* const Instance)
        [DllImport("Ion.Framework.Unmanaged.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity()]
        public static extern void WebRtcClientStart(IntPtr Instance);

        // extern "C" IONFRAMEWORKUNMANAGED_API void WebRtcClientStop(IFrameworkUnmanagedWebRtcClient* const Instance)
        [DllImport("Ion.Framework.Unmanaged.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity()]
        public static extern void WebRtcClientStop(IntPtr Instance);

        // extern "C" IONFRAMEWORKUNMANAGED_API void WebRtcClientAddStream(IFrameworkUnmanagedWebRtcClient* const Instance, unsigned int const SrcId, int const MediaType)
        [DllImport("Ion.Framework.Unmanaged.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity()]
        public static extern void WebRtcClientAddStream(IntPtr Instance, uint SrcId, int MediaType);

        // extern "C" IONFRAMEWORKUNMANAGED_API void WebRtcClientReceiveStream(IFrameworkUnmanagedWebRtcClient* const Instance, unsigned int const SrcId, int const MediaType)
        [DllImport("Ion.Framework.Unmanaged.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity()]
        public static extern void WebRtcClientReceiveStream(IntPtr Instance, uint SrcId, int MediaType);

        // extern "C" IONFRAMEWORKUNMANAGED_API void WebRtcClientCreateOffer(IFrameworkUnmanagedWebRtcClient* const Instance, _COM_Outptr_ IFrameworkUnmanagedVariantList** valueList)
        [DllImport("Ion.Framework.Unmanaged.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity()]
        public static extern void WebRtcClientCreateOffer(IntPtr Instance, out IntPtr valueList);

        // extern "C" IONFRAMEWORKUNMANAGED_API void WebRtcClientSetAnswer(IFrameworkUnmanagedWebRtcClient* const Instance, char const* const Sdp)
        [DllImport("Ion.Framework.Unmanaged.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity()]
        public static extern void WebRtcClientSetAnswer(IntPtr Instance, [MarshalAs(UnmanagedType.LPStr)] string Sdp);

        // extern "C" IONFRAMEWORKUNMANAGED_API void WebRtcClientRegisterOnReadyCallback(IFrameworkUnmanagedWebRtcClient* const Instance, void (*callback)(void))
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void OnReadyCallbackDelegate();

        /// <summary>
        /// Native code keeps only a function pointer to the delegate passed here, so WebRtcClient
        /// holds the delegate in m_OnReadyCalback to keep it reachable.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity()]
        public static extern void WebRtcClientRegisterOnReadyCallback(IntPtr Instance, OnReadyCallbackDelegate callback);

        // extern "C" IONFRAMEWORKUNMANAGED_API void WebRtcClientCallbackThread(IFrameworkUnmanagedWebRtcClient* const Instance)
        [DllImport("Ion.Framework.Unmanaged.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity()]
        public static extern void WebRtcClientCallbackThread(IntPtr Instance);

        // extern "C" IONFRAMEWORKUNMANAGED_API void WebRtcClientStartCallbackThread(IFrameworkUnmanagedWebRtcClient* const Instance)
        [DllImport("Ion.Framework.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity()]
        public static extern void WebRtcClientStartCallbackThread(IntPtr Instance);
    }

    public class WebRtcClient : IDisposable
    {
        private IntPtr m_Instance;
        /// <summary>
        /// Keeps the marshalled ready callback reachable until a later registration replaces it. If
        /// only native code referred to it, the garbage collector could collect it.
        /// </summary>
        private LibWrap.OnReadyCallbackDelegate m_OnReadyCalback;

        protected object m_Lock = new object();

        /// <summary>
        /// -1 means no callback thread exists. StartCallbackThread creates a thread only in that
        /// state, and StopCallbackThread restores it.
        /// </summary>
        int m_CallbackThreadId = -1;  // Stores the Thread Id for this handler

        /// <summary>
        /// The data-rate settings are read from SystemService, so that service must be registered;
        /// a null lookup result fails on the first property read.
        /// </summary>
        public WebRtcClient(bool isSource)
        {
            ISystemService systemService = (ISystemService)ServiceManager.GetInstance().GetService("SystemService");
            m_Instance = LibWrap.WebRtcClientCreateInstance(isSource, systemService.WebRtcIsDataRateControlEnabled, systemService.WebrtcDatarateMultiplier);
        }

        /// <summary>
        /// Copies the URLs into an array, because the native side takes a pointer array plus its
        /// length. A null sequence or a null element throws before any native call.
        /// </summary>
        public void Open(IEnumerable<string> IceServerUrls)
        {
            var stringarray = IceServerUrls.Select(url => { return url.ToString(); }).ToArray();
            lock (m_Lock)
            {
                LibWrap.WebRtcClientOpen(m_Instance, stringarray, stringarray.Length);
            }
        }

        /// <summary>
        /// Closes the native client first and then stops the managed callback thread, both under
        /// the lock.
        /// </summary>
        public void Close()
        {
            lock (m_Lock)
            {
                LibWrap.WebRtcClientClose(m_Instance);
                StopCallbackThread();
            }
        }

        public void Start()
        {
            lock (m_Lock)
            {
                LibWrap.WebRtcClientStart(m_Instance);
            }
        }

        public void Stop()
        {
            lock (m_Lock)
            {
                LibWrap.WebRtcClientStop(m_Instance);
            }
        }

        /// <summary>
        /// MediaType is passed as its int value, so the enum numbers must match the native media
        /// type numbers.
        /// </summary>
        public void AddStream(uint SrcId, MediaBufferMediaType MediaType)
        {
            lock (m_Lock)
            {
                LibWrap.WebRtcClientAddStream(m_Instance, SrcId, (int)MediaType);
            }
        }

        public void ReceiveStream(uint SrcId, MediaBufferMediaType MediaType)
        {
            lock (m_Lock)
            {
                LibWrap.WebRtcClientReceiveStream(m_Instance, SrcId, (int)MediaType);
            }
        }

        /// <summary>
        /// Only the native call is locked. The unmanaged variant list is then read into a managed
        /// VariantList, its first value is taken as the SDP text, and the unmanaged list is
        /// released.
        /// </summary>
        public string CreateOffer()
        {
            IntPtr valueStream;
            lock (m_Lock)
            {
                LibWrap.WebRtcClientCreateOffer(m_Instance, out valueStream);
            }

            // Convert from unmanaged variantlist to a managed variantlist
            VariantList variantList = new VariantList();
            variantList.DeserializeFromUnmanaged(valueStream);

            // The offer is the first value in the variantList
            string sdp = variantList[0].String;

            // Release the unmanaged variantlist
            VariantList.VariantListReleaseStream(valueStream);

            return sdp;
        }

        /// <summary>
        /// The SDP answer is marshalled as an ANSI C string.
        /// </summary>
        public void SetAnswer(string Sdp)
        {
            lock (m_Lock)
            {
                LibWrap.WebRtcClientSetAnswer(m_Instance, Sdp);
            }
        }

        /// <summary>
        /// Close runs first and also stops the callback thread. Then the native instance is deleted
        /// and the handle zeroed. Close takes m_Lock again on the same thread, which C# monitors
        /// allow.
        /// </summary>
        public void Dispose()
        {
            lock (m_Lock)
            {
                Close();
                LibWrap.WebRtcClientDeleteInstance(m_Instance);
                m_Instance = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Does nothing when no thread was created. Otherwise it asks ThreadManager to stop the
        /// thread and clears the id, so StartCallbackThread can create a new one. It takes no lock
        /// itself; Close calls it while holding m_Lock.
        /// </summary>
        public void StopCallbackThread()
        {
            if (-1 != m_CallbackThreadId)
            {
                ThreadManager.GetInstance().StopThread(m_CallbackThreadId, 5000);
                m_CallbackThreadId = -1;
            }
        }

        /// <summary>
        /// Notifies the native client first, then creates one managed thread named WebRtcCallback
        /// that calls WebRtcClientCallbackThread. Repeated calls repeat the notification but keep
        /// the existing thread. The lambda reads m_Instance when the thread runs, not when it is
        /// created.
        /// </summary>
        public void StartCallbackThread()
        {
            lock (m_Lock)
            {
                //Mark that the bridge is ready to start calling back.
                LibWrap.WebRtcClientStartCallbackThread(m_Instance);

                if (m_CallbackThreadId == -1)
                {
                    m_CallbackThreadId = ThreadManager.GetInstance().CreateThread("WebRtcCallback", () => LibWrap.WebRtcClientCallbackThread(m_Instance), true);
                }
            }
        }

        /// <summary>
        /// Wraps the action in a delegate of the native callback type, stores it and hands it to
        /// native code; a later registration replaces the stored delegate. The action runs on
        /// whichever thread native code calls back on.
        /// </summary>
        public void RegisterOnReadyCallback(System.Action onReadyCallback)
        {
            lock (m_Lock)
            {
                LibWrap.OnReadyCallbackDelegate callback = () =>
                {
                    onReadyCallback();
                };
                m_OnReadyCalback = callback;

                LibWrap.WebRtcClientRegisterOnReadyCallback(m_Instance, m_OnReadyCalback);
            }
        }
    }
}
