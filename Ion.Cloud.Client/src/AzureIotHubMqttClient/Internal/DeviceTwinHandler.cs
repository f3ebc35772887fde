using Ion.Cloud.Client.AzureIotHubMqttClient;
using Microsoft.Extensions.Logging;
using MQTTnet;
using MQTTnet.Client;
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Ion.Cloud.Client.AzureIotHubMqttClient.Internal
{
    /// <summary>
    /// Handles device twin operations for Azure IoT Hub connections.
    /// Manages retrieval and updates of device twins, as well as handling device twin messages.
    /// </summary>
    internal class DeviceTwinHandler
    {
        private const string DESIRED_PROPERTY = "desired";
        private const string REPORTED_PROPERTY = "reported";
        private const string VERSION_PROPERTY = "$version";

        private static readonly ILogger s_Logger = LoggerProvider.GetInstance().LoggerFactory.CreateLogger<DeviceTwinHandler>();
        private static readonly TimeSpan s_DefaultTwinResponseOperationTimeout = TimeSpan.FromSeconds(10);
        /// <summary>
        /// Matches topics such as $iothub/twin/res/204/?$rid=abc&amp;$version=7; the version part
        /// is optional and appears only on some responses.
        /// </summary>
        private static readonly Regex s_TwinResponseTopicRegex = new(@"\$iothub/twin/res/(?<statusCode>\d+)/\?\$rid=(?<requestId>[^&]+)(?:&\$version=(?<version>\d+))?", RegexOptions.Compiled);

        private readonly MqttConnectionManager m_ConnectionManager;
        /// <summary>
        /// Only one twin request can be open at a time; a non-null value marks a request as in
        /// flight.
        /// </summary>
        private TaskCompletionSource<TwinResponse> m_PendingTwinRequest;
        private JsonObject m_Desired;
        private JsonObject m_Reported;
        private readonly object m_PendingRequestLock = new();
        private readonly object m_TwinStateLock = new();
        private string m_CurrentRequestId;

        /// <summary>
        /// Gets or sets the timeout for twin response operations (GET requests and reported property updates).
        /// Defaults to 10 seconds. Use this to configure how long the client waits for twin response messages.
        /// </summary>
        internal TimeSpan TwinResponseOperationTimeout { get; set; } = s_DefaultTwinResponseOperationTimeout;

        /// <summary>
        /// Initializes a new instance of the DeviceTwinHandler class.
        /// </summary>
        /// <param name="connectionManager">The MQTT connection manager for handling communications.</param>
        /// <exception cref="ArgumentNullException">Thrown when connectionManager is null.</exception>
        internal DeviceTwinHandler(MqttConnectionManager connectionManager)
        {
            m_ConnectionManager = connectionManager ?? throw new ArgumentNullException(nameof(connectionManager));

            // Initialize default twin
            lock (m_TwinStateLock)
            {
                // Version 0 lets the first pushed patch, version 1, pass the check that versions
                // arrive one at a time.
                m_Desired = new JsonObject
                {
                    [VERSION_PROPERTY] = 0 // Initialize with version 0
                };

                m_Reported = new JsonObject
                {
                    [VERSION_PROPERTY] = 0 // Initialize with version 0
                };
            }
        }

        /// <summary>
        /// Gets a thread-safe copy of the desired properties of the device twin.
        /// </summary>
        internal JsonObject Desired
        {
            get
            {
                lock (m_TwinStateLock)
                {
                    // Callers get a deep copy, so editing it never changes the cached twin and
                    // needs no lock.
                    return m_Desired.DeepClone().AsObject();
                }
            }
        }

        /// <summary>
        /// Gets a thread-safe copy of the reported properties of the device twin.
        /// </summary>
        internal JsonObject Reported
        {
            get
            {
                lock (m_TwinStateLock)
                {
                    return m_Reported.DeepClone().AsObject();
                }
            }
        }

        /// <summary>
        /// Gets or sets the callback function invoked when desired properties change on the device twin.
        /// This callback receives a JsonObject containing only the properties that have changed.
        /// Properties queried will return null if they were removed by the cloud.
        /// </summary>
        internal Func<JsonObject, Task> OnDesiredPropertiesChanged { get; set; }

        /// <summary>
        /// Handles disconnection from the MQTT broker by cancelling any pending twin operations.
        /// </summary>
        internal void HandleDisconnected()
        {
            TaskCompletionSource<TwinResponse> pendingRequest = null;
            lock (m_PendingRequestLock)
            {
                // The request is read under the lock but failed outside it; TrySetException makes
                // a race with a real reply harmless.
                pendingRequest = m_PendingTwinRequest;
            }

            if (pendingRequest != null)
            {
                s_Logger.LogInformation("Cancelling twin operation due to MQTT disconnect");
                pendingRequest.TrySetException(new OperationCanceledException("MQTT disconnected during twin operation"));
            }
        }

        /// <summary>
        /// Handles device twin messages that are prefixed with $iothub/twin/. This includes twin responses and error messages.
        /// </summary>
        /// <param name="topic">The MQTT topic on which the message was received.</param>
        /// <param name="payload">The message payload.</param>
        internal void HandleTwinMessageAsync(string topic, ReadOnlyMemory<byte> payload)
        {
            try
            {
                // Only the start of the topic is checked, because the broker adds the version to
                // the end.
                if (topic.StartsWith("$iothub/twin/PATCH/properties/desired"))
                {
                    HandleDesiredProperties(payload);
                }
                else if (topic.StartsWith("$iothub/twin/res/"))
                {
                    HandleTwinResponse(topic, payload);
                }
                else
                {
                    s_Logger.LogWarning("Unrecognized twin topic: {Topic}", topic);
                }
            }
            catch (Exception ex)
            {
                s_Logger.LogError(ex, "Error while processing a twin message: {Topic}", topic);
            }
        }

        /// <summary>
        /// Updates the reported properties of the device twin. Reported properties are a set of properties
        /// that the device sends to the cloud to report its state or the effects it has made from applying desired properties.
        /// </summary>
        /// <param name="properties">The properties to update as a JSON object.</param>
        /// <param name="cancellationToken">A <see cref="CancellationToken"/> to observe while waiting for the async operation to complete.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        /// <exception cref="ArgumentNullException">Thrown when properties is null.</exception>
        /// <exception cref="InvalidOperationException">Thrown when another twin operation is already in progress or when the MQTT client is not connected.</exception>
        /// <exception cref="OperationCanceledException">Thrown when the operation is cancelled via the cancellationToken.</exception>
        internal async Task UpdateReportedPropertiesAsync(JsonObject properties, CancellationToken cancellationToken = default)
        {
            if (properties == null)
            {
                throw new ArgumentNullException(nameof(properties));
            }

            // The same properties object is used for both the payload and the local merge after
            // success, so callers should not change it while the update is in progress.
            await ExecuteTwinOperationAsync(
                requestId => new MqttApplicationMessageBuilder()
                    .WithTopic($"$iothub/twin/PATCH/properties/reported/?$rid={requestId}")
                    .WithPayload(properties.ToJsonString())
                    .WithQualityOfServiceLevel(MQTTnet.Protocol.MqttQualityOfServiceLevel.AtLeastOnce)
                    .Build(),
                response => ProcessUpdateReportedPropertiesResponse(response, properties),
                cancellationToken);
        }

        /// <summary>
        /// Requests the device twin from the IoT Hub. This operation retrieves the complete device twin,
        /// which includes desired properties (set by the cloud) and reported properties (set by the device).
        /// </summary>
        /// <param name="cancellationToken">A <see cref="CancellationToken"/> to observe while waiting for the async operation to complete.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        /// <exception cref="InvalidOperationException">Thrown when another twin operation is already in progress or when the MQTT client is not connected.</exception>
        /// <exception cref="FormatException">Thrown when the response payload is not a valid JSON.</exception>
        /// <exception cref="OperationCanceledException">Thrown when the operation is cancelled via the cancellationToken.</exception>
        internal async Task RequestDeviceTwinAsync(CancellationToken cancellationToken = default)
        {
            await ExecuteTwinOperationAsync(
                requestId => new MqttApplicationMessageBuilder()
                    .WithTopic($"$iothub/twin/GET/?$rid={requestId}")
                    .WithQualityOfServiceLevel(MQTTnet.Protocol.MqttQualityOfServiceLevel.AtLeastOnce)
                    .Build(),
                response => ProcessRequestDeviceTwinResponse(response),
                cancellationToken);
        }

        /// <summary>
        /// Subscribes to all necessary twin-related MQTT topics.
        /// </summary>
        internal async Task SetupSubscriptionsAsync()
        {
            // Both subscriptions must be active before any twin request, or the reply on twin/res
            // is never delivered.
            await m_ConnectionManager.SubscribeAsync(
                "$iothub/twin/PATCH/properties/desired/#",
                MQTTnet.Protocol.MqttQualityOfServiceLevel.AtLeastOnce,
                default
            );

            await m_ConnectionManager.SubscribeAsync(
                "$iothub/twin/res/#",
                MQTTnet.Protocol.MqttQualityOfServiceLevel.AtLeastOnce,
                default
            );
        }

        private async Task NotifyDesiredPropertiesChangedAsync(JsonObject desiredPropertiesDelta)
        {
            try
            {
                if (OnDesiredPropertiesChanged != null)
                {
                    // The callback runs on the thread pool so a slow handler cannot hold up the
                    // MQTT receive path.
                    await Task.Run(() => OnDesiredPropertiesChanged(desiredPropertiesDelta)).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                s_Logger.LogError(ex, "Error while notifying desired properties change");
            }
        }

        /// <summary>
        /// Gets the pending twin response with timeout and cancellation support.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token to use.</param>
        /// <returns>The twin response.</returns>
        private Task<TwinResponse> GetTwinResponseAsync(CancellationToken cancellationToken)
        {
            // The wait watches the shared request field, so it must only be called while this
            // operation owns that request.
            return TimeoutHelper.ExecuteWithTimeoutAsync(
                async (token) => await m_PendingTwinRequest.Task,
                TwinResponseOperationTimeout,
                cancellationToken,
                nameof(GetTwinResponseAsync));
        }

        /// <summary>
        /// Executes a twin operation that sends a request and waits for a response.
        /// </summary>
        /// <param name="messageBuilder">Function to build the request message given a request ID.</param>
        /// <param name="responseProcessor">Function to process the received response.</param>
        /// <param name="cancellationToken">The cancellation token to use.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        private async Task ExecuteTwinOperationAsync(
            Func<string, MqttApplicationMessage> messageBuilder,
            Action<TwinResponse> responseProcessor,
            CancellationToken cancellationToken = default)
        {
            // This check happens before the request slot is taken, so a disconnected client never
            // leaves a pending request behind.
            if (!m_ConnectionManager.IsConnected)
            {
                throw new InvalidOperationException("Cannot execute twin operation: MQTT client is not connected.");
            }

            // Set up request tracking
            lock (m_PendingRequestLock)
            {
                if (m_PendingTwinRequest != null)
                {
                    throw new InvalidOperationException("A device twin request is already in progress. Only one request can be active at a time.");
                }
                // Continuations run asynchronously, so completing the request under
                // m_PendingRequestLock does not run the waiting code while that lock is held.
                m_PendingTwinRequest = new TaskCompletionSource<TwinResponse>(TaskCreationOptions.RunContinuationsAsynchronously);
                m_CurrentRequestId = Guid.NewGuid().ToString();
            }

            try
            {
                // Build and send message
                var message = messageBuilder(m_CurrentRequestId);
                // If publishing or waiting throws, the finally block still frees the slot so the
                // next operation can start.
                await m_ConnectionManager.PublishAsync(message, cancellationToken);

                // Wait for response
                var twinResponse = await GetTwinResponseAsync(cancellationToken);

                // Process response
                responseProcessor(twinResponse);
            }
            finally
            {
                // Clean up
                lock (m_PendingRequestLock)
                {
                    m_PendingTwinRequest = null;
                    m_CurrentRequestId = null;
                }
            }
        }

        /// <summary>
        /// Handles a message containing desired properties that were updated by the cloud.
        /// </summary>
        private void HandleDesiredProperties(ReadOnlyMemory<byte> payload)
        {
            try
            {
                s_Logger.LogDebug("Received desired properties update");

                // A payload whose JSON is not an object throws here and is caught below, so no
                // update is applied.
                var delta = System.Text.Json.Nodes.JsonNode.Parse(payload.Span).AsObject();
                // The version must be present to order patches; without it the patch is thrown
                // away.
                if (delta?[VERSION_PROPERTY] == null)
                {
                    s_Logger.LogError("Received desired properties update without version property");
                    return;
                }

                // The delta still contains $version, so ApplyDelta also moves the cached desired
                // version forward.
                var newVersion = delta[VERSION_PROPERTY].GetValue<int>();
                lock (m_TwinStateLock)
                {
                    var currentVersion = m_Desired[VERSION_PROPERTY].GetValue<int>();

                    // Validate version
                    if (newVersion <= currentVersion)
                    {
                        s_Logger.LogInformation("Ignoring desired properties update with version {NewVersion} as it's not newer than current version {CurrentVersion}", newVersion, currentVersion);
                        return;
                    }

                    // A gap means a patch was missed, so the cache can no longer be trusted. The
                    // client disconnects, and the call is not awaited.
                    if (newVersion != currentVersion + 1)
                    {
                        s_Logger.LogError("Version mismatch in desired properties update: current version is {CurrentVersion}, received version is {NewVersion}",
                            currentVersion,
                            newVersion);
                        m_ConnectionManager.DisconnectAsync(MqttClientDisconnectOptionsReason.UnspecifiedError);
                        return;
                    }

                    // Apply update
                    DeviceTwinHelper.ApplyDelta(m_Desired, delta);
                }

                // Notify subscribers
                _ = NotifyDesiredPropertiesChangedAsync(delta);
            }
            catch (Exception ex)
            {
                s_Logger.LogError(ex, "Error processing desired properties");
            }
        }

        /// <summary>
        /// Handles a response message containing device twin.
        /// </summary>
        private void HandleTwinResponse(string topic, ReadOnlyMemory<byte> payload)
        {
            var match = s_TwinResponseTopicRegex.Match(topic);
            if (!match.Success)
            {
                s_Logger.LogDebug("Invalid twin response format for topic: {Topic}", topic);
                return;
            }

            var responseRequestId = match.Groups["requestId"].Value;
            // The regex only captures digits, so this parse fails only when the value is too large
            // for an int.
            var statusCode = int.Parse(match.Groups["statusCode"].Value);

            // Extract version from topic, if present
            int? version = null;
            if (match.Groups["version"].Success && int.TryParse(match.Groups["version"].Value, out var ver))
            {
                version = ver;
            }

            try
            {
                lock (m_PendingRequestLock)
                {
                    if (m_PendingTwinRequest == null)
                    {
                        s_Logger.LogDebug("No pending twin request for topic: {Topic}", topic);
                        return;
                    }

                    // A reply for another request fails the current one instead of being ignored.
                    if (responseRequestId != m_CurrentRequestId)
                    {
                        m_PendingTwinRequest.TrySetException(new InvalidOperationException("Request ID mismatch. Expected: " + m_CurrentRequestId + ", Received: " + responseRequestId));
                        return;
                    }

                    // Create the response
                    var response = new TwinResponse
                    {
                        StatusCode = statusCode,
                        Payload = payload,
                        Version = version
                    };
                    m_PendingTwinRequest.TrySetResult(response);
                }
            }
            catch (Exception ex)
            {
                s_Logger.LogError(ex, "Error processing twin response: {Topic}", topic);
                lock (m_PendingRequestLock)
                {
                    m_PendingTwinRequest?.TrySetException(ex);
                }
            }
        }

        private void ProcessRequestDeviceTwinResponse(TwinResponse response)
        {
            if (response.StatusCode != 200)
            {
                if (response.StatusCode == 429)
                {
                    throw new InvalidOperationException($"Twin request throttled (Too Many Requests). Status code: {response.StatusCode}");
                }

                if (response.StatusCode >= 500 && response.StatusCode < 600)
                {
                    throw new InvalidOperationException($"IoT Hub server error. Status code: {response.StatusCode}");
                }

                throw new InvalidOperationException($"Twin request failed with status code {response.StatusCode}");
            }

            try
            {
                // Parse the response
                var twinData = JsonNode.Parse(response.Payload.Span);
                lock (m_TwinStateLock)
                {
                    // Update the twin state
                    m_Desired = twinData[DESIRED_PROPERTY].AsObject();
                    m_Reported = twinData[REPORTED_PROPERTY].AsObject();
                }
            }
            catch (Exception ex)
            {
                throw new FormatException($"Failed to parse twin response JSON: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// IoT Hub answers a successful reported-properties patch with 204 and the new version in
        /// the topic.
        /// </summary>
        private void ProcessUpdateReportedPropertiesResponse(TwinResponse response, JsonObject updatedProperties)
        {
            // Update twin in memory if successful
            if (response.StatusCode == 204)
            {
                if (!response.Version.HasValue)
                {
                    throw new InvalidOperationException("Reported properties update succeeded but no version was returned from IoT Hub");
                }

                // Update the reported properties
                lock (m_TwinStateLock)
                {
                    // The locally sent patch is merged rather than fetched again, and the version
                    // from the hub then overwrites the cached version.
                    DeviceTwinHelper.ApplyDelta(m_Reported, updatedProperties);
                    m_Reported[VERSION_PROPERTY] = response.Version.Value;
                }
            }
            else
            {
                if (response.StatusCode == 429)
                {
                    throw new InvalidOperationException($"Reported properties update throttled (Too Many Requests). Status code: {response.StatusCode}");
                }

                if (response.StatusCode >= 500 && response.StatusCode < 600)
                {
                    throw new InvalidOperationException($"IoT Hub server error during reported properties update. Status code: {response.StatusCode}");
                }

                throw new InvalidOperationException($"Reported properties update failed with status code {response.StatusCode}");
            }
        }

        private class TwinResponse
        {
            public int StatusCode { get; set; }
            public ReadOnlyMemory<byte> Payload { get; set; }
            public int? Version { get; set; }
        }
    }
}
