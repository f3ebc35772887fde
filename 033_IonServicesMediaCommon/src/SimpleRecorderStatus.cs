namespace Ion.Services.Media.Common
{
    public enum SimpleRecorderStatus
    {
        /// <summary>
        /// Disabled is 0 and is the default value.
        /// </summary>
        Disabled,
        Initialising,
        NoStorage,
        Idle,
        Recording,
        Full
    }
}
