using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    /// <summary>
    /// Warning code for a system-information request made while another is still running. Timestamp
    /// defaults to the UTC construction time.
    /// </summary>
    public class GetSystemInfoV1AlreadyInProgressMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow; // <= TIMESTAMP THAT DETERMINES WHEN THE MESSAGE HAS BEEN SENT

        public string MessageCode { private set; get; } = "Warning.system.maintenance.getSystemInformation.v1.messages.alreadyInProgress";

        public IContextMessageParameters? MessageParameters { set; get; } = new GetSystemInfoV1AlreadyInProgressMessageParams(); // <= PARAMETERS TO BE USED FOR CREATING A DYNAMIC MESSAGE AT THE CLIENT SIDE

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
