/*
 * Defines command events, which exchange typed requests and responses between the cloud and a
 * device. Each command serializes outgoing data to a JSON node, wraps it in a CommandEventMessage
 * with ids and a creation time, and hands it to the registered device to send. Incoming messages
 * reach the direction-specific Internal handlers, which deserialize the payload, rebuild the typed
 * request or response and pass it to the user-assigned delegate. CommandEventC2D receives requests
 * and sends responses; CommandEventD2C sends requests and receives responses.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Client.Device;

namespace Ion.Cloud.Client.Capabilities.CommandEvent
{
    /// <summary>
    /// Internal envelope for every command message; ids and timestamps travel here rather than
    /// inside Payload.
    /// </summary>
    internal class CommandEventMessage
    {
        internal string CommandName { get; set; }

        internal string MessageId { get; set; }

        /// <summary>
        /// Set only when sending or receiving a response, linking it back to the request's
        /// MessageId.
        /// </summary>
        internal string CorrelationId { get; set; }

        internal global::System.Text.Json.Nodes.JsonNode Payload { get; set; }

        internal DateTime DateTimeCreatedUtc { get; set; }
    }

    public class CommandEventRequest<TRequest>
    {
        public TRequest Data { get; set; }

        public DateTime DateTimeCreatedUtc { get; set; } = DateTime.UtcNow;

        public string MessageId { get; set; } = Guid.NewGuid().ToString();
    }

    public class CommandEventResponse<TResponse>
    {
        /// <summary>
        /// CorrelationId, DateTimeCreatedUtc and MessageId are excluded from the serialized payload
        /// because they travel on the envelope, and OnResponseReceiveInternal restores them after
        /// deserializing.
        /// </summary>
        [JsonIgnore]
        public string CorrelationId { get; set; }

        public TResponse Data { get; set; }

        [JsonIgnore]
        public DateTime DateTimeCreatedUtc { get; set; } = DateTime.UtcNow;

        [JsonIgnore]
        public string MessageId { get; set; } = Guid.NewGuid().ToString();

        /// <summary>
        /// Defaults to status 200 with no errors, so a response that sets only Data is a success.
        /// </summary>
        public int Status { get; set; } = 200;

        public IEnumerable<CommandEventError> Errors { get; set; } = Enumerable.Empty<CommandEventError>();
    }

    public class CommandEventError
    {
        public override string ToString()
        {
            // Replaces each {name} placeholder found in Params, leaving unknown ones as they are:
            // Code "E1", Message "Session {id} missing", Params {id: "7"} gives "E1 - Session 7
            // missing".
            var paramsReplaced = Regex.Replace(Message, @"\{(\w+)\}",
                match =>
                {
                    return Params.TryGetValue(match.Groups[1].Value, out string replacement) ? replacement : match.Value;
                });
            return $"{Code} - {paramsReplaced}";
        }

        public virtual string Code { get; set; } = string.Empty;

        public virtual string Message { get; set; } = string.Empty;

        public Dictionary<string, string> Params { get; set; } = new Dictionary<string, string>();
    }

    public abstract class CommandEvent
    {
        /// <summary>
        /// One logger is shared by every command instance.
        /// </summary>
        protected static readonly ILogger ms_Logger = LoggerProvider.GetInstance().LoggerFactory.CreateLogger("CommandEvent");

        internal abstract string CommandName { get; }

        /// <summary>
        /// The base handlers only log a warning; each subclass overrides the direction it supports.
        /// </summary>
        internal virtual Task OnRequestReceivedInternal(CommandEventMessage message, CancellationToken token)
        {
            ms_Logger.LogWarning($"{CommandName} command cannot receive requests.");
            return Task.CompletedTask;
        }

        internal virtual Task OnResponseReceiveInternal(CommandEventMessage message, CancellationToken token)
        {
            ms_Logger.LogWarning($"{CommandName} command cannot receive response.");
            return Task.CompletedTask;
        }

        /// <summary>
        /// Assigned from outside the command; while it is null the send methods throw "Command not
        /// registered".
        /// </summary>
        internal BranoZoDevice CloudDevice { get; set; }

        internal ICloudSerializer CloudSerializer { get; set; }
    }

    public abstract class CommandEventC2D<TRequest, TResponse> : CommandEvent
    {
        public delegate Task RequestHandlerDelegate(CommandEventRequest<TRequest> request, CancellationToken token);

        public RequestHandlerDelegate OnRequestReceived { get; set; }

        public async Task SendResponse(CommandEventResponse<TResponse> response, CancellationToken token)
        {
            if (CloudDevice == null)
            {
                throw new InvalidOperationException("Command not registered");
            }
            // The whole response object is serialized, so only Data, Status and Errors go into the
            // payload.
            var commandEventMessage = new CommandEventMessage
            {
                CommandName = CommandName,
                MessageId = response.MessageId,
                CorrelationId = response.CorrelationId,
                DateTimeCreatedUtc = response.DateTimeCreatedUtc,
                Payload = CloudSerializer.SerializeObject(response)
            };

            await CloudDevice.SendCommandEvent(commandEventMessage, token);
        }

        internal async override Task OnRequestReceivedInternal(CommandEventMessage message, CancellationToken token)
        {
            try
            {
                var request = new CommandEventRequest<TRequest>
                {
                    DateTimeCreatedUtc = message.DateTimeCreatedUtc,
                    MessageId = message.MessageId,
                    Data = CloudSerializer.DeserializeObject<TRequest>(message.Payload)
                };
                // With no handler assigned, the request is dropped without any log.
                await (OnRequestReceived?.Invoke(request, token) ?? Task.CompletedTask);
            }
            catch (Exception e)
            {
                ms_Logger.LogError(e, $"Error processing the command {CommandName} request.");
            }
        }
    }

    public abstract class CommandEventD2C<TRequest, TResponse> : CommandEvent
    {
        public async Task SendRequest(CommandEventRequest<TRequest> request, CancellationToken token)
        {
            if (CloudDevice == null)
            {
                throw new InvalidOperationException("Command not registered");
            }
            var commandEventMessage = new CommandEventMessage
            {
                CommandName = CommandName,
                MessageId = request.MessageId,
                DateTimeCreatedUtc = request.DateTimeCreatedUtc,
                Payload = CloudSerializer.SerializeObject(request.Data)
            };
            await CloudDevice.SendCommandEvent(commandEventMessage, token);
        }

        public delegate Task ResponseHandlerDelegate(CommandEventResponse<TResponse> response, CancellationToken token);

        public ResponseHandlerDelegate OnResponseReceive { get; set; }

        internal async override Task OnResponseReceiveInternal(CommandEventMessage message, CancellationToken token)
        {
            try
            {
                // The envelope's id, correlation id and time then overwrite whatever the
                // deserialized object holds.
                var response = CloudSerializer.DeserializeObject<CommandEventResponse<TResponse>>(message.Payload);
                response.DateTimeCreatedUtc = message.DateTimeCreatedUtc;
                response.MessageId = message.MessageId;
                response.CorrelationId = message.CorrelationId;
                await (OnResponseReceive?.Invoke(response, token) ?? Task.CompletedTask);
            }
            catch (Exception e)
            {
                ms_Logger.LogError(e, $"Error processing the command {CommandName} response.");
            }
        }
    }
}
