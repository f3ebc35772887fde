using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    /// <summary>
    /// Error code for a system-information upload that failed. The code is fixed per class, and
    /// Timestamp defaults to the UTC construction time.
    /// </summary>
    public class GetSystemInfoV1UploadFailedMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow; // <= TIMESTAMP THAT DETERMINES WHEN THE MESSAGE HAS BEEN SENT

        public string MessageCode { private set; get; } = "Error.system.maintenance.getSystemInformation.v1.messages.uploadFailed";

        public IContextMessageParameters? MessageParameters { set; get; } = new GetSystemInfoV1UploadFailedMessageParams(); // <= PARAMETERS TO BE USED FOR CREATING A DYNAMIC MESSAGE AT THE CLIENT SIDE

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
