using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
 
namespace Ion.Services.Web.OnVif.Common
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class MetadataStreamExtension
    {
        private System.Xml.XmlElement[] anyField;
        
        [XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any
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
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class EventStream
    {       
        
        private object[] itemsField;
        
        [XmlElementAttribute("NotificationMessage", typeof(NotificationMessageHolderType), Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [XmlElementAttribute("Extension", typeof(EventStreamExtension))]
        public object[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }
    

    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class EventStreamExtension
    {
        
        private System.Xml.XmlElement[] anyField;
        
        [XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any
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
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZStream
    {
        
        private object[] itemsField;
        
        [XmlElementAttribute("Extension", typeof(PTZStreamExtension))]
        [XmlElementAttribute("PTZStatus", typeof(PTZStatus))]
        public object[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZStreamExtension
    {
        
        private System.Xml.XmlElement[] anyField;
        
        [XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any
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
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZStatus
    {
        
        private PTZVector positionField;
        
        private PTZMoveStatus moveStatusField;
        
        private string errorField;
        
        private System.DateTime utcTimeField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        public PTZVector Position
        {
            get
            {
                return this.positionField;
            }
            set
            {
                this.positionField = value;
            }
        }
        
        public PTZMoveStatus MoveStatus
        {
            get
            {
                return this.moveStatusField;
            }
            set
            {
                this.moveStatusField = value;
            }
        }
        
        public string Error
        {
            get
            {
                return this.errorField;
            }
            set
            {
                this.errorField = value;
            }
        }
        
        public System.DateTime UtcTime
        {
            get
            {
                return this.utcTimeField;
            }
            set
            {
                this.utcTimeField = value;
            }
        }
        
        [XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any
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
        
        [XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZMoveStatus
    {
        
        private MoveStatus panTiltField;
        
        private bool panTiltFieldSpecified;
        
        private MoveStatus zoomField;
        
        private bool zoomFieldSpecified;
        
        public MoveStatus PanTilt
        {
            get
            {
                return this.panTiltField;
            }
            set
            {
                this.panTiltField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool PanTiltSpecified
        {
            get
            {
                return this.panTiltFieldSpecified;
            }
            set
            {
                this.panTiltFieldSpecified = value;
            }
        }
        
        public MoveStatus Zoom
        {
            get
            {
                return this.zoomField;
            }
            set
            {
                this.zoomField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool ZoomSpecified
        {
            get
            {
                return this.zoomFieldSpecified;
            }
            set
            {
                this.zoomFieldSpecified = value;
            }
        }
    }
    

    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoAnalyticsStream
    {        
        private object[] itemsField;
        
        [XmlElementAttribute("Extension", typeof(VideoAnalyticsStreamExtension))]
        [XmlElementAttribute("Frame", typeof(Frame))]
        public object[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }    

    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoAnalyticsStreamExtension
    {       
        private System.Xml.XmlElement[] anyField;
        
        [XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any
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
