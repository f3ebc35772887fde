/*
 * Writes a GetAudioSourceConfigurationResponse object as XML. The root element is in the media
 * WSDL namespace, and its single Configuration child is an AudioSourceConfiguration whose fields
 * are in the schema namespace. Write75_Item is the entry point. It passes the root to
 * Write74_Item, which opens the element and calls Write73_AudioSourceConfiguration, so elements
 * nest in the order the calls are made.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Media;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioSourceConfigurationResponse {
    
    
    public class XmlSerializationWriterGetAudioSourceConfigurationResponse : System.Xml.Serialization.XmlSerializationWriter {

        /// <summary>
        /// Entry point for a whole document. A null object still produces a document: an empty root
        /// tag with no Configuration inside.
        /// </summary>
        public void Write75_Item(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag(@"GetAudioSourceConfigurationResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            TopLevelElement();
            this.Write74_Item(@"GetAudioSourceConfigurationResponse", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationResponse)(o)), false, false);
        }
        
        private void Write74_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // When needType is false, the object must be exactly the declared type. A derived
            // instance throws here rather than being written without an xsi:type that names it.
            if (!needType) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationResponse))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            // isNullable is false, so a null Configuration writes no element at all and the
            // response closes empty.
            this.Write73_AudioSourceConfiguration(@"Configuration", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)(o.Configuration)), false, false);
            WriteEndElement(o);
        }
        
        private void Write73_AudioSourceConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AudioSourceConfiguration", @"http://www.onvif.org/ver10/schema");
            // Attributes are written right after the start tag is opened and before any child
            // element, because they belong to that tag. Moving them below Name would place them
            // too late.
            WriteAttribute(@"token", @"", ((global::System.String)(o.token)));
            global::System.Xml.XmlAttribute[] a_2 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_2 != null)) {
                for (int ia_2 = 0; ia_2 < a_2.Length; ia_2++) {
                    global::System.Xml.XmlAttribute attr = a_2[ia_2];
                    WriteXmlAttribute(((global::System.Xml.XmlNode)(attr)), o);
                }
            }
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((global::System.String)(o.Name)));
            // UseCount is an int and always produces an element. XmlConvert gives the
            // culture-invariant form, so 3 becomes "3", and that text is written raw.
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::System.Int32)(o.UseCount))));
            WriteElementString(@"SourceToken", @"http://www.onvif.org/ver10/schema", ((global::System.String)(o.SourceToken)));
            // Extra elements held in Any are written last, after Name, UseCount and SourceToken,
            // so the known fields keep their order.
            global::System.Xml.XmlElement[] a_9 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a_9 != null)) {
                for (int ia_9 = 0; ia_9 < a_9.Length; ia_9++) {
                    if (((((global::System.Xml.XmlElement)(a_9[ia_9])) != null) 
                                || (a_9[ia_9] == null))) {
                        WriteElementLiteral(((global::System.Xml.XmlNode)(a_9[ia_9])), @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a_9[ia_9]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}
