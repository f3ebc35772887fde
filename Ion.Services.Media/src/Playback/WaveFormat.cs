namespace Ion.Services.Media.Playback
{
    /// <summary>
    /// Format tags of a WAV file's fmt chunk that the playback source can decode.
    /// </summary>
    public static class WaveFormat
    {
        public const uint PCM = 1;
        public const uint ALAW = 6;
        public const uint ULAW = 7;
    }
}
