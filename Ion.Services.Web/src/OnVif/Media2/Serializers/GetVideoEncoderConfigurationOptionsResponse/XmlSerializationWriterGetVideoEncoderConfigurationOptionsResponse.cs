/*
 * Writes a GetVideoEncoderConfigurationOptionsResponse object back to XML in the shape the
 * matching reader expects. Write7_Item starts the document, and Write6_Item emits one Options
 * element for each array entry through Write5_Item. Write5_Item writes all attributes first, then
 * Encoding, QualityRange, each resolution and BitrateRange, and last the captured extra elements,
 * using Write2_FloatRange, Write3_VideoResolution2 and Write4_IntRange for the nested parts. Each
 * write method takes an element name, a namespace, the object and two flags: with isNullable false
 * a null object writes nothing, and with needType false an object of a derived type throws.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoEncoderConfigurationOptionsResponse {
    public class XmlSerializationWriterGetVideoEncoderConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// Entry point for writing. A null object still produces an empty root element in the media
        /// wsdl namespace, so the output always has a root.
        /// </summary>
        public void Write7_Item(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag("GetVideoEncoderConfigurationOptionsResponse", "http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            TopLevelElement();
            // needType is false, so no xsi:type is written, and the object must be exactly
            // GetVideoEncoderConfigurationOptionsResponse.
            Write6_Item("GetVideoEncoderConfigurationOptionsResponse", "http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationOptionsResponse)o), false, false);
        }

        void Write6_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationOptionsResponse o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable)
                    WriteNullTagLiteral(n, ns);
                return;
            }
            // This is an exact type check: an instance of a subclass throws instead of being
            // written as its base type.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationOptionsResponse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver20/media/wsdl");
            global::Ion.Services.Web.OnVif.Common.VideoEncoder2ConfigurationOptions[] options = (global::Ion.Services.Web.OnVif.Common.VideoEncoder2ConfigurationOptions[])o.@Options;
            if (options != null)
            {
                // Options are written in array order. A null entry is skipped without output,
                // because Write5_Item is called with isNullable false.
                for (int i = 0; i < options.Length; i++)
                {
                    Write5_Item("Options", "http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.VideoEncoder2ConfigurationOptions)options[i]), false, false);
                }
            }
            WriteEndElement(o);
        }

        void Write5_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoEncoder2ConfigurationOptions o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable)
                    WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoEncoder2ConfigurationOptions)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("VideoEncoder2ConfigurationOptions", "http://www.onvif.org/ver10/schema");
            // Attributes must come before any child element, because the underlying XmlWriter
            // accepts attributes only while the start tag is still open.
            int[] govLengthRange = ((int[])o.@GovLengthRange);
            if (govLengthRange != null)
            {
                // Values are joined with a single space and written as one attribute, which the
                // reader splits back on whitespace. For example, [1, 30] becomes GovLengthRange="1
                // 30". A null array writes no attribute at all.
                Writer.WriteStartAttribute(null, "GovLengthRange", "");
                for (int i = 0; i < govLengthRange.Length; i++)
                {
                    int length = ((int)govLengthRange[i]);
                    if (i != 0)
                        Writer.WriteString(" ");
                    WriteValue(System.Xml.XmlConvert.ToString(length));
                }
                Writer.WriteEndAttribute();
            }
            float[] frameRates = ((float[])o.@FrameRatesSupported);
            if (frameRates != null)
            {
                Writer.WriteStartAttribute(null, "FrameRatesSupported", "");
                for (int i = 0; i < frameRates.Length; i++)
                {
                    float rate = ((float)frameRates[i]);
                    if (i != 0)
                        Writer.WriteString(" ");
                    // XmlConvert.ToString(float) uses the invariant XML Schema form. For example,
                    // 12.5 is written as "12.5" under any culture, which matches the reader's
                    // XmlConvert.ToSingle.
                    WriteValue(System.Xml.XmlConvert.ToString(rate));
                }
                Writer.WriteEndAttribute();
            }
            string[] profiles = ((string[])o.@ProfilesSupported);
            if (profiles != null)
            {
                Writer.WriteStartAttribute(null, "ProfilesSupported", "");
                for (int i = 0; i < profiles.Length; i++)
                {
                    string profile = ((string)profiles[i]);
                    if (i != 0)
                        Writer.WriteString(" ");
                    WriteValue(profile);
                }
                Writer.WriteEndAttribute();
            }
            // The flag is written only when ConstantBitRateSupportedSpecified is true, which
            // mirrors the reader setting that flag when the attribute is present.
            if (o.@ConstantBitRateSupportedSpecified) { WriteAttribute("ConstantBitRateSupported", "", System.Xml.XmlConvert.ToString((bool)o.@ConstantBitRateSupported)); }
            System.Xml.XmlAttribute[] anyAttributes = ((System.Xml.XmlAttribute[])o.@AnyAttr);
            if (anyAttributes != null)
            {
                for (int i = 0; i < anyAttributes.Length; i++)
                {
                    System.Xml.XmlAttribute attribute = ((System.Xml.XmlAttribute)anyAttributes[i]);
                    // Replays the unknown attributes that the reader captured into AnyAttr.
                    WriteXmlAttribute(attribute, o);
                }
            }
            // Null values are omitted here: a null Encoding writes no element, and because
            // isNullable is false, a null QualityRange or BitrateRange writes nothing either.
            WriteElementString("Encoding", "http://www.onvif.org/ver10/schema", ((string)o.@Encoding));
            Write2_FloatRange("QualityRange", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FloatRange)o.@QualityRange), false, false);
            global::Ion.Services.Web.OnVif.Common.VideoResolution2[] resolutions = (global::Ion.Services.Web.OnVif.Common.VideoResolution2[])o.@ResolutionsAvailable;
            if (resolutions != null)
            {
                for (int i = 0; i < resolutions.Length; i++)
                {
                    Write3_VideoResolution2("ResolutionsAvailable", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoResolution2)resolutions[i]), false, false);
                }
            }
            Write4_IntRange("BitrateRange", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.@BitrateRange), false, false);
            // Captured extra elements are always written after BitrateRange. An unknown element
            // that appeared earlier in the input therefore moves to the end on output.
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])o.@Any);
            if (anyElements != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    if (anyElements[i] != null || anyElements[i] == null) { WriteElementLiteral((anyElements[i] is System.Xml.XmlNode ? (System.Xml.XmlNode)(System.Xml.XmlNode)anyElements[i] : null), "", null, false, true); } else { throw CreateInvalidAnyTypeException(anyElements[i]); }
                }
            }
            WriteEndElement(o);
        }

        void Write4_IntRange(string n, string ns, global::Ion.Services.Web.OnVif.Common.IntRange o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable)
                    WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.IntRange)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("IntRange", "http://www.onvif.org/ver10/schema");
            // Min and Max are always written from the current property values, even when the
            // source element had neither of them.
            WriteElementStringRaw("Min", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.@Min));
            WriteElementStringRaw("Max", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.@Max));
            WriteEndElement(o);
        }

        void Write3_VideoResolution2(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoResolution2 o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable)
                    WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution2)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("VideoResolution2", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] anyAttributes = ((System.Xml.XmlAttribute[])o.@AnyAttr);
            if (anyAttributes != null)
            {
                for (int i = 0; i < anyAttributes.Length; i++)
                {
                    System.Xml.XmlAttribute attribute = ((System.Xml.XmlAttribute)anyAttributes[i]);
                    WriteXmlAttribute(attribute, o);
                }
            }
            // Width and Height are written before the captured extra elements, and the attributes
            // from AnyAttr go on the start tag ahead of both.
            WriteElementStringRaw("Width", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.@Width));
            WriteElementStringRaw("Height", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.@Height));
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])o.@Any);
            if (anyElements != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    if (anyElements[i] != null || anyElements[i] == null) { WriteElementLiteral((anyElements[i] is System.Xml.XmlNode ? (System.Xml.XmlNode)(System.Xml.XmlNode)anyElements[i] : null), "", null, false, true); } else { throw CreateInvalidAnyTypeException(anyElements[i]); }
                }
            }
            WriteEndElement(o);
        }

        void Write2_FloatRange(string n, string ns, global::Ion.Services.Web.OnVif.Common.FloatRange o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable)
                    WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.FloatRange)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("FloatRange", "http://www.onvif.org/ver10/schema");
            // XmlConvert.ToString writes Min and Max in invariant form, so the reader's
            // XmlConvert.ToSingle parses them back to the same float values.
            WriteElementStringRaw("Min", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@Min));
            WriteElementStringRaw("Max", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@Max));
            WriteEndElement(o);
        }

        /// <summary>
        /// No callbacks are registered. Every type is written by the explicit Write methods in this
        /// class.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
