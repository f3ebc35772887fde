/*
 * Runs IotHubMqttClient against TestHub, which plays the hub on a broker that must already be
 * running. The first test sends a direct method on a POST topic and expects the answer on a
 * response topic with the same request id. It then sends a desired patch whose delta must reach
 * the handler and raise the desired version. The second test sends a reported patch and answers it
 * with a 204 carrying the new version, then sends a desired patch that skips a version and expects
 * a disconnect. TaskTimeoutExtensions bounds every wait to ten seconds.
 */
using System;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Ion.Cloud.Client.AzureIotHubMqttClient;
using Xunit;

namespace Ion.Cloud.Client.Tests
{
    /// <summary>
    /// The IoT hub client against mosquitto: MQTT over WebSocket and TLS with the device
    /// certificate, the hub side played by the test.
    /// </summary>
    public class IotHubMqttClientTests
    {
        [Fact]
        public async Task DirectMethodIsAnsweredAndDesiredPatchReachesHandler()
        {
            using (var hub = await TestHub.StartAsync())
            using (var client = new IotHubMqttClient(TestHub.Host, "test-device", hub.DeviceCertificate))
            {
                var desiredChanged = new TaskCompletionSource<JsonObject>();
                // The reply echoes the method name from the topic and the delay from the payload,
                // so both are shown to arrive.
                client.OnDirectMethodReceived = request =>
                {
                    var delay = request.Payload.AsJson()["delay"].GetValue<int>();
                    return request.Respond(200, Payload.FromJson(new JsonObject { ["method"] = request.MethodName, ["delay"] = delay }));
                };
                client.OnDesiredPropertiesChanged = delta =>
                {
                    desiredChanged.TrySetResult(delta);
                    return Task.CompletedTask;
                };

                await client.ConnectAsync();
                Assert.True(client.IsConnected);
                // Version 1 comes from TestHub's default twin, which the hub sends back when the
                // client asks for the twin on connecting.
                Assert.Equal(1, client.Desired["$version"].GetValue<int>());

                // The request id 42 must come back unchanged in the response topic, after the
                // status 200.
                await hub.PublishAsync("$iothub/methods/POST/system.maintenance.reboot.v1/?$rid=42", "{\"delay\":5}");
                var response = hub.WaitFor("$iothub/methods/res/");
                Assert.Equal("$iothub/methods/res/200/?$rid=42", response.Topic);
                Assert.Equal("{\"method\":\"system.maintenance.reboot.v1\",\"delay\":5}", TestHub.Text(response));

                // Version 2 is exactly one past the client's 1, so the patch is applied.
                await hub.PublishAsync("$iothub/twin/PATCH/properties/desired/?$version=2", "{\"SystemBatteryV1\":{\"frequency\":30},\"$version\":2}");
                var delta = await desiredChanged.Task.WithTimeout();
                Assert.Equal(30, delta["SystemBatteryV1"]["frequency"].GetValue<int>());
                Assert.Equal(2, client.Desired["$version"].GetValue<int>());

                await client.DisconnectAsync();
            }
        }

        [Fact]
        public async Task ReportedPatchTakesVersionFromHubAndVersionGapDisconnects()
        {
            using (var hub = await TestHub.StartAsync())
            using (var client = new IotHubMqttClient(TestHub.Host, "test-device", hub.DeviceCertificate))
            {
                var disconnected = new TaskCompletionSource<ConnectionStatus>();
                client.OnConnectionStatusChanged = status =>
                {
                    if (!status.IsConnected)
                    {
                        disconnected.TrySetResult(status);
                    }
                    return Task.CompletedTask;
                };
                await client.ConnectAsync();

                // Not awaited yet: the update completes only after the hub answers with the
                // matching request id.
                var update = client.UpdateReportedPropertiesAsync(new JsonObject { ["SystemBatteryV1"] = new JsonObject { ["level"] = 80 } });
                var patch = hub.WaitFor("$iothub/twin/PATCH/properties/reported/");
                Assert.Equal("{\"SystemBatteryV1\":{\"level\":80}}", TestHub.Text(patch));
                // The request id is everything after "$rid=" in the patch topic.
                var rid = patch.Topic.Substring(patch.Topic.IndexOf("$rid=", StringComparison.Ordinal) + 5);
                // A 204 with $version=7 should make the client take 7 as its reported version.
                await hub.PublishAsync($"$iothub/twin/res/204/?$rid={rid}&$version=7", "");
                await update.WithTimeout();
                Assert.Equal(7, client.Reported["$version"].GetValue<int>());
                Assert.Equal(80, client.Reported["SystemBatteryV1"]["level"].GetValue<int>());

                // Desired is at version 1, so a patch with version 3 shows a missed patch.
                await hub.PublishAsync("$iothub/twin/PATCH/properties/desired/?$version=3", "{\"SystemBatteryV1\":{\"frequency\":30},\"$version\":3}");
                // The handler completes this task on the first status that is not connected.
                await disconnected.Task.WithTimeout();
                Assert.False(client.IsConnected);
                // The patch that skipped a version was not applied, so desired stays at 1.
                Assert.Equal(1, client.Desired["$version"].GetValue<int>());
            }
        }
    }

    internal static class TaskTimeoutExtensions
    {
        /// <summary>
        /// Whichever finishes first among the task and a ten-second delay decides the assert. A
        /// finished task is then awaited, so its result is returned or its exception rethrown.
        /// </summary>
        internal static async Task<T> WithTimeout<T>(this Task<T> task)
        {
            Assert.True(await Task.WhenAny(task, Task.Delay(TimeSpan.FromSeconds(10))) == task, "Timed out.");
            return await task;
        }

        internal static async Task WithTimeout(this Task task)
        {
            Assert.True(await Task.WhenAny(task, Task.Delay(TimeSpan.FromSeconds(10))) == task, "Timed out.");
            await task;
        }
    }
}
