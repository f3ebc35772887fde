/*
 * Holds exposure settings in which every value except Mode and Window can be left out of the XML.
 * Each float, and Priority, is paired with an XmlIgnore bool that XmlSerializer finds by the
 * XxxSpecified naming convention. The element is written only while its flag is true, and the flag
 * is set to true when the element is read. Setting a value without its flag drops it silently: for
 * example, MinGain = 2 with MinGainSpecified false produces no MinGain element.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Exposure20
    {
        public ExposureMode Mode { get; set; }

        public ExposurePriority Priority { get; set; }

        [XmlIgnore]
        public bool PrioritySpecified { get; set; }

        public Rectangle Window { get; set; }

        public float MinExposureTime { get; set; }

        [XmlIgnore]
        public bool MinExposureTimeSpecified { get; set; }

        public float MaxExposureTime { get; set; }

        [XmlIgnore]
        public bool MaxExposureTimeSpecified { get; set; }

        public float MinGain { get; set; }

        [XmlIgnore]
        public bool MinGainSpecified { get; set; }

        public float MaxGain { get; set; }

        [XmlIgnore]
        public bool MaxGainSpecified { get; set; }

        public float MinIris { get; set; }

        [XmlIgnore]
        public bool MinIrisSpecified { get; set; }

        public float MaxIris { get; set; }

        [XmlIgnore]
        public bool MaxIrisSpecified { get; set; }

        public float ExposureTime { get; set; }

        [XmlIgnore]
        public bool ExposureTimeSpecified { get; set; }

        public float Gain { get; set; }

        [XmlIgnore]
        public bool GainSpecified { get; set; }

        public float Iris { get; set; }

        [XmlIgnore]
        public bool IrisSpecified { get; set; }
    }
}
