/*
 * Serializes an ONVIF search FindEvents request into XML in the search WSDL namespace, using the
 * base XmlSerializationWriter primitives. The public entry point starts the document and hands off
 * to a chain of private writers, one per type: FindEvents, then SearchScope (with its
 * SourceReference and SearchScopeExtension children), then EventFilter. Each private writer
 * follows the same pattern. It handles null according to isNullable, checks the exact runtime
 * type, and opens the element. It then writes wildcard attributes before the known child elements
 * in a fixed sequence, then wildcard elements, and closes the element.
 */
namespace Ion.Services.Web.OnVif.Search.Serializers.FindEvents {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// No state is kept beyond what the base writer holds, so one instance is driven through a
    /// single Write8_FindEvents call per document.
    /// </summary>
    public class XmlSerializationWriterFindEvents : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Entry point for a whole document. A null argument still yields a well-formed document
        /// containing just an empty FindEvents element, rather than no root at all.
        /// </summary>
        public void Write8_FindEvents(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("FindEvents", "http://www.onvif.org/ver10/search/wsdl");
                return;
            }
            // Marks the next element as the document's top-level element for the base writer
            // before the root is opened.
            this.TopLevelElement();
            // The root is written with isNullable and needType both false, so only an object of
            // exactly the FindEvents type is accepted here.
            this.Write7_FindEvents("FindEvents", "http://www.onvif.org/ver10/search/wsdl", ((global::Ion.Services.Web.OnVif.Search.FindEvents)(o)), false, false);
        }
        
        /// <summary>
        /// Writes the request body; element order follows the sequence below, and reordering these
        /// calls changes the XML produced.
        /// </summary>
        private void Write7_FindEvents(string n, string ns, global::Ion.Services.Web.OnVif.Search.FindEvents o, bool isNullable, bool needType) {
            // With isNullable false, as every caller in this class passes, a null object produces
            // no element at all.
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // When no xsi:type is requested, a derived type is rejected with an exception instead
            // of being written as if it were the base type.
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Search.FindEvents))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/search/wsdl");
            }
            // StartPoint is always written, since it has no Specified flag; FromDateTime gives its
            // XML text form.
            this.WriteElementStringRaw("StartPoint", "http://www.onvif.org/ver10/search/wsdl", System.Xml.Serialization.XmlSerializationWriter.FromDateTime(o.StartPoint));
            // EndPoint and MaxMatches are optional and appear only when their Specified flag is
            // true, whatever their value is.
            if ((o.EndPointSpecified == true)) {
                this.WriteElementStringRaw("EndPoint", "http://www.onvif.org/ver10/search/wsdl", System.Xml.Serialization.XmlSerializationWriter.FromDateTime(o.EndPoint));
            }
            // Scope and SearchFilter are written with isNullable false, so a null property simply
            // leaves its element out.
            this.Write4_SearchScope("Scope", "http://www.onvif.org/ver10/search/wsdl", o.Scope, false, false);
            this.Write6_EventFilter("SearchFilter", "http://www.onvif.org/ver10/search/wsdl", o.SearchFilter, false, false);
            // IncludeStartState is always emitted as an XML boolean, even when false.
            this.WriteElementStringRaw("IncludeStartState", "http://www.onvif.org/ver10/search/wsdl", System.Xml.XmlConvert.ToString(((bool)(o.IncludeStartState))));
            if ((o.MaxMatchesSpecified == true)) {
                this.WriteElementStringRaw("MaxMatches", "http://www.onvif.org/ver10/search/wsdl", System.Xml.XmlConvert.ToString(o.MaxMatches));
            }
            this.WriteElementString("KeepAliveTime", "http://www.onvif.org/ver10/search/wsdl", o.KeepAliveTime);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an EventFilter, which here carries only wildcard content: its extra attributes,
        /// then its extra elements, in array order.
        /// </summary>
        private void Write6_EventFilter(string n, string ns, global::Ion.Services.Web.OnVif.Common.EventFilter o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.EventFilter))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("EventFilter", "http://www.onvif.org/ver10/schema");
            }
            // Each extra attribute is added to the currently open element, so this loop must run
            // after WriteStartElement and before any child element is written.
            global::System.Xml.XmlAttribute[] a0 = o.AnyAttr;
            if ((a0 != null)) {
                int ia0 = 0;
                int ca0 = a0.Length;
                for (; (ia0 < ca0); ia0 = (ia0 + 1)) {
                    global::System.Xml.XmlAttribute ia1 = a0[ia0];
                    this.WriteXmlAttribute(((global::System.Xml.XmlNode)(ia1)), o);
                }
            }
            // Null entries in the array take the same WriteElementLiteral call as real elements;
            // only a value that is not an XmlElement reaches the exception branch.
            System.Xml.XmlElement[] a2 = o.Any;
            if ((a2 != null)) {
                for (int ia2 = 0; (ia2 < a2.Length); ia2 = (ia2 + 1)) {
                    if (((a2[ia2] != null) 
                                && (a2[ia2] is global::System.Xml.XmlElement))) {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a2[ia2])), "", null, false, true);
                    }
                    else if ((a2[ia2] == null)) {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a2[ia2])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a2[ia2]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a SearchScope: wildcard attributes first, then every IncludedSources entry, every
        /// IncludedRecordings entry, the filter string and the extension.
        /// </summary>
        private void Write4_SearchScope(string n, string ns, global::Ion.Services.Web.OnVif.Common.SearchScope o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.SearchScope))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("SearchScope", "http://www.onvif.org/ver10/schema");
            }
            global::System.Xml.XmlAttribute[] a3 = o.AnyAttr;
            if ((a3 != null)) {
                int ia3 = 0;
                int ca3 = a3.Length;
                for (; (ia3 < ca3); ia3 = (ia3 + 1)) {
                    global::System.Xml.XmlAttribute ia4 = a3[ia3];
                    this.WriteXmlAttribute(((global::System.Xml.XmlNode)(ia4)), o);
                }
            }
            // Each source reference is written as its own repeated IncludedSources element in the
            // schema namespace, with no wrapping list element.
            global::Ion.Services.Web.OnVif.Common.SourceReference[] a5 = o.IncludedSources;
            if ((a5 != null)) {
                for (int ia5 = 0; (ia5 < a5.Length); ia5 = (ia5 + 1)) {
                    this.Write2_SourceReference("IncludedSources", "http://www.onvif.org/ver10/schema", a5[ia5], false, false);
                }
            }
            // Recording tokens are written one IncludedRecordings element per array entry, in
            // array order.
            string[] a7 = o.IncludedRecordings;
            if ((a7 != null)) {
                for (int ia7 = 0; (ia7 < a7.Length); ia7 = (ia7 + 1)) {
                    this.WriteElementString("IncludedRecordings", "http://www.onvif.org/ver10/schema", a7[ia7]);
                }
            }
            this.WriteElementString("RecordingInformationFilter", "http://www.onvif.org/ver10/schema", o.RecordingInformationFilter);
            // The extension is written last, and a null Extension writes nothing because
            // isNullable is false.
            this.Write3_SearchScopeExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a SearchScopeExtension, whose only content is its array of wildcard elements
        /// copied out as literal XML.
        /// </summary>
        private void Write3_SearchScopeExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.SearchScopeExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.SearchScopeExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("SearchScopeExtension", "http://www.onvif.org/ver10/schema");
            }
            global::System.Xml.XmlElement[] a8 = o.Any;
            if ((a8 != null)) {
                for (int ia8 = 0; (ia8 < a8.Length); ia8 = (ia8 + 1)) {
                    if (((a8[ia8] != null) 
                                && (a8[ia8] is global::System.Xml.XmlElement))) {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a8[ia8])), "", null, false, true);
                    }
                    else if ((a8[ia8] == null)) {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a8[ia8])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a8[ia8]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a SourceReference: the Type attribute, wildcard attributes, the Token element,
        /// then wildcard elements.
        /// </summary>
        private void Write2_SourceReference(string n, string ns, global::Ion.Services.Web.OnVif.Common.SourceReference o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.SourceReference))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("SourceReference", "http://www.onvif.org/ver10/schema");
            }
            // Type is emitted only when it differs from the Receiver URI. For example, a Type
            // equal to that URI produces no Type attribute, while any other string, including
            // null, goes to WriteAttribute.
            if ((o.Type != "http://www.onvif.org/ver10/schema/Receiver")) {
                this.WriteAttribute("Type", "", o.Type);
            }
            global::System.Xml.XmlAttribute[] a9 = o.AnyAttr;
            if ((a9 != null)) {
                int ia9 = 0;
                int ca9 = a9.Length;
                for (; (ia9 < ca9); ia9 = (ia9 + 1)) {
                    global::System.Xml.XmlAttribute ia10 = a9[ia9];
                    this.WriteXmlAttribute(((global::System.Xml.XmlNode)(ia10)), o);
                }
            }
            // Token is written before the wildcard elements, so extra elements always follow it in
            // the output.
            this.WriteElementString("Token", "http://www.onvif.org/ver10/schema", o.Token);
            System.Xml.XmlElement[] a11 = o.Any;
            if ((a11 != null)) {
                for (int ia11 = 0; (ia11 < a11.Length); ia11 = (ia11 + 1)) {
                    if (((a11[ia11] != null) 
                                && (a11[ia11] is global::System.Xml.XmlElement))) {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a11[ia11])), "", null, false, true);
                    }
                    else if ((a11[ia11] == null)) {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a11[ia11])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a11[ia11]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Registers no callbacks, since every type here is written by the explicit methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
