/*
 * Turns a ResolveMatchType object graph into XML using the helper methods of the
 * System.Xml.Serialization.XmlSerializationWriter base class. The public entry method opens the
 * document and the root element, then hands off to a chain of private writers, and each writer
 * emits one element and calls the writers of its children. A resolve match writes its endpoint
 * reference and its scopes, and the endpoint reference writes its address, reference parameters
 * and metadata. Every writer follows the same pattern: null handling, an exact-type check, the
 * start tag, an optional xsi:type, wildcard attributes, the fixed child content, wildcard elements
 * and the end tag.
 */
using Ion.Services.Core.Data;

namespace Ion.Services.Core.Data.Serializers.ResolveMatchType {
    
    /// <summary>
    /// Each private writer returns with its element already closed, so a parent can call several of
    /// them in a row to build its list of children.
    /// </summary>
    public class XmlSerializationWriterResolveMatchType : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// Writes the provided <paramref name="o"/> instance as a top-level 'ResolveMatchType' xml tag without a namespace.
        /// The resulting output contains the standard XML declaration, plus the root tag.
        /// </summary>
        /// <param name="o">Instance to produce xml from.</param>
        public void Write8_ResolveMatchType(object o) {
            WriteStartDocument();
            // A null root still produces a root tag, marked xsi:nil, rather than an empty
            // document.
            if (o == null) {
                WriteNullTagLiteral(@"ResolveMatchType", @"");
                return;
            }
            // Flags the next start tag as the top-level one, so namespace declarations are written
            // on the root element.
            TopLevelElement();
            // The root is written with isNullable true and needType false, so the object must be
            // exactly ResolveMatchType and no xsi:type attribute is added.
            Write7_ResolveMatchType(@"ResolveMatchType", @"", ((global::Ion.Services.Core.Data.ResolveMatchType)o), true, false);
        }
        
        /// <summary>
        /// Writes the provided <paramref name="o"/> instance to an xml tag with the given name and namespace.
        /// </summary>
        /// <param name="n">Desired xml tag name for the provided instance.</param>
        /// <param name="ns">Desired xml namespace for the provided instance.</param>
        /// <param name="o">Instance to produce xml from.</param>
        /// <param name="isNullable">Flag that enables generation of 'xsi:nil="true"' into the resulting xml.</param>
        /// <param name="needType">Flag that enables generation of 'xsi:type="tns:ResolveMatchType"', where 'tns' represents "http://schemas.xmlsoap.org/ws/2005/04/discovery".</param>
        private void Write7_ResolveMatchType(string n, string ns, global::Ion.Services.Core.Data.ResolveMatchType o, bool isNullable, bool needType) {
            // When isNullable is false, a null value writes nothing at all. Every child writer
            // below is called with false, so a missing child is simply left out of the output.
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // Without xsi:type, the object must be exactly the declared type, and any subclass
            // instance throws here.
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Core.Data.ResolveMatchType))) throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ResolveMatchType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            // Wildcard attributes must be written right after the start tag and before any child
            // content, because they belong to the start tag.
            System.Xml.XmlAttribute[] a_0 = o.AnyAttr;
            if (a_0 != null) {
                int ca_0 = a_0.Length;
                for (int i = 0; i < ca_0; i += 1) {
                    System.Xml.XmlAttribute attr = a_0[i];
                    WriteXmlAttribute(attr, o);
                }
            }
            // The order of these calls sets the order of the child elements: EndpointReference,
            // Types, Scopes, XAddrs, MetadataVersion, then any extension elements.
            Write5_EndpointReferenceType(@"EndpointReference", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", o.EndpointReference, false, false);
            WriteElementString(@"Types", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((string)o.Types));
            Write6_ScopesType(@"Scopes", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", o.Scopes, false, false);
            WriteElementString(@"XAddrs", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((string)o.XAddrs));
            // MetadataVersion is always written, even when it is zero. Its uint value goes through
            // XmlConvert, so 7 becomes "7". It is written raw because those digits need no
            // escaping.
            WriteElementStringRaw(@"MetadataVersion", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", System.Xml.XmlConvert.ToString((uint)((uint)o.MetadataVersion)));
            System.Xml.XmlElement[] a_7 = o.Any;
            if (a_7 != null) {
                int ca_7 = a_7.Length;
                for (int i = 0; i < ca_7; i += 1) {
                    // Each extension element is copied under its own name and namespace, which is
                    // why an empty name is passed together with any set to true. A null entry
                    // writes nothing because isNullable is false.
                    if (((global::System.Xml.XmlElement)a_7[i]) == null || ((global::System.Xml.XmlElement)a_7[i]) is System.Xml.XmlElement) WriteElementLiteral(((System.Xml.XmlNode)a_7[i]), "", null, false, true);
                    else throw CreateInvalidAnyTypeException(a_7[i]);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a scopes element as a MatchBy attribute followed by plain text content.
        /// </summary>
        private void Write6_ScopesType(string n, string ns, global::Ion.Services.Core.Data.ScopesType o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Core.Data.ScopesType))) throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ScopesType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            // If MatchBy is null, the attribute is left off.
            WriteAttribute(@"MatchBy", @"", ((string)o.MatchBy));
            System.Xml.XmlAttribute[] a_0 = o.AnyAttr;
            if (a_0 != null) {
                int ca_0 = a_0.Length;
                for (int i = 0; i < ca_0; i += 1) {
                    System.Xml.XmlAttribute attr = a_0[i];
                    WriteXmlAttribute(attr, o);
                }
            }
            // The text parts are written back to back with no separator, and null parts are
            // skipped. For example, ["a", null, "b"] becomes the content "ab".
            string[] a_2 = o.Text;
            if (a_2 != null) {
                int ca_2 = a_2.Length;
                for (int i = 0; i < ca_2; i += 1) {
                    if (a_2[i] != null) WriteValue(((string)a_2[i]));
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an endpoint reference: wildcard attributes, then Address, ReferenceParameters and
        /// Metadata in that order, then extension elements.
        /// </summary>
        private void Write5_EndpointReferenceType(string n, string ns, global::Ion.Services.Core.Data.EndpointReferenceType o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Core.Data.EndpointReferenceType))) throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"EndpointReferenceType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            System.Xml.XmlAttribute[] a_0 = o.AnyAttr;
            if (a_0 != null) {
                int ca_0 = a_0.Length;
                for (int i = 0; i < ca_0; i += 1) {
                    System.Xml.XmlAttribute attr = a_0[i];
                    WriteXmlAttribute(attr, o);
                }
            }
            // A null Address, ReferenceParameters or Metadata is omitted, because each of these
            // calls passes isNullable as false.
            Write2_AttributedURIType(@"Address", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", o.Address, false, false);
            Write3_ReferenceParametersType(@"ReferenceParameters", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", o.ReferenceParameters, false, false);
            Write4_MetadataType(@"Metadata", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", o.Metadata, false, false);
            System.Xml.XmlElement[] a_5 = o.Any;
            if (a_5 != null) {
                int ca_5 = a_5.Length;
                for (int i = 0; i < ca_5; i += 1) {
                    // This copies extension elements the same way as the resolve match writer
                    // above: a null entry is skipped, and any other element is written under its
                    // own name.
                    if (((global::System.Xml.XmlElement)a_5[i]) == null || ((global::System.Xml.XmlElement)a_5[i]) is System.Xml.XmlElement) WriteElementLiteral(((System.Xml.XmlNode)a_5[i]), "", null, false, true);
                    else throw CreateInvalidAnyTypeException(a_5[i]);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Metadata carries only wildcard attributes and wildcard elements, so this writer has no
        /// fixed children.
        /// </summary>
        private void Write4_MetadataType(string n, string ns, global::Ion.Services.Core.Data.MetadataType o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Core.Data.MetadataType))) throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MetadataType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            System.Xml.XmlAttribute[] a_0 = o.AnyAttr;
            if (a_0 != null) {
                int ca_0 = a_0.Length;
                for (int i = 0; i < ca_0; i += 1) {
                    System.Xml.XmlAttribute attr = a_0[i];
                    WriteXmlAttribute(attr, o);
                }
            }
            System.Xml.XmlElement[] a_1 = o.Any;
            if (a_1 != null) {
                int ca_1 = a_1.Length;
                for (int i = 0; i < ca_1; i += 1) {
                    if (((global::System.Xml.XmlElement)a_1[i]) == null || ((global::System.Xml.XmlElement)a_1[i]) is System.Xml.XmlElement) WriteElementLiteral(((System.Xml.XmlNode)a_1[i]), "", null, false, true);
                    else throw CreateInvalidAnyTypeException(a_1[i]);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Reference parameters are likewise made up only of wildcard attributes and copied
        /// elements.
        /// </summary>
        private void Write3_ReferenceParametersType(string n, string ns, global::Ion.Services.Core.Data.ReferenceParametersType o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Core.Data.ReferenceParametersType))) throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ReferenceParametersType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            System.Xml.XmlAttribute[] a_0 = o.AnyAttr;
            if (a_0 != null) {
                int ca_0 = a_0.Length;
                for (int i = 0; i < ca_0; i += 1) {
                    System.Xml.XmlAttribute attr = a_0[i];
                    WriteXmlAttribute(attr, o);
                }
            }
            System.Xml.XmlElement[] a_1 = o.Any;
            if (a_1 != null) {
                int ca_1 = a_1.Length;
                for (int i = 0; i < ca_1; i += 1) {
                    // Each reference parameter element is written verbatim as a child of
                    // ReferenceParameters.
                    if (((global::System.Xml.XmlElement)a_1[i]) == null || ((global::System.Xml.XmlElement)a_1[i]) is System.Xml.XmlElement) WriteElementLiteral(((System.Xml.XmlNode)a_1[i]), "", null, false, true);
                    else throw CreateInvalidAnyTypeException(a_1[i]);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an address element whose text is the URI string.
        /// </summary>
        private void Write2_AttributedURIType(string n, string ns, global::Ion.Services.Core.Data.AttributedURIType o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Core.Data.AttributedURIType))) throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AttributedURIType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            System.Xml.XmlAttribute[] a_0 = o.AnyAttr;
            if (a_0 != null) {
                int ca_0 = a_0.Length;
                for (int i = 0; i < ca_0; i += 1) {
                    System.Xml.XmlAttribute attr = a_0[i];
                    WriteXmlAttribute(attr, o);
                }
            }
            // If Value is null, the element is still written, but it has no text.
            if (((object)(o.Value)) != null) {
                WriteValue(((string)o.Value));
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// No callbacks are registered here, so every type in the graph is handled by the writer
        /// methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }

}
