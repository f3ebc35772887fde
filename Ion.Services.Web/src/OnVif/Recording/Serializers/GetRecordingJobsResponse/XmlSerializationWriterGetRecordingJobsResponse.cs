/*
 * Writes a GetRecordingJobsResponse object graph as ONVIF XML. Write10_GetRecordingJobsResponse is
 * the only public entry and hands the root to Write9, which writes each JobItem through Write8,
 * which writes JobConfiguration through Write7. Write7 in turn writes each Source through Write5
 * and the Extension through Write6. Write5 writes the SourceToken through Write2, each track
 * through Write3 and its own Extension through Write4. Every private method follows one pattern:
 * write nothing for null, reject subclasses, open the element, copy extra attributes, write child
 * elements in a fixed order, copy extra elements, then close. Only the root element uses the
 * recording WSDL namespace; everything nested uses the ONVIF schema namespace.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobsResponse {
    /// <remarks/>
    public class XmlSerializationWriterGetRecordingJobsResponse : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// The body registers no callbacks, because each type here is written by the private
        /// methods below.
        /// </summary>
        protected override void InitCallbacks() {
        }

        /// <summary>
        /// A null argument still produces a document, holding one empty GetRecordingJobsResponse
        /// element. A non-null argument of another type fails at the cast with
        /// InvalidCastException.
        /// </summary>
        public void Write10_GetRecordingJobsResponse(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag("GetRecordingJobsResponse", "http://www.onvif.org/ver10/recording/wsdl");
                return;
            }
            TopLevelElement();
            // Both flags are false, so the root is never written as xsi:nil and carries no
            // xsi:type.
            this.Write9_GetRecordingJobsResponse("GetRecordingJobsResponse", "http://www.onvif.org/ver10/recording/wsdl", ((Ion.Services.Web.OnVif.Recording.GetRecordingJobsResponse)(o)), false, false);
        }

        private void Write9_GetRecordingJobsResponse(string n, string ns, Ion.Services.Web.OnVif.Recording.GetRecordingJobsResponse o, bool isNullable, bool needType) {
            // Every caller in this class passes isNullable false, so a null object writes nothing
            // at all and the element is simply absent.
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Unless an xsi:type is to be written, only the exact class is accepted; a subclass
            // instance throws rather than being written as its base type.
            if ((!needType && !(o.GetType() == typeof(Ion.Services.Web.OnVif.Recording.GetRecordingJobsResponse)))) {
                throw CreateUnknownTypeException(((object)(o)));
            }
            WriteStartElement(n, ns, ((object)(o)), false, null);
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver10/recording/wsdl");
            // A null JobItem array writes no JobItem elements. Each entry becomes its own JobItem
            // element, with no wrapper around the sequence.
            Ion.Services.Web.OnVif.Common.GetRecordingJobsResponseItem[] a_0 =((Ion.Services.Web.OnVif.Common.GetRecordingJobsResponseItem[])(o.JobItem));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia++) {
                    // A null entry in the array is skipped, because Write8 writes nothing for null
                    // when isNullable is false.
                    this.Write8_GetRecordingJobsResponseItem("JobItem", "http://www.onvif.org/ver10/recording/wsdl", ((Ion.Services.Web.OnVif.Common.GetRecordingJobsResponseItem)(a_0[ia])), false, false);
                }
            }
            WriteEndElement(o);
        }

        private void Write8_GetRecordingJobsResponseItem(string n, string ns, Ion.Services.Web.OnVif.Common.GetRecordingJobsResponseItem o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && !(o.GetType() == typeof(Ion.Services.Web.OnVif.Common.GetRecordingJobsResponseItem)))) {
                throw CreateUnknownTypeException(((object)(o)));
            }
            WriteStartElement(n, ns, ((object)(o)), false, null);
            if (needType) WriteXsiType("GetRecordingJobsResponseItem", "http://www.onvif.org/ver10/schema");
            // Extra attributes from AnyAttr are written right after the start tag, before any
            // child element, because attributes must come before child content.
            System.Xml.XmlAttribute[] a_0 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia++) {
                    System.Xml.XmlAttribute a_0_0 = ((System.Xml.XmlAttribute)(a_0[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(a_0_0)), ((object)(o)));
                }
            }
            WriteElementString("JobToken", "http://www.onvif.org/ver10/schema", o.JobToken);
            // Child elements keep the schema sequence: JobToken, then JobConfiguration, then any
            // extra elements. Reordering these calls changes the output order.
            this.Write7_RecordingJobConfiguration("JobConfiguration", "http://www.onvif.org/ver10/schema", o.JobConfiguration, false, false);
            System.Xml.XmlElement[] a_2 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_2 != null)) {
                for (int ia = 0; (ia < a_2.Length); ia++) {
                    // A non-null entry is passed to WriteElementLiteral with an empty name and the
                    // any flag set, so the element is copied under its own name and namespace.
                    if (((a_2[ia] != null) 
                                && (a_2[ia] is System.Xml.XmlElement))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(((System.Xml.XmlNode)(a_2[ia])))), "", null, false, true);
                    }
                    else {
                        if ((a_2[ia] == null)) {
                            WriteElementLiteral(((System.Xml.XmlNode)(((System.Xml.XmlNode)(a_2[ia])))), "", null, false, true);
                        }
                        else {
                            // Any entry that is neither null nor an XmlElement raises an
                            // invalid-any-type exception, which stops the whole write.
                            throw CreateInvalidAnyTypeException(((object)(a_2[ia])));
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        private void Write7_RecordingJobConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.RecordingJobConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && !(o.GetType() == typeof(Ion.Services.Web.OnVif.Common.RecordingJobConfiguration)))) {
                throw CreateUnknownTypeException(((object)(o)));
            }
            WriteStartElement(n, ns, ((object)(o)), false, null);
            if (needType) WriteXsiType("RecordingJobConfiguration", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_0 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia++) {
                    System.Xml.XmlAttribute a_0_0 = ((System.Xml.XmlAttribute)(a_0[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(a_0_0)), ((object)(o)));
                }
            }
            // RecordingToken and Mode are written as plain strings, with no check against allowed
            // values.
            WriteElementString("RecordingToken", "http://www.onvif.org/ver10/schema", o.RecordingToken);
            WriteElementString("Mode", "http://www.onvif.org/ver10/schema", o.Mode);
            // Priority is always written, even when it is zero. XmlConvert gives
            // culture-independent text, so 5 becomes "5".
            WriteElementStringRaw("Priority", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Priority))));
            Ion.Services.Web.OnVif.Common.RecordingJobSource[] a_5 = ((Ion.Services.Web.OnVif.Common.RecordingJobSource[])(o.Source));
            if ((a_5 != null)) {
                for (int ia = 0; (ia < a_5.Length); ia++) {
                    // Each source becomes a separate Source element, in array order; a null array
                    // writes none.
                    this.Write5_RecordingJobSource("Source", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.RecordingJobSource)(a_5[ia])), false, false);
                }
            }
            // Extension comes last among the named children and is left out entirely when null.
            this.Write6_Item("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            WriteEndElement(o);
        }

        private void Write6_Item(string n, string ns, Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && !(o.GetType() == typeof(Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension)))) {
                throw CreateUnknownTypeException(((object)(o)));
            }
            WriteStartElement(n, ns, ((object)(o)), false, null);
            if (needType) WriteXsiType("RecordingJobConfigurationExtension", "http://www.onvif.org/ver10/schema");
            // This extension type has only extra elements: no attributes and no named children.
            System.Xml.XmlElement[] a_0 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia++) {
                    if (((a_0[ia] != null) 
                                && (a_0[ia] is System.Xml.XmlElement))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(((System.Xml.XmlNode)(a_0[ia])))), "", null, false, true);
                    }
                    else {
                        if ((a_0[ia] == null)) {
                            WriteElementLiteral(((System.Xml.XmlNode)(((System.Xml.XmlNode)(a_0[ia])))), "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(((object)(a_0[ia])));
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        private void Write5_RecordingJobSource(string n, string ns, Ion.Services.Web.OnVif.Common.RecordingJobSource o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && !(o.GetType() == typeof(Ion.Services.Web.OnVif.Common.RecordingJobSource)))) {
                throw CreateUnknownTypeException(((object)(o)));
            }
            WriteStartElement(n, ns, ((object)(o)), false, null);
            if (needType) WriteXsiType("RecordingJobSource", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_0 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia++) {
                    System.Xml.XmlAttribute a_0_0 = ((System.Xml.XmlAttribute)(a_0[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(a_0_0)), ((object)(o)));
                }
            }
            // SourceToken is required by position: it is written before AutoCreateReceiver and
            // Tracks.
            this.Write2_SourceReference("SourceToken", "http://www.onvif.org/ver10/schema", o.SourceToken, false, false);
            // AutoCreateReceiver is written only when its Specified flag is set, so an unset value
            // and an explicit false differ. With the flag clear, the element is omitted even if
            // the value is true. When written, XmlConvert gives lowercase "true" or "false".
            if (o.AutoCreateReceiverSpecified) {
                WriteElementStringRaw("AutoCreateReceiver", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.AutoCreateReceiver))));
            }
            Ion.Services.Web.OnVif.Common.RecordingJobTrack[] a_4 = ((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])(o.Tracks));
            if ((a_4 != null)) {
                for (int ia = 0; (ia < a_4.Length); ia++) {
                    // Each track is written as its own element named Tracks, so the plural name
                    // repeats once per entry.
                    this.Write3_RecordingJobTrack("Tracks", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.RecordingJobTrack)(a_4[ia])), false, false);
                }
            }
            // Extension follows the tracks and is omitted when null.
            this.Write4_RecordingJobSourceExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            WriteEndElement(o);
        }

        private void Write4_RecordingJobSourceExtension(string n, string ns, Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && !(o.GetType() == typeof(Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension)))) {
                throw CreateUnknownTypeException(((object)(o)));
            }
            WriteStartElement(n, ns, ((object)(o)), false, null);
            if (needType) WriteXsiType("RecordingJobSourceExtension", "http://www.onvif.org/ver10/schema");
            // As in Write6, this extension carries only extra elements.
            System.Xml.XmlElement[] a_0 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia++) {
                    if (((a_0[ia] != null) 
                                && (a_0[ia] is System.Xml.XmlElement))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(((System.Xml.XmlNode)(a_0[ia])))), "", null, false, true);
                    }
                    else {
                        if ((a_0[ia] == null)) {
                            WriteElementLiteral(((System.Xml.XmlNode)(((System.Xml.XmlNode)(a_0[ia])))), "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(((object)(a_0[ia])));
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        private void Write3_RecordingJobTrack(string n, string ns, Ion.Services.Web.OnVif.Common.RecordingJobTrack o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && !(o.GetType() == typeof(Ion.Services.Web.OnVif.Common.RecordingJobTrack)))) {
                throw CreateUnknownTypeException(((object)(o)));
            }
            WriteStartElement(n, ns, ((object)(o)), false, null);
            if (needType) WriteXsiType("RecordingJobTrack", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_0 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia++) {
                    System.Xml.XmlAttribute a_0_0 = ((System.Xml.XmlAttribute)(a_0[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(a_0_0)), ((object)(o)));
                }
            }
            // The named children SourceTag and Destination are written in that order, before any
            // extra elements.
            WriteElementString("SourceTag", "http://www.onvif.org/ver10/schema", o.SourceTag);
            WriteElementString("Destination", "http://www.onvif.org/ver10/schema", o.Destination);
            System.Xml.XmlElement[] a_2 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_2 != null)) {
                for (int ia = 0; (ia < a_2.Length); ia++) {
                    if (((a_2[ia] != null) 
                                && (a_2[ia] is System.Xml.XmlElement))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(((System.Xml.XmlNode)(a_2[ia])))), "", null, false, true);
                    }
                    else {
                        if ((a_2[ia] == null)) {
                            WriteElementLiteral(((System.Xml.XmlNode)(((System.Xml.XmlNode)(a_2[ia])))), "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(((object)(a_2[ia])));
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        private void Write2_SourceReference(string n, string ns, Ion.Services.Web.OnVif.Common.SourceReference o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && !(o.GetType() == typeof(Ion.Services.Web.OnVif.Common.SourceReference)))) {
                throw CreateUnknownTypeException(((object)(o)));
            }
            WriteStartElement(n, ns, ((object)(o)), false, null);
            if (needType) WriteXsiType("SourceReference", "http://www.onvif.org/ver10/schema");
            // The Type attribute is left out when it equals the Receiver URI, which the writer
            // treats as the default. Any other value is passed to WriteAttribute; for example, a
            // Type of ".../Receiver" writes no attribute, while any other URI is written in full.
            if ((o.Type != "http://www.onvif.org/ver10/schema/Receiver")) {
                // The attribute is written with an empty namespace, so it is unqualified.
                WriteAttribute("Type", "", ((string)(o.Type)));
            }
            // Extra attributes are copied after Type, so Type is always the first attribute the
            // writer emits when present.
            System.Xml.XmlAttribute[] a_1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_1 != null)) {
                for (int ia = 0; (ia < a_1.Length); ia++) {
                    System.Xml.XmlAttribute a_1_0 = ((System.Xml.XmlAttribute)(a_1[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(a_1_0)), ((object)(o)));
                }
            }
            // Token is the single named child element; any extra elements follow it.
            WriteElementString("Token", "http://www.onvif.org/ver10/schema", o.Token);
            System.Xml.XmlElement[] a_3 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_3 != null)) {
                for (int ia = 0; (ia < a_3.Length); ia++) {
                    if (((a_3[ia] != null) 
                                && (a_3[ia] is System.Xml.XmlElement))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(((System.Xml.XmlNode)(a_3[ia])))), "", null, false, true);
                    }
                    else {
                        if ((a_3[ia] == null)) {
                            WriteElementLiteral(((System.Xml.XmlNode)(((System.Xml.XmlNode)(a_3[ia])))), "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(((object)(a_3[ia])));
                        }
                    }
                }
            }
            WriteEndElement(o);
        }
    }
}
