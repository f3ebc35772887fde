/*
 * Builds an "eventGroup" XML element with an operator attribute and one "eventSink" child per
 * call. Each sink names a topic and may have a filter that holds a source list, a condition group,
 * or both.
 */
using System.Xml.Linq;
using System.Collections.Generic;

namespace Ion.Framework
{
    public class EventGroupBuilder
    {
        private XElement m_Root;
        public EventGroupBuilder(StateOperator o)
        {
            m_Root = new XElement("eventGroup", new XAttribute("operator", o.ToString()));
        }

        public XElement RootXml { get { return m_Root; } }

        public void AddEventSink(string topicName)
        {
            XElement elem = new XElement("eventSink",
                new XAttribute("topicName", topicName)
            );
            m_Root.Add(elem);
        }

        public void AddEventSink(string topicName, List<string> sources)
        {
            XElement elem = new XElement("eventSink",
                new XAttribute("topicName", topicName),
                new XElement("filter", new XElement("sources"))
            );
            // The sink is attached before its sources are filled in; the same element object is
            // then changed, so the sources still appear. A null list throws in the foreach, and an
            // empty list leaves an empty sources element.
            m_Root.Add(elem);

            foreach (string source in sources)
            {
                elem.Element("filter").Element("sources").Add(new XElement("source", source));
            }
        }

        public void AddEventSink(string topicName, ConditionGroupBuilder condBuilder)
        {
            XElement elem = new XElement("eventSink",
                new XAttribute("topicName", topicName),
                new XElement("filter")
            );
            m_Root.Add(elem);

            // A condition element that is already placed under another sink is copied by LINQ to
            // XML, so one builder can feed several sinks, but later changes reach only the first.
            elem.Element("filter").Add(condBuilder.RootXml);
        }

        public void AddEventSink(string topicName, List<string> sources, ConditionGroupBuilder condBuilder)
        {
            XElement elem = new XElement("eventSink",
                new XAttribute("topicName", topicName),
                new XElement("filter", new XElement("sources"))
            );
            m_Root.Add(elem);

            foreach (string source in sources)
            {
                elem.Element("filter").Element("sources").Add(new XElement("source", source));
            }

            // Inside the filter the sources come first and the condition group after them, e.g.
            // <filter><sources><source>a</source></sources><conditionGroup .../></filter>.
            elem.Element("filter").Add(condBuilder.RootXml);
        }

        public override string ToString()
        {
            return m_Root.ToString();
        }
    }
}
