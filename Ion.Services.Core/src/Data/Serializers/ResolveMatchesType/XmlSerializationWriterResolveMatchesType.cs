/*
 * Serializes a ResolveMatchesType object graph into WS-Discovery ResolveMatches XML, with endpoint
 * details in the WS-Addressing namespace. The public entry point writes the document start and the
 * root element, then hands off to a chain of private writers, each of which emits one schema type
 * and calls the writers for its children. Every private writer follows the same sequence: handle
 * null, check the runtime type, open the element, write wildcard attributes, write the fixed
 * children in schema order, append wildcard elements, and close the element. The order of calls
 * inside each writer fixes the element order in the output, so moving a call reorders the XML.
 */
using System;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Core.Data.Serializers.ResolveMatchesType
{
    /// <summary>
    /// Each private writer's number is lower than that of the writer that calls it, so the leaf
    /// types (AttributedURIType, ReferenceParametersType, MetadataType) carry the smallest numbers.
    /// </summary>
    public class XmlSerializationWriterResolveMatchesType : System.Xml.Serialization.XmlSerializationWriter
    {
        
        /// <summary>
        /// Accepts object rather than the concrete type; any non-null value that is not a
        /// ResolveMatchesType fails at the cast below before anything past the document start is
        /// written.
        /// </summary>
        public void Write9_ResolveMatches(object o) {
            WriteStartDocument();
            // A null root still yields a well-formed document: a single empty ResolveMatches
            // element in the discovery namespace.
            if (o == null) {
                WriteEmptyTag("ResolveMatches", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
                return;
            }
            
            TopLevelElement();
            // needType is false, so the root gets no xsi:type and a subclass instance is rejected
            // by the exact type check in the callee.
            Write8_ResolveMatchesType("ResolveMatches", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((Ion.Services.Core.Data.ResolveMatchesType)o), false, false);
        }
        
        /// <summary>
        /// Writes one ResolveMatchesType as element n in namespace ns; isNullable decides whether
        /// null becomes a nil element, and needType decides whether an xsi:type attribute is added.
        /// </summary>
        void Write8_ResolveMatchesType(string n, string ns, Ion.Services.Core.Data.ResolveMatchesType o, bool isNullable, bool needType) {
            // Every caller in this class passes isNullable false, so a null member is silently
            // omitted rather than written as a nil element.
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // The check compares exact types, so a derived instance throws here instead of being
            // serialized as its base shape.
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(Ion.Services.Core.Data.ResolveMatchesType)) throw CreateUnknownTypeException(o);
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("ResolveMatchesType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            {
                // Wildcard attributes must be written right after the start element, before any
                // child content, because the underlying XML writer accepts attributes only while
                // the start tag is still open.
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        System.Xml.XmlAttribute xmlAttribute = (System.Xml.XmlAttribute)a[i];
                        WriteXmlAttribute(xmlAttribute, o);
                    }
                }
            }
            // At most one ResolveMatch child is written; if the property is null, ResolveMatches
            // ends up with only its extension elements.
            Write7_ResolveMatchType("ResolveMatch", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((ResolveMatchType)o.ResolveMatch), false, false);
            {
                // Extension elements go after the schema-defined children, so they always follow
                // ResolveMatch in the output.
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        if (a[i] != null || a[i] == null) {
                            WriteElementLiteral(a[i], "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a[i]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Children are emitted in the fixed sequence EndpointReference, Types, Scopes, XAddrs,
        /// MetadataVersion, then extension elements; readers that expect schema order depend on
        /// this sequence.
        /// </summary>
        void Write7_ResolveMatchType(string n, string ns, ResolveMatchType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(ResolveMatchType)) throw CreateUnknownTypeException(o);
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("ResolveMatchType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        System.Xml.XmlAttribute xmlAttribute = (System.Xml.XmlAttribute)a[i];
                        WriteXmlAttribute(xmlAttribute, o);
                    }
                }
            }
            // EndpointReference switches to the WS-Addressing namespace, while its sibling
            // elements stay in the discovery namespace.
            Write5_EndpointReferenceType("EndpointReference", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((EndpointReferenceType)o.EndpointReference), false, false);
            WriteElementString("Types", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((string)o.Types));
            Write6_ScopesType("Scopes", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((ScopesType)o.Scopes), false, false);
            WriteElementString("XAddrs", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((string)o.XAddrs));
            // MetadataVersion is a value type, so this element is written on every call; for
            // example 7 becomes the text "7", and the raw write is enough because an unsigned
            // integer's digits need no escaping.
            WriteElementStringRaw("MetadataVersion", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", System.Xml.XmlConvert.ToString((uint)((uint)o.MetadataVersion)));
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        if (a[i] != null || a[i] == null) {
                            WriteElementLiteral(a[i], "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a[i]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Scopes is the only type in this writer that puts a named attribute and text content on
        /// the same element.
        /// </summary>
        void Write6_ScopesType(string n, string ns, ScopesType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(ScopesType)) throw CreateUnknownTypeException(o);
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("ScopesType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            // MatchBy is written with an empty namespace, so it appears as an unprefixed attribute
            // on the Scopes element.
            WriteAttribute("MatchBy", @"", ((string)o.MatchBy));
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        System.Xml.XmlAttribute xmlAttribute = (System.Xml.XmlAttribute)a[i];
                        WriteXmlAttribute(xmlAttribute, o);
                    }
                }
            }
            {
                // Non-null pieces are written one after another with no separator, so ["a ", "b"]
                // produces the text "a b" and ["a", "b"] produces "ab"; null entries are skipped
                // without leaving a gap.
                string[] a = (string[])o.Text;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        if (a[i] != null) WriteValue(a[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an endpoint reference whose children appear in the order Address,
        /// ReferenceParameters, Metadata, followed by extension elements.
        /// </summary>
        void Write5_EndpointReferenceType(string n, string ns, EndpointReferenceType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(EndpointReferenceType)) throw CreateUnknownTypeException(o);
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("EndpointReferenceType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        System.Xml.XmlAttribute xmlAttribute = (System.Xml.XmlAttribute)a[i];
                        WriteXmlAttribute(xmlAttribute, o);
                    }
                }
            }
            // Address, ReferenceParameters and Metadata each go through their own writer with
            // isNullable false, so any one of them that is null is left out entirely.
            Write2_AttributedURIType("Address", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((AttributedURIType)o.Address), false, false);
            Write3_ReferenceParametersType("ReferenceParameters", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((ReferenceParametersType)o.ReferenceParameters), false, false);
            Write4_MetadataType("Metadata", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((MetadataType)o.Metadata), false, false);
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        if (a[i] != null || a[i] == null) {
                            WriteElementLiteral(a[i], "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a[i]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Metadata has no fixed children; its content is only its wildcard attributes and wildcard
        /// elements, copied as they are.
        /// </summary>
        void Write4_MetadataType(string n, string ns, MetadataType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(MetadataType)) throw CreateUnknownTypeException(o);
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("MetadataType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        System.Xml.XmlAttribute xmlAttribute = (System.Xml.XmlAttribute)a[i];
                        WriteXmlAttribute(xmlAttribute, o);
                    }
                }
            }
            {
                // Each element is written as a literal node with its own name and namespace; the
                // empty name and null namespace passed alongside are not used to rename it.
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        if (a[i] != null || a[i] == null) {
                            WriteElementLiteral(a[i], "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a[i]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Has the same shape as the metadata writer: the element's content is only what the
        /// wildcard attribute and element arrays hold.
        /// </summary>
        void Write3_ReferenceParametersType(string n, string ns, ReferenceParametersType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(ReferenceParametersType)) throw CreateUnknownTypeException(o);
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("ReferenceParametersType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        System.Xml.XmlAttribute xmlAttribute = (System.Xml.XmlAttribute)a[i];
                        WriteXmlAttribute(xmlAttribute, o);
                    }
                }
            }
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        if (a[i] != null || a[i] == null) {
                            WriteElementLiteral(a[i], "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a[i]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the Address element, whose string Value becomes the text content after any
        /// wildcard attributes.
        /// </summary>
        void Write2_AttributedURIType(string n, string ns, AttributedURIType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(AttributedURIType)) throw CreateUnknownTypeException(o);
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("AttributedURIType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        System.Xml.XmlAttribute xmlAttribute = (System.Xml.XmlAttribute)a[i];
                        WriteXmlAttribute(xmlAttribute, o);
                    }
                }
            }
            // A null Value still produces the element, but with no text content, rather than
            // omitting it.
            if (o.Value != null) WriteValue(o.Value);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Left empty because no derived-type callbacks are registered; the writers above dispatch
        /// by exact type instead.
        /// </summary>
        protected override void InitCallbacks() {
        }

        /// <summary>
        /// No state is set up here; the nested writers use only the output state held by the base
        /// serialization writer.
        /// </summary>
        public XmlSerializationWriterResolveMatchesType()
        {
        }
    }
}
