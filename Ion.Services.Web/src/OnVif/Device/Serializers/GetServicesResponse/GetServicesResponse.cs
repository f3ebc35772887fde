namespace Ion.Services.Web.OnVif.Device.Serializers.GetServicesResponse {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml;
    using System.Xml.Schema;
    using System;
    
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class XmlSerializationReaderGetServicesResponse : System.Xml.Serialization.XmlSerializationReader {
        
        private string id4_Service;
        private string id11_Major;
        private string id7_Capabilities;
        private string id10_Item;
        private string id6_XAddr;
        private string id12_Minor;
        private string id3_Item;
        private string id9_OnvifVersion;
        private string id5_Namespace;
        private string id8_Version;
        private string id1_GetServicesResponse;
        private string id2_Item;
        
        protected override void InitCallbacks() {
        }
        
        protected override void InitIDs() {
            this.id4_Service = base.Reader.NameTable.Add("Service");
            this.id11_Major = base.Reader.NameTable.Add("Major");
            this.id7_Capabilities = base.Reader.NameTable.Add("Capabilities");
            this.id10_Item = base.Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id6_XAddr = base.Reader.NameTable.Add("XAddr");
            this.id12_Minor = base.Reader.NameTable.Add("Minor");
            this.id3_Item = base.Reader.NameTable.Add("");
            this.id9_OnvifVersion = base.Reader.NameTable.Add("OnvifVersion");
            this.id5_Namespace = base.Reader.NameTable.Add("Namespace");
            this.id8_Version = base.Reader.NameTable.Add("Version");
            this.id1_GetServicesResponse = base.Reader.NameTable.Add("GetServicesResponse");
            this.id2_Item = base.Reader.NameTable.Add("http://www.onvif.org/ver10/device/wsdl");
        }
        
        public object Read5_GetServicesResponse() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if ((((object)(Reader.LocalName) == (object)(this.id1_GetServicesResponse)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                    o = this.Read4_GetServicesResponse(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, "http://www.onvif.org/ver10/device/wsdl:GetServicesResponse");
            }
            return ((object)(o));
        }
        
        private Ion.Services.Web.OnVif.Device.GetServicesResponse Read4_GetServicesResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id3_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Device.GetServicesResponse o = new Ion.Services.Web.OnVif.Device.GetServicesResponse();
            global::Ion.Services.Web.OnVif.Device.Service[] a_0 = null;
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
                o.Service = ((global::Ion.Services.Web.OnVif.Device.Service[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(global::Ion.Services.Web.OnVif.Device.Service), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(Reader.LocalName) == (object)(this.id4_Service)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        a_0 = ((global::Ion.Services.Web.OnVif.Device.Service[])(EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(global::Ion.Services.Web.OnVif.Device.Service))));
                        a_0[ca_0++] = this.Read3_Service(false, false);
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/device/wsdl:Service");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/device/wsdl:Service");
                }
                Reader.MoveToContent();

                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.Service = ((global::Ion.Services.Web.OnVif.Device.Service[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(global::Ion.Services.Web.OnVif.Device.Service), true)));
            ReadEndElement();
            return o;
        }
        
        private Service Read3_Service(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id4_Service)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Device.Service o = new global::Ion.Services.Web.OnVif.Device.Service();
            System.Xml.XmlElement[] a_5 = null;
            int ca_5 = 0;
            System.Xml.XmlAttribute[] a_6 = null;
            int ca_6 = 0;
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_6 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(((System.Array)(a_6)), ca_6, typeof(System.Xml.XmlAttribute))));
                    a_6[ca_6++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(a_5)), ca_5, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(a_6)), ca_6, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(a_6)), ca_6, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(a_5)), ca_5, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id5_Namespace)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        o.Namespace = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(this.id6_XAddr)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        o.XAddr = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] 
                                && ((object)(Reader.LocalName) == (object)(this.id7_Capabilities)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        o.Capabilities = ((System.Xml.XmlElement)(ReadXmlNode(true)));
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] 
                                && ((object)(Reader.LocalName) == (object)(this.id8_Version)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        o.Version = this.Read2_OnvifVersion(false, false);
                        paramsRead[3] = true;
                    }
                    else {
                        a_5 = ((System.Xml.XmlElement[])(EnsureArrayIndex(((System.Array)(a_5)), ca_5, typeof(System.Xml.XmlElement))));
                        a_5[ca_5++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/device/wsdl:Namespace, http://www.onvif.org/ver10/device/wsdl:XAddr, h" +
                            "ttp://www.onvif.org/ver10/device/wsdl:Capabilities, http://www.onvif.org/ver10/" +
                            "device/wsdl:Version");
                }
                Reader.MoveToContent();

                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(a_6)), ca_6, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(a_5)), ca_5, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        private Ion.Services.Web.OnVif.Common.OnvifVersion Read2_OnvifVersion(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id9_OnvifVersion)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id10_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OnvifVersion o = new Ion.Services.Web.OnVif.Common.OnvifVersion();
            bool[] paramsRead = new bool[2];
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
            int whileIterations2 = 0;
            int readerCount2 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id11_Major)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id10_Item))) {
                        o.Major = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(this.id12_Minor)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id10_Item))) {
                        o.Minor = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Major, http://www.onvif.org/ver10/schema:Minor");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Major, http://www.onvif.org/ver10/schema:Minor");
                }
                Reader.MoveToContent();

                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            ReadEndElement();
            return o;
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetServicesResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetServicesResponse();
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public sealed class GetServicesResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetServicesResponse", "http://www.onvif.org/ver10/device/wsdl");
        }
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetServicesResponse)(writer)).Write5_GetServicesResponse(objectToSerialize);
        }
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetServicesResponse)(reader)).Read5_GetServicesResponse();
        }
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        private Hashtable readMethods = null;
        private Hashtable writeMethods = null;
        private Hashtable typedSerializers = null;

        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetServicesResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetServicesResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    Hashtable _tmp = new Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Device.GetServicesResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = "Read5_GetServicesResponse";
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
                    Hashtable _tmp = new Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Device.GetServicesResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = "Write5_GetServicesResponse";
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
                    Hashtable _tmp = new Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Device.GetServicesResponse:http://www.onvif.org/ver10/device/wsdl::False:", new GetServicesResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Device.GetServicesResponse))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Device.GetServicesResponse))) {
                return new GetServicesResponseSerializer();
            }
            return null;
        }
    }
}
