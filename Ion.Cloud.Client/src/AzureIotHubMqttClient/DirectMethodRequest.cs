using System.Threading;
using System.Threading.Tasks;

namespace Ion.Cloud.Client.AzureIotHubMqttClient
{
    internal class DirectMethodRequest
    {
        /// <summary>
        /// The handler calls this to answer the request, passing a status code and a payload that
        /// the hub returns to the caller.
        /// </summary>
        public delegate Task RespondDelegate(
            int responseStatus,
            Payload responsePayload, 
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the Method Name
        /// </summary>
        public string? MethodName { get; internal set; }

        /// <summary>
        /// Gets the Request ID
        /// </summary>
        public string? RequestId { get; internal set; }

        /// <summary>
        /// Gets the payload
        /// </summary>
        public Payload? Payload { get; internal set; }
        
        /// <summary>
        /// Gets the respond
        /// </summary>
        public RespondDelegate? Respond { get; internal set; }
    }
}
