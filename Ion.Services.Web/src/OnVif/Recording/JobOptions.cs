/*
 * Recording job options: Spare, an int attribute written only when SpareSpecified is set, and
 * CompatibleSources, written as one space-separated list attribute.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Recording
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/recording/wsdl")]
    public class JobOptions
    {
        [XmlAttribute]
        public int Spare { get; set; }

        [XmlIgnore]
        public bool SpareSpecified { get; set; }

        [XmlAttribute]
        public string[] CompatibleSources { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
