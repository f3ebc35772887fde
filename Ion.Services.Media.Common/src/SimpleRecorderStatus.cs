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
        Full,

        // Values that callers name and no member above holds.
        Unknown = 6,
        Error = 7,

        // Other spellings callers use for the members above.
        InitialisationComplete = Idle,
    }
}
