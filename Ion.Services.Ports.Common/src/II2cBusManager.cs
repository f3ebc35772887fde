/*
 * Service that finds an I2C bus by name or lists all buses.
 */
using System.Collections.Generic;

using Ion.Framework;

namespace Ion.Services.Ports.Common
{
    public interface II2cBusManager : IService
    {
        II2cBus   GetI2cBus(string name);
        IList<II2cBus> GetI2cBuses();
    }
}
