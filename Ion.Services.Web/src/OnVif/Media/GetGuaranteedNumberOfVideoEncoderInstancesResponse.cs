/*
 * Maps a media-namespace root element to a total count of video encoder instances and three
 * per-codec counts. TotalNumber is always written. Each codec count is written only while its
 * Specified flag is true, and XmlSerializer sets that flag when the element is read.
 */
using System;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class GetGuaranteedNumberOfVideoEncoderInstancesResponse
    {
        public int TotalNumber { get; set; }

        public int JPEG { get; set; }

        [XmlIgnore]
        public bool JPEGSpecified { get; set; }

        public int H264 { get; set; }

        [XmlIgnore]
        public bool H264Specified { get; set; }

        public int MPEG4 { get; set; }

        [XmlIgnore]
        public bool MPEG4Specified { get; set; }
    }
}
