/*
 * Reads SetAudioOutputConfiguration requests from XML and connects them to XmlSerializer. InitIDs
 * adds every expected element name, attribute name and namespace to the reader's name table; the
 * Read methods then compare the reader's current names against those stored strings. Read76 checks
 * the root element and calls Read75, which fills the request and calls Read74 for the nested
 * AudioOutputConfiguration. XmlSerializer1 supplies the matching reader and writer,
 * SetAudioOutputConfigurationSerializer sends Serialize and Deserialize to the top-level methods,
 * and XmlSerializerContract lets callers find those serializers by type or by key.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.SetAudioOutputConfiguration {
    using System.Xml.Serialization;
    
    
    #pragma warning disable 1591

    public class XmlSerializationReaderSetAudioOutputConfiguration : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// These name fields are null until InitIDs runs, so every Read method depends on the base
        /// class calling InitIDs before reading begins. id2_Item holds the media namespace and
        /// id7_Item holds the schema namespace.
        /// </summary>
        private string id2_Item;
        private string id4_Configuration;
        private string id10_UseCount;
        private string id6_AudioOutputConfiguration;
        private string id8_token;
        private string id12_SendPrimacy;
        private string id3_Item;
        private string id1_SetAudioOutputConfiguration;
        private string id9_Name;
        private string id13_OutputLevel;
        private string id11_OutputToken;
        private string id7_Item;
        private string id5_ForcePersistence;
        
        /// <summary>
        /// MoveToContent skips whitespace, comments and the XML declaration first. A wrong root
        /// name or namespace throws. A position that is not an element, such as the end of input,
        /// is passed to UnknownNode, and the method then returns null.
        /// </summary>
        public object Read76_SetAudioOutputConfiguration() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((Reader.LocalName == id1_SetAudioOutputConfiguration) 
                            && (Reader.NamespaceURI == id2_Item))) {
                    o = Read75_SetAudioOutputConfiguration(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:SetAudioOutputConfiguration");
            }
            return o;
        }
        
        /// <summary>
        /// Read76 passes false for both flags, so xsi:nil and xsi:type on the root are not checked,
        /// and the type test below is not reached from that call.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.SetAudioOutputConfiguration Read75_SetAudioOutputConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (((checkType 
                        && (xsiType != null)) 
                        && ((xsiType.Name != id3_Item) 
                        || (xsiType.Namespace != id2_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Media.SetAudioOutputConfiguration o;
            o = new Ion.Services.Web.OnVif.Media.SetAudioOutputConfiguration();
            // Slot 0 tracks Configuration and slot 1 tracks ForcePersistence. Each element is
            // accepted once only; a second occurrence falls through to UnknownNode.
            bool[] paramsRead = new bool[2];
            // The request defines no attributes of its own, so every attribute other than an xmlns
            // declaration is reported through UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing root returns the new object with its properties left as the
            // constructor set them, because there are no children to read.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // These counters feed CheckReaderCount, which stops the loop from spinning if an
            // iteration fails to move the reader forward.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && (Reader.LocalName == id4_Configuration)) 
                                && (Reader.NamespaceURI == id2_Item))) {
                        o.Configuration = Read74_AudioOutputConfiguration(false, false);
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] 
                                && (Reader.LocalName == id5_ForcePersistence)) 
                                && (Reader.NamespaceURI == id2_Item))) {
                        // XmlConvert.ToBoolean accepts true, false, 1 or 0; any other text throws
                        // FormatException.
                        o.ForcePersistence = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        // An unexpected or repeated element is reported together with the list of
                        // names that were expected here, but it is not kept.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configuration, http://www.onvif.org/ver10/media/wsdl:ForcePersistence");
                    }
                }
                else {
                    // Text and other nodes that are not elements are handled the same way.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configuration, http://www.onvif.org/ver10/media/wsdl:ForcePersistence");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag, leaving the reader just after the request element.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an AudioOutputConfiguration, keeping attributes and child elements it does not
        /// recognise in AnyAttr and Any instead of reporting them.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioOutputConfiguration Read74_AudioOutputConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (((checkType 
                        && (xsiType != null)) 
                        && ((xsiType.Name != id6_AudioOutputConfiguration) 
                        || (xsiType.Namespace != id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.AudioOutputConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.AudioOutputConfiguration();
            System.Xml.XmlElement[] paramsReadCallbackAny = null;
            int paramsReadCallbackAnyCount = 0;
            System.Xml.XmlAttribute[] paramsReadCallbackAnyAttr = null;
            int paramsReadCallbackAnyAttrCount = 0;
            // Slots in use: 0 Name, 1 UseCount, 2 token, 3 OutputToken, 4 SendPrimacy and 5
            // OutputLevel.
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute()) {
                if (((!paramsRead[2] 
                            && (Reader.LocalName == id8_token)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Every other attribute that is not an xmlns declaration is read into an
                    // XmlAttribute and appended. ParseWsdlArrayType is given the attribute first.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    // EnsureArrayIndex returns an array that has room at the current count,
                    // creating or enlarging it as needed, so the following store cannot go out of
                    // bounds.
                    paramsReadCallbackAnyAttr = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(paramsReadCallbackAnyAttr, paramsReadCallbackAnyAttrCount, typeof(System.Xml.XmlAttribute))));
                    paramsReadCallbackAnyAttr[paramsReadCallbackAnyAttrCount++] = attr;
                }
            }
            // ShrinkArray trims each array to the number of items actually stored. When nothing
            // was collected the array is still null, so the property becomes null, not an empty
            // array.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(paramsReadCallbackAny, paramsReadCallbackAnyCount, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(paramsReadCallbackAnyAttr, paramsReadCallbackAnyAttrCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing element has attributes only, so the object is finished here, with the
            // extra arrays trimmed.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(paramsReadCallbackAnyAttr, paramsReadCallbackAnyAttrCount, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(paramsReadCallbackAny, paramsReadCallbackAnyCount, typeof(System.Xml.XmlElement), true)));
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
                                && (Reader.LocalName == id9_Name)) 
                                && (Reader.NamespaceURI == id7_Item))) {
                        // Name and OutputToken keep their text exactly, while SendPrimacy below is
                        // passed through CollapseWhitespace.
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] 
                                && (Reader.LocalName == id10_UseCount)) 
                                && (Reader.NamespaceURI == id7_Item))) {
                        // Text that is not an integer throws FormatException. A number outside the
                        // Int32 range, such as 3000000000, throws OverflowException.
                        o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[3] 
                                && (Reader.LocalName == id11_OutputToken)) 
                                && (Reader.NamespaceURI == id7_Item))) {
                        o.OutputToken = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if (((!paramsRead[4] 
                                && (Reader.LocalName == id12_SendPrimacy)) 
                                && (Reader.NamespaceURI == id7_Item))) {
                        o.SendPrimacy = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else if (((!paramsRead[5] 
                                && (Reader.LocalName == id13_OutputLevel)) 
                                && (Reader.NamespaceURI == id7_Item))) {
                        o.OutputLevel = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else {
                        // Any other element, including a repeat of a known one or a known name in
                        // a different namespace, is kept as an XmlElement in Any. Read75 reports
                        // such elements instead.
                        paramsReadCallbackAny = ((System.Xml.XmlElement[])(EnsureArrayIndex(paramsReadCallbackAny, paramsReadCallbackAnyCount, typeof(System.Xml.XmlElement))));
                        paramsReadCallbackAny[paramsReadCallbackAnyCount++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:OutputToken, http://www.onvif.org/ver10/schema:SendPrimacy, http://www.onvif.org/ver10/schema:OutputLevel");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // The arrays are trimmed again after the loop, because elements collected inside the
            // loop have grown Any since the first trim.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(paramsReadCallbackAnyAttr, paramsReadCallbackAnyAttrCount, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(paramsReadCallbackAny, paramsReadCallbackAnyCount, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Each Add returns the name table's copy of the string, so these fields hold the same
        /// strings that the reader returns for matching names.
        /// </summary>
        protected override void InitIDs() {
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/media/wsdl");
            id4_Configuration = Reader.NameTable.Add("Configuration");
            id10_UseCount = Reader.NameTable.Add("UseCount");
            id6_AudioOutputConfiguration = Reader.NameTable.Add("AudioOutputConfiguration");
            id8_token = Reader.NameTable.Add("token");
            id12_SendPrimacy = Reader.NameTable.Add("SendPrimacy");
            id3_Item = Reader.NameTable.Add("");
            id1_SetAudioOutputConfiguration = Reader.NameTable.Add("SetAudioOutputConfiguration");
            id9_Name = Reader.NameTable.Add("Name");
            id13_OutputLevel = Reader.NameTable.Add("OutputLevel");
            id11_OutputToken = Reader.NameTable.Add("OutputToken");
            id7_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            id5_ForcePersistence = Reader.NameTable.Add("ForcePersistence");
        }
    }
    
    /// <summary>
    /// Supplies XmlSerializer with this reader and a matching writer, which the base class requests
    /// for each call.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSetAudioOutputConfiguration();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSetAudioOutputConfiguration();
        }
    }
    
    public sealed class SetAudioOutputConfigurationSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Checks only the name and namespace of the current start element; IsStartElement first
        /// moves past any content that is not markup.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("SetAudioOutputConfiguration", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// Casts to the matching writer, so a writer of any other type throws InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSetAudioOutputConfiguration)(writer)).Write76_SetAudioOutputConfiguration(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSetAudioOutputConfiguration)(reader)).Read76_SetAudioOutputConfiguration();
        }
    }
    
    /// <summary>
    /// Lets callers look up this request's serializer, and its read and write methods, by type or
    /// by key.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// Each of the three caches is built on its first read and reused after that.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;

        private System.Collections.Hashtable writeMethods = null;

        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each read of this property returns a new reader instance, so no parsing state is carried
        /// from one caller to the next.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderSetAudioOutputConfiguration();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterSetAudioOutputConfiguration();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The key joins the type name, the namespace and a flag; the value is the name of
                // the top-level method that handles it.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media.SetAudioOutputConfiguration:http://www.onvif.org/ver10/media/wsdl::False:"] = "Read76_SetAudioOutputConfiguration";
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
                    _tmp["Ion.Services.Web.OnVif.Media.SetAudioOutputConfiguration:http://www.onvif.org/ver10/media/wsdl::False:"] = "Write76_SetAudioOutputConfiguration";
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
                    // Stores a single shared serializer instance under the same key used by
                    // ReadMethods and WriteMethods.
                    _tmp.Add("Ion.Services.Web.OnVif.Media.SetAudioOutputConfiguration:http://www.onvif.org/ver10/media/wsdl::False:", new SetAudioOutputConfigurationSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Matches the exact type only, so a subclass of the request returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.SetAudioOutputConfiguration))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on each call for the request type and null for any other type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.SetAudioOutputConfiguration))) {
                return new SetAudioOutputConfigurationSerializer();
            }
            return null;
        }
    }

    #pragma warning restore 1591
}
