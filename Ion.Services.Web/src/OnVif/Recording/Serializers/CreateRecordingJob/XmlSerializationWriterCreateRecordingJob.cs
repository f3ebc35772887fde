/*
 * Turns a CreateRecordingJob request object into XML by walking its object graph depth-first and
 * writing each object as an element. The public entry point writes the document start and the root
 * element, then hands off to one method per type: job, job configuration, job source, source
 * reference, track, and the two extension types. Each of those methods follows the same steps:
 * check for null, require the exact declared type, open the element, write attributes, write child
 * elements in a fixed order, and close the element. The only state is the output held by the base
 * writer, so the nesting of calls decides the nesting of the XML.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Recording.Serializers.CreateRecordingJob {

    /// <summary>
    /// Every nested call in this class passes false for both isNullable and needType. So a null
    /// child object produces no element, and the xsi:type branches are not reached from these
    /// callers.
    /// </summary>
    public class XmlSerializationWriterCreateRecordingJob : System.Xml.Serialization.XmlSerializationWriter {

        /// <summary>
        /// This is the public entry point. It accepts an untyped object and casts it to
        /// CreateRecordingJob, so any other runtime type fails at that cast.
        /// </summary>
        public void Write9_CreateRecordingJob(object o) {
            WriteStartDocument();
            // A null root still yields a document: an empty CreateRecordingJob element in the
            // recording namespace, rather than no output at all.
            if (o == null) {
                WriteEmptyTag("CreateRecordingJob", @"http://www.onvif.org/ver10/recording/wsdl");
                return;
            }
            // This marks the next element as the document's top-level element before the root is
            // written.
            TopLevelElement();
            Write8_CreateRecordingJob(@"CreateRecordingJob", @"http://www.onvif.org/ver10/recording/wsdl", ((global::Ion.Services.Web.OnVif.Recording.CreateRecordingJob)o), false, false);
        }

        /// <summary>
        /// Writes the job wrapper element, whose only child is the JobConfiguration element.
        /// </summary>
        void Write8_CreateRecordingJob(string n, string ns, global::Ion.Services.Web.OnVif.Recording.CreateRecordingJob o, bool isNullable, bool needType) {
            // A null job writes a nil element only when isNullable is true. With the false passed
            // by the entry point, it writes nothing.
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // The type test is an exact match, so a subclass of CreateRecordingJob throws here
            // unless needType is true.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Recording.CreateRecordingJob)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/recording/wsdl");
            // The child goes in the schema namespace from the callee's own elements, while its
            // JobConfiguration tag stays in the recording namespace passed here.
            Write7_RecordingJobConfiguration(@"JobConfiguration", @"http://www.onvif.org/ver10/recording/wsdl", ((global::Ion.Services.Web.OnVif.Common.RecordingJobConfiguration)o.@JobConfiguration), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes RecordingToken, Mode, Priority, every Source, then Extension, in that order. A
        /// reader expecting sequence order depends on it.
        /// </summary>
        void Write7_RecordingJobConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobConfiguration)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"RecordingJobConfiguration", @"http://www.onvif.org/ver10/schema");
            {
                // Extra attributes must be written right after the start element and before any
                // child element, because an XML writer cannot add attributes once content has
                // begun.
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[i];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            // The two strings are written escaped as element text, in the schema namespace.
            WriteElementString(@"RecordingToken", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@RecordingToken));
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Mode));
            // Priority is always written, even when it is zero. XmlConvert turns it into invariant
            // digits, so Priority 5 becomes "<Priority>5</Priority>".
            WriteElementStringRaw(@"Priority", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@Priority)));
            {
                // Each source becomes a sibling Source element with no wrapper element. A null or
                // empty array writes none, and a null entry is skipped by the callee.
                global::Ion.Services.Web.OnVif.Common.RecordingJobSource[] a = (global::Ion.Services.Web.OnVif.Common.RecordingJobSource[])((global::Ion.Services.Web.OnVif.Common.RecordingJobSource[])o.@Source);
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        Write5_RecordingJobSource(@"Source", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingJobSource)a[i]), false, false);
                    }
                }
            }
            // A null Extension writes nothing, so the element appears only when an extension
            // object is set.
            Write6_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a configuration Extension element whose children come straight from the Any
        /// array.
        /// </summary>
        void Write6_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"RecordingJobConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            {
                // Each entry is copied verbatim under its own name and namespace; the empty name
                // passed here is not used in its place.
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        if (((global::System.Xml.XmlElement)a[i]) != null || ((global::System.Xml.XmlElement)a[i])==null) {
                            WriteElementLiteral((global::System.Xml.XmlNode)a[i], @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a[i]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one job source: extra attributes, SourceToken, an optional AutoCreateReceiver,
        /// every Tracks element, then Extension.
        /// </summary>
        void Write5_RecordingJobSource(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobSource o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobSource)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"RecordingJobSource", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[i];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            // SourceToken is a nested element holding a Type attribute and a Token child, not a
            // plain string.
            Write2_SourceReference(@"SourceToken", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.SourceReference)o.@SourceToken), false, false);
            // The Specified flag decides whether the element exists at all. With Specified false
            // nothing is written, whatever AutoCreateReceiver holds. With Specified true and a
            // value of false, the output is "<AutoCreateReceiver>false</AutoCreateReceiver>", in
            // XML Schema's lowercase boolean form.
            if (((global::System.Boolean)o.@AutoCreateReceiverSpecified)) {
                WriteElementStringRaw(@"AutoCreateReceiver", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@AutoCreateReceiver)));
            }
            {
                // Each track is written as a repeated Tracks element, the plural name used per
                // item, with no enclosing list element.
                global::Ion.Services.Web.OnVif.Common.RecordingJobTrack[] a = (global::Ion.Services.Web.OnVif.Common.RecordingJobTrack[])((global::Ion.Services.Web.OnVif.Common.RecordingJobTrack[])o.@Tracks);
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        Write3_RecordingJobTrack(@"Tracks", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingJobTrack)a[i]), false, false);
                    }
                }
            }
            Write4_RecordingJobSourceExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a source Extension element. It works the same way as the configuration extension,
        /// copying each Any element verbatim.
        /// </summary>
        void Write4_RecordingJobSourceExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"RecordingJobSourceExtension", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        if (((global::System.Xml.XmlElement)a[i]) != null || ((global::System.Xml.XmlElement)a[i])==null) {
                            WriteElementLiteral((global::System.Xml.XmlNode)a[i], @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a[i]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one track: extra attributes, then SourceTag and Destination, then any extra
        /// elements after the named ones.
        /// </summary>
        void Write3_RecordingJobTrack(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobTrack o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobTrack)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"RecordingJobTrack", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[i];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            // SourceTag and Destination are plain escaped strings in the schema namespace.
            WriteElementString(@"SourceTag", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@SourceTag));
            WriteElementString(@"Destination", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Destination));
            {
                // Open-content elements come last, so they follow the fixed children in the
                // output.
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        if (((global::System.Xml.XmlElement)a[i]) != null || ((global::System.Xml.XmlElement)a[i])==null) {
                            WriteElementLiteral((global::System.Xml.XmlNode)a[i], @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a[i]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a source reference: an optional Type attribute, any extra attributes, the Token
        /// element, and then extra elements.
        /// </summary>
        void Write2_SourceReference(string n, string ns, global::Ion.Services.Web.OnVif.Common.SourceReference o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.SourceReference)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"SourceReference", @"http://www.onvif.org/ver10/schema");
            // Type is left out of the output when it equals the schema's receiver default value.
            // Any other value, for example a profile reference, is written as an unqualified Type
            // attribute.
            if (((global::System.String)o.@Type) != @"http://www.onvif.org/ver10/schema/Receiver") {
                WriteAttribute(@"Type", @"", ((global::System.String) o.@Type));
            }
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[i];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            // Token is written before the open-content elements to keep the sequence order.
            WriteElementString(@"Token", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Token));
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
                if (a != null) {
                    for (int i = 0; i < a.Length; i++) {
                        if (((global::System.Xml.XmlElement)a[i]) != null || ((global::System.Xml.XmlElement)a[i])==null) {
                            WriteElementLiteral((global::System.Xml.XmlNode)a[i], @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a[i]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// The base writer declares this method abstract, so it must be overridden. This writer
        /// registers no callbacks.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

#pragma warning restore 1591
