namespace Ion.Services.Web.OnVif.Device {
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    [IonApiMappingRequestAttribute("/services/configuration.ion", "sel=paramlist&params=videoinputmanager.count,audioinputmanager.count,audiooutputmanager.count,outputrelaymanager.count,inputpinmanager.count,webserver.port,serialportmanager.count,webserver.sslport,webserver.accepthttpsonly,system.ipaddressv4,system.discoveryenabled,ptz.count&format=noformat")]
    public class GetServices : OnVifBase, System.Xml.Serialization.IXmlSerializable
    {
        private bool includeCapabilityField;

        public override OnVifAccess GetAccessLevel
        {
            get{ return OnVifAccess.preauth; }
        }

        public override string SerializeFromGetRequest(Ion.Services.Web.Core.HttpRequestArgs args)
        {

            try
            {

                var sm = Ion.Framework.Core.ServiceManager.GetInstance();
                var response = new GetServicesResponse();
                var boardType = Ion.Framework.BoardInfoWrapper.GetBoardType(Ion.Framework.BoardInfoBoard.Motherboard);

                var device_ip_address = Convert.ToString(sm.GetPropertyDescription("system.ipaddressv4")?.Value);
                var httpPortNumber = Convert.ToInt32(sm.GetPropertyDescription("webserver.port")?.Value);
                var httpsPortNumber = Convert.ToInt32(sm.GetPropertyDescription("webserver.sslport")?.Value);

                string protocol = Context.Request.Secure ? "https" : "http";
                int portNumber = Context.Request.Secure ? httpsPortNumber : httpPortNumber;
                string serviceAddress = $"{protocol}://{device_ip_address}:{portNumber}/onvif/device_service";

                int vsCount = OnVifHelper.GetMediaInstance().GetVideoSourceConfigurations(Context.ListenerBindingInfo.BoardId).Count;
                int aiCount = GetCount(sm, "audioinputmanager.count");
                int aoCount = GetCount(sm, "audiooutputmanager.count");
                int orCount = GetCount(sm, "outputrelaymanager.count");
                int spCount = GetCount(sm, "serialportmanager.count");
                int ipCount = GetCount(sm, "inputpinmanager.count");
                int ptzCount = GetCount(sm, "ptz.count");
                bool analyticsSupported = false;
                bool supportMulticast = CheckMulticastSupport(sm);

                var services = new System.Collections.Generic.List<Service>();

                AddDeviceService(services, sm, serviceAddress, includeCapabilityField);
                AddMediaService(services, serviceAddress, includeCapabilityField, supportMulticast);
                AddImagingService(services, serviceAddress, includeCapabilityField);
                AddDeviceIOService(services, serviceAddress, includeCapabilityField, vsCount, aiCount, aoCount, orCount, spCount, ipCount);

                if (boardType != Ion.Framework.BoardInfoBoardType.RMT220)
                {
                    AddPTZService(services, serviceAddress, includeCapabilityField, ptzCount);
                    analyticsSupported = AddAnalyticsService(services, serviceAddress, includeCapabilityField);
                }

                AddEventService(services, serviceAddress, includeCapabilityField);

                if (boardType != Ion.Framework.BoardInfoBoardType.RMT220)
                {
                    string profileCaps = GetProfileCapabilities(vsCount, aiCount, aoCount, ptzCount, analyticsSupported);
                    AddMedia2Service(services, serviceAddress, includeCapabilityField, supportMulticast, profileCaps);
                }

                AddRecordingServices(services, serviceAddress, includeCapabilityField);
                AddSearchService(services, serviceAddress, includeCapabilityField);
                AddReplayService(services, serviceAddress, includeCapabilityField);

                response.Service = services.ToArray();
                return OnVifService.Serialize(response);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error in SerializeFromGetRequest: " + ex.Message);
                throw;
            }
        }

        private int GetCount(Ion.Framework.Core.IServiceManager sm, string propertyName)
        {
            return (sm.GetPropertyDescription(propertyName)?.Value as int?) ?? 0;
        }

        private bool CheckMulticastSupport(Ion.Framework.Core.IServiceManager sm)
        {
            var value = sm.GetPropertyDescription("system.disablemulticaststreaming")?.Value;
            if (value is bool) return !(bool)value;
            
            value = sm.GetPropertyDescription("system.multicaststartport")?.Value;
            if (value is int) return (int)value < 65535;
            
            return true;
        }

        private string GetProfileCapabilities(int vsCount, int aiCount, int aoCount, int ptzCount, bool analyticsSupported)
        {
            var profileCaps = new System.Text.StringBuilder();
            if (vsCount > 0)
            {
                if (Ion.Framework.BoardInfoWrapper.GetBoardType(Ion.Framework.BoardInfoBoard.Motherboard) == Ion.Framework.BoardInfoBoardType.RMT220)
                    profileCaps.Append("VideoSource VideoEncoder ");
                else
                    profileCaps.Append("VideoSource VideoEncoder Metadata ");
            }
            if (aiCount > 0) profileCaps.Append("AudioSource AudioEncoder ");
            if (aoCount > 0) profileCaps.Append("AudioOutput AudioDecoder ");
            if (ptzCount > 0) profileCaps.Append("PTZ ");
            if (analyticsSupported) profileCaps.Append("Analytics ");
            
            return profileCaps.ToString().Trim();
        }

        private void AddDeviceService(System.Collections.Generic.List<Service> services, Ion.Framework.Core.IServiceManager sm, string serviceAddress, bool includeCapabilityField)
        {
            var service = new Service()
            {
                Namespace = "http://www.onvif.org/ver10/device/wsdl",
                Version = new Ion.Services.Web.OnVif.Common.OnvifVersion() { Major = 2, Minor = 21 },
                XAddr = serviceAddress
            };

            if (includeCapabilityField)
            {
                var doc = new System.Xml.XmlDocument { XmlResolver = null };
                var wirelessInterfaces = OnVifHelper.GetInstance().IsWireless80211Supported();

                var sb = new System.Text.StringBuilder();
                sb.Append("<tds:Capabilities xmlns:tds='http://www.onvif.org/ver10/device/wsdl'> ");
                sb.Append("<tds:Network IPFilter='false' ZeroConfiguration='true' IPVersion6='false' DynDNS='false'");
                sb.Append(" Dot11Configuration=\"" + (!string.IsNullOrEmpty(wirelessInterfaces) ? "true" : "false") + "\" HostnameFromDHCP=\"false\" NTP=\"1\" /> ");
                sb.Append("<tds:Security TLS1.0='false' TLS1.1='false' ");
                sb.Append("TLS1.2='true' OnboardKeyGeneration='false' AccessPolicyConfig='false' DefaultAccessPolicy='false' Dot1X='false' ");
                sb.Append("RemoteUserHandling='false' X.509Token='false' SAMLToken='false' KerberosToken='false' UsernameToken='true' HttpDigest='true' ");
                sb.Append("RELToken='false' /> ");
                sb.Append("<tds:System DiscoveryResolve='true' DiscoveryBye='true' RemoteDiscovery='true' ");
                sb.Append("SystemBackup='false' SystemLogging='false' FirmwareUpgrade='false' HttpFirmwareUpgrade='true' HttpSystemBackup='false' ");
                sb.Append("HttpSystemLogging='true' HttpSupportInformation='false'/>");
                sb.Append("</tds:Capabilities>");
                doc.InnerXml = sb.ToString();
                service.Capabilities = doc.DocumentElement;
            }
            services.Add(service);
        }

        private void AddMediaService(System.Collections.Generic.List<Service> services, string serviceAddress, bool includeCapabilityField, bool supportMulticast)
        {
            var service = new Service()
            {
                Namespace = "http://www.onvif.org/ver10/media/wsdl",
                Version = new Ion.Services.Web.OnVif.Common.OnvifVersion() { Major = 2, Minor = 21 },
                XAddr = serviceAddress
            };

            if (includeCapabilityField)
            {
                var doc = new System.Xml.XmlDocument { XmlResolver = null };
                doc.InnerXml = "<trt:Capabilities xmlns:trt='http://www.onvif.org/ver10/media/wsdl' SnapshotUri='true' " +
                    $"Rotation='false'> <trt:ProfileCapabilities MaximumNumberOfProfiles='{OnVifHelper.GetMediaInstance().MaximumNumberOfProfiles}' /> " +
                    "<trt:StreamingCapabilities RTPMulticast='" + supportMulticast.ToString().ToLower() + "' RTP_TCP='false' RTP_RTSP_TCP='true' NonAggregateControl='false' /> " +
                    "</trt:Capabilities>";
                service.Capabilities = doc.DocumentElement;
            }
            services.Add(service);
        }

        private void AddImagingService(System.Collections.Generic.List<Service> services, string serviceAddress, bool includeCapabilityField)
        {
            var service = new Service()
            {
                Namespace = "http://www.onvif.org/ver20/imaging/wsdl",
                Version = new Ion.Services.Web.OnVif.Common.OnvifVersion() { Major = 2, Minor = 21 },
                XAddr = serviceAddress
            };

            if (includeCapabilityField)
            {
                var doc = new System.Xml.XmlDocument { XmlResolver = null };
                doc.InnerXml = "<timg:Capabilities xmlns:timg='http://www.onvif.org/ver20/imaging/wsdl' ImageStabilization='false' />";
                service.Capabilities = doc.DocumentElement;
            }
            services.Add(service);
        }

        private void AddDeviceIOService(System.Collections.Generic.List<Service> services, string serviceAddress, bool includeCapabilityField, int vsCount, int aiCount, int aoCount, int orCount, int spCount, int ipCount)
        {
            var service = new Service()
            {
                Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl",
                Version = new Ion.Services.Web.OnVif.Common.OnvifVersion() { Major = 2, Minor = 21 },
                XAddr = serviceAddress
            };

            if (includeCapabilityField)
            {
                var doc = new System.Xml.XmlDocument { XmlResolver = null };
                var sb = new System.Text.StringBuilder("<tmd:Capabilities xmlns:tmd='http://www.onvif.org/ver10/deviceIO/wsdl'");
                
                if (vsCount > 0) sb.Append($" VideoSources='{vsCount}' ");
                if (aiCount > 0) sb.Append($" AudioSources='{aiCount}' ");
                if (aoCount > 0) sb.Append($" AudioOutputs='{aoCount}' ");
                if (orCount > 0) sb.Append($" RelayOutputs='{orCount}' ");
                if (spCount > 0) sb.Append($" SerialPorts='{spCount}' ");
                if (ipCount > 0) sb.Append($" DigitalInputs='{ipCount}'");
                
                sb.Append("/>");
                doc.InnerXml = sb.ToString();
                service.Capabilities = doc.DocumentElement;
            }
            services.Add(service);
        }

        private void AddPTZService(System.Collections.Generic.List<Service> services, string serviceAddress, bool includeCapabilityField, int ptzCount)
        {
            if (ptzCount > 0)
            {
                var service = new Service()
                {
                    Namespace = "http://www.onvif.org/ver20/ptz/wsdl",
                    Version = new Ion.Services.Web.OnVif.Common.OnvifVersion() { Major = 2, Minor = 21 },
                    XAddr = serviceAddress
                };

                if (includeCapabilityField)
                {
                    bool supportPositionQuerying = OnVifHelper.GetPtzInstance().IsPtzSupportingPositionQuerying();
                    var doc = new System.Xml.XmlDocument { XmlResolver = null };
                    doc.InnerXml = "<tptz:Capabilities xmlns:tptz=\"http://www.onvif.org/ver20/ptz/wsdl\" EFlip=\"false\" Reverse=\"false\" MoveStatus=\"true\" StatusPosition=\"" + (supportPositionQuerying ? "true" : "false") + "\" GetCompatibleConfigurations=\"true\" />";
                    service.Capabilities = doc.DocumentElement;
                }
                services.Add(service);
            }
        }

        private bool AddAnalyticsService(System.Collections.Generic.List<Service> services, string serviceAddress, bool includeCapabilityField)
        {
            bool analyticsSupported = false;
            var smService = Ion.Framework.Core.ServiceManager.GetInstance().GetService("AnalyticManagerService");
            if (smService != null)
            {
                var service = new Service()
                {
                    Namespace = "http://www.onvif.org/ver20/analytics/wsdl",
                    Version = new Ion.Services.Web.OnVif.Common.OnvifVersion() { Major = 17, Minor = 12 },
                    XAddr = serviceAddress
                };

                if (includeCapabilityField)
                {
                    var doc = new System.Xml.XmlDocument();
                    string ruleSupport = ((Ion.Services.Analytics.Common.IAnalyticManager)smService).IsAnalyticRulesSupported ? "true" : "false";
                    string moduleSupport = ((Ion.Services.Analytics.Common.IAnalyticManager)smService).IsAnalyticModulesSupported ? "true" : "false";
                    doc.InnerXml = "<tan:Capabilities xmlns:tan=\"http://www.onvif.org/ver20/analytics/wsdl\" RuleSupport='" + ruleSupport + "' AnalyticsModuleSupport='" + moduleSupport + "' CellBasedSceneDescriptionSupported='false'/>";
                    service.Capabilities = doc.DocumentElement;
                }
                services.Add(service);
                analyticsSupported = true;
            }
            return analyticsSupported;
        }

        private void AddEventService(System.Collections.Generic.List<Service> services, string serviceAddress, bool includeCapabilityField)
        {
            var service = new Service()
            {
                Namespace = Ion.Framework.CommonNamespaces.EventsNamespace,
                Version = new Ion.Services.Web.OnVif.Common.OnvifVersion() { Major = 2, Minor = 21 },
                XAddr = serviceAddress
            };

            if (includeCapabilityField)
            {
                var doc = new System.Xml.XmlDocument { XmlResolver = null };
                doc.InnerXml = "<tev:Capabilities xmlns:tev=\"" + Ion.Framework.CommonNamespaces.EventsNamespace + "\" MaxPullPoints='20' MaxNotificationProducers='20' RateLimitPolicySupport='false' WSPullPointSupport='true' WSSubscriptionPolicySupport='false'/>";
                service.Capabilities = doc.DocumentElement;
            }
            services.Add(service);
        }

        private void AddMedia2Service(System.Collections.Generic.List<Service> services, string serviceAddress, bool includeCapabilityField, bool supportMulticast, string profileCaps)
        {
            var service = new Service()
            {
                Namespace = "http://www.onvif.org/ver20/media/wsdl",
                Version = new Ion.Services.Web.OnVif.Common.OnvifVersion() { Major = 17, Minor = 12 },
                XAddr = serviceAddress
            };

            if (includeCapabilityField)
            {
                var doc = new System.Xml.XmlDocument { XmlResolver = null };
                doc.InnerXml = "<Capabilities xmlns='" + Ion.Framework.CommonNamespaces.OnVifMedia2Namespace + "' SnapshotUri='true' Rotation='false' VideoSourceMode='false' OSD='true' TemporaryOSDText='false' Mask='false' SourceMask='false'>" +
                    $"<ProfileCapabilities MaximumNumberOfProfiles='{OnVifHelper.GetMediaInstance().MaximumNumberOfProfiles}' " +
                    "ConfigurationsSupported='" + profileCaps + "'/>" +
                    "<StreamingCapabilities RTSPStreaming='true' RTPMulticast='" + supportMulticast.ToString().ToLower() + "' RTP_RTSP_TCP='true' RTP_TCP='false' NonAggregateControl='false'/>" +
                    "</Capabilities>";
                service.Capabilities = doc.DocumentElement;
            }
            services.Add(service);
        }

        private void AddRecordingServices(System.Collections.Generic.List<Service> services, string serviceAddress, bool includeCapabilityField)
        {
            var cap = OnVifHelper.GetRecordingInstance().GetRecordingServiceCapabilities;
            if (cap != null)
            {
                var smRecordingService = Ion.Framework.Core.ServiceManager.GetInstance().GetService("RecorderService") as Ion.Services.Media.Common.IMediaRecorder;
                if (smRecordingService != null && ((Ion.Services.Media.Recorder.RecorderService)smRecordingService).Enabled)
                {
                    var service = new Service()
                    {
                        Namespace = "http://www.onvif.org/ver10/recording/wsdl",
                        Version = new Ion.Services.Web.OnVif.Common.OnvifVersion() { Major = 19, Minor = 6 },
                        XAddr = serviceAddress
                    };

                    if (includeCapabilityField)
                    {
                        var doc = new System.Xml.XmlDocument { XmlResolver = null };
                        var sb = new System.Text.StringBuilder();
                        sb.Append("<trc:Capabilities xmlns:trc=\"http://www.onvif.org/ver10/recording/wsdl\"");
                        sb.Append(" DynamicRecordings='" + (cap.DynamicRecordingsSpecified ? cap.DynamicRecordings : false).ToString().ToLower() + "'");
                        sb.Append(" DynamicTracks='" + (cap.DynamicTracksSpecified ? cap.DynamicTracks : false).ToString().ToLower() + "'");
                        sb.Append(" Encoding='" + string.Join(" ", cap.Encoding) + "'");
                        sb.Append($" MaxRate='{(cap.MaxRateSpecified ? cap.MaxRate : 0)}'");
                        sb.Append($" MaxRecordingJobs='{(cap.MaxRecordingJobsSpecified ? cap.MaxRecordingJobs : 0)}'");
                        sb.Append($" MaxRecordings='{(cap.MaxRecordingsSpecified ? cap.MaxRecordings : 0)}'");
                        sb.Append($" MaxTotalRate='{(cap.MaxTotalRateSpecified ? cap.MaxTotalRate : 0)}'");

                        if (Ion.Framework.BoardInfoWrapper.GetBoardType(Ion.Framework.BoardInfoBoard.Motherboard) != Ion.Framework.BoardInfoBoardType.RMT220)
                        {
                            sb.Append(" MetadataRecording='" + (cap.MetadataRecordingSpecified ? cap.MetadataRecording : false).ToString().ToLower() + "'");
                        }
                        sb.Append(" Options='" + (cap.OptionsSpecified ? cap.Options : false).ToString().ToLower() + "'");
                        sb.Append(" SupportedExportFileFormats='" + string.Join(" ", cap.SupportedExportFileFormats) + "'");
                        sb.Append("/>");
                        doc.InnerXml = sb.ToString();
                        service.Capabilities = doc.DocumentElement;
                    }
                    services.Add(service);
                }
            }
        }

        private void AddSearchService(System.Collections.Generic.List<Service> services, string serviceAddress, bool includeCapabilityField)
        {
            var cap = OnVifHelper.GetRecordingInstance().GetSearchServiceCapabilities;
            if (cap != null)
            {
                var service = new Service()
                {
                    Namespace = "http://www.onvif.org/ver10/search/wsdl",
                    Version = new Ion.Services.Web.OnVif.Common.OnvifVersion() { Major = 18, Minor = 12 },
                    XAddr = serviceAddress
                };

                if (includeCapabilityField)
                {
                    var doc = new System.Xml.XmlDocument { XmlResolver = null };
                    var sb = new System.Text.StringBuilder();
                    sb.Append("<tse:Capabilities xmlns:tse=\"http://www.onvif.org/ver10/search/wsdl\"");
                    sb.Append(" GeneralStartEvents='" + (cap.GeneralStartEventsSpecified ? cap.GeneralStartEvents : false).ToString().ToLower() + "'");
                    if (Ion.Framework.BoardInfoWrapper.GetBoardType(Ion.Framework.BoardInfoBoard.Motherboard) != Ion.Framework.BoardInfoBoardType.RMT220)
                    {
                        sb.Append(" MetadataSearch='" + (cap.MetadataSearchSpecified ? cap.MetadataSearch : false).ToString().ToLower() + "'");
                    }
                    sb.Append("/>");
                    doc.InnerXml = sb.ToString();
                    service.Capabilities = doc.DocumentElement;
                }
                services.Add(service);
            }
        }

        private void AddReplayService(System.Collections.Generic.List<Service> services, string serviceAddress, bool includeCapabilityField)
        {
            var cap = OnVifHelper.GetRecordingInstance().GetReplayServiceCapabilities;
            if (cap != null)
            {
                var service = new Service()
                {
                    Namespace = "http://www.onvif.org/ver10/replay/wsdl",
                    Version = new Ion.Services.Web.OnVif.Common.OnvifVersion() { Major = 17, Minor = 6 },
                    XAddr = serviceAddress
                };

                if (includeCapabilityField)
                {
                    var doc = new System.Xml.XmlDocument { XmlResolver = null };
                    var sb = new System.Text.StringBuilder();
                    sb.Append("<trp:Capabilities xmlns:trp=\"http://www.onvif.org/ver10/replay/wsdl\"");
                    sb.Append(" ReversePlayback='" + (cap.ReversePlaybackSpecified ? cap.ReversePlayback : false).ToString().ToLower() + "'");
                    sb.Append(" RTP_RTSP_TCP='" + (cap.RTP_RTSP_TCPSpecified ? cap.RTP_RTSP_TCP : false).ToString().ToLower() + "'");
                    sb.Append(" RTSPWebSocketUri='" + cap.RTSPWebSocketUri + "'");
                    sb.Append($" SessionTimeoutRange='{cap.SessionTimeoutRange[0]} {cap.SessionTimeoutRange[1]}'");
                    sb.Append("/>");
                    doc.InnerXml = sb.ToString();
                    service.Capabilities = doc.DocumentElement;
                }
                services.Add(service);
            }
        }

        public bool IncludeCapability
        {
            get{ return includeCapabilityField; }
            set{ includeCapabilityField = value; }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            //<IncludeCapability>false</IncludeCapability>
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.LocalName == "IncludeCapability")
                {
                    this.IncludeCapability = Convert.ToBoolean(reader.ReadString());
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new NotSupportedException();
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    public class GetServicesResponse {
        
        private Service[] serviceField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Service")]
        public Service[] Service {
            get {
                return this.serviceField;
            }
            set {
                this.serviceField = value;
            }
        }
    }
}
