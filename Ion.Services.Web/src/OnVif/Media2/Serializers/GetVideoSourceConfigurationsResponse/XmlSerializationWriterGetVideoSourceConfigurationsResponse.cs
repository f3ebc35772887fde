/*
 * Turns a media-service GetVideoSourceConfigurationsResponse object graph into XML, writing
 * through the XmlWriter and helpers inherited from XmlSerializationWriter. Write84_Item is the
 * public entry point. It opens the document and passes the root to Write83_Item, which writes one
 * Configurations element per video source configuration. Each configuration then descends through
 * its bounds rectangle and a two-level extension chain of rotation, lens descriptions and scene
 * orientation. Every element writer follows the same order: null check, exact-type check, start
 * tag, attributes, child elements in a fixed sequence, end tag. Two enum helpers turn mode values
 * into fixed strings and throw on any other value.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;
using Ion.Services.Web.OnVif.Media2;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoSourceConfigurationsResponse {



/// <summary>
/// Declares no fields of its own, so all output state lives in the inherited writer, and the
/// methods below append to it strictly in the order they are called.
/// </summary>
public class XmlSerializationWriterGetVideoSourceConfigurationsResponse : System.Xml.Serialization.XmlSerializationWriter {

    /// <summary>
    /// Writes a whole document: the root element is in the media WSDL namespace, and its nested
    /// configuration content uses the common schema namespace.
    /// </summary>
    public void Write84_Item(object o) {
        WriteStartDocument();

        // A null root still yields an empty root element rather than no output, so the document
        // always has exactly one top-level element.
        if (o == null) {
            WriteEmptyTag(@"GetVideoSourceConfigurationsResponse", @"http://www.onvif.org/ver20/media/wsdl");
            return;
        }

        TopLevelElement();
        // The cast throws InvalidCastException if the caller passes any object that is not a
        // GetVideoSourceConfigurationsResponse or one of its subclasses.
        Write83_Item(@"GetVideoSourceConfigurationsResponse", @"http://www.onvif.org/ver20/media/wsdl", ((Ion.Services.Web.OnVif.Media2.GetVideoSourceConfigurationsResponse)o), false, false);
    }

    /// <summary>
    /// The element writers all take the element name, its namespace, the object, and two flags.
    /// isNullable chooses between an xsi:nil element and no output for null. needType controls
    /// whether an xsi:type attribute is written.
    /// </summary>
    void Write83_Item(string n, string ns, Ion.Services.Web.OnVif.Media2.GetVideoSourceConfigurationsResponse o, bool isNullable, bool needType) {
        // Every call in this class passes isNullable as false, so a null member produces no
        // element at all and is simply left out of the XML.
        if ((object)o == null) {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        // needType is false in every call here, so this exact-type comparison always runs, and an
        // instance of a derived class throws instead of being written.
        if (!needType) {
            System.Type t = o.GetType();
            if (!(t == typeof(Ion.Services.Web.OnVif.Media2.GetVideoSourceConfigurationsResponse))) {
                throw CreateUnknownTypeException(o);
            }
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/media/wsdl");
        {
            // Each array entry becomes a sibling Configurations element. For example, three
            // configurations give three consecutive Configurations children, while a null or empty
            // array leaves the root element with no children.
            OnVif.Common.VideoSourceConfiguration[] a = (OnVif.Common.VideoSourceConfiguration[])o.Configurations;
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    {
                        Write82_VideoSourceConfiguration(@"Configurations", @"http://www.onvif.org/ver20/media/wsdl", ((OnVif.Common.VideoSourceConfiguration)a[ia]), false, false);
                    }
                }
            }
        }
        WriteEndElement(o);
    }

    /// <summary>
    /// Writes the token attribute and any extra attributes first. It then writes Name, UseCount,
    /// SourceToken, Bounds, any wildcard elements and Extension, always in that sequence.
    /// </summary>
    void Write82_VideoSourceConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.VideoSourceConfiguration o, bool isNullable, bool needType) {
        if ((object)o == null) {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType) {
            System.Type t = o.GetType();
            if (!(t == typeof(VideoSourceConfiguration))) {
                throw CreateUnknownTypeException(o);
            }
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"VideoSourceConfiguration", @"http://www.onvif.org/ver10/schema");
        // Attributes have to be written while the start tag is still open, before any child
        // element. Moving an attribute write below the first child element would make the
        // XmlWriter reject it.
        WriteAttribute(@"token", @"", ((string)o.token));
        {
            // Extra attributes carried in AnyAttr are copied onto the element after token, in
            // array order.
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    System.Xml.XmlAttribute xmlAttribute = (System.Xml.XmlAttribute)a[ia];
                    WriteXmlAttribute(xmlAttribute, o);
                }
            }
        }
        {
            // The order of these calls fixes the order of child elements in the output. Reordering
            // them produces XML whose sequence no longer follows the schema.
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((string)o.Name));
            // UseCount is a plain int with no Specified flag, so it is always written. A count of
            // 0 still produces a UseCount element holding "0".
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.UseCount));
            WriteElementString(@"SourceToken", @"http://www.onvif.org/ver10/schema", ((string)o.SourceToken));
        }
        // Bounds is nested after the three simple children. If Bounds is null, the element is
        // omitted because isNullable is false.
        Write71_IntRectangle(@"Bounds", @"http://www.onvif.org/ver10/schema", ((OnVif.Common.IntRectangle)o.Bounds), false, false);
        {
            // Wildcard child elements held in Any are copied verbatim, in array order, between
            // Bounds and Extension.
            System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    if ((object)(a[ia]) != null || a[ia] == null) {
                        WriteElementLiteral(((System.Xml.XmlNode)a[ia]), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
        }
        // The Extension chain goes deeper here: this extension holds Rotate, and then its own
        // nested Extension with lens and orientation data.
        Write81_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((OnVif.Common.VideoSourceConfigurationExtension)o.Extension), false, false);
        WriteEndElement(o);
    }

    /// <summary>
    /// Writes Rotate before the nested second-level Extension. Either one is skipped when null.
    /// </summary>
    void Write81_Item(string n, string ns, Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension o, bool isNullable, bool needType) {
        if ((object)o == null) {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType) {
            System.Type t = o.GetType();
            if (!(t == typeof(VideoSourceConfigurationExtension))) {
                throw CreateUnknownTypeException(o);
            }
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"VideoSourceConfigurationExtension", @"http://www.onvif.org/ver10/schema");
        Write74_Rotate(@"Rotate", @"http://www.onvif.org/ver10/schema", ((OnVif.Common.Rotate)o.Rotate), false, false);
        Write80_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((OnVif.Common.VideoSourceConfigurationExtension2)o.Extension), false, false);
        WriteEndElement(o);
    }

    /// <summary>
    /// Writes every lens description, then the scene orientation, then any wildcard elements. This
    /// is the innermost level of the configuration extension chain.
    /// </summary>
    void Write80_Item(string n, string ns, Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2 o, bool isNullable, bool needType) {
        if ((object)o == null) {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType) {
            System.Type t = o.GetType();
            if (!(t == typeof(VideoSourceConfigurationExtension2))) {
                throw CreateUnknownTypeException(o);
            }
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"VideoSourceConfigurationExtension2", @"http://www.onvif.org/ver10/schema");
        {
            // One LensDescription element is written per entry, in array order. A null array
            // writes none.
            OnVif.Common.LensDescription[] a = (OnVif.Common.LensDescription[])o.LensDescription;
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    {
                        Write77_LensDescription(@"LensDescription", @"http://www.onvif.org/ver10/schema", ((OnVif.Common.LensDescription)a[ia]), false, false);
                    }
                }
            }
        }
        Write79_SceneOrientation(@"SceneOrientation", @"http://www.onvif.org/ver10/schema", ((OnVif.Common.SceneOrientation)o.SceneOrientation), false, false);
        {
            System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    if ((object)(a[ia]) != null || a[ia] == null) {
                        WriteElementLiteral(((System.Xml.XmlNode)a[ia]), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
        }
        WriteEndElement(o);
    }

    void Write79_SceneOrientation(string n, string ns, Ion.Services.Web.OnVif.Common.SceneOrientation o, bool isNullable, bool needType) {
        if ((object)o == null) {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType) {
            System.Type t = o.GetType();
            if (!(t == typeof(SceneOrientation))) {
                throw CreateUnknownTypeException(o);
            }
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"SceneOrientation", @"http://www.onvif.org/ver10/schema");
        {
            // The mode is turned into text before WriteElementString runs, so an invalid mode
            // throws after the SceneOrientation start tag is already written, leaving the output
            // unfinished.
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write78_SceneOrientationMode(o.Mode));
            WriteElementString(@"Orientation", @"http://www.onvif.org/ver10/schema", ((string)o.Orientation));
        }
        WriteEndElement(o);
    }

    /// <summary>
    /// Maps each defined mode to its exact XML text. For example, SceneOrientationMode.AUTO becomes
    /// "AUTO".
    /// </summary>
    string Write78_SceneOrientationMode(Ion.Services.Web.OnVif.Common.SceneOrientationMode v) {
        string s = null;
        switch (v) {
            case Ion.Services.Web.OnVif.Common.SceneOrientationMode.MANUAL: s = @"MANUAL"; break;
            case Ion.Services.Web.OnVif.Common.SceneOrientationMode.AUTO: s = @"AUTO"; break;
            // An undefined value, such as a mode cast from 5, throws with "5" and the enum's full
            // type name. Invariant culture keeps the number's formatting independent of the
            // current locale.
            default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.SceneOrientationMode");
        }
        return s;
    }

    /// <summary>
    /// Writes the optional FocalLength attribute and any extra attributes. It then writes Offset,
    /// each Projection, XFactor and wildcard elements, in that order.
    /// </summary>
    void Write77_LensDescription(string n, string ns, Ion.Services.Web.OnVif.Common.LensDescription o, bool isNullable, bool needType) {
        if ((object)o == null) {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType) {
            System.Type t = o.GetType();
            if (!(t == typeof(LensDescription))) {
                throw CreateUnknownTypeException(o);
            }
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"LensDescription", @"http://www.onvif.org/ver10/schema");
        // FocalLength is written only when FocalLengthSpecified is true. With the flag false, the
        // attribute is left out even if FocalLength holds a nonzero value.
        if (((bool)o.FocalLengthSpecified)) {
            // XmlConvert uses XML Schema float formatting, independent of culture, so 4.5f becomes
            // "4.5" with a dot on every locale.
            WriteAttribute(@"FocalLength", @"", System.Xml.XmlConvert.ToString((float)o.FocalLength));
        }
        {
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    System.Xml.XmlAttribute xmlAttribute = (System.Xml.XmlAttribute)a[ia];
                    WriteXmlAttribute(xmlAttribute, o);
                }
            }
        }
        Write75_LensOffset(@"Offset", @"http://www.onvif.org/ver10/schema", ((OnVif.Common.LensOffset)o.Offset), false, false);
        {
            OnVif.Common.LensProjection[] a = (OnVif.Common.LensProjection[])o.Projection;
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    {
                        // Each projection becomes its own Projection element after Offset, in
                        // array order.
                        Write76_LensProjection(@"Projection", @"http://www.onvif.org/ver10/schema", ((OnVif.Common.LensProjection)a[ia]), false, false);
                    }
                }
            }
        }
        // XFactor has no Specified flag, so it is always written, even when it is 0.
        WriteElementStringRaw(@"XFactor", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.XFactor));
        {
            System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    if ((object)(a[ia]) != null || a[ia] == null) {
                        WriteElementLiteral(((System.Xml.XmlNode)a[ia]), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
        }
        WriteEndElement(o);
    }

    /// <summary>
    /// Angle and Radius are always written. Transmittance is written only when flagged, and any
    /// wildcard elements follow after it.
    /// </summary>
    void Write76_LensProjection(string n, string ns, Ion.Services.Web.OnVif.Common.LensProjection o, bool isNullable, bool needType) {
        if ((object)o == null) {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType) {
            System.Type t = o.GetType();
            if (!(t == typeof(LensProjection))) {
                throw CreateUnknownTypeException(o);
            }
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"LensProjection", @"http://www.onvif.org/ver10/schema");
        {
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    System.Xml.XmlAttribute xmlAttribute = (System.Xml.XmlAttribute)a[ia];
                    WriteXmlAttribute(xmlAttribute, o);
                }
            }
        }
        {
            WriteElementStringRaw(@"Angle", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.Angle));
            WriteElementStringRaw(@"Radius", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.Radius));
            // Transmittance is written only when TransmittanceSpecified is true, which lets a
            // projection leave the value out entirely.
            if (((bool)o.TransmittanceSpecified)) {
                WriteElementStringRaw(@"Transmittance", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.Transmittance));
            }
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        if ((object)(a[ia]) != null || a[ia] == null) {
                            WriteElementLiteral(((System.Xml.XmlNode)a[ia]), "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a[ia]);
                        }
                    }
                }
            }
        }
        WriteEndElement(o);
    }

    /// <summary>
    /// A lens offset has attributes only and no child elements. When neither coordinate is flagged
    /// and AnyAttr is null, the result is an empty Offset element.
    /// </summary>
    void Write75_LensOffset(string n, string ns, Ion.Services.Web.OnVif.Common.LensOffset o, bool isNullable, bool needType) {
        if ((object)o == null) {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType) {
            System.Type t = o.GetType();
            if (!(t == typeof(LensOffset))) {
                throw CreateUnknownTypeException(o);
            }
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"LensOffset", @"http://www.onvif.org/ver10/schema");
        // The x and y attributes are gated separately. With xSpecified true and ySpecified false,
        // only x appears.
        if (((bool)o.xSpecified)) {
            WriteAttribute(@"x", @"", System.Xml.XmlConvert.ToString((float)o.x));
        }
        if (((bool)o.ySpecified)) {
            WriteAttribute(@"y", @"", System.Xml.XmlConvert.ToString((float)o.y));
        }
        {
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    System.Xml.XmlAttribute xmlAttribute = (System.Xml.XmlAttribute)a[ia];
                    WriteXmlAttribute(xmlAttribute, o);
                }
            }
        }
        WriteEndElement(o);
    }

    /// <summary>
    /// Writes any extra attributes, then Mode, then the optional Degree, then the nested Extension.
    /// </summary>
    void Write74_Rotate(string n, string ns, Ion.Services.Web.OnVif.Common.Rotate o, bool isNullable, bool needType) {
        if ((object)o == null) {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType) {
            System.Type t = o.GetType();
            if (!(t == typeof(Rotate))) {
                throw CreateUnknownTypeException(o);
            }
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"Rotate", @"http://www.onvif.org/ver10/schema");
        {
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    System.Xml.XmlAttribute xmlAttribute = (System.Xml.XmlAttribute)a[ia];
                    WriteXmlAttribute(xmlAttribute, o);
                }
            }
        }
        {
            // Mode is always written through the enum helper. Degree appears only when
            // DegreeSpecified is true.
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write72_RotateMode(o.Mode));
            if (((bool)o.DegreeSpecified)) {
                WriteElementStringRaw(@"Degree", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.Degree));
            }
        }
        Write73_RotateExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((OnVif.Common.RotateExtension)o.Extension), false, false);
        WriteEndElement(o);
    }

    /// <summary>
    /// A rotate extension holds nothing but wildcard elements, so a non-null extension with a null
    /// Any array writes an empty Extension element.
    /// </summary>
    void Write73_RotateExtension(string n, string ns, Ion.Services.Web.OnVif.Common.RotateExtension o, bool isNullable, bool needType) {
        if ((object)o == null) {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType) {
            System.Type t = o.GetType();
            if (!(t == typeof(RotateExtension))) {
                throw CreateUnknownTypeException(o);
            }
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"RotateExtension", @"http://www.onvif.org/ver10/schema");
        {
            System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    if ((object)(a[ia]) != null || a[ia] == null) {
                        WriteElementLiteral(((System.Xml.XmlNode)a[ia]), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
        }
        WriteEndElement(o);
    }

    /// <summary>
    /// Maps OFF, ON and AUTO to their exact XML text. Any other numeric value throws, naming that
    /// value and the enum type.
    /// </summary>
    string Write72_RotateMode(Ion.Services.Web.OnVif.Common.RotateMode v) {
        string s = null;
        switch (v) {
            case Ion.Services.Web.OnVif.Common.RotateMode.OFF: s = @"OFF"; break;
            case Ion.Services.Web.OnVif.Common.RotateMode.ON: s = @"ON"; break;
            case Ion.Services.Web.OnVif.Common.RotateMode.AUTO: s = @"AUTO"; break;
            default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.RotateMode");
        }
        return s;
    }

    /// <summary>
    /// The rectangle is written entirely as attributes, with no child elements.
    /// </summary>
    void Write71_IntRectangle(string n, string ns, Ion.Services.Web.OnVif.Common.IntRectangle o, bool isNullable, bool needType) {
        if ((object)o == null) {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType) {
            System.Type t = o.GetType();
            if (!(t == typeof(IntRectangle))) {
                throw CreateUnknownTypeException(o);
            }
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"IntRectangle", @"http://www.onvif.org/ver10/schema");
        // All four coordinates are plain ints written without any Specified check. For example, a
        // 640 by 480 rectangle at the origin gives x="0" y="0" width="640" height="480".
        WriteAttribute(@"x", @"", System.Xml.XmlConvert.ToString((int)o.x));
        WriteAttribute(@"y", @"", System.Xml.XmlConvert.ToString((int)o.y));
        WriteAttribute(@"width", @"", System.Xml.XmlConvert.ToString((int)o.width));
        WriteAttribute(@"height", @"", System.Xml.XmlConvert.ToString((int)o.height));
        WriteEndElement(o);
    }

    /// <summary>
    /// The base class declares this method abstract. Leaving the body empty means no callbacks are
    /// registered for this writer.
    /// </summary>
    protected override void InitCallbacks() {
    }
}
}
