/*
 * Holds an MPEG-4 GOV length and profile, both always written, with no Specified flags.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Mpeg4Configuration
    {
        public int GovLength { get; set; }

        public Mpeg4Profile Mpeg4Profile { get; set; }
    }
}
