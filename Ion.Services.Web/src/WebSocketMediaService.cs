/*
 * Serves camera images over a WebSocket, choosing per message between a continuous MJPEG stream
 * and a single JPEG from the "sel" query value. The MJPEG path checks the cellular data plan,
 * resolves the input's JPEG stream id, records the client in a shared static list and opens an
 * unmanaged session on the client socket that HttpMediaService then drives. When that call returns
 * or throws, CleanupMjpegSession unregisters the client and releases the stream. The single-JPEG
 * path either asks the video manager for a stored image or runs a one-frame session. Both paths
 * send the "notconfigured.jpg" image from the web directory when JPEG output is disabled.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Core;
using Ion.Services.Core.Cellular;
using Ion.Services.Media;
using Ion.Services.Media.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Ion.Services.Web
{
    /// <summary>
    /// A WebSocket behavior; its static members are shared by every connection, while Context is
    /// per connection.
    /// </summary>
    public class WebSocketMediaService : WebSocketBehavior
    {
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern System.IntPtr OpenWebSocketJpegClientSession(System.IntPtr handle,
             uint QueueFrameSize, uint FrameSize, uint PollingPeriod);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int SendWebSocketDataJpegClientSession(System.IntPtr pInstance, IntPtr data, uint size);

        /// <summary>
        /// Registered MJPEG clients across all connections; the accessors below read it under
        /// s_MjpegLock.
        /// </summary>
        public static List<MJpegClientInfo> s_MjpegClientList = new List<MJpegClientInfo>();
        public static Object s_MjpegLock = new Object();
        /// <summary>
        /// Fetched from the service manager on first use by Mjpeg or CleanupMjpegSession, then kept
        /// for every later connection.
        /// </summary>
        private static IVideoInputManager s_VideoInputManager = null;

        public static int GetMjpegClientCount(string videoinput)
        {
            lock (s_MjpegLock)
            {
                // Counts clients whose Source equals the input name exactly; two viewers on one
                // input give 2.
                return (from c in s_MjpegClientList where (c.Source == videoinput) select c).Count();
            }
        }

        public static int GetMjpegActiveConnection()
        {
            lock (s_MjpegLock)
            {
                return s_MjpegClientList.Count;
            }
        }

        public static MJpegClientInfo[] GetMjpegClientList() 
        {
            lock (s_MjpegLock)
            {
                // Returns a copy, so callers can walk it after the lock is released.
                return s_MjpegClientList.ToArray();
            }
        }

        public WebSocketMediaService()
        {
        }

        public static string Path
        {
            get
            {
                return "/services/media.ion";
            }
        }

        protected override void OnMessage(MessageEventArgs e)
        {
            string sel = Context.QueryString["sel"];
            // The match ignores case, so "MJPEG" also selects streaming; a missing or other value
            // sends nothing.
            if (sel != null && string.Compare(sel, "mjpeg", true) == 0)
            {
                Mjpeg();
                return;
            }
            else
            if (sel != null && string.Compare(sel, "jpeg", true) == 0)
            {
                Jpeg();
            }
        }

        private void Mjpeg()
        {
            if (s_VideoInputManager == null)
            {
                s_VideoInputManager = (IVideoInputManager)ServiceManager.GetInstance().GetService("VideoInputManagerService");
            }

            string source = Context.QueryString["source"];

            IonLogger.GetInstance().Log(TraceModule.IONVIDEO, TraceLevel.INFO,
                "Request for MJPEG stream for: " + source + " has been requested");


            // The check only runs when a data plan exists, and is made against the
            // "local_endpoint" header.
            if (CellularDataPlan.Current != null
                && !CellularDataPlan.Current.IsAllowedAudioVideoStreaming(this.Context.Headers["local_endpoint"]))
            {
                IonLogger.GetInstance().Log(TraceModule.IONVIDEO, TraceLevel.ERROR, "Request for MJPEG from WebSocket blocked on cellular.");
                throw new Ion.Framework.IonException("E_BLOCKED_BY_DATAPLAN", 101);
            }

            uint jpegId = s_VideoInputManager.GetJpegStreamId(source);

            // An id of 0 marks an unknown source; this throws before any stream is requested or
            // client recorded.
            if (jpegId == 0)
            {
                throw new Ion.Framework.IonException("E_REQUEST_INVALID_UNKNOWNCOMPONENT", 101, new object[] { source });
            }

            byte[] jpegImg;

            // No JPEG component for this input or Jpeg is disabled.
            if (jpegId <= 0 || !s_VideoInputManager.IsJpegEnabled(source))
            {
                jpegImg = File.ReadAllBytes(System.IO.Path.Combine(EnvironmentInfo.GetWebDirectory().FullName, "notconfigured.jpg"));
                Context.WebSocket.Send(jpegImg, 0, jpegImg.Length);
                return;
            }

            // Paired with ReleaseStream, called with the same arguments in CleanupMjpegSession.
            s_VideoInputManager.RequestStream(source, VideoSourceType.mjpeg, 0);

            MJpegClientInfo clientInfo = new MJpegClientInfo();
            clientInfo.ByteSent = 0;
            clientInfo.IP = Context.UserEndPoint.ToString();
            clientInfo.Source = source;

            lock (s_MjpegLock)
            {
                s_MjpegClientList.Add(clientInfo);
            }

            try
            {
                Socket handle = Context.ClientSocket;

                uint QueueFrameSize = 1;
                uint FrameSize = 30000;
                
                // Arguments are positional: a one-frame queue, the input's maximum JPEG size as
                // frame size, and 30000 as polling period.
                clientInfo.UnmanagedInstance = OpenWebSocketJpegClientSession(handle.Handle, QueueFrameSize, s_VideoInputManager.GetJpegMaxFrameSize(source), FrameSize);

                // A zero instance means no session opened; the LED count and redirect are then
                // skipped, and cleanup only unregisters the client and releases the stream.
                if (clientInfo.UnmanagedInstance != IntPtr.Zero)
                {
                    // Balanced by RemoveStreamer in cleanup, which is also guarded by a nonzero
                    // instance.
                    LedManager.GetInstance().AddStreamer();
                    Context.WebSocket.StreamRedirect = clientInfo;
                    HttpMediaService.StartHttpJpegClientSession(clientInfo.UnmanagedInstance, jpegId);
                }
            }
            catch
            {
            }
            finally
            {
                // Runs on every exit from the try, including exceptions swallowed by the empty
                // catch.
                CleanupMjpegSession(clientInfo);
            }
        }

        /// <summary>
        /// Does nothing for a client no longer in the list, so a second call for the same client
        /// has no effect. Otherwise it marks the client as stopping, closes the unmanaged session
        /// if one exists, clears the handle and releases the stream.
        /// </summary>
        private static void CleanupMjpegSession(MJpegClientInfo client)
        {
            if (s_VideoInputManager == null)
            {
                s_VideoInputManager = (IVideoInputManager)ServiceManager.GetInstance().GetService("VideoInputManagerService");
            }

            if (s_MjpegClientList.Contains(client) == true)
            {
                lock (s_MjpegLock)
                {
                    s_MjpegClientList.Remove(client);
                }

                client.Stopping = true;

                if (client.UnmanagedInstance != IntPtr.Zero)
                {
                    LedManager.GetInstance().RemoveStreamer();
                    HttpMediaService.CloseHttpJpegClientSession(client.UnmanagedInstance);
                }

                client.UnmanagedInstance = IntPtr.Zero;

                s_VideoInputManager.ReleaseStream(client.Source, VideoSourceType.mjpeg, 0);

                IonLogger.GetInstance().Log(TraceModule.IONVIDEO, TraceLevel.INFO,
                    "Request for MJPEG from WebSockey stream for: " + client.Source + " has been closed");
            }
        }

        /// <summary>
        /// Sends one image per message and frees any session it started before returning.
        /// </summary>
        private void Jpeg()
        {
            IVideoInputManager videoInput = (IVideoInputManager)ServiceManager.GetInstance().GetService("VideoInputManagerService");

            byte[] block = null;

            HttpJpegClientSession session = null;

            bool fromFile = false;
            bool success = false;

            string source = Context.QueryString["source"];
            // A source such as "video_input:105" splits into three parts; a third part of 100 or
            // more marks a stored image. A non-numeric third part makes Convert.ToInt32 throw
            // here, outside the try.
            string[] elements = source.Split(new Char[] { '_', ':' }, StringSplitOptions.RemoveEmptyEntries);

            if (elements.Length == 3 && Convert.ToInt32(elements[2]) >= 100)
            {
                fromFile = true;
            }

            if (fromFile)
            {
                block = videoInput.RequestJpeg(source);
                
                if (block != null)
                {
                    success = true;
                }
            }
            else
            {
                uint jpegId = videoInput.GetJpegStreamId(source);

                if (jpegId == 0)
                {
                    // An unknown source throws before the try, so no placeholder is sent.
                    throw new Exception();
                }

                // The stream is requested only when the input has JPEG enabled, which also makes
                // session non-null in that case.
                success = (jpegId > 0 && videoInput.IsJpegEnabled(source));

                if (success)
                {
                    videoInput.RequestStream(source, VideoSourceType.mjpeg, 0);
                    // A one-frame queue sized to the input's largest JPEG.
                    session = new HttpJpegClientSession(1, videoInput.GetJpegMaxFrameSize(source));
                    session.Start(jpegId, true);
                }
            }

            try
            {
                if (success)
                {
                    if (!fromFile)
                    {
                        session.SendOneFrame(Context.WebSocket);
                    }
                    else
                    {
                        Context.WebSocket.Send(block, 0, block.Length);
                    }
                }
                else
                {
                    // Reached when the stored image is null or JPEG is disabled for the input.
                    byte[] jpegImg = File.ReadAllBytes(System.IO.Path.Combine(EnvironmentInfo.GetWebDirectory().FullName, "notconfigured.jpg"));
                    Context.WebSocket.Send(jpegImg, 0, jpegImg.Length);
                }
            }
            catch (Exception)
            {
                IonLogger.GetInstance().Log(TraceModule.IONVIDEO, TraceLevel.WARNING,
                    "Exception occurs during the processing of a JPEG stream for: " + source + ". Connection will be closed");
            }
            finally
            {
                // Only a live session implies a RequestStream call was made, so the release is
                // tied to it.
                if (session != null)
                {
                    session.Stop();
                    session.Dispose();
                    session = null;
                    videoInput.ReleaseStream(source, VideoSourceType.mjpeg, 0);
                }
            }
        }
    }
}
