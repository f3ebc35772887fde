namespace Ion.Services.Web.OnVif.Event {
    using System.Xml.Serialization;
    using AttributedURIType = Ion.Services.Web.OnVif.Common.AttributedURIType;
    using DateTime = System.DateTime;
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.XPath;
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Logging;
    using Ion.Soap.Common;
    using System.Net.Sockets;
    using Ion.Framework.Helpers;
    using Ion.Framework.Data;
    using Ion.Services.Core.Common;
    using Ion.Services.Core.Data;
    using Ion.Services.Web.Core;
    using Ion.Services.Analytics.Common;
    using Ion.Services.Media.Common;
    using Ion.Services.Cloud.Common;
    using Ion.Services.AssetArchiver.Common;
    using Ion.Services.ThirdParties.Common;
    using Ion.Services.Web.OnVif.Media;
    using System.Xml.Linq;
    using Ion.Services.Ports.Common;
    using Ion.Services.Web.OnVif;
    using Ion.Services.Web.OnVif.Common;
    using Duration = System.Int32;

    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/events/wsdl")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.ipaddressv4,webserver.port,webserver.sslport,webserver.accepthttpsonly&format=noformat")]
    public partial class CreatePullPointSubscription : OnVifBase {
        private Ion.Services.Web.OnVif.Common.FilterType filterField;
		
        private string initialTerminationTimeField;
        
        private CreatePullPointSubscriptionSubscriptionPolicy subscriptionPolicyField;
        
        private System.Xml.XmlElement[] anyField;

        private Ion.Services.Web.Core.HttpContext context;

        public override OnVifAccess GetAccessLevel {
            get { return OnVifAccess.readmedia; }
        }

        public override global::System.Uri GetIonApiRequest(Ion.Services.Web.Core.HttpContext context) {
            this.context = context;
            return base.GetIonApiRequest(context);
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args) {
            CreatePullPointSubscriptionResponse resp = new CreatePullPointSubscriptionResponse();
            string ipAddress = Convert.ToString(args.GetHttpComponent("system").GetAttribute("ipaddressv4").PropertyDescription.Value);
            int onvifPort = Convert.ToInt32(args.GetHttpComponent("webserver").GetAttribute("port").PropertyDescription.Value);
            int onvifPortSsl = Convert.ToInt32(args.GetHttpComponent("webserver").GetAttribute("sslport").PropertyDescription.Value);

            string serviceUri = "http";
            int port = onvifPort;
            if (this.Context.Request.Secure) {
                serviceUri = "https";
                port = onvifPortSsl;
            }

            args.SoapHeaderAction = "http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionResponse";
            HttpEventManagerEntry entry = null;
            List<String> topics = new List<string>();
            try {
                if (filterField != null) {
                    if (filterField.Any == null) {
                        args.SoapHeaderAction = "http://www.w3.org/2005/08/addressing/soap/fault";
                        throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Unknown, SoapErrorSubSubCode.InvalidFilterFault, SoapFaultDetail.InvalidFilterFault);
                    }
                    List <XElement> contentFilters = new List<XElement>();
                    foreach (XmlElement element in filterField.Any) {
                        if (String.Compare(element.LocalName, "TopicExpression", true) == 0) {
                            if ((element.Attributes["Dialect"] != null) && !OnVifHelper.GetInstance().IsTopicDialectSupported(element.Attributes["Dialect"].Value)) {
                                args.SoapHeaderAction = "http://www.w3.org/2005/08/addressing/soap/fault";
                                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Unknown, SoapErrorSubSubCode.TopicExpressionDialectUnknownFault, SoapFaultDetail.TopicExpressionDialectUnknownFault);
                            }
                            foreach (string tp in element.InnerText.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)) {
                                string shortenName = null;
                                if (!OnVifHelper.GetInstance().IsTopicSupported(tp, out shortenName)) {
                                    args.SoapHeaderAction = "http://www.w3.org/2005/08/addressing/soap/fault";
                                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Unknown, SoapErrorSubSubCode.TopicNotSupportedFault, SoapFaultDetail.TopicNotSupportedFault);
                                }
                                topics.Add(shortenName);
                            }
                        }
                        else if (String.Compare(element.LocalName, "MessageContent", true) == 0) {
                            XElement xml = XElement.Parse(element.OuterXml);
                            try {
                                XPathExpression e = XPathExpression.Compile(xml.Value);
                                if (e == null) {
                                    args.SoapHeaderAction = "http://www.w3.org/2005/08/addressing/soap/fault";
                                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Unknown, SoapErrorSubSubCode.InvalidMessageContentExpressionFault, SoapFaultDetail.InvalidMessageContentExpressionFault);
                                }
                            }
                            catch {
                                args.SoapHeaderAction = "http://www.w3.org/2005/08/addressing/soap/fault";
                                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Unknown, SoapErrorSubSubCode.InvalidMessageContentExpressionFault, SoapFaultDetail.InvalidMessageContentExpressionFault);
                            }
                            contentFilters.Add(xml);
                        }
                    }
                    if ((contentFilters.Count > 0) && (topics.Count == 0)) {
                        topics.AddRange(OnVifHelper.GetInstance().Topics);
                    }
                    entry = this.RegisterSubscriber(topics.ToArray(), contentFilters.ToArray(), resp, args);
                }
                else {
                    entry = this.RegisterSubscriber(OnVifHelper.GetInstance().Topics, null, resp, args);
                }

                resp.SubscriptionReference = new Ion.Services.Web.OnVif.Common.EndpointReferenceType();
                resp.SubscriptionReference.Address = new AttributedURIType();
                resp.SubscriptionReference.Address.Value = string.Format("{0}://{1}:{2}/onvif/subs_mgr/{3}", serviceUri, ipAddress, port, entry.Id);
            }
            catch (SoapException) {
                throw;
            }
            catch {
                args.SoapHeaderAction = "http://www.w3.org/2005/08/addressing/soap/fault";
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Unknown, SoapErrorSubSubCode.TopicNotSupportedFault, SoapFaultDetail.TopicNotSupportedFault);
            }

            return OnVifService.Serialize(resp);
        }

        private HttpEventManagerEntry RegisterSubscriber(string[] topics, XElement[] contentFilters, CreatePullPointSubscriptionResponse resp, HttpRequestArgs args) {
            this.context.EventDispatcher = new HttpOnVifEventDispatcher();
            this.context.EventDispatcher.EventMode = HttpEventMode.pull;
            if (contentFilters != null) {
                ((HttpOnVifEventDispatcher)this.context.EventDispatcher).ContentFilter = contentFilters;
            }

            HttpEventManagerEntry entry = HttpEventManager.GetInstance().Register(this.context, args, null);

            foreach (string topic in topics) {
                HttpEventInfo hei = HttpAttributeInfoManager.GetInstance().GetEventInfo(OnVifHelper.GetInstance().TranslateTopic(topic));
                if (hei != null) {
                    entry.AddTopicSource(hei, "*");
                }
            }

            Duration duration = 60000;
            if (!String.IsNullOrEmpty(initialTerminationTimeField)) {
                duration = OnVifBase.GetNumberOfSeconds(initialTerminationTimeField.Trim(new char[] { '\r', '\n', ' ' })) * 1000;
                if (duration == -1000) {
                    DateTime terminationTime = DateTime.UtcNow;
                    if (DateTime.TryParse(initialTerminationTimeField, out terminationTime)) {
                        duration = (Duration)terminationTime.Subtract(DateTime.UtcNow).TotalMilliseconds;
                    }
                }
            }
            entry.Heartbeat = duration;
            OnVifHelper.GetInstance().RegisterEventSubscriber(entry.Id, entry);
            resp.CurrentTime = DateTime.UtcNow;
            resp.TerminationTime = (DateTime?)resp.CurrentTime.AddMilliseconds(duration);

            return entry;
        }

        public Ion.Services.Web.OnVif.Common.FilterType Filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InitialTerminationTime {
            get {
                return this.initialTerminationTimeField;
            }
            set {
                this.initialTerminationTimeField = value;
            }
        }
        
        public CreatePullPointSubscriptionSubscriptionPolicy SubscriptionPolicy {
            get {
                return this.subscriptionPolicyField;
            }
            set {
                this.subscriptionPolicyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/events/wsdl")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CreatePullPointSubscriptionSubscriptionPolicy {
        private System.Xml.XmlElement[] anyField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/events/wsdl")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CreatePullPointSubscriptionResponse {
        
        private Ion.Services.Web.OnVif.Common.EndpointReferenceType subscriptionReferenceField;
		
        private System.DateTime currentTimeField;
        
        private DateTime? terminationTimeField;
        
        private System.Xml.XmlElement[] anyField;
        
        public Ion.Services.Web.OnVif.Common.EndpointReferenceType SubscriptionReference {
            get {
                return this.subscriptionReferenceField;
            }
            set {
                this.subscriptionReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
        public System.DateTime CurrentTime {
            get {
                return this.currentTimeField;
            }
            set {
                this.currentTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2", IsNullable=true)]
        public DateTime? TerminationTime {
            get {
                return this.terminationTimeField;
            }
            set {
                this.terminationTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }
}
