/*
 * Maps a ver20 media profile, with its name and configuration set as elements and its token and
 * fixed flag as attributes.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media2.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public class MediaProfile
    {
        public string Name { get; set; }

        public ConfigurationSet Configurations { get; set; }

        [XmlAttribute]
        public string token { get; set; }

        [XmlAttribute]
        public bool @fixed { get; set; }

        [XmlIgnore]
        public bool fixedSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }

        /// <summary>
        /// XmlIgnore keeps BoardId out of the XML, so it reads as 0 after deserialization and must
        /// be set by code.
        /// </summary>
        [XmlIgnore]
        public int BoardId { get; set; }
    }
}
