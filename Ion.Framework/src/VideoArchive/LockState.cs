/*
 * Flags enum whose user and recorder locks combine, so 3 means both.
 */
using System;

namespace Ion.Framework.VideoArchive
{
    [Flags]
    public enum LockState
    {
        Unlocked = 0,
        UserLocked = 1,
        RecorderLocked = 2
    }
}
