/*
 * Builds a "state" XML element with a name, optional timer attributes, one "eventGroup" of event
 * sinks and an "actions" list. The event group is created on first need and then shared by every
 * later AddEventSink call.
 */
using System.Xml.Linq;
using System.Collections.Generic;

namespace Ion.Framework
{
    public class WorkflowStateBuilder
    {
        private XElement m_Root;
        private EventGroupBuilder m_GroupBuilder;
        public WorkflowStateBuilder(string name)
        {
            m_Root = new XElement("state", new XAttribute("name", name));
        }

        public WorkflowStateBuilder(string name, StateOperator o)
        {
            m_Root = new XElement("state", new XAttribute("name", name));
            // Creating the group here fixes its operator; later AddEventSink calls find the group
            // already present and do not change it to Or.
            CreateGroupBuilder(o);
        }

        public void SetTimer(long timeout)
        {
            // Adding an attribute whose name is already present throws, so a second SetTimer or
            // SetDailyTimer call on the same state fails.
            m_Root.Add(new XAttribute("startTimer", timeout.ToString()));
        }

        public void SetDailyTimer(string time)
        {
            m_Root.Add(new XAttribute("startDailyTimer", time));
        }

        public XElement RootXml { get { return m_Root; } }

        public void AddEventSink(string topicName)
        {
            // Or is used only when no group exists yet, which happens when the state was built
            // with the name-only constructor.
            CreateGroupBuilder(StateOperator.Or);
            m_GroupBuilder.AddEventSink(topicName);
        }

        public void AddEventSink(string topicName, List<string> sources)
        {
            CreateGroupBuilder(StateOperator.Or);
            m_GroupBuilder.AddEventSink(topicName, sources);
        }

        public void AddEventSink(string topicName, List<string> sources, ConditionGroupBuilder condBuilder)
        {
            CreateGroupBuilder(StateOperator.Or);
            m_GroupBuilder.AddEventSink(topicName, sources, condBuilder);
        }

        public void AddActions(ActionBuilder actionBuilder)
        {
            // Like the event group, the actions element is made on first use, so the order of the
            // two children follows whichever was added first.
            if (m_Root.Element("actions") == null)
            {
                m_Root.Add(new XElement("actions"));
            }
            m_Root.Element("actions").Add(actionBuilder.RootXml);
        }

        public override string ToString()
        {
            return m_Root.ToString();
        }

#region Implementation

        private void CreateGroupBuilder(StateOperator o)
        {
            if (m_GroupBuilder == null)
            {
                m_GroupBuilder = new EventGroupBuilder(o);
                m_Root.Add(m_GroupBuilder.RootXml);
            }
        }

#endregion
    }
}
