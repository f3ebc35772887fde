using System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Assets
{
    /// <summary>
    /// Message for a failed retrieval of the asset upload queue
    /// </summary>
    public class GetUploadQueueFailedMessage : IContextMessage
    {
        ///<inheritdoc/>
        public string MessageCode { get; private set; } = "Error.system.assets.getUploadQueue.v1.messages.failed";

        /// <inheritdoc/>
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;

        /// <inheritdoc/>
        public IContextMessageParameters MessageParameters { get; set; } = new GetUploadQueueFailedMessageParams();

        ///<inheritdoc/>
        public override string ToString()
        {
            // MessageParameters is rendered through its own ToString, so what appears here depends
            // on the parameters type assigned at that moment.
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }

    /// <summary>
    /// Parameters for this message.
    /// </summary>
    public class GetUploadQueueFailedMessageParams : EmptyMessageParameters
    {
    }
}
