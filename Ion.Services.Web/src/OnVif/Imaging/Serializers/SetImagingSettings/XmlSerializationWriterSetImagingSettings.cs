/*
 * Turns a SetImagingSettings request object into XML by walking its object graph depth first, one
 * private writer per type. The public entry method starts the document and hands the root to the
 * request writer. Each complex writer follows the same order: guard against null, reject
 * subclasses, open the element, write wildcard attributes, write children in fixed order, then
 * close the element. Optional numbers are written only when their companion Specified flag is set.
 * Enum properties go through small switch methods that return the XML text or throw. All output
 * goes through the XmlWriter held by the base class, so writers must run in the nested order shown
 * for the tags to pair up.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Imaging;

namespace Ion.Services.Web.OnVif.Imaging.Serializers.SetImagingSettings
{
    /// <summary>
    /// Keeps no fields of its own. Every writer below is reached from the public entry method, and
    /// every internal call passes false for both isNullable and needType.
    /// </summary>
    public class XmlSerializationWriterSetImagingSettings : System.Xml.Serialization.XmlSerializationWriter
    {

        /// <summary>
        /// Public entry point. Takes an untyped object, so a value of another type fails at the
        /// cast in the last line with an InvalidCastException rather than the serializer's
        /// unknown-type error.
        /// </summary>
        public void Write25_SetImagingSettings(object o)
        {
            // Must come before any element is written, because every path below writes at least
            // one element.
            base.WriteStartDocument();
            if (o == null)
            {
                // A null request still yields a document: one empty SetImagingSettings element in
                // the imaging WSDL namespace, instead of no root at all.
                base.WriteEmptyTag(@"SetImagingSettings", @"http://www.onvif.org/ver20/imaging/wsdl");
                return;
            }
            // Called once, just before the root element is started by the request writer, and
            // never called again inside the nested writers.
            base.TopLevelElement();
            // Passes false, false, so the root is written without an xsi:type attribute and must
            // be exactly SetImagingSettings, not a subclass.
            this.Write24_SetImagingSettings(@"SetImagingSettings", @"http://www.onvif.org/ver20/imaging/wsdl", ((global::Ion.Services.Web.OnVif.Imaging.SetImagingSettings)o), false, false);
        }

        /// <summary>
        /// Writes the request element and its three children. The null and type guards at the top
        /// are repeated unchanged in every complex writer in this class, so the notes here apply to
        /// all of them.
        /// </summary>
        private void Write24_SetImagingSettings(string n, string ns, global::Ion.Services.Web.OnVif.Imaging.SetImagingSettings o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                // Because every caller passes isNullable as false, a null object writes nothing at
                // all here: no element and no xsi:nil marker.
                if (isNullable) base.WriteNullTagLiteral(n, ns);
                return;
            }
            // With needType false, which every call uses, an instance of a derived class is
            // rejected. For example, a subclass of SetImagingSettings throws here instead of being
            // written with the base element name.
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Imaging.SetImagingSettings))
                    throw base.CreateUnknownTypeException(o);
            }

            // Opens the element. The same object is passed to WriteEndElement at the end, so the
            // start and end calls must stay paired around all child output.
            base.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/imaging/wsdl");
            // Token text goes through WriteElementString, which escapes characters that are not
            // allowed in XML text.
            base.WriteElementString(@"VideoSourceToken", @"http://www.onvif.org/ver20/imaging/wsdl", o.@VideoSourceToken);
            // The ImagingSettings element itself is named in the imaging WSDL namespace, but every
            // child written inside it uses the ver10 schema namespace.
            this.Write23_ImagingSettings20(@"ImagingSettings", @"http://www.onvif.org/ver20/imaging/wsdl", ((global::Ion.Services.Web.OnVif.Common.ImagingSettings20)o.@ImagingSettings), false, false);
            // ForcePersistence is emitted only when its Specified flag is true. If the flag is
            // false the element is left out entirely, even when the value is true.
            if (o.@ForcePersistenceSpecified)
            {
                // XmlConvert gives the lowercase XML boolean text, so true becomes "true" and not
                // "True".
                base.WriteElementStringRaw(@"ForcePersistence", @"http://www.onvif.org/ver20/imaging/wsdl", System.Xml.XmlConvert.ToString((bool)o.@ForcePersistence));
            }
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the ImagingSettings body. Children appear in the order of the calls below, so
        /// moving a call moves that element in the output. Nested objects that are null produce no
        /// element.
        /// </summary>
        private void Write23_ImagingSettings20(string n, string ns, global::Ion.Services.Web.OnVif.Common.ImagingSettings20 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) base.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.ImagingSettings20))
                    throw base.CreateUnknownTypeException(o);
            }

            base.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ImagingSettings20", @"http://www.onvif.org/ver10/schema");
            {
                // Wildcard attributes are copied before any child element is written. An XmlWriter
                // accepts attributes only while the start tag is still open, so moving this loop
                // below a child write would fail.
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        global::System.Xml.XmlAttribute child = (global::System.Xml.XmlAttribute)a[ia];
                        // The object is passed as context for the base writer, which uses it when
                        // reporting an error with that attribute.
                        WriteXmlAttribute(child, o);
                    }
                }
            }
            // No Specified flag guards this child. A null BacklightCompensation is skipped by the
            // null guard in its own writer.
            this.Write4_BacklightCompensation20(@"BacklightCompensation", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.BacklightCompensation20)o.@BacklightCompensation), false, false);
            if (o.@BrightnessSpecified)
            {
                // Floats are formatted with XmlConvert, which ignores the current culture. For
                // example, 0.5f is written as "0.5" even where the local decimal separator is a
                // comma. The Raw variant writes the text without escaping, which numeric text does
                // not need.
                base.WriteElementStringRaw(@"Brightness", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@Brightness));
            }
            if (o.@ColorSaturationSpecified)
            {
                base.WriteElementStringRaw(@"ColorSaturation", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@ColorSaturation));
            }
            if (o.@ContrastSpecified)
            {
                base.WriteElementStringRaw(@"Contrast", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@Contrast));
            }
            // Exposure, Focus, WideDynamicRange and WhiteBalance are each written by their own
            // method and are skipped when null.
            this.Write8_Exposure20(@"Exposure", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Exposure20)o.@Exposure), false, false);
            this.Write11_FocusConfiguration20(@"Focus", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FocusConfiguration20)o.@Focus), false, false);
            if (o.@IrCutFilterSpecified)
            {
                // The enum is mapped to text first, so a value that is not a listed member throws
                // inside the mapper before any IrCutFilter element is opened.
                base.WriteElementString(@"IrCutFilter", @"http://www.onvif.org/ver10/schema", this.Write12_IrCutFilterMode(((global::Ion.Services.Web.OnVif.Common.IrCutFilterMode)o.@IrCutFilter)));
            }
            if (o.@SharpnessSpecified)
            {
                base.WriteElementStringRaw(@"Sharpness", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@Sharpness));
            }
            this.Write14_WideDynamicRange20(@"WideDynamicRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.WideDynamicRange20)o.@WideDynamicRange), false, false);
            this.Write17_WhiteBalance20(@"WhiteBalance", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.WhiteBalance20)o.@WhiteBalance), false, false);
            // Extension is written last, after WhiteBalance. Its writer may nest a further
            // Extension element inside it.
            this.Write22_ImagingSettingsExtension20(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ImagingSettingsExtension20)o.@Extension), false, false);
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the first extension level. It writes wildcard child elements first, then
        /// ImageStabilization, then a nested second-level Extension, each inside this element.
        /// </summary>
        private void Write22_ImagingSettingsExtension20(string n, string ns, global::Ion.Services.Web.OnVif.Common.ImagingSettingsExtension20 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) base.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.ImagingSettingsExtension20))
                    throw base.CreateUnknownTypeException(o);
            }

            base.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ImagingSettingsExtension20", @"http://www.onvif.org/ver10/schema");
            {
                // Any holds whole XmlElement nodes. Each one is copied into the output under its
                // own name and namespace instead of one chosen here.
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if ((object)(a[ia]) != null)
                        {
                            if (((global::System.Xml.XmlElement)(object)a[ia]) is global::System.Xml.XmlElement)
                            {
                                // The empty name and the final true mark the node as wildcard
                                // content, so it is written as-is without being checked against a
                                // name.
                                if ((object)(a[ia]) != null) WriteElementLiteral((global::System.Xml.XmlElement)(object)a[ia], "", null, false, true);
                            }
                            else
                            {
                                CreateInvalidAnyTypeException(a[ia]);
                            }
                        }
                        else
                        {
                            CreateInvalidAnyTypeException(a[ia]);
                        }
                    }
                }
            }
            // ImageStabilization comes after the wildcard elements and before the nested
            // Extension. This order is part of the output and must stay the same.
            this.Write20_ImageStabilization(@"ImageStabilization", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ImageStabilization)o.@ImageStabilization), false, false);
            // The nested level uses the same Extension element name in the same namespace as its
            // parent, so the two levels are told apart only by how deeply they are nested.
            this.Write21_ImagingSettingsExtension202(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ImagingSettingsExtension202)o.@Extension), false, false);
            base.WriteEndElement(o);
        }

        /// <summary>
        /// The innermost extension level. It contains only wildcard elements copied from Any, and
        /// an empty or null array gives an empty Extension element.
        /// </summary>
        private void Write21_ImagingSettingsExtension202(string n, string ns, global::Ion.Services.Web.OnVif.Common.ImagingSettingsExtension202 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) base.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.ImagingSettingsExtension202))
                    throw base.CreateUnknownTypeException(o);
            }

            base.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ImagingSettingsExtension202", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if ((object)(a[ia]) != null)
                        {
                            if (((global::System.Xml.XmlElement)(object)a[ia]) is global::System.Xml.XmlElement)
                            {
                                if ((object)(a[ia]) != null) WriteElementLiteral((global::System.Xml.XmlElement)(object)a[ia], "", null, false, true);
                            }
                            else
                            {
                                CreateInvalidAnyTypeException(a[ia]);
                            }
                        }
                        else
                        {
                            CreateInvalidAnyTypeException(a[ia]);
                        }
                    }
                }
            }
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Writes image stabilization settings. Wildcard attributes come first, then Mode, the
        /// optional Level and the optional Extension.
        /// </summary>
        private void Write20_ImageStabilization(string n, string ns, global::Ion.Services.Web.OnVif.Common.ImageStabilization o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) base.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.ImageStabilization))
                    throw base.CreateUnknownTypeException(o);
            }

            base.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ImageStabilization", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        global::System.Xml.XmlAttribute child = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(child, o);
                    }
                }
            }
            // Mode has no Specified flag, so it is written for every non-null object. An
            // out-of-range value throws inside the mapper.
            base.WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", this.Write18_ImageStabilizationMode(((global::Ion.Services.Web.OnVif.Common.ImageStabilizationMode)o.@Mode)));
            if (o.@LevelSpecified)
            {
                // Level appears only when LevelSpecified is true. For example, Level 0.25f with
                // the flag set is written as "0.25".
                base.WriteElementStringRaw(@"Level", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@Level));
            }
            this.Write19_ImageStabilizationExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ImageStabilizationExtension)o.@Extension), false, false);
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the stabilization extension. It contains only wildcard child elements copied in
        /// array order.
        /// </summary>
        private void Write19_ImageStabilizationExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.ImageStabilizationExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) base.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.ImageStabilizationExtension))
                    throw base.CreateUnknownTypeException(o);
            }

            base.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ImageStabilizationExtension", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if ((object)(a[ia]) != null)
                        {
                            if (((global::System.Xml.XmlElement)(object)a[ia]) is global::System.Xml.XmlElement)
                            {
                                if ((object)(a[ia]) != null) WriteElementLiteral((global::System.Xml.XmlElement)(object)a[ia], "", null, false, true);
                            }
                            else
                            {
                                CreateInvalidAnyTypeException(a[ia]);
                            }
                        }
                        else
                        {
                            CreateInvalidAnyTypeException(a[ia]);
                        }
                    }
                }
            }
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Maps each stabilization mode to its exact XML text; case matters, so Extended is written
        /// as "Extended". Any other numeric value, such as a cast 9, throws an invalid-enum
        /// exception carrying "9" and the enum type name.
        /// </summary>
        private string Write18_ImageStabilizationMode(global::Ion.Services.Web.OnVif.Common.ImageStabilizationMode v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Common.ImageStabilizationMode.OFF:
                    s = @"OFF";
                    break;
                case global::Ion.Services.Web.OnVif.Common.ImageStabilizationMode.ON:
                    s = @"ON";
                    break;
                case global::Ion.Services.Web.OnVif.Common.ImageStabilizationMode.AUTO:
                    s = @"AUTO";
                    break;
                case global::Ion.Services.Web.OnVif.Common.ImageStabilizationMode.Extended:
                    s = @"Extended";
                    break;
                default:
                    throw base.CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.ImageStabilizationMode");
            }
            return s;
        }

        /// <summary>
        /// Writes white balance settings. The order is wildcard attributes, Mode, the optional
        /// CrGain and CbGain, then Extension.
        /// </summary>
        private void Write17_WhiteBalance20(string n, string ns, global::Ion.Services.Web.OnVif.Common.WhiteBalance20 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) base.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.WhiteBalance20))
                    throw base.CreateUnknownTypeException(o);
            }

            base.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"WhiteBalance20", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        global::System.Xml.XmlAttribute child = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(child, o);
                    }
                }
            }
            base.WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", this.Write15_WhiteBalanceMode(((global::Ion.Services.Web.OnVif.Common.WhiteBalanceMode)o.@Mode)));
            // CrGain and CbGain are checked separately, so either one can be present without the
            // other.
            if (o.@CrGainSpecified)
            {
                base.WriteElementStringRaw(@"CrGain", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@CrGain));
            }
            if (o.@CbGainSpecified)
            {
                base.WriteElementStringRaw(@"CbGain", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@CbGain));
            }
            this.Write16_WhiteBalance20Extension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.WhiteBalance20Extension)o.@Extension), false, false);
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the white balance extension, made only of wildcard elements, in the same way as
        /// the other extension writers.
        /// </summary>
        private void Write16_WhiteBalance20Extension(string n, string ns, global::Ion.Services.Web.OnVif.Common.WhiteBalance20Extension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) base.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.WhiteBalance20Extension))
                    throw base.CreateUnknownTypeException(o);
            }

            base.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"WhiteBalance20Extension", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if ((object)(a[ia]) != null)
                        {
                            if (((global::System.Xml.XmlElement)(object)a[ia]) is global::System.Xml.XmlElement)
                            {
                                if ((object)(a[ia]) != null) WriteElementLiteral((global::System.Xml.XmlElement)(object)a[ia], "", null, false, true);
                            }
                            else
                            {
                                CreateInvalidAnyTypeException(a[ia]);
                            }
                        }
                        else
                        {
                            CreateInvalidAnyTypeException(a[ia]);
                        }
                    }
                }
            }
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Only AUTO and MANUAL have text. Any other value throws, and the value is formatted with
        /// the invariant culture so the exception text does not vary by locale.
        /// </summary>
        private string Write15_WhiteBalanceMode(global::Ion.Services.Web.OnVif.Common.WhiteBalanceMode v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Common.WhiteBalanceMode.AUTO:
                    s = @"AUTO";
                    break;
                case global::Ion.Services.Web.OnVif.Common.WhiteBalanceMode.MANUAL:
                    s = @"MANUAL";
                    break;
                default:
                    throw base.CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.WhiteBalanceMode");
            }
            return s;
        }

        /// <summary>
        /// Unlike most other complex writers here, this one has no wildcard attribute or extension
        /// step. It writes only Mode and the optional Level.
        /// </summary>
        private void Write14_WideDynamicRange20(string n, string ns, global::Ion.Services.Web.OnVif.Common.WideDynamicRange20 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) base.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.WideDynamicRange20))
                    throw base.CreateUnknownTypeException(o);
            }

            base.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"WideDynamicRange20", @"http://www.onvif.org/ver10/schema");
            base.WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", this.Write13_WideDynamicMode(((global::Ion.Services.Web.OnVif.Common.WideDynamicMode)o.@Mode)));
            if (o.@LevelSpecified)
            {
                base.WriteElementStringRaw(@"Level", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@Level));
            }
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Maps the wide dynamic range mode to "OFF" or "ON". Any other value throws instead of
        /// returning null.
        /// </summary>
        private string Write13_WideDynamicMode(global::Ion.Services.Web.OnVif.Common.WideDynamicMode v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Common.WideDynamicMode.OFF:
                    s = @"OFF";
                    break;
                case global::Ion.Services.Web.OnVif.Common.WideDynamicMode.ON:
                    s = @"ON";
                    break;
                default:
                    throw base.CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.WideDynamicMode");
            }
            return s;
        }

        /// <summary>
        /// Returns "ON", "OFF" or "AUTO". The null starting value of s is never returned, because
        /// the default case throws.
        /// </summary>
        private string Write12_IrCutFilterMode(global::Ion.Services.Web.OnVif.Common.IrCutFilterMode v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Common.IrCutFilterMode.ON:
                    s = @"ON";
                    break;
                case global::Ion.Services.Web.OnVif.Common.IrCutFilterMode.OFF:
                    s = @"OFF";
                    break;
                case global::Ion.Services.Web.OnVif.Common.IrCutFilterMode.AUTO:
                    s = @"AUTO";
                    break;
                default:
                    throw base.CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.IrCutFilterMode");
            }
            return s;
        }

        /// <summary>
        /// Writes the focus settings. The order is wildcard attributes, AutoFocusMode, up to three
        /// optional speed and limit values, then Extension.
        /// </summary>
        private void Write11_FocusConfiguration20(string n, string ns, global::Ion.Services.Web.OnVif.Common.FocusConfiguration20 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) base.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.FocusConfiguration20))
                    throw base.CreateUnknownTypeException(o);
            }

            base.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"FocusConfiguration20", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        global::System.Xml.XmlAttribute child = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(child, o);
                    }
                }
            }
            // Unlike the other enum children, which are named Mode, this one is named
            // AutoFocusMode.
            base.WriteElementString(@"AutoFocusMode", @"http://www.onvif.org/ver10/schema", this.Write9_AutoFocusMode(((global::Ion.Services.Web.OnVif.Common.AutoFocusMode)o.@AutoFocusMode)));
            // DefaultSpeed, NearLimit and FarLimit each have their own flag. With only
            // NearLimitSpecified set, just NearLimit is written.
            if (o.@DefaultSpeedSpecified)
            {
                base.WriteElementStringRaw(@"DefaultSpeed", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@DefaultSpeed));
            }
            if (o.@NearLimitSpecified)
            {
                base.WriteElementStringRaw(@"NearLimit", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@NearLimit));
            }
            if (o.@FarLimitSpecified)
            {
                base.WriteElementStringRaw(@"FarLimit", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@FarLimit));
            }
            this.Write10_FocusConfiguration20Extension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FocusConfiguration20Extension)o.@Extension), false, false);
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the focus extension, which holds only wildcard elements.
        /// </summary>
        private void Write10_FocusConfiguration20Extension(string n, string ns, global::Ion.Services.Web.OnVif.Common.FocusConfiguration20Extension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) base.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.FocusConfiguration20Extension))
                    throw base.CreateUnknownTypeException(o);
            }

            base.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"FocusConfiguration20Extension", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if ((object)(a[ia]) != null)
                        {
                            if (((global::System.Xml.XmlElement)(object)a[ia]) is global::System.Xml.XmlElement)
                            {
                                if ((object)(a[ia]) != null) WriteElementLiteral((global::System.Xml.XmlElement)(object)a[ia], "", null, false, true);
                            }
                            else
                            {
                                CreateInvalidAnyTypeException(a[ia]);
                            }
                        }
                        else
                        {
                            CreateInvalidAnyTypeException(a[ia]);
                        }
                    }
                }
            }
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Maps autofocus modes to "AUTO" or "MANUAL"; the default case reports the raw numeric
        /// value.
        /// </summary>
        private string Write9_AutoFocusMode(global::Ion.Services.Web.OnVif.Common.AutoFocusMode v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Common.AutoFocusMode.AUTO:
                    s = @"AUTO";
                    break;
                case global::Ion.Services.Web.OnVif.Common.AutoFocusMode.MANUAL:
                    s = @"MANUAL";
                    break;
                default:
                    throw base.CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.AutoFocusMode");
            }
            return s;
        }

        /// <summary>
        /// Writes the exposure settings. Mode is always written, and every value after it appears
        /// only when its own Specified flag is set.
        /// </summary>
        private void Write8_Exposure20(string n, string ns, global::Ion.Services.Web.OnVif.Common.Exposure20 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) base.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.Exposure20))
                    throw base.CreateUnknownTypeException(o);
            }

            base.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Exposure20", @"http://www.onvif.org/ver10/schema");
            base.WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", this.Write5_ExposureMode(((global::Ion.Services.Web.OnVif.Common.ExposureMode)o.@Mode)));
            if (o.@PrioritySpecified)
            {
                // Priority is mapped to text only after its flag is checked, so an invalid
                // Priority value throws only when PrioritySpecified is true.
                base.WriteElementString(@"Priority", @"http://www.onvif.org/ver10/schema", this.Write6_ExposurePriority(((global::Ion.Services.Web.OnVif.Common.ExposurePriority)o.@Priority)));
            }
            // Window is written as an element whose four edges appear as attributes. It has no
            // Specified flag and is skipped only when null.
            this.Write7_Rectangle(@"Window", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Rectangle)o.@Window), false, false);
            // The min and max pairs for exposure time, gain and iris are independent. For example,
            // setting only MaxGainSpecified writes MaxGain and no MinGain.
            if (o.@MinExposureTimeSpecified)
            {
                base.WriteElementStringRaw(@"MinExposureTime", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@MinExposureTime));
            }
            if (o.@MaxExposureTimeSpecified)
            {
                base.WriteElementStringRaw(@"MaxExposureTime", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@MaxExposureTime));
            }
            if (o.@MinGainSpecified)
            {
                base.WriteElementStringRaw(@"MinGain", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@MinGain));
            }
            if (o.@MaxGainSpecified)
            {
                base.WriteElementStringRaw(@"MaxGain", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@MaxGain));
            }
            if (o.@MinIrisSpecified)
            {
                base.WriteElementStringRaw(@"MinIris", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@MinIris));
            }
            if (o.@MaxIrisSpecified)
            {
                base.WriteElementStringRaw(@"MaxIris", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@MaxIris));
            }
            // The fixed ExposureTime, Gain and Iris values come after all the min and max limits.
            if (o.@ExposureTimeSpecified)
            {
                base.WriteElementStringRaw(@"ExposureTime", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@ExposureTime));
            }
            if (o.@GainSpecified)
            {
                base.WriteElementStringRaw(@"Gain", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@Gain));
            }
            if (o.@IrisSpecified)
            {
                base.WriteElementStringRaw(@"Iris", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@Iris));
            }
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a rectangle using attributes only, with no child elements, so the element is
        /// empty apart from its attributes.
        /// </summary>
        private void Write7_Rectangle(string n, string ns, global::Ion.Services.Web.OnVif.Common.Rectangle o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) base.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.Rectangle))
                    throw base.CreateUnknownTypeException(o);
            }

            base.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Rectangle", @"http://www.onvif.org/ver10/schema");
            // Each edge is written as an attribute in no namespace, and only when its flag is set.
            // For example, with only top set to 0.1f the element carries just top="0.1".
            if (o.@bottomSpecified)
            {
                // Attributes are written bottom, top, right, left. Any edge without its flag is
                // left out rather than written as zero.
                base.WriteAttribute(@"bottom", @"", System.Xml.XmlConvert.ToString((float)o.@bottom));
            }
            if (o.@topSpecified)
            {
                base.WriteAttribute(@"top", @"", System.Xml.XmlConvert.ToString((float)o.@top));
            }
            if (o.@rightSpecified)
            {
                base.WriteAttribute(@"right", @"", System.Xml.XmlConvert.ToString((float)o.@right));
            }
            if (o.@leftSpecified)
            {
                base.WriteAttribute(@"left", @"", System.Xml.XmlConvert.ToString((float)o.@left));
            }
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Maps the exposure priority to "LowNoise" or "FrameRate". It is called only when
        /// PrioritySpecified is true.
        /// </summary>
        private string Write6_ExposurePriority(global::Ion.Services.Web.OnVif.Common.ExposurePriority v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Common.ExposurePriority.LowNoise:
                    s = @"LowNoise";
                    break;
                case global::Ion.Services.Web.OnVif.Common.ExposurePriority.FrameRate:
                    s = @"FrameRate";
                    break;
                default:
                    throw base.CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.ExposurePriority");
            }
            return s;
        }

        /// <summary>
        /// Maps the exposure mode to "AUTO" or "MANUAL". It runs for every non-null exposure
        /// object, because Mode has no Specified flag.
        /// </summary>
        private string Write5_ExposureMode(global::Ion.Services.Web.OnVif.Common.ExposureMode v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Common.ExposureMode.AUTO:
                    s = @"AUTO";
                    break;
                case global::Ion.Services.Web.OnVif.Common.ExposureMode.MANUAL:
                    s = @"MANUAL";
                    break;
                default:
                    throw base.CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.ExposureMode");
            }
            return s;
        }

        /// <summary>
        /// Writes backlight compensation as a required Mode followed by an optional Level. There is
        /// no wildcard or extension step.
        /// </summary>
        private void Write4_BacklightCompensation20(string n, string ns, global::Ion.Services.Web.OnVif.Common.BacklightCompensation20 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) base.WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.BacklightCompensation20))
                    throw base.CreateUnknownTypeException(o);
            }

            base.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"BacklightCompensation20", @"http://www.onvif.org/ver10/schema");
            // The mode text is computed before the element is written, so an invalid value throws
            // before any Mode tag is emitted.
            base.WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", this.Write3_BacklightCompensationMode(((global::Ion.Services.Web.OnVif.Common.BacklightCompensationMode)o.@Mode)));
            if (o.@LevelSpecified)
            {
                base.WriteElementStringRaw(@"Level", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.@Level));
            }
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Maps backlight compensation to "OFF" or "ON". Any other value throws an invalid-enum
        /// exception.
        /// </summary>
        private string Write3_BacklightCompensationMode(global::Ion.Services.Web.OnVif.Common.BacklightCompensationMode v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Common.BacklightCompensationMode.OFF:
                    s = @"OFF";
                    break;
                case global::Ion.Services.Web.OnVif.Common.BacklightCompensationMode.ON:
                    s = @"ON";
                    break;
                default:
                    throw base.CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.BacklightCompensationMode");
            }
            return s;
        }

        /// <summary>
        /// The base class requires this override. It is left empty, so no callbacks are registered
        /// and every type is handled by the writers above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}
