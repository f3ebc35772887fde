/*
 * Writes a GetVideoEncoderInstancesResponse object as XML in the ONVIF media namespace, mirroring
 * the reader's nesting. Write5_Item opens the document and delegates to Write4_Item for the root,
 * which writes Info through Write3_EncoderInstanceInfo. That method emits the stored attributes,
 * then each Codec through Write2_EncoderInstance, then Total, then the extension elements in Any.
 * The output order within each element follows these calls, so reordering them changes the
 * produced XML.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoEncoderInstancesResponse {
    using System.Xml.Serialization;
    using System.Xml;
    
    
    public class XmlSerializationWriterGetVideoEncoderInstancesResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Entry point for serialization. A null object still produces a document, holding only an
        /// empty GetVideoEncoderInstancesResponse element.
        /// </summary>
        public void Write5_Item(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetVideoEncoderInstancesResponse", "http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            // TopLevelElement marks the next element as the document root, so the writer adds its
            // namespace declarations there.
            this.TopLevelElement();
            this.Write4_Item("GetVideoEncoderInstancesResponse", "http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.GetVideoEncoderInstancesResponse)(o)), false, false);
        }
        
        private void Write4_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media2.GetVideoEncoderInstancesResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // With needType false, only the exact declared type is accepted; an instance of a
            // derived class throws instead of being written.
            if ((((object)(o.GetType()) != typeof(global::Ion.Services.Web.OnVif.Media2.GetVideoEncoderInstancesResponse)) 
                        && (needType == false))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver20/media/wsdl");
            }
            // Passing isNullable as false means a null Info writes nothing, leaving the response
            // element empty.
            this.Write3_EncoderInstanceInfo("Info", "http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstanceInfo)(o.@Info)), false, false);
            this.WriteEndElement(o);
        }
        
        private void Write3_EncoderInstanceInfo(string n, string ns, global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstanceInfo o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((((object)(o.GetType()) != typeof(global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstanceInfo)) 
                        && (needType == false))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType("EncoderInstanceInfo", "http://www.onvif.org/ver20/media/wsdl");
            }
            // The stored attributes are written right after the start tag, because attributes must
            // come before any child content.
            global::System.Xml.XmlAttribute[] a_4 = ((global::System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a_4 != null)) {
                for (int ia = 0; (ia < a_4.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute a_4i = ((global::System.Xml.XmlAttribute)(a_4[ia]));
                    this.WriteXmlAttribute(((global::System.Xml.XmlNode)(a_4i)), ((object)(o)));
                }
            }
            global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstance[] a_5 = ((global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstance[])(o.@Codec));
            if ((a_5 != null)) {
                for (int ia = 0; (ia < a_5.Length); ia = (ia + 1)) {
                    // A null entry in Codec writes nothing, because Write2_EncoderInstance returns
                    // early when isNullable is false.
                    this.Write2_EncoderInstance("Codec", "http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstance)(a_5[ia])), false, false);
                }
            }
            // Total is always written, even at its default; for example, 0 becomes
            // <Total>0</Total>. The raw writer is used because XmlConvert digits need no escaping.
            this.WriteElementStringRaw("Total", "http://www.onvif.org/ver20/media/wsdl", System.Xml.XmlConvert.ToString(((int)(o.@Total))));
            global::System.Xml.XmlElement[] a_7 = ((global::System.Xml.XmlElement[])(o.@Any));
            if ((a_7 != null)) {
                for (int ia = 0; (ia < a_7.Length); ia = (ia + 1)) {
                    if (((a_7[ia] != null) 
                                || (a_7[ia] == null))) {
                        // Each extension element is copied literally into the output after Total,
                        // which keeps the order the reader saw for Codec and Total.
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a_7[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_7[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        private void Write2_EncoderInstance(string n, string ns, global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstance o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((((object)(o.GetType()) != typeof(global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstance)) 
                        && (needType == false))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType("EncoderInstance", "http://www.onvif.org/ver20/media/wsdl");
            }
            global::System.Xml.XmlAttribute[] a_1 = ((global::System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a_1 != null)) {
                for (int ia = 0; (ia < a_1.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute a_1i = ((global::System.Xml.XmlAttribute)(a_1[ia]));
                    this.WriteXmlAttribute(((global::System.Xml.XmlNode)(a_1i)), ((object)(o)));
                }
            }
            // Encoding goes through the escaping string writer, so characters such as '<' in the
            // value stay well-formed.
            this.WriteElementString("Encoding", "http://www.onvif.org/ver20/media/wsdl", o.@Encoding);
            // Number is always emitted, with the same raw integer formatting as Total.
            this.WriteElementStringRaw("Number", "http://www.onvif.org/ver20/media/wsdl", System.Xml.XmlConvert.ToString(((int)(o.@Number))));
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}
