/*
 * Streams JPEG frames to one client session held by native code. Send copies each frame into
 * unmanaged memory, passes it with UnmanagedInstance to the native WebSocket send, and frees the
 * copy in finally. While Stopping is set, frames are dropped, and send errors are swallowed.
 */
using System;
using System.Security.Principal;
using System.Net.Security;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using Ion.Services.Core;
using Ion.Services.Media;
using Ion.Services.Web.Core;
using WebSocketSharp;
using WebSocketSharp.Net;
using WebSocketSharp.Net.WebSockets;

namespace Ion.Services.Web
{
    public class MJpegClientInfo : IStreamRedirect
    {
        public IntPtr UnmanagedInstance = IntPtr.Zero;

        public MJpegClientInfo()
        {
            StartDate = DateTime.Now;
        }

        public DateTime StartDate { get; set; }
        public long ByteSent { get; set; }
        public string IP { get; set; }
        public string Source { get; set; }
        public bool Stopping { get; set; }

        public void Send(byte[] data)
        {
            IntPtr m_UnmanagedData = IntPtr.Zero;
            try
            {
                if (!this.Stopping)
                {
                    m_UnmanagedData = System.Runtime.InteropServices.Marshal.AllocHGlobal(data.Length);
                    System.Runtime.InteropServices.Marshal.Copy(data, 0, m_UnmanagedData, data.Length);
                    WebSocketMediaService.SendWebSocketDataJpegClientSession(UnmanagedInstance, m_UnmanagedData,(uint) data.Length);
                }
            }
            catch
            {
            }
            finally
            {
                if (m_UnmanagedData != IntPtr.Zero)
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(m_UnmanagedData);
            }
        }
    }
}
