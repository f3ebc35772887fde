/*
 * Writes a GetVideoSourceModesResponse object as ONVIF Media2 XML through the
 * XmlSerializationWriter base class. Write5_GetVideoSourceModesResponse is the public entry point:
 * it starts the document and passes the root to Write4. Write4 emits one VideoSourceModes element
 * per array entry through Write3, which writes that entry's attributes, fixed child elements and
 * nested MaxResolution through Write2. Each private writer takes the element name, namespace and
 * two flags, so one object shape can be written under different tags.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoSourceModesResponse {
    using System.Xml.Serialization;
    using System.Xml;
    
    
    
    
    
    
    
    
    
    public class XmlSerializationWriterGetVideoSourceModesResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null root still produces a document holding one empty GetVideoSourceModesResponse
        /// element in the Media2 namespace. A non-null argument of another type fails at the cast
        /// below with InvalidCastException.
        /// </summary>
        public void Write5_GetVideoSourceModesResponse(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag("GetVideoSourceModesResponse", "http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            // Tells the base writer that the next element is the document root.
            TopLevelElement();
            Write4_GetVideoSourceModesResponse("GetVideoSourceModesResponse", "http://www.onvif.org/ver20/media/wsdl", ((Ion.Services.Web.OnVif.Media2.GetVideoSourceModesResponse)o), false, false);
        }
        
        /// <summary>
        /// With isNullable false, a null object writes nothing at all. With needType false, only
        /// the exact GetVideoSourceModesResponse type is accepted, so a subclass instance throws
        /// instead of being written without an xsi:type.
        /// </summary>
        private void Write4_GetVideoSourceModesResponse(string n, string ns, Ion.Services.Web.OnVif.Media2.GetVideoSourceModesResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Media2.GetVideoSourceModesResponse))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType(null, "http://www.onvif.org/ver20/media/wsdl");
            }
            // A null array produces no VideoSourceModes children. Each entry becomes a sibling
            // VideoSourceModes element, and a null entry writes nothing because Write3 gets
            // isNullable false.
            Ion.Services.Web.OnVif.Media2.Common.VideoSourceMode[] a6 = o.VideoSourceModes;
            if ((a6 != null)) {
                for (int ia6 = 0; (ia6 < a6.Length); ia6++) {
                    Write3_VideoSourceMode("VideoSourceModes", "http://www.onvif.org/ver20/media/wsdl", ((Ion.Services.Web.OnVif.Media2.Common.VideoSourceMode)a6[ia6]), false, false);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes every attribute before any child element, because XmlWriter only allows
        /// attributes directly after the start tag.
        /// </summary>
        private void Write3_VideoSourceMode(string n, string ns, Ion.Services.Web.OnVif.Media2.Common.VideoSourceMode o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Media2.Common.VideoSourceMode))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("VideoSourceMode", "http://www.onvif.org/ver20/media/wsdl");
            }
            WriteAttribute("token", "", ((string)(o.token)));
            // Enabled is emitted only when EnabledSpecified is true. For example, Enabled=true
            // with EnabledSpecified=false produces no attribute.
            if (o.EnabledSpecified) {
                WriteAttribute("Enabled", "", XmlConvert.ToString(((bool)(o.Enabled))));
            }
            // Extra attributes kept in AnyAttr are copied out as they are, after the known ones.
            System.Xml.XmlAttribute[] a3 = o.AnyAttr;
            if ((a3 != null)) {
                for (int ia3 = 0; (ia3 < a3.Length); ia3++) {
                    System.Xml.XmlAttribute attr0 = ((System.Xml.XmlAttribute)(a3[ia3]));
                    WriteXmlAttribute(attr0, o);
                }
            }
            // The call order fixes the output order: MaxFramerate, MaxResolution, Encodings,
            // Reboot, Description, then extension elements. XmlConvert formats the float without
            // culture, so 29.97 is written as 29.97 on every machine.
            WriteElementStringRaw("MaxFramerate", "http://www.onvif.org/ver20/media/wsdl", XmlConvert.ToString(((float)(o.MaxFramerate))));
            // A null MaxResolution is left out entirely, since isNullable is false.
            Write2_VideoResolution("MaxResolution", "http://www.onvif.org/ver20/media/wsdl", o.MaxResolution, false, false);
            WriteElementString("Encodings", "http://www.onvif.org/ver20/media/wsdl", ((string)(o.Encodings)));
            WriteElementStringRaw("Reboot", "http://www.onvif.org/ver20/media/wsdl", XmlConvert.ToString(((bool)(o.Reboot))));
            WriteElementString("Description", "http://www.onvif.org/ver20/media/wsdl", ((string)(o.Description)));
            // Extension elements from Any come last, each written under its own name and namespace
            // because the any flag is true.
            System.Xml.XmlElement[] a9 = o.Any;
            if ((a9 != null)) {
                for (int ia9 = 0; (ia9 < a9.Length); ia9++) {
                    if (((a9[ia9] is System.Xml.XmlElement) 
                                || (a9[ia9] == null))) {
                        WriteElementLiteral(((System.Xml.XmlElement)(a9[ia9])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(((System.Xml.XmlElement)(a9[ia9])));
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Width and Height go into the ver10 schema namespace, not the Media2 namespace of the
        /// parent. For example, 1920 by 1080 becomes a Width child holding 1920 and a Height child
        /// holding 1080.
        /// </summary>
        private void Write2_VideoResolution(string n, string ns, Ion.Services.Web.OnVif.Common.VideoResolution o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.VideoResolution))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("VideoResolution", "http://www.onvif.org/ver10/schema");
            }
            WriteElementStringRaw("Width", "http://www.onvif.org/ver10/schema", XmlConvert.ToString(((int)(o.Width))));
            WriteElementStringRaw("Height", "http://www.onvif.org/ver10/schema", XmlConvert.ToString(((int)(o.Height))));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// No callbacks are registered, so every type is written by the methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

#pragma warning restore 1591
