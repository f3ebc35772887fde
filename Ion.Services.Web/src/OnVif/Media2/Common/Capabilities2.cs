/*
 * Maps a ver20 media capability record: two child records for profiles and streaming, unknown
 * elements kept in Any, and boolean feature flags carried as attributes. Each flag pairs with an
 * XmlIgnore Specified property. XmlSerializer reads that property to decide whether to write the
 * attribute and sets it when the attribute was present on input.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media2.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public class Capabilities2
    {
        public ProfileCapabilities1 ProfileCapabilities { get; set; }

        public StreamingCapabilities StreamingCapabilities { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public bool SnapshotUri { get; set; }

        /// <summary>
        /// Left false, this omits the SnapshotUri attribute even when SnapshotUri is true; for
        /// example, SnapshotUri = true with this false writes nothing.
        /// </summary>
        [XmlIgnore]
        public bool SnapshotUriSpecified { get; set; }

        [XmlAttribute]
        public bool Rotation { get; set; }

        [XmlIgnore]
        public bool RotationSpecified { get; set; }

        [XmlAttribute]
        public bool VideoSourceMode { get; set; }

        [XmlIgnore]
        public bool VideoSourceModeSpecified { get; set; }

        [XmlAttribute]
        public bool OSD { get; set; }

        [XmlIgnore]
        public bool OSDSpecified { get; set; }

        [XmlAttribute]
        public bool TemporaryOSDText { get; set; }

        [XmlIgnore]
        public bool TemporaryOSDTextSpecified { get; set; }

        [XmlAttribute]
        public bool Mask { get; set; }

        [XmlIgnore]
        public bool MaskSpecified { get; set; }

        [XmlAttribute]
        public bool SourceMask { get; set; }

        [XmlIgnore]
        public bool SourceMaskSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
