using Ion.Framework;

namespace Ion.Services.Core
{
    /// <summary>
    /// Combines illumination control with framework data-object behavior.
    /// </summary>
    public interface IAimIlluminatorDevice : IIlluminationDevice, IDataObject
    {
        /// <summary>
        /// Illuminator Mode
        /// </summary>
        string Mode { get; set; }

        /// <summary>
        /// Possible values for Mode setting
        /// </summary>
        string ModePossibleValues { get; }

        /// <summary>
        /// Brightness
        /// </summary>
        int Brightness { get; set; }

        /// <summary>
        /// Board temperature value
        /// </summary>
        int BoardTemperature { get; }

        /// <summary>
        /// Chassis temperature value
        /// </summary>
        int ChassisTemperature { get; }
    }
}
