/*
 * Download progress states; unknown is zero, so a new value starts as unknown.
 */
namespace Ion.Framework
{
    public enum DownloadStatus
    {
        unknown,
        inprogress,
        done,
        failed,
        cancelled
    }
}
