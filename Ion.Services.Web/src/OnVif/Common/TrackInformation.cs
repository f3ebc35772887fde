/*
 * Describes one track by its token, type and description, along with the time span its data
 * covers.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class TrackInformation
    {
        public string TrackToken { get; set; }

        public TrackType TrackType { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// DataFrom and DataTo are System.DateTime values with no Specified partner, so both are
        /// always written, as DateTime.MinValue when never set.
        /// </summary>
        public System.DateTime DataFrom { get; set; }

        public System.DateTime DataTo { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
