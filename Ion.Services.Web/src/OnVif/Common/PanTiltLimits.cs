/*
 * Limits pan/tilt movement to the range given by one Space2DDescription.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PanTiltLimits
    {
        public Space2DDescription Range { get; set; }
    }
}
