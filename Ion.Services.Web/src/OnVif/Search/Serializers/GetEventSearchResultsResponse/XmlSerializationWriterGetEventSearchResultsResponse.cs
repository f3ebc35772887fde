#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Search.Serializers.GetEventSearchResultsResponse {
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public class XmlSerializationWriterGetEventSearchResultsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <remarks/>
        public void Write12_GetEventSearchResultsResponse(object o) {
            // The document is started before the null check, so a null input still gives a
            // well-formed document with a single empty root element.
            WriteStartDocument();
            if ((o == null)) {
                // A null response becomes an empty root element in the search WSDL namespace
                // rather than an xsi:nil element.
                WriteEmptyTag("GetEventSearchResultsResponse", "http://www.onvif.org/ver10/search/wsdl");
                return;
            }
            // Tells the base writer that the next element is the document root before that element
            // is written.
            TopLevelElement();
            Write11_GetEventSearchResultsResponse("GetEventSearchResultsResponse", "http://www.onvif.org/ver10/search/wsdl", ((Ion.Services.Web.OnVif.Search.GetEventSearchResultsResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Writes one response element named n in namespace ns; its only child is ResultList.
        /// </summary>
        private void Write11_GetEventSearchResultsResponse(string n, string ns, Ion.Services.Web.OnVif.Search.GetEventSearchResultsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Only the exact type is accepted; a derived instance throws instead of being written
            // with only its base members.
            if (((needType == false) 
                        && (typeof(Ion.Services.Web.OnVif.Search.GetEventSearchResultsResponse) != o.GetType()))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType(null, "http://www.onvif.org/ver10/search/wsdl");
            }
            // ResultList goes in the search WSDL namespace, while everything below it uses the
            // schema namespace; a null ResultList writes nothing.
            Write10_FindEventResultList("ResultList", "http://www.onvif.org/ver10/search/wsdl", ((Ion.Services.Web.OnVif.Common.FindEventResultList)(o.ResultList)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes SearchState and then one Result element per array entry, all in the ONVIF schema
        /// namespace.
        /// </summary>
        private void Write10_FindEventResultList(string n, string ns, Ion.Services.Web.OnVif.Common.FindEventResultList o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (typeof(Ion.Services.Web.OnVif.Common.FindEventResultList) != o.GetType()))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("FindEventResultList", "http://www.onvif.org/ver10/schema");
            }
            // The enum is turned into text before the element is opened, so an undefined value
            // throws without leaving a partial element; SearchState.Completed gives
            // <SearchState>Completed</SearchState>.
            WriteElementString("SearchState", "http://www.onvif.org/ver10/schema", Write1_SearchState(((Ion.Services.Web.OnVif.Common.SearchState)(o.SearchState))));
            Ion.Services.Web.OnVif.Common.FindEventResult[] a = ((Ion.Services.Web.OnVif.Common.FindEventResult[])(o.Result));
            // A null or empty array writes no Result elements, and null entries are skipped,
            // because isNullable is false. For example, three results with a null in the middle
            // give two Result elements.
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    Write9_FindEventResult("Result", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FindEventResult)(a[i])), false, false);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one result: extension attributes first, then RecordingToken, TrackToken, Time,
        /// Event, StartStateEvent and any extension elements, in that order.
        /// </summary>
        private void Write9_FindEventResult(string n, string ns, Ion.Services.Web.OnVif.Common.FindEventResult o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (typeof(Ion.Services.Web.OnVif.Common.FindEventResult) != o.GetType()))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("FindEventResult", "http://www.onvif.org/ver10/schema");
            }
            // Extension attributes must be written right after the start element, because an
            // XmlWriter cannot add attributes once child content has started.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[i]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            // WriteElementString leaves out the element when the token is null, so a missing token
            // leaves no empty tag.
            WriteElementString("RecordingToken", "http://www.onvif.org/ver10/schema", ((string)(o.RecordingToken)));
            WriteElementString("TrackToken", "http://www.onvif.org/ver10/schema", ((string)(o.TrackToken)));
            // FromDateTime produces XML Schema dateTime text that needs no escaping, so the raw
            // variant writes it unchanged.
            WriteElementStringRaw("Time", "http://www.onvif.org/ver10/schema", System.Xml.Serialization.XmlSerializationWriter.FromDateTime(((System.DateTime)(o.Time))));
            // Event is written as a nested element; a null Event leaves no Event element.
            Write8_NotificationMessageHolderType("Event", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.NotificationMessageHolderType)(o.Event)), false, false);
            // XmlConvert writes the boolean as lowercase "true" or "false", and the element is
            // always present.
            WriteElementStringRaw("StartStateEvent", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.StartStateEvent))));
            System.Xml.XmlElement[] e = ((System.Xml.XmlElement[])(o.Any));
            if ((e != null)) {
                for (int i = 0; (i < e.Length); i = (i + 1)) {
                    if (((e[i] != null) 
                                || (e[i] == null))) {
                        // With an empty name and the any flag set, each extension element is
                        // written as itself, with no wrapper and no name check.
                        WriteElementLiteral(((System.Xml.XmlNode)(e[i])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(e[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a WS-Notification message holder: SubscriptionReference, Topic, ProducerReference
        /// and Message, all in the wsn/b-2 namespace.
        /// </summary>
        private void Write8_NotificationMessageHolderType(string n, string ns, Ion.Services.Web.OnVif.Common.NotificationMessageHolderType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (typeof(Ion.Services.Web.OnVif.Common.NotificationMessageHolderType) != o.GetType()))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("NotificationMessageHolderType", "http://docs.oasis-open.org/wsn/b-2");
            }
            // The same endpoint writer serves both references; only the element name differs, and
            // the three calls fix the schema order.
            Write6_EndpointReferenceType("SubscriptionReference", "http://docs.oasis-open.org/wsn/b-2", ((Ion.Services.Web.OnVif.Common.EndpointReferenceType)(o.SubscriptionReference)), false, false);
            Write7_TopicExpressionType("Topic", "http://docs.oasis-open.org/wsn/b-2", ((Ion.Services.Web.OnVif.Common.TopicExpressionType)(o.Topic)), false, false);
            Write6_EndpointReferenceType("ProducerReference", "http://docs.oasis-open.org/wsn/b-2", ((Ion.Services.Web.OnVif.Common.EndpointReferenceType)(o.ProducerReference)), false, false);
            if (((o.Message != null) 
                        || (o.Message == null))) {
                // The any flag is false here, so the stored node is wrapped in a Message element
                // and appears as that element's child.
                WriteElementLiteral(((System.Xml.XmlNode)(o.Message)), "Message", "http://docs.oasis-open.org/wsn/b-2", false, false);
            }
            else {
                throw CreateInvalidAnyTypeException(o.Message);
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a WS-Addressing endpoint reference: extension attributes, Address,
        /// ReferenceParameters, Metadata, then extension elements.
        /// </summary>
        private void Write6_EndpointReferenceType(string n, string ns, Ion.Services.Web.OnVif.Common.EndpointReferenceType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (typeof(Ion.Services.Web.OnVif.Common.EndpointReferenceType) != o.GetType()))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("EndpointReferenceType", "http://www.w3.org/2005/08/addressing");
            }
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[i]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            // A null Address, ReferenceParameters or Metadata is left out, because isNullable is
            // false.
            Write3_AttributedURIType("Address", "http://www.w3.org/2005/08/addressing", ((Ion.Services.Web.OnVif.Common.AttributedURIType)(o.Address)), false, false);
            Write4_ReferenceParametersType("ReferenceParameters", "http://www.w3.org/2005/08/addressing", ((Ion.Services.Web.OnVif.Common.ReferenceParametersType)(o.ReferenceParameters)), false, false);
            Write5_MetadataType("Metadata", "http://www.w3.org/2005/08/addressing", ((Ion.Services.Web.OnVif.Common.MetadataType)(o.Metadata)), false, false);
            System.Xml.XmlElement[] e = ((System.Xml.XmlElement[])(o.Any));
            if ((e != null)) {
                for (int i = 0; (i < e.Length); i = (i + 1)) {
                    if (((e[i] != null) 
                                || (e[i] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(e[i])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(e[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Metadata carries only open content, so it is written as its extension attributes
        /// followed by its extension elements.
        /// </summary>
        private void Write5_MetadataType(string n, string ns, Ion.Services.Web.OnVif.Common.MetadataType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (typeof(Ion.Services.Web.OnVif.Common.MetadataType) != o.GetType()))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("MetadataType", "http://www.w3.org/2005/08/addressing");
            }
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[i]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            System.Xml.XmlElement[] e = ((System.Xml.XmlElement[])(o.Any));
            if ((e != null)) {
                for (int i = 0; (i < e.Length); i = (i + 1)) {
                    if (((e[i] != null) 
                                || (e[i] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(e[i])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(e[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Reference parameters are likewise only extension attributes followed by extension
        /// elements, copied as they are held.
        /// </summary>
        private void Write4_ReferenceParametersType(string n, string ns, Ion.Services.Web.OnVif.Common.ReferenceParametersType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (typeof(Ion.Services.Web.OnVif.Common.ReferenceParametersType) != o.GetType()))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("ReferenceParametersType", "http://www.w3.org/2005/08/addressing");
            }
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[i]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            System.Xml.XmlElement[] e = ((System.Xml.XmlElement[])(o.Any));
            if ((e != null)) {
                for (int i = 0; (i < e.Length); i = (i + 1)) {
                    if (((e[i] != null) 
                                || (e[i] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(e[i])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(e[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an address element whose content is its text Value, after any extension
        /// attributes.
        /// </summary>
        private void Write3_AttributedURIType(string n, string ns, Ion.Services.Web.OnVif.Common.AttributedURIType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (typeof(Ion.Services.Web.OnVif.Common.AttributedURIType) != o.GetType()))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("AttributedUriType", "http://www.w3.org/2005/08/addressing");
            }
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[i]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            // A null Value leaves the element with its attributes but no text; WriteValue escapes
            // the text it writes.
            if ((o.Value != null)) {
                WriteValue(o.Value);
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a topic expression: the Dialect attribute, extension attributes, then mixed
        /// content from Any.
        /// </summary>
        private void Write7_TopicExpressionType(string n, string ns, Ion.Services.Web.OnVif.Common.TopicExpressionType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (typeof(Ion.Services.Web.OnVif.Common.TopicExpressionType) != o.GetType()))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("TopicExpressionType", "http://docs.oasis-open.org/wsn/b-2");
            }
            // Dialect is an unqualified attribute, and WriteAttribute writes nothing when the
            // value is null.
            WriteAttribute("Dialect", "", ((string)(o.Dialect)));
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[i]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            // Any holds general nodes, not only elements, so topic text can sit beside elements;
            // null entries are skipped.
            System.Xml.XmlNode[] e = ((System.Xml.XmlNode[])(o.Any));
            if ((e != null)) {
                for (int i = 0; (i < e.Length); i = (i + 1)) {
                    System.Xml.XmlNode value = ((System.Xml.XmlNode)(e[i]));
                    if ((value != null)) {
                        if ((value is System.Xml.XmlElement)) {
                            System.Xml.XmlElement elem = ((System.Xml.XmlElement)(value));
                            if (((elem != null) 
                                        || (elem == null))) {
                                // Element nodes go through the literal writer and are written as
                                // themselves.
                                WriteElementLiteral(((System.Xml.XmlNode)(elem)), "", null, false, true);
                            }
                            else {
                                throw CreateInvalidAnyTypeException(elem);
                            }
                        }
                        else {
                            if ((value != null)) {
                                // Non-element nodes such as text are written straight to the
                                // underlying XmlWriter, which keeps mixed content in order. A
                                // single text node holding a topic path becomes the element's
                                // text.
                                value.WriteTo(Writer);
                            }
                            else {
                                if ((value != null)) {
                                    throw CreateUnknownTypeException(value);
                                }
                            }
                        }
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps each of the four SearchState members to text identical to its name; any other value
        /// throws.
        /// </summary>
        private string Write1_SearchState(Ion.Services.Web.OnVif.Common.SearchState v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.SearchState.Queued:
                    s = "Queued";
                    break;
                case Ion.Services.Web.OnVif.Common.SearchState.Searching:
                    s = "Searching";
                    break;
                case Ion.Services.Web.OnVif.Common.SearchState.Completed:
                    s = "Completed";
                    break;
                case Ion.Services.Web.OnVif.Common.SearchState.Unknown:
                    s = "Unknown";
                    break;
                default:
                    // The bad value is formatted as a long with the invariant culture, so
                    // (SearchState)7 is reported as "7" under every locale.
                    throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.SearchState");
            }
            return s;
        }
        
        /// <summary>
        /// The base class requires this override; nothing is registered here.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

#pragma warning restore 1591
