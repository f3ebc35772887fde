namespace Ion.Services.Web.OnVif.Device.Serializers.GetHostnameResponse {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public sealed class GetHostnameResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetHostnameResponse", @"http://www.onvif.org/ver10/device/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetHostnameResponse)(writer)).Write5_GetHostnameResponse(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetHostnameResponse)(reader)).Read5_GetHostnameResponse();
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public partial class XmlSerializationWriterGetHostnameResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <remarks/>
        public void Write5_GetHostnameResponse(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag(@"GetHostnameResponse", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            Write4_GetHostnameResponse(@"GetHostnameResponse", @"http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Device.GetHostnameResponse)(o)), false, false);
        }
        
        private void Write4_GetHostnameResponse(string n, string ns, Ion.Services.Web.OnVif.Device.GetHostnameResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType && ((object)(o.GetType()) != typeof(Ion.Services.Web.OnVif.Device.GetHostnameResponse))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            Write3_HostnameInformation(@"HostnameInformation", @"http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Common.HostnameInformation)(o.@HostnameInformation)), false, false);
            WriteEndElement(o);
        }
        
        private void Write3_HostnameInformation(string n, string ns, Ion.Services.Web.OnVif.Common.HostnameInformation o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType && ((object)(o.GetType()) != typeof(Ion.Services.Web.OnVif.Common.HostnameInformation))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"HostnameInformation", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_0 = ((System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a_0 != null)) {
                for (int ia_0 = 0; (ia_0 < a_0.Length); ia_0++) {
                    System.Xml.XmlAttribute ia = (System.Xml.XmlAttribute)(a_0[ia_0]);
                    WriteXmlAttribute(ia, o);
                }
            }
            WriteElementStringRaw(@"FromDHCP", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.@FromDHCP))));
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((string)(o.@Name)));
            Write2_HostnameInformationExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.HostnameInformationExtension)(o.@Extension)), false, false);
            WriteEndElement(o);
        }
        
        private void Write2_HostnameInformationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.HostnameInformationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType && ((object)(o.GetType()) != typeof(Ion.Services.Web.OnVif.Common.HostnameInformationExtension))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"HostnameInformationExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a_0 = ((System.Xml.XmlElement[])(o.@Any));
            if ((a_0 != null)) {
                for (int ia_0 = 0; (ia_0 < a_0.Length); ia_0++) {
                    if (((a_0[ia_0] != null) 
                                || (a_0[ia_0] == null))) {
                        WriteElementLiteral(a_0[ia_0], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a_0[ia_0]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public partial class XmlSerializationReaderGetHostnameResponse : System.Xml.Serialization.XmlSerializationReader {
        
        private string id7_Name;
        
        private string id9_HostnameInformationExtension;
        
        private string id8_Extension;
        
        private string id1_GetHostnameResponse;
        
        private string id6_FromDHCP;
        
        private string id3_Item;
        
        private string id4_HostnameInformation;
        
        private string id5_Item;
        
        private string id2_Item;
        
        /// <remarks/>
        public object Read5_GetHostnameResponse() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object) (Reader.LocalName) == (object)id1_GetHostnameResponse) 
                            && ((object) (Reader.NamespaceURI) == (object)id2_Item)) {
                    o = Read4_GetHostnameResponse(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:GetHostnameResponse");
            }
            return o;
        }
        
        private Ion.Services.Web.OnVif.Device.GetHostnameResponse Read4_GetHostnameResponse(bool isNullable, bool checkType) {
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
            Ion.Services.Web.OnVif.Device.GetHostnameResponse o = new Ion.Services.Web.OnVif.Device.GetHostnameResponse();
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
                                && ((object) (Reader.LocalName) == (object)id4_HostnameInformation))) {
                        if ((Reader.NamespaceURI == @"http://www.onvif.org/ver10/device/wsdl")) {
                            o.@HostnameInformation = Read3_HostnameInformation(false, false);
                            paramsRead[0] = true;
                        }
                        else {
                            UnknownNode(o, @"http://www.onvif.org/ver10/device/wsdl:HostnameInformation");
                        }
                    }
                    else {
                        UnknownNode(o, @"http://www.onvif.org/ver10/device/wsdl:HostnameInformation");
                    }
                }
                else {
                    UnknownNode(o, @"http://www.onvif.org/ver10/device/wsdl:HostnameInformation");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.HostnameInformation Read3_HostnameInformation(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (!(((object) (xsiType.Name) == (object)id4_HostnameInformation) 
                        && ((object) (xsiType.Namespace) == (object)id5_Item))))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.HostnameInformation o = new Ion.Services.Web.OnVif.Common.HostnameInformation();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlAttribute))));
                    a_0[ca_0++] = attr;
                }
            }
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true)));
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
                                && ((object) (Reader.LocalName) == (object)id6_FromDHCP))) {
                        if ((Reader.NamespaceURI == @"http://www.onvif.org/ver10/schema")) {
                            o.@FromDHCP = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[0] = true;
                        }
                        else {
                            UnknownNode(o, @"http://www.onvif.org/ver10/schema:FromDHCP, http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:Extension");
                        }
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object) (Reader.LocalName) == (object)id7_Name))) {
                            if ((Reader.NamespaceURI == @"http://www.onvif.org/ver10/schema")) {
                                o.@Name = CollapseWhitespace(Reader.ReadElementString());
                                paramsRead[1] = true;
                            }
                            else {
                                UnknownNode(o, @"http://www.onvif.org/ver10/schema:FromDHCP, http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:Extension");
                            }
                        }
                        else {
                            if (((paramsRead[2] == false) 
                                        && ((object) (Reader.LocalName) == (object)id8_Extension))) {
                                if ((Reader.NamespaceURI == @"http://www.onvif.org/ver10/schema")) {
                                    o.@Extension = Read2_HostnameInformationExtension(false, false);
                                    paramsRead[2] = true;
                                }
                                else {
                                    UnknownNode(o, @"http://www.onvif.org/ver10/schema:FromDHCP, http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:Extension");
                                }
                            }
                            else {
                                UnknownNode(o, @"http://www.onvif.org/ver10/schema:FromDHCP, http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:Extension");
                            }
                        }
                    }
                }
                else {
                    UnknownNode(o, @"http://www.onvif.org/ver10/schema:FromDHCP, http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.HostnameInformationExtension Read2_HostnameInformationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (!(((object) (xsiType.Name) == (object)id9_HostnameInformationExtension) 
                        && ((object) (xsiType.Namespace) == (object)id5_Item))))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.HostnameInformationExtension o = new Ion.Services.Web.OnVif.Common.HostnameInformationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        protected override void InitIDs() {
            id7_Name = Reader.NameTable.Add(@"Name");
            id9_HostnameInformationExtension = Reader.NameTable.Add(@"HostnameInformationExtension");
            id8_Extension = Reader.NameTable.Add(@"Extension");
            id1_GetHostnameResponse = Reader.NameTable.Add(@"GetHostnameResponse");
            id6_FromDHCP = Reader.NameTable.Add(@"FromDHCP");
            id3_Item = Reader.NameTable.Add(@"");
            id4_HostnameInformation = Reader.NameTable.Add(@"HostnameInformation");
            id5_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public abstract partial class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetHostnameResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetHostnameResponse();
        }
    }
}
