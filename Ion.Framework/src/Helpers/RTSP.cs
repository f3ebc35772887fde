namespace Ion.Framework.Helpers
{
    /// <remarks /> 
    public enum RtspMethod
    {
        /// <remarks />
        Describe,

        /// <remarks />
        GetParameter,

        /// <remarks />
        Options,

        /// <remarks />
        Pause,

        /// <remarks />
        Play,

        /// <remarks />
        PlayNotify,

        /// <remarks />
        Redirect,

        /// <remarks />
        Setup,

        /// <remarks />
        SetParameter,

        /// <remarks />
        Teardown,

        /// <remarks />
        Unknown,
        // Other spellings of the members above, used by other parts (same values).
        PLAY = Play,
    }

    /// <remarks /> 
    public enum RtspState
    {
        /// <remarks />
        Init,

        /// <remarks />
        Ready,

        /// <remarks />
        Playing,

        /// <remarks />
        Recording,
        // Members other parts name.
        SETUP = 4,
        // Other spellings of the members above, used by other parts (same values).
        PLAY = Playing,
        READY = Ready,
    }
}
