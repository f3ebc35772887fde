    /*
     * Writes a ByeType object as a Bye element in the WS-Discovery namespace, including its nested
     * addressing parts. Write8_Bye starts the document and hands off to Write7_ByeType, which
     * writes the Bye child elements in a fixed order and calls one private method for each complex
     * child. Those methods follow one pattern: a null check, an exact runtime type check when no
     * xsi:type is written, the start tag, the extension attributes, the content and the end tag.
     * Extension elements held in Any arrays are copied as literal XML after the known children.
     */
    namespace Ion.Services.Core.Data.Serializers.ByeType
    {
    	/// <summary>
    	/// Low level serialization methods. Used by <see cref="ByeTypeSerializer" />.
    	/// </summary>
        public class XmlSerializationWriterByeType : global::System.Xml.Serialization.XmlSerializationWriter
        {
            /// <summary>
            /// Top-level write entry point; the argument must be a ByeType or null, since the cast
            /// throws for any other object.
            /// </summary>
            public void Write8_Bye(object o)
            {
                // Opening the document first means a null input still yields a single empty Bye
                // element.
                WriteStartDocument();
                if (o == null) {
                    WriteEmptyTag(@"Bye", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
                    return;
                }
                
                // Both flags are false, so Bye is written without an xsi:type attribute and its
                // runtime type must be exactly ByeType.
                TopLevelElement();
                Write7_ByeType(@"Bye", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((global::Ion.Services.Core.Data.ByeType)o), false, false);
            }
            
            /// <summary>
            /// The order of calls below sets the order of children in the output:
            /// EndpointReference, Types, Scopes, XAddrs, MetadataVersion, then extension elements.
            /// </summary>
            void Write7_ByeType(string n, string ns, global::Ion.Services.Core.Data.ByeType o, bool isNullable, bool needType)
            {
                if ((object)o == null) {
                    if (isNullable) WriteNullTagLiteral(n, ns);
                    return;
                }
                global::System.Type t;
                // Without xsi:type a derived class could not be identified when read back, so
                // anything but ByeType throws.
                if (!needType) {
                    t = o.GetType();
                    if (t != typeof(global::Ion.Services.Core.Data.ByeType)) throw CreateUnknownTypeException(o);
                }
                
                // AnyAttr attributes must follow while the start tag is still open, before any
                // child element is written.
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"ByeType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
                global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
                if (a != null) {
                    int i = 0;
                    for (i = 0; i < a.Length; i ++) {
                        global::System.Xml.XmlAttribute ai = ((global::System.Xml.XmlAttribute)(a[i]));
                        WriteXmlAttribute(ai, o);
                    }
                }
                // A null EndpointReference writes no element here, because isNullable is false.
                Write5_EndpointReferenceType(@"EndpointReference", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Services.Core.Data.EndpointReferenceType)o.@EndpointReference), false, false);
                // Types is written as a plain string element in the discovery namespace.
                WriteElementString(@"Types", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((global::System.String)o.@Types));
                // Scopes gets its own method because it carries a MatchBy attribute as well as
                // text.
                Write6_ScopesType(@"Scopes", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((global::Ion.Services.Core.Data.ScopesType)o.@Scopes), false, false);
                WriteElementString(@"XAddrs", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((global::System.String)o.@XAddrs));
                // MetadataVersion is written only when MetadataVersionSpecified is true, so an
                // unset version leaves the element out entirely.
                if (((bool)o.@MetadataVersionSpecified)) {
                    // XmlConvert renders the unsigned value in invariant decimal form; a version
                    // of 42 is written as the text "42".
                    WriteElementStringRaw(@"MetadataVersion", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", System.Xml.XmlConvert.ToString((global::System.UInt64)((global::System.UInt64)o.@MetadataVersion)));
                }
                // Extension elements come last, after every named child of Bye.
                global::System.Xml.XmlElement[] a_11 = ((global::System.Xml.XmlElement[])(o.Any));
                if (a_11 != null) {
                    int i_11 = 0;
                    for (i_11 = 0; i_11 < a_11.Length; i_11 ++) {
                        if (a_11[i_11] != null || a_11[i_11] == null) {
                            global::System.Xml.XmlElement e_11_i = ((global::System.Xml.XmlElement)(a_11[i_11]));
                            // Each element is copied as literal XML under its own name and
                            // namespace, because an empty name is passed and the any flag is true.
                            WriteElementLiteral(e_11_i, @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a_11[i_11]);
                        }
                    }
                }
                WriteEndElement(o);
            }
            
            /// <summary>
            /// Writes a Scopes element: the MatchBy attribute, then the extension attributes, then
            /// the Text entries as content.
            /// </summary>
            void Write6_ScopesType(string n, string ns, global::Ion.Services.Core.Data.ScopesType o, bool isNullable, bool needType)
            {
                if ((object)o == null) {
                    if (isNullable) WriteNullTagLiteral(n, ns);
                    return;
                }
                global::System.Type t;
                if (!needType) {
                    t = o.GetType();
                    if (t != typeof(global::Ion.Services.Core.Data.ScopesType)) throw CreateUnknownTypeException(o);
                }
                
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"ScopesType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
                // MatchBy is written with no namespace, and before the AnyAttr attributes.
                WriteAttribute(@"MatchBy", @"", ((global::System.String)o.@MatchBy));
                global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
                if (a != null) {
                    int i = 0;
                    for (i = 0; i < a.Length; i ++) {
                        global::System.Xml.XmlAttribute ai = ((global::System.Xml.XmlAttribute)(a[i]));
                        WriteXmlAttribute(ai, o);
                    }
                }
                // Each non-null Text entry is written straight after the one before with nothing
                // between them, so entries "a" and "b" produce the content "ab".
                string[] a_5 = ((string[])o.@Text);
                if (a_5 != null) {
                    int i_5 = 0;
                    for (i_5 = 0; i_5 < a_5.Length; i_5 ++) {
                        if (((object)(a_5[i_5]) != (object)(null))) {
                            string ai_5 = ((string)a_5[i_5]);
                            WriteValue(ai_5);
                        }
                    }
                }
                WriteEndElement(o);
            }
            
            /// <summary>
            /// Writes an EndpointReference element: its attributes, then Address,
            /// ReferenceParameters and Metadata in that order, then any extension elements.
            /// </summary>
            void Write5_EndpointReferenceType(string n, string ns, global::Ion.Services.Core.Data.EndpointReferenceType o, bool isNullable, bool needType)
            {
                if ((object)o == null) {
                    if (isNullable) WriteNullTagLiteral(n, ns);
                    return;
                }
                global::System.Type t;
                if (!needType) {
                    t = o.GetType();
                    if (t != typeof(global::Ion.Services.Core.Data.EndpointReferenceType)) throw CreateUnknownTypeException(o);
                }
                
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"EndpointReferenceType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
                global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
                if (a != null) {
                    int i = 0;
                    for (i = 0; i < a.Length; i ++) {
                        global::System.Xml.XmlAttribute ai = ((global::System.Xml.XmlAttribute)(a[i]));
                        WriteXmlAttribute(ai, o);
                    }
                }
                // Address reuses the AttributedURIType writer, so its element holds the extension
                // attributes and the URI text.
                Write2_AttributedURIType(@"Address", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Services.Core.Data.AttributedURIType)o.@Address), false, false);
                // A null ReferenceParameters writes nothing, because isNullable is false.
                Write3_ReferenceParametersType(@"ReferenceParameters", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Services.Core.Data.ReferenceParametersType)o.@ReferenceParameters), false, false);
                Write4_MetadataType(@"Metadata", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Services.Core.Data.MetadataType)o.@Metadata), false, false);
                // Extension elements follow the three named children of the endpoint reference.
                global::System.Xml.XmlElement[] a_6 = ((global::System.Xml.XmlElement[])(o.Any));
                if (a_6 != null) {
                    int i_6 = 0;
                    for (i_6 = 0; i_6 < a_6.Length; i_6 ++) {
                        if (a_6[i_6] != null || a_6[i_6] == null) {
                            global::System.Xml.XmlElement e_6_i = ((global::System.Xml.XmlElement)(a_6[i_6]));
                            WriteElementLiteral(e_6_i, @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a_6[i_6]);
                        }
                    }
                }
                WriteEndElement(o);
            }
            
            /// <summary>
            /// Writes a Metadata element whose content is only the extension attributes and literal
            /// child elements held on the object.
            /// </summary>
            void Write4_MetadataType(string n, string ns, global::Ion.Services.Core.Data.MetadataType o, bool isNullable, bool needType)
            {
                if ((object)o == null) {
                    if (isNullable) WriteNullTagLiteral(n, ns);
                    return;
                }
                global::System.Type t;
                if (!needType) {
                    t = o.GetType();
                    if (t != typeof(global::Ion.Services.Core.Data.MetadataType)) throw CreateUnknownTypeException(o);
                }
                
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"MetadataType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
                global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
                if (a != null) {
                    int i = 0;
                    for (i = 0; i < a.Length; i ++) {
                        global::System.Xml.XmlAttribute ai = ((global::System.Xml.XmlAttribute)(a[i]));
                        WriteXmlAttribute(ai, o);
                    }
                }
                // Each element in Any is copied as literal XML in array order.
                global::System.Xml.XmlElement[] a_3 = ((global::System.Xml.XmlElement[])(o.Any));
                if (a_3 != null) {
                    int i_3 = 0;
                    for (i_3 = 0; i_3 < a_3.Length; i_3 ++) {
                        if (a_3[i_3] != null || a_3[i_3] == null) {
                            global::System.Xml.XmlElement e_3_i = ((global::System.Xml.XmlElement)(a_3[i_3]));
                            WriteElementLiteral(e_3_i, @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a_3[i_3]);
                        }
                    }
                }
                WriteEndElement(o);
            }
            
            /// <summary>
            /// Writes a ReferenceParameters element in the same way as Metadata: extension
            /// attributes, then literal child elements.
            /// </summary>
            void Write3_ReferenceParametersType(string n, string ns, global::Ion.Services.Core.Data.ReferenceParametersType o, bool isNullable, bool needType)
            {
                if ((object)o == null) {
                    if (isNullable) WriteNullTagLiteral(n, ns);
                    return;
                }
                global::System.Type t;
                if (!needType) {
                    t = o.GetType();
                    if (t != typeof(global::Ion.Services.Core.Data.ReferenceParametersType)) throw CreateUnknownTypeException(o);
                }
                
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"ReferenceParametersType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
                global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
                if (a != null) {
                    int i = 0;
                    for (i = 0; i < a.Length; i ++) {
                        global::System.Xml.XmlAttribute ai = ((global::System.Xml.XmlAttribute)(a[i]));
                        WriteXmlAttribute(ai, o);
                    }
                }
                global::System.Xml.XmlElement[] a_1 = ((global::System.Xml.XmlElement[])(o.Any));
                if (a_1 != null) {
                    int i_1 = 0;
                    for (i_1 = 0; i_1 < a_1.Length; i_1 ++) {
                        if (a_1[i_1] != null || a_1[i_1] == null) {
                            global::System.Xml.XmlElement e_1_i = ((global::System.Xml.XmlElement)(a_1[i_1]));
                            WriteElementLiteral(e_1_i, @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a_1[i_1]);
                        }
                    }
                }
                WriteEndElement(o);
            }
            
            /// <summary>
            /// Writes an AttributedURIType under the given name, with its extension attributes
            /// first and then its Value as text.
            /// </summary>
            void Write2_AttributedURIType(string n, string ns, global::Ion.Services.Core.Data.AttributedURIType o, bool isNullable, bool needType)
            {
                if ((object)o == null) {
                    if (isNullable) WriteNullTagLiteral(n, ns);
                    return;
                }
                global::System.Type t;
                if (!needType) {
                    t = o.GetType();
                    if (t != typeof(global::Ion.Services.Core.Data.AttributedURIType)) throw CreateUnknownTypeException(o);
                }
                
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"AttributedURIType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
                global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
                if (a != null) {
                    int i = 0;
                    for (i = 0; i < a.Length; i ++) {
                        global::System.Xml.XmlAttribute ai = ((global::System.Xml.XmlAttribute)(a[i]));
                        WriteXmlAttribute(ai, o);
                    }
                }
                // A null Value leaves the element empty, though its attributes are still written.
                if (o.@Value != null) {
                    WriteValue(((global::System.String)o.@Value));
                }
                WriteEndElement(o);
            }

            /// <summary>
            /// No callbacks are registered, because this writer works only through the methods
            /// above.
            /// </summary>
            protected override void InitCallbacks() {
            }
        }
    }
