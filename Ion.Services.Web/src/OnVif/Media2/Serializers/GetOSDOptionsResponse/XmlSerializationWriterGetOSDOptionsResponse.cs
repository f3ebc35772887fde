/*
 * Turns a GetOSDOptionsResponse object into XML with one private method per nested type. The
 * methods walk from the response down through the OSD configuration options to their text, image,
 * colour, range and extension parts. Control enters only through Write18_GetOSDOptionsResponse,
 * and each method writes its start tag, attributes and children, then closes with WriteEndElement,
 * so the call tree mirrors the element tree. The methods share only the base class's output
 * writer, so each child lands inside whichever element is open. Every nested call passes false for
 * isNullable and needType, so null members are omitted and no xsi:type is written.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetOSDOptionsResponse {
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Holds no fields of its own and emits everything through the helpers of the
    /// XmlSerializationWriter base class.
    /// </summary>
    public class XmlSerializationWriterGetOSDOptionsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Public entry point taking the response as an untyped object. A null argument yields a
        /// single empty GetOSDOptionsResponse element in the ver20 media namespace and nothing
        /// else. Any other value is cast, so an object of an unrelated type fails with
        /// InvalidCastException here rather than with the serializer's unknown-type error.
        /// </summary>
        public void Write18_GetOSDOptionsResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetOSDOptionsResponse", "http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write17_GetOSDOptionsResponse("GetOSDOptionsResponse", "http://www.onvif.org/ver20/media/wsdl", ((Ion.Services.Web.OnVif.Media2.GetOSDOptionsResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Writes the response element, whose only child is OSDOptions.
        /// </summary>
        private void Write17_GetOSDOptionsResponse(string n, string ns, Ion.Services.Web.OnVif.Media2.GetOSDOptionsResponse o, bool isNullable, bool needType) {
            // The null branch, repeated in every method below, writes a nil element only when
            // isNullable is true. Every caller in this class passes false, so a null member simply
            // produces no element.
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // With needType false the exact runtime Type must equal the declared one. A class
            // derived from GetOSDOptionsResponse therefore throws from CreateUnknownTypeException
            // instead of being written, and the same rule holds in each method below.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Media2.GetOSDOptionsResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(null, "http://www.onvif.org/ver20/media/wsdl");
            }
            // OSDOptions stays in the ver20 media namespace while everything inside it uses the
            // ver10 schema namespace. A null OSDOptions leaves the response element empty.
            this.Write16_OSDConfigurationOptions("OSDOptions", "http://www.onvif.org/ver20/media/wsdl", o.OSDOptions, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the children of OSDConfigurationOptions in a fixed order: MaximumNumberOfOSDs,
        /// each Type, each PositionOption, TextOption, ImageOption, Extension. The call order alone
        /// sets the sequence in the output.
        /// </summary>
        private void Write16_OSDConfigurationOptions(string n, string ns, Ion.Services.Web.OnVif.Common.OSDConfigurationOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.OSDConfigurationOptions))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("OSDConfigurationOptions", "http://www.onvif.org/ver10/schema");
            }
            // AnyAttr attributes are written right after the start tag because an XmlWriter
            // accepts attributes only before the element's first child content. Moving this loop
            // below a child write would make the writer throw.
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // A null MaximumNumberOfOSDs omits that element, and the remaining children are still
            // written.
            this.Write2_MaximumNumberOfOSDs("MaximumNumberOfOSDs", "http://www.onvif.org/ver10/schema", o.MaximumNumberOfOSDs, false, false);
            // Each OSDType value becomes its own Type element holding the text from
            // Write3_OSDType. For example, {Text, Image} yields two Type elements, "Text" then
            // "Image". A null array writes none.
            Ion.Services.Web.OnVif.Common.OSDType[] aa = o.Type;
            if ((aa != null)) {
                for (int ia = 0; (ia < aa.Length); ia = (ia + 1)) {
                    this.WriteElementString("Type", "http://www.onvif.org/ver10/schema", this.Write3_OSDType(aa[ia]));
                }
            }
            // PositionOption strings are copied as element text in array order. Both an empty
            // array and a null array produce no PositionOption elements.
            string[] ab = o.PositionOption;
            if ((ab != null)) {
                for (int ia = 0; (ia < ab.Length); ia = (ia + 1)) {
                    this.WriteElementString("PositionOption", "http://www.onvif.org/ver10/schema", ab[ia]);
                }
            }
            // TextOption, ImageOption and Extension are each omitted when null. An options object
            // with only MaximumNumberOfOSDs set yields just that one child.
            this.Write12_OSDTextOptions("TextOption", "http://www.onvif.org/ver10/schema", o.TextOption, false, false);
            this.Write14_OSDImgOptions("ImageOption", "http://www.onvif.org/ver10/schema", o.ImageOption, false, false);
            this.Write15_Item("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Extension holder with no known fields: it writes its open attributes, then each element
        /// of Any as given.
        /// </summary>
        private void Write15_Item(string n, string ns, Ion.Services.Web.OnVif.Common.OSDConfigurationOptionsExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.OSDConfigurationOptionsExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("OSDConfigurationOptionsExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            System.Xml.XmlElement[] aa = o.Any;
            if ((aa != null)) {
                for (int ia = 0; (ia < aa.Length); ia = (ia + 1)) {
                    System.Xml.XmlElement elem = aa[ia];
                    // Each entry goes to WriteElementLiteral with any set to true and a blank
                    // name, so an element is written with its own name and namespace. A null
                    // entry, with isNullable false, writes nothing.
                    if (((elem is System.Xml.XmlNode) || (elem == null))) {
                        this.WriteElementLiteral(elem, "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(elem);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Image options: open attributes, then one ImagePath element per string in array order,
        /// then the optional Extension.
        /// </summary>
        private void Write14_OSDImgOptions(string n, string ns, Ion.Services.Web.OnVif.Common.OSDImgOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.OSDImgOptions))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("OSDImgOptions", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            string[] aa = o.ImagePath;
            if ((aa != null)) {
                for (int ia = 0; (ia < aa.Length); ia = (ia + 1)) {
                    this.WriteElementString("ImagePath", "http://www.onvif.org/ver10/schema", aa[ia]);
                }
            }
            // The image extension always comes after all ImagePath elements.
            this.Write13_OSDImgOptionsExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Same shape as the configuration options extension: open attributes followed by the Any
        /// elements written verbatim.
        /// </summary>
        private void Write13_OSDImgOptionsExtension(string n, string ns, Ion.Services.Web.OnVif.Common.OSDImgOptionsExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.OSDImgOptionsExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("OSDImgOptionsExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            System.Xml.XmlElement[] aa = o.Any;
            if ((aa != null)) {
                for (int ia = 0; (ia < aa.Length); ia = (ia + 1)) {
                    System.Xml.XmlElement elem = aa[ia];
                    if (((elem is System.Xml.XmlNode) || (elem == null))) {
                        this.WriteElementLiteral(elem, "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(elem);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Text options children in order: Type strings, FontSizeRange, DateFormat list, TimeFormat
        /// list, FontColor, BackgroundColor, Extension.
        /// </summary>
        private void Write12_OSDTextOptions(string n, string ns, Ion.Services.Web.OnVif.Common.OSDTextOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.OSDTextOptions))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("OSDTextOptions", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // Unlike the configuration options, text Type values are plain strings, so they are
            // written as given with no enum mapping.
            string[] aa = o.Type;
            if ((aa != null)) {
                for (int ia = 0; (ia < aa.Length); ia = (ia + 1)) {
                    this.WriteElementString("Type", "http://www.onvif.org/ver10/schema", aa[ia]);
                }
            }
            // FontSizeRange sits between the Type and DateFormat lists; its place in the output
            // comes only from this call order.
            this.Write4_IntRange("FontSizeRange", "http://www.onvif.org/ver10/schema", o.FontSizeRange, false, false);
            string[] ab = o.DateFormat;
            if ((ab != null)) {
                for (int ia = 0; (ia < ab.Length); ia = (ia + 1)) {
                    this.WriteElementString("DateFormat", "http://www.onvif.org/ver10/schema", ab[ia]);
                }
            }
            string[] ac = o.TimeFormat;
            if ((ac != null)) {
                for (int ia = 0; (ia < ac.Length); ia = (ia + 1)) {
                    this.WriteElementString("TimeFormat", "http://www.onvif.org/ver10/schema", ac[ia]);
                }
            }
            // One colour writer serves both FontColor and BackgroundColor. Only the element name
            // differs, so both share the OSDColorOptions layout.
            this.Write10_OSDColorOptions("FontColor", "http://www.onvif.org/ver10/schema", o.FontColor, false, false);
            this.Write10_OSDColorOptions("BackgroundColor", "http://www.onvif.org/ver10/schema", o.BackgroundColor, false, false);
            this.Write11_OSDTextOptionsExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        private void Write11_OSDTextOptionsExtension(string n, string ns, Ion.Services.Web.OnVif.Common.OSDTextOptionsExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.OSDTextOptionsExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("OSDTextOptionsExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            System.Xml.XmlElement[] aa = o.Any;
            if ((aa != null)) {
                for (int ia = 0; (ia < aa.Length); ia = (ia + 1)) {
                    System.Xml.XmlElement elem = aa[ia];
                    if (((elem is System.Xml.XmlNode) || (elem == null))) {
                        this.WriteElementLiteral(elem, "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(elem);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Colour options: the Color choice list, then a Transparent range, then Extension. For
        /// example, Transparent with Min 0 and Max 100 gives a Transparent element containing Min 0
        /// and Max 100.
        /// </summary>
        private void Write10_OSDColorOptions(string n, string ns, Ion.Services.Web.OnVif.Common.OSDColorOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.OSDColorOptions))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("OSDColorOptions", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // Transparent reuses the same integer range writer as FontSizeRange.
            this.Write8_ColorOptions("Color", "http://www.onvif.org/ver10/schema", o.Color, false, false);
            this.Write4_IntRange("Transparent", "http://www.onvif.org/ver10/schema", o.Transparent, false, false);
            this.Write9_OSDColorOptionsExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        private void Write9_OSDColorOptionsExtension(string n, string ns, Ion.Services.Web.OnVif.Common.OSDColorOptionsExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.OSDColorOptionsExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("OSDColorOptionsExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            System.Xml.XmlElement[] aa = o.Any;
            if ((aa != null)) {
                for (int ia = 0; (ia < aa.Length); ia = (ia + 1)) {
                    System.Xml.XmlElement elem = aa[ia];
                    if (((elem is System.Xml.XmlNode) || (elem == null))) {
                        this.WriteElementLiteral(elem, "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(elem);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// IntRange has no open attributes, and both bounds are always written, even when zero.
        /// XmlConvert.ToString gives culture-invariant text such as "-5" or "64", which contains no
        /// characters needing escape, so WriteElementStringRaw is used.
        /// </summary>
        private void Write4_IntRange(string n, string ns, Ion.Services.Web.OnVif.Common.IntRange o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.IntRange))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("IntRange", "http://www.onvif.org/ver10/schema");
            }
            // Min always precedes Max, both in the ver10 schema namespace.
            this.WriteElementStringRaw("Min", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Min));
            this.WriteElementStringRaw("Max", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Max));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Items is a mixed list in which each entry picks its own element name. A ColorspaceRange
        /// is written as ColorspaceRange and a Color as ColorList. Array order is kept, null
        /// entries are skipped, and any other type throws. For example, [Color, Color,
        /// ColorspaceRange] gives two ColorList elements, then one ColorspaceRange.
        /// </summary>
        private void Write8_ColorOptions(string n, string ns, Ion.Services.Web.OnVif.Common.ColorOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.ColorOptions))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("ColorOptions", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            object[] aa = o.Items;
            if ((aa != null)) {
                for (int ia = 0; (ia < aa.Length); ia = (ia + 1)) {
                    object ch = aa[ia];
                    if ((ch != null)) {
                        if ((ch is Ion.Services.Web.OnVif.Common.ColorspaceRange)) {
                            this.Write7_ColorspaceRange("ColorspaceRange", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ColorspaceRange)(ch)), false, false);
                        }
                        else {
                            if ((ch is Ion.Services.Web.OnVif.Common.Color)) {
                                this.Write5_Color("ColorList", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Color)(ch)), false, false);
                            }
                            else {
                                if ((ch != null)) {
                                    throw this.CreateUnknownTypeException(ch);
                                }
                            }
                        }
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Color carries its data only as attributes X, Y, Z and Colorspace, so the element has no
        /// children. The float casts select XmlConvert.ToString(float), which writes 0.5 as "0.5"
        /// regardless of the current culture.
        /// </summary>
        private void Write5_Color(string n, string ns, Ion.Services.Web.OnVif.Common.Color o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Color))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("Color", "http://www.onvif.org/ver10/schema");
            }
            // The empty namespace argument leaves these attributes unprefixed on the Color
            // element.
            this.WriteAttribute("X", "", System.Xml.XmlConvert.ToString(((float)(o.X))));
            this.WriteAttribute("Y", "", System.Xml.XmlConvert.ToString(((float)(o.Y))));
            this.WriteAttribute("Z", "", System.Xml.XmlConvert.ToString(((float)(o.Z))));
            this.WriteAttribute("Colorspace", "", ((string)(o.Colorspace)));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Here the three axes are nested FloatRange elements and Colorspace is a child element,
        /// whereas Color carries the same names as attributes.
        /// </summary>
        private void Write7_ColorspaceRange(string n, string ns, Ion.Services.Web.OnVif.Common.ColorspaceRange o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.ColorspaceRange))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("ColorspaceRange", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // X, Y and Z are written in that order, and each is left out when null.
            this.Write6_FloatRange("X", "http://www.onvif.org/ver10/schema", o.X, false, false);
            this.Write6_FloatRange("Y", "http://www.onvif.org/ver10/schema", o.Y, false, false);
            this.Write6_FloatRange("Z", "http://www.onvif.org/ver10/schema", o.Z, false, false);
            this.WriteElementString("Colorspace", "http://www.onvif.org/ver10/schema", o.Colorspace);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Like IntRange, but both bounds are cast to float before formatting, so Min 0 and Max 1
        /// become "0" and "1".
        /// </summary>
        private void Write6_FloatRange(string n, string ns, Ion.Services.Web.OnVif.Common.FloatRange o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.FloatRange))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("FloatRange", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementStringRaw("Min", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Min))));
            this.WriteElementStringRaw("Max", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Max))));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps OSDType to its schema text. Any value outside the three named members, such as
        /// (OSDType)5, throws with the number "5" formatted in invariant culture and the enum's
        /// full name, so no string is returned.
        /// </summary>
        private string Write3_OSDType(Ion.Services.Web.OnVif.Common.OSDType v) {
            string s = null;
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
        /// Writes MaximumNumberOfOSDs entirely as attributes with no child elements. Total is
        /// always written, and each of Image, PlainText, Date, Time and DateAndTime only when its
        /// Specified flag is true. For example, Total 8 with ImageSpecified true, Image 2 and the
        /// other flags false gives Total="8" Image="2".
        /// </summary>
        private void Write2_MaximumNumberOfOSDs(string n, string ns, Ion.Services.Web.OnVif.Common.MaximumNumberOfOSDs o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.MaximumNumberOfOSDs))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("MaximumNumberOfOSDs", "http://www.onvif.org/ver10/schema");
            }
            // Total has no Specified flag, so it is emitted even when zero, as Total="0".
            this.WriteAttribute("Total", "", System.Xml.XmlConvert.ToString(o.Total));
            if (o.ImageSpecified) {
                this.WriteAttribute("Image", "", System.Xml.XmlConvert.ToString(o.Image));
            }
            if (o.PlainTextSpecified) {
                this.WriteAttribute("PlainText", "", System.Xml.XmlConvert.ToString(o.PlainText));
            }
            if (o.DateSpecified) {
                this.WriteAttribute("Date", "", System.Xml.XmlConvert.ToString(o.Date));
            }
            if (o.TimeSpecified) {
                this.WriteAttribute("Time", "", System.Xml.XmlConvert.ToString(o.Time));
            }
            if (o.DateAndTimeSpecified) {
                this.WriteAttribute("DateAndTime", "", System.Xml.XmlConvert.ToString(o.DateAndTime));
            }
            // Open attributes follow the named ones and still come before WriteEndElement closes
            // the element.
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Required override of the base class. It registers nothing, since every type is handled
        /// by the explicit methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
