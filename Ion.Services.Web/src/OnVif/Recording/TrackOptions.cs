/*
 * Spare track counts of the recording service, in total and for video, audio and metadata. Each is
 * an int attribute paired with a Specified flag that must be true for it to be written, so setting
 * a count without its flag leaves the attribute out.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Recording
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/recording/wsdl")]
    public class TrackOptions
    {
        [XmlAttribute]
        public int SpareTotal { get; set; }

        [XmlIgnore]
        public bool SpareTotalSpecified { get; set; }

        [XmlAttribute]
        public int SpareVideo { get; set; }

        [XmlIgnore]
        public bool SpareVideoSpecified { get; set; }

        [XmlAttribute]
        public int SpareAudio { get; set; }

        [XmlIgnore]
        public bool SpareAudioSpecified { get; set; }

        [XmlAttribute]
        public int SpareMetadata { get; set; }

        [XmlIgnore]
        public bool SpareMetadataSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
