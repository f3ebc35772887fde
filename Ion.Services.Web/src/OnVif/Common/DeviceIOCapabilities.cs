/*
 * The device I/O service address and counts of video sources and outputs, audio sources and
 * outputs, and relay outputs.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class DeviceIOCapabilities
    {
        public string XAddr { get; set; }

        /// <summary>
        /// The counts are plain ints that are always written, so a device with no video sources
        /// reports 0.
        /// </summary>
        public int VideoSources { get; set; }

        public int VideoOutputs { get; set; }

        public int AudioSources { get; set; }

        public int AudioOutputs { get; set; }

        public int RelayOutputs { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
