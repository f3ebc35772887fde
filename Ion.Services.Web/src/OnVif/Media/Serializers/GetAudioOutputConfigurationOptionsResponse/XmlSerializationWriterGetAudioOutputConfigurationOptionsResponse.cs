/*
 * Writes a GetAudioOutputConfigurationOptionsResponse object as XML in the ONVIF media namespace,
 * nesting its Options child and that child's OutputLevelRange inside it. Write5_Item is the only
 * public entry point: it starts the document and calls Write4_Item, which calls Write3_Item, which
 * calls Write2_IntRange, so the element nesting in the output follows this call chain. Each nested
 * writer applies the same null handling and exact-type check before opening its element. The only
 * state these methods share is the base writer's output stream.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioOutputConfigurationOptionsResponse {
    using Ion.Services.Web.OnVif.Common;
    using System.Xml.Serialization;
    using Ion.Services.Web.OnVif.Media;
    using System.Xml;
    
    
    public class XmlSerializationWriterGetAudioOutputConfigurationOptionsResponse : XmlSerializationWriter {
        
        /// <summary>
        /// A null object still produces a document: one empty response element. Otherwise the
        /// object is marked as the top-level element and written with isNullable and needType both
        /// false, so nothing below it gets an xsi:type.
        /// </summary>
        public void Write5_Item(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag(@"GetAudioOutputConfigurationOptionsResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            TopLevelElement();
            this.Write4_Item(@"GetAudioOutputConfigurationOptionsResponse", @"http://www.onvif.org/ver10/media/wsdl", ((GetAudioOutputConfigurationOptionsResponse)(o)), false, false);
        }
        
        /// <summary>
        /// When isNullable is false, a null object writes nothing. When needType is false, only the
        /// exact GetAudioOutputConfigurationOptionsResponse type is accepted; a derived type throws
        /// rather than being written.
        /// </summary>
        private void Write4_Item(string n, string ns, GetAudioOutputConfigurationOptionsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((((o.GetType() == typeof(GetAudioOutputConfigurationOptionsResponse))
                        == false) 
                        && (needType == false))) {
                    throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            }
            // The Options element takes the media WSDL namespace, while its children use the ONVIF
            // schema namespace.
            this.Write3_Item(@"Options", @"http://www.onvif.org/ver10/media/wsdl", o.Options, false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// The output order is fixed: extra attributes, then one OutputTokensAvailable element per
        /// token, then one SendPrimacyOptions element per option, then OutputLevelRange, then extra
        /// elements. A null array is skipped, so a null array and an empty array both produce no
        /// elements.
        /// </summary>
        private void Write3_Item(string n, string ns, AudioOutputConfigurationOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((((o.GetType() == typeof(AudioOutputConfigurationOptions))
                        == false) 
                        && (needType == false))) {
                    throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(@"AudioOutputConfigurationOptions", @"http://www.onvif.org/ver10/schema");
            }
            // AnyAttr entries must be written while the start tag is still open, so they come
            // before any child element.
            System.Xml.XmlAttribute[] a_3 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_3 != null)) {
                int ia_3 = 0;
                for (ia_3 = 0; (ia_3 < a_3.Length); ia_3 = (ia_3 + 1)) {
                    System.Xml.XmlAttribute ca_3 = ((System.Xml.XmlAttribute)(a_3[ia_3]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(ca_3)), o);
                    ca_3 = null;
                }
            }
            string[] a_4 = ((string[])(o.OutputTokensAvailable));
            if ((a_4 != null)) {
                int ia_4 = 0;
                for (ia_4 = 0; (ia_4 < a_4.Length); ia_4 = (ia_4 + 1)) {
                    string s_5 = ((string)(a_4[ia_4]));
                    WriteElementString(@"OutputTokensAvailable", @"http://www.onvif.org/ver10/schema", s_5);
                    s_5 = null;
                }
            }
            string[] a_5 = ((string[])(o.SendPrimacyOptions));
            if ((a_5 != null)) {
                int ia_5 = 0;
                for (ia_5 = 0; (ia_5 < a_5.Length); ia_5 = (ia_5 + 1)) {
                    string s_6 = ((string)(a_5[ia_5]));
                    WriteElementString(@"SendPrimacyOptions", @"http://www.onvif.org/ver10/schema", s_6);
                    s_6 = null;
                }
            }
            // Because isNullable is false, a null OutputLevelRange is left out entirely rather
            // than written as a nil element.
            this.Write2_IntRange(@"OutputLevelRange", @"http://www.onvif.org/ver10/schema", o.OutputLevelRange, false, false);
            // Any holds extra XmlElement children, which are copied verbatim after all the known
            // members.
            System.Xml.XmlElement[] a_6 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_6 != null)) {
                int ia_7 = 0;
                for (ia_7 = 0; (ia_7 < a_6.Length); ia_7 = (ia_7 + 1)) {
                    if (((((System.Xml.XmlElement)(a_6[ia_7])) != null) 
                                || (a_6[ia_7] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a_6[ia_7])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a_6[ia_7]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Min and Max are formatted with XmlConvert, so they are culture-invariant: for example,
        /// Min -3 and Max 10 are written as "-3" and "10". The raw writer skips escaping, which
        /// integer text does not need.
        /// </summary>
        private void Write2_IntRange(string n, string ns, IntRange o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((((o.GetType() == typeof(IntRange))
                        == false) 
                        && (needType == false))) {
                    throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(@"IntRange", @"http://www.onvif.org/ver10/schema");
            }
            WriteElementStringRaw(@"Min", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Min))));
            WriteElementStringRaw(@"Max", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Max))));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// No callbacks are registered, because every type is written by a direct method call.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
