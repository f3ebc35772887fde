using System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Onvif
{
    // NOTE: "Message" in this context refers to general, informational messages that
    // can be exchanged with the endpoint at any time and that don't fit into either the
    // Commands or Events categories.

    public class DiscoverCamerasV1SuccessMessage : IContextMessage
    {
        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
        // Standard message fields

        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// This code is matched as a string by the other end, so editing it breaks that agreement.
        /// </summary>
        public string MessageCode { get; private set; } = "Info.system.onvif.discoverCameras.v1.messages.success";
        /// <summary>
        /// The message type alone marks success; the parameters add no data.
        /// </summary>
        public IContextMessageParameters MessageParameters { get; set; } = new DiscoverCamerasV1SuccessMessageParams();
    }

    public class DiscoverCamerasV1SuccessMessageParams : EmptyMessageParameters
    {
        // No additional fields
    }
}
