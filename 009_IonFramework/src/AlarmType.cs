namespace Ion.Framework
{
    /// <summary>
    /// Each non-zero value is a single distinct bit; unknown is zero.
    /// </summary>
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
        weapondrawn = 0x80
    }
}
