/*
 * Declares one update call for each kind of point-to-point connection (general, media input, media
 * output and serial). Each call takes the connection and the reason for the update, and returns an
 * int.
 */
namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// Creates, updates and deletes the native point-to-point connections.
    /// </summary>
    public interface IP2PConnectionManager
    {
        int UpdateConnection(IP2PConnection conn, P2PUpdateReason reason);

        int UpdateMediaInputConnection(IP2PMediaInputConnection conn, P2PUpdateReason reason);

        int UpdateMediaOutputConnection(IP2PMediaOutputConnection conn, P2PUpdateReason reason);

        int UpdateSerialConnection(IP2PSerialConnection conn, P2PUpdateReason reason);
    }
}
