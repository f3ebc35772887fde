namespace Ion.Services.Core.Common
{
    /// <summary>
    /// Custom pattern element
    /// </summary>
    public interface IPatternElement
    {
        /// <summary>
        /// Haptic intensity. Unit is percentage (0~100)
        /// </summary>
        int Intensity { get; }

        /// <summary>
        /// Duration of the intensity. Unit is millisecond
        /// </summary>
        int Duration { get; }
    }
}
