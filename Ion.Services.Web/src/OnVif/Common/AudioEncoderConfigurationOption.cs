/*
 * One encoding's choices: an AudioEncoding value with the bitrates and sample rates it accepts.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioEncoderConfigurationOption
    {
        public AudioEncoding Encoding { get; set; }

        /// <summary>
        /// The list is wrapped, so {8000, 16000} becomes two Items elements inside one BitrateList.
        /// SampleRateList has the same shape.
        /// </summary>
        [XmlArray("BitrateList")]
        [XmlArrayItem("Items")]
        public int[] BitrateList { get; set; }

        [XmlArray("SampleRateList")]
        [XmlArrayItem("Items")]
        public int[] SampleRateList { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
