/*
 * Drives ConnectionManagerService by calling its network event handlers directly. It counts the
 * System/ConnectionChanged events the service raises through OnEventFired, and reads Connected and
 * ActiveInterface after each step.
 */
using System;
using Ion.Framework;
using Ion.Framework.Core;
using Xunit;

namespace Ion.Services.Core.Tests
{
    /// <summary>
    /// The gateway connection manager follows the network events of SystemService and of the
    /// interfaces.
    /// </summary>
    public class ConnectionManagerServiceTests
    {
        [Fact]
        public void NetworkEventsUpdateTheActiveInterfaceAndConnectionState()
        {
            ConnectionManagerService service = new ConnectionManagerService();
            int changes = 0;
            // Only ConnectionChanged topics are counted, so other events the service fires don't
            // affect the totals.
            service.OnEventFired += (sender, topic, e) => { if (topic == "System/ConnectionChanged") changes++; };

            EventManagerArgs link = new EventManagerArgs("test");
            link["id"] = 1;
            link["type"] = "ethernet";
            link["status"] = "connected";
            service.OnNetworkConnectionStatusChanged(this, "System/NetworkConnectionStatusChanged", link);
            Assert.True(service.Connected);

            EventManagerArgs active = new EventManagerArgs("test");
            active[EventArgsNames.ActiveInterface] = "networkinterface_1";
            service.OnNetworkActiveInterfaceChanged(this, "System/NetworkActiveInterfaceChanged", active);
            Assert.Equal("networkinterface_1", service.ActiveInterface);

            // The same state again is no change.
            service.OnNetworkConnectionStatusChanged(this, "System/NetworkConnectionStatusChanged", link);
            // The three calls so far add up to two ConnectionChanged events.
            Assert.Equal(2, changes);

            // The same args object is changed and sent again, so only the status differs from the
            // first call.
            link["status"] = "disconnected";
            service.OnNetworkConnectionStatusChanged(this, "System/NetworkConnectionStatusChanged", link);
            Assert.False(service.Connected);
            // Going to disconnected is a real change and adds the third event.
            Assert.Equal(3, changes);
        }
    }
}
