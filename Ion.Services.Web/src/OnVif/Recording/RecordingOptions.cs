/*
 * Groups the recording service's job and track options as child elements, keeping unmapped child
 * elements in Any.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Recording
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/recording/wsdl")]
    public class RecordingOptions
    {
        public JobOptions Job { get; set; }

        public TrackOptions Track { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
