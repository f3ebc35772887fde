/*
 * Writes and reads the GetVideoEncoderConfiguration request in the ONVIF media WSDL namespace; its
 * only content is a ConfigurationToken child element. The writer emits that element, and the
 * reader parses it back. The reader identifies names by comparing references against strings
 * atomized in the reader's name table. GetVideoEncoderConfigurationSerializer plugs this reader
 * and writer into XmlSerializer through XmlSerializer1. XmlSerializerContract offers the same
 * serializer looked up by type or by a key, and it supports only this one type.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoEncoderConfiguration {

    public class XmlSerializationWriterGetVideoEncoderConfiguration : System.Xml.Serialization.XmlSerializationWriter {


        /// <summary>
        /// Entry point for writing. A null object becomes an empty GetVideoEncoderConfiguration
        /// element. Any other object is cast and written with isNullable and needType false, so
        /// Write3 rejects subclasses.
        /// </summary>
        public void Write4_GetVideoEncoderConfiguration(object o) {
            base.WriteStartDocument();
            if ((o == null)) {
                base.WriteEmptyTag(@"GetVideoEncoderConfiguration", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            base.TopLevelElement();
            this.Write3_GetVideoEncoderConfiguration(@"GetVideoEncoderConfiguration", @"http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.GetVideoEncoderConfiguration)(o)), false, false);
        }

        /// <summary>
        /// Writes the request element, then its single ConfigurationToken child in the media WSDL
        /// namespace. Both flags are false from the entry point, so a subclass instance throws
        /// before any tag is opened.
        /// </summary>
        private void Write3_GetVideoEncoderConfiguration(string n, string ns, Ion.Services.Web.OnVif.Media.GetVideoEncoderConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Media.GetVideoEncoderConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            base.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                base.WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            }
            base.WriteElementString(@"ConfigurationToken", @"http://www.onvif.org/ver10/media/wsdl", ((string)(o.ConfigurationToken)));
            base.WriteEndElement(o);
        }

        protected override void InitCallbacks() {
        }
    }

    public class XmlSerializationReaderGetVideoEncoderConfiguration : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Names used by the reader, added to the reader's name table in InitIDs. They are compared
        /// by reference against the names the reader returns, so they are null until InitIDs has
        /// run.
        /// </summary>
        string id2_Item;
        string id1_GetVideoEncoderConfiguration;
        string id4_ConfigurationToken;
        string id3_Item;

        /// <summary>
        /// Reads the root element. MoveToContent first skips the XML declaration, whitespace and
        /// comments. An element with any other name or namespace throws. If no element is found,
        /// the node goes to UnknownNode and the method returns null.
        /// </summary>
        public object Read4_GetVideoEncoderConfiguration() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(this.Reader.LocalName) == (object)(this.id1_GetVideoEncoderConfiguration)) && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read3_GetVideoEncoderConfiguration(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetVideoEncoderConfiguration");
            }
            return o;
        }

        /// <summary>
        /// Builds a GetVideoEncoderConfiguration from the current element. Read4 calls it with both
        /// flags false, so neither a nil marker nor an xsi:type attribute is examined on that path.
        /// </summary>
        Ion.Services.Web.OnVif.Media.GetVideoEncoderConfiguration Read3_GetVideoEncoderConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                // The xsi:type is accepted when it is absent, or when it matches id3_Item in the
                // media WSDL namespace. Any other declared type throws.
                if (((xsiType == null)) || ((((object)(xsiType.Name) == (object)(this.id3_Item))) && ((object)(xsiType.Namespace) == (object)(this.id2_Item)))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.GetVideoEncoderConfiguration o = new Ion.Services.Web.OnVif.Media.GetVideoEncoderConfiguration();
            // paramsRead[0] records that ConfigurationToken has been read, so a repeated element
            // is not taken again. For example, tokens "a" then "b" leave ConfigurationToken as
            // "a", and the second element is passed to UnknownNode.
            bool[] paramsRead = new bool[1];
            // Namespace declarations on the root are ignored. Every other attribute is passed to
            // UnknownNode, because this type has no attribute properties.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            // Moves back from the attributes to the element itself so that IsEmptyElement checks
            // the element. A self-closing element yields an object whose ConfigurationToken is
            // still null.
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            // The iteration counter and the saved reader count let CheckReaderCount at the end of
            // each pass detect a loop in which the reader stops advancing.
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            // Reads child nodes until the closing tag, or until the input ends, where NodeType is
            // None. Child elements with other names go to UnknownNode, and so does non-element
            // content.
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) && ((object)(this.Reader.LocalName) == (object)(this.id4_ConfigurationToken))) && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        o.ConfigurationToken = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:ConfigurationToken");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:ConfigurationToken");
                }
                this.Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag so that the reader is left just after this element.
            this.ReadEndElement();
            return o;
        }

        protected override void InitCallbacks() {
        }
        /// <summary>
        /// Adds each name to the reader's name table. The reader returns these same string
        /// instances when it meets equal names in the input, which is what makes the reference
        /// comparisons in the read methods work.
        /// </summary>
        protected override void InitIDs() {
            this.id2_Item = this.Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            this.id1_GetVideoEncoderConfiguration = this.Reader.NameTable.Add(@"GetVideoEncoderConfiguration");
            this.id4_ConfigurationToken = this.Reader.NameTable.Add(@"ConfigurationToken");
            this.id3_Item = this.Reader.NameTable.Add(@"");
        }
    }
    /// <summary>
    /// Supplies XmlSerializer with new reader and writer instances for the
    /// GetVideoEncoderConfiguration element.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader  CreateReader() {
            return new XmlSerializationReaderGetVideoEncoderConfiguration();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter  CreateWriter() {
            return new XmlSerializationWriterGetVideoEncoderConfiguration();
        }
    }
    /// <summary>
    /// Reports whether the reader is at a GetVideoEncoderConfiguration start element in the media
    /// WSDL namespace.
    /// </summary>
    public sealed class GetVideoEncoderConfigurationSerializer : XmlSerializer1 {
        
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetVideoEncoderConfiguration", "http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// The writer passed in is expected to come from CreateWriter; the cast throws for any
        /// other writer type. Reading uses the same arrangement with CreateReader.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetVideoEncoderConfiguration)writer).Write4_GetVideoEncoderConfiguration(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetVideoEncoderConfiguration)reader).Read4_GetVideoEncoderConfiguration();
        }
    }

    /// <summary>
    /// Lets XmlSerializer find the prebuilt reader, writer and serializer for
    /// GetVideoEncoderConfiguration. Each lookup table is keyed by a string that combines the
    /// type's full name, the media WSDL namespace and further flag fields.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// Caches for the three lookup tables; each stays null until its property is first read.
        /// </summary>
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// A new reader or writer is returned on every access, so separate callers never share one.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetVideoEncoderConfiguration();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetVideoEncoderConfiguration();
            }
        }
        
        /// <summary>
        /// Maps the type key to the name of the reader entry method,
        /// Read4_GetVideoEncoderConfiguration.
        /// </summary>
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                // The table is built on first access and cached after that. The second null check
                // keeps any table that was stored while this one was being filled.
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetVideoEncoderConfiguration:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read4_GetVideoEncoderConfiguration";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        /// <summary>
        /// Maps the same key to the writer entry method, Write4_GetVideoEncoderConfiguration, and
        /// is built lazily in the same way.
        /// </summary>
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetVideoEncoderConfiguration:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write4_GetVideoEncoderConfiguration";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// Maps the key to a serializer instance. The cached instance is returned to every later
        /// caller.
        /// </summary>
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetVideoEncoderConfiguration:http://www.onvif.org/ver10/media/wsdl::False:", new GetVideoEncoderConfigurationSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only GetVideoEncoderConfiguration is supported. Any other type, including a subclass,
        /// returns false.
        /// </summary>
        public override bool CanSerialize(global::System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetVideoEncoderConfiguration))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a fresh serializer for the supported type and null for every other type.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(global::System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetVideoEncoderConfiguration))) {
                return new GetVideoEncoderConfigurationSerializer();
            }
            return null;
        }
    }
}
