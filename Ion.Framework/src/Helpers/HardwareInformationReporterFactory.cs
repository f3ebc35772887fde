namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Class to provide methods for creating HardwareInformationReporters.
    /// </summary>
    public class HardwareInformationReporterFactory
    {
        /// <summary>
        /// Method to create a Windows HardwareInformationReporter.
        /// </summary>
        /// <returns>Windows HardwareInformationReporter.</returns>
        public static HardwareInformationReporter CreateHardwareInformationReporter()
        {
            // Always returns the Windows implementation; there is no platform check.
            return new WindowsHardwareInformationReporter();
        }
    }
}
