/*
 * Holds string constants naming the analytics service providers, the manager service and the
 * manager's category, for lookup by other code.
 */
namespace Ion.Services.Analytics.Common
{
    public sealed class AnalyticServiceIdentifiers
    {
        public const string AnalyticServicesProviders = "AnalyticServicesProviders";
        public const string AnalyticManagerService = "AnalyticManagerService";
    }

    public sealed class AnalyticServiceCategories
    {
        /// <summary>
        /// Being const, this GUID-format string is compiled into any caller, so changing it needs
        /// callers rebuilt.
        /// </summary>
        public const string AnalyticManagerServiceCategory = "E8E8B70F-1F4E-41D3-BA9A-5BC243833E10";
    }
}
