/*
 * Runs inside the agent started through AgentTests.RunAgent and checks that none of a burst of
 * docking events is lost. A custom metadata stream source is registered, and a background thread
 * fires fifteen docking detections at MetadataService. The test then counts how many the source's
 * OnMetadataData handler reports. The helper returns its outcome as text, so a blocked sender or a
 * short count shows up in the assertion's failure message.
 */
using System.Net;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Xunit;

namespace Ion.Services.Core.Tests
{
    /// <summary>
    /// MetadataService in the agent started with SystemServicesProvider, with one stream source
    /// that takes the custom (button, health, docking) messages.
    /// </summary>
    public class MetadataServiceTests
    {
        private static string DeliveredAfterMoreEventsThanTheQueueHolds()
        {
            MetadataService service = (MetadataService)ServiceManager.GetInstance().GetService("MetadataService");
            IMetadataStreamingSource source = service.RegisterStreamSource("MetadataServiceTests", MetadataProvider.Custom, "0", new IPEndPoint(IPAddress.Loopback, 9));
            int delivered = 0;
            // The handler runs on the streaming thread while this thread reads the count, so the
            // increment uses Interlocked.
            source.OnMetadataData += (id, timestamp, data) => Interlocked.Increment(ref delivered);

            // The queue holds ten messages; the streaming thread drains it about once a second.
            Thread sender = new Thread(() =>
            {
                for (int i = 0; i < 15; i++)
                {
                    EventManagerArgs docking = new EventManagerArgs("MetadataServiceTests");
                    docking["stationState"] = true;
                    service.OnBodyCamDockingDetection("MetadataServiceTests", "System/BodyCamDockingDetection", docking);
                }
            }) { IsBackground = true };
            sender.Start();
            // If the sender blocks on a full queue, this returns "sender blocked" after 20 s
            // instead of hanging the test.
            if (!sender.Join(20000))
            {
                return "sender blocked";
            }

            // Polls for up to 100 × 100 ms = 10 s, and stops early once all 15 events have
            // arrived.
            for (int i = 0; i < 100 && delivered < 15; i++)
            {
                Thread.Sleep(100);
            }
            // Unregistering ends the source so it does not stay behind in the agent after the
            // count is taken.
            service.UnregisterStreamSource("MetadataServiceTests");
            return delivered + " delivered";
        }

        [Fact]
        public void EventsBeyondTheQueueSizeAreAllDelivered()
        {
            string answer = null;
            AgentTests.RunAgent(new[] { "-console", AgentTests.FreePort().ToString() }, null,
                run => answer = run.Run(DeliveredAfterMoreEventsThanTheQueueHolds));
            Assert.Equal("15 delivered", answer);
        }
    }
}
