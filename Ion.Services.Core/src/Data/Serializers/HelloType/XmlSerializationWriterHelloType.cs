/*
 * Serializes a HelloType object and everything below it to XML: the Hello element and its
 * discovery fields go in the WS-Discovery 2005/04 namespace, and the endpoint reference parts go
 * in the WS-Addressing 2004/08 namespace. Write8_Hello is the entry point: it starts the document
 * and hands the root to Write7_HelloType, which opens its element and calls the writers for the
 * child types in a fixed order; those writers nest their own children the same way. Each type
 * writer follows one pattern: on null it writes nothing, or a nil tag when nullable; without an
 * xsi:type it accepts only the exact type; then it writes the start tag, the extension attributes,
 * the content and the end tag. All output goes through the base XmlSerializationWriter, so every
 * writer has to keep this start, attributes, content, end order.
 */
namespace Ion.Services.Core.Data.Serializers.HelloType {
    using System.Xml.Serialization;

    public class XmlSerializationWriterHelloType : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Public entry point. The argument must be a HelloType or null, because any other non-null
        /// object fails the cast below. A null argument still produces a root, as an empty Hello
        /// element, and nothing else is written.
        /// </summary>
        public void Write8_Hello(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("Hello", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
                return;
            }
            // Flags the next element as the document's top-level element before it is written.
            this.TopLevelElement();
            // Both flags are false here: null has already been handled above, and the exact-type
            // check in the callee stays on.
            this.Write7_HelloType("Hello", "http://schemas.xmlsoap.org/ws/2005/04/discovery", ((global::Ion.Services.Core.Data.HelloType)(o)), false, false);
        }
        
        /// <summary>
        /// Writes one HelloType as element n in namespace ns. When o is null, isNullable chooses
        /// between an xsi:nil tag and no output. When needType is true, the callee adds xsi:type
        /// and skips the exact-type check. Every call in this class passes false for both flags.
        /// </summary>
        private void Write7_HelloType(string n, string ns, global::Ion.Services.Core.Data.HelloType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Without an xsi:type, a derived object would look the same as the base type in the
            // output, so any runtime type other than exactly HelloType throws instead of being
            // written.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Core.Data.HelloType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType("HelloType", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
            }
            // Extension attributes must be written right after the start tag and before any child
            // content, because attributes can't be added to an element once its content has begun.
            // A null array adds none.
            global::System.Xml.XmlAttribute[] ss = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((ss != null)) {
                for (int ia = 0; (ia < ss.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute attr = ss[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // These calls fix the order of the children in the document: EndpointReference, Types,
            // Scopes, XAddrs, MetadataVersion, then the extension elements. A null
            // EndpointReference or Scopes is left out rather than written as nil, because
            // isNullable is false.
            this.Write5_EndpointReferenceType("EndpointReference", "http://schemas.xmlsoap.org/ws/2004/08/addressing", o.EndpointReference, false, false);
            this.WriteElementString("Types", "http://schemas.xmlsoap.org/ws/2005/04/discovery", o.Types);
            this.Write6_ScopesType("Scopes", "http://schemas.xmlsoap.org/ws/2005/04/discovery", o.Scopes, false, false);
            this.WriteElementString("XAddrs", "http://schemas.xmlsoap.org/ws/2005/04/discovery", o.XAddrs);
            // There is no null check because every XmlConvert.ToString overload takes a value
            // type, so this element is always present. The text is culture-invariant, and it is
            // written raw without escaping; for example, a version of 3 becomes
            // <MetadataVersion>3</MetadataVersion>.
            this.WriteElementStringRaw("MetadataVersion", "http://schemas.xmlsoap.org/ws/2005/04/discovery", System.Xml.XmlConvert.ToString(o.MetadataVersion));
            // Extension elements are written with an empty name and any set to true, so each node
            // is copied with its own name and namespace after the fixed children.
            global::System.Xml.XmlElement[] any = ((global::System.Xml.XmlElement[])(o.Any));
            if ((any != null)) {
                for (int ib = 0; (ib < any.Length); ib = (ib + 1)) {
                    if (((any[ib] != null) 
                                || (any[ib] == null))) {
                        this.WriteElementLiteral(any[ib], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(any[ib]);
                    }
                }
            }
            // This balances the WriteStartElement above. Each writer opens and closes exactly one
            // element, which keeps the nesting well formed.
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a ScopesType with the same null and exact-type rules. Its content is text, not
        /// child elements.
        /// </summary>
        private void Write6_ScopesType(string n, string ns, global::Ion.Services.Core.Data.ScopesType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Core.Data.ScopesType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType("ScopesType", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
            }
            // MatchBy is written as an unqualified attribute because its namespace is empty. It is
            // written before the extension attributes and before the text content.
            this.WriteAttribute("MatchBy", "", o.MatchBy);
            global::System.Xml.XmlAttribute[] ss = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((ss != null)) {
                for (int ia = 0; (ia < ss.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute attr = ss[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // Each non-null entry is written as text in array order with no separator, so ["a",
            // "b"] becomes "ab". Null entries are skipped, and a null array leaves the element
            // with no text.
            string[] textArrayLibrary = ((string[])(o.Text));
            if ((textArrayLibrary != null)) {
                for (int ib = 0; (ib < textArrayLibrary.Length); ib = (ib + 1)) {
                    if ((textArrayLibrary[ib] != null)) {
                        this.WriteValue(textArrayLibrary[ib]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an EndpointReferenceType in the addressing namespace: first the extension
        /// attributes, then Address, ReferenceParameters and Metadata, then the extension elements.
        /// </summary>
        private void Write5_EndpointReferenceType(string n, string ns, global::Ion.Services.Core.Data.EndpointReferenceType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Core.Data.EndpointReferenceType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType("EndpointReferenceType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            global::System.Xml.XmlAttribute[] ss = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((ss != null)) {
                for (int ia = 0; (ia < ss.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute attr = ss[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // Each child writer returns without output when its value is null, so a missing part
            // is left out of the endpoint reference rather than marked nil.
            this.Write2_AttributedURIType("Address", "http://schemas.xmlsoap.org/ws/2004/08/addressing", o.Address, false, false);
            this.Write3_ReferenceParametersType("ReferenceParameters", "http://schemas.xmlsoap.org/ws/2004/08/addressing", o.ReferenceParameters, false, false);
            this.Write4_MetadataType("Metadata", "http://schemas.xmlsoap.org/ws/2004/08/addressing", o.Metadata, false, false);
            global::System.Xml.XmlElement[] any = ((global::System.Xml.XmlElement[])(o.Any));
            if ((any != null)) {
                for (int ib = 0; (ib < any.Length); ib = (ib + 1)) {
                    if (((any[ib] != null) 
                                || (any[ib] == null))) {
                        this.WriteElementLiteral(any[ib], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(any[ib]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// A MetadataType carries only extension attributes and elements, so its output is those
        /// nodes copied inside a single Metadata element.
        /// </summary>
        private void Write4_MetadataType(string n, string ns, global::Ion.Services.Core.Data.MetadataType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Core.Data.MetadataType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType("MetadataType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            global::System.Xml.XmlAttribute[] ss = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((ss != null)) {
                for (int ia = 0; (ia < ss.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute attr = ss[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            global::System.Xml.XmlElement[] any = ((global::System.Xml.XmlElement[])(o.Any));
            if ((any != null)) {
                for (int ib = 0; (ib < any.Length); ib = (ib + 1)) {
                    if (((any[ib] != null) 
                                || (any[ib] == null))) {
                        this.WriteElementLiteral(any[ib], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(any[ib]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// ReferenceParametersType has the same shape as MetadataType: only extension attributes
        /// and elements are copied inside the element.
        /// </summary>
        private void Write3_ReferenceParametersType(string n, string ns, global::Ion.Services.Core.Data.ReferenceParametersType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Core.Data.ReferenceParametersType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType("ReferenceParametersType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            global::System.Xml.XmlAttribute[] ss = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((ss != null)) {
                for (int ia = 0; (ia < ss.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute attr = ss[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            global::System.Xml.XmlElement[] any = ((global::System.Xml.XmlElement[])(o.Any));
            if ((any != null)) {
                for (int ib = 0; (ib < any.Length); ib = (ib + 1)) {
                    if (((any[ib] != null) 
                                || (any[ib] == null))) {
                        this.WriteElementLiteral(any[ib], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(any[ib]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an AttributedURIType as an element whose text is the URI string. Its extension
        /// attributes are written first, as they must come before any text.
        /// </summary>
        private void Write2_AttributedURIType(string n, string ns, global::Ion.Services.Core.Data.AttributedURIType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Core.Data.AttributedURIType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType("AttributedURIType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            global::System.Xml.XmlAttribute[] ss = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((ss != null)) {
                for (int ia = 0; (ia < ss.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute attr = ss[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // A null Value gives an element with attributes but no text.
            if ((o.Value != null)) {
                this.WriteValue(o.Value);
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// This override is required by the abstract base class. It registers no callbacks.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
