/*
 * Serializes a GetRecordingsResponse object graph to XML by walking it from the top down. Write10
 * writes the document start and passes the root to Write9, which writes one RecordingItem per
 * array entry through Write8. Each level then calls the next writer for the nested configuration,
 * tracks, track configuration and source information. Most element writers follow one pattern:
 * skip a null object, refuse subclasses, open the element, copy extra attributes, write the known
 * children in a fixed order, append extra elements, and close. The response element uses the
 * recording WSDL namespace, while all nested content uses the shared schema namespace.
 */
namespace Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingsResponse {
    public class XmlSerializationWriterGetRecordingsResponse : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// This is the public entry point. A null root produces an empty GetRecordingsResponse
        /// element instead of throwing. Any other object that is not a GetRecordingsResponse fails
        /// the cast below with an InvalidCastException.
        /// </summary>
        public void Write10_GetRecordingsResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetRecordingsResponse", "http://www.onvif.org/ver10/recording/wsdl");
                return;
            }
            this.TopLevelElement();
            // Both isNullable and needType are false here. The null case is already handled above,
            // and an instance of a subclass throws inside Write9.
            this.Write9_GetRecordingsResponse("GetRecordingsResponse", "http://www.onvif.org/ver10/recording/wsdl", ((Ion.Services.Web.OnVif.Recording.GetRecordingsResponse)(o)), false, false);
        }
        /// <summary>
        /// Writes the response wrapper element. Its only children are the RecordingItem elements,
        /// and no extra attributes or extra elements are copied at this level.
        /// </summary>
        private void Write9_GetRecordingsResponse(string n, string ns, Ion.Services.Web.OnVif.Recording.GetRecordingsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // When needType is false, the element's declared type is fixed. An object of a derived
            // type is refused with an exception rather than written without an xsi:type marker.
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Recording.GetRecordingsResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/recording/wsdl");
            }
            // A null RecordingItem array and an empty one give the same output: an empty
            // GetRecordingsResponse element.
            Ion.Services.Web.OnVif.Common.GetRecordingsResponseItem[] a_0 = ((Ion.Services.Web.OnVif.Common.GetRecordingsResponseItem[])(o.RecordingItem));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia = (ia + 1)) {
                    // Each item is written with isNullable false, so a null array entry produces
                    // no element. For example, three entries with a null in the middle yield two
                    // RecordingItem elements.
                    this.Write8_GetRecordingsResponseItem("RecordingItem", "http://www.onvif.org/ver10/recording/wsdl", ((Ion.Services.Web.OnVif.Common.GetRecordingsResponseItem)(a_0[ia])), false, false);
                }
            }
            this.WriteEndElement(o);
        }
        /// <summary>
        /// Writes one recording item in this order: extra attributes, RecordingToken,
        /// Configuration, Tracks, then any extra elements. Reordering these calls changes the
        /// element order in the output.
        /// </summary>
        private void Write8_GetRecordingsResponseItem(string n, string ns, Ion.Services.Web.OnVif.Common.GetRecordingsResponseItem o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.GetRecordingsResponseItem))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("GetRecordingsResponseItem", "http://www.onvif.org/ver10/schema");
            }
            // Extra attributes have to be written straight after the start tag, before any child
            // element is written.
            global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute a_0_0 = ((global::System.Xml.XmlAttribute)(a_0[ia]));
                    this.WriteXmlAttribute(((global::System.Xml.XmlNode)(a_0_0)), o);
                }
            }
            this.WriteElementString("RecordingToken", "http://www.onvif.org/ver10/schema", o.RecordingToken);
            // Configuration and Tracks are passed with isNullable false, so when either is null
            // its element is left out entirely rather than written as a nil element.
            this.Write3_RecordingConfiguration("Configuration", "http://www.onvif.org/ver10/schema", o.Configuration, false, false);
            this.Write7_GetTracksResponseList("Tracks", "http://www.onvif.org/ver10/schema", o.Tracks, false, false);
            // Extra elements from Any are copied as they are, in array order, after all the known
            // children.
            global::System.Xml.XmlElement[] a_9 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a_9 != null)) {
                for (int ia = 0; (ia < a_9.Length); ia = (ia + 1)) {
                    if (((a_9[ia] == null) 
                                || (a_9[ia] != null))) {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a_9[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_9[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        /// <summary>
        /// Writes the Tracks list: its extra attributes, then one Track element per entry. Unlike
        /// the item writers, it copies no extra child elements.
        /// </summary>
        private void Write7_GetTracksResponseList(string n, string ns, Ion.Services.Web.OnVif.Common.GetTracksResponseList o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.GetTracksResponseList))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("GetTracksResponseList", "http://www.onvif.org/ver10/schema");
            }
            global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute a_0_0 = ((global::System.Xml.XmlAttribute)(a_0[ia]));
                    this.WriteXmlAttribute(((global::System.Xml.XmlNode)(a_0_0)), o);
                }
            }
            // As with RecordingItem, a null or empty Track array yields an empty Tracks element,
            // and null entries are skipped.
            Ion.Services.Web.OnVif.Common.GetTracksResponseItem[] a_1 = ((Ion.Services.Web.OnVif.Common.GetTracksResponseItem[])(o.Track));
            if ((a_1 != null)) {
                for (int ia = 0; (ia < a_1.Length); ia = (ia + 1)) {
                    this.Write6_GetTracksResponseItem("Track", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.GetTracksResponseItem)(a_1[ia])), false, false);
                }
            }
            this.WriteEndElement(o);
        }
        /// <summary>
        /// Writes one track in this order: extra attributes, TrackToken, its Configuration, then
        /// extra elements.
        /// </summary>
        private void Write6_GetTracksResponseItem(string n, string ns, Ion.Services.Web.OnVif.Common.GetTracksResponseItem o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.GetTracksResponseItem))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("GetTracksResponseItem", "http://www.onvif.org/ver10/schema");
            }
            global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute a_0_0 = ((global::System.Xml.XmlAttribute)(a_0[ia]));
                    this.WriteXmlAttribute(((global::System.Xml.XmlNode)(a_0_0)), o);
                }
            }
            this.WriteElementString("TrackToken", "http://www.onvif.org/ver10/schema", o.TrackToken);
            this.Write5_TrackConfiguration("Configuration", "http://www.onvif.org/ver10/schema", o.Configuration, false, false);
            global::System.Xml.XmlElement[] a_7 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a_7 != null)) {
                for (int ia = 0; (ia < a_7.Length); ia = (ia + 1)) {
                    if (((a_7[ia] == null) 
                                || (a_7[ia] != null))) {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a_7[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_7[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        /// <summary>
        /// Writes a track configuration. TrackType is an enum, so it is converted to text through
        /// Write4_TrackType before being written as element content.
        /// </summary>
        private void Write5_TrackConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.TrackConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.TrackConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("TrackConfiguration", "http://www.onvif.org/ver10/schema");
            }
            global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute a_0_0 = ((global::System.Xml.XmlAttribute)(a_0[ia]));
                    this.WriteXmlAttribute(((global::System.Xml.XmlNode)(a_0_0)), o);
                }
            }
            // Write4_TrackType throws for an undefined enum value. The exception stops
            // serialization partway through, after the earlier elements of the document have
            // already been written.
            this.WriteElementString("TrackType", "http://www.onvif.org/ver10/schema", this.Write4_TrackType(o.TrackType));
            this.WriteElementString("Description", "http://www.onvif.org/ver10/schema", o.Description);
            global::System.Xml.XmlElement[] a_4 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a_4 != null)) {
                for (int ia = 0; (ia < a_4.Length); ia = (ia + 1)) {
                    if (((a_4[ia] == null) 
                                || (a_4[ia] != null))) {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a_4[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_4[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        /// <summary>
        /// Maps each of the four named TrackType members to its own name. For example,
        /// TrackType.Metadata gives "Metadata".
        /// </summary>
        private string Write4_TrackType(Ion.Services.Web.OnVif.Common.TrackType v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.TrackType.Video:
                    s = "Video";
                    break;
                case Ion.Services.Web.OnVif.Common.TrackType.Audio:
                    s = "Audio";
                    break;
                case Ion.Services.Web.OnVif.Common.TrackType.Metadata:
                    s = "Metadata";
                    break;
                case Ion.Services.Web.OnVif.Common.TrackType.Extended:
                    s = "Extended";
                    break;
                // Any other value reaches this branch, for example an integer cast to TrackType.
                // The exception message carries the numeric value formatted in the invariant
                // culture, so 7 appears as "7".
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.TrackType");
            }
            return s;
        }
        /// <summary>
        /// Writes a recording configuration in this order: Source, then Content and
        /// MaximumRetentionTime as plain strings, then extra elements.
        /// </summary>
        private void Write3_RecordingConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.RecordingConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.RecordingConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("RecordingConfiguration", "http://www.onvif.org/ver10/schema");
            }
            global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute a_0_0 = ((global::System.Xml.XmlAttribute)(a_0[ia]));
                    this.WriteXmlAttribute(((global::System.Xml.XmlNode)(a_0_0)), o);
                }
            }
            this.Write2_RecordingSourceInformation("Source", "http://www.onvif.org/ver10/schema", o.Source, false, false);
            this.WriteElementString("Content", "http://www.onvif.org/ver10/schema", o.Content);
            // MaximumRetentionTime is written as the string stored on the object, with no
            // conversion or checking here.
            this.WriteElementString("MaximumRetentionTime", "http://www.onvif.org/ver10/schema", o.MaximumRetentionTime);
            global::System.Xml.XmlElement[] a_3 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a_3 != null)) {
                for (int ia = 0; (ia < a_3.Length); ia = (ia + 1)) {
                    if (((a_3[ia] == null) 
                                || (a_3[ia] != null))) {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a_3[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_3[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        /// <summary>
        /// Writes the source description as five text children in a fixed order: SourceId, Name,
        /// Location, Description, Address, followed by extra elements. This is the innermost writer
        /// and calls no other element writer.
        /// </summary>
        private void Write2_RecordingSourceInformation(string n, string ns, Ion.Services.Web.OnVif.Common.RecordingSourceInformation o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.RecordingSourceInformation))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("RecordingSourceInformation", "http://www.onvif.org/ver10/schema");
            }
            global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute a_0_0 = ((global::System.Xml.XmlAttribute)(a_0[ia]));
                    this.WriteXmlAttribute(((global::System.Xml.XmlNode)(a_0_0)), o);
                }
            }
            this.WriteElementString("SourceId", "http://www.onvif.org/ver10/schema", o.SourceId);
            this.WriteElementString("Name", "http://www.onvif.org/ver10/schema", o.Name);
            this.WriteElementString("Location", "http://www.onvif.org/ver10/schema", o.Location);
            this.WriteElementString("Description", "http://www.onvif.org/ver10/schema", o.Description);
            this.WriteElementString("Address", "http://www.onvif.org/ver10/schema", o.Address);
            global::System.Xml.XmlElement[] a_5 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a_5 != null)) {
                for (int ia = 0; (ia < a_5.Length); ia = (ia + 1)) {
                    if (((a_5[ia] == null) 
                                || (a_5[ia] != null))) {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a_5[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_5[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        /// <summary>
        /// Registers no callbacks; the base writer class requires this method to be overridden.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
