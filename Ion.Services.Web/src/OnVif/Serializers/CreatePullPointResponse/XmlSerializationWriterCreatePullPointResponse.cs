/*
 * Serializes a CreatePullPointResponse object graph to XML, using WS-BaseNotification (oasis wsn
 * b-2) names for the outer elements and WS-Addressing 2005/08 names for the endpoint reference
 * parts. The public entry point opens the document and hands off to a chain of private writers
 * that descend one level at a time: response, then PullPoint endpoint reference, then its Address,
 * ReferenceParameters and Metadata. Each writer follows the same sequence: it handles null, checks
 * the exact runtime type, opens the element, writes wildcard attributes, writes typed children,
 * writes wildcard elements, and then closes the element. The only shared state is the output held
 * by the XmlSerializationWriter base class, so calls must nest in this order to produce
 * well-formed XML.
 */
namespace Ion.Services.Web.OnVif.Serializers.CreatePullPointResponse {
    using System.Xml;
    using System.Xml.Serialization;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Services.Web.OnVif.Event;
    

    /// <summary>
    /// Builds on XmlSerializationWriter, which owns the output writer and supplies the element,
    /// attribute and literal helpers used throughout.
    /// </summary>
    public class XmlSerializationWriterCreatePullPointResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Accepts an untyped object, so passing an object of any other non-null type fails at the
        /// cast to CreatePullPointResponse.
        /// </summary>
        public void Write7_CreatePullPointResponse(object o) {
            this.WriteStartDocument();
            // A null response still produces a document, namely a single empty
            // CreatePullPointResponse element.
            if ((o == null)) {
                this.WriteEmptyTag("CreatePullPointResponse", "http://docs.oasis-open.org/wsn/b-2");
                return;
            }
            // Marks the element written next as the document root before the typed writer runs.
            this.TopLevelElement();
            this.Write6_CreatePullPointResponse("CreatePullPointResponse", "http://docs.oasis-open.org/wsn/b-2", ((CreatePullPointResponse)o), false, false);
        }
        
        /// <summary>
        /// Takes the element name and namespace as parameters, and isNullable decides whether a
        /// null value leaves a nil marker or nothing. Every call in this class passes false for
        /// both isNullable and needType.
        /// </summary>
        private void Write6_CreatePullPointResponse(string n, string ns, CreatePullPointResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) this.WriteNullTagLiteral(n, ns);
                return;
            }
            // With needType false, only the exact class is accepted, and a subclass instance
            // throws rather than being written without its xsi:type.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t == typeof(CreatePullPointResponse)) == false) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            // The start element must be opened before any attribute is written, because attributes
            // attach to the element that is currently open.
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) this.WriteXsiType(null, "http://docs.oasis-open.org/wsn/b-2");
            // Wildcard attributes are copied onto the open element as they are. A null array adds
            // none.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute ai = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(ai)), ((object)(o)));
                }
            }
            // Because isNullable is false here, a response whose PullPoint is null is written as
            // an element holding only its attributes and any wildcard children, with no PullPoint
            // element at all.
            this.Write5_EndpointReferenceType("PullPoint", "http://docs.oasis-open.org/wsn/b-2", ((EndpointReferenceType)(o.PullPoint)), false, false);
            // Wildcard elements are written after the typed children, so extension content always
            // follows PullPoint. Each entry is passed to WriteElementLiteral with an empty name
            // and the any flag set.
            System.Xml.XmlElement[] e = ((System.Xml.XmlElement[])(o.Any));
            if ((e != null)) {
                for (int k = 0; (k < e.Length); k = (k + 1)) {
                    if (((e[k] != null) 
                                || (e[k] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(e[k])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(e[k]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a WS-Addressing endpoint reference by using the same sequence as the response
        /// writer. The only difference is that it has three typed children.
        /// </summary>
        private void Write5_EndpointReferenceType(string n, string ns, EndpointReferenceType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) this.WriteNullTagLiteral(n, ns);
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t == typeof(EndpointReferenceType)) == false) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            // The name and namespace come from the caller, so the element appears as PullPoint in
            // the wsn namespace even though its children use the addressing namespace.
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) this.WriteXsiType("EndpointReferenceType", "http://www.w3.org/2005/08/addressing");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute ai = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(ai)), ((object)(o)));
                }
            }
            // The child order is fixed as Address, ReferenceParameters, Metadata, and then
            // wildcards. A null child is skipped silently. For example, an endpoint with only
            // Address set produces PullPoint containing a single Address element.
            this.Write2_AttributedURIType("Address", "http://www.w3.org/2005/08/addressing", ((AttributedURIType)(o.Address)), false, false);
            this.Write3_ReferenceParametersType("ReferenceParameters", "http://www.w3.org/2005/08/addressing", ((ReferenceParametersType)(o.ReferenceParameters)), false, false);
            this.Write4_MetadataType("Metadata", "http://www.w3.org/2005/08/addressing", ((MetadataType)(o.Metadata)), false, false);
            System.Xml.XmlElement[] e = ((System.Xml.XmlElement[])(o.Any));
            if ((e != null)) {
                for (int k = 0; (k < e.Length); k = (k + 1)) {
                    if (((e[k] != null) 
                                || (e[k] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(e[k])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(e[k]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metadata has no typed members of its own, so its content comes entirely from the AnyAttr
        /// and Any arrays.
        /// </summary>
        private void Write4_MetadataType(string n, string ns, MetadataType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) this.WriteNullTagLiteral(n, ns);
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t == typeof(MetadataType)) == false) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) this.WriteXsiType("MetadataType", "http://www.w3.org/2005/08/addressing");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute ai = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(ai)), ((object)(o)));
                }
            }
            // If Any is null, the element closes with no content. The result is an empty Metadata
            // element that carries only its attributes.
            System.Xml.XmlElement[] e = ((System.Xml.XmlElement[])(o.Any));
            if ((e != null)) {
                for (int k = 0; (k < e.Length); k = (k + 1)) {
                    if (((e[k] != null) 
                                || (e[k] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(e[k])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(e[k]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Has the same structure as the Metadata writer, with content drawn only from the wildcard
        /// attributes and elements under the ReferenceParameters name.
        /// </summary>
        private void Write3_ReferenceParametersType(string n, string ns, ReferenceParametersType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) this.WriteNullTagLiteral(n, ns);
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t == typeof(ReferenceParametersType)) == false) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) this.WriteXsiType("ReferenceParametersType", "http://www.w3.org/2005/08/addressing");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute ai = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(ai)), ((object)(o)));
                }
            }
            System.Xml.XmlElement[] e = ((System.Xml.XmlElement[])(o.Any));
            if ((e != null)) {
                for (int k = 0; (k < e.Length); k = (k + 1)) {
                    if (((e[k] != null) 
                                || (e[k] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(e[k])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(e[k]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the Address leaf. Its content is text instead of child elements, so it has no
        /// wildcard element loop.
        /// </summary>
        private void Write2_AttributedURIType(string n, string ns, AttributedURIType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) this.WriteNullTagLiteral(n, ns);
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t == typeof(AttributedURIType)) == false) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) this.WriteXsiType("AttributedUriType", "http://www.w3.org/2005/08/addressing");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute ai = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(ai)), ((object)(o)));
                }
            }
            // The text is written only after all attributes, because text content closes off the
            // attribute section of the open element. A null Value leaves an empty Address element.
            if ((o.Value != null)) {
                this.WriteValue(o.Value);
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// The base class requires this override. Nothing is registered here, since every type is
        /// written by the explicit method chain above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
