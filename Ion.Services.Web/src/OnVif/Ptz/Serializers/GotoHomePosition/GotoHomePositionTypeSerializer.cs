/*
 * Serializes and deserializes the PTZ GotoHomePosition request, which is a profile token plus an
 * optional speed made of a pan-tilt and a zoom vector. The writer walks the object top-down from
 * Write7 to Write6 to Write5, then Write3 and Write4 for the vectors. The reader mirrors this with
 * Read7 through Read3 and Read4. Reader methods compare element and attribute names by reference
 * against strings that InitIDs adds to the reader's name table, so InitIDs must have run before
 * any Read method. GotoHomePositionSerializer pairs the two classes through XmlSerializer1, and
 * XmlSerializerContract maps the GotoHomePosition type to that serializer and to the entry method
 * names.
 */
namespace Ion.Services.Web.OnVif.Ptz.Serializers.GotoHomePosition {
    
    /// <summary>
    /// Same write pattern as the GetStatusResponse writer: every nested call passes isNullable and
    /// needType as false, so null children are omitted and subclasses are rejected.
    /// </summary>
    public class XmlSerializationWriterGotoHomePosition : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null request produces a document holding only an empty GotoHomePosition element in the
        /// ver20 PTZ namespace.
        /// </summary>
        public void Write7_GotoHomePosition(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GotoHomePosition", "http://www.onvif.org/ver20/ptz/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write6_GotoHomePosition("GotoHomePosition", "http://www.onvif.org/ver20/ptz/wsdl", ((global::Ion.Services.Web.OnVif.Ptz.GotoHomePosition)(o)), false, false);
        }
        
        /// <summary>
        /// Writes ProfileToken, then Speed. A null token yields no ProfileToken element, because
        /// WriteElementString skips null text, and a null speed yields no Speed element.
        /// </summary>
        private void Write6_GotoHomePosition(string n, string ns, global::Ion.Services.Web.OnVif.Ptz.GotoHomePosition o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Ptz.GotoHomePosition))) {
                    throw this.CreateUnknownTypeException(((object)(o)));
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver20/ptz/wsdl");
            }
            this.WriteElementString("ProfileToken", "http://www.onvif.org/ver20/ptz/wsdl", ((string)(o.ProfileToken)));
            this.Write5_PTZSpeed("Speed", "http://www.onvif.org/ver20/ptz/wsdl", o.Speed, false, false);
            this.WriteEndElement(((object)(o)));
        }
        
        /// <summary>
        /// The Speed element itself sits in the namespace chosen by the caller (the ver20 WSDL
        /// namespace), while its PanTilt and Zoom children are written in the ver10 schema
        /// namespace.
        /// </summary>
        private void Write5_PTZSpeed(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZSpeed o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.PTZSpeed))) {
                    throw this.CreateUnknownTypeException(((object)(o)));
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType("PTZSpeed", "http://www.onvif.org/ver10/schema");
            }
            this.Write3_Vector2D("PanTilt", "http://www.onvif.org/ver10/schema", o.PanTilt, false, false);
            this.Write4_Vector1D("Zoom", "http://www.onvif.org/ver10/schema", o.Zoom, false, false);
            this.WriteEndElement(((object)(o)));
        }
        
        /// <summary>
        /// x is formatted with XmlConvert, so the text parses back through XmlConvert.ToSingle in
        /// Read4_Vector1D regardless of the current culture.
        /// </summary>
        private void Write4_Vector1D(string n, string ns, global::Ion.Services.Web.OnVif.Common.Vector1D o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.Vector1D))) {
                    throw this.CreateUnknownTypeException(((object)(o)));
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType("Vector1D", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("x", "", System.Xml.XmlConvert.ToString(((float)(o.x))));
            this.WriteAttribute("space", "", ((string)(o.space)));
            this.WriteEndElement(((object)(o)));
        }
        
        /// <summary>
        /// Writes the x, y and space attributes in that order; Read3_Vector2D accepts them in any
        /// order.
        /// </summary>
        private void Write3_Vector2D(string n, string ns, global::Ion.Services.Web.OnVif.Common.Vector2D o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.Vector2D))) {
                    throw this.CreateUnknownTypeException(((object)(o)));
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType("Vector2D", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("x", "", System.Xml.XmlConvert.ToString(((float)(o.x))));
            this.WriteAttribute("y", "", System.Xml.XmlConvert.ToString(((float)(o.y))));
            this.WriteAttribute("space", "", ((string)(o.space)));
            this.WriteEndElement(((object)(o)));
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    /// <summary>
    /// Every id field holds a string taken from the reader's name table in InitIDs. The Read
    /// methods compare reader names to these fields by object identity. That works only because the
    /// reader returns the same atomized string instances from that shared name table.
    /// </summary>
    public class XmlSerializationReaderGotoHomePosition : System.Xml.Serialization.XmlSerializationReader {
        
        private string id14_y;
        
        private string id2_Item;
        
        private string id6_PTZSpeed;
        
        private string id5_Speed;
        
        private string id10_Vector1D;
        
        private string id11_x;
        
        private string id1_GotoHomePosition;
        
        private string id8_PanTilt;
        
        private string id4_ProfileToken;
        
        /// <summary>
        /// Serves both as the expected xsi:type name of the root element and as the namespace
        /// required for the vector attributes x, y and space.
        /// </summary>
        private string id3_Item;
        
        private string id12_space;
        
        private string id13_Vector2D;
        
        private string id7_Item;
        
        private string id9_Zoom;
        
        /// <summary>
        /// Reads one GotoHomePosition document. MoveToContent skips the XML declaration, comments
        /// and whitespace. A root element with another name or namespace throws. A non-element
        /// position, such as the end of input, is passed to UnknownNode and the method returns
        /// null.
        /// </summary>
        public object Read7_GotoHomePosition() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(this.Reader.LocalName) == (object)(this.id1_GotoHomePosition) && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        o = this.Read6_GotoHomePosition(false, false);
                    }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver20/ptz/wsdl:GotoHomePosition");
            }
            return o;
        }
        
        /// <summary>
        /// Builds a GotoHomePosition from the current element. With checkType true, an xsi:type
        /// other than id3_Item in namespace id2_Item throws. With isNullable true, xsi:nil makes
        /// the method return null before any object is created.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Ptz.GotoHomePosition Read6_GotoHomePosition(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType1 = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType1 != null))) {
                if (((object)(xsiType1.Name) != (object)(this.id3_Item) || (object)(xsiType1.Namespace) != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType1);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Ptz.GotoHomePosition o = new global::Ion.Services.Web.OnVif.Ptz.GotoHomePosition();
            // paramsRead records whether ProfileToken (slot 0) and Speed (slot 1) were already
            // taken. A second ProfileToken fails the first test and ends in UnknownNode, so the
            // first occurrence wins.
            bool[] paramsRead = new bool[2];
            // The request element has no attributes of its own: namespace declarations pass
            // silently and every other attribute goes to UnknownNode.
            while (this.Reader.MoveToNextAttribute()) {
                if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            // MoveToElement returns the cursor from the attributes to the element, so that
            // IsEmptyElement and ReadStartElement see the element node.
            this.Reader.MoveToElement();
            // A self-closing GotoHomePosition element is skipped and yields an object with default
            // field values, since there is no end tag to consume.
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            // The iteration counter and the reader count feed CheckReaderCount, which guards
            // against a loop that stops advancing the reader.
            int whileIterations1 = 0;
            int readerCount1 = this.ReaderCount;
            // Children may appear in any order; the loop runs until the closing tag or the end of
            // input.
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id4_ProfileToken) && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))))) {
                        // ReadElementString takes the text content and moves past the ProfileToken
                        // end tag.
                        o.ProfileToken = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id5_Speed) && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))))) {
                        o.Speed = this.Read5_PTZSpeed(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/ptz/wsdl:ProfileToken, http://www.onvif.org/ver20/ptz/wsdl:Speed");
                    }
                }
                else {
                    // Non-element content left after MoveToContent, such as text, is handed to
                    // UnknownNode along with the list of expected names.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/ptz/wsdl:ProfileToken, http://www.onvif.org/ver20/ptz/wsdl:Speed");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Consumes the closing GotoHomePosition tag so the caller's reader sits on the
            // following node.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Same shape as Read6_GotoHomePosition, applied to the Speed element. The optional type
        /// check expects PTZSpeed in the ver10 schema namespace, while the caller matched the Speed
        /// name itself in the WSDL namespace.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.PTZSpeed Read5_PTZSpeed(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType0 = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType0 != null))) {
                if (((object)(xsiType0.Name) != (object)(this.id6_PTZSpeed) || (object)(xsiType0.Namespace) != (object)(this.id7_Item))) {
                    throw this.CreateUnknownTypeException(xsiType0);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.PTZSpeed o = new global::Ion.Services.Web.OnVif.Common.PTZSpeed();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // PanTilt and Zoom are matched only in the ver10 schema namespace; an element
                    // with the same local name in any other namespace is treated as unknown.
                    if (((!paramsRead[0] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id8_PanTilt) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                        o.PanTilt = this.Read3_Vector2D(false, false);
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id9_Zoom) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                        o.Zoom = this.Read4_Vector1D(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:PanTilt, http://www.onvif.org/ver10/schema:Zoom");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:PanTilt, http://www.onvif.org/ver10/schema:Zoom");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a one-axis vector entirely from its attributes. Each attribute is taken once, and
        /// later duplicates go to UnknownNode.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.Vector1D Read4_Vector1D(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType2 = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType2 != null))) {
                if (((object)(xsiType2.Name) != (object)(this.id10_Vector1D) || (object)(xsiType2.Namespace) != (object)(this.id7_Item))) {
                    throw this.CreateUnknownTypeException(xsiType2);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.Vector1D o = new global::Ion.Services.Web.OnVif.Common.Vector1D();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (((!paramsRead[0] 
                            && ((object)(this.Reader.LocalName) == (object)(this.id11_x) && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    // XmlConvert.ToSingle parses invariant-culture text; for example, "0.5" gives
                    // 0.5f and "INF" gives positive infinity, while text that is not a valid float
                    // throws.
                    o.x = System.Xml.XmlConvert.ToSingle(this.Reader.Value);
                    paramsRead[0] = true;
                }
                else if (((!paramsRead[1] 
                            && ((object)(this.Reader.LocalName) == (object)(this.id12_space) && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    // CollapseWhitespace normalizes the whitespace of the space value before it is
                    // stored.
                    o.space = this.CollapseWhitespace(this.Reader.Value);
                    paramsRead[1] = true;
                }
                else if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                    this.UnknownNode(((object)(o)), ":x, :space");
                }
            }
            this.Reader.MoveToElement();
            // The usual form is self-closing, such as a Zoom element with only an x attribute,
            // which returns here once the attributes are read.
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = this.ReaderCount;
            // Any child content inside a vector element is unexpected and is handed to UnknownNode
            // with an empty expected list.
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Same as Read4_Vector1D with an extra y attribute tracked in slot 1 of paramsRead, which
        /// moves space to slot 2.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.Vector2D Read3_Vector2D(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType4 = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType4 != null))) {
                if (((object)(xsiType4.Name) != (object)(this.id13_Vector2D) || (object)(xsiType4.Namespace) != (object)(this.id7_Item))) {
                    throw this.CreateUnknownTypeException(xsiType4);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.Vector2D o = new global::Ion.Services.Web.OnVif.Common.Vector2D();
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (((!paramsRead[0] 
                            && ((object)(this.Reader.LocalName) == (object)(this.id11_x) && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    o.x = System.Xml.XmlConvert.ToSingle(this.Reader.Value);
                    paramsRead[0] = true;
                }
                else if (((!paramsRead[1] 
                            && ((object)(this.Reader.LocalName) == (object)(this.id14_y) && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    o.y = System.Xml.XmlConvert.ToSingle(this.Reader.Value);
                    paramsRead[1] = true;
                }
                else if (((!paramsRead[2] 
                            && ((object)(this.Reader.LocalName) == (object)(this.id12_space) && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    o.space = this.CollapseWhitespace(this.Reader.Value);
                    paramsRead[2] = true;
                }
                else if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                    this.UnknownNode(((object)(o)), ":x, :y, :space");
                }
            }
            this.Reader.MoveToElement();
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every name and namespace this reader compares against to the reader's name table.
        /// It must run before any Read method, because a field left null would never equal a reader
        /// name.
        /// </summary>
        protected override void InitIDs() {
            this.id14_y = this.Reader.NameTable.Add("y");
            this.id2_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver20/ptz/wsdl");
            this.id6_PTZSpeed = this.Reader.NameTable.Add("PTZSpeed");
            this.id5_Speed = this.Reader.NameTable.Add("Speed");
            this.id10_Vector1D = this.Reader.NameTable.Add("Vector1D");
            this.id11_x = this.Reader.NameTable.Add("x");
            this.id1_GotoHomePosition = this.Reader.NameTable.Add("GotoHomePosition");
            this.id8_PanTilt = this.Reader.NameTable.Add("PanTilt");
            this.id4_ProfileToken = this.Reader.NameTable.Add("ProfileToken");
            this.id3_Item = this.Reader.NameTable.Add("");
            this.id12_space = this.Reader.NameTable.Add("space");
            this.id13_Vector2D = this.Reader.NameTable.Add("Vector2D");
            this.id7_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id9_Zoom = this.Reader.NameTable.Add("Zoom");
        }
    }

    /// <summary>
    /// Links the serializer to its reader and writer: CreateReader and CreateWriter return new
    /// GotoHomePosition reader and writer instances on every call.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGotoHomePosition();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGotoHomePosition();
        }
    }
    
    public sealed class GotoHomePositionSerializer : XmlSerializer1 {
        
        /// <summary>
        /// IsStartElement moves past leading non-content and returns true only when the next
        /// element is GotoHomePosition in the ver20 PTZ namespace; any other root returns false.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GotoHomePosition", "http://www.onvif.org/ver20/ptz/wsdl");
        }
        
        /// <summary>
        /// The cast succeeds only for a writer made by CreateWriter; any other writer type throws
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGotoHomePosition)(writer)).Write7_GotoHomePosition(objectToSerialize);
        }
        
        /// <summary>
        /// Returns null when no element sits at the current position, since Read7_GotoHomePosition
        /// does so.
        /// </summary>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGotoHomePosition)(reader)).Read7_GotoHomePosition();
        }
    }
    
    /// <summary>
    /// Exposes the reader, writer and serializer for GotoHomePosition by type and by key. The three
    /// hashtables share one key string, which links the read method name, the write method name and
    /// the serializer instance for the same mapping.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Returns a new reader on every access, so no parsing state carries across uses.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGotoHomePosition();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGotoHomePosition();
            }
        }
        
        /// <summary>
        /// Filled lazily: the table is built in a local and only then assigned, so the field is
        /// either null or holds the complete entry.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Ptz.GotoHomePosition:http://www.onvif.org/ver20/ptz/wsdl::False:"] = "Read7_GotoHomePosition";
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
                    _tmp["Ion.Services.Web.OnVif.Ptz.GotoHomePosition:http://www.onvif.org/ver20/ptz/wsdl::False:"] = "Write7_GotoHomePosition";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// The serializer stored here is reused on later reads of this property, whereas
        /// GetSerializer creates a new one on each call.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Ptz.GotoHomePosition:http://www.onvif.org/ver20/ptz/wsdl::False:", new GotoHomePositionSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Exact type match only: a subclass of GotoHomePosition returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Ptz.GotoHomePosition))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns null for any type other than GotoHomePosition itself.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Ptz.GotoHomePosition))) {
                return new GotoHomePositionSerializer();
            }
            return null;
        }
    }
}
