/*
 * Converts a SerialPortConfigurationOptions object into XML for the deviceIO WSDL namespace by
 * driving the XmlSerializationWriter base class. Write4 is the public entry point: it opens the
 * document and handles a null root, then passes the object to Write3. Write3 emits the token
 * attribute and any extra attributes, then one wrapper element per non-null list, and finally any
 * extra child elements. Write1 turns each ParityBit value into its element text. Output order
 * follows the order of the statements, so reordering them changes the XML that is produced.
 */
namespace Ion.Services.Web.OnVif.DeviceIO.Serializers.SerialPortConfigurationOptions
{
    using System;
    using System.Xml.Serialization;
    using System.Xml;

    using Ion.Services.Web.OnVif.DeviceIO;

    public class XmlSerializationWriterSerialPortConfigurationOptions : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// Public entry point for serializing a whole document. The object is cast to
        /// SerialPortConfigurationOptions, so passing any other type fails with an invalid cast
        /// before any element is written.
        /// </summary>
        public void Write4_SerialPortConfigurationOptions(object o)
        {
            WriteStartDocument();
            // A null root still produces a document: a single nil-marked
            // SerialPortConfigurationOptions element with an empty namespace, and nothing else.
            if (o == null)
            {
                WriteNullTagLiteral(@"SerialPortConfigurationOptions", @"");
                return;
            }
            // TopLevelElement is called before the element is written, so the base writer treats
            // it as the document root.
            TopLevelElement();
            Write3_SerialPortConfigurationOptions("SerialPortConfigurationOptions", "", ((Ion.Services.Web.OnVif.DeviceIO.SerialPortConfigurationOptions)o), true, false);
        }

        /// <summary>
        /// Writes one SerialPortConfigurationOptions element named n in namespace ns. isNullable
        /// decides whether a null object leaves a nil tag or nothing at all. needType adds an
        /// xsi:type attribute and also allows derived types.
        /// </summary>
        void Write3_SerialPortConfigurationOptions(string n, string ns, Ion.Services.Web.OnVif.DeviceIO.SerialPortConfigurationOptions o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // When needType is false only the exact type is accepted; a subclass instance throws
            // instead of being written without its type information.
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.DeviceIO.SerialPortConfigurationOptions)))
                throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, (object)(o), false, null);
            if (needType) WriteXsiType(@"SerialPortConfigurationOptions", @"http://www.onvif.org/ver10/deviceIO/wsdl");
            WriteAttribute(@"token", @"", ((string)o.@token));
            // Extra attributes in AnyAttr are copied onto the element as they are, after token and
            // before any child content.
            System.Xml.XmlAttribute[] a__AnyAttr = (System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a__AnyAttr != null)
            {
                for (int ia__AnyAttr = 0; ia__AnyAttr < a__AnyAttr.Length; ia__AnyAttr++)
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a__AnyAttr[ia__AnyAttr];
                    WriteXmlAttribute((System.Xml.XmlNode)attr, (object)(o));
                }
            }
            // Each list becomes a wrapper element holding one Items child per entry. A null list
            // writes no wrapper, while an empty array writes an empty wrapper.
            int[] a_1 = (int[])o.@BaudRateList;
            if (a_1 != null)
            {
                WriteStartElement(@"BaudRateList", @"http://www.onvif.org/ver10/deviceIO/wsdl", null, false);
                for (int ia_1 = 0; ia_1 < ((System.Array)a_1).Length; ia_1++)
                {
                    // XmlConvert formats the number with invariant culture. For example,
                    // BaudRateList {9600, 19200} becomes a BaudRateList element containing Items
                    // "9600" and Items "19200". These Items are in the schema namespace, not the
                    // wrapper's namespace.
                    WriteElementStringRaw(@"Items", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)a_1[ia_1]));
                }
                WriteEndElement();
            }
            ParityBit[] a_2 = (ParityBit[])o.@ParityBitList;
            if (a_2 != null)
            {
                WriteStartElement(@"ParityBitList", @"http://www.onvif.org/ver10/deviceIO/wsdl", null, false);
                for (int ia_2 = 0; ia_2 < ((System.Array)a_2).Length; ia_2++)
                {
                    // Unlike the numeric lists, parity Items are placed in the deviceIO namespace,
                    // and their text comes from Write1_ParityBit rather than from number
                    // formatting.
                    WriteElementString(@"Items", @"http://www.onvif.org/ver10/deviceIO/wsdl", Write1_ParityBit(((ParityBit)a_2[ia_2])));
                }
                WriteEndElement();
            }
            int[] a_3 = (int[])o.@CharacterLengthList;
            if (a_3 != null)
            {
                WriteStartElement(@"CharacterLengthList", @"http://www.onvif.org/ver10/deviceIO/wsdl", null, false);
                for (int ia_3 = 0; ia_3 < ((System.Array)a_3).Length; ia_3++)
                {
                    WriteElementStringRaw(@"Items", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)a_3[ia_3]));
                }
                WriteEndElement();
            }
            float[] a_4 = (float[])o.@StopBitList;
            if (a_4 != null)
            {
                WriteStartElement(@"StopBitList", @"http://www.onvif.org/ver10/deviceIO/wsdl", null, false);
                for (int ia_4 = 0; ia_4 < ((System.Array)a_4).Length; ia_4++)
                {
                    WriteElementStringRaw(@"Items", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((float)a_4[ia_4]));
                }
                WriteEndElement();
            }
            // Extra child elements in Any are written last, each as a literal copy of its
            // XmlElement node.
            System.Xml.XmlElement[] a__Any = (System.Xml.XmlElement[])o.@Any;
            if (a__Any != null)
            {
                for (int ia__Any = 0; ia__Any < a__Any.Length; ia__Any++)
                {
                    if (a__Any[ia__Any] != null || a__Any[ia__Any] == null)
                    {
                        WriteElementLiteral((System.Xml.XmlNode)a__Any[ia__Any], "", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(a__Any[ia__Any]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps each named ParityBit member to its element text, which is the same as the member's
        /// name.
        /// </summary>
        string Write1_ParityBit(ParityBit v)
        {
            string s = null;
            switch (v)
            {
                case ParityBit.None: s = @"None"; break;
                case ParityBit.Even: s = @"Even"; break;
                case ParityBit.Odd: s = @"Odd"; break;
                case ParityBit.Mark: s = @"Mark"; break;
                case ParityBit.Space: s = @"Space"; break;
                case ParityBit.Extended: s = @"Extended"; break;
                // A value that matches no named member, such as one cast from 42, throws an error
                // that carries the number "42" and the enum's type name.
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.DeviceIO.ParityBit");
            }
            return s;
        }

        /// <summary>
        /// No callbacks are registered because this writer handles no types that need them.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}
