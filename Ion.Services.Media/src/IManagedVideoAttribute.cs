/*
 * One call computes the optimal managed video attributes, and another returns a ComputedVideoRate.
 */
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Services.Media.Video;

namespace Ion.Services.Media
{
    public interface IManagedVideoAttribute
    {
        void ComputeOptimalManagedVideoAttributes();
        ComputedVideoRate GetOptimalVideoRate();
    }
}
