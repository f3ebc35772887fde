/*
 * Describes a one-dimensional space as a URI string and an X range.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Space1DDescription
    {
        public string URI { get; set; }

        public FloatRange XRange { get; set; }
    }
}
