namespace Ion.Services.Web.OnVif.Device.Serializers.GetDot11StatusResponse {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    public class XmlSerializationWriterGetDot11StatusResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write6_GetDot11StatusResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetDot11StatusResponse", "http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write5_GetDot11StatusResponse("GetDot11StatusResponse", "http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Device.GetDot11StatusResponse)(o)), false, false);
        }
        
        private void Write5_GetDot11StatusResponse(string n, string ns, Ion.Services.Web.OnVif.Device.GetDot11StatusResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Device.GetDot11StatusResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/device/wsdl");
            }
            this.Write4_Dot11Status("Status", "http://www.onvif.org/ver10/device/wsdl", o.Status, false, false);
            this.WriteEndElement(o);
        }
        
        private void Write4_Dot11Status(string n, string ns, Ion.Services.Web.OnVif.Common.Dot11Status o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Dot11Status))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("Dot11Status", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a_0 = o.AnyAttr;
            if ((a_0 != null)) {
                int ni_0 = 0;
                for (
                ; (ni_0 < a_0.Length); 
                ni_0 = (ni_0 + 1)) {
                    System.Xml.XmlAttribute a_0i_0 = ((System.Xml.XmlAttribute)(a_0[ni_0]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(a_0i_0)), o);
                }
            }
            this.WriteElementStringRaw("SSID", "http://www.onvif.org/ver10/schema", System.Xml.Serialization.XmlSerializationWriter.FromByteArrayHex(o.SSID));
            this.WriteElementString("BSSID", "http://www.onvif.org/ver10/schema", o.BSSID);
            if ((o.PairCipherSpecified == true)) {
                this.WriteElementString("PairCipher", "http://www.onvif.org/ver10/schema", this.Write1_Dot11Cipher(o.PairCipher));
            }
            if ((o.GroupCipherSpecified == true)) {
                this.WriteElementString("GroupCipher", "http://www.onvif.org/ver10/schema", this.Write1_Dot11Cipher(o.GroupCipher));
            }
            if ((o.SignalStrengthSpecified == true)) {
                this.WriteElementString("SignalStrength", "http://www.onvif.org/ver10/schema", this.Write2_Dot11SignalStrength(o.SignalStrength));
            }
            this.WriteElementString("ActiveConfigAlias", "http://www.onvif.org/ver10/schema", o.ActiveConfigAlias);
            System.Xml.XmlElement[] a_1 = o.Any;
            if ((a_1 != null)) {
                int ni_1 = 0;
                for (
                ; (ni_1 < a_1.Length); 
                ni_1 = (ni_1 + 1)) {
                    if (((a_1[ni_1] != null) 
                                || (a_1[ni_1] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a_1[ni_1])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_1[ni_1]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        private string Write2_Dot11SignalStrength(Ion.Services.Web.OnVif.Common.Dot11SignalStrength v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.Dot11SignalStrength.None:
                    s = "None";
                    break;
                case Ion.Services.Web.OnVif.Common.Dot11SignalStrength.VeryBad:
                    s = "Very Bad";
                    break;
                case Ion.Services.Web.OnVif.Common.Dot11SignalStrength.Bad:
                    s = "Bad";
                    break;
                case Ion.Services.Web.OnVif.Common.Dot11SignalStrength.Good:
                    s = "Good";
                    break;
                case Ion.Services.Web.OnVif.Common.Dot11SignalStrength.VeryGood:
                    s = "Very Good";
                    break;
                case Ion.Services.Web.OnVif.Common.Dot11SignalStrength.Extended:
                    s = "Extended";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.Dot11SignalStrength");
            }
            return s;
        }
        
        private string Write1_Dot11Cipher(Ion.Services.Web.OnVif.Common.Dot11Cipher v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.Dot11Cipher.CCMP:
                    s = "CCMP";
                    break;
                case Ion.Services.Web.OnVif.Common.Dot11Cipher.TKIP:
                    s = "TKIP";
                    break;
                case Ion.Services.Web.OnVif.Common.Dot11Cipher.Any:
                    s = "Any";
                    break;
                case Ion.Services.Web.OnVif.Common.Dot11Cipher.Extended:
                    s = "Extended";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.Dot11Cipher");
            }
            return s;
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    public class XmlSerializationReaderGetDot11StatusResponse : System.Xml.Serialization.XmlSerializationReader {
        
        private string id12_ActiveConfigAlias;
        
        private string id10_GroupCipher;
        
        private string id8_BSSID;
        
        private string id9_PairCipher;
        
        private string id2_Item;
        
        private string id6_Item;
        
        private string id1_GetDot11StatusResponse;
        
        private string id5_Dot11Status;
        
        private string id11_SignalStrength;
        
        private string id3_Item;
        
        private string id7_SSID;
        
        private string id4_Status;
        
        public object Read6_GetDot11StatusResponse() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(this.Reader.LocalName) == (object)(this.id1_GetDot11StatusResponse) 
                            && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read5_GetDot11StatusResponse(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver10/device/wsdl:GetDot11StatusResponse");
            }
            return o;
        }
        
        private Ion.Services.Web.OnVif.Device.GetDot11StatusResponse Read5_GetDot11StatusResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType == true) ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(this.id3_Item)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id2_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Device.GetDot11StatusResponse o = new Ion.Services.Web.OnVif.Device.GetDot11StatusResponse();
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id4_Status) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item) == true))) {
                        o.Status = this.Read4_Dot11Status(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/device/wsdl:Status");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/device/wsdl:Status");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            this.ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.Dot11Status Read4_Dot11Status(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType == true) ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(this.id5_Dot11Status)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Dot11Status o = new Ion.Services.Web.OnVif.Common.Dot11Status();
            System.Xml.XmlElement[] a = null;
            int ai = 0;
            System.Xml.XmlAttribute[] a_0 = null;
            int ai_0 = 0;
            bool[] paramsRead = new bool[8];
            while (this.Reader.MoveToNextAttribute()) {
                if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                    System.Xml.XmlAttribute anyAttribute = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(anyAttribute);
                    a_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_0, ai_0, typeof(System.Xml.XmlAttribute))));
                    a_0[ai_0++] = anyAttribute;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a, ai, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_0, ai_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_0, ai_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a, ai, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id7_SSID) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item) == true))) {
                        o.SSID = this.ToByteArrayHex(false);
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id8_BSSID) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item) == true))) {
                            o.BSSID = this.Reader.ReadElementString();
                            paramsRead[1] = true;
                        }
                        else {
                            if (((paramsRead[2] == false) 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id9_PairCipher) 
                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item) == true))) {
                                o.PairCipherSpecified = true;
                                o.PairCipher = this.Read1_Dot11Cipher(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                if (((paramsRead[3] == false) 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id10_GroupCipher) 
                                            && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item) == true))) {
                                    o.GroupCipherSpecified = true;
                                    o.GroupCipher = this.Read1_Dot11Cipher(this.Reader.ReadElementString());
                                    paramsRead[3] = true;
                                }
                                else {
                                    if (((paramsRead[4] == false) 
                                                && ((object)(this.Reader.LocalName) == (object)(this.id11_SignalStrength) 
                                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item) == true))) {
                                        o.SignalStrengthSpecified = true;
                                        o.SignalStrength = this.Read2_Dot11SignalStrength(this.Reader.ReadElementString());
                                        paramsRead[4] = true;
                                    }
                                    else {
                                        if (((paramsRead[5] == false) 
                                                    && ((object)(this.Reader.LocalName) == (object)(this.id12_ActiveConfigAlias) 
                                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item) == true))) {
                                            o.ActiveConfigAlias = this.Reader.ReadElementString();
                                            paramsRead[5] = true;
                                        }
                                        else {
                                            a = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a, ai, typeof(System.Xml.XmlElement))));
                                            a[ai++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SSID, http://www.onvif.org/ver10/schema:BSSID, http://www.onvif.org/ver10/" +
                            "schema:PairCipher, http://www.onvif.org/ver10/schema:GroupCipher, http://www.onv" +
                            "if.org/ver10/schema:SignalStrength, http://www.onvif.org/ver10/schema:ActiveConf" +
                            "igAlias");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_0, ai_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a, ai, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.Dot11SignalStrength Read2_Dot11SignalStrength(string s) {
            switch (s) {
                case "None":
                    return Ion.Services.Web.OnVif.Common.Dot11SignalStrength.None;
                case "Very Bad":
                    return Ion.Services.Web.OnVif.Common.Dot11SignalStrength.VeryBad;
                case "Bad":
                    return Ion.Services.Web.OnVif.Common.Dot11SignalStrength.Bad;
                case "Good":
                    return Ion.Services.Web.OnVif.Common.Dot11SignalStrength.Good;
                case "Very Good":
                    return Ion.Services.Web.OnVif.Common.Dot11SignalStrength.VeryGood;
                case "Extended":
                    return Ion.Services.Web.OnVif.Common.Dot11SignalStrength.Extended;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.Dot11SignalStrength));
            }
        }
        
        private Ion.Services.Web.OnVif.Common.Dot11Cipher Read1_Dot11Cipher(string s) {
            switch (s) {
                case "CCMP":
                    return Ion.Services.Web.OnVif.Common.Dot11Cipher.CCMP;
                case "TKIP":
                    return Ion.Services.Web.OnVif.Common.Dot11Cipher.TKIP;
                case "Any":
                    return Ion.Services.Web.OnVif.Common.Dot11Cipher.Any;
                case "Extended":
                    return Ion.Services.Web.OnVif.Common.Dot11Cipher.Extended;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.Dot11Cipher));
            }
        }
        
        protected override void InitCallbacks() {
        }
        
        protected override void InitIDs() {
            this.id12_ActiveConfigAlias = this.Reader.NameTable.Add("ActiveConfigAlias");
            this.id10_GroupCipher = this.Reader.NameTable.Add("GroupCipher");
            this.id8_BSSID = this.Reader.NameTable.Add("BSSID");
            this.id9_PairCipher = this.Reader.NameTable.Add("PairCipher");
            this.id2_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver10/device/wsdl");
            this.id6_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id1_GetDot11StatusResponse = this.Reader.NameTable.Add("GetDot11StatusResponse");
            this.id5_Dot11Status = this.Reader.NameTable.Add("Dot11Status");
            this.id11_SignalStrength = this.Reader.NameTable.Add("SignalStrength");
            this.id3_Item = this.Reader.NameTable.Add("");
            this.id7_SSID = this.Reader.NameTable.Add("SSID");
            this.id4_Status = this.Reader.NameTable.Add("Status");
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetDot11StatusResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetDot11StatusResponse();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    public sealed class GetDot11StatusResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetDot11StatusResponse", "http://www.onvif.org/ver10/device/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetDot11StatusResponse)(writer)).Write6_GetDot11StatusResponse(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetDot11StatusResponse)(reader)).Read6_GetDot11StatusResponse();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetDot11StatusResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetDot11StatusResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Device.GetDot11StatusResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = "Read6_GetDot11StatusResponse";
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Device.GetDot11StatusResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = "Write6_GetDot11StatusResponse";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Device.GetDot11StatusResponse:http://www.onvif.org/ver10/device/wsdl::False:", new GetDot11StatusResponseSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Device.GetDot11StatusResponse))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Device.GetDot11StatusResponse))) {
                return new GetDot11StatusResponseSerializer();
            }
            return null;
        }
    }
}
