/*
 * Serializes a PTZ GetNodesResponse object graph to XML. The public Write83 is the entry point,
 * and it descends through one private writer method per type. Each method follows the same shape:
 * handle null, check the exact type, open the element, write attributes, write child elements in a
 * fixed order, then close. The response and its PTZNode wrappers use the ver20 PTZ wsdl namespace,
 * while everything inside a node uses the ver10 schema namespace. Calls are strictly nested, so
 * each WriteEndElement closes the element its own method opened. The only shared state is the base
 * class's output writer.
 */
namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetNodesResponse {
    
    
    public class XmlSerializationWriterGetNodesResponse : System.Xml.Serialization.XmlSerializationWriter {

        /// <summary>
        /// Public entry point. It starts the document and writes a single root element. The object
        /// is cast straight to GetNodesResponse, so any other object type fails at the cast before
        /// anything below runs.
        /// </summary>
        public void Write83_GetNodesResponse(object o) {
            this.WriteStartDocument();
            // A null response still produces a root: an empty GetNodesResponse tag in the PTZ wsdl
            // namespace, with no children and no nil marker.
            if ((o == null)) {
                this.WriteEmptyTag("GetNodesResponse", "http://www.onvif.org/ver20/ptz/wsdl");
                return;
            }
            // Marks the next element as top level before the root is written, which is the base
            // class's cue for how it handles namespace declarations on the outermost element.
            this.TopLevelElement();
            // The root is written with isNullable and needType both false, so the exact-type check
            // in the next method applies to it.
            this.Write82_GetNodesResponse("GetNodesResponse", "http://www.onvif.org/ver20/ptz/wsdl", ((Ion.Services.Web.OnVif.Ptz.GetNodesResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Writes the response element and one PTZNode child per array entry. Every writer method
        /// here takes the same parameters: element name, namespace, object, isNullable (write a nil
        /// tag for null) and needType (write an xsi:type attribute and skip the exact-type check).
        /// </summary>
        private void Write82_GetNodesResponse(string n, string ns, Ion.Services.Web.OnVif.Ptz.GetNodesResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                // Every caller in this class passes false for isNullable. A null object is
                // therefore silently left out of the output rather than written as a nil tag.
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Without a requested xsi:type, only the exact declared type is accepted. A subclass
            // instance throws here instead of being written as if it were the base type, which
            // would lose its extra data.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Ptz.GetNodesResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                // Unlike the other writers, this passes a null type name, so the xsi:type branch
                // here carries only the namespace.
                this.WriteXsiType(null, "http://www.onvif.org/ver20/ptz/wsdl");
            }
            Ion.Services.Web.OnVif.Common.PTZNode[] a = ((Ion.Services.Web.OnVif.Common.PTZNode[])(o.PTZNode));
            // A null PTZNode array writes no children at all. A null entry inside the array is
            // skipped by Write81's own null check, so a three-entry array holding one null yields
            // two PTZNode elements.
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    // Node elements are named in the wsdl namespace, but Write81 writes their
                    // contents in the schema namespace.
                    this.Write81_PTZNode("PTZNode", "http://www.onvif.org/ver20/ptz/wsdl", a[ia], false, false);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one PTZ node. All attributes must come before any child element, because once
        /// content has started the underlying writer can no longer add attributes to the open tag.
        /// After the attributes come the child elements in fixed sequence: Name,
        /// SupportedPTZSpaces, MaximumNumberOfPresets, HomeSupported, AuxiliaryCommands and
        /// Extension. Moving a line here changes the element order in the output.
        /// </summary>
        private void Write81_PTZNode(string n, string ns, Ion.Services.Web.OnVif.Common.PTZNode o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZNode))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("PTZNode", "http://www.onvif.org/ver10/schema");
            }
            // The token attribute is written unqualified, in the empty namespace, rather than in
            // the schema namespace.
            this.WriteAttribute("token", "", ((string)(o.token)));
            // FixedHomePosition is a value type, so a separate Specified flag decides whether it
            // appears. With the flag false the attribute is omitted even if the bool is true. With
            // the flag true, the value is written as "true" or "false".
            if (o.FixedHomePositionSpecified) {
                this.WriteAttribute("FixedHomePosition", "", System.Xml.XmlConvert.ToString(((bool)(o.FixedHomePosition))));
            }
            // Extra attributes held on the object are copied onto the element after the known
            // ones, each passed with the owning object for context.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute xmlsharptmp = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(xmlsharptmp, o);
                }
            }
            this.WriteElementString("Name", "http://www.onvif.org/ver10/schema", o.Name);
            this.Write75_PTZSpaces("SupportedPTZSpaces", "http://www.onvif.org/ver10/schema", o.SupportedPTZSpaces, false, false);
            // Raw writes skip text escaping, which is fine here because XmlConvert output for
            // numbers and bools contains no markup characters. For example, 16 presets become
            // <MaximumNumberOfPresets>16</MaximumNumberOfPresets>. These two elements are always
            // written, even when the values are 0 and false.
            this.WriteElementStringRaw("MaximumNumberOfPresets", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.MaximumNumberOfPresets))));
            this.WriteElementStringRaw("HomeSupported", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.HomeSupported))));
            // Each auxiliary command becomes its own repeated AuxiliaryCommands element. A null
            // array writes none.
            string[] b = ((string[])(o.AuxiliaryCommands));
            if ((b != null)) {
                for (int ib = 0; (ib < b.Length); ib = (ib + 1)) {
                    this.WriteElementString("AuxiliaryCommands", "http://www.onvif.org/ver10/schema", b[ib]);
                }
            }
            // A null Extension is omitted entirely, because isNullable is false.
            this.Write80_PTZNodeExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the node extension. Its open-content elements come first, followed by
        /// SupportedPresetTour and then a nested Extension of the next extension type. This
        /// ordering puts arbitrary elements ahead of the known ones inside this element.
        /// </summary>
        private void Write80_PTZNodeExtension(string n, string ns, Ion.Services.Web.OnVif.Common.PTZNodeExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZNodeExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("PTZNodeExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])(o.Any));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    if (((a[ia] != null) 
                                || (a[ia] == null))) {
                        // Each held XmlElement is written as-is. The empty name argument means the
                        // element keeps its own name and namespace, and the final true marks it as
                        // open (any) content.
                        this.WriteElementLiteral(a[ia], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            // Preset tour support is written through Write78. When SupportedPresetTour is null,
            // nothing appears between the any-content and the nested Extension.
            this.Write78_PTZPresetTourSupported("SupportedPresetTour", "http://www.onvif.org/ver10/schema", o.SupportedPresetTour, false, false);
            this.Write79_PTZNodeExtension2("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the second-level node extension, which holds only open-content elements and has
        /// no known children.
        /// </summary>
        private void Write79_PTZNodeExtension2(string n, string ns, Ion.Services.Web.OnVif.Common.PTZNodeExtension2 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZNodeExtension2))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("PTZNodeExtension2", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])(o.Any));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    if (((a[ia] != null) 
                                || (a[ia] == null))) {
                        this.WriteElementLiteral(a[ia], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes preset tour support: extra attributes first, then the tour count, each supported
        /// operation as text, and finally its own Extension.
        /// </summary>
        private void Write78_PTZPresetTourSupported(string n, string ns, Ion.Services.Web.OnVif.Common.PTZPresetTourSupported o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourSupported))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("PTZPresetTourSupported", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute xmlsharptmp = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(xmlsharptmp, o);
                }
            }
            // The tour count is always written, including 0. Its value comes from XmlConvert in
            // invariant form, so 4 becomes "4".
            this.WriteElementStringRaw("MaximumNumberOfPresetTours", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.MaximumNumberOfPresetTours))));
            Ion.Services.Web.OnVif.Common.PTZPresetTourOperation[] b = ((Ion.Services.Web.OnVif.Common.PTZPresetTourOperation[])(o.PTZPresetTourOperation));
            if ((b != null)) {
                for (int ib = 0; (ib < b.Length); ib = (ib + 1)) {
                    // Each operation becomes a text-only PTZPresetTourOperation element whose
                    // content is the enum name from Write76. Escaping is applied here, unlike the
                    // raw numeric writes.
                    this.WriteElementString("PTZPresetTourOperation", "http://www.onvif.org/ver10/schema", this.Write76_PTZPresetTourOperation(b[ib]));
                }
            }
            // A null Extension adds nothing, so a tour support object with no extension closes
            // right after its operations.
            this.Write77_Item("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the preset tour support extension, which holds only open-content elements.
        /// </summary>
        private void Write77_Item(string n, string ns, Ion.Services.Web.OnVif.Common.PTZPresetTourSupportedExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourSupportedExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("PTZPresetTourSupportedExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])(o.Any));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    if (((a[ia] != null) 
                                || (a[ia] == null))) {
                        this.WriteElementLiteral(a[ia], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps each known PTZPresetTourOperation member to its XML text. The output text matches
        /// the member name, so Pause yields "Pause". Adding a member to the enum without a case
        /// here makes serializing that value throw.
        /// </summary>
        private string Write76_PTZPresetTourOperation(Ion.Services.Web.OnVif.Common.PTZPresetTourOperation v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.PTZPresetTourOperation.Start:
                    s = "Start";
                    break;
                case Ion.Services.Web.OnVif.Common.PTZPresetTourOperation.Stop:
                    s = "Stop";
                    break;
                case Ion.Services.Web.OnVif.Common.PTZPresetTourOperation.Pause:
                    s = "Pause";
                    break;
                case Ion.Services.Web.OnVif.Common.PTZPresetTourOperation.Extended:
                    s = "Extended";
                    break;
                default:
                    // An undefined value, such as an integer cast to the enum, is reported by its
                    // numeric form in invariant culture. For example, a value of 9 gives "9" in
                    // the exception message.
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.PTZPresetTourOperation");
            }
            return s;
        }
        
        /// <summary>
        /// Writes a node's supported coordinate spaces. Extra attributes come first, then eight
        /// repeated groups in fixed order, then Extension. Each group is written only when its
        /// array is non-null. Groups of 2D spaces go through Write72 and 1D spaces through Write73,
        /// and the choice of method follows the array's element type, not the group name.
        /// </summary>
        private void Write75_PTZSpaces(string n, string ns, Ion.Services.Web.OnVif.Common.PTZSpaces o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZSpaces))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("PTZSpaces", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute xmlsharptmp = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(xmlsharptmp, o);
                }
            }
            // An array with two entries produces two consecutive AbsolutePanTiltPositionSpace
            // elements. Null entries are dropped by the writer's own null check.
            Ion.Services.Web.OnVif.Common.Space2DDescription[] b = ((Ion.Services.Web.OnVif.Common.Space2DDescription[])(o.AbsolutePanTiltPositionSpace));
            if ((b != null)) {
                for (int ib = 0; (ib < b.Length); ib = (ib + 1)) {
                    this.Write72_Space2DDescription("AbsolutePanTiltPositionSpace", "http://www.onvif.org/ver10/schema", b[ib], false, false);
                }
            }
            Ion.Services.Web.OnVif.Common.Space1DDescription[] c = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(o.AbsoluteZoomPositionSpace));
            if ((c != null)) {
                for (int ic = 0; (ic < c.Length); ic = (ic + 1)) {
                    this.Write73_Space1DDescription("AbsoluteZoomPositionSpace", "http://www.onvif.org/ver10/schema", c[ic], false, false);
                }
            }
            Ion.Services.Web.OnVif.Common.Space2DDescription[] d = ((Ion.Services.Web.OnVif.Common.Space2DDescription[])(o.RelativePanTiltTranslationSpace));
            if ((d != null)) {
                for (int id = 0; (id < d.Length); id = (id + 1)) {
                    this.Write72_Space2DDescription("RelativePanTiltTranslationSpace", "http://www.onvif.org/ver10/schema", d[id], false, false);
                }
            }
            Ion.Services.Web.OnVif.Common.Space1DDescription[] e = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(o.RelativeZoomTranslationSpace));
            if ((e != null)) {
                for (int ie = 0; (ie < e.Length); ie = (ie + 1)) {
                    this.Write73_Space1DDescription("RelativeZoomTranslationSpace", "http://www.onvif.org/ver10/schema", e[ie], false, false);
                }
            }
            Ion.Services.Web.OnVif.Common.Space2DDescription[] f = ((Ion.Services.Web.OnVif.Common.Space2DDescription[])(o.ContinuousPanTiltVelocitySpace));
            if ((f != null)) {
                for (int ify = 0; (ify < f.Length); ify = (ify + 1)) {
                    this.Write72_Space2DDescription("ContinuousPanTiltVelocitySpace", "http://www.onvif.org/ver10/schema", f[ify], false, false);
                }
            }
            Ion.Services.Web.OnVif.Common.Space1DDescription[] g = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(o.ContinuousZoomVelocitySpace));
            if ((g != null)) {
                for (int ig = 0; (ig < g.Length); ig = (ig + 1)) {
                    this.Write73_Space1DDescription("ContinuousZoomVelocitySpace", "http://www.onvif.org/ver10/schema", g[ig], false, false);
                }
            }
            // PanTiltSpeedSpace holds 1D descriptions, so it carries only an XRange despite
            // covering pan and tilt.
            Ion.Services.Web.OnVif.Common.Space1DDescription[] h = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(o.PanTiltSpeedSpace));
            if ((h != null)) {
                for (int ih = 0; (ih < h.Length); ih = (ih + 1)) {
                    this.Write73_Space1DDescription("PanTiltSpeedSpace", "http://www.onvif.org/ver10/schema", h[ih], false, false);
                }
            }
            Ion.Services.Web.OnVif.Common.Space1DDescription[] i = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(o.ZoomSpeedSpace));
            if ((i != null)) {
                for (int ii = 0; (ii < i.Length); ii = (ii + 1)) {
                    this.Write73_Space1DDescription("ZoomSpeedSpace", "http://www.onvif.org/ver10/schema", i[ii], false, false);
                }
            }
            // Extension closes the sequence after all eight space groups. It is omitted when null.
            this.Write74_PTZSpacesExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the spaces extension, which holds only open-content elements.
        /// </summary>
        private void Write74_PTZSpacesExtension(string n, string ns, Ion.Services.Web.OnVif.Common.PTZSpacesExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZSpacesExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("PTZSpacesExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])(o.Any));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    if (((a[ia] != null) 
                                || (a[ia] == null))) {
                        this.WriteElementLiteral(a[ia], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a one-dimensional space as its URI followed by a single XRange. A null URI leaves
        /// the URI element out, because the string writer skips null values.
        /// </summary>
        private void Write73_Space1DDescription(string n, string ns, Ion.Services.Web.OnVif.Common.Space1DDescription o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Space1DDescription))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("Space1DDescription", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementString("URI", "http://www.onvif.org/ver10/schema", o.URI);
            // A null XRange is omitted, so the element may contain only its URI.
            this.Write71_FloatRange("XRange", "http://www.onvif.org/ver10/schema", o.XRange, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a numeric range as Min then Max. No check ensures Min is not greater than Max;
        /// the values are written as stored.
        /// </summary>
        private void Write71_FloatRange(string n, string ns, Ion.Services.Web.OnVif.Common.FloatRange o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.FloatRange))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("FloatRange", "http://www.onvif.org/ver10/schema");
            }
            // XmlConvert formats floats in invariant, schema-compatible form, so -1 becomes "-1"
            // and 0.5 becomes "0.5". Infinities become "INF" or "-INF", and NaN becomes "NaN".
            // Both elements are always written.
            this.WriteElementStringRaw("Min", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Min))));
            this.WriteElementStringRaw("Max", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Max))));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a two-dimensional space as URI, then XRange, then YRange, each through the same
        /// helpers as the 1D case.
        /// </summary>
        private void Write72_Space2DDescription(string n, string ns, Ion.Services.Web.OnVif.Common.Space2DDescription o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Space2DDescription))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("Space2DDescription", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementString("URI", "http://www.onvif.org/ver10/schema", o.URI);
            this.Write71_FloatRange("XRange", "http://www.onvif.org/ver10/schema", o.XRange, false, false);
            this.Write71_FloatRange("YRange", "http://www.onvif.org/ver10/schema", o.YRange, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Registers no callbacks. The base class requires this override, and no custom
        /// serialization hooks are needed for these types.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
