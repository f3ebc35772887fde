/*
 * Illumination device with settable Mode and Brightness, read-only ModePossibleValues, and
 * read-only board and chassis temperatures.
 */
using Ion.Framework;

namespace Ion.Services.Core.Common
{
    public interface IAimIlluminatorDevice : IIlluminationDevice
    {
        string Mode { get; set; }
        string ModePossibleValues { get; }
        int Brightness { get; set; }
        int BoardTemperature { get; }
        int ChassisTemperature { get; }
    }
}
