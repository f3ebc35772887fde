/*
 * Runs inside an agent domain started by AgentTests.RunAgent. It fires an event whose argument is
 * null, then a second event. It then polls the recorder's query output until the second event's
 * value shows up, and hands the outcome back out of the domain as a string.
 */
using System;
using System.IO;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Xunit;

namespace Ion.Services.Core.Tests
{
    /// <summary>
    /// EventRecorderService in the agent started with SystemServicesProvider, recording the topics
    /// of its default filter.
    /// </summary>
    public class EventRecorderServiceTests
    {
        private static string RecordedAfterAnArgumentWithoutValue()
        {
            EventRecorderService service = (EventRecorderService)ServiceManager.GetInstance().GetService("EventRecorderService");
            EventManagerArgs withoutValue = new EventManagerArgs("EventRecorderServiceTests");
            // The null-valued argument is the case under test; recording it must not stop the next
            // event from being recorded.
            withoutValue["reason"] = null;
            EventManager.GetInstance().Fire("EventRecorderServiceTests", "System/GlobalStateChanged", withoutValue);
            EventManagerArgs next = new EventManagerArgs("EventRecorderServiceTests");
            next["reason"] = "next";
            EventManager.GetInstance().Fire("EventRecorderServiceTests", "System/ResourcesChanged", next);

            string recorded = string.Empty;
            // Polls up to 100 times at 100 ms each, about 10 seconds, because the record may
            // appear only after Fire returns.
            for (int i = 0; i < 100 && !recorded.Contains("next"); i++)
            {
                Thread.Sleep(100);
                string file = service.Query("/event[@topic='System/ResourcesChanged']");
                recorded = File.ReadAllText(file);
                // Each query's file is deleted once read, so none stay behind.
                File.Delete(file);
            }
            return recorded.Contains("next") ? "recorded" : "not recorded";
        }

        [Fact]
        public void EventAfterAnArgumentWithoutValueIsRecorded()
        {
            string answer = null;
            AgentTests.RunAgent(new[] { "-console", AgentTests.FreePort().ToString() }, null,
                run => answer = run.Run(RecordedAfterAnArgumentWithoutValue));
            Assert.Equal("recorded", answer);
        }
    }
}
