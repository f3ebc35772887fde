/*
 * Docking station conditions as combinable bits; for example, Charging and Online together give 6.
 */
using System;

namespace Ion.Framework
{
    [Flags]
    public enum DockingStationState
    {
        None = 0,
        Undock = 1,
        Charging = 2,
        Online = 4,
        // Members other parts name.
        BatteryPack = 0x8,
    }
}
