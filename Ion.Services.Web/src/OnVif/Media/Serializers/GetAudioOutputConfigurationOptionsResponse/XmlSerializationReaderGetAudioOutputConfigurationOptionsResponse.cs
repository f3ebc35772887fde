/*
 * Reads a GetAudioOutputConfigurationOptionsResponse from XML and plugs that reader into the
 * XmlSerializer infrastructure. Read5_Item checks the root element and calls Read4_Item, which
 * reads one Options child through Read3_Item. Read3_Item fills the options object, collects list
 * items and unrecognised attributes and elements into growable arrays, and reads OutputLevelRange
 * through Read2_IntRange. Names are matched by reference against strings that InitIDs places in
 * the reader's NameTable, so InitIDs has to run before any Read method. XmlSerializer1,
 * GetAudioOutputConfigurationOptionsResponseSerializer and XmlSerializerContract expose this
 * reader, and a writer class, for the single response type.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioOutputConfigurationOptionsResponse {
    using Ion.Services.Web.OnVif.Media;
    using Ion.Services.Web.OnVif.Common;
    using System.Xml.Serialization;
    
    
    public class XmlSerializationReaderGetAudioOutputConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Each id field holds a string atomized in the reader's NameTable by InitIDs. The Read
        /// methods compare Reader.LocalName and NamespaceURI to these fields by reference, which
        /// works only because the reader returns the same instances from that table.
        /// </summary>
        private string id1_Item;
        private string id8_SendPrimacyOptions;
        private string id2_Item;
        private string id10_IntRange;
        private string id12_Max;
        private string id3_Item;
        private string id5_Item;
        private string id7_OutputTokensAvailable;
        private string id9_OutputLevelRange;
        private string id6_Item;
        private string id4_Options;
        private string id11_Min;

        /// <summary>
        /// The root entry point. It moves to the first content node. A matching element is read,
        /// any other element throws, and a non-element node is passed to UnknownNode, leaving null
        /// as the result.
        /// </summary>
        public object Read5_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(id1_Item) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                    o = Read4_Item(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetAudioOutputConfigurationOptionsResponse");
            }
            return (object)o;
        }
        
        Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationOptionsResponse Read4_Item(bool isNullable, bool checkType) {
            // Every caller in this class passes checkType false, so xsiType stays null and the
            // type test below cannot throw on those paths.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (((checkType && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(id3_Item) 
                        || (object)(xsiType.Namespace) != (object)(id2_Item))))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationOptionsResponse o;
            o = new Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationOptionsResponse();
            // Holds one flag per single-valued child. The flag is set once Options is read, so a
            // second Options element goes to UnknownNode instead of replacing the first.
            bool[] paramsRead = new bool[1];
            // Any attribute on the response other than a namespace declaration is reported through
            // UnknownNode and not stored.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // Returns from the attributes to the element itself, so that IsEmptyElement and
            // ReadStartElement act on it.
            Reader.MoveToElement();
            // A self-closing element has no end tag to consume. Skip takes the place of
            // ReadStartElement and ReadEndElement, and Options stays unset.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations31 = 0;
            int readerCount31 = base.ReaderCount;
            // Walks the children until the closing tag or the end of input. Non-element nodes such
            // as text also go to UnknownNode.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] && (object)(Reader.LocalName) == (object)(id4_Options)) 
                                && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                        o.Options = Read3_Item(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Options");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Options");
                }
                Reader.MoveToContent();
                // Counts loop passes so the base reader can detect a pass that did not move the
                // reader and stop, instead of looping forever.
                CheckReaderCount(ref whileIterations31, ref readerCount31);
            }
            // Consumes the response's closing tag, leaving the reader just past it for the caller.
            ReadEndElement();
            return o;
        }
        
        Ion.Services.Web.OnVif.Common.AudioOutputConfigurationOptions Read3_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (((checkType && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(id5_Item) 
                        || (object)(xsiType.Namespace) != (object)(id6_Item))))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.AudioOutputConfigurationOptions o;
            o = new Ion.Services.Web.OnVif.Common.AudioOutputConfigurationOptions();
            // Each list grows through EnsureArrayIndex as items arrive, and its count variable
            // tracks how many slots are used. ShrinkArray later trims the array to that count; for
            // example, three OutputTokensAvailable children give a three-element array. With its
            // last argument true, a list that received no items comes back as null rather than an
            // empty array.
            string[] a_4 = null;
            int ca_4 = 0;
            string[] a_5 = null;
            int ca_5 = 0;
            System.Xml.XmlElement[] a_69 = null;
            int ca_69 = 0;
            System.Xml.XmlAttribute[] a_70 = null;
            int ca_70 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Every attribute other than a namespace declaration is kept whole, as an
                    // XmlAttribute, and ends up in AnyAttr.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_70 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_70, ca_70, typeof(System.Xml.XmlAttribute))));
                    a_70[ca_70++] = attr;
                }
            }
            // The properties are assigned here, after the attributes but before the content, so
            // the self-closing return below already has them. At this point only the attribute
            // list can hold items.
            o.OutputTokensAvailable = ((string[])(ShrinkArray(a_4, ca_4, typeof(string), true)));
            o.SendPrimacyOptions = ((string[])(ShrinkArray(a_5, ca_5, typeof(string), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_69, ca_69, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_70, ca_70, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing element repeats the same assignments and returns with attribute data
            // only.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.OutputTokensAvailable = ((string[])(ShrinkArray(a_4, ca_4, typeof(string), true)));
                o.SendPrimacyOptions = ((string[])(ShrinkArray(a_5, ca_5, typeof(string), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_70, ca_70, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_69, ca_69, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations24 = 0;
            int readerCount24 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(Reader.LocalName) == (object)(id7_OutputTokensAvailable) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        a_4 = ((string[])(EnsureArrayIndex(a_4, ca_4, typeof(string))));
                        // Each OutputTokensAvailable child adds one string, kept exactly as read.
                        a_4[ca_4++] = Reader.ReadElementString();
                    }
                    else if (((object)(Reader.LocalName) == (object)(id8_SendPrimacyOptions) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        a_5 = ((string[])(EnsureArrayIndex(a_5, ca_5, typeof(string))));
                        // SendPrimacyOptions values pass through CollapseWhitespace before they
                        // are stored, unlike the tokens above.
                        a_5[ca_5++] = CollapseWhitespace(Reader.ReadElementString());
                    }
                    else if (((!paramsRead[2] && (object)(Reader.LocalName) == (object)(id9_OutputLevelRange)) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.OutputLevelRange = Read2_IntRange(false, false);
                        paramsRead[2] = true;
                    }
                    else {
                        // Any other element, from any namespace, is kept whole as an XmlElement in
                        // Any rather than being reported as unknown.
                        a_69 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_69, ca_69, typeof(System.Xml.XmlElement))));
                        a_69[ca_69++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element content between the children, such as text, is reported through
                    // UnknownNode.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:OutputTokensAvailable, http://www.onvif.org/ver10/schema:SendPrimacyOptions, http://www.onvif.org/ver10/schema:OutputLevelRange");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations24, ref readerCount24);
            }
            // These final assignments after the loop replace the earlier ones. They are the values
            // the caller sees for a non-empty element.
            o.OutputTokensAvailable = ((string[])(ShrinkArray(a_4, ca_4, typeof(string), true)));
            o.SendPrimacyOptions = ((string[])(ShrinkArray(a_5, ca_5, typeof(string), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_70, ca_70, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_69, ca_69, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the two integer bounds of a range. A bound that is absent keeps whatever the newly
        /// constructed IntRange holds.
        /// </summary>
        Ion.Services.Web.OnVif.Common.IntRange Read2_IntRange(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (((checkType && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(id10_IntRange) 
                        || (object)(xsiType.Namespace) != (object)(id6_Item))))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.IntRange o;
            o = new Ion.Services.Web.OnVif.Common.IntRange();
            // Index 0 flags Min and index 1 flags Max. A repeated Min or Max goes to UnknownNode,
            // and the first value stands.
            bool[] paramsRead = new bool[2];
            // Attributes on the range are not stored; each one other than a namespace declaration
            // is reported as unknown.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing IntRange returns with Min and Max as the new object holds them.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations36 = 0;
            int readerCount36 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] && (object)(Reader.LocalName) == (object)(id11_Min)) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        // XmlConvert.ToInt32 throws on text that is not an xsd:int. For example,
                        // "2147483648" is past Int32.MaxValue and overflows, and "1.5" fails as a
                        // format error.
                        o.Min = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] && (object)(Reader.LocalName) == (object)(id12_Max)) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Max = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations36, ref readerCount36);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// No callbacks are registered, so reading uses only the direct methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every local name and namespace the Read methods compare against to the reader's
        /// NameTable and keeps the returned instances. Any new element name tested in a Read method
        /// needs a field set here, or its reference test will never match.
        /// </summary>
        protected override void InitIDs() {
            id1_Item = Reader.NameTable.Add(@"GetAudioOutputConfigurationOptionsResponse");
            id8_SendPrimacyOptions = Reader.NameTable.Add(@"SendPrimacyOptions");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            id10_IntRange = Reader.NameTable.Add(@"IntRange");
            id12_Max = Reader.NameTable.Add(@"Max");
            id3_Item = Reader.NameTable.Add(@"");
            id5_Item = Reader.NameTable.Add(@"AudioOutputConfigurationOptions");
            id7_OutputTokensAvailable = Reader.NameTable.Add(@"OutputTokensAvailable");
            id9_OutputLevelRange = Reader.NameTable.Add(@"OutputLevelRange");
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id4_Options = Reader.NameTable.Add(@"Options");
            id11_Min = Reader.NameTable.Add(@"Min");
        }
    }

    /// <summary>
    /// Pairs the reader above with a writer class for the same response in the XmlSerializer base.
    /// Each factory call returns a fresh instance.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAudioOutputConfigurationOptionsResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAudioOutputConfigurationOptionsResponse();
        }
    }

    public sealed class GetAudioOutputConfigurationOptionsResponseSerializer : XmlSerializer1 {

        /// <summary>
        /// True only when the reader sits on a start element with the response's local name in the
        /// media namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetAudioOutputConfigurationOptionsResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }

        /// <summary>
        /// Casts the base writer to the concrete class before calling its entry method, so a writer
        /// of another type throws InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAudioOutputConfigurationOptionsResponse)(writer)).Write5_Item(objectToSerialize);
        }

        /// <summary>
        /// Returns whatever Read5_Item yields, including null when the root node is not an element.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAudioOutputConfigurationOptionsResponse)(reader)).Read5_Item();
        }
    }

    /// <summary>
    /// Exposes the reader, writer and serializer for this one response type, through lookup tables
    /// keyed by a string that names the type and its namespace.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Returns a new reader on every access, so no reader state carries over between uses;
        /// Writer below does the same.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAudioOutputConfigurationOptionsResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAudioOutputConfigurationOptionsResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is built on first use. The second null check keeps a table that was
                // already stored while this one was being filled, so callers go on seeing a single
                // instance.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key maps to the name of the reader's entry method. The same key string
                    // is used in WriteMethods and TypedSerializers.
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationOptionsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read5_Item";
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
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationOptionsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write5_Item";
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
                    // Add, unlike the indexer used in the other two tables, throws on a duplicate
                    // key. Here the table is new and receives a single entry.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationOptionsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetAudioOutputConfigurationOptionsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// True only for the exact response type. A derived type, like any other type, gives false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationOptionsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a fresh serializer for the response type and null for anything else, so a caller
        /// has to check the result.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationOptionsResponse))) {
                return new GetAudioOutputConfigurationOptionsResponseSerializer();
            }
            return null;
        }
    }
}
