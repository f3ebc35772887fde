/*
 * Defines the firmware-not-found error message for the firmware-update command. It has a UTC
 * creation timestamp, a fixed code, and parameters that hold the FirmwarePath.
 */
using System;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    public class UpdateFirmwareV1NotFoundMessage : Interfaces.IContextMessage
    {
        public DateTime Timestamp {
            get;
            set;
        } = global::System.DateTime.UtcNow;
        public string MessageCode {
            get;
        } = "Error.system.maintenance.updateFirmware.v1.messages.firmwareNotFound";

        public Ion.Cloud.Client.Interfaces.IContextMessageParameters MessageParameters { get; set; } = new UpdateFirmwareV1NotFoundMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
    /// <summary>
    /// Unlike the empty parameter classes, this one implements the parameters interface directly
    /// and carries FirmwarePath. For a path /fw.bin, ToString gives ( FirmwarePath: /fw.bin ).
    /// </summary>
    public class UpdateFirmwareV1NotFoundMessageParams : Interfaces.IContextMessageParameters
    {
        public string FirmwarePath { get; set; } = string.Empty;
        public override string ToString()
        {
            return $"( FirmwarePath: {FirmwarePath} )";
        }
    }
}
