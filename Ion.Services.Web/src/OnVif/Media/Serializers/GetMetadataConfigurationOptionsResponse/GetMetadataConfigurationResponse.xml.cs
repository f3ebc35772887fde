/*
 * Converts a GetMetadataConfigurationOptionsResponse object graph to and from its ONVIF media XML
 * form, built on the XmlSerializer base classes. The writer walks the graph top-down, from the
 * response through Options and PTZStatusFilterOptions to Extension, and emits elements in a fixed
 * order. The reader mirrors that walk. It matches child names against strings interned in InitIDs
 * and keeps unrecognised elements and attributes in the Any and AnyAttr arrays. The serializer
 * class ties the pair together through CreateReader and CreateWriter, and the contract class
 * exposes them by a type key so that lookups for the response type reach its read and write entry
 * points.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetMetadataConfigurationOptionsResponse {
    using System;

    using Ion.Services.Web.OnVif.Common;
    using Ion.Services.Web.OnVif.Media;
    
    
    /// <summary>
    /// Turns the object graph into XML. Each WriteN method handles one type and calls the next one
    /// down, so the nesting of calls matches the nesting of elements in the output.
    /// </summary>
    public class XmlSerializationWriterGetMetadataConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Entry point. A null object still yields a well-formed document holding one empty
        /// GetMetadataConfigurationOptionsResponse element. A non-null object is handed to
        /// Write5_Item with isNullable and needType both false.
        /// </summary>
        public void Write6_Item(object o) {
            // The document is started before the null check so that both branches produce a
            // complete document.
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag(@"GetMetadataConfigurationOptionsResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            TopLevelElement();
            Write5_Item(@"GetMetadataConfigurationOptionsResponse", @"http://www.onvif.org/ver10/media/wsdl", ((GetMetadataConfigurationOptionsResponse)(o)), false, false);
        }
        
        /// <summary>
        /// With isNullable false, a null object produces nothing at all. With needType false, only
        /// the exact declared type is accepted, so a derived instance throws instead of being
        /// written with an xsi:type.
        /// </summary>
        private void Write5_Item(string n, string ns, GetMetadataConfigurationOptionsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(GetMetadataConfigurationOptionsResponse)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, ((object)(o)), false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            // Options is the only child. If it is null, Write4 returns without writing anything,
            // which leaves an empty response element.
            Write4_MetadataConfigurationOptions(@"Options", @"http://www.onvif.org/ver10/media/wsdl", ((MetadataConfigurationOptions)(o.Options)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Follows the same null and exact-type rules as Write5_Item, then writes the extra
        /// attributes, the PTZStatusFilterOptions child and the extra elements, in that order.
        /// </summary>
        private void Write4_MetadataConfigurationOptions(string n, string ns, MetadataConfigurationOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(MetadataConfigurationOptions)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, ((object)(o)), false, null);
            if (needType) WriteXsiType(@"MetadataConfigurationOptions", @"http://www.onvif.org/ver10/schema");
            // Attributes from AnyAttr must go out while the start tag is still open. Once child
            // content has been written, the underlying XmlWriter rejects further attributes, so
            // this block has to stay before any element call.
            System.Xml.XmlAttribute[] a_0 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia++) {
                    System.Xml.XmlAttribute a_0_0 = ((System.Xml.XmlAttribute)(a_0[ia]));
                    WriteXmlAttribute(a_0_0, ((object)(o)));
                }
            }
            // A null PTZStatusFilterOptions is left out of the output rather than written as
            // xsi:nil, because isNullable is false.
            Write3_PTZStatusFilterOptions(@"PTZStatusFilterOptions", @"http://www.onvif.org/ver10/schema", ((PTZStatusFilterOptions)(o.PTZStatusFilterOptions)), false, false);
            // Extra elements are copied verbatim and null entries are skipped. For example, an
            // array of [element, null, element] yields two elements.
            System.Xml.XmlElement[] a_2 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_2 != null)) {
                for (int ia = 0; (ia < a_2.Length); ia++) {
                    if (((System.Xml.XmlElement)(a_2[ia]) != null)) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a_2[ia])), "", null, false, true);
                    }
                    else if ((a_2[ia] == null)) {
                    }
                    else throw CreateInvalidAnyTypeException(a_2[ia]);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes attributes, the two required flags, the extra elements, the two optional flags
        /// and Extension, in that order. Reordering these calls changes the element order in the
        /// output document.
        /// </summary>
        private void Write3_PTZStatusFilterOptions(string n, string ns, PTZStatusFilterOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(PTZStatusFilterOptions)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, ((object)(o)), false, null);
            if (needType) WriteXsiType(@"PTZStatusFilterOptions", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_0 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia++) {
                    System.Xml.XmlAttribute a_0_0 = ((System.Xml.XmlAttribute)(a_0[ia]));
                    WriteXmlAttribute(a_0_0, ((object)(o)));
                }
            }
            // The two required flags are always written in XmlConvert's lexical form, so true
            // becomes "true" and false becomes "false".
            WriteElementStringRaw(@"PanTiltStatusSupported", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.PanTiltStatusSupported))));
            WriteElementStringRaw(@"ZoomStatusSupported", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.ZoomStatusSupported))));
            // Extra elements go between the required and the optional flags. An unknown element
            // that was read after the optional flags therefore moves ahead of them on a round
            // trip.
            System.Xml.XmlElement[] a_3 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_3 != null)) {
                for (int ia = 0; (ia < a_3.Length); ia++) {
                    if (((System.Xml.XmlElement)(a_3[ia]) != null)) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a_3[ia])), "", null, false, true);
                    }
                    else if ((a_3[ia] == null)) {
                    }
                    else throw CreateInvalidAnyTypeException(a_3[ia]);
                }
            }
            // An optional flag is written only when its Specified companion is true. With
            // PanTiltPositionSupportedSpecified false, the element is absent even if
            // PanTiltPositionSupported is true.
            if (o.PanTiltPositionSupportedSpecified) {
                WriteElementStringRaw(@"PanTiltPositionSupported", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.PanTiltPositionSupported))));
            }
            if (o.ZoomPositionSupportedSpecified) {
                WriteElementStringRaw(@"ZoomPositionSupported", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.ZoomPositionSupported))));
            }
            // Extension is written last and is left out when it is null.
            Write2_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((PTZStatusFilterOptionsExtension)(o.Extension)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// The extension's content consists only of the elements in Any. It follows the same null
        /// and exact-type rules as the other writers.
        /// </summary>
        private void Write2_Item(string n, string ns, PTZStatusFilterOptionsExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(PTZStatusFilterOptionsExtension)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, ((object)(o)), false, null);
            if (needType) WriteXsiType(@"PTZStatusFilterOptionsExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a_0 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia++) {
                    if (((System.Xml.XmlElement)(a_0[ia]) != null)) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a_0[ia])), "", null, false, true);
                    }
                    else if ((a_0[ia] == null)) {
                    }
                    else throw CreateInvalidAnyTypeException(a_0[ia]);
                }
            }
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    /// <summary>
    /// Builds the object graph from XML. The base reader's initialisation calls InitIDs to fill the
    /// idN fields, and every name check in the ReadN methods compares against those fields.
    /// </summary>
    public class XmlSerializationReaderGetMetadataConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// These fields hold interned local names and namespace URIs taken from the reader's name
        /// table. Comparing references to them works only because the reader returns names atomised
        /// in that same table.
        /// </summary>
        private string id1_Item;
        private string id2_Item;
        private string id5_MetadataConfigurationOptions;
        private string id12_Extension;
        private string id11_ZoomPositionSupported;
        private string id8_PanTiltStatusSupported;
        private string id3_Item;
        private string id4_Options;
        private string id10_PanTiltPositionSupported;
        private string id9_ZoomStatusSupported;
        private string id13_Item;
        private string id6_Item;
        private string id7_PTZStatusFilterOptions;
        
        /// <summary>
        /// Returns the parsed response when the current content node is the expected root in the
        /// media namespace, and throws for any other element. When no element is present, for
        /// example on an empty stream, it reports an UnknownNode and returns null.
        /// </summary>
        public object Read6_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // This is reference equality, not string equality. Both sides come from the same
                // name table, so equal names are the same instance.
                if (((object)(Reader.LocalName) == (object)(id1_Item) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                    o = Read5_Item(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetMetadataConfigurationOptionsResponse");
            }
            return o;
        }
        
        /// <summary>
        /// Read6_Item calls this with both flags false, so the xsi:type and xsi:nil steps are
        /// skipped and a non-null object is always created.
        /// </summary>
        private GetMetadataConfigurationOptionsResponse Read5_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null)) {
                if (((object)(xsiType.Name) != (object)(id3_Item) || (object)(xsiType.Namespace) != (object)(id2_Item))) throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            GetMetadataConfigurationOptionsResponse o = new GetMetadataConfigurationOptionsResponse();
            bool[] paramsRead = new bool[1];
            // Attributes other than namespace declarations are reported to UnknownNode and then
            // dropped. Nothing on the response keeps them.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing response element yields an object whose Options is null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // The iteration counter and the saved reader count let CheckReaderCount detect a pass
            // that did not move the reader, which would otherwise loop forever.
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            // The loop stops at the parent's end tag or at the end of input.
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // paramsRead[0] admits Options only once. A second Options element falls
                    // through to UnknownNode and is skipped, so the first one wins.
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(id4_Options) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                        o.Options = Read4_MetadataConfigurationOptions(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Options");
                    }
                }
                else {
                    // Text and other non-element nodes among the children are also reported and
                    // skipped.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Options");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag, which leaves the reader positioned after this element for
            // the caller.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Keeps unknown attributes in AnyAttr and unknown or repeated child elements in Any
        /// instead of discarding them.
        /// </summary>
        private MetadataConfigurationOptions Read4_MetadataConfigurationOptions(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null)) {
                if (((object)(xsiType.Name) != (object)(id5_MetadataConfigurationOptions) || (object)(xsiType.Namespace) != (object)(id6_Item))) throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            MetadataConfigurationOptions o = new MetadataConfigurationOptions();
            // a_1 and ca_1 collect extra child elements, and a_2 and ca_2 collect extra
            // attributes. Each array grows through EnsureArrayIndex and is trimmed to its count by
            // ShrinkArray.
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Each attribute is copied as an XmlAttribute node created by the reader's
                    // Document before it is stored.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute))));
                    a_2[ca_2++] = attr;
                }
            }
            // Any and AnyAttr are assigned here, again on the empty-element path and again after
            // the child loop. The last assignment reached is the one that counts, and only the one
            // after the loop includes collected child elements.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // For an element with attributes but no content, the object comes back with AnyAttr
            // filled and PTZStatusFilterOptions null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = base.ReaderCount;
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Only the first PTZStatusFilterOptions is parsed into the property. A second
                    // one, or any element with another name or namespace, lands in Any. For
                    // example, two PTZStatusFilterOptions children give one parsed property and
                    // one entry in Any.
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(id7_PTZStatusFilterOptions) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.PTZStatusFilterOptions = Read3_PTZStatusFilterOptions(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        a_1 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement))));
                        // ReadXmlNode consumes the whole element subtree, so the reader is already
                        // past it when MoveToContent runs.
                        a_1[ca_1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:PTZStatusFilterOptions");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // When nothing was collected the array was never allocated, and trimming with
            // isNullable true then leaves the property null rather than an empty array.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Children are matched by name and namespace in any order, and each known child is taken
        /// at most once. The values land in the same properties that the writer emits.
        /// </summary>
        private PTZStatusFilterOptions Read3_PTZStatusFilterOptions(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null)) {
                if (((object)(xsiType.Name) != (object)(id7_PTZStatusFilterOptions) || (object)(xsiType.Namespace) != (object)(id6_Item))) throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            PTZStatusFilterOptions o = new PTZStatusFilterOptions();
            System.Xml.XmlElement[] a_3 = null;
            int ca_3 = 0;
            System.Xml.XmlAttribute[] a_4 = null;
            int ca_4 = 0;
            // Slots 0, 1, 3, 4 and 5 guard the five known children. A repeat of any of them is
            // stored in Any as an extra element.
            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_4 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlAttribute))));
                    a_4[ca_4++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // This takes the same early return as in Read4: attributes are kept, and Any stays
            // null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = base.ReaderCount;
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(id8_PanTiltStatusSupported) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0 with surrounding
                        // whitespace. Any other text throws FormatException, which aborts the
                        // whole read.
                        o.PanTiltStatusSupported = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(id9_ZoomStatusSupported) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.ZoomStatusSupported = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[3] && ((object)(Reader.LocalName) == (object)(id10_PanTiltPositionSupported) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // Setting the Specified flag records that the element was present, so the
                        // writer emits it again. An absent element leaves the flag false and the
                        // value at its default.
                        o.PanTiltPositionSupportedSpecified = true;
                        o.PanTiltPositionSupported = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if ((!paramsRead[4] && ((object)(Reader.LocalName) == (object)(id11_ZoomPositionSupported) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        o.ZoomPositionSupportedSpecified = true;
                        o.ZoomPositionSupported = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else if (!paramsRead[5] && ((object)(Reader.LocalName) == (object)(id12_Extension) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        // A missing Extension leaves the property null, and the writer then leaves
                        // it out.
                        o.Extension = Read2_Item(false, false);
                        paramsRead[5] = true;
                    }
                    else {
                        a_3 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlElement))));
                        a_3[ca_3++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element child nodes, such as stray text, are reported and skipped. The
                    // string lists the names that were expected at this point.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:PanTiltStatusSupported, http://www.onvif.org/ver10/schema:ZoomStatusSupported, http://www.onvif.org/ver10/schema:PanTiltPositionSupported, http://www.onvif.org/ver10/schema:ZoomPositionSupported, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// The extension has no named children, so every child element goes into Any. Attributes
        /// are reported through UnknownNode and dropped.
        /// </summary>
        private PTZStatusFilterOptionsExtension Read2_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null)) {
                if (((object)(xsiType.Name) != (object)(id13_Item) || (object)(xsiType.Namespace) != (object)(id6_Item))) throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            PTZStatusFilterOptionsExtension o = new PTZStatusFilterOptionsExtension();
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // An empty extension element gives an object whose Any is null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = base.ReaderCount;
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_1 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement))));
                    a_1[ca_1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Atomises every name and namespace into the reader's name table. The ReadN methods
        /// compare references against the returned instances, so a name that is missing here can
        /// never match.
        /// </summary>
        protected override void InitIDs() {
            id1_Item = Reader.NameTable.Add(@"GetMetadataConfigurationOptionsResponse");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            id5_MetadataConfigurationOptions = Reader.NameTable.Add(@"MetadataConfigurationOptions");
            id12_Extension = Reader.NameTable.Add(@"Extension");
            id11_ZoomPositionSupported = Reader.NameTable.Add(@"ZoomPositionSupported");
            id8_PanTiltStatusSupported = Reader.NameTable.Add(@"PanTiltStatusSupported");
            id3_Item = Reader.NameTable.Add(@"");
            id4_Options = Reader.NameTable.Add(@"Options");
            id10_PanTiltPositionSupported = Reader.NameTable.Add(@"PanTiltPositionSupported");
            id9_ZoomStatusSupported = Reader.NameTable.Add(@"ZoomStatusSupported");
            id13_Item = Reader.NameTable.Add(@"PTZStatusFilterOptionsExtension");
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id7_PTZStatusFilterOptions = Reader.NameTable.Add(@"PTZStatusFilterOptions");
        }
    }

    /// <summary>
    /// Pairs the reader and writer classes, so the base XmlSerializer gets a fresh instance for
    /// each Deserialize or Serialize call.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetMetadataConfigurationOptionsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetMetadataConfigurationOptionsResponse();
        }
    }
    
    public sealed class GetMetadataConfigurationOptionsResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// IsStartElement first moves to content, so leading whitespace and the XML declaration are
        /// passed over before the root name and namespace are compared.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetMetadataConfigurationOptionsResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// The casts here and in Deserialize rely on CreateReader and CreateWriter above. A reader
        /// or writer of another type would cause an InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetMetadataConfigurationOptionsResponse)(writer)).Write6_Item(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetMetadataConfigurationOptionsResponse)(reader)).Read6_Item();
        }
    }
    
    /// <summary>
    /// Maps the response type to its serializer for XmlSerializer lookups. Every lookup key joins
    /// the type's full name with the media namespace.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Each access returns a new reader, so no parsing state is shared between callers.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetMetadataConfigurationOptionsResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetMetadataConfigurationOptionsResponse();
            }
        }
        
        /// <summary>
        /// The table is built on first access. It is filled into a local and stored only if the
        /// field is still null, so the field only ever holds a complete table.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The value is the name of the reader's entry point for this type.
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetMetadataConfigurationOptionsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read6_Item";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The value is the name of the writer's entry point for this type.
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetMetadataConfigurationOptionsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write6_Item";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Unlike the indexer used in the other two tables, Add would throw on a
                    // duplicate key. With a single key in a fresh table, that cannot happen.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetMetadataConfigurationOptionsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetMetadataConfigurationOptionsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact response type qualifies, so derived types return false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media.GetMetadataConfigurationOptionsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on each call for the response type, and null for any other
        /// type, matching CanSerialize.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media.GetMetadataConfigurationOptionsResponse))) {
                return new GetMetadataConfigurationOptionsResponseSerializer();
            }
            return null;
        }
    }
}
