/*
 * Media service capabilities, with two optional boolean attributes.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    /// <summary>
    /// TypeName keeps the XML type name Capabilities, in a different namespace, while the C# name
    /// avoids clashing with the Capabilities class.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    public class Capabilities1
    {
        public ProfileCapabilities1 ProfileCapabilities { get; set; }

        public StreamingCapabilities StreamingCapabilities { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// SnapshotUri is written only when SnapshotUriSpecified is true, and Rotation is handled
        /// the same way with RotationSpecified.
        /// </summary>
        [XmlAttribute]
        public bool SnapshotUri { get; set; }

        [XmlIgnore]
        public bool SnapshotUriSpecified { get; set; }

        [XmlAttribute]
        public bool Rotation { get; set; }

        [XmlIgnore]
        public bool RotationSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
