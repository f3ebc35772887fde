/*
 * Holds a GUID-formatted string constant that identifies the media library data store.
 */
namespace Ion.Services.Media.Common
{
    public sealed class MediaLibraryConstants
    {
        public const string DataStore = "DCE3FF24-05DF-4C91-9C37-9B0017BCB423";
    }
}
