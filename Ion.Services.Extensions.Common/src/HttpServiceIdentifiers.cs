/*
 * Holds the HTTP extension service name and its assembly-qualified type name string, which has the
 * form "Namespace.Type, Assembly".
 */
namespace Ion.Services.Extensions.Common
{
    public static class HttpServiceIdentifiers
    {
        public const string HttpExtensionService = "extension";

        public const string HttpExtensionServiceType =
            "Ion.Services.Extensions.HttpExtensionService, Ion.Services.Extensions";
    }
}
