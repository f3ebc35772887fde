/*
 * Read-only branding values. A flag tells whether OEM settings override the defaults, and the
 * other members give the name, product, web page, logos, icons, header color, theme and app assets
 * as strings.
 */
namespace Ion.Framework.Helpers
{
    public interface IOEMHelper
    {
        bool IsOEMOverrided { get; }
        string OEMName { get; }
        string OEMProductName { get; }
        string OEMWebPage { get; }
        string WebLogo1 { get; }
        string WebLogo2 { get; }
        string TabIconPng { get; }
        string TabIconIco { get; }
        string WebHeaderBarColor { get; }
        string WebTheme { get; }
        string AppLogo { get; }
        string AppIcon { get; }
    }
}
