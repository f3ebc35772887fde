namespace Ion.Services.ThirdParties.SpsProtocol
{
    /// <summary>
    /// SPS command types for GetVariableList / SetVariableList commands.
    /// </summary>
    public enum SpsCommand
    {
        /// <summary>Get current variable values</summary>
        ReadRequest = 0,
        /// <summary>Set variable values to new values</summary>
        WriteRequest = 1,
        /// <summary>Response to ReadRequest with current variable values</summary>
        ReadResponse = 2,
        /// <summary>Response to WriteRequest with updated variable values</summary>
        WriteResponse = 3
    }

    /// <summary>
    /// SPS variable identifiers.
    /// </summary>
    public enum SpsVariable
    {
        /// <summary>
        /// These numeric values are used as identifiers in SPS messages, so each one must keep its
        /// number.
        /// </summary>
        ApplicationVersion = 0,
        ArticleCode = 1,
        CameraSetIp = 2,
        CameraSingleShot = 3,
        CameraStreaming = 4,
        CameraStreamingIp = 5,
        CameraStreamingPort = 6,
        Contrast = 7,
        JpegQuality = 8,
        PictureSizeX = 9,
        PictureSizeY = 10
    }
}
