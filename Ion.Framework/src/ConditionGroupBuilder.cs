/*
 * Builds a "conditionGroup" XML element whose operator attribute is the operator's ToString text,
 * adding one "condition" child per call with the value as its text.
 */
using System.Xml.Linq;

namespace Ion.Framework
{
    public class ConditionGroupBuilder
    {
        private XElement m_Root;
        public ConditionGroupBuilder(Operator op)
        {
            m_Root = new XElement("conditionGroup",
                                    new XAttribute("operator", op.ToString())
                );
        }

        public XElement RootXml { get { return m_Root; } }

        public void AddCondition(string name, string type, string value)
        {
            m_Root.Add(new XElement("condition", new XAttribute("name", name), new XAttribute("type", type), value));
        }

        public void AddCondition(string name, string type, string value, bool expectedResult)
        {
            // bool.ToString writes "True" or "False", so AddCondition("c1", "Scripted.Condition",
            // "v", false) gives <condition name="c1" type="Scripted.Condition"
            // expectedResult="False">v</condition>.
            m_Root.Add(new XElement("condition", new XAttribute("name", name), new XAttribute("type", type), new XAttribute("expectedResult", expectedResult.ToString()), value));
        }

        public override string ToString()
        {
            return m_Root.ToString();
        }
    }
}
