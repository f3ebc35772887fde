/*
 * Defines the string names for the analytics HTTP service and for its motion, pose detection and
 * object detection events.
 */
namespace Ion.Services.Analytics.Common
{
    public sealed class HttpServiceIdentifiers
    {
        public const string HttpAnalyticService = "analytics";
    }

    public sealed class HttpConstants
    {
        /// <summary>
        /// These are static readonly, unlike the const above, so callers read them at runtime and
        /// pick up changed values without recompiling.
        /// </summary>
        public static readonly string HttpAnalyticMotionEvent = "analyticscellmotion";
        public static readonly string HttpAnalyticPoseDetectionEvent = "analyticsposedetection";
        public static readonly string HttpAnalyticObjectDetectionEvent = "analyticsobjectdetection";
    }
}
