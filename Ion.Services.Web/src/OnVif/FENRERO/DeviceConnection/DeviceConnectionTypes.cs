/*
 * Defines the data of a device connection status service and maps it to and from XML by hand. In
 * the IXmlSerializable classes, ReadXml hands each child element to a callback through
 * XmlMember.ReadContent, matches it by local name and skips anything unknown, while WriteXml
 * writes the fields back. GpsReceiver, NetworkInterface and the two Bluetooth classes write their
 * own wrapping element. MobileCarrier, MobileCarrierDetails and SimCard write only their children
 * and leave the wrapper to the caller, as SimCard does for Carrier. AccessPointName uses internal
 * Read and Write helpers instead, taking the element name from its caller.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.FENRERO.DeviceConnection
{
    /// <summary>
    /// Status of the Bluetooth radio; written as the Status element of its response.
    /// </summary>
    [Serializable]
    public class BluetoothStatus : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Consumes the whole element and anything inside it, storing nothing because the class has
        /// no fields. MoveToContent first steps over whitespace, comments or processing
        /// instructions, so Skip lands on the element itself.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            reader.Skip();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes an empty element because there is no data, and its name is Status rather than
            // the class name.
            writer.WriteStartElement("Status", "http://fenrero.com/ver10/deviceconnectionstatus/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// A paired Bluetooth device; written as its own BluetoothDevice element.
    /// </summary>
    [Serializable]
    public class BluetoothDevice : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// As in BluetoothStatus, the element and its content are consumed and discarded.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            reader.Skip();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes an empty BluetoothDevice element, so nothing that was read in is carried back
            // out.
            writer.WriteStartElement("BluetoothDevice", "http://fenrero.com/ver10/deviceconnectionstatus/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// A GPS receiver of the unit; written as its own GpsReceiver element.
    /// </summary>
    [Serializable]
    public class GpsReceiver : IXmlSerializable
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Travels as an attribute of the GpsReceiver element, not as a child, and a missing
        /// attribute reads as null.
        /// </summary>
        [XmlAttribute]
        public string gpsReceiverToken { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The token attribute must be read while the reader is still on the start tag. Once the
        /// children have been read, the reader has left that element and GetAttribute would look at
        /// another node.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            gpsReceiverToken = reader.GetAttribute("gpsReceiverToken");
            XmlMember.ReadContent(reader, child =>
            {
                if (child.LocalName == "Enabled")
                {
                    // XmlConvert.ToBoolean accepts true, false, 1 and 0 after trimming whitespace,
                    // and other text such as yes throws a FormatException. A missing Enabled child
                    // leaves the property false.
                    Enabled = XmlConvert.ToBoolean(child.ReadElementContentAsString());
                }
                else
                {
                    child.Skip();
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("GpsReceiver", "http://fenrero.com/ver10/deviceconnectionstatus/wsdl");
            writer.WriteAttributeString("gpsReceiverToken", gpsReceiverToken);
            // Enabled is always written as lowercase true or false, the form that ToBoolean reads
            // back.
            writer.WriteElementString("Enabled", Enabled ? "true" : "false");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// A network interface (Ethernet, Wi-Fi or SIM) and whether it carries the current traffic;
    /// written as its own NetworkInterface element.
    /// </summary>
    [Serializable]
    public class NetworkInterface : IXmlSerializable
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public bool Connected { get; set; }

        /// <summary>
        /// IANA interface type (6 Ethernet, 71 Wi-Fi, 243 mobile).
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public int InterfaceType { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public bool CurrentNetworkInterface { get; set; }

        /// <summary>
        /// Written as an attribute of NetworkInterface and read with GetAttribute before the
        /// children, for the same reason as in GpsReceiver.
        /// </summary>
        [XmlAttribute]
        public string interfaceToken { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            interfaceToken = reader.GetAttribute("interfaceToken");
            XmlMember.ReadContent(reader, child =>
            {
                switch (child.LocalName)
                {
                    case "Connected":
                        // Both flags are parsed with XmlConvert.ToBoolean, so only true, false, 1
                        // or 0 are accepted.
                        Connected = XmlConvert.ToBoolean(child.ReadElementContentAsString());
                        break;
                    case "InterfaceType":
                        // ReadElementContentAsInt needs whole-number text in Int32 range, so a
                        // value such as 6.0 throws rather than being truncated.
                        InterfaceType = child.ReadElementContentAsInt();
                        break;
                    case "CurrentNetworkInterface":
                        CurrentNetworkInterface = XmlConvert.ToBoolean(child.ReadElementContentAsString());
                        break;
                    default:
                        child.Skip();
                        break;
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("NetworkInterface", "http://fenrero.com/ver10/deviceconnectionstatus/wsdl");
            writer.WriteAttributeString("interfaceToken", interfaceToken);
            // All three children are always written, so a false flag or an InterfaceType of 0
            // still appears in the output.
            writer.WriteElementString("Connected", Connected ? "true" : "false");
            // XmlConvert.ToString formats without culture, so 71 becomes "71", which
            // ReadElementContentAsInt parses back.
            writer.WriteElementString("InterfaceType", XmlConvert.ToString(InterfaceType));
            writer.WriteElementString("CurrentNetworkInterface", CurrentNetworkInterface ? "true" : "false");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// An access point name of a mobile carrier.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fenrero.com/ver10/deviceconnectionstatus/wsdl")]
    public class AccessPointName
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Name { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Apn { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Username { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Password { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Proxy { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ushort Port { get; set; }

        /// <summary>
        /// Tells whether Port holds a value. Read sets it only when a Port child appears, and Write
        /// emits Port only while it is true. This keeps a port of 0 apart from no port, and setting
        /// Port alone in code does not change the output.
        /// </summary>
        [XmlIgnore]
        public bool PortSpecified { get; set; }

        /// <summary>
        /// Unlike the IXmlSerializable classes, this writes its own wrapper under the name the
        /// caller passes, such as ApnsSupported or SelectedApn, so one type serves several element
        /// names.
        /// </summary>
        internal void Write(XmlWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // The five string children are always written. A null value still produces an element
            // with no text, which reads back as an empty string rather than null.
            writer.WriteElementString("Name", Name);
            writer.WriteElementString("Apn", Apn);
            writer.WriteElementString("Username", Username);
            writer.WriteElementString("Password", Password);
            writer.WriteElementString("Proxy", Proxy);
            if (PortSpecified)
            {
                // Port ranges from 0 to 65535. Read parses it with XmlConvert.ToUInt16, which
                // throws an OverflowException for text such as 70000 or -1.
                writer.WriteElementString("Port", XmlConvert.ToString(Port));
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Fills a fresh instance from the children of the element the reader is on. Unknown
        /// children are skipped, absent ones leave the strings null and PortSpecified false, and a
        /// repeated child overwrites the earlier value.
        /// </summary>
        internal static AccessPointName Read(XmlReader reader)
        {
            AccessPointName apn = new AccessPointName();
            XmlMember.ReadContent(reader, child =>
            {
                switch (child.LocalName)
                {
                    case "Name":
                        apn.Name = child.ReadElementContentAsString();
                        break;
                    case "Apn":
                        apn.Apn = child.ReadElementContentAsString();
                        break;
                    case "Username":
                        apn.Username = child.ReadElementContentAsString();
                        break;
                    case "Password":
                        apn.Password = child.ReadElementContentAsString();
                        break;
                    case "Proxy":
                        apn.Proxy = child.ReadElementContentAsString();
                        break;
                    case "Port":
                        apn.Port = XmlConvert.ToUInt16(child.ReadElementContentAsString());
                        apn.PortSpecified = true;
                        break;
                    default:
                        child.Skip();
                        break;
                }
            });
            return apn;
        }
    }

    /// <summary>
    /// A mobile carrier known to the unit (content of a Carrier element).
    /// </summary>
    [Serializable]
    public class MobileCarrier : IXmlSerializable
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string CarrierToken { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Name { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Mcc { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Mnc { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects the reader on the enclosing element, such as Carrier under SimCard. Children are
        /// matched by local name only, so their namespace is not checked, and a child that appears
        /// twice keeps its last value.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child =>
            {
                switch (child.LocalName)
                {
                    case "CarrierToken":
                        CarrierToken = child.ReadElementContentAsString();
                        break;
                    case "Name":
                        Name = child.ReadElementContentAsString();
                        break;
                    case "Mcc":
                        Mcc = child.ReadElementContentAsString();
                        break;
                    case "Mnc":
                        Mnc = child.ReadElementContentAsString();
                        break;
                    default:
                        child.Skip();
                        break;
                }
            });
        }

        /// <summary>
        /// Writes only the four children, each one even when null. The caller supplies the
        /// enclosing element, as SimCard.WriteXml does around Carrier.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString("CarrierToken", CarrierToken);
            writer.WriteElementString("Name", Name);
            writer.WriteElementString("Mcc", Mcc);
            writer.WriteElementString("Mnc", Mnc);
        }
    }

    /// <summary>
    /// A mobile carrier with the access point names it supports (content of a CarrierDetails
    /// element).
    /// </summary>
    [Serializable]
    public class MobileCarrierDetails : IXmlSerializable
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string CarrierToken { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Name { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Mcc { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Mnc { get; set; }

        /// <summary>
        /// Each entry is a separate ApnsSupported child with no wrapping list element. When
        /// reading, a reply with no such child leaves the array null.
        /// </summary>
        [XmlElement("ApnsSupported", Form = XmlSchemaForm.Unqualified)]
        public AccessPointName[] ApnsSupported { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child =>
            {
                switch (child.LocalName)
                {
                    case "CarrierToken":
                        CarrierToken = child.ReadElementContentAsString();
                        break;
                    case "Name":
                        Name = child.ReadElementContentAsString();
                        break;
                    case "Mcc":
                        Mcc = child.ReadElementContentAsString();
                        break;
                    case "Mnc":
                        Mnc = child.ReadElementContentAsString();
                        break;
                    case "ApnsSupported":
                        // Each ApnsSupported child is parsed by AccessPointName.Read and passed to
                        // XmlMember.Append together with the array built so far, which starts out
                        // null.
                        ApnsSupported = XmlMember.Append(ApnsSupported, AccessPointName.Read(child));
                        break;
                    default:
                        child.Skip();
                        break;
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString("CarrierToken", CarrierToken);
            writer.WriteElementString("Name", Name);
            writer.WriteElementString("Mcc", Mcc);
            writer.WriteElementString("Mnc", Mnc);
            // A null array writes no ApnsSupported children. Otherwise each entry becomes one
            // ApnsSupported element in array order, and every entry must be non-null because Write
            // is called on it directly.
            if (ApnsSupported != null)
            {
                foreach (AccessPointName apn in ApnsSupported)
                {
                    apn.Write(writer, "ApnsSupported");
                }
            }
        }
    }

    /// <summary>
    /// A SIM card with its carrier and selected access point name (content of a SimCard element).
    /// </summary>
    [Serializable]
    public class SimCard : IXmlSerializable
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string SimCardToken { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Iccid { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Imsi { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public MobileCarrier Carrier { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public AccessPointName SelectedApn { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child =>
            {
                switch (child.LocalName)
                {
                    case "SimCardToken":
                        SimCardToken = child.ReadElementContentAsString();
                        break;
                    case "Iccid":
                        Iccid = child.ReadElementContentAsString();
                        break;
                    case "Imsi":
                        Imsi = child.ReadElementContentAsString();
                        break;
                    case "Carrier":
                        // A fresh MobileCarrier is built for each Carrier child, so a second
                        // Carrier replaces the first rather than merging into it.
                        Carrier = new MobileCarrier();
                        Carrier.ReadXml(child);
                        break;
                    case "SelectedApn":
                        // Uses the same reader as ApnsSupported in MobileCarrierDetails, so both
                        // elements share one layout.
                        SelectedApn = AccessPointName.Read(child);
                        break;
                    default:
                        child.Skip();
                        break;
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString("SimCardToken", SimCardToken);
            writer.WriteElementString("Iccid", Iccid);
            writer.WriteElementString("Imsi", Imsi);
            // The three strings are always written, while Carrier and SelectedApn are left out
            // entirely when null.
            if (Carrier != null)
            {
                // MobileCarrier.WriteXml writes only content, so the Carrier wrapper is opened and
                // closed here.
                writer.WriteStartElement("Carrier");
                Carrier.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (SelectedApn != null)
            {
                SelectedApn.Write(writer, "SelectedApn");
            }
        }
    }

    /// <summary>
    /// XmlSerializer writes these values by member name, so the lowercase spelling is the wire
    /// text. Because unknown comes first, it is the value of an unset field.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fenrero.com/ver10/deviceconnectionstatus/wsdl")]
    public enum MobileNetworkType
    {
        unknown,
        gsm,
        lte
    }

    /// <summary>
    /// Members take the values 0 to 3 in the listed order, so None is the default and numeric
    /// comparisons follow the listing.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fenrero.com/ver10/deviceconnectionstatus/wsdl")]
    public enum SignalStrength
    {
        None,
        Bad,
        Good,
        VeryGood
    }
}
