namespace Ion.Services.Web.OnVif.Device.Serializers.SetNTP {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.9177")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class XmlSerializationWriterSetNTP : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write7_SetNTP(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("SetNTP", "http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write6_SetNTP("SetNTP", "http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.SetNTP)(o)), false, false);
        }
        
        private void Write6_SetNTP(string n, string ns, global::Ion.Services.Web.OnVif.Device.SetNTP o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Device.SetNTP)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/device/wsdl");
            }
            this.WriteElementStringRaw("FromDHCP", "http://www.onvif.org/ver10/device/wsdl", System.Xml.XmlConvert.ToString(((bool)(o.FromDHCP))));
            global::Ion.Services.Web.OnVif.Common.NetworkHost[] a4 = ((global::Ion.Services.Web.OnVif.Common.NetworkHost[])(o.NTPManual));
            if ((a4 != null)) {
                for (int ia = 0; (ia < a4.Length); ia = (ia + 1)) {
                    this.Write5_NetworkHost("NTPManual", "http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Common.NetworkHost)(a4[ia])), false, false);
                }
            }
            this.WriteEndElement(o);
        }
        
        private void Write5_NetworkHost(string n, string ns, global::Ion.Services.Web.OnVif.Common.NetworkHost o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.NetworkHost)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("NetworkHost", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a0 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a0 != null)) {
                for (int ia = 0; (ia < a0.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute a1 = ((System.Xml.XmlAttribute)(a0[ia]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(a1)), ((object)(o)));
                }
            }
            this.WriteElementString("Type", "http://www.onvif.org/ver10/schema", this.Write3_NetworkHostType(((global::Ion.Services.Web.OnVif.Common.NetworkHostType)(o.Type))));
            this.WriteElementString("IPv4Address", "http://www.onvif.org/ver10/schema", ((string)(o.IPv4Address)));
            this.WriteElementString("IPv6Address", "http://www.onvif.org/ver10/schema", ((string)(o.IPv6Address)));
            this.WriteElementString("DNSname", "http://www.onvif.org/ver10/schema", ((string)(o.DNSname)));
            this.Write4_NetworkHostExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        private void Write4_NetworkHostExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.NetworkHostExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.NetworkHostExtension)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("NetworkHostExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] a2 = ((System.Xml.XmlElement[])(o.Any));
            if ((a2 != null)) {
                for (int ia = 0; (ia < a2.Length); ia = (ia + 1)) {
                    if ((((object)(a2[ia])) != null) 
                                    || (a2[ia] == null)) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a2[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a2[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        private string Write3_NetworkHostType(global::Ion.Services.Web.OnVif.Common.NetworkHostType v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.NetworkHostType.IPv4:
                    s = "IPv4";
                    break;
                case global::Ion.Services.Web.OnVif.Common.NetworkHostType.IPv6:
                    s = "IPv6";
                    break;
                case global::Ion.Services.Web.OnVif.Common.NetworkHostType.DNS:
                    s = "DNS";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.NetworkHostType");
            }
            return s;
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.9177")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class XmlSerializationReaderSetNTP : System.Xml.Serialization.XmlSerializationReader {
        
        private string id9_IPv4Address;
        
        private string id13_NetworkHostExtension;
        
        private string id6_NetworkHost;
        
        private string id11_DNSname;
        
        private string id12_Extension;
        
        private string id5_NTPManual;
        
        private string id1_SetNTP;
        
        private string id3_Item;
        
        private string id4_FromDHCP;
        
        private string id10_IPv6Address;
        
        private string id7_Item;
        
        private string id8_Type;
        
        private string id2_Item;
        
        public object Read7_SetNTP() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if ((((object)(this.Reader.LocalName) == (object)(this.id1_SetNTP)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                    o = this.Read6_SetNTP(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver10/device/wsdl:SetNTP");
            }
            return o;
        }
        
        private global::Ion.Services.Web.OnVif.Device.SetNTP Read6_SetNTP(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType == true) 
                        ? this.GetXsiType() 
                        : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id3_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Device.SetNTP o = new global::Ion.Services.Web.OnVif.Device.SetNTP();
            global::Ion.Services.Web.OnVif.Common.NetworkHost[] a0 = null;
            int ia0 = 0;
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.NTPManual = ((global::Ion.Services.Web.OnVif.Common.NetworkHost[])(this.ShrinkArray(a0, ia0, typeof(global::Ion.Services.Web.OnVif.Common.NetworkHost), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id4_FromDHCP)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        o.FromDHCP = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((object)(this.Reader.LocalName) == (object)(this.id5_NTPManual)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        a0 = ((global::Ion.Services.Web.OnVif.Common.NetworkHost[])(this.EnsureArrayIndex(a0, ia0, typeof(global::Ion.Services.Web.OnVif.Common.NetworkHost))));
                        a0[ia0++] = this.Read5_NetworkHost(false, false);
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/device/wsdl:FromDHCP, http://www.onvif.org/ver10/device/wsdl:NTPManual");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/device/wsdl:FromDHCP, http://www.onvif.org/ver10/device/wsdl:NTPManual");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.NTPManual = ((global::Ion.Services.Web.OnVif.Common.NetworkHost[])(this.ShrinkArray(a0, ia0, typeof(global::Ion.Services.Web.OnVif.Common.NetworkHost), true)));
            this.ReadEndElement();
            return o;
        }
        
        private global::Ion.Services.Web.OnVif.Common.NetworkHost Read5_NetworkHost(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType == true) 
                        ? this.GetXsiType() 
                        : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id6_NetworkHost)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.NetworkHost o = new global::Ion.Services.Web.OnVif.Common.NetworkHost();
            global::System.Xml.XmlAttribute[] a0 = null;
            int ia0 = 0;
            bool[] paramsRead = new bool[6];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute a1 = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(a1);
                    a0 = ((global::System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a0, ia0, typeof(global::System.Xml.XmlAttribute))));
                    a0[ia0++] = a1;
                }
            }
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a0, ia0, typeof(global::System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a0, ia0, typeof(global::System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id8_Type)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.Type = this.Read3_NetworkHostType(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id9_IPv4Address)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.IPv4Address = this.CollapseWhitespace(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((paramsRead[2] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id10_IPv6Address)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.IPv6Address = this.CollapseWhitespace(this.Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (((paramsRead[3] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id11_DNSname)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.DNSname = this.CollapseWhitespace(this.Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if (((paramsRead[4] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id12_Extension)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.Extension = this.Read4_NetworkHostExtension(false, false);
                        paramsRead[4] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address, http://www.onvif.org/ver10/schema:DNSname, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address, http://www.onvif.org/ver10/schema:DNSname, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a0, ia0, typeof(global::System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        private global::Ion.Services.Web.OnVif.Common.NetworkHostExtension Read4_NetworkHostExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType == true) 
                        ? this.GetXsiType() 
                        : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id13_NetworkHostExtension)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.NetworkHostExtension o = new global::Ion.Services.Web.OnVif.Common.NetworkHostExtension();
            global::System.Xml.XmlElement[] a0 = null;
            int ia0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a0, ia0, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a0 = ((global::System.Xml.XmlElement[])(this.EnsureArrayIndex(a0, ia0, typeof(global::System.Xml.XmlElement))));
                    a0[ia0++] = ((global::System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a0, ia0, typeof(global::System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        private global::Ion.Services.Web.OnVif.Common.NetworkHostType Read3_NetworkHostType(string s) {
            switch (s) {
                case "IPv4":
                    return global::Ion.Services.Web.OnVif.Common.NetworkHostType.IPv4;
                case "IPv6":
                    return global::Ion.Services.Web.OnVif.Common.NetworkHostType.IPv6;
                case "DNS":
                    return global::Ion.Services.Web.OnVif.Common.NetworkHostType.DNS;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Common.NetworkHostType));
            }
        }
        
        protected override void InitCallbacks() {
        }
        
        protected override void InitIDs() {
            this.id9_IPv4Address = this.Reader.NameTable.Add("IPv4Address");
            this.id13_NetworkHostExtension = this.Reader.NameTable.Add("NetworkHostExtension");
            this.id6_NetworkHost = this.Reader.NameTable.Add("NetworkHost");
            this.id11_DNSname = this.Reader.NameTable.Add("DNSname");
            this.id12_Extension = this.Reader.NameTable.Add("Extension");
            this.id5_NTPManual = this.Reader.NameTable.Add("NTPManual");
            this.id1_SetNTP = this.Reader.NameTable.Add("SetNTP");
            this.id3_Item = this.Reader.NameTable.Add("");
            this.id4_FromDHCP = this.Reader.NameTable.Add("FromDHCP");
            this.id10_IPv6Address = this.Reader.NameTable.Add("IPv6Address");
            this.id7_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id8_Type = this.Reader.NameTable.Add("Type");
            this.id2_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver10/device/wsdl");
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.9177")]
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSetNTP();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSetNTP();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.9177")]
    public sealed class SetNTPSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("SetNTP", "http://www.onvif.org/ver10/device/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSetNTP)writer).Write7_SetNTP(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSetNTP)reader).Read7_SetNTP();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.9177")]
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderSetNTP();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterSetNTP();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Device.SetNTP:http://www.onvif.org/ver10/device/wsdl::False:"] = "Read7_SetNTP";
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
                    _tmp["Ion.Services.Web.OnVif.Device.SetNTP:http://www.onvif.org/ver10/device/wsdl::False:"] = "Write7_SetNTP";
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
                    _tmp.Add("Ion.Services.Web.OnVif.Device.SetNTP:http://www.onvif.org/ver10/device/wsdl::False:", new SetNTPSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Device.SetNTP))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Device.SetNTP))) {
                return new SetNTPSerializer();
            }
            return null;
        }
    }
}
namespace Ion.Services.Web.OnVif.Device.Serializers.SetNetworkProtocols {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.9177")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class XmlSerializationWriterSetNetworkProtocols : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write7_SetNetworkProtocols(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("SetNetworkProtocols", "http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write6_SetNetworkProtocols("SetNetworkProtocols", "http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.SetNetworkProtocols)(o)), false, false);
        }
        
        private void Write6_SetNetworkProtocols(string n, string ns, global::Ion.Services.Web.OnVif.Device.SetNetworkProtocols o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Device.SetNetworkProtocols)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/device/wsdl");
            }
            global::Ion.Services.Web.OnVif.Common.NetworkProtocol[] a4 = ((global::Ion.Services.Web.OnVif.Common.NetworkProtocol[])(o.NetworkProtocols));
            if ((a4 != null)) {
                for (int ia = 0; (ia < a4.Length); ia = (ia + 1)) {
                    this.Write5_NetworkProtocol("NetworkProtocols", "http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Common.NetworkProtocol)(a4[ia])), false, false);
                }
            }
            this.WriteEndElement(o);
        }
        
        private void Write5_NetworkProtocol(string n, string ns, global::Ion.Services.Web.OnVif.Common.NetworkProtocol o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.NetworkProtocol)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("NetworkProtocol", "http://www.onvif.org/ver10/schema");
            }
            global::System.Xml.XmlAttribute[] a0 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a0 != null)) {
                for (int ia = 0; (ia < a0.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute a1 = ((global::System.Xml.XmlAttribute)(a0[ia]));
                    this.WriteXmlAttribute(((global::System.Xml.XmlNode)(a1)), ((object)(o)));
                }
            }
            this.WriteElementString("Name", "http://www.onvif.org/ver10/schema", this.Write3_NetworkProtocolType(((global::Ion.Services.Web.OnVif.Common.NetworkProtocolType)(o.Name))));
            this.WriteElementStringRaw("Enabled", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.Enabled))));
            int[] a2 = ((int[])(o.Port));
            if ((a2 != null)) {
                for (int ia = 0; (ia < a2.Length); ia = (ia + 1)) {
                    this.WriteElementStringRaw("Port", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(a2[ia]))));
                }
            }
            this.Write4_NetworkProtocolExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        private void Write4_NetworkProtocolExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.NetworkProtocolExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.NetworkProtocolExtension)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("NetworkProtocolExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] a2 = ((System.Xml.XmlElement[])(o.Any));
            if ((a2 != null)) {
                for (int ia = 0; (ia < a2.Length); ia = (ia + 1)) {
                    if ((((object)(a2[ia])) != null) 
                                    || (a2[ia] == null)) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a2[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a2[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        private string Write3_NetworkProtocolType(global::Ion.Services.Web.OnVif.Common.NetworkProtocolType v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.NetworkProtocolType.HTTP:
                    s = "HTTP";
                    break;
                case global::Ion.Services.Web.OnVif.Common.NetworkProtocolType.HTTPS:
                    s = "HTTPS";
                    break;
                case global::Ion.Services.Web.OnVif.Common.NetworkProtocolType.RTSP:
                    s = "RTSP";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.NetworkProtocolType");
            }
            return s;
        }
        
        protected override void InitCallbacks() {
        }
    }
}
