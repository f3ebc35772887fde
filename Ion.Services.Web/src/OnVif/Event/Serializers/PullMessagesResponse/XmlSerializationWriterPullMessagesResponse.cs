/*
 * Turns an ONVIF PullMessagesResponse object into XML: the response element, its two timestamps,
 * and one NotificationMessage element per held message. Each message is written with its
 * subscription and producer endpoint references, its topic and its raw message node. The public
 * entry point writes the document start and hands off to a chain of private writers, one per type,
 * each calling the next for its child objects. Every writer shares one pattern: skip or mark
 * nulls, check the exact runtime type, open the element, write attributes, write children, then
 * close the element. Attributes must be written before any child content, so that order cannot
 * change.
 */
namespace Ion.Services.Web.OnVif.Event.Serializers.PullMessagesResponse {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Holds no state of its own; all output goes through the base class's Writer, so one instance
    /// writes one document at a time.
    /// </summary>
    public class XmlSerializationWriterPullMessagesResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Entry point; expects o to be a PullMessagesResponse, and any other type fails the cast
        /// below with an InvalidCastException.
        /// </summary>
        public void Write9_PullMessagesResponse(object o) {
            this.WriteStartDocument();
            // A null root still yields a well-formed document with a single empty
            // PullMessagesResponse element in the ONVIF events namespace.
            if ((o == null)) {
                this.WriteEmptyTag("PullMessagesResponse", "http://www.onvif.org/ver10/events/wsdl");
                return;
            }
            // Marks the next element as the document's top-level element before the response
            // element is written.
            this.TopLevelElement();
            this.Write8_PullMessagesResponse("PullMessagesResponse", "http://www.onvif.org/ver10/events/wsdl", ((Ion.Services.Web.OnVif.Event.PullMessagesResponse)(o)), false, false);
        }
        
        /// <summary>
        /// n and ns name the element to write; isNullable says whether a null object becomes an
        /// explicit nil element; needType says whether to add an xsi:type attribute and to accept
        /// derived types.
        /// </summary>
        private void Write8_PullMessagesResponse(string n, string ns, Ion.Services.Web.OnVif.Event.PullMessagesResponse o, bool isNullable, bool needType) {
            // Every caller here passes isNullable false, so a null object writes nothing at all
            // and the element is simply absent.
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Callers pass needType false, so only the exact type is accepted; a subclass instance
            // throws instead of being written as its base type.
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Event.PullMessagesResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/events/wsdl");
            }
            // The timestamps become xsd:dateTime text and are written raw, without further
            // escaping, in schema order: CurrentTime first, then TerminationTime.
            this.WriteElementStringRaw("CurrentTime", "http://www.onvif.org/ver10/events/wsdl", System.Xml.Serialization.XmlSerializationWriter.FromDateTime(o.CurrentTime));
            this.WriteElementStringRaw("TerminationTime", "http://www.onvif.org/ver10/events/wsdl", System.Xml.Serialization.XmlSerializationWriter.FromDateTime(o.TerminationTime));
            // A null array and an empty array both produce no NotificationMessage elements; an
            // array of three produces three, in index order.
            Ion.Services.Web.OnVif.Common.NotificationMessageHolderType[] messages = ((Ion.Services.Web.OnVif.Common.NotificationMessageHolderType[])(o.NotificationMessage));
            if ((messages != null)) {
                // A null entry inside the array is skipped silently, because the nested writer
                // receives isNullable false.
                for (int messageIndex = 0; (messageIndex < messages.Length); messageIndex = (messageIndex + 1)) {
                    this.Write7_NotificationMessageHolderType("NotificationMessage", "http://docs.oasis-open.org/wsn/b-2", ((Ion.Services.Web.OnVif.Common.NotificationMessageHolderType)(messages[messageIndex])), false, false);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one notification in the WS-Notification namespace; the child order
        /// SubscriptionReference, Topic, ProducerReference, Message follows the schema sequence.
        /// </summary>
        private void Write7_NotificationMessageHolderType(string n, string ns, Ion.Services.Web.OnVif.Common.NotificationMessageHolderType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.NotificationMessageHolderType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("NotificationMessageHolderType", "http://docs.oasis-open.org/wsn/b-2");
            }
            // The same endpoint writer serves both references, and only the element name passed in
            // differs.
            this.Write5_EndpointReferenceType("SubscriptionReference", "http://docs.oasis-open.org/wsn/b-2", ((Ion.Services.Web.OnVif.Common.EndpointReferenceType)(o.SubscriptionReference)), false, false);
            this.Write6_TopicExpressionType("Topic", "http://docs.oasis-open.org/wsn/b-2", ((Ion.Services.Web.OnVif.Common.TopicExpressionType)(o.Topic)), false, false);
            this.Write5_EndpointReferenceType("ProducerReference", "http://docs.oasis-open.org/wsn/b-2", ((Ion.Services.Web.OnVif.Common.EndpointReferenceType)(o.ProducerReference)), false, false);
            // The message payload is an arbitrary XML node copied as the Message element rather
            // than built from typed fields.
            this.WriteElementLiteral(((System.Xml.XmlNode)(o.Message)), "Message", "http://docs.oasis-open.org/wsn/b-2", false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a WS-Addressing endpoint reference: extension attributes first, then Address,
        /// ReferenceParameters and Metadata, then any extension elements.
        /// </summary>
        private void Write5_EndpointReferenceType(string n, string ns, Ion.Services.Web.OnVif.Common.EndpointReferenceType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.EndpointReferenceType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("EndpointReferenceType", "http://www.w3.org/2005/08/addressing");
            }
            // Extension attributes come before every child element because the underlying
            // XmlWriter accepts attributes only while the start tag is still open.
            System.Xml.XmlAttribute[] attributes = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((attributes != null)) {
                for (int attributeIndex = 0; (attributeIndex < attributes.Length); attributeIndex = (attributeIndex + 1)) {
                    System.Xml.XmlAttribute attribute = ((System.Xml.XmlAttribute)(attributes[attributeIndex]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attribute)), o);
                }
            }
            // Address, ReferenceParameters and Metadata are each omitted when null, since
            // isNullable is false.
            this.Write2_AttributedURIType("Address", "http://www.w3.org/2005/08/addressing", ((Ion.Services.Web.OnVif.Common.AttributedURIType)(o.Address)), false, false);
            this.Write3_ReferenceParametersType("ReferenceParameters", "http://www.w3.org/2005/08/addressing", ((Ion.Services.Web.OnVif.Common.ReferenceParametersType)(o.ReferenceParameters)), false, false);
            this.Write4_MetadataType("Metadata", "http://www.w3.org/2005/08/addressing", ((Ion.Services.Web.OnVif.Common.MetadataType)(o.Metadata)), false, false);
            // Extension elements follow the typed children and are written with any set to true,
            // so each keeps its own name and namespace; the empty name and null namespace passed
            // are not used for them.
            System.Xml.XmlElement[] elements = ((System.Xml.XmlElement[])(o.Any));
            if ((elements != null)) {
                for (int elementIndex = 0; (elementIndex < elements.Length); elementIndex = (elementIndex + 1)) {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(elements[elementIndex])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metadata has no typed children; its content is only extension attributes followed by
        /// extension elements, each in array order.
        /// </summary>
        private void Write4_MetadataType(string n, string ns, Ion.Services.Web.OnVif.Common.MetadataType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.MetadataType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("MetadataType", "http://www.w3.org/2005/08/addressing");
            }
            // Same attribute-before-content rule as in the endpoint writer.
            System.Xml.XmlAttribute[] attributes = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((attributes != null)) {
                for (int attributeIndex = 0; (attributeIndex < attributes.Length); attributeIndex = (attributeIndex + 1)) {
                    System.Xml.XmlAttribute attribute = ((System.Xml.XmlAttribute)(attributes[attributeIndex]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attribute)), o);
                }
            }
            System.Xml.XmlElement[] elements = ((System.Xml.XmlElement[])(o.Any));
            if ((elements != null)) {
                for (int elementIndex = 0; (elementIndex < elements.Length); elementIndex = (elementIndex + 1)) {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(elements[elementIndex])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// ReferenceParameters has the same shape as Metadata, and only the element name and
        /// xsi:type name differ.
        /// </summary>
        private void Write3_ReferenceParametersType(string n, string ns, Ion.Services.Web.OnVif.Common.ReferenceParametersType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ReferenceParametersType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("ReferenceParametersType", "http://www.w3.org/2005/08/addressing");
            }
            System.Xml.XmlAttribute[] attributes = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((attributes != null)) {
                for (int attributeIndex = 0; (attributeIndex < attributes.Length); attributeIndex = (attributeIndex + 1)) {
                    System.Xml.XmlAttribute attribute = ((System.Xml.XmlAttribute)(attributes[attributeIndex]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attribute)), o);
                }
            }
            // Each element is copied as-is with any set to true; a null array writes an empty
            // ReferenceParameters element.
            System.Xml.XmlElement[] elements = ((System.Xml.XmlElement[])(o.Any));
            if ((elements != null)) {
                for (int elementIndex = 0; (elementIndex < elements.Length); elementIndex = (elementIndex + 1)) {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(elements[elementIndex])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the Address element: extension attributes, then the URI text as the element's
        /// content.
        /// </summary>
        private void Write2_AttributedURIType(string n, string ns, Ion.Services.Web.OnVif.Common.AttributedURIType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AttributedURIType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("AttributedUriType", "http://www.w3.org/2005/08/addressing");
            }
            System.Xml.XmlAttribute[] attributes = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((attributes != null)) {
                for (int attributeIndex = 0; (attributeIndex < attributes.Length); attributeIndex = (attributeIndex + 1)) {
                    System.Xml.XmlAttribute attribute = ((System.Xml.XmlAttribute)(attributes[attributeIndex]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attribute)), o);
                }
            }
            // A null Value leaves the element empty, so Address can appear with attributes but no
            // text.
            if ((o.Value != null)) {
                this.WriteValue(o.Value);
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the topic expression: the Dialect attribute, any extension attributes, then mixed
        /// content that may contain both elements and text.
        /// </summary>
        private void Write6_TopicExpressionType(string n, string ns, Ion.Services.Web.OnVif.Common.TopicExpressionType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.TopicExpressionType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("TopicExpressionType", "http://docs.oasis-open.org/wsn/b-2");
            }
            // Dialect is written before the extension attributes, so it is always the first
            // attribute when present.
            this.WriteAttribute("Dialect", "", o.Dialect);
            System.Xml.XmlAttribute[] attributes = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((attributes != null)) {
                for (int attributeIndex = 0; (attributeIndex < attributes.Length); attributeIndex = (attributeIndex + 1)) {
                    System.Xml.XmlAttribute attribute = ((System.Xml.XmlAttribute)(attributes[attributeIndex]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attribute)), o);
                }
            }
            // The content array holds general nodes, not just elements, because a topic expression
            // can be plain text such as a topic path.
            System.Xml.XmlNode[] nodes = ((System.Xml.XmlNode[])(o.Any));
            if ((nodes != null)) {
                for (int nodeIndex = 0; (nodeIndex < nodes.Length); nodeIndex = (nodeIndex + 1)) {
                    System.Xml.XmlNode node = ((System.Xml.XmlNode)(nodes[nodeIndex]));
                    // Null entries are skipped, so the remaining nodes are written in order
                    // without gaps.
                    if ((node != null)) {
                        // Elements go through the element-literal path; text and other node kinds
                        // are written straight to the underlying XmlWriter.
                        if ((node is System.Xml.XmlElement)) {
                            System.Xml.XmlElement ele = ((System.Xml.XmlElement)(node));
                            this.WriteElementLiteral(((System.Xml.XmlNode)(ele)), "", null, false, true);
                        }
                        else {
                            node.WriteTo(this.Writer);
                        }
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Left empty; the writers in this class do not register any deferred callbacks.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
