/*
 * Turns a CreateOSD request object graph into XML for the ONVIF media service, writing to the
 * XmlWriter held by the XmlSerializationWriter base class. The public entry point starts the
 * document and then hands off to a chain of private writers. Each writer handles one type and
 * follows the same steps: it returns early on null, rejects subclasses, opens the element, writes
 * attributes, writes child elements in a fixed order, and closes the element. Only the CreateOSD
 * wrapper and its OSD child use the ver20 media namespace. Everything nested inside OSD uses the
 * ver10 schema namespace. Open and close calls are paired on the same object, so the stack of open
 * elements must stay balanced.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.CreateOSD {
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Xml;
    using Ion.Services.Web.OnVif.Media2;

    /// <summary>
    /// Holds no fields of its own; all output state lives in the base class, and every writer below
    /// appends to the same underlying XmlWriter in call order.
    /// </summary>
    public class XmlSerializationWriterCreateOSD : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// Public entry point. It accepts an untyped object, so the cast on the last line throws
        /// InvalidCastException if anything other than a CreateOSD is passed.
        /// </summary>
        public void Write106_CreateOSD(object o) {
            WriteStartDocument();
            // A null request still yields a document with an empty CreateOSD root element rather
            // than no root at all.
            if (o == null) {
                WriteEmptyTag("CreateOSD", "http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            // Called once, right before the root element is opened, so the base class treats the
            // next element as the top of the document.
            TopLevelElement();
            // isNullable and needType are both false here, as in every call in this class. Null
            // objects are therefore omitted rather than written with xsi:nil, and only exact types
            // are accepted.
            Write105_CreateOSD("CreateOSD", "http://www.onvif.org/ver20/media/wsdl", ((Ion.Services.Web.OnVif.Media2.CreateOSD)o), false, false);
        }

        /// <summary>
        /// Writes the CreateOSD wrapper element, whose only content is the OSD configuration.
        /// </summary>
        private void Write105_CreateOSD(string n, string ns, Ion.Services.Web.OnVif.Media2.CreateOSD o, bool isNullable, bool needType) {
            // With isNullable false, a null object writes nothing, so the element simply
            // disappears from the output.
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // An instance of a class derived from CreateOSD is rejected here, because its extra
            // members could not be written. This check repeats in each writer below for its own
            // type.
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Media2.CreateOSD)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver20/media/wsdl");
            // The OSD child stays in the ver20 media namespace even though its type is shared. Its
            // own children switch to the ver10 schema namespace.
            Write104_OSDConfiguration("OSD", "http://www.onvif.org/ver20/media/wsdl", o.OSD, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one OSD configuration. Attributes come first, then the six child elements in
        /// schema sequence order: reference, type, position, text, image, extension.
        /// </summary>
        private void Write104_OSDConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.OSDConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.OSDConfiguration)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDConfiguration", "http://www.onvif.org/ver10/schema");
            // The token attribute is written before AnyAttr and before any child element. An
            // XmlWriter cannot add attributes to an element once its content has started.
            WriteAttribute("token", "", ((System.String)o.@token));
            // AnyAttr holds attributes kept verbatim from outside the known schema. Each one is
            // copied onto this element after the declared ones; a null array adds nothing.
            System.Xml.XmlAttribute[] a_1 = (System.Xml.XmlAttribute[])((Ion.Services.Web.OnVif.Common.OSDConfiguration)o).AnyAttr;
            if (a_1 != null) {
                for (int ia = 0; ia < a_1.Length; ia++) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a_1[ia];
                    WriteXmlAttribute(attr, ((Ion.Services.Web.OnVif.Common.OSDConfiguration)o));
                }
            }
            // The video source configuration token goes out as an element whose text is the token.
            // Its writer is Write92_OSDReference.
            Write92_OSDReference("VideoSourceConfigurationToken", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDReference)o.@VideoSourceConfigurationToken), false, false);
            {
                // Type has no Specified flag, so this element is always written. The enum becomes
                // its schema text through Write93_OSDType, which throws on a value outside the
                // three named members.
                global::Ion.Services.Web.OnVif.Common.OSDType enumValue = (global::Ion.Services.Web.OnVif.Common.OSDType)((global::Ion.Services.Web.OnVif.Common.OSDType)o.@Type);
                WriteElementString("Type", "http://www.onvif.org/ver10/schema", ((string)Write93_OSDType(enumValue)));
            }
            // Position, TextString, Image and Extension are each omitted when null. Their relative
            // order must match the schema sequence.
            Write96_OSDPosConfiguration("Position", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDPosConfiguration)o.@Position), false, false);
            Write100_OSDTextConfiguration("TextString", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDTextConfiguration)o.@TextString), false, false);
            Write102_OSDImgConfiguration("Image", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDImgConfiguration)o.@Image), false, false);
            Write103_OSDConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDConfigurationExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Extension elements carry no fixed members. They only replay unknown attributes and then
        /// unknown child elements. The same pattern repeats in the image, text and position
        /// extension writers.
        /// </summary>
        private void Write103_OSDConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.OSDConfigurationExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.OSDConfigurationExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDConfigurationExtension", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_0 = (System.Xml.XmlAttribute[])((Ion.Services.Web.OnVif.Common.OSDConfigurationExtension)o).AnyAttr;
            if (a_0 != null) {
                for (int ia = 0; ia < a_0.Length; ia++) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a_0[ia];
                    WriteXmlAttribute(attr, ((Ion.Services.Web.OnVif.Common.OSDConfigurationExtension)o));
                }
            }
            {
                // Any holds whole XmlElement nodes that are written back as-is, in array order.
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])((Ion.Services.Web.OnVif.Common.OSDConfigurationExtension)o).@Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlElement elem = (System.Xml.XmlElement)a[ia];
                        // Null entries in the array are skipped silently instead of producing an
                        // element or an error.
                        if (elem != null) {
                            // An empty name and a null namespace make the node keep its own name
                            // and namespace. The final true marks the element as coming from an
                            // any slot.
                            WriteElementLiteral(elem, "", null, false, true);
                            continue;
                        }
                        if (elem == null) continue;
                        throw CreateInvalidAnyTypeException(elem);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the image overlay settings: extra attributes, then the image path, then an
        /// optional extension.
        /// </summary>
        private void Write102_OSDImgConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.OSDImgConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.OSDImgConfiguration)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDImgConfiguration", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_0 = (System.Xml.XmlAttribute[])((Ion.Services.Web.OnVif.Common.OSDImgConfiguration)o).AnyAttr;
            if (a_0 != null) {
                for (int ia = 0; ia < a_0.Length; ia++) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a_0[ia];
                    WriteXmlAttribute(attr, ((Ion.Services.Web.OnVif.Common.OSDImgConfiguration)o));
                }
            }
            // A null ImgPath produces no ImgPath element at all, rather than an empty one.
            WriteElementString("ImgPath", "http://www.onvif.org/ver10/schema", ((System.String)o.@ImgPath));
            Write101_OSDImgConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Image extension: unknown attributes first, then unknown child elements. Null array
        /// entries are skipped.
        /// </summary>
        private void Write101_OSDImgConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDImgConfigurationExtension", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_0 = (System.Xml.XmlAttribute[])((Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension)o).AnyAttr;
            if (a_0 != null) {
                for (int ia = 0; ia < a_0.Length; ia++) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a_0[ia];
                    WriteXmlAttribute(attr, ((Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension)o));
                }
            }
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])((Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension)o).@Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlElement elem = (System.Xml.XmlElement)a[ia];
                        if (elem != null) {
                            WriteElementLiteral(elem, "", null, false, true);
                            continue;
                        }
                        if (elem == null) continue;
                        throw CreateInvalidAnyTypeException(elem);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the text overlay settings. Optional value-type members are only emitted when
        /// their paired Specified flag is set, because a bool or int cannot be null.
        /// </summary>
        private void Write100_OSDTextConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.OSDTextConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.OSDTextConfiguration)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDTextConfiguration", "http://www.onvif.org/ver10/schema");
            // IsPersistentText appears only when IsPersistentTextSpecified is true. XmlConvert
            // then renders it as lowercase true or false.
            if (((Ion.Services.Web.OnVif.Common.OSDTextConfiguration)o).@IsPersistentTextSpecified) {
                WriteAttribute("IsPersistentText", "", System.Xml.XmlConvert.ToString((System.Boolean)((Ion.Services.Web.OnVif.Common.OSDTextConfiguration)o).@IsPersistentText));
            }
            System.Xml.XmlAttribute[] a_0 = (System.Xml.XmlAttribute[])((Ion.Services.Web.OnVif.Common.OSDTextConfiguration)o).AnyAttr;
            if (a_0 != null) {
                for (int ia = 0; ia < a_0.Length; ia++) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a_0[ia];
                    WriteXmlAttribute(attr, ((Ion.Services.Web.OnVif.Common.OSDTextConfiguration)o));
                }
            }
            // Type, DateFormat and TimeFormat are plain strings written in this order. Each one is
            // left out when null.
            WriteElementString("Type", "http://www.onvif.org/ver10/schema", ((System.String)o.@Type));
            WriteElementString("DateFormat", "http://www.onvif.org/ver10/schema", ((System.String)o.@DateFormat));
            WriteElementString("TimeFormat", "http://www.onvif.org/ver10/schema", ((System.String)o.@TimeFormat));
            // FontSize uses the raw writer because an integer string needs no escaping. For
            // example, 24 is written as <FontSize>24</FontSize>, and nothing at all is written
            // when FontSizeSpecified is false.
            if (((Ion.Services.Web.OnVif.Common.OSDTextConfiguration)o).@FontSizeSpecified) {
                WriteElementStringRaw("FontSize", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Int32)((Ion.Services.Web.OnVif.Common.OSDTextConfiguration)o).@FontSize));
            }
            // Font and background colors share one writer and differ only by element name. Either
            // one is omitted if null.
            Write98_OSDColor("FontColor", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDColor)o.@FontColor), false, false);
            Write98_OSDColor("BackgroundColor", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDColor)o.@BackgroundColor), false, false);
            // PlainText follows the colors and precedes Extension, as the schema sequence
            // requires.
            WriteElementString("PlainText", "http://www.onvif.org/ver10/schema", ((System.String)o.@PlainText));
            Write99_OSDTextConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Text extension: unknown attributes and then unknown elements, written back unchanged.
        /// </summary>
        private void Write99_OSDTextConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDTextConfigurationExtension", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_0 = (System.Xml.XmlAttribute[])((Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension)o).AnyAttr;
            if (a_0 != null) {
                for (int ia = 0; ia < a_0.Length; ia++) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a_0[ia];
                    WriteXmlAttribute(attr, ((Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension)o));
                }
            }
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])((Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension)o).@Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlElement elem = (System.Xml.XmlElement)a[ia];
                        if (elem != null) {
                            WriteElementLiteral(elem, "", null, false, true);
                            continue;
                        }
                        if (elem == null) continue;
                        throw CreateInvalidAnyTypeException(elem);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a color wrapper: an optional Transparent attribute, then the nested Color
        /// element.
        /// </summary>
        private void Write98_OSDColor(string n, string ns, Ion.Services.Web.OnVif.Common.OSDColor o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.OSDColor)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDColor", "http://www.onvif.org/ver10/schema");
            // Transparent is a float written only when TransparentSpecified is set. For example,
            // 0.5f becomes Transparent="0.5", using culture-invariant formatting from XmlConvert.
            if (((Ion.Services.Web.OnVif.Common.OSDColor)o).@TransparentSpecified) {
                WriteAttribute("Transparent", "", System.Xml.XmlConvert.ToString((System.Single)((Ion.Services.Web.OnVif.Common.OSDColor)o).@Transparent));
            }
            // Extra attributes must be written before the Color child is opened, or the writer
            // could not place them on this element.
            System.Xml.XmlAttribute[] a_1 = (System.Xml.XmlAttribute[])((Ion.Services.Web.OnVif.Common.OSDColor)o).AnyAttr;
            if (a_1 != null) {
                for (int ia = 0; ia < a_1.Length; ia++) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a_1[ia];
                    WriteXmlAttribute(attr, ((Ion.Services.Web.OnVif.Common.OSDColor)o));
                }
            }
            Write97_Color("Color", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Color)o.@Color), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a color as attributes only. The element has no children, and this type has no
        /// extra-attribute loop.
        /// </summary>
        private void Write97_Color(string n, string ns, Ion.Services.Web.OnVif.Common.Color o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.Color)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("Color", "http://www.onvif.org/ver10/schema");

            {
                // X, Y and Z have no Specified flags and are always written, even when zero.
                // XmlConvert keeps the number format independent of the current culture.
                WriteAttribute("X", "", System.Xml.XmlConvert.ToString(((Ion.Services.Web.OnVif.Common.Color)o).X));
            }
            {
                WriteAttribute("Y", "", System.Xml.XmlConvert.ToString(((Ion.Services.Web.OnVif.Common.Color)o).Y));
            }

            {
                WriteAttribute("Z", "", System.Xml.XmlConvert.ToString(((Ion.Services.Web.OnVif.Common.Color)o).Z));
            }
            // Colorspace is left out when null, so only the three coordinates appear in that case.
            WriteAttribute("Colorspace", "", ((System.String)((Ion.Services.Web.OnVif.Common.Color)o).@Colorspace));
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes overlay placement: extra attributes, then the Type string, the Pos vector and an
        /// optional extension, in that order.
        /// </summary>
        private void Write96_OSDPosConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.OSDPosConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.OSDPosConfiguration)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDPosConfiguration", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_0 = (System.Xml.XmlAttribute[])((Ion.Services.Web.OnVif.Common.OSDPosConfiguration)o).AnyAttr;
            if (a_0 != null) {
                for (int ia = 0; ia < a_0.Length; ia++) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a_0[ia];
                    WriteXmlAttribute(attr, ((Ion.Services.Web.OnVif.Common.OSDPosConfiguration)o));
                }
            }
            WriteElementString("Type", "http://www.onvif.org/ver10/schema", ((System.String)o.@Type));
            // Pos is omitted when null. When it is present but neither coordinate is specified, it
            // becomes an empty element.
            Write94_Vector("Pos", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Vector)o.@Pos), false, false);
            Write95_OSDPosConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Position extension: unknown attributes, then unknown elements. Null array entries are
        /// skipped.
        /// </summary>
        private void Write95_OSDPosConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDPosConfigurationExtension", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_0 = (System.Xml.XmlAttribute[])((Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension)o).AnyAttr;
            if (a_0 != null) {
                for (int ia = 0; ia < a_0.Length; ia++) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a_0[ia];
                    WriteXmlAttribute(attr, ((Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension)o));
                }
            }
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])((Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension)o).@Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlElement elem = (System.Xml.XmlElement)a[ia];
                        if (elem != null) {
                            WriteElementLiteral(elem, "", null, false, true);
                            continue;
                        }
                        if (elem == null) continue;
                        throw CreateInvalidAnyTypeException(elem);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a vector whose coordinates are both optional attributes. For example, x=0.25f
        /// with ySpecified false gives &lt;Pos x="0.25" /&gt;.
        /// </summary>
        private void Write94_Vector(string n, string ns, Ion.Services.Web.OnVif.Common.Vector o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.Vector)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("Vector", "http://www.onvif.org/ver10/schema");
            // xSpecified and ySpecified are checked separately, so either coordinate can appear
            // without the other.
            if (((Ion.Services.Web.OnVif.Common.Vector)o).@xSpecified) {
                WriteAttribute("x", "", System.Xml.XmlConvert.ToString((System.Single)((Ion.Services.Web.OnVif.Common.Vector)o).@x));
            }
            if (((Ion.Services.Web.OnVif.Common.Vector)o).@ySpecified) {
                WriteAttribute("y", "", System.Xml.XmlConvert.ToString((System.Single)((Ion.Services.Web.OnVif.Common.Vector)o).@y));
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps the overlay type enum to its schema text. The three named members map to their own
        /// names.
        /// </summary>
        private string Write93_OSDType(Ion.Services.Web.OnVif.Common.OSDType v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.OSDType.Text: s = @"Text"; break;
                case Ion.Services.Web.OnVif.Common.OSDType.Image: s = @"Image"; break;
                case Ion.Services.Web.OnVif.Common.OSDType.Extended: s = @"Extended"; break;
                // Any other numeric value throws. The exception text contains the number formatted
                // with the invariant culture, so (OSDType)7 reports 7 together with the enum's
                // full name.
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.OSDType");
            }
            return s;
        }

        /// <summary>
        /// Writes a reference token as an element's text content, with any extra attributes placed
        /// on the element itself.
        /// </summary>
        private void Write92_OSDReference(string n, string ns, Ion.Services.Web.OnVif.Common.OSDReference o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.OSDReference)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDReference", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_0 = (System.Xml.XmlAttribute[])((Ion.Services.Web.OnVif.Common.OSDReference)o).AnyAttr;
            if (a_0 != null) {
                for (int ia = 0; ia < a_0.Length; ia++) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a_0[ia];
                    WriteXmlAttribute(attr, ((Ion.Services.Web.OnVif.Common.OSDReference)o));
                }
            }
            // Attributes are already written at this point, so the text can follow safely. A null
            // Value leaves an element carrying only its attributes.
            if (((Ion.Services.Web.OnVif.Common.OSDReference)o).@Value != null) {
                WriteValue(((string)((Ion.Services.Web.OnVif.Common.OSDReference)o).@Value));
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// No callbacks are registered, so all writing goes through the explicit writers above. The
        /// base class requires this override to exist.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
