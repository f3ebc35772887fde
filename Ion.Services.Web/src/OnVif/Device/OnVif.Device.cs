namespace Ion.Services.Web.OnVif.Device {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    public class GetUsersResponse {
        private Ion.Services.Web.OnVif.Common.User[] userField;

        [System.Xml.Serialization.XmlElementAttribute("User")]
        public Ion.Services.Web.OnVif.Common.User[] User {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/security.ion", "action=adduser", true)]
    public class CreateUsers : OnVifBase {
        
        private Ion.Services.Web.OnVif.Common.User[] userField;
        
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.writesystem; }
        }

        public override string TranslateRequest()
        {
            //ION-4386: onvif users are handled by the security facet and not the configuration handler like all other onvif operations
            //so m_MustSave should be false
            m_MustSave = false;

            if (this.userField != null && this.userField.Length > 0)
            {
                string ionSecurityRequest = SecurityIonRequestWriter.WriteUsers(xmlWriter =>
                {
                    foreach (var user in this.userField)
                    {
                        string role;

                        if (user.UserLevel == Common.UserLevel.Administrator)
                        {
                            role = "Administrator";
                        }
                        else if (user.UserLevel == Common.UserLevel.Operator)
                        {
                            role = "Superuser";
                        }
                        else
                        {
                            role = "User";
                        }

                        xmlWriter.WriteStartElement("user");
                        xmlWriter.WriteAttributeString("name", user.Username);
                        xmlWriter.WriteAttributeString("password", user.Password);
                        xmlWriter.WriteAttributeString("role", role);
                        xmlWriter.WriteEndElement();
                    }
                });
                m_NeedToReplacePayload = true;
                return ionSecurityRequest;
            }

            return string.Empty;
        }
        
        public override string SerializeFromActionRequest(string ionApiPayload, Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return SerializeXmlResponse(new CreateUsersResponse());
        }
        
        public override Ion.Soap.Common.SoapException TranslateException(System.Exception ex)
        {
            Ion.Framework.IonException ionEx = ex as Ion.Framework.IonException;

            if (ionEx == null && ex.InnerException != null)
            {
                ionEx = ex.InnerException as Ion.Framework.IonException;
            }

            if ((ionEx != null) && (ionEx.Params.Length > 0) && (ionEx.Params[0] is Ion.Framework.UserAlreadyExistException))
            {
                return new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.OperationProhibited, Ion.Soap.Common.SoapErrorSubSubCode.UsernameClash, Ion.Soap.Common.SoapFaultDetail.UsernameClash);
            }

            return base.TranslateException(ex);
        }
        
        [System.Xml.Serialization.XmlElementAttribute("User")]
        public Ion.Services.Web.OnVif.Common.User[] User {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/security.ion", "action=removeuser", true)]
    public class DeleteUsers : OnVifBase {
        
        private string[] usernameField;
        
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.writesystem; }
        }

        public override string TranslateRequest()
        {
            //ION-4386: onvif users are handled by the security facet and not the configuration handler like all other onvif operations
            //so m_MustSave should be false
            m_MustSave = false;

            if (this.usernameField != null)
            {
                if (this.usernameField.Length > 0)
                {
                    string ionSecurityRequest = SecurityIonRequestWriter.WriteUsers(xmlWriter =>
                    {
                        foreach (string username in this.usernameField)
                        {
                            xmlWriter.WriteStartElement("user");
                            xmlWriter.WriteAttributeString("name", username);
                            xmlWriter.WriteEndElement();
                        }
                    });
                    m_NeedToReplacePayload = true;
                    return ionSecurityRequest;
                }

                return string.Empty;
            }
            else
            {
                return string.Empty;
            }
        }
        
        public override string SerializeFromActionRequest(string ionApiPayload, Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return SerializeXmlResponse(new DeleteUsersResponse());
        }
        
        public override Ion.Soap.Common.SoapException TranslateException(System.Exception ex)
        {
            Ion.Framework.IonException ionEx = ex as Ion.Framework.IonException;

            if (ionEx == null && ex.InnerException != null)
            {
                ionEx = ex.InnerException as Ion.Framework.IonException;
            }

            if ((ionEx != null) && (ionEx.Params.Length > 0) && (ionEx.Params[0] is Ion.Framework.InexistantUserException))
            {
                return new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgVal, Ion.Soap.Common.SoapErrorSubSubCode.Unknown, Ion.Soap.Common.SoapFaultDetail.UsernameMissing);
            }

            return base.TranslateException(ex);
        }

        [System.Xml.Serialization.XmlElementAttribute("Username")]
        public string[] Username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/security.ion", "action=changepassword&onvif=true", true)]
    public class SetUser : OnVifBase, System.Xml.Serialization.IXmlSerializable {
        
        private Ion.Services.Web.OnVif.Common.User[] userField;

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.writesystem; }
        }

        public override string TranslateRequest()
        {
            //ION-4386: onvif users are handled by the security facet and not the configuration handler like all other onvif operations
            //so m_MustSave should be false and the '?onvif=true' param is added in the url from the attribute to do this
            m_MustSave = false;

            if (this.userField != null)
            {
                if (this.userField.Length > 0)
                {
                    string ionSecurityRequest = SecurityIonRequestWriter.WriteUsers(xmlWriter =>
                    {
                        foreach (var user in this.userField)
                        {
                            xmlWriter.WriteStartElement("user");
                            xmlWriter.WriteAttributeString("name", user.Username);
                            xmlWriter.WriteAttributeString("password", user.Password);
                            xmlWriter.WriteEndElement();
                        }
                    });

                    m_NeedToReplacePayload = true;
                    return ionSecurityRequest;
                }

                return string.Empty;
            }
            else
            {
                return string.Empty;
            }
        }
        
        public override string SerializeFromActionRequest(string ionApiPayload, Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return SerializeXmlResponse(new SetUserResponse());
        }
        
        public override Ion.Soap.Common.SoapException TranslateException(System.Exception ex)
        {
            Ion.Framework.IonException ionEx = ex as Ion.Framework.IonException;

            if (ionEx == null && ex.InnerException != null)
            {
                ionEx = ex.InnerException as Ion.Framework.IonException;
            }

            if ((ionEx != null)&&(ionEx.Params.Length > 0)&&(ionEx.Params[0] is Ion.Framework.InexistantUserException))
            {
                return new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgVal, Ion.Soap.Common.SoapErrorSubSubCode.Unknown, Ion.Soap.Common.SoapFaultDetail.UsernameMissing);
            }

            return base.TranslateException(ex);
        }

        [System.Xml.Serialization.XmlElementAttribute("User")]
        public Ion.Services.Web.OnVif.Common.User[] User {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new System.NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            System.Collections.Generic.List<Common.User> users = new System.Collections.Generic.List<Common.User>();
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    //The current element is a User.
                    //We need to create a new one
                    if (reader.LocalName == "User")
                    {
                        var user = new Common.User();
                        user.ReadXml(reader.ReadSubtree());
                        users.Add(user);
                    }
                }
            }
            this.userField = users.ToArray();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new System.NotImplementedException();
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion","sel=paramlist&params=webserver.port,webserver.sslport,webserver.accepthttpsonly,system.ipaddressv4&format=noformat")]
    public class GetWsdlUrl : OnVifBase, System.Xml.Serialization.IXmlSerializable {

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.preauth; }
        }

        public override string SerializeFromGetRequest(Ion.Services.Web.Core.HttpRequestArgs args)
        {
            GetWsdlUrlResponse wsdlUrlResponse = new GetWsdlUrlResponse();

            string ipAddress = System.Convert.ToString(args.GetHttpComponent("system").GetAttribute("ipaddressv4").PropertyDescription.Value);
            int port = System.Convert.ToInt32(args.GetHttpComponent("webserver").GetAttribute("port").PropertyDescription.Value);
            int sslPort = System.Convert.ToInt32(args.GetHttpComponent("webserver").GetAttribute("sslport").PropertyDescription.Value);

            //Default to http and actual port
            string protocol = "http";
            int myPort = port;

            if (Context.Request.Secure)
            {
                //Request is over SSL
                protocol = "https";
                myPort = sslPort;
            }

            wsdlUrlResponse.WsdlUrl = string.Format("{0}://{1}:{2}/wsdl/onvif", protocol, ipAddress, myPort);

            OnVifHelper.GetInstance().SetCachedOnVifResponse(OnVifCommands.GetWsdlUrl, SerializeXmlResponse(wsdlUrlResponse));

            return OnVifHelper.GetInstance().GetCachedOnVifResponse(OnVifCommands.GetWsdlUrl);
        }
        
        public System.Xml.Schema.XmlSchema GetSchema() {
            throw new System.NotImplementedException();
        }
        
        public void ReadXml(System.Xml.XmlReader reader) {
        }
        
        public void WriteXml(System.Xml.XmlWriter writer) {
            throw new System.NotImplementedException();
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=webserver.port,webserver.sslport,webserver.accepthttpsonly,system.ipaddressv4,system.discoveryenabled,inputpinmanager.count,outputrelaymanager.count,videoinputmanager.count,audioinputmanager.count,audiooutputmanager.count,ptz.count&format=noformat")]
    public class GetCapabilities : OnVifBase {
        
        private CapabilityCategory[] categoryField;
        
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.preauth; }
        }

        [System.Xml.Serialization.XmlElementAttribute("Category")]
        public CapabilityCategory[] Category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }

        public override string SerializeFromGetRequest(Ion.Services.Web.Core.HttpRequestArgs args)
        {
            Ion.Framework.Core.IServiceManager sm = Ion.Framework.Core.ServiceManager.GetInstance();
            GetCapabilitiesResponse response = new GetCapabilitiesResponse();
            response.Capabilities = new Common.Capabilities();
            response.Capabilities.Extension = new Common.CapabilitiesExtension();
            string xAddr = GetBaseXAddr(sm);

            foreach (var category in this.categoryField ?? new CapabilityCategory[] { CapabilityCategory.All })
            {
                if (category == CapabilityCategory.Device || category == CapabilityCategory.All)
                {
                    AddDeviceCapabilities(response, sm, xAddr);
                }

                if (category == CapabilityCategory.Media || category == CapabilityCategory.All)
                {
                    AddMediaCapabilities(response, sm, xAddr);
                }

                if (category == CapabilityCategory.PTZ || category == CapabilityCategory.All)
                {
                    AddPTZCapabilities(response, sm, category, xAddr);
                }

                if (category == CapabilityCategory.Imaging || category == CapabilityCategory.All)
                {
                    AddImagingCapabilities(response, xAddr);
                }

                if (category == CapabilityCategory.Analytics || category == CapabilityCategory.All)
                {
                    AddAnalyticsCapabilities(response, category, xAddr);
                }

                if (category == CapabilityCategory.Events || category == CapabilityCategory.All)
                {
                    AddEventCapabilities(response, xAddr);
                }

                if (category == CapabilityCategory.Recording || category == CapabilityCategory.All)
                {
                    AddRecordingCapabilities(response, sm, xAddr);
                }

                if (category == CapabilityCategory.Search || category == CapabilityCategory.All)
                {
                    AddSearchCapabilities(response, xAddr);
                }

                if (category == CapabilityCategory.Replay || category == CapabilityCategory.All)
                {
                    AddReplayCapabilities(response, xAddr);
                }
            }

            return OnVifService.Serialize(response);
        }

        GetCapabilitiesResponse CreateBaseResponse()
        {
            GetCapabilitiesResponse response = new GetCapabilitiesResponse();
            response.Capabilities = new Common.Capabilities();
            response.Capabilities.Extension = new Common.CapabilitiesExtension();
            return response;
        }

        string GetBaseXAddr(Ion.Framework.Core.IServiceManager sm)
        {
            string ipAddress = System.Convert.ToString(sm.GetPropertyDescription("system.ipaddressv4")?.Value);
            int port = System.Convert.ToInt32(sm.GetPropertyDescription("webserver.port")?.Value);
            int sslPort = System.Convert.ToInt32(sm.GetPropertyDescription("webserver.sslport")?.Value);

            //Default to http and actual port
            string protocol = "http";
            int myPort = port;

            if (Context.Request.Secure)
            {
                //Request is over SSL
                protocol = "https";
                myPort = sslPort;
            }

            return string.Format("{0}://{1}:{2}/onvif/device_service", protocol, ipAddress, myPort);
        }

        void AddDeviceCapabilities(GetCapabilitiesResponse response, Ion.Framework.Core.IServiceManager sm, string xAddr)
        {
            bool hasZerconf = sm.GetPropertyDescription("system.discoveryenabled")?.Value as bool? ?? false;

            response.Capabilities.Device = new Common.DeviceCapabilities()
            {
                System = new Common.SystemCapabilities()
                {
                    DiscoveryBye = true,
                    DiscoveryResolve = true,
                    FirmwareUpgrade = false,
                    RemoteDiscovery = true,
                    SystemLogging = true,
                    SystemBackup = false, 
                    Extension = new Common.SystemCapabilitiesExtension()
                    {
                        HttpFirmwareUpgrade = true,
                        HttpFirmwareUpgradeSpecified = true
                    },
                    SupportedVersions = new Common.OnvifVersion[]
                    {
                        new Common.OnvifVersion()
                        {
                            Major = 2,
                            Minor = 0
                        },
                        new Common.OnvifVersion()
                        {
                          Major = 2,
                          Minor = 10 
                        },
                        new Common.OnvifVersion()
                        {
                            Major = 2,
                            Minor = 20
                        }
                    }
                },

                Network = new Common.NetworkCapabilities()
                {
                    DynDNS = false,
                    IPFilter = false,
                    IPVersion6 = false,
                    ZeroConfiguration = hasZerconf,
                    ZeroConfigurationSpecified = true
                },

                Security = new Common.SecurityCapabilities()
                {
                    AccessPolicyConfig = false,
                    KerberosToken = false,
                    OnboardKeyGeneration = false,
                    RELToken = false,
                    SAMLToken = false,
                    TLS11 = false,
                    TLS12 = true,
                    X509Token = false
                },

                XAddr = xAddr
            };

            object inputConnectorCount = sm.GetPropertyDescription("inputpinmanager.count")?.Value;
            if (inputConnectorCount is int)
            {
                int connectorCount = (int)inputConnectorCount;
                response.Capabilities.Device.IO = new Common.IOCapabilities()
                {
                    InputConnectors = connectorCount,
                    InputConnectorsSpecified = true
                };
            }

            object relayOutputCount = sm.GetPropertyDescription("outputrelaymanager.count")?.Value;
            if (relayOutputCount is int)
            {
                int relayCount = (int)relayOutputCount;
                if (response.Capabilities.Device.IO == null)
                {
                    response.Capabilities.Device.IO = new Common.IOCapabilities();
                }

                response.Capabilities.Device.IO.RelayOutputs = relayCount;
                response.Capabilities.Device.IO.RelayOutputsSpecified = true;

                if (response.Capabilities.Extension.DeviceIO == null)
                {
                    response.Capabilities.Extension.DeviceIO = new Common.DeviceIOCapabilities();
                }

                response.Capabilities.Extension.DeviceIO.RelayOutputs = relayCount;
                response.Capabilities.Extension.DeviceIO.XAddr = xAddr;
            }

            object videoInputCount = sm.GetPropertyDescription("videoinputmanager.count")?.Value;
            if (videoInputCount is int)
            {
                int videoInputs = (int)videoInputCount;
                if (videoInputs > 0)
                {
                    if (response.Capabilities.Extension.DeviceIO == null)
                    {
                        response.Capabilities.Extension.DeviceIO = new Common.DeviceIOCapabilities();
                    }

                    response.Capabilities.Extension.DeviceIO.VideoSources = videoInputs;
                    response.Capabilities.Extension.DeviceIO.XAddr = xAddr;
                }
            }

            object audioInputCount = sm.GetPropertyDescription("audioinputmanager.count")?.Value;
            if (audioInputCount is int)
            {
                int audioInputs = (int)audioInputCount;
                if (audioInputs > 0)
                {
                    if (response.Capabilities.Extension.DeviceIO == null)
                    {
                        response.Capabilities.Extension.DeviceIO = new Common.DeviceIOCapabilities();
                    }

                    response.Capabilities.Extension.DeviceIO.AudioSources = audioInputs;
                    response.Capabilities.Extension.DeviceIO.XAddr = xAddr;
                }
            }

            object audioOutputCount = sm.GetPropertyDescription("audiooutputmanager.count")?.Value;
            if (audioOutputCount is int)
            {
                int audioOutputs = (int)audioOutputCount;
                if (audioOutputs > 0)
                {
                    if (response.Capabilities.Extension.DeviceIO == null)
                    {
                        response.Capabilities.Extension.DeviceIO = new Common.DeviceIOCapabilities();
                    }

                    response.Capabilities.Extension.DeviceIO.AudioOutputs = audioOutputs;
                    response.Capabilities.Extension.DeviceIO.XAddr = xAddr;
                }
            }
        }

        void AddMediaCapabilities(GetCapabilitiesResponse response, Ion.Framework.Core.IServiceManager sm, string xAddr)
        {
            bool multicastIsSupported = true;

            var disableMulticastStreaming = sm.GetPropertyDescription("system.disablemulticaststreaming");
            if(disableMulticastStreaming != null)
            {
                multicastIsSupported = !System.Convert.ToBoolean(disableMulticastStreaming.Value);
            }
            else
            {
                //Check that it is not specified to start at the maximum possible port
                var multicastStartPort = sm.GetPropertyDescription("system.multicaststartport");
                if ((multicastStartPort != null) &&
                    (System.Convert.ToInt32(multicastStartPort.Value) >= System.UInt16.MaxValue)
                    )
                {
                    multicastIsSupported = false;
                }
            }

            response.Capabilities.Media = new Common.MediaCapabilities()
            {
                StreamingCapabilities = new Common.RealTimeStreamingCapabilities()
                {
                    RTP_RTSP_TCP = true,
                    RTP_RTSP_TCPSpecified = true,
                    RTP_TCP = false,
                    RTP_TCPSpecified = true,
                    RTPMulticast = multicastIsSupported,
                    RTPMulticastSpecified = true
                },

                Extension = new Common.MediaCapabilitiesExtension()
                {
                    ProfileCapabilities = new Common.ProfileCapabilities()
                    {
                        MaximumNumberOfProfiles = OnVifHelper.GetMediaInstance().MaximumNumberOfProfiles
                    }
                },

                XAddr = xAddr
            };
        }

        void AddPTZCapabilities(GetCapabilitiesResponse response, Ion.Framework.Core.IServiceManager sm, CapabilityCategory category, string xAddr)
        {
            object ptzCount = sm.GetPropertyDescription("ptz.count")?.Value;
            if (ptzCount is int)
            {
                int ptzCameraCount = (int)ptzCount;
                if (ptzCameraCount > 0)
                {
                    response.Capabilities.PTZ = new Common.PTZCapabilities()
                    {
                        XAddr = xAddr
                    };
                }
                else if (category == CapabilityCategory.PTZ)
                {
                    //The user specifically asked for PTZ capabilities and the device doesn't support it
                    //report ter19: service not supported
                    throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Receiver, Ion.Soap.Common.SoapErrorSubCode.Action, Ion.Soap.Common.SoapErrorSubSubCode.ServiceNotSupported, Ion.Soap.Common.SoapFaultDetail.NoSuchService);
                }
            }
        }

        void AddImagingCapabilities(GetCapabilitiesResponse response, string xAddr)
        {
            response.Capabilities.Imaging = new Common.ImagingCapabilities()
            {
                XAddr = xAddr
            };
        }

        void AddAnalyticsCapabilities(GetCapabilitiesResponse response, CapabilityCategory category, string xAddr)
        {
            var analyticManager = (Ion.Services.Analytics.Common.IAnalyticManager)Ion.Framework.Core.ServiceManager.GetInstance().GetService("AnalyticManagerService");
            if (analyticManager != null)
            {
                response.Capabilities.Analytics = new Common.AnalyticsCapabilities()
                {
                    XAddr = xAddr,
                    RuleSupport = analyticManager.IsAnalyticRulesSupported,
                    AnalyticsModuleSupport = analyticManager.IsAnalyticModulesSupported
                };
            }
            else if (category == CapabilityCategory.Analytics)
            {
                //The user has specifically asked for Analytics and the device doesn't support it
                //report ter19: service not supported
                throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Receiver, Ion.Soap.Common.SoapErrorSubCode.Action, Ion.Soap.Common.SoapErrorSubSubCode.ServiceNotSupported, Ion.Soap.Common.SoapFaultDetail.NoSuchService);
            }
        }

        void AddEventCapabilities(GetCapabilitiesResponse response, string xAddr)
        {
            response.Capabilities.Events = new Common.EventCapabilities()
            {
                XAddr = xAddr,
                WSPausableSubscriptionManagerInterfaceSupport = false,
                WSPullPointSupport = true,
                WSSubscriptionPolicySupport = false
            };
        }

        void AddRecordingCapabilities(GetCapabilitiesResponse response, Ion.Framework.Core.IServiceManager sm, string xAddr)
        {
            //Limit to when recodring is supported
            if (sm.GetPropertyDescription("recorder.enabled") != null)
            {
                response.Capabilities.Extension.Recording = new Common.RecordingCapabilities()
                { 
                    XAddr = xAddr,
                    DynamicRecordings = false,
                    DynamicTracks = false,
                    MaxStringLength = 1024 * 2,
                    MediaProfileSource = true,
                    ReceiverSource = false
                };
            }
        }

        void AddSearchCapabilities(GetCapabilitiesResponse response, string xAddr)
        {
            response.Capabilities.Extension.Search = new Common.SearchCapabilities()
            {
                XAddr = xAddr,
                MetadataSearch = Ion.Framework.BoardInfoWrapper.GetBoardType(Ion.Framework.BoardInfoBoard.BoardMain) != Ion.Framework.BoardInfoBoardType.Max33YL //ION-6167: Metadata search not supported on yellowline
            };
        }

        void AddReplayCapabilities(GetCapabilitiesResponse response, string xAddr)
        {
            response.Capabilities.Extension.Replay = new Common.ReplayCapabilities()
            {
                XAddr = xAddr
            };
        }

        void CreateNetworkCapabilities(Common.DeviceCapabilities device)
        {
            device.Network = new Common.NetworkCapabilities();

            device.Network.DynDNS = false;
            device.Network.DynDNSSpecified = true;

            device.Network.IPFilter = false;
            device.Network.IPFilterSpecified = true;

            device.Network.IPVersion6 = false;
            device.Network.IPVersion6Specified = true;

            device.Network.ZeroConfiguration = true;
            device.Network.ZeroConfigurationSpecified = true;

            device.Network.Extension = new Common.NetworkCapabilitiesExtension();
            device.Network.Extension.Dot11ConfigurationSpecified = true;

            if (!string.IsNullOrEmpty(OnVifHelper.GetInstance().IsWireless80211Supported()))
            {
                device.Network.Extension.Dot11Configuration = true;
            }
            else
            {
                device.Network.Extension.Dot11Configuration = false;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    public class GetCapabilitiesResponse {
        private Ion.Services.Web.OnVif.Common.Capabilities capabilitiesField;

        public Ion.Services.Web.OnVif.Common.Capabilities Capabilities {
            get {
                return this.capabilitiesField;
            }
            set {
                this.capabilitiesField = value;
            }
        }
    }
}
