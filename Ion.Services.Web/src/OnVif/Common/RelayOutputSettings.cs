/*
 * Holds a relay output's mode, delay and idle state. The delay is kept as unparsed text.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RelayOutputSettings
    {
        public RelayMode Mode { get; set; }

        public string DelayTime { get; set; }

        public RelayIdleState IdleState { get; set; }
    }
}
