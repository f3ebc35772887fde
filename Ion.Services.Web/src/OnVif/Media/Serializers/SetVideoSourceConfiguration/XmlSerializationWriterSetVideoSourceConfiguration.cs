/*
 * Turns a SetVideoSourceConfiguration request object into XML by walking its object graph from the
 * top down, starting at the public Write76 method, which either writes an empty root tag or passes
 * the object to Write75. Write75 writes the media-namespace wrapper, then hands Configuration to
 * Write74, which writes the shared schema types through Write73, Write72, Write71, Write70 and
 * Write68. Each of these follows the same steps: check for null, check the exact type, open the
 * element, add an optional xsi:type, write attributes, write child elements in a fixed order, and
 * close the element. Extra attributes from AnyAttr and extra elements from Any are copied through
 * as they are.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.SetVideoSourceConfiguration {
    using System.Xml.Serialization;

    public class XmlSerializationWriterSetVideoSourceConfiguration : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// The argument must be a SetVideoSourceConfiguration or null. A null argument gives an
        /// empty root element with no children, not an xsi:nil element.
        /// </summary>
        public void Write76_SetVideoSourceConfiguration(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag("SetVideoSourceConfiguration", "http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            // Marks the next element as the document root, so namespace declarations are written
            // on it.
            TopLevelElement();
            Write75_SetVideoSourceConfiguration("SetVideoSourceConfiguration", "http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.SetVideoSourceConfiguration)o), false, false);
        }
        
        /// <summary>
        /// When isNullable is true, a null object writes an xsi:nil tag; otherwise it writes
        /// nothing. When needType is false, an instance of a derived class throws, because only
        /// this exact type's members are known here.
        /// </summary>
        void Write75_SetVideoSourceConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Media.SetVideoSourceConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media.SetVideoSourceConfiguration)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver10/media/wsdl");
            // The order of these calls sets the order on the wire: Configuration first, then
            // ForcePersistence.
            Write74_VideoSourceConfiguration("Configuration", "http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)o.Configuration), false, false);
            // ForcePersistence is always written, because a bool has no Specified flag here.
            // XmlConvert gives "true" or "false", and Raw skips escaping because those strings
            // need none.
            WriteElementStringRaw("ForcePersistence", "http://www.onvif.org/ver10/media/wsdl", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.ForcePersistence)));
            WriteEndElement(o);
        }
        
        void Write74_VideoSourceConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)) throw CreateUnknownTypeException(o);
            // All attributes must be written before the first child element is opened, so token
            // and AnyAttr come first.
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("VideoSourceConfiguration", "http://www.onvif.org/ver10/schema");
            WriteAttribute("token", "", ((global::System.String)o.@token));
            // AnyAttr holds attributes kept from input that have no member of their own. Each one
            // is written with its own name and namespace.
            global::System.Xml.XmlAttribute[] attributes = ((global::System.Xml.XmlAttribute[])o.AnyAttr);
            if (attributes != null) {
                for (int i = 0; i < attributes.Length; i++) {
                    global::System.Xml.XmlAttribute attribute = ((global::System.Xml.XmlAttribute)attributes[i]);
                    WriteXmlAttribute(attribute, o);
                }
            }
            WriteElementString("Name", "http://www.onvif.org/ver10/schema", ((global::System.String)o.@Name));
            // Numbers use invariant formatting through XmlConvert, so a UseCount of 3 becomes "3"
            // whatever the culture is.
            WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@UseCount)));
            WriteElementString("SourceToken", "http://www.onvif.org/ver10/schema", ((global::System.String)o.@SourceToken));
            // isNullable is false, so a null Bounds leaves out the Bounds element entirely instead
            // of writing a nil tag.
            Write68_IntRectangle("Bounds", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRectangle)o.Bounds), false, false);
            // Wildcard elements sit between Bounds and Extension, and each one goes to
            // WriteElementLiteral as an any element.
            global::System.Xml.XmlElement[] elements = ((global::System.Xml.XmlElement[])o.Any);
            if (elements != null) {
                for (int i = 0; i < elements.Length; i++) {
                    if (elements[i] != null || elements[i] == null) {
                        WriteElementLiteral(elements[i], "", null, false, true);
                    } else throw CreateInvalidAnyTypeException(elements[i]);
                }
            }
            // The extension chain goes Extension, then Rotate plus Extension2, and each level is
            // written only when its object is not null.
            Write73_Item("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension)o.Extension), false, false);
            WriteEndElement(o);
        }
        
        void Write73_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("VideoSourceConfigurationExtension", "http://www.onvif.org/ver10/schema");
            // Rotate must come before the nested Extension to match the element order that the
            // other methods keep.
            Write71_Rotate("Rotate", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Rotate)o.Rotate), false, false);
            Write72_Item("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2)o.Extension), false, false);
            WriteEndElement(o);
        }
        
        void Write72_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2 o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("VideoSourceConfigurationExtension2", "http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlElement[] elements = ((global::System.Xml.XmlElement[])o.Any);
            if (elements != null) {
                for (int i = 0; i < elements.Length; i++) {
                    if (elements[i] != null || elements[i] == null) {
                        WriteElementLiteral(elements[i], "", null, false, true);
                    } else throw CreateInvalidAnyTypeException(elements[i]);
                }
            }
            WriteEndElement(o);
        }
        
        void Write71_Rotate(string n, string ns, global::Ion.Services.Web.OnVif.Common.Rotate o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Rotate)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("Rotate", "http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlAttribute[] attributes = ((global::System.Xml.XmlAttribute[])o.AnyAttr);
            if (attributes != null) {
                for (int i = 0; i < attributes.Length; i++) {
                    global::System.Xml.XmlAttribute attribute = ((global::System.Xml.XmlAttribute)attributes[i]);
                    WriteXmlAttribute(attribute, o);
                }
            }
            // Mode is always written, as the text that Write69 returns for the enum value.
            WriteElementString("Mode", "http://www.onvif.org/ver10/schema", Write69_RotateMode(((global::Ion.Services.Web.OnVif.Common.RotateMode)o.@Mode)));
            // Degree is written only when DegreeSpecified is true. For example, Mode ON with
            // DegreeSpecified false gives a Rotate that has only Mode, whatever Degree holds.
            if (((global::System.Boolean)o.@DegreeSpecified)) {
                WriteElementStringRaw("Degree", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@Degree)));
            }
            Write70_RotateExtension("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RotateExtension)o.Extension), false, false);
            WriteEndElement(o);
        }
        
        void Write70_RotateExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.RotateExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RotateExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("RotateExtension", "http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlElement[] elements = ((global::System.Xml.XmlElement[])o.Any);
            if (elements != null) {
                for (int i = 0; i < elements.Length; i++) {
                    if (elements[i] != null || elements[i] == null) {
                        WriteElementLiteral(elements[i], "", null, false, true);
                    } else throw CreateInvalidAnyTypeException(elements[i]);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps each known RotateMode member to its exact wire text. Any other numeric value, such
        /// as one cast from 5, throws an exception carrying "5" and the enum type name.
        /// </summary>
        string Write69_RotateMode(global::Ion.Services.Web.OnVif.Common.RotateMode v) {
            string s;
            switch ((global::Ion.Services.Web.OnVif.Common.RotateMode)v) {
                case global::Ion.Services.Web.OnVif.Common.RotateMode.OFF: s = @"OFF"; break;
                case global::Ion.Services.Web.OnVif.Common.RotateMode.ON: s = @"ON"; break;
                case global::Ion.Services.Web.OnVif.Common.RotateMode.AUTO: s = @"AUTO"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.RotateMode");
            }
            return s;
        }
        
        /// <summary>
        /// Writes the rectangle as four integer attributes and no children. For example, x 0, y 0,
        /// width 1920 and height 1080 give x="0" y="0" width="1920" height="1080".
        /// </summary>
        void Write68_IntRectangle(string n, string ns, global::Ion.Services.Web.OnVif.Common.IntRectangle o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.IntRectangle)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("IntRectangle", "http://www.onvif.org/ver10/schema");
            WriteAttribute("x", "", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@x)));
            WriteAttribute("y", "", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@y)));
            WriteAttribute("width", "", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@width)));
            WriteAttribute("height", "", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@height)));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Overrides a base class member with an empty body, so this writer registers no type
        /// callbacks; every type it meets is handled by the methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
