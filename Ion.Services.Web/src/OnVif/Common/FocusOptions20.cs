/*
 * Lists the focus choices a device offers. Each AutoFocusModes item becomes a sibling element of
 * that name. The speed and the two limits are Min and Max pairs, left out while null. Unmapped
 * children are kept in the Extension object's Any array.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FocusOptions20
    {
        [XmlElement("AutoFocusModes")]
        public AutoFocusMode[] AutoFocusModes { get; set; }

        public FloatRange DefaultSpeed { get; set; }

        public FloatRange NearLimit { get; set; }

        public FloatRange FarLimit { get; set; }

        public FocusOptions20Extension Extension { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FocusOptions20Extension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
