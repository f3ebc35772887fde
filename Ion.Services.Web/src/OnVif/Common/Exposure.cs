/*
 * Holds exposure settings in the shape ImagingSettings uses. None of the floats or enums has a
 * Specified flag, so all of them are always written, as 0 when never set; Exposure20 is the
 * variant that can omit them. Window is left out while null.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Exposure
    {
        public ExposureMode Mode { get; set; }

        public ExposurePriority Priority { get; set; }

        public Rectangle Window { get; set; }

        public float MinExposureTime { get; set; }

        public float MaxExposureTime { get; set; }

        public float MinGain { get; set; }

        public float MaxGain { get; set; }

        public float MinIris { get; set; }

        public float MaxIris { get; set; }

        public float ExposureTime { get; set; }

        public float Gain { get; set; }

        public float Iris { get; set; }
    }
}
