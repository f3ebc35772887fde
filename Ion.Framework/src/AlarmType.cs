/*
 * Lists alarm kinds, each on its own bit from 0x1 up to 0x2000, with unknown as zero, so every
 * value stays distinct.
 */
namespace Ion.Framework
{
    public enum AlarmType
    {
        unknown = 0,
        connection = 0x1,
        continuous = 0x2,
        ondemand = 0x4,
        io = 0x8,
        motion = 0x10,
        custom = 0x20,
        tampering = 0x40,
        weapondrawn = 0x80,
        // Members other parts name.
        anprplateocrdetected = 0x100,
        eventlogrule = 0x200,
        recordinganalyticmetadata = 0x400,
        trackingtargetdetected = 0x800,
        recordstart = 0x1000,
        recordstop = 0x2000,
    }
}
