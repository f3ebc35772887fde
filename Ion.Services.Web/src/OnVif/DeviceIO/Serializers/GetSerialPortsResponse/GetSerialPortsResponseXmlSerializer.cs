/*
 * Converts a GetSerialPortsResponse object to XML in the ONVIF deviceIO namespace and back. The
 * writer emits a root element with one SerialPort child per array entry. Each child carries a
 * token attribute plus any extra attributes and elements it holds. The reader walks the same
 * shape, collecting SerialPort children and unrecognised content into arrays.
 * GetSerialPortsResponseSerializer links the two through XmlSerializer1, whose factories give the
 * base XmlSerializer a new reader or writer, and the reader's name checks rely on InitIDs having
 * filled its id fields first.
 */
namespace Ion.Services.Web.OnVif.DeviceIO.Serializers.GetSerialPortsResponse {
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterGetSerialPortsResponse : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// Entry point for serialization: a null object yields just an empty root element, while
        /// anything else is cast and written with no nil marker and no xsi:type, so an object of
        /// another type fails at the cast.
        /// </summary>
        public void Write84_GetSerialPortsResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetSerialPortsResponse", "http://www.onvif.org/ver10/deviceIO/wsdl");
                return;
            }
            // Marks the coming element as the top-level one before the root is written.
            this.TopLevelElement();
            this.Write83_GetSerialPortsResponse("GetSerialPortsResponse", "http://www.onvif.org/ver10/deviceIO/wsdl", ((Ion.Services.Web.OnVif.DeviceIO.GetSerialPortsResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Writes one GetSerialPortsResponse element named n in namespace ns. A null object
        /// produces an xsi:nil element only when isNullable is set, and otherwise nothing; when
        /// needType is false a subclass instance is rejected, so only the exact type gets through.
        /// </summary>
        private void Write83_GetSerialPortsResponse(string n, string ns, Ion.Services.Web.OnVif.DeviceIO.GetSerialPortsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.DeviceIO.GetSerialPortsResponse)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                // Only reached when needType is set; the top-level path above passes false.
                this.WriteXsiType(null, "http://www.onvif.org/ver10/deviceIO/wsdl");
            }
            Ion.Services.Web.OnVif.DeviceIO.SerialPort[] a = o.SerialPort;
            // A null array writes no children; entries go out in array order, e.g. three ports
            // give three SerialPort elements, and a null entry writes nothing because
            // Write82_SerialPort is called with isNullable false.
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    this.Write82_SerialPort("SerialPort", "http://www.onvif.org/ver10/deviceIO/wsdl", ((Ion.Services.Web.OnVif.DeviceIO.SerialPort)(a[i])), false, false);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one SerialPort element: the token attribute first, then every captured extra
        /// attribute, then every captured child element, then the end tag.
        /// </summary>
        private void Write82_SerialPort(string n, string ns, Ion.Services.Web.OnVif.DeviceIO.SerialPort o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.DeviceIO.SerialPort)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("SerialPort", "http://www.onvif.org/ver10/deviceIO/wsdl");
            }
            // The token is written in the same namespace the reader matches it against through
            // id5_token and id3_Item.
            this.WriteAttribute("token", "", o.token);
            // Extra attributes held in AnyAttr are written with their own names and namespaces,
            // after token.
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = a[i];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // Extra child elements held in Any are written out as literal XML nodes, in array
            // order.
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
        /// Registers nothing; all writing is done by the methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
    
    /// <summary>
    /// Reads the shape produced by the writer above back into objects, comparing names by reference
    /// against strings held in the id fields.
    /// </summary>
    public class XmlSerializationReaderGetSerialPortsResponse : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Filled by InitIDs; until then these are null and no name check below can match.
        /// </summary>
        private string id1_GetSerialPortsResponse;
        
        private string id5_token;
        
        private string id3_Item;
        
        private string id2_Item;
        
        private string id4_SerialPort;
        
        /// <summary>
        /// Skips to the first content node, then requires an element named GetSerialPortsResponse
        /// in the deviceIO namespace. Another element name throws; a non-element node is reported
        /// as unknown and null is returned.
        /// </summary>
        public object Read84_GetSerialPortsResponse() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // The casts to object make these reference comparisons, which only hold because
                // the reader's names and the id fields come from the same name table.
                if (((object)(this.Reader.LocalName) == (object)(this.id1_GetSerialPortsResponse) 
                            && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read83_GetSerialPortsResponse(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver10/deviceIO/wsdl:GetSerialPortsResponse");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds one GetSerialPortsResponse from the current element. With checkType an xsi:type
        /// other than id3_Item in the deviceIO namespace throws; with isNullable an xsi:nil element
        /// returns null. The top-level call passes false for both, so neither check runs there.
        /// </summary>
        private Ion.Services.Web.OnVif.DeviceIO.GetSerialPortsResponse Read83_GetSerialPortsResponse(bool isNullable, bool checkType) {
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
            Ion.Services.Web.OnVif.DeviceIO.GetSerialPortsResponse o = new Ion.Services.Web.OnVif.DeviceIO.GetSerialPortsResponse();
            Ion.Services.Web.OnVif.DeviceIO.SerialPort[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // The root accepts no attributes of its own: every attribute except namespace
            // declarations is reported as unknown.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // An empty element such as <GetSerialPortsResponse/> has no children, so the buffer
            // was never created and ShrinkArray with isNullable true leaves SerialPort null rather
            // than an empty array.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.SerialPort = ((Ion.Services.Web.OnVif.DeviceIO.SerialPort[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.DeviceIO.SerialPort), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            // Loops over the child nodes until the closing tag or the end of input, so a truncated
            // document ends the loop.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(Reader.LocalName) == (object)(this.id4_SerialPort) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // EnsureArrayIndex grows a_0 when ca_0 reaches its length; ca_0 counts the
                        // ports actually read.
                        a_0 = ((Ion.Services.Web.OnVif.DeviceIO.SerialPort[])(EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.DeviceIO.SerialPort))));
                        a_0[ca_0++] = this.Read82_SerialPort(false, false);
                    }
                    else {
                        // Any other element is reported as unknown with SerialPort as the expected
                        // name and is not stored.
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/deviceIO/wsdl:SerialPort");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/deviceIO/wsdl:SerialPort");
                }
                Reader.MoveToContent();
                // Detects a pass in which the reader did not move forward, which would otherwise
                // loop forever.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Trims the buffer to ca_0 entries, e.g. three ports read into a larger buffer become
            // an array of length 3; zero ports leave SerialPort null.
            o.SerialPort = ((Ion.Services.Web.OnVif.DeviceIO.SerialPort[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.DeviceIO.SerialPort), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds one SerialPort from the current element, with the same xsi:type and xsi:nil
        /// checks as Read83 but against SerialPort. Attributes are read before content, so token
        /// and AnyAttr are set before any child element is collected into Any.
        /// </summary>
        private Ion.Services.Web.OnVif.DeviceIO.SerialPort Read82_SerialPort(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id4_SerialPort) 
                            || (object)(xsiType.Namespace) != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.DeviceIO.SerialPort o = new Ion.Services.Web.OnVif.DeviceIO.SerialPort();
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] a2 = null;
            int ca2 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                // token is taken only when it matches id5_token in namespace id3_Item and has not
                // been seen yet. Every other attribute that is not a namespace declaration is
                // copied as an XmlAttribute into AnyAttr, so the writer can put it back.
                if (((paramsRead[0] == false) 
                            && ((object)(Reader.LocalName) == (object)(this.id5_token) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.token = Reader.Value;
                    paramsRead[0] = true;
                }
                else {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                        ParseWsdlArrayType(attr);
                        a2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a2, ca2, typeof(System.Xml.XmlAttribute))));
                        a2[ca2++] = attr;
                    }
                }
            }
            // Any and AnyAttr are set from the attribute pass here, so both hold their values even
            // when the element turns out to be empty below.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a2, ca2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a2, ca2, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each child element, whatever its name, is read whole into an XmlElement and
                    // appended to a_1; text and other node kinds are reported as unknown.
                    a_1 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement))));
                    a_1[ca_1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Both arrays are trimmed to their counts; with nothing captured they stay null.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a2, ca2, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds each name to the reader's name table and keeps the returned instance, so the
        /// reference comparisons against Reader.LocalName and NamespaceURI can match.
        /// </summary>
        protected override void InitIDs() {
            this.id1_GetSerialPortsResponse = Reader.NameTable.Add("GetSerialPortsResponse");
            this.id5_token = Reader.NameTable.Add("token");
            this.id3_Item = Reader.NameTable.Add("");
            this.id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/deviceIO/wsdl");
            this.id4_SerialPort = Reader.NameTable.Add("SerialPort");
        }
    }
    
    /// <summary>
    /// Base for GetSerialPortsResponseSerializer: the base XmlSerializer calls these factories to
    /// obtain the reader and writer that Serialize and Deserialize then receive.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new Ion.Services.Web.OnVif.DeviceIO.Serializers.GetSerialPortsResponse.XmlSerializationReaderGetSerialPortsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new Ion.Services.Web.OnVif.DeviceIO.Serializers.GetSerialPortsResponse.XmlSerializationWriterGetSerialPortsResponse();
        }
    }
    
    public sealed class GetSerialPortsResponseSerializer : XmlSerializer1 {
        /// <summary>
        /// True only when the reader is on, or can move to, a GetSerialPortsResponse start element
        /// in the deviceIO namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetSerialPortsResponse", "http://www.onvif.org/ver10/deviceIO/wsdl");
        }
        
        /// <summary>
        /// The cast holds because CreateWriter above supplies this writer type.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetSerialPortsResponse)(writer)).Write84_GetSerialPortsResponse(objectToSerialize);
        }
        
        /// <summary>
        /// The reader comes from CreateReader above, so the cast matches it.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetSerialPortsResponse)(reader)).Read84_GetSerialPortsResponse();
        }
    }
}
