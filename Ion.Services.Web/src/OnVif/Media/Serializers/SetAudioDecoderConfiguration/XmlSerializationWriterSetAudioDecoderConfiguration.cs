/*
 * Turns a SetAudioDecoderConfiguration request into XML in the media wsdl namespace, with its
 * AudioDecoderConfiguration nested in the schema namespace. Write76 is the entry point: it starts
 * the document and hands off to Write75. Write75 writes the wrapper element, then calls Write74
 * for the Configuration child, then writes ForcePersistence. Both inner writers reject objects
 * whose runtime type is not exactly the declared type. Each writes attributes before child
 * elements, so the order of calls inside a method fixes the order of the XML.
 */
using Ion.Services.Web.OnVif.Media;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Media.Serializers.SetAudioDecoderConfiguration {
    
    
    
	public class XmlSerializationWriterSetAudioDecoderConfiguration : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write76_SetAudioDecoderConfiguration(object o) {
            WriteStartDocument();
            // A null request still produces a document: an empty SetAudioDecoderConfiguration
            // element rather than no output.
            if ((o == null)) {
                WriteEmptyTag(@"SetAudioDecoderConfiguration", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            TopLevelElement();
            // Passing false for isNullable and needType means no xsi:nil or xsi:type is written,
            // and an instance of a derived type is rejected by the exact-type check in Write75.
            this.Write75_SetAudioDecoderConfiguration(@"SetAudioDecoderConfiguration", @"http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.SetAudioDecoderConfiguration)(o)), false, false);
        }
        
        private void Write75_SetAudioDecoderConfiguration(string n, string ns, Ion.Services.Web.OnVif.Media.SetAudioDecoderConfiguration o, bool isNullable, bool needType) {
            // With isNullable false, a null value writes nothing and the method just returns.
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Media.SetAudioDecoderConfiguration))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            }
            // Configuration is written before ForcePersistence. A null Configuration is skipped
            // entirely because isNullable is false.
            this.Write74_AudioDecoderConfiguration(@"Configuration", @"http://www.onvif.org/ver10/media/wsdl", o.@Configuration, false, false);
            // XmlConvert renders the bool as lowercase "true" or "false", so the text can be
            // written raw without escaping.
            WriteElementStringRaw(@"ForcePersistence", @"http://www.onvif.org/ver10/media/wsdl", System.Xml.XmlConvert.ToString(((System.Boolean)(o.@ForcePersistence))));
            WriteEndElement(o);
        }
        
        private void Write74_AudioDecoderConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType(@"AudioDecoderConfiguration", @"http://www.onvif.org/ver10/schema");
            }
            // The token attribute has no namespace. Any extra attributes from AnyAttr follow it on
            // the same start tag, and they must be written before the first child element.
            WriteAttribute(@"token", @"", ((System.String)(o.@token)));
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), ((object)(o)));
                }
            }
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((System.String)(o.@Name)));
            // UseCount is an int, so 3 becomes "3" and needs no escaping.
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((System.Int32)(o.@UseCount))));
            System.Xml.XmlElement[] a0 = ((System.Xml.XmlElement[])(o.@Any));
            // Elements held in Any are copied as they are after Name and UseCount, so they always
            // come last inside the configuration element.
            if ((a0 != null)) {
                for (int ia = 0; (ia < a0.Length); ia++) {
                    if (((a0[ia] != null) 
                                || (a0[ia] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a0[ia])), @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a0[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}
