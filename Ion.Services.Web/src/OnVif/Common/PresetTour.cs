/*
 * Describes a preset tour: its name, status, auto-start flag, starting condition and the spots it
 * visits, with the tour's token as an attribute.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PresetTour
    {
        public string Name { get; set; }

        public PTZPresetTourStatus Status { get; set; }

        public bool AutoStart { get; set; }

        public PTZPresetTourStartingCondition StartingCondition { get; set; }

        /// <summary>
        /// Spots are repeated TourSpot elements, and the array order follows the document order.
        /// </summary>
        [XmlElement("TourSpot")]
        public PTZPresetTourSpot[] TourSpot { get; set; }

        public PTZPresetTourExtension Extension { get; set; }

        [XmlAttribute]
        public string token { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
