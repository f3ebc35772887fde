using System;

namespace Ion.Framework.Logging
{
    [Flags]
    public enum TraceModule
    {
        None = 0,

        /// <summary>
        /// Each module has its own bit; for example, Http | Ftp is 0x0300.
        /// </summary>
        Framework = 0x0001,
        System = 0x0002,
        Rtsp = 0x0004,
        Recorder = 0x0008,
        IO = 0x0010,
        SerialPort = 0x0020,
        Video = 0x0040,
        Audio = 0x0080,
        Http = 0x0100,
        Ftp = 0x0200,
        PointToPoint = 0x0400,
        VideoArchive = 0x0800,
        VideoPlayback = 0x1000,
        UnitDiscovery = 0x2000,
        UnitManagement = 0x4000,
        Workflow = 0x8000,
        Reporting = 0x10000,
        ThirdParty = 0x20000, //Thrid-Party Integration SDK
        SimpleDatabase = 0x40000,


        /// <summary>
        /// -1 sets every bit, so it also covers modules added later.
        /// </summary>
        All = -1,
    };
}
