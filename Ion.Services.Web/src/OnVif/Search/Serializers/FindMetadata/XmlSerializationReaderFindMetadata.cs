/*
 * Rebuilds a FindMetadata object graph from XML by recursive descent. Read7_FindMetadata checks
 * the root, Read6_FindMetadata reads its children and passes Scope and MetadataFilter to their own
 * readers, and SearchScope in turn passes to the SourceReference and extension readers. Every name
 * and namespace check compares string references, so it depends on InitIDs having added these
 * names to the reader's name table before reading starts. Each reader returns with the XmlReader
 * placed after the element it consumed, so the caller's loop can continue. Depending on the type,
 * unmatched attributes and elements are either kept in Any/AnyAttr arrays or passed to
 * UnknownNode.
 */
namespace Ion.Services.Web.OnVif.Search.Serializers.FindMetadata
{
    using Ion.Services.Web.OnVif.Search;
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;


    public class XmlSerializationReaderFindMetadata : XmlSerializationReader
    {
        /// <summary>
        /// Atomized empty string. It is the expected xsi:type name for FindMetadata and the
        /// namespace of the unqualified SourceReference Type attribute.
        /// </summary>
        private string id3_Item;
        private string id7_MetadataFilter;
        private string id6_Scope;
        private string id15_RecordingInformationFilter;
        private string id4_StartPoint;
        private string id11_MetadataStreamFilter;
        private string id17_SearchScopeExtension;
        private string id13_IncludedSources;
        /// <summary>
        /// Atomized ONVIF search namespace, used for FindMetadata and its direct children.
        /// </summary>
        private string id2_Item;
        private string id5_EndPoint;
        private string id19_Type;
        private string id16_Extension;
        /// <summary>
        /// Atomized ONVIF schema namespace, used for everything below Scope and MetadataFilter.
        /// </summary>
        private string id10_Item;
        private string id18_SourceReference;
        private string id8_MaxMatches;
        private string id1_FindMetadata;
        private string id20_Token;
        private string id9_KeepAliveTime;
        private string id12_SearchScope;
        private string id14_IncludedRecordings;

        /// <summary>
        /// Reads the document root and returns the FindMetadata object. It returns null when the
        /// content is not an element, after reporting that content to UnknownNode.
        /// </summary>
        public object Read7_FindMetadata()
        {
            object o = null;
            // Skips declarations, whitespace and comments so that NodeType reflects the first real
            // node.
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // A root with any other name or namespace is rejected with an exception rather
                // than skipped.
                if (((object)Reader.LocalName == (object)id1_FindMetadata) && ((object)Reader.NamespaceURI == (object)id2_Item))
                {
                    // isNullable false skips any xsi:nil check, while checkType true still
                    // validates an xsi:type on the root.
                    o = Read6_FindMetadata(false, true);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode(null, "http://www.onvif.org/ver10/search/wsdl:FindMetadata");
            }
            return (object)o;
        }

        /// <summary>
        /// Reads one FindMetadata element and leaves the reader after its end tag. Children may
        /// appear in any order. paramsRead makes each child count only once, so a repeated
        /// StartPoint goes to UnknownNode and the first value stands.
        /// </summary>
        private Ion.Services.Web.OnVif.Search.FindMetadata Read6_FindMetadata(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            // An xsi:type is accepted only if it names the empty type name in the search
            // namespace; an absent xsi:type passes.
            if (checkType && (!(((System.Xml.XmlQualifiedName)xsiType == (object)null)))&& ((((object)xsiType.Name != (object)id3_Item) || ((object)xsiType.Namespace != (object)id2_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Search.FindMetadata o;
            o = new Ion.Services.Web.OnVif.Search.FindMetadata();
            bool[] paramsRead = new bool[6];
            // FindMetadata has no attributes of its own, so every attribute other than a namespace
            // declaration is reported as unknown.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            // Returns from the attributes to the element node before IsEmptyElement is tested or
            // content is read.
            Reader.MoveToElement();
            // A self-closing FindMetadata element yields an object with default values and both
            // Specified flags false.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // The ReaderCount snapshot lets CheckReaderCount detect a loop iteration that did not
            // advance the reader.
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_StartPoint) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        // StartPoint has no Specified flag, so when the element is absent it keeps
                        // the DateTime default. ToDateTime parses the xs:dateTime text.
                        o.StartPoint = ToDateTime(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id5_EndPoint) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        // The flag records that EndPoint came from the XML; the writer checks it
                        // to decide whether to emit EndPoint.
                        o.EndPointSpecified = true;
                        o.EndPoint = ToDateTime(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id6_Scope) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        o.Scope = Read4_SearchScope(false, true);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id7_MetadataFilter) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        o.MetadataFilter = Read5_MetadataFilter(false, true);
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)Reader.LocalName == (object)id8_MaxMatches) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        o.MaxMatchesSpecified = true;
                        // Text that is not an integer, or is out of range, makes XmlConvert throw,
                        // which aborts the whole read.
                        o.MaxMatches = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else if (!paramsRead[5] && ((object)Reader.LocalName == (object)id9_KeepAliveTime) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        // Whitespace around the value is removed, so " PT10S " is stored as
                        // "PT10S".
                        o.KeepAliveTime = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else {
                        // Unexpected or repeated child elements go to UnknownNode and are not
                        // stored. The string lists the expected names for its report.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/search/wsdl:StartPoint, http://www.onvif.org/ver10/search/wsdl:EndPoint, http://www.onvif.org/ver10/search/wsdl:Scope, http://www.onvif.org/ver10/search/wsdl:MetadataFilter, http://www.onvif.org/ver10/search/wsdl:MaxMatches, http://www.onvif.org/ver10/search/wsdl:KeepAliveTime");
                    }
                }
                else {
                    // Text or other non-element content between children is likewise reported and
                    // not stored.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/search/wsdl:StartPoint, http://www.onvif.org/ver10/search/wsdl:EndPoint, http://www.onvif.org/ver10/search/wsdl:Scope, http://www.onvif.org/ver10/search/wsdl:MetadataFilter, http://www.onvif.org/ver10/search/wsdl:MaxMatches, http://www.onvif.org/ver10/search/wsdl:KeepAliveTime");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the FindMetadata end tag so that the caller resumes after this element.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a MetadataFilter in the schema namespace. Unlike FindMetadata, it keeps
        /// unrecognized content. Every attribute other than a namespace declaration goes to
        /// AnyAttr, and every element except the first MetadataStreamFilter goes to Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MetadataFilter Read5_MetadataFilter(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && (!(((System.Xml.XmlQualifiedName)xsiType == (object)null)))&& ((((object)xsiType.Name != (object)id7_MetadataFilter) || ((object)xsiType.Namespace != (object)id10_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.MetadataFilter o;
            o = new Ion.Services.Web.OnVif.Common.MetadataFilter();
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr;
                    // Document.ReadNode turns the current attribute into an XmlAttribute, so it
                    // can be kept and written back later.
                    attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    // EnsureArrayIndex returns an array with room at index ca_0 and grows it when
                    // full. ca_0 counts the slots in use.
                    a_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlAttribute));
                    a_0[ca_0++] = attr;
                }
            }
            // ShrinkArray trims the buffer to the used count. When nothing was collected the
            // buffer is still null, and the property becomes null.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                // On a self-closing element only attributes can have been collected, so Any stays
                // null.
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id11_MetadataStreamFilter) && ((object)Reader.NamespaceURI == (object)id10_Item)) {
                        o.MetadataStreamFilter = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        a_1 = (System.Xml.XmlElement[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement));
                        // A second MetadataStreamFilter also lands here, because paramsRead[0] is
                        // already set. ReadXmlNode keeps the element together with its subtree.
                        a_1[ca_1++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    // Non-element nodes, such as stray text, are reported and dropped.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:MetadataStreamFilter");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Final trim: if three extra elements were read, ca_1 is 3 and Any gets an array of
            // exactly three.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a SearchScope. IncludedSources and IncludedRecordings may repeat and are collected
        /// in document order, while RecordingInformationFilter and Extension are taken once.
        /// Attributes go to AnyAttr, and unmatched elements are reported rather than kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.SearchScope Read4_SearchScope(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && (!(((System.Xml.XmlQualifiedName)xsiType == (object)null)))&& ((((object)xsiType.Name != (object)id12_SearchScope) || ((object)xsiType.Namespace != (object)id10_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.SearchScope o;
            o = new Ion.Services.Web.OnVif.Common.SearchScope();
            Ion.Services.Web.OnVif.Common.SourceReference[] a_0 = null;
            int ca_0 = 0;
            string[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr;
                    attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_1 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute));
                    a_1[ca_1++] = attr;
                }
            }
            o.IncludedSources = (Ion.Services.Web.OnVif.Common.SourceReference[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.SourceReference), true);
            o.IncludedRecordings = (string[])ShrinkArray(a_2, ca_2, typeof(string), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.IncludedSources = (Ion.Services.Web.OnVif.Common.SourceReference[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.SourceReference), true);
                o.IncludedRecordings = (string[])ShrinkArray(a_2, ca_2, typeof(string), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // There is no paramsRead check here, so each IncludedSources element appends
                    // another SourceReference.
                    if (((object)Reader.LocalName == (object)id13_IncludedSources) && ((object)Reader.NamespaceURI == (object)id10_Item)) {
                        a_0 = (Ion.Services.Web.OnVif.Common.SourceReference[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.SourceReference));
                        a_0[ca_0++] = Read2_SourceReference(false, true);
                    }
                    else if (((object)Reader.LocalName == (object)id14_IncludedRecordings) && ((object)Reader.NamespaceURI == (object)id10_Item)) {
                        a_2 = (string[])EnsureArrayIndex(a_2, ca_2, typeof(string));
                        // Two IncludedRecordings elements "r1" and "r2" give ca_2 == 2 and, after
                        // trimming, an array of length 2. If there are none, the property stays
                        // null.
                        a_2[ca_2++] = Reader.ReadElementString();
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id15_RecordingInformationFilter) && ((object)Reader.NamespaceURI == (object)id10_Item)) {
                        o.RecordingInformationFilter = Reader.ReadElementString();
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id16_Extension) && ((object)Reader.NamespaceURI == (object)id10_Item)) {
                        // Extension is read by its own method, which keeps all of its child
                        // elements.
                        o.Extension = Read3_SearchScopeExtension(false, true);
                        paramsRead[3] = true;
                    }
                    else {
                        // Unrecognized elements, and repeats of the single-valued ones, are
                        // reported and discarded, unlike in MetadataFilter.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:IncludedSources, http://www.onvif.org/ver10/schema:IncludedRecordings, http://www.onvif.org/ver10/schema:RecordingInformationFilter, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:IncludedSources, http://www.onvif.org/ver10/schema:IncludedRecordings, http://www.onvif.org/ver10/schema:RecordingInformationFilter, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // The arrays are assigned here because only now has the loop finished collecting the
            // repeated elements.
            o.IncludedSources = (Ion.Services.Web.OnVif.Common.SourceReference[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.SourceReference), true);
            o.IncludedRecordings = (string[])ShrinkArray(a_2, ca_2, typeof(string), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a SearchScopeExtension. Every child element, whatever its name or namespace, is
        /// kept in Any in order, while attributes and non-element nodes are reported as unknown.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.SearchScopeExtension Read3_SearchScopeExtension(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && (!(((System.Xml.XmlQualifiedName)xsiType == (object)null)))&& ((((object)xsiType.Name != (object)id17_SearchScopeExtension) || ((object)xsiType.Namespace != (object)id10_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.SearchScopeExtension o;
            o = new Ion.Services.Web.OnVif.Common.SearchScopeExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement));
                    a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    // The expected-name list is empty because this type defines no named children.
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a SourceReference. The unqualified Type attribute and the first Token element map
        /// to properties, other attributes go to AnyAttr and other elements go to Any. When Type is
        /// absent, the property keeps whatever value the constructor gave it.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.SourceReference Read2_SourceReference(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && (!(((System.Xml.XmlQualifiedName)xsiType == (object)null)))&& ((((object)xsiType.Name != (object)id18_SourceReference) || ((object)xsiType.Namespace != (object)id10_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.SourceReference o;
            o = new Ion.Services.Web.OnVif.Common.SourceReference();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                // Type must have no namespace, since id3_Item is the empty string. A Type
                // attribute with a namespace, or a second Type, falls through to AnyAttr.
                if (!paramsRead[2] && ((object)Reader.LocalName == (object)id19_Type) && ((object)Reader.NamespaceURI == (object)id3_Item)) {
                    // Whitespace around the attribute value is removed.
                    o.Type = CollapseWhitespace(Reader.Value);
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr;
                    attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_1 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute));
                    a_1[ca_1++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id20_Token) && ((object)Reader.NamespaceURI == (object)id10_Item)) {
                        o.Token = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement));
                        // Elements other than the first Token, including a repeated Token, are
                        // kept as they were read.
                        a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Token");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// No read callbacks are registered; every type is read directly by the methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Adds each name to this reader's name table and keeps the returned instance, so LocalName
        /// and NamespaceURI from the same reader can be compared by reference. It must run against
        /// the XmlReader that is then read; otherwise the name checks fail.
        /// </summary>
        protected override void InitIDs()
        {
            id3_Item = Reader.NameTable.Add("");
            id7_MetadataFilter = Reader.NameTable.Add("MetadataFilter");
            id6_Scope = Reader.NameTable.Add("Scope");
            id15_RecordingInformationFilter = Reader.NameTable.Add("RecordingInformationFilter");
            id4_StartPoint = Reader.NameTable.Add("StartPoint");
            id11_MetadataStreamFilter = Reader.NameTable.Add("MetadataStreamFilter");
            id17_SearchScopeExtension = Reader.NameTable.Add("SearchScopeExtension");
            id13_IncludedSources = Reader.NameTable.Add("IncludedSources");
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/search/wsdl");
            id5_EndPoint = Reader.NameTable.Add("EndPoint");
            id19_Type = Reader.NameTable.Add("Type");
            id16_Extension = Reader.NameTable.Add("Extension");
            id10_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            id18_SourceReference = Reader.NameTable.Add("SourceReference");
            id8_MaxMatches = Reader.NameTable.Add("MaxMatches");
            id1_FindMetadata = Reader.NameTable.Add("FindMetadata");
            id20_Token = Reader.NameTable.Add("Token");
            id9_KeepAliveTime = Reader.NameTable.Add("KeepAliveTime");
            id12_SearchScope = Reader.NameTable.Add("SearchScope");
            id14_IncludedRecordings = Reader.NameTable.Add("IncludedRecordings");
        }
    }
}
