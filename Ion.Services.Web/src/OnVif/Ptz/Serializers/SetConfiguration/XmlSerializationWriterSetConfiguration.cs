/*
 * Turns a SetConfiguration request object into XML by walking its PTZ configuration tree depth
 * first. The public Write75_SetConfiguration starts the document and hands the root to a private
 * writer for its type. Each writer emits its start tag, then its attributes, then its child
 * elements in a fixed order, calling the writer for each nested type, and closes its tag before
 * returning. Every nested call passes isNullable and needType as false, so a null child is left
 * out entirely and an object whose runtime type differs from the declared type raises an
 * exception. All output goes through the base class's writer, so every start call must keep its
 * matching end call.
 */
namespace Ion.Services.Web.OnVif.Ptz.Serializers.SetConfiguration {
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Builds on XmlSerializationWriter, which supplies the element, attribute, type-check and
    /// exception helpers; this subclass only fixes the names, namespaces and order of what the
    /// SetConfiguration message contains.
    /// </summary>
    public class XmlSerializationWriterSetConfiguration : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// Entry point, meant to be called once per output document. A null argument still gives a
        /// complete document whose only content is an empty SetConfiguration element. Otherwise the
        /// cast on the last line throws InvalidCastException when o is not a SetConfiguration,
        /// before anything beyond the document start is written.
        /// </summary>
        public void Write75_SetConfiguration(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"SetConfiguration", @"http://www.onvif.org/ver20/ptz/wsdl");
                return;
            }
            TopLevelElement();
            Write74_SetConfiguration(@"SetConfiguration", @"http://www.onvif.org/ver20/ptz/wsdl", ((global::Ion.Services.Web.OnVif.Ptz.SetConfiguration)o), false, false);
        }

        /// <summary>
        /// Writes the request root. With isNullable false a null object writes nothing. The type
        /// check compares types for exact equality, so a subclass of SetConfiguration throws unless
        /// needType is true. Children come out in order: PTZConfiguration in the same namespace as
        /// the request, then ForcePersistence.
        /// </summary>
        void Write74_SetConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Ptz.SetConfiguration o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Ptz.SetConfiguration))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/ptz/wsdl");
            Write73_PTZConfiguration(@"PTZConfiguration", @"http://www.onvif.org/ver20/ptz/wsdl", o.PTZConfiguration, false, false);
            // ForcePersistence is always written, even when PTZConfiguration was dropped as null.
            // XmlConvert gives the lowercase forms "true" or "false", which need no escaping, so
            // the raw write is used.
            WriteElementStringRaw(@"ForcePersistence", @"http://www.onvif.org/ver20/ptz/wsdl", System.Xml.XmlConvert.ToString((bool)o.ForcePersistence));
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one PTZ configuration. The caller's ns sets only this outer tag; every attribute
        /// and child below uses the common schema namespace, so changing ns does not move the
        /// children. Subclass instances throw here, as in every writer, because needType is always
        /// false.
        /// </summary>
        void Write73_PTZConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZConfiguration o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.PTZConfiguration))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZConfiguration", @"http://www.onvif.org/ver10/schema");
            // Attributes must be written before the first child element, because writing a child
            // closes the start tag and no attribute can be added after that. Keep this line and
            // the AnyAttr loop ahead of Name. A null token writes no token attribute.
            WriteAttribute(@"token", @"", ((global::System.String)o.@token));
            {
                // Extra attributes kept on the object are written back with their own names and
                // namespaces, after token. A null array adds no attributes.
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute xmlAttribute = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(xmlAttribute, o);
                    }
                }
            }
            // The children follow a fixed sequence, so moving any of these lines changes the
            // element order in the output. A null string value is skipped by WriteElementString,
            // so an unset Name or space URI leaves no element behind.
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Name));
            // UseCount is an int, so it is always present. XmlConvert formats it without culture,
            // for example 12 gives "12" and -1 gives "-1".
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.@UseCount));
            WriteElementString(@"NodeToken", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@NodeToken));
            WriteElementString(@"DefaultAbsolutePantTiltPositionSpace", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@DefaultAbsolutePantTiltPositionSpace));
            WriteElementString(@"DefaultAbsoluteZoomPositionSpace", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@DefaultAbsoluteZoomPositionSpace));
            WriteElementString(@"DefaultRelativePanTiltTranslationSpace", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@DefaultRelativePanTiltTranslationSpace));
            WriteElementString(@"DefaultRelativeZoomTranslationSpace", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@DefaultRelativeZoomTranslationSpace));
            WriteElementString(@"DefaultContinuousPanTiltVelocitySpace", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@DefaultContinuousPanTiltVelocitySpace));
            WriteElementString(@"DefaultContinuousZoomVelocitySpace", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@DefaultContinuousZoomVelocitySpace));
            // DefaultPTZSpeed sits between the continuous zoom space and the timeout. A null speed
            // leaves no element.
            Write59_PTZSpeed(@"DefaultPTZSpeed", @"http://www.onvif.org/ver10/schema", o.@DefaultPTZSpeed, false, false);
            // DefaultPTZTimeout is a string copied without conversion, so the caller supplies it
            // already in the form the receiver expects.
            WriteElementString(@"DefaultPTZTimeout", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@DefaultPTZTimeout));
            Write62_PanTiltLimits(@"PanTiltLimits", @"http://www.onvif.org/ver10/schema", o.@PanTiltLimits, false, false);
            Write64_ZoomLimits(@"ZoomLimits", @"http://www.onvif.org/ver10/schema", o.@ZoomLimits, false, false);
            // The extension chain starts here: this Extension holds PTControlDirection and a
            // further Extension, each written only when non-null.
            Write72_PTZConfigurationExtension(@"Extension", @"http://www.onvif.org/ver10/schema", o.@Extension, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the first configuration extension: the open-ended elements first, then
        /// PTControlDirection, then the second-level Extension. It has no attribute array, so
        /// nothing is written between the start tag and the stored elements.
        /// </summary>
        void Write72_PTZConfigurationExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZConfigurationExtension o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.PTZConfigurationExtension))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            {
                // WriteElementLiteral is called with an empty name and any set to true, so each
                // stored XmlElement is written as is, under its own name and namespace, instead of
                // being wrapped in a new element.
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        // Null entries are skipped, so an array of [e1, null, e2] writes e1 and
                        // then e2. The same loop appears in every writer that holds stored
                        // elements.
                        if (a[ia] != null) {
                            WriteElementLiteral(a[ia], @"", null, false, true);
                        }
                        else if (a[ia] == null) {
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a[ia]);
                        }
                    }
                }
            }
            // PTControlDirection must come after the stored elements and before the nested
            // Extension to keep the element order.
            Write70_PTControlDirection(@"PTControlDirection", @"http://www.onvif.org/ver10/schema", o.@PTControlDirection, false, false);
            Write71_PTZConfigurationExtension2(@"Extension", @"http://www.onvif.org/ver10/schema", o.@Extension, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the innermost configuration extension, which holds only stored elements. A
        /// non-null object with a null or empty array still produces an empty Extension element.
        /// </summary>
        void Write71_PTZConfigurationExtension2(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2 o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZConfigurationExtension2", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        if (a[ia] != null) {
                            WriteElementLiteral(a[ia], @"", null, false, true);
                        }
                        else if (a[ia] == null) {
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
        /// Writes the pan-tilt control direction: extra attributes, then EFlip, Reverse and
        /// Extension in that order, each left out when null.
        /// </summary>
        void Write70_PTControlDirection(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTControlDirection o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.PTControlDirection))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTControlDirection", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute xmlAttribute = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(xmlAttribute, o);
                    }
                }
            }
            Write66_EFlip(@"EFlip", @"http://www.onvif.org/ver10/schema", o.@EFlip, false, false);
            Write68_Reverse(@"Reverse", @"http://www.onvif.org/ver10/schema", o.@Reverse, false, false);
            Write69_PTControlDirectionExtension(@"Extension", @"http://www.onvif.org/ver10/schema", o.@Extension, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the direction extension: the extra attributes first, because they belong in the
        /// start tag, then the stored elements. With both arrays null the result is an empty
        /// Extension element.
        /// </summary>
        void Write69_PTControlDirectionExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTControlDirectionExtension o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.PTControlDirectionExtension))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTControlDirectionExtension", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute xmlAttribute = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(xmlAttribute, o);
                    }
                }
            }
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        if (a[ia] != null) {
                            WriteElementLiteral(a[ia], @"", null, false, true);
                        }
                        else if (a[ia] == null) {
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
        /// Writes the Reverse setting: extra attributes, then Mode, then stored elements. Mode is a
        /// value type, so it cannot be absent.
        /// </summary>
        void Write68_Reverse(string n, string ns, global::Ion.Services.Web.OnVif.Common.Reverse o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.Reverse))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Reverse", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute xmlAttribute = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(xmlAttribute, o);
                    }
                }
            }
            // Mode is always written for a non-null Reverse. Write67_ReverseMode either returns a
            // non-null name or throws, so WriteElementString never meets a null here.
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write67_ReverseMode(o.@Mode));
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        if (a[ia] != null) {
                            WriteElementLiteral(a[ia], @"", null, false, true);
                        }
                        else if (a[ia] == null) {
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
        /// Maps each of the four ReverseMode members to the text with the same spelling. Any other
        /// value, for example (ReverseMode)9, goes to the default branch, which throws with "9" and
        /// the enum's full name. The number is formatted with the invariant culture, so the message
        /// text does not depend on the machine's locale. Renaming an enum member does not change
        /// the XML unless this switch is changed to match.
        /// </summary>
        string Write67_ReverseMode(global::Ion.Services.Web.OnVif.Common.ReverseMode v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.ReverseMode.OFF: s = @"OFF"; break;
                case global::Ion.Services.Web.OnVif.Common.ReverseMode.ON: s = @"ON"; break;
                case global::Ion.Services.Web.OnVif.Common.ReverseMode.AUTO: s = @"AUTO"; break;
                case global::Ion.Services.Web.OnVif.Common.ReverseMode.Extended: s = @"Extended"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.ReverseMode");
            }
            return s;
        }

        /// <summary>
        /// Writes the EFlip setting. It has the same layout as Reverse: extra attributes, Mode,
        /// stored elements.
        /// </summary>
        void Write66_EFlip(string n, string ns, global::Ion.Services.Web.OnVif.Common.EFlip o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.EFlip))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"EFlip", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute xmlAttribute = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(xmlAttribute, o);
                    }
                }
            }
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write65_EFlipMode(o.@Mode));
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        if (a[ia] != null) {
                            WriteElementLiteral(a[ia], @"", null, false, true);
                        }
                        else if (a[ia] == null) {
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
        /// Only three EFlipMode members are mapped. There is no AUTO case as in ReverseMode, so any
        /// value not listed, for example (EFlipMode)3, throws instead of being written.
        /// </summary>
        string Write65_EFlipMode(global::Ion.Services.Web.OnVif.Common.EFlipMode v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.EFlipMode.OFF: s = @"OFF"; break;
                case global::Ion.Services.Web.OnVif.Common.EFlipMode.ON: s = @"ON"; break;
                case global::Ion.Services.Web.OnVif.Common.EFlipMode.Extended: s = @"Extended"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.EFlipMode");
            }
            return s;
        }

        /// <summary>
        /// Writes the zoom limits as one Range child, using the one-dimensional space description.
        /// </summary>
        void Write64_ZoomLimits(string n, string ns, global::Ion.Services.Web.OnVif.Common.ZoomLimits o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.ZoomLimits))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ZoomLimits", @"http://www.onvif.org/ver10/schema");
            Write63_Space1DDescription(@"Range", @"http://www.onvif.org/ver10/schema", o.@Range, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a one-axis space: URI, then XRange. It shares the FloatRange writer with the
        /// two-axis description, so a change to range formatting affects both.
        /// </summary>
        void Write63_Space1DDescription(string n, string ns, global::Ion.Services.Web.OnVif.Common.Space1DDescription o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.Space1DDescription))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Space1DDescription", @"http://www.onvif.org/ver10/schema");
            WriteElementString(@"URI", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@URI));
            Write60_FloatRange(@"XRange", @"http://www.onvif.org/ver10/schema", o.@XRange, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a numeric range as Min, then Max. XmlConvert formats each float without culture:
        /// -1 gives "-1", 0.5 gives "0.5", positive infinity gives "INF" and NaN gives "NaN". No
        /// check relates Min to Max; both are written as given.
        /// </summary>
        void Write60_FloatRange(string n, string ns, global::Ion.Services.Web.OnVif.Common.FloatRange o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.FloatRange))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"FloatRange", @"http://www.onvif.org/ver10/schema");
            WriteElementStringRaw(@"Min", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@Min));
            WriteElementStringRaw(@"Max", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@Max));
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the pan-tilt limits as one Range child, using the two-axis space description.
        /// </summary>
        void Write62_PanTiltLimits(string n, string ns, global::Ion.Services.Web.OnVif.Common.PanTiltLimits o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.PanTiltLimits))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PanTiltLimits", @"http://www.onvif.org/ver10/schema");
            Write61_Space2DDescription(@"Range", @"http://www.onvif.org/ver10/schema", o.@Range, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a two-axis space: URI, XRange, then YRange. The two ranges are handled
        /// separately, so a null YRange is left out while XRange is still written.
        /// </summary>
        void Write61_Space2DDescription(string n, string ns, global::Ion.Services.Web.OnVif.Common.Space2DDescription o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.Space2DDescription))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Space2DDescription", @"http://www.onvif.org/ver10/schema");
            WriteElementString(@"URI", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@URI));
            Write60_FloatRange(@"XRange", @"http://www.onvif.org/ver10/schema", o.@XRange, false, false);
            Write60_FloatRange(@"YRange", @"http://www.onvif.org/ver10/schema", o.@YRange, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a default speed as PanTilt, then Zoom. Each is optional and left out when null,
        /// so a speed with both null becomes an empty element.
        /// </summary>
        void Write59_PTZSpeed(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZSpeed o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.PTZSpeed))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZSpeed", @"http://www.onvif.org/ver10/schema");
            Write57_Vector2D(@"PanTilt", @"http://www.onvif.org/ver10/schema", o.@PanTilt, false, false);
            Write58_Vector1D(@"Zoom", @"http://www.onvif.org/ver10/schema", o.@Zoom, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// A one-axis vector is held entirely in attributes, so the element has no child content. x
        /// is a float and is always written. A null space writes no space attribute.
        /// </summary>
        void Write58_Vector1D(string n, string ns, global::Ion.Services.Web.OnVif.Common.Vector1D o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.Vector1D))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Vector1D", @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"x", @"", System.Xml.XmlConvert.ToString((float)o.@x));
            WriteAttribute(@"space", @"", ((global::System.String)o.@space));
            WriteEndElement(o);
        }

        /// <summary>
        /// A two-axis vector is likewise held in attributes: x and y are always written with
        /// culture-independent float formatting, and a null space writes no space attribute.
        /// </summary>
        void Write57_Vector2D(string n, string ns, global::Ion.Services.Web.OnVif.Common.Vector2D o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.Vector2D))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Vector2D", @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"x", @"", System.Xml.XmlConvert.ToString((float)o.@x));
            WriteAttribute(@"y", @"", System.Xml.XmlConvert.ToString((float)o.@y));
            WriteAttribute(@"space", @"", ((global::System.String)o.@space));
            WriteEndElement(o);
        }

        /// <summary>
        /// Required by the base class. It is left empty, so no type callbacks are registered and
        /// every type is handled by the writer methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
