/*
 * Audio encoder configuration typed with the AudioEncoding enum, with bitrate, sample rate,
 * multicast settings and a session timeout. It carries the same service-backed IsEnabled flag as
 * AudioEncoder2Configuration, which XmlIgnore keeps out of the XML.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioEncoderConfiguration : ConfigurationEntity
    {
        public AudioEncoding Encoding { get; set; }

        public int Bitrate { get; set; }

        public int SampleRate { get; set; }

        public MulticastConfiguration Multicast { get; set; }

        /// <summary>
        /// The timeout is kept as text, so whatever duration text the XML carries is stored without
        /// parsing.
        /// </summary>
        public string SessionTimeout { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }

        // To update enabled value
        [XmlIgnore]
        public bool IsEnabled
        {
            get
            {
                // A found property always wins over a value given to the setter. Only when the
                // lookup returns null is the cached value returned, which starts as true.
                Ion.Framework.Service.PropertyDescription property = Ion.Framework.Core.ServiceManager.GetInstance().GetPropertyDescription(string.Format("{0}.enabled", token));
                if (property != null)
                {
                    m_IsEnabled = Convert.ToBoolean(property.Value);
                }

                return m_IsEnabled;
            }
            set
            {
                m_IsEnabled = value;
            }
        }

        [XmlIgnore]
        private bool m_IsEnabled = true;
    }
}
