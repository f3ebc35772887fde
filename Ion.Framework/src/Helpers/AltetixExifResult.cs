/*
 * EXIF operation result codes: 0 is success, and each nonzero value names one failure kind.
 */
using Ion.Framework.Core;
using Ion.Framework.Helpers.V1Interop;

namespace Ion.Framework.Helpers
{
    public enum AltetixExifResult
    {
        Success = 0,
        InvalidArgument = 1,
        IoError = 2,
        InvalidJpeg = 3,
        MetadataTooLarge = 4,
        OutOfMemory = 5,
        MetadataNotFound = 6
    }
}
