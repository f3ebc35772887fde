/*
 * Holds a GUID-formatted string constant that identifies the display shell watchdog data store.
 */
namespace Ion.Services.Media.Common
{
    public sealed class DisplayServiceConstants
    {
        public const string ShellWatchdogDataStore = "B7AD45FD-FEE0-46F0-9BA3-06BDBF9FF420";
    }
}
