/*
 * Holds the frame rate limit, encoding interval and bitrate limit as ints. All three are always
 * written, since none has a Specified flag.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoRateControl
    {
        public int FrameRateLimit { get; set; }

        public int EncodingInterval { get; set; }

        public int BitrateLimit { get; set; }
    }
}
