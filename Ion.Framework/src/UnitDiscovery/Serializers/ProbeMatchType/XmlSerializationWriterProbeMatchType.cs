/*
 * Turns a ProbeMatchType object graph into XML using the XmlSerializationWriter base class, which
 * owns the output writer that every method here shares. The public Write8_ProbeMatchType starts
 * the document and hands the root to Write7_ProbeMatchType. That method writes its children in a
 * fixed order, reaching the other private writers: Write5 for the endpoint reference (which calls
 * Write2, Write3 and Write4) and Write6 for scopes. The private writers share one pattern: handle
 * null, check the exact runtime type, open the element, write open attributes, then write child
 * content, then close the element. Element order in the output is exactly the call order, so
 * reordering calls changes the XML.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.ProbeMatchType {
    using System.Xml;
    using System.Xml.Serialization;
    
    
    
    public class XmlSerializationWriterProbeMatchType : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Entry point for a whole document. A null root yields a single null-marked ProbeMatchType
        /// element in the empty namespace. Any non-null object that is not a ProbeMatchType fails
        /// at the cast below with an InvalidCastException.
        /// </summary>
        public void Write8_ProbeMatchType(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteNullTagLiteral(@"ProbeMatchType", @"");
                return;
            }
            TopLevelElement();
            // The root is nullable, but needType is false, so an instance of a subclass throws an
            // unknown-type exception instead of being written.
            Write7_ProbeMatchType(@"ProbeMatchType", @"", ((global::Ion.Framework.Data.ProbeMatchType)o), true, false);
        }
        
        /// <summary>
        /// In every private writer, n and ns give the element name and namespace. isNullable
        /// decides whether a null object writes a null-marked element or nothing. needType adds an
        /// xsi:type attribute and allows subclasses through the type check.
        /// </summary>
        private void Write7_ProbeMatchType(string n, string ns, global::Ion.Framework.Data.ProbeMatchType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // The type comparison is exact, so a derived instance passed with needType false is
            // rejected rather than silently written as its base shape.
            if (!needType && (o.GetType() != typeof(global::Ion.Framework.Data.ProbeMatchType))) throw CreateUnknownTypeException(o);
            // Attributes can only follow the start tag, so the open-attribute loop must come
            // before any child element or text is written.
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ProbeMatchType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            // A null AnyAttr array adds nothing. Each entry is copied onto the element as it
            // stands.
            global::System.Xml.XmlAttribute[] a_0 = o.AnyAttr;
            if (a_0 != null) {
                int ii = 0;
                for (int iLim = a_0.Length; ii < iLim; ii++) {
                    global::System.Xml.XmlAttribute attrValue = ((global::System.Xml.XmlAttribute)a_0[ii]);
                    WriteXmlAttribute(attrValue, o);
                }
            }
            // Children are passed with isNullable false, so a null EndpointReference or Scopes
            // leaves its element out entirely instead of writing a null marker.
            Write5_EndpointReferenceType(@"EndpointReference", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Framework.Data.EndpointReferenceType)o.@EndpointReference), false, false);
            WriteElementString(@"Types", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((string)o.@Types));
            Write6_ScopesType(@"Scopes", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((global::Ion.Framework.Data.ScopesType)o.@Scopes), false, false);
            WriteElementString(@"XAddrs", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((string)o.@XAddrs));
            // MetadataVersion is a uint and is always written. XmlConvert gives its invariant
            // decimal form, for example 3 becomes "3". The raw write is used because digits need
            // no escaping.
            WriteElementStringRaw(@"MetadataVersion", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", System.Xml.XmlConvert.ToString(((uint)o.@MetadataVersion)));
            // Extension elements are written last, after MetadataVersion. Null entries pass the
            // test, but WriteElementLiteral is called with isNullable false, so they produce no
            // output. With the any flag set, each node keeps its own name and namespace.
            global::System.Xml.XmlElement[] a_8 = o.@Any;
            if (a_8 != null) {
                int ia_8 = 0;
                for (int ia_8Lim = a_8.Length; ia_8 < ia_8Lim; ia_8++) {
                    if ((a_8[ia_8]) is global::System.Xml.XmlNode || a_8[ia_8] == null) {
                        WriteElementLiteral(a_8[ia_8], @"", null, false, true);
                    }
                    else throw CreateInvalidAnyTypeException(a_8[ia_8]);
                }
            }
            // Closes the element that was opened at the start of this method. Every writer pairs
            // one start with one end, so nesting stays balanced.
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the scopes element: the MatchBy attribute and any open attributes first, then the
        /// Text array as the element's character content.
        /// </summary>
        private void Write6_ScopesType(string n, string ns, global::Ion.Framework.Data.ScopesType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(global::Ion.Framework.Data.ScopesType))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ScopesType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            WriteAttribute(@"MatchBy", @"", ((string)o.@MatchBy));
            global::System.Xml.XmlAttribute[] a_2 = o.@AnyAttr;
            if (a_2 != null) {
                int ia_2 = 0;
                for (int ia_2Lim = a_2.Length; ia_2 < ia_2Lim; ia_2++) {
                    global::System.Xml.XmlAttribute attrValue = ((global::System.Xml.XmlAttribute)a_2[ia_2]);
                    WriteXmlAttribute(attrValue, o);
                }
            }
            // Null strings are skipped. The rest are written back to back with no separator, so
            // ["a", "b"] becomes the text "ab" inside a single element.
            string[] a_3 = ((string[])o.@Text);
            if (a_3 != null) {
                int ii = 0;
                for (int iLim = a_3.Length; ii < iLim; ii++) {
                    if (a_3[ii] != null) WriteValue(a_3[ii]);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an endpoint reference as Address, ReferenceParameters and Metadata in that order,
        /// followed by any extension elements. It sets the child element namespace independently of
        /// the parent.
        /// </summary>
        private void Write5_EndpointReferenceType(string n, string ns, global::Ion.Framework.Data.EndpointReferenceType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(global::Ion.Framework.Data.EndpointReferenceType))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"EndpointReferenceType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            global::System.Xml.XmlAttribute[] a_1 = o.@AnyAttr;
            if (a_1 != null) {
                int ii = 0;
                for (int iLim = a_1.Length; ii < iLim; ii++) {
                    global::System.Xml.XmlAttribute attrValue = ((global::System.Xml.XmlAttribute)a_1[ii]);
                    WriteXmlAttribute(attrValue, o);
                }
            }
            // All three children are non-nullable, so any that is null is omitted from the output.
            Write2_AttributedURIType(@"Address", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Framework.Data.AttributedURIType)o.@Address), false, false);
            Write3_ReferenceParametersType(@"ReferenceParameters", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Framework.Data.ReferenceParametersType)o.@ReferenceParameters), false, false);
            Write4_MetadataType(@"Metadata", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Framework.Data.MetadataType)o.@Metadata), false, false);
            global::System.Xml.XmlElement[] a_7 = o.@Any;
            if (a_7 != null) {
                int ia_7 = 0;
                for (int ia_7Lim = a_7.Length; ia_7 < ia_7Lim; ia_7++) {
                    if ((a_7[ia_7]) is global::System.Xml.XmlNode || a_7[ia_7] == null) {
                        WriteElementLiteral(a_7[ia_7], @"", null, false, true);
                    }
                    else throw CreateInvalidAnyTypeException(a_7[ia_7]);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Has no fixed children: only open attributes and arbitrary extension elements, written in
        /// that order.
        /// </summary>
        private void Write4_MetadataType(string n, string ns, global::Ion.Framework.Data.MetadataType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(global::Ion.Framework.Data.MetadataType))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MetadataType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            global::System.Xml.XmlAttribute[] a_4 = o.@AnyAttr;
            if (a_4 != null) {
                int ii = 0;
                for (int iLim = a_4.Length; ii < iLim; ii++) {
                    global::System.Xml.XmlAttribute attrValue = ((global::System.Xml.XmlAttribute)a_4[ii]);
                    WriteXmlAttribute(attrValue, o);
                }
            }
            global::System.Xml.XmlElement[] a_6 = o.@Any;
            if (a_6 != null) {
                int ia_6 = 0;
                for (int ia_6Lim = a_6.Length; ia_6 < ia_6Lim; ia_6++) {
                    if ((a_6[ia_6]) is global::System.Xml.XmlNode || a_6[ia_6] == null) {
                        WriteElementLiteral(a_6[ia_6], @"", null, false, true);
                    }
                    else throw CreateInvalidAnyTypeException(a_6[ia_6]);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Follows the same shape as the metadata writer: open attributes, then extension elements,
        /// with null array entries producing nothing.
        /// </summary>
        private void Write3_ReferenceParametersType(string n, string ns, global::Ion.Framework.Data.ReferenceParametersType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(global::Ion.Framework.Data.ReferenceParametersType))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ReferenceParametersType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            global::System.Xml.XmlAttribute[] a_3 = o.@AnyAttr;
            if (a_3 != null) {
                int ii = 0;
                for (int iLim = a_3.Length; ii < iLim; ii++) {
                    global::System.Xml.XmlAttribute attrValue = ((global::System.Xml.XmlAttribute)a_3[ii]);
                    WriteXmlAttribute(attrValue, o);
                }
            }
            global::System.Xml.XmlElement[] a_5 = o.@Any;
            if (a_5 != null) {
                int ia_5 = 0;
                for (int ia_5Lim = a_5.Length; ia_5 < ia_5Lim; ia_5++) {
                    if ((a_5[ia_5]) is global::System.Xml.XmlNode || a_5[ia_5] == null) {
                        WriteElementLiteral(a_5[ia_5], @"", null, false, true);
                    }
                    else throw CreateInvalidAnyTypeException(a_5[ia_5]);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a URI-valued element whose content is text. When Value is null, the element is
        /// still written but left empty.
        /// </summary>
        private void Write2_AttributedURIType(string n, string ns, global::Ion.Framework.Data.AttributedURIType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(global::Ion.Framework.Data.AttributedURIType))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            // The xsi:type name uses the spelling "AttributedUriType", which differs from the
            // class name, so this literal, not the class name, is what appears in typed output.
            if (needType) WriteXsiType(@"AttributedUriType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            global::System.Xml.XmlAttribute[] a_0 = o.@AnyAttr;
            if (a_0 != null) {
                int ii = 0;
                for (int iLim = a_0.Length; ii < iLim; ii++) {
                    global::System.Xml.XmlAttribute attrValue = ((global::System.Xml.XmlAttribute)a_0[ii]);
                    WriteXmlAttribute(attrValue, o);
                }
            }
            if (o.@Value != null) WriteValue(o.@Value);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// The base class requires this override. Leaving it empty registers no extra type
        /// callbacks, so only the types handled by the methods above can be written.
        /// </summary>
        protected override void InitCallbacks() {
        }

    }

}
