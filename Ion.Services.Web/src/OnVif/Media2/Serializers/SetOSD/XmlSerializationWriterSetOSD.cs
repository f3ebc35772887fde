/*
 * Turns a SetOSD request object into XML by walking its object graph with the helpers inherited
 * from XmlSerializationWriter. Write106_SetOSD is the entry point; it hands off to one private
 * writer per type, and each writer calls the writers of its children, down to Color and Vector.
 * Every writer follows the same steps: null check, exact-type check, start tag, optional xsi:type,
 * attributes, child elements in a fixed order, end tag. Every call inside this class passes false
 * for both isNullable and needType, so a null child is simply left out and no xsi:type is ever
 * written. The SetOSD wrapper and its OSD child use the ver20 media namespace, while everything
 * beneath OSD uses the ver10 schema namespace.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.SetOSD
{
    using Ion.Services.Web.OnVif.Media2;
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    public class XmlSerializationWriterSetOSD : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// Public entry point. The argument is cast to SetOSD, so any other non-null type fails the
        /// cast. A null argument still produces a document: an empty SetOSD element rather than a
        /// nil marker.
        /// </summary>
        public void Write106_SetOSD(object o)
        {
            WriteStartDocument();
            if (((object)(o)) == null)
            {
                WriteEmptyTag("SetOSD", "http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            // Marks the element about to be written as the document's top-level element before the
            // recursive writers start.
            TopLevelElement();
            Write105_SetOSD("SetOSD", "http://www.onvif.org/ver20/media/wsdl", ((Ion.Services.Web.OnVif.Media2.SetOSD)(o)), false, false);
        }

        /// <summary>
        /// Writes one SetOSD element whose only child is the OSD configuration.
        /// </summary>
        private void Write105_SetOSD(string n, string ns, Ion.Services.Web.OnVif.Media2.SetOSD o, bool isNullable, bool needType)
        {
            // Because every caller passes isNullable false, a null object writes nothing here and
            // the element is simply absent.
            if (((object)(o)) == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // The type check is exact. A subclass of SetOSD throws unless needType is true, and no
            // caller in this class sets it.
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Media2.SetOSD))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver20/media/wsdl");
            // The OSD child stays in the media namespace like its parent; only its own contents
            // switch to the schema namespace.
            Write104_OSDConfiguration("OSD", "http://www.onvif.org/ver20/media/wsdl", o.OSD, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes an OSDConfiguration. The attributes come first, then the six children in the
        /// order the code lists them.
        /// </summary>
        private void Write104_OSDConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.OSDConfiguration o, bool isNullable, bool needType)
        {
            if (((object)(o)) == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.OSDConfiguration))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDConfiguration", "http://www.onvif.org/ver10/schema");
            // The token attribute is written with an empty namespace, so it appears unqualified on
            // the OSD element.
            WriteAttribute("token", "", ((string)(o.token)));
            // Extra attributes held in AnyAttr are copied onto the element here. They must be
            // written before the first child element, which is why this loop precedes the child
            // writers.
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            // The child order below fixes the element order in the output. Any new member must be
            // inserted at its place in the schema sequence, not appended.
            Write92_OSDReference("VideoSourceConfigurationToken", "http://www.onvif.org/ver10/schema", o.VideoSourceConfigurationToken, false, false);
            // Type is an enum, mapped to its schema text by Write93_OSDType. An undefined value
            // throws before any Type element is emitted.
            WriteElementString("Type", "http://www.onvif.org/ver10/schema", Write93_OSDType(o.Type));
            Write96_OSDPosConfiguration("Position", "http://www.onvif.org/ver10/schema", o.Position, false, false);
            Write100_OSDTextConfiguration("TextString", "http://www.onvif.org/ver10/schema", o.TextString, false, false);
            Write102_OSDImgConfiguration("Image", "http://www.onvif.org/ver10/schema", o.Image, false, false);
            Write103_OSDConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the configuration's extension element: copied attributes first, then every
        /// XmlElement in Any written out verbatim.
        /// </summary>
        private void Write103_OSDConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.OSDConfigurationExtension o, bool isNullable, bool needType)
        {
            if (((object)(o)) == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.OSDConfigurationExtension))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDConfigurationExtension", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            // The Any array holds arbitrary XML elements. Each one is emitted through
            // WriteElementLiteral with an empty name and null namespace, so it keeps the name and
            // namespace it already has.
            System.Xml.XmlElement[] a0 = o.Any;
            if (a0 != null)
            {
                for (int ia0 = 0; ia0 < a0.Length; ia0++)
                {
                    if (a0[ia0] != null || (a0[ia0] == null))
                    {
                        WriteElementLiteral(((System.Xml.XmlNode)(a0[ia0])), "", null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(a0[ia0]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the image part of an OSD: extra attributes, then the ImgPath text, then an
        /// optional extension.
        /// </summary>
        private void Write102_OSDImgConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.OSDImgConfiguration o, bool isNullable, bool needType)
        {
            if (((object)(o)) == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.OSDImgConfiguration))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDImgConfiguration", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            WriteElementString("ImgPath", "http://www.onvif.org/ver10/schema", o.ImgPath);
            Write101_OSDImgConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Same pattern as the configuration extension: copied attributes, then the raw Any
        /// elements in array order.
        /// </summary>
        private void Write101_OSDImgConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension o, bool isNullable, bool needType)
        {
            if (((object)(o)) == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDImgConfigurationExtension", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            System.Xml.XmlElement[] a0 = o.Any;
            if (a0 != null)
            {
                for (int ia0 = 0; ia0 < a0.Length; ia0++)
                {
                    if (a0[ia0] != null || (a0[ia0] == null))
                    {
                        WriteElementLiteral(((System.Xml.XmlNode)(a0[ia0])), "", null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(a0[ia0]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the text part of an OSD. The optional attribute is written before the child
        /// elements, and the children follow in schema order.
        /// </summary>
        private void Write100_OSDTextConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.OSDTextConfiguration o, bool isNullable, bool needType)
        {
            if (((object)(o)) == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.OSDTextConfiguration))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDTextConfiguration", "http://www.onvif.org/ver10/schema");
            // IsPersistentText is written only when its Specified flag is set, so a false value
            // can still be distinguished from an absent one. For example, IsPersistentText false
            // with the flag set gives IsPersistentText="false", while the flag cleared gives no
            // attribute at all.
            if (o.IsPersistentTextSpecified)
            {
                WriteAttribute("IsPersistentText", "", System.Xml.XmlConvert.ToString(((bool)(o.IsPersistentText))));
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            // Type, DateFormat, TimeFormat and PlainText go through WriteElementString, which
            // escapes the text.
            WriteElementString("Type", "http://www.onvif.org/ver10/schema", o.Type);
            WriteElementString("DateFormat", "http://www.onvif.org/ver10/schema", o.DateFormat);
            WriteElementString("TimeFormat", "http://www.onvif.org/ver10/schema", o.TimeFormat);
            // FontSize follows the same Specified pattern. FontSize 12 with FontSizeSpecified
            // false writes nothing, and with it true writes FontSize 12. The raw writer is used
            // because XmlConvert's integer text contains nothing that needs escaping.
            if (o.FontSizeSpecified)
            {
                WriteElementStringRaw("FontSize", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.FontSize))));
            }
            // One color writer serves both the FontColor and the BackgroundColor elements; only
            // the element name passed in differs.
            Write98_OSDColor("FontColor", "http://www.onvif.org/ver10/schema", o.FontColor, false, false);
            Write98_OSDColor("BackgroundColor", "http://www.onvif.org/ver10/schema", o.BackgroundColor, false, false);
            WriteElementString("PlainText", "http://www.onvif.org/ver10/schema", o.PlainText);
            Write99_OSDTextConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            bool bIsPersistentTextSpecified = o.IsPersistentTextSpecified;
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the text extension element: copied attributes, then each element of Any verbatim.
        /// </summary>
        private void Write99_OSDTextConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension o, bool isNullable, bool needType)
        {
            if (((object)(o)) == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDTextConfigurationExtension", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            System.Xml.XmlElement[] a0 = o.Any;
            if (a0 != null)
            {
                for (int ia0 = 0; ia0 < a0.Length; ia0++)
                {
                    if (a0[ia0] != null || (a0[ia0] == null))
                    {
                        WriteElementLiteral(((System.Xml.XmlNode)(a0[ia0])), "", null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(a0[ia0]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes an OSDColor: an optional Transparent attribute, any extra attributes, then a
        /// single Color child.
        /// </summary>
        private void Write98_OSDColor(string n, string ns, Ion.Services.Web.OnVif.Common.OSDColor o, bool isNullable, bool needType)
        {
            if (((object)(o)) == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.OSDColor))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDColor", "http://www.onvif.org/ver10/schema");
            // Transparent appears only when TransparentSpecified is true, converted with
            // XmlConvert so the text does not depend on the current culture.
            if (o.TransparentSpecified)
            {
                WriteAttribute("Transparent", "", System.Xml.XmlConvert.ToString(o.Transparent));
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            // A null Color leaves the OSDColor element with no child, because isNullable is false.
            Write97_Color("Color", "http://www.onvif.org/ver10/schema", o.Color, false, false);
            bool bTransparentSpecified = o.TransparentSpecified;
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a Color as four attributes and no children. X, Y and Z are always written, and
        /// Colorspace comes last.
        /// </summary>
        private void Write97_Color(string n, string ns, Ion.Services.Web.OnVif.Common.Color o, bool isNullable, bool needType)
        {
            if (((object)(o)) == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.Color))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("Color", "http://www.onvif.org/ver10/schema");
            // XmlConvert formats floats culture-invariantly, so 0.5f becomes "0.5" even where the
            // local decimal separator is a comma.
            WriteAttribute("X", "", System.Xml.XmlConvert.ToString(((float)(o.X))));
            WriteAttribute("Y", "", System.Xml.XmlConvert.ToString(((float)(o.Y))));
            WriteAttribute("Z", "", System.Xml.XmlConvert.ToString(((float)(o.Z))));
            WriteAttribute("Colorspace", "", ((string)(o.Colorspace)));
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the position part of an OSD: extra attributes, then the Type text, the Pos vector
        /// and an optional extension.
        /// </summary>
        private void Write96_OSDPosConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.OSDPosConfiguration o, bool isNullable, bool needType)
        {
            if (((object)(o)) == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.OSDPosConfiguration))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDPosConfiguration", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            WriteElementString("Type", "http://www.onvif.org/ver10/schema", o.Type);
            // Pos is written as a Vector element whose coordinates are attributes.
            Write94_Vector("Pos", "http://www.onvif.org/ver10/schema", o.Pos, false, false);
            Write95_OSDPosConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the position extension: copied attributes, then the elements of Any emitted
        /// verbatim.
        /// </summary>
        private void Write95_OSDPosConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension o, bool isNullable, bool needType)
        {
            if (((object)(o)) == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDPosConfigurationExtension", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            System.Xml.XmlElement[] a0 = o.Any;
            if (a0 != null)
            {
                for (int ia0 = 0; ia0 < a0.Length; ia0++)
                {
                    if (a0[ia0] != null || (a0[ia0] == null))
                    {
                        WriteElementLiteral(((System.Xml.XmlNode)(a0[ia0])), "", null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(a0[ia0]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a Vector with x and y as optional attributes and no element content.
        /// </summary>
        private void Write94_Vector(string n, string ns, Ion.Services.Web.OnVif.Common.Vector o, bool isNullable, bool needType)
        {
            if (((object)(o)) == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.Vector))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("Vector", "http://www.onvif.org/ver10/schema");
            // Each coordinate depends on its own Specified flag. With xSpecified true, ySpecified
            // false and x = -1, the element carries x="-1" and no y attribute.
            if (o.xSpecified)
            {
                WriteAttribute("x", "", System.Xml.XmlConvert.ToString(((float)(o.x))));
            }
            if (o.ySpecified)
            {
                WriteAttribute("y", "", System.Xml.XmlConvert.ToString(((float)(o.y))));
            }
            bool bxSpecified = o.xSpecified;
            bool bySpecified = o.ySpecified;
            WriteEndElement(o);
        }

        /// <summary>
        /// Returns the schema text for an OSDType value instead of writing it, so the caller can
        /// place the text inside its own Type element.
        /// </summary>
        private string Write93_OSDType(Ion.Services.Web.OnVif.Common.OSDType v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.OSDType.Text: s = @"Text"; break;
                case Ion.Services.Web.OnVif.Common.OSDType.Image: s = @"Image"; break;
                case Ion.Services.Web.OnVif.Common.OSDType.Extended: s = @"Extended"; break;
                // A value outside the three named members throws. For example, an OSDType holding
                // 7 reports "7" together with the enum's full type name.
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.OSDType");
            }
            return s;
        }

        /// <summary>
        /// Writes an OSDReference as a text-content element: extra attributes first, then the Value
        /// string as the element's text.
        /// </summary>
        private void Write92_OSDReference(string n, string ns, Ion.Services.Web.OnVif.Common.OSDReference o, bool isNullable, bool needType)
        {
            if (((object)(o)) == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.OSDReference))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("OSDReference", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            // A null Value leaves an empty VideoSourceConfigurationToken element, since the
            // element itself is still started and ended.
            if (o.Value != null)
            {
                WriteValue(o.Value);
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// No callbacks are registered, so every type in this graph is written only by the methods
        /// in this class.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}
