/*
 * Turns a FindRecordings request object into XML in the ONVIF search WSDL namespace, building on
 * the framework's XmlSerializationWriter. Write6_FindRecordings is the entry point and passes the
 * request to Write5_FindRecordings. That method writes the Scope through Write4_SearchScope, which
 * in turn calls Write2_SourceReference for each included source and Write3_SearchScopeExtension
 * for the extension. All private writers follow the same steps: handle null, check the exact
 * runtime type unless an xsi:type is written, open the element, write attributes before child
 * elements, then close it. Elements inside the scope use the ONVIF schema namespace, not the WSDL
 * namespace.
 */
namespace Ion.Services.Web.OnVif.Search.Serializers.FindRecordings {
    
    
    #pragma warning disable 1591
    
    public class XmlSerializationWriterFindRecordings : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Starts the document first, so both branches below write into an open document.
        /// </summary>
        public void Write6_FindRecordings(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                // A null request still produces a document holding a single empty FindRecordings
                // element.
                this.WriteEmptyTag("FindRecordings", "http://www.onvif.org/ver10/search/wsdl");
                return;
            }
            this.TopLevelElement();
            // Passing false for isNullable and needType means no xsi:type is written, so the
            // runtime type must be exactly FindRecordings.
            this.Write5_FindRecordings("FindRecordings", "http://www.onvif.org/ver10/search/wsdl", ((Ion.Services.Web.OnVif.Search.FindRecordings)(o)), false, false);
        }
        
        private void Write5_FindRecordings(string n, string ns, Ion.Services.Web.OnVif.Search.FindRecordings o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // With no xsi:type in the output, a derived object could not be told apart on reading,
            // so any subclass throws here.
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Search.FindRecordings))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            // Scope is written first, before MaxMatches and KeepAliveTime, following the element
            // sequence the reader expects.
            this.WriteStartElement(n, ns, ((global::System.Object)(o)), false, null);
            if ((needType != false)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/search/wsdl");
            }
            this.Write4_SearchScope("Scope", "http://www.onvif.org/ver10/search/wsdl", ((Ion.Services.Web.OnVif.Common.SearchScope)(o.@Scope)), false, false);
            // MaxMatches is written only when the Specified flag is set. For example, MaxMatches =
            // 10 with MaxMatchesSpecified = false writes no MaxMatches element.
            if (o.@MaxMatchesSpecified) {
                // XmlConvert formats the integer independently of culture, so 10 becomes "10".
                this.WriteElementStringRaw("MaxMatches", "http://www.onvif.org/ver10/search/wsdl", System.Xml.XmlConvert.ToString(((int)(o.@MaxMatches))));
            }
            this.WriteElementString("KeepAliveTime", "http://www.onvif.org/ver10/search/wsdl", o.@KeepAliveTime);
            this.WriteEndElement(o);
        }
        
        private void Write4_SearchScope(string n, string ns, Ion.Services.Web.OnVif.Common.SearchScope o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.SearchScope))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, ((global::System.Object)(o)), false, null);
            if ((needType != false)) {
                this.WriteXsiType("SearchScope", "http://www.onvif.org/ver10/schema");
            }
            // Extra attributes must be written before any child element, because once the writer
            // moves on to element content it can no longer add attributes.
            global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a_0 != null)) {
                int ca_0 = a_0.Length;
                for (int ia_0 = 0; (ia_0 < ca_0); ia_0 = (ia_0 + 1)) {
                    System.Xml.XmlAttribute a_0_0_0 = ((global::System.Xml.XmlAttribute)(a_0[ia_0]));
                    this.WriteXmlAttribute(a_0_0_0, o);
                }
            }
            // Each source is written as its own repeated IncludedSources element, in array order.
            // A null array writes no element.
            global::Ion.Services.Web.OnVif.Common.SourceReference[] a_3 = ((global::Ion.Services.Web.OnVif.Common.SourceReference[])(o.@IncludedSources));
            if ((a_3 != null)) {
                int ca_3 = a_3.Length;
                for (int ia_3 = 0; (ia_3 < ca_3); ia_3 = (ia_3 + 1)) {
                    this.Write2_SourceReference("IncludedSources", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.SourceReference)(a_3[ia_3])), false, false);
                }
            }
            // Each recording token becomes a separate IncludedRecordings element holding that
            // string.
            global::System.String[] a_4 = ((global::System.String[])(o.@IncludedRecordings));
            if ((a_4 != null)) {
                int ca_4 = a_4.Length;
                for (int ia_4 = 0; (ia_4 < ca_4); ia_4 = (ia_4 + 1)) {
                    this.WriteElementString("IncludedRecordings", "http://www.onvif.org/ver10/schema", ((global::System.String)(a_4[ia_4])));
                }
            }
            this.WriteElementString("RecordingInformationFilter", "http://www.onvif.org/ver10/schema", o.@RecordingInformationFilter);
            // Extension is passed with isNullable false, so a null extension is left out and no
            // nil element is written.
            this.Write3_SearchScopeExtension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.SearchScopeExtension)(o.@Extension)), false, false);
            this.WriteEndElement(o);
        }
        
        private void Write3_SearchScopeExtension(string n, string ns, Ion.Services.Web.OnVif.Common.SearchScopeExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.SearchScopeExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, ((global::System.Object)(o)), false, null);
            if ((needType != false)) {
                this.WriteXsiType("SearchScopeExtension", "http://www.onvif.org/ver10/schema");
            }
            // Extension content consists of arbitrary elements, and each one is copied literally
            // into the output.
            global::System.Xml.XmlElement[] a_0 = ((global::System.Xml.XmlElement[])(o.@Any));
            if ((a_0 != null)) {
                int ca_0 = a_0.Length;
                for (int ia_0 = 0; (ia_0 < ca_0); ia_0 = (ia_0 + 1)) {
                    if (((a_0[ia_0] is System.Xml.XmlNode) 
                                || (a_0[ia_0] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a_0[ia_0])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_0[ia_0]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        private void Write2_SourceReference(string n, string ns, Ion.Services.Web.OnVif.Common.SourceReference o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.SourceReference))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, ((global::System.Object)(o)), false, null);
            if ((needType != false)) {
                this.WriteXsiType("SourceReference", "http://www.onvif.org/ver10/schema");
            }
            // The Type attribute is left out when it equals the Receiver URI, which the code
            // treats as the default value. Any other value is written as an unqualified attribute.
            if ((((global::System.String)(o.@Type)) != "http://www.onvif.org/ver10/schema/Receiver")) {
                this.WriteAttribute("Type", "", ((global::System.String)(o.@Type)));
            }
            // The extra attributes come after Type and before the Token element, keeping all
            // attributes ahead of element content.
            global::System.Xml.XmlAttribute[] a_2 = ((global::System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a_2 != null)) {
                int ca_2 = a_2.Length;
                for (int ia_2 = 0; (ia_2 < ca_2); ia_2 = (ia_2 + 1)) {
                    System.Xml.XmlAttribute a_2_0_0 = ((global::System.Xml.XmlAttribute)(a_2[ia_2]));
                    this.WriteXmlAttribute(a_2_0_0, o);
                }
            }
            // Token is written before the open-ended Any elements, so any extension content
            // follows it.
            this.WriteElementString("Token", "http://www.onvif.org/ver10/schema", o.@Token);
            global::System.Xml.XmlElement[] a_4 = ((global::System.Xml.XmlElement[])(o.@Any));
            if ((a_4 != null)) {
                int ca_4 = a_4.Length;
                for (int ia_4 = 0; (ia_4 < ca_4); ia_4 = (ia_4 + 1)) {
                    if (((a_4[ia_4] is System.Xml.XmlNode) 
                                || (a_4[ia_4] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a_4[ia_4])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_4[ia_4]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// No callbacks are registered. Every type in this request is written by the explicit
        /// methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
