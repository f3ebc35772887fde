using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    /// <summary>
    /// Warning code for a firmware update requested while another is still running. Timestamp
    /// defaults to the UTC construction time.
    /// </summary>
    public class UpdateFirmwareV1UpdateAlreadyInProgressMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow; // <= TIMESTAMP THAT DETERMINES WHEN THE MESSAGE HAS BEEN SENT

        public string MessageCode { private set; get; } = "Warning.system.maintenance.updateFirmware.v1.messages.updateAlreadyInProgress";

        public IContextMessageParameters? MessageParameters { set; get; } = new UpdateFirmwareV1UpdateAlreadyInProgressMessageParams(); // <= PARAMETERS TO BE USED FOR CREATING A DYNAMIC MESSAGE AT THE CLIENT SIDE

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
