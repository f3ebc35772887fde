/*
 * Serializes an ONVIF recording CreateRecordingJobResponse object graph into XML on top of the
 * XmlSerializationWriter base class. The public entry method opens the document and hands the root
 * to a chain of private writers, one per type, each emitting its own element and then calling the
 * writer for each child. Data flows top-down: the response writes JobToken and JobConfiguration.
 * The configuration writes its sources and extension, and each source writes its SourceReference,
 * tracks and extension. All writers share the base class's underlying XmlWriter state, so elements
 * come out in exactly the order the calls are made.
 */
namespace Ion.Services.Web.OnVif.Recording.Serializers.CreateRecordingJobResponse {
    using System.Xml;
    using System.Xml.Serialization;
    using System;

#pragma warning disable 1591

    public class XmlSerializationWriterCreateRecordingJobResponse : System.Xml.Serialization.XmlSerializationWriter {

        /// <summary>
        /// Entry point taking an untyped object. A null root still yields a well-formed document
        /// containing one empty CreateRecordingJobResponse element in the recording WSDL namespace.
        /// Any non-null value must be a CreateRecordingJobResponse, or the cast throws
        /// InvalidCastException before anything past the document start is written.
        /// </summary>
        public void Write9_CreateRecordingJobResponse(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"CreateRecordingJobResponse", @"http://www.onvif.org/ver10/recording/wsdl");
                return;
            }
            // Marks the next element as the document root so the base writer can attach namespace
            // declarations to it. It must run before the root's start element is written.
            TopLevelElement();
            Write8_CreateRecordingJobResponse(@"CreateRecordingJobResponse", @"http://www.onvif.org/ver10/recording/wsdl", ((global::Ion.Services.Web.OnVif.Recording.CreateRecordingJobResponse)o), false, false);
        }

        /// <summary>
        /// Every call in this class passes isNullable and needType as false. Null members are
        /// therefore silently omitted rather than written as xsi:nil, and no xsi:type attribute is
        /// emitted. The same null, type-check and start/end pattern repeats in every writer below.
        /// </summary>
        void Write8_CreateRecordingJobResponse(string n, string ns, global::Ion.Services.Web.OnVif.Recording.CreateRecordingJobResponse o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // With needType false only the exact declared type is accepted. A derived instance
            // throws instead of being written with an xsi:type, so adding subclasses requires
            // changing this check.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Recording.CreateRecordingJobResponse)) {
                throw CreateUnknownTypeException(o);
            }
            {
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/recording/wsdl");
                {
                    // JobToken is written before JobConfiguration, and swapping these calls
                    // changes the element order in the output. A null JobToken produces no
                    // element, because the base string helper skips null values.
                    WriteElementString(@"JobToken", @"http://www.onvif.org/ver10/recording/wsdl", ((global::System.String)o.@JobToken));
                    Write7_RecordingJobConfiguration(@"JobConfiguration", @"http://www.onvif.org/ver10/recording/wsdl", ((global::Ion.Services.Web.OnVif.Common.RecordingJobConfiguration)o.@JobConfiguration), false, false);
                }
                WriteEndElement(o);
            }
        }

        /// <summary>
        /// Writes the job configuration as an element in the ONVIF schema namespace, distinct from
        /// the recording WSDL namespace used by its parent element.
        /// </summary>
        void Write7_RecordingJobConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobConfiguration)) {
                throw CreateUnknownTypeException(o);
            }
            {
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"RecordingJobConfiguration", @"http://www.onvif.org/ver10/schema");
                {
                    // Extra attributes are written first, while the start tag is still open. Once
                    // a child element has been written, the underlying XmlWriter can no longer add
                    // attributes to this element.
                    System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])((System.Xml.XmlAttribute[])o.@AnyAttr);
                    if (a != null) {
                        for (int ia = 0; ia < a.Length; ia++) {
                            global::System.Xml.XmlAttribute ai = (global::System.Xml.XmlAttribute)a[ia];
                            WriteXmlAttribute(ai, o);
                        }
                    }
                    WriteElementString(@"RecordingToken", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@RecordingToken));
                    WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Mode));
                    // Priority is converted with XmlConvert, giving culture-independent XML text.
                    // Unlike the string fields it has no null or Specified check, so it is written
                    // on every call, even when it holds its default value.
                    WriteElementStringRaw(@"Priority", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.@Priority));
                    {
                        // Each array entry becomes its own sibling Source element; there is no
                        // wrapping collection element. A null array writes nothing, and an empty
                        // array writes nothing as well.
                        global::Ion.Services.Web.OnVif.Common.RecordingJobSource[] a0 = (global::Ion.Services.Web.OnVif.Common.RecordingJobSource[])((global::Ion.Services.Web.OnVif.Common.RecordingJobSource[])o.@Source);
                        if (a0 != null) {
                            for (int ia0 = 0; ia0 < a0.Length; ia0++) {
                                Write5_RecordingJobSource(@"Source", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingJobSource)a0[ia0]), false, false);
                            }
                        }
                    }
                    // Extension is written last, after all Source elements, so any extension
                    // content always follows the sources in the output.
                    Write6_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension)o.@Extension), false, false);
                }
                WriteEndElement(o);
            }
        }

        /// <summary>
        /// Writes an extension element whose only content is arbitrary XML elements taken verbatim
        /// from the Any array.
        /// </summary>
        void Write6_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension)) {
                throw CreateUnknownTypeException(o);
            }
            {
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"RecordingJobConfigurationExtension", @"http://www.onvif.org/ver10/schema");
                {
                    global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])((global::System.Xml.XmlElement[])o.@Any);
                    if (a != null) {
                        for (int ia = 0; ia < a.Length; ia++) {
                            // Each XmlElement entry is written as-is with its own name and
                            // namespace. The empty name and null namespace passed in tell the base
                            // helper not to substitute a name, and the any flag is true.
                            if ((a[ia]) is global::System.Xml.XmlNode || a[ia] == null) {
                                WriteElementLiteral(((global::System.Xml.XmlNode)a[ia]), "", null, false, true);
                            }
                            else {
                                throw CreateInvalidAnyTypeException(a[ia]);
                            }
                        }
                    }
                }
                WriteEndElement(o);
            }
        }

        /// <summary>
        /// Writes one recording job source. The children appear in the order SourceToken,
        /// AutoCreateReceiver, Tracks, then Extension.
        /// </summary>
        void Write5_RecordingJobSource(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobSource o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobSource)) {
                throw CreateUnknownTypeException(o);
            }
            {
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"RecordingJobSource", @"http://www.onvif.org/ver10/schema");
                {
                    System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])((System.Xml.XmlAttribute[])o.@AnyAttr);
                    if (a != null) {
                        for (int ia = 0; ia < a.Length; ia++) {
                            global::System.Xml.XmlAttribute ai = (global::System.Xml.XmlAttribute)a[ia];
                            WriteXmlAttribute(ai, o);
                        }
                    }
                    Write2_SourceReference(@"SourceToken", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.SourceReference)o.@SourceToken), false, false);
                    // AutoCreateReceiver follows the Specified-flag convention. The element
                    // appears only when AutoCreateReceiverSpecified is true; otherwise it is
                    // omitted regardless of the stored bool. For example, AutoCreateReceiver =
                    // true with the flag false produces no element at all, while the flag true
                    // produces "true" or "false" as XmlConvert renders it.
                    if (o.@AutoCreateReceiverSpecified) {
                        WriteElementStringRaw(@"AutoCreateReceiver", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@AutoCreateReceiver)));
                    }
                    {
                        // As with Source, each track becomes a repeated Tracks element directly
                        // under the source, written in array order.
                        global::Ion.Services.Web.OnVif.Common.RecordingJobTrack[] a0 = (global::Ion.Services.Web.OnVif.Common.RecordingJobTrack[])((global::Ion.Services.Web.OnVif.Common.RecordingJobTrack[])o.@Tracks);
                        if (a0 != null) {
                            for (int ia0 = 0; ia0 < a0.Length; ia0++) {
                                Write3_RecordingJobTrack(@"Tracks", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingJobTrack)a0[ia0]), false, false);
                            }
                        }
                    }
                    Write4_RecordingJobSourceExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension)o.@Extension), false, false);
                }
                WriteEndElement(o);
            }
        }

        /// <summary>
        /// Writes the source extension element the same way as the configuration extension:
        /// arbitrary XML elements only, with no attributes copied.
        /// </summary>
        void Write4_RecordingJobSourceExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension)) {
                throw CreateUnknownTypeException(o);
            }
            {
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"RecordingJobSourceExtension", @"http://www.onvif.org/ver10/schema");
                {
                    global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])((global::System.Xml.XmlElement[])o.@Any);
                    if (a != null) {
                        for (int ia = 0; ia < a.Length; ia++) {
                            if ((a[ia]) is global::System.Xml.XmlNode || a[ia] == null) {
                                WriteElementLiteral(((global::System.Xml.XmlNode)a[ia]), "", null, false, true);
                            }
                            else {
                                throw CreateInvalidAnyTypeException(a[ia]);
                            }
                        }
                    }
                }
                WriteEndElement(o);
            }
        }

        /// <summary>
        /// Writes one track: extra attributes first, then SourceTag and Destination, then any extra
        /// elements. The verbatim elements always follow the two named string elements.
        /// </summary>
        void Write3_RecordingJobTrack(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobTrack o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobTrack)) {
                throw CreateUnknownTypeException(o);
            }
            {
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"RecordingJobTrack", @"http://www.onvif.org/ver10/schema");
                {
                    System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])((System.Xml.XmlAttribute[])o.@AnyAttr);
                    if (a != null) {
                        for (int ia = 0; ia < a.Length; ia++) {
                            global::System.Xml.XmlAttribute ai = (global::System.Xml.XmlAttribute)a[ia];
                            WriteXmlAttribute(ai, o);
                        }
                    }
                    WriteElementString(@"SourceTag", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@SourceTag));
                    WriteElementString(@"Destination", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Destination));
                    {
                        // Open-ended content for the track comes after its fixed elements, so
                        // readers that expect SourceTag and Destination first will still find them
                        // in that position.
                        global::System.Xml.XmlElement[] a0 = (global::System.Xml.XmlElement[])((global::System.Xml.XmlElement[])o.@Any);
                        if (a0 != null) {
                            for (int ia0 = 0; ia0 < a0.Length; ia0++) {
                                if ((a0[ia0]) is global::System.Xml.XmlNode || a0[ia0] == null) {
                                    WriteElementLiteral(((global::System.Xml.XmlNode)a0[ia0]), "", null, false, true);
                                }
                                else {
                                    throw CreateInvalidAnyTypeException(a0[ia0]);
                                }
                            }
                        }
                    }
                }
                WriteEndElement(o);
            }
        }

        /// <summary>
        /// Writes the source token reference. Its Type value goes out as an XML attribute in no
        /// namespace, not as a child element.
        /// </summary>
        void Write2_SourceReference(string n, string ns, global::Ion.Services.Web.OnVif.Common.SourceReference o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.SourceReference)) {
                throw CreateUnknownTypeException(o);
            }
            {
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"SourceReference", @"http://www.onvif.org/ver10/schema");
                // The Type attribute is suppressed when it equals the Receiver URI and written for
                // any other value. For example, Type set to the Receiver URI yields just a start
                // tag with no Type attribute, while a different URI is written out in full.
                if (((global::System.String)o.@Type) != @"http://www.onvif.org/ver10/schema/Receiver") {
                    // This is written before the AnyAttr loop, so Type precedes any extra
                    // attributes on the element.
                    WriteAttribute(@"Type", @"", ((global::System.String)o.@Type));
                }
                {
                    System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])((System.Xml.XmlAttribute[])o.@AnyAttr);
                    if (a != null) {
                        for (int ia = 0; ia < a.Length; ia++) {
                            global::System.Xml.XmlAttribute ai = (global::System.Xml.XmlAttribute)a[ia];
                            WriteXmlAttribute(ai, o);
                        }
                    }
                    // Token is the only fixed child element. Arbitrary extra elements are written
                    // after it, in array order.
                    WriteElementString(@"Token", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Token));
                    {
                        global::System.Xml.XmlElement[] a0 = (global::System.Xml.XmlElement[])((global::System.Xml.XmlElement[])o.@Any);
                        if (a0 != null) {
                            for (int ia0 = 0; ia0 < a0.Length; ia0++) {
                                if ((a0[ia0]) is global::System.Xml.XmlNode || a0[ia0] == null) {
                                    WriteElementLiteral(((global::System.Xml.XmlNode)a0[ia0]), "", null, false, true);
                                }
                                else {
                                    throw CreateInvalidAnyTypeException(a0[ia0]);
                                }
                            }
                        }
                    }
                }
                WriteEndElement(o);
            }
        }

        /// <summary>
        /// The override is required by the abstract base class. It registers no callbacks, because
        /// every type this writer handles is dispatched directly by the methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }

#pragma warning restore 1591
}
