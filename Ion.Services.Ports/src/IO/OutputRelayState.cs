
/*
 * Relay states with open as zero, the reverse of Ports.OutputRelayState's numbering.
 */
namespace Ion.Services.Ports.IO
{
    public enum OutputRelayState
    {
        OUTPUT_RELAY_OPEN = 0,
        OUTPUT_RELAY_CLOSED = 1
    }
}
