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
        Unknown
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
        Recording
    }
}
