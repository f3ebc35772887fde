/*
 * Connects a device to its IoT hub and adapts the hub's MQTT client to the CloudClientProvider
 * base class. Connect first asks the provisioning service for the device's assigned hub, then
 * opens the MQTT connection with the client certificate and wires four callbacks. Incoming
 * messages with a "command-name" property become command events. Direct method calls are routed by
 * name through a lock-guarded handler table that RegisterFunc fills. Desired-property and
 * connection-status changes are passed on to base-class notifications. The send and property
 * methods dereference the device client created in Connect, so Connect must run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Client.AzureIotHubMqttClient;
using Ion.Cloud.Client.Capabilities.CommandEvent;
using Ion.Cloud.Client.Messages.Events;
using Microsoft.Extensions.Logging;
using MQTTnet.Adapter;
using Message = Ion.Cloud.Client.AzureIotHubMqttClient.Message;

namespace Ion.Cloud.Client;

internal class AzureCloudClientProvider : CloudClientProvider
{
    /// <summary>
    /// Guards m_MethodHandlers. Registration and removal run on callers' threads, while lookups run
    /// inside the client's direct method callback.
    /// </summary>
    private readonly object m_MethodHandlersLock = new();
    /// <summary>
    /// Maps a direct method name to a wrapper that deserializes the request, runs the registered
    /// CloudFunc and sends the response.
    /// </summary>
    private readonly Dictionary<string, Func<DirectMethodRequest, Task>> m_MethodHandlers = new();
    /// <summary>
    /// Although declared nullable, it is dereferenced with ! throughout the connect path, so it
    /// must be non-null before Connect is called.
    /// </summary>
    private readonly AzureCloudClientOptions? m_Options;
    private readonly ICloudSerializer m_Serializer;
    /// <summary>
    /// Null until ConnectDeviceAsync creates it, and null again after Dispose.
    /// </summary>
    private IotHubMqttClient? m_DeviceClient;
    private readonly ILogger m_Logger;

    public AzureCloudClientProvider(AzureCloudClientOptions? options, ICloudSerializer serializer)
    {
        m_Logger = LoggerProvider.GetInstance().LoggerFactory.CreateLogger("AzureCloudClientProvider");

        m_Options = options;
        m_Serializer = serializer;
    }

    public AzureCloudClientProvider(AzureCloudClientOptions? options)
        : this(options, new DefaultCloudSerializer())
    {
    }

    /// <summary>
    /// Close only disconnects. The client instance stays assigned, and only Dispose releases it.
    /// </summary>
    internal override async Task Close(CancellationToken cancellationToken = default)
    {
        if (m_DeviceClient is not null)
            await m_DeviceClient.DisconnectAsync(cancellationToken);
    }

    public override void Dispose()
    {
        m_DeviceClient?.Dispose();
        m_DeviceClient = null;
    }

    internal override async Task Connect(CancellationToken cancellationToken = default)
    {
        var (assignedHub, deviceId) = await GetProvisioningInfoAsync(cancellationToken);

        await ConnectDeviceAsync(assignedHub, deviceId, cancellationToken);

        // The initial desired properties are pushed through the same handler used for later
        // changes, so the base class sees the current state without waiting for a change.
        // m_DeviceClient is set here because ConnectDeviceAsync assigns it before connecting.
        await OnDesiredPropertyUpdate(m_DeviceClient.Desired);

        m_Logger.LogDebug("Connected");
    }

    /// <summary>
    /// Looks up an existing registration first and runs full provisioning only if that lookup does
    /// not yield an assigned hub. The second tuple element carries the device id returned by the
    /// service.
    /// </summary>
    private async Task<(string? assignedHub, string registrationId)> GetProvisioningInfoAsync(
        CancellationToken cancellationToken)
    {
        var options = m_Options!;
        var provOptions = options.ProvisioningOptions;
        var registrationClient = new AzureDpsRegistrationClient();
        try
        {
            // If the lookup throws, the filter below swallows it unless the caller's own token was
            // cancelled. An HttpClient timeout, for example, surfaces as a cancellation with the
            // caller's token still uncancelled, so it is treated the same as "not assigned".
            var lookupResult = await registrationClient.LookupDeviceRegistrationAsync(
                provOptions.GlobalDeviceEndpoint,
                provOptions.IdScope,
                options.ClientCertificate,
                options.DeviceId,
                cancellationToken);
            // Only the Assigned status is accepted. A null result, an error result (Status stays
            // at its Failed default) or any other status falls through to provisioning.
            if (lookupResult?.Status == AzureDpsRegistrationClient.ProvisioningRegistrationStatusType.Assigned)
            {
                m_Logger.LogDebug("RegistrationState => Assigned");
                return (lookupResult.AssignedHub, lookupResult.DeviceId);
            }
        }
        catch (Exception ex) when (ex is not OperationCanceledException || !cancellationToken.IsCancellationRequested)
        {
            // ignored
        }

        m_Logger.LogDebug("RegistrationState => Unassigned, Provisioning");

        AzureDpsRegistrationClient.RegistrationStatusResult registrationResult;
        try
        {
            registrationResult = await registrationClient.ProvisionDeviceAsync(
                provOptions.GlobalDeviceEndpoint,
                provOptions.IdScope,
                options.ClientCertificate,
                options.DeviceId,
                cancellationToken);
        }
        catch (Exception ex) when (ex is not OperationCanceledException || !cancellationToken.IsCancellationRequested)
        {
            // On a provisioning failure, ConnectivityTester is run against the same HTTPS endpoint
            // and certificate. Then the original exception is rethrown unchanged.
            await ConnectivityTester.TestConnectionAsync(
                $"{Uri.UriSchemeHttps}://{provOptions.GlobalDeviceEndpoint}",
                new X509CertificateCollection { options.ClientCertificate },
                10);
            throw;
        }

        // Success needs both the Assigned status and a non-empty hub name. An Assigned result
        // without a hub falls through to the InvalidOperationException below.
        if (registrationResult?.Status == AzureDpsRegistrationClient.ProvisioningRegistrationStatusType.Assigned &&
            !String.IsNullOrEmpty(registrationResult.AssignedHub))
        {
            m_Logger.LogDebug("Provisioning OK");
            return (registrationResult.AssignedHub, registrationResult.DeviceId);
        }

        // Disabled becomes UnauthorizedAccessException, the same type ConnectDeviceAsync uses for
        // a refused hub login. Every other outcome, including Failed or a null result, becomes
        // InvalidOperationException carrying the status, error code and error message.
        if (registrationResult?.Status == AzureDpsRegistrationClient.ProvisioningRegistrationStatusType.Disabled)
        {
            throw new UnauthorizedAccessException(
                $"Device provisioning failed: {registrationResult.Status}.");
        }
        else
        {
            throw new InvalidOperationException(
                $"Device provisioning failed: {registrationResult?.Status}, {registrationResult?.ErrorCode}, {registrationResult?.ErrorMessage}");
        }
    }

    private async Task ConnectDeviceAsync(string? assignedHub, string deviceId, CancellationToken cancellationToken)
    {
        m_Logger.LogDebug("Connecting");
        // The client is assigned before ConnectAsync, so the callbacks and Connect's later read of
        // Desired use this instance. If connecting throws, it stays assigned for Dispose to
        // release.
        m_DeviceClient = new IotHubMqttClient(assignedHub!, deviceId, m_Options!.ClientCertificate!)
        {
            OnMessageReceived = OnMessageReceived,
            OnDirectMethodReceived = OnDirectMethodReceived,
            OnDesiredPropertiesChanged = OnDesiredPropertyUpdate,
            OnConnectionStatusChanged = OnConnectionStatusChanged,
        };

        try
        {
            await m_DeviceClient.ConnectAsync(cancellationToken);
        }
        catch (MqttConnectingFailedException ex)
        {
            // The NotAuthorized result code (0x87) is turned into an access error; every other connect
            // refusal is rethrown unchanged.
            if (ex.ResultCode == MQTTnet.Client.MqttClientConnectResultCode.NotAuthorized)
            {
                throw new UnauthorizedAccessException("Iot hub Unauthorized access.", ex);
            }

            throw;
        }
        catch (Exception ex) when (ex is not OperationCanceledException || !cancellationToken.IsCancellationRequested)
        {
            // This path handles any failure other than an MQTT connect refusal (caught above) or a
            // caller-requested cancellation. It runs the connectivity test against the hub's wss
            // address, then rethrows the original exception.
            await ConnectivityTester.TestConnectionAsync(
                $"wss://{assignedHub}",
                new X509CertificateCollection { m_Options.ClientCertificate },
                10);
            throw;
        }
    }

    /// <summary>
    /// Only messages with both a MessageId and a "command-name" property are dispatched. The
    /// handler is started without being awaited, so the receive callback returns at once.
    /// </summary>
    private Task OnMessageReceived(Message message)
    {
        if (message.MessageId is not null && message.Properties.TryGetValue("command-name", out var command))
        {
            // The discarded task cannot fault unobserved, because HandleCommandEvent catches and
            // logs every exception itself.
            var _ = HandleCommandEvent(command, message);
        }
        else
        {
            m_Logger.LogInformation("Unexpected Message Received " + message.MessageId);
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Translates the hub message into a CommandEventMessage. A missing creation time is replaced
    /// by the current UTC time. The payload is read as JSON.
    /// </summary>
    private async Task HandleCommandEvent(string commandName, Message message)
    {
        try
        {
            var commandMessage = new CommandEventMessage
            {
                CommandName = commandName,
                MessageId = message.MessageId,
                CorrelationId = message.CorrelationId,
                DateTimeCreatedUtc = message.CreationTimeUtc ?? DateTime.UtcNow,
                Payload = message.Payload.AsJson()
            };

            // CancellationToken.None is passed because no caller token exists on this receive
            // path.
            await OnCommandEventReceived(commandMessage, CancellationToken.None);
        }
        catch (Exception ex)
        {
            m_Logger.LogError($"Error handling command message {commandName}: {ex.Message}");
        }
    }

    /// <summary>
    /// Produces the same shape OnMessageReceived accepts: the command name travels in the
    /// "command-name" property, and the payload is sent as UTF-8 JSON.
    /// </summary>
    internal override async Task SendCommandEvent(CommandEventMessage commandEventMessage, CancellationToken token)
    {
        var azmsg = new Message
        {
            ContentEncoding = "utf-8",
            ContentType = "application/json",
            MessageSchema = "DeviceMessage",
            MessageId = commandEventMessage.MessageId,
            CorrelationId = commandEventMessage.CorrelationId,
            CreationTimeUtc = commandEventMessage.DateTimeCreatedUtc,
            Payload = Payload.FromJson(commandEventMessage.Payload)
        };
        azmsg.Properties.Add("command-name", commandEventMessage.CommandName);
        await m_DeviceClient!.SendEventAsync(azmsg, token);
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException if the name is already registered, so a name must be
    /// unregistered before it can be registered again.
    /// </summary>
    internal override void RegisterFunc(string name, Type paramType, Type resultType, CloudFunc callback)
    {
        Func<DirectMethodRequest, Task> cb = async request =>
        {
            await ProcessDirectMethodRequestAsync(request, paramType, resultType, callback);
        };
        lock (m_MethodHandlersLock)
        {
            m_MethodHandlers.Add(name, cb);
        }
    }

    /// <summary>
    /// Removing a name that is not registered does nothing.
    /// </summary>
    internal override void UnregisterFunc(string name)
    {
        lock (m_MethodHandlersLock)
        {
            m_MethodHandlers.Remove(name);
        }
    }

    /// <summary>
    /// The whole event is serialized as the payload. Only EventCloud instances get the "CloudEvent"
    /// schema and their Id as the message id; other events leave both unset. Every event gets the
    /// "message-type" property set to "Event".
    /// </summary>
    internal override async Task SendEvent(Event msg, CancellationToken cancellationToken = default)
    {
        var message = new Message
        {
            ContentEncoding = "utf-8",
            ContentType = "application/json",
            Payload = Payload.FromJson(m_Serializer.SerializeObject(msg))
        };

        if (msg is EventCloud cloudEventMessage)
        {
            message.MessageSchema = "CloudEvent";
            message.MessageId = cloudEventMessage.Id;
        }
        
        message.Properties.Add("message-type", "Event");
        message.CreationTimeUtc = msg.DateTimeCreatedUtc;
        
        await m_DeviceClient!.SendEventAsync(message, cancellationToken);
    }

    internal override Task UpdateProperties(JsonObject updates)
    {
        return m_DeviceClient!.UpdateReportedPropertiesAsync(updates);
    }

    /// <summary>
    /// Reads from the device client, so it is valid only after Connect.
    /// </summary>
    internal override JsonObject GetDesiredProperties()
    {
        return m_DeviceClient!.Desired;
    }

    internal override JsonObject GetReportedProperties()
    {
        return m_DeviceClient!.Reported;
    }

    /// <summary>
    /// Chooses the callback argument from paramType: null passes null, byte[] passes the raw
    /// payload bytes, and any other type is deserialized from the payload's JSON.
    /// </summary>
    private CloudFuncResult ExecCloudFunc(DirectMethodRequest methodRequest, Type? paramType, CloudFunc callback)
    {
        CloudFuncResult r;
        if (paramType == null)
            r = callback(null);
        else if (paramType == typeof(byte[]))
            r = callback(methodRequest.Payload.Data);
        else
            r = callback(m_Serializer.DeserializeObject(methodRequest.Payload.AsJson(), paramType));
        return r;
    }

    /// <summary>
    /// A 200 status sends the result as the response body. The result is sent empty, as raw bytes,
    /// or as JSON, chosen by resultType. Any other status sends the callback's result serialized by
    /// its runtime type, or an empty body when the result is null.
    /// </summary>
    private async Task ProcessDirectMethodRequestAsync(DirectMethodRequest request, Type? paramType, Type? resultType,
        CloudFunc callback)
    {
        var result = ExecCloudFunc(request, paramType, callback);

        Payload responsePayload;

        if (result.Status == 200)
        {
            if (resultType == null)
            {
                responsePayload = Payload.Empty();
            }
            else if (resultType == typeof(byte[]))
            {
                responsePayload = Payload.FromBinary(result.Result as byte[]);
            }
            else
            {
                responsePayload = Payload.FromJson(m_Serializer.SerializeObject(result.Result, resultType));
                using var memoryStream = new MemoryStream();
                // The inner using block disposes the GZipStream before ToArray is called, which
                // flushes the final compressed block into memoryStream.
                using (var gzipStream = new GZipStream(memoryStream, CompressionLevel.Optimal))
                {
                    await gzipStream.WriteAsync(
                        responsePayload.Data.Array!,
                        0,
                        responsePayload.Data.Count);
                }

                // IoThub quirk, it will ignore this parameter if it's not base64 encoded in a string. So we get creative
                var base64 = "\"" + Convert.ToBase64String(memoryStream.ToArray()) + "\"";
                var binary = Encoding.UTF8.GetBytes(base64);
                // The quoted base64 form replaces the JSON only when it is strictly shorter. For
                // example, 3000 bytes of JSON that gzip to 600 bytes become 800 base64 characters
                // plus 2 quotes, 802 bytes in all, so the compressed form is used. A 20-byte JSON
                // that gzips to 40 bytes becomes 58 bytes, so the plain JSON is kept.
                if (binary.Length < responsePayload.Data.Count)
                {
                    responsePayload = Payload.FromBinary(binary);
                }
            }
        }
        else
        {
            if (result.Result == null)
            {
                responsePayload = Payload.Empty();
            }
            else
            {
                // The runtime type is used here because resultType describes only the success
                // result.
                responsePayload = Payload.FromJson(m_Serializer.SerializeObject(result.Result, result.Result.GetType()));
            }
        }

        await request.Respond(result.Status, responsePayload);
    }

    /// <summary>
    /// The argument is ignored. The base notification carries no data.
    /// </summary>
    private Task OnDesiredPropertyUpdate(JsonObject? obj)
    {
        OnDesiredPropertiesChanged();
        return Task.CompletedTask;
    }

    /// <summary>
    /// ConnectionStatus is set before the base notification is raised, so handlers that read the
    /// property see the new state.
    /// </summary>
    private Task OnConnectionStatusChanged(ConnectionStatus status)
    {
        if (status.IsConnected)
        {
            ConnectionStatus = CloudConnectionStatus.Connected;
        }
        else
        {
            ConnectionStatus = CloudConnectionStatus.Disconnected;
        }
        OnConnectionStatusChanged(ConnectionStatus);
        return Task.CompletedTask;
    }

    /// <summary>
    /// The handler is looked up under the lock but invoked outside it, so a slow method does not
    /// block RegisterFunc or UnregisterFunc. For an unknown method name, this method sends no
    /// response.
    /// </summary>
    private async Task OnDirectMethodReceived(DirectMethodRequest request)
    {
        Func<DirectMethodRequest, Task>? callback = null;
        lock (m_MethodHandlersLock)
        {
            m_MethodHandlers.TryGetValue(request.MethodName, out callback);
        }

        if (callback is not null)
        {
            await callback(request);
        }
    }
}
