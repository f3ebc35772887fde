namespace Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleVideoEncoderConfigurationsResponse {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "10.0.30319.1")]
    public class XmlSerializationWriterGetCompatibleVideoEncoderConfigurationsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write75_Item(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetCompatibleVideoEncoderConfigurationsResponse", "http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write74_Item("GetCompatibleVideoEncoderConfigurationsResponse", "http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.GetCompatibleVideoEncoderConfigurationsResponse)(o)), false, false);
        }
        
        private void Write74_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media.GetCompatibleVideoEncoderConfigurationsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media.GetCompatibleVideoEncoderConfigurationsResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/media/wsdl");
            }
            global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration[] a = ((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration[])(o.Configurations));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    this.Write73_VideoEncoderConfiguration("Configurations", "http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)(a[ia])), false, false);
                }
            }
            this.WriteEndElement(o);
        }
        
        private void Write73_VideoEncoderConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("VideoEncoderConfiguration", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("token", "", ((string)(o.token)));
            global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    global::System.Xml.XmlAttribute ia_ = ((global::System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(((global::System.Xml.XmlNode)(ia_)), o);
                }
            }
            this.WriteElementString("Name", "http://www.onvif.org/ver10/schema", ((string)(o.Name)));
            this.WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((int)(o.UseCount))));
            this.WriteElementString("Encoding", "http://www.onvif.org/ver10/schema", this.Write66_VideoEncoding(((global::Ion.Services.Web.OnVif.Common.VideoEncoding)(o.Encoding))));
            this.Write67_VideoResolution("Resolution", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoResolution)(o.Resolution)), false, false);
            this.WriteElementStringRaw("Quality", "http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((float)(o.Quality))));
            this.Write68_VideoRateControl("RateControl", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoRateControl)(o.RateControl)), false, false);
            this.Write70_Mpeg4Configuration("MPEG4", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Mpeg4Configuration)(o.MPEG4)), false, false);
            this.Write72_H264Configuration("H264", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.H264Configuration)(o.H264)), false, false);
            this.Write5_MulticastConfiguration("Multicast", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)(o.Multicast)), false, false);
            this.WriteElementString("SessionTimeout", "http://www.onvif.org/ver10/schema", ((string)(o.SessionTimeout)));
            global::System.Xml.XmlElement[] e = ((global::System.Xml.XmlElement[])(o.Any));
            if ((e != null)) {
                for (int ia = 0; (ia < e.Length); ia++) {
                    if (((e[ia] != null) 
                                || (e[ia] == null))) {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(e[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(e[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        private void Write5_MulticastConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.MulticastConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.MulticastConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("MulticastConfiguration", "http://www.onvif.org/ver10/schema");
            }
            global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    global::System.Xml.XmlAttribute ia_ = ((global::System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(((global::System.Xml.XmlNode)(ia_)), o);
                }
            }
            this.Write4_IPAddress("Address", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IPAddress)(o.Address)), false, false);
            this.WriteElementStringRaw("Port", "http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((int)(o.Port))));
            this.WriteElementStringRaw("TTL", "http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((int)(o.TTL))));
            this.WriteElementStringRaw("AutoStart", "http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((bool)(o.AutoStart))));
            global::System.Xml.XmlElement[] e = ((global::System.Xml.XmlElement[])(o.Any));
            if ((e != null)) {
                for (int ia = 0; (ia < e.Length); ia++) {
                    if (((e[ia] != null) 
                                || (e[ia] == null))) {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(e[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(e[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        private void Write4_IPAddress(string n, string ns, global::Ion.Services.Web.OnVif.Common.IPAddress o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.IPAddress))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("IPAddress", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementString("Type", "http://www.onvif.org/ver10/schema", this.Write3_IPType(((global::Ion.Services.Web.OnVif.Common.IPType)(o.Type))));
            this.WriteElementString("IPv4Address", "http://www.onvif.org/ver10/schema", ((string)(o.IPv4Address)));
            this.WriteElementString("IPv6Address", "http://www.onvif.org/ver10/schema", ((string)(o.IPv6Address)));
            this.WriteEndElement(o);
        }
        
        private string Write3_IPType(global::Ion.Services.Web.OnVif.Common.IPType v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.IPType.IPv4:
                    s = "IPv4";
                    break;
                case global::Ion.Services.Web.OnVif.Common.IPType.IPv6:
                    s = "IPv6";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.IPType");
            }
            return s;
        }
        
        private void Write72_H264Configuration(string n, string ns, global::Ion.Services.Web.OnVif.Common.H264Configuration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.H264Configuration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("H264Configuration", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementStringRaw("GovLength", "http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((int)(o.GovLength))));
            this.WriteElementString("H264Profile", "http://www.onvif.org/ver10/schema", this.Write71_H264Profile(((global::Ion.Services.Web.OnVif.Common.H264Profile)(o.H264Profile))));
            this.WriteEndElement(o);
        }
        
        private string Write71_H264Profile(global::Ion.Services.Web.OnVif.Common.H264Profile v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.H264Profile.Baseline:
                    s = "Baseline";
                    break;
                case global::Ion.Services.Web.OnVif.Common.H264Profile.Main:
                    s = "Main";
                    break;
                case global::Ion.Services.Web.OnVif.Common.H264Profile.Extended:
                    s = "Extended";
                    break;
                case global::Ion.Services.Web.OnVif.Common.H264Profile.High:
                    s = "High";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.H264Profile");
            }
            return s;
        }
        
        private void Write70_Mpeg4Configuration(string n, string ns, global::Ion.Services.Web.OnVif.Common.Mpeg4Configuration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Mpeg4Configuration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("Mpeg4Configuration", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementStringRaw("GovLength", "http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((int)(o.GovLength))));
            this.WriteElementString("Mpeg4Profile", "http://www.onvif.org/ver10/schema", this.Write69_Mpeg4Profile(((global::Ion.Services.Web.OnVif.Common.Mpeg4Profile)(o.Mpeg4Profile))));
            this.WriteEndElement(o);
        }
        
        private string Write69_Mpeg4Profile(global::Ion.Services.Web.OnVif.Common.Mpeg4Profile v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.Mpeg4Profile.SP:
                    s = "SP";
                    break;
                case global::Ion.Services.Web.OnVif.Common.Mpeg4Profile.ASP:
                    s = "ASP";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.Mpeg4Profile");
            }
            return s;
        }
        
        private void Write68_VideoRateControl(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoRateControl o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoRateControl))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("VideoRateControl", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementStringRaw("FrameRateLimit", "http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((int)(o.FrameRateLimit))));
            this.WriteElementStringRaw("EncodingInterval", "http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((int)(o.EncodingInterval))));
            this.WriteElementStringRaw("BitrateLimit", "http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((int)(o.BitrateLimit))));
            this.WriteEndElement(o);
        }
        
        private void Write67_VideoResolution(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoResolution o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("VideoResolution", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementStringRaw("Width", "http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((int)(o.Width))));
            this.WriteElementStringRaw("Height", "http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((int)(o.Height))));
            this.WriteEndElement(o);
        }
        
        private string Write66_VideoEncoding(global::Ion.Services.Web.OnVif.Common.VideoEncoding v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.VideoEncoding.JPEG:
                    s = "JPEG";
                    break;
                case global::Ion.Services.Web.OnVif.Common.VideoEncoding.MPEG4:
                    s = "MPEG4";
                    break;
                case global::Ion.Services.Web.OnVif.Common.VideoEncoding.H264:
                    s = "H264";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.VideoEncoding");
            }
            return s;
        }
        
        /// <remarks/>
        protected override void InitCallbacks() {
        }
    }
}
