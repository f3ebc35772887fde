/*
 * Runs a BranoZoDevice over RecordingProvider, an in-memory CloudClientProvider that connects at
 * once and records every reported patch. The device is given a battery capability, two commands
 * and a configuration category before connecting. Connecting pulls the desired document and
 * applies its SystemBatteryV1 section to the capability. The device then reports battery values
 * and its capability list through UpdateProperties, which fills a blocking queue the test waits
 * on. One command is called through the function the device registered, the other through a
 * command event. After Disconnect, sending an event must throw.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Client.Capabilities;
using Ion.Cloud.Client.Capabilities.CommandEvent;
using Ion.Cloud.Client.Capabilities.CommandEvent.System.Media.Recording;
using Ion.Cloud.Client.Capabilities.Commands.System.Maintenance;
using Ion.Cloud.Client.Device;
using Events = Ion.Cloud.Client.Messages.Events;
using Xunit;

namespace Ion.Cloud.Client.Tests
{
    /// <summary>
    /// The device over a connection that records what goes to the cloud: desired sections reach
    /// the properties, reported sections and the supported capabilities go back, commands answer.
    /// </summary>
    public class BranoZoDeviceTests
    {
        [Fact]
        public async Task DeviceAppliesDesiredReportsPropertiesAndAnswersCommands()
        {
            var device = new BranoZoDevice { DeviceId = "test-device" };
            var battery = new SystemBatteryV1Capability();
            var desiredFrequencies = new List<int>();
            // Each desired value the device applies is recorded, so repeats show up as extra
            // entries.
            battery.Property.Desired.OnPropertyChanged += desired => desiredFrequencies.Add(desired.Frequency);
            // The device asks the capability to fill its reported section; 80 is what the test
            // expects to see in the patch.
            battery.Property.Reported.OnPropertyUpdateNeeded += reported => reported.BatteryLevel = 80;
            var identify = new IdentifyV1Command();
            // Success only when Duration is 7, so the response proves the payload reached the
            // handler intact.
            identify.OnCommandCalled += payload => new IdentifyV1Response { IsSuccess = payload.Duration == 7 };
            var sessions = new GetAllRecordingSessionsCommand();
            var sessionRequests = 0;
            // This command answers through command events rather than a registered function; the
            // counter shows delivery.
            sessions.OnRequestReceived = (request, token) =>
            {
                sessionRequests++;
                return Task.CompletedTask;
            };
            device.AddCapability(battery);
            device.AddCommand(identify);
            device.AddCommand(sessions);
            device.AddConfigCategoryId("system.v1");

            var connection = new RecordingProvider();
            // Desired sections are keyed by capability name; frequency 30 should reach the
            // battery's desired handler.
            connection.Desired["SystemBatteryV1"] = new JsonObject { ["frequency"] = 30 };
            await device.ConnectAsync(connection);

            Assert.Equal(CloudConnectionStatus.Connected, device.ConnectionStatus);
            // Connecting applied the desired section once.
            Assert.Equal(new[] { 30 }, desiredFrequencies);
            connection.RaiseDesiredChanged();
            // A second change signal with the same desired document, still at $version 1, must not
            // apply it again.
            Assert.Equal(new[] { 30 }, desiredFrequencies);

            // Reports are sent asynchronously, so the test blocks up to ten seconds for a patch
            // carrying this section.
            var reported = connection.WaitForReported("SystemBatteryV1");
            Assert.Equal(80, reported["SystemBatteryV1"]["batteryLevel"].GetValue<int>());
            // The capability list may ride in the same patch as the battery section or come in a
            // later one.
            var capabilities = reported["capabilities"] ?? connection.WaitForReported("capabilities")["capabilities"];
            Assert.Contains("system.battery.v1", capabilities["properties"].AsArray().Select(n => n.GetValue<string>()));
            Assert.Contains("system.maintenance.identify.v1", capabilities["commands"].AsArray().Select(n => n.GetValue<string>()));
            Assert.Equal(new[] { "system.v1" }, device.GetConfigurationCategoryIdList());

            // The device registered this function under the command's name; calling it directly
            // plays an incoming direct method, expected to return status 200.
            var result = connection.Funcs["system.maintenance.identify.v1"](new IdentifyV1CommandPayload { Duration = 7 });
            Assert.Equal(200, result.Status);
            Assert.True(((IdentifyV1Response)result.Result).IsSuccess);

            await connection.OnCommandEventReceived(new CommandEventMessage
            {
                CommandName = "system.media.recording.getAllRecordingSessions.v1",
                MessageId = "m1",
                Payload = new JsonObject()
            }, CancellationToken.None);
            // The handler ran once for the one event, matched by command name.
            Assert.Equal(1, sessionRequests);

            device.Disconnect();
            Assert.Equal(CloudConnectionStatus.Disconnected, device.ConnectionStatus);
            // A disconnected device refuses to send with DeviceNotConnectedException rather than
            // dropping the event.
            await Assert.ThrowsAsync<DeviceNotConnectedException>(() => device.SendEvent(new Events.SystemConnectionEstablishedV1()));
        }

        /// <summary>
        /// Stands for the hub connection: connecting succeeds at once and every reported patch is
        /// kept.
        /// </summary>
        private sealed class RecordingProvider : CloudClientProvider
        {
            /// <summary>
            /// Starts at $version 1, like a fresh twin.
            /// </summary>
            internal JsonObject Desired { get; } = new JsonObject { ["$version"] = 1 };

            /// <summary>
            /// Holds the callbacks the device registers, keyed by command name, so the test can
            /// call them.
            /// </summary>
            internal Dictionary<string, CloudFunc> Funcs { get; } = new Dictionary<string, CloudFunc>();

            /// <summary>
            /// Patches come from the device's own tasks; the blocking queue lets the test thread
            /// wait for them in order.
            /// </summary>
            private readonly BlockingCollection<JsonObject> m_Reported = new BlockingCollection<JsonObject>();

            /// <summary>
            /// Takes patches in arrival order and discards each one without the section. Take
            /// throws OperationCanceledException after ten seconds.
            /// </summary>
            internal JsonObject WaitForReported(string section)
            {
                using (var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10)))
                {
                    while (true)
                    {
                        var patch = m_Reported.Take(timeout.Token);
                        if (patch.ContainsKey(section))
                        {
                            return patch;
                        }
                    }
                }
            }

            internal void RaiseDesiredChanged() => OnDesiredPropertiesChanged();

            public override void Dispose()
            {
            }

            internal override Task Close(CancellationToken cancellationToken = default) => Task.CompletedTask;

            /// <summary>
            /// Connect marks the connection up and then signals desired changes, which leads the
            /// device to read the desired document.
            /// </summary>
            internal override Task Connect(CancellationToken cancellationToken = default)
            {
                ConnectionStatus = CloudConnectionStatus.Connected;
                OnConnectionStatusChanged(ConnectionStatus);
                OnDesiredPropertiesChanged();
                return Task.CompletedTask;
            }

            /// <summary>
            /// Dictionary.Add throws if a name is registered twice.
            /// </summary>
            internal override void RegisterFunc(string name, Type paramType, Type resultType, CloudFunc callback) => Funcs.Add(name, callback);

            internal override void UnregisterFunc(string name) => Funcs.Remove(name);

            internal override Task SendCommandEvent(CommandEventMessage commandEventMessage, CancellationToken token) => Task.CompletedTask;

            internal override Task SendEvent(Events.Event msg, CancellationToken cancellationToken = default) => Task.CompletedTask;

            internal override Task UpdateProperties(JsonObject updates)
            {
                m_Reported.Add(updates);
                return Task.CompletedTask;
            }

            /// <summary>
            /// A deep copy means the device cannot change the test's Desired object.
            /// </summary>
            internal override JsonObject GetDesiredProperties() => (JsonObject)Desired.DeepClone();

            internal override JsonObject GetReportedProperties() => new JsonObject();
        }
    }
}
