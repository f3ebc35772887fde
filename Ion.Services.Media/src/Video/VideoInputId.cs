namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Zero-based position of a video input on its board (VideoInputBase.BoardInput).
    /// </summary>
    public enum VideoInputId
    {
        VideoInput1 = 0,
        VideoInput2 = 1,
        VideoInput3 = 2
    }
}
