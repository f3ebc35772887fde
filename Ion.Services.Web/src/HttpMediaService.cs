/*
 * Serves the device's media HTTP commands. The constructor maps each command name in VTable to a
 * handler and looks up the media services once from ServiceManager. Every handler then checks the
 * service it needs, the caller's role and its query tokens before it calls that service. Image
 * handlers write bytes straight into context.Response and return an empty string; query handlers
 * return XML fragments, or hand the framework a pipe stream (ClipInfo) or a file path (large
 * SnapshotInfo) through args. Configuration requests pass through Execute, which splits the
 * request's components into per-service transactions. Live MJPEG clients are kept in the static
 * s_MjpegClientList under s_MjpegLock: Mjpeg adds to it, CleanupMjpegSession removes from it, and
 * the statistics and Shutdown read or drain it.
 */
namespace Ion.Services.Web
{
    using Ion.Services.Core.Common;
    using Core;
    using Framework;
    using Framework.Core;
    using Framework.Helpers;
    using Framework.Http;
    using Framework.Logging;
    using Framework.VideoArchive;
    using Media;
    using Media.Common;
    using Media.SnapshotRecorder;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.IO.Pipelines;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml;

    /// <summary>
    /// Http Configuration Service
    /// </summary>
    [System.ComponentModel.DisplayName("Http Configuration Service"), System.ComponentModel.Description("Http Configuration Service"), ServiceIdentifier("media")]
    public class HttpMediaService : HttpService, IEventHandler, IStatisticProviders
    {
        /// <summary>
        /// Service references are resolved once, by name, in the constructor. Handlers pass them to
        /// ValidateService before use, and ProcessEventRegistration and
        /// IsConfigurationComponentSupported test each one for null, so any of them may be missing
        /// on a given device without breaking construction.
        /// </summary>
        private readonly IAccessControlService m_AccessCtrl;
        private readonly IRtspServer m_RtspServer;
        private readonly IService m_RtspClientService;
        private readonly IMediaRecorder m_Recorder;
        private readonly ISnapshotRecorder m_SnapshotRecorder;
        private readonly IVideoInputManager m_VideoInputManager;
        private readonly IVideoOutputManager m_VideoOutputManager;
        private readonly IDisplayManager m_DisplayManager;
        private readonly IDecoderUIController m_UIController;
        private readonly IVideoPlaybackService m_VideoPlaybackManager;
        private readonly IAudioInputManager m_AudioInputManager;
        private readonly IAudioOutputManager m_AudioOutputManager;
        private readonly IJpegUpload m_JpegUploadService;
        private readonly IService m_OnVifService;
        /// <summary>
        /// Shared logger instance, fetched once in the constructor and used by every handler for
        /// verbose, warning and error traces.
        /// </summary>
        private readonly ILogger m_Logger;
        /// <summary>
        /// Counter for session ids that ClipInfo and SnapshotInfo create when the caller sends
        /// none. ClipInfo uses Interlocked.Increment, which returns the new value, so with the
        /// starting value of 1 the first id ClipInfo issues is 2. SnapshotInfo uses the value from
        /// before its own increment.
        /// </summary>
        private int m_NextClipInfoSessionId;
        /// <summary>
        /// Last image posted through SetSelectedTileSnapshot, which GetSelectedTileSnapshot serves
        /// back. Null or empty means no image, and the built-in not-available picture is served
        /// instead.
        /// </summary>
        private byte[] m_SelectedTileThumbnail;

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpMediaService"/> class.
        /// </summary>
        public HttpMediaService()
            : base()
        {
            // The logger is assigned first so that every later step and handler can trace through
            // it.
            m_Logger = IonLogger.GetInstance();

            // Starting value for the generated session ids described on the field.
            m_NextClipInfoSessionId = 1;

            // Each key is a command name a request can use, mapped to a handler taking
            // (HttpContext, HttpRequestArgs) and returning the response text. A command that is
            // not added here has no handler in this service.
            VTable.Add("jpeg", this.Jpeg);
            VTable.Add("mjpeg", this.Mjpeg);
            VTable.Add("media", this.Media);
            VTable.Add("requestiframe", this.RequestIFrame);
            VTable.Add("videooutput", this.VideoOutput);
            VTable.Add("audiooutput", this.AudioOutput);
            VTable.Add("snapshotinfo", this.SnapshotInfo);
            VTable.Add("locksnapshots", this.LockSnapshots);
            VTable.Add("unlocksnapshots", this.UnlockSnapshots);
            VTable.Add("deletesnapshots", this.DeleteSnapshots);
            VTable.Add("clipinfo", this.ClipInfo);
            VTable.Add("lockclips", this.LockClips);
            VTable.Add("unlockclips", this.UnlockClips);
            VTable.Add("deleteclips", this.DeleteClips);
            VTable.Add("startondemandrecording", this.StartOnDemandRecording);
            VTable.Add("stopondemandrecording", this.StopOnDemandRecording);
            VTable.Add("resetsensor", this.ResetSensor);
            VTable.Add("triggerjpegupload", this.TriggerJpegUpload);
            VTable.Add("triggerrecordingalarm", this.TriggerRecordingAlarm);
            VTable.Add("getdisplayoutputsnapshot", this.GetDisplayOutputSnapshot);
            VTable.Add("setdisplayoutputsnapshot", this.SetDisplayOutputSnapshot);
            VTable.Add("getmedialibrarycontent", this.GetMediaLibraryContent);
            VTable.Add("addmedialibraryfile", this.AddMediaLibraryFile);
            VTable.Add("deletemedialibraryfile", this.DeleteMediaLibraryFile);

            // Camera control commands: autofocus here, and white balance and image calibration
            // below, all forwarded to the video input manager for a named source.
            VTable.Add("triggerautofocus", this.TriggerAutoFocus);

            // Data source test, answered by the display manager with a small XML result.
            VTable.Add("testdatasourceconnection", this.TestDataSourceConnection);

            VTable.Add("triggerwhitebalance", this.TriggerAutoWhiteBalance);
            VTable.Add("triggerimagecalibration", this.TriggerImageCalibration);

            // Decoder UI commands: select a tile, get or set its thumbnail, and drive PTZ and
            // presets on the camera behind a tile.
            VTable.Add("selectuitile", this.SelectUITile);
            VTable.Add("getselectedtilesnapshot", this.GetSelectedTileSnapshot);
            VTable.Add("setselectedtilesnapshot", this.SetSelectedTileSnapshot);
            VTable.Add("sendptzcommandtouitile", this.SendPtzCommandToUITile);
            VTable.Add("getpresetsforuitile", this.GetPresetsForUITile);
            VTable.Add("gotopresetforuitile", this.GoToPresetForUITile);
            VTable.Add("setpresetforuitile", this.SetPresetForUITile);
            VTable.Add("removepresetforuitile", this.RemovePresetForUITile);

            // The board and carrier type decide whether deletecalibration is registered at all. On
            // any other hardware combination that command has no entry in VTable.
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Hardware);
            // Starts at 0 and is filled in by reference from the board information call below.
            BoardInfoCarrierType carrierType = 0;
            BoardInfoWrapper.GetBoardCarrierType(BoardInfoBoard.Hardware, ref carrierType);
            if (boardType == BoardInfoBoardType.ArtemisDecoder &&
                carrierType == BoardInfoCarrierType.Default)
            {
                // DeleteCalibration needs Administrator rights, unlike the other calibration
                // trigger, which needs only User.
                VTable.Add("deletecalibration", this.DeleteCalibration);
            }

            // This lookup alone uses 'as', so an object of another type leaves it null. The
            // lookups below use direct casts, which give null for a null lookup result but throw
            // InvalidCastException for an object of the wrong type.
            m_AccessCtrl = ServiceManager.GetInstance().GetService("AccessControlService") as IAccessControlService;
            m_Recorder = (IMediaRecorder)ServiceManager.GetInstance().GetService("RecorderService");
            m_SnapshotRecorder = (ISnapshotRecorder)ServiceManager.GetInstance().GetService("SnapshotRecorderService");
            m_RtspServer = (IRtspServer)ServiceManager.GetInstance().GetService("RtspServerService");
            // The RTSP client and ONVIF services are kept as plain IService. They are only
            // validated, subscribed for events or given configuration transactions, so no specific
            // interface is needed.
            m_RtspClientService = ServiceManager.GetInstance().GetService("RtspClientService");
            m_VideoInputManager = (IVideoInputManager)ServiceManager.GetInstance().GetService("VideoInputManagerService");
            m_VideoPlaybackManager = (IVideoPlaybackService)ServiceManager.GetInstance().GetService("VideoPlaybackService");
            m_VideoOutputManager = (IVideoOutputManager)ServiceManager.GetInstance().GetService("VideoOutputManagerService");
            m_DisplayManager = (IDisplayManager)ServiceManager.GetInstance().GetService("DisplayManagerService");
            m_UIController = (IDecoderUIController)ServiceManager.GetInstance().GetService("DecoderUIControllerService");
            m_AudioInputManager = (IAudioInputManager)ServiceManager.GetInstance().GetService("AudioInputManagerService");
            m_AudioOutputManager = (IAudioOutputManager)ServiceManager.GetInstance().GetService("AudioOutputManagerService");
            m_JpegUploadService = (IJpegUpload)ServiceManager.GetInstance().GetService("JpegUploadService");
            // Only the reference is kept here; event subscription to these services happens later,
            // in ProcessEventRegistration.
            m_OnVifService = ServiceManager.GetInstance().GetService("OnVifService");
        }

        /// <summary>
        /// Handle for the Jpeg HTTP request
        /// </summary>
        /// <param name="args">HTTP query string.</param>
        /// <returns>A string indicating the result of the operation.</returns>
        public string Jpeg(HttpContext context, HttpRequestArgs args)
        {
            // Make sure the needed service is present
            this.ValidateService((IService)m_VideoInputManager);

            // Validate the source
            this.ValidateToken("source", args);
            // The source string decides both whether credentials are checked and which retrieval
            // path is used. Without an ONVIF helper, User rights are always required. With one,
            // the check runs only when the helper reports the ONVIF snapshot grant for this source
            // as expired; otherwise the request proceeds without a security check.
            string source = args["source"];

            // validate the credentials for the session.
            if (OnVifHelper.GetInstance() == null)
            {
                this.ValidateSecurity(args, IonRole.User);
            }
            else if (OnVifHelper.GetMediaInstance().IsOnVifSnapshotSourceExpired(source))
            {
                this.ValidateSecurity(args, IonRole.User);
            }

            // Identify the source port
            // Format : VideoInput_<Index>_<Port>
            string[] sourceFragments = source.Split(new char[] { '_', ':' }, StringSplitOptions.RemoveEmptyEntries);
            // The source is split on '_' and ':'. For example, videoinput_1:100 gives three
            // fragments, videoinput, 1 and 100, and a third fragment of 100 or more marks an ONVIF
            // snapshot source. videoinput_1:0 or videoinput_1 take the JPEG stream path instead.
            bool isOnvifSnapshot = false;
            bool onVifJpegImageRetreived = false;
            byte[] jpegImg = null;
            HttpJpegClientSession session = null;
            // Convert.ToInt32 throws on a non-numeric third fragment, so such a source fails
            // before any header is written.
            if (sourceFragments.Length == 3 && Convert.ToInt32(sourceFragments[2]) >= 100)
            {
                isOnvifSnapshot = true;
            }

            if (isOnvifSnapshot)
            {
                // ONVIF sources are fetched as one complete JPEG from the input manager. A null
                // result leaves the flag false, so the placeholder picture is sent instead of an
                // error.
                jpegImg = m_VideoInputManager.RequestJpeg(source);

                if (jpegImg != null)
                {
                    onVifJpegImageRetreived = true;
                }
            }
            else
            {
                // Non-ONVIF sources are read from the native JPEG stream of the input.
                m_Logger.Log(TraceModule.TRCMOD_HTTP, TraceLevel.TRCLVL_VERBOSE, "Request for JPEG image for: " + source + " has been requested");

                // Identify the jpeg stream
                uint srcId = this.m_VideoInputManager.GetJpegStreamId(source);

                // A stream id of 0 is treated as an unknown source, and the request fails with an
                // unknown-component error before the response is touched.
                if (srcId == 0)
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_UNKNOWNCOMPONENT, source);
                }
                else
                {
                    // srcId is non-zero on this branch, so the flag simply reflects whether JPEG
                    // is enabled on the source. The same flag decides, for both paths, whether a
                    // real frame or the placeholder is written.
                    onVifJpegImageRetreived = srcId > 0 ? this.m_VideoInputManager.IsJpegEnabled(source) : false;

                    // Http response meta
                    args.ResponseFormat = ResponseFormat.imagejpeg;

                    // If the jpeg stream can be used
                    if (onVifJpegImageRetreived)
                    {
                        //portmgr enable for jpeg
                        m_VideoInputManager.RequestStream(source, VideoSourceType.mjpeg, 0);

                        // Open a JPEG stream
                        session = new HttpJpegClientSession(1 /* Queue size*/, m_VideoInputManager.GetJpegMaxFrameSize(source) /* Frame size*/);

                        // The session queue holds one frame, sized to the source's largest JPEG
                        // frame, which matches the single SendOneFrame call below. The stream
                        // reserved by RequestStream is released in the finally block, because
                        // session is non-null only on this path.
                        session.Start(srcId, true);
                    }
                }
            }

            // Do not cache jpeg images
            try
            {
                // Headers go out with the body in one response. Any failure while writing or
                // sending is logged and swallowed, so the handler returns an empty string whether
                // the image reached the client or not.
                context.Response.AddHeader("Cache-Control", "no-cache, no-store");
                context.Response.AddHeader("Pragma", "no-cache");

                // Three outcomes: a stream frame, the ONVIF buffer, or the placeholder when
                // neither path produced an image.
                if (onVifJpegImageRetreived)
                {
                    if (!isOnvifSnapshot)
                    {
                        // send image over the request
                        session.SendOneFrame(context.Response.Body, false);
                    }
                    else
                    {
                        // The ONVIF image is written whole from the buffer returned by
                        // RequestJpeg.
                        context.Response.Body.Write(jpegImg, 0, jpegImg.Length);
                    }
                }
                else
                {
                    // The placeholder file is read from the web directory on each request. A
                    // missing file throws, and the catch below logs that exception.
                    byte[] notconfiguredJPEG = System.IO.File.ReadAllBytes(System.IO.Path.Combine(EnvironmentInfo.GetWebDirectory().FullName, "notconfigured.jpg"));
                    context.Response.Body.Write(notconfiguredJPEG, 0, notconfiguredJPEG.Length);
                }
                // Content type and status are set before Send, after the body bytes have been
                // queued on the response.
                context.Response.ContentType = "image/jpeg";
                context.Response.Status = System.Net.HttpStatusCode.OK;

                context.Response.Send();
            }
            catch (Exception)
            {
                // The source is included so the failing input can be identified in the HTTP trace.
                m_Logger.Log(TraceModule.TRCMOD_HTTP, TraceLevel.TRCLVL_ERROR, "Exception occurs during the processing of a JPEG stream for: " + source + ". Connection will be closed");
            }
            finally
            {
                // Runs only when a stream session was opened. It stops and disposes the session,
                // then returns the mjpeg stream reservation, so the reservation is released even
                // when sending failed.
                if (session != null)
                {
                    // Cleanup
                    session.Stop();
                    session.Dispose();

                    m_VideoInputManager.ReleaseStream(source, VideoSourceType.mjpeg, 0);
                }
            }

            // The image was already sent on the response, so no text result is added.
            return string.Empty;
        }

        /// <summary>
        /// Handle for the MJpeg HTTP request
        /// </summary>
        /// <param name="context">current context</param>
        /// <param name="args">HTTP query string.</param>
        /// <returns>A string indicating the result of the operation.</returns>
        public string Mjpeg(HttpContext context, HttpRequestArgs args)
        {
            //Perform validation on the right to start an mjpeg
            this.ValidateService((IService)m_VideoInputManager);
            // Unlike Jpeg, streaming always requires User rights; there is no ONVIF bypass.
            this.ValidateSecurity(args, IonRole.User);

            //Validate the source
            this.ValidateToken("source", args);
            string source = args["source"];

            m_Logger.Log(TraceModule.TRCMOD_HTTP, TraceLevel.TRCLVL_VERBOSE, "Request for MJPEG stream for: " + source + " has been requested");

            // Identify the jpeg stream
            uint srcId = this.m_VideoInputManager.GetJpegStreamId(source);

            // A source without a JPEG stream id is rejected before any cellular check or stream
            // reservation.
            if (srcId == 0)
            {
                throw new IonException(ErrorMap.E_REQUEST_INVALID_UNKNOWNCOMPONENT, source);
            }
            else
            {
                // When a cellular data plan exists and does not allow audio or video streaming on
                // the local endpoint the request arrived on, the stream is refused. With no
                // current plan, streaming is not restricted at this point.
                if (Ion.Services.Core.Cellular.CellularDataPlan.Current != null &&
                    !Ion.Services.Core.Cellular.CellularDataPlan.Current.IsAllowedAudioVideoStreaming(context.Request.Headers["local_endpoint"]))
                {
                    m_Logger.Log(TraceModule.TRCMOD_HTTP, TraceLevel.TRCLVL_WARNING, "Request for MJPEG blocked on cellular.");
                    throw new IonException(ErrorMap.E_BLOCKED_BY_DATAPLAN);
                }

                // Because srcId is non-zero here, the flag equals whether JPEG is enabled on the
                // source.
                bool onVifJpegImageRetreived = srcId > 0 ? this.m_VideoInputManager.IsJpegEnabled(source) : false;

                if (!onVifJpegImageRetreived)
                {
                    // A disabled source gets a single placeholder JPEG rather than a multipart
                    // stream, and nothing is reserved or registered.
                    m_Logger.Log(TraceModule.TRCMOD_HTTP, TraceLevel.TRCLVL_VERBOSE, "Serving 'notconfigured.jpg' for : " + source + " has been requested");

                    // Serve not configured jpeg picture
                    args.ResponseFormat = ResponseFormat.imagejpeg;
                    // A missing placeholder file throws out of the handler, since this branch has
                    // no try block.
                    byte[] notconfiguredJPEG = System.IO.File.ReadAllBytes(System.IO.Path.Combine(EnvironmentInfo.GetWebDirectory().FullName, "notconfigured.jpg"));
                    context.Response.Body.Write(notconfiguredJPEG, 0, notconfiguredJPEG.Length);

                    // Http response meta
                    context.Response.ContentType = "image/jpeg";
                    context.Response.Status = System.Net.HttpStatusCode.OK;

                    context.Response.Send();
                }
                else
                {
                    //portmgr enable for jpeg
                    m_VideoInputManager.RequestStream(source, VideoSourceType.mjpeg, 0);

                    // Http response meta
                    args.ResponseFormat = ResponseFormat.multipartmjpeg;
                    // The multipart stream keeps the connection open while frames flow, so
                    // KeepAlive gets the largest int value.
                    context.Response.KeepAlive = int.MaxValue;

                    // Jpeg multipart boundary
                    string videoType = null;
                    // Both values are filled by reference from IsJpegMultipartCompliant. boundary
                    // is also passed on to the native session.
                    string boundary = null;

                    // When the frames are compliant, the fixed boundary name mjpegvideo is
                    // advertised. Otherwise the videoType string returned by the input manager is
                    // placed in the boundary parameter of the content type.
                    if (m_VideoInputManager.IsJpegMultipartCompliant(source, ref videoType, ref boundary) == true)
                    {
                        // Video frames are compliant. We can use specialized part.
                        context.Response.ContentType = "multipart/x-mixed-replace; boundary=mjpegvideo";
                    }
                    else
                    {
                        // Video frames are not compliant. Use unknown multipart type.
                        context.Response.ContentType = string.Format("multipart/x-mixed-replace; boundary={0}", videoType);
                    }
                    // Every part replaces the previous one, so caching is disabled for the whole
                    // stream.
                    context.Response.AddHeader("Cache-Control", "no-cache");
                    context.Response.AddHeader("Pragma", "no-cache");
                    context.Response.Status = System.Net.HttpStatusCode.OK;

                    // To add the client to the list
                    MJpegClientInfo currentClient = new MJpegClientInfo() { ByteSent = 0, IP = context.Request.Headers["remote_addr"], Source = source };

                    // To receive the client's identity
                    lock (s_MjpegLock)
                    {
                        // The client is listed before streaming starts, so the statistics and
                        // Shutdown can see it. The finally block's CleanupMjpegSession removes it
                        // again on every exit path.
                        s_MjpegClientList.Add(currentClient);
                    }

                    //send headers
                    context.Response.SendHeaders();

                    // Headers were already sent above, so from here on failures cannot change the
                    // status code; they can only be logged or rethrown.
                    try
                    {
                        // A response that has already gone away skips the native session and goes
                        // straight to cleanup.
                        if (context.Response != null && context.Response.ResponseStream != null)
                        {
                            // The native session is handed the raw socket handle, taken either
                            // from the TLS stream wrapper or from the plain network stream.
                            Socket socket = null;
                            HttpServer.HttpSslStream secureStream;
                            secureStream = context.Response.ResponseStream as HttpServer.HttpSslStream;

                            if (secureStream != null)
                            {
                                socket = secureStream.Socket;
                            }
                            else
                            {
                                socket = (context.Response.ResponseStream as HttpServer.HttpNetworkStream).Socket;
                            }

                            // The values are passed by position into the native open call: 1 as
                            // the second argument, the source's maximum JPEG frame size as the
                            // third, 30000 as the fourth and the boundary as the fifth.
                            uint initialReciprocalFrameRate = 1;

                            // Compute disconnect after period
                            uint disconnectAfterPeriod = 30000;

                            // Get a new JPEG client
                            IntPtr pMjpegClientInstance = OpenHttpJpegClientSession(socket.Handle, initialReciprocalFrameRate, m_VideoInputManager.GetJpegMaxFrameSize(source), disconnectAfterPeriod, boundary);

                            // A zero pointer means the native open failed. The client then stays
                            // listed without an instance until cleanup, and no LED streamer is
                            // counted.
                            if (pMjpegClientInstance != IntPtr.Zero)
                            {
                                // The handle is stored before streaming so that
                                // CleanupMjpegSession can close it, whichever way the stream ends.
                                currentClient.UnmanagedInstance = pMjpegClientInstance;
                                // This increment is paired with RemoveStreamer in
                                // CleanupMjpegSession, which runs only for clients that hold a
                                // non-zero instance.
                                Ion.Services.Core.LedManager.GetInstance().AddStreamer();
                                // The finally block runs as soon as this call returns. It then
                                // closes the native session and releases the stream.
                                StartHttpJpegClientSession(pMjpegClientInstance, srcId);
                            }
                        }
                        else
                        {
                            // Warning only: nothing was opened, and the finally block still
                            // removes the client from the list and releases the stream.
                            m_Logger.Log(TraceModule.TRCMOD_HTTP, TraceLevel.TRCLVL_WARNING, "Request for MJPEG stream aborted for input: " + source + ", because the client connection has been closed.");
                        }
                    }
                    catch (Exception e)
                    {
                        // Socket, I/O, disposed-object and platform-not-supported exceptions are
                        // treated as the client going away and are only logged. Any other
                        // exception is rethrown after the finally block has cleaned up.
                        string msg = string.Empty;

                        if (e is System.Net.Sockets.SocketException)
                        {
                            msg = "SocketException";
                        }
                        else if (e is System.IO.IOException)
                        {
                            msg = "IOException";
                        }
                        else if (e is System.ObjectDisposedException)
                        {
                            msg = "ObjectDisposedException";
                        }
                        else if (e is PlatformNotSupportedException)
                        {
                            msg = "PlatformNotSupportedException";
                        }
                        else
                        {
                            throw;
                        }

                        // The message carries only the exception type name, not its details.
                        m_Logger.Log(TraceModule.TRCMOD_HTTP, TraceLevel.TRCLVL_WARNING, "Exception processing MPJEG stream for: " + source + ". Message: " + msg);
                    }
                    finally
                    {
                        // Runs for normal completion, for the logged exceptions and for rethrown
                        // ones, so the list entry and stream reservation never outlive the
                        // request.
                        CleanupMjpegSession(currentClient);
                    }
                }
            }
            // The stream was written directly on the connection, so the handler's text result is
            // empty.
            return string.Empty;
        }

        /// <summary>
        /// Tears down one MJPEG client in this order: remove it from the shared list, mark it
        /// Stopping, lower the LED count and close the native instance if one was opened, zero the
        /// pointer, then release the mjpeg stream reservation. A client that is no longer listed is
        /// skipped, so Mjpeg's finally block and Shutdown can both call this for the same client.
        /// Every exception is swallowed, so cleanup never fails its caller.
        /// </summary>
        private void CleanupMjpegSession(MJpegClientInfo client)
        {
            try
            {
                // The membership test makes a repeated call a no-op, because the first call
                // removes the client.
                if (s_MjpegClientList.Contains(client))
                {
                    lock (s_MjpegLock)
                    {
                        s_MjpegClientList.Remove(client);
                    }
                    client.Stopping = true;

                    // The LED count is lowered only when an instance exists, which mirrors Mjpeg
                    // adding a streamer only after a successful native open.
                    if (client.UnmanagedInstance != IntPtr.Zero)
                    {
                        Ion.Services.Core.LedManager.GetInstance().RemoveStreamer();
                        CloseHttpJpegClientSession(client.UnmanagedInstance);
                    }

                    // Zeroing after close means a later call never closes the same native instance
                    // twice.
                    client.UnmanagedInstance = IntPtr.Zero;

                    // Release the concurrent stream for MJPEG
                    m_VideoInputManager.ReleaseStream(client.Source, VideoSourceType.mjpeg, 0);

                    // Verbose trace marking the end of this client's stream.
                    m_Logger.Log(TraceModule.TRCMOD_HTTP, TraceLevel.TRCLVL_VERBOSE, "Request for MJPEG stream for: " + client.Source + " has been closed");
                }
            }
            catch
            {

            }
        }

        /// <summary>
        ///  Handle for the Media HTTP request
        /// </summary>
        /// <param name="context">current context</param>
        /// <param name="args">/media?source=<videoinput name>&codec=<codec type>&ip=<destIP>&port=<destport>&fec=<true|false>&audio=<true/false></param>
        /// <returns>A string indicating the result of the operation.</returns>
        public string Media(HttpContext context, HttpRequestArgs args)
        {
            // Make sure the needed service is present
            this.ValidateService((IService)m_RtspServer);

            // Detect RTSP HTTP tunneling requests
            bool post = string.Equals(context.Request.Method, "POST", StringComparison.OrdinalIgnoreCase) && string.Equals(context.Request.ContentType, "application/x-rtsp-tunnelled", StringComparison.OrdinalIgnoreCase);
            // RTSP-over-HTTP tunnelling uses two connections that share one x-sessioncookie. A GET
            // that accepts application/x-rtsp-tunnelled becomes the server-to-client channel, and
            // a POST with that content type carries the client's base64-encoded RTSP requests.
            bool get = string.Equals(context.Request.Method, "GET", StringComparison.OrdinalIgnoreCase) && (context.Request.AcceptTypes != null) && context.Request.AcceptTypes.Contains("application/x-rtsp-tunnelled");

            // Requests that are neither tunnel half fall through to the plain-parameter check.
            bool rtspOverHttp = (get || post);

            // Validate the parameters
            if (!rtspOverHttp)
            {
                // A plain request needs both source and codec, or else userstream; with none of
                // them it fails. A plain request that passes this check reaches neither tunnel
                // branch below and only gets the no-response format.
                if ((args["source"] == null) || (args["codec"] == null))
                {
                    if (args["userstream"] == null)
                    {
                        throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                    }
                }
            }

            // The cookie is the key under which the RTSP server pairs the GET and POST halves.
            // Tunnel requests without it are rejected.
            string rtspoverhttpIdentifier = context.Request.Headers["x-sessioncookie"];

            if (rtspOverHttp && string.IsNullOrWhiteSpace(rtspoverhttpIdentifier))
            {
                throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
            }

            // GET half: it creates the tunnel session and holds the connection open until the
            // session closes.
            if (get)
            {
                // Https or http
                bool secureTunnel = context.Request.Secure;

                // The session records whether the GET came over HTTPS, so the matching POST can be
                // checked against it. A null result leaves the request with only the no-response
                // format.
                IRtspHttpClientInfo getSession = m_RtspServer.CreateRtspHttpSession(rtspoverhttpIdentifier, (IHttpStream)context.Response.ResponseStream, secureTunnel);
                if (getSession != null)
                {
                    // The GET is acknowledged at once. Its response stream, passed to
                    // CreateRtspHttpSession above, then serves as the channel the RTSP server
                    // writes to.
                    try
                    {
                        // Acknowledge GET
                        context.Response.ContentType = "application/x-rtsp-tunnelled";
                        context.Response.AddHeader("Cache-Control", "no-store");
                        context.Response.AddHeader("Pragma", "no-cache");
                        context.Response.Status = HttpStatusCode.OK;
                        context.Response.Send();

                        // Wait for GET session closure
                        getSession.WaitUntilSessionClosed();

                        // After the session closes, it is released here only if no POST ever
                        // attached. When a POST did attach, the POST handler's finally block does
                        // the release instead.
                        if (getSession.PostChannel == null)
                        {
                            m_RtspServer.ReleaseRtspHttpSession(rtspoverhttpIdentifier);
                        }
                    }
                    catch
                    {
                        // Any failure while answering or waiting releases the session, so the
                        // cookie does not stay registered.
                        m_RtspServer.ReleaseRtspHttpSession(rtspoverhttpIdentifier);
                    }
                }
            }
            else if (post)
            {
                // POST half: it looks up the session that the GET created under the same cookie.
                // An unknown cookie does nothing, and the request ends with no response body.
                IRtspHttpClientInfo postSession = m_RtspServer.GetRtspHttpSession(rtspoverhttpIdentifier);
                if (postSession != null)
                {
                    // Both halves must use the same scheme. An HTTP POST joining an HTTPS GET, or
                    // the reverse, tears the session down and fails the request.
                    if (postSession.IsSecureTunnel != context.Request.Secure)
                    {
                        m_RtspServer.ReleaseRtspHttpSession(rtspoverhttpIdentifier);
                        throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                    }

                    // Setting PostChannel is how the GET side learns that a POST arrived. The body
                    // is rewound to its start before being handed to StartRtspHttpSession. Errors
                    // are swallowed, and the finally block releases the session whatever happens.
                    try
                    {
                        // Store the reference to POST session
                        postSession.PostChannel = (IHttpStream)context.Response.ResponseStream;

                        // Get the base 64 data
                        context.Request.Body.Seek(0, SeekOrigin.Begin);

                        // Start the RTSP session
                        m_RtspServer.StartRtspHttpSession(rtspoverhttpIdentifier, context.Request.Body);
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // Release the associated RTSP session
                        m_RtspServer.ReleaseRtspHttpSession(rtspoverhttpIdentifier);
                    }
                }
            }

            // Disable the default output format, because media is not a standard HTTP request
            args.ResponseFormat = ResponseFormat.noresponse;
            // The empty string is returned on every path; failures surface only through the
            // exceptions thrown above.
            return string.Empty;
        }

        /// <summary>
        ///  Handle for the RequestIFrames HTTP request
        /// </summary>
        /// <param name="context">current context</param>
        /// <param name="args">?source=<VideoInput Name>.<VideoStream name></param>
        /// <returns>A string indicating the result of the operation.</returns>
        public string RequestIFrame(HttpContext context, HttpRequestArgs args)
        {
            // Make sure the needed service is present
            this.ValidateService((IService)m_VideoInputManager);
            // Only User rights are needed, because requesting an I-frame changes no configuration.
            this.ValidateSecurity(args, IonRole.User);

            // Validate the param
            this.ValidateToken("source", args);

            // The source has the form input.stream, and the stream part is split on '_' with its
            // second piece read as a number. For example, videoinput_1.videostream_2 requests an
            // I-frame on videoinput_1 with value 2. A value that is not a number makes
            // Convert.ToUInt32 throw.
            string[] sFrags = args["source"].Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

            if (sFrags.Length >= 2)
            {
                // A stream part without '_' is accepted but requests nothing; the handler still
                // returns success.
                string[] sSrc = sFrags[1].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);

                if (sSrc.Length >= 2)
                {
                    // sSrc[1] is a string for the Codec, which now means pseudo codec
                    m_VideoInputManager.RequestIFrame(sFrags[0], System.Convert.ToUInt32(sSrc[1]));
                }

                // Http response meta
                return string.Empty;
            }
            else
            {
                // A source without a '.' separator is an invalid query string.
                throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
            }
        }

        /// <summary>
        /// Handle for the VideoOutput HTTP request
        /// </summary>
        /// <returns>A string indicating the result of the operation.</returns>
        public string VideoOutput(HttpContext context, HttpRequestArgs args)
        {
            // Make sure the needed services are present
            this.ValidateService((IService)m_DisplayManager);
            // Starting and stopping a network video output both require the display manager and
            // User rights.
            this.ValidateSecurity(args, IonRole.User);

            // Validate the parameters
            this.ValidateToken("start", args);
            bool start;

            // Boolean.TryParse accepts true or false in any letter case, with surrounding spaces.
            // Anything else is an invalid query string.
            if (!Boolean.TryParse(args["start"], out start))
            {
                throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
            }

            if (start)
            {
                // Starting needs a source, a destination ip and a numeric port. The ip is passed
                // on as text without parsing.
                this.ValidateToken("source", args);
                this.ValidateToken("ip", args);
                this.ValidateToken("port", args);

                int port;
                // A non-numeric port is rejected here rather than by the display manager.
                if (!Int32.TryParse(args["port"], out port))
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }

                // A start request may omit sessionid or send -1. Any other value is rejected, so a
                // start never targets an existing session.
                if (args["sessionid"] != null && args["sessionid"] != "-1")
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }

                // Attempt to start the video
                int sessionId = m_DisplayManager.StartVideoOutput(args["source"], args["ip"], port);

                // The new session id is returned as plain text. The client sends it back as
                // sessionid with start=false to stop the output.
                return sessionId.ToString();
            }
            else
            {
                this.ValidateToken("sessionid", args);

                int sessionId;
                // Stopping requires a numeric sessionid.
                if (!Int32.TryParse(args["sessionid"], out sessionId))
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }

                // StopVideoOutput returning false, for example for an id it does not know, is
                // reported as an invalid query string.
                if (!m_DisplayManager.StopVideoOutput(sessionId))
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }
            }

            // An empty body signals a successful stop.
            return string.Empty;
        }

        /// <summary>
        /// Handle for the AudioOutput HTTP request
        /// </summary>
        /// <returns>A string indicating the result of the operation.</returns>
        public string AudioOutput(HttpContext context, HttpRequestArgs args)
        {
            // Make sure there is a decoder to handle audio out
            bool? audio_available = ProductManager.GetInstance().IsFeatureSupported("audio.decoder");
            // Without the audio decoder feature the request is a silent no-op, returned before any
            // service or security check. A null answer from the feature query counts as
            // unsupported.
            if (!audio_available.GetValueOrDefault())
            {
                return string.Empty;
            }

            // Make sure the needed services are present
            this.ValidateService((IService)m_AudioOutputManager);
            // The same start and stop contract as VideoOutput, handled by the audio output
            // manager.
            this.ValidateSecurity(args, IonRole.User);

            // Validate the parameters
            this.ValidateToken("start", args);
            bool start;

            if (!Boolean.TryParse(args["start"], out start))
            {
                throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
            }

            if (start)
            {
                this.ValidateToken("source", args);
                this.ValidateToken("ip", args);
                this.ValidateToken("port", args);
                // Audio also needs a codec name, passed through as text to the audio output
                // manager.
                this.ValidateToken("codec", args);

                int port;
                if (!Int32.TryParse(args["port"], out port))
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }

                // Only a missing sessionid or -1 is allowed when starting.
                if (args["sessionid"] != null && args["sessionid"] != "-1")
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }

                // Attempt to start the audio
                int sessionId = this.m_AudioOutputManager.Start(args["source"], args["ip"], port, args["codec"]);
                // The returned id is what a later start=false request must send as sessionid.
                return sessionId.ToString();
            }
            else
            {
                this.ValidateToken("sessionid", args);

                int sessionId;
                if (!Int32.TryParse(args["sessionid"], out sessionId))
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }

                // A false result from Stop becomes an invalid query string.
                if (!this.m_AudioOutputManager.Stop(sessionId))
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Handle for the ResetSensor HTTP request
        /// </summary>
        /// <param name="args">HTTP query string.</param>
        /// <returns>A string indicating the result of the operation.</returns>
        public string ResetSensor(HttpContext context, HttpRequestArgs args)
        {
            // Make sure the needed service is present
            this.ValidateService((IService)m_VideoInputManager);
            // Resetting a sensor needs only User rights.
            this.ValidateSecurity(args, IonRole.User);

            // Validate the source
            this.ValidateToken("source", args);
            string source = args["source"];

            // Jpeg
            m_Logger.Log(TraceModule.TRCMOD_HTTP, TraceLevel.TRCLVL_VERBOSE, "Sensor reset request for input: " + source + " has been requested");

            // Attempt to reset the sensor
            if (!m_VideoInputManager.ResetSensor(source))
            {
                // A false result from ResetSensor, including for an unknown source, is reported as
                // an invalid query string.
                throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
            }

            return string.Empty;
        }

        /// <summary>
        /// Triggers one JPEG upload and reports its outcome as a single uploadresult element.
        /// Devices without the jpeg.upload feature get an empty no-op reply before any security
        /// check.
        /// </summary>
        public string TriggerJpegUpload(HttpContext context, HttpRequestArgs args)
        {
            // Make sure there is available headroom to handle JPEG uploads
            bool? jpeg_upload_available = ProductManager.GetInstance().IsFeatureSupported("jpeg.upload");
            if (!jpeg_upload_available.GetValueOrDefault())
            {
                return string.Empty;
            }

            // Make sure the needed service is present
            this.ValidateService((IService)m_JpegUploadService);
            // User rights suffice to trigger an upload.
            this.ValidateSecurity(args, IonRole.User);

            string resultCode;
            string resultParam;
            bool success;

            // Any exception from TriggerUpload becomes an invalid query string. The result code
            // and parameter come only from a normal return.
            try
            {
                success = this.m_JpegUploadService.TriggerUpload(out resultCode, out resultParam);
            }
            catch
            {
                // Convert "Service busy" to a "400 Bad Request"
                throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
            }

            // success is written as True or False by bool.ToString. Both result strings pass
            // through StringUtility.ToXml before being placed in single-quoted attributes.
            return String.Format("<uploadresult success='{0}' errorcode='{1}' errorparam='{2}' />", success, StringUtility.ToXml(resultCode), StringUtility.ToXml(resultParam));
        }

        /// <summary>
        /// Returns a JPEG snapshot of one display output as the response body, with caching
        /// disabled in the same way as Jpeg.
        /// </summary>
        public string GetDisplayOutputSnapshot(HttpContext context, HttpRequestArgs args)
        {
            // Make sure the needed service is present
            this.ValidateService((IService)m_DisplayManager);
            this.ValidateSecurity(args, IonRole.User);

            // Validate the parameters
            this.ValidateToken("output", args);
            // The output name is passed through unchanged to the display manager.
            string output = args["output"];

            byte[] image = m_DisplayManager.GetDisplayOutputSnapshot(output);

            // The image is written and sent directly on the response, so the text result is empty.
            context.Response.AddHeader("Cache-Control", "no-cache, no-store");
            context.Response.AddHeader("Pragma", "no-cache");
            context.Response.ContentType = "image/jpeg";
            context.Response.Status = HttpStatusCode.OK;
            context.Response.Body.Write(image, 0, image.Length);
            context.Response.Send();

            return string.Empty;
        }

        /// <summary>
        /// Replaces the stored snapshot for a display output with the raw request body. This needs
        /// Administrator rights, while reading it needs only User.
        /// </summary>
        public string SetDisplayOutputSnapshot(HttpContext context, HttpRequestArgs args)
        {
            // Make sure the needed service is present
            this.ValidateService((IService)m_DisplayManager);
            this.ValidateSecurity(args, IonRole.Administrator);

            // Validate the parameters
            this.ValidateToken("output", args);
            string output = args["output"];

            byte[] image = null;

            // Reads up to ContentLength bytes from the body, fewer if the body ends early. An
            // empty body leaves the stored snapshot unchanged. Disposing the BinaryReader also
            // disposes the request body stream.
            using (BinaryReader reader = new BinaryReader(context.Request.Body))
            {
                image = reader.ReadBytes(context.Request.ContentLength);

                if ((image != null) && (image.Length != 0))
                {
                    m_DisplayManager.SetDisplayOutputSnapshot(output, image);
                }
            }

            // Returns null where most handlers return an empty string.
            return null;
        }

        /// <summary>
        /// Serves the thumbnail last posted by SetSelectedTileSnapshot. No display or UI service is
        /// required, because the image lives in this object.
        /// </summary>
        public string GetSelectedTileSnapshot(HttpContext context, HttpRequestArgs args)
        {
            this.ValidateSecurity(args, IonRole.User);

            byte[] image;
            // With nothing stored, the built-in not-available resource is served, so the reply is
            // always an image.
            if ((this.m_SelectedTileThumbnail == null) || (this.m_SelectedTileThumbnail.Length == 0))
            {
                image = Ion.Services.Web.Resource.ImageNotAvailable;
            }
            else
            {
                image = this.m_SelectedTileThumbnail;
            }

            context.Response.AddHeader("Cache-Control", "no-cache, no-store");
            context.Response.AddHeader("Pragma", "no-cache");
            context.Response.ContentType = "image/jpeg";
            context.Response.Status = HttpStatusCode.OK;
            context.Response.Body.Write(image, 0, image.Length);
            context.Response.Send();

            return string.Empty;
        }

        /// <summary>
        /// Stores or clears the selected-tile thumbnail from the raw request body. This needs
        /// Administrator rights.
        /// </summary>
        public string SetSelectedTileSnapshot(HttpContext context, HttpRequestArgs args)
        {
            this.ValidateSecurity(args, IonRole.Administrator);

            using (BinaryReader reader = new BinaryReader(context.Request.Body))
            {
                byte[] image = reader.ReadBytes(context.Request.ContentLength);

                // Unlike SetDisplayOutputSnapshot, an empty body here clears the stored image, so
                // the next read serves the not-available picture.
                if ((image != null) && (image.Length != 0))
                {
                    this.m_SelectedTileThumbnail = image;
                }
                else
                {
                    this.m_SelectedTileThumbnail = null;
                }
            }

            return null;
        }

        /// <summary>
        /// Lists the media library folder as a medialibrary element with one mediafile element per
        /// file. Each entry carries the file's size in bytes, a coarse type and the escaped name.
        /// </summary>
        public string GetMediaLibraryContent(HttpContext context, HttpRequestArgs args)
        {
            StringBuilder returning = new StringBuilder();

            this.ValidateSecurity(args, IonRole.User);

            // The opening and closing tags are written outside the try, so a listing error still
            // returns both tags around whatever entries were added.
            returning.AppendLine("<medialibrary>");
            try
            {
                // The library lives in a private data store folder identified by a fixed GUID, the
                // same one AddMediaLibraryFile and DeleteMediaLibraryFile use. It is created here
                // if it does not exist yet.
                string mediaLibraryPath = Ion.Framework.EnvironmentInfo.GetPrivateDataStoreDirectory(new System.Guid("DCE3FF24-05DF-4C91-9C37-9B0017BCB423"), false).FullName;

                DirectoryInfo dir = null;
                if (!Directory.Exists(mediaLibraryPath))
                {
                    dir = Directory.CreateDirectory(mediaLibraryPath);
                }
                else
                {
                    dir = new DirectoryInfo(mediaLibraryPath);
                }

                foreach (FileInfo file in dir.GetFiles())
                {
                    string type;

                    // The type comes only from the lower-cased extension. For example, Clip.MP4 is
                    // video, logo.png is image and notes.txt is other.
                    switch (file.Extension.ToLower())
                    {
                        case ".gif":
                        case ".jpg":
                        case ".png":
                        case ".jpeg":
                            type = "image";
                            break;

                        case ".mpg":
                        case ".mp4":
                        case ".mpeg":
                            type = "video";
                            break;

                        default:
                            type = "other";
                            break;
                    }
                    // The name is XML-escaped and its braces are doubled, because it is joined
                    // into the AppendFormat format string. For example, a{1}.png becomes
                    // a{{1}}.png, which prints as a{1}.png instead of being read as a placeholder.
                    returning.AppendFormat(@"<mediafile size=""{0}"" type=""{1}"">" + SecurityElement.Escape(file.Name).Replace("{", "{{").Replace("}", "}}") + "</mediafile>", file.Length, type);
                    returning.AppendLine();
                }
            }
            catch (Exception exception)
            {
                // Errors are logged, and the partial list is still returned with a success status.
                m_Logger.Log(TraceModule.TRCMOD_HTTP, TraceLevel.TRCLVL_ERROR, "Error processing AddMediaLibraryFile: " + exception.Message);
            }

            returning.AppendLine("</medialibrary>");

            return returning.ToString();
        }

        /// <summary>
        /// Saves uploaded form files into the media library after a total-size check, an image
        /// dimension check and a file-name check. Success returns an empty string; a failure
        /// returns one mediafile element naming the file and the error kind.
        /// </summary>
        public string AddMediaLibraryFile(HttpContext context, HttpRequestArgs args)
        {
            this.ValidateSecurity(args, IonRole.User);

            StringBuilder returning = new StringBuilder();
            // Holds the lower-cased name of the file currently being processed, for the error
            // element. It stays empty when the failure comes before the first file.
            string fileName = "";
            try
            {
                // Make sure the HTTP form is ready
                HttpForm form = context.Request.Form;
                // Only file parts of the form are considered. With none, nothing happens and the
                // reply is empty.
                string[] files = form.GetFiles();

                //Save files
                if (files != null && files.Length > 0)
                {
                    // The same library folder as the listing, created if it is missing.
                    string mediaLibraryPath = Ion.Framework.EnvironmentInfo.GetPrivateDataStoreDirectory(new System.Guid("DCE3FF24-05DF-4C91-9C37-9B0017BCB423"), false).FullName;

                    if (!Directory.Exists(mediaLibraryPath))
                    {
                        Directory.CreateDirectory(mediaLibraryPath);
                    }

                    long currentMediaLibSize = 0;
                    long maxMediaLibSize = 0;

                    // The size cap depends on the board class and is checked against the folder's
                    // current total.
                    if (BoardInfoWrapper.IsHighPerformanceDecoder)
                    {
                        // 3 GB for the hi-perf decoders
                        maxMediaLibSize = 3221225472;
                    }
                    else
                    {
                        // 1 GB for everything else
                        maxMediaLibSize = 1073741824;
                    }

                    // The check adds up every file already in the library plus the whole request's
                    // ContentLength. For example, 943718400 bytes already stored plus a
                    // 209715200-byte request gives 1153433600, which is over the 1073741824 limit,
                    // so nothing from the request is saved.
                    foreach (string currentFile in Directory.GetFiles(mediaLibraryPath))
                    {
                        FileInfo info = new FileInfo(currentFile);
                        currentMediaLibSize += info.Length;
                    }

                    currentMediaLibSize += context.Request.ContentLength;

                    // The check runs once, before any file is copied, so an over-limit request
                    // saves nothing.
                    if (currentMediaLibSize > maxMediaLibSize)
                    {
                        throw new LibraryLimitException("Library maximum size exceeded.");
                    }

                    // Files are handled one at a time. An exception ends the loop, and files
                    // copied before it stay in the library.
                    foreach (string file in files)
                    {
                        using (HttpFile htppFile = form.GetFile(file))
                        {
                            //Validates the extension
                            fileName = htppFile.Name.ToLower();

                            // Images are opened with System.Drawing and rejected if either side is
                            // over 3840 pixels or the area is over 3840×2160 = 8294400. For
                            // example, 3840×2400 passes the side test but its 9216000 pixels fail
                            // the area test. Other extensions skip this check.
                            if (fileName.EndsWith(".gif") || fileName.EndsWith(".jpg") || fileName.EndsWith(".jpeg") || fileName.EndsWith(".png"))
                            {
                                // An image that System.Drawing cannot decode throws, and that is
                                // reported under the unknown error.
                                using (Image image = Image.FromFile(htppFile.Filename))
                                {
                                    if (image.Width > 3840 || image.Height > 3840)
                                    {
                                        throw new ImageTooBigException("Image is too big.");
                                    }
                                    else if (image.Width * image.Height > 3840 * 2160)
                                    {
                                        throw new ImageTooBigException("Image is too big.");
                                    }
                                }
                            }

                            // The stored name is the client's upload name cut to its last path
                            // component, with ';' replaced by '_', because DeleteMediaLibraryFile
                            // splits its list on ';'. For example, ../x;y.png becomes x_y.png.
                            string uploadName = Path.GetFileName(htppFile.UploadFilename ?? string.Empty).Replace(";", "_");
                            // Trailing separators are trimmed so the directory comparison below
                            // matches Path.GetDirectoryName output.
                            string libraryFullPath = Path.GetFullPath(mediaLibraryPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                            string targetFullPath = Path.GetFullPath(Path.Combine(mediaLibraryPath, uploadName));

                            // The name must be non-empty, must not be '.' or '..', and must
                            // resolve to a path directly inside the library folder (compared
                            // without regard to case). Otherwise an ArgumentException is raised,
                            // which is reported as unknown.
                            if (uploadName.Length == 0 || uploadName == "." || uploadName == ".." ||
                                !string.Equals(Path.GetDirectoryName(targetFullPath), libraryFullPath, StringComparison.OrdinalIgnoreCase))
                            {
                                throw new ArgumentException("Invalid media file name.");
                            }

                            // The cleaned name is written back onto the file before copying, and
                            // CopyTo is given the library folder as the destination.
                            htppFile.UploadFilename = uploadName;
                            htppFile.CopyTo(mediaLibraryPath);
                        }
                    }
                }
            }
            catch (LibraryLimitException ex)
            {
                // Each catch maps a failure kind to its error attribute: libraryLimit,
                // imageTooBig, fileInUse for any IOException, and unknown for everything else.
                // Only the exception type is logged.
                m_Logger.Log(TraceModule.TRCMOD_HTTP, TraceLevel.TRCLVL_ERROR, string.Format("Error processing AddMediaLibraryFile: {0}", ex.GetType()));
                returning.AppendLine("<mediafile error=\"libraryLimit\">" + fileName + "</mediafile>");
            }
            catch (ImageTooBigException ex)
            {
                m_Logger.Log(TraceModule.TRCMOD_HTTP, TraceLevel.TRCLVL_ERROR, string.Format("Error processing AddMediaLibraryFile: {0}", ex.GetType()));
                returning.AppendLine("<mediafile error=\"imageTooBig\">" + fileName + "</mediafile>");
            }
            catch (IOException ex)
            {
                // IOException covers more than locked files, but all such cases are reported to
                // the client as fileInUse.
                m_Logger.Log(TraceModule.TRCMOD_HTTP, TraceLevel.TRCLVL_ERROR, string.Format("Error processing AddMediaLibraryFile: {0}", ex.GetType()));
                returning.AppendLine("<mediafile error=\"fileInUse\">" + fileName + "</mediafile>");
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.TRCMOD_HTTP, TraceLevel.TRCLVL_ERROR, string.Format("Error processing AddMediaLibraryFile: {0}", exception.GetType()));
                returning.AppendLine("<mediafile error=\"unknown\">" + fileName + "</mediafile>");
            }

            // An empty reply means every file was saved.
            return returning.ToString();
        }

        public string DeleteMediaLibraryFile(HttpContext context, HttpRequestArgs args)
        {
            // User rights are enough to delete library files.
            this.ValidateSecurity(args, IonRole.User);

            // Validate the parameters
            this.ValidateToken("file", args);

            StringBuilder returning = new StringBuilder();
            try
            {
                // The same GUID-identified folder that the listing and upload handlers use.
                string mediaLibraryPath = Ion.Framework.EnvironmentInfo.GetPrivateDataStoreDirectory(new System.Guid("DCE3FF24-05DF-4C91-9C37-9B0017BCB423"), false).FullName;

                // file may list several names separated by ';'. Empty pieces are dropped.
                string files = args["file"];

                if (files != null && files.Length > 0)
                {
                    foreach (string file in files.Split(";".ToArray<char>(), StringSplitOptions.RemoveEmptyEntries))
                    {
                        // Each name is cut to its last path component, so only files directly in
                        // the library can be addressed.
                        string fullpath = Path.Combine(mediaLibraryPath, Path.GetFileName(file));

                        // Names that do not exist are skipped with no error entry.
                        if (File.Exists(fullpath))
                        {
                            // An IOException on delete adds a fileinuse element and the loop moves
                            // on. Any other exception ends the loop and is only logged.
                            try
                            {
                                File.Delete(fullpath);
                            }
                            catch (IOException)
                            {
                                m_Logger.Log(TraceModule.TRCMOD_HTTP, TraceLevel.TRCLVL_ERROR, "DeleteMediaLibraryFile: cannot delete file '" + file + "', file is being used.");
                                returning.AppendLine("<mediafile error=\"fileinuse\">" + file + "</mediafile>");
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.TRCMOD_HTTP, TraceLevel.TRCLVL_ERROR, "Error processing DeleteMediaLibraryFile: " + exception.Message);
            }

            // An empty reply means every named file was deleted or did not exist.
            return returning.ToString();
        }

        /// <summary>
        /// Handle for the Auto Focus HTTP request
        /// </summary>
        /// <returns>An empty information string.</returns>
        public string TriggerAutoFocus(HttpContext context, HttpRequestArgs args)
        {
            // Autofocus needs the video input manager and User rights; the source is passed
            // through unchanged.
            this.ValidateService((IService)m_VideoInputManager);
            this.ValidateSecurity(args, IonRole.User);

            // Validate the source
            this.ValidateToken("source", args);
            // The input manager decides whether the source exists and supports autofocus; no
            // result is checked here.
            string source = args["source"];

            // Trigger AF on the camera instantaneously
            m_VideoInputManager.TriggerAutoFocus(source);

            return string.Empty;
        }

        /// <summary>
        /// Handle for the Auto White Balance HTTP request
        /// </summary>
        /// <returns>An empty information string.</returns>
        public string TriggerAutoWhiteBalance(HttpContext context, HttpRequestArgs args)
        {
            // White balance is triggered with the same checks as autofocus.
            this.ValidateService((IService)m_VideoInputManager);
            this.ValidateSecurity(args, IonRole.User);

            // Validate the source
            this.ValidateToken("source", args);
            string source = args["source"];

            // Trigger AWB on the camera instantaneously
            this.m_VideoInputManager.TriggerWhiteBalance(source);
            return string.Empty;
        }

        /// <summary>
        /// Handle for the Image Calibration HTTP request
        /// </summary>
        /// <returns>An empty information string.</returns>
        public string TriggerImageCalibration(HttpContext context, HttpRequestArgs args)
        {
            this.ValidateService((IService)m_VideoInputManager);
            this.ValidateSecurity(args, IonRole.User);

            // Validate the source
            this.ValidateToken("source", args);
            string source = args["source"];
            // shutter is 1 only when the argument is exactly open, which is case-sensitive. A
            // missing shutter or any other value gives 0.
            uint shutter = (uint)((args["shutter"]?.ToString() == "open") ? 1 : 0);

            // Trigger calibration on the camera instantaneously
            this.m_VideoInputManager.TriggerImageCalibration(source, shutter);
            return string.Empty;
        }

        /// <summary>
        /// Deletes calibration data for a source. This handler is registered only on one board and
        /// carrier combination and needs Administrator rights.
        /// </summary>
        public string DeleteCalibration(HttpContext context, HttpRequestArgs args)
        {
            this.ValidateService((IService)m_VideoInputManager);
            this.ValidateSecurity(args, IonRole.Administrator);

            // Validate the source
            this.ValidateToken("source", args);
            string source = args["source"];

            // No result is checked; the call's own exceptions are the only failure signal.
            this.m_VideoInputManager.DeleteCalibration(source);
            return string.Empty;
        }

        /// <summary>
        /// Handle for the TestDataSourceConnection HTTP request
        /// </summary>
        /// <returns>An empty information string.</returns>
        public string TestDataSourceConnection(HttpContext context, HttpRequestArgs args)
        {
            // The display manager tests the named data source and returns a text result.
            this.ValidateService((IService)m_DisplayManager);
            this.ValidateSecurity(args, IonRole.User);

            // Validate the datasource
            this.ValidateToken("datasource", args);
            string datasource = args["datasource"];

            string result = m_DisplayManager.TestDataSourceConnection(datasource);

            // The data source name is echoed in an attribute, and the manager's result text
            // becomes the element content.
            return String.Format("<connectionresult datasource=\"{0}\">{1}</connectionresult>", datasource, result);
        }

        /// <summary>
        /// Handle for the SelectUITile HTTP request
        /// </summary>
        /// <returns>An empty information string.</returns>
        public string SelectUITile(HttpContext context, HttpRequestArgs args)
        {
            // Tile commands need the UI controller and User rights.
            this.ValidateService((IService)m_UIController);
            this.ValidateSecurity(args, IonRole.User);

            // Validate the tile
            this.ValidateToken("tile", args);
            string tile = args["tile"];

            // SelectTile takes the tile by reference and may change it; the changed value is not
            // used here. A false result is an invalid query string.
            if (!m_UIController.SelectTile(ref tile))
            {
                throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
            }

            return string.Empty;
        }

        /// <summary>
        /// Handle for the SendPtzComandToUITile HTTP request
        /// </summary>
        /// <returns>An empty information string.</returns>
        public string SendPtzCommandToUITile(HttpContext context, HttpRequestArgs args)
        {
            // Sends a PTZ move to the camera shown in a tile.
            this.ValidateService((IService)m_UIController);
            this.ValidateSecurity(args, IonRole.User);

            // Validate the parameters
            this.ValidateToken("tile", args);
            this.ValidateToken("pan", args);
            this.ValidateToken("tilt", args);
            this.ValidateToken("zoom", args);

            string tileId = args["tile"];
            // pan, tilt and zoom arrive as whole numbers in hundredths and are divided by 100. For
            // example, pan=-50 gives -0.5 and zoom=250 gives 2.5. A decimal value such as 0.5
            // makes Convert.ToInt32 throw.
            double pan = Convert.ToInt32(args["pan"]);
            pan /= 100;
            double tilt = Convert.ToInt32(args["tilt"]);
            tilt /= 100;
            double zoom = Convert.ToInt32(args["zoom"]);
            zoom /= 100;

            // A false result from the UI controller becomes an invalid query string.
            if (!m_UIController.SendPtzCommand(tileId, pan, tilt, zoom))
            {
                throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
            }

            return string.Empty;
        }

        /// <summary>
        /// Handle for the GetPresetsForUITile HTTP request
        /// </summary>
        /// <returns>An empty information string.</returns>
        public string GetPresetsForUITile(HttpContext context, HttpRequestArgs args)
        {
            // Lists the presets of the camera behind a tile.
            this.ValidateService((IService)m_UIController);
            this.ValidateSecurity(args, IonRole.User);

            // Validate the parameters
            this.ValidateToken("tile", args);

            string tile = args["tile"];
            var result = m_UIController.GetPresetsForTile(tile);

            StringBuilder sb = new StringBuilder();
            foreach (var item in result)
            {
                // Each preset becomes one line with its token in an attribute and its name as
                // content. An empty preset list gives an empty reply.
                sb.AppendLine("<preset token=\"" + item.token + "\">" + item.Name + "</preset>");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Handle for the GoToPresetForUITile HTTP request
        /// </summary>
        /// <returns>An empty information string.</returns>
        public string GoToPresetForUITile(HttpContext context, HttpRequestArgs args)
        {
            // Moves the tile's camera to a preset token; a false result becomes an invalid query
            // string.
            this.ValidateService((IService)m_UIController);
            this.ValidateSecurity(args, IonRole.User);

            // Validate the parameters
            this.ValidateToken("tile", args);
            this.ValidateToken("preset", args);

            string tile = args["tile"];
            string preset = args["preset"];

            if (!m_UIController.GoToPresetForTile(tile, preset))
            {
                throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
            }

            return string.Empty;
        }

        /// <summary>
        /// Handle for the SetPresetForUITile HTTP request
        /// </summary>
        /// <returns>An empty information string.</returns>
        public string SetPresetForUITile(HttpContext context, HttpRequestArgs args)
        {
            // Creates or updates a preset on the tile's camera under the given name.
            this.ValidateService((IService)m_UIController);
            this.ValidateSecurity(args, IonRole.User);

            // Validate the parameters
            this.ValidateToken("tile", args);
            this.ValidateToken("name", args);

            string tile = args["tile"];
            string name = args["name"];
            string preset = null;
            // preset is optional. If reading it throws, the exception is swallowed and null is
            // passed on.
            try
            {
                preset = args["preset"];
            }
            catch
            {

            }

            // The UI controller receives the tile, the name and the optional preset token in that
            // order.
            if (!m_UIController.SetPresetForTile(tile, name, preset))
            {
                throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
            }

            return string.Empty;
        }

        /// <summary>
        /// Handle for the RemovePresetForUITile HTTP request
        /// </summary>
        /// <returns>An empty information string.</returns>
        public string RemovePresetForUITile(HttpContext context, HttpRequestArgs args)
        {
            // Removes a preset by token; a false result becomes an invalid query string.
            this.ValidateService((IService)m_UIController);
            this.ValidateSecurity(args, IonRole.User);

            // Validate the parameters
            this.ValidateToken("tile", args);
            this.ValidateToken("preset", args);

            string tile = args["tile"];
            string preset = args["preset"];

            if (!m_UIController.RemovePresetForTile(tile, preset))
            {
                throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
            }

            return string.Empty;
        }

        /// <summary>
        /// Handle for the ClipInfo HTTP request
        /// </summary>
        /// <returns>A string indicating the result of the operation.</returns>
        public string ClipInfo(HttpContext context, HttpRequestArgs args)
        {
            // Make sure there is a recorder (otherwise this is a no-op)
            bool? recorder_available = ProductManager.GetInstance().IsFeatureSupported("video.recorder");
            // Devices without the video.recorder feature get an empty no-op reply, returned before
            // any service or security check.
            if (!recorder_available.GetValueOrDefault())
            {
                return string.Empty;
            }

            // Make sure the needed service is present
            this.ValidateService(m_Recorder);
            // Both the recorder and the video input manager must be present even though the query
            // itself reads the archive index.
            this.ValidateService((IService)m_VideoInputManager);

            // Security is checked before the device test, so forwarded requests also need User
            // rights here. With a device argument, the request is passed to the storage server and
            // its payload is returned as is; otherwise this device answers from its own archive
            // index.
            this.ValidateSecurity(args, IonRole.User);

            // Test for device=
            if (args["device"] != null)
            {
                // forward the request
                return this.ForwardClipInfoRequest(context);
            }

            // Otherwise this is the master and we handle normally...
            this.ValidateToken("sources", args);

            // Get the parameter
            int sessionId = -1;
            // Defaults: no session, no offset, no result limit, the full time range, names shown,
            // and no metadata or wearer data.
            int offset = 0, limit = Int32.MaxValue;
            bool showNames = true, includeMeta = false, includeWearer = false;
            DateTime startTime = DateTime.MinValue, endTime = DateTime.MaxValue;
            BoardInfoString serial;
            //datetime is in  "YYYY-MM-DD'T'hh:mm:ss.sss" in UTC;
            serial = new BoardInfoString();
            BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.Hardware, ref serial);
            // The device argument was handled by forwarding above, so here the value is always
            // this board's serial number in lower case.
            string deviceSerial = args["device"] ?? serial.ToString().ToLower();

            string sourceInput = "";
            // The three accepted shapes differ only in the trailing Z. AssumeUniversal reads each
            // of them as UTC.
            string[] dateFormats = { "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss.fffZ", "yyyy-MM-ddTHH:mm:ss.fff'Z'" };
            try
            {
                // TryParse failures are silent and set their out value to the type's default. A
                // bad sessionid gives 0, so no new id is generated; a bad maxresults gives 0, so
                // no clips are written; a bad metadata or wearerid gives false.
                if (args["sessionid"] != null) { Int32.TryParse(args["sessionid"], out sessionId); }
                if (args["nextresult"] != null) { Int32.TryParse(args["nextresult"], out offset); }
                if (args["maxresults"] != null) { Int32.TryParse(args["maxresults"], out limit); }
                if (args["metadata"] != null) { Boolean.TryParse(args["metadata"], out includeMeta); }
                if (args["wearerid"] != null) { Boolean.TryParse(args["wearerid"], out includeWearer); }
                // Only the exact text false, in any letter case, hides clip names; any other value
                // keeps them.
                if (String.Equals(args["showclipnames"], "false", StringComparison.OrdinalIgnoreCase)) { showNames = false; }
                // A failed date parse sets the value to DateTime.MinValue. A bad end therefore
                // becomes MinValue and, through the swap below, the search runs from MinValue up
                // to the given start.
                if (args["start"] != null) { DateTime.TryParseExact(args["start"], dateFormats, null, System.Globalization.DateTimeStyles.AssumeUniversal, out startTime); }
                if (args["end"] != null) { DateTime.TryParseExact(args["end"], dateFormats, null, System.Globalization.DateTimeStyles.AssumeUniversal, out endTime); }

                // Reversed ranges are swapped rather than rejected.
                if (startTime > endTime)
                {
                    DateTime temp = endTime;
                    endTime = startTime;
                    startTime = temp;
                }

                // Sources are lower-cased and normalized. For example, * becomes videoinput_*:*,
                // VideoInput_2 becomes videoinput_2:0, and camera becomes camera:0, which then
                // fails the prefix check.
                sourceInput = (args["sources"] ?? "").ToLower();

                // Allow shortcut syntax for wildcards including ports
                if (sourceInput == "*" || sourceInput == "videoinput_*")
                {
                    sourceInput = "videoinput_*:*";
                }

                // Ensure the port is included (default to port 0/CVBS)
                if (!sourceInput.Contains(":"))
                {
                    // Without a port, port 0 is assumed.
                    sourceInput += ":0";
                }

                // This exception is turned into an invalid query string by the catch below.
                if (!sourceInput.StartsWith("videoinput_"))
                {
                    throw new Exception("Invalid source format");
                }

                // Create a unique sessionId if None was specified.
                if (sessionId == -1)
                {
                    // Interlocked.Increment returns the new value, so concurrent ClipInfo calls
                    // get distinct ids.
                    sessionId = Interlocked.Increment(ref m_NextClipInfoSessionId);
                }
            }
            catch
            {
                // Any exception while reading the parameters is reported as an invalid query
                // string.
                throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
            }


            // The XML is produced on a thread-pool task into a Pipe, while the framework reads the
            // pipe's reader as a stream in xmlmem format. The handler returns at once, and output
            // can be sent in chunks before every clip has been written.
            var pipe = new System.IO.Pipelines.Pipe();

            // The task is not awaited. ProduceXmlResponseAsync completes the pipe writer, which
            // ends the reader's stream or passes on an error.
            Task.Run(async () =>
            {
                await this.ProduceXmlResponseAsync(pipe.Writer, context, deviceSerial, sourceInput, startTime, endTime, sessionId, offset, limit, showNames, includeMeta, includeWearer);
            });
            // The response body comes from InMemoryStream rather than from the returned string.
            args.ResponseFormat = ResponseFormat.xmlmem;
            args.InMemoryStream = pipe.Reader.AsStream();

            // Chunked encoding is used because the total length is unknown when headers go out.
            context.Response.Chunked = true;

            return string.Empty;
        }

        /// <summary>
        /// Connects the synchronous XML writer to the pipe. GenerateXmlContent writes through a
        /// 32768-byte buffer over the writer's stream view, and CompleteAsync always runs with any
        /// caught exception, so the reading side sees that error rather than a clean end.
        /// </summary>
        private async Task ProduceXmlResponseAsync(PipeWriter writer, HttpContext context, string deviceSerial, string sourceInput, DateTime start, DateTime end, int sessionId, int offset, int limit, bool showNames, bool includeMeta, bool includeWearer)
        {
            Exception exception = null;
            try
            {
                // AsStream(true) keeps the PipeWriter open when the stream is disposed, so
                // CompleteAsync in the finally block can still be called. Disposing the
                // BufferedStream flushes what remains into the pipe.
                using (var intermediateStream = writer.AsStream(true))
                using (var bufferedStream = new BufferedStream(intermediateStream, 32768)) //bloat at 64 or 256
                {
                    this.GenerateXmlContent(bufferedStream, context, deviceSerial, sourceInput, start, end, sessionId, offset, limit, showNames, includeMeta, includeWearer);
                }
            }
            catch (Exception ex)
            {
                // The full exception text is logged, because the client only sees the stream end.
                m_Logger.Log(TraceModule.TRCMOD_HTTP, TraceLevel.TRCLVL_ERROR, string.Format("Error in ProduceXmlResponseAsync {0}", ex));
                exception = ex;
            }
            finally
            {
                // Passing the exception, or null on success, is what lets the reader tell a failed
                // generation from a finished one.
                await writer.CompleteAsync(exception);
            }
        }

        // ClipInfo logic extracted from ClipInfo to adapat to run either as a stream(logGenerator), client/push
        private void GenerateXmlContent(Stream outputStream, HttpContext context, string deviceSerial, string sourceInput, DateTime start, DateTime end, int sessionId, int offset, int limit, bool showNames, bool includeMeta, bool includeWearer)
        {
            // Fragment conformance allows several top-level elements (sessionid, clips,
            // moreresults) without a root. UTF-8 without a BOM keeps byte-order-mark bytes from
            // appearing at the start of the body.
            var writerSettings = new XmlWriterSettings()
            {
                ConformanceLevel = ConformanceLevel.Fragment,
                Indent = true,
                OmitXmlDeclaration = true,
                NewLineOnAttributes = false,
                NewLineChars = "\r\n",
                Encoding = new UTF8Encoding(false)
            };

            using (XmlWriter xml = XmlWriter.Create(outputStream, writerSettings))
            {
                // The index is cast to its search interface. If it does not implement that
                // interface, only sessionid and moreresults=False are written.
                IArchiveIndex index = VideoArchiveIndex.GetInstance();
                var searcher = index as IVideoArchiveIndexSearch;
                xml.WriteElementString("sessionid", sessionId.ToString());

                // While the index is not ready, a comment warns that results may be incomplete; it
                // is written after sessionid.
                if (!index.IndexReady)
                {
                    xml.WriteComment("Archive rebuilding, results incomplete.");
                }

                bool moreResults = false;

                if (searcher != null)
                {
                    // Only VideoTimeRange entries with a real start time are kept, and the query
                    // runs lazily while the clips are written.
                    var results = searcher.QueryForEntries(deviceSerial, sourceInput, start, end, showNames).OfType<VideoTimeRange>().Where(c => c.Start != DateTime.MinValue);

                    // offset skips that many of the filtered entries, so nextresult counts over
                    // the same filtered sequence the client saw.
                    if (offset > 0)
                    {
                        results = results.Skip(offset);
                    }

                    // Clip URLs use the scheme and host the client used for this request.
                    var httpScheme = context.Request.Secure ? "https" : "http";
                    var httpAuthority = context.Request.Uri.Authority;

                    // Clip ids continue from the offset. For example, offset 20 with limit 10
                    // writes ids 20 to 29 and reports moreresults True only if a 31st filtered
                    // entry exists.
                    var currentId = offset;
                    var count = 0;
                    foreach (var clip in results)
                    {
                        // Checked before each clip. A disconnected client stops generation with no
                        // moreresults element, and returning from inside the using still disposes
                        // the XmlWriter.
                        if (!context.Response.IsConnected)
                        {
                            m_Logger.Log(TraceModule.TRCMOD_HTTP, TraceLevel.TRCLVL_WARNING, "Client disconnected during ClipInfo response.");
                            return; // Need to exit the using, thus the inner structure
                        }
                        // One extra entry is read past the limit to learn whether more results
                        // exist.
                        if (count >= limit)
                        {
                            moreResults = true;
                            break;
                        }

                        // currentId and count advance only for written clips.
                        this.WriteClipElement(xml, clip, currentId, index, httpScheme, httpAuthority, showNames, includeMeta, includeWearer);

                        currentId++;
                        count++;
                    }
                }

                // Written as the literal text True or False.
                xml.WriteElementString("moreresults", moreResults ? "True" : "False");
            }
        }

        /// <summary>
        /// Writes one clip element: attributes for id, source, size, lock state, decryptability and
        /// time span, an optional URL as text, then optional alarms, metadata and wearer elements.
        /// </summary>
        private void WriteClipElement(XmlWriter xml, VideoTimeRange clip, int currentId, IArchiveIndex index, string scheme, string host, bool showNames, bool includeMeta, bool includeWearer)
        {
            // Only the RecorderLocked bit counts here, and such clips get an empty end attribute.
            // The locked attribute below, by contrast, is True for any non-zero lock state.
            bool locked = (clip.LockState & Ion.Framework.VideoArchive.LockState.RecorderLocked) == Ion.Framework.VideoArchive.LockState.RecorderLocked;

            // The format writes a literal Z; the time is not converted, so Start and End are
            // written as stored.
            var clipStart = clip.Start.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");
            var clipEnd = locked ? "" : clip.End.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");

            // Attribute order is fixed, and all attributes must be written before any text or
            // child element.
            xml.WriteStartElement("clip");
            xml.WriteAttributeString("id", currentId.ToString());
            xml.WriteAttributeString("source", clip.Input);
            xml.WriteAttributeString("size", clip.FileSize.ToString());
            // bool.ToString gives True or False.
            xml.WriteAttributeString("locked", (clip.LockState != 0).ToString());
            xml.WriteAttributeString("decryptable", clip.IsDecryptable.ToString());
            xml.WriteAttributeString("start", clipStart);
            xml.WriteAttributeString("end", clipEnd);

            if (showNames)
            {
                // The URL is the clip's full path with the first matching archive base path
                // removed, the file name URL-encoded and backslashes turned into slashes. For
                // example, base D:\archive and path D:\archive\in1\a b.mp4 give text ending in
                // /mediastore/in1/a+b.mp4.
                var basePath = index.ArchiveBasePathList.FirstOrDefault(b => clip.FullPath.StartsWith(b));
                var baseUrl = clip.FullPath.Replace(basePath, "").Replace(clip.File, System.Web.HttpUtility.UrlEncode(clip.File)).Replace("\\", "/");

                // The URL becomes the clip's text content, ahead of any child elements.
                xml.WriteString(scheme + "://" + host + "/mediastore" + baseUrl);
            }

            // An alarms element is written only when there is at least one event; each event
            // records its name, on or off state and timestamp.
            if (clip.Alarms?.Events?.Count > 0)
            {
                // writes alarms:
                xml.WriteStartElement("alarms");
                foreach (var ae in clip.Alarms.Events)
                {
                    xml.WriteStartElement("alarm");
                    xml.WriteAttributeString("name", ae.Alarm.Name);
                    xml.WriteAttributeString("state", ae.On ? "on" : "off");
                    xml.WriteAttributeString("date", ae.Timestamp.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'"));
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
            }

            // The metadata and wearer id are looked up per clip by file name, and empty results
            // are left out. Each flag adds one recorder call per clip.
            if (includeMeta)
            {
                var meta = this.m_Recorder.GetAssociatedMetadata(clip.File);
                if (!String.IsNullOrWhiteSpace(meta))
                {
                    xml.WriteStartElement("metadata.associated");
                    xml.WriteString(meta);
                    xml.WriteEndElement();
                }
            }

            if (includeWearer)
            {
                var wearerId = this.m_Recorder.GetAssociatedWearerId(clip.File);
                if (!String.IsNullOrWhiteSpace(wearerId))
                {
                    xml.WriteStartElement("wearerid.associated");
                    xml.WriteString(wearerId);
                    xml.WriteEndElement();
                }
            }

            // Closes the clip element after all optional children.
            xml.WriteEndElement();
        }

        /// <summary>
        /// This method handles forwarding Clip/Snapshot Info requests to the viewer
        /// </summary>
        private string ForwardClipInfoRequest(HttpContext context)
        {
            // Replays the ClipInfo request to the storage server as the admin account, with the
            // password looked up from access control.
            Framework.Helpers.IonWebRequest.ConnectionInfo credential = new Framework.Helpers.IonWebRequest.ConnectionInfo();
            if (m_AccessCtrl != null)
            {
                // get the admin user
                string password;
                string[] roles;
                // The roles come back from the lookup but are not needed for the forwarded
                // credential.
                m_AccessCtrl.GetUserByName("admin", out password, out roles);
                credential.m_Username = "admin";
                credential.m_Password = password;
            }
            else
            {
                // Without access control nothing is forwarded, and the reply is empty.
                return String.Empty;
            }

            // Copy the URI and replace the host and port with the storage server's HTTP address
            var remoteMachineRequestUri = new UriBuilder(context.Request.Uri)
            {
                Host = m_Recorder.GetStorageServerHttpAddress(),
                Port = m_Recorder.GetStorageServerHttpPort()
            }.ToString();

            // The URI keeps the original path and query, including device=, with only host and
            // port switched to the storage server's HTTP address. It is sent as a POST with a
            // timeout of 3000.
            var webrequestObj = Framework.Helpers.IonWebRequest.GetWebRequest(remoteMachineRequestUri, credential, true);
            webrequestObj.ContentType = "text/xml";
            webrequestObj.Method = "POST";
            webrequestObj.Timeout = 3000;

            Framework.Helpers.IonWebResponse response = null;
            try
            {
                // Any exception leaves response null. A null or failed response gives the same
                // empty reply as a query with no output.
                response = Framework.Helpers.IonWebRequest.GetWebResponse(webrequestObj);
            }
            catch
            {
                // just return an empty string.
            }

            // On success, the storage server's payload is returned unchanged to the client.
            if (response != null && !response.Failed)
            {
                return response.Payload;
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Handle for the LockClips HTTP request
        /// </summary>
        /// <returns>A string indicating the result of the operation.</returns>
        public string LockClips(HttpContext context, HttpRequestArgs args)
        {
            // Make sure there is a recorder (otherwise this is a no-op)
            bool? recorder_available = ProductManager.GetInstance().IsFeatureSupported("video.recorder");
            // Devices without the video.recorder feature get an empty no-op reply.
            if (!recorder_available.GetValueOrDefault())
            {
                return string.Empty;
            }

            // Make sure the needed service is present
            this.ValidateService(m_Recorder);

            // User rights are enough to lock clips.
            this.ValidateSecurity(args, IonRole.User);

            // Clips come either from a single clip argument or, when cliplist is present, from
            // clip elements in the request payload. clip wins if both are given; with neither, the
            // request is rejected.
            string clipPath = args["clip"];

            string clipListPath = args["cliplist"];

            // Clip names collected from either source, passed to the recorder in one call.
            List<string> cliplist = new List<string>();

            // Validate that we actually received usable data
            if (clipPath != null)
            {
                // An empty clip argument is an invalid query string rather than an empty list.
                if (clipPath.Length > 0)
                {
                    // we need to force path traversal attack to end up with invalid clip name.
                    // everything before the last /in the clip path don't count for validity.
                    //
                    clipPath = Path.GetFileName(clipPath);
                    cliplist.Add(clipPath);
                }
                else
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }
            }
            else if (clipListPath != null)
            {
                if (args.Payload != null)
                {
                    // DTD processing is prohibited and no resolver is set; a payload with a
                    // DOCTYPE throws XmlException out of the handler.
                    var docReaderSettings = new XmlReaderSettings() { XmlResolver = null, DtdProcessing = DtdProcessing.Prohibit };

                    using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(args.Payload), docReaderSettings))
                    {
                        string name = string.Empty;

                        // Text is taken while the most recent start tag was clip and no end tag
                        // has followed. Each value is cut to its last path component, so
                        // ../x/y.mp4 becomes y.mp4.
                        while (reader.Read())
                        {
                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    name = reader.Name;
                                    break;

                                case XmlNodeType.Text:
                                    if (name == "clip")
                                    {
                                        // we need to force path traversal attack to end up with invalid clip name.
                                        // everything before the last /in the clip path don't count for validity.
                                        //
                                        clipPath = Path.GetFileName(reader.Value);
                                        cliplist.Add(clipPath);
                                    }
                                    break;

                                case XmlNodeType.EndElement:
                                    name = string.Empty;
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }
            }
            else
            {
                throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
            }

            // The recorder returns the paths it actually locked. Only their file names are echoed
            // back.
            string[] lockedList = m_Recorder.LockClip(cliplist.ToArray());

            StringBuilder sb = new StringBuilder();

            // A result with no clips gives an XML comment rather than an error, so the client must
            // look for clip elements.
            if (lockedList.Length > 0)
            {
                foreach (string currentClip in lockedList)
                {
                    string justClipName = Path.GetFileName(currentClip);
                    sb.AppendFormat("<clip>{0}</clip>", justClipName);
                }
            }
            else
            {
                // The comment is the whole reply when nothing was locked.
                sb.AppendFormat("<!-- No clip locked. -->");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Handle for the UnlockClips HTTP request
        /// </summary>
        /// <returns>A string indicating the result of the operation.</returns>
        public string UnlockClips(HttpContext context, HttpRequestArgs args)
        {
            // Make sure there is a recorder (otherwise this is a no-op)
            bool? recorder_available = ProductManager.GetInstance().IsFeatureSupported("video.recorder");
            // Same recorder feature gate as LockClips.
            if (!recorder_available.GetValueOrDefault())
            {
                return string.Empty;
            }
            // Make sure the needed service is present
            this.ValidateService(m_Recorder);

            this.ValidateSecurity(args, IonRole.User);

            // Input handling matches LockClips: a single clip name, or clip elements in the
            // payload when cliplist is present.
            string clipPath = args["clip"];

            string clipListPath = args["cliplist"];

            List<string> cliplist = new List<string>();

            // Validate that we actually received usable data
            if (clipPath != null)
            {
                if (clipPath.Length > 0)
                {
                    // we need to force path traversal attack to end up with invalid clip name.
                    // everything before the last /in the clip path don't count for validity.
                    //
                    clipPath = Path.GetFileName(clipPath);
                    cliplist.Add(clipPath);
                }
                else
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }
            }
            else if (clipListPath != null)
            {
                if (args.Payload != null)
                {
                    var docReaderSettings = new XmlReaderSettings() { XmlResolver = null, DtdProcessing = DtdProcessing.Prohibit };

                    using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(args.Payload), docReaderSettings))
                    {
                        string name = string.Empty;

                        while (reader.Read())
                        {
                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    name = reader.Name;
                                    break;

                                case XmlNodeType.Text:
                                    if (name == "clip")
                                    {
                                        // we need to force path traversal attack to end up with invalid clip name.
                                        // everything before the last /in the clip path don't count for validity.
                                        //
                                        clipPath = Path.GetFileName(reader.Value);
                                        cliplist.Add(clipPath);
                                    }
                                    break;

                                case XmlNodeType.EndElement:
                                    name = string.Empty;
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }
            }
            else
            {
                throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
            }

            // The recorder returns the paths it unlocked; names it did not unlock are simply
            // missing from the reply.
            string[] unlockedList = m_Recorder.UnlockClip(cliplist.ToArray());

            StringBuilder sb = new StringBuilder();

            if (unlockedList.Length > 0)
            {
                foreach (string currentClip in unlockedList)
                {
                    string justClipName = Path.GetFileName(currentClip);
                    sb.AppendFormat("<clip>{0}</clip>", justClipName);
                }
            }
            else
            {
                sb.AppendFormat("<!-- No clip unlocked. -->");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Handle for the DeleteClips HTTP request
        /// </summary>
        /// <returns>A string indicating the result of the operation.</returns>
        public string DeleteClips(HttpContext context, HttpRequestArgs args)
        {
            // Make sure there is a recorder (otherwise this is a no-op)
            bool? recorder_available = ProductManager.GetInstance().IsFeatureSupported("video.recorder");
            // Same recorder feature gate and input handling as LockClips.
            if (!recorder_available.GetValueOrDefault())
            {
                return string.Empty;
            }

            // Make sure the needed service is present
            this.ValidateService(m_Recorder);

            this.ValidateSecurity(args, IonRole.User);

            // Names are cut to their last path component before deletion is requested, so only
            // file names reach the recorder.
            string clipPath = args["clip"];

            string clipListPath = args["cliplist"];

            List<string> cliplist = new List<string>();

            // Validate that we actually received usable data
            if (clipPath != null)
            {
                if (clipPath.Length > 0)
                {
                    // we need to force path traversal attack to end up with invalid clip name.
                    // everything before the last /in the clip path don't count for validity.
                    //
                    clipPath = Path.GetFileName(clipPath);
                    cliplist.Add(clipPath);
                }
                else
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }
            }
            else if (clipListPath != null)
            {
                if (args.Payload != null)
                {
                    var docReaderSettings = new XmlReaderSettings() { XmlResolver = null, DtdProcessing = DtdProcessing.Prohibit };

                    using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(args.Payload), docReaderSettings))
                    {
                        string name = string.Empty;

                        while (reader.Read())
                        {
                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    name = reader.Name;
                                    break;

                                case XmlNodeType.Text:
                                    if (name == "clip")
                                    {
                                        // we need to force path traversal attack to end up with invalid clip name.
                                        // everything before the last /in the clip path don't count for validity.
                                        //
                                        clipPath = Path.GetFileName(reader.Value);
                                        cliplist.Add(clipPath);
                                    }
                                    break;

                                case XmlNodeType.EndElement:
                                    name = string.Empty;
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }
            }
            else
            {
                throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
            }

            // Only the clips the recorder reports as deleted are echoed back.
            string[] deletedList = m_Recorder.DeleteClip(cliplist.ToArray());

            StringBuilder sb = new StringBuilder();

            if (deletedList.Length > 0)
            {
                foreach (string currentClip in deletedList)
                {
                    string justClipName = Path.GetFileName(currentClip);
                    sb.AppendFormat("<clip>{0}</clip>", justClipName);
                }
            }
            else
            {
                sb.AppendFormat("<!-- No clip deleted. -->");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Handle for the StartOnDemandRecording HTTP request
        /// </summary>
        /// <returns>A string indicating the result of the operation.</returns>
        public string StartOnDemandRecording(HttpContext context, HttpRequestArgs args)
        {
            // Make sure there is a recorder (otherwise this is a no-op)
            bool? recorder_available = ProductManager.GetInstance().IsFeatureSupported("video.recorder");
            // Devices without the video.recorder feature get an empty no-op reply.
            if (!recorder_available.GetValueOrDefault())
            {
                return string.Empty;
            }

            // Starting a recording needs the recorder service and User rights.
            this.ValidateService(m_Recorder);

            this.ValidateSecurity(args, IonRole.User);

            // Validate and extract the parameter
            string sources = args["sources"];

            // A missing sources argument becomes an empty string, and the wildcard shortcuts
            // expand to videoinput_*:*. Other values pass through as sent, without lower-casing or
            // a default port, unlike ClipInfo.
            if (sources == null)
            {
                // We have to record from all inputs.
                // The user did not specify any sources so use "".

                sources = "";
            }
            else if (sources == "*" || sources == "videoinput_*")
            {
                // Allow shortcut syntax for wildcards including ports
                sources = "videoinput_*:*";
            }

            // Attempt to start the recording
            m_Recorder.StartOnDemandRecording(sources, context.Request.Headers["remote_addr"]);

            return string.Empty;
        }

        /// <summary>
        /// Handle for the StopOnDemandRecording HTTP request
        /// </summary>
        /// <returns>A string indicating the result of the operation.</returns>
        public string StopOnDemandRecording(HttpContext context, HttpRequestArgs args)
        {
            // Make sure there is a recorder (otherwise this is a no-op)
            bool? recorder_available = ProductManager.GetInstance().IsFeatureSupported("video.recorder");
            // The same feature gate and source handling as StartOnDemandRecording.
            if (!recorder_available.GetValueOrDefault())
            {
                return string.Empty;
            }

            this.ValidateService(m_Recorder);

            this.ValidateSecurity(args, IonRole.User);

            // Validate and extract the parameter
            string sources = args["sources"];

            if (sources == null)
            {
                // We have to record from all inputs.
                // The user did not specify any sources so use "".

                sources = "";
            }
            else if (sources == "*" || sources == "videoinput_*")
            {
                // Allow shortcut syntax for wildcards including ports
                sources = "videoinput_*:*";
            }

            // On the two board types tested here, the three-argument overload is called with true;
            // other boards use the two-argument call. Both pass the client's remote address.
            if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.Hardware) == BoardInfoBoardType.JackDecoder
                || BoardInfoWrapper.GetBoardType(BoardInfoBoard.Hardware) == BoardInfoBoardType.DaleDecoder)
            {
                // stop on demand handles the fullscreen recording as well.
                m_Recorder.StopOnDemandRecording(sources, context.Request.Headers["remote_addr"], true);
            }
            else
            {
                // Attempt to stop the recording
                m_Recorder.StopOnDemandRecording(sources, context.Request.Headers["remote_addr"]);
            }

            return string.Empty;
        }

        /// <summary>
        /// Fires a custom alarm event for one video input, or for every input when videoinputid is
        /// *. User rights and the recorder service are required.
        /// </summary>
        public string TriggerRecordingAlarm(HttpContext context, HttpRequestArgs args)
        {
            // Make sure there is a recorder (otherwise this is a no-op)
            bool? recorder_available = ProductManager.GetInstance().IsFeatureSupported("video.recorder");
            // Devices without the video.recorder feature get an empty no-op reply.
            if (!recorder_available.GetValueOrDefault())
            {
                return string.Empty;
            }

            this.ValidateService(m_Recorder);
            this.ValidateSecurity(args, IonRole.User);

            //Validate args
            this.ValidateToken("alarmuniqueid", args);
            this.ValidateToken("videoinputid", args);
            this.ValidateToken("state", args);

            // Any exception thrown while building or firing the events is reported as an invalid
            // query string.
            try
            {
                // The wildcard must be exactly *; anything else is taken as one input name.
                if (args["videoinputid"] == "*")
                {
                    // Instance names starting with videoinput_ that contain a '.' are
                    // sub-properties and are skipped, so each input gets one event.
                    foreach (string videoInput in ServiceManager.GetInstance().GetPropertyInstanceNames("videoinput_", true, true))
                    {
                        //ignore properties of VideoInput_x.y
                        if (!videoInput.Contains("."))
                        {
                            // Each event carries the alarm id, the state and the input name, with
                            // the input also set as Source.
                            EventManagerArgs e = new EventManagerArgs(videoInput);
                            e["alarmuniqueid"] = args["alarmuniqueid"];
                            e["state"] = args["state"];
                            e.Source = videoInput;
                            e["videoinputid"] = videoInput;

                            EventManager.GetInstance().Fire("Http", "Http/CustomAlarmTriggered", e);
                        }
                    }
                }
                else
                {
                    //Prepare args
                    EventManagerArgs e = new EventManagerArgs(args["videoinputid"]);
                    // The single-input case builds the same argument set from the request values
                    // without checking that the input exists.
                    e["alarmuniqueid"] = args["alarmuniqueid"];
                    e["state"] = args["state"];
                    e.Source = args["videoinputid"];
                    e["videoinputid"] = args["videoinputid"];

                    //Fire event
                    EventManager.GetInstance().Fire("Http", "Http/CustomAlarmTriggered", e);
                }
            }
            catch
            {
                // The caller cannot tell which input failed.
                throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
            }

            return string.Empty;
        }

        /// <summary>
        /// Handle for the SnapshotInfo HTTP request
        /// </summary>
        /// <returns>A string indicating the result of the operation.</returns>
        public string SnapshotInfo(HttpContext context, HttpRequestArgs args)
        {
            // Make sure there is a snapshot recorder (otherwise this is a no-op)
            bool? snapshot_recorder_available = ProductManager.GetInstance().IsFeatureSupported("snapshot.recorder");
            // Devices without the snapshot.recorder feature get an empty no-op reply.
            if (!snapshot_recorder_available.GetValueOrDefault())
            {
                return string.Empty;
            }
            // Both the snapshot recorder and the video input manager must be present.
            this.ValidateService((IService)m_SnapshotRecorder);
            this.ValidateService((IService)m_VideoInputManager);
            this.ValidateSecurity(args, IonRole.User);

            // sources is required, unlike the optional paging and time arguments.
            this.ValidateToken("sources", args);

            // Get the parameter
            BoardInfoString serial;
            serial = new BoardInfoString();
            BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.Hardware, ref serial);
            // Defaults: no session, the full time range, no offset, and a result limit of 65535.
            int sessionId = -1;
            DateTime startTime = DateTime.MinValue, endTime = DateTime.MaxValue;

            // UInt16.MaxValue, 65535, is both the default limit and the no-limit marker. With it,
            // moreresults is always False and at most 65535 snapshots are written; an explicit
            // maxresults=65535 behaves the same way.
            uint maxResults = UInt16.MaxValue, nextResult = 0;
            bool showNames = true;

            // The snapshot index is read only for its ready flag and its archive base paths.
            ISnapshotIndex index = SnapshotIndex.GetInstance();
            StringBuilder returning = new StringBuilder();
            // Normalized like ClipInfo: lower-cased, * expanded and port 0 assumed. Here an
            // invalid prefix fails before the try block.
            string sources = args["sources"].ToLower();
            // Allow shortcut syntax for wildcards including ports
            if (sources == "*" || sources == "videoinput_*")
            {
                sources = "videoinput_*:*";
            }

            // Ensure the port is included (default to port 0/CVBS)
            if (!sources.Contains(":"))
            {
                sources += ":0";
            }

            // A source not starting with videoinput_ is an invalid query string.
            if (!sources.StartsWith("videoinput_"))
            {
                throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
            }

            try
            {
                string deviceSerial;
                if (!String.IsNullOrEmpty(args["device"]))
                {
                    deviceSerial = Convert.ToString(args["device"]);
                }

                // Unlike ClipInfo, bad numbers or dates here throw and are reported as an invalid
                // query string rather than falling back to defaults. For example, nextresult=-1
                // overflows Convert.ToUInt32.
                if (!String.IsNullOrEmpty(args["sessionid"]))
                {
                    sessionId = Convert.ToInt32(args["sessionid"]);
                }

                // A date must match one of the three formats exactly and is read as UTC.
                if (!String.IsNullOrEmpty(args["start"]))
                {
                    // datetime is in  "YYYY-MM-DD'T'hh:mm:ss.sss" in UTC;
                    startTime = DateTime.ParseExact(args["start"], new string[] { "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss.fffZ", "yyyy-MM-ddTHH:mm:ss.fff'Z'" }, null, System.Globalization.DateTimeStyles.AssumeUniversal);
                }
                if (!String.IsNullOrEmpty(args["end"]))
                {
                    // datetime is in  "YYYY-MM-DD'T'hh:mm:ss.sss" in UTC;
                    endTime = DateTime.ParseExact(args["end"], new string[] { "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss.fffZ", "yyyy-MM-ddTHH:mm:ss.fff'Z'" }, null, System.Globalization.DateTimeStyles.AssumeUniversal);
                }

                // Reversed ranges are swapped rather than rejected.
                if (startTime > endTime)
                {
                    DateTime temp = endTime;
                    endTime = startTime;
                    startTime = temp;
                }

                if (!String.IsNullOrEmpty(args["nextresult"]))
                {
                    nextResult = Convert.ToUInt32(args["nextresult"]);
                }

                if (!String.IsNullOrEmpty(args["maxresults"]))
                {
                    maxResults = Convert.ToUInt32(args["maxresults"]);
                }
                // Only the exact text false, in any letter case, hides snapshot names.
                if (!String.IsNullOrEmpty(args["showsnapshotnames"]) && String.Compare(args["showsnapshotnames"], "false", true) == 0)
                {
                    showNames = false;
                }
            }
            catch
            {
                throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
            }
            if (sessionId == -1)
            {
                // Shares the counter with ClipInfo. Here the value from before the increment is
                // used, so a counter of 5 gives id 5 and leaves 6.
                sessionId = m_NextClipInfoSessionId++;
            }

            bool indexReady = index.IndexReady;
            // The whole matching list is fetched and counted before any XML is written. The first
            // argument is null, followed by the normalized sources, the time range and the names
            // flag.
            List<IArchiveEntry> files = m_SnapshotRecorder.GetSnapshotListInfo(null, sources, startTime, endTime, showNames);
            XmlWriter writer = null;
            StreamWriter streamPersistor = null;

            // XML
            XmlWriterSettings settings = new XmlWriterSettings()
            {
                ConformanceLevel = ConformanceLevel.Fragment,
                Indent = true,
                OmitXmlDeclaration = true,
                NewLineOnAttributes = false,
                NewLineChars = "\r\n",
                Encoding = new UTF8Encoding(false),
            };



            try
            {
                // More than 50 snapshots are written to a new file named <guid>.altetix in the
                // HTTP server's private store. The handler then returns that file path instead of
                // XML, with ResponseFormat set to persisttextxml. Up to 50 snapshots are built in
                // memory and returned directly.
                if (files.Count > 50)
                {
                    // we are serving a large number of snapshots in this infoquery, stream to .altetix
                    string localFilename = Path.Combine(HttpServer.HttpServer.PrivateStore, Guid.NewGuid().ToString() + ".altetix");
                    // StreamWriter uses UTF-8 without a BOM, which matches the in-memory encoding
                    // settings.
                    streamPersistor = new StreamWriter(localFilename);
                    args.ResponseFormat = ResponseFormat.persisttextxml;
                    returning.Append(localFilename);
                    writer = XmlWriter.Create(streamPersistor, settings);
                }
                else
                {
                    // In memory, the XML is written into returning itself.
                    writer = XmlWriter.Create(returning, settings);
                }

                using (writer)
                {
                    // While the index is not ready, the comment is written before sessionid, the
                    // reverse of the order ClipInfo uses.
                    if (!indexReady)
                    {
                        writer.WriteComment("Snapshot archive being rebuilt, results may be incomplete.");
                    }
                    writer.WriteElementString("sessionid", sessionId.ToString());

                    // moreresults uses the full list count. For example, 120 files with nextresult
                    // 100 and maxresults 10 give 20 > 10, so True. The count includes entries
                    // without a start time that are skipped below.
                    if (maxResults != UInt16.MaxValue && files.Count - nextResult > maxResults)
                    {
                        writer.WriteElementString("moreresults", "True");
                    }
                    else
                    {
                        writer.WriteElementString("moreresults", "False");
                    }

                    // Ids start at nextResult, so with nextresult 100 and maxresults 10 the
                    // written ids are 100 to 109.
                    uint currentId = 0;
                    if (nextResult > 0)
                    {
                        currentId = nextResult;
                    }

                    // Snapshot URLs use the scheme and host the client used for this request.
                    string httpScheme = context.Request.Secure ? "https" : "http";

                    // Skip drops the first nextResult entries, so ids keep the positions the
                    // client saw on the previous page.
                    foreach (SnapshotInputDateFile currentFile in files.Cast<SnapshotInputDateFile>().Skip((int)nextResult))
                    {
                        if (currentId < nextResult)
                        {
                            currentId++;
                            continue;
                        }

                        // Stops once maxResults snapshots have been written.
                        if (currentId - nextResult >= maxResults)
                        {
                            break;
                        }

                        // An entry without a start time is skipped without taking an id.
                        if (currentFile.Start == DateTime.MinValue)
                        {
                            continue;
                        }

                        // get our vital statistics
                        bool locked = (currentFile.LockState != 0);
                        string url = string.Empty;
                        string ip = context.Request.Uri.Authority;
                        List<string> basePaths = index.ArchiveBasePathList;
                        // The first archive base path that prefixes the file's path is removed,
                        // the name is URL-encoded, and the result is placed under /snapshotstore.
                        // With no matching base, url stays empty.
                        if (showNames)
                        {
                            foreach (string currentBaseUrl in basePaths)
                            {
                                if (currentFile.FullPath.StartsWith(currentBaseUrl))
                                {
                                    url = currentFile.FullPath.Replace(currentBaseUrl, "");
                                    url = url.Replace(currentFile.File, System.Web.HttpUtility.UrlEncode(currentFile.File));
                                    url = String.Format("{0}://{1}/snapshotstore{2}", httpScheme, ip, url);
                                    url = url.Replace("\\", "/");
                                    break;
                                }
                            }
                        }

                        // Attributes are id, source, size, locked for any non-zero lock state, and
                        // time, followed by the URL as text.
                        writer.WriteStartElement("snapshot");
                        writer.WriteAttributeString("id", currentId.ToString());
                        writer.WriteAttributeString("source", currentFile.Input);
                        writer.WriteAttributeString("size", currentFile.FileSize.ToString());
                        writer.WriteAttributeString("locked", locked.ToString());
                        string searchDateString = currentFile.Start.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");
                        writer.WriteAttributeString("time", searchDateString);
                        if (showNames)
                        {
                            writer.WriteString(url);
                        }
                        writer.WriteEndElement();

                        // increment current id
                        currentId++;
                    }
                }
            }
            catch
            {
                // Exceptions pass unchanged to the caller after the finally block closes the
                // writer and file.
                throw;
            }
            finally
            {
                // Closing flushes the XmlWriter, so the StringBuilder or file is complete before
                // returning reads it. The using above has already disposed the writer, and closing
                // it again here has no further effect.
                if (writer != null)
                {
                    writer.Close();
                }

                // The file is closed before its path is returned.
                if (streamPersistor != null)
                {
                    streamPersistor.Close();
                }
            }

            // Either the XML text itself or, above 50 snapshots, the path of the file holding it.
            return returning.ToString();
        }

        /// <summary>
        /// Handle for the LockSnapshot HTTP request
        /// </summary>
        /// <returns>A string indicating the result of the operation.</returns>
        public string LockSnapshots(HttpContext context, HttpRequestArgs args)
        {
            // Make sure there is a snapshot recorder (otherwise this is a no-op)
            bool? snapshot_recorder_available = ProductManager.GetInstance().IsFeatureSupported("snapshot.recorder");
            // Devices without the snapshot.recorder feature get an empty no-op reply.
            if (!snapshot_recorder_available.GetValueOrDefault())
            {
                return string.Empty;
            }
            // Make sure the needed service is present
            this.ValidateService((IService)m_SnapshotRecorder);

            this.ValidateSecurity(args, IonRole.User);

            string[] lockedList;
            // Unlike the clip handlers, there is no list argument. Without snapshot, the payload
            // is parsed for snapshot elements, and a request with neither is rejected.
            string snapshot = args["snapshot"];

            List<string> snaplist = new List<string>();

            // Validate that we actually received usable data
            if (snapshot != null)
            {
                if (snapshot.Length > 0)
                {
                    // we need to force path traversal attack to end up with invalid snapshot name
                    snapshot = Path.GetFileName(snapshot);
                    snaplist.Add(snapshot);
                }
                else
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }
            }
            else
            {
                // Payload parsing follows the clip handlers, but collects snapshot elements, cut
                // to their file names.
                if (args.Payload != null)
                {
                    var docReaderSettings = new XmlReaderSettings() { XmlResolver = null, DtdProcessing = DtdProcessing.Prohibit };

                    using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(args.Payload), docReaderSettings))
                    {
                        string name = string.Empty;

                        while (reader.Read())
                        {
                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    name = reader.Name;
                                    break;

                                case XmlNodeType.Text:
                                    if (name == "snapshot")
                                    {
                                        // we need to force path traversal attack to end up with invalid clip name.
                                        // everything before the last /in the clip path don't count for validity.
                                        //
                                        snapshot = Path.GetFileName(reader.Value);
                                        snaplist.Add(snapshot);
                                    }
                                    break;

                                case XmlNodeType.EndElement:
                                    name = string.Empty;
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }
            }

            // Only the snapshots the recorder reports as locked are echoed; with none, an XML
            // comment is returned.
            lockedList = m_SnapshotRecorder.LockSnapshot(snaplist.ToArray());

            StringBuilder sb = new StringBuilder();

            if (lockedList.Length > 0)
            {
                foreach (string currentClip in lockedList)
                {
                    string justClipName = Path.GetFileName(currentClip);
                    sb.AppendFormat("<snapshot>{0}</snapshot>", justClipName);
                }
            }
            else
            {
                sb.AppendFormat("<!-- No snapshot locked. -->");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Handle for the UnlockSnapshot HTTP request
        /// </summary>
        /// <returns>A string indicating the result of the operation.</returns>
        public string UnlockSnapshots(HttpContext context, HttpRequestArgs args)
        {
            // Make sure there is a snapshot recorder (otherwise this is a no-op)
            bool? snapshot_recorder_available = ProductManager.GetInstance().IsFeatureSupported("snapshot.recorder");
            // Same feature gate and input handling as LockSnapshots.
            if (!snapshot_recorder_available.GetValueOrDefault())
            {
                return string.Empty;
            }
            // Make sure the needed service is present
            this.ValidateService((IService)m_SnapshotRecorder);

            this.ValidateSecurity(args, IonRole.User);

            string[] unlockedList;
            string snapshot = args["snapshot"];

            List<string> snaplist = new List<string>();

            // Validate that we actually received usable data
            if (snapshot != null)
            {
                if (snapshot.Length > 0)
                {
                    // we need to force path traversal attack to end up with invalid snapshot name
                    snapshot = Path.GetFileName(snapshot);
                    snaplist.Add(snapshot);
                }
                else
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }
            }
            else
            {
                if (args.Payload != null)
                {
                    var docReaderSettings = new XmlReaderSettings() { XmlResolver = null, DtdProcessing = DtdProcessing.Prohibit };

                    using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(args.Payload), docReaderSettings))
                    {
                        string name = string.Empty;

                        while (reader.Read())
                        {
                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    name = reader.Name;
                                    break;

                                case XmlNodeType.Text:
                                    if (name == "snapshot")
                                    {
                                        // we need to force path traversal attack to end up with invalid clip name.
                                        // everything before the last /in the clip path don't count for validity.
                                        //
                                        snapshot = Path.GetFileName(reader.Value);
                                        snaplist.Add(snapshot);
                                    }
                                    break;

                                case XmlNodeType.EndElement:
                                    name = string.Empty;
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }
            }

            // Only the snapshots reported as unlocked are echoed back.
            unlockedList = m_SnapshotRecorder.UnlockSnapshot(snaplist.ToArray());

            StringBuilder sb = new StringBuilder();

            if (unlockedList.Length > 0)
            {
                foreach (string currentClip in unlockedList)
                {
                    string justClipName = Path.GetFileName(currentClip);
                    sb.AppendFormat("<snapshot>{0}</snapshot>", justClipName);
                }
            }
            else
            {
                sb.AppendFormat("<!-- No snapshot unlocked. -->");
            }

            return sb.ToString();
        }


        /// <summary>
        /// Handle for the DeleteSnapshot HTTP request
        /// </summary>
        /// <returns>A string indicating the result of the operation.</returns>
        public string DeleteSnapshots(HttpContext context, HttpRequestArgs args)
        {
            // Make sure there is a snapshot recorder (otherwise this is a no-op)
            bool? snapshot_recorder_available = ProductManager.GetInstance().IsFeatureSupported("snapshot.recorder");
            // Same feature gate and input handling as LockSnapshots.
            if (!snapshot_recorder_available.GetValueOrDefault())
            {
                return string.Empty;
            }
            // Make sure the needed service is present
            this.ValidateService((IService)m_SnapshotRecorder);

            this.ValidateSecurity(args, IonRole.User);

            string[] deletedList;
            string snapshot = args["snapshot"];

            List<string> snaplist = new List<string>();

            // Validate that we actually received usable data
            if (snapshot != null)
            {
                if (snapshot.Length > 0)
                {
                    // we need to force path traversal attack to end up with invalid snapshot name
                    snapshot = Path.GetFileName(snapshot);
                    snaplist.Add(snapshot);
                }
                else
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }
            }
            else
            {
                if (args.Payload != null)
                {
                    var docReaderSettings = new XmlReaderSettings() { XmlResolver = null, DtdProcessing = DtdProcessing.Prohibit };

                    using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(args.Payload), docReaderSettings))
                    {
                        string name = string.Empty;

                        while (reader.Read())
                        {
                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    name = reader.Name;
                                    break;

                                case XmlNodeType.Text:
                                    if (name == "snapshot")
                                    {
                                        // we need to force path traversal attack to end up with invalid clip name.
                                        // everything before the last /in the clip path don't count for validity.
                                        //
                                        snapshot = Path.GetFileName(reader.Value);
                                        snaplist.Add(snapshot);
                                    }
                                    break;

                                case XmlNodeType.EndElement:
                                    name = string.Empty;
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    throw new IonException(ErrorMap.E_REQUEST_INVALID_QUERYSTRING);
                }
            }

            // Only the snapshots reported as deleted are echoed back.
            deletedList = m_SnapshotRecorder.DeleteSnapshot(snaplist.ToArray());

            StringBuilder sb = new StringBuilder();

            if (deletedList.Length > 0)
            {
                foreach (string currentClip in deletedList)
                {
                    string justClipName = Path.GetFileName(currentClip);
                    sb.AppendFormat("<snapshot>{0}</snapshot>", justClipName);
                }
            }
            else
            {
                sb.AppendFormat("<!-- No snapshot deleted. -->");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Processes the registration of the given event registration.
        /// </summary>
        /// <remarks>To be overrided by subclass.</remarks>
        public override void ProcessEventRegistration(bool register)
        {
            // Adds the shared generic handler to each present media service's OnEventFired when
            // register is true, and removes it when false; null services are skipped. Each += adds
            // another subscription, so registration and removal must be paired.
            if (m_VideoInputManager != null)
            {
                if (register)
                {
                    ((IService)m_VideoInputManager).OnEventFired += this.m_GenericEventHandler;
                }
                else
                {
                    ((IService)m_VideoInputManager).OnEventFired -= this.m_GenericEventHandler;
                }
            }

            if (m_VideoOutputManager != null)
            {
                if (register)
                {
                    ((IService)m_VideoOutputManager).OnEventFired += this.m_GenericEventHandler;
                }
                else
                {
                    ((IService)m_VideoOutputManager).OnEventFired -= this.m_GenericEventHandler;
                }
            }

            if (m_AudioInputManager != null)
            {
                if (register)
                {
                    m_AudioInputManager.OnEventFired += this.m_GenericEventHandler;
                }
                else
                {
                    m_AudioInputManager.OnEventFired -= this.m_GenericEventHandler;
                }
            }

            if (m_AudioOutputManager != null)
            {
                if (register)
                {
                    ((IService)m_AudioOutputManager).OnEventFired += this.m_GenericEventHandler;
                }
                else
                {
                    ((IService)m_AudioOutputManager).OnEventFired -= this.m_GenericEventHandler;
                }
            }

            if (m_Recorder != null)
            {
                if (register)
                {
                    m_Recorder.OnEventFired += this.m_GenericEventHandler;
                }
                else
                {
                    m_Recorder.OnEventFired -= this.m_GenericEventHandler;
                }
            }

            if (m_SnapshotRecorder != null)
            {
                if (register)
                {
                    ((IService)m_SnapshotRecorder).OnEventFired += this.m_GenericEventHandler;
                }
                else
                {
                    ((IService)m_SnapshotRecorder).OnEventFired -= this.m_GenericEventHandler;
                }
            }

            if (m_JpegUploadService != null)
            {
                if (register)
                {
                    ((IService)m_JpegUploadService).OnEventFired += this.m_GenericEventHandler;
                }
                else
                {
                    ((IService)m_JpegUploadService).OnEventFired -= this.m_GenericEventHandler;
                }
            }

            if (m_DisplayManager != null)
            {
                if (register)
                {
                    ((IService)m_DisplayManager).OnEventFired += this.m_GenericEventHandler;
                }
                else
                {
                    ((IService)m_DisplayManager).OnEventFired -= this.m_GenericEventHandler;
                }
            }

            if (m_OnVifService != null)
            {
                if (register)
                {
                    // Removing a freshly wrapped delegate still works, because delegate removal
                    // compares target and method rather than delegate instances.
                    m_OnVifService.OnEventFired += new GenericEventHandler(m_GenericEventHandler);
                }
                else
                {
                    m_OnVifService.OnEventFired -= new GenericEventHandler(m_GenericEventHandler);
                }
            }
        }

        /// <summary>
        /// Method called when the subscribed event is fired by the EventManager.
        /// </summary>
        /// <param name="sender">A reference to the sender of this event.</param>
        /// <param name="topic">The event id as a string.</param>
        /// <param name="e">The event arguments as an object.</param>
        public override void OnEventFired(string sender, string topic, EventArgs e)
        {
            // The cast throws InvalidCastException for any EventArgs that is not EventManagerArgs.
            EventManagerArgs args = (EventManagerArgs)e;

            // Topics are compared without regard to case. Each known topic becomes a short XML or
            // text payload sent to HttpEventManager under its own browser event name, and unknown
            // topics are ignored.
            if (String.Compare(topic, "VideoInput/VideoSignal", true) == 0)
            {
                string content = string.Format("<signal state='{0}' standard='{1}' digitalformat='{2}'></signal>", args["state"], args["standard"], args["digitalformat"]);
                HttpEventManager.GetInstance().SendEvent(topic, "videosignal", content, e);
                return;
            }
            else if (String.Compare(topic, "VideoInput/MotionEvent", true) == 0)
            {
                // The placeholders are out of order on purpose: id comes from roi, level from
                // level, and the motion value is the content. For example, level 40, motion 1 and
                // roi 3 give <roi id='3' level='40'>1</roi>.
                string content = string.Format("<roi id='{2}' level='{0}'>{1}</roi>", args.Args["level"], args.Args["motion"], args.Args["roi"]);
                HttpEventManager.GetInstance().SendEvent(topic, "motionevent", content, e);
                return;
            }
            else if (String.Compare(topic, "Recorder/RecorderStateChanged", true) == 0)
            {
                // The state-change events send the state value as plain text rather than XML.
                HttpEventManager.GetInstance().SendEvent(topic, "edgerecorderstatechange", Convert.ToString(args.Args["state"]), e);
                return;
            }
            else if (String.Compare(topic, "VideoInput/RecordingStateChanged", true) == 0)
            {
                HttpEventManager.GetInstance().SendEvent(topic, "edgerecordingstatechange", Convert.ToString(args.Args["state"]), e);
                return;
            }
            else if (String.Compare(topic, "VideoOutput/ActiveConnStateChanged", true) == 0)
            {
                HttpEventManager.GetInstance().SendEvent(topic, "activeconnectionstatechange", Convert.ToString(args.Args["state"]), e);
                return;
            }
            else if (String.Compare(topic, "AudioInput/HdmiState", true) == 0)
            {
                // Fire event to browser
                HttpEventManager.GetInstance().SendEvent(topic, "audiohdmistatechange", Convert.ToString(args.Args["status"]), e);
                return;
            }
            else if (String.Compare(topic, "System/RecorderClipUpdated", true) == 0)
            {
                // The datetime attribute uses creationtime when the action is archived or created,
                // and removetime for any other action.
                string clippath = string.Format("<clip action='{0}' datetime='{1}'>{2}</clip>",
                args.Args[EventArgsNames.ActionArchive],
                Convert.ToString(args.Args[EventArgsNames.ActionArchive]) == "archived" || Convert.ToString(args.Args[EventArgsNames.ActionArchive]) == "created" ? args.Args["creationtime"] : args.Args["removetime"],
                args.Args["clip"]);
                HttpEventManager.GetInstance().SendEvent(topic, "edgerecordingclipupdated", clippath, e);

                return;
            }
            else if (String.Compare(topic, "Recorder/RecorderStatusChanged", true) == 0)
            {
                // The recorder's source, state and archive go into one status element.
                string content = string.Format("<status recorder='{0}' status='{1}' archive='{2}'/>", args["source"], args["state"], args["archive"]);
                HttpEventManager.GetInstance().SendEvent(topic, "recorderstatuschange", content, e);
                return;
            }
            else if (String.Compare(topic, "Recorder/RecorderArchiveChanged", true) == 0)
            {
                string content = string.Format("<archive recorder='{0}' path='{1}' size='{2}'></archive>",
                args["recordertype"], args["archive"], args["size"]);
                HttpEventManager.GetInstance().SendEvent(topic, "recorderarchivechange", content, e);
                return;
            }
            else if (String.Compare(topic, "Media/SelectTile", true) == 0)
            {
                // The content repeats both ids joined by '-'. For example, display 1 and tile 4
                // give 1-4.
                string content = string.Format("<selecttile displayid='{0}' tileid='{1}'>{0}-{1}</selecttile>", args["displayId"], args["tileId"]);
                HttpEventManager.GetInstance().SendEvent(topic, "selecttile", content, e);
                return;
            }
            else if (String.Compare(topic, "Media/ResumeDisplayOutputSnapshots", true) == 0)
            {
                // The output and countdown values are passed on unchanged.
                string content = string.Format("<resumedisplayoutputsnapshots output='{0}' countdown='{1}' />", args["output"], args["countdown"]);
                HttpEventManager.GetInstance().SendEvent(topic, "resumedisplayoutputsnapshots", content, e);
                return;
            }
            else if (String.Compare(topic, "tns1:RecordingHistory/Recording/State", true) == 0)
            {
                // IsRecording is converted through its text form, so True or true works and other
                // text throws FormatException.
                string content = string.Format(
                    @"<onvifrecordinghistorychanged recordingtoken='{0}' isrecording='{1}'></onvifrecordinghistorychanged>",
                    args["RecordingToken"], Convert.ToBoolean((args["IsRecording"]).ToString()));
                HttpEventManager.GetInstance().SendEvent(topic, "onvifrecordinghistorychanged", content, e);
                return;
            }
            else if (String.Compare(topic, "System/RecorderSnapshotUpdated", true) == 0)
            {
                // Same action and time rule as the clip update, naming the snapshot file instead.
                string clippath = string.Format("<snapshot action='{0}' datetime='{1}'>{2}</snapshot>",
                    args.Args[EventArgsNames.ActionArchive],
                    Convert.ToString(args.Args[EventArgsNames.ActionArchive]) == "archived" || Convert.ToString(args.Args[EventArgsNames.ActionArchive]) == "created" ? args.Args["creationtime"] : args.Args["removetime"],
                    args.Args["file"]);
                HttpEventManager.GetInstance().SendEvent(topic, "edgerecordingsnapshotupdated", clippath, e);
                return;
            }
        }

        /// <summary>
        /// Executes common configuration action for all configurable components.
        /// </summary>
        /// <param name="action">Configuration target's action.</param>
        /// <param name="context">Http context.</param>
        /// <returns>A valid configuration response.</returns>
        private string Execute(HttpContext context, HttpRequestArgs args, string action)
        {
            // Runs the action against every component family in a fixed order and concatenates the
            // answers. Each family returns an empty string when the request names none of its
            // components. Each family also runs its own transaction before the next one starts, so
            // the exclusion flags set on shared videoinput components only need to be right for
            // the family currently running.
            StringBuilder returning = new StringBuilder();

            returning.Append(this.ExecuteForVideoInput(context, args, action));
            returning.Append(this.ExecuteForVideoOutput(context, args, action));
            returning.Append(this.ExecuteForDisplayOutput(context, args, action));
            returning.Append(this.ExecuteForVideoPlayback(context, args, action));
            returning.Append(this.ExecuteForAudioInput(context, args, action));
            returning.Append(this.ExecuteForAudioOutput(context, args, action));
            returning.Append(this.ExecuteForRtspServer(context, args, action));
            returning.Append(this.ExecuteForRtspClientService(context, args, action));
            returning.Append(this.ExecuteForRecorder(context, args, action));
            returning.Append(this.ExecuteForSnapshotRecorder(context, args, action));
            returning.Append(this.ExecuteForJpegUpload(context, args, action));
            returning.Append(this.ExecuteForEncoderProfile(context, args, action));
            // For XML output, fragments from different families that refer to the same component
            // are merged by RegroupComponents.
            if (args.RequestOutputFormat == ResquestOutputFormat.xml)
            {
                return HttpComponent.RegroupComponents(returning.ToString());
            }
            else
            {
                return returning.ToString();
            }
        }

        /// <summary>
        /// Executes video input action.
        /// </summary>
        /// <param name="action">Configuration target's action.</param>
        /// <param name="context">Http context.</param>
        /// <returns>A valid configuration response.</returns>
        private string ExecuteForVideoInput(HttpContext a, HttpRequestArgs args, string action)
        {
            // Grab the components in the request
            List<HttpComponent> components = args.HttpComponentList;

            HttpTransaction transaction = null;

            foreach (HttpComponent component in components)
            {
                // Component names are matched by prefix without regard to case.
                if (component.Name.StartsWith("videoinput", true, CultureInfo.InvariantCulture) ||
                    component.Name.StartsWith("inputhwctrl_", true, CultureInfo.InvariantCulture) ||
                    component.Name.StartsWith("videoinputmanager", true, CultureInfo.InvariantCulture))
                {
                    // Video input sub-components are split between this family and the recorder
                    // families.
                    IEnumerator<HttpComponent> componentEnumerator = component.GetSubComponentsEnumerator();

                    var hasRootComponentAttributes = false;
                    var hasSubComponents = false;
                    // Attributes on the component itself make it eligible even with no eligible
                    // sub-components.
                    if (component.GetAttributeCount() > 0)
                    {
                        component.ExcludeAttributesFromTransaction = false;
                        hasRootComponentAttributes = true;
                    }
                    while (componentEnumerator.MoveNext())
                    {
                        // Sub-components named recording* or snapshot* belong to the recorder
                        // families and are excluded here; any other sub-component is included and
                        // marks the component for enlistment. These name tests are case-sensitive.
                        if (componentEnumerator.Current.Name.StartsWith("recording")
                            || componentEnumerator.Current.Name.StartsWith("recordingalarm")
                            || componentEnumerator.Current.Name.StartsWith("snapshot"))
                        {
                            componentEnumerator.Current.ExcludeFromTransaction = true;
                        }
                        else
                        {
                            componentEnumerator.Current.ExcludeFromTransaction = false;
                            hasSubComponents = true;
                        }
                    }
                    // A video input that carries only recording or snapshot parts is not enlisted
                    // here.
                    if (hasSubComponents || hasRootComponentAttributes)
                    {
                        // The service is checked only once there is something to send it, so an
                        // absent service fails only requests that need it.
                        ValidateService((IService)this.m_VideoInputManager);
                        if (transaction == null)
                        {
                            transaction = new HttpTransaction(args);
                        }

                        transaction.Enlist(component);
                    }
                }
            }

            // All enlisted components are applied through one call on the video input manager.
            if (transaction != null)
            {
                return this.ExecuteTransactionalConfigurationAction(transaction, action, (IService)this.m_VideoInputManager);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Executes video output action.
        /// </summary>
        /// <param name="action">Configuration target's action.</param>
        /// <param name="context">Http context.</param>
        /// <returns>A valid configuration response.</returns>
        private string ExecuteForVideoOutput(HttpContext a, HttpRequestArgs args, string action)
        {
            // Grab the components in the request
            List<HttpComponent> components = args.HttpComponentList;

            HttpTransaction transaction = null;

            foreach (HttpComponent component in components)
            {
                // The first match checks that the service exists, throwing if not, and creates the
                // single transaction. Later matches are enlisted into that same transaction.
                if (component.Name.StartsWith("videooutput", true, CultureInfo.InvariantCulture)
                    || component.Name.StartsWith("videooutputmanager", true, CultureInfo.InvariantCulture))
                {
                    // Make sure the needed service is present
                    ValidateService((IService)this.m_VideoOutputManager);
                    if (transaction == null)
                    {
                        transaction = new HttpTransaction(args);
                    }

                    transaction.Enlist(component);
                }
            }

            if (transaction != null)
            {
                return this.ExecuteTransactionalConfigurationAction(transaction, action, (IService)this.m_VideoOutputManager);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Executes video playback action.
        /// </summary>
        /// <param name="action">Configuration target's action.</param>
        /// <param name="context">Http context.</param>
        /// <returns>A valid configuration response.</returns>
        private string ExecuteForVideoPlayback(HttpContext a, HttpRequestArgs args, string action)
        {
            // Grab the components in the request
            List<HttpComponent> components = args.HttpComponentList;

            HttpTransaction transaction = null;

            foreach (HttpComponent component in components)
            {
                // Video playback components follow the same one-transaction pattern.
                if (component.Name.StartsWith("videoplayback", true, CultureInfo.InvariantCulture))
                {
                    // Make sure the needed service is present
                    ValidateService((IService)this.m_VideoPlaybackManager);
                    if (transaction == null)
                    {
                        transaction = new HttpTransaction(args);
                    }

                    transaction.Enlist(component);
                }
            }

            if (transaction != null)
            {
                return this.ExecuteTransactionalConfigurationAction(transaction, action, (IService)this.m_VideoPlaybackManager);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Executes audio input action.
        /// </summary>
        /// <param name="action">Configuration target's action.</param>
        /// <param name="context">Http context.</param>
        /// <returns>A valid configuration response.</returns>
        private string ExecuteForAudioInput(HttpContext a, HttpRequestArgs args, string action)
        {
            // Grab the components in the request
            List<HttpComponent> components = args.HttpComponentList;

            HttpTransaction transaction = null;

            foreach (HttpComponent component in components)
            {
                // Audio input components go to the audio input manager in one transaction.
                if (component.Name.StartsWith("audioinput", true, CultureInfo.InvariantCulture))
                {
                    // Make sure the needed service is present
                    this.ValidateService(m_AudioInputManager);
                    if (transaction == null)
                    {
                        transaction = new HttpTransaction(args);
                    }

                    transaction.Enlist(component);
                }
            }

            if (transaction != null)
            {
                return this.ExecuteTransactionalConfigurationAction(transaction, action, this.m_AudioInputManager);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Executes audio output action.
        /// </summary>
        /// <param name="action">Configuration target's action.</param>
        /// <param name="context">Http context.</param>
        /// <returns>A valid configuration response.</returns>
        private string ExecuteForAudioOutput(HttpContext a, HttpRequestArgs args, string action)
        {
            // Grab the components in the request
            List<HttpComponent> components = args.HttpComponentList;

            HttpTransaction transaction = null;

            foreach (HttpComponent component in components)
            {
                if (component.Name.StartsWith("audiooutput", true, CultureInfo.InvariantCulture))
                {
                    // Make sure there is a decoder to handle audio out
                    bool? audio_available = ProductManager.GetInstance().IsFeatureSupported("audio.decoder");
                    // Without the audio decoder feature, the early return drops every audio output
                    // component in the request, including any already enlisted.
                    if (!audio_available.GetValueOrDefault())
                    {
                        return string.Empty;
                    }

                    // Make sure the needed service is present
                    this.ValidateService((IService)this.m_AudioOutputManager);
                    if (transaction == null)
                    {
                        transaction = new HttpTransaction(args);
                    }

                    transaction.Enlist(component);
                }
            }

            if (transaction != null)
            {
                return this.ExecuteTransactionalConfigurationAction(transaction, action, (IService)this.m_AudioOutputManager);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Executes rtsp server action.
        /// </summary>
        /// <param name="action">Configuration target's action.</param>
        /// <param name="context">Http context.</param>
        /// <returns>A valid configuration response.</returns>
        private string ExecuteForRtspServer(HttpContext a, HttpRequestArgs args, string action)
        {
            // Grab the components in the request
            List<HttpComponent> components = args.HttpComponentList;

            HttpTransaction transaction = null;

            foreach (HttpComponent component in components)
            {
                // RTSP server components go to the RTSP server service.
                if (component.Name.StartsWith("rtspserver", true, CultureInfo.InvariantCulture))
                {
                    // Make sure the needed service is present
                    this.ValidateService((IService)m_RtspServer);
                    if (transaction == null)
                    {
                        transaction = new HttpTransaction(args);
                    }

                    transaction.Enlist(component);
                }
            }

            if (transaction != null)
            {
                return this.ExecuteTransactionalConfigurationAction(transaction, action, (IService)this.m_RtspServer);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Executes rtsp client action.
        /// </summary>
        /// <param name="action">Configuration target's action.</param>
        /// <param name="context">Http context.</param>
        /// <returns>A valid configuration response.</returns>
        private string ExecuteForRtspClientService(HttpContext a, HttpRequestArgs args, string action)
        {
            // Grab the components in the request
            List<HttpComponent> components = args.HttpComponentList;

            HttpTransaction transaction = null;

            foreach (HttpComponent component in components)
            {
                // RTSP client components go to the RTSP client service, kept as a plain IService.
                if (component.Name.StartsWith("rtspclientservice", true, CultureInfo.InvariantCulture))
                {
                    // Make sure the needed service is present
                    this.ValidateService(this.m_RtspClientService);
                    if (transaction == null)
                    {
                        transaction = new HttpTransaction(args);
                    }

                    transaction.Enlist(component);
                }
            }

            if (transaction != null)
            {
                return this.ExecuteTransactionalConfigurationAction(transaction, action, this.m_RtspClientService);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Executes recorder action.
        /// </summary>
        /// <param name="action">Configuration target's action.</param>
        /// <param name="context">Http context.</param>
        /// <returns>A valid configuration response.</returns>
        private string ExecuteForRecorder(HttpContext a, HttpRequestArgs args, string action)
        {
            // Grab the components in the request
            List<HttpComponent> components = args.HttpComponentList;

            HttpTransaction transaction = null;

            foreach (HttpComponent component in components)
            {
                // Recorder components are enlisted whole. Video input components are enlisted only
                // for their recording parts, as handled below.
                if (component.Name.StartsWith("recorder", true, CultureInfo.InvariantCulture))
                {
                    // Make sure there is a recorder
                    bool? recorder_available = ProductManager.GetInstance().IsFeatureSupported("video.recorder");
                    if (!recorder_available.GetValueOrDefault())
                    {
                        return string.Empty;
                    }
                    // Make sure the needed service is present
                    this.ValidateService(m_Recorder);
                    if (transaction == null)
                    {
                        transaction = new HttpTransaction(args);
                    }

                    transaction.Enlist(component);
                }
                else if (component.Name.StartsWith("videoinput", true, CultureInfo.InvariantCulture))
                {
                    // For video inputs, only recording* sub-components are included and the root's
                    // own attributes are excluded, so the recorder sees just its part of the
                    // input.
                    IEnumerator<HttpComponent> componentEnumerator = component.GetSubComponentsEnumerator();
                    bool found = false;
                    while (componentEnumerator.MoveNext())
                    {
                        // find recording* and enlist it
                        if (componentEnumerator.Current.Name.StartsWith("recording") || componentEnumerator.Current.Name.StartsWith("recordingalarm"))
                        {
                            // Setting ExcludeAttributesFromTransaction here overrides what
                            // ExecuteForVideoInput may have set; that family has already run its
                            // transaction.
                            found = true;
                            component.ExcludeAttributesFromTransaction = true;
                            componentEnumerator.Current.ExcludeFromTransaction = false;
                        }
                        else
                        {
                            componentEnumerator.Current.ExcludeFromTransaction = true;
                        }
                    }

                    // Inputs without recording parts are left out of this transaction.
                    if (found)
                    {
                        // Make sure there is a recorder
                        bool? recorder_available = ProductManager.GetInstance().IsFeatureSupported("video.recorder");
                        // The feature check sits inside the loop, so a missing recorder returns at
                        // the first recording-related component and drops the whole family.
                        if (!recorder_available.GetValueOrDefault())
                        {
                            return string.Empty;
                        }
                        // Make sure the needed service is present
                        this.ValidateService(m_Recorder);
                        if (transaction == null)
                        {
                            transaction = new HttpTransaction(args);
                        }

                        transaction.Enlist(component);
                    }
                }
            }

            if (transaction != null)
            {
                // Recorder and recording parts of video inputs go through one transaction on the
                // recorder.
                return this.ExecuteTransactionalConfigurationAction(transaction, action, this.m_Recorder);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Executes snapshot recorder action.
        /// </summary>
        /// <param name="action">Configuration target's action.</param>
        /// <param name="context">Http context.</param>
        /// <returns>A valid configuration response.</returns>
        private string ExecuteForSnapshotRecorder(HttpContext a, HttpRequestArgs args, string action)
        {
            // Grab the components in the request
            List<HttpComponent> components = args.HttpComponentList;

            HttpTransaction transaction = null;

            foreach (HttpComponent component in components)
            {
                // Mirrors the recorder family, but for snapshotrecorder components and snapshot*
                // parts of video inputs.
                if (component.Name.StartsWith("snapshotrecorder", true, CultureInfo.InvariantCulture))
                {
                    // Make sure there is a snapshot recorder
                    bool? snapshot_recorder_available = ProductManager.GetInstance().IsFeatureSupported("snapshot.recorder");
                    if (!snapshot_recorder_available.GetValueOrDefault())
                    {
                        return string.Empty;
                    }
                    // Make sure the needed service is present
                    this.ValidateService((IService)m_SnapshotRecorder);
                    if (transaction == null)
                    {
                        transaction = new HttpTransaction(args);
                    }

                    transaction.Enlist(component);
                }
                else if (component.Name.StartsWith("videoinput", true, CultureInfo.InvariantCulture))
                {
                    IEnumerator<HttpComponent> componentEnumerator = component.GetSubComponentsEnumerator();
                    bool found = false;
                    while (componentEnumerator.MoveNext())
                    {
                        // find snapshot* and enlist it
                        if (componentEnumerator.Current.Name.StartsWith("snapshot"))
                        {
                            // The root's attributes are excluded so that only the snapshot
                            // settings reach the snapshot recorder.
                            found = true;
                            component.ExcludeAttributesFromTransaction = true;
                            componentEnumerator.Current.ExcludeFromTransaction = false;
                        }
                        else
                        {
                            componentEnumerator.Current.ExcludeFromTransaction = true;
                        }
                    }

                    // Inputs without snapshot parts are skipped; the feature check returns early
                    // and drops the family when snapshot.recorder is missing.
                    if (found)
                    {
                        // Make sure there is a snapshot recorder
                        bool? snapshot_recorder_available = ProductManager.GetInstance().IsFeatureSupported("snapshot.recorder");
                        if (!snapshot_recorder_available.GetValueOrDefault())
                        {
                            return string.Empty;
                        }
                        // Make sure the needed service is present
                        this.ValidateService((IService)m_SnapshotRecorder);
                        if (transaction == null)
                        {
                            transaction = new HttpTransaction(args);
                        }

                        transaction.Enlist(component);
                    }
                }

            }

            if (transaction != null)
            {
                return this.ExecuteTransactionalConfigurationAction(transaction, action, (IService)this.m_SnapshotRecorder);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Executes Jpeg upload action.
        /// </summary>
        /// <param name="action">Configuration target's action.</param>
        /// <param name="context">Http context.</param>
        /// <returns>A valid configuration response.</returns>
        private string ExecuteForJpegUpload(HttpContext a, HttpRequestArgs args, string action)
        {
            // Grab the components in the request
            List<HttpComponent> components = args.HttpComponentList;

            HttpTransaction transaction = null;

            foreach (HttpComponent component in components)
            {
                // JPEG upload components need the jpeg.upload feature. Without it, the early
                // return drops them all.
                if (component.Name.StartsWith("jpegupload", true, CultureInfo.InvariantCulture))
                {
                    // Make sure there is available headroom to handle JPEG uploads
                    bool? jpeg_upload_available = ProductManager.GetInstance().IsFeatureSupported("jpeg.upload");
                    if (!jpeg_upload_available.GetValueOrDefault())
                    {
                        return string.Empty;
                    }
                    // Make sure the needed service is present
                    this.ValidateService((IService)this.m_JpegUploadService);
                    if (transaction == null)
                    {
                        transaction = new HttpTransaction(args);
                    }

                    transaction.Enlist(component);
                }
            }

            if (transaction != null)
            {
                return this.ExecuteTransactionalConfigurationAction(transaction, action, (IService)this.m_JpegUploadService);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Executes encoder profile action.
        /// </summary>
        /// <param name="action">Configuration target's action.</param>
        /// <param name="context">Http context.</param>
        /// <returns>A valid configuration response.</returns>
        private string ExecuteForEncoderProfile(HttpContext a, HttpRequestArgs args, string action)
        {
            // Grab the components in the request
            List<HttpComponent> components = args.HttpComponentList;

            HttpTransaction transaction = null;

            foreach (HttpComponent component in components)
            {
                // Encoder profile components are handled by the video input manager, not by a
                // service of their own.
                if (component.Name.StartsWith("encoderprofile", true, CultureInfo.InvariantCulture))
                {
                    // Make sure the needed service is present
                    this.ValidateService((IService)m_VideoInputManager);
                    if (transaction == null)
                    {
                        transaction = new HttpTransaction(args);
                    }

                    transaction.Enlist(component);
                }
            }

            if (transaction != null)
            {
                return this.ExecuteTransactionalConfigurationAction(transaction, action, (IService)this.m_VideoInputManager);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Executes display output action.
        /// </summary>
        /// <param name="action">Configuration target's action.</param>
        /// <param name="context">Http context.</param>
        /// <returns>A valid configuration response.</returns>
        private string ExecuteForDisplayOutput(HttpContext a, HttpRequestArgs args, string action)
        {
            // Grab the components in the request
            List<HttpComponent> components = args.HttpComponentList;

            HttpTransaction transaction = null;

            foreach (HttpComponent component in components)
            {
                // Display output, view, osd and data source components all go to the display
                // manager in one transaction.
                if (component.Name.StartsWith("displayoutputmanager", true, CultureInfo.InvariantCulture)
                    || component.Name.StartsWith("displayoutput", true, CultureInfo.InvariantCulture)
                    || component.Name.StartsWith("view", true, CultureInfo.InvariantCulture)
                    || component.Name.StartsWith("osd", true, CultureInfo.InvariantCulture)
                    || component.Name.StartsWith("datasource", true, CultureInfo.InvariantCulture))
                {
                    // Make sure the needed service is present
                    ValidateService((IService)this.m_DisplayManager);
                    if (transaction == null)
                    {
                        transaction = new HttpTransaction(args);
                    }

                    transaction.Enlist(component);
                }
            }

            if (transaction != null)
            {
                return this.ExecuteTransactionalConfigurationAction(transaction, action, (IService)this.m_DisplayManager);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Two providers under httpserver: the first lists the active-connection element, whose
        /// value is collected on demand, and the second (flag true) lists per-client details.
        /// </summary>
        public System.Collections.Generic.IEnumerator<StatisticAttribute> GetStatisticProviders()
        {
            return new List<StatisticAttribute>() {
            new StatisticAttribute("httpserver", () => { return this.HttpMediaServiceStatistics; }),
            new StatisticAttribute("httpserver", true , () => { return this.HttpMediaServiceStatistics2; })
            }.GetEnumerator();
        }

        /// <summary>
        /// Only the active-connection element is answered; any other name gets an empty string.
        /// </summary>
        public object StatisticDataCollector(StatisticElement element)
        {
            if (element.Name == "httpserver/services/media/mjpeg/active.connection")
            {
                return GetMjpegActiveConnection();
            }
            return string.Empty;
        }

        /// <summary>
        /// One element whose value comes from StatisticDataCollector at collection time, so it
        /// reflects the current client count.
        /// </summary>
        [StatisticAttribute("httpserver")]
        public List<StatisticElement> HttpMediaServiceStatistics
        {
            get
            {
                List<StatisticElement> result = new List<StatisticElement>();

                var del = new StatisticDataCollectorDelegate(StatisticDataCollector);

                result.Add(new StatisticElement("httpserver/services/media/mjpeg/active.connection", del, false, true));
                return result;
            }
        }
        /// <summary>
        /// Per-client MJPEG details taken from a copy of the shared list.
        /// </summary>
        [StatisticAttribute("httpserver", true)]
        public List<StatisticElement> HttpMediaServiceStatistics2
        {
            get
            {
                List<StatisticElement> stats = new List<StatisticElement>();
                StatisticElement stat;
                // The copy is taken under the lock, so iteration below does not hold it.
                var mjpegStats = GetMjpegClientList();

                if (mjpegStats.Length > 0)
                {
                    // Clients are numbered from 1 in list order. For example, two clients give
                    // id.1 and id.2, each with ip, start.time and input entries. The numbers shift
                    // when an earlier client disconnects.
                    int instance = 1;
                    foreach (var client in mjpegStats)
                    {
                        stats.Add(stat = new StatisticElement("httpserver/services/media/mjpeg/client/id." + instance.ToString() + "/ip", false, true));
                        stat.Value = client.IP;

                        stats.Add(stat = new StatisticElement("httpserver/services/media/mjpeg/client/id." + instance.ToString() + "/start.time", false, true));
                        // The time format uses dots between hours, minutes and seconds.
                        stat.Value = client.StartDate.ToString(@"yyyy-MM-ddTHH.mm.ss");

                        stats.Add(stat = new StatisticElement("httpserver/services/media/mjpeg/client/id." + instance.ToString() + "/input", false, true));
                        stat.Value = client.Source;

                        instance++;
                    }

                }
                return stats;
            }
        }

        /// <summary>
        /// Request to query if a particular configuration component is supported by the component.
        /// </summary>
        /// <param name="name">Configuration component's name.</param>
        /// <returns>Boolean result indicating if the configuration component is supported.</returns>
        public override bool IsConfigurationComponentSupported(string name)
        {
            // A name is unsupported only when it equals, ignoring case, one of the listed names
            // and the matching service is null. Every other name, including unknown ones, is
            // reported as supported.
            if (String.Compare(name, "audioinput", true) == 0 && (m_AudioInputManager == null))
            {
                return false;
            }
            if (String.Compare(name, "audiooutput", true) == 0 && (m_AudioOutputManager == null))
            {
                return false;
            }
            if (String.Compare(name, "videoinput", true) == 0 && (m_VideoInputManager == null))
            {
                return false;
            }
            if (String.Compare(name, "videoinputmanager", true) == 0 && (m_VideoInputManager == null))
            {
                return false;
            }
            if (String.Compare(name, "videooutput", true) == 0 && (m_VideoOutputManager == null))
            {
                return false;
            }
            if (String.Compare(name, "videooutputmanager", true) == 0 && (m_VideoOutputManager == null))
            {
                return false;
            }
            if (String.Compare(name, "videoplayback", true) == 0 && (m_VideoPlaybackManager == null))
            {
                return false;
            }
            if (String.Compare(name, "rtspserver", true) == 0 && (m_RtspServer == null))
            {
                return false;
            }
            if (String.Compare(name, "rtspclientservice", true) == 0 && (m_RtspClientService == null))
            {
                return false;
            }
            if (String.Compare(name, "recorder", true) == 0 && (m_Recorder == null))
            {
                return false;
            }
            if (String.Compare(name, "snapshotrecorder", true) == 0 && (m_SnapshotRecorder == null))
            {
                return false;
            }
            if (String.Compare(name, "jpegupload", true) == 0 && (m_JpegUploadService == null))
            {
                return false;
            }
            if (String.Compare(name, "encoderprofile", true) == 0 && (m_VideoInputManager == null))
            {
                return false;
            }
            // The display manager service needs both the display manager and the UI controller.
            if (String.Compare(name, "displaymanagerservice", true) == 0)
            {
                if (m_DisplayManager == null)
                {
                    return false;
                }
                if (m_UIController == null)
                {
                    return false;
                }
            }
            if (String.Compare(name, "displayoutput", true) == 0 && (m_DisplayManager == null))
            {
                return false;
            }
            if (String.Compare(name, "view", true) == 0 && (m_DisplayManager == null))
            {
                return false;
            }
            if (String.Compare(name, "osd", true) == 0 && (m_DisplayManager == null))
            {
                return false;
            }
            if (String.Compare(name, "datasource", true) == 0 && (m_DisplayManager == null))
            {
                return false;
            }

            // Reached for names not listed above, and for listed names whose service is present.
            return true;
        }

        /// <summary>
        /// Native MJPEG session calls in Ion.Framework.Unmanaged.dll. Mjpeg opens and starts a
        /// session on the socket handle, and CleanupMjpegSession closes it. BodyBoundry is
        /// marshalled as an ANSI string by default.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr OpenHttpJpegClientSession(IntPtr handle, uint QueueFrameSize, uint FrameSize, uint PollingPeriod, string BodyBoundry);

        /// <summary>
        /// Streams frames from the JPEG source id over the session opened above.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool StartHttpJpegClientSession(IntPtr pInstance, uint SrcId);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void StopHttpJpegClientSession(IntPtr pInstance);

        /// <summary>
        /// Called at most once per opened instance, after which CleanupMjpegSession zeroes the
        /// stored pointer.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void CloseHttpJpegClientSession(IntPtr pInstance);

        /// <summary>
        /// Shared by all instances of this service. Within this class, additions, removals and the
        /// count and copy readers take s_MjpegLock.
        /// </summary>
        public static List<MJpegClientInfo> s_MjpegClientList = new List<MJpegClientInfo>();
        /// <summary>
        /// Lock object for s_MjpegClientList.
        /// </summary>
        public static object s_MjpegLock = new object();

        /// <summary>
        /// Counts clients whose Source equals the given name exactly, which is case-sensitive.
        /// </summary>
        public static int GetMjpegClientCount(string videoinput)
        {
            lock (s_MjpegLock)
            {
                return s_MjpegClientList.Where(c => c.Source == videoinput).Count();
            }
        }
        /// <summary>
        /// Total number of listed MJPEG clients, including any whose native open failed but that
        /// are not yet cleaned up.
        /// </summary>
        public static int GetMjpegActiveConnection()
        {
            lock (s_MjpegLock)
            {
                return s_MjpegClientList.Count;
            }
        }

        /// <summary>
        /// Returns an array copy, so callers can iterate without holding the lock.
        /// </summary>
        public static MJpegClientInfo[] GetMjpegClientList()
        {
            lock (s_MjpegLock)
            {
                return s_MjpegClientList.ToArray();
            }
        }

        /// <summary>
        /// Holds the lock while draining. CleanupMjpegSession takes the same lock again, which is
        /// allowed because Monitor locks are re-entrant on the same thread.
        /// </summary>
        public override void Shutdown()
        {
            lock (s_MjpegLock)
            {
                // Each cleanup removes the first client, so the loop ends once the list is empty.
                while (s_MjpegClientList.Count > 0)
                {
                    this.CleanupMjpegSession(s_MjpegClientList[0]);
                }
            }
        }

        /// <summary>
        /// Returns the parameter list for the component indicated by the request's target and transaction type.
        /// </summary>
        /// <param name="context">Http context.</param>
        /// <returns>A valid configuration response.</returns>
        public override string ParamList(HttpContext context, HttpRequestArgs args)
        {
            // ParamList, SetParams, ReloadParams and SaveParams differ only in the action constant
            // they pass to Execute.
            return this.Execute(context, args, HttpConfigurationTargetConstants.ParamList);
        }

        /// <summary>
        /// Sets the component's parameters indicated by the request's target and transaction type.
        /// </summary>
        /// <param name="context">Http context.</param>
        /// <returns>A valid configuration response.</returns>
        public override string SetParams(HttpContext context, HttpRequestArgs args)
        {
            // Applies the request's parameter values through each family's transaction.
            return this.Execute(context, args, HttpConfigurationTargetConstants.SetParams);
        }

        /// <summary>
        /// Triggers a reload the component's parameters indicated by the request's target and transaction type.
        /// </summary>
        /// <param name="context">Http context.</param>
        /// <returns>A valid configuration response.</returns>
        public override string ReloadParams(HttpContext context, HttpRequestArgs args)
        {
            // Asks each family's service to reload its parameters.
            return this.Execute(context, args, HttpConfigurationTargetConstants.ReloadParams);
        }

        /// <summary>
        /// Trigger a save (ie, persistence) of the component's parameters indicated by request's target and transaction type.
        /// </summary>
        /// <param name="context">Http context.</param>
        /// <returns>A valid configuration response.</returns>
        public override string SaveParams(HttpContext context, HttpRequestArgs args)
        {
            // Asks each family's service to persist its parameters.
            return this.Execute(context, args, HttpConfigurationTargetConstants.SaveParams);
        }

        /// <summary>
        /// Thrown by AddMediaLibraryFile's size check and caught there, where it becomes the
        /// libraryLimit error element.
        /// </summary>
        public class LibraryLimitException : Exception
        {
            public LibraryLimitException(string message)
                : base(message)
            {
            }
        }

        /// <summary>
        /// Thrown by AddMediaLibraryFile's dimension checks and caught there, where it becomes the
        /// imageTooBig error element.
        /// </summary>
        public class ImageTooBigException : Exception
        {
            public ImageTooBigException(string message)
                : base(message)
            {
            }
        }
    }
}
