/*
 * Serializes a GetCompatibleVideoSourceConfigurationsResponse object to XML in the ONVIF media
 * namespace, building on the XmlSerializationWriter base class. Write75_Item is the entry point:
 * it starts the document and hands the root to Write74_Item, which writes one Configurations
 * element per array entry through Write73_VideoSourceConfiguration. That method writes Bounds
 * through Write67_IntRectangle and Extension through Write72_Item, which in turn writes Rotate
 * (Write70_Rotate, Write69_RotateExtension, Write68_RotateMode) and its own nested extension
 * (Write71_Item). Every element writer follows the same pattern: a null object writes nothing
 * unless isNullable, an object of a derived type throws unless needType, and needType adds an
 * xsi:type attribute. Every call in this file passes false for both flags.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleVideoSourceConfigurationsResponse {
    using System.Xml.Serialization;
    using Ion.Services.Web.OnVif.Media;
    using Ion.Services.Web.OnVif.Common;

    public class XmlSerializationWriterGetCompatibleVideoSourceConfigurationsResponse : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// Public entry point; the object is cast to the response type, so passing any other type
        /// fails at that cast.
        /// </summary>
        public void Write75_Item(object o) {
            WriteStartDocument();
            // A null root still produces a document, holding only an empty response element.
            if ((object)o == null) {
                WriteEmptyTag(@"GetCompatibleVideoSourceConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            TopLevelElement();
            this.Write74_Item(@"GetCompatibleVideoSourceConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.GetCompatibleVideoSourceConfigurationsResponse)(o)), false, false);
        }

        void Write74_Item(string n, string ns, Ion.Services.Web.OnVif.Media.GetCompatibleVideoSourceConfigurationsResponse o, bool isNullable, bool needType) {
            if ((object)(o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Media.GetCompatibleVideoSourceConfigurationsResponse))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            // Each array item becomes a sibling Configurations element directly inside the
            // response, with no wrapper element, and a null array writes no children at all.
            Ion.Services.Web.OnVif.Common.VideoSourceConfiguration[] a16 = ((Ion.Services.Web.OnVif.Common.VideoSourceConfiguration[])o.Configurations);
            if (a16 != null) {
                for (int ia = 0; ia < a16.Length; ia++) {
                    // Because isNullable is false here, a null array entry is skipped rather than
                    // written as an xsi:nil element.
                    Write73_VideoSourceConfiguration(@"Configurations", @"http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)a16[ia]), false, false);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes all attributes first (token, then AnyAttr) and only then the child elements in
        /// the order Name, UseCount, SourceToken, Bounds, Any, Extension. Attributes must come
        /// before any child content has been started on the element.
        /// </summary>
        void Write73_VideoSourceConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.VideoSourceConfiguration o, bool isNullable, bool needType) {
            if ((object)(o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.VideoSourceConfiguration))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"VideoSourceConfiguration", @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"token", @"", ((string)o.@token));
            // Extra attributes held in AnyAttr are copied onto the element as they are, after
            // token.
            System.Xml.XmlAttribute[] a17 = ((System.Xml.XmlAttribute[])o.AnyAttr);
            if (a17 != null) {
                for (int ib = 0; ib < a17.Length; ib++) {
                    System.Xml.XmlAttribute ia = ((System.Xml.XmlAttribute)a17[ib]);
                    WriteXmlAttribute(ia, o);
                }
            }
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((string)o.@Name));
            // UseCount is always written, even when it is 0, and is formatted with XmlConvert so
            // the text is culture-invariant, for example 3 becomes "3".
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.@UseCount))));
            WriteElementString(@"SourceToken", @"http://www.onvif.org/ver10/schema", ((string)o.@SourceToken));
            Write67_IntRectangle(@"Bounds", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.IntRectangle)o.@Bounds), false, false);
            System.Xml.XmlElement[] a21 = ((System.Xml.XmlElement[])o.Any);
            if (a21 != null) {
                for (int ic = 0; ic < a21.Length; ic++) {
                    // Entries that are null or XmlElement are written verbatim as child nodes; any
                    // other node type raises CreateInvalidAnyTypeException.
                    if ((a21[ic] == null || a21[ic] is System.Xml.XmlElement)) {
                        WriteElementLiteral(((System.Xml.XmlNode)a21[ic]), @"", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(a21[ic]);
                }
            }
            // Extension is written last, after the open-content elements from Any.
            Write72_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes Rotate before the nested Extension, so the nested extension always follows
        /// rotation data in the output.
        /// </summary>
        void Write72_Item(string n, string ns, Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension o, bool isNullable, bool needType) {
            if ((object)(o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"VideoSourceConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            Write70_Rotate(@"Rotate", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Rotate)o.@Rotate), false, false);
            Write71_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2)o.@Extension), false, false);
            WriteEndElement(o);
        }

        void Write71_Item(string n, string ns, Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2 o, bool isNullable, bool needType) {
            if ((object)(o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"VideoSourceConfigurationExtension2", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a21 = ((System.Xml.XmlElement[])o.Any);
            if (a21 != null) {
                for (int ia = 0; ia < a21.Length; ia++) {
                    if ((a21[ia] == null || a21[ia] is System.Xml.XmlElement)) {
                        WriteElementLiteral(((System.Xml.XmlNode)a21[ia]), @"", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(a21[ia]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes AnyAttr attributes, then Mode (always present), then Degree only when it is
        /// flagged as specified, then the rotate extension.
        /// </summary>
        void Write70_Rotate(string n, string ns, Ion.Services.Web.OnVif.Common.Rotate o, bool isNullable, bool needType) {
            if ((object)(o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.Rotate))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Rotate", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a17 = ((System.Xml.XmlAttribute[])o.AnyAttr);
            if (a17 != null) {
                for (int ia = 0; ia < a17.Length; ia++) {
                    System.Xml.XmlAttribute ib = ((System.Xml.XmlAttribute)a17[ia]);
                    WriteXmlAttribute(ib, o);
                }
            }
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write68_RotateMode(((Ion.Services.Web.OnVif.Common.RotateMode)o.@Mode)));
            // DegreeSpecified decides whether Degree appears at all, so a Degree of 0 with the
            // flag false is left out, and a Degree of 90 with the flag true is written as "90".
            if (o.DegreeSpecified) {
                WriteElementStringRaw(@"Degree", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.@Degree))));
            }
            Write69_RotateExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.RotateExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        void Write69_RotateExtension(string n, string ns, Ion.Services.Web.OnVif.Common.RotateExtension o, bool isNullable, bool needType) {
            if ((object)(o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.RotateExtension))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"RotateExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a21 = ((System.Xml.XmlElement[])o.Any);
            if (a21 != null) {
                for (int ia = 0; ia < a21.Length; ia++) {
                    if ((a21[ia] == null || a21[ia] is System.Xml.XmlElement)) {
                        WriteElementLiteral(((System.Xml.XmlNode)a21[ia]), @"", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(a21[ia]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps each RotateMode value to its XML literal, for example RotateMode.AUTO gives "AUTO".
        /// An undefined numeric value such as (RotateMode)7 throws, and the exception carries "7"
        /// and the enum type name.
        /// </summary>
        string Write68_RotateMode(Ion.Services.Web.OnVif.Common.RotateMode v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.RotateMode.OFF: s = @"OFF";
                    break;
                case Ion.Services.Web.OnVif.Common.RotateMode.ON: s = @"ON";
                    break;
                case Ion.Services.Web.OnVif.Common.RotateMode.AUTO: s = @"AUTO";
                    break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.RotateMode");
            }
            return s;
        }

        /// <summary>
        /// An IntRectangle has no child content; it is written as four integer attributes, so x=0,
        /// y=0, width=640, height=480 give x="0" y="0" width="640" height="480".
        /// </summary>
        void Write67_IntRectangle(string n, string ns, Ion.Services.Web.OnVif.Common.IntRectangle o, bool isNullable, bool needType) {
            if ((object)(o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.IntRectangle))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"IntRectangle", @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"x", @"", System.Xml.XmlConvert.ToString(((int)(o.@x))));
            WriteAttribute(@"y", @"", System.Xml.XmlConvert.ToString(((int)(o.@y))));
            WriteAttribute(@"width", @"", System.Xml.XmlConvert.ToString(((int)(o.@width))));
            WriteAttribute(@"height", @"", System.Xml.XmlConvert.ToString(((int)(o.@height))));
            WriteEndElement(o);
        }

        /// <summary>
        /// Overrides the abstract base member; this writer registers no callbacks.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
