/*
 * Holds a fixed GUID string naming the extension manager service category.
 */
namespace Ion.Services.Extensions.Common;

public static class ExtensionServiceCategories
{
    public const string ExtensionManagerServiceCategory = "B4B9F5F3-E62F-4B32-8339-98786C4502D8";
}
