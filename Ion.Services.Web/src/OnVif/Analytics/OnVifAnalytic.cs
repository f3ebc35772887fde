using Ion.Framework;
using Ion.Framework.Core;
using Ion.Soap.Common;
using Ion.Services.Analytics.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Analytics
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    // 9.4.1.1 DWS GetSupportedAnalyticsModules
    public class GetSupportedAnalyticsModules : OnVifBase
    {
        private string configurationTokenField;

        public override OnVifAccess GetAccessLevel
        {
            get
            {
                return OnVifAccess.readmedia;
            }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetSupportedAnalyticsModulesResponse response = new GetSupportedAnalyticsModulesResponse();

            if (string.IsNullOrEmpty(ConfigurationToken))
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
            }

            IAnalyticManager manager = (IAnalyticManager)ServiceManager.GetInstance().GetService("AnalyticManagerService");

            if (manager != null)
            {
                response.SupportedAnalyticsModules = new SupportedAnalyticsModules();

                IAnalyticEngine engine = null;
                foreach (var item in manager.AnalyticEngines)
                {
                    if (item.UniqueId == ConfigurationToken)
                    {
                        engine = item;
                        break;
                    }
                }

                if (engine == null)
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
                }

                List<ConfigDescription> description = GenerateModuleDescription(engine);

                response.SupportedAnalyticsModules.AnalyticsModuleContentSchemaLocation = new string[] { CommonNamespaces.XMLSchemaNamespace };
                response.SupportedAnalyticsModules.AnalyticsModuleDescription = description.ToArray();
            }

            return OnVifService.Serialize(response);
        }

        private List<ConfigDescription> GenerateModuleDescription(IAnalyticEngine engine)
        {
            List<ConfigDescription> items = new List<ConfigDescription>();

            XNamespace ns = CommonNamespaces.OnVifSchemaNamespace;

            if (engine.AnalyticModules.Count() > 0)
            {
                foreach (var module in engine.AnalyticModules)
                {
                    ConfigDescription item = new ConfigDescription();
                    item.Name = new XmlQualifiedName(string.Format("{0}:{1}", CommonNamespaces.OnVifSchemaNamespacePrefix, module.Type));
                    item.Parameters = new ItemListDescription();
                    XDocument desc = XDocument.Parse(module.DescriptionToXml());

                    IEnumerable<XElement> SimpleItemDescriptions = desc.Element(ns + "AnalyticsModuleDescription").Element(ns + "Parameters").Descendants(ns + "SimpleItemDescription");

                    item.Parameters.SimpleItemDescription = new ItemListDescriptionSimpleItemDescription[SimpleItemDescriptions.Count()];
                    for (int i = 0; i < SimpleItemDescriptions.Count(); i++)
                    {
                        XElement element = SimpleItemDescriptions.ElementAt(i);
                        item.Parameters.SimpleItemDescription[i] = new ItemListDescriptionSimpleItemDescription() { Name = element.Attribute("Name").Value, Type = new XmlQualifiedName(element.Attribute("Type").Value) };
                    }

                    IEnumerable<XElement> ElementItemDescriptions = desc.Element(ns + "AnalyticsModuleDescription").Element(ns + "Parameters").Descendants(ns + "ElementItemDescription");
                    item.Parameters.ElementItemDescription = new ItemListDescriptionElementItemDescription[ElementItemDescriptions.Count()];
                    for (int i = 0; i < ElementItemDescriptions.Count(); i++)
                    {
                        XElement element = ElementItemDescriptions.ElementAt(i);
                        item.Parameters.ElementItemDescription[i] = new ItemListDescriptionElementItemDescription() { Name = element.Attribute("Name").Value, Type = new XmlQualifiedName(element.Attribute("Type").Value) };
                    }

                    ConfigDescriptionMessages messages = new ConfigDescriptionMessages();
                    IEnumerable<XElement> Sources = desc.Element(ns + "AnalyticsModuleDescription").Element(ns + "Messages").Element(ns + "Source").Descendants(ns + "SimpleItemDescription");
                    messages.Source = new ItemListDescription();
                    messages.Source.SimpleItemDescription = new ItemListDescriptionSimpleItemDescription[Sources.Count()];
                    for (int i = 0; i < Sources.Count(); i++)
                    {
                        XElement element = Sources.ElementAt(i);
                        messages.Source.SimpleItemDescription[i] = new ItemListDescriptionSimpleItemDescription() { Name = element.Attribute("Name").Value, Type = new XmlQualifiedName(element.Attribute("Type").Value) };
                    }

                    IEnumerable<XElement> Data = desc.Element(ns + "AnalyticsModuleDescription").Element(ns + "Messages").Element(ns + "Data").Descendants(ns + "SimpleItemDescription");
                    messages.Data = new ItemListDescription();
                    messages.Data.SimpleItemDescription = new ItemListDescriptionSimpleItemDescription[Data.Count()];
                    for (int i = 0; i < Data.Count(); i++)
                    {
                        XElement element = Data.ElementAt(i);
                        messages.Data.SimpleItemDescription[i] = new ItemListDescriptionSimpleItemDescription() { Name = element.Attribute("Name").Value, Type = new XmlQualifiedName(element.Attribute("Type").Value) };
                    }

                    messages.IsProperty = Convert.ToBoolean(desc.Element(ns + "AnalyticsModuleDescription").Element(ns + "Messages").Attribute("IsProperty").Value);
                    messages.IsPropertySpecified = true;
                    messages.ParentTopic = desc.Element(ns + "AnalyticsModuleDescription").Element(ns + "Messages").Element(ns + "ParentTopic").Value;

                    item.Messages = new ConfigDescriptionMessages[] { messages };

                    items.Add(item);
                }
            }

            return items;
        }

        public string ConfigurationToken
        {
            get
            {
                return this.configurationTokenField;
            }
            set
            {
                this.configurationTokenField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    public class GetSupportedAnalyticsModulesResponse : System.Xml.Serialization.IXmlSerializable
    {

        private SupportedAnalyticsModules supportedAnalyticsModulesField;

        public SupportedAnalyticsModules SupportedAnalyticsModules
        {
            get
            {
                return this.supportedAnalyticsModulesField;
            }
            set
            {
                this.supportedAnalyticsModulesField = value;
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotImplementedException();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(CommonNamespaces.AnalyticsNamespacePrefix, "GetSupportedAnalyticsModulesResponse", CommonNamespaces.AnalyticsNamespace);
            if (supportedAnalyticsModulesField != null)
            {
                supportedAnalyticsModulesField.WriteXml(writer);
            }
            writer.WriteEndElement();
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    public class CreateAnalyticsModules
    {

        private string configurationTokenField;

        private Config[] analyticsModuleField;

        public string ConfigurationToken
        {
            get
            {
                return this.configurationTokenField;
            }
            set
            {
                this.configurationTokenField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("AnalyticsModule")]
        public Config[] AnalyticsModule
        {
            get
            {
                return this.analyticsModuleField;
            }
            set
            {
                this.analyticsModuleField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    public class CreateAnalyticsModulesResponse
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    public class DeleteAnalyticsModules
    {

        private string configurationTokenField;

        private string[] analyticsModuleNameField;

        public string ConfigurationToken
        {
            get
            {
                return this.configurationTokenField;
            }
            set
            {
                this.configurationTokenField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("AnalyticsModuleName")]
        public string[] AnalyticsModuleName
        {
            get
            {
                return this.analyticsModuleNameField;
            }
            set
            {
                this.analyticsModuleNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    public class DeleteAnalyticsModulesResponse
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class ModifyAnalyticsModules : OnVifBase
    {
        private string configurationTokenField;

        private Config[] analyticsModuleField;

        public override OnVifAccess GetAccessLevel
        {
            get
            {
                return OnVifAccess.actuate;
            }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            ModifyAnalyticsModulesResponse response = new ModifyAnalyticsModulesResponse();

            IAnalyticManager manager = (IAnalyticManager)ServiceManager.GetInstance().GetService("AnalyticManagerService");

            IAnalyticEngine engine = null;

            if (manager != null)
            {
                engine = manager.GetAnalyticEngine(ConfigurationToken);
                if (engine == null)
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
                }
            }

            if (analyticsModuleField != null && analyticsModuleField.Length > 0)
            {
                foreach (var config in analyticsModuleField)
                {
                    IAnalyticModule module = engine.AnalyticModules.FirstOrDefault(x => x.Type == config.Type.Name);

                    if (module != null)
                    {
                        List<Dictionary<string, string>> updatedList = new List<Dictionary<string, string>>();

                        if (config.Parameters != null && config.Parameters.SimpleItem != null && config.Parameters.SimpleItem.Count() > 0)
                        {
                            Dictionary<string, string> pairs = new Dictionary<string, string>();
                            foreach (var item in config.Parameters.SimpleItem)
                            {
                                string key = item.Name.ToLower();

                                pairs.Add(key, item.Value);
                            }

                            updatedList.Add(pairs);
                        }
                        module.UpdateModule(updatedList);
                    }
                }
            }

            return OnVifService.Serialize(response);
        }

        public string ConfigurationToken
        {
            get
            {
                return this.configurationTokenField;
            }
            set
            {
                this.configurationTokenField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("AnalyticsModule")]
        public Config[] AnalyticsModule
        {
            get
            {
                return this.analyticsModuleField;
            }
            set
            {
                this.analyticsModuleField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    public class ModifyAnalyticsModulesResponse
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    //9.7.1.1 DWS GetAnalyticsModules
    public class GetAnalyticsModules : OnVifBase
    {
        private string configurationTokenField;

        public override OnVifAccess GetAccessLevel
        {
            get
            {
                return OnVifAccess.readmedia;
            }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetAnalyticsModulesResponse response = new GetAnalyticsModulesResponse();

            if (string.IsNullOrEmpty(ConfigurationToken))
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
            }

            OnVifHelper.GetAnalyticInstance().UpdateVideoAnalyticsConfiguration();

            VideoAnalyticsConfiguration configuration = OnVifHelper.GetAnalyticInstance().GetVideoAnalyticsConfiguration(ConfigurationToken);

            if (configuration == null)
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
            }

            if (configuration.AnalyticsEngineConfiguration != null && configuration.AnalyticsEngineConfiguration.AnalyticsModule != null && configuration.AnalyticsEngineConfiguration.AnalyticsModule.Count() > 0)
            {
                response.AnalyticsModule = configuration.AnalyticsEngineConfiguration.AnalyticsModule;
            }
            else
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
            }

            return OnVifService.Serialize(response);
        }

        public string ConfigurationToken
        {
            get
            {
                return this.configurationTokenField;
            }
            set
            {
                this.configurationTokenField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    public class GetAnalyticsModulesResponse : System.Xml.Serialization.IXmlSerializable
    {

        private Config[] analyticsModuleField;

        [System.Xml.Serialization.XmlElementAttribute("AnalyticsModule")]
        public Config[] AnalyticsModule
        {
            get
            {
                return this.analyticsModuleField;
            }
            set
            {
                this.analyticsModuleField = value;
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotImplementedException();
        }
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(CommonNamespaces.AnalyticsNamespacePrefix, "GetAnalyticsModulesResponse", CommonNamespaces.AnalyticsNamespace);
            if (analyticsModuleField != null && analyticsModuleField.Count() > 0)
            {
                foreach (var item in analyticsModuleField)
                {
                    writer.WriteStartElement(CommonNamespaces.AnalyticsNamespacePrefix, "AnalyticsModule", CommonNamespaces.AnalyticsNamespace);
                    item.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    public class GetAnalyticsModuleOptions
    {

        private System.Xml.XmlQualifiedName typeField;

        private string configurationTokenField;

        public System.Xml.XmlQualifiedName Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        public string ConfigurationToken
        {
            get
            {
                return this.configurationTokenField;
            }
            set
            {
                this.configurationTokenField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    public class GetAnalyticsModuleOptionsResponse
    {

        private AnalyticsModuleConfigOptions[] optionsField;

        [System.Xml.Serialization.XmlElementAttribute("Options")]
        public AnalyticsModuleConfigOptions[] Options
        {
            get
            {
                return this.optionsField;
            }
            set
            {
                this.optionsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    public class AnalyticsModuleConfigOptions
    {

        private System.Xml.XmlElement anyField;

        private System.Xml.XmlQualifiedName typeField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement Any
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    public class ConfigOptions
    {

        private System.Xml.XmlElement anyField;

        private System.Xml.XmlQualifiedName ruleTypeField;

        private string nameField;

        private System.Xml.XmlQualifiedName typeField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement Any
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName RuleType
        {
            get
            {
                return this.ruleTypeField;
            }
            set
            {
                this.ruleTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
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
}
