using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    /// <summary>
    /// Warning-level code raised when a firmware update is refused over a cellular link. Timestamp
    /// defaults to the UTC construction time.
    /// </summary>
    public class UpdateFirmwareV1UpdateNotAllowedOverCellularMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow; // <= TIMESTAMP THAT DETERMINES WHEN THE MESSAGE HAS BEEN SENT

        public string MessageCode { private set; get; } = "Warning.system.maintenance.updateFirmware.v1.messages.updateNotAllowedOverCellular";

        public IContextMessageParameters? MessageParameters { set; get; } = new UpdateFirmwareV1UpdateNotAllowedOverCellularMessageParams(); // <= PARAMETERS TO BE USED FOR CREATING A DYNAMIC MESSAGE AT THE CLIENT SIDE

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
