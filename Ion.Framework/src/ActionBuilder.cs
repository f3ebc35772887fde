/*
 * Builds an XML "action" element with name and type attributes, property entries under a single
 * "initialization" child, and nested child actions. ToString serialises the tree.
 */
using System.Xml.Linq;

namespace Ion.Framework
{
    public class ActionBuilder
    {
        private XElement m_Root;
        public ActionBuilder(string name, string type)
        {
            m_Root = new XElement("action",
                                  new XAttribute("name", name),
                                  new XAttribute("type", type)
                );
        }

        public void AddProperty(string name, string type, string value)
        {
            // The initialization element is created only on the first property, so it comes after
            // any child actions that were added before that call.
            if (m_Root.Element("initialization") == null)
            {
                m_Root.Add(new XElement("initialization"));
            }
            m_Root.Element("initialization").Add(new XElement("property", new XAttribute("name", name),
                                                               new XAttribute("type", type), value));
        }

        public void AddAction(ActionBuilder actionBuilder)
        {
            // The child's own element is added, so later changes made through that child builder
            // still show here; if the element already has a parent, LINQ to XML adds a copy
            // instead.
            m_Root.Add(actionBuilder.RootXml);
        }

        public XElement RootXml { get { return m_Root; } }

        public override string ToString()
        {
            return m_Root.ToString();
        }
    }
}
