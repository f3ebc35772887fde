/*
 * Turns a GetImagingSettingsResponse object graph into XML by driving the XmlSerializationWriter
 * base class. The public Write24 method starts the document, then hands off to a chain of private
 * writers, one per complex type. The response wraps one ImagingSettings20, whose writer emits
 * backlight, exposure, focus, wide dynamic range, white balance and extension children in a fixed
 * order, each recursing into its own nested types. Enum fields go through small switch methods
 * that map each member to its literal text and throw on anything else. Optional floats and enums
 * are written only when their paired Specified flag is true. Null child objects produce no output,
 * because every internal call passes isNullable false.
 */
namespace Ion.Services.Web.OnVif.Imaging.Serializers.GetImagingSettingsResponse
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Adds no fields, so all output state (the XmlWriter, namespace handling) belongs to the base
    /// writer. Write24 is the only public method, and each call must run on a writer the base class
    /// has already set up.
    /// </summary>
    public class XmlSerializationWriterGetImagingSettingsResponse : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// Entry point. A null argument produces an empty GetImagingSettingsResponse element in the
        /// imaging namespace. Any other argument is cast to GetImagingSettingsResponse, so an
        /// object of an unrelated type fails with InvalidCastException before anything else is
        /// written.
        /// </summary>
        public void Write24_GetImagingSettingsResponse(object o) {
            // Called before the null check so that both branches write their element into a
            // started document.
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"GetImagingSettingsResponse", @"http://www.onvif.org/ver20/imaging/wsdl");
                return;
            }
            // Marks the element that follows as the document's top-level element, so the base
            // writer treats it as the root.
            TopLevelElement();
            // Passes isNullable and needType as false, so the object must be exactly
            // GetImagingSettingsResponse and no xsi:type attribute is added.
            Write23_GetImagingSettingsResponse(@"GetImagingSettingsResponse", @"http://www.onvif.org/ver20/imaging/wsdl", ((global::Ion.Services.Web.OnVif.Imaging.GetImagingSettingsResponse)o), false, false);
        }
        
        /// <summary>
        /// Every Write method in this class that takes an object follows the same shape. A null
        /// object writes a nil element only when isNullable is true and otherwise writes nothing.
        /// The runtime type must match exactly unless needType is set. The method then opens the
        /// element, writes attributes before child elements, and closes the element.
        /// </summary>
        void Write23_GetImagingSettingsResponse(string n, string ns, global::Ion.Services.Web.OnVif.Imaging.GetImagingSettingsResponse o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // The exact-type check rejects subclasses. For example, an instance of a class derived
            // from GetImagingSettingsResponse reaches CreateUnknownTypeException here, because
            // this writer has no element layout for derived types.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Imaging.GetImagingSettingsResponse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/imaging/wsdl");
            // The ImagingSettings element itself is named in the imaging namespace, while
            // everything inside it (written by Write22) uses the common schema namespace.
            Write22_ImagingSettings20(@"ImagingSettings", @"http://www.onvif.org/ver20/imaging/wsdl", ((global::Ion.Services.Web.OnVif.Common.ImagingSettings20)o.@ImagingSettings), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// The child order below is fixed and defines the element sequence in the output:
        /// BacklightCompensation, Brightness, ColorSaturation, Contrast, Exposure, Focus,
        /// IrCutFilter, Sharpness, WideDynamicRange, WhiteBalance, Extension. Reordering these
        /// calls changes the document other readers receive.
        /// </summary>
        void Write22_ImagingSettings20(string n, string ns, global::Ion.Services.Web.OnVif.Common.ImagingSettings20 o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ImagingSettings20)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ImagingSettings20", @"http://www.onvif.org/ver10/schema");
            // Extra attributes held in AnyAttr are copied onto this element. They must come before
            // any child element because XmlWriter only accepts attributes while a start tag is
            // still open. A null array adds no attributes.
            System.Xml.XmlAttribute[] a_0 = (System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.ImagingSettings20)o).@AnyAttr;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < ((System.Xml.XmlAttribute[])a_0).Length; ia_0++) {
                    System.Xml.XmlAttribute a_0_0 = ((System.Xml.XmlAttribute[])a_0)[ia_0];
                    WriteXmlAttribute((System.Xml.XmlNode)a_0_0, o);
                }
            }
            // A null BacklightCompensation is omitted entirely, since isNullable is false.
            Write3_BacklightCompensation20(@"BacklightCompensation", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.BacklightCompensation20)o.@BacklightCompensation), false, false);
            // Optional numbers follow the Specified pattern. If BrightnessSpecified is false, no
            // Brightness element appears, whatever the Brightness field holds. XmlConvert.ToString
            // formats the float without regard to culture, so 0.5 becomes "0.5" even where the
            // thread culture uses a comma. The raw write is acceptable because that text never
            // contains markup characters.
            if (((global::Ion.Services.Web.OnVif.Common.ImagingSettings20)o).@BrightnessSpecified) {
                WriteElementStringRaw(@"Brightness", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.ImagingSettings20)o).@Brightness));
            }
            if (((global::Ion.Services.Web.OnVif.Common.ImagingSettings20)o).@ColorSaturationSpecified) {
                WriteElementStringRaw(@"ColorSaturation", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.ImagingSettings20)o).@ColorSaturation));
            }
            if (((global::Ion.Services.Web.OnVif.Common.ImagingSettings20)o).@ContrastSpecified) {
                WriteElementStringRaw(@"Contrast", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.ImagingSettings20)o).@Contrast));
            }
            Write7_Exposure20(@"Exposure", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Exposure20)o.@Exposure), false, false);
            Write10_FocusConfiguration20(@"Focus", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FocusConfiguration20)o.@Focus), false, false);
            // IrCutFilter is an enum, so its text comes from Write11 and is written with the
            // escaping WriteElementString rather than the raw variant used for numbers.
            if (((global::Ion.Services.Web.OnVif.Common.ImagingSettings20)o).@IrCutFilterSpecified) {
                WriteElementString(@"IrCutFilter", @"http://www.onvif.org/ver10/schema", Write11_IrCutFilterMode(((global::Ion.Services.Web.OnVif.Common.ImagingSettings20)o).@IrCutFilter));
            }
            if (((global::Ion.Services.Web.OnVif.Common.ImagingSettings20)o).@SharpnessSpecified) {
                WriteElementStringRaw(@"Sharpness", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.ImagingSettings20)o).@Sharpness));
            }
            Write13_WideDynamicRange20(@"WideDynamicRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.WideDynamicRange20)o.@WideDynamicRange), false, false);
            Write16_WhiteBalance20(@"WhiteBalance", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.WhiteBalance20)o.@WhiteBalance), false, false);
            // Extension is written last. A null Extension leaves no element.
            Write21_ImagingSettingsExtension20(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ImagingSettingsExtension20)o.@Extension), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the first-level extension block. Arbitrary elements held in Any come first, then
        /// the typed ImageStabilization child, then a second-level Extension, in that order.
        /// </summary>
        void Write21_ImagingSettingsExtension20(string n, string ns, global::Ion.Services.Web.OnVif.Common.ImagingSettingsExtension20 o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ImagingSettingsExtension20)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ImagingSettingsExtension20", @"http://www.onvif.org/ver10/schema");
            // A null Any array simply skips this loop, so an extension object with nothing in it
            // produces an empty Extension element.
            System.Xml.XmlElement[] a_0 = (System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.ImagingSettingsExtension20)o).@Any;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < ((System.Xml.XmlElement[])a_0).Length; ia_0++) {
                    if (((System.Xml.XmlElement[])a_0)[ia_0] != null || ((System.Xml.XmlElement[])a_0)[ia_0] == null) {
                        // The empty name and the any flag make each stored XmlElement appear under
                        // its own name and namespace instead of being renamed.
                        WriteElementLiteral((System.Xml.XmlNode)((System.Xml.XmlElement[])a_0)[ia_0], @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])a_0)[ia_0]);
                    }
                }
            }
            Write19_ImageStabilization(@"ImageStabilization", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ImageStabilization)o.@ImageStabilization), false, false);
            // The nested Extension is a different type (ImagingSettingsExtension202), so the
            // extension chain is two levels deep.
            Write20_ImagingSettingsExtension202(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ImagingSettingsExtension202)o.@Extension), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the innermost imaging extension. It has no typed children, only the stored Any
        /// elements passed through unchanged.
        /// </summary>
        void Write20_ImagingSettingsExtension202(string n, string ns, global::Ion.Services.Web.OnVif.Common.ImagingSettingsExtension202 o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ImagingSettingsExtension202)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ImagingSettingsExtension202", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a_0 = (System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.ImagingSettingsExtension202)o).@Any;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < ((System.Xml.XmlElement[])a_0).Length; ia_0++) {
                    if (((System.Xml.XmlElement[])a_0)[ia_0] != null || ((System.Xml.XmlElement[])a_0)[ia_0] == null) {
                        WriteElementLiteral((System.Xml.XmlNode)((System.Xml.XmlElement[])a_0)[ia_0], @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])a_0)[ia_0]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the image stabilization settings in this order: extra attributes, Mode, optional
        /// Level, then Extension.
        /// </summary>
        void Write19_ImageStabilization(string n, string ns, global::Ion.Services.Web.OnVif.Common.ImageStabilization o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ImageStabilization)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ImageStabilization", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_0 = (System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.ImageStabilization)o).@AnyAttr;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < ((System.Xml.XmlAttribute[])a_0).Length; ia_0++) {
                    System.Xml.XmlAttribute a_0_0 = ((System.Xml.XmlAttribute[])a_0)[ia_0];
                    WriteXmlAttribute((System.Xml.XmlNode)a_0_0, o);
                }
            }
            // Mode has no Specified flag, so it is written every time. An out-of-range enum value
            // makes Write17 throw in the middle of the element.
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write17_ImageStabilizationMode(((global::Ion.Services.Web.OnVif.Common.ImageStabilization)o).@Mode));
            // Level is written only when LevelSpecified is true, using the same culture-invariant
            // float text as the other numeric fields.
            if (((global::Ion.Services.Web.OnVif.Common.ImageStabilization)o).@LevelSpecified) {
                WriteElementStringRaw(@"Level", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.ImageStabilization)o).@Level));
            }
            Write18_ImageStabilizationExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ImageStabilizationExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the stabilization extension, which carries only passthrough Any elements.
        /// </summary>
        void Write18_ImageStabilizationExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.ImageStabilizationExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ImageStabilizationExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ImageStabilizationExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a_0 = (System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.ImageStabilizationExtension)o).@Any;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < ((System.Xml.XmlElement[])a_0).Length; ia_0++) {
                    if (((System.Xml.XmlElement[])a_0)[ia_0] != null || ((System.Xml.XmlElement[])a_0)[ia_0] == null) {
                        WriteElementLiteral((System.Xml.XmlNode)((System.Xml.XmlElement[])a_0)[ia_0], @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])a_0)[ia_0]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps each ImageStabilizationMode member to its XML text. Any other numeric value is cast
        /// to Int64 and formatted with the invariant culture for the exception. For example,
        /// (ImageStabilizationMode)9 raises an invalid-enum error that carries "9" and the enum's
        /// full type name.
        /// </summary>
        string Write17_ImageStabilizationMode(global::Ion.Services.Web.OnVif.Common.ImageStabilizationMode v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.ImageStabilizationMode.@OFF: s = @"OFF"; break;
                case global::Ion.Services.Web.OnVif.Common.ImageStabilizationMode.@ON: s = @"ON"; break;
                case global::Ion.Services.Web.OnVif.Common.ImageStabilizationMode.@AUTO: s = @"AUTO"; break;
                case global::Ion.Services.Web.OnVif.Common.ImageStabilizationMode.@Extended: s = @"Extended"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.ImageStabilizationMode");
            }
            return s;
        }
        
        /// <summary>
        /// Writes white balance in this order: extra attributes, Mode, optional CrGain, optional
        /// CbGain, Extension. The two gains are independent, so either one can appear without the
        /// other.
        /// </summary>
        void Write16_WhiteBalance20(string n, string ns, global::Ion.Services.Web.OnVif.Common.WhiteBalance20 o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.WhiteBalance20)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"WhiteBalance20", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_0 = (System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.WhiteBalance20)o).@AnyAttr;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < ((System.Xml.XmlAttribute[])a_0).Length; ia_0++) {
                    System.Xml.XmlAttribute a_0_0 = ((System.Xml.XmlAttribute[])a_0)[ia_0];
                    WriteXmlAttribute((System.Xml.XmlNode)a_0_0, o);
                }
            }
            // Mode is always written. Only AUTO and MANUAL are accepted by Write14.
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write14_WhiteBalanceMode(((global::Ion.Services.Web.OnVif.Common.WhiteBalance20)o).@Mode));
            if (((global::Ion.Services.Web.OnVif.Common.WhiteBalance20)o).@CrGainSpecified) {
                WriteElementStringRaw(@"CrGain", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.WhiteBalance20)o).@CrGain));
            }
            if (((global::Ion.Services.Web.OnVif.Common.WhiteBalance20)o).@CbGainSpecified) {
                WriteElementStringRaw(@"CbGain", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.WhiteBalance20)o).@CbGain));
            }
            // A null Extension is omitted, because isNullable is false.
            Write15_WhiteBalance20Extension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.WhiteBalance20Extension)o.@Extension), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the white balance extension, made up only of the passthrough Any elements.
        /// </summary>
        void Write15_WhiteBalance20Extension(string n, string ns, global::Ion.Services.Web.OnVif.Common.WhiteBalance20Extension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.WhiteBalance20Extension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"WhiteBalance20Extension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a_0 = (System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.WhiteBalance20Extension)o).@Any;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < ((System.Xml.XmlElement[])a_0).Length; ia_0++) {
                    if (((System.Xml.XmlElement[])a_0)[ia_0] != null || ((System.Xml.XmlElement[])a_0)[ia_0] == null) {
                        WriteElementLiteral((System.Xml.XmlNode)((System.Xml.XmlElement[])a_0)[ia_0], @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])a_0)[ia_0]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Converts a WhiteBalanceMode to text. Only two members are mapped, and any other value
        /// throws.
        /// </summary>
        string Write14_WhiteBalanceMode(global::Ion.Services.Web.OnVif.Common.WhiteBalanceMode v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.WhiteBalanceMode.@AUTO: s = @"AUTO"; break;
                case global::Ion.Services.Web.OnVif.Common.WhiteBalanceMode.@MANUAL: s = @"MANUAL"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.WhiteBalanceMode");
            }
            return s;
        }
        
        /// <summary>
        /// Unlike the sibling writers, this type carries no AnyAttr, so the element has no extra
        /// attributes: only Mode and an optional Level.
        /// </summary>
        void Write13_WideDynamicRange20(string n, string ns, global::Ion.Services.Web.OnVif.Common.WideDynamicRange20 o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.WideDynamicRange20)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"WideDynamicRange20", @"http://www.onvif.org/ver10/schema");
            // Mode is mandatory here. Its text comes from Write12, which accepts only OFF and ON.
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write12_WideDynamicMode(((global::Ion.Services.Web.OnVif.Common.WideDynamicRange20)o).@Mode));
            if (((global::Ion.Services.Web.OnVif.Common.WideDynamicRange20)o).@LevelSpecified) {
                WriteElementStringRaw(@"Level", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.WideDynamicRange20)o).@Level));
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Converts a WideDynamicMode to text, throwing for any value other than OFF or ON.
        /// </summary>
        string Write12_WideDynamicMode(global::Ion.Services.Web.OnVif.Common.WideDynamicMode v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.WideDynamicMode.@OFF: s = @"OFF"; break;
                case global::Ion.Services.Web.OnVif.Common.WideDynamicMode.@ON: s = @"ON"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.WideDynamicMode");
            }
            return s;
        }
        
        /// <summary>
        /// Converts an IrCutFilterMode to text. The three accepted members are written under their
        /// own names, and any other value throws.
        /// </summary>
        string Write11_IrCutFilterMode(global::Ion.Services.Web.OnVif.Common.IrCutFilterMode v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.IrCutFilterMode.@ON: s = @"ON"; break;
                case global::Ion.Services.Web.OnVif.Common.IrCutFilterMode.@OFF: s = @"OFF"; break;
                case global::Ion.Services.Web.OnVif.Common.IrCutFilterMode.@AUTO: s = @"AUTO"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.IrCutFilterMode");
            }
            return s;
        }
        
        /// <summary>
        /// Writes focus settings in this order: extra attributes, AutoFocusMode, then the optional
        /// DefaultSpeed, NearLimit and FarLimit, and finally Extension. Each optional value is
        /// checked against its own flag, so any subset of the three may appear.
        /// </summary>
        void Write10_FocusConfiguration20(string n, string ns, global::Ion.Services.Web.OnVif.Common.FocusConfiguration20 o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.FocusConfiguration20)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"FocusConfiguration20", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_0 = (System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.FocusConfiguration20)o).@AnyAttr;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < ((System.Xml.XmlAttribute[])a_0).Length; ia_0++) {
                    System.Xml.XmlAttribute a_0_0 = ((System.Xml.XmlAttribute[])a_0)[ia_0];
                    WriteXmlAttribute((System.Xml.XmlNode)a_0_0, o);
                }
            }
            // AutoFocusMode has no Specified flag and is always emitted.
            WriteElementString(@"AutoFocusMode", @"http://www.onvif.org/ver10/schema", Write8_AutoFocusMode(((global::Ion.Services.Web.OnVif.Common.FocusConfiguration20)o).@AutoFocusMode));
            if (((global::Ion.Services.Web.OnVif.Common.FocusConfiguration20)o).@DefaultSpeedSpecified) {
                WriteElementStringRaw(@"DefaultSpeed", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.FocusConfiguration20)o).@DefaultSpeed));
            }
            if (((global::Ion.Services.Web.OnVif.Common.FocusConfiguration20)o).@NearLimitSpecified) {
                WriteElementStringRaw(@"NearLimit", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.FocusConfiguration20)o).@NearLimit));
            }
            if (((global::Ion.Services.Web.OnVif.Common.FocusConfiguration20)o).@FarLimitSpecified) {
                WriteElementStringRaw(@"FarLimit", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.FocusConfiguration20)o).@FarLimit));
            }
            Write9_FocusConfiguration20Extension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FocusConfiguration20Extension)o.@Extension), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the focus extension, made up only of the passthrough Any elements.
        /// </summary>
        void Write9_FocusConfiguration20Extension(string n, string ns, global::Ion.Services.Web.OnVif.Common.FocusConfiguration20Extension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.FocusConfiguration20Extension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"FocusConfiguration20Extension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a_0 = (System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.FocusConfiguration20Extension)o).@Any;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < ((System.Xml.XmlElement[])a_0).Length; ia_0++) {
                    if (((System.Xml.XmlElement[])a_0)[ia_0] != null || ((System.Xml.XmlElement[])a_0)[ia_0] == null) {
                        WriteElementLiteral((System.Xml.XmlNode)((System.Xml.XmlElement[])a_0)[ia_0], @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])a_0)[ia_0]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Converts an AutoFocusMode to text, accepting only AUTO and MANUAL.
        /// </summary>
        string Write8_AutoFocusMode(global::Ion.Services.Web.OnVif.Common.AutoFocusMode v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.AutoFocusMode.@AUTO: s = @"AUTO"; break;
                case global::Ion.Services.Web.OnVif.Common.AutoFocusMode.@MANUAL: s = @"MANUAL"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.AutoFocusMode");
            }
            return s;
        }
        
        /// <summary>
        /// Writes exposure settings in this order: Mode, optional Priority, Window, then nine
        /// optional floats (MinExposureTime, MaxExposureTime, MinGain, MaxGain, MinIris, MaxIris,
        /// ExposureTime, Gain, Iris). This type has no AnyAttr, so no extra attributes are written.
        /// </summary>
        void Write7_Exposure20(string n, string ns, global::Ion.Services.Web.OnVif.Common.Exposure20 o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Exposure20)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Exposure20", @"http://www.onvif.org/ver10/schema");
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write4_ExposureMode(((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@Mode));
            if (((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@PrioritySpecified) {
                // Priority is an optional enum. It goes through Write5 only when PrioritySpecified
                // is true, so an unset priority can never cause an enum exception.
                WriteElementString(@"Priority", @"http://www.onvif.org/ver10/schema", Write5_ExposurePriority(((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@Priority));
            }
            // The Window rectangle sits between Priority and the limit values. A null Window
            // leaves no element.
            Write6_Rectangle(@"Window", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Rectangle)o.@Window), false, false);
            // Each limit is written only under its own flag. For example, if only MinGainSpecified
            // and MaxGainSpecified are true, exactly two elements, MinGain and MaxGain, appear
            // here.
            if (((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@MinExposureTimeSpecified) {
                WriteElementStringRaw(@"MinExposureTime", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@MinExposureTime));
            }
            if (((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@MaxExposureTimeSpecified) {
                WriteElementStringRaw(@"MaxExposureTime", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@MaxExposureTime));
            }
            if (((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@MinGainSpecified) {
                WriteElementStringRaw(@"MinGain", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@MinGain));
            }
            if (((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@MaxGainSpecified) {
                WriteElementStringRaw(@"MaxGain", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@MaxGain));
            }
            if (((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@MinIrisSpecified) {
                WriteElementStringRaw(@"MinIris", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@MinIris));
            }
            if (((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@MaxIrisSpecified) {
                WriteElementStringRaw(@"MaxIris", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@MaxIris));
            }
            if (((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@ExposureTimeSpecified) {
                WriteElementStringRaw(@"ExposureTime", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@ExposureTime));
            }
            if (((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@GainSpecified) {
                WriteElementStringRaw(@"Gain", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@Gain));
            }
            if (((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@IrisSpecified) {
                WriteElementStringRaw(@"Iris", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.Exposure20)o).@Iris));
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a rectangle purely as attributes on an element with no child content. Each edge
        /// has its own Specified flag. The attributes go in the order bottom, top, right, left and
        /// carry no namespace.
        /// </summary>
        void Write6_Rectangle(string n, string ns, global::Ion.Services.Web.OnVif.Common.Rectangle o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Rectangle)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Rectangle", @"http://www.onvif.org/ver10/schema");
            // For example, with only topSpecified and leftSpecified set and values 0.25 and 0.1,
            // the output is a Window element carrying top="0.25" and left="0.1" and nothing else.
            if (((global::Ion.Services.Web.OnVif.Common.Rectangle)o).@bottomSpecified) {
                WriteAttribute(@"bottom", @"", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.Rectangle)o).@bottom));
            }
            if (((global::Ion.Services.Web.OnVif.Common.Rectangle)o).@topSpecified) {
                WriteAttribute(@"top", @"", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.Rectangle)o).@top));
            }
            if (((global::Ion.Services.Web.OnVif.Common.Rectangle)o).@rightSpecified) {
                WriteAttribute(@"right", @"", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.Rectangle)o).@right));
            }
            if (((global::Ion.Services.Web.OnVif.Common.Rectangle)o).@leftSpecified) {
                WriteAttribute(@"left", @"", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.Rectangle)o).@left));
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Converts an ExposurePriority to text, accepting only LowNoise and FrameRate.
        /// </summary>
        string Write5_ExposurePriority(global::Ion.Services.Web.OnVif.Common.ExposurePriority v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.ExposurePriority.@LowNoise: s = @"LowNoise"; break;
                case global::Ion.Services.Web.OnVif.Common.ExposurePriority.@FrameRate: s = @"FrameRate"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.ExposurePriority");
            }
            return s;
        }
        
        /// <summary>
        /// Converts an ExposureMode to text, accepting only AUTO and MANUAL. It is called for every
        /// exposure element, because Mode has no Specified flag.
        /// </summary>
        string Write4_ExposureMode(global::Ion.Services.Web.OnVif.Common.ExposureMode v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.ExposureMode.@AUTO: s = @"AUTO"; break;
                case global::Ion.Services.Web.OnVif.Common.ExposureMode.@MANUAL: s = @"MANUAL"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.ExposureMode");
            }
            return s;
        }
        
        /// <summary>
        /// Writes backlight compensation as a mandatory Mode followed by an optional Level. This
        /// type has no AnyAttr and no extension child.
        /// </summary>
        void Write3_BacklightCompensation20(string n, string ns, global::Ion.Services.Web.OnVif.Common.BacklightCompensation20 o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.BacklightCompensation20)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"BacklightCompensation20", @"http://www.onvif.org/ver10/schema");
            // An unmapped BacklightCompensationMode value throws from Write1 after the start tag
            // has already been written.
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write1_BacklightCompensationMode(((global::Ion.Services.Web.OnVif.Common.BacklightCompensation20)o).@Mode));
            if (((global::Ion.Services.Web.OnVif.Common.BacklightCompensation20)o).@LevelSpecified) {
                WriteElementStringRaw(@"Level", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::Ion.Services.Web.OnVif.Common.BacklightCompensation20)o).@Level));
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Converts a BacklightCompensationMode to text, accepting only OFF and ON.
        /// </summary>
        string Write1_BacklightCompensationMode(global::Ion.Services.Web.OnVif.Common.BacklightCompensationMode v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.BacklightCompensationMode.@OFF: s = @"OFF"; break;
                case global::Ion.Services.Web.OnVif.Common.BacklightCompensationMode.@ON: s = @"ON"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.BacklightCompensationMode");
            }
            return s;
        }
        
        /// <summary>
        /// The abstract base class requires this override. It registers no callbacks for additional
        /// types, so only the types handled above can be written.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
