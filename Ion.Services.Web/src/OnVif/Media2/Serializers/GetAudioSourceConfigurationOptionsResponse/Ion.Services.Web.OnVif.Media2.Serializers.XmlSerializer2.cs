namespace Ion.Services.Web.OnVif.Media2.Serializers.GetAudioSourceConfigurationOptionsResponse {
    using System.Xml.Serialization;
    using System;
    using System.Xml;
    using System.Collections;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3752.0")]
    public class XmlSerializationReaderGetAudioSourceConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        private string id8_Extension;
        
        private string id7_InputTokensAvailable;
        
        private string id6_Item;
        
        private string id9_AudioSourceOptionsExtension;
        
        private string id1_Item;
        
        private string id5_Item;
        
        private string id3_Item;
        
        private string id4_Options;
        
        private string id2_Item;
        
        public object Read5_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_Item)) && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read4_Item(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(((object)(null)), "http://www.onvif.org/ver20/media/wsdl:GetAudioSourceConfigurationOptionsResponse");
            }
            return o;
        }
        
        private Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationOptionsResponse Read4_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((xsiType == null) 
                            || (((object)(xsiType.Name) == (object)(this.id3_Item)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id2_Item))))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationOptionsResponse o = new Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationOptionsResponse();
            bool[] paramsRead = new bool[1];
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
                    if (((!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id4_Options))) && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        o.Options = this.Read3_Item(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/media/wsdl:Options");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/media/wsdl:Options");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.AudioSourceConfigurationOptions Read3_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((xsiType == null) 
                            || (((object)(xsiType.Name) == (object)(this.id5_Item)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id6_Item))))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AudioSourceConfigurationOptions o = new Ion.Services.Web.OnVif.Common.AudioSourceConfigurationOptions();
            string[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr1 = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                    base.ParseWsdlArrayType(attr1);
                    a_1 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute))));
                    a_1[ca_1++] = attr1;
                }
            }
            o.InputTokensAvailable = ((string[])(this.ShrinkArray(a_0, ca_0, typeof(string), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.InputTokensAvailable = ((string[])(this.ShrinkArray(a_0, ca_0, typeof(string), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id7_InputTokensAvailable)) && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        a_0 = ((string[])(this.EnsureArrayIndex(a_0, ca_0, typeof(string))));
                        a_0[ca_0++] = Reader.ReadElementString();
                    }
                    else {
                        if (((!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id8_Extension))) && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            o.Extension = Read2_AudioSourceOptionsExtension(false, true);
                            paramsRead[1] = true;
                        }
                        else {
                            this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:InputTokensAvailable, http://www.onvif.org/ver10/schema:Extension");
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:InputTokensAvailable, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.InputTokensAvailable = ((string[])(this.ShrinkArray(a_0, ca_0, typeof(string), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.AudioSourceOptionsExtension Read2_AudioSourceOptionsExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((xsiType == null) 
                            || (((object)(xsiType.Name) == (object)(this.id9_AudioSourceOptionsExtension)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id6_Item))))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AudioSourceOptionsExtension o = new Ion.Services.Web.OnVif.Common.AudioSourceOptionsExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }

        protected override void InitIDs() {
            this.id8_Extension = Reader.NameTable.Add("Extension");
            this.id7_InputTokensAvailable = Reader.NameTable.Add("InputTokensAvailable");
            this.id6_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id9_AudioSourceOptionsExtension = Reader.NameTable.Add("AudioSourceOptionsExtension");
            this.id1_Item = Reader.NameTable.Add("GetAudioSourceConfigurationOptionsResponse");
            this.id5_Item = Reader.NameTable.Add("AudioSourceConfigurationOptions");
            this.id3_Item = Reader.NameTable.Add("");
            this.id4_Options = Reader.NameTable.Add("Options");
            this.id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver20/media/wsdl");
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3752.0")]
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAudioSourceConfigurationOptionsResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAudioSourceConfigurationOptionsResponse();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3752.0")]
    public sealed class GetAudioSourceConfigurationOptionsResponseSerializer : XmlSerializer1 {
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetAudioSourceConfigurationOptionsResponse", "http://www.onvif.org/ver20/media/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAudioSourceConfigurationOptionsResponse)(writer)).Write5_Item(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAudioSourceConfigurationOptionsResponse)(reader)).Read5_Item();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3752.0")]
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderGetAudioSourceConfigurationOptionsResponse(); } }
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterGetAudioSourceConfigurationOptionsResponse(); } }
        private System.Collections.Hashtable readMethods = null;
        private System.Collections.Hashtable writeMethods = null;
        private System.Collections.Hashtable typedSerializers = null;
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = "Read5_Item";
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
                    _tmp["Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = "Write5_Item";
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
                    _tmp.Add("Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:", new Ion.Services.Web.OnVif.Media2.Serializers.GetAudioSourceConfigurationOptionsResponse.GetAudioSourceConfigurationOptionsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationOptionsResponse))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationOptionsResponse))) {
                return new Ion.Services.Web.OnVif.Media2.Serializers.GetAudioSourceConfigurationOptionsResponse.GetAudioSourceConfigurationOptionsResponseSerializer();
            }
            return null;
        }
    }
}
