/*
 * Checks the state-change events of a workflow built from XML. A subscriber on the
 * Workflow/StateChange topic records the state names published for the workflow named patrol.
 * Starting the workflow and then setting a state must publish the initial state followed by the
 * state that was set, in that order.
 */
using System.Collections.Generic;
using System.Xml;
using Ion.Framework;
using Ion.Framework.Core;
using Xunit;

namespace Ion.Framework.Tests
{
    public class WorkflowTests
    {
        [Fact]
        public void WorkflowWithoutFinalStateMovesToTheStateSet()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<workflow name='patrol' initialState='idle'><state name='idle' /><state name='recording' /></workflow>");
            List<string> states = new List<string>();
            EventManager.GetInstance().Register(this, new EventSubscriberAttribute("Workflow/StateChange", (s, topic, e) =>
            {
                EventManagerArgs args = (EventManagerArgs)e;
                // Events are filtered by workflow name because the event manager comes from
                // GetInstance, and other workflows may publish on the same topic.
                if ((string)args["workflow"] == "patrol")
                    states.Add((string)args["name"]);
            }));

            Workflow workflow = new Workflow(doc.DocumentElement);
            workflow.Start();
            workflow.SetState("recording");

            Assert.Equal(new[] { "idle", "recording" }, states);
        }
    }
}
