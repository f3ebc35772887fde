/*
 * Serializes a SetRecordingJobConfiguration request into XML by extending the library's
 * XmlSerializationWriter. Control enters at the public Write9 method, which writes the document
 * start and then descends through one private writer per type: the request, its job configuration,
 * each source, each source's token reference and tracks, and the extension objects. Each private
 * writer follows the same pattern: skip nulls, reject derived types, open the element, copy
 * through any extra attributes, write child elements in schema order, copy through any extra
 * elements, then close. The outer element and JobToken use the recording WSDL namespace, and
 * everything inside JobConfiguration uses the common schema namespace.
 */
namespace Ion.Services.Web.OnVif.Recording.Serializers.SetRecordingJobConfiguration {
    public class XmlSerializationWriterSetRecordingJobConfiguration : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// Public entry point that takes an untyped object. A non-null argument that is not a
        /// SetRecordingJobConfiguration fails at the cast below with an InvalidCastException before
        /// any element is written.
        /// </summary>
        public void Write9_SetRecordingJobConfiguration(object o) {
            // The XML declaration is written before the null check, so even a null request yields
            // a well-formed document holding one empty root element.
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag("SetRecordingJobConfiguration", "http://www.onvif.org/ver10/recording/wsdl");
                return;
            }
            // Tells the base writer that the next element is the document root, so namespace
            // declarations are emitted on it.
            TopLevelElement();
            Write8_SetRecordingJobConfiguration("SetRecordingJobConfiguration", "http://www.onvif.org/ver10/recording/wsdl", ((global::Ion.Services.Web.OnVif.Recording.SetRecordingJobConfiguration)o), false, false);
        }

        /// <summary>
        /// Every call in this file passes isNullable and needType as false. A null object therefore
        /// writes nothing at all rather than an xsi:nil element, and the xsi:type branch never runs
        /// from here.
        /// </summary>
        private void Write8_SetRecordingJobConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Recording.SetRecordingJobConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // Only the exact type is accepted when no xsi:type is written, because a subclass's
            // extra members would otherwise be silently dropped from the output.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Recording.SetRecordingJobConfiguration)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            // The type name passed here is null, unlike the sibling writers, which pass their
            // schema type name.
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver10/recording/wsdl");
            // JobToken is written as a text element in the WSDL namespace before the nested
            // configuration, and the schema expects this order.
            WriteElementString("JobToken", "http://www.onvif.org/ver10/recording/wsdl", ((global::System.String)o.@JobToken));
            // A null JobConfiguration is omitted entirely because isNullable is false.
            Write7_RecordingJobConfiguration("JobConfiguration", "http://www.onvif.org/ver10/recording/wsdl", ((global::Ion.Services.Web.OnVif.Common.RecordingJobConfiguration)o.@JobConfiguration), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the configuration's children in the schema's sequence: extra attributes,
        /// RecordingToken, Mode, Priority, the repeated Source elements, then Extension.
        /// </summary>
        private void Write7_RecordingJobConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobConfiguration)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("RecordingJobConfiguration", "http://www.onvif.org/ver10/schema");
            {
                // Arbitrary attributes carried on the object are copied onto the element as they
                // are. They must come before any child element, since attributes cannot follow
                // content.
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute suri = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(suri, o);
                    }
                }
            }
            WriteElementString("RecordingToken", "http://www.onvif.org/ver10/schema", ((global::System.String)o.@RecordingToken));
            WriteElementString("Mode", "http://www.onvif.org/ver10/schema", ((global::System.String)o.@Mode));
            // Priority is an int and is always written, with no Specified flag. XmlConvert gives
            // culture-invariant digits, so 5 becomes "5" and -3 becomes "-3", and the raw write
            // skips escaping because digits need none.
            WriteElementStringRaw("Priority", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)((global::System.Int32)o.@Priority)));
            {
                // Each array entry becomes its own sibling Source element, so two sources produce
                // two Source elements in array order. A null array and an empty array both write
                // no Source elements.
                global::Ion.Services.Web.OnVif.Common.RecordingJobSource[] a = (global::Ion.Services.Web.OnVif.Common.RecordingJobSource[])o.@Source;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        Write5_RecordingJobSource("Source", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingJobSource)a[ia]), false, false);
                    }
                }
            }
            // The extension element is written last and is skipped when null.
            Write6_Item("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// The extension holds only untyped content, so this writer emits the element wrapper and
        /// copies the child elements through.
        /// </summary>
        private void Write6_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("RecordingJobConfigurationExtension", "http://www.onvif.org/ver10/schema");
            {
                // Each XmlElement is written under its own name and namespace. The empty name
                // together with the final true argument mark it as wildcard content rather than a
                // named member.
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlElement elem = ((global::System.Xml.XmlElement)a[ia]);
                        if (elem != null || ((object)elem == null)) {
                            WriteElementLiteral(elem, "", null, false, true);
                        }
                        else throw CreateInvalidAnyTypeException(elem);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one source: extra attributes, then SourceToken, the optional AutoCreateReceiver,
        /// the repeated Tracks, and Extension.
        /// </summary>
        private void Write5_RecordingJobSource(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobSource o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobSource)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("RecordingJobSource", "http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute suri = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(suri, o);
                    }
                }
            }
            // The token is a structured reference, not a plain string, so it gets its own writer,
            // which can add the Type attribute.
            Write2_SourceReference("SourceToken", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.SourceReference)o.@SourceToken), false, false);
            // The bool is written only when its companion Specified flag is true, so false can be
            // told apart from absent. With Specified true and the value false, the output is an
            // AutoCreateReceiver element holding "false" in lowercase, as XmlConvert formats
            // booleans.
            if (((global::System.Boolean)o.@AutoCreateReceiverSpecified)) {
                WriteElementStringRaw("AutoCreateReceiver", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@AutoCreateReceiver)));
            }
            {
                // Like Source above, each track becomes a separate Tracks element, and a null or
                // empty array adds none.
                global::Ion.Services.Web.OnVif.Common.RecordingJobTrack[] a = (global::Ion.Services.Web.OnVif.Common.RecordingJobTrack[])o.@Tracks;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        Write3_RecordingJobTrack("Tracks", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingJobTrack)a[ia]), false, false);
                    }
                }
            }
            Write4_RecordingJobSourceExtension("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Same wildcard-only shape as the job configuration extension, but applied to a source's
        /// Extension.
        /// </summary>
        private void Write4_RecordingJobSourceExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("RecordingJobSourceExtension", "http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlElement elem = ((global::System.Xml.XmlElement)a[ia]);
                        if (elem != null || ((object)elem == null)) {
                            WriteElementLiteral(elem, "", null, false, true);
                        }
                        else throw CreateInvalidAnyTypeException(elem);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a single track: extra attributes, SourceTag, Destination, then any wildcard
        /// elements, which follow the named children.
        /// </summary>
        private void Write3_RecordingJobTrack(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobTrack o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobTrack)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("RecordingJobTrack", "http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute suri = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(suri, o);
                    }
                }
            }
            // SourceTag and Destination are plain strings written in this fixed order, which the
            // schema sequence requires.
            WriteElementString("SourceTag", "http://www.onvif.org/ver10/schema", ((global::System.String)o.@SourceTag));
            WriteElementString("Destination", "http://www.onvif.org/ver10/schema", ((global::System.String)o.@Destination));
            {
                // Wildcard elements must follow the named children to match the schema order.
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlElement elem = ((global::System.Xml.XmlElement)a[ia]);
                        if (elem != null || ((object)elem == null)) {
                            WriteElementLiteral(elem, "", null, false, true);
                        }
                        else throw CreateInvalidAnyTypeException(elem);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the reference to a source: an optional Type attribute, any extra attributes, the
        /// Token element, then wildcard elements.
        /// </summary>
        private void Write2_SourceReference(string n, string ns, global::Ion.Services.Web.OnVif.Common.SourceReference o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.SourceReference)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("SourceReference", "http://www.onvif.org/ver10/schema");
            // Type is written only when it differs from this fixed default URI. A value equal to
            // the default is left out, so a reader falls back to the same default, and a null
            // value differs from it and is passed on to WriteAttribute.
            if (((global::System.String)o.@Type) != "http://www.onvif.org/ver10/schema/Receiver") WriteAttribute("Type", @"", ((global::System.String)o.@Type));
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute suri = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(suri, o);
                    }
                }
            }
            // Token comes after all attributes, because writing any child element closes the start
            // tag.
            WriteElementString("Token", "http://www.onvif.org/ver10/schema", ((global::System.String)o.@Token));
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlElement elem = ((global::System.Xml.XmlElement)a[ia]);
                        if (elem != null || ((object)elem == null)) {
                            WriteElementLiteral(elem, "", null, false, true);
                        }
                        else throw CreateInvalidAnyTypeException(elem);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// The base class requires this override. Nothing is registered here because every writer
        /// method in this class is called directly.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
