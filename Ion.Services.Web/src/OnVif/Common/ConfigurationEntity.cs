using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    /// <summary>
    /// Base type for all ONVIF media configurations: a token as attribute, then the Name and
    /// UseCount elements that precede the members of every derived configuration.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ConfigurationEntity
    {
        public string Name { get; set; }

        public int UseCount { get; set; }

        [XmlAttribute]
        public string token { get; set; }
    }
}
