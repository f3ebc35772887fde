/*
 * Builds a tree of mapping components from an XML configuration node. Each constructor call walks
 * only the node's direct children: "attribute" elements become HttpPSIAMappingAttribute entries,
 * and "component" elements become child components built recursively with a dotted path. Each
 * child component is indexed twice, by "name" in Components and by "xml.name" in PSIAComponents.
 * Optional XML attributes fill fields only when present, otherwise the field defaults remain. A
 * component's own Name and descriptive fields are set by its parent after recursion returns, so
 * the root keeps them null or false.
 */
using System.Collections.Generic;
using System.Xml;
using Ion.Framework.Helpers;

namespace Ion.Services.Web.Core
{
    /// <summary>
    /// This class maps Ion components to be used by HttpPSIARequestParser
    /// </summary>
    class HttpPSIAMappingComponent
    {
        // variables which this class generates or gets from one of the components of the Ion configuration
        public PSIAMappingComponentType MappingComponentType = PSIAMappingComponentType.resource;
        /// <summary>
        /// Kept when "access.direction" is absent or fails to parse, just as MappingComponentType
        /// stays resource when "type" is.
        /// </summary>
        public PSIAComponentAttributeAccessDirection AccessDirection = PSIAComponentAttributeAccessDirection.getset;
        /// <summary>
        /// Keyed by the attribute's "name"; a repeated name within one component makes
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        public Dictionary<string, HttpPSIAMappingAttribute> Attributes = new Dictionary<string,HttpPSIAMappingAttribute>();
        /// <summary>
        /// Keyed by the child's "name"; a repeated name within one component throws on Add.
        /// </summary>
        public Dictionary<string, HttpPSIAMappingComponent> Components = new Dictionary<string, HttpPSIAMappingComponent>();
        public Dictionary<string, HttpPSIAMappingComponent> PSIAComponents = new Dictionary<string, HttpPSIAMappingComponent>();
        
        /// <summary>
        /// These fields are assigned by the parent's loop after the child's constructor returns,
        /// never by the constructor itself.
        /// </summary>
        public string Name;
        public string XmlName;
        public string Query;
        public string IonService;
        public bool IncludeVersion;
        public bool IncludeNamespace;

         /// <summary>
        /// It's a recursive method which builds the Ion component map for the HttpPSIARequestParser
        /// </summary>
        /// <param name="xmlComponent">represents one of the components that makes part of the Ion configuration</param>
        /// <param name="name">refer to the component path of the Ion component. The root component path is Ion</param>
        public HttpPSIAMappingComponent(XmlNode xmlComponent, string name)
        {
            
            // Nodes with any other name, including text and comment nodes (named "#text" and
            // "#comment"), are skipped.
            foreach (XmlNode xmlNode in xmlComponent.ChildNodes)
            {
                if (xmlNode.Name == "attribute")
                {
                    HttpPSIAMappingAttribute mappingAttribute = new HttpPSIAMappingAttribute();
                    // "ion.name" and "name" are required: the indexer returns null for a missing
                    // attribute, so .Value throws NullReferenceException.
                    mappingAttribute.IonName = xmlNode.Attributes["ion.name"].Value;
                    mappingAttribute.Name = xmlNode.Attributes["name"].Value;
                    // Without these attributes, Value and XmlName stay null while Opt, Min and Max
                    // keep their "" defaults.
                    if (xmlNode.Attributes["value"] != null)
                    {
                        mappingAttribute.Value = xmlNode.Attributes["value"].Value;
                    }
                    if (xmlNode.Attributes["xml.name"] != null)
                    {
                        mappingAttribute.XmlName = xmlNode.Attributes["xml.name"].Value;
                    }
                    if (xmlNode.Attributes["opt"] != null)
                    {
                        mappingAttribute.Opt = xmlNode.Attributes["opt"].Value;
                    }
                    if (xmlNode.Attributes["min"] != null)
                    {
                        mappingAttribute.Min = xmlNode.Attributes["min"].Value;
                    }
                    if (xmlNode.Attributes["max"] != null)
                    {
                        mappingAttribute.Max = xmlNode.Attributes["max"].Value;
                    }

                    Attributes.Add(mappingAttribute.Name, mappingAttribute); // add the attribute and its name

                }
                else if (xmlNode.Name == "component")
                {
                    // The path argument is used only to build child paths and is not stored: for a
                    // root path "Ion" and child "A", the child is built with "Ion.A".
                    string nodePath = name + "." + xmlNode.Attributes["name"].Value;
                    // The whole subtree below this child is built before its own fields are filled
                    // in below.
                    HttpPSIAMappingComponent newComponent = new HttpPSIAMappingComponent(xmlNode, nodePath);
                    newComponent.Name = xmlNode.Attributes["name"].Value;
                    if (xmlNode.Attributes["xml.name"] != null)
                    {
                        newComponent.XmlName = xmlNode.Attributes["xml.name"].Value;
                    }
                    if (xmlNode.Attributes["query"] != null)
                    {
                        newComponent.Query = StringUtility.FromXml(xmlNode.Attributes["query"].Value);
                    }
                    if (xmlNode.Attributes["ion.service"] != null)
                    {
                        newComponent.IonService = xmlNode.Attributes["ion.service"].Value;
                    }
                    if (xmlNode.Attributes["include.version"] != null)
                    {
                        // bool.Parse accepts only "true" or "false" in any case; anything else
                        // throws FormatException and aborts the whole build.
                        newComponent.IncludeVersion = bool.Parse(xmlNode.Attributes["include.version"].Value);
                    }
                    if (xmlNode.Attributes["include.namespace"] != null)
                    {
                        newComponent.IncludeNamespace = bool.Parse(xmlNode.Attributes["include.namespace"].Value);
                    }
                    
                    if (xmlNode.Attributes["type"] != null)
                    {
                        PSIAMappingComponentType componentType;
                        // If EnumTryParse reports failure, the type falls back to resource, the
                        // same value as the default.
                        if (EnumUtil.EnumTryParse<PSIAMappingComponentType>(xmlNode.Attributes["type"].Value, out componentType) == true)
                            newComponent.MappingComponentType = componentType;
                        else
                            newComponent.MappingComponentType = PSIAMappingComponentType.resource;
                    }

                    if (xmlNode.Attributes["access.direction"] != null)
                    {
                        PSIAComponentAttributeAccessDirection accessDirection;
                        // If EnumTryParse reports failure, the direction falls back to getset.
                        if(EnumUtil.EnumTryParse<PSIAComponentAttributeAccessDirection>(xmlNode.Attributes["access.direction"].Value, out accessDirection) == true)
                            newComponent.AccessDirection = accessDirection;
                        else
                            newComponent.AccessDirection = PSIAComponentAttributeAccessDirection.getset;
                    }

                    // Add throws if a sibling already used this name.
                    Components.Add(newComponent.Name, newComponent);
                    // If "xml.name" is absent XmlName stays null and the component is left out of
                    // PSIAComponents; two siblings sharing one xml.name fail.
                    if (newComponent.XmlName != null)
                        PSIAComponents.Add(newComponent.XmlName, newComponent); // same as component list but hashed differently

                }
            }
        }
    }
}
