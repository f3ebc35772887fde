/*
 * Turns a GetOSDsResponse object graph into XML, one element per object, on top of the
 * XmlSerializationWriter base class. Write106_GetOSDsResponse is the only public entry point: it
 * starts the document and hands the root to Write105, which writes each OSDConfiguration through
 * Write104. Write104 then branches into one private writer per nested type (reference, position,
 * text, image, colour, vector and extensions). Each writer follows the same pattern: return on
 * null, reject a subclass when no xsi:type is wanted, open the element, write its attributes, then
 * its child elements in a fixed order, and close it. No state is kept between calls beyond what
 * the base writer tracks.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Media2;
using Ion.Services.Web.OnVif.Common;
using System.Globalization;
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetOSDsResponse {
    /// <summary>
    /// Every Write method here passes isNullable false and needType false to the next one. A null
    /// member is therefore left out of the XML rather than written as a nil element, and every
    /// object must be exactly its declared type.
    /// </summary>
    public class XmlSerializationWriterGetOSDsResponse : System.Xml.Serialization.XmlSerializationWriter {

        /// <summary>
        /// Takes object so a generic serializer can call it with the response; a value of any other
        /// type fails at the cast to GetOSDsResponse.
        /// </summary>
        public void Write106_GetOSDsResponse(object o) {
            WriteStartDocument();
            // A null root still yields a well-formed document: an empty GetOSDsResponse element in
            // the service namespace, not a nil-marked one.
            if (o == null) {
                WriteEmptyTag("GetOSDsResponse", "http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            // Marks the next element as the top-level one, so the base writer can put its
            // namespace declarations on the root before Write105 opens it.
            TopLevelElement();
            Write105_GetOSDsResponse("GetOSDsResponse", "http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.GetOSDsResponse)o), false, false);
        }

        /// <summary>
        /// Parameters n and ns give the element's local name and namespace. isNullable chooses
        /// between writing a nil tag and writing nothing for a null object. needType says whether
        /// an xsi:type attribute is wanted.
        /// </summary>
        void Write105_GetOSDsResponse(string n, string ns, global::Ion.Services.Web.OnVif.Media2.GetOSDsResponse o, bool isNullable, bool needType) {
            // Every caller in this class passes isNullable false, so a null object returns here
            // without writing anything.
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // When no xsi:type will be written, a derived instance cannot be told apart in the
            // output, so anything other than the exact declared type throws before any markup is
            // written.
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Media2.GetOSDsResponse)) {
                    throw CreateUnknownTypeException(o);
                }
            }
            
            // The object passed here is the same one later given to WriteEndElement(o), so each
            // open call must be matched by a close call with that object.
            WriteStartElement(n, ns, o, false, null);
            // The type name passed here is null, unlike the named types in the other writers; this
            // branch never runs while callers pass needType false.
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver20/media/wsdl");
            {
                // Each entry of OSDs becomes its own sibling OSDs element directly under the
                // response, with no wrapper element. A null array writes no children, and a null
                // entry writes nothing because Write104 is called with isNullable false. For
                // example, three configurations give three OSDs elements.
                global::Ion.Services.Web.OnVif.Common.OSDConfiguration[] a = (global::Ion.Services.Web.OnVif.Common.OSDConfiguration[])o.OSDs;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        Write104_OSDConfiguration("OSDs", "http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.OSDConfiguration)a[ia]), false, false);
                    }
                }
            }
            // Closes the response element only after all OSDs children are written, keeping the
            // nesting intact.
            WriteEndElement(o);
        }

        /// <summary>
        /// Each OSD configuration is written as an element named by the caller, in the service
        /// namespace, while its children go into the schema namespace.
        /// </summary>
        void Write104_OSDConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.OSDConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.OSDConfiguration)) {
                    throw CreateUnknownTypeException(o);
                }
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDConfiguration", "http://www.onvif.org/ver10/schema");
            // The token attribute has an empty namespace, so it is written unqualified. It comes
            // before any child element because an XmlWriter cannot add attributes once element
            // content has started.
            WriteAttribute("token", @"", ((string)o.token));
            {
                // Any extra attributes kept on the object are copied onto the element as they
                // stand, after token and still before child content.
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute attr = a[ia];
                        {
                            WriteXmlAttribute((System.Xml.XmlNode) attr, o);
                        }
                    }
                }
            }
            // From here the child elements follow a fixed sequence: VideoSourceConfigurationToken,
            // Type, Position, TextString, Image, Extension. Reordering these lines changes the
            // order of the XML output.
            Write92_OSDReference("VideoSourceConfigurationToken", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.OSDReference)o.VideoSourceConfigurationToken), false, false);
            // Type is a value-type enum, so it is always written, as its text name from
            // Write93_OSDType. An undefined enum value throws there, partway through the element.
            WriteElementString("Type", "http://www.onvif.org/ver10/schema", Write93_OSDType(((global::Ion.Services.Web.OnVif.Common.OSDType)o.Type)));
            // Position, TextString, Image and Extension are optional references: a null one is
            // simply left out of the output.
            Write96_OSDPosConfiguration("Position", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.OSDPosConfiguration)o.Position), false, false);
            Write100_OSDTextConfiguration("TextString", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.OSDTextConfiguration)o.TextString), false, false);
            Write102_OSDImgConfiguration("Image", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.OSDImgConfiguration)o.Image), false, false);
            Write103_OSDConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.OSDConfigurationExtension)o.Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Extension writers hold no fixed fields, only any extra attributes and elements carried
        /// on the object.
        /// </summary>
        void Write103_OSDConfigurationExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.OSDConfigurationExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.OSDConfigurationExtension)) {
                    throw CreateUnknownTypeException(o);
                }
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDConfigurationExtension", "http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute attr = a[ia];
                        {
                            WriteXmlAttribute((System.Xml.XmlNode) attr, o);
                        }
                    }
                }
            }
            {
                // Extra child elements in the Any array are written literally, in array order,
                // with the empty name and null namespace arguments passed to WriteElementLiteral.
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        // The condition is true for every entry, null or not, so each array item
                        // is handed to WriteElementLiteral.
                        if ((object)a[ia] != null || (object)a[ia] == null) {
                            WriteElementLiteral(a[ia], "", null, false, true);
                        }
                        else throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// The image overlay element holds any extra attributes, then ImgPath, then an optional
        /// Extension.
        /// </summary>
        void Write102_OSDImgConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.OSDImgConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.OSDImgConfiguration)) {
                    throw CreateUnknownTypeException(o);
                }
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDImgConfiguration", "http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute attr = a[ia];
                        {
                            WriteXmlAttribute((System.Xml.XmlNode) attr, o);
                        }
                    }
                }
            }
            // WriteElementString writes nothing for a null string, so an unset ImgPath gives no
            // ImgPath element.
            WriteElementString("ImgPath", "http://www.onvif.org/ver10/schema", ((global::System.String)o.ImgPath));
            Write101_OSDImgConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension)o.Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Has the same layout as the other extension writers: copy any extra attributes, then the
        /// Any elements literally.
        /// </summary>
        void Write101_OSDImgConfigurationExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension)) {
                    throw CreateUnknownTypeException(o);
                }
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDImgConfigurationExtension", "http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute attr = a[ia];
                        {
                            WriteXmlAttribute((System.Xml.XmlNode) attr, o);
                        }
                    }
                }
            }
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        if ((object)a[ia] != null || (object)a[ia] == null) {
                            WriteElementLiteral(a[ia], "", null, false, true);
                        }
                        else throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// The text overlay element gets optional attributes first, then its string, number and
        /// colour children in a fixed order.
        /// </summary>
        void Write100_OSDTextConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.OSDTextConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.OSDTextConfiguration)) {
                    throw CreateUnknownTypeException(o);
                }
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDTextConfiguration", "http://www.onvif.org/ver10/schema");
            // The bool IsPersistentText cannot be null, so its companion flag decides whether the
            // attribute appears. When it does, XmlConvert writes it as "true" or "false".
            if (((bool)o.IsPersistentTextSpecified)) {
                WriteAttribute("IsPersistentText", @"", System.Xml.XmlConvert.ToString((bool)o.IsPersistentText));
            }
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute attr = a[ia];
                        {
                            WriteXmlAttribute((System.Xml.XmlNode) attr, o);
                        }
                    }
                }
            }
            // Type, DateFormat and TimeFormat are plain strings; each one that is null is omitted,
            // while an empty string gives an empty element.
            WriteElementString("Type", "http://www.onvif.org/ver10/schema", ((string)o.Type));
            WriteElementString("DateFormat", "http://www.onvif.org/ver10/schema", ((string)o.DateFormat));
            WriteElementString("TimeFormat", "http://www.onvif.org/ver10/schema", ((string)o.TimeFormat));
            // FontSize is written only when its flag is set. The integer is formatted with
            // XmlConvert in invariant form, e.g. 12 becomes "12", and is written raw without
            // further escaping.
            if (((bool)o.FontSizeSpecified)) {
                WriteElementStringRaw("FontSize", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.FontSize));
            }
            // FontColor and BackgroundColor share one writer, Write98_OSDColor; only the element
            // name differs, and a null colour is left out.
            Write98_OSDColor("FontColor", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.OSDColor)o.FontColor), false, false);
            Write98_OSDColor("BackgroundColor", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.OSDColor)o.BackgroundColor), false, false);
            // PlainText follows the colours and comes before Extension in the output.
            WriteElementString("PlainText", "http://www.onvif.org/ver10/schema", ((string)o.PlainText));
            Write99_OSDTextConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension)o.Extension), false, false);
            WriteEndElement(o);
        }

        void Write99_OSDTextConfigurationExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension)) {
                    throw CreateUnknownTypeException(o);
                }
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDTextConfigurationExtension", "http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute attr = a[ia];
                        {
                            WriteXmlAttribute((System.Xml.XmlNode) attr, o);
                        }
                    }
                }
            }
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        if ((object)a[ia] != null || (object)a[ia] == null) {
                            WriteElementLiteral(a[ia], "", null, false, true);
                        }
                        else throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// A colour wrapper holds an optional Transparent attribute, any extra attributes and a
        /// nested Color element.
        /// </summary>
        void Write98_OSDColor(string n, string ns, global::Ion.Services.Web.OnVif.Common.OSDColor o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.OSDColor)) {
                    throw CreateUnknownTypeException(o);
                }
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDColor", "http://www.onvif.org/ver10/schema");
            // Transparent is an int guarded by its flag, so a value of 0 is written only when
            // TransparentSpecified is true.
            if (((bool)o.TransparentSpecified)) {
                WriteAttribute("Transparent", @"", System.Xml.XmlConvert.ToString((int)o.Transparent));
            }
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute attr = a[ia];
                        {
                            WriteXmlAttribute((System.Xml.XmlNode) attr, o);
                        }
                    }
                }
            }
            // The inner Color element carries the actual components as attributes; a null Color
            // writes no inner element.
            Write97_Color("Color", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Color)o.Color), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Color has no optional flags: X, Y and Z are always written as attributes.
        /// </summary>
        void Write97_Color(string n, string ns, global::Ion.Services.Web.OnVif.Common.Color o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.Color)) {
                    throw CreateUnknownTypeException(o);
                }
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("Color", "http://www.onvif.org/ver10/schema");
            // Floats go through XmlConvert, so the text does not depend on the current culture;
            // for example 0.5 becomes "0.5", never "0,5".
            WriteAttribute("X", @"", System.Xml.XmlConvert.ToString((float)o.X));
            WriteAttribute("Y", @"", System.Xml.XmlConvert.ToString((float)o.Y));
            WriteAttribute("Z", @"", System.Xml.XmlConvert.ToString((float)o.Z));
            // Colorspace is a string attribute, so it is left off when null.
            WriteAttribute("Colorspace", @"", ((string)o.Colorspace));
            WriteEndElement(o);
        }

        /// <summary>
        /// The position element holds any extra attributes, then Type, Pos and Extension children
        /// in that order.
        /// </summary>
        void Write96_OSDPosConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.OSDPosConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.OSDPosConfiguration)) {
                    throw CreateUnknownTypeException(o);
                }
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDPosConfiguration", "http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute attr = a[ia];
                        {
                            WriteXmlAttribute((System.Xml.XmlNode) attr, o);
                        }
                    }
                }
            }
            // Type here is a plain string, unlike the enum Type of the configuration, so a null
            // value just leaves the element out.
            WriteElementString("Type", "http://www.onvif.org/ver10/schema", ((string)o.Type));
            // Pos is written as a Vector element whose coordinates are attributes, not child
            // elements.
            Write94_Vector("Pos", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Vector)o.Pos), false, false);
            Write95_OSDPosConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension)o.Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Follows the same extension pattern: extra attributes first, then the Any elements.
        /// </summary>
        void Write95_OSDPosConfigurationExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension)) {
                    throw CreateUnknownTypeException(o);
                }
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDPosConfigurationExtension", "http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute attr = a[ia];
                        {
                            WriteXmlAttribute((System.Xml.XmlNode) attr, o);
                        }
                    }
                }
            }
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        if ((object)a[ia] != null || (object)a[ia] == null) {
                            WriteElementLiteral(a[ia], "", null, false, true);
                        }
                        else throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// A vector has no child content, only optional x and y attributes.
        /// </summary>
        void Write94_Vector(string n, string ns, global::Ion.Services.Web.OnVif.Common.Vector o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.Vector)) {
                    throw CreateUnknownTypeException(o);
                }
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("Vector", "http://www.onvif.org/ver10/schema");
            // Each coordinate has its own flag, so a vector can carry x alone, y alone, both, or
            // neither; with neither set, an empty Pos element is written.
            if (((bool)o.xSpecified)) {
                WriteAttribute("x", @"", System.Xml.XmlConvert.ToString((float)o.x));
            }
            if (((bool)o.ySpecified)) {
                WriteAttribute("y", @"", System.Xml.XmlConvert.ToString((float)o.y));
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps each OSDType member to its text form used in the XML.
        /// </summary>
        string Write93_OSDType(global::Ion.Services.Web.OnVif.Common.OSDType v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.OSDType.Text: s = @"Text"; break;
                case global::Ion.Services.Web.OnVif.Common.OSDType.Image: s = @"Image"; break;
                case global::Ion.Services.Web.OnVif.Common.OSDType.Extended: s = @"Extended"; break;
                // Any number outside the three named members, for example a cast (OSDType)7,
                // throws. The message carries the number formatted invariantly as "7" and the
                // enum's full type name.
                default: throw CreateInvalidEnumValueException(((global::System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.OSDType");
            }
            return s;
        }

        /// <summary>
        /// The reference element has no child elements: any extra attributes are written first,
        /// then its string value as text content.
        /// </summary>
        void Write92_OSDReference(string n, string ns, global::Ion.Services.Web.OnVif.Common.OSDReference o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.OSDReference)) {
                    throw CreateUnknownTypeException(o);
                }
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDReference", "http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute attr = a[ia];
                        {
                            WriteXmlAttribute((System.Xml.XmlNode) attr, o);
                        }
                    }
                }
            }
            {
                // A null Value leaves the element empty. A non-null value goes through WriteValue
                // as escaped text after all attributes.
                if (((global::System.String)o.Value) != null) {
                    WriteValue(((global::System.String)o.Value));
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// InitCallbacks is abstract on the base writer. It is left empty because nothing is
        /// registered: every writer here is called directly.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
