/*
 * Parses a GetRecordingJobStateResponse XML message into the Recording and Common object model,
 * and hooks that parsing, plus a matching writer, into XmlSerializer.
 * Read9_GetRecordingJobStateResponse checks the root element, then each ReadN method parses one
 * element type and calls the method for its children: the response, its State
 * (RecordingJobStateInformation), each Sources entry, that entry's SourceToken and Tracks, and
 * each Track. All element and namespace names are interned into Reader.NameTable by InitIDs and
 * later compared by reference, so InitIDs must run against the same reader before any ReadN call.
 * Every ReadN method follows one sequence: check xsi:type, read attributes, handle an empty
 * element, loop over children guarded by per-field flags, then consume the end tag.
 */
namespace Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobStateResponse
{
    using System;
    using System.Xml;
    using Ion.Services.Web.OnVif.Recording;
    using Ion.Services.Web.OnVif.Common;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public class XmlSerializationReaderGetRecordingJobStateResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each id field holds a string instance taken from Reader.NameTable in InitIDs. Until
        /// InitIDs runs, every field is null, and no name comparison in the ReadN methods can
        /// match.
        /// </summary>
        private string id7_RecordingToken;
        
        private string id5_RecordingJobStateInformation;
        
        private string id16_RecordingJobStateTrack;
        
        private string id10_Item;
        
        private string id19_Error;
        
        private string id1_GetRecordingJobStateResponse;
        
        private string id4_State;
        
        private string id22_Token;
        
        /// <summary>
        /// Namespace of the response wrapper and of its direct State child. Nested content is
        /// matched against id6_Item instead.
        /// </summary>
        private string id2_Item;
        
        private string id9_Extension;
        
        private string id18_Destination;
        
        private string id17_SourceTag;
        
        /// <summary>
        /// Namespace that every element below the outer State is matched against, and that every
        /// nested xsi:type is checked against.
        /// </summary>
        private string id6_Item;
        
        private string id11_RecordingJobStateSource;
        
        private string id15_Track;
        
        private string id12_SourceToken;
        
        private string id20_SourceReference;
        
        private string id14_RecordingJobStateTracks;
        
        private string id8_Sources;
        
        private string id3_Item;
        
        private string id13_Tracks;
        
        private string id21_Type;
        /// <summary>
        /// Entry point used by Deserialize. It returns the parsed response, or null when the reader
        /// is not on an element after skipping non-content nodes.
        /// </summary>
        public object Read9_GetRecordingJobStateResponse() {
            object o = null;
            // Skips whitespace, comments, processing instructions and the XML declaration, so
            // NodeType reflects the first real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Compares by reference, which only works because LocalName and NamespaceURI come
                // from the same NameTable that InitIDs filled. Equal text held in a different
                // string instance would not match.
                if (((object)(Reader.LocalName) == (object)(this.id1_GetRecordingJobStateResponse) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    // The arguments mean the root cannot be xsi:nil but its xsi:type is checked.
                    o = this.Read8_GetRecordingJobStateResponse(false, true);
                }
                else {
                    // A root element with any other name or namespace is an error, not something
                    // to skip.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // When the reader is not on an element, for example at end of input, the node goes
                // to UnknownNode and o stays null.
                this.UnknownNode(null, "http://www.onvif.org/ver10/recording/wsdl:GetRecordingJobStateResponse");
            }
            return (object)o;
        }
        
        /// <summary>
        /// Builds a GetRecordingJobStateResponse from the current element. Its only mapped child is
        /// State, which Read7_RecordingJobStateInformation parses.
        /// </summary>
        private Ion.Services.Web.OnVif.Recording.GetRecordingJobStateResponse Read8_GetRecordingJobStateResponse(bool isNullable, bool checkType) {
            // GetXsiType returns null when the element has no xsi:type attribute, and in that case
            // the type check below is skipped.
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                // ReadNull is consulted only for nullable elements. Every call in this reader
                // passes isNullable false, so isNull stays false here and in the other ReadN
                // methods.
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != default(System.Xml.XmlQualifiedName)))) {
                // An explicit xsi:type is accepted only when it names id3_Item in the id2_Item
                // namespace. Anything else throws, so subtypes are not supported.
                if (((object)(xsiType.Name) != (object)(this.id3_Item) || (object)(xsiType.Namespace) != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Recording.GetRecordingJobStateResponse o = new Ion.Services.Web.OnVif.Recording.GetRecordingJobStateResponse();
            // Flag per mapped child. Once State has been read, a second State element no longer
            // matches and is treated as unknown.
            bool[] paramsRead = new bool[1];
            // This type maps no attributes, so each attribute other than a namespace declaration
            // is reported to UnknownNode and dropped.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // Moves back from the last attribute to the element itself. IsEmptyElement and
            // ReadStartElement depend on this.
            Reader.MoveToElement();
            // A self-closing element yields a response whose State is never assigned. Skip moves
            // past it, so the caller continues with the next node.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Reads children until the matching end tag. NodeType None stops the loop on truncated
            // input instead of spinning.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && (object)(Reader.LocalName) == (object)(this.id4_State)) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        // The outer State is parsed as a full RecordingJobStateInformation object.
                        // This differs from the nested State elements, which are plain strings.
                        o.State = this.Read7_RecordingJobStateInformation(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        // Elements with other names, and a repeated State, go to UnknownNode. It
                        // skips the node and raises the serializer's unknown-node events; the
                        // string names what was expected.
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/recording/wsdl:State");
                    }
                }
                else {
                    // Text or other non-element content directly inside the response is handled
                    // the same way as an unknown element.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/recording/wsdl:State");
                }
                // Skips trailing whitespace so the loop condition sees the next real node.
                Reader.MoveToContent();
                // Counts iterations and verifies that the reader position keeps advancing. A
                // branch that consumed nothing would otherwise loop forever.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag, leaving the reader on the next sibling for the caller's
            // loop.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds RecordingJobStateInformation. It reads RecordingToken and State as strings,
        /// collects any number of Sources entries, reads at most one Extension, and keeps every
        /// non-namespace attribute in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RecordingJobStateInformation Read7_RecordingJobStateInformation(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != default(System.Xml.XmlQualifiedName)))) {
                if (((object)(xsiType.Name) != (object)(this.id5_RecordingJobStateInformation) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobStateInformation o = new Ion.Services.Web.OnVif.Common.RecordingJobStateInformation();
            // Growable buffer for Sources entries. ca_2 counts how many slots are filled, and the
            // buffer may be longer than that count.
            Ion.Services.Web.OnVif.Common.RecordingJobStateSource[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] anyAttribute0 = null;
            int anyAttributeIndex0 = 0;
            bool[] paramsRead = new bool[5];
            // No attribute is mapped to a named property, so all attributes except namespace
            // declarations are kept as open content.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode copies the current attribute into an XmlAttribute owned by
                    // the reader's scratch XmlDocument.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    // Lets a SOAP-encoded wsdl arrayType attribute be recognised before the
                    // attribute is stored.
                    ParseWsdlArrayType(attr);
                    // Grows the buffer when anyAttributeIndex0 reaches its length, creating it on
                    // first use. The slot written next is then always in range.
                    anyAttribute0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(anyAttribute0, anyAttributeIndex0, typeof(System.Xml.XmlAttribute))));
                    anyAttribute0[anyAttributeIndex0++] = attr;
                }
            }
            // Values set before the empty-element check. The final ShrinkArray calls after the
            // child loop overwrite them with whatever was collected.
            o.Sources = ((Ion.Services.Web.OnVif.Common.RecordingJobStateSource[])(ShrinkArray(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.RecordingJobStateSource), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttribute0, anyAttributeIndex0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // For a self-closing element, only attributes can have been collected, so Sources and
            // AnyAttr come from the attribute pass alone.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Sources = ((Ion.Services.Web.OnVif.Common.RecordingJobStateSource[])(ShrinkArray(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.RecordingJobStateSource), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttribute0, anyAttributeIndex0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && (object)(Reader.LocalName) == (object)(this.id7_RecordingToken)) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // ReadElementString returns the text content and moves past the end tag.
                        // It throws XmlException if the element contains child elements.
                        o.RecordingToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        if (((!paramsRead[1] 
                                    && (object)(Reader.LocalName) == (object)(this.id4_State)) 
                                    && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                            o.State = Reader.ReadElementString();
                            paramsRead[1] = true;
                        }
                        else {
                            // Sources has no paramsRead guard because it repeats. Each occurrence
                            // is parsed and appended; for example, three Sources elements leave
                            // ca_2 at 3, and Sources ends up with three entries.
                            if ((((object)(Reader.LocalName) == (object)(this.id8_Sources) 
                                        && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                a_2 = ((Ion.Services.Web.OnVif.Common.RecordingJobStateSource[])(EnsureArrayIndex(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.RecordingJobStateSource))));
                                // The counter is incremented only after the parsed entry is
                                // stored. A nested exception therefore leaves ca_2 unchanged.
                                a_2[ca_2++] = this.Read5_RecordingJobStateSource(false, true);
                            }
                            else {
                                if (((!paramsRead[3] 
                                            && (object)(Reader.LocalName) == (object)(this.id9_Extension)) 
                                            && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                    // Extension is accepted once. A second Extension, like a
                                    // repeated RecordingToken or State, falls through to
                                    // UnknownNode.
                                    o.Extension = this.Read6_Item(false, true);
                                    paramsRead[3] = true;
                                }
                                else {
                                    // Unmatched child elements are skipped, not kept. Unlike the
                                    // Source and Track readers, this type has no Any bucket for
                                    // elements.
                                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:RecordingToken, http://www.onvif.org/ver10/schema:State, http://www.onvif.org/ver10/schema:Sources, http://www.onvif.org/ver10/schema:Extension");
                                }
                            }
                        }
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:RecordingToken, http://www.onvif.org/ver10/schema:State, http://www.onvif.org/ver10/schema:Sources, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // ShrinkArray copies the buffer down to exactly ca_2 items. With the last argument
            // true, a list that received no items can remain null rather than become an empty
            // array.
            o.Sources = ((Ion.Services.Web.OnVif.Common.RecordingJobStateSource[])(ShrinkArray(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.RecordingJobStateSource), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttribute0, anyAttributeIndex0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads RecordingJobStateInformationExtension, whose content is open. Every child element,
        /// whatever its name or namespace, is kept as an XmlElement in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RecordingJobStateInformationExtension Read6_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != default(System.Xml.XmlQualifiedName)))) {
                if (((object)(xsiType.Name) != (object)(this.id10_Item) || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobStateInformationExtension o = new Ion.Services.Web.OnVif.Common.RecordingJobStateInformationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Attributes on the Extension element are not stored; each non-namespace attribute
            // goes to UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                // A self-closing Extension gets Any from an empty buffer.
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    // ReadXmlNode(false) reads the whole subtree of the current element into an
                    // XmlElement and advances past it.
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    // Only non-element content reaches this branch. The empty expected-names
                    // string reflects that any element would have been accepted.
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds one RecordingJobStateSource from a Sources element. SourceToken is parsed as a
        /// SourceReference, State is read as a string, and Tracks as a RecordingJobStateTracks. Any
        /// other child element is kept in Any, and attributes are kept in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RecordingJobStateSource Read5_RecordingJobStateSource(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != default(System.Xml.XmlQualifiedName)))) {
                if (((object)(xsiType.Name) != (object)(this.id11_RecordingJobStateSource) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobStateSource o = new Ion.Services.Web.OnVif.Common.RecordingJobStateSource();
            System.Xml.XmlElement[] a_4 = null;
            int ca_4 = 0;
            System.Xml.XmlAttribute[] anyAttribute1 = null;
            int anyAttributeIndex1 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr0 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr0);
                    anyAttribute1 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(anyAttribute1, anyAttributeIndex1, typeof(System.Xml.XmlAttribute))));
                    anyAttribute1[anyAttributeIndex1++] = attr0;
                }
            }
            // Set here for the empty-element path, and reassigned after the child loop with what
            // the body added.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttribute1, anyAttributeIndex1, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttribute1, anyAttributeIndex1, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && (object)(Reader.LocalName) == (object)(this.id12_SourceToken)) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // Delegates to Read2_SourceReference, which consumes the whole SourceToken
                        // element, including its end tag.
                        o.SourceToken = this.Read2_SourceReference(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        if (((!paramsRead[1] 
                                    && (object)(Reader.LocalName) == (object)(this.id4_State)) 
                                    && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                            o.State = Reader.ReadElementString();
                            paramsRead[1] = true;
                        }
                        else {
                            if (((!paramsRead[2] 
                                        && (object)(Reader.LocalName) == (object)(this.id13_Tracks)) 
                                        && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                // Tracks is a single wrapper element. The individual Track entries
                                // are collected inside Read4_RecordingJobStateTracks.
                                o.Tracks = this.Read4_RecordingJobStateTracks(false, true);
                                paramsRead[2] = true;
                            }
                            else {
                                // Open content: unrecognised elements are preserved rather than
                                // skipped. So are a second SourceToken, State or Tracks, because
                                // their flags are already set.
                                a_4 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlElement))));
                                a_4[ca_4++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                            }
                        }
                    }
                }
                else {
                    // Only non-element nodes, such as stray text, are reported as unknown here.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SourceToken, http://www.onvif.org/ver10/schema:State, http://www.onvif.org/ver10/schema:Tracks");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttribute1, anyAttributeIndex1, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds RecordingJobStateTracks. Every Track child is parsed and appended to Track, other
        /// elements are skipped through UnknownNode, and attributes go to AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RecordingJobStateTracks Read4_RecordingJobStateTracks(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != default(System.Xml.XmlQualifiedName)))) {
                if (((object)(xsiType.Name) != (object)(this.id14_RecordingJobStateTracks) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobStateTracks o = new Ion.Services.Web.OnVif.Common.RecordingJobStateTracks();
            Ion.Services.Web.OnVif.Common.RecordingJobStateTrack[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] anyAttribute2 = null;
            int anyAttributeIndex2 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr1 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr1);
                    anyAttribute2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(anyAttribute2, anyAttributeIndex2, typeof(System.Xml.XmlAttribute))));
                    anyAttribute2[anyAttributeIndex2++] = attr1;
                }
            }
            // Assigned before the empty-element check so a self-closing Tracks still has its
            // attributes stored. For that case, Track comes from an empty buffer.
            o.Track = ((Ion.Services.Web.OnVif.Common.RecordingJobStateTrack[])(ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.RecordingJobStateTrack), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttribute2, anyAttributeIndex2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Track = ((Ion.Services.Web.OnVif.Common.RecordingJobStateTrack[])(ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.RecordingJobStateTrack), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttribute2, anyAttributeIndex2, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Track has no paramsRead guard. Each matching element adds one entry, so two
                    // Track elements give ca_1 equal to 2 and a two-element Track array.
                    if ((((object)(Reader.LocalName) == (object)(this.id15_Track) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        a_1 = ((Ion.Services.Web.OnVif.Common.RecordingJobStateTrack[])(EnsureArrayIndex(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.RecordingJobStateTrack))));
                        a_1[ca_1++] = this.Read3_RecordingJobStateTrack(false, true);
                    }
                    else {
                        // Unlike the Source and Track readers, foreign elements inside Tracks are
                        // dropped, not preserved.
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Track");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Track");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            // Trims the Track buffer to ca_1 entries before the end tag is consumed.
            o.Track = ((Ion.Services.Web.OnVif.Common.RecordingJobStateTrack[])(ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.RecordingJobStateTrack), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttribute2, anyAttributeIndex2, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds one RecordingJobStateTrack from four single-valued string children: SourceTag,
        /// Destination, Error and State. Unrecognised or repeated children are kept in Any, and
        /// attributes are kept in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RecordingJobStateTrack Read3_RecordingJobStateTrack(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != default(System.Xml.XmlQualifiedName)))) {
                if (((object)(xsiType.Name) != (object)(this.id16_RecordingJobStateTrack) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobStateTrack o = new Ion.Services.Web.OnVif.Common.RecordingJobStateTrack();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] anyAttribute3 = null;
            int anyAttributeIndex3 = 0;
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr2 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr2);
                    anyAttribute3 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(anyAttribute3, anyAttributeIndex3, typeof(System.Xml.XmlAttribute))));
                    anyAttribute3[anyAttributeIndex3++] = attr2;
                }
            }
            // These first assignments serve only the self-closing case. The assignments after the
            // child loop replace them.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttribute3, anyAttributeIndex3, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttribute3, anyAttributeIndex3, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && (object)(Reader.LocalName) == (object)(this.id17_SourceTag)) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // The paramsRead flag makes only the first SourceTag fill the property.
                        o.SourceTag = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        if (((!paramsRead[1] 
                                    && (object)(Reader.LocalName) == (object)(this.id18_Destination)) 
                                    && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                            o.Destination = Reader.ReadElementString();
                            paramsRead[1] = true;
                        }
                        else {
                            if (((!paramsRead[2] 
                                        && (object)(Reader.LocalName) == (object)(this.id19_Error)) 
                                        && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                // The first Error element fills Error. A second Error element
                                // fails the flag test and is stored in Any as an XmlElement, so
                                // its text is not lost.
                                o.Error = Reader.ReadElementString();
                                paramsRead[2] = true;
                            }
                            else {
                                if (((!paramsRead[3] 
                                            && (object)(Reader.LocalName) == (object)(this.id4_State)) 
                                            && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                    o.State = Reader.ReadElementString();
                                    paramsRead[3] = true;
                                }
                                else {
                                    // Catch-all for this element: anything not claimed above is
                                    // preserved as raw XML in the a_0 buffer.
                                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                                }
                            }
                        }
                    }
                }
                else {
                    // Only non-element content lands here, because every element is either matched
                    // or kept in Any.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SourceTag, http://www.onvif.org/ver10/schema:Destination, http://www.onvif.org/ver10/schema:Error, http://www.onvif.org/ver10/schema:State");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttribute3, anyAttributeIndex3, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a SourceReference from a SourceToken element. The Type attribute becomes a
        /// property, other attributes go to AnyAttr, the Token child becomes a string, and other
        /// child elements go to Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.SourceReference Read2_SourceReference(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != default(System.Xml.XmlQualifiedName)))) {
                if (((object)(xsiType.Name) != (object)(this.id20_SourceReference) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.SourceReference o = new Ion.Services.Web.OnVif.Common.SourceReference();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] anyAttribute4 = null;
            int anyAttributeIndex4 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                // Type is the only mapped attribute. It matches when the local name is id21_Type
                // and the namespace is id3_Item.
                if ((!paramsRead[2] 
                            && ((object)(Reader.LocalName) == (object)(this.id21_Type) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // CollapseWhitespace trims the value and turns internal runs of whitespace
                    // into single spaces; for example, "  a   b " becomes "a b".
                    o.Type = CollapseWhitespace(Reader.Value);
                    paramsRead[2] = true;
                }
                else {
                    // Every other attribute except namespace declarations is copied into AnyAttr,
                    // following the same path as in the other readers.
                    if ((!IsXmlnsAttribute(Reader.Name))) {
                        System.Xml.XmlAttribute attr3 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                        ParseWsdlArrayType(attr3);
                        anyAttribute4 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(anyAttribute4, anyAttributeIndex4, typeof(System.Xml.XmlAttribute))));
                        anyAttribute4[anyAttributeIndex4++] = attr3;
                    }
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttribute4, anyAttributeIndex4, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttribute4, anyAttributeIndex4, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && (object)(Reader.LocalName) == (object)(this.id22_Token)) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // The first Token element fills Token. Later Token elements fall through
                        // to Any.
                        o.Token = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        a_2 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement))));
                        // Unmatched child elements are preserved as XmlElement nodes in the a_2
                        // buffer.
                        a_2[ca_2++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element content inside SourceToken is skipped through UnknownNode.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Token");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttribute4, anyAttributeIndex4, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// No callbacks are registered, so only the ReadN methods in this class drive parsing.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Interns every name and namespace that the ReadN methods compare against. NameTable.Add
        /// returns the existing instance when the string is already present, which is why the
        /// reference comparisons elsewhere succeed.
        /// </summary>
        protected override void InitIDs() {
            this.id7_RecordingToken = Reader.NameTable.Add("RecordingToken");
            this.id5_RecordingJobStateInformation = Reader.NameTable.Add("RecordingJobStateInformation");
            this.id16_RecordingJobStateTrack = Reader.NameTable.Add("RecordingJobStateTrack");
            this.id10_Item = Reader.NameTable.Add("RecordingJobStateInformationExtension");
            this.id19_Error = Reader.NameTable.Add("Error");
            this.id1_GetRecordingJobStateResponse = Reader.NameTable.Add("GetRecordingJobStateResponse");
            this.id4_State = Reader.NameTable.Add("State");
            this.id22_Token = Reader.NameTable.Add("Token");
            this.id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/recording/wsdl");
            this.id9_Extension = Reader.NameTable.Add("Extension");
            this.id18_Destination = Reader.NameTable.Add("Destination");
            this.id17_SourceTag = Reader.NameTable.Add("SourceTag");
            this.id6_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id11_RecordingJobStateSource = Reader.NameTable.Add("RecordingJobStateSource");
            this.id15_Track = Reader.NameTable.Add("Track");
            this.id12_SourceToken = Reader.NameTable.Add("SourceToken");
            this.id20_SourceReference = Reader.NameTable.Add("SourceReference");
            this.id14_RecordingJobStateTracks = Reader.NameTable.Add("RecordingJobStateTracks");
            this.id8_Sources = Reader.NameTable.Add("Sources");
            this.id3_Item = Reader.NameTable.Add("");
            this.id13_Tracks = Reader.NameTable.Add("Tracks");
            this.id21_Type = Reader.NameTable.Add("Type");
        }
    }
    
    /// <summary>
    /// Shared base that pairs this reader with XmlSerializationWriterGetRecordingJobStateResponse.
    /// Each call creates a fresh reader or writer instance, so no parsing state is shared between
    /// calls.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetRecordingJobStateResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetRecordingJobStateResponse();
        }
    }
    
    /// <remarks/>
    public sealed class GetRecordingJobStateResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Reports whether Deserialize can handle the input, by checking for a
        /// GetRecordingJobStateResponse start tag in the recording wsdl namespace. IsStartElement
        /// calls MoveToContent first, so this call can move the reader past leading whitespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetRecordingJobStateResponse", "http://www.onvif.org/ver10/recording/wsdl");
        }
        
        /// <summary>
        /// Writes a RecordingJobStateInformation by itself, as a State element in the recording
        /// wsdl namespace, to any XmlWriter. It uses a new serialization writer on each call. An
        /// argument of another type throws InvalidCastException at the cast.
        /// </summary>
        public void SerializeRecordingJobStateInformation(System.Object objectToSerialize, System.Xml.XmlWriter writer) {
            System.Xml.Serialization.XmlSerializationWriter xmlSerializationWriter = CreateWriter();
            ((XmlSerializationWriterGetRecordingJobStateResponse)(xmlSerializationWriter)).Writer = writer;
            ((XmlSerializationWriterGetRecordingJobStateResponse)(xmlSerializationWriter)).Write7_RecordingJobStateInformation("State", "http://www.onvif.org/ver10/recording/wsdl", ((Ion.Services.Web.OnVif.Common.RecordingJobStateInformation)(objectToSerialize)), false, false);
        }
        
        /// <summary>
        /// Called by XmlSerializer.Serialize with the writer that CreateWriter produced. The cast
        /// fails for a writer of any other class.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetRecordingJobStateResponse)(writer)).Write9_GetRecordingJobStateResponse(objectToSerialize);
        }
        
        /// <summary>
        /// Called by XmlSerializer.Deserialize with the reader from CreateReader. It returns the
        /// result of Read9_GetRecordingJobStateResponse, which can be null.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetRecordingJobStateResponse)(reader)).Read9_GetRecordingJobStateResponse();
        }
    }
}
