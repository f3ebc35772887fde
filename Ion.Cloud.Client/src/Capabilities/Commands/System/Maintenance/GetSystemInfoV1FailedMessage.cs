using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    /// <summary>
    /// Generic error code for a system-information request that failed. The code is fixed, and
    /// Timestamp defaults to the UTC construction time.
    /// </summary>
    public class GetSystemInfoV1FailedMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow; // <= TIMESTAMP THAT DETERMINES WHEN THE MESSAGE HAS BEEN SENT

        public string MessageCode { private set; get; } = "Error.system.maintenance.getSystemInformation.v1.messages.failed";

        public IContextMessageParameters? MessageParameters { set; get; } = new GetSystemInfoV1FailedMessageParams(); // <= PARAMETERS TO BE USED FOR CREATING A DYNAMIC MESSAGE AT THE CLIENT SIDE

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
