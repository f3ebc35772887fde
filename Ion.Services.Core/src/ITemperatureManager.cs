/*
 * Disposable temperature source: a current integer reading, the default sensor's name and the list
 * of hardware temperature sensors.
 */
#region inclusions
using Ion.Framework;
using System.Collections.Generic;
using System;
#endregion

namespace Ion.Services.Core
{
    public interface ITemperatureManager
        : IDisposable
    {
        int Temperature { get; }
        string GetDefaultTemperatureSensor();
        List<HWTemperatureSensor> TemperatureSensors { get; }

    }
}
