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
    public class AudioSourceConfiguration : ConfigurationEntity, IXmlSerializable
    {        
        private string sourceTokenField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        // To update enabled value
        [XmlIgnoreAttribute()]
        public bool IsEnabled
        {
            get
            {
                Ion.Framework.Service.PropertyDescription property = Ion.Framework.Core.ServiceManager.GetInstance().GetPropertyDescription(string.Format("{0}.enabled", token));
                if (property != null)
                {
                    m_IsEnabled = Convert.ToBoolean(property.Value);
                }

                return m_IsEnabled;
            }
            set
            {
                m_IsEnabled = value;
            }
        }

        public string SourceToken
        {
            get
            {
                return this.sourceTokenField;
            }
            set
            {
                this.sourceTokenField = value;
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
            throw new NotImplementedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("token", token);

            writer.WriteElementString("Name", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, Name);
            writer.WriteElementString("UseCount", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, UseCount.ToString());
            writer.WriteElementString("SourceToken", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, SourceToken.ToString());

        }

        #endregion

        [XmlIgnoreAttribute()]
        private bool m_IsEnabled = true;
    }
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlRootAttribute(Namespace="http://www.onvif.org/ver10/schema", IsNullable=false)]
    public class VideoSourceConfiguration : ConfigurationEntity, IXmlSerializable
    {       
        private string sourceTokenField;
        
        private IntRectangle boundsField;
        
        private System.Xml.XmlElement[] anyField;
        
        private VideoSourceConfigurationExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        private string viewModeField;

        // To update enabled value
        [XmlIgnoreAttribute()]
        public bool IsEnabled
        {
            get
            {
                Ion.Framework.Service.PropertyDescription property = Ion.Framework.Core.ServiceManager.GetInstance().GetPropertyDescription(string.Format("{0}.enabled", token));
                if (property != null)
                {
                    m_IsEnabled = Convert.ToBoolean(property.Value);
                }

                return m_IsEnabled;
            }
            set
            {
                m_IsEnabled = value;
            }
        }

        public string SourceToken
        {
            get
            {
                return this.sourceTokenField;
            }
            set
            {
                this.sourceTokenField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string ViewMode
        {
            get
            {
                return this.viewModeField;
            }
            set
            {
                this.viewModeField = value;
            }
        }
        
        public IntRectangle Bounds
        {
            get
            {
                return this.boundsField;
            }
            set
            {
                this.boundsField = value;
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
        
        public VideoSourceConfigurationExtension Extension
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
            throw new NotImplementedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("token", token);
            writer.WriteAttributeString("viewmode", viewModeField);
            writer.WriteElementString("Name", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, Name);
            writer.WriteElementString("UseCount", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, UseCount.ToString()); 
            writer.WriteElementString("SourceToken", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, SourceToken.ToString()); 
            
            writer.WriteStartElement("Bounds", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace);
            writer.WriteAttributeString("x", boundsField.x.ToString());
            writer.WriteAttributeString("y", boundsField.y.ToString());
            writer.WriteAttributeString("width", boundsField.width.ToString());
            writer.WriteAttributeString("height", boundsField.height.ToString());
            writer.WriteEndElement();

        }

        #endregion

        [XmlIgnoreAttribute()]
        private bool m_IsEnabled = true;
    }
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class IntRectangle
    {
        
        private int xField;
        
        private int yField;
        
        private int widthField;
        
        private int heightField;
        
        [XmlAttributeAttribute()]
        public int x
        {
            get
            {
                return this.xField;
            }
            set
            {
                this.xField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public int y
        {
            get
            {
                return this.yField;
            }
            set
            {
                this.yField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public int width
        {
            get
            {
                return this.widthField;
            }
            set
            {
                this.widthField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public int height
        {
            get
            {
                return this.heightField;
            }
            set
            {
                this.heightField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoSourceConfigurationExtension
    {
        
        private Rotate rotateField;
        
        private VideoSourceConfigurationExtension2 extensionField;
        
        public Rotate Rotate
        {
            get
            {
                return this.rotateField;
            }
            set
            {
                this.rotateField = value;
            }
        }
        
        public VideoSourceConfigurationExtension2 Extension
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
    }
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Rotate
    {
        
        private RotateMode modeField;
        
        private int degreeField;
        
        private bool degreeFieldSpecified;
        
        private RotateExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        public RotateMode Mode
        {
            get
            {
                return this.modeField;
            }
            set
            {
                this.modeField = value;
            }
        }
        
        public int Degree
        {
            get
            {
                return this.degreeField;
            }
            set
            {
                this.degreeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool DegreeSpecified
        {
            get
            {
                return this.degreeFieldSpecified;
            }
            set
            {
                this.degreeFieldSpecified = value;
            }
        }
        
        public RotateExtension Extension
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
    public class RotateExtension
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
    public class VideoSourceConfigurationExtension2
    {
        
        private LensDescription[] lensDescriptionField;
        
        private SceneOrientation sceneOrientationField;
        
        private System.Xml.XmlElement[] anyField;
        
        [XmlElementAttribute("LensDescription")]
        public LensDescription[] LensDescription
        {
            get
            {
                return this.lensDescriptionField;
            }
            set
            {
                this.lensDescriptionField = value;
            }
        }
        
        public SceneOrientation SceneOrientation
        {
            get
            {
                return this.sceneOrientationField;
            }
            set
            {
                this.sceneOrientationField = value;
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
    }
}
