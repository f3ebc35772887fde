/*
 * Converts a GetRecordingConfigurationResponse to XML and back by hand, covering its nested
 * RecordingConfiguration and RecordingSourceInformation. Writing starts at Write5_Item and passes
 * down one level per type: response, then configuration, then source, with each level writing its
 * own element. Reading follows the same path from Read5_Item through Read4, Read3 and Read2,
 * matching element names against strings that InitIDs places in the reader's name table before any
 * read. GetRecordingConfigurationResponseSerializer links the reader and writer through
 * XmlSerializer1, and XmlSerializerContract offers them to XmlSerializer under one key for the
 * response type.
 */
namespace Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingConfigurationResponse {
    using System.Xml.Serialization;
    using System.Collections;
    using System;
    using System.Xml;
    using Ion.Services.Web.OnVif.Recording;
    using Ion.Services.Web.OnVif.Common;
    
    
    /// <summary>
    /// Emits the response tree in a fixed element order; each Write method opens its element,
    /// writes attributes, then children, then closes it.
    /// </summary>
    public class XmlSerializationWriterGetRecordingConfigurationResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Entry point for serialization: a null object still yields an empty response element, so
        /// the output always has a root.
        /// </summary>
        public void Write5_Item(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetRecordingConfigurationResponse", "http://www.onvif.org/ver10/recording/wsdl");
                return;
            }
            this.TopLevelElement();
            // Passing isNullable false and needType false means an instance of a subclass of the
            // response type is rejected with an exception instead of being written.
            this.Write4_Item("GetRecordingConfigurationResponse", "http://www.onvif.org/ver10/recording/wsdl", ((Ion.Services.Web.OnVif.Recording.GetRecordingConfigurationResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Writes one response element; for a null object it emits an xsi:nil tag only when
        /// isNullable is true, and otherwise writes nothing at all.
        /// </summary>
        private void Write4_Item(string n, string ns, Ion.Services.Web.OnVif.Recording.GetRecordingConfigurationResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Without needType the runtime type must match exactly; a derived instance would need
            // an xsi:type that this path never writes.
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Recording.GetRecordingConfigurationResponse)))) {
                throw this.CreateUnknownTypeException(((object)(o)));
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/recording/wsdl");
            }
            // The child is written with isNullable false, so a null RecordingConfiguration leaves
            // the response element empty instead of adding a nil child.
            this.Write3_RecordingConfiguration("RecordingConfiguration", "http://www.onvif.org/ver10/recording/wsdl", o.RecordingConfiguration, false, false);
            this.WriteEndElement(((object)(o)));
        }
        
        /// <summary>
        /// Writes a RecordingConfiguration as: extra attributes, then Source, Content and
        /// MaximumRetentionTime in that order, then any extra elements last.
        /// </summary>
        private void Write3_RecordingConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.RecordingConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.RecordingConfiguration)))) {
                throw this.CreateUnknownTypeException(((object)(o)));
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType("RecordingConfiguration", "http://www.onvif.org/ver10/schema");
            }
            // Attributes from AnyAttr have to go out before any child, because an XML writer can
            // add attributes only while the start tag is still open.
            System.Xml.XmlAttribute[] a0 = o.AnyAttr;
            if ((a0 != null)) {
                for (int ia = 0; (ia < a0.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute a = a0[ia];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(a)), ((object)(o)));
                }
            }
            // A null Source produces no Source element, because this call passes isNullable false.
            this.Write2_RecordingSourceInformation("Source", "http://www.onvif.org/ver10/schema", o.Source, false, false);
            // WriteElementString writes nothing for a null value, so unset string fields just drop
            // out of the output.
            this.WriteElementString("Content", "http://www.onvif.org/ver10/schema", o.Content);
            this.WriteElementString("MaximumRetentionTime", "http://www.onvif.org/ver10/schema", o.MaximumRetentionTime);
            // Extra elements go after the named children; the reader accepts them in any position,
            // so a round trip can change their place relative to the named ones.
            System.Xml.XmlElement[] a1 = o.Any;
            if ((a1 != null)) {
                for (int ib = 0; (ib < a1.Length); ib = (ib + 1)) {
                    if (((a1[ib] != null) 
                                || (a1[ib] == null))) {
                        // With an empty name and the any flag set, each node is copied under its
                        // own name and namespace, not renamed.
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a1[ib])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(((object)(a1[ib])));
                    }
                }
            }
            this.WriteEndElement(((object)(o)));
        }
        
        /// <summary>
        /// Writes a RecordingSourceInformation in the same pattern: extra attributes, the five
        /// string children in fixed order, then extra elements.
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
                throw this.CreateUnknownTypeException(((object)(o)));
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType("RecordingSourceInformation", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a2 = o.AnyAttr;
            if ((a2 != null)) {
                for (int ic = 0; (ic < a2.Length); ic = (ic + 1)) {
                    System.Xml.XmlAttribute a = a2[ic];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(a)), ((object)(o)));
                }
            }
            // SourceId, Name, Location, Description and Address follow this order; a null value
            // drops only its own element.
            this.WriteElementString("SourceId", "http://www.onvif.org/ver10/schema", o.SourceId);
            this.WriteElementString("Name", "http://www.onvif.org/ver10/schema", o.Name);
            this.WriteElementString("Location", "http://www.onvif.org/ver10/schema", o.Location);
            this.WriteElementString("Description", "http://www.onvif.org/ver10/schema", o.Description);
            this.WriteElementString("Address", "http://www.onvif.org/ver10/schema", o.Address);
            System.Xml.XmlElement[] a3 = o.Any;
            if ((a3 != null)) {
                for (int id = 0; (id < a3.Length); id = (id + 1)) {
                    if (((a3[id] != null) 
                                || (a3[id] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a3[id])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(((object)(a3[id])));
                    }
                }
            }
            this.WriteEndElement(((object)(o)));
        }
        
        /// <summary>
        /// No callbacks are registered; every type in this tree is written directly by the methods
        /// above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
    
    /// <summary>
    /// Rebuilds the response tree from an XmlReader and keeps unmatched elements and attributes of
    /// the two inner types in their Any and AnyAttr arrays.
    /// </summary>
    public class XmlSerializationReaderGetRecordingConfigurationResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// These fields hold the names and namespaces from InitIDs; every element and xsi:type
        /// match in the Read methods compares against them.
        /// </summary>
        private string id3_Item;
        
        private string id14_Address;
        
        private string id12_Location;
        
        private string id10_SourceId;
        
        private string id11_Name;
        
        private string id5_Item;
        
        private string id6_Source;
        
        private string id2_Item;
        
        private string id8_MaximumRetentionTime;
        
        private string id9_RecordingSourceInformation;
        
        private string id13_Description;
        
        private string id7_Content;
        
        private string id4_RecordingConfiguration;
        
        private string id1_Item;
        
        /// <summary>
        /// Entry point: the first content node must be the response element in the recording wsdl
        /// namespace; any other element throws, and a non-element node goes to UnknownNode, so null
        /// is returned.
        /// </summary>
        public object Read5_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((Reader.LocalName == id1_Item) 
                            && (Reader.NamespaceURI == id2_Item))) {
                    // The root is read with isNullable false, so an xsi:nil on it is not treated
                    // as null.
                    o = this.Read4_Item(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver10/recording/wsdl:GetRecordingConfigurationResponse");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Reads the response element, which has one known child, RecordingConfiguration in the
        /// recording wsdl namespace.
        /// </summary>
        private Ion.Services.Web.OnVif.Recording.GetRecordingConfigurationResponse Read4_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // With checkType on, an xsi:type attribute is allowed only if it equals id3_Item in
            // the id2_Item namespace; any other value throws, and a missing one is accepted.
            if ((checkType 
                        && (((xsiType == null) 
                        || ((xsiType.Name == id3_Item) 
                        && (xsiType.Namespace == id2_Item))) == false))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            // isNull can be true only when isNullable was passed, which no caller in this class
            // does.
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Recording.GetRecordingConfigurationResponse o = new Ion.Services.Web.OnVif.Recording.GetRecordingConfigurationResponse();
            // A single flag: only the first matching RecordingConfiguration child is read, and any
            // later one falls to UnknownNode.
            bool[] paramsRead = new bool[1];
            // The response type has no attribute members, so each attribute other than a namespace
            // declaration is reported through UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if ((!(this.IsXmlnsAttribute(Reader.Name) == true) 
                            && !(this.IsXmlnsAttribute(Reader.Name) == true))) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing response element yields an object whose RecordingConfiguration stays
            // null.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // CheckReaderCount receives these counters on every pass so the base class can detect
            // a loop in which the reader stops advancing.
            int readerCount0 = ReaderCount;
            while ((((Reader.NodeType == System.Xml.XmlNodeType.EndElement) == false) 
                        && ((Reader.NodeType == System.Xml.XmlNodeType.None) == false))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && (Reader.LocalName == id4_RecordingConfiguration)) 
                                && (Reader.NamespaceURI == id2_Item))) {
                        o.RecordingConfiguration = this.Read3_RecordingConfiguration(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        // A child with a different name or namespace, or a second
                        // RecordingConfiguration, goes to UnknownNode instead of being stored.
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/recording/wsdl:RecordingConfiguration");
                    }
                }
                else {
                    // Non-element content, such as text between children, also goes to
                    // UnknownNode.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/recording/wsdl:RecordingConfiguration");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag so the caller's reader sits just after this element.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a RecordingConfiguration; its three named children may come in any order, each at
        /// most once, and every other child element is kept in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RecordingConfiguration Read3_RecordingConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // Note the namespaces: the element name was matched in the recording wsdl namespace,
            // but an xsi:type must name RecordingConfiguration in the schema namespace.
            if ((checkType 
                        && (((xsiType == null) 
                        || ((xsiType.Name == id4_RecordingConfiguration) 
                        && (xsiType.Namespace == id5_Item))) == false))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingConfiguration o = new Ion.Services.Web.OnVif.Common.RecordingConfiguration();
            // a and ca are a growing buffer and count for extra elements, and b_0 and cb the same
            // for extra attributes; both are cut to size with ShrinkArray.
            System.Xml.XmlElement[] a = null;
            int ca = 0;
            System.Xml.XmlAttribute[] b_0 = null;
            int cb = 0;
            bool[] paramsRead = new bool[5];
            // Every attribute other than a namespace declaration is stored as an XmlAttribute node
            // in AnyAttr rather than dropped.
            while (Reader.MoveToNextAttribute()) {
                if ((!(this.IsXmlnsAttribute(Reader.Name) == true) 
                            && !(this.IsXmlnsAttribute(Reader.Name) == true))) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    // EnsureArrayIndex grows the buffer when the count reaches its length; for
                    // example, after three attributes cb is 3 and ShrinkArray later returns an
                    // array of exactly three.
                    b_0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(b_0, cb, typeof(System.Xml.XmlAttribute))));
                    b_0[cb++] = attr;
                }
            }
            // Both arrays are set again at each exit below, so the object ends up with the
            // complete lists; with nothing collected, ShrinkArray leaves them null.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a, ca, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(b_0, cb, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing element keeps its attributes but leaves Source, Content,
            // MaximumRetentionTime and Any unset.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(b_0, cb, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a, ca, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while ((((Reader.NodeType == System.Xml.XmlNodeType.EndElement) == false) 
                        && ((Reader.NodeType == System.Xml.XmlNodeType.None) == false))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each named child needs a matching name in the schema namespace and an unused
                    // paramsRead slot: 0 for Source, 1 for Content, 2 for MaximumRetentionTime.
                    if ((((paramsRead[0] == false) 
                                && (Reader.LocalName == id6_Source)) 
                                && (Reader.NamespaceURI == id5_Item))) {
                        o.Source = this.Read2_RecordingSourceInformation(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        if ((((paramsRead[1] == false) 
                                    && (Reader.LocalName == id7_Content)) 
                                    && (Reader.NamespaceURI == id5_Item))) {
                            // Content keeps its text exactly as read, including surrounding
                            // whitespace.
                            o.Content = Reader.ReadElementString();
                            paramsRead[1] = true;
                        }
                        else {
                            if ((((paramsRead[2] == false) 
                                        && (Reader.LocalName == id8_MaximumRetentionTime)) 
                                        && (Reader.NamespaceURI == id5_Item))) {
                                // MaximumRetentionTime is trimmed by CollapseWhitespace, so " PT1H
                                // " is stored as "PT1H".
                                o.MaximumRetentionTime = CollapseWhitespace(Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                // Any other element goes into Any, including a second Content or
                                // an element in another namespace; for example, two Content
                                // children set Content from the first and add the second to Any.
                                a = ((System.Xml.XmlElement[])(EnsureArrayIndex(a, ca, typeof(System.Xml.XmlElement))));
                                a[ca++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                            }
                        }
                    }
                }
                else {
                    // Only non-element nodes reach UnknownNode here, because every element is
                    // either matched or collected.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Source, http://www.onvif.org/ver10/schema:Content, http://www.onvif.org/ver10/schema:MaximumRetentionTime");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Final trim of both buffers before the end tag; the counts used are the ones reached
            // in the loop.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(b_0, cb, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a, ca, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a RecordingSourceInformation in the same way as Read3: five named string children
        /// in any order, each at most once, with everything else collected.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RecordingSourceInformation Read2_RecordingSourceInformation(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // An xsi:type, when present, must be RecordingSourceInformation in the schema
            // namespace, or the read throws.
            if ((checkType 
                        && (((xsiType == null) 
                        || ((xsiType.Name == id9_RecordingSourceInformation) 
                        && (xsiType.Namespace == id5_Item))) == false))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingSourceInformation o = new Ion.Services.Web.OnVif.Common.RecordingSourceInformation();
            System.Xml.XmlElement[] a_0 = null;
            int ca = 0;
            System.Xml.XmlAttribute[] b_0 = null;
            int cb = 0;
            // Slots 0 through 4 follow SourceId, Name, Location, Description and Address; each
            // turns true once its element has been read.
            bool[] paramsRead = new bool[7];
            // As in Read3, attributes other than namespace declarations are kept as nodes in
            // AnyAttr.
            while (Reader.MoveToNextAttribute()) {
                if ((!(this.IsXmlnsAttribute(Reader.Name) == true) 
                            && !(this.IsXmlnsAttribute(Reader.Name) == true))) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    b_0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(b_0, cb, typeof(System.Xml.XmlAttribute))));
                    b_0[cb++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(b_0, cb, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing source element keeps its attributes but leaves all five strings and
            // Any unset.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(b_0, cb, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while ((((Reader.NodeType == System.Xml.XmlNodeType.EndElement) == false) 
                        && ((Reader.NodeType == System.Xml.XmlNodeType.None) == false))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && (Reader.LocalName == id10_SourceId)) 
                                && (Reader.NamespaceURI == id5_Item))) {
                        // SourceId is trimmed, while Name, Location and Description below keep
                        // their whitespace; Address is trimmed too.
                        o.SourceId = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if ((((paramsRead[1] == false) 
                                    && (Reader.LocalName == id11_Name)) 
                                    && (Reader.NamespaceURI == id5_Item))) {
                            o.Name = Reader.ReadElementString();
                            paramsRead[1] = true;
                        }
                        else {
                            if ((((paramsRead[2] == false) 
                                        && (Reader.LocalName == id12_Location)) 
                                        && (Reader.NamespaceURI == id5_Item))) {
                                o.Location = Reader.ReadElementString();
                                paramsRead[2] = true;
                            }
                            else {
                                if ((((paramsRead[3] == false) 
                                            && (Reader.LocalName == id13_Description)) 
                                            && (Reader.NamespaceURI == id5_Item))) {
                                    o.Description = Reader.ReadElementString();
                                    paramsRead[3] = true;
                                }
                                else {
                                    if ((((paramsRead[4] == false) 
                                                && (Reader.LocalName == id14_Address)) 
                                                && (Reader.NamespaceURI == id5_Item))) {
                                        o.Address = CollapseWhitespace(Reader.ReadElementString());
                                        paramsRead[4] = true;
                                    }
                                    else {
                                        // Unmatched or repeated child elements land in Any in
                                        // document order, via the same grow-then-shrink buffer.
                                        a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca, typeof(System.Xml.XmlElement))));
                                        a_0[ca++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    // Text and other non-element nodes between children are handed to UnknownNode.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SourceId, http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:Location, http://www.onvif.org/ver10/schema:Description, http://www.onvif.org/ver10/schema:Address");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // Arrays are cut to their final counts; with no extras both stay null.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(b_0, cb, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// No callbacks are needed; each nested type is read by a direct call.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every element name, type name and namespace to the reader's name table; the Read
        /// methods compare against these fields, so this has to run before any read.
        /// </summary>
        protected override void InitIDs() {
            id3_Item = Reader.NameTable.Add("");
            id14_Address = Reader.NameTable.Add("Address");
            id12_Location = Reader.NameTable.Add("Location");
            id10_SourceId = Reader.NameTable.Add("SourceId");
            id11_Name = Reader.NameTable.Add("Name");
            id5_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            id6_Source = Reader.NameTable.Add("Source");
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/recording/wsdl");
            id8_MaximumRetentionTime = Reader.NameTable.Add("MaximumRetentionTime");
            id9_RecordingSourceInformation = Reader.NameTable.Add("RecordingSourceInformation");
            id13_Description = Reader.NameTable.Add("Description");
            id7_Content = Reader.NameTable.Add("Content");
            id4_RecordingConfiguration = Reader.NameTable.Add("RecordingConfiguration");
            id1_Item = Reader.NameTable.Add("GetRecordingConfigurationResponse");
        }
    }
    
    /// <summary>
    /// Pairs the reader and writer: each serialization or deserialization gets a fresh instance
    /// from these factory methods.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetRecordingConfigurationResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetRecordingConfigurationResponse();
        }
    }
    
    /// <summary>
    /// Binds the reader and writer to the response root element and routes XmlSerializer calls to
    /// their entry methods.
    /// </summary>
    public sealed class GetRecordingConfigurationResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Returns true only when the reader is positioned at, or can skip to, a start tag with
            // this name and namespace.
            return xmlReader.IsStartElement("GetRecordingConfigurationResponse", "http://www.onvif.org/ver10/recording/wsdl");
        }
        
        /// <summary>
        /// The writer passed in has to be the one from CreateWriter; any other writer type fails
        /// the cast.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetRecordingConfigurationResponse)(writer)).Write5_Item(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            // Returns the object from Read5_Item, which can be null when the first content node is
            // not an element.
            return ((XmlSerializationReaderGetRecordingConfigurationResponse)(reader)).Read5_Item();
        }
    }
    
    /// <summary>
    /// Exposes this serializer to XmlSerializer: one key for the response type mapped to method
    /// names and a typed serializer.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Each access returns a new reader, so no reading state is carried between uses.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetRecordingConfigurationResponse();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetRecordingConfigurationResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is filled in a local and stored only if the field is still null, so
                // the field holds either null or the finished table.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // This key has to stay the same here, in WriteMethods and in TypedSerializers,
                    // since all three describe the same mapping.
                    _tmp["Ion.Services.Web.OnVif.Recording.GetRecordingConfigurationResponse:http://www.onvif.org/ver10/recording/wsdl::False:"] = "Read5_Item";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                // Built the same way as ReadMethods, pointing the same key at the writer's entry
                // method.
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Recording.GetRecordingConfigurationResponse:http://www.onvif.org/ver10/recording/wsdl::False:"] = "Write5_Item";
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
                    // Add is used here, but on a new empty table it acts the same as the indexer
                    // used above.
                    _tmp.Add("Ion.Services.Web.OnVif.Recording.GetRecordingConfigurationResponse:http://www.onvif.org/ver10/recording/wsdl::False:", new GetRecordingConfigurationResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact response type qualifies; a subclass returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Recording.GetRecordingConfigurationResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on every call for the response type, and null for any other
        /// type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Recording.GetRecordingConfigurationResponse))) {
                return new GetRecordingConfigurationResponseSerializer();
            }
            return null;
        }
    }
}
