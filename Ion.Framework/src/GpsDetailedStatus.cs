/*
 * Holds a GPS status snapshot: two Int64 timestamps and a list of satellites, each with its
 * constellation, id and signal value.
 */
using System;
using System.Collections.Generic;

namespace Ion.Framework
{
    public class GpsDetailedStatus
    {
        public Int64 CurrTs;
        public Int64 StatusTs;
        public List<SatelliteInfo> SatelliteList;

        public class SatelliteInfo
        {
            public SatelliteConstellation Constellation;
            public Int32 Id;
            public double Signal;
        }
    }
}
