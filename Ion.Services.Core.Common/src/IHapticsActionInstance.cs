namespace Ion.Services.Core.Common
{
    /// <summary>
    /// A handle to one running haptic pattern.
    /// </summary>
    public interface IHapticsActionInstance
    {
        /// <summary>
        /// Check this instance if currently still active.
        /// </summary>
        bool IsActive { get; }

        /// <summary>
        /// Stop the pattern if still active.
        /// </summary>
        void Stop();
    }
}
