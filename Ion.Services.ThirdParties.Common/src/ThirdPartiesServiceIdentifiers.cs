/*
 * Holds string constants in sets, each with a name, most with a lowercase component string, and
 * each with a GUID-formatted category. Because they are const, their values are compiled into each
 * caller, so a changed value takes effect only after every caller is rebuilt.
 */
namespace Ion.Services.ThirdParties.Common
{
    public sealed class ThirdPartiesServiceIdentifiers
    {
        /// <summary>
        /// The value ends in an s that the constant's name lacks.
        /// </summary>
        public const string ThirdPartiesServicesProvider               = "ThirdPartiesServicesProviders";
        public const string ThirdPartiesServicesProviderCategory       = "F5B96A87-9A4D-464f-8F51-25A2612A6BC7";

        public const string SpsServerService                           = "SpsServerService";
        /// <summary>
        /// Component strings are lowercase, unlike the service names above them.
        /// </summary>
        public const string SpsServerServiceComponent                  = "spsserverservice";
        public const string SpsServerServiceCategory                   = "EEE90620-5FCA-473C-AC08-8385DA425CBE";

        public const string LantedorIntegrationManagerService           = "LantedorIntegrationManagerService";
        public const string LantedorIntegrationManagerServiceComponent  = "lantedor";
        public const string LantedorIntegrationManagerServiceCategory   = "D44B7D4E-949F-417A-A7E0-43A1DCD35F16";

        public const string ClearanceService                           = "ClearanceService";
        public const string ClearanceServiceComponent                  = "clearance";
        public const string ClearanceServiceCategory                   = "2EDE5593-D377-4113-ABCA-EEB74F940E09";
    }
}
