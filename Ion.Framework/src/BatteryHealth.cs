/*
 * Battery health states; numbering starts at 1 with Unknown, so zero names no member.
 */
namespace Ion.Framework
{
    public enum BatteryHealth
    {
        Unknown = 1,
        Good,
        Overheat,
        Dead,
        OverVoltage,
        UnspecifiedFaillure,
        Cold
    }
}
