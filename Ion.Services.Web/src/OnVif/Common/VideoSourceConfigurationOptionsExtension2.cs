namespace Ion.Services.Web.OnVif.Common
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.0.30319.17929"), Serializable, XmlType(Namespace="http://www.onvif.org/ver10/schema"), DesignerCategory("code")]
    public class VideoSourceConfigurationOptionsExtension2
    {
        private SceneOrientationMode[] sceneOrientationModeField;
        private XmlElement[] anyField;

        [XmlElement("SceneOrientationMode")]
        public SceneOrientationMode[] SceneOrientationMode
        {
            get
            {
                return this.sceneOrientationModeField;
            }
            set
            {
                this.sceneOrientationModeField = value;
            }
        }

        [XmlAnyElement]
        public XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }
    }
}
