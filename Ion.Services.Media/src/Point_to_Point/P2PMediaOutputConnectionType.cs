/*
 * Distinguishes passive from active point-to-point media output connections.
 */
namespace Ion.Services.Media.Point_to_Point
{
    public enum P2PMediaOutputConnectionType
    {
        Passive = 0,
        Active = 1
    }
}
