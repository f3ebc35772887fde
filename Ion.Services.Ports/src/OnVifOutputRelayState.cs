/*
 * ONVIF relay output states, with active as zero and inactive as one.
 */
namespace Ion.Services.Ports
{
    public enum OnVifOutputRelayState
    {
        active = 0,
        inactive = 1,
    }
}
