/*
 * Holds constant string keys that name the extension services provider and the extension manager
 * service.
 */
namespace Ion.Services.Extensions.Common;

public static class ExtensionServiceIdentifiers
{
    public const string ExtensionServicesProviders = "ExtensionServicesProviders";

    public const string ExtensionManagerService = "ExtensionManagerService";
}
