/*
 * Declares contracts for a vision engine that starts and stops, the model modules it runs with
 * their capture size and color space, and the rules applied to results.
 */
namespace Ion.Services.Analytics.Common
{
    public interface IAnalyticVisonEngine
    {
        bool Start();
        bool Stop();
    }
    public interface IAnalyticVisonModule
    {
        string ModelName { get; }
        int CaptureHeight { get; }
        int CaptureWidth { get; }
        string ClassType { get; }
        string ColorSpace { get; }
        string DexFileName { get; }
    }
    public interface IAnalyticVisonRule
    {
        string UniqueId { get; }
        /// <summary>
        /// Confidence level and overlay type are the only settable members of a rule; all others
        /// are read-only.
        /// </summary>
        int ConfidenceLevel { get; set; }
        string OverlayType { get; set; }
        string className { get; }
    }
}
