/*
 * Hosts an SpsServer listener that answers read and write requests for camera settings once the
 * agent-started event has found the system service and the video input manager. Each request
 * reaches OnSpsMessageReceived through the server's MessageReceived callback and is answered with
 * the matching response command. Reads query properties through ServiceManager. Writes set and
 * save properties on the video input manager, or for the IP address hand them to the system
 * service on a pool thread. Contrast and a half-entered picture size are kept in instance fields
 * between requests, so every SPS request to this service shares them. Shutdown stops the listener
 * and detaches the handler, while an IP change only closes the open client connections.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Services.Media.Rtsp;
using Ion.Services.ThirdParties.SpsProtocol;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;


namespace Ion.Services.ThirdParties
{
    /// <summary>
    /// SPS server service
    /// </summary>
    [ServiceIdentifier("SpsServerService")]
    [ServiceCategory("EEE90620-5FCA-473C-AC08-8385DA425CBE")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.ThirdParties.SpsServerServiceConfiguration, Ion.Services.ThirdParties")]
    [HealthCheck("SpsServerService", "SPS Server Service", "internalservice", "Internal Services")]
    [System.ComponentModel.DisplayName("SPS Server Service")]
    [System.ComponentModel.Description("SPS Server Service")]
    public class SpsServerService : BaseService, IEventSubscribers
    {
        /// <summary>
        /// Set at the very start of OnAgentStarted, before the required services are looked up, so
        /// it is true even when the listener was not started; OnIpChange uses it as its only guard.
        /// </summary>
        private bool m_AgentStarted = false;
        /// <summary>
        /// Cached by OnAgentStarted and looked up again only while still null; SetConfig reaches it
        /// through ISystemService when validating and setting the camera IP address.
        /// </summary>
        private IService m_SystemService = null;
        /// <summary>
        /// Cached by OnAgentStarted; all write cases except the IP address and contrast go through
        /// it, and SendJpegFrame uses it as an IVideoInputManager to request and release the MJPEG
        /// stream.
        /// </summary>
        private IService m_VideoInputMgr = null;
        /// <summary>
        /// Created with the service object, but it listens only after StartServer calls Start.
        /// </summary>
        private SpsProtocol.SpsServer m_SpsServer = new SpsProtocol.SpsServer();

        /// <summary>
        /// Contrast lives only in this field: reads return it and valid writes replace it, and the
        /// shown code passes it to no other service, so it goes back to "100" whenever a new
        /// service object is created.
        /// </summary>
        private string m_TmpContrast = "100";
        /// <summary>
        /// Holds a written width until a height is also known; BuildResolution fills and clears
        /// this pair of fields.
        /// </summary>
        private string m_TmpPictureSizeX;
        /// <summary>
        /// Holds a written height until a width is also known; cleared together with
        /// m_TmpPictureSizeX once both are combined.
        /// </summary>
        private string m_TmpPictureSizeY;

        /// <summary>
        /// Construct the object
        /// </summary>
        public SpsServerService()
            : base("spsserverservice", true)
        {
            // Registers the property name with the base service, matching the SpsCommunicationPort
            // property declared further down.
            AddPropertyRegInfo("SpsCommunicationPort");
        }

        #region IService Members
        /// <summary>
        /// Initialize the service data stores
        /// </summary>
        /// <returns>true, if the initialization was successful; otherwise false</returns>
        public override bool InitializeDatabase()
        {
            try
            {
                // Creates the service's data store from the embedded configuration XML, and only
                // then loads it into m_Configuration, which SpsCommunicationPort reads when the
                // server starts.
                CreateDatabase(new string[] { "SpsServerServiceConfiguration.xml" }, new[] { "SpsServerServiceConfiguration" }, Resource.ResourceManager);
                m_Configuration = Configuration.Retrieve("SpsServerService", GetType().Name,
                    typeof(SpsServerServiceConfiguration), false);
            }
            catch (Exception exception)
            {
                // Any failure while creating or loading the configuration is logged, and the
                // service's health check is marked critical with a database-creation error code
                // before returning false.
                m_Logger.Log(TraceModule.ModuleService, exception);
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.database_creation_failure);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Initialize the service object
        /// </summary>
        /// <returns>true, if the initialization was successful; otherwise false</returns>
        public override bool Initialize()
        {
            // A failed base initialization is reported through the health check as critical with
            // an initialization error code.
            if (!base.Initialize())
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Shutdown the service
        /// </summary>
        public override void Shutdown()
        {
            // The listener is stopped and the handler detached before the base class shuts down,
            // so no request is handled while the service is being torn down.
            StopServer();

            base.Shutdown();
        }
        /// <summary>
        /// Validate the service configuration
        /// </summary>
        /// <returns>true, if the service configuration was successfully validated; otherwise false</returns>
        public override bool Validate() { return true; }
        #endregion // IService Members

        #region IEventSubscribers Members
        /// <summary>
        /// Retrieve the event subscribers for a module class
        /// </summary>
        /// <returns>An IEnumerator interface to a list of event subscribers for the module class</returns>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // The three system topics are routed to the handlers below; the pre-IP-change handler
            // has an empty body.
            List<EventSubscriberAttribute> subscriptions = new List<EventSubscriberAttribute>(new EventSubscriberAttribute[]
            {
                new EventSubscriberAttribute("System/OnAgentStarted", OnAgentStarted),
                new EventSubscriberAttribute("System/PreIpChange", OnPreIpChange),
                new EventSubscriberAttribute("System/IpChange", OnIpChange)
            });

            return subscriptions.GetEnumerator();
        }
        #endregion // IEventSubscribers Members

        #region EventSubscribers
        /// <summary>
        /// Handles the agent started event
        /// </summary>
        /// <param name="sender">The event sender object</param>
        /// <param name="topicName">The name of the topic</param>
        /// <param name="e">Event arguments</param>
        [EventSubscriber("System/OnAgentStarted")]
        public void OnAgentStarted(object sender, string topicName, EventArgs e)
        {
            // Recorded first, so a later IP change will close client connections even if the
            // lookups below fail.
            m_AgentStarted = true;

            var services = ServiceManager.GetInstance();

            // The ?? keeps an already found service, so a repeated event only looks up the
            // services that are still missing.
            m_SystemService = m_SystemService ?? services.GetService("SystemService");
            m_VideoInputMgr = m_VideoInputMgr ?? services.GetService("VideoInputManagerService");

            // Both services are required: the system service for IP address writes and the video
            // input manager for the other writes and the single shot, so the listener is not
            // started without them.
            if (m_SystemService == null || m_VideoInputMgr == null)
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.ERROR,
                    "One or more services required by the SPS server cannot be found.  The SPS server will not be started.");
                return;
            }

            StartServer();
        }

        /// <summary>
        /// Handles the pre-IP change notification
        /// </summary>
        /// <param name="sender">The event sender object</param>
        /// <param name="topicName">The name of the topic</param>
        /// <param name="e">Event arguments</param>
        [EventSubscriber("System/PreIpChange")]
        public void OnPreIpChange(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the IP change notification
        /// </summary>
        /// <param name="sender">The event sender object</param>
        /// <param name="topicName">The name of the topic</param>
        /// <param name="e">Event arguments</param>
        [EventSubscriber("System/IpChange")]
        public void OnIpChange(object sender, string topicName, EventArgs e)
        {
            // Only client connections are closed; the listener stays open because it was started
            // on IPAddress.Any rather than on a specific address.
            if (m_AgentStarted)
            {
                m_SpsServer.CloseClientConnections();
            }
        }
        #endregion // EventSubscribers

        /// <summary>
        /// Gets or sets the SPS communication port
        /// </summary>
        [Property(ComponentAttributeName = "#.spscommunicationport",
            PossibleValues = "0 - 65535", IsPublic = true, ReadAccess = IonRole.System,
            HttpServiceName = "thirdparties", ServiceName = "spsserverservice")]
        public int SpsCommunicationPort
        {
            // The port comes only from the loaded configuration, cast to int, so
            // InitializeDatabase must have set m_Configuration before this is read; the empty
            // setter discards any assigned value.
            get { return (int)m_Configuration["SpsCommunicationPort"]; }
            set { }
        }

        /// <summary>
        /// The handler is attached before Start, so it is already in place when the first request
        /// arrives; the listener binds to IPAddress.Any on the configured port.
        /// </summary>
        private void StartServer()
        {
            m_SpsServer.MessageReceived += OnSpsMessageReceived;
            m_SpsServer.Start(IPAddress.Any, SpsCommunicationPort);
        }

        /// <summary>
        /// Stops the listener first and then detaches the handler; removing a handler that was
        /// never added has no effect in C#.
        /// </summary>
        private void StopServer()
        {
            m_SpsServer.Stop();
            m_SpsServer.MessageReceived -= OnSpsMessageReceived;
        }

        /// <summary>
        /// Turns one SPS request into its response: read requests yield ReadResponse and write
        /// requests yield WriteResponse, and any other command gets a null response.
        /// </summary>
        private SpsMessage OnSpsMessageReceived(SpsMessage request)
        {
            // The response starts as a success with an empty value and echoes the request's
            // variable; each case below only fills Value or clears Success.
            var response = new SpsMessage
            {
                Command = request.Command,
                Variable = request.Variable,
                Value = "",
                Success = true
            };

            var services = ServiceManager.GetInstance();

            if (request.Command == SpsCommand.ReadRequest)
            {
                // Every read variable, including unsupported ones, is answered with the
                // ReadResponse command.
                response.Command = SpsCommand.ReadResponse;
                switch (request.Variable)
                {
                    case SpsVariable.ApplicationVersion:
                        // The value is the firmware version from the board info, rendered with
                        // ToString.
                        response.Value = BoardInfoWrapper.GetFirmwareVersion().ToString();
                        break;
                    case SpsVariable.ArticleCode:
                        var serialNumber = new BoardInfoString();
                        // The board info call fills serialNumber by reference, here with the
                        // complete serial number.
                        BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.SERIAL_NUMBER_COMPLETE, ref serialNumber);
                        response.Value = serialNumber.value;
                        break;
                    case SpsVariable.CameraSetIp:
                        // The value is the IPv4 address property of the first network interface.
                        response.Value = Convert.ToString(services.GetPropertyDescription("system.networkinterface_1.ipaddressv4").Value);
                        break;
                    case SpsVariable.CameraSingleShot:
                        // The single shot is a write-only trigger, so a read of it fails.
                        response.Success = false;
                        break;
                    case SpsVariable.CameraStreaming:
                        // The enabled flag of the P2P connection is encoded as "1" or "0", the
                        // same encoding that writes to CameraStreaming accept.
                        response.Value = Convert.ToBoolean(services.GetPropertyDescription("videoinput_1:0.p2pconnection_1.enabled").Value) ? "1" : "0";
                        break;
                    case SpsVariable.CameraStreamingIp:
                        response.Value = Convert.ToString(services.GetPropertyDescription("videoinput_1:0.p2pconnection_1.dstaddress").Value);
                        break;
                    case SpsVariable.CameraStreamingPort:
                        response.Value = Convert.ToString(services.GetPropertyDescription("videoinput_1:0.p2pconnection_1.dstport").Value);
                        break;
                    case SpsVariable.Contrast:
                        // Returns the stored contrast text, not a value read from the camera.
                        response.Value = m_TmpContrast;
                        break;
                    case SpsVariable.JpegQuality:
                        response.Value = Convert.ToString(services.GetPropertyDescription("videoinput_1:0.mjpeg_3.quality").Value);
                        break;
                    case SpsVariable.PictureSizeX:
                        // Named resolutions are turned into "WxH" text, and any other value is
                        // left as it is. For example, "VGA" becomes "640x480", whose first part
                        // gives "640"; a value with no "x" is returned whole.
                        var resolution = Convert.ToString(services.GetPropertyDescription("videoinput_1:0.mjpeg_3.resolution").Value);
                        switch (resolution)
                        {
                            case "4CIF":
                                resolution = "704x480";
                                break;
                            case "VGA":
                                resolution = "640x480";
                                break;
                            case "2CIF":
                                resolution = "704x240";
                                break;
                            case "CIF":
                                resolution = "352x240";
                                break;
                        }

                        // Element 0 of the split is the width.
                        response.Value = resolution.Split("x".ToCharArray())[0];
                        break;
                    case SpsVariable.PictureSizeY:
                        // This reuses the local declared in the PictureSizeX section, because all
                        // sections of a switch share one scope; it is assigned here, not declared
                        // again.
                        resolution = Convert.ToString(services.GetPropertyDescription("videoinput_1:0.mjpeg_3.resolution").Value);
                        switch (resolution)
                        {
                            case "4CIF":
                                resolution = "704x480";
                                break;
                            case "VGA":
                                resolution = "640x480";
                                break;
                            case "2CIF":
                                resolution = "704x240";
                                break;
                            case "CIF":
                                resolution = "352x240";
                                break;
                        }

                        // Element 1, the height, exists only when the resolution text contains an
                        // "x".
                        response.Value = resolution.Split("x".ToCharArray())[1];
                        break;
                    default:
                        // Variables without a read case fail.
                        response.Success = false;
                        break;
                }
            }
            else if (request.Command == SpsCommand.WriteRequest)
            {
                // Every write, accepted or not, is answered with the WriteResponse command.
                response.Command = SpsCommand.WriteResponse;
                switch (request.Variable)
                {
                    case SpsVariable.ApplicationVersion:
                        // The application version and the article code are read-only.
                        response.Success = false;
                        break;
                    case SpsVariable.ArticleCode:
                        response.Success = false;
                        break;
                    case SpsVariable.CameraSetIp:
                        IPAddress address;
                        // The value must first parse as an IP address and then pass the system
                        // service's IPv4 validation. Success therefore means only that the address
                        // was accepted: the setting itself runs later on a pool thread.
                        if (IPAddress.TryParse(request.Value, out address))
                        {
                            var ipAddress = new PropertyDescription(new PropertyName("IPv4Address", "system.networkinterface_1.ipaddressv4"), request.Value);
                            var properties = new List<PropertyDescription>() { ipAddress };
                            // Validation is done through the ISystemService interface of the
                            // cached system service.
                            if ((m_SystemService as ISystemService).ValidateIPv4Properties(properties))
                            {
                                // The response goes out before the address is applied, and it is
                                // not changed if the background set fails or no pool thread is
                                // available.
                                SetConfigAsync(m_SystemService, properties);
                            }
                            else
                            {
                                response.Success = false;
                            }
                        }
                        else
                        {
                            response.Success = false;
                        }
                        break;
                    case SpsVariable.CameraSingleShot:
                        // Only "0" and "1" are accepted. A shot is allowed only while P2P
                        // streaming is disabled, because both use the same P2P destination; "0"
                        // succeeds and does nothing.
                        if (request.Value == "0" || request.Value == "1")
                        {
                            if (!Convert.ToBoolean(services.GetPropertyDescription("videoinput_1:0.p2pconnection_1.enabled").Value))
                            {
                                if (request.Value == "1")
                                {
                                    // This returns at once; the frame is sent from a pool thread.
                                    SendJpegFrameAsync();
                                }
                            }
                            else
                            {
                                response.Success = false;
                            }
                        }
                        else
                        {
                            response.Success = false;
                        }
                        break;
                    case SpsVariable.CameraStreaming:
                        // "1" enables and "0" disables the P2P stream; any other text fails
                        // without touching the property.
                        if (request.Value == "0" || request.Value == "1")
                        {
                            var enabled = new PropertyDescription(new PropertyName("Enabled", "videoinput_1:0.p2pconnection_1.enabled"),
                                request.Value == "1"/*0="OFF";1="ON"*/ ? true : false);
                            var result = m_VideoInputMgr.SetProperties(new List<PropertyDescription>() { enabled });
                            // Only one property was sent, so result[0] is its status. "nochange"
                            // also counts as success, so writing the current value succeeds and
                            // still saves.
                            if (result[0].Status == AttributeStatus.ok || result[0].Status == AttributeStatus.nochange)
                            {
                                // Saves the applied property so that it is persisted.
                                m_VideoInputMgr.SaveProperties(null);
                            }
                            else
                            {
                                response.Success = false;
                            }
                        }
                        else
                        {
                            response.Success = false;
                        }
                        break;
                    case SpsVariable.CameraStreamingIp:
                        // The address variable is the one declared in the CameraSetIp section,
                        // since switch sections share one scope. The check is only a syntactic
                        // parse before the video input manager validates the destination.
                        if (IPAddress.TryParse(request.Value, out address))
                        {
                            var dstAddress = new PropertyDescription(new PropertyName("DstAddress", "videoinput_1:0.p2pconnection_1.dstaddress"), request.Value);
                            var result = m_VideoInputMgr.SetProperties(new List<PropertyDescription>() { dstAddress });
                            if (result[0].Status == AttributeStatus.ok || result[0].Status == AttributeStatus.nochange)
                            {
                                m_VideoInputMgr.SaveProperties(null);
                            }
                            else
                            {
                                response.Success = false;
                            }
                        }
                        else
                        {
                            response.Success = false;
                        }
                        break;
                    case SpsVariable.CameraStreamingPort:
                        ushort dstPort;
                        // The UInt16 parse limits the port to 0–65535, so "70000" or "-1" fails
                        // before reaching the video input manager.
                        if(UInt16.TryParse(request.Value, out dstPort))
                        {
                            var dstPortProperty = new PropertyDescription(new PropertyName("DstPort", "videoinput_1:0.p2pconnection_1.dstport"), dstPort);
                            var result = m_VideoInputMgr.SetProperties(new List<PropertyDescription>() { dstPortProperty });
                            if (result[0].Status == AttributeStatus.ok || result[0].Status == AttributeStatus.nochange)
                            {
                                m_VideoInputMgr.SaveProperties(null);
                            }
                            else
                            {
                                response.Success = false;
                            }
                        }
                        else
                        {
                            response.Success = false;
                        }
                        break;
                    case SpsVariable.Contrast:
                        int contrast;
                        // Only whole numbers from 0 to 100 are accepted, and the original text is
                        // stored; for example "50" is kept as "50", while "101" or "abc" fails and
                        // leaves the old value in place.
                        if (Int32.TryParse(request.Value, out contrast) && contrast >= 0 && contrast <= 100)
                        {
                            m_TmpContrast = request.Value;
                        }
                        else
                        {
                            response.Success = false;
                        }
                        break;
                    case SpsVariable.JpegQuality:
                        int jpegQuality;
                        // The quality is limited to 0–100 and passed on as an int rather than as
                        // the request text.
                        if (Int32.TryParse(request.Value, out jpegQuality) && jpegQuality >= 0 && jpegQuality <= 100)
                        {
                            var quality = new PropertyDescription(new PropertyName("Quality", "videoinput_1:0.mjpeg_3.quality"), jpegQuality);
                            var result = m_VideoInputMgr.SetProperties(new List<PropertyDescription>() { quality });
                            if (result[0].Status == AttributeStatus.ok || result[0].Status == AttributeStatus.nochange)
                            {
                                m_VideoInputMgr.SaveProperties(null);
                            }
                            else
                            {
                                response.Success = false;
                            }
                        }
                        else
                        {
                            response.Success = false;
                        }
                        break;
                    case SpsVariable.PictureSizeX:
                        int pictureSizeX;
                        // A width of 0–65535 is handed to BuildResolution. If no height has been
                        // written yet, it returns null, and this write reports success with
                        // nothing applied until a height arrives.
                        if (Int32.TryParse(request.Value, out pictureSizeX) && pictureSizeX >= 0 && pictureSizeX <= UInt16.MaxValue)
                        {
                            var resolution = BuildResolution(request.Value, null);
                            if (resolution != null) // Both pictureSizeX and pictureSizeY is known
                            {
                                var resolutionProperty = new PropertyDescription(new PropertyName("Resolution", "videoinput_1:0.mjpeg_3.resolution"), resolution);
                                var result = m_VideoInputMgr.SetProperties(new List<PropertyDescription>() { resolutionProperty });
                                if (result[0].Status == AttributeStatus.ok || result[0].Status == AttributeStatus.nochange)
                                {
                                    m_VideoInputMgr.SaveProperties(null);
                                }
                                else
                                {
                                    response.Success = false;
                                }
                            }
                        }
                        else
                        {
                            response.Success = false;
                        }
                        break;
                    case SpsVariable.PictureSizeY:
                        int pictureSizeY;
                        if (Int32.TryParse(request.Value, out pictureSizeY) && pictureSizeY >= 0 && pictureSizeY <= UInt16.MaxValue)
                        {
                            // This mirrors the width case. For example, writing X "640" stores it
                            // and succeeds, and a later Y "480" builds "640x480", which is set and
                            // saved and then clears both stored sizes.
                            var resolution = BuildResolution(null, request.Value);
                            if (resolution != null)
                            {
                                var resolutionProperty = new PropertyDescription(new PropertyName("Resolution", "videoinput_1:0.mjpeg_3.resolution"), resolution);
                                var result = m_VideoInputMgr.SetProperties(new List<PropertyDescription>() { resolutionProperty });
                                if (result[0].Status == AttributeStatus.ok || result[0].Status == AttributeStatus.nochange)
                                {
                                    m_VideoInputMgr.SaveProperties(null);
                                }
                                else
                                {
                                    response.Success = false;
                                }
                            }
                        }
                        else
                        {
                            response.Success = false;
                        }
                        break;
                    default:
                        response.Success = false;
                        break;
                }
            }
            else
            {
                // Commands other than read and write requests get no response object at all.
                response = null;
            }

            return response;
        }

        /// <summary>
        /// Runs SetConfig on a system pool thread, so the SPS response does not wait for the
        /// property set. If no thread is available (-1), the properties are silently not set.
        /// </summary>
        private void SetConfigAsync(IService service, List<PropertyDescription> properties)
        {
            var threadManager = ThreadManager.GetInstance();
            var threadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "Sps.SetConfigAsync", SetConfig);
            if (threadId != -1)
            {
                // SetConfig reads element 0 of its data as the service and element 1 as the
                // property list, so the pair is packed in this order; it is then wrapped once more
                // for StartThread.
                var data = new object[] { service, properties };
                var dataObject = new object[] { data };
                threadManager.StartThread(threadId, dataObject);
            }
        }

        /// <summary>
        /// Applies the properties on the worker thread. For the duration of the call, the call
        /// context's "tid" entry holds a listener binding tagged with the SPS module, and it is
        /// cleared again afterwards.
        /// </summary>
        private void SetConfig(object data)
        {
            var dataArray = data as object[];
            var service = dataArray[0] as IService;
            var properties = dataArray[1] as List<PropertyDescription>;

            var listenerInfo = new ListenerBindingInfo(IPAddress.Any, 0, 0);
            listenerInfo.ModuleProvider = ListenerModuleProvider.LISTENER_MODULE_SPS;

            var ioContext = Ion.Framework.Core.AltetixCallContext.GetInstance();
            ioContext["tid"] = listenerInfo;
            service.SetProperties(properties);
            // CallComplete is invoked only if something assigned it during SetProperties; the
            // null-conditional makes this a no-op otherwise.
            listenerInfo.CallComplete?.Invoke();
            ioContext["tid"] = null;
        }

        /// <summary>
        /// Sends a jpeg frame using a JPEG and P2P connection assuming that
        /// the stream is disabled.
        /// </summary>
        private void SendJpegFrameAsync()
        {
            // As with SetConfigAsync, no pool thread (-1) means no frame is sent and nothing is
            // reported.
            var threadManager = ThreadManager.GetInstance();
            var threadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "Sps.SendJpegFrameAsync", SendJpegFrame);
            if (threadId != -1)
            {
                threadManager.StartThread(threadId);
            }
        }

        /// <summary>
        /// Sends one JPEG frame over RTP to the P2P destination that is configured at the time of
        /// sending. The MJPEG stream is requested first and released in the finally block, so it is
        /// released even when the send throws.
        /// </summary>
        private void SendJpegFrame() 
        {
            var services = ServiceManager.GetInstance();
            var dstAddress = Convert.ToString(services.GetPropertyDescription("videoinput_1:0.p2pconnection_1.dstaddress").Value);
            // The port property is converted to text and then to UInt16, so the configured value
            // must lie in 0–65535.
            var dstPort = Convert.ToUInt16(Convert.ToString(services.GetPropertyDescription("videoinput_1:0.p2pconnection_1.dstport").Value));

            var mediaManager = m_VideoInputMgr as IVideoInputManager;

            var streamId = mediaManager.GetJpegStreamId("videoinput_1");

            mediaManager.RequestStream("videoinput_1", VideoSourceType.mjpeg, 0);

            try
            {
                // The UDP socket is bound to an ephemeral local port on any address and made
                // non-blocking before the native RTP sink uses its handle.
                var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                var rtpSourceAddr = new IPEndPoint(IPAddress.Any, 0);
                socket.Bind(rtpSourceAddr);
                socket.Blocking = false;

                // 1024 × 512 = 524,288 bytes are requested as the send buffer.
                uint maxSendBufferSize = 1024 * 512; // Set MaximumSendBufferSize to 512 KB
                socket.SendBufferSize = (int)maxSendBufferSize;

                // Connecting a UDP socket fixes its default destination, so the native sink can
                // send through the handle alone.
                var rtpDestAddr = new IPEndPoint(IPAddress.Parse(dstAddress), dstPort);
                socket.Connect(rtpDestAddr);

                var sink = LibWrap.RtpSinkCreateInstance(26, 1, 1400, 0);
                // The native sink is used only if its creation returned a non-null pointer. Init,
                // sending a single frame, shutdown and delete then follow in that order on the
                // same instance.
                if (sink != IntPtr.Zero)
                {
                    LibWrap.RtpSinkInit(sink, socket.Handle, IntPtr.Zero);
                    LibWrap.RtpSinkSendSingleFrame(sink, streamId);
                    LibWrap.RtpSinkShutdown(sink);
                    LibWrap.RtpSinkDeleteInstance(sink);
                }
            }
            catch (Exception exception)
            {
                // Failures such as an unparsable destination address or a connect error are logged
                // and not rethrown, and the response has already been sent as a success.
                m_Logger.Log(TraceModule.ModuleService, exception);
            }
            finally
            {
                mediaManager.ReleaseStream("videoinput_1", VideoSourceType.mjpeg, 0);
            }
        }

        /// <summary>
        /// Merges a newly written width or height with the one stored earlier and returns null
        /// while either is still missing. Once both are known, it builds "WxH", turns it into a
        /// named resolution when the helper knows one, and otherwise returns "WxH" itself. It then
        /// clears both fields, so the next resolution again needs both sizes. Because the fields
        /// belong to the service, sizes written by different requests combine.
        /// </summary>
        private string BuildResolution(string pictureSizeX, string pictureSizeY)
        {
            if (!String.IsNullOrEmpty(pictureSizeX))
            {
                m_TmpPictureSizeX = pictureSizeX;
            }
            if (!String.IsNullOrEmpty(pictureSizeY))
            {
                m_TmpPictureSizeY = pictureSizeY;
            }

            if (!String.IsNullOrEmpty(m_TmpPictureSizeX) && !String.IsNullOrEmpty(m_TmpPictureSizeY))
            {
                // For example, a stored "640" and "480" give "640x480".
                string resolution = m_TmpPictureSizeX + "x" + m_TmpPictureSizeY;
                string resolutionLitteral = VideoHelper.GetLitteralResolution(resolution);
                // An empty result from the helper means there is no named form, so the plain "WxH"
                // text is sent to the property instead.
                if (resolutionLitteral == string.Empty)
                {
                    resolutionLitteral = resolution;
                }

                // Both halves are cleared only after a successful combination, so a lone write of
                // one size stays pending until the other arrives.
                m_TmpPictureSizeX = null;
                m_TmpPictureSizeY = null;
                return resolutionLitteral;
            }

            return null;
        }
    }
}
