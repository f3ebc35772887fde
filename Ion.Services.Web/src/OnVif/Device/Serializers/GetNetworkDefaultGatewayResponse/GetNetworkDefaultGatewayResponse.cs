namespace Ion.Services.Web.OnVif.Device.Serializers.GetNetworkDefaultGatewayResponse {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public sealed class GetNetworkDefaultGatewayResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetNetworkDefaultGatewayResponse", @"http://www.onvif.org/ver10/device/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetNetworkDefaultGatewayResponse)(writer)).Write4_Item(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetNetworkDefaultGatewayResponse)(reader)).Read4_Item();
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public partial class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetNetworkDefaultGatewayResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetNetworkDefaultGatewayResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Device.GetNetworkDefaultGatewayResponse:http://www.onvif.org/ver10/d" +
                        "evice/wsdl::False:"] = "Read4_Item";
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
                    _tmp["Ion.Services.Web.OnVif.Device.GetNetworkDefaultGatewayResponse:http://www.onvif.org/ver10/d" +
                        "evice/wsdl::False:"] = "Write4_Item";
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
                    _tmp.Add("Ion.Services.Web.OnVif.Device.GetNetworkDefaultGatewayResponse:http://www.onvif.org/ver1" +
                            "0/device/wsdl::False:", new GetNetworkDefaultGatewayResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Device.GetNetworkDefaultGatewayResponse))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Device.GetNetworkDefaultGatewayResponse))) {
                return new GetNetworkDefaultGatewayResponseSerializer();
            }
            return null;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public partial class XmlSerializationReaderGetNetworkDefaultGatewayResponse : System.Xml.Serialization.XmlSerializationReader {
        
        private string id1_Item;
        
        private string id3_Item;
        
        private string id4_NetworkGateway;
        
        private string id6_IPv4Address;
        
        private string id5_Item;
        
        private string id2_Item;
        
        private string id7_IPv6Address;
        
        /// <remarks/>
        public object Read4_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object) (Reader.LocalName) == (object)id1_Item) 
                            && ((object) (Reader.NamespaceURI) == (object)id2_Item)) {
                    o = Read3_Item(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:GetNetworkDefaultGatewayResponse");
            }
            return o;
        }
        
        private Ion.Services.Web.OnVif.Device.GetNetworkDefaultGatewayResponse Read3_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (!(((object) (xsiType.Name) == (object)id3_Item) 
                        && ((object) (xsiType.Namespace) == (object)id2_Item))))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Device.GetNetworkDefaultGatewayResponse o = new Ion.Services.Web.OnVif.Device.GetNetworkDefaultGatewayResponse();
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(o);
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
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object) (Reader.LocalName) == (object)id4_NetworkGateway))) {
                        if ((Reader.NamespaceURI == @"http://www.onvif.org/ver10/device/wsdl")) {
                            o.NetworkGateway = Read2_NetworkGateway(false, false);
                            paramsRead[0] = true;
                        }
                        else {
                            UnknownNode(o, @"http://www.onvif.org/ver10/device/wsdl:NetworkGateway");
                        }
                    }
                    else {
                        UnknownNode(o, @"http://www.onvif.org/ver10/device/wsdl:NetworkGateway");
                    }
                }
                else {
                    UnknownNode(o, @"http://www.onvif.org/ver10/device/wsdl:NetworkGateway");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.NetworkGateway Read2_NetworkGateway(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (!(((object) (xsiType.Name) == (object)id4_NetworkGateway) 
                        && ((object) (xsiType.Namespace) == (object)id5_Item))))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.NetworkGateway o = new Ion.Services.Web.OnVif.Common.NetworkGateway();
            System.String[] a_2_0 = null;
            int ca_2 = 0;
            System.String[] a_3_0 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.IPv4Address = ((System.String[])(ShrinkArray(a_2_0, ca_2, typeof(System.String), true)));
                o.IPv6Address = ((System.String[])(ShrinkArray(a_3_0, ca_3, typeof(System.String), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object) (Reader.LocalName) == (object)id6_IPv4Address)) {
                        if ((Reader.NamespaceURI == @"http://www.onvif.org/ver10/schema")) {
                            a_2_0 = ((System.String[])(EnsureArrayIndex(a_2_0, ca_2, typeof(System.String))));
                            a_2_0[ca_2++] = CollapseWhitespace(Reader.ReadElementString());
                        }
                        else {
                            UnknownNode(o, @"http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                        }
                    }
                    else {
                        if (((object) (Reader.LocalName) == (object)id7_IPv6Address)) {
                            if ((Reader.NamespaceURI == @"http://www.onvif.org/ver10/schema")) {
                                a_3_0 = ((System.String[])(EnsureArrayIndex(a_3_0, ca_3, typeof(System.String))));
                                a_3_0[ca_3++] = CollapseWhitespace(Reader.ReadElementString());
                            }
                            else {
                                UnknownNode(o, @"http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                            }
                        }
                        else {
                            UnknownNode(o, @"http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                        }
                    }
                }
                else {
                    UnknownNode(o, @"http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.IPv4Address = ((System.String[])(ShrinkArray(a_2_0, ca_2, typeof(System.String), true)));
            o.IPv6Address = ((System.String[])(ShrinkArray(a_3_0, ca_3, typeof(System.String), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        protected override void InitIDs() {
            id1_Item = Reader.NameTable.Add(@"GetNetworkDefaultGatewayResponse");
            id3_Item = Reader.NameTable.Add(@"");
            id4_NetworkGateway = Reader.NameTable.Add(@"NetworkGateway");
            id6_IPv4Address = Reader.NameTable.Add(@"IPv4Address");
            id5_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            id7_IPv6Address = Reader.NameTable.Add(@"IPv6Address");
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public abstract partial class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetNetworkDefaultGatewayResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetNetworkDefaultGatewayResponse();
        }
    }
}
