/*
 * Exposes which imaging features and move options a device supports, as framework types.
 */
namespace Ion.Services.Media.Common
{
    public interface IImagingFeatures
    {
        Ion.Framework.ImagingFeatures SupportedImagingFeatures { get; }

        Ion.Framework.ImagingMoveOptions SupportedImagingMoveOptions { get; }
    }
}
