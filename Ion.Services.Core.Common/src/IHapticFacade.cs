namespace Ion.Services.Core.Common
{
    /// <summary>
    /// Starts predefined or custom haptic patterns; the returned instance lets the caller stop its
    /// own pattern.
    /// </summary>
    public interface IHapticFacade
    {
        /// <summary>
        /// Start an haptics pattern that executes a predefined pattern in the pattern store.
        /// </summary>
        /// <param name="pattern">Predefined pattern</param>
        /// <returns>An instance of the started pattern that can be stopped by this client (if still active).</returns>
        IHapticsActionInstance StartHapticsPattern(PredifinedHapticsPattern pattern);

        /// <summary>
        /// Start an haptics pattern that executes a custom pattern.
        /// </summary>
        /// <param name="pattern">Customed pattern</param>
        /// <returns>An instance of the started pattern that can be stopped by this client (if still active).</returns>
        IHapticsActionInstance StartHapticsPattern(IPattern pattern);

        /// <summary>
        /// Disable or enable the haptics function.
        /// </summary>
        /// <param name="isDisabled">Disable the haptics function if item is true, otherwise enable the haptics function.</param>
        void SetDisable(bool isDisabled);
    }
}
