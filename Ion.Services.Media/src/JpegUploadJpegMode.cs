/*
 * Selects between two JPEG upload modes, explicitly zero and one.
 */
namespace Ion.Services.Media
{
    public enum JpegUploadJpegMode
    {
        JpegUploadOptimized = 0,
        EncoderDefined = 1
    }
}
