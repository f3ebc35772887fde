namespace Ion.Services.Media.Common
{
    public enum StreamingState
    {
        /// <summary>
        /// Stopped is 0, the value of an unset field.
        /// </summary>
        Stopped,
        Started,
        Suspended
    }
}
