/*
 * Lists the short names that identify HTTP services. The SOLRONIX module uses HttpMediaService
 * both to look up the service in HttpServicesManager and to build the /services/media.ion path.
 */
namespace Ion.Services.Web
{
	public sealed class HttpServiceIdentifiers
	{
		public const string HttpSystemService = "system";
		public const string HttpConfigurationService = "configuration";
		public const string HttpSecurityService = "security";
		public const string HttpMediaService = "media";
		public const string HttpIOService = "io";
		public const string HttpConfigurationErrorService = "error";
		public const string HttpUnitManagementService = "unitmanagement";
		public const string HttpReportingService = "reporting";
		public const string HttpInterlockService = "interlock";
		public const string HttpSOLRONIXService = "solronix";
		public const string HttpApplicationService = "application";
		public const string HttpThirdPartiesService = "thirdparties";
		public const string HttpCloudService = "cloud";
	}
}
