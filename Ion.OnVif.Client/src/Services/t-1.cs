namespace Ion.OnVif.Client.Services
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [SerializableAttribute()]
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://docs.oasis-open.org/wsn/t-1")]
    public class Documentation : object, INotifyPropertyChanged
    {
        private System.Xml.XmlNode[] anyField;

        [XmlTextAttribute()]
        [XmlAnyElementAttribute(Name="Any", Order=0)]
        public System.Xml.XmlNode[] Any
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

        [field:NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [SerializableAttribute()]
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlIncludeAttribute(typeof(TopicSetType))]
    [XmlIncludeAttribute(typeof(TopicType))]
    [XmlIncludeAttribute(typeof(TopicNamespaceType))]
    [XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/t-1")]
    public abstract class ExtensibleDocumented : object, INotifyPropertyChanged
    {
        private Documentation documentationField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [XmlElementAttribute(Order=0)]
        public Documentation documentation
        {
            get
            {
                return this.documentationField;
            }
            set
            {
                this.documentationField = value;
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

        [field:NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [SerializableAttribute()]
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/t-1")]
    public class QueryExpressionType : object, INotifyPropertyChanged
    {
        private System.Xml.XmlNode[] anyField;

        private string dialectField;

        [XmlTextAttribute()]
        [XmlAnyElementAttribute(Name="Any", Order=0)]
        public System.Xml.XmlNode[] Any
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

        [XmlAttributeAttribute(DataType="anyURI")]
        public string Dialect
        {
            get
            {
                return this.dialectField;
            }
            set
            {
                this.dialectField = value;
            }
        }

        [field:NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [SerializableAttribute()]
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/t-1")]
    public class TopicType : ExtensibleDocumented
    {
        private QueryExpressionType messagePatternField;

        private TopicType[] topicField;

        private System.Xml.XmlElement[] anyField;

        private string nameField;

        private System.Xml.XmlQualifiedName[] messageTypesField;

        private bool finalField;

        public TopicType()
        {
            this.finalField = false;
        }

        [XmlElementAttribute(Order=0)]
        public QueryExpressionType MessagePattern
        {
            get
            {
                return this.messagePatternField;
            }
            set
            {
                this.messagePatternField = value;
            }
        }

        [XmlElementAttribute("Topic", Order=1)]
        public TopicType[] Topic
        {
            get
            {
                return this.topicField;
            }
            set
            {
                this.topicField = value;
            }
        }

        [XmlAnyElementAttribute(Name="Any", Order=2)]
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

        [XmlAttributeAttribute(DataType="NCName")]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName[] messageTypes
        {
            get
            {
                return this.messageTypesField;
            }
            set
            {
                this.messageTypesField = value;
            }
        }

        [XmlAttributeAttribute()]
        [DefaultValueAttribute(false)]
        public bool final
        {
            get
            {
                return this.finalField;
            }
            set
            {
                this.finalField = value;
            }
        }
    }
}
