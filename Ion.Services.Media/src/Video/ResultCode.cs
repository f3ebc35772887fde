namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Result of the native video input calls: 0 is success, any other value an error.
    /// </summary>
    internal enum ResultCode
    {
        ResultCode_Success = 0,
    }
}
