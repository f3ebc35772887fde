/*
 * Two camera connection states; Connected is zero, the default value.
 */
namespace Ion.Framework
{
    public enum CameraConnectionStatus
    {
        Connected,
        Disconnected
    }
}
