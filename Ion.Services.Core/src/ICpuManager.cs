using System;
using System.Collections.Generic;
using Ion.Framework;

namespace Ion.Services.Core
{
    /// <summary>
    /// Tracks board and CPU liveness, boot settings, watchdog and GPS for the attached boards.
    /// </summary>
    public interface ICpuManager
        : IDisposable
    {
        #region events

        event NewGpsPositionDelegate NewGpsPosition;

        #endregion

        void SystemRebootStarted();

        void SetHardwareWatchdog(bool enable);

        bool Start();

        /// <summary>
        /// The board state queries take the board ID also used by RebootBoard.
        /// </summary>
        bool IsAlive(Int32 boardId);

        bool IsDisconnected(Int32 boardId);

        bool IsInitializing(Int32 boardId);

        /// <summary>
        ///  Reboots the given board.
        /// </summary>
        /// <param name="board">Board ID</param>
        /// <param name="info">Reboot information</param>
        /// <returns>true if successful</returns>
        bool RebootBoard(Int32 board, RebootInfo info = RebootInfo.Unknown);

        List<BoardInfoBoard> BoardInfos { get; }
        List<BoardInfoBoard> BoardDetected { get; }
        BoardStatistics GetBoardStats(BoardInfoBoard board);

        /// <summary>
        ///  Dissect the Boot Chunk to find the buffers that need to be sent
        ///  to the Slave Boards
        /// </summary>
        bool SendBootLoader(BoardInfoBoardCpuInfo Dest, System.IntPtr pData, UInt32 size);

        /// <summary>
        /// This function is called each time a slave firmware is updated during the time the IFU application is running in order
        /// to update the metadata informations
        /// </summary>
        void UpdateSlaveCpuTimes();

        byte GetCpldVersion();

        bool GetAutomaticBoot();

        void SetAutomaticBoot(bool active);

        /// <summary>
        /// Boot delay is held in a byte, so at most 255.
        /// </summary>
        byte GetDelayedBootTime();

        bool CheckDockingState();

        void SetDockingMode(DockingMode mode);

        void SetDelayedBootTime(byte bootDelay);

        Int32 GetDelayedShutdownTime();

        void SetDelayedShutdownTime(Int32 Delay);

        void StopWatchdogRefresh();

        /// <summary>
        /// This function returns true if hardware reset (watchdog or power supply) are detected
        /// </summary>        
        bool CheckHwReset();
        

        /// <summary>
        /// Read-only statistic exposed by the manager.
        /// </summary>
        int TheoreticalMinimalByteReceived { get; }

        /// <summary>
        /// Returns a string description of the Cpu Manager
        /// </summary>
        /// <returns>
        /// A description of the Cpu Manager
        /// </returns>
        string ToString();

        bool IsVolumeCorrectlyMapped
        {
            get;
            set;
        }

        bool IsSlaveUpdateInProgress { get; set; }

        /// <summary>
        /// Gets the current position as reported on the Gps status message
        /// </summary>
        /// <returns>existence of position</returns>
        bool GetGpsPosition(ref GpsPosition Position);

        /// <summary>
        /// Stimulate the fire of a gps status event (for testing)
        /// </summary>
        void FireGpsStatusEvent();

        bool IsGpsSupported();
        GpsStatus CurrentGpsStatus { get; }

        // GPS Gps Broadcast command
        bool StartGpsBroadcast(string Interface, ushort Port, UInt32 Interval);

        void StopGpsBroadcast();

        bool NetLogsEnabled
        {
            set;
            get;
        }

        void RebootMicroC();
    }
}
