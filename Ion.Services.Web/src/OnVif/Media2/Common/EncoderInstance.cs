/*
 * Maps one codec entry with Encoding and Number as child elements; Number is a plain int, so it is
 * written even when zero.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media2.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public class EncoderInstance
    {
        public string Encoding { get; set; }

        public int Number { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
