/*
 * Turns a GetAudioDecoderConfigurationOptionsResponse object into XML through the
 * XmlSerializationWriter base class. Write8_Item starts the document and hands the root object to
 * Write7_Item. Write7_Item writes the single Options child through Write6_Item, which writes the
 * AAC, G711 and G726 option children and then the Extension, each through its own writer method.
 * Every writer method follows the same steps: handle null, check the exact type, open the element,
 * write extra attributes, write the fields in a fixed order, write extra elements, and close the
 * element. No state is kept between calls apart from the base writer's output.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioDecoderConfigurationOptionsResponse {

    public class XmlSerializationWriterGetAudioDecoderConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// Public entry point. A null root still produces an empty response element in the media
        /// WSDL namespace, so the output always has a root element.
        /// </summary>
        public void Write8_Item(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag("GetAudioDecoderConfigurationOptionsResponse", "http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            // Marks the next element as the top-level one before it is opened.
            TopLevelElement();
            // Passes isNullable and needType as false. A null object therefore writes nothing
            // here, and a subclass instance makes Write7_Item throw.
            Write7_Item("GetAudioDecoderConfigurationOptionsResponse", "http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationOptionsResponse)(o)), false, false);
        }
        
        /// <summary>
        /// The same null and type handling appears in every writer below. When the object is null,
        /// isNullable decides between writing a nil tag and writing nothing. When needType is
        /// false, only the exact declared type is accepted. Every caller in this class passes false
        /// for both flags.
        /// </summary>
        private void Write7_Item(string n, string ns, Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationOptionsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // For example, an instance of a class derived from the response type, passed with
            // needType false, throws here. It is not written as if it were the base type.
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationOptionsResponse)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType(null, "http://www.onvif.org/ver10/media/wsdl");
            }
            // If Options is null, nothing is emitted for it, because isNullable is false, and the
            // response element stays empty.
            Write6_Item("Options", "http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Common.AudioDecoderConfigurationOptions)(o.Options)), false, false);
            WriteEndElement(o);
        }
        
        private void Write6_Item(string n, string ns, Ion.Services.Web.OnVif.Common.AudioDecoderConfigurationOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AudioDecoderConfigurationOptions)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("AudioDecoderConfigurationOptions", "http://www.onvif.org/ver10/schema");
            }
            // Extra attributes go onto the Options start element before any child is written,
            // because attributes cannot follow child content. A null AnyAttr adds no attributes.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(attr, o);
                }
            }
            // Children are written in this fixed order: AAC, G711, G726, then Extension. A null
            // member is skipped, so a response holding only G711 options contains just that one
            // child.
            Write2_AACDecOptions("AACDecOptions", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.AACDecOptions)(o.AACDecOptions)), false, false);
            Write3_G711DecOptions("G711DecOptions", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.G711DecOptions)(o.G711DecOptions)), false, false);
            Write4_G726DecOptions("G726DecOptions", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.G726DecOptions)(o.G726DecOptions)), false, false);
            Write5_Item("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.AudioDecoderConfigurationOptionsExtension)(o.Extension)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// The Extension element carries only the elements held in Any, copied as they are in array
        /// order.
        /// </summary>
        private void Write5_Item(string n, string ns, Ion.Services.Web.OnVif.Common.AudioDecoderConfigurationOptionsExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AudioDecoderConfigurationOptionsExtension)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("AudioDecoderConfigurationOptionsExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])(o.Any));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    if (((a[ia] != null) 
                                || (a[ia] == null))) {
                        // With an empty name and the last argument set to true, each node is
                        // written under its own name and namespace. A null entry writes nothing
                        // because isNullable is false.
                        WriteElementLiteral(a[ia], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one codec's option lists. Bitrate and SampleRateRange each become a wrapper
        /// element holding one Items child per integer.
        /// </summary>
        private void Write4_G726DecOptions(string n, string ns, Ion.Services.Web.OnVif.Common.G726DecOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.G726DecOptions)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("G726DecOptions", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(attr, o);
                }
            }
            // Example: a Bitrate of {16, 24} gives a Bitrate element containing Items 16 and Items
            // 24. A null array omits the wrapper, while an empty array writes an empty Bitrate
            // element.
            int[] a1 = ((int[])(o.Bitrate));
            if ((a1 != null)) {
                WriteStartElement("Bitrate", "http://www.onvif.org/ver10/schema", null, false);
                for (int ia1 = 0; (ia1 < a1.Length); ia1 = (ia1 + 1)) {
                    // XmlConvert gives the culture-independent integer text, such as -5 or 8000.
                    // That text needs no escaping, which is why the raw string writer is used.
                    WriteElementStringRaw("Items", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(a1[ia1]));
                }
                WriteEndElement();
            }
            int[] a2 = ((int[])(o.SampleRateRange));
            if ((a2 != null)) {
                WriteStartElement("SampleRateRange", "http://www.onvif.org/ver10/schema", null, false);
                for (int ia2 = 0; (ia2 < a2.Length); ia2 = (ia2 + 1)) {
                    WriteElementStringRaw("Items", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(a2[ia2]));
                }
                WriteEndElement();
            }
            // Extra elements follow the two lists, so they always come last inside the codec
            // element.
            System.Xml.XmlElement[] a3 = ((System.Xml.XmlElement[])(o.Any));
            if ((a3 != null)) {
                for (int ia3 = 0; (ia3 < a3.Length); ia3 = (ia3 + 1)) {
                    if (((a3[ia3] != null) 
                                || (a3[ia3] == null))) {
                        WriteElementLiteral(a3[ia3], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a3[ia3]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// G711 options use the same layout as G726: extra attributes, Bitrate list,
        /// SampleRateRange list, then extra elements.
        /// </summary>
        private void Write3_G711DecOptions(string n, string ns, Ion.Services.Web.OnVif.Common.G711DecOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.G711DecOptions)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("G711DecOptions", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(attr, o);
                }
            }
            int[] a1 = ((int[])(o.Bitrate));
            if ((a1 != null)) {
                WriteStartElement("Bitrate", "http://www.onvif.org/ver10/schema", null, false);
                for (int ia1 = 0; (ia1 < a1.Length); ia1 = (ia1 + 1)) {
                    WriteElementStringRaw("Items", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(a1[ia1]));
                }
                WriteEndElement();
            }
            int[] a2 = ((int[])(o.SampleRateRange));
            if ((a2 != null)) {
                WriteStartElement("SampleRateRange", "http://www.onvif.org/ver10/schema", null, false);
                for (int ia2 = 0; (ia2 < a2.Length); ia2 = (ia2 + 1)) {
                    WriteElementStringRaw("Items", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(a2[ia2]));
                }
                WriteEndElement();
            }
            System.Xml.XmlElement[] a3 = ((System.Xml.XmlElement[])(o.Any));
            if ((a3 != null)) {
                for (int ia3 = 0; (ia3 < a3.Length); ia3 = (ia3 + 1)) {
                    if (((a3[ia3] != null) 
                                || (a3[ia3] == null))) {
                        WriteElementLiteral(a3[ia3], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a3[ia3]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// AAC options are written with the same layout as the other two codec writers. A change to
        /// one layout usually needs the same change in all three.
        /// </summary>
        private void Write2_AACDecOptions(string n, string ns, Ion.Services.Web.OnVif.Common.AACDecOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AACDecOptions)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("AACDecOptions", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(attr, o);
                }
            }
            int[] a1 = ((int[])(o.Bitrate));
            if ((a1 != null)) {
                WriteStartElement("Bitrate", "http://www.onvif.org/ver10/schema", null, false);
                for (int ia1 = 0; (ia1 < a1.Length); ia1 = (ia1 + 1)) {
                    WriteElementStringRaw("Items", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(a1[ia1]));
                }
                WriteEndElement();
            }
            int[] a2 = ((int[])(o.SampleRateRange));
            if ((a2 != null)) {
                WriteStartElement("SampleRateRange", "http://www.onvif.org/ver10/schema", null, false);
                for (int ia2 = 0; (ia2 < a2.Length); ia2 = (ia2 + 1)) {
                    WriteElementStringRaw("Items", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(a2[ia2]));
                }
                WriteEndElement();
            }
            System.Xml.XmlElement[] a3 = ((System.Xml.XmlElement[])(o.Any));
            if ((a3 != null)) {
                for (int ia3 = 0; (ia3 < a3.Length); ia3 = (ia3 + 1)) {
                    if (((a3[ia3] != null) 
                                || (a3[ia3] == null))) {
                        WriteElementLiteral(a3[ia3], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a3[ia3]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Registers no callbacks, so only the fixed write methods in this class produce output.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
