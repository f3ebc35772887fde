namespace Ion.Services.Web.OnVif.Device.Serializers.GetNTPResponse {
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml.Schema;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public class XmlSerializationReaderGetNTPResponse : System.Xml.Serialization.XmlSerializationReader {
        
        private string id14_IPv6Address;
        
        private string id8_NTPManual;
        
        private string id1_GetNTPResponse;
        
        private string id16_NetworkHostExtension;
        
        private string id11_NetworkHost;
        
        private string id15_DNSname;
        
        private string id9_Extension;
        
        private string id7_NTPFromDHCP;
        
        private string id13_IPv4Address;
        
        private string id3_Item;
        
        private string id6_FromDHCP;
        
        private string id10_NTPInformationExtension;
        
        private string id4_NTPInformation;
        
        private string id5_Item;
        
        private string id12_Type;
        
        private string id2_Item;
        
        public object Read8_GetNTPResponse() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_GetNTPResponse) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read7_GetNTPResponse(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, "http://www.onvif.org/ver10/device/wsdl:GetNTPResponse");
            }
            return (object)o;
        }
        
        private Ion.Services.Web.OnVif.Device.GetNTPResponse Read7_GetNTPResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id3_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Device.GetNTPResponse o;
            o = new Ion.Services.Web.OnVif.Device.GetNTPResponse();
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
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id4_NTPInformation)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))))) {
                        o.NTPInformation = this.Read6_NTPInformation(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/device/wsdl:NTPInformation");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/device/wsdl:NTPInformation");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.NTPInformation Read6_NTPInformation(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id4_NTPInformation)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.NTPInformation o;
            o = new Ion.Services.Web.OnVif.Common.NTPInformation();
            Ion.Services.Web.OnVif.Common.NetworkHost[] a_8 = null;
            int ca_8 = 0;
            Ion.Services.Web.OnVif.Common.NetworkHost[] a_9 = null;
            int ca_9 = 0;
            System.Xml.XmlAttribute[] a_11 = null;
            int ca_11 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_11 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_11, ca_11, typeof(System.Xml.XmlAttribute))));
                    a_11[ca_11++] = attr;
                }
            }
            o.NTPFromDHCP = ((Ion.Services.Web.OnVif.Common.NetworkHost[])(ShrinkArray(a_8, ca_8, typeof(Ion.Services.Web.OnVif.Common.NetworkHost), true)));
            o.NTPManual = ((Ion.Services.Web.OnVif.Common.NetworkHost[])(ShrinkArray(a_9, ca_9, typeof(Ion.Services.Web.OnVif.Common.NetworkHost), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_11, ca_11, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.NTPFromDHCP = ((Ion.Services.Web.OnVif.Common.NetworkHost[])(ShrinkArray(a_8, ca_8, typeof(Ion.Services.Web.OnVif.Common.NetworkHost), true)));
                o.NTPManual = ((Ion.Services.Web.OnVif.Common.NetworkHost[])(ShrinkArray(a_9, ca_9, typeof(Ion.Services.Web.OnVif.Common.NetworkHost), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_11, ca_11, typeof(System.Xml.XmlAttribute), true)));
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
                                && ((object)(Reader.LocalName) == (object)(this.id6_FromDHCP)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))))) {
                        o.FromDHCP = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((object)(Reader.LocalName) == (object)(this.id7_NTPFromDHCP) 
                                    && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))) {
                            a_8 = ((Ion.Services.Web.OnVif.Common.NetworkHost[])(EnsureArrayIndex(a_8, ca_8, typeof(Ion.Services.Web.OnVif.Common.NetworkHost))));
                            a_8[ca_8++] = this.Read4_NetworkHost(false, false);
                        }
                        else {
                            if (((object)(Reader.LocalName) == (object)(this.id8_NTPManual) 
                                        && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))) {
                                a_9 = ((Ion.Services.Web.OnVif.Common.NetworkHost[])(EnsureArrayIndex(a_9, ca_9, typeof(Ion.Services.Web.OnVif.Common.NetworkHost))));
                                a_9[ca_9++] = this.Read4_NetworkHost(false, false);
                            }
                            else {
                                if (((!paramsRead[3] 
                                            && ((object)(Reader.LocalName) == (object)(this.id9_Extension)) 
                                            && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))))) {
                                    o.Extension = this.Read5_NTPInformationExtension(false, false);
                                    paramsRead[3] = true;
                                }
                                else {
                                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:FromDHCP, http://www.onvif.org/ver10/schema:NTPFromDHCP" +
                                            ", http://www.onvif.org/ver10/schema:NTPManual, http://www.onvif.org/ver10/schema:Extensi" +
                                            "on");
                                }
                            }
                        }
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:FromDHCP, http://www.onvif.org/ver10/schema:NTPFromDHCP" +
                            ", http://www.onvif.org/ver10/schema:NTPManual, http://www.onvif.org/ver10/schema:Extensi" +
                            "on");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.NTPFromDHCP = ((Ion.Services.Web.OnVif.Common.NetworkHost[])(ShrinkArray(a_8, ca_8, typeof(Ion.Services.Web.OnVif.Common.NetworkHost), true)));
            o.NTPManual = ((Ion.Services.Web.OnVif.Common.NetworkHost[])(ShrinkArray(a_9, ca_9, typeof(Ion.Services.Web.OnVif.Common.NetworkHost), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_11, ca_11, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.NTPInformationExtension Read5_NTPInformationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id10_NTPInformationExtension)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.NTPInformationExtension o;
            o = new Ion.Services.Web.OnVif.Common.NTPInformationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.NetworkHost Read4_NetworkHost(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id11_NetworkHost)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.NetworkHost o;
            o = new Ion.Services.Web.OnVif.Common.NetworkHost();
            System.Xml.XmlAttribute[] a_5 = null;
            int ca_5 = 0;
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_5 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_5, ca_5, typeof(System.Xml.XmlAttribute))));
                    a_5[ca_5++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id12_Type)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))))) {
                        o.Type = this.Read1_NetworkHostType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((!paramsRead[1] 
                                    && ((object)(Reader.LocalName) == (object)(this.id13_IPv4Address)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))))) {
                            o.IPv4Address = CollapseWhitespace(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((!paramsRead[2] 
                                        && ((object)(Reader.LocalName) == (object)(this.id14_IPv6Address)) 
                                        && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))))) {
                                o.IPv6Address = CollapseWhitespace(Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                if (((!paramsRead[3] 
                                            && ((object)(Reader.LocalName) == (object)(this.id15_DNSname)) 
                                            && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))))) {
                                    o.DNSname = CollapseWhitespace(Reader.ReadElementString());
                                    paramsRead[3] = true;
                                }
                                else {
                                    if (((!paramsRead[4] 
                                                && ((object)(Reader.LocalName) == (object)(this.id9_Extension)) 
                                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))))) {
                                        o.Extension = this.Read3_NetworkHostExtension(false, false);
                                        paramsRead[4] = true;
                                    }
                                    else {
                                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Addre" +
                                                "ss, http://www.onvif.org/ver10/schema:IPv6Address, http://www.onvif.org/ver10/schema:" +
                                                "DNSname, http://www.onvif.org/ver10/schema:Extension");
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Addre" +
                            "ss, http://www.onvif.org/ver10/schema:IPv6Address, http://www.onvif.org/ver10/schema:" +
                            "DNSname, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.NetworkHostExtension Read3_NetworkHostExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id16_NetworkHostExtension)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.NetworkHostExtension o;
            o = new Ion.Services.Web.OnVif.Common.NetworkHostExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.NetworkHostType Read1_NetworkHostType(string s) {
            switch (s) {
                case "IPv4":
                    return Ion.Services.Web.OnVif.Common.NetworkHostType.IPv4;
                case "IPv6":
                    return Ion.Services.Web.OnVif.Common.NetworkHostType.IPv6;
                case "DNS":
                    return Ion.Services.Web.OnVif.Common.NetworkHostType.DNS;
                default:
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.NetworkHostType));
            }
        }
        
        protected override void InitCallbacks() {
        }
        
        protected override void InitIDs() {
            this.id14_IPv6Address = Reader.NameTable.Add("IPv6Address");
            this.id8_NTPManual = Reader.NameTable.Add("NTPManual");
            this.id1_GetNTPResponse = Reader.NameTable.Add("GetNTPResponse");
            this.id16_NetworkHostExtension = Reader.NameTable.Add("NetworkHostExtension");
            this.id11_NetworkHost = Reader.NameTable.Add("NetworkHost");
            this.id15_DNSname = Reader.NameTable.Add("DNSname");
            this.id9_Extension = Reader.NameTable.Add("Extension");
            this.id7_NTPFromDHCP = Reader.NameTable.Add("NTPFromDHCP");
            this.id13_IPv4Address = Reader.NameTable.Add("IPv4Address");
            this.id3_Item = Reader.NameTable.Add("");
            this.id6_FromDHCP = Reader.NameTable.Add("FromDHCP");
            this.id10_NTPInformationExtension = Reader.NameTable.Add("NTPInformationExtension");
            this.id4_NTPInformation = Reader.NameTable.Add("NTPInformation");
            this.id5_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id12_Type = Reader.NameTable.Add("Type");
            this.id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/device/wsdl");
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetNTPResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetNTPResponse();
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public sealed class GetNTPResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetNTPResponse", "http://www.onvif.org/ver10/device/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetNTPResponse)(writer)).Write8_GetNTPResponse(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetNTPResponse)(reader)).Read8_GetNTPResponse();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetNTPResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetNTPResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Device.GetNTPResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = "Read8_GetNTPResponse";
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
                    _tmp["Ion.Services.Web.OnVif.Device.GetNTPResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = "Write8_GetNTPResponse";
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
                    _tmp.Add("Ion.Services.Web.OnVif.Device.GetNTPResponse:http://www.onvif.org/ver10/device/wsdl::False:", new GetNTPResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Device.GetNTPResponse))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Device.GetNTPResponse))) {
                return new GetNTPResponseSerializer();
            }
            return null;
        }
    }
}

namespace Ion.Services.Web.OnVif.Device.Serializers.GetNetworkProtocolsResponse {
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml.Schema;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public class XmlSerializationWriterGetNetworkProtocolsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write6_GetNetworkProtocolsResponse(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag("GetNetworkProtocolsResponse", "http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            Write5_GetNetworkProtocolsResponse("GetNetworkProtocolsResponse", "http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Device.GetNetworkProtocolsResponse)(o)), false, false);
        }
        
        private void Write5_GetNetworkProtocolsResponse(string n, string ns, Ion.Services.Web.OnVif.Device.GetNetworkProtocolsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Device.GetNetworkProtocolsResponse)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(null, "http://www.onvif.org/ver10/device/wsdl");
            }
            Ion.Services.Web.OnVif.Common.NetworkProtocol[] a = ((Ion.Services.Web.OnVif.Common.NetworkProtocol[])(o.NetworkProtocols));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    Write4_NetworkProtocol("NetworkProtocols", "http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Common.NetworkProtocol)(a[ia])), false, false);
                }
            }
            WriteEndElement(o);
        }
        
        private void Write4_NetworkProtocol(string n, string ns, Ion.Services.Web.OnVif.Common.NetworkProtocol o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.NetworkProtocol)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType("NetworkProtocol", "http://www.onvif.org/ver10/schema");
            }
            {
                Ion.Services.Web.OnVif.Common.NetworkProtocol o1;
                o1 = ((Ion.Services.Web.OnVif.Common.NetworkProtocol)(o));
                System.Xml.XmlAttribute[] a_0 = ((System.Xml.XmlAttribute[])(o1.AnyAttr));
                if ((a_0 != null)) {
                    for (int ia = 0; (ia < a_0.Length); ia = (ia + 1)) {
                        System.Xml.XmlAttribute ai = ((System.Xml.XmlAttribute)(a_0[ia]));
                        WriteXmlAttribute(((System.Xml.XmlNode)(ai)), ((object)(o1)));
                    }
                }
                WriteElementString("Name", "http://www.onvif.org/ver10/schema", this.Write1_NetworkProtocolType(((Ion.Services.Web.OnVif.Common.NetworkProtocolType)(o1.Name))));
                WriteElementStringRaw("Enabled", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o1.Enabled))));
                int[] a_2 = ((int[])(o1.Port));
                if ((a_2 != null)) {
                    for (int ia = 0; (ia < a_2.Length); ia = (ia + 1)) {
                        WriteElementStringRaw("Port", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(a_2[ia]))));
                    }
                }
                Write3_NetworkProtocolExtension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.NetworkProtocolExtension)(o1.Extension)), false, false);
            }
            WriteEndElement(o);
        }
        
        private void Write3_NetworkProtocolExtension(string n, string ns, Ion.Services.Web.OnVif.Common.NetworkProtocolExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.NetworkProtocolExtension)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType("NetworkProtocolExtension", "http://www.onvif.org/ver10/schema");
            }
            {
                System.Xml.XmlElement[] a_0 = ((System.Xml.XmlElement[])(o.Any));
                if ((a_0 != null)) {
                    for (int ia = 0; (ia < a_0.Length); ia = (ia + 1)) {
                        if ((a_0[ia] == null)) {
                            continue;
                        }
                        if ((a_0[ia] is System.Xml.XmlElement)) {
                            System.Xml.XmlElement any = ((System.Xml.XmlElement)(a_0[ia]));
                            WriteElementLiteral(((System.Xml.XmlNode)(any)), "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a_0[ia]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }
        
        private string Write1_NetworkProtocolType(Ion.Services.Web.OnVif.Common.NetworkProtocolType v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.NetworkProtocolType.HTTP:
                    s = "HTTP";
                    break;
                case Ion.Services.Web.OnVif.Common.NetworkProtocolType.HTTPS:
                    s = "HTTPS";
                    break;
                case Ion.Services.Web.OnVif.Common.NetworkProtocolType.RTSP:
                    s = "RTSP";
                    break;
                default:
                    throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.NetworkProtocolType");
            }
            return s;
        }
        
        protected override void InitCallbacks() {
        }
    }
}
