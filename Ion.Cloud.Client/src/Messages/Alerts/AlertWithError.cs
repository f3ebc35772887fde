/*
 * Builds three kinds of versioned alert messages. Each one fills the inherited Body with a message
 * code and typed parameters in its constructor. The camera status and system health alerts first
 * clamp their level into the Info to Critical range. The configuration template alert is always at
 * Error level. Each class also has a private parameterless constructor next to its public one.
 */
namespace Ion.Cloud.Client.Messages.Alerts
{

    public sealed class CameraStatusAlertV1: Alert<CameraStatusAlert>
    {
        private const string AlertErrorName = "Error.system.camera.status.v1";
        private const string AlertInfoName = "Info.system.camera.status.v1";

        /// <summary>
        /// This constructor leaves Body unset; only the public constructor builds it.
        /// </summary>
        private CameraStatusAlertV1() 
        {
        }

        public CameraStatusAlertV1(string videoSourceId, string videoSourceName, string details, AlertLevel alertLevel)
        {
            // Out-of-range casts are clamped, so (AlertLevel)7 becomes Critical.
            if (alertLevel < AlertLevel.Info)
            {
                alertLevel = AlertLevel.Info;
            }

            if (alertLevel > AlertLevel.Critical)
            {
                alertLevel = AlertLevel.Critical;
            }

            // Only Info picks the Info code. Warning, Error and Critical all share the Error code,
            // while ErrorLevel keeps the exact level name.
            this.Body = new AlertBody<CameraStatusAlert>
            {
                MessageCode = alertLevel == AlertLevel.Info ? AlertInfoName : AlertErrorName,
                MessageParameters = new CameraStatusAlert
                {
                    ErrorLevel = alertLevel.ToString(),
                    ErrorDetails = details,
                    VideoSourceId = videoSourceId,
                    VideoSourceName = videoSourceName
                }
            };
        }
    }

    public sealed class DeviceConfigurationTemplatesAlertV1 : Alert<DeviceConfigurationTemplatesAlert>
    {
        private const string AlertName = "Error.device.configurationTemplates.v1";

        private DeviceConfigurationTemplatesAlertV1()
        {
        }

        /// <summary>
        /// The level is fixed, so ErrorLevel is always the string "Error".
        /// </summary>
        public DeviceConfigurationTemplatesAlertV1(string templateId, string details)
        {
            this.Body = new AlertBody<DeviceConfigurationTemplatesAlert>
            {
                MessageCode = AlertName,
                MessageParameters = new DeviceConfigurationTemplatesAlert
                {
                    ErrorLevel = AlertLevel.Error.ToString(),
                    ErrorDetails = details,
                    ConfigurationTemplateId = templateId
                }
            };
        }
    }

    public sealed class SystemHealthAlertV1 : Alert<HealthCheckAlertParameters>
    {
        /// <summary>
        /// This is only a suffix: the level name is put in front of it, so Warning gives
        /// "Warning.system.health.v1".
        /// </summary>
        private const string AlertName = ".system.health.v1";

        private SystemHealthAlertV1()
        {
        }

        public SystemHealthAlertV1(AlertLevel level)
        {
            if (level < AlertLevel.Info)
            {
                level = AlertLevel.Info;
            }

            if (level > AlertLevel.Critical)
            {
                level = AlertLevel.Critical;
            }

            this.Body = new AlertBody<HealthCheckAlertParameters>
            {
                MessageCode = $"{level}{AlertName}",
                MessageParameters = new HealthCheckAlertParameters
                {
                    ErrorLevel = level.ToString()
                }
            };
        }
    }
}
