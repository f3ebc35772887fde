/*
 * Triggers an upload, reporting success as a bool and failure details through two out strings.
 */
namespace Ion.Services.Media
{
    public interface IJpegUpload
    {
        bool TriggerUpload(out string errorCode, out string errorParam);
    }
}
