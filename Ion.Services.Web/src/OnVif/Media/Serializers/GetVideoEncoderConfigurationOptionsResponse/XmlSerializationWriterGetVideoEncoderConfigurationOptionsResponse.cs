/*
 * Turns a GetVideoEncoderConfigurationOptionsResponse object graph into ONVIF media-response XML
 * by walking it depth-first. Write16_Item is the public entry: it starts the document and hands
 * the root to Write15_Item, which writes the wrapper element and passes Options down to
 * Write14_Item. Every WriteN writer follows one shape. It drops a null value or writes a nil tag
 * for it, rejects unexpected runtime types unless an xsi:type is requested, and opens the element.
 * It then emits attributes and children in a fixed order and closes the element. The JPEG, MPEG4
 * and H264 option writers hand their "2" subclasses on to the matching subclass writer, and enum
 * arrays go through the Write9 and Write6 string mappers.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoEncoderConfigurationOptionsResponse
{
public class XmlSerializationWriterGetVideoEncoderConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationWriter
{
    /// <summary>
    /// Public entry point. It opens the XML document first, so it must run on a writer whose output
    /// has been set up by the XmlSerializer machinery. A null root does not throw: it becomes an
    /// empty GetVideoEncoderConfigurationOptionsResponse element in the media wsdl namespace.
    /// </summary>
    public void Write16_Item(object o)
    {
        WriteStartDocument();
        if (o == null)
        {
            WriteEmptyTag(@"GetVideoEncoderConfigurationOptionsResponse", @"http://www.onvif.org/ver10/media/wsdl");
            return;
        }
        // Resets the base class's record of objects currently being written. WriteStartElement(n,
        // ns, o, ...) and WriteEndElement(o) use that record to catch an object that appears
        // inside itself.
        TopLevelElement();
        // The root is passed with isNullable and needType both false. An instance of a subclass of
        // the response type therefore makes Write15_Item throw instead of being written with an
        // xsi:type.
        Write15_Item(@"GetVideoEncoderConfigurationOptionsResponse", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationOptionsResponse)o), false, false);
    }

    /// <summary>
    /// Writes the response wrapper element. The parameters follow the pattern shared by every
    /// writer here: n and ns name the element, isNullable decides whether a null value becomes a
    /// nil element, and needType adds an xsi:type attribute and skips the exact-type check.
    /// </summary>
    void Write15_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationOptionsResponse o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            // With isNullable false, which is how every call in this class passes it, a null value
            // produces no element at all.
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType)
        {
            System.Type t = o.GetType();
            // Only the exact declared type passes. A derived object fails here because this writer
            // has no branch for subclasses.
            if (t != typeof(global::Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationOptionsResponse)) throw CreateUnknownTypeException(o);
        }

        // Passing o lets the base class track the object as in progress. The matching
        // WriteEndElement(o) releases it, so the two calls must stay paired.
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
        // The Options element is qualified with the media wsdl namespace, but Write14_Item
        // qualifies everything inside it with the ver10 schema namespace.
        Write14_Item(@"Options", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfigurationOptions)o.Options), false, false);
        WriteEndElement(o);
    }

    /// <summary>
    /// Writes the encoder options. The order of the child calls fixes the element order in the
    /// output: QualityRange, JPEG, MPEG4, H264, Extension. A null child is omitted rather than
    /// written as nil.
    /// </summary>
    void Write14_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoEncoderConfigurationOptions o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType)
        {
            System.Type t = o.GetType();
            if (t != typeof(global::Ion.Services.Web.OnVif.Common.VideoEncoderConfigurationOptions)) throw CreateUnknownTypeException(o);
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"VideoEncoderConfigurationOptions", @"http://www.onvif.org/ver10/schema");
        // Attributes from AnyAttr must be written right after the start tag opens, because once a
        // child element is written no attribute can be added to this element.
        System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.AnyAttr);
        if (a != null)
        {
            for (int ia = 0; ia < a.Length; ++ia)
            {
                System.Xml.XmlAttribute child = (System.Xml.XmlAttribute)a[ia];
                WriteXmlAttribute(child, o);
            }
        }
        Write2_IntRange(@"QualityRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.QualityRange), false, false);
        // JPEG, MPEG4 and H264 may hold their "2" subclasses. Write5, Write8 and Write11 detect
        // that case and switch to the richer writer.
        Write5_JpegOptions(@"JPEG", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.JpegOptions)o.JPEG), false, false);
        Write8_Mpeg4Options(@"MPEG4", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Mpeg4Options)o.MPEG4), false, false);
        Write11_H264Options(@"H264", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.H264Options)o.H264), false, false);
        Write13_VideoEncoderOptionsExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoEncoderOptionsExtension)o.Extension), false, false);
        WriteEndElement(o);
    }

    /// <summary>
    /// Writes the extension element. The untyped Any elements go out first, so any extra elements
    /// appear before the typed JPEG, MPEG4, H264 and Extension children in the output.
    /// </summary>
    void Write13_VideoEncoderOptionsExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoEncoderOptionsExtension o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType)
        {
            System.Type t = o.GetType();
            if (t != typeof(global::Ion.Services.Web.OnVif.Common.VideoEncoderOptionsExtension)) throw CreateUnknownTypeException(o);
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"VideoEncoderOptionsExtension", @"http://www.onvif.org/ver10/schema");
        System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])o.Any);
        if (a != null)
        {
            for (int ia = 0; ia < a.Length; ++ia)
            {
                if (a[ia] != null || a[ia] == null)
                {
                    // The empty name, the null namespace and the final true argument tell
                    // WriteElementLiteral to write each XmlElement under its own name and
                    // namespace, in array order.
                    WriteElementLiteral(a[ia], "", null, false, true);
                }
                else
                {
                    throw CreateInvalidAnyTypeException(a[ia]);
                }
            }
        }
        Write4_JpegOptions2(@"JPEG", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.JpegOptions2)o.JPEG), false, false);
        Write7_Mpeg4Options2(@"MPEG4", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Mpeg4Options2)o.MPEG4), false, false);
        Write10_H264Options2(@"H264", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.H264Options2)o.H264), false, false);
        Write12_VideoEncoderOptionsExtension2(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoEncoderOptionsExtension2)o.Extension), false, false);
        WriteEndElement(o);
    }

    /// <summary>
    /// Writes the innermost extension level, which holds only the untyped Any elements and no typed
    /// children.
    /// </summary>
    void Write12_VideoEncoderOptionsExtension2(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoEncoderOptionsExtension2 o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType)
        {
            System.Type t = o.GetType();
            if (t != typeof(global::Ion.Services.Web.OnVif.Common.VideoEncoderOptionsExtension2)) throw CreateUnknownTypeException(o);
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"VideoEncoderOptionsExtension2", @"http://www.onvif.org/ver10/schema");
        System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])o.Any);
        if (a != null)
        {
            for (int ia = 0; ia < a.Length; ++ia)
            {
                if (a[ia] != null || a[ia] == null)
                {
                    WriteElementLiteral(a[ia], "", null, false, true);
                }
                else
                {
                    throw CreateInvalidAnyTypeException(a[ia]);
                }
            }
        }
        WriteEndElement(o);
    }

    /// <summary>
    /// Writes H264Options2 in this order: AnyAttr, then ResolutionsAvailable, GovLengthRange,
    /// FrameRateRange, EncodingIntervalRange, H264ProfilesSupported and BitrateRange, then the Any
    /// elements. Compared with Write11 it adds the attributes, BitrateRange and the trailing extra
    /// elements.
    /// </summary>
    void Write10_H264Options2(string n, string ns, global::Ion.Services.Web.OnVif.Common.H264Options2 o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType)
        {
            System.Type t = o.GetType();
            if (t != typeof(global::Ion.Services.Web.OnVif.Common.H264Options2)) throw CreateUnknownTypeException(o);
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"H264Options2", @"http://www.onvif.org/ver10/schema");
        System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.AnyAttr);
        if (a != null)
        {
            for (int ia = 0; ia < a.Length; ++ia)
            {
                System.Xml.XmlAttribute child = (System.Xml.XmlAttribute)a[ia];
                WriteXmlAttribute(child, o);
            }
        }
        {
            // Arrays have no wrapper element. Each entry becomes its own sibling
            // ResolutionsAvailable element, so two resolutions produce two ResolutionsAvailable
            // elements in a row.
            global::Ion.Services.Web.OnVif.Common.VideoResolution[] a0 = ((global::Ion.Services.Web.OnVif.Common.VideoResolution[])o.ResolutionsAvailable);
            if (a0 != null)
            {
                for (int ia0 = 0; ia0 < a0.Length; ++ia0)
                {
                    // Null array entries are skipped silently because isNullable is false.
                    Write3_VideoResolution(@"ResolutionsAvailable", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoResolution)a0[ia0]), false, false);
                }
            }
        }
        Write2_IntRange(@"GovLengthRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.GovLengthRange), false, false);
        Write2_IntRange(@"FrameRateRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.FrameRateRange), false, false);
        Write2_IntRange(@"EncodingIntervalRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.EncodingIntervalRange), false, false);
        {
            global::Ion.Services.Web.OnVif.Common.H264Profile[] a1 = ((global::Ion.Services.Web.OnVif.Common.H264Profile[])o.H264ProfilesSupported);
            if (a1 != null)
            {
                for (int ia1 = 0; ia1 < a1.Length; ++ia1)
                {
                    // Each profile becomes a text element. For example, H264Profile.Main is
                    // written as an H264ProfilesSupported element with the text Main, and an
                    // undefined value throws from Write9_H264Profile.
                    WriteElementString(@"H264ProfilesSupported", @"http://www.onvif.org/ver10/schema", Write9_H264Profile((global::Ion.Services.Web.OnVif.Common.H264Profile)a1[ia1]));
                }
            }
        }
        Write2_IntRange(@"BitrateRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.BitrateRange), false, false);
        System.Xml.XmlElement[] a2 = ((System.Xml.XmlElement[])o.Any);
        if (a2 != null)
        {
            for (int ia2 = 0; ia2 < a2.Length; ++ia2)
            {
                if (a2[ia2] != null || a2[ia2] == null)
                {
                    WriteElementLiteral(a2[ia2], "", null, false, true);
                }
                else
                {
                    throw CreateInvalidAnyTypeException(a2[ia2]);
                }
            }
        }
        WriteEndElement(o);
    }

    /// <summary>
    /// Writes Min then Max as invariant integer text. For example, Min 1 and Max 100 give a Min
    /// element with text 1 and a Max element with text 100. Raw writing is used because the text
    /// holds only digits and a possible minus sign, and the code does not check that Min is at most
    /// Max.
    /// </summary>
    void Write2_IntRange(string n, string ns, global::Ion.Services.Web.OnVif.Common.IntRange o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType)
        {
            System.Type t = o.GetType();
            if (t != typeof(global::Ion.Services.Web.OnVif.Common.IntRange)) throw CreateUnknownTypeException(o);
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"IntRange", @"http://www.onvif.org/ver10/schema");
        WriteElementStringRaw(@"Min", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)o.Min)));
        WriteElementStringRaw(@"Max", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)o.Max)));
        WriteEndElement(o);
    }

    /// <summary>
    /// Maps the four named H264Profile members to their schema text. Any other value, such as an
    /// integer cast to H264Profile, throws an invalid-enum exception that names the number and the
    /// enum type.
    /// </summary>
    string Write9_H264Profile(global::Ion.Services.Web.OnVif.Common.H264Profile v)
    {
        string s = null;
        switch (v)
        {
            case global::Ion.Services.Web.OnVif.Common.H264Profile.Baseline:
                s = @"Baseline";
                break;
            case global::Ion.Services.Web.OnVif.Common.H264Profile.Main:
                s = @"Main";
                break;
            case global::Ion.Services.Web.OnVif.Common.H264Profile.Extended:
                s = @"Extended";
                break;
            case global::Ion.Services.Web.OnVif.Common.H264Profile.High:
                s = @"High";
                break;
            default:
                throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.H264Profile");
        }
        return s;
    }

    /// <summary>
    /// Writes Width then Height as invariant integer text. For example, 1920 by 1080 gives a Width
    /// element with text 1920 and a Height element with text 1080.
    /// </summary>
    void Write3_VideoResolution(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoResolution o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType)
        {
            System.Type t = o.GetType();
            if (t != typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution)) throw CreateUnknownTypeException(o);
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"VideoResolution", @"http://www.onvif.org/ver10/schema");
        WriteElementStringRaw(@"Width", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)o.Width)));
        WriteElementStringRaw(@"Height", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)o.Height)));
        WriteEndElement(o);
    }

    /// <summary>
    /// Writes Mpeg4Options2 in the same order as the H264Options2 writer, with
    /// Mpeg4ProfilesSupported in place of the H264 profile list.
    /// </summary>
    void Write7_Mpeg4Options2(string n, string ns, global::Ion.Services.Web.OnVif.Common.Mpeg4Options2 o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType)
        {
            System.Type t = o.GetType();
            if (t != typeof(global::Ion.Services.Web.OnVif.Common.Mpeg4Options2)) throw CreateUnknownTypeException(o);
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"Mpeg4Options2", @"http://www.onvif.org/ver10/schema");
        System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.AnyAttr);
        if (a != null)
        {
            for (int ia = 0; ia < a.Length; ++ia)
            {
                System.Xml.XmlAttribute child = (System.Xml.XmlAttribute)a[ia];
                WriteXmlAttribute(child, o);
            }
        }
        {
            global::Ion.Services.Web.OnVif.Common.VideoResolution[] a0 = ((global::Ion.Services.Web.OnVif.Common.VideoResolution[])o.ResolutionsAvailable);
            if (a0 != null)
            {
                for (int ia0 = 0; ia0 < a0.Length; ++ia0)
                {
                    Write3_VideoResolution(@"ResolutionsAvailable", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoResolution)a0[ia0]), false, false);
                }
            }
        }
        Write2_IntRange(@"GovLengthRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.GovLengthRange), false, false);
        Write2_IntRange(@"FrameRateRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.FrameRateRange), false, false);
        Write2_IntRange(@"EncodingIntervalRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.EncodingIntervalRange), false, false);
        {
            global::Ion.Services.Web.OnVif.Common.Mpeg4Profile[] a1 = ((global::Ion.Services.Web.OnVif.Common.Mpeg4Profile[])o.Mpeg4ProfilesSupported);
            if (a1 != null)
            {
                for (int ia1 = 0; ia1 < a1.Length; ++ia1)
                {
                    WriteElementString(@"Mpeg4ProfilesSupported", @"http://www.onvif.org/ver10/schema", Write6_Mpeg4Profile((global::Ion.Services.Web.OnVif.Common.Mpeg4Profile)a1[ia1]));
                }
            }
        }
        Write2_IntRange(@"BitrateRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.BitrateRange), false, false);
        System.Xml.XmlElement[] a2 = ((System.Xml.XmlElement[])o.Any);
        if (a2 != null)
        {
            for (int ia2 = 0; ia2 < a2.Length; ++ia2)
            {
                if (a2[ia2] != null || a2[ia2] == null)
                {
                    WriteElementLiteral(a2[ia2], "", null, false, true);
                }
                else
                {
                    throw CreateInvalidAnyTypeException(a2[ia2]);
                }
            }
        }
        WriteEndElement(o);
    }

    /// <summary>
    /// Only SP and ASP are mapped; any other value throws with its numeric value and the enum type
    /// name.
    /// </summary>
    string Write6_Mpeg4Profile(global::Ion.Services.Web.OnVif.Common.Mpeg4Profile v)
    {
        string s = null;
        switch (v)
        {
            case global::Ion.Services.Web.OnVif.Common.Mpeg4Profile.SP:
                s = @"SP";
                break;
            case global::Ion.Services.Web.OnVif.Common.Mpeg4Profile.ASP:
                s = @"ASP";
                break;
            default:
                throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.Mpeg4Profile");
        }
        return s;
    }

    /// <summary>
    /// Writes JpegOptions2. It has no GovLengthRange and no profile list, but it adds BitrateRange,
    /// the attributes and the trailing Any elements to the JpegOptions content.
    /// </summary>
    void Write4_JpegOptions2(string n, string ns, global::Ion.Services.Web.OnVif.Common.JpegOptions2 o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType)
        {
            System.Type t = o.GetType();
            if (t != typeof(global::Ion.Services.Web.OnVif.Common.JpegOptions2)) throw CreateUnknownTypeException(o);
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"JpegOptions2", @"http://www.onvif.org/ver10/schema");
        System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.AnyAttr);
        if (a != null)
        {
            for (int ia = 0; ia < a.Length; ++ia)
            {
                System.Xml.XmlAttribute child = (System.Xml.XmlAttribute)a[ia];
                WriteXmlAttribute(child, o);
            }
        }
        {
            global::Ion.Services.Web.OnVif.Common.VideoResolution[] a0 = ((global::Ion.Services.Web.OnVif.Common.VideoResolution[])o.ResolutionsAvailable);
            if (a0 != null)
            {
                for (int ia0 = 0; ia0 < a0.Length; ++ia0)
                {
                    Write3_VideoResolution(@"ResolutionsAvailable", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoResolution)a0[ia0]), false, false);
                }
            }
        }
        Write2_IntRange(@"FrameRateRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.FrameRateRange), false, false);
        Write2_IntRange(@"EncodingIntervalRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.EncodingIntervalRange), false, false);
        Write2_IntRange(@"BitrateRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.BitrateRange), false, false);
        System.Xml.XmlElement[] a1 = ((System.Xml.XmlElement[])o.Any);
        if (a1 != null)
        {
            for (int ia1 = 0; ia1 < a1.Length; ++ia1)
            {
                if (a1[ia1] != null || a1[ia1] == null)
                {
                    WriteElementLiteral(a1[ia1], "", null, false, true);
                }
                else
                {
                    throw CreateInvalidAnyTypeException(a1[ia1]);
                }
            }
        }
        WriteEndElement(o);
    }

    /// <summary>
    /// Writes the element declared as H264Options. An H264Options2 instance goes to
    /// Write10_H264Options2 with needType true, so the output carries xsi:type H264Options2 and a
    /// reader can restore the subclass. Any other subclass throws.
    /// </summary>
    void Write11_H264Options(string n, string ns, global::Ion.Services.Web.OnVif.Common.H264Options o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType)
        {
            System.Type t = o.GetType();
            if (t != typeof(global::Ion.Services.Web.OnVif.Common.H264Options))
            {
                if (t == typeof(global::Ion.Services.Web.OnVif.Common.H264Options2))
                {
                    // isNullable is passed through unchanged. needType is forced to true so that
                    // the subclass writer skips its own exact-type check and emits the type
                    // attribute.
                    Write10_H264Options2(n, ns, (global::Ion.Services.Web.OnVif.Common.H264Options2)o, isNullable, true);
                    return;
                }
                else
                    throw CreateUnknownTypeException(o);
            }
        }

        // The base type has no AnyAttr, BitrateRange or Any content, so it stops after the profile
        // list.
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"H264Options", @"http://www.onvif.org/ver10/schema");
        {
            global::Ion.Services.Web.OnVif.Common.VideoResolution[] a = ((global::Ion.Services.Web.OnVif.Common.VideoResolution[])o.ResolutionsAvailable);
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ++ia)
                {
                    Write3_VideoResolution(@"ResolutionsAvailable", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoResolution)a[ia]), false, false);
                }
            }
        }
        Write2_IntRange(@"GovLengthRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.GovLengthRange), false, false);
        Write2_IntRange(@"FrameRateRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.FrameRateRange), false, false);
        Write2_IntRange(@"EncodingIntervalRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.EncodingIntervalRange), false, false);
        {
            global::Ion.Services.Web.OnVif.Common.H264Profile[] a0 = ((global::Ion.Services.Web.OnVif.Common.H264Profile[])o.H264ProfilesSupported);
            if (a0 != null)
            {
                for (int ia0 = 0; ia0 < a0.Length; ++ia0)
                {
                    WriteElementString(@"H264ProfilesSupported", @"http://www.onvif.org/ver10/schema", Write9_H264Profile((global::Ion.Services.Web.OnVif.Common.H264Profile)a0[ia0]));
                }
            }
        }
        WriteEndElement(o);
    }

    /// <summary>
    /// Works like Write11_H264Options but for MPEG-4. An Mpeg4Options2 instance is redirected with
    /// an xsi:type, and the profiles are mapped through Write6_Mpeg4Profile.
    /// </summary>
    void Write8_Mpeg4Options(string n, string ns, global::Ion.Services.Web.OnVif.Common.Mpeg4Options o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType)
        {
            System.Type t = o.GetType();
            if (t != typeof(global::Ion.Services.Web.OnVif.Common.Mpeg4Options))
            {
                if (t == typeof(global::Ion.Services.Web.OnVif.Common.Mpeg4Options2))
                {
                    Write7_Mpeg4Options2(n, ns, (global::Ion.Services.Web.OnVif.Common.Mpeg4Options2)o, isNullable, true);
                    return;
                }
                else
                    throw CreateUnknownTypeException(o);
            }
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"Mpeg4Options", @"http://www.onvif.org/ver10/schema");
        {
            global::Ion.Services.Web.OnVif.Common.VideoResolution[] a = ((global::Ion.Services.Web.OnVif.Common.VideoResolution[])o.ResolutionsAvailable);
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ++ia)
                {
                    Write3_VideoResolution(@"ResolutionsAvailable", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoResolution)a[ia]), false, false);
                }
            }
        }
        Write2_IntRange(@"GovLengthRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.GovLengthRange), false, false);
        Write2_IntRange(@"FrameRateRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.FrameRateRange), false, false);
        Write2_IntRange(@"EncodingIntervalRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.EncodingIntervalRange), false, false);
        {
            global::Ion.Services.Web.OnVif.Common.Mpeg4Profile[] a0 = ((global::Ion.Services.Web.OnVif.Common.Mpeg4Profile[])o.Mpeg4ProfilesSupported);
            if (a0 != null)
            {
                for (int ia0 = 0; ia0 < a0.Length; ++ia0)
                {
                    WriteElementString(@"Mpeg4ProfilesSupported", @"http://www.onvif.org/ver10/schema", Write6_Mpeg4Profile((global::Ion.Services.Web.OnVif.Common.Mpeg4Profile)a0[ia0]));
                }
            }
        }
        WriteEndElement(o);
    }

    /// <summary>
    /// Works like the other base option writers, with a JpegOptions2 instance redirected. The base
    /// content is only ResolutionsAvailable, FrameRateRange and EncodingIntervalRange.
    /// </summary>
    void Write5_JpegOptions(string n, string ns, global::Ion.Services.Web.OnVif.Common.JpegOptions o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType)
        {
            System.Type t = o.GetType();
            if (t != typeof(global::Ion.Services.Web.OnVif.Common.JpegOptions))
            {
                if (t == typeof(global::Ion.Services.Web.OnVif.Common.JpegOptions2))
                {
                    Write4_JpegOptions2(n, ns, (global::Ion.Services.Web.OnVif.Common.JpegOptions2)o, isNullable, true);
                    return;
                }
                else
                    throw CreateUnknownTypeException(o);
            }
        }

        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"JpegOptions", @"http://www.onvif.org/ver10/schema");
        {
            global::Ion.Services.Web.OnVif.Common.VideoResolution[] a = ((global::Ion.Services.Web.OnVif.Common.VideoResolution[])o.ResolutionsAvailable);
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ++ia)
                {
                    Write3_VideoResolution(@"ResolutionsAvailable", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoResolution)a[ia]), false, false);
                }
            }
        }
        Write2_IntRange(@"FrameRateRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.FrameRateRange), false, false);
        Write2_IntRange(@"EncodingIntervalRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)o.EncodingIntervalRange), false, false);
        WriteEndElement(o);
    }

    /// <summary>
    /// Required override of the base class hook. No callbacks are registered because every type is
    /// written by the explicit methods above.
    /// </summary>
    protected override void InitCallbacks()
    {
    }
}
}
