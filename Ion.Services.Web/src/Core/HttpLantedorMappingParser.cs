/*
 * Reads an XML mapping description into an in-memory tree. Each component node keeps its attribute
 * children and its nested component children, both keyed by their name XML attribute, and nesting
 * is handled by recursion. HttpLantedorMappingParsingResult is a plain holder, defaulting to GET
 * and param.cgi, and nothing here fills it.
 */
using System.Collections.Generic;
using System.Xml;

namespace Ion.Services.Web.Core
{
    class HttpLantedorMappingComponent
    {
        public string Name;
        public Dictionary<string, HttpLantedorMappingAttribute> Attributes = new Dictionary<string, HttpLantedorMappingAttribute>();
        public Dictionary<string, HttpLantedorMappingComponent> Components = new Dictionary<string, HttpLantedorMappingComponent>();

        /// <summary>
        /// Walks only the direct children of xmlComponent. Each nested component recurses, so
        /// building the root reads the whole subtree. Child nodes that are neither attribute nor
        /// component are ignored.
        /// </summary>
        public HttpLantedorMappingComponent(XmlNode xmlComponent, string name)
        {
            XmlNodeList nodes = xmlComponent.ChildNodes;
            for (int i = 0; i < nodes.Count; i++)
            {
                XmlNode node = nodes[i];
                if (node.Name == "attribute")
                {
                    HttpLantedorMappingAttribute attribute = new HttpLantedorMappingAttribute();
                    // The ion.name and name XML attributes are required: the attribute indexer
                    // yields null when one is absent, and reading Value then throws. The value
                    // attribute is optional and stays null when missing.
                    attribute.IonName = node.Attributes["ion.name"].Value;
                    attribute.Name = node.Attributes["name"].Value;
                    if(node.Attributes["value"] != null)
                    {
                        attribute.Value = node.Attributes["value"].Value;
                    }
                    // Dictionary.Add throws ArgumentException on a repeated key, so attribute
                    // names, and likewise child component names, must be unique within one
                    // component.
                    this.Attributes.Add(attribute.Name, attribute);
                }
                if (node.Name == "component")
                {
                    name = name + "." + node.Attributes["name"].Value;
                    HttpLantedorMappingComponent component = new HttpLantedorMappingComponent(node, name);
                    // The child's Name is set after its constructor returns, from the node's name
                    // attribute, and is also its key in Components.
                    component.Name = node.Attributes["name"].Value;
                    this.Components.Add(component.Name, component);
                }
            }
        }
    }

    class HttpLantedorMappingAttribute
    {
        public string Value;
        public string Name;
        public string IonName;
    }

    class HttpLantedorMappingParsingResult
    {
        public string Method = "GET";
        public string Request = "param.cgi";
        public List<HttpLantedorMappingAttribute> MappingAttributes = new List<HttpLantedorMappingAttribute>(); 
        public List<string> MappingAttributesNames = new List<string>(); 
        public List<string> MappingAttributesValues = new List<string>();
        public List<string> MappingOriginalAttributesValues = new List<string>();
        public Dictionary<int, List<string>> MappingInstance = new Dictionary<int, List<string>>();
        public List<string> MappingIonNames = new List<string>();
        public List<string> ComponentAttributeTokens;
        public string SessionId;
    }
}
