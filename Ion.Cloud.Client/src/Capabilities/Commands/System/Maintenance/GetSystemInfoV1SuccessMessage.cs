using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    /// <summary>
    /// Info-level code for a system-information request that succeeded. The code is fixed, and
    /// Timestamp defaults to the UTC construction time.
    /// </summary>
    public class GetSystemInfoV1SuccessMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow; // <= TIMESTAMP THAT DETERMINES WHEN THE MESSAGE HAS BEEN SENT

        public string MessageCode { private set; get; } = "Info.system.maintenance.getSystemInformation.v1.messages.success";

        public IContextMessageParameters? MessageParameters { set; get; } = new GetSystemInfoV1SuccessMessageParams(); // <= PARAMETERS TO BE USED FOR CREATING A DYNAMIC MESSAGE AT THE CLIENT SIDE

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
