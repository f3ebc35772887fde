/*
 * Relay operating modes, where monostable is zero and bistable is one.
 */
namespace Ion.Services.Ports
{
    public enum OutputRelayMode
    {
        monostable = 0,
        bistable = 1,
    }
}
