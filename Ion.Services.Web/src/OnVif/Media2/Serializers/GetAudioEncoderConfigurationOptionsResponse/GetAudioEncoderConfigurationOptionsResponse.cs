namespace Ion.Services.Web.OnVif.Media2.Serializers.GetAudioEncoderConfigurationOptionsResponse {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "8.0.2007.1")]
    public class XmlSerializationReaderGetAudioEncoderConfigurationOptionsResponse : global::System.Xml.Serialization.XmlSerializationReader {
        
        private System.String id9_Items;
        
        private System.String id1_Item;
        
        private System.String id10_SampleRateList;
        
        private System.String id6_Item;
        
        private System.String id5_Item;
        
        private System.String id7_Encoding;
        
        private System.String id8_BitrateList;
        
        private System.String id3_Item;
        
        private System.String id4_Options;
        
        private System.String id2_Item;

        public object Read4_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if ((((object)(Reader.LocalName) == (object)this.id1_Item) 
                            && ((object)(Reader.NamespaceURI) == (object)this.id2_Item))) {
                    o = this.Read3_Item(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver20/media/wsdl:GetAudioEncoderConfigurationOptionsResponse");
            }
            return ((object)(o));
        }
        
        private Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationOptionsResponse Read3_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType && !((object)(xsiType) == null)) {
                if (((object)(xsiType.Name) != (object)this.id3_Item)
                            || ((object)(xsiType.Namespace) != (object)this.id2_Item)) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationOptionsResponse o = new Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationOptionsResponse();
            Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions[] a_0_0 =((Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions[])(null));
            int ca_0_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Options = ((Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions[])(this.ShrinkArray(a_0_0, ca_0_0, typeof(Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = base.ReaderCount;
            for (
            ; ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && ((System.Xml.XmlNodeType)(Reader.NodeType) != System.Xml.XmlNodeType.None)); 
            ) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if ((((object)(Reader.LocalName) == (object)this.id4_Options) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id2_Item))) {
                        a_0_0 = ((Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions[])(this.EnsureArrayIndex(a_0_0, ca_0_0, typeof(Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions))));
                        a_0_0[ca_0_0++] = this.Read2_Item(false, true);
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/media/wsdl:Options");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/media/wsdl:Options");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.Options = ((Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions[])(this.ShrinkArray(a_0_0, ca_0_0, typeof(Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions), true)));
            base.ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions Read2_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType && !((object)(xsiType) == null)) {
                if (((object)(xsiType.Name) != (object)this.id5_Item)
                            || ((object)(xsiType.Namespace) != (object)this.id6_Item)) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions o = new Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions();
            int[] a_1_0 = ((int[])(null));
            int ca_1_0 = 0;
            int[] a_2_0 = ((int[])(null));
            int ca_2_0 = 0;
            System.Xml.XmlElement[] a_4_0 = ((System.Xml.XmlElement[])(null));
            int ca_4_0 = 0;
            System.Xml.XmlAttribute[] a_5_0 = ((System.Xml.XmlAttribute[])(null));
            int ca_5_0 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_5_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_5_0, ca_5_0, typeof(System.Xml.XmlAttribute))));
                    a_5_0[ca_5_0++] = attr;
                }
            }
            o.BitrateList = ((int[])(this.ShrinkArray(a_1_0, ca_1_0, typeof(int), true)));
            o.SampleRateList = ((int[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(int), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_4_0, ca_4_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_5_0, ca_5_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_5_0, ca_5_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_4_0, ca_4_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = base.ReaderCount;
            for (
            ; ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && ((System.Xml.XmlNodeType)(Reader.NodeType) != System.Xml.XmlNodeType.None)); 
            ) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (((!paramsRead[0] && (object)(Reader.LocalName) == (object)this.id7_Encoding) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item))) {
                        o.Encoding = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((object)(Reader.LocalName) == (object)this.id8_BitrateList) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item)) {
                        if (!this.ReadNull()) {
                            int[] a_1_0_0 = ((int[])(null));
                            int ca_1_0_0 = 0;
                            if (Reader.IsEmptyElement) {
                                Reader.Skip();
                            }
                            else {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                int whileIterations1 = 0;
                                int readerCount1 = base.ReaderCount;
                                for (
                                ; ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                            && ((System.Xml.XmlNodeType)(Reader.NodeType) != System.Xml.XmlNodeType.None)); 
                                ) {
                                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                                        if ((((object)(Reader.LocalName) == (object)this.id9_Items) 
                                                    && ((object)(Reader.NamespaceURI) == (object)this.id6_Item))) {
                                            a_1_0_0 = ((int[])(this.EnsureArrayIndex(a_1_0_0, ca_1_0_0, typeof(int))));
                                            a_1_0_0[ca_1_0_0++] = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                        }
                                        else {
                                            this.UnknownNode(null, "http://www.onvif.org/ver10/schema:Items");
                                        }
                                    }
                                    else {
                                        this.UnknownNode(null, "http://www.onvif.org/ver10/schema:Items");
                                    }
                                    Reader.MoveToContent();
                                    base.CheckReaderCount(ref whileIterations1, ref readerCount1);
                                }
                                base.ReadEndElement();
                            }
                            o.BitrateList = ((int[])(this.ShrinkArray(a_1_0_0, ca_1_0_0, typeof(int), false)));
                        }
                    }
                    else if (((object)(Reader.LocalName) == (object)this.id10_SampleRateList) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item)) {
                        if (!this.ReadNull()) {
                            int[] a_2_0_0 = ((int[])(null));
                            int ca_2_0_0 = 0;
                            if (Reader.IsEmptyElement) {
                                Reader.Skip();
                            }
                            else {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                int whileIterations2 = 0;
                                int readerCount2 = base.ReaderCount;
                                for (
                                ; ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                            && ((System.Xml.XmlNodeType)(Reader.NodeType) != System.Xml.XmlNodeType.None)); 
                                ) {
                                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                                        if ((((object)(Reader.LocalName) == (object)this.id9_Items) 
                                                    && ((object)(Reader.NamespaceURI) == (object)this.id6_Item))) {
                                            a_2_0_0 = ((int[])(this.EnsureArrayIndex(a_2_0_0, ca_2_0_0, typeof(int))));
                                            a_2_0_0[ca_2_0_0++] = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                        }
                                        else {
                                            this.UnknownNode(null, "http://www.onvif.org/ver10/schema:Items");
                                        }
                                    }
                                    else {
                                        this.UnknownNode(null, "http://www.onvif.org/ver10/schema:Items");
                                    }
                                    Reader.MoveToContent();
                                    base.CheckReaderCount(ref whileIterations2, ref readerCount2);
                                }
                                base.ReadEndElement();
                            }
                            o.SampleRateList = ((int[])(this.ShrinkArray(a_2_0_0, ca_2_0_0, typeof(int), false)));
                        }
                    }
                    else {
                        a_4_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_4_0, ca_4_0, typeof(System.Xml.XmlElement))));
                        a_4_0[ca_4_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Encoding, http://www.onvif.org/ver10/schema:BitrateList, http://www.onvif.org/ver10/schema:SampleRateList");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_5_0, ca_5_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_4_0, ca_4_0, typeof(System.Xml.XmlElement), true)));
            base.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        protected override void InitIDs() {
            this.id9_Items = Reader.NameTable.Add("Items");
            this.id1_Item = Reader.NameTable.Add("GetAudioEncoderConfigurationOptionsResponse");
            this.id10_SampleRateList = Reader.NameTable.Add("SampleRateList");
            this.id6_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id5_Item = Reader.NameTable.Add("AudioEncoder2ConfigurationOptions");
            this.id7_Encoding = Reader.NameTable.Add("Encoding");
            this.id8_BitrateList = Reader.NameTable.Add("BitrateList");
            this.id3_Item = Reader.NameTable.Add("");
            this.id4_Options = Reader.NameTable.Add("Options");
            this.id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver20/media/wsdl");
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "8.0.2007.1")]
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAudioEncoderConfigurationOptionsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAudioEncoderConfigurationOptionsResponse();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "8.0.2007.1")]
    public sealed class GetAudioEncoderConfigurationOptionsResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetAudioEncoderConfigurationOptionsResponse", "http://www.onvif.org/ver20/media/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAudioEncoderConfigurationOptionsResponse)(writer)).Write4_Item(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAudioEncoderConfigurationOptionsResponse)(reader)).Read4_Item();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "8.0.2007.1")]
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private global::System.Collections.Hashtable readMethods = null;
        
        private global::System.Collections.Hashtable writeMethods = null;
        
        private global::System.Collections.Hashtable typedSerializers = null;
        
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAudioEncoderConfigurationOptionsResponse();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAudioEncoderConfigurationOptionsResponse();
            }
        }
        
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = "Read4_Item";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = "Write4_Item";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:", new GetAudioEncoderConfigurationOptionsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationOptionsResponse))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationOptionsResponse))) {
                return new GetAudioEncoderConfigurationOptionsResponseSerializer();
            }
            return null;
        }
    }
}
