/*
 * Turns a GetVideoSourceConfigurationOptionsResponse object into ONVIF media XML by walking its
 * object graph from the top down. Write12_Item starts the document and passes the object to
 * Write11_Item. Each WriteN method then writes one element type and calls the methods for its
 * children in a fixed order: bounds range, tokens, extension, rotate options and a nested
 * extension. Every element method follows one pattern: a null object writes nothing unless
 * isNullable is set, and an instance of any other runtime type is rejected unless needType is set.
 * Enum values go through switch mappers that throw on undeclared values.
 */
using System;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2;


namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoSourceConfigurationOptionsResponse
{
    /// <summary>
    /// Every call inside this class passes isNullable and needType as false, so the nil and
    /// xsi:type branches in the element methods are not reached from here.
    /// </summary>
    public class XmlSerializationWriterGetVideoSourceConfigurationOptionsResponse : XmlSerializationWriter {
        
        /// <summary>
        /// Expects o to be a GetVideoSourceConfigurationOptionsResponse or null. Any other type
        /// fails the cast below with an InvalidCastException.
        /// </summary>
        public void Write12_Item(System.Object o)
        {
            WriteStartDocument();
            // A null response still yields a single empty root element, so the output is a
            // complete document rather than nothing.
            if (o == null)
            {
                WriteEmptyTag(@"GetVideoSourceConfigurationOptionsResponse", @"http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            TopLevelElement();
            // The response element goes in the ver20 media namespace, while every nested element
            // written below uses the ver10 schema namespace.
            Write11_Item(@"GetVideoSourceConfigurationOptionsResponse", @"http://www.onvif.org/ver20/media/wsdl", ((Ion.Services.Web.OnVif.Media2.GetVideoSourceConfigurationOptionsResponse)o), false, false);
        }
        
        private void Write11_Item(System.String n, System.String ns, Ion.Services.Web.OnVif.Media2.GetVideoSourceConfigurationOptionsResponse o, bool isNullable, bool needType)
        {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // When needType is false, only the exact declared type passes this check. A subclass
            // instance throws here instead of being written as its base type.
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Media2.GetVideoSourceConfigurationOptionsResponse))) throw CreateUnknownTypeException(o);
            {
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/media/wsdl");
                // Options is passed with isNullable false, so a null Options leaves the response
                // element with no children.
                Write10_Item(@"Options", @"http://www.onvif.org/ver20/media/wsdl", ((Ion.Services.Web.OnVif.Common.VideoSourceConfigurationOptions)o.@Options), false, false);
                WriteEndElement(o);
            }
        }

        private void Write10_Item(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.VideoSourceConfigurationOptions o, bool isNullable, bool needType)
        {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.VideoSourceConfigurationOptions))) throw CreateUnknownTypeException(o);
            {
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"VideoSourceConfigurationOptions", @"http://www.onvif.org/ver10/schema");
                // The extra attributes have to be written right after WriteStartElement, while the
                // start tag is still open and before any child element.
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlAttribute attr0 = (System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(attr0, o);
                    }
                }
                
                // The order of these calls fixes the order of the child elements: BoundsRange,
                // then the token elements, then Extension.
                Write3_IntRectangleRange(@"BoundsRange", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.IntRectangleRange)o.@BoundsRange), false, false);
                {
                    // Each token becomes its own sibling element with no wrapper. For example,
                    // ["VS1","VS2"] writes two VideoSourceTokensAvailable elements, and a null
                    // array writes none.
                    System.String[] a0 = (System.String[])((System.String[])o.@VideoSourceTokensAvailable);
                    if (a0 != null) {
                        for (int ia0 = 0; ia0 < a0.Length; ia0++) {
                            WriteElementString(@"VideoSourceTokensAvailable", @"http://www.onvif.org/ver10/schema", ((System.String)a0[ia0]));
                        }
                    }
                }
                
                Write9_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.VideoSourceConfigurationOptionsExtension)o.@Extension), false, false);
                WriteEndElement(o);
            }
        }
        
        private void Write9_Item(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.VideoSourceConfigurationOptionsExtension o, bool isNullable, bool needType)
        {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.VideoSourceConfigurationOptionsExtension))) throw CreateUnknownTypeException(o);
            {
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"VideoSourceConfigurationOptionsExtension", @"http://www.onvif.org/ver10/schema");
                {
                    System.Xml.XmlElement[] a0 = (System.Xml.XmlElement[])o.@Any;
                    if (a0 != null) {
                        for (int ia0 = 0; ia0 < a0.Length; ia0++) {
                            // Non-null entries must be XML elements. Null entries skip this check
                            // and go to WriteElementLiteral with isNullable false.
                            if (a0[ia0] != null && !((System.Xml.XmlNode)a0[ia0] is System.Xml.XmlElement)) throw CreateInvalidAnyTypeException(a0[ia0]);
                            // An empty name and a null namespace, with any set to true, write the
                            // node under its own name rather than inside a wrapper.
                            WriteElementLiteral(((System.Xml.XmlNode)a0[ia0]), @"", null, false, true);
                        }
                    }
                }
                
                // The Any elements come first, then Rotate, then a second Extension nested inside
                // this one.
                Write6_RotateOptions(@"Rotate", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.RotateOptions)o.@Rotate), false, false);
                Write8_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.VideoSourceConfigurationOptionsExtension2)o.@Extension), false, false);
                WriteEndElement(o);
            }
        }
        
        private void Write8_Item(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.VideoSourceConfigurationOptionsExtension2 o, bool isNullable, bool needType)
        {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.VideoSourceConfigurationOptionsExtension2))) throw CreateUnknownTypeException(o);
            {
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"VideoSourceConfigurationOptionsExtension2", @"http://www.onvif.org/ver10/schema");
                {
                    // Each mode is turned into text by Write7_SceneOrientationMode. An undeclared
                    // numeric value throws partway through, after earlier elements have already
                    // been written.
                    Ion.Services.Web.OnVif.Common.SceneOrientationMode[] a = (Ion.Services.Web.OnVif.Common.SceneOrientationMode[])o.@SceneOrientationMode;
                    if (a != null) {
                        for (int ia = 0; ia < a.Length; ia++) {
                            WriteElementString(@"SceneOrientationMode", @"http://www.onvif.org/ver10/schema", Write7_SceneOrientationMode(((Ion.Services.Web.OnVif.Common.SceneOrientationMode)a[ia])));
                        }
                    }
                }
                
                {
                    // The free-form Any elements follow all SceneOrientationMode elements,
                    // matching the order of the calls.
                    System.Xml.XmlElement[] a0 = (System.Xml.XmlElement[])o.@Any;
                    if (a0 != null) {
                        for (int ia0 = 0; ia0 < a0.Length; ia0++) {
                            if (a0[ia0] != null && !((System.Xml.XmlNode)a0[ia0] is System.Xml.XmlElement)) throw CreateInvalidAnyTypeException(a0[ia0]);
                            WriteElementLiteral(((System.Xml.XmlNode)a0[ia0]), @"", null, false, true);
                        }
                    }
                }
                
                WriteEndElement(o);
            }
        }
        
        /// <summary>
        /// Maps each declared member to its exact schema text. For example, AUTO becomes "AUTO",
        /// while (SceneOrientationMode)5 reaches the default branch and throws.
        /// </summary>
        private System.String Write7_SceneOrientationMode(Ion.Services.Web.OnVif.Common.SceneOrientationMode v)
        {
            System.String s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.SceneOrientationMode.@MANUAL: s = @"MANUAL"; break;
                case Ion.Services.Web.OnVif.Common.SceneOrientationMode.@AUTO: s = @"AUTO"; break;
                
                // The value is cast to Int64 and formatted with the invariant culture, so the
                // error message reports the raw number the same way on any machine.
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.SceneOrientationMode");
            }
            return s;
        }
        
        private void Write6_RotateOptions(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.RotateOptions o, bool isNullable, bool needType)
        {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.RotateOptions))) throw CreateUnknownTypeException(o);
            {
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"RotateOptions", @"http://www.onvif.org/ver10/schema");
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlAttribute attr0 = (System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(attr0, o);
                    }
                }
                
                {
                    // Like the scene modes, each Mode becomes its own element through
                    // Write4_RotateMode. A null array writes nothing.
                    Ion.Services.Web.OnVif.Common.RotateMode[] a0 = (Ion.Services.Web.OnVif.Common.RotateMode[])((Ion.Services.Web.OnVif.Common.RotateMode[])o.@Mode);
                    if (a0 != null) {
                        for (int ia0 = 0; ia0 < a0.Length; ia0++) {
                            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write4_RotateMode(((Ion.Services.Web.OnVif.Common.RotateMode)a0[ia0])));
                        }
                    }
                }
                
                {
                    // Unlike the other arrays, DegreeList gets one wrapper element holding Items
                    // children. For example, [0,90,180] writes DegreeList containing three Items
                    // with 0, 90 and 180. An empty array writes an empty DegreeList, and a null
                    // array writes nothing.
                    int[] a1 = (int[])o.@DegreeList;
                    if (a1 != null) {
                        WriteStartElement(@"DegreeList", @"http://www.onvif.org/ver10/schema", null, false);
                        for (int ia1 = 0; ia1 < a1.Length; ia1++) {
                            // XmlConvert gives culture-invariant integer text. The raw write is
                            // used because digits and a minus sign need no escaping.
                            WriteElementStringRaw(@"Items", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)a1[ia1])));
                        }
                        WriteEndElement();
                    }
                }
                
                // Extension is written last, after Mode and DegreeList.
                Write5_RotateOptionsExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.RotateOptionsExtension)o.@Extension), false, false);
                WriteEndElement(o);
            }
        }
        
        private void Write5_RotateOptionsExtension(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.RotateOptionsExtension o, bool isNullable, bool needType)
        {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.RotateOptionsExtension))) throw CreateUnknownTypeException(o);
            {
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"RotateOptionsExtension", @"http://www.onvif.org/ver10/schema");
                {
                    System.Xml.XmlElement[] a0 = (System.Xml.XmlElement[])o.@Any;
                    if (a0 != null) {
                        for (int ia0 = 0; ia0 < a0.Length; ia0++) {
                            if (a0[ia0] != null && !((System.Xml.XmlNode)a0[ia0] is System.Xml.XmlElement)) throw CreateInvalidAnyTypeException(a0[ia0]);
                            WriteElementLiteral(((System.Xml.XmlNode)a0[ia0]), @"", null, false, true);
                        }
                    }
                }
                
                WriteEndElement(o);
            }
        }
        
        /// <summary>
        /// Only OFF, ON and AUTO are accepted. Any other numeric value throws in the same way as
        /// Write7_SceneOrientationMode.
        /// </summary>
        private System.String Write4_RotateMode(Ion.Services.Web.OnVif.Common.RotateMode v)
        {
            System.String s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.RotateMode.@OFF: s = @"OFF"; break;
                case Ion.Services.Web.OnVif.Common.RotateMode.@ON: s = @"ON"; break;
                case Ion.Services.Web.OnVif.Common.RotateMode.@AUTO: s = @"AUTO"; break;
                
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.RotateMode");
            }
            return s;
        }
        
        /// <summary>
        /// Writes the four ranges in the order X, Y, Width, Height. A null sub-range is left out
        /// because each one is passed with isNullable false.
        /// </summary>
        private void Write3_IntRectangleRange(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.IntRectangleRange o, bool isNullable, bool needType)
        {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.IntRectangleRange))) throw CreateUnknownTypeException(o);
            {
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"IntRectangleRange", @"http://www.onvif.org/ver10/schema");
                Write2_IntRange(@"XRange", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.IntRange)o.@XRange), false, false);
                Write2_IntRange(@"YRange", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.IntRange)o.@YRange), false, false);
                Write2_IntRange(@"WidthRange", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.IntRange)o.@WidthRange), false, false);
                Write2_IntRange(@"HeightRange", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.IntRange)o.@HeightRange), false, false);
                WriteEndElement(o);
            }
        }
        
        private void Write2_IntRange(System.String n, System.String ns, Ion.Services.Web.OnVif.Common.IntRange o, bool isNullable, bool needType)
        {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.IntRange))) throw CreateUnknownTypeException(o);
            {
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"IntRange", @"http://www.onvif.org/ver10/schema");
                // Min and Max are written without a null check, as invariant integer text such as
                // <Min>0</Min><Max>1920</Max>.
                WriteElementStringRaw(@"Min", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@Min)));
                WriteElementStringRaw(@"Max", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@Max)));
                WriteEndElement(o);
            }
        }

        /// <summary>
        /// The base writer requires this override. This writer registers no callbacks, so the body
        /// is empty.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
