/*
 * Reads an ONVIF search-service GetRecordingSearchResultsResponse from XML into the
 * Ion.Services.Web.OnVif object model, and exposes that reader, paired with a writer, through the
 * XmlSerializer plumbing. Deserialization enters at Read10_Item, which checks the root element and
 * then descends Read9 → Read8 → Read7 → Read5 and Read3. Along the way, Read6, Read4 and Read1
 * turn element text into enum values. Every Read method compares names against strings that
 * InitIDs adds to the reader's NameTable, so InitIDs must run before any Read call.
 * GetRecordingSearchResultsResponseSerializer routes Serialize and Deserialize to the writer and
 * this reader, and XmlSerializerContract maps the response type to those methods and to that
 * serializer.
 */
namespace Ion.Services.Web.OnVif.Search.Serializers.GetRecordingSearchResultsResponse {
    using Ion.Services.Web.OnVif.Common;
    using System.Xml.Serialization;

    /// <summary>
    /// Parses the response top-down, with one method per XML type. Each method builds its object,
    /// handles the attributes, then loops over child elements until the matching end tag. The
    /// reader must sit on the element's start tag when a method is called, and it is left just past
    /// that element's end tag.
    /// </summary>
    public class XmlSerializationReaderGetRecordingSearchResultsResponse : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Each idN field holds a name or namespace string returned by the reader's NameTable in
        /// InitIDs. XmlReader hands out atomized names from that same table, so the Read methods
        /// can test equality by reference with the (object) casts instead of comparing characters.
        /// </summary>
        private string id9_RecordingToken;
        private string id25_Location;
        private string id21_DataTo;
        private string id18_TrackType;
        private string id17_TrackToken;
        private string id11_EarliestRecording;
        private string id15_RecordingStatus;
        private string id6_Item;
        private string id14_Track;
        private string id5_FindRecordingResultList;
        private string id8_RecordingInformation;
        private string id2_Item;
        private string id7_SearchState;
        private string id26_Address;
        private string id16_TrackInformation;
        private string id20_DataFrom;
        private string id12_LatestRecording;
        private string id23_SourceId;
        private string id4_ResultList;
        private string id19_Description;
        private string id22_RecordingSourceInformation;
        private string id3_Item;
        private string id1_Item;
        private string id13_Content;
        private string id10_Source;
        private string id24_Name;

        public object Read10_Item() {
            object o = null;
            // MoveToContent skips the declaration, whitespace and comments, so the check below
            // sees the first real node.
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                // The root must have local name id1_Item in namespace id2_Item; any other root
                // element throws from CreateUnknownNodeException.
                if (((object) Reader.LocalName == (object)id1_Item) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                    // Passing isNullable false means xsi:nil is not honoured on the root;
                    // checkType true makes Read9 validate any xsi:type present.
                    o = Read9_Item(false, true);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // With no element at this point, for example on empty input, the node goes to
                // UnknownNode and null is returned.
                UnknownNode(null, @"http://www.onvif.org/ver10/search/wsdl:GetRecordingSearchResultsResponse");
            }
            return (object)o;
        }

        /// <summary>
        /// Builds the response wrapper, whose only known child is ResultList. That child is in the
        /// wsdl namespace id2_Item, not the schema namespace id6_Item used by everything below it.
        /// </summary>
        private Ion.Services.Web.OnVif.Search.GetRecordingSearchResultsResponse Read9_Item(bool isNullable, bool checkType) {
            // When checkType is set, an explicit xsi:type must name exactly the expected type and
            // namespace or CreateUnknownTypeException is thrown; an absent xsi:type is accepted.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType && !(xsiType == null)) {
                if (((object) xsiType.Name != (object)id3_Item) || ((object) xsiType.Namespace != (object)id2_Item))
                    throw CreateUnknownTypeException(xsiType);
            }
            // A nil element yields null only when the caller passed isNullable; otherwise isNull
            // stays false and an object is always built.
            if (isNull) return null;
            Ion.Services.Web.OnVif.Search.GetRecordingSearchResultsResponse o = new Ion.Services.Web.OnVif.Search.GetRecordingSearchResultsResponse();
            // paramsRead[0] records that ResultList was taken, so a second ResultList element
            // fails the test below and goes to UnknownNode instead of overwriting the first.
            bool[] paramsRead = new bool[1];
            // Attributes other than namespace declarations have no property on this type, so each
            // one is reported through UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            // MoveToElement returns from the attributes to the start tag, so IsEmptyElement and
            // ReadStartElement see the element itself.
            Reader.MoveToElement();
            // For a self-closing response element, the object is returned with ResultList left
            // null; Skip consumes the tag so the caller continues after it.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // The loop ends at the matching end tag, or at None when the input runs out, so
            // truncated XML stops the loop instead of running past the document.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (((!paramsRead[0]) && ((object) Reader.LocalName == (object)id4_ResultList)) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                        o.ResultList = Read8_FindRecordingResultList(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/search/wsdl:ResultList");
                    }
                }
                else {
                    // Text, comments and other non-element children are also handed to
                    // UnknownNode.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/search/wsdl:ResultList");
                }
                Reader.MoveToContent();
                // CheckReaderCount lets the base class notice a pass that did not advance the
                // reader and fail, rather than looping forever.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the end tag so the caller's loop resumes at the next sibling.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads the result list: at most one SearchState plus any number of RecordingInformation
        /// elements, all in the schema namespace id6_Item.
        /// </summary>
        private FindRecordingResultList Read8_FindRecordingResultList(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType && !(xsiType == null)) {
                if (((object) xsiType.Name != (object)id5_FindRecordingResultList) || ((object) xsiType.Namespace != (object)id6_Item))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            FindRecordingResultList o = new FindRecordingResultList();
            // a_3 is a growable buffer and ca_3 the count of filled slots; the buffer can be
            // longer than ca_3 until ShrinkArray trims it to size.
            RecordingInformation[] a_3 = null;
            int ca_3 = 0;

            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                // An empty element read nothing, so ShrinkArray with isNullable true leaves
                // RecordingInformation null rather than an empty array.
                o.RecordingInformation = (RecordingInformation[])ShrinkArray(a_3, ca_3, typeof(RecordingInformation), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (((!paramsRead[0]) && ((object) Reader.LocalName == (object)id7_SearchState)) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        // ReadElementString takes the element's text and moves past it;
                        // Read1_SearchState throws for text outside its four names.
                        o.SearchState = Read1_SearchState(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((object) Reader.LocalName == (object)id8_RecordingInformation) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        // EnsureArrayIndex returns a buffer with room at index ca_3, growing it
                        // when full. With three RecordingInformation children, ca_3 ends at 3 and
                        // ShrinkArray below yields an array of exactly 3.
                        a_3 = (RecordingInformation[])EnsureArrayIndex(a_3, ca_3, typeof(RecordingInformation));
                        a_3[ca_3++] = Read7_RecordingInformation(false, true);
                    }
                    else {
                        // Unlike the deeper types, this level keeps no unexpected element; it is
                        // reported through UnknownNode and dropped.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:SearchState, http://www.onvif.org/ver10/schema:RecordingInformation");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:SearchState, http://www.onvif.org/ver10/schema:RecordingInformation");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // After the loop, the buffer is trimmed to ca_3 items before ReadEndElement consumes
            // the end tag.
            o.RecordingInformation = (RecordingInformation[])ShrinkArray(a_3, ca_3, typeof(RecordingInformation), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one RecordingInformation. Known children fill typed properties, while unmatched
        /// child elements are kept as XmlElement in Any and every non-xmlns attribute as
        /// XmlAttribute in AnyAttr, so extension content survives the round trip.
        /// </summary>
        private RecordingInformation Read7_RecordingInformation(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType && !(xsiType == null)) {
                if (((object) xsiType.Name != (object)id8_RecordingInformation) || ((object) xsiType.Namespace != (object)id6_Item))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            RecordingInformation o = new RecordingInformation();
            // Three buffer/count pairs follow: a_6/ca_6 for Track, a_9/ca_9 for Any elements, and
            // a_10/ca_10 for AnyAttr attributes.
            TrackInformation[] a_6 = null;
            int ca_6 = 0;

            System.Xml.XmlElement[] a_9 = null;
            int ca_9 = 0;

            System.Xml.XmlAttribute[] a_10 = null;
            int ca_10 = 0;

            // Slots 0 to 4 and slot 6 mark the single-valued children; Track has no slot because
            // it repeats.
            bool[] paramsRead = new bool[9];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode turns the current attribute into an XmlAttribute, which
                    // passes through ParseWsdlArrayType before it is appended to a_10.
                    System.Xml.XmlAttribute anyAttr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(anyAttr);
                    a_10 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_10, ca_10, typeof(System.Xml.XmlAttribute)); a_10[ca_10++] = anyAttr;
                }
            }
            // The properties are assigned from the buffers here and again on both return paths, so
            // whichever exit is taken, they reflect everything read up to that point.
            o.Track = (TrackInformation[])ShrinkArray(a_6, ca_6, typeof(TrackInformation), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_10, ca_10, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // A self-closing RecordingInformation returns with only AnyAttr possibly filled; the
            // typed properties stay at their defaults.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Track = (TrackInformation[])ShrinkArray(a_6, ca_6, typeof(TrackInformation), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_10, ca_10, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Each single-valued branch requires its flag to be unset. A repeated
                    // RecordingToken therefore misses this branch, falls through to the last else
                    // and is stored in Any as an XmlElement.
                    if (((!paramsRead[0]) && ((object) Reader.LocalName == (object)id9_RecordingToken)) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.RecordingToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1]) && ((object) Reader.LocalName == (object)id10_Source)) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        // Read3 consumes the whole Source subtree, so the loop resumes after
                        // Source's end tag.
                        o.Source = Read3_RecordingSourceInformation(false, true);
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[2]) && ((object) Reader.LocalName == (object)id11_EarliestRecording)) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        // The Specified flag records that the optional element was present,
                        // letting users of the object tell a sent value from the DateTime default.
                        o.EarliestRecordingSpecified = true;
                        // ToDateTime parses the xsd:dateTime text; text it cannot parse throws and
                        // aborts the whole deserialization.
                        o.EarliestRecording = ToDateTime(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (((!paramsRead[3]) && ((object) Reader.LocalName == (object)id12_LatestRecording)) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.LatestRecordingSpecified = true;
                        o.LatestRecording = ToDateTime(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if (((!paramsRead[4]) && ((object) Reader.LocalName == (object)id13_Content)) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.Content = Reader.ReadElementString();
                        paramsRead[4] = true;
                    }
                    else if (((object) Reader.LocalName == (object)id14_Track) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        a_6 = (TrackInformation[])EnsureArrayIndex(a_6, ca_6, typeof(TrackInformation));
                        a_6[ca_6++] = Read5_TrackInformation(false, true);
                    }
                    else if (((!paramsRead[6]) && ((object) Reader.LocalName == (object)id15_RecordingStatus)) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        // RecordingStatus text must match one of Read6's six names exactly, or an
                        // exception is thrown.
                        o.RecordingStatus = Read6_RecordingStatus(Reader.ReadElementString());
                        paramsRead[6] = true;
                    }
                    else {
                        // Any other element, including a repeated single-valued one or one from
                        // another namespace, is read whole by ReadXmlNode into Any rather than
                        // reported to UnknownNode.
                        a_9 = (System.Xml.XmlElement[])EnsureArrayIndex(a_9, ca_9, typeof(System.Xml.XmlElement)); a_9[ca_9++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    // Only non-element nodes, such as stray text, reach UnknownNode here.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:RecordingToken, http://www.onvif.org/ver10/schema:Source, http://www.onvif.org/ver10/schema:EarliestRecording, http://www.onvif.org/ver10/schema:LatestRecording, http://www.onvif.org/ver10/schema:Content, http://www.onvif.org/ver10/schema:Track, http://www.onvif.org/ver10/schema:RecordingStatus");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // With, say, two Track children and no extension content, Track ends with length 2
            // while Any and AnyAttr stay null.
            o.Track = (TrackInformation[])ShrinkArray(a_6, ca_6, typeof(TrackInformation), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_10, ca_10, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Maps RecordingStatus text to the enum by exact, case-sensitive match. "Unknown" is
        /// itself a valid value, while any unlisted string such as "recording" throws from
        /// CreateUnknownConstantException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RecordingStatus Read6_RecordingStatus(string s) {
            switch (s) {
                case @"Initiated": return Ion.Services.Web.OnVif.Common.RecordingStatus.Initiated;
                case @"Recording": return Ion.Services.Web.OnVif.Common.RecordingStatus.Recording;
                case @"Stopped": return Ion.Services.Web.OnVif.Common.RecordingStatus.Stopped;
                case @"Removing": return Ion.Services.Web.OnVif.Common.RecordingStatus.Removing;
                case @"Removed": return Ion.Services.Web.OnVif.Common.RecordingStatus.Removed;
                case @"Unknown": return Ion.Services.Web.OnVif.Common.RecordingStatus.Unknown;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.RecordingStatus));
            }
        }

        /// <summary>
        /// Reads one TrackInformation with the same pattern as Read7: single-valued TrackToken,
        /// TrackType, Description, DataFrom and DataTo, with unmatched elements collected into Any
        /// and attributes into AnyAttr.
        /// </summary>
        private TrackInformation Read5_TrackInformation(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType && !(xsiType == null)) {
                if (((object) xsiType.Name != (object)id16_TrackInformation) || ((object) xsiType.Namespace != (object)id6_Item))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            TrackInformation o = new TrackInformation();
            System.Xml.XmlElement[] a_4 = null;
            int ca_4 = 0;

            System.Xml.XmlAttribute[] a_6 = null;
            int ca_6 = 0;

            // Slots 0 to 4 are the ones tested below, one per single-valued child.
            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute anyAttr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(anyAttr);
                    a_6 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_6, ca_6, typeof(System.Xml.XmlAttribute)); a_6[ca_6++] = anyAttr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (((!paramsRead[0]) && ((object) Reader.LocalName == (object)id17_TrackToken)) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.TrackToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1]) && ((object) Reader.LocalName == (object)id18_TrackType)) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        // TrackType text goes through Read4, which rejects anything but its four
                        // names.
                        o.TrackType = Read4_TrackType(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[2]) && ((object) Reader.LocalName == (object)id19_Description)) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.Description = Reader.ReadElementString();
                        paramsRead[2] = true;
                    }
                    else if (((!paramsRead[3]) && ((object) Reader.LocalName == (object)id20_DataFrom)) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        // No Specified flag is set for DataFrom or DataTo, so an absent element
                        // leaves the property at its DateTime default with nothing to mark it
                        // missing.
                        o.DataFrom = ToDateTime(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if (((!paramsRead[4]) && ((object) Reader.LocalName == (object)id21_DataTo)) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.DataTo = ToDateTime(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else {
                        // A second DataTo, for instance, lands here and is kept in Any instead of
                        // replacing the first value.
                        a_4 = (System.Xml.XmlElement[])EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlElement)); a_4[ca_4++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:TrackToken, http://www.onvif.org/ver10/schema:TrackType, http://www.onvif.org/ver10/schema:Description, http://www.onvif.org/ver10/schema:DataFrom, http://www.onvif.org/ver10/schema:DataTo");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Exact, case-sensitive map from TrackType text to the enum; unlisted text such as "video"
        /// throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.TrackType Read4_TrackType(string s) {
            switch (s) {
                case @"Video": return Ion.Services.Web.OnVif.Common.TrackType.Video;
                case @"Audio": return Ion.Services.Web.OnVif.Common.TrackType.Audio;
                case @"Metadata": return Ion.Services.Web.OnVif.Common.TrackType.Metadata;
                case @"Extended": return Ion.Services.Web.OnVif.Common.TrackType.Extended;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.TrackType));
            }
        }

        /// <summary>
        /// Reads the Source element of a recording with the same buffering pattern as Read5;
        /// SourceId, Name, Location, Description and Address are single-valued children.
        /// </summary>
        private RecordingSourceInformation Read3_RecordingSourceInformation(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType && !(xsiType == null)) {
                if (((object) xsiType.Name != (object)id22_RecordingSourceInformation) || ((object) xsiType.Namespace != (object)id6_Item))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            RecordingSourceInformation o = new RecordingSourceInformation();
            System.Xml.XmlElement[] a_4 = null;
            int ca_4 = 0;

            System.Xml.XmlAttribute[] a_6 = null;
            int ca_6 = 0;

            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute anyAttr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(anyAttr);
                    a_6 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_6, ca_6, typeof(System.Xml.XmlAttribute)); a_6[ca_6++] = anyAttr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (((!paramsRead[0]) && ((object) Reader.LocalName == (object)id23_SourceId)) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        // Only SourceId and Address are passed through CollapseWhitespace; Name,
                        // Location and Description keep their text exactly as ReadElementString
                        // returns it.
                        o.SourceId = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1]) && ((object) Reader.LocalName == (object)id24_Name)) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.Name = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[2]) && ((object) Reader.LocalName == (object)id25_Location)) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.Location = Reader.ReadElementString();
                        paramsRead[2] = true;
                    }
                    else if (((!paramsRead[3]) && ((object) Reader.LocalName == (object)id19_Description)) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.Description = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if (((!paramsRead[4]) && ((object) Reader.LocalName == (object)id26_Address)) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else {
                        a_4 = (System.Xml.XmlElement[])EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlElement)); a_4[ca_4++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:SourceId, http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:Location, http://www.onvif.org/ver10/schema:Description, http://www.onvif.org/ver10/schema:Address");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Maps SearchState text to the enum by exact match, so "completed" throws while "Unknown"
        /// is accepted as a real value.
        /// </summary>
        private SearchState Read1_SearchState(string s) {
            switch (s) {
                case @"Queued": return SearchState.Queued;
                case @"Searching": return SearchState.Searching;
                case @"Completed": return SearchState.Completed;
                case @"Unknown": return SearchState.Unknown;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.SearchState));
            }
        }

        /// <summary>
        /// No type callbacks are registered; every type is read through the direct method calls
        /// above.
        /// </summary>
        protected override void InitCallbacks() {
        }

        /// <summary>
        /// Adds every name and namespace the Read methods compare against to the reader's NameTable
        /// and keeps the returned instances; the base class calls this when it is given a reader,
        /// before any Read method. A name compared in a Read method but not added here would leave
        /// its field null, so that element would never match.
        /// </summary>
        protected override void InitIDs() {
            id9_RecordingToken = Reader.NameTable.Add(@"RecordingToken");
            id25_Location = Reader.NameTable.Add(@"Location");
            id21_DataTo = Reader.NameTable.Add(@"DataTo");
            id18_TrackType = Reader.NameTable.Add(@"TrackType");
            id17_TrackToken = Reader.NameTable.Add(@"TrackToken");
            id11_EarliestRecording = Reader.NameTable.Add(@"EarliestRecording");
            id15_RecordingStatus = Reader.NameTable.Add(@"RecordingStatus");
            // id6_Item is the schema namespace used by every nested element; id2_Item below is the
            // wsdl namespace used only for the root and ResultList.
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id14_Track = Reader.NameTable.Add(@"Track");
            id5_FindRecordingResultList = Reader.NameTable.Add(@"FindRecordingResultList");
            id8_RecordingInformation = Reader.NameTable.Add(@"RecordingInformation");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/search/wsdl");
            id7_SearchState = Reader.NameTable.Add(@"SearchState");
            id26_Address = Reader.NameTable.Add(@"Address");
            id16_TrackInformation = Reader.NameTable.Add(@"TrackInformation");
            id20_DataFrom = Reader.NameTable.Add(@"DataFrom");
            id12_LatestRecording = Reader.NameTable.Add(@"LatestRecording");
            id23_SourceId = Reader.NameTable.Add(@"SourceId");
            id4_ResultList = Reader.NameTable.Add(@"ResultList");
            id19_Description = Reader.NameTable.Add(@"Description");
            id22_RecordingSourceInformation = Reader.NameTable.Add(@"RecordingSourceInformation");
            id3_Item = Reader.NameTable.Add(@"");
            id1_Item = Reader.NameTable.Add(@"GetRecordingSearchResultsResponse");
            id13_Content = Reader.NameTable.Add(@"Content");
            id10_Source = Reader.NameTable.Add(@"Source");
            id24_Name = Reader.NameTable.Add(@"Name");
        }
    }

    /// <summary>
    /// Factory base that gives XmlSerializer a new instance of this reader, and of the matching
    /// writer, whenever it needs one.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetRecordingSearchResultsResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetRecordingSearchResultsResponse();
        }
    }

    /// <summary>
    /// Serializer for the single response type. Its casts hold because XmlSerializer1 supplies the
    /// reader and writer instances it receives.
    /// </summary>
    public sealed class GetRecordingSearchResultsResponseSerializer : XmlSerializer1 {

        /// <summary>
        /// Returns true only when the reader is at a start element with the response's local name
        /// in the wsdl namespace; IsStartElement first moves to content, so leading whitespace is
        /// skipped.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetRecordingSearchResultsResponse", @"http://www.onvif.org/ver10/search/wsdl");
        }

        /// <summary>
        /// Passes the object to Write10_Item; a writer of any other type would fail the cast.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetRecordingSearchResultsResponse)writer).Write10_Item(objectToSerialize);
        }

        /// <summary>
        /// Delegates to Read10_Item, which returns null when no root element is found.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetRecordingSearchResultsResponse)reader).Read10_Item();
        }
    }

    /// <summary>
    /// Lets XmlSerializer look up a ready-made reader, writer and typed serializer for
    /// GetRecordingSearchResultsResponse.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        /// <summary>
        /// All three tables start null, are built on first access, and are then reused.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        private System.Collections.Hashtable writeMethods = null;
        private System.Collections.Hashtable typedSerializers = null;

        /// <summary>
        /// Each get returns a new reader, so no reader instance is shared between calls; the Writer
        /// property below does the same.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderGetRecordingSearchResultsResponse(); } }

        public override System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterGetRecordingSearchResultsResponse(); } }

        /// <summary>
        /// The key combines the response type name and the wsdl namespace with further fields; the
        /// value names the reader method for that mapping.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Search.GetRecordingSearchResultsResponse:http://www.onvif.org/ver10/search/wsdl::False:"] = @"Read10_Item";
                    // Assigns only if still unset, so a table already stored is kept and returned.
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        public override System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Search.GetRecordingSearchResultsResponse:http://www.onvif.org/ver10/search/wsdl::False:"] = @"Write10_Item";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        public override System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // This table is filled with Add instead of the indexer; with one key in a
                    // fresh table no duplicate can arise.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Search.GetRecordingSearchResultsResponse:http://www.onvif.org/ver10/search/wsdl::False:", new GetRecordingSearchResultsResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Only the exact response type is accepted; any other type, including a subclass, returns
        /// false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if (type == typeof(Ion.Services.Web.OnVif.Search.GetRecordingSearchResultsResponse)) return true;

            return false;
        }

        /// <summary>
        /// Returns a new serializer on each call for the response type, and null for every other
        /// type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if (type == typeof(Ion.Services.Web.OnVif.Search.GetRecordingSearchResultsResponse)) return new GetRecordingSearchResultsResponseSerializer();

            return null;
        }
    }
}
