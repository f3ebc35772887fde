/*
 * Cloud connection states as single bits that can be combined; Unknown is zero, meaning no bit is
 * set.
 */
using System;

namespace Ion.Framework;

[Flags]
public enum CloudConnectionStatus
{
    Unknown = 0,
    ConnectedDegraded = 1,
    Connected = 2,
    Disconnected = 4,
    Disabled = 8,
    NoLicense = 16,
    // Members other parts name.
    Inactive = 0x20,
    NotRegistered = 0x40,
}
