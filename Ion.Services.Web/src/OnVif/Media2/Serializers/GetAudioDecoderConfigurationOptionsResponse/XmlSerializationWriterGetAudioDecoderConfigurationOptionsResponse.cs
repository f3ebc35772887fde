/*
 * Writes a GetAudioDecoderConfigurationOptionsResponse as XML in the ONVIF media namespace for an
 * XmlSerializer. The public Write4_Item starts the document and hands the root to Write3_Item.
 * Write3_Item emits one Options element per array entry by calling Write2_Item. Write2_Item writes
 * each options object's extension attributes, Encoding, the two integer lists and any extension
 * elements, in that order.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetAudioDecoderConfigurationOptionsResponse {
    public class XmlSerializationWriterGetAudioDecoderConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// Entry point. A null root becomes a single empty response element. Otherwise the root is
        /// written with isNullable and needType both false, so the exact-type check below applies.
        /// </summary>
        public void Write4_Item(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag("GetAudioDecoderConfigurationOptionsResponse", "http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            TopLevelElement();
            Write3_Item("GetAudioDecoderConfigurationOptionsResponse", "http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.GetAudioDecoderConfigurationOptionsResponse)o), false, false);
        }
        
        private void Write3_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media2.GetAudioDecoderConfigurationOptionsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // With needType false, only the exact declared type is accepted; a derived instance
            // throws rather than being written without an xsi:type.
            if (((needType == false) 
                        && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media2.GetAudioDecoderConfigurationOptionsResponse)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType(null, "http://www.onvif.org/ver20/media/wsdl");
            }
            // A null Options array writes no Options elements at all. Null entries inside it are
            // skipped, because Write2_Item is called with isNullable false.
            global::Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions[] a_0 = ((global::Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions[])(o.Options));
            if ((a_0 != null)) {
                int ia_0 = 0;
                for (ia_0 = 0; (ia_0 < a_0.Length); ia_0 = (ia_0 + 1)) {
                    Write2_Item("Options", "http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions)(a_0[ia_0])), false, false);
                }
            }
            WriteEndElement(o);
        }
        
        private void Write2_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("AudioEncoder2ConfigurationOptions", "http://www.onvif.org/ver10/schema");
            }
            // Extension attributes must be written right after the start tag, before any child
            // element, or the XmlWriter would reject them.
            global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_0 != null)) {
                int ia_0 = 0;
                for (ia_0 = 0; (ia_0 < a_0.Length); ia_0 = (ia_0 + 1)) {
                    global::System.Xml.XmlAttribute a_0_0 = ((global::System.Xml.XmlAttribute)(a_0[ia_0]));
                    WriteXmlAttribute(a_0_0, o);
                }
            }
            WriteElementString("Encoding", "http://www.onvif.org/ver10/schema", o.Encoding);
            // Example: BitrateList {64, 128} becomes a BitrateList wrapper holding two Items
            // children with text 64 and 128, formatted culture-invariantly. An empty array still
            // writes an empty wrapper; a null array omits it.
            int[] a_1 = ((int[])(o.BitrateList));
            if ((a_1 != null)) {
                WriteStartElement("BitrateList", "http://www.onvif.org/ver10/schema", null, false);
                int ia_1 = 0;
                for (ia_1 = 0; (ia_1 < a_1.Length); ia_1 = (ia_1 + 1)) {
                    WriteElementStringRaw("Items", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(a_1[ia_1]));
                }
                WriteEndElement();
            }
            int[] a_2 = ((int[])(o.SampleRateList));
            if ((a_2 != null)) {
                WriteStartElement("SampleRateList", "http://www.onvif.org/ver10/schema", null, false);
                int ia_2 = 0;
                for (ia_2 = 0; (ia_2 < a_2.Length); ia_2 = (ia_2 + 1)) {
                    WriteElementStringRaw("Items", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(a_2[ia_2]));
                }
                WriteEndElement();
            }
            // Extension elements are copied as literal nodes under their own names, after all
            // schema-defined children.
            global::System.Xml.XmlElement[] a_4 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a_4 != null)) {
                int ia_4 = 0;
                for (ia_4 = 0; (ia_4 < a_4.Length); ia_4 = (ia_4 + 1)) {
                    WriteElementLiteral(((global::System.Xml.XmlNode)(a_4[ia_4])), "", null, false, true);
                }
            }
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}
