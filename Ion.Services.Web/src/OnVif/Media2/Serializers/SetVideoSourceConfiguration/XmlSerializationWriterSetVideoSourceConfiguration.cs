/*
 * Turns a Media2 SetVideoSourceConfiguration request object into XML using the protected helpers
 * of XmlSerializationWriter, whose output writer every method here appends to. The public entry
 * writes the document start and passes the request into a chain of private writers, one per type.
 * Each writer opens its element, writes its attributes, writes its children in a fixed order and
 * then recurses into nested objects. The chain runs from the request to its video source
 * configuration, the integer bounds rectangle, two extension levels, rotation, lens descriptions
 * with offsets and projections, and scene orientation. Enum fields go through small mapper methods
 * that return their XML text or throw on values they do not know.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Media2.Serializers.SetVideoSourceConfiguration
{
    /// <summary>
    /// Derives from XmlSerializationWriter to use its element, attribute, xsi type and error
    /// helpers, and keeps no state of its own beyond what the base holds.
    /// </summary>
    public class XmlSerializationWriterSetVideoSourceConfiguration : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// Entry point that takes the request as object. A non-null argument that is not a
        /// SetVideoSourceConfiguration fails at the cast. An instance of a derived type fails
        /// later, at the exact-type check in Write83.
        /// </summary>
        public void Write84_SetVideoSourceConfiguration(object o)
        {
            // The document start is written before the null check, so a null request still
            // produces a prologue, followed by an empty root.
            WriteStartDocument();
            if (o == null)
            {
                // A null request yields a self-closing root element in the Media2 namespace with
                // no children, not an xsi:nil marker.
                WriteEmptyTag(@"SetVideoSourceConfiguration", @"http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            // Flags the next element as the root for the base writer, so it has to come directly
            // before the root's start element.
            TopLevelElement();
            // Both flags are false, so the root cannot be written as nil, must be exactly
            // SetVideoSourceConfiguration, and gets no xsi:type.
            Write83_SetVideoSourceConfiguration(@"SetVideoSourceConfiguration", @"http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.SetVideoSourceConfiguration)o), false, false);
        }

        /// <summary>
        /// Writes the request element with its single Configuration child. Like every nested writer
        /// here, it returns without output for a null object unless isNullable is true. Every call
        /// in this class passes false, so null members simply leave no element in the XML.
        /// </summary>
        private void Write83_SetVideoSourceConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Media2.SetVideoSourceConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // With needType false, only the exact declared type is accepted. A derived instance
            // throws here instead of being written with an xsi:type.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media2.SetVideoSourceConfiguration)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            // No caller shown passes needType true, so this branch does not run from this class.
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/media/wsdl");
            // The Configuration element itself is in the Media2 namespace. Its own children use
            // the common schema namespace that Write82 passes to its helpers.
            Write82_VideoSourceConfiguration(@"Configuration", @"http://www.onvif.org/ver20/media/wsdl", o.Configuration, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a VideoSourceConfiguration in this order: token and extra attributes, then Name,
        /// UseCount, SourceToken, Bounds, any extra elements and Extension. Reordering these calls
        /// reorders the output elements.
        /// </summary>
        private void Write82_VideoSourceConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // This is the same exact-type rule as the other writers, so a subclass of
            // VideoSourceConfiguration stored in Configuration throws instead of being serialized.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"VideoSourceConfiguration", @"http://www.onvif.org/ver10/schema");
            // Attributes have to be written before any child element, because the underlying
            // XmlWriter cannot add attributes once element content has started. The token
            // attribute goes first, followed by the AnyAttr entries.
            WriteAttribute(@"token", @"", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)o).token);
            {
                // AnyAttr carries attributes that the class does not model. A null array adds
                // nothing, and otherwise each entry is copied onto this element in array order.
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)o).AnyAttr;
                if (a != null)
                {
                    for (int ai = 0; ai < a.Length; ai++)
                    {
                        global::System.Xml.XmlAttribute a_i = (global::System.Xml.XmlAttribute)a[ai];
                        {
                            WriteXmlAttribute(a_i, o);
                        }
                    }
                }
            }
            // Name and SourceToken are free text, so they go through the escaping variant, unlike
            // the numeric fields that are written raw.
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)o).Name);
            // UseCount is a value type with no Specified flag, so it is always written. XmlConvert
            // gives culture-invariant text, for example 3 becomes 3 and -1 becomes -1, and the raw
            // variant skips escaping because digits need none.
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString((int)((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)o).UseCount));
            WriteElementString(@"SourceToken", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)o).SourceToken);
            // Bounds is written by Write71. A null Bounds leaves no element because isNullable is
            // false.
            Write71_IntRectangle(@"Bounds", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)o).Bounds, false, false);
            {
                // Extra elements from the Any array come after Bounds and before Extension. Each
                // is passed with an empty name and the any flag set, so it is written under its
                // own element name and namespace.
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)o).Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if (a[ia] != null || a[ia] == null)
                        {
                            if (a[ia] == null) WriteElementLiteral(a[ia], "", null, false, true);
                            else WriteElementLiteral(a[ia], "", null, false, true);
                        }
                        else
                        {
                            throw CreateInvalidAnyTypeException(a[ia]);
                        }
                    }
                }
            }
            // The extension holds a further nested extension. A null at any level ends the chain
            // at that point with no element.
            Write81_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)o).Extension, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the first-level extension: an optional Rotate child, then a nested second-level
        /// Extension.
        /// </summary>
        private void Write81_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // The check requires exactly VideoSourceConfigurationExtension, so a derived extension
            // object throws here.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"VideoSourceConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            // Rotate comes before the inner Extension, and swapping the two calls would swap their
            // order in the output.
            Write74_Rotate(@"Rotate", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension)o).Rotate, false, false);
            Write80_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension)o).Extension, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the second-level extension: each LensDescription in array order, then
        /// SceneOrientation, then any extra elements.
        /// </summary>
        private void Write80_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"VideoSourceConfigurationExtension2", @"http://www.onvif.org/ver10/schema");
            {
                // Each lens becomes its own LensDescription element with no wrapping list element.
                // A null array writes none, and a null entry is skipped because Write77 is called
                // with isNullable false.
                global::Ion.Services.Web.OnVif.Common.LensDescription[] a = (global::Ion.Services.Web.OnVif.Common.LensDescription[])((global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2)o).LensDescription;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        Write77_LensDescription(@"LensDescription", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.LensDescription)a[ia]), false, false);
                    }
                }
            }
            Write79_SceneOrientation(@"SceneOrientation", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2)o).SceneOrientation, false, false);
            {
                // The extra elements follow SceneOrientation and are the last content of this
                // extension.
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2)o).Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if (a[ia] != null || a[ia] == null)
                        {
                            if (a[ia] == null) WriteElementLiteral(a[ia], "", null, false, true);
                            else WriteElementLiteral(a[ia], "", null, false, true);
                        }
                        else
                        {
                            throw CreateInvalidAnyTypeException(a[ia]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes scene orientation as a Mode element mapped from the enum, followed by a free-text
        /// Orientation element.
        /// </summary>
        private void Write79_SceneOrientation(string n, string ns, global::Ion.Services.Web.OnVif.Common.SceneOrientation o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.SceneOrientation)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"SceneOrientation", @"http://www.onvif.org/ver10/schema");
            // The Mode text is computed before its element is written. An undefined enum value
            // therefore throws from Write78 while the SceneOrientation start tag is already open.
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write78_SceneOrientationMode(((global::Ion.Services.Web.OnVif.Common.SceneOrientation)o).Mode));
            WriteElementString(@"Orientation", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.SceneOrientation)o).Orientation);
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps each defined SceneOrientationMode to an XML token spelled like the member, for
        /// example AUTO to AUTO. Any other numeric value, such as one cast from 5, raises an
        /// invalid-enum error that carries 5 and the enum's full type name.
        /// </summary>
        private string Write78_SceneOrientationMode(global::Ion.Services.Web.OnVif.Common.SceneOrientationMode v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Common.SceneOrientationMode.MANUAL: s = @"MANUAL"; break;
                case global::Ion.Services.Web.OnVif.Common.SceneOrientationMode.AUTO: s = @"AUTO"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.SceneOrientationMode");
            }
            return s;
        }

        /// <summary>
        /// Writes a LensDescription in this order: optional FocalLength and extra attributes, then
        /// Offset, each Projection, XFactor and extra elements.
        /// </summary>
        private void Write77_LensDescription(string n, string ns, global::Ion.Services.Web.OnVif.Common.LensDescription o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.LensDescription)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"LensDescription", @"http://www.onvif.org/ver10/schema");
            // FocalLength is written only when FocalLengthSpecified is true. When the flag is
            // false, the float value is ignored even if it is nonzero.
            if (((global::Ion.Services.Web.OnVif.Common.LensDescription)o).FocalLengthSpecified)
            {
                // XmlConvert renders floats without regard to culture, so 2.8 becomes 2.8 and
                // positive infinity becomes INF.
                WriteAttribute(@"FocalLength",@"", global::System.Xml.XmlConvert.ToString((float)((global::Ion.Services.Web.OnVif.Common.LensDescription)o).FocalLength));
            }
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.LensDescription)o).AnyAttr;
                if (a != null)
                {
                    for (int ai = 0; ai < a.Length; ai++)
                    {
                        global::System.Xml.XmlAttribute a_i = (global::System.Xml.XmlAttribute)a[ai];
                        {
                            WriteXmlAttribute(a_i, o);
                        }
                    }
                }
            }
            // Offset is written even when it carries no attributes, as long as the object is not
            // null.
            Write75_LensOffset(@"Offset", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.LensDescription)o).Offset, false, false);
            {
                // Projections repeat as sibling Projection elements, in array order, between
                // Offset and XFactor. A null entry is skipped.
                global::Ion.Services.Web.OnVif.Common.LensProjection[] a = (global::Ion.Services.Web.OnVif.Common.LensProjection[])((global::Ion.Services.Web.OnVif.Common.LensDescription)o).Projection;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        Write76_LensProjection(@"Projection", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.LensProjection)a[ia]), false, false);
                    }
                }
            }
            // XFactor has no Specified flag, so it is always written with whatever value the
            // property holds.
            WriteElementStringRaw(@"XFactor", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString((float)((global::Ion.Services.Web.OnVif.Common.LensDescription)o).XFactor));
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.LensDescription)o).Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if (a[ia] != null || a[ia] == null)
                        {
                            if (a[ia] == null) WriteElementLiteral(a[ia], "", null, false, true);
                            else WriteElementLiteral(a[ia], "", null, false, true);
                        }
                        else
                        {
                            throw CreateInvalidAnyTypeException(a[ia]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one lens projection in this order: extra attributes, then Angle and Radius
        /// always, Transmittance only when flagged, then extra elements.
        /// </summary>
        private void Write76_LensProjection(string n, string ns, global::Ion.Services.Web.OnVif.Common.LensProjection o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.LensProjection)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"LensProjection", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.LensProjection)o).AnyAttr;
                if (a != null)
                {
                    for (int ai = 0; ai < a.Length; ai++)
                    {
                        global::System.Xml.XmlAttribute a_i = (global::System.Xml.XmlAttribute)a[ai];
                        {
                            WriteXmlAttribute(a_i, o);
                        }
                    }
                }
            }
            // Angle and Radius are plain floats written raw in that order, and neither can be left
            // out.
            WriteElementStringRaw(@"Angle", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString((float)((global::Ion.Services.Web.OnVif.Common.LensProjection)o).Angle));
            WriteElementStringRaw(@"Radius", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString((float)((global::Ion.Services.Web.OnVif.Common.LensProjection)o).Radius));
            // TransmittanceSpecified decides whether the element is present. When the flag is
            // false the element is omitted, so the receiver sees no Transmittance at all rather
            // than 0.
            if (((global::Ion.Services.Web.OnVif.Common.LensProjection)o).TransmittanceSpecified)
            {
                WriteElementStringRaw(@"Transmittance", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString((float)((global::Ion.Services.Web.OnVif.Common.LensProjection)o).Transmittance));
            }
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.LensProjection)o).Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if (a[ia] != null || a[ia] == null)
                        {
                            if (a[ia] == null) WriteElementLiteral(a[ia], "", null, false, true);
                            else WriteElementLiteral(a[ia], "", null, false, true);
                        }
                        else
                        {
                            throw CreateInvalidAnyTypeException(a[ia]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a LensOffset as an element with attributes only. Each of x and y appears only
        /// when its Specified flag is set, followed by any extra attributes. With neither flag set
        /// and no extras, the result is an empty element.
        /// </summary>
        private void Write75_LensOffset(string n, string ns, global::Ion.Services.Web.OnVif.Common.LensOffset o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.LensOffset)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"LensOffset", @"http://www.onvif.org/ver10/schema");
            if (((global::Ion.Services.Web.OnVif.Common.LensOffset)o).xSpecified)
            {
                // For x of 0.5 with xSpecified true, the element gets an x attribute with the text
                // 0.5 and no namespace.
                WriteAttribute(@"x", @"", global::System.Xml.XmlConvert.ToString((float)((global::Ion.Services.Web.OnVif.Common.LensOffset)o).x));
            }
            if (((global::Ion.Services.Web.OnVif.Common.LensOffset)o).ySpecified)
            {
                WriteAttribute(@"y", @"", global::System.Xml.XmlConvert.ToString((float)((global::Ion.Services.Web.OnVif.Common.LensOffset)o).y));
            }
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.LensOffset)o).AnyAttr;
                if (a != null)
                {
                    for (int ai = 0; ai < a.Length; ai++)
                    {
                        global::System.Xml.XmlAttribute a_i = (global::System.Xml.XmlAttribute)a[ai];
                        {
                            WriteXmlAttribute(a_i, o);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes Rotate in this order: extra attributes, a Mode that is always present, an
        /// optional Degree and an optional Extension.
        /// </summary>
        private void Write74_Rotate(string n, string ns, global::Ion.Services.Web.OnVif.Common.Rotate o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Rotate)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Rotate", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.Rotate)o).AnyAttr;
                if (a != null)
                {
                    for (int ai = 0; ai < a.Length; ai++)
                    {
                        global::System.Xml.XmlAttribute a_i = (global::System.Xml.XmlAttribute)a[ai];
                        {
                            WriteXmlAttribute(a_i, o);
                        }
                    }
                }
            }
            // Mode is written on every call because it is a non-nullable enum, and an undefined
            // value makes Write72 throw.
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write72_RotateMode(((global::Ion.Services.Web.OnVif.Common.Rotate)o).Mode));
            // Degree appears only when DegreeSpecified is true. For example, Degree 90 with the
            // flag set writes 90, and with the flag clear nothing is written.
            if (((global::Ion.Services.Web.OnVif.Common.Rotate)o).DegreeSpecified)
            {
                WriteElementStringRaw(@"Degree", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString((int)((global::Ion.Services.Web.OnVif.Common.Rotate)o).Degree));
            }
            Write73_RotateExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Rotate)o).Extension, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Rotate extension, which holds only extra elements. A null or empty Any array
        /// still produces an empty Extension element, as long as the object itself is not null.
        /// </summary>
        private void Write73_RotateExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.RotateExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RotateExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"RotateExtension", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.RotateExtension)o).Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if (a[ia] != null || a[ia] == null)
                        {
                            if (a[ia] == null) WriteElementLiteral(a[ia], "", null, false, true);
                            else WriteElementLiteral(a[ia], "", null, false, true);
                        }
                        else
                        {
                            throw CreateInvalidAnyTypeException(a[ia]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps OFF, ON and AUTO to tokens spelled the same way. The strings are literals, so
        /// renaming an enum member leaves its XML text unchanged. An added member needs a new case,
        /// or this method throws for it.
        /// </summary>
        private string Write72_RotateMode(global::Ion.Services.Web.OnVif.Common.RotateMode v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Common.RotateMode.OFF: s = @"OFF"; break;
                case global::Ion.Services.Web.OnVif.Common.RotateMode.ON: s = @"ON"; break;
                case global::Ion.Services.Web.OnVif.Common.RotateMode.AUTO: s = @"AUTO"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.RotateMode");
            }
            return s;
        }

        /// <summary>
        /// Writes a rectangle as an empty element with four integer attributes, all of them always
        /// present. For x 0, y 0, width 1920 and height 1080, it writes those numbers as the x, y,
        /// width and height attributes in that order.
        /// </summary>
        private void Write71_IntRectangle(string n, string ns, global::Ion.Services.Web.OnVif.Common.IntRectangle o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.IntRectangle)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"IntRectangle", @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"x", @"", global::System.Xml.XmlConvert.ToString((int)((global::Ion.Services.Web.OnVif.Common.IntRectangle)o).x));
            WriteAttribute(@"y", @"", global::System.Xml.XmlConvert.ToString((int)((global::Ion.Services.Web.OnVif.Common.IntRectangle)o).y));
            WriteAttribute(@"width", @"", global::System.Xml.XmlConvert.ToString((int)((global::Ion.Services.Web.OnVif.Common.IntRectangle)o).width));
            WriteAttribute(@"height", @"", global::System.Xml.XmlConvert.ToString((int)((global::Ion.Services.Web.OnVif.Common.IntRectangle)o).height));
            WriteEndElement(o);
        }

        /// <summary>
        /// Overrides the abstract base member. It registers no type callbacks, because the methods
        /// above write every type this class handles.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}
