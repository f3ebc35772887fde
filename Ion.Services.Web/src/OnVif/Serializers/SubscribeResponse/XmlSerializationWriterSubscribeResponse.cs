/*
 * Turns a SubscribeResponse object and the endpoint reference inside it into XML, using the
 * writing helpers of XmlSerializationWriter. The public method starts the document and passes the
 * response to a chain of private writers, each of which emits one element. The response writer
 * calls the endpoint writer, and the endpoint writer calls the address, reference-parameter and
 * metadata writers in that order. Each private writer follows the same steps: handle null, reject
 * other runtime types unless an xsi:type is wanted, open the element, write wildcard attributes,
 * write child content, then close the element. All output goes to the writer held by the base
 * class.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Serializers.SubscribeResponse
{
    /// <summary>
    /// Serializes the response in the wsn/b-2 namespace, while the endpoint-reference parts use the
    /// WS-Addressing namespace.
    /// </summary>
    public class XmlSerializationWriterSubscribeResponse : XmlSerializationWriter
    {
        /// <summary>
        /// Entry point; o is cast to the response type, so any other non-null object fails the cast
        /// before anything past the document start is written.
        /// </summary>
        public void Write7_SubscribeResponse(object o)
        {
            WriteStartDocument();
            // A null response still yields a document, holding one empty SubscribeResponse element
            // instead of throwing.
            if (o == null)
            {
                WriteEmptyTag("SubscribeResponse", "http://docs.oasis-open.org/wsn/b-2");
                return;
            }
            // Marks the next element as the top-level one before it is written.
            TopLevelElement();
            // isNullable and needType are both false here, so the root element carries no xsi:type
            // and must be exactly the response type.
            Write6_SubscribeResponse("SubscribeResponse", "http://docs.oasis-open.org/wsn/b-2", ((global::Ion.Services.Web.OnVif.Event.SubscribeResponse)o), false, false);
        }

        /// <summary>
        /// n and ns give the element name and namespace; isNullable decides whether null becomes an
        /// xsi:nil tag, and needType allows subclasses and adds xsi:type.
        /// </summary>
        private void Write6_SubscribeResponse(string n, string ns, global::Ion.Services.Web.OnVif.Event.SubscribeResponse o, bool isNullable, bool needType)
        {
            // With isNullable false, a null value produces no element at all.
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // A subclass instance throws here unless the caller asked for xsi:type, because its
            // extra data could not be written otherwise.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Event.SubscribeResponse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            // The type name passed is null, so only the namespace is supplied for xsi:type.
            if (needType) WriteXsiType(null, "http://docs.oasis-open.org/wsn/b-2");
            // isNullable is false, so a null SubscriptionReference is silently left out rather
            // than written as nil.
            Write5_EndpointReferenceType("SubscriptionReference", "http://docs.oasis-open.org/wsn/b-2", ((global::Ion.Services.Web.OnVif.Common.EndpointReferenceType)o.SubscriptionReference), false, false);
            // Presence depends only on the Specified flag; when it is false, CurrentTime is
            // omitted whatever value it holds.
            if (o.CurrentTimeSpecified)
            {
                WriteElementStringRaw("CurrentTime", "http://docs.oasis-open.org/wsn/b-2", FromDateTime((global::System.DateTime)o.CurrentTime));
            }
            // Three outcomes: flag false writes nothing, flag true with a value writes the time,
            // flag true with null writes an xsi:nil TerminationTime element.
            if (o.TerminationTimeSpecified)
            {
                if (((global::System.DateTime?)o.TerminationTime) != null)
                {
                    WriteNullableStringLiteralRaw(@"TerminationTime", @"http://docs.oasis-open.org/wsn/b-2", FromDateTime(((global::System.DateTime?)o.TerminationTime).Value));
                }
                else
                {
                    WriteNullTagLiteral(@"TerminationTime", @"http://docs.oasis-open.org/wsn/b-2");
                }
            }
            // Extra elements follow the known children, in array order; a null array adds nothing.
            global::System.Xml.XmlElement[] a1 = ((global::System.Xml.XmlElement[])o.Any);
            if (a1 != null)
            {
                for (int ia = 0; ia < a1.Length; ia++)
                {
                    if ((object)a1[ia] != null || ((object)a1[ia] == null))
                    {
                        WriteElementLiteral(((global::System.Xml.XmlNode)a1[ia]), "", null, false, true);
                    }
                    else throw CreateInvalidAnyTypeException(a1[ia]);
                }
            }
            // Closes the element opened above, so every child write must come before this call.
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a WS-Addressing endpoint reference with the same null and type rules as the
        /// response writer.
        /// </summary>
        private void Write5_EndpointReferenceType(string n, string ns, global::Ion.Services.Web.OnVif.Common.EndpointReferenceType o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.EndpointReferenceType)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("EndpointReferenceType", "http://www.w3.org/2005/08/addressing");
            // Wildcard attributes go first, because attributes can only be added while the start
            // tag is still open, before any child element.
            global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])o.AnyAttr);
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    global::System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(((global::System.Xml.XmlNode)attr), o);
                }
            }
            // Address, ReferenceParameters and Metadata are written in this fixed order, each
            // omitted when null since isNullable is false.
            Write2_AttributedURIType("Address", "http://www.w3.org/2005/08/addressing", ((global::Ion.Services.Web.OnVif.Common.AttributedURIType)o.Address), false, false);
            Write3_ReferenceParametersType("ReferenceParameters", "http://www.w3.org/2005/08/addressing", ((global::Ion.Services.Web.OnVif.Common.ReferenceParametersType)o.ReferenceParameters), false, false);
            Write4_MetadataType("Metadata", "http://www.w3.org/2005/08/addressing", ((global::Ion.Services.Web.OnVif.Common.MetadataType)o.Metadata), false, false);
            global::System.Xml.XmlElement[] a1 = ((global::System.Xml.XmlElement[])o.Any);
            if (a1 != null)
            {
                for (int ia = 0; ia < a1.Length; ia++)
                {
                    if ((object)a1[ia] != null || ((object)a1[ia] == null))
                    {
                        WriteElementLiteral(((global::System.Xml.XmlNode)a1[ia]), "", null, false, true);
                    }
                    else throw CreateInvalidAnyTypeException(a1[ia]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Metadata has no fixed children; only its wildcard attributes and elements are written.
        /// </summary>
        private void Write4_MetadataType(string n, string ns, global::Ion.Services.Web.OnVif.Common.MetadataType o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.MetadataType)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("MetadataType", "http://www.w3.org/2005/08/addressing");
            // Same attribute-before-content rule as the endpoint writer.
            global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])o.AnyAttr);
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    global::System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(((global::System.Xml.XmlNode)attr), o);
                }
            }
            // Extra elements are the whole content of Metadata and keep their array order.
            global::System.Xml.XmlElement[] a1 = ((global::System.Xml.XmlElement[])o.Any);
            if (a1 != null)
            {
                for (int ia = 0; ia < a1.Length; ia++)
                {
                    if ((object)a1[ia] != null || ((object)a1[ia] == null))
                    {
                        WriteElementLiteral(((global::System.Xml.XmlNode)a1[ia]), "", null, false, true);
                    }
                    else throw CreateInvalidAnyTypeException(a1[ia]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Reference parameters are likewise only wildcard attributes followed by wildcard
        /// elements.
        /// </summary>
        private void Write3_ReferenceParametersType(string n, string ns, global::Ion.Services.Web.OnVif.Common.ReferenceParametersType o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ReferenceParametersType)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("ReferenceParametersType", "http://www.w3.org/2005/08/addressing");
            global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])o.AnyAttr);
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    global::System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(((global::System.Xml.XmlNode)attr), o);
                }
            }
            // A null or empty array leaves an empty ReferenceParameters element.
            global::System.Xml.XmlElement[] a1 = ((global::System.Xml.XmlElement[])o.Any);
            if (a1 != null)
            {
                for (int ia = 0; ia < a1.Length; ia++)
                {
                    if ((object)a1[ia] != null || ((object)a1[ia] == null))
                    {
                        WriteElementLiteral(((global::System.Xml.XmlNode)a1[ia]), "", null, false, true);
                    }
                    else throw CreateInvalidAnyTypeException(a1[ia]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Address element: its wildcard attributes, then the URI as text content.
        /// </summary>
        private void Write2_AttributedURIType(string n, string ns, global::Ion.Services.Web.OnVif.Common.AttributedURIType o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.AttributedURIType)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            // The xsi:type name written is "AttributedUriType", spelled as given here and not
            // taken from the class name.
            if (needType) WriteXsiType("AttributedUriType", "http://www.w3.org/2005/08/addressing");
            global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])o.AnyAttr);
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    global::System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(((global::System.Xml.XmlNode)attr), o);
                }
            }
            // A null Value leaves an element with only its attributes and no text; an empty string
            // writes nothing visible either.
            if (o.Value != null)
                WriteValue(((string)o.Value));
            WriteEndElement(o);
        }

        /// <summary>
        /// No callbacks are registered; the override exists only because the base class declares
        /// the method abstract.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}
