/*
 * Defines the informational message for a started firmware update: a fixed code, a UTC creation
 * timestamp and empty parameters, all joined by ToString.
 */
using System;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    public class UpdateFirmwareV1StartedMessage : Interfaces.IContextMessage
    {
        public DateTime Timestamp {
            get;
            set;
        } = global::System.DateTime.UtcNow;
        public string MessageCode {
            get;
        } = "Info.system.maintenance.updateFirmware.v1.messages.firmwareUpdateStarted";

        /// <summary>
        /// The default empty parameters print through their own ToString, which this class places
        /// after the timestamp.
        /// </summary>
        public Ion.Cloud.Client.Interfaces.IContextMessageParameters MessageParameters { get; set; } = new UpdateFirmwareV1StartedMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
    public class UpdateFirmwareV1StartedMessageParams : EmptyMessageParameters
    {
    }
}
