/*
 * Turns a video-sources reply object into XML by walking its object graph depth first and writing
 * one element per non-null member. The public entry method starts the document and hands the root
 * to a chain of private writers, one per type, each taking an element name, namespace, object and
 * two flags. Every writer follows the same order: check for null, check the exact runtime type,
 * open the element, write attributes, write child elements in a fixed sequence, close the element.
 * Enum values pass through small switch methods that return their XML text, and numbers are
 * formatted with XmlConvert. All state lives in the XmlSerializationWriter base class, so calls
 * must stay nested in start/end pairs.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoSourcesResponse {
    using System.Xml.Serialization;



    /// <summary>
    /// Derives from XmlSerializationWriter so every write goes through the base class's XmlWriter
    /// and its namespace and element bookkeeping; the class adds no fields of its own.
    /// </summary>
    public class XmlSerializationWriterGetVideoSourcesResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Public entry point; the object arrives untyped and is cast to GetVideoSourcesResponse,
        /// so passing any other type fails with an InvalidCastException at the cast below rather
        /// than a serializer error.
        /// </summary>
        public void Write83_GetVideoSourcesResponse(object o) {
            // Must run before anything else is written, so the document start comes ahead of the
            // root element.
            this.WriteStartDocument();
            // A null root still yields a well-formed document: a single empty
            // GetVideoSourcesResponse element in the media namespace, with no xsi:nil marker.
            if ((o == null)) {
                this.WriteEmptyTag("GetVideoSourcesResponse", "http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            // Tells the base class that the next element is the document root; it has to come
            // right before the root write and after the null check.
            this.TopLevelElement();
            // Passing false for isNullable and needType means the root is written by its plain
            // name with no xsi:type, and a subclass of the response type is rejected by the exact
            // type check in the callee.
            this.Write82_GetVideoSourcesResponse("GetVideoSourcesResponse", "http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.GetVideoSourcesResponse)(o)), false, false);
        }

        /// <summary>
        /// Writes one GetVideoSourcesResponse element containing a repeated VideoSources child per
        /// array entry. The n and ns arguments pick the element name and namespace; isNullable
        /// decides whether a null object becomes a nil element or is left out; needType adds an
        /// xsi:type attribute when the declared and actual types may differ.
        /// </summary>
        private void Write82_GetVideoSourcesResponse(string n, string ns, Ion.Services.Web.OnVif.Media.GetVideoSourcesResponse o, bool isNullable, bool needType) {
            // Every call site in this class passes isNullable as false, so in practice a null
            // object produces no output at all rather than a nil-marked element.
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // With needType false only the exact declared type is accepted; an instance of a
            // derived class throws here instead of being written with missing or extra members.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Media.GetVideoSourcesResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            // Only reached when a caller asks for type information; no call in this class does, so
            // this branch stays dormant unless a caller changes its flags.
            if (needType) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/media/wsdl");
            }
            // The array is written flat: each entry becomes its own sibling VideoSources element
            // directly under the response, with no wrapping list element. A null array and an
            // empty array both produce a response element with no children.
            Ion.Services.Web.OnVif.Common.VideoSource[] a1288 = ((Ion.Services.Web.OnVif.Common.VideoSource[])(o.VideoSources));
            if ((a1288 != null)) {
                for (int ia1288 = 0; (ia1288 < a1288.Length); ia1288++) {
                    // Each entry is written with isNullable false, so a null slot in the array is
                    // skipped and the output simply has one fewer VideoSources element; for an
                    // array of three with the middle one null, two elements are written.
                    this.Write81_VideoSource("VideoSources", "http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Common.VideoSource)(a1288[ia1288])), false, false);
                }
            }
            // Closes the element opened above; it receives the same object as the start call so
            // the base class can pair the two.
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes one video source: the token and any extra attributes first, then Framerate,
        /// Resolution, Imaging and Extension as child elements in that order. Attributes must be
        /// written before any child element, because the XmlWriter can no longer add attributes to
        /// an element once content has started.
        /// </summary>
        private void Write81_VideoSource(string n, string ns, Ion.Services.Web.OnVif.Common.VideoSource o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.VideoSource))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("VideoSource", "http://www.onvif.org/ver10/schema");
            }
            // The token is written as an unqualified attribute (empty namespace), unlike the child
            // elements, which carry the schema namespace.
            this.WriteAttribute("token", "", ((string)(o.token)));
            // Extra attributes held as XmlAttribute nodes are copied onto the element after the
            // token, in array order; a null array adds nothing. They must stay ahead of the
            // Framerate element below.
            System.Xml.XmlAttribute[] a1289 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a1289 != null)) {
                for (int ia1289 = 0; (ia1289 < a1289.Length); ia1289++) {
                    System.Xml.XmlAttribute child = ((System.Xml.XmlAttribute)(a1289[ia1289]));
                    this.WriteXmlAttribute(child, o);
                }
            }
            // Framerate is a required float and is always written; XmlConvert formats it in
            // invariant culture, so 29.97f becomes "29.97" on any machine locale, and infinities
            // become "INF" or "-INF". The raw writer skips escaping, which is fine because numeric
            // text has no markup characters.
            this.WriteElementStringRaw("Framerate", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Framerate))));
            // The three complex children follow in fixed order; each is omitted entirely when
            // null, since all are called with isNullable false.
            this.Write48_VideoResolution("Resolution", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.VideoResolution)(o.Resolution)), false, false);
            // Imaging here uses the older ImagingSettings shape, whose writer emits every numeric
            // member unconditionally, unlike the 2.0 settings nested under Extension.
            this.Write65_ImagingSettings("Imaging", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ImagingSettings)(o.Imaging)), false, false);
            this.Write80_VideoSourceExtension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.VideoSourceExtension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the first extension level of a video source: any free-form extension elements
        /// first, then the 2.0 imaging settings, then a further nested extension.
        /// </summary>
        private void Write80_VideoSourceExtension(string n, string ns, Ion.Services.Web.OnVif.Common.VideoSourceExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.VideoSourceExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("VideoSourceExtension", "http://www.onvif.org/ver10/schema");
            }
            // Free-form extension elements are copied as XML nodes in array order; the empty name
            // and any flag let each node keep its own element name and namespace instead of being
            // renamed.
            System.Xml.XmlElement[] a1297 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1297 != null)) {
                for (int ia1297 = 0; (ia1297 < a1297.Length); ia1297++) {
                    if (((a1297[ia1297] != null) 
                                || (a1297[ia1297] == null))) {
                        this.WriteElementLiteral(a1297[ia1297], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a1297[ia1297]);
                    }
                }
            }
            // The newer imaging settings live here, so a video source can carry both the older
            // settings and the 2.0 settings side by side.
            this.Write78_ImagingSettings20("Imaging", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ImagingSettings20)(o.Imaging)), false, false);
            // The chain ends at VideoSourceExtension2, which holds only free-form elements.
            this.Write79_VideoSourceExtension2("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.VideoSourceExtension2)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the innermost video-source extension, which contains nothing but copied extension
        /// elements; an object whose Any array is null or empty produces an empty Extension
        /// element.
        /// </summary>
        private void Write79_VideoSourceExtension2(string n, string ns, Ion.Services.Web.OnVif.Common.VideoSourceExtension2 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.VideoSourceExtension2))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("VideoSourceExtension2", "http://www.onvif.org/ver10/schema");
            }
            // Same node-copy loop as the outer extension: nodes are written in array order, each
            // keeping its own name.
            System.Xml.XmlElement[] a1298 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1298 != null)) {
                for (int ia1298 = 0; (ia1298 < a1298.Length); ia1298++) {
                    if (((a1298[ia1298] != null) 
                                || (a1298[ia1298] == null))) {
                        this.WriteElementLiteral(a1298[ia1298], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a1298[ia1298]);
                    }
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the 2.0 imaging settings. Unlike the older ImagingSettings writer, every scalar
        /// member here is optional and gated by its matching Specified flag, so a value-type
        /// property left at 0 is only written if the caller also set the flag. Child order follows
        /// the schema sequence and must not be rearranged.
        /// </summary>
        private void Write78_ImagingSettings20(string n, string ns, Ion.Services.Web.OnVif.Common.ImagingSettings20 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.ImagingSettings20))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("ImagingSettings20", "http://www.onvif.org/ver10/schema");
            }
            // Extra attributes are emitted before BacklightCompensation so they land on the
            // ImagingSettings20 start tag.
            System.Xml.XmlAttribute[] a1307 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a1307 != null)) {
                for (int ia1307 = 0; (ia1307 < a1307.Length); ia1307++) {
                    System.Xml.XmlAttribute child = ((System.Xml.XmlAttribute)(a1307[ia1307]));
                    this.WriteXmlAttribute(child, o);
                }
            }
            // A null backlight object is omitted, so an empty settings object yields just the
            // Imaging element with any copied attributes.
            this.Write66_BacklightCompensation20("BacklightCompensation", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.BacklightCompensation20)(o.BacklightCompensation)), false, false);
            // The Specified flag, not the value, decides presence: Brightness = 0 with
            // BrightnessSpecified false writes nothing, while the same 0 with the flag true writes
            // Brightness with text "0".
            if (o.BrightnessSpecified) {
                this.WriteElementStringRaw("Brightness", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Brightness))));
            }
            if (o.ColorSaturationSpecified) {
                this.WriteElementStringRaw("ColorSaturation", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.ColorSaturation))));
            }
            if (o.ContrastSpecified) {
                this.WriteElementStringRaw("Contrast", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Contrast))));
            }
            this.Write67_Exposure20("Exposure", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Exposure20)(o.Exposure)), false, false);
            this.Write69_FocusConfiguration20("Focus", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FocusConfiguration20)(o.Focus)), false, false);
            if (o.IrCutFilterSpecified) {
                // The IR cut filter is an enum, so its text comes from the switch method below and
                // goes through the escaping writer; an out-of-range value throws from that method
                // before any IrCutFilter tag is opened.
                this.WriteElementString("IrCutFilter", "http://www.onvif.org/ver10/schema", this.Write59_IrCutFilterMode(((Ion.Services.Web.OnVif.Common.IrCutFilterMode)(o.IrCutFilter))));
            }
            if (o.SharpnessSpecified) {
                this.WriteElementStringRaw("Sharpness", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Sharpness))));
            }
            // The remaining three complex children are each skipped when null, and their order
            // here matches the schema sequence.
            this.Write70_WideDynamicRange20("WideDynamicRange", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.WideDynamicRange20)(o.WideDynamicRange)), false, false);
            this.Write72_WhiteBalance20("WhiteBalance", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.WhiteBalance20)(o.WhiteBalance)), false, false);
            this.Write77_ImagingSettingsExtension20("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ImagingSettingsExtension20)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the first extension of the 2.0 imaging settings: copied extension elements, then
        /// image stabilization, then a further nested extension.
        /// </summary>
        private void Write77_ImagingSettingsExtension20(string n, string ns, Ion.Services.Web.OnVif.Common.ImagingSettingsExtension20 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.ImagingSettingsExtension20))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("ImagingSettingsExtension20", "http://www.onvif.org/ver10/schema");
            }
            // Extension nodes are copied before ImageStabilization, so any custom content appears
            // first inside this element.
            System.Xml.XmlElement[] a1316 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1316 != null)) {
                for (int ia1316 = 0; (ia1316 < a1316.Length); ia1316++) {
                    if (((a1316[ia1316] != null) 
                                || (a1316[ia1316] == null))) {
                        this.WriteElementLiteral(a1316[ia1316], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a1316[ia1316]);
                    }
                }
            }
            // Stabilization is the only typed member at this level; leaving it null omits the
            // element.
            this.Write75_ImageStabilization("ImageStabilization", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ImageStabilization)(o.ImageStabilization)), false, false);
            this.Write76_ImagingSettingsExtension202("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ImagingSettingsExtension202)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the next nested imaging extension, which carries only copied extension elements.
        /// </summary>
        private void Write76_ImagingSettingsExtension202(string n, string ns, Ion.Services.Web.OnVif.Common.ImagingSettingsExtension202 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.ImagingSettingsExtension202))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("ImagingSettingsExtension202", "http://www.onvif.org/ver10/schema");
            }
            // Nodes are written in array order; a null array leaves an empty Extension element.
            System.Xml.XmlElement[] a1317 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1317 != null)) {
                for (int ia1317 = 0; (ia1317 < a1317.Length); ia1317++) {
                    if (((a1317[ia1317] != null) 
                                || (a1317[ia1317] == null))) {
                        this.WriteElementLiteral(a1317[ia1317], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a1317[ia1317]);
                    }
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes image stabilization settings: copied attributes, a required Mode, an optional
        /// Level and a nested extension.
        /// </summary>
        private void Write75_ImageStabilization(string n, string ns, Ion.Services.Web.OnVif.Common.ImageStabilization o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.ImageStabilization))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("ImageStabilization", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a1318 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a1318 != null)) {
                for (int ia1318 = 0; (ia1318 < a1318.Length); ia1318++) {
                    System.Xml.XmlAttribute child = ((System.Xml.XmlAttribute)(a1318[ia1318]));
                    this.WriteXmlAttribute(child, o);
                }
            }
            // Mode is a non-nullable enum and is always written, even when the caller never set
            // it; the enum's default member is then emitted.
            this.WriteElementString("Mode", "http://www.onvif.org/ver10/schema", this.Write73_ImageStabilizationMode(((Ion.Services.Web.OnVif.Common.ImageStabilizationMode)(o.Mode))));
            // Level is written only when LevelSpecified is true, for example Level 0.75f with the
            // flag set becomes Level text "0.75".
            if (o.LevelSpecified) {
                this.WriteElementStringRaw("Level", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Level))));
            }
            // The nested extension comes last so it follows Mode and Level as the schema sequence
            // requires.
            this.Write74_ImageStabilizationExtension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ImageStabilizationExtension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the stabilization extension element, holding only copied extension nodes.
        /// </summary>
        private void Write74_ImageStabilizationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.ImageStabilizationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.ImageStabilizationExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("ImageStabilizationExtension", "http://www.onvif.org/ver10/schema");
            }
            // Each node keeps its own element name; order follows the array.
            System.Xml.XmlElement[] a1320 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1320 != null)) {
                for (int ia1320 = 0; (ia1320 < a1320.Length); ia1320++) {
                    if (((a1320[ia1320] != null) 
                                || (a1320[ia1320] == null))) {
                        this.WriteElementLiteral(a1320[ia1320], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a1320[ia1320]);
                    }
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Maps each stabilization mode to its exact XML text. The strings are case-sensitive, so
        /// renaming an enum member does not change output but changing a string here does.
        /// </summary>
        private string Write73_ImageStabilizationMode(Ion.Services.Web.OnVif.Common.ImageStabilizationMode v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.ImageStabilizationMode.OFF:
                    s = "OFF";
                    break;
                case Ion.Services.Web.OnVif.Common.ImageStabilizationMode.ON:
                    s = "ON";
                    break;
                case Ion.Services.Web.OnVif.Common.ImageStabilizationMode.AUTO:
                    s = "AUTO";
                    break;
                case Ion.Services.Web.OnVif.Common.ImageStabilizationMode.Extended:
                    s = "Extended";
                    break;
                default:
                    // Any number outside the four known members, for example a cast value of 9,
                    // throws with the text "9" and the enum's full name; the cast to long and
                    // invariant formatting keep that text stable across locales.
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.ImageStabilizationMode");
            }
            return s;
        }
        
        /// <summary>
        /// Writes the 2.0 white balance: copied attributes, a required Mode, optional CrGain and
        /// CbGain, then a nested extension.
        /// </summary>
        private void Write72_WhiteBalance20(string n, string ns, Ion.Services.Web.OnVif.Common.WhiteBalance20 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.WhiteBalance20))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("WhiteBalance20", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a1329 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a1329 != null)) {
                for (int ia1329 = 0; (ia1329 < a1329.Length); ia1329++) {
                    System.Xml.XmlAttribute child = ((System.Xml.XmlAttribute)(a1329[ia1329]));
                    this.WriteXmlAttribute(child, o);
                }
            }
            // Mode is always present because the enum can't be null; its text comes from the
            // shared white balance mode switch.
            this.WriteElementString("Mode", "http://www.onvif.org/ver10/schema", this.Write62_WhiteBalanceMode(((Ion.Services.Web.OnVif.Common.WhiteBalanceMode)(o.Mode))));
            // Each gain is gated separately, so a caller can send only CrGain by setting just
            // CrGainSpecified.
            if (o.CrGainSpecified) {
                this.WriteElementStringRaw("CrGain", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.CrGain))));
            }
            if (o.CbGainSpecified) {
                this.WriteElementStringRaw("CbGain", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.CbGain))));
            }
            this.Write71_WhiteBalance20Extension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.WhiteBalance20Extension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the white balance extension, whose only content is copied extension nodes.
        /// </summary>
        private void Write71_WhiteBalance20Extension(string n, string ns, Ion.Services.Web.OnVif.Common.WhiteBalance20Extension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.WhiteBalance20Extension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("WhiteBalance20Extension", "http://www.onvif.org/ver10/schema");
            }
            // Nodes are copied in order, each under its own name.
            System.Xml.XmlElement[] a1331 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1331 != null)) {
                for (int ia1331 = 0; (ia1331 < a1331.Length); ia1331++) {
                    if (((a1331[ia1331] != null) 
                                || (a1331[ia1331] == null))) {
                        this.WriteElementLiteral(a1331[ia1331], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a1331[ia1331]);
                    }
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Shared by both white balance writers, so adding a mode means updating this one switch
        /// for the old and 2.0 shapes alike.
        /// </summary>
        private string Write62_WhiteBalanceMode(Ion.Services.Web.OnVif.Common.WhiteBalanceMode v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.WhiteBalanceMode.AUTO:
                    s = "AUTO";
                    break;
                case Ion.Services.Web.OnVif.Common.WhiteBalanceMode.MANUAL:
                    s = "MANUAL";
                    break;
                default:
                    // Unknown numeric values throw rather than writing a guessed string; a value
                    // of 2 gives the text "2" in the exception.
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.WhiteBalanceMode");
            }
            return s;
        }

        /// <summary>
        /// Writes the 2.0 wide dynamic range: required Mode and optional Level; this shape has no
        /// attributes or extension.
        /// </summary>
        private void Write70_WideDynamicRange20(string n, string ns, Ion.Services.Web.OnVif.Common.WideDynamicRange20 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.WideDynamicRange20))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("WideDynamicRange20", "http://www.onvif.org/ver10/schema");
            }
            // Mode text comes from the shared wide dynamic mode switch, used by both the old and
            // the 2.0 writers.
            this.WriteElementString("Mode", "http://www.onvif.org/ver10/schema", this.Write60_WideDynamicMode(((Ion.Services.Web.OnVif.Common.WideDynamicMode)(o.Mode))));
            // Level appears only with LevelSpecified; without the flag the element holds Mode
            // alone.
            if (o.LevelSpecified) {
                this.WriteElementStringRaw("Level", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Level))));
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Two known members map to "OFF" and "ON"; anything else throws with its number as
        /// invariant text.
        /// </summary>
        private string Write60_WideDynamicMode(Ion.Services.Web.OnVif.Common.WideDynamicMode v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.WideDynamicMode.OFF:
                    s = "OFF";
                    break;
                case Ion.Services.Web.OnVif.Common.WideDynamicMode.ON:
                    s = "ON";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.WideDynamicMode");
            }
            return s;
        }

        /// <summary>
        /// Used by both imaging settings writers for the IrCutFilter element; it maps three members
        /// and throws on any other value.
        /// </summary>
        private string Write59_IrCutFilterMode(Ion.Services.Web.OnVif.Common.IrCutFilterMode v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.IrCutFilterMode.ON:
                    s = "ON";
                    break;
                case Ion.Services.Web.OnVif.Common.IrCutFilterMode.OFF:
                    s = "OFF";
                    break;
                case Ion.Services.Web.OnVif.Common.IrCutFilterMode.AUTO:
                    s = "AUTO";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.IrCutFilterMode");
            }
            return s;
        }

        /// <summary>
        /// Writes the 2.0 focus settings: copied attributes, a required AutoFocusMode, three
        /// optional floats and a nested extension.
        /// </summary>
        private void Write69_FocusConfiguration20(string n, string ns, Ion.Services.Web.OnVif.Common.FocusConfiguration20 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.FocusConfiguration20))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("FocusConfiguration20", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a1339 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a1339 != null)) {
                for (int ia1339 = 0; (ia1339 < a1339.Length); ia1339++) {
                    System.Xml.XmlAttribute child = ((System.Xml.XmlAttribute)(a1339[ia1339]));
                    this.WriteXmlAttribute(child, o);
                }
            }
            // AutoFocusMode is always written, so its text comes first after the attributes.
            this.WriteElementString("AutoFocusMode", "http://www.onvif.org/ver10/schema", this.Write57_AutoFocusMode(((Ion.Services.Web.OnVif.Common.AutoFocusMode)(o.AutoFocusMode))));
            // DefaultSpeed, NearLimit and FarLimit are each gated by their own flag and written in
            // that fixed order when present.
            if (o.DefaultSpeedSpecified) {
                this.WriteElementStringRaw("DefaultSpeed", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.DefaultSpeed))));
            }
            if (o.NearLimitSpecified) {
                this.WriteElementStringRaw("NearLimit", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.NearLimit))));
            }
            if (o.FarLimitSpecified) {
                this.WriteElementStringRaw("FarLimit", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.FarLimit))));
            }
            this.Write68_FocusConfiguration20Extension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FocusConfiguration20Extension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the focus extension element, containing only copied extension nodes.
        /// </summary>
        private void Write68_FocusConfiguration20Extension(string n, string ns, Ion.Services.Web.OnVif.Common.FocusConfiguration20Extension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.FocusConfiguration20Extension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("FocusConfiguration20Extension", "http://www.onvif.org/ver10/schema");
            }
            // Each copied node keeps its own name; the array order is the output order.
            System.Xml.XmlElement[] a1342 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1342 != null)) {
                for (int ia1342 = 0; (ia1342 < a1342.Length); ia1342++) {
                    if (((a1342[ia1342] != null) 
                                || (a1342[ia1342] == null))) {
                        this.WriteElementLiteral(a1342[ia1342], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a1342[ia1342]);
                    }
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Shared by both focus writers; "AUTO" and "MANUAL" are the only outputs, and any other
        /// value throws.
        /// </summary>
        private string Write57_AutoFocusMode(Ion.Services.Web.OnVif.Common.AutoFocusMode v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.AutoFocusMode.AUTO:
                    s = "AUTO";
                    break;
                case Ion.Services.Web.OnVif.Common.AutoFocusMode.MANUAL:
                    s = "MANUAL";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.AutoFocusMode");
            }
            return s;
        }

        /// <summary>
        /// Writes the 2.0 exposure settings. Mode is always written; Priority and the nine numeric
        /// limits and values each appear only when their Specified flag is set, and Window is
        /// skipped when null. The order of these children follows the schema sequence.
        /// </summary>
        private void Write67_Exposure20(string n, string ns, Ion.Services.Web.OnVif.Common.Exposure20 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Exposure20))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("Exposure20", "http://www.onvif.org/ver10/schema");
            }
            // Mode precedes all optional children, so even an otherwise empty exposure object
            // produces a Mode element.
            this.WriteElementString("Mode", "http://www.onvif.org/ver10/schema", this.Write54_ExposureMode(((Ion.Services.Web.OnVif.Common.ExposureMode)(o.Mode))));
            // Priority is an optional enum: it is converted to text only when PrioritySpecified is
            // true, so an out-of-range Priority with the flag false goes unnoticed.
            if (o.PrioritySpecified) {
                this.WriteElementString("Priority", "http://www.onvif.org/ver10/schema", this.Write55_ExposurePriority(((Ion.Services.Web.OnVif.Common.ExposurePriority)(o.Priority))));
            }
            // Window is shared with the older exposure writer through the same rectangle writer.
            this.Write44_Rectangle("Window", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Rectangle)(o.Window)), false, false);
            // Each bound is gated independently; for example MinGain 0 with MaxGain 12 both
            // flagged writes MinGain "0" then MaxGain "12".
            if (o.MinExposureTimeSpecified) {
                this.WriteElementStringRaw("MinExposureTime", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.MinExposureTime))));
            }
            if (o.MaxExposureTimeSpecified) {
                this.WriteElementStringRaw("MaxExposureTime", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.MaxExposureTime))));
            }
            if (o.MinGainSpecified) {
                this.WriteElementStringRaw("MinGain", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.MinGain))));
            }
            if (o.MaxGainSpecified) {
                this.WriteElementStringRaw("MaxGain", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.MaxGain))));
            }
            if (o.MinIrisSpecified) {
                this.WriteElementStringRaw("MinIris", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.MinIris))));
            }
            if (o.MaxIrisSpecified) {
                this.WriteElementStringRaw("MaxIris", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.MaxIris))));
            }
            if (o.ExposureTimeSpecified) {
                this.WriteElementStringRaw("ExposureTime", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.ExposureTime))));
            }
            if (o.GainSpecified) {
                this.WriteElementStringRaw("Gain", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Gain))));
            }
            if (o.IrisSpecified) {
                this.WriteElementStringRaw("Iris", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Iris))));
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a rectangle purely as attributes on an otherwise empty element; each of the four
        /// edges is written only when its Specified flag is set, so a rectangle with no flags set
        /// becomes a bare Window element.
        /// </summary>
        private void Write44_Rectangle(string n, string ns, Ion.Services.Web.OnVif.Common.Rectangle o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Rectangle))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("Rectangle", "http://www.onvif.org/ver10/schema");
            }
            // Attributes come out in the order bottom, top, right, left, each in the empty
            // namespace and formatted in invariant culture, for example top 0.25f becomes
            // top="0.25".
            if (o.bottomSpecified) {
                this.WriteAttribute("bottom", "", System.Xml.XmlConvert.ToString(((float)(o.bottom))));
            }
            if (o.topSpecified) {
                this.WriteAttribute("top", "", System.Xml.XmlConvert.ToString(((float)(o.top))));
            }
            if (o.rightSpecified) {
                this.WriteAttribute("right", "", System.Xml.XmlConvert.ToString(((float)(o.right))));
            }
            if (o.leftSpecified) {
                this.WriteAttribute("left", "", System.Xml.XmlConvert.ToString(((float)(o.left))));
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Used by both exposure writers; the two known members map to "LowNoise" and "FrameRate",
        /// and any other value throws.
        /// </summary>
        private string Write55_ExposurePriority(Ion.Services.Web.OnVif.Common.ExposurePriority v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.ExposurePriority.LowNoise:
                    s = "LowNoise";
                    break;
                case Ion.Services.Web.OnVif.Common.ExposurePriority.FrameRate:
                    s = "FrameRate";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.ExposurePriority");
            }
            return s;
        }
        
        /// <summary>
        /// Used by both exposure writers for the required Mode element; only "AUTO" and "MANUAL"
        /// are produced.
        /// </summary>
        private string Write54_ExposureMode(Ion.Services.Web.OnVif.Common.ExposureMode v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.ExposureMode.AUTO:
                    s = "AUTO";
                    break;
                case Ion.Services.Web.OnVif.Common.ExposureMode.MANUAL:
                    s = "MANUAL";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.ExposureMode");
            }
            return s;
        }
        
        /// <summary>
        /// Writes the 2.0 backlight compensation: a required Mode and a Level written only when
        /// LevelSpecified is true.
        /// </summary>
        private void Write66_BacklightCompensation20(string n, string ns, Ion.Services.Web.OnVif.Common.BacklightCompensation20 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.BacklightCompensation20))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("BacklightCompensation20", "http://www.onvif.org/ver10/schema");
            }
            // Mode text comes from the backlight mode switch shared with the older writer.
            this.WriteElementString("Mode", "http://www.onvif.org/ver10/schema", this.Write52_BacklightCompensationMode(((Ion.Services.Web.OnVif.Common.BacklightCompensationMode)(o.Mode))));
            if (o.LevelSpecified) {
                this.WriteElementStringRaw("Level", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Level))));
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps the two backlight modes to "OFF" and "ON"; any other numeric value throws with its
        /// invariant text.
        /// </summary>
        private string Write52_BacklightCompensationMode(Ion.Services.Web.OnVif.Common.BacklightCompensationMode v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.BacklightCompensationMode.OFF:
                    s = "OFF";
                    break;
                case Ion.Services.Web.OnVif.Common.BacklightCompensationMode.ON:
                    s = "ON";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.BacklightCompensationMode");
            }
            return s;
        }

        /// <summary>
        /// Writes the older imaging settings shape. The optional floats still honor their Specified
        /// flags here, but the nested older-shape writers below emit their numeric members
        /// unconditionally, so zero defaults in those objects appear in the output.
        /// </summary>
        private void Write65_ImagingSettings(string n, string ns, Ion.Services.Web.OnVif.Common.ImagingSettings o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.ImagingSettings))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("ImagingSettings", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a1353 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a1353 != null)) {
                for (int ia1353 = 0; (ia1353 < a1353.Length); ia1353++) {
                    System.Xml.XmlAttribute child = ((System.Xml.XmlAttribute)(a1353[ia1353]));
                    this.WriteXmlAttribute(child, o);
                }
            }
            // Children follow the same sequence as the 2.0 writer but dispatch to the older types'
            // writers.
            this.Write53_BacklightCompensation("BacklightCompensation", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.BacklightCompensation)(o.BacklightCompensation)), false, false);
            if (o.BrightnessSpecified) {
                this.WriteElementStringRaw("Brightness", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Brightness))));
            }
            if (o.ColorSaturationSpecified) {
                this.WriteElementStringRaw("ColorSaturation", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.ColorSaturation))));
            }
            if (o.ContrastSpecified) {
                this.WriteElementStringRaw("Contrast", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Contrast))));
            }
            // Exposure and Focus use the older writers, which write every numeric member
            // regardless of whether it was set.
            this.Write56_Exposure("Exposure", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Exposure)(o.Exposure)), false, false);
            this.Write58_FocusConfiguration("Focus", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FocusConfiguration)(o.Focus)), false, false);
            if (o.IrCutFilterSpecified) {
                this.WriteElementString("IrCutFilter", "http://www.onvif.org/ver10/schema", this.Write59_IrCutFilterMode(((Ion.Services.Web.OnVif.Common.IrCutFilterMode)(o.IrCutFilter))));
            }
            if (o.SharpnessSpecified) {
                this.WriteElementStringRaw("Sharpness", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Sharpness))));
            }
            // The last three children are each skipped when null, in the order WideDynamicRange,
            // WhiteBalance, Extension.
            this.Write61_WideDynamicRange("WideDynamicRange", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.WideDynamicRange)(o.WideDynamicRange)), false, false);
            this.Write63_WhiteBalance("WhiteBalance", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.WhiteBalance)(o.WhiteBalance)), false, false);
            this.Write64_ImagingSettingsExtension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ImagingSettingsExtension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the older imaging settings extension, holding only copied extension nodes.
        /// </summary>
        private void Write64_ImagingSettingsExtension(string n, string ns, Ion.Services.Web.OnVif.Common.ImagingSettingsExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.ImagingSettingsExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("ImagingSettingsExtension", "http://www.onvif.org/ver10/schema");
            }
            // Nodes are copied in array order, each under its own name.
            System.Xml.XmlElement[] a1367 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1367 != null)) {
                for (int ia1367 = 0; (ia1367 < a1367.Length); ia1367++) {
                    if (((a1367[ia1367] != null) 
                                || (a1367[ia1367] == null))) {
                        this.WriteElementLiteral(a1367[ia1367], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a1367[ia1367]);
                    }
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the older white balance shape: copied attributes, then Mode, CrGain and CbGain
        /// always, then any copied extension nodes inline, with no nested Extension element.
        /// </summary>
        private void Write63_WhiteBalance(string n, string ns, Ion.Services.Web.OnVif.Common.WhiteBalance o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.WhiteBalance))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("WhiteBalance", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a1369 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a1369 != null)) {
                for (int ia1369 = 0; (ia1369 < a1369.Length); ia1369++) {
                    System.Xml.XmlAttribute child = ((System.Xml.XmlAttribute)(a1369[ia1369]));
                    this.WriteXmlAttribute(child, o);
                }
            }
            this.WriteElementString("Mode", "http://www.onvif.org/ver10/schema", this.Write62_WhiteBalanceMode(((Ion.Services.Web.OnVif.Common.WhiteBalanceMode)(o.Mode))));
            // Both gains are written unconditionally, so an object whose gains were never assigned
            // still sends CrGain "0" and CbGain "0".
            this.WriteElementStringRaw("CrGain", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.CrGain))));
            this.WriteElementStringRaw("CbGain", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.CbGain))));
            // In this older shape extension nodes follow the gains directly inside WhiteBalance
            // rather than being wrapped in an Extension child.
            System.Xml.XmlElement[] a1372 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1372 != null)) {
                for (int ia1372 = 0; (ia1372 < a1372.Length); ia1372++) {
                    if (((a1372[ia1372] != null) 
                                || (a1372[ia1372] == null))) {
                        this.WriteElementLiteral(a1372[ia1372], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a1372[ia1372]);
                    }
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the older wide dynamic range shape, in which both Mode and Level are required.
        /// </summary>
        private void Write61_WideDynamicRange(string n, string ns, Ion.Services.Web.OnVif.Common.WideDynamicRange o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.WideDynamicRange))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("WideDynamicRange", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementString("Mode", "http://www.onvif.org/ver10/schema", this.Write60_WideDynamicMode(((Ion.Services.Web.OnVif.Common.WideDynamicMode)(o.Mode))));
            // Level is always written; an unset Level goes out as "0".
            this.WriteElementStringRaw("Level", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Level))));
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the older focus shape: copied attributes, then AutoFocusMode and three floats
        /// written unconditionally, then copied extension nodes inline.
        /// </summary>
        private void Write58_FocusConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.FocusConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.FocusConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("FocusConfiguration", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a1377 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a1377 != null)) {
                for (int ia1377 = 0; (ia1377 < a1377.Length); ia1377++) {
                    System.Xml.XmlAttribute child = ((System.Xml.XmlAttribute)(a1377[ia1377]));
                    this.WriteXmlAttribute(child, o);
                }
            }
            this.WriteElementString("AutoFocusMode", "http://www.onvif.org/ver10/schema", this.Write57_AutoFocusMode(((Ion.Services.Web.OnVif.Common.AutoFocusMode)(o.AutoFocusMode))));
            // All three numbers are written every time, in the order DefaultSpeed, NearLimit,
            // FarLimit; unset values appear as "0".
            this.WriteElementStringRaw("DefaultSpeed", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.DefaultSpeed))));
            this.WriteElementStringRaw("NearLimit", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.NearLimit))));
            this.WriteElementStringRaw("FarLimit", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.FarLimit))));
            // Extension nodes sit directly after FarLimit inside Focus, with no wrapping Extension
            // element.
            System.Xml.XmlElement[] a1380 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1380 != null)) {
                for (int ia1380 = 0; (ia1380 < a1380.Length); ia1380++) {
                    if (((a1380[ia1380] != null) 
                                || (a1380[ia1380] == null))) {
                        this.WriteElementLiteral(a1380[ia1380], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a1380[ia1380]);
                    }
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the older exposure shape, where every member is required: Mode and Priority as
        /// enum text, Window when not null, then nine numbers in a fixed order.
        /// </summary>
        private void Write56_Exposure(string n, string ns, Ion.Services.Web.OnVif.Common.Exposure o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Exposure))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("Exposure", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementString("Mode", "http://www.onvif.org/ver10/schema", this.Write54_ExposureMode(((Ion.Services.Web.OnVif.Common.ExposureMode)(o.Mode))));
            // Priority is always converted here, so an out-of-range value throws even though the
            // 2.0 writer would skip it when its flag is unset.
            this.WriteElementString("Priority", "http://www.onvif.org/ver10/schema", this.Write55_ExposurePriority(((Ion.Services.Web.OnVif.Common.ExposurePriority)(o.Priority))));
            this.Write44_Rectangle("Window", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Rectangle)(o.Window)), false, false);
            // The nine values below are written regardless of whether they were set; an exposure
            // object with only Mode assigned still emits MinExposureTime "0" through Iris "0".
            this.WriteElementStringRaw("MinExposureTime", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.MinExposureTime))));
            this.WriteElementStringRaw("MaxExposureTime", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.MaxExposureTime))));
            this.WriteElementStringRaw("MinGain", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.MinGain))));
            this.WriteElementStringRaw("MaxGain", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.MaxGain))));
            this.WriteElementStringRaw("MinIris", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.MinIris))));
            this.WriteElementStringRaw("MaxIris", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.MaxIris))));
            this.WriteElementStringRaw("ExposureTime", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.ExposureTime))));
            this.WriteElementStringRaw("Gain", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Gain))));
            this.WriteElementStringRaw("Iris", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Iris))));
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the older backlight compensation shape, with both Mode and Level always present.
        /// </summary>
        private void Write53_BacklightCompensation(string n, string ns, Ion.Services.Web.OnVif.Common.BacklightCompensation o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.BacklightCompensation))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("BacklightCompensation", "http://www.onvif.org/ver10/schema");
            }
            // Mode uses the same switch as the 2.0 writer, so both shapes produce identical mode
            // text.
            this.WriteElementString("Mode", "http://www.onvif.org/ver10/schema", this.Write52_BacklightCompensationMode(((Ion.Services.Web.OnVif.Common.BacklightCompensationMode)(o.Mode))));
            this.WriteElementStringRaw("Level", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Level))));
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a resolution as two required integer child elements, Width then Height.
        /// </summary>
        private void Write48_VideoResolution(string n, string ns, Ion.Services.Web.OnVif.Common.VideoResolution o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.VideoResolution))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("VideoResolution", "http://www.onvif.org/ver10/schema");
            }
            // Integers are formatted with XmlConvert, for example 1920 and 1080 become "1920" and
            // "1080"; negative values are written as given, such as "-1".
            this.WriteElementStringRaw("Width", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Width))));
            this.WriteElementStringRaw("Height", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Height))));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// The base class requires this override; it registers nothing, so the writer has no
        /// callbacks for referenced or shared objects.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }

}
