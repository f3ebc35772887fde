/*
 * Ties a device archive to a board through its board id.
 */
namespace Ion.Framework
{
    public interface IDeviceArchive
    {
        int BoardId { get; }
    }
}
