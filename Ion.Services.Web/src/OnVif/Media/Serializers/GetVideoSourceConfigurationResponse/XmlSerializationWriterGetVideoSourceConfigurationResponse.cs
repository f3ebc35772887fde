/*
 * Turns a GetVideoSourceConfigurationResponse object graph into XML by hand, writing one element
 * per object. Write75_Item is the only public entry point: it starts the document, then passes the
 * response to Write74_Item. From there each private Write method writes its own element and calls
 * the writer for each child object in a fixed order: configuration, bounds rectangle, extension,
 * rotate, and the deeper extensions. The response and Configuration elements use the media wsdl
 * namespace, and every nested field uses the schema namespace. Each child is written with
 * isNullable and needType set to false, so a null child leaves out its element and every object
 * must have exactly the declared type.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoSourceConfigurationResponse {
    using System.Xml.Serialization;
    


    /// <summary>
    /// Extends XmlSerializationWriter, so it uses the base class's writer state and its
    /// WriteStartElement and WriteAttribute helpers. The shape of the XML is fixed in code here
    /// rather than read from attributes at run time.
    /// </summary>
    public class XmlSerializationWriterGetVideoSourceConfigurationResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null root still yields a document: it becomes a single empty
        /// GetVideoSourceConfigurationResponse element, and the cast on the last line is never
        /// reached.
        /// </summary>
        public void Write75_Item(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"GetVideoSourceConfigurationResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            // Marks the next element as the document root before the typed writer opens it.
            TopLevelElement();
            Write74_Item(@"GetVideoSourceConfigurationResponse", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationResponse)o), false, false);
        }
        
        /// <summary>
        /// A null response writes nothing unless isNullable is true, in which case it writes a nil
        /// element. When needType is false, a subclass instance throws rather than being written
        /// with an xsi:type.
        /// </summary>
        private void Write74_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationResponse o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationResponse))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            // Configuration sits in the media wsdl namespace, but its own children below switch to
            // the schema namespace.
            Write73_VideoSourceConfiguration(@"Configuration", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)o.@Configuration), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes attributes first and then the child elements Name, UseCount, SourceToken, Bounds,
        /// any extra elements and Extension, in that order. All attributes have to be written
        /// before the first child element starts.
        /// </summary>
        private void Write73_VideoSourceConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"VideoSourceConfiguration", @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"token", @"", ((string)o.@token));
            // Extra attributes held in AnyAttr are copied onto the same element after token, one
            // by one in array order. A null array adds nothing.
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a != null) {
                for (int ai = 0; ai < a.Length; ai++) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a[ai];
                    WriteXmlAttribute(attr, o);
                }
            }
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((string)o.@Name));
            // UseCount is formatted with XmlConvert, so it is culture-independent; a count of 3 is
            // written as "3" and -1 as "-1".
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@UseCount)));
            WriteElementString(@"SourceToken", @"http://www.onvif.org/ver10/schema", ((string)o.@SourceToken));
            // Bounds is written as attributes only, and a null Bounds leaves out the element.
            Write67_IntRectangle(@"Bounds", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRectangle)o.@Bounds), false, false);
            {
                // Each entry in Any, including null ones, is handed to WriteElementLiteral with an
                // empty name. These elements are written between Bounds and Extension.
                System.Xml.XmlElement[] a0 = (System.Xml.XmlElement[])((System.Xml.XmlElement[])o.@Any);
                if (a0 != null) {
                    for (int ia = 0; ia < a0.Length; ia++) {
                        if (a0[ia] != null || a0[ia] == null) WriteElementLiteral(a0[ia], "", null, false, true);
                        else {
                            throw CreateInvalidAnyTypeException(a0[ia]);
                        }
                    }
                }
            }
            // Extension nests further: it holds Rotate and then a second-level extension.
            Write72_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes Rotate before the inner Extension. If either one is null, only that child element
        /// is left out.
        /// </summary>
        private void Write72_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"VideoSourceConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            Write70_Rotate(@"Rotate", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Rotate)o.@Rotate), false, false);
            Write71_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2)o.@Extension), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// The innermost extension has no fields of its own, only the Any elements, which are
        /// copied through in order.
        /// </summary>
        private void Write71_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2 o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"VideoSourceConfigurationExtension2", @"http://www.onvif.org/ver10/schema");
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])((System.Xml.XmlElement[])o.@Any);
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        if (a[ia] != null || a[ia] == null) WriteElementLiteral(a[ia], "", null, false, true);
                        else {
                            throw CreateInvalidAnyTypeException(a[ia]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the optional attributes first, then Mode, an optional Degree and an Extension.
        /// </summary>
        private void Write70_Rotate(string n, string ns, global::Ion.Services.Web.OnVif.Common.Rotate o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Rotate))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Rotate", @"http://www.onvif.org/ver10/schema");
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            // Mode is never left out, because the enum is turned into text by Write68_RotateMode,
            // which throws on unknown values.
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write68_RotateMode(((global::Ion.Services.Web.OnVif.Common.RotateMode)o.@Mode)));
            // Degree is written only when its flag is set. With DegreeSpecified false and Degree
            // 90, no Degree element appears at all.
            if (o.@DegreeSpecified) {
                WriteElementStringRaw(@"Degree", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@Degree)));
            }
            // A null RotateExtension leaves out its element, but Mode and Degree have already been
            // written.
            Write69_RotateExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RotateExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Only copies through the extension's Any elements, in the same way as the other extension
        /// writers.
        /// </summary>
        private void Write69_RotateExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.RotateExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RotateExtension))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"RotateExtension", @"http://www.onvif.org/ver10/schema");
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])((System.Xml.XmlElement[])o.@Any);
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        if (a[ia] != null || a[ia] == null) WriteElementLiteral(a[ia], "", null, false, true);
                        else {
                            throw CreateInvalidAnyTypeException(a[ia]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps each named member of the enum to its own upper-case text.
        /// </summary>
        private string Write68_RotateMode(global::Ion.Services.Web.OnVif.Common.RotateMode v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.RotateMode.OFF: s = @"OFF"; break;
                case global::Ion.Services.Web.OnVif.Common.RotateMode.ON: s = @"ON"; break;
                case global::Ion.Services.Web.OnVif.Common.RotateMode.AUTO: s = @"AUTO"; break;
                // Any other numeric value throws. For example, (RotateMode)7 reports "7",
                // formatted with the invariant culture, together with the enum's full type name.
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.RotateMode");
            }
            return s;
        }
        
        /// <summary>
        /// The rectangle has no child elements. All four values are attributes with no namespace,
        /// so x=0, y=0, width=640, height=480 gives x="0" y="0" width="640" height="480".
        /// </summary>
        private void Write67_IntRectangle(string n, string ns, global::Ion.Services.Web.OnVif.Common.IntRectangle o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.IntRectangle))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"IntRectangle", @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"x", @"", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@x)));
            WriteAttribute(@"y", @"", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@y)));
            WriteAttribute(@"width", @"", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@width)));
            WriteAttribute(@"height", @"", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@height)));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// The base class requires this override. It is left empty, so no callbacks are registered.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }

}
