/*
 * Serializes a GetRecordingInformationResponse, or a standalone RecordingInformation, into XML
 * through the XmlSerializationWriter base class. Write8_Item and WriteRI_Item are the public entry
 * points: each starts the document, marks a top-level element and passes the object to a private
 * writer. The writers then nest: the response writes its RecordingInformation, which writes one
 * Source and a Track element per track, and each of those writes its own children. Enum fields
 * become element text through the two switch-based converters, and any extension attributes and
 * elements held in AnyAttr and Any are copied through unchanged.
 */
namespace Ion.Services.Web.OnVif.Search.Serializers.GetRecordingInformationResponse {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterGetRecordingInformationResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null response still produces a document: a single empty
        /// GetRecordingInformationResponse element in the search wsdl namespace. A non-null
        /// response goes to Write7_Item as non-nullable and without xsi:type, so any subclass of
        /// the response type throws.
        /// </summary>
        public void Write8_Item(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetRecordingInformationResponse", "http://www.onvif.org/ver10/search/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write7_Item("GetRecordingInformationResponse", "http://www.onvif.org/ver10/search/wsdl", ((Ion.Services.Web.OnVif.Search.GetRecordingInformationResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Writes RecordingInformation as the root in the ver10/schema namespace, while inside a
        /// response it is written in the search wsdl namespace. A null argument is not checked
        /// here; because isNullable is false, Write6 returns without writing an element.
        /// </summary>
        public void WriteRI_Item(object o) {
            this.WriteStartDocument();
            this.TopLevelElement();
            this.Write6_RecordingInformation("RecordingInformation", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.RecordingInformation)(o)), false, false);
        }
        
        /// <summary>
        /// The writers share one pattern. A null object writes xsi:nil only when isNullable is true
        /// and otherwise writes nothing. When needType is false, the runtime type must match
        /// exactly, and a derived type throws an unknown-type exception.
        /// </summary>
        private void Write7_Item(string n, string ns, Ion.Services.Web.OnVif.Search.GetRecordingInformationResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Search.GetRecordingInformationResponse)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/search/wsdl");
            }
            // Only this child goes through a typed writer, and it is passed as non-nullable, so a
            // null RecordingInformation leaves the response element empty.
            this.Write6_RecordingInformation("RecordingInformation", "http://www.onvif.org/ver10/search/wsdl", o.RecordingInformation, false, false);
            this.WriteEndElement(o);
        }
        
        private void Write6_RecordingInformation(string n, string ns, Ion.Services.Web.OnVif.Common.RecordingInformation o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.RecordingInformation)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("RecordingInformation", "http://www.onvif.org/ver10/schema");
            }
            // Extension attributes must be written while the start tag is still open, so this loop
            // has to stay before the first child element.
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute ai = a[ia];
                    this.WriteXmlAttribute(ai, o);
                }
            }
            // Children are written in a fixed order that the reader expects. When the value is
            // null, WriteElementString writes nothing, so a null RecordingToken or Content simply
            // leaves that element out.
            this.WriteElementString("RecordingToken", "http://www.onvif.org/ver10/schema", o.RecordingToken);
            this.Write2_RecordingSourceInformation("Source", "http://www.onvif.org/ver10/schema", o.Source, false, false);
            // The two recording times are optional and appear only when their Specified flag is
            // set. With the flag false, the DateTime value is ignored even if it holds a time.
            if ((o.EarliestRecordingSpecified == true)) {
                this.WriteElementStringRaw("EarliestRecording", "http://www.onvif.org/ver10/schema", FromDateTime(o.EarliestRecording));
            }
            if ((o.LatestRecordingSpecified == true)) {
                this.WriteElementStringRaw("LatestRecording", "http://www.onvif.org/ver10/schema", FromDateTime(o.LatestRecording));
            }
            this.WriteElementString("Content", "http://www.onvif.org/ver10/schema", o.Content);
            // Each array entry becomes a separate Track element at this level, with no wrapping
            // element. Null entries write nothing because Write4 receives isNullable false, so an
            // array of three holding one null produces two Track elements.
            Ion.Services.Web.OnVif.Common.TrackInformation[] b = o.Track;
            if ((b != null)) {
                for (int ib = 0; (ib < b.Length); ib = (ib + 1)) {
                    this.Write4_TrackInformation("Track", "http://www.onvif.org/ver10/schema", b[ib], false, false);
                }
            }
            // The status is converted before the element is written, so an undefined enum value
            // throws here and leaves this element unwritten.
            this.WriteElementString("RecordingStatus", "http://www.onvif.org/ver10/schema", this.Write5_RecordingStatus(o.RecordingStatus));
            // Extension elements come last, after every known child. Passing an empty name and
            // null namespace makes each node keep its own name, and the last argument marks it as
            // wildcard content.
            System.Xml.XmlElement[] c = o.Any;
            if ((c != null)) {
                for (int ic = 0; (ic < c.Length); ic = (ic + 1)) {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(c[ic])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps each defined status to text identical to its member name. Any other numeric value
        /// throws, and the message carries the number in invariant culture; for example, a status
        /// cast from 42 reports "42" along with the enum's type name.
        /// </summary>
        private string Write5_RecordingStatus(Ion.Services.Web.OnVif.Common.RecordingStatus v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.RecordingStatus.Initiated:
                    s = "Initiated";
                    break;
                case Ion.Services.Web.OnVif.Common.RecordingStatus.Recording:
                    s = "Recording";
                    break;
                case Ion.Services.Web.OnVif.Common.RecordingStatus.Stopped:
                    s = "Stopped";
                    break;
                case Ion.Services.Web.OnVif.Common.RecordingStatus.Removing:
                    s = "Removing";
                    break;
                case Ion.Services.Web.OnVif.Common.RecordingStatus.Removed:
                    s = "Removed";
                    break;
                case Ion.Services.Web.OnVif.Common.RecordingStatus.Unknown:
                    s = "Unknown";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.RecordingStatus");
            }
            return s;
        }
        
        /// <summary>
        /// Unlike the recording times, DataFrom and DataTo have no Specified flag, so they are
        /// written for every track.
        /// </summary>
        private void Write4_TrackInformation(string n, string ns, Ion.Services.Web.OnVif.Common.TrackInformation o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.TrackInformation)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("TrackInformation", "http://www.onvif.org/ver10/schema");
            }
            // As with RecordingInformation, attributes go before any child element while the start
            // tag is still open.
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute ai = a[ia];
                    this.WriteXmlAttribute(ai, o);
                }
            }
            this.WriteElementString("TrackToken", "http://www.onvif.org/ver10/schema", o.TrackToken);
            // TrackType goes through Write3_TrackType, so an undefined value throws partway
            // through the track and leaves its element unfinished.
            this.WriteElementString("TrackType", "http://www.onvif.org/ver10/schema", this.Write3_TrackType(o.TrackType));
            this.WriteElementString("Description", "http://www.onvif.org/ver10/schema", o.Description);
            this.WriteElementStringRaw("DataFrom", "http://www.onvif.org/ver10/schema", FromDateTime(o.DataFrom));
            this.WriteElementStringRaw("DataTo", "http://www.onvif.org/ver10/schema", FromDateTime(o.DataTo));
            // Wildcard children follow DataTo, so unknown content always comes after the known
            // fields.
            System.Xml.XmlElement[] b = o.Any;
            if ((b != null)) {
                for (int ib = 0; (ib < b.Length); ib = (ib + 1)) {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(b[ib])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Converts the four defined track kinds to their member names. An out-of-range value
        /// throws, using the same invariant-culture number format as Write5_RecordingStatus.
        /// </summary>
        private string Write3_TrackType(Ion.Services.Web.OnVif.Common.TrackType v) {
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
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.TrackType");
            }
            return s;
        }
        
        /// <summary>
        /// Source is written with isNullable false, so a null Source leaves the element out of
        /// RecordingInformation instead of writing xsi:nil.
        /// </summary>
        private void Write2_RecordingSourceInformation(string n, string ns, Ion.Services.Web.OnVif.Common.RecordingSourceInformation o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.RecordingSourceInformation)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("RecordingSourceInformation", "http://www.onvif.org/ver10/schema");
            }
            // Any extension attributes are copied onto the Source start tag before its first
            // child.
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute ai = a[ia];
                    this.WriteXmlAttribute(ai, o);
                }
            }
            // The five string fields follow in this order, and any that are null are left out, so
            // a source holding only SourceId writes one child.
            this.WriteElementString("SourceId", "http://www.onvif.org/ver10/schema", o.SourceId);
            this.WriteElementString("Name", "http://www.onvif.org/ver10/schema", o.Name);
            this.WriteElementString("Location", "http://www.onvif.org/ver10/schema", o.Location);
            this.WriteElementString("Description", "http://www.onvif.org/ver10/schema", o.Description);
            this.WriteElementString("Address", "http://www.onvif.org/ver10/schema", o.Address);
            // Extension elements follow Address and keep their own names and namespaces.
            System.Xml.XmlElement[] b = o.Any;
            if ((b != null)) {
                for (int ib = 0; (ib < b.Length); ib = (ib + 1)) {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(b[ib])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Registers no callbacks. Every type this writer handles is written directly by one of the
        /// methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
