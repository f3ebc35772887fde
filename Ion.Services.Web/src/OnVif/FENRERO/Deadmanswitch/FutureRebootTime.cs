/*
 * Reads and writes a scheduled reboot time as three integer child elements through custom
 * IXmlSerializable code. Writing always emits RebootDay, RebootHour and RebootMinute, in that
 * order, in the device namespace. Reading matches children by local name only and in any order, so
 * elements in another namespace are accepted too.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.FENRERO.Deadmanswitch
{
    /// <summary>
    /// When a scheduled reboot happens: day of the week (0 Sunday to 6 Saturday, 7 every day,
    /// -1 none), hour and minute.
    /// </summary>
    [Serializable]
    public class FutureRebootTime : IXmlSerializable
    {
        public int RebootDay { get; set; }

        public int RebootHour { get; set; }

        public int RebootMinute { get; set; }

        public XmlSchema GetSchema()
        {
            // Null is returned because this type supplies no schema of its own.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // A missing child keeps its current value, which is 0 on a new instance. Text that is
            // not an integer makes ReadElementContentAsInt throw, and unknown children are skipped
            // rather than rejected.
            XmlMember.ReadContent(reader, child =>
            {
                switch (child.LocalName)
                {
                    case "RebootDay":
                        RebootDay = child.ReadElementContentAsInt();
                        break;
                    case "RebootHour":
                        RebootHour = child.ReadElementContentAsInt();
                        break;
                    case "RebootMinute":
                        RebootMinute = child.ReadElementContentAsInt();
                        break;
                    default:
                        child.Skip();
                        break;
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString("RebootDay", "http://www.onvif.org/ver10/device/wsdl", XmlConvert.ToString(RebootDay));
            writer.WriteElementString("RebootHour", "http://www.onvif.org/ver10/device/wsdl", XmlConvert.ToString(RebootHour));
            writer.WriteElementString("RebootMinute", "http://www.onvif.org/ver10/device/wsdl", XmlConvert.ToString(RebootMinute));
        }
    }
}
