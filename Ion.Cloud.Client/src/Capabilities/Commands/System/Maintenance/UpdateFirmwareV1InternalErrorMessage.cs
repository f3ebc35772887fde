using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    /// <summary>
    /// Error code for an internal error during a firmware update. The code is fixed, and Timestamp
    /// defaults to the UTC construction time.
    /// </summary>
    public class UpdateFirmwareV1InternalErrorMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow; // <= TIMESTAMP THAT DETERMINES WHEN THE MESSAGE HAS BEEN SENT

        public string MessageCode { private set; get; } = "Error.system.maintenance.updateFirmware.v1.messages.internalError";

        public IContextMessageParameters? MessageParameters { set; get; } = new UpdateFirmwareV1InternalErrorMessageParams(); // <= PARAMETERS TO BE USED FOR CREATING A DYNAMIC MESSAGE AT THE CLIENT SIDE

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
