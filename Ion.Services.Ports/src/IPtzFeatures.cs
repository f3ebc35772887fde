/*
 * Reports the PTZ and imaging features and the move options a device supports.
 */
using Ion.Framework;

namespace Ion.Services.Ports
{
    public interface IPtzFeatures
    {
        PtzFeatures SupportedPtzFeatures { get; }
        PtzMoveOptions SupportedPtzMoveOptions { get; }
        ImagingFeatures SupportedImagingFeatures { get; }
        ImagingMoveOptions SupportedImagingMoveOptions { get; }
    }
}
