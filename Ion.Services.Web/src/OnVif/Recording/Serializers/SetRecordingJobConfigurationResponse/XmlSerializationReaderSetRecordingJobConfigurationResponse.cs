/*
 * Turns a SetRecordingJobConfigurationResponse XML document into objects by recursive descent.
 * Read9_Item checks the root, Read8_Item reads its single JobConfiguration child, and each nested
 * ReadN method builds one object, reads its attributes, then loops over child elements until the
 * closing tag. Every method compares names by reference against string atoms that InitIDs stores
 * in the reader's name table, so InitIDs must run before any read. Repeated child elements are
 * gathered into growing arrays that are trimmed to size at the end, and extension points keep
 * unrecognised content as raw XmlElement or XmlAttribute nodes.
 */
namespace Ion.Services.Web.OnVif.Recording.Serializers.SetRecordingJobConfigurationResponse {
    using System.Xml.Serialization;
    using System.Xml;
    using System;
    
    
    public class XmlSerializationReaderSetRecordingJobConfigurationResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each idN field holds a string atomised by InitIDs in the reader's name table. The reader
        /// returns those same instances for LocalName and NamespaceURI, so the name checks below
        /// use object reference equality instead of string comparison.
        /// </summary>
        private string id7_RecordingToken;
        
        private string id12_Item;
        
        private string id16_Tracks;
        
        private string id8_Mode;
        
        /// <summary>
        /// Local name of the expected root element, checked together with id2_Item in Read9_Item.
        /// </summary>
        private string id1_Item;
        
        private string id9_Priority;
        
        private string id22_Type;
        
        private string id23_Token;
        
        private string id5_RecordingJobConfiguration;
        
        private string id10_Source;
        
        /// <summary>
        /// Recording WSDL namespace. Only the root element and its JobConfiguration child are
        /// matched in it, while every element nested below them is matched against id6_Item.
        /// </summary>
        private string id2_Item;
        
        private string id11_Extension;
        
        private string id20_Destination;
        
        private string id18_RecordingJobTrack;
        
        /// <summary>
        /// Schema namespace used for every element-name and xsi:type check from
        /// RecordingJobConfiguration downward.
        /// </summary>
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
        /// Entry point named in ReadMethods. After MoveToContent, the current node must be the root
        /// element in the recording namespace, otherwise an exception is thrown. If no element is
        /// found at all, as on empty input, the node is reported through UnknownNode and null is
        /// returned.
        /// </summary>
        public object Read9_Item() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(this.Reader.LocalName) == (object)(this.id1_Item) && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read8_Item(false, true);
                }
                else {
                    // A different root element is fatal here, unlike unexpected children further
                    // down, which are only reported and skipped.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver10/recording/wsdl:SetRecordingJobConfigurationResponse");
            }
            return ((object)(o));
        }

        /// <summary>
        /// Builds the response object. The root carries no data in attributes, so any non-xmlns
        /// attribute is only reported, and the JobConfiguration child is read through
        /// Read7_RecordingJobConfiguration.
        /// </summary>
        private Ion.Services.Web.OnVif.Recording.SetRecordingJobConfigurationResponse Read8_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            // Every call in this reader passes isNullable as false, so xsi:nil is never consulted
            // and a nil element still produces an object.
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // With checkType set, an xsi:type on the element must match the expected type name and
            // namespace, otherwise CreateUnknownTypeException aborts the read. An absent xsi:type
            // is accepted.
            if (checkType) {
                if ((object)(xsiType) == null || ((object)(xsiType.Name) == (object)(this.id3_Item) && (object)(xsiType.Namespace) == (object)(this.id2_Item))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Recording.SetRecordingJobConfigurationResponse o = new Ion.Services.Web.OnVif.Recording.SetRecordingJobConfigurationResponse();
            // One flag per single-valued member. Once JobConfiguration has been read, a second
            // JobConfiguration element falls through to UnknownNode and is skipped rather than
            // overwriting the first.
            bool[] paramsRead0 = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            // MoveToElement returns from the attribute cursor to the element, so IsEmptyElement
            // and ReadStartElement act on the element itself.
            this.Reader.MoveToElement();
            // A self-closing root yields an object whose JobConfiguration stays unset. Skip
            // consumes the element, since there is no end tag for ReadEndElement to read.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            // whileIterations and readerCount feed CheckReaderCount, which can stop the loop with
            // an exception when iterations keep running without the reader moving forward.
            int whileIterations9 = 0;
            int readerCount9 = this.ReaderCount;
            // The loop ends at this element's end tag or at end of input. Text and unknown
            // elements are handed to UnknownNode, which skips them so the loop keeps advancing.
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (!paramsRead0[0] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id4_JobConfiguration) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        o.JobConfiguration = this.Read7_RecordingJobConfiguration(false, true);
                        paramsRead0[0] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/recording/wsdl:JobConfiguration");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/recording/wsdl:JobConfiguration");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
            // Consumes the root's end tag so the reader rests after the whole response.
            this.ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a RecordingJobConfiguration in the schema namespace. Every attribute other than an
        /// xmlns declaration is kept as an XmlAttribute in AnyAttr. RecordingToken, Mode, Priority
        /// and Extension are each taken once, and Source may repeat any number of times. Children
        /// may arrive in any order, since each branch tests only its name and its own flag.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RecordingJobConfiguration Read7_RecordingJobConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if ((object)(xsiType) == null || ((object)(xsiType.Name) == (object)(this.id5_RecordingJobConfiguration) && (object)(xsiType.Namespace) == (object)(this.id6_Item))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobConfiguration o = new Ion.Services.Web.OnVif.Common.RecordingJobConfiguration();
            // a_10_0 collects Source items and ca_10_0 counts them. EnsureArrayIndex grows the
            // buffer as needed, and ShrinkArray trims it to ca_10_0 entries when the member is
            // assigned.
            Ion.Services.Web.OnVif.Common.RecordingJobSource[] a_10_0 = null;
            int ca_10_0 = 0;
            // a_13_0 and ca_13_0 do the same for the attributes stored in AnyAttr.
            System.Xml.XmlAttribute[] a_13_0 = null;
            int ca_13_0 = 0;
            // Flags are indexed by member position; the Source branch checks no flag because it
            // may repeat.
            bool[] paramsRead5 = new bool[6];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    // Document.ReadNode copies the current attribute and its value into a new
                    // XmlAttribute owned by the reader's XmlDocument.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_13_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_13_0, ca_13_0, typeof(System.Xml.XmlAttribute))));
                    a_13_0[ca_13_0++] = attr;
                }
            }
            // Source and AnyAttr are assigned right after the attributes, so an empty element
            // already has its final values. With no attributes AnyAttr is null, because
            // ShrinkArray's last argument allows a null result for an empty buffer.
            o.Source = ((Ion.Services.Web.OnVif.Common.RecordingJobSource[])(this.ShrinkArray(a_10_0, ca_10_0, typeof(Ion.Services.Web.OnVif.Common.RecordingJobSource), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_13_0, ca_13_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // A self-closing element has no children, so Source stays null and only attributes are
            // kept.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Source = ((Ion.Services.Web.OnVif.Common.RecordingJobSource[])(this.ShrinkArray(a_10_0, ca_10_0, typeof(Ion.Services.Web.OnVif.Common.RecordingJobSource), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_13_0, ca_13_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (!paramsRead5[0] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id7_RecordingToken) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // ReadElementString returns the element's text and moves past it. It
                        // throws if the element contains child elements, so RecordingToken must be
                        // simple text.
                        o.RecordingToken = this.Reader.ReadElementString();
                        paramsRead5[0] = true;
                    }
                    else {
                        if (!paramsRead5[1] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id8_Mode) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                            o.Mode = this.Reader.ReadElementString();
                            paramsRead5[1] = true;
                        }
                        else {
                            if (!paramsRead5[2] 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id9_Priority) 
                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                // Priority must be xsd:int text. XmlConvert.ToInt32 accepts
                                // surrounding whitespace but throws on text such as 'high', or on
                                // 2147483648, which exceeds Int32.MaxValue; either way the whole
                                // read fails.
                                o.Priority = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead5[2] = true;
                            }
                            else {
                                // Source has no read-once flag, so each occurrence is appended.
                                // For example, three Source elements make EnsureArrayIndex
                                // allocate a buffer of 32, and ShrinkArray later copies out an
                                // array of length 3.
                                if (((object)(this.Reader.LocalName) == (object)(this.id10_Source) 
                                            && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                    a_10_0 = ((Ion.Services.Web.OnVif.Common.RecordingJobSource[])(this.EnsureArrayIndex(a_10_0, ca_10_0, typeof(Ion.Services.Web.OnVif.Common.RecordingJobSource))));
                                    a_10_0[ca_10_0++] = this.Read5_RecordingJobSource(false, true);
                                }
                                else {
                                    if (!paramsRead5[4] 
                                                && ((object)(this.Reader.LocalName) == (object)(this.id11_Extension) 
                                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                        o.Extension = this.Read6_Item(false, true);
                                        paramsRead5[4] = true;
                                    }
                                    else {
                                        // Unmatched elements, including those in the recording
                                        // namespace and repeats of read-once members, are reported
                                        // and skipped. The string lists the expected names passed
                                        // along with the unknown-element report.
                                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:RecordingToken, http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Priority, http://www.onvif.org/ver10/schema:Source, http://www.onvif.org/ver10/schema:Extension");
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:RecordingToken, http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Priority, http://www.onvif.org/ver10/schema:Source, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            // This final assignment after the loop publishes the collected Source items and
            // attributes.
            o.Source = ((Ion.Services.Web.OnVif.Common.RecordingJobSource[])(this.ShrinkArray(a_10_0, ca_10_0, typeof(Ion.Services.Web.OnVif.Common.RecordingJobSource), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_13_0, ca_13_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a RecordingJobConfigurationExtension. It has no named members, so attributes are
        /// only reported, and every child element, whatever its name or namespace, is kept verbatim
        /// as an XmlElement in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension Read6_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if ((object)(xsiType) == null || ((object)(xsiType.Name) == (object)(this.id12_Item) && (object)(xsiType.Namespace) == (object)(this.id6_Item))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension o = new Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension();
            System.Xml.XmlElement[] a_2_0 = null;
            int ca_2_0 = 0;
            bool[] paramsRead6 = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations8 = 0;
            int readerCount8 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_2_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2_0, ca_2_0, typeof(System.Xml.XmlElement))));
                    // ReadXmlNode(false) copies the whole subtree of the current element and
                    // advances past it, so the loop progresses even for deeply nested content.
                    a_2_0[ca_2_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Text or other non-element content between children is reported with an empty
                    // expected-name list and skipped.
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
            // Any is null when the extension had no child elements.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a RecordingJobSource. Attributes go to AnyAttr, SourceToken is read once as a
        /// SourceReference, AutoCreateReceiver once as a boolean, Tracks any number of times, and
        /// Extension once through Read4_RecordingJobSourceExtension.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RecordingJobSource Read5_RecordingJobSource(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if ((object)(xsiType) == null || ((object)(xsiType.Name) == (object)(this.id13_RecordingJobSource) && (object)(xsiType.Namespace) == (object)(this.id6_Item))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobSource o = new Ion.Services.Web.OnVif.Common.RecordingJobSource();
            // a_11_0 and ca_11_0 buffer the Tracks items the same way Source items are buffered in
            // Read7_RecordingJobConfiguration.
            Ion.Services.Web.OnVif.Common.RecordingJobTrack[] a_11_0 = null;
            int ca_11_0 = 0;
            System.Xml.XmlAttribute[] a_13_0 = null;
            int ca_13_0 = 0;
            bool[] paramsRead3 = new bool[5];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_13_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_13_0, ca_13_0, typeof(System.Xml.XmlAttribute))));
                    a_13_0[ca_13_0++] = attr;
                }
            }
            o.Tracks = ((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])(this.ShrinkArray(a_11_0, ca_11_0, typeof(Ion.Services.Web.OnVif.Common.RecordingJobTrack), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_13_0, ca_13_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Tracks = ((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])(this.ShrinkArray(a_11_0, ca_11_0, typeof(Ion.Services.Web.OnVif.Common.RecordingJobTrack), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_13_0, ca_13_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (!paramsRead3[0] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id14_SourceToken) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        o.SourceToken = this.Read2_SourceReference(false, true);
                        paramsRead3[0] = true;
                    }
                    else {
                        if (!paramsRead3[1] 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id15_AutoCreateReceiver) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                            // The Specified flag is raised before parsing, so a present element
                            // marks the value as supplied even when it is false.
                            // XmlConvert.ToBoolean accepts true, false, 1 and 0, and throws on
                            // anything else.
                            o.AutoCreateReceiverSpecified = true;
                            o.AutoCreateReceiver = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                            paramsRead3[1] = true;
                        }
                        else {
                            // Each Tracks element becomes one RecordingJobTrack, kept in document
                            // order.
                            if (((object)(this.Reader.LocalName) == (object)(this.id16_Tracks) 
                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                a_11_0 = ((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])(this.EnsureArrayIndex(a_11_0, ca_11_0, typeof(Ion.Services.Web.OnVif.Common.RecordingJobTrack))));
                                a_11_0[ca_11_0++] = this.Read3_RecordingJobTrack(false, true);
                            }
                            else {
                                if (!paramsRead3[3] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id11_Extension) 
                                            && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                    o.Extension = this.Read4_RecordingJobSourceExtension(false, true);
                                    paramsRead3[3] = true;
                                }
                                else {
                                    // As in Read7_RecordingJobConfiguration, a second SourceToken
                                    // or an element outside the schema namespace is reported and
                                    // skipped, not stored.
                                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SourceToken, http://www.onvif.org/ver10/schema:AutoCreateReceiver, http://www.onvif.org/ver10/schema:Tracks, http://www.onvif.org/ver10/schema:Extension");
                                }
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SourceToken, http://www.onvif.org/ver10/schema:AutoCreateReceiver, http://www.onvif.org/ver10/schema:Tracks, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.Tracks = ((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])(this.ShrinkArray(a_11_0, ca_11_0, typeof(Ion.Services.Web.OnVif.Common.RecordingJobTrack), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_13_0, ca_13_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Same shape as Read6_Item but for RecordingJobSourceExtension: attributes are only
        /// reported, and all child elements are kept raw in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension Read4_RecordingJobSourceExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if ((object)(xsiType) == null || ((object)(xsiType.Name) == (object)(this.id17_RecordingJobSourceExtension) && (object)(xsiType.Namespace) == (object)(this.id6_Item))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension o = new Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension();
            System.Xml.XmlElement[] a_2_0 = null;
            int ca_2_0 = 0;
            bool[] paramsRead8 = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations10 = 0;
            int readerCount10 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_2_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2_0, ca_2_0, typeof(System.Xml.XmlElement))));
                    a_2_0[ca_2_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a RecordingJobTrack. Attributes go to AnyAttr, and SourceTag and Destination are
        /// read once each as plain strings. Unlike in RecordingJobConfiguration, any other child
        /// element is kept in Any instead of being skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RecordingJobTrack Read3_RecordingJobTrack(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if ((object)(xsiType) == null || ((object)(xsiType.Name) == (object)(this.id18_RecordingJobTrack) && (object)(xsiType.Namespace) == (object)(this.id6_Item))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobTrack o = new Ion.Services.Web.OnVif.Common.RecordingJobTrack();
            System.Xml.XmlElement[] a_2_0 = null;
            int ca_2_0 = 0;
            System.Xml.XmlAttribute[] a_7_0 = null;
            int ca_7_0 = 0;
            bool[] paramsRead11 = new bool[4];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_7_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_7_0, ca_7_0, typeof(System.Xml.XmlAttribute))));
                    a_7_0[ca_7_0++] = attr;
                }
            }
            // No child has been read at this point, so Any is set from the empty buffer and stays
            // null unless elements are collected later.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_7_0, ca_7_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_7_0, ca_7_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations12 = 0;
            int readerCount12 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (!paramsRead11[0] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id19_SourceTag) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        o.SourceTag = this.Reader.ReadElementString();
                        paramsRead11[0] = true;
                    }
                    else {
                        if (!paramsRead11[1] 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id20_Destination) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                            o.Destination = this.Reader.ReadElementString();
                            paramsRead11[1] = true;
                        }
                        else {
                            // This fallback catches every remaining element, so a second SourceTag
                            // or an element from another namespace ends up in Any. Only
                            // non-element content reaches UnknownNode.
                            a_2_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2_0, ca_2_0, typeof(System.Xml.XmlElement))));
                            a_2_0[ca_2_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SourceTag, http://www.onvif.org/ver10/schema:Destination");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations12, ref readerCount12);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_7_0, ca_7_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a SourceReference. The Type attribute is stored once after CollapseWhitespace,
        /// other attributes go to AnyAttr, the Token child is read once as text, and every other
        /// child element is kept in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.SourceReference Read2_SourceReference(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if ((object)(xsiType) == null || ((object)(xsiType.Name) == (object)(this.id21_SourceReference) && (object)(xsiType.Namespace) == (object)(this.id6_Item))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.SourceReference o = new Ion.Services.Web.OnVif.Common.SourceReference();
            System.Xml.XmlElement[] a_2_0 = null;
            int ca_2_0 = 0;
            System.Xml.XmlAttribute[] a_7_0 = null;
            int ca_7_0 = 0;
            bool[] paramsRead14 = new bool[4];
            while (this.Reader.MoveToNextAttribute()) {
                if (!paramsRead14[2] 
                            && ((object)(this.Reader.LocalName) == (object)(this.id22_Type) 
                            && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    o.Type = CollapseWhitespace(this.Reader.Value);
                    paramsRead14[2] = true;
                }
                else {
                    // xmlns declarations are passed over; every other attribute, including those
                    // from foreign namespaces, is copied into AnyAttr.
                    if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                        System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                        this.ParseWsdlArrayType(attr);
                        a_7_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_7_0, ca_7_0, typeof(System.Xml.XmlAttribute))));
                        a_7_0[ca_7_0++] = attr;
                    }
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_7_0, ca_7_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_7_0, ca_7_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations13 = 0;
            int readerCount13 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (!paramsRead14[0] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id23_Token) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        o.Token = this.Reader.ReadElementString();
                        paramsRead14[0] = true;
                    }
                    else {
                        // Elements other than the first Token, whatever their namespace, are
                        // stored raw in Any rather than skipped.
                        a_2_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2_0, ca_2_0, typeof(System.Xml.XmlElement))));
                        a_2_0[ca_2_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Token");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations13, ref readerCount13);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_7_0, ca_7_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// The base reader calls this during initialisation, before Read9_Item runs. Add returns
        /// the existing instance when a name is already in the table, so each field ends up
        /// identical to the strings the XmlReader hands back for the same names.
        /// </summary>
        protected override void InitIDs() {
            this.id7_RecordingToken = this.Reader.NameTable.Add("RecordingToken");
            this.id12_Item = this.Reader.NameTable.Add("RecordingJobConfigurationExtension");
            this.id16_Tracks = this.Reader.NameTable.Add("Tracks");
            this.id8_Mode = this.Reader.NameTable.Add("Mode");
            this.id1_Item = this.Reader.NameTable.Add("SetRecordingJobConfigurationResponse");
            this.id9_Priority = this.Reader.NameTable.Add("Priority");
            this.id22_Type = this.Reader.NameTable.Add("Type");
            this.id23_Token = this.Reader.NameTable.Add("Token");
            this.id5_RecordingJobConfiguration = this.Reader.NameTable.Add("RecordingJobConfiguration");
            this.id10_Source = this.Reader.NameTable.Add("Source");
            this.id2_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver10/recording/wsdl");
            this.id11_Extension = this.Reader.NameTable.Add("Extension");
            this.id20_Destination = this.Reader.NameTable.Add("Destination");
            this.id18_RecordingJobTrack = this.Reader.NameTable.Add("RecordingJobTrack");
            this.id6_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id13_RecordingJobSource = this.Reader.NameTable.Add("RecordingJobSource");
            this.id14_SourceToken = this.Reader.NameTable.Add("SourceToken");
            this.id21_SourceReference = this.Reader.NameTable.Add("SourceReference");
            this.id17_RecordingJobSourceExtension = this.Reader.NameTable.Add("RecordingJobSourceExtension");
            this.id3_Item = this.Reader.NameTable.Add("");
            this.id15_AutoCreateReceiver = this.Reader.NameTable.Add("AutoCreateReceiver");
            this.id19_SourceTag = this.Reader.NameTable.Add("SourceTag");
            this.id4_JobConfiguration = this.Reader.NameTable.Add("JobConfiguration");
        }
    }
}
