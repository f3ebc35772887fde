/*
 * Marks an invalid sensor temperature; because it is const, its value is copied into callers at
 * compile time.
 */
namespace Ion.Framework
{
    public sealed class SystemTemperatureServiceConstants
    {
        public const int SensorInvalidTemperature = -273;
    }
}
