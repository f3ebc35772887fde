/*
 * Serializes a GetMediaAttributesResponse object graph to XML on top of XmlSerializationWriter.
 * The public entry method starts the document, then either writes an empty root tag for null or
 * hands the response to a chain of private writers. Each writer opens one element, writes its
 * wildcard attributes, then its schema-defined children in fixed order, then any wildcard child
 * elements, and closes the element. Response elements use the search wsdl namespace, while
 * MediaAttributes and everything nested in it use the ver10 schema namespace. Enum fields become
 * text through small switch methods that throw for any value outside their listed cases.
 */
namespace Ion.Services.Web.OnVif.Search.Serializers.GetMediaAttributesResponse {
    using System.Xml.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using System.Globalization;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Services.Web.OnVif.Search;

    /// <summary>
    /// Each private writer gets its element name n and namespace ns from its caller. isNullable
    /// decides whether a null object becomes an xsi:nil tag or produces nothing. needType decides
    /// whether an xsi:type attribute is added and whether a subclass instance is accepted. Every
    /// call in this class passes false for both, so null objects are skipped and subclasses are
    /// rejected.
    /// </summary>
    public class XmlSerializationWriterGetMediaAttributesResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Takes an untyped object and casts it to GetMediaAttributesResponse, so an object of any
        /// unrelated type fails at the cast before anything but the document start is written.
        /// </summary>
        public void Write13_GetMediaAttributesResponse(object o) {
            // Starting the document before the null check means both branches produce a document
            // with exactly one root element.
            this.WriteStartDocument();
            
            if (o == null) {
                // A null response still yields a root element, empty and without an xsi:nil
                // attribute, rather than an empty document.
                this.WriteEmptyTag("GetMediaAttributesResponse", "http://www.onvif.org/ver10/search/wsdl");
                return;
            }

            // Marks the next element written as the document's top-level element before the root
            // is opened.
            this.TopLevelElement();
            // Both flags are false, so the root carries no xsi:type, and an instance of a class
            // derived from GetMediaAttributesResponse throws instead of being written.
            this.Write12_GetMediaAttributesResponse("GetMediaAttributesResponse", "http://www.onvif.org/ver10/search/wsdl", ((Ion.Services.Web.OnVif.Search.GetMediaAttributesResponse)o), false, false);
        }
        
        /// <summary>
        /// Writes the response element and one MediaAttributes child per array entry, in array
        /// order.
        /// </summary>
        private void Write12_GetMediaAttributesResponse(string n, string ns, Ion.Services.Web.OnVif.Search.GetMediaAttributesResponse o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) this.WriteNullTagLiteral(n, ns);
                return;
            }
            // The check compares exact runtime types, so a derived instance passes only when
            // needType is true and an xsi:type can identify it.
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Search.GetMediaAttributesResponse)) {
                throw CreateUnknownTypeException(o);
            }
            
            this.WriteStartElement(n, ns, o, false, null);
            
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver10/search/wsdl");

            // A null array writes no children. Each entry is passed with isNullable false, so null
            // entries vanish; for example, [a, null, b] yields two MediaAttributes elements.
            MediaAttributes[] a = ((MediaAttributes[])o.MediaAttributes);
            if (a != null) {
                for (int i = 0; i < a.Length; i++) {
                    this.Write11_MediaAttributes("MediaAttributes", "http://www.onvif.org/ver10/search/wsdl", ((MediaAttributes)a[i]), false, false);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Wildcard attributes must be written right after the start tag, because XmlWriter cannot
        /// add attributes once child content has begun; child elements then follow in a fixed
        /// order.
        /// </summary>
        private void Write11_MediaAttributes(string n, string ns, MediaAttributes o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) this.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(MediaAttributes)) {
                throw CreateUnknownTypeException(o);
            }            
            this.WriteStartElement(n, ns, o, false, null);
            
            if (needType) WriteXsiType("MediaAttributes", "http://www.onvif.org/ver10/schema");

            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.AnyAttr);
            if (a != null) {
                for (int i = 0; i < a.Length; i++) {
                    System.Xml.XmlAttribute ai = ((System.Xml.XmlAttribute)a[i]);
                    this.WriteXmlAttribute(ai, o);
                }
            }
            // RecordingToken is written as a plain string element, so its text is escaped as
            // needed.
            this.WriteElementString("RecordingToken", "http://www.onvif.org/ver10/schema", o.RecordingToken);
            // A null TrackAttributes array writes no elements, and null entries are skipped
            // because isNullable is false.
            TrackAttributes[] b = ((TrackAttributes[])o.TrackAttributes);
            if (b != null) {
                for (int i = 0; i < b.Length; i++) {
                    this.Write10_TrackAttributes("TrackAttributes", "http://www.onvif.org/ver10/schema", ((TrackAttributes)b[i]), false, false);
                }
            }
            // From and Until are written unconditionally. FromDateTime turns each DateTime into
            // xsd dateTime text, which holds no markup characters, so the raw write is sufficient.
            this.WriteElementStringRaw("From", "http://www.onvif.org/ver10/schema", FromDateTime(o.From));
            this.WriteElementStringRaw("Until", "http://www.onvif.org/ver10/schema", FromDateTime(o.Until));
            // Wildcard elements come last, after the schema-defined children. Each stored
            // XmlElement is passed whole with an empty name, so it keeps its own name and
            // namespace.
            System.Xml.XmlElement[] c = ((System.Xml.XmlElement[])o.Any);
            if (c != null) {
                for (int i = 0; i < c.Length; i++) {
                    if (c[i] != null || c[i] == null) {
                        this.WriteElementLiteral(c[i], "", null, false, true);
                    } else {
                        throw this.CreateInvalidAnyTypeException(c[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the five optional track children in schema order: TrackInformation,
        /// VideoAttributes, AudioAttributes, MetadataAttributes, then Extension. A child is omitted
        /// when its property is null, since isNullable is false in every call.
        /// </summary>
        private void Write10_TrackAttributes(string n, string ns, TrackAttributes o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) this.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(TrackAttributes)) {
                throw CreateUnknownTypeException(o);
            }
            
            this.WriteStartElement(n, ns, o, false, null);
            
            if (needType) WriteXsiType("TrackAttributes", "http://www.onvif.org/ver10/schema");

            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.AnyAttr);
            if (a != null) {
                for (int i = 0; i < a.Length; i++) {
                    System.Xml.XmlAttribute ai = ((System.Xml.XmlAttribute)a[i]);
                    this.WriteXmlAttribute(ai, o);
                }
            }
            // Reordering these calls changes the element order in the output, and readers that
            // validate sequence order depend on it.
            this.Write3_TrackInformation("TrackInformation", "http://www.onvif.org/ver10/schema", o.TrackInformation, false, false);
            this.Write5_VideoAttributes("VideoAttributes", "http://www.onvif.org/ver10/schema", o.VideoAttributes, false, false);
            this.Write7_AudioAttributes("AudioAttributes", "http://www.onvif.org/ver10/schema", o.AudioAttributes, false, false);
            this.Write8_MetadataAttributes("MetadataAttributes", "http://www.onvif.org/ver10/schema", o.MetadataAttributes, false, false);
            this.Write9_TrackAttributesExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// The extension element carries no attributes of its own, only wildcard child elements
        /// copied as they are.
        /// </summary>
        private void Write9_TrackAttributesExtension(string n, string ns, TrackAttributesExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) this.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(TrackAttributesExtension)) {
                throw CreateUnknownTypeException(o);
            }
            
            this.WriteStartElement(n, ns, o, false, null);
            
            if (needType) WriteXsiType("TrackAttributesExtension", "http://www.onvif.org/ver10/schema");

            System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])o.Any);
            if (a != null) {
                for (int i = 0; i < a.Length; i++) {
                    if (a[i] != null || a[i] == null) {
                        this.WriteElementLiteral(a[i], "", null, false, true);
                    } else {
                        throw this.CreateInvalidAnyTypeException(a[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the PtzSpaces list attribute and the wildcard attributes first, then three
        /// boolean flags, then wildcard elements.
        /// </summary>
        private void Write8_MetadataAttributes(string n, string ns, MetadataAttributes o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) this.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(MetadataAttributes)) {
                throw CreateUnknownTypeException(o);
            }
            
            this.WriteStartElement(n, ns, o, false, null);
            
            if (needType) WriteXsiType("MetadataAttributes", "http://www.onvif.org/ver10/schema");

            // The token array becomes one attribute with no namespace and space-separated values;
            // for example, ["a","b"] gives PtzSpaces="a b". A null array omits the attribute,
            // while an empty array writes PtzSpaces="".
            string[] a = ((string[])o.PtzSpaces);
            if (a != null) {
                this.Writer.WriteStartAttribute(null, "PtzSpaces", "");
                for (int i = 0; i < a.Length; i++) {
                    string ai = a[i];
                    // The separator goes before every item except the first, so the value has no
                    // leading or trailing space.
                    if (i != 0) {
                        this.Writer.WriteString(" ");
                    }
                    // WriteValue escapes each token as attribute text.
                    this.WriteValue(ai);
                }
                this.Writer.WriteEndAttribute();
            }
            System.Xml.XmlAttribute[] b = ((System.Xml.XmlAttribute[])o.AnyAttr);
            if (b != null) {
                for (int i = 0; i < b.Length; i++) {
                    System.Xml.XmlAttribute bi = ((System.Xml.XmlAttribute)b[i]);
                    this.WriteXmlAttribute(bi, o);
                }
            }
            // The three flags are always written, as "true" or "false" in XmlConvert's form.
            this.WriteElementStringRaw("CanContainPTZ", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.CanContainPTZ));
            this.WriteElementStringRaw("CanContainAnalytics", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.CanContainAnalytics));
            this.WriteElementStringRaw("CanContainNotifications", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.CanContainNotifications));
            System.Xml.XmlElement[] c = ((System.Xml.XmlElement[])o.Any);
            if (c != null) {
                for (int i = 0; i < c.Length; i++) {
                    if (c[i] != null || c[i] == null) {
                        this.WriteElementLiteral(c[i], "", null, false, true);
                    } else {
                        throw this.CreateInvalidAnyTypeException(c[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the optional Bitrate, then Encoding and Samplerate, and finally wildcard
        /// elements.
        /// </summary>
        private void Write7_AudioAttributes(string n, string ns, AudioAttributes o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) this.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(AudioAttributes)) {
                throw CreateUnknownTypeException(o);
            }
            
            this.WriteStartElement(n, ns, o, false, null);
            
            if (needType) WriteXsiType("AudioAttributes", "http://www.onvif.org/ver10/schema");

            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.AnyAttr);
            if (a != null) {
                for (int i = 0; i < a.Length; i++) {
                    System.Xml.XmlAttribute ai = ((System.Xml.XmlAttribute)a[i]);
                    this.WriteXmlAttribute(ai, o);
                }
            }
            // Bitrate appears only when BitrateSpecified is true, so a false flag hides whatever
            // value Bitrate holds.
            if (o.BitrateSpecified) {
                this.WriteElementStringRaw("Bitrate", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Bitrate));
            }
            // The enum text is computed while the element is already open, so an unlisted encoding
            // throws with AudioAttributes left partly written.
            this.WriteElementString("Encoding", "http://www.onvif.org/ver10/schema", this.Write6_AudioEncoding(o.Encoding));
            this.WriteElementStringRaw("Samplerate", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Samplerate));
            System.Xml.XmlElement[] b = ((System.Xml.XmlElement[])o.Any);
            if (b != null) {
                for (int i = 0; i < b.Length; i++) {
                    if (b[i] != null || b[i] == null) {
                        this.WriteElementLiteral(b[i], "", null, false, true);
                    } else {
                        throw this.CreateInvalidAnyTypeException(b[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps each of the three listed members to its name; for example, AudioEncoding.AAC gives
        /// "AAC". Any other value, such as an integer cast to the enum, throws with the numeric
        /// value in invariant-culture form and the enum's full type name.
        /// </summary>
        private string Write6_AudioEncoding(AudioEncoding v) {
            string s = null;
            switch (v) {
                case AudioEncoding.G711: s = @"G711"; break;
                case AudioEncoding.G726: s = @"G726"; break;
                case AudioEncoding.AAC: s = @"AAC"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.AudioEncoding");
            }
            return s;
        }
        
        /// <summary>
        /// Writes the optional Bitrate, then Width, Height, Encoding and Framerate unconditionally,
        /// and finally wildcard elements.
        /// </summary>
        private void Write5_VideoAttributes(string n, string ns, VideoAttributes o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) this.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(VideoAttributes)) {
                throw CreateUnknownTypeException(o);
            }            
            this.WriteStartElement(n, ns, o, false, null);
            
            if (needType) WriteXsiType("VideoAttributes", "http://www.onvif.org/ver10/schema");

            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.AnyAttr);
            if (a != null) {
                for (int i = 0; i < a.Length; i++) {
                    System.Xml.XmlAttribute ai = ((System.Xml.XmlAttribute)a[i]);
                    this.WriteXmlAttribute(ai, o);
                }
            }
            // As with audio, the Bitrate element is emitted only when its Specified flag is set.
            if (o.BitrateSpecified) {
                this.WriteElementStringRaw("Bitrate", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Bitrate));
            }
            this.WriteElementStringRaw("Width", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Width));
            this.WriteElementStringRaw("Height", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Height));
            this.WriteElementString("Encoding", "http://www.onvif.org/ver10/schema", this.Write4_VideoEncoding(o.Encoding));
            // Framerate is converted to float before formatting, so the text follows XmlConvert's
            // float formatting of that value.
            this.WriteElementStringRaw("Framerate", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.Framerate));
            System.Xml.XmlElement[] b = ((System.Xml.XmlElement[])o.Any);
            if (b != null) {
                for (int i = 0; i < b.Length; i++) {
                    if (b[i] != null || b[i] == null) {
                        this.WriteElementLiteral(b[i], "", null, false, true);
                    } else {
                        throw this.CreateInvalidAnyTypeException(b[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps JPEG, MPEG4 and H264 to their names; any other numeric value throws with the value
        /// and the full enum type name.
        /// </summary>
        private string Write4_VideoEncoding(VideoEncoding v) {
            string s = null;
            switch (v) {
                case VideoEncoding.JPEG: s = @"JPEG"; break;
                case VideoEncoding.MPEG4: s = @"MPEG4"; break;
                case VideoEncoding.H264: s = @"H264"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.VideoEncoding");
            }
            return s;
        }

        /// <summary>
        /// Writes the track's token, type, description and data time range, followed by wildcard
        /// elements.
        /// </summary>
        private void Write3_TrackInformation(string n, string ns, TrackInformation o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) this.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(TrackInformation)) {
                throw CreateUnknownTypeException(o);
            }
            
            this.WriteStartElement(n, ns, o, false, null);
            
            if (needType) WriteXsiType("TrackInformation", "http://www.onvif.org/ver10/schema");

            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.AnyAttr);
            if (a != null) {
                for (int i = 0; i < a.Length; i++) {
                    System.Xml.XmlAttribute ai = ((System.Xml.XmlAttribute)a[i]);
                    this.WriteXmlAttribute(ai, o);
                }
            }
            // TrackToken and Description are plain string elements, escaped as needed.
            this.WriteElementString("TrackToken", "http://www.onvif.org/ver10/schema", o.TrackToken);
            // TrackType goes through Write1_TrackType, so an unlisted value throws while
            // TrackInformation is open.
            this.WriteElementString("TrackType", "http://www.onvif.org/ver10/schema", this.Write1_TrackType(o.TrackType));
            this.WriteElementString("Description", "http://www.onvif.org/ver10/schema", o.Description);
            // DataFrom and DataTo are always written, using the same dateTime conversion as From
            // and Until.
            this.WriteElementStringRaw("DataFrom", "http://www.onvif.org/ver10/schema", FromDateTime(o.DataFrom));
            this.WriteElementStringRaw("DataTo", "http://www.onvif.org/ver10/schema", FromDateTime(o.DataTo));
            System.Xml.XmlElement[] b = ((System.Xml.XmlElement[])o.Any);
            if (b != null) {
                for (int i = 0; i < b.Length; i++) {
                    if (b[i] != null || b[i] == null) {
                        this.WriteElementLiteral(b[i], "", null, false, true);
                    } else {
                        throw this.CreateInvalidAnyTypeException(b[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps each of the four listed track types to its name; for example, TrackType.Metadata
        /// gives "Metadata". Other values throw with the invariant-culture number and the enum's
        /// full type name.
        /// </summary>
        private string Write1_TrackType(TrackType v) {
            string s = null;
            switch (v) {
                case TrackType.Video: s = @"Video"; break;
                case TrackType.Audio: s = @"Audio"; break;
                case TrackType.Metadata: s = @"Metadata"; break;
                case TrackType.Extended: s = @"Extended"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.TrackType");
            }
            return s;
        }

        /// <summary>
        /// A required override of the base class that registers no callbacks, since every type in
        /// this graph is written by a direct method call.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
