/*
 * Turns a GetVideoSourceModesResponse XML element in the ONVIF media ver20 namespace into its
 * object graph, and connects that reader, a matching writer and a per-type serializer to the
 * XmlSerializer framework. Read5 checks the root element and hands off to Read4. Read4 collects
 * each VideoSourceModes child through Read3, which reads MaxResolution through Read2. At each
 * level the method creates its object, checks any xsi:type, handles attributes, then loops over
 * child elements until the end tag. Name matching depends on the strings InitIDs adds to the
 * reader's name table, so InitIDs must run before any Read method.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoSourceModesResponse {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///Base Reader class for serialization of Ion.Services.Web.OnVif.Media2.GetVideoSourceModesResponse
    ///</summary>
    public class XmlSerializationReaderGetVideoSourceModesResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each idN field holds the name-table instance of one XML name or namespace, set in
        /// InitIDs. The Read methods compare the reader's LocalName and NamespaceURI against these
        /// fields by reference, not by string content.
        /// </summary>
        private string id3_Item;
        
        private string id2_Item;
        
        private string id13_VideoResolution;
        
        private string id6_token;
        
        private string id8_MaxFramerate;
        
        private string id11_Reboot;
        
        private string id9_MaxResolution;
        
        private string id5_VideoSourceMode;
        
        private string id7_Enabled;
        
        private string id14_Item;
        
        private string id16_Height;
        
        private string id10_Encodings;
        
        private string id12_Description;
        
        private string id15_Width;
        
        private string id1_GetVideoSourceModesResponse;
        
        private string id4_VideoSourceModes;
        
        /// <summary>
        /// Entry point for deserialising. It moves to the first content node and reads it only when
        /// both its local name and its namespace match the expected root. It throws for any other
        /// element, and for a non-element node it reports the node through UnknownNode and returns
        /// null.
        /// </summary>
        public object Read5_GetVideoSourceModesResponse() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Reference equality works here because the reader returns names atomised in the
                // same name table that InitIDs filled. The non-short-circuit & evaluates both
                // comparisons.
                if (((object)(Reader.LocalName) == (object)(this.id1_GetVideoSourceModesResponse) & (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    // Passes isNullable false, so xsi:nil is not consulted, and checkType true, so
                    // a conflicting xsi:type is rejected.
                    o = this.Read4_GetVideoSourceModesResponse(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, @"http://www.onvif.org/ver20/media/wsdl:GetVideoSourceModesResponse");
            }
            return ((object)(o));
        }
        
        private Ion.Services.Web.OnVif.Media2.GetVideoSourceModesResponse Read4_GetVideoSourceModesResponse(bool isNullable, bool checkType) {
            // This is the xsi:type check. An xsi:type whose name or namespace differs from the
            // expected pair throws. With no xsi:type, the element is read as this type.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType & !(xsiType == null)) 
                        && ((object)(xsiType.Name) != (object)(this.id3_Item) | (object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media2.GetVideoSourceModesResponse o;
            o = new Ion.Services.Web.OnVif.Media2.GetVideoSourceModesResponse();
            Ion.Services.Web.OnVif.Media2.Common.VideoSourceMode[] a_0;
            a_0 = null;
            int ca_0;
            ca_0 = 0;
            System.Boolean[] paramsRead;
            paramsRead = new System.Boolean[1];
            // Any attribute other than an xmlns declaration goes to UnknownNode, because the root
            // has no mapped attributes.
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            // Moves back from the attributes to the element so the empty-element test and
            // ReadStartElement see it.
            Reader.MoveToElement();
            // An empty GetVideoSourceModesResponse element has no children. ShrinkArray with
            // isNullable true turns the still-null buffer into a null VideoSourceModes rather than
            // an empty array.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@VideoSourceModes = ((Ion.Services.Web.OnVif.Media2.Common.VideoSourceMode[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Media2.Common.VideoSourceMode), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // whileIterations0 and readerCount0 let CheckReaderCount detect a pass of the loop
            // that leaves the reader where it was.
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            // Loops until the closing tag, or until the reader has no node left.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (System.Xml.XmlNodeType.None != Reader.NodeType))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(Reader.LocalName) == (object)(this.id4_VideoSourceModes) & (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        // EnsureArrayIndex grows the buffer when ca_0 reaches its length, so the
                        // buffer can be longer than the number of items actually stored.
                        a_0 = ((Ion.Services.Web.OnVif.Media2.Common.VideoSourceMode[])(this.EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Media2.Common.VideoSourceMode))));
                        // Each VideoSourceModes child adds one item. For three such children, ca_0
                        // ends at 3.
                        a_0[ca_0++] = this.Read3_VideoSourceMode(false, true);
                    }
                    else {
                        // Other elements are passed to UnknownNode along with the expected name,
                        // and UnknownNode reads past them so the loop moves on.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/media/wsdl:VideoSourceModes");
                    }
                }
                else {
                    // Text or other non-element content between children takes the same path.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/media/wsdl:VideoSourceModes");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Trims the buffer to ca_0 items before assigning it. With no VideoSourceModes
            // children, the property stays null.
            o.@VideoSourceModes = ((Ion.Services.Web.OnVif.Media2.Common.VideoSourceMode[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Media2.Common.VideoSourceMode), true)));
            // Consumes the closing tag so the caller's reader sits on the next node.
            base.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one VideoSourceMode. Token and Enabled come from attributes and unknown attributes
        /// go to AnyAttr. The five known child elements fill their properties, and every other
        /// child element is kept whole in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Media2.Common.VideoSourceMode Read3_VideoSourceMode(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType & !(xsiType == null)) 
                        && ((object)(xsiType.Name) != (object)(this.id5_VideoSourceMode) | (object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media2.Common.VideoSourceMode o;
            o = new Ion.Services.Web.OnVif.Media2.Common.VideoSourceMode();
            // a_2 and ca_2 buffer the extra child elements, while a_15 and ca_15 buffer the extra
            // attributes. Each buffer is grown by EnsureArrayIndex and trimmed by ShrinkArray.
            System.Xml.XmlElement[] a_2;
            a_2 = null;
            int ca_2;
            ca_2 = 0;
            System.Xml.XmlAttribute[] a_15;
            a_15 = null;
            int ca_15;
            ca_15 = 0;
            System.Boolean[] paramsRead;
            // Holds one read-once flag per mapped member: slots 0 to 4 for the child elements, and
            // slots 6 and 7 for the token and Enabled attributes.
            paramsRead = new System.Boolean[9];
            while (Reader.MoveToNextAttribute()) {
                if (((paramsRead[6] == false) 
                            && ((object)(Reader.LocalName) == (object)(this.id6_token) & (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // The token is copied as raw attribute text, with no conversion or trimming.
                    o.@token = Reader.Value;
                    paramsRead[6] = true;
                }
                else {
                    if (((paramsRead[7] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id7_Enabled) & (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0, and throws
                        // FormatException for other text such as True.
                        o.@Enabled = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                        // EnabledSpecified records that the attribute was present, because a
                        // missing Enabled would otherwise look the same as false.
                        o.@EnabledSpecified = true;
                        paramsRead[7] = true;
                    }
                    else {
                        // Any other non-xmlns attribute becomes an XmlAttribute created from the
                        // reader's Document. It is passed to ParseWsdlArrayType and then appended
                        // to the AnyAttr buffer.
                        if (!this.IsXmlnsAttribute(Reader.Name)) {
                            System.Xml.XmlAttribute attr;
                            attr = ((System.Xml.XmlAttribute)(base.Document.ReadNode(Reader)));
                            this.ParseWsdlArrayType(attr);
                            a_15 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(a_15)), ca_15, typeof(System.Xml.XmlAttribute))));
                            a_15[ca_15++] = attr;
                        }
                    }
                }
            }
            // With isNullable true, ShrinkArray leaves either property null when its buffer holds
            // no items. At this point Any is always null because no children have been read yet.
            o.@Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_2)), ca_2, typeof(System.Xml.XmlElement), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_15)), ca_15, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing VideoSourceMode keeps only what its attributes supplied. For example,
            // token m1 with Enabled 1 gives token m1, Enabled true and a null Any.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_15)), ca_15, typeof(System.Xml.XmlAttribute), true)));
                o.@Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_2)), ca_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (System.Xml.XmlNodeType.None != Reader.NodeType))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each known child is taken only once. A second MaxFramerate fails the flag
                    // test, drops through every branch and ends up in Any as a raw XmlElement.
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id8_MaxFramerate) & (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // ToSingle parses the element text, so 30 gives 30f. ReadElementString
                        // also moves the reader past the end tag.
                        o.@MaxFramerate = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(Reader.LocalName) == (object)(this.id9_MaxResolution) & (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                            // MaxResolution is a nested complex element. Read2_VideoResolution
                            // reads it through its own end tag.
                            o.@MaxResolution = this.Read2_VideoResolution(false, true);
                            paramsRead[1] = true;
                        }
                        else {
                            if (((paramsRead[2] == false) 
                                        && ((object)(Reader.LocalName) == (object)(this.id10_Encodings) & (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                // Encodings is stored as the element's plain text; this method
                                // does not split it into a list.
                                o.@Encodings = Reader.ReadElementString();
                                paramsRead[2] = true;
                            }
                            else {
                                if (((paramsRead[3] == false) 
                                            && ((object)(Reader.LocalName) == (object)(this.id11_Reboot) & (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                    o.@Reboot = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                                    paramsRead[3] = true;
                                }
                                else {
                                    if (((paramsRead[4] == false) 
                                                && ((object)(Reader.LocalName) == (object)(this.id12_Description) & (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                        o.@Description = Reader.ReadElementString();
                                        paramsRead[4] = true;
                                    }
                                    else {
                                        // Any unmatched element, in any namespace, is captured as
                                        // an XmlElement through ReadXmlNode rather than reported,
                                        // so extension elements are kept on the object.
                                        a_2 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_2)), ca_2, typeof(System.Xml.XmlElement))));
                                        a_2[ca_2++] = ((System.Xml.XmlElement)(base.ReadXmlNode(false)));
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    // Non-element content such as text goes to UnknownNode, with the list of
                    // expected child names passed along.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/media/wsdl:MaxFramerate, http://www.onvif.org/ver20/media/wsdl:MaxResolution, http://www.onvif.org/ver20/media/wsdl:Encodings, http://www.onvif.org/ver20/media/wsdl:Reboot, http://www.onvif.org/ver20/media/wsdl:Description");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Assigns the final trimmed buffers after the loop, replacing the earlier assignments
            // with everything read.
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_15)), ca_15, typeof(System.Xml.XmlAttribute), true)));
            o.@Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_2)), ca_2, typeof(System.Xml.XmlElement), true)));
            base.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Width and Height pair whose names and type are checked against the ver10 schema
        /// namespace in id14_Item, not the ver20 namespace the other Read methods use.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoResolution Read2_VideoResolution(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType & !(xsiType == null)) 
                        && ((object)(xsiType.Name) != (object)(this.id13_VideoResolution) | (object)(xsiType.Namespace) != (object)(this.id14_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoResolution o;
            o = new Ion.Services.Web.OnVif.Common.VideoResolution();
            System.Boolean[] paramsRead;
            paramsRead = new System.Boolean[2];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // For an empty MaxResolution element, this method sets neither Width nor Height on the
            // new object.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (System.Xml.XmlNodeType.None != Reader.NodeType))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // A repeated Width fails the flag test and is reported to UnknownNode. Unlike
                    // in Read3, it is not kept.
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id15_Width) & (object)(Reader.NamespaceURI) == (object)(this.id14_Item)))) {
                        // XmlConvert.ToInt32 parses text such as 1920 into 1920. Empty text throws
                        // FormatException, and a value outside the Int32 range throws
                        // OverflowException.
                        o.@Width = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(Reader.LocalName) == (object)(this.id16_Height) & (object)(Reader.NamespaceURI) == (object)(this.id14_Item)))) {
                            o.@Height = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Width, http://www.onvif.org/ver10/schema:Height");
                        }
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Width, http://www.onvif.org/ver10/schema:Height");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            base.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Registers no read callbacks, so the Read methods above are the only parsing path.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every name and namespace used for matching to the reader's name table. The returned
        /// strings are the instances the reader hands back for the same text, which is what makes
        /// the reference comparisons in the Read methods valid.
        /// </summary>
        protected override void InitIDs() {
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/media/wsdl");
            this.id13_VideoResolution = Reader.NameTable.Add(@"VideoResolution");
            this.id6_token = Reader.NameTable.Add(@"token");
            this.id8_MaxFramerate = Reader.NameTable.Add(@"MaxFramerate");
            this.id11_Reboot = Reader.NameTable.Add(@"Reboot");
            this.id9_MaxResolution = Reader.NameTable.Add(@"MaxResolution");
            this.id5_VideoSourceMode = Reader.NameTable.Add(@"VideoSourceMode");
            this.id7_Enabled = Reader.NameTable.Add(@"Enabled");
            this.id14_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id16_Height = Reader.NameTable.Add(@"Height");
            this.id10_Encodings = Reader.NameTable.Add(@"Encodings");
            this.id12_Description = Reader.NameTable.Add(@"Description");
            this.id15_Width = Reader.NameTable.Add(@"Width");
            this.id1_GetVideoSourceModesResponse = Reader.NameTable.Add(@"GetVideoSourceModesResponse");
            this.id4_VideoSourceModes = Reader.NameTable.Add(@"VideoSourceModes");
        }
    }
    
    /// <summary>
    ///Serializer contract for Ion.Services.Web.OnVif.Media2.GetVideoSourceModesResponse
    ///</summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// Gives the framework a fresh reader for each deserialisation, so no buffers or flags
        /// carry over between calls.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetVideoSourceModesResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetVideoSourceModesResponse();
        }
    }
    
    /// <summary>
    ///Concrete serializer for Ion.Services.Web.OnVif.Media2.GetVideoSourceModesResponse
    ///</summary>
    public sealed class GetVideoSourceModesResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // IsStartElement moves past leading whitespace and checks both local name and
            // namespace, so a root with the right name in another namespace is refused.
            return xmlReader.IsStartElement(@"GetVideoSourceModesResponse", @"http://www.onvif.org/ver20/media/wsdl");
        }
        
        /// <summary>
        /// The cast assumes the writer came from CreateWriter. Any other writer type throws
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetVideoSourceModesResponse)(writer)).Write5_GetVideoSourceModesResponse(objectToSerialize);
        }
        
        /// <summary>
        /// Returns the object built by Read5, or null when the root is not an element.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetVideoSourceModesResponse)(reader)).Read5_GetVideoSourceModesResponse();
        }
    }
    
    /// <summary>
    ///Contract class for serialization of Ion.Services.Web.OnVif.Media2.GetVideoSourceModesResponse
    ///</summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// These lookup tables are built on first access and reused afterwards. Each holds one
        /// entry keyed by the type name, the ver20 namespace and flag text.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access creates a new reader, so a caller must keep the instance it uses for one
        /// document.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetVideoSourceModesResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetVideoSourceModesResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is filled in a local variable and stored only if the field is still
                // null, so a table that is already stored is kept.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Maps the key to the name of the read method that handles the root element.
                    _tmp[@"Ion.Services.Web.OnVif.Media2.GetVideoSourceModesResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Read5_GetVideoSourceModesResponse";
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
                    // Maps the same key to the name of the matching write method.
                    _tmp[@"Ion.Services.Web.OnVif.Media2.GetVideoSourceModesResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Write5_GetVideoSourceModesResponse";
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
                    // Stores one GetVideoSourceModesResponseSerializer that is reused for every
                    // later lookup. GetSerializer, by contrast, creates a new one each time.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media2.GetVideoSourceModesResponse:http://www.onvif.org/ver20/media/wsdl::False:", new GetVideoSourceModesResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Matches the exact type only, so a subclass of GetVideoSourceModesResponse gets false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media2.GetVideoSourceModesResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for the exact type and null for any other type, so callers must
        /// check the result.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media2.GetVideoSourceModesResponse))) {
                return new GetVideoSourceModesResponseSerializer();
            }
            return null;
        }
    }
}
