/*
 * Turns an XML document holding an ONVIF GetMetadataSearchResultsResponse into the matching object
 * graph, and registers that reader with the XmlSerializer machinery. Control enters at Read6_Item,
 * which checks the root element. It then goes down a fixed chain: the response, its ResultList,
 * each Result, and the SearchState text. Every element name and namespace is compared by object
 * reference against strings that InitIDs added to the reader's name table, so InitIDs must run
 * before any Read method. The serializer and contract classes at the end link the response type to
 * this reader and its writer.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Xml;
using Ion.Services.Web.OnVif.Search;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Search.Serializers.GetMetadataSearchResultsResponse;

namespace Ion.Services.Web.OnVif.Search.Serializers.GetMetadataSearchResultsResponse {
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Each idN field holds the name-table instance of one XML name or namespace, which allows
    /// cheap reference comparisons with Reader.LocalName and Reader.NamespaceURI. id2_Item is the
    /// search wsdl namespace and id6_Item is the common schema namespace.
    /// </summary>
    public class XmlSerializationReaderGetMetadataSearchResultsResponse : System.Xml.Serialization.XmlSerializationReader {
        private string id4_ResultList;
        private string id7_SearchState;
        private string id10_RecordingToken;
        private string id6_Item;
        private string id8_Result;
        private string id12_Time;
        private string id9_FindMetadataResult;
        private string id11_TrackToken;
        private string id3_Item;
        private string id2_Item;
        private string id5_FindMetadataResultList;
        private string id1_Item;

        /// <summary>
        /// Expects the root GetMetadataSearchResultsResponse element in the search wsdl namespace.
        /// Any other element name throws. If the first content node is not an element, UnknownNode
        /// is called and null is returned.
        /// </summary>
        public object Read6_Item() {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                if (((object)Reader.LocalName == (object)id1_Item) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                    o = Read5_Item(false, true);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/search/wsdl:GetMetadataSearchResultsResponse");
            }
            return (object)o;
        }

        /// <summary>
        /// checkType makes any xsi:type on the element match the expected response type; otherwise
        /// an unknown-type exception is thrown. This reader always passes isNullable false, so
        /// ReadNull is never consulted here.
        /// </summary>
        private Ion.Services.Web.OnVif.Search.GetMetadataSearchResultsResponse Read5_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType) {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { } else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }

            if (isNull) return null;
            Ion.Services.Web.OnVif.Search.GetMetadataSearchResultsResponse o;
            o = new Ion.Services.Web.OnVif.Search.GetMetadataSearchResultsResponse();
            // One flag per known child. Once ResultList has been read, a repeated ResultList falls
            // through to UnknownNode instead of overwriting the first.
            bool[] paramsRead = new bool[1];
            // Attributes other than namespace declarations are reported through UnknownNode, which
            // lets registered unknown-node events see them.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closing element has no children, so the object is returned with ResultList
            // left unset.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // The loop consumes children until the closing tag, or until end of input on truncated
            // XML.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_ResultList) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        o.@ResultList = Read4_FindMetadataResultList(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/search/wsdl:ResultList");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/search/wsdl:ResultList");
                }
                Reader.MoveToContent();
                // Throws if the loop keeps going without the reader advancing, so malformed
                // content cannot spin this loop forever.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Same shape as Read5_Item, but the children of ResultList live in the schema namespace
        /// (id6_Item), not the wsdl namespace.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.FindMetadataResultList Read4_FindMetadataResultList(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType) {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id5_FindMetadataResultList && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) { } else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }

            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.FindMetadataResultList o;
            o = new Ion.Services.Web.OnVif.Common.FindMetadataResultList();
            // a_2 is a growable buffer and ca_2 counts how many of its slots are filled. The
            // buffer can be longer than the count.
            Ion.Services.Web.OnVif.Common.FindMetadataResult[] a_2 = null;
            int ca_2 = 0;

            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // For an empty element, ShrinkArray on a null buffer with isNullable true leaves
            // Result null rather than an empty array.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@Result = (Ion.Services.Web.OnVif.Common.FindMetadataResult[])ShrinkArray(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.FindMetadataResult), true);
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id7_SearchState) && ((object)Reader.NamespaceURI == (object)id6_Item)) {
                        // Element text is read and mapped through Read1_SearchState, so an
                        // unrecognised value throws instead of being skipped.
                        o.@SearchState = Read1_SearchState(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((object)Reader.LocalName == (object)id8_Result) && ((object)Reader.NamespaceURI == (object)id6_Item)) {
                        // Result may repeat, so it has no paramsRead guard. EnsureArrayIndex grows
                        // the buffer when ca_2 reaches its length, then the element is stored and
                        // the count incremented.
                        a_2 = (Ion.Services.Web.OnVif.Common.FindMetadataResult[])EnsureArrayIndex(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.FindMetadataResult)); a_2[ca_2++] = Read3_FindMetadataResult(false, true);
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:SearchState, http://www.onvif.org/ver10/schema:Result");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:SearchState, http://www.onvif.org/ver10/schema:Result");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Trims the buffer to exactly ca_2 entries. For example, three Result elements give a
            // length-3 array even if the buffer grew larger.
            o.@Result = (Ion.Services.Web.OnVif.Common.FindMetadataResult[])ShrinkArray(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.FindMetadataResult), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads the known token and time children of one Result. It also keeps every other child
        /// element and attribute as raw XmlElement and XmlAttribute nodes in Any and AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.FindMetadataResult Read3_FindMetadataResult(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType) {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id9_FindMetadataResult && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) { } else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }

            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.FindMetadataResult o;
            o = new Ion.Services.Web.OnVif.Common.FindMetadataResult();
            // a_4/ca_4 collect unmatched child elements and a_0/ca_0 collect non-namespace
            // attributes, with the same grow-then-shrink scheme as Read4.
            System.Xml.XmlElement[] a_4 = null;
            int ca_4 = 0;
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;

            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode copies the current attribute into a DOM node so that it
                    // can be stored as-is in AnyAttr.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlAttribute)); a_0[ca_0++] = attr;
}
            }
            // At this point a_4 is still empty, so Any only receives its child elements in the
            // assignment after the content loop.
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // On an empty element no children exist, so Any stays null while AnyAttr keeps the
            // attributes gathered above.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
                o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id10_RecordingToken) && ((object)Reader.NamespaceURI == (object)id6_Item)) {
                        o.@RecordingToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id11_TrackToken) && ((object)Reader.NamespaceURI == (object)id6_Item)) {
                        o.@TrackToken = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id12_Time) && ((object)Reader.NamespaceURI == (object)id6_Item)) {
                        // ToDateTime parses the text as an XML Schema dateTime, so a value in
                        // another format throws.
                        o.@Time = ToDateTime(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        // Any element that is not a first RecordingToken, TrackToken or Time lands
                        // here, including a second Time. ReadXmlNode reads the whole subtree into
                        // an XmlElement.
                        a_4 = (System.Xml.XmlElement[])EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlElement)); a_4[ca_4++] = (System.Xml.XmlElement)ReadXmlNode(false);
}
                }
                else {
                    // Non-element content such as stray text is passed to UnknownNode, not
                    // captured.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:RecordingToken, http://www.onvif.org/ver10/schema:TrackToken, http://www.onvif.org/ver10/schema:Time");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // Final assignments overwrite the earlier ones so that both arrays reflect everything
            // read, trimmed to their counts.
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Matching is exact and case-sensitive: "Completed" maps to SearchState.Completed, while
        /// "completed" or an empty string throws an unknown-constant exception.
        /// </summary>
        Ion.Services.Web.OnVif.Common.SearchState Read1_SearchState(string s) {
            switch (s) {
                case @"Queued": return Ion.Services.Web.OnVif.Common.SearchState.@Queued;
                case @"Searching": return Ion.Services.Web.OnVif.Common.SearchState.@Searching;
                case @"Completed": return Ion.Services.Web.OnVif.Common.SearchState.@Completed;
                case @"Unknown": return Ion.Services.Web.OnVif.Common.SearchState.@Unknown;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.SearchState));
            }
        }

        protected override void InitCallbacks() {
        }

        /// <summary>
        /// Add returns the existing instance when the string is already in the table. That shared
        /// instance is what makes the reference comparisons in the Read methods valid.
        /// </summary>
        protected override void InitIDs() {
            id4_ResultList = Reader.NameTable.Add(@"ResultList");
            id7_SearchState = Reader.NameTable.Add(@"SearchState");
            id10_RecordingToken = Reader.NameTable.Add(@"RecordingToken");
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id8_Result = Reader.NameTable.Add(@"Result");
            id12_Time = Reader.NameTable.Add(@"Time");
            id9_FindMetadataResult = Reader.NameTable.Add(@"FindMetadataResult");
            id11_TrackToken = Reader.NameTable.Add(@"TrackToken");
            id3_Item = Reader.NameTable.Add(@"");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/search/wsdl");
            id5_FindMetadataResultList = Reader.NameTable.Add(@"FindMetadataResultList");
            id1_Item = Reader.NameTable.Add(@"GetMetadataSearchResultsResponse");
        }
    }

    /// <summary>
    /// Supplies the base XmlSerializer with this file's reader and the matching writer whenever it
    /// needs one for a call.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetMetadataSearchResultsResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetMetadataSearchResultsResponse();
        }
    }

    /// <summary>
    /// Serialize and Deserialize only cast the supplied writer or reader to the types created by
    /// XmlSerializer1 and delegate to their entry methods.
    /// </summary>
    public sealed class GetMetadataSearchResultsResponseSerializer : XmlSerializer1 {

        /// <summary>
        /// Reports true only when the reader is positioned on a GetMetadataSearchResultsResponse
        /// start element in the search wsdl namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetMetadataSearchResultsResponse", @"http://www.onvif.org/ver10/search/wsdl");
        }

        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetMetadataSearchResultsResponse)writer).Write6_Item(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetMetadataSearchResultsResponse)reader).Read6_Item();
        }
    }

    /// <summary>
    /// Describes the response type to the XmlSerializer infrastructure: fresh reader and writer
    /// instances, plus lookup tables keyed by a type-and-namespace string.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderGetMetadataSearchResultsResponse(); } }
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterGetMetadataSearchResultsResponse(); } }
    
        /// <summary>
        /// Created on first access, then cached for the life of the contract.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        public override System.Collections.Hashtable ReadMethods {
            get {
                if (this.readMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Maps the response type key to the name of the reader entry method,
                    // Read6_Item.
                    _tmp[@"Ion.Services.Web.OnVif.Search.GetMetadataSearchResultsResponse:http://www.onvif.org/ver10/search/wsdl::False:"] = @"Read6_Item";
                    // The check just before assigning keeps a table that is already stored rather
                    // than replacing it with the new one.
                    if (this.readMethods == null) this.readMethods = _tmp;
                }
                return this.readMethods;
            }
        }

        private System.Collections.Hashtable writeMethods = null;
        public override System.Collections.Hashtable WriteMethods {
            get {
                if (this.writeMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Maps the same key to the writer entry method name, so read and write lookups
                    // use identical keys.
                    _tmp[@"Ion.Services.Web.OnVif.Search.GetMetadataSearchResultsResponse:http://www.onvif.org/ver10/search/wsdl::False:"] = @"Write6_Item";
                    if (this.writeMethods == null) this.writeMethods = _tmp;
                }
                return this.writeMethods;
            }
        }

        private System.Collections.Hashtable typedSerializers = null;
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if (this.typedSerializers == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add is used here, so each newly built table holds exactly one serializer
                    // instance for the key.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Search.GetMetadataSearchResultsResponse:http://www.onvif.org/ver10/search/wsdl::False:", new GetMetadataSearchResultsResponseSerializer());
                    if (this.typedSerializers == null) this.typedSerializers = _tmp;
                }
                return this.typedSerializers;
            }
        }

        /// <summary>
        /// Only the response type is handled. Every other type, including the nested result types,
        /// returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if (type == typeof(Ion.Services.Web.OnVif.Search.GetMetadataSearchResultsResponse)) {return true;}
            return false;
        }

        /// <summary>
        /// Returns a new serializer for each call with the response type, and null for any other
        /// type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if (type == typeof(Ion.Services.Web.OnVif.Search.GetMetadataSearchResultsResponse)) {return new GetMetadataSearchResultsResponseSerializer();}
            return null;
        }
    }
}
