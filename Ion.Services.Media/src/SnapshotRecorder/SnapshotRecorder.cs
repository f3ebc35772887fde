/*
 * Defines snapshot lock flags, which combine by bitwise OR, and snapshot presence states.
 * UserLocked|RecorderLocked gives 3, meaning both locks are set.
 */
using Ion.Framework.Core;
using System;
using static Ion.Services.Media.SnapshotRecorder.LockState;

namespace Ion.Services.Media.SnapshotRecorder
{
    [Flags]
    public enum LockState
    {
        Unlocked = 0,
        UserLocked = 1 << 0,
        RecorderLocked = 1 << 1
    }

    public enum SnapshotState
    {
        Present = 0,
        Partial = 1,
        Missing = 2,
        Corrupt = 3
    }
}
