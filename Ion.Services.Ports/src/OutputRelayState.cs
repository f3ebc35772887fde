/*
 * Relay states with closed as zero, the reverse of IO.OutputRelayState's numbering.
 */
namespace Ion.Services.Ports
{
    public enum OutputRelayState
    {
        closed = 0,
        open = 1
    }
}
