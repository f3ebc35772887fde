using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    /// <summary>
    /// Warning-level rather than error code, raised when the system-information upload is refused
    /// over a cellular link. Timestamp defaults to the UTC construction time.
    /// </summary>
    public class GetSystemInfoV1NotAllowedOverCellularMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow; // <= TIMESTAMP THAT DETERMINES WHEN THE MESSAGE HAS BEEN SENT
        
        public string MessageCode { private set; get; } = "Warning.system.maintenance.getSystemInformation.v1.messages.notAllowedOverCellular";
        
        public IContextMessageParameters? MessageParameters { set; get; } = new GetSystemInfoV1NotAllowedOverCellularMessageParams(); // <= PARAMETERS TO BE USED FOR CREATING A DYNAMIC MESSAGE AT THE CLIENT SIDE

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
