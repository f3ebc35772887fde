namespace Ion.Services.Media.Common
{
    public enum StreamingState
    {
        /// <summary>
        /// Stopped is 0, the value of an unset field.
        /// </summary>
        Stopped,
        Started,
        Suspended,

        // Other spellings callers use for the members above.
        Paused = Suspended,
        Suspend = Suspended,
        Stop = Stopped,
    }
}
