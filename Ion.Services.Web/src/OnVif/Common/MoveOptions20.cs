/*
 * Groups the absolute, relative and continuous focus move options. Each member is a reference, so
 * a null one is simply not written.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MoveOptions20
    {
        public AbsoluteFocusOptions Absolute { get; set; }

        public RelativeFocusOptions20 Relative { get; set; }

        public ContinuousFocusOptions Continuous { get; set; }
    }
}
