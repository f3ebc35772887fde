using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
 
namespace Ion.Services.Web.OnVif.Common
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlRootAttribute(Namespace="http://www.onvif.org/ver10/schema", IsNullable=false)]
    public class MetadataConfiguration : ConfigurationEntity, IXmlSerializable
    {
        
        private PTZFilter pTZStatusField;
        
        private EventSubscription eventsField;
        
        private bool analyticsField;
        
        private bool analyticsFieldSpecified;
        
        private MulticastConfiguration multicastField;
        
        private string sessionTimeoutField;
        
        private System.Xml.XmlElement[] anyField;
        
        private AnalyticsEngineConfiguration analyticsEngineConfigurationField;
        
        private MetadataConfigurationExtension extensionField;
        
        private string compressionTypeField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        public PTZFilter PTZStatus
        {
            get
            {
                return this.pTZStatusField;
            }
            set
            {
                this.pTZStatusField = value;
            }
        }
        
        public EventSubscription Events
        {
            get
            {
                return this.eventsField;
            }
            set
            {
                this.eventsField = value;
            }
        }
        
        public bool Analytics
        {
            get
            {
                return this.analyticsField;
            }
            set
            {
                this.analyticsField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool AnalyticsSpecified
        {
            get
            {
                return this.analyticsFieldSpecified;
            }
            set
            {
                this.analyticsFieldSpecified = value;
            }
        }
        
        public MulticastConfiguration Multicast
        {
            get
            {
                return this.multicastField;
            }
            set
            {
                this.multicastField = value;
            }
        }
        
        [XmlElementAttribute(DataType="duration")]
        public string SessionTimeout
        {
            get
            {
                return this.sessionTimeoutField;
            }
            set
            {
                this.sessionTimeoutField = value;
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
        
        public AnalyticsEngineConfiguration AnalyticsEngineConfiguration
        {
            get
            {
                return this.analyticsEngineConfigurationField;
            }
            set
            {
                this.analyticsEngineConfigurationField = value;
            }
        }
        
        public MetadataConfigurationExtension Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string CompressionType
        {
            get
            {
                return this.compressionTypeField;
            }
            set
            {
                this.compressionTypeField = value;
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
        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            string tokenAttribute = reader.GetAttribute("token");
            if (tokenAttribute != null)
                this.token = tokenAttribute;

            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (reader.LocalName == "Name")
                        this.Name = reader.ReadString();
                    else if (reader.LocalName == "token")
                        this.token = reader.ReadString();
                    else if (reader.LocalName == "PTZStatus")
                    {
                        this.pTZStatusField = new PTZFilter();
                        this.pTZStatusField.ReadXml(reader.ReadSubtree());
                        
                    }
                    else if (reader.LocalName == "Events")
                    {
                        this.eventsField = new EventSubscription();
                        this.eventsField.ReadXml(reader.ReadSubtree());
                    }

                    else if (reader.LocalName == "Analytics")
                    {
                        this.analyticsField = Convert.ToBoolean(reader.ReadString());
                        this.analyticsFieldSpecified = true;
                    }
                    else if (reader.LocalName == "AnalyticsSpecified")
                        this.analyticsFieldSpecified = Convert.ToBoolean(reader.ReadString());

                    else if (reader.LocalName == "Multicast")
                    {
                        this.multicastField = new MulticastConfiguration();
                        this.multicastField.ReadXml(reader.ReadSubtree());

                    }
                    else if (reader.LocalName == "SessionTimeout")
                        this.sessionTimeoutField = reader.ReadString();                                      
                    else if (reader.LocalName == "Extension")
                        continue;
                    else if (reader.LocalName == "AnyAttr")
                        reader.ReadInnerXml();
                    else if (reader.LocalName == "AnalyticsEngineConfiguration")
                    {
                        this.analyticsEngineConfigurationField = new AnalyticsEngineConfiguration();                        
                        this.analyticsEngineConfigurationField.ReadXml(reader.ReadSubtree());

                    }
                                                            
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {            
            writer.WriteAttributeString("token",token);

            writer.WriteElementString("Name", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, Name);
            writer.WriteElementString("UseCount", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, UseCount.ToString());

            
            if (pTZStatusField != null)
            {
                writer.WriteStartElement("PTZStatus", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace);

                writer.WriteElementString("Status", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, pTZStatusField.Status ? "true" : "false");
                writer.WriteElementString("Position", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, pTZStatusField.Position ? "true" : "false");

                writer.WriteEndElement();
                
            }
            
                                    
            if (eventsField != null && eventsField.Filter != null)
            {
                writer.WriteStartElement("Events", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace);                
                
                writer.WriteStartElement("Filter", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace);
                if (eventsField.Filter.Any != null)
                {
                    eventsField.Filter.Any[0].WriteTo(writer);
                }
                writer.WriteEndElement();
            

                writer.WriteEndElement();

            }
                        
            if (analyticsFieldSpecified)
                writer.WriteElementString("Analytics", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, analyticsField ? "true" : "false");

            if (Multicast != null)
            {
                this.Multicast.WriteXml(writer);
            }

            writer.WriteElementString("SessionTimeout", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, sessionTimeoutField);
        }

        #endregion
   }
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    public class PTZFilter : IXmlSerializable
    {
        
        private bool statusField;
        
        private bool positionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        public bool Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }
        
        public bool Position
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

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (reader.LocalName == "Status")
                        this.Status = Convert.ToBoolean(reader.ReadString());
                    else if (reader.LocalName == "Position")
                        this.Position = Convert.ToBoolean(reader.ReadString());
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    public class EventSubscription : IXmlSerializable
    {
        
        private FilterType filterField;
        
        private EventSubscriptionSubscriptionPolicy subscriptionPolicyField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        public FilterType Filter
        {
            get
            {
                return this.filterField;
            }
            set
            {
                this.filterField = value;
            }
        }
        
        public EventSubscriptionSubscriptionPolicy SubscriptionPolicy
        {
            get
            {
                return this.subscriptionPolicyField;
            }
            set
            {
                this.subscriptionPolicyField = value;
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

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (reader.LocalName == "Filter")
                    {
                        this.filterField = new FilterType();
                        this.filterField.ReadXml(reader.ReadSubtree());
                        
                    }
                    else if (reader.LocalName == "SubscriptionPolicy")
                    {
                        this.subscriptionPolicyField = new EventSubscriptionSubscriptionPolicy();
                        this.subscriptionPolicyField.ReadXml(reader.ReadSubtree());
                    }
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("Events", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace);
            if (Filter != null)
                Filter.WriteXml(writer);

            if (SubscriptionPolicy != null)
                SubscriptionPolicy.WriteXml(writer);
            writer.WriteEndElement();
        }

        #endregion
   }
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    [XmlIncludeAttribute(typeof(EventFilter))]
    [XmlRootAttribute("Filter", Namespace="http://docs.oasis-open.org/wsn/b-2", IsNullable=false)]
    public class FilterType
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

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            //move all the contents into a doc
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();            
            doc.XmlResolver = null;
            doc.Load(reader);
          

            if (doc.DocumentElement.HasChildNodes)
            {
                this.anyField = new System.Xml.XmlElement[doc.DocumentElement.ChildNodes.Count];
                int idx = 0;
                foreach (System.Xml.XmlElement childNode in doc.DocumentElement.ChildNodes)
                {
                    anyField[idx] = childNode;
                    idx++;
                }                
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("Filter", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace);

            if (this.anyField != null)
            {
                foreach (System.Xml.XmlElement child in anyField)
                {
                    child.WriteTo(writer);
                }
            }
            writer.WriteEndElement();
            
        }

        #endregion
   }
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class EventFilter : FilterType
    {
        
        private System.Xml.XmlAttribute[] anyAttrField;
        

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
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/schema")]
    public class EventSubscriptionSubscriptionPolicy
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

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {            
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {            
        }

        #endregion
    }
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class MetadataConfigurationExtension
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
