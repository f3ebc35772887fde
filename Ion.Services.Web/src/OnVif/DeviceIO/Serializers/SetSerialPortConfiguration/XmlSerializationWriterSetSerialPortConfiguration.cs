/*
 * Writes a SetSerialPortConfiguration request as XML. Write7 starts the document and passes the
 * root to Write6. Write6 writes the SerialPortConfiguration child through Write5 and then
 * ForcePersistance as true or false. Write5 emits the token and type attributes and any extra
 * attributes. It then writes BaudRate, ParityBit, CharacterLength and StopBit in that fixed order,
 * followed by the extension elements from Any. Enum values pass through Write3 and Write4, which
 * throw for values outside the named members.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.DeviceIO.Serializers.SetSerialPortConfiguration
{
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    public class XmlSerializationWriterSetSerialPortConfiguration : System.Xml.Serialization.XmlSerializationWriter
    {
        public void Write7_SetSerialPortConfiguration(object o)
        {
            WriteStartDocument();
            // A null root becomes an empty SetSerialPortConfiguration element rather than
            // producing no output.
            if (o == null)
            {
                WriteEmptyTag(@"SetSerialPortConfiguration", @"http://www.onvif.org/ver10/deviceIO/wsdl");
                return;
            }
            TopLevelElement();
            Write6_SetSerialPortConfiguration(@"SetSerialPortConfiguration", @"http://www.onvif.org/ver10/deviceIO/wsdl", ((Ion.Services.Web.OnVif.DeviceIO.SetSerialPortConfiguration)o), false, false);
        }

        private void Write6_SetSerialPortConfiguration(string n, string ns, Ion.Services.Web.OnVif.DeviceIO.SetSerialPortConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // The runtime type must equal the declared class exactly. A subclass instance throws,
            // since every call in this class passes false for needType.
            if (!needType && (object)o.GetType() != typeof(Ion.Services.Web.OnVif.DeviceIO.SetSerialPortConfiguration))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/deviceIO/wsdl");
            // A null SerialPortConfiguration is skipped without error, so the output then holds
            // only ForcePersistance.
            Write5_SerialPortConfiguration(@"SerialPortConfiguration", @"http://www.onvif.org/ver10/deviceIO/wsdl", ((Ion.Services.Web.OnVif.DeviceIO.SerialPortConfiguration)o.@SerialPortConfiguration), false, false);
            // WriteElementStringRaw does not escape the text, and none is needed because
            // XmlConvert yields only "true" or "false" here.
            WriteElementStringRaw(@"ForcePersistance", @"http://www.onvif.org/ver10/deviceIO/wsdl", System.Xml.XmlConvert.ToString((bool)o.@ForcePersistance));
            WriteEndElement(o);
        }

        private void Write5_SerialPortConfiguration(string n, string ns, Ion.Services.Web.OnVif.DeviceIO.SerialPortConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (object)o.GetType() != typeof(Ion.Services.Web.OnVif.DeviceIO.SerialPortConfiguration))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"SerialPortConfiguration", @"http://www.onvif.org/ver10/deviceIO/wsdl");
            // token is omitted when it is null. type is always written, because Write4 either
            // returns a name or throws.
            WriteAttribute(@"token", @"", ((global::System.String)o.@token));
            WriteAttribute(@"type", @"", Write4_SerialPortType(((Ion.Services.Web.OnVif.DeviceIO.SerialPortType)o.@type)));
            // Extra attributes follow the two mapped ones in array order; a null array adds none.
            System.Xml.XmlAttribute[] a4 = ((System.Xml.XmlAttribute[])o.@AnyAttr);
            if (a4 != null)
            {
                for (int ia = 0; ia < a4.Length; ia++)
                {
                    System.Xml.XmlAttribute ai = (System.Xml.XmlAttribute)a4[ia];
                    WriteXmlAttribute(ai, o);
                }
            }
            WriteElementStringRaw(@"BaudRate", @"http://www.onvif.org/ver10/deviceIO/wsdl", System.Xml.XmlConvert.ToString((int)o.@BaudRate));
            WriteElementString(@"ParityBit", @"http://www.onvif.org/ver10/deviceIO/wsdl", Write3_ParityBit(((Ion.Services.Web.OnVif.DeviceIO.ParityBit)o.@ParityBit)));
            WriteElementStringRaw(@"CharacterLength", @"http://www.onvif.org/ver10/deviceIO/wsdl", System.Xml.XmlConvert.ToString((int)o.@CharacterLength));
            // XmlConvert.ToString formats a float with invariant formatting, so 1.5f is written as
            // "1.5", which the reader's ToSingle parses back.
            WriteElementStringRaw(@"StopBit", @"http://www.onvif.org/ver10/deviceIO/wsdl", System.Xml.XmlConvert.ToString((float)o.@StopBit));
            System.Xml.XmlElement[] a8 = ((System.Xml.XmlElement[])o.@Any);
            if (a8 != null)
            {
                for (int ik = 0; ik < a8.Length; ik++)
                {
                    if ((System.Xml.XmlElement)a8[ik] != null || (System.Xml.XmlElement)a8[ik] == null)
                    {
                        // Extension elements are copied as whole nodes after StopBit. The empty
                        // name means no name check is made, and a null entry writes nothing.
                        WriteElementLiteral(a8[ik], @"", (string)null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(a8[ik]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the exact name of each ParityBit member. For example, (ParityBit)42 falls to the
        /// default case and throws with "42" and the enum's full name.
        /// </summary>
        private string Write3_ParityBit(Ion.Services.Web.OnVif.DeviceIO.ParityBit v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.DeviceIO.ParityBit.None: s = @"None"; break;
                case Ion.Services.Web.OnVif.DeviceIO.ParityBit.Even: s = @"Even"; break;
                case Ion.Services.Web.OnVif.DeviceIO.ParityBit.Odd: s = @"Odd"; break;
                case Ion.Services.Web.OnVif.DeviceIO.ParityBit.Mark: s = @"Mark"; break;
                case Ion.Services.Web.OnVif.DeviceIO.ParityBit.Space: s = @"Space"; break;
                case Ion.Services.Web.OnVif.DeviceIO.ParityBit.Extended: s = @"Extended"; break;
                default:
                    throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.DeviceIO.ParityBit");
            }
            return s;
        }

        /// <summary>
        /// SerialPortType uses the same scheme and produces exactly the strings that
        /// Read4_SerialPortType accepts.
        /// </summary>
        private string Write4_SerialPortType(Ion.Services.Web.OnVif.DeviceIO.SerialPortType v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS232: s = @"RS232"; break;
                case Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS422HalfDuplex: s = @"RS422HalfDuplex"; break;
                case Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS422FullDuplex: s = @"RS422FullDuplex"; break;
                case Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS485HalfDuplex: s = @"RS485HalfDuplex"; break;
                case Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS485FullDuplex: s = @"RS485FullDuplex"; break;
                case Ion.Services.Web.OnVif.DeviceIO.SerialPortType.Generic: s = @"Generic"; break;
                default:
                    throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.DeviceIO.SerialPortType");
            }
            return s;
        }

        protected override void InitCallbacks()
        {
        }
    }
}

#pragma warning restore 1591
