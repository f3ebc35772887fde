/*
 * Input pin trigger conditions: two levels, two edges, and an unknown value.
 */
namespace Ion.Services.Ports
{
    public enum InputPinTriggeringType
    {
        high = 0,
        low = 1,
        rising = 2,
        falling = 3,
        unknown = 4,
    }
}
