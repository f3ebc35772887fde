#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioEncoderConfigurationResponse {
    using System;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml.Schema;
    using System.Text;
    using System.Xml;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public class XmlSerializationReaderGetAudioEncoderConfigurationResponse : System.Xml.Serialization.XmlSerializationReader {
        
        private string id13_Multicast;
        
        private string id17_Port;
        
        private string id5_AudioEncoderConfiguration;
        
        private string id20_IPAddress;
        
        private string id16_Address;
        
        private string id14_SessionTimeout;
        
        private string id1_Item;
        
        private string id15_MulticastConfiguration;
        
        private string id21_Type;
        
        private string id10_Encoding;
        
        private string id3_Item;
        
        private string id2_Item;
        
        private string id7_token;
        
        private string id12_SampleRate;
        
        private string id11_Bitrate;
        
        private string id8_Name;
        
        private string id9_UseCount;
        
        private string id22_IPv4Address;
        
        private string id18_TTL;
        
        private string id4_Configuration;
        
        private string id19_AutoStart;
        
        private string id23_IPv6Address;
        
        private string id6_Item;
        
        public object Read75_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(id1_Item) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                    o = Read74_Item(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetAudioEncoderConfigurationResponse");
            }
            return o;
        }
        
        private Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationResponse Read74_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object)(xsiType.Name) == (object)(id3_Item) && (object)(xsiType.Namespace) == (object)(id2_Item)))
            {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationResponse o;
            o = new Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationResponse();
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations43 = 0;
            int readerCount44 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(id4_Configuration) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                        o.Configuration = Read73_AudioEncoderConfiguration(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/media/wsdl:Configuration");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/media/wsdl:Configuration");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations43, ref readerCount44);
            }
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration Read73_AudioEncoderConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object)(xsiType.Name) == (object)(id5_AudioEncoderConfiguration) && (object)(xsiType.Namespace) == (object)(id6_Item)))
            {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration();
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] a_12 = null;
            int ca_12 = 0;
            bool[] paramsRead = new bool[10];
            while (Reader.MoveToNextAttribute()) {
                if (!paramsRead[2] && ((object)(Reader.LocalName) == (object)(id7_token) && (object)(Reader.NamespaceURI) == (object)(id3_Item))) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_12 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_12, ca_12, typeof(System.Xml.XmlAttribute)); a_12[ca_12++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_12, ca_12, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_12, ca_12, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations45 = 0;
            int readerCount46 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(id8_Name) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(id9_UseCount) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[3] && ((object)(Reader.LocalName) == (object)(id10_Encoding) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Encoding = Read72_AudioEncoding(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)(Reader.LocalName) == (object)(id11_Bitrate) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Bitrate = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else if (!paramsRead[5] && ((object)(Reader.LocalName) == (object)(id12_SampleRate) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.SampleRate = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else if (!paramsRead[6] && ((object)(Reader.LocalName) == (object)(id13_Multicast) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Multicast = Read4_MulticastConfiguration(false, false);
                        paramsRead[6] = true;
                    }
                    else if (!paramsRead[7] && ((object)(Reader.LocalName) == (object)(id14_SessionTimeout) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.SessionTimeout = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[7] = true;
                    }
                    else {
                        a_1 = (System.Xml.XmlElement[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement)); a_1[ca_1++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:Encoding, http://www.onvif.org/ver10/schema:Bitrate, http://www.onvif.org/ver10/schema:SampleRate, http://www.onvif.org/ver10/schema:Multicast, http://www.onvif.org/ver10/schema:SessionTimeout");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations45, ref readerCount46);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_12, ca_12, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.MulticastConfiguration Read4_MulticastConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object)(xsiType.Name) == (object)(id15_MulticastConfiguration) && (object)(xsiType.Namespace) == (object)(id6_Item)))
            {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.MulticastConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.MulticastConfiguration();
            System.Xml.XmlElement[] a_3 = null;
            int ca_3 = 0;
            System.Xml.XmlAttribute[] a_32 = null;
            int ca_32 = 0;
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_32 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_32, ca_32, typeof(System.Xml.XmlAttribute)); a_32[ca_32++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_32, ca_32, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_32, ca_32, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations47 = 0;
            int readerCount48 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(id16_Address) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Address = Read3_IPAddress(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(id17_Port) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Port = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)(Reader.LocalName) == (object)(id18_TTL) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.TTL = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)(Reader.LocalName) == (object)(id19_AutoStart) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.AutoStart = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else {
                        a_3 = (System.Xml.XmlElement[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlElement)); a_3[ca_3++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:TTL, http://www.onvif.org/ver10/schema:AutoStart");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations47, ref readerCount48);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_32, ca_32, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.IPAddress Read3_IPAddress(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object)(xsiType.Name) == (object)(id20_IPAddress) && (object)(xsiType.Namespace) == (object)(id6_Item)))
            {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.IPAddress o;
            o = new Ion.Services.Web.OnVif.Common.IPAddress();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations49 = 0;
            int readerCount50 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(id21_Type) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Type = Read2_IPType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(id22_IPv4Address) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.IPv4Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)(Reader.LocalName) == (object)(id23_IPv6Address) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.IPv6Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations49, ref readerCount50);
            }
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.IPType Read2_IPType(string s) {
            switch (s) {
                case @"IPv4": return Ion.Services.Web.OnVif.Common.IPType.IPv4;
                case @"IPv6": return Ion.Services.Web.OnVif.Common.IPType.IPv6;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.IPType));
            }
        }
        
        private Ion.Services.Web.OnVif.Common.AudioEncoding Read72_AudioEncoding(string s) {
            switch (s) {
                case @"G711": return Ion.Services.Web.OnVif.Common.AudioEncoding.G711;
                case @"G726": return Ion.Services.Web.OnVif.Common.AudioEncoding.G726;
                case @"AAC": return Ion.Services.Web.OnVif.Common.AudioEncoding.AAC;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.AudioEncoding));
            }
        }
        
        protected override void InitCallbacks() {
        }
        
        protected override void InitIDs() {
            id13_Multicast = Reader.NameTable.Add(@"Multicast");
            id17_Port = Reader.NameTable.Add(@"Port");
            id5_AudioEncoderConfiguration = Reader.NameTable.Add(@"AudioEncoderConfiguration");
            id20_IPAddress = Reader.NameTable.Add(@"IPAddress");
            id16_Address = Reader.NameTable.Add(@"Address");
            id14_SessionTimeout = Reader.NameTable.Add(@"SessionTimeout");
            id1_Item = Reader.NameTable.Add(@"GetAudioEncoderConfigurationResponse");
            id15_MulticastConfiguration = Reader.NameTable.Add(@"MulticastConfiguration");
            id21_Type = Reader.NameTable.Add(@"Type");
            id10_Encoding = Reader.NameTable.Add(@"Encoding");
            id3_Item = Reader.NameTable.Add(@"");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            id7_token = Reader.NameTable.Add(@"token");
            id12_SampleRate = Reader.NameTable.Add(@"SampleRate");
            id11_Bitrate = Reader.NameTable.Add(@"Bitrate");
            id8_Name = Reader.NameTable.Add(@"Name");
            id9_UseCount = Reader.NameTable.Add(@"UseCount");
            id22_IPv4Address = Reader.NameTable.Add(@"IPv4Address");
            id18_TTL = Reader.NameTable.Add(@"TTL");
            id4_Configuration = Reader.NameTable.Add(@"Configuration");
            id19_AutoStart = Reader.NameTable.Add(@"AutoStart");
            id23_IPv6Address = Reader.NameTable.Add(@"IPv6Address");
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAudioEncoderConfigurationResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAudioEncoderConfigurationResponse();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public sealed class GetAudioEncoderConfigurationResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetAudioEncoderConfigurationResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAudioEncoderConfigurationResponse)writer).Write75_Item(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAudioEncoderConfigurationResponse)reader).Read75_Item();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAudioEncoderConfigurationResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAudioEncoderConfigurationResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read75_Item";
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
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write75_Item";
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
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetAudioEncoderConfigurationResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationResponse))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationResponse))) {
                return new GetAudioEncoderConfigurationResponseSerializer();
            }
            return null;
        }
    }
}

namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioEncoderConfigurationOptionsResponse {
    using System;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml.Schema;
    using System.Text;
    using System.Xml;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public class XmlSerializationWriterGetAudioEncoderConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write6_Item(object o) {
            WriteStartDocument();
if (o == null) {
WriteEmptyTag(@"GetAudioEncoderConfigurationOptionsResponse", @"http://www.onvif.org/ver10/media/wsdl");
return;
}
TopLevelElement();
            Write5_Item(@"GetAudioEncoderConfigurationOptionsResponse", @"http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationOptionsResponse)o), false, false);
        }
        
        private void Write5_Item(string n, string ns, Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationOptionsResponse o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationOptionsResponse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            Write4_Item(@"Options", @"http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOptions)o.Options), false, false);
            WriteEndElement(o);
        }
        
        private void Write4_Item(string n, string ns, Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOptions o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOptions)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AudioEncoderConfigurationOptions", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_0 = ((System.Xml.XmlAttribute[])o.AnyAttr);
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)a_0[ia_0]);
                    WriteXmlAttribute(attr, o);
                }
            }
            Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOption[] a_1 = ((Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOption[])o.Options);
            if (a_1 != null) {
                for (int ia_1 = 0; ia_1 < a_1.Length; ia_1++) {
                    Write3_Item(@"Options", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOption)a_1[ia_1]), false, false);
                }
            }
            WriteEndElement(o);
        }
        
        private void Write3_Item(string n, string ns, Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOption o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOption)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AudioEncoderConfigurationOption", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_0 = ((System.Xml.XmlAttribute[])o.AnyAttr);
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)a_0[ia_0]);
                    WriteXmlAttribute(attr, o);
                }
            }
            WriteElementString(@"Encoding", @"http://www.onvif.org/ver10/schema", Write1_AudioEncoding(((Ion.Services.Web.OnVif.Common.AudioEncoding)o.Encoding)));
            global::System.Int32[] a_2 = ((global::System.Int32[])o.BitrateList);
            if (a_2!= null) {
                WriteStartElement(@"BitrateList", @"http://www.onvif.org/ver10/schema", null, false);
                for (int ia_2 = 0; ia_2 < a_2.Length; ia_2++) {
                    global::System.Int32 __x42 = ((global::System.Int32)a_2[ia_2]);
                    WriteElementStringRaw(@"Items", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString((System.Int32)(__x42)));
                }
                WriteEndElement();
            }
            global::System.Int32[] a_3 = ((global::System.Int32[])o.SampleRateList);
            if (a_3!= null) {
                WriteStartElement(@"SampleRateList", @"http://www.onvif.org/ver10/schema", null, false);
                for (int ia_3 = 0; ia_3 < a_3.Length; ia_3++) {
                    global::System.Int32 __x43 = ((global::System.Int32)a_3[ia_3]);
                    WriteElementStringRaw(@"Items", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString((System.Int32)(__x43)));
                }
                WriteEndElement();
            }
            System.Xml.XmlElement[] a_4 = ((System.Xml.XmlElement[])o.Any);
            if (a_4 != null) {
                for (int ia_4 = 0; ia_4 < a_4.Length; ia_4++) {
                    if (((System.Xml.XmlElement)a_4[ia_4]) != null  || a_4[ia_4] is System.Xml.XmlElement || a_4[ia_4] == null) {
                        WriteElementLiteral(((System.Xml.XmlElement)a_4[ia_4]), @"", null, false, true);
                    }
                    else throw CreateInvalidAnyTypeException(a_4[ia_4]);
                }
            }
            WriteEndElement(o);
        }
        
        private string Write1_AudioEncoding(Ion.Services.Web.OnVif.Common.AudioEncoding v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.AudioEncoding.G711: s = @"G711"; break;
                case Ion.Services.Web.OnVif.Common.AudioEncoding.G726: s = @"G726"; break;
                case Ion.Services.Web.OnVif.Common.AudioEncoding.AAC: s = @"AAC"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.AudioEncoding");
            }
            return s;
        }
        
        protected override void InitCallbacks() {
        }
    }
}

#pragma warning restore 1591
