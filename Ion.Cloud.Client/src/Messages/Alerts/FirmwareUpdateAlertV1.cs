
/*
 * Builds a firmware update alert whose constructor maps an AlertReason to one of two fixed message
 * codes and puts that code, a warning level and the given URL into the body; the creation time
 * comes from the base constructor.
 */
namespace Ion.Cloud.Client.Messages.Alerts
{
    public sealed class FirmwareUpdateAlertV1 : Alert<FirmwareUpdateAlertParameters>
    {
        private const string DownloadFailure = "Warning.firmware.update.v1.download.failure";
        private const string InstallationFailure = "Warning.firmware.update.v1.installation.failure";

        public FirmwareUpdateAlertV1(string url, AlertReason reason)
        {
            // A reason outside the two listed cases leaves the message code empty.
            string messageCode = "";
            switch (reason)
            {
                case AlertReason.DownloadFailure:
                    messageCode = DownloadFailure;
                    break;
                case AlertReason.InstallationFailure:
                    messageCode = InstallationFailure;
                    break;
            }

            // ErrorLevel is always the string form of AlertLevel.Warning, whichever reason was
            // given.
            this.Body = new AlertBody<FirmwareUpdateAlertParameters>
            {
                MessageCode = messageCode,
                MessageParameters = new FirmwareUpdateAlertParameters
                {
                    ErrorLevel = AlertLevel.Warning.ToString(),
                    FirmwareUrl = url
                }
            };
           
        }

        public enum AlertReason
        {
            DownloadFailure,
            InstallationFailure,
        }
    }
}
