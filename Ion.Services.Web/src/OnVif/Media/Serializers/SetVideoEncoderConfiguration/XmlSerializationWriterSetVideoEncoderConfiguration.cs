/*
 * Turns a SetVideoEncoderConfiguration request object into XML by walking its object graph with
 * one private writer per type. The public entry point starts the document and hands the root
 * object to the request writer. That writer emits Configuration and ForcePersistence, and the
 * configuration writer fans out to the resolution, rate-control, MPEG4, H264 and multicast
 * writers, which nest further down to the IP address writer. Enum fields go through small
 * switch-based mappers that return the element text. Every nested writer follows the same pattern:
 * null check, exact-type check, start tag, children in a fixed order, end tag.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.SetVideoEncoderConfiguration
{
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    public class XmlSerializationWriterSetVideoEncoderConfiguration : System.Xml.Serialization.XmlSerializationWriter
    {
        
        /// <summary>
        /// Public entry point taking the request as object. A null argument still yields a
        /// well-formed document holding one empty SetVideoEncoderConfiguration element in the media
        /// wsdl namespace, instead of an exception. Any non-null argument is cast to the request
        /// type, so passing some other type throws InvalidCastException.
        /// </summary>
        public void Write76_SetVideoEncoderConfiguration(object o)
        {
            this.WriteStartDocument();
            if ((o == null))
            {
                this.WriteEmptyTag("SetVideoEncoderConfiguration", "http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            // Root setup runs only once the null case has returned, so an empty document never
            // goes through it; the nested writer is then called with isNullable and needType both
            // false.
            this.TopLevelElement();
            this.Write75_SetVideoEncoderConfiguration("SetVideoEncoderConfiguration", "http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.SetVideoEncoderConfiguration)(o)), false, false);
        }
        
        /// <summary>
        /// Each writer takes the element name n and namespace ns from its caller, so the same type
        /// could be written under different tags. With isNullable false, a null object writes
        /// nothing at all; with true, it writes a nil-marked element instead.
        /// </summary>
        private void Write75_SetVideoEncoderConfiguration(string n, string ns, Ion.Services.Web.OnVif.Media.SetVideoEncoderConfiguration o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // The check compares exact types, so an instance of a subclass is rejected with an
            // unknown-type exception rather than written as its base type.
            if ((needType == false))
            {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Media.SetVideoEncoderConfiguration)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            // The same object o is passed to the matching WriteEndElement call, so the two stay
            // paired around the children.
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/media/wsdl");
            }
            // The Configuration element itself sits in the media wsdl namespace, while all of its
            // children are written in the ver10 schema namespace by the nested writer.
            this.Write74_VideoEncoderConfiguration("Configuration", "http://www.onvif.org/ver10/media/wsdl", o.Configuration, false, false);
            // The raw variant writes the text without escaping, which is fine here because
            // XmlConvert renders a bool only as "true" or "false".
            this.WriteElementStringRaw("ForcePersistence", "http://www.onvif.org/ver10/media/wsdl", System.Xml.XmlConvert.ToString(((bool)(o.ForcePersistence))));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the token attribute and any extra attributes first, because attributes must be
        /// emitted before the first child element. It then writes the child elements in a fixed
        /// sequence; reordering these calls changes the XML the receiver has to parse.
        /// </summary>
        private void Write74_VideoEncoderConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType("VideoEncoderConfiguration", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("token", "", ((string)(o.token)));
            // AnyAttr holds extra attributes kept as XmlAttribute nodes; each is copied onto the
            // element as-is, and a null array simply adds none.
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null))
            {
                for (int i = 0; (i < a.Length); i = (i + 1))
                {
                    System.Xml.XmlAttribute attr = a[i];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            this.WriteElementString("Name", "http://www.onvif.org/ver10/schema", ((string)(o.Name)));
            // Numbers go through XmlConvert, so the output is culture-independent: a UseCount of 3
            // becomes "3", and a Quality of 4.5f becomes "4.5" whatever the thread culture.
            this.WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.UseCount))));
            // The enum is first mapped to its fixed text by the VideoEncoding mapper; an undefined
            // enum value throws there, before this element is started.
            this.WriteElementString("Encoding", "http://www.onvif.org/ver10/schema", this.Write67_VideoEncoding(o.Encoding));
            // Complex children are delegated with isNullable false, so a null Resolution,
            // RateControl, MPEG4, H264 or Multicast value leaves that element out entirely rather
            // than writing a nil element.
            this.Write68_VideoResolution("Resolution", "http://www.onvif.org/ver10/schema", o.Resolution, false, false);
            this.WriteElementStringRaw("Quality", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Quality))));
            this.Write69_VideoRateControl("RateControl", "http://www.onvif.org/ver10/schema", o.RateControl, false, false);
            this.Write71_Mpeg4Configuration("MPEG4", "http://www.onvif.org/ver10/schema", o.MPEG4, false, false);
            this.Write73_H264Configuration("H264", "http://www.onvif.org/ver10/schema", o.H264, false, false);
            this.Write6_MulticastConfiguration("Multicast", "http://www.onvif.org/ver10/schema", o.Multicast, false, false);
            this.WriteElementString("SessionTimeout", "http://www.onvif.org/ver10/schema", ((string)(o.SessionTimeout)));
            // Any holds extension elements, which are written literally after all known children,
            // so they always come last inside the element.
            System.Xml.XmlElement[] b = o.Any;
            if ((b != null))
            {
                for (int i = 0; (i < b.Length); i = (i + 1))
                {
                    if (((b[i] != null) 
                                || (b[i] == null)))
                    {
                        this.WriteElementLiteral(b[i], "", null, false, true);
                    }
                    else
                    {
                        throw this.CreateInvalidAnyTypeException(b[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the multicast settings: the extra attributes come first, then Address, Port, TTL
        /// and AutoStart in that order, then any extension elements.
        /// </summary>
        private void Write6_MulticastConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.MulticastConfiguration o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.MulticastConfiguration)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType("MulticastConfiguration", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null))
            {
                for (int i = 0; (i < a.Length); i = (i + 1))
                {
                    System.Xml.XmlAttribute attr = a[i];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // The address is a nested complex type with its own writer; a null Address omits the
            // element.
            this.Write5_IPAddress("Address", "http://www.onvif.org/ver10/schema", o.Address, false, false);
            // Port and TTL are written as plain integers, for example a Port of 5004 becomes
            // "5004".
            this.WriteElementStringRaw("Port", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Port))));
            this.WriteElementStringRaw("TTL", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.TTL))));
            this.WriteElementStringRaw("AutoStart", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.AutoStart))));
            // Extension elements from Any are appended after AutoStart, the same way as in the
            // configuration writer.
            System.Xml.XmlElement[] b = o.Any;
            if ((b != null))
            {
                for (int i = 0; (i < b.Length); i = (i + 1))
                {
                    if (((b[i] != null) 
                                || (b[i] == null)))
                    {
                        this.WriteElementLiteral(b[i], "", null, false, true);
                    }
                    else
                    {
                        throw this.CreateInvalidAnyTypeException(b[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes Type, IPv4Address and IPv6Address in that order. Both address strings are passed
        /// through unchanged, so nothing here checks that the text matches the chosen Type.
        /// </summary>
        private void Write5_IPAddress(string n, string ns, Ion.Services.Web.OnVif.Common.IPAddress o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.IPAddress)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType("IPAddress", "http://www.onvif.org/ver10/schema");
            }
            // The mapper runs before the element is written, so an IPType value outside IPv4 and
            // IPv6 throws before the Type tag is opened.
            this.WriteElementString("Type", "http://www.onvif.org/ver10/schema", this.Write4_IPType(o.Type));
            this.WriteElementString("IPv4Address", "http://www.onvif.org/ver10/schema", ((string)(o.IPv4Address)));
            this.WriteElementString("IPv6Address", "http://www.onvif.org/ver10/schema", ((string)(o.IPv6Address)));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps IPType to the exact element text. For example, IPType.IPv6 returns "IPv6".
        /// </summary>
        private string Write4_IPType(Ion.Services.Web.OnVif.Common.IPType v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.IPType.IPv4:
                    s = "IPv4";
                    break;
                case Ion.Services.Web.OnVif.Common.IPType.IPv6:
                    s = "IPv6";
                    break;
                // Any other numeric value is reported as its invariant-culture number, so an
                // IPType cast from 7 throws with "7" and the enum's full type name.
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.IPType");
            }
            return s;
        }
        
        /// <summary>
        /// Writes the H264 settings as GovLength followed by H264Profile; the profile text comes
        /// from the H264Profile mapper.
        /// </summary>
        private void Write73_H264Configuration(string n, string ns, Ion.Services.Web.OnVif.Common.H264Configuration o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.H264Configuration)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType("H264Configuration", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementStringRaw("GovLength", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.GovLength))));
            this.WriteElementString("H264Profile", "http://www.onvif.org/ver10/schema", this.Write72_H264Profile(o.H264Profile));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Only the four listed profiles have text, so H264Profile.Main returns "Main". A value
        /// cast from any other number throws an invalid-enum exception that carries that number.
        /// </summary>
        private string Write72_H264Profile(Ion.Services.Web.OnVif.Common.H264Profile v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.H264Profile.Baseline:
                    s = "Baseline";
                    break;
                case Ion.Services.Web.OnVif.Common.H264Profile.Main:
                    s = "Main";
                    break;
                case Ion.Services.Web.OnVif.Common.H264Profile.Extended:
                    s = "Extended";
                    break;
                case Ion.Services.Web.OnVif.Common.H264Profile.High:
                    s = "High";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.H264Profile");
            }
            return s;
        }
        
        /// <summary>
        /// Same shape as the H264 writer: GovLength first, then the profile text mapped by the
        /// MPEG4 profile mapper.
        /// </summary>
        private void Write71_Mpeg4Configuration(string n, string ns, Ion.Services.Web.OnVif.Common.Mpeg4Configuration o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Mpeg4Configuration)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType("Mpeg4Configuration", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementStringRaw("GovLength", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.GovLength))));
            this.WriteElementString("Mpeg4Profile", "http://www.onvif.org/ver10/schema", this.Write70_Mpeg4Profile(o.Mpeg4Profile));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Only SP and ASP are accepted, and each maps to text spelled the same as its member name;
        /// anything else throws with its numeric value.
        /// </summary>
        private string Write70_Mpeg4Profile(Ion.Services.Web.OnVif.Common.Mpeg4Profile v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.Mpeg4Profile.SP:
                    s = "SP";
                    break;
                case Ion.Services.Web.OnVif.Common.Mpeg4Profile.ASP:
                    s = "ASP";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.Mpeg4Profile");
            }
            return s;
        }
        
        /// <summary>
        /// Writes the three rate-control integers in a fixed order: FrameRateLimit,
        /// EncodingInterval, BitrateLimit. A FrameRateLimit of 25, for example, becomes "25".
        /// </summary>
        private void Write69_VideoRateControl(string n, string ns, Ion.Services.Web.OnVif.Common.VideoRateControl o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.VideoRateControl)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType("VideoRateControl", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementStringRaw("FrameRateLimit", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.FrameRateLimit))));
            this.WriteElementStringRaw("EncodingInterval", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.EncodingInterval))));
            this.WriteElementStringRaw("BitrateLimit", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.BitrateLimit))));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes Width then Height as plain integers, so a 1920 by 1080 resolution becomes Width
        /// "1920" and Height "1080". No range check is made, so zero or negative values are written
        /// as they are.
        /// </summary>
        private void Write68_VideoResolution(string n, string ns, Ion.Services.Web.OnVif.Common.VideoResolution o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.VideoResolution)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType("VideoResolution", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementStringRaw("Width", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Width))));
            this.WriteElementStringRaw("Height", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Height))));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps VideoEncoding to the text written in the Encoding element, for example
        /// VideoEncoding.H264 returns "H264".
        /// </summary>
        private string Write67_VideoEncoding(Ion.Services.Web.OnVif.Common.VideoEncoding v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.VideoEncoding.JPEG:
                    s = "JPEG";
                    break;
                case Ion.Services.Web.OnVif.Common.VideoEncoding.MPEG4:
                    s = "MPEG4";
                    break;
                case Ion.Services.Web.OnVif.Common.VideoEncoding.H264:
                    s = "H264";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.VideoEncoding");
            }
            return s;
        }
        
        /// <summary>
        /// XmlSerializationWriter declares this method abstract, so it has to be overridden; this
        /// writer registers no callbacks.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}
