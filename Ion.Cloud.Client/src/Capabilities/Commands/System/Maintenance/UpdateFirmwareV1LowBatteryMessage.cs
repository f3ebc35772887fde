/*
 * Defines the low-battery warning message for the firmware-update command. It holds a fixed code
 * starting with Warning, a UTC creation timestamp and empty parameters, and ToString prints all
 * three together.
 */
using System;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    public class UpdateFirmwareV1LowBatteryMessage : Interfaces.IContextMessage
    {
        public DateTime Timestamp {
            get;
            set;
        } = global::System.DateTime.UtcNow;
        /// <summary>
        /// The code is get-only, so every instance carries this same code.
        /// </summary>
        public string MessageCode {
            get;
        } = "Warning.system.maintenance.updateFirmware.v1.messages.lowBattery";

        public Ion.Cloud.Client.Interfaces.IContextMessageParameters MessageParameters { get; set; } = new UpdateFirmwareV1LowBatteryMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
    public class UpdateFirmwareV1LowBatteryMessageParams : EmptyMessageParameters
    {
    }
}
