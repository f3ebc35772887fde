/*
 * Builds a workflow XML document: a "workflow" root whose attributes hold the name, state names,
 * style, supported product and a start and end time, a "properties" child of string-typed entries,
 * and "state" children added from WorkflowStateBuilder objects. The properties read and write
 * those root attributes directly, and ToString serialises the whole document.
 */
using System.Xml.Linq;
using System.Linq;

namespace Ion.Framework
{
    public class WorkflowBuilder
    {
        private XDocument m_XmlDoc;

        /// <summary>
        /// This delegates to the named constructor, so the name attribute starts as an empty
        /// string.
        /// </summary>
        public WorkflowBuilder() : this(string.Empty)
        {
        }

        private string m_Name = string.Empty;
        public WorkflowBuilder(string name)
        {
            // This call must come first, because the name attribute exists only after
            // InitializeWorkflow has created the root; a null name throws, since XAttribute.Value
            // rejects null.
            InitializeWorkflow();
            m_XmlDoc.Element("workflow").Attribute("name").Value = name;
        }

        public string Name
        {
            // Every attribute read by these properties is created in InitializeWorkflow, so the
            // getters never meet a missing attribute; setting any of them to null throws
            // ArgumentNullException.
            get { return m_XmlDoc.Element("workflow").Attribute("name").Value; }
            set { m_XmlDoc.Element("workflow").Attribute("name").Value = value; }
        }

        public string InitialState
        {
            get { return m_XmlDoc.Element("workflow").Attribute("initialState").Value; }
            set { m_XmlDoc.Element("workflow").Attribute("initialState").Value = value; }
        }

        public string FinalState
        {
            get { return m_XmlDoc.Element("workflow").Attribute("finalState").Value; }
            set { m_XmlDoc.Element("workflow").Attribute("finalState").Value = value; }
        }

        public string Style
        {
            get { return m_XmlDoc.Element("workflow").Attribute("style").Value; }
            set { m_XmlDoc.Element("workflow").Attribute("style").Value = value; }
        }

        public string FriendlyName
        {
            get { return m_XmlDoc.Element("workflow").Attribute("friendlyName").Value; }
            set { m_XmlDoc.Element("workflow").Attribute("friendlyName").Value = value; }
        }

        public string SupportedProduct
        {
            get { return m_XmlDoc.Element("workflow").Attribute("supportedProduct").Value; }
            set { m_XmlDoc.Element("workflow").Attribute("supportedProduct").Value = value; }
        }

        public string StartTime
        {
            get { return m_XmlDoc.Element("workflow").Attribute("startTime").Value; }
            set { m_XmlDoc.Element("workflow").Attribute("startTime").Value = value; }
        }

        public string EndTime
        {
            get { return m_XmlDoc.Element("workflow").Attribute("endTime").Value; }
            set { m_XmlDoc.Element("workflow").Attribute("endTime").Value = value; }
        }

        public void AddProperty(string name, string value)
        {
            // Every property gets the type PropertyTypes.String; adding the same name twice keeps
            // both entries.
            m_XmlDoc.Element("workflow").Element("properties").Add(new XElement("property",
                                                                                new XAttribute("name", name),
                                                                                new XAttribute("type",
                                                                                               PropertyTypes.String),
                                                                                value));
        }

        public string GetProperty(string name)
        {
            // Descendants searches at every depth under the root, and the name comparison is exact
            // and case-sensitive.
            var items = from elem in m_XmlDoc.Descendants("workflow").Descendants("properties").Descendants("property")
                        where elem.Attribute("name").Value == name
                        select elem;

            // With duplicate names the first in document order wins, e.g. after
            // AddProperty("a","1") and AddProperty("a","2") this returns "1"; a name that is not
            // found gives null.
            if (items.Any())
            {
                return items.First().Value;
            }
            return null;
        }

        public void AddState(WorkflowStateBuilder state)
        {
            // States are appended after the properties element in call order; the state's own
            // element is added, so later changes through its builder still show.
            m_XmlDoc.Element("workflow").Add(state.RootXml);
        }

        public override string ToString()
        {
            return m_XmlDoc.ToString();
        }

#region Implementation

        private void InitializeWorkflow()
        {
            // The defaults are style "RunOnce", supportedProduct "*", and a time span from
            // 00:00:00 to 23:59:59; the other attributes start empty.
            this.m_XmlDoc = new XDocument(new XElement("workflow", new XAttribute("initialState", string.Empty),
                                                       new XAttribute("finalState", string.Empty),
                                                       new XAttribute("name", string.Empty),
                                                       new XAttribute("style", "RunOnce"),
                                                       new XAttribute("friendlyName", string.Empty),
                                                       new XAttribute("supportedProduct", "*"),
                                                       new XAttribute("startTime", "00:00:00"),
                                                       new XAttribute("endTime", "23:59:59"),
                                                       new XElement("properties")));
        }
#endregion
    }
}
