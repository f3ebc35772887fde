namespace Ion.Services.Web.OnVif.Media.Serializers.SetAudioDecoderConfiguration {
    using System.Xml.Serialization;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Services.Web.OnVif.Media;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public class XmlSerializationReaderSetAudioDecoderConfiguration : System.Xml.Serialization.XmlSerializationReader {
        
        private string id2_Item;
        
        private string id4_Configuration;
        
        private string id10_UseCount;
        
        private string id8_token;
        
        private string id3_Item;
        
        private string id9_Name;
        
        private string id7_Item;
        
        private string id5_ForcePersistence;
        
        private string id1_SetAudioDecoderConfiguration;
        
        private string id6_AudioDecoderConfiguration;

        public object Read76_SetAudioDecoderConfiguration() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_SetAudioDecoderConfiguration)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read75_SetAudioDecoderConfiguration(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver10/media/wsdl:SetAudioDecoderConfiguration");
            }
            return o;
        }
        
        private Ion.Services.Web.OnVif.Media.SetAudioDecoderConfiguration Read75_SetAudioDecoderConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) != null) 
                            && ((((object)(xsiType.Name) == (object)(this.id3_Item)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id2_Item))) 
                            == false)) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.SetAudioDecoderConfiguration o;
            o = new Ion.Services.Web.OnVif.Media.SetAudioDecoderConfiguration();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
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
                    if ((((object)(Reader.LocalName) == (object)(this.id4_Configuration)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) 
                                && (paramsRead[0] == false)) {
                        o.@Configuration = this.Read74_AudioDecoderConfiguration(false, false);
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id5_ForcePersistence)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) 
                                && (paramsRead[1] == false)) {
                        o.@ForcePersistence = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/media/wsdl:Configuration, http://www.onvif.org/ver10/media" +
                                "/wsdl:ForcePersistence");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/media/wsdl:Configuration, http://www.onvif.org/ver10/media" +
                            "/wsdl:ForcePersistence");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration Read74_AudioDecoderConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) != null) 
                            && ((((object)(xsiType.Name) == (object)(this.id6_AudioDecoderConfiguration)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id7_Item))) 
                            == false)) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration();
            System.Xml.XmlElement[] a_1 = null;
            int ai_1 = 0;
            System.Xml.XmlAttribute[] a_17 = null;
            int ai_17 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if ((((object)(Reader.LocalName) == (object)(this.id8_token)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item))) 
                            && (paramsRead[2] == false)) {
                    o.@token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_17 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_17, ai_17, typeof(System.Xml.XmlAttribute))));
                    a_17[ai_17++] = attr;
                }
            }
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ai_1, typeof(System.Xml.XmlElement), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_17, ai_17, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_17, ai_17, typeof(System.Xml.XmlAttribute), true)));
                o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ai_1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations9 = 0;
            int readerCount9 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id9_Name)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id7_Item))) 
                                && (paramsRead[0] == false)) {
                        o.@Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id10_UseCount)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id7_Item))) 
                                && (paramsRead[1] == false)) {
                        o.@UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        a_1 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_1, ai_1, typeof(System.Xml.XmlElement))));
                        a_1[ai_1++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_17, ai_17, typeof(System.Xml.XmlAttribute), true)));
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ai_1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        protected override void InitIDs() {
            this.id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/media/wsdl");
            this.id4_Configuration = Reader.NameTable.Add("Configuration");
            this.id10_UseCount = Reader.NameTable.Add("UseCount");
            this.id8_token = Reader.NameTable.Add("token");
            this.id3_Item = Reader.NameTable.Add("");
            this.id9_Name = Reader.NameTable.Add("Name");
            this.id7_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id5_ForcePersistence = Reader.NameTable.Add("ForcePersistence");
            this.id1_SetAudioDecoderConfiguration = Reader.NameTable.Add("SetAudioDecoderConfiguration");
            this.id6_AudioDecoderConfiguration = Reader.NameTable.Add("AudioDecoderConfiguration");
        }
    }
}
