/*
 * Groups the configurations of one ver20 media profile, one optional element per kind, in
 * declaration order. XmlSerializer omits null members on write and leaves absent ones null on
 * read. Unknown elements and attributes land in Any and AnyAttr.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media2.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public class ConfigurationSet
    {
        public VideoSourceConfiguration VideoSource { get; set; }

        public AudioSourceConfiguration AudioSource { get; set; }

        public VideoEncoder2Configuration VideoEncoder { get; set; }

        public AudioEncoder2Configuration AudioEncoder { get; set; }

        public VideoAnalyticsConfiguration Analytics { get; set; }

        public PTZConfiguration PTZ { get; set; }

        public MetadataConfiguration Metadata { get; set; }

        public AudioOutputConfiguration AudioOutput { get; set; }

        public AudioDecoderConfiguration AudioDecoder { get; set; }

        /// <summary>
        /// Captures extension elements so they survive a read and write round trip.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
