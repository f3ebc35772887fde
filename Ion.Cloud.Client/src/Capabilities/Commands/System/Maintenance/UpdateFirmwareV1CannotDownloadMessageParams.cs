/*
 * Carries FirmwarePath for UpdateFirmwareV1CannotDownloadMessage, which creates it as its default
 * MessageParameters.
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    public class UpdateFirmwareV1CannotDownloadMessageParams : IContextMessageParameters
    {
        public string FirmwarePath { set; get; } = string.Empty;

        /// <summary>
        /// Left unset, FirmwarePath is empty and this gives "( FirmwarePath:  )".
        /// </summary>
        public override string ToString() => $"( FirmwarePath: {FirmwarePath} )";
    }
}
