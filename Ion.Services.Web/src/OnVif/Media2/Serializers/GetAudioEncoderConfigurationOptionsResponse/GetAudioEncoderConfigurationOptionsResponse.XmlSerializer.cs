/*
 * Writes a GetAudioEncoderConfigurationOptionsResponse object as XML in the ver20 media namespace.
 * Write4_Item is the entry point. It starts the document and passes the object to Write3_Item,
 * which emits the response element and calls Write2_Item once for each entry in Options.
 * Write2_Item writes one options entry in the ver10 schema namespace: first its extra attributes,
 * then Encoding, the BitrateList and SampleRateList integer lists, and finally any extra elements.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetAudioEncoderConfigurationOptionsResponse {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterGetAudioEncoderConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write4_Item(object o) {
            this.WriteStartDocument();
            // A null root still produces a document with one empty
            // GetAudioEncoderConfigurationOptionsResponse element, so a reader always finds a root
            // element.
            if ((o == null)) {
                this.WriteEmptyTag(@"GetAudioEncoderConfigurationOptionsResponse", @"http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write3_Item(@"GetAudioEncoderConfigurationOptionsResponse", @"http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationOptionsResponse)(o)), false, false);
        }
        
        private void Write3_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationOptionsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // When no xsi:type is written, only the exact type is accepted. An instance of a
            // subclass throws here rather than being written as the base type.
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationOptionsResponse)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(null, @"http://www.onvif.org/ver20/media/wsdl");
            }
            // A null Options array writes no Options elements. Each entry becomes its own Options
            // element directly inside the response, with no wrapper element around them.
            global::Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions[] a = ((global::Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions[])(o.@Options));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    this.Write2_Item(@"Options", @"http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions)(a[ia])), false, false);
                }
            }
            this.WriteEndElement(o);
        }
        
        private void Write2_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Write3_Item passes isNullable false, so a null entry in Options writes nothing and
            // the list simply gets shorter.
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"AudioEncoder2ConfigurationOptions", @"http://www.onvif.org/ver10/schema");
            }
            // Attributes are written before any child element, because an XmlWriter accepts
            // attributes only while the start tag is still open.
            System.Xml.XmlAttribute[] a_1 = ((System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a_1 != null)) {
                for (int ia = 0; (ia < a_1.Length); ia++) {
                    global::System.Xml.XmlAttribute a = ((global::System.Xml.XmlAttribute)(a_1[ia]));
                    this.WriteXmlAttribute(((global::System.Xml.XmlNode)(a)), o);
                }
            }
            this.WriteElementString(@"Encoding", @"http://www.onvif.org/ver10/schema", ((global::System.String)(o.@Encoding)));
            // Example: BitrateList {64, 128} gives a BitrateList element with two Items children,
            // 64 and 128. A null list leaves out the wrapper entirely, while an empty array writes
            // an empty BitrateList.
            int[] a_4 = ((int[])(o.@BitrateList));
            if ((a_4 != null)) {
                this.WriteStartElement(@"BitrateList", @"http://www.onvif.org/ver10/schema", null, false);
                for (int ia = 0; (ia < a_4.Length); ia++) {
                    this.WriteElementStringRaw(@"Items", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(a_4[ia]))));
                }
                this.WriteEndElement();
            }
            int[] a_5 = ((int[])(o.@SampleRateList));
            if ((a_5 != null)) {
                this.WriteStartElement(@"SampleRateList", @"http://www.onvif.org/ver10/schema", null, false);
                for (int ia = 0; (ia < a_5.Length); ia++) {
                    this.WriteElementStringRaw(@"Items", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(a_5[ia]))));
                }
                this.WriteEndElement();
            }
            global::System.Xml.XmlElement[] a_6 = ((global::System.Xml.XmlElement[])(o.@Any));
            if ((a_6 != null)) {
                for (int ia = 0; (ia < a_6.Length); ia++) {
                    if (((a_6[ia] != null) 
                                || (a_6[ia] == null))) {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a_6[ia])), @"", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_6[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// No callbacks are registered, because every type in this file is written by the methods
        /// above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
