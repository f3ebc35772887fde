/*
 * Lists the coordinate spaces a PTZ node supports for absolute, relative and continuous pan/tilt
 * and zoom moves, and for speeds. The pan/tilt move spaces use Space2DDescription, while zoom and
 * both speed spaces use Space1DDescription.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZSpaces
    {
        /// <summary>
        /// Every array maps to repeated elements of its own name directly under PTZSpaces, so
        /// several spaces of one kind can be listed; for example, two AbsolutePanTiltPositionSpace
        /// elements are read into a two-item array.
        /// </summary>
        [XmlElement("AbsolutePanTiltPositionSpace")]
        public Space2DDescription[] AbsolutePanTiltPositionSpace { get; set; }

        [XmlElement("AbsoluteZoomPositionSpace")]
        public Space1DDescription[] AbsoluteZoomPositionSpace { get; set; }

        [XmlElement("RelativePanTiltTranslationSpace")]
        public Space2DDescription[] RelativePanTiltTranslationSpace { get; set; }

        [XmlElement("RelativeZoomTranslationSpace")]
        public Space1DDescription[] RelativeZoomTranslationSpace { get; set; }

        [XmlElement("ContinuousPanTiltVelocitySpace")]
        public Space2DDescription[] ContinuousPanTiltVelocitySpace { get; set; }

        [XmlElement("ContinuousZoomVelocitySpace")]
        public Space1DDescription[] ContinuousZoomVelocitySpace { get; set; }

        [XmlElement("PanTiltSpeedSpace")]
        public Space1DDescription[] PanTiltSpeedSpace { get; set; }

        [XmlElement("ZoomSpeedSpace")]
        public Space1DDescription[] ZoomSpeedSpace { get; set; }

        public PTZSpacesExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZSpacesExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
