/*
 * Flag bits for a temperature sensor's recovery and shutdown configuration; both may be set at
 * once.
 */
using System;

namespace Ion.Services.Core
{
    [Flags]
    public enum HWTemperatureSensorConfiguration
    {
        None = 0,
        HasRecovery = 1,
        HasShutdown = 2,
    }
}
