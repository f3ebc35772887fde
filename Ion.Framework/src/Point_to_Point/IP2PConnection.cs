/*
 * Common base for point-to-point input and output media connections, giving their direction, state
 * and stream identity.
 */
namespace Ion.Framework.Point_to_Point
{
    public interface IP2PConnection
    {
        /// <summary>
        /// Separate from IsOutputConnection, so this interface does not force exactly one direction
        /// to be true.
        /// </summary>
        bool IsInputConnection { get; }

        bool IsOutputConnection { get; }

        bool Connected { get; set; }

        bool Modified { get; set; }

        int ConnectionUnamangedId { get; set; }

        MediaBufferMediaType StreamMediaType { get; set; }

        uint StreamId { get; set; }
    }
}
