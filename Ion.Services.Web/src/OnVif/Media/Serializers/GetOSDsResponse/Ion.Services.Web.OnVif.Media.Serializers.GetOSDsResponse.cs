/*
 * Turns a GetOSDsResponse object graph into XML in the ONVIF media and schema namespaces, using
 * the XmlSerializationWriter base class. Write106_GetOSDsResponse is the public entry point: it
 * starts the document and hands the root to Write105, which writes one OSDs element per
 * configuration. Each configuration is then written depth-first by a chain of private methods, one
 * per nested type, down to colors, vectors and references. Every private writer follows the same
 * steps: handle null, reject a derived runtime type, open the element, write attributes, write
 * child elements, then close. The only shared state is the base writer's output, so these methods
 * run inside one Write106 call.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetOSDsResponse {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterGetOSDsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null argument still produces a well-formed document holding one empty GetOSDsResponse
        /// element. Otherwise the object is cast to GetOSDsResponse, so passing any other type
        /// throws InvalidCastException here.
        /// </summary>
        public void Write106_GetOSDsResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetOSDsResponse", "http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            this.TopLevelElement();
            // isNullable and needType are both false, so this call never writes a nil element, and
            // the root must be exactly GetOSDsResponse.
            this.Write105_GetOSDsResponse("GetOSDsResponse", "http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.GetOSDsResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Writes one response element named n in namespace ns. With isNullable false, a null
        /// object produces no output at all. With needType false, the exact-type check below makes
        /// a derived class throw instead of being written without an xsi:type.
        /// </summary>
        private void Write105_GetOSDsResponse(string n, string ns, Ion.Services.Web.OnVif.Media.GetOSDsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Media.GetOSDsResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/media/wsdl");
            }
            // Each configuration becomes its own sibling OSDs element directly under the response,
            // with no wrapper element. For example, three configurations give three consecutive
            // OSDs elements. A null array writes none, and null entries are dropped because
            // Write104 receives isNullable false.
            Ion.Services.Web.OnVif.Common.OSDConfiguration[] a9 = o.OSDs;
            if ((a9 != null)) {
                for (int ia9 = 0; ia9 < a9.Length; ia9++) {
                    this.Write104_OSDConfiguration("OSDs", "http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Common.OSDConfiguration)(a9[ia9])), false, false);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one OSD configuration. Attributes come first, the token and then every extra
        /// attribute from AnyAttr, because they must be emitted before any child content. The child
        /// elements then follow in a fixed order, and that order is the order they appear in the
        /// output.
        /// </summary>
        private void Write104_OSDConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.OSDConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.OSDConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("OSDConfiguration", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("token", "", ((string)(o.token)));
            System.Xml.XmlAttribute[] a24 = o.AnyAttr;
            if ((a24 != null)) {
                for (int ia24 = 0; ia24 < a24.Length; ia24++) {
                    System.Xml.XmlAttribute attr = a24[ia24];
                    {
                        this.WriteXmlAttribute(attr, o);
                    }
                }
            }
            // From here the child elements use the schema namespace, while the enclosing OSDs
            // element keeps the media namespace passed in by the caller.
            this.Write92_OSDReference("VideoSourceConfigurationToken", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDReference)(o.VideoSourceConfigurationToken)), false, false);
            // The enum is turned into text by Write93_OSDType, which throws for any value outside
            // its three named cases.
            this.WriteElementString("Type", "http://www.onvif.org/ver10/schema", this.Write93_OSDType(o.Type));
            this.Write96_OSDPosConfiguration("Position", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDPosConfiguration)(o.Position)), false, false);
            this.Write100_OSDTextConfiguration("TextString", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDTextConfiguration)(o.TextString)), false, false);
            this.Write102_OSDImgConfiguration("Image", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDImgConfiguration)(o.Image)), false, false);
            this.Write103_OSDConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDConfigurationExtension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Extension elements carry only open content. Extra attributes from AnyAttr are written
        /// first. Then each entry of Any is written as a literal XML element under its own name and
        /// namespace, because the name passed here is empty.
        /// </summary>
        private void Write103_OSDConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.OSDConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.OSDConfigurationExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("OSDConfigurationExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a33 = o.AnyAttr;
            if ((a33 != null)) {
                for (int ia33 = 0; ia33 < a33.Length; ia33++) {
                    System.Xml.XmlAttribute attr = a33[ia33];
                    {
                        this.WriteXmlAttribute(attr, o);
                    }
                }
            }
            System.Xml.XmlElement[] a34 = o.Any;
            if ((a34 != null)) {
                for (int ia34 = 0; ia34 < a34.Length; ia34++) {
                    if (((a34[ia34] != null) 
                                || (a34[ia34] == null))) {
                        this.WriteElementLiteral(a34[ia34], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a34[ia34]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the image OSD settings: extra attributes, then the ImgPath text element, then the
        /// nested extension through Write101_OSDImgConfigurationExtension.
        /// </summary>
        private void Write102_OSDImgConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.OSDImgConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.OSDImgConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("OSDImgConfiguration", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a37 = o.AnyAttr;
            if ((a37 != null)) {
                for (int ia37 = 0; ia37 < a37.Length; ia37++) {
                    System.Xml.XmlAttribute attr = a37[ia37];
                    {
                        this.WriteXmlAttribute(attr, o);
                    }
                }
            }
            this.WriteElementString("ImgPath", "http://www.onvif.org/ver10/schema", ((string)(o.ImgPath)));
            this.Write101_OSDImgConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Uses the same open-content layout as Write103_OSDConfigurationExtension, applied to the
        /// image extension type. It ends the image branch of the chain.
        /// </summary>
        private void Write101_OSDImgConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("OSDImgConfigurationExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a43 = o.AnyAttr;
            if ((a43 != null)) {
                for (int ia43 = 0; ia43 < a43.Length; ia43++) {
                    System.Xml.XmlAttribute attr = a43[ia43];
                    {
                        this.WriteXmlAttribute(attr, o);
                    }
                }
            }
            System.Xml.XmlElement[] a44 = o.Any;
            if ((a44 != null)) {
                for (int ia44 = 0; ia44 < a44.Length; ia44++) {
                    if (((a44[ia44] != null) 
                                || (a44[ia44] == null))) {
                        this.WriteElementLiteral(a44[ia44], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a44[ia44]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the text OSD settings. Optional value-type members are guarded by their Specified
        /// flags, so IsPersistentText and FontSize appear only when the matching flag is true. For
        /// example, FontSize 0 with FontSizeSpecified false writes no FontSize element, while with
        /// the flag set it writes 0.
        /// </summary>
        private void Write100_OSDTextConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.OSDTextConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.OSDTextConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("OSDTextConfiguration", "http://www.onvif.org/ver10/schema");
            }
            if (((bool)(o.IsPersistentTextSpecified))) {
                // XmlConvert renders the flag as lowercase true or false, which is the XML Schema
                // boolean form.
                this.WriteAttribute("IsPersistentText", "", System.Xml.XmlConvert.ToString(((bool)(o.IsPersistentText))));
            }
            System.Xml.XmlAttribute[] a50 = o.AnyAttr;
            if ((a50 != null)) {
                for (int ia50 = 0; ia50 < a50.Length; ia50++) {
                    System.Xml.XmlAttribute attr = a50[ia50];
                    {
                        this.WriteXmlAttribute(attr, o);
                    }
                }
            }
            this.WriteElementString("Type", "http://www.onvif.org/ver10/schema", ((string)(o.Type)));
            this.WriteElementString("DateFormat", "http://www.onvif.org/ver10/schema", ((string)(o.DateFormat)));
            this.WriteElementString("TimeFormat", "http://www.onvif.org/ver10/schema", ((string)(o.TimeFormat)));
            if (((bool)(o.FontSizeSpecified))) {
                // The integer has already been turned into invariant digits by XmlConvert, so it
                // is written as raw element text.
                this.WriteElementStringRaw("FontSize", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.FontSize))));
            }
            // FontColor and BackgroundColor share Write98_OSDColor; only the element name differs.
            this.Write98_OSDColor("FontColor", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDColor)(o.FontColor)), false, false);
            this.Write98_OSDColor("BackgroundColor", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDColor)(o.BackgroundColor)), false, false);
            this.WriteElementString("PlainText", "http://www.onvif.org/ver10/schema", ((string)(o.PlainText)));
            this.Write99_OSDTextConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Uses the same open-content layout as the other extension writers, here for the text
        /// configuration.
        /// </summary>
        private void Write99_OSDTextConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("OSDTextConfigurationExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a60 = o.AnyAttr;
            if ((a60 != null)) {
                for (int ia60 = 0; ia60 < a60.Length; ia60++) {
                    System.Xml.XmlAttribute attr = a60[ia60];
                    {
                        this.WriteXmlAttribute(attr, o);
                    }
                }
            }
            System.Xml.XmlElement[] a61 = o.Any;
            if ((a61 != null)) {
                for (int ia61 = 0; ia61 < a61.Length; ia61++) {
                    if (((a61[ia61] != null) 
                                || (a61[ia61] == null))) {
                        this.WriteElementLiteral(a61[ia61], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a61[ia61]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an OSD color: the optional Transparent attribute, any extra attributes, then a
        /// nested Color element through Write97_Color.
        /// </summary>
        private void Write98_OSDColor(string n, string ns, Ion.Services.Web.OnVif.Common.OSDColor o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.OSDColor))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("OSDColor", "http://www.onvif.org/ver10/schema");
            }
            if (((bool)(o.TransparentSpecified))) {
                // Transparent is a double, so XmlConvert formats it in invariant culture with XML
                // Schema notation, such as INF for infinity, whatever the server's locale.
                this.WriteAttribute("Transparent", "", System.Xml.XmlConvert.ToString(((double)(o.Transparent))));
            }
            System.Xml.XmlAttribute[] a66 = o.AnyAttr;
            if ((a66 != null)) {
                for (int ia66 = 0; ia66 < a66.Length; ia66++) {
                    System.Xml.XmlAttribute attr = a66[ia66];
                    {
                        this.WriteXmlAttribute(attr, o);
                    }
                }
            }
            this.Write97_Color("Color", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Color)(o.Color)), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes X, Y, Z and Colorspace as attributes only, so the Color element has no content.
        /// The three floats have no Specified flags and are written every time, so a component left
        /// at its default appears as 0.
        /// </summary>
        private void Write97_Color(string n, string ns, Ion.Services.Web.OnVif.Common.Color o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Color))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("Color", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("X", "", System.Xml.XmlConvert.ToString(((float)(o.X))));
            this.WriteAttribute("Y", "", System.Xml.XmlConvert.ToString(((float)(o.Y))));
            this.WriteAttribute("Z", "", System.Xml.XmlConvert.ToString(((float)(o.Z))));
            this.WriteAttribute("Colorspace", "", ((string)(o.Colorspace)));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an OSD position: extra attributes, a Type text element, the Pos vector through
        /// Write94_Vector, then the extension.
        /// </summary>
        private void Write96_OSDPosConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.OSDPosConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.OSDPosConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("OSDPosConfiguration", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a73 = o.AnyAttr;
            if ((a73 != null)) {
                for (int ia73 = 0; ia73 < a73.Length; ia73++) {
                    System.Xml.XmlAttribute attr = a73[ia73];
                    {
                        this.WriteXmlAttribute(attr, o);
                    }
                }
            }
            this.WriteElementString("Type", "http://www.onvif.org/ver10/schema", ((string)(o.Type)));
            this.Write94_Vector("Pos", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Vector)(o.Pos)), false, false);
            this.Write95_OSDPosConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Uses the same open-content layout as the other extension writers, here for the position
        /// configuration.
        /// </summary>
        private void Write95_OSDPosConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("OSDPosConfigurationExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a75 = o.AnyAttr;
            if ((a75 != null)) {
                for (int ia75 = 0; ia75 < a75.Length; ia75++) {
                    System.Xml.XmlAttribute attr = a75[ia75];
                    {
                        this.WriteXmlAttribute(attr, o);
                    }
                }
            }
            System.Xml.XmlElement[] a76 = o.Any;
            if ((a76 != null)) {
                for (int ia76 = 0; ia76 < a76.Length; ia76++) {
                    if (((a76[ia76] != null) 
                                || (a76[ia76] == null))) {
                        this.WriteElementLiteral(a76[ia76], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a76[ia76]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a two-dimensional vector whose x and y are attributes, each emitted only when its
        /// Specified flag is true. For example, x = 0.5 with xSpecified true and ySpecified false
        /// gives an element carrying only an x attribute.
        /// </summary>
        private void Write94_Vector(string n, string ns, Ion.Services.Web.OnVif.Common.Vector o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Vector))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("Vector", "http://www.onvif.org/ver10/schema");
            }
            if (((bool)(o.xSpecified))) {
                this.WriteAttribute("x", "", System.Xml.XmlConvert.ToString(((float)(o.x))));
            }
            if (((bool)(o.ySpecified))) {
                this.WriteAttribute("y", "", System.Xml.XmlConvert.ToString(((float)(o.y))));
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps an OSDType value to its schema text. A value with no named case, such as one cast
        /// from the integer 7, throws an exception holding that number in invariant culture and the
        /// enum's full type name.
        /// </summary>
        private System.String Write93_OSDType(Ion.Services.Web.OnVif.Common.OSDType v) {
            System.String s = default(System.String);
            switch (v) {
                case Ion.Services.Web.OnVif.Common.OSDType.Text:
                    s = "Text";
                    break;
                case Ion.Services.Web.OnVif.Common.OSDType.Image:
                    s = "Image";
                    break;
                case Ion.Services.Web.OnVif.Common.OSDType.Extended:
                    s = "Extended";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.OSDType");
            }
            return s;
        }
        
        /// <summary>
        /// Writes an OSD reference as an element whose text content is Value. Any extra attributes
        /// come first, because writing text closes the start tag. A null Value yields an element
        /// with no text.
        /// </summary>
        private void Write92_OSDReference(string n, string ns, Ion.Services.Web.OnVif.Common.OSDReference o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.OSDReference))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("OSDReference", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a117 = o.AnyAttr;
            if ((a117 != null)) {
                for (int ia117 = 0; ia117 < a117.Length; ia117++) {
                    System.Xml.XmlAttribute attr = a117[ia117];
                    {
                        this.WriteXmlAttribute(attr, o);
                    }
                }
            }
            if ((o.Value != null)) {
                this.WriteValue(((string)(o.Value)));
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Nothing is registered here, because every nested type is reached through direct method
        /// calls.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
