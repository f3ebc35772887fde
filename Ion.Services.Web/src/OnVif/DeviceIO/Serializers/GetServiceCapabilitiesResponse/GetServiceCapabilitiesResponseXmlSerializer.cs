/*
 * Converts a GetServiceCapabilitiesResponse, which wraps a single Capabilities1 object, to XML in
 * the ONVIF deviceIO namespace and back. The writer emits the root and one Capabilities child. Its
 * seven device counts become attributes, left out when zero, followed by any extra attributes and
 * elements. The reader parses the counts back with XmlConvert and collects everything else into
 * AnyAttr and Any. GetServiceCapabilitiesResponseSerializer routes Serialize and Deserialize to
 * the top-level methods, and XmlSerializerContract publishes that serializer and the method names
 * under one key built from type name and namespace.
 */
namespace Ion.Services.Web.OnVif.DeviceIO.Serializers.GetServiceCapabilitiesResponse {
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterGetServiceCapabilitiesResponse : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// A null object writes only an empty root element; otherwise the object is cast, so an
        /// object of another type fails there.
        /// </summary>
        public void Write4_GetServiceCapabilitiesResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetServiceCapabilitiesResponse", "http://www.onvif.org/ver10/deviceIO/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write3_GetServiceCapabilitiesResponse("GetServiceCapabilitiesResponse", "http://www.onvif.org/ver10/deviceIO/wsdl", ((Ion.Services.Web.OnVif.DeviceIO.GetServiceCapabilitiesResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Writes the root element and its single Capabilities child, with the same null handling
        /// and exact-type check as the Capabilities writer below.
        /// </summary>
        private void Write3_GetServiceCapabilitiesResponse(string n, string ns, Ion.Services.Web.OnVif.DeviceIO.GetServiceCapabilitiesResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.DeviceIO.GetServiceCapabilitiesResponse)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/deviceIO/wsdl");
            }
            // A null Capabilities writes nothing here, since isNullable is false, so the root is
            // left without children.
            this.Write2_Capabilities1("Capabilities", "http://www.onvif.org/ver10/deviceIO/wsdl", o.Capabilities, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one Capabilities element: counts as attributes, then captured extra attributes,
        /// then captured child elements, then the end tag.
        /// </summary>
        private void Write2_Capabilities1(string n, string ns, Capabilities1 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Capabilities1)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("Capabilities", "http://www.onvif.org/ver10/deviceIO/wsdl");
            }
            // Zero counts are left out, e.g. VideoSources 2 with SerialPorts 0 writes only
            // VideoSources="2"; when read back, a missing attribute leaves the property as a new
            // Capabilities1 holds it.
            if ((o.VideoSources != 0)) {
                // XmlConvert.ToString writes the number in XML Schema form whatever the current
                // culture, matching the XmlConvert.ToInt32 parse on the reader side.
                this.WriteAttribute("VideoSources", "", System.Xml.XmlConvert.ToString(o.VideoSources));
            }
            if ((o.VideoOutputs != 0)) {
                this.WriteAttribute("VideoOutputs", "", System.Xml.XmlConvert.ToString(o.VideoOutputs));
            }
            if ((o.AudioSources != 0)) {
                this.WriteAttribute("AudioSources", "", System.Xml.XmlConvert.ToString(o.AudioSources));
            }
            if ((o.AudioOutputs != 0)) {
                this.WriteAttribute("AudioOutputs", "", System.Xml.XmlConvert.ToString(o.AudioOutputs));
            }
            if ((o.RelayOutputs != 0)) {
                this.WriteAttribute("RelayOutputs", "", System.Xml.XmlConvert.ToString(o.RelayOutputs));
            }
            if ((o.SerialPorts != 0)) {
                this.WriteAttribute("SerialPorts", "", System.Xml.XmlConvert.ToString(o.SerialPorts));
            }
            if ((o.DigitalInputs != 0)) {
                this.WriteAttribute("DigitalInputs", "", System.Xml.XmlConvert.ToString(o.DigitalInputs));
            }
            // Extra attributes are written after the seven counts, each with its own name and
            // namespace.
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = a[i];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // Extra child elements from Any are written as literal XML, in array order.
            System.Xml.XmlElement[] a0 = o.Any;
            if ((a0 != null)) {
                for (int i0 = 0; (i0 < a0.Length); i0 = (i0 + 1)) {
                    if (((a0[i0] != null) 
                                || (a0[i0] == null))) {
                        this.WriteElementLiteral(a0[i0], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a0[i0]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Registers nothing; writing is done entirely by the methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
    
    /// <summary>
    /// Parses the writer's output back into a GetServiceCapabilitiesResponse, comparing names by
    /// reference against id fields that InitIDs fills from the reader's name table.
    /// </summary>
    public class XmlSerializationReaderGetServiceCapabilitiesResponse : System.Xml.Serialization.XmlSerializationReader {
        private string id11_DigitalInputs;
        
        private string id5_VideoSources;
        
        private string id2_Item;
        
        private string id3_Item;
        
        private string id7_AudioSources;
        
        private string id6_VideoOutputs;
        
        private string id1_GetServiceCapabilitiesResponse;
        
        private string id10_SerialPorts;
        
        private string id8_AudioOutputs;
        
        private string id9_RelayOutputs;
        
        private string id4_Capabilities;
        
        /// <summary>
        /// Requires the first element to be GetServiceCapabilitiesResponse in the deviceIO
        /// namespace; another element name throws, and a non-element node is reported as unknown,
        /// leaving the result null.
        /// </summary>
        public object Read4_GetServiceCapabilitiesResponse() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(this.Reader.LocalName) == (object)(this.id1_GetServiceCapabilitiesResponse) 
                            && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read3_GetServiceCapabilitiesResponse(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver10/deviceIO/wsdl:GetServiceCapabilitiesResponse");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds the response from the root element. Root attributes other than namespace
        /// declarations are reported as unknown, and an empty root returns a response whose
        /// Capabilities was never assigned.
        /// </summary>
        private Ion.Services.Web.OnVif.DeviceIO.GetServiceCapabilitiesResponse Read3_GetServiceCapabilitiesResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id3_Item) 
                            || (object)(xsiType.Namespace) != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.DeviceIO.GetServiceCapabilitiesResponse o = new Ion.Services.Web.OnVif.DeviceIO.GetServiceCapabilitiesResponse();
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Only the first Capabilities child is read; once paramsRead[0] is set, a
                    // second one goes to UnknownNode instead of replacing it, as does any other
                    // element.
                    if (((paramsRead[0] == false) 
                                && (((object)(Reader.LocalName) == (object)(this.id4_Capabilities)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))))) {
                        o.Capabilities = this.Read2_Capabilities1(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/deviceIO/wsdl:Capabilities");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/deviceIO/wsdl:Capabilities");
                }
                Reader.MoveToContent();
                // Stops the loop if a pass leaves the reader where it was.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds one Capabilities1 from the current element. Each of the seven count attributes is
        /// taken at most once, guarded by its paramsRead slot, and only when name and namespace
        /// match the id fields; every other attribute is captured.
        /// </summary>
        private Capabilities1 Read2_Capabilities1(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id4_Capabilities) 
                            || (object)(xsiType.Namespace) != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Capabilities1 o = new Capabilities1();
            System.Xml.XmlElement[] a_11 = null;
            int ca_11 = 0;
            System.Xml.XmlAttribute[] a_13 = null;
            int ca_13 = 0;
            bool[] paramsRead = new bool[9];
            while (Reader.MoveToNextAttribute()) {
                if (((paramsRead[1] == false) 
                            && ((object)(Reader.LocalName) == (object)(this.id5_VideoSources) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // XmlConvert.ToInt32 throws on text that is not a valid integer or lies
                    // outside the Int32 range, e.g. VideoSources="two" or "3000000000", which ends
                    // the whole read with an exception.
                    o.VideoSources = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    paramsRead[1] = true;
                }
                else {
                    if (((paramsRead[2] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id6_VideoOutputs) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                        o.VideoOutputs = System.Xml.XmlConvert.ToInt32(Reader.Value);
                        paramsRead[2] = true;
                    }
                    else {
                        if (((paramsRead[3] == false) 
                                    && ((object)(Reader.LocalName) == (object)(this.id7_AudioSources) 
                                    && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                            o.AudioSources = System.Xml.XmlConvert.ToInt32(Reader.Value);
                            paramsRead[3] = true;
                        }
                        else {
                            if (((paramsRead[4] == false) 
                                        && ((object)(Reader.LocalName) == (object)(this.id8_AudioOutputs) 
                                        && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                                o.AudioOutputs = System.Xml.XmlConvert.ToInt32(Reader.Value);
                                paramsRead[4] = true;
                            }
                            else {
                                if (((paramsRead[5] == false) 
                                            && ((object)(Reader.LocalName) == (object)(this.id9_RelayOutputs) 
                                            && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                                    o.RelayOutputs = System.Xml.XmlConvert.ToInt32(Reader.Value);
                                    paramsRead[5] = true;
                                }
                                else {
                                    if (((paramsRead[6] == false) 
                                                && ((object)(Reader.LocalName) == (object)(this.id10_SerialPorts) 
                                                && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                                        o.SerialPorts = System.Xml.XmlConvert.ToInt32(Reader.Value);
                                        paramsRead[6] = true;
                                    }
                                    else {
                                        if (((paramsRead[7] == false) 
                                                    && ((object)(Reader.LocalName) == (object)(this.id11_DigitalInputs) 
                                                    && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                                            o.DigitalInputs = System.Xml.XmlConvert.ToInt32(Reader.Value);
                                            paramsRead[7] = true;
                                        }
                                        else {
                                            // Anything else that is not a namespace declaration,
                                            // such as a count attribute in another namespace,
                                            // becomes an XmlAttribute in AnyAttr so the writer can
                                            // put it back.
                                            if (!IsXmlnsAttribute(Reader.Name)) {
                                                System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                                                ParseWsdlArrayType(attr);
                                                a_13 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_13, ca_13, typeof(System.Xml.XmlAttribute));
                                                a_13[ca_13++] = attr;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Both arrays are set from the attribute pass before the empty-element check, so an
            // element like <Capabilities VideoSources="1" extra="x"/> keeps its extra attribute.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_11, ca_11, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_13, ca_13, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_13, ca_13, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_11, ca_11, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Every child element is captured whole into Any, whatever its name; other
                    // node kinds are reported as unknown.
                    a_11 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_11, ca_11, typeof(System.Xml.XmlElement))));
                    a_11[ca_11++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Trimmed to the counts actually read; an array with no entries stays null.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_13, ca_13, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_11, ca_11, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Has to run before any read, since the reference comparisons above only match strings
        /// held in this same name table.
        /// </summary>
        protected override void InitIDs() {
            this.id11_DigitalInputs = Reader.NameTable.Add("DigitalInputs");
            this.id5_VideoSources = Reader.NameTable.Add("VideoSources");
            this.id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/deviceIO/wsdl");
            this.id3_Item = Reader.NameTable.Add("");
            this.id7_AudioSources = Reader.NameTable.Add("AudioSources");
            this.id6_VideoOutputs = Reader.NameTable.Add("VideoOutputs");
            this.id1_GetServiceCapabilitiesResponse = Reader.NameTable.Add("GetServiceCapabilitiesResponse");
            this.id10_SerialPorts = Reader.NameTable.Add("SerialPorts");
            this.id8_AudioOutputs = Reader.NameTable.Add("AudioOutputs");
            this.id9_RelayOutputs = Reader.NameTable.Add("RelayOutputs");
            this.id4_Capabilities = Reader.NameTable.Add("Capabilities");
        }
    }
    
    /// <summary>
    /// Supplies new reader and writer instances for GetServiceCapabilitiesResponseSerializer; it
    /// shares its name with the class in the serial-ports namespace but is a separate type.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new Ion.Services.Web.OnVif.DeviceIO.Serializers.GetServiceCapabilitiesResponse.XmlSerializationReaderGetServiceCapabilitiesResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new Ion.Services.Web.OnVif.DeviceIO.Serializers.GetServiceCapabilitiesResponse.XmlSerializationWriterGetServiceCapabilitiesResponse();
        }
    }
    
    public sealed class GetServiceCapabilitiesResponseSerializer : XmlSerializer1 {
        /// <summary>
        /// Checks for a GetServiceCapabilitiesResponse start element in the deviceIO namespace
        /// after moving past leading whitespace or comments.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetServiceCapabilitiesResponse", "http://www.onvif.org/ver10/deviceIO/wsdl");
        }
        
        /// <summary>
        /// The writer passed in comes from CreateWriter, so the cast matches.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetServiceCapabilitiesResponse)(writer)).Write4_GetServiceCapabilitiesResponse(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetServiceCapabilitiesResponse)(reader)).Read4_GetServiceCapabilitiesResponse();
        }
    }
    
    /// <summary>
    /// Exposes the GetServiceCapabilitiesResponse serializer to XmlSerializer lookup: a type check,
    /// a serializer factory, and three tables that share one key combining the type name, the
    /// deviceIO namespace and a False flag.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Each get returns a new reader, so no parsing state is shared between callers.
        /// </summary>
        public override XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetServiceCapabilitiesResponse();
            }
        }
        
        public override XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetServiceCapabilitiesResponse();
            }
        }
        
        /// <summary>
        /// Built on first use: the table is filled locally first and assigned only if the field is
        /// still null.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Maps the key to the name of the reader's top-level method,
                    // Read4_GetServiceCapabilitiesResponse.
                    _tmp["Ion.Services.Web.OnVif.DeviceIO.GetServiceCapabilitiesResponse:http://www.onvif.org/ver10" +
                        "/deviceIO/wsdl::False:"] = "Read4_GetServiceCapabilitiesResponse";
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
                    // Same key as ReadMethods, here naming the writer's top-level method.
                    _tmp["Ion.Services.Web.OnVif.DeviceIO.GetServiceCapabilitiesResponse:http://www.onvif.org/ver10" +
                        "/deviceIO/wsdl::False:"] = "Write4_GetServiceCapabilitiesResponse";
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
                    // Same key, mapped to a serializer instance; Add would throw on a duplicate
                    // key, but the table is new and gets only this entry.
                    _tmp.Add("Ion.Services.Web.OnVif.DeviceIO.GetServiceCapabilitiesResponse:http://www.onvif.org/ver10" +
                            "/deviceIO/wsdl::False:", new GetServiceCapabilitiesResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact GetServiceCapabilitiesResponse type is accepted; a subclass returns
        /// false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.DeviceIO.GetServiceCapabilitiesResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for that exact type and null for any other type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.DeviceIO.GetServiceCapabilitiesResponse))) {
                return new GetServiceCapabilitiesResponseSerializer();
            }
            return null;
        }
    }
}
