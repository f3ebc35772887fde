/*
 * Serves one websocket connection in one of three modes, chosen by the handshake query string: it
 * streams subscribed events, pushes GPS positions, or receives a firmware image. OnOpen does the
 * admission work for a firmware upload: a size limit by board family, a role check, and a single
 * upload slot shared by all connections. OnMessage routes every incoming message to Events, Gps or
 * UpdateFirmware. Firmware bytes arrive as binary frames and are written into a Pipe, whose
 * reading end is handed to the system service's upgrade routine, which runs at the same time.
 * OnClose wakes the GPS loop, fails any unfinished upload stream and reopens the upload slot if
 * this connection claimed it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipelines;
using System.Security;
using System.Text;
using System.Threading;
using WebSocketSharp;
using WebSocketSharp.Server;
using WebSocketSharp.Net.WebSockets;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Core;
using Ion.Services.Core.Cellular;
using Ion.Services.Core.Common;
using Ion.Services.Web.Core;
using System.Threading.Tasks;



namespace Ion.Services.Web
{
    /// <summary>
    /// Each instance serves one connection, and its instance fields hold that connection's GPS and
    /// upload state; m_InProgress is static and shared by all instances.
    /// </summary>
    public class WebSocketSystemService : WebSocketBehavior
    {
        private static ILogger m_Logger = IonLogger.GetInstance();

        public static int s_MjpegActiveConnection = 0;
        public static List<MJpegClientInfo> s_MjpegClientList = new List<MJpegClientInfo>();

        /// <summary>
        /// Resolves the system service once per connection; the direct cast throws if the service
        /// registered under that name is of another type.
        /// </summary>
        public WebSocketSystemService()
        {
            m_SystemService = (SystemService) ServiceManager.GetInstance().GetService("SystemService");
        }

        /// <summary>
        /// Fixed route string; the mode is chosen by the query string appended to it, not by the
        /// path.
        /// </summary>
        public static string Path
        {
            get
            {
                return "/services/system.ion";
            }
        }

        /// <summary>
        /// The query string belongs to the connection's handshake, so every message on one
        /// connection takes the same branch. "sel" is tested before "action", comparisons ignore
        /// case (sel=GPS selects Gps), and a message matching none of the three values is ignored.
        /// </summary>
        protected override void OnMessage(MessageEventArgs e)
        {
            var selection = Context.QueryString["sel"];
            var action = Context.QueryString["action"];

            if (selection != null && string.Compare(selection, "events", true) == 0)
            {
                Events();
                return;
            }

            if (selection != null && string.Compare(selection, "gps", true) == 0)
            {
                Gps();
                return;
            }
            
            if (action != null && string.Compare(action, "updatefirmware", true) == 0)
            {
                UpdateFirmware(e);
                return;
            }
        }

        /// <summary>
        /// m_IsExiting is set before the GPS event is signalled so the woken Gps loop sees the flag
        /// and leaves. An unfinished upload stream is completed with an error, so the upgrade
        /// reader stops waiting for data; after a completed upload the stream is already null and
        /// this step does nothing.
        /// </summary>
        protected override void OnClose(CloseEventArgs e)
        {
            m_IsExiting = true;
            CloseUpdateFileStream(false);
            m_GpsNewDataResetEvent.Set();
            // Only the connection that reset the shared slot in OnOpen sets it again, so a refused
            // second uploader cannot reopen the slot while the first upload is still running.
            if (m_GotResetEvent)
            {
                m_GotResetEvent = false;
                m_InProgress.Set();
            }
        }

        /// <summary>
        /// Events and GPS connections need no setup here. A firmware connection gets its size
        /// limit, has its role checked and claims the single upload slot; a refusal is sent as
        /// error text and then thrown, which rejects the connection.
        /// </summary>
        protected override void OnOpen()
        {
            var context = Context as IonWebSocketContext;
            var selection = Context.QueryString["sel"];
            var action = Context.QueryString["action"];

            if (selection != null && string.Compare(selection, "events", true) == 0)
            {
                return;
            }

            if (selection != null && string.Compare(selection, "gps", true) == 0)
            {
                return;
            }
            
            if (action != null && string.Compare(action, "updatefirmware", true) == 0)
            {
                // Families not listed keep the 68 MiB default from the field initialiser; for
                // example, a GiantOrca board allows 150 * 1024 * 1024 = 157,286,400 bytes.
                var boardFamily = BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.ION_BOARD_Default);
                if (boardFamily == BoardInfoBoardFamily.ION_BOARD_FAMILY_SiennaNano)
                    m_MaxIofFileSize = m_MaxIofFileSize = 1024 * 1024 * 1024;
                else if (boardFamily == BoardInfoBoardFamily.ION_BOARD_FAMILY_GreenhillP2020)
                    m_MaxIofFileSize = m_MaxIofFileSize = 80 * 1024 * 1024;
                else if (boardFamily == BoardInfoBoardFamily.ION_BOARD_FAMILY_GiantOrca)
                    m_MaxIofFileSize = m_MaxIofFileSize = 150 * 1024 * 1024;
                else if (boardFamily == BoardInfoBoardFamily.ION_BOARD_FAMILY_SiennaE)
                    m_MaxIofFileSize = m_MaxIofFileSize = 1024 * 1024 * 1024;

                IonRole l_RequiredRole;
                // A board whose type is UIC_Off needs the Administrator role; any other board type
                // needs the System role.
                if(BoardInfoWrapper.GetBoardType(BoardInfoBoard.ION_BOARD_SelfBoard) == BoardInfoBoardType.ION_BOARD_TYPE_UIC_Off)
                    l_RequiredRole = IonRole.Administrator;
                else
                    l_RequiredRole = IonRole.System;

                if (!(context.Principal as IonPrincipal).IsInRole((int)l_RequiredRole))
                {
                    context.WebSocket.Send("!E_NOT_AUTHORIZED");
                    throw new SecurityException(StringTable.Load("E_NOT_AUTHORIZED"));
                }
                
                // We want to prevent update if already in progress.
                lock (m_InProgress)
                {
                    // WaitOne(0) does not block: it returns false at once when another connection
                    // has already reset the slot. The lock makes this test and the Reset below one
                    // step, so two connections opening together cannot both pass.
                    if(!m_InProgress.WaitOne(0))
                    {
                        m_Logger.Log(TraceModule.IONM, TraceLevel.Warning, "WebSocket firmware update already in progress");
                        context.WebSocket.Send("!E_ALREADY_IN_PROGRESS");
                        throw new SecurityException(StringTable.Load("E_INVALID_ARGUMENT"));
                    }
                    m_InProgress.Reset();
                }
                // This marks the connection that passed the check, so only it sets m_InProgress
                // again on close.
                m_GotResetEvent = true;
                return;
            }
            
        }

        /// <summary>
        /// Registers the connection with the event manager, applies the subscriptions from the
        /// query string, and for a new connection hands control to the dispatcher. Errors are
        /// logged and rethrown.
        /// </summary>
        private void Events()
        {
            bool isNewConnection = true;
            var context = Context as IonWebSocketContext;
            HttpEventManagerEntry dispatcher = null;
            try
            {
                if (context == null)
                {
                    return;
                }

                if (context.EventDispatcher == null)
                {
                    context.EventDispatcher = new WebSocketEventDispatcher();
                }

                // An "id" must name a connection the manager already knows, otherwise the request
                // is rejected; such a request only edits subscriptions.
                var idString = context.QueryString["id"];
                if (idString != null)
                {
                    if (!HttpEventManager.GetInstance().IsHttpConnectionExist(Convert.ToInt32(idString)))
                    {
                        m_Logger.Log(TraceModule.IONWEB, TraceLevel.Debug, "IsHttpConnectionExist");
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }
                    isNewConnection = false;
                }

                // The heartbeat is given in seconds and stored in milliseconds, so heartbeat=5
                // becomes 5000. A missing value leaves -1, zero or less leaves the dispatcher's
                // own setting, and a non-numeric value is rejected.
                int heartbeat = -1;

                if (context.QueryString["heartbeat"] != null && !int.TryParse(context.QueryString["heartbeat"], out heartbeat))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);

                }

                // Every query key that starts with "subs" (subs1, subs2, and so on) is one
                // subscription.
                var subsColl = new List<string>();
                var queryKeys = new List<string>(context.QueryString.AllKeys);
                queryKeys.ForEach((key) => { if (key.StartsWith("subs")) subsColl.Add(key); });

                dispatcher = HttpEventManager.GetInstance().Register(context, context.QueryString, idString);

                if (heartbeat > 0)
                {
                    dispatcher.Heartbeat = heartbeat * 1000;
                }

                foreach (var sub in subsColl)
                {
                    // The value is split on both ':' and '=', so "alarm:2=on" gives ["alarm", "2",
                    // "on"]: event name, source and switch. Fewer than three parts is rejected.
                    var eventSourceValues = context.QueryString[sub].Split(new char[] { ':', '=' });

                    if (eventSourceValues.Length < 3)
                    {
                        Console.WriteLine("IsHttpConnectionExist");
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }

                    string eventName = eventSourceValues[0].ToLower();
                    HttpEventInfo eventInfo = HttpAttributeInfoManager.GetInstance().GetEventInfo(eventName);

                    // An unknown event name is logged and skipped instead of failing the whole
                    // request.
                    if (eventInfo == null)
                    {
                        m_Logger.Log(TraceModule.IONWEB, TraceLevel.Info,
                                                "Subscription to an unknown event: {0}.", eventName);
                        continue;
                    }

                    // The source of a multi-board event always gets two colon-separated parts:
                    // ["alarm","1","2","on"] becomes ["alarm","1:2","on"], and ["alarm","2","on"]
                    // becomes ["alarm","2:0","on"].
                    if (eventInfo.IsMultiBoard)
                    {
                        if (eventSourceValues.Length == 4)
                            eventSourceValues = new string[] { eventSourceValues[0], eventSourceValues[1] + ":" + eventSourceValues[2], eventSourceValues[3] };
                        else
                            if (eventSourceValues.Length == 3)
                                eventSourceValues = new string[] { eventSourceValues[0], eventSourceValues[1] + ":0", eventSourceValues[2] };

                    }

                    bool bAddSource = true;
                    // The switch must be "on" or "off" in any case; "on" adds the source to the
                    // dispatcher's topics and "off" removes it.
                    if (String.Compare(eventSourceValues[2], "on", true) != 0 &&
                        String.Compare(eventSourceValues[2], "off", true) != 0)
                    {
                        m_Logger.Log(TraceModule.IONWEB, TraceLevel.Debug, "String.Compare(eventSourceValues[1]");
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }
                    if (String.Compare(eventSourceValues[2], "off", true) == 0)
                    {
                        bAddSource = false;
                    }

                    if (bAddSource)
                    {
                        dispatcher.AddTopicSource(eventInfo, eventSourceValues[1]);
                    }
                    else
                    {
                        dispatcher.RemoveTopicSource(eventInfo, eventSourceValues[1]);
                    }
                }


                // Only a new connection runs DispatchEvent; a request carrying an id has only
                // changed the subscriptions of the existing connection.
                if (dispatcher != null && isNewConnection)
                {
                    dispatcher.DispatchEvent();
                    m_Logger.Log(TraceModule.IONWEB, TraceLevel.Info,
                                "Event dispatcher for topics: {0} will be closed.", dispatcher.TopicList);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IONWEB, TraceLevel.Error,
                            "Error during processing the Events request: " + ex.Message + " Inner Exception: " +
                            (ex.InnerException != null ? ex.InnerException.Message : ""));
                throw;
            }
            finally
            {
                // Unregister runs whether the try block ends normally or by exception, but only
                // when Register returned a dispatcher.
                if (dispatcher != null)
                {
                    HttpEventManager.GetInstance().Unregister(dispatcher);
                    m_Logger.Log(TraceModule.IONWEB, TraceLevel.Info,
                                "Event dispatcher for topics: {0} cleaned up.", dispatcher.TopicList);
                }
            }
        }
        /// <summary>
        /// Sends a track point each time a new GPS position arrives. It stops when the connection
        /// closes, the socket is no longer alive, or waiting or sending fails. The wait has a 10 s
        /// timeout, so the loop checks m_IsExiting again even when no position comes.
        /// </summary>
        private void Gps()
        {
            var context = Context as IonWebSocketContext;
            try
            {
                if (context == null)
                {
                    return;
                }

                if (context.EventDispatcher == null)
                {
                    context.EventDispatcher = new WebSocketEventDispatcher();
                }

                // The handler only stores the position and signals the event; sending happens in
                // this loop.
                GpsManager.GetInstance().OnNewGpsPosition += HttpSystemService_OnNewGpsPosition;
                while (!m_IsExiting)
                {
                    try
                    {
                        // The event starts signalled, so the first pass goes through at once; with
                        // no position stored yet, nothing is sent.
                        if (m_GpsNewDataResetEvent.WaitOne(10 * 1000))
                        {
                            if (context.WebSocket.IsAlive == false || m_IsExiting == true)
                            {
                                break;
                            }

                            if (m_LastGpsPosition != null)
                            {
                                // Builds a GPX-style trkpt fragment holding latitude, longitude, a
                                // time formatted with a literal Z suffix, heading as magvar, and
                                // an extension block; ticks carries the same timestamp as a raw
                                // tick count.
                                StringBuilder sb = new StringBuilder();
                                sb.AppendFormat("<trkpt lat='{0}' lon='{1}'>\r\n", m_LastGpsPosition.Latitude,
                                    m_LastGpsPosition.Longitude);
                                sb.AppendFormat("<time>{0}</time>\r\n",
                                    m_LastGpsPosition.Timestamp.ToString("yyyy-MM-ddTHH:mm:ssZ"));
                                sb.AppendFormat("<magvar>{0}</magvar>\r\n", m_LastGpsPosition.Heading);
                                sb.AppendFormat("<extension>\r\n" +
                                                "<speed>{0}</speed>\r\n" +
                                                "<acc>{1}</acc>\r\n" +
                                                "<status>{2}</status>\r\n" +
                                                "<ticks>{3}</ticks>\r\n" +
                                                "<accuracy>{4}</accuracy>\r\n" +
                                                "</extension>\r\n",
                                    m_LastGpsPosition.Speed,
                                    m_LastGpsPosition.Acceleration,
                                    m_LastGpsPosition.Status,
                                    m_LastGpsPosition.Timestamp.Ticks,
                                    m_LastGpsPosition.Accuracy
                                    );
                                sb.AppendFormat("</trkpt>");
                                context.WebSocket.Send(sb.ToString());
                            }

                        }
                        // Reset after every pass, whether it timed out or sent, so the next
                        // WaitOne waits for a newer position.
                        m_GpsNewDataResetEvent.Reset();
                    }
                    catch
                    {
                        // Any failure while waiting or sending ends the loop without propagating.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IONWEB, TraceLevel.Error,
                            "Error during processing the Events request: " + ex.Message + " Inner Exception: " +
                            (ex.InnerException != null ? ex.InnerException.Message : ""));
                throw;
            }
            // Detaches the handler once the loop ends, so new positions no longer reach this
            // connection.
            GpsManager.GetInstance().OnNewGpsPosition -= HttpSystemService_OnNewGpsPosition;
        }

        private void HttpSystemService_OnNewGpsPosition(IGpsPosition position)
        {
            // The stored position is replaced, so if several arrive before the loop wakes, only
            // the newest is sent.
            m_LastGpsPosition = position;
            m_GpsNewDataResetEvent.Set();
        }

        /// <summary>
        /// Handles both frame kinds of an upload. A text header framed by '#' markers opens a
        /// transfer, and binary frames carry the data; each binary frame is acknowledged with the
        /// total byte count so far. An error is sent as "!" plus a code, the socket is closed, and
        /// m_IofSize is cleared so later binary frames are ignored.
        /// </summary>
        private void UpdateFirmware(MessageEventArgs e)
        {
            var context = Context as IonWebSocketContext;
            try
            {
                
                byte[] find = new byte[] { (byte)'#', (byte)'#', (byte)'#' };
            
                // The header is recognised by '#' bytes at the start and in the last three
                // positions of a text frame; any other text frame is ignored.
                if (
                    e.Type == Opcode.Text &&
                    find[0] == e.RawData[0] &&
                    find[1] == e.RawData[1] &&
                    find[1] == e.RawData[1] &&
                    find[0] == e.RawData[e.RawData.Length - 3] &&
                    find[1] == e.RawData[e.RawData.Length - 2] &&
                    find[1] == e.RawData[e.RawData.Length - 1]
                )
                {
                    // Checks run in order: the cellular data plan (only if one exists), then
                    // IsFirmwareUpgradeAllowed, then whether the system service already has an
                    // upload running. Each failure becomes an IonException, handled below.
                    var dataPlan = CellularDataPlan.Current;
                    if (dataPlan != null && !dataPlan.IsAllowedFirmwareUpdate(context.Headers["local_endpoint"]))
                    {
                        m_Logger.Log(TraceModule.IONWEB, TraceLevel.Info, "Request for firmware update from WebSocket blocked on cellular.");
                        throw new IonException("E_BLOCKED_BY_DATAPLAN");
                    }

                    if(!m_SystemService.IsFirmwareUpgradeAllowed(context.Headers["local_endpoint"]))
                    {
                        throw new IonException("E_LOW_BATTERY");
                    }

                    if (m_SystemService.IsFirmwareUploadInProgress)
                    {
                        throw new IonException("E_FIRMWARE_UPDATE_RUNNING");

                    }
                    
                    // Drops three characters from each end, so "###fw.iof;1048576###" becomes
                    // "fw.iof;1048576", which splits into a name and a size.
                    string headerString = Encoding.ASCII.GetString(e.RawData);
                    headerString = headerString.Substring(3, headerString.Length - 6);
                    
                    // The counters are cleared for every header. A header with fewer than two
                    // fields leaves m_IofSize at 0 and sends no reply.
                    m_IofCurrOffset = 0;
                    m_IofSize = 0;
                    m_IofCnt = 0;
                    string[] cmdArr = headerString.Split(';');
                    if (cmdArr.Length >= 2)
                    {
                        if (Int64.TryParse(cmdArr[1], out var fsize))
                        {
                            // The size must be in the range 1..m_MaxIofFileSize; with the 68 MiB
                            // default, 71,303,168 bytes is accepted and 71,303,169 is refused.
                            if (fsize > m_MaxIofFileSize || fsize <= 0)
                            {
                                m_Logger.Log(TraceModule.IONM, TraceLevel.Warning, "WebSocket firmware update file {0} of size {1} is too big", cmdArr[0], fsize);
                                context.WebSocket.Send("!E_INVALID_ARGUMENT");
                                context.WebSocket.CloseAsync();
                            }
                            else
                            {
                                m_Logger.Log(TraceModule.IONM, TraceLevel.Info, "WebSocket firmware update starting to receive file {0} of size {1}", cmdArr[0], fsize);
                                // Binary frames go into the pipe's writer stream while the upgrade
                                // reads the reader stream. The received file name is only logged;
                                // the upgrade is always given "new.iof".
                                m_FwPipe = new Pipe();
                                m_FileStream = m_FwPipe.Writer.AsStream();
                                m_IofSize = fsize;
                                // The returned task is not awaited, so the upgrade consumes data
                                // while this method returns to receive more frames.
                                StartFirmwareUpgradeAsync("new.iof", fsize);
                            }
                        }
                        else
                        {
                            m_Logger.Log(TraceModule.IONM, TraceLevel.Warning, "WebSocket firmware update invalid file size ({0})", cmdArr[1]);
                            context.WebSocket.Send("!E_INVALID_ARGUMENT");
                            context.WebSocket.CloseAsync();
                        }
                    }
                }
                else if(e.Type == Opcode.Binary && m_IofSize != 0)
                {
                    // The throughput baseline starts at the first data frame, not at the header.
                    if (m_IofCnt == 0)
                    {
                        m_LastTs = DateTime.UtcNow;
                        m_lastTsOffset = 0;
                    }

                    m_IofCnt++;
                    m_IofCurrOffset += e.RawData.Length;
                    m_FileStream.Write(e.RawData, 0, e.RawData.Length);
                    // Every 128th frame logs the percentage received and the megabits per second
                    // since the previous log; for example, 8,000,000 bytes in 4 s gives 8,000,000
                    // * 8 / 4 / 1,000,000 = 16 mbps.
                    if(m_IofCnt % 128 == 0)
                    {
                        var now = DateTime.UtcNow;
                        m_Logger.Log(TraceModule.IONM, TraceLevel.Debug, "WebSocket firmware update receive progress {0:F2} % ({1:F3} mbps)", m_IofCurrOffset * 100f / m_IofSize, (m_IofCurrOffset - m_lastTsOffset) * 8 / (now - m_LastTs).TotalSeconds / 1000000);
                        m_LastTs = now;
                        m_lastTsOffset = m_IofCurrOffset;
                    }
                    // The running total is echoed as text after every frame.
                    context.WebSocket.Send(m_IofCurrOffset.ToString());
                    // When exactly the announced size has arrived, the writer completes without
                    // error, which signals end of data to the upgrade. Clearing m_IofSize makes
                    // any further binary frames ignored.
                    if (m_IofCurrOffset == m_IofSize)
                    {
                        m_Logger.Log(TraceModule.IONM, TraceLevel.Info, "WebSocket firmware update received completed");
                        m_IofSize = 0;
                        CloseUpdateFileStream(true);
                    }
                    else if (m_IofCurrOffset > m_IofSize)
                    {
                        // An overrun completes the writer with an error, so the reading side fails
                        // instead of finishing normally, and the socket is closed.
                        m_Logger.Log(TraceModule.IONM, TraceLevel.Warning, "WebSocket firmware update received more data than expected ({0} > {1})", m_IofCurrOffset, m_IofSize);
                        context.WebSocket.Send("!E_INVALID_ARGUMENT");
                        context.WebSocket.CloseAsync();
                        m_IofSize = 0;
                        CloseUpdateFileStream(false);
                        return;
                    }
                    
                }
            }
            catch(IonException ex)
            {
                // The client receives "!" followed by the exception's ErrorCode. The pipe is not
                // completed here; OnClose completes it with an error if it is still open.
                m_Logger.Log(TraceModule.IONM, TraceLevel.Info, "WebSocket firmware update exception {0}", ex.ToString());
                context.WebSocket.Send("!" + ex.ErrorCode);
                context.WebSocket.CloseAsync();
                m_IofSize = 0;
            }
            catch (Exception ex)
            {
                // Any other exception is reported as "!E_SERVICE_ERROR" and ends the upload in the
                // same way.
                m_Logger.Log(TraceModule.IONM, TraceLevel.Info, "WebSocket firmware update exception {0}", ex.ToString());
                context.WebSocket.Send("!E_SERVICE_ERROR");
                context.WebSocket.CloseAsync();
                m_IofSize = 0;
            }
            
        }

        /// <summary>
        /// Runs the system service's upgrade over the pipe's reading stream and always completes
        /// the reader, passing on any exception. The exception is stored rather than rethrown, so
        /// the returned task itself does not fault.
        /// </summary>
        private async Task StartFirmwareUpgradeAsync(string filename,long size, CancellationToken cancellationToken = default)
        {
            Exception error = null;
            try
            {
                await m_SystemService.FirmwareUpgradeAsync(m_FwPipe.Reader.AsStream(),
                    filename, size, cancellationToken);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            finally
            {
                // Completing the reader tells the writing side that no more data will be read.
                await m_FwPipe.Reader.CompleteAsync(error);
            }
        }

        /// <summary>
        /// Closes the upload stream once; the null check makes the call do nothing after a finished
        /// or failed upload, or from OnClose when no upload was started.
        /// </summary>
        private void CloseUpdateFileStream(bool isSuccess = true)
        {
            if (m_FileStream == null)
            {
                return;
            }

            // Completing with null means end of data; completing with an exception makes the
            // reading side fail with it, so a partial image is not read as a whole one.
            m_FwPipe.Writer.Complete(isSuccess ? null : new Exception("Firmware download incomplete"));
            m_FileStream.Close();
            m_FileStream.Dispose();
            // Clearing both fields makes the next call do nothing.
            m_FileStream = null;
            m_FwPipe = null;
        }

        /// <summary>
        /// The event is shared by all connections and created signaled. It is reset in OnOpen by
        /// the connection that passes the upload check and set again in that connection's OnClose.
        /// </summary>
        private static ManualResetEvent m_InProgress = new ManualResetEvent(true);

        #region Gps
        /// <summary>
        /// Newest position, written by the GPS handler and read by the Gps loop.
        /// </summary>
        private IGpsPosition m_LastGpsPosition;
        /// <summary>
        /// Created signalled; the handler and OnClose set it to wake the Gps loop.
        /// </summary>
        private ManualResetEvent m_GpsNewDataResetEvent = new ManualResetEvent(true);
        #endregion
        #region T1 Firmware Update

        /// <summary>
        /// Default upload limit of 68 MiB, replaced in OnOpen for the listed board families.
        /// </summary>
        private long m_MaxIofFileSize = 68 * 1024 * 1024;
        private DateTime m_LastTs = DateTime.MinValue;
        /// <summary>
        /// Bytes received so far; m_IofSize is the announced size and is 0 whenever no upload is
        /// accepting data.
        /// </summary>
        private long m_IofCurrOffset;
        private long m_IofSize;
        private int m_IofCnt;
        private long m_lastTsOffset;
        private Stream m_FileStream;
        Pipe m_FwPipe;
        
        #endregion
        /// <summary>
        /// True only while this connection holds the shared upload slot.
        /// </summary>
        private bool m_GotResetEvent;
        /// <summary>
        /// Set by OnClose and read by the Gps loop to stop.
        /// </summary>
        private bool m_IsExiting = false;

        /// <summary>
        /// Used for the pre-upgrade checks and for the upgrade itself.
        /// </summary>
        private ISystemService m_SystemService;
    }

}
