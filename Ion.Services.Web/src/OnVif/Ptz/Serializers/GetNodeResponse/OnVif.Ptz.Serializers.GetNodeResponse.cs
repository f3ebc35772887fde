/*
 * Converts a GetNodeResponse object into XML, walking down through the PTZ node it holds and that
 * node's spaces, ranges and extension objects, with one writer method per type. Write83 is the
 * public entry: it starts the document and hands off to Write82, which opens the response element
 * and calls Write81 for the node. Each writer then calls the writers for its children in a fixed
 * element order, so the order of calls here is the order of elements in the output. Every per-type
 * writer follows one pattern. A null object yields nothing, or a nil tag when isNullable is set. A
 * subclass is refused unless needType is set. WriteStartElement and WriteEndElement bracket the
 * content.
 */
namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetNodeResponse {
    /// <remarks/>
    public class XmlSerializationWriterGetNodeResponse : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// This is the entry point, and o must be a GetNodeResponse or the cast in the final call
        /// throws InvalidCastException. A null o still produces a document: it holds only an empty
        /// GetNodeResponse element in the PTZ WSDL namespace.
        /// </summary>
        public void Write83_GetNodeResponse(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"GetNodeResponse", @"http://www.onvif.org/ver20/ptz/wsdl");
                return;
            }
            // Flags the element written next as the top-level one before Write82 opens it.
            TopLevelElement();
            // Both flags are false, so the root must have the exact GetNodeResponse type and
            // carries no xsi:type attribute.
            Write82_GetNodeResponse(@"GetNodeResponse", @"http://www.onvif.org/ver20/ptz/wsdl", ((global::Ion.Services.Web.OnVif.Ptz.GetNodeResponse)o), false, false);
        }

        /// <summary>
        /// Here n and ns give the element name and namespace. isNullable decides whether a null
        /// object writes a nil tag or nothing. needType allows derived types and adds an xsi:type
        /// attribute, here with a null type name.
        /// </summary>
        void Write82_GetNodeResponse(string n, string ns, global::Ion.Services.Web.OnVif.Ptz.GetNodeResponse o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // For example, a subclass of GetNodeResponse passed with needType false throws here,
            // before any tag is written.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Ptz.GetNodeResponse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/ptz/wsdl");
            // The node is written with isNullable false, so a null PTZNode leaves the response
            // element empty instead of holding a nil marker.
            Write81_PTZNode(@"PTZNode", @"http://www.onvif.org/ver20/ptz/wsdl", ((global::Ion.Services.Web.OnVif.Common.PTZNode)o.PTZNode), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// After WriteStartElement, the attributes go first: token, then FixedHomePosition, then
        /// any extra AnyAttr. Only then come the child elements Name, SupportedPTZSpaces,
        /// MaximumNumberOfPresets, HomeSupported, AuxiliaryCommands and Extension, because
        /// attributes cannot follow a child element.
        /// </summary>
        void Write81_PTZNode(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZNode o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.PTZNode)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZNode", @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"token", @"", ((global::System.String)o.token));
            // FixedHomePosition is written only when its Specified flag is true, so a false value
            // and an unset value can be told apart. When the flag is false, the attribute is left
            // out entirely.
            if (((global::Ion.Services.Web.OnVif.Common.PTZNode)o).FixedHomePositionSpecified) {
                // XmlConvert.ToString on a bool gives the lower-case XML Schema forms "true" or
                // "false".
                WriteAttribute(@"FixedHomePosition", @"", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::Ion.Services.Web.OnVif.Common.PTZNode)o).FixedHomePosition));
            }
            // Extra attributes from AnyAttr are copied after the named ones, in array order. A
            // null array adds none.
            global::System.Xml.XmlAttribute[] a8 = (global::System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.PTZNode)o).AnyAttr;
            if (a8 != null) {
                for (int ia8 = 0; ia8 < a8.Length; ia8++) {
                    global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a8[ia8];
                    WriteXmlAttribute(attr, o);
                }
            }
            // Child elements use the ver10 schema namespace, while the response wrapper above uses
            // the ver20 PTZ WSDL namespace.
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.Name));
            Write75_PTZSpaces(@"SupportedPTZSpaces", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o.SupportedPTZSpaces), false, false);
            // MaximumNumberOfPresets and HomeSupported have no Specified flag, so they are written
            // every time. For example, 0 presets gives a MaximumNumberOfPresets element with text
            // 0. The Raw variant skips escaping, and XmlConvert's number and bool text holds no
            // characters that need it.
            WriteElementStringRaw(@"MaximumNumberOfPresets", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Int32)((global::Ion.Services.Web.OnVif.Common.PTZNode)o).MaximumNumberOfPresets));
            WriteElementStringRaw(@"HomeSupported", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::Ion.Services.Web.OnVif.Common.PTZNode)o).HomeSupported));
            // Each AuxiliaryCommands string becomes its own sibling element with no wrapper, in
            // array order. For example, two strings give two AuxiliaryCommands elements, and a
            // null array gives none.
            global::System.String[] a184 = (global::System.String[])((global::Ion.Services.Web.OnVif.Common.PTZNode)o).AuxiliaryCommands;
            if (a184 != null) {
                for (int ia184 = 0; ia184 < a184.Length; ia184++) {
                    WriteElementString(@"AuxiliaryCommands", @"http://www.onvif.org/ver10/schema", ((global::System.String)a184[ia184]));
                }
            }
            // The extension is written last, matching its place after all the named children.
            Write80_PTZNodeExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PTZNodeExtension)o.Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// The wildcard elements in Any are emitted first, then SupportedPresetTour, then a nested
        /// Extension of type PTZNodeExtension2.
        /// </summary>
        void Write80_PTZNodeExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZNodeExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.PTZNodeExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZNodeExtension", @"http://www.onvif.org/ver10/schema");
            // Each entry of Any is handed to WriteElementLiteral in array order. The final true
            // argument marks it as wildcard content and not as a named member.
            global::System.Xml.XmlElement[] ia6 = (global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.PTZNodeExtension)o).Any;
            if (ia6 != null) {
                for (int iia6 = 0; iia6 < ia6.Length; iia6++) {
                    if (((global::System.Xml.XmlElement)ia6[iia6] != null) || (ia6[iia6] == null)) {
                        WriteElementLiteral(((global::System.Xml.XmlElement)ia6[iia6]), "", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(ia6[iia6]);
                }
            }
            // SupportedPresetTour and the nested Extension are both optional here: a null value
            // writes no element because isNullable is false.
            Write78_PTZPresetTourSupported(@"SupportedPresetTour", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PTZPresetTourSupported)o.SupportedPresetTour), false, false);
            Write79_PTZNodeExtension2(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PTZNodeExtension2)o.Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// This extension level holds only wildcard content in Any; it writes no named children.
        /// </summary>
        void Write79_PTZNodeExtension2(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZNodeExtension2 o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.PTZNodeExtension2)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZNodeExtension2", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlElement[] ia6 = (global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.PTZNodeExtension2)o).Any;
            if (ia6 != null) {
                for (int iia6 = 0; iia6 < ia6.Length; iia6++) {
                    if (((global::System.Xml.XmlElement)ia6[iia6] != null) || (ia6[iia6] == null)) {
                        WriteElementLiteral(((global::System.Xml.XmlElement)ia6[iia6]), "", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(ia6[iia6]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the extra attributes, then MaximumNumberOfPresetTours, then one element per
        /// supported operation, then the extension.
        /// </summary>
        void Write78_PTZPresetTourSupported(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZPresetTourSupported o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.PTZPresetTourSupported)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZPresetTourSupported", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlAttribute[] a8 = (global::System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.PTZPresetTourSupported)o).AnyAttr;
            if (a8 != null) {
                for (int ia8 = 0; ia8 < a8.Length; ia8++) {
                    global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a8[ia8];
                    WriteXmlAttribute(attr, o);
                }
            }
            // This count is written every time, even when it is 0.
            WriteElementStringRaw(@"MaximumNumberOfPresetTours", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Int32)((global::Ion.Services.Web.OnVif.Common.PTZPresetTourSupported)o).MaximumNumberOfPresetTours));
            global::Ion.Services.Web.OnVif.Common.PTZPresetTourOperation[] a125 = (global::Ion.Services.Web.OnVif.Common.PTZPresetTourOperation[])((global::Ion.Services.Web.OnVif.Common.PTZPresetTourSupported)o).PTZPresetTourOperation;
            if (a125 != null) {
                for (int ia125 = 0; ia125 < a125.Length; ia125++) {
                    // Each enum value is turned into text by Write76 before WriteElementString
                    // runs. An undefined value throws there, leaving the PTZPresetTourSupported
                    // element open.
                    WriteElementString(@"PTZPresetTourOperation", @"http://www.onvif.org/ver10/schema", Write76_PTZPresetTourOperation(((global::Ion.Services.Web.OnVif.Common.PTZPresetTourOperation)a125[ia125])));
                }
            }
            // Write77_Item handles the PTZPresetTourSupportedExtension type, which holds only
            // wildcard elements.
            Write77_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PTZPresetTourSupportedExtension)o.Extension), false, false);
            WriteEndElement(o);
        }

        void Write77_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZPresetTourSupportedExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.PTZPresetTourSupportedExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZPresetTourSupportedExtension", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlElement[] ia6 = (global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.PTZPresetTourSupportedExtension)o).Any;
            if (ia6 != null) {
                for (int iia6 = 0; iia6 < ia6.Length; iia6++) {
                    if (((global::System.Xml.XmlElement)ia6[iia6] != null) || (ia6[iia6] == null)) {
                        WriteElementLiteral(((global::System.Xml.XmlElement)ia6[iia6]), "", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(ia6[iia6]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps the four named members to their own names as text. Any other numeric value reaches
        /// the default branch: for example, (PTZPresetTourOperation)7 throws with "7" and the
        /// enum's full type name, formatted with the invariant culture.
        /// </summary>
        string Write76_PTZPresetTourOperation(global::Ion.Services.Web.OnVif.Common.PTZPresetTourOperation v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.PTZPresetTourOperation.Start: s = @"Start"; break;
                case global::Ion.Services.Web.OnVif.Common.PTZPresetTourOperation.Stop: s = @"Stop"; break;
                case global::Ion.Services.Web.OnVif.Common.PTZPresetTourOperation.Pause: s = @"Pause"; break;
                case global::Ion.Services.Web.OnVif.Common.PTZPresetTourOperation.Extended: s = @"Extended"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.PTZPresetTourOperation");
            }
            return s;
        }

        /// <summary>
        /// Writes eight arrays in a fixed order: absolute pan-tilt, absolute zoom, relative
        /// pan-tilt, relative zoom, continuous pan-tilt velocity, continuous zoom velocity,
        /// pan-tilt speed and zoom speed, then Extension. Each entry becomes its own element named
        /// after its array. Entries of Space2DDescription type go through Write72, and entries of
        /// Space1DDescription type go through Write73.
        /// </summary>
        void Write75_PTZSpaces(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZSpaces o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.PTZSpaces)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZSpaces", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlAttribute[] a8 = (global::System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o).AnyAttr;
            if (a8 != null) {
                for (int ia8 = 0; ia8 < a8.Length; ia8++) {
                    global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a8[ia8];
                    WriteXmlAttribute(attr, o);
                }
            }
            global::Ion.Services.Web.OnVif.Common.Space2DDescription[] a11 = (global::Ion.Services.Web.OnVif.Common.Space2DDescription[])((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o).AbsolutePanTiltPositionSpace;
            if (a11 != null) {
                for (int ia11 = 0; ia11 < a11.Length; ia11++) {
                    // A null entry inside an array is skipped with no element, because isNullable
                    // is false. A null array writes nothing.
                    Write72_Space2DDescription(@"AbsolutePanTiltPositionSpace", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Space2DDescription)a11[ia11]), false, false);
                }
            }
            global::Ion.Services.Web.OnVif.Common.Space1DDescription[] a29 = (global::Ion.Services.Web.OnVif.Common.Space1DDescription[])((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o).AbsoluteZoomPositionSpace;
            if (a29 != null) {
                for (int ia29 = 0; ia29 < a29.Length; ia29++) {
                    Write73_Space1DDescription(@"AbsoluteZoomPositionSpace", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Space1DDescription)a29[ia29]), false, false);
                }
            }
            global::Ion.Services.Web.OnVif.Common.Space2DDescription[] a47 = (global::Ion.Services.Web.OnVif.Common.Space2DDescription[])((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o).RelativePanTiltTranslationSpace;
            if (a47 != null) {
                for (int ia47 = 0; ia47 < a47.Length; ia47++) {
                    Write72_Space2DDescription(@"RelativePanTiltTranslationSpace", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Space2DDescription)a47[ia47]), false, false);
                }
            }
            global::Ion.Services.Web.OnVif.Common.Space1DDescription[] a65 = (global::Ion.Services.Web.OnVif.Common.Space1DDescription[])((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o).RelativeZoomTranslationSpace;
            if (a65 != null) {
                for (int ia65 = 0; ia65 < a65.Length; ia65++) {
                    Write73_Space1DDescription(@"RelativeZoomTranslationSpace", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Space1DDescription)a65[ia65]), false, false);
                }
            }
            global::Ion.Services.Web.OnVif.Common.Space2DDescription[] a83 = (global::Ion.Services.Web.OnVif.Common.Space2DDescription[])((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o).ContinuousPanTiltVelocitySpace;
            if (a83 != null) {
                for (int ia83 = 0; ia83 < a83.Length; ia83++) {
                    Write72_Space2DDescription(@"ContinuousPanTiltVelocitySpace", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Space2DDescription)a83[ia83]), false, false);
                }
            }
            global::Ion.Services.Web.OnVif.Common.Space1DDescription[] a101 = (global::Ion.Services.Web.OnVif.Common.Space1DDescription[])((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o).ContinuousZoomVelocitySpace;
            if (a101 != null) {
                for (int ia101 = 0; ia101 < a101.Length; ia101++) {
                    Write73_Space1DDescription(@"ContinuousZoomVelocitySpace", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Space1DDescription)a101[ia101]), false, false);
                }
            }
            // PanTiltSpeedSpace holds Space1DDescription entries, so each of its elements carries
            // only an XRange.
            global::Ion.Services.Web.OnVif.Common.Space1DDescription[] a119 = (global::Ion.Services.Web.OnVif.Common.Space1DDescription[])((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o).PanTiltSpeedSpace;
            if (a119 != null) {
                for (int ia119 = 0; ia119 < a119.Length; ia119++) {
                    Write73_Space1DDescription(@"PanTiltSpeedSpace", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Space1DDescription)a119[ia119]), false, false);
                }
            }
            global::Ion.Services.Web.OnVif.Common.Space1DDescription[] a137 = (global::Ion.Services.Web.OnVif.Common.Space1DDescription[])((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o).ZoomSpeedSpace;
            if (a137 != null) {
                for (int ia137 = 0; ia137 < a137.Length; ia137++) {
                    Write73_Space1DDescription(@"ZoomSpeedSpace", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Space1DDescription)a137[ia137]), false, false);
                }
            }
            Write74_PTZSpacesExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PTZSpacesExtension)o.Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Copies the wildcard elements in Any and nothing else.
        /// </summary>
        void Write74_PTZSpacesExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZSpacesExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.PTZSpacesExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZSpacesExtension", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlElement[] ia6 = (global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.PTZSpacesExtension)o).Any;
            if (ia6 != null) {
                for (int iia6 = 0; iia6 < ia6.Length; iia6++) {
                    if (((global::System.Xml.XmlElement)ia6[iia6] != null) || (ia6[iia6] == null)) {
                        WriteElementLiteral(((global::System.Xml.XmlElement)ia6[iia6]), "", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(ia6[iia6]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes URI and then a single XRange. A null XRange writes no range element.
        /// </summary>
        void Write73_Space1DDescription(string n, string ns, global::Ion.Services.Web.OnVif.Common.Space1DDescription o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Space1DDescription)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Space1DDescription", @"http://www.onvif.org/ver10/schema");
            WriteElementString(@"URI", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.URI));
            Write71_FloatRange(@"XRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FloatRange)o.XRange), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes Min and Max every time, with no check that Min is at most Max. XmlConvert gives
        /// "INF", "-INF" or "NaN" for special floats. For example, Min -1 and Max 1 give Min and
        /// Max elements with text -1 and 1.
        /// </summary>
        void Write71_FloatRange(string n, string ns, global::Ion.Services.Web.OnVif.Common.FloatRange o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.FloatRange)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"FloatRange", @"http://www.onvif.org/ver10/schema");
            WriteElementStringRaw(@"Min", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Single)((global::Ion.Services.Web.OnVif.Common.FloatRange)o).Min));
            WriteElementStringRaw(@"Max", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Single)((global::Ion.Services.Web.OnVif.Common.FloatRange)o).Max));
            WriteEndElement(o);
        }

        /// <summary>
        /// This is the same as the 1D writer with a YRange added after XRange, so each 2D space has
        /// URI, XRange and YRange in that order.
        /// </summary>
        void Write72_Space2DDescription(string n, string ns, global::Ion.Services.Web.OnVif.Common.Space2DDescription o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Space2DDescription)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Space2DDescription", @"http://www.onvif.org/ver10/schema");
            WriteElementString(@"URI", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.URI));
            Write71_FloatRange(@"XRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FloatRange)o.XRange), false, false);
            Write71_FloatRange(@"YRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FloatRange)o.YRange), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// No callbacks are registered, so writing these types calls none.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
