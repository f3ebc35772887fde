using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AbsoluteFocusOptions
    {
        /// <summary>
        /// A null range is left out of the serialized element.
        /// </summary>
        public FloatRange Position { get; set; }

        public FloatRange Speed { get; set; }
    }
}
