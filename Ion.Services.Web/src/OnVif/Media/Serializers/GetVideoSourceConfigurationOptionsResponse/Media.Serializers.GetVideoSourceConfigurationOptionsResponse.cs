/*
 * Turns an ONVIF media GetVideoSourceConfigurationOptionsResponse object graph into XML through
 * the XmlSerializationWriter base class, whose single output writer every method here writes to in
 * turn. Write11_Item is the public entry: it starts the document and hands the root to
 * Write10_Item, which descends Options, BoundsRange with its four IntRange children, the token
 * list and the nested Extension, Rotate and Extension2 objects. Each typed writer follows the same
 * pattern: null check, exact-type check, start element, optional xsi:type, attributes, children in
 * a fixed order, end element. Every nested call passes isNullable and needType as false, so absent
 * members emit nothing and subclasses are rejected.
 */
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoSourceConfigurationOptionsResponse {
    public class XmlSerializationWriterGetVideoSourceConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Entry point for a whole document; the argument must be a
        /// GetVideoSourceConfigurationOptionsResponse or null, and anything else fails at the cast.
        /// </summary>
        public void Write11_Item(object o) {
            this.WriteStartDocument();
            // A null root still yields a well-formed document consisting of a single empty element
            // in the media wsdl namespace.
            if ((o == null)) {
                this.WriteEmptyTag("GetVideoSourceConfigurationOptionsResponse", "http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write10_Item("GetVideoSourceConfigurationOptionsResponse", "http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationOptionsResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Writes the response wrapper; the root and its Options child go in the media wsdl
        /// namespace, while everything below Options uses the ver10 schema namespace.
        /// </summary>
        private void Write10_Item(string n, string ns, Media.GetVideoSourceConfigurationOptionsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // With needType false only the exact declared type is accepted, so a derived instance
            // throws here instead of being written without type information.
            if (((needType == false) 
                        && (o.GetType() != typeof(Media.GetVideoSourceConfigurationOptionsResponse)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType != false)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/media/wsdl");
            }
            // A null Options writes nothing because isNullable is false, leaving an empty response
            // element.
            this.Write9_Item("Options", "http://www.onvif.org/ver10/media/wsdl", ((Media.GetVideoSourceConfigurationOptionsResponse)(o)).Options, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Child elements are written in the fixed order BoundsRange, VideoSourceTokensAvailable,
        /// Extension, which is the sequence a reader of this element expects.
        /// </summary>
        private void Write9_Item(string n, string ns, VideoSourceConfigurationOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(VideoSourceConfigurationOptions)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType != false)) {
                this.WriteXsiType("VideoSourceConfigurationOptions", "http://www.onvif.org/ver10/schema");
            }
            // Extra attributes must be written right after the start element and before any child
            // content, because attributes cannot follow element content in XML.
            System.Xml.XmlAttribute[] a_1 = o.AnyAttr;
            if ((a_1 != null)) {
                int ia_1 = 0;
                int ca_1 = a_1.Length;
                for (
                ; (ia_1 < ca_1); 
                ia_1 = (ia_1 + 1)) {
                    System.Xml.XmlAttribute a = a_1[ia_1];
                    this.WriteXmlAttribute(a, o);
                }
            }
            this.Write3_IntRectangleRange("BoundsRange", "http://www.onvif.org/ver10/schema", o.BoundsRange, false, false);
            // Tokens are written as repeated sibling elements with no wrapper; for {"a", "b"} the
            // output is two VideoSourceTokensAvailable elements, and a null array writes none.
            string[] a_7 = o.VideoSourceTokensAvailable;
            if ((a_7 != null)) {
                int ia_7 = 0;
                int ca_7 = a_7.Length;
                for (
                ; (ia_7 < ca_7); 
                ia_7 = (ia_7 + 1)) {
                    this.WriteElementString("VideoSourceTokensAvailable", "http://www.onvif.org/ver10/schema", a_7[ia_7]);
                }
            }
            this.Write8_Item("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the first extension level: any free-form elements first, then Rotate, then the
        /// second-level Extension, each skipped when null.
        /// </summary>
        private void Write8_Item(string n, string ns, VideoSourceConfigurationOptionsExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(VideoSourceConfigurationOptionsExtension)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType != false)) {
                this.WriteXsiType("VideoSourceConfigurationOptionsExtension", "http://www.onvif.org/ver10/schema");
            }
            // Each entry of Any is handed to WriteElementLiteral, so the stored XmlElement is
            // copied into the output as-is rather than mapped to a typed member.
            System.Xml.XmlElement[] a_1 = o.Any;
            if ((a_1 != null)) {
                int ia_1 = 0;
                int ca_1 = a_1.Length;
                for (
                ; (ia_1 < ca_1); 
                ia_1 = (ia_1 + 1)) {
                    if (((a_1[ia_1] != null) 
                                || (a_1[ia_1] == null))) {
                        this.WriteElementLiteral(a_1[ia_1], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_1[ia_1]);
                    }
                }
            }
            this.Write6_RotateOptions("Rotate", "http://www.onvif.org/ver10/schema", o.Rotate, false, false);
            this.Write7_Item("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// The second extension level carries only free-form elements and ends the nesting chain;
        /// it has no further Extension member.
        /// </summary>
        private void Write7_Item(string n, string ns, VideoSourceConfigurationOptionsExtension2 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(VideoSourceConfigurationOptionsExtension2)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType != false)) {
                this.WriteXsiType("VideoSourceConfigurationOptionsExtension2", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] a_1 = o.Any;
            if ((a_1 != null)) {
                int ia_1 = 0;
                int ca_1 = a_1.Length;
                for (
                ; (ia_1 < ca_1); 
                ia_1 = (ia_1 + 1)) {
                    if (((a_1[ia_1] != null) 
                                || (a_1[ia_1] == null))) {
                        this.WriteElementLiteral(a_1[ia_1], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_1[ia_1]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes rotation capabilities as attributes, then Mode elements, then the DegreeList
        /// wrapper, then the optional Extension.
        /// </summary>
        private void Write6_RotateOptions(string n, string ns, RotateOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(RotateOptions)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType != false)) {
                this.WriteXsiType("RotateOptions", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a_1 = o.AnyAttr;
            if ((a_1 != null)) {
                int ia_1 = 0;
                int ca_1 = a_1.Length;
                for (
                ; (ia_1 < ca_1); 
                ia_1 = (ia_1 + 1)) {
                    System.Xml.XmlAttribute a = a_1[ia_1];
                    this.WriteXmlAttribute(a, o);
                }
            }
            // Each mode becomes its own Mode element with text from Write4_RotateMode; an
            // undefined enum value stops the write with an exception partway through the element.
            RotateMode[] a_5 = o.Mode;
            if ((a_5 != null)) {
                int ia_5 = 0;
                int ca_5 = a_5.Length;
                for (
                ; (ia_5 < ca_5); 
                ia_5 = (ia_5 + 1)) {
                    this.WriteElementString("Mode", "http://www.onvif.org/ver10/schema", this.Write4_RotateMode(a_5[ia_5]));
                }
            }
            // Unlike Mode, degrees are grouped under one DegreeList wrapper with an Items child
            // per value; for {0, 90} the output is DegreeList containing Items 0 and Items 90. An
            // empty array still writes an empty DegreeList, while null writes nothing.
            int[] a_7 = o.DegreeList;
            if ((a_7 != null)) {
                this.WriteStartElement("DegreeList", "http://www.onvif.org/ver10/schema", null, false);
                int ia_7 = 0;
                int ca_7 = a_7.Length;
                for (
                ; (ia_7 < ca_7); 
                ia_7 = (ia_7 + 1)) {
                    // XmlConvert.ToString formats the int culture-invariantly, so values such as
                    // -90 or 180 appear as plain digits without grouping separators.
                    this.WriteElementStringRaw("Items", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(a_7[ia_7]));
                }
                this.WriteEndElement();
            }
            this.Write5_RotateOptionsExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Holds only free-form extension elements, written in the same way as the other Any
        /// collections.
        /// </summary>
        private void Write5_RotateOptionsExtension(string n, string ns, RotateOptionsExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(RotateOptionsExtension)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType != false)) {
                this.WriteXsiType("RotateOptionsExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] a_1 = o.Any;
            if ((a_1 != null)) {
                int ia_1 = 0;
                int ca_1 = a_1.Length;
                for (
                ; (ia_1 < ca_1); 
                ia_1 = (ia_1 + 1)) {
                    if (((a_1[ia_1] != null) 
                                || (a_1[ia_1] == null))) {
                        this.WriteElementLiteral(a_1[ia_1], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_1[ia_1]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps each defined RotateMode member to its exact upper-case XML text; for example
        /// RotateMode.AUTO becomes "AUTO".
        /// </summary>
        private string Write4_RotateMode(RotateMode v) {
            string s = null;
            switch (v) {
                case RotateMode.OFF:
                    s = "OFF";
                    break;
                case RotateMode.ON:
                    s = "ON";
                    break;
                case RotateMode.AUTO:
                    s = "AUTO";
                    break;
                default:
                    // Any other numeric value, for example a cast of 7, raises an invalid-enum
                    // exception that reports the number "7" and the enum's full type name.
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.RotateMode");
            }
            return s;
        }
        
        /// <summary>
        /// Writes the bounds as four ranges in the order XRange, YRange, WidthRange, HeightRange; a
        /// null range is skipped, so a reader may receive fewer than four.
        /// </summary>
        private void Write3_IntRectangleRange(string n, string ns, IntRectangleRange o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(IntRectangleRange)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType != false)) {
                this.WriteXsiType("IntRectangleRange", "http://www.onvif.org/ver10/schema");
            }
            this.Write2_IntRange("XRange", "http://www.onvif.org/ver10/schema", o.XRange, false, false);
            this.Write2_IntRange("YRange", "http://www.onvif.org/ver10/schema", o.YRange, false, false);
            this.Write2_IntRange("WidthRange", "http://www.onvif.org/ver10/schema", o.WidthRange, false, false);
            this.Write2_IntRange("HeightRange", "http://www.onvif.org/ver10/schema", o.HeightRange, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one inclusive-looking pair as Min then Max; no check is made that Min is not
        /// above Max, so the values are emitted as stored.
        /// </summary>
        private void Write2_IntRange(string n, string ns, IntRange o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(IntRange)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType != false)) {
                this.WriteXsiType("IntRange", "http://www.onvif.org/ver10/schema");
            }
            // Both values are formatted with XmlConvert, so a range of 0 to 1920 produces Min text
            // "0" and Max text "1920".
            this.WriteElementStringRaw("Min", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Min));
            this.WriteElementStringRaw("Max", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Max));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// No read or write callbacks are registered, so serialization relies entirely on the
        /// explicit methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
