/*
 * Serializes a probe-match object graph to XML by hand, as an XmlSerializationWriter subclass.
 * Write8_ProbeMatchType is the public entry point: it starts the document and hands the root to
 * Write7_ProbeMatchType. That method then calls the endpoint-reference and scopes writers, and the
 * endpoint-reference writer calls the URI, reference-parameters and metadata writers in turn. Each
 * writer follows the same order: null handling, an exact-type check, the start element, any extra
 * attributes, the child elements in schema order, the wildcard elements, and then the end element.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ion.Services.Core.Data.Serializers.ProbeMatchType {
    public class XmlSerializationWriterProbeMatchType : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Public entry point for one root object. A null root still produces a document, holding a
        /// single nil-marked element, so callers always get well-formed output.
        /// </summary>
        public void Write8_ProbeMatchType(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteNullTagLiteral(@"ProbeMatchType", @"");
                return;
            }
            // TopLevelElement is called before the root element is written, so the base writer
            // treats what follows as a document root rather than a nested child.
            this.TopLevelElement();
            // The root is passed as nullable and without an xsi:type, so only an object of exactly
            // this class is accepted.
            this.Write7_ProbeMatchType(@"ProbeMatchType", @"", ((Ion.Services.Core.Data.ProbeMatchType)(o)), true, false);
        }
        
        /// <summary>
        /// Writes one probe-match element named n in namespace ns. isNullable decides whether a
        /// null object becomes a nil-marked element or is omitted entirely. needType adds an
        /// xsi:type attribute and skips the exact-type check.
        /// </summary>
        void Write7_ProbeMatchType(string n, string ns, Ion.Services.Core.Data.ProbeMatchType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Without an xsi:type, a subclass instance could not be told apart when read back, so
            // anything other than the exact class is rejected with an exception.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Core.Data.ProbeMatchType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"ProbeMatchType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            }
            // Extra attributes must be written straight after the start element, because once
            // child content begins the underlying XmlWriter no longer accepts attributes.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // Child elements go out in a fixed order: EndpointReference, Types, Scopes, XAddrs,
            // MetadataVersion, then the wildcard elements. Reordering these calls changes the
            // element order in the output. Nested objects are passed as non-nullable, so a null
            // child is left out instead of being written as nil.
            this.Write5_EndpointReferenceType(@"EndpointReference", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((Ion.Services.Core.Data.EndpointReferenceType)(o.EndpointReference)), false, false);
            this.WriteElementString("Types", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((string)(o.Types)));
            this.Write6_ScopesType(@"Scopes", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((Ion.Services.Core.Data.ScopesType)(o.Scopes)), false, false);
            this.WriteElementString("XAddrs", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((string)(o.XAddrs)));
            // MetadataVersion is always written, even when it is zero, and it is converted with
            // XmlConvert so the digits do not depend on culture. For example, 5 becomes 5. It is
            // written raw because that text needs no escaping.
            this.WriteElementStringRaw("MetadataVersion", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", System.Xml.XmlConvert.ToString(((uint)(o.MetadataVersion))));
            // Wildcard elements are copied verbatim through WriteElementLiteral, with the any flag
            // set so that each node keeps its own name and namespace.
            System.Xml.XmlElement[] a0 = ((System.Xml.XmlElement[])(o.Any));
            if ((a0 != null)) {
                int ia = 0;
                for (; (ia < a0.Length); ia = (ia + 1)) {
                    if ((a0[ia] is System.Xml.XmlNode) || a0[ia] == null) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a0[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a0[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the scopes element. The MatchBy attribute has no namespace and is written before
        /// the extra attributes, and the Text entries become the element's text content.
        /// </summary>
        void Write6_ScopesType(string n, string ns, Ion.Services.Core.Data.ScopesType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Core.Data.ScopesType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"ScopesType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            }
            this.WriteAttribute("MatchBy", @"", ((string)(o.MatchBy)));
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // Each non-null Text entry is written as text directly after the previous one, with no
            // separator, so the entries "a" and "b" come out as "ab". Null entries are skipped.
            string[] a0 = ((string[])(o.Text));
            if ((a0 != null)) {
                int ia = 0;
                for (; (ia < a0.Length); ia = (ia + 1)) {
                    if ((a0[ia] != null)) {
                        this.WriteValue(a0[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an endpoint reference in the addressing namespace: its extra attributes, then
        /// Address, ReferenceParameters and Metadata in that order, then the wildcard elements.
        /// </summary>
        void Write5_EndpointReferenceType(string n, string ns, Ion.Services.Core.Data.EndpointReferenceType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Core.Data.EndpointReferenceType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"EndpointReferenceType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            this.Write2_AttributedURIType(@"Address", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((Ion.Services.Core.Data.AttributedURIType)(o.Address)), false, false);
            this.Write3_ReferenceParametersType(@"ReferenceParameters", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((Ion.Services.Core.Data.ReferenceParametersType)(o.ReferenceParameters)), false, false);
            this.Write4_MetadataType(@"Metadata", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((Ion.Services.Core.Data.MetadataType)(o.Metadata)), false, false);
            System.Xml.XmlElement[] a0 = ((System.Xml.XmlElement[])(o.Any));
            if ((a0 != null)) {
                int ia = 0;
                for (; (ia < a0.Length); ia = (ia + 1)) {
                    if ((a0[ia] is System.Xml.XmlNode) || a0[ia] == null) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a0[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a0[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the metadata element. It has no fixed children, so its content is only the extra
        /// attributes and the verbatim wildcard elements.
        /// </summary>
        void Write4_MetadataType(string n, string ns, Ion.Services.Core.Data.MetadataType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Core.Data.MetadataType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"MetadataType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            System.Xml.XmlElement[] a0 = ((System.Xml.XmlElement[])(o.Any));
            if ((a0 != null)) {
                int ia = 0;
                for (; (ia < a0.Length); ia = (ia + 1)) {
                    if ((a0[ia] is System.Xml.XmlNode) || a0[ia] == null) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a0[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a0[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the reference-parameters element in the same way as the metadata writer: extra
        /// attributes first, then the wildcard elements copied verbatim.
        /// </summary>
        void Write3_ReferenceParametersType(string n, string ns, Ion.Services.Core.Data.ReferenceParametersType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Core.Data.ReferenceParametersType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"ReferenceParametersType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            System.Xml.XmlElement[] a0 = ((System.Xml.XmlElement[])(o.Any));
            if ((a0 != null)) {
                int ia = 0;
                for (; (ia < a0.Length); ia = (ia + 1)) {
                    if ((a0[ia] is System.Xml.XmlNode) || a0[ia] == null) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a0[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a0[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the address element. Its content is the single Value string, written as text
        /// after the extra attributes.
        /// </summary>
        void Write2_AttributedURIType(string n, string ns, Ion.Services.Core.Data.AttributedURIType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Core.Data.AttributedURIType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"AttributedURIType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // A null Value produces an element with no text rather than a missing element, because
            // the start and end elements are written regardless.
            if ((o.Value != null)) {
                this.WriteValue(o.Value);
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// No callbacks are registered, so every type in this graph is handled by the Write methods
        /// above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
