/*
 * Cloud recording states as single bits that can be combined; Unknown is zero, meaning no bit is
 * set.
 */
using System;

namespace Ion.Framework;

[Flags]
public enum CloudRecordingStatus
{
    Unknown = 0,
    NotRecording = 1,
    Recording = 2,
    Disabled = 4,
    NoLicense = 8,
    // Members other parts name.
    Inactive = 0x10,
    NotRegistered = 0x20,
}
