/*
 * Reads a GetRecordingJobConfigurationResponse XML message into the matching object graph.
 * Read9_Item checks the root element and hands it to Read8_Item, which reads JobConfiguration
 * through Read7_RecordingJobConfiguration. That method calls Read5_RecordingJobSource for each
 * Source and Read6_Item for Extension. Read5 in turn uses Read2_SourceReference,
 * Read3_RecordingJobTrack and Read4_RecordingJobSourceExtension. Every Read method follows one
 * pattern: check xsi:type, create the object, scan attributes, return early on an empty element,
 * loop over child elements, assign collected arrays, and consume the end tag. Names are compared
 * by reference against strings that InitIDs placed in the reader's name table, so InitIDs must
 * have run on this reader first.
 */
namespace Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobConfigurationResponse {
    using System.Xml.Serialization;


    public class XmlSerializationReaderGetRecordingJobConfigurationResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each id field holds the name-table instance of one element name, type name or namespace,
        /// set by InitIDs. The casts to object in the Read methods compare references, which equals
        /// a string comparison only because the reader hands back atomized strings from that same
        /// table.
        /// </summary>
        private string id7_RecordingToken;
        
        private string id12_Item;
        
        private string id16_Tracks;
        
        private string id8_Mode;
        
        private string id1_Item;
        
        private string id9_Priority;
        
        private string id22_Type;
        
        private string id23_Token;
        
        private string id5_RecordingJobConfiguration;
        
        private string id10_Source;
        
        private string id2_Item;
        
        private string id11_Extension;
        
        private string id20_Destination;
        
        private string id18_RecordingJobTrack;
        
        private string id6_Item;
        
        private string id13_RecordingJobSource;
        
        private string id14_SourceToken;
        
        private string id21_SourceReference;
        
        private string id17_RecordingJobSourceExtension;
        
        private string id3_Item;
        
        private string id15_AutoCreateReceiver;
        
        private string id19_SourceTag;
        
        private string id4_JobConfiguration;

        /// <summary>
        /// Entry point for deserialization. It returns the parsed response, or null when no element
        /// is found.
        /// </summary>
        public object Read9_Item() {
            object o = null;
            // Skips the XML declaration, whitespace and comments so NodeType reflects the first
            // real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)this.id1_Item) 
                            && ((object)(Reader.NamespaceURI) == (object)this.id2_Item)) {
                    o = this.Read8_Item(false, true);
                }
                else {
                    // The root element has the wrong name or namespace, so the whole document is
                    // rejected instead of skipped.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Reached when the content is not an element, for example at end of input. The
                // node goes to UnknownNode and the method returns null.
                this.UnknownNode(null, "http://www.onvif.org/ver10/recording/wsdl:GetRecordingJobConfigurationResponse");
            }
            return ((object)(o));
        }

        /// <summary>
        /// Builds the response object from the current element and reads at most one
        /// JobConfiguration child. Extra attributes and children are reported through UnknownNode
        /// and skipped rather than rejected.
        /// </summary>
        private Ion.Services.Web.OnVif.Recording.GetRecordingJobConfigurationResponse Read8_Item(bool isNullable, bool checkType) {
            // The xsi:type attribute is only looked up when checkType is true, and every caller in
            // this class passes true.
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // Throws only when an xsi:type attribute is present and names some other type or
            // namespace. A missing xsi:type is accepted.
            if (((checkType 
                        && (xsiType != null)) 
                        && ((((object)(xsiType.Name) != (object)this.id3_Item) 
                        || ((object)(xsiType.Namespace) != (object)this.id2_Item)) 
                        && (((object)(xsiType.Name) != (object)this.id3_Item) 
                        || ((object)(xsiType.Namespace) != (object)this.id2_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            // isNull can only become true when isNullable is set. All callers here pass false, so
            // xsi:nil is never honoured and an object is always built.
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Recording.GetRecordingJobConfigurationResponse o = new Ion.Services.Web.OnVif.Recording.GetRecordingJobConfigurationResponse();
            // One flag per single-valued member: the first matching child fills it, and a repeat
            // then falls to UnknownNode.
            bool[] paramsRead = new bool[1];
            // Attributes other than namespace declarations have no member here, so each is
            // reported and ignored.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // Moves back from the last attribute to the element itself so IsEmptyElement and
            // ReadStartElement act on the element.
            Reader.MoveToElement();
            // A self-closing element yields an object with JobConfiguration left unset. Skip
            // consumes the element so the caller resumes after it.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // Loop counters passed to CheckReaderCount, which checks on each pass that the reader
            // has moved forward.
            int whileIterations2 = 0;
            int readerCount3 = ReaderCount;
            // Runs until the closing tag of this element, or the end of input if the document is
            // cut short.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && (((object)(Reader.LocalName) == (object)this.id4_JobConfiguration) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id2_Item)))) {
                        o.JobConfiguration = this.Read7_RecordingJobConfiguration(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        // A second JobConfiguration, or an element with another name or namespace,
                        // is skipped here.
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/recording/wsdl:JobConfiguration");
                    }
                }
                else {
                    // Text and other non-element nodes among the children are skipped the same
                    // way.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/recording/wsdl:JobConfiguration");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount3);
            }
            // Consumes this element's closing tag so the caller continues at the next sibling.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one RecordingJobConfiguration. RecordingToken, Mode, Priority and Extension are
        /// single-valued, Source may repeat, and every non-namespace attribute is kept in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RecordingJobConfiguration Read7_RecordingJobConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((((object)(xsiType.Name) != (object)this.id5_RecordingJobConfiguration) 
                        || ((object)(xsiType.Namespace) != (object)this.id6_Item)) 
                        && (((object)(xsiType.Name) != (object)this.id5_RecordingJobConfiguration) 
                        || ((object)(xsiType.Namespace) != (object)this.id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobConfiguration o = new Ion.Services.Web.OnVif.Common.RecordingJobConfiguration();
            // Local buffers with fill counts: a_9_0/ia_9_0 collect Source entries and
            // a_10_0/ia_10_0 collect attributes. Both are copied to the object only once
            // collection ends.
            Ion.Services.Web.OnVif.Common.RecordingJobSource[] a_9_0 = null;
            int ia_9_0 = 0;
            System.Xml.XmlAttribute[] a_10_0 = null;
            int ia_10_0 = 0;
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Unlike Read8_Item, unknown attributes are not rejected here. Each is
                    // materialized as an XmlAttribute and appended to the AnyAttr buffer.
                    System.Xml.XmlAttribute anyAttr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(anyAttr);
                    a_10_0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_10_0, ia_10_0, typeof(System.Xml.XmlAttribute))));
                    a_10_0[ia_10_0++] = ((System.Xml.XmlAttribute)(anyAttr));
                }
            }
            // No Source has been read yet, so Source gets the result of ShrinkArray for an empty
            // buffer, while AnyAttr receives the attributes gathered so far.
            o.Source = ((Ion.Services.Web.OnVif.Common.RecordingJobSource[])(ShrinkArray(a_9_0, ia_9_0, typeof(Ion.Services.Web.OnVif.Common.RecordingJobSource), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_10_0, ia_10_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                // The empty-element path assigns both arrays again before returning, so the object
                // matches what the full path would produce for no children.
                o.Source = ((Ion.Services.Web.OnVif.Common.RecordingJobSource[])(ShrinkArray(a_9_0, ia_9_0, typeof(Ion.Services.Web.OnVif.Common.RecordingJobSource), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_10_0, ia_10_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount5 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && (((object)(Reader.LocalName) == (object)this.id7_RecordingToken) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item)))) {
                        // Stored as the raw element text with no whitespace processing.
                        o.RecordingToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && (((object)(Reader.LocalName) == (object)this.id8_Mode) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item)))) {
                        o.Mode = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[2] 
                                && (((object)(Reader.LocalName) == (object)this.id9_Priority) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item)))) {
                        // XmlConvert.ToInt32 throws on text that is not an xs:int. For example,
                        // "high" gives a FormatException and "3000000000" gives an
                        // OverflowException, which aborts the whole read.
                        o.Priority = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (((object)(Reader.LocalName) == (object)this.id10_Source) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item)) {
                        // EnsureArrayIndex returns a buffer large enough for index ia_9_0,
                        // allocating or enlarging it when needed.
                        a_9_0 = ((Ion.Services.Web.OnVif.Common.RecordingJobSource[])(EnsureArrayIndex(a_9_0, ia_9_0, typeof(Ion.Services.Web.OnVif.Common.RecordingJobSource))));
                        a_9_0[ia_9_0++] = this.Read5_RecordingJobSource(false, true);
                    }
                    else if ((!paramsRead[4] 
                                && (((object)(Reader.LocalName) == (object)this.id11_Extension) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item)))) {
                        o.Extension = this.Read6_Item(false, true);
                        paramsRead[4] = true;
                    }
                    else {
                        // Reached for elements outside the schema namespace, unknown names, or a
                        // repeated RecordingToken, Mode, Priority or Extension. The listed names
                        // are passed only as the expected set for reporting.
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:RecordingToken, http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Priority, http://www.onvif.org/ver10/schema:Source, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:RecordingToken, http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Priority, http://www.onvif.org/ver10/schema:Source, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount5);
            }
            // Trims the Source buffer to its count. Three entries give an array of length three,
            // and with none the nullable ShrinkArray leaves the property null.
            o.Source = ((Ion.Services.Web.OnVif.Common.RecordingJobSource[])(ShrinkArray(a_9_0, ia_9_0, typeof(Ion.Services.Web.OnVif.Common.RecordingJobSource), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_10_0, ia_10_0, typeof(System.Xml.XmlAttribute), true)));
            // Consumes the closing tag only after the arrays are assigned, so the object is
            // complete when the caller resumes.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a RecordingJobConfigurationExtension by keeping every child element as a raw
        /// XmlElement in Any. Its attributes are reported as unknown and not stored.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension Read6_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((((object)(xsiType.Name) != (object)this.id12_Item) 
                        || ((object)(xsiType.Namespace) != (object)this.id6_Item)) 
                        && (((object)(xsiType.Name) != (object)this.id12_Item) 
                        || ((object)(xsiType.Namespace) != (object)this.id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension o = new Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension();
            System.Xml.XmlElement[] a_0_0 = null;
            int ia_0_0 = 0;
            bool[] paramsRead = new bool[1];
            // This type has no attribute members, so every non-namespace attribute goes to
            // UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0_0, ia_0_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount7 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each child element is appended regardless of its name or namespace. There is
                    // no expected list for this type.
                    a_0_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0_0, ia_0_0, typeof(System.Xml.XmlElement))));
                    // ReadXmlNode(false) reads the whole child subtree as a DOM node and leaves
                    // the reader after it.
                    a_0_0[ia_0_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    // Only text and other non-element nodes reach here, and they are skipped.
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount7);
            }
            // With no child elements the nullable ShrinkArray leaves Any null rather than an empty
            // array.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0_0, ia_0_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one RecordingJobSource. SourceToken is parsed as a SourceReference,
        /// AutoCreateReceiver as an optional boolean, Tracks may repeat, Extension is read once,
        /// and all other attributes are kept in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RecordingJobSource Read5_RecordingJobSource(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((((object)(xsiType.Name) != (object)this.id13_RecordingJobSource) 
                        || ((object)(xsiType.Namespace) != (object)this.id6_Item)) 
                        && (((object)(xsiType.Name) != (object)this.id13_RecordingJobSource) 
                        || ((object)(xsiType.Namespace) != (object)this.id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobSource o = new Ion.Services.Web.OnVif.Common.RecordingJobSource();
            // a_0_0 collects Tracks entries and a_1_2 collects attributes, each with its own fill
            // count.
            Ion.Services.Web.OnVif.Common.RecordingJobTrack[] a_0_0 = null;
            int ia_0_0 = 0;
            System.Xml.XmlAttribute[] a_1_2 = null;
            int ia_1_2 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute anyAttr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(anyAttr);
                    a_1_2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_1_2, ia_1_2, typeof(System.Xml.XmlAttribute))));
                    a_1_2[ia_1_2++] = ((System.Xml.XmlAttribute)(anyAttr));
                }
            }
            o.Tracks = ((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])(ShrinkArray(a_0_0, ia_0_0, typeof(Ion.Services.Web.OnVif.Common.RecordingJobTrack), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_1_2, ia_1_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Tracks = ((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])(ShrinkArray(a_0_0, ia_0_0, typeof(Ion.Services.Web.OnVif.Common.RecordingJobTrack), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_1_2, ia_1_2, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations9 = 0;
            int readerCount10 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && (((object)(Reader.LocalName) == (object)this.id14_SourceToken) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item)))) {
                        // Nested read. It returns with the reader past the SourceToken element, so
                        // the loop continues at the next sibling.
                        o.SourceToken = this.Read2_SourceReference(false, true);
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && (((object)(Reader.LocalName) == (object)this.id15_AutoCreateReceiver) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item)))) {
                        // The Specified flag is what marks the boolean as present, so a false
                        // value is not confused with an absent element.
                        o.AutoCreateReceiverSpecified = true;
                        // XmlConvert.ToBoolean accepts "true", "false", "1" and "0" after trimming
                        // whitespace. Anything else throws FormatException.
                        o.AutoCreateReceiver = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((object)(Reader.LocalName) == (object)this.id16_Tracks) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item)) {
                        a_0_0 = ((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])(EnsureArrayIndex(a_0_0, ia_0_0, typeof(Ion.Services.Web.OnVif.Common.RecordingJobTrack))));
                        a_0_0[ia_0_0++] = this.Read3_RecordingJobTrack(false, true);
                    }
                    else if ((!paramsRead[3] 
                                && (((object)(Reader.LocalName) == (object)this.id11_Extension) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item)))) {
                        o.Extension = this.Read4_RecordingJobSourceExtension(false, true);
                        paramsRead[3] = true;
                    }
                    else {
                        // A repeated SourceToken, AutoCreateReceiver or Extension, or an unknown
                        // element, is skipped here.
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SourceToken, http://www.onvif.org/ver10/schema:AutoCreateReceiver, http://www.onvif.org/ver10/schema:Tracks, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SourceToken, http://www.onvif.org/ver10/schema:AutoCreateReceiver, http://www.onvif.org/ver10/schema:Tracks, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations9, ref readerCount10);
            }
            // Tracks and AnyAttr are trimmed to their counts. An empty buffer leaves the property
            // null.
            o.Tracks = ((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])(ShrinkArray(a_0_0, ia_0_0, typeof(Ion.Services.Web.OnVif.Common.RecordingJobTrack), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_1_2, ia_1_2, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a RecordingJobSourceExtension the same way Read6_Item reads the configuration
        /// extension: child elements go into Any as raw XmlElements, and attributes are reported
        /// and skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension Read4_RecordingJobSourceExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((((object)(xsiType.Name) != (object)this.id17_RecordingJobSourceExtension) 
                        || ((object)(xsiType.Namespace) != (object)this.id6_Item)) 
                        && (((object)(xsiType.Name) != (object)this.id17_RecordingJobSourceExtension) 
                        || ((object)(xsiType.Namespace) != (object)this.id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension o = new Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension();
            System.Xml.XmlElement[] a_0_0 = null;
            int ia_0_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0_0, ia_0_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations12 = 0;
            int readerCount13 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0_0, ia_0_0, typeof(System.Xml.XmlElement))));
                    a_0_0[ia_0_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations12, ref readerCount13);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0_0, ia_0_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one RecordingJobTrack. SourceTag and Destination are taken once each as strings.
        /// Any other child element, including a second SourceTag or Destination, is kept in Any
        /// instead of being skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RecordingJobTrack Read3_RecordingJobTrack(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((((object)(xsiType.Name) != (object)this.id18_RecordingJobTrack) 
                        || ((object)(xsiType.Namespace) != (object)this.id6_Item)) 
                        && (((object)(xsiType.Name) != (object)this.id18_RecordingJobTrack) 
                        || ((object)(xsiType.Namespace) != (object)this.id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobTrack o = new Ion.Services.Web.OnVif.Common.RecordingJobTrack();
            // a_0_0 collects the extra child elements for Any, and a_2_2 collects attributes for
            // AnyAttr.
            System.Xml.XmlElement[] a_0_0 = null;
            int ia_0_0 = 0;
            System.Xml.XmlAttribute[] a_2_2 = null;
            int ia_2_2 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute anyAttr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(anyAttr);
                    a_2_2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_2_2, ia_2_2, typeof(System.Xml.XmlAttribute))));
                    a_2_2[ia_2_2++] = ((System.Xml.XmlAttribute)(anyAttr));
                }
            }
            // Any is still empty here, so it is set from an empty buffer. Only AnyAttr holds data
            // at this point.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0_0, ia_0_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2_2, ia_2_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2_2, ia_2_2, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0_0, ia_0_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations15 = 0;
            int readerCount16 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && (((object)(Reader.LocalName) == (object)this.id19_SourceTag) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item)))) {
                        o.SourceTag = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && (((object)(Reader.LocalName) == (object)this.id20_Destination) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item)))) {
                        o.Destination = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else {
                        // This branch stores unmatched elements rather than passing them to
                        // UnknownNode. For example, `<Foo/>` inside a track ends up as one entry
                        // in Any.
                        a_0_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0_0, ia_0_0, typeof(System.Xml.XmlElement))));
                        a_0_0[ia_0_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Only text and other non-element nodes are skipped.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SourceTag, http://www.onvif.org/ver10/schema:Destination");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations15, ref readerCount16);
            }
            // Both buffers are trimmed to their counts before the closing tag is consumed.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2_2, ia_2_2, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0_0, ia_0_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a SourceReference. The Type attribute is taken into Type, other non-namespace
        /// attributes go to AnyAttr, the first Token child becomes Token, and all other child
        /// elements go to Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.SourceReference Read2_SourceReference(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((((object)(xsiType.Name) != (object)this.id21_SourceReference) 
                        || ((object)(xsiType.Namespace) != (object)this.id6_Item)) 
                        && (((object)(xsiType.Name) != (object)this.id21_SourceReference) 
                        || ((object)(xsiType.Namespace) != (object)this.id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.SourceReference o = new Ion.Services.Web.OnVif.Common.SourceReference();
            System.Xml.XmlElement[] a_0_0 = null;
            int ia_0_0 = 0;
            System.Xml.XmlAttribute[] a_2_2 = null;
            int ia_2_2 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                // Type is matched by name and namespace at most once. Any later attribute falls
                // through to the AnyAttr branch.
                if ((!paramsRead[2] 
                            && (((object)(Reader.LocalName) == (object)this.id22_Type) 
                            && ((object)(Reader.NamespaceURI) == (object)this.id3_Item)))) {
                    // CollapseWhitespace trims the value and reduces internal whitespace runs to
                    // single spaces. For example, " a   b " becomes "a b".
                    o.Type = CollapseWhitespace(Reader.Value);
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute anyAttr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(anyAttr);
                    a_2_2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_2_2, ia_2_2, typeof(System.Xml.XmlAttribute))));
                    a_2_2[ia_2_2++] = ((System.Xml.XmlAttribute)(anyAttr));
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0_0, ia_0_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2_2, ia_2_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2_2, ia_2_2, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0_0, ia_0_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations18 = 0;
            int readerCount19 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Only the first Token is taken as Token. A second Token element drops to the
                    // else branch and is kept in Any.
                    if ((!paramsRead[0] 
                                && (((object)(Reader.LocalName) == (object)this.id23_Token) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item)))) {
                        o.Token = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        a_0_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0_0, ia_0_0, typeof(System.Xml.XmlElement))));
                        a_0_0[ia_0_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Text and other non-element children are skipped.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Token");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations18, ref readerCount19);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2_2, ia_2_2, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0_0, ia_0_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks() {
        }

        /// <summary>
        /// Adds every element, type and namespace string to the reader's NameTable and stores the
        /// returned instance. The reference comparisons in the Read methods depend on these exact
        /// instances, so this must run on the same reader before any Read method.
        /// </summary>
        protected override void InitIDs() {
            this.id7_RecordingToken = Reader.NameTable.Add("RecordingToken");
            this.id12_Item = Reader.NameTable.Add("RecordingJobConfigurationExtension");
            this.id16_Tracks = Reader.NameTable.Add("Tracks");
            this.id8_Mode = Reader.NameTable.Add("Mode");
            this.id1_Item = Reader.NameTable.Add("GetRecordingJobConfigurationResponse");
            this.id9_Priority = Reader.NameTable.Add("Priority");
            this.id22_Type = Reader.NameTable.Add("Type");
            this.id23_Token = Reader.NameTable.Add("Token");
            this.id5_RecordingJobConfiguration = Reader.NameTable.Add("RecordingJobConfiguration");
            this.id10_Source = Reader.NameTable.Add("Source");
            this.id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/recording/wsdl");
            this.id11_Extension = Reader.NameTable.Add("Extension");
            this.id20_Destination = Reader.NameTable.Add("Destination");
            this.id18_RecordingJobTrack = Reader.NameTable.Add("RecordingJobTrack");
            this.id6_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id13_RecordingJobSource = Reader.NameTable.Add("RecordingJobSource");
            this.id14_SourceToken = Reader.NameTable.Add("SourceToken");
            this.id21_SourceReference = Reader.NameTable.Add("SourceReference");
            this.id17_RecordingJobSourceExtension = Reader.NameTable.Add("RecordingJobSourceExtension");
            this.id3_Item = Reader.NameTable.Add("");
            this.id15_AutoCreateReceiver = Reader.NameTable.Add("AutoCreateReceiver");
            this.id19_SourceTag = Reader.NameTable.Add("SourceTag");
            this.id4_JobConfiguration = Reader.NameTable.Add("JobConfiguration");
        }
    }
}
