using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    /// <summary>
    /// Info-level code for a reboot that succeeded. The code is fixed, and Timestamp defaults to
    /// the UTC construction time.
    /// </summary>
    public class RebootV1SuccessMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow; // <= TIMESTAMP THAT DETERMINES WHEN THE MESSAGE HAS BEEN SENT

        public string MessageCode { private set; get; } = "Info.system.maintenance.reboot.v1.messages.success";

        public IContextMessageParameters? MessageParameters { set; get; } = new RebootV1SuccessMessageParams(); // <= PARAMETERS TO BE USED FOR CREATING A DYNAMIC MESSAGE AT THE CLIENT SIDE

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
