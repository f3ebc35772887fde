/*
 * Converts a GetOptionsResponse object graph into ONVIF imaging XML by walking it depth-first,
 * with one private write method per complex type, all writing to the single XmlWriter held by the
 * XmlSerializationWriter base class. Write24_GetOptionsResponse is the only public entry. It
 * starts the document and hands the root to Write23, which descends into ImagingOptions20 and from
 * there into the backlight, exposure, focus, wide dynamic range, white balance, stabilization and
 * extension writers. Each complex writer follows the same steps: skip or nil-tag a null value,
 * reject an exact-type mismatch, open the element, optionally add xsi:type, write any extra
 * attributes and then the children in a fixed order, and close the element. Enum values pass
 * through small switch methods that return the text for each listed member and throw for any other
 * value.
 */
using System.Xml.Serialization;
using System.Xml;
using System.Globalization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Imaging.Serializers.GetOptionsResponse
{
    /// <summary>
    /// Holds no state of its own. Every method writes directly to the base class's writer, so the
    /// nested calls must run in the order shown for start and end tags to stay balanced.
    /// </summary>
    public class XmlSerializationWriterGetOptionsResponse : XmlSerializationWriter
    {
        /// <summary>
        /// Takes the root as object so it can be called without a typed reference. A non-null value
        /// that is not a GetOptionsResponse fails at the cast below with InvalidCastException,
        /// while an instance of a derived class passes the cast and is then rejected by the
        /// exact-type check in Write23.
        /// </summary>
        public void Write24_GetOptionsResponse(object o)
        {
            // Starts the document before the null test, so that both branches write into a started
            // document.
            WriteStartDocument();
            if (o == null)
            {
                // A null root still produces an empty GetOptionsResponse element in the imaging
                // WSDL namespace rather than no output, so a reader always finds a root element.
                WriteEmptyTag(@"GetOptionsResponse", @"http://www.onvif.org/ver20/imaging/wsdl");
                return;
            }
            // Prepares the base class for top-level writing, including its tracking of objects
            // currently being written, which the object arguments passed to WriteStartElement
            // below rely on.
            TopLevelElement();
            // Both flags are false: null is already excluded above, and the exact-type check in
            // Write23 applies.
            Write23_GetOptionsResponse(@"GetOptionsResponse", @"http://www.onvif.org/ver20/imaging/wsdl", ((Ion.Services.Web.OnVif.Imaging.GetOptionsResponse)o), false, false);
        }

        /// <summary>
        /// Writes the response wrapper. Its only child is ImagingOptions, which stays in the same
        /// WSDL namespace as the wrapper, while every element inside it uses the ver10 schema
        /// namespace.
        /// </summary>
        private void Write23_GetOptionsResponse(string n, string ns, Ion.Services.Web.OnVif.Imaging.GetOptionsResponse o, bool isNullable, bool needType)
        {
            // Null handling shared by every complex writer here: with isNullable set, a nil
            // element marks the absence, otherwise nothing is written. Every call in this class
            // passes false, so a null member is simply left out of the output.
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // With needType false the runtime type must match exactly. For example, an instance of
            // a class derived from GetOptionsResponse throws here instead of being written with
            // members this writer does not know about.
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Imaging.GetOptionsResponse))
            {
                throw CreateUnknownTypeException(o);
            }
            // Opens the element unprefixed with no extra namespace declarations. Passing o lets
            // the base class notice the same object reappearing inside itself, and the matching
            // WriteEndElement(o) releases it again.
            WriteStartElement(n, ns, o, false, null);
            // Only the namespace is supplied for xsi:type here; the type name argument is null for
            // this wrapper.
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/imaging/wsdl");
            Write22_ImagingOptions20(@"ImagingOptions", @"http://www.onvif.org/ver20/imaging/wsdl", ((Ion.Services.Web.OnVif.Common.ImagingOptions20)o.ImagingOptions), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the ImagingOptions20 capability set. Each setting becomes one child element in
        /// the fixed order of the calls below, and members that are null are omitted.
        /// </summary>
        private void Write22_ImagingOptions20(string n, string ns, Ion.Services.Web.OnVif.Common.ImagingOptions20 o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ImagingOptions20))
            {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ImagingOptions20", @"http://www.onvif.org/ver10/schema");
            // Extra attributes from AnyAttr are written right after the element opens, because an
            // XmlWriter accepts attributes only before the first child node. A null array adds
            // none.
            XmlAttribute[] a122 = (XmlAttribute[])o.AnyAttr;
            if (a122 != null)
            {
                for (int ia122 = 0; ia122 < a122.Length; ia122++)
                {
                    XmlAttribute ca122 = a122[ia122];
                    WriteXmlAttribute(ca122, o);
                }
            }
            // From here on, the child order in the output is the order of these calls; reordering
            // them changes the element order in the document.
            Write4_BacklightCompensationOptions20(@"BacklightCompensation", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.BacklightCompensationOptions20)o.BacklightCompensation), false, false);
            // Brightness, ColorSaturation, Contrast and Sharpness all go through the same
            // FloatRange writer and differ only in the element name passed.
            Write3_FloatRange(@"Brightness", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.Brightness), false, false);
            Write3_FloatRange(@"ColorSaturation", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.ColorSaturation), false, false);
            Write3_FloatRange(@"Contrast", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.Contrast), false, false);
            Write7_ExposureOptions20(@"Exposure", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ExposureOptions20)o.Exposure), false, false);
            Write10_FocusOptions20(@"Focus", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FocusOptions20)o.Focus), false, false);
            // Each array entry becomes its own repeated IrCutFilterModes element. For example,
            // {ON, AUTO} gives two elements with the texts ON and AUTO, while a null or empty
            // array writes none.
            Ion.Services.Web.OnVif.Common.IrCutFilterMode[] a189 = (Ion.Services.Web.OnVif.Common.IrCutFilterMode[])o.IrCutFilterModes;
            if (a189 != null)
            {
                for (int ia189 = 0; ia189 < a189.Length; ia189++)
                {
                    // The enum text is computed before WriteElementString runs, so an unmapped
                    // value throws before any tag for that entry is written.
                    WriteElementString(@"IrCutFilterModes", @"http://www.onvif.org/ver10/schema", Write11_IrCutFilterMode(((Ion.Services.Web.OnVif.Common.IrCutFilterMode)a189[ia189])));
                }
            }
            Write3_FloatRange(@"Sharpness", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.Sharpness), false, false);
            Write13_WideDynamicRangeOptions20(@"WideDynamicRange", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.WideDynamicRangeOptions20)o.WideDynamicRange), false, false);
            Write16_WhiteBalanceOptions20(@"WhiteBalance", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.WhiteBalanceOptions20)o.WhiteBalance), false, false);
            // Extension goes last; it nests image stabilization and a further extension level.
            Write21_ImagingOptions20Extension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ImagingOptions20Extension)o.Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the first extension level: its literal Any elements come first, then
        /// ImageStabilization, then the second-level Extension. Extra elements therefore appear
        /// before the known children.
        /// </summary>
        private void Write21_ImagingOptions20Extension(string n, string ns, Ion.Services.Web.OnVif.Common.ImagingOptions20Extension o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ImagingOptions20Extension))
            {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ImagingOptions20Extension", @"http://www.onvif.org/ver10/schema");
            // Any holds ready-made XmlElement nodes that are copied into the output as they are; a
            // null array contributes nothing.
            XmlElement[] a206 = (XmlElement[])(o.Any);
            if (a206 != null)
            {
                for (int ia206 = 0; ia206 < a206.Length; ia206++)
                {
                    // Entries go to WriteElementLiteral with an empty name and the any flag set,
                    // so the base class does not compare the node against an expected name and
                    // writes it as it stands. Because isNullable is false, a null entry produces
                    // no output.
                    if (a206[ia206] != null || ((XmlElement)a206[ia206]) == null)
                        WriteElementLiteral(a206[ia206], "", null, false, true);
                    else throw CreateInvalidAnyTypeException(a206[ia206]);
                }
            }
            Write19_ImageStabilizationOptions(@"ImageStabilization", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ImageStabilizationOptions)o.ImageStabilization), false, false);
            // The second-level extension is written after ImageStabilization and holds only
            // literal elements.
            Write20_ImagingOptions20Extension2(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ImagingOptions20Extension2)o.Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the innermost extension level, which has no known children, only literal Any
        /// elements in their stored order.
        /// </summary>
        private void Write20_ImagingOptions20Extension2(string n, string ns, Ion.Services.Web.OnVif.Common.ImagingOptions20Extension2 o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ImagingOptions20Extension2))
            {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ImagingOptions20Extension2", @"http://www.onvif.org/ver10/schema");
            XmlElement[] a215 = (XmlElement[])(o.Any);
            if (a215 != null)
            {
                for (int ia215 = 0; ia215 < a215.Length; ia215++)
                {
                    if (a215[ia215] != null || ((XmlElement)a215[ia215]) == null)
                        WriteElementLiteral(a215[ia215], "", null, false, true);
                    else throw CreateInvalidAnyTypeException(a215[ia215]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes image stabilization options in this order: extra attributes, then the supported
        /// modes as repeated Mode elements, then the Level range, then an extension holding only
        /// literal elements.
        /// </summary>
        private void Write19_ImageStabilizationOptions(string n, string ns, Ion.Services.Web.OnVif.Common.ImageStabilizationOptions o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ImageStabilizationOptions))
            {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ImageStabilizationOptions", @"http://www.onvif.org/ver10/schema");
            // As in ImagingOptions20, attributes must be written before the first Mode child.
            XmlAttribute[] a225 = (XmlAttribute[])o.AnyAttr;
            if (a225 != null)
            {
                for (int ia225 = 0; ia225 < a225.Length; ia225++)
                {
                    XmlAttribute ca225 = a225[ia225];
                    WriteXmlAttribute(ca225, o);
                }
            }
            // One Mode element per array entry, in array order. A value that appears twice in the
            // array is written twice.
            Ion.Services.Web.OnVif.Common.ImageStabilizationMode[] a235 = (Ion.Services.Web.OnVif.Common.ImageStabilizationMode[])o.Mode;
            if (a235 != null)
            {
                for (int ia235 = 0; ia235 < a235.Length; ia235++)
                {
                    WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write17_ImageStabilizationMode(((Ion.Services.Web.OnVif.Common.ImageStabilizationMode)a235[ia235])));
                }
            }
            Write3_FloatRange(@"Level", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.Level), false, false);
            Write18_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ImageStabilizationOptionsExtension)o.Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes ImageStabilizationOptionsExtension, whose only content is its literal Any
        /// elements.
        /// </summary>
        private void Write18_Item(string n, string ns, Ion.Services.Web.OnVif.Common.ImageStabilizationOptionsExtension o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ImageStabilizationOptionsExtension))
            {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ImageStabilizationOptionsExtension", @"http://www.onvif.org/ver10/schema");
            XmlElement[] a237 = (XmlElement[])(o.Any);
            if (a237 != null)
            {
                for (int ia237 = 0; ia237 < a237.Length; ia237++)
                {
                    if (a237[ia237] != null || ((XmlElement)a237[ia237]) == null)
                        WriteElementLiteral(a237[ia237], "", null, false, true);
                    else throw CreateInvalidAnyTypeException(a237[ia237]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Shared writer for every range-valued setting. It writes a Min child and then a Max child
        /// inside the element named by the caller.
        /// </summary>
        private void Write3_FloatRange(string n, string ns, Ion.Services.Web.OnVif.Common.FloatRange o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.FloatRange))
            {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"FloatRange", @"http://www.onvif.org/ver10/schema");
            // XmlConvert.ToString uses invariant XML Schema formatting, so 0.5f gives 0.5 in any
            // culture, and NaN and positive infinity give NaN and INF. The Raw variant skips
            // escaping, which these number strings do not need.
            WriteElementStringRaw(@"Min", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.Min));
            WriteElementStringRaw(@"Max", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)o.Max));
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps each ImageStabilizationMode member listed below to its text, which equals the
        /// member name. These four cases are the full set this writer accepts.
        /// </summary>
        private string Write17_ImageStabilizationMode(Ion.Services.Web.OnVif.Common.ImageStabilizationMode v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.ImageStabilizationMode.OFF: s = @"OFF"; break;
                case Ion.Services.Web.OnVif.Common.ImageStabilizationMode.ON: s = @"ON"; break;
                case Ion.Services.Web.OnVif.Common.ImageStabilizationMode.AUTO: s = @"AUTO"; break;
                case Ion.Services.Web.OnVif.Common.ImageStabilizationMode.Extended: s = @"Extended"; break;
                // A value matching none of the four cases throws. The message carries the value
                // converted to long and formatted with invariant culture, plus the enum's full
                // name, and no element is written for it.
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.ImageStabilizationMode");
            }
            return s;
        }

        /// <summary>
        /// Writes white balance options: the supported Mode entries, then the YrGain and YbGain
        /// ranges, then the extension.
        /// </summary>
        private void Write16_WhiteBalanceOptions20(string n, string ns, Ion.Services.Web.OnVif.Common.WhiteBalanceOptions20 o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.WhiteBalanceOptions20))
            {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"WhiteBalanceOptions20", @"http://www.onvif.org/ver10/schema");
            Ion.Services.Web.OnVif.Common.WhiteBalanceMode[] a130 = (Ion.Services.Web.OnVif.Common.WhiteBalanceMode[])o.Mode;
            if (a130 != null)
            {
                for (int ia130 = 0; ia130 < a130.Length; ia130++)
                {
                    WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write14_WhiteBalanceMode(((Ion.Services.Web.OnVif.Common.WhiteBalanceMode)a130[ia130])));
                }
            }
            Write3_FloatRange(@"YrGain", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.YrGain), false, false);
            Write3_FloatRange(@"YbGain", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.YbGain), false, false);
            Write15_WhiteBalanceOptions20Extension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.WhiteBalanceOptions20Extension)o.Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the white balance extension, whose only content is its literal Any elements in
        /// stored order.
        /// </summary>
        private void Write15_WhiteBalanceOptions20Extension(string n, string ns, Ion.Services.Web.OnVif.Common.WhiteBalanceOptions20Extension o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.WhiteBalanceOptions20Extension))
            {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"WhiteBalanceOptions20Extension", @"http://www.onvif.org/ver10/schema");
            XmlElement[] a146 = (XmlElement[])(o.Any);
            if (a146 != null)
            {
                for (int ia146 = 0; ia146 < a146.Length; ia146++)
                {
                    if (a146[ia146] != null || ((XmlElement)a146[ia146]) == null)
                        WriteElementLiteral(a146[ia146], "", null, false, true);
                    else throw CreateInvalidAnyTypeException(a146[ia146]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Only AUTO and MANUAL are mapped; any other value throws as in the other enum writers.
        /// </summary>
        private string Write14_WhiteBalanceMode(Ion.Services.Web.OnVif.Common.WhiteBalanceMode v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.WhiteBalanceMode.AUTO: s = @"AUTO"; break;
                case Ion.Services.Web.OnVif.Common.WhiteBalanceMode.MANUAL: s = @"MANUAL"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.WhiteBalanceMode");
            }
            return s;
        }

        /// <summary>
        /// Writes wide dynamic range options: the Mode entries and then Level. Unlike the white
        /// balance and focus writers, it has no extension child.
        /// </summary>
        private void Write13_WideDynamicRangeOptions20(string n, string ns, Ion.Services.Web.OnVif.Common.WideDynamicRangeOptions20 o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.WideDynamicRangeOptions20))
            {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"WideDynamicRangeOptions20", @"http://www.onvif.org/ver10/schema");
            Ion.Services.Web.OnVif.Common.WideDynamicMode[] a118 = (Ion.Services.Web.OnVif.Common.WideDynamicMode[])o.Mode;
            if (a118 != null)
            {
                for (int ia118 = 0; ia118 < a118.Length; ia118++)
                {
                    WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write12_WideDynamicMode(((Ion.Services.Web.OnVif.Common.WideDynamicMode)a118[ia118])));
                }
            }
            Write3_FloatRange(@"Level", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.Level), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps OFF and ON to their member names and throws for any other value.
        /// </summary>
        private string Write12_WideDynamicMode(Ion.Services.Web.OnVif.Common.WideDynamicMode v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.WideDynamicMode.OFF: s = @"OFF"; break;
                case Ion.Services.Web.OnVif.Common.WideDynamicMode.ON: s = @"ON"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.WideDynamicMode");
            }
            return s;
        }

        /// <summary>
        /// Maps ON, OFF and AUTO to their member names. The order of the cases does not affect the
        /// output.
        /// </summary>
        private string Write11_IrCutFilterMode(Ion.Services.Web.OnVif.Common.IrCutFilterMode v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.IrCutFilterMode.ON: s = @"ON"; break;
                case Ion.Services.Web.OnVif.Common.IrCutFilterMode.OFF: s = @"OFF"; break;
                case Ion.Services.Web.OnVif.Common.IrCutFilterMode.AUTO: s = @"AUTO"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.IrCutFilterMode");
            }
            return s;
        }

        /// <summary>
        /// Writes focus options: the AutoFocusModes entries, then the DefaultSpeed, NearLimit and
        /// FarLimit ranges, then the extension.
        /// </summary>
        private void Write10_FocusOptions20(string n, string ns, Ion.Services.Web.OnVif.Common.FocusOptions20 o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.FocusOptions20))
            {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"FocusOptions20", @"http://www.onvif.org/ver10/schema");
            // The repeated element here is named AutoFocusModes rather than Mode; each array entry
            // gives one such element.
            Ion.Services.Web.OnVif.Common.AutoFocusMode[] a170 = (Ion.Services.Web.OnVif.Common.AutoFocusMode[])o.AutoFocusModes;
            if (a170 != null)
            {
                for (int ia170 = 0; ia170 < a170.Length; ia170++)
                {
                    WriteElementString(@"AutoFocusModes", @"http://www.onvif.org/ver10/schema", Write8_AutoFocusMode(((Ion.Services.Web.OnVif.Common.AutoFocusMode)a170[ia170])));
                }
            }
            Write3_FloatRange(@"DefaultSpeed", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.DefaultSpeed), false, false);
            Write3_FloatRange(@"NearLimit", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.NearLimit), false, false);
            Write3_FloatRange(@"FarLimit", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.FarLimit), false, false);
            Write9_FocusOptions20Extension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FocusOptions20Extension)o.Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the focus extension, whose only content is its literal Any elements.
        /// </summary>
        private void Write9_FocusOptions20Extension(string n, string ns, Ion.Services.Web.OnVif.Common.FocusOptions20Extension o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.FocusOptions20Extension))
            {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"FocusOptions20Extension", @"http://www.onvif.org/ver10/schema");
            XmlElement[] a178 = (XmlElement[])(o.Any);
            if (a178 != null)
            {
                for (int ia178 = 0; ia178 < a178.Length; ia178++)
                {
                    if (a178[ia178] != null || ((XmlElement)a178[ia178]) == null)
                        WriteElementLiteral(a178[ia178], "", null, false, true);
                    else throw CreateInvalidAnyTypeException(a178[ia178]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps AUTO and MANUAL to their member names and throws for any other value.
        /// </summary>
        private string Write8_AutoFocusMode(Ion.Services.Web.OnVif.Common.AutoFocusMode v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.AutoFocusMode.AUTO: s = @"AUTO"; break;
                case Ion.Services.Web.OnVif.Common.AutoFocusMode.MANUAL: s = @"MANUAL"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.AutoFocusMode");
            }
            return s;
        }

        /// <summary>
        /// Writes exposure options: the repeated Mode elements, then the repeated Priority
        /// elements, then nine FloatRange children in a fixed order.
        /// </summary>
        private void Write7_ExposureOptions20(string n, string ns, Ion.Services.Web.OnVif.Common.ExposureOptions20 o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ExposureOptions20))
            {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ExposureOptions20", @"http://www.onvif.org/ver10/schema");
            Ion.Services.Web.OnVif.Common.ExposureMode[] a75 = (Ion.Services.Web.OnVif.Common.ExposureMode[])o.Mode;
            if (a75 != null)
            {
                for (int ia75 = 0; ia75 < a75.Length; ia75++)
                {
                    WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write5_ExposureMode(((Ion.Services.Web.OnVif.Common.ExposureMode)a75[ia75])));
                }
            }
            // Priority entries follow all Mode entries. For example, Mode {AUTO} with Priority
            // {LowNoise, FrameRate} gives one Mode element and then two Priority elements.
            Ion.Services.Web.OnVif.Common.ExposurePriority[] a81 = (Ion.Services.Web.OnVif.Common.ExposurePriority[])o.Priority;
            if (a81 != null)
            {
                for (int ia81 = 0; ia81 < a81.Length; ia81++)
                {
                    WriteElementString(@"Priority", @"http://www.onvif.org/ver10/schema", Write6_ExposurePriority(((Ion.Services.Web.OnVif.Common.ExposurePriority)a81[ia81])));
                }
            }
            // Each of the nine ranges is written only when its member is non-null, so any subset
            // of them may appear, always in this order.
            Write3_FloatRange(@"MinExposureTime", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.MinExposureTime), false, false);
            Write3_FloatRange(@"MaxExposureTime", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.MaxExposureTime), false, false);
            Write3_FloatRange(@"MinGain", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.MinGain), false, false);
            Write3_FloatRange(@"MaxGain", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.MaxGain), false, false);
            Write3_FloatRange(@"MinIris", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.MinIris), false, false);
            Write3_FloatRange(@"MaxIris", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.MaxIris), false, false);
            Write3_FloatRange(@"ExposureTime", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.ExposureTime), false, false);
            Write3_FloatRange(@"Gain", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.Gain), false, false);
            Write3_FloatRange(@"Iris", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.Iris), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps LowNoise and FrameRate to their member names and throws for any other value.
        /// </summary>
        private string Write6_ExposurePriority(Ion.Services.Web.OnVif.Common.ExposurePriority v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.ExposurePriority.LowNoise: s = @"LowNoise"; break;
                case Ion.Services.Web.OnVif.Common.ExposurePriority.FrameRate: s = @"FrameRate"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.ExposurePriority");
            }
            return s;
        }

        /// <summary>
        /// Maps AUTO and MANUAL to their member names and throws for any other value.
        /// </summary>
        private string Write5_ExposureMode(Ion.Services.Web.OnVif.Common.ExposureMode v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.ExposureMode.AUTO: s = @"AUTO"; break;
                case Ion.Services.Web.OnVif.Common.ExposureMode.MANUAL: s = @"MANUAL"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.ExposureMode");
            }
            return s;
        }

        /// <summary>
        /// Writes backlight compensation options: the Mode entries followed by the Level range,
        /// with no extension child.
        /// </summary>
        private void Write4_BacklightCompensationOptions20(string n, string ns, Ion.Services.Web.OnVif.Common.BacklightCompensationOptions20 o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.BacklightCompensationOptions20))
            {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"BacklightCompensationOptions20", @"http://www.onvif.org/ver10/schema");
            Ion.Services.Web.OnVif.Common.BacklightCompensationMode[] a65 = (Ion.Services.Web.OnVif.Common.BacklightCompensationMode[])o.Mode;
            if (a65 != null)
            {
                for (int ia65 = 0; ia65 < a65.Length; ia65++)
                {
                    WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write1_BacklightCompensationMode(((Ion.Services.Web.OnVif.Common.BacklightCompensationMode)a65[ia65])));
                }
            }
            Write3_FloatRange(@"Level", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FloatRange)o.Level), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps OFF and ON to their member names and throws for any other value.
        /// </summary>
        private string Write1_BacklightCompensationMode(Ion.Services.Web.OnVif.Common.BacklightCompensationMode v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.BacklightCompensationMode.OFF: s = @"OFF"; break;
                case Ion.Services.Web.OnVif.Common.BacklightCompensationMode.ON: s = @"ON"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.BacklightCompensationMode");
            }
            return s;
        }

        /// <summary>
        /// The base class requires this override. It is left empty because this writer registers no
        /// type callbacks.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}
