/*
 * Shared board data shapes: orientation angle type, per-board reboot and detect counters,
 * detection states with per-CPU detection flags, and the LAN or charger docking mode.
 */
using System;

namespace Ion.Services.Core
{
    public enum AngleType
    {
        ORIENTATION_ANGLES_TYPE_1 = 0,
        ORIENTATION_ANGLES_TYPE_INVALID = -1,
    }

    public struct BoardStatistics
    {
        public UInt32 RebootCount;
        public UInt32 DetectCount;
        public DateTime LastDetectTime;
    }

    /// <summary>
    /// Disconnected is 0, so a default BoardDetectInfo starts out disconnected.
    /// </summary>
    enum BoardDetectState
    {
        Disconnected = 0,
        Initialising,
        Alive,
        Unresponsive
    }

    struct BoardDetectInfo
    {
        internal BoardDetectState BoardState;
        internal bool[] aCpuDetected;
        internal int InitStarted;
        internal int LastPing;
    }

    public enum DockingMode
    {
        LAN_MODE = 0,
        CHARGER_MODE = 1
    }
}
