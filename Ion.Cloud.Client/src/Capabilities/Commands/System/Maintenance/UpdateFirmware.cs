/*
 * Defines the firmware-update command. CommandCalled forwards a payload carrying FirmwarePath to
 * the OnCommandCalled handler and returns its reply, whose payload has no fields. The low-battery,
 * firmware-not-found and update-started messages have their own classes. Handler exceptions come
 * back as null.
 */
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    public sealed class UpdateFirmwareV1Command : Interfaces.ICommand<UpdateFirmwareV1CommandPayload, UpdateFirmwareV1Response>
    {
        public event Interfaces.CommandCalledHandler<UpdateFirmwareV1CommandPayload, UpdateFirmwareV1Response>? OnCommandCalled;

        [CloudFuncAttribute(Name = "system.maintenance.updateFirmware.v1")]
        internal UpdateFirmwareV1Response? CommandCalled(UpdateFirmwareV1CommandPayload payload)
        {
            try
            {
                // Returns null with no subscriber; with several subscribers, it returns the last
                // one's response.
                return this.OnCommandCalled?.Invoke(payload);
            }
            catch
            {
            }

            return null;
        }
        public string CommandName { get; } = "system.maintenance.updateFirmware.v1";
    }
    public sealed class UpdateFirmwareV1CommandPayload : Interfaces.ICommandPayload
    {
        /// <summary>
        /// FirmwarePath is an empty string until set, and ToString prints it as is.
        /// </summary>
        public string FirmwarePath { get; set; } = string.Empty;

        public override string ToString()
        {
            return $"Payload: ( FirmwarePath: {FirmwarePath} )";
        }
    }
    public sealed class UpdateFirmwareV1Response : BaseCommandResponse<UpdateFirmwareV1ResponsePayload>
    {
    }
    public sealed class UpdateFirmwareV1ResponsePayload : Interfaces.ICommandResponsePayload
    {
        public override string ToString()
        {
            return $"Response Payload: ( no params )";
        }
    }
}
