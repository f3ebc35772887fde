/*
 * Holds three kinds of focus move as optional children; each one left null is omitted from the
 * XML.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FocusMove
    {
        public AbsoluteFocus Absolute { get; set; }

        public RelativeFocus Relative { get; set; }

        public ContinuousFocus Continuous { get; set; }
    }
}
