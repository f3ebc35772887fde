using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Analytics.Common;
using Ion.Services.Media.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media;
using Ion.Soap.Common;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Analytics
{
    #region Get
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true")]
    public class GetServiceCapabilities : OnVifBase
    {
        public override OnVifAccess GetAccessLevel
        {
            get
            {
                return OnVifAccess.preauth;
            }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetServiceCapabilitiesResponse response = new GetServiceCapabilitiesResponse();
            response.Capabilities = new Capabilities1();

            var analyticManager = (IAnalyticManager)ServiceManager.GetInstance().GetService("AnalyticManagerService");
            if (analyticManager != null)
            {
                if (analyticManager.IsAnalyticRulesSupported)
                    response.Capabilities.RuleSupport = true;
                else
                    response.Capabilities.RuleSupport = false;

                response.Capabilities.RuleSupportSpecified = true;
                if (analyticManager.IsAnalyticModulesSupported)
                    response.Capabilities.AnalyticsModuleSupport = true;
                else
                    response.Capabilities.AnalyticsModuleSupport = false;

                response.Capabilities.AnalyticsModuleSupportSpecified = true;
            }

            return OnVifService.Serialize(response);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    public class GetServiceCapabilitiesResponse
    {

        private Capabilities1 capabilitiesField;

        public Capabilities1 Capabilities
        {
            get
            {
                return this.capabilitiesField;
            }
            set
            {
                this.capabilitiesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true")]
    public class GetSupportedRules : OnVifBase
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
            GetSupportedRulesResponse response = new GetSupportedRulesResponse();

            if (string.IsNullOrEmpty(this.configurationTokenField))
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.SettingsInvalid, SoapFaultDetail.NoConfig);

            var analyticManager = (IAnalyticManager)ServiceManager.GetInstance().GetService("AnalyticManagerService");
            if (analyticManager != null)
            {
                response.SupportedRules = new SupportedRules();

                IAnalyticEngine engine = null;
                foreach (var analyticsEngine in analyticManager.AnalyticEngines)
                {
                    if (analyticsEngine.UniqueId == configurationTokenField)
                    {
                        engine = analyticsEngine;
                        break;
                    }
                }
                if (engine == null)
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.SettingsInvalid, SoapFaultDetail.NoConfig);

                var ruleDescriptions = GenerateRuleDescription(engine);

                response.SupportedRules.RuleContentSchemaLocation = new string[] { CommonNamespaces.XMLSchemaNamespace };
                response.SupportedRules.RuleDescription = ruleDescriptions.ToArray();
            }

            return OnVifService.Serialize(response);
        }

        private List<ConfigDescription> GenerateRuleDescription(IAnalyticEngine engine)
        {
            var ruleDescriptions = new List<ConfigDescription>();

            XNamespace ns1 = CommonNamespaces.AnalyticsNamespace;
            XNamespace ns2 = CommonNamespaces.OnVifSchemaNamespace;

            if (engine.AnalyticRules.Count() > 0)
            {
                foreach (var rule in engine.AnalyticRules)
                {
                    var ruleDescription = new ConfigDescription();
                    ruleDescription.Name = new XmlQualifiedName(string.Format("{0}:{1}", CommonNamespaces.OnVifSchemaNamespacePrefix, rule.Type));
                    ruleDescription.Parameters = new ItemListDescription();

                    var xDocument = XDocument.Parse(rule.DescriptionToXml());

                    var simpleItemDescriptions = xDocument.Element(ns2 + "RuleDescription").Element(ns2 + "Parameters").Descendants(ns2 + "SimpleItemDescription");
                    ruleDescription.Parameters.SimpleItemDescription = new ItemListDescriptionSimpleItemDescription[simpleItemDescriptions.Count()];

                    for (int i = 0; i < simpleItemDescriptions.Count(); i++)
                    {
                        var simpleItemDescription = simpleItemDescriptions.ElementAt(i);
                        ruleDescription.Parameters.SimpleItemDescription[i] = new ItemListDescriptionSimpleItemDescription
                        {
                            Name = simpleItemDescription.Attribute("Name").Value,
                            Type = new XmlQualifiedName(simpleItemDescription.Attribute("Type").Value)
                        };
                    }

                    var configDescriptionMessage = new ConfigDescriptionMessages();
                    var srcItemListDescriptions = xDocument.Element(ns2 + "RuleDescription").Element(ns2 + "Messages").Element(ns2 + "Source").Descendants(ns2 + "SimpleItemDescription");
                    configDescriptionMessage.Source = new ItemListDescription();
                    configDescriptionMessage.Source.SimpleItemDescription = new ItemListDescriptionSimpleItemDescription[srcItemListDescriptions.Count()];
                    for (int i = 0; i < srcItemListDescriptions.Count(); i++)
                    {
                        var simpleItemDescription = srcItemListDescriptions.ElementAt(i);
                        configDescriptionMessage.Source.SimpleItemDescription[i] = new ItemListDescriptionSimpleItemDescription
                        {
                            Name = simpleItemDescription.Attribute("Name").Value,
                            Type = new XmlQualifiedName(simpleItemDescription.Attribute("Type").Value)
                        };
                    }

                    var dataItemListDescriptions = xDocument.Element(ns2 + "RuleDescription").Element(ns2 + "Messages").Element(ns2 + "Data").Descendants(ns2 + "SimpleItemDescription");
                    configDescriptionMessage.Data = new ItemListDescription();
                    configDescriptionMessage.Data.SimpleItemDescription = new ItemListDescriptionSimpleItemDescription[dataItemListDescriptions.Count()];
                    for (int i = 0; i < dataItemListDescriptions.Count(); i++)
                    {
                        var simpleItemDescription = dataItemListDescriptions.ElementAt(i);
                        configDescriptionMessage.Data.SimpleItemDescription[i] = new ItemListDescriptionSimpleItemDescription
                        {
                            Name = simpleItemDescription.Attribute("Name").Value,
                            Type = new XmlQualifiedName(simpleItemDescription.Attribute("Type").Value)
                        };
                    }

                    configDescriptionMessage.IsProperty = Convert.ToBoolean(xDocument.Element(ns2 + "RuleDescription").Element(ns2 + "Messages").Attribute("IsProperty").Value);
                    configDescriptionMessage.IsPropertySpecified = true;
                    configDescriptionMessage.ParentTopic = xDocument.Element(ns2 + "RuleDescription").Element(ns2 + "Messages").Element(ns2 + "ParentTopic").Value;
                    ruleDescription.Messages = new ConfigDescriptionMessages[] { configDescriptionMessage };
                    ruleDescriptions.Add(ruleDescription);
                }
            }

            return ruleDescriptions;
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
    public class GetSupportedRulesResponse : IXmlSerializable
    {
        private SupportedRules supportedRulesField;

        public SupportedRules SupportedRules
        {
            get
            {
                return this.supportedRulesField;
            }
            set
            {
                this.supportedRulesField = value;
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(CommonNamespaces.AnalyticsNamespacePrefix, "GetSupportedRulesResponse", CommonNamespaces.AnalyticsNamespace);
            if (this.supportedRulesField != null)
                this.supportedRulesField.WriteXml(writer);

            writer.WriteEndElement();
        }

        #endregion IXmlSerializable Members
    }
    #endregion


    #region Modify
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    public class CreateRules
    {

        private string configurationTokenField;

        private Config[] ruleField;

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

        [System.Xml.Serialization.XmlElementAttribute("Rule")]
        public Config[] Rule
        {
            get
            {
                return this.ruleField;
            }
            set
            {
                this.ruleField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    public class CreateRulesResponse
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    public class DeleteRules
    {

        private string configurationTokenField;

        private string[] ruleNameField;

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

        [System.Xml.Serialization.XmlElementAttribute("RuleName")]
        public string[] RuleName
        {
            get
            {
                return this.ruleNameField;
            }
            set
            {
                this.ruleNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    public class DeleteRulesResponse
    {
    }
    #endregion


    #region Get
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true")]
    public class ModifyRules : OnVifBase
    {

        private string configurationTokenField;

        private Config[] ruleField;

        public override OnVifAccess GetAccessLevel
        {
            get
            {
                return OnVifAccess.actuate;
            }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            ModifyRulesResponse response = new ModifyRulesResponse();

            var analyticManager = (IAnalyticManager)ServiceManager.GetInstance().GetService("AnalyticManagerService");

            IAnalyticEngine engine = null;
            if (analyticManager != null)
            {
                engine = analyticManager.GetAnalyticEngine(configurationTokenField);

                if (engine == null)
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.SettingsInvalid, SoapFaultDetail.NoConfig);
            }

            if (ruleField != null && ruleField.Length > 0)
            {
                foreach (var rule in ruleField)
                {
                    var correspondingRuleEngineRule = engine.AnalyticRules.FirstOrDefault(x => x.Type == rule.Type.Name);
                    if (correspondingRuleEngineRule != null)
                    {
                        var rulesParams = new List<Dictionary<string, string>>();

                        if (rule.Parameters != null && rule.Parameters.SimpleItem != null && rule.Parameters.SimpleItem.Count() > 0)
                        {
                            var ruleParams = new Dictionary<string, string>();

                            foreach (var item in rule.Parameters.SimpleItem)
                            {
                                ruleParams.Add(item.Name.ToLower(), item.Value);
                            }

                            rulesParams.Add(ruleParams);
                        }

                        correspondingRuleEngineRule.UpdateRule(rulesParams);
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

        [System.Xml.Serialization.XmlElementAttribute("Rule")]
        public Config[] Rule
        {
            get
            {
                return this.ruleField;
            }
            set
            {
                this.ruleField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    public class ModifyRulesResponse
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true")]
    public class GetRules : OnVifBase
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
            GetRulesResponse response = new GetRulesResponse();

            if (string.IsNullOrEmpty(this.configurationTokenField))
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.SettingsInvalid, SoapFaultDetail.NoConfig);

            OnVifHelper.GetAnalyticInstance().UpdateVideoAnalyticsConfiguration();

            var vac = OnVifHelper.GetAnalyticInstance().GetVideoAnalyticsConfiguration(this.configurationTokenField);
            if (vac == null)
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.SettingsInvalid, SoapFaultDetail.NoConfig);
            }
            else if (vac.RuleEngineConfiguration != null && vac.RuleEngineConfiguration.Rule != null && vac.RuleEngineConfiguration.Rule.Count() > 0)
            {
                response.Rule = vac.RuleEngineConfiguration.Rule;
            }
            else
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.SettingsInvalid, SoapFaultDetail.NoConfig);
            }

            return OnVifService.Serialize(response, 32768);
        }

        private List<Config> GenerateRuleConfigurations(IAnalyticEngine engine)
        {
            var ruleConfigurations = new List<Config>();

            foreach (var rule in engine.AnalyticRules)
            {
                var ruleConfiguration = new Config();
                ruleConfiguration.Name = rule.Name;
                ruleConfiguration.Type = new XmlQualifiedName(rule.Type, CommonNamespaces.OnVifSchemaNamespace);
                ruleConfiguration.Parameters = new ItemList();

                var xDocument = XDocument.Parse(rule.ConfigurationToXml());

                var simpleItems = xDocument.Element("Rule").Element("Parameters").Descendants("SimpleItem");
                ruleConfiguration.Parameters.SimpleItem = new ItemListSimpleItem[simpleItems.Count()];
                for (int i = 0; i < simpleItems.Count(); i++)
                {
                    var simpleItem = simpleItems.ElementAt(i);
                    ruleConfiguration.Parameters.SimpleItem[i] = new ItemListSimpleItem
                    {
                        Name = simpleItem.Attribute("Name").Value,
                        Value = simpleItem.Attribute("Value").Value,
                    };
                }

                ruleConfigurations.Add(ruleConfiguration);
            }

            return ruleConfigurations;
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
    public class GetRulesResponse : IXmlSerializable
    {

        private Config[] ruleField;

        [System.Xml.Serialization.XmlElementAttribute("Rule")]
        public Config[] Rule
        {
            get
            {
                return this.ruleField;
            }
            set
            {
                this.ruleField = value;
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(CommonNamespaces.AnalyticsNamespacePrefix, "GetRulesResponse", CommonNamespaces.AnalyticsNamespace);
            if (this.ruleField != null && this.ruleField.Count() > 0)
            {
                foreach (var rule in this.ruleField)
                {
                    writer.WriteStartElement(CommonNamespaces.AnalyticsNamespacePrefix, "Rule", CommonNamespaces.AnalyticsNamespace);
                    rule.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }

            writer.WriteEndElement();
        }

        #endregion IXmlSerializable Members
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", IsNullable = false)]
    public class GetRuleOptions
    {

        private System.Xml.XmlQualifiedName ruleTypeField;

        private string configurationTokenField;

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
    public class GetRuleOptionsResponse
    {

        private ConfigOptions[] ruleOptionsField;
        [System.Xml.Serialization.XmlElementAttribute("RuleOptions")]
        public ConfigOptions[] RuleOptions
        {
            get
            {
                return this.ruleOptionsField;
            }
            set
            {
                this.ruleOptionsField = value;
            }
        }
    }
    #endregion
}
