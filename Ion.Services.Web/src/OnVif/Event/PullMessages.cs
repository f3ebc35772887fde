namespace Ion.Services.Web.OnVif.Event {
    using System.Xml.Serialization;
    using DateTime = System.DateTime;
    using System.Threading;
    using System;
    using System.Collections.Generic;
    using System.Xml;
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
    using Ion.Services.Web.OnVif.Common;
    using System.Xml.Linq;

    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/events/wsdl")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public partial class PullMessages : OnVifBase {
        private string timeoutField;
		
        private int messageLimitField;
        
        private System.Xml.XmlElement[] anyField;

        private Ion.Services.Web.Core.HttpContext context;

        public override OnVifAccess GetAccessLevel {
            get { return OnVifAccess.readsystem; }
        }

        public override global::System.Uri GetIonApiRequest(Ion.Services.Web.Core.HttpContext context) {
            this.context = context;
            return base.GetIonApiRequest(context);
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args) {
            PullMessagesResponse resp = new PullMessagesResponse();
            Int32 entryId = -1;
            DateTime mp1 = DateTime.UtcNow;

            if (this.Data != null) {
                entryId = Convert.ToInt32(this.Data);
            }
            if (!OnVifHelper.GetInstance().IsSubscriberRegistered(entryId)) {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Unknown, SoapErrorSubSubCode.ResourceUnknownFault, SoapFaultDetail.ResourceUnknownFault);
            }
            OnVifHelper.GetInstance().RenewEventSubscriber(entryId, -1);

            int timeout = 0;
            timeout = OnVifBase.GetNumberOfSeconds(timeoutField.Trim(new char[] { '\r', '\n', ' ' })) * 1000;

            HttpEventManagerEntry entry = OnVifHelper.GetInstance().GetEventManagerEntry(entryId);
            if (entry != null) {
                List<NotificationMessageHolderType> notifications = new List<NotificationMessageHolderType>();
                DateTime pullStart = DateTime.UtcNow;
                Int32 pullTimeout = timeout;

                for (Int32 i = 0; i < this.messageLimitField; i++) {
                    if (entry.IsDisposed) {
                        resp.CurrentTime = DateTime.UtcNow;
                        resp.TerminationTime = resp.CurrentTime.AddMilliseconds(entry.Heartbeat);
                        args.SoapHeaderAction = "http://www.onvif.org/ver10/events/wsdl/PullPointSubscription/PullMessagesResponse";
                        return OnVifService.Serialize(resp);
                    }
                    if (DateTime.UtcNow.Subtract(pullStart).TotalMilliseconds > pullTimeout) {
                        break;
                    }
                    String topic = null, dialect = null;
                    XElement message = ((IOnVifHttpEventDispatcher)entry.Context.EventDispatcher).GetPendingEvents(timeout, out topic, out dialect);
                    if (message != null) {
                        NotificationMessageHolderType nmht = new NotificationMessageHolderType();
                        nmht.Message = message.ToXmlElement();
                        nmht.Topic = new TopicExpressionType();
                        nmht.Topic.Dialect = dialect;
                        XmlNode node = new XmlDocument() { XmlResolver = null }.CreateNode(XmlNodeType.Text, "Topic", "");
                        node.InnerText = topic;
                        List<XmlNode> nodes = new List<XmlNode>();
                        nodes.Add(node);
                        nmht.Topic.Any = nodes.ToArray();
                        notifications.Add(nmht);
                        timeout = 0;
                    }
                    if (((IOnVifHttpEventDispatcher)entry.Context.EventDispatcher).PendingEventCount == 0) {
                        break;
                    }
                }
                if (notifications.Count > 0) {

                    IonLogger.GetInstance().Log(TraceModule.Events, TraceLevel.Debug, "PullMessages will send {0} events and {2} remains in queue - {1} ms", notifications.Count, DateTime.UtcNow.Subtract(mp1).TotalMilliseconds, ((IOnVifHttpEventDispatcher)entry.Context.EventDispatcher).PendingEventCount);

                    resp.NotificationMessage = notifications.ToArray();
                }
            }
            OnVifHelper.GetInstance()?.RenewEventSubscriber(entryId, -1);
            resp.CurrentTime = DateTime.UtcNow;
            resp.TerminationTime = entry != null ? resp.CurrentTime.AddMilliseconds(entry.Heartbeat) : resp.CurrentTime;

            args.SoapHeaderAction = "http://www.onvif.org/ver10/events/wsdl/PullPointSubscription/PullMessagesResponse";
            return OnVifService.Serialize(resp);
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string Timeout {
            get {
                return this.timeoutField;
            }
            set {
                this.timeoutField = value;
            }
        }
        
        public int MessageLimit {
            get {
                return this.messageLimitField;
            }
            set {
                this.messageLimitField = value;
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
    
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/events/wsdl")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PullMessagesResponse : System.Xml.Serialization.IXmlSerializable {
        private System.DateTime currentTimeField;
		
        private System.DateTime terminationTimeField;
        
        private NotificationMessageHolderType[] notificationMessageField;

        public System.DateTime CurrentTime {
            get {
                return this.currentTimeField;
            }
            set {
                this.currentTimeField = value;
            }
        }
        
        public System.DateTime TerminationTime {
            get {
                return this.terminationTimeField;
            }
            set {
                this.terminationTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("NotificationMessage", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        public NotificationMessageHolderType[] NotificationMessage {
            get {
                return this.notificationMessageField;
            }
            set {
                this.notificationMessageField = value;
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema() {
            throw new System.NotSupportedException();
        }

        public void ReadXml(System.Xml.XmlReader reader) {
            throw new System.NotSupportedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
            writer.WriteStartElement(CommonNamespaces.EventsNamespacePrefix, "PullMessagesResponse", CommonNamespaces.EventsNamespace);
            writer.WriteElementString(CommonNamespaces.EventsNamespacePrefix, "CurrentTime", CommonNamespaces.EventsNamespace, XmlCustomSerializationWriter.FromDateTime(this.CurrentTime));
            writer.WriteElementString(CommonNamespaces.EventsNamespacePrefix, "TerminationTime", CommonNamespaces.EventsNamespace, XmlCustomSerializationWriter.FromDateTime(this.TerminationTime));
            if (this.NotificationMessage != null) {
                foreach (NotificationMessageHolderType m in this.NotificationMessage) {
                    // The holder writes its content (as XmlSerializer members are written); its element is written here.
                    writer.WriteStartElement("NotificationMessage", "http://docs.oasis-open.org/wsn/b-2");
                    m.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }
    }
}
