/*
 * Flags naming what triggers recording, one bit per trigger from bit 0 to bit 7, plus further bits
 * from 0x100 up.
 */
using System;

namespace Ion.Services.Media.Common
{
    [Flags]
    public enum RecordMode
    {
        /// <summary>
        /// Because this value is zero, HasFlag(NotRecorded) is true for every value; test for it
        /// with == instead.
        /// </summary>
        NotRecorded = 0,
        RecordOnConnLost = 1 << 0,
        RecordContinuous = 1 << 1,
        RecordOnDemand = 1 << 2,
        RecordOnIOEvent = 1 << 3,
        RecordOnMotion = 1 << 4,
        RecordOnCustomAlarm = 1 << 5,
        RecordOnRecording = 1 << 6,
        RecordOnWeaponDrawn = 1 << 7,
        /// <summary>
        /// Equals 0xFF, so it leaves out EdgePreRecording and every higher bit.
        /// </summary>
        RecordOnAll = RecordOnConnLost
                            | RecordContinuous
                            | RecordOnDemand
                            | RecordOnIOEvent
                            | RecordOnMotion
                            | RecordOnCustomAlarm
                            | RecordOnRecording
                            | RecordOnWeaponDrawn,

        // Values that callers name and no member above holds.
        EdgePreRecording = 0x100,
        /// <summary>
        /// No member holds 0x200.
        /// </summary>
        RECORD_MODE_VCA = 0x400,
        RECORD_MODE_ANPR = 0x800,
        RECORD_MODE_STRUCTURED_APPLICATION_DATA = 0x1000,
        RECORD_MODE_ANALYTIC_META_DATA = 0x2000,
        RecordOnCamera = 0x4000,
        ZenlerexRecorderRecordingMode = 0x8000,
    }
}
