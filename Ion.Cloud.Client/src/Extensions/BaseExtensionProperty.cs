/*
 * Keeps one desired and one reported property as JSON snapshots and converts them to typed values
 * through a shared serializer. Incoming desired JSON is first checked by deserializing it to
 * TDesired, then stored and passed to OnDesiredUpdated. Outgoing reported values are serialized,
 * stored, then pushed through OnReportedUpdated. Each call throws before changing state if its
 * handler is unset. The typed Desired and Reported getters deserialize the stored JSON on every
 * read, and the JSON getters return deep clones, so edits to the returned objects don't reach the
 * stored snapshots.
 */
using System;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Client.Interfaces;
using Microsoft.Extensions.Logging;

namespace Ion.Cloud.Client.Extensions
{
    public class BaseExtensionProperty<TDesired, TReported> : IExtensionProperty<TDesired, TReported>
        where TDesired : IExtensionDesiredProperty
        where TReported : IExtensionReportedProperty
    {
        /// <summary>
        /// Static members of a generic class exist once per closed type, so each TDesired/TReported
        /// pair gets its own logger and serializer.
        /// </summary>
        private static readonly ILogger s_Logger = LoggerProvider.GetInstance().LoggerFactory.CreateLogger<BaseExtensionProperty<TDesired, TReported>>();
        private static readonly DefaultCloudSerializer s_CloudSerializer = new DefaultCloudSerializer();

        /// <summary>
        /// Seeded in the constructor from the initial reported value and replaced by every
        /// UpdateReportedAsync call that gets past serialization and the handler check.
        /// </summary>
        private JsonObject m_CurrentReportedJson;
        /// <summary>
        /// Starts as an empty object, so DesiredJson returns an empty object before the first
        /// desired update arrives.
        /// </summary>
        private JsonObject m_CurrentDesiredJson = new();

        public BaseExtensionProperty(string id, string version, TReported reported)
        {
            Id = id;
            Version = version;

            try
            {
                m_CurrentReportedJson = s_CloudSerializer.SerializeObject(reported) as JsonObject;
            }
            catch (Exception exception)
            {
                // Serializer failures surface as InvalidOperationException, with the original
                // error kept as the inner exception.
                throw new InvalidOperationException("Failed to serialize the reported property to JSON.", exception);
            }
        }

        public string Id { get; }

        public string Version { get; }

        public Type DesiredType => typeof(TDesired);

        public Type ReportedType => typeof(TReported);

        /// <summary>
        /// Handler called when we receive a matching desired property update
        /// </summary>
        /// <returns>Task</returns>
        public Func<TDesired, CancellationToken, Task> OnDesiredUpdated { get; set; }

        /// <summary>
        /// Handler called when the reported properties are updated.
        /// </summary>
        /// <returns>Task</returns>
        public Func<JsonObject, CancellationToken, Task> OnReportedUpdated { get; set; }

        public JsonObject DesiredJson => m_CurrentDesiredJson.DeepClone() as JsonObject;

        public JsonObject ReportedJson => m_CurrentReportedJson.DeepClone() as JsonObject;

        public TDesired Desired => s_CloudSerializer.DeserializeObject<TDesired>(m_CurrentDesiredJson);

        public TReported Reported => s_CloudSerializer.DeserializeObject<TReported>(m_CurrentReportedJson);

        public async Task NotifyDesiredUpdateAsync(JsonObject desiredJson, CancellationToken cancellationToken = default)
        {
            TDesired parsedDesiredProperty;
            try
            {
                parsedDesiredProperty = s_CloudSerializer.DeserializeObject<TDesired>(desiredJson);
            }
            catch (Exception exception)
            {
                throw new InvalidOperationException("Failed to deserialize the desired property JSON.", exception);
            }

            // This check runs after parsing but before storing, so a missing handler leaves the
            // previous desired JSON in place.
            if (OnDesiredUpdated is null)
            {
                throw new InvalidOperationException("The OnDesiredUpdated handler is not set.");
            }

            // Stored before the handler runs, so Desired already shows the new value even if the
            // handler throws; handler exceptions are not caught here.
            m_CurrentDesiredJson = desiredJson;
            await OnDesiredUpdated(parsedDesiredProperty, cancellationToken);
        }

        public async Task UpdateReportedAsync(TReported reported, CancellationToken cancellationToken = default)
        {
            JsonObject parsedReportedJson;
            try
            {
                parsedReportedJson = s_CloudSerializer.SerializeObject(reported) as JsonObject;
            }
            catch (Exception exception)
            {
                throw new InvalidOperationException("Failed to serialize the reported property to JSON.", exception);
            }

            // Checked before storing, so a missing handler leaves the previous reported JSON
            // unchanged.
            if (OnReportedUpdated is null)
            {
                throw new InvalidOperationException("The OnReportedUpdated handler is not set.");
            }

            // Stored before the push, so a failed push still leaves this value as the current
            // reported state.
            m_CurrentReportedJson = parsedReportedJson;

            // Any handler exception, cancellation included, is logged at information level and
            // swallowed, so the caller sees success.
            try
            {
                await OnReportedUpdated(parsedReportedJson, cancellationToken);
            }
            catch (Exception exception)
            {
                s_Logger.LogInformation(exception, "Failed to update reported property, reported property update will be retried later.");
            }
        }
    }
}
